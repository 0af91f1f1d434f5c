using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// When discovery runs: on the ticked weekdays at one time of day.
	/// </summary>
	public class CDiscoveryScheduleOption
	{
		/// <summary>True when the schedule runs.</summary>
		public bool enable;
		/// <summary>Weekdays to run on.</summary>
		public CWeeklySchedule weekly = new CWeeklySchedule();
		/// <summary>Time of day.</summary>
		public CScheduledTime time = new CScheduledTime();

		/// <summary>
		/// Creates a disabled option with no day set.
		/// </summary>
		public CDiscoveryScheduleOption()
		{
		}
	}
}
