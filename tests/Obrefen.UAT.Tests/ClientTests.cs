using System.IO;
using System.Windows.Forms;
using Obrefen.UAT.Client;
using Obrefen.UAT.ServerCore;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// The client's main window against the server on loopback (under Xvfb in CI).
	/// </summary>
	public class ClientTests
	{
		/// <summary>
		/// Whether a node below nodes has text in its label.
		/// </summary>
		public static bool Holds(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text.Contains(text) || Holds(node.Nodes, text))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Imports the printer stand-in's sample job log for a printer named "Lobby printer".
		/// </summary>
		public static void ImportLobbyPrinter()
		{
			Assert.Equal(0, new CUsageDataManager().ImportJAR("00:AA:BB:CC:DD:41", "Lobby printer", "127.0.0.41",
				Path.Combine(ClientWindow.Repo, "stubs", "PrinterStandIn", "SampleJobLog.xml")));
		}

		[Fact]
		public void MainWindowOpensWithThePrinterTreeFilled()
		{
			using (ClientWindow window = new ClientWindow(ImportLobbyPrinter))
			{
				Assert.True(window.WaitFor(m => Holds(m.PrinterTreeView.Nodes, "Lobby printer"), 60));
			}
		}
	}
}
