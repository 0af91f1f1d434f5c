using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// Key states of a report template's TCO mark (CReportTemplateData.m_isTCO, written 1 or 0).
	/// </summary>
	public enum enDFEnd
	{
		/// <summary>The template is a TCO template.</summary>
		VALID_KEY	= 1
	}
}
