using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Writes a generated report as a page (HTML through ReportHtml.xsl) or as comma-separated
	/// values.
	/// </summary>
	public class CReportOutput
	{
		/// <summary>
		/// Stylesheet that turns the report XML into a page, in the working directory.
		/// </summary>
		public const string REPORT_STYLESHEET = "ReportHtml.xsl";

		/// <summary>
		/// Writes the report to the file in the form its extension names (enSupportedReportFileTypes).
		/// A page's chart is written beside it as &lt;file name&gt;.jpg.
		/// </summary>
		public static void WriteFile(CReportBuilder builder, string path)
		{
			string extension = Path.GetExtension(path).TrimStart('.').ToUpperInvariant();
			if(extension == enSupportedReportFileTypes.CSV.ToString())
			{
				File.WriteAllText(path, Csv(builder.m_xml), Encoding.UTF8);
			}
			else if(extension == enSupportedReportFileTypes.HTML.ToString())
			{
				string imageName = "";
				if(builder.m_chart != null)
				{
					imageName = Path.GetFileNameWithoutExtension(path) + ".jpg";
					File.WriteAllBytes(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), imageName), builder.m_chart);
				}
				File.WriteAllText(path, Html(builder.m_xml, imageName), Encoding.UTF8);
			}
			else
				throw new UATException((enErrorCodes)ERRORCODES.ERR_INVALID_PARAMETER, "Unsupported report file type " + path);
		}

		/// <summary>
		/// The report as a page; imageName (may be "") is the src of the chart image.
		/// </summary>
		public static string Html(string reportXml, string imageName)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(reportXml);
			document.DocumentElement["myImage"].InnerText = imageName;
			XslCompiledTransform transform = new XslCompiledTransform();
			transform.Load(REPORT_STYLESHEET);
			// Written as bytes so that the page says the encoding of ReportHtml.xsl (UTF-8).
			MemoryStream page = new MemoryStream();
			transform.Transform(document, null, page);
			return Encoding.UTF8.GetString(page.ToArray()).TrimStart('\uFEFF');
		}

		/// <summary>
		/// The report as comma-separated values: per section a line with its name, the column
		/// names and the records, then one line per total.
		/// </summary>
		public static string Csv(string reportXml)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(reportXml);
			StringBuilder text = new StringBuilder();
			foreach(XmlElement section in document.DocumentElement.SelectNodes("section"))
			{
				text.Append(Field(section.GetAttribute("name"))).Append("\r\n");
				XmlNodeList columns = section.SelectNodes("columns/column");
				if(columns.Count > 0)
				{
					text.Append(Line(columns));
					foreach(XmlElement row in section.SelectNodes("row"))
						text.Append(Line(row.SelectNodes("value")));
				}
				foreach(XmlElement total in section.SelectNodes("summary/total"))
					text.Append(Field(total.GetAttribute("name"))).Append(',').Append(Field(total.InnerText)).Append("\r\n");
			}
			return text.ToString();
		}

		private static string Line(XmlNodeList nodes)
		{
			StringBuilder line = new StringBuilder();
			for(int index = 0; index < nodes.Count; index++)
			{
				if(index > 0)
					line.Append(',');
				line.Append(Field(nodes[index].InnerText));
			}
			return line.Append("\r\n").ToString();
		}

		/// <summary>
		/// A CSV field, quoted when it holds a comma, quote or line break.
		/// </summary>
		private static string Field(string value)
		{
			if(value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
				return value;
			return "\"" + value.Replace("\"", "\"\"") + "\"";
		}
	}
}
