using System;
using System.Reflection;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.Scheduler;
using Obrefen.UAT.ServerCore;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// One pass of the scheduler (the timer's callback, as it fires at :00 and :30) over schedules that are due.
	/// </summary>
	public class SchedulerTests
	{
		private static void Every(CWeeklySchedule weekly)
		{
			weekly.Sun = weekly.Mon = weekly.Tue = weekly.Wed = weekly.Thu = weekly.Fri = weekly.Sat = true;
		}

		[Fact]
		public void DueSchedulesRunAndGetTheirNextOccurrence()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				DateTime due = DateTime.Now.AddMinutes(-5);
				CScheduleConfigFile file = new CScheduleConfigFile();
				file.discoverySchedule = new DiscoverySchedule();
				Every(file.discoverySchedule.scheduleOption.weekly);
				file.discoverySchedule.scheduleOption.time.hour = 3;
				file.discoverySchedule.nextOccurance = due;
				JobDataDownloadSchedule download = new JobDataDownloadSchedule();
				download.printerGroupName = "";
				download.scheduleOption.enable = true;
				download.scheduleOption.repeatHours = 2;
				Every(download.scheduleOption.weekly);
				download.nextOccurance = due;
				file.JobDownloadSchedules = new JobDataDownloadSchedule[] { download };
				file.SerializeScheduleConfigFile();

				new CUATScheduler();
				typeof(CUATScheduler).GetMethod("OnSchedulerTimeElapsed", BindingFlags.NonPublic | BindingFlags.Static)
					.Invoke(null, new object[] { null, null });

				CScheduleConfigFile after = CScheduleConfigFile.DeSerializeScheduleConfigFile();
				Assert.True(after.discoverySchedule.nextOccurance > DateTime.Now);
				Assert.Equal(3, after.discoverySchedule.nextOccurance.Hour);
				Assert.True(after.JobDownloadSchedules[0].nextOccurance > DateTime.Now);
				Assert.Equal(0, after.JobDownloadSchedules[0].nextOccurance.Hour % 2);
			}
		}
	}
}
