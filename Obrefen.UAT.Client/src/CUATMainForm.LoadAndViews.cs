/*
 * Starts the usage analysis client and drives its main window. Main installs a handler that
 * reports any unhandled UI-thread exception as error 78, then runs the form. The form's Load
 * handler shows a splash on a second thread while it fetches the currency, loads the saved printer
 * and user layouts, builds the usage tables and fills both trees. The current layouts and view
 * names live in static fields of CUATClientController, which startup, the View menu handlers and
 * view deletion all read and write. Tab index 0 is the printer tab and any other index the user
 * tab. Controller calls return 0 on success, and -1 gets its own handling at each call site.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using System.Resources;

using System.Collections.Generic;


using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.RemotingServer;

namespace Obrefen.UAT.Client
{
	public partial class CUATMainForm : System.Windows.Forms.Form
	{		
		/// <summary>
		/// STAThread is required because WinForms windows and dialogs need a single-threaded
		/// apartment. Visual styles are enabled before any window exists. The ThreadException
		/// handler is attached before Application.Run, so exceptions thrown in UI event handlers
		/// reach it instead of the default exception dialog.
		/// </summary>
		[STAThread]
			private static void Main() 
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.DoEvents();
			System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			Application.Run(new CUATMainForm());
		}

		/// <summary>
		/// Every unhandled UI-thread exception produces the same fixed error code, and the
		/// exception details are not shown. Because the event is handled, the message loop keeps
		/// running after the message.
		/// </summary>
		public static void Application_ThreadException(object source, ThreadExceptionEventArgs e)
		{		
			CUATClientController.DisplayError(78);
		}
      
		private void CUATMainForm_Load(object sender, System.EventArgs e)
		{			
			string [] viewNames = null;
			int result = 0;

			// The form stays hidden through all loading and is shown only near the end of this
			// handler, after the splash has gone.
			Visible = false;			
 			// A -1 result ends startup here, before the splash thread exists, so this exit has no
 			// splash to hide. Any other result lets startup continue.
 			result = Controller.GetLayoutNames(out viewNames);           
            if (result == -1)
            {                
                Dispose(true);
                Close();
                return;
            }
            Visible = false;
            System.Threading.Thread splashThread;
            // The splash runs its own modal loop on a separate thread so it stays painted while
            // this thread loads. Every exit below must set HideSplash and then Join this thread,
            // or the splash outlives the form. It is made before its thread starts, so every exit finds it.
            Splash = new SplashScreen();
            System.Threading.ThreadStart objTS = new System.Threading.ThreadStart(this.SplashWindow);
            splashThread = new System.Threading.Thread(objTS);
            splashThread.Start();

			Controller.SetFormsToXPStyle(Controls);
			// The progress bar is hidden at design time: its window is made here, on the UI thread, so
			// that it does not belong to the first worker thread that shows it (later Invoke calls on it
			// would never return once that thread ended).
			IntPtr progressBarHandle = this.progressBarPollStatus.Handle;

			// The out arguments write straight into the controller's static fields. Any non-zero
			// result replaces them with "$" and "USD", so setCurrencySymbol always has a symbol to
			// format.
			result = Controller.GetCurrencySymbol(out CUATClientController.currencySymbol, out CUATClientController.countryCode);
			if (result != 0)
			{
				CUATClientController.currencySymbol = "$";
				CUATClientController.countryCode = "USD";
			}
			this.setCurrencySymbol();

			// Layouts must be loaded before setupUsageDataGrid, which builds its grid columns from
			// PRINTER_UI_LAYOUT, and before the window title is set from the view name.
			result = loadDefaultUILayouts();
			if (result != 0)
			{
				// The splash is closed and its thread joined before the error box appears, so the
				// message is not shown alongside the splash.
				Splash.HideSplash = true;
				splashThread.Join();
				CUATClientController.DisplayError(result);
                // Join on a thread that has already ended returns at once, so repeating the hide
                // and join here does not block.
                Splash.HideSplash = true;                
                splashThread.Join();
                Dispose(true);
                Close();
				return;
			}

			Controller.OnRefreshUsers(UserTreeView);

			// Tooltip delays are in milliseconds: the tip appears after 1 s, stays 5 s, and
			// reappears after 0.5 s when the pointer moves to another control. ShowAlways keeps
			// tips working while the form is inactive.
			PrintertoolTip.AutoPopDelay = 5000;
			PrintertoolTip.InitialDelay = 1000;
			PrintertoolTip.ReshowDelay = 500;
			PrintertoolTip.ShowAlways = true;

			// Each table gets its columns exactly once, here. A second call on the same table
			// would add duplicate column names and throw.
			setupUsageDataGrid(UserusageRecordTable, UserusageRecordView);
			setupUsageDataGrid(PrinterusageRecordTable, PrinterusageRecordView);

			PrinterTreeView.MouseDown += new MouseEventHandler(this.treeView_Printers_MouseClick);
			UserTreeView.MouseDown += new MouseEventHandler(this.treeView_Users_MouseClick);
			// Every tree context menu shares the same Collapse handler.
			foreach(ContextMenu treeMenu in new ContextMenu[] { contextNullMenu, contextManualGroupMenu, contextDefaultMenu, contextCustomGroupMenu,
				contextPrinterGroupMenu, contextPrinterMenu, contextCustomUserMenu, contextDefaultUserMenu, contextUserGroupMenu, contextUserMenu })
				treeMenu.Collapse += new EventHandler(this.treeContextMenu_Collapse);
			setMainWindowTitle(CUATClientController.PRINTER_VIEW_NAME);
			// The refresh result is kept for two later checks: 0 applies the printer images now,
			// and -1 starts discovery once the form is visible.
			result = Controller.OnRefreshPrinters(PrinterTreeView);
			if ( result == 0)
			{
				ApplyPrinterImages();
			}

			// Hiding and joining the splash before showing the form keeps the splash from
			// overlapping the main window.
			Splash.HideSplash = true;
			splashThread.Join();		
			
			toolBarMain.Invalidate();
			this.Visible = true;
			this.WindowState = FormWindowState.Maximized;	

			// Discovery starts only after the form is visible and maximized, because its handler
			// disables this form's commands and starts a status thread for it. The handler is
			// called with null sender and event arguments.
			if (result == -1)	
			{
				this.menuItem_Data_Discover_Now_Click(null, null);					
			}
				
			//Load and assign strings to data usage summery view column headers                        	
			listViewUsageDataSummery.Items[0].SubItems[0].Text = stringTableRes.GetString("TOTAL_JOBS");
			// Sub-items 0 and 2 of the first three summary rows receive localized labels. The list
			// view must already hold at least three rows with three sub-items each, or these
			// assignments throw. The column 3 header is set separately by setCurrencySymbol.
			listViewUsageDataSummery.Items[0].SubItems[2].Text = stringTableRes.GetString("TOTAL_COST");
			listViewUsageDataSummery.Items[1].SubItems[0].Text = stringTableRes.GetString("TOTAL_SHEETS");
			listViewUsageDataSummery.Items[1].SubItems[2].Text = stringTableRes.GetString("AVERAGE_COST_PER_SHEET_PAPER");
			listViewUsageDataSummery.Items[2].SubItems[0].Text = stringTableRes.GetString("AVERAGE_SHEETS");
			listViewUsageDataSummery.Items[2].SubItems[2].Text = stringTableRes.GetString("AVERAGE_COST_PER_SHEET_TRANSPARENCY");

		}		

		/// <summary>
		/// Runs on the splash thread. ShowDialog runs its own message loop and blocks this thread
		/// until the splash closes, which is what the Join calls in the Load handler wait for.
		/// </summary>
		private void SplashWindow()
        {            
            Splash.ShowDialog();            
        }

		private void setCurrencySymbol()
		{
			// Each resource string is a composite format whose {0} placeholder receives the
			// current symbol, for example the fallback "$" when the currency lookup failed.
			statusBarPanelSummeryCurrency.Text = string.Format(stringTableRes.GetString("CURRENCY_SYMBOL"), CUATClientController.currencySymbol);
			listViewUsageDataSummery.Columns[3].Text = string.Format(stringTableRes.GetString("VALUE_IN_CURRENCY"), CUATClientController.currencySymbol);
		}

		/// <summary>
		/// Loads the saved printer and user layouts. If a saved layout fails to load, the built-in
		/// default (by its internal name) is loaded instead and stored as the current view name. Returns 0 on success, or
		/// the error code of the first default layout that also failed.
		/// </summary>
		private int loadDefaultUILayouts()
		{
			// load Default Views

			string viewName = null;
			int result = 0;

			// getViewName returns the saved view name for the printer tab. If that layout fails,
			// the default is loaded and its name is saved back, so the next start loads it
			// directly.
			viewName = Controller.getViewName("PrinterView");
			result = Controller.GetLayout(viewName, out CUATClientController.PRINTER_UI_LAYOUT);
			if (result != 0)
			{
				// Get Default
				result = Controller.GetLayout("Printer Default Views", out CUATClientController.PRINTER_UI_LAYOUT);
				// If the printer default also fails, the method returns before the user layout is
				// tried, so USER_UI_LAYOUT and USER_VIEW_NAME keep their previous values.
				if (result != 0)
				{
					return result;
				}
				CUATClientController.PRINTER_VIEW_NAME = "Printer Default Views";
				Controller.setViewName("PrinterView", CUATClientController.PRINTER_VIEW_NAME);
			}
			else
			{
				CUATClientController.PRINTER_VIEW_NAME = viewName;
			}

			// Date range
			CultureInfo cInfo = new CultureInfo(CultureInfo.CurrentCulture.Name, false);
			// The query period shown in the status bar comes from the printer layout only. Only
			// the date part is shown, in the culture's short date pattern "d". Creating the
			// CultureInfo with useUserOverride false ignores the user's custom regional settings.
			statusBarPanelSummeryQuery.Text = string.Format(stringTableRes.GetString("QUERY_PERIOD"), 
				CUATClientController.PRINTER_UI_LAYOUT.m_startDate.m_dateTime.Date.ToString("d", cInfo),
				CUATClientController.PRINTER_UI_LAYOUT.m_endDate.m_dateTime.Date.ToString("d", cInfo));            

			// The user layout follows the same steps: the saved name first, then "User Default
			// Views", whose name is saved back on success.
			viewName = Controller.getViewName("UserView");
			result = Controller.GetLayout(viewName, out CUATClientController.USER_UI_LAYOUT);
			if (result != 0)
			{
				// Get Default
				result = Controller.GetLayout("User Default Views", out CUATClientController.USER_UI_LAYOUT);
				if (result != 0)
				{
					return result;
				}
				CUATClientController.USER_VIEW_NAME = "User Default Views";
				Controller.setViewName("UserView", CUATClientController.USER_VIEW_NAME);
			}
			else
			{
				CUATClientController.USER_VIEW_NAME = viewName;
			}

			return 0;
		}	

		private void setMainWindowTitle(string strTitle)
		{			
			try
			{
				// The two internal default names are shown through localized labels, and every
				// other name is shown as it is. Any exception from the resource lookup or
				// formatting leaves the bare product title without brackets.
				if (strTitle == "Printer Default Views")
					this.Text = string.Format("Usage Analysis Tool - [{0}]", stringTableRes.GetString("PRINTERS_DEFAULT_VIEW"));
				else if (strTitle == "User Default Views")
					this.Text = string.Format("Usage Analysis Tool - [{0}]", stringTableRes.GetString("USERS_DEFAULT_VIEW"));
				else
					this.Text = string.Format("Usage Analysis Tool - [{0}]", strTitle);
			}
			catch
			{
				this.Text = "Usage Analysis Tool";
			}		
		}

		public void setupUsageDataGrid(System.Data.DataTable usageRecordTable, System.Data.DataView usageRecordView)
		{
			/*********************************************************************/
			/* Create a table for usage records the size of CUsageRecord class   */
			/* define the columns in the table based on the column fields in     */
			/* CUsage Record and Their Data Type                                 */
			/*********************************************************************/

			System.Type type1 = typeof(CUsageRecord);			
			// Each public instance property of CUsageRecord becomes a column with the same name.
			// Types are assigned by name below.
			System.Reflection.PropertyInfo[] columnMember=type1.GetProperties(System.Reflection.BindingFlags.Instance| System.Reflection.BindingFlags.Public);
			usageRecordTable.TableName="UsageRecords";

			foreach(System.Reflection.PropertyInfo pi in columnMember)
			{                                
				DataColumn dcCol = new DataColumn(pi.Name);                 
                usageRecordTable.Columns.Add(dcCol);
			}

			// Add the printer name column to the table
			DataColumn dcColPrinterName = new DataColumn("PRINTER_NAME");
			usageRecordTable.Columns.Add(dcColPrinterName);
                        
			// Every name set below must be a CUsageRecord property or PRINTER_NAME. The
			// DataColumnCollection indexer returns null for an unknown name, and setting DataType
			// on null throws. DataType can only change while the table holds no data, so this must
			// run before any rows are added. Columns not listed keep the DataColumn default type,
			// string.
			usageRecordTable.Columns["MAC_ADDRESS"]         .DataType = Type.GetType("System.String");
			usageRecordTable.Columns["PRINTER_NAME"]        .DataType = Type.GetType("System.String");
			usageRecordTable.Columns["PRINTER_MODEL"]       .DataType = Type.GetType("System.String");
			usageRecordTable.Columns["USER_NAME"]           .DataType = Type.GetType("System.String");
			usageRecordTable.Columns["JAT_HOST_NAME"]       .DataType = Type.GetType("System.String");
			usageRecordTable.Columns["JAT_JOB_NAME"]        .DataType = Type.GetType("System.String");
			usageRecordTable.Columns["JAT_PROTOCOL"]        .DataType = Type.GetType("System.String");
			// Sheet and side counts are unsigned integers, staples are signed, and supply usage
			// and costs are doubles. Sorting in the view follows these types rather than text
			// order.
			usageRecordTable.Columns["JAT_SHEETS_PRINTED"]  .DataType = Type.GetType("System.UInt32");
			usageRecordTable.Columns["JAT_SIDES_PRINTED"]   .DataType = Type.GetType("System.UInt32");
			usageRecordTable.Columns["JAT_STAPLES_USED"]    .DataType = Type.GetType("System.Int32");                        
			usageRecordTable.Columns["JAT_START_TIME"]      .DataType = Type.GetType("System.DateTime");
			usageRecordTable.Columns["JAT_END_TIME"]        .DataType = Type.GetType("System.DateTime");
			usageRecordTable.Columns["JAT_FILE_NAME"]       .DataType = Type.GetType("System.String");
			usageRecordTable.Columns["CT_CONSU_NAME"]       .DataType = Type.GetType("System.String");            
			usageRecordTable.Columns["JAT_MEDIA_SIZE"]      .DataType = Type.GetType("System.String");
			usageRecordTable.Columns["JAT_CUSTOM_TYPE"]     .DataType = Type.GetType("System.String");
			usageRecordTable.Columns["JAT_MEDIA_TYPE"]      .DataType = Type.GetType("System.String");
            usageRecordTable.Columns["JAT_STD_CYAN_USED"]   .DataType = Type.GetType("System.Double");
            usageRecordTable.Columns["JAT_HI_CAP_CYAN_USED"].DataType = Type.GetType("System.Double");
            usageRecordTable.Columns["JAT_STD_YELLOW_USED"] .DataType = Type.GetType("System.Double");
            usageRecordTable.Columns["JAT_HI_CAP_YELLOW_USED"].DataType = Type.GetType("System.Double");
            usageRecordTable.Columns["JAT_STD_MAGENTA_USED"].DataType = Type.GetType("System.Double");
            usageRecordTable.Columns["JAT_HI_CAP_MAGENTA_USED"].DataType = Type.GetType("System.Double");
			usageRecordTable.Columns["JAT_STD_BLACK_USED"]  .DataType = Type.GetType("System.Double");
            usageRecordTable.Columns["JAT_HI_CAP_BLACK_USED"].DataType = Type.GetType("System.Double");
            usageRecordTable.Columns["JAT_STD_MAINT_KIT_USED"].DataType = Type.GetType("System.Double");
            usageRecordTable.Columns["JAT_HI_CAP_MAINT_KIT_USED"].DataType = Type.GetType("System.Double");
			usageRecordTable.Columns["JAT_MEDIA_COST"]      .DataType = Type.GetType("System.Double");
			usageRecordTable.Columns["JAT_TOTAL_JOB_COST"]  .DataType = Type.GetType("System.Double");

			/************************************************************************/
			/* Create Table Styles for each of the columns specified for display    */
			/* in the user interface layout in the DataGrid Display                 */
			/************************************************************************/

			CUILayout uiLayout = CUATClientController.PRINTER_UI_LAYOUT;

			// Both calls build their column styles from PRINTER_UI_LAYOUT, including the call for
			// the user table. Each header is a resource string keyed by the column name, and every
			// column is 100 pixels wide.
			DataGridTableStyle dgTableStyle = new DataGridTableStyle();
			dgTableStyle.MappingName = "usageRecords";
						
			int i;
			for(i = 0; i<(uiLayout.m_columns.Length); i++)
			{
				DataGridColumnStyle dgColStyle = new DataGridTextBoxColumn();                      
				dgColStyle.MappingName = uiLayout.m_columns[i].m_name;                        
                dgColStyle.HeaderText = stringTableRes.GetString(uiLayout.m_columns[i].m_name); 
				dgColStyle.Width = 100;                      
				dgTableStyle.GridColumnStyles.Add(dgColStyle); 
			}
			// The shared grid's styles are cleared before this style is added, so only the most
			// recent call's style remains. In the Load handler that is the printer table's style.
			UsageDataGrid.TableStyles.Clear();
			UsageDataGrid.TableStyles.Add(dgTableStyle);
			// Only the view is bound to the table here; the grid is bound elsewhere.
			usageRecordView.Table = usageRecordTable;	      			      				
		}
        
		// Handles The Different View Commands in The View Menu

		private void view_Click(object sender, System.EventArgs e)
		{		
			int result = 0;		
			MenuItem menuItem = (MenuItem) sender;			
			string newViewName = menuItem.Text.ToString();			
			// Menu texts have the form "N.Name", as built by LoadViewMenuItmes. Removing
			// everything up to and including the first dot leaves the name: "2.Sales" has its dot
			// at index 1 and becomes "Sales". Later dots in a name are kept. Text with no dot
			// gives index -1, and Remove(0, 0) leaves it unchanged.
			int index = menuItem.Text.IndexOf(".");
            newViewName = menuItem.Text.Remove(0, index + 1);

			// Localized default labels are mapped back to the internal names that GetLayout and
			// setViewName expect.
			if (newViewName == stringTableRes.GetString("PRINTERS_DEFAULT_VIEW"))
			{
				newViewName = "Printer Default Views";
			}

			else if (newViewName == stringTableRes.GetString("USERS_DEFAULT_VIEW"))
			{
				newViewName = "User Default Views";
			}

			CUILayout backupUILayout = new CUILayout();

			if (tabControl.SelectedIndex == 0)
			{
				// The current layout is kept first because GetLayout writes its out argument
				// straight into the static field. A normal return always assigns an out argument,
				// so on failure the field holds whatever GetLayout left there until the backup is
				// put back.
				backupUILayout = CUATClientController.PRINTER_UI_LAYOUT;
				result = Controller.GetLayout(newViewName, out CUATClientController.PRINTER_UI_LAYOUT);

				if (result == 0)
				{
                    // If the view selected is available then query the database for data for the new view
					Controller.setViewName("PrinterView", newViewName);
					CUATClientController.PRINTER_VIEW_NAME = newViewName;
					// With a node selected, the grid is refilled with that node's data under the
					// new layout. Without one, only the column style changes.
					if (PrinterTreeView.SelectedNode != null)
					{
						Cursor = Cursors.WaitCursor;
						Controller.FillDataGridByPrinter(UsageDataGrid, listViewUsageDataSummery, 
							PrinterusageRecordTable, PrinterusageRecordView, 
							PrinterTreeView.SelectedNode);
						Cursor = Cursors.Default;
					}
					else
					{
						Controller.SetUsageDataTableStyle(UsageDataGrid, newViewName);
					}
					UpdateQueryStatusBar(PrinterTreeView, true);
				}
				else
				{
					CUATClientController.PRINTER_UI_LAYOUT = backupUILayout;		// restore layout

					// dont show any error if user pressed cancel button
					if(result != -1)
					{
						CUATClientController.DisplayError(result);
					}
				}
			}
			else // For User TabIndex
			{
				backupUILayout = CUATClientController.USER_UI_LAYOUT;
				result = Controller.GetLayout(newViewName, out CUATClientController.USER_UI_LAYOUT);
				if (result == 0)
				{
					Controller.setViewName("UserView", newViewName);
					CUATClientController.USER_VIEW_NAME = newViewName;
					if (UserTreeView.SelectedNode != null)
					{
						Cursor = Cursors.WaitCursor;
						Controller.FillDataGridByUser(UsageDataGrid, listViewUsageDataSummery, 
							UserusageRecordTable, UserusageRecordView, UserTreeView.SelectedNode);
						Cursor = Cursors.Default;
					}
					else
					{
						Controller.SetUsageDataTableStyle(UsageDataGrid, newViewName);
					}
					UpdateQueryStatusBar(UserTreeView, false);
				}
				else
				{
					CUATClientController.USER_UI_LAYOUT = backupUILayout;             // restore layout
                    
					// dont show any error if user pressed cancel button
					if(result != -1)
					{
						CUATClientController.DisplayError(result);
					}
					
				}
			}

			// The title changes only when the new layout loaded, so after a failed choice the old
			// title still matches the restored layout.
			if (result == 0) setMainWindowTitle(newViewName);
		}

		public void LoadViewMenuItmes()
		{
			// remove old menu items
			for(int i = (menuItem_View.MenuItems.Count - 1); i > 0 ; i--)
			{
				// Items are removed from the end backwards until a "-" separator is reached, so
				// the fixed items above it stay. The loop never removes index 0, even when there
				// is no separator.
				if (menuItem_View.MenuItems[i].Text == "-") break;
				menuItem_View.MenuItems.RemoveAt(i);
			}

			string[] viewNames;
			// The menu is rebuilt on every View popup. If listing the layouts fails, only the
			// fixed items remain.
			int result = Controller.GetLayoutNames(out viewNames);
			if (result == 0)
			{	    
				for(int i=0 ; i < viewNames.Length; i++)
				{
					string strViewName;
					if (viewNames[i].ToString() == "Printer Default Views")
						strViewName = stringTableRes.GetString("PRINTERS_DEFAULT_VIEW");
					else if (viewNames[i].ToString() == "User Default Views")
						strViewName = stringTableRes.GetString("USERS_DEFAULT_VIEW");
					else
						strViewName = viewNames[i].ToString();

					// Items are numbered from 1 in list order, so the third name becomes "3.Name".
					// view_Click later strips this prefix through the first dot.
					MenuItem menuItem = new MenuItem(Convert.ToString(i+1,10)+"."+strViewName, new System.EventHandler(this.view_Click));
					menuItem_View.MenuItems.Add(menuItem);

				}
			}
		}

		private void UpdateUATView(string newViewName, int tabIndex)
		{
			// A null or empty name means the dialog produced no view, and nothing changes.
			if (newViewName == null) return; //If no view name was created then return

			if (newViewName != string.Empty)
			{
				if (tabIndex == 0)
				{
					Controller.setViewName("PrinterView", newViewName);
					CUATClientController.PRINTER_VIEW_NAME = newViewName;
					// The view name is saved before the layout is loaded, and the result of
					// GetLayout is not examined here.
					Controller.GetLayout(newViewName, out CUATClientController.PRINTER_UI_LAYOUT);

					// The column style is set before any refill, so the grid shows the new columns
					// even when no node is selected.
					Controller.SetUsageDataTableStyle(UsageDataGrid, newViewName) ;
					UpdateQueryStatusBar(PrinterTreeView, true);
					setMainWindowTitle(CUATClientController.PRINTER_VIEW_NAME);

					if (PrinterTreeView.SelectedNode != null)
					{
						Cursor = Cursors.WaitCursor;                        
						Controller.FillDataGridByPrinter(UsageDataGrid, listViewUsageDataSummery, 
							PrinterusageRecordTable, PrinterusageRecordView, 
							PrinterTreeView.SelectedNode);
						Cursor = Cursors.Default;
					}
				}
				else
				{
					Controller.setViewName("UserView", newViewName);
					CUATClientController.USER_VIEW_NAME = newViewName;
					Controller.GetLayout(newViewName, out CUATClientController.USER_UI_LAYOUT);
					Controller.SetUsageDataTableStyle(UsageDataGrid, newViewName) ;
					UpdateQueryStatusBar(UserTreeView, false);
					setMainWindowTitle(CUATClientController.USER_VIEW_NAME);

					if (UserTreeView.SelectedNode != null)
					{
						Cursor = Cursors.WaitCursor;                        
						Controller.FillDataGridByUser(UsageDataGrid, listViewUsageDataSummery, UserusageRecordTable, UserusageRecordView, UserTreeView.SelectedNode);
						Cursor = Cursors.Default;
					}
				}
			}
		}

		private void menuItem_File_Exit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void menuItem_View_Popup(object sender, System.EventArgs e)
		{
			LoadViewMenuItmes();
		}

		private void menuItem_View_Toolbar_Click(object sender, System.EventArgs e)
		{
			// The check mark and the toolbar's visibility are toggled together, so they stay in
			// step.
			if (menuItem_View_Toolbar.Checked == true)
			{
				menuItem_View_Toolbar.Checked = false;
				toolBarMain.Visible = false;
			}
			else
			{
				menuItem_View_Toolbar.Checked = true;
				toolBarMain.Visible = true;
			}
		}

		private void menuItem_View_New_Click(object sender, System.EventArgs e)
		{		
			string newViewName;
			Controller.OnCreateView(sender, e, out newViewName);
			// The active tab decides whether the created view becomes the printer view or the user
			// view.
			UpdateUATView(newViewName, tabControl.SelectedIndex);
		}

		private void menuItem_View_Edit_Click(object sender, System.EventArgs e)
		{
			string newViewName;

			// The flag tells OnEditView which tab's view to edit: true for printers, false for
			// users.
			if (tabControl.SelectedIndex == 0)
			{
				Controller.OnEditView(sender, e, out newViewName, true);		
			}
			else
			{
				Controller.OnEditView(sender, e, out newViewName, false);		
			}
			UpdateUATView(newViewName, tabControl.SelectedIndex);
		}

		/// <summary>
		/// After the delete dialog, the list of remaining layout names is compared with the current
		/// printer and user view names. When either current name is missing from that list (its
		/// view was deleted), the default layouts are reloaded and the active tab shows its view.
		/// </summary>
		private void menuItem_View_Delete_Click(object sender, System.EventArgs e)
		{
			int result = 0;
			string[] viewNames;
			bool printerViewOK = false;
			bool userViewOK = false;
            
			Controller.OnDeleteView(sender, e);

			result = Controller.GetLayoutNames(out viewNames);
			// If the remaining names cannot be listed, no layout is reloaded.
			if (result == 0)
			{    
				foreach (string viewName in viewNames)
				{
					if (CUATClientController.PRINTER_VIEW_NAME == viewName)
					{
						printerViewOK = true;
						break;
					}
				}
				{
					foreach (string viewName in viewNames)
					{
						if (CUATClientController.USER_VIEW_NAME == viewName)
						{
							userViewOK = true;
							break;
						}
					}
		
				}
				
				// Both layouts are reloaded through loadDefaultUILayouts, which tries each saved
				// name before its default, even when only one view is gone. Only the active tab is
				// refreshed through UpdateUATView.
				if (printerViewOK == false || userViewOK == false)
				{
					loadDefaultUILayouts();
					if (tabControl.SelectedIndex == 0) UpdateUATView(CUATClientController.PRINTER_VIEW_NAME, 0);
					else UpdateUATView(CUATClientController.USER_VIEW_NAME, 1);
				}
			}
		}

		private void menuItem_Data_Schedule_Discovery_Click(object sender, System.EventArgs e)
		{
			Controller.OnScheduleDiscovery(sender, e);
		}

		private void menuItem_Data_Discovery_Settings_Click(object sender, System.EventArgs e)
		{			
			//show the discovery settings form 
			Controller.OnDiscoverySettings(sender, e);
		}
	
		private void menuItem_Schedule_Download_Click(object sender, System.EventArgs e)
		{
			if (PrinterTreeView.SelectedNode == null)
				Controller.OnScheduleDownload(sender, e, null);
			else
				Controller.OnScheduleDownload(sender, e, PrinterTreeView.SelectedNode);
		}	

		private void menuItem_Supplies_Cost_Click(object sender, System.EventArgs e)
		{
			string modelName; 

            // The model name passed on is the node text for a model group or the PrinterModel of a
            // printer node. Any other case gives "": no selection, a null tag, a non-model group
            // or another tag kind.
            if (PrinterTreeView.SelectedNode != null)
			{				
				if (PrinterTreeView.SelectedNode.Tag == null)
				{
					modelName = "";
				}
				else if (PrinterTreeView.SelectedNode.Tag.ToString() == PRINTER_GROUP_OBJECT)
				{
					CPrinterGroup selectedGroup = (CPrinterGroup)PrinterTreeView.SelectedNode.Tag;
					if (selectedGroup.IsModelGroup == true)
					{
						modelName = PrinterTreeView.SelectedNode.Text;
					}						        
					else
					{
						modelName = "";
					}
				}
				else if (PrinterTreeView.SelectedNode.Tag.ToString() == PRINTER_OBJECT)
				{
					CPrinter selectedPrinterModel = (CPrinter) PrinterTreeView.SelectedNode.Tag;
					modelName = selectedPrinterModel.PrinterModel;
				}
				else			
				{
					modelName = "";
				}
			}
			else
			{
				modelName = "";
			}

			Controller.OnSuppliesCost(sender, e, modelName);
			
		}

		private void menuItem_Data_Discover_Now_Click(object sender, System.EventArgs e)
		{
			// Cancel is disabled before discovery starts. On success every discovery and download
			// command in the menus, toolbar and context menus is disabled as well.
			cancelClick.Enabled = false;
			int result = Controller.StartDiscovery(sender, e);
			if (result == 0)
			{
                menuItem_Data_Discover_Now.Enabled = false;
                menuItem_Data_Download_Now.Enabled = false;
                toolBarButtonDiscoverNow.Enabled = false;
                toolBarButtonDownloadNow.Enabled = false;
				Context_menuItem_Download_Usage_Data.Enabled = false;
				Context_menuItem_Download_Usage_Data_Default.Enabled = false;
				Context_menuItem_Download_Usage_Data_Group.Enabled = false;                

				// The status thread is stored in WorkerThread and named "DISCOVERY". A -1 result
				// from StartDiscovery is not reported.
				WorkerThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.StartDiscoveryStatusThread));
				WorkerThread.Name = "DISCOVERY";
				WorkerThread.Start();                
			}
			else if (result != -1)
			{
				CUATClientController.DisplayError(result);
			}
		}	

		private void menuItem_Data_Download_Settings_Click(object sender, System.EventArgs e)
		{
			Controller.OnDownloadSettings();
		}

		private void menuItem_Groups_Popup(object sender, System.EventArgs e)
		{
			PRINTER_TREE_NODE_TYPE printerTreeNodeType;
			USER_TREE_NODE_TYPE userTreeNodType;
            
			// With neither tree having a selection, both Groups submenus are disabled.
			if ((PrinterTreeView.SelectedNode != null) || (UserTreeView.SelectedNode != null))
			{
				if (tabControl.SelectedIndex == 0)
				{
					// The printer node type is looked up even when only the user tree has a
					// selection, in which case SelectedNode is null.
					printerTreeNodeType = Controller.GetPrinterTreeNodeType(PrinterTreeView.SelectedNode);

					if (PrinterTreeView.SelectedNode != null)
					{
						menuItem_Groups_User.Enabled = false;
						menuItem_Groups_Printer.Enabled = true;
					}
					else
					{
						menuItem_Groups_User.Enabled = false;
						menuItem_Groups_Printer.Enabled = false;
					}

					// Any node type without a case here leaves the subitems as the previous popup
					// set them.
					switch(printerTreeNodeType)
					{
						case PRINTER_TREE_NODE_TYPE.CustomRoot:
							menuItem_Groups_Printer_Add_Group.Enabled = true;
							menuItem_Groups_Printer_Rename_Group.Enabled = false;
							menuItem_Groups_Printer_Delete_Group.Enabled = false;
							menuItem_Groups_Printer_Add_Printer.Enabled = false;
							menuItem_Groups_Printer_Add_Printer_By_IP_Address.Enabled = false;
							menuItem_Groups_Printer_Add_to_Group.Enabled = false;
							menuItem_Groups_Printer_Remove_from_Group.Enabled = false;
							menuItem_Groups_Printer_Move_to_Group.Enabled = false;
							break;
					                        
						case PRINTER_TREE_NODE_TYPE.DefaultRoot:
						// Both roots only disable the parent Printer menu, and its subitems keep
						// their earlier states.
						case PRINTER_TREE_NODE_TYPE.ManualRoot:
							menuItem_Groups_Printer.Enabled = false;
							break;

						case PRINTER_TREE_NODE_TYPE.DefaultGroup:
						case PRINTER_TREE_NODE_TYPE.ManualGroup:
							menuItem_Groups_Printer_Add_Group.Enabled = false;
							menuItem_Groups_Printer_Rename_Group.Enabled = false;
							menuItem_Groups_Printer_Delete_Group.Enabled = false;
							menuItem_Groups_Printer_Add_Printer.Enabled = false;
							menuItem_Groups_Printer_Add_Printer_By_IP_Address.Enabled = false;						
							// Nodes[0].NextNode is the second root, the same node as Nodes[1].
							// GetNodeCount(true) counts its descendants at every level, and Add to
							// Group is enabled only when there is at least one.
							if (PrinterTreeView.Nodes[0].NextNode.GetNodeCount(true) == 0)
							{
								menuItem_Groups_Printer_Add_to_Group.Enabled = false;
							}
							else
							{
								menuItem_Groups_Printer_Add_to_Group.Enabled = true;
							}
							menuItem_Groups_Printer_Remove_from_Group.Enabled = false;
							menuItem_Groups_Printer_Move_to_Group.Enabled = false;
							break;

						case PRINTER_TREE_NODE_TYPE.CustomGroup:
							menuItem_Groups_Printer_Add_Group.Enabled = false;
							menuItem_Groups_Printer_Rename_Group.Enabled = true;
							menuItem_Groups_Printer_Delete_Group.Enabled = true;
							menuItem_Groups_Printer_Add_Printer.Enabled = true;													
							menuItem_Groups_Printer_Add_Printer_By_IP_Address.Enabled = true;
							menuItem_Groups_Printer_Add_to_Group.Enabled = false;
							menuItem_Groups_Printer_Remove_from_Group.Enabled = false;
							menuItem_Groups_Printer_Move_to_Group.Enabled = false;
							break;

						case PRINTER_TREE_NODE_TYPE.DefaultPrinter:
						case PRINTER_TREE_NODE_TYPE.ManualPrinter:
							menuItem_Groups_Printer_Add_Group.Enabled = false;
							menuItem_Groups_Printer_Rename_Group.Enabled = false;
							menuItem_Groups_Printer_Delete_Group.Enabled = false;
							menuItem_Groups_Printer_Add_Printer.Enabled = false;
							menuItem_Groups_Printer_Add_Printer_By_IP_Address.Enabled = false;							
							if (PrinterTreeView.Nodes[0].NextNode.GetNodeCount(true) == 0)
							{
								menuItem_Groups_Printer_Add_to_Group.Enabled = false;
							}
							else
							{
								menuItem_Groups_Printer_Add_to_Group.Enabled = true;
							}
							menuItem_Groups_Printer_Remove_from_Group.Enabled = true;
							menuItem_Groups_Printer_Move_to_Group.Enabled = false;
							break;

						case PRINTER_TREE_NODE_TYPE.CustomPrinter:
							// Move to Group and Add to Group are enabled only when the second root
							// has more than one direct child.
							if (PrinterTreeView.Nodes[1].Nodes.Count > 1)
							{
								menuItem_Groups_Printer_Move_to_Group.Enabled = true;							
								menuItem_Groups_Printer_Add_to_Group.Enabled = true;
							}
							else 
							{
								menuItem_Groups_Printer_Move_to_Group.Enabled = false;							
								menuItem_Groups_Printer_Add_to_Group.Enabled = false;
							}
							menuItem_Groups_Printer_Add_Group.Enabled = false;
							menuItem_Groups_Printer_Rename_Group.Enabled = false;
							menuItem_Groups_Printer_Delete_Group.Enabled = false;
							menuItem_Groups_Printer_Add_Printer.Enabled = false;
							menuItem_Groups_Printer_Add_Printer_By_IP_Address.Enabled = false;
							menuItem_Groups_Printer_Remove_from_Group.Enabled = true;
							break;
					}
				} 
				else
				{
					if (UserTreeView.SelectedNode != null)
					{
						menuItem_Groups_User.Enabled = true;
						menuItem_Groups_Printer.Enabled = false;
					}
					else
					{
						menuItem_Groups_User.Enabled = false;
						menuItem_Groups_Printer.Enabled = false;
					}

					userTreeNodType = Controller.GetUserTreeNodeType(UserTreeView.SelectedNode);
                                    
					switch(userTreeNodType)
					{
						case USER_TREE_NODE_TYPE.CustomRoot:
							menuItem_Groups_User_Add_Group.Enabled = true;
							menuItem_Groups_User_Rename_Group.Enabled = false;
							menuItem_Groups_User_Delete_Group.Enabled = false;
							menuItem_Groups_User_Add_User.Enabled = false;
							menuItem_Groups_User_Add_to_Group.Enabled = false;
							menuItem_Groups_User_Remove_from_Group.Enabled = false;
							menuItem_Groups_User_Move_to_Group.Enabled = false;
							break;
					                        
						// The default user root only disables the parent User menu, leaving its
						// subitems unchanged.
						case USER_TREE_NODE_TYPE.DefaultRoot:
							menuItem_Groups_User.Enabled = false;
							break;

						case USER_TREE_NODE_TYPE.DefaultUser:
							menuItem_Groups_User_Add_Group.Enabled = false;
							menuItem_Groups_User_Rename_Group.Enabled = false;
							menuItem_Groups_User_Delete_Group.Enabled = false;
							menuItem_Groups_User_Add_User.Enabled = false;							
							if (UserTreeView.Nodes[0].NextNode.GetNodeCount(true) == 0)
							{
								menuItem_Groups_User_Add_to_Group.Enabled = false;
							}
							else
							{
								menuItem_Groups_User_Add_to_Group.Enabled = true;
							}
							menuItem_Groups_User_Remove_from_Group.Enabled = false;
							menuItem_Groups_User_Move_to_Group.Enabled = false;
							break;

						case USER_TREE_NODE_TYPE.CustomGroup:
							menuItem_Groups_User_Add_Group.Enabled = false;
							menuItem_Groups_User_Rename_Group.Enabled = true;
							menuItem_Groups_User_Delete_Group.Enabled = true;
							menuItem_Groups_User_Add_User.Enabled = true;							
							menuItem_Groups_User_Add_to_Group.Enabled = false;
							menuItem_Groups_User_Remove_from_Group.Enabled = false;
							menuItem_Groups_User_Move_to_Group.Enabled = false;
							break;

						case USER_TREE_NODE_TYPE.CustomUser:
							menuItem_Groups_User_Add_Group.Enabled = false;
							menuItem_Groups_User_Rename_Group.Enabled = false;
							menuItem_Groups_User_Delete_Group.Enabled = false;
							menuItem_Groups_User_Add_User.Enabled = false;
							menuItem_Groups_User_Remove_from_Group.Enabled = true;						
							if (UserTreeView.Nodes[1].Nodes.Count > 1) 
							{
								menuItem_Groups_User_Move_to_Group.Enabled = true;
								menuItem_Groups_User_Add_to_Group.Enabled = true;
							} 
							else
							{
								menuItem_Groups_User_Move_to_Group.Enabled = false;
								menuItem_Groups_User_Add_to_Group.Enabled = false;
							}
							break;
					}
				}
			} 
			else
			{
				menuItem_Groups_User.Enabled = false;
				menuItem_Groups_Printer.Enabled = false;
			}
		}
        
		private void menuItem_Groups_Refresh_Click(object sender, System.EventArgs e)
		{	
			int result = 0;
			if (tabControl.SelectedIndex == 0)
			{
				result = Controller.OnRefreshPrinters(PrinterTreeView);
				// Printer refresh errors are displayed, and the images are applied only after a
				// successful refresh.
				if (result != 0)
				{
					CUATClientController.DisplayError(result);
				}
				else
				{
					ApplyPrinterImages();
				}
			}
			else
			{
				Controller.OnRefreshUsers(UserTreeView);
			}						
		}		
	}
}
