using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Page of a delete wizard: lists names from the controller and deletes the chosen one after
	/// the user confirms. The derived page supplies the controller calls and its .resx texts.
	/// </summary>
	public abstract class WizardDeleteForm : WinFormView
	{
		private System.Windows.Forms.Label titleLabel;
		private RTLGroupBox wizardGroupBox;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.ListBox nameListBox;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected WizardDeleteForm()
		{
			InitializeComponent();

			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{
				RightToLeft = RightToLeft.Yes;
				RightToLeftLayout = true;
				wizardGroupBox.RightToLeft = RightToLeft.Yes;
				wizardGroupBox.Mirrored = true;

				titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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

		#region Calls to the Controller
		/// <summary>
		/// The code the controller returns when the server cannot be reached.
		/// </summary>
		protected abstract enErrorCodes LostConnectionCode { get; }

		/// <summary>
		/// Fetches the names to list.
		/// </summary>
		protected abstract enErrorCodes GetNames(out string[] names);

		/// <summary>
		/// Deletes the named item.
		/// </summary>
		protected abstract enErrorCodes DeleteName(string name);

		/// <summary>
		/// Goes back to the previous wizard page.
		/// </summary>
		protected abstract void ShowPreviousStep();

		/// <summary>
		/// Ends the wizard's session on the controller.
		/// </summary>
		protected abstract void CleanUp();
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(GetType());
			this.titleLabel = new System.Windows.Forms.Label();
			this.wizardGroupBox = new RTLGroupBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameListBox = new System.Windows.Forms.ListBox();
			this.backButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.wizardGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// wizardGroupBox
			// 
			this.wizardGroupBox.Controls.Add(this.nameListBox);
			this.wizardGroupBox.Controls.Add(this.nameLabel);
			resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
			this.wizardGroupBox.Name = "wizardGroupBox";
			this.wizardGroupBox.TabStop = false;
			// 
			// nameLabel
			// 
			resources.ApplyResources(this.nameLabel, "nameLabel");
			this.nameLabel.Name = "nameLabel";
			// 
			// nameListBox
			// 
			resources.ApplyResources(this.nameListBox, "nameListBox");
			this.nameListBox.Name = "nameListBox";
			this.nameListBox.SelectedIndexChanged += new System.EventHandler(this.nameListBox_SelectedIndexChanged);
			// 
			// backButton
			// 
			resources.ApplyResources(this.backButton, "backButton");
			this.backButton.Name = "backButton";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// deleteButton
			// 
			resources.ApplyResources(this.deleteButton, "deleteButton");
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// WizardDeleteForm
			// 
			this.AcceptButton = this.deleteButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.cancelButton;
			this.ControlBox = false;
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.wizardGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = GetType().Name;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.WizardDeleteForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void WizardDeleteForm_Load(object sender, System.EventArgs e)
		{
			// Styling failures are ignored so the page still opens.
			try { CUATClientController.GetInstance().SetFormsToXPStyle( this.Controls ); } catch { }

			CUATMainForm.currReportWizardForm = this;

			RefreshNameList();
		}

		/// <summary>
		/// Fills the list from GetNames. A lost connection ends the wizard; another error is shown
		/// and leaves the list empty.
		/// </summary>
		private void RefreshNameList()
		{
			nameListBox.Items.Clear();
			deleteButton.Enabled = false;

			string[] names;
			enErrorCodes retval = GetNames(out names);
			if (retval == LostConnectionCode)
			{
				CUATClientController.DisplayError( (int)retval );
				CleanUp();
				this.Close();
				return;
			}
			else if (retval != enErrorCodes.NONE)
			{
				CUATClientController.DisplayError( (int)retval );
				return;
			}

			if (names != null)
			{
				foreach (string name in names)
					nameListBox.Items.Add(name);
			}
		}

		private void nameListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			deleteButton.Enabled = (nameListBox.SelectedItem != null);
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			ShowPreviousStep();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			CleanUp();
			this.Close();
		}

		/// <summary>
		/// Asks CONFIRM_DELETE, then deletes the chosen name. Success or a lost connection ends the
		/// wizard; another error (e.g. a report a schedule uses) is shown and the page stays.
		/// </summary>
		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			if (nameListBox.SelectedItem == null)
				return;
			string name = nameListBox.SelectedItem.ToString();

			DialogResult dlgResult;
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
				dlgResult = MessageBox.Show(CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE") + name, CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE_TITLE"), MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
			else
				dlgResult = MessageBox.Show(CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE") + name, CUATMainForm.stringTableRes.GetString("CONFIRM_DELETE_TITLE"), MessageBoxButtons.OKCancel);
			if (dlgResult != DialogResult.OK)
				return;

			enErrorCodes retval = DeleteName(name);
			if (retval != enErrorCodes.NONE)
			{
				CUATClientController.DisplayError( (int)retval );
				if (retval != LostConnectionCode)
					return;
			}

			CleanUp();
			this.Close();
		}
	}
}
