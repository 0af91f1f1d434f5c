using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Discovery scope and printer models, kept in UAT.config, and the discovery schedule, kept
	/// in the schedules file. The scope's dType (true = broadcast, false = sweep) is kept as the
	/// limited broadcast address 255.255.255.255 at the head of the subnet list, the entry the
	/// client hides.
	/// </summary>
	public class CUATDiscoverySettings : IUATDiscoverySettings
	{
		/// <summary>
		/// The limited broadcast address; its presence in the scope means broadcast.
		/// </summary>
		public const string LIMITED_BROADCAST = "255.255.255.255";

		public CUATDiscoverySettings()
		{
		}

		/// <summary>
		/// The subnets' broadcast addresses (with 255.255.255.255 when dType is broadcast).
		/// </summary>
		public int GetDiscoveryScope(out string[] subNetAddresses, out int size, out bool dType)
		{
			string[] subNets = CUATConfigStore.Load().appSettings.discoverySettings.subNets;
			subNetAddresses = (subNets == null) ? new string[0] : subNets;
			size = subNetAddresses.Length;
			dType = Array.IndexOf(subNetAddresses, LIMITED_BROADCAST) >= 0;
			return 0;
		}

		/// <summary>
		/// Replaces the scope by the first size addresses (nulls, duplicates and
		/// 255.255.255.255 dropped), with 255.255.255.255 first when dType is broadcast.
		/// </summary>
		public int SetDiscoveryScope(string[] subNetAddresses, int size, bool dType)
		{
			ArrayList subNets = new ArrayList();
			if(dType)
			{
				subNets.Add(LIMITED_BROADCAST);
			}
			for(int index = 0; subNetAddresses != null && index < size && index < subNetAddresses.Length; index++)
			{
				string address = subNetAddresses[index];
				if(address == null || address.Trim() == LIMITED_BROADCAST || subNets.Contains(address.Trim()))
				{
					continue;
				}
				if(!IsIPv4(address.Trim()))
				{
					return (int)ERRORCODES.ERR_INVALID_PARAMETER;
				}
				subNets.Add(address.Trim());
			}
			CUATConfigFile configFile = CUATConfigStore.Load();
			configFile.appSettings.discoverySettings.subNets = (string[])subNets.ToArray(typeof(string));
			CUATConfigStore.Save(configFile);
			return 0;
		}

		/// <summary>
		/// The supported models whose discover flag is set (an empty list when none is).
		/// </summary>
		public int GetPrinterModelsToDiscover(out string[] printerModelNames, out int size)
		{
			ArrayList names = new ArrayList();
			CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel[] models =
				CUATConfigStore.Load().appSettings.discoverySettings.supportedPrinterModels;
			if(models != null)
			{
				foreach(CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel model in models)
				{
					if(model.canDiscover)
					{
						names.Add(model.modelName);
					}
				}
			}
			printerModelNames = (string[])names.ToArray(typeof(string));
			size = printerModelNames.Length;
			return 0;
		}

		/// <summary>
		/// Sets the discover flag of each supported model to whether its name is among the first
		/// size names (null entries are unchecked models). A null list changes nothing.
		/// </summary>
		public int SetPrinterModelsToDiscover(string[] printerModelNames, int size)
		{
			if(printerModelNames == null)
			{
				return 0;
			}
			CUATConfigFile configFile = CUATConfigStore.Load();
			CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel[] models =
				configFile.appSettings.discoverySettings.supportedPrinterModels;
			if(models == null)
			{
				return 0;
			}
			int count = Math.Min(size, printerModelNames.Length);
			foreach(CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel model in models)
			{
				model.canDiscover = Array.IndexOf(printerModelNames, model.modelName, 0, count) >= 0;
			}
			CUATConfigStore.Save(configFile);
			return 0;
		}

		/// <summary>
		/// The names of all supported models.
		/// </summary>
		public int GetSupportedPrinterModels(out string[] printerModelNames, out int size)
		{
			CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel[] models =
				CUATConfigStore.Load().appSettings.discoverySettings.supportedPrinterModels;
			int count = (models == null) ? 0 : models.Length;
			printerModelNames = new string[count];
			for(int index = 0; index < count; index++)
			{
				printerModelNames[index] = models[index].modelName;
			}
			size = count;
			return 0;
		}

		/// <summary>
		/// The stored discovery schedule, serialized by DiscoverySchedule.
		/// </summary>
		public int GetDiscoverySchedule(out string discoverySchedule)
		{
			CScheduleConfigFile schedules = CScheduleConfigFile.DeSerializeScheduleConfigFile();
			discoverySchedule = DiscoverySchedule.SerializeDiscoverySchedule(schedules.discoverySchedule);
			return 0;
		}

		/// <summary>
		/// Stores the discovery schedule with its next occurrence worked out from now.
		/// </summary>
		public int SetDiscoverySchedule(string discoverySchedule)
		{
			DiscoverySchedule schedule = DiscoverySchedule.DeSerializeDiscoverySchedule(discoverySchedule);
			if(schedule == null)
			{
				return (int)ERRORCODES.ERR_CANNOT_UPDATE_DISCOVERY_SCHEDULE;
			}
			CScheduleConfigFile.SaveDiscoverySchedule(schedule);
			return 0;
		}

		/// <summary>
		/// Adds the first size names to the supported models (see AddSupportedPrinterModel).
		/// </summary>
		public int AddSupportedPrinterModels(string[] printerModelNames, int size)
		{
			for(int index = 0; printerModelNames != null && index < size && index < printerModelNames.Length; index++)
			{
				AddSupportedPrinterModel(printerModelNames[index], "");
			}
			return 0;
		}

		/// <summary>
		/// Adds one model to the supported models, to be discovered. A name already supported only
		/// gets the sysObjectID if it had none; a name on the unsupported list, or empty, is not
		/// added.
		/// </summary>
		public int AddSupportedPrinterModel(string printerModelName, string sysObjectID)
		{
			if(printerModelName == null || printerModelName.Trim() == "")
			{
				return 0;
			}
			CUATConfigFile configFile = CUATConfigStore.Load();
			CUATConfigFile.AppSettings.DiscoverySettings settings = configFile.appSettings.discoverySettings;
			if(settings.unsupportedPrinterModels != null)
			{
				foreach(CUATConfigFile.AppSettings.DiscoverySettings.UnsupportedPrinterModel unsupported in settings.unsupportedPrinterModels)
				{
					if(unsupported.modelName == printerModelName)
					{
						return 0;
					}
				}
			}
			ArrayList models = new ArrayList();
			if(settings.supportedPrinterModels != null)
			{
				models.AddRange(settings.supportedPrinterModels);
			}
			foreach(CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel model in models)
			{
				if(model.modelName == printerModelName)
				{
					if((model.sysObjectID == null || model.sysObjectID == "") && sysObjectID != null && sysObjectID != "")
					{
						model.sysObjectID = sysObjectID;
						CUATConfigStore.Save(configFile);
					}
					return 0;
				}
			}
			CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel newModel =
				new CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel();
			newModel.modelName = printerModelName;
			newModel.sysObjectID = (sysObjectID == null) ? "" : sysObjectID;
			newModel.xmlData = true;
			newModel.canDiscover = true;
			models.Add(newModel);
			settings.supportedPrinterModels = (CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel[])
				models.ToArray(typeof(CUATConfigFile.AppSettings.DiscoverySettings.SupportedPrinterModel));
			CUATConfigStore.Save(configFile);
			return 0;
		}

		/// <summary>
		/// The broadcast address of the /24 subnet of an IPv4 address: 192.168.1.17 gives
		/// 192.168.1.255.
		/// </summary>
		public int GetBroadcastAddress(string ipAddress, out string bcastAddress)
		{
			bcastAddress = "";
			if(ipAddress == null || !IsIPv4(ipAddress.Trim()))
			{
				return (int)ERRORCODES.ERR_CANT_FIND_BCAST_ADDRESS;
			}
			byte[] bytes = IPAddress.Parse(ipAddress.Trim()).GetAddressBytes();
			bcastAddress = string.Format("{0}.{1}.{2}.255", bytes[0], bytes[1], bytes[2]);
			return 0;
		}

		/// <summary>
		/// A dotted IPv4 address of four numbers.
		/// </summary>
		private static bool IsIPv4(string address)
		{
			IPAddress ip;
			return address.Split('.').Length == 4 && IPAddress.TryParse(address, out ip) && ip.AddressFamily == AddressFamily.InterNetwork;
		}
	}
}
