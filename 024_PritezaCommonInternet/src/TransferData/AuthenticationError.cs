using System;

namespace Priteza.CommonInternet.TransferData
{
	/// <summary>
	/// The update service's answer to a failed authentication; a successful one answers null.
	/// </summary>
	[Serializable()]
	public class AuthenticationError
	{
		public AuthenticationError()
		{
		}

		public AuthenticationErrorType Type { get; set; }

		/// <summary>
		/// The date the error refers to, e.g. the end of the support for EndSupportDate.
		/// </summary>
		public DateTime Date { get; set; }
	}
}
