/*
 * First page of the report wizard, where the user picks whether the report covers users, printers
 * or both, whether it is grouped, and whether media cost is included. It reads and writes the
 * reportData held by the CReportsController that the UIProcess view exposes as Controller, and
 * navigation goes back through that controller. The radio buttons write m_reportType as 1, 2 or 3.
 * On Next, the user, printer and group lists that do not fit the chosen type and grouping are set
 * to null before moving on.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Summary description for ReportsTypeForm.
	/// </summary>
	public class ReportsTypeForm : WinFormView
	{
		private System.Windows.Forms.Label titleLabel;
		private RTLGroupBox wizardGroupBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.GroupBox reportTypeGroupBox;
		private System.Windows.Forms.RadioButton usersRadioButton;
		private System.Windows.Forms.RadioButton usersAndPrintersRadioButton;
		private System.Windows.Forms.RadioButton printersRadioButton;
		private System.Windows.Forms.CheckBox reportByGroupsCheckBox;
		private System.Windows.Forms.GroupBox groupBox_ReportType;
		private System.Windows.Forms.CheckBox checkBox_Include_MediaCost;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportsTypeForm()
		{
			InitializeComponent();
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW) // Hebrew
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
				wizardGroupBox.RightToLeft = RightToLeft.Yes;
				wizardGroupBox.Mirrored = true;
				this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Casts the base view's Controller. The view must be driven by a CReportsController, or
		/// every access throws InvalidCastException.
		/// </summary>
		private CReportsController CReportsController
		{
			get
			{
				return (CReportsController) this.Controller;
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsTypeForm));
			this.titleLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.wizardGroupBox = new Obrefen.UAT.Client.RTLGroupBox();
			this.groupBox_ReportType = new System.Windows.Forms.GroupBox();
			this.checkBox_Include_MediaCost = new System.Windows.Forms.CheckBox();
			this.reportByGroupsCheckBox = new System.Windows.Forms.CheckBox();
			this.reportTypeGroupBox = new System.Windows.Forms.GroupBox();
			this.usersAndPrintersRadioButton = new System.Windows.Forms.RadioButton();
			this.printersRadioButton = new System.Windows.Forms.RadioButton();
			this.usersRadioButton = new System.Windows.Forms.RadioButton();
			this.wizardGroupBox.SuspendLayout();
			this.groupBox_ReportType.SuspendLayout();
			this.reportTypeGroupBox.SuspendLayout();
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
			this.backButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.backButton, "backButton");
			this.backButton.Name = "backButton";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// wizardGroupBox
			// 
			this.wizardGroupBox.Controls.Add(this.groupBox_ReportType);
			this.wizardGroupBox.Controls.Add(this.reportTypeGroupBox);
			resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
			this.wizardGroupBox.Name = "wizardGroupBox";
			this.wizardGroupBox.TabStop = false;
			// 
			// groupBox_ReportType
			// 
			this.groupBox_ReportType.Controls.Add(this.checkBox_Include_MediaCost);
			this.groupBox_ReportType.Controls.Add(this.reportByGroupsCheckBox);
			resources.ApplyResources(this.groupBox_ReportType, "groupBox_ReportType");
			this.groupBox_ReportType.Name = "groupBox_ReportType";
			this.groupBox_ReportType.TabStop = false;
			this.groupBox_ReportType.Enter += new System.EventHandler(this.groupBox_ReportType_Enter);
			// 
			// checkBox_Include_MediaCost
			// 
			this.checkBox_Include_MediaCost.Checked = true;
			this.checkBox_Include_MediaCost.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.checkBox_Include_MediaCost, "checkBox_Include_MediaCost");
			this.checkBox_Include_MediaCost.Name = "checkBox_Include_MediaCost";
			// 
			// reportByGroupsCheckBox
			// 
			resources.ApplyResources(this.reportByGroupsCheckBox, "reportByGroupsCheckBox");
			this.reportByGroupsCheckBox.Name = "reportByGroupsCheckBox";
			this.reportByGroupsCheckBox.CheckedChanged += new System.EventHandler(this.reportByGroupsCheckBox_CheckedChanged);
			// 
			// reportTypeGroupBox
			// 
			this.reportTypeGroupBox.Controls.Add(this.usersAndPrintersRadioButton);
			this.reportTypeGroupBox.Controls.Add(this.printersRadioButton);
			this.reportTypeGroupBox.Controls.Add(this.usersRadioButton);
			resources.ApplyResources(this.reportTypeGroupBox, "reportTypeGroupBox");
			this.reportTypeGroupBox.Name = "reportTypeGroupBox";
			this.reportTypeGroupBox.TabStop = false;
			// 
			// usersAndPrintersRadioButton
			// 
			resources.ApplyResources(this.usersAndPrintersRadioButton, "usersAndPrintersRadioButton");
			this.usersAndPrintersRadioButton.Name = "usersAndPrintersRadioButton";
			this.usersAndPrintersRadioButton.CheckedChanged += new System.EventHandler(this.usersAndPrintersRadioButton_CheckedChanged);
			// 
			// printersRadioButton
			// 
			resources.ApplyResources(this.printersRadioButton, "printersRadioButton");
			this.printersRadioButton.Name = "printersRadioButton";
			this.printersRadioButton.CheckedChanged += new System.EventHandler(this.PrintersRadioButton_CheckedChanged);
			// 
			// usersRadioButton
			// 
			resources.ApplyResources(this.usersRadioButton, "usersRadioButton");
			this.usersRadioButton.Name = "usersRadioButton";
			this.usersRadioButton.CheckedChanged += new System.EventHandler(this.usersRadioButton_CheckedChanged);
			// 
			// ReportsTypeForm
			// 
			this.AcceptButton = this.nextButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.backButton;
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
			this.Name = "ReportsTypeForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportsTypeForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.groupBox_ReportType.ResumeLayout(false);
			this.reportTypeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region Event Handlers

		private void ReportsTypeForm_Load(object sender, System.EventArgs e)
		{
			// Any exception from styling is swallowed so the wizard page still loads.
			try
			{
				CUATClientController objController = CUATClientController.GetInstance();
				if (objController != null)
				{
					objController.SetFormsToXPStyle(this.Controls);
				}
			}
			catch
			{
			}
			// Records this page as the current wizard form in a static field of the main form.
			CUATMainForm.currReportWizardForm = this;
			if (CReportsController.reportData != null)
			{
				// Setting a radio button fires its CheckedChanged handler, which writes the
				// matching type code back. An unknown code falls back to both users and printers,
				// so reportData ends up with 3.
				switch (CReportsController.reportData.m_reportType)
				{
					case 1: 
						usersRadioButton.Checked = true;
						break;
					case 2:
						printersRadioButton.Checked = true;
						break;
					case 3:
						usersAndPrintersRadioButton.Checked = true;
						break;
					default:
						usersAndPrintersRadioButton.Checked = true;
						break;
				}
				// Assigning the checkbox fires reportByGroupsCheckBox_CheckedChanged only if the
				// value changes, and that handler nulls lists.
				reportByGroupsCheckBox.Checked = CReportsController.reportData.m_bIsGroupWise;
				if (CReportsController.reportData.m_bIsMedia == true)
					this.checkBox_Include_MediaCost.Checked = true;
				else
					this.checkBox_Include_MediaCost.Checked = false;
			}
			// A TCO report allows only the printers type. That type is checked, replacing any
			// saved type, and the other two are disabled.
			if (CReportsController.bIsTCOReport == true)
			{
				this.usersRadioButton.Enabled = false;
				this.printersRadioButton.Enabled = true;
				this.printersRadioButton.Checked = true;
				this.usersAndPrintersRadioButton.Enabled = false;
			}
			else
			{
				this.usersRadioButton.Enabled = true;
				this.printersRadioButton.Enabled = true;
				this.usersAndPrintersRadioButton.Enabled = true;
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.CReportsController.CleanUp();
			this.Close();
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			if (CReportsController.reportData != null)
			{
				if(this.checkBox_Include_MediaCost.Checked == true)
				{
					CReportsController.includemediacost=true;
					CReportsController.reportData.m_bIsMedia = true;
				}
				else
				{
					CReportsController.includemediacost=false;
					CReportsController.reportData.m_bIsMedia = false;
				}
					
				// Group-wise reports keep only groups. Otherwise groups are dropped and the type
				// decides the rest: type 1 also drops printers, type 2 drops users, and type 3
				// keeps both. For example, type 2 without grouping keeps only printers.
				if (CReportsController.reportData.m_bIsGroupWise)
				{
					CReportsController.reportData.printers = null;
					CReportsController.reportData.m_users = null;
				}
				else
				{
					CReportsController.reportData.groups = null;
				}
				
				switch (CReportsController.reportData.m_reportType)
				{
					case 1:
						CReportsController.reportTypeText = usersRadioButton.Text;
					CReportsController.reportData.printers = null;
						break;
					case 2:
						CReportsController.reportTypeText = printersRadioButton.Text;
					CReportsController.reportData.m_users = null;
						break;
					case 3:
						CReportsController.reportTypeText = usersAndPrintersRadioButton.Text;
						break;
					default:
						break;
				}
			}
			// Type 1 goes to the controller's Show1AfterNextStep; all other types go to
			// ShowNextStep.
			if (CReportsController.reportData.m_reportType == 1)
				this.CReportsController.Show1AfterNextStep();
			else
				this.CReportsController.ShowNextStep();
		}

		/// <summary>
		/// backButton is also the form's CancelButton, so Escape goes back a step as well.
		/// </summary>
		private void backButton_Click(object sender, System.EventArgs e)
		{
			this.CReportsController.ShowPreviousStep();
		}

		/// <summary>
		/// CheckedChanged also fires on the button that loses the check; only the newly checked
		/// button writes its code.
		/// </summary>
		private void usersRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton checkedRadioButton = (RadioButton)sender;

			if (checkedRadioButton.Checked == true)
			{
				CReportsController.reportData.m_reportType = 1;
			}
		}

		private void PrintersRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton checkedRadioButton = (RadioButton)sender;

			if (checkedRadioButton.Checked == true)
			{
				CReportsController.reportData.m_reportType = 2;
			}
		}

		private void usersAndPrintersRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton checkedRadioButton = (RadioButton)sender;

			if(checkedRadioButton.Checked == true)
			{
				CReportsController.reportData.m_reportType = 3;
			}
		}

		/// <summary>
		/// Applies the same list clearing as Next right away, so toggling grouping discards lists
		/// chosen earlier.
		/// </summary>
		private void reportByGroupsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			CReportsController.reportData.m_bIsGroupWise = reportByGroupsCheckBox.Checked;
			if (CReportsController.reportData.m_bIsGroupWise)
			{
				CReportsController.reportData.printers = null;
				CReportsController.reportData.m_users = null;
			}
			else
			{
				CReportsController.reportData.groups = null;
			}
		}

		#endregion

		/// <summary>
		/// Empty handler; entering the options group has no effect.
		/// </summary>
		private void groupBox_ReportType_Enter(object sender, System.EventArgs e)
		{
		
		}
	}
}
