/*
 * Read-only lookups over a shallow copy of a node list, so later adds or removes on the source do
 * not show through; the node objects stay shared.
 */
namespace Priteza.Framework.Archive
{
	public class ArchiveNodeReadOnlyCollection
	{
		private ArchiveNodeCollection nodeList;

		public ArchiveNodeReadOnlyCollection(ArchiveNodeCollection coll)
		{
			nodeList = coll.Copy();
		}

		public ArchiveNode GetNode(int index)
		{
            return nodeList.GetNode(index);
		}

		public ArchiveNode GetFirstNode(string name)
		{
            return nodeList.GetFirstNode(name);
		}

        public ArchiveNodeReadOnlyCollection GetNodes(string name)
		{
			return nodeList.GetNodes(name);
		}

		public int Count
		{
			get
			{
                return nodeList.Count;
			}
		}
	}
}
