using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A scheduled report: which report, when, and where it goes (printed, saved, mailed). The
	/// strings default to "", which the scheduler reads as "not wanted"; no mail is null addresses.
	/// Travels as the XML of SerializeReportSchedule (root ReportSchedule).
	/// </summary>
	public class ReportSchedule : UATSchedule
	{
		/// <summary>Schedule name (unique).</summary>
		public string reportScheduleName = "";
		/// <summary>Name of the report to run.</summary>
		public string reportName = "";
		/// <summary>"" for no printing, else print on the default printer.</summary>
		public string printer = "";
		/// <summary>File to save to (name.type); "" for no saving.</summary>
		public string fileName = "";
		/// <summary>Mail recipients; null for no mail.</summary>
		public string[] toAddresses;
		/// <summary>Mail copy recipients; null for none.</summary>
		public string[] ccAddresses;
		/// <summary>Mail sender.</summary>
		public string fromAddress = "";
		/// <summary>SMTP server.</summary>
		public string smtpServerName = "";
		/// <summary>When it runs.</summary>
		public CReportScheduleOption scheduleOption = new CReportScheduleOption();

		/// <summary>
		/// Creates a schedule with a fresh scheduleOption.
		/// </summary>
		public ReportSchedule()
		{
		}

		/// <summary>
		/// Returns the schedule as XML text.
		/// </summary>
		public static string SerializeReportSchedule(ReportSchedule schedule)
		{
			return CXmlHelper.Serialize(schedule, null);
		}

		/// <summary>
		/// Reads a schedule from the XML text of SerializeReportSchedule; null or "" gives null.
		/// </summary>
		public static ReportSchedule DeSerializeReportSchedule(string schedule)
		{
			if (schedule == null || schedule == "")
				return null;
			return CXmlHelper.DeSerialize<ReportSchedule>(schedule, false, false);
		}
	}
}
