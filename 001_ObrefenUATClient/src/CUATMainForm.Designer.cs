using System.Resources;
using System.Windows.Forms;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	public partial class CUATMainForm : System.Windows.Forms.Form
	{
		private CUATClientController Controller = CUATClientController.GetInstance();

		private SplashScreen			Splash;
		private System.Threading.Thread WorkerThread;
		private static bool				IsThreadRunning;
		
		private bool					progressBarVisible;
		private static System.Windows.Forms.Timer	statusTimer;

		private System.Windows.Forms.ToolTip		PrintertoolTip = new System.Windows.Forms.ToolTip();
		public	const string PRINTER_GROUP_OBJECT = "Obrefen.UAT.BusinessObjects.CPrinterGroup";
		public	const string PRINTER_OBJECT = "Obrefen.UAT.BusinessObjects.CPrinter";
		public	const string USER_GROUP_OBJECT = "Obrefen.UAT.BusinessObjects.CUserGroup";
		public	const string USER_OBJECT = "Obrefen.UAT.BusinessObjects.CUser";
		
		private bool					IsGroupEditing;
		private string					originalGroupName;
		private string					originalUserGroupName;
		private bool					isRenameClicked = false;
		public const int				CTRL_BUTTON_PRESS = 8;
		public const int				LOCALE_ID_HEBREW = 1037;

		public		static bool IsRunning = false;
		private		System.Data.DataTable PrinterusageRecordTable = new System.Data.DataTable();
		private		System.Data.DataView PrinterusageRecordView = new System.Data.DataView();

		private		System.Data.DataTable UserusageRecordTable = new System.Data.DataTable();
		private		System.Data.DataView UserusageRecordView = new System.Data.DataView();
		private		System.Threading.Mutex threadQMutex = new System.Threading.Mutex();	 // Mutex - thread Q handling...
		private		System.Collections.Queue TreeNodeQ = new System.Collections.Queue();

		private CUATMainForm.AGeneralDelegate AProgressBarInvoker;
		private CUATMainForm.GeneralDelegate DataGridInvoker;
		private CUATMainForm.GeneralDelegate UserTreeViewInvoker;
		private CUATMainForm.GeneralDelegate ProgressBarInvoker;
		private CUATMainForm.GeneralDelegate StatusBarInvoker;
		private CUATMainForm.GeneralDelegate DownloadMenuItemEnableInvoker;
		private CUATMainForm.GeneralDelegate DownloadMenuItemDisableInvoker;
		private CUATMainForm.GeneralDelegate PrinterTreeViewInvoker;

		private RTLStatusBar MainstatusBar;
		private System.Windows.Forms.MenuItem menuItem_View_Toolbar;
		private System.Windows.Forms.MenuItem menuItem_View_New;
		private System.Windows.Forms.MenuItem menuItem_View_Edit;
		private System.Windows.Forms.MenuItem menuItem_View_Delete;
		private System.Windows.Forms.MenuItem menuItem_Data_Discover_Now;
		private System.Windows.Forms.MenuItem menuItem_Data_Schedule_Discovery;
		private System.Windows.Forms.MenuItem menuItem_Data_Discovery_Settings;
		private System.Windows.Forms.MenuItem menuItem_Data_Download_Now;
		private System.Windows.Forms.MenuItem menuItem_Schedule_Download;
		private System.Windows.Forms.MenuItem menuItem_Disable_Download;
		private System.Windows.Forms.MenuItem menuItem_Supplies_Cost;
		private System.Windows.Forms.MenuItem menuItem_File;
		private System.Windows.Forms.MenuItem menuItem_View;
		private System.Windows.Forms.MenuItem menuItem_Data;
		private System.Windows.Forms.MenuItem menuItem_Groups;
		private System.Windows.Forms.MenuItem menuItem_Reporting;
		private System.Windows.Forms.MenuItem menuItem_Help;
		private System.Windows.Forms.MenuItem menuItem_File_Backup;
		private System.Windows.Forms.MenuItem menuItem_File_Restore;
		private System.Windows.Forms.MenuItem menuItem_File_Exit;
		private System.Windows.Forms.MenuItem menuItem_Current_View_Data;
		private System.Windows.Forms.MenuItem menuItem_File_Entire_Usate_Data;
		private System.Windows.Forms.MenuItem menuItem_Groups_User;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Add_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Rename_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Delete_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Add_Printer;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Add_to_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Remove_from_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Move_to_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Add_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Rename_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Delete_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Add_User;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Add_to_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Remove_from_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Move_to_Group;
		private System.Windows.Forms.MenuItem menuItem_Reporting_Templates;
		private System.Windows.Forms.MenuItem menuItem_Reporting_Reports;
		private System.Windows.Forms.MenuItem menuItem_Reporting_Scheduled_Reports;
		private System.Windows.Forms.MenuItem menuItem_Reporting_Reports_Create_Repors;
		private System.Windows.Forms.MenuItem menuItem_Reporting_Reports_Edit_Report;
		private System.Windows.Forms.MenuItem menuItem_Reporting_Reports_Delete_Report;
		private System.Windows.Forms.MenuItem menuItem_Reporting_Reports_Show_Report;
		private System.Windows.Forms.MenuItem menuItem_Reporting_Scheduled_Reports_Create_Scheduled_Report;
		private System.Windows.Forms.MenuItem menuItem_Reporting_Scheduled_Reports_Edit_Scheduled_Report;
		private System.Windows.Forms.MenuItem menuItem_Reporting_Scheduled_Reports_Delete_Scheduled_Report;
		private System.Windows.Forms.MenuItem menuItem_Help_About;
		private System.Windows.Forms.MenuItem menuItem_Help_Contents;
		private System.Windows.Forms.ContextMenu contextPrinterMenu;
		private System.Windows.Forms.ContextMenu contextPrinterGroupMenu;
		private System.Windows.Forms.ContextMenu contextManualGroupMenu;
		private System.Windows.Forms.ContextMenu contextManualImportMenu;
		private System.Windows.Forms.ContextMenu contextDefaultMenu;
		private System.Windows.Forms.ContextMenu contextUserMenu;
		private System.Windows.Forms.ContextMenu contextUserGroupMenu;
		private System.Windows.Forms.ContextMenu contextDefaultUserMenu;
		private System.Windows.Forms.ContextMenu contextNullMenu;
		private System.Windows.Forms.ContextMenu contextCustomGroupMenu;
		private System.Windows.Forms.MenuItem Context_menuItem_Add_Printer_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Addto_Group_CustomGroup;
		private System.Windows.Forms.MenuItem Context_menuItem_Removefrom_Printer_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Moveto_Printer_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Disable_Usage_Data_Download;
		private System.Windows.Forms.MenuItem Context_menuItem_Download_Usage_Data;
		private System.Windows.Forms.MenuItem Context_menuItem_Supplies_Cost;
		private System.Windows.Forms.MenuItem Context_menuItem_Group_Add_Printer;
		private System.Windows.Forms.MenuItem Context_menuItem_Rename_Printer_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Delete_Printer;
		private System.Windows.Forms.MenuItem Context_menuItem_Schedule_Download_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Download_Usage_Data_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Addto_Printer_Group_Default;
		private System.Windows.Forms.MenuItem Context_menuItem_Addto_Manual_Group_Default;
		private System.Windows.Forms.MenuItem Context_menuItem_Supplies_Cost_Manual;
		private System.Windows.Forms.MenuItem menuItemContextSplitManual;
		private System.Windows.Forms.MenuItem Context_menuItem_Removefrom_Printer_Group_Manual;
		private System.Windows.Forms.MenuItem Context_menuItem_Disable_Usage_Data_Download_Default;
		private System.Windows.Forms.MenuItem Context_menuItem_Schedule_Download_Default;
		private System.Windows.Forms.MenuItem Context_menuItem_Download_Usage_Data_Default;
		private System.Windows.Forms.MenuItem Context_menuItem_Supplies_Cost_Default;
		private System.Windows.Forms.MenuItem Context_menuItem_Addto_Group_User;
		private System.Windows.Forms.MenuItem Context_menuItem_Removefrom_User_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Moveto_User_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Add_User;
		private System.Windows.Forms.MenuItem Context_menuItem_Rename_User_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Delete_User_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Addto_User_Group;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem Context_menuItem_Add_User_Group;
		private System.Windows.Forms.ContextMenu contextCustomUserMenu;
		private System.Windows.Forms.ImageList MainFormimageList;
		
		private System.Windows.Forms.StatusBarPanel statusBarPanelStatusText;
		private System.Windows.Forms.StatusBarPanel statusBarPanelProgress;
		private System.Windows.Forms.MenuItem menuItem_File_Import;
		private System.Windows.Forms.MenuItem menuItem_File_Export;
		private System.Windows.Forms.MenuItem menuItemFileSplit1;
		private System.Windows.Forms.MenuItem menuItemFileSplit2;
		private System.Windows.Forms.MenuItem menuItemViewSplit1;
		private System.Windows.Forms.MenuItem menuItemViewSplit2;
		private System.Windows.Forms.MenuItem menuItemDataSplit1;
		private System.Windows.Forms.MenuItem menuItemDataSplit2;
		private System.Windows.Forms.MenuItem menuItemUserSplit1;
		private System.Windows.Forms.MenuItem menuItemUserSplit2;
		private System.Windows.Forms.MenuItem menuItemPrinterSplit1;
		private System.Windows.Forms.MenuItem menuItemPrinterSplit2;
		private System.Windows.Forms.MenuItem menuItemContextSplit1;
		private System.Windows.Forms.MenuItem menuItemContextSplit2;
		private System.Windows.Forms.MenuItem menuItemContextSplit3;
		private RTLToolBar toolBarMain;
		private System.Windows.Forms.ToolBarButton toolBarButtonImport;
		private System.Windows.Forms.ToolBarButton toolBarButtonExportView;
		private System.Windows.Forms.ToolBarButton toolBarButtonExportEntire;
		private System.Windows.Forms.ToolBarButton toolBarButtonRefresh;
		private System.Windows.Forms.ToolBarButton toolBarButtonDownloadNow;
		private System.Windows.Forms.ToolBarButton toolBarButtonHelp;
		private System.Windows.Forms.Splitter splitter3;
		private RTLPanel panel1;
		private RTLStatusBar statusBarSummery;
		private System.Windows.Forms.StatusBarPanel statusBarPanelSummerySelected;
		private System.Windows.Forms.StatusBarPanel statusBarPanelSummeryQuery;
		private System.Windows.Forms.StatusBarPanel statusBarPanelSummeryCurrency;
		private System.Windows.Forms.ColumnHeader columnHeaderSummery3;
		private System.Windows.Forms.ColumnHeader columnHeaderSummery1;
		private System.Windows.Forms.ColumnHeader columnHeaderSummery4;
		private System.Windows.Forms.ColumnHeader columnHeaderSummery2;
		private RTLPanel panel4;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ListView listViewUsageDataSummery;
		private RTLPanel panel3;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage PrinterTab;
		private System.Windows.Forms.TabPage UserTab;
		private System.Windows.Forms.TreeView UserTreeView;
		private System.Windows.Forms.MenuItem menuItem_Data_Download_Settings;
		private System.Windows.Forms.ProgressBar progressBarPollStatus;
		private System.Windows.Forms.ToolBarButton toolBarButtonDiscoverNow;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.DataGrid UsageDataGrid;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem_Groups_Refresh;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem_Delete_Usage_Data;
		private System.Windows.Forms.MenuItem Context_menuItem_Group_Add_Printer_By_IP_Adress;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Add_Printer_By_IP_Address;
		private System.Windows.Forms.MenuItem menuItem_File_ImportJAR;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		public System.Windows.Forms.TreeView PrinterTreeView;
		private System.Windows.Forms.Button cancelClick;
		private System.ComponentModel.IContainer components;

		public static System.Globalization.CultureInfo currentUserCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
		public CUATMainForm()
		{
			InitializeComponent();
			cancelClick.Enabled = false;
			// if the culture is Hebrew change the layout to RightToLeftLayout..
			if (currentUserCulture.LCID == LOCALE_ID_HEBREW)
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
				this.panel1.RightToLeft = RightToLeft.Yes;
				this.panel1.Mirrored = true;
				this.panel3.RightToLeft = RightToLeft.Yes;
				this.panel3.Mirrored = true;
				this.panel4.RightToLeft = RightToLeft.Yes;
				this.panel4.Mirrored = true;
				this.toolBarMain.Mirrored = true;

				this.tabControl.RightToLeft = RightToLeft.Yes;
				this.tabControl.RightToLeftLayout = true;
				this.PrinterTreeView.RightToLeft = RightToLeft.Yes;
				this.PrinterTreeView.RightToLeftLayout = true;
				this.UserTreeView.RightToLeft = RightToLeft.Yes;
				this.UserTreeView.RightToLeftLayout = true;

				this.statusBarSummery.RightToLeft = RightToLeft.Yes;
				this.listViewUsageDataSummery.RightToLeft = RightToLeft.Yes;
				this.listViewUsageDataSummery.RightToLeftLayout = true;
				this.statusBarSummery.Mirrored = true;
				this.statusBarSummery.RightToLeft = RightToLeft.Yes;

				this.MainstatusBar.Mirrored = true;
				this.MainstatusBar.RightToLeft = RightToLeft.Yes;
				this.progressBarPollStatus.RightToLeft = RightToLeft.Yes;
				this.progressBarPollStatus.RightToLeftLayout = true;
				this.statusBarPanelStatusText.Alignment = HorizontalAlignment.Right;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
