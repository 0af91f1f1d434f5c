using System.Data.Common;

namespace Obrefen.UAT.UATDataManager
{
	/// <summary>
	/// CDBResource is a Singleton class guarding any access to the UAT database.
	/// It maintains the reference count and the write lock of the database.
	/// </summary>
	public sealed class CDBResource
	{		
		/// <summary>
		/// static number of references of the database
		/// it is a singleton class which maintains just one instance of the 
		/// UAT database, to control access to database in multi-threaded
		/// environments, this static variable is used to increment the reference count
		/// in case multiple threads try to access the database
		/// </summary>
		private static int referenceCount;

		/// <summary>
		/// a flag to hold the db is locked to update or not.
		/// </summary>
		private static bool bIsDBLocked; 

		/// <summary>
		/// private constructor for CDBResource class.
		/// singleton class, no instances are created.
		/// </summary>
		private CDBResource()
		{
		}
		
	
		/// <summary>
		/// Function that returns the static reference count to the database.
		/// </summary>
		/// <returns>
		/// a integer representing the static reference count
		/// </returns>
		public static int GetReferenceCount()
		{
			int iReferenceCount;
			// All state is static and guarded by a lock on the type object, so counts and the flag
			// change together across threads in one process only.
			lock(typeof(CDBResource))
			{
				iReferenceCount = referenceCount;
			}
			return iReferenceCount;
		}

		/// <summary>
		/// Function to increment the static reference count
		/// </summary>
		/// <returns>
		/// boolean value whether the reference was successfully incremented or not.
		/// </returns>
		public static bool AddReference()
		{
			lock(typeof(CDBResource))
			{
				// New readers are refused while the write lock is held.
				if (bIsDBLocked == false)
				{
					referenceCount++;
					return(true);
				}
				else
					return(false);
			}
		}

		/// <summary>
		/// Function to decrement the static reference count
		/// </summary>
		/// <returns>
		/// void
		/// </returns>
		public static void ReleaseReference()
		{
			lock(typeof(CDBResource))
			{
				// The count never goes below zero, even if releases outnumber adds.
				if (referenceCount > 0)
				{
					referenceCount -= 1; 
				}
			}
		}

		/// <summary>
		/// Function to gives the lock to write in to the database and prevents other instance for writing again.
		/// </summary>
		/// <returns>
		/// boolean value whether the database lock is gained or not.
		/// </returns>
		public static bool LockDB()
		{
			lock(typeof(CDBResource))
			{
				// The write lock is granted only when no references are held and it is not
				// already locked, so only one caller can succeed.
				if (referenceCount == 0 && bIsDBLocked == false)
				{
					bIsDBLocked = true;					
					return(true);
				}
				else
				{
					return(false);
				}	
			}
		}

		/// <summary>
		/// This function is used to release the database lock after write.
		/// </summary>
		/// <returns>
		/// boolean value whether the release is successful.
		/// </returns>
		public static bool ReleaseDBLock()
		{
			lock(typeof(CDBResource))
			{
				// The lock is cleared unconditionally, whoever calls this.
				bIsDBLocked = false;								
				return(true);				
			}
		}
	}
}
