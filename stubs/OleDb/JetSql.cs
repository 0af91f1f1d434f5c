// Part of the stand-in for System.Data.OleDb (stubs/OleDb): turns the Jet SQL that the data manager writes into SQLite's.
using System;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// Jet SQL to SQLite: a #date# literal becomes a DateTime parameter, so that it is written exactly as
	/// the provider writes stored dates; text inside '...' is left alone. The rest of the Jet SQL that the data manager
	/// uses (a table alias without AS, the closing ';') SQLite reads as it is.
	/// </summary>
	internal static class JetSql
	{
		private static readonly Regex s_literal = new Regex("'(?:[^']|'')*'|#([^#']*)#");

		/// <summary>
		/// Sets the command's text and parameters from a Jet statement.
		/// </summary>
		public static void Translate(string jetSql, SqliteCommand command)
		{
			// Jet reads a date literal in US order whatever the machine's culture.
			CultureInfo us = new CultureInfo("en-US", false);
			command.CommandText = s_literal.Replace(jetSql, delegate(Match m)
			{
				if (!m.Groups[1].Success)
					return m.Value;
				string name = "@jetdate" + command.Parameters.Count;
				SqliteParameter parameter = new SqliteParameter(name, DbType.DateTime);
				parameter.Value = DateTime.Parse(m.Groups[1].Value, us);
				command.Parameters.Add(parameter);
				return name;
			});
		}
	}
}
