using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.Client;
using Mono.Data.Sqlite;
using Obrefen.UAT.ServerCore;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// The client's Data menu jobs, run more than once in one session of the main window.
	/// </summary>
	public class ClientDataMenuTests
	{
		private const string MAC = "00:AA:BB:CC:DD:44";

		[Fact]
		public void DownloadNow_RunsTwiceInOneSession_AndEnablesTheMenuAgain()
		{
			using (new PrinterStandInProcess("127.0.0.44", "Model 1000 Series", "1.3.6.1.4.1.99999.1.1000", "Annex printer", MAC, PrinterStandInProcess.SampleJobLog))
			using (ClientWindow window = new ClientWindow(() =>
			{
				PrinterStandInProcess.WriteSettings("public", false);
				Assert.Equal(0, new CUATDiscovery().AddPrinterByIP(new string[] { "127.0.0.44" }, ""));
			}))
			{
				Assert.True(window.WaitFor(m => ClientTests.Holds(m.PrinterTreeView.Nodes, "Annex printer"), 60));
				window.Do(m =>
				{
					foreach (TreeNode group in m.PrinterTreeView.Nodes[0].Nodes)
						foreach (TreeNode printer in group.Nodes)
							if (((CPrinter)printer.Tag).MacAddress == MAC)
								m.PrinterTreeView.SelectedNode = printer;
					return 0;
				});
				for (int run = 1; run <= 2; run++)
				{
					// Data › Download Usage Data Now of the selected printer.
					Thread worker = window.Do(m =>
					{
						ClientWindow.Field<MenuItem>(m, "menuItem_Data_Download_Now").PerformClick();
						return ClientWindow.Field<Thread>(m, "WorkerThread");
					});
					bool ended = worker.Join(TimeSpan.FromSeconds(60));
					if (!ended)
						worker.Abort();		// a download that never ends would keep the test run alive
					Assert.True(ended, "download " + run + " did not end");
					Assert.True(window.Do(m => ClientWindow.Field<MenuItem>(m, "menuItem_Data_Discover_Now").Enabled));
					// "Usage data download complete.", then "No new usage records on", and the printer's name.
					Assert.EndsWith("Annex printer", window.Do(m => ClientWindow.Field<StatusBarPanel>(m, "statusBarPanelStatusText").Text));
				}
			}
		}

		/// <summary>
		/// Data › Disable Download, then Enable Download, on a selected printer: each stores the flag and rebuilds
		/// the printer tree, and the Data menu then opens on the new tree (no node of the old tree stays selected).
		/// </summary>
		[Fact]
		public void DisableThenEnableDownload_TheDataMenuOpensAfterEach()
		{
			using (ClientWindow window = new ClientWindow(AddAnnexPrinter))
			{
				Assert.True(window.WaitFor(m => ClientTests.Holds(m.PrinterTreeView.Nodes, "Annex printer"), 60));
				foreach (bool canDownload in new bool[] { false, true })
				{
					string popup = window.Do(m =>
					{
						m.PrinterTreeView.SelectedNode = m.PrinterTreeView.Nodes[0].Nodes[0].Nodes[0];
						ClientWindow.Field<MenuItem>(m, "menuItem_Disable_Download").PerformClick();
						try
						{
							typeof(MenuItem).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ClientWindow.Field<MenuItem>(m, "menuItem_Data"), new object[] { EventArgs.Empty });
							return "opened";
						}
						catch (TargetInvocationException e)
						{
							return e.InnerException.Message;
						}
					});
					Assert.Equal("opened", popup);
					Assert.Equal(canDownload, window.Do(m => ((CPrinter)m.PrinterTreeView.Nodes[0].Nodes[0].Nodes[0].Tag).CanDownload));
				}
			}
		}

		/// <summary>
		/// A printer's right-click menu, shown and closed (Esc), then Alt+D on the tree: the Data menu opens, and no item
		/// of the closed menu (its "Disable Usage Data Download") runs.
		/// </summary>
		[Fact]
		public void AfterTheRightClickMenuClosesAltDOpensTheDataMenu()
		{
			using (ClientWindow window = new ClientWindow(AddAnnexPrinter))
			{
				Assert.True(window.WaitFor(m => ClientTests.Holds(m.PrinterTreeView.Nodes, "Annex printer"), 60));
				bool dataMenuOpened = window.Do(m =>
				{
					bool opened = false;
					ClientWindow.Field<MenuItem>(m, "menuItem_Data").Popup += delegate { opened = true; };
					m.PrinterTreeView.ExpandAll();
					Rectangle printer = m.PrinterTreeView.Nodes[0].Nodes[0].Nodes[0].Bounds;
					// The right-click, as the tree's MouseDown hands it on, then the menu that it set, shown and closed as Esc closes it.
					typeof(CUATMainForm).GetMethod("treeView_Printers_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m,
						new object[] { m.PrinterTreeView, new MouseEventArgs(MouseButtons.Right, 1, printer.X + 2, printer.Y + 2, 0) });
					ContextMenu menu = m.PrinterTreeView.ContextMenu;
					m.BeginInvoke(new MethodInvoker(() => typeof(ContextMenu).GetMethod("Hide", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, null)));
					menu.Show(m.PrinterTreeView, printer.Location);
					// Alt, then D, as the tree's WM_SYSKEYDOWNs.
					foreach (Keys key in new Keys[] { Keys.Menu, Keys.D })
						typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m.PrinterTreeView,
							new object[] { Message.Create(m.PrinterTreeView.Handle, 0x104, (IntPtr)key, IntPtr.Zero), Keys.Alt | key });
					return opened;
				});
				Assert.True(dataMenuOpened);
				Assert.True(window.Do(m => ((CPrinter)m.PrinterTreeView.Nodes[0].Nodes[0].Nodes[0].Tag).CanDownload));
			}
		}

		/// <summary>
		/// The printer Annex printer in the database, in its model's group with download on.
		/// </summary>
		private static void AddAnnexPrinter()
		{
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(Environment.CurrentDirectory, "UATData.mdb") + ";Version=3"))
			using (SqliteCommand cmd = new SqliteCommand("INSERT INTO PRINTER (MAC_ADDRESS, PRINTER_IP, PRINTER_NAME, PRINTER_MODEL, CAN_DOWNLOAD, DOWNLOAD_STATUS) VALUES ('" + MAC + "', '127.0.0.44', 'Annex printer', 'Model 1000 Series', 1, 1)", conn))
			{
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}
	}
}
