using System;

namespace Priteza.Datamodel.Tiles.Tiling.Modules
{
	/// <summary>
	/// Defines the style how the tiles should be aligned in the module.
	/// </summary>
	[Serializable]
	public enum TilesOrientation
	{
		/// <summary>
		/// The default orientation.(0°)
		/// </summary>
		Default = 0,

		/// <summary>
		/// Tiles are aligned in random sequence (0, 90, 180, 270°).
		/// </summary>
		Random
	}

	/// <summary>
	/// None is 2, not 0, so an unset ModifyVector reads as First.
	/// </summary>
	public enum ModifyVector
	{
		First = 0,
		Second = 1,
		None = 2
	}
}
