using System;
using System.Threading;
using System.Timers;
using System.Diagnostics;
using System.Collections;

namespace Obrefen.UAT.Scheduler
{
    //This class manages the start and stop of scheduled tasks
    public class CUATScheduler
    {
        //Holds the name of the service that will use the scheduler
        public static string serviceName = null;

        //Thread that manages all schedulers
        Thread schedulerThread;

        //Timer that manages the time of arrival of schedulers located in the list
        System.Timers.Timer schedulerTimer = new System.Timers.Timer();

        //Events that stop,start or terminate the scheduler only
        public static ManualResetEvent stopTimerEvent = new ManualResetEvent(false);
        /// <summary>
        /// startTimerEvent is set by the timer callback after each run, so the scheduler thread
        /// re-arms the timer only after the previous run has finished.
        /// </summary>
        public static ManualResetEvent startTimerEvent = new ManualResetEvent(false);
        /// <summary>
        /// Auto-reset, so one Set ends the thread loop once and is then cleared without a Reset
        /// call.
        /// </summary>
        public static AutoResetEvent exitTimerEvent = new AutoResetEvent(false);

        public CUATScheduler()
        {
            //Get the Name of the UAT Scheduler Service
            string uatSchedulerServiceName;

            // The service name read here is the event log source used for every error entry, so it
            // must be set before the first entry is written.
            System.Resources.ResourceManager rm = 
                new System.Resources.ResourceManager("Obrefen.UAT.Scheduler.Scheduler",
                System.Reflection.Assembly.GetExecutingAssembly());

            uatSchedulerServiceName = rm.GetString("UAT_SCHEDULER_SERVICE");
            serviceName = uatSchedulerServiceName;

            //Set the timer to call a function that queue the event to execute the scheduled work
            schedulerTimer.Elapsed +=new ElapsedEventHandler(OnSchedulerTimeElapsed);
            
            //Set the property AutoReset of the timer to false
            schedulerTimer.AutoReset = false;
        }

        /// <summary>
        /// The start event is set before the thread starts, so the thread arms the timer on its
        /// first pass through the loop.
        /// </summary>
        public void StartTimerThread()
        {
            schedulerThread = new Thread(new ThreadStart(SchedulerThreadProc));
            startTimerEvent.Set();
            schedulerThread.Start();
        }

        /// <summary>
        /// Each wait lasts up to 500 ms, so one pass through the loop can take up to 1.5 seconds,
        /// and an exit signal may wait that long before it is seen.
        /// </summary>
        public void SchedulerThreadProc()
        {
            bool exit = false;

            while(!exit)
            {
                // The event is reset only after StartTimer returns; a Set that arrives while the
                // timer is being armed is lost.
                if(startTimerEvent.WaitOne(500,false))
                {
                    StartTimer();
                    startTimerEvent.Reset();
                }
                if(stopTimerEvent.WaitOne(500,false))
                {
                    StopTimer();
                    stopTimerEvent.Reset();
                }
                if(exitTimerEvent.WaitOne(500,false))
                {
                    exit = true;
                }
            }
        }


        /// <summary>
        /// Arms the timer to fire at the next half-hour or full-hour mark. At 10:17 the interval is
        /// 13 minutes; at 10:45 it is 15 minutes.
        /// </summary>
        private void StartTimer()
        {
            long interval;
            int minutes = DateTime.Now.Minute;

            // A minute of exactly 30 falls in this branch and gives 0, which the check below turns
            // into a full 30 minutes.
            if(minutes <= 30)
            {
                interval = 30 - minutes;
            }
            else
            {
                interval = 60 - minutes;
            }

            // When the minute is exactly 0 or 30, the next mark is half an hour away rather than
            // now.
            if(interval == 0)
                interval = 30;

            // The interval counts whole minutes only, so the seconds already passed in the current
            // minute make the timer fire up to a minute early. For example, 13 minutes from
            // 10:17:40 lands on 10:29:40.
            schedulerTimer.Interval = interval * 60 * 1000;
            schedulerTimer.Start();
        }
        private void StopTimer()
        {
            schedulerTimer.Stop();
        }

