using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The weekdays a schedule runs on.
	/// </summary>
	public class CWeeklySchedule
	{
		/// <summary>Sunday.</summary>
		public bool Sun;
		/// <summary>Monday.</summary>
		public bool Mon;
		/// <summary>Tuesday.</summary>
		public bool Tue;
		/// <summary>Wednesday.</summary>
		public bool Wed;
		/// <summary>Thursday.</summary>
		public bool Thu;
		/// <summary>Friday.</summary>
		public bool Fri;
		/// <summary>Saturday.</summary>
		public bool Sat;

		/// <summary>
		/// Creates a value with no day set.
		/// </summary>
		public CWeeklySchedule()
		{
		}
	}
}
