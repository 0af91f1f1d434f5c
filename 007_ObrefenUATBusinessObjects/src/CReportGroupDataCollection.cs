using System;
using System.Collections;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The groups chosen for a report; printer groups and user groups share one collection.
	/// Remove takes a position.
	/// </summary>
	public class CReportGroupDataCollection : CollectionBase
	{
		/// <summary>
		/// The group at a position; XmlSerializer reads the element type from this indexer.
		/// </summary>
		public CReportGroupData this[int index]
		{
			get { return (CReportGroupData) List[index] ; }
			set { List[index] = value ; }
		}

		/// <summary>
		/// Adds a group at the end.
		/// </summary>
		public int Add(CReportGroupData groupData)
		{
			return List.Add(groupData) ;
		}

		/// <summary>
		/// Removes the group at a position.
		/// </summary>
		public void Remove(int index)
		{
			List.RemoveAt(index) ;
		}
	}
}
