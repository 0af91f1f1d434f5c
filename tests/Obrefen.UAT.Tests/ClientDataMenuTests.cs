using System;
using System.Threading;
using System.Windows.Forms;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.Client;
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

		/// <summary>
		/// Data › Download Usage Data Now of the selected printer; returns the download's worker thread.
		/// </summary>
		private static Thread DownloadNow(ClientWindow window)
		{
			return window.Do(m =>
			{
				ClientWindow.Field<MenuItem>(m, "menuItem_Data_Download_Now").PerformClick();
				return ClientWindow.Field<Thread>(m, "WorkerThread");
			});
		}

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
				});
				for (int run = 0; run < 2; run++)
				{
					Thread worker = DownloadNow(window);
					Assert.True(worker.Join(TimeSpan.FromSeconds(60)), "download " + (run + 1) + " did not end");
					Assert.True(window.Do(m => ClientWindow.Field<MenuItem>(m, "menuItem_Data_Discover_Now").Enabled));
				}
			}
		}
	}
}
