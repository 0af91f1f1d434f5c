using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The printer discovery schedule (there is one). Travels as the XML of
	/// SerializeDiscoverySchedule (root DiscoverySchedule).
	/// </summary>
	public class DiscoverySchedule : UATSchedule
	{
		/// <summary>When it runs.</summary>
		public CDiscoveryScheduleOption scheduleOption = new CDiscoveryScheduleOption();

		/// <summary>
		/// Creates a schedule with a fresh scheduleOption.
		/// </summary>
		public DiscoverySchedule()
		{
		}

		/// <summary>
		/// Returns the schedule as XML text.
		/// </summary>
		public static string SerializeDiscoverySchedule(DiscoverySchedule schedule)
		{
			return CXmlHelper.Serialize(schedule, null);
		}

		/// <summary>
		/// Reads a schedule from the XML text of SerializeDiscoverySchedule; null or "" gives null.
		/// </summary>
		public static DiscoverySchedule DeSerializeDiscoverySchedule(string schedule)
		{
			if (schedule == null || schedule == "")
				return null;
			return CXmlHelper.DeSerialize<DiscoverySchedule>(schedule, false, false);
		}
	}
}
