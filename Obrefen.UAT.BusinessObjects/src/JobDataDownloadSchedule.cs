using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A job data download schedule of a printer group ("" for all printers). Travels as the XML of
	/// SerializeDownloadSchedule (root JobDataDownloadSchedule).
	/// </summary>
	public class JobDataDownloadSchedule : UATSchedule
	{
		/// <summary>Printer group the schedule downloads; "" for all printers.</summary>
		public string printerGroupName = "";
		/// <summary>When it runs.</summary>
		public CDownloadScheduleOption scheduleOption = new CDownloadScheduleOption();

		/// <summary>
		/// Creates a schedule with a fresh scheduleOption.
		/// </summary>
		public JobDataDownloadSchedule()
		{
		}

		/// <summary>
		/// Returns the schedule as XML text.
		/// </summary>
		public static string SerializeDownloadSchedule(JobDataDownloadSchedule schedule)
		{
			return CXmlHelper.Serialize(schedule, null);
		}

		/// <summary>
		/// Reads a schedule from the XML text of SerializeDownloadSchedule; null or "" gives null.
		/// </summary>
		public static JobDataDownloadSchedule DeSerializeDownloadSchedule(string schedule)
		{
			if (schedule == null || schedule == "")
				return null;
			return CXmlHelper.DeSerialize<JobDataDownloadSchedule>(schedule, false, false);
		}
	}
}
