using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A printer as the printer tree and the group calls carry it. It keeps the default ToString:
	/// the client tells tree-node tags apart by their type name.
	/// </summary>
	public class CPrinter
	{
		private string m_macAddress = "";
		private string m_printerName = "";
		private string m_printerModel = "";
		private string m_ipAddress = "";
		private bool m_canDownload;
		private int m_downloadStatus;

		/// <summary>
		/// Creates an empty printer.
		/// </summary>
		public CPrinter()
		{
		}

		/// <summary>MAC address, "hh:hh:hh:hh:hh:hh"; the printer's key.</summary>
		public string MacAddress
		{
			get { return m_macAddress; }
			set { m_macAddress = value; }
		}

		/// <summary>Display name.</summary>
		public string PrinterName
		{
			get { return m_printerName; }
			set { m_printerName = value; }
		}

		/// <summary>Model name.</summary>
		public string PrinterModel
		{
			get { return m_printerModel; }
			set { m_printerModel = value; }
		}

		/// <summary>IP address, dotted.</summary>
		public string IPAddress
		{
			get { return m_ipAddress; }
			set { m_ipAddress = value; }
		}

		/// <summary>True when job data is downloaded from this printer.</summary>
		public bool CanDownload
		{
			get { return m_canDownload; }
			set { m_canDownload = value; }
		}

		/// <summary>A DOWNLOAD_STATES value.</summary>
		public int DownloadStatus
		{
			get { return m_downloadStatus; }
			set { m_downloadStatus = value; }
		}
	}
}
