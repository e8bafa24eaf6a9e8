namespace WPFControls.LivingWall
{
	/// <summary>
	/// View type of a living wall screen; its value is the index chosen in the screen's combo box
	/// (see <see cref="ScreenListViewItem.LWViewType"/>).
	/// </summary>
	public enum LWViewTypes
	{
	}
}
