using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// One job-data download run on a background thread: for each printer, fetches its
	/// job-accounting XML (a CUsageRecordCollection) from http://printer-IP:port/jobaccounting.xml,
	/// prices the records not stored yet (PriceJobs) and stores them through CUATImportManager,
	/// sets the printer's download dates, writes the CSV export when enabled, and leaves the
	/// printer's JOB_DATA_DOWNLOAD_STATUS in the status file ("download:MAC"). The cancel flag
	/// there ("cancel") stops the run.
	/// </summary>
	internal class CJobDataDownload
	{
		/// <summary>The path of the job-accounting file on the printer's web server.</summary>
		public const string JOB_LOG_PATH = "/jobaccounting.xml";
		/// <summary>Milliseconds a printer's web server may take.</summary>
		public const int HTTP_TIMEOUT = 10000;

		/// <summary>Status file key prefix of a printer's download status, followed by its MAC.</summary>
		public const string STATUS_KEY = "download:";
		/// <summary>Status file key of the cancel flag.</summary>
		public const string CANCEL_KEY = "cancel";

		/// <summary>JOB_DATA_DOWNLOAD_STATUS values (the client's Constants.cs).</summary>
		public const int PROGRESS = 0, FAILURE = 1, COMPLETE = 2, DATE_MISMATCH = 3, NO_RECORDS = 4, DISABLED = 5, CANCELLED = 6;

		/// <summary>
		/// The job log's fields of non-media supplies used, each with the word (lower case) that
		/// names its supply.
		/// </summary>
		private static readonly string[,] SUPPLIES_USED = new string[,] {
			{ "JAT_STD_CYAN_USED", "cyan" }, { "JAT_STD_MAGENTA_USED", "magenta" }, { "JAT_STD_YELLOW_USED", "yellow" },
			{ "JAT_STD_BLACK_USED", "black" }, { "JAT_STD_MAINT_KIT_USED", "maintenance kit" },
			{ "JAT_HI_CAP_CYAN_USED", "cyan" }, { "JAT_HI_CAP_MAGENTA_USED", "magenta" }, { "JAT_HI_CAP_YELLOW_USED", "yellow" },
			{ "JAT_HI_CAP_BLACK_USED", "black" }, { "JAT_HI_CAP_MAINT_KIT_USED", "maintenance kit" }, { "JAT_STAPLES_USED", "staple" } };
		/// <summary>The word (lower case) in the name of a high-capacity supply.</summary>
		private const string HI_CAP = "hi-cap";

		private ArrayList m_printers;

		/// <summary>
		/// A run over the given PRINTER rows' { MAC, IP, model } of downloadable printers.
		/// </summary>
		public CJobDataDownload(ArrayList printers)
		{
			m_printers = printers;
		}

		/// <summary>
		/// Marks every printer in progress, then downloads on a background thread.
		/// </summary>
		public void Start()
		{
			CUATStatusFile status = new CUATStatusFile();
			try
			{
				foreach(string[] printer in m_printers)
				{
					status[STATUS_KEY + printer[0]] = PROGRESS + " " + Process.GetCurrentProcess().Id;
				}
			}
			finally
			{
				status.Close();
			}
			Thread downloadThread = new Thread(new ThreadStart(Run));
			downloadThread.IsBackground = true;
			downloadThread.Start();
		}

		private void Run()
		{
			foreach(string[] printer in m_printers)
			{
				int result;
				try
				{
					result = Download(printer[0], printer[1], printer[2]);
				}
				catch(Exception)
				{
					result = FAILURE;
				}
				CUATStatusFile.Write(STATUS_KEY + printer[0], result.ToString());
			}
		}

		private static bool Cancelled()
		{
			return CUATStatusFile.Read(CANCEL_KEY) != null;
		}

		/// <summary>
		/// Downloads one printer; returns its JOB_DATA_DOWNLOAD_STATUS.
		/// </summary>
		private int Download(string macAddress, string ipAddress, string model)
		{
			if(Cancelled())
				return CANCELLED;
			CSNMPSettings settings = CSNMPSettings.Load();
			CUsageRecordCollection records = CUsageRecordCollection.DeSerialize(Fetch(ipAddress, settings.httpPort), false);
			if(records == null)
				return FAILURE;
			if(Cancelled())
				return CANCELLED;

			Hashtable stored = new Hashtable();
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.usageDataTableName });
			try
			{
				foreach(DataRow row in tables[CUATDataSet.usageDataTableName].Rows)
				{
					if(string.Compare(row[CUATDataSet.usageDataTableColNameMacAddress].ToString(), macAddress, true) == 0 && !row.IsNull(CUATDataSet.usageDataTableColNameJatStartTime))
						stored[((DateTime)row[CUATDataSet.usageDataTableColNameJatStartTime]).ToString("s")] = true;
				}
			}
			finally
			{
				tables.Dispose();
			}

			CUsageRecordCollection newRecords = new CUsageRecordCollection();
			DateTime lastJob = DateTime.MinValue;
			bool futureJob = false;
			foreach(CUsageRecord record in records)
			{
				record.MAC_ADDRESS = macAddress;
				if(record.PRINTER_MODEL == null || record.PRINTER_MODEL == "")
					record.PRINTER_MODEL = model;
				string key = record.JAT_START_TIME.ToString("s");
				if(stored[key] == null)
				{
					stored[key] = true;
					newRecords.Add(record);
					if(record.JAT_START_TIME > lastJob)
						lastJob = record.JAT_START_TIME;
					// A job that starts after tomorrow comes from a printer whose clock is wrong.
					if(record.JAT_START_TIME > DateTime.Now.AddDays(1))
						futureJob = true;
				}
			}
			if(newRecords.Count > 0)
			{
				PriceJobs(newRecords, model);
				if(new CUATImportManager().UpdateDataBase(newRecords) != 0)
					return FAILURE;
				if(settings.csvEnabled)
					WriteCsv(settings.csvFolder, macAddress, newRecords);
			}
			SetDownloadDates(macAddress, newRecords.Count > 0 ? lastJob : DateTime.MinValue);
			if(newRecords.Count == 0)
				return NO_RECORDS;
			return futureJob ? DATE_MISMATCH : COMPLETE;
		}

		/// <summary>
		/// Sets each job's JAT_TOTAL_JOB_COST and JAT_MEDIA_COST from the supplies costs of the
		/// printer model (COST_TABLE, CAPACITY_CONSTANT and the model's include-media flag), in
		/// place of the costs the job log carries.
		/// </summary>
		internal static void PriceJobs(CUsageRecordCollection jobs, string model)
		{
			// The rule: a supply costs (used / capacity) * (cost / quantity) for a job, with the
			// cost and quantity of the supply's row in effect on the job's date (the latest row
			// dated on or before that day; for a job older than all its rows, the earliest row),
			// its capacity (1 when none is set) and a quantity of 0 taken as 1. A non-media supply
			// is used as the job log's SUPPLIES_USED fields whose word its name holds: the Hi-Cap
			// fields when its name holds "Hi-Cap", else the standard ones. A media supply named
			// as the job's media type is used once a sheet printed. The job cost is the supplies'
			// cost plus the media cost; a model whose include-media flag is off gets media cost 0.
			CCostSettingsFile.ModelCostSettings settings = CCostSettingsFile.Load().GetModel(model);
			bool includeMedia = (settings == null) ? true : settings.includeMedia;
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.consumableCostTableName, CUATDataSet.capacityConstantTableName });
			try
			{
				Hashtable capacities = new Hashtable();
				foreach(DataRow row in tables[CUATDataSet.capacityConstantTableName].Rows)
				{
					if(row[CUATDataSet.capacityConstantTableColNamePrinterModel].ToString() == model && !row.IsNull(CUATDataSet.capacityConstantTableColNameCcCapacity))
						capacities[row[CUATDataSet.capacityConstantTableColNameCcConsuName].ToString() + "\n" + Flag(row, CUATDataSet.capacityConstantTableColNameCtConsuIsMedia)] = Convert.ToDouble(row[CUATDataSet.capacityConstantTableColNameCcCapacity]);
				}
				DataRow[] costs = tables[CUATDataSet.consumableCostTableName].Select("", CUATDataSet.consumableCostTableColNameCtEffectiveDate);
				foreach(CUsageRecord job in jobs)
				{
					// Oldest row first: the first row of a supply, then each one in effect by the job's day.
					Hashtable inEffect = new Hashtable();
					foreach(DataRow row in costs)
					{
						string supply = row[CUATDataSet.consumableCostTableColNameCtConsuName].ToString() + "\n" + Flag(row, CUATDataSet.consumableCostTableColNameCtConsuIsMedia);
						if(row[CUATDataSet.consumableCostTableColNamePrinterModel].ToString() == model && (inEffect[supply] == null
							|| row.IsNull(CUATDataSet.consumableCostTableColNameCtEffectiveDate)
							|| ((DateTime)row[CUATDataSet.consumableCostTableColNameCtEffectiveDate]).Date <= job.JAT_START_TIME.Date))
							inEffect[supply] = row;
					}
					double suppliesCost = 0, mediaCost = 0;
					foreach(string supply in inEffect.Keys)
					{
						DataRow row = (DataRow)inEffect[supply];
						string name = row[CUATDataSet.consumableCostTableColNameCtConsuName].ToString().ToLower();
						double quantity = row.IsNull(CUATDataSet.consumableCostTableColNameCtQnty) ? 0 : Convert.ToDouble(row[CUATDataSet.consumableCostTableColNameCtQnty]);
						double capacity = (capacities[supply] == null) ? 0 : (double)capacities[supply];
						double unitCost = (row.IsNull(CUATDataSet.consumableCostTableColNameCtCost) ? 0 : Convert.ToDouble(row[CUATDataSet.consumableCostTableColNameCtCost]))
							/ (quantity > 0 ? quantity : 1) / (capacity > 0 ? capacity : 1);
						if(Flag(row, CUATDataSet.consumableCostTableColNameCtConsuIsMedia))
						{
							if(string.Compare(name, job.JAT_MEDIA_TYPE, true) == 0)
								mediaCost += job.JAT_SHEETS_PRINTED * unitCost;
							continue;
						}
						for(int i = 0; i < SUPPLIES_USED.GetLength(0); i++)
						{
							if(name.IndexOf(SUPPLIES_USED[i, 1]) >= 0 && (name.IndexOf(HI_CAP) >= 0) == SUPPLIES_USED[i, 0].StartsWith("JAT_HI_CAP_"))
								suppliesCost += Convert.ToDouble(typeof(CUsageRecord).GetProperty(SUPPLIES_USED[i, 0]).GetValue(job, null)) * unitCost;
						}
					}
					job.JAT_MEDIA_COST = includeMedia ? mediaCost : 0;
					job.JAT_TOTAL_JOB_COST = suppliesCost + job.JAT_MEDIA_COST;
				}
			}
			finally
			{
				tables.Dispose();
			}
		}

		private static bool Flag(DataRow row, string column)
		{
			return !row.IsNull(column) && Convert.ToBoolean(row[column]);
		}

		/// <summary>
		/// The printer's job-accounting file; a web error is thrown.
		/// </summary>
		private static string Fetch(string ipAddress, int port)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + ipAddress + ":" + port + JOB_LOG_PATH);
			request.Proxy = null;	// printers are asked directly, never through a proxy
			request.Timeout = HTTP_TIMEOUT;
			request.ReadWriteTimeout = HTTP_TIMEOUT;
			using(HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using(StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// Sets the printer's last download date to now and, when new jobs came, its last job date.
		/// </summary>
		private static void SetDownloadDates(string macAddress, DateTime lastJob)
		{
			CUATTables tables = new CUATTables(new string[] { CUATDataSet.printerTableName });
			try
			{
				DataRow printer = tables[CUATDataSet.printerTableName].Rows.Find(macAddress);
				if(printer == null)
					return;
				printer[CUATDataSet.prnTableColNameLastDownloadDate] = DateTime.Now;
				if(lastJob != DateTime.MinValue && (printer.IsNull(CUATDataSet.prnTableColNameLastJobDate) || (DateTime)printer[CUATDataSet.prnTableColNameLastJobDate] < lastJob))
					printer[CUATDataSet.prnTableColNameLastJobDate] = lastJob;
				tables.Save(CUATDataSet.printerTableName);
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Writes the new records to folder/MAC_yyyyMMddHHmmss.csv: a header of the CUsageRecord
		/// property names, then one line a record (dates and numbers in en-US form).
		/// </summary>
		private static void WriteCsv(string folder, string macAddress, CUsageRecordCollection records)
		{
			CultureInfo us = new CultureInfo("en-US", false);
			Directory.CreateDirectory(folder);
			PropertyInfo[] properties = typeof(CUsageRecord).GetProperties(BindingFlags.Public | BindingFlags.Instance);
			StringBuilder text = new StringBuilder();
			for(int i = 0; i < properties.Length; i++)
				text.Append(i > 0 ? "," : "").Append(properties[i].Name);
			text.Append("\r\n");
			foreach(CUsageRecord record in records)
			{
				for(int i = 0; i < properties.Length; i++)
				{
					object value = properties[i].GetValue(record, null);
					string field = value == null ? "" : Convert.ToString(value, us);
					if(field.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
						field = "\"" + field.Replace("\"", "\"\"") + "\"";
					text.Append(i > 0 ? "," : "").Append(field);
				}
				text.Append("\r\n");
			}
			string fileName = macAddress.Replace(":", "") + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
			File.WriteAllText(Path.Combine(folder, fileName), text.ToString());
		}
	}
}
