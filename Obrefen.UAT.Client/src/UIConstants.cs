namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Constants of the report wizard views.
	/// </summary>
	public class UIConstants
	{
		/// <summary>
		/// LCID of Hebrew (Israel), the right-to-left culture.
		/// </summary>
		public const int HEBREW_LCID = 1037;

		/// <summary>
		/// Print type filter of a report, stored in CReportData.m_printType.
		/// </summary>
		public enum PrintType
		{
			COLOR_MONO = 0,
			COLOR = 1,
			MONO = 2
		};

		/// <summary>
		/// The two check lists of the filter view (media and protocol).
		/// </summary>
		public enum mediaList
		{
			MEDIA_LIST = 0,
			PROTOCOL = 1
		};

		/// <summary>
		/// Report kinds that choose a branch of the wizard. A trends report (type 2) goes from the
		/// filter view straight to the summary.
		/// </summary>
		public enum reportType
		{
			TRENDS = 2
		};
	}
}
