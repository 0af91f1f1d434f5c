using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Page of the Delete Report Schedule wizard: lists the report schedules and deletes the
	/// chosen one after the user confirms.
	/// </summary>
	public class ReportScheduleDeleteForm : WinFormView
	{
		private System.Windows.Forms.Label titleLabel;
		private RTLGroupBox wizardGroupBox;
		private System.Windows.Forms.Label scheduleLabel;
		private System.Windows.Forms.ListBox scheduleListBox;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportScheduleDeleteForm()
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
		private CReportScheduleController CReportScheduleController
		{
			get
			{
				return (CReportScheduleController)Controller;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportScheduleDeleteForm));
			this.titleLabel = new System.Windows.Forms.Label();
			this.wizardGroupBox = new RTLGroupBox();
			this.scheduleLabel = new System.Windows.Forms.Label();
			this.scheduleListBox = new System.Windows.Forms.ListBox();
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
			this.wizardGroupBox.Controls.Add(this.scheduleListBox);
			this.wizardGroupBox.Controls.Add(this.scheduleLabel);
			resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
			this.wizardGroupBox.Name = "wizardGroupBox";
			this.wizardGroupBox.TabStop = false;
			// 
			// scheduleLabel
			// 
			resources.ApplyResources(this.scheduleLabel, "scheduleLabel");
			this.scheduleLabel.Name = "scheduleLabel";
			// 
			// scheduleListBox
			// 
			resources.ApplyResources(this.scheduleListBox, "scheduleListBox");
			this.scheduleListBox.Name = "scheduleListBox";
			this.scheduleListBox.SelectedIndexChanged += new System.EventHandler(this.scheduleListBox_SelectedIndexChanged);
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
			// ReportScheduleDeleteForm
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
			this.Name = "ReportScheduleDeleteForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportScheduleDeleteForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ReportScheduleDeleteForm_Load(object sender, System.EventArgs e)
		{
			// Styling failures are ignored so the page still opens.
			try { CUATClientController.GetInstance().SetFormsToXPStyle( this.Controls ); } catch { }

			CUATMainForm.currReportWizardForm = this;

			RefreshScheduleList();
		}

		/// <summary>
		/// Fills the list from GetAllScheduledReportNames. A lost connection ends the wizard;
		/// another error is shown and leaves the list empty.
		/// </summary>
		private void RefreshScheduleList()
		{
			scheduleListBox.Items.Clear();
			deleteButton.Enabled = false;

			enErrorCodes retval = this.CReportScheduleController.GetAllScheduledReportNames();
			if (retval == enErrorCodes.SERVER_NOT_AVAILABLE)
			{
				CUATClientController.DisplayError( (int)retval );
				this.CReportScheduleController.CleanUp();
				this.Close();
				return;
			}
			else if (retval != enErrorCodes.NONE)
			{
				CUATClientController.DisplayError( (int)retval );
				return;
			}

			if (CReportScheduleController.scheduledReportNames != null)
			{
				foreach (string scheduleName in CReportScheduleController.scheduledReportNames)
					scheduleListBox.Items.Add(scheduleName);
			}
		}

		private void scheduleListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			deleteButton.Enabled = (scheduleListBox.SelectedItem != null);
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			this.CReportScheduleController.ShowPreviousStep();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.CReportScheduleController.CleanUp();
			this.Close();
		}

		/// <summary>
		/// Asks CONFIRM_DELETE, then deletes the schedule. Success or a lost connection ends the
		/// wizard; another error is shown and the page stays.
		/// </summary>
		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			if (scheduleListBox.SelectedItem == null)
				return;
			string scheduleName = scheduleListBox.SelectedItem.ToString();

			DialogResult dlgResult;
			if (CUATMainForm.currentUserCulture.LCID == 1037)
				dlgResult = MessageBox.Show(CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE") + scheduleName, CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE_TITLE"), MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
			else
				dlgResult = MessageBox.Show(CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE") + scheduleName, CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE_TITLE"), MessageBoxButtons.OKCancel);
			if (dlgResult != DialogResult.OK)
				return;

			enErrorCodes retval = this.CReportScheduleController.DeleteScheduledReport(scheduleName);
			if (retval != enErrorCodes.NONE)
			{
				CUATClientController.DisplayError( (int)retval );
				if (retval != enErrorCodes.SERVER_NOT_AVAILABLE)
					return;
			}

			this.CReportScheduleController.CleanUp();
			this.Close();
		}
	}
}
