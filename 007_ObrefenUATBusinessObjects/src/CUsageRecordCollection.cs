using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The usage records of a query, an export or an import (XML root ArrayOfCUsageRecord). A CollectionBase with a typed indexer, so a DataGrid shows the CUsageRecord properties as columns.
	/// </summary>
	public class CUsageRecordCollection : CollectionBase
	{
		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public CUsageRecordCollection()
		{
		}

		/// <summary>
		/// The item at the given position.
		/// </summary>
		public CUsageRecord this[int index]
		{
			get { return (CUsageRecord)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Appends an item and returns its position.
		/// </summary>
		public int Add(CUsageRecord item)
		{
			return List.Add(item);
		}

		/// <summary>
		/// Returns the collection as XML text; when fileName is neither null nor "", also writes
		/// the XML to that file.
		/// </summary>
		public string Serialize(string fileName)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(CUsageRecordCollection));
			if (fileName != null && fileName != "")
			{
				using (StreamWriter writer = new StreamWriter(fileName))
				{
					serializer.Serialize(writer, this);
				}
			}
			StringWriter text = new StringWriter();
			serializer.Serialize(text, this);
			return text.ToString();
		}

		/// <summary>
		/// Reads a collection from XML text, or from the file it names when isFile is true.
		/// Null or "" gives null.
		/// </summary>
		public static CUsageRecordCollection DeSerialize(string str, bool isFile)
		{
			if (str == null || str == "")
				return null;
			XmlSerializer serializer = new XmlSerializer(typeof(CUsageRecordCollection));
			TextReader reader = isFile ? (TextReader)new StreamReader(str) : new StringReader(str);
			try
			{
				return (CUsageRecordCollection)serializer.Deserialize(reader);
			}
			finally
			{
				reader.Close();
			}
		}
	}
}
