using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// When a report runs: weekly or fortnightly on the ticked weekday, or monthly or quarterly on
	/// a day of the month. One of the four flags is set.
	/// </summary>
	public class CReportScheduleOption
	{
		/// <summary>Runs every week.</summary>
		public bool weeklyEnable;
		/// <summary>Runs every second week.</summary>
		public bool fortnightlyEnable;
		/// <summary>Runs every month.</summary>
		public bool monthlyEnable;
		/// <summary>Runs every three months.</summary>
		public bool quarterlyEnable;
		/// <summary>Weekday of a weekly report.</summary>
		public CWeeklySchedule weekly = new CWeeklySchedule();
		/// <summary>Weekday of a fortnightly report.</summary>
		public CWeeklySchedule fortnightly = new CWeeklySchedule();
		/// <summary>Day of the month of a monthly report, 1..31.</summary>
		public byte monthDay;
		/// <summary>Day of the month of a quarterly report, 1..31.</summary>
		public byte quarterDay;

		/// <summary>
		/// Creates an option with no period set.
		/// </summary>
		public CReportScheduleOption()
		{
		}
	}
}
