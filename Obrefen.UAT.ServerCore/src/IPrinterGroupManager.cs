/*
 * Declares the printer group operations. Each member returns an int, and queries return their text
 * through out parameters.
 */
namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Custom printer groups, and the model groups of the printers.
	/// </summary>
	public interface IPrinterGroupManager
	{
		int AddPrinterGroup(string groupName);
		int AddPrintersToGroup(string printers, string groupName);
		int AddPrinterToGroups(string printerMacAddress, string groups);
		/// <summary>
		/// The only member with an extra flag, isManualImport, passed along with the printer and
		/// group.
		/// </summary>
		int RemovePrinterFromGroup(string printerMacAddress, string groupName, bool isManualImport);
		int RemovePrinterGroup(string groupName);
		int RenamePrinterGroup(string oldGroupName, string newGroupName);
		int MovePrinter(string printerMacAddress, string srcGroup, string dstGroup);
		int GetPrinterGroups(out string printerGroups);
		int GetPrinterGroup(string printerGroupName, out string printerGroup);
	}
}
