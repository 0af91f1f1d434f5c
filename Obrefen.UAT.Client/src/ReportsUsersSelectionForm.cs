using System;
using System.Drawing;
using System.ComponentModel;
using Obrefen.UAT.BusinessObjects;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Text;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Screen 3 of Reports Wizard.
	/// 
	/// </summary>
	public class ReportsUsersSelectionForm : WinFormView
	{		
		//Control Variables
		private System.Windows.Forms.Label titleLabel;
		private RTLGroupBox wizardGroupBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Label usersLabel;
		private System.Windows.Forms.TreeView usersTreeView;
		private System.Windows.Forms.ListBox usersListBox;
		private RTLButton addButton;
		private System.Windows.Forms.Button deleteButton;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ReportsUsersSelectionForm()
		{
			// Required for Win Form Designer support
			InitializeComponent();
            //For hebrew language we need right to left orientation
            if (CUATMainForm.currentUserCulture.LCID == 0x40D)
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;
                wizardGroupBox.RightToLeft = RightToLeft.Yes;
                // The custom group box and button need Mirrored besides RightToLeft for the
                // mirrored layout.
                wizardGroupBox.Mirrored = true;
                addButton.RightToLeft = RightToLeft.Yes;
                addButton.Mirrored = true;
                usersTreeView.RightToLeft = RightToLeft.Yes;
                usersTreeView.RightToLeftLayout = true;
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
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		
		/// <summary>
		/// Instance of reporst controller
		/// </summary>
		private CReportsController CReportsController
		{

			// The cast throws if the view's controller is not a CReportsController.
			get { return (CReportsController)base.Controller; }

		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsUsersSelectionForm));
			this.titleLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.wizardGroupBox = new RTLGroupBox();
			this.deleteButton = new System.Windows.Forms.Button();
			this.addButton = new RTLButton();
			this.usersListBox = new System.Windows.Forms.ListBox();
			this.usersTreeView = new System.Windows.Forms.TreeView();
			this.usersLabel = new System.Windows.Forms.Label();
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
			this.wizardGroupBox.Controls.Add(this.deleteButton);
			this.wizardGroupBox.Controls.Add(this.addButton);
			this.wizardGroupBox.Controls.Add(this.usersListBox);
			this.wizardGroupBox.Controls.Add(this.usersTreeView);
			this.wizardGroupBox.Controls.Add(this.usersLabel);
			resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
			this.wizardGroupBox.Name = "wizardGroupBox";
			this.wizardGroupBox.TabStop = false;
			// 
			// deleteButton
			// 
			resources.ApplyResources(this.deleteButton, "deleteButton");
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// addButton
			// 
			resources.ApplyResources(this.addButton, "addButton");
			this.addButton.Name = "addButton";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// usersListBox
			// 
			resources.ApplyResources(this.usersListBox, "usersListBox");
			this.usersListBox.Name = "usersListBox";
			// 
			// usersTreeView
			// 
			resources.ApplyResources(this.usersTreeView, "usersTreeView");
			this.usersTreeView.ItemHeight = 16;
			this.usersTreeView.Name = "usersTreeView";
			// 
			// usersLabel
			// 
			resources.ApplyResources(this.usersLabel, "usersLabel");
			this.usersLabel.Name = "usersLabel";
			// 
			// $this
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
			this.Name = "ReportsUsersSelectionForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportsUsersSelectionForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Initilize UI.
		/// </summary>
		private void ReportsUsersSelectionForm_Load(object sender, System.EventArgs e)
		{
			//Make the user interface look nice in XP.
			CUATClientController mngrClient = CUATClientController.GetInstance();
			// Styling failures are ignored, so the form still loads without the XP look.
			try
			{
				if( mngrClient != null )
					mngrClient.SetFormsToXPStyle(this.Controls);
			}
			catch // in case the OS does not support this.
			{
				// do nothing..
			}
			// set the main form's curreport form instance
			CUATMainForm.currReportWizardForm = this;
			//Populate the list with users.
			if(!CReportsController.reportData.m_bIsGroupWise)
			{
				//Warn (in case of error/long wait because of too many netrequests) if the user selects a complete group with a large number of
				//users and combines it with other reports options
				if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis != null
					&& CReportsController.reportTemplateData.m_axis.m_Yaxis != null && CReportsController.reportData!=null
					&& CReportsController.reportData.m_users != null && CReportsController.reportData.m_users.Length > 0)
				{
					// If the saved selection is over the limit, the users are dropped before the
					// list is filled, so the list starts empty. The add button is enabled so the
					// operator can build a smaller selection.
					int number_of_serverRequests = CReportsController.reportTemplateData.m_axis.m_Yaxis.Length * CReportsController.reportData.m_users.Length;

					if(CReportsController.reportData.printers != null && CReportsController.reportData.printers.Count > 0)
						number_of_serverRequests *= CReportsController.reportData.printers.Count;

					// The same limit as the printer selection step, so both steps warn at the same
					// request count.
					if(number_of_serverRequests > ReportsPrintersSelectionForm.MAX_ITEMS)
					{
						CUATClientController.DisplayError(73);
						CReportsController.reportData.m_users = null;
						this.addButton.Enabled = true;
					}
				}
				// A result of -1 ends the step: cleanup, close, and no list is filled. Any other
				// non-zero code is shown, and loading still goes on.
				int iResult = mngrClient.OnRefreshUsers(this.usersTreeView);
                if (iResult == -1)//Server is unavailable
                {
                    this.CReportsController.CleanUp();
                    //close tab
                    this.Close();
                    return;
                }
                else if (iResult != 0)
                {
                    CUATClientController.DisplayError(iResult);
                }
				if(CReportsController.reportData != null && CReportsController.reportData.m_users!= null)
				{ this.usersListBox.Items.AddRange(CReportsController.reportData.m_users); }
			}
			else //group wise so add the only group option
			{
				//Warn (in case of error/long wait because of too many netrequests) if the user selects a complete group with a large number of
				//users and combines it with other reports options
				if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis != null
					&& CReportsController.reportTemplateData.m_axis.m_Yaxis != null && CReportsController.reportData!=null
					&& CReportsController.reportData.groups != null && CReportsController.reportData.groups.Count > 0)
				{
					// Group mode leaves printers out of this product because SaveSettings clears
					// them in group mode.
					int number_of_serverRequests = CReportsController.reportTemplateData.m_axis.m_Yaxis.Length * CReportsController.reportData.groups.Count;

					if(number_of_serverRequests > ReportsPrintersSelectionForm.MAX_ITEMS)
					{
						CUATClientController.DisplayError(73);
						CReportsController.reportData.groups = null;
						this.addButton.Enabled = true;
					}
				}

				// In group mode the tree has one root, under which each named group is a child.
				// Groups with an empty name are left out, and Tag holds the group object.
				this.usersTreeView.Nodes.Clear();
				TreeNode usergroups=new TreeNode(CUATMainForm.stringTableRes.GetString("CUSTOM_USER_GROUP_NAME"));
				for (int j=0;j < mngrClient.UserGroupCollection.Count;j++)
				{
					if(mngrClient.UserGroupCollection[j].GroupName != "")
					{
						TreeNode user_group = new TreeNode(mngrClient.UserGroupCollection[j].GroupName);
						user_group.Tag = mngrClient.UserGroupCollection[j];
						usergroups.Nodes.Add(user_group);
					}
				}

				this.usersTreeView.Nodes.Add(usergroups);
				usergroups.Expand();

				if(CReportsController.reportData.groups != null)
				{
					foreach (CReportGroupData group in CReportsController.reportData.groups)
					{
						if(!group.m_bIsPrinterGroup)
							this.usersListBox.Items.Add(group.m_name);
					}
					// set the tag of userListBox to a reference to reportData.groups, so that it is not recreated again for adding new groups
					// also for passing the report data
					this.usersListBox.Tag = CReportsController.reportData.groups;
				}
			}
			// disable the next button if nothing is added to control
			EnableDisableNextButton();
		}

		/// <summary>
		/// Button handler to abort process.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// Nothing is saved on cancel; the controller is cleaned up before the form closes.
			this.CReportsController.CleanUp();
			//close tab
			this.Close();
		}

		/// <summary>
		/// Button handler to continue to next step.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void nextButton_Click(object sender, System.EventArgs e)
		{
			// Save before moving on so the next step reads the updated report data.
			this.SaveSettings();
			this.CReportsController.ShowNextStep();
		}

		/// <summary>
		/// Button handler to go back one step.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void backButton_Click(object sender, System.EventArgs e)
		{
			// Saving comes first so the step shown next sees the current selection. Report type 1
			// goes two steps back instead of one.
			this.SaveSettings();
			if(CReportsController.reportData != null)
			{
				if(CReportsController.reportData.m_reportType == 1)
				{
					this.CReportsController.Show1BeforePreviousStep();
					return;
				}
				this.CReportsController.ShowPreviousStep();
			}
		}

		/// <summary>
		/// Save the user's data.
		/// </summary>
		public void SaveSettings()
		{
			if(!CReportsController.reportData.m_bIsGroupWise)
			{
				int iIndex = 0;
				// The array is rebuilt from the list in list order. An empty list gives a
				// zero-length array, not null.
				CReportsController.reportData.m_users = new string[this.usersListBox.Items.Count];
				foreach(object node in this.usersListBox.Items)
					CReportsController.reportData.m_users[iIndex++] = node.ToString();
			}
			else //Save the group data
			{
				// Groups are only taken from Tag when the list is not empty. Because Tag shares
				// the collection, removals are already reflected. Group reports always clear
				// printers and users.
				if (this.usersListBox.Items.Count > 0)
				{
					// Tag must hold a CReportGroupDataCollection or null here, or the cast throws.
					CReportsController.reportData.groups = (CReportGroupDataCollection)this.usersListBox.Tag;
				}
                CReportsController.reportData.printers = null;
                CReportsController.reportData.m_users = null;
			}			
		}

		/// <summary>
		/// Add Users to userListBox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void addButton_Click(object sender, System.EventArgs e)
		{
			if(this.usersTreeView.SelectedNode != null)
			{
				int number_of_serverRequests = 0;
				if(!CReportsController.reportData.m_bIsGroupWise)
				{
					if(this.usersTreeView.SelectedNode.Nodes.Count == 0
						&& this.usersTreeView.SelectedNode.Parent != null)
					{
						// A leaf under the second root node is never added on its own; indexing
						// Nodes[1] needs at least two root nodes in the tree.
						if(!(this.usersTreeView.SelectedNode.Parent == this.usersTreeView.Nodes[1]
							) && this.usersListBox.FindStringExact(this.usersTreeView.SelectedNode.Text) == -1 )
						{
							//Warn (in case of error/long wait because of too many netrequests) if the user selects a complete group with a large number of
							//users and combines it with other reports options
							if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis != null
								&& CReportsController.reportTemplateData.m_axis.m_Yaxis != null)
							{
								// The candidate user is not in the list yet, hence the +1. With 3
								// Y-axis items, 4 listed users and 2 printers: 3 * 5 * 2 = 30
								// requests.
								number_of_serverRequests
									= CReportsController.reportTemplateData.m_axis.m_Yaxis.Length * (this.usersListBox.Items.Count +1);

								if(CReportsController.reportData.printers != null && CReportsController.reportData.printers.Count > 0)
									number_of_serverRequests *= CReportsController.reportData.printers.Count;

								if(number_of_serverRequests > ReportsPrintersSelectionForm.MAX_ITEMS)
								{
									// The add button is disabled only when a single item would
									// pass the limit. Delete and load enable it again.
									this.addButton.Enabled = false;
									CUATClientController.DisplayError(73);
									return;
								}
							}

							this.usersListBox.Items.Add(this.usersTreeView.SelectedNode.Text);
						}
					}
					else if(this.usersTreeView.SelectedNode.Parent == null)
					{
						//group node is selected, so, add whole group
						if(this.usersTreeView.SelectedNode == this.usersTreeView.Nodes[0] ) //the user group node is selected
						{
							//Warn (in case of error/long wait because of too many netrequests) if the user selects a complete group with a large number of
							//users and combines it with other reports options
							if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis != null
								&& CReportsController.reportTemplateData.m_axis.m_Yaxis != null)
							{
								// Adding the whole first root replaces the list, so the users
								// already listed are not counted. With 3 Y-axis items, 10 child
								// users and no printers: 30 requests.
								number_of_serverRequests
									= CReportsController.reportTemplateData.m_axis.m_Yaxis.Length * this.usersTreeView.SelectedNode.Nodes.Count;

								if(CReportsController.reportData.printers != null && CReportsController.reportData.printers.Count > 0)
									number_of_serverRequests *= CReportsController.reportData.printers.Count;

								if(number_of_serverRequests > ReportsPrintersSelectionForm.MAX_ITEMS)
								{
									CUATClientController.DisplayError(73);
									return;
								}
							}

							//empty the listBox and then add all items
							this.usersListBox.Items.Clear();
							foreach(TreeNode node in this.usersTreeView.SelectedNode.Nodes)
							{
								this.usersListBox.Items.Add(node.Text);
							}
						}
						else
						{
							//Warn (in case of error/long wait because of too many netrequests) if the user selects a complete group with a large number of
							//users and combines it with other reports options
							if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis != null
								&& CReportsController.reportTemplateData.m_axis.m_Yaxis != null)
							{
								// Counts the users two levels down and adds the listed users.
								// Users that are already listed are counted twice, so the figure
								// can be higher than what is really added. Subgroups of 2 and 3
								// users, 4 listed, 3 Y-axis items: (2+3+4)*3 = 27.
								foreach(TreeNode user_group in this.usersTreeView.SelectedNode.Nodes)
									number_of_serverRequests += user_group.Nodes.Count;
								number_of_serverRequests+=this.usersListBox.Items.Count;

								number_of_serverRequests *= CReportsController.reportTemplateData.m_axis.m_Yaxis.Length;

								if(CReportsController.reportData.printers != null && CReportsController.reportData.printers.Count > 0)
									number_of_serverRequests *= CReportsController.reportData.printers.Count;

								if(number_of_serverRequests > ReportsPrintersSelectionForm.MAX_ITEMS)
								{
									CUATClientController.DisplayError(73);
									return;
								}
							}

							//add only the ones that are not already added
							foreach(TreeNode user_group in this.usersTreeView.SelectedNode.Nodes)
							{
								foreach(TreeNode node in user_group.Nodes)
								{
									if(this.usersListBox.FindStringExact(node.Text) == -1)
									{
										this.usersListBox.Items.Add(node.Text);
									}
								}
							}
						}
					}
					else if(this.usersTreeView.SelectedNode.Parent.Parent == null)
					{
						//Warn (in case of error/long wait because of too many netrequests) if the user selects a complete group with a large number of
						//users and combines it with other reports options
						if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis != null
							&& CReportsController.reportTemplateData.m_axis.m_Yaxis != null)
						{
							// Already-listed children are counted again here too, so the warning
							// may show even though the later duplicate check adds fewer names.
							number_of_serverRequests =
								this.usersTreeView.SelectedNode.Nodes.Count + this.usersListBox.Items.Count;
							number_of_serverRequests *= CReportsController.reportTemplateData.m_axis.m_Yaxis.Length;

							if(CReportsController.reportData.printers != null && CReportsController.reportData.printers.Count > 0)
								number_of_serverRequests *= CReportsController.reportData.printers.Count;

							if(number_of_serverRequests > ReportsPrintersSelectionForm.MAX_ITEMS)
							{
								CUATClientController.DisplayError(73);
								return;
							}
						}

						//one custom user group is selected, so, add all the objects in that group
						//add only the ones that are not already added
						foreach(TreeNode node in this.usersTreeView.SelectedNode.Nodes)
						{
							if(this.usersListBox.FindStringExact(node.Text) == -1)
							{
								this.usersListBox.Items.Add(node.Text);
							}
						}
					}
				}
				else //group wise , so add Groups
				{
					//Get the tag of usersListBox , if not, create a new reportGroupDataCollection and set the tag
					CReportGroupDataCollection reportGroupDataCol = null;

					if(this.usersListBox.Tag == null)
					{
						reportGroupDataCol = new CReportGroupDataCollection();
						this.usersListBox.Tag = reportGroupDataCol;
					}
					else if(this.usersListBox.Tag.GetType() == typeof(CReportGroupDataCollection))
						reportGroupDataCol = (CReportGroupDataCollection)this.usersListBox.Tag;

					if(reportGroupDataCol == null) // if the tag is not set properly, return doing nothing
						return;

					// The duplicate test is by exact text against what is already listed.
					if(this.usersListBox.FindStringExact(this.usersTreeView.SelectedNode.Text) == -1) //if the item is not already added
					{//check the parent node
						int number_of_user_group = 0;
						int number_of_printer_group = 0;
						//count the number of printer and user groups
						if(CReportsController.reportData.groups != null && CReportsController.reportData.groups.Count > 0)
						{
							foreach(CReportGroupData group in CReportsController.reportData.groups)
							{
								if(group.m_bIsPrinterGroup)
									number_of_printer_group++;
								else
									number_of_user_group++;
							}
						}

						//it is a single user group, so, add items
						if(this.usersTreeView.SelectedNode.Parent != null && this.usersTreeView.SelectedNode.Nodes.Count ==0)
						{
							//Warn (in case of error/long wait because of too many netrequests) if the user selects a complete group with a large number of
							//users and combines it with other reports options
							if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis != null
								&& CReportsController.reportTemplateData.m_axis.m_Yaxis != null)
							{
								// The counts come from reportData.groups, not from the list box,
								// and the +1 stands for the group being added.
								number_of_serverRequests
									= CReportsController.reportTemplateData.m_axis.m_Yaxis.Length * (number_of_user_group+1);

								// In group mode, printer groups take the place of printers as the
								// multiplier, and zero printer groups leaves the product
								// unchanged.
								if(number_of_printer_group > 0)
									number_of_serverRequests *= number_of_printer_group;

								if(number_of_serverRequests > ReportsPrintersSelectionForm.MAX_ITEMS)
								{
									// Same rule as for single users: only a single-group add
									// disables the add button.
									this.addButton.Enabled = false;
									CUATClientController.DisplayError(73);
									return;
								}
							}

							//add all the users under the user group
							this.AddUserGroupToListControl(new CReportGroupData(this.usersTreeView.SelectedNode.Text, false));
						}
						else //slightly different from users, because, a group can have subgroups
						{
							//Warn (in case of error/long wait because of too many netrequests) if the user selects a complete group with a large number of
							//users and combines it with other reports options
							if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis != null
								&& CReportsController.reportTemplateData.m_axis.m_Yaxis != null)
							{
								// Only groups that are not listed yet are counted. If all are
								// listed, the count drops to 0 and the multiplier is skipped,
								// leaving just the Y-axis length: 3 Y-axis items, 4 children all
								// listed, 2 printer groups gives 3 * 2 = 6.
								number_of_user_group = this.usersTreeView.SelectedNode.Nodes.Count;
								foreach(TreeNode node in this.usersTreeView.SelectedNode.Nodes)
								{
									foreach(object o in this.usersListBox.Items)
									{
										if(o.ToString() == node.Text)
										{
											number_of_user_group--;
											break;
										}
									}

								}

								number_of_serverRequests
									= CReportsController.reportTemplateData.m_axis.m_Yaxis.Length;

								if(number_of_user_group > 0)
									number_of_serverRequests *= number_of_user_group;

								if(number_of_printer_group > 0)
									number_of_serverRequests *= number_of_printer_group;

								if(number_of_serverRequests > ReportsPrintersSelectionForm.MAX_ITEMS)
								{
									CUATClientController.DisplayError(73);
									return;
								}
							}

							foreach(TreeNode node in this.usersTreeView.SelectedNode.Nodes)
							{
								this.AddUserGroupToListControl(new CReportGroupData(node.Text, false));
							}
						}
					}
				}
			}
			// disable the next button if nothing is added to control
			EnableDisableNextButton();
		}

		/// <summary>
		/// Add the given group to list control.
		/// </summary>
		/// <param name="reportGroupData"></param>
		private void AddUserGroupToListControl(CReportGroupData reportGroupData)
		{
			//Get the tag of usersListBox , if not, create a new reportGroupDataCollection and set the tag
			CReportGroupDataCollection reportGroupDataCol = null;

			if(this.usersListBox.Tag == null)
			{
				reportGroupDataCol = new CReportGroupDataCollection();
				this.usersListBox.Tag = reportGroupDataCol;
			}

			else if(this.usersListBox.Tag.GetType() == typeof(CReportGroupDataCollection))
				reportGroupDataCol = (CReportGroupDataCollection)this.usersListBox.Tag;

			if(reportGroupDataCol == null) // if the tag is not set properly, return doing nothing
				return;

			//Checking for duplicates, because we are selecting individual items in treeview in this case
			bool bIsDuplicate = true;
			foreach(CReportGroupData group in reportGroupDataCol)
			{
				if(group.m_name != null && group.m_name != "" && group.m_bIsPrinterGroup == false
					&& group.m_name == reportGroupData.m_name)// if it is a user group
				{
					bIsDuplicate = false;
					break;
				}
			}
			if(bIsDuplicate)
			{
				this.usersListBox.Items.Add(reportGroupData.m_name);
				reportGroupDataCol.Add(reportGroupData);
			}
		}

		/// <summary>
		/// Function for deleting user from userListBox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			if(this.usersListBox.SelectedItem != null)
			{
				if(!CReportsController.reportData.m_bIsGroupWise)
				{
					// Removes the first item with the same text. Duplicates cannot occur, because
					// every add checks the text first.
					this.usersListBox.Items.Remove(this.usersListBox.SelectedItem.ToString());
					this.addButton.Enabled = true;
				}
				else //group wise,so, remove index at the same position in reportCol (tag) and listBox
				{
					CReportGroupDataCollection reportGroupDataCol = (CReportGroupDataCollection)this.usersListBox.Tag;
					if(reportGroupDataCol == null)
						return; //if the tag is not set properly, return doing nothing
					// The index counts every entry in the collection, printer groups included, so
					// Remove(index) removes by position in the collection, not in the list box.
					int index=0;
					//we know that the printers are added first and then users , so, it is safe
					foreach (CReportGroupData group in reportGroupDataCol)
					{
						if(!group.m_bIsPrinterGroup && group.m_name != null && group.m_name != ""
							&& group.m_name == this.usersListBox.SelectedItem.ToString())
						{
							this.usersListBox.Items.Remove(this.usersListBox.SelectedItem.ToString());
							reportGroupDataCol.Remove(index);
							this.addButton.Enabled = true;
							break;
						}
						index++;
					}
				}
			}
			// disable the next button if nothing is added to control
			EnableDisableNextButton();
		}

		/// <summary>
		/// Enable if atleast one element is added to list , else disable 
		/// </summary>
		private void EnableDisableNextButton()
		{
			// Next is enabled only while at least one user or group is listed.
			if(this.usersListBox.Items.Count > 0)
				this.nextButton.Enabled = true;
			else
				this.nextButton.Enabled = false;
		}
	}
}
