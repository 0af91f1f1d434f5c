using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Win32;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// 	Summary description for ReportScheduleInitForm.
	/// </summary>
	public class ReportScheduleInitForm : WinFormView
	{
		private System.Windows.Forms.Button					nextButton;
		private System.Windows.Forms.Button					cancelButton;
		private System.Windows.Forms.PictureBox				obrefenPictureBox;
		private System.Windows.Forms.Label					detailsLabel;
		private System.Windows.Forms.Label					label_Header;
		private System.Windows.Forms.Label					label_Description;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Default c'tor
		/// </summary>
		public ReportScheduleInitForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// For this culture the page is mirrored right-to-left, as on the delivery page.
			if( CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW )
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

		/// <summary>
		/// Accessor for the view's controller
		/// </summary>
		private CReportScheduleController myController
		{
			get
			{
				// This cast requires the view's controller to be a CReportScheduleController.
				return (CReportScheduleController)Controller;
			}
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportScheduleInitForm));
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
			// ReportScheduleInitForm
			// 
			this.AcceptButton = this.nextButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.cancelButton;
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label_Description,
																		  this.label_Header,
																		  this.cancelButton,
																		  this.nextButton,
																		  this.detailsLabel,
																		  this.obrefenPictureBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportScheduleInitForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportScheduleInitForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.obrefenPictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		
		#region Event Handlers

		/// <summary>
		/// Event handler for the "Next >" Button click
		/// </summary>     
		private void OnNextButtonClick(object sender, System.EventArgs e)
		{
			// The intro page collects no input, so it moves on without saving anything.
			myController.ShowNextStep();
		}
		
		/// <summary>
		/// Event handler for the "Cancel" Button click
		/// </summary> 
		private void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			// Controller state is released before the form closes.
			myController.CleanUp();
			this.Close();
		}

		/// <summary>
		/// Applies the form theme and registers this form as the current wizard form.
		/// </summary>
		private void ReportScheduleInitForm_Load(object sender, System.EventArgs e)
		{
			//set the form Theme to be XP theme
			try
			{
				CUATClientController instance = CUATClientController.GetInstance();
				if (instance != null)
					instance.SetFormsToXPStyle(this.Controls);
			}
			catch{}
			// This marks the intro page as the current wizard form. Later pages replace this value
			// when they load.
			CUATMainForm.currReportWizardForm = this;
		}	
		#endregion
	}
}
