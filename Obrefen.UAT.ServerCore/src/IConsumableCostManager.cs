/*
 * Declares the cost operations of the server. Each member returns an int, and lookups hand their
 * text back through out parameters.
 */
using System.Collections;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Supplies costs, capacities, cost URLs and the server currency.
	/// </summary>
	public interface IConsumableCostManager
	{
		int GetCurrentCost(string lngCode, string printerModel, out string currentCost);
		/// <summary>
		/// Overload that takes several printer models in an untyped ArrayList instead of one model
		/// name.
		/// </summary>
		int GetCurrentCost(string lngCode, ArrayList printerModels, out string currentCost);
		int UpdateNewCost(string lngCode, string newCost);
		int UpdateConsumableCapacity(string lngCode, string capacityConsts);
		int GetConsumableCostURL(string printerModel, out string url);
		int GetServerCurrency(out string symbol, out string code);
	}
}
