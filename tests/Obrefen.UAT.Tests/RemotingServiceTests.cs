using System;
using System.Reflection;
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

		private static CUATRemotingService s_service;

		/// <summary>
		/// Runs the service's OnStart, as mono-service does, once for the whole test run (a well-known object
		/// can be published only once in a process).
		/// </summary>
		public static void Start()
		{
			if (s_service != null)
				return;
			s_service = new CUATRemotingService();
			typeof(CUATRemotingService).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(s_service, new object[] { new string[0] });
		}

		[Fact]
		public void PrinterGroupAddedOverHttpIsListed()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				Start();
				// OnStart moves to the exe's folder; the server's files are in the test's folder.
				Environment.CurrentDirectory = folder.Path;
				IUATRemotingServer server = (IUATRemotingServer)Activator.GetObject(typeof(IUATRemotingServer), SERVER_URL);
				Assert.Equal(0, server.AddPrinterGroup("Second floor"));
				string groups;
				Assert.Equal(0, server.GetPrinterGroups(out groups));
				Assert.Contains("<GroupName>Second floor</GroupName>", groups);
			}
		}
	}
}
