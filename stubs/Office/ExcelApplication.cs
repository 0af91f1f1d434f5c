// A stand-in for Excel's automation object, written from its caller CReportHelper.SaveAsXls: Excel opens the report's HTML page and saves it under the target name; the stand-in keeps the HTML as it is (Excel opens HTML files).
using System;
using System.IO;

namespace Office
{
	/// <summary>
	/// Opens a workbook and saves it under another name.
	/// </summary>
	public class ExcelApplication
	{
		private byte[]	m_workbook	= null;

		/// <summary>
		/// Reads the workbook (an HTML page) into memory.
		/// </summary>
		public void Open(string fileName)
		{
			m_workbook = File.ReadAllBytes(fileName);
		}

		/// <summary>
		/// Writes the open workbook under fileName.
		/// </summary>
		public void SaveAs(string fileName)
		{
			File.WriteAllBytes(fileName, m_workbook);
		}

		/// <summary>
		/// Closes the open workbook.
		/// </summary>
		public void Quit()
		{
			m_workbook = null;
		}
	}
}
