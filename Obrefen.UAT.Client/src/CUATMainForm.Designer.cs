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
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer;
		
		private System.Windows.Forms.StatusBarPanel statusBarPanelStatusText;
		private System.Windows.Forms.StatusBarPanel statusBarPanelProgress;
		private RTLToolBar toolBarMain;
		private System.Windows.Forms.ToolBarButton toolBarButtonImport;
		private System.Windows.Forms.ToolBarButton toolBarButtonExportView;
		private System.Windows.Forms.ToolBarButton toolBarButtonExportEntire;
		private System.Windows.Forms.ToolBarButton toolBarButtonRefresh;
		private System.Windows.Forms.ToolBarButton toolBarButtonDownloadNow;
		private System.Windows.Forms.ToolBarButton toolBarButtonHelp;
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
		private System.Windows.Forms.ToolBarButton toolBarButtonDiscoverNow;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.DataGrid UsageDataGrid;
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
