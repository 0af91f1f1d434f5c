/*
 * Declares the usage data operations. Each member returns an int, and views and summaries come
 * back as strings through out parameters.
 */
namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Usage data: reading it by view, downloading it from printers, importing and deleting it,
	/// and the settings of talking to printers.
	/// </summary>
	public interface IUsageDataManager
	{
		/// <summary>
		/// One string names either a printer, by MAC address, or a printer group.
		/// </summary>
		int StartJobDataDownload(string printerMacOrGroupName);
		/// <summary>
		/// The cancel state is passed in as a bool argument, not returned.
		/// </summary>
		int IsCancelClicked(bool isCancelClicked);
		int GetJobDataDownloadStatus(string printerMacAddress, out int downloadStatus);
		int GetUserUsageData(string userName, string uiLayoutName, out string usageData, out string usageSummary);
		int GetPrinterUsageData(string printerMacAddress, string uiLayoutName, out string usageData, out string usageSummary);
		/// <summary>
		/// The group variants add a bAllCustomGroups flag; the printer group variant also takes a
		/// typeofnode string.
		/// </summary>
		int GetUserGroupUsageData(string userGroupName, string uiLayoutName, bool bAllCustomGroups, out string usageData, out string usageSummary);
		int GetPrinterGroupUsageData(string printerGroupName, string uiLayoutName, bool bAllCustomGroups, string typeofnode, out string usageData, out string usageSummary);
		int EnablePrinter(string printerMacAddress, bool bEnable);
		int GetSNMPCommunityName(out string communityName, out string CSVFilePath, out bool IsCSVEnabled);
		int SetSNMPCommunityName(string communityName, string CSVFilePath, bool IsCSVEnabled);
		/// <summary>
		/// The start and end dates arrive as strings, with selectAllRecs as a separate flag.
		/// </summary>
		int DeleteUsageData(string strprinterCollection, string strstartDate, string strendDate, bool selectAllRecs);
		int ImportJAR(string macAddress, string printerName, string printerIPAddress, string xmlPath);
	}
}
