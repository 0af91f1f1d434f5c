/*
 * Lets the user delete saved views through the shared controller. On load it asks the controller
 * for all layout names, leaves out the two built-in ones, fills the list and selects the first
 * entry. Delete asks for confirmation, calls the controller, and removes the entry from the list
 * only when the server returns 0. Result 0 means success, -1 shows no message, and any other code
 * goes to DisplayError.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// View > Delete: lists the saved views and deletes the chosen one on the server. The two
	/// built-in views are not offered.
	/// </summary>
	public class CustomViewDeleteForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBoxViews;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonClose;
		/// <summary>
		/// Every form gets the same instance from GetInstance, so this form shares the session
		/// state used by the rest of the client.
		/// </summary>
		CUATClientController Controller = CUATClientController.GetInstance();

		public CustomViewDeleteForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent so that the mirroring applies to controls that
			// already exist.
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}

		private void InitializeComponent()
		{
			this.listBoxViews = new System.Windows.Forms.ListBox();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.listBoxViews.Location = new Point(12, 12);
			this.listBoxViews.Size = new Size(260, 160);
			this.listBoxViews.Name = "listBoxViews";

			this.buttonDelete.Location = new Point(116, 182);
			this.buttonDelete.Size = new Size(75, 23);
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);

			this.buttonClose.Location = new Point(197, 182);
			this.buttonClose.Size = new Size(75, 23);
			this.buttonClose.Text = "Close";
			this.buttonClose.DialogResult = DialogResult.Cancel;
			this.buttonClose.Name = "buttonClose";

			this.CancelButton = this.buttonClose;
			this.ClientSize = new Size(284, 217);
			this.Controls.Add(this.listBoxViews);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "CustomViewDeleteForm";
			this.Text = "Delete View";
			this.Load += new System.EventHandler(this.CustomViewDeleteForm_Load);
			this.ResumeLayout(false);
		}

		private void CustomViewDeleteForm_Load(object sender, System.EventArgs e)
		{
			string[] viewNames;
			listBoxViews.Items.Clear();
			int result = Controller.GetLayoutNames(out viewNames);
			if (result == 0 && viewNames != null)
			{
				foreach (string viewName in viewNames)
				{
					// The comparison is exact and case-sensitive, so only these two spellings are
					// hidden.
					if (viewName != "Printer Default Views" && viewName != "User Default Views")
					{
						listBoxViews.Items.Add(viewName);
					}
				}
			}
			else if (result != 0 && result != -1)
			{
				CUATClientController.DisplayError(result);
			}
			// Selecting the first entry keeps SelectedItem non-null, so Delete has something to
			// act on. An empty list disables Delete.
			if (listBoxViews.Items.Count > 0)
				listBoxViews.SelectedIndex = 0;
			buttonDelete.Enabled = (listBoxViews.Items.Count > 0);
		}

		/// <summary>
		/// Asks before deleting the selected view; on success it leaves the list.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			if (listBoxViews.SelectedItem == null)
				return;
			string viewName = listBoxViews.SelectedItem.ToString();
			DialogResult answer;
			// For Hebrew the prompt is right-aligned and read right to left.
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{
				answer = MessageBox.Show(CUATMainForm.stringTableRes.GetString("DELETE_SELECTED_VIEW") + " " + viewName + " ?", "Usage Analysis Tool",
					MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
			}
			else
			{
				answer = MessageBox.Show(CUATMainForm.stringTableRes.GetString("DELETE_SELECTED_VIEW") + " " + viewName + " ?", "Usage Analysis Tool", MessageBoxButtons.OKCancel);
			}
			if (answer != DialogResult.OK)
				return;

			int result = Controller.DeleteView(viewName);
			if (result == 0)
			{
				// Items.Remove drops the first entry equal to the name. The selection and the
				// button state are then reset the same way as on load.
				listBoxViews.Items.Remove(viewName);
				if (listBoxViews.Items.Count > 0)
					listBoxViews.SelectedIndex = 0;
				buttonDelete.Enabled = (listBoxViews.Items.Count > 0);
			}
			else if (result != -1)
			{
				CUATClientController.DisplayError(result);
			}
		}
	}
}
