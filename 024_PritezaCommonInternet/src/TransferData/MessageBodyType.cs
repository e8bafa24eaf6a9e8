using System;

namespace Priteza.CommonInternet.TransferData
{
	/// <summary>
	/// Message body type.
	/// </summary>
	[Serializable()]
	public enum MessageBodyType
	{
		/// <summary>
		/// Html
		/// </summary>
		Html=1,

		/// <summary>
		/// Plane Text
		/// </summary>
		Text=2,

		/// <summary>
		/// Hyperinks
		/// </summary>
		Link=3
	}
}
