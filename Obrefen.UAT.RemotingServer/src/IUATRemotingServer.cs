/*
 * Declares the contract a remoting host exposes to clients for printer discovery, printer and user
 * groups, templates, reports, usage and cost data, SNMP settings, layouts, backup and restore, and
 * job data downloads. Every operation returns an int status code, and its data comes back through
 * out parameters. Arrays are paired with a separate size or count argument. Many lists and
 * structured values travel as single strings whose format is set by the implementation.
 */
using System;
using System.Collections;



namespace Obrefen.UAT.RemotingServer

{
    /// <summary>
    /// Deriving from MarshalByRefObject makes a client in another application domain hold a proxy,
    /// so each call runs in the server's domain and only the arguments and out values cross the
    /// boundary. Because the class is abstract with no members implemented, every behaviour comes
    /// from a concrete subclass.
    /// </summary>
    public abstract class IUATRemotingServer : MarshalByRefObject
    {
        /// <summary>
        /// Returns only a status code; discovery results are read back through the separate status
        /// and model queries that follow.
        /// </summary>
        public abstract int StartDiscovery();
        public abstract int GetDiscoveryStatus(out int discoveryStatus);
        /// <summary>
        /// The count comes back separately from the array, so callers should use the returned size
        /// rather than assume it matches the array length.
        /// </summary>
        public abstract int GetDiscoveredNewPrinterModels(out string[] printerModelNames, out int size);
        public abstract int UpdateNewPrinterModels(string[] printerModelNames, int size);
        /// <summary>
        /// Several addresses are taken at once and all are placed under the one group name given.
        /// </summary>
        public abstract int AddPrinterByIP(string[] printerIPs, string groupName);
        /// <summary>
        /// The scope is returned as a subnet list plus the dType flag, which the matching setter
        /// accepts in the same shape.
        /// </summary>
        public abstract int GetDiscoveryScope(out string[] subNetAddresses, out int size, out bool dType);
        public abstract int SetDiscoveryScope(string[] subNetAddresses, int size, bool dType);
        public abstract int GetPrinterModelsToDiscover(out string[] printerModelNames, out int size);
        public abstract int SetPrinterModelsToDiscover(string[] printerModelNames, int size);
        public abstract int GetSupportedPrinterModels(out string[] printerModelNames, out int size);
        public abstract int GetDiscoverySchedule(out string discoverySchedule);
        public abstract int SetDiscoverySchedule(string discoverySchedule);
        public abstract int AddSupportedPrinterModels(string[] printerModelNames, int size);
        /// <summary>
        /// Derives a broadcast address from a single IP address passed as text; the result is also
        /// text.
        /// </summary>
        public abstract int GetBroadcastAddress(string ipAddress, out string bcastAddress);

        //Printer group Service
        public abstract int AddPrinterGroup(string groupName);
        /// <summary>
        /// Several printers are passed in one string rather than an array, so the separator rules
        /// belong to the implementation.
        /// </summary>
        public abstract int AddPrintersToGroup(string printers, string groupName);
        public abstract int AddPrinterToGroups(string printerMacAddress, string groups);
        /// <summary>
        /// The extra isManualImport flag lets the implementation treat manually imported printers
        /// differently on removal.
        /// </summary>
        public abstract int RemovePrinterFromGroup(string printerMacAddress, string groupName, bool isManualImport);
        public abstract int RemovePrinterGroup(string groupName);
        public abstract int RenamePrinterGroup(string oldGroupName, string newGroupName);
        public abstract int MovePrinter(string printerMacAddress, string srcGroup, string dstGroup);
        /// <summary>
        /// All groups come back in one string, while the next method returns a single group by
        /// name.
        /// </summary>
        public abstract int GetPrinterGroups(out string printerGroups);
        public abstract int GetPrinterGroup(string printerGroupName, out string printerGroup);

        //User group Service
        public abstract int AddUserGroup(string groupName);
        /// <summary>
        /// As with printer groups, users are passed as one string rather than an array.
        /// </summary>
        public abstract int AddUsersToGroup(string users, string groupName);
        public abstract int AddUserToGroups(string userName, string groups);
        public abstract int RemoveUserFromGroup(string userName, string groupName);
        public abstract int RemoveUserGroup(string groupName);
        public abstract int RenameUserGroup(string oldGroupName, string newGroupName);
        public abstract int MoveUser(string userName, string srcGroup, string dstGroup);
        public abstract int GetUserGroups(out string userGroups);

        //Template Service
        public abstract int GetAllTemplateNames(bool bIsDefaultTemplate, out string templateNames);
        public abstract int GetAxisData(out string axisData);
        public abstract int SaveCustomTemplate(string templateName, string template);
        public abstract int GetTemplate(string templateName, bool IsdefaultTemplate, out string template);
        public abstract int DeleteCustomTemplate(string templateName);

        //Report Service 
        public abstract int GetAllReportNames(out string reportNames);
        public abstract int SaveReport(string report);
        public abstract int GetReport(string reportName, out string report);
        public abstract int DeleteReport(string reportName);
        /// <summary>
        /// Dates are passed as strings and the language code comes first; one call yields the
        /// report text, a numeric type, two file names and a call context name.
        /// </summary>
        public abstract int GetGeneratedReport(string lngCode, bool isScheduledReport, string reportName, string startDate, string endDate, 
            out string report, out int reportType, out string xmlReportFileName, out string chartFileName, out string callContextName);
        public abstract int GetAllScheduledReportNames(out string[] reportScheduleNames, out int reportScheduleNamesCount);
        /// <summary>
        /// File types are returned as ints with a separate count, unlike the string arrays
        /// elsewhere.
        /// </summary>
        public abstract int GetAllSupportedFileTypes(out int[] fileTypes, out int fileTypesCount);
        public abstract int SaveReportSchedule(string reportSchedule);
        public abstract int GetReportSchedule(string reportScheduleName, out string reportSchedule);
        public abstract int DeleteReportSchedule(string reportScheduleName);
        public abstract int GetAllSavedFileNames(out string[] savedFileNames, out int savedFileNamesCount);

