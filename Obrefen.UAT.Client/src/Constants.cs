namespace Obrefen.UAT.Client
{
    #region Enumerations

    /// <summary>
    /// This enum indicates the images being displayed in the image lists
    /// in associated with the varios control on the forms
    /// </summary>
    public enum IMAGE_INDEX
    {
        Printer = 0,
        User = 1,
        EnabledPrinter = 2,
        /// <summary>
        /// DisablePrinter shares index 0 with Printer, so both select the same image and compare
        /// equal; a switch cannot have separate cases for the two.
        /// </summary>
        DisablePrinter = 0
    };

    /// <summary>
    /// Enumeration to indicate the nodetype for the printer tree view
    /// node
    /// </summary>
    public enum PRINTER_TREE_NODE_TYPE
    {
        /// <summary>
        /// Nothing is 0, so it is the default value of an unassigned field of this type.
        /// </summary>
        Nothing,
        DefaultGroup,
        DefaultPrinter,
        CustomGroup,
        CustomPrinter,
        DefaultRoot,
        CustomRoot,
        ManualRoot,
        ManualGroup,
        ManualPrinter
    };

    /// <summary>
    /// Enumeration to indicate the nodetype for the user tree view
    /// node
    /// </summary>
    public enum USER_TREE_NODE_TYPE
    {
        Nothing,
        DefaultGroup,
        DefaultUser,
        CustomGroup,
        CustomUser,
        DefaultRoot,
        CustomRoot,
    };
    #endregion

    #region Constants

    /// <summary>
    ///  This enum leists the discovery status received from the server during
    ///  model discovery
    /// </summary>
    public enum DISCOVERY_STATUS
    {
        /// <summary>
        /// Values are implicit and follow declaration order from 0, so inserting or reordering
        /// members changes the number of every later member.
        /// </summary>
        DiscoveryProgress,
        NewPrintersFound,
        NewModelsFound,
        NoPrinterFound,
        DiscoveryFailure,
        DiscoveryComplete,
        ICFEnabled
    };


    /// <summary>
    ///  This enum leists the job data download status received from the server during
    ///  the new job data download
    /// </summary>
    public enum JOB_DATA_DOWNLOAD_STATUS
    {
        /// <summary>
        /// Numbered implicitly from 0 in declaration order, so new members belong at the end.
        /// </summary>
        JobDataDownloadProgress,
        JobDataDownloadFailure,
        JobDataDownloadComplete,
        JobDataDownloadDateMismatch,
        JobDataDownloadNoRecordsToUpdate,
        JobDataDownloadDisabled,
        jobDataDownloadCancelled
    };

    public enum enDateRangeSelection
    {
        /// <summary>
        /// NONE is the default value of an unassigned field of this type.
        /// </summary>
        NONE = 0,
        CURRENT_MONTH = 1,
        PREVIOUS_MONTH = 2,
        GIVEN_DATES = 3
    };
    #endregion

}
