/*
 * Runs one step of a report wizard, in which the user picks a report name and a report template.
 * On load it asks the reports controller for the existing report names and fills the name box. A
 * new report gets a free-text box and an edited report gets a fixed drop-down list. It then builds
 * a tree with a default-template root and a custom-template root, and selects the node for the
 * current report's template. The Next and Back buttons first call SaveSettings, which writes the
 * name and a CTemplate into the controller's reportData and loads that template. defaultTemplates
 * maps localized template names back to their actual names; UpdateTemplateNamesToTable fills it
 * and SaveSettings reads it.
 */
using System ;
using System.Drawing ;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess ;
using Obrefen.UAT.BusinessObjects ;

namespace Obrefen.UAT.Client
{
	public class ReportsCreateForm : Microsoft.ApplicationBlocks.UIProcess.WinFormView
	{
		private RTLGroupBox wizardGroupBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Label reportTemplateLabel;
		private System.Windows.Forms.TreeView reportTemplateTreeView;
		private System.Windows.Forms.Label reportNameLabel;
		private System.Windows.Forms.Label titleLabel;
		/// <summary>
		/// Set to Simple (typed text) for a new report and to DropDownList (existing names only)
		/// when editing.
		/// </summary>
		private System.Windows.Forms.ComboBox reportNameComboBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// collection of Standard Template localized names.
		/// </summary>
		private Hashtable	defaultTemplates = new Hashtable();

		/// <summary>
		/// Template type of standard (default) and TCO templates.
		/// </summary>
		private const byte TEMPLATE_TYPE_STANDARD = 0 ;

		/// <summary>
		/// Template type of a custom template once it has been loaded.
		/// </summary>
		private const byte TEMPLATE_TYPE_CUSTOM = 1 ;

		/// <summary>
		/// Template type not resolved to a standard or TCO template.
		/// </summary>
		private const byte TEMPLATE_TYPE_PLAIN = 2 ;

		#region Constructor