        //Operating system
        public abstract int GetOS(out int os);

        //HealthCheck
        public abstract int StartJobDataDownload(string printerMacOrGroupName);

        /// <summary>
        /// Despite its name this takes the flag as input and returns only a status, so it tells the
        /// server that cancel was pressed rather than asking.
        /// </summary>
        public abstract int IsCancelClicked(bool isCancelClicked);

        /// <summary>
        /// Status is queried for one printer by MAC address, though the download above accepts a
        /// MAC or a group name.
        /// </summary>
        public abstract int GetJobDataDownloadStatus(string printerMacAddress, out int downloadStatus);

        //Usage Service
        public abstract int GetUserUsageData(string userName, string uiLayoutName, 
                                            out string usageData, out string usageSummary);
        /// <summary>
        /// Takes a layout name so the usage data and summary are shaped for that layout.
        /// </summary>
        public abstract int GetPrinterUsageData(string printerMacAddress, string uiLayoutName, 
                                            out string usageData, out string usageSummary);
        //Get aggregated usage data for user groups
        public abstract int GetUserGroupUsageData(string userGroupName, string uiLayoutName, 
            bool bAllCustomGroups, out string usageData, out string usageSummary);
        
        //Get aggregated usage data for printer groups
        public abstract int GetPrinterGroupUsageData(string printerGroupName, string uiLayoutName, bool bAllCustomGroups,
            string typeofnode, out string usageData, out string usageSummary);

        /// <summary>
        /// One method both enables and disables, chosen by bEnable.
        /// </summary>
        public abstract int EnablePrinter(string printerMacAddress, bool bEnable);

        //SNMP Configuration Service
        public abstract int GetSNMPCommunityName(out string communityName, out string CSVFilePath, out bool IsCSVEnabled);
        /// <summary>
        /// The community name, CSV path and CSV switch are set together, mirroring the getter
        /// above.
        /// </summary>
        public abstract int SetSNMPCommunityName(string communityName, string CSVFilePath, bool IsCSVEnabled);

        //Job data download schedule
        public abstract int GetJobDataDownloadSchedule(string printerGroupName, 
                                                out string downloadSchedule);

        /// <summary>
        /// Schedules are stored per printer group as a string.
        /// </summary>
        public abstract int SetJobDataDownloadSchedule(string printerGroupName, 
                                                string downloadSchedule);

        //Layout Service
        public abstract int GetAllLayoutNames(string lngCode, out string[] layoutNames, 
                                                            out int size);
        /// <summary>
        /// Layouts are keyed by both language code and name, so the same name can exist once per
        /// language.
        /// </summary>
        public abstract int GetLayout(string lngCode, string layoutName, 
                                                out string layout);
        public abstract int SaveLayout(string lngCode, string layoutName, 
                                                string layout);
        public abstract int DeleteLayout(string lngCode, string layoutName);

        //Cost 
        public abstract int GetCurrentCost(string lngCode, string printerModel, out string currentCost);
        /// <summary>
        /// An overload taking an untyped ArrayList; a null literal as the second argument matches
        /// both overloads and will not compile without a cast.
        /// </summary>
        public abstract int GetCurrentCost(string lngCode, ArrayList printerModels, out string currentCost);
        public abstract int UpdateNewCost(string lngCode, string newCost);
      
        //Update consumable capacity values
        public abstract int UpdateConsumableCapacity(string lngCode, string capacityConsts);

        //Consumable cost URL
        public abstract int GetConsumableCostURL(string printerModel, out string url);

        //NonSupplies Cost
        public abstract int GetNonSuppliesCost(string printerMacAddress, out string nonSuppliesCost);

        /// <summary>
        /// Takes no printer key, unlike the getter, so the target must be inside the string.
        /// </summary>
        public abstract int UpdateNonSuppliesCost(string nonSuppliesCost);

        /// <summary>
        /// Records arrive as a single string.
        /// </summary>
        public abstract int ImportUsageData(string usageRecords);

        // Backup and Restore
        public abstract int GetBackupFileList(out string[] fileNames, out string[] fileAttribute);
        /// <summary>
        /// Backup and restore both work by file name; the list call above returns names and
        /// attributes in parallel arrays.
        /// </summary>
        public abstract int BackupData(string fileName);
        public abstract int RestoreData(string fileName);

        // JAR Import
        public abstract int ImportJAR(string macAddress, string printerName,
            string printerIPAddress, string xmlPath);

        /// <summary>
        /// The printer collection and dates are strings; selectAllRecs is a separate switch
        /// alongside the date range.
        /// </summary>
        public abstract int DeleteUsageData(string strprinterCollection,
            string strstartDate, string strendDate, bool selectAllRecs);

        /// <summary>
        /// Returns the currency symbol and code as two values.
        /// </summary>
        public abstract int GetServerCurrency(out string symbol, out string code);
        /// <summary>
        /// Prints a named report over a date range given as strings.
        /// </summary>
        public abstract int PrintReport(string reportName, string startDate, string endDate);
        /// <summary>
        /// The version is reported as a string.
        /// </summary>
        public abstract int GetServerVersion(out string version);
    }
}
