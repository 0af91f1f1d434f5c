using System;
using System.Runtime.Remoting.Messaging;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A string carried back from the server in the remoting call context (the base64 text of a
	/// report's chart image). Being ILogicalThreadAffinative, it travels with the call's reply.
	/// </summary>
	[Serializable]
	public class CallContextString : ILogicalThreadAffinative
	{
		private string m_value;

		/// <summary>
		/// Wraps the given text.
		/// </summary>
		public CallContextString(string value)
		{
			m_value = value;
		}

		/// <summary>
		/// The wrapped text.
		/// </summary>
		public override string ToString()
		{
			return m_value;
		}
	}
}
