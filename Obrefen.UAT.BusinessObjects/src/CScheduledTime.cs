using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A time of day of a schedule, 24-hour. Hour 24 marks "no time": midnight in a discovery
	/// schedule, an unused slot in a download schedule (where minute is 24 too).
	/// </summary>
	public class CScheduledTime
	{
		/// <summary>Hour, 0..23 (24: see the class summary).</summary>
		public byte hour;
		/// <summary>Minute, 0..59.</summary>
		public byte minute;

		/// <summary>
		/// Creates the time 0:00.
		/// </summary>
		public CScheduledTime()
		{
		}
	}
}
