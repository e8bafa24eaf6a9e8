using System;
using System.Collections;

namespace Priteza.Framework.Archive
{
	/// <summary>
	/// Walks two trees that share a root name and attributes, and raises events for each pair of
	/// subnodes: equal, changed, new or deleted.
	/// </summary>
	public class ArchiveComparator
	{
		public ArchiveComparator()
		{		
		}

		public void Compare(ArchiveNode oldNode, ArchiveNode newNode)
		{
			if (oldNode == null) throw new ArgumentNullException("oldNode");

			if (newNode == null) throw new ArgumentNullException("newNode");

			// Only the roots are checked strictly here; below them, subnodes are paired by
			// FindNode.
			if (!oldNode.EqualsNameAndAttributes(newNode)) 
				throw new ArgumentException("nodes are different and can't be compared");

			compare_nodes(oldNode, newNode);
		}

		private void compare_nodes(ArchiveNode nodeA, ArchiveNode nodeB)
		{
			// Collects the B nodes that were matched, so the second loop can report the B subnodes
			// that nobody claimed as new.
			ArrayList indexes = new ArrayList();
			
			foreach (ArchiveNode currentANode in nodeA.SubNodes)
			{
				// Only the first B subnode with the same name and attributes is taken, so
				// duplicates in B are reported as new.
				ArchiveNode currentBNode = nodeB.FindNode(currentANode);
				
				if (currentBNode != null)
				{
					indexes.Add(currentBNode);

					// The recursion only goes into pairs whose values are equal; a changed node's
					// subtree is not compared.
					if (currentANode.Value == currentBNode.Value) // nodes are equal
					{
						do_on_equal_event(currentANode, currentBNode);
						compare_nodes(currentANode, currentBNode);
					}
					else do_on_not_equal_event(currentANode, currentBNode); // nodes are not equal
				}
				else do_on_deleted_node_event(currentANode, nodeB); // deleted node
			}

			// Contains uses reference equality here, since ArchiveNode does not override Equals.
			foreach (ArchiveNode currentNode in nodeB.SubNodes)
				if (!indexes.Contains(currentNode))
					do_on_new_node_event(nodeA, currentNode);
		}

		//this event occurs when we compare 2 equal nodes (subnodes)
		public event CompareNodesEvent OnEqualEvent;

		//this event occurs when we compare 2 nodes (subnodes) with same name and attributes, but with different values
		public event CompareNodesEvent OnNotEqualEvent;

		//this event occurs when we compare 2 nodes (subnodes) and find out
		//that second one has been added
		public event CompareNodesEvent OnNewNodeEvent;

		//this event occurs when we compare 2 nodes (subnodes) and find out
		//that first one has been deleted
		public event CompareNodesEvent OnDeletedNodeEvent;

		private void do_on_equal_event(ArchiveNode oldNode, ArchiveNode newNode)
		{
			if (OnEqualEvent != null) OnEqualEvent(oldNode, newNode);
		}

		private void do_on_not_equal_event(ArchiveNode oldNode, ArchiveNode newNode)
		{
			if (OnNotEqualEvent != null) OnNotEqualEvent(oldNode, newNode);
		}

		private void do_on_new_node_event(ArchiveNode oldNode, ArchiveNode newNode)
		{
			if (OnNewNodeEvent != null) OnNewNodeEvent(oldNode, newNode);
		}

		private void do_on_deleted_node_event(ArchiveNode oldNode, ArchiveNode newNode)
		{
			if (OnDeletedNodeEvent != null) OnDeletedNodeEvent(oldNode, newNode);
		}
	}
}
