// A stand-in for System.Data.OleDb.OleDbDataAdapter, written from its callers in the data manager: fills and writes data set tables through Mono.Data.Sqlite.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// Fills data set tables from a SELECT, reads their schema, and writes their changed rows.
	/// </summary>
	internal sealed class OleDbDataAdapter
	{
		/// <summary>
		/// The SELECT that fills the table, and from which the writes are made.
		/// </summary>
		public OleDbCommand SelectCommand;

		/// <summary>
		/// What to do with a column or table the data set does not have.
		/// </summary>
		public MissingSchemaAction MissingSchemaAction = MissingSchemaAction.Add;

		/// <summary>
		/// Set by an OleDbCommandBuilder attached to this adapter.
		/// </summary>
		internal bool BuildCommands;

		/// <summary>
		/// Creates an adapter with no command.
		/// </summary>
		public OleDbDataAdapter()
		{
		}

		/// <summary>
		/// Creates an adapter whose SELECT runs on its own connection.
		/// </summary>
		public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
		{
			SelectCommand = new OleDbCommand(selectCommandText, new OleDbConnection(selectConnectionString));
		}

		/// <summary>
		/// Adds the rows of the SELECT to the table, opening and closing the connection if it is closed.
		/// </summary>
		/// <returns>the number of rows added</returns>
		public int Fill(DataSet dataSet, string srcTable)
		{
			try
			{
				using (SqliteDataAdapter adapter = ToSqlite())
				{
					return adapter.Fill(dataSet, srcTable);
				}
			}
			catch (SqliteException ex)
			{
				throw new OleDbException(ex);
			}
		}

		/// <summary>
		/// Gives the table the columns and key of the SELECT.
		/// </summary>
		/// <returns>the table, or none</returns>
		public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType, string srcTable)
		{
			try
			{
				using (SqliteDataAdapter adapter = ToSqlite())
				{
					return adapter.FillSchema(dataSet, schemaType, srcTable);
				}
			}
			catch (SqliteException ex)
			{
				throw new OleDbException(ex);
			}
		}

		/// <summary>
		/// Writes the added, changed and deleted rows of the table.
		/// </summary>
		/// <returns>the number of rows written</returns>
		public int Update(DataSet dataSet, string srcTable)
		{
			try
			{
				using (SqliteDataAdapter adapter = ToSqlite())
				using (SqliteCommandBuilder builder = BuildCommands ? new SqliteCommandBuilder(adapter) : null)
				{
					return adapter.Update(dataSet, srcTable);
				}
			}
			catch (SqliteException ex)
			{
				throw new OleDbException(ex);
			}
		}

		/// <summary>
		/// The same adapter on the SQLite connection.
		/// </summary>
		private SqliteDataAdapter ToSqlite()
		{
			SqliteDataAdapter adapter = new SqliteDataAdapter(SelectCommand.ToSqlite());
			adapter.MissingSchemaAction = MissingSchemaAction;
			return adapter;
		}
	}
}
