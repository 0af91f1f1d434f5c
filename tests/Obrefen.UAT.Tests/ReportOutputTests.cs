using System;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.Reports;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// A report's printed page and the saving of report schedules (009).
	/// </summary>
	public class ReportOutputTests
	{
		[Fact]
		public void SaveReportSchedule_WithoutName_IsAnInvalidParameter()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				CReportData report = new CReportData();
				report.m_name = "Monthly";
				report.m_reportType = 2;
				report.m_reportTemplate = new CTemplate("PRINTER_USAGE_TEMPLATE", 0);
				Assert.Equal(0, new CReportGenerator().SaveReport(report.Serialize(null)));
				ReportSchedule schedule = new ReportSchedule();
				schedule.reportScheduleName = "";
				schedule.reportName = "Monthly";

				Assert.Equal((int)ERRORCODES.ERR_INVALID_PARAMETER, new CReportSchedule().SaveReportSchedule(ReportSchedule.SerializeReportSchedule(schedule)));
			}
		}
	}
}
