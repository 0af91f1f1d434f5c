using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// An error with a UAT status code. The server's methods return ErrorCode as their result and
	/// log SystemMessage with ErrorCode as the event id.
	/// </summary>
	[Serializable]
	public class UATException : Exception
	{
		private enErrorCodes m_errorCode;
		private string m_systemMessage;

		/// <summary>
		/// Creates the exception with its status code and the message to log.
		/// </summary>
		public UATException(enErrorCodes errorCode, string systemMessage) : base(systemMessage)
		{
			m_errorCode = errorCode;
			m_systemMessage = systemMessage;
		}

		/// <summary>
		/// The status code (in 0..65535).
		/// </summary>
		public enErrorCodes ErrorCode
		{
			get { return m_errorCode; }
		}

		/// <summary>
		/// The message for the event log.
		/// </summary>
		public string SystemMessage
		{
			get { return m_systemMessage; }
		}
	}
}
