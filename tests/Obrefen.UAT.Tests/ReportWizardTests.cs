using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.Client;
using Obrefen.UAT.Reports;
using Obrefen.UAT.ServerCore;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// The report wizards of the client's Reporting menu, run view by view in the main window's thread.
	/// </summary>
	public class ReportWizardTests
	{
		/// <summary>
		/// The wizard view of type T now open (the last one shown).
		/// </summary>
		private static T View<T>() where T : WinFormView
		{
			return Application.OpenForms.OfType<T>().LastOrDefault();
		}

		/// <summary>
		/// The lobby printer's usage, and a report "RepPrinters" of it.
		/// </summary>
		private static void ImportWithReport()
		{
			ClientTests.ImportLobbyPrinter();
			CReportData report = new CReportData();
			report.m_name = "RepPrinters";
			report.m_reportType = 2;
			report.m_reportTemplate = new CTemplate("PRINTER_USAGE_TEMPLATE", 0);
			report.m_media = new string[] { "All Media" };
			report.m_protocol = new string[] { "All Protocols" };
			report.printers = new CReportPrinterDataCollection();
			report.printers.Add(new CReportPrinterData("00:AA:BB:CC:DD:41", "Lobby printer"));
			Assert.Equal(0, new CReportGenerator().SaveReport(report.Serialize(null)));
		}

		/// <summary>
		/// A printer report by groups offers the printers' model group; with the TCO template's 3 chart values, the
		/// list takes 18 groups (3 × 18 = 54 of the 56 rows a report may ask for), whether they are added one by
		/// one or with their root.
		/// </summary>
		[Fact]
		public void GroupReportOffersTheModelGroupsOfThePrinters()
		{
			using (ClientWindow window = new ClientWindow(delegate
			{
				ClientTests.ImportLobbyPrinter();
				for (int group = 1; group <= 18; group++)
					Assert.Equal(0, new CPrinterGroupManager().AddPrinterGroup("G" + group.ToString("00")));
			}))
			{
				window.Do(m =>
				{
					CReportsController.bIsNewReport = true;
					UIPManager.StartTask("ReportsWizard");
					// A printer report by groups, as the type page leaves it.
					CReportsController.reportData.m_reportType = 2;
					CReportsController.reportData.m_bIsGroupWise = true;
					((CReportsController)View<ReportsInitForm>().Controller).ShowNextStep();
					((CReportsController)View<ReportsCreateForm>().Controller).ShowNextStep();
					((CReportsController)View<ReportsTypeForm>().Controller).ShowNextStep();
				});
				ReportsPrintersSelectionForm page = window.Do(m => View<ReportsPrintersSelectionForm>());
				TreeView tree = ClientWindow.Field<TreeView>(page, "printersTreeView");
				ListBox list = ClientWindow.Field<ListBox>(page, "printersListBox");
				window.Do(m =>
				{
					tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(root => root.Nodes.Cast<TreeNode>()).FirstOrDefault(node => node.Text == "Model 1000 Series");
					ClientWindow.Field<Button>(page, "addButton").PerformClick();
				});
				Assert.Equal(new object[] { "Model 1000 Series" }, window.Do(m => list.Items.Cast<object>().ToArray()));

				Button add = window.Do(m => ClientWindow.Field<Button>(page, "addButton"));
				TreeNode custom = window.Do(m => tree.Nodes[1]);
				window.Do(m => Assert.Equal(enErrorCodes.NONE, ((CReportsController)page.Controller).GetTemplate("TCO_TEMPLATE", true)));
				// The custom root's 18 groups besides the model group: 19 are refused, with a message.
				window.Main.BeginInvoke(new MethodInvoker(() => { tree.SelectedNode = custom; add.PerformClick(); }));
				Assert.True(window.WaitFor(AnswerMessage, 30));
				Assert.Equal(1, window.Do(m => list.Items.Count));
				// One by one: the 17th is the last taken.
				window.Do(m =>
				{
					for (int group = 0; group < 17; group++)
					{
						tree.SelectedNode = custom.Nodes[group];
						add.PerformClick();
					}
				});
				Assert.Equal(18, window.Do(m => list.Items.Count));
				window.Main.BeginInvoke(new MethodInvoker(() => { tree.SelectedNode = custom.Nodes[17]; add.PerformClick(); }));
				Assert.True(window.WaitFor(AnswerMessage, 30));
				Assert.Equal(18, window.Do(m => list.Items.Count));
				window.Do(m => { ClientWindow.Field<Button>(page, "cancelButton").PerformClick(); });
			}
		}

		/// <summary>
		/// Answers OK to the program's message box ("Usage Analysis Tool") when one is open beside the wizard.
		/// </summary>
		private static bool AnswerMessage(CUATMainForm m)
		{
			Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Visible && form.Text == "Usage Analysis Tool");
			if (box != null)
				box.DialogResult = DialogResult.OK;
			return box != null;
		}

		[Fact]
		public void GroupReportOfAModelGroupHoldsThePrintersOfThatModel()
		{
			using (ServerFolder folder = new ServerFolder())
			{
				ClientTests.ImportLobbyPrinter();
				CReportData report = new CReportData();
				report.m_name = "RepGroups";
				report.m_reportType = 2;
				report.m_bIsGroupWise = true;
				report.m_reportTemplate = new CTemplate("PRINTER_USAGE_TEMPLATE", 0);
				report.m_media = new string[] { "All Media" };
				report.m_protocol = new string[] { "All Protocols" };
				report.groups = new CReportGroupDataCollection();
				report.groups.Add(new CReportGroupData("Model 1000 Series", true));
				Assert.Equal(0, new CReportGenerator().SaveReport(report.Serialize(null)));
				string xml, xmlFile, chartFile, callContextName;
				int reportType;
				Assert.Equal(0, new CReportGenerator().GetGeneratedReport("en", false, "RepGroups", "3/1/2026 12:00:00 AM", "3/31/2026 11:59:59 PM",
					out xml, out reportType, out xmlFile, out chartFile, out callContextName));
				Assert.Contains("<section name=\"Model 1000 Series\">", xml);
			}
		}

		[Fact]
		public void EditedScheduleTimingReplacesThePickedSchedule()
		{
			using (ClientWindow window = new ClientWindow(delegate
			{
				ImportWithReport();
				ReportSchedule schedule = new ReportSchedule();
				schedule.reportScheduleName = "RepPrinters: Weekly on Wednesday";
				schedule.reportName = "RepPrinters";
				schedule.printer = "default";
				schedule.scheduleOption.weeklyEnable = true;
				schedule.scheduleOption.weekly.Wed = true;
				Assert.Equal(0, new CReportSchedule().SaveReportSchedule(ReportSchedule.SerializeReportSchedule(schedule)));
			}))
			{
				// A report saved before, in the server's report folder.
				string saved = Path.Combine(Environment.CurrentDirectory, CReportSchedule.REPORT_FOLDER, "Q1.csv");
				Directory.CreateDirectory(Path.GetDirectoryName(saved));
				File.WriteAllText(saved, "");
				window.Do(m =>
				{
					UIPManager.StartTask("EditReportScheduleWizard");
					ClientWindow.Field<Button>(View<ReportScheduleInitForm>(), "nextButton").PerformClick();
					ClientWindow.Field<Button>(View<ReportScheduleEditForm>(), "nextButton").PerformClick();
					ReportScheduleOptionsForm options = View<ReportScheduleOptionsForm>();
					ClientWindow.Field<RadioButton>(options, "fortnightlyRadioButton").Checked = true;
					ClientWindow.Field<ComboBox>(options, "onDayComboBox").SelectedIndex = 5;
					// Mailed as well: the page's saving controls, the overwrite box with them, are off.
					ClientWindow.Field<CheckBox>(options, "mailCheckBox").Checked = true;
					ClientWindow.Field<Button>(options, "nextButton").PerformClick();
					ReportScheduleMailPrintAndSaveForm page = View<ReportScheduleMailPrintAndSaveForm>();
					Assert.False(ClientWindow.Field<CheckBox>(page, "overwriteFileCheckBox").Enabled);
					ClientWindow.Field<Button>(page, "backButton").PerformClick();
					// Saved instead, under the name of a report saved before: the saved names are offered, and the
					// overwrite box alone (no mail addresses) lets the page go on.
					options = View<ReportScheduleOptionsForm>();
					ClientWindow.Field<CheckBox>(options, "mailCheckBox").Checked = false;
					ClientWindow.Field<CheckBox>(options, "saveCheckBox").Checked = true;
					ClientWindow.Field<Button>(options, "nextButton").PerformClick();
					page = View<ReportScheduleMailPrintAndSaveForm>();
					ComboBox fileName = ClientWindow.Field<ComboBox>(page, "fileNameComboBox");
					Assert.Equal(new object[] { "Q1" }, fileName.Items.Cast<object>().ToArray());
					// Picking a saved name checks the overwrite box; unchecked, the page waits for it.
					fileName.Text = "Q1";
					CheckBox overwrite = ClientWindow.Field<CheckBox>(page, "overwriteFileCheckBox");
					Button next = ClientWindow.Field<Button>(page, "nextButton");
					overwrite.Checked = false;
					Assert.False(next.Enabled);
					overwrite.Checked = true;
					Assert.True(next.Enabled);
					next.PerformClick();
					ClientWindow.Field<Button>(View<ReportScheduleSummaryForm>(), "finishButton").PerformClick();
				});
				File.Delete(saved);
				string[] names = CScheduleConfigFile.GetReportScheduleNames();
				Assert.Single(names);
				Assert.Contains("Friday", names[0]);
				Assert.StartsWith("Q1.", CScheduleConfigFile.GetReportSchedule(names[0]).fileName);
			}
		}

		[Fact]
		public void ReportWithoutRecordsLeavesNoPageToSave()
		{
			using (ClientWindow window = new ClientWindow(ImportWithReport))
			{
				string page = Path.Combine(Environment.CurrentDirectory, "report_temp", "RepPrinters.html");
				File.Delete(page);
				window.Do(m =>
				{
					UIPManager.StartTask("ShowReportWizard");
					((CReportsController)View<ReportsInitForm>().Controller).ShowNextStep();
				});
				// March 2026, the month of the imported jobs.
				window.Do(m =>
				{
					ShowReportOptionsForm options = View<ShowReportOptionsForm>();
					TreeView reports = ClientWindow.Field<TreeView>(options, "reportsTreeView");
					reports.SelectedNode = reports.Nodes[0].Nodes.Cast<TreeNode>().First(node => node.Text == "RepPrinters");
					ClientWindow.Field<RadioButton>(options, "givenDatesRadioButton").Checked = true;
					ClientWindow.Field<DateTimePicker>(options, "fromDateTimePicker").Value = new DateTime(2026, 3, 1);
					ClientWindow.Field<DateTimePicker>(options, "toDateTimePicker").Value = new DateTime(2026, 3, 31);
					ClientWindow.Field<Button>(options, "nextButton").PerformClick();
				});
				Assert.True(window.WaitFor(m => File.Exists(page), 60));
				// Back, and the current month, which has no jobs.
				window.Do(m => ClientWindow.Field<Button>(View<ShowReportForm>(), "backButton").PerformClick());
				window.Do(m =>
				{
					ShowReportOptionsForm options = View<ShowReportOptionsForm>();
					ClientWindow.Field<RadioButton>(options, "currentMonthRadioButton").Checked = true;
					ClientWindow.Field<Button>(options, "nextButton").PerformClick();
				});
				Assert.True(window.WaitFor(m => Application.OpenForms.Cast<Form>().Any(f => f.Text == "Usage Analysis Tool"), 60));
				bool pageLeft = File.Exists(page);
				bool saveOffered = window.Do(m => ClientWindow.Field<Button>(View<ShowReportForm>(), "saveButton").Enabled);
				// The message runs in the report's thread: closed there, so that it does not hold the run.
				Form box = window.Do(m => Application.OpenForms.Cast<Form>().First(f => f.Text == "Usage Analysis Tool"));
				box.Invoke(new MethodInvoker(box.Close));
				window.Do(m => ClientWindow.Field<Button>(View<ShowReportForm>(), "closeButton").PerformClick());
				Assert.False(pageLeft);
				Assert.False(saveOffered);
			}
		}
	}
}
