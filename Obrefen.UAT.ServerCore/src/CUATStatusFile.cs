using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Threading;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// The state that the server and the scheduler share while a discovery or download runs
	/// (the discovery status, the download status of each printer, the cancel flag, the printers
	/// of new models): a small text file in the working directory, one "key TAB value" a line,
	/// locked for each read-modify-write (a monitor within the process, a byte-range lock of the
	/// file between processes) so both processes see one state.
	/// </summary>
	internal class CUATStatusFile
	{
		/// <summary>
		/// The file, beside UAT.config.
		/// </summary>
		public const string STATUS_FILE = "UATStatus.txt";

		private static readonly object m_processLock = new object();
		private FileStream m_stream;
		private Hashtable m_values = new Hashtable();

		/// <summary>
		/// Opens and locks the file (waiting up to 5 s for the other process) and reads it.
		/// Close, on the same thread, writes it back and releases it.
		/// </summary>
		public CUATStatusFile()
		{
			Monitor.Enter(m_processLock);
			try
			{
				m_stream = new FileStream(STATUS_FILE, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
				for(int attempt = 0; ; attempt++)
				{
					try
					{
						m_stream.Lock(0, 1);
						break;
					}
					catch(IOException ex)
					{
						if(attempt >= 250)
							throw new UATException(enErrorCodes.EFILESYSTEMERROR, ex.Message);
						Thread.Sleep(20);
					}
				}
			}
			catch(Exception)
			{
				if(m_stream != null)
					m_stream.Close();
				Monitor.Exit(m_processLock);
				throw;
			}
			StreamReader reader = new StreamReader(m_stream, Encoding.UTF8);
			string line;
			while((line = reader.ReadLine()) != null)
			{
				string[] parts = line.Split(new char[] { '\t' }, 2);
				if(parts.Length == 2)
					m_values[parts[0]] = parts[1];
			}
		}

		/// <summary>
		/// A value, or null when the key is absent. Setting null removes the key.
		/// </summary>
		public string this[string key]
		{
			get { return (string)m_values[key]; }
			set
			{
				if(value == null)
					m_values.Remove(key);
				else
					m_values[key] = value.Replace('\n', ' ').Replace('\r', ' ');
			}
		}

		/// <summary>
		/// The keys that start with the prefix.
		/// </summary>
		public string[] KeysStartingWith(string prefix)
		{
			ArrayList keys = new ArrayList();
			foreach(string key in m_values.Keys)
			{
				if(key.StartsWith(prefix))
					keys.Add(key);
			}
			return (string[])keys.ToArray(typeof(string));
		}

		/// <summary>
		/// Writes the values back and releases the file.
		/// </summary>
		public void Close()
		{
			try
			{
				StringBuilder text = new StringBuilder();
				foreach(DictionaryEntry entry in m_values)
					text.Append(entry.Key).Append('\t').Append(entry.Value).Append('\n');
				byte[] bytes = Encoding.UTF8.GetBytes(text.ToString());
				m_stream.SetLength(0);
				m_stream.Write(bytes, 0, bytes.Length);
				m_stream.Flush();
				m_stream.Unlock(0, 1);
			}
			finally
			{
				m_stream.Close();
				Monitor.Exit(m_processLock);
			}
		}

		/// <summary>
		/// One value, read under the lock.
		/// </summary>
		public static string Read(string key)
		{
			CUATStatusFile file = new CUATStatusFile();
			try
			{
				return file[key];
			}
			finally
			{
				file.Close();
			}
		}

		/// <summary>
		/// Sets one value (null removes it) under the lock.
		/// </summary>
		public static void Write(string key, string value)
		{
			CUATStatusFile file = new CUATStatusFile();
			try
			{
				file[key] = value;
			}
			finally
			{
				file.Close();
			}
		}
	}
}
