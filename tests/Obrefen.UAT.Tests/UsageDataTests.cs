using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.ServerCore;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// Usage data: download from a printer stand-in, views over the stored jobs, deletion and the
	/// import of a job-accounting file (the stand-in's sample: alice Mon 2 Mar, 2 sheets, 0.5
	/// black used; bob Wed 4 Mar, 5 sheets, 1; alice Sat 7 Mar, 8 transparency sheets, 1.5).
	/// </summary>
	public class UsageDataTests
	{
		private const string MAC = "00:AA:BB:CC:DD:31", MODEL = "Model 1000 Series";
		private const string ALL = "All jobs by user";

		/// <summary>
		/// Saves a view: all records, or the days and weekdays (Mon..Sun flags) given; sorted by
		/// the sort column.
		/// </summary>
		private static void SaveView(string name, bool allRecords, DateTime start, DateTime end, byte[] days, string sortColumn)
		{
			CDate startDate = new CDate();
			startDate.m_dateTime = start;
			CDate endDate = new CDate();
			endDate.m_dateTime = end;
			// The layout always lists JAT_START_TIME first and the chosen sort column second; only
			// the second column varies between views.
			CUILayout layout = new CUILayout(name, 0, (byte)(allRecords ? 1 : 0),
				new CDayOfWeek(days[0], days[1], days[2], days[3], days[4], days[5], days[6]), startDate, endDate,
				new CColumn[] { new CColumn("JAT_START_TIME", 1, 0), new CColumn(sortColumn, 1, 1) });
			// Zero is the success code here, as for every manager call the tests assert on.
			Assert.Equal(0, new CUILayoutManager().SaveLayout(null, name, layout.Serialize(null)));
		}

		private static readonly byte[] EVERY_DAY = new byte[] { 1, 1, 1, 1, 1, 1, 1 };

		private static CUsageRecordCollection Jobs(int status, string usageData)
		{
			// Checking the status first makes a failed query fail on its code rather than on
			// parsing an empty or partial result.
			Assert.Equal(0, status);
			return CUsageRecordCollection.DeSerialize(usageData, false);
		}

		private static CUsageSummary Summary(string usageSummary)
		{
			return (CUsageSummary)new XmlSerializer(typeof(CUsageSummary)).Deserialize(new StringReader(usageSummary));
		}

		private static int PrinterJobs(string mac)
		{
			string data, summary;
			return Jobs(new CUsageDataManager().GetPrinterUsageData(mac, ALL, out data, out summary), data).Count;
		}

		/// <summary>
		/// Polls a printer's download status until it is no longer "in progress" (30 s at most).
		/// </summary>
		private static int WaitForDownload(string mac)
		{
			int status = 0;
			// With 300 polls of 100 ms, the wait ends after about 30 s; if the status is still 0
			// by then, 0 is returned and the caller's expected status no longer matches.
			for (int i = 0; i < 300 && status == 0; i++)
			{
				Thread.Sleep(100);
				Assert.Equal(0, new CUsageDataManager().GetJobDataDownloadStatus(mac, out status));
			}
			return status;
		}

		private static void ImportSample()
		{
			Assert.Equal(0, new CUsageDataManager().ImportJAR(MAC, "Desk", "127.0.0.32", PrinterStandInProcess.SampleJobLog));
		}

		[Fact]
		public void Download_StoresThePrintersJobs_AndASecondDownloadAddsNone()
		{
			using (new ServerFolder())
			using (new PrinterStandInProcess("127.0.0.31", MODEL, "1.3.6.1.4.1.99999.1.1000", "Hall", MAC, PrinterStandInProcess.SampleJobLog))
			{
				PrinterStandInProcess.WriteSettings("public", true);
				SaveView(ALL, true, DateTime.Today, DateTime.Today, EVERY_DAY, "USER_NAME");
				Assert.Equal(0, new CUATDiscovery().AddPrinterByIP(new string[] { "127.0.0.31" }, ""));
				CUsageDataManager manager = new CUsageDataManager();
				Assert.Equal(0, manager.StartJobDataDownload(MAC));
				Assert.Equal(2, WaitForDownload(MAC));	// complete
				Assert.Equal(3, PrinterJobs(MAC));
				// The download also writes its jobs to a CSV file: there must be exactly one,
				// holding four lines for the three jobs.
				string[] csv = Directory.GetFiles("CSVData");
				Assert.Single(csv);
				Assert.Equal(4, File.ReadAllLines(csv[0]).Length);

				// An empty MAC starts a download for every printer; since the jobs are already
				// stored, it ends with status 4 and the count stays at 3.
				Assert.Equal(0, manager.StartJobDataDownload(""));	// all printers, as the scheduler asks
				Assert.Equal(4, WaitForDownload(MAC));	// no records to update
				Assert.Equal(3, PrinterJobs(MAC));
			}
		}

		[Fact]
		public void Download_OfADisabledPrinter_IsRefused_AndCancelStopsIt()
		{
			using (new ServerFolder())
			{
				// The imported printer exists but is disabled, so StartJobDataDownload still
				// returns 0 while the status it reports right away is 5.
				ImportSample();		// a manually imported printer may not download
				CUsageDataManager manager = new CUsageDataManager();
				int status;
				Assert.Equal(0, manager.StartJobDataDownload(MAC));
				Assert.Equal(0, manager.GetJobDataDownloadStatus(MAC, out status));
				Assert.Equal(5, status);	// disabled

				Assert.Equal(0, manager.EnablePrinter(MAC, true));
				// The cancel flag is set before the download starts, so it stops with status 6;
				// the flag is cleared afterwards.
				Assert.Equal(0, manager.IsCancelClicked(true));
				Assert.Equal(0, manager.StartJobDataDownload(MAC));
				Assert.Equal(6, WaitForDownload(MAC));	// cancelled
				Assert.Equal(0, manager.IsCancelClicked(false));
			}
		}

		[Fact]
		public void UsageData_OfAView_KeepsItsDaysAndWeekdays_SortsAndSums()
		{
			using (new ServerFolder())
			{
				// Black toner at 0.5 a unit prices the sample's jobs at 0.25, 0.50 and 0.75.
				CConsumableCostCollection costs = new CConsumableCostCollection();
				CConsumableCost toner = new CConsumableCost();
				toner.PrinterModel = MODEL;
				toner.ConsumableName = "Black Toner";
				toner.Quantity = 1;
				toner.NewCost = 0.5;
				toner.EffectiveDate = new DateTime(2026, 1, 1);
				costs.Add(toner);
				StringWriter costXml = new StringWriter();
				new XmlSerializer(typeof(CConsumableCostCollection)).Serialize(costXml, costs);
				Assert.Equal(0, new CConsumableCostManager().UpdateNewCost(null, costXml.ToString()));
				ImportSample();
				CUsageDataManager manager = new CUsageDataManager();
				string data, summary;

				SaveView(ALL, true, DateTime.Today, DateTime.Today, EVERY_DAY, "USER_NAME");
				CUsageRecordCollection jobs = Jobs(manager.GetPrinterUsageData(MAC, ALL, out data, out summary), data);
				Assert.Equal(new string[] { "alice", "alice", "bob" }, new string[] { jobs[0].USER_NAME, jobs[1].USER_NAME, jobs[2].USER_NAME });
				CUsageSummary totals = Summary(summary);
				Assert.Equal(3, totals.TotalJobs);
				Assert.Equal(15, totals.TotalSheets);
				// Cost is the used toner times 0.5: 0.5×0.5 + 1×0.5 + 1.5×0.5 = 0.25 + 0.5 + 0.75
				// = 1.5, over 2 + 5 + 8 = 15 sheets, which gives 0.1 a sheet.
				Assert.Equal(1.5, totals.TotalCost, 6);
				Assert.Equal(0.1, totals.CostPerPaper, 6);
				Assert.Equal(0.09, totals.CostPerTransparency, 6);

				// The flags run Mon..Sun, so Saturday 7 Mar drops out; Monday 2 Mar (2 sheets) and
				// Wednesday 4 Mar (5 sheets) remain, giving 7 sheets.
				SaveView("Working days", false, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), new byte[] { 1, 1, 1, 1, 1, 0, 0 }, "JAT_START_TIME");
				jobs = Jobs(manager.GetPrinterUsageData(MAC, "Working days", out data, out summary), data);
				Assert.Equal(2, jobs.Count);
				Assert.Equal(7, Summary(summary).TotalSheets);

				// The range 4 to 7 Mar leaves out alice's job of 2 Mar; the other two jobs are
				// sorted by start time, bob's first.
				SaveView("From the 4th", false, new DateTime(2026, 3, 4), new DateTime(2026, 3, 7), EVERY_DAY, "JAT_START_TIME");
				jobs = Jobs(manager.GetPrinterUsageData(MAC, "From the 4th", out data, out summary), data);
				Assert.Equal(new DateTime(2026, 3, 4, 14, 30, 0), jobs[0].JAT_START_TIME);
				Assert.Equal(new DateTime(2026, 3, 7, 11, 0, 0), jobs[1].JAT_START_TIME);
				Assert.Equal(2, jobs.Count);

				Assert.Equal((int)ERRORCODES.ERR_NO_VIEW, manager.GetPrinterUsageData(MAC, "No such view", out data, out summary));
			}
		}

		[Fact]
		public void UsageData_OfGroupsAndUsers_TakesTheirPrintersAndUsers()
		{
			using (new ServerFolder())
			{
				ImportSample();
				SaveView(ALL, true, DateTime.Today, DateTime.Today, EVERY_DAY, "USER_NAME");
				CUsageDataManager manager = new CUsageDataManager();
				string data, summary;
				// Under "manualgroup", a null name and MODEL both return all three imported jobs,
				// while "defaultgroup" returns none and its summary counts zero jobs.
				Assert.Equal(3, Jobs(manager.GetPrinterGroupUsageData(null, ALL, false, "manualgroup", out data, out summary), data).Count);
				Assert.Equal(3, Jobs(manager.GetPrinterGroupUsageData(MODEL, ALL, false, "manualgroup", out data, out summary), data).Count);
				Assert.Empty(Jobs(manager.GetPrinterGroupUsageData(null, ALL, false, "defaultgroup", out data, out summary), data));
				Assert.Equal(0, Summary(summary).TotalJobs);

				CPrinterGroupManager printerGroups = new CPrinterGroupManager();
				Assert.Equal(0, printerGroups.AddPrinterGroup("Office"));
				Assert.Empty(Jobs(manager.GetPrinterGroupUsageData("Office", ALL, false, "customgroup", out data, out summary), data));
				// A new empty printer group gives an empty result, but a group name that was never
				// added is an error.
				Assert.Equal((int)ERRORCODES.ERR_NO_PRINTER_GROUP, manager.GetPrinterGroupUsageData("Nowhere", ALL, false, "customgroup", out data, out summary));

				Assert.Equal(2, Jobs(manager.GetUserUsageData("alice", ALL, out data, out summary), data).Count);
				Assert.Equal(3, Jobs(manager.GetUserGroupUsageData("", ALL, false, out data, out summary), data).Count);
				CUserGroupManager userGroups = new CUserGroupManager();
				Assert.Equal(0, userGroups.AddUserGroup("Sales"));
				StringWriter groups = new StringWriter();
				new XmlSerializer(typeof(string[])).Serialize(groups, new string[] { "Sales" });
				Assert.Equal(0, userGroups.AddUserToGroups("bob", groups.ToString()));
				// Once bob is in Sales, his single job counts under Sales and leaves the empty
				// group name, which drops from 3 jobs to 2.
				Assert.Equal(1, Jobs(manager.GetUserGroupUsageData("Sales", ALL, true, out data, out summary), data).Count);
				Assert.Equal(2, Jobs(manager.GetUserGroupUsageData("", ALL, false, out data, out summary), data).Count);
			}
		}

		[Fact]
		public void DeleteUsageData_RemovesThePrintersJobsOfTheDays_OrAll()
		{
			using (new ServerFolder())
			{
				ImportSample();
				SaveView(ALL, true, DateTime.Today, DateTime.Today, EVERY_DAY, "USER_NAME");
				CPrinterCollection printers = new CPrinterCollection();
				CPrinter printer = new CPrinter();
				printer.MacAddress = MAC;
				printers.Add(printer);
				StringWriter xml = new StringWriter();
				new XmlSerializer(typeof(CPrinterCollection)).Serialize(xml, printers);
				CUsageDataManager manager = new CUsageDataManager();

				// The range 3 to 5 Mar covers only Wednesday 4 Mar, so bob's job is deleted and
				// two remain; with the last argument true, the dates are empty and every job of
				// the printer goes.
				Assert.Equal(0, manager.DeleteUsageData(xml.ToString(), "3/3/2026 12:00:00 AM", "3/5/2026 12:00:00 AM", false));
				Assert.Equal(2, PrinterJobs(MAC));
				Assert.Equal(0, manager.DeleteUsageData(xml.ToString(), "", "", true));
				Assert.Equal(0, PrinterJobs(MAC));
			}
		}

		[Fact]
		public void ImportJAR_TellsABadFile_NoRecords_AKnownMac_AndAnUnsupportedModel()
		{
			using (new ServerFolder())
			{
				CUsageDataManager manager = new CUsageDataManager();
				File.WriteAllText("bad.xml", "not a job log");
				// The file is not a job log and must give 31, while a job log with no records must
				// give 81.
				Assert.Equal(31, manager.ImportJAR(MAC, "Desk", "127.0.0.32", "bad.xml"));
				new CUsageRecordCollection().Serialize("empty.xml");
				Assert.Equal(81, manager.ImportJAR(MAC, "Desk", "127.0.0.32", "empty.xml"));

				ImportSample();
				SaveView(ALL, true, DateTime.Today, DateTime.Today, EVERY_DAY, "USER_NAME");
				Assert.Equal(3, PrinterJobs(MAC));
				// The sample is imported again under the same MAC in lower case and must give 80.
				Assert.Equal(80, manager.ImportJAR(MAC.ToLower(), "Desk", "127.0.0.32", PrinterStandInProcess.SampleJobLog));

				// The sample's first record is given a model the server does not know and is
				// imported under a new MAC, which must give 79.
				CUsageRecordCollection other = CUsageRecordCollection.DeSerialize(PrinterStandInProcess.SampleJobLog, true);
				other[0].PRINTER_MODEL = "Model 7 Unknown";
				other.Serialize("other.xml");
				Assert.Equal(79, manager.ImportJAR("00:AA:BB:CC:DD:99", "Other", "127.0.0.33", "other.xml"));
			}
		}
	}
}
