using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A cost of a printer other than supplies (a NON_CONSUMABLE_COST row).
	/// </summary>
	public class CNonSuppliesCost
	{
		/// <summary>Printer MAC address (MAC_ADDRESS).</summary>
		public string MacAddress = "";
		/// <summary>Cost name (NC_COST_NAME).</summary>
		public string CostName = "";
		/// <summary>Cost (NC_COST).</summary>
		public double Cost;
		/// <summary>Date the cost was incurred (NC_INCURRED_DATE).</summary>
		public DateTime IncurredDate;

		/// <summary>
		/// Creates an empty cost.
		/// </summary>
		public CNonSuppliesCost()
		{
		}
	}
}
