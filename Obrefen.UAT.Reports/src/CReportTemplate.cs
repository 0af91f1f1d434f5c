using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Report templates: the default ones shipped with the server (their names are keys of
	/// CReportTemplateData.stringTableRes) and the custom ones saved by the client.
	/// </summary>
	public class CReportTemplate : IUATReportTemplate
	{
		/// <summary>
		/// CReportData.m_reportTemplate.m_type of a custom template.
		/// </summary>
		public const byte TEMPLATE_TYPE_CUSTOM = 1;

		/// <summary>
		/// Names of the default or of the custom templates as XmlSerializer(string[]); an empty
		/// list is an empty array.
		/// </summary>
		public int GetAllTemplateNames(bool bIsDefaultTemplate, out string templateNames)
		{
			CTemplateFile file = CTemplateFile.Read(bIsDefaultTemplate ? CTemplateFile.DEFAULT_TEMPLATES_FILE : CTemplateFile.CUSTOM_TEMPLATES_FILE);
			templateNames = SerializeNames(file.GetNames());
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// The X and Y axis choices in the shape of the client's Axis class.
		/// </summary>
		public int GetAxisData(out string axisData)
		{
			CAxisData axis = new CAxisData();
			axis.xAxis = CChartData.X_AXIS;
			axis.yAxis = CChartData.Y_AXIS;
			StringWriter writer = new StringWriter(new StringBuilder());
			new XmlSerializer(typeof(CAxisData)).Serialize(writer, axis);
			axisData = writer.ToString();
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// Saves a custom template under its name, replacing one of that name. The name of a
		/// default template is refused with ERR_REPORT_TEMPLATE_EXISTS.
		/// </summary>
		public int SaveCustomTemplate(string templateName, string template)
		{
			if(templateName == null || templateName == "")
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			if(CTemplateFile.Read(CTemplateFile.DEFAULT_TEMPLATES_FILE).Find(templateName) >= 0)
				return (int)enErrorCodes.ERR_REPORT_TEMPLATE_NAME_ALREADY_EXISTS;
			CReportTemplateData data = CReportTemplateData.DeSerialize(template, false);
			if(data == null)
				return (int)enErrorCodes.DeserializationException;
			CTemplateFile file = CTemplateFile.Read(CTemplateFile.CUSTOM_TEMPLATES_FILE);
			file.Put(new CTemplateEntry(templateName, data));
			file.Write(CTemplateFile.CUSTOM_TEMPLATES_FILE);
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// A default or custom template as CReportTemplateData XML; an unknown name is
		/// ERR_NO_REPORT_TEMPLATE.
		/// </summary>
		public int GetTemplate(string templateName, bool IsdefaultTemplate, out string template)
		{
			template = null;
			CReportTemplateData data = Find(templateName, IsdefaultTemplate);
			if(data == null)
				return (int)ERRORCODES.ERR_NO_REPORT_TEMPLATE;
			template = data.Serialize(null);
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// Deletes a custom template. One that a saved report uses is refused with
		/// ERR_TEMPLATE_IN_REPORT; an unknown name is ERR_NO_REPORT_TEMPLATE.
		/// </summary>
		public int DeleteCustomTemplate(string templateName)
		{
			CTemplateFile file = CTemplateFile.Read(CTemplateFile.CUSTOM_TEMPLATES_FILE);
			int index = file.Find(templateName);
			if(index < 0)
				return (int)ERRORCODES.ERR_NO_REPORT_TEMPLATE;
			foreach(CReportData report in CReportFile.Read().reports)
			{
				if(report.m_reportTemplate != null && report.m_reportTemplate.m_type == TEMPLATE_TYPE_CUSTOM
					&& report.m_reportTemplate.m_name == templateName)
					return (int)ERRORCODES.ERR_TEMPLATE_IN_REPORT;
			}
			file.RemoveAt(index);
			file.Write(CTemplateFile.CUSTOM_TEMPLATES_FILE);
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// The default or custom template of that name, or null.
		/// </summary>
		public static CReportTemplateData Find(string templateName, bool isDefaultTemplate)
		{
			CTemplateFile file = CTemplateFile.Read(isDefaultTemplate ? CTemplateFile.DEFAULT_TEMPLATES_FILE : CTemplateFile.CUSTOM_TEMPLATES_FILE);
			int index = file.Find(templateName);
			return index < 0 ? null : file.templates[index].CReportTemplateData;
		}

		/// <summary>
		/// Names as XmlSerializer(string[]), the form the client's name lists parse.
		/// </summary>
		public static string SerializeNames(string[] names)
		{
			StringWriter writer = new StringWriter(new StringBuilder());
			new XmlSerializer(typeof(string[])).Serialize(writer, names);
			return writer.ToString();
		}
	}
}
