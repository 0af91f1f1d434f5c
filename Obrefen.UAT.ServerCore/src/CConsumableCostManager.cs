using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Supplies costs (COST_TABLE: one row per model, supply and effective date), capacities
	/// (CAPACITY_CONSTANT), and from CostSettings.xml the cost URL and media flag of a model and
	/// the server currency. The current cost of a supply is the row with the latest effective
	/// date not after now; a row dated later is its new cost.
	/// </summary>
	public class CConsumableCostManager : IConsumableCostManager
	{
		/// <summary>
		/// Name of the marker row that carries a model's "include media cost" flag.
		/// </summary>
		public const string INCLUDE_MEDIA = "INCLUDE_MEDIA";

		public CConsumableCostManager()
		{
		}

		/// <summary>
		/// The model's supplies as an XmlSerializer CConsumableCostCollection, ending with the
		/// INCLUDE_MEDIA marker row.
		/// </summary>
		public int GetCurrentCost(string lngCode, string printerModel, out string currentCost)
		{
			CConsumableCostCollection costs = new CConsumableCostCollection();
			AddCosts(costs, printerModel);
			CCostSettingsFile.ModelCostSettings settings = CCostSettingsFile.Load().GetModel(printerModel);
			CConsumableCost marker = new CConsumableCost();
			marker.ConsumableName = INCLUDE_MEDIA;
			marker.ConsumableMedia = (settings == null) ? true : settings.includeMedia;
			marker.PrinterModel = printerModel;
			costs.Add(marker);
			currentCost = CPrinterGroupManager.Serialize(typeof(CConsumableCostCollection), costs);
			return 0;
		}

		/// <summary>
		/// The supplies of several models (strings) in one CConsumableCostCollection.
		/// </summary>
		public int GetCurrentCost(string lngCode, ArrayList printerModels, out string currentCost)
		{
			CConsumableCostCollection costs = new CConsumableCostCollection();
			foreach(object printerModel in printerModels)
			{
				AddCosts(costs, (string)printerModel);
			}
			currentCost = CPrinterGroupManager.Serialize(typeof(CConsumableCostCollection), costs);
			return 0;
		}

		/// <summary>
		/// Stores the NewCost and Quantity of each row (XmlSerializer CConsumableCostCollection)
		/// from its EffectiveDate; a row of that model, supply and date is overwritten. The
		/// INCLUDE_MEDIA marker sets the rows' model's media flag.
		/// </summary>
		public int UpdateNewCost(string lngCode, string newCost)
		{
			CConsumableCostCollection costs = (CConsumableCostCollection)new XmlSerializer(typeof(CConsumableCostCollection)).Deserialize(new StringReader(newCost));
			string model = null;
			CConsumableCost marker = null;
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.consumableCostTableName });
			try
			{
				DataTable table = tables[CUATDataSet.consumableCostTableName];
				foreach(CConsumableCost cost in costs)
				{
					if(cost.ConsumableName == INCLUDE_MEDIA)
					{
						marker = cost;
						continue;
					}
					if(cost.PrinterModel == null || cost.PrinterModel == "" || cost.ConsumableName == null || cost.NewCost < 0)
					{
						return (int)ERRORCODES.ERR_SUPP_COST_UPDATE_FAILED;
					}
					model = cost.PrinterModel;
					DataRow row = null;
					foreach(DataRow stored in table.Rows)
					{
						if(IsSupply(stored, cost.PrinterModel, cost.ConsumableName, cost.ConsumableMedia)
							&& EffectiveDate(stored) == cost.EffectiveDate)
						{
							row = stored;
						}
					}
					if(row == null)
					{
						row = table.NewRow();
						row[CUATDataSet.consumableCostTableColNamePrinterModel] = cost.PrinterModel;
						row[CUATDataSet.consumableCostTableColNameCtConsuName] = cost.ConsumableName;
						row[CUATDataSet.consumableCostTableColNameCtConsuIsMedia] = cost.ConsumableMedia;
						row[CUATDataSet.consumableCostTableColNameCtEffectiveDate] = cost.EffectiveDate;
						table.Rows.Add(row);
					}
					SetIfChanged(row, CUATDataSet.consumableCostTableColNameCtBaseMedia, (cost.CustomBaseType == null) ? "" : cost.CustomBaseType);
					SetIfChanged(row, CUATDataSet.consumableCostTableColNameCtCost, cost.NewCost);
					SetIfChanged(row, CUATDataSet.consumableCostTableColNameCtQnty, (int)cost.Quantity);
				}
				tables.Save(CUATDataSet.consumableCostTableName);
			}
			finally
			{
				tables.Dispose();
			}
			if(marker != null && model != null)
			{
				CCostSettingsFile.SetIncludeMedia(model, marker.ConsumableMedia);
			}
			return 0;
		}

		/// <summary>
		/// Stores the capacities (XmlSerializer CConsumableCapacityCollection) by model, supply
		/// and media flag.
		/// </summary>
		public int UpdateConsumableCapacity(string lngCode, string capacityConsts)
		{
			CConsumableCapacityCollection capacities = (CConsumableCapacityCollection)new XmlSerializer(typeof(CConsumableCapacityCollection)).Deserialize(new StringReader(capacityConsts));
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.capacityConstantTableName });
			try
			{
				DataTable table = tables[CUATDataSet.capacityConstantTableName];
				foreach(CConsumableCapacity capacity in capacities)
				{
					DataRow row = null;
					foreach(DataRow stored in table.Rows)
					{
						if(stored[CUATDataSet.capacityConstantTableColNamePrinterModel].ToString() == capacity.PrinterModel
							&& stored[CUATDataSet.capacityConstantTableColNameCcConsuName].ToString() == capacity.ConsumableName
							&& Flag(stored, CUATDataSet.capacityConstantTableColNameCtConsuIsMedia) == capacity.IsConsumableMedia)
						{
							row = stored;
						}
					}
					if(row == null)
					{
						row = table.NewRow();
						row[CUATDataSet.capacityConstantTableColNamePrinterModel] = capacity.PrinterModel;
						row[CUATDataSet.capacityConstantTableColNameCcConsuName] = capacity.ConsumableName;
						row[CUATDataSet.capacityConstantTableColNameCtConsuIsMedia] = capacity.IsConsumableMedia;
						table.Rows.Add(row);
					}
					SetIfChanged(row, CUATDataSet.capacityConstantTableColNameCcCapacity, capacity.Capacity);
				}
				tables.Save(CUATDataSet.capacityConstantTableName);
			}
			finally
			{
				tables.Dispose();
			}
			return 0;
		}

		/// <summary>
		/// The URL of the model's supplies cost file, "" when none is set.
		/// </summary>
		public int GetConsumableCostURL(string printerModel, out string url)
		{
			CCostSettingsFile.ModelCostSettings settings = CCostSettingsFile.Load().GetModel(printerModel);
			url = (settings == null || settings.costURL == null) ? "" : settings.costURL;
			return 0;
		}

		/// <summary>
		/// The server currency symbol and code.
		/// </summary>
		public int GetServerCurrency(out string symbol, out string code)
		{
			CCostSettingsFile settings = CCostSettingsFile.Load();
			symbol = settings.currencySymbol;
			code = settings.currencyCode;
			return 0;
		}

		/// <summary>
		/// Adds the model's supplies, by name and media flag: Cost, Quantity and base media of the
		/// current row; NewCost and EffectiveDate of the earliest later row, else NewCost -1 and
		/// the current row's date.
		/// </summary>
		private static void AddCosts(CConsumableCostCollection costs, string printerModel)
		{
			DateTime now = DateTime.Now;
			SortedList current = new SortedList();
			Hashtable later = new Hashtable();
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.consumableCostTableName });
			try
			{
				foreach(DataRow row in tables[CUATDataSet.consumableCostTableName].Rows)
				{
					if(row[CUATDataSet.consumableCostTableColNamePrinterModel].ToString() != printerModel)
					{
						continue;
					}
					string key = row[CUATDataSet.consumableCostTableColNameCtConsuName].ToString() + "\n" + Flag(row, CUATDataSet.consumableCostTableColNameCtConsuIsMedia);
					DateTime date = EffectiveDate(row);
					if(date <= now)
					{
						if(current[key] == null || EffectiveDate((DataRow)current[key]) <= date)
						{
							current[key] = row;
						}
					}
					else
					{
						if(later[key] == null || EffectiveDate((DataRow)later[key]) > date)
						{
							later[key] = row;
						}
						if(!current.ContainsKey(key))
						{
							current[key] = null;
						}
					}
				}
			}
			finally
			{
				tables.Dispose();
			}
			foreach(string key in current.Keys)
			{
				DataRow currentRow = (DataRow)current[key];
				DataRow laterRow = (DataRow)later[key];
				DataRow row = (currentRow != null) ? currentRow : laterRow;
				CConsumableCost cost = new CConsumableCost();
				cost.PrinterModel = printerModel;
				cost.ConsumableName = row[CUATDataSet.consumableCostTableColNameCtConsuName].ToString();
				cost.ConsumableMedia = Flag(row, CUATDataSet.consumableCostTableColNameCtConsuIsMedia);
				cost.SuppliesType = cost.ConsumableMedia ? "Media" : "Non-Media";
				cost.CustomBaseType = row[CUATDataSet.consumableCostTableColNameCtBaseMedia].ToString();
				cost.Quantity = row.IsNull(CUATDataSet.consumableCostTableColNameCtQnty) ? 0 : Convert.ToUInt32(row[CUATDataSet.consumableCostTableColNameCtQnty]);
				cost.Cost = (currentRow == null) ? 0 : Cost(currentRow);
				cost.NewCost = (laterRow == null) ? -1 : Cost(laterRow);
				cost.EffectiveDate = EffectiveDate((laterRow == null) ? currentRow : laterRow);
				costs.Add(cost);
			}
		}

		private static DateTime EffectiveDate(DataRow row)
		{
			return row.IsNull(CUATDataSet.consumableCostTableColNameCtEffectiveDate) ? DateTime.MinValue : (DateTime)row[CUATDataSet.consumableCostTableColNameCtEffectiveDate];
		}

		private static double Cost(DataRow row)
		{
			return row.IsNull(CUATDataSet.consumableCostTableColNameCtCost) ? 0 : Convert.ToDouble(row[CUATDataSet.consumableCostTableColNameCtCost]);
		}

		private static bool IsSupply(DataRow row, string printerModel, string consumableName, bool isMedia)
		{
			return row.RowState != DataRowState.Deleted
				&& row[CUATDataSet.consumableCostTableColNamePrinterModel].ToString() == printerModel
				&& row[CUATDataSet.consumableCostTableColNameCtConsuName].ToString() == consumableName
				&& Flag(row, CUATDataSet.consumableCostTableColNameCtConsuIsMedia) == isMedia;
		}

		private static void SetIfChanged(DataRow row, string column, object value)
		{
			if(!row[column].Equals(value))
			{
				row[column] = value;
			}
		}

		private static bool Flag(DataRow row, string column)
		{
			return !row.IsNull(column) && Convert.ToBoolean(row[column]);
		}
	}
}
