// A stand-in for System.Data.OleDb.OleDbCommand, written from its callers in the data manager: Jet SQL run through Mono.Data.Sqlite.
using System;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// A SQL statement in Jet syntax on a connection.
	/// </summary>
	internal sealed class OleDbCommand
	{
		/// <summary>
		/// The statement, in Jet syntax.
		/// </summary>
		public string CommandText;

		/// <summary>
		/// The connection the statement runs on.
		/// </summary>
		public OleDbConnection Connection;

		/// <summary>
		/// Creates a command on a connection.
		/// </summary>
		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			CommandText = cmdText;
			Connection = connection;
		}

		/// <summary>
		/// Runs a statement that returns no rows on the open connection.
		/// </summary>
		/// <returns>the number of rows changed</returns>
		public int ExecuteNonQuery()
		{
			try
			{
				using (SqliteCommand command = ToSqlite())
				{
					return command.ExecuteNonQuery();
				}
			}
			catch (SqliteException ex)
			{
				throw new OleDbException(ex);
			}
		}

		/// <summary>
		/// The same statement as a SQLite command on the SQLite connection.
		/// </summary>
		internal SqliteCommand ToSqlite()
		{
			SqliteCommand command = new SqliteCommand(Connection.Connection);
			JetSql.Translate(CommandText, command);
			return command;
		}
	}
}
