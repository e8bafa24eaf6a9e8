namespace WPFControls.UpdatesManager
{
	/// <summary>
	/// Order of an update list: newest first (Date, the default) or by name. The other names are
	/// the ones the MiroTo update forms use for these orders.
	/// </summary>
	public enum UpdateItemSortModes
	{
		Date,
		Name,
		LatestVersionFirst,
		SortByUpdateIdAscending,

		ByDate = Date,
		SortByDate = Date,
		CreationTime = Date,
		ByName = Name,
	}
}
