namespace Obrefen.UAT.UATDataManager
{
	/// <summary>
	/// This interface defines the functions that an Implementor
	/// should provide. The UATDataManager instance uses methods declared
	/// in this interface to load data from a server
	/// </summary>	
	public interface IUATBackupManager
	{
		/// <summary>
		/// Method to obtain a list of backup files available on the server
		/// </summary>
		int GetBackupFileList(out string [] fileNames, out string [] fileAttribute);
		/// <summary>
		/// Method to backup database to the specified file name
		/// </summary>
		int BackupData(string fileName);
		/// <summary>
		/// Method to restore database to the data contained in the specified file
		/// </summary>
		int RestoreData(string fileName);
	}
}
