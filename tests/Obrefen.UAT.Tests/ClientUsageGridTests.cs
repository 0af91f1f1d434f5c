using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.Client;
using Obrefen.UAT.RemotingServer;
using Obrefen.UAT.ServerCore;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// The usage grid of the client's main window (under Xvfb) against the server on loopback, filled with
	/// the printer stand-in's sample job log (alice 2 and 8 sheets, bob 5).
	/// </summary>
	public class ClientUsageGridTests
	{
		/// <summary>
		/// The grid's rows as "count sheets" and the summary's "jobs sheets" for the node selected in tree.
		/// </summary>
		private static string Select(ClientWindow window, string tree, string table, TreeNode node)
		{
			return window.Do(m =>
			{
				ClientWindow.Field<TreeView>(m, tree).SelectedNode = node;
				DataTable rows = ClientWindow.Field<DataTable>(m, table);
				ListView summary = ClientWindow.Field<ListView>(m, "listViewUsageDataSummery");
				return rows.Rows.Count + " " + rows.Compute("Sum(JAT_SHEETS_PRINTED)", "") + " / "
					+ summary.Items[0].SubItems[1].Text + " " + summary.Items[1].SubItems[1].Text;
			});
		}

		[Fact]
		public void UsersTab_EverySelectionShowsItsRowsAndSummary()
		{
			using (ClientWindow window = new ClientWindow(ClientTests.ImportLobbyPrinter))
			{
				TreeNode root = window.Do(m =>
				{
					ClientWindow.Field<TabControl>(m, "tabControl").SelectedIndex = 1;
					return ClientWindow.Field<TreeView>(m, "UserTreeView").Nodes[0];
				});
				TreeNode alice = window.Do(m => root.Nodes[0].Text == "alice" ? root.Nodes[0] : root.Nodes[1]);
				TreeNode bob = window.Do(m => root.Nodes[0].Text == "bob" ? root.Nodes[0] : root.Nodes[1]);
				Assert.Equal("2 10 / 2 10", Select(window, "UserTreeView", "UserusageRecordTable", alice));
				Assert.Equal("1 5 / 1 5", Select(window, "UserTreeView", "UserusageRecordTable", bob));
				Assert.Equal("3 15 / 3 15", Select(window, "UserTreeView", "UserusageRecordTable", root));
				Assert.Equal("2 10 / 2 10", Select(window, "UserTreeView", "UserusageRecordTable", alice));
			}
		}

		[Fact]
		public void ImportJAR_TheGridNamesTheNewPrinter()
		{
			using (ClientWindow window = new ClientWindow(ClientTests.ImportLobbyPrinter))
			{
				Select(window, "PrinterTreeView", "PrinterusageRecordTable", window.Do(m => m.PrinterTreeView.Nodes[0]));
				string names = window.Do(m =>
				{
					// What the Import JAR dialog's OK does after its file dialog.
					Assert.Equal(0, CUATClientController.GetInstance().UATImportJAR("00:AA:BB:CC:DD:42", "Annex printer", "127.0.0.42",
						Path.Combine(ClientWindow.Repo, "stubs", "PrinterStandIn", "SampleJobLog.xml")));
					m.RefreshTreeview(0, m.PrinterTreeView, ClientWindow.Field<TreeView>(m, "UserTreeView"));
					List<string> shown = new List<string>();
					foreach (DataRow row in ClientWindow.Field<DataTable>(m, "PrinterusageRecordTable").Rows)
						shown.Add(row.IsNull("PRINTER_NAME") ? "(null)" : (string)row["PRINTER_NAME"]);
					shown.Sort();
					return string.Join(";", shown.ToArray());
				});
				Assert.Equal("Annex printer;Annex printer;Annex printer;Lobby printer;Lobby printer;Lobby printer", names);
			}
		}

		/// <summary>
		/// View › Edit View of a saved view whose sort priorities run against its column order (start time first,
		/// user name second): the sort list shows them by priority, and Save stores them so.
		/// </summary>
		[Fact]
		public void EditView_SortListFollowsThePriorities_AndSaveKeepsThem()
		{
			using (ClientWindow window = new ClientWindow(() =>
			{
				ClientTests.ImportLobbyPrinter();
				string layout;
				Assert.Equal(0, new CUILayoutManager().GetLayout(null, "Printer Default Views", out layout));
				CUILayout view = CUILayout.DeSerialize(layout, false);
				view.m_viewName = "Sorted";
				view.m_isDefault = 0;
				foreach (CColumn column in view.m_columns)
				{
					column.m_show = 1;
					column.m_sortPriority = (byte)(column.m_name == "JAT_START_TIME" ? 1 : column.m_name == "USER_NAME" ? 2 : 0);
				}
				Assert.Equal(0, new CUILayoutManager().SaveLayout(null, "Sorted", view.Serialize(null)));
			}))
			{
				window.Main.BeginInvoke(new MethodInvoker(ClientWindow.Field<MenuItem>(window.Main, "menuItem_View_Edit").PerformClick));
				// Its Load has filled the lists from the current view.
				Assert.True(window.WaitFor(m => Application.OpenForms.OfType<CustomViewForm>().Any(dialog => ClientWindow.Field<ListBox>(dialog, "listBoxShowColumns").Items.Count > 0), 30));
				string[] sortList = window.Do(m =>
				{
					CustomViewForm dialog = Application.OpenForms.OfType<CustomViewForm>().First();
					ClientWindow.Field<ComboBox>(dialog, "comboBoxViewNames").SelectedItem = "Sorted";
					string[] shown = ClientWindow.Field<ListBox>(dialog, "listBoxSortOrder").Items.Cast<object>().Select(item => item.ToString()).ToArray();
					ClientWindow.Field<Button>(dialog, "button_Save").PerformClick();
					return shown;
				});
				Assert.Equal(new string[] { CUATMainForm.stringTableRes.GetString("JAT_START_TIME"), CUATMainForm.stringTableRes.GetString("USER_NAME") }, sortList);
				string stored;
				Assert.Equal(0, new CUILayoutManager().GetLayout(null, "Sorted", out stored));
				CColumn[] columns = CUILayout.DeSerialize(stored, false).m_columns;
				Assert.Equal(1, columns.First(column => column.m_name == "JAT_START_TIME").m_sortPriority);
				Assert.Equal(2, columns.First(column => column.m_name == "USER_NAME").m_sortPriority);
			}
		}

		/// <summary>
		/// File › Export › Entire Usage Data while the server does not answer: the client says so in a message,
		/// and the menu's handler ends without an exception.
		/// </summary>
		[Fact]
		public void ExportEntireData_ServerUnreachable_IsShown()
		{
			using (ClientWindow window = new ClientWindow(ClientTests.ImportLobbyPrinter))
			{
				CUATClientController controller = CUATClientController.GetInstance();
				FieldInfo server = typeof(CUATClientController).GetField("remSvrObj", BindingFlags.Instance | BindingFlags.NonPublic);
				object reachable = server.GetValue(controller);
				// Nothing listens on port 1 of this machine.
				server.SetValue(controller, Activator.GetObject(typeof(IUATRemotingServer), "http://localhost:1/UATRemotingServer.rem"));
				Exception thrown = null;
				try
				{
					window.Main.BeginInvoke(new MethodInvoker(() =>
					{
						try
						{
							ClientWindow.Field<MenuItem>(window.Main, "menuItem_File_Entire_Usate_Data").PerformClick();
						}
						catch (Exception e)
						{
							thrown = e;
						}
					}));
					Assert.True(window.WaitFor(ClientGroupTreeTests.AnswerBox, 30));
				}
				finally
				{
					server.SetValue(controller, reachable);
				}
				Assert.Null(thrown);
			}
		}
	}
}
