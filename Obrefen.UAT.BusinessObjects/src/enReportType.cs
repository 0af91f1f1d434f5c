using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// Kind of a report template and of a generated report. The callers name one kind under
	/// several names: equal values mean the same kind.
	/// </summary>
	public enum enReportType
	{
		/// <summary>No type known yet.</summary>
		NONE				= 0,

		/// <summary>Data (table) only, as the template wizard writes it.</summary>
		eDataReport			= 1,
		/// <summary>Data (table) only, as the template summary reads it.</summary>
		RT_tableOnly		= 1,
		/// <summary>Data (table) only, as the column page reads it.</summary>
		PRINTER_REPORT		= 1,

		/// <summary>Chart only, as the template wizard writes it.</summary>
		eChartReport		= 2,
		/// <summary>Chart only, as the template summary reads it.</summary>
		RT_chartOnly		= 2,
		/// <summary>Chart only, as the chart page reads it.</summary>
		Pie					= 2,
		/// <summary>A generated report that carries a chart image: the chart-only kind.</summary>
		EN_REPORT_LINE_CHART	= 2,

		/// <summary>Data and chart, as the template wizard writes it.</summary>
		eDataChartReport	= 3,
		/// <summary>Data and chart, as the template summary reads it.</summary>
		RT_both				= 3,
		/// <summary>A generated report that carries a chart image: the data-and-chart kind.</summary>
		EN_REPORT_BAR_CHART	= 3
	}
}
