using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Finds printers by asking every address of the discovery scope over SNMP v1 (GET of
	/// sysObjectID, model name, printer name and MAC with the configured community), stores those
	/// of supported models to discover in PRINTER and keeps the printers of unknown models until
	/// the user adds their models. The discovery status and those printers live in the status
	/// file, so the server and the scheduler see the same discovery.
	/// </summary>
	public class CUATDiscovery : IUATDiscovery
	{
		/// <summary>
		/// Milliseconds to wait for SNMP answers after the last request.
		/// </summary>
		public const int SNMP_TIMEOUT = 2000;

		/// <summary>Status file key of the discovery status ("status" or "0 pid" while running).</summary>
		private const string STATUS_KEY = "discovery";
		/// <summary>Status file key prefix of a printer of a new model, followed by its MAC.</summary>
		private const string NEW_PRINTER_KEY = "newprinter:";

		private static readonly string[] DISCOVERY_OIDS = new string[] {
			CSnmpV1Client.OID_SYS_OBJECT_ID, CSnmpV1Client.OID_MODEL_NAME, CSnmpV1Client.OID_PRINTER_NAME, CSnmpV1Client.OID_MAC_ADDRESS };

		public CUATDiscovery()
		{
		}

		#region IUATDiscovery Members

		/// <summary>
		/// Starts a discovery of the scope on a background thread and returns at once;
		/// ERR_DISCOVERY_ALREADY_IN_PROGRESS while another one runs (in either process).
		/// </summary>
		public int StartDiscovery()
		{
			CUATStatusFile status = new CUATStatusFile();
			try
			{
				if(IsRunning(status[STATUS_KEY]))
				{
					return (int)ERRORCODES.ERR_DISCOVERY_ALREADY_IN_PROGRESS;
				}
				status[STATUS_KEY] = "0 " + Process.GetCurrentProcess().Id;
			}
			finally
			{
				status.Close();
			}
			Thread discoveryThread = new Thread(new ThreadStart(RunDiscovery));
			discoveryThread.IsBackground = true;
			discoveryThread.Start();
			return 0;
		}

		/// <summary>
		/// The client's DISCOVERY_STATUS: 0 in progress, 1 new printers found, 2 new models found,
		/// 3 no printer found, 4 failure, 5 complete. A discovery whose process has ended without
		/// finishing is a failure; before any discovery the status is complete.
		/// </summary>
		public int GetDiscoveryStatus(out int discoveryStatus)
		{
			string value = CUATStatusFile.Read(STATUS_KEY);
			if(value == null)
			{
				discoveryStatus = 5;
			}
			else if(value.StartsWith("0 "))
			{
				discoveryStatus = IsRunning(value) ? 0 : 4;
			}
			else
			{
				discoveryStatus = Convert.ToInt32(value);
			}
			return 0;
		}

		/// <summary>
		/// The models of the printers that the last discovery found and no supported model
		/// matched.
		/// </summary>
		public int GetDiscoveredNewPrinterModels(out string[] printerModelNames, out int size)
		{
			ArrayList models = new ArrayList();
			CUATStatusFile status = new CUATStatusFile();
			try
			{
				foreach(string key in status.KeysStartingWith(NEW_PRINTER_KEY))
				{
					string model = status[key].Split('\t')[0];
					if(!models.Contains(model))
					{
						models.Add(model);
					}
				}
			}
			finally
			{
				status.Close();
			}
			printerModelNames = (string[])models.ToArray(typeof(string));
			size = printerModelNames.Length;
			return 0;
		}

		/// <summary>
		/// Called after the models were added to the supported ones: stores the kept printers of
		/// the first size models (and gives each model its sysObjectID), then forgets every kept
		/// printer.
		/// </summary>
		public int UpdateNewPrinterModels(string[] printerModelNames, int size)
		{
			ArrayList printers = new ArrayList();
			CUATStatusFile status = new CUATStatusFile();
			try
			{
				foreach(string key in status.KeysStartingWith(NEW_PRINTER_KEY))
				{
					string[] fields = status[key].Split('\t');
					if(printerModelNames != null && Array.IndexOf(printerModelNames, fields[0], 0, Math.Min(size, printerModelNames.Length)) >= 0)
					{
						// model, sysObjectID, IP, name, MAC
						printers.Add(new string[] { fields[0], fields[1], fields[2], fields[3], key.Substring(NEW_PRINTER_KEY.Length) });
					}
					status[key] = null;
				}
			}
			finally
			{
				status.Close();
			}
			CUATDiscoverySettings settings = new CUATDiscoverySettings();
			foreach(string[] printer in printers)
			{
				settings.AddSupportedPrinterModel(printer[0], printer[1]);
			}
			StorePrinters(printers);
			return 0;
		}

		/// <summary>
		/// Asks the given addresses as discovery does and stores the printers of supported models,
		/// then adds them to the group (when one is named). ERR_NO_PRINTER when no address
		/// answered, ERR_UNSUPPORTED_MODELNAME when none of those that did is of a supported model.
		/// </summary>
		public int AddPrinterByIP(string[] printerIPs, string groupName)
		{
			ArrayList targets = new ArrayList();
			foreach(string text in printerIPs)
			{
				IPAddress address;
				if(text == null || !IPAddress.TryParse(text.Trim(), out address))
				{
					return (int)ERRORCODES.ERR_INVALID_PARAMETER;
				}
				targets.Add(address);
			}
			ArrayList found = Ask((IPAddress[])targets.ToArray(typeof(IPAddress)), false);
			if(found.Count == 0)
			{
				return (int)ERRORCODES.ERR_NO_PRINTER;
			}
			CUATConfigFile config = CUATConfigStore.Load();
			ArrayList printers = new ArrayList();
			CPrinterCollection printerCollection = new CPrinterCollection();
			foreach(string[] printer in found)
			{
				CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel model = FindSupportedModel(config, printer[0], printer[1]);
				if(model != null)
				{
					printer[0] = model.modelName;
					printers.Add(printer);
					CPrinter groupPrinter = new CPrinter();
					groupPrinter.MacAddress = printer[4];
					groupPrinter.PrinterName = printer[3];
					groupPrinter.PrinterModel = printer[0];
					groupPrinter.IPAddress = printer[2];
					printerCollection.Add(groupPrinter);
				}
			}
			if(printers.Count == 0)
			{
				return (int)ERRORCODES.ERR_UNSUPPORTED_MODELNAME;
			}
			StorePrinters(printers);
			if(groupName == null || groupName == "")
			{
				return 0;
			}
			XmlSerializer serializer = new XmlSerializer(typeof(CPrinterCollection));
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, printerCollection);
			return new CPrinterGroupManager().AddPrintersToGroup(writer.ToString(), groupName);
		}

		#endregion

		/// <summary>
		/// The discovery thread: asks the scope, stores what it found and leaves the final status.
		/// </summary>
		private void RunDiscovery()
		{
			int result;
			try
			{
				result = Discover();
			}
			catch(Exception)
			{
				result = 4;	// DiscoveryFailure
			}
			CUATStatusFile.Write(STATUS_KEY, result.ToString());
		}

		/// <summary>
		/// One discovery of the scope; returns the final DISCOVERY_STATUS.
		/// </summary>
		private int Discover()
		{
			string[] subNets;
			int size;
			bool broadcast;
			new CUATDiscoverySettings().GetDiscoveryScope(out subNets, out size, out broadcast);
			ArrayList found = Ask(ScopeTargets(subNets, broadcast), broadcast);

			CUATConfigFile config = CUATConfigStore.Load();
			ArrayList printers = new ArrayList();
			Hashtable newModelPrinters = new Hashtable();
			bool supportedFound = false;
			foreach(string[] printer in found)
			{
				CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel model = FindSupportedModel(config, printer[0], printer[1]);
				if(model != null)
				{
					supportedFound = true;
					if(model.canDiscover)
					{
						printer[0] = model.modelName;
						printers.Add(printer);
					}
				}
				else if(!IsUnsupportedModel(config, printer[0], printer[1]))
				{
					newModelPrinters[NEW_PRINTER_KEY + printer[4]] = printer[0] + "\t" + printer[1] + "\t" + printer[2] + "\t" + printer[3];
				}
			}
			int newPrinters = StorePrinters(printers);

			CUATStatusFile status = new CUATStatusFile();
			try
			{
				foreach(string key in status.KeysStartingWith(NEW_PRINTER_KEY))
				{
					status[key] = null;
				}
				foreach(DictionaryEntry entry in newModelPrinters)
				{
					status[(string)entry.Key] = (string)entry.Value;
				}
			}
			finally
			{
				status.Close();
			}
			if(newModelPrinters.Count > 0)
				return 2;	// NewModelsFound
			if(newPrinters > 0)
				return 1;	// NewPrintersFound
			return supportedFound ? 5 : 3;	// DiscoveryComplete : NoPrinterFound
		}

		/// <summary>
		/// The addresses to ask: each subnet's broadcast address when broadcasting, otherwise every
		/// host of each /24 subnet (.1 to .254).
		/// </summary>
		private static IPAddress[] ScopeTargets(string[] subNets, bool broadcast)
		{
			ArrayList targets = new ArrayList();
			foreach(string subNet in subNets)
			{
				IPAddress address;
				if(subNet == null || !IPAddress.TryParse(subNet.Trim(), out address))
					continue;
				if(broadcast)
				{
					targets.Add(address);
				}
				else if(subNet.Trim() != CUATDiscoverySettings.LIMITED_BROADCAST)
				{
					byte[] bytes = address.GetAddressBytes();
					for(int host = 1; host < 255; host++)
					{
						bytes[3] = (byte)host;
						targets.Add(new IPAddress(bytes));
					}
				}
			}
			return (IPAddress[])targets.ToArray(typeof(IPAddress));
		}

		/// <summary>
		/// Asks the addresses over SNMP; each printer that answers is { model, sysObjectID, IP,
		/// name, MAC "hh:hh:hh:hh:hh:hh" }.
		/// </summary>
		private static ArrayList Ask(IPAddress[] targets, bool broadcast)
		{
			CSNMPSettings settings = CSNMPSettings.Load();
			CSnmpV1Client client = new CSnmpV1Client(settings.communityName, settings.snmpPort, SNMP_TIMEOUT);
			Hashtable answers = client.Get(targets, DISCOVERY_OIDS, broadcast);
			ArrayList printers = new ArrayList();
			foreach(DictionaryEntry answer in answers)
			{
				object[] values = (object[])answer.Value;
				byte[] model = values[1] as byte[];
				byte[] name = values[2] as byte[];
				byte[] mac = values[3] as byte[];
				if(!(values[0] is string) || model == null || name == null || mac == null || mac.Length != 6)
					continue;
				string[] macParts = new string[mac.Length];
				for(int i = 0; i < mac.Length; i++)
					macParts[i] = mac[i].ToString("X2");
				string printerName = Encoding.ASCII.GetString(name).Trim();
				printers.Add(new string[] { Encoding.ASCII.GetString(model).Trim(), (string)values[0], (string)answer.Key,
					printerName != "" ? printerName : (string)answer.Key, string.Join(":", macParts) });
			}
			return printers;
		}

		/// <summary>
		/// The supported model with this name (case ignored) or, when it has one, this sysObjectID.
		/// </summary>
		internal static CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel FindSupportedModel(CUATConfigFile config, string modelName, string sysObjectID)
		{
			CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel[] models = config.appSettings.discoverySettings.supportedPrinterModels;
			if(models == null)
				return null;
			foreach(CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel model in models)
			{
				if(string.Compare(model.modelName, modelName, true) == 0 || (model.sysObjectID != null && model.sysObjectID != "" && model.sysObjectID == sysObjectID))
					return model;
			}
			return null;
		}

		/// <summary>
		/// Whether the model is on the unsupported list, by name or sysObjectID.
		/// </summary>
		private static bool IsUnsupportedModel(CUATConfigFile config, string modelName, string sysObjectID)
		{
			CUATConfigFile.AppSettings.DiscoverySettings.UnsupportedPrinterModel[] models = config.appSettings.discoverySettings.unsupportedPrinterModels;
			if(models == null)
				return false;
			foreach(CUATConfigFile.AppSettings.DiscoverySettings.UnsupportedPrinterModel model in models)
			{
				if(string.Compare(model.modelName, modelName, true) == 0 || (model.sysObjectID != null && model.sysObjectID != "" && model.sysObjectID == sysObjectID))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Stores discovered printers { model, sysObjectID, IP, name, MAC }: a new MAC as a
		/// downloadable printer with a pending download, a known one with its new address, name
		/// and model (a manually imported printer becomes a discovered one). Returns the number of
		/// new printers.
		/// </summary>
		private static int StorePrinters(ArrayList printers)
		{
			if(printers.Count == 0)
				return 0;
			int newPrinters = 0;
			CUATTables tables = new CUATTables(new string[] { "PRINTER" });
			try
			{
				DataTable printerTable = tables["PRINTER"];
				foreach(string[] printer in printers)
				{
					DataRow row = printerTable.Rows.Find(printer[4]);
					if(row == null)
					{
						row = printerTable.NewRow();
						row["MAC_ADDRESS"] = printer[4];
						row["CAN_DOWNLOAD"] = true;
						row["DOWNLOAD_STATUS"] = (int)DOWNLOAD_STATES.DOWNLOAD_PENDING;
						printerTable.Rows.Add(row);
						newPrinters++;
					}
					else if(Convert.ToInt32(row["DOWNLOAD_STATUS"]) == (int)DOWNLOAD_STATES.DOWNLOAD_NONE)
					{
						row["CAN_DOWNLOAD"] = true;
						row["DOWNLOAD_STATUS"] = (int)DOWNLOAD_STATES.DOWNLOAD_PENDING;
					}
					row["PRINTER_MODEL"] = printer[0];
					row["PRINTER_IP"] = printer[2];
					row["PRINTER_NAME"] = printer[3];
				}
				tables.Save("PRINTER");
			}
			finally
			{
				tables.Dispose();
			}
			return newPrinters;
		}

		/// <summary>
		/// Whether a status value is "0 pid" of a process that still runs.
		/// </summary>
		internal static bool IsRunning(string value)
		{
			if(value == null || !value.StartsWith("0 "))
				return false;
			try
			{
				Process process = Process.GetProcessById(Convert.ToInt32(value.Substring(2)));
				return !process.HasExited;
			}
			catch(Exception)
			{
				return false;
			}
		}
	}
}
