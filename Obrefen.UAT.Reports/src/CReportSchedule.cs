using System;
using System.Collections;
using System.IO;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.ServerCore;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Report schedules, kept in ServerCore's schedules file with their next occurrence, and what
	/// the scheduler does with a due one: save the report to a file in the report folder, mail it
	/// or print it.
	/// </summary>
	public class CReportSchedule : IUATReportSchedule
	{
		/// <summary>
		/// The server's report folder (in the working directory), where scheduled reports are saved.
		/// </summary>
		public const string REPORT_FOLDER = "Reports";

		/// <summary>
		/// Names of the report schedules.
		/// </summary>
		public int GetAllScheduledReportNames(out string[] reportScheduleNames, out int reportScheduleNamesCount)
		{
			reportScheduleNames = CScheduleConfigFile.GetReportScheduleNames();
			reportScheduleNamesCount = reportScheduleNames.Length;
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// The enSupportedReportFileTypes values that SaveReport writes.
		/// </summary>
		public int GetAllSupportedFileTypes(out int[] fileTypes, out int fileTypesCount)
		{
			Array values = Enum.GetValues(typeof(enSupportedReportFileTypes));
			fileTypes = new int[values.Length];
			for(int index = 0; index < values.Length; index++)
				fileTypes[index] = (int)values.GetValue(index);
			fileTypesCount = fileTypes.Length;
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// Saves a schedule under its name with its next occurrence; its report must exist
		/// (ERR_NO_REPORT otherwise), its name must not be empty (ERR_INVALID_PARAMETER).
		/// </summary>
		public int SaveReportSchedule(string reportSchedule)
		{
			ReportSchedule schedule;
			try
			{
				schedule = ReportSchedule.DeSerializeReportSchedule(reportSchedule);
			}
			catch(Exception)
			{
				return (int)enErrorCodes.DeserializationException;
			}
			if(schedule == null)
				return (int)ERRORCODES.ERR_CANNOT_UPDATE_REPORT_SCHEDULE;
			if(CReportFile.Read().Find(schedule.reportName) < 0)
				return (int)enErrorCodes.REPORT_NO_ENTRY;
			return CScheduleConfigFile.SaveReportSchedule(schedule);
		}

		/// <summary>
		/// A schedule as ReportSchedule XML; an unknown name is ERR_NO_REPORT_SCHEDULE.
		/// </summary>
		public int GetReportSchedule(string reportScheduleName, out string reportSchedule)
		{
			reportSchedule = null;
			ReportSchedule schedule = CScheduleConfigFile.GetReportSchedule(reportScheduleName);
			if(schedule == null)
				return (int)ERRORCODES.ERR_NO_REPORT_SCHEDULE;
			reportSchedule = ReportSchedule.SerializeReportSchedule(schedule);
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// Deletes a schedule; an unknown name is ERR_NO_REPORT_SCHEDULE.
		/// </summary>
		public int DeleteReportSchedule(string reportScheduleName)
		{
			if(!CScheduleConfigFile.DeleteReportSchedule(reportScheduleName))
				return (int)ERRORCODES.ERR_NO_REPORT_SCHEDULE;
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// Names (with extension) of the report files of a supported type in the report folder.
		/// </summary>
		public int GetAllSavedFileNames(out string[] savedFileNames, out int savedFileNamesCount)
		{
			ArrayList names = new ArrayList();
			if(Directory.Exists(REPORT_FOLDER))
			{
				foreach(string path in Directory.GetFiles(REPORT_FOLDER))
				{
					string extension = Path.GetExtension(path).TrimStart('.');
					if(Enum.IsDefined(typeof(enSupportedReportFileTypes), extension.ToUpperInvariant()))
						names.Add(Path.GetFileName(path));
				}
			}
			names.Sort();
			savedFileNames = (string[])names.ToArray(typeof(string));
			savedFileNamesCount = savedFileNames.Length;
			return (int)enErrorCodes.E_SUCCESS;
		}

		/// <summary>
		/// Generates the report between the two en-US dates and writes it to the file of that
		/// name in the report folder, in the type its extension names. ERR_REPORT_SAVE_FAILED
		/// when it cannot be written; the report's own codes (no records …) otherwise.
		/// </summary>
		public int SaveReport(string reportName, string fromDate, string toDate, string fileName)
		{
			try
			{
				CReportBuilder builder = CReportGenerator.Build(reportName, fromDate, toDate);
				Directory.CreateDirectory(REPORT_FOLDER);
				CReportOutput.WriteFile(builder, Path.Combine(REPORT_FOLDER, Path.GetFileName(fileName)));
				return (int)enErrorCodes.E_SUCCESS;
			}
			catch(UATException ex)
			{
				return (int)ex.ErrorCode;
			}
			catch(Exception)
			{
				return (int)ERRORCODES.ERR_REPORT_SAVE_FAILED;
			}
		}

		/// <summary>
		/// Generates the report and mails it as a page, with its chart inline, and as text (its
		/// comma-separated values) through the SMTP server ("host" or "host:port").
		/// ERR_REPORT_MAIL_FAILED when sending fails.
		/// </summary>
		public int MailReport(string reportName, string fromDate, string toDate, string[] toAddresses, int toCount,
			string[] ccAddresses, int ccCount, string fromAddress, string smtpServerName)
		{
			try
			{
				CReportBuilder builder = CReportGenerator.Build(reportName, fromDate, toDate);
				MailMessage message = new MailMessage();
				try
				{
					message.From = new MailAddress(fromAddress);
					for(int index = 0; index < toCount; index++)
						message.To.Add(toAddresses[index]);
					for(int index = 0; index < ccCount; index++)
						message.CC.Add(ccAddresses[index]);
					message.Subject = reportName + " (" + builder.m_from + " - " + builder.m_to + ")";
					message.Body = CReportOutput.Csv(builder.m_xml);
					string page = CReportOutput.Html(builder.m_xml, builder.m_chart == null ? "" : "cid:chart");
					AlternateView view = AlternateView.CreateAlternateViewFromString(page, Encoding.UTF8, MediaTypeNames.Text.Html);
					if(builder.m_chart != null)
					{
						LinkedResource chart = new LinkedResource(new MemoryStream(builder.m_chart), MediaTypeNames.Image.Jpeg);
						chart.ContentId = "chart";
						view.LinkedResources.Add(chart);
					}
					message.AlternateViews.Add(view);

					string host = smtpServerName;
					int port = 25;
					int colon = smtpServerName.LastIndexOf(':');
					if(colon > 0)
					{
						host = smtpServerName.Substring(0, colon);
						port = Int32.Parse(smtpServerName.Substring(colon + 1));
					}
					SmtpClient client = new SmtpClient(host, port);
					client.Timeout = 30000;
					client.Send(message);
				}
				finally
				{
					message.Dispose();
				}
				return (int)enErrorCodes.E_SUCCESS;
			}
			catch(UATException ex)
			{
				return (int)ex.ErrorCode;
			}
			catch(Exception)
			{
				return (int)ERRORCODES.ERR_REPORT_MAIL_FAILED;
			}
		}

		/// <summary>
		/// Generates the report and prints it on the default printer. ERR_REPORT_PRINT_FAILED
		/// when there is no printer or printing fails.
		/// </summary>
		public int PrintReport(string reportName, string startDate, string endDate)
		{
			try
			{
				CReportBuilder builder = CReportGenerator.Build(reportName, startDate, endDate);
				if(!new CReportPrinter().Print(builder))
					return (int)ERRORCODES.ERR_REPORT_PRINT_FAILED;
				return (int)enErrorCodes.E_SUCCESS;
			}
			catch(UATException ex)
			{
				return (int)ex.ErrorCode;
			}
			catch(Exception)
			{
				return (int)ERRORCODES.ERR_REPORT_PRINT_FAILED;
			}
		}
	}
}
