using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The supplies costs of a printer model (XML root ArrayOfCConsumableCost). The class name is the DataGrid's table-style mapping name.
	/// </summary>
	public class CConsumableCostCollection : CTypedCollection<CConsumableCost>
	{
	}
}
