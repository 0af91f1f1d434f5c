using System;
using System.IO;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.ServerCore;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Reads and writes the XML files of the reports part through ServerCore's CXmlSettingsFile;
	/// one lock for all of them within the process.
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
				return CXmlSettingsFile.Read(type, fileName, enErrorCodes.DeserializationException);
			}
		}

		/// <summary>
		/// Writes an object as the file.
		/// </summary>
		public static void Write(string fileName, object data)
		{
			lock(m_lock)
			{
				CXmlSettingsFile.Write(data.GetType(), fileName, data, enErrorCodes.SerializationException);
			}
		}
	}
}
