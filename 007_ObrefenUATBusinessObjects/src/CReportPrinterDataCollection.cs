using System;
using System.Collections;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The printers chosen for a report. Remove takes a position.
	/// </summary>
	public class CReportPrinterDataCollection : CollectionBase
	{
		/// <summary>
		/// The printer at a position; XmlSerializer reads the element type from this indexer.
		/// </summary>
		public CReportPrinterData this[int index]
		{
			get { return (CReportPrinterData) List[index] ; }
			set { List[index] = value ; }
		}

		/// <summary>
		/// Adds a printer at the end.
		/// </summary>
		public int Add(CReportPrinterData printerData)
		{
			return List.Add(printerData) ;
		}

		/// <summary>
		/// Removes the printer at a position.
		/// </summary>
		public void Remove(int index)
		{
			List.RemoveAt(index) ;
		}
	}
}
