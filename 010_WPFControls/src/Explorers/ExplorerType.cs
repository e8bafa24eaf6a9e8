namespace WPFControls.Explorers
{
	/// <summary>
	/// Which explorer panel the side browser shows. ExplorerSelectorControl raises the first twelve
	/// through its buttons; the second names are the ones MiroTo's explorer controls use for the same
	/// panels. The view-menu kinds after them have no explorer panel.
	/// </summary>
	public enum ExplorerType
	{
		RoomElement,
		Kitchen,
		Tile,
		Light,
		Apertures,
		Roof,
		Wall,
		ViewPoints,
		OutputPages,
		ProjectVariations,
		Edges,
		Materials,

		Document,
		File,
		Edit,
		Tools,
		Help,
		Picture,
		AddOnToolbox,
		Material,
		Dimension,
		Color,
		Object3D,
		Scene,

		Objects = RoomElement,
		RoomElementExplorerControl = RoomElement,
		CompositionElement = Kitchen,
		RoomCategory = Kitchen,
		Tiles = Tile,
		Lights = Light,
		LightExplorerControl = Light,
		Roofs = Roof,
		Walls = Wall,
		WallsTypes = Wall,
		Viewpoints = ViewPoints,
		ProjectVariation = ProjectVariations,
	}
}
