/*
 * Runs one step of a report-template wizard where the user picks a chart type, an x-axis value and
 * the y-axis data. The step works through a CTemplateController taken from the base view's
 * Controller. On load it fills the chart-type list with display names from the string table.
 * RefreshAxisData then fills the axis controls, and the saved chart type is selected, which fires
 * the selection handler that lays the axes out for a pie or a non-pie chart. Unchosen y-axis
 * display strings sit in yAxisComboBox and chosen ones in distributionDataListBox, and the down
 * and up buttons move items between them. Because the controls hold only display strings,
 * SaveSettings maps each one back to its key before writing the chart type and a CAxis into the
 * shared reportTemplateData.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System.Drawing;
using System.Resources;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Obrefen.UAT.BusinessObjects;
using System.Collections.Specialized;
using Obrefen.UAT.Client;

namespace Obrefen.UAT.Client
{
    /// <summary>
    /// Every handler reads and writes wizard state through the controller returned by the
    /// CTemplateController property below, not through fields of its own.
    /// </summary>
    public class ReportTemplateChartTypeForm : WinFormView
    {
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.ListBox chartTypeListBox;
        private System.Windows.Forms.Button downButton;
        private System.Windows.Forms.Button upButton;
        private System.Windows.Forms.ComboBox xAxisComboBox;
        /// <summary>
        /// Holds the display strings of the y-axis data already chosen for a non-pie chart;
        /// SaveSettings turns each back into its key, keeping this list's order.
        /// </summary>
        private System.Windows.Forms.ListBox distributionDataListBox;
        private System.Windows.Forms.Label titleLabel;
        private RTLGroupBox wizardGroupBox;
        private System.Windows.Forms.Label chartTypeHeaderLabel;
        private System.Windows.Forms.Label xAxisHeaderLabel;
        private System.Windows.Forms.GroupBox chartPictureGroupBox;
        /// <summary>
        /// Holds the y-axis display strings not yet chosen; for a pie chart its selected item is
        /// the single y value that gets saved.
        /// </summary>
        private System.Windows.Forms.ComboBox yAxisComboBox;
        private System.Windows.Forms.Label yAxisHeaderLabel;
        /// <summary>
        /// At most one of the nine sample pictures is made visible, as chosen by ShowPicture.
        /// </summary>
        private System.Windows.Forms.PictureBox sampleChartPictureBox1;
        private System.Windows.Forms.PictureBox sampleChartPictureBox2;
        private System.Windows.Forms.PictureBox sampleChartPictureBox3;
        private System.Windows.Forms.PictureBox sampleChartPictureBox4;
        private System.Windows.Forms.PictureBox sampleChartPictureBox5;
        private System.Windows.Forms.PictureBox sampleChartPictureBox6;
        private System.Windows.Forms.PictureBox sampleChartPictureBox7;
        private System.Windows.Forms.PictureBox sampleChartPictureBox8;
        private System.Windows.Forms.PictureBox sampleChartPictureBox9;
        private System.Windows.Forms.Label yAxisDataHeaderlabel;
        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private System.ComponentModel.Container components = null;


        /// <summary>
        /// Default Constructor
        /// </summary>
        public ReportTemplateChartTypeForm()
        {
            InitializeComponent();
			// For the Hebrew locale the form and group box are switched to right-to-left with a
			// centred title; other cultures keep the designer layout.
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{
                this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.RightToLeftLayout = true;
				this.titleLabel.TextAlign = ContentAlignment.MiddleCenter;
				
				this.wizardGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
				this.wizardGroupBox.Mirrored = true;
			}
		}

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"> true if disposing or false </param>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on an explicit dispose, not on the finalizer
            // path where disposing is false.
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
		/// CTemplateController link
		/// </summary>
		private CTemplateController CTemplateController
		{
			// The cast throws InvalidCastException if the view is attached to a controller of
			// another type, so every use below assumes a CTemplateController.
			get{ return (CTemplateController)(Controller); }
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportTemplateChartTypeForm));
            this.titleLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.wizardGroupBox = new Obrefen.UAT.Client.RTLGroupBox();
            this.yAxisHeaderLabel = new System.Windows.Forms.Label();
            this.yAxisComboBox = new System.Windows.Forms.ComboBox();
            this.chartPictureGroupBox = new System.Windows.Forms.GroupBox();
            this.sampleChartPictureBox1 = new System.Windows.Forms.PictureBox();
            this.sampleChartPictureBox2 = new System.Windows.Forms.PictureBox();
            this.sampleChartPictureBox3 = new System.Windows.Forms.PictureBox();
            this.sampleChartPictureBox4 = new System.Windows.Forms.PictureBox();
            this.sampleChartPictureBox5 = new System.Windows.Forms.PictureBox();
            this.sampleChartPictureBox6 = new System.Windows.Forms.PictureBox();
            this.sampleChartPictureBox7 = new System.Windows.Forms.PictureBox();
            this.sampleChartPictureBox8 = new System.Windows.Forms.PictureBox();
            this.sampleChartPictureBox9 = new System.Windows.Forms.PictureBox();
            this.upButton = new System.Windows.Forms.Button();
            this.downButton = new System.Windows.Forms.Button();
            this.chartTypeListBox = new System.Windows.Forms.ListBox();
            this.chartTypeHeaderLabel = new System.Windows.Forms.Label();
            this.xAxisHeaderLabel = new System.Windows.Forms.Label();
            this.xAxisComboBox = new System.Windows.Forms.ComboBox();
            this.distributionDataListBox = new System.Windows.Forms.ListBox();
            this.yAxisDataHeaderlabel = new System.Windows.Forms.Label();
            this.wizardGroupBox.SuspendLayout();
            this.chartPictureGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox9)).BeginInit();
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
            this.wizardGroupBox.Controls.Add(this.yAxisHeaderLabel);
            this.wizardGroupBox.Controls.Add(this.yAxisComboBox);
            this.wizardGroupBox.Controls.Add(this.chartPictureGroupBox);
            this.wizardGroupBox.Controls.Add(this.upButton);
            this.wizardGroupBox.Controls.Add(this.downButton);
            this.wizardGroupBox.Controls.Add(this.chartTypeListBox);
            this.wizardGroupBox.Controls.Add(this.chartTypeHeaderLabel);
            this.wizardGroupBox.Controls.Add(this.xAxisHeaderLabel);
            this.wizardGroupBox.Controls.Add(this.xAxisComboBox);
            this.wizardGroupBox.Controls.Add(this.distributionDataListBox);
            this.wizardGroupBox.Controls.Add(this.yAxisDataHeaderlabel);
            resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
            this.wizardGroupBox.Name = "wizardGroupBox";
            this.wizardGroupBox.TabStop = false;
            // 
            // yAxisHeaderLabel
            // 
            resources.ApplyResources(this.yAxisHeaderLabel, "yAxisHeaderLabel");
            this.yAxisHeaderLabel.Name = "yAxisHeaderLabel";
            // 
            // yAxisComboBox
            // 
            this.yAxisComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.yAxisComboBox, "yAxisComboBox");
            this.yAxisComboBox.Name = "yAxisComboBox";
            // 
            // chartPictureGroupBox
            // 
            this.chartPictureGroupBox.Controls.Add(this.sampleChartPictureBox1);
            this.chartPictureGroupBox.Controls.Add(this.sampleChartPictureBox2);
            this.chartPictureGroupBox.Controls.Add(this.sampleChartPictureBox3);
            this.chartPictureGroupBox.Controls.Add(this.sampleChartPictureBox4);
            this.chartPictureGroupBox.Controls.Add(this.sampleChartPictureBox5);
            this.chartPictureGroupBox.Controls.Add(this.sampleChartPictureBox6);
            this.chartPictureGroupBox.Controls.Add(this.sampleChartPictureBox7);
            this.chartPictureGroupBox.Controls.Add(this.sampleChartPictureBox8);
            this.chartPictureGroupBox.Controls.Add(this.sampleChartPictureBox9);
            resources.ApplyResources(this.chartPictureGroupBox, "chartPictureGroupBox");
            this.chartPictureGroupBox.Name = "chartPictureGroupBox";
            this.chartPictureGroupBox.TabStop = false;
            // 
            // sampleChartPictureBox1
            // 
            resources.ApplyResources(this.sampleChartPictureBox1, "sampleChartPictureBox1");
            this.sampleChartPictureBox1.Name = "sampleChartPictureBox1";
            this.sampleChartPictureBox1.TabStop = false;
            // 
            // sampleChartPictureBox2
            // 
            resources.ApplyResources(this.sampleChartPictureBox2, "sampleChartPictureBox2");
            this.sampleChartPictureBox2.Name = "sampleChartPictureBox2";
            this.sampleChartPictureBox2.TabStop = false;
            // 
            // sampleChartPictureBox3
            // 
            resources.ApplyResources(this.sampleChartPictureBox3, "sampleChartPictureBox3");
            this.sampleChartPictureBox3.Name = "sampleChartPictureBox3";
            this.sampleChartPictureBox3.TabStop = false;
            // 
            // sampleChartPictureBox4
            // 
            resources.ApplyResources(this.sampleChartPictureBox4, "sampleChartPictureBox4");
            this.sampleChartPictureBox4.Name = "sampleChartPictureBox4";
            this.sampleChartPictureBox4.TabStop = false;
            // 
            // sampleChartPictureBox5
            // 
            resources.ApplyResources(this.sampleChartPictureBox5, "sampleChartPictureBox5");
            this.sampleChartPictureBox5.Name = "sampleChartPictureBox5";
            this.sampleChartPictureBox5.TabStop = false;
            // 
            // sampleChartPictureBox6
            // 
            resources.ApplyResources(this.sampleChartPictureBox6, "sampleChartPictureBox6");
            this.sampleChartPictureBox6.Name = "sampleChartPictureBox6";
            this.sampleChartPictureBox6.TabStop = false;
            // 
            // sampleChartPictureBox7
            // 
            resources.ApplyResources(this.sampleChartPictureBox7, "sampleChartPictureBox7");
            this.sampleChartPictureBox7.Name = "sampleChartPictureBox7";
            this.sampleChartPictureBox7.TabStop = false;
            // 
            // sampleChartPictureBox8
            // 
            resources.ApplyResources(this.sampleChartPictureBox8, "sampleChartPictureBox8");
            this.sampleChartPictureBox8.Name = "sampleChartPictureBox8";
            this.sampleChartPictureBox8.TabStop = false;
            // 
            // sampleChartPictureBox9
            // 
            resources.ApplyResources(this.sampleChartPictureBox9, "sampleChartPictureBox9");
            this.sampleChartPictureBox9.Name = "sampleChartPictureBox9";
            this.sampleChartPictureBox9.TabStop = false;
            // 
            // upButton
            // 
            resources.ApplyResources(this.upButton, "upButton");
            this.upButton.Name = "upButton";
            this.upButton.Click += new System.EventHandler(this.OnUpButton_Click);
            // 
            // downButton
            // 
            resources.ApplyResources(this.downButton, "downButton");
            this.downButton.Name = "downButton";
            this.downButton.Click += new System.EventHandler(this.OnDownButton_Click);
            // 
            // chartTypeListBox
            // 
            resources.ApplyResources(this.chartTypeListBox, "chartTypeListBox");
            this.chartTypeListBox.Name = "chartTypeListBox";
            this.chartTypeListBox.SelectedIndexChanged += new System.EventHandler(this.chartTypeListBox_SelectedIndexChanged);
            // 
            // chartTypeHeaderLabel
            // 
            resources.ApplyResources(this.chartTypeHeaderLabel, "chartTypeHeaderLabel");
            this.chartTypeHeaderLabel.Name = "chartTypeHeaderLabel";
            // 
            // xAxisHeaderLabel
            // 
            resources.ApplyResources(this.xAxisHeaderLabel, "xAxisHeaderLabel");
            this.xAxisHeaderLabel.Name = "xAxisHeaderLabel";
            // 
            // xAxisComboBox
            // 
            this.xAxisComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.xAxisComboBox, "xAxisComboBox");
            this.xAxisComboBox.Name = "xAxisComboBox";
            // 
            // distributionDataListBox
            // 
            resources.ApplyResources(this.distributionDataListBox, "distributionDataListBox");
            this.distributionDataListBox.Name = "distributionDataListBox";
            // 
            // yAxisDataHeaderlabel
            // 
            resources.ApplyResources(this.yAxisDataHeaderlabel, "yAxisDataHeaderlabel");
            this.yAxisDataHeaderlabel.Name = "yAxisDataHeaderlabel";
            // 
            // ReportTemplateChartTypeForm
            // 
            resources.ApplyResources(this, "$this");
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
            this.Name = "ReportTemplateChartTypeForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ReportTemplateChartTypeForm_Load);
            this.wizardGroupBox.ResumeLayout(false);
            this.chartPictureGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sampleChartPictureBox9)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

		/// <summary>
		/// Builds the step's initial state; any exception after the styling step is swallowed, so a
		/// failure leaves the form partly filled but open.
		/// </summary>
		private void ReportTemplateChartTypeForm_Load(object sender, System.EventArgs e)
		{
            // Styling failures are ignored so the form still loads.
            try
            {
                CUATClientController UATClientController = CUATClientController.GetInstance();
                if (UATClientController != null)
                {
                    UATClientController.SetFormsToXPStyle(this.Controls);
                }
            }
            catch
            {
                // Do Nothing
            }
			try
			{
				// Registers this form as the current wizard form in a static field of the main
				// form.
				CUATMainForm.currReportWizardForm = this;

				// Items are added as bar, area, step, pie, bar stacked, area stacked, step
				// stacked; SaveSettings turns SelectedIndex + 1 into enChartType, so this order
				// decides what is saved. A name missing from the string table is skipped rather
				// than added.
				chartTypeListBox.Items.Clear();
				string chartType = CUATMainForm.stringTableRes.GetString("BAR_CHART");
				if(chartType != null && chartType != "")
				{
					chartTypeListBox.Items.Add(chartType);
				}
				chartType = CUATMainForm.stringTableRes.GetString("AREA_CHART");
				if(chartType != null && chartType != "")
				{
					chartTypeListBox.Items.Add(chartType);
				}
				chartType = CUATMainForm.stringTableRes.GetString("STEP_CHART");
				if(chartType != null && chartType != "")
				{
					chartTypeListBox.Items.Add(chartType);
				}
				chartType = CUATMainForm.stringTableRes.GetString("PIE_CHART");
				if(chartType != null && chartType != "")
				{
					chartTypeListBox.Items.Add(chartType);
				}
				chartType = CUATMainForm.stringTableRes.GetString("BAR_STACKED_CHART");
				if(chartType != null && chartType != "")
				{
					chartTypeListBox.Items.Add(chartType);
				}
				chartType = CUATMainForm.stringTableRes.GetString("AREA_STACKED_CHART");
				if(chartType != null && chartType != "")
				{
					chartTypeListBox.Items.Add(chartType);
				}
				chartType = CUATMainForm.stringTableRes.GetString("STEP_STACKED_CHART");
				if(chartType != null && chartType != "")
				{
					chartTypeListBox.Items.Add(chartType);
				}

				// Without template data only the chart-type list is filled.
				if(CTemplateController.reportTemplateData != null)
				{
					// The axis controls must be filled before a chart type is selected below,
					// because selecting fires chartTypeListBox_SelectedIndexChanged, which moves
					// items between the y combo and the list.
					if(!RefreshAxisData())
					{
						return;
					}

					// Down is enabled only while unchosen y items remain.
					if(yAxisComboBox.Items.Count == 0)
					{
						downButton.Enabled = false;
					}
					else
					{
						downButton.Enabled = true;
					}

					// A non-pie chart must keep at least one chosen item, so Up is disabled when
					// the list holds exactly one.
					if(CTemplateController.reportTemplateData.m_chartType != enChartType.Pie)
					{
						if(distributionDataListBox.Items.Count == 1)
						{
							upButton.Enabled = false;
						}
						else
						{
							upButton.Enabled = true;
						}
					}

					// Selects the entry whose display name matches the saved chart type; if
					// IndexOf finds no match it returns -1, which clears the selection. Unknown
					// values fall back to the bar chart.
					switch(CTemplateController.reportTemplateData.m_chartType)
					{
						case enChartType.BarChart:
							chartType = CUATMainForm.stringTableRes.GetString("BAR_CHART");
							if(chartType != null && chartType != "")
							{
								chartTypeListBox.SelectedIndex = chartTypeListBox.Items.IndexOf(chartType);
							}
							ShowPicture(enChartType.BarChart);
							break;
						case enChartType.AreaChart:
							chartType = CUATMainForm.stringTableRes.GetString("AREA_CHART");
							if(chartType != null && chartType != "")
							{
								chartTypeListBox.SelectedIndex = chartTypeListBox.Items.IndexOf(chartType);
							}
							ShowPicture(enChartType.AreaChart);
							break;
						case enChartType.StepChart:
							chartType = CUATMainForm.stringTableRes.GetString("STEP_CHART");
							if(chartType != null && chartType != "")
							{
								chartTypeListBox.SelectedIndex = chartTypeListBox.Items.IndexOf(chartType);
							}
							ShowPicture(enChartType.StepChart);
							break;
						case enChartType.Pie:
							chartType = CUATMainForm.stringTableRes.GetString("PIE_CHART");
							if(chartType != null && chartType != "")
							{
								chartTypeListBox.SelectedIndex = chartTypeListBox.Items.IndexOf(chartType);
							}
							ShowPicture(enChartType.Pie);
							break;
						case enChartType.BarStackedChart:
							chartType = CUATMainForm.stringTableRes.GetString("BAR_STACKED_CHART");
							if(chartType != null && chartType != "")
							{
								chartTypeListBox.SelectedIndex = chartTypeListBox.Items.IndexOf(chartType);
							}
							ShowPicture(enChartType.BarStackedChart);
							break;
						case enChartType.AreaStackedChart:
							chartType = CUATMainForm.stringTableRes.GetString("AREA_STACKED_CHART");
							if(chartType != null && chartType != "")
							{
								chartTypeListBox.SelectedIndex = chartTypeListBox.Items.IndexOf(chartType);
							}
							ShowPicture(enChartType.AreaStackedChart);
							break;
						case enChartType.StepStackedChart:
							chartType = CUATMainForm.stringTableRes.GetString("STEP_STACKED_CHART");
							if(chartType != null && chartType != "")
							{
								chartTypeListBox.SelectedIndex = chartTypeListBox.Items.IndexOf(chartType);
							}
							ShowPicture(enChartType.StepStackedChart);
							break;
						default:
							chartType = CUATMainForm.stringTableRes.GetString("BAR_CHART");
							if(chartType != null && chartType != "")
							{
								chartTypeListBox.SelectedIndex = chartTypeListBox.Items.IndexOf(chartType);
							}
							ShowPicture(enChartType.BarChart);
							break;
					}
				}
			}
			catch
			{
				// do nothing
			}
		}

		/// <summary>
		/// Cleans up through the controller and closes without saving this step's choices.
		/// </summary>
		private void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			// clean up
			CTemplateController.CleanUp();
			
			// close form
			Close();
		}

        /// <summary>
        /// Settings are written before the step changes so the next step sees them.
        /// </summary>
        private void OnNextButtonClick(object sender, System.EventArgs e)
        {
			SaveSettings();
            CTemplateController.ShowNextStep();
        }

        private void OnBackButtonClick(object sender, System.EventArgs e)
        {
			// Saving first keeps the current choices when the user returns to this step.
			SaveSettings();
			// Based on the report type go back either two steps or one step.
			if (CTemplateController.reportTemplateData.m_reportType == enReportType.Pie)
			{
				CTemplateController.Show1BeforePreviousStep();
			}
			else
			{
				CTemplateController.ShowPreviousStep();
			}
        }

		/// <summary>
		/// Writes the chosen chart type and axes into reportTemplateData; any exception is
		/// swallowed, leaving whatever had already been assigned.
		/// </summary>
		private void SaveSettings()
		{
			try
			{
				if(CTemplateController.reportTemplateData != null)
				{
					if(chartTypeListBox.SelectedIndex >= 0)
					{
						// Index to enum: index 0 (bar) becomes value 1 and index 3 (pie) becomes
						// 4, relying on the list order set in the Load handler. With no selection
						// the bar chart is stored.
						CTemplateController.reportTemplateData.m_chartType = (enChartType)(chartTypeListBox.SelectedIndex + 1);
					}
					else
					{
						CTemplateController.reportTemplateData.m_chartType = enChartType.BarChart;
					}

					// Axes are saved only when an x-axis item is selected; otherwise the previous
					// m_axis is kept, even for a pie chart.
					if(xAxisComboBox.SelectedItem != null)
					{
						string XAxisData = null;
						// Reverse lookup from display string to key: the first key whose display
						// string equals the selected text wins, so two keys sharing a display
						// string resolve to the earlier one.
						foreach(string data in CTemplateController.xAxisDatas)
						{
							string itemDisplayString = CUATMainForm.stringTableRes.GetString(data);
							if(itemDisplayString != null && itemDisplayString != "" && itemDisplayString == xAxisComboBox.SelectedItem.ToString())
							{
								XAxisData = data;
								break;
							}
						}
						StringCollection YAxisData = new StringCollection();
						// Keeps the list's order; an item with no matching key is dropped.
						foreach(string item in distributionDataListBox.Items)
						{
							foreach(string data in CTemplateController.yAxisDatas)
							{
								string itemDisplayString = CUATMainForm.stringTableRes.GetString(data);
								if(itemDisplayString != null && itemDisplayString != "" && item == itemDisplayString)
								{
									YAxisData.Add(data);
									break;
								}
							}
						}

						// A pie chart stores only the y value picked in the combo, with a null x
						// axis; the distribution list is not used.
						if(CTemplateController.reportTemplateData.m_chartType == enChartType.Pie && yAxisComboBox.SelectedItem != null)
						{
							foreach(string data in CTemplateController.yAxisDatas)
							{
								string itemDisplayString = CUATMainForm.stringTableRes.GetString(data);
								if(itemDisplayString != null && itemDisplayString != "" && yAxisComboBox.SelectedItem.ToString() == itemDisplayString)
								{
									string[] yAxisArray = {data};
									CTemplateController.reportTemplateData.m_axis = new CAxis(null, yAxisArray);
									break;
								}
							}
						}
						else
						{
							// Copies the collection into an array; an empty list gives an empty
							// array, which is still saved if an x key was found.
							string[] yAxisArray = new string [YAxisData.Count];
							int i = 0;
							foreach(string item in YAxisData)
							{
								yAxisArray[i++] = item;
							}

							// If the selected x text maps to no key, m_axis is left unchanged.
							if(XAxisData != null && XAxisData != "" && yAxisArray != null)
							{
								CTemplateController.reportTemplateData.m_axis = new CAxis(XAxisData, yAxisArray);
							}
						}
					}
				}
			}
			catch
			{
				// do nothing
			}
		}

		/// <summary>
		/// Fills the x combo, the y combo and the distribution list from the controller's axis keys
		/// and the saved template axes; returns false when the keys could not be fetched, and the
		/// Load handler then stops.
		/// </summary>
		private bool RefreshAxisData()
		{
			enErrorCodes rc;
			// Keys are fetched only when either list is missing; lists already held by the
			// controller are reused when the user returns to this step.
			if (CTemplateController.xAxisDatas == null ||
				CTemplateController.yAxisDatas == null)
			{
				rc = CTemplateController.GetAxisData();
				// A logon failure ends the wizard: after the error is shown the controller is
				// cleaned up and the form closed. Any other failure only shows the error and
				// leaves the form open with empty axis controls.
				if (rc == enErrorCodes.CannotLogon)
				{
					CUATClientController.DisplayError((int)rc);
					CTemplateController.CleanUp();

					// close form
					Close();

					return false;
				}
				else if (rc != enErrorCodes.Success)
				{
					CUATClientController.DisplayError((int)rc);
					return false;
				}
			}
	
			// Only keys with a display string are listed; the saved x key is selected by its
			// display text, otherwise the first entry.
			if(CTemplateController.xAxisDatas != null)
			{
				xAxisComboBox.Items.Clear();
				foreach(string data in CTemplateController.xAxisDatas)
				{
					string itemDisplayString = CUATMainForm.stringTableRes.GetString(data);
					if(itemDisplayString != null && itemDisplayString != "")
					{
						xAxisComboBox.Items.Add(itemDisplayString);
					}
				}
				if(CTemplateController.reportTemplateData != null && CTemplateController.reportTemplateData.m_axis != null && CTemplateController.reportTemplateData.m_axis.m_Xaxis != null)
				{ 
					string itemDisplayString = CUATMainForm.stringTableRes.GetString(CTemplateController.reportTemplateData.m_axis.m_Xaxis);
					if(itemDisplayString != null && itemDisplayString != "")
					{
						xAxisComboBox.SelectedItem = itemDisplayString;
					}
				}
				else if(xAxisComboBox.Items.Count > 0)
				{
					xAxisComboBox.SelectedItem = xAxisComboBox.Items[0];
				}
			}

			if(CTemplateController.yAxisDatas != null)
			{
				yAxisComboBox.Items.Clear();
				distributionDataListBox.Items.Clear();

				// For a saved pie chart the combo selection is set to the single saved y key as
				// that key is added.
				foreach(string data in CTemplateController.yAxisDatas)
				{
					string itemDisplayString = CUATMainForm.stringTableRes.GetString(data);
					if(itemDisplayString != null && itemDisplayString != "")
					{
						yAxisComboBox.Items.Add(itemDisplayString);
					}
					if(CTemplateController.reportTemplateData != null && CTemplateController.reportTemplateData.m_axis != null && CTemplateController.reportTemplateData.m_axis.m_Yaxis != null && CTemplateController.reportTemplateData.m_chartType == enChartType.Pie && CTemplateController.reportTemplateData.m_axis.m_Yaxis[0] == data)
					{
						yAxisComboBox.SelectedItem = itemDisplayString;
					}
				}

				// For a saved non-pie chart each saved y item moves from the combo to the list in
				// saved order. With no saved axis the first combo item moves, so a new template
				// starts with one chosen item; a saved pie chart leaves the list empty.
				if(CTemplateController.reportTemplateData != null && CTemplateController.reportTemplateData.m_axis != null && CTemplateController.reportTemplateData.m_axis.m_Yaxis != null)
				{
					if(CTemplateController.reportTemplateData.m_chartType != enChartType.Pie)
					{
						foreach(string data in CTemplateController.reportTemplateData.m_axis.m_Yaxis)
						{
							string itemDisplayString = CUATMainForm.stringTableRes.GetString(data);
							if(itemDisplayString != null && itemDisplayString != "")
							{
								distributionDataListBox.Items.Add(itemDisplayString);
								yAxisComboBox.Items.Remove(itemDisplayString);
							}
						}
					}
				}
				else if(yAxisComboBox.Items.Count > 0)
				{
					distributionDataListBox.Items.Add(yAxisComboBox.Items[0]);
					yAxisComboBox.Items.Remove(yAxisComboBox.Items[0]);
				}
				// Non-pie charts start with the first remaining unchosen item selected in the
				// combo.
				if(CTemplateController.reportTemplateData.m_chartType != enChartType.Pie)	
				{
					if(yAxisComboBox.Items.Count > 0)
					{
						yAxisComboBox.SelectedItem = yAxisComboBox.Items[0];
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Runs whenever the chart type changes, including the selection made in the Load handler.
		/// It first restores the non-pie layout; for a pie it then hides the list and buttons and
		/// returns every chosen item to the combo, since a pie saves one y value.
		/// </summary>
		private void chartTypeListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				bool moveAnItem = false;
				// An empty list means the previous type was pie or nothing was chosen; switching
				// to a non-pie type then moves one item into the list.
				if(distributionDataListBox.Items.Count == 0)
				{
					moveAnItem = true;
				}
				xAxisHeaderLabel.Enabled = true;
				xAxisComboBox.Enabled = true;
				yAxisHeaderLabel.Text = CUATMainForm.stringTableRes.GetString("YAXIS_LABEL_NONPIE");
				upButton.Show();
				downButton.Show();
				yAxisDataHeaderlabel.Show();
				distributionDataListBox.Show();

				string barChartName = CUATMainForm.stringTableRes.GetString("BAR_CHART");
				string areaChartName = CUATMainForm.stringTableRes.GetString("AREA_CHART");
				string stepChartName = CUATMainForm.stringTableRes.GetString("STEP_CHART");
				string pieChartName = CUATMainForm.stringTableRes.GetString("PIE_CHART");
				string barStackedChartName = CUATMainForm.stringTableRes.GetString("BAR_STACKED_CHART");
				string areaStackedChartName = CUATMainForm.stringTableRes.GetString("AREA_STACKED_CHART");
				string stepStackedChartName = CUATMainForm.stringTableRes.GetString("STEP_STACKED_CHART");

				// If any chart name is missing, the layout reset above stays but no picture
				// changes and no item moves.
				if(barChartName == null || barChartName == "" || 
					areaChartName == null || areaChartName == "" ||
					stepChartName == null || stepChartName == "" ||
					pieChartName == null || pieChartName == "" ||
					barStackedChartName == null || barStackedChartName == "" ||
					areaStackedChartName == null || areaStackedChartName == "" ||
					stepStackedChartName == null || stepStackedChartName == "")
				{
					return;
				}
				// When the selection was cleared, SelectedItem is null, this line throws, and the
				// catch leaves the reset layout as it is.
				string sampleItem = chartTypeListBox.SelectedItem.ToString();
				if(sampleItem == barChartName)
				{
					ShowPicture(enChartType.BarChart);
				}
				else if(sampleItem == areaChartName)
				{
					ShowPicture(enChartType.AreaChart);
				}
				else if(sampleItem == stepChartName)
				{
					ShowPicture(enChartType.StepChart);
				}
				else if(sampleItem == pieChartName)
				{
					// Cleared so a pie never puts an item into the list.
					moveAnItem = false;
					xAxisHeaderLabel.Enabled = false;
					xAxisComboBox.Enabled = false;
					yAxisHeaderLabel.Text = CUATMainForm.stringTableRes.GetString("YAXIS_LABEL_PIE");
					upButton.Hide();
					downButton.Hide();
					yAxisDataHeaderlabel.Hide();
					distributionDataListBox.Hide();

					if(distributionDataListBox.Items.Count > 0)
					{
						foreach(object item in distributionDataListBox.Items)
						{
							yAxisComboBox.Items.Add(item.ToString());
						}
						distributionDataListBox.Items.Clear();
					}

					ShowPicture(enChartType.Pie);
				}
				else if(sampleItem == barStackedChartName)
				{
					ShowPicture(enChartType.BarStackedChart);
				}
				else if(sampleItem == areaStackedChartName)
				{
					ShowPicture(enChartType.AreaStackedChart);
				}
				else if(sampleItem == stepStackedChartName)
				{
					ShowPicture(enChartType.StepStackedChart);
				}
				if(moveAnItem)
				{
					// Moves the last unchosen item: with combo [A, B, C] and an empty list, C
					// moves and the combo keeps [A, B]. An empty combo throws here and the catch
					// skips the rest.
					distributionDataListBox.Items.Add(yAxisComboBox.Items[yAxisComboBox.Items.Count - 1]);
					yAxisComboBox.Items.Remove(yAxisComboBox.Items[yAxisComboBox.Items.Count - 1]);
					downButton.Enabled = true;
					upButton.Enabled = false;
				}
				// Keeps a y value selected; on an empty combo, setting index 0 throws and is
				// caught.
				if(yAxisComboBox.SelectedItem == null)
				{
					yAxisComboBox.SelectedIndex = 0;
				}
			}
			catch
			{
				// Do nothing
			}
		}

		/// <summary>
		/// Moves the combo's current item into the chosen list, first checking each saved report
		/// built on this template so that users × printers × (chosen items + 1) stays at or below
		/// 56.
		/// </summary>
		private void OnDownButton_Click(object sender, System.EventArgs e)
		{
			int BasicReportLimit = 0;
			enErrorCodes err = CTemplateController.GetAllReportNames();
			// If listing the reports fails, no limit is checked and the move goes ahead.
			if (err == enErrorCodes.Success)
			{
			
				if( CTemplateController.reportNames.Length != 0)
				{
					foreach (string reportName in CTemplateController.reportNames)
					{
						err = CTemplateController.GetReport(reportName);
						if (CTemplateController.reportTemplateName == CTemplateController.reportData.m_reportTemplate.m_name)
						{
							if (CTemplateController.reportData.m_users != null)
							{
								if (CTemplateController.reportData.printers != null)
								{
									// Example: 2 users, 3 printers and 4 chosen items give 2 × 3 ×
									// 5 = 30, allowed; with 9 chosen items it is 2 × 3 × 10 = 60,
									// so the move is refused. A null users or printers value drops
									// that factor.
									BasicReportLimit = CTemplateController.reportData.m_users.Length * CTemplateController.reportData.printers.Count * (this.distributionDataListBox.Items.Count  + 1) ;
								}
								else
								{
									BasicReportLimit = CTemplateController.reportData.m_users.Length * (this.distributionDataListBox.Items.Count  +1) ;
								}
							}
							else
							{
								if (CTemplateController.reportData.printers != null)
								{
									BasicReportLimit = CTemplateController.reportData.printers.Count * (this.distributionDataListBox.Items.Count  + 1) ;
								}
								else
								{
									BasicReportLimit = this.distributionDataListBox.Items.Count  + 1;
								}
							}
							// The first matching report over the limit shows the message and
							// cancels the move; for Hebrew the message box reads right to left.
							if (BasicReportLimit > 56)
							{
								if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
								{
									MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_TEMPLALTE_YAXIS_MAX_ERROR"), "Obrefen Usage Analysis Tool", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign|MessageBoxOptions.RtlReading);
								}
								else
								{
									MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_TEMPLALTE_YAXIS_MAX_ERROR"), "Obrefen Usage Analysis Tool");
								}
								return ;
							}
						}
					}
				}
			}
			if(yAxisComboBox.Items.Count != 0)
			{
				// The text is added only if not already chosen, but is always removed from the
				// combo, so an item is never in both controls.
				if(distributionDataListBox.Items.IndexOf(yAxisComboBox.Text) == -1)
				{		
					distributionDataListBox.Items.Add(yAxisComboBox.Text);
				}
				yAxisComboBox.Items.Remove(yAxisComboBox.Text);
				if(yAxisComboBox.Items.Count > 0)
				{
					// The first remaining item becomes the combo text; an empty combo disables
					// Down.
					yAxisComboBox.Text = yAxisComboBox.Items[0].ToString();
					downButton.Enabled = true;
				}
				else
				{
					yAxisComboBox.Text = "";
					downButton.Enabled = false;
				}

				if(CTemplateController.reportTemplateData.m_chartType != enChartType.Pie)
				{
					if(distributionDataListBox.Items.Count == 1)
					{
						upButton.Enabled = false;
					}
					else
					{
						upButton.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Returns the selected chosen item to the combo; refused while the list holds only one
		/// item, so a non-pie chart keeps at least one y value.
		/// </summary>
		private void OnUpButton_Click(object sender, System.EventArgs e)
		{
			if(distributionDataListBox.Items.Count == 1)
			{
				return;
			}
			if(distributionDataListBox.SelectedItem != null)
			{
				yAxisComboBox.Items.Add(distributionDataListBox.SelectedItem.ToString());
				yAxisComboBox.Text = distributionDataListBox.SelectedItem.ToString();
				distributionDataListBox.Items.Remove(distributionDataListBox.SelectedItem);
			}

			if(yAxisComboBox.Items.Count > 0)
			{
				downButton.Enabled = true;
			}
			else
			{
				downButton.Enabled = false;
			}

			if(CTemplateController.reportTemplateData.m_chartType != enChartType.Pie)
			{
				if(distributionDataListBox.Items.Count == 1)
				{
					upButton.Enabled = false;
				}
				else
				{
					upButton.Enabled = true;
				}
			}
		}
		/// <summary>
		/// Shows the sample picture for a chart type and hides the rest: bar 1, area 3, step 4, pie
		/// 5, bar stacked 6, area stacked 8, step stacked 9, anything else 1. Boxes 2 and 7 are
		/// hidden in every case.
		/// </summary>
		private void ShowPicture(Obrefen.UAT.BusinessObjects.enChartType chartType)
		{
			switch(chartType)
			{
				case enChartType.BarChart:
					sampleChartPictureBox1.Show();
					sampleChartPictureBox2.Hide();
					sampleChartPictureBox3.Hide();
					sampleChartPictureBox4.Hide();
					sampleChartPictureBox5.Hide();
					sampleChartPictureBox6.Hide();
					sampleChartPictureBox7.Hide();
					sampleChartPictureBox8.Hide();
					sampleChartPictureBox9.Hide();
					break;
				case enChartType.AreaChart:
					sampleChartPictureBox1.Hide();
					sampleChartPictureBox2.Hide();
					sampleChartPictureBox3.Show();
					sampleChartPictureBox4.Hide();
					sampleChartPictureBox5.Hide();
					sampleChartPictureBox6.Hide();
					sampleChartPictureBox7.Hide();
					sampleChartPictureBox8.Hide();
					sampleChartPictureBox9.Hide();
					break;
				case enChartType.StepChart:
					sampleChartPictureBox1.Hide();
					sampleChartPictureBox2.Hide();
					sampleChartPictureBox3.Hide();
					sampleChartPictureBox4.Show();
					sampleChartPictureBox5.Hide();
					sampleChartPictureBox6.Hide();
					sampleChartPictureBox7.Hide();
					sampleChartPictureBox8.Hide();
					sampleChartPictureBox9.Hide();
					break;
				case enChartType.Pie:
					sampleChartPictureBox1.Hide();
					sampleChartPictureBox2.Hide();
					sampleChartPictureBox3.Hide();
					sampleChartPictureBox4.Hide();
					sampleChartPictureBox5.Show();
					sampleChartPictureBox6.Hide();
					sampleChartPictureBox7.Hide();
					sampleChartPictureBox8.Hide();
					sampleChartPictureBox9.Hide();
					break;
				case enChartType.BarStackedChart:
					sampleChartPictureBox1.Hide();
					sampleChartPictureBox2.Hide();
					sampleChartPictureBox3.Hide();
					sampleChartPictureBox4.Hide();
					sampleChartPictureBox5.Hide();
					sampleChartPictureBox6.Show();
					sampleChartPictureBox7.Hide();
					sampleChartPictureBox8.Hide();
					sampleChartPictureBox9.Hide();
					break;
				case enChartType.AreaStackedChart:
					sampleChartPictureBox1.Hide();
					sampleChartPictureBox2.Hide();
					sampleChartPictureBox3.Hide();
					sampleChartPictureBox4.Hide();
					sampleChartPictureBox5.Hide();
					sampleChartPictureBox6.Hide();
					sampleChartPictureBox7.Hide();
					sampleChartPictureBox8.Show();
					sampleChartPictureBox9.Hide();
					break;
				case enChartType.StepStackedChart:
					sampleChartPictureBox1.Hide();
					sampleChartPictureBox2.Hide();
					sampleChartPictureBox3.Hide();
					sampleChartPictureBox4.Hide();
					sampleChartPictureBox5.Hide();
					sampleChartPictureBox6.Hide();
					sampleChartPictureBox7.Hide();
					sampleChartPictureBox8.Hide();
					sampleChartPictureBox9.Show();
					break;
				default:
					sampleChartPictureBox1.Show();
					sampleChartPictureBox2.Hide();
					sampleChartPictureBox3.Hide();
					sampleChartPictureBox4.Hide();
					sampleChartPictureBox5.Hide();
					sampleChartPictureBox6.Hide();
					sampleChartPictureBox7.Hide();
					sampleChartPictureBox8.Hide();
					sampleChartPictureBox9.Hide();
					break;
			}
			
		}
	}
}
