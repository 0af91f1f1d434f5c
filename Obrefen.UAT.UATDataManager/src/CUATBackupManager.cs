using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Xml;
using Obrefen.UAT.BusinessObjects;
using System.Xml.XPath;

namespace Obrefen.UAT.UATDataManager
{
	/// <summary>
	/// Implementation of IUATBackupManager. 
	/// This class provides the method used for backing up and restoring the data.
	/// </summary>
	public class CUATBackupManager:IUATBackupManager
	{
		/// <summary>
		/// UAT directory where the backup files are stored.
		/// </summary>
		/// <remarks>
		/// "Backup".
		/// </remarks>
		public const string UAT_DB_BACKUP_PATH = "Backup";

		/// <summary>
		/// Name of UAT database file.
		/// </summary>
		/// <remarks>
		/// "UATData.mdb"
		/// </remarks>
		public const string UAT_DB_NAME = "UATData.mdb";
	
		/// <summary>
		/// CUATBackupManager default constructor.
		/// </summary>
		public CUATBackupManager()
		{
		}

		/// <summary>
		///Returns the list of backup database files. This method is used when restoring the data. 
		/// </summary>
		/// <param name="fileNames">
		/// Names of the backup database files
		/// </param>
		/// <param name="fileAttribute">
		/// File attributes
		/// </param>
		/// <returns>
		/// Error Code
		/// </returns>
		public int GetBackupFileList(out string[] fileNames, out string[] fileAttribute)
		{
			fileNames = null;
			fileAttribute = null;
			int count = 0;
			try
			{	
				// Check if the Backup directory exits
				System.IO.DirectoryInfo dir = new 
					System.IO.DirectoryInfo(CUATBackupManager.UAT_DB_BACKUP_PATH);
				if(dir.Exists)
				{
					// An error code is returned when the folder is missing, the folder is empty,
					// or it holds no .mdb file, so callers see one code for "nothing to restore".
					System.IO.FileInfo[] files = dir.GetFiles();
					
					// Check if any file exists in the directory
					if(files.Length == 0)
					{
						// non avaliable, return error code  
						return (int)enErrorCodes.ENOBACKUPFILEAVAILABLE;
					}
					// Get the number of  backup files 
					foreach(System.IO.FileInfo fileInfo in files)
					{
						// The extension is compared case-insensitively, so .mdb and .MDB both
						// count. The first pass only sizes the arrays and the second pass fills
						// them.
						if(fileInfo.Extension.ToUpper() == ".MDB")
						{
							count++;
						}
					}
					if(count == 0)
					{
						// non avaliable, return error code  
						return (int)enErrorCodes.ENOBACKUPFILEAVAILABLE;
					}
					// Fill the file name and attribute array
					fileNames = new string[count];
					fileAttribute = new string[count];
					count = 0;

					string name;

					foreach(System.IO.FileInfo fileInfo in files)
					{
						if(fileInfo.Extension.ToUpper() == ".MDB")
						{
							name = fileInfo.Name;

							// Remove the file extension
							name = name.Remove(name.Length-4,4);

							fileNames[count] = name;
							// The last-write time is formatted in the current culture.
							fileAttribute[count] = fileInfo.LastWriteTime.ToString();
							count++;
						}
					}
				}
				else
				{
					// BackUp directory not found, 
					return (int)enErrorCodes.ENOBACKUPFILEAVAILABLE;
				}
				// success, return no exception error codes.
				return (int)enErrorCodes.ENOEXCEPTION;
			}
			catch
			{
				// Unhandled error code received, return the appropriate message
				return (int)enErrorCodes.ENOBACKUPFILEAVAILABLE;
			}
		}
		
		
		/// <summary>
		/// This method copies the current database to the default backup directory
		/// </summary>
		/// <param name="fileName">
		/// Backup file name LIKE TestDB
		/// </param>
		/// <returns>
		/// Error codes
		/// </returns>
		public int BackupData(string fileName)
		{
			Boolean bLockStatus = true;
			if(fileName != null && fileName != "")
			{
				// Get the application lock
				bLockStatus = CDBResource.LockDB(); 
			
				// Lock gaining unsuccessful, means other instance is reading/writing data.
				// return error code.
				if (!bLockStatus)
					return (int)enErrorCodes.EAPPLICATIONLOCKED;

				try
				{
					// Check if the Backup directory exits
					System.IO.DirectoryInfo dir = new 
						System.IO.DirectoryInfo(CUATBackupManager.UAT_DB_BACKUP_PATH);
				
					if(!dir.Exists)
					{
						// The Backup directory is created relative to the current working
						// directory, like the database file.
						dir = System.IO.Directory.CreateDirectory(CUATBackupManager.UAT_DB_BACKUP_PATH);
					}
				
					// Copy the database to the backup directory.
					if(dir.Exists)
					{
						if(bLockStatus == true)
						{					
							if(System.IO.File.Exists(CUATBackupManager.UAT_DB_NAME))
							{
								// The copy overwrites any backup of the same name. Surrounding
								// spaces are trimmed from the name first.
								System.IO.File.Copy(CUATBackupManager.UAT_DB_NAME,
									System.IO.Path.Combine(CUATBackupManager.UAT_DB_BACKUP_PATH, fileName.Trim() +
									".mdb"), true);
							}
							else
							{							
								//UAT Database file was not found.
								CDBResource.ReleaseDBLock();
								return (int)enErrorCodes.EDATABASEFILENOTFOUND;
							}
						}
						else
						{
							// Release the lock and return with error code
							return (int)enErrorCodes.EAPPLICATIONLOCKED;
						}
					}
					else
					{
						//BackUp Directory - File system error
						CDBResource.ReleaseDBLock();
						return (int)enErrorCodes.EFILESYSTEMERROR;
					}
	
				}
				catch
				{
					// Release the application lock.
					if(bLockStatus == true)
					{
						CDBResource.ReleaseDBLock();
					}
	
					// return the appropriate error code
					return (int)enErrorCodes.EBACKUPDATAFAILED;
				}

				// If lock was gained, release it
				if (bLockStatus == true)
					CDBResource.ReleaseDBLock();

				return (int)enErrorCodes.ENOEXCEPTION;
			}
			else
			{
				// Database path or backup directory has invalid values
				return (int)enErrorCodes.INVALIDBACKUPFILE;
			}
		}
		
