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

		private static readonly CGroupTable m_groups = new CGroupTable(PRINTER_GROUP_TYPE, CUATDataSet.printerTableName, CUATDataSet.printerGroupTableName,
			CUATDataSet.prnGrpTableColNameGroupID, CUATDataSet.prnGrpTableColNameMac_address, CUATDataSet.prnGrpTableColNameIsModelGroup,
			ERRORCODES.ERR_NO_PRINTER_GROUP, IsModelGroup);

		public CPrinterGroupManager()
		{
		}

		/// <summary>
		/// Adds an empty custom group.
		/// </summary>
		public int AddPrinterGroup(string groupName)
		{
			return m_groups.AddGroup(groupName);
		}

		/// <summary>
		/// Adds the printers of a CPrinterCollection (XmlSerializer) to a custom group; printers
		/// already in it are left as they are.
		/// </summary>
		public int AddPrintersToGroup(string printers, string groupName)
		{
			CPrinterCollection printerCollection = (CPrinterCollection)new XmlSerializer(typeof(CPrinterCollection)).Deserialize(new StringReader(printers));
			string[] macAddresses = new string[printerCollection.Count];
			for(int index = 0; index < macAddresses.Length; index++)
			{
				macAddresses[index] = printerCollection[index].MacAddress;
			}
			return m_groups.AddMembers(macAddresses, groupName, ERRORCODES.ERR_ADD_PRN_TO_GROUP_FAILED);
		}

		/// <summary>
		/// Adds one printer to the custom groups named in an XmlSerializer string[].
		/// </summary>
		public int AddPrinterToGroups(string printerMacAddress, string groups)
		{
			return m_groups.AddToGroups(printerMacAddress, groups, ERRORCODES.ERR_ADD_PRN_TO_GROUP_FAILED);
		}

		/// <summary>
		/// Takes a printer out of a custom group. For a manually imported printer taken out of
		/// its (manual model) group, the printer itself is deleted with its group memberships.
		/// </summary>
		public int RemovePrinterFromGroup(string printerMacAddress, string groupName, bool isManualImport)
		{
			if(!isManualImport)
			{
				return m_groups.RemoveMember(printerMacAddress, groupName, ERRORCODES.ERR_NO_PRINTER);
			}
			CUATTables tables = m_groups.OpenTables();
			try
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
			int status = m_groups.RemoveGroup(groupName);
			if(status == 0)
			{
				CScheduleConfigFile.RenameJobDataDownloadSchedule(groupName, null);
			}
			return status;
		}

		/// <summary>
		/// Renames a custom group (its download schedule follows it).
		/// </summary>
		public int RenamePrinterGroup(string oldGroupName, string newGroupName)
		{
			int status = m_groups.RenameGroup(oldGroupName, newGroupName);
			if(status == 0 && newGroupName != oldGroupName)
			{
				CScheduleConfigFile.RenameJobDataDownloadSchedule(oldGroupName, newGroupName);
			}
			return status;
		}

		/// <summary>
		/// Moves a printer from one custom group to another.
		/// </summary>
		public int MovePrinter(string printerMacAddress, string srcGroup, string dstGroup)
		{
			CUATTables tables = m_groups.OpenTables();
			try
			{
				DataRow source = m_groups.FindGroup(tables, srcGroup);
				DataRow destination = m_groups.FindGroup(tables, dstGroup);
				if(source == null || destination == null)
				{
					return (IsModelGroup(tables, srcGroup) || IsModelGroup(tables, dstGroup)) ? (int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP : (int)ERRORCODES.ERR_NO_PRINTER_GROUP;
				}
				DataRow memberLink = m_groups.FindLink(tables, (int)source[CUATDataSet.grpTableColNameGroupID], printerMacAddress);
				if(memberLink == null)
				{
					return (int)ERRORCODES.ERR_MOVE_PRINTER_FAILED;
				}
				if(source != destination)
				{
					m_groups.MoveLink(tables, memberLink, destination, printerMacAddress);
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
			CUATTables tables = m_groups.OpenTables();
			try
			{
				foreach(DataRow group in m_groups.Groups(tables))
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
			CUATTables tables = m_groups.OpenTables();
			try
			{
				DataRow group = m_groups.FindGroup(tables, printerGroupName);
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

		private static CPrinterGroup CustomGroup(CUATTables tables, DataRow group)
		{
			CPrinterGroup printerGroup = new CPrinterGroup();
			printerGroup.GroupName = group[CUATDataSet.grpTableColNameGroupName].ToString();
			printerGroup.GroupID = group[CUATDataSet.grpTableColNameGroupID].ToString();
			printerGroup.IsModelGroup = false;
			int groupID = (int)group[CUATDataSet.grpTableColNameGroupID];
			foreach(DataRow link in tables[CUATDataSet.printerGroupTableName].Rows)
			{
				DataRow printer = m_groups.IsLinkOf(link, groupID) ? tables[CUATDataSet.printerTableName].Rows.Find(link[CUATDataSet.prnGrpTableColNameMac_address]) : null;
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
