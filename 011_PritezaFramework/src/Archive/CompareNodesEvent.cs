namespace Priteza.Framework.Archive
{
	/// <summary>
	/// Raised by ArchiveComparator with the old-side and new-side node of a comparison.
	/// </summary>
	public delegate void CompareNodesEvent(ArchiveNode oldNode, ArchiveNode newNode);
}
