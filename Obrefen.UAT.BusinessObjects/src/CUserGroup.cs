using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A user group with its users; the group named "" holds the users in no group. It keeps the
	/// default ToString: the client tells tree-node tags apart by their type name.
	/// </summary>
	public class CUserGroup
	{
		private string m_groupName = "";

		/// <summary>
		/// The users of the group.
		/// </summary>
		public CUserCollection userCollection = new CUserCollection();

		/// <summary>
		/// Creates an empty group.
		/// </summary>
		public CUserGroup()
		{
		}

		/// <summary>Group name.</summary>
		public string GroupName
		{
			get { return m_groupName; }
			set { m_groupName = value; }
		}
	}
}
