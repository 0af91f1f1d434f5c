namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Saved views (UI layouts) by name.
	/// </summary>
	public interface IUILayoutManager
	{
		int GetAllLayoutNames(string lngCode, out string[] layoutNames, out int size);
		int GetLayout(string lngCode, string layoutName, out string layout);
		int SaveLayout(string lngCode, string layoutName, string layout);
		int DeleteLayout(string lngCode, string layoutName);
	}
}
