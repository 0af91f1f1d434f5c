/*
 * Opening page of the reports wizard. It mirrors its layout for Hebrew users and sends the Next
 * button to the reports controller's ShowNextStep. Cancel has the controller run CleanUp before
 * the form closes. On load it applies XP styling through the client controller singleton, ignoring
 * any failure, and stores itself in CUATMainForm.currReportWizardForm.
 */
namespace Obrefen.UAT.Client
{
	using System;
	using System.Windows.Forms;
	using Microsoft.ApplicationBlocks.UIProcess;
	using Obrefen.UAT.BusinessObjects;

	public class ReportsInitForm : WinFormView
	{
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.PictureBox obrefenPictureBox;
		private System.Windows.Forms.Label detailsLabel;
		private System.Windows.Forms.Label label_Header;
		private System.Windows.Forms.Label label_Description;
		private System.ComponentModel.Container components = null;


		public ReportsInitForm()
		{
			//
			// Required for Win Form Designer support
			//
			InitializeComponent();

			// RightToLeftLayout only mirrors the form when RightToLeft is Yes, so both are set.
			if(CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW) 
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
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


		private CReportsController myController 
		{
			get
			{
				// The cast throws InvalidCastException if this view was given a controller of
				// another type.
				return (CReportsController) base.Controller;
			}
		}

        
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsInitForm));
			this.obrefenPictureBox = new System.Windows.Forms.PictureBox();
			this.detailsLabel = new System.Windows.Forms.Label();
			this.nextButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.label_Header = new System.Windows.Forms.Label();
			this.label_Description = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.obrefenPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// obrefenPictureBox
			// 
			resources.ApplyResources(this.obrefenPictureBox, "obrefenPictureBox");
			this.obrefenPictureBox.Name = "obrefenPictureBox";
			this.obrefenPictureBox.TabStop = false;
			// 
			// detailsLabel
			// 
			this.detailsLabel.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.detailsLabel, "detailsLabel");
			this.detailsLabel.Name = "detailsLabel";
			// 
			// nextButton
			// 
			resources.ApplyResources(this.nextButton, "nextButton");
			this.nextButton.Name = "nextButton";
			this.nextButton.Click += new System.EventHandler(this.OnNextButtonClick);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
			// 
			// label_Header
			// 
			this.label_Header.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.label_Header, "label_Header");
			this.label_Header.Name = "label_Header";
			// 
			// label_Description
			// 
			this.label_Description.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.label_Description, "label_Description");
			this.label_Description.Name = "label_Description";
			// 
			// ReportsInitForm
			// 
			this.AcceptButton = this.nextButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.cancelButton;
			this.ControlBox = false;
			this.Controls.Add(this.label_Description);
			this.Controls.Add(this.label_Header);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.detailsLabel);
			this.Controls.Add(this.obrefenPictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportsInitForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportsInitForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.obrefenPictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion


		#region Control actions
		private void OnNextButtonClick(object sender, System.EventArgs e)
		{
			myController.ShowNextStep();		
		}

		private void OnCancelButtonClick(object sender, System.EventArgs e)
		{				
			myController.CleanUp();
			this.Close();
		}
		#endregion

		private void ReportsInitForm_Load(object sender, System.EventArgs e)
		{
			// Styling failures are swallowed so that they neither stop the load nor skip the
			// registration below.
			try
			{
				CUATClientController UatController=CUATClientController.GetInstance();
				if(UatController!=null)
				{
					UatController.SetFormsToXPStyle(this.Controls);
				}
			}
			catch
			{
				//do nothing
			}

			CUATMainForm.currReportWizardForm = this; // so that this form can be closed from the mainform
		}
	}
}
