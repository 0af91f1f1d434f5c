namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Report schedules and the report files they save.
	/// </summary>
	public interface IUATReportSchedule
	{
		/// <summary>
		/// Names of the report schedules.
		/// </summary>
		int GetAllScheduledReportNames(out string[] reportScheduleNames, out int reportScheduleNamesCount);

		/// <summary>
		/// The enSupportedReportFileTypes values a schedule can save.
		/// </summary>
		int GetAllSupportedFileTypes(out int[] fileTypes, out int fileTypesCount);

		/// <summary>
		/// Saves a schedule (ReportSchedule XML) with its next occurrence.
		/// </summary>
		int SaveReportSchedule(string reportSchedule);

		/// <summary>
		/// A schedule as ReportSchedule XML.
		/// </summary>
		int GetReportSchedule(string reportScheduleName, out string reportSchedule);

		/// <summary>
		/// Deletes a schedule.
		/// </summary>
		int DeleteReportSchedule(string reportScheduleName);

		/// <summary>
		/// Names of the report files saved in the server's report folder.
		/// </summary>
		int GetAllSavedFileNames(out string[] savedFileNames, out int savedFileNamesCount);
	}
}
