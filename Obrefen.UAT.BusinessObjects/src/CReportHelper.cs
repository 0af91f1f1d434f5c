using System;
using System.Text;
using AddressBook;
using Office;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// Report helpers shared by client and server: the operating system check, saving a report
	/// page as a Word or Excel file, and picking mail recipients from the address book.
	/// </summary>
	public class CReportHelper
	{
		/// <summary>
		/// os value of a system that prints and mails reports.
		/// </summary>
		private const int OS_PRINT_AND_MAIL = 1 ;

		/// <summary>
		/// os value of Windows 95/98, which neither prints nor mails reports.
		/// </summary>
		private const int OS_WIN9X = 2 ;

		/// <summary>
		/// Tells what this machine's operating system allows for scheduled reports.
		/// </summary>
		/// <param name="os">OS_WIN9X or OS_PRINT_AND_MAIL; 0 when the system is not supported.</param>
		/// <returns>Success, or OSNotSupported for Win32s and Windows CE.</returns>
		public static enErrorCodes GetOS(out int os)
		{
			os = 0 ;
			switch(Environment.OSVersion.Platform)
			{
				case PlatformID.Win32S:
				case PlatformID.WinCE:
					return enErrorCodes.OSNotSupported ;
				case PlatformID.Win32Windows:
					os = OS_WIN9X ;
					break ;
				default:
					os = OS_PRINT_AND_MAIL ;
					break ;
			}
			return enErrorCodes.Success ;
		}

		/// <summary>
		/// Saves a report page as a Word file through Word.
		/// </summary>
		/// <param name="htmlFile">The report page.</param>
		/// <param name="targetFile">The file to write.</param>
		/// <param name="saveFormat">Word's save format.</param>
		public static void SaveAsDoc(string htmlFile, string targetFile, enWordSaveFormat saveFormat)
		{
			WordApplication word = new WordApplication() ;
			try
			{
				word.Open(htmlFile) ;
				word.SaveAs(targetFile, (int)saveFormat) ;
			}
			finally
			{
				word.Quit() ;
			}
		}

		/// <summary>
		/// Saves a report page as an Excel file through Excel.
		/// </summary>
		/// <param name="htmlFile">The report page.</param>
		/// <param name="targetFile">The file to write.</param>
		public static void SaveAsXls(string htmlFile, string targetFile)
		{
			ExcelApplication excel = new ExcelApplication() ;
			try
			{
				excel.Open(htmlFile) ;
				excel.SaveAs(targetFile) ;
			}
			finally
			{
				excel.Quit() ;
			}
		}

		/// <summary>
		/// Lets the user pick recipients from the mail address book.
		/// </summary>
		/// <param name="to">The To addresses, each followed by ';' (the form the mail page appends to its text box).</param>
		/// <param name="cc">The Cc addresses in the same form.</param>
		public static void LaunchAddressBook(out string to, out string cc)
		{
			string[] toAddresses ;
			string[] ccAddresses ;
			MailAddressBook.Pick(out toAddresses, out ccAddresses) ;
			to = JoinAddresses(toAddresses) ;
			cc = JoinAddresses(ccAddresses) ;
		}

		/// <summary>
		/// Writes each address followed by ';'.
		/// </summary>
		private static string JoinAddresses(string[] addresses)
		{
			StringBuilder text = new StringBuilder() ;
			foreach(string address in addresses)
			{
				text.Append(address) ;
				text.Append(';') ;
			}
			return text.ToString() ;
		}
	}
}
