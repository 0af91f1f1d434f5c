using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Reads and writes the XmlSerializer files of the settings classes (UAT.config, Schedules.xml
	/// and the other settings files in the working directory). The callers hold their own locks.
	/// </summary>
	internal class CXmlSettingsFile
	{
		/// <summary>
		/// Reads a file of the given type, with no DTD or outside resource; any fault (a missing
		/// file too) is a UATException of errorCode.
		/// </summary>
		public static object Read(Type type, string fileName, enErrorCodes errorCode)
		{
			try
			{
				XmlSerializer serializer = new XmlSerializer(type);
				XmlTextReader reader = new XmlTextReader(fileName);
				reader.DtdProcessing = DtdProcessing.Ignore;
				reader.XmlResolver = null;
				try
				{
					return serializer.Deserialize(reader);
				}
				finally
				{
					reader.Close();
				}
			}
			catch(Exception ex)
			{
				throw new UATException(errorCode, ex.Message);
			}
		}

		/// <summary>
		/// Writes value as an indented file of the given type; any fault is a UATException of
		/// errorCode.
		/// </summary>
		public static void Write(Type type, string fileName, object value, enErrorCodes errorCode)
		{
			try
			{
				Write(type, fileName, value);
			}
			catch(Exception ex)
			{
				throw new UATException(errorCode, ex.Message);
			}
		}

		/// <summary>
		/// Writes value as an indented file of the given type.
		/// </summary>
		public static void Write(Type type, string fileName, object value)
		{
			XmlSerializer serializer = new XmlSerializer(type);
			XmlTextWriter writer = new XmlTextWriter(new StreamWriter(fileName));
			writer.Formatting = Formatting.Indented;
			try
			{
				serializer.Serialize(writer, value);
			}
			finally
			{
				writer.Close();
			}
		}
	}
}
