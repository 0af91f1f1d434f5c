using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A list of users (XML root ArrayOfCUser).
	/// </summary>
	public class CUserCollection : CTypedCollection<CUser>
	{
	}
}
