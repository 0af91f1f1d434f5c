using System;
using System.Collections;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A list of users (XML root ArrayOfCUser).
	/// </summary>
	public class CUserCollection : CollectionBase
	{
		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public CUserCollection()
		{
		}

		/// <summary>
		/// The item at the given position.
		/// </summary>
		public CUser this[int index]
		{
			get { return (CUser)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Appends an item and returns its position.
		/// </summary>
		public int Add(CUser item)
		{
			return List.Add(item);
		}
	}
}
