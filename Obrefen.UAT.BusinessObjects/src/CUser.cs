using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A user (a job's owner name).
	/// </summary>
	public class CUser
	{
		private string m_userName = "";

		/// <summary>
		/// Creates an empty user.
		/// </summary>
		public CUser()
		{
		}

		/// <summary>User name.</summary>
		public string UserName
		{
			get { return m_userName; }
			set { m_userName = value; }
		}
	}
}
