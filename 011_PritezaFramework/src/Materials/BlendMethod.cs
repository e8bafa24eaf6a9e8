namespace Priteza.Framework.Materials
{
	/// <summary>
	/// Blending mehod for texture overlay.
	/// </summary>
	public enum BlendMethod
	{
		/// <summary>
		/// Linear blending.
		/// </summary>
		Linear,

		/// <summary>
		/// Overlay mask in Photoshop. Result is overlayed with another layer.
		/// </summary>
		Overlay,

		/// <summary>
		/// Partial deriative blending.
		/// </summary>
		PartialDeriative,

		/// <summary>
		/// White out blending.
		/// </summary>
		Whiteout,
	}
}
