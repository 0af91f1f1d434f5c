using System;
using System.Resources;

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
			return CXmlHelper.SerializeReport(this, fileName) ;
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
			return CXmlHelper.DeSerializeReport<CReportTemplateData>(str, isFile) ;
		}	// end of DeSerialize method

		#endregion	// public methods
	}
}
