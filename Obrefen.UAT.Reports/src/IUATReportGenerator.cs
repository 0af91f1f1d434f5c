namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Saved report definitions and the reports generated from them.
	/// </summary>
	public interface IUATReportGenerator
	{
		/// <summary>
		/// Names of the saved reports, as XmlSerializer(string[]).
		/// </summary>
		int GetAllReportNames(out string reportNames);

		/// <summary>
		/// Saves a report definition (CReportData XML) under its name, replacing one of that name.
		/// </summary>
		int SaveReport(string report);

		/// <summary>
		/// A saved report definition as CReportData XML.
		/// </summary>
		int GetReport(string reportName, out string report);

		/// <summary>
		/// Deletes a report definition that no schedule uses.
		/// </summary>
		int DeleteReport(string reportName);

		/// <summary>
		/// Runs a saved report between two en-US dates and gives back the report XML; the chart of a
		/// chart template travels as a CallContextString under callContextName.
		/// </summary>
		int GetGeneratedReport(string lngCode, bool isScheduledReport, string reportName, string startDate,
			string endDate, out string report, out int reportType, out string xmlReportFileName,
			out string chartFileName, out string callContextName);
	}
}
