namespace WPFControls.UpdatesManager
{
	/// <summary>
	/// Which updates and databases an update list shows; the filter panels keep the selected value
	/// in their borders' and combo items' Tag.
	/// </summary>
	public enum DatabaseFilterStatusTypes
	{
		All,
		AllDatabases,
		AllUpdates,
		AvailableAndInstalled,
		DownloadDalvaza,
		Installable,
		Installed,
		NewVersionOrInstallable,
		NewerVersion,
		NotInstalled,
		NotUpdated,
		OnlyAvailableVersion,
		OnlyNewDatabases,
		OnlyNewUpdatesAvailable,
		Programs,
		Show_all_databases,
		Show_installed,
		Show_not_installed,
		Show_updates,
		Show_updates_and_not_installed,
	}
}
