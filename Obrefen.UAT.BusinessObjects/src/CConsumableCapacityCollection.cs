using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// Supply capacities (XML root ArrayOfCConsumableCapacity).
	/// </summary>
	public class CConsumableCapacityCollection : CTypedCollection<CConsumableCapacity>
	{
	}
}
