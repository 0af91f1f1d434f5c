using Obrefen.UAT.ServerCore;
using System.Diagnostics;

namespace Obrefen.UAT.UATMigration
{
    /// <summary>
    /// Each method creates a new ServerCore settings object and keeps no state between calls. Any
    /// exception becomes a false return, so none reaches the caller.
    /// </summary>
    public class UATConfig : IUATConfig
    {
        public UATConfig()
        {
        }

        /// <summary>
        /// Gets the list of printer models supported currently
        /// </summary>
        /// <param name="printerModels">Printer models</param>
        /// <param name="size">Number of elements in the printer models array</param>
        /// <returns>true- if successfull; false- if failed</returns>
        public bool GetSupportedPrinterModels(out string[] printerModels, out int size)
        {
            // Out parameters must be assigned before the try. On failure the caller normally gets
            // null and 0.
            printerModels = null;
            size = 0;

            try
            {
                IUATDiscoverySettings UATDS = new CUATDiscoverySettings();

                UATDS.GetSupportedPrinterModels(out printerModels, out size);
            }
            catch
            {
                // This bare catch takes every exception, including non-CLS ones. Callers learn
                // only that the call failed, not why.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the list of printer models on which discovery is done and on which UAT will be run
        /// </summary>
        /// <param name="printerModels">Printer models</param>
        /// <param name="size">Number of elements in the printer models array</param>
        /// <returns>true- if successfull; false- if failed</returns>
        public bool GetPrinterModelsToDiscover(out string[] printerModels, out int size)
        {

            printerModels = null;
            size = 0;

            try
            {
                IUATDiscoverySettings UATDS = new CUATDiscoverySettings();

                UATDS.GetPrinterModelsToDiscover(out printerModels, out size);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the list of printer models on which discovery is done and on which UAT will be run
        /// </summary>
        /// <param name="printerModels">Printer models' id</param>
        /// <param name="size">Number of elements in the printer models' id array</param>
        /// <returns>true- if successfull; false- if failed</returns>
        public bool SetPrinterModelsToDiscover(string[] printerModels, int size)
        {
            try
            {
                IUATDiscoverySettings UATDS = new CUATDiscoverySettings();

                // Both arguments are passed on unchanged. Nothing here checks that size matches
                // printerModels.Length, or that printerModels is not null.
                UATDS.SetPrinterModelsToDiscover(printerModels, size);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Disables download schedule.
        /// </summary>
        /// <returns>true- if successfull; false- if failed</returns>
        public bool DisableDownloadSchedule()
        {
            try
            {
                // The log entry is written inside the try, before the settings object is created.
                // If writing to the event log throws, the method returns false and the schedule
                // stays as it was.
                EventLog.WriteEntry("UAT", "disable download calling");
                IUsageDataDownloadSettings UDDS = new CUsageDataDownloadSettings();

                UDDS.DisableDownloadSchedule();
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
