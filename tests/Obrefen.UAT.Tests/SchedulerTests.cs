/*
 * Runs the scheduler's private timer callback by reflection over a schedule config file in which a
 * discovery and a job download are both already due. It then checks the next occurrences each pass
 * writes back. The first pass runs while CDBResource holds the database lock, and the second runs
 * after the lock is released.
 */
using System;
using System.Reflection;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.Scheduler;
using Obrefen.UAT.ServerCore;
using Obrefen.UAT.UATDataManager;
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
			// All seven days are set, so a next occurrence exists whatever today is.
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
				// The download is due five minutes before the discovery, so the pass meets it
				// first.
				download.nextOccurance = due.AddMinutes(-5);
				file.JobDownloadSchedules = new JobDataDownloadSchedule[] { download };
				file.SerializeScheduleConfigFile();

				new CUATScheduler();
				// OnSchedulerTimeElapsed is private and static, so it is reached by reflection and
				// invoked with a null sender and null arguments.
				MethodInfo pass = typeof(CUATScheduler).GetMethod("OnSchedulerTimeElapsed", BindingFlags.NonPublic | BindingFlags.Static);
				// While a backup holds the database the download, due first, fails: it stays due, and the
				// discovery after it still runs and moves on.
				Assert.True(CDBResource.LockDB());
				try
				{
					pass.Invoke(null, new object[] { null, null });
				}
				finally
				{
					CDBResource.ReleaseDBLock();
				}
				CScheduleConfigFile after = CScheduleConfigFile.DeSerializeScheduleConfigFile();
				// Under the lock the download failed and kept its past time, while the discovery
				// still moved ahead.
				Assert.True(after.JobDownloadSchedules[0].nextOccurance < DateTime.Now);
				Assert.True(after.discoverySchedule.nextOccurance > DateTime.Now);

				pass.Invoke(null, new object[] { null, null });
				after = CScheduleConfigFile.DeSerializeScheduleConfigFile();
				Assert.True(after.discoverySchedule.nextOccurance > DateTime.Now);
				// The discovery lands on its set hour 3. With repeatHours 2, the download's next
				// hour is even.
				Assert.Equal(3, after.discoverySchedule.nextOccurance.Hour);
				Assert.True(after.JobDownloadSchedules[0].nextOccurance > DateTime.Now);
				Assert.Equal(0, after.JobDownloadSchedules[0].nextOccurance.Hour % 2);
			}
		}
	}
}
