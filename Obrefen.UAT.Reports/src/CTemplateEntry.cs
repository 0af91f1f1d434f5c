using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// A template stored under its name in a templates file.
	/// </summary>
	public class CTemplateEntry
	{
		[XmlAttribute("name")]
		public string m_name;

		public CReportTemplateData CReportTemplateData;

		/// <summary>
		/// A parameterless constructor is required by XmlSerializer.
		/// </summary>
		public CTemplateEntry()
		{
		}

		public CTemplateEntry(string name, CReportTemplateData template)
		{
			m_name = name;
			CReportTemplateData = template;
		}
	}
}
