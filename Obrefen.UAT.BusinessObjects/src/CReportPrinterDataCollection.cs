using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The printers chosen for a report. Remove takes a position.
	/// </summary>
	public class CReportPrinterDataCollection : CTypedCollection<CReportPrinterData>
	{
		/// <summary>
		/// Removes the printer at a position.
		/// </summary>
		public void Remove(int index)
		{
			List.RemoveAt(index) ;
		}
	}
}
