using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The capacity (life span) of one supply of a printer model (a CAPACITY_CONSTANT row).
	/// </summary>
	public class CConsumableCapacity
	{
		/// <summary>Printer model (PRINTER_MODEL).</summary>
		public string PrinterModel = "";
		/// <summary>Supply name (CC_CONSU_NAME).</summary>
		public string ConsumableName = "";
		/// <summary>True for media (CT_CONSU_IS_MEDIA).</summary>
		public bool IsConsumableMedia;
		/// <summary>Capacity (CC_CAPACITY).</summary>
		public double Capacity;

		/// <summary>
		/// Creates an empty capacity.
		/// </summary>
		public CConsumableCapacity()
		{
		}
	}
}
