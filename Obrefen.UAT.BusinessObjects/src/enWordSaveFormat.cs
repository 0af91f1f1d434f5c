using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// Format in which a report is saved as a word-processor file.
	/// </summary>
	public enum enWordSaveFormat
	{
		/// <summary>A Word document; the value a caller passes when it names no format.</summary>
		DOC		= 0
	}
}
