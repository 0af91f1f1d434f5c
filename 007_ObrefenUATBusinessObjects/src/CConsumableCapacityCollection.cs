using System;
using System.Collections;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// Supply capacities (XML root ArrayOfCConsumableCapacity).
	/// </summary>
	public class CConsumableCapacityCollection : CollectionBase
	{
		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public CConsumableCapacityCollection()
		{
		}

		/// <summary>
		/// The item at the given position.
		/// </summary>
		public CConsumableCapacity this[int index]
		{
			get { return (CConsumableCapacity)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Appends an item and returns its position.
		/// </summary>
		public int Add(CConsumableCapacity item)
		{
			return List.Add(item);
		}
	}
}
