/*
 * Menu and tree-edit handlers for the main form. The Data popup sets which items are enabled in
 * two stages: first from the kind of printer-tree node selected, then from whether a worker thread
 * is still running. Most click handlers pass work to Controller and read its int result: 0 means
 * success, after which the printer tree is refreshed and printer images are reapplied; -1 shows
 * nothing; any other code goes to DisplayError. Reporting items start named UIP tasks. Download
 * Now adds the selected node to TreeNodeQ under the form's monitor and starts a thread named
 * "DOWNLOAD". Adding or renaming a group turns on LabelEdit and starts an in-place edit, and
 * PrinterTreeView_AfterLabelEdit finishes it using originalGroupName and the static
 * isDuplicateGroupName flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;
namespace Obrefen.UAT.Client
{
	public partial class CUATMainForm : Form
	{
		/// <summary>
		/// Runs when the Data menu opens and rebuilds every item's Enabled state. The switch sets a
		/// baseline for each node type, and the worker-thread block below then overrides only
		/// Discover Now and Download Now. For example, a DefaultGroup selected while a "DOWNLOAD"
		/// thread runs gets Download Now on from the switch, then off from the thread check.
		/// </summary>
		private void menuItem_Data_Popup(object sender, EventArgs e)
		{
			// On tab 1 every Data item, including Delete Usage Data, is turned off and nothing
			// below runs.
			if (this.tabControl.SelectedIndex == 1)
			{
				this.menuItem_Data_Discover_Now.Enabled = false;
				this.menuItem_Data_Schedule_Discovery.Enabled = false;
				this.menuItem_Data_Discovery_Settings.Enabled = false;
				this.menuItem_Data_Download_Now.Enabled = false;
				this.menuItem_Schedule_Download.Enabled = false;
				this.menuItem_Disable_Download.Enabled = false;
				this.menuItem_Supplies_Cost.Enabled = false;
				this.menuItem_Data_Download_Settings.Enabled = false;
				this.menuItem_Delete_Usage_Data.Enabled = false;
				return;
			}
			else
			{
				PRINTER_TREE_NODE_TYPE printerTreeNodeType = this.Controller.GetPrinterTreeNodeType(this.PrinterTreeView.SelectedNode);
				CPrinter tempprinter = new CPrinter();
				// Delete Usage Data stays on for every node type except the default branch, which
				// turns it off again.
				this.menuItem_Delete_Usage_Data.Enabled = true;
				switch (printerTreeNodeType)
				{
					case PRINTER_TREE_NODE_TYPE.ManualRoot:
						this.menuItem_Data_Discover_Now.Enabled = false;
						this.menuItem_Data_Schedule_Discovery.Enabled = false;
						this.menuItem_Data_Discovery_Settings.Enabled = false;
						this.menuItem_Data_Download_Now.Enabled = false;
						this.menuItem_Schedule_Download.Enabled = false;
						this.menuItem_Disable_Download.Enabled = false;
						this.menuItem_Supplies_Cost.Enabled = false;
						this.menuItem_Data_Download_Settings.Enabled = false;
						break;
					case PRINTER_TREE_NODE_TYPE.ManualGroup:
						this.menuItem_Data_Discover_Now.Enabled = false;
						this.menuItem_Data_Schedule_Discovery.Enabled = false;
						this.menuItem_Data_Discovery_Settings.Enabled = false;
						this.menuItem_Data_Download_Now.Enabled = false;
						this.menuItem_Schedule_Download.Enabled = false;
						this.menuItem_Disable_Download.Enabled = false;
						this.menuItem_Supplies_Cost.Enabled = true;
						this.menuItem_Data_Download_Settings.Enabled = false;
						break;
					case PRINTER_TREE_NODE_TYPE.ManualPrinter:
						this.menuItem_Data_Discover_Now.Enabled = false;
						this.menuItem_Data_Schedule_Discovery.Enabled = false;
						this.menuItem_Data_Discovery_Settings.Enabled = false;
						this.menuItem_Data_Download_Now.Enabled = false;
						this.menuItem_Schedule_Download.Enabled = false;
						this.menuItem_Disable_Download.Enabled = false;
						this.menuItem_Supplies_Cost.Enabled = true;
						this.menuItem_Data_Download_Settings.Enabled = false;
						// Only this case touches the two toolbar buttons; nothing in this handler
						// turns them back on.
						this.toolBarButtonDiscoverNow.Enabled = false;
						toolBarButtonDownloadNow.Enabled = false;
						break;
					case PRINTER_TREE_NODE_TYPE.DefaultRoot:
						this.menuItem_Data_Discover_Now.Enabled = true;
						this.menuItem_Data_Schedule_Discovery.Enabled = true;
						this.menuItem_Data_Discovery_Settings.Enabled = true;
						this.menuItem_Data_Download_Now.Enabled = true;
						this.menuItem_Schedule_Download.Enabled = true;
						this.menuItem_Disable_Download.Enabled = false;
						this.menuItem_Supplies_Cost.Enabled = false;
						this.menuItem_Data_Download_Settings.Enabled = true;
						break;
					case PRINTER_TREE_NODE_TYPE.DefaultGroup:
						this.menuItem_Data_Discover_Now.Enabled = true;
						this.menuItem_Data_Schedule_Discovery.Enabled = true;
						this.menuItem_Data_Discovery_Settings.Enabled = true;
						this.menuItem_Data_Download_Now.Enabled = true;
						this.menuItem_Schedule_Download.Enabled = true;
						this.menuItem_Disable_Download.Enabled = false;
						this.menuItem_Supplies_Cost.Enabled = true;
						this.menuItem_Data_Download_Settings.Enabled = true;
						break;
					case PRINTER_TREE_NODE_TYPE.DefaultPrinter:
						{
							this.menuItem_Data_Discover_Now.Enabled = true;
							this.menuItem_Data_Schedule_Discovery.Enabled = true;
							this.menuItem_Data_Discovery_Settings.Enabled = true;
							this.menuItem_Data_Download_Now.Enabled = true;
							this.menuItem_Disable_Download.Enabled = true;
							this.menuItem_Supplies_Cost.Enabled = true;
							this.menuItem_Data_Download_Settings.Enabled = true;
							// The same menu entry serves as both Enable and Disable Download, so
							// it is found by its current text: first the ENABLE_DOWNLOAD string is
							// searched, then DISABLE_DOWNLOAD. temp holds its index in
							// menuItem_Data.
							int temp = -1;
							tempprinter = (CPrinter)this.PrinterTreeView.SelectedNode.Tag;
							foreach (MenuItem item in this.menuItem_Data.MenuItems)
							{
								if (item.Text == stringTableRes.GetString("ENABLE_DOWNLOAD"))
								{
									temp = this.menuItem_Data.MenuItems.IndexOf(item);
									break;
								}
							}
							if (temp == -1)
							{
								foreach (MenuItem item in this.menuItem_Data.MenuItems)
								{
									if (item.Text == stringTableRes.GetString("DISABLE_DOWNLOAD"))
									{
										temp = this.menuItem_Data.MenuItems.IndexOf(item);
										break;
									}
								}
							}
							// Schedule Download is set only here for this case. A printer with
							// CanDownload true gets Schedule Download on and the entry reads
							// DISABLE_DOWNLOAD; with false, Schedule Download is off and the entry
							// reads ENABLE_DOWNLOAD.
							if (tempprinter.CanDownload)
							{
								this.menuItem_Schedule_Download.Enabled = true;
								this.menuItem_Data.MenuItems[temp].Text = stringTableRes.GetString("DISABLE_DOWNLOAD");
							}
							else
							{
								this.menuItem_Schedule_Download.Enabled = false;
								this.menuItem_Data.MenuItems[temp].Text = stringTableRes.GetString("ENABLE_DOWNLOAD");
							}
							break;
						}
					case PRINTER_TREE_NODE_TYPE.CustomRoot:
						this.menuItem_Data_Discover_Now.Enabled = false;
						this.menuItem_Data_Schedule_Discovery.Enabled = true;
						this.menuItem_Data_Discovery_Settings.Enabled = true;
						this.menuItem_Data_Download_Now.Enabled = true;
						this.menuItem_Schedule_Download.Enabled = true;
						this.menuItem_Disable_Download.Enabled = false;
						this.menuItem_Supplies_Cost.Enabled = false;
						this.menuItem_Data_Download_Settings.Enabled = true;
						break;
					case PRINTER_TREE_NODE_TYPE.CustomGroup:
						this.menuItem_Data_Discover_Now.Enabled = false;
						this.menuItem_Data_Schedule_Discovery.Enabled = true;
						this.menuItem_Data_Discovery_Settings.Enabled = true;
						// GetNodeCount(true) counts all descendants, so a custom group with no
						// printers anywhere beneath it gets neither Download Now nor Schedule
						// Download.
						if (this.PrinterTreeView.SelectedNode.GetNodeCount(true) == 0)
						{
							this.menuItem_Schedule_Download.Enabled = false;
							this.menuItem_Data_Download_Now.Enabled = false;
						}
						else
						{
							this.menuItem_Schedule_Download.Enabled = true;
							this.menuItem_Data_Download_Now.Enabled = true;
						}
						this.menuItem_Disable_Download.Enabled = false;
						this.menuItem_Supplies_Cost.Enabled = false;
						this.menuItem_Data_Download_Settings.Enabled = true;
						break;
					case PRINTER_TREE_NODE_TYPE.CustomPrinter:
						tempprinter = (CPrinter)this.PrinterTreeView.SelectedNode.Tag;
						// A custom printer for which isManualGroup is true gets the same items as
						// a ManualPrinter, except for the toolbar buttons. Otherwise it matches
						// DefaultPrinter, but with Discover Now off.
						if (this.isManualGroup(tempprinter))
						{
							this.menuItem_Data_Discover_Now.Enabled = false;
							this.menuItem_Data_Schedule_Discovery.Enabled = false;
							this.menuItem_Data_Discovery_Settings.Enabled = false;
							this.menuItem_Data_Download_Now.Enabled = false;
							this.menuItem_Schedule_Download.Enabled = false;
							this.menuItem_Disable_Download.Enabled = false;
							this.menuItem_Supplies_Cost.Enabled = true;
							this.menuItem_Data_Download_Settings.Enabled = false;
						}
						else
						{
							this.menuItem_Data_Discover_Now.Enabled = false;
							this.menuItem_Data_Schedule_Discovery.Enabled = true;
							this.menuItem_Data_Discovery_Settings.Enabled = true;
							this.menuItem_Data_Download_Now.Enabled = true;
							this.menuItem_Disable_Download.Enabled = true;
							this.menuItem_Supplies_Cost.Enabled = true;
							this.menuItem_Data_Download_Settings.Enabled = true;
							// Same toggle lookup and relabel as in the DefaultPrinter case, run on
							// the printer just read from the node's Tag.
							int temp = -1;
							foreach (MenuItem item in this.menuItem_Data.MenuItems)
							{
								if (item.Text == stringTableRes.GetString("ENABLE_DOWNLOAD"))
								{
									temp = this.menuItem_Data.MenuItems.IndexOf(item);
									break;
								}
							}
							if (temp == -1)
							{
								foreach (MenuItem item in this.menuItem_Data.MenuItems)
								{
									if (item.Text == stringTableRes.GetString("DISABLE_DOWNLOAD"))
									{
										temp = this.menuItem_Data.MenuItems.IndexOf(item);
										break;
									}
								}
							}
							if (tempprinter.CanDownload)
							{
								this.menuItem_Schedule_Download.Enabled = true;
								this.menuItem_Data.MenuItems[temp].Text = stringTableRes.GetString("DISABLE_DOWNLOAD");
							}
							else
							{
								this.menuItem_Schedule_Download.Enabled = false;
								this.menuItem_Data.MenuItems[temp].Text = stringTableRes.GetString("ENABLE_DOWNLOAD");
							}
						}
						break;
					// Any other node type keeps most items on but turns Delete Usage Data off.
					default:
						this.menuItem_Data_Discover_Now.Enabled = false;
						this.menuItem_Data_Schedule_Discovery.Enabled = true;
						this.menuItem_Data_Discovery_Settings.Enabled = true;
						this.menuItem_Data_Download_Now.Enabled = true;
						this.menuItem_Schedule_Download.Enabled = true;
						this.menuItem_Disable_Download.Enabled = false;
						this.menuItem_Supplies_Cost.Enabled = true;
						this.menuItem_Data_Download_Settings.Enabled = true;
						this.menuItem_Delete_Usage_Data.Enabled = false;
						break;
				}
				// Second stage: only Discover Now and Download Now are recomputed here, from the
				// worker thread's state and name. The other items keep the values the switch gave
				// them.
				if (this.WorkerThread != null)
				{
					// Any state other than exactly Stopped, such as Unstarted or WaitSleepJoin, is
					// treated as a thread still working.
					if (this.WorkerThread.ThreadState != System.Threading.ThreadState.Stopped)
					{
						// While a download runs, Discover Now is off. Download Now stays available
						// only on a custom group that has descendants, so other selections cannot
						// be queued from this menu meanwhile.
						if (this.WorkerThread.Name == "DOWNLOAD")
						{
							this.menuItem_Data_Discover_Now.Enabled = false;
							if (printerTreeNodeType == PRINTER_TREE_NODE_TYPE.CustomGroup)
							{
								if (this.PrinterTreeView.SelectedNode.GetNodeCount(true) == 0)
								{
									this.menuItem_Data_Download_Now.Enabled = false;
								}
								else
								{
									this.menuItem_Data_Download_Now.Enabled = true;
								}
							}
							else
							{
								this.menuItem_Data_Download_Now.Enabled = false;
							}
						}
						else
						{
							// A running thread with any other name blocks both discovery and
							// download.
							this.menuItem_Data_Discover_Now.Enabled = false;
							this.menuItem_Data_Download_Now.Enabled = false;
						}
					}
					else if (printerTreeNodeType == PRINTER_TREE_NODE_TYPE.ManualRoot || printerTreeNodeType == PRINTER_TREE_NODE_TYPE.ManualGroup || printerTreeNodeType == PRINTER_TREE_NODE_TYPE.ManualPrinter)
					{
						// Once the thread has stopped, manual nodes still get neither discovery
						// nor download.
						this.menuItem_Data_Discover_Now.Enabled = false;
						this.menuItem_Data_Download_Now.Enabled = false;
					}
					else
					{
						// For every other node this re-enables Discover Now, even where the switch
						// turned it off. For example, a CustomRoot gets Discover Now off from the
						// switch and on here. The two checks below then take it back for empty
						// custom groups and manual custom printers.
						this.menuItem_Data_Discover_Now.Enabled = true;
						this.menuItem_Data_Download_Now.Enabled = true;
						if (printerTreeNodeType == PRINTER_TREE_NODE_TYPE.CustomGroup && this.PrinterTreeView.SelectedNode.GetNodeCount(true) == 0)
						{
							this.menuItem_Data_Download_Now.Enabled = false;
						}
						else if (printerTreeNodeType == PRINTER_TREE_NODE_TYPE.CustomPrinter && this.isManualGroup((CPrinter)this.PrinterTreeView.SelectedNode.Tag))
						{
							this.menuItem_Data_Discover_Now.Enabled = false;
							this.menuItem_Data_Download_Now.Enabled = false;
						}
					}
				}
				else
				{
					// No thread has been created yet. The rules match those for a stopped thread,
					// written as separate branches.
					if (printerTreeNodeType == PRINTER_TREE_NODE_TYPE.ManualRoot || printerTreeNodeType == PRINTER_TREE_NODE_TYPE.ManualGroup || printerTreeNodeType == PRINTER_TREE_NODE_TYPE.ManualPrinter)
					{
						this.menuItem_Data_Discover_Now.Enabled = false;
						this.menuItem_Data_Download_Now.Enabled = false;
					}
					else if (printerTreeNodeType == PRINTER_TREE_NODE_TYPE.CustomPrinter)
					{
						// The Tag of a CustomPrinter node is cast to CPrinter and checked with
						// isManualGroup, as in the switch.
						tempprinter = (CPrinter)this.PrinterTreeView.SelectedNode.Tag;
						if (this.isManualGroup(tempprinter))
						{
							this.menuItem_Data_Discover_Now.Enabled = false;
							this.menuItem_Data_Download_Now.Enabled = false;
						}
						else
						{
							this.menuItem_Data_Discover_Now.Enabled = true;
							this.menuItem_Data_Download_Now.Enabled = true;
						}
					}
					else
					{
						// Default nodes and custom roots get both items. A custom group gets
						// Download Now only when it has at least one descendant.
						this.menuItem_Data_Discover_Now.Enabled = true;
						if (printerTreeNodeType == PRINTER_TREE_NODE_TYPE.CustomGroup)
						{
							if (this.PrinterTreeView.SelectedNode.GetNodeCount(true) == 0)
							{
								this.menuItem_Data_Download_Now.Enabled = false;
							}
							else
							{
								this.menuItem_Data_Download_Now.Enabled = true;
							}
						}
						else
						{
							this.menuItem_Data_Download_Now.Enabled = true;
						}
					}
				}
				return;
			}
		}
		/// <summary>
		/// Flips the selected printer's download setting by passing the opposite of its current
		/// CanDownload to the controller. On success the tree is refreshed, and the next Data popup
		/// relabels the toggle entry from the refreshed printer.
		/// </summary>
		private void menuItem_Disable_Download_Click(object sender, EventArgs e)
		{
			CPrinter selectedPrinter = new CPrinter();
			int errorCode = 0;
			// The selected node's Tag must be a CPrinter; the popup enables this entry only for
			// printer nodes.
			selectedPrinter = (CPrinter)this.PrinterTreeView.SelectedNode.Tag;
			if (selectedPrinter.CanDownload)
			{
				errorCode = this.Controller.EnableDisableDownloading(selectedPrinter, false);
			}
			else
			{
				errorCode = this.Controller.EnableDisableDownloading(selectedPrinter, true);
			}
			if (errorCode != 0)
			{
				CUATClientController.DisplayError(errorCode);
			}
			else
			{
				// The refresh runs only after a successful toggle, and images are reapplied only
				// after a successful refresh.
				errorCode = this.Controller.OnRefreshPrinters(this.PrinterTreeView);
				if (errorCode != 0)
				{
					CUATClientController.DisplayError(errorCode);
				}
				else
				{
					this.ApplyPrinterImages();
				}
			}
		}
		/// <summary>
		/// The two export handlers differ only in the final argument: true here, false in the
		/// entire-data handler.
		/// </summary>
		private void menuItem_Current_View_Data_Click(object sender, EventArgs e)
		{
			this.Controller.OnExportUsageData(sender, e, this.UsageDataGrid, true);
		}
		private void menuItem_File_Entire_Usate_Data_Click(object sender, EventArgs e)
		{
			this.Controller.OnExportUsageData(sender, e, this.UsageDataGrid, false);
		}
		private void menuItem_File_Import_Click(object sender, EventArgs e)
		{
			// The wait cursor covers the import and the grid reload, and is reset to Default after
			// them.
			this.Cursor = Cursors.WaitCursor;
			int ErrorCode = this.Controller.OnImportUsageData(sender, e);
			if (ErrorCode == 0)
			{
				// After a successful import the grid is refilled from the printer tree on tab 0,
				// or otherwise from the user tree. Nothing is refilled when the relevant tree has
				// no selection.
				if (this.tabControl.SelectedIndex == 0)
				{
					if (this.PrinterTreeView.SelectedNode != null)
					{
						this.Controller.FillDataGridByPrinter(this.UsageDataGrid, this.listViewUsageDataSummery, this.PrinterusageRecordTable, this.PrinterusageRecordView, this.PrinterTreeView.SelectedNode);
					}
				}
				else if (this.UserTreeView.SelectedNode != null)
				{
					this.Controller.FillDataGridByUser(this.UsageDataGrid, this.listViewUsageDataSummery, this.UserusageRecordTable, this.UserusageRecordView, this.UserTreeView.SelectedNode);
				}
			}
			this.Cursor = Cursors.Default;
		}
		private void menuItem_File_Backup_Click(object sender, EventArgs e)
		{
			this.Controller.OnUATDataBaseBackup();
		}
		private void menuItem_File_Restore_Click(object sender, EventArgs e)
		{
			// After a successful restore both trees are rebuilt. The refresh return codes are not
			// checked here.
			int ErrorCode = this.Controller.OnUATDataBaseRestore();
			if (ErrorCode == 0)
			{
				this.Controller.OnRefreshPrinters(this.PrinterTreeView);
				this.ApplyPrinterImages();
				this.Controller.OnRefreshUsers(this.UserTreeView);
			}
		}
		private void menuItem_Help_About_Click(object sender, EventArgs e)
		{
			About aboutForm = new About();
			aboutForm.ShowDialog();
		}
		/// <summary>
		/// Each reporting item only starts a named UIP task. Any exception is swallowed, so a task
		/// that fails to start leaves no message.
		/// </summary>
		private void menuItem_Reporting_Templates_Click(object sender, EventArgs e)
		{
			try
			{
				UIPManager.StartTask("ReportTemplateWizard");
			}
			catch
			{
			}
		}
		private void menuItem_Reporting_Reports_Create_Repors_Click(object sender, EventArgs e)
		{
			try
			{
				// Create and Edit start the same ReportsWizard task. They differ only in the
				// static CReportsController.bIsNewReport, set before the start: true here and
				// false for Edit.
				CReportsController.bIsNewReport = true;
				UIPManager.StartTask("ReportsWizard");
			}
			catch
			{
			}
		}
		private void menuItem_Reporting_Reports_Edit_Report_Click(object sender, EventArgs e)
		{
			try
			{
				CReportsController.bIsNewReport = false;
				UIPManager.StartTask("ReportsWizard");
			}
			catch
			{
			}
		}
		private void menuItem_Reporting_Reports_Delete_Report_Click(object sender, EventArgs e)
		{
			try
			{
				UIPManager.StartTask("DeleteReportWizard");
			}
			catch
			{
			}
		}
		private void menuItem_Reporting_Reports_Show_Report_Click(object sender, EventArgs e)
		{
			try
			{
				UIPManager.StartTask("ShowReportWizard");
			}
			catch
			{
			}
		}
		private void menuItem_Reporting_Scheduled_Reports_Create_Scheduled_Report_Click(object sender, EventArgs e)
		{
			try
			{
				UIPManager.StartTask("CreateReportScheduleWizard");
			}
			catch
			{
			}
		}
		private void menuItem_Reporting_Scheduled_Reports_Edit_Scheduled_Report_Click(object sender, EventArgs e)
		{
			try
			{
				UIPManager.StartTask("EditReportScheduleWizard");
			}
			catch
			{
			}
		}
		private void menuItem_Reporting_Scheduled_Reports_Delete_Scheduled_Report_Click(object sender, EventArgs e)
		{
			try
			{
				UIPManager.StartTask("DeleteReportScheduleWizard");
			}
			catch { }
		}
		/// <summary>
		/// Adds the selected node to TreeNodeQ and starts a download thread, unless an equal node
		/// is already queued. Any exception in the scan or the start is swallowed.
		/// </summary>
		private void menuItem_Data_Download_Now_Click(object sender, EventArgs e)
		{
			try
			{
				bool startdownload = true;
				PRINTER_TREE_NODE_TYPE seltype = this.Controller.GetPrinterTreeNodeType(this.PrinterTreeView.SelectedNode);
				// The scan compares every queued node with the selection. A match sets
				// startdownload to false, so clicking twice on the same printer queues it only
				// once.
				IEnumerator enumerator = this.TreeNodeQ.GetEnumerator();
				while (enumerator.MoveNext())
				{
					TreeNode node = (TreeNode)enumerator.Current;
					PRINTER_TREE_NODE_TYPE nodetype = this.Controller.GetPrinterTreeNodeType(node);
					// For a selected printer, any queued printer node, default or custom, counts
					// as a match when the MacAddress values are equal. This catches the same
					// printer reached through two different groups.
					if (seltype == PRINTER_TREE_NODE_TYPE.DefaultPrinter || seltype == PRINTER_TREE_NODE_TYPE.CustomPrinter)
					{
						if (nodetype == PRINTER_TREE_NODE_TYPE.DefaultPrinter || nodetype == PRINTER_TREE_NODE_TYPE.CustomPrinter)
						{
							CPrinter seltagprinter = (CPrinter)node.Tag;
							CPrinter tagprinter = (CPrinter)this.PrinterTreeView.SelectedNode.Tag;
							if (tagprinter.MacAddress == seltagprinter.MacAddress)
							{
								startdownload = false;
								break;
							}
						}
					}
					else if ((seltype == PRINTER_TREE_NODE_TYPE.DefaultGroup && nodetype == PRINTER_TREE_NODE_TYPE.DefaultGroup) || (seltype == PRINTER_TREE_NODE_TYPE.CustomGroup && nodetype == PRINTER_TREE_NODE_TYPE.CustomGroup) || (seltype == PRINTER_TREE_NODE_TYPE.DefaultRoot && nodetype == PRINTER_TREE_NODE_TYPE.DefaultRoot) || (seltype == PRINTER_TREE_NODE_TYPE.CustomRoot && nodetype == PRINTER_TREE_NODE_TYPE.CustomRoot))
					{
						// Groups and roots match only a queued node of the same type with the same
						// Text.
						if (node.Text == this.PrinterTreeView.SelectedNode.Text)
						{
							startdownload = false;
                            break;
						}
					}
				}
				// An empty selection (none after a rebuild of the tree) is not queued: the worker
				// would never take it off the queue, and every later download would wait behind it.
				if (startdownload && this.PrinterTreeView.SelectedNode != null)
				{
					// The enqueue runs under the form's monitor. The finally block releases the
					// lock even if Enqueue throws.
					Monitor.Enter(this);
					try
					{
						this.TreeNodeQ.Enqueue(this.PrinterTreeView.SelectedNode);
					}
					finally
					{
						Monitor.Exit(this);
					}
					// Download Now is turned off at once; the next Data popup recomputes it from
					// the thread state.
					this.menuItem_Data_Download_Now.Enabled = false;
					// A new thread is created on each accepted click and replaces the WorkerThread
					// reference. The name "DOWNLOAD" is what the Data popup checks.
					this.WorkerThread = new Thread(new ThreadStart(this.Download_Usage_Data_Now));
					this.WorkerThread.Name = "DOWNLOAD";
					this.WorkerThread.Start();
				}
			}
			catch { }
		}
		private void menuItem_Groups_Printer_Add_Group_Click(object sender, EventArgs e)
		{
			// Adds an empty child under the selected node and opens it for editing. The new node
			// has no Tag, which PrinterTreeView_AfterLabelEdit reads as a new group. If that edit
			// ends with an empty label, the node is removed there.
			TreeNode node = this.PrinterTreeView.SelectedNode;
			node.Expand();
			node.Nodes.Add("");
			node = node.LastNode;
			// LabelEdit must be true before BeginEdit, since TreeNode.BeginEdit throws while the
			// tree's LabelEdit is false.
			this.PrinterTreeView.LabelEdit = true;
			node.Parent.Expand();
			node.BeginEdit();
		}
		private void menuItem_Groups_Printer_Delete_Group_Click(object sender, EventArgs e)
		{
			DialogResult res = System.Windows.Forms.DialogResult.OK;
			MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
			// The group is the one selected now: the box ends an in-place edit, which may move the selection.
			TreeNode groupNode = this.PrinterTreeView.SelectedNode;
			// Under the Hebrew locale the message box is shown right-aligned with RTL reading; the
			// other branch shows a plain box.
			if (currentUserCulture.LCID == LOCALE_ID_HEBREW)
			{
                res = MessageBox.Show(stringTableRes.GetString("DELETE_GROUP_WARNING") + " " + groupNode.Text + " ?", "Usage Analysis Tool", buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
			}
			else
			{
                res = MessageBox.Show(stringTableRes.GetString("DELETE_GROUP_WARNING") + " " + groupNode.Text + " ?", "Usage Analysis Tool", buttons);
			}
			if (res == DialogResult.OK)
			{
				// The group is deleted by its displayed name. Its node leaves the tree only on 0;
				// on -1 nothing is shown and the node stays.
				int retrunCode = this.Controller.DeletePrinterGroup(groupNode.Text);
				if (retrunCode == 0)
				{
					groupNode.Remove();
				}
				else if (retrunCode != -1)
				{
					CUATClientController.DisplayError(retrunCode);
				}
			}
		}
		/// <summary>
		/// Remembers the old name so that PrinterTreeView_AfterLabelEdit can restore it when the
		/// edit is cancelled; the group's node makes the edit a rename instead of an add.
		/// </summary>
		private void menuItem_Groups_Printer_Rename_Group_Click(object sender, EventArgs e)
		{
			this.originalGroupName = this.PrinterTreeView.SelectedNode.Text;
			this.PrinterTreeView.LabelEdit = true;
			// LabelEdit is set first because BeginEdit requires it.
			this.PrinterTreeView.SelectedNode.BeginEdit();
		}
		private void menuItem_Groups_Printer_Add_to_Group_Click(object sender, EventArgs e)
		{
			// The controller works on the whole tree view here. On 0 the tree is rebuilt, and
			// images are reapplied only if that rebuild also returns 0.
			int retrunCode = this.Controller.onAddToGroup(this.PrinterTreeView);
			if (retrunCode == 0)
			{
				retrunCode = this.Controller.OnRefreshPrinters(this.PrinterTreeView);
				if (retrunCode != 0)
				{
					CUATClientController.DisplayError(retrunCode);
				}
				else
				{
					this.ApplyPrinterImages();
				}
			}
			else if (retrunCode != -1)
			{
				CUATClientController.DisplayError(retrunCode);
			}
		}
		private void menuItem_Groups_Printer_Add_Printer_Click(object sender, EventArgs e)
		{
			// Same result handling as Add to Group: refresh and images on 0, silence on -1,
			// DisplayError otherwise.
			int retrunCode = this.Controller.OnAddPrinters(this.PrinterTreeView);
			if (retrunCode == 0)
			{
				retrunCode = this.Controller.OnRefreshPrinters(this.PrinterTreeView);
				if (retrunCode != 0)
				{
					CUATClientController.DisplayError(retrunCode);
				}
				else
				{
					this.ApplyPrinterImages();
				}
			}
			else if (retrunCode != -1)
			{
				CUATClientController.DisplayError(retrunCode);
			}
		}
		private void menuItem_Groups_Printer_Remove_from_Group_Click(object sender, EventArgs e)
		{
			// The selected printer's parent Text is passed as the group name, so the selected node
			// must have a parent.
			int retrunCode = this.Controller.OnRemovePrinterFromGroup(this.PrinterTreeView.SelectedNode, this.PrinterTreeView.SelectedNode.Parent.Text);
			if (retrunCode == 0)
			{
				// The node is removed locally before the refresh rebuilds the tree from the
				// controller.
				this.PrinterTreeView.SelectedNode.Remove();
				retrunCode = this.Controller.OnRefreshPrinters(this.PrinterTreeView);
				if (retrunCode != 0)
				{
					CUATClientController.DisplayError(retrunCode);
				}
				else
				{
					this.ApplyPrinterImages();
				}
			}
			else if (retrunCode != -1)
			{
				CUATClientController.DisplayError(retrunCode);
			}
		}
		private void menuItem_Groups_Printer_Move_to_Group_Click(object sender, EventArgs e)
		{
			// Same pattern again: the tree is refreshed only when the move returns 0.
			int retrunCode = this.Controller.OnMoveToGroup(this.PrinterTreeView);
			if (retrunCode == 0)
			{
				retrunCode = this.Controller.OnRefreshPrinters(this.PrinterTreeView);
				if (retrunCode != 0)
				{
					CUATClientController.DisplayError(retrunCode);
				}
				else
				{
					this.ApplyPrinterImages();
				}
			}
			else if (retrunCode != -1)
			{
				CUATClientController.DisplayError(retrunCode);
			}
		}
		/// <summary>
		/// Ends every in-place label edit. The label is checked against a character list and a
		/// 255-character limit, then treated as an add when the node has no Tag and as a rename
		/// otherwise. Empty, whitespace-only or cancelled labels remove a new node or restore an
		/// existing one's name. Paths that reopen the edit return early, so LabelEdit and
		/// IsGroupEditing stay on.
		/// </summary>
		private void PrinterTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			int ErrorCode = 0;
			// IsGroupEditing is turned off only at the end of the method, not on the early-return
			// paths.
			this.IsGroupEditing = true;
			// e.Label is null when the edit is cancelled. An empty string and null are handled by
			// separate branches with the same steps.
			if (e.Label != string.Empty)
			{
				if (e.Label != null)
				{
					if (e.Label.Trim() != string.Empty)
					{
						// A single one of these characters rejects the whole name. For example,
						// "Floor-2" fails on '-', while "Floor 2" passes because the space is not
						// listed.
						string invalidChars = "!@#$%^&*()+=-[]\\';,./{}|\":<>?~`_";
						for (int i = 0; i < e.Label.Length; i++)
						{
							int temp = invalidChars.IndexOf(e.Label[i]);
							if (temp != -1)
							{
								MessageBox.Show(stringTableRes.GetString("PRINTER_GROUP_NAME_NO_SPECIAL_CHARACTERS"), "Usage Analysis Tool");
								e.Label.Remove(0, e.Label.Length);
								// Restarts the edit on an empty node and returns early. CancelEdit keeps
								// the tree from writing the rejected label and ending the reopened edit,
								// and the early return skips turning LabelEdit and IsGroupEditing off.
								e.CancelEdit = true;
								e.Node.Text = "";
								e.Node.BeginEdit();
								return;
							}
						}
						// 255 characters is the last accepted length; a 256-character name reopens
						// the edit.
						if (e.Label.Length > 255)
						{
							if (currentUserCulture.LCID == LOCALE_ID_HEBREW)
							{
                                MessageBox.Show(stringTableRes.GetString("LENGTH_OF_GROUP_EXCEEDS_LIMIT"), "Usage Analysis Tool", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
							}
							else
							{
                                MessageBox.Show(stringTableRes.GetString("LENGTH_OF_GROUP_EXCEEDS_LIMIT"), "Usage Analysis Tool");
							}
							e.Label.Remove(0, e.Label.Length);
							e.CancelEdit = true;
							e.Node.Text = "";
							e.Node.BeginEdit();
							return;
						}
						else
						{
							// The node text is reset before comparing. An empty result means a new
							// group should be added (its node has no group yet), and otherwise it
							// holds the stored name of the group being renamed, whether by Rename,
							// F2 or a second click. A typed name ends a retry after a failed add.
							if (e.Node.Tag == null)
							{
								e.Node.Text = "";
							}
							else
							{
								e.Node.Text = ((CPrinterGroup)e.Node.Tag).GroupName;
								this.originalGroupName = "";
							}
							// The duplicate flag is cleared before each add or rename attempt.
							// Only a failed AddPrinterGroup sets it again.
							CUATMainForm.isDuplicateGroupName = false;
							if (e.Node.Text.Trim() == string.Empty)
							{
								// A new group may not use either built-in group name. Here the
								// node is removed instead of reopened.
								if (e.Label.Trim() == stringTableRes.GetString("DEFAULT_PRINTER_GROUP_NAME") || e.Label.Trim() == stringTableRes.GetString("CUSTOM_PRINTER_GROUP_NAME"))
								{
									if (currentUserCulture.LCID == LOCALE_ID_HEBREW)
									{
                                        MessageBox.Show(stringTableRes.GetString("GROUP_EXISTS"), "Usage Analysis Tool", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1,
                                            MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
									}
									else
									{
                                        MessageBox.Show(stringTableRes.GetString("GROUP_EXISTS"), "Usage Analysis Tool");
									}
									e.Node.Remove();
								}
								else
								{
									// The trimmed label is sent to the controller. On failure the
									// error is shown unless the code is -1, and the edit reopens
									// empty. isDuplicateGroupName then makes a cancelled or empty
									// retry reopen the edit instead of removing the node.
									ErrorCode = this.Controller.AddPrinterGroup(e.Label.Trim());
									if (ErrorCode != 0)
									{
										if (ErrorCode != -1)
										{
											CUATClientController.DisplayError(ErrorCode);
										}
										e.Label.Remove(0, e.Label.Length);
										e.CancelEdit = true;
										e.Node.Text = "";
										e.Node.BeginEdit();
										CUATMainForm.isDuplicateGroupName = true;
										return;
									}
									else
									{
										// The new node gets a CPrinterGroup tag holding the
										// untrimmed label. CancelEdit stops the tree from writing
										// the label, since the refresh rebuilds the nodes from the
										// controller.
										CPrinterGroup Tempgroup = new CPrinterGroup();
										Tempgroup.GroupName = e.Label;
										Tempgroup.IsModelGroup = false;
										Tempgroup.GroupID = "P";
										e.Node.Tag = Tempgroup;
										e.CancelEdit = true;
										ErrorCode = this.Controller.OnRefreshPrinters(this.PrinterTreeView);
										if (ErrorCode != 0)
										{
											CUATClientController.DisplayError(ErrorCode);
										}
										else
										{
											this.ApplyPrinterImages();
											// The selection is cleared after a successful rebuild.
											this.PrinterTreeView.SelectedNode = null;
										}
									}
								}
							}
							else if (e.Node.Text != e.Label.Trim())
							{
								// Renaming to a built-in name is refused. The edit is cancelled
								// and the tree is rebuilt, so the stored name stays. When the
								// trimmed label equals the stored name, nothing is sent to the
								// controller.
								if (e.Label.Trim() == stringTableRes.GetString("DEFAULT_PRINTER_GROUP_NAME") || e.Label.Trim() == stringTableRes.GetString("CUSTOM_PRINTER_GROUP_NAME"))
								{
									if (currentUserCulture.LCID == LOCALE_ID_HEBREW)
									{
                                        MessageBox.Show(stringTableRes.GetString("GROUP_EXISTS"), "Usage Analysis Tool", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1,
                                            MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
									}
									else
									{
                                        MessageBox.Show(stringTableRes.GetString("GROUP_EXISTS"), "Usage Analysis Tool");
									}
									e.CancelEdit = true;
									ErrorCode = this.Controller.OnRefreshPrinters(this.PrinterTreeView);
									if (ErrorCode != 0)
									{
										CUATClientController.DisplayError(ErrorCode);
									}
									else
									{
										this.ApplyPrinterImages();
										this.PrinterTreeView.SelectedNode = null;
									}
								}
								else
								{
									// The rename passes the stored name and the trimmed new name.
									// On failure the error is shown unless -1, and the tree is
									// refreshed whether the rename succeeded or not.
									ErrorCode = this.Controller.RenamePrinterGroupName(e.Node.Text, e.Label.Trim());
									if (ErrorCode != 0)
									{
										if (ErrorCode != -1)
										{
											CUATClientController.DisplayError(ErrorCode);
										}
										e.Node.Text = e.Label.Trim();
									}
									e.CancelEdit = true;

                                    ErrorCode = this.Controller.OnRefreshPrinters(this.PrinterTreeView);
									if (ErrorCode != 0)
									{
										CUATClientController.DisplayError(ErrorCode);
									}
									else
									{
										this.ApplyPrinterImages();
										this.PrinterTreeView.SelectedNode = null;
									}
								}
							}
						}
					}
					else if (e.Node.Text == string.Empty)
					{
						// A whitespace-only label on a still-empty new node removes that node.
						e.Node.Remove();
					}
					else
					{
						e.CancelEdit = true;
                        // An existing group keeps its node; a name kept by Rename or F2 is put back.
                        if (!string.IsNullOrEmpty(this.originalGroupName))
                        {
                            e.Node.Text = this.originalGroupName;
                            this.originalGroupName = null;
                        }
					}
				}
				else
				{
					// A cancelled edit during a retry after a failed add reopens the empty edit
					// and sets isLabelEmpty. The early return keeps LabelEdit on.
					if (CUATMainForm.isDuplicateGroupName)
					{
						e.CancelEdit = true;
						e.Node.Text = "";
						e.Node.BeginEdit();
						CUATMainForm.isLabelEmpty = true;
						return;
					}
					// Otherwise a cancelled edit removes a new empty node, or cancels the edit and
					// restores the remembered name of an existing group.
					if (e.Node.Text == string.Empty)
					{
						e.Node.Remove();
					}
					else
					{
						e.CancelEdit = true;
	                    if (!string.IsNullOrEmpty(this.originalGroupName))
	                    {
	                        e.Node.Text = this.originalGroupName;
	                        this.originalGroupName = null;
	                    }    
					}
				}
			}
			else if (CUATMainForm.isDuplicateGroupName)
			{
				// An empty-string label follows the same steps as the null-label branch above.
				e.CancelEdit = true;
				e.Node.Text = "";
				e.Node.BeginEdit();
				CUATMainForm.isLabelEmpty = true;
				return;
			}
			else if (e.Node.Text == string.Empty)
			{
				e.Node.Remove();
			}
			else
			{
				e.CancelEdit = true;
	            if (!string.IsNullOrEmpty(this.originalGroupName))
	            {
	                e.Node.Text = this.originalGroupName;
	                this.originalGroupName = null;
	            }      
			}
			// Reached only when no edit was restarted. Turning LabelEdit off means no further
			// label edits until it is set true again, as Add Group and Rename Group do.
			this.PrinterTreeView.LabelEdit = false;
			this.IsGroupEditing = false;
		}
	}
}
