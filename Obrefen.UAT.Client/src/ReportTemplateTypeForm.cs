/*
 * Lets the user pick one of three report types and set the TCO check box, keeping both choices in
 * the template data held by the wizard controller. On load it copies the stored report type and
 * m_isTCO from CTemplateController.reportTemplateData into the radio buttons and check box. Each
 * radio change swaps which of three picture boxes is visible. Next and Back both write the choices
 * back through SaveSettings before asking the controller to move, and Cancel asks the controller
 * to clean up, then closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;
using System.Resources;


namespace Obrefen.UAT.Client
{
    /// <summary>
    /// Wizard step for choosing the report template type.
    /// </summary>
    public class ReportTemplateTypeForm : WinFormView
    {
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.RadioButton dataRadioButton;
        private System.Windows.Forms.RadioButton chartRadioButton;
        private System.Windows.Forms.RadioButton dataChartRadioButton;
        private System.Windows.Forms.GroupBox reportTypePictureGroupBox;
        private RTLGroupBox reportTypeRadioButtonsGroupBox;
        private RTLGroupBox wizardGroupBox;
        private System.Windows.Forms.PictureBox reportTypePictureBox1;
        private System.Windows.Forms.PictureBox reportTypePictureBox2;
        private System.Windows.Forms.PictureBox reportTypePictureBox3;
        private GroupBox groupBox1;
        private CheckBox checkBox_TCO;
        private System.Windows.Forms.Label reportTypeRadioButtonsGroupBoxLabel;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public ReportTemplateTypeForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

            // For the Hebrew locale the form and both RTLGroupBox containers are switched to
            // right-to-left layout with Mirrored set, and the title is centred.
            if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;
                titleLabel.TextAlign = ContentAlignment.MiddleCenter;
                wizardGroupBox.RightToLeft = RightToLeft.Yes;
                wizardGroupBox.Mirrored = true;

                reportTypeRadioButtonsGroupBox.RightToLeft = RightToLeft.Yes;
                reportTypeRadioButtonsGroupBox.Mirrored = true;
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
        /// Casts the base view's Controller on every access, so a controller of any other type
        /// throws InvalidCastException here.
        /// </summary>
        private CTemplateController CTemplateController
		{
			get
			{
				return (CTemplateController)this.Controller;
			}
		}

        #region Windows Form Designer generated code

		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportTemplateTypeForm));
            this.titleLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.wizardGroupBox = new Obrefen.UAT.Client.RTLGroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox_TCO = new System.Windows.Forms.CheckBox();
            this.reportTypePictureGroupBox = new System.Windows.Forms.GroupBox();
            this.reportTypePictureBox1 = new System.Windows.Forms.PictureBox();
            this.reportTypePictureBox2 = new System.Windows.Forms.PictureBox();
            this.reportTypePictureBox3 = new System.Windows.Forms.PictureBox();
            this.reportTypeRadioButtonsGroupBox = new Obrefen.UAT.Client.RTLGroupBox();
            this.reportTypeRadioButtonsGroupBoxLabel = new System.Windows.Forms.Label();
            this.dataChartRadioButton = new System.Windows.Forms.RadioButton();
            this.chartRadioButton = new System.Windows.Forms.RadioButton();
            this.dataRadioButton = new System.Windows.Forms.RadioButton();
            this.wizardGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.reportTypePictureGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reportTypePictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTypePictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTypePictureBox3)).BeginInit();
            this.reportTypeRadioButtonsGroupBox.SuspendLayout();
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
            this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // nextButton
            // 
            resources.ApplyResources(this.nextButton, "nextButton");
            this.nextButton.Name = "nextButton";
            this.nextButton.Click += new System.EventHandler(this.OnNextButtonClick);
            // 
            // backButton
            // 
            resources.ApplyResources(this.backButton, "backButton");
            this.backButton.Name = "backButton";
            this.backButton.Click += new System.EventHandler(this.OnBackButtonClick);
            // 
            // wizardGroupBox
            // 
            this.wizardGroupBox.Controls.Add(this.groupBox1);
            this.wizardGroupBox.Controls.Add(this.reportTypePictureGroupBox);
            this.wizardGroupBox.Controls.Add(this.reportTypeRadioButtonsGroupBox);
            resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
            this.wizardGroupBox.Name = "wizardGroupBox";
            this.wizardGroupBox.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBox_TCO);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBox_TCO
            // 
            resources.ApplyResources(this.checkBox_TCO, "checkBox_TCO");
            this.checkBox_TCO.Name = "checkBox_TCO";
            // 
            // reportTypePictureGroupBox
            // 
            this.reportTypePictureGroupBox.Controls.Add(this.reportTypePictureBox1);
            this.reportTypePictureGroupBox.Controls.Add(this.reportTypePictureBox2);
            this.reportTypePictureGroupBox.Controls.Add(this.reportTypePictureBox3);
            resources.ApplyResources(this.reportTypePictureGroupBox, "reportTypePictureGroupBox");
            this.reportTypePictureGroupBox.Name = "reportTypePictureGroupBox";
            this.reportTypePictureGroupBox.TabStop = false;
            // 
            // reportTypePictureBox1
            // 
            resources.ApplyResources(this.reportTypePictureBox1, "reportTypePictureBox1");
            this.reportTypePictureBox1.Name = "reportTypePictureBox1";
            this.reportTypePictureBox1.TabStop = false;
            // 
            // reportTypePictureBox2
            // 
            resources.ApplyResources(this.reportTypePictureBox2, "reportTypePictureBox2");
            this.reportTypePictureBox2.Name = "reportTypePictureBox2";
            this.reportTypePictureBox2.TabStop = false;
            // 
            // reportTypePictureBox3
            // 
            resources.ApplyResources(this.reportTypePictureBox3, "reportTypePictureBox3");
            this.reportTypePictureBox3.Name = "reportTypePictureBox3";
            this.reportTypePictureBox3.TabStop = false;
            // 
            // reportTypeRadioButtonsGroupBox
            // 
            this.reportTypeRadioButtonsGroupBox.Controls.Add(this.reportTypeRadioButtonsGroupBoxLabel);
            this.reportTypeRadioButtonsGroupBox.Controls.Add(this.dataChartRadioButton);
            this.reportTypeRadioButtonsGroupBox.Controls.Add(this.chartRadioButton);
            this.reportTypeRadioButtonsGroupBox.Controls.Add(this.dataRadioButton);
            resources.ApplyResources(this.reportTypeRadioButtonsGroupBox, "reportTypeRadioButtonsGroupBox");
            this.reportTypeRadioButtonsGroupBox.Name = "reportTypeRadioButtonsGroupBox";
            this.reportTypeRadioButtonsGroupBox.TabStop = false;
            // 
            // reportTypeRadioButtonsGroupBoxLabel
            // 
            resources.ApplyResources(this.reportTypeRadioButtonsGroupBoxLabel, "reportTypeRadioButtonsGroupBoxLabel");
            this.reportTypeRadioButtonsGroupBoxLabel.Name = "reportTypeRadioButtonsGroupBoxLabel";
            // 
            // dataChartRadioButton
            // 
            resources.ApplyResources(this.dataChartRadioButton, "dataChartRadioButton");
            this.dataChartRadioButton.Name = "dataChartRadioButton";
            this.dataChartRadioButton.CheckedChanged += new System.EventHandler(this.OnRadionButtonDataChartChecked);
            // 
            // chartRadioButton
            // 
            resources.ApplyResources(this.chartRadioButton, "chartRadioButton");
            this.chartRadioButton.Name = "chartRadioButton";
            this.chartRadioButton.CheckedChanged += new System.EventHandler(this.OnRadionButtonChartChecked);
            // 
            // dataRadioButton
            // 
            resources.ApplyResources(this.dataRadioButton, "dataRadioButton");
            this.dataRadioButton.Name = "dataRadioButton";
            this.dataRadioButton.CheckedChanged += new System.EventHandler(this.OnRadionButtonDataChecked);
            // 
            // ReportTemplateTypeForm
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
            this.Name = "ReportTemplateTypeForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ReportTemplateTypeForm_Load);
            this.wizardGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.reportTypePictureGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.reportTypePictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTypePictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTypePictureBox3)).EndInit();
            this.reportTypeRadioButtonsGroupBox.ResumeLayout(false);
            this.reportTypeRadioButtonsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion

        #endregion

        //Handlers
        private void ReportTemplateTypeForm_Load(object sender, System.EventArgs e)
		{
            // XP styling is best effort: any exception is swallowed so the form still loads.
            try
            {
                CUATClientController controller = CUATClientController.GetInstance();
                if (controller != null)
                {
                    controller.SetFormsToXPStyle(this.Controls);
                }
            }
            catch
            {
            }

            // Publishes this form through the main form's static field as the current report
            // wizard form.
            CUATMainForm.currReportWizardForm = this;

            // Any stored type other than data or chart, including eDataChartReport, selects the
            // combined radio button. Setting Checked raises CheckedChanged, which already
            // refreshes the pictures, but no event fires if that button was already checked, so
            // the pictures are also refreshed explicitly below.
            enReportType currType = CTemplateController.reportTemplateData.m_reportType;
            if (currType == enReportType.eDataReport)
                this.dataRadioButton.Checked = true;
            else if (currType == enReportType.eChartReport)
                this.chartRadioButton.Checked = true;
            else
                this.dataChartRadioButton.Checked = true;
            LoadImageInPictureBox();
            // m_isTCO is an integer. Only 1 ticks the box, and any other value clears it.
            if (CTemplateController.reportTemplateData.m_isTCO == 1)
            {
                checkBox_TCO.Checked = true;
            }
            else
            {
                checkBox_TCO.Checked = false;
            }

		}

		private void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			// The controller cleans up before the form closes.
			this.CTemplateController.CleanUp();
			this.Close();
		}

        private void OnNextButtonClick(object sender, System.EventArgs e)
        {
            // Choices are saved first so the step shown next reads the updated template data.
            SaveSettings();

            // A chart-only report moves on through Show1AfterNextStep instead of ShowNextStep.
            if(chartRadioButton.Checked)
                this.CTemplateController.Show1AfterNextStep();            
            else
                this.CTemplateController.ShowNextStep();
        }

		private void OnBackButtonClick(object sender, System.EventArgs e)
		{
            // Back saves too, so the choices are kept when the user returns to this step.
            SaveSettings();
            this.CTemplateController.ShowPreviousStep();
		}

        /// <summary>
        /// Radio handlers fire on both checking and unchecking. A repeat refresh does no harm
        /// because LoadImageInPictureBox reads only the current state.
        /// </summary>
        private void OnRadionButtonDataChecked(object sender, System.EventArgs e)
        {
            LoadImageInPictureBox();
        }

        private void OnRadionButtonChartChecked(object sender, System.EventArgs e)
        {
            LoadImageInPictureBox();
        }

        private void OnRadionButtonDataChartChecked(object sender, System.EventArgs e)
        {
            LoadImageInPictureBox();
        }
        //privates

        //Save settings
        private void SaveSettings()
        {
            // With no template data nothing is saved. If neither data nor chart is checked, the
            // type falls back to eDataChartReport, and m_isTCO becomes 1 or 0 from the check box.
            if (CTemplateController.reportTemplateData != null)
            {
                if (this.dataRadioButton.Checked)
                    CTemplateController.reportTemplateData.m_reportType = enReportType.eDataReport;
                else if (this.chartRadioButton.Checked)
                    CTemplateController.reportTemplateData.m_reportType = enReportType.eChartReport;
                else
                    CTemplateController.reportTemplateData.m_reportType = enReportType.eDataChartReport;
                if (this.checkBox_TCO.Checked)
                {
                    CTemplateController.reportTemplateData.m_isTCO = 1;
                }
                else
                {
                    CTemplateController.reportTemplateData.m_isTCO = 0;
                }
            }            
        }

        //Image loading
        private void LoadImageInPictureBox()
        {
            // Shows the one picture box that matches the checked radio and hides the other two. If
            // no radio is checked, visibility is left as it was. Any exception is reported as
            // error 53 through DisplayError.
            try
            {
                if (this.dataRadioButton.Checked)
                {
                    this.reportTypePictureBox1.Show();
                    this.reportTypePictureBox2.Hide();
                    this.reportTypePictureBox3.Hide();
                }
                else if (this.chartRadioButton.Checked)
                {
                    this.reportTypePictureBox1.Hide();
                    this.reportTypePictureBox2.Show();
                    this.reportTypePictureBox3.Hide();
                }
                else if (this.dataChartRadioButton.Checked)
                {
                    this.reportTypePictureBox1.Hide();
                    this.reportTypePictureBox2.Hide();
                    this.reportTypePictureBox3.Show();
                }
            }
            catch
            {
                CUATClientController.DisplayError(53);
            }
        }
    }
}
