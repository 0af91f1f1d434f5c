using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Reads and writes UAT.config (in the working directory) through the data manager's CUATConfigFile.
	/// </summary>
	internal class CUATConfigStore
	{
		/// <summary>
		/// The configuration file, beside the database.
		/// </summary>
		public const string UAT_CONFIG_FILE = "UAT.config";

		private static readonly object m_lock = new object();

		/// <summary>
		/// Reads UAT.config; a missing or unreadable file is ECONFIGFILEPROBLEM.
		/// </summary>
		public static CUATConfigFile Load()
		{
			lock(m_lock)
			{
				return (CUATConfigFile)CXmlSettingsFile.Read(typeof(CUATConfigFile), UAT_CONFIG_FILE, enErrorCodes.ECONFIGFILEPROBLEM);
			}
		}

		/// <summary>
		/// Writes the whole of UAT.config.
		/// </summary>
		public static void Save(CUATConfigFile configFile)
		{
			lock(m_lock)
			{
				CXmlSettingsFile.Write(typeof(CUATConfigFile), UAT_CONFIG_FILE, configFile, enErrorCodes.ECONFIGFILEPROBLEM);
			}
		}

		/// <summary>
		/// The database connection string of UAT.config.
		/// </summary>
		public static string GetDBConnectionString()
		{
			string connection = Load().appSettings.dbConnection;
			if(connection == null || connection == "")
			{
				throw new UATException(enErrorCodes.ECONFIGFILEPROBLEM, "No DBConnection in " + UAT_CONFIG_FILE);
			}
			return connection;
		}
	}
}
