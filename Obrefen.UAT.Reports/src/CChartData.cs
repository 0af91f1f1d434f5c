using System;
using System.Collections;
using System.Data;
using System.Globalization;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// The axis choices of chart templates (keys of the client's string table) and the sums of a
	/// Y measure per X category over usage rows (JOB_ACC_TABLE) and non-supplies cost rows
	/// (NON_CONSUMABLE_COST).
	/// </summary>
	public class CChartData
	{
		/// <summary>
		/// X axis choices: time buckets and the fields usage is grouped by.
		/// </summary>
		public static readonly string[] X_AXIS = new string[] {
			"UAT3_CHART_HOURLY", "UAT3_CHART_DAILY", "UAT3_CHART_WEEKLY", "UAT3_CHART_MONTHLY", "UAT3_CHART_YEARLY",
			"UAT3_CHART_USER", "UAT3_CHART_PRINTER", "UAT3_CHART_PROTOCOL", "UAT3_CHART_MEDIATYPE",
			"UAT3_CHART_MEDIASIZE", "UAT3_CHART_HOSTNAME" };

		/// <summary>
		/// Y axis choices: what is summed.
		/// </summary>
		public static readonly string[] Y_AXIS = new string[] {
			"UAT3_CHART_JOBSPRINTED", "UAT3_CHART_SHEETSPRINTED", "UAT3_CHART_SIDESPRINTED",
			"UAT3_CHART_COLOR_JOBS", "UAT3_CHART_MONO_JOBS", "UAT3_CHART_COLOR_SHEETS", "UAT3_CHART_MONO_SHEETS",
			"UAT3_CHART_JOBCOST", "UAT3_CHART_MEDIACOST", "UAT3_CHART_SUPPLIESCOST", "UAT3_CHART_NONSUPPLIESCOST",
			"UAT3_CHART_CYAN_USED", "UAT3_CHART_MAGENTA_USED", "UAT3_CHART_YELLOW_USED", "UAT3_CHART_BLACK_USED" };

		private const string NONSUPPLIES = "UAT3_CHART_NONSUPPLIESCOST";

		private Hashtable m_printerNames;

		/// <param name="printerNames">Printer names by MAC address, for the PRINTER axis.</param>
		public CChartData(Hashtable printerNames)
		{
			m_printerNames = printerNames;
		}

		/// <summary>
		/// The sorted categories that the rows of all series fall in; a chart without X axis (pie)
		/// has the single category "".
		/// </summary>
		public string[] GetCategories(string xAxis, ArrayList seriesRows, ArrayList seriesCostRows)
		{
			ArrayList categories = new ArrayList();
			for(int s = 0; s < seriesRows.Count; s++)
			{
				foreach(DataRow row in (ArrayList)seriesRows[s])
					AddCategory(categories, Category(xAxis, row, false));
				foreach(DataRow row in (ArrayList)seriesCostRows[s])
				{
					string category = Category(xAxis, row, true);
					if(category != null)
						AddCategory(categories, category);
				}
			}
			categories.Sort(StringComparer.Ordinal);
			return (string[])categories.ToArray(typeof(string));
		}

		/// <summary>
		/// The sum of the Y measure per category.
		/// </summary>
		public double[] GetValues(string xAxis, string yAxis, string[] categories, ArrayList rows, ArrayList costRows)
		{
			double[] values = new double[categories.Length];
			if(yAxis == NONSUPPLIES)
			{
				foreach(DataRow row in costRows)
				{
					int index = Array.IndexOf(categories, Category(xAxis, row, true));
					if(index >= 0)
						values[index] += Number(row["NC_COST"]);
				}
				return values;
			}
			foreach(DataRow row in rows)
			{
				int index = Array.IndexOf(categories, Category(xAxis, row, false));
				if(index >= 0)
					values[index] += Measure(yAxis, row);
			}
			return values;
		}

		/// <summary>
		/// True when the job used any colour toner.
		/// </summary>
		public static bool IsColorJob(DataRow row)
		{
			return Number(row["JAT_STD_CYAN_USED"]) + Number(row["JAT_HI_CAP_CYAN_USED"])
				+ Number(row["JAT_STD_MAGENTA_USED"]) + Number(row["JAT_HI_CAP_MAGENTA_USED"])
				+ Number(row["JAT_STD_YELLOW_USED"]) + Number(row["JAT_HI_CAP_YELLOW_USED"]) > 0;
		}

		/// <summary>
		/// A column value as a number, 0 for DBNull.
		/// </summary>
		public static double Number(object value)
		{
			if(value == null || value == DBNull.Value)
				return 0;
			return Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}

		private static void AddCategory(ArrayList categories, string category)
		{
			if(!categories.Contains(category))
				categories.Add(category);
		}

		/// <summary>
		/// The category of a usage row, or of a non-supplies cost row (null when that axis does not
		/// apply to cost rows).
		/// </summary>
		private string Category(string xAxis, DataRow row, bool isCostRow)
		{
			string dateColumn = isCostRow ? "NC_INCURRED_DATE" : "JAT_START_TIME";
			switch(xAxis)
			{
				case "UAT3_CHART_HOURLY":
					return Date(row[dateColumn]).ToString("HH:00", CultureInfo.InvariantCulture);
				case "UAT3_CHART_DAILY":
					return Date(row[dateColumn]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				case "UAT3_CHART_WEEKLY":
					DateTime day = Date(row[dateColumn]).Date;
					return day.AddDays(-(((int)day.DayOfWeek + 6) % 7)).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				case "UAT3_CHART_MONTHLY":
					return Date(row[dateColumn]).ToString("yyyy-MM", CultureInfo.InvariantCulture);
				case "UAT3_CHART_YEARLY":
					return Date(row[dateColumn]).ToString("yyyy", CultureInfo.InvariantCulture);
				case "UAT3_CHART_PRINTER":
					string mac = row["MAC_ADDRESS"].ToString();
					return m_printerNames[mac] != null ? m_printerNames[mac].ToString() : mac;
			}
			if(isCostRow)
				return xAxis == null || xAxis == "" ? "" : null;
			switch(xAxis)
			{
				case "UAT3_CHART_USER":
					return row["USER_NAME"].ToString();
				case "UAT3_CHART_PROTOCOL":
					return row["JAT_PROTOCOL"].ToString();
				case "UAT3_CHART_MEDIATYPE":
					return row["JAT_MEDIA_TYPE"].ToString();
				case "UAT3_CHART_MEDIASIZE":
					return row["JAT_MEDIA_SIZE"].ToString();
				case "UAT3_CHART_HOSTNAME":
					return row["JAT_HOST_NAME"].ToString();
			}
			return "";
		}

		/// <summary>
		/// What one usage row adds to the Y measure.
		/// </summary>
		private static double Measure(string yAxis, DataRow row)
		{
			switch(yAxis)
			{
				case "UAT3_CHART_JOBSPRINTED":
					return 1;
				case "UAT3_CHART_SHEETSPRINTED":
					return Number(row["JAT_SHEETS_PRINTED"]);
				case "UAT3_CHART_SIDESPRINTED":
					return Number(row["JAT_SIDES_PRINTED"]);
				case "UAT3_CHART_COLOR_JOBS":
					return IsColorJob(row) ? 1 : 0;
				case "UAT3_CHART_MONO_JOBS":
					return IsColorJob(row) ? 0 : 1;
				case "UAT3_CHART_COLOR_SHEETS":
					return IsColorJob(row) ? Number(row["JAT_SHEETS_PRINTED"]) : 0;
				case "UAT3_CHART_MONO_SHEETS":
					return IsColorJob(row) ? 0 : Number(row["JAT_SHEETS_PRINTED"]);
				case "UAT3_CHART_JOBCOST":
					return Number(row["JAT_TOTAL_JOB_COST"]);
				case "UAT3_CHART_MEDIACOST":
					return Number(row["JAT_MEDIA_COST"]);
				case "UAT3_CHART_SUPPLIESCOST":
					return Number(row["JAT_TOTAL_JOB_COST"]) - Number(row["JAT_MEDIA_COST"]);
				case "UAT3_CHART_CYAN_USED":
					return Number(row["JAT_STD_CYAN_USED"]) + Number(row["JAT_HI_CAP_CYAN_USED"]);
				case "UAT3_CHART_MAGENTA_USED":
					return Number(row["JAT_STD_MAGENTA_USED"]) + Number(row["JAT_HI_CAP_MAGENTA_USED"]);
				case "UAT3_CHART_YELLOW_USED":
					return Number(row["JAT_STD_YELLOW_USED"]) + Number(row["JAT_HI_CAP_YELLOW_USED"]);
				case "UAT3_CHART_BLACK_USED":
					return Number(row["JAT_STD_BLACK_USED"]) + Number(row["JAT_HI_CAP_BLACK_USED"]);
			}
			return 0;
		}

		private static DateTime Date(object value)
		{
			return value == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
		}
	}
}
