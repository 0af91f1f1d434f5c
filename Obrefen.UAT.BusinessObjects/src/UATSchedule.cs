using System;
using System.Xml.Serialization;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// Base of the schedules the scheduler runs. Schedules sort by nextOccurance, earliest first
	/// (the scheduler stops at the first one not yet due); a year of 1 means "not scheduled".
	/// </summary>
	[XmlInclude(typeof(DiscoverySchedule))]
	[XmlInclude(typeof(JobDataDownloadSchedule))]
	[XmlInclude(typeof(ReportSchedule))]
	public class UATSchedule : IComparable
	{
		/// <summary>When the schedule is due next.</summary>
		public DateTime nextOccurance;

		/// <summary>
		/// Creates an unscheduled schedule.
		/// </summary>
		public UATSchedule()
		{
		}

		/// <summary>
		/// Orders by nextOccurance; null sorts first.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj == null)
				return 1;
			return nextOccurance.CompareTo(((UATSchedule)obj).nextOccurance);
		}
	}
}
