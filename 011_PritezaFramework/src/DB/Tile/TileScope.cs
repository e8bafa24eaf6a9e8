namespace Priteza.Framework.DB.Tile
{
	/// <summary>
	/// Determines the scope for the Tile command.
	/// </summary>
	public enum TileScope
	{
		/// <summary>
		/// Apply to the selected objects.
		/// </summary>
		Selection = 1,

		/// <summary>
		/// Apply to all objects of the same type in the view.
		/// </summary>
		View = 2,

		/// <summary>
		/// Apply to all objects of the same type on the same brand.
		/// </summary>
		Brand = 3,

		/// <summary>
		/// Apply to all objects of the same type on the same series.
		/// </summary>
		Series = 4,
	}
}
