using System;
using System.IO;
using System.Resources;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The contents of a report template: its kind, columns, view, chart and axes, and the TCO
	/// mark. It travels between client and server as the XML of Serialize (root element
	/// CReportTemplateData).
	/// </summary>
	public class CReportTemplateData
	{
		#region member variables

		/// <summary>
		/// Display names of the default templates, keyed by the names the server gives them
		/// (CReportTemplateData.resx beside this file).
		/// </summary>
		public static ResourceManager	stringTableRes	= new ResourceManager(typeof(CReportTemplateData));

		public CAxis					m_axis;
		public CColumn[]				m_columns;
		public string[]					m_distributionData;
		/// <summary>Name of the saved view the columns come from; "" or null for custom columns.</summary>
		public string					m_view;
		public enReportType				m_reportType;
		/// <summary>1 for a TCO template (enDFEnd.VALID_KEY), else 0.</summary>
		public int						m_isTCO;
		/// <summary>Bars unless the chart page chooses another.</summary>
		public enChartType				m_chartType		= enChartType.BarChart;

		#endregion	// member variables

		#region constructor

		/// <summary>
		/// A parameterless constructor is required by XmlSerializer.
		/// </summary>
		public CReportTemplateData()
		{
		}

		#endregion	// constructor

		#region public methods

		/// <summary>
		///  Serialize the template into an xml file if input <paramref name="fileName"/>
		///  is non-empty string and return the serialized data as a string.
		/// </summary>
		/// <param name="fileName">Name and path of the serialize file.</param>
		/// <returns>A string containing the serialized xml of this template.</returns>
		public string Serialize(string fileName)
		{
			XmlSerializer	xmls1		= null ;
			TextWriter		wr			= null ;
			StringWriter	strWr		= null ;

			try
			{
				xmls1 = new XmlSerializer(typeof(CReportTemplateData));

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
		/// DeSerialize a template from a file if input <paramref name="isFile"/> is true, else
		/// from the string itself.
		/// </summary>
		/// <param name="str">Name and path of the file or a string containing the serialized xml.</param>
		/// <param name="isFile">Flag indication input <paramref name="str"/> is a file name or not.</param>
		/// <returns>A template object or null if the input is empty.</returns>
		public static CReportTemplateData DeSerialize(string str, bool isFile)
		{
			if((str == null) || (str == ""))
				return null ;

			XmlSerializer xmls1 = null ;
			XmlTextReader rdr = null ;
			StringReader strRdr = null ;

			try
			{
				xmls1 = new XmlSerializer(typeof(CReportTemplateData));

				CReportTemplateData templateData = null ;

				if(isFile)
				{
					rdr = new XmlTextReader(str);
					rdr.XmlResolver = null ;
					templateData = (CReportTemplateData) xmls1.Deserialize(rdr) ;
					rdr.Close();
					rdr = null ;
				}
				else
				{
					strRdr = new StringReader(str) ;
					templateData = (CReportTemplateData) xmls1.Deserialize(strRdr) ;
					strRdr.Close() ;
					strRdr = null ;
				}

				return templateData ;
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
