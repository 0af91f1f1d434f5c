/*
 * Lets the user pick a scheduled report by name and stores that name on the report schedule held
 * by CReportScheduleController. On load it asks the controller for all scheduled report names and
 * fills the combo box. It preselects the saved name when the list holds it, and otherwise the
 * first name. Choosing an entry writes the name to the schedule and asks the controller to fetch
 * that scheduled report. Next and Back write the current text through SaveSettings before moving
 * the wizard, while Cancel or a connection failure cleans up the controller and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using System.Resources;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// The Wizard Form
	/// </summary>
	public class ReportScheduleEditForm : WinFormView
	{
        #region Controll and attributes declarations
        private System.Windows.Forms.Label titleLabel;
        private RTLGroupBox wizardGroupBox;
        private System.Windows.Forms.Button cancelButton;       
        private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.Label reportsLabel;
        private System.Windows.Forms.ComboBox reportsComboBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        #endregion

        #region Constructions and deconstucts
        public ReportScheduleEditForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // For a Hebrew user culture the form and its group box are mirrored right to left, and
            // the title is centered.
            if (CUATMainForm.currentUserCulture.LCID == UIConstants.HEBREW_LCID)
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;

                wizardGroupBox.RightToLeft = RightToLeft.Yes;
                wizardGroupBox.Mirrored = true;
                titleLabel.TextAlign = ContentAlignment.MiddleCenter;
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
        #endregion

        #region Properties
        /// <summary>
        /// Typed view of the base Controller; the cast throws InvalidCastException if the form is
        /// bound to any other controller type.
        /// </summary>
        private CReportScheduleController CReportScheduleController
        {
            get
            {
                return (CReportScheduleController)Controller;
            }
        }
        #endregion

        #region Methods
        #region Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportScheduleEditForm));
            this.titleLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.wizardGroupBox = new RTLGroupBox();
            this.reportsComboBox = new System.Windows.Forms.ComboBox();
            this.reportsLabel = new System.Windows.Forms.Label();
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
            this.wizardGroupBox.Controls.Add(this.reportsComboBox);
            this.wizardGroupBox.Controls.Add(this.reportsLabel);
            resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
            this.wizardGroupBox.Name = "wizardGroupBox";
            this.wizardGroupBox.TabStop = false;
            // 
            // reportsComboBox
            // 
            resources.ApplyResources(this.reportsComboBox, "reportsComboBox");
            this.reportsComboBox.Name = "reportsComboBox";
            this.reportsComboBox.SelectedIndexChanged += new System.EventHandler(this.reportsComboBox_SelectedIndexChanged);
            // 
            // reportsLabel
            // 
            resources.ApplyResources(this.reportsLabel, "reportsLabel");
            this.reportsLabel.Name = "reportsLabel";
            // 
            // ReportScheduleEditForm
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
            this.Name = "ReportScheduleEditForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ReportScheduleEditForm_Load);
            this.wizardGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// The controller is cleaned up before the form closes, so no partial schedule is left
        /// behind.
        /// </summary>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            CReportScheduleController.CleanUp();
            Close();
        }

        /// <summary>
        /// SaveSettings returns true on every path, so the wizard always advances after the name is
        /// stored.
        /// </summary>
        private void nextButton_Click(object sender, System.EventArgs e)
        {
            if (SaveSettings())
            {
                CReportScheduleController.ShowNextStep();
            }
        }

        /// <summary>
        /// The name is stored before going back as well, so returning to this step shows the last
        /// choice.
        /// </summary>
        private void backButton_Click(object sender, System.EventArgs e)
        {
            if (SaveSettings())
            {
                CReportScheduleController.ShowPreviousStep();
            }
        }

        /// <summary>
        /// Creates a ReportSchedule when none exists, so later steps always find one; empty combo
        /// text stores null rather than an empty string.
        /// </summary>
        private bool SaveSettings()
        {
            if (CReportScheduleController.reportSchedule==null)
            {
                CReportScheduleController.reportSchedule = new ReportSchedule();
            }
                if (CReportScheduleController.reportSchedule != null)
				{
                    if (reportsComboBox.Text != null && reportsComboBox.Text != "")
                    {
                        CReportScheduleController.reportSchedule.reportScheduleName = reportsComboBox.Text;
                        
                    }
                    else
                    {
                        CReportScheduleController.reportSchedule.reportScheduleName = null;
                    }
				}

                return true;
        }

        private void ReportScheduleEditForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                // XP styling is best effort: any exception here is swallowed and loading
                // continues.
                CUATClientController clientController = CUATClientController.GetInstance();
                if (clientController != null) 
                {
                    clientController.SetFormsToXPStyle(this.Controls);
                }
            }
            catch
            {}
    
            // Registers this form as the current report wizard form in a static field of the main
            // form.
            CUATMainForm.currReportWizardForm = this; 

            enErrorCodes errorCodes = CReportScheduleController.GetAllScheduledReportNames();

            // A connection failure shows the error, cleans up and closes, and returns before the
            // list is filled.
            if (errorCodes == enErrorCodes.UAT_REMOTINGCONNECTION_FAILED)
            {
                
                CUATClientController.DisplayError((int)errorCodes);
                CReportScheduleController.CleanUp();
                Close();
                return;
            }
            else if (errorCodes != enErrorCodes.UAT_SUCCESS)
            {
                
                // Other errors are reported; a missing database also cleans up and closes the
                // form.
                CUATClientController.DisplayError((int)errorCodes);
                if (errorCodes == enErrorCodes.UAT_DATABASE_DOESNOT_EXIST)
                {
                    CReportScheduleController.CleanUp();
                    Close();
                }
            }

            // The combo box is filled only when the controller returned at least one name.
            if (CReportScheduleController.scheduledReportNames != null && CReportScheduleController.scheduledReportNames.Length > 0)
            {
                reportsComboBox.Items.AddRange(CReportScheduleController.scheduledReportNames);
            
                //the schedule report is edited
                if (CReportScheduleController.reportSchedule.reportScheduleName == null
                    || CReportScheduleController.reportSchedule.reportScheduleName == "")
                {
                    // With no saved name the first entry is shown, e.g. names {A, B} and a null
                    // name give A.
                    reportsComboBox.Text = reportsComboBox.Items[0].ToString(); 
                }
                else
                {
                    // FindString does a case-insensitive prefix match and returns -1 when no entry
                    // matches; a saved name with no match falls back to the first entry.
                    if (reportsComboBox.FindString(CReportScheduleController.reportSchedule.reportScheduleName) == -1)
                    {
                        reportsComboBox.Text = reportsComboBox.Items[0].ToString(); ;  
                    }
                    else
                    {
                        reportsComboBox.Text = CReportScheduleController.reportSchedule.reportScheduleName; 
                    }
                }
            }
        }

        /// <summary>
        /// Only a non-empty selection is written to the schedule and triggers a fetch of that
        /// scheduled report.
        /// </summary>
        private void reportsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (reportsComboBox.Text != null && reportsComboBox.Text != "")
            {
                CReportScheduleController.reportSchedule.reportScheduleName = reportsComboBox.Text;
                //fetch the corresponding Scheduled reportsssss 
                enErrorCodes errCode = CReportScheduleController.GetScheduledReport();
                // A connection failure closes the wizard; other errors are only shown and the form
                // stays open.
                if (errCode == enErrorCodes.UAT_REMOTINGCONNECTION_FAILED)
                {
                    CUATClientController.DisplayError((int)errCode);
                    CReportScheduleController.CleanUp();
                    Close();
                    return;
                }
                else if (errCode != enErrorCodes.UAT_SUCCESS)
                {
                    CUATClientController.DisplayError((int)errCode);
                }
            }
        }
        #endregion


    }
}
