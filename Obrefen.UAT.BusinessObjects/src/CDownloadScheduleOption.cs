using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// When job data is downloaded: on the ticked weekdays, every repeatHours hours, or, when
	/// repeatHours is 0, at each of the three times whose hour is below 24.
	/// </summary>
	public class CDownloadScheduleOption
	{
		/// <summary>True when the schedule runs.</summary>
		public bool enable;
		/// <summary>Weekdays to run on.</summary>
		public CWeeklySchedule weekly = new CWeeklySchedule();
		/// <summary>Hours between downloads; 0 for the fixed times.</summary>
		public byte repeatHours;
		/// <summary>Three fixed times; an unused slot is 24:24.</summary>
		public CScheduledTime[] times;

		/// <summary>
		/// Creates a disabled option with no day set and three unused time slots.
		/// </summary>
		public CDownloadScheduleOption()
		{
			times = new CScheduledTime[3];
			for (int i = 0; i < times.Length; i++)
			{
				times[i] = new CScheduledTime();
				times[i].hour = 24;
				times[i].minute = 24;
			}
		}
	}
}
