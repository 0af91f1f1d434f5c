/*
 * Runs a report-schedule wizard whose state lives in static fields, so every controller instance
 * works on one shared schedule and its selections. It reaches a remote UAT server through a .NET
 * Remoting proxy. The constructor resets the shared state only when no schedule is in progress,
 * then gets a fresh proxy. The server-calling methods fill the static arrays and report failures
 * as error codes. GetScheduledReport loads a schedule by the name already set on reportSchedule
 * and derives the wizard's save, mail, print and day selections from it. SaveScheduledReport sends
 * the schedule back, and CleanUp clears everything so the next constructor starts a new session.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.RemotingServer;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
    /// Controller for UI Process Application Block using workflow controller
	/// </summary>
    public class CReportScheduleController : ControllerBase
    {
        #region VARIABLES
        //--- next, back or previous
        public const string NAVIGATE_NEXT    = "next";
        public const string NAVIGATE_BACK    = "previous";
        /// <summary>
        /// These values are written to State.NavigateValue just before Navigate(), which uses them
        /// to choose the step to show, so they must match the navigation values the workflow is set
        /// up with.
        /// </summary>
        public const string NAVIGATE_1AFTER_NEXT = "next1";
        public const string NAVIGATE_1BEFORE_BACK = "previous1";

        /// <summary>
        /// Remoting proxy to the server, replaced by each constructor call. When the URL is null or
        /// empty it keeps whatever value it already had. Every server method checks it for null
        /// before use.
        /// </summary>
        public static IUATRemotingServer  remSvrObj = null;
        /// <summary>
        /// Besides holding the schedule being built or edited, a null value marks that no wizard
        /// session is active: the constructor resets the other fields only then, and CleanUp sets
        /// it back to null.
        /// </summary>
        public static ReportSchedule reportSchedule = null;
        public static string[] reportNames = null;
        public static string [] scheduledReportNames = null;
        /// <summary>
        /// These three flags are derived from a loaded schedule by UpdateReportSchedule and start
        /// false for a new schedule.
        /// </summary>
        public static bool isSaveSelected = false;
        public static bool isMailSelected = false;
        public static bool isPrintSelected = false;
        /// <summary>
        /// Holds a DayOfWeek name such as "Monday", not the enum value.
        /// </summary>
        public static string selectedDayOfWeek = System.DayOfWeek.Monday.ToString();
        /// <summary>
        /// Day of month or quarter as text, "1" by default; UpdateReportSchedule sets it only for
        /// monthly or quarterly schedules.
        /// </summary>
        public static string selectedDay = (1).ToString();
        public static string [] savedFileNames = null;
        /// <summary>
        /// Raw integers from the server that UpdateReportSchedule casts to
        /// enSupportedReportFileTypes.
        /// </summary>
        public static int [] supportedFileTypes = null;
        public static enSupportedReportFileTypes selectedFileType = enSupportedReportFileTypes.CSV;
        /// <summary>
        /// The name of the schedule loaded on the Edit page, or null when creating: the options page
        /// renames the schedule after its timing, and the save replaces the schedule of this name.
        /// </summary>
        public static string editedScheduleName = null;
        #endregion VARIABLES

        #region CONTRUCTORS
        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="controllerState"></param>
        public CReportScheduleController(State controllerState) : base(controllerState)
        {
            // Wizard pages may each build a controller, so the reset happens only when no session
            // exists, and state entered on earlier pages survives.
            if ( reportSchedule == null ) {
                reportSchedule = new ReportSchedule();
                reportNames = null;
                scheduledReportNames = null;
                isSaveSelected = false;
                isMailSelected = false;
                isPrintSelected = false;
                selectedDayOfWeek = System.DayOfWeek.Monday.ToString();
                selectedDay = (1).ToString();
                savedFileNames = null;
                supportedFileTypes = null;
                selectedFileType = enSupportedReportFileTypes.CSV;
                editedScheduleName = null;
            }

            //--- get URL
            string URL = CUATClientController.GetUATServerURL();
            if ( URL != null && URL != "" ) {
                // Activator.GetObject normally builds a proxy without contacting the server, so an
                // unreachable server usually shows up on the first remote call, which is why each
                // method below catches exceptions from its call.
                try {
                    //--- get an instance
                    remSvrObj = (IUATRemotingServer) Activator.GetObject( typeof(IUATRemotingServer), URL );
                } catch {
                   CUATClientController.DisplayError ( (int)enErrorCodes.SERVER_NOT_AVAILABLE ); 
                }
            }
        }
        #endregion CONSTRUCTORS

        #region METHODS
		/// <summary>
		/// NextStep
		/// </summary>
        public void ShowNextStep()
        {
            //--- switch the state to Next
            State.NavigateValue = NAVIGATE_NEXT;

            //--- navigate
            Navigate();
        }

		/// <summary>
		/// ShowPreviousStep
		/// </summary>
        public void ShowPreviousStep()
        {
            //--- switch the state to Previous
            State.NavigateValue = NAVIGATE_BACK;

            //--- navigate
            Navigate();
        }

		/// <summary>
		/// Show1AfterNextStep
		/// </summary>
        public void Show1AfterNextStep()
        {
            //--- switch the state to one after Next
            State.NavigateValue = NAVIGATE_1AFTER_NEXT;

            //--- navigate
            Navigate();
        }

		/// <summary>
		/// Show1BeforePreviousStep
		/// </summary>
        public void Show1BeforePreviousStep()
        {
            //--- switch the state to one before Previous
            State.NavigateValue = NAVIGATE_1BEFORE_BACK;

            //--- navigate
            Navigate();
        }

        /// <summary>
        /// Clears the shared fields and the main form's wizard reference. Setting reportSchedule to
        /// null makes the next constructor treat its call as a new session.
        /// </summary>
        public void CleanUp()
        {
            reportNames = null;
            scheduledReportNames = null;
            isSaveSelected = false;
            isMailSelected = false;
            isPrintSelected = false;
            selectedDayOfWeek = System.DayOfWeek.Monday.ToString();
            selectedDay = (1).ToString();
            savedFileNames = null;
            supportedFileTypes = null;
            selectedFileType = enSupportedReportFileTypes.CSV;
            editedScheduleName = null;
            reportSchedule = null;

            CUATMainForm.currReportWizardForm = null;
        }

        /// <summary>
        /// The server returns the names as one serialized string, which
        /// CTemplateController.DeSerialize turns into reportNames. If the string is null or fails
        /// to deserialize, reportNames keeps its previous value.
        /// </summary>
        public enErrorCodes GetAllReportNames()
        {
            if ( remSvrObj == null ) {
                return enErrorCodes.SERVER_NOT_AVAILABLE;
            }

            string objs = null;
            enErrorCodes errorCode = enErrorCodes.NONE;

            //--- call the remote server component to get the report names           
            try {
                errorCode = (enErrorCodes) remSvrObj.GetAllReportNames( out objs );
            }
            catch {
                return enErrorCodes.SERVER_NOT_AVAILABLE; 
            }

            if ( objs != null ) {
                try {
                    reportNames = CTemplateController.DeSerialize( objs );
                } catch {
                    // A bad payload is reported as INVALID_CLI only when the server claimed
                    // success; otherwise the server's own error code is returned.
                    if ( errorCode == enErrorCodes.NONE ) {
                        return enErrorCodes.INVALID_CLI; 
                    }
                }
            }

            //--- that is ok
            return errorCode;
        }

        /// <summary>
        /// os is set to 0 first, so it is 0 whenever the proxy is missing.
        /// </summary>
        public enErrorCodes GetOS( out int os )
        {
            os = 0;
            if ( remSvrObj == null ) {
                return enErrorCodes.SERVER_NOT_AVAILABLE;
            }

            enErrorCodes errorCode = enErrorCodes.NONE;

            //--- call the remote server component to get the OS           
            try {
                errorCode = (enErrorCodes) remSvrObj.GetOS( out os );
            }
            catch {
                return enErrorCodes.SERVER_NOT_AVAILABLE; 
            }

            //--- that is ok
            return errorCode;
        }

        public enErrorCodes GetAllScheduledReportNames()
        {
            if ( remSvrObj == null ) {
                return enErrorCodes.SERVER_NOT_AVAILABLE;
            }

            int errorCodeExtra = 0;
            enErrorCodes errorCode = enErrorCodes.NONE;

            //--- call the remote server component to get the scheduled report names           
            try {
                // The names go straight into the shared field through the out argument; the extra
                // error code is read and then ignored.
                errorCode = (enErrorCodes) remSvrObj.GetAllScheduledReportNames( out scheduledReportNames, out errorCodeExtra );
            }
            catch {
                return enErrorCodes.SERVER_NOT_AVAILABLE; 
            }

            //--- that is ok
            return errorCode;
        }

        /// <summary>
        /// Needs reportSchedule.reportScheduleName to be set first. On success reportSchedule is
        /// replaced by the server's copy, the wizard selections are derived from it, and its name
        /// is recorded for rename detection on save.
        /// </summary>
        public enErrorCodes GetScheduledReport()
        {
            if ( remSvrObj == null ) {
                return enErrorCodes.SERVER_NOT_AVAILABLE;
            }
            // The schedule name must be set on the shared schedule before calling; a missing
            // schedule is reported as an invalid schedule.
            if ( reportSchedule == null || reportSchedule.reportScheduleName == null || reportSchedule.reportScheduleName == "" ) {
                return enErrorCodes.INVALID_SCHEDULE;
            }

            string objs =null;

            enErrorCodes errorCode = enErrorCodes.NONE;
       
            //--- get report schedule from the server           
            try {
                errorCode = (enErrorCodes) remSvrObj.GetReportSchedule( reportSchedule.reportScheduleName, out objs );
                // A server error is returned as it is, and the current schedule is left in place.
                if ( errorCode != enErrorCodes.NONE ) {
                    return errorCode; 
                }
            }
            catch {
                return enErrorCodes.SERVER_NOT_AVAILABLE; 
            }

            //--- get the structure
            if ( objs != null ) {
                try {
                    reportSchedule = ReportSchedule.DeSerializeReportSchedule( objs );
                    // At this point the shared schedule has already been overwritten, so a null
                    // result leaves reportSchedule null and the next constructor starts a new
                    // session.
                    if ( reportSchedule == null ) {
                        return enErrorCodes.INVALID_SCHEDULE;
                    }
                    if ( UpdateReportSchedule() == false ) {
                        return enErrorCodes.INVALID_SCHEDULE;
                    }
                    // Recorded only after a full successful load, so SaveScheduledReport can tell
                    // that the schedule was renamed.
                    editedScheduleName = reportSchedule.reportScheduleName;
                    return enErrorCodes.NONE;   
                } catch {
                   return enErrorCodes.INVALID_SCHEDULE;
                }
            }

            // A success code with no payload still counts as an invalid schedule.
            return enErrorCodes.INVALID_SCHEDULE;   
        }

        public enErrorCodes GetAllSavedFileNames()
        {
            if ( remSvrObj == null ) {
                return enErrorCodes.SERVER_NOT_AVAILABLE;
            }

            int errorCodeExtra = 0;
            enErrorCodes errorCode = enErrorCodes.NONE;

            //--- call the remote server component to get the saved file names           
            try {
                // Fills savedFileNames through the out argument; the extra error code is
                // discarded.
                errorCode = (enErrorCodes) remSvrObj.GetAllSavedFileNames( out savedFileNames, out errorCodeExtra );
            }
            catch {
                return enErrorCodes.SERVER_NOT_AVAILABLE; 
            }

            //--- that is ok
            return errorCode;
        }

        public enErrorCodes GetAllSupportedFileTypes()
        {
            if ( remSvrObj == null ) {
                return enErrorCodes.SERVER_NOT_AVAILABLE;
            }

            int errorCodeExtra = 0;
            enErrorCodes errorCode = enErrorCodes.NONE;

            //--- call the remote server component to get the supported file types           
            try {
                // UpdateReportSchedule calls this to match a file extension, so loading a schedule
                // can make a second server call.
                errorCode = (enErrorCodes) remSvrObj.GetAllSupportedFileTypes( out supportedFileTypes, out errorCodeExtra );
            }
            catch {
                return enErrorCodes.SERVER_NOT_AVAILABLE; 
            }

            //--- that is ok
            return errorCode;
        }

        /// <summary>
        /// Serializes the shared schedule and sends it to the server. A serialization failure is a
        /// client-side INVALID_CLI, and an exception from either remote call becomes
        /// SERVER_NOT_AVAILABLE through the outer catch.
        /// </summary>
        public enErrorCodes SaveScheduledReport()
        {
            if ( remSvrObj == null ) {
                return enErrorCodes.SERVER_NOT_AVAILABLE;
            }

            if ( reportSchedule == null ) {
                return enErrorCodes.INVALID_SCHEDULE;
            }

            enErrorCodes errorCode = enErrorCodes.NONE;
            try {
                //--- serialize..
                string objs=null;
                try {
                    objs = ReportSchedule.SerializeReportSchedule( reportSchedule );
                    if ( objs == null ) {
                        return enErrorCodes.INVALID_CLI;
                    }
                } catch {
                    return enErrorCodes.INVALID_CLI;
                }

                //--- go...
                errorCode = (enErrorCodes) remSvrObj.SaveReportSchedule( objs ); 

                //--- done
                if ( errorCode != enErrorCodes.NONE ) {
                    return errorCode;
                }
                //--- an edit that renamed the schedule replaces the one it was loaded from
                if ( editedScheduleName != null && editedScheduleName != reportSchedule.reportScheduleName ) {
                    return (enErrorCodes) remSvrObj.DeleteReportSchedule( editedScheduleName );
                }
                return enErrorCodes.NONE ;
            }
            catch {
                return enErrorCodes.SERVER_NOT_AVAILABLE; 
            }
        }

        /// <summary>
        /// Sends the given name to the server without checking it; server errors are returned
        /// unchanged.
        /// </summary>
        public enErrorCodes DeleteScheduledReport( string scheduleReportName )
        {
            if ( remSvrObj == null ) {
                return enErrorCodes.SERVER_NOT_AVAILABLE;
            }

            enErrorCodes errorCode = enErrorCodes.NONE;
            try {
                //--- go...
                errorCode = (enErrorCodes) remSvrObj.DeleteReportSchedule( scheduleReportName ); 
            }
            catch {
                return enErrorCodes.SERVER_NOT_AVAILABLE; 
            }

            //--- done, return error
            return errorCode;
        }

        /// <summary>
        /// Returns false only when there is no schedule, or when a file extension is present but
        /// the supported types cannot be fetched. Fields for features the schedule does not use
        /// keep their previous values.
        /// </summary>
        private bool UpdateReportSchedule()
        {
            if ( reportSchedule != null ) {
                //--- save file?
                if ( reportSchedule.fileName != null && reportSchedule.fileName != "" ) {
                    isSaveSelected = true;
                    selectedFileType = enSupportedReportFileTypes.CSV;
                    // Example: "sales.PDF" gives index 5 and extension "PDF", which is compared
                    // case-insensitively with the enum names. "report." gives an empty extension,
                    // and a name with no dot skips the lookup, so both keep CSV without a server
                    // call.
                    string sep = ".";
                    int index = reportSchedule.fileName.LastIndexOf(sep);
                    if ( index != -1 ) {
                        string fileExt = reportSchedule.fileName.Substring(index+1);
                        if ( fileExt != null && fileExt != "" ) {
                            //--- get supported file types..
                            if ( GetAllSupportedFileTypes() != enErrorCodes.NONE || supportedFileTypes == null ) {
                                return false;
                            }

                            //--- look for designated type..
                            foreach(int element in supportedFileTypes)
                            {
                                enSupportedReportFileTypes item = (enSupportedReportFileTypes) element;
                                if ( string.Compare( item.ToString(), fileExt, true ) == 0 ) {                                
                                    selectedFileType = item;
                                    break;
                                }
                            }
                        }
                    }
                }
                else {
                    isSaveSelected = false;
                    selectedFileType = enSupportedReportFileTypes.CSV;
                }

                //--- mail..
                if ( reportSchedule.toAddresses == null && reportSchedule.ccAddresses == null ) {
                    isMailSelected = false;
                }
                else {
                    isMailSelected = true;
                }

                //--- print..
                if ( reportSchedule.printer == null || reportSchedule.printer == "" ) {
                    isPrintSelected = false;
                }
                else {
                    isPrintSelected = true;
                }

                //--- schedule..
                if ( reportSchedule.scheduleOption.weeklyEnable || reportSchedule.scheduleOption.fortnightlyEnable ) {
                    if ( reportSchedule.scheduleOption.weekly.Sun 
                        || reportSchedule.scheduleOption.fortnightly.Sun ) {
                        selectedDayOfWeek = System.DayOfWeek.Sunday.ToString();
                    }
                    else if ( reportSchedule.scheduleOption.weekly.Tue 
                        || reportSchedule.scheduleOption.fortnightly.Tue ) {
                        selectedDayOfWeek = System.DayOfWeek.Tuesday.ToString();
                    }
                    else if ( reportSchedule.scheduleOption.weekly.Wed 
                        || reportSchedule.scheduleOption.fortnightly.Wed ) {
                        selectedDayOfWeek = System.DayOfWeek.Wednesday.ToString();
                    }
                    else if ( reportSchedule.scheduleOption.weekly.Thu 
                        || reportSchedule.scheduleOption.fortnightly.Thu ) {
                        selectedDayOfWeek = System.DayOfWeek.Thursday.ToString();
                    }
                    else if ( reportSchedule.scheduleOption.weekly.Fri 
                        || reportSchedule.scheduleOption.fortnightly.Fri ) {
                        selectedDayOfWeek = System.DayOfWeek.Friday.ToString();
                    }
                    else if ( reportSchedule.scheduleOption.weekly.Sat 
                        || reportSchedule.scheduleOption.fortnightly.Sat ) {
                        selectedDayOfWeek = System.DayOfWeek.Saturday.ToString();
                    }
                    else {
                        selectedDayOfWeek = System.DayOfWeek.Monday.ToString();
                    }
                }
                else if ( reportSchedule.scheduleOption.monthlyEnable ) {
                    // For example, a monthDay of 15 becomes "15".
                    selectedDay = reportSchedule.scheduleOption.monthDay.ToString();
                }
                else if ( reportSchedule.scheduleOption.quarterlyEnable ) {
                    selectedDay = reportSchedule.scheduleOption.quarterDay.ToString();
                }

                //--- done
                return true;
            }

            //--- done
            return false;
        }
        #endregion METHODS
    }
}
