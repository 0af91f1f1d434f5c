using System.Data;
using System.IO;
using System.Xml.Serialization;
using Obrefen.UAT.BusinessObjects;
using Obrefen.UAT.UATDataManager;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// User groups: GROUPS rows of type USER_GROUP_TYPE, their users USER_GROUP rows. Users (from
	/// the job data) in no group form the group named "", which can't be renamed, deleted or
	/// created.
	/// </summary>
	public class CUserGroupManager : IUserGroupManager
	{
		/// <summary>
		/// GROUP_TYPE of a user group.
		/// </summary>
		internal const int USER_GROUP_TYPE = 2;

		private static readonly CGroupTable m_groups = new CGroupTable(USER_GROUP_TYPE, CUATDataSet.userTableName, CUATDataSet.userGroupTableName,
			CUATDataSet.usrGrpTableColNameGroupID, CUATDataSet.usrGrpTableColNameUserName, null, ERRORCODES.ERR_NO_USER_GROUP, IsUngrouped);

		public CUserGroupManager()
		{
		}

		/// <summary>
		/// Adds an empty user group.
		/// </summary>
		public int AddUserGroup(string groupName)
		{
			return m_groups.AddGroup(groupName);
		}

		/// <summary>
		/// Adds the users of a CUserCollection (XmlSerializer) to a group; users already in it
		/// are left as they are.
		/// </summary>
		public int AddUsersToGroup(string users, string groupName)
		{
			CUserCollection userCollection = (CUserCollection)new XmlSerializer(typeof(CUserCollection)).Deserialize(new StringReader(users));
			string[] userNames = new string[userCollection.Count];
			for(int index = 0; index < userNames.Length; index++)
			{
				userNames[index] = userCollection[index].UserName;
			}
			return m_groups.AddMembers(userNames, groupName, ERRORCODES.ERR_ADD_USR_TO_GROUP_FAILED);
		}

		/// <summary>
		/// Adds one user to the groups named in an XmlSerializer string[].
		/// </summary>
		public int AddUserToGroups(string userName, string groups)
		{
			return m_groups.AddToGroups(userName, groups, ERRORCODES.ERR_ADD_USR_TO_GROUP_FAILED);
		}

		/// <summary>
		/// Takes a user out of a group.
		/// </summary>
		public int RemoveUserFromGroup(string userName, string groupName)
		{
			return m_groups.RemoveMember(userName, groupName, ERRORCODES.ERR_DELETE_USER_FAILED);
		}

		/// <summary>
		/// Deletes a group with its memberships; its users stay in the other groups or in "".
		/// </summary>
		public int RemoveUserGroup(string groupName)
		{
			return m_groups.RemoveGroup(groupName);
		}

		/// <summary>
		/// Renames a group.
		/// </summary>
		public int RenameUserGroup(string oldGroupName, string newGroupName)
		{
			return m_groups.RenameGroup(oldGroupName, newGroupName);
		}

		/// <summary>
		/// Moves a user from one group to another; from "" it is only added.
		/// </summary>
		public int MoveUser(string userName, string srcGroup, string dstGroup)
		{
			CUATTables tables = m_groups.OpenTables();
			try
			{
				DataRow destination = m_groups.FindGroup(tables, dstGroup);
				if(destination == null || tables[CUATDataSet.userTableName].Rows.Find(userName) == null)
				{
					return (int)ERRORCODES.ERR_MOVE_USER_FAILED;
				}
				DataRow memberLink = null;
				if(srcGroup != "")
				{
					DataRow source = m_groups.FindGroup(tables, srcGroup);
					memberLink = (source == null) ? null : m_groups.FindLink(tables, (int)source[CUATDataSet.grpTableColNameGroupID], userName);
					if(memberLink == null)
					{
						return (int)ERRORCODES.ERR_MOVE_USER_FAILED;
					}
					if(source == destination)
					{
						return 0;
					}
				}
				m_groups.MoveLink(tables, memberLink, destination, userName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// All groups as an XmlSerializer CUserGroupCollection (UTF-16, as the client reads it):
		/// first "" with the users in no group, then the groups by name.
		/// </summary>
		public int GetUserGroups(out string userGroups)
		{
			CUserGroupCollection collection = new CUserGroupCollection();
			CUATTables tables = m_groups.OpenTables();
			try
			{
				CUserGroup ungrouped = new CUserGroup();
				ungrouped.GroupName = "";
				foreach(DataRow user in tables[CUATDataSet.userTableName].Select("", CUATDataSet.usrTableColNameUserName))
				{
					string userName = user[CUATDataSet.usrTableColNameUserName].ToString();
					if(tables[CUATDataSet.userGroupTableName].Select(CUATDataSet.usrGrpTableColNameUserName + " = '" + userName.Replace("'", "''") + "'").Length == 0)
					{
						ungrouped.userCollection.Add(User(userName));
					}
				}
				collection.Add(ungrouped);
				foreach(DataRow group in m_groups.Groups(tables))
				{
					CUserGroup userGroup = new CUserGroup();
					userGroup.GroupName = group[CUATDataSet.grpTableColNameGroupName].ToString();
					int groupID = (int)group[CUATDataSet.grpTableColNameGroupID];
					foreach(DataRow link in tables[CUATDataSet.userGroupTableName].Select("", CUATDataSet.usrGrpTableColNameUserName))
					{
						if(m_groups.IsLinkOf(link, groupID))
						{
							userGroup.userCollection.Add(User(link[CUATDataSet.usrGrpTableColNameUserName].ToString()));
						}
					}
					collection.Add(userGroup);
				}
			}
			finally
			{
				tables.Dispose();
			}
			userGroups = CPrinterGroupManager.Serialize(typeof(CUserGroupCollection), collection);
			return 0;
		}

		private static CUser User(string userName)
		{
			CUser user = new CUser();
			user.UserName = userName;
			return user;
		}

		/// <summary>
		/// Whether a name is the group "" of the users in no group.
		/// </summary>
		private static bool IsUngrouped(CUATTables tables, string groupName)
		{
			return groupName == "";
		}
	}
}
