using System.Data;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Tables of the UAT database read whole into a CUATDataSet, changed in memory and written
	/// back through CUATDatabase (the adapter's generated commands carry the values as
	/// parameters). Dispose releases the data set's reference.
	/// </summary>
	internal class CUATTables
	{
		private CUATDataSet m_uatDataSet;
		private DataSet m_dataSet;
		private CUATDatabase m_database;
		private string m_connection;

		/// <summary>
		/// Reads every row of the given tables.
		/// </summary>
		public CUATTables(string[] tableNames)
		{
			m_connection = CUATConfigStore.GetDBConnectionString();
			m_database = new CUATDatabase();
			m_uatDataSet = new CUATDataSet(tableNames);
			enErrorCodes status = m_uatDataSet.GetDataSet(ref m_dataSet);
			if(m_dataSet == null)
			{
				// The failed CUATDataSet holds no reference (it released any it took).
				throw new UATException(status, "The database tables could not be built");
			}
			foreach(string tableName in tableNames)
			{
				if(m_database.ExecuteQuery(m_connection, "SELECT * FROM " + tableName + ";", tableName, ref m_dataSet) != 0)
				{
					Dispose();
					throw new UATException(enErrorCodes.ENODBCONNECTION, "Cannot read " + tableName);
				}
			}
		}

		/// <summary>
		/// A table read by the constructor.
		/// </summary>
		public DataTable this[string tableName]
		{
			get { return m_dataSet.Tables[tableName]; }
		}

		/// <summary>
		/// Writes the added, changed and deleted rows of one table.
		/// </summary>
		public void Save(string tableName)
		{
			if(m_database.ExecuteNonQuery(m_connection, "", tableName, ref m_dataSet) != 0)
			{
				throw new UATException(enErrorCodes.ENODBCONNECTION, "Cannot write " + tableName);
			}
			m_dataSet.Tables[tableName].AcceptChanges();
		}

		/// <summary>
		/// Releases the data set.
		/// </summary>
		public void Dispose()
		{
			if(m_uatDataSet != null)
			{
				m_uatDataSet.Dispose();
				m_uatDataSet = null;
			}
		}
	}
}
