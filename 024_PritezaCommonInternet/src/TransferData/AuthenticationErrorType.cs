using System;

namespace Priteza.CommonInternet.TransferData
{
	/// <summary>
	/// The faild authentication can returns three faild errors.
	/// </summary>
	[Serializable()]
	public enum AuthenticationErrorType
	{
		/// <summary>
		/// The authentication is faild.
		/// </summary>
		AuthenticationFailed=0x0004,

		/// <summary>
		/// Your support date is expired.
		/// </summary>
		EndSupportDate=0x0008,

		/// <summary>
		/// Your product is not registered yet.
		/// </summary>
		ProductNotRegistered=0x0010

		
	}
}
