/*
 * First page of the report schedule wizard: lists report names from CReportScheduleController in a
 * tree and records the chosen one in the controller's shared reportSchedule object. Load registers
 * this form as the current wizard form on CUATMainForm, fills the tree, and then reselects any
 * report already stored in reportSchedule, so returning to this page keeps the earlier choice.
 * Next and Back write the selection into reportSchedule before asking the controller to move.
 * Cancel clears the controller state and closes the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Summary description for ReportScheduleCreateForm.
	/// </summary>
    public class ReportScheduleCreateForm : WinFormView
    {
		private System.Windows.Forms.Label titleLabel;
		private RTLGroupBox wizardGroupBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Label reportLabel;
		private System.Windows.Forms.TreeView reportTreeView;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public ReportScheduleCreateForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Under the Hebrew locale the form, group box and tree are mirrored, and the title is
            // centred.
            if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
            {
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
                wizardGroupBox.RightToLeft = RightToLeft.Yes;
                wizardGroupBox.Mirrored = true;

                reportTreeView.RightToLeft = RightToLeft.Yes;
                reportTreeView.RightToLeftLayout = true;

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

        #region Accessor for the Controller
        /// <summary>
        /// Casts the view's Controller to the schedule controller. If the form is attached to any
        /// other controller type, the cast throws InvalidCastException.
        /// </summary>
        private CReportScheduleController CReportScheduleController
        {
            get
            {
                return (CReportScheduleController)Controller;
            }
        }
        #endregion


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportScheduleCreateForm));
			this.titleLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.wizardGroupBox = new RTLGroupBox();
			this.reportTreeView = new System.Windows.Forms.TreeView();
			this.reportLabel = new System.Windows.Forms.Label();
			this.wizardGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.ForeColor = System.Drawing.Color.White;
			this.titleLabel.Name = "titleLabel";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// nextButton
			// 
			resources.ApplyResources(this.nextButton, "nextButton");
			this.nextButton.Name = "nextButton";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// backButton
			// 
			resources.ApplyResources(this.backButton, "backButton");
			this.backButton.Name = "backButton";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// wizardGroupBox
			// 
			this.wizardGroupBox.Controls.Add(this.reportTreeView);
			this.wizardGroupBox.Controls.Add(this.reportLabel);
			resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
			this.wizardGroupBox.Name = "wizardGroupBox";
			this.wizardGroupBox.TabStop = false;
			// 
			// reportTreeView
			// 
			resources.ApplyResources(this.reportTreeView, "reportTreeView");
			this.reportTreeView.ItemHeight = 16;
			this.reportTreeView.Name = "reportTreeView";
			this.reportTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.reportTreeView_AfterSelect);
			// 
			// reportLabel
			// 
			resources.ApplyResources(this.reportLabel, "reportLabel");
			this.reportLabel.Name = "reportLabel";
			// 
			// ReportScheduleCreateForm
			// 
			this.AcceptButton = this.nextButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.cancelButton;
			this.ControlBox = false;
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.wizardGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportScheduleCreateForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportScheduleCreateForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		#region Event Handlers


        /// <summary>
        /// The controller is cleaned up before the form closes, so a later wizard run does not
        /// start from this one's state.
        /// </summary>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            this.CReportScheduleController.CleanUp();
			this.Close();
        }

        /// <summary>
        /// ShowNextStep runs only if SaveSettings returns true.
        /// </summary>
        private void nextButton_Click(object sender, System.EventArgs e)
        {
            // Save the settings provided by the user first..
            if (SaveSettings())
                this.CReportScheduleController.ShowNextStep();
        }

        private void backButton_Click(object sender, System.EventArgs e)
        {
            // Save the settings provided by the user first..
            if (SaveSettings())
                this.CReportScheduleController.ShowPreviousStep();
        }
        #endregion


        #region Private Helper Methods
        /// <summary>
        /// Creates reportSchedule on the controller when it is null, so later pages share the same
        /// object. Both reportName and reportScheduleName receive the selected node's text, whether
        /// that node is a report or the root header. With nothing selected, both are set to null.
        /// </summary>
        private bool SaveSettings()
        {
			ReportSchedule reportSchedule = CReportScheduleController.reportSchedule;
            if (reportSchedule == null)
				reportSchedule = CReportScheduleController.reportSchedule = new ReportSchedule();

            if (reportSchedule != null)
            {
                if ( reportTreeView.SelectedNode != null && reportTreeView.SelectedNode.Text != null )
                    reportSchedule.reportName = reportTreeView.SelectedNode.Text; 
                else
                    reportSchedule.reportName = null;
            }
            else
                return false;

            if ( reportTreeView.SelectedNode != null && reportTreeView.SelectedNode.Text != null )
                reportSchedule.reportScheduleName = reportTreeView.SelectedNode.Text;
            else
                reportSchedule.reportScheduleName = null;

            return true;
        }
        #endregion


		/// <summary>
		/// The order matters. UpdateTreeControl selects the stored report among the nodes that
		/// RefreshTreeView has just created, so it must run second.
		/// </summary>
		private void ReportScheduleCreateForm_Load(object sender, System.EventArgs e)
		{
			try { CUATClientController.GetInstance().SetFormsToXPStyle( this.Controls ); } catch { }

			CUATMainForm.currReportWizardForm = this;

			RefreshTreeView();
			UpdateTreeControl();
		}


		/// <summary>
		/// Only child nodes are reports. The root header has no Parent, so selecting it, or
		/// clearing the selection, disables Next.
		/// </summary>
		private void reportTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (reportTreeView.SelectedNode != null && reportTreeView.SelectedNode.Parent != null)
				nextButton.Enabled = true;
			else
				nextButton.Enabled = false;
		}

		private void RefreshTreeView ()
		{
			// On success this fills CReportScheduleController.reportNames, which is read further
			// down.
			enErrorCodes retval = this.CReportScheduleController.GetAllReportNames();

			// Lost connection or an expired license ends the wizard: the error is shown, the
			// controller is cleaned up and the form closes. Other nonzero codes show the error and
			// leave the tree as it was.
			if ( retval == enErrorCodes.UAT_NOT_CONNECTED_TO_SERVER ||
				retval == enErrorCodes.UAT_LICENSE_EXPIRED)
			{
				CUATClientController.DisplayError( (int)retval );
				this.CReportScheduleController.CleanUp();
				this.Close();
			}
			else if ( retval != enErrorCodes.UAT_OK )
			{
				CUATClientController.DisplayError( (int)retval );
				return;
			}
			else
			{

				// Rebuilds the tree with a single root holding the localized header text, or empty
				// text if the string is missing. Each report is a child of that root; for example,
				// names "Usage" and "Cost" give one root with two children.
				this.reportTreeView.Nodes.Clear();

				string s = CUATMainForm.stringTableRes.GetString( "SHOW_REPORT_OPTIONS_DLG_TREEHEADER" );
				if ( s != null && s != "" )
					this.reportTreeView.Nodes.Add( s );
				else
					this.reportTreeView.Nodes.Add( "" );

				foreach (string reportName in CReportScheduleController.reportNames)
					this.reportTreeView.Nodes[0].Nodes.Add( new TreeNode (reportName) );
                
				this.reportTreeView.AllowDrop = false;
				// With HideSelection off, the chosen report stays highlighted after the tree loses
				// focus.
				this.reportTreeView.HideSelection = false;
			}
		}

		/// <summary>
		/// Matches by exact text, and the first child whose text equals the stored reportName is
		/// selected. That selection raises AfterSelect, which enables Next. With no match, or with
		/// an empty stored name, nothing is selected.
		/// </summary>
		private void UpdateTreeControl()
		{
			if ( CReportScheduleController.reportSchedule != null &&                
				CReportScheduleController.reportSchedule.reportName != null &&
				CReportScheduleController.reportSchedule.reportName != "" &&
				this.reportTreeView.Nodes.Count > 0)
			{
				foreach (TreeNode reportNameNode in this.reportTreeView.Nodes[0].Nodes)
				{
					if (reportNameNode.Text == CReportScheduleController.reportSchedule.reportName)
					{
						this.reportTreeView.SelectedNode = reportNameNode;
						break;
					}
				}
			}
		}
    }
}
