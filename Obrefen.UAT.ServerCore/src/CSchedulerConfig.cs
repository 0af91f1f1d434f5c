using System;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Works out the next occurrence of each kind of schedule, and writes back those the
	/// scheduler ran. A schedule with no day (or no time) set gets DateTime.MinValue, which the
	/// scheduler skips.
	/// Discovery: the next set weekday at time.hour:minute, hour 24 meaning 00:00 (stored schedules
	/// may hold it for "12 midnight"). Download: on set weekdays, every repeatHours hours from
	/// 00:00 when repeatHours is above 0, else at each of the times whose hour is below 24 (24:24
	/// marks an unused slot). Report (at 00:00, the client sends no time): weekly on the set
	/// weekday, fortnightly on the set weekday every 14 days, monthly on monthDay and quarterly on
	/// quarterDay every 3 months (the last day of a shorter month); when more than one period is
	/// set the scheduler's order applies, quarterly before monthly before fortnightly.
	/// </summary>
	public class CSchedulerConfig
	{
		public CSchedulerConfig()
		{
		}

		/// <summary>
		/// Stores the next occurrences of the schedules the scheduler ran.
		/// </summary>
		public int UpdateSchedules(UATSchedule[] schedules)
		{
			CScheduleConfigFile.UpdateNextOccurrences(schedules);
			return 0;
		}

		/// <summary>
		/// Sets the discovery schedule's next occurrence after now.
		/// </summary>
		public static int RescheduleDiscovery(ref DiscoverySchedule discoverySchedule)
		{
			discoverySchedule.nextOccurance = NextDiscovery(discoverySchedule, DateTime.Now);
			return 0;
		}

		/// <summary>
		/// Sets the download schedule's next occurrence after now.
		/// </summary>
		public static int RescheduleJobDownload(ref JobDataDownloadSchedule jobDataDownloadSchedule)
		{
			jobDataDownloadSchedule.nextOccurance = NextJobDownload(jobDataDownloadSchedule, DateTime.Now);
			return 0;
		}

		/// <summary>
		/// Sets the report schedule's next occurrence after now, a fortnight or a quarter on from
		/// the one that ran.
		/// </summary>
		public static int RescheduleReport(ref ReportSchedule reportSchedule)
		{
			reportSchedule.nextOccurance = NextReport(reportSchedule, DateTime.Now, reportSchedule.nextOccurance);
			return 0;
		}

		/// <summary>
		/// The first discovery time after the given time.
		/// </summary>
		public static DateTime NextDiscovery(DiscoverySchedule schedule, DateTime after)
		{
			int hour = (schedule.scheduleOption.time.hour == 24) ? 0 : schedule.scheduleOption.time.hour;
			for(int days = 0; days <= 7; days++)
			{
				DateTime day = after.Date.AddDays(days);
				DateTime time = day.AddHours(hour).AddMinutes(schedule.scheduleOption.time.minute);
				if(IsDaySet(schedule.scheduleOption.weekly, day.DayOfWeek) && time > after)
				{
					return time;
				}
			}
			return DateTime.MinValue;
		}

		/// <summary>
		/// The first download time after the given time.
		/// </summary>
		public static DateTime NextJobDownload(JobDataDownloadSchedule schedule, DateTime after)
		{
			for(int days = 0; days <= 7; days++)
			{
				DateTime day = after.Date.AddDays(days);
				if(!IsDaySet(schedule.scheduleOption.weekly, day.DayOfWeek))
				{
					continue;
				}
				DateTime next = DateTime.MaxValue;
				if(schedule.scheduleOption.repeatHours > 0)
				{
					for(int hour = 0; hour < 24; hour += schedule.scheduleOption.repeatHours)
					{
						if(day.AddHours(hour) > after && day.AddHours(hour) < next)
						{
							next = day.AddHours(hour);
						}
					}
				}
				else if(schedule.scheduleOption.times != null)
				{
					foreach(CScheduledTime slot in schedule.scheduleOption.times)
					{
						if(slot == null || slot.hour >= 24 || slot.minute >= 60)
						{
							continue;
						}
						DateTime time = day.AddHours(slot.hour).AddMinutes(slot.minute);
						if(time > after && time < next)
						{
							next = time;
						}
					}
				}
				if(next != DateTime.MaxValue)
				{
					return next;
				}
			}
			return DateTime.MinValue;
		}

		/// <summary>
		/// The first report time after the given time, for a schedule just saved.
		/// </summary>
		public static DateTime NextReport(ReportSchedule schedule, DateTime after)
		{
			return NextReport(schedule, after, DateTime.MinValue);
		}

		/// <summary>
		/// The first report time after the given time; fortnightly and quarterly schedules that
		/// ran at previous go on from it in steps of 14 days or 3 months.
		/// </summary>
		private static DateTime NextReport(ReportSchedule schedule, DateTime after, DateTime previous)
		{
			CReportScheduleOption option = schedule.scheduleOption;
			if(option == null)
			{
				return DateTime.MinValue;
			}
			if(option.quarterlyEnable)
			{
				if(previous.Year > 1)
				{
					DateTime next = previous;
					for(int step = 1; next <= after; step++)
					{
						next = DayOfMonth(previous.AddMonths(3 * step), option.quarterDay);
					}
					return next;
				}
				return NextDayOfMonth(option.quarterDay, after);
			}
			if(option.monthlyEnable)
			{
				return NextDayOfMonth(option.monthDay, after);
			}
			if(option.fortnightlyEnable)
			{
				if(previous.Year > 1)
				{
					DateTime next = previous;
					while(next <= after)
					{
						next = next.AddDays(14);
					}
					return next;
				}
				return NextWeekday(option.fortnightly, after);
			}
			if(option.weeklyEnable)
			{
				return NextWeekday(option.weekly, after);
			}
			return DateTime.MinValue;
		}

		/// <summary>
		/// 00:00 of the first set weekday after the given time.
		/// </summary>
		private static DateTime NextWeekday(CWeeklySchedule weekly, DateTime after)
		{
			for(int days = 0; days <= 7; days++)
			{
				DateTime day = after.Date.AddDays(days);
				if(day > after && IsDaySet(weekly, day.DayOfWeek))
				{
					return day;
				}
			}
			return DateTime.MinValue;
		}

		/// <summary>
		/// 00:00 of the first day numbered day (or its month's last day) after the given time.
		/// </summary>
		private static DateTime NextDayOfMonth(byte day, DateTime after)
		{
			if(day < 1)
			{
				return DateTime.MinValue;
			}
			DateTime month = new DateTime(after.Year, after.Month, 1);
			for(int months = 0; months <= 1; months++)
			{
				DateTime date = DayOfMonth(month.AddMonths(months), day);
				if(date > after)
				{
					return date;
				}
			}
			return DateTime.MinValue;
		}

		/// <summary>
		/// That day of the given date's month, or the month's last day if the month is shorter.
		/// </summary>
		private static DateTime DayOfMonth(DateTime month, byte day)
		{
			int last = DateTime.DaysInMonth(month.Year, month.Month);
			return new DateTime(month.Year, month.Month, Math.Min(Math.Max((int)day, 1), last));
		}

		private static bool IsDaySet(CWeeklySchedule weekly, DayOfWeek day)
		{
			if(weekly == null)
			{
				return false;
			}
			switch(day)
			{
				case DayOfWeek.Sunday:		return weekly.Sun;
				case DayOfWeek.Monday:		return weekly.Mon;
				case DayOfWeek.Tuesday:		return weekly.Tue;
				case DayOfWeek.Wednesday:	return weekly.Wed;
				case DayOfWeek.Thursday:	return weekly.Thu;
				case DayOfWeek.Friday:		return weekly.Fri;
				default:					return weekly.Sat;
			}
		}
	}
}
