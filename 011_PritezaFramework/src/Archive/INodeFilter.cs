/*
 * Defines a predicate over archive nodes and a list that combines several predicates with a
 * logical AND.
 */
using System;
using System.Collections;

namespace Priteza.Framework.Archive
{
	/// <summary>
	/// Defines ArchiveNodeFilter for filtering
	/// Archive nodes. Usually used for selecting nodes that match
	/// only specified condition.
	/// </summary>
	
	public interface INodeFilter
	{
		bool AcceptNode(ArchiveNode node);
	}

	public class ArchiveNodeFilterCollection
	{
		private ArrayList filterList;

		public ArchiveNodeFilterCollection()
		{
			filterList = new ArrayList();
		}

		/// <summary>
		/// Filters run in the order added and the first rejection stops the loop, so later filters
		/// are not called; an empty collection accepts every node.
		/// </summary>
		public bool AcceptNode(ArchiveNode node)
		{
			int count = Count;
			for (int i = 0; i < count; i++)
			{
				if (!((INodeFilter)filterList[i]).AcceptNode(node)) return false;
			}

			return true;
		}

		#region Array methods
		public int Count
		{
			get {return filterList.Count;}
		}

		public void Add(INodeFilter filter)
		{
			filterList.Add(filter);
		}

		public INodeFilter Get(int index)
		{
			return (INodeFilter) filterList[index];
		}

		
		public void Remove(int index)
		{
			filterList.RemoveAt(index);
		}

		public void Remove(INodeFilter filter)
		{
			filterList.Remove(filter);
		}

		public void RemoveAll()
		{
			filterList.Clear();
		}

		public ArchiveNodeFilterCollection Copy()
		{
			ArchiveNodeFilterCollection retVal = new ArchiveNodeFilterCollection();
			// Shallow: the copy has its own list but shares the filter objects.
			retVal.filterList = (ArrayList) filterList.Clone();

			return retVal;
		}
		#endregion
	}
}
