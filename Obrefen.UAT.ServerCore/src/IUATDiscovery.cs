namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Printer discovery over SNMP and adding printers by address.
	/// </summary>
	public interface IUATDiscovery
	{
		int StartDiscovery();
		int GetDiscoveryStatus(out int discoveryStatus);
		int GetDiscoveredNewPrinterModels(out string[] printerModelNames, out int size);
		int UpdateNewPrinterModels(string[] printerModelNames, int size);
		int AddPrinterByIP(string[] printerIPs, string groupName);
	}
}
