/*
 * Reports wizard page where the user picks one report from a tree and a date range. Each choice is
 * written straight into CReportsController: dateRangeSelection, startDate, endDate and
 * reportData.m_name. On load the page restores the earlier range choice, then fetches report names
 * and rebuilds the tree. In the tree it reselects the remembered report, or falls back to the
 * first one. The month options compute the date range; the given-dates option enables the pickers
 * and copies their values. Next, Back and Cancel are handed to the controller, and a
 * session-expired or no-privilege result from fetching names closes the form.
 */
namespace Obrefen.UAT.Client
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.ApplicationBlocks.UIProcess;
	using Obrefen.UAT.BusinessObjects;

	public class ShowReportOptionsForm : WinFormView
	{
		private Label titleLabel;
		private RTLGroupBox wizardGroupBox;
		private Button cancelButton;
		private Button nextButton;
		private Label showReportTreeViewHeaderLabel;
		private TreeView reportsTreeView;
		private GroupBox dateRangeGroupBox;
		private RadioButton currentMonthRadioButton;
		private RadioButton previousMonthRadioButton;
		private RadioButton givenDatesRadioButton;
		private Label fromDateLabel;
		private Label toDateLabel;
		private DateTimePicker fromDateTimePicker;
		private DateTimePicker toDateTimePicker;
		private Button backButton;
		private System.ComponentModel.Container components = null;

		public ShowReportOptionsForm()
		{
			InitializeComponent();

			// The form's mirroring is repeated on the tree and pickers, and RTLGroupBox needs its
			// own Mirrored flag.
			if(CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW) 
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
				this.reportsTreeView.RightToLeft = RightToLeft.Yes;
				this.reportsTreeView.RightToLeftLayout = true;
				this.wizardGroupBox.RightToLeft = RightToLeft.Yes;
				wizardGroupBox.Mirrored = true;
				this.fromDateTimePicker.RightToLeft = RightToLeft.Yes;
				this.fromDateTimePicker.RightToLeftLayout = true;
				this.toDateTimePicker.RightToLeft = RightToLeft.Yes;
				this.toDateTimePicker.RightToLeftLayout = true;
				this.titleLabel.TextAlign = ContentAlignment.MiddleCenter;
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


		/// <summary>
		/// The property has the same name as its type, so CReportsController.reportNames below
		/// still reaches the type's static member.
		/// </summary>
		private CReportsController CReportsController 
		{
			get
			{
				return (CReportsController) base.Controller;
			}
		}

	
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowReportOptionsForm));
			this.titleLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.wizardGroupBox = new Obrefen.UAT.Client.RTLGroupBox();
			this.dateRangeGroupBox = new System.Windows.Forms.GroupBox();
			this.toDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.fromDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.toDateLabel = new System.Windows.Forms.Label();
			this.fromDateLabel = new System.Windows.Forms.Label();
			this.givenDatesRadioButton = new System.Windows.Forms.RadioButton();
			this.previousMonthRadioButton = new System.Windows.Forms.RadioButton();
			this.currentMonthRadioButton = new System.Windows.Forms.RadioButton();
			this.reportsTreeView = new System.Windows.Forms.TreeView();
			this.showReportTreeViewHeaderLabel = new System.Windows.Forms.Label();
			this.wizardGroupBox.SuspendLayout();
			this.dateRangeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.ForeColor = System.Drawing.Color.White;
			this.titleLabel.Name = "titleLabel";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// nextButton
			// 
			resources.ApplyResources(this.nextButton, "nextButton");
			this.nextButton.Name = "nextButton";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// backButton
			// 
			resources.ApplyResources(this.backButton, "backButton");
			this.backButton.Name = "backButton";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// wizardGroupBox
			// 
			this.wizardGroupBox.Controls.Add(this.dateRangeGroupBox);
			this.wizardGroupBox.Controls.Add(this.reportsTreeView);
			this.wizardGroupBox.Controls.Add(this.showReportTreeViewHeaderLabel);
			resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
			this.wizardGroupBox.Name = "wizardGroupBox";
			this.wizardGroupBox.TabStop = false;
			// 
			// dateRangeGroupBox
			// 
			this.dateRangeGroupBox.Controls.Add(this.toDateTimePicker);
			this.dateRangeGroupBox.Controls.Add(this.fromDateTimePicker);
			this.dateRangeGroupBox.Controls.Add(this.toDateLabel);
			this.dateRangeGroupBox.Controls.Add(this.fromDateLabel);
			this.dateRangeGroupBox.Controls.Add(this.givenDatesRadioButton);
			this.dateRangeGroupBox.Controls.Add(this.previousMonthRadioButton);
			this.dateRangeGroupBox.Controls.Add(this.currentMonthRadioButton);
			resources.ApplyResources(this.dateRangeGroupBox, "dateRangeGroupBox");
			this.dateRangeGroupBox.Name = "dateRangeGroupBox";
			this.dateRangeGroupBox.TabStop = false;
			// 
			// toDateTimePicker
			// 
			resources.ApplyResources(this.toDateTimePicker, "toDateTimePicker");
			this.toDateTimePicker.Name = "toDateTimePicker";
			this.toDateTimePicker.ValueChanged += new System.EventHandler(this.toDateTimePicker_ValueChanged);
			// 
			// fromDateTimePicker
			// 
			resources.ApplyResources(this.fromDateTimePicker, "fromDateTimePicker");
			this.fromDateTimePicker.Name = "fromDateTimePicker";
			this.fromDateTimePicker.ValueChanged += new System.EventHandler(this.fromDateTimePicker_ValueChanged);
			// 
			// toDateLabel
			// 
			resources.ApplyResources(this.toDateLabel, "toDateLabel");
			this.toDateLabel.Name = "toDateLabel";
			// 
			// fromDateLabel
			// 
			resources.ApplyResources(this.fromDateLabel, "fromDateLabel");
			this.fromDateLabel.Name = "fromDateLabel";
			// 
			// givenDatesRadioButton
			// 
			resources.ApplyResources(this.givenDatesRadioButton, "givenDatesRadioButton");
			this.givenDatesRadioButton.Name = "givenDatesRadioButton";
			this.givenDatesRadioButton.CheckedChanged += new System.EventHandler(this.givenDatesRadioButton_CheckedChanged);
			// 
			// previousMonthRadioButton
			// 
			resources.ApplyResources(this.previousMonthRadioButton, "previousMonthRadioButton");
			this.previousMonthRadioButton.Name = "previousMonthRadioButton";
			this.previousMonthRadioButton.CheckedChanged += new System.EventHandler(this.previousMonthRadioButton_CheckedChanged);
			// 
			// currentMonthRadioButton
			// 
			resources.ApplyResources(this.currentMonthRadioButton, "currentMonthRadioButton");
			this.currentMonthRadioButton.Name = "currentMonthRadioButton";
			this.currentMonthRadioButton.CheckedChanged += new System.EventHandler(this.currentMonthRadioButton_CheckedChanged);
			// 
			// reportsTreeView
			// 
			this.reportsTreeView.Cursor = System.Windows.Forms.Cursors.Hand;
			this.reportsTreeView.HideSelection = false;
			this.reportsTreeView.HotTracking = true;
			resources.ApplyResources(this.reportsTreeView, "reportsTreeView");
			this.reportsTreeView.ItemHeight = 16;
			this.reportsTreeView.Name = "reportsTreeView";
			this.reportsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.reportsTreeView_AfterSelect);
			// 
			// showReportTreeViewHeaderLabel
			// 
			resources.ApplyResources(this.showReportTreeViewHeaderLabel, "showReportTreeViewHeaderLabel");
			this.showReportTreeViewHeaderLabel.Name = "showReportTreeViewHeaderLabel";
			// 
			// ShowReportOptionsForm
			// 
			this.AcceptButton = this.nextButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.cancelButton;
			this.ControlBox = false;
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.wizardGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowReportOptionsForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ShowReportOptionsForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.dateRangeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ShowReportOptionsForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				CUATClientController UatController=CUATClientController.GetInstance();
				if(UatController!=null)
				{
					UatController.SetFormsToXPStyle(this.Controls);
				}
			}
			catch
			{
				//do nothing
			}

			CUATMainForm.currReportWizardForm = this; // so that this form can be closed from the mainform

			// Setting Checked fires the CheckedChanged handler, which stores the selection and
			// dates. The explicit Set call covers a button that was already checked, where no
			// event fires.
			switch(CReportsController.dateRangeSelection)
			{
				case enDateRangeSelection.CURRENT_MONTH:
					this.currentMonthRadioButton.Checked = true;
					SetCurrentMonth();
					break;

				case enDateRangeSelection.PREVIOUS_MONTH:
					this.previousMonthRadioButton.Checked = true;
					SetPreviousMonth();
					break;

				// Precondition: the stored endDate must not precede startDate, because setting a
				// DateTimePicker Value below its MinDate throws ArgumentOutOfRangeException.
				case enDateRangeSelection.GIVEN_DATES:
					fromDateTimePicker.Value = CReportsController.startDate;
					toDateTimePicker.MinDate = fromDateTimePicker.Value;
					toDateTimePicker.Value = CReportsController.endDate;
					this.givenDatesRadioButton.Checked = true;
					break;

				default:
					this.currentMonthRadioButton.Checked = true;
					break;
			}

			RefreshTreeView();
		}

		#region Control Actions
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			CReportsController.CleanUp();
			this.Close();
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			CReportsController.ShowNextStep();
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			CReportsController.ShowPreviousStep();
		}

		private void currentMonthRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			CReportsController.dateRangeSelection = enDateRangeSelection.CURRENT_MONTH;
			ShowDateTimePickerControls(false);
			SetCurrentMonth();
		}

		private void previousMonthRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			CReportsController.dateRangeSelection = enDateRangeSelection.PREVIOUS_MONTH;
			ShowDateTimePickerControls(false);
			SetPreviousMonth();
		}

		private void givenDatesRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			CReportsController.dateRangeSelection = enDateRangeSelection.GIVEN_DATES;
			ShowDateTimePickerControls(true);
		}
		#endregion

		/// <summary>
		/// On a session-expired result it shows the error, cleans up, closes and returns before
		/// touching the tree. For other errors the error is shown, but the tree is still built from
		/// whatever reportNames holds. The one exception is no-privilege, which also closes the
		/// form.
		/// </summary>
		private void RefreshTreeView()
		{
			Obrefen.UAT.BusinessObjects.enErrorCodes retStat = CReportsController.GetAllReportNames();
			if (retStat == Obrefen.UAT.BusinessObjects.enErrorCodes.ERR_SESSIONEXPIRED)
			{
				CUATClientController.DisplayError((int)retStat);

				// cleanup the reports controller
				CReportsController.CleanUp();

				this.Close();
				return;

			}
			else if (retStat != Obrefen.UAT.BusinessObjects.enErrorCodes.ERR_NOERROR)
			{
				CUATClientController.DisplayError((int)retStat);

				if (retStat == Obrefen.UAT.BusinessObjects.enErrorCodes.ERR_NOPRIVILEGE)
				{
					// cleanup the reports controller
					CReportsController.CleanUp();
					// close this form
					this.Close();

					return;
				}
			}

			// The tree is built and its node selected without drawing: expanding an attached node
			// scrolls the window, which under Mono can wait forever on X events while the page maps.
			reportsTreeView.BeginUpdate();
			//Initialize the tree view first
			reportsTreeView.Nodes.Clear();

			// GET THE TEXT FOR THE HEADER FROM RESOURCE FILE
			String sTemp = CUATMainForm.stringTableRes.GetString("SHOW_REPORT_OPTIONS_DLG_TREEHEADER");
			// The tree always gets exactly one root node: the string table's header text, or an
			// empty label if the text is missing.
			if ( sTemp != null && sTemp != "")
				reportsTreeView.Nodes.Add(sTemp);
			else
				reportsTreeView.Nodes.Add("");

			// Every report name becomes a child of that single root.
			foreach(String sTemp1 in Obrefen.UAT.Client.CReportsController.reportNames)
			{
				reportsTreeView.Nodes[0].Nodes.Add(new TreeNode(sTemp1));
			}

			//if a report is selected, set the "next" button enabled
			if(CReportsController.reportData.m_name != null && CReportsController.reportData.m_name != "")
			{
				if(reportsTreeView.Nodes[0].Nodes.Count == 0)
				{
					nextButton.Enabled = false;
				}
				else
				{
					foreach(TreeNode node in reportsTreeView.Nodes[0].Nodes)
					{
						if(node.Text == CReportsController.reportData.m_name)
						{
							reportsTreeView.SelectedNode = node;
							nextButton.Enabled = true;
							break;
						}
					}
				}
			}
			else
			{
				// With no remembered report, the first child is selected and its name stored as
				// the choice. An empty name list disables Next.
				if(reportsTreeView.Nodes.Count > 0 && reportsTreeView.Nodes[0].Nodes.Count > 0)
				{
					reportsTreeView.SelectedNode = reportsTreeView.Nodes[0].Nodes[0];
					CReportsController.reportData.m_name = reportsTreeView.Nodes[0].Nodes[0].Text;
					nextButton.Enabled = true;
				}
				else
				{
					nextButton.Enabled = false;
				}
			}
			reportsTreeView.EndUpdate();
			reportsTreeView.AllowDrop = false;
			reportsTreeView.HideSelection = false;
		}

		/// <summary>
		/// Selecting the root only disables Next; the previously stored report name is kept.
		/// </summary>
		private void reportsTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			//do not allow the user to select the top-level treenode
			if(e.Node.Parent == null)
			{
				nextButton.Enabled = false;
				return;
			}		
			nextButton.Enabled = true;
			CReportsController.reportData.m_name = e.Node.Text;
		}

		/// <summary>
		/// Disabling leaves the picker values untouched. Enabling copies the pickers' current
		/// values into the controller and reapplies the lower bound on the end date.
		/// </summary>
		private void ShowDateTimePickerControls(bool show)
		{
			fromDateLabel.Enabled = show;
			toDateLabel.Enabled = show;
			fromDateTimePicker.Enabled = show;
			toDateTimePicker.Enabled = show;
			if(show)
			{
				toDateTimePicker.MinDate = fromDateTimePicker.Value;
				CReportsController.startDate = fromDateTimePicker.Value;
				CReportsController.endDate = toDateTimePicker.Value;
			}
		}

		/// <summary>
		/// When the new MinDate is later than the end picker's value, DateTimePicker raises that
		/// value to it, and the resulting ValueChanged updates endDate.
		/// </summary>
		private void fromDateTimePicker_ValueChanged(object sender, System.EventArgs e)
		{
			CReportsController.startDate = fromDateTimePicker.Value;
			toDateTimePicker.MinDate = fromDateTimePicker.Value;
		}

		private void toDateTimePicker_ValueChanged(object sender, System.EventArgs e)
		{
			CReportsController.endDate = toDateTimePicker.Value;
		}

		/// <summary>
		/// The range runs from the first to the last day of the current month, keeping Now's time
		/// of day. For example, 15 Mar 10:30 gives a start of 1 Mar 10:30. Adding 27 days lands on
		/// 28 Mar, still inside any month. The loop steps to 1 Apr, so the end is 31 Mar 10:30; for
		/// February in a non-leap year the loop exits at once and gives 28 Feb.
		/// </summary>
		private void SetCurrentMonth()
		{
			DateTime dt = System.DateTime.Now;
			CReportsController.startDate = dt.AddDays(-dt.Day + 1);
			dt = CReportsController.startDate.AddDays(27);
			int monthNum = dt.Month;
			int tempMonthNum = monthNum;
			while(monthNum == tempMonthNum)
			{
				dt = dt.AddDays(1);
				tempMonthNum = dt.Month;
			}
			CReportsController.endDate = dt.AddDays(-1);
		}

		/// <summary>
		/// The end is the last day of the previous month, for example 15 Mar giving 28 Feb in a
		/// non-leap year. Going back 26 days gives 2 Feb, which stays in that month. The loop walks
		/// back to 31 Jan, so the start is 1 Feb, keeping Now's time of day.
		/// </summary>
		private void SetPreviousMonth()
		{
			DateTime dt = System.DateTime.Now;
			CReportsController.endDate = dt.AddDays(-dt.Day);
			dt = CReportsController.endDate.AddDays(-26);
			int monthNum = dt.Month;
			int tempMonthNum = monthNum;
			while(monthNum == tempMonthNum)
			{
				dt = dt.AddDays(-1);
				tempMonthNum = dt.Month;
			}
			CReportsController.startDate = dt.AddDays(1);
		}
	}
}
