using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The cost of one supply of a printer model (a COST_TABLE row). Public properties, since
	/// the supplies-cost dialog binds a collection of these to a DataGrid. A trailing item named
	/// "INCLUDE_MEDIA" carries the dialog's "include media cost" flag in ConsumableMedia.
	/// </summary>
	public class CConsumableCost
	{
		private string m_consumableName = "";
		private string m_suppliesType = "";
		private string m_customBaseType = "";
		private string m_printerModel = "";
		private bool m_consumableMedia;
		private uint m_quantity;
		private double m_cost;
		private double m_newCost;
		private DateTime m_effectiveDate;

		/// <summary>
		/// Creates an empty cost.
		/// </summary>
		public CConsumableCost()
		{
		}

		/// <summary>Supply name (CT_CONSU_NAME).</summary>
		public string ConsumableName
		{
			get { return m_consumableName; }
			set { m_consumableName = value; }
		}

		/// <summary>"Media" or "Non-Media", set by the dialog for display.</summary>
		public string SuppliesType
		{
			get { return m_suppliesType; }
			set { m_suppliesType = value; }
		}

		/// <summary>Base media type (CT_BASEMEDIA_TYPE).</summary>
		public string CustomBaseType
		{
			get { return m_customBaseType; }
			set { m_customBaseType = value; }
		}

		/// <summary>Printer model (PRINTER_MODEL).</summary>
		public string PrinterModel
		{
			get { return m_printerModel; }
			set { m_printerModel = value; }
		}

		/// <summary>True for media (paper, transparencies) (CT_CONSU_IS_MEDIA).</summary>
		public bool ConsumableMedia
		{
			get { return m_consumableMedia; }
			set { m_consumableMedia = value; }
		}

		/// <summary>Quantity the cost is for (CT_QNTY).</summary>
		public uint Quantity
		{
			get { return m_quantity; }
			set { m_quantity = value; }
		}

		/// <summary>Current cost (CT_COST).</summary>
		public double Cost
		{
			get { return m_cost; }
			set { m_cost = value; }
		}

		/// <summary>New cost entered in the dialog.</summary>
		public double NewCost
		{
			get { return m_newCost; }
			set { m_newCost = value; }
		}

		/// <summary>Date the cost takes effect (CT_EFFECTIVE_DATE).</summary>
		public DateTime EffectiveDate
		{
			get { return m_effectiveDate; }
			set { m_effectiveDate = value; }
		}
	}
}
