using System.Globalization;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Cultures the client compares the user's culture against.
	/// </summary>
	public class CUATCultures
	{
		/// <summary>
		/// Hebrew (Israel), LCID 1037: the culture that switches forms to right-to-left layout.
		/// </summary>
		public static CultureInfo ciHEIsraelCulture = new CultureInfo(1037, false);
	}
}
