using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The XmlSerializer text and file forms behind the Serialize and DeSerialize methods of the
	/// business objects; T is the serialized type, so each keeps its own XML root.
	/// </summary>
	internal static class CXmlHelper
	{
		/// <summary>
		/// Returns obj as XML text; when fileName is neither null nor "", also writes the XML to
		/// that file.
		/// </summary>
		public static string Serialize<T>(T obj, string fileName)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			if (fileName != null && fileName != "")
			{
				using (StreamWriter writer = new StreamWriter(fileName))
				{
					serializer.Serialize(writer, obj);
				}
			}
			StringWriter text = new StringWriter();
			serializer.Serialize(text, obj);
			return text.ToString();
		}

		/// <summary>
		/// Reads an object from XML text, or from the file it names when isFile is true. With
		/// asXml the file is read by an XmlTextReader that resolves no outside references (all its
		/// whitespace kept), else as text.
		/// </summary>
		public static T DeSerialize<T>(string str, bool isFile, bool asXml)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			if (isFile && asXml)
			{
				XmlTextReader xmlReader = new XmlTextReader(str);
				xmlReader.XmlResolver = null;
				try
				{
					return (T)serializer.Deserialize(xmlReader);
				}
				finally
				{
					xmlReader.Close();
				}
			}
			TextReader reader = isFile ? (TextReader)new StreamReader(str) : new StringReader(str);
			try
			{
				return (T)serializer.Deserialize(reader);
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// Serialize for the report classes: any failure comes as a UATException with
		/// SerializationException.
		/// </summary>
		public static string SerializeReport<T>(T obj, string fileName)
		{
			try
			{
				return Serialize(obj, fileName);
			}
			catch(System.Exception excep)
			{
				throw new UATException(enErrorCodes.SerializationException, excep.Message) ;
			}
		}

		/// <summary>
		/// DeSerialize for the report classes: null or "" gives null, a file is read as XML and any
		/// failure comes as a UATException with DeserializationException.
		/// </summary>
		public static T DeSerializeReport<T>(string str, bool isFile) where T : class
		{
			if (str == null || str == "")
				return null;
			try
			{
				return DeSerialize<T>(str, isFile, true);
			}
			catch(System.Exception excep)
			{
				throw new UATException(enErrorCodes.DeserializationException, excep.Message) ;
			}
		}
	}
}
