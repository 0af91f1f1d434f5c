namespace Obrefen.UAT.UATDataManager
{
	/// <summary>
	/// This interface defines the functions that an Implementor
	/// should provide. The UATDataManager instance uses methods declared
	/// in this interface to load data from a server
	/// </summary>	

	public interface IUATImportManager
	{
        /// <summary>
        /// This method takes usage records as XML as input and inserts them into the
        /// Usage Data table.
        /// </summary>
        /// <param name="usageRecords">string containing xml with usage records.</param>
		int ImportUsageData(string usageRecords);
	}
}
