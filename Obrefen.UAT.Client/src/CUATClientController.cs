/*
 * Runs the client side of the usage analysis tool. One shared controller, created on demand by
 * GetInstance, reads a remoting URL from the client config file, keeps a proxy to the server and
 * forwards nearly every operation to it. Most wrappers make their remote call inside a try block,
 * turn a thrown exception into a localized message box through the static DisplayError, and return
 * an integer status. Groups, layouts, schedules, costs and usage records cross the wire as XML
 * text. Static fields hold the grid layouts, the last record collections and summaries, the view
 * names, and a MAC-to-name map that OnRefreshPrinters must fill before a grid fill can show
 * printer names.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Data;
using System.Drawing.Printing;
using System.Reflection;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Collections.Specialized;
using System.Collections;
using System.Windows.Forms;

using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.RemotingServer;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Callers have to tell several return conventions apart. The server's own status comes back on
	/// success or on a server-side failure. OPERATION_CANCELLED comes back when a dialog is
	/// dismissed, and also when serialization or a remote call fails in the earlier wrappers. The
	/// group, user, move and download wrappers return -1 when the remote call throws. The import,
	/// backup, restore, currency and delete-usage methods return UAT_CONNECTION_FAILED without
	/// showing any message. DisplayError shows nothing for OPERATION_CANCELLED, so passing that
	/// code back to it never adds a second message.
	/// </summary>
	public class CUATClientController
	{
        #region Public Static Constants

        /// <summary>
        /// These are the column keys of the usage DataTable. setupUsageDataGrid uses them to set
        /// column types on the table it builds from CUsageRecord, and both grid fills use them to
        /// store each record field. The strings and that table therefore have to change together,
        /// or the typed indexers throw.
        /// </summary>
        public const string usageDataTableColNameMacAddress = "MAC_ADDRESS";
        /// <summary>
        /// This is the only column whose value does not come from the record. Both grid fills look
        /// it up in printerNamebyMacAddress, using the record's MAC address as the key.
        /// </summary>
        public const string usageDataTableColNamePrinterName = "PRINTER_NAME";
        public const string usageDataTableColNamePrinterModel = "PRINTER_MODEL";
        /// <summary>
        /// The DAT export leaves this column out of the header and of every record line. The DAT
        /// import never sets it, so the value is lost on a DAT round trip but kept on an XML one.
        /// </summary>
        public const string usageDataTableColNameCtConsuName = "CT_CONSU_NAME";
        public const string usageDataTableColNameUserName = "USER_NAME";
        public const string usageDataTableColNameJatProtocol = "JAT_PROTOCOL";
        public const string usageDataTableColNameJatFileName = "JAT_FILE_NAME";
        public const string usageDataTableColNameJatJobName = "JAT_JOB_NAME";
        public const string usageDataTableColNameJatHostName = "JAT_HOST_NAME";
        public const string usageDataTableColNameJatSheetsPrinted = "JAT_SHEETS_PRINTED";
        public const string usageDataTableColNameJatSidesPrinted = "JAT_SIDES_PRINTED";
        public const string usageDataTableColNameJatStartTime = "JAT_START_TIME";
        public const string usageDataTableColNameJatEndTime = "JAT_END_TIME";
        public const string usageDataTableColNameJatMediaType = "JAT_MEDIA_TYPE";
        public const string usageDataTableColNameJatCustomType = "JAT_CUSTOM_TYPE";
        public const string usageDataTableColNameJatMediaSize = "JAT_MEDIA_SIZE";
        /// <summary>
        /// The ten consumable columns, standard and high capacity, are typed Double. In a DAT line
        /// they occupy fields 13 through 22: cyan, magenta, yellow, black and maintenance kit for
        /// standard, then the same five for high capacity.
        /// </summary>
        public const string usageDataTableColNameJatStdCyanUsed = "JAT_STD_CYAN_USED";
        public const string usageDataTableColNameJatStdMagentaUsed = "JAT_STD_MAGENTA_USED";
        public const string usageDataTableColNameJatStdYellowUsed = "JAT_STD_YELLOW_USED";
        public const string usageDataTableColNameJatStdBlackUsed = "JAT_STD_BLACK_USED";
        public const string usageDataTableColNameJatStdMaintKitUsed = "JAT_STD_MAINT_KIT_USED";
        public const string usageDataTableColNameJatHiCapCyanUsed = "JAT_HI_CAP_CYAN_USED";
        public const string usageDataTableColNameJatHiCapMagentaUsed = "JAT_HI_CAP_MAGENTA_USED";
        public const string usageDataTableColNameJatHiCapYellowUsed = "JAT_HI_CAP_YELLOW_USED";
        public const string usageDataTableColNameJatHiCapBlackUsed = "JAT_HI_CAP_BLACK_USED";
        public const string usageDataTableColNameJatHiCapMaintKitUsed = "JAT_HI_CAP_MAINT_KIT_USED";
        /// <summary>
        /// Staples is the only Int32 column, while sheets and sides are UInt32. The import parses
        /// them with Convert.ToInt32 and Convert.ToUInt32 to match, because a DataTable column
        /// rejects a value of the wrong type.
        /// </summary>
        public const string usageDataTableColNameJatStaplesUsed = "JAT_STAPLES_USED";
        /// <summary>
        /// In a DAT line, total job cost comes before media cost, at fields 24 and 25. The grid
        /// fills assign media cost first, but only the DAT field order matters to the import.
        /// </summary>
        public const string usageDataTableColNameJatTotalJobCost = "JAT_TOTAL_JOB_COST";
        public const string usageDataTableColNameJatMediaCost = "JAT_MEDIA_COST";

        /// <summary>
        /// Cancellation marker returned by dialogs elsewhere. This class returns
        /// ERRORCODES.OPERATION_CANCELLED instead.
        /// </summary>
        public const int OPERATION_CANCEL = -1;

        /// <summary>
        /// Relative name of the client config file. It resolves against the current directory,
        /// which the constructor sets to the executable's folder. GetUATServerURL and getViewName
        /// read it, and setViewName rewrites it in place.
        /// </summary>
        public const string CLIENT_CONFIG_PATH = "UATClient.config";
        /// <summary>
        /// Names of child elements in the config file, the kind of element getViewName and
        /// setViewName compare against their viewType argument.
        /// </summary>
        public const string PRINTER_VIEW_NODE = "PrinterView";
        public const string USER_VIEW_NODE = "UserView";
        /// <summary>
        /// Caption pattern for String.Format; its single {0} placeholder takes one argument.
        /// </summary>
        public const string MAIN_WINDOW_TITLE = "Usage Analysis Tool - [{0}]";

        /// <summary>
        /// Limit for a chart's Y axis. It is not used in this class.
        /// </summary>
        public const int MAX_Y_AXIS_ALLOWED = 56;

        /// <summary>
        /// These two values match what SetFormsToXPStyle assigns to buttons: System when the OS
        /// version test passes, Flat otherwise.
        /// </summary>
        public const FlatStyle XP_STYLE = System.Windows.Forms.FlatStyle.System;
        public const FlatStyle OLD_STYLE = System.Windows.Forms.FlatStyle.Flat;
        #endregion //Public Static Constants

        #region Private Fields

        /// <summary>
        /// Remoting proxy used for every server call. Activator.GetObject builds the proxy without
        /// contacting the server, so an unreachable server shows up only when a wrapper makes its
        /// first call. When this field is null, each call through it throws NullReferenceException,
        /// and the wrappers' catch blocks handle that like any other remoting failure.
        /// </summary>
        private IUATRemotingServer remSvrObj;
        /// <summary>
        /// Host part of the configured URL. The constructor sets it once, and only DisplayError
        /// reads it, for the connection-failure text. It is static so the static DisplayError can
        /// reach it without an instance.
        /// </summary>
        private static string UAT_SERVER_NAME; 
        #endregion // Private Fields

        #region Public Static Fields

        /// <summary>
        /// Holds a dollar sign until something assigns a server-provided symbol; GetCurrencySymbol
        /// returns its values through out parameters and does not touch this field.
        /// </summary>
        public static string currencySymbol = "$";
        public static string countryCode;

        /// <summary>
        /// The printer and user layouts decide which columns the usage grid shows and in which
        /// order. setupUsageDataGrid builds one column style per entry in m_columns, and
        /// SetUsageDataTableStyle later sets widths from each entry's m_show.
        /// </summary>
        public static CUILayout PRINTER_UI_LAYOUT = new CUILayout();
		public static CUILayout USER_UI_LAYOUT = new CUILayout();

        /// <summary>
        /// Records behind the last successful printer or user grid fill. A fill replaces the
        /// reference rather than adding to the existing collection, and the same reference is put
        /// into the grid's Tag for the current-view export.
        /// </summary>
        public static CUsageRecordCollection PrinterUsageRecordCollection = new CUsageRecordCollection();
        public static CUsageRecordCollection UserUsageRecordCollection = new CUsageRecordCollection();

        /// <summary>
        /// Last summaries shown for the printer and user grids. Each is replaced together with its
        /// record collection, and only after a fill that actually received summary XML.
        /// </summary>
        public static CUsageSummary PrinterUsageSummery = new CUsageSummary();
        public static CUsageSummary UserUsageSummery = new CUsageSummary();

        /// <summary>
        /// View names sent with every usage-data request. SetUsageDataTableStyle picks the printer
        /// layout only when its viewName equals PRINTER_VIEW_NAME. If both names hold the same
        /// text, user views are therefore styled with the printer layout.
        /// </summary>
        public static string PRINTER_VIEW_NAME;
        public static string USER_VIEW_NAME;
        #endregion // Public Static Fields

        #region Private Static Fields

        /// <summary>
        /// The one controller returned by GetInstance; null until the first call creates it.
        /// </summary>
        private static CUATClientController threadManager;
        /// <summary>
        /// Static and shared by both grid fills. The user grid therefore shows printer names only
        /// after the printer tree has been refreshed at least once in the session.
        /// </summary>
        private static Hashtable printerNamebyMacAddress = new Hashtable();
        #endregion // Private Static Fields

        #region Public Properties

        /// <summary>
        /// OnRefreshPrinters replaces this field through an out argument rather than updating it.
        /// UpdatePrintersTreeView and OnAddPrinters both walk it, so they work on whatever the last
        /// refresh left here.
        /// </summary>
        public CPrinterGroupCollection PrinterGroupCollection = new CPrinterGroupCollection();
        /// <summary>
        /// OnRefreshUsers replaces this field the same way, through an out argument, and
        /// UpdateUsersTreeView reads it to build the user tree.
        /// </summary>
        public CUserGroupCollection UserGroupCollection = new CUserGroupCollection();
        public FlatStyle OS_Style;

        #endregion // Public Properties

        #region Constructor and Destructor

		/// <summary>
		/// Private constructor; instances come only from GetInstance.
		/// </summary>
		private CUATClientController()
		{
            // The working directory is moved to the executable's folder so the relative
            // CLIENT_CONFIG_PATH resolves beside the program, whatever folder it was launched
            // from.
            Directory.SetCurrentDirectory(Path.GetDirectoryName((System.Reflection.Assembly.GetExecutingAssembly().Location)));
            // GetUATServerURL catches its own errors and returns null. A missing or malformed
            // config file therefore reaches the null check below instead of throwing here.
            string url = GetUATServerURL();

            try
            {
                // If Activator.GetObject rejects the URL, it throws here. The catch shows the
                // exception text and leaves remSvrObj null, which then also takes the
                // failed-connection path below, so the user sees two messages in a row.
                if (url != null)
                    remSvrObj = (IUATRemotingServer)Activator.GetObject(typeof(IUATRemotingServer), url);
                else
                    remSvrObj = null;
            }
            catch (Exception e)
            {
                // The raw exception message is shown, not a string-table entry. The right-to-left
                // options are added only when the user's culture LCID equals
                // CUATMainForm.LOCALE_ID_HEBREW.
                if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                    MessageBox.Show(e.Message, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                else
                    MessageBox.Show(e.Message);
            }

            // A missing or unreadable config URL leaves remSvrObj null. The constructor then
            // reports a failed connection and stops before the URL is parsed, so UAT_SERVER_NAME
            // stays unset.
            if (remSvrObj == null)
            {
                // GetInstance stores the object even after this early return. The application
                // therefore keeps a controller with a null proxy, and every later remote call
                // reports a connection failure.
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return;
            }

			//Parse URL for UAT Sever Name
			string subUrl;
			// Worked example: the code takes the text after the first "//", then everything before
			// the first ':' in that remainder. If "//" starts at index 3, subUrl starts at index
			// 5, and a remainder of "srv:9000/x" gives the server name "srv".
			int pos = url.IndexOf("//");
			subUrl = url.Substring(pos+2);
			pos = subUrl.IndexOf(":");
			UAT_SERVER_NAME = subUrl.Substring(0,pos);
		}
        #endregion // Constructor and Destructor

        #region Client Controller Creation and Check for Validity
        /// <summary>
        /// Lazily creates the single shared controller on first use. No lock is taken, so this
        /// assumes all calls come from the UI thread.
        /// </summary>
        public static CUATClientController GetInstance()
        {
            if (threadManager == null)
            {
                // Constructing the controller changes the process's current directory and may show
                // message boxes, so the first call has visible side effects. Every later call only
                // returns the stored object.
                threadManager = new CUATClientController();
                return threadManager;
            }
            return threadManager;
        }
        #endregion // Client Controller Creation and Check for Validity

        #region SetFormsToXPStyle
        /// <summary>
        /// Visual styles apply only when the major version is above 4 and the minor version above
        /// 0. Otherwise buttons get the flat style. Only controls whose direct base type is
        /// ButtonBase are changed, so nested or further-derived buttons are skipped.
        /// </summary>
        public void SetFormsToXPStyle(Control.ControlCollection formControls)
        {
            // Worked cases for the version test: 5.1 passes both parts and gets the System style.
            // 6.0 fails the minor-version part, and so does 10.0, so both fall through to the Flat
            // loop below. The single & evaluates both comparisons, which changes nothing here
            // because neither has side effects.
            if ((Environment.OSVersion.Version.Major > 4) & (Environment.OSVersion.Version.Minor > 0))
            {
                for (int index = 0; index < formControls.Count; index++)
                {
                    // In Windows Forms, Button, CheckBox and RadioButton derive directly from
                    // ButtonBase, so those three kinds of control pass this test.
                    if (formControls[index].GetType().BaseType == typeof(ButtonBase))
                    {
                        ((ButtonBase)formControls[index]).FlatStyle = FlatStyle.System;
                    }
                }
                // DoEvents lets the style change be processed before the form continues loading.
                Application.EnableVisualStyles();
                Application.DoEvents();
                // Returning here keeps the Flat loop below from overwriting the System style that
                // was just assigned.
                return;
            }
            // Reached only when the version test fails. On this path visual styles are not
            // enabled, and matching buttons get the Flat style.
            for (int index = 0; index < formControls.Count; index++)
            {
                if (formControls[index].GetType().BaseType == typeof(ButtonBase))
                {
                    ((ButtonBase)formControls[index]).FlatStyle = FlatStyle.Flat;
                }
            }
        }
        #endregion

        #region PUBLIC METHODS FOR USER VIEWS

        #region CreateView Dialog
        /// <summary>
        /// ShowDialog blocks until CustomViewForm closes. ViewName is then read from the form's
        /// setViewName, whichever way the dialog was closed.
        /// </summary>
        public void OnCreateView(object sender, EventArgs e, out String ViewName)			
		{
            CustomViewForm CV = new CustomViewForm();

            CV.Text =  CUATMainForm.stringTableRes.GetString("CREATE_VIEW");
            // The form receives its mode as the literal string "CREATE". OnEditView passes "EDIT"
            // and also sets IsPrinterGroup before opening the same form.
            CV.entryType = "CREATE";
            CV.ShowDialog();
            ViewName = CV.setViewName;
			
		}
        #endregion

        #region EditView Dialog
        /// <summary>
        /// Same flow as OnCreateView, except that IsPrinterGroup is handed to the form before
        /// ShowDialog opens it.
        /// </summary>
        public void OnEditView(object sender, EventArgs e, out string ViewName, bool IsPrinterGroup)			
		{
            CustomViewForm CV = new CustomViewForm();

            CV.Text = CUATMainForm.stringTableRes.GetString("EDIT_VIEW");
            CV.entryType = "EDIT";
            CV.IsPrinterGroup = IsPrinterGroup;
            CV.ShowDialog();
            ViewName = CV.setViewName;			
		}
        #endregion

        #region DeleteView Dialog
        /// <summary>
        /// Shows the delete dialog modally. No status or view name comes back to the caller from
        /// here.
        /// </summary>
        public void OnDeleteView(object sender, EventArgs e)			
		{
            CustomViewDeleteForm customViewDelfrm = new CustomViewDeleteForm();
            customViewDelfrm.ShowDialog();		
		}
		#endregion
        #endregion //Public Methods For User Views

        #region Public Methods For Client To Server Communication

        #region CreateView

        /// <summary>
        /// An empty serialized layout is reported as ERR_NO_VIEW without contacting the server.
        /// </summary>
        public int CreateView( string ViewName, CUILayout UILayout)
		{
			// The status starts as ERR_NO_ERROR and is overwritten at each step, first
			// serialization and then the remote save. The value returned is therefore from the
			// last step reached.
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR) ;
            string layoutStr = null;

            try
            {
                // Serialization runs on the client before any server call. A layout that cannot be
                // serialized never reaches the server, and the OPERATION_CANCELLED returned is
                // silent in DisplayError, so only the serialization message appears.
                layoutStr = UILayout.Serialize(null);
            }
            catch
            {
                DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }

            // A null or empty string is returned as ERR_NO_VIEW without any message from this
            // method; the caller decides whether to show that code through DisplayError.
            if ((layoutStr != null) && (layoutStr != ""))
            {
                try
                {
                    // Every layout call in this class passes null as its first argument:
                    // SaveLayout, GetLayout, DeleteLayout and GetAllLayoutNames. Here the view
                    // name and the serialized text follow it.
                    iStatus = remSvrObj.SaveLayout(null, ViewName, layoutStr);
                }
                catch
                {
                    DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                    return iStatus;
                }
            }
            else
                iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_VIEW);

			return iStatus;
		}
        #endregion

        #region ViewLayout

        /// <summary>
        /// UILayout stays null unless the server returns success and the layout text deserializes.
        /// A deserialization failure still returns the server's success code.
        /// </summary>
        public int GetLayout(string layoutName, out CUILayout UILayout)
        {
            string layoutStr = null;
            UILayout = null;
           
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR); 

            try
            {
                // layoutStr is read only when the returned status is ERR_NO_ERROR. With any other
                // status it is ignored and UILayout stays null.
                iStatus = remSvrObj.GetLayout(null, layoutName, out layoutStr);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }

            // Deserialization is tried only after success. A server error code therefore comes
            // back with UILayout still null and no message from this method.
            if (iStatus == Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
            {
                try
                {
                    UILayout = CUILayout.DeSerialize(layoutStr, false);
                }
                catch
                {
                    DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                }
            }
            return iStatus;
        }
        #endregion

        #region DeleteView
        public int DeleteView(string ViewName)
		{
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            try
            {
                // Whatever code the server returns is passed through unchanged. Only a thrown
                // exception is turned into a message and OPERATION_CANCELLED.
                iStatus = remSvrObj.DeleteLayout(null, ViewName);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
            return iStatus;		
		}
        #endregion

        #region GetLayoutNames
        public int GetLayoutNames(out string[] LayoutNames)			
		{
            string[] tempLayoutNames = null;
			LayoutNames = null;
			int noOflayouts = 0;			
			
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR); 
            try
            {
                // The count from the remote call is kept only in a local and then dropped.
                // LayoutNames is copied from the temporary array only on success, so a failed call
                // leaves it null.
                iStatus = remSvrObj.GetAllLayoutNames(null,  out tempLayoutNames, out noOflayouts);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
            if (iStatus == Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
			{
				LayoutNames=tempLayoutNames;
			}
			return iStatus;

		}
        #endregion


        #endregion // Public Methods For Client To Server Communication

        #region PUBLIC METHODS FOR DISCOVERY

        #region OnScheduleDiscovery Dialog
        public void OnScheduleDiscovery(object sender, EventArgs e)			
		{
            // Opens DiscoveryScheduleForm modally. Its DialogResult is not read and nothing is
            // returned to the caller.
            DiscoveryScheduleForm DC = new DiscoveryScheduleForm();
            DC.ShowDialog();			
		}
        #endregion OnScheduleDiscovery Dialog

        #region OnDiscoverySettings Dialog
        public void OnDiscoverySettings(object sender, EventArgs e)
		{
            // Opens the discovery settings form modally in the same way, with no result passed
            // back.
            DiscoverySettingsForm DS = new DiscoverySettingsForm();
            DS.ShowDialog();		
		}
		#endregion

        #endregion // Public Methods For Discovery

        #region Public Methods For Client To Server Communication

        #region GetBroadcastAddress
        public int GetBroadcastAddress(string ipAddress, out string broadCastAddress)
		{
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			broadCastAddress = null; 

            try
            {
                // broadCastAddress stays null unless the remote call returns normally and assigns
                // it. A thrown call leaves the null set above.
                iStatus = remSvrObj.GetBroadcastAddress(ipAddress, out broadCastAddress);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
			return iStatus;
		}
        #endregion

        #region StartDiscovery
        public int StartDiscovery(object sender, EventArgs e)
		{
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            try
            {
                // Only the start request is made here. The progress of the discovery is read
                // separately through GetDiscoveryStatus.
                iStatus = remSvrObj.StartDiscovery();

            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
             
			return iStatus;			
		}
        #endregion

        #region GetDiscoveryStatus
        /// <summary>
        /// discoveryStatus starts as DISCOVERY_NONE, so a failed call reports no discovery.
        /// </summary>
        public int GetDiscoveryStatus(out int discoveryStatus)
		{			
			discoveryStatus = Convert.ToInt32(DISCOVERY_STATES.DISCOVERY_NONE);
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			
            try
            {
                // The status code and the discovery state are separate values: the call can return
                // ERR_NO_ERROR while discoveryStatus holds any state the server reports.
                iStatus = remSvrObj.GetDiscoveryStatus(out discoveryStatus);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
			return iStatus;
		}
        #endregion


        #region GetDiscoveredNewPrinterModels
        public int GetDiscoveredNewPrinterModels(out string[] PrinterModels)
		{
			int noOfPrinters=0;
            PrinterModels = null;
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			
            try
            {
                // Despite this method's name, the call goes to the server's
                // GetSupportedPrinterModels, the same call OnSuppliesCost makes to fill its model
                // list. The model count is dropped.
                iStatus = remSvrObj.GetSupportedPrinterModels(out PrinterModels, out noOfPrinters);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
			return iStatus;
		}
        #endregion

        #region GetNewPrinterModels
        public int GetNewPrinterModels(out string[] PrinterModels)
        {
            int noOfPrinters = 0;
            PrinterModels = null;
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			
            try
            {
                // This wrapper goes to the server's GetDiscoveredNewPrinterModels. The two client
                // names are thus the reverse of the server calls they make, and a caller must
                // choose by the server call it needs.
                iStatus = remSvrObj.GetDiscoveredNewPrinterModels(out PrinterModels, out noOfPrinters);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
			return iStatus;
		}
		#endregion

        #region AddSupportedPrinterModels
        /// <summary>
        /// PrinterModels must not be null. Its length is read inside the try, so a null array shows
        /// up as a connection error.
        /// </summary>
        public int AddSupportedPrinterModels(string[] PrinterModels)
		{
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            try
            {
                // The length is passed next to the array because the remote signature takes both.
                // Since Length is read from the same array, the two always agree here.
                iStatus = remSvrObj.AddSupportedPrinterModels(PrinterModels, PrinterModels.Length);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
			return iStatus;
		}
        #endregion

        #region UpdateSupportedPrinterModels
        public int UpdateSupportedPrinterModels( string[] printerModelNames, int size )
		{
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            try
            {
                // Unlike AddSupportedPrinterModels, the caller supplies size, so the count sent is
                // whatever the caller passes and not necessarily printerModelNames.Length.
                iStatus = remSvrObj.UpdateNewPrinterModels(printerModelNames, size);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
            return iStatus;

		}
        #endregion

        #region GetDiscoveryScope
        public int GetDiscoveryScope(out string[] DiscoveryScope, out bool dType)
		{
			int noOfBroadCastAddresses=0;
            DiscoveryScope = null;
            // dType starts as true, so a thrown call reports true together with a null scope. The
            // count of broadcast addresses from the server is dropped.
            dType = true;
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			
            try
            {
                iStatus = remSvrObj.GetDiscoveryScope(out DiscoveryScope, out noOfBroadCastAddresses, out dType);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
			return iStatus;
		}
        #endregion

        #region GetPrinterModelsToDiscover
        public int GetPrinterModelsToDiscover(out string[] DiscoveryScope)
		{
			int noOfPrinters=0;
            DiscoveryScope = null;
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			
            try
            {
                // The output is named DiscoveryScope, but it carries the printer model names
                // returned by GetPrinterModelsToDiscover. The model count is dropped.
                iStatus = remSvrObj.GetPrinterModelsToDiscover(out DiscoveryScope, out noOfPrinters);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
			return iStatus;
		}
		#endregion

        #region SetDiscoveryScope
        /// <summary>
        /// A null scope array would likewise be reported as a connection failure.
        /// </summary>
        public int SetDiscoveryScope(string[] DiscoveryScope,bool dType)
		{
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			
            try
            {
                // DiscoveryScope.Length is sent as the count, together with dType. This is the
                // same shape of data that GetDiscoveryScope returns.
                iStatus = remSvrObj.SetDiscoveryScope(DiscoveryScope, DiscoveryScope.Length, dType);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
			return iStatus;
		}
        #endregion

        #region SetPrinetrsToDiscover
        public int SetPrinetrsToDiscover(string[] PrintersToDiscover)
		{
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			
            try
            {
                // PrintersToDiscover must not be null. A null array throws inside the try and is
                // reported as a connection failure with OPERATION_CANCELLED.
                iStatus = remSvrObj.SetPrinterModelsToDiscover(PrintersToDiscover, PrintersToDiscover.Length);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
			return iStatus;
		}
        #endregion

        #region GetDiscoverySchedule
        /// <summary>
        /// discSchedule is filled only on success. Errors thrown while deserializing are not caught
        /// here.
        /// </summary>
        public int GetDiscoverySchedule(out DiscoverySchedule discSchedule)
        {
            discSchedule = null;
            string discoveryScheduleXML;
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            try
            {
                // The schedule arrives as XML text. It is turned into a DiscoverySchedule below
                // only when the status is ERR_NO_ERROR, through DiscoverySchedule's own
                // deserializer.
                iStatus = remSvrObj.GetDiscoverySchedule(out discoveryScheduleXML);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
            if (iStatus == Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
            {
                discSchedule = DiscoverySchedule.DeSerializeDiscoverySchedule(discoveryScheduleXML);
            }
            return iStatus;

        }
        #endregion

        #region SetDiscoverySchedule
        /// <summary>
        /// The schedule is serialized before the remote call, so a serialization error propagates
        /// to the caller.
        /// </summary>
        public int SetDiscoverySchedule(DiscoverySchedule discSchedule)
		{
			string discoveryScheduleXML;
			int iStatus=Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

			discoveryScheduleXML = DiscoverySchedule.SerializeDiscoverySchedule(discSchedule);

             try
             {
                iStatus = remSvrObj.SetDiscoverySchedule(discoveryScheduleXML);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
            return iStatus;
		}
 
        #endregion
        #endregion //Public Methods For Client To Server Communication

        #region PUBLIC METHODS FOR DOWNLOAD

        #region OnScheduleDownload
        /// <summary>
        /// A group title and the selected node go to the dialog only for default or custom groups.
        /// Any other selection opens the general schedule with no node.
        /// </summary>
        public void OnScheduleDownload(object sender, EventArgs e, TreeNode selectedNode)			
		{
            ScheduleDownloadForm SD = new ScheduleDownloadForm();

            // A null selectedNode classifies as Nothing. It therefore takes the general branch
            // below without being dereferenced.
            PRINTER_TREE_NODE_TYPE selectedNodeType = GetPrinterTreeNodeType(selectedNode);

            if ((selectedNodeType == PRINTER_TREE_NODE_TYPE.DefaultGroup )|| (selectedNodeType == PRINTER_TREE_NODE_TYPE.CustomGroup))
            {
                // SCHEDULE_DOWNLOAD_TITLE_FOR is a format string whose {0} receives the group
                // node's text.
                SD.Text = String.Format(CUATMainForm.stringTableRes.GetString("SCHEDULE_DOWNLOAD_TITLE_FOR"), selectedNode.Text);
                SD.selectedNode = selectedNode;
            }
            else
            {
                SD.Text = CUATMainForm.stringTableRes.GetString("SCHEDULE_DOWNLOAD_TITLE");
                SD.selectedNode = null;
            }
            // The dialog gets either the group node or null, and both title and node are set
            // before it opens.
            SD.ShowDialog();			
		}
        #endregion

        #region DownloadSettings Dialog 
        public void OnDownloadSettings()
		{
            // Opens the CCommunityName dialog modally; nothing is returned to the caller.
            CCommunityName communityName = new CCommunityName();
            communityName.ShowDialog();			
		}
        #endregion

        #endregion // Public Methods For Download

        #region Public Methods For Client To Server Communication

        #region GetScheduleDownload
        public int GetScheduleDownload( string printerGroupName, out JobDataDownloadSchedule DownloadSchedule)
		{
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			string downloadScheduleXML = null;
			DownloadSchedule = null;
            try
            {
                // The first lookup uses the caller's group name. An empty name asks directly for
                // the schedule stored under "", which is also where the fallback below looks.
                iStatus = remSvrObj.GetJobDataDownloadSchedule(printerGroupName , out downloadScheduleXML);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
			if (iStatus == Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
			{
                // When a named group has no schedule of its own, the lookup is retried with an
                // empty group name. That falls back to the schedule stored under "", and the call
                // gives up with OPERATION_CANCELLED only when neither exists.
                if (string.IsNullOrEmpty(downloadScheduleXML) && (printerGroupName != ""))
                {
                    try
                    {
                        // Only the local copy of printerGroupName changes. The argument is passed
                        // by value, so the caller's variable is not affected.
                        printerGroupName = "";
                        iStatus = remSvrObj.GetJobDataDownloadSchedule(printerGroupName, out downloadScheduleXML);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                        iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                        return iStatus;
                    }

                    // Worked case: group "G" has no schedule of its own, so the second call runs
                    // with "". If that call returns XML, the schedule stored under "" is
                    // deserialized below and returned for G. If it returns nothing,
                    // OPERATION_CANCELLED comes back with DownloadSchedule still null.
                    if (iStatus == Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
                    {
                        if (string.IsNullOrEmpty(downloadScheduleXML))
                            return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                    }
                }
				// Reached with either the first XML or the fallback XML. Deserialization errors
				// are not caught here and propagate to the caller.
				DownloadSchedule = JobDataDownloadSchedule.DeSerializeDownloadSchedule(downloadScheduleXML);
			}

			return iStatus;

		}
        #endregion

        #region SetScheduleDownload
        /// <summary>
        /// The schedule is stored under its own printerGroupName, so that field chooses which group
        /// the schedule replaces.
        /// </summary>
        public int SetScheduleDownload(JobDataDownloadSchedule DownloadSchedule)
		{
			int iStatus=Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

			// Serialization happens before the try, so a failure there throws to the caller
			// instead of showing a message.
			string downloadScheduleXML=JobDataDownloadSchedule.SerializeDownloadSchedule(DownloadSchedule);

            try
            {
                iStatus = remSvrObj.SetJobDataDownloadSchedule(DownloadSchedule.printerGroupName, downloadScheduleXML);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return iStatus;
            }
			return iStatus;
		}
        #endregion

        #region EnableDisableDownloading
		public int EnableDisableDownloading(CPrinter Printer,bool bAction)
		{
			int status=Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            try
            {
                // Only the printer's MacAddress is sent. bAction is passed unchanged as the second
                // argument of EnablePrinter.
                status = remSvrObj.EnablePrinter(Printer.MacAddress, bAction);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                status = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                return status;
            }
            return status;
		}
        #endregion
        #endregion //Public Methods For Client To Server Communication

        #region Public Methods For Client To Server Communication

        #region GetSNMPComunityName
        /// <summary>
        /// Unlike most wrappers, a remoting failure here returns the initial no-error code after
        /// showing the message.
        /// </summary>
        public int GetSNMPComunityName(out string CommunityName, out string CSVFilePath, out bool IsCSVEnabled)
        {
            CommunityName = null;
            CSVFilePath = null;
            // IsCSVEnabled starts as true, so a failed call reports CSV as enabled while both
            // strings are null.
            IsCSVEnabled = true;
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            try
            {
                iStatus = remSvrObj.GetSNMPCommunityName(out CommunityName, out CSVFilePath, out IsCSVEnabled);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return iStatus;
            }
            return iStatus;
        }
        #endregion

        #region SetSNMPCommunityName
        /// <summary>
        /// As with the getter, a remoting failure returns the no-error code after showing the
        /// message.
        /// </summary>
        public int SetSNMPCommunityName(string CommunityName, string CSVFilePath, bool IsCSVEnabled)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            try
            {
                // All three settings travel in one call, and the server's status is returned
                // unchanged.
                iStatus = remSvrObj.SetSNMPCommunityName(CommunityName, CSVFilePath, IsCSVEnabled);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return iStatus;
            }
            return iStatus;
        }
		#endregion

        #endregion // Public Methods For Client To Server Communication

        #region PUBLIC METHODS FOR SUPPLIES COST

        #region OnSuppliesCost Dialog
        /// <summary>
        /// The model list is filled from the server's supported models. An empty SelPrinterModel,
        /// or a model not in the list, selects the first model, which needs at least one.
        /// </summary>
        public void OnSuppliesCost(object sender, EventArgs e, string SelPrinterModel)
        {
            ConsumableCostForm CC = new ConsumableCostForm();

            string[] PrinterModelslist = null;
            int noOfModels = 0;
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            try
            {
                // This is the same remote call that GetDiscoveredNewPrinterModels wraps, made
                // directly on the proxy here.
                iStatus = remSvrObj.GetSupportedPrinterModels(out PrinterModelslist, out noOfModels);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
            }

            // If the call throws, iStatus keeps ERR_NO_ERROR and the list stays null. Neither
            // branch then fills the combo box, and the cost form opens empty after the connection
            // message.
            if (iStatus != Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
            {
                // A server error is shown, and the form still opens, with no models listed.
                DisplayError((int)iStatus);
            }
            else if ((iStatus == Convert.ToInt32(ERRORCODES.ERR_NO_ERROR)) && (PrinterModelslist != null))
            {
                foreach (string modelName in PrinterModelslist)
                {
                    CC.PrinterModelscomboBox.Items.Add(modelName);
                }
                // Worked example: with models A and B listed, SelPrinterModel "B" is found at
                // index 1 and shown. "C" gives -1, and an empty string meets the first test; both
                // show A.
                if (SelPrinterModel == "" || CC.PrinterModelscomboBox.Items.IndexOf(SelPrinterModel) == -1)
                {
                    CC.PrinterModelscomboBox.Text = CC.PrinterModelscomboBox.Items[0].ToString();
                }
                else
                {
                    CC.PrinterModelscomboBox.Text = CC.PrinterModelscomboBox.Items[CC.PrinterModelscomboBox.Items.IndexOf(SelPrinterModel)].ToString();
                }
            }
            // The form opens in every case above, with or without models in its list.
            CC.ShowDialog();			
		}
		#endregion
        #endregion // Public Methods For Supplies Cost

        #region Public Methods For Client To Server Communication

        #region EditSuppliesCost
        /// <summary>
        /// Costs are sent as XmlSerializer XML. A serialization failure returns OPERATION_CANCELLED
        /// before any server call.
        /// </summary>
        public int EditSuppliesCost(CConsumableCostCollection ConsumableCostCollection)
		{
			int status = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			string consumableCostXML=null;

			// StringWriter collects the XmlSerializer output in memory. Its text is taken before
			// Close, and the same writer is closed in the catch if serialization throws.
			TextWriter consumableCostNewXML=new StringWriter();
			try
            {
				XmlSerializer serializer=new XmlSerializer(typeof(CConsumableCostCollection));
				serializer.Serialize(consumableCostNewXML,ConsumableCostCollection);
				consumableCostXML=consumableCostNewXML.ToString();
                consumableCostNewXML.Close();
            }
            catch
            {
                if (consumableCostNewXML != null)
                    consumableCostNewXML.Close();
                DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }
			// status is still ERR_NO_ERROR here in every case, because the serialization step
			// either leaves it alone or returns. The server call therefore always follows a
			// successful serialization.
			if (status == Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
			{
                try
                {
                    // The cost XML goes to the server with a null first argument, and the server's
                    // status is returned unchanged.
                    status = remSvrObj.UpdateNewCost(null, consumableCostXML);
                }
                catch
                {
                    DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                }
			}
			return status;
		}
		#endregion

        #region SetCapacityConstants
        /// <summary>
        /// Same shape as EditSuppliesCost, for capacity values. The collection is serialized in
        /// memory, OPERATION_CANCELLED is returned if that fails, and otherwise the XML is sent and
        /// the server's code returned.
        /// </summary>
        public int SetCapacityConstants(CConsumableCapacityCollection ConsumableCapacityCollection)
        {
            string consumableCapacityXML = null;
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            TextWriter consumableCapacityNewXML = new StringWriter();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CConsumableCapacityCollection));
                serializer.Serialize(consumableCapacityNewXML, ConsumableCapacityCollection);
                consumableCapacityXML = consumableCapacityNewXML.ToString();
                consumableCapacityNewXML.Close();
            }
            catch
            {
                if (consumableCapacityNewXML != null)
                    consumableCapacityNewXML.Close();

                DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }
            try
            {
                iStatus = remSvrObj.UpdateConsumableCapacity(null, consumableCapacityXML);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }

            return iStatus;
        }
        #endregion

        #region GetConsumableCostWebURL
        public int GetConsumableCostWebURL(string printerModel, out string URL)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR); ;
            URL = null;

            try
            {
                // URL stays null unless the call returns normally. The server's code comes back as
                // is, and a thrown call returns OPERATION_CANCELLED.
                iStatus = remSvrObj.GetConsumableCostURL(printerModel, out URL);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }

            return iStatus;
        }
        #endregion

        #region GetConsumableCost
        /// <summary>
        /// Returns null on a remoting, server or deserialization failure, each after showing its
        /// error, so callers must check for null.
        /// </summary>
        public CConsumableCostCollection GetConsumableCost(string printerModel)
        {
            CConsumableCostCollection currentConsumableCosts = null;
            string consumableCostXML = null;
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR); ;

            try
            {
                // The call sends a null first argument and the model name, and receives the
                // current costs as XML.
                iStatus = remSvrObj.GetCurrentCost(null, printerModel, out consumableCostXML);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
            }

            // Traced failure: if the call throws, iStatus is still ERR_NO_ERROR and
            // consumableCostXML is null. The else branch runs, StringReader rejects the null, and
            // the serialization message follows the connection message.
            if (iStatus != Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
            {
                DisplayError((int)iStatus);
            }
            else
            {
                try
                {
                    // The reply is read as a CConsumableCostCollection. EditSuppliesCost writes
                    // costs with a serializer for the same type, so both directions share one XML
                    // shape.
                    XmlSerializer serializer = new XmlSerializer(typeof(CConsumableCostCollection));
                    TextReader reader = new StringReader(consumableCostXML);
                    currentConsumableCosts = (CConsumableCostCollection)serializer.Deserialize(reader);
                    reader.Close();
                }
                catch
                {
                    DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                }
            }
            return currentConsumableCosts;
        }

        /// <summary>
        /// Same as the single-model version, but fetches costs for several models in one call.
        /// </summary>
        public CConsumableCostCollection GetConsumableCost(System.Collections.ArrayList printerModelsList)
        {
            CConsumableCostCollection currentConsumableCosts = null;
            string consumableCostXML = null;
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR); ;

            try
            {
                // This overload sends the whole ArrayList of models in one remote call to a server
                // method of the same name. Parsing and error handling are the same as in the
                // single-model version.
                iStatus = remSvrObj.GetCurrentCost(null, printerModelsList, out consumableCostXML);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
            }

            if (iStatus != Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
            {
                DisplayError((int)iStatus);
            }
            else
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CConsumableCostCollection));
                    TextReader reader = new StringReader(consumableCostXML);
                    currentConsumableCosts = (CConsumableCostCollection)serializer.Deserialize(reader);
                    reader.Close();
                }
                catch
                {
                    DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                }
            }
            return currentConsumableCosts;
        }
        #endregion

        #endregion // Public Methods For Client To Server Communication

        #region PUBLIC METHODS FOR PRINTER TREEVIEW

        #region OnRefreshPrinters
        public int OnRefreshPrinters(TreeView PrinterTreeView)
        {
            // The out argument replaces the PrinterGroupCollection field directly, so a failed
            // call leaves the field null.
            int iStatus = GetPrinterGroups(out PrinterGroupCollection);

            try
            {
                // A failed fetch returns before the map and the tree are touched, so both still
                // reflect the previous refresh even though PrinterGroupCollection has already been
                // replaced.
                if (iStatus != Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
                {
                    return iStatus;
                }

                // The MAC-to-name map is rebuilt from model groups only, before the tree: the
                // rebuild selects a node, which fills the grid from this map. Each printer appears
                // in exactly one model group, so Hashtable.Add does not meet duplicates. A printer
                // listed twice would throw and land in the catch below.
                printerNamebyMacAddress.Clear();

                // Only model groups feed the map. A printer that can be reached only through a
                // custom group gets no name in the grid.
                for (int index = 0; index < PrinterGroupCollection.Count; index++)
                {
                    if (PrinterGroupCollection[index].IsModelGroup)
                    {
                        foreach (CPrinter printer in PrinterGroupCollection[index].printerCollection)
                        {
                            printerNamebyMacAddress.Add(printer.MacAddress, printer.PrinterName);
                        }
                    }
                }
                // The tree is redrawn from the field just replaced. UpdatePrintersTreeView has its
                // own catch, so a failure inside it shows a message there and this method still
                // returns below.
                UpdatePrintersTreeView(PrinterTreeView);

                // An empty group list is reported as OPERATION_CANCELLED, even though the tree has
                // already been redrawn with empty roots.
                if (PrinterGroupCollection.Count == 0)
                {
                    return (int)ERRORCODES.OPERATION_CANCELLED;
                }

                return (int)iStatus;
            }
            catch (Exception exp)
            {
                if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                    MessageBox.Show(exp.Message, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                else
                    MessageBox.Show(exp.Message);
            }
            return iStatus;

        }
        #endregion

        #region UpdatePrintersTreeView
        public void UpdatePrintersTreeView(TreeView PrinterTreeView)
        {
            try
            {
                PrinterTreeView.Nodes.Clear();
                // Mono keeps a selected printer as SelectedNode after the clear; no old node stays selected.
                PrinterTreeView.SelectedNode = null;
                TreeNode defaultGroupsNode = new TreeNode(CUATMainForm.stringTableRes.GetString("DEFAULT_PRINTER_GROUP_NAME"));
                TreeNode customGroupsNode = new TreeNode(CUATMainForm.stringTableRes.GetString("CUSTOM_PRINTER_GROUP_NAME"));
                TreeNode manualGroupsNode = new TreeNode(CUATMainForm.stringTableRes.GetString("MANUAL_PRINTER_GROUP_NAME"));

                // Three candidate nodes are made for every group, one per root, all tagged with
                // the same CPrinterGroup. Only the model-group nodes that receive children are
                // attached, and the custom node is attached for every non-model group.
                for (int index = 0; index < PrinterGroupCollection.Count; index++)
                {
                    TreeNode subManualDefaultGroupNode = new TreeNode(PrinterGroupCollection[index].GroupName);
                    subManualDefaultGroupNode.Tag = PrinterGroupCollection[index];

                    TreeNode subDefaultGroupNode = new TreeNode(PrinterGroupCollection[index].GroupName);
                    subDefaultGroupNode.Tag = PrinterGroupCollection[index];

                    TreeNode subCustomGroupNode = new TreeNode(PrinterGroupCollection[index].GroupName);
                    subCustomGroupNode.Tag = PrinterGroupCollection[index];
                    for (int inner = 0; inner < PrinterGroupCollection[index].printerCollection.Count; inner++)
                    {
                        // One node per printer, tagged with its CPrinter, so
                        // GetPrinterTreeNodeType and the grid fill can read the printer back from
                        // the selection.
                        TreeNode subNode = new TreeNode(PrinterGroupCollection[index].printerCollection[inner].PrinterName);
                        subNode.Tag = PrinterGroupCollection[index].printerCollection[inner];
                        if (PrinterGroupCollection[index].IsModelGroup)
                        {
                            // A printer in a model group can appear under the manual branch, the
                            // default branch, both, or neither. Manual holds printers that cannot
                            // download and have no download state. Default holds those with a
                            // pending download.
                            if ((!PrinterGroupCollection[index].printerCollection[inner].CanDownload) && (PrinterGroupCollection[index].printerCollection[inner].DownloadStatus == Convert.ToInt32(DOWNLOAD_STATES.DOWNLOAD_NONE)))
                            {
                                subManualDefaultGroupNode.Nodes.Add(subNode);
                            }
                            if (PrinterGroupCollection[index].printerCollection[inner].DownloadStatus == Convert.ToInt32(DOWNLOAD_STATES.DOWNLOAD_PENDING))
                            {
                                subDefaultGroupNode.Nodes.Add(subNode);
                            }
                        }
                        else
                            subCustomGroupNode.Nodes.Add(subNode);

                    }
                    // Model group nodes are added only when they received at least one printer, so
                    // empty groups do not show under the default or manual roots.
                    if (PrinterGroupCollection[index].IsModelGroup)
                    {
                        if (subManualDefaultGroupNode.Nodes.Count > 0)
                            manualGroupsNode.Nodes.Add(subManualDefaultGroupNode);

                        if (subDefaultGroupNode.Nodes.Count > 0)
                            defaultGroupsNode.Nodes.Add(subDefaultGroupNode);
                    }
                    else
                    {
                        // Label editing is turned on only when a custom group exists, since only
                        // custom groups are meant to be renamed in place.
                        PrinterTreeView.LabelEdit = true;
                        customGroupsNode.Nodes.Add(subCustomGroupNode);
                    }

                }
                // The three roots are expanded here, before they are attached to the TreeView in
                // the fixed order below.
                defaultGroupsNode.Expand();
                customGroupsNode.Expand();
                manualGroupsNode.Expand();
                // Root order is default, custom, manual. Other methods find the custom groups with
                // Nodes[0].NextNode, so this order must be kept.
                PrinterTreeView.Nodes.Add(defaultGroupsNode);
                PrinterTreeView.Nodes.Add(customGroupsNode);
                PrinterTreeView.Nodes.Add(manualGroupsNode);
            }
            catch (Exception exp)
            {
                // An exception inside the loop leaves the tree empty, because it was cleared first
                // and the roots are attached only at the end.
                if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                    MessageBox.Show(exp.Message, "UsageAnalysisTool", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                else
                    MessageBox.Show(exp.Message, "UsageAnalysisTool");
            }

        }

        #endregion
        #endregion  // Public methods for printer treeview

        #region Public Methods for client to Server communication for printer  treeview

        #region GetPrinterGroups
        /// <summary>
        /// Returns -1 on a remoting failure. If the XML cannot be read, the server's success code
        /// is still returned with prnGroups null.
        /// </summary>
        public int GetPrinterGroups(out CPrinterGroupCollection prnGroups)
        {
            prnGroups = null;
            string prnGroupsXML = null;
            CPrinterGroupCollection printerGroups = new CPrinterGroupCollection();
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            try
            {
                // The groups arrive as one XML string, which is deserialized as a
                // CPrinterGroupCollection below only when the status is ERR_NO_ERROR.
                iStatus = remSvrObj.GetPrinterGroups(out prnGroupsXML);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            if (iStatus == Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
            {
                try
                {
                    // Building the XmlSerializer and calling Deserialize both sit inside the try.
                    // A malformed reply or a null string therefore ends in the serialization
                    // message.
                    XmlSerializer serializer = new XmlSerializer(typeof(CPrinterGroupCollection));
                    TextReader reader = new StringReader(prnGroupsXML);
                    prnGroups = (CPrinterGroupCollection)serializer.Deserialize(reader);
                    reader.Close();
                }
                catch
                {
                    DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                }
            }
            return iStatus;
        }
        #endregion

        #region AddPrinterGroup
        public int AddPrinterGroup(string GroupName)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            try
            {
                // The server's code is returned unchanged for the caller to show with
                // DisplayError. Only a thrown call is reported here, and it returns -1.
                iStatus = remSvrObj.AddPrinterGroup(GroupName);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            return iStatus;
        }
        #endregion

        #region DeletePrinterGroup
        public int DeletePrinterGroup(string GroupName)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            try
            {
                // RemovePrinterGroup is the server's name for deleting a group; its status passes
                // straight through.
                iStatus = remSvrObj.RemovePrinterGroup(GroupName);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            return iStatus;
        }
        #endregion

        #region RenamePrinterGroupName
        public int RenamePrinterGroupName(string OldGroupName, string NewGroupName)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            try
            {
                // The old and new names are sent exactly as given, and the server's code is
                // returned.
                iStatus = remSvrObj.RenamePrinterGroup(OldGroupName, NewGroupName);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            return iStatus;
        }
        #endregion

        #region onAddToGroup
        public int onAddToGroup(TreeView PrinterTreeView)
        {
            GroupList frmGroupList = new GroupList();
            TreeNode groupsNode = new TreeNode();
            CPrinterCollection printers = new CPrinterCollection();
            int status = 0;

            // The selected node's type decides which printers are collected and which groups are
            // offered. A type not listed below, such as a root or Nothing, leaves printers empty
            // and the list unfilled.
            PRINTER_TREE_NODE_TYPE printerTreeNodeType = GetPrinterTreeNodeType(PrinterTreeView.SelectedNode);

            // Nodes[0].NextNode is the custom-groups root because UpdatePrintersTreeView adds
            // default, then custom, then manual.
            groupsNode = PrinterTreeView.Nodes[0].NextNode;
            switch (printerTreeNodeType)
            {
                case PRINTER_TREE_NODE_TYPE.DefaultGroup:
                case PRINTER_TREE_NODE_TYPE.CustomGroup:
                case PRINTER_TREE_NODE_TYPE.ManualGroup:
                    // When the source is a group node, every custom group is offered. For a custom
                    // group this includes the group itself.
                    for (int index = 0; index < groupsNode.Nodes.Count; index++)
                    {
                        frmGroupList.GroupslistBox.Items.Add(groupsNode.Nodes[index].Text);
                    }
                    // When a group node is selected, all of its printer children are sent
                    // together. A printer node sends just that printer.
                    if (PrinterTreeView.SelectedNode.Tag.ToString() == "Obrefen.UAT.BusinessObjects.CPrinterGroup")
                    {
                        for (int index = 0; index < PrinterTreeView.SelectedNode.Nodes.Count; index++)
                        {
                            // The children are the printers shown under the selected node. For
                            // default and manual groups this is only the subset that met the
                            // download-state tests when the tree was built.
                            printers.Add((CPrinter)PrinterTreeView.SelectedNode.Nodes[index].Tag);
                        }
                    }
                    break;
                case PRINTER_TREE_NODE_TYPE.DefaultPrinter:
                case PRINTER_TREE_NODE_TYPE.ManualPrinter:
                    for (int index = 0; index < groupsNode.Nodes.Count; index++)
                    {
                        frmGroupList.GroupslistBox.Items.Add(groupsNode.Nodes[index].Text);
                    }
                    // A default or manual printer node sends just its own CPrinter, and every
                    // custom group is offered as a target.
                    printers.Add((CPrinter)PrinterTreeView.SelectedNode.Tag);
                    break;
                case PRINTER_TREE_NODE_TYPE.CustomPrinter:
                    for (int index = 0; index < groupsNode.Nodes.Count; index++)
                    {
                        // For a custom printer, its current group is left off the list of targets.
                        if (PrinterTreeView.SelectedNode.Parent.Text != groupsNode.Nodes[index].Text)
                        {
                            frmGroupList.GroupslistBox.Items.Add(groupsNode.Nodes[index].Text);
                        }
                    }
                    printers.Add((CPrinter)PrinterTreeView.SelectedNode.Tag);
                    break;

            }
            // Selects the first list item. This throws if the list is empty, for example when no
            // custom groups exist.
            frmGroupList.GroupslistBox.SelectedIndex = 0;
            // The {0} in ADD_TO_GROUP_STRING receives the selected node's text, whether it names a
            // group or a printer.
            frmGroupList.Printerlabel.Text = String.Format(CUATMainForm.stringTableRes.GetString("ADD_TO_GROUP_STRING"), PrinterTreeView.SelectedNode.Text);
            frmGroupList.Text = CUATMainForm.stringTableRes.GetString("ADD_TO_GROUP");

            if (frmGroupList.ShowDialog() == DialogResult.OK)
            {
                status = 0;
                // Each selected group gets its own server call, and only the last call's status is
                // returned. Earlier failures show their own message through the server's codes but
                // are not returned.
                for (int index = 0; index < frmGroupList.GroupslistBox.SelectedItems.Count; index++)
                {
                    // The same printers collection is serialized again for each chosen destination
                    // through AddPrintersToGroup.
                    status = AddPrintersToGroup(printers, frmGroupList.GroupslistBox.SelectedItems[index].ToString());
                }
                return status;
            }
            else
            {
                // Cancelling or closing the dialog returns OPERATION_CANCELLED, which DisplayError
                // ignores.
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }
        }
        #endregion

        #region AddPrintersToGroup
        /// <summary>
        /// If serialization fails, the partly written text is still sent when the collection is not
        /// null.
        /// </summary>
        public int AddPrintersToGroup(CPrinterCollection PrinterCollection, string group)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            TextWriter printersXML = new StringWriter();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CPrinterCollection));
                serializer.Serialize(printersXML, PrinterCollection);
                printersXML.Close();
            }
            catch
            {
                if (printersXML != null)
                    printersXML.Close();
                DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
            }

            if (PrinterCollection != null)
            {
                try
                {
                    // StringWriter keeps its text after Close, so ToString still returns the
                    // serialized XML even though the writer was closed in the try.
                    iStatus = remSvrObj.AddPrintersToGroup(printersXML.ToString(), group);
                }
                catch
                {
                    DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    return -1;
                }
                return iStatus;
            }
            // A null collection returns OPERATION_CANCELLED without any server call.
            return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
        }
        #endregion

        #region OnAddPrinters
        /// <summary>
        /// The picker shows the default and manual branches built the same way as the main tree.
        /// The chosen printers come back in PrinterslistBox.Tag and are added to the selected
        /// node's group.
        /// </summary>
        public int OnAddPrinters(TreeView PrinterTreeView)
        {
            TreeSelection frmSelectPrinters = new TreeSelection();
            // The picker tree is built from the same PrinterGroupCollection, with the same
            // download-state tests as UpdatePrintersTreeView, but it has no custom root.
            frmSelectPrinters.DefaultPrintertreeView.Nodes.Clear();
            TreeNode defaultGroupsNode = new TreeNode(CUATMainForm.stringTableRes.GetString("DEFAULT_PRINTER_GROUP_NAME"));
            TreeNode manualGroupsNode = new TreeNode(CUATMainForm.stringTableRes.GetString("MANUAL_PRINTER_GROUP_NAME"));

            for (int index = 0; index < PrinterGroupCollection.Count; index++)
            {
                TreeNode subManualDefaultGroupNode = new TreeNode(PrinterGroupCollection[index].GroupName);
                subManualDefaultGroupNode.Tag = PrinterGroupCollection[index];

                TreeNode subDefaultGroupNode = new TreeNode(PrinterGroupCollection[index].GroupName);
                subDefaultGroupNode.Tag = PrinterGroupCollection[index];
                // Printers of custom groups are skipped, because only the model-group branch adds
                // children and there is no else.
                for (int inner = 0; inner < PrinterGroupCollection[index].printerCollection.Count; inner++)
                {
                    TreeNode subNode = new TreeNode(PrinterGroupCollection[index].printerCollection[inner].PrinterName);
                    subNode.Tag = PrinterGroupCollection[index].printerCollection[inner];
                    if (PrinterGroupCollection[index].IsModelGroup)
                    {
                        if ((!PrinterGroupCollection[index].printerCollection[inner].CanDownload) && (PrinterGroupCollection[index].printerCollection[inner].DownloadStatus == Convert.ToInt32(DOWNLOAD_STATES.DOWNLOAD_NONE)))
                        {
                            subManualDefaultGroupNode.Nodes.Add(subNode);
                        }
                        if (PrinterGroupCollection[index].printerCollection[inner].DownloadStatus == Convert.ToInt32(DOWNLOAD_STATES.DOWNLOAD_PENDING))
                        {
                            subDefaultGroupNode.Nodes.Add(subNode);
                        }
                    }
                }
                if (PrinterGroupCollection[index].IsModelGroup)
                {
                    if (subManualDefaultGroupNode.Nodes.Count > 0)
                        manualGroupsNode.Nodes.Add(subManualDefaultGroupNode);

                    if (subDefaultGroupNode.Nodes.Count > 0)
                        defaultGroupsNode.Nodes.Add(subDefaultGroupNode);
                }
            }
            defaultGroupsNode.Expand();
            manualGroupsNode.Expand();
            frmSelectPrinters.DefaultPrintertreeView.Nodes.Add(defaultGroupsNode);
            frmSelectPrinters.DefaultPrintertreeView.Nodes.Add(manualGroupsNode);
            // ADD_PRINTER_LABEL names the main tree's selected node, so a node must be selected
            // before this runs.
            frmSelectPrinters.Text = String.Format(CUATMainForm.stringTableRes.GetString("ADD_PRINTER_LABEL"), PrinterTreeView.SelectedNode.Text);

            if (frmSelectPrinters.ShowDialog() == DialogResult.OK)
            {
                CPrinterCollection selectedPrinters = new CPrinterCollection();
                int iStatus = 0;
                // The empty collection created on the line before is replaced by the reference the
                // picker left in PrinterslistBox.Tag. A null or empty result counts as a cancel.
                selectedPrinters = (CPrinterCollection)frmSelectPrinters.PrinterslistBox.Tag;
                if ((selectedPrinters != null) && (selectedPrinters.Count > 0))
                {
                    // The destination is the main tree's selected node text, passed to AddPrinters
                    // as the group name.
                    iStatus = AddPrinters(selectedPrinters, PrinterTreeView.SelectedNode.Text);
                    return iStatus;
                }
                else
                {
                    return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
                }
            }
            else
            {
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }
        }
        #endregion

        #region OnAddPrintersByIP
        public int OnAddPrintersByIP(TreeView PrinterTreeView)
        {
            AddPrintersByIP frmAddPrintersByIP = new AddPrintersByIP();
            // The form gets a reference to the main printer tree before it opens. Here only its
            // DialogResult is turned into a status.
            frmAddPrintersByIP.PrinterTreeView = PrinterTreeView;
            if (frmAddPrintersByIP.ShowDialog() == DialogResult.OK)
            {
                return Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            }
            else
            {
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }
        }
        #endregion

        #region AddPrintersByIP
        /// <summary>
        /// A non-null but empty address list returns success without calling the server. Null
        /// returns OPERATION_CANCELLED.
        /// </summary>
        public int AddPrintersByIP(string[] IPAdresses, TreeView PrinterTreeView)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            if (IPAdresses != null)
            {
                if (IPAdresses.Length > 0)
                {
                    try
                    {
                        // The group name is taken from the selected node of the tree passed in.
                        // All addresses go to the server in one call.
                        iStatus = remSvrObj.AddPrinterByIP(IPAdresses, PrinterTreeView.SelectedNode.Text);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                        return -1;
                    }
                }
                return iStatus;
            }
            else
            {
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }
        }
        #endregion
        #region AddPrinters
        public int AddPrinters(CPrinterCollection PrinterCollection, string group)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            TextWriter printersXML = new StringWriter();
            // Unlike AddPrintersToGroup, a serialization failure here returns -1 and nothing is
            // sent.
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CPrinterCollection));
                serializer.Serialize(printersXML, PrinterCollection);
                printersXML.Close();
            }
            catch
            {
                DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                return -1;
            }

            try
            {
                iStatus = remSvrObj.AddPrintersToGroup(printersXML.ToString(), group);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            return iStatus;
        }
        #endregion

        #region OnRemovePrinterFromGroup
        public int OnRemovePrinterFromGroup(TreeNode SelectedNode, string group)
        {
            // SelectedNode must be a printer node, because its Tag is cast to CPrinter before any
            // other check.
            CPrinter prnToDelete = (CPrinter)SelectedNode.Tag;
            bool isManual = false;
            PRINTER_TREE_NODE_TYPE nodeType = GetPrinterTreeNodeType(SelectedNode);
            // The manual flag tells the server that the printer is being removed from the manual
            // branch rather than from a custom group.
            if ((nodeType == PRINTER_TREE_NODE_TYPE.ManualRoot) || (nodeType == PRINTER_TREE_NODE_TYPE.ManualGroup) || (nodeType == PRINTER_TREE_NODE_TYPE.ManualPrinter))
            {
                isManual = true;
            }

            Int32 iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR); ;
            MessageBoxButtons MsgBoxButts = MessageBoxButtons.OKCancel;
            // The confirmation text is CONFIRM_DELETE with the node text appended directly, with
            // no separator added.
            DialogResult DlgResult;
            // For culture 1037 every message box is shown right-aligned with right-to-left
            // reading. The same branch repeats throughout this class.
            if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                DlgResult = MessageBox.Show(CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE") + SelectedNode.Text, CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE_TITLE"), MsgBoxButts, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
            else
                DlgResult = MessageBox.Show(CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE") + SelectedNode.Text, CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE_TITLE"), MsgBoxButts);

            if (DlgResult == DialogResult.OK)
            {
                try
                {
                    // The server receives the printer only by MacAddress. The group comes from the
                    // caller, not from the node.
                    iStatus = remSvrObj.RemovePrinterFromGroup(prnToDelete.MacAddress, group, isManual);
                }
                catch
                {
                    DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    return -1;
                }
            }
            else
            {
                // Choosing Cancel returns OPERATION_CANCELLED, for which DisplayError shows
                // nothing.
                iStatus = Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }
            return iStatus;
        }
        #endregion

        #region OnMoveToGroup
        public int OnMoveToGroup(TreeView PrinterTreeView)
        {
            GroupList frmGroupList = new GroupList();
            // Destinations are the custom groups other than the printer's current parent, compared
            // by node text.
            TreeNode groupsNode = PrinterTreeView.Nodes[0].NextNode;
            for (int index = 0; index < groupsNode.Nodes.Count; index++)
            {
                if (PrinterTreeView.SelectedNode.Parent.Text != groupsNode.Nodes[index].Text)
                {
                    frmGroupList.GroupslistBox.Items.Add(groupsNode.Nodes[index].Text);
                }
            }
            // As above, the first remaining group is preselected, so at least one other custom
            // group must exist.
            frmGroupList.GroupslistBox.SelectedIndex = 0;
            // A move goes to exactly one destination group.
            frmGroupList.GroupslistBox.SelectionMode = System.Windows.Forms.SelectionMode.One;
            frmGroupList.Printerlabel.Text = String.Format(CUATMainForm.stringTableRes.GetString("MOVE_TO_GROUP_LABEL"), PrinterTreeView.SelectedNode.Text);
            frmGroupList.Text = CUATMainForm.stringTableRes.GetString("MOVE_TO_GROUP");

            if (frmGroupList.ShowDialog() == DialogResult.OK)
            {
                int status = 0;
                // The printer comes from the selected node's Tag, so the selection is expected to
                // be a printer node.
                CPrinter movePrinter = (CPrinter)PrinterTreeView.SelectedNode.Tag;
                try
                {
                    // The source group is the selected printer's parent node text, so the
                    // selection must be a printer under a custom group.
                    status = remSvrObj.MovePrinter(movePrinter.MacAddress, PrinterTreeView.SelectedNode.Parent.Text, frmGroupList.GroupslistBox.SelectedItem.ToString());
                }
                catch
                {
                    DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    return -1;
                }
                return status;
            }
            else
            {
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }
        }
        #endregion

        #region MovePrinter
        public int MovePrinter(string MacAddress, string srcGroup, string dstGroup)
        {

            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            try
            {
                // Direct form of the move, for callers that already know the MAC address and both
                // group names. A thrown call returns -1 after the message.
                iStatus = remSvrObj.MovePrinter(MacAddress, srcGroup, dstGroup);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            return iStatus;
        }
        #endregion

        #region GetPrinterTreeNodeType

        /// <summary>
        /// Classifies a node by its text, the type of its Tag and the first segment of its full
        /// path. The grid fill, the schedule dialog and the group actions all branch on the result.
        /// </summary>
        public PRINTER_TREE_NODE_TYPE GetPrinterTreeNodeType(TreeNode SelectedNode)
        {
            if (SelectedNode != null)
            {
                // Roots are told apart by comparing their text with the localized root names. A
                // group named the same as a root would be taken for that root.
                if (SelectedNode.Text == CUATMainForm.stringTableRes.GetString("DEFAULT_PRINTER_GROUP_NAME"))
                {
                    return PRINTER_TREE_NODE_TYPE.DefaultRoot;
                }
                else if (SelectedNode.Text == CUATMainForm.stringTableRes.GetString("CUSTOM_PRINTER_GROUP_NAME"))
                {
                    return PRINTER_TREE_NODE_TYPE.CustomRoot;
                }
                else if (SelectedNode.Text == CUATMainForm.stringTableRes.GetString("MANUAL_PRINTER_GROUP_NAME"))
                {
                    return PRINTER_TREE_NODE_TYPE.ManualRoot;
                }
                else if (SelectedNode.Tag.ToString() == "Obrefen.UAT.BusinessObjects.CPrinterGroup")
                {
                    CPrinterGroup prnGroup = (CPrinterGroup)SelectedNode.Tag;
                    if (prnGroup.IsModelGroup)
                    {
                        // FullPath is joined with the TreeView's default "\" separator, so element
                        // 0 is the root's text. Group and printer types are decided by which root
                        // the node sits under.
                        string[] fullPath = SelectedNode.FullPath.Split('\\');
                        // Worked path: a group under the manual root has FullPath "<manual
                        // root>\<group>", so element 0 is the manual root text and the result is
                        // ManualGroup. Under the default root the result is DefaultGroup.
                        if (fullPath[0] == CUATMainForm.stringTableRes.GetString("MANUAL_PRINTER_GROUP_NAME"))
                        {
                            return PRINTER_TREE_NODE_TYPE.ManualGroup;
                        }
                        return PRINTER_TREE_NODE_TYPE.DefaultGroup;
                    }
                    else
                    {
                        return PRINTER_TREE_NODE_TYPE.CustomGroup;
                    }
                }
                else if (SelectedNode.Tag.ToString() == "Obrefen.UAT.BusinessObjects.CPrinter")
                {
                    // Printer nodes are classified by their root alone. Element 0 of
                    // "<root>\<group>\<printer>" selects default or manual, and any other root
                    // means custom.
                    string[] fullPath = SelectedNode.FullPath.Split('\\');

                    if (fullPath[0] == CUATMainForm.stringTableRes.GetString("DEFAULT_PRINTER_GROUP_NAME"))
                    {
                        return PRINTER_TREE_NODE_TYPE.DefaultPrinter;
                    }
                    else if (fullPath[0] == CUATMainForm.stringTableRes.GetString("MANUAL_PRINTER_GROUP_NAME"))
                    {
                        return PRINTER_TREE_NODE_TYPE.ManualPrinter;
                    }
                    else
                    {
                        return PRINTER_TREE_NODE_TYPE.CustomPrinter;
                    }
                }
            }
            // Null, or a Tag of neither type, gives Nothing. The switch statements in this class
            // have no case for it, so they take no action.
            return PRINTER_TREE_NODE_TYPE.Nothing;
        }
        #endregion
        #endregion  // Public Methods For Client To Server Communication For Users Printer Treeview

        #region  // Public Methods For Users Printer Treeview
        #region OnRefreshUsers
        public int OnRefreshUsers(TreeView UserTreeView)
        {
            // UserGroupCollection is replaced through the out argument before the status check. A
            // failed fetch therefore leaves it null while the tree keeps its old nodes.
            int iStatus = GetUserGroups(out UserGroupCollection);

            if (iStatus != Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
            {
                return iStatus;
            }
            UpdateUsersTreeView(UserTreeView);
            return iStatus;
        }
        #endregion

        #region UpdateUsersTreeView
        public void UpdateUsersTreeView(TreeView UserTreeView)
        {
            // The tree is rebuilt without drawing: expanding an attached node scrolls the window,
            // which under Mono can wait forever on the X events that the splash thread takes.
            UserTreeView.BeginUpdate();
            UserTreeView.Nodes.Clear();
			// Both roots are created from localized names, and GetUserTreeNodeType recognizes them
			// by comparing against the same strings.
			TreeNode defaultGroupsNode=new TreeNode(CUATMainForm.stringTableRes.GetString("DEFAULT_USER_GROUP_NAME"));
			TreeNode customGroupsNode=new TreeNode(CUATMainForm.stringTableRes.GetString("CUSTOM_USER_GROUP_NAME"));

			// The default root is added first and the custom root last. Nodes[0].NextNode
			// therefore reaches the custom root and Nodes[0] reaches the default root.
			UserTreeView.Nodes.Add(defaultGroupsNode);

			for (int index=0;index<UserGroupCollection.Count;index++)
            {
				// The group with an empty name holds the ungrouped users. They are listed straight
				// under the default root, and every named group goes under the custom root.
				if ((UserGroupCollection[index].GroupName) == "")
				{
					for(int innerIndex=0;innerIndex<UserGroupCollection[index].userCollection.Count;innerIndex++)
					{
						// Users of the unnamed group become direct children of the default root,
						// tagged with their CUser, with no group node in between.
						TreeNode subNode=new TreeNode(UserGroupCollection[index].userCollection[innerIndex].UserName);
						subNode.Tag=UserGroupCollection[index].userCollection[innerIndex];
						defaultGroupsNode.Nodes.Add(subNode);			
					}
				}
				else
				{
					// Each named group gets a node tagged with its CUserGroup, with its users
					// beneath. A named group with no users still appears, as an empty node.
					TreeNode subNode=new TreeNode(UserGroupCollection[index].GroupName);
					subNode.Tag=UserGroupCollection[index];
					for(int innerIndex=0;innerIndex<UserGroupCollection[index].userCollection.Count;innerIndex++)
					{
						TreeNode subSubNode=new TreeNode(UserGroupCollection[index].userCollection[innerIndex].UserName);
						subSubNode.Tag=UserGroupCollection[index].userCollection[innerIndex];
						subNode.Nodes.Add(subSubNode);			
					}
					customGroupsNode.Nodes.Add(subNode);
				}
            }
            defaultGroupsNode.Expand();
            customGroupsNode.Expand();
            UserTreeView.Nodes.Add(customGroupsNode);
            UserTreeView.EndUpdate();
            // Clears the selection so no stale node stays selected after the tree is rebuilt.
            UserTreeView.SelectedNode = null;
        }
        #endregion
        #endregion  // // Public Methods For Users Printer Treeview

        #region // Public Methods For Client To Server Communication For Users Treeview
        #region GetUserGroups
        /// <summary>
        /// The XML is encoded as UTF-16 bytes and read through XmlTextReader, which finds the
        /// encoding from those bytes. Failures return -1.
        /// </summary>
        public int GetUserGroups(out CUserGroupCollection usrGroups)
        {
            usrGroups = null;
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            CUserGroupCollection userGroups = new CUserGroupCollection();
            string usrGrpsXML = null;
            try
            {
                // The groups arrive as one XML string. They are parsed below only when the status
                // is ERR_NO_ERROR.
                iStatus = remSvrObj.GetUserGroups(out usrGrpsXML);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            if (iStatus == Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CUserGroupCollection));
                    XmlTextReader reader = null;
                    Encoding encoder = Encoding.Unicode;
                    // Encoding.GetBytes adds no byte-order mark, so the stream starts directly
                    // with the two bytes of the first character.
                    MemoryStream ms = new MemoryStream(encoder.GetBytes(usrGrpsXML));

                    reader = new XmlTextReader(ms);
                    usrGroups = (CUserGroupCollection)serializer.Deserialize(reader);
                    reader.Close();
                }
                catch
                {
                    // Unlike GetPrinterGroups, a parse failure here shows the deserialization
                    // message and returns -1 instead of the server's success code.
                    DisplayError((int)ERRORCODES.ERR_DESERIALIZATION_FAILED);
                    return -1;
                }
            }
            return iStatus;
        }
        #endregion

        #region AddUserGroup
        public int AddUserGroup(string GroupName)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            try
            {
                // A new user group is created by name. The server's code is returned, and a thrown
                // call gives -1.
                iStatus = remSvrObj.AddUserGroup(GroupName);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            return iStatus;
        }
        #endregion

        #region DeleteUserGroup
        public int DeleteUserGroup(string GroupName)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            try
            {
                // The group is deleted by name through RemoveUserGroup, and its status passes
                // straight through.
                iStatus = remSvrObj.RemoveUserGroup(GroupName);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            return iStatus;
        }
        #endregion

        #region RenameUserGroupName
        public int RenameUserGroupName(string OldGroupName, string NewGroupName)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            try
            {
                // Both names are sent exactly as given, and the server's code is returned.
                iStatus = remSvrObj.RenameUserGroup(OldGroupName, NewGroupName);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            return iStatus;
        }
        #endregion

        #region OnAddtoUserGroup
        public int OnAddtoUserGroup(TreeView UserTreeView)
        {
            GroupList frmGroupList = new GroupList();
            TreeNode groupsNode = new TreeNode();
            // Target groups come from the custom root. When a custom user is selected, its own
            // group is removed from the list so it is not offered as a destination.
            groupsNode = UserTreeView.Nodes[0].NextNode;
            // The node type matters only for CustomUser, whose parent group is dropped from the
            // list. A default user is offered every custom group.
            USER_TREE_NODE_TYPE nodeType = GetUserTreeNodeType(UserTreeView.SelectedNode);
            frmGroupList.GroupslistBox.Items.Clear();
            for (int index = 0; index < groupsNode.Nodes.Count; index++)
            {
                frmGroupList.GroupslistBox.Items.Add(groupsNode.Nodes[index].Text);
            }
            if (nodeType == USER_TREE_NODE_TYPE.CustomUser)
            {
                // Removing by value drops the first item equal to the parent's text. If no item
                // matches, nothing is removed.
                frmGroupList.GroupslistBox.Items.Remove(UserTreeView.SelectedNode.Parent.Text);
            }

            // Preselects the first group. This assignment throws if no custom group is left in the
            // list.
            frmGroupList.GroupslistBox.SelectedIndex = 0;
            frmGroupList.Printerlabel.Text = String.Format(CUATMainForm.stringTableRes.GetString("ADD_TO_GROUP_LABEL"), UserTreeView.SelectedNode.Text);
            frmGroupList.Text = CUATMainForm.stringTableRes.GetString("ADD_TO_GROUP");

            int status = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            if (frmGroupList.ShowDialog() == DialogResult.OK)
            {
                CUserCollection users = new CUserCollection();
                // Only UserName is filled, from the node text, so the server receives a user
                // identified by name alone.
                CUser user = new CUser();
                user.UserName = UserTreeView.SelectedNode.Text;
                users.Add(user);
                // One AddUsersToGroup call is made per selected group, and only the status of the
                // final call is returned.
                for (int index = 0; index < frmGroupList.GroupslistBox.SelectedItems.Count; index++)
                {
                    status = AddUsersToGroup(users, frmGroupList.GroupslistBox.SelectedItems[index].ToString());
                }
                return status;
            }
            else
            {
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }
        }
        #endregion

        #region AddUsersToGroup

        public int AddUsersToGroup(CUserCollection UserCollection, string group)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            TextWriter usersXML = new StringWriter();
            try
            {
                // Same serialize-then-send shape as AddPrinters: a serialization failure returns
                // -1 before any call. StringWriter still yields its text after Close.
                XmlSerializer serializer = new XmlSerializer(typeof(CUserCollection));
                serializer.Serialize(usersXML, UserCollection);
                usersXML.Close();
            }
            catch
            {
                DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                return -1;
            }

            try
            {
                iStatus = remSvrObj.AddUsersToGroup(usersXML.ToString(), group);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            return iStatus;
        }
        #endregion

        #region OnAddUsers
        public int OnAddUsers(TreeView UserTreeView)
        {
            GroupList frmGroupList = new GroupList();
            TreeNode groupsNode = new TreeNode();
            // Nodes[0] is the default root, so the list offers ungrouped users to add to the
            // selected custom group.
            groupsNode = UserTreeView.Nodes[0];
            frmGroupList.GroupslistBox.Items.Clear();
            // The list offers the users under the default root, by node text. These are the users
            // of the unnamed group.
            for (int index = 0; index < groupsNode.Nodes.Count; index++)
            {
                frmGroupList.GroupslistBox.Items.Add(groupsNode.Nodes[index].Text);
            }

            // Unlike the printer flows, an empty list is guarded here. With no ungrouped users the
            // dialog opens with nothing selected.
            if (frmGroupList.GroupslistBox.Items.Count != 0)
            {
                frmGroupList.GroupslistBox.SelectedIndex = 0;
            }

            frmGroupList.Printerlabel.Text = String.Format(CUATMainForm.stringTableRes.GetString("ADD_USER_LABEL"), UserTreeView.SelectedNode.Text);
            frmGroupList.Text = CUATMainForm.stringTableRes.GetString("ADD_USER");

            int status;
            if (frmGroupList.ShowDialog() == DialogResult.OK)
            {
                CUserCollection users = new CUserCollection();
                // Each selected name becomes a CUser that carries only UserName. Pressing OK with
                // nothing selected sends an empty collection.
                for (int index = 0; index < frmGroupList.GroupslistBox.SelectedItems.Count; index++)
                {
                    CUser user = new CUser();
                    user.UserName = frmGroupList.GroupslistBox.SelectedItems[index].ToString();
                    users.Add(user);
                }
                // All chosen users go to the group named by the selected node in one server call,
                // so that node is expected to be a custom group.
                status = AddUsersToGroup(users, UserTreeView.SelectedNode.Text);
                return status;
            }
            else
            {
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }
        }
        #endregion

        #region OnRemoveUser
        public int OnRemoveUser(string UserName, string group)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            MessageBoxButtons MsgBoxButts = MessageBoxButtons.OKCancel;
            DialogResult DlgResult;
            if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                DlgResult = MessageBox.Show(CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE") + UserName, CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE_TITLE"), MsgBoxButts, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
            else
                DlgResult = MessageBox.Show(CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE") + UserName, CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE_TITLE"), MsgBoxButts);

            if (DlgResult == DialogResult.OK)
            {
                try
                {
                    // The user is removed from the named group by name. The group comes from the
                    // caller, not from the tree.
                    iStatus = remSvrObj.RemoveUserFromGroup(UserName, group);
                }
                catch
                {
                    DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    return -1;
                }
            }
            else
            {
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }
            return iStatus;
        }
        #endregion

        #region OnMoveUserToGroup
        public int OnMoveUserToGroup(TreeView UserTreeView)
        {
            GroupList frmGroupList = new GroupList();
            TreeNode groupsNode = UserTreeView.Nodes[0].NextNode;
            for (int index = 0; index < groupsNode.Nodes.Count; index++)
            {
                frmGroupList.GroupslistBox.Items.Add(groupsNode.Nodes[index].Text);
            }
            // The user's current group is removed so a move cannot target the group the user is
            // already in.
            frmGroupList.GroupslistBox.Items.Remove(UserTreeView.SelectedNode.Parent.Text);

            // With the user's own group removed, the list may be empty. In that case nothing is
            // preselected.
            if (frmGroupList.GroupslistBox.Items.Count != 0)
            {
                frmGroupList.GroupslistBox.SelectedIndex = 0;

            }
            frmGroupList.GroupslistBox.SelectionMode = System.Windows.Forms.SelectionMode.One;
            frmGroupList.Printerlabel.Text = String.Format(CUATMainForm.stringTableRes.GetString("MOVE_USER_LABEL"), UserTreeView.SelectedNode.Text);
            frmGroupList.Text = CUATMainForm.stringTableRes.GetString("MOVE_USER");

            int status = 0;
            if (frmGroupList.ShowDialog() == DialogResult.OK)
            {
                // The source group is the parent node's text, and the user is named by the node
                // text. The destination is the single selected item.
                status = MoveUser(UserTreeView.SelectedNode.Text, UserTreeView.SelectedNode.Parent.Text, frmGroupList.GroupslistBox.SelectedItem.ToString());
                return status;
            }
            else
            {
                return Convert.ToInt32(ERRORCODES.OPERATION_CANCELLED);
            }

        }
        #endregion

        #region MoveUser

        public int MoveUser(string UserName, string srcGroup, string dstGroup)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            try
            {
                // The move is sent as one call naming the user and both groups. The server's
                // status is returned, and a thrown call gives -1.
                iStatus = remSvrObj.MoveUser(UserName, srcGroup, dstGroup);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            return iStatus;
        }
        #endregion

        #region GetUserTreeNodeType
        public USER_TREE_NODE_TYPE GetUserTreeNodeType(TreeNode SelectedNode)
        {
            if (SelectedNode != null)
            {
                // A user node with no Tag whose root is the default root counts as DefaultUser.
                // Anything else not matched above is treated as CustomUser.
                string[] fullPath = SelectedNode.FullPath.Split('\\');
                if (SelectedNode.Text == CUATMainForm.stringTableRes.GetString("DEFAULT_USER_GROUP_NAME"))
                {
                    return USER_TREE_NODE_TYPE.DefaultRoot;
                }
                else if (SelectedNode.Text == CUATMainForm.stringTableRes.GetString("CUSTOM_USER_GROUP_NAME"))
                {
                    return USER_TREE_NODE_TYPE.CustomRoot;
                }
                else if (SelectedNode.Tag.ToString() == "Obrefen.UAT.BusinessObjects.CUserGroup")
                {
                    // Worked path: a CUserGroup node directly under the custom root has FullPath
                    // "<custom root>\<group>". Element 0 differs from the default root text, so
                    // the node is CustomGroup.
                    if (fullPath[0] == CUATMainForm.stringTableRes.GetString("DEFAULT_USER_GROUP_NAME"))
                    {
                        return USER_TREE_NODE_TYPE.DefaultGroup;
                    }
                    return USER_TREE_NODE_TYPE.CustomGroup;
                }
                else if (fullPath[0] == CUATMainForm.stringTableRes.GetString("DEFAULT_USER_GROUP_NAME"))
                {
                    return USER_TREE_NODE_TYPE.DefaultUser;
                }
                return USER_TREE_NODE_TYPE.CustomUser;
            }
            return USER_TREE_NODE_TYPE.Nothing;
        }

        #endregion 
        #endregion // Public Methods For Client To Server Communication For Users Treeview

        #region PUBLIC METHODS FOR USAGE DATA GRID
        public void FillDataGridByPrinter(DataGrid UsageDataGrid, ListView SummeryListView, DataTable usageRecordTable, DataView usageRecordView, TreeNode SelectedNode)
        {
            string printerUsageDataXml = null;
            string printerUsageSummaryXml = null;
            string groupType;
            int iStatus = 0;
            // prn is used only for printer nodes, where it is replaced by the node's Tag.
            CPrinter prn = new CPrinter();

            // The grid's columns and table style are rebuilt before any data is fetched. A failed
            // fetch then still leaves the grid with the layout of the current view.
            setupUsageDataGrid(usageRecordTable, usageRecordView, UsageDataGrid, true);

            // Each node type maps to one remote call. Nothing has no case, so iStatus keeps its
            // initial 0 and both XML strings stay null.
            PRINTER_TREE_NODE_TYPE printerTreeNodeType = GetPrinterTreeNodeType(SelectedNode);
            switch (printerTreeNodeType)
            {
                // Root nodes pass a null group name so the server returns data for every group of
                // that type.
                case PRINTER_TREE_NODE_TYPE.DefaultRoot:
                    try
                    {
                        // The strings "defaultgroup", "customgroup" and "manualgroup" are passed
                        // to the server verbatim. The whole-data export also sends "defaultgroup".
                        groupType = "defaultgroup";
                        iStatus = remSvrObj.GetPrinterGroupUsageData(null, PRINTER_VIEW_NAME, false, groupType, out printerUsageDataXml, out printerUsageSummaryXml);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    }

                    break;
                // The custom root asks the server for all custom groups: null group name, with the
                // flag set to true.
                case PRINTER_TREE_NODE_TYPE.CustomRoot:
                    try
                    {
                        groupType = "customgroup";
                        iStatus = remSvrObj.GetPrinterGroupUsageData(null, PRINTER_VIEW_NAME, true, groupType, out printerUsageDataXml, out printerUsageSummaryXml);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    }
                    break;
                case PRINTER_TREE_NODE_TYPE.ManualRoot:
                    try
                    {
                        groupType = "manualgroup";
                        // The manual root, like the default root, passes a null group with the
                        // flag false. Only the custom root sets the flag.
                        iStatus = remSvrObj.GetPrinterGroupUsageData(null, PRINTER_VIEW_NAME, false, groupType, out printerUsageDataXml, out printerUsageSummaryXml);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    }

                    break;
                case PRINTER_TREE_NODE_TYPE.DefaultGroup:
                    try
                    {
                        groupType = "defaultgroup";
                        // Group nodes send their node text as the group name, along with the type
                        // string. The flag is false for all three group types.
                        iStatus = remSvrObj.GetPrinterGroupUsageData(SelectedNode.Text, PRINTER_VIEW_NAME, false, groupType, out printerUsageDataXml, out printerUsageSummaryXml);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    }

                    break;
                case PRINTER_TREE_NODE_TYPE.CustomGroup:
                    try
                    {
                        groupType = "customgroup";
                        iStatus = remSvrObj.GetPrinterGroupUsageData(SelectedNode.Text, PRINTER_VIEW_NAME, false, groupType, out printerUsageDataXml, out printerUsageSummaryXml);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    }
                    break;
                case PRINTER_TREE_NODE_TYPE.ManualGroup:
                    try
                    {
                        groupType = "manualgroup";
                        iStatus = remSvrObj.GetPrinterGroupUsageData(SelectedNode.Text, PRINTER_VIEW_NAME, false, groupType, out printerUsageDataXml, out printerUsageSummaryXml);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    }
                    break;

                case PRINTER_TREE_NODE_TYPE.DefaultPrinter:
                case PRINTER_TREE_NODE_TYPE.CustomPrinter:
                case PRINTER_TREE_NODE_TYPE.ManualPrinter:
                    // Printer nodes fetch by MAC address, whichever branch the printer sits under.
                    prn = (CPrinter)SelectedNode.Tag;
                    try
                    {
                        // The MAC address comes from the CPrinter stored in the node's Tag when
                        // the tree was built.
                        iStatus = remSvrObj.GetPrinterUsageData(prn.MacAddress, PRINTER_VIEW_NAME, out printerUsageDataXml, out printerUsageSummaryXml);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    }

                    break;
            }
            // A failed fetch stops before the table is touched, so the grid keeps its previous
            // rows.
            if (iStatus != Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
            {
                DisplayError((int)iStatus);
                return;
            }

            CUsageRecordCollection printerUsageRecords = new CUsageRecordCollection();
            try
            {
                // If deserialization fails, printerUsageRecords keeps the empty collection created
                // above. A later summary then still clears the table and leaves it with no rows.
                printerUsageRecords = CUsageRecordCollection.DeSerialize(printerUsageDataXml, false);
            }
            catch
            {
                DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
            }
            // When the summary XML cannot be read, this fresh CUsageSummary is the object that
            // fillSummeryTable formats.
            CUsageSummary printerUsageSummery = new CUsageSummary();

            // Rows are filled only when a summary came back. A response with records but no
            // summary leaves the table unchanged.
            if ((printerUsageSummaryXml != null) && (printerUsageSummaryXml != string.Empty))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CUsageSummary));
                    TextReader reader = new StringReader(printerUsageSummaryXml);
                    printerUsageSummery = (CUsageSummary)serializer.Deserialize(reader);
                    reader.Close();
                }
                catch
                {
                    DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                }
                // usageRecordTable is the caller's table, not the one setupUsageDataGrid created,
                // so it is the caller's rows that are cleared and refilled here.
                usageRecordTable.Rows.Clear();
                // The view is detached while the table is cleared and refilled, then attached
                // again.
                usageRecordView.Table = null;

                foreach (CUsageRecord usageRecord in printerUsageRecords)
                {
                    // NewRow gives a row shaped by the caller's table. Each indexer below needs
                    // that table to have a column named by the constant.
                    DataRow usageRecordRow = usageRecordTable.NewRow();
                    usageRecordRow[usageDataTableColNameMacAddress] = usageRecord.MAC_ADDRESS;
                    // The printer name column comes from the map built in OnRefreshPrinters. A MAC
                    // not in that map gives a null name cell.
                    usageRecordRow[usageDataTableColNamePrinterName] = printerNamebyMacAddress[usageRecord.MAC_ADDRESS];
                    usageRecordRow[usageDataTableColNamePrinterModel] = usageRecord.PRINTER_MODEL;
                    usageRecordRow[usageDataTableColNameCtConsuName] = usageRecord.CT_CONSU_NAME;
                    usageRecordRow[usageDataTableColNameUserName] = usageRecord.USER_NAME;
                    usageRecordRow[usageDataTableColNameJatProtocol] = usageRecord.JAT_PROTOCOL;
                    usageRecordRow[usageDataTableColNameJatFileName] = usageRecord.JAT_FILE_NAME;
                    usageRecordRow[usageDataTableColNameJatJobName] = usageRecord.JAT_JOB_NAME;
                    usageRecordRow[usageDataTableColNameJatHostName] = usageRecord.JAT_HOST_NAME;
                    usageRecordRow[usageDataTableColNameJatSheetsPrinted] = usageRecord.JAT_SHEETS_PRINTED;
                    usageRecordRow[usageDataTableColNameJatSidesPrinted] = usageRecord.JAT_SIDES_PRINTED;
                    usageRecordRow[usageDataTableColNameJatStartTime] = usageRecord.JAT_START_TIME;
                    usageRecordRow[usageDataTableColNameJatEndTime] = usageRecord.JAT_END_TIME;
                    usageRecordRow[usageDataTableColNameJatMediaType] = usageRecord.JAT_MEDIA_TYPE;
                    usageRecordRow[usageDataTableColNameJatCustomType] = usageRecord.JAT_CUSTOM_TYPE;
                    usageRecordRow[usageDataTableColNameJatMediaSize] = usageRecord.JAT_MEDIA_SIZE;
                    usageRecordRow[usageDataTableColNameJatStdCyanUsed] = usageRecord.JAT_STD_CYAN_USED;
                    usageRecordRow[usageDataTableColNameJatHiCapCyanUsed] = usageRecord.JAT_HI_CAP_CYAN_USED;
                    usageRecordRow[usageDataTableColNameJatStdMagentaUsed] = usageRecord.JAT_STD_MAGENTA_USED;
                    usageRecordRow[usageDataTableColNameJatHiCapMagentaUsed] = usageRecord.JAT_HI_CAP_MAGENTA_USED;
                    usageRecordRow[usageDataTableColNameJatStdYellowUsed] = usageRecord.JAT_STD_YELLOW_USED;
                    usageRecordRow[usageDataTableColNameJatHiCapYellowUsed] = usageRecord.JAT_HI_CAP_YELLOW_USED;
                    usageRecordRow[usageDataTableColNameJatStdBlackUsed] = usageRecord.JAT_STD_BLACK_USED;
                    usageRecordRow[usageDataTableColNameJatHiCapBlackUsed] = usageRecord.JAT_HI_CAP_BLACK_USED;
                    usageRecordRow[usageDataTableColNameJatStdMaintKitUsed] = usageRecord.JAT_STD_MAINT_KIT_USED;
                    usageRecordRow[usageDataTableColNameJatHiCapMaintKitUsed] = usageRecord.JAT_HI_CAP_MAINT_KIT_USED;
                    usageRecordRow[usageDataTableColNameJatStaplesUsed] = usageRecord.JAT_STAPLES_USED;
					usageRecordRow[usageDataTableColNameJatMediaCost] = usageRecord.JAT_MEDIA_COST;
                    usageRecordRow[usageDataTableColNameJatTotalJobCost] = usageRecord.JAT_TOTAL_JOB_COST;

                    usageRecordTable.Rows.Add(usageRecordRow);
                }
                usageRecordView.Table = usageRecordTable;
                // Unbound first: the grid ignores a DataSource equal to the one it has and would
                // keep showing the rows of the cleared table.
                UsageDataGrid.DataSource = null;
                UsageDataGrid.DataSource = usageRecordView;
                // Column widths are applied after binding. Passing PRINTER_VIEW_NAME selects the
                // printer layout.
                SetUsageDataTableStyle(UsageDataGrid, PRINTER_VIEW_NAME);
                // The shared static collections are updated only after a successful fill. Exports
                // of the current view read them through UsageDataGrid.Tag.
                PrinterUsageRecordCollection = printerUsageRecords;
                UsageDataGrid.Tag = PrinterUsageRecordCollection;
                // The summary list is filled from the summary just read, or from the fresh default
                // object if reading it failed.
                fillSummeryTable(SummeryListView, printerUsageSummery);
                PrinterUsageSummery = printerUsageSummery;
            }
        }
        
        public void FillDataGridByUser(DataGrid UsageDataGrid, ListView SummeryListView, DataTable usageRecordTable, DataView usageRecordView, TreeNode SelectedNode)
        {
            string UserUsageDataXml = null;
            string UserUsageSummaryXml = null;
            
            int iStatus = 0;
            // userUsageRecords stays null unless deserialization succeeds, unlike the printer
            // fill, which starts from an empty collection.
            CUsageRecordCollection userUsageRecords = null;
            
            setupUsageDataGrid(usageRecordTable, usageRecordView, UsageDataGrid, false);
            USER_TREE_NODE_TYPE selectedNodeType = GetUserTreeNodeType(SelectedNode);
            switch (selectedNodeType)
            {
                // Roots pass an empty group name. The flag picks default (false) or custom (true)
                // groups.
                case USER_TREE_NODE_TYPE.DefaultRoot:
                    try
                    {
                        // The roots send an empty string as the group name, where the printer fill
                        // sends null.
                        iStatus = remSvrObj.GetUserGroupUsageData("", USER_VIEW_NAME, false, out UserUsageDataXml, out UserUsageSummaryXml);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    }
                    break;
                case USER_TREE_NODE_TYPE.CustomRoot:
                    try
                    {
                        iStatus = remSvrObj.GetUserGroupUsageData("", USER_VIEW_NAME, true, out UserUsageDataXml, out UserUsageSummaryXml);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    }

                    break;
                // Default and custom user groups are both fetched by name with the flag set to
                // true.
                case USER_TREE_NODE_TYPE.DefaultGroup:
                case USER_TREE_NODE_TYPE.CustomGroup:
                    try
                    {
                        // Both group kinds send the node text as the group name, with the flag set
                        // to true.
                        iStatus = remSvrObj.GetUserGroupUsageData(SelectedNode.Text, USER_VIEW_NAME, true, out UserUsageDataXml, out UserUsageSummaryXml);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    }

                    break;
                case USER_TREE_NODE_TYPE.DefaultUser:
                case USER_TREE_NODE_TYPE.CustomUser:
                    try
                    {
                        // User nodes send their node text as the user name to GetUserUsageData.
                        iStatus = remSvrObj.GetUserUsageData(SelectedNode.Text, USER_VIEW_NAME, out UserUsageDataXml, out UserUsageSummaryXml);
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    }

                    break;
            }
            // A server error is shown here but the method continues, unlike the printer fill,
            // which returns at this point.
            if (iStatus != Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
                DisplayError((int)iStatus);
            else
            {
                try
                {
                    userUsageRecords = CUsageRecordCollection.DeSerialize(UserUsageDataXml, false);
                }
                catch
                {
                    DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                }
            }
            // The grid is unbound first: the block below binds it to the table view when a
            // summary also arrives (bound to the raw records, the grid would rebuild the table
            // style's columns without PRINTER_NAME).
            UsageDataGrid.DataSource = null;
            if ((UserUsageDataXml != null) && (UserUsageDataXml != string.Empty))
            {
                // Tag is set to the parsed records whenever record XML arrived, even if no summary
                // follows.
                UsageDataGrid.Tag = userUsageRecords;
            }
            CUsageSummary userUsageSummery = new CUsageSummary();

            if ((UserUsageSummaryXml != null) && (UserUsageSummaryXml != string.Empty))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CUsageSummary));
                    TextReader reader = new StringReader(UserUsageSummaryXml);
                    userUsageSummery = (CUsageSummary)serializer.Deserialize(reader);
                    reader.Close();
                }
                catch
                {
                    DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                }
                // From here the flow matches the printer fill: clear the rows, refill them, rebind
                // the grid, restyle it, then update the shared user collection and summary.
                usageRecordTable.Rows.Clear();
                usageRecordView.Table = null;

                foreach (CUsageRecord usageRecord in userUsageRecords)
                {
                    DataRow usageRecordRow = usageRecordTable.NewRow();
                    usageRecordRow[usageDataTableColNameMacAddress] = usageRecord.MAC_ADDRESS;
                    usageRecordRow[usageDataTableColNamePrinterName] = printerNamebyMacAddress[usageRecord.MAC_ADDRESS];
                    usageRecordRow[usageDataTableColNamePrinterModel] = usageRecord.PRINTER_MODEL;
                    usageRecordRow[usageDataTableColNameCtConsuName] = usageRecord.CT_CONSU_NAME;
                    usageRecordRow[usageDataTableColNameUserName] = usageRecord.USER_NAME;
                    usageRecordRow[usageDataTableColNameJatProtocol] = usageRecord.JAT_PROTOCOL;
                    usageRecordRow[usageDataTableColNameJatFileName] = usageRecord.JAT_FILE_NAME;
                    usageRecordRow[usageDataTableColNameJatJobName] = usageRecord.JAT_JOB_NAME;
                    usageRecordRow[usageDataTableColNameJatHostName] = usageRecord.JAT_HOST_NAME;
                    usageRecordRow[usageDataTableColNameJatSheetsPrinted] = usageRecord.JAT_SHEETS_PRINTED;
                    usageRecordRow[usageDataTableColNameJatSidesPrinted] = usageRecord.JAT_SIDES_PRINTED;
                    usageRecordRow[usageDataTableColNameJatStartTime] = usageRecord.JAT_START_TIME;
                    usageRecordRow[usageDataTableColNameJatEndTime] = usageRecord.JAT_END_TIME;
                    usageRecordRow[usageDataTableColNameJatMediaType] = usageRecord.JAT_MEDIA_TYPE;
                    usageRecordRow[usageDataTableColNameJatCustomType] = usageRecord.JAT_CUSTOM_TYPE;
                    usageRecordRow[usageDataTableColNameJatMediaSize] = usageRecord.JAT_MEDIA_SIZE;
                    usageRecordRow[usageDataTableColNameJatStdCyanUsed] = usageRecord.JAT_STD_CYAN_USED;
                    usageRecordRow[usageDataTableColNameJatHiCapCyanUsed] = usageRecord.JAT_HI_CAP_CYAN_USED;
                    usageRecordRow[usageDataTableColNameJatStdMagentaUsed] = usageRecord.JAT_STD_MAGENTA_USED;
                    usageRecordRow[usageDataTableColNameJatHiCapMagentaUsed] = usageRecord.JAT_HI_CAP_MAGENTA_USED;
                    usageRecordRow[usageDataTableColNameJatStdYellowUsed] = usageRecord.JAT_STD_YELLOW_USED;
                    usageRecordRow[usageDataTableColNameJatHiCapYellowUsed] = usageRecord.JAT_HI_CAP_YELLOW_USED;
                    usageRecordRow[usageDataTableColNameJatStdBlackUsed] = usageRecord.JAT_STD_BLACK_USED;
                    usageRecordRow[usageDataTableColNameJatHiCapBlackUsed] = usageRecord.JAT_HI_CAP_BLACK_USED;
                    usageRecordRow[usageDataTableColNameJatStdMaintKitUsed] = usageRecord.JAT_STD_MAINT_KIT_USED;
                    usageRecordRow[usageDataTableColNameJatHiCapMaintKitUsed] = usageRecord.JAT_HI_CAP_MAINT_KIT_USED;
                    usageRecordRow[usageDataTableColNameJatStaplesUsed] = usageRecord.JAT_STAPLES_USED;
                    usageRecordRow[usageDataTableColNameJatMediaCost] = usageRecord.JAT_MEDIA_COST;
                    usageRecordRow[usageDataTableColNameJatTotalJobCost] = usageRecord.JAT_TOTAL_JOB_COST;


                    usageRecordTable.Rows.Add(usageRecordRow);
                }
                usageRecordView.Table = usageRecordTable;
                UsageDataGrid.DataSource = usageRecordView;
                // The widths come from the user layout unless USER_VIEW_NAME happens to equal
                // PRINTER_VIEW_NAME.
                SetUsageDataTableStyle(UsageDataGrid, USER_VIEW_NAME);
                UserUsageRecordCollection = userUsageRecords;
                UsageDataGrid.Tag = UserUsageRecordCollection;
                fillSummeryTable(SummeryListView, userUsageSummery);
                UserUsageSummery = userUsageSummery;
            }
        }

        public void fillSummeryTable(ListView SummeryListView, CUsageSummary UsageSummery)
        {
            // The summary list is expected to have three rows with at least four subitems each.
            // Column 1 holds counts and column 3 holds costs.
            SummeryListView.Items[0].SubItems[1].Text = Convert.ToString(UsageSummery.TotalJobs, 10);
            // string.Format with "{0}" uses the current culture and adds no currency symbol.
            // TotalJobs and TotalSheets use the base-10 Convert.ToString overload, which exists
            // only for integral types.
            SummeryListView.Items[0].SubItems[3].Text = string.Format("{0}", UsageSummery.TotalCost);
            SummeryListView.Items[1].SubItems[1].Text = Convert.ToString(UsageSummery.TotalSheets, 10);
            SummeryListView.Items[1].SubItems[3].Text = string.Format("{0}", UsageSummery.CostPerPaper);
            // Row 2 holds sheets per job in the count column and cost per transparency in the cost
            // column.
            SummeryListView.Items[2].SubItems[1].Text = string.Format("{0}", UsageSummery.SheetsPerJob);
            SummeryListView.Items[2].SubItems[3].Text = string.Format("{0}", UsageSummery.CostPerTransparency);
        }
        #endregion // Public Methods For Usage Data Grid

        #region Public Methods For Client To Server Communication
		#region onDownloadDataNow
		/// <summary>
		/// Starts an immediate download for one printer. A remoting failure returns -1 after
		/// showing the message.
		/// </summary>
		public int onDownloadDataNow(string PrinterMacAddress)
		{
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            try
            {
                // The request names the printer by MAC address. Its progress can be polled through
                // GetPrinterDataDownloadStatus.
                iStatus = remSvrObj.StartJobDataDownload(PrinterMacAddress);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            return iStatus;

		}
        #endregion

        #region IsCancelClicked
        public int IsCancelClicked(bool isCancelClicked)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);

            try
            {
                // The cancel flag goes to the server unchanged, and the server's code is returned.
                iStatus = remSvrObj.IsCancelClicked(isCancelClicked);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
            return iStatus;

        }
		#endregion

		#region GetPrinterDataDownloadStatus
		/// <summary>
		/// downloadStatus starts as DOWNLOAD_NONE, so a failed call reports no download in
		/// progress.
		/// </summary>
		public int GetPrinterDataDownloadStatus(string PrinterMacAddress,out int downloadStatus)
        {
            downloadStatus = Convert.ToInt32(DOWNLOAD_STATES.DOWNLOAD_NONE);
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            try
            {
                // downloadStatus is overwritten only when the call returns normally.
                iStatus = remSvrObj.GetJobDataDownloadStatus(PrinterMacAddress, out downloadStatus);
            }
            catch
            {
                DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                return -1;
            }
			return iStatus;
        }
        #endregion

        #endregion // Public Methods For Client To Server Communication FOR USAGE DATA GRID

        #region PUBLIC METHODS COMMON

        #region SetUsageDataTableStyle
        public void SetUsageDataTableStyle(DataGrid usageDataGrid, string viewName)
        {
            CUILayout UILayout;
            // The layout is chosen by comparing viewName with PRINTER_VIEW_NAME. Any other name,
            // including null, selects the user layout.
            if (viewName == PRINTER_VIEW_NAME)
            {
                UILayout = PRINTER_UI_LAYOUT;
            }
            else
            {
                UILayout = USER_UI_LAYOUT;
            }

            // All layout columns are first reset to width 100, and hidden ones (m_show == 0) are
            // then set to width 0. A hidden column is thus kept in the style but not shown.
            for (int index = 0; index < UILayout.m_columns.Length; index++)
            {
                // The table style is looked up under the mapping name "usageRecords" set by
                // setupUsageDataGrid. Each layout column name must match a column style added
                // there.
                usageDataGrid.TableStyles["usageRecords"].GridColumnStyles[UILayout.m_columns[index].m_name].Width = 100;
            }
            // Worked example: three layout columns with m_show 1, 0, 1 end with widths 100, 0,
            // 100. The reset loop before this one makes the result independent of any earlier
            // widths.
            for (int index = 0; index < UILayout.m_columns.Length; index++)
            {
                if (UILayout.m_columns[index].m_show == 0)
                {
                    usageDataGrid.TableStyles["usageRecords"].GridColumnStyles[UILayout.m_columns[index].m_name].Width = 0;
                }
            }
        }
        #endregion

        #region setupUsageDataGrid
        public void setupUsageDataGrid(DataTable usageRecordTable, DataView usageRecordView, DataGrid UsageDataGrid, bool IsPrinterTable)
        {
            try
            {
                // The parameter is replaced by a new table that the caller never sees. The
                // caller's own table and view are used for the rows later, and the view is bound
                // to this new table here.
                usageRecordTable = null;
                usageRecordTable = new DataTable();
                usageRecordTable.Clear();

                usageRecordTable.TableName = "UsageRecords";
                usageRecordTable.Columns.Clear();
                Type UsageRecordType = typeof(CUsageRecord);
                // Columns come from the public instance properties of CUsageRecord, plus
                // PRINTER_NAME. Every usageDataTableColName constant except PRINTER_NAME must
                // match a property name, or the DataType lines throw and the empty catch hides it.
                PropertyInfo[] uasgeRecordProperties = UsageRecordType.GetProperties(BindingFlags.Public | BindingFlags.Instance);

                // Each public property name becomes a column. Its type is string by default, until
                // the assignments below change it.
                foreach (PropertyInfo usageRecordProperty in uasgeRecordProperties)
                {
                    DataColumn usageRecordColumn = new DataColumn(usageRecordProperty.Name);
                    usageRecordTable.Columns.Add(usageRecordColumn);
                }
                // PRINTER_NAME is added after the properties, so it is the last column of the
                // table.
                DataColumn printerNameColumn = new DataColumn(usageDataTableColNamePrinterName);
                usageRecordTable.Columns.Add(printerNameColumn);
                // Type.GetType resolves these core type names. Each assignment changes a column's
                // type while the table still has no rows.
                usageRecordTable.Columns[usageDataTableColNameMacAddress].DataType = System.Type.GetType("System.String");
                usageRecordTable.Columns[usageDataTableColNamePrinterName].DataType = System.Type.GetType("System.String");
                usageRecordTable.Columns[usageDataTableColNamePrinterModel].DataType = System.Type.GetType("System.String");
                usageRecordTable.Columns[usageDataTableColNameUserName].DataType = System.Type.GetType("System.String");
                usageRecordTable.Columns[usageDataTableColNameJatHostName].DataType = System.Type.GetType("System.String");
                usageRecordTable.Columns[usageDataTableColNameJatJobName].DataType = System.Type.GetType("System.String");
                usageRecordTable.Columns[usageDataTableColNameJatProtocol].DataType = System.Type.GetType("System.String");
                // Column types must match the record values stored later: UInt32 counts, Int32
                // staples, DateTime times and Double consumables and costs.
                usageRecordTable.Columns[usageDataTableColNameJatSheetsPrinted].DataType = System.Type.GetType("System.UInt32");
                usageRecordTable.Columns[usageDataTableColNameJatSidesPrinted].DataType = System.Type.GetType("System.UInt32");
                usageRecordTable.Columns[usageDataTableColNameJatStaplesUsed].DataType = System.Type.GetType("System.Int32");
                usageRecordTable.Columns[usageDataTableColNameJatStartTime].DataType = System.Type.GetType("System.DateTime");
                usageRecordTable.Columns[usageDataTableColNameJatEndTime].DataType = System.Type.GetType("System.DateTime");
                usageRecordTable.Columns[usageDataTableColNameJatFileName].DataType = System.Type.GetType("System.String");
                usageRecordTable.Columns[usageDataTableColNameCtConsuName].DataType = System.Type.GetType("System.String");
                usageRecordTable.Columns[usageDataTableColNameJatMediaType].DataType = System.Type.GetType("System.String");
                usageRecordTable.Columns[usageDataTableColNameJatCustomType].DataType = System.Type.GetType("System.String");
                usageRecordTable.Columns[usageDataTableColNameJatMediaSize].DataType = System.Type.GetType("System.String");
                usageRecordTable.Columns[usageDataTableColNameJatStdCyanUsed].DataType = System.Type.GetType("System.Double");
                usageRecordTable.Columns[usageDataTableColNameJatHiCapCyanUsed].DataType = System.Type.GetType("System.Double");
                usageRecordTable.Columns[usageDataTableColNameJatStdYellowUsed].DataType = System.Type.GetType("System.Double");
                usageRecordTable.Columns[usageDataTableColNameJatHiCapYellowUsed].DataType = System.Type.GetType("System.Double");
                usageRecordTable.Columns[usageDataTableColNameJatStdMagentaUsed].DataType = System.Type.GetType("System.Double");
                usageRecordTable.Columns[usageDataTableColNameJatHiCapMagentaUsed].DataType = System.Type.GetType("System.Double");
                usageRecordTable.Columns[usageDataTableColNameJatStdBlackUsed].DataType = System.Type.GetType("System.Double");
                usageRecordTable.Columns[usageDataTableColNameJatHiCapBlackUsed].DataType = System.Type.GetType("System.Double");
                usageRecordTable.Columns[usageDataTableColNameJatStdMaintKitUsed].DataType = System.Type.GetType("System.Double");
                usageRecordTable.Columns[usageDataTableColNameJatHiCapMaintKitUsed].DataType = System.Type.GetType("System.Double");
                usageRecordTable.Columns[usageDataTableColNameJatMediaCost].DataType = System.Type.GetType("System.Double");
                usageRecordTable.Columns[usageDataTableColNameJatTotalJobCost].DataType = System.Type.GetType("System.Double");

                // UILayout is assigned but not read; the style uses UILayout1.
                CUILayout UILayout = PRINTER_UI_LAYOUT;
                // The table style gets one text-box column per layout column, in layout order. The
                // layout therefore decides both which fields are shown and in what order.
                DataGridTableStyle usageResultsTableStyle = new DataGridTableStyle();
                // The mapping name must stay "usageRecords", because SetUsageDataTableStyle looks
                // the style up by that exact key.
                usageResultsTableStyle.MappingName = "usageRecords";

                CUILayout UILayout1;
                if (IsPrinterTable)
                {
                    UILayout1 = PRINTER_UI_LAYOUT;
                }
                else
                {
                    UILayout1 = USER_UI_LAYOUT;
                }
                for (int index = 0; index < UILayout1.m_columns.Length; index++)
                {
                    DataGridColumnStyle columnStyle = new DataGridTextBoxColumn();
                    columnStyle.MappingName = UILayout1.m_columns[index].m_name;
                    // Column headers are looked up in the string table by the column's data name,
                    // so each layout column needs a resource string of the same name.
                    columnStyle.HeaderText = CUATMainForm.stringTableRes.GetString(UILayout1.m_columns[index].m_name);
                    columnStyle.Width = 100;
                    usageResultsTableStyle.GridColumnStyles.Add(columnStyle);
                }
                // Existing styles are removed first, so only this one style is registered under
                // "usageRecords".
                UsageDataGrid.TableStyles.Clear();
                UsageDataGrid.TableStyles.Add(usageResultsTableStyle);
                // The caller's view is pointed at the new, empty table. The fill methods later
                // point it back at the caller's own table.
                usageRecordView.Table = usageRecordTable;

            }
            catch
            {
            }
        }

        #endregion

        #region DisplayError
        /// <summary>
        /// Maps a status code to a localized message box. ERR_NO_ERROR and OPERATION_CANCELLED show
        /// nothing. Any code not listed falls to the unknown-error message.
        /// </summary>
        public static void DisplayError(int iError)
        {
            // Every message uses the same fixed caption, while the message body comes from the
            // string table.
            string csCaption = "Usage Analysis Tool";
            switch (iError)
            {
                // Most cases look up the code's name with the ERR_ prefix removed, as
                // ERR_GROUP_EXISTS uses GROUP_EXISTS. The exceptions are this case and the
                // broadcast-address, corrupted-database and filter-limit cases.
                case (int)ERRORCODES.ERR_REMOTING_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REMOTING_SERVICE_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REMOTING_SERVICE_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.UAT_CONNECTION_FAILED:
                    // The connection message takes the server name twice, for two placeholders in
                    // the resource string. It is empty if the constructor never parsed a URL.
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(String.Format(CUATMainForm.stringTableRes.GetString("UAT_CONNECTION_FAILED"), UAT_SERVER_NAME, UAT_SERVER_NAME), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(String.Format(CUATMainForm.stringTableRes.GetString("UAT_CONNECTION_FAILED"), UAT_SERVER_NAME, UAT_SERVER_NAME), csCaption);
                    break;
                case (int)ERRORCODES.ERR_DISCOVERY_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DISCOVERY_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DISCOVERY_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_DATABASE_LOCKED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DATABASE_LOCKED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DATABASE_LOCKED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_INVALID_SERVER_CONFIG:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_SERVER_CONFIG"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_SERVER_CONFIG"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_INVALID_CLIENT_CONFIG:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_CLIENT_CONFIG"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_CLIENT_CONFIG"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_DATABASE_LOCK_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DATABASE_LOCK_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DATABASE_LOCK_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_INVALID_DATABASE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_DATABASE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_DATABASE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_GROUP_EXISTS:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("GROUP_EXISTS"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("GROUP_EXISTS"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_ADD_PRN_TO_GROUP_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("ADD_PRN_TO_GROUP_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("ADD_PRN_TO_GROUP_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_ADD_USR_TO_GROUP_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("ADD_USR_TO_GROUP_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("ADD_USR_TO_GROUP_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_DELETE_PRINTER_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DELETE_PRINTER_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DELETE_PRINTER_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_DELETE_USER_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DELETE_USER_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DELETE_USER_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_RENAME_GROUP_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("RENAME_GROUP_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("RENAME_GROUP_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_DELETE_GROUP_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DELETE_GROUP_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DELETE_GROUP_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_JOB_DOWNLOAD_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("JOB_DOWNLOAD_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("JOB_DOWNLOAD_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NO_SUPPLIES_COST_IN_DB:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_SUPPLIES_COST_IN_DB"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_SUPPLIES_COST_IN_DB"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NO_SUPPLIES_COST_IN_WEB:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_SUPPLIES_COST_IN_WEB"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_SUPPLIES_COST_IN_WEB"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_SUPP_COST_DOWNLOAD_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("SUPP_COST_DOWNLOAD_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("SUPP_COST_DOWNLOAD_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_VIEW_EXISTS:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("VIEW_EXISTS"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("VIEW_EXISTS"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NO_VIEW:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_VIEW"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_VIEW"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NO_REPORT_TEMPLATE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_REPORT_TEMPLATE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_REPORT_TEMPLATE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_REPORT_TEMPLATE_EXISTS:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_TEMPLATE_EXISTS"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_TEMPLATE_EXISTS"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NO_REPORT:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_REPORT"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_REPORT"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_REPORT_EXISTS:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_EXISTS"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_EXISTS"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NO_REPORT_SCHEDULE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_REPORT_SCHEDULE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_REPORT_SCHEDULE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_REPORT_SCHEDULE_EXISTS:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_SCHEDULE_EXISTS"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_SCHEDULE_EXISTS"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NOT_LOGGED_INTO_MAIL:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NOT_LOGGED_INTO_MAIL"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NOT_LOGGED_INTO_MAIL"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_INVALID_MAIL_ACCOUNT:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_MAIL_ACCOUNT"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_MAIL_ACCOUNT"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NO_PRINTER:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_PRINTER"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_PRINTER"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_IMPORT_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("IMPORT_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("IMPORT_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_SERIALIZATION_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("SERIALIZATION_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("SERIALIZATION_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_PRINTERS_EXIST_IN_GROUP:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("PRINTERS_EXIST_IN_GROUP"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("PRINTERS_EXIST_IN_GROUP"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_USERS_EXIST_IN_GROUP:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("USERS_EXIST_IN_GROUP"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("USERS_EXIST_IN_GROUP"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_MOVE_PRINTER_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("MOVE_PRINTER_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("MOVE_PRINTER_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_MOVE_USER_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("MOVE_USER_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("MOVE_USER_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NO_FILE_EXISTS:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_FILE_EXISTS"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_FILE_EXISTS"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_SUPP_COST_UPDATE_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("SUPP_COST_UPDATE_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("SUPP_COST_UPDATE_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_DESERIALIZATION_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DESERIALIZATION_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DESERIALIZATION_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NO_USER_GROUP:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_USER_GROUP"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_USER_GROUP"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NO_PRINTER_GROUP:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_PRINTER_GROUP"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_PRINTER_GROUP"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_MODIFY_DEFAULT_GROUP"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_MODIFY_DEFAULT_GROUP"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_DISCOVERY_ALREADY_IN_PROGRESS:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DISCOVERY_ALREADY_IN_PROGRESS"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DISCOVERY_ALREADY_IN_PROGRESS"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_DATABASE_QUERY_ERROR:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DATABASE_QUERY_ERROR"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("DATABASE_QUERY_ERROR"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_REPORT_GENERATION_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_GENERATION_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_GENERATION_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_CANNOT_RENAME_DEFAULT_GROUP:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_RENAME_DEFAULT_GROUP"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_RENAME_DEFAULT_GROUP"), csCaption); 
                    break;
                case (int)ERRORCODES.ERR_INVALID_PARAMETER:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_PARAMETER"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_PARAMETER"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_REPORT_SAVE_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_SAVE_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_SAVE_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_REPORT_PRINT_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_PRINT_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_PRINT_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_REPORT_MAIL_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_MAIL_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_MAIL_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_REPORT_NO_RECORDS:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_NO_RECORDS"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_NO_RECORDS"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_INVALID_SCHEDULER_CONFIG:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_SCHEDULER_CONFIG"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_SCHEDULER_CONFIG"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NO_IMAGE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_IMAGE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_IMAGE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_NO_CONSUMABLE_INFO:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_CONSUMABLE_INFO"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("NO_CONSUMABLE_INFO"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_CANNOT_UPDATE_DISCOVERY_SCHEDULE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_UPDATE_DISCOVERY_SCHEDULE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_UPDATE_DISCOVERY_SCHEDULE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_CANNOT_UPDATE_DOWNLOAD_SCHEDULE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_UPDATE_DOWNLOAD_SCHEDULE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_UPDATE_DOWNLOAD_SCHEDULE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_CANNOT_UPDATE_REPORT_SCHEDULE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_UPDATE_REPORT_SCHEDULE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_UPDATE_REPORT_SCHEDULE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_CANNOT_READ_DISCOVERY_SCHEDULE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_READ_DISCOVERY_SCHEDULE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_READ_DISCOVERY_SCHEDULE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_CANNOT_READ_DOWNLOAD_SCHEDULE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_READ_DOWNLOAD_SCHEDULE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_READ_DOWNLOAD_SCHEDULE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_CANNOT_READ_REPORT_SCHEDULE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_READ_REPORT_SCHEDULE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_READ_REPORT_SCHEDULE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_REPORT_IN_SCHEDULE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_IN_SCHEDULE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_IN_SCHEDULE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_TEMPLATE_IN_REPORT:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("TEMPLATE_IN_REPORT"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("TEMPLATE_IN_REPORT"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_GET_BACKUP_DB_NAME_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("GET_BACKUP_DB_NAME_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("GET_BACKUP_DB_NAME_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_BACKUP_FILE_NOT_AVAILABLE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("BACKUP_FILE_NOT_AVAILABLE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("BACKUP_FILE_NOT_AVAILABLE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_BACKUP_DB_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("BACKUP_DB_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("BACKUP_DB_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_INVALID_BACKUP_DB_FILE_NAME:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_BACKUP_DB_FILE_NAME"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_BACKUP_DB_FILE_NAME"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_UAT_DB_NOTAVAILABLE:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("UAT_DB_NOTAVAILABLE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("UAT_DB_NOTAVAILABLE"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_RESTORE_DB_FAILED:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("RESTORE_DB_FAILED"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("RESTORE_DB_FAILED"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_CANNOT_RENAME_GROUP_EXISTS:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_RENAME_GROUP_EXISTS"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_RENAME_GROUP_EXISTS"), csCaption);
                    break;
                // The enum name writes CANT while the resource key writes CANNOT, so each name has
                // to be kept as it is when the other side changes.
                case (int)ERRORCODES.ERR_CANT_FIND_BCAST_ADDRESS:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_FIND_BCAST_ADDRESS"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CANNOT_FIND_BCAST_ADDRESS"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_CORRUPTED_IMPORT_DATA:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CORRUPTED_IMPORT_DATA"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CORRUPTED_IMPORT_DATA"), csCaption);
                    break;
				// The code name is spelled with three R's, but the resource key is
				// CORRUPTED_DATABASE.
				case (int)ERRORCODES.ERR_CORRRUPTED_DATABASE:
					if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CORRUPTED_DATABASE"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("CORRUPTED_DATABASE"), csCaption);
					break;
				// This code uses a reports key, REPORTS_ERROR_FILTER_LIMIT, not one derived from
				// its own name.
				case (int)ERRORCODES.ERR_FILTERS_LIMIT:
					if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
						MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORTS_ERROR_FILTER_LIMIT"),csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
					else
						MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORTS_ERROR_FILTER_LIMIT"),csCaption);
					break;
                // Shows the same UNKNOWN_ERROR text as the default case below.
                case (int)ERRORCODES.ERR_UNKNOWN_ERROR:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("UNKNOWN_ERROR"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("UNKNOWN_ERROR"), csCaption);
                    break;
                case (int)ERRORCODES.ERR_UNSUPPORTED_MODELNAME:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("UNSUPPORTED_MODELNAME"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("UNSUPPORTED_MODELNAME"), csCaption);
                    break;
				case (int)ERRORCODES.ERR_MACADDRESS_ALREADY_EXISTS:
					if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
						MessageBox.Show(CUATMainForm.stringTableRes.GetString("MACADDRESS_ALREADY_EXISTS"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
					else
						MessageBox.Show(CUATMainForm.stringTableRes.GetString("MACADDRESS_ALREADY_EXISTS"), csCaption);
					break;
                // Success shows nothing, so a caller can pass any returned status here without
                // checking it first.
                case (int)ERRORCODES.ERR_NO_ERROR:
                    break;
                // Cancellation is silent too, so a wrapper can return it after already showing its
                // own message.
                case (int)ERRORCODES.OPERATION_CANCELLED:
                    break;
                // Any code without a case, such as a new server code, falls here and shows
                // UNKNOWN_ERROR.
                default:
                    if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("UNKNOWN_ERROR"), csCaption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(CUATMainForm.stringTableRes.GetString("UNKNOWN_ERROR"), csCaption);
                    break;
            }
        }
        #endregion

        #region OnExportUsageData
        /// <summary>
        /// bExportType true exports the records held in the grid's Tag. False fetches every
        /// default-group record for the "Printer Default Views" view from the server. Returns -1
        /// when the save dialog is cancelled, and the status of a failed fetch.
        /// </summary>
        public int OnExportUsageData(object sender, EventArgs e, DataGrid UsageDataGrid, bool bExportType)
        {
            String printerUsageDataXml = null;
            String printerUsageSummaryXml = null;

            // The dialog is configured once for both export kinds; only the title depends on
            // bExportType.
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.AddExtension = true;
            // The name box starts with the wildcard "*.xml". AddExtension appends an extension
            // when the typed name has none.
            saveFileDialog.FileName = "*.xml";
            saveFileDialog.DefaultExt = "xml";
            saveFileDialog.Filter = "XML Files|*.xml|DAT Files|*.dat";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.ValidateNames = true;

            CUsageRecordCollection usageRecords = new CUsageRecordCollection();
            if (bExportType == true)
            {
                saveFileDialog.Title = CUATMainForm.stringTableRes.GetString("EXPORT_CURRENT_VIEW");
                // Current-view export uses the records the last fill left in the grid's Tag. If no
                // fill ever set it, the cast yields null and the empty-table message is shown.
                usageRecords = (CUsageRecordCollection)UsageDataGrid.Tag;
            }
            else
            {

                saveFileDialog.Title = CUATMainForm.stringTableRes.GetString("EXPORT_ENTRE_DATA");
                // A failed whole-database fetch, or a server that does not answer, is shown and
                // ends the export before the save dialog.
                int iStatus;
                try
                {
                    // The whole-data export always asks for default-group data of the view named
                    // "Printer Default Views", with an empty group name, whatever view is current.
                    iStatus = remSvrObj.GetPrinterGroupUsageData("", "Printer Default Views", false, "defaultgroup", out printerUsageDataXml, out printerUsageSummaryXml);
                }
                catch
                {
                    // A thrown call becomes UAT_CONNECTION_FAILED, so it is shown through the same
                    // DisplayError call as a server error.
                    iStatus = (int)ERRORCODES.UAT_CONNECTION_FAILED;
                }
                if (iStatus != Convert.ToInt32(ERRORCODES.ERR_NO_ERROR))
                {
                    DisplayError(iStatus);
                    return iStatus;
                }
                // This parse is outside any try, so malformed XML from the server throws to the
                // caller.
                usageRecords = CUsageRecordCollection.DeSerialize(printerUsageDataXml, false);
            }
            // A null record collection, meaning nothing has been loaded, shows an empty-table
            // message instead of opening the save dialog.
            if (usageRecords != null)
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Filter index 1 is XML and any other index writes the tab-separated DAT
                    // format.
                    if (saveFileDialog.FilterIndex == 1)
                    {
                        try
                        {
                            // The collection writes itself to the chosen file. A failure shows the
                            // serialization message, and the method still returns 0.
                            usageRecords.Serialize(saveFileDialog.FileName);
                        }

                        catch
                        {
                            DisplayError((int)ERRORCODES.ERR_SERIALIZATION_FAILED);
                        }
                    }
                    else
                    {
                        // StreamWriter writes UTF-8 by default, and every line here ends with a
                        // bare \n rather than the platform newline.
                        StreamWriter outputFile = new StreamWriter(saveFileDialog.FileName);
                        string datRecord = null;
                        Type UsageRecordType = typeof(CUsageRecord);
                        // The header lists the public properties of CUsageRecord, separated by
                        // tabs.
                        PropertyInfo[] uasgeRecordProperties = UsageRecordType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                        foreach (PropertyInfo usageRecordProperty in uasgeRecordProperties)
                        {
                            // CT_CONSU_NAME is left out of the header because the record lines
                            // below never write that field. The header and the data lines must
                            // keep the same column count.
                            if (usageRecordProperty.Name != usageDataTableColNameCtConsuName)
                                datRecord = datRecord + usageRecordProperty.Name + "\t";
                        }
                        // Drops the trailing tab left by the loop, so the header ends in a newline
                        // and not an empty column.
                        datRecord = datRecord.Remove(datRecord.LastIndexOf('\t'), 1);
                        datRecord = datRecord + '\n';
                        outputFile.Write(datRecord);
                        // Each record becomes one line of 27 tab-separated fields, written in the
                        // fixed order below.
                        foreach (CUsageRecord usageRecord in usageRecords)
                        {
                            datRecord = null;
                            // The field order here is the order the import reads by position.
                            // Reordering either side shifts every later column.
                            datRecord = datRecord + (usageRecord.MAC_ADDRESS).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.PRINTER_MODEL).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.USER_NAME).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_PROTOCOL).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_FILE_NAME).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_JOB_NAME).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_HOST_NAME).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_SHEETS_PRINTED).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_SIDES_PRINTED).ToString() + "\t";
                            // Dates are written with en-US formatting so that the import, which
                            // parses with the same en-US culture, reads them back whatever the
                            // local culture is.
                            datRecord = datRecord + (usageRecord.JAT_START_TIME).ToString(new CultureInfo("en-US", false)) + "\t";
                            datRecord = datRecord + (usageRecord.JAT_END_TIME).ToString(new CultureInfo("en-US", false)) + "\t";
                            datRecord = datRecord + (usageRecord.JAT_MEDIA_TYPE).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_MEDIA_SIZE).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_STD_CYAN_USED).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_STD_MAGENTA_USED).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_STD_YELLOW_USED).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_STD_BLACK_USED).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_STD_MAINT_KIT_USED).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_HI_CAP_CYAN_USED).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_HI_CAP_MAGENTA_USED).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_HI_CAP_YELLOW_USED).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_HI_CAP_BLACK_USED).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_HI_CAP_MAINT_KIT_USED).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_STAPLES_USED).ToString() + "\t";
                            datRecord = datRecord + (usageRecord.JAT_TOTAL_JOB_COST).ToString() + "\t";
                            // Media cost, field 25, is the last field before the custom type, and
                            // the import reads them in this order.
                            datRecord = datRecord + (usageRecord.JAT_MEDIA_COST).ToString() + "\t";
                            // The custom type is written last, after the two cost fields. The
                            // import relies on this order and reads it as field 26 only when 27
                            // fields are present.
                            datRecord = datRecord + (usageRecord.JAT_CUSTOM_TYPE).ToString() + "\n";
                            outputFile.Write(datRecord);
                        }
                        // The file is closed only after every record line has been written.
                        outputFile.Close();
                    }
                    // Returns 0 once the save dialog is accepted, whichever format was chosen.
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                    MessageBox.Show(CUATMainForm.stringTableRes.GetString("EMPTY_USAGE_TABLE"), "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                else
                    MessageBox.Show(CUATMainForm.stringTableRes.GetString("EMPTY_USAGE_TABLE"));
            }
            // The empty-table case also returns 0, the same value as a completed export.
            return 0;
        }
        #endregion

        #region OnImportUsageData
        /// <summary>
        /// Returns -1 when the dialog is cancelled or the file cannot be parsed. Otherwise it
        /// returns the server's status. Both formats are turned into one XML string for a single
        /// server call.
        /// </summary>
        public int OnImportUsageData(object sender, EventArgs e)
        {
            int iStatus = 0;
            string usageDataXML = null;
            OpenFileDialog openFileDialog = new OpenFileDialog();

            CUsageRecordCollection usageRecordCollection = new CUsageRecordCollection();

            openFileDialog.AddExtension = true;
            openFileDialog.FileName = "*.xml";
            openFileDialog.DefaultExt = "xml";
            openFileDialog.Filter = "XML Files|*.xml|DAT Files|*.dat";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.Title = CUATMainForm.stringTableRes.GetString("IMPORT_USAGE_DATA");
            openFileDialog.Multiselect = false;
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.ValidateNames = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // FilterIndex 1 selects the XML branch; any other filter reads the file as DAT.
                if (openFileDialog.FilterIndex == 1)
                {
                    try
                    {
                        // The true flag makes DeSerialize treat the argument as a file path.
                        // Elsewhere it receives XML text with false.
                        usageRecordCollection = CUsageRecordCollection.DeSerialize(openFileDialog.FileName, true);
                        // Writing the records back out also checks the file: one that fails to
                        // load or to serialize again is reported as corrupted import data.
                        usageDataXML = usageRecordCollection.Serialize("");
                    }
                    catch
                    {
                        DisplayError((int)ERRORCODES.ERR_CORRUPTED_IMPORT_DATA);
                        return -1;
                    }
                }
                else
                {
                    string datRecord = null;
                    string csCustomType = null;
                    // ReadLine returns null at end of file, which is what ends the header check
                    // and the record loop.
                    StreamReader inputFile = new StreamReader(openFileDialog.FileName);
                    // An empty file yields no header. usageDataXML then stays null and is still
                    // passed to the server.
                    datRecord = inputFile.ReadLine();
                    if (datRecord != null)
                    {
                        // The first line read is the header written by the export, so it is
                        // discarded before the record loop starts.
                        datRecord = inputFile.ReadLine();
                        // One en-US culture object is reused for every date and decimal in the
                        // file, matching how the export writes dates.
                        CultureInfo cltrInfo = new CultureInfo("en-US", false);
                        while (datRecord != null)
                        {
                            try
                            {
                                string[] spliedUsageRecord;
                                CUsageRecord usageRecord = new CUsageRecord();
                                // Tab is the only separator and fields are taken by position. A
                                // line with fewer than 26 fields throws at the first missing index
                                // and aborts the import.
                                spliedUsageRecord = datRecord.Split('\t');
                                usageRecord.MAC_ADDRESS = spliedUsageRecord[0];
                                usageRecord.PRINTER_MODEL = spliedUsageRecord[1];
                                usageRecord.USER_NAME = spliedUsageRecord[2];
                                usageRecord.JAT_PROTOCOL = spliedUsageRecord[3];
                                usageRecord.JAT_FILE_NAME = spliedUsageRecord[4];
                                usageRecord.JAT_JOB_NAME = spliedUsageRecord[5];
                                usageRecord.JAT_HOST_NAME = spliedUsageRecord[6];
                                // Counts are parsed with the current culture, while dates and
                                // doubles use en-US.
                                usageRecord.JAT_SHEETS_PRINTED = Convert.ToUInt32(spliedUsageRecord[7]);
                                usageRecord.JAT_SIDES_PRINTED = Convert.ToUInt32(spliedUsageRecord[8]);
                                usageRecord.JAT_START_TIME = Convert.ToDateTime(spliedUsageRecord[9], cltrInfo);
                                usageRecord.JAT_END_TIME = Convert.ToDateTime(spliedUsageRecord[10], cltrInfo);
                                usageRecord.JAT_MEDIA_TYPE = spliedUsageRecord[11];
                                usageRecord.JAT_MEDIA_SIZE = spliedUsageRecord[12];
                                // Fields 13 through 22 are the ten consumable amounts. count walks
                                // them, so each block below reads the next field.
                                int count = 13;
                                // A comma in a numeric field is turned into a dot before parsing
                                // with en-US rules. This lets values written with a comma decimal
                                // separator import as the same number: "0,25" becomes 0.25.
                                if (spliedUsageRecord[count].IndexOf(",") >= 0)
                                {
                                    usageRecord.JAT_STD_CYAN_USED = Convert.ToDouble(spliedUsageRecord[count].Replace(",", "."), cltrInfo);
                                }
                                else
                                {
                                    usageRecord.JAT_STD_CYAN_USED = Convert.ToDouble(spliedUsageRecord[count], cltrInfo);
                                }
                                count++;
                                if (spliedUsageRecord[count].IndexOf(",") >= 0)
                                {
                                    usageRecord.JAT_STD_MAGENTA_USED = Convert.ToDouble(spliedUsageRecord[count].Replace(",", "."), cltrInfo);
                                }
                                else
                                {
                                    usageRecord.JAT_STD_MAGENTA_USED = Convert.ToDouble(spliedUsageRecord[count], cltrInfo);
                                }
                                count++;
                                if (spliedUsageRecord[count].IndexOf(",") >= 0)
                                {
                                    usageRecord.JAT_STD_YELLOW_USED = Convert.ToDouble(spliedUsageRecord[count].Replace(",", "."), cltrInfo);
                                }
                                else
                                {
                                    usageRecord.JAT_STD_YELLOW_USED = Convert.ToDouble(spliedUsageRecord[count], cltrInfo);
                                }
                                count++;
                                if (spliedUsageRecord[count].IndexOf(",") >= 0)
                                {
                                    usageRecord.JAT_STD_BLACK_USED = Convert.ToDouble(spliedUsageRecord[count].Replace(",", "."), cltrInfo);
                                }
                                else
                                {
                                    usageRecord.JAT_STD_BLACK_USED = Convert.ToDouble(spliedUsageRecord[count], cltrInfo);
                                }
                                count++;
                                if (spliedUsageRecord[count].IndexOf(",") >= 0)
                                {
                                    usageRecord.JAT_STD_MAINT_KIT_USED = Convert.ToDouble(spliedUsageRecord[count].Replace(",", "."), cltrInfo);
                                }
                                else
                                {
                                    usageRecord.JAT_STD_MAINT_KIT_USED = Convert.ToDouble(spliedUsageRecord[count], cltrInfo);
                                }
                                count++;
                                // count 18 to 22 covers the high-capacity amounts, in the same
                                // colour order as the standard ones.
                                if (spliedUsageRecord[count].IndexOf(",") >= 0)
                                {
                                    usageRecord.JAT_HI_CAP_CYAN_USED = Convert.ToDouble(spliedUsageRecord[count].Replace(",", "."), cltrInfo);
                                }
                                else
                                {
                                    usageRecord.JAT_HI_CAP_CYAN_USED = Convert.ToDouble(spliedUsageRecord[count], cltrInfo);
                                }
                                count++;
                                if (spliedUsageRecord[count].IndexOf(",") >= 0)
                                {
                                    usageRecord.JAT_HI_CAP_MAGENTA_USED = Convert.ToDouble(spliedUsageRecord[count].Replace(",", "."), cltrInfo);
                                }
                                else
                                {
                                    usageRecord.JAT_HI_CAP_MAGENTA_USED = Convert.ToDouble(spliedUsageRecord[count], cltrInfo);
                                }
                                count++;
                                if (spliedUsageRecord[count].IndexOf(",") >= 0)
                                {
                                    usageRecord.JAT_HI_CAP_YELLOW_USED = Convert.ToDouble(spliedUsageRecord[count].Replace(",", "."), cltrInfo);
                                }
                                else
                                {
                                    usageRecord.JAT_HI_CAP_YELLOW_USED = Convert.ToDouble(spliedUsageRecord[count], cltrInfo);
                                }
                                count++;
                                if (spliedUsageRecord[count].IndexOf(",") >= 0)
                                {
                                    usageRecord.JAT_HI_CAP_BLACK_USED = Convert.ToDouble(spliedUsageRecord[count].Replace(",", "."), cltrInfo);
                                }
                                else
                                {
                                    usageRecord.JAT_HI_CAP_BLACK_USED = Convert.ToDouble(spliedUsageRecord[count], cltrInfo);
                                }
                                count++;
                                if (spliedUsageRecord[count].IndexOf(",") >= 0)
                                {
                                    usageRecord.JAT_HI_CAP_MAINT_KIT_USED = Convert.ToDouble(spliedUsageRecord[count].Replace(",", "."), cltrInfo);
                                }
                                else
                                {
                                    usageRecord.JAT_HI_CAP_MAINT_KIT_USED = Convert.ToDouble(spliedUsageRecord[count], cltrInfo);
                                }
                                count++;
                                // Staples, field 23, is parsed as Int32 with the current culture
                                // and gets no comma handling.
                                usageRecord.JAT_STAPLES_USED = Convert.ToInt32(spliedUsageRecord[count]);
                                count++;

                                // Field 24 is total job cost and field 25 is media cost, matching
                                // the export's order.
                                if (spliedUsageRecord[count].IndexOf(",") >= 0)
                                {
                                    usageRecord.JAT_TOTAL_JOB_COST = Convert.ToDouble(spliedUsageRecord[count].Replace(",", "."), cltrInfo);
                                }
                                else
                                {
                                    usageRecord.JAT_TOTAL_JOB_COST = Convert.ToDouble(spliedUsageRecord[count], cltrInfo);
                                }
                                count++;

                                if (spliedUsageRecord[count].IndexOf(",") >= 0)
                                {
                                    usageRecord.JAT_MEDIA_COST = Convert.ToDouble(spliedUsageRecord[count].Replace(",", "."), cltrInfo);
                                }
                                else
                                {
                                    usageRecord.JAT_MEDIA_COST = Convert.ToDouble(spliedUsageRecord[count], cltrInfo);
                                }

                                // count is now 26, the index of the optional custom type.
                                count++;

                                // A full line has 27 tab-separated fields, with the custom type
                                // last. Older or shorter lines have 26, so the custom type falls
                                // back to a single space and indexing past the end is avoided.
                                if (spliedUsageRecord.Length == 27)
                                {
                                    csCustomType = spliedUsageRecord[count];
                                    if ((csCustomType != null) && (csCustomType != ""))
                                    {
                                        usageRecord.JAT_CUSTOM_TYPE = csCustomType;
                                    }
                                    else
                                    {
                                        // An empty custom type is stored as a single space, the
                                        // same value a 26-field line gets.
                                        usageRecord.JAT_CUSTOM_TYPE = " ";
                                    }

                                }
                                else
                                {
                                    usageRecord.JAT_CUSTOM_TYPE = " ";
                                }
                                // The next line is read only after the current record has parsed
                                // in full. An exception aborts the whole import, and nothing
                                // parsed so far is sent.
                                usageRecordCollection.Add(usageRecord);
                                datRecord = inputFile.ReadLine();
                            }
                            catch
                            {
                                DisplayError((int)ERRORCODES.ERR_CORRUPTED_IMPORT_DATA);
                                return -1;
                            }
                        }
                        // A header-only file reaches this line with an empty collection, which is
                        // still serialized and sent.
                        usageDataXML = usageRecordCollection.Serialize("");
                    }
                }
                try
                {
                    // One call sends the records of the whole file, and the server's status is
                    // returned as is.
                    iStatus = remSvrObj.ImportUsageData(usageDataXML);
                }
                catch
                {
                    DisplayError((int)ERRORCODES.UAT_CONNECTION_FAILED);
                    return -1;
                }

                return iStatus;

            }
            else
            {
                return -1;
            }
        }
        #endregion

        #region ONIMPORTJAR
        public int OnImportJAR(TreeView printerTreeView, TreeView userTreeView)
        {
			ImportJAR importJAR = new ImportJAR();
			// The dialog receives both trees. Its OK result maps to 0 and anything else to -1.
			importJAR.printerTreeView = printerTreeView;
			importJAR.userTreeView = userTreeView;

			if(importJAR.ShowDialog() == DialogResult.OK)
			{
				return 0;
			}
			else
			{
				return -1;
			}
		}
		#endregion

		#region UATImportJAR
        /// <summary>
        /// Returns UAT_CONNECTION_FAILED when the call throws, without showing a message. The
        /// caller is expected to report it.
        /// </summary>
        public int UATImportJAR(string macAddress, string printerName, string printerIPAddress, string xmlPath)
		{
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			try
			{
				// All four values go to the server unchanged, and the status is returned from
				// inside the try.
				iStatus = remSvrObj.ImportJAR(macAddress, printerName, printerIPAddress, xmlPath);
				return iStatus;
			}
			catch
			{
				return Convert.ToInt32(ERRORCODES.UAT_CONNECTION_FAILED);
			}			
		}
		#endregion

		#region OnUATDataBaseBackup
		public int OnUATDataBaseBackup()
		{
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            // The backup dialog is modal and its result is not read, so this method returns
            // ERR_NO_ERROR in every case.
            CUATBackup UATBackupScreen = new CUATBackup();
            UATBackupScreen.ShowDialog();
            return iStatus;
		}
		#endregion

		#region UATDataBaseBackup
		/// <summary>
		/// As with import, a failed call returns the connection error code without showing a
		/// message.
		/// </summary>
		public int UATDataBaseBackup(string fileName)
		{			
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
 
			try
			{
				// fileName is passed exactly as given, and the server's code is returned.
				iStatus = remSvrObj.BackupData(fileName);
				return iStatus;
			}
			catch
			{
				return Convert.ToInt32(ERRORCODES.UAT_CONNECTION_FAILED);
			}
		}
		#endregion
		        
		#region UATDataBaseRestore
		public int UATDataBaseRestore(string fileName)
		{
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			try
			{
				// Restore works like backup: the file name goes to the server, and a thrown call
				// becomes UAT_CONNECTION_FAILED without a message.
				iStatus = remSvrObj.RestoreData(fileName);
				return iStatus;
			}
			catch
			{
				return Convert.ToInt32(ERRORCODES.UAT_CONNECTION_FAILED);
			}
		}
		#endregion
        		
		#region OnUATDataBaseRestore
		public int OnUATDataBaseRestore()
		{
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            // As with the backup screen, the restore screen's result is not read and ERR_NO_ERROR
            // is returned.
            CUATRestore UATRestoreScreen = new CUATRestore();
            UATRestoreScreen.ShowDialog();
            return iStatus;
		}
		#endregion

		#region GetBackupNames
		/// <summary>
		/// On a remoting failure both arrays stay null and the connection code is returned.
		/// </summary>
		public int GetBackupNames(out string[] backupNames,out string[] backupDateTime)
		{
			backupNames = null;
			backupDateTime = null;
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			try
			{
				// Both arrays are filled by the one remote call. On success, the server's status
				// is returned.
				iStatus = remSvrObj.GetBackupFileList(out backupNames, out backupDateTime);
				return iStatus;
			}
			catch
			{
				return Convert.ToInt32(ERRORCODES.UAT_CONNECTION_FAILED);
			}
		}
		#endregion

		#region GetUATServerURL
		public static string GetUATServerURL()
		{
			string url = null;
			// Reads the url attribute of the first remoting client entry in the client config
			// file. Any load or XPath failure yields null, which the constructor treats as no
			// server.
			string xPath = "/configuration/system.runtime.remoting/application/client/@url";
			try
			{
                
				// XPathDocument loads the file by its relative path, so this depends on the
				// current directory the constructor set.
				XPathDocument pathDocument = new XPathDocument(CLIENT_CONFIG_PATH);
				XPathNavigator navigator = pathDocument.CreateNavigator();
				XPathExpression pathExpression = navigator.Compile(xPath);
				XPathNodeIterator pathNodeIterator = navigator.Select(pathExpression);
				StringCollection stringCollection = new StringCollection();
				if(pathNodeIterator != null)
				{
                    // Only the first matching node is used; further client entries are ignored.
                    pathNodeIterator.MoveNext();
					// XPathNavigator.ToString returns the node's value, here the text of the url
					// attribute.
					url = pathNodeIterator.Current.ToString();
				}
			}
			catch
			{
				url = null;
			}
			return url;
		}
		#endregion

		//Get View Name From ConfigurationFile
		public string getViewName(string viewType)
		{
			string viewName= null;
			// The file is opened relative to the current directory. Unlike GetUATServerURL, a
			// missing or malformed file throws to the caller.
			XmlTextReader reader=new XmlTextReader(CLIENT_CONFIG_PATH);
			XmlDocument doc = new XmlDocument();
			doc.Load(reader);
			// Only children of the document's first node are searched, so a view element must sit
			// directly under that node. The first element whose name equals viewType wins.
			XmlNode node = doc.FirstChild;
			// If the file starts with an XML declaration or a comment, FirstChild is that node,
			// which has no children, so null is returned without searching.
			if (node.HasChildNodes)
			{
				for(int i=0; i<node.ChildNodes.Count; i++)
				{
					if (node.ChildNodes[i].Name.ToString() == viewType)
					{
						// InnerText returns the element's text, including the text of any nested
						// elements.
						viewName=node.ChildNodes[i].InnerText.ToString();
						reader.Close();
						return viewName;
					}
				}

			}
			reader.Close();
			return viewName;
		}

		//Set View Name in the ConfigurationFile
		public void setViewName(string viewType, string viewName)
		{
			XmlTextReader reader=new XmlTextReader(CLIENT_CONFIG_PATH);
			XmlDocument doc = new XmlDocument();
			doc.Load(reader);
			XmlNode node = doc.FirstChild;
			if (node.HasChildNodes)
			{
				// Unlike getViewName, this loop does not stop at the first match, so every direct
				// child named viewType gets the new text.
				for(int i=0; i<node.ChildNodes.Count; i++)
				{
					if (node.ChildNodes[i].Name.ToString() == viewType)
					{
						node.ChildNodes[i].InnerText=viewName;
					}
				}
			}
			// The reader is closed before Save, so the file is no longer open for reading when it
			// is overwritten.
			reader.Close();
			// The whole document is written back to the same relative path.
			doc.Save(CLIENT_CONFIG_PATH);
		}

        #region GetCurrencySymbol
        /// <summary>
        /// Symbol and code start empty, so callers get empty strings rather than null when the call
        /// throws before assigning them.
        /// </summary>
        public int GetCurrencySymbol(out string symbol, out string code)
		{
			int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
			symbol = string.Empty;
			code = string.Empty;
			try
			{
				// Both outputs come from one call. The static currencySymbol field is not changed
				// here.
				iStatus = remSvrObj.GetServerCurrency(out symbol, out code);
				return iStatus;
			}
			catch
			{
				return Convert.ToInt32(ERRORCODES.UAT_CONNECTION_FAILED);
			}		
		}
        #endregion

        #region DeleteUsageData
        /// <summary>
        /// Start and end dates are sent as en-US strings so the server parses them the same way
        /// whatever the client's culture. Any serialization or remoting error is returned as
        /// UAT_CONNECTION_FAILED.
        /// </summary>
        public int DeleteUsageData(CPrinterCollection printerCollection,DateTime startDate, DateTime endDate, bool selectAllRecs)
        {
            int iStatus = Convert.ToInt32(ERRORCODES.ERR_NO_ERROR);
            StringWriter selectedTreeNodes = null;
            try
            {

                XmlSerializer serializer = new XmlSerializer(typeof(CPrinterCollection));
                CultureInfo cltrInfo = new CultureInfo("en-US", false);
                StringBuilder treeXML=new StringBuilder();
                // The StringWriter writes into treeXML, so ToString returns the serialized
                // printers.
                selectedTreeNodes = new StringWriter(treeXML);
                serializer.Serialize(selectedTreeNodes, printerCollection);
				string xmlData =selectedTreeNodes.ToString();
                selectedTreeNodes.Close();
				// Setting the writer to null after closing it stops the catch from closing it a
				// second time when the remote call throws.
				selectedTreeNodes = null;
                // Both dates are formatted with the en-US culture object created above.
                // selectAllRecs is sent with them unchanged.
                iStatus = remSvrObj.DeleteUsageData(xmlData, startDate.ToString(cltrInfo), endDate.ToString(cltrInfo), selectAllRecs);

                return iStatus;
            }
            catch
            {
                if (selectedTreeNodes != null)
                {
                    selectedTreeNodes.Close();
                }
                return Convert.ToInt32(ERRORCODES.UAT_CONNECTION_FAILED);
            }
        }
        #endregion

    }
    #endregion
}
