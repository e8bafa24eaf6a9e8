/*
 * Ordered list of archive nodes that, when created with a parent node, also maintains each
 * member's Parent link: adding sets it and refuses a node that already has one, while removing,
 * replacing or clearing resets it to null. Collections created without a parent act as plain lists
 * that never touch Parent, which lets GetNodes, Copy and search helpers hold nodes that already
 * belong to a tree. Lookup by name returns the first match in list order; cloning is split into
 * Clone and Clone(parent) so each kind of collection keeps its kind.
 */
using System;
using System.Collections;

namespace Priteza.Framework.Archive
{
	public class ArchiveNodeCollection : System.Collections.IEnumerable, ICloneable
	{
		private ArchiveNode m_Parent;

		public ArchiveNodeCollection() : this((ArchiveNode) null) {}

		/// <summary>
		/// Public, so code that changes it directly bypasses the Parent handling done by Add and
		/// Remove.
		/// </summary>
		public ArrayList nodes = new ArrayList();

		public ArchiveNodeCollection(ArchiveNode parent)
		{
			m_Parent = parent;
		}

		public int Count
		{
			get
			{
				return this.nodes.Count;
			}
		}

		public ArchiveNode GetNode(int index)
		{
			return (ArchiveNode)(this.nodes[index]);
		}

		public ArchiveNode GetFirstNode(string name)
		{
			ArchiveNode retVal = null;
			int count = this.Count;
			
			for (int i = 0; i < count; i++)
			{
				ArchiveNode currentNode = (ArchiveNode) this.nodes[i];
				if (currentNode.Name == name)
				{
					retVal = currentNode;
					break;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Always returns a wrapper, empty when no node has the name; matches go into an ownerless
		/// collection so their Parent links stay unchanged.
		/// </summary>
		public ArchiveNodeReadOnlyCollection GetNodes(string name)
		{
			ArchiveNodeCollection col = null;

			int count = this.Count;
			
			for (int i = 0; i < count; i++)
			{
				ArchiveNode currentNode = (ArchiveNode) this.nodes[i];
				if (currentNode.Name == name)
				{
					if( col == null) col = new ArchiveNodeCollection();
					col.Add(currentNode);
				}
			}
			
			if( col == null) col = new ArchiveNodeCollection();
			
			return new ArchiveNodeReadOnlyCollection(col);
		}

		public void Add(ArchiveNode node)
		{
			if (node == null) throw new ArgumentNullException("node");
			
			// The parent check comes before the node is added, so a node that already has a parent
			// is not put in the list when an exception is thrown.
			if (m_Parent != null)
			{
				if( node.Parent!= null) throw new ArgumentException("node already has parent ["+node.Path+"]");
				node.setParent(m_Parent);
			}
			this.nodes.Add(node);
		}
	
		public void Add(string nodeName, string nodeValue)
		{
			this.Add(new ArchiveNode(nodeName, nodeValue));
		}
	
		public void Remove(ArchiveNode node)
		{
			this.nodes.Remove(node);
			if (m_Parent != null) node.setParent(null);
		}

		public void Remove(int index)
		{
			if (m_Parent != null) this[index].setParent(null);
			this.nodes.RemoveAt(index);
		}

		public void RemoveAll(string nodeName)
		{
			// Runs from the last index down so that removing an item does not shift the indexes
			// still to be visited.
			for (int i = this.Count -1; i >= 0; i--)
			{
				if (this[i].Name == nodeName )
					Remove(i);
			}
		}

		public void Clear()
		{
			if (m_Parent != null) 
				foreach (ArchiveNode current in this)
					current.setParent(null);

			this.nodes.Clear();
		}

		/// <summary>
		/// Shallow and ownerless: the returned list holds the same node objects, which keep their
		/// current Parent.
		/// </summary>
		public ArchiveNodeCollection Copy()
		{
			ArchiveNodeCollection retVal = new ArchiveNodeCollection();
			retVal.nodes = (ArrayList) this.nodes.Clone();

			return retVal;
		}
		
		public ArchiveNode this[int index]
		{
			get
			{
				return (ArchiveNode) this.nodes[index];
			}
			set 
			{
				// The replaced node is detached and the new one attached; unlike Add, the new
				// node's existing parent is not checked.
				if (m_Parent != null) this[index].setParent(null);
				if (m_Parent != null) value.setParent(m_Parent);
				nodes[index] = value;
			}
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return this.nodes.GetEnumerator();
		}

		public ArchiveNode this[string name]
		{
			get
			{
				ArchiveNode retVal = GetFirstNode(name);

				if (retVal == null) throw new ArchiveFormatException("Cannot get sub-node with name \"" + name + "\" from collection." );
			
				return retVal;
			}
		}
		
		/// <summary>
		/// A missing key is added to this collection with defaultValue, so a lookup can grow the
		/// tree.
		/// </summary>
		public ArchiveNode GetValueOrDefault(string key, string defaultValue)
		{
			ArchiveNode retVal = GetFirstNode(key);
			if (retVal == null)
			{
				retVal = new ArchiveNode(key, defaultValue);
				Add(retVal);
			}
			return retVal;
		}

		public void SetValue(string key, string value)
		{
			ArchiveNode node = GetFirstNode(key);
			if (node == null) 
				Add(new ArchiveNode(key, value));
			else 
				node.Value = value;
		}

		object ICloneable.Clone() 
		{
			return CloneCore(null);
		}

		public ArchiveNodeCollection Clone() 
		{
            // Clone() is for ownerless collections and Clone(parent) for owned ones; calling the
            // wrong one throws NotSupportedException.
            if (m_Parent != null) 
                throw new NotSupportedException ("operation not supported for this type of collection, use Clone(parent) instead");

			return CloneCore(null);
		}

		public ArchiveNodeCollection Clone(ArchiveNode parent) 
		{
            if (m_Parent == null) 
                throw new NotSupportedException ("operation not supported for this type of collection, use Clone() instead");
			
			return CloneCore(parent);
		}

		private ArchiveNodeCollection CloneCore(ArchiveNode theParent) 
		{
			// Each node is deep-cloned with a cleared parent, so Add can attach it to theParent
			// without tripping the already-has-parent check; with a null theParent the clones stay
			// unattached.
			ArchiveNodeCollection newColl = (ArchiveNodeCollection) this.MemberwiseClone();
			newColl.m_Parent = theParent;
			newColl.nodes = new ArrayList(this.Count);
					
			foreach(ArchiveNode node in this)
				newColl.Add(node.Clone());
	
			return newColl;
		}
	}
}
