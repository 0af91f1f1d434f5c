using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Page of the Delete Report wizard: lists the saved reports and deletes the chosen one after
	/// the user confirms.
	/// </summary>
	public class ReportsDeleteForm : WinFormView
	{
		private System.Windows.Forms.Label titleLabel;
		private RTLGroupBox wizardGroupBox;
		private System.Windows.Forms.Label reportLabel;
		private System.Windows.Forms.ListBox reportListBox;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportsDeleteForm()
		{
			InitializeComponent();

			if (CUATMainForm.currentUserCulture.LCID == 1037)
			{
				RightToLeft = RightToLeft.Yes;
				RightToLeftLayout = true;
				wizardGroupBox.RightToLeft = RightToLeft.Yes;
				wizardGroupBox.Mirrored = true;

				titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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

		#region Accessor for the Controller
		private CReportsController CReportsController
		{
			get
			{
				return (CReportsController)Controller;
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsDeleteForm));
			this.titleLabel = new System.Windows.Forms.Label();
			this.wizardGroupBox = new RTLGroupBox();
			this.reportLabel = new System.Windows.Forms.Label();
			this.reportListBox = new System.Windows.Forms.ListBox();
			this.backButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.wizardGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// wizardGroupBox
			// 
			this.wizardGroupBox.Controls.Add(this.reportListBox);
			this.wizardGroupBox.Controls.Add(this.reportLabel);
			resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
			this.wizardGroupBox.Name = "wizardGroupBox";
			this.wizardGroupBox.TabStop = false;
			// 
			// reportLabel
			// 
			resources.ApplyResources(this.reportLabel, "reportLabel");
			this.reportLabel.Name = "reportLabel";
			// 
			// reportListBox
			// 
			resources.ApplyResources(this.reportListBox, "reportListBox");
			this.reportListBox.Name = "reportListBox";
			this.reportListBox.SelectedIndexChanged += new System.EventHandler(this.reportListBox_SelectedIndexChanged);
			// 
			// backButton
			// 
			resources.ApplyResources(this.backButton, "backButton");
			this.backButton.Name = "backButton";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// deleteButton
			// 
			resources.ApplyResources(this.deleteButton, "deleteButton");
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// ReportsDeleteForm
			// 
			this.AcceptButton = this.deleteButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.cancelButton;
			this.ControlBox = false;
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.wizardGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportsDeleteForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportsDeleteForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ReportsDeleteForm_Load(object sender, System.EventArgs e)
		{
			// Styling failures are ignored so the page still opens.
			try { CUATClientController.GetInstance().SetFormsToXPStyle( this.Controls ); } catch { }

			CUATMainForm.currReportWizardForm = this;

			RefreshReportList();
		}

		/// <summary>
		/// Fills the list from GetAllReportNames. A lost connection ends the wizard; another error
		/// is shown and leaves the list empty.
		/// </summary>
		private void RefreshReportList()
		{
			reportListBox.Items.Clear();
			deleteButton.Enabled = false;

			enErrorCodes retval = this.CReportsController.GetAllReportNames();
			if (retval == enErrorCodes.CONNECT_TO_REMOTE_FAILED)
			{
				CUATClientController.DisplayError( (int)retval );
				this.CReportsController.CleanUp();
				this.Close();
				return;
			}
			else if (retval != enErrorCodes.NONE)
			{
				CUATClientController.DisplayError( (int)retval );
				return;
			}

			if (CReportsController.reportNames != null)
			{
				foreach (string reportName in CReportsController.reportNames)
					reportListBox.Items.Add(reportName);
			}
		}

		private void reportListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			deleteButton.Enabled = (reportListBox.SelectedItem != null);
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			this.CReportsController.ShowPreviousStep();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.CReportsController.CleanUp();
			this.Close();
		}

		/// <summary>
		/// Asks CONFIRM_DELETE, then deletes the report. Success or a lost connection ends the
		/// wizard; another error (e.g. a report a schedule uses) is shown and the page stays.
		/// </summary>
		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			if (reportListBox.SelectedItem == null)
				return;
			string reportName = reportListBox.SelectedItem.ToString();

			DialogResult dlgResult;
			if (CUATMainForm.currentUserCulture.LCID == 1037)
				dlgResult = MessageBox.Show(CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE") + reportName, CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE_TITLE"), MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
			else
				dlgResult = MessageBox.Show(CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE") + reportName, CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE_TITLE"), MessageBoxButtons.OKCancel);
			if (dlgResult != DialogResult.OK)
				return;

			enErrorCodes retval = this.CReportsController.DeleteReport(reportName);
			if (retval != enErrorCodes.NONE)
			{
				CUATClientController.DisplayError( (int)retval );
				if (retval != enErrorCodes.CONNECT_TO_REMOTE_FAILED)
					return;
			}

			this.CReportsController.CleanUp();
			this.Close();
		}
	}
}
