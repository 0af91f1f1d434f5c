namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Application constants of the template views.
	/// </summary>
	public class AppConst
	{
		/// <summary>
		/// LCID of Hebrew (Israel), the right-to-left culture.
		/// </summary>
		public const int HEBREW_CULTURE = 1037;
	}
}
