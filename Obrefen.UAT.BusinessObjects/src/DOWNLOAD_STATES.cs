using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// Download state of a printer (CPrinter.DownloadStatus, the PRINTER table's
	/// DOWNLOAD_STATUS). DOWNLOAD_NONE must be 0: CUATMainForm.PrinterTree.cs tests it as a literal 0.
	/// Printers with DOWNLOAD_PENDING are the downloadable ones of the printer tree's Default root.
	/// </summary>
	public enum DOWNLOAD_STATES
	{
		DOWNLOAD_NONE = 0,
		DOWNLOAD_PENDING = 1
	}
}
