using System.Data;
using System.Data.OleDb;

using Obrefen.UAT.BusinessObjects;


namespace Obrefen.UAT.UATDataManager
{
	/// <summary>
	/// CUATDatabase is a class that acts as a wrapper to the database API used
	/// to access an UAT database. Note that this class can read from a database using a query and populate a table
	/// in a dataset. Also, it can write a dataset to a database table, given the connection string.
	/// </summary>
	public class CUATDatabase
	{
		/// <summary>
		/// Passes a query to the database and fills the returned results into a table of the dataset
		/// </summary>
		/// <param name="connectionString">
		/// connection string used to connect to the UAT database
		/// </param>
		/// <param name="queryString">
		/// the query to pass to the database
		/// </param>
		/// <param name="tableName">
		/// the table name to populate in the dataset where the results will be filled in
		/// </param>
		/// <param name="dataSet">
		/// the dataset to fill, it must be created by the caller
		/// </param>
		/// <returns>0 on success, -1 for incorrect arguments, otherwise the database error code</returns>
		public int ExecuteQuery(string connectionString, string queryString, 
			string tableName, ref DataSet dataSet)
		{
			if (connectionString == null || connectionString == "" || 
				queryString == null || queryString == ""
				|| tableName == null || tableName == ""
				|| dataSet == null)
			{
				// A return of -1 marks bad arguments. An OleDbException error code is an HRESULT,
				// which is normally negative, so callers should compare against 0 only.
				return -1; // incorrect arguments
			}

			try
			{
				OleDbDataAdapter adapter = new OleDbDataAdapter(queryString,connectionString);

				// Fill opens and closes the connection itself, and adds to or merges with any rows
				// already in the table.
				adapter.Fill(dataSet,tableName);
				return 0;
			}
			catch (OleDbException ex)
			{
				return ex.ErrorCode; // database error code
			}
		}

		/// <summary>
		/// Executes a write query on the database, or writes the changed rows of a dataset table to the database 
		/// </summary>
		/// <param name="connectionString">
		/// connection string used to connect to the UAT database
		/// </param>
		/// <param name="queryString">
		/// the write query to pass to the database; when empty, the changed rows of the table
		/// in the dataset are written instead
		/// </param>
		/// <param name="tableName">
		/// the table name to write in the database
		/// </param>
		/// <param name="dataSet">
		/// the dataset holding the changed rows, it must be created by the caller
		/// </param>
		/// <returns>0 on success, -1 for incorrect arguments, otherwise the database error code</returns>
		public int ExecuteNonQuery(string connectionString, string queryString, string tableName, ref DataSet dataSet)
		{
			// tableName is checked only after the direct-query branch, because a direct query does
			// not need it.
			if (connectionString == null || connectionString == "" || dataSet == null)
			{
				return -1; // incorrect arguments
			}

			try
			{
				OleDbConnection conn = new OleDbConnection(connectionString);

				//for direct writes like a delete or an insert

				if (queryString != null && queryString != "")
				{
					// dataset is ignored in this case
					OleDbCommand command = new OleDbCommand(queryString, 
						conn);
					command.Connection.Open();
					command.ExecuteNonQuery();
					command.Connection.Close();

					return(0);
				}
				if (tableName == null || tableName == "")
				{
					//not enough arguments in the method call
					return -1;
				}


				//for indirect writes like a change of values - "update based on the changed rows of a selected dataset and a table"

				OleDbDataAdapter adapter = new OleDbDataAdapter();

				// The command builder creates insert, update and delete commands from this SELECT,
				// so the table must have a primary key.
				string sqlCommand = "SELECT * FROM " + tableName;

				adapter.SelectCommand = new OleDbCommand(sqlCommand,conn);

				OleDbCommandBuilder builder = new OleDbCommandBuilder(adapter);
				conn.Open();
				// Update writes only rows whose state is Added, Modified or Deleted. An
				// OleDbException before Close leaves the connection open.
				adapter.Update(dataSet, tableName);
				conn.Close();

				return 0;
			}
			catch (OleDbException ex)
			{
				return ex.ErrorCode; // database error code
			}
		}	

	}
}
