/*
 * Reads and replaces printers' non-supplies costs in the NON_CONSUMABLE_COST table, passing them
 * as CNonSuppliesCostCollection XML. GetNonSuppliesCost serializes one printer's rows in
 * incurred-date order. UpdateNonSuppliesCost matches each incoming cost to a stored row by MAC,
 * name and date, then updates or adds it, deletes the named printers' unmatched rows and saves.
 * Both methods dispose their CUATTables in finally, and both read dates through IncurredDate.
 */
using System;
using System.Collections;
using System.Data;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Non-supplies costs of printers (NON_CONSUMABLE_COST): named costs incurred on a date.
	/// </summary>
	public class CNonSuppliesCostManager : INonSuppliesCostManager
	{
		public CNonSuppliesCostManager()
		{
		}

		/// <summary>
		/// The printer's costs by date, as CNonSuppliesCostCollection.Serialize XML.
		/// </summary>
		public int GetNonSuppliesCost(string printerMacAddress, out string nonSuppliesCost)
		{
			CNonSuppliesCostCollection costs = new CNonSuppliesCostCollection();
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.nonConsumableCostTableName });
			try
			{
				// The empty filter keeps every row, and the sort puts them oldest first. The MAC
				// must match exactly, case included.
				foreach(DataRow row in tables[CUATDataSet.nonConsumableCostTableName].Select("", CUATDataSet.nonConsumableCostTableColNameNcIncurredDate))
				{
					if(row[CUATDataSet.nonConsumableCostTableColNameMacAddress].ToString() == printerMacAddress)
					{
						CNonSuppliesCost cost = new CNonSuppliesCost();
						cost.MacAddress = printerMacAddress;
						cost.CostName = row[CUATDataSet.nonConsumableCostTableColNameNcCostName].ToString();
						// A null amount is reported as 0.
						cost.Cost = row.IsNull(CUATDataSet.nonConsumableCostTableColNameNcCost) ? 0 : Convert.ToDouble(row[CUATDataSet.nonConsumableCostTableColNameNcCost]);
						cost.IncurredDate = IncurredDate(row);
						costs.Add(cost);
					}
				}
			}
			finally
			{
				tables.Dispose();
			}
			nonSuppliesCost = costs.Serialize(null);
			return 0;
		}

		/// <summary>
		/// Makes the costs of each printer named in the CNonSuppliesCostCollection XML those of
		/// the collection: a cost of the same name and date gets the new amount, the printer's
		/// other stored costs are deleted and new ones added.
		/// </summary>
		public int UpdateNonSuppliesCost(string nonSuppliesCost)
		{
			CNonSuppliesCostCollection costs = CNonSuppliesCostCollection.DeSerialize(nonSuppliesCost, false);
			if(costs == null)
			{
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			}
			ArrayList printers = new ArrayList();
			foreach(CNonSuppliesCost cost in costs)
			{
				if(cost.MacAddress == null || cost.MacAddress == "")
				{
					// One cost without a MAC rejects the whole update before the table is opened,
					// so nothing is changed.
					return (int)ERRORCODES.ERR_INVALID_PARAMETER;
				}
				if(!printers.Contains(cost.MacAddress))
				{
					printers.Add(cost.MacAddress);
				}
			}
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.nonConsumableCostTableName });
			try
			{
				DataTable table = tables[CUATDataSet.nonConsumableCostTableName];
				ArrayList kept = new ArrayList();
				foreach(CNonSuppliesCost cost in costs)
				{
					DataRow row = null;
					foreach(DataRow stored in table.Rows)
					{
						// Deleted rows are skipped because reading their values throws. Added rows
						// are skipped so that two identical incoming costs both become new rows
						// rather than one matching the other.
						if(stored.RowState != DataRowState.Deleted && stored.RowState != DataRowState.Added
							&& stored[CUATDataSet.nonConsumableCostTableColNameMacAddress].ToString() == cost.MacAddress
							&& stored[CUATDataSet.nonConsumableCostTableColNameNcCostName].ToString() == cost.CostName
							&& IncurredDate(stored) == cost.IncurredDate)
						{
							// When several stored rows match, the last one wins.
							row = stored;
						}
					}
					if(row == null)
					{
						row = table.NewRow();
						row[CUATDataSet.nonConsumableCostTableColNameMacAddress] = cost.MacAddress;
						row[CUATDataSet.nonConsumableCostTableColNameNcCostName] = cost.CostName;
						row[CUATDataSet.nonConsumableCostTableColNameNcIncurredDate] = cost.IncurredDate;
						row[CUATDataSet.nonConsumableCostTableColNameNcCost] = cost.Cost;
						table.Rows.Add(row);
					}
					else if(row.IsNull(CUATDataSet.nonConsumableCostTableColNameNcCost) || Convert.ToDouble(row[CUATDataSet.nonConsumableCostTableColNameNcCost]) != cost.Cost)
					{
						// The amount is only written when it differs, so unchanged rows have
						// nothing to save.
						row[CUATDataSet.nonConsumableCostTableColNameNcCost] = cost.Cost;
					}
					kept.Add(row);
				}
				// Select() returns a snapshot without deleted rows, so rows can be deleted inside
				// the loop. For example, if printer A has Toner/Jan and Service/Feb stored and the
				// XML holds only Service/Feb, Service/Feb is updated and Toner/Jan is deleted.
				// Printers absent from the XML keep all their costs.
				foreach(DataRow stored in table.Select())
				{
					if(printers.Contains(stored[CUATDataSet.nonConsumableCostTableColNameMacAddress].ToString()) && !kept.Contains(stored))
					{
						stored.Delete();
					}
				}
				tables.Save(CUATDataSet.nonConsumableCostTableName);
			}
			finally
			{
				tables.Dispose();
			}
			return 0;
		}

		private static DateTime IncurredDate(DataRow row)
		{
			// A null date reads as DateTime.MinValue, which lets a cost with no date match a
			// stored row with none.
			return row.IsNull(CUATDataSet.nonConsumableCostTableColNameNcIncurredDate) ? DateTime.MinValue : (DateTime)row[CUATDataSet.nonConsumableCostTableColNameNcIncurredDate];
		}
	}
}
