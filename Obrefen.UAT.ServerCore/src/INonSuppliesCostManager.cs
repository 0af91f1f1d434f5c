namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Non-supplies costs of printers.
	/// </summary>
	public interface INonSuppliesCostManager
	{
		int GetNonSuppliesCost(string printerMacAddress, out string nonSuppliesCost);
		int UpdateNonSuppliesCost(string nonSuppliesCost);
	}
}
