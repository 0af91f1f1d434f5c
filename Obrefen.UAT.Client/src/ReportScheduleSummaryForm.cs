/*
 * Final page of the Create and Edit Report Schedule wizards: it reads the schedule held by the
 * report schedule controller, fills the value labels and hides the rows of outputs that are not
 * set. Finish saves through the same controller. Cancel, and a Finish that succeeds or loses the
 * server, call CleanUp before Close. Back returns to the options page or the previous page,
 * depending on which outputs were chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Last page of the Create and Edit Report Schedule wizards: shows the schedule and saves it
	/// on Finish.
	/// </summary>
	public class ReportScheduleSummaryForm : WinFormView
	{
		private System.Windows.Forms.Label titleLabel;
		private RTLGroupBox wizardGroupBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button finishButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Label scheduleHeaderLabel;
		private System.Windows.Forms.Label scheduleValueLabel;
		private System.Windows.Forms.Label reportHeaderLabel;
		private System.Windows.Forms.Label reportValueLabel;
		private System.Windows.Forms.Label saveHeaderLabel;
		private System.Windows.Forms.Label saveValueLabel;
		private System.Windows.Forms.Label mailHeaderLabel;
		private System.Windows.Forms.Label mailValueLabel;
		private System.Windows.Forms.Label printHeaderLabel;
		private System.Windows.Forms.Label printValueLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportScheduleSummaryForm()
		{
			InitializeComponent();

			// Hebrew users get a mirrored form and group box and a centred title.
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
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
		/// <summary>
		/// The cast throws InvalidCastException if the page is hosted by any other controller type.
		/// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportScheduleSummaryForm));
			this.titleLabel = new System.Windows.Forms.Label();
			this.wizardGroupBox = new RTLGroupBox();
			this.scheduleHeaderLabel = new System.Windows.Forms.Label();
			this.scheduleValueLabel = new System.Windows.Forms.Label();
			this.reportHeaderLabel = new System.Windows.Forms.Label();
			this.reportValueLabel = new System.Windows.Forms.Label();
			this.saveHeaderLabel = new System.Windows.Forms.Label();
			this.saveValueLabel = new System.Windows.Forms.Label();
			this.mailHeaderLabel = new System.Windows.Forms.Label();
			this.mailValueLabel = new System.Windows.Forms.Label();
			this.printHeaderLabel = new System.Windows.Forms.Label();
			this.printValueLabel = new System.Windows.Forms.Label();
			this.backButton = new System.Windows.Forms.Button();
			this.finishButton = new System.Windows.Forms.Button();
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
			this.wizardGroupBox.Controls.Add(this.scheduleHeaderLabel);
			this.wizardGroupBox.Controls.Add(this.scheduleValueLabel);
			this.wizardGroupBox.Controls.Add(this.reportHeaderLabel);
			this.wizardGroupBox.Controls.Add(this.reportValueLabel);
			this.wizardGroupBox.Controls.Add(this.saveHeaderLabel);
			this.wizardGroupBox.Controls.Add(this.saveValueLabel);
			this.wizardGroupBox.Controls.Add(this.mailHeaderLabel);
			this.wizardGroupBox.Controls.Add(this.mailValueLabel);
			this.wizardGroupBox.Controls.Add(this.printHeaderLabel);
			this.wizardGroupBox.Controls.Add(this.printValueLabel);
			resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
			this.wizardGroupBox.Name = "wizardGroupBox";
			this.wizardGroupBox.TabStop = false;
			// 
			// scheduleHeaderLabel
			// 
			resources.ApplyResources(this.scheduleHeaderLabel, "scheduleHeaderLabel");
			this.scheduleHeaderLabel.Name = "scheduleHeaderLabel";
			// 
			// scheduleValueLabel
			// 
			resources.ApplyResources(this.scheduleValueLabel, "scheduleValueLabel");
			this.scheduleValueLabel.Name = "scheduleValueLabel";
			// 
			// reportHeaderLabel
			// 
			resources.ApplyResources(this.reportHeaderLabel, "reportHeaderLabel");
			this.reportHeaderLabel.Name = "reportHeaderLabel";
			// 
			// reportValueLabel
			// 
			resources.ApplyResources(this.reportValueLabel, "reportValueLabel");
			this.reportValueLabel.Name = "reportValueLabel";
			// 
			// saveHeaderLabel
			// 
			resources.ApplyResources(this.saveHeaderLabel, "saveHeaderLabel");
			this.saveHeaderLabel.Name = "saveHeaderLabel";
			// 
			// saveValueLabel
			// 
			resources.ApplyResources(this.saveValueLabel, "saveValueLabel");
			this.saveValueLabel.Name = "saveValueLabel";
			// 
			// mailHeaderLabel
			// 
			resources.ApplyResources(this.mailHeaderLabel, "mailHeaderLabel");
			this.mailHeaderLabel.Name = "mailHeaderLabel";
			// 
			// mailValueLabel
			// 
			resources.ApplyResources(this.mailValueLabel, "mailValueLabel");
			this.mailValueLabel.Name = "mailValueLabel";
			// 
			// printHeaderLabel
			// 
			resources.ApplyResources(this.printHeaderLabel, "printHeaderLabel");
			this.printHeaderLabel.Name = "printHeaderLabel";
			// 
			// printValueLabel
			// 
			resources.ApplyResources(this.printValueLabel, "printValueLabel");
			this.printValueLabel.Name = "printValueLabel";
			// 
			// backButton
			// 
			resources.ApplyResources(this.backButton, "backButton");
			this.backButton.Name = "backButton";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// finishButton
			// 
			resources.ApplyResources(this.finishButton, "finishButton");
			this.finishButton.Name = "finishButton";
			this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// ReportScheduleSummaryForm
			// 
			this.AcceptButton = this.finishButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.cancelButton;
			this.ControlBox = false;
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.finishButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.wizardGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportScheduleSummaryForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportScheduleSummaryForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shows the schedule name (which the options page made from the report and the period),
		/// the report, and the save, mail and print rows of the outputs chosen; the rows of the
		/// others are hidden.
		/// </summary>
		private void ReportScheduleSummaryForm_Load(object sender, System.EventArgs e)
		{
			// XP styling only changes how the page looks, so any exception from it is swallowed
			// and loading goes on.
			try { CUATClientController.GetInstance().SetFormsToXPStyle( this.Controls ); } catch { }

			// Registers this page as the main form's current wizard page.
			CUATMainForm.currReportWizardForm = this;

			ReportSchedule reportSchedule = CReportScheduleController.reportSchedule;
			// With no schedule, the labels keep their designer texts and every row keeps its
			// designed visibility.
			if (reportSchedule == null)
				return;

			scheduleValueLabel.Text = reportSchedule.reportScheduleName;
			reportValueLabel.Text = reportSchedule.reportName;

			// The save row shows only for a non-empty file name, so both null and "" hide it.
			bool isSaved = (reportSchedule.fileName != null && reportSchedule.fileName != "");
			saveHeaderLabel.Visible = isSaved;
			saveValueLabel.Visible = isSaved;
			saveValueLabel.Text = reportSchedule.fileName;

			// To and Cc addresses in one "; "-separated list.
			string mailTo = "";
			// Example: To {"a","b"} and Cc {"c"} give "a; b; c". To null and Cc {"c"} give "c",
			// because the separator is only added after a non-empty To part.
			if (reportSchedule.toAddresses != null)
				mailTo = String.Join("; ", reportSchedule.toAddresses);
			if (reportSchedule.ccAddresses != null && reportSchedule.ccAddresses.Length > 0)
				mailTo += (mailTo != "" ? "; " : "") + String.Join("; ", reportSchedule.ccAddresses);
			// The mail row is hidden when both lists are null or empty.
			mailHeaderLabel.Visible = (mailTo != "");
			mailValueLabel.Visible = (mailTo != "");
			mailValueLabel.Text = mailTo;

			bool isPrinted = (reportSchedule.printer != null && reportSchedule.printer != "");
			printHeaderLabel.Visible = isPrinted;
			printValueLabel.Visible = isPrinted;
			// The value label shows the fixed string-table message, not the printer name.
			printValueLabel.Text = CUATMainForm.stringTableRes.GetString("REPORT_SCHEDULE_PRINT_MESSAGE");
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// CleanUp runs before Close so the controller session ends together with the page.
			this.CReportScheduleController.CleanUp();
			this.Close();
		}

		/// <summary>
		/// Saves the schedule. Success or a lost connection ends the wizard; another error is shown
		/// and the page stays.
		/// </summary>
		private void finishButton_Click(object sender, System.EventArgs e)
		{
			enErrorCodes retval = this.CReportScheduleController.SaveScheduledReport();
			if (retval != enErrorCodes.NONE)
			{
				CUATClientController.DisplayError( (int)retval );
				// SERVER_NOT_AVAILABLE falls through to CleanUp and Close, so the wizard ends
				// after the error is shown. Any other error keeps the page open for a retry.
				if (retval != enErrorCodes.SERVER_NOT_AVAILABLE)
					return;
			}

			this.CReportScheduleController.CleanUp();
			this.Close();
		}

		/// <summary>
		/// A print-only schedule skipped the save and mail page (ReportScheduleOptionsForm's
		/// "next1"), so it goes back to the options page.
		/// </summary>
		private void backButton_Click(object sender, System.EventArgs e)
		{
			// Only print chosen, with save and mail off, means the save-and-mail page was skipped,
			// so Back jumps two steps.
			if (CReportScheduleController.isPrintSelected &&
				!CReportScheduleController.isSaveSelected &&
				!CReportScheduleController.isMailSelected)
			{
				this.CReportScheduleController.Show1BeforePreviousStep();
			}
			else
			{
				this.CReportScheduleController.ShowPreviousStep();
			}
		}
	}
}
