/*
 * Declares the operations of a user-group manager: adding, renaming and removing groups, and
 * adding, removing and moving users. Every operation returns an int.
 */
namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// User groups.
	/// </summary>
	public interface IUserGroupManager
	{
		int AddUserGroup(string groupName);
		int AddUsersToGroup(string users, string groupName);
		int AddUserToGroups(string userName, string groups);
		int RemoveUserFromGroup(string userName, string groupName);
		int RemoveUserGroup(string groupName);
		int RenameUserGroup(string oldGroupName, string newGroupName);
		int MoveUser(string userName, string srcGroup, string dstGroup);
		/// <summary>
		/// The groups come back through the out string, not the int result.
		/// </summary>
		int GetUserGroups(out string userGroups);
	}
}
