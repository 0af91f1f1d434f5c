using System;
using System.Collections;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A CollectionBase of one item type, the base of the named collections. XmlSerializer and
	/// the DataGrid take the item type from the typed indexer; the XML root is ArrayOf and the
	/// item type's name, the DataGrid's mapping name is the derived class's name.
	/// </summary>
	public abstract class CTypedCollection<T> : CollectionBase
	{
		/// <summary>
		/// The item at the given position.
		/// </summary>
		public T this[int index]
		{
			get { return (T)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Appends an item and returns its position.
		/// </summary>
		public int Add(T item)
		{
			return List.Add(item);
		}
	}
}
