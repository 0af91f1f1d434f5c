/*
 * Sorts DataRow objects column by column, using the values the report builder gives for each row;
 * the first column that differs decides, and rows equal in every column compare as 0.
 */
using System;
using System.Collections;
using System.Data;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Orders usage rows by the given columns in turn, ascending; empty values first.
	/// </summary>
	public class CRowComparer : IComparer
	{
		private CReportBuilder m_builder;
		private string[] m_columns;

		public CRowComparer(CReportBuilder builder, string[] columns)
		{
			m_builder = builder;
			m_columns = columns;
		}

		public int Compare(object x, object y)
		{
			foreach(string column in m_columns)
			{
				object a = m_builder.Value((DataRow)x, column);
				object b = m_builder.Value((DataRow)y, column);
				bool aEmpty = a == null || a == DBNull.Value;
				bool bEmpty = b == null || b == DBNull.Value;
				int result;
				// With only a empty, true.CompareTo(false) is 1, negated to -1, so empty values
				// sort first; both empty gives 0.
				if(aEmpty || bEmpty)
					result = aEmpty.CompareTo(bEmpty) * -1;
				else if(a is IComparable && a.GetType() == b.GetType())
					result = ((IComparable)a).CompareTo(b);
				else
					result = String.CompareOrdinal(a.ToString(), b.ToString());
				if(result != 0)
					return result;
			}
			return 0;
		}
	}
}
