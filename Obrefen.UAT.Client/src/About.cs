/*
 * A fixed-size dialog showing the product name and this assembly's version, mirrored right-to-left
 * when the user culture is Hebrew.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Help > About: the program's name and version.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelProduct;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Button buttonOK;

		public About()
		{
			InitializeComponent();
			// RightToLeftLayout mirrors the form only when RightToLeft is Yes, so both are set.
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}

		private void InitializeComponent()
		{
			this.labelProduct = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.labelProduct.Location = new Point(16, 16);
			this.labelProduct.Size = new Size(300, 20);
			this.labelProduct.Text = "Usage Analysis Tool";
			this.labelProduct.Name = "labelProduct";

			this.labelVersion.Location = new Point(16, 40);
			this.labelVersion.Size = new Size(300, 20);
			this.labelVersion.Text = typeof(About).Assembly.GetName().Version.ToString();
			this.labelVersion.Name = "labelVersion";

			this.buttonOK.Location = new Point(241, 72);
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Name = "buttonOK";

			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new Size(332, 108);
			this.Controls.Add(this.labelProduct);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "About";
			this.Text = CUATMainForm.stringTableRes.GetString("ABOUT_UAT");
			this.ResumeLayout(false);
		}
	}
}
