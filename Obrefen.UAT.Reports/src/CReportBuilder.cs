using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text;
using System.Xml;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.ServerCore;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Runs a report definition with its template over the usage data between two dates and makes
	/// the report XML (and, for chart templates, the chart as JPEG bytes).
	/// <code>
	/// &lt;report&gt;
	///   &lt;myImage/&gt;                  first child: the client writes the local chart file name here
	///   &lt;title&gt;name&lt;/title&gt; &lt;template key="USAGE_CHART_TEMPLATE"&gt;Usage chart&lt;/template&gt; &lt;from&gt;en-US date&lt;/from&gt; &lt;to&gt;…&lt;/to&gt;
	///   &lt;section name="printer, user or group"&gt;
	///     &lt;columns&gt;&lt;column key="USER_NAME"&gt;User Name&lt;/column&gt;…&lt;/columns&gt;   (data templates)
	///     &lt;row&gt;&lt;value&gt;…&lt;/value&gt;…&lt;/row&gt;…
	///     &lt;summary&gt;&lt;total key="TOTAL_JOBS" name="Total Jobs"&gt;3&lt;/total&gt;…&lt;/summary&gt;
	///   &lt;/section&gt;…
	/// &lt;/report&gt;
	/// </code>
	/// </summary>
	public class CReportBuilder
	{
		/// <summary>Stored media filter entry that stands for every medium.</summary>
		public const string ALL_MEDIA = "All Media";
		/// <summary>Stored protocol filter entry that stands for every protocol.</summary>
		public const string ALL_PROTOCOLS = "All Protocols";

		private const int PRINT_TYPE_COLOR = 1;
		private const int PRINT_TYPE_MONO = 2;

		private static readonly CultureInfo m_enUS = new CultureInfo("en-US", false);
		private static readonly ResourceManager m_strings = new ResourceManager("Obrefen.UAT.Reports.StringResource", typeof(CReportBuilder).Assembly);

		private CReportData m_report;
		private CReportTemplateData m_template;
		private string m_templateName;
		private Hashtable m_printerNames = new Hashtable();
		private Hashtable m_printerIPs = new Hashtable();
		private ArrayList m_series = new ArrayList();

		/// <summary>The report XML after Build.</summary>
		public string m_xml;
		/// <summary>The chart as JPEG bytes after Build, or null for a data-only template.</summary>
		public byte[] m_chart;
		/// <summary>The period's first and last day after Build, as the report writes them (en-US short date).</summary>
		public string m_from, m_to;

		public CReportBuilder(CReportData report, CReportTemplateData template, string templateName)
		{
			m_report = report;
			m_template = template;
			m_templateName = templateName;
		}

		/// <summary>
		/// The template's kind, which is also the generated report's type.
		/// </summary>
		public enReportType ReportType
		{
			get { return m_template.m_reportType; }
		}

		/// <summary>
		/// True when the template draws a chart.
		/// </summary>
		public bool HasChart
		{
			get
			{
				return (m_template.m_reportType == enReportType.eChartReport || m_template.m_reportType == enReportType.eDataChartReport)
					&& m_template.m_axis != null && m_template.m_axis.m_Yaxis != null && m_template.m_axis.m_Yaxis.Length > 0;
			}
		}

		/// <summary>
		/// True when the template shows a table of the records.
		/// </summary>
		public bool HasTable
		{
			get
			{
				return (m_template.m_reportType == enReportType.eDataReport || m_template.m_reportType == enReportType.eDataChartReport)
					&& m_template.m_columns != null;
			}
		}

		/// <summary>
		/// Reads the usage data, makes the report XML and the chart. No record between the dates
		/// is ERR_REPORT_NO_RECORDS.
		/// </summary>
		public void Build(DateTime from, DateTime to)
		{
			CUATTables data = new CUATTables(new string[] { CUATDataSet.usageDataTableName, CUATDataSet.printerTableName,
				CUATDataSet.groupTableName, CUATDataSet.printerGroupTableName, CUATDataSet.userGroupTableName,
				CUATDataSet.nonConsumableCostTableName });
			// Only read: the database reference is released at once, the rows stay readable.
			data.Dispose();
			foreach(DataRow row in data[CUATDataSet.printerTableName].Rows)
			{
				m_printerNames[row["MAC_ADDRESS"].ToString()] = row["PRINTER_NAME"].ToString();
				m_printerIPs[row["MAC_ADDRESS"].ToString()] = row["PRINTER_IP"].ToString();
			}
			MakeSeries(data);

			int count = 0;
			foreach(DataRow row in data[CUATDataSet.usageDataTableName].Rows)
			{
				if(!InPeriod(row["JAT_START_TIME"], from, to) || !PassesFilters(row))
					continue;
				foreach(CReportSeries series in m_series)
				{
					if(series.Holds(row))
					{
						series.m_rows.Add(row);
						count++;
					}
				}
			}
			if(count == 0)
				throw new UATException((enErrorCodes)ERRORCODES.ERR_REPORT_NO_RECORDS, "No usage records for report " + m_report.m_name);
			foreach(DataRow row in data[CUATDataSet.nonConsumableCostTableName].Rows)
			{
				if(!InPeriod(row["NC_INCURRED_DATE"], from, to))
					continue;
				foreach(CReportSeries series in m_series)
				{
					if(series.Holds(row))
						series.m_costRows.Add(row);
				}
			}

			if(HasChart)
				m_chart = DrawChart();
			m_from = from.ToString("d", m_enUS);
			m_to = to.ToString("d", m_enUS);
			m_xml = WriteXml();
		}

		/// <summary>
		/// Text of a column or axis key in the client's string table (UAT3_CHART_JOBSPRINTED gives
		/// "Jobs Printed"), else made from the key: JAT_SHEETS_PRINTED gives "Sheets Printed".
		/// </summary>
		public static string Text(string key)
		{
			string text = m_strings.GetString(key);
			if(text != null)
				return text;
			text = key;
			if(text.StartsWith("JAT_"))
				text = text.Substring(4);
			else if(text.StartsWith("UAT3_CHART_"))
				text = text.Substring(11);
			string[] words = text.ToLower(CultureInfo.InvariantCulture).Split('_');
			for(int index = 0; index < words.Length; index++)
			{
				if(words[index].Length > 0)
					words[index] = Char.ToUpper(words[index][0], CultureInfo.InvariantCulture) + words[index].Substring(1);
			}
			return String.Join(" ", words);
		}

		/// <summary>
		/// The series of the report: its users (type 1), printers (type 2) or each printer with
		/// each user (type 3), or their groups when the report is by groups.
		/// </summary>
		private void MakeSeries(CUATTables data)
		{
			ArrayList printers = new ArrayList();
			ArrayList users = new ArrayList();
			if(m_report.m_bIsGroupWise)
			{
				if(m_report.groups != null)
				{
					foreach(CReportGroupData group in m_report.groups)
					{
						Hashtable members = GroupMembers(data, group.m_name, group.m_bIsPrinterGroup);
						(group.m_bIsPrinterGroup ? printers : users).Add(new CReportSeries(group.m_name, group.m_bIsPrinterGroup ? members : null, group.m_bIsPrinterGroup ? null : members));
					}
				}
			}
			else
			{
				if(m_report.printers != null)
				{
					foreach(CReportPrinterData printer in m_report.printers)
					{
						Hashtable macs = new Hashtable();
						macs[printer.m_macAddress] = true;
						printers.Add(new CReportSeries(printer.m_printerName, macs, null));
					}
				}
				if(m_report.m_users != null)
				{
					foreach(string user in m_report.m_users)
					{
						Hashtable names = new Hashtable();
						names[user] = true;
						users.Add(new CReportSeries(user, null, names));
					}
				}
			}

			if(m_report.m_reportType == 1)
				m_series = users;
			else if(m_report.m_reportType == 2)
				m_series = printers;
			else
			{
				foreach(CReportSeries printer in printers)
					foreach(CReportSeries user in users)
						m_series.Add(new CReportSeries(printer.m_name + " / " + user.m_name, printer.m_macs, user.m_users));
			}
		}

		/// <summary>
		/// MAC addresses (printer group) or user names (user group) of the groups of that name; a
		/// printer group that is no custom group is the model group, the printers of that model.
		/// </summary>
		private static Hashtable GroupMembers(CUATTables data, string groupName, bool isPrinterGroup)
		{
			Hashtable groupIds = new Hashtable();
			foreach(DataRow row in data[CUATDataSet.groupTableName].Rows)
			{
				if(row["GROUP_NAME"].ToString() == groupName)
					groupIds[row["GROUP_ID"].ToString()] = true;
			}
			Hashtable members = new Hashtable();
			DataTable links = data[isPrinterGroup ? CUATDataSet.printerGroupTableName : CUATDataSet.userGroupTableName];
			string column = isPrinterGroup ? "MAC_ADDRESS" : "USER_NAME";
			foreach(DataRow row in links.Rows)
			{
				if(groupIds.ContainsKey(row["GROUP_ID"].ToString()))
					members[row[column].ToString()] = true;
			}
			if(isPrinterGroup && groupIds.Count == 0)
			{
				foreach(DataRow row in data[CUATDataSet.printerTableName].Rows)
				{
					if(row[CUATDataSet.prnTableColNamePrinterModel].ToString() == groupName)
						members[row[CUATDataSet.prnTableColNameMacAddress].ToString()] = true;
				}
			}
			return members;
		}

		/// <summary>
		/// Whether a date falls from the start day's 00:00 to the end of the end day.
		/// </summary>
		private static bool InPeriod(object value, DateTime from, DateTime to)
		{
			if(value == DBNull.Value)
				return false;
			DateTime date = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
			return date >= from.Date && date < to.Date.AddDays(1);
		}

		/// <summary>
		/// The media, protocol and print-type filters of the report.
		/// </summary>
		private bool PassesFilters(DataRow row)
		{
			if(!InList(m_report.m_media, ALL_MEDIA, row["JAT_MEDIA_TYPE"].ToString()))
				return false;
			if(!InList(m_report.m_protocol, ALL_PROTOCOLS, row["JAT_PROTOCOL"].ToString()))
				return false;
			if(m_report.m_printType == PRINT_TYPE_COLOR)
				return CChartData.IsColorJob(row);
			if(m_report.m_printType == PRINT_TYPE_MONO)
				return !CChartData.IsColorJob(row);
			return true;
		}

		/// <summary>
		/// True when the filter is empty, holds its "all" entry, or holds the value.
		/// </summary>
		private static bool InList(string[] filter, string all, string value)
		{
			if(filter == null)
				return true;
			bool empty = true;
			foreach(string entry in filter)
			{
				if(entry == null)
					continue;
				if(entry == all || entry == value)
					return true;
				empty = false;
			}
			return empty;
		}

		/// <summary>
		/// One chart series per report series and Y value.
		/// </summary>
		private byte[] DrawChart()
		{
			CChartData chartData = new CChartData(m_printerNames);
			string xAxis = m_template.m_chartType == enChartType.Pie ? null : m_template.m_axis.m_Xaxis;
			string[] yAxis = m_template.m_chartType == enChartType.Pie ? new string[] { m_template.m_axis.m_Yaxis[0] } : m_template.m_axis.m_Yaxis;
			ArrayList rows = new ArrayList();
			ArrayList costRows = new ArrayList();
			foreach(CReportSeries series in m_series)
			{
				rows.Add(series.m_rows);
				costRows.Add(series.m_costRows);
			}
			string[] categories = chartData.GetCategories(xAxis, rows, costRows);
			ArrayList names = new ArrayList();
			ArrayList values = new ArrayList();
			foreach(CReportSeries series in m_series)
			{
				foreach(string y in yAxis)
				{
					names.Add(yAxis.Length > 1 ? series.m_name + " - " + Text(y) : series.m_name);
					values.Add(chartData.GetValues(xAxis, y, categories, series.m_rows, series.m_costRows));
				}
			}
			string title = m_report.m_name + (xAxis == null ? ": " + Text(yAxis[0]) : " (" + Text(xAxis) + ")");
			return new CChartDrawer().DrawChart(title, (int)m_template.m_chartType, categories,
				(string[])names.ToArray(typeof(string)), (double[][])values.ToArray(typeof(double[])));
		}

		/// <summary>
		/// The report XML (shape in the class comment).
		/// </summary>
		private string WriteXml()
		{
			StringWriter text = new StringWriter(new StringBuilder());
			XmlTextWriter writer = new XmlTextWriter(text);
			writer.WriteStartElement("report");
			writer.WriteElementString("myImage", "");
			writer.WriteElementString("title", m_report.m_name);
			string templateText = CReportTemplateData.stringTableRes.GetString(m_templateName);
			writer.WriteStartElement("template");
			writer.WriteAttributeString("key", m_templateName);
			writer.WriteString(templateText == null ? m_templateName : templateText);
			writer.WriteEndElement();
			writer.WriteElementString("from", m_from);
			writer.WriteElementString("to", m_to);
			foreach(CReportSeries series in m_series)
			{
				writer.WriteStartElement("section");
				writer.WriteAttributeString("name", series.m_name);
				if(HasTable)
					WriteTable(writer, series);
				WriteSummary(writer, series);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.Close();
			return text.ToString();
		}

		/// <summary>
		/// The shown columns of the template and the series' records, sorted by the sort columns.
		/// </summary>
		private void WriteTable(XmlTextWriter writer, CReportSeries series)
		{
			ArrayList shown = new ArrayList();
			ArrayList sorted = new ArrayList();
			foreach(CColumn column in m_template.m_columns)
			{
				if(column.m_show == 1)
					shown.Add(column.m_name);
				if(column.m_sortPriority > 0)
					sorted.Add(column);
			}
			sorted.Sort(new CColumnPriorityComparer());
			string[] sortKeys = new string[sorted.Count];
			for(int index = 0; index < sortKeys.Length; index++)
				sortKeys[index] = ((CColumn)sorted[index]).m_name;
			ArrayList rows = new ArrayList(series.m_rows);
			rows.Sort(new CRowComparer(this, sortKeys));

			writer.WriteStartElement("columns");
			foreach(string column in shown)
			{
				writer.WriteStartElement("column");
				writer.WriteAttributeString("key", column);
				writer.WriteString(Text(column));
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			foreach(DataRow row in rows)
			{
				writer.WriteStartElement("row");
				foreach(string column in shown)
					writer.WriteElementString("value", Format(Value(row, column)));
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Totals of the series: jobs, sheets, cost, media cost when the report includes it, and
		/// the non-supplies cost of its printers.
		/// </summary>
		private void WriteSummary(XmlTextWriter writer, CReportSeries series)
		{
			double sheets = 0, cost = 0, media = 0, nonSupplies = 0;
			foreach(DataRow row in series.m_rows)
			{
				sheets += CChartData.Number(row["JAT_SHEETS_PRINTED"]);
				cost += CChartData.Number(row["JAT_TOTAL_JOB_COST"]);
				media += CChartData.Number(row["JAT_MEDIA_COST"]);
			}
			foreach(DataRow row in series.m_costRows)
				nonSupplies += CChartData.Number(row["NC_COST"]);
			writer.WriteStartElement("summary");
			WriteTotal(writer, "TOTAL_JOBS", "Total Jobs", series.m_rows.Count);
			WriteTotal(writer, "TOTAL_SHEETS", "Total Sheets", sheets);
			WriteTotal(writer, "TOTAL_COST", "Total Cost", cost);
			if(m_report.m_bIsMedia)
				WriteTotal(writer, "JAT_MEDIA_COST", "Media Cost", media);
			if(series.m_users == null)
				WriteTotal(writer, "NC_COST", "Non-supplies Cost", nonSupplies);
			writer.WriteEndElement();
		}

		private static void WriteTotal(XmlTextWriter writer, string key, string name, double value)
		{
			writer.WriteStartElement("total");
			writer.WriteAttributeString("key", key);
			writer.WriteAttributeString("name", name);
			writer.WriteString(Format(value));
			writer.WriteEndElement();
		}

		/// <summary>
		/// A column of a usage row; PRINTER_NAME and PRINTER_IP come from the printer table.
		/// </summary>
		public object Value(DataRow row, string column)
		{
			if(column == "PRINTER_NAME")
				return m_printerNames[row["MAC_ADDRESS"].ToString()];
			if(column == "PRINTER_IP")
				return m_printerIPs[row["MAC_ADDRESS"].ToString()];
			if(!row.Table.Columns.Contains(column))
				return null;
			return row[column];
		}

		private static string Format(object value)
		{
			if(value == null || value == DBNull.Value)
				return "";
			if(value is DateTime)
				return ((DateTime)value).ToString(m_enUS);
			if(value is double || value is float || value is decimal)
				return Convert.ToDouble(value).ToString("0.##", CultureInfo.InvariantCulture);
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
