using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Reads and writes the XML files of the reports part with XmlSerializer; one lock for all of
	/// them within the process.
	/// </summary>
	public class CXmlStore
	{
		private static readonly object m_lock = new object();

		/// <summary>
		/// Reads a file as the given type; a missing file gives a new object of that type.
		/// </summary>
		public static object Read(string fileName, Type type)
		{
			lock(m_lock)
			{
				if(!File.Exists(fileName))
					return Activator.CreateInstance(type);
				XmlTextReader reader = null;
				try
				{
					reader = new XmlTextReader(fileName);
					reader.DtdProcessing = DtdProcessing.Ignore;
					reader.XmlResolver = null;
					return new XmlSerializer(type).Deserialize(reader);
				}
				catch(Exception ex)
				{
					throw new UATException(enErrorCodes.DeserializationException, fileName + ": " + ex.Message);
				}
				finally
				{
					if(reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Writes an object as the file.
		/// </summary>
		public static void Write(string fileName, object data)
		{
			lock(m_lock)
			{
				XmlTextWriter writer = null;
				try
				{
					writer = new XmlTextWriter(new StreamWriter(fileName));
					writer.Formatting = Formatting.Indented;
					new XmlSerializer(data.GetType()).Serialize(writer, data);
				}
				catch(Exception ex)
				{
					throw new UATException(enErrorCodes.SerializationException, fileName + ": " + ex.Message);
				}
				finally
				{
					if(writer != null)
						writer.Close();
				}
			}
		}
	}
}
