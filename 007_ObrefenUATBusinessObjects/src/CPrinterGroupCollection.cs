using System;
using System.Collections;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A list of printer groups (XML root ArrayOfCPrinterGroup).
	/// </summary>
	public class CPrinterGroupCollection : CollectionBase
	{
		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public CPrinterGroupCollection()
		{
		}

		/// <summary>
		/// The item at the given position.
		/// </summary>
		public CPrinterGroup this[int index]
		{
			get { return (CPrinterGroup)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Appends an item and returns its position.
		/// </summary>
		public int Add(CPrinterGroup item)
		{
			return List.Add(item);
		}
	}
}
