/*
 * Holds one printer chosen for a report, by MAC address and name, kept in CReportData.printers.
 */
using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A printer chosen for a report.
	/// </summary>
	public class CReportPrinterData
	{
		#region member variables

		public string	m_macAddress;
		public string	m_printerName;

		#endregion	// member variables

		#region constructor

		/// <summary>
		/// XmlSerializer needs this parameterless constructor to rebuild the printer when a
		/// report's XML is read back.
		/// </summary>
		public CReportPrinterData()
		{
		}

		public CReportPrinterData(string macAddress, string printerName)
		{
			m_macAddress = macAddress ;
			m_printerName = printerName ;
		}

		#endregion	// constructor
	}
}
