using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A printer group or a user group chosen for a report.
	/// </summary>
	public class CReportGroupData
	{
		#region member variables

		public string	m_name;
		public bool		m_bIsPrinterGroup;

		#endregion	// member variables

		#region constructor

		/// <summary>
		/// A parameterless constructor is required by XmlSerializer.
		/// </summary>
		public CReportGroupData()
		{
		}

		public CReportGroupData(string name, bool isPrinterGroup)
		{
			m_name = name ;
			m_bIsPrinterGroup = isPrinterGroup ;
		}

		#endregion	// constructor
	}
}
