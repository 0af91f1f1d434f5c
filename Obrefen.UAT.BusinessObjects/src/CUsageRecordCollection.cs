using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The usage records of a query, an export or an import (XML root ArrayOfCUsageRecord). A CollectionBase with a typed indexer, so a DataGrid shows the CUsageRecord properties as columns.
	/// </summary>
	public class CUsageRecordCollection : CTypedCollection<CUsageRecord>
	{
		/// <summary>
		/// Returns the collection as XML text; when fileName is neither null nor "", also writes
		/// the XML to that file.
		/// </summary>
		public string Serialize(string fileName)
		{
			return CXmlHelper.Serialize(this, fileName);
		}

		/// <summary>
		/// Reads a collection from XML text, or from the file it names when isFile is true.
		/// Null or "" gives null.
		/// </summary>
		public static CUsageRecordCollection DeSerialize(string str, bool isFile)
		{
			if (str == null || str == "")
				return null;
			return CXmlHelper.DeSerialize<CUsageRecordCollection>(str, isFile, false);
		}
	}
}
