/*
 * Builds the last page of the report-template wizard from the shared
 * CTemplateController.reportTemplateData and saves the template when Finish is pressed. On Load,
 * ShowCommonSettings sets the title and the report-type picture. Then, by m_reportType,
 * ShowDataSettings, ShowChartSettings or ShowBothSettings fills the column and axis labels and
 * shows or hides their controls. Cancel, and Finish after a successful SaveSettings, both call
 * CleanUp before Close. Back hands control to the controller's step navigation instead. Display
 * text comes from the static CUATMainForm.stringTableRes, and the form registers itself in
 * CUATMainForm.currReportWizardForm while it is loaded.
 */
using System;
using System.Collections;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
    /// <summary>
    /// This class is the summary page of the report template wizard. 
    /// It summarizes all of the selected settings and waits for the user to click on the 'Finish' button.
    /// </summary>
    public class ReportTemplateSummaryForm : Microsoft.ApplicationBlocks.UIProcess.WinFormView
    {
        /// <summary>
        /// Its DialogResult is Cancel, so closing through this button also sets the dialog result
        /// besides running OnCancelButtonClick.
        /// </summary>
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button finishButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label reportTypeLabel;
        private System.Windows.Forms.Label chartTypeLabel;
        private System.Windows.Forms.Label xAxisHeaderLabel;
        private System.Windows.Forms.Label xAxisLabel;
        private System.Windows.Forms.Label yAxisHeaderLabel;
        private System.Windows.Forms.Label yAxisLabel;
        private System.Windows.Forms.Label showColumnHeaderLabel;
        private System.Windows.Forms.Label hideColumnHeaderLabel;
        private System.Windows.Forms.Label sortColumnHeaderLabel;
        private System.Windows.Forms.Label showColumnLabel;
        private System.Windows.Forms.Label hideColumnLabel;
        private System.Windows.Forms.Label sortColumnLabel;
        /// <summary>
        /// The constructor sets RightToLeft and Mirrored on this group box separately from the form
        /// itself.
        /// </summary>
        private RTLGroupBox wizardGroupBox;
        /// <summary>
        /// One picture per report type; ShowCommonSettings leaves exactly one of the three visible.
        /// </summary>
        private System.Windows.Forms.PictureBox	reportTypePictureBox1;
        private System.Windows.Forms.PictureBox	reportTypePictureBox2;
        private System.Windows.Forms.PictureBox	reportTypePictureBox3;
        /// <summary>
        /// Chart-type pictures; ShowSummaryChartPicture shows one of them and ShowDataSettings
        /// hides all nine.
        /// </summary>
        private System.Windows.Forms.PictureBox chartTypePictureBox1;
        private System.Windows.Forms.PictureBox chartTypePictureBox2;
        private System.Windows.Forms.PictureBox chartTypePictureBox3;
        private System.Windows.Forms.PictureBox chartTypePictureBox4;
        private System.Windows.Forms.PictureBox chartTypePictureBox5;
        private System.Windows.Forms.PictureBox chartTypePictureBox6;
        private System.Windows.Forms.PictureBox chartTypePictureBox7;
        private System.Windows.Forms.PictureBox chartTypePictureBox8;
        private System.Windows.Forms.PictureBox chartTypePictureBox9;
        private System.Windows.Forms.Label distributionDataHeaderLabel;
        /// <summary>
        /// Released in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The constructor. Initiates the component.
        /// </summary>
        public ReportTemplateSummaryForm()
        {
            // 
            // Required by the Win Form Designer
            // 
            InitializeComponent();
            

            
			// Runs after InitializeComponent because the controls it changes exist only after that
			// call; LCID 1037 is Hebrew, and only for that culture is the layout switched to
			// right-to-left.
			if(CUATMainForm.currentUserCulture.LCID == CConstantTable.HEBREW_LCID_SORT_1037)
            {
                this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.RightToLeftLayout = true;
                // Under right-to-left layout the title is centered rather than left at its
                // designer alignment.
                titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            	// The group box needs its own right-to-left settings; Mirrored is a property of
            	// RTLGroupBox, not of the standard GroupBox.
            	wizardGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            	wizardGroupBox.Mirrored = true;
            }
        }
        
        /// <summary>
        /// Clean up any resources being user
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, never from the
            // finalizer path.
            if(disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }		
            }
            // The base class is always disposed, whether or not disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Private property that returns the controller as a CTemplateController object.
        /// </summary>
        private CTemplateController CTemplateController
        {
            get
            {
                // Every handler reaches the wizard data through this cast, so the view's
                // Controller must be a CTemplateController or the cast throws
                // InvalidCastException.
                return (CTemplateController)Controller;
            }
        }
		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportTemplateSummaryForm));
            this.titleLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.finishButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.wizardGroupBox = new RTLGroupBox();
            this.distributionDataHeaderLabel = new System.Windows.Forms.Label();
            this.xAxisLabel = new System.Windows.Forms.Label();
            this.xAxisHeaderLabel = new System.Windows.Forms.Label();
            this.sortColumnLabel = new System.Windows.Forms.Label();
            this.sortColumnHeaderLabel = new System.Windows.Forms.Label();
            this.hideColumnLabel = new System.Windows.Forms.Label();
            this.hideColumnHeaderLabel = new System.Windows.Forms.Label();
            this.showColumnLabel = new System.Windows.Forms.Label();
            this.showColumnHeaderLabel = new System.Windows.Forms.Label();
            this.chartTypePictureBox1 = new System.Windows.Forms.PictureBox();
            this.chartTypeLabel = new System.Windows.Forms.Label();
            this.reportTypePictureBox1 = new System.Windows.Forms.PictureBox();
            this.reportTypeLabel = new System.Windows.Forms.Label();
            this.yAxisHeaderLabel = new System.Windows.Forms.Label();
            this.yAxisLabel = new System.Windows.Forms.Label();
            this.reportTypePictureBox2 = new System.Windows.Forms.PictureBox();
            this.reportTypePictureBox3 = new System.Windows.Forms.PictureBox();
            this.chartTypePictureBox2 = new System.Windows.Forms.PictureBox();
            this.chartTypePictureBox3 = new System.Windows.Forms.PictureBox();
            this.chartTypePictureBox4 = new System.Windows.Forms.PictureBox();
            this.chartTypePictureBox5 = new System.Windows.Forms.PictureBox();
            this.chartTypePictureBox6 = new System.Windows.Forms.PictureBox();
            this.chartTypePictureBox7 = new System.Windows.Forms.PictureBox();
            this.chartTypePictureBox8 = new System.Windows.Forms.PictureBox();
            this.chartTypePictureBox9 = new System.Windows.Forms.PictureBox();
            this.wizardGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTypePictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTypePictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTypePictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox9)).BeginInit();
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
            // finishButton
            // 
            resources.ApplyResources(this.finishButton, "finishButton");
            this.finishButton.Name = "finishButton";
            this.finishButton.Click += new System.EventHandler(this.OnFinishButtonClick);
            // 
            // backButton
            // 
            resources.ApplyResources(this.backButton, "backButton");
            this.backButton.Name = "backButton";
            this.backButton.Click += new System.EventHandler(this.OnBackButtonClick);
            // 
            // wizardGroupBox
            // 
            this.wizardGroupBox.Controls.Add(this.distributionDataHeaderLabel);
            this.wizardGroupBox.Controls.Add(this.xAxisLabel);
            this.wizardGroupBox.Controls.Add(this.xAxisHeaderLabel);
            this.wizardGroupBox.Controls.Add(this.sortColumnLabel);
            this.wizardGroupBox.Controls.Add(this.sortColumnHeaderLabel);
            this.wizardGroupBox.Controls.Add(this.hideColumnLabel);
            this.wizardGroupBox.Controls.Add(this.hideColumnHeaderLabel);
            this.wizardGroupBox.Controls.Add(this.showColumnLabel);
            this.wizardGroupBox.Controls.Add(this.showColumnHeaderLabel);
            this.wizardGroupBox.Controls.Add(this.chartTypePictureBox1);
            this.wizardGroupBox.Controls.Add(this.chartTypeLabel);
            this.wizardGroupBox.Controls.Add(this.reportTypePictureBox1);
            this.wizardGroupBox.Controls.Add(this.reportTypeLabel);
            this.wizardGroupBox.Controls.Add(this.yAxisHeaderLabel);
            this.wizardGroupBox.Controls.Add(this.yAxisLabel);
            this.wizardGroupBox.Controls.Add(this.reportTypePictureBox2);
            this.wizardGroupBox.Controls.Add(this.reportTypePictureBox3);
            this.wizardGroupBox.Controls.Add(this.chartTypePictureBox2);
            this.wizardGroupBox.Controls.Add(this.chartTypePictureBox3);
            this.wizardGroupBox.Controls.Add(this.chartTypePictureBox4);
            this.wizardGroupBox.Controls.Add(this.chartTypePictureBox5);
            this.wizardGroupBox.Controls.Add(this.chartTypePictureBox6);
            this.wizardGroupBox.Controls.Add(this.chartTypePictureBox7);
            this.wizardGroupBox.Controls.Add(this.chartTypePictureBox8);
            this.wizardGroupBox.Controls.Add(this.chartTypePictureBox9);
            resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
            this.wizardGroupBox.Name = "wizardGroupBox";
            this.wizardGroupBox.TabStop = false;
            // 
            // distributionDataHeaderLabel
            // 
            resources.ApplyResources(this.distributionDataHeaderLabel, "distributionDataHeaderLabel");
            this.distributionDataHeaderLabel.Name = "distributionDataHeaderLabel";
            // 
            // xAxisLabel
            // 
            this.xAxisLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.xAxisLabel, "xAxisLabel");
            this.xAxisLabel.Name = "xAxisLabel";
            // 
            // xAxisHeaderLabel
            // 
            resources.ApplyResources(this.xAxisHeaderLabel, "xAxisHeaderLabel");
            this.xAxisHeaderLabel.Name = "xAxisHeaderLabel";
            // 
            // sortColumnLabel
            // 
            this.sortColumnLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.sortColumnLabel, "sortColumnLabel");
            this.sortColumnLabel.Name = "sortColumnLabel";
            // 
            // sortColumnHeaderLabel
            // 
            resources.ApplyResources(this.sortColumnHeaderLabel, "sortColumnHeaderLabel");
            this.sortColumnHeaderLabel.Name = "sortColumnHeaderLabel";
            // 
            // hideColumnLabel
            // 
            this.hideColumnLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.hideColumnLabel, "hideColumnLabel");
            this.hideColumnLabel.Name = "hideColumnLabel";
            // 
            // hideColumnHeaderLabel
            // 
            resources.ApplyResources(this.hideColumnHeaderLabel, "hideColumnHeaderLabel");
            this.hideColumnHeaderLabel.Name = "hideColumnHeaderLabel";
            // 
            // showColumnLabel
            // 
            this.showColumnLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.showColumnLabel, "showColumnLabel");
            this.showColumnLabel.Name = "showColumnLabel";
            // 
            // showColumnHeaderLabel
            // 
            resources.ApplyResources(this.showColumnHeaderLabel, "showColumnHeaderLabel");
            this.showColumnHeaderLabel.Name = "showColumnHeaderLabel";
            // 
            // chartTypePictureBox1
            // 
            resources.ApplyResources(this.chartTypePictureBox1, "chartTypePictureBox1");
            this.chartTypePictureBox1.Name = "chartTypePictureBox1";
            this.chartTypePictureBox1.TabStop = false;
            // 
            // chartTypeLabel
            // 
            resources.ApplyResources(this.chartTypeLabel, "chartTypeLabel");
            this.chartTypeLabel.Name = "chartTypeLabel";
            // 
            // reportTypePictureBox1
            // 
            resources.ApplyResources(this.reportTypePictureBox1, "reportTypePictureBox1");
            this.reportTypePictureBox1.Name = "reportTypePictureBox1";
            this.reportTypePictureBox1.TabStop = false;
            // 
            // reportTypeLabel
            // 
            resources.ApplyResources(this.reportTypeLabel, "reportTypeLabel");
            this.reportTypeLabel.Name = "reportTypeLabel";
            // 
            // yAxisHeaderLabel
            // 
            resources.ApplyResources(this.yAxisHeaderLabel, "yAxisHeaderLabel");
            this.yAxisHeaderLabel.Name = "yAxisHeaderLabel";
            // 
            // yAxisLabel
            // 
            this.yAxisLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.yAxisLabel, "yAxisLabel");
            this.yAxisLabel.Name = "yAxisLabel";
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
            // chartTypePictureBox2
            // 
            resources.ApplyResources(this.chartTypePictureBox2, "chartTypePictureBox2");
            this.chartTypePictureBox2.Name = "chartTypePictureBox2";
            this.chartTypePictureBox2.TabStop = false;
            // 
            // chartTypePictureBox3
            // 
            resources.ApplyResources(this.chartTypePictureBox3, "chartTypePictureBox3");
            this.chartTypePictureBox3.Name = "chartTypePictureBox3";
            this.chartTypePictureBox3.TabStop = false;
            // 
            // chartTypePictureBox4
            // 
            resources.ApplyResources(this.chartTypePictureBox4, "chartTypePictureBox4");
            this.chartTypePictureBox4.Name = "chartTypePictureBox4";
            this.chartTypePictureBox4.TabStop = false;
            // 
            // chartTypePictureBox5
            // 
            resources.ApplyResources(this.chartTypePictureBox5, "chartTypePictureBox5");
            this.chartTypePictureBox5.Name = "chartTypePictureBox5";
            this.chartTypePictureBox5.TabStop = false;
            // 
            // chartTypePictureBox6
            // 
            resources.ApplyResources(this.chartTypePictureBox6, "chartTypePictureBox6");
            this.chartTypePictureBox6.Name = "chartTypePictureBox6";
            this.chartTypePictureBox6.TabStop = false;
            // 
            // chartTypePictureBox7
            // 
            resources.ApplyResources(this.chartTypePictureBox7, "chartTypePictureBox7");
            this.chartTypePictureBox7.Name = "chartTypePictureBox7";
            this.chartTypePictureBox7.TabStop = false;
            // 
            // chartTypePictureBox8
            // 
            resources.ApplyResources(this.chartTypePictureBox8, "chartTypePictureBox8");
            this.chartTypePictureBox8.Name = "chartTypePictureBox8";
            this.chartTypePictureBox8.TabStop = false;
            // 
            // chartTypePictureBox9
            // 
            resources.ApplyResources(this.chartTypePictureBox9, "chartTypePictureBox9");
            this.chartTypePictureBox9.Name = "chartTypePictureBox9";
            this.chartTypePictureBox9.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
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
            this.Name = "ReportTemplateSummaryForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ReportTemplateSummaryForm_Load);
            this.wizardGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTypePictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTypePictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTypePictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypePictureBox9)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// This event handler is called when the form is loaded.
        /// </summary>
        /// <param name="sender">Source object of the event.</param>
        /// <param name="e">Arguments.</param>
        private void ReportTemplateSummaryForm_Load(object sender, System.EventArgs e)
        {
            // Any exception while applying the XP style is swallowed, so a styling failure never
            // stops the page from loading.
            try
            {
                CUATClientController clientController = CUATClientController.GetInstance();
                if (clientController != null)
                {
                    clientController.SetFormsToXPStyle(Controls);
                }
            }
            catch
            {
                //do nothing
            }

            // Registers this page as the current wizard form in a static field on the main form.
            CUATMainForm.currReportWizardForm = this;
            // With no template data nothing is filled, and the labels keep their designer text.
            if (CTemplateController.reportTemplateData != null)
            {
                ShowCommonSettings();
                // An unrecognized report type never reaches the default case here:
                // ShowCommonSettings has already rewritten it to RT_both, so it is shown through
                // ShowBothSettings.
                switch (CTemplateController.reportTemplateData.m_reportType)
                {
                    case enReportType.RT_tableOnly:
                        this.ShowDataSettings(true);
                        break;
                    case enReportType.RT_chartOnly:
                        this.ShowChartSettings(true);
                        break;
                    case enReportType.RT_both:
                        this.ShowBothSettings();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// This event handler is called when the user has clicked on the 'Cancel' button.
        /// </summary>
        /// <param name="sender">Source object of the event.</param>
        /// <param name="e">Arguments.</param>
        private void OnCancelButtonClick(object sender, System.EventArgs e)
        {
            // The controller's wizard state is cleaned up before the form closes, the same order
            // used by Finish.
            CTemplateController.CleanUp();
            this.Close();
        }

        /// <summary>
        /// This event handler is called when the user has clicked on the 'Finish' button.
        /// </summary>
        /// <param name="sender">Source object of the event.</param>
        /// <param name="e">Arguments.</param>
        private void OnFinishButtonClick(object sender, System.EventArgs e)
        {
            // On failure SaveSettings may already have cleaned up and closed the form (duplicate
            // name), so returning here avoids a second CleanUp and Close.
            if (!SaveSettings())
            {
                //an error has occurred, do not continue: stay in page
                return;
            }

            //Do the cleanup
            CTemplateController.CleanUp();

            this.Close();
        }

        /// <summary>
        /// This event handler is called when the user has clicked on the 'Back' button.
        /// </summary>
        /// <param name="sender">Source object of the event.</param>
        /// <param name="e">Arguments.</param>
        private void OnBackButtonClick(object sender, System.EventArgs e)
        {
            // Table-only templates go back through Show1BeforePreviousStep; every other type uses
            // ShowPreviousStep.
            if (CTemplateController.reportTemplateData.m_reportType == enReportType.RT_tableOnly) //Data Report
            {
                CTemplateController.Show1BeforePreviousStep(); //Show the filter columns page
            }
            else
            {
                CTemplateController.ShowPreviousStep();
            }
        }

        /// <summary>
        /// This method saves the selected settings of the template after user clicks the 'Finish' button.
        /// </summary>
        /// <returns>True if the settings are successfully saved, false in all other cases.</returns>
        private bool SaveSettings()
        {
            // Without template data the save reports failure with no message, and Finish leaves
            // the page open.
            if (CTemplateController.reportTemplateData != null) //should never be null, but play safe
            {
                // This initial value is always overwritten by the result of SaveReportTemplate
                // below.
                enErrorCodes errorCode = enErrorCodes.CON_SUCCESS; //set "overall" error code to success
                // The view is kept only when it equals one of the two category strings; any other
                // value is cleared to an empty string before saving.
                if (CTemplateController.reportTemplateData.m_view != "Printer Default Views" /*printer-default views category */ &&
                    CTemplateController.reportTemplateData.m_view != "User Default Views" /* user default views category */)
                {
                    CTemplateController.reportTemplateData.m_view = "";
                }

                errorCode = CTemplateController.SaveReportTemplate();
                // A duplicate name is shown to the user, then the wizard is cleaned up and closed
                // here, yet false is still returned to the caller.
                if (errorCode == enErrorCodes.ERR_REPORT_TEMPLATE_NAME_ALREADY_EXISTS)
                {
                    CUATClientController.DisplayError((int)errorCode);
                    //a template with the same name has already been created by another user in the meantime:
                    //inform the user and close the wizard

                    //Do the cleanup
                    CTemplateController.CleanUp();

                    this.Close();	
                    return false;
                }
                // Any other error code is shown and the page stays open, so the user can try
                // Finish again or go Back.
                if (errorCode != enErrorCodes.CON_SUCCESS)
                {
                    CUATClientController.DisplayError((int)errorCode);
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

 
        /// <summary>
        /// This method shows or hides the data settings according to the method's parameter value.
        /// </summary>
        /// <param name="flag">If true shows the data settings, otherwise hides them.</param>
        private void ShowDataSettings(bool flag)
        {
            // ShowBothSettings passes false because it has already set visibility itself; false
            // only skips the Show/Hide calls, and the label texts are still rebuilt.
            if (flag == true)
            {
                //hide all chart related labels and pictures
                chartTypeLabel.Hide();
                chartTypePictureBox1.Hide();
                chartTypePictureBox2.Hide();
                chartTypePictureBox3.Hide();
                chartTypePictureBox4.Hide();
                chartTypePictureBox5.Hide();
                chartTypePictureBox6.Hide();
                chartTypePictureBox7.Hide();
                chartTypePictureBox8.Hide();
                chartTypePictureBox9.Hide();
                xAxisHeaderLabel.Hide();
                xAxisLabel.Hide();
                yAxisHeaderLabel.Hide();
                distributionDataHeaderLabel.Hide();
                yAxisLabel.Hide();

                //only show the data
                showColumnHeaderLabel.Show();
                showColumnLabel.Show();
                hideColumnHeaderLabel.Show();
                hideColumnLabel.Show();
                sortColumnHeaderLabel.Show();
                sortColumnLabel.Show();
            }
            // Texts are cleared and rebuilt on every call, and each name is followed by ", ". For
            // example, shown columns A and C with hidden B give "A, C, " and "B, ".
            showColumnLabel.Text = "";
            hideColumnLabel.Text = "";
            sortColumnLabel.Text = "";
            if (CTemplateController.reportTemplateData.m_columns != null)
            {
                SortedList sortedList = new SortedList();
                foreach(CColumn column in CTemplateController.reportTemplateData.m_columns)
                {
                    // A column with a null name, or with a name that has no non-empty string-table
                    // entry, is left out of all three lists, including the sort list.
                    if (column.m_name != null)
                    {
                        string cmTableName = CUATMainForm.stringTableRes.GetString(column.m_name);
                        if ((cmTableName != null) && (cmTableName != ""))
                        {
                            // Only m_show equal to 1 counts as shown; 0 or any other value puts
                            // the column in the hidden list.
                            if (column.m_show == 1)
                            {
                                showColumnLabel.Text += cmTableName + ", ";
                            }
                            else
                            {
                                hideColumnLabel.Text += cmTableName + ", ";
                            }
                            // Only positive priorities are sorted. SortedList.Add throws
                            // ArgumentException if two columns share the same priority.
                            if (column.m_sortPriority > 0)
                            {
                                sortedList.Add(column.m_sortPriority, cmTableName);
                            }
                        }
                    }
                }

                // Values come out in ascending key order: priorities 3 for "Name" and 1 for "Date"
                // produce "Date, Name, ".
                foreach (string columnName in sortedList.GetValueList())
                {
                    sortColumnLabel.Text += columnName + ", ";
                }
            }
        }

        /// <summary>
        /// This method shows or hides the chart settings according to the method's parameter value.
        /// </summary>
        /// <param name="flag">If true shows the chart settings, otherwise hides them.</param>
        private void ShowChartSettings(bool flag)
        {
            // As in ShowDataSettings, false skips only the visibility changes for the data labels;
            // the axis controls below are set either way.
            if (flag == true)
			{
				chartTypeLabel.Show();

				//hide all data related labels and pictures
				showColumnHeaderLabel.Hide();
				showColumnLabel.Hide();
				hideColumnHeaderLabel.Hide();
				hideColumnLabel.Hide();
				sortColumnHeaderLabel.Hide();
				sortColumnLabel.Hide();
			}
            // xAxisLabel is shown for every chart type because for a pie chart it holds the
            // distribution column.
            xAxisLabel.Show();
            
            // A pie chart replaces the two axis headers with the distribution header and has no Y
            // label.
            if (CTemplateController.reportTemplateData.m_chartType == enChartType.PIE) //Pie Chart
            {
                distributionDataHeaderLabel.Show();
                xAxisHeaderLabel.Hide();
                yAxisHeaderLabel.Hide();
                yAxisLabel.Hide();
            }
            else
            {
                distributionDataHeaderLabel.Hide();

                xAxisHeaderLabel.Show();
                yAxisHeaderLabel.Show();
                yAxisLabel.Show();
            }
            // Shows the chart-type picture that matches m_chartType.
            ShowSummaryChartPicture();

            // Without axis data both axis labels keep their previous or designer text.
            if (CTemplateController.reportTemplateData.m_axis != null)
            {
                string cmTableName = "";
                if (CTemplateController.reportTemplateData.m_axis.m_Yaxis != null)
                {
                    if (CTemplateController.reportTemplateData.m_chartType == enChartType.PIE) //Pie Chart
                    {
                        // For a pie chart the first Y entry is what is displayed, under the
                        // distribution header; if it has no string-table text, xAxisLabel is left
                        // unchanged.
                        cmTableName = CUATMainForm.stringTableRes.GetString(CTemplateController.reportTemplateData.m_axis.m_Yaxis[0]);
                        if ((cmTableName != null) && (cmTableName != ""))
                        {
                            xAxisLabel.Text = cmTableName;
                        }
                    }
                    else
                    {
                        // Non-pie charts need an X column. Without one, neither axis label is
                        // updated even when Y columns exist.
                        if (CTemplateController.reportTemplateData.m_axis.m_Xaxis != null)
                        {
                            cmTableName = CUATMainForm.stringTableRes.GetString(CTemplateController.reportTemplateData.m_axis.m_Xaxis);
                            if ((cmTableName != null) && (cmTableName != ""))
                            {
                                xAxisLabel.Text = cmTableName;
                            }
                            yAxisLabel.Text = "";
                            // Y names are joined with "," and no space, and they are added even
                            // when the lookup returns null or empty. Y columns resolving to
                            // "Sales" and "Cost" give "Sales,Cost,".
                            foreach (string column in CTemplateController.reportTemplateData.m_axis.m_Yaxis)
                            {
                                cmTableName = CUATMainForm.stringTableRes.GetString(column);
                                yAxisLabel.Text += cmTableName + ",";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method shows both data and chart settings.
        /// </summary>
        private void ShowBothSettings()
		{
			// Everything is made visible first, and the two calls with false then only fill texts.
			chartTypeLabel.Show();
			xAxisHeaderLabel.Show();
			xAxisLabel.Show();
			yAxisHeaderLabel.Show();
			yAxisLabel.Show();
			showColumnHeaderLabel.Show();
			showColumnLabel.Show();
			hideColumnHeaderLabel.Show();
			hideColumnLabel.Show();
			sortColumnHeaderLabel.Show();
			sortColumnLabel.Show();

			// ShowChartSettings runs last, so for a pie chart it still hides the axis headers and
			// the Y label shown just above.
			ShowDataSettings(false);
			ShowChartSettings(false);
        }

        /// <summary>
        /// This method shows common settings.
        /// </summary>
        private void ShowCommonSettings()
        {
			// The resource is a format string that receives the template name as its first
			// argument; if it is missing or empty, the title keeps its designer text.
			string titleHeader = CUATMainForm.stringTableRes.GetString("REPORT_TEMPLATE_NAME_HEADER");
			if (titleHeader != null && titleHeader != "")
			{
				string title = string.Format(titleHeader, CTemplateController.reportTemplateName);
				if (title != null && title != "")
				{
					titleLabel.Text = title;
				}
			}
			// Exactly one of the three report-type pictures stays visible.
			switch(CTemplateController.reportTemplateData.m_reportType)
            {
                case enReportType.RT_tableOnly:
                    reportTypePictureBox1.Show();
                    reportTypePictureBox2.Hide();
                    reportTypePictureBox3.Hide();
                    break;
                case enReportType.RT_chartOnly:
                    reportTypePictureBox1.Hide();
                    reportTypePictureBox2.Show();
                    reportTypePictureBox3.Hide();
                    break;
                case enReportType.RT_both:
                    reportTypePictureBox1.Hide();
                    reportTypePictureBox2.Hide();
                    reportTypePictureBox3.Show();
                    break;
                default:
                    // An unrecognized type is written back as RT_both into the shared template
                    // data, and that changed value is what SaveSettings later saves. Picture 1 is
                    // still the one shown here.
                    CTemplateController.reportTemplateData.m_reportType = enReportType.RT_both;
                    reportTypePictureBox1.Show();
                    reportTypePictureBox2.Hide();
                    reportTypePictureBox3.Hide();
                    break;
            }
        }

        /// <summary>
        /// This method shows the appropriate picture file according the the chart the user has selected.
        /// </summary>
        private void ShowSummaryChartPicture()
        {
            // With no template data the chart pictures keep whatever visibility they already had.
            if (CTemplateController.reportTemplateData != null)
			{
				// Each recognized chart type shows one picture and hides the other eight; any
				// other value falls to the default, which shows picture 1, the same as
				// BARS_VERTICAL.
				switch(CTemplateController.reportTemplateData.m_chartType)
				{
					case enChartType.BARS_VERTICAL:
						chartTypePictureBox1.Show();
						chartTypePictureBox2.Hide();
						chartTypePictureBox3.Hide();
						chartTypePictureBox4.Hide();
						chartTypePictureBox5.Hide();
						chartTypePictureBox6.Hide();
                        chartTypePictureBox7.Hide();
                        chartTypePictureBox8.Hide();                           
						chartTypePictureBox9.Hide();
						break;
					case enChartType.BARS_HORIZONTAL:
						chartTypePictureBox1.Hide();
						chartTypePictureBox2.Hide();
						chartTypePictureBox3.Show();
						chartTypePictureBox4.Hide();
						chartTypePictureBox5.Hide();
						chartTypePictureBox6.Hide();
						chartTypePictureBox7.Hide();
						chartTypePictureBox8.Hide();
						chartTypePictureBox9.Hide();
						break;
					case enChartType.STACKED:
						chartTypePictureBox1.Hide();
						chartTypePictureBox2.Hide();
						chartTypePictureBox3.Hide();
						chartTypePictureBox4.Show();
						chartTypePictureBox5.Hide();
						chartTypePictureBox6.Hide();
						chartTypePictureBox7.Hide();
						chartTypePictureBox8.Hide();
						chartTypePictureBox9.Hide();
						break;
					case enChartType.PIE:
						chartTypePictureBox1.Hide();
						chartTypePictureBox2.Hide();
						chartTypePictureBox3.Hide();
						chartTypePictureBox4.Hide();
						chartTypePictureBox5.Show();
						chartTypePictureBox6.Hide();
						chartTypePictureBox7.Hide();
						chartTypePictureBox8.Hide();
						chartTypePictureBox9.Hide();
						break;
					case enChartType.BAR_LINE:
						chartTypePictureBox1.Hide();
						chartTypePictureBox2.Hide();
						chartTypePictureBox3.Hide();
						chartTypePictureBox4.Hide();
						chartTypePictureBox5.Hide();
						chartTypePictureBox6.Show();
						chartTypePictureBox7.Hide();
						chartTypePictureBox8.Hide();
						chartTypePictureBox9.Hide();
						break;
					case enChartType.AREA_HORIZONTAL:
                        chartTypePictureBox1.Hide();
                        chartTypePictureBox2.Hide();
                        chartTypePictureBox3.Hide();
                        chartTypePictureBox4.Hide();
                        chartTypePictureBox5.Hide();
                        chartTypePictureBox6.Hide();
                        chartTypePictureBox7.Hide();
                        chartTypePictureBox8.Show();  
                        chartTypePictureBox9.Hide();
						break;
					case enChartType.AREA_VERTICAL:
                        chartTypePictureBox1.Hide();
                        chartTypePictureBox2.Hide();
                        chartTypePictureBox3.Hide();
                        chartTypePictureBox4.Hide();
                        chartTypePictureBox5.Hide();
                        chartTypePictureBox6.Hide();
                        chartTypePictureBox7.Hide();
                        chartTypePictureBox8.Hide();
                        chartTypePictureBox9.Show();          
						break;
					default:
						chartTypePictureBox1.Show();
						chartTypePictureBox2.Hide();
						chartTypePictureBox3.Hide();
						chartTypePictureBox4.Hide();
						chartTypePictureBox5.Hide();
						chartTypePictureBox6.Hide();
						chartTypePictureBox7.Hide();
                        chartTypePictureBox8.Hide();
                        chartTypePictureBox9.Hide();
						break;
				}
			}
        }
    }
}
