namespace Obrefen.UAT.UATMigration
{
    /// <summary>
    /// Configuration contract for the discovery model lists and the download schedule. The member
    /// docs report failure through a false return. UATConfig never lets an exception escape, so
    /// callers must check every result. The get methods return the array and its element count
    /// separately.
    /// </summary>
    public interface IUATConfig
    {
        /// <summary>
        /// Gets the list of printer models on which discovery is done and on which UAT will be run
        /// </summary>
        /// <param name="printerModels">Printer models</param>
        /// <param name="size">Number of elements in the printer models array</param>
        /// <returns>true- if successfull; false- if failed</returns>
        bool GetPrinterModelsToDiscover(out string[] printerModels, out int size);

        /// <summary>
        /// Gets the list of printer models supported currently
        /// </summary>
        /// <param name="printerModels">Printer models</param>
        /// <param name="size">Number of elements in the printer models array</param>
        /// <returns>true- if successfull; false- if failed</returns>
        bool GetSupportedPrinterModels(out string[] printerModels, out int size);

        /// <summary>
        /// Sets the list of printer models on which discovery is done and on which UAT will be run
        /// </summary>
        /// <param name="printerModels">Printer models' id</param>
        /// <param name="size">Number of elements in the printer models' id array</param>
        /// <returns>true- if successfull; false- if failed</returns>
        bool SetPrinterModelsToDiscover(string[] printerModels, int size);

        /// <summary>
        /// Disables download schedule.
        /// </summary>
        /// <returns>true- if successfull; false- if failed</returns>
        bool DisableDownloadSchedule();
    }
}
