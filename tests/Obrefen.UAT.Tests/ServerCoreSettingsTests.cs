/*
 * Drives ServerCore's settings classes against the database and config files of a fresh
 * ServerFolder, checking what they store and the error codes of refused calls. Rows are seeded
 * through AddRow and AddPrinter, which use the same CUATDataSet and CUATDatabase calls as the
 * server. Objects go in and out as XmlSerializer XML through Printers, CostsXml and Parse. The
 * last three tests call CSchedulerConfig's next-run functions directly with fixed base times and
 * open no folder.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.ServerCore;
using Obrefen.UAT.UATDataManager;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// ServerCore's settings jobs (discovery settings, printer and user groups, views, costs, download and
	/// report schedules) on a database made from the schema script, and the rules they rest on.
	/// </summary>
	public class ServerCoreSettingsTests
	{
		/// <summary>
		/// AddPrinter uses the last characters of each MAC to build the printer's name and address.
		/// </summary>
		private const string MAC1 = "00:00:00:00:00:01";
		private const string MAC2 = "00:00:00:00:00:02";
		private const string MAC3 = "00:00:00:00:00:03";

		private static void AddRow(string table, params object[] columnsAndValues)
		{
			// Column names and values come in pairs. An odd count makes the index i + 1 run past
			// the end and throws.
			CUATDataSet set = new CUATDataSet(new string[] { table });
			DataSet ds = null;
			set.GetDataSet(ref ds);
			DataRow row = ds.Tables[table].NewRow();
			for (int i = 0; i < columnsAndValues.Length; i += 2)
				row[(string)columnsAndValues[i]] = columnsAndValues[i + 1];
			ds.Tables[table].Rows.Add(row);
			// The row is written back through ExecuteNonQuery on the UAT database connection. The
			// set is disposed before the status is asserted, so it is released even when the write
			// failed.
			string conn = new CUATBackupManager().getDBConnectionString(CUATBackupManager.UAT_DB_NAME);
			int status = new CUATDatabase().ExecuteNonQuery(conn, "", table, ref ds);
			set.Dispose();
			Assert.Equal(0, status);
		}

		private static void AddPrinter(string mac, string model, bool canDownload, DOWNLOAD_STATES state)
		{
			// A MAC ending in 01 gives the name P01 and an address whose last part is 1.
			AddRow("PRINTER", "MAC_ADDRESS", mac, "PRINTER_NAME", "P" + mac.Substring(15), "PRINTER_MODEL", model,
				"PRINTER_IP", "127.0.0." + mac.Substring(16), "CAN_DOWNLOAD", canDownload, "DOWNLOAD_STATUS", (int)state);
		}

		private static T Parse<T>(string xml)
		{
			return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
		}

		/// <summary>
		/// Only the MAC address is filled in, which is enough for the group calls below.
		/// </summary>
		private static string Printers(params string[] macs)
		{
			CPrinterCollection printers = new CPrinterCollection();
			foreach (string mac in macs)
			{
				CPrinter printer = new CPrinter();
				printer.MacAddress = mac;
				printers.Add(printer);
			}
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(CPrinterCollection)).Serialize(writer, printers);
			return writer.ToString();
		}

		/// <summary>
		/// Matches on the model-group flag as well as the name, and returns null when nothing
		/// matches, which the removal checks rely on.
		/// </summary>
		private static CPrinterGroup Group(CPrinterGroupCollection groups, string name, bool isModelGroup)
		{
			for (int i = 0; i < groups.Count; i++)
				if (groups[i].GroupName == name && groups[i].IsModelGroup == isModelGroup)
					return groups[i];
			return null;
		}

		/// <summary>
		/// Groups are read back through GetPrinterGroups, so each check sees what the manager
		/// stored.
		/// </summary>
		private static CPrinterGroupCollection PrinterGroups()
		{
			string xml;
			Assert.Equal(0, new CPrinterGroupManager().GetPrinterGroups(out xml));
			return Parse<CPrinterGroupCollection>(xml);
		}

		[Fact]
		public void DiscoverySettings_ScopeModelsAndBroadcastAddress()
		{
			using (new ServerFolder())
			{
				CUATDiscoverySettings settings = new CUATDiscoverySettings();
				string bcast;
				// The broadcast address keeps the first three parts and puts 255 last. An address
				// of only three parts gets ERR_CANT_FIND_BCAST_ADDRESS.
				Assert.Equal(0, settings.GetBroadcastAddress("127.0.0.17", out bcast));
				Assert.Equal("127.0.0.255", bcast);
				Assert.Equal((int)ERRORCODES.ERR_CANT_FIND_BCAST_ADDRESS, settings.GetBroadcastAddress("127.0.17", out bcast));

				string[] subnets;
				int size;
				bool broadcast;
				// The count argument decides how many entries are taken: with 2, the third entry
				// is ignored.
				Assert.Equal(0, settings.SetDiscoveryScope(new string[] { "127.0.1.255", "127.0.2.255", "unused" }, 2, false));
				settings.GetDiscoveryScope(out subnets, out size, out broadcast);
				Assert.Equal(new string[] { "127.0.1.255", "127.0.2.255" }, subnets);
				Assert.False(broadcast);
				// With broadcast on, the all-ones broadcast address comes back ahead of the given
				// subnet.
				Assert.Equal(0, settings.SetDiscoveryScope(new string[] { "127.0.3.255" }, 1, true));
				settings.GetDiscoveryScope(out subnets, out size, out broadcast);
				Assert.Equal(new string[] { "255.255.255.255", "127.0.3.255" }, subnets);
				Assert.True(broadcast);
				// A subnet that is not four parts is refused with ERR_INVALID_PARAMETER.
				Assert.Equal((int)ERRORCODES.ERR_INVALID_PARAMETER, settings.SetDiscoveryScope(new string[] { "127.0.0" }, 1, false));

				string[] models;
				// Null entries within the count are dropped, leaving the one model.
				Assert.Equal(0, settings.SetPrinterModelsToDiscover(new string[] { null, "Model 3500 Color", null }, 3));
				settings.GetPrinterModelsToDiscover(out models, out size);
				Assert.Equal(new string[] { "Model 3500 Color" }, models);
			}
		}

		[Fact]
		public void AddSupportedPrinterModels_AddsNewModels_NotUnsupportedOrKnownOnes()
		{
			using (new ServerFolder())
			{
				CUATDiscoverySettings settings = new CUATDiscoverySettings();
				// The expected list holds Model 4000 once and has no Basic model, even though the
				// call passed both and named Model 4000 twice.
				Assert.Equal(0, settings.AddSupportedPrinterModels(new string[] { "Model 4000", "Model 500 Basic", "Model 1000 Series", "Model 4000" }, 4));

				string[] models;
				int size;
				settings.GetSupportedPrinterModels(out models, out size);
				Assert.Equal(new string[] { "Model 1000 Series", "Model 2000 Series", "Model 3500 Color", "Model 4000" }, models);
				settings.GetPrinterModelsToDiscover(out models, out size);
				// A newly supported model is also added to the models to discover.
				Assert.Contains("Model 4000", models);
			}
		}

		[Fact]
		public void PrinterGroups_CustomGroupJobs_AndModelGroupsOfPrinters()
		{
			using (new ServerFolder())
			{
				AddPrinter(MAC1, "Model 1000 Series", true, DOWNLOAD_STATES.DOWNLOAD_PENDING);
				AddPrinter(MAC2, "Model 1000 Series", true, DOWNLOAD_STATES.DOWNLOAD_PENDING);
				// This printer has another model and downloads off with state NONE, which is how
				// the manual-import test below marks an imported printer.
				AddPrinter(MAC3, "Model 2000 Series", false, DOWNLOAD_STATES.DOWNLOAD_NONE);
				CPrinterGroupManager manager = new CPrinterGroupManager();

				Assert.Equal(0, manager.AddPrinterGroup("Floor 1"));
				Assert.Equal(0, manager.AddPrinterGroup("Floor 2"));
				// Both printers go into Floor 1, then MAC1 moves to Floor 2, which is renamed.
				// Floor 1 keeps only MAC3.
				Assert.Equal(0, manager.AddPrintersToGroup(Printers(MAC1, MAC3), "Floor 1"));
				Assert.Equal(0, manager.MovePrinter(MAC1, "Floor 1", "Floor 2"));
				Assert.Equal(0, manager.RenamePrinterGroup("Floor 2", "Second floor"));

				CPrinterGroupCollection groups = PrinterGroups();
				// There are four groups: the two custom ones plus one model group per printer
				// model, with 2 printers in the 1000 Series group and 1 in the 2000 group.
				Assert.Equal(4, groups.Count);
				Assert.Equal(MAC3, Group(groups, "Floor 1", false).printerCollection[0].MacAddress);
				Assert.Equal(MAC1, Group(groups, "Second floor", false).printerCollection[0].MacAddress);
				Assert.Equal(2, Group(groups, "Model 1000 Series", true).printerCollection.Count);
				// The model group's copy of the printer keeps its download flag and state.
				CPrinter manual = Group(groups, "Model 2000 Series", true).printerCollection[0];
				Assert.False(manual.CanDownload);
				Assert.Equal((int)DOWNLOAD_STATES.DOWNLOAD_NONE, manual.DownloadStatus);

				// With false, the printer only leaves the custom group. A group that still holds a
				// printer can then be removed, and it disappears from the list.
				Assert.Equal(0, manager.RemovePrinterFromGroup(MAC1, "Second floor", false));
				Assert.Equal(0, manager.RemovePrinterGroup("Floor 1"));
				groups = PrinterGroups();
				Assert.Null(Group(groups, "Floor 1", false));
				Assert.Equal(0, Group(groups, "Second floor", false).printerCollection.Count);
			}
		}

		[Fact]
		public void PrinterGroups_NamesThatExist_AndModelGroups_AreRefused()
		{
			using (new ServerFolder())
			{
				AddPrinter(MAC1, "Model 1000 Series", true, DOWNLOAD_STATES.DOWNLOAD_PENDING);
				CPrinterGroupManager manager = new CPrinterGroupManager();
				Assert.Equal(0, manager.AddPrinterGroup("Floor 1"));
				Assert.Equal(0, manager.AddPrinterGroup("Floor 2"));

				// Group names are unique across custom and model groups, so a model group's name
				// counts as taken.
				Assert.Equal((int)ERRORCODES.ERR_GROUP_EXISTS, manager.AddPrinterGroup("Floor 1"));
				Assert.Equal((int)ERRORCODES.ERR_GROUP_EXISTS, manager.AddPrinterGroup("Model 1000 Series"));
				Assert.Equal((int)ERRORCODES.ERR_CANNOT_RENAME_GROUP_EXISTS, manager.RenamePrinterGroup("Floor 1", "Floor 2"));
				// Model groups can't be renamed, removed or filled by hand. An unknown group gets
				// ERR_NO_PRINTER_GROUP.
				Assert.Equal((int)ERRORCODES.ERR_CANNOT_RENAME_DEFAULT_GROUP, manager.RenamePrinterGroup("Model 1000 Series", "Mine"));
				Assert.Equal((int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP, manager.RemovePrinterGroup("Model 1000 Series"));
				Assert.Equal((int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP, manager.AddPrintersToGroup(Printers(MAC1), "Model 1000 Series"));
				Assert.Equal((int)ERRORCODES.ERR_NO_PRINTER_GROUP, manager.RemovePrinterGroup("Floor 9"));
			}
		}

		[Fact]
		public void RemovePrinterFromGroup_ManualImport_DeletesTheImportedPrinter()
		{
			using (new ServerFolder())
			{
				AddPrinter(MAC1, "Model 1000 Series", true, DOWNLOAD_STATES.DOWNLOAD_PENDING);
				AddPrinter(MAC3, "Model 2000 Series", false, DOWNLOAD_STATES.DOWNLOAD_NONE);
				CPrinterGroupManager manager = new CPrinterGroupManager();
				Assert.Equal(0, manager.AddPrinterGroup("Floor 1"));
				Assert.Equal(0, manager.AddPrintersToGroup(Printers(MAC3), "Floor 1"));

				// With true, the call deletes the printer itself. It fails for MAC1, downloadable
				// and pending, and succeeds for MAC3, so MAC3's model group vanishes and Floor 1
				// is left empty.
				Assert.Equal((int)ERRORCODES.ERR_DELETE_PRINTER_FAILED, manager.RemovePrinterFromGroup(MAC1, "Model 1000 Series", true));
				Assert.Equal(0, manager.RemovePrinterFromGroup(MAC3, "Model 2000 Series", true));

				CPrinterGroupCollection groups = PrinterGroups();
				Assert.Null(Group(groups, "Model 2000 Series", true));
				Assert.Equal(0, Group(groups, "Floor 1", false).printerCollection.Count);
			}
		}

		[Fact]
		public void UserGroups_Jobs_AndUngroupedUsersInGroupNamedEmpty_ReadAsUtf16()
		{
			using (new ServerFolder())
			{
				// Users are seeded as plain rows and belong to no group until the manager puts
				// them in one.
				AddRow("USERS", "USER_NAME", "alice");
				AddRow("USERS", "USER_NAME", "bob");
				AddRow("USERS", "USER_NAME", "carol");
				CUserGroupManager manager = new CUserGroupManager();
				Assert.Equal(0, manager.AddUserGroup("Sales"));
				Assert.Equal(0, manager.AddUserGroup("Staff"));
				Assert.Equal((int)ERRORCODES.ERR_GROUP_EXISTS, manager.AddUserGroup("Sales"));
				CUserCollection users = new CUserCollection();
				CUser user = new CUser();
				user.UserName = "alice";
				users.Add(user);
				StringWriter writer = new StringWriter();
				new XmlSerializer(typeof(CUserCollection)).Serialize(writer, users);
				Assert.Equal(0, manager.AddUsersToGroup(writer.ToString(), "Sales"));
				// The empty group name stands for users in no group. Bob goes from there to Staff
				// and on to Sales, so Staff is empty when it is removed.
				Assert.Equal(0, manager.MoveUser("bob", "", "Staff"));
				Assert.Equal(0, manager.MoveUser("bob", "Staff", "Sales"));
				Assert.Equal(0, manager.RemoveUserGroup("Staff"));
				Assert.Equal(0, manager.RenameUserGroup("Sales", "Sales EU"));
				// The empty group can't be renamed.
				Assert.Equal((int)ERRORCODES.ERR_CANNOT_RENAME_DEFAULT_GROUP, manager.RenameUserGroup("", "All"));

				string xml;
				Assert.Equal(0, manager.GetUserGroups(out xml));
				// as CUATClientController.cs:1858-1864 reads it
				XmlTextReader reader = new XmlTextReader(new MemoryStream(Encoding.Unicode.GetBytes(xml)));
				// The string goes in as UTF-16 bytes through a stream rather than as text, so the
				// parse depends on the XML reading as UTF-16.
				CUserGroupCollection groups = (CUserGroupCollection)new XmlSerializer(typeof(CUserGroupCollection)).Deserialize(reader);
				// Two groups remain: first the unnamed group with the one user never grouped, then
				// Sales EU with the two users added and moved there.
				Assert.Equal(2, groups.Count);
				Assert.Equal("", groups[0].GroupName);
				Assert.Equal("carol", groups[0].userCollection[0].UserName);
				Assert.Equal("Sales EU", groups[1].GroupName);
				Assert.Equal(2, groups[1].userCollection.Count);

				Assert.Equal(0, manager.RemoveUserFromGroup("alice", "Sales EU"));
				// Removing a user who was already removed gets ERR_DELETE_USER_FAILED.
				Assert.Equal((int)ERRORCODES.ERR_DELETE_USER_FAILED, manager.RemoveUserFromGroup("alice", "Sales EU"));
			}
		}

		[Fact]
		public void Layouts_DefaultViewsShipped_SavedViewsKeptByName()
		{
			using (new ServerFolder())
			{
				CUILayoutManager manager = new CUILayoutManager();
				string[] names;
				int size;
				// A fresh folder lists two default view names. Views are fetched by their own
				// name, such as Printers Default View, which is not one of the listed names.
				Assert.Equal(0, manager.GetAllLayoutNames(null, out names, out size));
				Assert.Equal(new string[] { "Printer Default Views", "User Default Views" }, names);
				string layout;
				Assert.Equal(0, manager.GetLayout(null, "Printers Default View", out layout));
				CUILayout printerView = CUILayout.DeSerialize(layout, false);
				// The default printer view has one column per CUsageRecord property plus one more.
				Assert.Equal(typeof(CUsageRecord).GetProperties().Length + 1, printerView.m_columns.Length);

				printerView.m_viewName = "Mine";
				printerView.m_isDefault = 0;
				// Saving under a name already in use, here a default one, gets ERR_VIEW_EXISTS.
				Assert.Equal(0, manager.SaveLayout(null, "Mine", printerView.Serialize(null)));
				Assert.Equal((int)ERRORCODES.ERR_VIEW_EXISTS, manager.SaveLayout(null, "User Default Views", printerView.Serialize(null)));
				Assert.Equal(0, manager.GetLayout(null, "Mine", out layout));
				Assert.Equal("Mine", CUILayout.DeSerialize(layout, false).m_viewName);
				manager.GetAllLayoutNames(null, out names, out size);
				// There are now three names: the two defaults and Mine.
				Assert.Equal(3, size);

				Assert.Equal(0, manager.DeleteLayout(null, "Mine"));
				Assert.Equal((int)ERRORCODES.ERR_NO_VIEW, manager.GetLayout(null, "Mine", out layout));
				// Deleting a default name is refused with ERR_INVALID_PARAMETER.
				Assert.Equal((int)ERRORCODES.ERR_INVALID_PARAMETER, manager.DeleteLayout(null, "Printer Default Views"));
			}
		}

		[Fact]
		public void ConsumableCosts_CurrentAndNewCost_Capacity_UrlAndCurrency()
		{
			using (new ServerFolder())
			{
				CConsumableCostCollection costs = new CConsumableCostCollection();
				// Three prices are set for one consumable: 10 days past, 2 days past and 30 days
				// ahead. Each costs 100 plus its day offset, so 90, 98 and 130.
				foreach (int days in new int[] { -10, -2, 30 })
				{
					CConsumableCost cost = new CConsumableCost();
					cost.PrinterModel = "Model 1000 Series";
					cost.ConsumableName = "Black toner";
					cost.Quantity = 1;
					cost.NewCost = 100 + days;
					cost.EffectiveDate = DateTime.Today.AddDays(days);
					costs.Add(cost);
				}
				// An INCLUDE_MEDIA entry with no model is stored alongside and comes back as an
				// item of its own.
				CConsumableCost marker = new CConsumableCost();
				marker.ConsumableName = CConsumableCostManager.INCLUDE_MEDIA;
				marker.ConsumableMedia = false;
				costs.Add(marker);
				CConsumableCostManager manager = new CConsumableCostManager();
				Assert.Equal(0, manager.UpdateNewCost(null, CostsXml(costs)));

				string xml;
				Assert.Equal(0, manager.GetCurrentCost(null, "Model 1000 Series", out xml));
				CConsumableCostCollection current = Parse<CConsumableCostCollection>(xml);
				// The three prices fold into one item. Cost is the latest price already in effect,
				// 98 from two days ago. NewCost and EffectiveDate give the one still to come, 130
				// in 30 days. The 90 is dropped.
				Assert.Equal(2, current.Count);
				Assert.Equal(98, current[0].Cost);
				Assert.Equal(130, current[0].NewCost);
				Assert.Equal(DateTime.Today.AddDays(30), current[0].EffectiveDate);
				Assert.Equal(CConsumableCostManager.INCLUDE_MEDIA, current[1].ConsumableName);
				Assert.False(current[1].ConsumableMedia);

				CConsumableCapacityCollection capacities = new CConsumableCapacityCollection();
				CConsumableCapacity capacity = new CConsumableCapacity();
				capacity.PrinterModel = "Model 1000 Series";
				capacity.ConsumableName = "Black toner";
				capacity.Capacity = 5000;
				capacities.Add(capacity);
				StringWriter writer = new StringWriter();
				new XmlSerializer(typeof(CConsumableCapacityCollection)).Serialize(writer, capacities);
				Assert.Equal(0, manager.UpdateConsumableCapacity(null, writer.ToString()));
				capacity.Capacity = 6000;
				writer = new StringWriter();
				new XmlSerializer(typeof(CConsumableCapacityCollection)).Serialize(writer, capacities);
				Assert.Equal(0, manager.UpdateConsumableCapacity(null, writer.ToString()));
				// Updating the same model and consumable twice leaves one CAPACITY_CONSTANT row.
				AssertRows("CAPACITY_CONSTANT", 1);

				// The cost settings file is written by hand in the current directory. It gives a
				// cost URL per model plus the server's currency symbol and code.
				File.WriteAllText(CCostSettingsFile.COST_SETTINGS_FILE, "<cost_settings><currency_symbol>€</currency_symbol><currency_code>EUR</currency_code>"
					+ "<models><model name=\"Model 1000 Series\" cost_url=\"http://127.0.0.1:8099/cost.xml\" /></models></cost_settings>");
				string url, symbol, code;
				Assert.Equal(0, manager.GetConsumableCostURL("Model 1000 Series", out url));
				Assert.Equal("http://127.0.0.1:8099/cost.xml", url);
				// A model with no entry still returns 0, with an empty URL.
				Assert.Equal(0, manager.GetConsumableCostURL("Model 2000 Series", out url));
				Assert.Equal("", url);
				Assert.Equal(0, manager.GetServerCurrency(out symbol, out code));
				Assert.Equal("€", symbol);
				Assert.Equal("EUR", code);
			}
		}

		private static string CostsXml(CConsumableCostCollection costs)
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(CConsumableCostCollection)).Serialize(writer, costs);
			return writer.ToString();
		}

		private static void AssertRows(string table, int rows)
		{
			// Counts every row of the table. The name is placed into the SQL as given, so only
			// known table names belong here.
			DataSet ds = new DataSet();
			string conn = new CUATBackupManager().getDBConnectionString(CUATBackupManager.UAT_DB_NAME);
			Assert.Equal(0, new CUATDatabase().ExecuteQuery(conn, "SELECT * FROM " + table, table, ref ds));
			Assert.Equal(rows, ds.Tables[table].Rows.Count);
		}

		[Fact]
		public void NonSuppliesCosts_UpdateReplacesThePrintersCosts()
		{
			using (new ServerFolder())
			{
				CNonSuppliesCostManager manager = new CNonSuppliesCostManager();
				CNonSuppliesCostCollection costs = new CNonSuppliesCostCollection();
				foreach (string name in new string[] { "Service", "Lease" })
				{
					CNonSuppliesCost cost = new CNonSuppliesCost();
					cost.MacAddress = MAC1;
					cost.CostName = name;
					cost.Cost = 10;
					cost.IncurredDate = new DateTime(2024, 3, 1);
					costs.Add(cost);
				}
				Assert.Equal(0, manager.UpdateNonSuppliesCost(costs.Serialize(null)));
				costs.RemoveAt(0);
				costs[0].Cost = 25;
				// The second update leaves out Service and changes Lease. Only Lease at 25 is then
				// stored, so an update replaces all of that printer's costs.
				Assert.Equal(0, manager.UpdateNonSuppliesCost(costs.Serialize(null)));

				string xml;
				Assert.Equal(0, manager.GetNonSuppliesCost(MAC1, out xml));
				CNonSuppliesCostCollection stored = CNonSuppliesCostCollection.DeSerialize(xml, false);
				Assert.Equal(1, stored.Count);
				Assert.Equal("Lease", stored[0].CostName);
				Assert.Equal(25, stored[0].Cost);
			}
		}

		[Fact]
		public void DownloadSchedules_ByGroup_AllPrintersNeverNull_AndDisable()
		{
			using (new ServerFolder())
			{
				CUsageDataDownloadSettings settings = new CUsageDataDownloadSettings();
				string xml;
				// The empty name, for all printers, has a schedule even before one is set. An
				// unknown group returns 0 with null XML instead of an error.
				Assert.Equal(0, settings.GetJobDataDownloadSchedule("", out xml));
				Assert.Equal("", JobDataDownloadSchedule.DeSerializeDownloadSchedule(xml).printerGroupName);
				Assert.Equal(0, settings.GetJobDataDownloadSchedule("Floor 1", out xml));
				Assert.Null(xml);

				JobDataDownloadSchedule schedule = new JobDataDownloadSchedule();
				schedule.scheduleOption.enable = true;
				schedule.scheduleOption.weekly.Mon = true;
				schedule.scheduleOption.times[0].hour = 1;
				schedule.scheduleOption.times[0].minute = 0;
				// Set for Floor 1 with one time slot, Monday at 01:00. The stored copy gets the
				// group name and a next run on a Monday at hour 1.
				Assert.Equal(0, settings.SetJobDataDownloadSchedule("Floor 1", JobDataDownloadSchedule.SerializeDownloadSchedule(schedule)));
				Assert.Equal(0, settings.GetJobDataDownloadSchedule("Floor 1", out xml));
				JobDataDownloadSchedule stored = JobDataDownloadSchedule.DeSerializeDownloadSchedule(xml);
				Assert.Equal("Floor 1", stored.printerGroupName);
				Assert.Equal(DayOfWeek.Monday, stored.nextOccurance.DayOfWeek);
				Assert.Equal(1, stored.nextOccurance.Hour);

				// After DisableDownloadSchedule, the Floor 1 schedule as read from the config file
				// has enable cleared.
				settings.DisableDownloadSchedule();
				Assert.False(CScheduleConfigFile.GetJobDataDownloadSchedule("Floor 1").scheduleOption.enable);
			}
		}

		[Fact]
		public void DiscoverySchedule_StoredWithNextOccurrence_ForTheScheduler()
		{
			using (new ServerFolder())
			{
				CUATDiscoverySettings settings = new CUATDiscoverySettings();
				DiscoverySchedule schedule = new DiscoverySchedule();
				schedule.scheduleOption.enable = true;
				schedule.scheduleOption.weekly.Wed = true;
				schedule.scheduleOption.time.hour = 14;
				schedule.scheduleOption.time.minute = 30;
				// Saving writes the next run into the schedule config file: the next Wednesday at
				// 14:30 after now.
				Assert.Equal(0, settings.SetDiscoverySchedule(DiscoverySchedule.SerializeDiscoverySchedule(schedule)));

				string xml;
				Assert.Equal(0, settings.GetDiscoverySchedule(out xml));
				Assert.True(DiscoverySchedule.DeSerializeDiscoverySchedule(xml).scheduleOption.weekly.Wed);
				DiscoverySchedule stored = CScheduleConfigFile.DeSerializeScheduleConfigFile().discoverySchedule;
				Assert.Equal(DayOfWeek.Wednesday, stored.nextOccurance.DayOfWeek);
				Assert.Equal(new TimeSpan(14, 30, 0), stored.nextOccurance.TimeOfDay);
				Assert.True(stored.nextOccurance > DateTime.Now);
			}
		}

		[Fact]
		public void ReportSchedules_SavedByName_AndRescheduledRunsWrittenBack()
		{
			using (new ServerFolder())
			{
				ReportSchedule report = new ReportSchedule();
				report.reportScheduleName = "Monthly usage";
				report.reportName = "Usage";
				report.scheduleOption.monthlyEnable = true;
				report.scheduleOption.monthDay = 1;
				Assert.Equal(0, CScheduleConfigFile.SaveReportSchedule(report));
				// A schedule with no name is refused.
				Assert.Equal((int)ERRORCODES.ERR_INVALID_PARAMETER, CScheduleConfigFile.SaveReportSchedule(new ReportSchedule()));
				Assert.Equal(new string[] { "Monthly usage" }, CScheduleConfigFile.GetReportScheduleNames());
				ReportSchedule stored = CScheduleConfigFile.GetReportSchedule("Monthly usage");
				// With monthDay 1, the next run is midnight on the first of next month. Even on
				// the first itself, that day's midnight has already passed.
				Assert.Equal(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1), stored.nextOccurance);

				stored.nextOccurance = new DateTime(2030, 1, 1);
				// UpdateSchedules writes back the next run as given, without recomputing it.
				Assert.Equal(0, new CSchedulerConfig().UpdateSchedules(new UATSchedule[] { stored }));
				Assert.Equal(new DateTime(2030, 1, 1), CScheduleConfigFile.GetReportSchedule("Monthly usage").nextOccurance);

				// Delete returns true only when the schedule existed, and afterwards the lookup
				// returns null.
				Assert.True(CScheduleConfigFile.DeleteReportSchedule("Monthly usage"));
				Assert.False(CScheduleConfigFile.DeleteReportSchedule("Monthly usage"));
				Assert.Null(CScheduleConfigFile.GetReportSchedule("Monthly usage"));
			}
		}

		[Fact]
		public void NextDiscovery_Hour24IsMidnight_NoDayIsNever()
		{
			DiscoverySchedule schedule = new DiscoverySchedule();
			schedule.scheduleOption.weekly.Fri = true;
			schedule.scheduleOption.time.hour = 24;
			DateTime wednesday = new DateTime(2024, 3, 13, 9, 0, 0);
			// Hour 24 means midnight at the start of the chosen day. From Wednesday at 9:00, the
			// next run is Friday at 00:00, two days on.
			Assert.Equal(new DateTime(2024, 3, 15, 0, 0, 0), CSchedulerConfig.NextDiscovery(schedule, wednesday));
			// From 30 seconds past that midnight, the next run is a week later.
			Assert.Equal(new DateTime(2024, 3, 22, 0, 0, 0), CSchedulerConfig.NextDiscovery(schedule, new DateTime(2024, 3, 15, 0, 0, 30)));

			schedule.scheduleOption.weekly.Fri = false;
			// With no day chosen there is no next run, and DateTime.MinValue comes back.
			Assert.Equal(DateTime.MinValue, CSchedulerConfig.NextDiscovery(schedule, wednesday));
		}

		[Fact]
		public void NextJobDownload_UnusedSlots24_24_AndEveryNHours()
		{
			JobDataDownloadSchedule schedule = new JobDataDownloadSchedule();
			schedule.scheduleOption.weekly.Wed = true;
			schedule.scheduleOption.weekly.Thu = true;
			schedule.scheduleOption.times[1].hour = 6;
			schedule.scheduleOption.times[1].minute = 30;
			DateTime wednesday = new DateTime(2024, 3, 13, 9, 0, 0);
			// Only slot 1 is set, to 06:30. From Wednesday at 9:00 that time has passed, so the
			// run is Thursday at 06:30.
			Assert.Equal(new DateTime(2024, 3, 14, 6, 30, 0), CSchedulerConfig.NextJobDownload(schedule, wednesday));

			schedule.scheduleOption.repeatHours = 5;
			// With repeatHours 5, the slots run every 5 hours from midnight (0, 5, 10, 15, 20) and
			// the set time no longer counts, so after 9:00 comes 10:00.
			Assert.Equal(new DateTime(2024, 3, 13, 10, 0, 0), CSchedulerConfig.NextJobDownload(schedule, wednesday));
			// A slot equal to the given time, here 20:00, is not taken, so the next run wraps to
			// Thursday midnight.
			Assert.Equal(new DateTime(2024, 3, 14, 0, 0, 0), CSchedulerConfig.NextJobDownload(schedule, new DateTime(2024, 3, 13, 20, 0, 0)));
		}

		[Fact]
		public void RescheduleReport_ClampsShortMonths_StepsQuartersAndFortnights()
		{
			ReportSchedule report = new ReportSchedule();
			report.scheduleOption.monthlyEnable = true;
			report.scheduleOption.monthDay = 31;
			// Day 31 in a leap February is clamped to the month's last day, the 29th.
			Assert.Equal(new DateTime(2024, 2, 29), CSchedulerConfig.NextReport(report, new DateTime(2024, 2, 10)));

			report.scheduleOption.monthlyEnable = false;
			report.scheduleOption.weeklyEnable = true;
			report.scheduleOption.weekly.Mon = true;
			// Weekly on Monday, starting from a Monday at 8:00, gives the following Monday at
			// midnight, because that day's midnight has passed.
			Assert.Equal(new DateTime(2024, 3, 18), CSchedulerConfig.NextReport(report, new DateTime(2024, 3, 11, 8, 0, 0)));

			report.scheduleOption.quarterlyEnable = true;
			report.scheduleOption.quarterDay = 31;
			report.nextOccurance = DateTime.Today.AddMonths(-4);
			CSchedulerConfig.RescheduleReport(ref report);
			// A quarterly run four months late is moved past now, but no more than three months
			// ahead.
			Assert.True(report.nextOccurance > DateTime.Now && report.nextOccurance <= DateTime.Now.AddMonths(3));

			report.scheduleOption.quarterlyEnable = false;
			report.scheduleOption.weeklyEnable = false;
			report.scheduleOption.fortnightlyEnable = true;
			report.scheduleOption.fortnightly.Tue = true;
			DateTime ran = DateTime.Today.AddDays(-1);
			report.nextOccurance = ran;
			CSchedulerConfig.RescheduleReport(ref report);
			// Fortnightly steps 14 days from the last run, not from today, so a run yesterday
			// gives yesterday plus 14.
			Assert.Equal(ran.AddDays(14), report.nextOccurance);
		}
	}
}
