//--------------------------------------------------------
// Usage Analysis tool
// CUATMainForm.cs
//--------------------------------------------------------
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using System.Threading;
using System.Net.Sockets;
using Obrefen.UAT.BusinessObjects;
namespace Obrefen.UAT.Client
{
	public partial class CUATMainForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Handles clicks on the printer tree. Only a right-click does real work: it selects the
        /// node under the cursor and picks the context menu from the node type that
        /// Controller.GetPrinterTreeNodeType reports. It also shows, hides, enables or relabels
        /// that menu's items, and treeContextMenu_Collapse detaches the menu again. Any click, left
        /// or right, first clears the two group-name flags when isLabelEmpty is set.
        /// </summary>
        private void treeView_Printers_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Both flags are reset together, and only when isLabelEmpty is true.
			// isDuplicateGroupName alone is left as it is.
			if(isLabelEmpty)
			{
				isDuplicateGroupName =false;
				isLabelEmpty=false;
			}
			
			Point ClickPoint = new Point(0,0);


			TreeNode CurNode;

			if (e.Button == MouseButtons.Right)
			{
				// GetNodeAt may return null over empty space. Assigning that null to SelectedNode
				// is what routes the click to the else branch, which sets the null menu.
				CurNode = this.PrinterTreeView.GetNodeAt(e.X, e.Y);
				this.PrinterTreeView.SelectedNode = CurNode;

				if (this.PrinterTreeView.SelectedNode != null)
				{
					MenuItem ClickedMenuItem = new MenuItem();
					int IndexOfMenuItem=-1;
					CPrinter selectedPrinter = new CPrinter();
					PRINTER_TREE_NODE_TYPE nodeType = this.Controller.GetPrinterTreeNodeType(this.PrinterTreeView.SelectedNode);
					// Items 2 and 3 of the default menu are made visible on every right-click on a
					// node. Each branch below then hides from this common starting state instead
					// of inheriting what the previous click left.
					contextDefaultMenu.MenuItems[2].Visible=true;
					contextDefaultMenu.MenuItems[3].Visible=true;
					switch (nodeType)
					{
						case PRINTER_TREE_NODE_TYPE.ManualRoot:
							this.PrinterTreeView.ContextMenu = contextNullMenu;
							break;
						case PRINTER_TREE_NODE_TYPE.ManualGroup:
							this.PrinterTreeView.ContextMenu = contextManualGroupMenu;
							// Item 1 of the manual menu is hidden for a manual group and shown
							// again for a manual printer. The two cases share one menu object.
							contextManualGroupMenu.MenuItems[1].Visible=false;
							// Nodes[0].NextNode is the second top-level node, which
							// GetCustomGroupNode treats as the root of the custom groups.
							// GetNodeCount(true) counts all of its descendants, so item 0 is
							// enabled only when at least one custom group exists.
							if(this.PrinterTreeView.Nodes[0].NextNode.GetNodeCount(true) ==0)
								contextManualGroupMenu.MenuItems[0].Enabled =false;
							else contextManualGroupMenu.MenuItems[0].Enabled =true;
							break;
						case PRINTER_TREE_NODE_TYPE.ManualPrinter:
							this.PrinterTreeView.ContextMenu = contextManualGroupMenu;
							contextManualGroupMenu.MenuItems[1].Visible=true;
							if(this.PrinterTreeView.Nodes[0].NextNode.GetNodeCount(true) ==0)
								contextManualGroupMenu.MenuItems[0].Enabled =false;
							else contextManualGroupMenu.MenuItems[0].Enabled =true;
							break;
						case PRINTER_TREE_NODE_TYPE.DefaultRoot:
							this.PrinterTreeView.ContextMenu = contextNullMenu;
							break;
						case PRINTER_TREE_NODE_TYPE.DefaultGroup:
							contextDefaultMenu.MenuItems[3].Visible=true;
							contextDefaultMenu.MenuItems[4].Visible=true;
							// For a default group the final state is items 2 hidden and 3 and 4
							// shown.
							contextDefaultMenu.MenuItems[2].Visible=false;
							this.PrinterTreeView.ContextMenu = contextDefaultMenu;
							if(this.PrinterTreeView.Nodes[0].NextNode.GetNodeCount(true) ==0)
								contextDefaultMenu.MenuItems[0].Enabled =false;
							else contextDefaultMenu.MenuItems[0].Enabled =true;
							break;
						case PRINTER_TREE_NODE_TYPE.DefaultPrinter:
							contextDefaultMenu.MenuItems[3].Visible=true;
							contextDefaultMenu.MenuItems[4].Visible=true;
							// Item 3 is set visible and then hidden at once, so for a default
							// printer the net state is 2 and 4 visible and 3 hidden.
							contextDefaultMenu.MenuItems[3].Visible=false;
							this.PrinterTreeView.ContextMenu = contextDefaultMenu;
							selectedPrinter= (CPrinter)this.PrinterTreeView.SelectedNode.Tag;
							// The enable/disable item is found by its current text, because an
							// earlier right-click may have left it saying either phrase. The menu
							// must hold an item with one of the two texts, otherwise
							// IndexOfMenuItem stays -1.
							foreach(MenuItem m in contextDefaultMenu.MenuItems)
							{
								if(m.Text == stringTableRes.GetString("ENABLE_USAGE_DATA_DOWNLOAD") )
								{
									IndexOfMenuItem=contextDefaultMenu.MenuItems.IndexOf(m);
									break;
								}

							}
							if(IndexOfMenuItem==-1)
							{
								foreach(MenuItem m in contextDefaultMenu.MenuItems)
								{
									if(m.Text == stringTableRes.GetString("DISABLE_USAGE_DATA_DOWNLOAD"))
									{
										IndexOfMenuItem=contextDefaultMenu.MenuItems.IndexOf(m);
										break;
									}
								}													
							}
							// The label offers the opposite of the printer's state. A printer with
							// CanDownload true shows the disable text, and one with CanDownload
							// false shows the enable text.
							if( selectedPrinter.CanDownload   )
							{
								contextDefaultMenu.MenuItems[IndexOfMenuItem].Text=stringTableRes.GetString("DISABLE_USAGE_DATA_DOWNLOAD");
							}
							else
							{
								contextDefaultMenu.MenuItems[IndexOfMenuItem].Text=stringTableRes.GetString("ENABLE_USAGE_DATA_DOWNLOAD");
							}
							if(this.PrinterTreeView.Nodes[0].NextNode.GetNodeCount(true) ==0)
								contextDefaultMenu.MenuItems[0].Enabled =false;
							else contextDefaultMenu.MenuItems[0].Enabled =true;
							break;
						case PRINTER_TREE_NODE_TYPE.CustomRoot:
							this.PrinterTreeView.ContextMenu = contextCustomGroupMenu;
							break;
						case PRINTER_TREE_NODE_TYPE.CustomGroup:
							this.PrinterTreeView.ContextMenu = contextPrinterGroupMenu;
							// Download and schedule are offered only when the group has at least
							// one descendant node. An empty custom group gets both items disabled.
							if(this.PrinterTreeView.SelectedNode.GetNodeCount(true)==0)
							{
								Context_menuItem_Schedule_Download_Group.Enabled=false;
								Context_menuItem_Download_Usage_Data_Group.Enabled=false;
							}
							else 
							{
								Context_menuItem_Schedule_Download_Group.Enabled=true;
								Context_menuItem_Download_Usage_Data_Group.Enabled=true;
							}
							break;
						case PRINTER_TREE_NODE_TYPE.CustomPrinter:
							this.PrinterTreeView.ContextMenu = contextPrinterMenu;
							// Nodes[1].Nodes.Count is the number of custom groups. Add-to and
							// move-to need another group to go to, so with exactly one group (the
							// printer's own) both stay disabled, and with two or more they are
							// enabled.
							if(this.PrinterTreeView.Nodes[1].Nodes.Count >1)
							{
								Context_menuItem_Addto_Group_CustomGroup.Enabled= true;
								Context_menuItem_Moveto_Printer_Group.Enabled= true;
							}
							else 
							{
								Context_menuItem_Addto_Group_CustomGroup.Enabled= false;
								Context_menuItem_Moveto_Printer_Group.Enabled= false;
							}
							selectedPrinter = (CPrinter)this.PrinterTreeView.SelectedNode.Tag;
							// When isManualGroup matches, the download items are hidden and the
							// break skips the relabelling below. The enable/disable text then
							// keeps whatever it said last.
							if(isManualGroup(selectedPrinter))
							{
								Context_menuItem_Disable_Usage_Data_Download.Visible =false;
								Context_menuItem_Download_Usage_Data.Visible=false;
								break;
							}
							else
							{
								Context_menuItem_Disable_Usage_Data_Download.Visible =true;
								Context_menuItem_Download_Usage_Data.Visible=true;
							}
							selectedPrinter= (CPrinter)this.PrinterTreeView.SelectedNode.Tag;
							foreach(MenuItem m in contextPrinterMenu.MenuItems)
							{
								if(m.Text == stringTableRes.GetString("ENABLE_USAGE_DATA_DOWNLOAD") )
								{
									IndexOfMenuItem=contextPrinterMenu.MenuItems.IndexOf(m);
									break;
								}

							}
							if(IndexOfMenuItem==-1)
							{
								foreach(MenuItem m in contextPrinterMenu.MenuItems)
								{
									if(m.Text == stringTableRes.GetString("DISABLE_USAGE_DATA_DOWNLOAD"))
									{
										IndexOfMenuItem=contextPrinterMenu.MenuItems.IndexOf(m);
										break;
									}
								}													
							}
							if( selectedPrinter.CanDownload   )
							{
								contextPrinterMenu.MenuItems[IndexOfMenuItem].Text=stringTableRes.GetString("DISABLE_USAGE_DATA_DOWNLOAD");
							}
							else
							{
								contextPrinterMenu.MenuItems[IndexOfMenuItem].Text=stringTableRes.GetString("ENABLE_USAGE_DATA_DOWNLOAD");
							}

							break;
						// An unrecognised node type returns without touching ContextMenu, so
						// whatever menu was assigned before stays in place.
						default:
							return;
					}
				}
				else
				{
					this.PrinterTreeView.ContextMenu = contextNullMenu;

				}
			}
		}
		/// <summary>
		/// A tree's context menu is set by the right-click and is the tree's only while it is shown, so that
		/// once it closes the tree's Alt+letters reach the menu bar again instead of the menu's items.
		/// </summary>
		private void treeContextMenu_Collapse(object sender, System.EventArgs e)
		{
			((ContextMenu)sender).SourceControl.ContextMenu = null;
		}
        /// <summary>
        /// Decides from server-side group data, not from the tree, whether a printer counts as
        /// manual. It fetches every group through the controller singleton on each call and scans
        /// every printer entry for the same MacAddress. It returns true at the first such entry
        /// whose CanDownload is false and DownloadStatus is 0. Entries with the same MAC that fail
        /// that test are skipped, so the result is false only when no entry in any group qualifies.
        /// </summary>
        private bool isManualGroup(CPrinter printer)
        {
            CPrinterGroupCollection printerGroups = new CPrinterGroupCollection();
            CUATClientController cntroller = CUATClientController.GetInstance();
            // The collection built above is replaced by the out argument. A fresh group list is
            // therefore read on every right-click and every selection that reaches this method.
            cntroller.GetPrinterGroups(out printerGroups);
            int printerGroupCount, printerCount;
            for (printerGroupCount = 0; printerGroupCount < printerGroups.Count; printerGroupCount++)
            {
                for (printerCount = 0; printerCount < printerGroups[printerGroupCount].printerCollection.Count; printerCount++)
                {
                    if (printer.MacAddress == printerGroups[printerGroupCount].printerCollection[printerCount].MacAddress)
                    {
                        if (!printerGroups[printerGroupCount].printerCollection[printerCount].CanDownload && printerGroups[printerGroupCount].printerCollection[printerCount].DownloadStatus == 0)
                            return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Shows a printer node's IPAddress as a tooltip while the mouse is over it. Over a
        /// non-printer node, or over empty space, the tooltip is removed. Over a node whose Tag is
        /// null, nothing changes.
        /// </summary>
        private void PrinterTreeView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            TreeNode CurNode;
            CurNode = this.PrinterTreeView.GetNodeAt(e.X, e.Y);
            if (CurNode != null)
            {
                if (CurNode.Tag != null)
                {
                    switch (this.Controller.GetPrinterTreeNodeType(CurNode))
                    {
                        case PRINTER_TREE_NODE_TYPE.DefaultPrinter:
                        case PRINTER_TREE_NODE_TYPE.CustomPrinter:
                        case PRINTER_TREE_NODE_TYPE.ManualPrinter:
                            Obrefen.UAT.BusinessObjects.CPrinter printerSelected = new CPrinter();
                            printerSelected = (CPrinter)CurNode.Tag;
                            // Show is only called when the IP differs from the text GetToolTip
                            // returns for the tree. This keeps repeated mouse-move events over the
                            // same node from restarting the 3000 ms tooltip. The tooltip appears
                            // 10 pixels below the cursor.
                            if (printerSelected.IPAddress.CompareTo(PrintertoolTip.GetToolTip(this.PrinterTreeView)) != 0)
                                PrintertoolTip.Show(printerSelected.IPAddress, this.PrinterTreeView, e.X, e.Y + 10, 3000);
                            break;
                        default:
                            PrintertoolTip.RemoveAll();
                            break;

                    }
                }
            }
            else
            {
                PrintertoolTip.RemoveAll();
            }
        }

		/// <summary>
		/// When the selection changes and no group rename is running, this sets rename permission
		/// and the toolbar buttons for the node type. It then loads that node's usage data into the
		/// grid and summary list synchronously through the controller.
		/// </summary>
		private void PrinterTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{

			// IsGroupEditing suppresses all of this while a group label is being edited, so
			// changing the selection during an edit neither reloads the grid nor flips LabelEdit.
			if(!IsGroupEditing && PrinterTreeView.SelectedNode !=null )
			{
				PRINTER_TREE_NODE_TYPE printerTreeNodeType = this.Controller.GetPrinterTreeNodeType(PrinterTreeView.SelectedNode);
				Obrefen.UAT.BusinessObjects.CPrinter selectedPrinter = new CPrinter();
				if(PrinterTreeView.SelectedNode != null)
				{
					if(printerTreeNodeType ==PRINTER_TREE_NODE_TYPE.CustomGroup)
					{
						// Only custom groups may be renamed in place. LabelEdit is switched on
						// every selection so that F2 or a slow click on any other node type cannot
						// start an edit.
						PrinterTreeView.LabelEdit=true;
					}
					else
					{
						PrinterTreeView.LabelEdit=false;
					}
					if( printerTreeNodeType==PRINTER_TREE_NODE_TYPE.ManualPrinter
							||printerTreeNodeType==PRINTER_TREE_NODE_TYPE.ManualGroup
							||printerTreeNodeType==PRINTER_TREE_NODE_TYPE.ManualRoot    )
					{
						this.toolBarButtonDownloadNow.Enabled = false;
						this.toolBarButtonDiscoverNow.Enabled = false;
					}
					else if(printerTreeNodeType ==PRINTER_TREE_NODE_TYPE.CustomPrinter)
					{
						selectedPrinter = (CPrinter)PrinterTreeView.SelectedNode.Tag;
						// A custom printer that isManualGroup reports as manual is treated like
						// the manual nodes: download and discover are disabled.
						if(isManualGroup(selectedPrinter))
						{
							this.toolBarButtonDownloadNow.Enabled = false;
							this.toolBarButtonDiscoverNow.Enabled = false;
						}
						else
						{
							this.toolBarButtonDownloadNow.Enabled = true;
							this.toolBarButtonDiscoverNow.Enabled = true;
						}
					}
					else
					{
						this.toolBarButtonDiscoverNow.Enabled = true;
						this.toolBarButtonDownloadNow.Enabled = true;
					}
					UpdateQueryStatusBar(PrinterTreeView, true);
					// The wait cursor and status text frame the FillDataGridByPrinter call. It
					// runs on the UI thread, so both are restored only after the data has been
					// loaded.
					this.Cursor = Cursors.WaitCursor;
					this.statusBarPanelStatusText.Text = stringTableRes.GetString("MSG_GETTING_DATA_FROM_SERVER") + " "+ PrinterTreeView.SelectedNode.Text;				
					Controller.FillDataGridByPrinter(UsageDataGrid, listViewUsageDataSummery,PrinterusageRecordTable,PrinterusageRecordView, PrinterTreeView.SelectedNode);
					this.statusBarPanelStatusText.Text = "";
					this.Cursor = Cursors.Default;
					// SelectedImageIndex is copied from ImageIndex so the icon, which
					// ApplyPrinterImages sets from the download state, does not change when the
					// node is selected.
					PrinterTreeView.SelectedNode.SelectedImageIndex = PrinterTreeView.SelectedNode.ImageIndex;

				}
			}

		}
	
			
		/// <summary>
		/// This is meant to run off the UI thread. After a 10 ms pause it marshals
		/// UpdateProgressBarPro onto the progress bar's thread with Invoke, which blocks the caller
		/// until that method returns.
		/// </summary>
		private void ShowProgress()
		{
			Thread.Sleep(10);
			AProgressBarInvoker = new AGeneralDelegate (UpdateProgressBarPro);
			progressBarPollStatus.Invoke(AProgressBarInvoker);
		}
		
		
		/// <summary>
		/// Animates the progress bar until UsageDataGrid.DataSource becomes non-null. Each 100 ms
		/// pass pumps messages with Application.DoEvents so the window keeps painting. When Value
		/// equals 20 it is reset to 0 instead of stepping, so the bar cycles. It is hidden and
		/// zeroed once data has arrived.
		/// </summary>
		private void UpdateProgressBarPro()
		{
			this.progressBarPollStatus.Visible=true;
			this.progressBarPollStatus.Value=0;
			while(UsageDataGrid.DataSource == null)
			{
				Thread.Sleep(100);
				Application.DoEvents();
				if(this.progressBarPollStatus.Value !=20)
				{
					this.progressBarPollStatus.PerformStep();
					continue;

				}
				this.progressBarPollStatus.Value =0;
			}
			this.progressBarPollStatus.Value=0;
			this.progressBarPollStatus.Visible=false;
		}
		/// <summary>
		/// Runs UpdateDataGrid on the grid's UI thread through Invoke. This lets a worker thread
		/// trigger the grid update.
		/// </summary>
		private void GetPrinterData()
		{
			DataGridInvoker= new GeneralDelegate (UpdateDataGrid);
			UsageDataGrid.Invoke(DataGridInvoker);
		}

		/// <summary>
		/// Starting a drag makes the dragged node the selection. DragEnter and DragDrop both read
		/// SelectedNode to know what is being dragged; the string payload (the node's ToString
		/// text) is not used on drop. The default and custom roots cannot be dragged.
		/// </summary>
		private void PrinterTreeView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			string itemText = e.Item.ToString();
			PrinterTreeView.SelectedNode = (TreeNode)e.Item;
			PRINTER_TREE_NODE_TYPE printerTreeNodeType = this.Controller.GetPrinterTreeNodeType(PrinterTreeView.SelectedNode);
			if (printerTreeNodeType!=PRINTER_TREE_NODE_TYPE.DefaultRoot&& printerTreeNodeType!=PRINTER_TREE_NODE_TYPE.CustomRoot)
				DoDragDrop(itemText, DragDropEffects.Move|DragDropEffects.Copy);
		}

		private void PrinterTreeView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The effect depends on what is being dragged, not on the node under the cursor.
			// Default groups and printers are always copied, so they stay in the default tree.
			// Custom ones move unless Ctrl is held when the drag enters.
			PRINTER_TREE_NODE_TYPE printerTreeNodeType = this.Controller.GetPrinterTreeNodeType(PrinterTreeView.SelectedNode);
	
			switch (printerTreeNodeType)
			{
				case (PRINTER_TREE_NODE_TYPE.DefaultGroup):
					e.Effect=DragDropEffects.Copy;
					return;
				
				case (PRINTER_TREE_NODE_TYPE.CustomGroup):
					// Holding Ctrl while dragging a custom group copies it instead of moving it. The
					// key is read from ModifierKeys, because Mono leaves KeyState 0 during a drag.
					if((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						e.Effect= DragDropEffects.Copy;
						return;
					}
					e.Effect=DragDropEffects.Move;
					return;
				
				case (PRINTER_TREE_NODE_TYPE.DefaultPrinter):
					e.Effect=DragDropEffects.Copy;
					return;
				
				case (PRINTER_TREE_NODE_TYPE.CustomPrinter):
					if((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						e.Effect= DragDropEffects.Copy;
						return;
					}
					e.Effect=DragDropEffects.Move;
					return;

				default:
					e.Effect = DragDropEffects.None;
					return;

			}
		}

		/// <summary>
		/// Completes a drop onto a custom group. Coordinates come in screen space and are converted
		/// to the tree's client space before hit-testing. Every branch treats a controller result
		/// of 0 as success, -1 as a quiet stop, and any other value as an error code passed to
		/// DisplayError.
		/// </summary>
		private void PrinterTreeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Point ClickPoint = new Point(0,0);
				
			ClickPoint.X = e.X;
			ClickPoint.Y = e.Y;
			ClickPoint = PrinterTreeView.PointToClient(ClickPoint);

			TreeNode DestinationNode = PrinterTreeView.GetNodeAt(ClickPoint);
			TreeNode draggedNode = PrinterTreeView.SelectedNode;
			int returnedError;

			PRINTER_TREE_NODE_TYPE draggedNodeType=this.Controller.GetPrinterTreeNodeType(draggedNode);
			PRINTER_TREE_NODE_TYPE DestinationNodeType=this.Controller.GetPrinterTreeNodeType(DestinationNode);


			// A drop proceeds only when the target is a custom group and is neither the dragged
			// node itself nor the group that already holds it. For example, dropping a custom
			// printer back onto its own group does nothing.
			if(draggedNode != DestinationNode&& DestinationNodeType==PRINTER_TREE_NODE_TYPE.CustomGroup && draggedNode.Parent!=DestinationNode)
			{
				CPrinterCollection printerCollection= new CPrinterCollection();
				CPrinter printer= new CPrinter();
			
				switch(draggedNodeType)
				{
					case (PRINTER_TREE_NODE_TYPE.DefaultGroup):
						// All printers of the default group are collected and sent in one
						// AddPrintersToGroup call, keyed by the destination group's text.
						for(int i=0;i<draggedNode.Nodes.Count;i++)
						{
							printer= (CPrinter)draggedNode.Nodes[i].Tag;
							printerCollection.Add(printer);
						}	
						returnedError= this.Controller.AddPrintersToGroup(printerCollection,DestinationNode.Text);
						if(returnedError ==0)
						{ 
							Controller.OnRefreshPrinters(PrinterTreeView);
							ApplyPrinterImages();
							return;
						}
						else if(returnedError == -1)
						{
							return;
						}
						else
						{
							CUATClientController.DisplayError(returnedError);
							return;
						}
	
					case (PRINTER_TREE_NODE_TYPE.CustomGroup):

						// A group move sends one MovePrinter call per printer and stops at the
						// first result other than 0 or -1. The tree is rebuilt afterwards whenever
						// the source group had printers, so printers moved before a failure still
						// show in their new place.
						if(e.Effect ==DragDropEffects.Move)
						{
							for(int i=0; i<draggedNode.Nodes.Count;i++)
							{
								printer= (CPrinter)draggedNode.Nodes[i].Tag;
								returnedError= this.Controller.MovePrinter(printer.MacAddress,draggedNode.Text,DestinationNode.Text);
								if(returnedError !=0 && returnedError!=-1)
								{
									CUATClientController.DisplayError(returnedError);
									break;
								}
													
							}
							
							if(draggedNode.Nodes.Count >0)
							{
								Controller.OnRefreshPrinters(PrinterTreeView); 
								ApplyPrinterImages();
							}
							return;
						}
						else
						{
							// A group copy adds every printer in one call. On success the tree is
							// not rebuilt. Instead child nodes are appended locally, but only for
							// printers IsPrinterExistinGroup reports as absent from the
							// destination, so duplicates by MAC address are skipped.
							for(int i=0;i<draggedNode.Nodes.Count;i++)
							{
								printer= (CPrinter)draggedNode.Nodes[i].Tag;
								printerCollection.Add(printer);
							}	
							returnedError= this.Controller.AddPrintersToGroup(printerCollection,DestinationNode.Text);
							if(returnedError ==0)
							{ 
								for(int i=0;i<draggedNode.Nodes.Count;i++)
								{
									if(IsPrinterExistinGroup(DestinationNode,draggedNode.Nodes[i]))
									{
										Obrefen.UAT.BusinessObjects.CPrinter printerSelected= new CPrinter();
										printerSelected = (CPrinter)draggedNode.Nodes[i].Tag; 
										DestinationNode.Nodes.Add(draggedNode.Nodes[i].Text);
										DestinationNode.LastNode.Tag =printerSelected;
										// Image 2 for printers that can download and 0 otherwise,
										// matching ApplyPrinterImages. The destination group's own
										// icon is not recalculated here.
										if(printerSelected.CanDownload)
											DestinationNode.LastNode.ImageIndex =2;
										else DestinationNode.LastNode.ImageIndex =0;
									}
								}
								return;
							}
							else if(returnedError == -1)
							{
								return;
							}
							else
							{
								CUATClientController.DisplayError(returnedError);
								return;
							}
						}


					case (PRINTER_TREE_NODE_TYPE.DefaultPrinter):
						printer= (CPrinter)draggedNode.Tag;
						printerCollection.Add(printer);
						returnedError= this.Controller.AddPrintersToGroup(printerCollection,DestinationNode.Text);
						if(returnedError ==0)
						{ 
							Controller.OnRefreshPrinters(PrinterTreeView);
							ApplyPrinterImages();
							return;
						}
						else if(returnedError == -1)
						{
							return;
						}
						else
						{
							CUATClientController.DisplayError(returnedError);
							return;
						}
					case (PRINTER_TREE_NODE_TYPE.CustomPrinter):
						if(e.Effect ==DragDropEffects.Move)
						{
							printer= (CPrinter)draggedNode.Tag;
							// The source group for a single printer move is the name of the
							// printer node's parent.
							returnedError= this.Controller.MovePrinter(printer.MacAddress,draggedNode.Parent.Text,DestinationNode.Text);
							
							if(returnedError ==0)
							{ 
								Controller.OnRefreshPrinters(PrinterTreeView);
								ApplyPrinterImages();
								
							}
							else if(returnedError != -1)
							{
								CUATClientController.DisplayError(returnedError);
							}
							return;
						}
						else
						{
							printer= (CPrinter)draggedNode.Tag;
							printerCollection.Add(printer);
							returnedError= this.Controller.AddPrintersToGroup(printerCollection,DestinationNode.Text);
							if(returnedError ==0)
							{ 
								Controller.OnRefreshPrinters(PrinterTreeView);
								ApplyPrinterImages();
							}
							else if(returnedError != -1)
							{
								CUATClientController.DisplayError(returnedError);
							}
							return;
						}
				}
		
			}

		}

		/// <summary>
		/// Linear search of the custom groups (the children of the second top-level node) for an
		/// exact, case-sensitive text match. It returns the first match, or null when no group has
		/// that name.
		/// </summary>
		public TreeNode GetCustomGroupNode(string groupName)
		{
			TreeNodeCollection customNodeCollection=PrinterTreeView.Nodes[1].Nodes;
			foreach(TreeNode customNode in customNodeCollection)
			{
				if(customNode.Text ==groupName)
					return customNode;
			}
			return null;
		}

		/// <summary>
		/// Recomputes icons for the first three top-level nodes, so the tree must have at least
		/// three roots. Every grandchild's Tag must be a CPrinter. Printers get image 2 when
		/// CanDownload is true and 0 otherwise. A group gets 2 only when all its printers can
		/// download: with printers A (can) and B (cannot), A gets 2, B gets 0 and the group gets 0.
		/// An empty group gets 2 because nodeCheck starts at 1.
		/// </summary>
		public void ApplyPrinterImages()
		{
			int nodesCount, nodeCheck;
			PrinterTreeView.ImageIndex =0;
			for(nodesCount=0;nodesCount<3;nodesCount++)
			{
				PrinterTreeView.Nodes[nodesCount].ImageIndex =0;
				for(int j=0;j<PrinterTreeView.Nodes[nodesCount].Nodes.Count;j++)
				{
					nodeCheck=1;
					for(int printerNodes=0;printerNodes<PrinterTreeView.Nodes[nodesCount].Nodes[j].Nodes.Count;printerNodes++)
					{
						Obrefen.UAT.BusinessObjects.CPrinter printerToDownload = (CPrinter)PrinterTreeView.Nodes[nodesCount].Nodes[j].Nodes[printerNodes].Tag;
						if(printerToDownload.CanDownload)
							PrinterTreeView.Nodes[nodesCount].Nodes[j].Nodes[printerNodes].ImageIndex=2;
						else
						{
							PrinterTreeView.Nodes[nodesCount].Nodes[j].Nodes[printerNodes].ImageIndex=0;
							nodeCheck=0;
						}
					}
					if(nodeCheck==1)
						PrinterTreeView.Nodes[nodesCount].Nodes[j].ImageIndex= 2;
					else PrinterTreeView.Nodes[nodesCount].Nodes[j].ImageIndex =0;

				}
			}
		}

		/// <summary>
		/// Compares the printer node's MacAddress with that of every child of the group. It returns
		/// true when no child matches and false when one does. An empty group therefore always
		/// yields true.
		/// </summary>
		public bool IsPrinterExistinGroup(TreeNode groupNode,TreeNode printerNode)
		{
			TreeNodeCollection printerNodes;
			int isRepeat=0;
			CPrinter selectedPrinter = new CPrinter();
			CPrinter printer = new CPrinter();
			printerNodes=groupNode.Nodes;
			foreach(TreeNode t in printerNodes)
			{
				selectedPrinter= (CPrinter)printerNode.Tag;
				printer= (CPrinter)t.Tag;
				if(selectedPrinter.MacAddress==printer.MacAddress)
				{
					isRepeat=1;
					break;
				}
			}
			if(isRepeat==0)
				return true;
			return false;

		}

		private void PrinterTreeView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F2 starts a rename only for custom groups and only when no edit is already running.
			// The original name is kept so the edit handler can put it back when the edit is cancelled.
			if(e.KeyCode == Keys.F2 && this.PrinterTreeView.SelectedNode!=null && this.PrinterTreeView.SelectedNode.IsEditing!=true)
			
			{
				PRINTER_TREE_NODE_TYPE printerTreeNodeType = this.Controller.GetPrinterTreeNodeType(PrinterTreeView.SelectedNode);
				if(printerTreeNodeType ==PRINTER_TREE_NODE_TYPE.CustomGroup)
				{
					originalGroupName = PrinterTreeView.SelectedNode.Text;
					if(PrinterTreeView.LabelEdit !=true)
						PrinterTreeView.LabelEdit=true;
					this.PrinterTreeView.SelectedNode.BeginEdit();
				}

			}

		}

		/// <summary>
		/// Adds a child with empty text under the selected user-tree node and opens it for editing
		/// at once, so the label edit supplies the name. A node must be selected, otherwise newNode
		/// is null.
		/// </summary>
		private void menuItem_Groups_User_Add_Group_Click(object sender, System.EventArgs e)
		{
			TreeNode newNode = this.UserTreeView.SelectedNode;
			newNode.Expand();
			newNode.Nodes.Add("");
			newNode =newNode.LastNode;
			UserTreeView.LabelEdit=true;
			newNode.Parent.Expand();
			newNode.BeginEdit();
		}

		private void menuItem_Groups_User_Delete_Group_Click(object sender, System.EventArgs e)
		{
			DialogResult result=DialogResult.OK;
			MessageBoxButtons okCancel= MessageBoxButtons.OKCancel;
			// The group is the one selected now: the box ends an in-place edit, which may move the selection.
			TreeNode groupNode = UserTreeView.SelectedNode;
			// Under the Hebrew locale the confirmation box is right-aligned and uses right-to-left
			// reading order. Otherwise it uses the plain OK/Cancel form.
			if(currentUserCulture.LCID ==LOCALE_ID_HEBREW)
			{
				result= MessageBox.Show(stringTableRes.GetString("DELETE_GROUP_WARNING")
					+" "+groupNode.Text+" ?","Usage Analysis Tool",okCancel,MessageBoxIcon.None,MessageBoxDefaultButton.Button1, 
					MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);	
			}
			else
			{
				result= MessageBox.Show(stringTableRes.GetString("DELETE_GROUP_WARNING")
					+" "+groupNode.Text+" ?","Usage Analysis Tool",okCancel); 

			}
			if(result==DialogResult.OK)
			{
				// The group is deleted on the server first. The tree node is removed only when
				// that returns 0, so a failed delete leaves the tree unchanged.
				int errorCode =Controller.DeleteUserGroup(groupNode.Text);
				if(errorCode ==0)
				{ 
					groupNode.Remove();
					return;
				}
				else if(errorCode != -1)
				{
					CUATClientController.DisplayError(errorCode);
				}

			}

		}

		private void menuItem_Groups_User_Rename_Group_Click(object sender, System.EventArgs e)
		{
			// The old name is kept so the label edit can restore it when the edit is cancelled.
			originalUserGroupName = UserTreeView.SelectedNode.Text;
			UserTreeView.LabelEdit=true;
			UserTreeView.SelectedNode.BeginEdit();
		}

		private void menuItem_Groups_User_Add_to_Group_Click(object sender, System.EventArgs e)
		{
			// The controller reads the selection from UserTreeView itself. On success the whole
			// user tree is reloaded rather than patched.
			int errorCode =Controller.OnAddtoUserGroup(UserTreeView);
			if(errorCode ==0)
			{ 
				Controller.OnRefreshUsers(UserTreeView);
				return;
			}
			else if(errorCode != -1)
			{
				CUATClientController.DisplayError(errorCode);
			}
		}

		private void menuItem_Groups_User_Add_User_Click(object sender, System.EventArgs e)
		{
			// Same pattern as adding to a group: success reloads the user tree, -1 is ignored, and
			// other codes are shown as errors.
			int errorCode =Controller.OnAddUsers(UserTreeView);
			if(errorCode ==0)
			{ 
				Controller.OnRefreshUsers(UserTreeView);
				return;
			}
			else if(errorCode != -1)
			{
				CUATClientController.DisplayError(errorCode);
			}

		}

		private void menuItem_Groups_User_Remove_from_Group_Click(object sender, System.EventArgs e)
		{
			// The selected user's parent node supplies the group name, so the selection must be a
			// user under a group. On success only that node is removed locally, with no reload.
			int errorCode =Controller.OnRemoveUser(UserTreeView.SelectedNode.Text,UserTreeView.SelectedNode.Parent.Text);
			if(errorCode ==0)
			{ 
				UserTreeView.SelectedNode.Remove();
				return;
			}
			else if(errorCode != -1)
			{
				CUATClientController.DisplayError(errorCode);
			}
		}

		private void menuItem_Groups_User_Move_to_Group_Click(object sender, System.EventArgs e)
		{
			// The controller works out the source and target from UserTreeView. A result of 0
			// reloads the tree, and -1 returns without a message.
			int errorCode =Controller.OnMoveUserToGroup(UserTreeView);
			if(errorCode ==0)
			{ 
				Controller.OnRefreshUsers(UserTreeView);
				return;
			}
			else if(errorCode != -1)
			{
				CUATClientController.DisplayError(errorCode);
			}
		}
	}


}
