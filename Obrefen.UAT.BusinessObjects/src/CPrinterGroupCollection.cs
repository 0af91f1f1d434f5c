using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A list of printer groups (XML root ArrayOfCPrinterGroup).
	/// </summary>
	public class CPrinterGroupCollection : CTypedCollection<CPrinterGroup>
	{
	}
}
