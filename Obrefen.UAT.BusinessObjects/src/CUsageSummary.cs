using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// Totals of a usage query, shown under the grid. Travels as XmlSerializer XML (root
	/// CUsageSummary).
	/// </summary>
	public class CUsageSummary
	{
		/// <summary>Number of jobs.</summary>
		public int TotalJobs;
		/// <summary>Number of sheets.</summary>
		public int TotalSheets;
		/// <summary>Cost of all jobs.</summary>
		public double TotalCost;
		/// <summary>Average cost of a paper sheet.</summary>
		public double CostPerPaper;
		/// <summary>Average sheets of a job.</summary>
		public double SheetsPerJob;
		/// <summary>Average cost of a transparency sheet.</summary>
		public double CostPerTransparency;

		/// <summary>
		/// Creates an empty summary.
		/// </summary>
		public CUsageSummary()
		{
		}
	}
}
