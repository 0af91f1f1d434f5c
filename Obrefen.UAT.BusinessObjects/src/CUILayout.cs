using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A saved view of the usage grid: its columns, date range, weekdays and flags. Travels and is
	/// stored as the XML of Serialize (root CUILayout).
	/// </summary>
	public class CUILayout
	{
		/// <summary>View name.</summary>
		public string m_viewName = "";
		/// <summary>1 for the default view.</summary>
		public byte m_isDefault;
		/// <summary>1 to show all records, ignoring the date range and weekdays.</summary>
		public byte m_isViewAllRecords;
		/// <summary>Weekdays whose jobs are shown.</summary>
		public CDayOfWeek m_dayOfWeek = new CDayOfWeek();
		/// <summary>First day of the date range.</summary>
		public CDate m_startDate = new CDate();
		/// <summary>Last day of the date range.</summary>
		public CDate m_endDate = new CDate();
		/// <summary>Columns in display order.</summary>
		public CColumn[] m_columns = new CColumn[0];

		/// <summary>
		/// Creates an empty layout.
		/// </summary>
		public CUILayout()
		{
		}

		/// <summary>
		/// Creates a layout with the given settings.
		/// </summary>
		public CUILayout(string viewName, byte isDefault, byte isViewAllRecords, CDayOfWeek dayOfWeek,
			CDate startDate, CDate endDate, CColumn[] columns)
		{
			m_viewName = viewName;
			m_isDefault = isDefault;
			m_isViewAllRecords = isViewAllRecords;
			m_dayOfWeek = dayOfWeek;
			m_startDate = startDate;
			m_endDate = endDate;
			m_columns = columns;
		}

		/// <summary>
		/// Returns the layout as XML text; when fileName is neither null nor "", also writes the
		/// XML to that file.
		/// </summary>
		public string Serialize(string fileName)
		{
			return CXmlHelper.Serialize(this, fileName);
		}

		/// <summary>
		/// Reads a layout from XML text, or from the file it names when isFile is true. Throws
		/// when the text is null or not a layout.
		/// </summary>
		public static CUILayout DeSerialize(string str, bool isFile)
		{
			return CXmlHelper.DeSerialize<CUILayout>(str, isFile, false);
		}
	}
}
