/*
 * Collects printer IP addresses in a list and sends them in one call to the client controller for
 * the group selected in PrinterTreeView. Add checks each typed address with BasicLevel and never
 * lists one twice. OK passes the whole list and closes the dialog only when the controller returns
 * 0. The caller must set PrinterTreeView before OK is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Adds printers to the selected custom group by their IP addresses. The caller sets
	/// PrinterTreeView; its selected node is the group.
	/// </summary>
	public class AddPrintersByIP : System.Windows.Forms.Form
	{
		/// <summary>
		/// The main window's printer tree; its selected node names the group.
		/// </summary>
		public System.Windows.Forms.TreeView PrinterTreeView;
		private System.Windows.Forms.Label labelIP;
		private System.Windows.Forms.TextBox textBoxIP;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Label labelIPList;
		private System.Windows.Forms.ListBox listBoxIP;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// The shared controller from GetInstance; the dialog's server call goes through it.
		/// </summary>
		CUATClientController Controller = CUATClientController.GetInstance();

		public AddPrintersByIP()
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
			this.labelIP = new System.Windows.Forms.Label();
			this.textBoxIP = new System.Windows.Forms.TextBox();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.labelIPList = new System.Windows.Forms.Label();
			this.listBoxIP = new System.Windows.Forms.ListBox();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.labelIP.Location = new Point(12, 12);
			this.labelIP.Size = new Size(220, 18);
			this.labelIP.Text = CUATMainForm.stringTableRes.GetString("PRINTER_IP_ADDRESS");
			this.labelIP.Name = "labelIP";

			this.textBoxIP.Location = new Point(12, 32);
			this.textBoxIP.Size = new Size(220, 20);
			this.textBoxIP.Name = "textBoxIP";

			this.buttonAdd.Location = new Point(242, 30);
			this.buttonAdd.Size = new Size(75, 23);
			this.buttonAdd.Text = "Add";
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);

			this.labelIPList.Location = new Point(12, 62);
			this.labelIPList.Size = new Size(220, 18);
			this.labelIPList.Text = CUATMainForm.stringTableRes.GetString("PRINTER_IP_ADDRESS_LIST");
			this.labelIPList.Name = "labelIPList";

			this.listBoxIP.Location = new Point(12, 82);
			this.listBoxIP.Size = new Size(220, 130);
			this.listBoxIP.Name = "listBoxIP";

			this.buttonRemove.Location = new Point(242, 82);
			this.buttonRemove.Size = new Size(75, 23);
			this.buttonRemove.Text = "Remove";
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);

			this.buttonOK.Location = new Point(161, 222);
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

			this.buttonCancel.Location = new Point(242, 222);
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";

			this.AcceptButton = this.buttonAdd;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(329, 257);
			this.Controls.Add(this.labelIP);
			this.Controls.Add(this.textBoxIP);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.labelIPList);
			this.Controls.Add(this.listBoxIP);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "AddPrintersByIP";
			this.Text = CUATMainForm.stringTableRes.GetString("ADD_PRINTER_BY_IP");
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Syntax check of a dotted IPv4 address: four decimal parts, each 0 to 255.
		/// </summary>
		public static bool BasicLevel(string ipAddress)
		{
			if (ipAddress == null)
				return false;
			string[] parts = ipAddress.Split('.');
			if (parts.Length != 4)
				return false;
			foreach (string part in parts)
			{
				if (part.Length == 0 || part.Length > 3)
					return false;
				foreach (char c in part)
				{
					// Only ASCII digits get past this loop, so the Convert below never throws, and
					// three digits cannot overflow.
					if (c < '0' || c > '9')
						return false;
				}
				if (Convert.ToInt32(part) > 255)
					return false;
			}
			return true;
		}

		private void ShowMessage(string key)
		{
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{
				MessageBox.Show(CUATMainForm.stringTableRes.GetString(key), "Usage Analysis Tool", MessageBoxButtons.OK,
					MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
			}
			else
			{
				MessageBox.Show(CUATMainForm.stringTableRes.GetString(key), "Usage Analysis Tool");
			}
		}

		/// <summary>
		/// Puts the typed address on the list: fewer than four parts is INCOMPLETE_IP, any other
		/// bad syntax INVALID_IP; an address already listed is selected instead.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			string ipAddress = textBoxIP.Text.Trim();
			if (ipAddress == string.Empty)
				return;
			// Fewer than four dot-separated parts is reported as incomplete; five or more parts,
			// or a bad part, falls through to BasicLevel and gives INVALID_IP.
			if (ipAddress.Split('.').Length < 4)
			{
				ShowMessage("INCOMPLETE_IP");
			}
			else if (!BasicLevel(ipAddress))
			{
				ShowMessage("INVALID_IP");
			}
			else
			{
				int index = listBoxIP.Items.IndexOf(ipAddress);
				if (index < 0)
					index = listBoxIP.Items.Add(ipAddress);
				listBoxIP.SelectedIndex = index;
				textBoxIP.Text = "";
			}
			textBoxIP.Focus();
		}

		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			if (listBoxIP.SelectedIndex >= 0)
			{
				listBoxIP.Items.RemoveAt(listBoxIP.SelectedIndex);
			}
		}

		/// <summary>
		/// Sends the listed addresses to the server for the selected group. An empty list is
		/// INVALID_IP_LIST; on an error the dialog stays open.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			if (listBoxIP.Items.Count == 0)
			{
				ShowMessage("INVALID_IP_LIST");
				return;
			}
			string[] ipAddresses = new string[listBoxIP.Items.Count];
			listBoxIP.Items.CopyTo(ipAddresses, 0);

			this.Cursor = Cursors.WaitCursor;
			// A result of 0 closes the dialog with OK. A result of -1 shows nothing, and any other
			// code goes to DisplayError. On any nonzero result the dialog stays open.
			int result = Controller.AddPrintersByIP(ipAddresses, PrinterTreeView);
			this.Cursor = Cursors.Default;
			if (result == 0)
			{
				this.DialogResult = DialogResult.OK;
			}
			else if (result != -1)
			{
				CUATClientController.DisplayError(result);
			}
		}
	}
}