		/// <summary>
		/// This method restores the current database with the database selected
		/// by the user.
		/// </summary>
		/// <param name="fileName">
		/// Restore file name, user selected like TestDB
		/// </param>
		/// <returns>
		/// Error codes
		/// </returns>
		public int RestoreData(string fileName)
		{
			Boolean bLockStatus = true;
			int valid = (int)enErrorCodes.ENOEXCEPTION;

			if(fileName != null && fileName != "")
			{
				// The name is mapped to Backup/<name>.mdb, the file that BackupData writes.
				fileName = System.IO.Path.Combine(CUATBackupManager.UAT_DB_BACKUP_PATH, fileName + ".mdb");
				// Get the application lock
				bLockStatus = CDBResource.LockDB(); 
			
				// Lock gaining unsuccessful, means other instance is reading/writing data.
				// return error code.
				if (!bLockStatus)
					return (int)enErrorCodes.EAPPLICATIONLOCKED; 					
				
				// Getting the connection string from config file.
				String connString = getDBConnectionString(fileName);
				
				try
				{	
					if(bLockStatus == true)
					{					
						// before we over write the existing table with what is there in the backup file, let us first check the validity
						// of the backup file by validating the table schema present in the backup file, with the schema that a proper 
						// backup file should contain.
						 valid = ValidateRestoredDatabase(connString);
						// The live database is overwritten only after the backup passes the schema
						// check. A failed check returns EINVALIDBACKUPDATABASE with nothing
						// copied.
						if(valid == (int)enErrorCodes.ENOEXCEPTION )
						{
							//Backup database file selected by user found. copy over the backupfile to the our base path;
							System.IO.File.Copy(fileName, CUATBackupManager.UAT_DB_NAME, true);
						
						}
					}
					else
					{
						// Release the lock and return with error code
						return (int)enErrorCodes.EAPPLICATIONLOCKED;
					}
				}
				catch
				{
					// Release the application lock.
					if(bLockStatus == true)
					{
						CDBResource.ReleaseDBLock();
					}
					// return the appropriate error code
					return (int)enErrorCodes.ERESTOREFAILED;
				}

				// If lock was gained, release it

				if (bLockStatus == true)
					CDBResource.ReleaseDBLock();
				// Return successful error code
				return valid;
			}
			else
			{
				// Database path or backup directory has invalid values
				return (int)enErrorCodes.INVALIDBACKUPFILE;
			}
		}


