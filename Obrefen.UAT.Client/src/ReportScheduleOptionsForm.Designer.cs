using System;
using Microsoft.Win32;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;

using Microsoft.ApplicationBlocks.UIProcess;

using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Options used to schedule reports.
	/// </summary>
	public class ReportScheduleOptionsForm : WinFormView
	{
		private Label	titleLabel;
        private RTLGroupBox wizardGroupBox;
		private Button	cancelButton;
		private Button	nextButton;
		private Button	backButton;
        private RTLGroupBox optionsGroupBox;
        private CheckBox saveCheckBox;
		private CheckBox	mailCheckBox;
		private CheckBox	printCheckBox;
        private RTLGroupBox schedulingGroupBox;
		private RadioButton weeklyRadioButton;
		private RadioButton fortnightlyRadioButton;
		private RadioButton monthlyRadioButton;
		private RadioButton	quarterlyRadioButton;
		private Label	onDayLabel;
		private ComboBox onDayComboBox;
		private ComboBox daysComboBox;
        private Label schedulingGroupBoxLabel;
		private System.ComponentModel.Container components = null;

		public ReportScheduleOptionsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;

                wizardGroupBox.RightToLeft = RightToLeft.Yes;
                wizardGroupBox.Mirrored = true;

                titleLabel.TextAlign = ContentAlignment.MiddleCenter;

                schedulingGroupBox.RightToLeft = RightToLeft.Yes;
                schedulingGroupBox.Mirrored = true;

                optionsGroupBox.RightToLeft = RightToLeft.Yes;
                optionsGroupBox.Mirrored = true;
            }
        }

        /// <summary>
        /// Override the dispose method so that we can do some clean up.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Get the wrapped Controller object.
		/// </summary>
		private CReportScheduleController CReportScheduleController
		{
			get { return (CReportScheduleController) base.Controller; }
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportScheduleOptionsForm));
			this.titleLabel           = new System.Windows.Forms.Label();
			this.cancelButton         = new System.Windows.Forms.Button();
			this.nextButton           = new System.Windows.Forms.Button();
			this.backButton           = new System.Windows.Forms.Button();
            this.wizardGroupBox           = new RTLGroupBox();
            this.schedulingGroupBox = new RTLGroupBox();
            this.schedulingGroupBoxLabel = new System.Windows.Forms.Label();
            this.daysComboBox            = new System.Windows.Forms.ComboBox();
			this.onDayComboBox           = new System.Windows.Forms.ComboBox();
			this.onDayLabel              = new System.Windows.Forms.Label();
			this.quarterlyRadioButton    = new System.Windows.Forms.RadioButton();
			this.monthlyRadioButton      = new System.Windows.Forms.RadioButton();
			this.fortnightlyRadioButton  = new System.Windows.Forms.RadioButton();
			this.weeklyRadioButton       = new System.Windows.Forms.RadioButton();
            this.optionsGroupBox = new RTLGroupBox();
			this.printCheckBox           = new System.Windows.Forms.CheckBox();
			this.mailCheckBox            = new System.Windows.Forms.CheckBox();
            this.saveCheckBox = new System.Windows.Forms.CheckBox();
            this.wizardGroupBox.SuspendLayout();
            this.schedulingGroupBox.SuspendLayout();
            this.optionsGroupBox.SuspendLayout();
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
            this.wizardGroupBox.Controls.Add(this.schedulingGroupBox);
            this.wizardGroupBox.Controls.Add(this.optionsGroupBox);
			resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
			this.wizardGroupBox.Name = "wizardGroupBox";
			this.wizardGroupBox.TabStop = false;

			// 
			// schedulingGroupBox
			// 
            this.schedulingGroupBox.Controls.Add(this.schedulingGroupBoxLabel);
            this.schedulingGroupBox.Controls.Add(this.daysComboBox);
            this.schedulingGroupBox.Controls.Add(this.onDayComboBox);
            this.schedulingGroupBox.Controls.Add(this.onDayLabel);
            this.schedulingGroupBox.Controls.Add(this.quarterlyRadioButton);
            this.schedulingGroupBox.Controls.Add(this.monthlyRadioButton);
            this.schedulingGroupBox.Controls.Add(this.fortnightlyRadioButton);
            this.schedulingGroupBox.Controls.Add(this.weeklyRadioButton);
            resources.ApplyResources(this.schedulingGroupBox, "schedulingGroupBox");
			this.schedulingGroupBox.Name = "schedulingGroupBox";
			this.schedulingGroupBox.TabStop = false;

            // 
			// schedulingGroupBoxLabel
			// 
			resources.ApplyResources(this.schedulingGroupBoxLabel, "schedulingGroupBoxLabel");
			this.schedulingGroupBoxLabel.Name = "schedulingGroupBoxLabel";

			//
			// daysComboBox
			// 
			resources.ApplyResources(this.daysComboBox, "daysComboBox");
			this.daysComboBox.Name = "daysComboBox";
			this.daysComboBox.SelectedIndexChanged += new System.EventHandler(this.daysComboBox_SelectedIndexChanged);

			//
			// onDayComboBox
			// 
			resources.ApplyResources(this.onDayComboBox, "onDayComboBox");
			this.onDayComboBox.Name = "onDayComboBox";
			this.onDayComboBox.SelectedIndexChanged += new System.EventHandler(this.onDayComboBox_SelectedIndexChanged);

			//
			// onDayLabel
			// 
			resources.ApplyResources(this.onDayLabel, "onDayLabel");
			this.onDayLabel.Name = "onDayLabel";
 
			// 
			// quarterlyRadioButton
			// 
			resources.ApplyResources(this.quarterlyRadioButton, "quarterlyRadioButton");
			this.quarterlyRadioButton.Name = "quarterlyRadioButton";
			this.quarterlyRadioButton.CheckedChanged += new System.EventHandler(this.quarterlyRadioButton_CheckedChanged);

			// 
			// monthlyRadioButton
			// 
			resources.ApplyResources(this.monthlyRadioButton, "monthlyRadioButton");
			this.monthlyRadioButton.Name = "monthlyRadioButton";
			this.monthlyRadioButton.CheckedChanged += new System.EventHandler(this.monthlyRadioButton_CheckedChanged);
			
            // 
			// fortnightlyRadioButton
			// 
			resources.ApplyResources(this.fortnightlyRadioButton, "fortnightlyRadioButton");
			this.fortnightlyRadioButton.Name = "fortnightlyRadioButton";
			this.fortnightlyRadioButton.CheckedChanged += new System.EventHandler(this.fortnightlyRadioButton_CheckedChanged);
			
			// 
			// weeklyRadioButton
			// 
			resources.ApplyResources(this.weeklyRadioButton, "weeklyRadioButton");
			this.weeklyRadioButton.Name = "weeklyRadioButton";
			this.weeklyRadioButton.CheckedChanged += new System.EventHandler(this.weeklyRadioButton_CheckedChanged);

			// 
			// optionsGroupBox
			// 
            this.optionsGroupBox.Controls.Add(this.printCheckBox);
            this.optionsGroupBox.Controls.Add(this.mailCheckBox);
            this.optionsGroupBox.Controls.Add(this.saveCheckBox);
			resources.ApplyResources(this.optionsGroupBox, "optionsGroupBox");
			this.optionsGroupBox.Name = "optionsGroupBox";
			this.optionsGroupBox.TabStop = false;

			// 
			// printCheckBox
			// 
			resources.ApplyResources(this.printCheckBox, "printCheckBox");
			this.printCheckBox.Name = "printCheckBox";
			this.printCheckBox.CheckedChanged += new System.EventHandler(this.printCheckBox_CheckedChanged);

			// 
			// mailCheckBox
			// 
			resources.ApplyResources(this.mailCheckBox, "mailCheckBox");
			this.mailCheckBox.Name = "mailCheckBox";
			this.mailCheckBox.CheckedChanged += new System.EventHandler(this.mailCheckBox_CheckedChanged);

			// 
			// saveCheckBox
			// 
			resources.ApplyResources(this.saveCheckBox, "saveCheckBox");
			this.saveCheckBox.Name = "saveCheckBox";
			this.saveCheckBox.CheckedChanged += new System.EventHandler(this.saveCheckBox_CheckedChanged);
			// 
			// ReportScheduleOptionsForm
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
			this.Name = "ReportScheduleOptionsForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportScheduleOptionsForm_Load);
            this.wizardGroupBox.ResumeLayout(false);
            this.schedulingGroupBox.ResumeLayout(false);
            this.schedulingGroupBox.PerformLayout();
            this.optionsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
		}

        #region Event Handlers
		//--- Button click handlers ---
	
		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.CReportScheduleController.CleanUp();
			this.Close();
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			if(SaveSettings())
                // print report request
                if (CReportScheduleController.isPrintSelected &&
                    !CReportScheduleController.isSaveSelected &&
                    !CReportScheduleController.isMailSelected)
                {
                    CReportScheduleController.Show1AfterNextStep();
                }
                else
                {
                    CReportScheduleController.ShowNextStep();
                }
		}

		private void backButton_Click(object sender, EventArgs e)
		{
			if(SaveSettings())
				this.CReportScheduleController.ShowPreviousStep();
		}	


		/// <summary>
		/// Occurs when this Wizard Form is loaded.  Fill the CONTROLS with data.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ReportScheduleOptionsForm_Load(object sender, EventArgs e)
		{
			// Add the xp styles to each control if any
			try
			{

                CUATClientController cuatClientController = CUATClientController.GetInstance();
                if (cuatClientController != null)
                {
                    cuatClientController.SetFormsToXPStyle(this.Controls);
                }
            }
			catch{}

            CUATMainForm.currReportWizardForm = this;

            //check if these option checkboxes are to be checked or not
            UpdateCheckBoxControls();

            if (null != CReportScheduleController)
            {
                int nOS = 0;
                enErrorCodes errorCode = CReportScheduleController.GetOS(out nOS);

                // user's OS not supported
                if (errorCode == enErrorCodes.OSNotSupported)
                {
                    CUATClientController.DisplayError((int)errorCode);
                    CReportScheduleController.CleanUp();
                    Close();
                    return;
                }
                else if (errorCode == enErrorCodes.Success)
                {
                    switch (nOS)
                    {
                        // client OS could be Win95 or Win98
                        // doesnt support printing
                        case 2:
                            {
                                printCheckBox.Checked = false;
                                mailCheckBox.Checked = false;
                                printCheckBox.Enabled = false;
                                mailCheckBox.Enabled = false;
                                break;
                            }
                    }
                }
                else
                {
                    CUATClientController.DisplayError((int)errorCode);
                    return;
                }
            }

            // update scheduling options
            UpdateSchedulingOptions();

            // enable/disable Next button
            EnableNextButton();
		}

		private void saveCheckBox_CheckedChanged(object sender, EventArgs e)
		{
            if (CReportScheduleController.reportSchedule != null)
            {
                // product  specific
                CReportScheduleController.isSaveSelected = saveCheckBox.Checked;
            }
			EnableNextButton();
		}

		private void mailCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (CReportScheduleController.reportSchedule != null)
			{
				// product specific
				CReportScheduleController.isMailSelected = mailCheckBox.Checked;
			}
			EnableNextButton();
		}

		private void printCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (CReportScheduleController.reportSchedule != null)
			{
				// product  specific
				CReportScheduleController.isPrintSelected = printCheckBox.Checked;
				if(printCheckBox.Checked)
					CReportScheduleController.reportSchedule.printer = "default";
				else
					CReportScheduleController.reportSchedule.printer = "";
			}
			
			EnableNextButton();
		}

		private void weeklyRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (true == weeklyRadioButton.Checked)
			{
				CReportScheduleController.reportSchedule.scheduleOption.weeklyEnable	  = true;	
				CReportScheduleController.reportSchedule.scheduleOption.fortnightlyEnable = false;
				CReportScheduleController.reportSchedule.scheduleOption.monthlyEnable     = false;
				CReportScheduleController.reportSchedule.scheduleOption.quarterlyEnable	  = false;
				SaveSelectedWeekDay();
				EnableDayofWeek(true);
			}
		}

		private void fortnightlyRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (true == fortnightlyRadioButton.Checked)
			{
				CReportScheduleController.reportSchedule.scheduleOption.weeklyEnable	  = false;	
				CReportScheduleController.reportSchedule.scheduleOption.fortnightlyEnable = true;
				CReportScheduleController.reportSchedule.scheduleOption.monthlyEnable     = false;
				CReportScheduleController.reportSchedule.scheduleOption.quarterlyEnable	  = false;
				SaveSelectedWeekDay();
				EnableDayofWeek(true);
			}
		}

		private void monthlyRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (true == monthlyRadioButton.Checked)
			{
				CReportScheduleController.reportSchedule.scheduleOption.weeklyEnable	  = false;	
				CReportScheduleController.reportSchedule.scheduleOption.fortnightlyEnable = false;
				CReportScheduleController.reportSchedule.scheduleOption.monthlyEnable     = true;
				CReportScheduleController.reportSchedule.scheduleOption.quarterlyEnable	  = false;
				EnableDayofWeek(false);
			}
		}

		private void quarterlyRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (true == quarterlyRadioButton.Checked)
			{
				CReportScheduleController.reportSchedule.scheduleOption.weeklyEnable	     = false;	
				CReportScheduleController.reportSchedule.scheduleOption.fortnightlyEnable    = false;
				CReportScheduleController.reportSchedule.scheduleOption.monthlyEnable     = false;
				CReportScheduleController.reportSchedule.scheduleOption.quarterlyEnable	 = true;
				EnableDayofWeek(false);
			}
		}
		#endregion

		#region UI Update Methods

        /// <summary>
        /// Update the state of the check boxes
        /// </summary>
        private void UpdateCheckBoxControls()
        {
            if (null != CReportScheduleController.reportSchedule)
            {
                saveCheckBox.Checked = CReportScheduleController.isSaveSelected;
                mailCheckBox.Checked = CReportScheduleController.isMailSelected;
                printCheckBox.Checked = CReportScheduleController.isPrintSelected;
            }
        }

		/// <summary>
		/// Update the UI with the scheduling options.
		/// </summary>
		private void UpdateSchedulingOptions()
		{
			if (null != CReportScheduleController.reportSchedule)
			{
				//fill drop down boxes with values
				FillDayOfWeekComboListControl();
				FillDayOfMonthComboListControl();

				bool flag = false;

				// weekly, fortnightly or monthly
				if (true == CReportScheduleController.reportSchedule.scheduleOption.fortnightlyEnable)
				{
					fortnightlyRadioButton.Checked = true;
					flag = true;
				}
				else if (true == CReportScheduleController.reportSchedule.scheduleOption.monthlyEnable)
				{
					monthlyRadioButton.Checked = true;
				}
				else if (true == CReportScheduleController.reportSchedule.scheduleOption.quarterlyEnable)
				{
					quarterlyRadioButton.Checked = true;
				}
				else 
				{					
					weeklyRadioButton.Checked = true;
					flag = true;
				}

				if(flag)
				{
					EnableDayofWeek(true);
				}
				else
				{
					EnableDayofWeek(false);
				}
			}
		}

		/// <summary>
		/// Fill the Day of Week ComboList Control with Sunday to Saturday.
		/// </summary>
		private void FillDayOfWeekComboListControl()
		{
            onDayComboBox.Items.Clear();
            onDayComboBox.Items.Add(CUATMainForm.stringTableRes.GetString("SUNDAY"));
			onDayComboBox.Items.Add(CUATMainForm.stringTableRes.GetString("MONDAY"));
			onDayComboBox.Items.Add(CUATMainForm.stringTableRes.GetString("TUESDAY"));
			onDayComboBox.Items.Add(CUATMainForm.stringTableRes.GetString("WEDNESDAY"));
			onDayComboBox.Items.Add(CUATMainForm.stringTableRes.GetString("THURSDAY"));
			onDayComboBox.Items.Add(CUATMainForm.stringTableRes.GetString("FRIDAY"));
			onDayComboBox.Items.Add(CUATMainForm.stringTableRes.GetString("SATURDAY"));

			//see if the file settings are all initialized
			if(CReportScheduleController != null)
			{
                if (CReportScheduleController.selectedDayOfWeek == null || CReportScheduleController.selectedDayOfWeek == "")
				{
                    onDayComboBox.SelectedText = CUATMainForm.stringTableRes.GetString(DayOfWeek.Monday.ToString().ToUpper());
                    CReportScheduleController.selectedDayOfWeek = DayOfWeek.Monday.ToString();
				}
				else
				{
                    onDayComboBox.SelectedText = CUATMainForm.stringTableRes.GetString(CReportScheduleController.selectedDayOfWeek.ToUpper());
				}
			}
		}
		/// <summary>
		/// Fill the Day of Month ComboList Control with the days 1 to 31.
		/// </summary>
		private void FillDayOfMonthComboListControl()
		{
			this.daysComboBox.Items.Clear();
			//populate 1 - 31
			for(int count = 1 ; count <= 31; count++)
			{
				this.daysComboBox.Items.Add(count);
			}

			//see if the file settings are all initialized
			if(CReportScheduleController != null)
			{
                if (CReportScheduleController.selectedDay == null || CReportScheduleController.selectedDay == "")
				{
					int selectedDayDefault = 1;
                    daysComboBox.SelectedText = selectedDayDefault.ToString();
				}
				else
				{
                    daysComboBox.SelectedText = CReportScheduleController.selectedDay;
				}
			}
		}
		#endregion

		#region Event Handlers for UI Updates
		/// <summary>
		/// Event handler that gets called whenever the User changes the selection
		/// of the day of the week.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void onDayComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
            if (CReportScheduleController != null)
            {
                // product  specific
                if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("SUNDAY"))
                {
                    CReportScheduleController.selectedDayOfWeek = DayOfWeek.Sunday.ToString();
                }
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("MONDAY"))
                {
                    CReportScheduleController.selectedDayOfWeek = DayOfWeek.Monday.ToString();
                }
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("TUESDAY"))
                {
                    CReportScheduleController.selectedDayOfWeek = DayOfWeek.Tuesday.ToString();
                }
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("WEDNESDAY"))
                {
                    CReportScheduleController.selectedDayOfWeek = DayOfWeek.Wednesday.ToString();
                }
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("THURSDAY"))
                {
                    CReportScheduleController.selectedDayOfWeek = DayOfWeek.Thursday.ToString();
                }
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("FRIDAY"))
                {
                    CReportScheduleController.selectedDayOfWeek = DayOfWeek.Friday.ToString();
                }
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("SATURDAY"))
                {
                    CReportScheduleController.selectedDayOfWeek = DayOfWeek.Saturday.ToString();
                }
            }

			SaveSelectedWeekDay();
		}


		/// <summary>
		/// Event handler catches index changes for the days combo box
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void daysComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(CReportScheduleController != null)
			{
				// product  specific
                CReportScheduleController.selectedDay = daysComboBox.SelectedItem.ToString();
			}
		}

		/// <summary>
		/// Set the on day selection control to whether or not the 
		/// weekly or fortnightly schedule is selected
		/// </summary>
		/// <param name="flag"></param>
		private void EnableDayofWeek(bool flag)
		{
			onDayLabel.Enabled		= flag;
			onDayComboBox.Enabled	= flag;
			daysComboBox.Enabled	= !flag;
		}

		/// <summary>
		/// Enable / disable the nextButton
		/// </summary>
		private void EnableNextButton()
		{	
			// product specific
			if(CReportScheduleController != null)
			{
				if (CReportScheduleController.isSaveSelected || CReportScheduleController.isMailSelected ||
					CReportScheduleController.isPrintSelected)
				{
					this.nextButton.Enabled = true;
				}
				else
				{
					this.nextButton.Enabled = false;
				}
			}
			else
			{
				this.nextButton.Enabled = false;
			}
		}
		#endregion

		#region Data / Business Logic Routines
		/// <summary>
		/// Save settings form the UI back into the ReportSchedule object.
		/// </summary>
		/// <returns></returns>
		private bool SaveSettings()
		{
			if((CReportScheduleController.reportSchedule == null) || (CReportScheduleController.reportSchedule.reportName == null))
				return false;

			try
			{
				CReportScheduleController.reportSchedule.reportScheduleName = CReportScheduleController.reportSchedule.reportName + ": ";

				string fileName = null;

				// FORTNIGHTLY
				//
				if (true == CReportScheduleController.reportSchedule.scheduleOption.fortnightlyEnable)
				{
					fileName = CUATMainForm.stringTableRes.GetString("REPORT_SCHEDULE_FILENAME1");
					if (fileName == null)
						CReportScheduleController.reportSchedule.reportScheduleName += this.fortnightlyRadioButton.Text;
					else
						CReportScheduleController.reportSchedule.reportScheduleName += this.fortnightlyRadioButton.Text + fileName;
					CReportScheduleController.reportSchedule.reportScheduleName += this.onDayComboBox.Text;
				}

					// MONTHLY
					//
				else if (true == CReportScheduleController.reportSchedule.scheduleOption.monthlyEnable)
				{
					fileName = CUATMainForm.stringTableRes.GetString("REPORT_SCHEDULE_FILENAME2");
					if (fileName == null)
						CReportScheduleController.reportSchedule.reportScheduleName += this.monthlyRadioButton.Text;
					else
						CReportScheduleController.reportSchedule.reportScheduleName += this.monthlyRadioButton.Text + fileName;
					CReportScheduleController.reportSchedule.reportScheduleName += this.daysComboBox.Text;

					if(CReportScheduleController.reportSchedule.scheduleOption != null)
						CReportScheduleController.reportSchedule.scheduleOption.monthDay = Convert.ToByte(daysComboBox.Text);

				}

				// QUATERLY
				//
				else if (true == CReportScheduleController.reportSchedule.scheduleOption.quarterlyEnable)
				{
					fileName = CUATMainForm.stringTableRes.GetString("REPORT_SCHEDULE_FILENAME2");
					if (fileName == null)
						CReportScheduleController.reportSchedule.reportScheduleName += this.quarterlyRadioButton.Text;
					else
						CReportScheduleController.reportSchedule.reportScheduleName += this.quarterlyRadioButton.Text + fileName;
					CReportScheduleController.reportSchedule.reportScheduleName += this.daysComboBox.Text;

					if(CReportScheduleController.reportSchedule.scheduleOption != null)
						CReportScheduleController.reportSchedule.scheduleOption.quarterDay = Convert.ToByte(daysComboBox.Text);
				}
				// 
				// WEEKLY Processing
				//
				else
				{

					fileName = CUATMainForm.stringTableRes.GetString("REPORT_SCHEDULE_FILENAME1");
					if (fileName == null)
						CReportScheduleController.reportSchedule.reportScheduleName += this.weeklyRadioButton.Text;
					else
						CReportScheduleController.reportSchedule.reportScheduleName += this.weeklyRadioButton.Text + fileName;
					CReportScheduleController.reportSchedule.reportScheduleName += this.onDayComboBox.Text;
				}

				//
				// Wrap Up
				//

				// pending print request
				if (false == printCheckBox.Checked)
				{
					if (CReportScheduleController.reportSchedule.printer != null)
						CReportScheduleController.reportSchedule.printer = "";

					CReportScheduleController.isPrintSelected = false;
				}

				// pending save as request
				if (false == saveCheckBox.Checked)
				{
					if (CReportScheduleController.reportSchedule.fileName != null)
						CReportScheduleController.reportSchedule.fileName = "";
					CReportScheduleController.isSaveSelected = false;
				
					// setting this to html instead of acrobat reader for weekly report later
					CReportScheduleController.selectedFileType = 
						enSupportedReportFileTypes.HTML;
				}

				// pending mail request
				if (false == mailCheckBox.Checked)
				{
					CReportScheduleController.reportSchedule.toAddresses = null;
					CReportScheduleController.reportSchedule.ccAddresses = null;
					CReportScheduleController.isMailSelected = false;
				}	

				return true;
			}
			catch
			{
				return false;		  
			}
		}

		/// <summary>
		/// Save the selected week day back into the ReportSchedule object.
		/// </summary>

		private void SaveSelectedWeekDay()
		{
			if ((CReportScheduleController.reportSchedule == null) ||
				(CReportScheduleController.reportSchedule.scheduleOption == null))
				return;

			if (true == weeklyRadioButton.Checked)
			{
				if(CReportScheduleController.reportSchedule.scheduleOption.weekly == null)
					CReportScheduleController.reportSchedule.scheduleOption.weekly = new CWeeklySchedule();

				CReportScheduleController.reportSchedule.scheduleOption.weekly.Sun = false;
				CReportScheduleController.reportSchedule.scheduleOption.weekly.Mon = false;
				CReportScheduleController.reportSchedule.scheduleOption.weekly.Tue = false;
				CReportScheduleController.reportSchedule.scheduleOption.weekly.Wed = false;
				CReportScheduleController.reportSchedule.scheduleOption.weekly.Thu = false;
				CReportScheduleController.reportSchedule.scheduleOption.weekly.Fri = false;
				CReportScheduleController.reportSchedule.scheduleOption.weekly.Sat = false;


				// product  specific
                if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("SUNDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.weekly.Sun = true;
				}
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("MONDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.weekly.Mon = true;
				}
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("TUESDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.weekly.Tue = true;
				}
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("WEDNESDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.weekly.Wed = true;
				}
				else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("THURSDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.weekly.Thu = true;
				}
				else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("FRIDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.weekly.Fri = true;
				}
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("SATURDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.weekly.Sat = true;
				}
			}
			else if (true == fortnightlyRadioButton.Checked)
			{
				if (CReportScheduleController.reportSchedule.scheduleOption.fortnightly == null)
					CReportScheduleController.reportSchedule.scheduleOption.fortnightly = new CWeeklySchedule();

				CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Sun = false;
				CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Mon = false;
				CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Tue = false;
				CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Wed = false;
				CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Thu = false;
				CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Fri = false;
				CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Sat = false;


				// product  specific
                if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("SUNDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Sun = true;
				}
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("MONDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Mon = true;
				}
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("TUESDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Tue = true;
				}
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("WEDNESDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Wed = true;
				}
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("THURSDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Thu = true;
				}
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("FRIDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Fri = true;
				}
                else if (onDayComboBox.Text == CUATMainForm.stringTableRes.GetString("SATURDAY"))
				{
					CReportScheduleController.reportSchedule.scheduleOption.fortnightly.Sat = true;
				}
			}
		}
		#endregion 		  
	}
}
