using System;
using System.IO;
using Mono.Data.Sqlite;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// A temporary server folder for a test: the server's shipped files (UAT.config, UATDatabase.xsd and the
	/// other data files of bin/server/, else of the data manager's data folder), a fresh UATData.mdb made from the schema
	/// script, no database reference or lock held (CDBResource), and the working directory set to it.
	/// Dispose restores the working directory and deletes the folder.
	/// <code>using (var f = new ServerFolder()) { ... f.Path ... }</code>
	/// </summary>
	public sealed class ServerFolder : IDisposable
	{
		/// <summary>
		/// Schema script that ships with the data manager.
		/// </summary>
		public const string SCHEMA_SCRIPT = "UATData.sql";

		private readonly string m_oldDirectory;

		/// <summary>
		/// Full path of the folder, which is also the working directory while the object lives.
		/// </summary>
		public string Path { get; private set; }

		/// <summary>
		/// Makes the folder, fills it and enters it.
		/// </summary>
		public ServerFolder()
		{
			string source = SourceFolder();
			Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "uat-server-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path);
			foreach (string file in Directory.GetFiles(source))
			{
				string ext = System.IO.Path.GetExtension(file).ToLowerInvariant();
				if (ext != ".dll" && ext != ".exe" && ext != ".pdb" && ext != ".mdb" && ext != ".ldb" && ext != ".log")
					File.Copy(file, System.IO.Path.Combine(Path, System.IO.Path.GetFileName(file)));
			}
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + System.IO.Path.Combine(Path, "UATData.mdb") + ";Version=3"))
			{
				conn.Open();
				using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(System.IO.Path.Combine(source, SCHEMA_SCRIPT)), conn))
					cmd.ExecuteNonQuery();
			}
			// A fresh server: no database reference or lock left by an earlier test.
			while (CDBResource.GetReferenceCount() > 0)
				CDBResource.ReleaseReference();
			CDBResource.ReleaseDBLock();
			m_oldDirectory = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Path;
		}

		/// <summary>
		/// bin/server/ when the build has filled it, otherwise the data manager's data folder.
		/// </summary>
		private static string SourceFolder()
		{
			// The test assembly's own folder (xunit runs a shadow copy of it elsewhere).
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(System.IO.Path.Combine(root, "Directory.Build.props")))
				root = System.IO.Path.GetDirectoryName(root);
			string server = System.IO.Path.Combine(root, "bin", "server");
			if (File.Exists(System.IO.Path.Combine(server, "UAT.config")) && File.Exists(System.IO.Path.Combine(server, SCHEMA_SCRIPT)))
				return server;
			return System.IO.Path.Combine(root, "Obrefen.UAT.UATDataManager", "data");
		}

		/// <summary>
		/// Leaves the folder and deletes it.
		/// </summary>
		public void Dispose()
		{
			Environment.CurrentDirectory = m_oldDirectory;
			Directory.Delete(Path, true);
		}
	}
}
