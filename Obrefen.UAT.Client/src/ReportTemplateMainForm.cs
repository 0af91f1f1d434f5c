/*
 * Runs the first report-template wizard step: a tree of default and custom template names, a name
 * box, and buttons to create, edit or delete a template. The handlers read and write shared state
 * on the controller cast from the base view's Controller (the template name, both name lists, the
 * template data). They then move the wizard on with ShowNextStep or back with ShowPreviousStep.
 * Each server call returns a status code, and a missing-session status makes the form clean up the
 * controller and close. On load the form fetches both name lists, fills a table of localized
 * default names, then builds the tree.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;

using Obrefen.UAT.BusinessObjects;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// The View class to be used in the MVC Pattern implemented
	/// in the Common Uat GUI
	/// </summary>
	public class ReportTemplateMainForm : WinFormView
	{
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Button createButton;
        private System.Windows.Forms.Button editButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.TreeView templatesTreeView;
        private System.Windows.Forms.TextBox newTemplateTextBox;
        private System.Windows.Forms.Label templateNameHeaderLabel;
        private System.Windows.Forms.Label templatesHeaderLabel;
        private System.Windows.Forms.GroupBox wizardGroupBox;
        
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Maps each localized default template name to its resource key, rebuilt by
        /// UpdateTemplateNamesToTable each time it gets a good status from both name fetches.
        /// </summary>
        private Hashtable defaultTemplates = new Hashtable();
        private Hashtable customTemplates = new Hashtable();
		
		/// <summary>
		/// Constructor for the ReportTemplateMainForm class
		/// </summary>
		public ReportTemplateMainForm() 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Only a Hebrew user culture mirrors the form and the tree; every other culture keeps
			// the designer's left-to-right layout.
			if(CUATMainForm.currentUserCulture.LCID == AppConst.HEBREW_CULTURE)	    
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
				// The title is centred so it reads the same in the mirrored layout.
				titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				templatesTreeView.RightToLeft = RightToLeft.Yes;
				templatesTreeView.RightToLeftLayout = true;
			}
		}

		/// <summary>
		/// Dispose the form
		/// Called by the dispose method of the WinFormView
		/// </summary>
		/// <param name="disposing">disposing status</param>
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
		
		/// <summary>
		/// Get the Controller object corresponding to this View
		/// </summary>
		private CTemplateController CTemplateController
		{
			get
			{
				// The base view holds the controller as a general Controller, so the cast gives
				// access to the template-specific members used by every handler here.
				return( (CTemplateController) Controller ); // Controller is a property of the WinformView class
			}
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportTemplateMainForm));
            this.titleLabel = new System.Windows.Forms.Label();
            this.templatesHeaderLabel = new System.Windows.Forms.Label();
            this.templatesTreeView = new System.Windows.Forms.TreeView();
            this.createButton = new System.Windows.Forms.Button();
            this.editButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.templateNameHeaderLabel = new System.Windows.Forms.Label();
            this.newTemplateTextBox = new System.Windows.Forms.TextBox();
            this.wizardGroupBox = new System.Windows.Forms.GroupBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.ForeColor = System.Drawing.Color.White;
            this.titleLabel.Name = "titleLabel";
            // 
            // templatesHeaderLabel
            // 
            resources.ApplyResources(this.templatesHeaderLabel, "templatesHeaderLabel");
            this.templatesHeaderLabel.Name = "templatesHeaderLabel";
            // 
            // templatesTreeView
            // 
            this.templatesTreeView.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.templatesTreeView, "templatesTreeView");
            this.templatesTreeView.ItemHeight = 16;
            this.templatesTreeView.Name = "templatesTreeView";
            this.templatesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewAfterSelect);
            // 
            // createButton
            // 
            resources.ApplyResources(this.createButton, "createButton");
            this.createButton.Name = "createButton";
            this.createButton.Click += new System.EventHandler(this.OnCreateNewButtonClick);
            // 
            // editButton
            // 
            resources.ApplyResources(this.editButton, "editButton");
            this.editButton.Name = "editButton";
            this.editButton.Click += new System.EventHandler(this.OnEditButtonClick);
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Click += new System.EventHandler(this.OnDeleteButtonClick);
            // 
            // templateNameHeaderLabel
            // 
            resources.ApplyResources(this.templateNameHeaderLabel, "templateNameHeaderLabel");
            this.templateNameHeaderLabel.Name = "templateNameHeaderLabel";
            // 
            // newTemplateTextBox
            // 
            resources.ApplyResources(this.newTemplateTextBox, "newTemplateTextBox");
            this.newTemplateTextBox.Name = "newTemplateTextBox";
            this.newTemplateTextBox.TextChanged += new System.EventHandler(this.newTemplateTextBox_TextChanged);
            // 
            // wizardGroupBox
            // 
            resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
            this.wizardGroupBox.Name = "wizardGroupBox";
            this.wizardGroupBox.TabStop = false;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // backButton
            // 
            resources.ApplyResources(this.backButton, "backButton");
            this.backButton.Name = "backButton";
            this.backButton.Click += new System.EventHandler(this.OnBackButtonClick);
            // 
            // ReportTemplateMainForm
            // 
            this.AcceptButton = this.createButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.newTemplateTextBox);
            this.Controls.Add(this.templateNameHeaderLabel);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.createButton);
            this.Controls.Add(this.templatesTreeView);
            this.Controls.Add(this.templatesHeaderLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.wizardGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportTemplateMainForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ReportTemplateMainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private void ReportTemplateMainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Any exception while applying the XP style is swallowed, so a styling failure
                // never stops the form from loading.
                CUATClientController lController = CUATClientController.GetInstance();
                if (lController != null)
                {
                    lController.SetFormsToXPStyle(this.Controls);
                }
            }
            catch
            {
            }

            // Publishes this form on the main form's static field as the current report wizard
            // form.
            CUATMainForm.currReportWizardForm = this;

            // A name already held by the controller is put back in the box, and the TextChanged
            // check then sets Create's state; with no name held, Create stays disabled until the
            // user types one.
            if (CTemplateController.reportTemplateName != null)
            {
                newTemplateTextBox.Text = CTemplateController.reportTemplateName;
            }
            else
            {
                createButton.Enabled = false;
            }

            // The table is filled before the tree is built, and each of the two calls fetches both
            // name lists again.
            UpdateTemplateNamesToTable();
            RefreshTreeView();
        }

		
		/// <summary>
		/// OnCancelButtonClicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCancelButtonClick(object sender, System.EventArgs e)
		{
            // CleanUp runs before Close so the controller's state is released while the form still
            // exists.
            this.CTemplateController.CleanUp();
            this.Close();
		}

        private void OnBackButtonClick(object sender, System.EventArgs e)
        {
            this.CTemplateController.ShowPreviousStep();
        }

		private void OnTreeViewAfterSelect(object sender, TreeViewEventArgs e)
		{
            // A root node is a category header, not a template, so Edit and Delete are turned off
            // and Create depends only on whether the box holds non-blank text.
            if (e.Node.Parent == null)
            {
                editButton.Enabled = false;
                deleteButton.Enabled = false;

                if (newTemplateTextBox.Text == null || newTemplateTextBox.Text.Trim() == "")
                    createButton.Enabled = false;
                else
                    createButton.Enabled = true;
            }
            else
            {
                // Copying the node's text into the box raises TextChanged, which re-runs the
                // Create check against the custom names.
                newTemplateTextBox.Text = e.Node.Text;

                string customStringText = CUATMainForm.stringTableRes.GetString("CUSTOM_REPORT_TEMPLATES");
                if (customStringText != null && customStringText != "")
                {
                    // Edit and Delete are enabled only under the custom header, matched by its
                    // localized text. If that resource string is null or empty, neither button
                    // changes state.
                    if (e.Node.Parent.Text == customStringText)
                    {
                        editButton.Enabled = true;
                        deleteButton.Enabled = true;
                    }
                    else
                    {
                        editButton.Enabled = false;
                        deleteButton.Enabled = false;
                    }
                }
            }
		}

        private void newTemplateTextBox_TextChanged(object sender, EventArgs e)
        {
            // Create is enabled only when the name is non-blank and not an exact, case-sensitive
            // match of a custom name. With a custom "Sales", typing "Sales" disables it but
            // "sales" enables it. Default names are not checked.
            if (newTemplateTextBox.Text == null || newTemplateTextBox.Text.Trim() == "")
            {
                createButton.Enabled = false;
                return;
            }

            foreach (string customTemplateName in CTemplateController.customTemplateNames)
            {
                if (customTemplateName == newTemplateTextBox.Text)
                {
                    createButton.Enabled = false;
                    return;
                }
            }

            createButton.Enabled = true;
        }

        private void OnCreateNewButtonClick(object sender, System.EventArgs e)
        {
            // The controller's template data and name are cleared before the duplicate check, so a
            // rejected name still leaves them reset.
            CTemplateController.reportTemplateData.m_axis = null;
            CTemplateController.reportTemplateData.m_columns = null;
            CTemplateController.reportTemplateData.m_distributionData = null;
            CTemplateController.reportTemplateData.m_view = "";
            CTemplateController.viewNames = null;
            CTemplateController.xAxisDatas = null;
            CTemplateController.yAxisDatas = null;
            CTemplateController.reportTemplateName = "";

            // The duplicate check is repeated at click time. On a match the error is shown, the
            // tree is rebuilt and the wizard does not advance.
            foreach (string customTemplateName in CTemplateController.customTemplateNames)
            {
                if (customTemplateName == newTemplateTextBox.Text)
                {
                    CUATClientController.DisplayError((int)enErrorCodes.INVALID_REPORT_TEMPLATE_NAME);
                    RefreshTreeView();
                    return;
                }
            }
            CTemplateController.reportTemplateName = newTemplateTextBox.Text;

            this.CTemplateController.ShowNextStep();
        }

        private void OnEditButtonClick(object sender, EventArgs e)
        {
            // A missing or empty selection does nothing; otherwise the selected node's text is the
            // template name that is loaded.
            if (templatesTreeView.SelectedNode == null || templatesTreeView.SelectedNode.Text == "")
                return;

            enErrorCodes status = CTemplateController.GetTemplate(templatesTreeView.SelectedNode.Text, false);

            // No session closes the wizard. Any other error is shown and the tree rebuilt. Success
            // stores the name and advances.
            if (status == enErrorCodes.E_NOSESSIONREGISTERED)
            {
                CUATClientController.DisplayError((int)status);
                this.CTemplateController.CleanUp();
                this.Close();
                return;
            }
            else if (status != enErrorCodes.NO_ERROR)
            {
                CUATClientController.DisplayError((int)status);
                RefreshTreeView();
                return;
            }

            CTemplateController.reportTemplateName = templatesTreeView.SelectedNode.Text;

            this.CTemplateController.ShowNextStep();
        }

        private void OnDeleteButtonClick(object sender, EventArgs e)
        {
            if (templatesTreeView.SelectedNode == null)
                return;

            // The name is stored on the controller before the delete, so it stays set even when
            // the delete fails.
            CTemplateController.reportTemplateName = templatesTreeView.SelectedNode.Text;
            enErrorCodes status = CTemplateController.DeleteCustomTemplate(CTemplateController.reportTemplateName);

            if (status == enErrorCodes.E_NOSESSIONREGISTERED)
            {
                CUATClientController.DisplayError((int)status);
                this.CTemplateController.CleanUp();
                this.Close();
                return;
            }
            else if (status != enErrorCodes.NO_ERROR)
            {
                CUATClientController.DisplayError((int)status);
                RefreshTreeView();
                return;
            }

            // After a successful delete both lists are refetched and the box is cleared, which
            // disables Create through TextChanged.
            UpdateTemplateNamesToTable();
            RefreshTreeView();
            newTemplateTextBox.Text = "";
        }
       
        private void UpdateTemplateNamesToTable()
        {
            // Fetches one kind of name list: the boolean argument is first true, then false.
            enErrorCodes status = CTemplateController.GetAllTemplateNames(true);

            if (status == enErrorCodes.E_NOSESSIONREGISTERED)
            {
                CUATClientController.DisplayError((int)status);
                this.CTemplateController.CleanUp();
                this.Close();
                return;
            }
            else if (status == enErrorCodes.NO_ERROR || status == enErrorCodes.NO_CUSTOM_REPORT_TEMPLATES)
            {
                status = CTemplateController.GetAllTemplateNames(false);

                if (status == enErrorCodes.E_NOSESSIONREGISTERED)
                {
                    CUATClientController.DisplayError((int)status);
                    this.CTemplateController.CleanUp();
                    this.Close();
                    return;
                }
                else if (status == enErrorCodes.NO_ERROR || status == enErrorCodes.NO_CUSTOM_REPORT_TEMPLATES)
                {
                    // The table is cleared first so names from an earlier fill do not remain. Keys
                    // with no localized string are skipped.
                    defaultTemplates.Clear();
                    string localizedNamed;
                    foreach (string defaultTemplateName in CTemplateController.defaultTemplateNames)
                    {
                        // Default names are localized through CReportTemplateData's resource
                        // table, not the main form's table used for the headers.
                        localizedNamed = CReportTemplateData.stringTableRes.GetString(defaultTemplateName);
                        if (localizedNamed != null)
                            defaultTemplates.Add(localizedNamed, defaultTemplateName);
                    }
                }
                else
                {
                    CUATClientController.DisplayError((int)status);
                }
            }
            else
            {
                CUATClientController.DisplayError((int)status);
            }
        }

        /// <summary>
        /// Rebuilds the tree from freshly fetched lists: default templates become children of the
        /// first root node, and custom templates of the second.
        /// </summary>
        private void RefreshTreeView()
        {
            enErrorCodes status = CTemplateController.GetAllTemplateNames(true);

            if (status == enErrorCodes.E_NOSESSIONREGISTERED)
            {
                CUATClientController.DisplayError((int)status);
                this.CTemplateController.CleanUp();
                this.Close();
                return;
            }
            else if (status == enErrorCodes.NO_ERROR || status == enErrorCodes.NO_CUSTOM_REPORT_TEMPLATES)
            {
                status = CTemplateController.GetAllTemplateNames(false);

                if (status == enErrorCodes.E_NOSESSIONREGISTERED)
                {
                    CUATClientController.DisplayError((int)status);
                    this.CTemplateController.CleanUp();
                    this.Close();
                    return;
                }
                else if (status == enErrorCodes.NO_ERROR || status == enErrorCodes.NO_CUSTOM_REPORT_TEMPLATES)
                {

                    // Clearing first keeps repeated refreshes from adding duplicate nodes. The
                    // headers are added only when their localized strings are non-empty.
                    templatesTreeView.Nodes.Clear();
                    string tempString;

                    tempString = CUATMainForm.stringTableRes.GetString("DEFAULT_REPORT_TEMPLATES");
                    if (tempString != null && tempString != "")
                        templatesTreeView.Nodes.Add(tempString);

                    tempString = CUATMainForm.stringTableRes.GetString("CUSTOM_REPORT_TEMPLATES");
                    if (tempString != null && tempString != "")
                        templatesTreeView.Nodes.Add(tempString);

                    foreach (string defaultTemplateName in CTemplateController.defaultTemplateNames)
                    {
                        // Default template nodes show the localized name, not the resource key
                        // held in defaultTemplateNames.
                        templatesTreeView.Nodes[0].Nodes.Add(new TreeNode(CReportTemplateData.stringTableRes.GetString(defaultTemplateName)));
                    }

                    foreach (string customTemplateName in CTemplateController.customTemplateNames)
                    {
                        // Custom template nodes show the stored name as is, which is also the name
                        // the duplicate checks compare against.
                        templatesTreeView.Nodes[1].Nodes.Add(new TreeNode(customTemplateName));
                    }

                    templatesTreeView.AllowDrop = false;
                    // Keeping the selection visible lets the user see which template Edit or
                    // Delete will act on after focus moves to a button.
                    templatesTreeView.HideSelection = false;
                }
                else
                {
                    CUATClientController.DisplayError((int)status);
                }
            }
            else
            {
                CUATClientController.DisplayError((int)status);
            }
        }
	}
}
