using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Printer groups. Custom groups are GROUPS rows of type PRINTER_GROUP_TYPE, their printers
	/// PRINTER_GROUP rows with IS_MODEL_GROUP false. The model groups are not stored: each printer
	/// model of the PRINTER table is a group of all its printers, which the client shows under
	/// Default (downloadable printers) or Manual (manually imported printers). Model groups can't
	/// be renamed, deleted or changed, and a custom group can't take a model's name.
	/// </summary>
	public class CPrinterGroupManager : IPrinterGroupManager
	{
		/// <summary>
		/// GROUP_TYPE of a custom printer group.
		/// </summary>
		internal const int PRINTER_GROUP_TYPE = 1;

		private static readonly string[] m_tableNames = new string[] { CUATDataSet.printerTableName, CUATDataSet.groupTableName, CUATDataSet.printerGroupTableName };

		public CPrinterGroupManager()
		{
		}

		/// <summary>
		/// Adds an empty custom group.
		/// </summary>
		public int AddPrinterGroup(string groupName)
		{
			if(groupName == null || groupName.Trim() == "")
			{
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			}
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				if(FindGroup(tables, groupName) != null || IsModelGroup(tables, groupName))
				{
					return (int)ERRORCODES.ERR_GROUP_EXISTS;
				}
				DataTable groups = tables[CUATDataSet.groupTableName];
				DataRow group = groups.NewRow();
				group[CUATDataSet.grpTableColNameGroupID] = NextGroupID(groups);
				group[CUATDataSet.grpTableColNameGroupName] = groupName;
				group[CUATDataSet.grpTableColNameGroupType] = PRINTER_GROUP_TYPE;
				group[CUATDataSet.grpTableColNameParentGroupID] = 0;
				group[CUATDataSet.grpTableColNameNoOfLeaves] = 0;
				group[CUATDataSet.grpTableColNameNoOfSubGroups] = 0;
				group[CUATDataSet.grpTableColNameLevel] = 1;
				groups.Rows.Add(group);
				tables.Save(CUATDataSet.groupTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Adds the printers of a CPrinterCollection (XmlSerializer) to a custom group; printers
		/// already in it are left as they are.
		/// </summary>
		public int AddPrintersToGroup(string printers, string groupName)
		{
			CPrinterCollection printerCollection = (CPrinterCollection)new XmlSerializer(typeof(CPrinterCollection)).Deserialize(new StringReader(printers));
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				DataRow group = FindGroup(tables, groupName);
				if(group == null)
				{
					return IsModelGroup(tables, groupName) ? (int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP : (int)ERRORCODES.ERR_NO_PRINTER_GROUP;
				}
				foreach(CPrinter printer in printerCollection)
				{
					if(tables[CUATDataSet.printerTableName].Rows.Find(printer.MacAddress) == null)
					{
						return (int)ERRORCODES.ERR_ADD_PRN_TO_GROUP_FAILED;
					}
				}
				foreach(CPrinter printer in printerCollection)
				{
					AddLink(tables, (int)group[CUATDataSet.grpTableColNameGroupID], printer.MacAddress);
				}
				tables.Save(CUATDataSet.printerGroupTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Adds one printer to the custom groups named in an XmlSerializer string[].
		/// </summary>
		public int AddPrinterToGroups(string printerMacAddress, string groups)
		{
			string[] groupNames = (string[])new XmlSerializer(typeof(string[])).Deserialize(new StringReader(groups));
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				if(tables[CUATDataSet.printerTableName].Rows.Find(printerMacAddress) == null)
				{
					return (int)ERRORCODES.ERR_ADD_PRN_TO_GROUP_FAILED;
				}
				ArrayList groupRows = new ArrayList();
				foreach(string groupName in groupNames)
				{
					DataRow group = FindGroup(tables, groupName);
					if(group == null)
					{
						return IsModelGroup(tables, groupName) ? (int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP : (int)ERRORCODES.ERR_NO_PRINTER_GROUP;
					}
					groupRows.Add(group);
				}
				foreach(DataRow group in groupRows)
				{
					AddLink(tables, (int)group[CUATDataSet.grpTableColNameGroupID], printerMacAddress);
				}
				tables.Save(CUATDataSet.printerGroupTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Takes a printer out of a custom group. For a manually imported printer taken out of
		/// its (manual model) group, the printer itself is deleted with its group memberships.
		/// </summary>
		public int RemovePrinterFromGroup(string printerMacAddress, string groupName, bool isManualImport)
		{
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				if(isManualImport)
				{
					DataRow printer = tables[CUATDataSet.printerTableName].Rows.Find(printerMacAddress);
					if(printer == null || !IsManualPrinter(printer))
					{
						return (int)ERRORCODES.ERR_DELETE_PRINTER_FAILED;
					}
					foreach(DataRow link in tables[CUATDataSet.printerGroupTableName].Select())
					{
						if((string)link[CUATDataSet.prnGrpTableColNameMac_address] == printerMacAddress)
						{
							link.Delete();
						}
					}
					printer.Delete();
					tables.Save(CUATDataSet.printerGroupTableName);
					tables.Save(CUATDataSet.printerTableName);
					return 0;
				}
				DataRow group = FindGroup(tables, groupName);
				if(group == null)
				{
					return IsModelGroup(tables, groupName) ? (int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP : (int)ERRORCODES.ERR_NO_PRINTER_GROUP;
				}
				DataRow memberLink = FindLink(tables, (int)group[CUATDataSet.grpTableColNameGroupID], printerMacAddress);
				if(memberLink == null)
				{
					return (int)ERRORCODES.ERR_NO_PRINTER;
				}
				memberLink.Delete();
				tables.Save(CUATDataSet.printerGroupTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Deletes a custom group with its memberships and its download schedule.
		/// </summary>
		public int RemovePrinterGroup(string groupName)
		{
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				DataRow group = FindGroup(tables, groupName);
				if(group == null)
				{
					return IsModelGroup(tables, groupName) ? (int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP : (int)ERRORCODES.ERR_NO_PRINTER_GROUP;
				}
				int groupID = (int)group[CUATDataSet.grpTableColNameGroupID];
				foreach(DataRow link in tables[CUATDataSet.printerGroupTableName].Select())
				{
					if(IsLinkOf(link, groupID))
					{
						link.Delete();
					}
				}
				group.Delete();
				tables.Save(CUATDataSet.printerGroupTableName);
				tables.Save(CUATDataSet.groupTableName);
			}
			finally
			{
				tables.Dispose();
			}
			CScheduleConfigFile.RenameJobDataDownloadSchedule(groupName, null);
			return 0;
		}

		/// <summary>
		/// Renames a custom group (its download schedule follows it).
		/// </summary>
		public int RenamePrinterGroup(string oldGroupName, string newGroupName)
		{
			if(newGroupName == null || newGroupName.Trim() == "")
			{
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			}
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				DataRow group = FindGroup(tables, oldGroupName);
				if(group == null)
				{
					return IsModelGroup(tables, oldGroupName) ? (int)ERRORCODES.ERR_CANNOT_RENAME_DEFAULT_GROUP : (int)ERRORCODES.ERR_NO_PRINTER_GROUP;
				}
				if(newGroupName == oldGroupName)
				{
					return 0;
				}
				if(FindGroup(tables, newGroupName) != null || IsModelGroup(tables, newGroupName))
				{
					return (int)ERRORCODES.ERR_CANNOT_RENAME_GROUP_EXISTS;
				}
				group[CUATDataSet.grpTableColNameGroupName] = newGroupName;
				tables.Save(CUATDataSet.groupTableName);
			}
			finally
			{
				tables.Dispose();
			}
			CScheduleConfigFile.RenameJobDataDownloadSchedule(oldGroupName, newGroupName);
			return 0;
		}

		/// <summary>
		/// Moves a printer from one custom group to another.
		/// </summary>
		public int MovePrinter(string printerMacAddress, string srcGroup, string dstGroup)
		{
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				DataRow source = FindGroup(tables, srcGroup);
				DataRow destination = FindGroup(tables, dstGroup);
				if(source == null || destination == null)
				{
					return (IsModelGroup(tables, srcGroup) || IsModelGroup(tables, dstGroup)) ? (int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP : (int)ERRORCODES.ERR_NO_PRINTER_GROUP;
				}
				DataRow memberLink = FindLink(tables, (int)source[CUATDataSet.grpTableColNameGroupID], printerMacAddress);
				if(memberLink == null)
				{
					return (int)ERRORCODES.ERR_MOVE_PRINTER_FAILED;
				}
				if(source != destination)
				{
					memberLink.Delete();
					AddLink(tables, (int)destination[CUATDataSet.grpTableColNameGroupID], printerMacAddress);
					tables.Save(CUATDataSet.printerGroupTableName);
				}
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// All groups as an XmlSerializer CPrinterGroupCollection: the custom groups, then one model
		/// group per printer model (IsModelGroup), by name.
		/// </summary>
		public int GetPrinterGroups(out string printerGroups)
		{
			CPrinterGroupCollection collection = new CPrinterGroupCollection();
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				foreach(DataRow group in tables[CUATDataSet.groupTableName].Select(CUATDataSet.grpTableColNameGroupType + " = " + PRINTER_GROUP_TYPE, CUATDataSet.grpTableColNameGroupName))
				{
					collection.Add(CustomGroup(tables, group));
				}
				foreach(string model in ModelNames(tables))
				{
					collection.Add(ModelGroup(tables, model));
				}
			}
			finally
			{
				tables.Dispose();
			}
			printerGroups = Serialize(typeof(CPrinterGroupCollection), collection);
			return 0;
		}

		/// <summary>
		/// One group as an XmlSerializer CPrinterGroup: the custom group of that name, else the
		/// model group.
		/// </summary>
		public int GetPrinterGroup(string printerGroupName, out string printerGroup)
		{
			printerGroup = null;
			CPrinterGroup result;
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				DataRow group = FindGroup(tables, printerGroupName);
				if(group != null)
				{
					result = CustomGroup(tables, group);
				}
				else if(IsModelGroup(tables, printerGroupName))
				{
					result = ModelGroup(tables, printerGroupName);
				}
				else
				{
					return (int)ERRORCODES.ERR_NO_PRINTER_GROUP;
				}
			}
			finally
			{
				tables.Dispose();
			}
			printerGroup = Serialize(typeof(CPrinterGroup), result);
			return 0;
		}

		/// <summary>
		/// XmlSerializer text of an object, as the client writes it.
		/// </summary>
		internal static string Serialize(Type type, object value)
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer(type).Serialize(writer, value);
			return writer.ToString();
		}

		/// <summary>
		/// A free GROUP_ID: one above the highest in the table.
		/// </summary>
		internal static int NextGroupID(DataTable groups)
		{
			int groupID = 0;
			foreach(DataRow row in groups.Rows)
			{
				if(row.RowState != DataRowState.Deleted)
				{
					groupID = Math.Max(groupID, (int)row[CUATDataSet.grpTableColNameGroupID]);
				}
			}
			return groupID + 1;
		}

		private static DataRow FindGroup(CUATTables tables, string groupName)
		{
			foreach(DataRow group in tables[CUATDataSet.groupTableName].Rows)
			{
				if(group.RowState != DataRowState.Deleted && !group.IsNull(CUATDataSet.grpTableColNameGroupType)
					&& (int)group[CUATDataSet.grpTableColNameGroupType] == PRINTER_GROUP_TYPE
					&& group[CUATDataSet.grpTableColNameGroupName].ToString() == groupName)
				{
					return group;
				}
			}
			return null;
		}

		private static bool IsModelGroup(CUATTables tables, string groupName)
		{
			return groupName != null && ModelNames(tables).Contains(groupName);
		}

		/// <summary>
		/// The printer models of the PRINTER table, sorted.
		/// </summary>
		private static ArrayList ModelNames(CUATTables tables)
		{
			ArrayList models = new ArrayList();
			foreach(DataRow printer in tables[CUATDataSet.printerTableName].Rows)
			{
				if(printer.RowState != DataRowState.Deleted && !models.Contains(printer[CUATDataSet.prnTableColNamePrinterModel].ToString()))
				{
					models.Add(printer[CUATDataSet.prnTableColNamePrinterModel].ToString());
				}
			}
			models.Sort();
			return models;
		}

		private static bool IsManualPrinter(DataRow printer)
		{
			return !Flag(printer, CUATDataSet.prnTableColNameCanDownload)
				&& Number(printer, CUATDataSet.prnTableColNameDownloadStatus) == (int)DOWNLOAD_STATES.DOWNLOAD_NONE;
		}

		private static bool IsLinkOf(DataRow link, int groupID)
		{
			return !link.IsNull(CUATDataSet.prnGrpTableColNameGroupID) && (int)link[CUATDataSet.prnGrpTableColNameGroupID] == groupID
				&& !Flag(link, CUATDataSet.prnGrpTableColNameIsModelGroup);
		}

		private static DataRow FindLink(CUATTables tables, int groupID, string printerMacAddress)
		{
			foreach(DataRow link in tables[CUATDataSet.printerGroupTableName].Rows)
			{
				if(link.RowState != DataRowState.Deleted && IsLinkOf(link, groupID)
					&& link[CUATDataSet.prnGrpTableColNameMac_address].ToString() == printerMacAddress)
				{
					return link;
				}
			}
			return null;
		}

		private static void AddLink(CUATTables tables, int groupID, string printerMacAddress)
		{
			if(FindLink(tables, groupID, printerMacAddress) != null)
			{
				return;
			}
			DataTable links = tables[CUATDataSet.printerGroupTableName];
			DataRow link = links.NewRow();
			link[CUATDataSet.prnGrpTableColNameGroupID] = groupID;
			link[CUATDataSet.prnGrpTableColNameMac_address] = printerMacAddress;
			link[CUATDataSet.prnGrpTableColNameIsModelGroup] = false;
			links.Rows.Add(link);
		}

		private static CPrinterGroup CustomGroup(CUATTables tables, DataRow group)
		{
			CPrinterGroup printerGroup = new CPrinterGroup();
			printerGroup.GroupName = group[CUATDataSet.grpTableColNameGroupName].ToString();
			printerGroup.GroupID = group[CUATDataSet.grpTableColNameGroupID].ToString();
			printerGroup.IsModelGroup = false;
			int groupID = (int)group[CUATDataSet.grpTableColNameGroupID];
			foreach(DataRow link in tables[CUATDataSet.printerGroupTableName].Rows)
			{
				DataRow printer = IsLinkOf(link, groupID) ? tables[CUATDataSet.printerTableName].Rows.Find(link[CUATDataSet.prnGrpTableColNameMac_address]) : null;
				if(printer != null)
				{
					printerGroup.printerCollection.Add(Printer(printer));
				}
			}
			return printerGroup;
		}

		private static CPrinterGroup ModelGroup(CUATTables tables, string model)
		{
			CPrinterGroup printerGroup = new CPrinterGroup();
			printerGroup.GroupName = model;
			printerGroup.GroupID = "";
			printerGroup.IsModelGroup = true;
			foreach(DataRow printer in tables[CUATDataSet.printerTableName].Select("", CUATDataSet.prnTableColNamePrinterName))
			{
				if(printer[CUATDataSet.prnTableColNamePrinterModel].ToString() == model)
				{
					printerGroup.printerCollection.Add(Printer(printer));
				}
			}
			return printerGroup;
		}

		private static CPrinter Printer(DataRow row)
		{
			CPrinter printer = new CPrinter();
			printer.MacAddress = row[CUATDataSet.prnTableColNameMacAddress].ToString();
			printer.PrinterName = row[CUATDataSet.prnTableColNamePrinterName].ToString();
			printer.PrinterModel = row[CUATDataSet.prnTableColNamePrinterModel].ToString();
			printer.IPAddress = row[CUATDataSet.prnTableColNamePrinterIP].ToString();
			printer.CanDownload = Flag(row, CUATDataSet.prnTableColNameCanDownload);
			printer.DownloadStatus = Number(row, CUATDataSet.prnTableColNameDownloadStatus);
			return printer;
		}

		private static bool Flag(DataRow row, string column)
		{
			return !row.IsNull(column) && Convert.ToBoolean(row[column]);
		}

		private static int Number(DataRow row, string column)
		{
			return row.IsNull(column) ? 0 : Convert.ToInt32(row[column]);
		}
	}
}