		/// <summary>
		/// Checks that each expected table in the backup has the listed columns.
		/// MissingSchemaAction.Error makes FillSchema throw on a column not in UATDatabase.xsd, and
		/// a missing table or column makes the query fail; any exception gives
		/// EINVALIDBACKUPDATABASE.
		/// </summary>
		public int ValidateRestoredDatabase(string connString)
		{
			int valid = (int)enErrorCodes.ENOEXCEPTION ;
			
			DataSet restoreData = null;

			try
			{
				restoreData = new DataSet();
		
				restoreData.ReadXmlSchema("UATDatabase.xsd");
						
				// check if CapacityConstant  table has the right schema
				DataTable[] dataTableArray;

				OleDbDataAdapter adapter = new OleDbDataAdapter();
							
				// set the missing schema action to error
				adapter.MissingSchemaAction = MissingSchemaAction.Error;
			
				// The connection is never opened explicitly; FillSchema opens and closes it
				// itself.
				OleDbConnection conn = new OleDbConnection( connString);
				
				// get the data for the Capacity Constant table
				OleDbCommand cmd = new OleDbCommand(string.Format("SELECT CC_CAPACITY, CC_CONSU_NAME, CT_CONSU_IS_MEDIA, PRINTER_MODEL FROM {0};", 
					"CAPACITY_CONSTANT"), conn);

				// Set the select command for the adapter
				adapter.SelectCommand = cmd;

			
				//fill the data into the dataset, we dont need the data just the schema
			
				dataTableArray = adapter.FillSchema( restoreData , SchemaType.Mapped, "CAPACITY_CONSTANT");
				if(dataTableArray.Length == 0)
				{
					if(restoreData != null)
						restoreData.Dispose();
					//the CC_tabel doesnt have the right schema
					return (int)enErrorCodes.EINVALIDBACKUPDATABASE;
				}

				// check now for cost_table
				adapter.SelectCommand.CommandText = string.Format("SELECT CT_CONSU_IS_MEDIA, CT_CONSU_NAME, CT_COST, CT_EFFECTIVE_DATE, CT_QNTY, PRINTER_MODEL FROM COST_TABLE {0};", 
					"COST_TABLE");

				dataTableArray = adapter.FillSchema( restoreData , SchemaType.Mapped,"COST_TABLE");
				if(dataTableArray.Length == 0)
				{
					if(restoreData != null)
						restoreData.Dispose();
					return (int)enErrorCodes.EINVALIDBACKUPDATABASE;
				}

				// check now for group table 
				adapter.SelectCommand.CommandText = string.Format("SELECT GROUP_ID, GROUP_LEVEL, GROUP_NAME, GROUP_TYPE, NO_OF_LEAVES, NO_OF_SUBGROUPS, PARENT_GROUP_ID FROM {0};", 
					"GROUPS");
			
				dataTableArray = adapter.FillSchema( restoreData , SchemaType.Mapped, "GROUPS");
				if(dataTableArray.Length == 0)
				{
					if(restoreData != null)
						restoreData.Dispose();
					return (int)enErrorCodes.EINVALIDBACKUPDATABASE;
				}
			
				// check now for job summary  table 
				adapter.SelectCommand.CommandText = string.Format("SELECT CT_CONSU_NAME," +
					" JAT_END_TIME, JAT_FILE_NAME, JAT_HI_CAP_BLACK_USED, JAT_HI_CAP_CYAN_USED, JAT_HI_CAP_MAGENTA_USED," +
					" JAT_HI_CAP_MAINT_KIT_USED, JAT_HI_CAP_YELLOW_USED, JAT_HOST_NAME, JAT_JOB_NAME, JAT_MEDIA_COST," +
					" JAT_MEDIA_SIZE, JAT_MEDIA_TYPE, JAT_PROTOCOL, JAT_SHEETS_PRINTED, JAT_SIDES_PRINTED," +
					" JAT_STAPLES_USED, JAT_START_TIME, JAT_STD_BLACK_USED, JAT_STD_CYAN_USED, JAT_STD_MAGENTA_USED," +
					" JAT_STD_MAINT_KIT_USED, JAT_STD_YELLOW_USED, JAT_TOTAL_JOB_COST, MAC_ADDRESS, PRINTER_MODEL," +
					" USER_NAME FROM {0};", 
					"JOB_ACC_TABLE");
				
				dataTableArray = adapter.FillSchema( restoreData , SchemaType.Mapped, "JOB_ACC_TABLE");
				if(dataTableArray.Length == 0)
				{
					if(restoreData != null)
						restoreData.Dispose();
					return (int)enErrorCodes.EINVALIDBACKUPDATABASE;
				}

			
				// check now for non consumable cost table 
				adapter.SelectCommand.CommandText = string.Format("SELECT MAC_ADDRESS, NC_COST, NC_COST_NAME, NC_INCURRED_DATE FROM {0};", 
					"NON_CONSUMABLE_COST");

				dataTableArray = adapter.FillSchema( restoreData , SchemaType.Mapped, "NON_CONSUMABLE_COST");
				if(dataTableArray.Length == 0)
				{
					if(restoreData != null)
						restoreData.Dispose();
					return (int)enErrorCodes.EINVALIDBACKUPDATABASE;
				}

				// check now for printer  table 
				adapter.SelectCommand.CommandText = string.Format(@"SELECT     CAN_DOWNLOAD, DOWNLOAD_STATUS, LAST_DOWNLOAD_DATE, LAST_JOB_DATE," +
																   @" MAC_ADDRESS, PRINTER_IP, PRINTER_MODEL, PRINTER_NAME" +
																   @" FROM {0};", 
					"PRINTER");

				dataTableArray = adapter.FillSchema( restoreData , SchemaType.Mapped, "PRINTER");
				if(dataTableArray.Length == 0)
				{
					if(restoreData != null)
						restoreData.Dispose();
					return (int)enErrorCodes.EINVALIDBACKUPDATABASE;
				}
			

				// check now for printer group  table 
				adapter.SelectCommand.CommandText = string.Format("SELECT GROUP_ID, IS_MODEL_GROUP, MAC_ADDRESS FROM {0};", 
					"PRINTER_GROUP");

				dataTableArray = adapter.FillSchema( restoreData , SchemaType.Mapped, "PRINTER_GROUP");
				if(dataTableArray.Length == 0)
				{
					if(restoreData != null)
						restoreData.Dispose();
					return (int)enErrorCodes.EINVALIDBACKUPDATABASE;
				}
			
				// check now for user group  table 
				adapter.SelectCommand.CommandText = string.Format("SELECT GROUP_ID, USER_NAME FROM {0};", 
					"USER_GROUP");

				dataTableArray = adapter.FillSchema( restoreData , SchemaType.Mapped, "USER_GROUP");
				if(dataTableArray.Length == 0)
				{
					if(restoreData != null)
						restoreData.Dispose();
					return (int)enErrorCodes.EINVALIDBACKUPDATABASE;
				}

			
				// check now for users  table 
				adapter.SelectCommand.CommandText = string.Format("SELECT USER_NAME FROM {0};", 
					"USERS");

				dataTableArray = adapter.FillSchema( restoreData , SchemaType.Mapped, "USERS");
				if(dataTableArray.Length == 0)
				{
					if(restoreData != null)
						restoreData.Dispose();
					return (int)enErrorCodes.EINVALIDBACKUPDATABASE;
				}
			}
			catch
			{
				if(restoreData != null)
					restoreData.Dispose();
				return (int)enErrorCodes.EINVALIDBACKUPDATABASE;
			}
			if(restoreData != null)
				restoreData.Dispose();
			return (valid);
			
		}

