using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Codes the remoting server returns for failures that carry no UATException. They share the
	/// numbering of ERRORCODES and enErrorCodes, since the client shows the int it receives.
	/// </summary>
	public enum CUATErrorCode
	{
		/// <summary>
		/// An unexpected exception on the server.
		/// </summary>
		UAT_E_UNKNOWN = (int)ERRORCODES.ERR_UNKNOWN_ERROR
	}
}
