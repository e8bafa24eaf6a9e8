namespace DralaVan
{
	/// <summary>
	/// A context menu entry that runs its action when clicked.
	/// </summary>
	public interface IToolStripItem
	{
		void PerformClick();
	}
}
