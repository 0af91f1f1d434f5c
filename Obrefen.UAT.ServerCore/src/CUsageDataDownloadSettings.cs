using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Job data download schedules, one per printer group name ("" = all printers), kept in the
	/// schedules file.
	/// </summary>
	public class CUsageDataDownloadSettings : IUsageDataDownloadSettings
	{
		public CUsageDataDownloadSettings()
		{
		}

		/// <summary>
		/// The group's schedule, serialized by JobDataDownloadSchedule; null (success) when a
		/// named group has none. The all-printers schedule is never null: before one is set it is
		/// a new, disabled schedule.
		/// </summary>
		public int GetJobDataDownloadSchedule(string printerGroupName, out string downloadSchedule)
		{
			downloadSchedule = null;
			string groupName = (printerGroupName == null) ? "" : printerGroupName;
			JobDataDownloadSchedule schedule = CScheduleConfigFile.GetJobDataDownloadSchedule(groupName);
			if(schedule == null && groupName == "")
			{
				schedule = new JobDataDownloadSchedule();
				schedule.printerGroupName = "";
			}
			if(schedule != null)
			{
				downloadSchedule = JobDataDownloadSchedule.SerializeDownloadSchedule(schedule);
			}
			return 0;
		}

		/// <summary>
		/// Stores a group's schedule with its next occurrence worked out from now.
		/// </summary>
		public int SetJobDataDownloadSchedule(string printerGroupName, string downloadSchedule)
		{
			JobDataDownloadSchedule schedule = JobDataDownloadSchedule.DeSerializeDownloadSchedule(downloadSchedule);
			if(schedule == null)
			{
				return (int)ERRORCODES.ERR_CANNOT_UPDATE_DOWNLOAD_SCHEDULE;
			}
			schedule.printerGroupName = (printerGroupName == null) ? "" : printerGroupName;
			CScheduleConfigFile.SaveJobDataDownloadSchedule(schedule);
			return 0;
		}

		/// <summary>
		/// Turns off every download schedule (the setup program, UATMigration).
		/// </summary>
		public void DisableDownloadSchedule()
		{
			CScheduleConfigFile.DisableJobDataDownloadSchedules();
		}
	}
}