        //This function is called when the system time is change
        //It simply restarts the timer
        private void OnSystemTimeChanged(object source, System.EventArgs e)
        {
            try
            {
                // The timer is only re-aligned while it is running; a stopped timer stays stopped.
                if(schedulerTimer.Enabled)
                {
                    StopTimer();
                    StartTimer();
                }
            }
            catch(Exception exc)
            {
                System.Diagnostics.EventLog.WriteEntry(serviceName,
                    exc.Message);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. AutoReset is false, so nothing fires again until
        /// startTimerEvent makes the scheduler thread re-arm the timer; every exit path must
        /// therefore set that event.
        /// </summary>
        private static void OnSchedulerTimeElapsed(
            object source, 
            ElapsedEventArgs e)
        {
            try
            {
                // A fixed culture makes the date strings sent to the report calls look the same
                // whatever the service account's regional settings are.
                System.Globalization.CultureInfo 
                    ci = new System.Globalization.CultureInfo("en-US", false);
                CScheduledEvents
                    scheduledEvents = new CScheduledEvents();
                ArrayList
                    updatedSchedulesList = new ArrayList();
                Obrefen.UAT.ServerCore.IUATDiscovery
                    uatDiscoveryService = new Obrefen.UAT.ServerCore.CUATDiscovery();
                Obrefen.UAT.ServerCore.IUsageDataManager
                    uatUsageDataManagerService = new Obrefen.UAT.ServerCore.CUsageDataManager();
                Obrefen.UAT.Reports.CReportSchedule
                    reportSchedule = new Obrefen.UAT.Reports.CReportSchedule();
                DateTime
                    fromDateTime = DateTime.MinValue;
                DateTime
                    toDateTime = DateTime.MinValue;
                Obrefen.UAT.BusinessObjects.UATSchedule
                    uatSchedule;
                IEnumerator
                    itr = null;

                //Get the list of scheduled events
                scheduledEvents.LoadScheduledEvents();
                
                //Traverse the list of the scheduled events
                while((uatSchedule = scheduledEvents.GetNextSchedule(ref itr)) != null)
                {
                    //Only handle schedules that have a next occurrence set
                    if(uatSchedule.nextOccurance.Year > 1)
                    {
                        // The list is sorted, so the first schedule that is not yet due ends the
                        // scan. This is correct only if the sort order follows nextOccurance.
                        if(uatSchedule.nextOccurance > DateTime.Now)
                            break;

                        try
                        {
                        // An exact type match is used, so a subclass of these schedule types falls
                        // through every branch and is neither run nor rescheduled.
                        if(uatSchedule.GetType() == typeof(Obrefen.UAT.BusinessObjects.DiscoverySchedule))
                        {
                            Obrefen.UAT.BusinessObjects.DiscoverySchedule
                                discoverySchedule;

                            discoverySchedule = (Obrefen.UAT.BusinessObjects.DiscoverySchedule)uatSchedule;
                            //Call Startdiscovery function
                            
                            if(discoverySchedule.scheduleOption.enable)
                            {
                                // A disabled schedule is still rescheduled and saved below, so it
                                // keeps moving forward instead of piling up missed runs.
                                uatDiscoveryService.StartDiscovery();
                            }

                            //Reschedule the Discovery Schedule
                            Obrefen.UAT.ServerCore.CSchedulerConfig.RescheduleDiscovery(ref discoverySchedule);

                            updatedSchedulesList.Add(discoverySchedule);
                        }
                        else if(uatSchedule.GetType() == typeof(Obrefen.UAT.BusinessObjects.JobDataDownloadSchedule))
                        {
                            //Call StartJobDataDownload function
                            Obrefen.UAT.BusinessObjects.JobDataDownloadSchedule
                                jobDataDownloadSchedule;

                            jobDataDownloadSchedule = (Obrefen.UAT.BusinessObjects.JobDataDownloadSchedule)uatSchedule;

                            if(jobDataDownloadSchedule.scheduleOption.enable)
                            {
                                uatUsageDataManagerService.StartJobDataDownload(
                                    jobDataDownloadSchedule.printerGroupName);    
                            }
                            //Reschedule the Job Data Download Schedule
                            Obrefen.UAT.ServerCore.CSchedulerConfig.RescheduleJobDownload(ref jobDataDownloadSchedule);

                            updatedSchedulesList.Add(jobDataDownloadSchedule);
                        }
                        else if(uatSchedule.GetType() == typeof(Obrefen.UAT.BusinessObjects.ReportSchedule))
                        {
                            Obrefen.UAT.BusinessObjects.ReportSchedule
                                reportScheduleObject;

                            // If more than one period flag is set, the last one checked wins, with
                            // quarterly taking priority. If none is set, both dates remain at the
                            // previous report's values, or at MinValue for the first report.
                            reportScheduleObject = (Obrefen.UAT.BusinessObjects.ReportSchedule)uatSchedule;
                            // Determine the date interval for generating the report

                            // Weekly Schedule
                            if (reportScheduleObject.scheduleOption.weeklyEnable)
                            {
                                // The range ends yesterday, so today's partial data is left out.
                                // Run on 15 March, the weekly range is 7 March to 14 March.
                                toDateTime = DateTime.Today.AddDays(-1);
                                fromDateTime = toDateTime.AddDays(-7);
                            }

                            // Fortnightly Schedule
                            if (reportScheduleObject.scheduleOption.fortnightlyEnable)
                            {
                                toDateTime = DateTime.Today.AddDays(-1);
                                fromDateTime = toDateTime.AddDays(-14);
                            }

                            // Monthly Schedule
                            if (reportScheduleObject.scheduleOption.monthlyEnable)
                            {
                                toDateTime = DateTime.Today.AddDays(-1);
                                // AddMonths clamps to the end of the month: a range ending 31
                                // March starts 28 or 29 February.
                                fromDateTime = toDateTime.AddMonths(-1);
                            }

                            // Quarterly Schedule
                            if (reportScheduleObject.scheduleOption.quarterlyEnable)
                            {
                                toDateTime = DateTime.Today.AddDays(-1);
                                fromDateTime = toDateTime.AddMonths(-3);
                            }

                            //Generate the report and print it if Schedule has target printer
                            if(reportScheduleObject.printer != "")
                            {
                                Obrefen.UAT.RemotingServer.IUATRemotingServer
                                    remotingServer;

                                // A remoting proxy is created for each report; the call itself
                                // goes to the local server process at the given URL.
                                remotingServer = (Obrefen.UAT.RemotingServer.IUATRemotingServer)System.Activator.GetObject(
                                    typeof(Obrefen.UAT.RemotingServer.IUATRemotingServer), 
                                    "http://localhost:8080/UATRemotingServer.rem");

                                //Call the RemotingServer Function to Print the Report based on option
                                remotingServer.PrintReport(reportScheduleObject.reportName,
                                    fromDateTime.ToString(ci), toDateTime.ToString(ci));
                            }

                            //Save the report to a file if the Schedule has a file name
                            if(reportScheduleObject.fileName != "")
                            {
                                    //Call the save function of the report on the file server
                                reportSchedule.SaveReport(
                                    reportScheduleObject.reportName,
                                    fromDateTime.ToString(ci),
                                    toDateTime.ToString(ci),
                                    reportScheduleObject.fileName);
                            }

                            //Mail the report if Schedule has Mail To: value
                            if(reportScheduleObject.toAddresses != null ||
                                reportScheduleObject.ccAddresses != null)
                            {
                                // The mail is silently skipped unless both a sender and an SMTP
                                // server are set, even when recipients exist.
                                if(reportScheduleObject.fromAddress != "" &&
                                    reportScheduleObject.smtpServerName != "")
                                {
                                    reportSchedule.MailReport(reportScheduleObject.reportName,
                                        fromDateTime.ToString(ci),
                                        toDateTime.ToString(ci),
                                        reportScheduleObject.toAddresses,
                                        (reportScheduleObject.toAddresses == null)?0:reportScheduleObject.toAddresses.Length,
                                        reportScheduleObject.ccAddresses,
                                        (reportScheduleObject.ccAddresses == null)?0:reportScheduleObject.ccAddresses.Length,
                                        reportScheduleObject.fromAddress,
                                        reportScheduleObject.smtpServerName);
                                        
                                }
                            }
                            //Reschedule the Report schedule
                            Obrefen.UAT.ServerCore.CSchedulerConfig.RescheduleReport(ref reportScheduleObject);

                            updatedSchedulesList.Add(reportScheduleObject);
                        }
                        }
                        catch(System.Exception exc)
                        {
                            EventLog.WriteEntry(serviceName,
                                "OnSchedulerTimeElapsed: " + exc.Message,
                                System.Diagnostics.EventLogEntryType.Error);
                        }
                    }
                }

                // Only schedules that ran in this pass are written back. A schedule whose
                // processing throws is logged and not saved, so it runs again on the next tick.
                if(updatedSchedulesList.Count > 0)
                {
                    Obrefen.UAT.BusinessObjects.UATSchedule[]
                        schedulesArray = new Obrefen.UAT.BusinessObjects.UATSchedule[updatedSchedulesList.Count];

                    //Copy the values of the ArrayList containing the Updated Schedules to an UATSchedule Array
                    updatedSchedulesList.CopyTo(schedulesArray);

                    //Update the schedules list in the config file
                    scheduledEvents.UpdateSchedules(schedulesArray);
                }

                //Signal the scheduler thread to restart the timer
                startTimerEvent.Set();
            }
            catch(Obrefen.UAT.BusinessObjects.UATException uatException)
            {
                // A StackFrame with no arguments reports this method, so the log entry names the
                // callback.
                System.Diagnostics.StackFrame sFrame = new System.Diagnostics.StackFrame();

                EventLog.WriteEntry(serviceName, 
                    sFrame.GetMethod().Name + ": " + uatException.SystemMessage,
                    System.Diagnostics.EventLogEntryType.Error, (int)uatException.ErrorCode);
                //Signal the scheduler thread to restart the timer
                startTimerEvent.Set();
            }
            catch(System.Exception exc)
            {
                System.Diagnostics.StackFrame sFrame = new System.Diagnostics.StackFrame();

                EventLog.WriteEntry(serviceName, 
                    sFrame.GetMethod().Name + ": " + exc.Message,
                    System.Diagnostics.EventLogEntryType.Error);
                //Signal the scheduler thread to restart the timer
                startTimerEvent.Set();
            }
        }
    }
}
