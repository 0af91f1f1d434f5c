using System;
using System.IO;
using System.Threading;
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
		private static bool Holds(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text.Contains(text) || Holds(node.Nodes, text))
					return true;
			}
			return false;
		}

		[Fact]
		public void MainWindowOpensWithThePrinterTreeFilled()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				string repo = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(repo, "Directory.Build.props")))
					repo = Path.GetDirectoryName(repo);
				Assert.Equal(0, new CUsageDataManager().ImportJAR("00:AA:BB:CC:DD:41", "Lobby printer", "127.0.0.41",
					Path.Combine(repo, "stubs", "PrinterStandIn", "SampleJobLog.xml")));
				// The client and the server both work in the folder of their assemblies: here, the tests' folder.
				string here = AppDomain.CurrentDomain.BaseDirectory;
				foreach (string file in Directory.GetFiles(folder.Path))
					File.Copy(file, Path.Combine(here, Path.GetFileName(file)), true);
				File.Copy(Path.Combine(repo, "001_ObrefenUATClient", "UATClient.config"), Path.Combine(here, "UATClient.config"), true);

				RemotingServiceTests.Start();
				bool filled = false;
				Thread ui = new Thread(delegate ()
				{
					CUATMainForm main = new CUATMainForm();
					System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
					timer.Interval = 500;
					int ticks = 0;
					timer.Tick += delegate
					{
						filled = Holds(main.PrinterTreeView.Nodes, "Lobby printer");
						if (filled || ++ticks > 120)
						{
							timer.Stop();
							main.Close();
						}
					};
					timer.Start();
					Application.Run(main);
				});
				ui.SetApartmentState(ApartmentState.STA);
				// A window that never opens fails the test below instead of keeping the run alive.
				ui.IsBackground = true;
				ui.Start();
				Assert.True(ui.Join(TimeSpan.FromSeconds(120)));
				Assert.True(filled);
			}
		}
	}
}
