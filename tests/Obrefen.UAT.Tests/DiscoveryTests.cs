using System;
using System.Threading;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.ServerCore;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// Discovery over SNMP of printer stand-ins on 127.0.0.x (the shipped scope is the sweep of
	/// 127.0.0.255), and adding a printer by its address.
	/// </summary>
	public class DiscoveryTests
	{
		/// <summary>
		/// Discovery stores printers of this model straight away, unlike the models in the next two
		/// tests.
		/// </summary>
		private const string MODEL = "Model 1000 Series", MODEL_OID = "1.3.6.1.4.1.99999.1.1000";

		/// <summary>
		/// Polls the discovery status until it is no longer "in progress" (30 s at most).
		/// </summary>
		private static int Wait(CUATDiscovery discovery)
		{
			// Starting at 0 lets the loop run; it ends at the first nonzero status, or after 300
			// polls of 100 ms it returns 0 because discovery never finished.
			int status = 0;
			for (int i = 0; i < 300 && status == 0; i++)
			{
				Thread.Sleep(100);
				Assert.Equal(0, discovery.GetDiscoveryStatus(out status));
			}
			return status;
		}

		private static string PrinterGroups()
		{
			string groups;
			Assert.Equal(0, new CPrinterGroupManager().GetPrinterGroups(out groups));
			return groups;
		}

		[Fact]
		public void Discovery_StoresPrinterOfSupportedModel_OnceAndNotTwiceAtATime()
		{
			using (new ServerFolder())
			using (new PrinterStandInProcess("127.0.0.23", MODEL, MODEL_OID, "Floor 2", "00:AA:BB:CC:DD:23", "none.xml"))
			{
				PrinterStandInProcess.WriteSettings("public", false);
				CUATDiscovery discovery = new CUATDiscovery();
				Assert.Equal(0, discovery.StartDiscovery());
				// A second start while the first is still running is refused.
				Assert.Equal((int)ERRORCODES.ERR_DISCOVERY_ALREADY_IN_PROGRESS, discovery.StartDiscovery());
				Assert.Equal(1, Wait(discovery));	// new printers found
				string groups = PrinterGroups();
				Assert.Contains("00:AA:BB:CC:DD:23", groups);
				Assert.Contains("127.0.0.23", groups);
				Assert.Contains("Floor 2", groups);

				Assert.Equal(0, discovery.StartDiscovery());
				Assert.Equal(5, Wait(discovery));	// complete, nothing new
			}
		}

		[Fact]
		public void Discovery_KeepsPrinterOfNewModel_UntilTheModelIsAdded()
		{
			using (new ServerFolder())
			using (new PrinterStandInProcess("127.0.0.24", "Model 9000 Color", "1.3.6.1.4.1.99999.1.9000", "Annex", "00:AA:BB:CC:DD:24", "none.xml"))
			{
				PrinterStandInProcess.WriteSettings("public", false);
				CUATDiscovery discovery = new CUATDiscovery();
				Assert.Equal(0, discovery.StartDiscovery());
				Assert.Equal(2, Wait(discovery));	// new models found
				// A printer of a model that is not yet supported is held back and stored in no
				// group.
				Assert.DoesNotContain("00:AA:BB:CC:DD:24", PrinterGroups());

				string[] models;
				int size;
				Assert.Equal(0, discovery.GetDiscoveredNewPrinterModels(out models, out size));
				Assert.Equal(new string[] { "Model 9000 Color" }, models);
				// The model is added to the supported models and then UpdateNewPrinterModels is
				// called; after that the held printer is in the groups and no new models remain.
				Assert.Equal(0, new CUATDiscoverySettings().AddSupportedPrinterModels(models, size));
				Assert.Equal(0, discovery.UpdateNewPrinterModels(models, size));
				Assert.Contains("00:AA:BB:CC:DD:24", PrinterGroups());
				Assert.Equal(0, discovery.GetDiscoveredNewPrinterModels(out models, out size));
				Assert.Empty(models);
			}
		}

		[Fact]
		public void Discovery_FindsNoPrinter_WithAnotherCommunityOrAnUnsupportedModel()
		{
			using (new ServerFolder())
			using (new PrinterStandInProcess("127.0.0.25", "Model 500 Basic", "1.3.6.1.4.1.99999.1.500", "Old", "00:AA:BB:CC:DD:25", "none.xml"))
			{
				CUATDiscovery discovery = new CUATDiscovery();
				PrinterStandInProcess.WriteSettings("private", false);
				Assert.Equal(0, discovery.StartDiscovery());
				Assert.Equal(3, Wait(discovery));	// the agent does not answer another community

				// With the right community the run still ends with 3, so 3 covers both an
				// unanswered sweep and an unsupported model.
				PrinterStandInProcess.WriteSettings("public", false);
				Assert.Equal(0, discovery.StartDiscovery());
				Assert.Equal(3, Wait(discovery));	// an unsupported model is neither stored nor new
				string[] models;
				int size;
				// The status is not checked here; only the empty model list matters.
				discovery.GetDiscoveredNewPrinterModels(out models, out size);
				Assert.Empty(models);
			}
		}

		[Fact]
		public void AddPrinterByIP_StoresThePrinterInTheGroup_OrSaysNoPrinterAnswered()
		{
			using (new ServerFolder())
			using (new PrinterStandInProcess("127.0.0.26", MODEL, MODEL_OID, "Lab printer", "00:AA:BB:CC:DD:26", "none.xml"))
			{
				PrinterStandInProcess.WriteSettings("public", false);
				// The Lab group is made first, so AddPrinterByIP has a named group to add the
				// printer to.
				Assert.Equal(0, new CPrinterGroupManager().AddPrinterGroup("Lab"));
				CUATDiscovery discovery = new CUATDiscovery();
				Assert.Equal(0, discovery.AddPrinterByIP(new string[] { "127.0.0.26" }, "Lab"));
				string group;
				Assert.Equal(0, new CPrinterGroupManager().GetPrinterGroup("Lab", out group));
				Assert.Contains("00:AA:BB:CC:DD:26", group);

				Assert.Equal((int)ERRORCODES.ERR_NO_PRINTER, discovery.AddPrinterByIP(new string[] { "127.0.0.27" }, "Lab"));
			}
		}
	}
}
