using System;
using System.Collections;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The supplies costs of a printer model (XML root ArrayOfCConsumableCost). The class name is the DataGrid's table-style mapping name.
	/// </summary>
	public class CConsumableCostCollection : CollectionBase
	{
		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public CConsumableCostCollection()
		{
		}

		/// <summary>
		/// The item at the given position.
		/// </summary>
		public CConsumableCost this[int index]
		{
			get { return (CConsumableCost)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Appends an item and returns its position.
		/// </summary>
		public int Add(CConsumableCost item)
		{
			return List.Add(item);
		}
	}
}
