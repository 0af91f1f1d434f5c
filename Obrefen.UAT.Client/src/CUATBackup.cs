/*
 * Dialog for creating a named database backup, listing the existing backups with their dates. The
 * list is loaded from the controller on Load and reloaded after each successful backup. The name
 * box, the existing-backup checkbox and the Backup button keep each other in step. A name already
 * in the list can be used only after the checkbox is ticked, and an empty name cannot be used at
 * all.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Summary description for CUATBackup.
	/// </summary>
	public class CUATBackup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		CUATClientController Controller = CUATClientController.GetInstance();
		CUATMainForm mainForm = new CUATMainForm();
		private System.Windows.Forms.ListView listViewBackupList;
		private System.Windows.Forms.Label labelBackupList;
		private System.Windows.Forms.TextBox textBoxBackupName;
		private System.Windows.Forms.Label labelBackupName;
		private System.Windows.Forms.CheckBox checkBoxBackupExist;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Button button_Backup;
		private System.ComponentModel.Container components = null;

		public CUATBackup()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			if (CUATMainForm.currentUserCulture.LCID==CUATMainForm.LOCALE_ID_HEBREW) // Hebrew
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
				this.listViewBackupList.RightToLeft = RightToLeft.Yes;
				this.listViewBackupList.RightToLeftLayout = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUATBackup));
			this.listViewBackupList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.labelBackupList = new System.Windows.Forms.Label();
			this.textBoxBackupName = new System.Windows.Forms.TextBox();
			this.labelBackupName = new System.Windows.Forms.Label();
			this.checkBoxBackupExist = new System.Windows.Forms.CheckBox();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_Backup = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewBackupList
			// 
			this.listViewBackupList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.listViewBackupList.FullRowSelect = true;
			this.listViewBackupList.GridLines = true;
			this.listViewBackupList.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewBackupList.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewBackupList.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewBackupList.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewBackupList.Items3")))});
			resources.ApplyResources(this.listViewBackupList, "listViewBackupList");
			this.listViewBackupList.MultiSelect = false;
			this.listViewBackupList.Name = "listViewBackupList";
			this.listViewBackupList.UseCompatibleStateImageBehavior = false;
			this.listViewBackupList.View = System.Windows.Forms.View.Details;
			this.listViewBackupList.SelectedIndexChanged += new System.EventHandler(this.listViewBackupList_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// labelBackupList
			// 
			resources.ApplyResources(this.labelBackupList, "labelBackupList");
			this.labelBackupList.Name = "labelBackupList";
			// 
			// textBoxBackupName
			// 
			resources.ApplyResources(this.textBoxBackupName, "textBoxBackupName");
			this.textBoxBackupName.Name = "textBoxBackupName";
			this.textBoxBackupName.TextChanged += new System.EventHandler(this.textBoxBackupName_TextChanged);
			// 
			// labelBackupName
			// 
			resources.ApplyResources(this.labelBackupName, "labelBackupName");
			this.labelBackupName.Name = "labelBackupName";
			// 
			// checkBoxBackupExist
			// 
			resources.ApplyResources(this.checkBoxBackupExist, "checkBoxBackupExist");
			this.checkBoxBackupExist.Name = "checkBoxBackupExist";
			this.checkBoxBackupExist.CheckedChanged += new System.EventHandler(this.checkBoxBackupExist_CheckedChanged);
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.button_Cancel, "button_Cancel");
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// button_Backup
			// 
			resources.ApplyResources(this.button_Backup, "button_Backup");
			this.button_Backup.Name = "button_Backup";
			this.button_Backup.Click += new System.EventHandler(this.button_Backup_Click);
			// 
			// CUATBackup
			// 
			this.AcceptButton = this.button_Backup;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.button_Cancel;
			this.Controls.Add(this.button_Backup);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.checkBoxBackupExist);
			this.Controls.Add(this.labelBackupName);
			this.Controls.Add(this.textBoxBackupName);
			this.Controls.Add(this.labelBackupList);
			this.Controls.Add(this.listViewBackupList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CUATBackup";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.CUATBackup_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void listViewBackupList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ListView.SelectedListViewItemCollection selectedListViewItem = this.listViewBackupList.SelectedItems;
			foreach (System.Windows.Forms.ListViewItem item in selectedListViewItem)
			{
				// SubItems[0] is the item's own text, the backup name. With MultiSelect off, at
				// most one item is selected, so its name is copied into the box, which then runs
				// the TextChanged check.
				textBoxBackupName.Text = item. SubItems [0].Text;
			}
		}

		private void textBoxBackupName_TextChanged(object sender, System.EventArgs e)
		{
			int count = 0;
			// The trimmed text is compared with each listed name exactly and case-sensitively. For
			// example, with 'Weekly' listed, ' Weekly ' matches but 'weekly' does not.
			if (textBoxBackupName.Text.Trim () != string.Empty)
			{
				foreach (System.Windows.Forms.ListViewItem item in this.listViewBackupList.Items)
				{
					if (textBoxBackupName.Text.Trim () == item. SubItems [0].Text)
					{
						count = 1;
					}
				}
				// A matching name enables the checkbox and enables Backup only while it is ticked.
				// A new name disables the checkbox and enables Backup.
				if (count == 1)
				{
					checkBoxBackupExist.Enabled = true;
					if (checkBoxBackupExist.Checked == true)
					{
						button_Backup.Enabled = true;
					}
					else
					{
						button_Backup.Enabled = false;
					}
				}
				else
				{
					checkBoxBackupExist.Enabled = false;
					button_Backup.Enabled = true;
				}
			}
			else
			{
				checkBoxBackupExist.Enabled = false;
				button_Backup.Enabled = false;
			}
		}
		private void checkBoxBackupExist_CheckedChanged(object sender, System.EventArgs e)
		{
			// This follows the checkbox alone and does not recheck the name, so ticking it enables
			// Backup for whatever name is in the box.
			if (checkBoxBackupExist.Checked == true)
			{
				button_Backup.Enabled = true;
			}
			else
			{
				button_Backup.Enabled = false;
			}
		}

		private void CUATBackup_Load(object sender, System.EventArgs e)
		{
			this.UpdateBackupTable ();
		}
		public void UpdateBackupTable()
		{
			Controller.SetFormsToXPStyle (Controls);
			string [] stringArrayBackupNames;
			string [] stringArrayBackupDates;
			// Names and dates come back as parallel arrays read at the same index, so the dates
			// array must be at least as long as the names array. A nonzero return leaves the list
			// empty with no message.
			int nRetVal = Controller.GetBackupNames(out stringArrayBackupNames,out stringArrayBackupDates);
			// Clearing first also removes the items loaded from resources in InitializeComponent.
			listViewBackupList.Items.Clear ();
			if(nRetVal == 0)
			{
				for (int i = 0 ; i < stringArrayBackupNames.Length ; i ++)
				{
					string []stringArrayItems;
					string []stringTemp=new string [] {stringArrayBackupNames[i],stringArrayBackupDates[i]};
					stringArrayItems = stringTemp;
					System.Windows.Forms.ListViewItem listViewItemTemp = new System.Windows.Forms.ListViewItem (stringArrayItems);
					listViewBackupList.Items.Add(listViewItemTemp);
				}
			}
			// Clears the tick and the name so the dialog starts over with no backup name entered.
			checkBoxBackupExist.Checked = false;
			checkBoxBackupExist.Enabled = false;
			textBoxBackupName.Text = string.Empty;
			textBoxBackupName.Focus();
		}

		private void button_Backup_Click(object sender, System.EventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			int nRetVal = Controller.UATDataBaseBackup(textBoxBackupName.Text);
			// Any nonzero code is shown and the list is kept. On success the list is reloaded and
			// the inputs are reset. Backup is disabled in both cases until the name or the
			// checkbox changes again.
			if (nRetVal != 0)
			{
				CUATClientController.DisplayError(nRetVal);
			}
			else
			{
				UpdateBackupTable();
			}
			button_Backup.Enabled = false;
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}
	}
}
