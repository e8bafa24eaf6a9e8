namespace WPFControls.UpdatesManager
{
	/// <summary>
	/// The tab of the updates manager: what kind of updates its list shows. None (0) means no tab
	/// was asked for. The filter panel's tabs are Tile, Sanitary, Materials, Programs and Downloading;
	/// the names after them are the ones the MiroTo and viewer forms use for the same tabs.
	/// </summary>
	public enum TabPageTypes
	{
		None,
		Tile,
		Sanitary,
		Materials,
		Programs,
		Downloading,
		AvailableItems,
		InstalledItems,
		Installed,
		Installable,
		Premium,
		DemoDatabaseAndsImages,
		Updates,
		OnlineVersion,
		LicenseTab,
		Library,
		Patches,
		Products,

		Tiles = Tile,
		PT_TILES_UPDATE = Tile,
		Sanitaries = Sanitary,
		SanitaryItems = Sanitary,
		PT_SANITARY_UPDATE = Sanitary,
		Materails = Materials,
		PT_MATERIALS_UPDATE = Materials,
		Program = Programs,
		ProgramUpdates = Programs,
		ProcessingItems = Downloading,
	}
}
