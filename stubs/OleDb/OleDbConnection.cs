// A stand-in for System.Data.OleDb.OleDbConnection, written from its callers in the data manager: the database file that the Jet connection string names is a SQLite file opened through Mono.Data.Sqlite.
using System;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// A connection to the database file named by the Data Source of a Jet connection string
	/// (relative to the working directory); the other keys (Provider, Mode, ...) are not needed here.
	/// </summary>
	internal sealed class OleDbConnection
	{
		private SqliteConnection m_connection;

		/// <summary>
		/// Creates a closed connection.
		/// </summary>
		public OleDbConnection(string connectionString)
		{
			SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
			builder.DataSource = DataSource(connectionString);
			builder.Version = 3;
			// Jet opens only an existing file.
			builder.FailIfMissing = true;
			m_connection = new SqliteConnection(builder.ToString());
		}

		/// <summary>
		/// The SQLite connection that does the work.
		/// </summary>
		internal SqliteConnection Connection
		{
			get { return m_connection; }
		}

		/// <summary>
		/// Opens the database file.
		/// </summary>
		public void Open()
		{
			try
			{
				m_connection.Open();
			}
			catch (SqliteException ex)
			{
				throw new OleDbException(ex);
			}
		}

		/// <summary>
		/// Closes the database file.
		/// </summary>
		public void Close()
		{
			m_connection.Close();
		}

		/// <summary>
		/// The value of Data Source, quoted or not, with Windows folder separators made '/'.
		/// </summary>
		private static string DataSource(string connectionString)
		{
			const string KEY = "Data Source=";
			int start = connectionString.IndexOf(KEY, StringComparison.OrdinalIgnoreCase);
			if (start < 0)
				throw new ArgumentException("No Data Source in the connection string.");
			start += KEY.Length;
			int end;
			if (start < connectionString.Length && connectionString[start] == '"')
			{
				start++;
				end = connectionString.IndexOf('"', start);
			}
			else
			{
				end = connectionString.IndexOf(';', start);
			}
			if (end < 0)
				end = connectionString.Length;
			return connectionString.Substring(start, end - start).Replace('\\', '/');
		}
	}
}
