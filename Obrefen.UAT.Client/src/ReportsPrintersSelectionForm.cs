/*
 * Shows one wizard step where the user builds the list of printers, or of printer groups, that a
 * report covers. Load reads the CReportsController's reportData. In printer mode it fills the tree
 * through OnRefreshPrinters. In group-wise mode it builds default, custom and manual roots from
 * PrinterGroupCollection. The list box shows names, and its Tag holds the matching collection that
 * add and delete edit in step. SaveSettings writes that collection back to reportData before Next
 * or Back moves the wizard. Before any add, a product of Y-axis entries, printers or groups, and
 * users is checked against MAX_ITEMS.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;


namespace Obrefen.UAT.Client
{
	public class ReportsPrintersSelectionForm : WinFormView
	{
		#region DISPLAY_AND_BUTTON_DECLARATIONS

		//
		//display
		//
		private RTLGroupBox	wizardGroupBox;

		//
		//button
		//
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button backButton;

		//
		//edit view
		//
		private System.Windows.Forms.Label	printerSelectionLabel;
		private System.Windows.Forms.TreeView	printersTreeView;
		private System.Windows.Forms.ListBox	printersListBox;
		private RTLButton			addButton;
		private System.Windows.Forms.Button	deleteButton;
		
		//
		//static
		//
		private System.Windows.Forms.Label	titleLabel;

		/// <summary>
		/// Designer container, released in Dispose.
		/// </summary>
		private System.ComponentModel.Container components;

		//class
		private static bool isExistsPrinterORGroup = true;

		/// <summary>
		/// Upper bound for the item products computed in Load and addButton_Click. Going over it
		/// shows error 73 and refuses the add, or drops the saved selection.
		/// </summary>
		public static byte MAX_ITEMS = 56;
		
		
		#endregion

		#region CONSTRUCTOR_AND_DECONSTRUCTOR

		/// <summary>
		/// Builds the controls first, because the layout changes below act on the fields that
		/// InitializeComponent assigns.
		/// </summary>
		public ReportsPrintersSelectionForm()
		{
			//
			// Windows Form Designer support
			//

			InitializeComponent();
			// Mirroring is applied only when the user's culture LCID equals
			// CUATMainForm.LOCALE_ID_HEBREW. The form and the listed child controls each get their
			// own right-to-left settings.
			if(CUATMainForm.currentUserCulture.LCID==CUATMainForm.LOCALE_ID_HEBREW)
			{
				RightToLeft=RightToLeft.Yes;
				RightToLeftLayout=true;
				wizardGroupBox.RightToLeft=RightToLeft.Yes;
				wizardGroupBox.Mirrored=true;
				addButton.RightToLeft=RightToLeft.Yes;
				addButton.Mirrored=true;
				printersTreeView.RightToLeft=RightToLeft.Yes;
				printersTreeView.RightToLeftLayout=true;
				titleLabel.TextAlign=ContentAlignment.MiddleCenter;
			}
		}

		/// <summary>
		/// Designer components are released only when disposing is true; the base class then
		/// handles the rest.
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

		#endregion		

		#region CONTROLLER

		/// <summary>
		/// Every use of reportData and reportTemplateData goes through this cast of the view's
		/// Controller. A controller of any other type makes the cast throw InvalidCastException.
		/// </summary>
		private CReportsController CReportsController
		{
			get
			{
				return (CReportsController)Controller;
			}
		}
	    #endregion

		#region WINDOWS_FORM_DESIGNER_CODE
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsPrintersSelectionForm));
			this.cancelButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.titleLabel = new System.Windows.Forms.Label();
			this.wizardGroupBox = new RTLGroupBox();
			this.deleteButton = new System.Windows.Forms.Button();
			this.addButton = new Obrefen.UAT.Client.RTLButton();
			this.printersListBox = new System.Windows.Forms.ListBox();
			this.printersTreeView = new System.Windows.Forms.TreeView();
			this.printerSelectionLabel = new System.Windows.Forms.Label();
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
			this.wizardGroupBox.Controls.Add(this.deleteButton);
			this.wizardGroupBox.Controls.Add(this.addButton);
			this.wizardGroupBox.Controls.Add(this.printersListBox);
			this.wizardGroupBox.Controls.Add(this.printersTreeView);
			this.wizardGroupBox.Controls.Add(this.printerSelectionLabel);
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
			// printersListBox
			// 
			resources.ApplyResources(this.printersListBox, "printersListBox");
			this.printersListBox.Name = "printersListBox";
			// 
			// printersTreeView
			// 
			resources.ApplyResources(this.printersTreeView, "printersTreeView");
			this.printersTreeView.ItemHeight = 16;
			this.printersTreeView.Name = "printersTreeView";
			// 
			// printerSelectionLabel
			// 
			resources.ApplyResources(this.printerSelectionLabel, "printerSelectionLabel");
			this.printerSelectionLabel.Name = "printerSelectionLabel";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.backButton,
																		  this.nextButton,
																		  this.cancelButton,
																		  this.titleLabel,
																		  this.wizardGroupBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportsPrintersSelectionForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportsPrintersSelectionForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region FORM_INSTANTIATION_METHODS

		private void ReportsPrintersSelectionForm_Load(object sender, System.EventArgs e)
		{
			CUATClientController clientController=CUATClientController.GetInstance();
			// Nothing has been added yet on this visit, so Next will keep reportData.m_media
			// unless an add succeeds.
			isExistsPrinterORGroup = true;
			// A failure while applying the visual style is swallowed, so the form still loads
			// unstyled.
			try
			{
				if(clientController!=null)
					clientController.SetFormsToXPStyle(this.Controls);
			}
			catch{}

			CUATMainForm.currReportWizardForm = this;

			if(clientController != null)
			{				
				if(CReportsController.reportData.m_bIsGroupWise==false)
				{
					// Checks the saved printers against the limit. For example, 4 Y entries × 5
					// printers × 3 users = 60 > 56, so the saved printers are dropped and the
					// error is shown. The users factor counts only when m_users is non-empty.
					if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis!=null && CReportsController.reportTemplateData.m_axis.m_Yaxis!= null && CReportsController.reportData != null && CReportsController.reportData.printers != null && CReportsController.reportData.printers.Count > 0)
					{
						int maxItemCount = CReportsController.reportTemplateData.m_axis.m_Yaxis.Length * CReportsController.reportData.printers.Count;
						
						if(CReportsController.reportData.m_users != null && CReportsController.reportData.m_users.Length > 0) maxItemCount *= CReportsController.reportData.m_users.Length;

						if(maxItemCount > MAX_ITEMS)
						{
							CUATClientController.DisplayError(73);
							// With printers set to null, the list below stays empty and its Tag
							// stays unset until the first add creates a collection.
							CReportsController.reportData.printers = null;
							addButton.Enabled = true;
						}
					}

					// A return value of -1 ends the wizard: CleanUp, Close and return before the
					// list is filled. Any other non-zero value is shown as an error code, and
					// loading continues.
					int	retObj = clientController.OnRefreshPrinters(printersTreeView);
					if(retObj == -1)
					{
						this.CReportsController.CleanUp();
						this.Close();
						return;
					}
					else if(retObj !=0)
					{
						CUATClientController.DisplayError(retObj);
					}
					// The list shows the names in collection order, and Tag holds that same
					// collection object. Adds and deletes therefore work on it directly until
					// SaveSettings stores it.
					if(CReportsController.reportData !=null && CReportsController.reportData.printers!=null)
					{
						foreach(CReportPrinterData printer in CReportsController.reportData.printers)
						{
							printersListBox.Items.Add(printer.m_printerName);
						}
						printersListBox.Tag = CReportsController.reportData.printers;
					}
				}
				else
				{
					// In group-wise mode the check is Y entries × saved groups against MAX_ITEMS,
					// with no users factor. For example, 8 × 8 = 64 drops the groups.
					if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis!=null && CReportsController.reportTemplateData.m_axis.m_Yaxis!= null && CReportsController.reportData != null && CReportsController.reportData.groups != null && CReportsController.reportData.groups.Count > 0 && CReportsController.reportTemplateData.m_axis.m_Yaxis.Length*CReportsController.reportData.groups.Count > MAX_ITEMS)
					{
						CUATClientController.DisplayError(73);
						CReportsController.reportData.groups = null;
						addButton.Enabled = true;
					}
					// Add Printer group tree structure
					printersTreeView.Nodes.Clear();

					// Three roots with string-table text. addButton_Click's printer branch finds
					// the default root by comparing node text with the same
					// DEFAULT_PRINTER_GROUP_NAME string.
					TreeNode			tNodeDB = new TreeNode(CUATMainForm.stringTableRes.GetString("DEFAULT_PRINTER_GROUP_NAME"));			
					TreeNode			tNodeCustomG = new TreeNode(CUATMainForm.stringTableRes.GetString("CUSTOM_PRINTER_GROUP_NAME"));
					TreeNode			tNodeManualG = new TreeNode(CUATMainForm.stringTableRes.GetString("MANUAL_PRINTER_GROUP_NAME"));
					
					// Each group gets three separate nodes because a TreeNode can have only one
					// parent. A model group may sit under both the manual and default roots, and
					// nodes that are never attached are discarded.
					for(int i=0;i<clientController.PrinterGroupCollection.Count;i++)
					{
						TreeNode	tNode = new TreeNode(clientController.PrinterGroupCollection[i].GroupName);	
						tNode.Tag = clientController.PrinterGroupCollection[i];
					
						TreeNode	tNodeDef = new TreeNode(clientController.PrinterGroupCollection[i].GroupName);	
						tNodeDef.Tag = clientController.PrinterGroupCollection[i];

						TreeNode	tNodeCustom = new TreeNode(clientController.PrinterGroupCollection[i].GroupName);	
						tNodeCustom.Tag = clientController.PrinterGroupCollection[i];
					
						if(clientController.PrinterGroupCollection[i].IsModelGroup == true)	//model group
						{
							// A model group stands, as a leaf, under the roots its printers stand under
							// in the main tree: manual for printers that cannot download, default for
							// printers with a pending download.
							bool bManual = false;
							bool bDefault = false;
							foreach(CPrinter printer in clientController.PrinterGroupCollection[i].printerCollection)
							{
								if(!printer.CanDownload && printer.DownloadStatus == Convert.ToInt32(DOWNLOAD_STATES.DOWNLOAD_NONE)) bManual = true;
								if(printer.DownloadStatus == Convert.ToInt32(DOWNLOAD_STATES.DOWNLOAD_PENDING)) bDefault = true;
							}
							if(bManual) tNodeManualG.Nodes.Add(tNode);
					
							if(bDefault) tNodeDB.Nodes.Add(tNodeDef);
						}
						else	//custom group
						{
							// Label editing is switched on for the whole tree as soon as any
							// custom group exists. It stays on for the life of this tree.
							printersTreeView.LabelEdit=true;
							tNodeCustomG.Nodes.Add(tNodeCustom);
						}
					}	

					// Each root is expanded whatever its child count, and the roots are added in a
					// fixed order: default, custom, manual.
					tNodeDB.Expand();
					tNodeCustomG.Expand();
					tNodeManualG.Expand();

					printersTreeView.Nodes.Add(tNodeDB);
					printersTreeView.Nodes.Add(tNodeCustomG);
					printersTreeView.Nodes.Add(tNodeManualG);

					// Only printer-group entries are listed, but Tag receives the whole
					// collection. List positions can therefore differ from collection indices,
					// which is why delete matches entries by name.
					if(CReportsController.reportData.groups != null)
					{
						foreach(CReportGroupData group in CReportsController.reportData.groups)
						{
							if(group.m_bIsPrinterGroup == true)
							{
								printersListBox.Items.Add(group.m_name);
							}
						}
						
						printersListBox.Tag = CReportsController.reportData.groups;
					}
				}
				// Next is enabled only if the load left at least one item listed.
				EnableDisableNextButton();
			}
		}

		#endregion

		#region FORM_UPDATE_METHODS

		/// <summary>
		/// CleanUp runs before Close, so the controller's state is released even though no settings
		/// are saved.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.CReportsController.CleanUp();
			this.Close();
		}
		
		/// <summary>
		/// Saves first so that reportData holds the current list before the controller builds the
		/// next step. When anything was added on this visit, m_media is cleared.
		/// </summary>
		private void nextButton_Click(object sender, System.EventArgs e)
		{
			SaveSettings();
			if(isExistsPrinterORGroup == false)
			{
				CReportsController.reportData.m_media = null;
			}
			this.CReportsController.ShowNextStep();
		}

		/// <summary>
		/// Saving before going back keeps the current selection when the user returns to this step.
		/// </summary>
		private void backButton_Click(object sender, System.EventArgs e)
		{
			SaveSettings();
			this.CReportsController.ShowPreviousStep();
		}

		/// <summary>
		/// Writes the list's Tag collection into reportData. Printer mode stores the printers, or
		/// null when the list is empty, and always clears groups. Group-wise mode stores groups
		/// only when the list is non-empty, otherwise leaving reportData.groups as it was. For TCO
		/// reports it first also rebuilds printers from the listed groups.
		/// </summary>
		public void SaveSettings()
		{

			if(CReportsController.reportData.m_bIsGroupWise == false)
			{
				if(printersListBox.Items.Count>0)
				{
					// Assumes that Tag holds a CReportPrinterDataCollection whenever the list has
					// items, as the add helpers and Load ensure in printer mode.
					CReportsController.reportData.printers = (CReportPrinterDataCollection) printersListBox.Tag;
				}
				else CReportsController.reportData.printers = null;
				CReportsController.reportData.groups = null;
			}
			else
			{
				if(CReportsController.bIsTCOReport == true)
				{
					CUATClientController clientController= CUATClientController.GetInstance();
					try	
					{
						if(clientController!=null)
						{
							// A fresh collection replaces any earlier printers. If an exception
							// occurs, it is swallowed and whatever was added so far remains.
							CReportsController.reportData.printers = new CReportPrinterDataCollection();
							
							// Each listed name is matched against GroupName, and every group with
							// that name adds all of its printers. A printer that belongs to two
							// listed groups is added twice.
							foreach(string sItem in printersListBox.Items)
							{
								for (int i = 0; i < clientController.PrinterGroupCollection.Count; i++)
								{
									if(sItem == clientController.PrinterGroupCollection[i].GroupName)
									{
										foreach(CPrinter printer in clientController.PrinterGroupCollection[i].printerCollection)
										{
											CReportPrinterData	rptPrinter = new CReportPrinterData(printer.MacAddress,printer.PrinterName);

											CReportsController.reportData.printers.Add(rptPrinter);
										}
									}
								}
							}
						}
					}
					catch{}

					// An empty list leaves reportData.groups untouched here.
					if(printersListBox.Items.Count>0)
					{
						CReportsController.reportData.groups = (CReportGroupDataCollection)printersListBox.Tag;
					}
				}
				else
				{
					if(printersListBox.Items.Count>0)
					{
						CReportsController.reportData.groups = (CReportGroupDataCollection)printersListBox.Tag;
					}
				}
			}
		}

		#endregion

		#region COMMAND_BUTTON_METHODS

		/// <summary>
		/// Does nothing unless a tree node is selected. The node's depth decides whether one
		/// printer or group, a whole subtree, or a root's children are added. A missing Tag is
		/// created, and a Tag of the wrong collection type makes the add return without effect.
		/// </summary>
		private void addButton_Click(object sender, System.EventArgs e)
		{
			if(printersTreeView.SelectedNode != null)
			{
				int maxItemCount = 0;
				
				if(CReportsController.reportData.m_bIsGroupWise == false)
				{
					CReportPrinterDataCollection printerCollection = null;

					if(printersListBox.Tag == null)
					{
						printerCollection = new CReportPrinterDataCollection();
						printersListBox.Tag = printerCollection;
					}
					else if(printersListBox.Tag.GetType() == typeof(CReportPrinterDataCollection))
					{
						printerCollection = (CReportPrinterDataCollection)printersListBox.Tag;
					}

					if(printerCollection == null) return;

					// A childless node at least two levels deep is a single printer. The check is
					// Y × (listed + 1) × users. For example, 4 Y entries, 6 listed and 2 users
					// gives 4×7×2 = 56, which is allowed; the next add gives 4×8×2 = 64, which
					// disables Add until a delete re-enables it.
					if(printersTreeView.SelectedNode.Nodes.Count == 0 && printersTreeView.SelectedNode.Parent!=null && printersTreeView.SelectedNode.Parent.Parent!=null)
					{	// leaf node
						if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis!=null && CReportsController.reportTemplateData.m_axis.m_Yaxis!= null)
						{
							maxItemCount = CReportsController.reportTemplateData.m_axis.m_Yaxis.Length * (printersListBox.Items.Count+1);

							if(CReportsController.reportData.m_users != null && CReportsController.reportData.m_users.Length > 0) maxItemCount *= CReportsController.reportData.m_users.Length;

							if(maxItemCount > MAX_ITEMS)
							{
								addButton.Enabled= false;
								CUATClientController.DisplayError(73);
								return;
							}
						}
						AddPrinterToListControl((CPrinter)printersTreeView.SelectedNode.Tag, printersTreeView.SelectedNode.Text);
					}
					else if(printersTreeView.SelectedNode.Parent == null)
					{	// root node
						// A missing or empty resource string makes the add return, because no root
						// could then be recognised as the default one.
						string defName = CUATMainForm.stringTableRes.GetString("DEFAULT_PRINTER_GROUP_NAME");
						if(defName == null || defName == "") return;
						if(printersTreeView.SelectedNode.Text == defName)	
						{	//database printers group
							if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis!=null && CReportsController.reportTemplateData.m_axis.m_Yaxis!= null)
							{
								// Printers sit two levels under a root (root, model group,
								// printer), so the count sums the grandchildren. The listed count
								// is left out because this branch replaces the list.
								foreach(TreeNode modelGNode in printersTreeView.SelectedNode.Nodes)
								{
									maxItemCount += modelGNode.Nodes.Count;
								}

								maxItemCount *= CReportsController.reportTemplateData.m_axis.m_Yaxis.Length;

								if(CReportsController.reportData.m_users != null && CReportsController.reportData.m_users.Length > 0) maxItemCount *= CReportsController.reportData.m_users.Length;

								if(maxItemCount > MAX_ITEMS)
								{
									CUATClientController.DisplayError(73);
									return;
								}
							}
							// The list and its collection are cleared together so that their
							// entries stay aligned.
							printersListBox.Items.Clear();
							printerCollection.Clear();

							foreach(TreeNode modelG in printersTreeView.SelectedNode.Nodes)
							{
								foreach(TreeNode printer in modelG.Nodes)
								{
									AddPrinterToListControl((CPrinter)printer.Tag, printer.Text);
								}
							}
						}
						else
						{
							// Other roots append to the list, so the already-listed count is
							// included in the product.
							if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis!=null && CReportsController.reportTemplateData.m_axis.m_Yaxis!= null)
							{
								foreach(TreeNode modelGNode in printersTreeView.SelectedNode.Nodes)
								{
									maxItemCount += modelGNode.Nodes.Count;
								}
								maxItemCount += printersListBox.Items.Count;

								maxItemCount *= CReportsController.reportTemplateData.m_axis.m_Yaxis.Length;

								if(CReportsController.reportData.m_users != null && CReportsController.reportData.m_users.Length > 0) maxItemCount *= CReportsController.reportData.m_users.Length;

								if(maxItemCount > MAX_ITEMS)
								{
									CUATClientController.DisplayError(73);
									return;
								}
							}

							foreach(TreeNode modelG in printersTreeView.SelectedNode.Nodes)
							{
								foreach(TreeNode printer in modelG.Nodes)
								{
									AddPrinterToListControl((CPrinter)printer.Tag, printer.Text);
								}
							}

						}
					}
					else if(printersTreeView.SelectedNode.Parent.Parent == null)
					{
						if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis!=null && CReportsController.reportTemplateData.m_axis.m_Yaxis!= null)
						{
							maxItemCount = printersTreeView.SelectedNode.Nodes.Count + printersListBox.Items.Count;

							maxItemCount *= CReportsController.reportTemplateData.m_axis.m_Yaxis.Length;

							if(CReportsController.reportData.m_users != null && CReportsController.reportData.m_users.Length > 0) maxItemCount *= CReportsController.reportData.m_users.Length;

							if(maxItemCount > MAX_ITEMS)
							{
								CUATClientController.DisplayError(73);
								return;
							}
						}

						// group node, display all printers
						foreach(TreeNode node in printersTreeView.SelectedNode.Nodes)
						{
							AddPrinterToListControl((CPrinter)node.Tag, node.Text);
						}
					}
				}
				else
				{
					// Group-wise mode mirrors the printer branch but works on a
					// CReportGroupDataCollection in Tag.
					CReportGroupDataCollection groupCollection = null;

					if(printersListBox.Tag == null)
					{
						groupCollection = new CReportGroupDataCollection();
						printersListBox.Tag = groupCollection;
					}
					else if(printersListBox.Tag.GetType() == typeof(CReportGroupDataCollection))
					{
						groupCollection = (CReportGroupDataCollection)printersListBox.Tag;
					}

					if(groupCollection == null) return;

					// Splits the Tag entries by m_bIsPrinterGroup. Printer-group entries count as
					// groups; all other entries act as the printer factor in the products below.
					int	printerGroupCount = 0;
					int	printerCount = 0;
					if(groupCollection.Count > 0)
					{
						foreach(CReportGroupData group in groupCollection)
						{
							if(group.m_bIsPrinterGroup == true)
							{
								printerGroupCount++;
							}
							else
							{
								printerCount++;
							}
						}
					}
					
					if(printersTreeView.SelectedNode.Nodes.Count == 0 && printersTreeView.SelectedNode.Parent != null)
					{	// leaf node
						if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis!=null && CReportsController.reportTemplateData.m_axis.m_Yaxis!= null)
						{
							// printerGroupCount and printerCount come from the list box's groups,
							// which are the saved reportData.groups once any were saved. The +1
							// stands for the group being added.
							maxItemCount = CReportsController.reportTemplateData.m_axis.m_Yaxis.Length * (printerGroupCount+1);

							// A zero printer count is left out rather than making the product
							// zero. For example, 8 Y × (2 + 1) = 24 with no printers, or × 2
							// printers = 48.
							if(printerCount > 0){ maxItemCount *= printerCount; }
	
							if(maxItemCount > MAX_ITEMS)
							{
								addButton.Enabled= false;
								CUATClientController.DisplayError(73);
								return;
							}

						}
						AddPrinterGroupToListControl((CPrinterGroup)printersTreeView.SelectedNode.Tag, printersTreeView.SelectedNode.Text);
					}
					else if(printersTreeView.SelectedNode.Parent == null)
					{
						if(CReportsController.reportTemplateData != null && CReportsController.reportTemplateData.m_axis!=null && CReportsController.reportTemplateData.m_axis.m_Yaxis!= null)
						{
							// The root's groups are added to those already in the list, less the
							// ones listed already, matched by display text, because adding them
							// again is skipped. Factors of zero are left out of the product rather
							// than turning it into zero. For example, 8 Y entries × 2 printers ×
							// (1 listed + 2 new groups) = 48 passes.
							printerGroupCount += printersTreeView.SelectedNode.Nodes.Count;

							// Subtracts one for each child whose text already appears in the list.
							foreach(TreeNode node in printersTreeView.SelectedNode.Nodes)
							{
								foreach(object item in printersListBox.Items)
								{
									if(item.ToString() == node.Text)
									{
										printerGroupCount--;
										break;
									}
								}
							}
							
							maxItemCount = CReportsController.reportTemplateData.m_axis.m_Yaxis.Length;

							if(printerCount > 0){ maxItemCount *= printerCount; }
							
							if(printerGroupCount > 0){ maxItemCount *= printerGroupCount; }
							
							if(maxItemCount > MAX_ITEMS)
							{
								CUATClientController.DisplayError(73);
								return;
							}
						}

						// root node, add all its printer groups
						foreach(TreeNode node in printersTreeView.SelectedNode.Nodes)
						{
							AddPrinterGroupToListControl((CPrinterGroup)node.Tag, node.Text);
						}
					}
				}
				// Every completed add rechecks whether Next may be enabled.
				EnableDisableNextButton();
			}
		}

		/// <summary>
		/// Removes the selected name. It finds the first collection entry with that name, removes
		/// the list item by its text and the entry at the index counted over the whole collection,
		/// then re-enables Add. In group-wise mode only printer-group entries can match.
		/// </summary>
		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			if(printersListBox.SelectedItem != null)
			{
				if(CReportsController.reportData.m_bIsGroupWise == false)
				{
					// The cast is direct, so Tag must hold a printer collection or be null in
					// printer mode.
					CReportPrinterDataCollection reportData = (CReportPrinterDataCollection)printersListBox.Tag;
					if(reportData == null) return;
					int index = 0;
					foreach(CReportPrinterData node in reportData)
					{
						if(node.m_printerName != null && node.m_printerName != "" && node.m_printerName == printersListBox.SelectedItem.ToString())
						{
							printersListBox.Items.Remove(printersListBox.SelectedItem.ToString());
							reportData.Remove(index);
							addButton.Enabled= true;
							break;
						}
						index++;
					}
				}
				else
				{
					CReportGroupDataCollection reportClientData = (CReportGroupDataCollection)printersListBox.Tag;
					if(reportClientData == null) return;
					int index = 0;
					foreach(CReportGroupData group in reportClientData)
					{
						if(group.m_bIsPrinterGroup == true && group.m_name != null && group.m_name != "" && group.m_name == printersListBox.SelectedItem.ToString())
						{
							printersListBox.Items.Remove(printersListBox.SelectedItem.ToString());
							reportClientData.Remove(index);
							addButton.Enabled= true;
							break;
						}
						index++;
					}
				}
			}
			// Runs even when nothing was selected, so Next always reflects the list's current
			// count.
			EnableDisableNextButton();
		}


		#endregion

		#region COMMON_METHODS


		/// <summary>
		/// Next needs at least one listed item.
		/// </summary>
		private void EnableDisableNextButton()
		{
			if(printersListBox.Items.Count<=0)
			{
				nextButton.Enabled=false;
			}
			else
			{
				nextButton.Enabled=true;
			}
		}

        /// <summary>
        /// Appends one printer. It ignores null, non-CPrinter or unnamed input, and creates the Tag
        /// collection when missing. A printer with an empty MacAddress is never added, and one
        /// whose MAC is already in the collection is skipped. Otherwise the text goes to the list
        /// and a new CReportPrinterData to the collection, keeping positions aligned.
        /// </summary>
        private void AddPrinterToListControl(object obj, string text)
        {
            if ((((obj == null) || (obj.GetType() != typeof(CPrinter))) || (text == null)) || (text == ""))
            {
                return;
            }
            CPrinter printer = (CPrinter)obj;
            CReportPrinterDataCollection tag = null;
            if (this.printersListBox.Tag == null)
            {
                tag = new CReportPrinterDataCollection();
                this.printersListBox.Tag = tag;
            }
            else if (this.printersListBox.Tag.GetType() == typeof(CReportPrinterDataCollection))
            {
                tag = (CReportPrinterDataCollection)this.printersListBox.Tag;
            }
            if (tag == null)
            {
                return;
            }
            if ((printer.MacAddress != null) && (printer.MacAddress != ""))
            {
                bool flag = true;
                foreach (CReportPrinterData data2 in tag)
                {
                    if (((data2.m_macAddress != null) && (data2.m_macAddress != "")) && (data2.m_macAddress == printer.MacAddress))
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    // Marks that this visit changed the selection, so nextButton_Click clears
                    // m_media.
                    isExistsPrinterORGroup = false;
                    CReportPrinterData data = new CReportPrinterData(printer.MacAddress, printer.PrinterName);
                    this.printersListBox.Items.Add(text);
                    tag.Add(data);
                }
            }
        }

        /// <summary>
        /// Appends one printer group the same way as the printer helper. Duplicates are detected by
        /// GroupName among printer-group entries only, and the new entry is created with its
        /// printer-group flag set.
        /// </summary>
        private void AddPrinterGroupToListControl(object obj, string text)
        {
            if ((((obj == null) || (obj.GetType() != typeof(CPrinterGroup))) || (text == null)) || (text == ""))
            {
                return;
            }
            CPrinterGroup group = (CPrinterGroup)obj;
            CReportGroupDataCollection tag = null;
            if (this.printersListBox.Tag == null)
            {
                tag = new CReportGroupDataCollection();
                this.printersListBox.Tag = tag;
            }
            else if (this.printersListBox.Tag.GetType() == typeof(CReportGroupDataCollection))
            {
                tag = (CReportGroupDataCollection)this.printersListBox.Tag;
            }
            if (tag == null)
            {
                return;
            }
            if ((group.GroupName != null) && (group.GroupName != ""))
            {
                bool flag = true;
                foreach (CReportGroupData data in tag)
                {
                    if ((((data.m_name != null) && (data.m_name != "")) && data.m_bIsPrinterGroup) && (data.m_name == group.GroupName))
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    isExistsPrinterORGroup = false;
                    this.printersListBox.Items.Add(text);
                    // The list shows the node text, while the stored name is GroupName. Delete and
                    // SaveSettings match on the listed text, so the two stay consistent only while
                    // they are equal.
                    tag.Add(new CReportGroupData(group.GroupName, true));
                }
            }
        }
		
		#endregion
	}
}
