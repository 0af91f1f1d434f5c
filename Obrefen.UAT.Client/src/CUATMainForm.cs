/*
 * Builds the client's main window: a menu bar with six top-level menus, several context menus, a
 * tool bar, two status bars, printer and user tree views on tabs, and a read-only usage grid
 * beside a summary list. InitializeComponent first constructs every component, then suspends
 * layout and begins initialization. It then sets properties and wires events, and finally ends
 * initialization and resumes layout. Text and layout for most components come from the form's
 * resource file through ApplyResources, keyed by member name. Many context-menu items reuse the
 * main menu's Click handlers, so one handler serves several entry points.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;
using System.Xml.XPath;
using System.Net.NetworkInformation;
using System.IO;
using System.Security.Principal;


namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Main form for the Obrefen UAT Client
	/// </summary>
	public partial class CUATMainForm : System.Windows.Forms.Form
	{
		#region Components

		// Context menus
		private ContextMenuStrip contextMenuStrip1;

		/// <summary>
		/// Internal, so other code in the assembly can reach it. It becomes the form's Menu at the
		/// end of InitializeComponent, holding File, View, Data, Groups, Reporting and Help at
		/// Index 0 to 5.
		/// </summary>
		internal System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem_File;
		private System.Windows.Forms.MenuItem menuItem_File_Import;
		private System.Windows.Forms.MenuItem menuItem_File_ImportJAR;
		/// <summary>
		/// Has no Click handler of its own; it opens a submenu holding the current-view export and
		/// the entire-usage-data export items.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem_File_Export;
        private System.Windows.Forms.MenuItem menuItem_Current_View_Data;
        private System.Windows.Forms.MenuItem menuItem_File_Entire_Usate_Data;
		/// <summary>
		/// Has no Click handler; like the other Split items, only its resource entry configures it.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemFileSplit1;
		private System.Windows.Forms.MenuItem menuItem_File_Backup;
		private System.Windows.Forms.MenuItem menuItem_File_Restore;
		private System.Windows.Forms.MenuItem menuItemFileSplit2;
		private System.Windows.Forms.MenuItem menuItem_File_Exit;

		/// <summary>
		/// Internal, and its Popup event runs menuItem_View_Popup each time the menu opens, before
		/// its items are shown.
		/// </summary>
		internal System.Windows.Forms.MenuItem menuItem_View;
		private System.Windows.Forms.MenuItem menuItemViewSplit1;
		private System.Windows.Forms.MenuItem menuItem_View_New;
		private System.Windows.Forms.MenuItem menuItem_View_Edit;
		private System.Windows.Forms.MenuItem menuItem_View_Delete;
		private System.Windows.Forms.MenuItem menuItemViewSplit2;
		/// <summary>
		/// Internal; its Popup handler runs each time the Data menu opens.
		/// </summary>
		internal System.Windows.Forms.MenuItem menuItem_Data;
		private System.Windows.Forms.MenuItem menuItem_Data_Discover_Now;
		private System.Windows.Forms.MenuItem menuItem_Data_Schedule_Discovery;
		private System.Windows.Forms.MenuItem menuItem_Data_Discovery_Settings;
		private System.Windows.Forms.MenuItem menuItemDataSplit1;
		/// <summary>
		/// The Click handler of this item also serves the download-usage-data entries of the
		/// printer, printer-group and default context menus.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem_Data_Download_Now;
        /// <summary>
        /// Its Click handler is shared with the schedule-download entries of the printer-group and
        /// default context menus.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem_Schedule_Download;
        /// <summary>
        /// Its Click handler is shared with the disable-download entries of the printer and default
        /// context menus.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem_Disable_Download;

		private System.Windows.Forms.MenuItem menuItem_Data_Download_Settings;
		private System.Windows.Forms.MenuItem menuItemDataSplit2;
		/// <summary>
		/// Its handler also runs from the supplies-cost entries of the printer, manual-group and
		/// default context menus.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem_Supplies_Cost;
		/// <summary>
		/// Sits at Index 10 in the Data menu and has no Click handler.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem_Delete_Usage_Data;
		/// <summary>
		/// Internal; its Popup handler runs each time the Groups menu opens.
		/// </summary>
		internal System.Windows.Forms.MenuItem menuItem_Groups;
		/// <summary>
		/// Internal; holds the nine user-group items at Index 0 to 8.
		/// </summary>
		internal System.Windows.Forms.MenuItem menuItem_Groups_User;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Add_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Rename_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Delete_Group;
		private System.Windows.Forms.MenuItem menuItemUserSplit1;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Add_User;
		private System.Windows.Forms.MenuItem menuItemUserSplit2;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Add_to_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Remove_from_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_User_Move_to_Group;
		/// <summary>
		/// Its handler also runs from the only item of the custom-group context menu.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Add_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Rename_Group;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Delete_Group;
		private System.Windows.Forms.MenuItem menuItemPrinterSplit1;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Add_Printer;
		private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Add_Printer_By_IP_Address;
		private System.Windows.Forms.MenuItem menuItemPrinterSplit2;
        /// <summary>
        /// Its handler also serves the add-to-group entries of the printer, default and
        /// manual-group context menus.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Add_to_Group;
        private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Remove_from_Group;
        private System.Windows.Forms.MenuItem menuItem_Groups_Printer_Move_to_Group;

        /// <summary>
        /// Sits at Index 2 in the Groups menu and has no Click handler.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem_Groups_Refresh;
        private MenuItem menuItem_Reporting;
        private MenuItem menuItem_Reporting_Templates;
        private MenuItem menuItem_Reporting_Reports;
        private MenuItem menuItem_Reporting_Reports_Create_Repors;
        private MenuItem menuItem_Reporting_Reports_Edit_Report;
        private MenuItem menuItem_Reporting_Reports_Delete_Report;
        private MenuItem menuItem_Reporting_Reports_Show_Report;
        private MenuItem menuItem_Reporting_Scheduled_Reports;
        private MenuItem menuItem_Reporting_Scheduled_Reports_Create_Scheduled_Report;
        private MenuItem menuItem_Reporting_Scheduled_Reports_Edit_Scheduled_Report;
        private MenuItem menuItem_Reporting_Scheduled_Reports_Delete_Scheduled_Report;
		private System.Windows.Forms.MenuItem menuItem_Help;
		private System.Windows.Forms.MenuItem menuItem_Help_About;
		private System.Windows.Forms.MenuItem menuItem_Help_Contents;
		/// <summary>
		/// Its images come from a serialized stream in the resources. The tab control, both tree
		/// views and the tool bar all draw from this one list, so reordering its images changes
		/// icons in all four.
		/// </summary>
		private System.Windows.Forms.ImageList MainFormimageList;
		/// <summary>
		/// Holds no items; only its Popup event is wired, to contextNullMenu_Popup.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextNullMenu;
		private System.Windows.Forms.ContextMenu contextCustomGroupMenu;
		private System.Windows.Forms.MenuItem Context_menuItem_Add_Printer_Group;
		private System.Windows.Forms.ContextMenu contextPrinterMenu;
		private System.Windows.Forms.MenuItem Context_menuItem_Addto_Group_CustomGroup;
		private System.Windows.Forms.MenuItem Context_menuItem_Removefrom_Printer_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Moveto_Printer_Group;
		private System.Windows.Forms.MenuItem menuItemContextSplit1;
		private System.Windows.Forms.MenuItem Context_menuItem_Disable_Usage_Data_Download;
		private System.Windows.Forms.MenuItem Context_menuItem_Download_Usage_Data;
		private System.Windows.Forms.MenuItem Context_menuItem_Supplies_Cost;
		private System.Windows.Forms.ContextMenu contextPrinterGroupMenu;
		private System.Windows.Forms.ContextMenu contextManualGroupMenu;
		/// <summary>
		/// Reads its resources under the key of Context_menuItem_Addto_Printer_Group_Default, so
		/// both items show the same text.
		/// </summary>
		private System.Windows.Forms.MenuItem Context_menuItem_Addto_Manual_Group_Default;
		/// <summary>
		/// Like the other Manual items, it reuses another item's resource key, here that of
		/// Context_menuItem_Supplies_Cost, so editing that entry changes both items.
		/// </summary>
		private System.Windows.Forms.MenuItem Context_menuItem_Supplies_Cost_Manual;
		private System.Windows.Forms.MenuItem menuItemContextSplitManual;
		private System.Windows.Forms.MenuItem Context_menuItem_Removefrom_Printer_Group_Manual;
		private System.Windows.Forms.MenuItem Context_menuItem_Group_Add_Printer;
		private System.Windows.Forms.MenuItem Context_menuItem_Group_Add_Printer_By_IP_Adress;
		private System.Windows.Forms.MenuItem Context_menuItem_Rename_Printer_Group;
		/// <summary>
		/// Runs the same handler as the Printer menu's Delete Group item.
		/// </summary>
		private System.Windows.Forms.MenuItem Context_menuItem_Delete_Printer;
		private System.Windows.Forms.MenuItem menuItemContextSplit2;
		private System.Windows.Forms.MenuItem Context_menuItem_Schedule_Download_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Download_Usage_Data_Group;


		/// <summary>
		/// Created after the manual-group items but placed at Index 0 of contextDefaultMenu.
		/// </summary>
		private System.Windows.Forms.MenuItem Context_menuItem_Addto_Printer_Group_Default;
		private System.Windows.Forms.ContextMenu contextManualImportMenu;
		private System.Windows.Forms.ContextMenu contextDefaultMenu;
		private System.Windows.Forms.MenuItem menuItemContextSplit3;
		private System.Windows.Forms.MenuItem Context_menuItem_Disable_Usage_Data_Download_Default;
		private System.Windows.Forms.MenuItem Context_menuItem_Schedule_Download_Default;
		private System.Windows.Forms.MenuItem Context_menuItem_Download_Usage_Data_Default;
		private System.Windows.Forms.MenuItem Context_menuItem_Supplies_Cost_Default;
		private System.Windows.Forms.ContextMenu contextUserMenu;
		private System.Windows.Forms.MenuItem Context_menuItem_Addto_Group_User;
		private System.Windows.Forms.MenuItem Context_menuItem_Removefrom_User_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Moveto_User_Group;
		private System.Windows.Forms.ContextMenu contextUserGroupMenu;
		private System.Windows.Forms.MenuItem Context_menuItem_Add_User;
		private System.Windows.Forms.MenuItem Context_menuItem_Rename_User_Group;
		private System.Windows.Forms.MenuItem Context_menuItem_Delete_User_Group;
		private System.Windows.Forms.ContextMenu contextDefaultUserMenu;
		private System.Windows.Forms.MenuItem Context_menuItem_Addto_User_Group;
		/// <summary>
		/// Sole item of contextCustomUserMenu; it runs the user menu's Add Group handler.
		/// </summary>
		private System.Windows.Forms.MenuItem Context_menuItem_Add_User_Group;

        private System.Windows.Forms.ContextMenu contextCustomUserMenu;
    
        private System.IO.FileSystemWatcher fileSystemWatcher1;

		private System.Windows.Forms.Splitter splitter3;
		/// <summary>
		/// Maximum is 20 and Step is 1, so starting from 0 it takes 20 PerformStep calls to fill
		/// the bar. It is added to the form directly, outside panel1.
		/// </summary>
		private System.Windows.Forms.ProgressBar progressBarPollStatus;
        

		#endregion

        /// <summary>
        /// Every control is constructed before any is configured. SuspendLayout and BeginInit calls
        /// bracket the setup, so layout and the ISupportInitialize components settle once, at the
        /// matching ResumeLayout and EndInit. Each menu item's Index must match its place in its
        /// AddRange array. KeyPreview is set, so the form's KeyUp handler sees keys before the
        /// focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
           System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUATMainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem_File = new System.Windows.Forms.MenuItem();
			this.menuItem_File_Import = new System.Windows.Forms.MenuItem();
			this.menuItem_File_ImportJAR = new System.Windows.Forms.MenuItem();
			this.menuItem_File_Export = new System.Windows.Forms.MenuItem();
			this.menuItem_Current_View_Data = new System.Windows.Forms.MenuItem();
			this.menuItem_File_Entire_Usate_Data = new System.Windows.Forms.MenuItem();
			this.menuItemFileSplit1 = new System.Windows.Forms.MenuItem();
			this.menuItem_File_Backup = new System.Windows.Forms.MenuItem();
			this.menuItem_File_Restore = new System.Windows.Forms.MenuItem();
			this.menuItemFileSplit2 = new System.Windows.Forms.MenuItem();
			this.menuItem_File_Exit = new System.Windows.Forms.MenuItem();
			this.menuItem_View = new System.Windows.Forms.MenuItem();
			this.menuItem_View_Toolbar = new System.Windows.Forms.MenuItem();
			this.menuItemViewSplit1 = new System.Windows.Forms.MenuItem();
			this.menuItem_View_New = new System.Windows.Forms.MenuItem();
			this.menuItem_View_Edit = new System.Windows.Forms.MenuItem();
			this.menuItem_View_Delete = new System.Windows.Forms.MenuItem();
			this.menuItemViewSplit2 = new System.Windows.Forms.MenuItem();
			this.menuItem_Data = new System.Windows.Forms.MenuItem();
			this.menuItem_Data_Discover_Now = new System.Windows.Forms.MenuItem();
			this.menuItem_Data_Schedule_Discovery = new System.Windows.Forms.MenuItem();
			this.menuItem_Data_Discovery_Settings = new System.Windows.Forms.MenuItem();
			this.menuItemDataSplit1 = new System.Windows.Forms.MenuItem();
			this.menuItem_Data_Download_Now = new System.Windows.Forms.MenuItem();
            this.menuItem_Schedule_Download = new System.Windows.Forms.MenuItem();
            this.menuItem_Disable_Download = new System.Windows.Forms.MenuItem();
			this.menuItem_Data_Download_Settings = new System.Windows.Forms.MenuItem();
			this.menuItemDataSplit2 = new System.Windows.Forms.MenuItem();
			this.menuItem_Supplies_Cost = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem_Delete_Usage_Data = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_User = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_User_Add_Group = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_User_Rename_Group = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_User_Delete_Group = new System.Windows.Forms.MenuItem();
			this.menuItemUserSplit1 = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_User_Add_User = new System.Windows.Forms.MenuItem();
			this.menuItemUserSplit2 = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_User_Add_to_Group = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_User_Remove_from_Group = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_User_Move_to_Group = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_Printer = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_Printer_Add_Group = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_Printer_Rename_Group = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_Printer_Delete_Group = new System.Windows.Forms.MenuItem();
			this.menuItemPrinterSplit1 = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_Printer_Add_Printer = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_Printer_Add_Printer_By_IP_Address = new System.Windows.Forms.MenuItem();
			this.menuItemPrinterSplit2 = new System.Windows.Forms.MenuItem();
            this.menuItem_Groups_Printer_Add_to_Group = new System.Windows.Forms.MenuItem();
            this.menuItem_Groups_Printer_Remove_from_Group = new System.Windows.Forms.MenuItem();
            this.menuItem_Groups_Printer_Move_to_Group = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem_Groups_Refresh = new System.Windows.Forms.MenuItem();
            this.menuItem_Reporting = new System.Windows.Forms.MenuItem();
            this.menuItem_Reporting_Templates = new System.Windows.Forms.MenuItem();
            this.menuItem_Reporting_Reports = new System.Windows.Forms.MenuItem();
            this.menuItem_Reporting_Reports_Create_Repors = new System.Windows.Forms.MenuItem();
            this.menuItem_Reporting_Reports_Edit_Report = new System.Windows.Forms.MenuItem();
            this.menuItem_Reporting_Reports_Delete_Report = new System.Windows.Forms.MenuItem();
            this.menuItem_Reporting_Reports_Show_Report = new System.Windows.Forms.MenuItem();
            this.menuItem_Reporting_Scheduled_Reports = new System.Windows.Forms.MenuItem();
            this.menuItem_Reporting_Scheduled_Reports_Create_Scheduled_Report = new System.Windows.Forms.MenuItem();
            this.menuItem_Reporting_Scheduled_Reports_Edit_Scheduled_Report = new System.Windows.Forms.MenuItem();
            this.menuItem_Reporting_Scheduled_Reports_Delete_Scheduled_Report = new System.Windows.Forms.MenuItem();
			this.menuItem_Help = new System.Windows.Forms.MenuItem();
			this.menuItem_Help_About = new System.Windows.Forms.MenuItem();
			this.menuItem_Help_Contents = new System.Windows.Forms.MenuItem();
            this.MainFormimageList = new System.Windows.Forms.ImageList(this.components);
            this.contextNullMenu = new System.Windows.Forms.ContextMenu();
            this.contextCustomGroupMenu = new System.Windows.Forms.ContextMenu();
            this.Context_menuItem_Add_Printer_Group = new System.Windows.Forms.MenuItem();
            this.contextPrinterMenu = new System.Windows.Forms.ContextMenu();
            this.Context_menuItem_Addto_Group_CustomGroup = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Removefrom_Printer_Group = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Moveto_Printer_Group = new System.Windows.Forms.MenuItem();
            this.menuItemContextSplit1 = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Disable_Usage_Data_Download = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Download_Usage_Data = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Supplies_Cost = new System.Windows.Forms.MenuItem();
            this.contextPrinterGroupMenu = new System.Windows.Forms.ContextMenu();
			this.contextManualGroupMenu = new System.Windows.Forms.ContextMenu();
            this.Context_menuItem_Addto_Manual_Group_Default = new System.Windows.Forms.MenuItem();
			this.Context_menuItem_Supplies_Cost_Manual = new System.Windows.Forms.MenuItem();
			this.menuItemContextSplitManual = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Removefrom_Printer_Group_Manual = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Group_Add_Printer = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Group_Add_Printer_By_IP_Adress = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Rename_Printer_Group = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Delete_Printer = new System.Windows.Forms.MenuItem();
            this.menuItemContextSplit2 = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Schedule_Download_Group = new System.Windows.Forms.MenuItem();
			this.Context_menuItem_Download_Usage_Data_Group = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Addto_Printer_Group_Default = new System.Windows.Forms.MenuItem();
            this.contextManualImportMenu = new System.Windows.Forms.ContextMenu();
			this.contextDefaultMenu = new System.Windows.Forms.ContextMenu();
			this.menuItemContextSplit3 = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Disable_Usage_Data_Download_Default = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Schedule_Download_Default = new System.Windows.Forms.MenuItem();
			this.Context_menuItem_Download_Usage_Data_Default = new System.Windows.Forms.MenuItem();
			this.Context_menuItem_Supplies_Cost_Default = new System.Windows.Forms.MenuItem();
			this.contextUserMenu = new System.Windows.Forms.ContextMenu();
			this.Context_menuItem_Addto_Group_User = new System.Windows.Forms.MenuItem();
			this.Context_menuItem_Removefrom_User_Group = new System.Windows.Forms.MenuItem();
			this.Context_menuItem_Moveto_User_Group = new System.Windows.Forms.MenuItem();
            this.contextUserGroupMenu = new System.Windows.Forms.ContextMenu();
            this.Context_menuItem_Add_User = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Rename_User_Group = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Delete_User_Group = new System.Windows.Forms.MenuItem();
            this.contextDefaultUserMenu = new System.Windows.Forms.ContextMenu();
            this.Context_menuItem_Addto_User_Group = new System.Windows.Forms.MenuItem();
            this.Context_menuItem_Add_User_Group = new System.Windows.Forms.MenuItem();
            this.contextCustomUserMenu = new System.Windows.Forms.ContextMenu();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.progressBarPollStatus = new System.Windows.Forms.ProgressBar();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cancelClick = new System.Windows.Forms.Button();
            this.panel1 = new Obrefen.UAT.Client.RTLPanel();
            this.UsageDataGrid = new System.Windows.Forms.DataGrid();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel3 = new Obrefen.UAT.Client.RTLPanel();
            this.listViewUsageDataSummery = new System.Windows.Forms.ListView();
            this.columnHeaderSummery1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSummery2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSummery3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSummery4 = new System.Windows.Forms.ColumnHeader();
            this.statusBarSummery = new Obrefen.UAT.Client.RTLStatusBar();
            this.statusBarPanelSummerySelected = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelSummeryQuery = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelSummeryCurrency = new System.Windows.Forms.StatusBarPanel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel4 = new Obrefen.UAT.Client.RTLPanel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.PrinterTab = new System.Windows.Forms.TabPage();
            this.PrinterTreeView = new System.Windows.Forms.TreeView();
            this.UserTab = new System.Windows.Forms.TabPage();
            this.UserTreeView = new System.Windows.Forms.TreeView();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolBarMain = new Obrefen.UAT.Client.RTLToolBar();
            this.toolBarButtonImport = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonExportView = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonExportEntire = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonRefresh = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonDiscoverNow = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonDownloadNow = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonHelp = new System.Windows.Forms.ToolBarButton();
            this.MainstatusBar = new Obrefen.UAT.Client.RTLStatusBar();
            this.statusBarPanelStatusText = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelProgress = new System.Windows.Forms.StatusBarPanel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UsageDataGrid)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSummerySelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSummeryQuery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSummeryCurrency)).BeginInit();
            this.panel4.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.PrinterTab.SuspendLayout();
            this.UserTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelStatusText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelProgress)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_File,
            this.menuItem_View,
            this.menuItem_Data,
            this.menuItem_Groups,
            this.menuItem_Reporting,
            this.menuItem_Help});
            // 
            // menuItem_File
            // 
            this.menuItem_File.Index = 0;
            this.menuItem_File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_File_Import,
            this.menuItem_File_ImportJAR,
            this.menuItem_File_Export,
            this.menuItemFileSplit1,
            this.menuItem_File_Backup,
            this.menuItem_File_Restore,
            this.menuItemFileSplit2,
            this.menuItem_File_Exit});
            resources.ApplyResources(this.menuItem_File, "menuItem_File");
            // 
            // menuItem_File_Import
            // 
            this.menuItem_File_Import.Index = 0;
            resources.ApplyResources(this.menuItem_File_Import, "menuItem_File_Import");
            this.menuItem_File_Import.Click += new System.EventHandler(this.menuItem_File_Import_Click);
            // 
            // menuItem_File_ImportJAR
            // 
            this.menuItem_File_ImportJAR.Index = 1;
            resources.ApplyResources(this.menuItem_File_ImportJAR, "menuItem_File_ImportJAR");
            this.menuItem_File_ImportJAR.Click += new System.EventHandler(this.menuItem_File_ImportJAR_Click);
            // 
            // menuItem_File_Export
            // 
            this.menuItem_File_Export.Index = 2;
            this.menuItem_File_Export.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_Current_View_Data,
            this.menuItem_File_Entire_Usate_Data});
            resources.ApplyResources(this.menuItem_File_Export, "menuItem_File_Export");
            // 
            // menuItem_Current_View_Data
            // 
            this.menuItem_Current_View_Data.Index = 0;
            resources.ApplyResources(this.menuItem_Current_View_Data, "menuItem_Current_View_Data");
            this.menuItem_Current_View_Data.Click += new System.EventHandler(this.menuItem_Current_View_Data_Click);
            // 
            // menuItem_File_Entire_Usate_Data
            // 
            this.menuItem_File_Entire_Usate_Data.Index = 1;
            resources.ApplyResources(this.menuItem_File_Entire_Usate_Data, "menuItem_File_Entire_Usate_Data");
            this.menuItem_File_Entire_Usate_Data.Click += new System.EventHandler(this.menuItem_File_Entire_Usate_Data_Click);
            // 
            // menuItemFileSplit1
            // 
            this.menuItemFileSplit1.Index = 3;
            resources.ApplyResources(this.menuItemFileSplit1, "menuItemFileSplit1");
            // 
            // menuItem_File_Backup
            // 
            this.menuItem_File_Backup.Index = 4;
            resources.ApplyResources(this.menuItem_File_Backup, "menuItem_File_Backup");
            this.menuItem_File_Backup.Click += new System.EventHandler(this.menuItem_File_Backup_Click);
            // 
            // menuItem_File_Restore
            // 
            this.menuItem_File_Restore.Index = 5;
            resources.ApplyResources(this.menuItem_File_Restore, "menuItem_File_Restore");
            this.menuItem_File_Restore.Click += new System.EventHandler(this.menuItem_File_Restore_Click);
            // 
            // menuItemFileSplit2
            // 
            this.menuItemFileSplit2.Index = 6;
            resources.ApplyResources(this.menuItemFileSplit2, "menuItemFileSplit2");
            // 
            // menuItem_File_Exit
            // 
            this.menuItem_File_Exit.Index = 7;
            resources.ApplyResources(this.menuItem_File_Exit, "menuItem_File_Exit");
            this.menuItem_File_Exit.Click += new System.EventHandler(this.menuItem_File_Exit_Click);
            // 
            // menuItem_View
            // 
            this.menuItem_View.Index = 1;
            this.menuItem_View.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_View_Toolbar,
            this.menuItemViewSplit1,
            this.menuItem_View_New,
            this.menuItem_View_Edit,
            this.menuItem_View_Delete,
            this.menuItemViewSplit2});
            resources.ApplyResources(this.menuItem_View, "menuItem_View");
            this.menuItem_View.Popup += new System.EventHandler(this.menuItem_View_Popup);
            // 
            // menuItem_View_Toolbar
            // 
            this.menuItem_View_Toolbar.Checked = true;
            this.menuItem_View_Toolbar.Index = 0;
            resources.ApplyResources(this.menuItem_View_Toolbar, "menuItem_View_Toolbar");
            this.menuItem_View_Toolbar.Click += new System.EventHandler(this.menuItem_View_Toolbar_Click);
            // 
            // menuItemViewSplit1
            // 
            this.menuItemViewSplit1.Index = 1;
            resources.ApplyResources(this.menuItemViewSplit1, "menuItemViewSplit1");
            // 
            // menuItem_View_New
            // 
            this.menuItem_View_New.Index = 2;
            resources.ApplyResources(this.menuItem_View_New, "menuItem_View_New");
            this.menuItem_View_New.Click += new System.EventHandler(this.menuItem_View_New_Click);
            // 
            // menuItem_View_Edit
            // 
            this.menuItem_View_Edit.Index = 3;
            resources.ApplyResources(this.menuItem_View_Edit, "menuItem_View_Edit");
            this.menuItem_View_Edit.Click += new System.EventHandler(this.menuItem_View_Edit_Click);
            // 
            // menuItem_View_Delete
            // 
            this.menuItem_View_Delete.Index = 4;
            resources.ApplyResources(this.menuItem_View_Delete, "menuItem_View_Delete");
            this.menuItem_View_Delete.Click += new System.EventHandler(this.menuItem_View_Delete_Click);
            // 
            // menuItemViewSplit2
            // 
            this.menuItemViewSplit2.Index = 5;
            resources.ApplyResources(this.menuItemViewSplit2, "menuItemViewSplit2");
            // 
            // menuItem_Data
            // 
            this.menuItem_Data.Index = 2;
            this.menuItem_Data.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_Data_Discover_Now,
            this.menuItem_Data_Schedule_Discovery,
            this.menuItem_Data_Discovery_Settings,
            this.menuItemDataSplit1,
            this.menuItem_Data_Download_Now,
            this.menuItem_Schedule_Download,
            this.menuItem_Disable_Download,
            this.menuItem_Data_Download_Settings,
            this.menuItemDataSplit2,
            this.menuItem_Supplies_Cost,
            this.menuItem1,
            this.menuItem_Delete_Usage_Data});
            resources.ApplyResources(this.menuItem_Data, "menuItem_Data");
            this.menuItem_Data.Popup += new System.EventHandler(this.menuItem_Data_Popup);
            // 
            // menuItem_Data_Discover_Now
            // 
            this.menuItem_Data_Discover_Now.Index = 0;
            resources.ApplyResources(this.menuItem_Data_Discover_Now, "menuItem_Data_Discover_Now");
            this.menuItem_Data_Discover_Now.Click += new System.EventHandler(this.menuItem_Data_Discover_Now_Click);
            // 
            // menuItem_Data_Schedule_Discovery
            // 
            this.menuItem_Data_Schedule_Discovery.Index = 1;
            resources.ApplyResources(this.menuItem_Data_Schedule_Discovery, "menuItem_Data_Schedule_Discovery");
            this.menuItem_Data_Schedule_Discovery.Click += new System.EventHandler(this.menuItem_Data_Schedule_Discovery_Click);
            // 
            // menuItem_Data_Discovery_Settings
            // 
            this.menuItem_Data_Discovery_Settings.Index = 2;
            resources.ApplyResources(this.menuItem_Data_Discovery_Settings, "menuItem_Data_Discovery_Settings");
            this.menuItem_Data_Discovery_Settings.Click += new System.EventHandler(this.menuItem_Data_Discovery_Settings_Click);
            // 
            // menuItemDataSplit1
            // 
            this.menuItemDataSplit1.Index = 3;
            resources.ApplyResources(this.menuItemDataSplit1, "menuItemDataSplit1");
            // 
            // menuItem_Data_Download_Now
            // 
            this.menuItem_Data_Download_Now.Index = 4;
            resources.ApplyResources(this.menuItem_Data_Download_Now, "menuItem_Data_Download_Now");
            this.menuItem_Data_Download_Now.Click += new System.EventHandler(this.menuItem_Data_Download_Now_Click);
            // 
            // menuItem_Schedule_Download
            // 
            this.menuItem_Schedule_Download.Index = 5;
            resources.ApplyResources(this.menuItem_Schedule_Download, "menuItem_Schedule_Download");
            this.menuItem_Schedule_Download.Click += new System.EventHandler(this.menuItem_Schedule_Download_Click);
            // 
            // menuItem_Disable_Download
            // 
            this.menuItem_Disable_Download.Index = 6;
            resources.ApplyResources(this.menuItem_Disable_Download, "menuItem_Disable_Download");
            this.menuItem_Disable_Download.Click += new System.EventHandler(this.menuItem_Disable_Download_Click);
            // 
            // menuItem_Data_Download_Settings
            // 
            this.menuItem_Data_Download_Settings.Index = 7;
            resources.ApplyResources(this.menuItem_Data_Download_Settings, "menuItem_Data_Download_Settings");
            this.menuItem_Data_Download_Settings.Click += new System.EventHandler(this.menuItem_Data_Download_Settings_Click);
            // 
            // menuItemDataSplit2
            // 
            this.menuItemDataSplit2.Index = 8;
            resources.ApplyResources(this.menuItemDataSplit2, "menuItemDataSplit2");
            // 
            // menuItem_Supplies_Cost
            // 
            this.menuItem_Supplies_Cost.Index = 9;
            resources.ApplyResources(this.menuItem_Supplies_Cost, "menuItem_Supplies_Cost");
            this.menuItem_Supplies_Cost.Click += new System.EventHandler(this.menuItem_Supplies_Cost_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 10;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // menuItem_Delete_Usage_Data
            // 
            this.menuItem_Delete_Usage_Data.Index = 11;
            resources.ApplyResources(this.menuItem_Delete_Usage_Data, "menuItem_Delete_Usage_Data");
            this.menuItem_Delete_Usage_Data.Click += new System.EventHandler(this.menuItem_Delete_Usage_Data_Click);
            // 
            // menuItem_Groups
            // 
            this.menuItem_Groups.Index = 3;
            this.menuItem_Groups.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_Groups_User,
            this.menuItem_Groups_Printer,
            this.menuItem2,
            this.menuItem_Groups_Refresh});
            resources.ApplyResources(this.menuItem_Groups, "menuItem_Groups");
            this.menuItem_Groups.Popup += new System.EventHandler(this.menuItem_Groups_Popup);
            // 
            // menuItem_Groups_User
            // 
            this.menuItem_Groups_User.Index = 0;
            this.menuItem_Groups_User.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_Groups_User_Add_Group,
            this.menuItem_Groups_User_Rename_Group,
            this.menuItem_Groups_User_Delete_Group,
            this.menuItemUserSplit1,
            this.menuItem_Groups_User_Add_User,
            this.menuItemUserSplit2,
            this.menuItem_Groups_User_Add_to_Group,
            this.menuItem_Groups_User_Remove_from_Group,
            this.menuItem_Groups_User_Move_to_Group});
            resources.ApplyResources(this.menuItem_Groups_User, "menuItem_Groups_User");
            // 
            // menuItem_Groups_User_Add_Group
            // 
            this.menuItem_Groups_User_Add_Group.Index = 0;
            resources.ApplyResources(this.menuItem_Groups_User_Add_Group, "menuItem_Groups_User_Add_Group");
            this.menuItem_Groups_User_Add_Group.Click += new System.EventHandler(this.menuItem_Groups_User_Add_Group_Click);
            // 
            // menuItem_Groups_User_Rename_Group
            // 
            this.menuItem_Groups_User_Rename_Group.Index = 1;
            resources.ApplyResources(this.menuItem_Groups_User_Rename_Group, "menuItem_Groups_User_Rename_Group");
            this.menuItem_Groups_User_Rename_Group.Click += new System.EventHandler(this.menuItem_Groups_User_Rename_Group_Click);
            // 
            // menuItem_Groups_User_Delete_Group
            // 
            this.menuItem_Groups_User_Delete_Group.Index = 2;
            resources.ApplyResources(this.menuItem_Groups_User_Delete_Group, "menuItem_Groups_User_Delete_Group");
            this.menuItem_Groups_User_Delete_Group.Click += new System.EventHandler(this.menuItem_Groups_User_Delete_Group_Click);
            // 
            // menuItemUserSplit1
            // 
            this.menuItemUserSplit1.Index = 3;
            resources.ApplyResources(this.menuItemUserSplit1, "menuItemUserSplit1");
            // 
            // menuItem_Groups_User_Add_User
            // 
            this.menuItem_Groups_User_Add_User.Index = 4;
            resources.ApplyResources(this.menuItem_Groups_User_Add_User, "menuItem_Groups_User_Add_User");
            this.menuItem_Groups_User_Add_User.Click += new System.EventHandler(this.menuItem_Groups_User_Add_User_Click);
            // 
            // menuItemUserSplit2
            // 
            this.menuItemUserSplit2.Index = 5;
            resources.ApplyResources(this.menuItemUserSplit2, "menuItemUserSplit2");
            // 
            // menuItem_Groups_User_Add_to_Group
            // 
            this.menuItem_Groups_User_Add_to_Group.Index = 6;
            resources.ApplyResources(this.menuItem_Groups_User_Add_to_Group, "menuItem_Groups_User_Add_to_Group");
            this.menuItem_Groups_User_Add_to_Group.Click += new System.EventHandler(this.menuItem_Groups_User_Add_to_Group_Click);
            // 
            // menuItem_Groups_User_Remove_from_Group
            // 
            this.menuItem_Groups_User_Remove_from_Group.Index = 7;
            resources.ApplyResources(this.menuItem_Groups_User_Remove_from_Group, "menuItem_Groups_User_Remove_from_Group");
            this.menuItem_Groups_User_Remove_from_Group.Click += new System.EventHandler(this.menuItem_Groups_User_Remove_from_Group_Click);
            // 
            // menuItem_Groups_User_Move_to_Group
            // 
            this.menuItem_Groups_User_Move_to_Group.Index = 8;
            resources.ApplyResources(this.menuItem_Groups_User_Move_to_Group, "menuItem_Groups_User_Move_to_Group");
            this.menuItem_Groups_User_Move_to_Group.Click += new System.EventHandler(this.menuItem_Groups_User_Move_to_Group_Click);
            // 
            // menuItem_Groups_Printer
            // 
            this.menuItem_Groups_Printer.Index = 1;
            this.menuItem_Groups_Printer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_Groups_Printer_Add_Group,
            this.menuItem_Groups_Printer_Rename_Group,
            this.menuItem_Groups_Printer_Delete_Group,
            this.menuItemPrinterSplit1,
            this.menuItem_Groups_Printer_Add_Printer,
            this.menuItem_Groups_Printer_Add_Printer_By_IP_Address,
            this.menuItemPrinterSplit2,
            this.menuItem_Groups_Printer_Add_to_Group,
            this.menuItem_Groups_Printer_Remove_from_Group,
            this.menuItem_Groups_Printer_Move_to_Group});
            resources.ApplyResources(this.menuItem_Groups_Printer, "menuItem_Groups_Printer");
            // 
            // menuItem_Groups_Printer_Add_Group
            // 
            this.menuItem_Groups_Printer_Add_Group.Index = 0;
            resources.ApplyResources(this.menuItem_Groups_Printer_Add_Group, "menuItem_Groups_Printer_Add_Group");
            this.menuItem_Groups_Printer_Add_Group.Click += new System.EventHandler(this.menuItem_Groups_Printer_Add_Group_Click);
            // 
            // menuItem_Groups_Printer_Rename_Group
            // 
            this.menuItem_Groups_Printer_Rename_Group.Index = 1;
            resources.ApplyResources(this.menuItem_Groups_Printer_Rename_Group, "menuItem_Groups_Printer_Rename_Group");
            this.menuItem_Groups_Printer_Rename_Group.Click += new System.EventHandler(this.menuItem_Groups_Printer_Rename_Group_Click);
            // 
            // menuItem_Groups_Printer_Delete_Group
            // 
            this.menuItem_Groups_Printer_Delete_Group.Index = 2;
            resources.ApplyResources(this.menuItem_Groups_Printer_Delete_Group, "menuItem_Groups_Printer_Delete_Group");
            this.menuItem_Groups_Printer_Delete_Group.Click += new System.EventHandler(this.menuItem_Groups_Printer_Delete_Group_Click);
            // 
            // menuItemPrinterSplit1
            // 
            this.menuItemPrinterSplit1.Index = 3;
            resources.ApplyResources(this.menuItemPrinterSplit1, "menuItemPrinterSplit1");
            // 
            // menuItem_Groups_Printer_Add_Printer
            // 
            this.menuItem_Groups_Printer_Add_Printer.Index = 4;
            resources.ApplyResources(this.menuItem_Groups_Printer_Add_Printer, "menuItem_Groups_Printer_Add_Printer");
            this.menuItem_Groups_Printer_Add_Printer.Click += new System.EventHandler(this.menuItem_Groups_Printer_Add_Printer_Click);
            // 
            // menuItem_Groups_Printer_Add_Printer_By_IP_Address
            // 
            this.menuItem_Groups_Printer_Add_Printer_By_IP_Address.Index = 5;
            resources.ApplyResources(this.menuItem_Groups_Printer_Add_Printer_By_IP_Address, "menuItem_Groups_Printer_Add_Printer_By_IP_Address");
            this.menuItem_Groups_Printer_Add_Printer_By_IP_Address.Click += new System.EventHandler(this.menuItem_Groups_Printer_Add_Printer_By_IP_Address_Click);
            // 
            // menuItemPrinterSplit2
            // 
            this.menuItemPrinterSplit2.Index = 6;
            resources.ApplyResources(this.menuItemPrinterSplit2, "menuItemPrinterSplit2");
            // 
            // menuItem_Groups_Printer_Add_to_Group
            // 
            this.menuItem_Groups_Printer_Add_to_Group.Index = 7;
            resources.ApplyResources(this.menuItem_Groups_Printer_Add_to_Group, "menuItem_Groups_Printer_Add_to_Group");
            this.menuItem_Groups_Printer_Add_to_Group.Click += new System.EventHandler(this.menuItem_Groups_Printer_Add_to_Group_Click);
            // 
            // menuItem_Groups_Printer_Remove_from_Group
            // 
            this.menuItem_Groups_Printer_Remove_from_Group.Index = 8;
            resources.ApplyResources(this.menuItem_Groups_Printer_Remove_from_Group, "menuItem_Groups_Printer_Remove_from_Group");
            this.menuItem_Groups_Printer_Remove_from_Group.Click += new System.EventHandler(this.menuItem_Groups_Printer_Remove_from_Group_Click);
            // 
            // menuItem_Groups_Printer_Move_to_Group
            // 
            this.menuItem_Groups_Printer_Move_to_Group.Index = 9;
            resources.ApplyResources(this.menuItem_Groups_Printer_Move_to_Group, "menuItem_Groups_Printer_Move_to_Group");
            this.menuItem_Groups_Printer_Move_to_Group.Click += new System.EventHandler(this.menuItem_Groups_Printer_Move_to_Group_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // menuItem_Groups_Refresh
            // 
            this.menuItem_Groups_Refresh.Index = 3;
            resources.ApplyResources(this.menuItem_Groups_Refresh, "menuItem_Groups_Refresh");
            this.menuItem_Groups_Refresh.Click += new System.EventHandler(this.menuItem_Groups_Refresh_Click);
            // 
            // menuItem_Reporting
            // 
            this.menuItem_Reporting.Index = 4;
            this.menuItem_Reporting.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_Reporting_Templates,
            this.menuItem_Reporting_Reports,
            this.menuItem_Reporting_Scheduled_Reports});
            resources.ApplyResources(this.menuItem_Reporting, "menuItem_Reporting");
            // 
            // menuItem_Reporting_Templates
            // 
            this.menuItem_Reporting_Templates.Index = 0;
            resources.ApplyResources(this.menuItem_Reporting_Templates, "menuItem_Reporting_Templates");
            this.menuItem_Reporting_Templates.Click += new System.EventHandler(this.menuItem_Reporting_Templates_Click);
            // 
            // menuItem_Reporting_Reports
            // 
            this.menuItem_Reporting_Reports.Index = 1;
            this.menuItem_Reporting_Reports.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_Reporting_Reports_Create_Repors,
            this.menuItem_Reporting_Reports_Edit_Report,
            this.menuItem_Reporting_Reports_Delete_Report,
            this.menuItem_Reporting_Reports_Show_Report});
            resources.ApplyResources(this.menuItem_Reporting_Reports, "menuItem_Reporting_Reports");
            // 
            // menuItem_Reporting_Reports_Create_Repors
            // 
            this.menuItem_Reporting_Reports_Create_Repors.Index = 0;
            resources.ApplyResources(this.menuItem_Reporting_Reports_Create_Repors, "menuItem_Reporting_Reports_Create_Repors");
            this.menuItem_Reporting_Reports_Create_Repors.Click += new System.EventHandler(this.menuItem_Reporting_Reports_Create_Repors_Click);
            // 
            // menuItem_Reporting_Reports_Edit_Report
            // 
            this.menuItem_Reporting_Reports_Edit_Report.Index = 1;
            resources.ApplyResources(this.menuItem_Reporting_Reports_Edit_Report, "menuItem_Reporting_Reports_Edit_Report");
            this.menuItem_Reporting_Reports_Edit_Report.Click += new System.EventHandler(this.menuItem_Reporting_Reports_Edit_Report_Click);
            // 
            // menuItem_Reporting_Reports_Delete_Report
            // 
            this.menuItem_Reporting_Reports_Delete_Report.Index = 2;
            resources.ApplyResources(this.menuItem_Reporting_Reports_Delete_Report, "menuItem_Reporting_Reports_Delete_Report");
            this.menuItem_Reporting_Reports_Delete_Report.Click += new System.EventHandler(this.menuItem_Reporting_Reports_Delete_Report_Click);
            // 
            // menuItem_Reporting_Reports_Show_Report
            // 
            this.menuItem_Reporting_Reports_Show_Report.Index = 3;
            resources.ApplyResources(this.menuItem_Reporting_Reports_Show_Report, "menuItem_Reporting_Reports_Show_Report");
            this.menuItem_Reporting_Reports_Show_Report.Click += new System.EventHandler(this.menuItem_Reporting_Reports_Show_Report_Click);
            // 
            // menuItem_Reporting_Scheduled_Reports
            // 
            this.menuItem_Reporting_Scheduled_Reports.Index = 2;
            this.menuItem_Reporting_Scheduled_Reports.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_Reporting_Scheduled_Reports_Create_Scheduled_Report,
            this.menuItem_Reporting_Scheduled_Reports_Edit_Scheduled_Report,
            this.menuItem_Reporting_Scheduled_Reports_Delete_Scheduled_Report});
            resources.ApplyResources(this.menuItem_Reporting_Scheduled_Reports, "menuItem_Reporting_Scheduled_Reports");
            // 
            // menuItem_Reporting_Scheduled_Reports_Create_Scheduled_Report
            // 
            this.menuItem_Reporting_Scheduled_Reports_Create_Scheduled_Report.Index = 0;
            resources.ApplyResources(this.menuItem_Reporting_Scheduled_Reports_Create_Scheduled_Report, "menuItem_Reporting_Scheduled_Reports_Create_Scheduled_Report");
            this.menuItem_Reporting_Scheduled_Reports_Create_Scheduled_Report.Click += new System.EventHandler(this.menuItem_Reporting_Scheduled_Reports_Create_Scheduled_Report_Click);
            // 
            // menuItem_Reporting_Scheduled_Reports_Edit_Scheduled_Report
            // 
            this.menuItem_Reporting_Scheduled_Reports_Edit_Scheduled_Report.Index = 1;
            resources.ApplyResources(this.menuItem_Reporting_Scheduled_Reports_Edit_Scheduled_Report, "menuItem_Reporting_Scheduled_Reports_Edit_Scheduled_Report");
            this.menuItem_Reporting_Scheduled_Reports_Edit_Scheduled_Report.Click += new System.EventHandler(this.menuItem_Reporting_Scheduled_Reports_Edit_Scheduled_Report_Click);
            // 
            // menuItem_Reporting_Scheduled_Reports_Delete_Scheduled_Report
            // 
            this.menuItem_Reporting_Scheduled_Reports_Delete_Scheduled_Report.Index = 2;
            resources.ApplyResources(this.menuItem_Reporting_Scheduled_Reports_Delete_Scheduled_Report, "menuItem_Reporting_Scheduled_Reports_Delete_Scheduled_Report");
            this.menuItem_Reporting_Scheduled_Reports_Delete_Scheduled_Report.Click += new System.EventHandler(this.menuItem_Reporting_Scheduled_Reports_Delete_Scheduled_Report_Click);
            // 
            // menuItem_Help
            // 
            this.menuItem_Help.Index = 5;
            this.menuItem_Help.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_Help_About,
            this.menuItem_Help_Contents});
            resources.ApplyResources(this.menuItem_Help, "menuItem_Help");
            // 
            // menuItem_Help_About
            // 
            this.menuItem_Help_About.Index = 0;
            resources.ApplyResources(this.menuItem_Help_About, "menuItem_Help_About");
            this.menuItem_Help_About.Click += new System.EventHandler(this.menuItem_Help_About_Click);
            // 
            // menuItem_Help_Contents
            // 
            this.menuItem_Help_Contents.Index = 1;
            resources.ApplyResources(this.menuItem_Help_Contents, "menuItem_Help_Contents");
            this.menuItem_Help_Contents.Click += new System.EventHandler(this.menuItem_Help_Contents_Click);
            // 
            // MainFormimageList
            // 
            this.MainFormimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MainFormimageList.ImageStream")));
            this.MainFormimageList.TransparentColor = System.Drawing.Color.Transparent;
            this.MainFormimageList.Images.SetKeyName(0, "");
            this.MainFormimageList.Images.SetKeyName(1, "");
            this.MainFormimageList.Images.SetKeyName(2, "");
            this.MainFormimageList.Images.SetKeyName(3, "ButtonIcon_Import.bmp");
            this.MainFormimageList.Images.SetKeyName(4, "ButtonIcon_Export.bmp");
            this.MainFormimageList.Images.SetKeyName(5, "ButtonIcon_ExportAll.bmp");
            this.MainFormimageList.Images.SetKeyName(6, "ButtonIcon_Refresh.bmp");
            this.MainFormimageList.Images.SetKeyName(7, "ButtonIcon_DiscoverPrinters.bmp");
            this.MainFormimageList.Images.SetKeyName(8, "ButtonIcon_Download.bmp");
            this.MainFormimageList.Images.SetKeyName(9, "ButtonIcon_Help.bmp");
            // 
            // contextNullMenu
            // 
            this.contextNullMenu.Popup += new System.EventHandler(this.contextNullMenu_Popup);
            // 
            // contextCustomGroupMenu
            // 
            this.contextCustomGroupMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.Context_menuItem_Add_Printer_Group});
            // 
            // Context_menuItem_Add_Printer_Group
            // 
            this.Context_menuItem_Add_Printer_Group.Index = 0;
            resources.ApplyResources(this.Context_menuItem_Add_Printer_Group, "Context_menuItem_Add_Printer_Group");
            this.Context_menuItem_Add_Printer_Group.Click += new System.EventHandler(this.menuItem_Groups_Printer_Add_Group_Click);
            // 
            // contextPrinterMenu
            // 
            this.contextPrinterMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.Context_menuItem_Addto_Group_CustomGroup,
            this.Context_menuItem_Removefrom_Printer_Group,
            this.Context_menuItem_Moveto_Printer_Group,
            this.menuItemContextSplit1,
            this.Context_menuItem_Disable_Usage_Data_Download,
            this.Context_menuItem_Download_Usage_Data,
            this.Context_menuItem_Supplies_Cost});
            // 
            // Context_menuItem_Addto_Group_CustomGroup
            // 
            this.Context_menuItem_Addto_Group_CustomGroup.Index = 0;
            resources.ApplyResources(this.Context_menuItem_Addto_Group_CustomGroup, "Context_menuItem_Addto_Group_CustomGroup");
            this.Context_menuItem_Addto_Group_CustomGroup.Click += new System.EventHandler(this.menuItem_Groups_Printer_Add_to_Group_Click);
            // 
            // Context_menuItem_Removefrom_Printer_Group
            // 
            this.Context_menuItem_Removefrom_Printer_Group.Index = 1;
            resources.ApplyResources(this.Context_menuItem_Removefrom_Printer_Group, "Context_menuItem_Removefrom_Printer_Group");
            this.Context_menuItem_Removefrom_Printer_Group.Click += new System.EventHandler(this.menuItem_Groups_Printer_Remove_from_Group_Click);
            // 
            // Context_menuItem_Moveto_Printer_Group
            // 
            this.Context_menuItem_Moveto_Printer_Group.Index = 2;
            resources.ApplyResources(this.Context_menuItem_Moveto_Printer_Group, "Context_menuItem_Moveto_Printer_Group");
            this.Context_menuItem_Moveto_Printer_Group.Click += new System.EventHandler(this.menuItem_Groups_Printer_Move_to_Group_Click);
            // 
            // menuItemContextSplit1
            // 
            this.menuItemContextSplit1.Index = 3;
            resources.ApplyResources(this.menuItemContextSplit1, "menuItemContextSplit1");
            // 
            // Context_menuItem_Disable_Usage_Data_Download
            // 
            this.Context_menuItem_Disable_Usage_Data_Download.Index = 4;
            resources.ApplyResources(this.Context_menuItem_Disable_Usage_Data_Download, "Context_menuItem_Disable_Usage_Data_Download");
            this.Context_menuItem_Disable_Usage_Data_Download.Click += new System.EventHandler(this.menuItem_Disable_Download_Click);
            // 
            // Context_menuItem_Download_Usage_Data
            // 
            this.Context_menuItem_Download_Usage_Data.Index = 5;
            resources.ApplyResources(this.Context_menuItem_Download_Usage_Data, "Context_menuItem_Download_Usage_Data");
            this.Context_menuItem_Download_Usage_Data.Click += new System.EventHandler(this.menuItem_Data_Download_Now_Click);
            // 
            // Context_menuItem_Supplies_Cost
            // 
            this.Context_menuItem_Supplies_Cost.Index = 6;
            resources.ApplyResources(this.Context_menuItem_Supplies_Cost, "Context_menuItem_Supplies_Cost");
            this.Context_menuItem_Supplies_Cost.Click += new System.EventHandler(this.menuItem_Supplies_Cost_Click);
            // 
            // contextPrinterGroupMenu
            // 
            this.contextPrinterGroupMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.Context_menuItem_Group_Add_Printer,
            this.Context_menuItem_Group_Add_Printer_By_IP_Adress,
            this.Context_menuItem_Rename_Printer_Group,
            this.Context_menuItem_Delete_Printer,
            this.menuItemContextSplit2,
            this.Context_menuItem_Schedule_Download_Group,
            this.Context_menuItem_Download_Usage_Data_Group});
            // 
            // Context_menuItem_Group_Add_Printer
            // 
            this.Context_menuItem_Group_Add_Printer.Index = 0;
            resources.ApplyResources(this.Context_menuItem_Group_Add_Printer, "Context_menuItem_Group_Add_Printer");
            this.Context_menuItem_Group_Add_Printer.Click += new System.EventHandler(this.menuItem_Groups_Printer_Add_Printer_Click);
            // 
            // Context_menuItem_Group_Add_Printer_By_IP_Adress
            // 
            this.Context_menuItem_Group_Add_Printer_By_IP_Adress.Index = 1;
            resources.ApplyResources(this.Context_menuItem_Group_Add_Printer_By_IP_Adress, "Context_menuItem_Group_Add_Printer_By_IP_Adress");
            this.Context_menuItem_Group_Add_Printer_By_IP_Adress.Click += new System.EventHandler(this.menuItem_Groups_Printer_Add_Printer_By_IP_Address_Click);
            // 
            // Context_menuItem_Rename_Printer_Group
            // 
            this.Context_menuItem_Rename_Printer_Group.Index = 2;
            resources.ApplyResources(this.Context_menuItem_Rename_Printer_Group, "Context_menuItem_Rename_Printer_Group");
            this.Context_menuItem_Rename_Printer_Group.Click += new System.EventHandler(this.menuItem_Groups_Printer_Rename_Group_Click);
            // 
            // Context_menuItem_Delete_Printer
            // 
            this.Context_menuItem_Delete_Printer.Index = 3;
            resources.ApplyResources(this.Context_menuItem_Delete_Printer, "Context_menuItem_Delete_Printer");
            this.Context_menuItem_Delete_Printer.Click += new System.EventHandler(this.menuItem_Groups_Printer_Delete_Group_Click);
            // 
            // menuItemContextSplit2
            // 
            this.menuItemContextSplit2.Index = 4;
            resources.ApplyResources(this.menuItemContextSplit2, "menuItemContextSplit2");
            // 
            // Context_menuItem_Schedule_Download_Group
            // 
            this.Context_menuItem_Schedule_Download_Group.Index = 5;
            resources.ApplyResources(this.Context_menuItem_Schedule_Download_Group, "Context_menuItem_Schedule_Download_Group");
            this.Context_menuItem_Schedule_Download_Group.Click += new System.EventHandler(this.menuItem_Schedule_Download_Click);
            // 
            // Context_menuItem_Download_Usage_Data_Group
            // 
            this.Context_menuItem_Download_Usage_Data_Group.Index = 6;
            resources.ApplyResources(this.Context_menuItem_Download_Usage_Data_Group, "Context_menuItem_Download_Usage_Data_Group");
            this.Context_menuItem_Download_Usage_Data_Group.Click += new System.EventHandler(this.menuItem_Data_Download_Now_Click);
            // 
            // Context_menuItem_Addto_Printer_Group_Default
            // 
            this.Context_menuItem_Addto_Printer_Group_Default.Index = 0;
            resources.ApplyResources(this.Context_menuItem_Addto_Printer_Group_Default, "Context_menuItem_Addto_Printer_Group_Default");
            this.Context_menuItem_Addto_Printer_Group_Default.Click += new System.EventHandler(this.menuItem_Groups_Printer_Add_to_Group_Click);
            // 
            // contextManualGroupMenu
            // 
            this.contextManualGroupMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.Context_menuItem_Addto_Manual_Group_Default,
            this.Context_menuItem_Removefrom_Printer_Group_Manual,
            this.menuItemContextSplitManual,
            this.Context_menuItem_Supplies_Cost_Manual});
            // 
            // Context_menuItem_Addto_Manual_Group_Default
            // 
            this.Context_menuItem_Addto_Manual_Group_Default.Index = 0;
            resources.ApplyResources(this.Context_menuItem_Addto_Manual_Group_Default, "Context_menuItem_Addto_Printer_Group_Default");
            this.Context_menuItem_Addto_Manual_Group_Default.Click += new System.EventHandler(this.menuItem_Groups_Printer_Add_to_Group_Click);
            // 
            // Context_menuItem_Removefrom_Printer_Group_Manual
            // 
            this.Context_menuItem_Removefrom_Printer_Group_Manual.Index = 1;
            resources.ApplyResources(this.Context_menuItem_Removefrom_Printer_Group_Manual, "Context_menuItem_Removefrom_Printer_Group");
            this.Context_menuItem_Removefrom_Printer_Group_Manual.Click += new System.EventHandler(this.menuItem_Groups_Printer_Remove_from_Group_Click);
            // 
            // menuItemContextSplitManual
            // 
            this.menuItemContextSplitManual.Index = 2;
            resources.ApplyResources(this.menuItemContextSplitManual, "menuItemContextSplit2");
            // 
            // Context_menuItem_Supplies_Cost_Manual
            // 
            this.Context_menuItem_Supplies_Cost_Manual.Index = 3;
            resources.ApplyResources(this.Context_menuItem_Supplies_Cost_Manual, "Context_menuItem_Supplies_Cost");
            this.Context_menuItem_Supplies_Cost_Manual.Click += new System.EventHandler(this.menuItem_Supplies_Cost_Click);
            // 
            // contextDefaultMenu
            // 
            this.contextDefaultMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.Context_menuItem_Addto_Printer_Group_Default,
            this.menuItemContextSplit3,
            this.Context_menuItem_Disable_Usage_Data_Download_Default,
            this.Context_menuItem_Schedule_Download_Default,
            this.Context_menuItem_Download_Usage_Data_Default,
            this.Context_menuItem_Supplies_Cost_Default});
            // 
            // menuItemContextSplit3
            // 
            this.menuItemContextSplit3.Index = 1;
            resources.ApplyResources(this.menuItemContextSplit3, "menuItemContextSplit3");
            // 
            // Context_menuItem_Disable_Usage_Data_Download_Default
            // 
            this.Context_menuItem_Disable_Usage_Data_Download_Default.Index = 2;
            resources.ApplyResources(this.Context_menuItem_Disable_Usage_Data_Download_Default, "Context_menuItem_Disable_Usage_Data_Download_Default");
            this.Context_menuItem_Disable_Usage_Data_Download_Default.Click += new System.EventHandler(this.menuItem_Disable_Download_Click);
            // 
            // Context_menuItem_Schedule_Download_Default
            // 
            this.Context_menuItem_Schedule_Download_Default.Index = 3;
            resources.ApplyResources(this.Context_menuItem_Schedule_Download_Default, "Context_menuItem_Schedule_Download_Default");
            this.Context_menuItem_Schedule_Download_Default.Click += new System.EventHandler(this.menuItem_Schedule_Download_Click);
            // 
            // Context_menuItem_Download_Usage_Data_Default
            // 
            this.Context_menuItem_Download_Usage_Data_Default.Index = 4;
            resources.ApplyResources(this.Context_menuItem_Download_Usage_Data_Default, "Context_menuItem_Download_Usage_Data_Default");
            this.Context_menuItem_Download_Usage_Data_Default.Click += new System.EventHandler(this.menuItem_Data_Download_Now_Click);
            // 
            // Context_menuItem_Supplies_Cost_Default
            // 
            this.Context_menuItem_Supplies_Cost_Default.Index = 5;
            resources.ApplyResources(this.Context_menuItem_Supplies_Cost_Default, "Context_menuItem_Supplies_Cost_Default");
            this.Context_menuItem_Supplies_Cost_Default.Click += new System.EventHandler(this.menuItem_Supplies_Cost_Click);
            // 
            // contextUserMenu
            // 
            this.contextUserMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.Context_menuItem_Addto_Group_User,
            this.Context_menuItem_Removefrom_User_Group,
            this.Context_menuItem_Moveto_User_Group});
            // 
            // Context_menuItem_Addto_Group_User
            // 
            this.Context_menuItem_Addto_Group_User.Index = 0;
            resources.ApplyResources(this.Context_menuItem_Addto_Group_User, "Context_menuItem_Addto_Group_User");
            this.Context_menuItem_Addto_Group_User.Click += new System.EventHandler(this.menuItem_Groups_User_Add_to_Group_Click);
            // 
            // Context_menuItem_Removefrom_User_Group
            // 
            this.Context_menuItem_Removefrom_User_Group.Index = 1;
            resources.ApplyResources(this.Context_menuItem_Removefrom_User_Group, "Context_menuItem_Removefrom_User_Group");
            this.Context_menuItem_Removefrom_User_Group.Click += new System.EventHandler(this.menuItem_Groups_User_Remove_from_Group_Click);
            // 
            // Context_menuItem_Moveto_User_Group
            // 
            this.Context_menuItem_Moveto_User_Group.Index = 2;
            resources.ApplyResources(this.Context_menuItem_Moveto_User_Group, "Context_menuItem_Moveto_User_Group");
            this.Context_menuItem_Moveto_User_Group.Click += new System.EventHandler(this.menuItem_Groups_User_Move_to_Group_Click);
            // 
            // contextUserGroupMenu
            // 
            this.contextUserGroupMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.Context_menuItem_Add_User,
            this.Context_menuItem_Rename_User_Group,
            this.Context_menuItem_Delete_User_Group});
            // 
            // Context_menuItem_Add_User
            // 
            this.Context_menuItem_Add_User.Index = 0;
            resources.ApplyResources(this.Context_menuItem_Add_User, "Context_menuItem_Add_User");
            this.Context_menuItem_Add_User.Click += new System.EventHandler(this.menuItem_Groups_User_Add_User_Click);
            // 
            // Context_menuItem_Rename_User_Group
            // 
            this.Context_menuItem_Rename_User_Group.Index = 1;
            resources.ApplyResources(this.Context_menuItem_Rename_User_Group, "Context_menuItem_Rename_User_Group");
            this.Context_menuItem_Rename_User_Group.Click += new System.EventHandler(this.menuItem_Groups_User_Rename_Group_Click);
            // 
            // Context_menuItem_Delete_User_Group
            // 
            this.Context_menuItem_Delete_User_Group.Index = 2;
            resources.ApplyResources(this.Context_menuItem_Delete_User_Group, "Context_menuItem_Delete_User_Group");
            this.Context_menuItem_Delete_User_Group.Click += new System.EventHandler(this.menuItem_Groups_User_Delete_Group_Click);
            // 
            // contextDefaultUserMenu
            // 
            this.contextDefaultUserMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.Context_menuItem_Addto_User_Group});
            // 
            // Context_menuItem_Addto_User_Group
            // 
            this.Context_menuItem_Addto_User_Group.Index = 0;
            resources.ApplyResources(this.Context_menuItem_Addto_User_Group, "Context_menuItem_Addto_User_Group");
            this.Context_menuItem_Addto_User_Group.Click += new System.EventHandler(this.menuItem_Groups_User_Add_to_Group_Click);
            // 
            // Context_menuItem_Add_User_Group
            // 
            this.Context_menuItem_Add_User_Group.Index = 0;
            resources.ApplyResources(this.Context_menuItem_Add_User_Group, "Context_menuItem_Add_User_Group");
            this.Context_menuItem_Add_User_Group.Click += new System.EventHandler(this.menuItem_Groups_User_Add_Group_Click);
            // 
            // contextCustomUserMenu
            // 
            this.contextCustomUserMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.Context_menuItem_Add_User_Group});
            // 
            // splitter3
            // 
            resources.ApplyResources(this.splitter3, "splitter3");
            this.splitter3.Name = "splitter3";
            this.splitter3.TabStop = false;
            // 
            // progressBarPollStatus
            // 
            resources.ApplyResources(this.progressBarPollStatus, "progressBarPollStatus");
            this.progressBarPollStatus.Maximum = 20;
            this.progressBarPollStatus.Name = "progressBarPollStatus";
            this.progressBarPollStatus.Step = 1;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // cancelClick
            // 
            resources.ApplyResources(this.cancelClick, "cancelClick");
            this.cancelClick.Name = "cancelClick";
            this.cancelClick.UseVisualStyleBackColor = true;
            this.cancelClick.Click += new System.EventHandler(this.cancelClick_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.UsageDataGrid);
            this.panel1.Controls.Add(this.splitter2);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.panel4);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // UsageDataGrid
            // 
            this.UsageDataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.UsageDataGrid.CaptionVisible = false;
            this.UsageDataGrid.DataMember = "";
            resources.ApplyResources(this.UsageDataGrid, "UsageDataGrid");
            this.UsageDataGrid.GridLineColor = System.Drawing.SystemColors.ControlDarkDark;
            this.UsageDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.UsageDataGrid.Name = "UsageDataGrid";
            this.UsageDataGrid.ReadOnly = true;
            this.UsageDataGrid.RowHeadersVisible = false;
            this.UsageDataGrid.CurrentCellChanged += new System.EventHandler(this.UsageDataGrid_CurrentCellChanged);
            this.UsageDataGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UsageDataGrid_MouseUp);
            this.UsageDataGrid.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UsageDataGrid_HelpRequested);
            // 
            // splitter2
            // 
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.listViewUsageDataSummery);
            this.panel3.Controls.Add(this.statusBarSummery);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // listViewUsageDataSummery
            // 
            this.listViewUsageDataSummery.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSummery1,
            this.columnHeaderSummery2,
            this.columnHeaderSummery3,
            this.columnHeaderSummery4});
            resources.ApplyResources(this.listViewUsageDataSummery, "listViewUsageDataSummery");
            this.listViewUsageDataSummery.GridLines = true;
            this.listViewUsageDataSummery.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewUsageDataSummery.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewUsageDataSummery.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewUsageDataSummery.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewUsageDataSummery.Items2")))});
            this.listViewUsageDataSummery.MultiSelect = false;
            this.listViewUsageDataSummery.Name = "listViewUsageDataSummery";
            this.listViewUsageDataSummery.UseCompatibleStateImageBehavior = false;
            this.listViewUsageDataSummery.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderSummery1
            // 
            resources.ApplyResources(this.columnHeaderSummery1, "columnHeaderSummery1");
            // 
            // columnHeaderSummery2
            // 
            resources.ApplyResources(this.columnHeaderSummery2, "columnHeaderSummery2");
            // 
            // columnHeaderSummery3
            // 
            resources.ApplyResources(this.columnHeaderSummery3, "columnHeaderSummery3");
            // 
            // columnHeaderSummery4
            // 
            resources.ApplyResources(this.columnHeaderSummery4, "columnHeaderSummery4");
            // 
            // statusBarSummery
            // 
            resources.ApplyResources(this.statusBarSummery, "statusBarSummery");
            this.statusBarSummery.Name = "statusBarSummery";
            this.statusBarSummery.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanelSummerySelected,
            this.statusBarPanelSummeryQuery,
            this.statusBarPanelSummeryCurrency});
            this.statusBarSummery.ShowPanels = true;
            this.statusBarSummery.SizingGrip = false;
            // 
            // statusBarPanelSummerySelected
            // 
            resources.ApplyResources(this.statusBarPanelSummerySelected, "statusBarPanelSummerySelected");
            // 
            // statusBarPanelSummeryQuery
            // 
            resources.ApplyResources(this.statusBarPanelSummeryQuery, "statusBarPanelSummeryQuery");
            // 
            // statusBarPanelSummeryCurrency
            // 
            resources.ApplyResources(this.statusBarPanelSummeryCurrency, "statusBarPanelSummeryCurrency");
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tabControl);
            this.panel4.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.PrinterTab);
            this.tabControl.Controls.Add(this.UserTab);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.ImageList = this.MainFormimageList;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // PrinterTab
            // 
            this.PrinterTab.Controls.Add(this.PrinterTreeView);
            resources.ApplyResources(this.PrinterTab, "PrinterTab");
            this.PrinterTab.Name = "PrinterTab";
            // 
            // PrinterTreeView
            // 
            this.PrinterTreeView.AccessibleRole = System.Windows.Forms.AccessibleRole.PageTabList;
            this.PrinterTreeView.AllowDrop = true;
            this.PrinterTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.PrinterTreeView, "PrinterTreeView");
            this.PrinterTreeView.HideSelection = false;
            this.PrinterTreeView.HotTracking = true;
            this.PrinterTreeView.ImageList = this.MainFormimageList;
            this.PrinterTreeView.ItemHeight = 16;
            this.PrinterTreeView.Name = "PrinterTreeView";
            this.PrinterTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("PrinterTreeView.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("PrinterTreeView.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("PrinterTreeView.Nodes2")))});
            this.PrinterTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.PrinterTreeView_DragDrop);
            this.PrinterTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.PrinterTreeView_AfterLabelEdit);
            this.PrinterTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.PrinterTreeView_AfterSelect);
            this.PrinterTreeView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PrinterTreeView_MouseMove);
            this.PrinterTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.PrinterTreeView_DragEnter);
            this.PrinterTreeView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PrinterTreeView_KeyUp);
            this.PrinterTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.PrinterTreeView_ItemDrag);
            // 
            // UserTab
            // 
            this.UserTab.Controls.Add(this.UserTreeView);
            resources.ApplyResources(this.UserTab, "UserTab");
            this.UserTab.Name = "UserTab";
            // 
            // UserTreeView
            // 
            this.UserTreeView.AllowDrop = true;
            this.UserTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.UserTreeView, "UserTreeView");
            this.UserTreeView.HideSelection = false;
            this.UserTreeView.HotTracking = true;
            this.UserTreeView.ImageList = this.MainFormimageList;
            this.UserTreeView.ItemHeight = 16;
            this.UserTreeView.Name = "UserTreeView";
            this.UserTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.UserTreeView_DragDrop);
            this.UserTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.UserTreeView_AfterLabelEdit);
            this.UserTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.UserTreeView_AfterSelect);
            this.UserTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.UserTreeView_DragEnter);
            this.UserTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserTreeView_KeyDown);
            this.UserTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.UserTreeView_ItemDrag);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // toolBarMain
            // 
            resources.ApplyResources(this.toolBarMain, "toolBarMain");
            this.toolBarMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolBarMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButtonImport,
            this.toolBarButtonExportView,
            this.toolBarButtonExportEntire,
            this.toolBarButtonRefresh,
            this.toolBarButtonDiscoverNow,
            this.toolBarButtonDownloadNow,
            this.toolBarButtonHelp});
            this.toolBarMain.ImageList = this.MainFormimageList;
            this.toolBarMain.Name = "toolBarMain";
            this.toolBarMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarMain_ButtonClick);
            // 
            // toolBarButtonImport
            // 
            resources.ApplyResources(this.toolBarButtonImport, "toolBarButtonImport");
            // 
            // toolBarButtonExportView
            // 
            resources.ApplyResources(this.toolBarButtonExportView, "toolBarButtonExportView");
            // 
            // toolBarButtonExportEntire
            // 
            resources.ApplyResources(this.toolBarButtonExportEntire, "toolBarButtonExportEntire");
            // 
            // toolBarButtonRefresh
            // 
            resources.ApplyResources(this.toolBarButtonRefresh, "toolBarButtonRefresh");
            // 
            // toolBarButtonDiscoverNow
            // 
            resources.ApplyResources(this.toolBarButtonDiscoverNow, "toolBarButtonDiscoverNow");
            // 
            // toolBarButtonDownloadNow
            // 
            resources.ApplyResources(this.toolBarButtonDownloadNow, "toolBarButtonDownloadNow");
            // 
            // toolBarButtonHelp
            // 
            resources.ApplyResources(this.toolBarButtonHelp, "toolBarButtonHelp");
            // 
            // MainstatusBar
            // 
            resources.ApplyResources(this.MainstatusBar, "MainstatusBar");
            this.MainstatusBar.Name = "MainstatusBar";
            this.MainstatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanelStatusText,
            this.statusBarPanelProgress});
            this.MainstatusBar.ShowPanels = true;
            this.MainstatusBar.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.MainstatusBar_DrawItem);
            // 
            // statusBarPanelStatusText
            // 
            resources.ApplyResources(this.statusBarPanelStatusText, "statusBarPanelStatusText");
            // 
            // statusBarPanelProgress
            // 
            resources.ApplyResources(this.statusBarPanelProgress, "statusBarPanelProgress");
            // 
            // CUATMainForm
            // 
            this.AllowDrop = true;
           resources.ApplyResources(this, "$this");
            this.Controls.Add(this.cancelClick);
            this.Controls.Add(this.progressBarPollStatus);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter3);
            this.Controls.Add(this.MainstatusBar);
            this.Controls.Add(this.toolBarMain);
            this.KeyPreview = true;
            this.Menu = this.mainMenu;
            this.Name = "CUATMainForm";
            this.Activated += new System.EventHandler(this.CUATMainForm_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.CUATMainForm_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CUATMainForm_KeyUp);
            this.Load += new System.EventHandler(this.CUATMainForm_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UsageDataGrid)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSummerySelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSummeryQuery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSummeryCurrency)).EndInit();
            this.panel4.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.PrinterTab.ResumeLayout(false);
            this.UserTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelStatusText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelProgress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
       
    }
}
