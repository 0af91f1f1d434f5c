namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Constants of the template summary view.
	/// </summary>
	public class CConstantTable
	{
		/// <summary>
		/// LCID of Hebrew (Israel) with the default sort, the right-to-left culture.
		/// </summary>
		public const int HEBREW_LCID_SORT_1037 = 1037;
	}
}
