/*
 * Builds a small usage database in a fresh server folder, saves report definitions on it through
 * CReportGenerator, and checks what generation, saving to file, mailing and report schedules
 * produce. AddUsage writes printers and jobs straight into the SQLite file through Exec and
 * AddJob. SaveReport stores a definition, and Generate runs it over the fixed FROM to TO window
 * and parses the XML. Each test seeds its folder before saving any report, because the output
 * depends on rows already in the database. The mail test pairs the report code with AnswerSmtp, a
 * one-message SMTP server on a loopback socket.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Threading;
using System.Xml;
using Mono.Data.Sqlite;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.Reports;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// Templates, reports and report schedules (Reports) on usage records in a server folder.
	/// </summary>
	public class ReportsTests
	{
		/// <summary>
		/// FROM and TO span one whole month in the generator's text form. TO ends one second before
		/// midnight, so jobs on the last day still count, while the April job of AddUsage falls
		/// outside.
		/// </summary>
		private const string FROM = "3/1/2024 12:00:00 AM";
		private const string TO = "3/31/2024 11:59:59 PM";

		/// <summary>
		/// Two printers, and four jobs: three in March 2024 (one of them colour) and one in April.
		/// </summary>
		private static void AddUsage(ServerFolder folder)
		{
			// Rows go into the folder's database file directly with SQLite, so they exist before
			// any report is saved or generated.
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(folder.Path, "UATData.mdb") + ";Version=3"))
			{
				conn.Open();
				Exec(conn, "INSERT INTO PRINTER (MAC_ADDRESS, PRINTER_IP, PRINTER_NAME, PRINTER_MODEL) VALUES ('00:00:00:00:00:01', '127.0.0.2', 'First', 'Model 1000 Series')");
				Exec(conn, "INSERT INTO PRINTER (MAC_ADDRESS, PRINTER_IP, PRINTER_NAME, PRINTER_MODEL) VALUES ('00:00:00:00:00:02', '127.0.0.3', 'Second', 'Model 1000 Series')");
				// The sheet counts 3, 5, 7 and 11 all differ, so any total shows which jobs it
				// summed: the first printer's two March jobs give 3 + 5 = 8.
				AddJob(conn, "00:00:00:00:00:01", "bob", new DateTime(2024, 3, 5, 10, 0, 0), 3, 0);
				// This is the only job with cyan used, which the print-type filter test relies on.
				AddJob(conn, "00:00:00:00:00:01", "alice", new DateTime(2024, 3, 20, 11, 0, 0), 5, 2.5);
				// This is the one job after TO.
				AddJob(conn, "00:00:00:00:00:01", "bob", new DateTime(2024, 4, 2, 9, 0, 0), 7, 0);
				// This job is inside the window, but type 2 reports saved here name only the first
				// printer, so they leave it out.
				AddJob(conn, "00:00:00:00:00:02", "bob", new DateTime(2024, 3, 10, 9, 0, 0), 11, 0);
			}
		}

		private static void Exec(SqliteConnection conn, string sql)
		{
			using (SqliteCommand cmd = new SqliteCommand(sql, conn))
				cmd.ExecuteNonQuery();
		}

		private static void AddJob(SqliteConnection conn, string mac, string user, DateTime start, int sheets, double cyan)
		{
			// Values go in as parameters. Protocol, job name, media type and both costs are the
			// same for every job.
			using (SqliteCommand cmd = new SqliteCommand("INSERT INTO JOB_ACC_TABLE (MAC_ADDRESS, USER_NAME, JAT_PROTOCOL, JAT_JOB_NAME, JAT_SHEETS_PRINTED, JAT_START_TIME, JAT_MEDIA_TYPE, JAT_STD_CYAN_USED, JAT_TOTAL_JOB_COST, JAT_MEDIA_COST) VALUES (@mac, @user, 'LPR', 'job', @sheets, @start, 'Plain', @cyan, 1.5, 0.5)", conn))
			{
				cmd.Parameters.AddWithValue("@mac", mac);
				cmd.Parameters.AddWithValue("@user", user);
				cmd.Parameters.AddWithValue("@sheets", sheets);
				cmd.Parameters.AddWithValue("@start", start);
				cmd.Parameters.AddWithValue("@cyan", cyan);
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Saves a report of the first printer (type 2) or of bob and alice (type 1) on a template.
		/// </summary>
		private static void SaveReport(string name, int reportType, string template, byte templateType)
		{
			CReportData report = new CReportData();
			report.m_name = name;
			report.m_reportType = reportType;
			report.m_reportTemplate = new CTemplate(template, templateType);
			// Every report saved here uses the all-values entries for media and protocol.
			report.m_media = new string[] { "All Media" };
			report.m_protocol = new string[] { "All Protocols" };
			// Type 2 names printers by MAC and name. Any other type names users instead, here the
			// two users of the March jobs.
			if (reportType == 2)
			{
				report.printers = new CReportPrinterDataCollection();
				report.printers.Add(new CReportPrinterData("00:00:00:00:00:01", "First"));
			}
			else
				report.m_users = new string[] { "bob", "alice" };
			// SaveReport takes the definition as serialized XML and returns 0 on success.
			Assert.Equal(0, new CReportGenerator().SaveReport(report.Serialize(null)));
		}

		/// <summary>
		/// Runs the named report over FROM to TO in English and fails the test on any non-zero
		/// status. The report type and the call-context slot name come back for the chart checks.
		/// </summary>
		private static XmlDocument Generate(string name, out int reportType, out string callContextName)
		{
			string xml, xmlFile, chartFile;
			Assert.Equal(0, new CReportGenerator().GetGeneratedReport("en", false, name, FROM, TO, out xml, out reportType, out xmlFile, out chartFile, out callContextName));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc;
		}

		[Fact]
		public void DataReport_HoldsTheRecordsOfItsPrinterBetweenTheDates()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				AddUsage(folder);
				SaveReport("First usage", 2, "PRINTER_USAGE_TEMPLATE", 0);
				int reportType;
				string callContextName;
				XmlDocument doc = Generate("First usage", out reportType, out callContextName);

				// A printer-usage template yields a data report, and with no chart the
				// call-context name is empty.
				Assert.Equal((int)enReportType.eDataReport, reportType);
				Assert.Equal("", callContextName);
				// The XML opens with a myImage element, and from and to carry the dates without
				// times.
				Assert.Equal("myImage", doc.DocumentElement.FirstChild.Name);
				Assert.Equal("3/1/2024 - 3/31/2024", doc.SelectSingleNode("/report/from").InnerText + " - " + doc.SelectSingleNode("/report/to").InnerText);
				// Two rows remain: the April job is after TO and the second printer is not in the
				// report, leaving the 3- and 5-sheet jobs. The fourth value of the first row is
				// the earlier start time.
				XmlNodeList rows = doc.SelectNodes("/report/section[@name='First']/row");
				Assert.Equal(2, rows.Count);
				Assert.Equal("3/5/2024 10:00:00 AM", rows[0].ChildNodes[3].InnerText);
				// TOTAL_SHEETS is 3 + 5 = 8.
				Assert.Equal("8", doc.SelectSingleNode("/report/section/summary/total[@key='TOTAL_SHEETS']").InnerText);
			}
		}

		[Fact]
		public void ChartReport_SendsItsChartAsJpegInTheCallContext()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				AddUsage(folder);
				SaveReport("Users chart", 1, "USAGE_CHART_TEMPLATE", 0);
				int reportType;
				string callContextName;
				XmlDocument doc = Generate("Users chart", out reportType, out callContextName);

				// The chart template gives the line-chart type. The chart comes back as a Base64
				// string in the remoting CallContext under the returned name, and its first two
				// bytes are the JPEG start-of-image marker.
				Assert.Equal((int)enReportType.EN_REPORT_LINE_CHART, reportType);
				byte[] jpeg = Convert.FromBase64String(((CallContextString)CallContext.GetData(callContextName)).ToString());
				Assert.Equal(new byte[] { 0xFF, 0xD8 }, new byte[] { jpeg[0], jpeg[1] });
				// The test expects two sections, matching the report's two users, and no row
				// elements.
				Assert.Equal(2, doc.SelectNodes("/report/section").Count);
				Assert.Empty(doc.SelectNodes("/report/section/row"));
			}
		}

		[Fact]
		public void Report_FiltersPrintTypeAndRefusesAnEmptyPeriod()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				AddUsage(folder);
				CReportData report = new CReportData();
				report.m_name = "Colour";
				report.m_reportType = 1;
				report.m_users = new string[] { "bob", "alice" };
				// With print type 1 only the job with cyan used is left, so a single row remains
				// and its value is that job's user.
				report.m_printType = 1;
				report.m_reportTemplate = new CTemplate("USER_USAGE_TEMPLATE", 0);
				new CReportGenerator().SaveReport(report.Serialize(null));
				int reportType;
				string callContextName;
				XmlDocument doc = Generate("Colour", out reportType, out callContextName);
				Assert.Single(doc.SelectNodes("/report/section/row"));
				Assert.Equal("alice", doc.SelectSingleNode("/report/section/row/value").InnerText);

				string xml, xmlFile, chartFile;
				// An empty period does not give an empty report. GetGeneratedReport throws
				// UATException with ERR_REPORT_NO_RECORDS, so callers must catch it rather than
				// check a return value.
				UATException ex = Assert.Throws<UATException>(() => new CReportGenerator().GetGeneratedReport("en", false, "Colour",
					"1/1/2020 12:00:00 AM", "1/31/2020 12:00:00 AM", out xml, out reportType, out xmlFile, out chartFile, out callContextName));
				Assert.Equal((int)ERRORCODES.ERR_REPORT_NO_RECORDS, (int)ex.ErrorCode);
			}
		}

		[Fact]
		public void Templates_DefaultNamesAreStringTableKeys_AndAUsedCustomTemplateStays()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				// A fresh folder offers four default template names, and each one is a key found
				// in the string table resource.
				CReportTemplate templates = new CReportTemplate();
				string names;
				Assert.Equal(0, templates.GetAllTemplateNames(true, out names));
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(names);
				Assert.Equal(4, doc.DocumentElement.ChildNodes.Count);
				foreach (XmlNode name in doc.DocumentElement.ChildNodes)
					Assert.NotNull(CReportTemplateData.stringTableRes.GetString(name.InnerText));

				string axis;
				// The axis lists hold string-table keys as well.
				templates.GetAxisData(out axis);
				doc.LoadXml(axis);
				Assert.NotNull(doc.SelectSingleNode("/Axis/xAxis/string[.='UAT3_CHART_DAILY']"));
				Assert.NotNull(doc.SelectSingleNode("/Axis/yAxis/string[.='UAT3_CHART_JOBSPRINTED']"));

				string template;
				// A copy of a default template is saved as the custom template Mine, and the
				// report saved next uses it.
				templates.GetTemplate("USAGE_CHART_TEMPLATE", true, out template);
				Assert.Equal(0, templates.SaveCustomTemplate("Mine", template));
				SaveReport("Mine report", 1, "Mine", 1);
				// While a saved report uses Mine, the template can't be deleted. Once the report
				// is gone the delete succeeds, and a lookup gives ERR_NO_REPORT_TEMPLATE.
				Assert.Equal((int)ERRORCODES.ERR_TEMPLATE_IN_REPORT, templates.DeleteCustomTemplate("Mine"));
				Assert.Equal(0, new CReportGenerator().DeleteReport("Mine report"));
				Assert.Equal(0, templates.DeleteCustomTemplate("Mine"));
				Assert.Equal((int)ERRORCODES.ERR_NO_REPORT_TEMPLATE, templates.GetTemplate("Mine", false, out template));
			}
		}

		[Fact]
		public void Schedule_IsReadBackWithItsNextOccurrence_AndKeepsItsReport()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				// The report is saved before the schedule that names it.
				SaveReport("Monthly", 2, "PRINTER_USAGE_TEMPLATE", 0);
				ReportSchedule schedule = new ReportSchedule();
				schedule.reportScheduleName = "Monthly: every month on day 1";
				schedule.reportName = "Monthly";
				schedule.fileName = "monthly.csv";
				schedule.scheduleOption.monthlyEnable = true;
				schedule.scheduleOption.monthDay = 1;
				CReportSchedule schedules = new CReportSchedule();
				Assert.Equal(0, schedules.SaveReportSchedule(ReportSchedule.SerializeReportSchedule(schedule)));

				string xml;
				// Reading back returns the stored file name and a computed next run that is later
				// than now and on day 1 of a month.
				Assert.Equal(0, schedules.GetReportSchedule(schedule.reportScheduleName, out xml));
				ReportSchedule read = ReportSchedule.DeSerializeReportSchedule(xml);
				Assert.Equal("monthly.csv", read.fileName);
				Assert.True(read.nextOccurance > DateTime.Now);
				Assert.Equal(1, read.nextOccurance.Day);
				// A report named by a schedule can't be deleted. Once the schedule is removed, the
				// same delete returns 0 and the schedule lookup gives ERR_NO_REPORT_SCHEDULE.
				Assert.Equal((int)ERRORCODES.ERR_REPORT_IN_SCHEDULE, new CReportGenerator().DeleteReport("Monthly"));

				Assert.Equal(0, schedules.DeleteReportSchedule(schedule.reportScheduleName));
				Assert.Equal(0, new CReportGenerator().DeleteReport("Monthly"));
				Assert.Equal((int)ERRORCODES.ERR_NO_REPORT_SCHEDULE, schedules.GetReportSchedule(schedule.reportScheduleName, out xml));
			}
		}

		[Fact]
		public void SaveReport_WritesTheFileInTheReportFolder()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				AddUsage(folder);
				SaveReport("First usage", 2, "PRINTER_USAGE_TEMPLATE", 0);
				CReportSchedule schedules = new CReportSchedule();
				// The report is written as a CSV file under REPORT_FOLDER, relative to the current
				// directory. The file holds the printer's section name, then the header, then one
				// line per job with the earliest first.
				Assert.Equal(0, schedules.SaveReport("First usage", FROM, TO, "first.csv"));

				string[] lines = File.ReadAllLines(Path.Combine(CReportSchedule.REPORT_FOLDER, "first.csv"));
				Assert.Equal("First", lines[0]);
				Assert.StartsWith("Printer Name,User Name,", lines[1]);
				Assert.StartsWith("First,bob,job,3/5/2024 10:00:00 AM,3,", lines[2]);
				string[] names;
				int count;
				// Only the file just written is listed.
				schedules.GetAllSavedFileNames(out names, out count);
				Assert.Equal(new string[] { "first.csv" }, names);
			}
		}

		[Fact]
		public void MailReport_SendsThePageWithItsChartToTheSmtpServer()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				AddUsage(folder);
				SaveReport("Users chart", 1, "USAGE_CHART_TEMPLATE", 0);
				// Port 0 lets the system pick a free loopback port, which is read back from
				// LocalEndpoint and passed to MailReport as host:port.
				TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				string received = null;
				// The fake server needs its own thread, because MailReport runs on this one and
				// needs a peer answering at the same time.
				Thread server = new Thread(() => received = AnswerSmtp(listener));
				server.Start();

				int result = new CReportSchedule().MailReport("Users chart", FROM, TO, new string[] { "to@example.test" }, 1, null, 0,
					"uat@example.test", "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
				// Join waits at most 10 seconds for the server to reach QUIT or the end of the
				// connection.
				Assert.True(server.Join(10000));
				listener.Stop();

				Assert.Equal(0, result);
				Assert.Contains("RCPT TO:<to@example.test>", received);
				Assert.Contains("Subject: Users chart (3/1/2024 - 3/31/2024)", received);
				// Header case can vary, so the text is lower-cased before the search. The
				// content-id shows the chart went as a MIME part of its own.
				Assert.Contains("content-id: <chart>", received.ToLowerInvariant());
			}
		}

		/// <summary>
		/// A minimal SMTP server for one message: gives back what the client sent.
		/// </summary>
		private static string AnswerSmtp(TcpListener listener)
		{
			// Accepts one connection only and returns every line it read, both commands and
			// message body.
			StringBuilder received = new StringBuilder();
			using (TcpClient client = listener.AcceptTcpClient())
			{
				// A 10-second read timeout keeps a stalled client from holding the thread.
				client.ReceiveTimeout = 10000;
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				StreamWriter writer = new StreamWriter(stream, Encoding.ASCII);
				// SMTP lines end in CR LF. AutoFlush sends each reply at once, because the client
				// waits for it before its next command.
				writer.NewLine = "\r\n";
				writer.AutoFlush = true;
				// The 220 greeting goes first, since the client sends nothing until it sees it.
				writer.WriteLine("220 localhost");
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					received.AppendLine(line);
					if (line.StartsWith("DATA"))
					{
						writer.WriteLine("354 go on");
						// After the 354 reply, the body runs until a line holding only a dot, the
						// SMTP end-of-data mark.
						while ((line = reader.ReadLine()) != null && line != ".")
							received.AppendLine(line);
						writer.WriteLine("250 queued");
					}
					else if (line.StartsWith("QUIT"))
					{
						writer.WriteLine("221 bye");
						break;
					}
					else
						writer.WriteLine("250 ok");
				}
			}
			return received.ToString();
		}
	}
}
