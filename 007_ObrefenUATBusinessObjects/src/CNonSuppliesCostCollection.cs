using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The non-supplies costs of a printer (XML root ArrayOfCNonSuppliesCost).
	/// </summary>
	public class CNonSuppliesCostCollection : CollectionBase
	{
		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public CNonSuppliesCostCollection()
		{
		}

		/// <summary>
		/// The item at the given position.
		/// </summary>
		public CNonSuppliesCost this[int index]
		{
			get { return (CNonSuppliesCost)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Appends an item and returns its position.
		/// </summary>
		public int Add(CNonSuppliesCost item)
		{
			return List.Add(item);
		}

		/// <summary>
		/// Returns the collection as XML text; when fileName is neither null nor "", also writes
		/// the XML to that file.
		/// </summary>
		public string Serialize(string fileName)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(CNonSuppliesCostCollection));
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
		public static CNonSuppliesCostCollection DeSerialize(string str, bool isFile)
		{
			if (str == null || str == "")
				return null;
			XmlSerializer serializer = new XmlSerializer(typeof(CNonSuppliesCostCollection));
			TextReader reader = isFile ? (TextReader)new StreamReader(str) : new StringReader(str);
			try
			{
				return (CNonSuppliesCostCollection)serializer.Deserialize(reader);
			}
			finally
			{
				reader.Close();
			}
		}
	}
}
