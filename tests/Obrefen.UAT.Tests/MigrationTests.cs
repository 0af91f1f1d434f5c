/*
 * Checks UATConfig through IUATConfig: models set to discover read back, the supported list holds
 * the default model, and DisableDownloadSchedule turns off a download schedule saved beforehand
 * with CScheduleConfigFile.
 */
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.ServerCore;
using Obrefen.UAT.UATMigration;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// UATConfig, the setup program's access to the server's settings through ServerCore.
	/// </summary>
	public class MigrationTests
	{
		[Fact]
		public void ModelsSetToDiscoverAreReadBackAndDownloadsDisabled()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				IUATConfig config = new UATConfig();
				string[] models;
				int size;
				Assert.True(config.SetPrinterModelsToDiscover(new string[] { "Model 3500 Color" }, 1));
				Assert.True(config.GetPrinterModelsToDiscover(out models, out size));
				Assert.Equal(new string[] { "Model 3500 Color" }, models);
				Assert.True(config.GetSupportedPrinterModels(out models, out size));
				Assert.Contains("Model 1000 Series", models);

				JobDataDownloadSchedule schedule = new JobDataDownloadSchedule();
				// The empty group name is also the key the schedule is read back by below.
				schedule.printerGroupName = "";
				schedule.scheduleOption.enable = true;
				CScheduleConfigFile.SaveJobDataDownloadSchedule(schedule);
				Assert.True(config.DisableDownloadSchedule());
				Assert.False(CScheduleConfigFile.GetJobDataDownloadSchedule("").scheduleOption.enable);
			}
		}
	}
}
