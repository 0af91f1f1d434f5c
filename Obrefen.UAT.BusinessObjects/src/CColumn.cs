using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A usage-table column of a view or a report template: its name (a JOB_ACC_TABLE column or
	/// PRINTER_NAME), whether it is shown, and its sort priority (1 sorts first, 0 unsorted).
	/// </summary>
	public class CColumn
	{
		/// <summary>Column name.</summary>
		public string m_name = "";
		/// <summary>1 shown, 0 hidden.</summary>
		public byte m_show;
		/// <summary>Position in the sort order, from 1; 0 not sorted.</summary>
		public byte m_sortPriority;

		/// <summary>
		/// Creates an unnamed, hidden, unsorted column.
		/// </summary>
		public CColumn()
		{
		}

		/// <summary>
		/// Creates a column with the given settings.
		/// </summary>
		public CColumn(string name, byte show, byte sortPriority)
		{
			m_name = name;
			m_show = show;
			m_sortPriority = sortPriority;
		}
	}
}
