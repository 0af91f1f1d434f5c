// A stand-in for Word's automation object, written from its caller CReportHelper.SaveAsDoc: Word opens the report's HTML page and saves it under the target name; the stand-in keeps the HTML as it is (Word opens HTML files).
using System;
using System.IO;

namespace Office
{
	/// <summary>
	/// Opens a document and saves it under another name.
	/// </summary>
	public class WordApplication
	{
		private byte[]	m_document	= null;

		/// <summary>
		/// Reads the document (an HTML page) into memory.
		/// </summary>
		public void Open(string fileName)
		{
			m_document = File.ReadAllBytes(fileName);
		}

		/// <summary>
		/// Writes the open document under fileName. Every Word save format gets the HTML itself.
		/// </summary>
		public void SaveAs(string fileName, int fileFormat)
		{
			File.WriteAllBytes(fileName, m_document);
		}

		/// <summary>
		/// Closes the open document.
		/// </summary>
		public void Quit()
		{
			m_document = null;
		}
	}
}
