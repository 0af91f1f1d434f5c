using System;
using System.Data;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.UATDataManager
{
	/// <summary>
	/// This class handles all logic pertaining to seeking database tables. This class shifts the logic pertaining to 
	/// manupulation of data, from the main DataManager Library.
	/// </summary>



	public class CUATDataSet
	{
		/// <summary>
		/// These names must match the table names in UATDatabase.xsd exactly, because
		/// FillTablesSchema copies only the tables whose names match.
		/// </summary>
		public const string	printerTableName				=	"PRINTER";
		public const string	groupTableName					=	"GROUPS";
		public const string	printerGroupTableName			=	"PRINTER_GROUP";
		public const string	userTableName					=	"USERS";
		public const string	userGroupTableName				=	"USER_GROUP";
		public const string	consumableCostTableName			=   "COST_TABLE";
		public const string	usageDataTableName				=	"JOB_ACC_TABLE";
		public const string	nonConsumableCostTableName		=	"NON_CONSUMABLE_COST";
		public const string	capacityConstantTableName		=	"CAPACITY_CONSTANT";

		/// <summary>
		/// All the column Names of  PRINTER Table
		/// </summary>

		//1. Mac Address
		public const string	prnTableColNameMacAddress		=	"MAC_ADDRESS";  
		//2. Printer IP
		public const string prnTableColNamePrinterIP		=	"PRINTER_IP"; 
		//3. Printer Name
		public const string prnTableColNamePrinterName		=	"PRINTER_NAME";
		//4. Printer Model
		public const string prnTableColNamePrinterModel		=	"PRINTER_MODEL";
		//5. Can Download
		public const string prnTableColNameCanDownload		=	"CAN_DOWNLOAD";
		//6. Download Status
		public const string prnTableColNameDownloadStatus	=	"DOWNLOAD_STATUS";
		//7. Last Download Date
		public const string prnTableColNameLastDownloadDate =	"LAST_DOWNLOAD_DATE";
		//8. Last JOB Date 
		public const string prnTableColNameLastJobDate		=	"LAST_JOB_DATE";

		/// <summary>
		/// All the column Names of GROUPS Table
		/// </summary>

		//1. Group ID
		public const string grpTableColNameGroupID			=	"GROUP_ID";
		//2. Group Name
		public const string grpTableColNameGroupName		=	"GROUP_NAME";
		//3. Group Type
		public const string grpTableColNameGroupType		=	"GROUP_TYPE";
		//4. Parent Group ID
		public const string grpTableColNameParentGroupID	=	"PARENT_GROUP_ID";
		//5. No Of Leaves
        public const string grpTableColNameNoOfLeaves       =   "NO_OF_LEAVES";
		//6. No Of Sub Groups
        public const string grpTableColNameNoOfSubGroups    =   "NO_OF_SUBGROUPS";
		//7. Group Level
        public const string grpTableColNameLevel			=	"GROUP_LEVEL";

		/// <summary>
		/// All the column Names of PRINTER_GROUP Table
		/// </summary>

		//1. Group ID
		public const string prnGrpTableColNameGroupID			=	"GROUP_ID";
		//2. MAC Address
		public const string prnGrpTableColNameMac_address		=	"MAC_ADDRESS";
        //3. Is Model Group
        public const string prnGrpTableColNameIsModelGroup	    =	"IS_MODEL_GROUP";

		/// <summary>
		/// All the column Names of USERS Table and USER_GROUP table.
		/// </summary>

		//1. User Name
		public const string	usrTableColNameUserName				=	"USER_NAME";
		//1. Group ID
		public const string usrGrpTableColNameGroupID			=	"GROUP_ID";
		//2. User Name
		public const string usrGrpTableColNameUserName			=	"USER_NAME";

		/// <summary>
		/// All the column Names of COST_TABLE Table.
		/// </summary>

		//1. Printer Model
		public const string	consumableCostTableColNamePrinterModel	=	"PRINTER_MODEL";
		//2. Consumable Name
		public const string	consumableCostTableColNameCtConsuName	=	"CT_CONSU_NAME";
		//3. Consumable isMedia
		public const string	consumableCostTableColNameCtConsuIsMedia=	"CT_CONSU_IS_MEDIA";
		//4. Base Media Type
		public const string	consumableCostTableColNameCtBaseMedia	=	"CT_BASEMEDIA_TYPE";
		//5. Effective Date
		public const string	consumableCostTableColNameCtEffectiveDate=	"CT_EFFECTIVE_DATE";
		//6. Unit Cost
		public const string	consumableCostTableColNameCtCost		=	"CT_COST";
		//7. Unit Quantity
		public const string	consumableCostTableColNameCtQnty		=	"CT_QNTY";

		/// <summary>
		/// All the column Names of NON_CONSUMABLE_COST Table.
		/// </summary>

		//1. Mac Address
		public const string	nonConsumableCostTableColNameMacAddress	=	"MAC_ADDRESS";
		//2. NC Cost Name
		public const string	nonConsumableCostTableColNameNcCostName	=	"NC_COST_NAME";
		//3. NC  Cost
		public const string	nonConsumableCostTableColNameNcCost		=	"NC_COST";
		//4. NC Incurred Date
		public const string	nonConsumableCostTableColNameNcIncurredDate	=	"NC_INCURRED_DATE";

		/// <summary>
		/// All the column Names of JOB_ACC_TABLE Table.
		/// </summary>

		//1.	MAC Address
		public	const string usageDataTableColNameMacAddress		=	"MAC_ADDRESS";
		//2.	Printer Model
		public	const string usageDataTableColNamePrinterModel		=	"PRINTER_MODEL";
		//3.	Consumable Name
		public	const string usageDataTableColNameCtConsuName		=	"CT_CONSU_NAME";
		//4.	User Name
		public	const string usageDataTableColNameUserName			=	"USER_NAME";
		//5.	Job Protocol
		public	const string usageDataTableColNameJatProtocol		=	"JAT_PROTOCOL";
		//6.	Job File Name
		public	const string usageDataTableColNameJatFileName		=	"JAT_FILE_NAME";
		//7.	Job name
		public	const string usageDataTableColNameJatJobName		=	"JAT_JOB_NAME";
		//8.	Host Name
		public	const string usageDataTableColNameJatHostName		=	"JAT_HOST_NAME";
		//9.	Sheets Printed
		public	const string usageDataTableColNameJatSheetsPrinted	=	"JAT_SHEETS_PRINTED";
		//10.	Sides Printed
		public	const string usageDataTableColNameJatSidesPrinted	=	"JAT_SIDES_PRINTED";
		//11.	Job Start  Time
		public	const string usageDataTableColNameJatStartTime		=	"JAT_START_TIME";
		//12.	Job End Time
		public	const string usageDataTableColNameJatEndTime		=	"JAT_END_TIME";
		//13.	Job Media Type
		public	const string usageDataTableColNameJatMediaType		=	"JAT_MEDIA_TYPE";
		//14.	Job Custom Media
		public	const string usageDataTableColNameJatCustomMedia	=	"JAT_CUSTOM_TYPE";
		//15.	Media Size
		public	const string usageDataTableColNameJatMediaSize		=	"JAT_MEDIA_SIZE";
		//16.	Standard Cyan Used
		public	const string usageDataTableColNameJatStdCyanUsed	=	"JAT_STD_CYAN_USED";
		//17.	Standard Magenta Used
		public	const string usageDataTableColNameJatStdMagentaUsed	=	"JAT_STD_MAGENTA_USED";
		//18.	Standard Yellow Used
		public	const string usageDataTableColNameJatStdYellowUsed	=	"JAT_STD_YELLOW_USED";
		//19.	Standard Black Used
		public	const string usageDataTableColNameJatStdBlackUsed	=	"JAT_STD_BLACK_USED";
		//20.	Standard Maintainer Kit Used
		public	const string usageDataTableColNameJatStdMaintKitUsed=	"JAT_STD_MAINT_KIT_USED";
		//21.	Hi-Cap Cyan Used
		public	const string usageDataTableColNameJatHiCapCyanUsed	=	"JAT_HI_CAP_CYAN_USED";
		//22.	Hi-Cap Magenta Used
		public	const string usageDataTableColNameJatHiCapMagentaUsed	=	"JAT_HI_CAP_MAGENTA_USED";
		//23.	Hi-Cap Yellow Used
		public	const string usageDataTableColNameJatHiCapYellowUsed	=	"JAT_HI_CAP_YELLOW_USED";
		//24.	Hi-Cap Black Used
		public	const string usageDataTableColNameJatHiCapBlackUsed	=	"JAT_HI_CAP_BLACK_USED";
		//25.	Hi-Cap Maintainer Kit Used
		public	const string usageDataTableColNameJatHiCapMaintKitUsed=	"JAT_HI_CAP_MAINT_KIT_USED";
		//26.	Staples Used
		public	const string usageDataTableColNameJatStaplesUsed		=	"JAT_STAPLES_USED";
		//27.	Total Job Cost
		public	const string usageDataTableColNameJatTotalJobCost		=	"JAT_TOTAL_JOB_COST";
		//28.	Media Cost
		public	const string usageDataTableColNameJatMediaCost			=	"JAT_MEDIA_COST";

		/// <summary>
		/// All the column Names of CAPACITY_CONSTANT Table.
		/// </summary>

		//1. Printer Model
		public	const string capacityConstantTableColNamePrinterModel	=	"PRINTER_MODEL";
		//2. Consumable Name
		public	const string capacityConstantTableColNameCcConsuName	=	"CC_CONSU_NAME";
		//3. Consumable isMedia
		public	const string capacityConstantTableColNameCtConsuIsMedia =	"CT_CONSU_IS_MEDIA";
		//4. Capacity
		public	const string capacityConstantTableColNameCcCapacity	=	"CC_CAPACITY";

		/// <summary>
		/// Stays null whenever construction fails or after Dispose has run.
		/// </summary>
		protected	System.Data.DataSet		m_dataSet;
		protected	enErrorCodes			m_enErrorCodes;

		

		/// <summary>
		/// This constructor gets table schemas of the tables passed by creating a new instance of the data set and 
		/// reading the CDatabase File Schema from the .xsd. It then checks for the tables asked in the 
		/// DataSet and if copy the Table Schema to our member DataSet.
		/// </summary>
		public CUATDataSet(string [] tableNames)
		{
			// Every successful AddReference is paired with the ReleaseReference in Dispose, which
			// also runs on the failure path after a successful AddReference, so the reference count
			// is balanced whichever branch is taken.
			if(CDBResource.AddReference())
			{
				//Initialize the m_ds
				m_dataSet					=	new System.Data.DataSet();
				// With constraints enforced, any row that breaks a key or unique constraint copied
				// from the schema throws as soon as it is added, not later.
				m_dataSet.EnforceConstraints	=	true;
				if(!FillTablesSchema(tableNames))				
				{
					m_enErrorCodes		=	enErrorCodes.E_INV_NAME;
					// After this call m_dataSet is null and the reference is released, but the
					// object still exists; callers must check the code from GetDataSet rather than
					// use the data set.
					Dispose();
				}
			}
			else
			{
				// No data set is created on this path, and no reference is released because
				// AddReference returned false.
				m_enErrorCodes		=	enErrorCodes.E_INV_DB_NAME;
				m_dataSet			=	null;
			}
		}

		/// <summary>
		/// This private method copies the Table Schema from the Database DataSet
		/// </summary>
		private	bool				FillTablesSchema(string [] tableNames)
		{
			System.Data.DataSet		newDataSet;
			bool					blReturn;
			try
			{
				//Read the XSD file into a new data set and copy the schema of the tables 
				//we require into our member data set.
				newDataSet			=	new System.Data.DataSet("UATDataSet");
				// The schema is read from a relative path, so it resolves against the process
				// working directory; a missing or invalid file is caught below and makes the
				// constructor set E_INV_NAME.
				newDataSet.ReadXmlSchema("UATDatabase.xsd");

                // Now create the necessary tables in the dataset as per the file.

                foreach (string str in tableNames)
				{
					// A requested name with no matching table in the schema is skipped silently
					// and still counts as success, so a misspelt name gives a data set with fewer
					// tables rather than an error.
					foreach(System.Data.DataTable dataTable in newDataSet.Tables)
					{
						// The comparison is ordinal and case-sensitive, so a name must match the
						// schema exactly, for example "PRINTER" and not "Printer".
						if(str == dataTable.TableName)
						{
							// Copy keeps the table independent of newDataSet; a table object
							// cannot belong to two data sets, and newDataSet is discarded when
							// this method returns.
							m_dataSet.Tables.Add(newDataSet.Tables[str].Copy());
							// A name passed twice makes Add throw a duplicate-name error on the
							// second copy; the catch turns that into a false return while the
							// first copy stays in m_dataSet.
							break;
						}
					}
				}
				blReturn = true;
			}
			catch
			{
				// Any exception is turned into false, so the caller only sees E_INV_NAME and never
				// the cause, which could be a missing file, a bad schema or a duplicate table.
				blReturn			=	false;
			}
			return	blReturn;
		}
		/// <summary>
		/// This method is called by the CBackupManager when it closes the database. All refernces to CDBResource are made zero and
		/// the file count in the CDBResource is reduced by 1. CDatabase is the owner of the CDBResource.
		/// </summary>
		public	void		Dispose()
		{
			// Only the reference is cleared; no Dispose call is made on the DataSet, and calling
			// Dispose twice releases the shared reference twice.
			m_dataSet					=	null;
			CDBResource.ReleaseReference();
		}
		/// <summary>
		/// This method returns the CDatabase member DataSet in the passed paramater (ref type) to any instance
		/// of a class which passes an empty DataSet object to this method. This is copied deeply in 
		/// the recepient instance.
		/// </summary>
		public	enErrorCodes		GetDataSet(ref System.Data.DataSet dataSet)
		{
			// m_enErrorCodes is never assigned on the success path, so a successful construction
			// relies on the enum's default value being compared with E_SUCCESS here.
			if(m_enErrorCodes == enErrorCodes.E_SUCCESS)
				dataSet				=	m_dataSet;
			else
				dataSet				=	null;
			// The member data set itself is handed out, not a copy, so changes made by the caller
			// are seen through this instance, and Dispose only drops this instance's reference to
			// it.
			return	m_enErrorCodes;
		}
	}
}
