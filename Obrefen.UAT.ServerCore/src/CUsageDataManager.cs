using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Usage data (JOB_ACC_TABLE) of printers, printer groups, users and user groups as a view
	/// shows it; job-data download from the printers; import of a printer's job-accounting file;
	/// deletion; and the settings of talking to printers (CSNMPSettings).
	/// </summary>
	public class CUsageDataManager : IUsageDataManager
	{
		/// <summary>typeofnode of the printer tree's groups.</summary>
		private const string DEFAULT_GROUP = "defaultgroup", CUSTOM_GROUP = "customgroup", MANUAL_GROUP = "manualgroup";

		public CUsageDataManager()
		{
		}

		#region IUsageDataManager Members

		/// <summary>
		/// Starts downloading the job data of one printer (by MAC), of a printer group (custom
		/// group or model group, by name) or of all printers (""), and returns at once.
		/// Printers that may not download get the status "disabled".
		/// </summary>
		public int StartJobDataDownload(string printerMacOrGroupName)
		{
			ArrayList printers = new ArrayList();
			ArrayList disabled = new ArrayList();
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.printerTableName, CUATDataSet.groupTableName, CUATDataSet.printerGroupTableName });
			try
			{
				DataTable printerTable = tables[CUATDataSet.printerTableName];
				ArrayList macs = new ArrayList();
				DataRow single = (printerMacOrGroupName == null || printerMacOrGroupName == "") ? null : printerTable.Rows.Find(printerMacOrGroupName);
				if(single != null)
				{
					macs.Add(single[CUATDataSet.prnTableColNameMacAddress].ToString());
				}
				else if(printerMacOrGroupName == null || printerMacOrGroupName == "")
				{
					foreach(DataRow printer in printerTable.Rows)
						macs.Add(printer[CUATDataSet.prnTableColNameMacAddress].ToString());
				}
				else
				{
					macs = CustomGroupPrinters(tables, printerMacOrGroupName);
					if(macs == null)
					{
						macs = new ArrayList();
						foreach(DataRow printer in printerTable.Rows)
						{
							if(printer[CUATDataSet.prnTableColNamePrinterModel].ToString() == printerMacOrGroupName)
								macs.Add(printer[CUATDataSet.prnTableColNameMacAddress].ToString());
						}
						if(macs.Count == 0)
							return (int)ERRORCODES.ERR_NO_PRINTER_GROUP;
					}
				}
				foreach(string mac in macs)
				{
					DataRow printer = printerTable.Rows.Find(mac);
					if(!printer.IsNull(CUATDataSet.prnTableColNameCanDownload) && (bool)printer[CUATDataSet.prnTableColNameCanDownload])
						printers.Add(new string[] { mac, printer[CUATDataSet.prnTableColNamePrinterIP].ToString(), printer[CUATDataSet.prnTableColNamePrinterModel].ToString() });
					else
						disabled.Add(mac);
				}
			}
			finally
			{
				tables.Dispose();
			}
			CUATStatusFile status = new CUATStatusFile();
			try
			{
				foreach(string mac in disabled)
					status[CJobDataDownload.STATUS_KEY + mac] = CJobDataDownload.DISABLED.ToString();
			}
			finally
			{
				status.Close();
			}
			if(printers.Count > 0)
				new CJobDataDownload(printers).Start();
			return 0;
		}

		/// <summary>
		/// Sets (true) or clears (false) the flag that stops a download under way.
		/// </summary>
		public int IsCancelClicked(bool isCancelClicked)
		{
			CUATStatusFile.Write(CJobDataDownload.CANCEL_KEY, isCancelClicked ? "1" : null);
			return 0;
		}

		/// <summary>
		/// The printer's JOB_DATA_DOWNLOAD_STATUS: 0 while its download runs, then how it ended
		/// (a download whose process ended meanwhile failed); complete when none was started.
		/// </summary>
		public int GetJobDataDownloadStatus(string printerMacAddress, out int downloadStatus)
		{
			downloadStatus = CJobDataDownload.COMPLETE;
			string value = CUATStatusFile.Read(CJobDataDownload.STATUS_KEY + printerMacAddress);
			if(value == null)
				return 0;
			if(value.StartsWith(CJobDataDownload.PROGRESS + " "))
				downloadStatus = CUATDiscovery.IsRunning(value) ? CJobDataDownload.PROGRESS : CJobDataDownload.FAILURE;
			else
				downloadStatus = Convert.ToInt32(value);
			return 0;
		}

		/// <summary>
		/// The usage data of one user, as the view shows it.
		/// </summary>
		public int GetUserUsageData(string userName, string uiLayoutName, out string usageData, out string usageSummary)
		{
			usageData = null;
			usageSummary = null;
			Hashtable users = new Hashtable();
			users[userName] = true;
			return GetUsageData(users, true, uiLayoutName, out usageData, out usageSummary);
		}

		/// <summary>
		/// The usage data of one printer, as the view shows it.
		/// </summary>
		public int GetPrinterUsageData(string printerMacAddress, string uiLayoutName, out string usageData, out string usageSummary)
		{
			Hashtable printers = new Hashtable();
			printers[printerMacAddress] = true;
			return GetUsageData(printers, false, uiLayoutName, out usageData, out usageSummary);
		}

		/// <summary>
		/// The usage data of a user group, as the view shows it. With no name: the users in no
		/// group (the default root), or with bAllCustomGroups the users of every group.
		/// </summary>
		public int GetUserGroupUsageData(string userGroupName, string uiLayoutName, bool bAllCustomGroups, out string usageData, out string usageSummary)
		{
			usageData = null;
			usageSummary = null;
			Hashtable users = new Hashtable();
			bool noGroup = (userGroupName == null || userGroupName == "") && !bAllCustomGroups;
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.userTableName, CUATDataSet.groupTableName, CUATDataSet.userGroupTableName });
			try
			{
				ArrayList groupIDs = GroupIDs(tables, CUserGroupManager.USER_GROUP_TYPE, (userGroupName == null || userGroupName == "") ? null : userGroupName);
				if(groupIDs.Count == 0 && userGroupName != null && userGroupName != "")
					return (int)ERRORCODES.ERR_NO_USER_GROUP;
				Hashtable grouped = new Hashtable();
				foreach(DataRow link in tables[CUATDataSet.userGroupTableName].Rows)
				{
					if(!link.IsNull(CUATDataSet.usrGrpTableColNameGroupID) && groupIDs.Contains((int)link[CUATDataSet.usrGrpTableColNameGroupID]))
						grouped[link[CUATDataSet.usrGrpTableColNameUserName].ToString()] = true;
				}
				if(!noGroup)
				{
					users = grouped;
				}
				else
				{
					foreach(DataRow user in tables[CUATDataSet.userTableName].Rows)
					{
						if(grouped[user[CUATDataSet.usrTableColNameUserName].ToString()] == null)
							users[user[CUATDataSet.usrTableColNameUserName].ToString()] = true;
					}
				}
			}
			finally
			{
				tables.Dispose();
			}
			return GetUsageData(users, true, uiLayoutName, out usageData, out usageSummary);
		}

		/// <summary>
		/// The usage data of a printer group, as the view shows it. typeofnode "customgroup": the
		/// named custom group, or with no name every custom group's printers; "defaultgroup" and
		/// "manualgroup": the discovered or the manually imported printers, of the named model
		/// or, with no name (null), of all models. An empty name ("", the client's export of the
		/// entire usage data) gives every record.
		/// </summary>
		public int GetPrinterGroupUsageData(string printerGroupName, string uiLayoutName, bool bAllCustomGroups, string typeofnode, out string usageData, out string usageSummary)
		{
			usageData = null;
			usageSummary = null;
			if(printerGroupName == "")
				return GetUsageData(null, false, uiLayoutName, out usageData, out usageSummary);
			bool allGroups = printerGroupName == null;
			Hashtable printers = new Hashtable();
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.printerTableName, CUATDataSet.groupTableName, CUATDataSet.printerGroupTableName });
			try
			{
				if(typeofnode == CUSTOM_GROUP)
				{
					ArrayList macs = CustomGroupPrinters(tables, allGroups ? null : printerGroupName);
					if(macs == null)
						return (int)ERRORCODES.ERR_NO_PRINTER_GROUP;
					foreach(string mac in macs)
						printers[mac] = true;
				}
				else if(typeofnode == DEFAULT_GROUP || typeofnode == MANUAL_GROUP)
				{
					foreach(DataRow printer in tables[CUATDataSet.printerTableName].Rows)
					{
						bool manual = !Flag(printer, CUATDataSet.prnTableColNameCanDownload)
							&& Number(printer, CUATDataSet.prnTableColNameDownloadStatus) == (int)DOWNLOAD_STATES.DOWNLOAD_NONE;
						bool inTree = (typeofnode == MANUAL_GROUP) ? manual
							: Number(printer, CUATDataSet.prnTableColNameDownloadStatus) == (int)DOWNLOAD_STATES.DOWNLOAD_PENDING;
						if(inTree && (allGroups || printer[CUATDataSet.prnTableColNamePrinterModel].ToString() == printerGroupName))
							printers[printer[CUATDataSet.prnTableColNameMacAddress].ToString()] = true;
					}
				}
				else
				{
					return (int)ERRORCODES.ERR_INVALID_PARAMETER;
				}
			}
			finally
			{
				tables.Dispose();
			}
			return GetUsageData(printers, false, uiLayoutName, out usageData, out usageSummary);
		}

		/// <summary>
		/// Allows (true) or stops (false) downloads from a printer.
		/// </summary>
		public int EnablePrinter(string printerMacAddress, bool bEnable)
		{
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.printerTableName });
			try
			{
				DataRow printer = tables[CUATDataSet.printerTableName].Rows.Find(printerMacAddress);
				if(printer == null)
					return (int)ERRORCODES.ERR_NO_PRINTER;
				printer[CUATDataSet.prnTableColNameCanDownload] = bEnable;
				tables.Save(CUATDataSet.printerTableName);
			}
			finally
			{
				tables.Dispose();
			}
			return 0;
		}

		/// <summary>
		/// The SNMP community, the CSV export folder and whether downloads are exported.
		/// </summary>
		public int GetSNMPCommunityName(out string communityName, out string CSVFilePath, out bool IsCSVEnabled)
		{
			CSNMPSettings settings = CSNMPSettings.Load();
			communityName = settings.communityName;
			CSVFilePath = settings.csvFolder;
			IsCSVEnabled = settings.csvEnabled;
			return 0;
		}

		/// <summary>
		/// Sets the SNMP community and the CSV export; an empty folder keeps the folder set before
		/// (the client sends one only from the server's own machine).
		/// </summary>
		public int SetSNMPCommunityName(string communityName, string CSVFilePath, bool IsCSVEnabled)
		{
			if(communityName == null || communityName.Trim() == "")
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			CSNMPSettings settings = CSNMPSettings.Load();
			settings.communityName = communityName.Trim();
			if(CSVFilePath != null && CSVFilePath.Trim() != "")
				settings.csvFolder = CSVFilePath.Trim();
			settings.csvEnabled = IsCSVEnabled;
			settings.Save();
			return 0;
		}

		/// <summary>
		/// Deletes the usage records of the printers (an XmlSerializer CPrinterCollection) that
		/// started between the two en-US dates (both whole days), or all their records.
		/// </summary>
		public int DeleteUsageData(string strprinterCollection, string strstartDate, string strendDate, bool selectAllRecs)
		{
			CPrinterCollection printerCollection;
			DateTime startDate = DateTime.MinValue;
			DateTime endDate = DateTime.MaxValue;
			try
			{
				printerCollection = (CPrinterCollection)new XmlSerializer(typeof(CPrinterCollection)).Deserialize(new StringReader(strprinterCollection));
				if(!selectAllRecs)
				{
					CultureInfo us = new CultureInfo("en-US", false);
					startDate = DateTime.Parse(strstartDate, us).Date;
					endDate = DateTime.Parse(strendDate, us).Date.AddDays(1);
				}
			}
			catch(Exception)
			{
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			}
			Hashtable macs = new Hashtable();
			foreach(CPrinter printer in printerCollection)
				macs[printer.MacAddress.ToUpper()] = true;
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.usageDataTableName });
			try
			{
				foreach(DataRow row in tables[CUATDataSet.usageDataTableName].Select())
				{
					if(macs[row[CUATDataSet.usageDataTableColNameMacAddress].ToString().ToUpper()] == null)
						continue;
					if(!selectAllRecs && (row.IsNull(CUATDataSet.usageDataTableColNameJatStartTime)
						|| (DateTime)row[CUATDataSet.usageDataTableColNameJatStartTime] < startDate
						|| (DateTime)row[CUATDataSet.usageDataTableColNameJatStartTime] >= endDate))
						continue;
					row.Delete();
				}
				tables.Save(CUATDataSet.usageDataTableName);
			}
			finally
			{
				tables.Dispose();
			}
			return 0;
		}

		/// <summary>
		/// Imports a printer's job-accounting file (a CUsageRecordCollection XML file) for a
		/// printer that discovery did not find: the printer is added as a manually imported
		/// printer of the records' model and the records, priced from the supplies costs, are
		/// stored. 31 when the file can't be read, 81 when it holds no records, 80 when the MAC is
		/// already known, 79 when the model is not supported.
		/// </summary>
		public int ImportJAR(string macAddress, string printerName, string printerIPAddress, string xmlPath)
		{
			if(macAddress == null || !Regex.IsMatch(macAddress, "^([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2}$"))
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			string mac = macAddress.ToUpper();
			CUsageRecordCollection records;
			try
			{
				records = CUsageRecordCollection.DeSerialize(xmlPath, true);
			}
			catch(Exception)
			{
				return (int)ERRORCODES.ERR_IMPORT_FAILED;
			}
			if(records == null)
				return (int)ERRORCODES.ERR_IMPORT_FAILED;
			if(records.Count == 0)
				return (int)ERRORCODES.ERR_NO_USAGE_RECORDS;

			// A job log may list a job twice; the database keeps one job per printer and start time.
			CUsageRecordCollection jobs = new CUsageRecordCollection();
			Hashtable starts = new Hashtable();
			string model = "";
			DateTime lastJob = DateTime.MinValue;
			foreach(CUsageRecord record in records)
			{
				if(starts[record.JAT_START_TIME.ToString("s")] != null)
					continue;
				starts[record.JAT_START_TIME.ToString("s")] = true;
				jobs.Add(record);
				if(model == "" && record.PRINTER_MODEL != null)
					model = record.PRINTER_MODEL.Trim();
				if(record.JAT_START_TIME > lastJob)
					lastJob = record.JAT_START_TIME;
			}
			CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel supported = CUATDiscovery.FindSupportedModel(CUATConfigStore.Load(), model, "");
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.printerTableName });
			try
			{
				DataTable printerTable = tables[CUATDataSet.printerTableName];
				foreach(DataRow known in printerTable.Rows)
				{
					if(string.Compare(known[CUATDataSet.prnTableColNameMacAddress].ToString(), mac, true) == 0)
						return (int)ERRORCODES.ERR_MACADDRESS_ALREADY_EXISTS;
				}
				if(supported == null)
					return (int)ERRORCODES.ERR_UNSUPPORTED_MODELNAME;
				DataRow printer = printerTable.NewRow();
				printer[CUATDataSet.prnTableColNameMacAddress] = mac;
				printer[CUATDataSet.prnTableColNamePrinterIP] = printerIPAddress;
				printer[CUATDataSet.prnTableColNamePrinterName] = printerName;
				printer[CUATDataSet.prnTableColNamePrinterModel] = supported.modelName;
				printer[CUATDataSet.prnTableColNameCanDownload] = false;
				printer[CUATDataSet.prnTableColNameDownloadStatus] = (int)DOWNLOAD_STATES.DOWNLOAD_NONE;
				printer[CUATDataSet.prnTableColNameLastDownloadDate] = DateTime.Now;
				printer[CUATDataSet.prnTableColNameLastJobDate] = lastJob;
				printerTable.Rows.Add(printer);
				tables.Save(CUATDataSet.printerTableName);
			}
			finally
			{
				tables.Dispose();
			}
			foreach(CUsageRecord record in jobs)
			{
				record.MAC_ADDRESS = mac;
				record.PRINTER_MODEL = supported.modelName;
			}
			CJobDataDownload.PriceJobs(jobs, supported.modelName);
			return new CUATImportManager().UpdateDataBase(jobs);
		}

		#endregion

		/// <summary>
		/// The records of the given printers (MACs) or users (of all when null), filtered by the
		/// view's dates and weekdays and sorted by its sort columns, as CUsageRecordCollection XML,
		/// and their CUsageSummary as XmlSerializer XML.
		/// </summary>
		private int GetUsageData(Hashtable keys, bool byUser, string uiLayoutName, out string usageData, out string usageSummary)
		{
			usageData = null;
			usageSummary = null;
			string layoutXml;
			int result = new CUILayoutManager().GetLayout(null, uiLayoutName, out layoutXml);
			if(result != 0)
				return result;
			CUILayout layout = CUILayout.DeSerialize(layoutXml, false);

			Hashtable upperKeys = new Hashtable();
			if(keys != null)
				foreach(string key in keys.Keys)
					upperKeys[key == null ? "" : key.ToUpper()] = true;
			string keyColumn = byUser ? CUATDataSet.usageDataTableColNameUserName : CUATDataSet.usageDataTableColNameMacAddress;
			PropertyInfo[] properties = typeof(CUsageRecord).GetProperties(BindingFlags.Public | BindingFlags.Instance);
			CUsageRecordCollection records = new CUsageRecordCollection();
			CUsageSummary summary = new CUsageSummary();
			double transparencyCost = 0;
			int transparencySheets = 0;
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.usageDataTableName });
			try
			{
				DataTable jobs = tables[CUATDataSet.usageDataTableName];
				foreach(DataRow row in jobs.Select("", SortOrder(layout, jobs)))
				{
					if((keys != null && upperKeys[row[keyColumn].ToString().ToUpper()] == null) || !InView(layout, row))
						continue;
					CUsageRecord record = new CUsageRecord();
					foreach(PropertyInfo property in properties)
					{
						if(jobs.Columns.Contains(property.Name) && !row.IsNull(property.Name))
							property.SetValue(record, Convert.ChangeType(row[property.Name], property.PropertyType), null);
					}
					records.Add(record);
					summary.TotalJobs++;
					summary.TotalSheets += (int)record.JAT_SHEETS_PRINTED;
					summary.TotalCost += record.JAT_TOTAL_JOB_COST;
					if(record.JAT_MEDIA_TYPE != null && record.JAT_MEDIA_TYPE.ToLower().IndexOf("transparenc") >= 0)
					{
						transparencyCost += record.JAT_TOTAL_JOB_COST;
						transparencySheets += (int)record.JAT_SHEETS_PRINTED;
					}
				}
			}
			finally
			{
				tables.Dispose();
			}
			summary.TotalCost = Math.Round(summary.TotalCost, 2);
			summary.CostPerPaper = summary.TotalSheets > 0 ? Math.Round(summary.TotalCost / summary.TotalSheets, 2) : 0;
			summary.SheetsPerJob = summary.TotalJobs > 0 ? Math.Round((double)summary.TotalSheets / summary.TotalJobs, 2) : 0;
			summary.CostPerTransparency = transparencySheets > 0 ? Math.Round(transparencyCost / transparencySheets, 2) : 0;
			usageData = records.Serialize("");
			usageSummary = CPrinterGroupManager.Serialize(typeof(CUsageSummary), summary);
			return 0;
		}

		/// <summary>
		/// The DataTable sort of the view's sort columns (priority 1 first), ascending.
		/// </summary>
		private static string SortOrder(CUILayout layout, DataTable jobs)
		{
			ArrayList columns = new ArrayList();
			if(layout.m_columns != null)
			{
				foreach(CColumn column in layout.m_columns)
				{
					if(column != null && column.m_sortPriority != 0 && jobs.Columns.Contains(column.m_name))
						columns.Add(column);
				}
			}
			string[] sort = new string[columns.Count];
			for(int priority = 0, index = 0; index < sort.Length; priority++)
			{
				foreach(CColumn column in columns)
				{
					if(column.m_sortPriority == priority)
						sort[index++] = column.m_name;
				}
			}
			return string.Join(", ", sort);
		}

		/// <summary>
		/// Whether a job falls in the view: every job when the view shows all records, otherwise
		/// one that starts between the view's start and end days (both whole days) on one of its
		/// weekdays.
		/// </summary>
		private static bool InView(CUILayout layout, DataRow row)
		{
			if(layout.m_isViewAllRecords == 1)
				return true;
			if(row.IsNull(CUATDataSet.usageDataTableColNameJatStartTime))
				return false;
			DateTime start = (DateTime)row[CUATDataSet.usageDataTableColNameJatStartTime];
			if(start < layout.m_startDate.m_dateTime.Date || start >= layout.m_endDate.m_dateTime.Date.AddDays(1))
				return false;
			CDayOfWeek days = layout.m_dayOfWeek;
			byte[] flags = new byte[] { days.m_sunday, days.m_monday, days.m_tuesday, days.m_wenesday, days.m_thursday, days.m_friday, days.m_saturday };
			return flags[(int)start.DayOfWeek] == 1;
		}

		/// <summary>
		/// The MACs of the named custom group (null if there is no such group), or of every
		/// custom group when groupName is null.
		/// </summary>
		private static ArrayList CustomGroupPrinters(CUATTables tables, string groupName)
		{
			ArrayList groupIDs = GroupIDs(tables, CPrinterGroupManager.PRINTER_GROUP_TYPE, groupName);
			if(groupName != null && groupIDs.Count == 0)
				return null;
			ArrayList macs = new ArrayList();
			foreach(DataRow link in tables[CUATDataSet.printerGroupTableName].Rows)
			{
				string mac = link[CUATDataSet.prnGrpTableColNameMac_address].ToString();
				if(!link.IsNull(CUATDataSet.prnGrpTableColNameGroupID) && groupIDs.Contains((int)link[CUATDataSet.prnGrpTableColNameGroupID])
					&& !Flag(link, CUATDataSet.prnGrpTableColNameIsModelGroup) && !macs.Contains(mac))
					macs.Add(mac);
			}
			return macs;
		}

		/// <summary>
		/// The GROUP_IDs of the groups of a type with the given name, or of all of them when the
		/// name is null.
		/// </summary>
		private static ArrayList GroupIDs(CUATTables tables, int groupType, string groupName)
		{
			ArrayList groupIDs = new ArrayList();
			foreach(DataRow group in tables[CUATDataSet.groupTableName].Rows)
			{
				if(Number(group, CUATDataSet.grpTableColNameGroupType) == groupType
					&& (groupName == null || group[CUATDataSet.grpTableColNameGroupName].ToString() == groupName))
					groupIDs.Add((int)group[CUATDataSet.grpTableColNameGroupID]);
			}
			return groupIDs;
		}

		private static bool Flag(DataRow row, string column)
		{
			return !row.IsNull(column) && Convert.ToBoolean(row[column]);
		}

		private static int Number(DataRow row, string column)
		{
			return row.IsNull(column) ? -1 : Convert.ToInt32(row[column]);
		}
	}
}
