/*
 * Tests the data manager's import, backup, list and restore jobs, each inside its own
 * ServerFolder. The helpers build fixtures: AddPrinter writes a PRINTER row through CUATDataSet
 * and CUATDatabase, Job and Records build serialized usage records, and Read fetches a whole table
 * so its rows can be counted. Every status is an int, and 0 is success throughout. Relative paths
 * such as UATData.mdb and Backup resolve against the current directory, so the tests rely on it
 * holding the database while they run.
 */
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.UATDataManager;
using Xunit;

namespace Obrefen.UAT.Tests
{
	/// <summary>
	/// The data manager's jobs (import, backup, list, restore) on a database made from the schema script.
	/// </summary>
	public class DataManagerTests
	{
		/// <summary>
		/// Every record from Job carries this address, and each test that imports adds a printer
		/// with it first.
		/// </summary>
		private const string MAC = "00:11:22:33:44:55";

		private static string Conn()
		{
			// A new backup manager is made here only to get the UAT database's connection string,
			// so every helper reads the same database as the jobs under test.
			return new CUATBackupManager().getDBConnectionString(CUATBackupManager.UAT_DB_NAME);
		}

		private static DataTable Read(string table)
		{
			DataSet ds = new DataSet();
			// ExecuteQuery fills ds by reference with a table named after the queried one; a
			// nonzero status fails the test here.
			Assert.Equal(0, new CUATDatabase().ExecuteQuery(Conn(), "SELECT * FROM " + table, table, ref ds));
			return ds.Tables[table];
		}

		private static void AddPrinter(string mac)
		{
			CUATDataSet set = new CUATDataSet(new string[] { CUATDataSet.printerTableName });
			DataSet ds = null;
			// GetDataSet returns through ds a data set that holds a PRINTER table, so NewRow gets
			// that table's columns.
			set.GetDataSet(ref ds);
			DataRow row = ds.Tables["PRINTER"].NewRow();
			row["MAC_ADDRESS"] = mac;
			ds.Tables["PRINTER"].Rows.Add(row);
			int status = new CUATDatabase().ExecuteNonQuery(Conn(), "", "PRINTER", ref ds);
			// The set is disposed before the status is asserted, so a failing insert never leaves
			// it open; an undisposed CUATDataSet makes backup and restore return the locked code,
			// as the last test shows.
			set.Dispose();
			Assert.Equal(0, status);
		}

		private static string Records(params CUsageRecord[] records)
		{
			CUsageRecordCollection collection = new CUsageRecordCollection();
			foreach (CUsageRecord record in records)
				collection.Add(record);
			// Produces the string form that ImportUsageData takes.
			return collection.Serialize(null);
		}

		private static CUsageRecord Job(string user, int day)
		{
			CUsageRecord record = new CUsageRecord();
			record.MAC_ADDRESS = MAC;
			record.USER_NAME = user;
			// Only the day varies, so two records with the same user and day are identical, and
			// the import test uses that to repeat one.
			record.JAT_START_TIME = new DateTime(2024, 3, day, 13, 5, 7);
			record.JAT_END_TIME = record.JAT_START_TIME.AddMinutes(1);
			record.JAT_SHEETS_PRINTED = 3;
			return record;
		}

		[Fact]
		public void ImportUsageData_StoresNewRecordsAndUsers_SkipsStoredOnes()
		{
			using (new ServerFolder())
			{
				AddPrinter(MAC);
				CUATImportManager import = new CUATImportManager();
				Assert.Equal(0, import.ImportUsageData(Records(Job("alice", 1), Job("bob", 2))));
				Assert.Equal(0, import.ImportUsageData(Records(Job("alice", 1), Job("alice", 3))));

				// The second import repeats alice's 1 March record and adds 3 March, so there are
				// 2 + 1 = 3 job rows and 2 users, alice and bob.
				Assert.Equal(3, Read("JOB_ACC_TABLE").Rows.Count);
				Assert.Equal(2, Read("USERS").Rows.Count);
				// Both imports gave back every reference they took on the database resource.
				Assert.Equal(0, CDBResource.GetReferenceCount());
			}
		}

