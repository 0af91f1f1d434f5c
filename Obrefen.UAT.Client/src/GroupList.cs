using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Picks one or more names (groups or users) from a list. The caller fills GroupslistBox, sets
	/// Printerlabel and the title, and reads the selection after DialogResult.OK.
	/// </summary>
	public class GroupList : System.Windows.Forms.Form
	{
		/// <summary>
		/// The names to choose from. Several items can be selected unless the caller sets
		/// SelectionMode.One.
		/// </summary>
		public System.Windows.Forms.ListBox GroupslistBox;
		/// <summary>
		/// Tells what the selection is for.
		/// </summary>
		public System.Windows.Forms.Label Printerlabel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public GroupList()
		{
			InitializeComponent();
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}

		private void InitializeComponent()
		{
			this.Printerlabel = new System.Windows.Forms.Label();
			this.GroupslistBox = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.Printerlabel.Location = new Point(12, 9);
			this.Printerlabel.Size = new Size(300, 32);
			this.Printerlabel.Name = "Printerlabel";

			this.GroupslistBox.Location = new Point(12, 44);
			this.GroupslistBox.Size = new Size(300, 160);
			this.GroupslistBox.SelectionMode = SelectionMode.MultiExtended;
			this.GroupslistBox.Name = "GroupslistBox";
			this.GroupslistBox.DoubleClick += new System.EventHandler(this.GroupslistBox_DoubleClick);

			this.buttonOK.Location = new Point(156, 214);
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

			this.buttonCancel.Location = new Point(237, 214);
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";

			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(324, 249);
			this.Controls.Add(this.Printerlabel);
			this.Controls.Add(this.GroupslistBox);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "GroupList";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// OK needs at least one selected name.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			if (GroupslistBox.SelectedItems.Count > 0)
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		private void GroupslistBox_DoubleClick(object sender, System.EventArgs e)
		{
			buttonOK_Click(sender, e);
		}
	}
}
