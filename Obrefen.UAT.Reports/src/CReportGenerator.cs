using System;
using System.Globalization;
using System.Runtime.Remoting.Messaging;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.ServerCore;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Saved report definitions and the reports generated from them.
	/// </summary>
	public class CReportGenerator : IUATReportGenerator
	{
		/// <summary>
		/// Name of the call-context slot that carries the chart of a generated report.
		/// </summary>
		public const string CHART_CALL_CONTEXT_NAME = "UATReportChart";

		private static readonly CultureInfo m_enUS = new CultureInfo("en-US", false);

		/// <summary>
		/// Names of the saved reports as XmlSerializer(string[]).
		/// </summary>
		public int GetAllReportNames(out string reportNames)
		{
			CReportData[] reports = CReportFile.Read().reports;
			string[] names = new string[reports.Length];
			for(int index = 0; index < names.Length; index++)
				names[index] = reports[index].m_name;
			reportNames = CReportTemplate.SerializeNames(names);
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// Saves a report definition under its name, replacing one of that name.
		/// </summary>
		public int SaveReport(string report)
		{
			CReportData data = CReportData.DeSerialize(report, false);
			if(data == null || data.m_name == null || data.m_name == "")
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			CReportFile file = CReportFile.Read();
			file.Put(data);
			file.Write();
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// A saved report definition as CReportData XML; an unknown name is ERR_NO_REPORT.
		/// </summary>
		public int GetReport(string reportName, out string report)
		{
			report = null;
			CReportFile file = CReportFile.Read();
			int index = file.Find(reportName);
			if(index < 0)
				return (int)enErrorCodes.REPORT_NO_ENTRY;
			report = file.reports[index].Serialize(null);
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// Deletes a report definition. One that a report schedule uses is refused with
		/// ERR_REPORT_IN_SCHEDULE; an unknown name is ERR_NO_REPORT.
		/// </summary>
		public int DeleteReport(string reportName)
		{
			CReportFile file = CReportFile.Read();
			int index = file.Find(reportName);
			if(index < 0)
				return (int)enErrorCodes.REPORT_NO_ENTRY;
			foreach(ReportSchedule schedule in CScheduleConfigFile.DeSerializeScheduleConfigFile().ReportSchedules)
			{
				if(schedule.reportName == reportName)
					return (int)ERRORCODES.ERR_REPORT_IN_SCHEDULE;
			}
			file.RemoveAt(index);
			file.Write();
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// Runs the saved report between the two en-US dates. The report XML is the shape
		/// CReportBuilder writes; reportType is the template's kind (enReportType), and for chart
		/// kinds the JPEG chart is set base64 as a CallContextString in the call context under
		/// callContextName. Failures are thrown as UATException (see Build), whose code the server
		/// returns; no record in the period is ERR_REPORT_NO_RECORDS. lngCode and isScheduledReport
		/// change nothing: texts are the English of the string tables (CReportBuilder.Text).
		/// </summary>
		public int GetGeneratedReport(string lngCode, bool isScheduledReport, string reportName, string startDate,
			string endDate, out string report, out int reportType, out string xmlReportFileName,
			out string chartFileName, out string callContextName)
		{
			report = "";
			reportType = (int)enReportType.NONE;
			xmlReportFileName = "";
			chartFileName = "";
			callContextName = "";

			CReportBuilder builder = Build(reportName, startDate, endDate);
			report = builder.m_xml;
			reportType = (int)builder.ReportType;
			if(builder.m_chart != null)
			{
				chartFileName = reportName + ".jpg";
				callContextName = CHART_CALL_CONTEXT_NAME;
				CallContext.SetData(callContextName, new CallContextString(Convert.ToBase64String(builder.m_chart)));
			}
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// Runs the saved report between the two en-US dates and gives the builder with the report
		/// XML and chart. Throws UATException: ERR_NO_REPORT, ERR_NO_REPORT_TEMPLATE,
		/// ERR_INVALID_PARAMETER for a bad date, ERR_REPORT_NO_RECORDS.
		/// </summary>
		public static CReportBuilder Build(string reportName, string startDate, string endDate)
		{
			CReportFile file = CReportFile.Read();
			int index = file.Find(reportName);
			if(index < 0)
				throw new UATException(enErrorCodes.REPORT_NO_ENTRY, "No report " + reportName);
			CReportData report = file.reports[index];
			CReportTemplateData template = Template(report);
			DateTime from, to;
			if(!DateTime.TryParse(startDate, m_enUS, DateTimeStyles.None, out from)
				|| !DateTime.TryParse(endDate, m_enUS, DateTimeStyles.None, out to))
				throw new UATException((enErrorCodes)ERRORCODES.ERR_INVALID_PARAMETER, "Bad report period " + startDate + " - " + endDate);
			CReportBuilder builder = new CReportBuilder(report, template, report.m_reportTemplate.m_name);
			builder.Build(from, to);
			return builder;
		}

		/// <summary>
		/// The template of a report definition.
		/// </summary>
		private static CReportTemplateData Template(CReportData report)
		{
			CReportTemplateData template = null;
			if(report.m_reportTemplate != null)
				template = CReportTemplate.Find(report.m_reportTemplate.m_name, report.m_reportTemplate.m_type != CReportTemplate.TEMPLATE_TYPE_CUSTOM);
			if(template == null)
				throw new UATException((enErrorCodes)ERRORCODES.ERR_NO_REPORT_TEMPLATE, "No template for report " + report.m_name);
			return template;
		}
	}
}
