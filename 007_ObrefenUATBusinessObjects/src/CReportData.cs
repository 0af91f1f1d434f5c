using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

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
			XmlSerializer	xmls1		= null ;
			TextWriter		wr			= null ;
			StringWriter	strWr		= null ;

			try
			{
				xmls1 = new XmlSerializer(typeof(CReportData));

				if((fileName != null) && (fileName != ""))
				{
					wr = new StreamWriter(fileName);
					xmls1.Serialize(wr, this) ;
					wr.Close() ;
					wr = null ;
				}

				strWr = new StringWriter(new StringBuilder()) ;
				xmls1.Serialize(strWr, this);
				string strData = strWr.ToString() ;
				strWr.Close() ;
				strWr = null ;
				return strData ;
			}
			catch(System.Exception excep)
			{
				if(wr != null)
					wr.Close() ;

				if(strWr != null)
					strWr.Close() ;

				throw new UATException(enErrorCodes.SerializationException, excep.Message) ;
			}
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
			if((str == null) || (str == ""))
				return null ;

			XmlSerializer xmls1 = null ;
			XmlTextReader rdr = null ;
			StringReader strRdr = null ;

			try
			{
				xmls1 = new XmlSerializer(typeof(CReportData));

				CReportData reportData = null ;

				if(isFile)
				{
					rdr = new XmlTextReader(str);
					rdr.XmlResolver = null ;
					reportData = (CReportData) xmls1.Deserialize(rdr) ;
					rdr.Close();
					rdr = null ;
				}
				else
				{
					strRdr = new StringReader(str) ;
					reportData = (CReportData) xmls1.Deserialize(strRdr) ;
					strRdr.Close() ;
					strRdr = null ;
				}

				// XmlSerializer makes an empty collection where none was written; a report
				// without printers or groups holds null there, as the wizard leaves it.
				if(reportData.printers != null && reportData.printers.Count == 0)
					reportData.printers = null ;
				if(reportData.groups != null && reportData.groups.Count == 0)
					reportData.groups = null ;

				return reportData ;
			}
			catch(System.Exception excep)
			{
				if(rdr != null)
					rdr.Close() ;

				if(strRdr != null)
					strRdr.Close() ;

				throw new UATException(enErrorCodes.DeserializationException, excep.Message) ;
			}
		}	// end of DeSerialize method

		#endregion	// public methods
	}
}
