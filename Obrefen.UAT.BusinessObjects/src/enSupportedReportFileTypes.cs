using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// File types a scheduled report can be saved as. Each name is the file extension
	/// (compared without case); the server sends the values as ints.
	/// </summary>
	public enum enSupportedReportFileTypes
	{
		/// <summary>Comma-separated values, the wizard's default.</summary>
		CSV		= 0,
		/// <summary>A web page.</summary>
		HTML	= 1
	}
}
