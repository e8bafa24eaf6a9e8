namespace Priteza.Framework.DB.Tile
{
	/// <summary>
	/// Show modes in manager.
	/// </summary>
	public enum MainShowModes
	{
		/// <summary>
		/// Values start at 1; 0 is not a defined mode.
		/// </summary>
		Database = 1,

		Favorites = 2,

		Search = 3,

		History = 4,
	}
}
