using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A list of user groups (XML root ArrayOfCUserGroup).
	/// </summary>
	public class CUserGroupCollection : CTypedCollection<CUserGroup>
	{
	}
}
