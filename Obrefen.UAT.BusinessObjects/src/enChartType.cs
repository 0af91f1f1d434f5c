using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// Chart of a report template. The chart page stores (list position + 1) and names the
	/// values one way; the template summary names the same values another way.
	/// </summary>
	public enum enChartType
	{
		/// <summary>Bars (list position 0), the default.</summary>
		BarChart			= 1,
		/// <summary>Bars, as the summary names them.</summary>
		BARS_VERTICAL		= 1,

		/// <summary>Area (list position 1).</summary>
		AreaChart			= 2,
		/// <summary>Area, as the summary names it.</summary>
		BARS_HORIZONTAL		= 2,

		/// <summary>Steps (list position 2).</summary>
		StepChart			= 3,
		/// <summary>Steps, as the summary names them.</summary>
		STACKED				= 3,

		/// <summary>Pie (list position 3): one Y value and no X axis.</summary>
		Pie					= 4,
		/// <summary>Pie, as the summary names it.</summary>
		PIE					= 4,

		/// <summary>Stacked bars (list position 4).</summary>
		BarStackedChart		= 5,
		/// <summary>Stacked bars, as the summary names them.</summary>
		BAR_LINE			= 5,

		/// <summary>Stacked area (list position 5).</summary>
		AreaStackedChart	= 6,
		/// <summary>Stacked area, as the summary names it.</summary>
		AREA_HORIZONTAL		= 6,

		/// <summary>Stacked steps (list position 6).</summary>
		StepStackedChart	= 7,
		/// <summary>Stacked steps, as the summary names them.</summary>
		AREA_VERTICAL		= 7
	}
}
