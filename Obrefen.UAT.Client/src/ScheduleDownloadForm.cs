/*
 * Lets the user edit the automatic download schedule for one printer group, or for an empty group
 * name when no tree node is given, and saves it through the shared client controller. On load the
 * form first applies built-in defaults, then asks the controller for the stored schedule and
 * copies it into the controls. On OK it rebuilds a JobDataDownloadSchedule from the controls and
 * sends it back, closing only when the controller returns 0. The seven day boxes, the Daily box
 * and the Enable box update one another through CheckedChanged handlers, so setting any of them in
 * code can start a chain of further handler calls. Clock times travel as CScheduledTime values,
 * converted to and from "h:mm AM/PM" text, with hour 24 and minute 24 marking an unused time slot.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
    public class ScheduleDownloadForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by the caller before the form loads. Its Text is sent as the printer group name on
        /// both load and save, and null means an empty group name.
        /// </summary>
        public TreeNode selectedNode;
        private System.Windows.Forms.CheckBox checkBoxEnable;
        private System.Windows.Forms.CheckBox checkBoxDaily;
        private System.Windows.Forms.CheckBox checkBoxSun;
        private System.Windows.Forms.CheckBox checkBoxMon;
        private System.Windows.Forms.CheckBox checkBoxTue;
        private System.Windows.Forms.CheckBox checkBoxWed;
        private System.Windows.Forms.CheckBox checkBoxThu;
        private System.Windows.Forms.CheckBox checkBoxFri;
        private System.Windows.Forms.CheckBox checkBoxSat;
        private System.Windows.Forms.RadioButton radioButtonAt;
        private System.Windows.Forms.RadioButton radioButtonEvery;
        private System.Windows.Forms.Button buttonDefault;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ComboBox comboBoxTime3;
        private System.Windows.Forms.ComboBox comboBoxTime2;
        private System.Windows.Forms.ComboBox comboBoxTime1;
        private System.Windows.Forms.ComboBox comboBoxHour;
        
        private RTLGroupBox groupBoxSettings;
        private System.Windows.Forms.Label labelHr;
        private System.Windows.Forms.Label labelOn;
        private System.Windows.Forms.Label labelAnd2;
        private System.Windows.Forms.Label labelAnd1;
        private System.Windows.Forms.Label groupBoxSettingsLabel;


        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Singleton controller that performs the schedule get and set calls and the XP styling of
        /// the controls.
        /// </summary>
        private CUATClientController Controller = CUATClientController.GetInstance();

        public ScheduleDownloadForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            // Under the Hebrew locale the form is laid out right to left, and the settings group
            // box also gets its own RightToLeft and Mirrored settings.
            if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
            {
                this.RightToLeft = RightToLeft.Yes;                
                this.RightToLeftLayout = true;
                this.groupBoxSettings.RightToLeft = RightToLeft.Yes;
                this.groupBoxSettings.Mirrored = true;
            }    
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer container is disposed only on an explicit Dispose call, not on the
            // finalizer path.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleDownloadForm));
            this.groupBoxSettings = new RTLGroupBox();
            this.labelHr = new System.Windows.Forms.Label();
            this.comboBoxHour = new System.Windows.Forms.ComboBox();
            this.labelAnd2 = new System.Windows.Forms.Label();
            this.labelAnd1 = new System.Windows.Forms.Label();
            this.comboBoxTime3 = new System.Windows.Forms.ComboBox();
            this.comboBoxTime2 = new System.Windows.Forms.ComboBox();
            this.comboBoxTime1 = new System.Windows.Forms.ComboBox();
            this.radioButtonEvery = new System.Windows.Forms.RadioButton();
            this.radioButtonAt = new System.Windows.Forms.RadioButton();
            this.checkBoxDaily = new System.Windows.Forms.CheckBox();
            this.checkBoxSat = new System.Windows.Forms.CheckBox();
            this.checkBoxFri = new System.Windows.Forms.CheckBox();
            this.checkBoxThu = new System.Windows.Forms.CheckBox();
            this.checkBoxWed = new System.Windows.Forms.CheckBox();
            this.checkBoxTue = new System.Windows.Forms.CheckBox();
            this.checkBoxMon = new System.Windows.Forms.CheckBox();
            this.checkBoxSun = new System.Windows.Forms.CheckBox();
            this.labelOn = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonDefault = new System.Windows.Forms.Button();
            this.checkBoxEnable = new System.Windows.Forms.CheckBox();
            this.groupBoxSettingsLabel = new System.Windows.Forms.Label();
            this.groupBoxSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Controls.Add(this.groupBoxSettingsLabel);
            this.groupBoxSettings.Controls.Add(this.labelHr);
            this.groupBoxSettings.Controls.Add(this.comboBoxHour);
            this.groupBoxSettings.Controls.Add(this.labelAnd2);
            this.groupBoxSettings.Controls.Add(this.labelAnd1);
            this.groupBoxSettings.Controls.Add(this.comboBoxTime3);
            this.groupBoxSettings.Controls.Add(this.comboBoxTime2);
            this.groupBoxSettings.Controls.Add(this.comboBoxTime1);
            this.groupBoxSettings.Controls.Add(this.radioButtonEvery);
            this.groupBoxSettings.Controls.Add(this.radioButtonAt);
            this.groupBoxSettings.Controls.Add(this.checkBoxDaily);
            this.groupBoxSettings.Controls.Add(this.checkBoxSat);
            this.groupBoxSettings.Controls.Add(this.checkBoxFri);
            this.groupBoxSettings.Controls.Add(this.checkBoxThu);
            this.groupBoxSettings.Controls.Add(this.checkBoxWed);
            this.groupBoxSettings.Controls.Add(this.checkBoxTue);
            this.groupBoxSettings.Controls.Add(this.checkBoxMon);
            this.groupBoxSettings.Controls.Add(this.checkBoxSun);
            this.groupBoxSettings.Controls.Add(this.labelOn);
            resources.ApplyResources(this.groupBoxSettings, "groupBoxSettings");
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.TabStop = false;
            // 
            // labelHr
            // 
            resources.ApplyResources(this.labelHr, "labelHr");
            this.labelHr.Name = "labelHr";
            // 
            // comboBoxHour
            // 
            this.comboBoxHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxHour, "comboBoxHour");
            this.comboBoxHour.Items.AddRange(new object[] {
            resources.GetString("comboBoxHour.Items"),
            resources.GetString("comboBoxHour.Items1"),
            resources.GetString("comboBoxHour.Items2"),
            resources.GetString("comboBoxHour.Items3"),
            resources.GetString("comboBoxHour.Items4"),
            resources.GetString("comboBoxHour.Items5"),
            resources.GetString("comboBoxHour.Items6"),
            resources.GetString("comboBoxHour.Items7"),
            resources.GetString("comboBoxHour.Items8"),
            resources.GetString("comboBoxHour.Items9"),
            resources.GetString("comboBoxHour.Items10"),
            resources.GetString("comboBoxHour.Items11"),
            resources.GetString("comboBoxHour.Items12"),
            resources.GetString("comboBoxHour.Items13"),
            resources.GetString("comboBoxHour.Items14"),
            resources.GetString("comboBoxHour.Items15"),
            resources.GetString("comboBoxHour.Items16"),
            resources.GetString("comboBoxHour.Items17"),
            resources.GetString("comboBoxHour.Items18"),
            resources.GetString("comboBoxHour.Items19"),
            resources.GetString("comboBoxHour.Items20"),
            resources.GetString("comboBoxHour.Items21"),
            resources.GetString("comboBoxHour.Items22")});
            this.comboBoxHour.Name = "comboBoxHour";
            // 
            // labelAnd2
            // 
            resources.ApplyResources(this.labelAnd2, "labelAnd2");
            this.labelAnd2.Name = "labelAnd2";
            // 
            // labelAnd1
            // 
            resources.ApplyResources(this.labelAnd1, "labelAnd1");
            this.labelAnd1.Name = "labelAnd1";
            // 
            // comboBoxTime3
            // 
            this.comboBoxTime3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxTime3, "comboBoxTime3");
            this.comboBoxTime3.Items.AddRange(new object[] {
            resources.GetString("comboBoxTime3.Items"),
            resources.GetString("comboBoxTime3.Items1"),
            resources.GetString("comboBoxTime3.Items2"),
            resources.GetString("comboBoxTime3.Items3"),
            resources.GetString("comboBoxTime3.Items4"),
            resources.GetString("comboBoxTime3.Items5"),
            resources.GetString("comboBoxTime3.Items6"),
            resources.GetString("comboBoxTime3.Items7"),
            resources.GetString("comboBoxTime3.Items8"),
            resources.GetString("comboBoxTime3.Items9"),
            resources.GetString("comboBoxTime3.Items10"),
            resources.GetString("comboBoxTime3.Items11"),
            resources.GetString("comboBoxTime3.Items12"),
            resources.GetString("comboBoxTime3.Items13"),
            resources.GetString("comboBoxTime3.Items14"),
            resources.GetString("comboBoxTime3.Items15"),
            resources.GetString("comboBoxTime3.Items16"),
            resources.GetString("comboBoxTime3.Items17"),
            resources.GetString("comboBoxTime3.Items18"),
            resources.GetString("comboBoxTime3.Items19"),
            resources.GetString("comboBoxTime3.Items20"),
            resources.GetString("comboBoxTime3.Items21"),
            resources.GetString("comboBoxTime3.Items22"),
            resources.GetString("comboBoxTime3.Items23"),
            resources.GetString("comboBoxTime3.Items24"),
            resources.GetString("comboBoxTime3.Items25"),
            resources.GetString("comboBoxTime3.Items26"),
            resources.GetString("comboBoxTime3.Items27"),
            resources.GetString("comboBoxTime3.Items28"),
            resources.GetString("comboBoxTime3.Items29"),
            resources.GetString("comboBoxTime3.Items30"),
            resources.GetString("comboBoxTime3.Items31"),
            resources.GetString("comboBoxTime3.Items32"),
            resources.GetString("comboBoxTime3.Items33"),
            resources.GetString("comboBoxTime3.Items34"),
            resources.GetString("comboBoxTime3.Items35"),
            resources.GetString("comboBoxTime3.Items36"),
            resources.GetString("comboBoxTime3.Items37"),
            resources.GetString("comboBoxTime3.Items38"),
            resources.GetString("comboBoxTime3.Items39"),
            resources.GetString("comboBoxTime3.Items40"),
            resources.GetString("comboBoxTime3.Items41"),
            resources.GetString("comboBoxTime3.Items42"),
            resources.GetString("comboBoxTime3.Items43"),
            resources.GetString("comboBoxTime3.Items44"),
            resources.GetString("comboBoxTime3.Items45"),
            resources.GetString("comboBoxTime3.Items46"),
            resources.GetString("comboBoxTime3.Items47")});
            this.comboBoxTime3.Name = "comboBoxTime3";
            // 
            // comboBoxTime2
            // 
            this.comboBoxTime2.AccessibleRole = System.Windows.Forms.AccessibleRole.DropList;
            this.comboBoxTime2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxTime2, "comboBoxTime2");
            this.comboBoxTime2.Items.AddRange(new object[] {
            resources.GetString("comboBoxTime2.Items"),
            resources.GetString("comboBoxTime2.Items1"),
            resources.GetString("comboBoxTime2.Items2"),
            resources.GetString("comboBoxTime2.Items3"),
            resources.GetString("comboBoxTime2.Items4"),
            resources.GetString("comboBoxTime2.Items5"),
            resources.GetString("comboBoxTime2.Items6"),
            resources.GetString("comboBoxTime2.Items7"),
            resources.GetString("comboBoxTime2.Items8"),
            resources.GetString("comboBoxTime2.Items9"),
            resources.GetString("comboBoxTime2.Items10"),
            resources.GetString("comboBoxTime2.Items11"),
            resources.GetString("comboBoxTime2.Items12"),
            resources.GetString("comboBoxTime2.Items13"),
            resources.GetString("comboBoxTime2.Items14"),
            resources.GetString("comboBoxTime2.Items15"),
            resources.GetString("comboBoxTime2.Items16"),
            resources.GetString("comboBoxTime2.Items17"),
            resources.GetString("comboBoxTime2.Items18"),
            resources.GetString("comboBoxTime2.Items19"),
            resources.GetString("comboBoxTime2.Items20"),
            resources.GetString("comboBoxTime2.Items21"),
            resources.GetString("comboBoxTime2.Items22"),
            resources.GetString("comboBoxTime2.Items23"),
            resources.GetString("comboBoxTime2.Items24"),
            resources.GetString("comboBoxTime2.Items25"),
            resources.GetString("comboBoxTime2.Items26"),
            resources.GetString("comboBoxTime2.Items27"),
            resources.GetString("comboBoxTime2.Items28"),
            resources.GetString("comboBoxTime2.Items29"),
            resources.GetString("comboBoxTime2.Items30"),
            resources.GetString("comboBoxTime2.Items31"),
            resources.GetString("comboBoxTime2.Items32"),
            resources.GetString("comboBoxTime2.Items33"),
            resources.GetString("comboBoxTime2.Items34"),
            resources.GetString("comboBoxTime2.Items35"),
            resources.GetString("comboBoxTime2.Items36"),
            resources.GetString("comboBoxTime2.Items37"),
            resources.GetString("comboBoxTime2.Items38"),
            resources.GetString("comboBoxTime2.Items39"),
            resources.GetString("comboBoxTime2.Items40"),
            resources.GetString("comboBoxTime2.Items41"),
            resources.GetString("comboBoxTime2.Items42"),
            resources.GetString("comboBoxTime2.Items43"),
            resources.GetString("comboBoxTime2.Items44"),
            resources.GetString("comboBoxTime2.Items45"),
            resources.GetString("comboBoxTime2.Items46"),
            resources.GetString("comboBoxTime2.Items47")});
            this.comboBoxTime2.Name = "comboBoxTime2";
            // 
            // comboBoxTime1
            // 
            this.comboBoxTime1.AccessibleRole = System.Windows.Forms.AccessibleRole.ListItem;
            this.comboBoxTime1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxTime1, "comboBoxTime1");
            this.comboBoxTime1.Items.AddRange(new object[] {
            resources.GetString("comboBoxTime1.Items"),
            resources.GetString("comboBoxTime1.Items1"),
            resources.GetString("comboBoxTime1.Items2"),
            resources.GetString("comboBoxTime1.Items3"),
            resources.GetString("comboBoxTime1.Items4"),
            resources.GetString("comboBoxTime1.Items5"),
            resources.GetString("comboBoxTime1.Items6"),
            resources.GetString("comboBoxTime1.Items7"),
            resources.GetString("comboBoxTime1.Items8"),
            resources.GetString("comboBoxTime1.Items9"),
            resources.GetString("comboBoxTime1.Items10"),
            resources.GetString("comboBoxTime1.Items11"),
            resources.GetString("comboBoxTime1.Items12"),
            resources.GetString("comboBoxTime1.Items13"),
            resources.GetString("comboBoxTime1.Items14"),
            resources.GetString("comboBoxTime1.Items15"),
            resources.GetString("comboBoxTime1.Items16"),
            resources.GetString("comboBoxTime1.Items17"),
            resources.GetString("comboBoxTime1.Items18"),
            resources.GetString("comboBoxTime1.Items19"),
            resources.GetString("comboBoxTime1.Items20"),
            resources.GetString("comboBoxTime1.Items21"),
            resources.GetString("comboBoxTime1.Items22"),
            resources.GetString("comboBoxTime1.Items23"),
            resources.GetString("comboBoxTime1.Items24"),
            resources.GetString("comboBoxTime1.Items25"),
            resources.GetString("comboBoxTime1.Items26"),
            resources.GetString("comboBoxTime1.Items27"),
            resources.GetString("comboBoxTime1.Items28"),
            resources.GetString("comboBoxTime1.Items29"),
            resources.GetString("comboBoxTime1.Items30"),
            resources.GetString("comboBoxTime1.Items31"),
            resources.GetString("comboBoxTime1.Items32"),
            resources.GetString("comboBoxTime1.Items33"),
            resources.GetString("comboBoxTime1.Items34"),
            resources.GetString("comboBoxTime1.Items35"),
            resources.GetString("comboBoxTime1.Items36"),
            resources.GetString("comboBoxTime1.Items37"),
            resources.GetString("comboBoxTime1.Items38"),
            resources.GetString("comboBoxTime1.Items39"),
            resources.GetString("comboBoxTime1.Items40"),
            resources.GetString("comboBoxTime1.Items41"),
            resources.GetString("comboBoxTime1.Items42"),
            resources.GetString("comboBoxTime1.Items43"),
            resources.GetString("comboBoxTime1.Items44"),
            resources.GetString("comboBoxTime1.Items45"),
            resources.GetString("comboBoxTime1.Items46"),
            resources.GetString("comboBoxTime1.Items47")});
            this.comboBoxTime1.Name = "comboBoxTime1";
            // 
            // radioButtonEvery
            // 
            this.radioButtonEvery.Checked = true;
            resources.ApplyResources(this.radioButtonEvery, "radioButtonEvery");
            this.radioButtonEvery.Name = "radioButtonEvery";
            this.radioButtonEvery.TabStop = true;
            // 
            // radioButtonAt
            // 
            resources.ApplyResources(this.radioButtonAt, "radioButtonAt");
            this.radioButtonAt.Name = "radioButtonAt";
            // 
            // checkBoxDaily
            // 
            resources.ApplyResources(this.checkBoxDaily, "checkBoxDaily");
            this.checkBoxDaily.Name = "checkBoxDaily";
            this.checkBoxDaily.CheckedChanged += new System.EventHandler(this.checkBoxDaily_CheckedChanged);
            // 
            // checkBoxSat
            // 
            resources.ApplyResources(this.checkBoxSat, "checkBoxSat");
            this.checkBoxSat.Name = "checkBoxSat";
            this.checkBoxSat.CheckedChanged += new System.EventHandler(this.checkBoxSat_CheckedChanged);
            // 
            // checkBoxFri
            // 
            resources.ApplyResources(this.checkBoxFri, "checkBoxFri");
            this.checkBoxFri.Name = "checkBoxFri";
            this.checkBoxFri.CheckedChanged += new System.EventHandler(this.checkBoxFri_CheckedChanged);
            // 
            // checkBoxThu
            // 
            resources.ApplyResources(this.checkBoxThu, "checkBoxThu");
            this.checkBoxThu.Name = "checkBoxThu";
            this.checkBoxThu.CheckedChanged += new System.EventHandler(this.checkBoxThu_CheckedChanged);
            // 
            // checkBoxWed
            // 
            resources.ApplyResources(this.checkBoxWed, "checkBoxWed");
            this.checkBoxWed.Name = "checkBoxWed";
            this.checkBoxWed.CheckedChanged += new System.EventHandler(this.checkBoxWed_CheckedChanged);
            // 
            // checkBoxTue
            // 
            resources.ApplyResources(this.checkBoxTue, "checkBoxTue");
            this.checkBoxTue.Name = "checkBoxTue";
            this.checkBoxTue.CheckedChanged += new System.EventHandler(this.checkBoxTue_CheckedChanged);
            // 
            // checkBoxMon
            // 
            resources.ApplyResources(this.checkBoxMon, "checkBoxMon");
            this.checkBoxMon.Name = "checkBoxMon";
            this.checkBoxMon.CheckedChanged += new System.EventHandler(this.checkBoxMon_CheckedChanged);
            // 
            // checkBoxSun
            // 
            resources.ApplyResources(this.checkBoxSun, "checkBoxSun");
            this.checkBoxSun.Name = "checkBoxSun";
            this.checkBoxSun.CheckedChanged += new System.EventHandler(this.checkBoxSun_CheckedChanged);
            // 
            // labelOn
            // 
            resources.ApplyResources(this.labelOn, "labelOn");
            this.labelOn.Name = "labelOn";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonDefault
            // 
            resources.ApplyResources(this.buttonDefault, "buttonDefault");
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
            // 
            // checkBoxEnable
            // 
            this.checkBoxEnable.Checked = true;
            this.checkBoxEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxEnable, "checkBoxEnable");
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.checkBoxEnable.CheckedChanged += new System.EventHandler(this.checkBoxEnable_CheckedChanged);
            // 
            // groupBoxSettingsLabel
            // 
            resources.ApplyResources(this.groupBoxSettingsLabel, "groupBoxSettingsLabel");
            this.groupBoxSettingsLabel.Name = "groupBoxSettingsLabel";
            // 
            // ScheduleDownloadForm
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonDefault);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxSettings);
            this.Controls.Add(this.checkBoxEnable);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScheduleDownloadForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ScheduleDownloadForm_Load);
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxSettings.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Builds a fresh schedule object from the current control state and hands it to the
        /// controller; the controller's return code decides whether the dialog closes.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Zero is the success code checked after the controller call.
            int lError = 0;
            JobDataDownloadSchedule lScheduleDownload = new JobDataDownloadSchedule();

            // Each weekday flag is only ever set to true here, so unchecked days keep whatever
            // value the new JobDataDownloadSchedule starts with.
            if (this.checkBoxMon.Checked)
            {
                lScheduleDownload.scheduleOption.weekly.Mon = true;
            }

            if (this.checkBoxTue.Checked)
            {
                lScheduleDownload.scheduleOption.weekly.Tue = true;
            }

            if (this.checkBoxWed.Checked)
            {
                lScheduleDownload.scheduleOption.weekly.Wed = true;
            }

            if (this.checkBoxThu.Checked)
            {
                lScheduleDownload.scheduleOption.weekly.Thu = true;
            }

            if (this.checkBoxFri.Checked)
            {
                lScheduleDownload.scheduleOption.weekly.Fri = true;
            }

            if (this.checkBoxSat.Checked)
            {
                lScheduleDownload.scheduleOption.weekly.Sat = true;
            }

            if (this.checkBoxSun.Checked)
            {
                lScheduleDownload.scheduleOption.weekly.Sun = true;
            }

            if (this.checkBoxEnable.Checked)
            {
                lScheduleDownload.scheduleOption.enable = true;
            }
            else
            {
                lScheduleDownload.scheduleOption.enable = false;
            }

            // repeatHours carries the "Every" mode as the hour combo text converted to a byte, so
            // "4" gives 4. Zero means no repetition, and the load path reads 0 as "At" mode.
            if(this.radioButtonEvery.Checked)
            {
                if (this.comboBoxHour.Text.Trim() == string.Empty)
                {
                    lScheduleDownload.scheduleOption.repeatHours = 0;
                }
                else
                {
                    lScheduleDownload.scheduleOption.repeatHours = Convert.ToByte(comboBoxHour.Text);
                }
            }
            else
            {
                lScheduleDownload.scheduleOption.repeatHours = 0;
            }
            
            // In "At" mode each of the three time boxes is parsed separately; a blank box becomes
            // the 24:24 unused marker.
            if(radioButtonAt.Checked)
            {
                lScheduleDownload.scheduleOption.times[0] = StrngToTime(comboBoxTime1.Text);
                lScheduleDownload.scheduleOption.times[1] = StrngToTime(comboBoxTime2.Text);
                lScheduleDownload.scheduleOption.times[2] = StrngToTime(comboBoxTime3.Text);
            }
            else
            {
                // One CScheduledTime instance is placed in all three slots, with the same 24:24
                // unused marker that StrngToTime returns for an empty box.
                CScheduledTime lTime = new CScheduledTime();
                lTime.hour = 24;
                lTime.minute = 24;
                lScheduleDownload.scheduleOption.times[0] = lTime;
                lScheduleDownload.scheduleOption.times[1] = lTime;
                lScheduleDownload.scheduleOption.times[2] = lTime;
            }
            // Both branches make the same controller call; only the group name differs.
            if(this.selectedNode == null)
            {
                lScheduleDownload.printerGroupName = string.Empty;
                lError = Controller.SetScheduleDownload(lScheduleDownload);
            }
            else
            {
                lScheduleDownload.printerGroupName = selectedNode.Text;
                lError = Controller.SetScheduleDownload(lScheduleDownload);
            }
            
            // On a nonzero code the error is shown and the form stays open with the user's entries
            // intact.
            if (lError == 0)
            {
                this.Close();
            }
            else
            {
                CUATClientController.DisplayError(lError);
            }
        }

        /// <summary>
        /// Converts "h:mm AM" or "h:mm PM" text to a 24-hour CScheduledTime, or to the 24:24 marker
        /// when the text is blank.
        /// </summary>
        private CScheduledTime StrngToTime(string sTime)
        { 
            CScheduledTime lScheduledTime = new CScheduledTime();
            if(sTime.Trim() != string.Empty)
            {
                bool bType = false;
                if (sTime.Trim().EndsWith("PM"))
                {
                    bType = true;
                }
                // Drops the last three characters, which are the space and the AM/PM suffix, so
                // "1:30 PM" becomes "1:30" before splitting on the colon.
                sTime = sTime.Remove(sTime.Length - 3, 3);
                string[] sHHMM = sTime.Split(new Char[] { ':' });
                
                int nHH=0;
                // PM adds 12 except for 12 PM. For example, "1:30 PM" gives 13, while "12:15 PM"
                // gives 24, which is corrected back to 12.
                if (bType)
                {
                    nHH = Convert.ToInt16(sHHMM[0]) + 12;
                    if (nHH == 24)
                    {
                        nHH = nHH - 12;
                    }
                }
                else
                {
                    // AM keeps the hour except for 12 AM, which becomes 0. For example, "12:45 AM"
                    // gives hour 0 and minute 45.
                    nHH = Convert.ToInt16(sHHMM[0]);
                    if (nHH == 12)
                    {
                        nHH = 0;
                    }
                }
                lScheduledTime.hour = Convert.ToByte(nHH);
                lScheduledTime.minute = Convert.ToByte(sHHMM[1]);
            }
            else
            {
                // This marker is what SetDownloadScheduleSettingToControl skips when filling the
                // time boxes.
                lScheduledTime.hour = 24;
                lScheduledTime.minute = 24;
            }
            return lScheduledTime;
        }
        /// <summary>
        /// buttonCancel is also the form's CancelButton and has DialogResult Cancel, so Esc reaches
        /// the same close.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();   
        }

        /// <summary>
        /// Checking Daily checks all seven days, and each day that actually changes raises its own
        /// handler. Unchecking Daily leaves the days as they are.
        /// </summary>
        private void checkBoxDaily_CheckedChanged(object sender, System.EventArgs e)
        {		

            if( this.checkBoxDaily.Checked)
            {

                this.checkBoxSun.Checked = true;
                this.checkBoxMon.Checked = true;
                this.checkBoxTue.Checked = true;
                this.checkBoxWed.Checked = true;
                this.checkBoxThu.Checked = true;
                this.checkBoxFri.Checked = true;
                this.checkBoxSat.Checked = true;
            }

            DisableScheduleDownloadControl();
        }

        /// <summary>
        /// Each day handler keeps Daily in step. Clearing any day clears Daily, whose handler then
        /// only re-runs the enable check, and having all seven checked sets Daily. The other six
        /// day handlers repeat this pattern with their own box first in the test.
        /// </summary>
        private void checkBoxSun_CheckedChanged(object sender, System.EventArgs e)
        {
            if( this.checkBoxSun.Checked == false)
            {
                this.checkBoxDaily.Checked = false;
            }

            if(this.checkBoxSun.Checked && this.checkBoxMon.Checked && this.checkBoxTue.Checked
                && this.checkBoxWed.Checked && this.checkBoxThu.Checked && this.checkBoxFri.Checked
                && this.checkBoxSat.Checked)
            {
                this.checkBoxDaily.Checked = true;
            }
            
            DisableScheduleDownloadControl();
        }

        private void checkBoxMon_CheckedChanged(object sender, System.EventArgs e)
        {
            if( this.checkBoxMon.Checked == false)
            {
                this.checkBoxDaily.Checked = false;
            }

            if(this.checkBoxMon.Checked && this.checkBoxSun.Checked && this.checkBoxTue.Checked
                && this.checkBoxWed.Checked && this.checkBoxThu.Checked && this.checkBoxFri.Checked
                && this.checkBoxSat.Checked)
            {
                this.checkBoxDaily.Checked = true;
            }
            
            DisableScheduleDownloadControl();
        }

        private void checkBoxTue_CheckedChanged(object sender, System.EventArgs e)
        {
            if( this.checkBoxTue.Checked == false)
            {
                this.checkBoxDaily.Checked = false;
            }

            if(this.checkBoxTue.Checked && this.checkBoxMon.Checked && this.checkBoxSun.Checked
                && this.checkBoxWed.Checked && this.checkBoxThu.Checked && this.checkBoxFri.Checked
                && this.checkBoxSat.Checked)
            {
                this.checkBoxDaily.Checked = true;
            }
            
            DisableScheduleDownloadControl();
        }

        private void checkBoxWed_CheckedChanged(object sender, System.EventArgs e)
        {
            if( this.checkBoxWed.Checked == false)
            {
                this.checkBoxDaily.Checked = false;
            }

            if(this.checkBoxWed.Checked && this.checkBoxMon.Checked && this.checkBoxTue.Checked
                && this.checkBoxSun.Checked && this.checkBoxThu.Checked && this.checkBoxFri.Checked
                && this.checkBoxSat.Checked)
            {
                this.checkBoxDaily.Checked = true;
            }
            
            DisableScheduleDownloadControl();
        }

        private void checkBoxThu_CheckedChanged(object sender, System.EventArgs e)
        {
            if( this.checkBoxThu.Checked == false)
            {
                this.checkBoxDaily.Checked = false;
            }

            if(this.checkBoxThu.Checked && this.checkBoxMon.Checked && this.checkBoxTue.Checked
                && this.checkBoxWed.Checked && this.checkBoxSun.Checked && this.checkBoxFri.Checked
                && this.checkBoxSat.Checked)
            {
                this.checkBoxDaily.Checked = true;
            }
            
            DisableScheduleDownloadControl();
        }

        private void checkBoxFri_CheckedChanged(object sender, System.EventArgs e)
        {
            if( this.checkBoxFri.Checked == false)
            {
                this.checkBoxDaily.Checked = false;
            }

            if(this.checkBoxFri.Checked && this.checkBoxMon.Checked && this.checkBoxTue.Checked
                && this.checkBoxWed.Checked && this.checkBoxThu.Checked && this.checkBoxSun.Checked
                && this.checkBoxSat.Checked)
            {
                this.checkBoxDaily.Checked = true;
            }
            
            DisableScheduleDownloadControl();
        }

        private void checkBoxSat_CheckedChanged(object sender, System.EventArgs e)
        {
            if( this.checkBoxSat.Checked == false)
            {
                this.checkBoxDaily.Checked = false;
            }

            if(this.checkBoxSat.Checked && this.checkBoxMon.Checked && this.checkBoxTue.Checked
                && this.checkBoxWed.Checked && this.checkBoxThu.Checked && this.checkBoxFri.Checked
                && this.checkBoxSun.Checked)
            {
                this.checkBoxDaily.Checked = true;
            }
            
            DisableScheduleDownloadControl();
        }

        /// <summary>
        /// Styles the controls, resets them to defaults, then overlays the stored schedule for the
        /// selected group if the controller returns it.
        /// </summary>
        private void ScheduleDownloadForm_Load(object sender, System.EventArgs e)
        {
            int lError = 0;
            JobDataDownloadSchedule lScheduleDownload = new JobDataDownloadSchedule();
            
            Controller.SetFormsToXPStyle(this.Controls);

            // Defaults are applied before the fetch, so if GetScheduleDownload fails the user sees
            // the default schedule rather than the designer's initial values.
            buttonDefault_Click(sender, e);

            if (this.selectedNode == null)
            {
                lError = Controller.GetScheduleDownload(string.Empty, out lScheduleDownload);
            }
            else
            {
                lError = Controller.GetScheduleDownload(selectedNode.Text, out lScheduleDownload);
            }

            if(lError == 0)
            {
                SetDownloadScheduleSettingToControl(lScheduleDownload);
            }
            else
            {
                CUATClientController.DisplayError(lError);
            }
        }

        /// <summary>
        /// Copies a schedule into the controls; every assignment below can raise the CheckedChanged
        /// chains, so the order of steps affects the final state.
        /// </summary>
        private void SetDownloadScheduleSettingToControl(JobDataDownloadSchedule DownloadSchedule)
        {
            this.checkBoxMon.Checked = DownloadSchedule.scheduleOption.weekly.Mon;
            this.checkBoxTue.Checked = DownloadSchedule.scheduleOption.weekly.Tue;
            this.checkBoxWed.Checked = DownloadSchedule.scheduleOption.weekly.Wed;
            this.checkBoxThu.Checked = DownloadSchedule.scheduleOption.weekly.Thu;
            this.checkBoxFri.Checked = DownloadSchedule.scheduleOption.weekly.Fri;
            this.checkBoxSat.Checked = DownloadSchedule.scheduleOption.weekly.Sat;
            this.checkBoxSun.Checked = DownloadSchedule.scheduleOption.weekly.Sun;
            
            // Daily is set directly from the stored flags as well as through the day handlers, so
            // it ends up true exactly when all seven stored days are true.
            if(DownloadSchedule.scheduleOption.weekly.Mon && DownloadSchedule.scheduleOption.weekly.Tue
                && DownloadSchedule.scheduleOption.weekly.Wed && DownloadSchedule.scheduleOption.weekly.Thu
                && DownloadSchedule.scheduleOption.weekly.Fri && DownloadSchedule.scheduleOption.weekly.Sat
                && DownloadSchedule.scheduleOption.weekly.Sun )
            {
                this.checkBoxDaily.Checked = true;
            }
            else
            {
                this.checkBoxDaily.Checked = false;  
            }

            // The day handlers have already forced Enable on or off by this point. This line only
            // raises Enable's handler when the stored flag differs, and turning Enable on that way
            // checks all seven days.
            this.checkBoxEnable.Checked = DownloadSchedule.scheduleOption.enable;

            // A repeatHours of 0 selects "At" mode. Only slots with an hour below 24 are written,
            // so a 24:24 slot leaves its box as buttonDefault set it: "1:00 AM" for the first box
            // and empty for the other two.
            if(DownloadSchedule.scheduleOption.repeatHours == 0)
            {
                this.radioButtonAt.Checked = true;
                if(DownloadSchedule.scheduleOption.times[0].hour < 24)
                    this.comboBoxTime1.Text = TimeToString(DownloadSchedule.scheduleOption.times[0]);
                if(DownloadSchedule.scheduleOption.times[1].hour < 24)
                    this.comboBoxTime2.Text = TimeToString(DownloadSchedule.scheduleOption.times[1]);
                if(DownloadSchedule.scheduleOption.times[2].hour < 24)
                    this.comboBoxTime3.Text = TimeToString(DownloadSchedule.scheduleOption.times[2]);
                // The combo for the mode not in use is set to its first item.
                this.comboBoxHour.Text = this.comboBoxHour.Items[0].ToString();
               
            }
            else
            {
                this.radioButtonEvery.Checked = true;
                this.comboBoxHour.Text = DownloadSchedule.scheduleOption.repeatHours.ToString();
                this.comboBoxTime1.Text = this.comboBoxTime1.Items[0].ToString();
            }
           
        }
        /// <summary>
        /// Formats a 24-hour time as AM/PM text. For example, hour 13 minute 30 gives "1:30 PM",
        /// hour 12 minute 0 gives "12:00 PM", and hour 0 minute 0 gives "12:00 AM". A nonzero
        /// minute is written with plain integer formatting, so 13:05 gives "1:5 PM".
        /// </summary>
        public string TimeToString(CScheduledTime sTime)
        {
            string sReturnTime;
            if(sTime.hour >= 12)
            {
                if(sTime.hour == 12)
                {
                    if(sTime.minute != 0)
                        sReturnTime = string.Format("{0}:{1} PM", sTime.hour, sTime.minute);
                    else
                        sReturnTime = string.Format("{0}:00 PM", sTime.hour);
                }
                else
                {
                    if(sTime.minute != 0)
                        sReturnTime = string.Format("{0}:{1} PM", sTime.hour - 12, sTime.minute);
                    else
                        sReturnTime = string.Format("{0}:00 PM", sTime.hour - 12);
                }
            }
            else
            {
                if(sTime.minute != 0)
                {
                    if(sTime.hour == 0)
                    {
                        sReturnTime = string.Format("12:{0} AM", sTime.minute); 
                    }
                    else
                    {
                        sReturnTime = string.Format("{0}:{1} AM", sTime.hour, sTime.minute);
                    }
                }
                else
                {
                    if(sTime.hour == 0)
                    {
                        sReturnTime = "12:00 AM";
                    }
                    else
                    {
                        sReturnTime = string.Format("{0}:00 AM", sTime.hour);
                    }
                }
            }
            return sReturnTime;
        }
        /// <summary>
        /// Turning Enable off only greys out the settings group and keeps the day choices. Turning
        /// it on re-enables the group and checks every day, which through the day handlers also
        /// sets Daily.
        /// </summary>
        private void checkBoxEnable_CheckedChanged(object sender, System.EventArgs e)
        {
            if(this.checkBoxEnable.Checked == false)
            {
                this.groupBoxSettings.Enabled = false;
            }
            else
            {
                this.groupBoxSettings.Enabled = true;
                this.checkBoxMon.Checked = true;
                this.checkBoxTue.Checked = true;
                this.checkBoxWed.Checked = true;
                this.checkBoxThu.Checked = true;
                this.checkBoxFri.Checked = true;
                this.checkBoxSat.Checked = true;
                this.checkBoxSun.Checked = true;
            }
        }

        /// <summary>
        /// Resets the form to daily at 1:00 AM with the schedule enabled; Load also calls it before
        /// reading the stored schedule.
        /// </summary>
        private void buttonDefault_Click(object sender, System.EventArgs e)
        {
            this.checkBoxMon.Checked = true;
            this.checkBoxTue.Checked = true;
            this.checkBoxWed.Checked = true;
            this.checkBoxThu.Checked = true;
            this.checkBoxFri.Checked = true;
            this.checkBoxSat.Checked = true;
            this.checkBoxSun.Checked = true;

            // If all days were already checked, no day handler fired, so Daily and Enable are set
            // explicitly here as well.
            this.checkBoxDaily.Checked = true;
            this.checkBoxEnable.Checked = true;

            // Selecting "At" unchecks "Every", which the designer checked initially.
            this.radioButtonAt.Checked = true;
            this.comboBoxHour.Text = this.comboBoxHour.Items[0].ToString();
            this.comboBoxTime1.Text = "1:00 AM";
            this.comboBoxTime2.SelectedItem = null;
            this.comboBoxTime3.SelectedItem = null;
        }
        /// <summary>
        /// Keeps Enable and the settings group tied to the day boxes. With no day and no Daily
        /// checked, both are switched off; otherwise both are switched on, and switching Enable on
        /// from off re-checks all seven days through its handler.
        /// </summary>
        private void DisableScheduleDownloadControl()
        {
            if (this.checkBoxDaily.Checked == false && this.checkBoxSun.Checked == false
                && this.checkBoxMon.Checked == false && this.checkBoxTue.Checked == false
                && this.checkBoxWed.Checked == false && this.checkBoxThu.Checked == false
                && this.checkBoxFri.Checked == false && this.checkBoxSat.Checked == false)
            {
                this.checkBoxEnable.Checked = false;
                this.groupBoxSettings.Enabled = false;
            }
            else
            {
                this.checkBoxEnable.Checked = true;
                this.groupBoxSettings.Enabled = true;
            }
        }
    }
}
