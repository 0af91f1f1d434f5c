using System;
using System.Reflection;
using System.ServiceProcess;
using Obrefen.UAT.RemotingServer;
using Obrefen.UAT.RemotingService;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// The server as its service starts it: OnStart publishes UATRemotingServer.rem on HTTP port 8080, and a
	/// client proxy made the way the client and the scheduler make theirs calls it over loopback.
	/// </summary>
	public class RemotingServiceTests
	{
		public const string SERVER_URL = "http://localhost:8080/UATRemotingServer.rem";

		/// <summary>
		/// Runs the service's OnStart or OnStop, as mono-service does.
		/// </summary>
		public static void Run(ServiceBase service, string method)
		{
			MethodInfo m = typeof(CUATRemotingService).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
			m.Invoke(service, method == "OnStart" ? new object[] { new string[0] } : null);
		}

		[Fact]
		public void PrinterGroupAddedOverHttpIsListed()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				CUATRemotingService service = new CUATRemotingService();
				Run(service, "OnStart");
				// OnStart moves to the exe's folder; the server's files are in the test's folder.
				Environment.CurrentDirectory = folder.Path;
				try
				{
					IUATRemotingServer server = (IUATRemotingServer)Activator.GetObject(typeof(IUATRemotingServer), SERVER_URL);
					Assert.Equal(0, server.AddPrinterGroup("Second floor"));
					string groups;
					Assert.Equal(0, server.GetPrinterGroups(out groups));
					Assert.Contains("<GroupName>Second floor</GroupName>", groups);
				}
				finally
				{
					Run(service, "OnStop");
				}
			}
		}
	}
}
