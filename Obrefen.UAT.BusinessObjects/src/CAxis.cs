using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// The axes chosen for a template's chart: one X-axis key (null for a pie) and the Y-axis
	/// keys (string-table keys).
	/// </summary>
	public class CAxis
	{
		#region member variables

		public string	m_Xaxis;
		public string[]	m_Yaxis;

		#endregion	// member variables

		#region constructor

		/// <summary>
		/// A parameterless constructor is required by XmlSerializer.
		/// </summary>
		public CAxis()
		{
		}

		public CAxis(string xAxis, string[] yAxis)
		{
			m_Xaxis = xAxis ;
			m_Yaxis = yAxis ;
		}

		#endregion	// constructor
	}
}
