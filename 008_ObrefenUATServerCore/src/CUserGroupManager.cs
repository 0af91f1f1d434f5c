using System;
using System.Collections;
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

		private static readonly string[] m_tableNames = new string[] { CUATDataSet.userTableName, CUATDataSet.groupTableName, CUATDataSet.userGroupTableName };

		public CUserGroupManager()
		{
		}

		/// <summary>
		/// Adds an empty user group.
		/// </summary>
		public int AddUserGroup(string groupName)
		{
			if(groupName == null || groupName.Trim() == "")
			{
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			}
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				if(FindGroup(tables, groupName) != null)
				{
					return (int)ERRORCODES.ERR_GROUP_EXISTS;
				}
				DataTable groups = tables[CUATDataSet.groupTableName];
				DataRow group = groups.NewRow();
				group[CUATDataSet.grpTableColNameGroupID] = CPrinterGroupManager.NextGroupID(groups);
				group[CUATDataSet.grpTableColNameGroupName] = groupName;
				group[CUATDataSet.grpTableColNameGroupType] = USER_GROUP_TYPE;
				group[CUATDataSet.grpTableColNameParentGroupID] = 0;
				group[CUATDataSet.grpTableColNameNoOfLeaves] = 0;
				group[CUATDataSet.grpTableColNameNoOfSubGroups] = 0;
				group[CUATDataSet.grpTableColNameLevel] = 1;
				groups.Rows.Add(group);
				tables.Save(CUATDataSet.groupTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Adds the users of a CUserCollection (XmlSerializer) to a group; users already in it
		/// are left as they are.
		/// </summary>
		public int AddUsersToGroup(string users, string groupName)
		{
			CUserCollection userCollection = (CUserCollection)new XmlSerializer(typeof(CUserCollection)).Deserialize(new StringReader(users));
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				DataRow group = FindGroup(tables, groupName);
				if(group == null)
				{
					return (groupName == "") ? (int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP : (int)ERRORCODES.ERR_NO_USER_GROUP;
				}
				foreach(CUser user in userCollection)
				{
					if(tables[CUATDataSet.userTableName].Rows.Find(user.UserName) == null)
					{
						return (int)ERRORCODES.ERR_ADD_USR_TO_GROUP_FAILED;
					}
				}
				foreach(CUser user in userCollection)
				{
					AddLink(tables, (int)group[CUATDataSet.grpTableColNameGroupID], user.UserName);
				}
				tables.Save(CUATDataSet.userGroupTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Adds one user to the groups named in an XmlSerializer string[].
		/// </summary>
		public int AddUserToGroups(string userName, string groups)
		{
			string[] groupNames = (string[])new XmlSerializer(typeof(string[])).Deserialize(new StringReader(groups));
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				if(tables[CUATDataSet.userTableName].Rows.Find(userName) == null)
				{
					return (int)ERRORCODES.ERR_ADD_USR_TO_GROUP_FAILED;
				}
				ArrayList groupRows = new ArrayList();
				foreach(string groupName in groupNames)
				{
					DataRow group = FindGroup(tables, groupName);
					if(group == null)
					{
						return (groupName == "") ? (int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP : (int)ERRORCODES.ERR_NO_USER_GROUP;
					}
					groupRows.Add(group);
				}
				foreach(DataRow group in groupRows)
				{
					AddLink(tables, (int)group[CUATDataSet.grpTableColNameGroupID], userName);
				}
				tables.Save(CUATDataSet.userGroupTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Takes a user out of a group.
		/// </summary>
		public int RemoveUserFromGroup(string userName, string groupName)
		{
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				DataRow group = FindGroup(tables, groupName);
				if(group == null)
				{
					return (groupName == "") ? (int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP : (int)ERRORCODES.ERR_NO_USER_GROUP;
				}
				DataRow memberLink = FindLink(tables, (int)group[CUATDataSet.grpTableColNameGroupID], userName);
				if(memberLink == null)
				{
					return (int)ERRORCODES.ERR_DELETE_USER_FAILED;
				}
				memberLink.Delete();
				tables.Save(CUATDataSet.userGroupTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Deletes a group with its memberships; its users stay in the other groups or in "".
		/// </summary>
		public int RemoveUserGroup(string groupName)
		{
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				DataRow group = FindGroup(tables, groupName);
				if(group == null)
				{
					return (groupName == "") ? (int)ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP : (int)ERRORCODES.ERR_NO_USER_GROUP;
				}
				int groupID = (int)group[CUATDataSet.grpTableColNameGroupID];
				foreach(DataRow link in tables[CUATDataSet.userGroupTableName].Select())
				{
					if(IsLinkOf(link, groupID))
					{
						link.Delete();
					}
				}
				group.Delete();
				tables.Save(CUATDataSet.userGroupTableName);
				tables.Save(CUATDataSet.groupTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Renames a group.
		/// </summary>
		public int RenameUserGroup(string oldGroupName, string newGroupName)
		{
			if(newGroupName == null || newGroupName.Trim() == "")
			{
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			}
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				DataRow group = FindGroup(tables, oldGroupName);
				if(group == null)
				{
					return (oldGroupName == "") ? (int)ERRORCODES.ERR_CANNOT_RENAME_DEFAULT_GROUP : (int)ERRORCODES.ERR_NO_USER_GROUP;
				}
				if(newGroupName == oldGroupName)
				{
					return 0;
				}
				if(FindGroup(tables, newGroupName) != null)
				{
					return (int)ERRORCODES.ERR_CANNOT_RENAME_GROUP_EXISTS;
				}
				group[CUATDataSet.grpTableColNameGroupName] = newGroupName;
				tables.Save(CUATDataSet.groupTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Moves a user from one group to another; from "" it is only added.
		/// </summary>
		public int MoveUser(string userName, string srcGroup, string dstGroup)
		{
			CUATTables tables = new CUATTables(m_tableNames);
			try
			{
				DataRow destination = FindGroup(tables, dstGroup);
				if(destination == null || tables[CUATDataSet.userTableName].Rows.Find(userName) == null)
				{
					return (int)ERRORCODES.ERR_MOVE_USER_FAILED;
				}
				if(srcGroup != "")
				{
					DataRow source = FindGroup(tables, srcGroup);
					DataRow memberLink = (source == null) ? null : FindLink(tables, (int)source[CUATDataSet.grpTableColNameGroupID], userName);
					if(memberLink == null)
					{
						return (int)ERRORCODES.ERR_MOVE_USER_FAILED;
					}
					if(source == destination)
					{
						return 0;
					}
					memberLink.Delete();
				}
				AddLink(tables, (int)destination[CUATDataSet.grpTableColNameGroupID], userName);
				tables.Save(CUATDataSet.userGroupTableName);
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
			CUATTables tables = new CUATTables(m_tableNames);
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
				foreach(DataRow group in tables[CUATDataSet.groupTableName].Select(CUATDataSet.grpTableColNameGroupType + " = " + USER_GROUP_TYPE, CUATDataSet.grpTableColNameGroupName))
				{
					CUserGroup userGroup = new CUserGroup();
					userGroup.GroupName = group[CUATDataSet.grpTableColNameGroupName].ToString();
					int groupID = (int)group[CUATDataSet.grpTableColNameGroupID];
					foreach(DataRow link in tables[CUATDataSet.userGroupTableName].Select("", CUATDataSet.usrGrpTableColNameUserName))
					{
						if(IsLinkOf(link, groupID))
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

		private static DataRow FindGroup(CUATTables tables, string groupName)
		{
			foreach(DataRow group in tables[CUATDataSet.groupTableName].Rows)
			{
				if(group.RowState != DataRowState.Deleted && !group.IsNull(CUATDataSet.grpTableColNameGroupType)
					&& (int)group[CUATDataSet.grpTableColNameGroupType] == USER_GROUP_TYPE
					&& group[CUATDataSet.grpTableColNameGroupName].ToString() == groupName)
				{
					return group;
				}
			}
			return null;
		}

		private static bool IsLinkOf(DataRow link, int groupID)
		{
			return !link.IsNull(CUATDataSet.usrGrpTableColNameGroupID) && (int)link[CUATDataSet.usrGrpTableColNameGroupID] == groupID;
		}

		private static DataRow FindLink(CUATTables tables, int groupID, string userName)
		{
			foreach(DataRow link in tables[CUATDataSet.userGroupTableName].Rows)
			{
				if(link.RowState != DataRowState.Deleted && IsLinkOf(link, groupID)
					&& link[CUATDataSet.usrGrpTableColNameUserName].ToString() == userName)
				{
					return link;
				}
			}
			return null;
		}

		private static void AddLink(CUATTables tables, int groupID, string userName)
		{
			if(FindLink(tables, groupID, userName) != null)
			{
				return;
			}
			DataTable links = tables[CUATDataSet.userGroupTableName];
			DataRow link = links.NewRow();
			link[CUATDataSet.usrGrpTableColNameGroupID] = groupID;
			link[CUATDataSet.usrGrpTableColNameUserName] = userName;
			links.Rows.Add(link);
		}
	}
}
