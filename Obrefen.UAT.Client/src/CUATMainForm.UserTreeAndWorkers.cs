/*
 * Handles the user tree and the background workers of the main form. The user tree supports
 * renaming and adding custom groups by label edit, context menus chosen by node type on right
 * click, usage data loaded into the grid on selection, and drag and drop that adds or moves users
 * into custom groups. The label-edit, click, select and F2 handlers coordinate through the shared
 * fields IsGroupEditing, isDuplicateGroupName, isLabelEmpty and originalUserGroupName. On worker
 * threads, the download and discovery methods read TreeNodeQ under threadQMutex and lock(this),
 * call the controller, and reach the controls by calling Invoke with GeneralDelegate wrappers
 * around the Update and Enable methods here.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Xml.Schema;
using System.Data;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.RemotingServer;
using System.Net.Sockets;
using System.Xml.Xsl;
using System.Security.Cryptography.X509Certificates;

namespace Obrefen.UAT.Client
{
	public partial class CUATMainForm : System.Windows.Forms.Form 
	{
		#region Event Handlers
		
		/// <summary>
		/// Either adds a new group or renames an existing one, then refreshes the tree.
		/// NodeLabelEditEventArgs.Label is null when the user cancels or leaves the text unchanged,
		/// so the final else branch covers both cases and an emptied editor. IsGroupEditing is set
		/// first so that AfterSelect, raised while the tree is refreshed, does not query the
		/// server.
		/// </summary>
		private void UserTreeView_AfterLabelEdit(object sender,System.Windows.Forms.NodeLabelEditEventArgs e)
		{	
			TreeNode tnUserTree =new TreeNode();
			int result = 0;
			IsGroupEditing = true;
			// If labelEdit value is not null or not empty, adds the GroupName to the User database
			if( e.Label != null  && e.Label != string.Empty)
			{
				// A single occurrence of any listed character rejects the whole label. For
				// example, "Sales-2" fails on '-'. Because backslash is on the list, a group name
				// can never add a segment to a node's FullPath.
				string invalidChars = "!@#$%^&*()+=-[]\\\';,./{}|\":<>?~`_";
				for( int i = 0; i< e.Label.Length ; i++)
				{
					if(invalidChars.IndexOf(e.Label[i]) != -1)
					{
						MessageBox.Show(stringTableRes.GetString("USER_GROUP_NAME_NO_SPECIAL_CHARACTERS"),"Usage Analysis Tool");
						// Strings are immutable, so this Remove call has no effect. Clearing
						// e.Node.Text and calling BeginEdit is what reopens the editor for another
						// try; CancelEdit keeps the tree from writing the rejected label and
						// ending the reopened edit.
						e.Label.Remove(0,e.Label.Length);
						e.CancelEdit = true;
						e.Node.Text = "";
						e.Node.BeginEdit();
						return;
					}
				}
				// A label of exactly 255 characters is accepted; 256 is rejected and the editor
				// reopens the same way as for bad characters.
				if(e.Label.Length > 255)
				{
					// Under the Hebrew locale, each message box here is shown right-aligned with
					// right-to-left reading; otherwise it is shown plainly.
					if(currentUserCulture.LCID == LOCALE_ID_HEBREW)
					{
						MessageBox.Show(stringTableRes.GetString("LENGTH_OF_GROUP_EXCEEDS_LIMIT"),"Usage Analysis Tool", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
					}
					else
					{
						MessageBox.Show(stringTableRes.GetString("LENGTH_OF_GROUP_EXCEEDS_LIMIT"),"Usage Analysis Tool");
					}
					e.Label.Remove(0,e.Label.Length);
					e.CancelEdit = true;
					e.Node.Text = "";
					e.Node.BeginEdit();
					return;
				}
				// A new group's node has no group yet; any other holds the stored name of the
				// group being renamed, by Rename, F2 or a second click. A typed name ends a retry
				// after a failed add.
				if(e.Node.Tag == null)
				{
					e.Node.Text = "";
				}
				else
				{
					e.Node.Text = ((CUserGroup)e.Node.Tag).GroupName;
					originalUserGroupName = "";
				}
				// This flag is set only when AddUserGroup fails below. If the user then empties or
				// cancels the reopened editor, the empty-label branch reopens it again instead of
				// removing the node.
				isDuplicateGroupName = false;
				// An empty node text at this point means a node for a group not yet stored, so its
				// label is added rather than renamed.
				if(e.Node.Text == string.Empty)
				{
					//	ADDING A NEW GROUP. SO chk IF Group with same NAme Alredy Exists IF SO PROMPT and delete the new node
					if((e.Label.Trim()== stringTableRes.GetString("DEFAULT_USER_GROUP_NAME"))||(e.Label.Trim()== stringTableRes.GetString("CUSTOM_USER_GROUP_NAME")))
					{
						//	GroupName already exists in the UserGroupNames
						if(currentUserCulture.LCID == LOCALE_ID_HEBREW)
						{
							MessageBox.Show(stringTableRes.GetString("GROUP_EXISTS"),"Usage Analysis Tool", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
						}
						else
						{
							MessageBox.Show(stringTableRes.GetString("GROUP_EXISTS"),"Usage Analysis Tool");
						}
						e.Node.Remove();
					}
					else
					{
						// The controller returns 0 on success. It returns -1 for a failure that
						// shows nothing here, and any other value is an error code passed to
						// DisplayError. Either kind of failure empties the node and reopens the
						// editor so the user can try another name.
						result = Controller.AddUserGroup(e.Label.Trim());
						if(result != 0)
						{
							if(result != -1)
								CUATClientController.DisplayError(result);
							e.Label.Remove(0,e.Label.Length);
							e.CancelEdit = true;
							e.Node.Text = "";
							e.Node.BeginEdit();
							isDuplicateGroupName = true;
							return;

						}
						else
						{
							// CancelEdit stops the tree from writing the typed label into this
							// node. OnRefreshUsers then reloads the tree, and the selection and
							// grid are cleared.
							e.CancelEdit = true;
							Controller.OnRefreshUsers(this.UserTreeView);
							UserTreeView.SelectedNode = (TreeNode)null;
							UsageDataGrid.DataSource = (object)null;
						}
					}
				}
				else
				{
					// The rename runs only if the trimmed label differs from the stored name and
					// is not blank. For stored "Sales", a label of " Sales " trims to "Sales" and
					// "   " trims to empty; both reach the final CancelEdit and the name stays.
					if(e.Node.Text != e.Label.Trim() && e.Label.Trim() != string.Empty)
					{
						if((e.Label.Trim()== stringTableRes.GetString("DEFAULT_USER_GROUP_NAME"))||(e.Label.Trim()== stringTableRes.GetString("CUSTOM_USER_GROUP_NAME")))
						{
							//	GroupName already exists in the UserGroupNames
							if(currentUserCulture.LCID == LOCALE_ID_HEBREW)
							{
								MessageBox.Show(stringTableRes.GetString("GROUP_EXISTS"),"Usage Analysis Tool", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
							}
							else
							{
								MessageBox.Show(stringTableRes.GetString("GROUP_EXISTS"),"Usage Analysis Tool");
							}
						
							// The tree is refreshed so the node shows its stored name again rather
							// than the reserved one.
							e.CancelEdit = true;
							Controller.OnRefreshUsers(this.UserTreeView);
							UsageDataGrid.DataSource = (object)null;
							
						}
						else
						{
							// The rename goes from the stored name to the trimmed label. The tree
							// is refreshed whatever the result, so the node shows whatever name
							// the server holds.
							result = Controller.RenameUserGroupName(e.Node.Text,e.Label.Trim());
							if(result != 0 && result != -1)
							{
								CUATClientController.DisplayError(result);
							}
							e.CancelEdit = true;
							Controller.OnRefreshUsers(this.UserTreeView);
							UsageDataGrid.DataSource = (object)null;
							
						}
					}
					else
					{
						e.CancelEdit = true;
					}
				}

			}
			else
			{
				// This branch is reached when no new label arrived. After a failed add, the editor
				// reopens again, and isLabelEmpty marks that the next mouse click must clear both
				// retry flags.
				if(isDuplicateGroupName == true)
				{
					e.CancelEdit = true;
					e.Node.Text = "";
					e.Node.BeginEdit();
					isLabelEmpty = true;
					return;
				}
				else
				{
					// An empty text marks a new group that was never stored, so its node is
					// dropped.
					if(e.Node.Text == string.Empty )
					{
						//Removing the TreeNode
						e.Node.Remove();
					}
					else
					{
						e.CancelEdit = true;
						// An existing group keeps its node; a name kept by Rename or F2 is put back.
						if(!string.IsNullOrEmpty(originalUserGroupName))
						{
							e.Node.Text = originalUserGroupName;
							originalUserGroupName = null;
						}

					}
				}

			}
			// Label editing is turned off after each commit handled here; AfterSelect and F2 turn
			// it on again for custom groups. The early returns that reopen the editor leave both
			// this and IsGroupEditing as they were.
			UserTreeView.LabelEdit = false;
			IsGroupEditing = false;
		}

		/// <summary>
		/// Any mouse click ends a pending retry after a failed add by clearing both flags, so a
		/// later empty commit removes the node. Only a right click then goes on to choose the
		/// tree's context menu.
		/// </summary>
		private void treeView_Users_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{	

			if(isLabelEmpty == true)
			{
				isDuplicateGroupName = false;
				isLabelEmpty = false;
			}
				
			Point clickPoint = new Point(0,0);
			TreeNode clickNode; 
			USER_TREE_NODE_TYPE nodeType;
			MouseButtons mb = e.Button;
			//Fire This event only for RightClick
			if (mb != MouseButtons.Right) 
				return;
			clickNode = UserTreeView.GetNodeAt(e.X,e.Y);
			UserTreeView.SelectedNode = clickNode;
			// The node type decides which menu the tree shows. A click over empty space gets the
			// null menu.
			nodeType = Controller.GetUserTreeNodeType(clickNode);

			
			if (clickNode!= null)
			{
				switch (nodeType)
				{ 
					case USER_TREE_NODE_TYPE.DefaultRoot : 
						UserTreeView.ContextMenu = contextNullMenu;
						break;
					case USER_TREE_NODE_TYPE.CustomRoot : 
						UserTreeView.ContextMenu = contextCustomUserMenu;
						break;
					case USER_TREE_NODE_TYPE.DefaultUser :
						UserTreeView.ContextMenu = contextDefaultUserMenu;
						// Nodes[0].NextNode is the second root. GetNodeCount(true) counts all of
						// its descendants, so the first item of this menu is enabled only when
						// that root has at least one node beneath it.
						if(this.UserTreeView.Nodes[0].NextNode.GetNodeCount(true) == 0)
							contextDefaultUserMenu.MenuItems[0].Enabled = false;
						else
							contextDefaultUserMenu.MenuItems[0].Enabled = true;
						break;
					case USER_TREE_NODE_TYPE.CustomGroup :
						UserTreeView.ContextMenu = contextUserGroupMenu;
						break;
					case USER_TREE_NODE_TYPE.CustomUser:
						UserTreeView.ContextMenu =contextUserMenu;
						// Both group-targeting items are enabled only when the second root has
						// more than one direct child. With exactly one child, both are disabled.
						if(this.UserTreeView.Nodes[1].Nodes.Count > 1)
						{
							Context_menuItem_Addto_Group_User.Enabled = true;
							Context_menuItem_Moveto_User_Group.Enabled = true;
						}
						else
						{
							Context_menuItem_Addto_Group_User.Enabled = false;
							Context_menuItem_Moveto_User_Group.Enabled = false;
						}
						break;
					default :
						break; 
				}
			}
			else
				UserTreeView.ContextMenu = contextNullMenu;

		}

		/// <summary>
		/// Renaming by a second click is allowed only on custom group nodes, by switching LabelEdit
		/// per selection.
		/// </summary>
		private void UserTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
            USER_TREE_NODE_TYPE nodeType = Controller.GetUserTreeNodeType(UserTreeView.SelectedNode);

			if(nodeType == USER_TREE_NODE_TYPE.CustomGroup)
			{
				UserTreeView.LabelEdit = true;
			}
			else
			{
				UserTreeView.LabelEdit = false;
			}	
			// While a label edit is being committed, selection changes from the tree refresh must
			// not start a server query, nor may an empty selection (the rebuild clears it). The
			// flag is cleared afterwards either way.
			if(!IsGroupEditing && UserTreeView.SelectedNode != null)
			{
				UpdateQueryStatusBar(this.UserTreeView,false);
				this.Cursor = Cursors.WaitCursor;
				statusBarPanelStatusText.Text = stringTableRes.GetString("MSG_GETTING_DATA_FROM_SERVER") + " " + UserTreeView.SelectedNode.Text;
				Controller.FillDataGridByUser(UsageDataGrid,this.listViewUsageDataSummery,UserusageRecordTable,UserusageRecordView,UserTreeView.SelectedNode);
				statusBarPanelStatusText.Text = "";
				this.Cursor = Cursors.Default;
			}
			IsGroupEditing = false;
		}


				
		/// <summary>
		/// Only non-root nodes can be dragged. A root's FullPath has one segment, while a node
		/// under it has at least two. Selecting the dragged node here matters, because DragEnter
		/// and DragDrop work from SelectedNode rather than from the dragged data.
		/// </summary>
		private void UserTreeView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{

			string nodeToString = e.Item.ToString();
			UserTreeView.SelectedNode = (TreeNode)e.Item;
			string nodePath = UserTreeView.SelectedNode.FullPath;
			string[] splitPath = nodePath.Split('\\');
			
			if(splitPath.Length > 1)
			{
				DoDragDrop(nodeToString, DragDropEffects.Copy | DragDropEffects.Move);
			}

		}
		

		/// <summary>
		/// The effect depends on the type of the dragged (selected) node, not on the node under the
		/// pointer. Default users are always copied. Custom groups and custom users are moved
		/// unless Ctrl is held. Any other node type gets None.
		/// </summary>
		private void UserTreeView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{

			USER_TREE_NODE_TYPE nodeType = Controller.GetUserTreeNodeType(UserTreeView.SelectedNode);

			switch(nodeType)
			{
				case USER_TREE_NODE_TYPE.DefaultUser:
				{
					e.Effect = DragDropEffects.Copy;
					break;
				}
					
				case USER_TREE_NODE_TYPE.CustomGroup:
				{
					// Holding Ctrl turns a move into a copy (read from ModifierKeys: Mono leaves KeyState 0).
					if((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						e.Effect = DragDropEffects.Copy;
					}
					else
					{
						e.Effect = DragDropEffects.Move;
					}
							
					break;
				}

				case USER_TREE_NODE_TYPE.CustomUser:
				{
					if((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						e.Effect = DragDropEffects.Copy;
					}
					else
					{
						e.Effect = DragDropEffects.Move;
					}
							
					break;
				}
			
				default:
				{
					e.Effect =DragDropEffects.None;
					break;
				}
			}
		}
		
		/// <summary>
		/// DragEventArgs X and Y are in screen coordinates, so they are converted to tree
		/// coordinates before the hit test. The drop is ignored if there is no node under the
		/// pointer, or if the target is the dragged node itself or its own parent. Only a custom
		/// group target leads to any action.
		/// </summary>
		private void UserTreeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Point targetPoint =new Point(0,0) ;
			targetPoint.X = e.X;
			targetPoint.Y = e.Y;
			targetPoint = UserTreeView.PointToClient(targetPoint);
			TreeNode destinationNode = UserTreeView.GetNodeAt(targetPoint);
			TreeNode selectedNode = UserTreeView.SelectedNode;
			if(destinationNode != null && selectedNode != destinationNode && selectedNode.Parent != destinationNode)
			{
				string nodePath = selectedNode.FullPath;
				string[] splitPath = nodePath.Split('\\');
				string destNodePath = destinationNode.FullPath;
				string[] splitDestPath = destNodePath.Split('\\');
				USER_TREE_NODE_TYPE sourceNodeType = Controller.GetUserTreeNodeType(selectedNode);
				USER_TREE_NODE_TYPE destinationNodeType = Controller.GetUserTreeNodeType(destinationNode);
				
				if(destinationNodeType == USER_TREE_NODE_TYPE.CustomGroup)
				{
					CUserCollection userCollection = new CUserCollection();
					int result = 0;
						
					switch(sourceNodeType)
					{
						// A default user is added by name to the target group. It stays in its own
						// group.
						case USER_TREE_NODE_TYPE.DefaultUser:
						{
							CUser user = new CUser();
							user.UserName = selectedNode.Text;
							userCollection.Add(user);
							result = Controller.AddUsersToGroup(userCollection,destinationNode.Text);
							if(result == 0)
							{
								Controller.OnRefreshUsers(UserTreeView);
								return;
							}
							else if(result == -1)
							{
								return;
							}
							CUATClientController.DisplayError(result);
							break;
						}


						// A copy sends all of the group's members to AddUsersToGroup in one
						// collection. A move calls MoveUser once per member, and result then holds
						// the value from the final call. For an empty group the move loop does not
						// run, result stays 0, and the tree is simply refreshed.
						case USER_TREE_NODE_TYPE.CustomGroup:
						{
							if(e.Effect == DragDropEffects.Copy)
							{
								for( int nodeCount = 0; nodeCount < selectedNode.Nodes.Count; nodeCount++)
								{
									CUser user = new CUser();
									user.UserName = selectedNode.Nodes[nodeCount].Text;
									userCollection.Add(user);
								}
								result = Controller.AddUsersToGroup(userCollection,destinationNode.Text);
							}
							else
							{
								for( int nodeCount = 0; nodeCount < selectedNode.Nodes.Count; nodeCount++)
								{
									result = Controller.MoveUser(selectedNode.Nodes[nodeCount].Text, selectedNode.Text, destinationNode.Text);
								}
							}
							// On 0 the tree is refreshed. On -1 nothing is shown. Any other code
							// is displayed and the tree is left unrefreshed.
							if(result == 0)
							{
								Controller.OnRefreshUsers(UserTreeView);
								return;
							}
							else if(result == -1)
							{
								return;
							}
							CUATClientController.DisplayError(result);
							break;
						}

						case USER_TREE_NODE_TYPE.CustomUser:
						{
							if(e.Effect == DragDropEffects.Copy)
							{
								CUser user = new CUser();
								user.UserName = selectedNode.Text;
								userCollection.Add(user);
								result = Controller.AddUsersToGroup(userCollection,destinationNode.Text);
							}
							else
							{
								// A moved user leaves the group shown as its parent node and goes
								// to the target group.
								result = Controller.MoveUser(selectedNode.Text, selectedNode.Parent.Text, destinationNode.Text);
							}
							if(result == 0)
							{
								Controller.OnRefreshUsers(UserTreeView);
								return;
							}
							else if(result != -1)
								CUATClientController.DisplayError(result);
							break;
						}
					}
				}	
			}

		}

		/// <summary>
		/// F2 on a custom group keeps the current text in originalUserGroupName, so an edit that
		/// ends with no new label puts that name back. Label editing is turned on if needed before
		/// BeginEdit.
		/// </summary>
		private void UserTreeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F2 && UserTreeView.SelectedNode != null && UserTreeView.SelectedNode.IsEditing == false) 
			{

                USER_TREE_NODE_TYPE nodeType = Controller.GetUserTreeNodeType(UserTreeView.SelectedNode);
                if (nodeType == USER_TREE_NODE_TYPE.CustomGroup)
				{
					this.originalUserGroupName = UserTreeView.SelectedNode.Text;
					if(UserTreeView.LabelEdit == false)
						UserTreeView.LabelEdit = true;
					UserTreeView.SelectedNode.BeginEdit();
				}
			}			
		}

		#endregion
		
		#region Member Functions
		
		/// <summary>
		/// Runs on a worker thread, so every control update goes through Invoke. It takes
		/// threadQMutex and downloads usage data for the printer node at the head of TreeNodeQ,
		/// expanding a root or group node to its printers. It reports date differences in a message
		/// box and failed printers to the event log, dequeues the node, and refreshes the grid,
		/// user tree and progress bar. Exceptions are swallowed after releasing an owned mutex and
		/// stopping the status timer.
		/// </summary>
		public void Download_Usage_Data_Now()
		{
			bool mutexTaken = false;
			try
			{
				lock(this)
				{
					IsThreadRunning = true;
				}
				Controller.IsCancelClicked(false);
				
			// The Selected node will be the one from which we dl the usage
				mutexTaken = threadQMutex.WaitOne();
				
				DownloadMenuItemDisableInvoker = new GeneralDelegate(DownloadMenuItemDisable);
				toolBarMain.Invoke(DownloadMenuItemDisableInvoker);
				int resultValue= 0;
				bool noDataDownloaded = true;
				ArrayList failedPrinterList =  new ArrayList();

				// The list is cleared here so the message after the downloads covers only this
				// run.
				DateDifferencePrinterList.Clear();
                
				TreeNode printerTreeNode =null;
				string statusMsg = "";
				// The node is peeked, not dequeued, so it stays at the head until its downloads
				// finish; it is removed under lock afterwards. With an empty queue, resultValue
				// becomes -1 and only the progress bar is updated.
				if(TreeNodeQ.Count > 0)
					printerTreeNode = (TreeNode)TreeNodeQ.Peek();
				
				if(printerTreeNode != null)
				{
					
					PRINTER_TREE_NODE_TYPE printerTreeType = Controller.GetPrinterTreeNodeType(printerTreeNode);
					CPrinter printerInfo = new CPrinter();

					switch(printerTreeType)
					{
						// Root nodes are two levels deep: groups, then printers. Each printer
						// node's Tag holds its CPrinter.
						case PRINTER_TREE_NODE_TYPE.DefaultRoot:
						case PRINTER_TREE_NODE_TYPE.CustomRoot:
							foreach(TreeNode groupTreeNode in printerTreeNode.Nodes)
							{
								foreach(TreeNode printerTNode in groupTreeNode.Nodes)
								{
									printerInfo =(CPrinter)printerTNode.Tag;
									if (printerInfo.CanDownload)
									{
										// The download is requested by MAC address, and only a 0
										// result leads to the status check. resultValue keeps the
										// value from the last printer whose download was
										// requested, and that value decides below which views are
										// refreshed.
										resultValue =Controller.onDownloadDataNow(printerInfo.MacAddress);
										if(resultValue == 0)
										{
											GetPrinterDataDownloadStatus(printerInfo.MacAddress,printerInfo.PrinterName,out noDataDownloaded);
											// A printer whose out value comes back false is listed
											// as "name - IP" for the event log entry.
											if(noDataDownloaded == false)
											{
												
												failedPrinterList.Add(printerInfo.PrinterName + " - " + printerInfo.IPAddress);
											}
										}
										else
										{
											CUATClientController.DisplayError(resultValue);
										}
									}
									else
									{
										statusMsg = stringTableRes.GetString("STATUS_DOWNLOAD_DISABLED");
										ShowStatusText(statusMsg + " " + printerInfo.PrinterName.ToString());
									}
								}
							}
							break;
						case PRINTER_TREE_NODE_TYPE.DefaultGroup:
						case PRINTER_TREE_NODE_TYPE.CustomGroup:
							foreach(TreeNode printerTNode in printerTreeNode.Nodes)
							{
								printerInfo =(CPrinter)printerTNode.Tag;
								if (printerInfo.CanDownload)
								{
									resultValue =Controller.onDownloadDataNow(printerInfo.MacAddress);
									if(resultValue == 0)
									{
										GetPrinterDataDownloadStatus(printerInfo.MacAddress,printerInfo.PrinterName,out noDataDownloaded);
										if(noDataDownloaded == false)
										{
											failedPrinterList.Add(printerInfo.PrinterName + " - " + printerInfo.IPAddress);
										}
									}
									else
									{
										CUATClientController.DisplayError(resultValue);
									}
								}
								else
								{
									statusMsg = stringTableRes.GetString("STATUS_DOWNLOAD_DISABLED");
									ShowStatusText(statusMsg + " " + printerInfo.PrinterName.ToString());
								}
							}
							break;
						// For a single printer node, the status is still checked, but a false out
						// value adds nothing to the failed list.
						case PRINTER_TREE_NODE_TYPE.DefaultPrinter:
						case PRINTER_TREE_NODE_TYPE.CustomPrinter:
							printerInfo = (CPrinter)printerTreeNode.Tag;
							if(printerInfo.CanDownload)
							{
								resultValue = Controller.onDownloadDataNow(printerInfo.MacAddress);
								if(resultValue == 0)
								{
									GetPrinterDataDownloadStatus(printerInfo.MacAddress,printerInfo.PrinterName,out noDataDownloaded);
								}
								if( resultValue != 0)
								{
									CUATClientController.DisplayError(resultValue);
								}
							}
							else
							{
								statusMsg = stringTableRes.GetString("STATUS_DOWNLOAD_DISABLED");
								ShowStatusText(statusMsg + " " + printerInfo.PrinterName.ToString());
							}
							break;
					}

					// The message is the heading, a blank line, and then one line per printer in
					// the list.
					if(DateDifferencePrinterList.Count !=0)
					{
						string datePromptStr = stringTableRes.GetString("PRINTER_DATE_DIFFERENCE") + "\n";
						foreach(string printerAddr in DateDifferencePrinterList)
						{
							datePromptStr = datePromptStr+"\n" +printerAddr;
						}
											
					
						if(currentUserCulture.LCID == LOCALE_ID_HEBREW)
						{
							MessageBox.Show(this,datePromptStr,"Usage Analysis Tool",MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
						}
						else
						{
							MessageBox.Show(this,datePromptStr,"Usage Analysis Tool");
						}
					}


					// Failed printers are only written to the event log, under the source named by
					// SERVICE_NAME, and a status line is shown; no dialog appears.
					if(failedPrinterList.Count != 0)
					{
						string promptStr = String.Format(stringTableRes.GetString("EVENT_LOG_DOWNLOAD_FAIL"),printerTreeNode.Text) + "\n";
						foreach(string printerAddr in failedPrinterList)
						{
							promptStr = promptStr+"\n" +printerAddr;
						}
						EventLog.WriteEntry(stringTableRes.GetString("SERVICE_NAME"),promptStr);
						ShowStatusText(stringTableRes.GetString("STATUS_DOWNLOAD_GROUP"));
					}

					lock(this)
					{
						TreeNodeQ.Dequeue();
					}
				}
				else
				{
					resultValue = -1;
				}

				// After a successful run, the grid is also refilled if the downloaded node is
				// still selected and the first tab is showing. The user tree is refreshed and the
				// progress bar hidden in either case. After a failure or an empty queue, only the
				// progress bar is updated.
				if(resultValue == 0)
				{
					if(this.PrinterTreeView.SelectedNode == printerTreeNode && this.tabControl.SelectedIndex == 0)
					{
						if(this != null)
						{
							DataGridInvoker = new GeneralDelegate(UpdateDataGrid);
							this.UsageDataGrid.Invoke(DataGridInvoker);
							UserTreeViewInvoker = new GeneralDelegate(UpdateTreeView);
							this.UserTreeView.Invoke(UserTreeViewInvoker);
							ProgressBarInvoker = new GeneralDelegate(UpdateProgressBar);
							this.Invoke(ProgressBarInvoker);
						}
					}
					else
					{
						if(this != null)
						{
							UserTreeViewInvoker = new GeneralDelegate(UpdateTreeView);
							this.UserTreeView.Invoke(UserTreeViewInvoker);
							ProgressBarInvoker = new GeneralDelegate(UpdateProgressBar);
							this.Invoke(ProgressBarInvoker);
						}
					}
				}
				else
				{
					if(this != null)
					{
						ProgressBarInvoker = new GeneralDelegate(UpdateProgressBar);
						this.Invoke(ProgressBarInvoker);
					}
				}
				
				// The download and discovery items are enabled again only while WorkerThread
				// reports Running.
				if(WorkerThread.ThreadState == System.Threading.ThreadState.Running )
				{
					DownloadMenuItemEnableInvoker = new GeneralDelegate(DownloadMenuItemEnable);
					toolBarMain.Invoke(DownloadMenuItemEnableInvoker);
				}
				// An exception skips this release; the catch below releases the mutex then.
				threadQMutex.ReleaseMutex();
			}
			catch{
				//This is to catch thread exceptions that doesnot use the try catch and handler in this thread.
				if(mutexTaken)
				{
					threadQMutex.ReleaseMutex();
				}
				if(statusTimer!=null)
				{
					if(statusTimer.Enabled == true)
					{
						statusTimer.Stop();
					}
				}
			}
		}
				
		/// <summary>
		/// Called through Invoke from the download worker. The lock keeps this refill from running
		/// at the same time as other lock(this) sections.
		/// </summary>
		public void UpdateDataGrid()
		{
			lock(this)
			{
				this.Cursor = Cursors.WaitCursor;
				Controller.FillDataGridByPrinter(UsageDataGrid,listViewUsageDataSummery,PrinterusageRecordTable,PrinterusageRecordView,PrinterTreeView.SelectedNode);
				this.Cursor = Cursors.Default;
			}
		}


		public void UpdateTreeView()
		{
			lock(this)
			{
				this.Cursor=Cursors.WaitCursor;
                Controller.OnRefreshUsers(UserTreeView);
                this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Hides the poll progress bar and starts a new 5-second timer that raises
		/// TimerEventProcessor. Each call creates another timer; GetDiscovreyStatus stops and
		/// disposes the current one before polling.
		/// </summary>
		public void UpdateProgressBar()
		{
				this.progressBarPollStatus.Visible =false;
				this.progressBarVisible = false;
				this.progressBarPollStatus.Enabled =false;
				statusTimer =new System.Windows.Forms.Timer();
				statusTimer.Tick +=new EventHandler(this.TimerEventProcessor);
				statusTimer.Interval = 5000;
				statusTimer.Start();
		}

		public void UpdateStatusBar()
		{
			statusBarPanelStatusText.Text = "";
		}

		public void DownloadMenuItemEnable()
		{
			menuItem_Data_Discover_Now.Enabled = true;
			menuItem_Data_Download_Now.Enabled = true;
			toolBarButtonDiscoverNow.Enabled = true;
			toolBarButtonDownloadNow.Enabled = true;
			Context_menuItem_Download_Usage_Data.Enabled = true;
			Context_menuItem_Download_Usage_Data_Default.Enabled = true;
			Context_menuItem_Download_Usage_Data_Group.Enabled = true;
		}


		/// <summary>
		/// Only the discovery items are disabled here, while DownloadMenuItemEnable turns on all
		/// seven items.
		/// </summary>
		public void DownloadMenuItemDisable()
		{
			menuItem_Data_Discover_Now.Enabled = false;
			toolBarButtonDiscoverNow.Enabled = false;
		}


		/// <summary>
		/// Worker body for discovery. It polls until discovery ends, then refreshes the printer
		/// tree, enables the menus and restarts the status timer, each through Invoke. Any
		/// exception is swallowed and the timer is stopped.
		/// </summary>
		public void StartDiscoveryStatusThread()
		{
			try
			{
				lock(this)
				{
					IsThreadRunning = true;
				}

				GetDiscovreyStatus();

				PrinterTreeViewInvoker = new GeneralDelegate(UpdatePrinterTreeView);
				toolBarMain.Invoke(PrinterTreeViewInvoker);
				DownloadMenuItemEnableInvoker = new GeneralDelegate(DownloadMenuItemEnable);
				toolBarMain.Invoke(DownloadMenuItemEnableInvoker);
				ProgressBarInvoker = new GeneralDelegate(UpdateProgressBar);
				this.Invoke(ProgressBarInvoker);
			}
			catch{
				//This is to catch thread exception that doesnot use the try catch and handler in this thread.
				if(statusTimer!=null)
				{
					if(statusTimer.Enabled == true)
					{
						statusTimer.Stop();
					}
				}
			}
		}

		/// <summary>
		/// If the refresh fails, the error is shown and the printer images are not applied.
		/// </summary>
		private void UpdatePrinterTreeView()
		{
			int result = 0;
			result = Controller.OnRefreshPrinters(PrinterTreeView);
			if(result != 0)
			{
				CUATClientController.DisplayError(result);
				return;
			}
			else
			{
				ApplyPrinterImages();
			}
		}

		/// <summary>
		/// Polls the server every 100 ms while the status stays 0. Any non-zero status ends the
		/// loop after one more progress step, and 5 (or a failed call, which is forced to 5) sets
		/// the bar to 20 instead. For example, polls returning 0, 0, 1 step the bar three times and
		/// exit. Clearing IsThreadRunning ends the loop by return, which skips hiding the bar and
		/// the dialog.
		/// </summary>
		public void GetDiscovreyStatus()
		{
			bool showNewModelsDlg = false;
			int status = 0;
			this.Invoke(new GeneralDelegate(ShowProgressBar));
			if(statusTimer != null)
			{
				statusTimer.Stop();
				statusTimer.Dispose();
			}

			while(status == 0)
			{
				lock(this)
				{
					if(IsThreadRunning == false)
						return;
				}
				
				int result = Controller.GetDiscoveryStatus(out status);
				if(result == 0)
				{
					switch(status)
					{
						case 0:
							ShowStatusText(stringTableRes.GetString("STATUS_DISCOVERY_IN_PROGRESS"));
							break;
						case 2:
							ShowStatusText(stringTableRes.GetString("STATUS_DISCOVERED_NEW_MODEL"));
							// Status 2 is remembered so the new-models dialog opens once after
							// polling stops.
							showNewModelsDlg = true;
							break;
						case 1:
							ShowStatusText(stringTableRes.GetString("STATUS_DISCOVERED_PRINTER"));
							break;
						case 3:
							ShowStatusText(stringTableRes.GetString("STATUS_DISCOVERY_NO_PRINTERS_FOUND"));
							break;
						case 4:
							ShowStatusText(stringTableRes.GetString("STATUS_DISCOVERY_FAILED"));
							break;
						case 5:
							ShowStatusText(stringTableRes.GetString("DISCOVERY_COMPLETE"));
							break;
						case 6:
							ShowStatusText(stringTableRes.GetString("DISCOVERY_ICF_ENABLED"));
							break;
						default:
							break;
					}
				}
				else
				{
					CUATClientController.DisplayError(result);
					status = 5;
				}
				// Backup and restore stay disabled while discovery reports 0 (in progress) and are
				// enabled on any other status.
				if(status == 0)
				{
					this.menuItem_File_Backup.Enabled = false;
					this.menuItem_File_Restore.Enabled = false;
				}
				else
				{
					this.menuItem_File_Backup.Enabled = true;
					this.menuItem_File_Restore.Enabled = true;
				}
				
				Thread.Sleep(100);
				
				if(status != 5)
				{
					this.Invoke(new GeneralDelegate(StepProgressBar));
				}
				else
				{
					this.Invoke(new GeneralDelegate(delegate { this.progressBarPollStatus.Value = 20; }));
					break;
				}
			}
			
			// The bar is hidden on the UI thread once polling has finished by reaching a non-zero
			// status.
			this.Invoke(new GeneralDelegate(delegate
			{
				this.progressBarPollStatus.Visible = false;
				this.progressBarVisible = false;
				this.progressBarPollStatus.Enabled =false;
			}));

			if(showNewModelsDlg == true)
			{
				CNewModels dlg = new CNewModels();
				dlg.ShowDialog();
			}
		}

		#endregion
    }
}