		[Fact]
		public void ImportUsageData_QueryFailure_ReleasesDatabase()
		{
			using (new ServerFolder())
			{
				AddPrinter(MAC);
				using (SqliteConnection conn = new SqliteConnection("Data Source=UATData.mdb;Version=3"))
				{
					conn.Open();
					// The job table is dropped over a direct SQLite connection, so the import's
					// query fails.
					new SqliteCommand("DROP TABLE JOB_ACC_TABLE", conn).ExecuteNonQuery();
				}

				Assert.Equal((int)enErrorCodes.ENODBCONNECTION, new CUATImportManager().ImportUsageData(Records(Job("alice", 1))));
				// This backup succeeds only because the failed import released the database; an
				// open data set would make it return the locked code.
				Assert.Equal(0, new CUATBackupManager().BackupData("after"));
			}
		}

		[Fact]
		public void BackupData_WritesBackupFolder_AndIsListed()
		{
			using (new ServerFolder())
			{
				CUATBackupManager backup = new CUATBackupManager();
				string[] names, dates;
				// With no backups yet the list call returns this error code rather than 0.
				Assert.Equal((int)enErrorCodes.ENOBACKUPFILEAVAILABLE, backup.GetBackupFileList(out names, out dates));

				Assert.Equal(0, backup.BackupData("first"));
				// The padded name is listed as "second", so the manager trims backup names.
				Assert.Equal(0, backup.BackupData(" second "));

				Assert.True(File.Exists(Path.Combine("Backup", "first.mdb")));
				Assert.Equal(0, backup.GetBackupFileList(out names, out dates));
				Array.Sort(names);
				Assert.Equal(new string[] { "first", "second" }, names);
				Assert.Equal(2, dates.Length);
			}
		}

		[Fact]
		public void RestoreData_ReplacesDatabaseWithBackup()
		{
			using (new ServerFolder())
			{
				CUATBackupManager backup = new CUATBackupManager();
				AddPrinter(MAC);
				Assert.Equal(0, backup.BackupData("one printer"));
				// This printer is added after the backup, so the restore has to drop it.
				AddPrinter("66:77:88:99:AA:BB");

				Assert.Equal(0, backup.RestoreData("one printer"));

				DataTable printers = Read("PRINTER");
				Assert.Equal(1, printers.Rows.Count);
				Assert.Equal(MAC, printers.Rows[0]["MAC_ADDRESS"]);
			}
		}

		[Fact]
		public void RestoreData_InvalidBackup_IsRefused()
		{
			using (new ServerFolder())
			{
				AddPrinter(MAC);
				Directory.CreateDirectory("Backup");
				// text.mdb is not an SQLite file, and oneTable.mdb holds only a USERS table; both
				// restores must be refused.
				File.WriteAllText(Path.Combine("Backup", "text.mdb"), "not a database");
				using (SqliteConnection conn = new SqliteConnection("Data Source=Backup/oneTable.mdb;Version=3"))
				{
					conn.Open();
					new SqliteCommand("CREATE TABLE USERS (USER_NAME TEXT)", conn).ExecuteNonQuery();
				}
				CUATBackupManager backup = new CUATBackupManager();

				Assert.Equal((int)enErrorCodes.EINVALIDBACKUPDATABASE, backup.RestoreData("text"));
				Assert.Equal(72, backup.RestoreData("oneTable"));
				// Neither refused restore changed the live database, which still holds its one
				// printer.
				Assert.Equal(1, Read("PRINTER").Rows.Count);
			}
		}

		[Fact]
		public void BackupAndRestore_DatabaseInUse_AreRefused()
		{
			using (new ServerFolder())
			{
				CUATBackupManager backup = new CUATBackupManager();
				Assert.Equal(0, backup.BackupData("first"));
				// While this data set is open, backup and restore both return the locked code; the
				// finally block disposes it.
				CUATDataSet inUse = new CUATDataSet(new string[] { CUATDataSet.userTableName });
				try
				{
					Assert.Equal((int)enErrorCodes.EAPPLICATIONLOCKED, backup.BackupData("second"));
					Assert.Equal((int)enErrorCodes.EAPPLICATIONLOCKED, backup.RestoreData("first"));
				}
				finally
				{
					inUse.Dispose();
				}
				Assert.Equal(0, backup.BackupData("second"));

				// A backup or restore that is running holds the lock: another one is refused.
				Assert.True(CDBResource.LockDB());
				try
				{
					Assert.Equal((int)enErrorCodes.EAPPLICATIONLOCKED, backup.BackupData("third"));
					Assert.Equal((int)enErrorCodes.EAPPLICATIONLOCKED, backup.RestoreData("first"));
				}
				finally
				{
					// The lock is static, so releasing it in finally keeps a failed assert from
					// leaving it held for later tests.
					CDBResource.ReleaseDBLock();
				}
			}
		}
	}
}
