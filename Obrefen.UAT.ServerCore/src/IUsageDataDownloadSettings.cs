/*
 * Schedules are kept per printer group name and passed as strings; one member turns scheduling
 * off.
 */
namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Job data download schedules.
	/// </summary>
	public interface IUsageDataDownloadSettings
	{
		int GetJobDataDownloadSchedule(string printerGroupName, out string downloadSchedule);
		int SetJobDataDownloadSchedule(string printerGroupName, string downloadSchedule);
		void DisableDownloadSchedule();
	}
}
