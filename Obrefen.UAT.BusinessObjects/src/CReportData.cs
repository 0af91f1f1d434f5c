using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A report definition: its name, template, type (1 users, 2 printers, 3 both), filters and
	/// the printers, users or groups it covers. It travels between client and server as the XML
	/// of Serialize (root element CReportData).
	/// </summary>
	public class CReportData
	{
		#region member variables

		/// <summary>Report name; "" in a fresh object.</summary>
		public string							m_name		= "";
		/// <summary>1 users, 2 printers, 3 users and printers.</summary>
		public int								m_reportType;
		public bool								m_bIsGroupWise;
		public bool								m_bIsMedia;
		public string[]							m_users;
		/// <summary>Media filter; "All Media" stands for every medium. May hold null entries.</summary>
		public string[]							m_media;
		/// <summary>Protocol filter; "All Protocols" stands for every protocol.</summary>
		public string[]							m_protocol;
		/// <summary>Colour and mono, colour or mono jobs (the client's print-type values).</summary>
		public int								m_printType;
		public CReportPrinterDataCollection		printers;
		public CReportGroupDataCollection		groups;
		public CTemplate						m_reportTemplate;

		#endregion	// member variables

		#region constructor

		/// <summary>
		/// A parameterless constructor is required by XmlSerializer.
		/// </summary>
		public CReportData()
		{
		}

		#endregion	// constructor

		#region public methods

		/// <summary>
		///  Serialize the report into an xml file if input <paramref name="fileName"/>
		///  is non-empty string and return the serialized data as a string.
		/// </summary>
		/// <param name="fileName">Name and path of the serialize file.</param>
		/// <returns>A string containing the serialized xml of this report.</returns>
		public string Serialize(string fileName)
		{
			return CXmlHelper.SerializeReport(this, fileName) ;
		}	// end of Serialize method

		/// <summary>
		/// DeSerialize a report from a file if input <paramref name="isFile"/> is true, else
		/// from the string itself.
		/// </summary>
		/// <param name="str">Name and path of the file or a string containing the serialized xml.</param>
		/// <param name="isFile">Flag indication input <paramref name="str"/> is a file name or not.</param>
		/// <returns>A report object or null if the input is empty.</returns>
		public static CReportData DeSerialize(string str, bool isFile)
		{
			CReportData reportData = CXmlHelper.DeSerializeReport<CReportData>(str, isFile) ;
			if(reportData == null)
				return null ;

			// XmlSerializer makes an empty collection where none was written; a report
			// without printers or groups holds null there, as the wizard leaves it.
			if(reportData.printers != null && reportData.printers.Count == 0)
				reportData.printers = null ;
			if(reportData.groups != null && reportData.groups.Count == 0)
				reportData.groups = null ;

			return reportData ;
		}	// end of DeSerialize method

		#endregion	// public methods
	}
}
