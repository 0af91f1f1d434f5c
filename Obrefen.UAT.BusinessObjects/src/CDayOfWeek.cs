using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The weekdays a view shows jobs of (1 shown, 0 left out).
	/// </summary>
	public class CDayOfWeek
	{
		/// <summary>Monday.</summary>
		public byte m_monday;
		/// <summary>Tuesday.</summary>
		public byte m_tuesday;
		/// <summary>Wednesday.</summary>
		public byte m_wenesday;
		/// <summary>Thursday.</summary>
		public byte m_thursday;
		/// <summary>Friday.</summary>
		public byte m_friday;
		/// <summary>Saturday.</summary>
		public byte m_saturday;
		/// <summary>Sunday.</summary>
		public byte m_sunday;

		/// <summary>
		/// Creates a value with no day set (for XmlSerializer).
		/// </summary>
		public CDayOfWeek()
		{
		}

		/// <summary>
		/// Creates a value with the given days, Monday first.
		/// </summary>
		public CDayOfWeek(byte monday, byte tuesday, byte wenesday, byte thursday, byte friday, byte saturday, byte sunday)
		{
			m_monday = monday;
			m_tuesday = tuesday;
			m_wenesday = wenesday;
			m_thursday = thursday;
			m_friday = friday;
			m_saturday = saturday;
			m_sunday = sunday;
		}
	}
}
