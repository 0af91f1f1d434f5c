/*
 * Edits the single discovery schedule. On load, the form fetches the current DiscoverySchedule
 * through the shared controller and copies it into seven day checkboxes, a Daily checkbox, a
 * 12-hour time combo box and an enable checkbox. On OK, it builds a new DiscoverySchedule from
 * those controls, converts the "h:mm AM/PM" text into an hour from 0 to 23 and a minute, and hands
 * it back to the controller. The day handlers keep Daily checked exactly when all seven days are
 * checked. Under the Hebrew locale the layout is mirrored.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Summary description for DiscoveryScheduleForm.
	/// </summary>
	public class DiscoveryScheduleForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Checking Daily ticks all seven day boxes, and each day box clears or restores Daily, so
		/// these eight checkboxes are read and written as one group.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxDaily;
		private System.Windows.Forms.ComboBox comboBoxTime;
		private System.Windows.Forms.CheckBox checkBoxSat;
		private System.Windows.Forms.CheckBox checkBoxFri;
		private System.Windows.Forms.CheckBox checkBoxThu;
		private System.Windows.Forms.CheckBox checkBoxWed;
		private System.Windows.Forms.CheckBox checkBoxTue;
		private System.Windows.Forms.CheckBox checkBoxMon;
		private System.Windows.Forms.CheckBox checkBoxSun;
		private System.Windows.Forms.CheckBox checkBoxEnableDiscovery;
		private RTLGroupBox groupBoxDiscoveryScheduleSettings;
		private System.Windows.Forms.Label labelAt;
		private System.Windows.Forms.Label labelOn;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label groupBoxDiscoveryScheduleSettingsLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The form takes this shared controller instance when it is built and uses it both to read
		/// and to save the schedule.
		/// </summary>
		private CUATClientController Controller = CUATClientController.GetInstance();

		public DiscoveryScheduleForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Handle UI Culture Information
			//
			if(CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{
				// RightToLeftLayout mirrors the form only when RightToLeft is Yes, so both must be
				// set. The group box gets its own right-to-left settings on the next two lines.
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
				this.groupBoxDiscoveryScheduleSettings.RightToLeft = RightToLeft.Yes;
				this.groupBoxDiscoveryScheduleSettings.Mirrored = true;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiscoveryScheduleForm));
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxDiscoveryScheduleSettings = new Obrefen.UAT.Client.RTLGroupBox();
			this.labelAt = new System.Windows.Forms.Label();
			this.checkBoxDaily = new System.Windows.Forms.CheckBox();
			this.comboBoxTime = new System.Windows.Forms.ComboBox();
			this.checkBoxSat = new System.Windows.Forms.CheckBox();
			this.checkBoxFri = new System.Windows.Forms.CheckBox();
			this.checkBoxThu = new System.Windows.Forms.CheckBox();
			this.checkBoxWed = new System.Windows.Forms.CheckBox();
			this.checkBoxTue = new System.Windows.Forms.CheckBox();
			this.checkBoxMon = new System.Windows.Forms.CheckBox();
			this.checkBoxSun = new System.Windows.Forms.CheckBox();
			this.labelOn = new System.Windows.Forms.Label();
			this.checkBoxEnableDiscovery = new System.Windows.Forms.CheckBox();
			this.groupBoxDiscoveryScheduleSettingsLabel = new System.Windows.Forms.Label();
			this.groupBoxDiscoveryScheduleSettings.SuspendLayout();
			this.SuspendLayout();
			// buttonOK
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// buttonCancel
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// groupBoxDiscoveryScheduleSettings
			this.groupBoxDiscoveryScheduleSettings.Controls.Add(this.groupBoxDiscoveryScheduleSettingsLabel);
			this.groupBoxDiscoveryScheduleSettings.Controls.Add(this.labelAt);
			this.groupBoxDiscoveryScheduleSettings.Controls.Add(this.checkBoxDaily);
			this.groupBoxDiscoveryScheduleSettings.Controls.Add(this.comboBoxTime);
			this.groupBoxDiscoveryScheduleSettings.Controls.Add(this.checkBoxSat);
			this.groupBoxDiscoveryScheduleSettings.Controls.Add(this.checkBoxFri);
			this.groupBoxDiscoveryScheduleSettings.Controls.Add(this.checkBoxThu);
			this.groupBoxDiscoveryScheduleSettings.Controls.Add(this.checkBoxWed);
			this.groupBoxDiscoveryScheduleSettings.Controls.Add(this.checkBoxTue);
			this.groupBoxDiscoveryScheduleSettings.Controls.Add(this.checkBoxMon);
			this.groupBoxDiscoveryScheduleSettings.Controls.Add(this.checkBoxSun);
			this.groupBoxDiscoveryScheduleSettings.Controls.Add(this.labelOn);
			resources.ApplyResources(this.groupBoxDiscoveryScheduleSettings, "groupBoxDiscoveryScheduleSettings");
			this.groupBoxDiscoveryScheduleSettings.Name = "groupBoxDiscoveryScheduleSettings";
			this.groupBoxDiscoveryScheduleSettings.TabStop = false;
			// labelAt
			resources.ApplyResources(this.labelAt, "labelAt");
			this.labelAt.Name = "labelAt";
			// checkBoxDaily
			resources.ApplyResources(this.checkBoxDaily, "checkBoxDaily");
			this.checkBoxDaily.Name = "checkBoxDaily";
			this.checkBoxDaily.CheckedChanged += new System.EventHandler(this.checkBoxDaily_CheckedChanged);
			// comboBoxTime
			this.comboBoxTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxTime, "comboBoxTime");
			this.comboBoxTime.Items.AddRange(new object[] {
																											 resources.GetString("comboBoxTime.Items"),
																											 resources.GetString("comboBoxTime.Items1"),
																											 resources.GetString("comboBoxTime.Items2"),
																											 resources.GetString("comboBoxTime.Items3"),
																											 resources.GetString("comboBoxTime.Items4"),
																											 resources.GetString("comboBoxTime.Items5"),
																											 resources.GetString("comboBoxTime.Items6"),
																											 resources.GetString("comboBoxTime.Items7"),
																											 resources.GetString("comboBoxTime.Items8"),
																											 resources.GetString("comboBoxTime.Items9"),
																											 resources.GetString("comboBoxTime.Items10"),
																											 resources.GetString("comboBoxTime.Items11"),
																											 resources.GetString("comboBoxTime.Items12"),
																											 resources.GetString("comboBoxTime.Items13"),
																											 resources.GetString("comboBoxTime.Items14"),
																											 resources.GetString("comboBoxTime.Items15"),
																											 resources.GetString("comboBoxTime.Items16"),
																											 resources.GetString("comboBoxTime.Items17"),
																											 resources.GetString("comboBoxTime.Items18"),
																											 resources.GetString("comboBoxTime.Items19"),
																											 resources.GetString("comboBoxTime.Items20"),
																											 resources.GetString("comboBoxTime.Items21"),
																											 resources.GetString("comboBoxTime.Items22"),
																											 resources.GetString("comboBoxTime.Items23"),
																											 resources.GetString("comboBoxTime.Items24"),
																											 resources.GetString("comboBoxTime.Items25"),
																											 resources.GetString("comboBoxTime.Items26"),
																											 resources.GetString("comboBoxTime.Items27"),
																											 resources.GetString("comboBoxTime.Items28"),
																											 resources.GetString("comboBoxTime.Items29"),
																											 resources.GetString("comboBoxTime.Items30"),
																											 resources.GetString("comboBoxTime.Items31"),
																											 resources.GetString("comboBoxTime.Items32"),
																											 resources.GetString("comboBoxTime.Items33"),
																											 resources.GetString("comboBoxTime.Items34"),
																											 resources.GetString("comboBoxTime.Items35"),
																											 resources.GetString("comboBoxTime.Items36"),
																											 resources.GetString("comboBoxTime.Items37"),
																											 resources.GetString("comboBoxTime.Items38"),
																											 resources.GetString("comboBoxTime.Items39"),
																											 resources.GetString("comboBoxTime.Items40"),
																											 resources.GetString("comboBoxTime.Items41"),
																											 resources.GetString("comboBoxTime.Items42"),
																											 resources.GetString("comboBoxTime.Items43"),
																											 resources.GetString("comboBoxTime.Items44"),
																											 resources.GetString("comboBoxTime.Items45"),
																											 resources.GetString("comboBoxTime.Items46"),
																											 resources.GetString("comboBoxTime.Items47")});
			this.comboBoxTime.Name = "comboBoxTime";
			// checkBoxSat
			resources.ApplyResources(this.checkBoxSat, "checkBoxSat");
			this.checkBoxSat.Name = "checkBoxSat";
			this.checkBoxSat.CheckedChanged += new System.EventHandler(this.checkBoxSat_CheckedChanged);
			// checkBoxFri
			resources.ApplyResources(this.checkBoxFri, "checkBoxFri");
			this.checkBoxFri.Name = "checkBoxFri";
			this.checkBoxFri.CheckedChanged += new System.EventHandler(this.checkBoxFri_CheckedChanged);
			// checkBoxThu
			resources.ApplyResources(this.checkBoxThu, "checkBoxThu");
			this.checkBoxThu.Name = "checkBoxThu";
			this.checkBoxThu.CheckedChanged += new System.EventHandler(this.checkBoxThu_CheckedChanged);
			// checkBoxWed
			resources.ApplyResources(this.checkBoxWed, "checkBoxWed");
			this.checkBoxWed.Name = "checkBoxWed";
			this.checkBoxWed.CheckedChanged += new System.EventHandler(this.checkBoxWed_CheckedChanged);
			// checkBoxTue
			resources.ApplyResources(this.checkBoxTue, "checkBoxTue");
			this.checkBoxTue.Name = "checkBoxTue";
			this.checkBoxTue.CheckedChanged += new System.EventHandler(this.checkBoxTue_CheckedChanged);
			// checkBoxMon
			resources.ApplyResources(this.checkBoxMon, "checkBoxMon");
			this.checkBoxMon.Name = "checkBoxMon";
			this.checkBoxMon.CheckedChanged += new System.EventHandler(this.checkBoxMon_CheckedChanged);
			// checkBoxSun
			resources.ApplyResources(this.checkBoxSun, "checkBoxSun");
			this.checkBoxSun.Name = "checkBoxSun";
			this.checkBoxSun.CheckedChanged += new System.EventHandler(this.checkBoxSun_CheckedChanged);
			// labelOn
			resources.ApplyResources(this.labelOn, "labelOn");
			this.labelOn.Name = "labelOn";
			// checkBoxEnableDiscovery
			resources.ApplyResources(this.checkBoxEnableDiscovery, "checkBoxEnableDiscovery");
			this.checkBoxEnableDiscovery.Name = "checkBoxEnableDiscovery";
			this.checkBoxEnableDiscovery.CheckedChanged += new System.EventHandler(this.checkBoxEnableDiscovery_CheckedChanged);
			// groupBoxDiscoveryScheduleSettingsLabel
			resources.ApplyResources(this.groupBoxDiscoveryScheduleSettingsLabel, "groupBoxDiscoveryScheduleSettingsLabel");
			this.groupBoxDiscoveryScheduleSettingsLabel.Name = "groupBoxDiscoveryScheduleSettingsLabel";
			// DiscoveryScheduleForm
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.checkBoxEnableDiscovery);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBoxDiscoveryScheduleSettings);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiscoveryScheduleForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.DiscoveryScheduleForm_Load);
			this.groupBoxDiscoveryScheduleSettings.ResumeLayout(false);
			this.groupBoxDiscoveryScheduleSettings.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void checkBoxEnableDiscovery_CheckedChanged(object sender, System.EventArgs e)
		{
			// Disabling the group leaves its day and time values as they are, so OK still saves
			// them even when discovery is turned off.
			if (checkBoxEnableDiscovery.Checked == false)
				groupBoxDiscoveryScheduleSettings.Enabled = false;
			else
				groupBoxDiscoveryScheduleSettings.Enabled = true;
		}

		private void checkBoxDaily_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unchecking Daily does nothing to the day boxes. Only checking it has an effect. Each
			// day assignment below fires that day's handler, and once all seven are true, that
			// handler sets Daily to true again. This raises no further event because Daily's value
			// does not change.
			if (checkBoxDaily.Checked == true)
			{
				checkBoxSun.Checked = true;
				checkBoxMon.Checked = true;
				checkBoxTue.Checked = true;
				checkBoxWed.Checked = true;
				checkBoxThu.Checked = true;
				checkBoxFri.Checked = true;
				checkBoxSat.Checked = true;
			}
		}

		private void checkBoxSun_CheckedChanged(object sender, System.EventArgs e)
		{
			// Clearing any single day always clears Daily. This in turn calls the Daily handler,
			// which does nothing when Daily is unchecked, so no days are cascaded off.
			if (checkBoxSun.Checked == false)
			{
				checkBoxDaily.Checked = false;
			}
			if (checkBoxSun.Checked == true &&
				checkBoxMon.Checked == true &&
				checkBoxTue.Checked == true &&
				checkBoxWed.Checked == true &&
				checkBoxThu.Checked == true &&
				checkBoxFri.Checked == true &&
				checkBoxSat.Checked == true)
			{
				checkBoxDaily.Checked = true;
			}
		}

		private void checkBoxMon_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxMon.Checked == false)
			{
				checkBoxDaily.Checked = false;
			}
			if (checkBoxSun.Checked == true &&
				checkBoxMon.Checked == true &&
				checkBoxTue.Checked == true &&
				checkBoxWed.Checked == true &&
				checkBoxThu.Checked == true &&
				checkBoxFri.Checked == true &&
				checkBoxSat.Checked == true)
			{
				checkBoxDaily.Checked = true;
			}
		}

		private void checkBoxTue_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxTue.Checked == false)
			{
				checkBoxDaily.Checked = false;
			}
			if (checkBoxSun.Checked == true &&
				checkBoxMon.Checked == true &&
				checkBoxTue.Checked == true &&
				checkBoxWed.Checked == true &&
				checkBoxThu.Checked == true &&
				checkBoxFri.Checked == true &&
				checkBoxSat.Checked == true)
			{
				checkBoxDaily.Checked = true;
			}
		}

		private void checkBoxWed_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxWed.Checked == false)
			{
				checkBoxDaily.Checked = false;
			}
			if (checkBoxSun.Checked == true &&
				checkBoxMon.Checked == true &&
				checkBoxTue.Checked == true &&
				checkBoxWed.Checked == true &&
				checkBoxThu.Checked == true &&
				checkBoxFri.Checked == true &&
				checkBoxSat.Checked == true)
			{
				checkBoxDaily.Checked = true;
			}
		}

		private void checkBoxThu_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxThu.Checked == false)
			{
				checkBoxDaily.Checked = false;
			}
			if (checkBoxSun.Checked == true &&
				checkBoxMon.Checked == true &&
				checkBoxTue.Checked == true &&
				checkBoxWed.Checked == true &&
				checkBoxThu.Checked == true &&
				checkBoxFri.Checked == true &&
				checkBoxSat.Checked == true)
			{
				checkBoxDaily.Checked = true;
			}
		}

		private void checkBoxFri_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxFri.Checked == false)
			{
				checkBoxDaily.Checked = false;
			}
			if (checkBoxSun.Checked == true &&
				checkBoxMon.Checked == true &&
				checkBoxTue.Checked == true &&
				checkBoxWed.Checked == true &&
				checkBoxThu.Checked == true &&
				checkBoxFri.Checked == true &&
				checkBoxSat.Checked == true)
			{
				checkBoxDaily.Checked = true;
			}
		}

		private void checkBoxSat_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxSat.Checked == false)
			{
				checkBoxDaily.Checked = false;
			}
			if (checkBoxSun.Checked == true &&
				checkBoxMon.Checked == true &&
				checkBoxTue.Checked == true &&
				checkBoxWed.Checked == true &&
				checkBoxThu.Checked == true &&
				checkBoxFri.Checked == true &&
				checkBoxSat.Checked == true)
			{
				checkBoxDaily.Checked = true;
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// buttonCancel also has DialogResult Cancel and is the form's CancelButton, so Escape
			// reaches the same close.
			Close();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			int status = 0;
			DiscoverySchedule inputSchedule = new DiscoverySchedule();
			string time = null;
			string [] hours;
			bool flag = false;

			// Only checked boxes set their flags. Unchecked days keep whatever value the newly
			// created schedule gives them.
			if (checkBoxMon.Checked)
				inputSchedule.scheduleOption.weekly.Mon = true;
			if (checkBoxTue.Checked)
				inputSchedule.scheduleOption.weekly.Tue = true;
			if (checkBoxWed.Checked)
				inputSchedule.scheduleOption.weekly.Wed = true;
			if (checkBoxThu.Checked)
				inputSchedule.scheduleOption.weekly.Thu = true;
			if (checkBoxFri.Checked)
				inputSchedule.scheduleOption.weekly.Fri = true;
			if (checkBoxSat.Checked)
				inputSchedule.scheduleOption.weekly.Sat = true;
			if (checkBoxSun.Checked)
				inputSchedule.scheduleOption.weekly.Sun = true;
			if (checkBoxEnableDiscovery.Checked)
				inputSchedule.scheduleOption.enable = true;

			time = comboBoxTime.Text;
						
			// An empty combo text is saved as hour 0, minute 0.
			if (time == string.Empty)
			{
				//Set default time (12 midnight) if no time picked
				inputSchedule.scheduleOption.time.hour = Convert.ToByte(0);
				inputSchedule.scheduleOption.time.minute = Convert.ToByte(0);
			}
			else
			{
				// Parsing assumes text shaped like "1:30 PM": a 3-character " AM" or " PM" suffix
				// is removed, and the rest is split on ':' into hour and minute. Text that does
				// not have this shape makes the Convert calls throw.
				if(time.Trim().EndsWith("PM"))
					flag = true;
				time = time.Remove(time.Length - 3, 3);
				hours = time.Split(new char[]{':'});
				int finalTime;
				if (flag == true)
				{
					// PM adds 12, for example "1:30 PM" gives 13 and 30, while "12:00 PM" gives
					// 24, which is brought back to 12.
					finalTime = Convert.ToInt16(hours[0]) + 12;
					//12 PM stays 12
					if (finalTime == 24)
					{
						finalTime -= 12;
					}
				}
				else
				{
					//AM Time
					finalTime = Convert.ToInt16(hours[0]);
					// For AM, the hour 12 means midnight, so "12:15 AM" is stored as hour 0 and
					// minute 15.
					if (finalTime == 12)
					{
						finalTime =0;
					}
				}
				inputSchedule.scheduleOption.time.hour = Convert.ToByte(finalTime);
				inputSchedule.scheduleOption.time.minute = Convert.ToByte(hours[1]);
			}


			// A status of 0 means success and closes the dialog. Any other status is shown with
			// DisplayError and the form stays open, so the user can correct the values and retry.
			status = Controller.SetDiscoverySchedule(inputSchedule);
			if (status == 0)
			{
				Close();
			}
			else
			{
				CUATClientController.DisplayError(status);
			}
		}

		private void DiscoveryScheduleForm_Load(object sender, System.EventArgs e)
		{
			int status = 0;
			// This object is replaced by the out argument of GetDiscoverySchedule.
			DiscoverySchedule discoverySchedule = new DiscoverySchedule();

			Controller.SetFormsToXPStyle(this.Controls);

			//Read the current schedule & update dialog
			status = Controller.GetDiscoverySchedule(out discoverySchedule);

			// If the read fails, the error is shown and the controls keep their designer defaults.
			if (status == 0)
			{
				UpdateControlsWithOldSchedule(discoverySchedule);
			}
			else
			{
				CUATClientController.DisplayError(status);
			}
		}

		/// <summary>
		/// Copies a schedule into the controls. This is the reverse of the conversion done in
		/// buttonOK_Click. The day boxes are set before Daily, so their handlers have already
		/// checked Daily by the time the all-seven test runs.
		/// </summary>
		public void UpdateControlsWithOldSchedule(DiscoverySchedule discSchedule)
		{
			//Update the days in checkboxes
			if (discSchedule.scheduleOption.weekly.Mon == true)
				checkBoxMon.Checked = true;
			else
				checkBoxMon.Checked = false;
			
			if (discSchedule.scheduleOption.weekly.Tue == true)
				checkBoxTue.Checked = true;
			else
				checkBoxTue.Checked = false;

			if (discSchedule.scheduleOption.weekly.Wed == true)
				checkBoxWed.Checked = true;
			else
				checkBoxWed.Checked = false;

			if (discSchedule.scheduleOption.weekly.Thu == true)
				checkBoxThu.Checked = true;
			else
				checkBoxThu.Checked = false;

			if (discSchedule.scheduleOption.weekly.Fri == true)
				checkBoxFri.Checked = true;
			else
				checkBoxFri.Checked = false;

			if (discSchedule.scheduleOption.weekly.Sat == true)
				checkBoxSat.Checked = true;
			else
				checkBoxSat.Checked = false;

			if (discSchedule.scheduleOption.weekly.Sun == true)
				checkBoxSun.Checked = true;
			else
				checkBoxSun.Checked = false;
			
			if (discSchedule.scheduleOption.weekly.Mon == true &&
				discSchedule.scheduleOption.weekly.Tue == true &&
				discSchedule.scheduleOption.weekly.Wed == true &&
				discSchedule.scheduleOption.weekly.Thu == true &&
				discSchedule.scheduleOption.weekly.Fri == true &&
				discSchedule.scheduleOption.weekly.Sat == true &&
				discSchedule.scheduleOption.weekly.Sun == true)
			{	
				checkBoxDaily.Checked = true;
			}
			//Update the time in the combobox
			int time = Convert.ToInt16(discSchedule.scheduleOption.time.hour);
			// Hour 12 is raised to 24 so that it takes the PM branch and is shown as "12". For
			// example, hour 12 and minute 0 give "12:00 PM", and hour 13 and minute 30 give "1:30
			// PM".
			if (time == 12)
			{
				time = 24;
			}
			if (time > 12)
			{
				if (discSchedule.scheduleOption.time.minute != 0)
					comboBoxTime.Text = string.Format("{0}:{1} PM", time - 12,discSchedule.scheduleOption.time.minute);
				else	
					comboBoxTime.Text = string.Format("{0}:00 PM", time - 12);
			}
			else				
			{
				// Hour 0 is shown as 12 AM, matching the AM rule used when saving.
				if(time == 0)
				{
					time =12;
				}
				if (discSchedule.scheduleOption.time.minute != 0)
					comboBoxTime.Text = string.Format("{0}:{1} AM", time, discSchedule.scheduleOption.time.minute);
				else	
					comboBoxTime.Text = string.Format("{0}:00 AM", time);

			}
			//Update the discovery enable/disable
			if (discSchedule.scheduleOption.enable == false)
			{
				// The group is disabled directly here, because a checkbox that is already
				// unchecked raises no CheckedChanged event when set to false again. When enable is
				// true, setting Checked to true fires the handler that enables the group.
				this.groupBoxDiscoveryScheduleSettings.Enabled = false;
				checkBoxEnableDiscovery.Checked = false;
			}
			else
			{
				checkBoxEnableDiscovery.Checked = true;
			}
		}
	}
}
