using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// Locale ids compared with CultureInfo.LCID.
	/// </summary>
	public enum enLocaleCode
	{
		EN_LANG_HEBREW = 1037
	}
}
