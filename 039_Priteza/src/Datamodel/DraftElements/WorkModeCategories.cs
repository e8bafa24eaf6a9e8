namespace Priteza.Datamodel.DraftElements
{
	/// <summary>
	/// The work mode categories an <see cref="AssociatedMode"/> stores as its WorkModeCategory
	/// number. The numbers are those of the framework's WorkModeCategory that the user interface
	/// hands over.
	/// </summary>
	public static class WorkModeCategories
	{
		/// <summary>Working on the room itself (WorkModeCategory.Room).</summary>
		public const int World = 0x10;

		/// <summary>Tiling (WorkModeCategory.Tile).</summary>
		public const int Tiling = 0x20;
	}
}
