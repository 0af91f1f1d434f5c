using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A date of a view's date range.
	/// </summary>
	public class CDate
	{
		/// <summary>The date.</summary>
		public DateTime m_dateTime;

		/// <summary>
		/// Creates a date of DateTime.MinValue.
		/// </summary>
		public CDate()
		{
		}
	}
}
