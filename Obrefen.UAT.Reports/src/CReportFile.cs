using System.Collections;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// The saved report definitions (Reports.xml in the working directory).
	/// </summary>
	[XmlRoot("reports")]
	public class CReportFile
	{
		public const string REPORTS_FILE = "Reports.xml";

		[XmlElement("CReportData")]
		public CReportData[] reports = new CReportData[0];

		/// <summary>
		/// Reads the reports file; a missing file reads as an empty one.
		/// </summary>
		public static CReportFile Read()
		{
			CReportFile file = (CReportFile)CXmlStore.Read(REPORTS_FILE, typeof(CReportFile));
			// A file without reports reads back as a null array.
			if(file.reports == null)
				file.reports = new CReportData[0];
			return file;
		}

		/// <summary>
		/// Writes this object as the reports file.
		/// </summary>
		public void Write()
		{
			CXmlStore.Write(REPORTS_FILE, this);
		}

		/// <summary>
		/// The position of the named report, or -1.
		/// </summary>
		public int Find(string name)
		{
			for(int index = 0; index < reports.Length; index++)
			{
				if(reports[index].m_name == name)
					return index;
			}
			return -1;
		}

		/// <summary>
		/// Adds the report or replaces the one of that name.
		/// </summary>
		public void Put(CReportData report)
		{
			ArrayList list = new ArrayList(reports);
			int index = Find(report.m_name);
			if(index < 0)
				list.Add(report);
			else
				list[index] = report;
			reports = (CReportData[])list.ToArray(typeof(CReportData));
		}

		/// <summary>
		/// Drops the report at that position.
		/// </summary>
		public void RemoveAt(int index)
		{
			ArrayList list = new ArrayList(reports);
			list.RemoveAt(index);
			reports = (CReportData[])list.ToArray(typeof(CReportData));
		}
	}
}
