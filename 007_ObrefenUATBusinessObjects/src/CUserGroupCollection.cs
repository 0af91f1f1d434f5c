using System;
using System.Collections;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A list of user groups (XML root ArrayOfCUserGroup).
	/// </summary>
	public class CUserGroupCollection : CollectionBase
	{
		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public CUserGroupCollection()
		{
		}

		/// <summary>
		/// The item at the given position.
		/// </summary>
		public CUserGroup this[int index]
		{
			get { return (CUserGroup)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Appends an item and returns its position.
		/// </summary>
		public int Add(CUserGroup item)
		{
			return List.Add(item);
		}
	}
}
