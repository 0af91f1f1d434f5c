using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Reads and writes UAT.config (in the working directory) through 005's CUATConfigFile.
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
			try
			{
				lock(m_lock)
				{
					XmlSerializer serializer = new XmlSerializer(typeof(CUATConfigFile));
					XmlTextReader reader = new XmlTextReader(UAT_CONFIG_FILE);
					reader.DtdProcessing = DtdProcessing.Ignore;
					reader.XmlResolver = null;
					try
					{
						return (CUATConfigFile)serializer.Deserialize(reader);
					}
					finally
					{
						reader.Close();
					}
				}
			}
			catch(Exception ex)
			{
				throw new UATException(enErrorCodes.ECONFIGFILEPROBLEM, ex.Message);
			}
		}

		/// <summary>
		/// Writes the whole of UAT.config.
		/// </summary>
		public static void Save(CUATConfigFile configFile)
		{
			try
			{
				lock(m_lock)
				{
					XmlSerializer serializer = new XmlSerializer(typeof(CUATConfigFile));
					XmlTextWriter writer = new XmlTextWriter(new StreamWriter(UAT_CONFIG_FILE));
					writer.Formatting = Formatting.Indented;
					try
					{
						serializer.Serialize(writer, configFile);
					}
					finally
					{
						writer.Close();
					}
				}
			}
			catch(Exception ex)
			{
				throw new UATException(enErrorCodes.ECONFIGFILEPROBLEM, ex.Message);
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
