/*
 * Declares get and set pairs for the discovery settings. Arrays travel with a separate size count,
 * as out parameters on getters and as inputs on setters.
 */
namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Discovery scope, printer models and discovery schedule.
	/// </summary>
	public interface IUATDiscoverySettings
	{
		int GetDiscoveryScope(out string[] subNetAddresses, out int size, out bool dType);
		int SetDiscoveryScope(string[] subNetAddresses, int size, bool dType);
		int GetPrinterModelsToDiscover(out string[] printerModelNames, out int size);
		int SetPrinterModelsToDiscover(string[] printerModelNames, int size);
		int GetSupportedPrinterModels(out string[] printerModelNames, out int size);
		int GetDiscoverySchedule(out string discoverySchedule);
		int SetDiscoverySchedule(string discoverySchedule);
		int AddSupportedPrinterModels(string[] printerModelNames, int size);
		/// <summary>
		/// Derives a broadcast address string from one IP address string.
		/// </summary>
		int GetBroadcastAddress(string ipAddress, out string bcastAddress);
	}
}
