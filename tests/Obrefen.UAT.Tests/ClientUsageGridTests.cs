using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Obrefen.UAT.Client;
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
	}
}
