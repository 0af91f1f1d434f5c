using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// Discovery state the client starts from before asking the server (CC:443). It is kept
	/// apart from the 0..6 status values the server reports (the client's DISCOVERY_STATUS).
	/// </summary>
	public enum DISCOVERY_STATES
	{
		DISCOVERY_NONE = -1
	}
}
