using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A list of printers (XML root ArrayOfCPrinter).
	/// </summary>
	public class CPrinterCollection : CTypedCollection<CPrinter>
	{
	}
}
