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
	/// One kind of group, shared by the printer and user group managers: the GROUPS rows of one
	/// GROUP_TYPE and their members' rows in a link table (group ID, member key). A default group
	/// has no GROUPS row and can't be created, renamed or changed.
	/// </summary>
	internal class CGroupTable
	{
		private int m_groupType;
		private string m_memberTableName;
		private string m_linkTableName;
		private string m_linkGroupIDColumn;
		private string m_linkMemberColumn;
		private string m_linkModelGroupColumn;
		private int m_noGroupError;
		private Func<CUATTables, string, bool> m_isDefaultGroup;
		private string[] m_tableNames;

		/// <summary>
		/// Groups of groupType whose members (keys of memberTableName) are linkTableName rows;
		/// linkModelGroupColumn, when not null, is a link flag that keeps the row out of the
		/// group. noGroupError is returned for a name that is no group.
		/// </summary>
		public CGroupTable(int groupType, string memberTableName, string linkTableName, string linkGroupIDColumn, string linkMemberColumn,
			string linkModelGroupColumn, ERRORCODES noGroupError, Func<CUATTables, string, bool> isDefaultGroup)
		{
			m_groupType = groupType;
			m_memberTableName = memberTableName;
			m_linkTableName = linkTableName;
			m_linkGroupIDColumn = linkGroupIDColumn;
			m_linkMemberColumn = linkMemberColumn;
			m_linkModelGroupColumn = linkModelGroupColumn;
			m_noGroupError = (int)noGroupError;
			m_isDefaultGroup = isDefaultGroup;
			m_tableNames = new string[] { memberTableName, CUATDataSet.groupTableName, linkTableName };
		}

		/// <summary>
		/// Reads the member, GROUPS and link tables.
		/// </summary>
		public CUATTables OpenTables()
		{
			return new CUATTables(m_tableNames);
		}

		/// <summary>
		/// Adds an empty group.
		/// </summary>
		public int AddGroup(string groupName)
		{
			if(groupName == null || groupName.Trim() == "")
			{
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			}
			CUATTables tables = OpenTables();
			try
			{
				if(FindGroup(tables, groupName) != null || m_isDefaultGroup(tables, groupName))
				{
					return (int)ERRORCODES.ERR_GROUP_EXISTS;
				}
				DataTable groups = tables[CUATDataSet.groupTableName];
				DataRow group = groups.NewRow();
				group[CUATDataSet.grpTableColNameGroupID] = NextGroupID(groups);
				group[CUATDataSet.grpTableColNameGroupName] = groupName;
				group[CUATDataSet.grpTableColNameGroupType] = m_groupType;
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
		/// Adds members to a group (members already in it are left as they are); addFailedError
		/// when one of them is not in the member table.
		/// </summary>
		public int AddMembers(string[] members, string groupName, ERRORCODES addFailedError)
		{
			CUATTables tables = OpenTables();
			try
			{
				DataRow group = FindGroup(tables, groupName);
				if(group == null)
				{
					return GroupError(tables, groupName, ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP);
				}
				foreach(string member in members)
				{
					if(tables[m_memberTableName].Rows.Find(member) == null)
					{
						return (int)addFailedError;
					}
				}
				foreach(string member in members)
				{
					AddLink(tables, (int)group[CUATDataSet.grpTableColNameGroupID], member);
				}
				tables.Save(m_linkTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Adds one member to the groups named in an XmlSerializer string[]; addFailedError when
		/// it is not in the member table.
		/// </summary>
		public int AddToGroups(string member, string groups, ERRORCODES addFailedError)
		{
			string[] groupNames = (string[])new XmlSerializer(typeof(string[])).Deserialize(new StringReader(groups));
			CUATTables tables = OpenTables();
			try
			{
				if(tables[m_memberTableName].Rows.Find(member) == null)
				{
					return (int)addFailedError;
				}
				ArrayList groupRows = new ArrayList();
				foreach(string groupName in groupNames)
				{
					DataRow group = FindGroup(tables, groupName);
					if(group == null)
					{
						return GroupError(tables, groupName, ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP);
					}
					groupRows.Add(group);
				}
				foreach(DataRow group in groupRows)
				{
					AddLink(tables, (int)group[CUATDataSet.grpTableColNameGroupID], member);
				}
				tables.Save(m_linkTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Takes a member out of a group; notMemberError when it is not in it.
		/// </summary>
		public int RemoveMember(string member, string groupName, ERRORCODES notMemberError)
		{
			CUATTables tables = OpenTables();
			try
			{
				DataRow group = FindGroup(tables, groupName);
				if(group == null)
				{
					return GroupError(tables, groupName, ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP);
				}
				DataRow memberLink = FindLink(tables, (int)group[CUATDataSet.grpTableColNameGroupID], member);
				if(memberLink == null)
				{
					return (int)notMemberError;
				}
				memberLink.Delete();
				tables.Save(m_linkTableName);
				return 0;
			}
			finally
			{
				tables.Dispose();
			}
		}

		/// <summary>
		/// Deletes a group with its memberships.
		/// </summary>
		public int RemoveGroup(string groupName)
		{
			CUATTables tables = OpenTables();
			try
			{
				DataRow group = FindGroup(tables, groupName);
				if(group == null)
				{
					return GroupError(tables, groupName, ERRORCODES.ERR_CANNOT_MODIFY_DEFAULT_GROUP);
				}
				int groupID = (int)group[CUATDataSet.grpTableColNameGroupID];
				foreach(DataRow link in tables[m_linkTableName].Select())
				{
					if(IsLinkOf(link, groupID))
					{
						link.Delete();
					}
				}
				group.Delete();
				tables.Save(m_linkTableName);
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
		public int RenameGroup(string oldGroupName, string newGroupName)
		{
			if(newGroupName == null || newGroupName.Trim() == "")
			{
				return (int)ERRORCODES.ERR_INVALID_PARAMETER;
			}
			CUATTables tables = OpenTables();
			try
			{
				DataRow group = FindGroup(tables, oldGroupName);
				if(group == null)
				{
					return GroupError(tables, oldGroupName, ERRORCODES.ERR_CANNOT_RENAME_DEFAULT_GROUP);
				}
				if(newGroupName == oldGroupName)
				{
					return 0;
				}
				if(FindGroup(tables, newGroupName) != null || m_isDefaultGroup(tables, newGroupName))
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
		/// Puts a member into the destination group, deleting its old link (if not null) first,
		/// and saves the links.
		/// </summary>
		public void MoveLink(CUATTables tables, DataRow memberLink, DataRow destination, string member)
		{
			if(memberLink != null)
			{
				memberLink.Delete();
			}
			AddLink(tables, (int)destination[CUATDataSet.grpTableColNameGroupID], member);
			tables.Save(m_linkTableName);
		}

		/// <summary>
		/// The error for a name with no GROUPS row: defaultGroupError for a default group, else
		/// the no-group error.
		/// </summary>
		public int GroupError(CUATTables tables, string groupName, ERRORCODES defaultGroupError)
		{
			return m_isDefaultGroup(tables, groupName) ? (int)defaultGroupError : m_noGroupError;
		}

		/// <summary>
		/// The GROUPS rows of this type, by name.
		/// </summary>
		public DataRow[] Groups(CUATTables tables)
		{
			return tables[CUATDataSet.groupTableName].Select(CUATDataSet.grpTableColNameGroupType + " = " + m_groupType, CUATDataSet.grpTableColNameGroupName);
		}

		/// <summary>
		/// The GROUPS row of this type and name, or null.
		/// </summary>
		public DataRow FindGroup(CUATTables tables, string groupName)
		{
			foreach(DataRow group in tables[CUATDataSet.groupTableName].Rows)
			{
				if(group.RowState != DataRowState.Deleted && !group.IsNull(CUATDataSet.grpTableColNameGroupType)
					&& (int)group[CUATDataSet.grpTableColNameGroupType] == m_groupType
					&& group[CUATDataSet.grpTableColNameGroupName].ToString() == groupName)
				{
					return group;
				}
			}
			return null;
		}

		/// <summary>
		/// Whether a link row puts its member in the group.
		/// </summary>
		public bool IsLinkOf(DataRow link, int groupID)
		{
			return !link.IsNull(m_linkGroupIDColumn) && (int)link[m_linkGroupIDColumn] == groupID
				&& (m_linkModelGroupColumn == null || link.IsNull(m_linkModelGroupColumn) || !Convert.ToBoolean(link[m_linkModelGroupColumn]));
		}

		/// <summary>
		/// The link of a member to a group, or null.
		/// </summary>
		public DataRow FindLink(CUATTables tables, int groupID, string member)
		{
			foreach(DataRow link in tables[m_linkTableName].Rows)
			{
				if(link.RowState != DataRowState.Deleted && IsLinkOf(link, groupID)
					&& link[m_linkMemberColumn].ToString() == member)
				{
					return link;
				}
			}
			return null;
		}

		private void AddLink(CUATTables tables, int groupID, string member)
		{
			if(FindLink(tables, groupID, member) != null)
			{
				return;
			}
			DataTable links = tables[m_linkTableName];
			DataRow link = links.NewRow();
			link[m_linkGroupIDColumn] = groupID;
			link[m_linkMemberColumn] = member;
			if(m_linkModelGroupColumn != null)
			{
				link[m_linkModelGroupColumn] = false;
			}
			links.Rows.Add(link);
		}

		/// <summary>
		/// A free GROUP_ID: one above the highest in the table.
		/// </summary>
		private static int NextGroupID(DataTable groups)
		{
			int groupID = 0;
			foreach(DataRow row in groups.Rows)
			{
				if(row.RowState != DataRowState.Deleted)
				{
					groupID = Math.Max(groupID, (int)row[CUATDataSet.grpTableColNameGroupID]);
				}
			}
			return groupID + 1;
		}
	}
}
