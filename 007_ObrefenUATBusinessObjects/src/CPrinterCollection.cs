using System;
using System.Collections;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A list of printers (XML root ArrayOfCPrinter).
	/// </summary>
	public class CPrinterCollection : CollectionBase
	{
		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public CPrinterCollection()
		{
		}

		/// <summary>
		/// The item at the given position.
		/// </summary>
		public CPrinter this[int index]
		{
			get { return (CPrinter)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Appends an item and returns its position.
		/// </summary>
		public int Add(CPrinter item)
		{
			return List.Add(item);
		}
	}
}
