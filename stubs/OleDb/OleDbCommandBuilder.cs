// A stand-in for System.Data.OleDb.OleDbCommandBuilder, written from its callers in the data manager: the adapter's writes are made by Mono.Data.Sqlite's command builder.
using System;

namespace System.Data.OleDb
{
	/// <summary>
	/// Lets an adapter write the changed rows of a table, with INSERT, UPDATE and DELETE statements
	/// made from its SELECT.
	/// </summary>
	internal sealed class OleDbCommandBuilder
	{
		/// <summary>
		/// Attaches to the adapter whose Update then writes the rows.
		/// </summary>
		public OleDbCommandBuilder(OleDbDataAdapter adapter)
		{
			adapter.BuildCommands = true;
		}
	}
}
