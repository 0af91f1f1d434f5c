/*
 * Imports usage records: ImportUsageData turns a serialized string into a CUsageRecordCollection,
 * and UpdateDataBase writes it to the database. UpdateDataBase reads the connection string from
 * the config file and builds a dataset through CUATDataSet. It loads USERS and PRINTER from the
 * database, while JOB_ACC_TABLE is left to hold only the new job rows. A record is kept only if
 * its MAC_ADDRESS matches a printer and no stored job has the same start time and MAC. Added rows
 * are then pushed back through CUATDatabase.ExecuteNonQuery, USERS first and then JOB_ACC_TABLE.
 */
using System;
using System.Data;
using System.Globalization;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.UATDataManager
{
	/// <summary>
	/// Imports usage records into the UAT database.
	/// </summary>
	public class CUATImportManager:IUATImportManager
	{
		/// <summary>
		/// CUATImportManager default constructor.
		/// </summary>
		public CUATImportManager()
		{
			
		}
		
		#region IUATImportManager Members

		public int ImportUsageData(string usageRecords)
		{					
			int iReturn = 0;
			CUsageRecordCollection UsageRecordCollection;

			// Any failure to parse the input, whatever its cause, is reported as EBROKENREFLIST,
			// and nothing is written.
			try
			{
				UsageRecordCollection = new CUsageRecordCollection();
				UsageRecordCollection = CUsageRecordCollection.DeSerialize(usageRecords, false);
			}
			catch
			{
				return(int)enErrorCodes.EBROKENREFLIST;
			}

			iReturn = UpdateDataBase(UsageRecordCollection);
			return iReturn;
		}
		#endregion
		

		/// <summary>
		/// Stores the usage records of known printers in the job accounting and users tables.
		/// </summary>
		public int UpdateDataBase(CUsageRecordCollection UsageRecordCollection)
		{
			int iReturn = (int)enErrorCodes.ENOEXCEPTION;
			// en-US with user overrides turned off gives the same date text on every machine,
			// which the #...# date literal in the duplicate query needs.
			CultureInfo currentCulture = new CultureInfo("en-US",false);
			
			DataSet ds = null;
			CUATDataSet uatDataSet = null;
			int iStatus = (int)enErrorCodes.ENODBCONNECTION;
			CUATDatabase cUATDataBase;
			CUATConfig configFile;
			String connString;
			

			String[] tableName;
			try
			{
				cUATDataBase = new CUATDatabase();
				configFile = new CUATConfig();					
				
				/* Get Connection string from Config file */
				string strConnection = configFile.GetDBConnectionString();
				// A missing or empty DBConnection setting stops the import before any dataset is
				// built.
				if(strConnection == null || strConnection == "")
				{
					//Config File doesn't have DB Connection string
					return((int)enErrorCodes.ECONFIGFILEPROBLEM);
				}
				tableName = new string[] { "JOB_ACC_TABLE", "USERS", "PRINTER"};
				uatDataSet = new CUATDataSet(tableName);

				
				// GetDataSet hands back the dataset through ds; a null ds means it failed, and its
				// status is returned.
				enErrorCodes status = uatDataSet.GetDataSet(ref ds);
				if(ds == null)
				{
					uatDataSet.Dispose();
					return((int)status);
				}
				connString = strConnection;
				//Filling Users table in uatDataset.
				String strSQL = String.Format("SELECT * FROM {0};", "USERS");
				iStatus = cUATDataBase.ExecuteQuery(connString,strSQL,"USERS", ref ds);
				// Any query status other than ENOEXCEPTION is reported as ENODBCONNECTION, so the
				// database's own error code is not passed on.
				if(iStatus != (int)enErrorCodes.ENOEXCEPTION)
				{
					uatDataSet.Dispose();
					return((int)enErrorCodes.ENODBCONNECTION);
				}

				//Filling Printer table in uatDataset.
				strSQL = String.Format("SELECT * FROM {0};", "PRINTER");
				iStatus = cUATDataBase.ExecuteQuery(connString,strSQL,"PRINTER", ref ds);			
				if(iStatus != (int)enErrorCodes.ENOEXCEPTION)
				{
					uatDataSet.Dispose();
					return((int)enErrorCodes.ENODBCONNECTION);
				}

				int recordCount = 0;
				foreach(CUsageRecord record in UsageRecordCollection)
				{	
				
					//check if this record is already present in the database..if TRUE discard..
					String strMediaCustomType = "";
					// Rows.Find looks the MAC up by the PRINTER table's primary key, so records
					// from printers not in the table are skipped.
					if(record.MAC_ADDRESS != "" && ds.Tables["PRINTER"].Rows.Find(record.MAC_ADDRESS) != null)
					{
						// The duplicate query fills its own dataset, so rows already stored never
						// enter ds's JOB_ACC_TABLE, which must hold only rows to insert.
						tableName = new string[] { "JOB_ACC_TABLE"};
						CUATDataSet jobDataSet = new CUATDataSet(tableName);
						DataSet internalDataSet = null;
						status = jobDataSet.GetDataSet(ref internalDataSet);

						if(internalDataSet == null)
						{
							uatDataSet.Dispose();	
							return((int)status);
						}

						// Apostrophes in the MAC are doubled so the quoted literal stays closed;
						// for example, O'K becomes 'O''K'.
						strSQL = String.Format("SELECT * FROM {0} WHERE {1} = #{2}# AND {3} = '{4}';","JOB_ACC_TABLE", "JAT_START_TIME", record.JAT_START_TIME.ToString(currentCulture), "MAC_ADDRESS", record.MAC_ADDRESS.Replace("'", "''")); 
						iStatus = cUATDataBase.ExecuteQuery(connString,strSQL,"JOB_ACC_TABLE", ref internalDataSet);

						if(iStatus != (int)enErrorCodes.ENOEXCEPTION)
						{
							uatDataSet.Dispose();	
							jobDataSet.Dispose();
							internalDataSet.Dispose();
							return((int)enErrorCodes.ENODBCONNECTION);
						}
						DataRow row = ds.Tables["JOB_ACC_TABLE"].NewRow();
						row["MAC_ADDRESS"] = record.MAC_ADDRESS;
						row["PRINTER_MODEL"] = record.PRINTER_MODEL;
						row["CT_CONSU_NAME"] = record.CT_CONSU_NAME;
						row["JAT_PROTOCOL"] = record.JAT_PROTOCOL;
						row["USER_NAME"] = record.USER_NAME;
						row["JAT_FILE_NAME"]= record.JAT_FILE_NAME;
						row["JAT_JOB_NAME"]= record.JAT_JOB_NAME;
						row["JAT_HOST_NAME"] = record.JAT_HOST_NAME;
						row["JAT_SHEETS_PRINTED"] = record.JAT_SHEETS_PRINTED.ToString();
						row["JAT_SIDES_PRINTED"] = record.JAT_SIDES_PRINTED.ToString();
						row["JAT_START_TIME"] = record.JAT_START_TIME.ToString();
						row["JAT_END_TIME"] = record.JAT_END_TIME.ToString();	
						row["JAT_MEDIA_TYPE"]= record.JAT_MEDIA_TYPE;

						// An empty custom media type is stored as a single space.
						if(record.JAT_CUSTOM_TYPE != "")
						{						
							strMediaCustomType = record.JAT_CUSTOM_TYPE;
						}
						else
						{
							strMediaCustomType = " ";
						}

						row["JAT_CUSTOM_TYPE"]= strMediaCustomType;
						row["JAT_MEDIA_SIZE"] = record.JAT_MEDIA_SIZE;
						row["JAT_STD_CYAN_USED"] = record.JAT_STD_CYAN_USED.ToString();
						row["JAT_HI_CAP_CYAN_USED"]=record.JAT_HI_CAP_CYAN_USED.ToString();
						row["JAT_STD_MAGENTA_USED"] = record.JAT_STD_MAGENTA_USED.ToString();
						row["JAT_HI_CAP_MAGENTA_USED"] =record.JAT_HI_CAP_MAGENTA_USED.ToString();
						row["JAT_STD_YELLOW_USED"] = record.JAT_STD_YELLOW_USED.ToString();
						row["JAT_HI_CAP_YELLOW_USED"]=record.JAT_HI_CAP_YELLOW_USED.ToString();
						row["JAT_STD_BLACK_USED"] = record.JAT_STD_BLACK_USED.ToString();
						row["JAT_HI_CAP_BLACK_USED"] = record.JAT_HI_CAP_BLACK_USED.ToString();
						row["JAT_MEDIA_COST"] = record.JAT_MEDIA_COST.ToString();
						row["JAT_TOTAL_JOB_COST"] = record.JAT_TOTAL_JOB_COST.ToString();
						row["JAT_STAPLES_USED"] = record.JAT_STAPLES_USED.ToString();
						row["JAT_HI_CAP_MAINT_KIT_USED"] = record.JAT_HI_CAP_MAINT_KIT_USED.ToString();
						row["JAT_STD_MAINT_KIT_USED"] = record.JAT_STD_MAINT_KIT_USED;
						
						// The row is added only when the query found no stored job with this start
						// time and MAC; otherwise the built row is dropped.
						if(internalDataSet.Tables["JOB_ACC_TABLE"].Rows.Count  == 0)
						{
							//Row insertion in Job Accounting table
							ds.Tables["JOB_ACC_TABLE"].Rows.Add(row);								
							recordCount++;
							
							// A user name is added only once, since later records find the row
							// already added to ds.
							if(record.USER_NAME != "" && ds.Tables["USERS"].Rows.Find(record.USER_NAME) == null)
							{
								//row insertion in users table if Reference List is not broken.
								row = ds.Tables["USERS"].NewRow();
								row["USER_NAME"] = record.USER_NAME;
								//row insertion 
								ds.Tables["USERS"].Rows.Add(row);
							}
						}
						if(jobDataSet != null)
						{
							jobDataSet.Dispose();
							jobDataSet = null;							
						}
					}
				}
				

				// Nothing is written unless at least one new job row was added.
				if(recordCount > 0)
				{				
					
					// Update sends rows by their state, so USERS rows loaded from the database are
					// not written again; only added users go out.
					if(ds.Tables["USERS"].Rows.Count > 0)
					{
						//Update Users table with the changes
						iStatus = cUATDataBase.ExecuteNonQuery(connString,"","USERS",ref ds);
						if(iStatus != (int)enErrorCodes.ENOEXCEPTION)
						{
							uatDataSet.Dispose();					
							return((int)enErrorCodes.ENODBCONNECTION);
						}
					}
					if(ds.Tables["JOB_ACC_TABLE"].Rows.Count > 0)
					{
						//Update Job Accounting table with the changes			
						iStatus = cUATDataBase.ExecuteNonQuery(connString,"","JOB_ACC_TABLE",ref ds);				
						if(iStatus != (int)enErrorCodes.ENOEXCEPTION)
						{
							uatDataSet.Dispose();					
							return((int)enErrorCodes.ENODBCONNECTION);
						}
					}
				}
				
				if(uatDataSet != null)
				{
					uatDataSet.Dispose();					
					uatDataSet = null;
				}
			
				return iReturn;
			}

	
			catch(Exception)
			{
				if(ds != null)
				{
					ds.Dispose();
					ds = null;
				}
				if(uatDataSet != null)
				{
					uatDataSet.Dispose();
					uatDataSet = null;
				}
				// ds is disposed only on this path; the exception is rethrown with its stack kept.
				throw;
			}
		}
	}
}
