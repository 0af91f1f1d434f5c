/*
 * Dialog that creates a new saved view or edits an existing one. A view records which columns are
 * shown or hidden, the shown columns' order, up to four sort columns added here, a date range with
 * a weekday filter, and a default flag. The caller sets entryType and IsPrinterGroup before
 * showing the form. CustomViewForm_Load then fills the controls, either from an existing layout
 * through UpdateControlsforEdit or from the first layout's column list for a new view. While the
 * dialog is open, all edits live only in the list boxes and checkboxes. On Save or Save and Open,
 * updateViewCollection turns that state back into a CUILayout for Controller.CreateView, and
 * setViewName reports which view the caller should open.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Summary description for CustomViewForm.
	/// </summary>
	public class CustomViewForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button_Save;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button button_SaveandOpen;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.GroupBox groupBoxViewSettings;
		private RTLTabPage tabPageColumns;
		private System.Windows.Forms.Label labelSortColumns;
		private System.Windows.Forms.Label labelShowColumns;
		private System.Windows.Forms.Label labelHideColumns;
		private System.Windows.Forms.Button buttonMoveDownSort;
		private System.Windows.Forms.Button buttonMoveUpShort;
		private System.Windows.Forms.Button buttonDeleteSort;
		private System.Windows.Forms.Button buttonMoveDownShow;
		private System.Windows.Forms.Button buttonMoveUpShow;
		private System.Windows.Forms.Button buttonToSortOrder;
		private System.Windows.Forms.Button buttonShowAll;
		private System.Windows.Forms.Button buttonShowToHide;
		private System.Windows.Forms.Button buttonHideToShow;
		private System.Windows.Forms.ListBox listBoxSortOrder;
		private System.Windows.Forms.ListBox listBoxShowColumns;
		private System.Windows.Forms.ListBox listBoxHideColumns;
		private RTLTabPage tabPageTimePeriod;
		private System.Windows.Forms.CheckBox checkBoxShowAllRecords;
		private System.Windows.Forms.Label labelEndDate;
		private System.Windows.Forms.Label labelStartDate;
		private System.Windows.Forms.DateTimePicker dateTimePickerEndDate;
		private System.Windows.Forms.DateTimePicker dateTimePickerStartDate;
		private System.Windows.Forms.Label labelDisplayDays;
		private System.Windows.Forms.CheckBox checkBoxSun;
		private System.Windows.Forms.CheckBox checkBoxMon;
		private System.Windows.Forms.CheckBox checkBoxTue;
		private System.Windows.Forms.CheckBox checkBoxWed;
		private System.Windows.Forms.CheckBox checkBoxThu;
		private System.Windows.Forms.CheckBox checkBoxFri;
		private System.Windows.Forms.CheckBox checkBoxSat;
		private System.Windows.Forms.CheckBox checkBoxSetAsDefault;
		private RTLGroupBox groupBoxSelectView;
		public System.Windows.Forms.ComboBox comboBoxViewNames;
		private RTLGroupBox groupBoxTimePeriod;
		public System.Windows.Forms.Label labelViewName;
		private System.Windows.Forms.ImageList imageListViews;
		private System.Windows.Forms.Label groupBoxSelectViewLabelName;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Shared controller instance, obtained through GetInstance; every layout read and write in
		/// this form goes through it.
		/// </summary>
		private CUATClientController Controller = CUATClientController.GetInstance();
		private CUILayout UILayout = new CUILayout();
		/// <summary>
		/// "EDIT" selects edit mode. Any other value, including null, makes the form create a new
		/// view, with a typed name and a duplicate-name check on save.
		/// </summary>
		public string entryType;
		/// <summary>
		/// Read by the caller after the form closes. Save and Open leave the saved view's name
		/// here, while Save and Cancel leave an empty string.
		/// </summary>
		public string setViewName;
		/// <summary>
		/// In edit mode, chooses whether the form starts from the controller's printer view and
		/// layout or from its user view and layout.
		/// </summary>
		public bool IsPrinterGroup;
		public string tabType;

		/// <summary>
		/// Constructor.
		/// </summary>
		public CustomViewForm()
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
			
			// Under the Hebrew culture the whole dialog is mirrored. The RTL tab pages and group
			// boxes use their Mirrored property, while standard controls use RightToLeftLayout.
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW )
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;

				this.tabControl1.RightToLeft = RightToLeft.Yes;
				this.tabControl1.RightToLeftLayout = true;

				this.tabPageColumns.RightToLeft = RightToLeft.Yes;
				this.tabPageColumns.Mirrored = true;

				this.tabPageTimePeriod.RightToLeft = RightToLeft.Yes;
				this.tabPageTimePeriod.Mirrored = true;

				this.groupBoxSelectView.RightToLeft = RightToLeft.Yes;
				this.groupBoxSelectView.Mirrored = true;

				this.dateTimePickerStartDate.RightToLeft = RightToLeft.Yes;
				this.dateTimePickerStartDate.RightToLeftLayout = true;
				this.dateTimePickerEndDate.RightToLeft = RightToLeft.Yes;
				this.dateTimePickerEndDate.RightToLeftLayout = true;

				this.groupBoxTimePeriod.RightToLeft = RightToLeft.Yes;
				this.groupBoxTimePeriod.Mirrored = true;

				// Each icon in the shared image list is mirrored horizontally so it matches the
				// mirrored layout of the buttons and tabs that use it.
				int iIndex=0;
				Image img;
				for(iIndex=0; iIndex<imageListViews.Images.Count; iIndex++)
				{
					img=imageListViews.Images[iIndex];
					img.RotateFlip(RotateFlipType.RotateNoneFlipX);
					// The flipped image is stored back at the same index so the list holds the
					// mirrored bitmap for all controls bound to it.
					imageListViews.Images[iIndex]=img;
				}

			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomViewForm));
			this.groupBoxViewSettings = new System.Windows.Forms.GroupBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageColumns = new Obrefen.UAT.Client.RTLTabPage();
			this.labelSortColumns = new System.Windows.Forms.Label();
			this.labelShowColumns = new System.Windows.Forms.Label();
			this.labelHideColumns = new System.Windows.Forms.Label();
			this.buttonMoveDownSort = new System.Windows.Forms.Button();
			this.imageListViews = new System.Windows.Forms.ImageList(this.components);
			this.buttonMoveUpShort = new System.Windows.Forms.Button();
			this.buttonDeleteSort = new System.Windows.Forms.Button();
			this.buttonMoveDownShow = new System.Windows.Forms.Button();
			this.buttonMoveUpShow = new System.Windows.Forms.Button();
			this.buttonToSortOrder = new System.Windows.Forms.Button();
			this.buttonShowAll = new System.Windows.Forms.Button();
			this.buttonShowToHide = new System.Windows.Forms.Button();
			this.buttonHideToShow = new System.Windows.Forms.Button();
			this.listBoxSortOrder = new System.Windows.Forms.ListBox();
			this.listBoxShowColumns = new System.Windows.Forms.ListBox();
			this.listBoxHideColumns = new System.Windows.Forms.ListBox();
			this.tabPageTimePeriod = new Obrefen.UAT.Client.RTLTabPage();
			this.checkBoxShowAllRecords = new System.Windows.Forms.CheckBox();
			this.labelEndDate = new System.Windows.Forms.Label();
			this.labelStartDate = new System.Windows.Forms.Label();
			this.dateTimePickerEndDate = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerStartDate = new System.Windows.Forms.DateTimePicker();
			this.groupBoxTimePeriod = new Obrefen.UAT.Client.RTLGroupBox();
			this.labelDisplayDays = new System.Windows.Forms.Label();
			this.checkBoxSun = new System.Windows.Forms.CheckBox();
			this.checkBoxMon = new System.Windows.Forms.CheckBox();
			this.checkBoxTue = new System.Windows.Forms.CheckBox();
			this.checkBoxWed = new System.Windows.Forms.CheckBox();
			this.checkBoxThu = new System.Windows.Forms.CheckBox();
			this.checkBoxFri = new System.Windows.Forms.CheckBox();
			this.checkBoxSat = new System.Windows.Forms.CheckBox();
			this.checkBoxSetAsDefault = new System.Windows.Forms.CheckBox();
			this.button_SaveandOpen = new System.Windows.Forms.Button();
			this.button_Save = new System.Windows.Forms.Button();
			this.groupBoxSelectView = new Obrefen.UAT.Client.RTLGroupBox();
			this.groupBoxSelectViewLabelName = new System.Windows.Forms.Label();
			this.comboBoxViewNames = new System.Windows.Forms.ComboBox();
			this.labelViewName = new System.Windows.Forms.Label();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.groupBoxViewSettings.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPageColumns.SuspendLayout();
			this.tabPageTimePeriod.SuspendLayout();
			this.groupBoxTimePeriod.SuspendLayout();
			this.groupBoxSelectView.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxViewSettings
			// 
			this.groupBoxViewSettings.Controls.Add(this.tabControl1);
			resources.ApplyResources(this.groupBoxViewSettings, "groupBoxViewSettings");
			this.groupBoxViewSettings.Name = "groupBoxViewSettings";
			this.groupBoxViewSettings.TabStop = false;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageColumns);
			this.tabControl1.Controls.Add(this.tabPageTimePeriod);
			this.tabControl1.ImageList = this.imageListViews;
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabPageColumns
			// 
			this.tabPageColumns.Controls.Add(this.labelSortColumns);
			this.tabPageColumns.Controls.Add(this.labelShowColumns);
			this.tabPageColumns.Controls.Add(this.labelHideColumns);
			this.tabPageColumns.Controls.Add(this.buttonMoveDownSort);
			this.tabPageColumns.Controls.Add(this.buttonMoveUpShort);
			this.tabPageColumns.Controls.Add(this.buttonDeleteSort);
			this.tabPageColumns.Controls.Add(this.buttonMoveDownShow);
			this.tabPageColumns.Controls.Add(this.buttonMoveUpShow);
			this.tabPageColumns.Controls.Add(this.buttonToSortOrder);
			this.tabPageColumns.Controls.Add(this.buttonShowAll);
			this.tabPageColumns.Controls.Add(this.buttonShowToHide);
			this.tabPageColumns.Controls.Add(this.buttonHideToShow);
			this.tabPageColumns.Controls.Add(this.listBoxSortOrder);
			this.tabPageColumns.Controls.Add(this.listBoxShowColumns);
			this.tabPageColumns.Controls.Add(this.listBoxHideColumns);
			resources.ApplyResources(this.tabPageColumns, "tabPageColumns");
			this.tabPageColumns.Name = "tabPageColumns";
			// 
			// labelSortColumns
			// 
			resources.ApplyResources(this.labelSortColumns, "labelSortColumns");
			this.labelSortColumns.Name = "labelSortColumns";
			// 
			// labelShowColumns
			// 
			resources.ApplyResources(this.labelShowColumns, "labelShowColumns");
			this.labelShowColumns.Name = "labelShowColumns";
			// 
			// labelHideColumns
			// 
			resources.ApplyResources(this.labelHideColumns, "labelHideColumns");
			this.labelHideColumns.Name = "labelHideColumns";
			// 
			// buttonMoveDownSort
			// 
			resources.ApplyResources(this.buttonMoveDownSort, "buttonMoveDownSort");
			this.buttonMoveDownSort.ImageList = this.imageListViews;
			this.buttonMoveDownSort.Name = "buttonMoveDownSort";
			this.buttonMoveDownSort.Click += new System.EventHandler(this.buttonMoveDownSort_Click);
			// 
			// imageListViews
			// 
			this.imageListViews.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListViews.ImageStream")));
			this.imageListViews.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListViews.Images.SetKeyName(0, "");
			this.imageListViews.Images.SetKeyName(1, "");
			this.imageListViews.Images.SetKeyName(2, "");
			this.imageListViews.Images.SetKeyName(3, "");
			this.imageListViews.Images.SetKeyName(4, "");
			this.imageListViews.Images.SetKeyName(5, "");
			this.imageListViews.Images.SetKeyName(6, "");
			// 
			// buttonMoveUpShort
			// 
			resources.ApplyResources(this.buttonMoveUpShort, "buttonMoveUpShort");
			this.buttonMoveUpShort.ImageList = this.imageListViews;
			this.buttonMoveUpShort.Name = "buttonMoveUpShort";
			this.buttonMoveUpShort.Click += new System.EventHandler(this.buttonMoveUpShort_Click);
			// 
			// buttonDeleteSort
			// 
			resources.ApplyResources(this.buttonDeleteSort, "buttonDeleteSort");
			this.buttonDeleteSort.ImageList = this.imageListViews;
			this.buttonDeleteSort.Name = "buttonDeleteSort";
			this.buttonDeleteSort.Click += new System.EventHandler(this.buttonDeleteSort_Click);
			// 
			// buttonMoveDownShow
			// 
			resources.ApplyResources(this.buttonMoveDownShow, "buttonMoveDownShow");
			this.buttonMoveDownShow.ImageList = this.imageListViews;
			this.buttonMoveDownShow.Name = "buttonMoveDownShow";
			this.buttonMoveDownShow.Click += new System.EventHandler(this.buttonMoveDownShow_Click);
			// 
			// buttonMoveUpShow
			// 
			resources.ApplyResources(this.buttonMoveUpShow, "buttonMoveUpShow");
			this.buttonMoveUpShow.ImageList = this.imageListViews;
			this.buttonMoveUpShow.Name = "buttonMoveUpShow";
			this.buttonMoveUpShow.Click += new System.EventHandler(this.buttonMoveUpShow_Click);
			// 
			// buttonToSortOrder
			// 
			resources.ApplyResources(this.buttonToSortOrder, "buttonToSortOrder");
			this.buttonToSortOrder.ImageList = this.imageListViews;
			this.buttonToSortOrder.Name = "buttonToSortOrder";
			this.buttonToSortOrder.Click += new System.EventHandler(this.buttonToSortOrder_Click);
			// 
			// buttonShowAll
			// 
			resources.ApplyResources(this.buttonShowAll, "buttonShowAll");
			this.buttonShowAll.ImageList = this.imageListViews;
			this.buttonShowAll.Name = "buttonShowAll";
			this.buttonShowAll.Click += new System.EventHandler(this.buttonShowAll_Click);
			// 
			// buttonShowToHide
			// 
			resources.ApplyResources(this.buttonShowToHide, "buttonShowToHide");
			this.buttonShowToHide.ImageList = this.imageListViews;
			this.buttonShowToHide.Name = "buttonShowToHide";
			this.buttonShowToHide.Click += new System.EventHandler(this.buttonShowToHide_Click);
			// 
			// buttonHideToShow
			// 
			resources.ApplyResources(this.buttonHideToShow, "buttonHideToShow");
			this.buttonHideToShow.ImageList = this.imageListViews;
			this.buttonHideToShow.Name = "buttonHideToShow";
			this.buttonHideToShow.Click += new System.EventHandler(this.buttonHideToShow_Click);
			// 
			// listBoxSortOrder
			// 
			resources.ApplyResources(this.listBoxSortOrder, "listBoxSortOrder");
			this.listBoxSortOrder.Name = "listBoxSortOrder";
			this.listBoxSortOrder.SelectedIndexChanged += new System.EventHandler(this.listBoxSortOrder_SelectedIndexChanged);
			// 
			// listBoxShowColumns
			// 
			resources.ApplyResources(this.listBoxShowColumns, "listBoxShowColumns");
			this.listBoxShowColumns.Name = "listBoxShowColumns";
			// 
			// listBoxHideColumns
			// 
			resources.ApplyResources(this.listBoxHideColumns, "listBoxHideColumns");
			this.listBoxHideColumns.Name = "listBoxHideColumns";
			// 
			// tabPageTimePeriod
			// 
			this.tabPageTimePeriod.Controls.Add(this.checkBoxShowAllRecords);
			this.tabPageTimePeriod.Controls.Add(this.labelEndDate);
			this.tabPageTimePeriod.Controls.Add(this.labelStartDate);
			this.tabPageTimePeriod.Controls.Add(this.dateTimePickerEndDate);
			this.tabPageTimePeriod.Controls.Add(this.dateTimePickerStartDate);
			this.tabPageTimePeriod.Controls.Add(this.groupBoxTimePeriod);
			resources.ApplyResources(this.tabPageTimePeriod, "tabPageTimePeriod");
			this.tabPageTimePeriod.Name = "tabPageTimePeriod";
			// 
			// checkBoxShowAllRecords
			// 
			this.checkBoxShowAllRecords.Checked = true;
			this.checkBoxShowAllRecords.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.checkBoxShowAllRecords, "checkBoxShowAllRecords");
			this.checkBoxShowAllRecords.Name = "checkBoxShowAllRecords";
			this.checkBoxShowAllRecords.CheckedChanged += new System.EventHandler(this.checkBoxShowAllRecords_CheckedChanged);
			// 
			// labelEndDate
			// 
			resources.ApplyResources(this.labelEndDate, "labelEndDate");
			this.labelEndDate.Name = "labelEndDate";
			// 
			// labelStartDate
			// 
			resources.ApplyResources(this.labelStartDate, "labelStartDate");
			this.labelStartDate.Name = "labelStartDate";
			// 
			// dateTimePickerEndDate
			// 
			resources.ApplyResources(this.dateTimePickerEndDate, "dateTimePickerEndDate");
			this.dateTimePickerEndDate.Name = "dateTimePickerEndDate";
			// 
			// dateTimePickerStartDate
			// 
			resources.ApplyResources(this.dateTimePickerStartDate, "dateTimePickerStartDate");
			this.dateTimePickerStartDate.Name = "dateTimePickerStartDate";
			this.dateTimePickerStartDate.ValueChanged += new System.EventHandler(this.dateTimePickerStartDate_ValueChanged);
			// 
			// groupBoxTimePeriod
			// 
			this.groupBoxTimePeriod.Controls.Add(this.labelDisplayDays);
			this.groupBoxTimePeriod.Controls.Add(this.checkBoxSun);
			this.groupBoxTimePeriod.Controls.Add(this.checkBoxMon);
			this.groupBoxTimePeriod.Controls.Add(this.checkBoxTue);
			this.groupBoxTimePeriod.Controls.Add(this.checkBoxWed);
			this.groupBoxTimePeriod.Controls.Add(this.checkBoxThu);
			this.groupBoxTimePeriod.Controls.Add(this.checkBoxFri);
			this.groupBoxTimePeriod.Controls.Add(this.checkBoxSat);
			resources.ApplyResources(this.groupBoxTimePeriod, "groupBoxTimePeriod");
			this.groupBoxTimePeriod.Name = "groupBoxTimePeriod";
			this.groupBoxTimePeriod.TabStop = false;
			// 
			// labelDisplayDays
			// 
			resources.ApplyResources(this.labelDisplayDays, "labelDisplayDays");
			this.labelDisplayDays.Name = "labelDisplayDays";
			// 
			// checkBoxSun
			// 
			this.checkBoxSun.Checked = true;
			this.checkBoxSun.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.checkBoxSun, "checkBoxSun");
			this.checkBoxSun.Name = "checkBoxSun";
			this.checkBoxSun.CheckedChanged += new System.EventHandler(this.cb_Days_CheckChanged);
			// 
			// checkBoxMon
			// 
			this.checkBoxMon.Checked = true;
			this.checkBoxMon.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.checkBoxMon, "checkBoxMon");
			this.checkBoxMon.Name = "checkBoxMon";
			this.checkBoxMon.CheckedChanged += new System.EventHandler(this.cb_Days_CheckChanged);
			// 
			// checkBoxTue
			// 
			this.checkBoxTue.Checked = true;
			this.checkBoxTue.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.checkBoxTue, "checkBoxTue");
			this.checkBoxTue.Name = "checkBoxTue";
			this.checkBoxTue.CheckedChanged += new System.EventHandler(this.cb_Days_CheckChanged);
			// 
			// checkBoxWed
			// 
			this.checkBoxWed.Checked = true;
			this.checkBoxWed.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.checkBoxWed, "checkBoxWed");
			this.checkBoxWed.Name = "checkBoxWed";
			this.checkBoxWed.CheckedChanged += new System.EventHandler(this.cb_Days_CheckChanged);
			// 
			// checkBoxThu
			// 
			this.checkBoxThu.Checked = true;
			this.checkBoxThu.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.checkBoxThu, "checkBoxThu");
			this.checkBoxThu.Name = "checkBoxThu";
			this.checkBoxThu.CheckedChanged += new System.EventHandler(this.cb_Days_CheckChanged);
			// 
			// checkBoxFri
			// 
			this.checkBoxFri.Checked = true;
			this.checkBoxFri.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.checkBoxFri, "checkBoxFri");
			this.checkBoxFri.Name = "checkBoxFri";
			this.checkBoxFri.CheckedChanged += new System.EventHandler(this.cb_Days_CheckChanged);
			// 
			// checkBoxSat
			// 
			this.checkBoxSat.Checked = true;
			this.checkBoxSat.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.checkBoxSat, "checkBoxSat");
			this.checkBoxSat.Name = "checkBoxSat";
			this.checkBoxSat.CheckedChanged += new System.EventHandler(this.cb_Days_CheckChanged);
			// 
			// checkBoxSetAsDefault
			// 
			resources.ApplyResources(this.checkBoxSetAsDefault, "checkBoxSetAsDefault");
			this.checkBoxSetAsDefault.Name = "checkBoxSetAsDefault";
			// 
			// button_SaveandOpen
			// 
			resources.ApplyResources(this.button_SaveandOpen, "button_SaveandOpen");
			this.button_SaveandOpen.Name = "button_SaveandOpen";
			this.button_SaveandOpen.Click += new System.EventHandler(this.button_SaveandOpen_Click);
			// 
			// button_Save
			// 
			resources.ApplyResources(this.button_Save, "button_Save");
			this.button_Save.Name = "button_Save";
			this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
			// 
			// groupBoxSelectView
			// 
			this.groupBoxSelectView.Controls.Add(this.groupBoxSelectViewLabelName);
			this.groupBoxSelectView.Controls.Add(this.comboBoxViewNames);
			this.groupBoxSelectView.Controls.Add(this.labelViewName);
			resources.ApplyResources(this.groupBoxSelectView, "groupBoxSelectView");
			this.groupBoxSelectView.Name = "groupBoxSelectView";
			this.groupBoxSelectView.TabStop = false;
			// 
			// groupBoxSelectViewLabelName
			// 
			resources.ApplyResources(this.groupBoxSelectViewLabelName, "groupBoxSelectViewLabelName");
			this.groupBoxSelectViewLabelName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBoxSelectViewLabelName.Name = "groupBoxSelectViewLabelName";
			// 
			// comboBoxViewNames
			// 
			resources.ApplyResources(this.comboBoxViewNames, "comboBoxViewNames");
			this.comboBoxViewNames.Name = "comboBoxViewNames";
			this.comboBoxViewNames.SelectedIndexChanged += new System.EventHandler(this.comboBoxViewNames_SelectedIndexChanged);
			// 
			// labelViewName
			// 
			resources.ApplyResources(this.labelViewName, "labelViewName");
			this.labelViewName.Name = "labelViewName";
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.button_Cancel, "button_Cancel");
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// CustomViewForm
			// 
			this.AcceptButton = this.button_Save;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.button_Cancel;
			this.Controls.Add(this.groupBoxSelectView);
			this.Controls.Add(this.groupBoxViewSettings);
			this.Controls.Add(this.button_Save);
            this.Controls.Add(this.button_SaveandOpen);
			this.Controls.Add(this.checkBoxSetAsDefault);
			this.Controls.Add(this.button_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomViewForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.CustomViewForm_Load);
			this.groupBoxViewSettings.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPageColumns.ResumeLayout(false);
			this.tabPageTimePeriod.ResumeLayout(false);
			this.groupBoxTimePeriod.ResumeLayout(false);
			this.groupBoxSelectView.ResumeLayout(false);
			this.groupBoxSelectView.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs when the form is first loaded, so entryType and IsPrinterGroup must already be set
		/// by then. Both modes end with setButtonAccess so the arrow buttons match the freshly
		/// filled lists.
		/// </summary>
		private void CustomViewForm_Load(object sender, System.EventArgs e)
		{
			Controller.SetFormsToXPStyle(this.Controls);

			if(entryType == "EDIT")
			{
				// DropDownList limits the combo to existing views. Picking one runs
				// comboBoxViewNames_SelectedIndexChanged, which reloads every control from that
				// layout.
				this.comboBoxViewNames.DropDownStyle = ComboBoxStyle.DropDownList;
				String[] UILayoutNames;

				Controller.GetLayoutNames(out UILayoutNames);
				foreach(string layoutname in UILayoutNames)
				{
					// The two built-in layouts are stored under fixed internal names but listed by
					// localized text. comboBoxViewNames_SelectedIndexChanged maps that text back
					// before loading.
					if (layoutname == "Printer Default Views")
					{
						comboBoxViewNames.Items.Add(CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW"));
					}
					else if(layoutname == "User Default Views")
					{
						comboBoxViewNames.Items.Add(CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW"));
					}
					else
					{
						comboBoxViewNames.Items.Add(layoutname);
					}
				}
				// Setting Text selects the matching combo item, which raises the selection
				// handler. The UpdateControlsforEdit call that follows then fills the controls
				// again from the layout cached on the controller.
				if(IsPrinterGroup)
				{
					if(CUATClientController.PRINTER_VIEW_NAME == "Printer Default Views")
					{
						comboBoxViewNames.Text = CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW");
					}
					else if(CUATClientController.PRINTER_VIEW_NAME == "User Default Views")
					{
						comboBoxViewNames.Text = CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW");
					}
					else
					{
						comboBoxViewNames.Text = CUATClientController.PRINTER_VIEW_NAME;
					}
					// Loads the controls from the printer layout held by the controller, not from
					// a fresh GetLayout call.
					UpdateControlsforEdit(CUATClientController.PRINTER_UI_LAYOUT);
				
				}
				else
				{
					if(CUATClientController.USER_VIEW_NAME == "Printer Default Views")
					{
						comboBoxViewNames.Text = CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW");
					}
					else if(CUATClientController.USER_VIEW_NAME == "User Default Views")
					{
						comboBoxViewNames.Text = CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW");
					}
					else
					{
						comboBoxViewNames.Text = CUATClientController.USER_VIEW_NAME;
					}
					// Same as the printer branch, but starts from the controller's user view name
					// and user layout.
					UpdateControlsforEdit(CUATClientController.USER_UI_LAYOUT);
				}
			}
			else
			{
				// Simple style makes the combo a plain text box, so a new view name can be typed.
				this.comboBoxViewNames.DropDownStyle = ComboBoxStyle.Simple;

				String[]	UILayoutNames;
				int hr = 0;
				
				hr = Controller.GetLayoutNames(out UILayoutNames);
                
				// Proposes a free default name: the FIRST_VIEW_NAME text plus " 1", " 2", and so
				// on. Each outer pass tests one candidate against every stored name. If the
				// candidate is taken, index goes up, and isExists stays true for the rest of the
				// loop.
				int index = 1;
				bool isExists = false;
				this.labelViewName.Text = CUATMainForm.stringTableRes.GetString("NEW_VIEW_NAME");
				foreach (String sTemp in UILayoutNames)
				{
					String compareName = sTemp;

					foreach (string layoutname in UILayoutNames)
					{
						compareName = CUATMainForm.stringTableRes.GetString("FIRST_VIEW_NAME") + String.Format(" {0}",index);

						if (layoutname == compareName)
						{
							isExists = true;
							index++;
							break;
						}						
					}
					// Reached only while no candidate has matched yet, so the first candidate is
					// free and becomes the proposed name. For example, if base text B has no
					// stored "B 1", the name is "B 1".
					if (isExists == false)
					{
						comboBoxViewNames.Text = compareName;
						break;
					}
				}

				// After a match the early exit above can no longer fire, so the name is set here
				// from the last index. Example: with "B 1" stored, the first pass moves index to
				// 2, no later pass matches "B 2", and "B 2" is proposed.
				if (isExists == true)
				{
					this.comboBoxViewNames.Text  = CUATMainForm.stringTableRes.GetString("FIRST_VIEW_NAME") + String.Format(" {0}",index);
				}

				CUILayout cuiLayout = new CUILayout();
				// A new view starts from the columns of the first stored layout. All of them are
				// listed as shown, and the hidden and sort lists start empty.
				hr = Controller.GetLayout(UILayoutNames[0], out cuiLayout);

				if (hr == 0)
				{
					for (int i = 0; i < cuiLayout.m_columns.Length; i++)
					{
						// Printer Name is always there in the Printer's tab
						if (cuiLayout.m_columns[i].m_name != "PRINTER_NAME")
						{
							// The list boxes hold localized column text. getColumnTableColumnName
							// maps that text back to table column names when the view is saved.
							listBoxShowColumns.Items.Add(CUATMainForm.stringTableRes.GetString(cuiLayout.m_columns[i].m_name));
						}
					}
				}
				else
				{
					// A non-zero result from the controller is treated as an error code and
					// reported through DisplayError.
					CUATClientController.DisplayError(hr);
				}
				
				// The designer starts Show All Records checked, so a new view begins with the date
				// and weekday controls disabled. This matches what
				// checkBoxShowAllRecords_CheckedChanged does in the checked state.
				this.groupBoxTimePeriod.Enabled = false;
				this.dateTimePickerStartDate.Enabled = false;
				this.dateTimePickerEndDate.Enabled = false;

				this.checkBoxSun.Enabled = false;
				this.checkBoxMon.Enabled = false;
				this.checkBoxTue.Enabled = false;
				this.checkBoxWed.Enabled = false;
				this.checkBoxThu.Enabled = false;
				this.checkBoxFri.Enabled = false;
				this.checkBoxSat.Enabled = false;

			}
			setButtonAccess();
		}
	   
		// Function will update the View settings from the given layout
		public void UpdateControlsforEdit(CUILayout UILayout)
		{
			//If not able to get the UILayout then we will return
			try
			{
				// All three lists are cleared first, so choosing another view replaces the
				// previous one's columns instead of adding to them.
				this.listBoxHideColumns.Items.Clear();
				this.listBoxShowColumns.Items.Clear();
				this.listBoxSortOrder.Items.Clear();
				// The sort list is filled in priority order, not column order.
				System.Collections.SortedList sortColumns = new System.Collections.SortedList();

				// Each column is routed by its m_show byte: 1 puts it in the shown list and any
				// other value in the hidden list. Only shown columns can enter the sort list, so a
				// priority on a hidden column is dropped.
				for(int i =0; i < UILayout.m_columns.Length; i++)
				{
					String colName = CUATMainForm.stringTableRes.GetString(UILayout.m_columns[i].m_name);

					// PRINTER_NAME never appears in any list; updateViewCollection always adds it
					// back at index 0.
					if(UILayout.m_columns[i].m_name != "PRINTER_NAME")
					{
						if(UILayout.m_columns[i].m_show == (byte)1)//Show the column
						{
							this.listBoxShowColumns.Items.Add(colName);

							//Add to Sort Order List as well
							if(UILayout.m_columns[i].m_sortPriority != 0)
							{
								// SortedList keys the columns by m_sortPriority, so they come out
								// by ascending priority. For example, priorities 2 and 1 list the
								// priority-1 column first. Two columns with the same priority make
								// Add throw, and the catch then ends the load at that point.
								sortColumns.Add(UILayout.m_columns[i].m_sortPriority, colName);
							}
						}
						else//Hide the Column
						{
							listBoxHideColumns.Items.Add(colName);
						}
					}

				}
				foreach(string sortColumn in sortColumns.GetValueList())
				{
					this.listBoxSortOrder.Items.Add(sortColumn);
				}

				// The start date is set first. Its ValueChanged handler raises the end picker's
				// MinDate to that date, so a stored end date earlier than the start date makes
				// this assignment throw and the catch stops the rest of the load.
				this.dateTimePickerStartDate.Value = UILayout.m_startDate.m_dateTime;
				this.dateTimePickerEndDate.Value = UILayout.m_endDate.m_dateTime;

				// Each weekday byte maps to a checkbox: 1 checks it and any other value clears it.
				// Every change runs cb_Days_CheckChanged, which also switches the save buttons and
				// date pickers.
				if(UILayout.m_dayOfWeek.m_monday == (byte)1)
				{
					this.checkBoxMon.Checked = true;
				}
				else
				{
					this.checkBoxMon.Checked = false;
				}

				if(UILayout.m_dayOfWeek.m_tuesday == (byte)1)
				{
					this.checkBoxTue.Checked = true;
				}
				else
				{
					this.checkBoxTue.Checked = false;
				}
				if(UILayout.m_dayOfWeek.m_wenesday == (byte)1)
				{
					this.checkBoxWed.Checked = true;
				}
				else
				{
					this.checkBoxWed.Checked = false;
				}

				if(UILayout.m_dayOfWeek.m_thursday == (byte)1)
				{
					this.checkBoxThu.Checked = true;
				}
				else
				{
					this.checkBoxThu.Checked = false;
				}
				if(UILayout.m_dayOfWeek.m_friday == (byte)1)
				{
					this.checkBoxFri.Checked = true;
				}
				else
				{
					this.checkBoxFri.Checked = false;
				}

				if(UILayout.m_dayOfWeek.m_saturday == (byte)1)
				{
					this.checkBoxSat.Checked = true;
				}
				else
				{
					this.checkBoxSat.Checked = false;
				}
				if(UILayout.m_dayOfWeek.m_sunday == (byte)1)
				{
					this.checkBoxSun.Checked = true;
				}
				else
				{
					this.checkBoxSun.Checked = false;
				}

				if(UILayout.m_isDefault == (byte)1)
				{
					this.checkBoxSetAsDefault.Checked = true;
				}
				else
				{
					this.checkBoxSetAsDefault.Checked = false;
				}

				// The all-records flag decides whether the time-period controls can be used. In
				// the enabled case, the end picker's MinDate is set to the start date again so the
				// range stays ordered.
				if(UILayout.m_isViewAllRecords == (byte)1)
				{
					this.checkBoxShowAllRecords.Checked = true;
					this.groupBoxTimePeriod.Enabled = false;
					this.dateTimePickerEndDate.Enabled = false;
					this.dateTimePickerStartDate.Enabled = false;
				}
				else
				{
					this.checkBoxShowAllRecords.Checked = false;
					this.groupBoxTimePeriod.Enabled = true;
					this.dateTimePickerEndDate.Enabled = true;
					this.dateTimePickerStartDate.Enabled = true;
					this.dateTimePickerEndDate.MinDate = this.dateTimePickerStartDate.Value;
				}
			}
			catch 
			{
				// Do nothing
			}
		}

		/// <summary>
		/// Builds a CUILayout from the current control state. The first stored layout is used only
		/// to map localized column text back to table column names. Returns null after showing the
		/// error if that layout cannot be read.
		/// </summary>
		public CUILayout updateViewCollection()
		{
			// Get the DateTime Settings
			CDate startDate = new CDate();
			CDate endDate = new CDate();
			// The all-ones weekday value is only a starting point; each day is overwritten from
			// its checkbox below.
			CDayOfWeek dayOfWeek = new CDayOfWeek(1,1,1,1,1,1,1);

			// Holds one slot for every shown and hidden column, plus slot 0 for PRINTER_NAME.
			// Example: 3 shown and 2 hidden give 6 slots, with PRINTER_NAME at 0, shown columns at
			// 1 to 3 and hidden columns at 4 to 5.
			CColumn[] columns = new CColumn[listBoxShowColumns.Items.Count + listBoxHideColumns.Items.Count + 1];

			// Get the Day Of Week Settings
			byte isViewAllRecords = 0;
			if(this.checkBoxMon.Checked)
			{
				dayOfWeek.m_monday = 1;
			}
			else
			{
				dayOfWeek.m_monday = 0;
			}

			if(this.checkBoxTue.Checked)
			{
				dayOfWeek.m_tuesday = 1;
			}
			else
			{
				dayOfWeek.m_tuesday = 0;
			}

			if(this.checkBoxWed.Checked)
			{
				dayOfWeek.m_wenesday = 1;
			}
			else
			{
				dayOfWeek.m_wenesday = 0;
			}

			if(this.checkBoxThu.Checked)
			{
				dayOfWeek.m_thursday = 1;
			}
			else
			{
				dayOfWeek.m_thursday = 0;
			}

			if(this.checkBoxFri.Checked)
			{
				dayOfWeek.m_friday = 1;
			}
			else
			{
				dayOfWeek.m_friday = 0;
			}

			if(this.checkBoxSat.Checked)
			{
				dayOfWeek.m_saturday = 1;
			}
			else
			{
				dayOfWeek.m_saturday = 0;
			}

			if(this.checkBoxSun.Checked)
			{
				dayOfWeek.m_sunday = 1;
			}
			else
			{
				dayOfWeek.m_sunday = 0;
			}

			if(checkBoxShowAllRecords.Checked == true)
			{
				isViewAllRecords = 1;
			}
			else
			{
				isViewAllRecords = 0;
			}

			// Get the Time Settings
			startDate.m_dateTime = this.dateTimePickerStartDate.Value;
			endDate.m_dateTime = this.dateTimePickerEndDate.Value;

			CUILayout CUIlayout = new CUILayout();
			String[] UILayoutNames;

			// Printer Key is always there in Hide Columns
			int hr = Controller.GetLayoutNames(out UILayoutNames);
			hr = Controller.GetLayout(UILayoutNames[0],out CUIlayout);

			// Get the Columns Settings

			if (hr == 0)
			{
				// Printer Key is always there in Hide Columns
				columns[0] = new CColumn();
				// PRINTER_NAME is always stored as shown and unsorted, because it is kept out of
				// every list box.
				columns[0].m_name = "PRINTER_NAME";
				columns[0].m_show = 1;
				columns[0].m_sortPriority = 0;

				int columnIndex = 1;
				// First is the show columns
				for(int index = 0; index < listBoxShowColumns.Items.Count; index++)
				{
					int nPos= -1;
					if(listBoxSortOrder.Items.Count > 0)
					{
						// Sort priority is the 1-based position in the sort list, matched by
						// localized text. The first sort entry gets 1, the fourth gets 4, and a
						// column not in the sort list gets 0.
						nPos = listBoxSortOrder.Items.IndexOf(listBoxShowColumns.Items[index]);
					}
					columns[columnIndex] = new CColumn();
					// Shown columns are stored in the shown list's order, so the move up and move
					// down buttons decide the saved column order.
					columns[columnIndex].m_name = getColumnTableColumnName(listBoxShowColumns.Items[index].ToString(), CUIlayout);
					columns[columnIndex].m_show = 1; //show the column
					if (nPos != -1)
					{
						columns[columnIndex].m_sortPriority = (byte)(nPos + 1);

					}
					else
					{
						columns[columnIndex].m_sortPriority = 0;
					}
					columnIndex = columnIndex + 1;
				}

				for(int indexHide = 0; indexHide < listBoxHideColumns.Items.Count; indexHide++)
				{
					columns[columnIndex] = new CColumn();
					columns[columnIndex].m_name = getColumnTableColumnName(listBoxHideColumns.Items[indexHide].ToString(), CUIlayout);
					columns[columnIndex].m_show = 0;  // Hide the Column
					columns[columnIndex].m_sortPriority = 0;
					columnIndex = columnIndex + 1;
				}

				// The trimmed text in the combo becomes the view name, and the default checkbox is
				// stored as a 1 or 0 byte.
				CUILayout newCUILayout = new CUILayout(comboBoxViewNames.Text.Trim(),
					checkBoxSetAsDefault.Checked ? (byte)1 : (byte)0,
					isViewAllRecords,
					dayOfWeek,
					startDate,
					endDate,
					columns
					);
			
				return newCUILayout;
			}
			else
			{
				CUATClientController.DisplayError(hr);
				return	null;
			}		
		}

		// Column names in the list boxes are localized, so the localized name
		// has to be mapped back to the original table column name
		public string getColumnTableColumnName(string LocalName, CUILayout UILayout)
		{
			// Linear search that compares the localized text of each layout column with the given
			// text. The first match wins, so if two columns share a localized text, the earlier
			// table column is returned.
			for(int nCounter = 0; nCounter < UILayout.m_columns.Length; nCounter++)
			{
				if(LocalName == CUATMainForm.stringTableRes.GetString(UILayout.m_columns[nCounter].m_name))
				{
					return UILayout.m_columns[nCounter].m_name;
				}
			}
			// Text with no matching column is returned unchanged and then saved as the column name
			// itself.
			return LocalName;
		}

		/// <summary>
		/// Loads the chosen view into the controls, then sets what can be edited. The two built-in
		/// views are read-only, and any other view is editable.
		/// </summary>
		private void comboBoxViewNames_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CUILayout cuiLayout = new CUILayout();
			String	viewName;

			// The localized display text of the built-in views is mapped back to their fixed
			// internal names, which are the keys GetLayout takes.
			if (this.comboBoxViewNames.SelectedItem.ToString() == CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW"))
			{
				viewName = "Printer Default Views";
			}
			else if (this.comboBoxViewNames.SelectedItem.ToString() == CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW"))
			{
				viewName = "User Default Views";
			}
			else
			{
				viewName = this.comboBoxViewNames.SelectedItem.ToString();
			}

			// The controls are filled before the enable and disable block below. Any save-button
			// change made by the weekday handler during the load is therefore overridden by that
			// block.
			int hr = Controller.GetLayout(viewName, out cuiLayout);
			if (hr == 0)
			{
				UpdateControlsforEdit(cuiLayout);
			}
			else
			{
				CUATClientController.DisplayError(hr);
			}
			// Custom views become editable: setButtonAccess restores the arrow buttons, and single
			// selection is turned back on in the lists.
			if (this.comboBoxViewNames.SelectedItem.ToString() != CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW")
										&& this.comboBoxViewNames.SelectedItem.ToString() != CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW"))
			{
				setButtonAccess();

				this.checkBoxShowAllRecords.Enabled = true;

				this.listBoxShowColumns.SelectionMode = SelectionMode.One;
				this.listBoxHideColumns.SelectionMode = SelectionMode.One;
				this.listBoxSortOrder.SelectionMode = SelectionMode.One;

				this.checkBoxSetAsDefault.Enabled = true;

				this.button_Save.Enabled = true;
                this.button_SaveandOpen.Enabled = true;
			}
			else
			{
				// Built-in views are locked: all arrow buttons are disabled, list selection is
				// turned off, and both save buttons are disabled.
				this.labelHideColumns.Enabled = false;
				this.labelShowColumns.Enabled = false;
				this.labelSortColumns.Enabled = false;

				this.buttonDeleteSort.Enabled = false;
				this.buttonHideToShow.Enabled = false;
				this.buttonMoveDownShow.Enabled = false;
				this.buttonMoveDownSort.Enabled = false;
				this.buttonMoveUpShort.Enabled = false;
				this.buttonMoveUpShow.Enabled = false;
				this.buttonShowAll.Enabled = false;
				this.buttonShowToHide.Enabled = false;
				this.buttonToSortOrder.Enabled = false;

				this.dateTimePickerEndDate.Enabled = false;
				this.dateTimePickerStartDate.Enabled = false;
				this.checkBoxShowAllRecords.Enabled = false;

				this.listBoxShowColumns.SelectionMode = SelectionMode.None;
				this.listBoxHideColumns.SelectionMode = SelectionMode.None;
				this.listBoxSortOrder.SelectionMode = SelectionMode.None;

				this.checkBoxSetAsDefault.Enabled = false;

				this.button_Save.Enabled = false;
                this.button_SaveandOpen.Enabled = false;
				
			}
			

		}

		/// <summary>
		/// Unchecking opens the date range and weekday filter for editing. Checking disables them
		/// again, but their values are kept and still saved.
		/// </summary>
		private void checkBoxShowAllRecords_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!this.checkBoxShowAllRecords.Checked)
			{
				this.groupBoxTimePeriod.Enabled = true;
				// The date pickers stay disabled when no weekday is checked, the same rule that
				// cb_Days_CheckChanged applies.
				if(checkBoxSun.Checked == false && checkBoxMon.Checked == false &&
                            checkBoxTue.Checked == false && checkBoxWed.Checked == false &&
                            checkBoxThu.Checked == false && checkBoxFri.Checked == false &&
                            checkBoxSat.Checked == false)
				{
					this.dateTimePickerStartDate.Enabled = false;
					this.dateTimePickerEndDate.Enabled = false;

				}
				else
				{
					this.dateTimePickerStartDate.Enabled = true;
					this.dateTimePickerEndDate.Enabled = true;

				}
				// The end picker's MinDate is set to the start date again so the end date cannot
				// be earlier than the start.
				this.dateTimePickerEndDate.MinDate = this.dateTimePickerStartDate.Value;
				this.checkBoxSun.Enabled = true;
				this.checkBoxMon.Enabled = true;
				this.checkBoxTue.Enabled = true;
				this.checkBoxWed.Enabled = true;
				this.checkBoxThu.Enabled = true;
				this.checkBoxFri.Enabled = true;
				this.checkBoxSat.Enabled = true;
			}
			else
			{
				this.groupBoxTimePeriod.Enabled = false;
				this.dateTimePickerStartDate.Enabled = false;
				this.dateTimePickerEndDate.Enabled = false;

				this.checkBoxSun.Enabled = false;
				this.checkBoxMon.Enabled = false;
				this.checkBoxTue.Enabled = false;
				this.checkBoxWed.Enabled = false;
				this.checkBoxThu.Enabled = false;
				this.checkBoxFri.Enabled = false;
				this.checkBoxSat.Enabled = false;
			}
		}

		/// <summary>
		/// Saves the view and closes the form. Any exception is absorbed by the catch, and the form
		/// then stays open with no message.
		/// </summary>
		private void button_Save_Click(object sender, System.EventArgs e)
		{
			try
			{
				int hr = 0;

				string[] uilayoutnames;
				// New views must not reuse a name. The check compares the trimmed text, ignoring
				// case, against every stored name, so " sales " matches a stored "Sales".
				if (entryType != "EDIT")
				{
					bool checkExistance = false;
					hr = Controller.GetLayoutNames(out uilayoutnames);
					if (uilayoutnames != null)
					{
						foreach (string uiLayoutName in uilayoutnames)
						{
							if (uiLayoutName.ToUpper() == comboBoxViewNames.Text.Trim().ToUpper())
							{
								checkExistance = true;
								break;
							}								
						}
					}

					// The localized built-in view names are also refused. This comparison uses the
					// untrimmed text and is case-sensitive.
					if (comboBoxViewNames.Text == CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW")
						|| comboBoxViewNames.Text == CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW")
						|| checkExistance == true)
					{	
						if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW )
						{
							// In this branch the refusal message is shown, nothing is saved, and
							// the form stays open so the name can be changed.
							MessageBox.Show(
								CUATMainForm.stringTableRes.GetString("VIEW_EXISTS"),
								"Usage Analysis Tool",
								MessageBoxButtons.OK,
								MessageBoxIcon.None,
								MessageBoxDefaultButton.Button1,
								MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
						}
						else
						{
							MessageBox.Show(CUATMainForm.stringTableRes.GetString("VIEW_EXISTS"),"Usage Analysis Tool");
						}
					}
					else
					{
						CUILayout storeCUILayout = new CUILayout();
						storeCUILayout = updateViewCollection();

						// The form closes even when CreateView returns an error, after
						// DisplayError has shown it.
						hr = Controller.CreateView(storeCUILayout.m_viewName, storeCUILayout);
						if(hr != 0)
						{
							CUATClientController.DisplayError(hr);
						}
						// An empty name tells the caller that no view should be opened after a
						// plain save.
						setViewName = "";
						this.Close();
					}
				}
				else if(entryType == "EDIT")
				{
					// In edit mode there is no name check. CreateView is called with the name of
					// the view being edited.
					CUILayout storeCUILayout = updateViewCollection();
                    hr = Controller.CreateView(storeCUILayout.m_viewName, storeCUILayout);

					if(hr != 0)
					{
						CUATClientController.DisplayError(hr);
					}
					setViewName = "";
					this.Close();
				}
			}
			catch(System.Exception)
			{				
				// exception
			}
		}

        /// <summary>
        /// Follows the same path as button_Save_Click, including the duplicate check in new mode.
        /// The only difference is that the saved view's name is left in setViewName for the caller.
        /// </summary>
        private void button_SaveandOpen_Click(object sender, System.EventArgs e)
        {

            try
            {
                int hr = 0;

                string[] uilayoutnames;
                if (entryType != "EDIT")
                {
                    bool checkExistance = false;
                    hr = Controller.GetLayoutNames(out uilayoutnames);
                    if (uilayoutnames != null)
                    {
                        foreach (string uiLayoutName in uilayoutnames)
                        {
                            if (uiLayoutName.ToUpper() == comboBoxViewNames.Text.Trim().ToUpper())
                            {
                                checkExistance = true;
                                break;
                            }
                        }
                    }

                    if (comboBoxViewNames.Text == CUATMainForm.stringTableRes.GetString("PRINTERS_DEFAULT_VIEW")
                        || comboBoxViewNames.Text == CUATMainForm.stringTableRes.GetString("USERS_DEFAULT_VIEW")
                        || checkExistance == true)
                    {
                        if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
                        {
                            MessageBox.Show(
                                CUATMainForm.stringTableRes.GetString("VIEW_EXISTS"),
                                "Usage Analysis Tool",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        else
                        {
                            MessageBox.Show(CUATMainForm.stringTableRes.GetString("VIEW_EXISTS"), "Usage Analysis Tool");
                        }
                    }
                    else
                    {
                        CUILayout storeCUILayout = updateViewCollection();

                        hr = Controller.CreateView(storeCUILayout.m_viewName, storeCUILayout);
                        if (hr != 0)
                        {
                            CUATClientController.DisplayError(hr);
                        }
                        setViewName = storeCUILayout.m_viewName;    // this viewName will be used in the CUATMainForm
                        this.Close();
                    }
                }
                else if (entryType == "EDIT")
                {
					CUILayout storeCUILayout = updateViewCollection();
                    hr = Controller.CreateView(storeCUILayout.m_viewName, storeCUILayout);

                    if (hr != 0)
                    {
                        CUATClientController.DisplayError(hr);
                    }
                    setViewName = storeCUILayout.m_viewName;    // this viewName will be used in the CUATMainForm
                    this.Close();
                }
            }
            catch (System.Exception)
            {
                // exception
            }
        }
        /// <summary>
        /// The designer also makes this the form's CancelButton with a Cancel result, so the Escape
        /// key takes this path too.
        /// </summary>
        private void button_Cancel_Click(object sender, System.EventArgs e)
        {
            this.setViewName = "";
            this.Close();
        }

		/// <summary>
		/// Moves the selected shown column to the hidden list. At least one shown column must
		/// remain.
		/// </summary>
		private void buttonShowToHide_Click(object sender, System.EventArgs e)
		{

			if(listBoxShowColumns.SelectedItem != null)
			{
				// Hiding is refused when only one column is shown; the empty-columns warning is
				// shown instead.
				if(listBoxShowColumns.Items.Count > 1) //if this is the last item dont allow teh user to delete the column
				{
					System.Windows.Forms.DialogResult result = DialogResult.Yes;
					MessageBoxButtons messageBoxButtons = MessageBoxButtons.YesNo;
					int nPos;
					// A column that is also in the sort list needs confirmation. Answering No
					// leaves every list unchanged, and Yes removes it from the sort list before it
					// is hidden.
					if(listBoxSortOrder.Items.Count != 0)
					{
						nPos = listBoxSortOrder.Items.IndexOf(listBoxShowColumns.SelectedItem);
						if(nPos >= 0)
						{
							if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW )
							{
								result = MessageBox.Show("Remove " + listBoxShowColumns.SelectedItem + " Column from Sort order list", "Sorting Column",
									messageBoxButtons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
							}
							else
							{
								result = MessageBox.Show("Remove " + listBoxShowColumns.SelectedItem + " Column from Sort order list", "Sorting Column",
									messageBoxButtons);
							}
							if (result == DialogResult.Yes)
							{
								listBoxSortOrder.Items.RemoveAt(nPos);
							}
						}
					}

					if (result == DialogResult.Yes)
					{
						// The old position is kept so a neighbor can be selected next. Hiding the
						// item at index 2 selects index 1, and hiding index 0 selects the new
						// first item.
						nPos = listBoxShowColumns.Items.IndexOf(listBoxShowColumns.SelectedItem);

						if(listBoxShowColumns.SelectedItem != null)
						{
							listBoxHideColumns.Items.Add(listBoxShowColumns.SelectedItem);

							listBoxShowColumns.Items.Remove(listBoxShowColumns.SelectedItem);
						}
						
						if(listBoxShowColumns.Items.Count != 0)
						{
							if(nPos > 0)
							{
								listBoxShowColumns.SelectedIndex = nPos - 1;
							}
							else
							{
								listBoxShowColumns.SelectedIndex = 0;
							}
						}
					}
				}
				else
				{
					if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW )
					{
						MessageBox.Show(
							CUATMainForm.stringTableRes.GetString("VIEW_SHOW_COLUMNS_EMPTY_WARNING"),
							"Usage Analysis Tool",
							MessageBoxButtons.OK,
							MessageBoxIcon.None,
							MessageBoxDefaultButton.Button1,
							MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
					}
					else
					{
						MessageBox.Show(CUATMainForm.stringTableRes.GetString("VIEW_SHOW_COLUMNS_EMPTY_WARNING"), "Usage Analysis Tool");
					}
				}
			}
			// The button states are updated after the move. The sort buttons are disabled when
			// nothing is selected in the sort list, and the show reorder buttons when one or no
			// column remains.
			if(listBoxSortOrder.SelectedItem == null)
			{
				this.buttonMoveUpShort.Enabled = false;
				this.buttonMoveDownSort.Enabled = false;
				this.buttonDeleteSort.Enabled = false;
			}

			if(listBoxShowColumns.Items.Count <= 1)
			{
				this.buttonMoveUpShow.Enabled = false;
				this.buttonMoveDownShow.Enabled = false;
			}

			if(listBoxHideColumns.Items.Count != 0)
			{
				this.buttonHideToShow.Enabled = true;
				this.buttonShowAll.Enabled = true;
			}
		}

		/// <summary>
		/// Moves the selected hidden column to the end of the shown list, repeating while an item
		/// is still selected.
		/// </summary>
		private void buttonHideToShow_Click(object sender, System.EventArgs e)
		{
			while(listBoxHideColumns.SelectedItem != null)
			{
				listBoxShowColumns.Items.Add(listBoxHideColumns.SelectedItem);

				listBoxHideColumns.Items.Remove(listBoxHideColumns.SelectedItem);
			}

			if(listBoxHideColumns.Items.Count != 0)
			{
				// The first remaining hidden column is selected so the next click has a target. An
				// empty hidden list disables both restore buttons.
				listBoxHideColumns.SelectedIndex = 0;
			}
			if(listBoxHideColumns.Items.Count == 0)
			{
				this.buttonHideToShow.Enabled = false;
				this.buttonShowAll.Enabled = false;
			}
			if(listBoxShowColumns.Items.Count > 1)
			{
				this.buttonMoveUpShow.Enabled = true;
				this.buttonMoveDownShow.Enabled = true;
			}
		}

		private void buttonShowAll_Click(object sender, System.EventArgs e)
		{
			if(listBoxHideColumns.Items.Count != 0)
			{
				// The hidden columns are appended to the shown list in their current order, then
				// the hidden list is emptied.
				listBoxShowColumns.Items.AddRange(listBoxHideColumns.Items);
				listBoxHideColumns.Items.Clear();
			}

			this.buttonHideToShow.Enabled = false;
			this.buttonShowAll.Enabled = false;
			if(listBoxShowColumns.Items.Count > 1)
			{
				this.buttonMoveUpShow.Enabled = true;
				this.buttonMoveDownShow.Enabled = true;
			}
		}

		/// <summary>
		/// Appends the selected shown column to the end of the sort list, giving it the lowest
		/// priority. It refuses a column that is already listed and refuses to add a fifth entry.
		/// </summary>
		private void buttonToSortOrder_Click(object sender, System.EventArgs e)
		{
			if(listBoxShowColumns.SelectedItem != null)
			{
				int nPos = listBoxSortOrder.Items.IndexOf(listBoxShowColumns.SelectedItem);
				if(nPos >= 0)
				{
					string strMessage = CUATMainForm.stringTableRes.GetString("DUPLICATE_SORT_COL_MESSAGE");
					// The duplicate message is used as a format string with the column text as
					// {0}. A message or header missing from the string table means nothing is
					// shown.
					if(strMessage != null && strMessage != string.Empty) 
					{
						strMessage = string.Format(strMessage, listBoxShowColumns.SelectedItem);
					}

					string strMessageHeader = CUATMainForm.stringTableRes.GetString("DUPLICATE_SORT_COL_MESSAGE_HEADER");
					if(strMessage != null && strMessage != string.Empty && 
						strMessageHeader != null && strMessageHeader != string.Empty)
					{
						if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW )
						{
							MessageBox.Show(strMessage,strMessageHeader, MessageBoxButtons.OK,
								MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
						}
						else
						{
							MessageBox.Show(strMessage,strMessageHeader);
						}
					}
				}
				else if(listBoxSortOrder.Items.Count > 3)
				{
					string strMessage = CUATMainForm.stringTableRes.GetString("ADD_SORT_COL_ERR_MESSAGE");
					string strMessageHeader = CUATMainForm.stringTableRes.GetString("ADD_SORT_COL_ERR_MESSAGE_HEADER");
					if(strMessage != null && strMessage != string.Empty && 
						strMessageHeader != null && strMessageHeader != string.Empty)
					{
						if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW )
						{
							MessageBox.Show(strMessage,strMessageHeader, MessageBoxButtons.OK,
								MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
						}
						else
						{
							MessageBox.Show(strMessage,strMessageHeader);
						}
					}
				}
				else
				{
					listBoxSortOrder.Items.Add(listBoxShowColumns.SelectedItem);
				}
			}
			
			// The sort buttons are enabled only when there are at least two entries and one of
			// them is selected.
			if(listBoxSortOrder.Items.Count > 1 && listBoxSortOrder.SelectedItem != null)
			{
				this.buttonMoveUpShort.Enabled = true;
				this.buttonMoveDownSort.Enabled = true;
				this.buttonDeleteSort.Enabled = true;
			}
		}
	
		/// <summary>
		/// Swaps the selected shown column with the one above it, changing where it is stored in
		/// the saved layout. It is selected again by its text, which assumes column texts are
		/// unique.
		/// </summary>
		private void buttonMoveUpShow_Click(object sender, System.EventArgs e)
		{
			if(listBoxShowColumns.SelectedItem != null)
			{
				int nPos = listBoxShowColumns.Items.IndexOf(listBoxShowColumns.SelectedItem);
				if(nPos > 0)
				{
					string strTemp = listBoxShowColumns.Items[nPos].ToString();
					listBoxShowColumns.Items[nPos] = (listBoxShowColumns.Items[nPos - 1]);
					listBoxShowColumns.Items[nPos - 1] = strTemp;
					listBoxShowColumns.SelectedItem = listBoxShowColumns.Items[nPos - 1].ToString();
				}
			}
		}

		/// <summary>
		/// Swaps the selected shown column with the one below it and selects it again by index. The
		/// last item is not moved.
		/// </summary>
		private void buttonMoveDownShow_Click(object sender, System.EventArgs e)
		{
			if(listBoxShowColumns.SelectedItem != null)
			{
				int nPos = listBoxShowColumns.Items.IndexOf(listBoxShowColumns.SelectedItem);
				if(nPos < listBoxShowColumns.Items.Count - 1)
				{
					string strTemp = listBoxShowColumns.Items[nPos].ToString();
					listBoxShowColumns.Items[nPos] = listBoxShowColumns.Items[nPos + 1].ToString();
					listBoxShowColumns.Items[nPos + 1] = strTemp;
					listBoxShowColumns.SelectedIndex = nPos + 1;
				}
			}

		}
	
		/// <summary>
		/// Removing the selected entry clears the selection, so the three sort buttons are then
		/// disabled until another entry is selected.
		/// </summary>
		private void buttonDeleteSort_Click(object sender, System.EventArgs e)
		{
			if(listBoxSortOrder.SelectedItem != null)
			{
				listBoxSortOrder.Items.RemoveAt(listBoxSortOrder.Items.IndexOf(listBoxSortOrder.SelectedItem));
			}
			if(listBoxSortOrder.SelectedItem == null)
			{
				this.buttonMoveUpShort.Enabled = false;
				this.buttonMoveDownSort.Enabled = false;
				this.buttonDeleteSort.Enabled = false;
			}
			
		}

		/// <summary>
		/// Moves the selected sort entry one place up. Because priority is the position in this
		/// list, this raises its sort priority by one.
		/// </summary>
		private void buttonMoveUpShort_Click(object sender, System.EventArgs e)
		{
			if(listBoxSortOrder.SelectedItem != null)
			{
				int nPos = listBoxSortOrder.Items.IndexOf(listBoxSortOrder.SelectedItem);
				if(nPos > 0)
				{
					string strTemp = listBoxSortOrder.Items[nPos].ToString();
					listBoxSortOrder.Items[nPos] = listBoxSortOrder.Items[nPos - 1];
					listBoxSortOrder.Items[nPos - 1] = strTemp;
					listBoxSortOrder.SelectedItem = listBoxSortOrder.Items[nPos - 1].ToString();
				}
			}
		}

		/// <summary>
		/// Moves the selected sort entry one place down, lowering its priority. The last entry is
		/// not moved.
		/// </summary>
		private void buttonMoveDownSort_Click(object sender, System.EventArgs e)
		{
			if(listBoxSortOrder.SelectedItem != null)
			{
				if(listBoxSortOrder.Items.Count > 1)
				{
					int nPos = listBoxSortOrder.Items.IndexOf(listBoxSortOrder.SelectedItem);
					if(nPos < listBoxSortOrder.Items.Count - 1)
					{
						string strTemp = listBoxSortOrder.Items[nPos].ToString();
						listBoxSortOrder.Items[nPos] = listBoxSortOrder.Items[nPos + 1];
						listBoxSortOrder.Items[nPos + 1] = strTemp;
						listBoxSortOrder.SelectedItem = listBoxSortOrder.Items[nPos + 1].ToString();
					}
				}
			}
		}

		/// <summary>
		/// Keeps the end picker's MinDate equal to the start date, so the end date cannot be set
		/// before it.
		/// </summary>
		private void dateTimePickerStartDate_ValueChanged(object sender, System.EventArgs e)
		{
			this.dateTimePickerEndDate.MinDate = this.dateTimePickerStartDate.Value;
		}

		/// <summary>
		/// All three sort buttons follow the selection state, with no check on the list's length.
		/// </summary>
		private void listBoxSortOrder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(listBoxSortOrder.SelectedItem != null)
			{
				buttonDeleteSort.Enabled = true;
				buttonMoveUpShort.Enabled = true;
				buttonMoveDownSort.Enabled = true;
			}
			else
			{
				buttonDeleteSort.Enabled = false;
				buttonMoveUpShort.Enabled = false;
				buttonMoveDownSort.Enabled = false;
			}
		}
		/// <summary>
		/// Sets the arrow buttons to match the list contents after a load. The sort buttons need at
		/// least two entries and a selection, the restore buttons need hidden columns, and the
		/// other buttons are always enabled.
		/// </summary>
		private void setButtonAccess()
		{
			if(listBoxSortOrder.Items.Count > 1)
			{
				if(listBoxSortOrder.SelectedItem != null)
				{
					buttonDeleteSort.Enabled = true;
					buttonMoveDownSort.Enabled = true;
					buttonMoveUpShort.Enabled = true;
				}
				else
				{
					buttonMoveDownSort.Enabled = false;
					buttonMoveUpShort.Enabled = false;
					buttonDeleteSort.Enabled = false;
				}
			}
			else
			{
				buttonMoveDownSort.Enabled = false;
				buttonMoveUpShort.Enabled = false;
				buttonDeleteSort.Enabled = false;
			}

			if(listBoxHideColumns.Items.Count == 0)
			{
				buttonShowAll.Enabled = false;
				buttonHideToShow.Enabled = false;
			}
			else
			{
				buttonShowAll.Enabled = true;
				buttonHideToShow.Enabled = true;
			}
			
			buttonShowToHide.Enabled = true;
			buttonToSortOrder.Enabled = true;
			buttonMoveUpShow.Enabled = true;
			buttonMoveDownShow.Enabled = true;

		}
		/// <summary>
		/// Shared by all seven weekday checkboxes. With no day checked, both save buttons and the
		/// date pickers are disabled; checking any day enables them again.
		/// </summary>
		private void cb_Days_CheckChanged(object sender, System.EventArgs e)
		{
            try
            {
                if(checkBoxSun.Checked == false && checkBoxMon.Checked == false && 
                            checkBoxTue.Checked == false && checkBoxWed.Checked == false &&
                            checkBoxThu.Checked == false && checkBoxFri.Checked == false &&
                            checkBoxSat.Checked == false)
                {
                    this.button_SaveandOpen.Enabled = false;
                    this.button_Save.Enabled = false;

                    this.dateTimePickerStartDate.Enabled = false;
                    this.dateTimePickerEndDate.Enabled = false;

                }
                else
                {
                    this.button_SaveandOpen.Enabled = true;
                    this.button_Save.Enabled = true;

                    this.dateTimePickerStartDate.Enabled = true;
                    this.dateTimePickerEndDate.Enabled = true;

                }
            }
			catch(System.Exception)
			{
                // exception
			}
			
		}

		
	}
}
