using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	public partial class CUATMainForm : System.Windows.Forms.Form
	{
		#region Shared Members

		/// <summary>
		/// A parameterless UI update, run on the UI thread through Control.Invoke.
		/// </summary>
		public delegate void GeneralDelegate();

		/// <summary>
		/// A parameterless progress bar update, run on the UI thread through Control.Invoke.
		/// </summary>
		public delegate void AGeneralDelegate();

		/// <summary>
		/// The client's string table (StringResource): every user-visible text is read from it by
		/// key.
		/// </summary>
		public static ResourceManager stringTableRes = StringResource.ResourceManager;

		/// <summary>
		/// Set when a typed group name was rejected, so that the next empty commit reopens the edit
		/// instead of removing the node.
		/// </summary>
		public static bool isDuplicateGroupName = false;

		/// <summary>
		/// Set when a rejected group name left an empty label in edit mode; the next mouse click on
		/// a tree clears both flags.
		/// </summary>
		public static bool isLabelEmpty = false;

		/// <summary>
		/// The report wizard view shown at present (set by each view's Load, cleared by the report
		/// controllers' CleanUp), so that the main window can close it when it closes.
		/// </summary>
		public static Form currReportWizardForm = null;

		/// <summary>
		/// Names of the printers of the running download whose clock differs from the server's;
		/// shown together when the download ends.
		/// </summary>
		public ArrayList DateDifferencePrinterList = new ArrayList();

		/// <summary>
		/// Most polls of one printer's download status (every 100 ms), so that a status that never
		/// leaves "in progress" does not hold the download thread for ever.
		/// </summary>
		private const int MAX_DOWNLOAD_STATUS_POLLS = 3000;

		/// <summary>
		/// Help file looked for in the program folder.
		/// </summary>
		private const string HELP_FILE_NAME = "UATClient.chm";

		#endregion

		#region Member Functions

		/// <summary>
		/// Polls the server for the download status of one printer until it leaves "in progress",
		/// showing the state in the status bar. downloadOk is false when the download failed (the
		/// caller lists the printer as failed); a date mismatch adds the printer to
		/// DateDifferencePrinterList. Runs on the DOWNLOAD worker thread.
		/// </summary>
		public void GetPrinterDataDownloadStatus(string macAddress, string printerName, out bool downloadOk)
		{
			int status = Convert.ToInt32(JOB_DATA_DOWNLOAD_STATUS.JobDataDownloadProgress);
			int result = 0;
			downloadOk = false;

			this.Invoke(new GeneralDelegate(ShowProgressBar));
			this.cancelClick.Enabled = true;
			ShowStatusText(stringTableRes.GetString("STATUS_DOWNLOADING") + " " + printerName);

			for (int poll = 0; poll < MAX_DOWNLOAD_STATUS_POLLS; poll++)
			{
				lock(this)
				{
					if (IsThreadRunning == false)
						break;
				}
				result = Controller.GetPrinterDataDownloadStatus(macAddress, out status);
				if (result != 0 || status != Convert.ToInt32(JOB_DATA_DOWNLOAD_STATUS.JobDataDownloadProgress))
					break;

				Thread.Sleep(100);
				this.Invoke(new GeneralDelegate(StepProgressBar));
			}
			this.cancelClick.Enabled = false;

			if (result != 0)
			{
				if (result != -1)
				{
					CUATClientController.DisplayError(result);
				}
				ShowStatusText(stringTableRes.GetString("STATUS_DOWNLOAD_FAILED") + " " + printerName);
				return;
			}

			switch ((JOB_DATA_DOWNLOAD_STATUS)status)
			{
				case JOB_DATA_DOWNLOAD_STATUS.JobDataDownloadComplete:
					ShowStatusText(stringTableRes.GetString("STATUS_DOWNLOAD_COMPLETE") + " " + printerName);
					downloadOk = true;
					break;
				case JOB_DATA_DOWNLOAD_STATUS.JobDataDownloadDateMismatch:
					DateDifferencePrinterList.Add(printerName + " - " + macAddress);
					ShowStatusText(stringTableRes.GetString("STATUS_DOWNLOAD_COMPLETE") + " " + printerName);
					downloadOk = true;
					break;
				case JOB_DATA_DOWNLOAD_STATUS.JobDataDownloadNoRecordsToUpdate:
					ShowStatusText(stringTableRes.GetString("STATUS_DOWNLOAD_NO_RECORDS") + " " + printerName);
					downloadOk = true;
					break;
				case JOB_DATA_DOWNLOAD_STATUS.JobDataDownloadDisabled:
					ShowStatusText(stringTableRes.GetString("STATUS_DOWNLOAD_DISABLED") + " " + printerName);
					downloadOk = true;
					break;
				case JOB_DATA_DOWNLOAD_STATUS.jobDataDownloadCancelled:
					ShowStatusText(stringTableRes.GetString("DATA_DOWNLOAD_CANCELLED"));
					downloadOk = true;
					break;
				default:
					// Failure, or still in progress when the polling ended.
					ShowStatusText(stringTableRes.GetString("STATUS_DOWNLOAD_FAILED") + " " + printerName);
					break;
			}
		}

		/// <summary>
		/// Shows the poll progress bar empty. Runs on the UI thread: the DISCOVERY and DOWNLOAD worker
		/// threads call it through the form's Invoke.
		/// </summary>
		private void ShowProgressBar()
		{
			this.progressBarPollStatus.Value = 0;
			this.progressBarPollStatus.Visible = true;
			this.progressBarVisible = true;
			this.progressBarPollStatus.Enabled = true;
		}

		/// <summary>
		/// Steps the poll progress bar, back to 0 once it is full (Maximum 20). Runs on the UI thread:
		/// the worker threads call it through the form's Invoke.
		/// </summary>
		private void StepProgressBar()
		{
			if (this.progressBarPollStatus.Value != 20)
				this.progressBarPollStatus.PerformStep();
			else
				this.progressBarPollStatus.Value = 0;
		}

		/// <summary>
		/// Shows text in the status bar on the UI thread (through the form's Invoke), so that the
		/// worker threads can call it.
		/// </summary>
		private void ShowStatusText(string text)
		{
			this.Invoke(new GeneralDelegate(delegate { statusBarPanelStatusText.Text = text; }));
		}

		/// <summary>
		/// Shows the selected node and the query period of the tree's layout in the summary status
		/// bar.
		/// </summary>
		private void UpdateQueryStatusBar(TreeView treeView, bool isPrinterTree)
		{
			CUILayout uiLayout = isPrinterTree ? CUATClientController.PRINTER_UI_LAYOUT : CUATClientController.USER_UI_LAYOUT;

			if (treeView.SelectedNode != null)
				statusBarPanelSummerySelected.Text = treeView.SelectedNode.Text;
			else
				statusBarPanelSummerySelected.Text = "";

			if (uiLayout != null)
			{
				CultureInfo cInfo = new CultureInfo(CultureInfo.CurrentCulture.Name, false);
				statusBarPanelSummeryQuery.Text = string.Format(stringTableRes.GetString("QUERY_PERIOD"),
					uiLayout.m_startDate.m_dateTime.Date.ToString("d", cInfo),
					uiLayout.m_endDate.m_dateTime.Date.ToString("d", cInfo));
			}
		}

		/// <summary>
		/// Rebuilds the given printer and user trees after a successful import (statusCode 0). The
		/// trees belong to the visible main window, whose printer icons are then reapplied.
		/// </summary>
		public void RefreshTreeview(int statusCode, TreeView printerTree, TreeView userTree)
		{
			if (statusCode != 0)
				return;

			int result = Controller.OnRefreshPrinters(printerTree);
			if (result == 0)
			{
				CUATMainForm mainForm = printerTree.FindForm() as CUATMainForm;
				if (mainForm != null)
				{
					mainForm.ApplyPrinterImages();
				}
			}
			else if (result != -1)
			{
				CUATClientController.DisplayError(result);
			}
			Controller.OnRefreshUsers(userTree);
		}

		/// <summary>
		/// Five seconds after a discovery or download ended: stops the timer and clears the status
		/// text.
		/// </summary>
		private void TimerEventProcessor(object sender, EventArgs e)
		{
			if (statusTimer != null)
			{
				statusTimer.Stop();
			}
			UpdateStatusBar();
		}

		/// <summary>
		/// Opens the help file from the program folder, or says it is not there.
		/// </summary>
		private void ShowHelpContents()
		{
			string helpFile = Path.Combine(Application.StartupPath, HELP_FILE_NAME);
			if (File.Exists(helpFile))
			{
				Help.ShowHelp(this, helpFile);
			}
			else if (currentUserCulture.LCID == LOCALE_ID_HEBREW)
			{
				MessageBox.Show(this, stringTableRes.GetString("HELP_FILE_NOT_FOUND"), "Usage Analysis Tool", MessageBoxButtons.OK,
					MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
			}
			else
			{
				MessageBox.Show(this, stringTableRes.GetString("HELP_FILE_NOT_FOUND"), "Usage Analysis Tool");
			}
		}

		/// <summary>
		/// Adds the printers under a printer tree node (the node itself, its group's or its root's
		/// printers) to a collection.
		/// </summary>
		private void CollectPrinters(TreeNode treeNode, CPrinterCollection printers)
		{
			if (treeNode.Tag != null && treeNode.Tag.ToString() == PRINTER_OBJECT)
			{
				printers.Add((CPrinter)treeNode.Tag);
				return;
			}
			foreach (TreeNode childNode in treeNode.Nodes)
			{
				CollectPrinters(childNode, printers);
			}
		}

		#endregion

		#region Event Handlers

		private void menuItem_File_ImportJAR_Click(object sender, System.EventArgs e)
		{
			// The dialog refreshes both trees itself after a successful import (RefreshTreeview).
			Controller.OnImportJAR(PrinterTreeView, UserTreeView);
		}

		/// <summary>
		/// Deletes, after a confirmation, the usage records of the printers under the selected
		/// printer node for the query period of the current printer view (all records when the
		/// view shows all), then reloads the grid.
		/// </summary>
		private void menuItem_Delete_Usage_Data_Click(object sender, System.EventArgs e)
		{
			TreeNode selectedNode = PrinterTreeView.SelectedNode;
			CUILayout uiLayout = CUATClientController.PRINTER_UI_LAYOUT;
			if (selectedNode == null || uiLayout == null)
				return;

			CPrinterCollection printers = new CPrinterCollection();
			CollectPrinters(selectedNode, printers);
			if (printers.Count == 0)
				return;

			DialogResult answer;
			// The prompt names the printers (the node) and the period whose records are deleted.
			string prompt = stringTableRes.GetString("JAR_DELETE_SELECTION") + "\n\n" + selectedNode.Text;
			if (uiLayout.m_isViewAllRecords != (byte)1)
			{
				CultureInfo cInfo = new CultureInfo(CultureInfo.CurrentCulture.Name, false);
				prompt = prompt + "\n" + string.Format(stringTableRes.GetString("QUERY_PERIOD"),
					uiLayout.m_startDate.m_dateTime.Date.ToString("d", cInfo),
					uiLayout.m_endDate.m_dateTime.Date.ToString("d", cInfo));
			}
			if (currentUserCulture.LCID == LOCALE_ID_HEBREW)
			{
				answer = MessageBox.Show(this, prompt, stringTableRes.GetString("CONFIRM_DELETE_TITLE"), MessageBoxButtons.OKCancel,
					MessageBoxIcon.None, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
			}
			else
			{
				answer = MessageBox.Show(this, prompt, stringTableRes.GetString("CONFIRM_DELETE_TITLE"), MessageBoxButtons.OKCancel,
					MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
			}
			if (answer != DialogResult.OK)
				return;

			Cursor = Cursors.WaitCursor;
			statusBarPanelStatusText.Text = stringTableRes.GetString("DELETING_JAR");
			int result = Controller.DeleteUsageData(printers, uiLayout.m_startDate.m_dateTime, uiLayout.m_endDate.m_dateTime,
				uiLayout.m_isViewAllRecords == (byte)1);
			statusBarPanelStatusText.Text = "";
			if (result == 0)
			{
				Controller.FillDataGridByPrinter(UsageDataGrid, listViewUsageDataSummery,
					PrinterusageRecordTable, PrinterusageRecordView, selectedNode);
				Controller.OnRefreshUsers(UserTreeView);
			}
			else if (result != -1)
			{
				CUATClientController.DisplayError(result);
			}
			Cursor = Cursors.Default;
		}

		private void menuItem_Groups_Printer_Add_Printer_By_IP_Address_Click(object sender, System.EventArgs e)
		{
			int retrunCode = Controller.OnAddPrintersByIP(PrinterTreeView);
			if (retrunCode == 0)
			{
				retrunCode = Controller.OnRefreshPrinters(PrinterTreeView);
				if (retrunCode != 0)
				{
					CUATClientController.DisplayError(retrunCode);
				}
				else
				{
					ApplyPrinterImages();
				}
			}
			else if (retrunCode != -1)
			{
				CUATClientController.DisplayError(retrunCode);
			}
		}

		private void menuItem_Help_Contents_Click(object sender, System.EventArgs e)
		{
			ShowHelpContents();
		}

		/// <summary>
		/// The roots without commands use this menu; it has no items, so nothing is shown.
		/// </summary>
		private void contextNullMenu_Popup(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Asks the server to cancel the running download.
		/// </summary>
		private void cancelClick_Click(object sender, System.EventArgs e)
		{
			cancelClick.Enabled = false;
			int result = Controller.IsCancelClicked(true);
			if (result != 0 && result != -1)
			{
				CUATClientController.DisplayError(result);
			}
		}

		/// <summary>
		/// The grid is read-only: moving the current cell selects its whole row.
		/// </summary>
		private void UsageDataGrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			if (UsageDataGrid.DataSource != null)
			{
				CurrencyManager rows = (CurrencyManager)BindingContext[UsageDataGrid.DataSource, UsageDataGrid.DataMember];
				int rowNumber = UsageDataGrid.CurrentCell.RowNumber;
				if (rowNumber >= 0 && rowNumber < rows.Count)
				{
					UsageDataGrid.Select(rowNumber);
				}
			}
		}

		/// <summary>
		/// A click on a cell makes it current and selects its row.
		/// </summary>
		private void UsageDataGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DataGrid.HitTestInfo hitInfo = UsageDataGrid.HitTest(e.X, e.Y);
			if (hitInfo.Type == DataGrid.HitTestType.Cell)
			{
				UsageDataGrid.CurrentCell = new DataGridCell(hitInfo.Row, hitInfo.Column);
				UsageDataGrid.Select(hitInfo.Row);
			}
		}

		private void UsageDataGrid_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			ShowHelpContents();
			hlpevent.Handled = true;
		}

		/// <summary>
		/// Shows the usage data, query period and title of the tab's tree: the selected node is
		/// queried again, or the grid is emptied when nothing is selected there.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			if (tabControl.SelectedIndex == 0)
			{
				if (PrinterTreeView.SelectedNode != null)
				{
					Controller.FillDataGridByPrinter(UsageDataGrid, listViewUsageDataSummery,
						PrinterusageRecordTable, PrinterusageRecordView, PrinterTreeView.SelectedNode);
				}
				else
				{
					UsageDataGrid.DataSource = null;
					UsageDataGrid.Tag = null;
				}
				UpdateQueryStatusBar(PrinterTreeView, true);
				setMainWindowTitle(CUATClientController.PRINTER_VIEW_NAME);
			}
			else
			{
				if (UserTreeView.SelectedNode != null)
				{
					Controller.FillDataGridByUser(UsageDataGrid, listViewUsageDataSummery,
						UserusageRecordTable, UserusageRecordView, UserTreeView.SelectedNode);
				}
				else
				{
					UsageDataGrid.DataSource = null;
					UsageDataGrid.Tag = null;
				}
				UpdateQueryStatusBar(UserTreeView, false);
				setMainWindowTitle(CUATClientController.USER_VIEW_NAME);
			}
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// The toolbar buttons run the menu commands of the same names. Download needs a printer
		/// node selected on the printer tab.
		/// </summary>
		private void toolBarMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == toolBarButtonImport)
			{
				menuItem_File_Import_Click(sender, e);
			}
			else if (e.Button == toolBarButtonExportView)
			{
				menuItem_Current_View_Data_Click(sender, e);
			}
			else if (e.Button == toolBarButtonExportEntire)
			{
				menuItem_File_Entire_Usate_Data_Click(sender, e);
			}
			else if (e.Button == toolBarButtonRefresh)
			{
				menuItem_Groups_Refresh_Click(sender, e);
			}
			else if (e.Button == toolBarButtonDiscoverNow)
			{
				menuItem_Data_Discover_Now_Click(sender, e);
			}
			else if (e.Button == toolBarButtonDownloadNow)
			{
				if (tabControl.SelectedIndex == 0 && PrinterTreeView.SelectedNode != null)
				{
					menuItem_Data_Download_Now_Click(sender, e);
				}
			}
			else if (e.Button == toolBarButtonHelp)
			{
				menuItem_Help_Contents_Click(sender, e);
			}
		}

		/// <summary>
		/// The owner-drawn progress panel of the main status bar hosts the poll progress bar: it
		/// is placed over the panel's bounds.
		/// </summary>
		private void MainstatusBar_DrawItem(object sender, System.Windows.Forms.StatusBarDrawItemEventArgs sbdevent)
		{
			if (sbdevent.Panel == statusBarPanelProgress)
			{
				Point location = this.PointToClient(MainstatusBar.PointToScreen(sbdevent.Bounds.Location));
				progressBarPollStatus.Bounds = new Rectangle(location, sbdevent.Bounds.Size);
				progressBarPollStatus.BringToFront();
			}
		}

		private void CUATMainForm_Activated(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// On closing, the discovery and download polls are told to stop, the status timer stops
		/// and an open report wizard view is closed.
		/// </summary>
		private void CUATMainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			lock(this)
			{
				IsThreadRunning = false;
			}
			if (statusTimer != null)
			{
				statusTimer.Stop();
			}
			if (currReportWizardForm != null && !currReportWizardForm.IsDisposed)
			{
				currReportWizardForm.Close();
			}
			currReportWizardForm = null;
		}

		/// <summary>
		/// F1 anywhere in the window opens the help (the grid handles it through HelpRequested).
		/// </summary>
		private void CUATMainForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1 && !UsageDataGrid.ContainsFocus)
			{
				ShowHelpContents();
			}
		}

		#endregion
	}
}
