using System.Collections;
using System.Data;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// One part of a report: a printer, user or group (or a printer and user pair) with the usage
	/// rows and non-supplies cost rows that belong to it.
	/// </summary>
	public class CReportSeries
	{
		public string m_name;
		/// <summary>MAC addresses of the series, or null for any printer.</summary>
		public Hashtable m_macs;
		/// <summary>User names of the series, or null for any user.</summary>
		public Hashtable m_users;
		/// <summary>JOB_ACC_TABLE rows.</summary>
		public ArrayList m_rows = new ArrayList();
		/// <summary>NON_CONSUMABLE_COST rows (printer series only).</summary>
		public ArrayList m_costRows = new ArrayList();

		public CReportSeries(string name, Hashtable macs, Hashtable users)
		{
			m_name = name;
			m_macs = macs;
			m_users = users;
		}

		/// <summary>
		/// True when the row's printer and user belong to the series.
		/// </summary>
		public bool Holds(DataRow row)
		{
			if(m_macs != null && !m_macs.ContainsKey(row["MAC_ADDRESS"].ToString()))
				return false;
			if(m_users != null && (row.Table.Columns.Contains("USER_NAME") == false || !m_users.ContainsKey(row["USER_NAME"].ToString())))
				return false;
			return true;
		}
	}
}
