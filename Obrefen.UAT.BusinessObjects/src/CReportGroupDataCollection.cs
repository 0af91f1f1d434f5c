using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The groups chosen for a report; printer groups and user groups share one collection.
	/// Remove takes a position.
	/// </summary>
	public class CReportGroupDataCollection : CTypedCollection<CReportGroupData>
	{
		/// <summary>
		/// Removes the group at a position.
		/// </summary>
		public void Remove(int index)
		{
			List.RemoveAt(index) ;
		}
	}
}