		/// <summary>
		/// Mirrors the form, group box and tree only when the main form's culture LCID equals its
		/// Hebrew locale constant.
		/// </summary>
		public ReportsCreateForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Hebrew
			if(CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{
				this.RightToLeft = RightToLeft.Yes ;
				this.RightToLeftLayout = true ;
				wizardGroupBox.RightToLeft = RightToLeft.Yes ;
				wizardGroupBox.Mirrored = true ;
				reportTemplateTreeView.RightToLeft = RightToLeft.Yes ;
				reportTemplateTreeView.RightToLeftLayout = true ;
				// Centres the title so it reads the same in the mirrored layout.
				titleLabel.TextAlign = ContentAlignment.MiddleCenter ;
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
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Casts the view's Controller on every access, so an attached controller of any other type
		/// throws InvalidCastException.
		/// </summary>
		private CReportsController CReportsController
		{
			get { return (CReportsController)this.Controller; }
		}
		#endregion 


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsCreateForm));
			this.cancelButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.titleLabel = new System.Windows.Forms.Label();
			this.wizardGroupBox = new Obrefen.UAT.Client.RTLGroupBox();
			this.reportNameComboBox = new System.Windows.Forms.ComboBox();
			this.reportNameLabel = new System.Windows.Forms.Label();
			this.reportTemplateTreeView = new System.Windows.Forms.TreeView();
			this.reportTemplateLabel = new System.Windows.Forms.Label();
			this.wizardGroupBox.SuspendLayout();
			this.SuspendLayout();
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
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.ForeColor = System.Drawing.Color.White;
			this.titleLabel.Name = "titleLabel";
			// 
			// wizardGroupBox
			// 
			this.wizardGroupBox.Controls.Add(this.reportNameComboBox);
			this.wizardGroupBox.Controls.Add(this.reportNameLabel);
			this.wizardGroupBox.Controls.Add(this.reportTemplateTreeView);
			this.wizardGroupBox.Controls.Add(this.reportTemplateLabel);
			resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
			this.wizardGroupBox.Name = "wizardGroupBox";
			this.wizardGroupBox.TabStop = false;
			// 
			// reportNameComboBox
			// 
			this.reportNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			resources.ApplyResources(this.reportNameComboBox, "reportNameComboBox");
			this.reportNameComboBox.Name = "reportNameComboBox";
			this.reportNameComboBox.SelectedIndexChanged += new System.EventHandler(this.reportNameComboBox_SelectedIndexChanged);
			this.reportNameComboBox.TextChanged += new System.EventHandler(this.reportNameComboBox_TextChanged);
			// 
			// reportNameLabel
			// 
			resources.ApplyResources(this.reportNameLabel, "reportNameLabel");
			this.reportNameLabel.Name = "reportNameLabel";
			// 
			// reportTemplateTreeView
			// 
			this.reportTemplateTreeView.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.reportTemplateTreeView, "reportTemplateTreeView");
			this.reportTemplateTreeView.ItemHeight = 16;
			this.reportTemplateTreeView.Name = "reportTemplateTreeView";
			this.reportTemplateTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.reportTemplateTreeView_AfterSelect);
			// 
			// reportTemplateLabel
			// 
			resources.ApplyResources(this.reportTemplateLabel, "reportTemplateLabel");
			this.reportTemplateLabel.Name = "reportTemplateLabel";
			// 
			// ReportsCreateForm
			// 
			resources.ApplyResources(this, "$this");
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
			this.Name = "ReportsCreateForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportsCreateForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Any exception after XP styling is swallowed by the empty catch, so a failure part way
		/// through leaves the form partly filled. The tree is built before UpdateTreeControl runs,
		/// because that method indexes Nodes[0] and Nodes[1].
		/// </summary>
		private void ReportsCreateForm_Load(object sender, System.EventArgs e)
		{
			try
			{

				CUATClientController.GetInstance().SetFormsToXPStyle(this.Controls) ;
			}
			catch{}

			CUATMainForm.currReportWizardForm = this;
		
			try 
			{

				// The result is checked only in the edit branch. In the new-report branch,
				// reportNames is still used later for the duplicate-name check.
				enErrorCodes	error_code = CReportsController.GetAllReportNames();

				if(CReportsController.bIsNewReport)
				{
					string temp = CUATMainForm.stringTableRes.GetString("NEW_REPORT_NAME_HEADER") ;
		
					if (temp != null && temp != "")
					{
						reportNameLabel.Text = temp ;
					}
			
					reportNameComboBox.DropDownStyle = ComboBoxStyle.Simple;
					reportNameComboBox.Text = CReportsController.reportData.m_name ;
				}
				else
				{
					string temp = CUATMainForm.stringTableRes.GetString("EDIT_REPORT_NAME_HEADER") ;
		
					if (temp != null && temp != "")
					{
						reportNameLabel.Text = temp ;
					}

					reportNameComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

					if(error_code != enErrorCodes.ERROR_SUCCESS)
					{
						CUATClientController.DisplayError((int)error_code) ;
						// Only these two codes close the wizard; any other error is shown and
						// loading continues.
						if((error_code == enErrorCodes.ERROR_NO_REPORT_EXIST) || (error_code == enErrorCodes.ERROR_NO_DB_CONNECTION))
						{
							CReportsController.CleanUp() ;
							this.Close();
							return;
						}
					}

					if(CReportsController.reportNames != null && CReportsController.reportNames.Length > 0)
					{
						reportNameComboBox.Items.AddRange((object[])CReportsController.reportNames);
				
						// Picks the initial name. An empty stored name, or one that FindString (a
						// case-insensitive prefix match) cannot find, falls back to the first
						// item. For example, names {"Alpha","Beta"} with stored "Gamma" give
						// "Alpha".
						if((reportNameComboBox.Items.Count > 0) && (CReportsController.reportData != null) && (CReportsController.reportData.m_name != null))
						{
							//the report data was already populated while processing main form
							// so no further verification is needed here
							if(CReportsController.reportData.m_name == "")
							{
								reportNameComboBox.Text = reportNameComboBox.Items[0].ToString() ;
							}
							else
							{
								if(reportNameComboBox.FindString(CReportsController.reportData.m_name) == -1)
								{
									reportNameComboBox.Text = reportNameComboBox.Items[0].ToString() ;
								}
								else
								{
									reportNameComboBox.Text = CReportsController.reportData.m_name ;
								}
							}
						}
					}
				}

				// UpdateTemplateNamesToTable must run before SaveSettings looks up localized
				// default names in defaultTemplates.
				UpdateTemplateNamesToTable();
				RefreshTreeView();
				UpdateTreeControl();
			}
			catch
			{
			}

		}

		/// <summary>
		/// Releases the controller's wizard state before the form closes.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			CReportsController.CleanUp() ;
			this.Close() ;
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			if(CReportsController.bIsNewReport)
			{
				// Any character from this set rejects the name. For example, "Q1-Report" is
				// refused because of '-', while spaces and underscores pass.
				string strSpecChars = "!@#$%^&*()+=-[]\\\';,./{}|\":<>?~`";

				for(int	index = 0 ; index < reportNameComboBox.Text.Length ; index++)
				{
					if(strSpecChars.IndexOf(reportNameComboBox.Text[index]) != -1)
					{
						MessageBox.Show(CUATMainForm.stringTableRes.GetString("REPORT_NAME_NO_SPECIAL_CHARACTERS"), "Usage Analysis Tool") ;
						return;

					}
				}

				// Duplicate Report Name check.....
				// 'cos we are not checking this in dll anymore!!	
				if(CReportsController.reportNames != null)
				{
					// The comparison is exact and case-sensitive, so "sales" does not clash with
					// an existing "Sales".
					foreach(string reportName in CReportsController.reportNames)
					{
						if(reportName == reportNameComboBox.Text)
						{
							CUATClientController.DisplayError((int)enErrorCodes.ERROR_DUPLICATE_REPORT_NAME) ;
							return ;
						}
					}
				}
			}

			// The wizard advances only when the name and template were stored and the template
			// loaded.
			if (SaveSettings() == true)
			{
				CReportsController.ShowNextStep();			
			}
		}

		/// <summary>
		/// Saves before going back, so the current choices stay in reportData.
		/// </summary>
		private void backButton_Click(object sender, System.EventArgs e)
		{
			if (SaveSettings() == true)
			{			
				CReportsController.ShowPreviousStep() ;
			}
		}

		/// <summary>
		/// Fetches default names (true) and then custom names (false), and rebuilds the map from
		/// localized name to actual name. Names without a resource string are left out and cannot
		/// be resolved later. Hashtable.Add throws ArgumentException if two templates share a
		/// localized name.
		/// </summary>
		private void UpdateTemplateNamesToTable()
		{
			enErrorCodes addDefault = CReportsController.GetAllTemplateNames(true) ; 

			// A missing connection closes the form. Other non-success codes are shown, and the
			// custom fetch is skipped.
			if(addDefault == enErrorCodes.ERROR_NO_DB_CONNECTION)
			{
				CUATClientController.DisplayError((int)addDefault) ;
				CReportsController.CleanUp() ;
				this.Close() ;
				return;
			}

			switch(addDefault)
			{
				case enErrorCodes.ERROR_SUCCESS:
				// NO_RECORDS counts as success, meaning an empty list.
				case enErrorCodes.ERROR_NO_RECORDS:
					addDefault = CReportsController.GetAllTemplateNames(false) ;

					if(addDefault == enErrorCodes.ERROR_NO_DB_CONNECTION)
					{
						CUATClientController.DisplayError((int)addDefault) ;
						CReportsController.CleanUp() ;
						this.Close() ;
						return;
					}

					switch(addDefault)
					{
						case enErrorCodes.ERROR_SUCCESS:
						case enErrorCodes.ERROR_NO_RECORDS:
							// Store localized names in a new collection with keys as localized names and values as actual names.
							// You can get actual names back by searching on the hashtable with localized names as the and then retrieving actual names.
							defaultTemplates.Clear() ;
							foreach(string templateName in CReportsController.defaultTemplateNames)
							{
								string localizedName = CReportTemplateData.stringTableRes.GetString(templateName) ;
						
								if(localizedName != null)
								{
									defaultTemplates.Add(localizedName,templateName) ;
								}
							}
							break ;
						default:
							CUATClientController.DisplayError((int)addDefault) ;
							break ;
					}
					break ;
				default:
					CUATClientController.DisplayError((int)addDefault) ;
					break ;
			}
		}

		/// <summary>
		/// Returns true when settings were stored; on false the wizard stays put. The form is also
		/// closed on connection failures, template-load failures and exceptions. The template type
		/// follows from the root header that the selected node sits under.
		/// </summary>
		private bool SaveSettings()
		{
			try
			{
				// Stays PLAIN when the node's parent matches neither header, or when the custom
				// template is not TCO.
				byte	templateType = TEMPLATE_TYPE_PLAIN ;

				if(CReportsController.reportData == null)
				{
					CReportsController.reportData = new CReportData() ;
				}

				if(CReportsController.reportData != null)
				{
					// A blank name is stored as null, which UpdateTreeControl treats as no report.
					if((reportNameComboBox.Text != null) && (reportNameComboBox.Text != ""))
					{
						CReportsController.reportData.m_name = reportNameComboBox.Text ;
					}
					else
					{
						CReportsController.reportData.m_name = null ;
					}

					enErrorCodes error_code;
					// Only child nodes qualify; if a root header or nothing is selected,
					// m_reportTemplate is left as it was.
					if((reportTemplateTreeView.SelectedNode != null) && (reportTemplateTreeView.SelectedNode.Parent != null) && (reportTemplateTreeView.SelectedNode.Text != ""))
					{
						string temp = CUATMainForm.stringTableRes.GetString("DEFAULT_REPORT_TEMPLATES") ;

						if((temp != null) && (temp != "") && (reportTemplateTreeView.SelectedNode.Parent.Text == temp))
						{
							//this is a default template -find whether its a tco or not
							templateType = TEMPLATE_TYPE_STANDARD ; 
							// The node text is a localized name and is turned back into the actual
							// name through defaultTemplates. If it is missing, ToString on null
							// throws, and the catch below reports an editing error.
							error_code = CReportsController.IsTcoReport(defaultTemplates[reportTemplateTreeView.SelectedNode.Text].ToString(), true, out CReportsController.bIsTCOReport) ;
							if(error_code == enErrorCodes.ERROR_NO_DB_CONNECTION)
							{
								CUATClientController.DisplayError((int)error_code) ;
								CReportsController.CleanUp() ;
								this.Close() ;
								return false ;
							}

							if(error_code != enErrorCodes.ERROR_SUCCESS)
							{
								CUATClientController.DisplayError((int)error_code) ;
								return false ;
							}
						    
						}
						
						if(templateType == TEMPLATE_TYPE_PLAIN)
						{
							temp = CUATMainForm.stringTableRes.GetString("CUSTOM_REPORT_TEMPLATES") ;
							// A custom template tied to TCO is promoted to STANDARD; any other
							// custom template stays PLAIN.
							if((temp != null) && (temp != "") && (reportTemplateTreeView.SelectedNode.Parent.Text == temp))
							{
								//find whether its tco associated tcomain template...
								error_code = CReportsController.IsTcoReport(reportTemplateTreeView.SelectedNode.Text, false, out CReportsController.bIsTCOReport) ;
								if(error_code == enErrorCodes.ERROR_NO_DB_CONNECTION)
								{
									CUATClientController.DisplayError((int)error_code) ;
									CReportsController.CleanUp() ;
									this.Close() ;
									return false ;
								}

								if(error_code != enErrorCodes.ERROR_SUCCESS)
								{
									CUATClientController.DisplayError((int)error_code) ;
									return false ;
								}
								if(CReportsController.bIsTCOReport)
								{
									templateType = TEMPLATE_TYPE_STANDARD ; 
								}
								else
								{
									templateType = TEMPLATE_TYPE_PLAIN ;
								}

							}
						}

						if(templateType != TEMPLATE_TYPE_PLAIN)	// not custom template
						{
							CTemplate	template ;

							// temp still holds the default header only when the custom branch was
							// skipped. A TCO custom template therefore keeps its node text as the
							// name.
							if(temp == CUATMainForm.stringTableRes.GetString("DEFAULT_REPORT_TEMPLATES"))	// default localized/default name
							{
								template = new CTemplate(defaultTemplates[reportTemplateTreeView.SelectedNode.Text].ToString(), templateType) ;
							}
							else
							{
								template = new CTemplate(reportTemplateTreeView.SelectedNode.Text, templateType) ;
							}

							CReportsController.reportData.m_reportTemplate = template ;
						}
						else
						{
							// type bytes are used for tedi dll purposes...you can use them if and only
							//if you have atleast one tco template in the custom template list...so
							//whenever you find the standard custom template you have to always call
							//helperdll with type=0 hence setting templateType=0 when you realize
							//that the template is of custom type...
						
							CTemplate	template = new CTemplate(reportTemplateTreeView.SelectedNode.Text, TEMPLATE_TYPE_STANDARD) ;
							CReportsController.reportData.m_reportTemplate = template ;
						}
					}

					// Loads the chosen template. Under the default root, m_type 0 becomes the flag
					// true. Under the custom root, m_type 0 becomes false and m_type is then set
					// to CUSTOM, so UpdateTreeControl later searches the custom root.
					if((CReportsController.reportData.m_reportTemplate != null) && (reportTemplateTreeView.SelectedNode != null) && (reportTemplateTreeView.SelectedNode.Parent != null))
					{
						if(reportTemplateTreeView.SelectedNode.Parent.Text == CUATMainForm.stringTableRes.GetString("DEFAULT_REPORT_TEMPLATES"))
						{
							error_code = CReportsController.GetTemplate(CReportsController.reportData.m_reportTemplate.m_name, !Convert.ToBoolean(CReportsController.reportData.m_reportTemplate.m_type)) ;
						}
						else
						{
							error_code = CReportsController.GetTemplate(CReportsController.reportData.m_reportTemplate.m_name, Convert.ToBoolean(CReportsController.reportData.m_reportTemplate.m_type)) ;
							CReportsController.reportData.m_reportTemplate.m_type = TEMPLATE_TYPE_CUSTOM ;
						}

						// Unlike the checks above, any failure to load the template closes the
						// wizard.
						if(error_code != enErrorCodes.ERROR_SUCCESS)
						{
							CUATClientController.DisplayError((int)error_code) ;
							CReportsController.CleanUp() ;
							this.Close() ;
							return false ;
						}
					}
				}

				return true ;
			}
			catch
			{
				// Any exception in the steps above is reported as an editing error and ends the
				// wizard.
				CUATClientController.DisplayError((int)enErrorCodes.ERROR_EDITING_REPORT) ;
				CReportsController.CleanUp() ;
				this.Close();
				return false ;
			}
		}

		/// <summary>
		/// Rebuilds the tree with root 0 as the default header and root 1 as the custom header.
		/// Both header strings must exist, because children are added to Nodes[0] and Nodes[1] by
		/// index.
		/// </summary>
		private void RefreshTreeView()
		{


			// Populates template names into the template tree
			enErrorCodes error_code ;

			error_code = CReportsController.GetAllTemplateNames(true) ; 

			if(error_code == enErrorCodes.ERROR_NO_DB_CONNECTION)
			{
				CUATClientController.DisplayError((int)error_code) ;
				CReportsController.CleanUp() ;
				this.Close() ;
				return;
			}

			switch(error_code)
			{
				case enErrorCodes.ERROR_SUCCESS:
				case enErrorCodes.ERROR_NO_RECORDS:
					error_code = CReportsController.GetAllTemplateNames(false) ;

					if(error_code == enErrorCodes.ERROR_NO_DB_CONNECTION)
					{
						CUATClientController.DisplayError((int)error_code) ;
						CReportsController.CleanUp() ;
						this.Close() ;
						return;
					}

					switch(error_code)
					{
						case enErrorCodes.ERROR_SUCCESS:
						case enErrorCodes.ERROR_NO_RECORDS:
							reportTemplateTreeView.Nodes.Clear();

							string temp = CUATMainForm.stringTableRes.GetString("DEFAULT_REPORT_TEMPLATES") ;
							if(temp != null && temp != "")
							{
								reportTemplateTreeView.Nodes.Add(temp);
							}
	
							temp = CUATMainForm.stringTableRes.GetString("CUSTOM_REPORT_TEMPLATES") ;
							if(temp != null && temp != "")
							{
								reportTemplateTreeView.Nodes.Add(temp);
							}
							
							foreach(String templateName in CReportsController.defaultTemplateNames)
							{
								// Default templates are shown by their localized names, the same
								// keys that defaultTemplates holds.
								reportTemplateTreeView.Nodes[0].Nodes.Add(new TreeNode(CReportTemplateData.stringTableRes.GetString(templateName)));
							}
							foreach(String templateName in CReportsController.customTemplateNames)
							{
								reportTemplateTreeView.Nodes[1].Nodes.Add(new TreeNode(templateName));
							}
							reportTemplateTreeView.AllowDrop = false;
							// Keeps the selected template highlighted after the tree loses focus.
							reportTemplateTreeView.HideSelection = false;
							break ;
						default:
							CUATClientController.DisplayError((int)error_code) ;
							break ;
					}
					break ;
				default:
					CUATClientController.DisplayError((int)error_code) ;
					break ;
			}
		}

		/// <summary>
		/// Next is enabled only when a template under a root is selected and the name is not blank.
		/// </summary>
		private void reportTemplateTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(((reportTemplateTreeView.SelectedNode != null) && (reportTemplateTreeView.SelectedNode.Parent != null)) && (reportNameComboBox.Text.Trim() != ""))
			{
				nextButton.Enabled = true ;
			}
			else
			{
				nextButton.Enabled = false ;
			}
		}

		/// <summary>
		/// In edit mode, choosing a name reloads that report through GetReport and reselects its
		/// template node. Errors other than a lost connection are shown, but the tree is still
		/// updated.
		/// </summary>
		private void reportNameComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!CReportsController.bIsNewReport)
			{
				if((reportNameComboBox.Text != null) && (reportNameComboBox.Text != ""))
				{
					enErrorCodes error_code = CReportsController.GetReport(reportNameComboBox.Text) ;

					if(error_code == enErrorCodes.ERROR_NO_DB_CONNECTION)
					{
						CUATClientController.DisplayError((int)error_code) ;
						CReportsController.CleanUp() ;
						this.Close() ;
						return;
					}

					if(error_code != enErrorCodes.ERROR_SUCCESS)
					{
						CUATClientController.DisplayError((int)error_code) ;
					}

					UpdateTreeControl();
				}
			}
		}

		/// <summary>
		/// Applies the same Next rule as the tree, but only for a new report; in edit mode the list
		/// selection drives everything.
		/// </summary>
		private void reportNameComboBox_TextChanged(object sender, System.EventArgs e)
		{
			if(CReportsController.bIsNewReport)
			{
				if(((reportTemplateTreeView.SelectedNode != null) && (reportTemplateTreeView.SelectedNode.Parent != null)) && (reportNameComboBox.Text.Trim() != ""))
				{
					nextButton.Enabled = true ;
				}
				else
				{
					nextButton.Enabled = false ;
				}
			}
		}

		/// <summary>
		/// Selects the tree node for the stored template, but only when the report and template
		/// names are set and the tree has nodes. STANDARD templates are matched by localized name
		/// under root 0 and CUSTOM ones by raw name under root 1. PLAIN selects nothing. Setting
		/// SelectedNode raises AfterSelect, which refreshes the Next button.
		/// </summary>
		private void UpdateTreeControl()
		{
			if((CReportsController.reportData != null) && (CReportsController.reportData.m_reportTemplate != null) && (CReportsController.reportData.m_reportTemplate.m_name != null) && (CReportsController.reportData.m_reportTemplate.m_name != "") && (CReportsController.reportData.m_name != null) && (CReportsController.reportData.m_name != "") && (reportTemplateTreeView.Nodes.Count > 0))
			{
				byte templateType = CReportsController.reportData.m_reportTemplate.m_type ;

				switch(templateType)
				{
					case TEMPLATE_TYPE_STANDARD:
						foreach(TreeNode node in reportTemplateTreeView.Nodes[0].Nodes)
						{
							if(node.Text == CReportTemplateData.stringTableRes.GetString(CReportsController.reportData.m_reportTemplate.m_name))
							{
								reportTemplateTreeView.SelectedNode = node ;
								break ;
							}
						}
						break ;
					case TEMPLATE_TYPE_CUSTOM:
						foreach(TreeNode node in reportTemplateTreeView.Nodes[1].Nodes)
						{
							if(node.Text == CReportsController.reportData.m_reportTemplate.m_name)
							{
								reportTemplateTreeView.SelectedNode = node ;
								break ;
							}
						}
						break ;
				}
			}
		}
	}
}
