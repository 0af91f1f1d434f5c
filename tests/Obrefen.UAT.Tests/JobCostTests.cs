using System;
using System.IO;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.ServerCore;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// Job costs: a printer's job log is priced from the server's supplies costs.
	/// </summary>
	public class JobCostTests
	{
		private const string MODEL = "Model 1000 Series";

		private static string Xml(Type type, object value)
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer(type).Serialize(writer, value);
			return writer.ToString();
		}

		private static CConsumableCost Cost(string name, bool media, uint quantity, double cost, DateTime from)
		{
			CConsumableCost supply = new CConsumableCost();
			supply.PrinterModel = MODEL;
			supply.ConsumableName = name;
			supply.ConsumableMedia = media;
			supply.Quantity = quantity;
			supply.NewCost = cost;
			supply.EffectiveDate = from;
			return supply;
		}

		/// <summary>
		/// The job on the given day of March 2026 of the printer, as the default printer view shows it.
		/// </summary>
		private static CUsageRecord Job(string mac, int day)
		{
			string data, summary;
			Assert.Equal(0, new CUsageDataManager().GetPrinterUsageData(mac, "Printers Default View", out data, out summary));
			foreach (CUsageRecord job in CUsageRecordCollection.DeSerialize(data, false))
			{
				if (job.JAT_START_TIME.Date == new DateTime(2026, 3, day))
					return job;
			}
			return null;
		}

		[Fact]
		public void ImportJAR_PricesTheJobs_FromTheCostsOfTheirDay_TheCapacity_AndTheMediaWhenIncluded()
		{
			using (new ServerFolder())
			{
				// Black toner: 100 a cartridge of 200 units, 200 from 4 March; plain paper: 5 a ream of 500.
				CConsumableCostCollection costs = new CConsumableCostCollection();
				costs.Add(Cost("Black Toner", false, 1, 100, new DateTime(2026, 1, 1)));
				costs.Add(Cost("Black Toner", false, 1, 200, new DateTime(2026, 3, 4)));
				costs.Add(Cost("Plain", true, 500, 5, new DateTime(2026, 1, 1)));
				CConsumableCostManager manager = new CConsumableCostManager();
				Assert.Equal(0, manager.UpdateNewCost(null, Xml(typeof(CConsumableCostCollection), costs)));
				CConsumableCapacityCollection capacities = new CConsumableCapacityCollection();
				CConsumableCapacity toner = new CConsumableCapacity();
				toner.PrinterModel = MODEL;
				toner.ConsumableName = "Black Toner";
				toner.Capacity = 200;
				capacities.Add(toner);
				Assert.Equal(0, manager.UpdateConsumableCapacity(null, Xml(typeof(CConsumableCapacityCollection), capacities)));

				// The sample: 2 Mar 0.5 black units and 2 plain sheets, 4 Mar 1 unit and 5 sheets,
				// 7 Mar 1.5 units and 8 transparencies (no cost).
				Assert.Equal(0, new CUsageDataManager().ImportJAR("00:AA:BB:CC:DD:18", "Desk", "127.0.0.18", PrinterStandInProcess.SampleJobLog));
				Assert.Equal(0.27, Job("00:AA:BB:CC:DD:18", 2).JAT_TOTAL_JOB_COST, 6);
				Assert.Equal(0.02, Job("00:AA:BB:CC:DD:18", 2).JAT_MEDIA_COST, 6);
				Assert.Equal(1.05, Job("00:AA:BB:CC:DD:18", 4).JAT_TOTAL_JOB_COST, 6);
				Assert.Equal(1.5, Job("00:AA:BB:CC:DD:18", 7).JAT_TOTAL_JOB_COST, 6);

				CCostSettingsFile.SetIncludeMedia(MODEL, false);
				Assert.Equal(0, new CUsageDataManager().ImportJAR("00:AA:BB:CC:DD:19", "Hall", "127.0.0.19", PrinterStandInProcess.SampleJobLog));
				Assert.Equal(0.25, Job("00:AA:BB:CC:DD:19", 2).JAT_TOTAL_JOB_COST, 6);
				Assert.Equal(0, Job("00:AA:BB:CC:DD:19", 2).JAT_MEDIA_COST, 6);
			}
		}
	}
}
