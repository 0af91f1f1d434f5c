// A stand-in for the system mail address book, written from its caller CReportHelper.LaunchAddressBook: the book is the plain text file contacts.txt in the program's folder (bin/client/contacts.txt for the client), one address a line, and the stand-in picks every address in it for To and none for Cc.
using System;
using System.Collections;
using System.IO;

namespace AddressBook
{
	/// <summary>
	/// Picks mail recipients from the contacts file.
	/// </summary>
	public class MailAddressBook
	{
		/// <summary>
		/// The contacts file: contacts.txt in the program's folder.
		/// </summary>
		private static readonly string ContactsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "contacts.txt");

		/// <summary>
		/// Gives the picked To and Cc addresses; both are empty when there is no contacts file.
		/// Blank lines are skipped.
		/// </summary>
		public static void Pick(out string[] toAddresses, out string[] ccAddresses)
		{
			ArrayList addresses = new ArrayList();
			if (File.Exists(ContactsFile))
			{
				foreach (string line in File.ReadAllLines(ContactsFile))
				{
					string address = line.Trim();
					if (address != "")
						addresses.Add(address);
				}
			}

			toAddresses = (string[]) addresses.ToArray(typeof(string));
			ccAddresses = new string[0];
		}
	}
}
