/*
 * Exercises CReportPrinter's page drawing and the validation of report schedules. The page test
 * reaches private members by reflection: ReadLines loads the report XML, m_font is set by hand,
 * and OnPrintPage draws onto a Bitmap through a Graphics that stands in for the printer page, so
 * the output can be scanned pixel by pixel. The schedule test saves a report first, so the empty
 * schedule name is the only fault in the request.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.Reports;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// A report's printed page and the saving of report schedules (Reports).
	/// </summary>
	public class ReportOutputTests
	{
		[Fact]
		public void PrintedPage_HoldsTheWholeWidthOfTheTable()
		{
			// A 60-character job name makes the row wide, so the test shows whether the table's
			// right end stays on the page.
			string job = new string('W', 60);
			string xml = "<report><myImage/><title>Wide</title><template>PRINTER_USAGE_TEMPLATE</template><from>3/1/2024</from><to>3/31/2024</to>"
				+ "<section name='Hall printer'><columns><column>Printer Name</column><column>User Name</column><column>Job Name</column>"
				+ "<column>Start Time</column><column>Sheets Printed</column><column>Sides Printed</column><column>Media Type</column><column>Total Job Cost</column></columns>"
				+ "<row><value>Hall printer</value><value>bob</value><value>" + job + "</value><value>3/5/2024 10:00:00 AM</value>"
				+ "<value>3</value><value>6</value><value>Plain</value><value>1.5</value></row></section></report>";
			CReportPrinter printer = new CReportPrinter();
			BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
			typeof(CReportPrinter).GetMethod("ReadLines", flags).Invoke(printer, new object[] { xml });
			// A fixed 8-point monospaced font makes the drawn width depend only on the text.
			typeof(CReportPrinter).GetField("m_font", flags).SetValue(printer, new Font(FontFamily.GenericMonospace, 8));
			// The margin box runs from x 100 to 750 and from y 100 to 1000 on an 850 by 1100
			// sheet.
			Rectangle margins = new Rectangle(100, 100, 650, 900);
			using (Bitmap sheet = new Bitmap(850, 1100))
			{
				using (Graphics g = Graphics.FromImage(sheet))
				{
					g.Clear(Color.White);
					// The sender and the page settings are null; OnPrintPage gets only the
					// graphics and the two rectangles.
					typeof(CReportPrinter).GetMethod("OnPrintPage", flags).Invoke(printer, new object[] { null, new PrintPageEventArgs(g, margins, new Rectangle(0, 0, 850, 1100), null) });
				}
				// A line cut at the right margin leaves ink up to the margin area's last pixel columns.
				int right = 0;
				// Takes any pixel darker than brightness 0.8 as ink and keeps the rightmost such
				// column inside the margin box.
				for (int x = margins.Left; x < margins.Right; x++)
					for (int y = margins.Top; y < margins.Bottom; y++)
						if (sheet.GetPixel(x, y).GetBrightness() < 0.8f)
							right = x;
				// Right is 750, so ink must end between x 100 and 747, at least three columns
				// short of the edge.
				Assert.InRange(right, margins.Left, margins.Right - 3);
			}
		}

		[Fact]
		public void SaveReportSchedule_WithoutName_IsAnInvalidParameter()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				CReportData report = new CReportData();
				report.m_name = "Monthly";
				report.m_reportType = 2;
				report.m_reportTemplate = new CTemplate("PRINTER_USAGE_TEMPLATE", 0);
				// The report is saved first, so the schedule refers to an existing report.
				Assert.Equal(0, new CReportGenerator().SaveReport(report.Serialize(null)));
				ReportSchedule schedule = new ReportSchedule();
				schedule.reportScheduleName = "";
				schedule.reportName = "Monthly";

				Assert.Equal((int)ERRORCODES.ERR_INVALID_PARAMETER, new CReportSchedule().SaveReportSchedule(ReportSchedule.SerializeReportSchedule(schedule)));
			}
		}
	}
}
