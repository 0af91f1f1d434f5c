using System;
using System.Collections;

namespace Obrefen.UAT.Scheduler
{
    //Serves as the Datasource for the Schedules it maintains a list of all
    //the schedules in the system
    internal class CScheduledEvents
    {
        /// <summary>
        /// Holds the schedules in the order produced by Sort, which depends on how UATSchedule
        /// compares its instances.
        /// </summary>
        private ArrayList scheduledEventsList = new ArrayList();

        public CScheduledEvents()
        {
        }

        /// <summary>
        /// Repeated calls append rather than replace, so each CScheduledEvents instance should be
        /// loaded only once.
        /// </summary>
        public void LoadScheduledEvents()
        {
            Obrefen.UAT.ServerCore.CScheduleConfigFile 
                schedulesFile;

            try
            {
                //Get all the schedules stored in the file and load to the Arraylist
                schedulesFile = Obrefen.UAT.ServerCore.CScheduleConfigFile.DeSerializeScheduleConfigFile();

                // The single discovery schedule is added unconditionally; a null one would make
                // Sort or the caller's type checks fail.
                scheduledEventsList.Add(schedulesFile.discoverySchedule);

                foreach(Obrefen.UAT.BusinessObjects.ReportSchedule reportSchedule in schedulesFile.ReportSchedules)
                {
                    scheduledEventsList.Add(reportSchedule);
                }

                foreach(Obrefen.UAT.BusinessObjects.JobDataDownloadSchedule jobDataDownload in schedulesFile.JobDownloadSchedules)
                {
                    scheduledEventsList.Add(jobDataDownload);
                }

                // Sort uses the schedules' own comparison; a schedule type that is not comparable
                // throws here, and the error is reported as a schedules-file read error.
                scheduledEventsList.Sort();
            }
            catch(Obrefen.UAT.BusinessObjects.UATException uatException)
            {
                // Already a UATException, so it is passed on so that its error code is kept; only
                // other exceptions are wrapped.
                throw uatException;
            }
            catch(Exception exc)
            {
                Obrefen.UAT.BusinessObjects.UATException newExc =
                    new Obrefen.UAT.BusinessObjects.UATException(
                            Obrefen.UAT.BusinessObjects.enErrorCodes.UATERR_READ_SCHEDULES_FILE, 
                            exc.Message);

                throw newExc;
            }

        }
        //Get the Item in the iterator and return the UATSchedule object
        //If no more is to be returned the function return null indicating its the end of the list
        public Obrefen.UAT.BusinessObjects.UATSchedule GetNextSchedule(ref IEnumerator itr)
        {
            // A null iterator starts a new pass over the list; the caller keeps the iterator
            // between calls.
            try
            {
                if(itr == null)
                {
                    itr = scheduledEventsList.GetEnumerator();
                }

                // If the list changes during a pass, MoveNext throws, and that failure surfaces as
                // a read-schedules error.
                if(itr.MoveNext())
                    return ((Obrefen.UAT.BusinessObjects.UATSchedule)(itr.Current));
                else
                    return null;
            }
            catch(Exception)
            {
                Obrefen.UAT.BusinessObjects.UATException exc =
                    new Obrefen.UAT.BusinessObjects.UATException(
                    Obrefen.UAT.BusinessObjects.enErrorCodes.UATERR_READ_SCHEDULES_FILE, "");

                throw exc;
            }
        }

        //Updates the Schedulers in the file with the new modified values
        public void UpdateSchedules(Obrefen.UAT.BusinessObjects.UATSchedule[] schedules)
        {
            try
            {
                Obrefen.UAT.ServerCore.CSchedulerConfig schedulerConfig = new Obrefen.UAT.ServerCore.CSchedulerConfig();

                schedulerConfig.UpdateSchedules(schedules);
            }
            catch(Obrefen.UAT.BusinessObjects.UATException uatException)
            {
                throw uatException;
            }
            catch(Exception)
            {
                // Any non-UAT failure during the save is reported with the read-schedules code and
                // an empty message.
                Obrefen.UAT.BusinessObjects.UATException exc = 
                    new Obrefen.UAT.BusinessObjects.UATException(
                        Obrefen.UAT.BusinessObjects.enErrorCodes.UATERR_READ_SCHEDULES_FILE, "");

                throw exc;
            }
        }

        
    }
}
