// A stand-in for System.Data.OleDb.OleDbException, written from its callers in the data manager: the error of a database call made through Mono.Data.Sqlite.
using System;
using System.Data.Common;

namespace System.Data.OleDb
{
	/// <summary>
	/// Raised when the database refuses a call; ErrorCode is an HRESULT, as the Jet provider gives.
	/// </summary>
	internal sealed class OleDbException : DbException
	{
		/// <summary>
		/// E_FAIL, the HRESULT that Jet gives for most database errors.
		/// </summary>
		private const int E_FAIL = unchecked((int)0x80004005);

		/// <summary>
		/// Wraps the error of the underlying provider.
		/// </summary>
		internal OleDbException(Exception inner) : base(inner.Message, inner)
		{
			HResult = E_FAIL;
		}
	}
}