		/// <summary>
		/// This method builds the database connection string from the config file,
		/// pointing its data source to the given database file.
		/// </summary>
		/// <param name="fileName">database file to use as data source</param>
		public string getDBConnectionString(string fileName)
		{
			// Copies the configured connection string and replaces only the value of Data
			// Source="..." with fileName. Example: Provider=X;Data Source="UATData.mdb";Mode=1
			// becomes Provider=X;Data Source="Backup\A.MDB";Mode=1.
			string DBConnectionString = null;
			string XPath = "/uat_configuration/app_settings/DBConnection";
			string[] connString = new string[2];
			int index = 0;
			try
			{
				// open uat configuration file
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Ignore;
				settings.XmlResolver = null;
				XPathDocument document;
				using(XmlReader reader = XmlReader.Create(CUATConfig.UAT_CONFIG_FILE, settings))
				{
					document = new XPathDocument(reader);
				}
				// and create a navigator for it
				XPathNavigator navigator = document.CreateNavigator();
				// create an expression to select the connection string
				XPathExpression expression = navigator.Compile(XPath);
				// select node containing the connection string
				XPathNodeIterator nodes = navigator.Select(expression);
				if(nodes != null)
				{
					nodes.MoveNext();
					DBConnectionString = nodes.Current.ToString();

					if(DBConnectionString != string.Empty)
					{
						connString[0] = DBConnectionString;
						connString[1] = DBConnectionString;

						// Requires a quoted Data Source=" entry. Without one, index is -1, Remove
						// throws, and the method returns null.
						index = connString[0].IndexOf(@"Data Source=""");

						connString[0] = connString[0].Remove(index, connString[0].Length - index);

						// Drops everything up to the first character after the start of Data
						// Source=; the next step then cuts to the first ';', which leaves
						// ";Mode=1..." as the tail.
						connString[1] = connString[1].Remove(0	,	index + 1);

						index = connString[1].IndexOf(";") ;
						connString[1] = connString[1].Remove(0, index);

						DBConnectionString = connString[0] + @"Data Source=""" + fileName + @"""" + connString[1];
					}
				}
			}
			catch
			{
				// Any parse failure gives null, and RestoreData then fails its schema check.
				DBConnectionString = null;
			}
			return DBConnectionString;
		}
	}
}
