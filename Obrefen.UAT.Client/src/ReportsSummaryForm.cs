/*
 * Final page of the report wizard: shows a read-only summary of CReportsController.reportData and
 * saves it on Finish. Load copies the name, template, type, printers and users into value labels,
 * and hides the printer and user rows when their lists are null. Finish calls SaveReport and then
 * cleans up the controller and closes. Back decides how far to step back from the TCO flag and the
 * report type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Summary description for ReportsSummaryForm.
	/// </summary>
    public class ReportsSummaryForm : WinFormView
    {
		private System.Windows.Forms.Label titleLabel;
		private RTLGroupBox wizardGroupBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button finishButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Label reportTemplateHeaderLabel;
		private System.Windows.Forms.Label reportTemplateValueLabel;
		private System.Windows.Forms.Label reportTypeHeaderLabel;
		private System.Windows.Forms.Label reportTypeValueLabel;
		private System.Windows.Forms.Label printersHeaderLabel;
		private System.Windows.Forms.Label printersValueLabel;
		private System.Windows.Forms.Label usersHeaderLabel;
		private System.Windows.Forms.Label usersValueLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public ReportsSummaryForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Under the Hebrew locale the form and group box are mirrored, and the title is
            // centred.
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
        /// Casts the view's Controller to the reports controller. If the form is attached to any
        /// other controller type, the cast throws InvalidCastException.
        /// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsSummaryForm));
			this.titleLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.finishButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.wizardGroupBox = new RTLGroupBox();
			this.usersValueLabel = new System.Windows.Forms.Label();
			this.usersHeaderLabel = new System.Windows.Forms.Label();
			this.printersValueLabel = new System.Windows.Forms.Label();
			this.printersHeaderLabel = new System.Windows.Forms.Label();
			this.reportTypeValueLabel = new System.Windows.Forms.Label();
			this.reportTypeHeaderLabel = new System.Windows.Forms.Label();
			this.reportTemplateValueLabel = new System.Windows.Forms.Label();
			this.reportTemplateHeaderLabel = new System.Windows.Forms.Label();
			this.wizardGroupBox.SuspendLayout();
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
			// finishButton
			// 
			resources.ApplyResources(this.finishButton, "finishButton");
			this.finishButton.Name = "finishButton";
			this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
			// 
			// backButton
			// 
			resources.ApplyResources(this.backButton, "backButton");
			this.backButton.Name = "backButton";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// wizardGroupBox
			// 
            this.wizardGroupBox.Controls.Add(this.usersValueLabel);
            this.wizardGroupBox.Controls.Add(this.usersHeaderLabel);
            this.wizardGroupBox.Controls.Add(this.printersValueLabel);
            this.wizardGroupBox.Controls.Add(this.printersHeaderLabel);
            this.wizardGroupBox.Controls.Add(this.reportTypeValueLabel);
            this.wizardGroupBox.Controls.Add(this.reportTypeHeaderLabel);
            this.wizardGroupBox.Controls.Add(this.reportTemplateValueLabel);
            this.wizardGroupBox.Controls.Add(this.reportTemplateHeaderLabel);
            resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
            this.wizardGroupBox.Name = "wizardGroupBox";
            this.wizardGroupBox.TabStop = false;
			// 
			// usersValueLabel
			// 
			this.usersValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.usersValueLabel, "usersValueLabel");
			this.usersValueLabel.Name = "usersValueLabel";
			// 
			// usersHeaderLabel
			// 
			resources.ApplyResources(this.usersHeaderLabel, "usersHeaderLabel");
			this.usersHeaderLabel.Name = "usersHeaderLabel";
			// 
			// printersValueLabel
			// 
			this.printersValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.printersValueLabel, "printersValueLabel");
			this.printersValueLabel.Name = "printersValueLabel";
			// 
			// printersHeaderLabel
			// 
			resources.ApplyResources(this.printersHeaderLabel, "printersHeaderLabel");
			this.printersHeaderLabel.Name = "printersHeaderLabel";
			// 
			// reportTypeValueLabel
			// 
			this.reportTypeValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.reportTypeValueLabel, "reportTypeValueLabel");
			this.reportTypeValueLabel.Name = "reportTypeValueLabel";
			// 
			// reportTypeHeaderLabel
			// 
			resources.ApplyResources(this.reportTypeHeaderLabel, "reportTypeHeaderLabel");
			this.reportTypeHeaderLabel.Name = "reportTypeHeaderLabel";
			// 
			// reportTemplateValueLabel
			// 
			this.reportTemplateValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.reportTemplateValueLabel, "reportTemplateValueLabel");
			this.reportTemplateValueLabel.Name = "reportTemplateValueLabel";
			// 
			// reportTemplateHeaderLabel
			// 
			resources.ApplyResources(this.reportTemplateHeaderLabel, "reportTemplateHeaderLabel");
			this.reportTemplateHeaderLabel.Name = "reportTemplateHeaderLabel";
			// 
			// ReportsSummaryForm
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
			this.Name = "ReportsSummaryForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportsSummaryForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Failures in XP styling are swallowed, and the form then registers itself as the current
		/// wizard form.
		/// </summary>
		private void ReportsSummaryForm_Load(object sender, System.EventArgs e)
		{
			try { CUATClientController.GetInstance().SetFormsToXPStyle( this.Controls ); } catch { }

			CUATMainForm.currReportWizardForm = this;

			// When reportData is null, no label is filled and the designer text stays.
			if (CReportsController.reportData != null)
			{
				if (CReportsController.reportData.m_name != null)
				{
					titleLabel.Text = CReportsController.reportData.m_name;
				}

				if (CReportsController.reportData.m_reportTemplate != null &&
					CReportsController.reportData.m_reportTemplate.m_name != null)
				{
					// The template name is used as a string table key. When the lookup yields null
					// or empty, the raw template name is shown instead.
					this.reportTemplateValueLabel.Text = CReportTemplateData.stringTableRes.GetString(CReportsController.reportData.m_reportTemplate.m_name);
					if(reportTemplateValueLabel.Text==null || reportTemplateValueLabel.Text == "")
						this.reportTemplateValueLabel.Text = CReportsController.reportData.m_reportTemplate.m_name;
				}

				if (CReportsController.reportTypeText != null)
				{
					this.reportTypeValueLabel.Text = CReportsController.reportTypeText;
				}
				
				// Each printer name is appended followed by ", ", so printers "P1" and "P2" give
				// "P1, P2, ". Null names are skipped, and an empty list shows the row with empty
				// text.
				this.printersValueLabel.Text = "";
				if (CReportsController.reportData.printers != null)
				{
					this.printersHeaderLabel.Show();
					this.printersValueLabel.Show();
					foreach (CReportPrinterData reportPrinter in CReportsController.reportData.printers)
					{
						if (reportPrinter.m_printerName != null)
						{
							this.printersValueLabel.Text += reportPrinter.m_printerName + ", ";
						}
					}
				}
				else
				{
					this.printersHeaderLabel.Hide();
					this.printersValueLabel.Hide();
				}

				// Users are joined the same way as printers, each followed by ", ". The row is
				// hidden only when the list itself is null.
				this.usersValueLabel.Text = "";
                if (CReportsController.reportData.m_users != null)
				{
					this.usersHeaderLabel.Show();
					this.usersValueLabel.Show();
                    foreach (string strUser in CReportsController.reportData.m_users)
					{
						this.usersValueLabel.Text += strUser + ", ";
					}
				}
				else
				{
					this.usersHeaderLabel.Hide();
					this.usersValueLabel.Hide();
				}
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.CReportsController.CleanUp();
			Close();
		}

		/// <summary>
		/// When reportData is null nothing is saved, but the wizard still cleans up and closes. A
		/// save error other than a lost connection is shown and the page stays open for retry or
		/// Cancel. A successful save falls through to cleanup and close.
		/// </summary>
		private void finishButton_Click(object sender, System.EventArgs e)
		{
			if (CReportsController.reportData != null)
			{
				enErrorCodes retval = enErrorCodes.UAT_OK;

				retval = this.CReportsController.SaveReport();
				if ( retval == enErrorCodes.UAT_NOT_CONNECTED_TO_SERVER )
				{
					CUATClientController.DisplayError( (int)retval );
					this.CReportsController.CleanUp();
					this.Close();
				}
				else if ( retval != enErrorCodes.UAT_OK )
				{
					CUATClientController.DisplayError( (int)retval );
					return;
				}
			}

			this.CReportsController.CleanUp();
			Close();
		}

		/// <summary>
		/// TCO reports go back one step. Other reports call Show2BeforePreviousStep when
		/// m_reportType is 2 and Show1BeforePreviousStep otherwise. Nothing happens when the report
		/// is not TCO and reportData is null.
		/// </summary>
		private void backButton_Click(object sender, System.EventArgs e)
		{
			if (CReportsController.bIsTCOReport)
				this.CReportsController.ShowPreviousStep();
			else if (CReportsController.reportData != null)
		    {
				if(CReportsController.reportData.m_reportType == 2)
					this.CReportsController.Show2BeforePreviousStep();
				else
					this.CReportsController.Show1BeforePreviousStep();
			}
		}
    }
}
