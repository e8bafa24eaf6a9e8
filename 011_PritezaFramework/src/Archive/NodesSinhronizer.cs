/*
 * Replays the differences between an old and a new archive tree onto every tree placed in
 * NodesToSinhronize. Sinhronize runs ArchiveComparator on the two trees; for each added node a
 * detached clone is inserted under the matching parent in each target, each deleted node is
 * removed from the targets, and each changed value is copied over. Targets are located with
 * GetDepthChild, so their roots must match the compared roots by name and attributes, and the list
 * must be filled before Sinhronize is called.
 */
namespace Priteza.Framework.Archive
{
	public class NodesSinhronizer
	{
		private ArchiveNode nodeA;

		private ArchiveNode nodeB;

		/// <summary>
		/// Ownerless, so adding target trees does not change their Parent links.
		/// </summary>
		private ArchiveNodeCollection nodesToSinhronize = new ArchiveNodeCollection() ;

		public NodesSinhronizer(ArchiveNode oldNode, ArchiveNode newNode)
		{
			nodeA = oldNode;
			nodeB = newNode;
		}

		public ArchiveNodeCollection NodesToSinhronize
		{
			get	{ return nodesToSinhronize; }
		}

		public void Sinhronize()
		{
			ArchiveComparator comparator = new ArchiveComparator();
			comparator.OnDeletedNodeEvent += new CompareNodesEvent(comparator_OnDeletedNodeEvent);
			comparator.OnNewNodeEvent += new CompareNodesEvent(comparator_OnNewNodeEvent);
			comparator.OnNotEqualEvent += new CompareNodesEvent(comparator_OnNotEqualEvent);
			comparator.Compare(nodeA, nodeB);
		}

		private void comparator_OnNewNodeEvent(ArchiveNode oldNode, ArchiveNode newNode)
		{
			foreach (ArchiveNode current in NodesToSinhronize)
			{
				// Clone gives a copy without a parent, which the owned SubNodes collection
				// accepts; each target must contain the path to newNode's parent, since a failed
				// look-up returns null.
				current.GetDepthChild(newNode.Parent).SubNodes.Add(newNode.Clone());
			}
		}

		private void comparator_OnDeletedNodeEvent(ArchiveNode oldNode, ArchiveNode newNode)
		{
			foreach (ArchiveNode current in NodesToSinhronize)
			{
				ArchiveNode node = current.GetDepthChild(oldNode);
				if (node != null) node.Parent.SubNodes.Remove(node);
			}
		}

		private void comparator_OnNotEqualEvent(ArchiveNode oldNode, ArchiveNode newNode)
		{
			foreach (ArchiveNode current in NodesToSinhronize)
			{
				current.GetDepthChild(newNode).Value = newNode.Value;
			}
		}
	}
}
