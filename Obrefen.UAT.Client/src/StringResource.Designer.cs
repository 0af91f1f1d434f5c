namespace Obrefen.UAT.Client
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class StringResource
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringResource()
        {
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Obrefen.UAT.Client.StringResource", typeof(StringResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        internal static string ABOUT_UAT
        {
            get
            {
                return ResourceManager.GetString("ABOUT_UAT", resourceCulture);
            }
        }
        internal static string ADD_PRINTER_BY_IP
        {
            get
            {
                return ResourceManager.GetString("ADD_PRINTER_BY_IP", resourceCulture);
            }
        }
        internal static string ADD_PRINTER_LABEL
        {
            get
            {
                return ResourceManager.GetString("ADD_PRINTER_LABEL", resourceCulture);
            }
        }
        internal static string ADD_PRN_TO_GROUP_FAILED
        {
            get
            {
                return ResourceManager.GetString("ADD_PRN_TO_GROUP_FAILED", resourceCulture);
            }
        }
        internal static string ADD_SORT_COL_ERR_MESSAGE
        {
            get
            {
                return ResourceManager.GetString("ADD_SORT_COL_ERR_MESSAGE", resourceCulture);
            }
        }
        internal static string ADD_SORT_COL_ERR_MESSAGE_HEADER
        {
            get
            {
                return ResourceManager.GetString("ADD_SORT_COL_ERR_MESSAGE_HEADER", resourceCulture);
            }
        }
        internal static string ADD_TO_GROUP
        {
            get
            {
                return ResourceManager.GetString("ADD_TO_GROUP", resourceCulture);
            }
        }
        internal static string ADD_TO_GROUP_LABEL
        {
            get
            {
                return ResourceManager.GetString("ADD_TO_GROUP_LABEL", resourceCulture);
            }
        }
        internal static string ADD_TO_GROUP_STRING
        {
            get
            {
                return ResourceManager.GetString("ADD_TO_GROUP_STRING", resourceCulture);
            }
        }
        internal static string ADD_USER
        {
            get
            {
                return ResourceManager.GetString("ADD_USER", resourceCulture);
            }
        }
        internal static string ADD_USER_LABEL
        {
            get
            {
                return ResourceManager.GetString("ADD_USER_LABEL", resourceCulture);
            }
        }
        internal static string ADD_USR_TO_GROUP_FAILED
        {
            get
            {
                return ResourceManager.GetString("ADD_USR_TO_GROUP_FAILED", resourceCulture);
            }
        }
        internal static string ALL_MEDIA
        {
            get
            {
                return ResourceManager.GetString("ALL_MEDIA", resourceCulture);
            }
        }
        internal static string ALL_PROTOCOLS
        {
            get
            {
                return ResourceManager.GetString("ALL_PROTOCOLS", resourceCulture);
            }
        }
        internal static string AREA_CHART
        {
            get
            {
                return ResourceManager.GetString("AREA_CHART", resourceCulture);
            }
        }
        internal static string AREA_STACKED_CHART
        {
            get
            {
                return ResourceManager.GetString("AREA_STACKED_CHART", resourceCulture);
            }
        }
        internal static string AVERAGE_COST_PER_SHEET_PAPER
        {
            get
            {
                return ResourceManager.GetString("AVERAGE_COST_PER_SHEET_PAPER", resourceCulture);
            }
        }
        internal static string AVERAGE_COST_PER_SHEET_TRANSPARENCY
        {
            get
            {
                return ResourceManager.GetString("AVERAGE_COST_PER_SHEET_TRANSPARENCY", resourceCulture);
            }
        }
        internal static string AVERAGE_SHEETS
        {
            get
            {
                return ResourceManager.GetString("AVERAGE_SHEETS", resourceCulture);
            }
        }
        internal static string BACKUP_DB_FAILED
        {
            get
            {
                return ResourceManager.GetString("BACKUP_DB_FAILED", resourceCulture);
            }
        }
        internal static string BACKUP_DB_NOT_AVAILABLE
        {
            get
            {
                return ResourceManager.GetString("BACKUP_DB_NOT_AVAILABLE", resourceCulture);
            }
        }
        internal static string BACKUP_FILE_NOT_AVAILABLE
        {
            get
            {
                return ResourceManager.GetString("BACKUP_FILE_NOT_AVAILABLE", resourceCulture);
            }
        }
        internal static string BAR_CHART
        {
            get
            {
                return ResourceManager.GetString("BAR_CHART", resourceCulture);
            }
        }
        internal static string BAR_STACKED_CHART
        {
            get
            {
                return ResourceManager.GetString("BAR_STACKED_CHART", resourceCulture);
            }
        }
        internal static string C_BASE_MEDIA
        {
            get
            {
                return ResourceManager.GetString("C_BASE_MEDIA", resourceCulture);
            }
        }
        internal static string C_COST
        {
            get
            {
                return ResourceManager.GetString("C_COST", resourceCulture);
            }
        }
        internal static string C_FROM_DATE
        {
            get
            {
                return ResourceManager.GetString("C_FROM_DATE", resourceCulture);
            }
        }
        internal static string C_IS_CONSUMABLE_MEDIA
        {
            get
            {
                return ResourceManager.GetString("C_IS_CONSUMABLE_MEDIA", resourceCulture);
            }
        }
        internal static string C_NEW_COST
        {
            get
            {
                return ResourceManager.GetString("C_NEW_COST", resourceCulture);
            }
        }
        internal static string C_QUANTITY
        {
            get
            {
                return ResourceManager.GetString("C_QUANTITY", resourceCulture);
            }
        }
        internal static string C_SUPPLIES
        {
            get
            {
                return ResourceManager.GetString("C_SUPPLIES", resourceCulture);
            }
        }
        internal static string CANNOT_FIND_BCAST_ADDRESS
        {
            get
            {
                return ResourceManager.GetString("CANNOT_FIND_BCAST_ADDRESS", resourceCulture);
            }
        }
        internal static string CANNOT_MODIFY_DEFAULT_GROUP
        {
            get
            {
                return ResourceManager.GetString("CANNOT_MODIFY_DEFAULT_GROUP", resourceCulture);
            }
        }
        internal static string CANNOT_READ_DISCOVERY_SCHEDULE
        {
            get
            {
                return ResourceManager.GetString("CANNOT_READ_DISCOVERY_SCHEDULE", resourceCulture);
            }
        }
        internal static string CANNOT_READ_DOWNLOAD_SCHEDULE
        {
            get
            {
                return ResourceManager.GetString("CANNOT_READ_DOWNLOAD_SCHEDULE", resourceCulture);
            }
        }
        internal static string CANNOT_READ_REPORT_SCHEDULE
        {
            get
            {
                return ResourceManager.GetString("CANNOT_READ_REPORT_SCHEDULE", resourceCulture);
            }
        }
        internal static string CANNOT_RENAME_DEFAULT_GROUP
        {
            get
            {
                return ResourceManager.GetString("CANNOT_RENAME_DEFAULT_GROUP", resourceCulture);
            }
        }
        internal static string CANNOT_RENAME_GROUP_EXISTS
        {
            get
            {
                return ResourceManager.GetString("CANNOT_RENAME_GROUP_EXISTS", resourceCulture);
            }
        }
        internal static string CANNOT_UPDATE_DISCOVERY_SCHEDULE
        {
            get
            {
                return ResourceManager.GetString("CANNOT_UPDATE_DISCOVERY_SCHEDULE", resourceCulture);
            }
        }
        internal static string CANNOT_UPDATE_DOWNLOAD_SCHEDULE
        {
            get
            {
                return ResourceManager.GetString("CANNOT_UPDATE_DOWNLOAD_SCHEDULE", resourceCulture);
            }
        }
        internal static string CANNOT_UPDATE_REPORT_SCHEDULE
        {
            get
            {
                return ResourceManager.GetString("CANNOT_UPDATE_REPORT_SCHEDULE", resourceCulture);
            }
        }
        internal static string CONFIRM_DELETE
        {
            get
            {
                return ResourceManager.GetString("CONFIRM_DELETE", resourceCulture);
            }
        }
        internal static string CONFIRM_DELETE_TITLE
        {
            get
            {
                return ResourceManager.GetString("CONFIRM_DELETE_TITLE", resourceCulture);
            }
        }
        internal static string CORRUPTED_DATABASE
        {
            get
            {
                return ResourceManager.GetString("CORRUPTED_DATABASE", resourceCulture);
            }
        }
        internal static string CORRUPTED_IMPORT_DATA
        {
            get
            {
                return ResourceManager.GetString("CORRUPTED_IMPORT_DATA", resourceCulture);
            }
        }
        internal static string COST_DOWNLOAD_FAILED
        {
            get
            {
                return ResourceManager.GetString("COST_DOWNLOAD_FAILED", resourceCulture);
            }
        }
        internal static string COST_NOTAVAILABLE
        {
            get
            {
                return ResourceManager.GetString("COST_NOTAVAILABLE", resourceCulture);
            }
        }
        internal static string CREATE_VIEW
        {
            get
            {
                return ResourceManager.GetString("CREATE_VIEW", resourceCulture);
            }
        }
        internal static string CT_CONSU_NAME
        {
            get
            {
                return ResourceManager.GetString("CT_CONSU_NAME", resourceCulture);
            }
        }
        internal static string CT_COST
        {
            get
            {
                return ResourceManager.GetString("CT_COST", resourceCulture);
            }
        }
        internal static string CURRENCY_SYMBOL
        {
            get
            {
                return ResourceManager.GetString("CURRENCY_SYMBOL", resourceCulture);
            }
        }
        internal static string CUSTOM_PRINTER_GROUP_NAME
        {
            get
            {
                return ResourceManager.GetString("CUSTOM_PRINTER_GROUP_NAME", resourceCulture);
            }
        }
        internal static string CUSTOM_REPORT_TEMPLATES
        {
            get
            {
                return ResourceManager.GetString("CUSTOM_REPORT_TEMPLATES", resourceCulture);
            }
        }
        internal static string CUSTOM_USER_GROUP_NAME
        {
            get
            {
                return ResourceManager.GetString("CUSTOM_USER_GROUP_NAME", resourceCulture);
            }
        }
        internal static string DATA_DOWNLOAD_CANCELLED
        {
            get
            {
                return ResourceManager.GetString("DATA_DOWNLOAD_CANCELLED", resourceCulture);
            }
        }
        internal static string DATABASE_LOCK_FAILED
        {
            get
            {
                return ResourceManager.GetString("DATABASE_LOCK_FAILED", resourceCulture);
            }
        }
        internal static string DATABASE_LOCKED
        {
            get
            {
                return ResourceManager.GetString("DATABASE_LOCKED", resourceCulture);
            }
        }
        internal static string DATABASE_QUERY_ERROR
        {
            get
            {
                return ResourceManager.GetString("DATABASE_QUERY_ERROR", resourceCulture);
            }
        }
        internal static string DEFAULT_PRINTER_GROUP_NAME
        {
            get
            {
                return ResourceManager.GetString("DEFAULT_PRINTER_GROUP_NAME", resourceCulture);
            }
        }
        internal static string DEFAULT_REPORT_TEMPLATES
        {
            get
            {
                return ResourceManager.GetString("DEFAULT_REPORT_TEMPLATES", resourceCulture);
            }
        }
        internal static string DEFAULT_USER_GROUP_NAME
        {
            get
            {
                return ResourceManager.GetString("DEFAULT_USER_GROUP_NAME", resourceCulture);
            }
        }
        internal static string DEL_SORT_COL_CONFIRM_MESSAGE
        {
            get
            {
                return ResourceManager.GetString("DEL_SORT_COL_CONFIRM_MESSAGE", resourceCulture);
            }
        }
        internal static string DEL_SORT_COL_CONFIRM_MESSAGE_HEADER
        {
            get
            {
                return ResourceManager.GetString("DEL_SORT_COL_CONFIRM_MESSAGE_HEADER", resourceCulture);
            }
        }
        internal static string DELETE_GROUP_FAILED
        {
            get
            {
                return ResourceManager.GetString("DELETE_GROUP_FAILED", resourceCulture);
            }
        }
        internal static string DELETE_GROUP_WARNING
        {
            get
            {
                return ResourceManager.GetString("DELETE_GROUP_WARNING", resourceCulture);
            }
        }
        internal static string DELETE_PRINTER_FAILED
        {
            get
            {
                return ResourceManager.GetString("DELETE_PRINTER_FAILED", resourceCulture);
            }
        }
        internal static string DELETE_SELECTED_VIEW
        {
            get
            {
                return ResourceManager.GetString("DELETE_SELECTED_VIEW", resourceCulture);
            }
        }
        internal static string DELETE_USER_FAILED
        {
            get
            {
                return ResourceManager.GetString("DELETE_USER_FAILED", resourceCulture);
            }
        }
        internal static string DELETING_JAR
        {
            get
            {
                return ResourceManager.GetString("DELETING_JAR", resourceCulture);
            }
        }
        internal static string DESERIALIZATION_FAILED
        {
            get
            {
                return ResourceManager.GetString("DESERIALIZATION_FAILED", resourceCulture);
            }
        }
        internal static string DISABLE_DOWNLOAD
        {
            get
            {
                return ResourceManager.GetString("DISABLE_DOWNLOAD", resourceCulture);
            }
        }
        internal static string DISABLE_USAGE_DATA_DOWNLOAD
        {
            get
            {
                return ResourceManager.GetString("DISABLE_USAGE_DATA_DOWNLOAD", resourceCulture);
            }
        }
        internal static string DISCOVERY_ALREADY_IN_PROGRESS
        {
            get
            {
                return ResourceManager.GetString("DISCOVERY_ALREADY_IN_PROGRESS", resourceCulture);
            }
        }
        internal static string DISCOVERY_COMPLETE
        {
            get
            {
                return ResourceManager.GetString("DISCOVERY_COMPLETE", resourceCulture);
            }
        }
        internal static string DISCOVERY_FAILED
        {
            get
            {
                return ResourceManager.GetString("DISCOVERY_FAILED", resourceCulture);
            }
        }
        internal static string DISCOVERY_ICF_ENABLED
        {
            get
            {
                return ResourceManager.GetString("DISCOVERY_ICF_ENABLED", resourceCulture);
            }
        }
        internal static string DUPLICATE_SORT_COL_MESSAGE
        {
            get
            {
                return ResourceManager.GetString("DUPLICATE_SORT_COL_MESSAGE", resourceCulture);
            }
        }
        internal static string DUPLICATE_SORT_COL_MESSAGE_HEADER
        {
            get
            {
                return ResourceManager.GetString("DUPLICATE_SORT_COL_MESSAGE_HEADER", resourceCulture);
            }
        }
        internal static string EDIT_REPORT_NAME_HEADER
        {
            get
            {
                return ResourceManager.GetString("EDIT_REPORT_NAME_HEADER", resourceCulture);
            }
        }
        internal static string EDIT_VIEW
        {
            get
            {
                return ResourceManager.GetString("EDIT_VIEW", resourceCulture);
            }
        }
        internal static string EMPTY_USAGE_TABLE
        {
            get
            {
                return ResourceManager.GetString("EMPTY_USAGE_TABLE", resourceCulture);
            }
        }
        internal static string ENABLE_DOWNLOAD
        {
            get
            {
                return ResourceManager.GetString("ENABLE_DOWNLOAD", resourceCulture);
            }
        }
        internal static string ENABLE_PRINTER_FAILED
        {
            get
            {
                return ResourceManager.GetString("ENABLE_PRINTER_FAILED", resourceCulture);
            }
        }
        internal static string ENABLE_USAGE_DATA_DOWNLOAD
        {
            get
            {
                return ResourceManager.GetString("ENABLE_USAGE_DATA_DOWNLOAD", resourceCulture);
            }
        }
        internal static string EVENT_LOG_DOWNLOAD_FAIL
        {
            get
            {
                return ResourceManager.GetString("EVENT_LOG_DOWNLOAD_FAIL", resourceCulture);
            }
        }
        internal static string EXPORT_CURRENT_VIEW
        {
            get
            {
                return ResourceManager.GetString("EXPORT_CURRENT_VIEW", resourceCulture);
            }
        }
        internal static string EXPORT_ENTRE_DATA
        {
            get
            {
                return ResourceManager.GetString("EXPORT_ENTRE_DATA", resourceCulture);
            }
        }
        internal static string FIRST_VIEW_NAME
        {
            get
            {
                return ResourceManager.GetString("FIRST_VIEW_NAME", resourceCulture);
            }
        }
        internal static string FRIDAY
        {
            get
            {
                return ResourceManager.GetString("FRIDAY", resourceCulture);
            }
        }
        internal static string GET_BACKUP_DB_NAME_FAILED
        {
            get
            {
                return ResourceManager.GetString("GET_BACKUP_DB_NAME_FAILED", resourceCulture);
            }
        }
        internal static string GROUP_EXISTS
        {
            get
            {
                return ResourceManager.GetString("GROUP_EXISTS", resourceCulture);
            }
        }
        internal static string GROUP_NODE
        {
            get
            {
                return ResourceManager.GetString("GROUP_NODE", resourceCulture);
            }
        }
        internal static string HELP_FILE_NOT_FOUND
        {
            get
            {
                return ResourceManager.GetString("HELP_FILE_NOT_FOUND", resourceCulture);
            }
        }
        internal static string IMPORT_COMPLETED
        {
            get
            {
                return ResourceManager.GetString("IMPORT_COMPLETED", resourceCulture);
            }
        }
        internal static string IMPORT_FAILED
        {
            get
            {
                return ResourceManager.GetString("IMPORT_FAILED", resourceCulture);
            }
        }
        internal static string IMPORT_JAR
        {
            get
            {
                return ResourceManager.GetString("IMPORT_JAR", resourceCulture);
            }
        }
        internal static string IMPORT_JAR_TEXTBOX_FIELD_EMPTY
        {
            get
            {
                return ResourceManager.GetString("IMPORT_JAR_TEXTBOX_FIELD_EMPTY", resourceCulture);
            }
        }
        internal static string IMPORT_PROGRESS
        {
            get
            {
                return ResourceManager.GetString("IMPORT_PROGRESS", resourceCulture);
            }
        }
        internal static string IMPORT_USAGE_DATA
        {
            get
            {
                return ResourceManager.GetString("IMPORT_USAGE_DATA", resourceCulture);
            }
        }
        internal static string INCOMPLETE_IP
        {
            get
            {
                return ResourceManager.GetString("INCOMPLETE_IP", resourceCulture);
            }
        }
        internal static string INVALID_BACKUP_DB_FILE_NAME
        {
            get
            {
                return ResourceManager.GetString("INVALID_BACKUP_DB_FILE_NAME", resourceCulture);
            }
        }
        internal static string INVALID_CLIENT_CONFIG
        {
            get
            {
                return ResourceManager.GetString("INVALID_CLIENT_CONFIG", resourceCulture);
            }
        }
        internal static string INVALID_DATABASE
        {
            get
            {
                return ResourceManager.GetString("INVALID_DATABASE", resourceCulture);
            }
        }
        internal static string INVALID_IP
        {
            get
            {
                return ResourceManager.GetString("INVALID_IP", resourceCulture);
            }
        }
        internal static string INVALID_IP_LIST
        {
            get
            {
                return ResourceManager.GetString("INVALID_IP_LIST", resourceCulture);
            }
        }
        internal static string INVALID_MAC_ADDRESS
        {
            get
            {
                return ResourceManager.GetString("INVALID_MAC_ADDRESS", resourceCulture);
            }
        }
        internal static string INVALID_MAIL_ACCOUNT
        {
            get
            {
                return ResourceManager.GetString("INVALID_MAIL_ACCOUNT", resourceCulture);
            }
        }
        internal static string INVALID_PARAMETER
        {
            get
            {
                return ResourceManager.GetString("INVALID_PARAMETER", resourceCulture);
            }
        }
        internal static string INVALID_SCHEDULER_CONFIG
        {
            get
            {
                return ResourceManager.GetString("INVALID_SCHEDULER_CONFIG", resourceCulture);
            }
        }
        internal static string INVALID_SERVER_CONFIG
        {
            get
            {
                return ResourceManager.GetString("INVALID_SERVER_CONFIG", resourceCulture);
            }
        }
        internal static string JAR_DELETE_SELECTION
        {
            get
            {
                return ResourceManager.GetString("JAR_DELETE_SELECTION", resourceCulture);
            }
        }
        internal static string JAT_CUSTOM_MEDIA
        {
            get
            {
                return ResourceManager.GetString("JAT_CUSTOM_MEDIA", resourceCulture);
            }
        }
        internal static string JAT_CUSTOM_TYPE
        {
            get
            {
                return ResourceManager.GetString("JAT_CUSTOM_TYPE", resourceCulture);
            }
        }
        internal static string JAT_END_TIME
        {
            get
            {
                return ResourceManager.GetString("JAT_END_TIME", resourceCulture);
            }
        }
        internal static string JAT_FILE_NAME
        {
            get
            {
                return ResourceManager.GetString("JAT_FILE_NAME", resourceCulture);
            }
        }
        internal static string JAT_HI_CAP_BLACK_USED
        {
            get
            {
                return ResourceManager.GetString("JAT_HI_CAP_BLACK_USED", resourceCulture);
            }
        }
        internal static string JAT_HI_CAP_CYAN_USED
        {
            get
            {
                return ResourceManager.GetString("JAT_HI_CAP_CYAN_USED", resourceCulture);
            }
        }
        internal static string JAT_HI_CAP_MAGENTA_USED
        {
            get
            {
                return ResourceManager.GetString("JAT_HI_CAP_MAGENTA_USED", resourceCulture);
            }
        }
        internal static string JAT_HI_CAP_MAINT_KIT_USED
        {
            get
            {
                return ResourceManager.GetString("JAT_HI_CAP_MAINT_KIT_USED", resourceCulture);
            }
        }
        internal static string JAT_HI_CAP_YELLOW_USED
        {
            get
            {
                return ResourceManager.GetString("JAT_HI_CAP_YELLOW_USED", resourceCulture);
            }
        }
        internal static string JAT_HOST_NAME
        {
            get
            {
                return ResourceManager.GetString("JAT_HOST_NAME", resourceCulture);
            }
        }
        internal static string JAT_JOB_NAME
        {
            get
            {
                return ResourceManager.GetString("JAT_JOB_NAME", resourceCulture);
            }
        }
        internal static string JAT_MEDIA_COST
        {
            get
            {
                return ResourceManager.GetString("JAT_MEDIA_COST", resourceCulture);
            }
        }
        internal static string JAT_MEDIA_SIZE
        {
            get
            {
                return ResourceManager.GetString("JAT_MEDIA_SIZE", resourceCulture);
            }
        }
        internal static string JAT_MEDIA_TYPE
        {
            get
            {
                return ResourceManager.GetString("JAT_MEDIA_TYPE", resourceCulture);
            }
        }
        internal static string JAT_PROTOCOL
        {
            get
            {
                return ResourceManager.GetString("JAT_PROTOCOL", resourceCulture);
            }
        }
        internal static string JAT_SHEETS_PRINTED
        {
            get
            {
                return ResourceManager.GetString("JAT_SHEETS_PRINTED", resourceCulture);
            }
        }
        internal static string JAT_SIDES_PRINTED
        {
            get
            {
                return ResourceManager.GetString("JAT_SIDES_PRINTED", resourceCulture);
            }
        }
        internal static string JAT_STAPLES_USED
        {
            get
            {
                return ResourceManager.GetString("JAT_STAPLES_USED", resourceCulture);
            }
        }
        internal static string JAT_START_TIME
        {
            get
            {
                return ResourceManager.GetString("JAT_START_TIME", resourceCulture);
            }
        }
        internal static string JAT_STD_BLACK_USED
        {
            get
            {
                return ResourceManager.GetString("JAT_STD_BLACK_USED", resourceCulture);
            }
        }
        internal static string JAT_STD_CYAN_USED
        {
            get
            {
                return ResourceManager.GetString("JAT_STD_CYAN_USED", resourceCulture);
            }
        }
        internal static string JAT_STD_MAGENTA_USED
        {
            get
            {
                return ResourceManager.GetString("JAT_STD_MAGENTA_USED", resourceCulture);
            }
        }
        internal static string JAT_STD_MAINT_KIT_USED
        {
            get
            {
                return ResourceManager.GetString("JAT_STD_MAINT_KIT_USED", resourceCulture);
            }
        }
        internal static string JAT_STD_YELLOW_USED
        {
            get
            {
                return ResourceManager.GetString("JAT_STD_YELLOW_USED", resourceCulture);
            }
        }
        internal static string JAT_TOTAL_JOB_COST
        {
            get
            {
                return ResourceManager.GetString("JAT_TOTAL_JOB_COST", resourceCulture);
            }
        }
        internal static string JOB_DOWNLOAD_FAILED
        {
            get
            {
                return ResourceManager.GetString("JOB_DOWNLOAD_FAILED", resourceCulture);
            }
        }
        internal static string JOBS_PRINTED
        {
            get
            {
                return ResourceManager.GetString("JOBS_PRINTED", resourceCulture);
            }
        }
        internal static string LENGTH_OF_GROUP_EXCEEDS_LIMIT
        {
            get
            {
                return ResourceManager.GetString("LENGTH_OF_GROUP_EXCEEDS_LIMIT", resourceCulture);
            }
        }
        internal static string LINE_CHART
        {
            get
            {
                return ResourceManager.GetString("LINE_CHART", resourceCulture);
            }
        }
        internal static string LINE_STACKED_CHART
        {
            get
            {
                return ResourceManager.GetString("LINE_STACKED_CHART", resourceCulture);
            }
        }
        internal static string MAC_ADDRESS
        {
            get
            {
                return ResourceManager.GetString("MAC_ADDRESS", resourceCulture);
            }
        }
        internal static string MACADDRESS_ALREADY_EXISTS
        {
            get
            {
                return ResourceManager.GetString("MACADDRESS_ALREADY_EXISTS", resourceCulture);
            }
        }
        internal static string MANUAL_PRINTER_GROUP_NAME
        {
            get
            {
                return ResourceManager.GetString("MANUAL_PRINTER_GROUP_NAME", resourceCulture);
            }
        }
        internal static string MONDAY
        {
            get
            {
                return ResourceManager.GetString("MONDAY", resourceCulture);
            }
        }
        internal static string MOVE_PRINTER_FAILED
        {
            get
            {
                return ResourceManager.GetString("MOVE_PRINTER_FAILED", resourceCulture);
            }
        }
        internal static string MOVE_TO_GROUP
        {
            get
            {
                return ResourceManager.GetString("MOVE_TO_GROUP", resourceCulture);
            }
        }
        internal static string MOVE_TO_GROUP_LABEL
        {
            get
            {
                return ResourceManager.GetString("MOVE_TO_GROUP_LABEL", resourceCulture);
            }
        }
        internal static string MOVE_USER
        {
            get
            {
                return ResourceManager.GetString("MOVE_USER", resourceCulture);
            }
        }
        internal static string MOVE_USER_FAILED
        {
            get
            {
                return ResourceManager.GetString("MOVE_USER_FAILED", resourceCulture);
            }
        }
        internal static string MOVE_USER_LABEL
        {
            get
            {
                return ResourceManager.GetString("MOVE_USER_LABEL", resourceCulture);
            }
        }
        internal static string MSG_GETTING_DATA_FROM_SERVER
        {
            get
            {
                return ResourceManager.GetString("MSG_GETTING_DATA_FROM_SERVER", resourceCulture);
            }
        }
        internal static string NC_COST
        {
            get
            {
                return ResourceManager.GetString("NC_COST", resourceCulture);
            }
        }
        internal static string NC_COST_NAME
        {
            get
            {
                return ResourceManager.GetString("NC_COST_NAME", resourceCulture);
            }
        }
        internal static string NC_INCURRED_DATE
        {
            get
            {
                return ResourceManager.GetString("NC_INCURRED_DATE", resourceCulture);
            }
        }
        internal static string NEW_GROUP_NAME
        {
            get
            {
                return ResourceManager.GetString("NEW_GROUP_NAME", resourceCulture);
            }
        }
        internal static string NEW_REPORT_NAME_HEADER
        {
            get
            {
                return ResourceManager.GetString("NEW_REPORT_NAME_HEADER", resourceCulture);
            }
        }
        internal static string NEW_VIEW_NAME
        {
            get
            {
                return ResourceManager.GetString("NEW_VIEW_NAME", resourceCulture);
            }
        }
        internal static string NO_CONSUMABLE_INFO
        {
            get
            {
                return ResourceManager.GetString("NO_CONSUMABLE_INFO", resourceCulture);
            }
        }
        internal static string NO_FILE_EXISTS
        {
            get
            {
                return ResourceManager.GetString("NO_FILE_EXISTS", resourceCulture);
            }
        }
        internal static string NO_IMAGE
        {
            get
            {
                return ResourceManager.GetString("NO_IMAGE", resourceCulture);
            }
        }
        internal static string NO_PRINTER
        {
            get
            {
                return ResourceManager.GetString("NO_PRINTER", resourceCulture);
            }
        }
        internal static string NO_PRINTER_GROUP
        {
            get
            {
                return ResourceManager.GetString("NO_PRINTER_GROUP", resourceCulture);
            }
        }
        internal static string NO_REPORT
        {
            get
            {
                return ResourceManager.GetString("NO_REPORT", resourceCulture);
            }
        }
        internal static string NO_REPORT_SCHEDULE
        {
            get
            {
                return ResourceManager.GetString("NO_REPORT_SCHEDULE", resourceCulture);
            }
        }
        internal static string NO_REPORT_TEMPLATE
        {
            get
            {
                return ResourceManager.GetString("NO_REPORT_TEMPLATE", resourceCulture);
            }
        }
        internal static string NO_SUPPLIES_COST_IN_DB
        {
            get
            {
                return ResourceManager.GetString("NO_SUPPLIES_COST_IN_DB", resourceCulture);
            }
        }
        internal static string NO_SUPPLIES_COST_IN_WEB
        {
            get
            {
                return ResourceManager.GetString("NO_SUPPLIES_COST_IN_WEB", resourceCulture);
            }
        }
        internal static string NO_USER_GROUP
        {
            get
            {
                return ResourceManager.GetString("NO_USER_GROUP", resourceCulture);
            }
        }
        internal static string NO_VIEW
        {
            get
            {
                return ResourceManager.GetString("NO_VIEW", resourceCulture);
            }
        }
        internal static string NOT_LOGGED_INTO_MAIL
        {
            get
            {
                return ResourceManager.GetString("NOT_LOGGED_INTO_MAIL", resourceCulture);
            }
        }
        internal static string PIE_CHART
        {
            get
            {
                return ResourceManager.GetString("PIE_CHART", resourceCulture);
            }
        }
        internal static string PRINTER_DATE_DIFFERENCE
        {
            get
            {
                return ResourceManager.GetString("PRINTER_DATE_DIFFERENCE", resourceCulture);
            }
        }
        internal static string PRINTER_GROUP_NAME_NO_SPECIAL_CHARACTERS
        {
            get
            {
                return ResourceManager.GetString("PRINTER_GROUP_NAME_NO_SPECIAL_CHARACTERS", resourceCulture);
            }
        }
        internal static string PRINTER_IP_ADDRESS
        {
            get
            {
                return ResourceManager.GetString("PRINTER_IP_ADDRESS", resourceCulture);
            }
        }
        internal static string PRINTER_IP_ADDRESS_LIST
        {
            get
            {
                return ResourceManager.GetString("PRINTER_IP_ADDRESS_LIST", resourceCulture);
            }
        }
        internal static string PRINTER_MODEL
        {
            get
            {
                return ResourceManager.GetString("PRINTER_MODEL", resourceCulture);
            }
        }
        internal static string PRINTER_NAME
        {
            get
            {
                return ResourceManager.GetString("PRINTER_NAME", resourceCulture);
            }
        }
        internal static string PRINTER_NODE
        {
            get
            {
                return ResourceManager.GetString("PRINTER_NODE", resourceCulture);
            }
        }
        internal static string PRINTERS_DEFAULT_VIEW
        {
            get
            {
                return ResourceManager.GetString("PRINTERS_DEFAULT_VIEW", resourceCulture);
            }
        }
        internal static string PRINTERS_EXIST_IN_GROUP
        {
            get
            {
                return ResourceManager.GetString("PRINTERS_EXIST_IN_GROUP", resourceCulture);
            }
        }
        internal static string QUERY_PERIOD
        {
            get
            {
                return ResourceManager.GetString("QUERY_PERIOD", resourceCulture);
            }
        }
        internal static string READY
        {
            get
            {
                return ResourceManager.GetString("READY", resourceCulture);
            }
        }
        internal static string REMOTING_SERVICE_FAILED
        {
            get
            {
                return ResourceManager.GetString("REMOTING_SERVICE_FAILED", resourceCulture);
            }
        }
        internal static string RENAME_GROUP_FAILED
        {
            get
            {
                return ResourceManager.GetString("RENAME_GROUP_FAILED", resourceCulture);
            }
        }
        internal static string REPORT_DONT_EXIST
        {
            get
            {
                return ResourceManager.GetString("REPORT_DONT_EXIST", resourceCulture);
            }
        }
        internal static string REPORT_EXISTS
        {
            get
            {
                return ResourceManager.GetString("REPORT_EXISTS", resourceCulture);
            }
        }
        internal static string REPORT_GENERATION_FAILED
        {
            get
            {
                return ResourceManager.GetString("REPORT_GENERATION_FAILED", resourceCulture);
            }
        }
        internal static string REPORT_IN_SCHEDULE
        {
            get
            {
                return ResourceManager.GetString("REPORT_IN_SCHEDULE", resourceCulture);
            }
        }
        internal static string REPORT_MAIL_FAILED
        {
            get
            {
                return ResourceManager.GetString("REPORT_MAIL_FAILED", resourceCulture);
            }
        }
        internal static string REPORT_NAME_NO_SPECIAL_CHARACTERS
        {
            get
            {
                return ResourceManager.GetString("REPORT_NAME_NO_SPECIAL_CHARACTERS", resourceCulture);
            }
        }
        internal static string REPORT_NO_RECORDS
        {
            get
            {
                return ResourceManager.GetString("REPORT_NO_RECORDS", resourceCulture);
            }
        }
        internal static string REPORT_NON_CONSUMABLE_COST_NEGATIVE
        {
            get
            {
                return ResourceManager.GetString("REPORT_NON_CONSUMABLE_COST_NEGATIVE", resourceCulture);
            }
        }
        internal static string REPORT_PRINT_FAILED
        {
            get
            {
                return ResourceManager.GetString("REPORT_PRINT_FAILED", resourceCulture);
            }
        }
        internal static string REPORT_SAVE_FAILED
        {
            get
            {
                return ResourceManager.GetString("REPORT_SAVE_FAILED", resourceCulture);
            }
        }
        internal static string REPORT_SCHEDULE_DONT_EXIST
        {
            get
            {
                return ResourceManager.GetString("REPORT_SCHEDULE_DONT_EXIST", resourceCulture);
            }
        }
        internal static string REPORT_SCHEDULE_EXISTS
        {
            get
            {
                return ResourceManager.GetString("REPORT_SCHEDULE_EXISTS", resourceCulture);
            }
        }
        internal static string REPORT_SCHEDULE_FILENAME1
        {
            get
            {
                return ResourceManager.GetString("REPORT_SCHEDULE_FILENAME1", resourceCulture);
            }
        }
        internal static string REPORT_SCHEDULE_FILENAME2
        {
            get
            {
                return ResourceManager.GetString("REPORT_SCHEDULE_FILENAME2", resourceCulture);
            }
        }
        internal static string REPORT_SCHEDULE_PRINT_MESSAGE
        {
            get
            {
                return ResourceManager.GetString("REPORT_SCHEDULE_PRINT_MESSAGE", resourceCulture);
            }
        }
        internal static string REPORT_TEMPLALTE_YAXIS_MAX_ERROR
        {
            get
            {
                return ResourceManager.GetString("REPORT_TEMPLALTE_YAXIS_MAX_ERROR", resourceCulture);
            }
        }
        internal static string REPORT_TEMPLATE_EXISTS
        {
            get
            {
                return ResourceManager.GetString("REPORT_TEMPLATE_EXISTS", resourceCulture);
            }
        }
        internal static string REPORT_TEMPLATE_NAME_HEADER
        {
            get
            {
                return ResourceManager.GetString("REPORT_TEMPLATE_NAME_HEADER", resourceCulture);
            }
        }
        internal static string REPORT_TEMPLATES_DONT_EXIST
        {
            get
            {
                return ResourceManager.GetString("REPORT_TEMPLATES_DONT_EXIST", resourceCulture);
            }
        }
        internal static string REPORTS_ERROR_FILTER_LIMIT
        {
            get
            {
                return ResourceManager.GetString("REPORTS_ERROR_FILTER_LIMIT", resourceCulture);
            }
        }
        internal static string RESTORE_DB_FAILED
        {
            get
            {
                return ResourceManager.GetString("RESTORE_DB_FAILED", resourceCulture);
            }
        }
        internal static string SATURDAY
        {
            get
            {
                return ResourceManager.GetString("SATURDAY", resourceCulture);
            }
        }
        internal static string SAVE_DLG_FILES
        {
            get
            {
                return ResourceManager.GetString("SAVE_DLG_FILES", resourceCulture);
            }
        }
        internal static string SCHEDULE_DOWNLOAD_TITLE
        {
            get
            {
                return ResourceManager.GetString("SCHEDULE_DOWNLOAD_TITLE", resourceCulture);
            }
        }
        internal static string SCHEDULE_DOWNLOAD_TITLE_FOR
        {
            get
            {
                return ResourceManager.GetString("SCHEDULE_DOWNLOAD_TITLE_FOR", resourceCulture);
            }
        }
        internal static string SERIALIZATION_FAILED
        {
            get
            {
                return ResourceManager.GetString("SERIALIZATION_FAILED", resourceCulture);
            }
        }
        internal static string SERVICE_NAME
        {
            get
            {
                return ResourceManager.GetString("SERVICE_NAME", resourceCulture);
            }
        }
        internal static string SHOW_REPORT_OPTIONS_DLG_TREEHEADER
        {
            get
            {
                return ResourceManager.GetString("SHOW_REPORT_OPTIONS_DLG_TREEHEADER", resourceCulture);
            }
        }
        internal static string SHOW_REPORT_TITLE
        {
            get
            {
                return ResourceManager.GetString("SHOW_REPORT_TITLE", resourceCulture);
            }
        }
        internal static string STATUS_COST_DOWNLOAD_FOROM_WEB
        {
            get
            {
                return ResourceManager.GetString("STATUS_COST_DOWNLOAD_FOROM_WEB", resourceCulture);
            }
        }
        internal static string STATUS_DISCOVERED_NEW_MODEL
        {
            get
            {
                return ResourceManager.GetString("STATUS_DISCOVERED_NEW_MODEL", resourceCulture);
            }
        }
        internal static string STATUS_DISCOVERED_PRINTER
        {
            get
            {
                return ResourceManager.GetString("STATUS_DISCOVERED_PRINTER", resourceCulture);
            }
        }
        internal static string STATUS_DISCOVERY_FAILED
        {
            get
            {
                return ResourceManager.GetString("STATUS_DISCOVERY_FAILED", resourceCulture);
            }
        }
        internal static string STATUS_DISCOVERY_IN_PROGRESS
        {
            get
            {
                return ResourceManager.GetString("STATUS_DISCOVERY_IN_PROGRESS", resourceCulture);
            }
        }
        internal static string STATUS_DISCOVERY_NO_PRINTERS_FOUND
        {
            get
            {
                return ResourceManager.GetString("STATUS_DISCOVERY_NO_PRINTERS_FOUND", resourceCulture);
            }
        }
        internal static string STATUS_DOWNLOAD_COMPLETE
        {
            get
            {
                return ResourceManager.GetString("STATUS_DOWNLOAD_COMPLETE", resourceCulture);
            }
        }
        internal static string STATUS_DOWNLOAD_DISABLED
        {
            get
            {
                return ResourceManager.GetString("STATUS_DOWNLOAD_DISABLED", resourceCulture);
            }
        }
        internal static string STATUS_DOWNLOAD_FAILED
        {
            get
            {
                return ResourceManager.GetString("STATUS_DOWNLOAD_FAILED", resourceCulture);
            }
        }
        internal static string STATUS_DOWNLOAD_GROUP
        {
            get
            {
                return ResourceManager.GetString("STATUS_DOWNLOAD_GROUP", resourceCulture);
            }
        }
        internal static string STATUS_DOWNLOAD_NO_RECORDS
        {
            get
            {
                return ResourceManager.GetString("STATUS_DOWNLOAD_NO_RECORDS", resourceCulture);
            }
        }
        internal static string STATUS_DOWNLOADING
        {
            get
            {
                return ResourceManager.GetString("STATUS_DOWNLOADING", resourceCulture);
            }
        }
        internal static string STATUS_UPDATING_SUPPLIES
        {
            get
            {
                return ResourceManager.GetString("STATUS_UPDATING_SUPPLIES", resourceCulture);
            }
        }
        internal static string STEP_CHART
        {
            get
            {
                return ResourceManager.GetString("STEP_CHART", resourceCulture);
            }
        }
        internal static string STEP_STACKED_CHART
        {
            get
            {
                return ResourceManager.GetString("STEP_STACKED_CHART", resourceCulture);
            }
        }
        internal static string SUNDAY
        {
            get
            {
                return ResourceManager.GetString("SUNDAY", resourceCulture);
            }
        }
        internal static string SUPP_COST_DOWNLOAD_FAILED
        {
            get
            {
                return ResourceManager.GetString("SUPP_COST_DOWNLOAD_FAILED", resourceCulture);
            }
        }
        internal static string SUPP_COST_UPDATE_FAILED
        {
            get
            {
                return ResourceManager.GetString("SUPP_COST_UPDATE_FAILED", resourceCulture);
            }
        }
        internal static string TEMPLATE_IN_REPORT
        {
            get
            {
                return ResourceManager.GetString("TEMPLATE_IN_REPORT", resourceCulture);
            }
        }
        internal static string TEMPLATE_NAME_NO_SPECIAL_CHARACTERS
        {
            get
            {
                return ResourceManager.GetString("TEMPLATE_NAME_NO_SPECIAL_CHARACTERS", resourceCulture);
            }
        }
        internal static string THURSDAY
        {
            get
            {
                return ResourceManager.GetString("THURSDAY", resourceCulture);
            }
        }
        internal static string TOTAL_COST
        {
            get
            {
                return ResourceManager.GetString("TOTAL_COST", resourceCulture);
            }
        }
        internal static string TOTAL_JOBS
        {
            get
            {
                return ResourceManager.GetString("TOTAL_JOBS", resourceCulture);
            }
        }
        internal static string TOTAL_SHEETS
        {
            get
            {
                return ResourceManager.GetString("TOTAL_SHEETS", resourceCulture);
            }
        }
        internal static string TUESDAY
        {
            get
            {
                return ResourceManager.GetString("TUESDAY", resourceCulture);
            }
        }
        internal static string UAT_CONNECTION_FAILED
        {
            get
            {
                return ResourceManager.GetString("UAT_CONNECTION_FAILED", resourceCulture);
            }
        }
        internal static string UAT_DB_NOTAVAILABLE
        {
            get
            {
                return ResourceManager.GetString("UAT_DB_NOTAVAILABLE", resourceCulture);
            }
        }
        internal static string UAT3_CHART_BLACK_USED
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_BLACK_USED", resourceCulture);
            }
        }
        internal static string UAT3_CHART_COLOR_JOBS
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_COLOR_JOBS", resourceCulture);
            }
        }
        internal static string UAT3_CHART_COLOR_SHEETS
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_COLOR_SHEETS", resourceCulture);
            }
        }
        internal static string UAT3_CHART_CYAN_USED
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_CYAN_USED", resourceCulture);
            }
        }
        internal static string UAT3_CHART_DAILY
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_DAILY", resourceCulture);
            }
        }
        internal static string UAT3_CHART_HOSTNAME
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_HOSTNAME", resourceCulture);
            }
        }
        internal static string UAT3_CHART_HOURLY
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_HOURLY", resourceCulture);
            }
        }
        internal static string UAT3_CHART_JOBCOST
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_JOBCOST", resourceCulture);
            }
        }
        internal static string UAT3_CHART_JOBSPRINTED
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_JOBSPRINTED", resourceCulture);
            }
        }
        internal static string UAT3_CHART_MAGENTA_USED
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_MAGENTA_USED", resourceCulture);
            }
        }
        internal static string UAT3_CHART_MEDIACOST
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_MEDIACOST", resourceCulture);
            }
        }
        internal static string UAT3_CHART_MEDIASIZE
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_MEDIASIZE", resourceCulture);
            }
        }
        internal static string UAT3_CHART_MEDIATYPE
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_MEDIATYPE", resourceCulture);
            }
        }
        internal static string UAT3_CHART_MONO_JOBS
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_MONO_JOBS", resourceCulture);
            }
        }
        internal static string UAT3_CHART_MONO_SHEETS
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_MONO_SHEETS", resourceCulture);
            }
        }
        internal static string UAT3_CHART_MONTHLY
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_MONTHLY", resourceCulture);
            }
        }
        internal static string UAT3_CHART_NONSUPPLIESCOST
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_NONSUPPLIESCOST", resourceCulture);
            }
        }
        internal static string UAT3_CHART_PRINTER
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_PRINTER", resourceCulture);
            }
        }
        internal static string UAT3_CHART_PROTOCOL
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_PROTOCOL", resourceCulture);
            }
        }
        internal static string UAT3_CHART_SHEETSPRINTED
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_SHEETSPRINTED", resourceCulture);
            }
        }
        internal static string UAT3_CHART_SIDESPRINTED
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_SIDESPRINTED", resourceCulture);
            }
        }
        internal static string UAT3_CHART_SUPPLIESCOST
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_SUPPLIESCOST", resourceCulture);
            }
        }
        internal static string UAT3_CHART_USER
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_USER", resourceCulture);
            }
        }
        internal static string UAT3_CHART_WEEKLY
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_WEEKLY", resourceCulture);
            }
        }
        internal static string UAT3_CHART_YEARLY
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_YEARLY", resourceCulture);
            }
        }
        internal static string UAT3_CHART_YELLOW_USED
        {
            get
            {
                return ResourceManager.GetString("UAT3_CHART_YELLOW_USED", resourceCulture);
            }
        }
        internal static string UNKNOWN_ERROR
        {
            get
            {
                return ResourceManager.GetString("UNKNOWN_ERROR", resourceCulture);
            }
        }
        internal static string UNSUPPORTED_MODELNAME
        {
            get
            {
                return ResourceManager.GetString("UNSUPPORTED_MODELNAME", resourceCulture);
            }
        }
        internal static string USER_GROUP_NAME_NO_SPECIAL_CHARACTERS
        {
            get
            {
                return ResourceManager.GetString("USER_GROUP_NAME_NO_SPECIAL_CHARACTERS", resourceCulture);
            }
        }
        internal static string USER_NAME
        {
            get
            {
                return ResourceManager.GetString("USER_NAME", resourceCulture);
            }
        }
        internal static string USER_NODE
        {
            get
            {
                return ResourceManager.GetString("USER_NODE", resourceCulture);
            }
        }
        internal static string USERS_DEFAULT_VIEW
        {
            get
            {
                return ResourceManager.GetString("USERS_DEFAULT_VIEW", resourceCulture);
            }
        }
        internal static string USERS_EXIST_IN_GROUP
        {
            get
            {
                return ResourceManager.GetString("USERS_EXIST_IN_GROUP", resourceCulture);
            }
        }
        internal static string VALUE_IN_CURRENCY
        {
            get
            {
                return ResourceManager.GetString("VALUE_IN_CURRENCY", resourceCulture);
            }
        }
        internal static string VIEW_EXISTS
        {
            get
            {
                return ResourceManager.GetString("VIEW_EXISTS", resourceCulture);
            }
        }
        internal static string VIEW_SHOW_COLUMNS_EMPTY_WARNING
        {
            get
            {
                return ResourceManager.GetString("VIEW_SHOW_COLUMNS_EMPTY_WARNING", resourceCulture);
            }
        }
        internal static string WEDNESDAY
        {
            get
            {
                return ResourceManager.GetString("WEDNESDAY", resourceCulture);
            }
        }
        internal static string YAXIS_LABEL_NONPIE
        {
            get
            {
                return ResourceManager.GetString("YAXIS_LABEL_NONPIE", resourceCulture);
            }
        }
        internal static string YAXIS_LABEL_PIE
        {
            get
            {
                return ResourceManager.GetString("YAXIS_LABEL_PIE", resourceCulture);
            }
        }
    }
}
