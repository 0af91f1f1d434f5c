/*
 * Exec writes printers and jobs straight into the folder's SQLite database, and then
 * CUsageDataManager and CReportGenerator are driven and the records they return are counted. Each
 * job Exec inserts has the same user, name, sheets, media and cost, and only its start time
 * varies, so the counts depend only on which days a period takes in. The deletion and report
 * periods are given as strings at 1:12 PM, and the comments below trace which jobs that takes in.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Mono.Data.Sqlite;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.Reports;
using Obrefen.UAT.ServerCore;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// Periods run from the start day's 00:00 to the end of the end day (deletion and reports, whose
	/// dates carry a time of day), and the export of the entire usage data holds every record.
	/// </summary>
	public class PeriodTests
	{
		private const string HALL = "00:AA:BB:CC:DD:31", DESK = "00:AA:BB:CC:DD:32";

		/// <summary>
		/// Runs SQL on the folder's database; each job is a start time of the printer named first.
		/// </summary>
		private static void Exec(ServerFolder folder, string sql, string mac, params DateTime[] jobs)
		{
			// The database is opened by the folder's full path, so this helper does not depend on
			// the current directory.
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(folder.Path, "UATData.mdb") + ";Version=3"))
			{
				conn.Open();
				// A null sql inserts jobs only.
				if (sql != null)
					using (SqliteCommand cmd = new SqliteCommand(sql, conn))
						cmd.ExecuteNonQuery();
				foreach (DateTime start in jobs)
				{
					using (SqliteCommand cmd = new SqliteCommand("INSERT INTO JOB_ACC_TABLE (MAC_ADDRESS, USER_NAME, JAT_PROTOCOL, JAT_JOB_NAME, JAT_SHEETS_PRINTED, JAT_START_TIME, JAT_MEDIA_TYPE, JAT_TOTAL_JOB_COST) VALUES (@mac, 'carol', 'LPR', 'job', 1, @start, 'Plain', 0.5)", conn))
					{
						cmd.Parameters.AddWithValue("@mac", mac);
						// Start times are bound as DateTime parameters, so the SQLite provider
						// picks their stored format.
						cmd.Parameters.AddWithValue("@start", start);
						cmd.ExecuteNonQuery();
					}
				}
			}
		}

		private static int Jobs(string usageData)
		{
			// Counts records by deserializing the same string form that the manager methods
			// return.
			return CUsageRecordCollection.DeSerialize(usageData, false).Count;
		}

		[Fact]
		public void DeleteUsageData_OfDaysWithATimeOfDay_DeletesTheirWholeDays()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				Exec(folder, "INSERT INTO PRINTER (MAC_ADDRESS, PRINTER_NAME, PRINTER_MODEL) VALUES ('" + HALL + "', 'Hall', 'Model 1000 Series')", HALL,
					new DateTime(2026, 5, 4, 10, 0, 0), new DateTime(2026, 5, 5, 16, 0, 0), new DateTime(2026, 5, 6, 9, 0, 0));
				CPrinterCollection printers = new CPrinterCollection();
				CPrinter printer = new CPrinter();
				printer.MacAddress = HALL;
				printers.Add(printer);
				StringWriter xml = new StringWriter();
				new XmlSerializer(typeof(CPrinterCollection)).Serialize(xml, printers);
				CUsageDataManager manager = new CUsageDataManager();
				// The jobs at 10:00 on 4 May and 16:00 on 5 May lie before 1:12 PM on the 4th and
				// after 1:12 PM on the 5th, yet both are deleted, leaving only 6 May.
				Assert.Equal(0, manager.DeleteUsageData(xml.ToString(), "5/4/2026 1:12:00 PM", "5/5/2026 1:12:00 PM", false));
				string data, summary;
				Assert.Equal(0, manager.GetPrinterUsageData(HALL, "Printer Default Views", out data, out summary));
				Assert.Equal(1, Jobs(data));	// 6 May
			}
		}

		[Fact]
		public void Report_FromAndToATimeOfDay_HoldsTheJobsOfTheFirstAndLastDay()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				Exec(folder, "INSERT INTO PRINTER (MAC_ADDRESS, PRINTER_NAME, PRINTER_MODEL) VALUES ('" + HALL + "', 'Hall', 'Model 1000 Series')", HALL,
					new DateTime(2026, 3, 3, 10, 1, 0), new DateTime(2026, 3, 9, 12, 0, 0), new DateTime(2026, 3, 12, 18, 0, 0), new DateTime(2026, 3, 13, 8, 0, 0));
				CReportData report = new CReportData();
				report.m_name = "Carol";
				report.m_reportType = 1;
				// The report names carol, the user that Exec gives to every job.
				report.m_users = new string[] { "carol" };
				report.m_reportTemplate = new CTemplate("USER_USAGE_TEMPLATE", 0);
				Assert.Equal(0, new CReportGenerator().SaveReport(report.Serialize(null)));
				string xml, xmlFile, chartFile, callContextName;
				int reportType;
				// Of the jobs on 3, 9, 12 and 13 March, 3 March 10:01 lies before the 1:12 PM
				// start and 12 March 18:00 after the end, yet both count with 9 March, and 13
				// March falls outside, giving 3 rows.
				Assert.Equal(0, new CReportGenerator().GetGeneratedReport("en", false, "Carol", "3/3/2026 1:12:00 PM", "3/12/2026 1:12:00 PM",
					out xml, out reportType, out xmlFile, out chartFile, out callContextName));
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				Assert.Equal(3, doc.SelectNodes("/report/section/row").Count);
			}
		}

		[Fact]
		public void EntireUsageData_HoldsTheRecordsOfEveryPrinter()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				Exec(folder, "INSERT INTO PRINTER (MAC_ADDRESS, PRINTER_NAME, PRINTER_MODEL, CAN_DOWNLOAD, DOWNLOAD_STATUS) VALUES ('" + HALL + "', 'Hall', 'Model 1000 Series', 1, 1)", HALL,
					new DateTime(2026, 3, 2, 9, 0, 0));
				// Hall can download and Desk cannot, and the two printers have 1 + 2 jobs, so a
				// total of 3 shows the export filters on neither flag.
				Exec(folder, "INSERT INTO PRINTER (MAC_ADDRESS, PRINTER_NAME, PRINTER_MODEL, CAN_DOWNLOAD, DOWNLOAD_STATUS) VALUES ('" + DESK + "', 'Desk', 'Model 1000 Series', 0, 0)", DESK,
					new DateTime(2026, 3, 3, 9, 0, 0), new DateTime(2026, 3, 4, 9, 0, 0));
				string data, summary;
				Assert.Equal(0, new CUsageDataManager().GetPrinterGroupUsageData("", "Printer Default Views", false, "defaultgroup", out data, out summary));
				Assert.Equal(3, Jobs(data));
			}
		}
	}
}
