using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The non-supplies costs of a printer (XML root ArrayOfCNonSuppliesCost).
	/// </summary>
	public class CNonSuppliesCostCollection : CTypedCollection<CNonSuppliesCost>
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
		public static CNonSuppliesCostCollection DeSerialize(string str, bool isFile)
		{
			if (str == null || str == "")
				return null;
			return CXmlHelper.DeSerialize<CNonSuppliesCostCollection>(str, isFile, false);
		}
	}
}
