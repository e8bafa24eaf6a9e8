/*
 * Represents one element of an archive tree: a non-empty name, a string value, a sorted set of
 * attributes and an ordered list of subnodes whose parent links are kept by ArchiveNodeCollection.
 * Nodes are matched across trees by name plus attributes rather than by identity: FindNode looks
 * among direct subnodes, and GetDepthChild maps a node of one tree to the node at the same path in
 * another, which RemoveUnmodifiedSubnodes relies on. The filtered-copy methods build new trees in
 * which a node holding a "def" subnode is collapsed into a plain value, taken from a matching
 * "lang" subnode or from "def".
 */
using System;
using System.Collections;

namespace Priteza.Framework.Archive
{
	public class ArchiveNode : ICloneable
	{
		/// <summary>
		/// Set only through setParent, which ArchiveNodeCollection calls when the node is added to
		/// or removed from an owning collection.
		/// </summary>
		private ArchiveNode m_Parent = null;
		private string nameValue = "";
		private string stringValue = "";
		private ArchiveNodeCollection subNodeList = null;
		private ArchiveNodeAttributeCollection attributeCollection = new ArchiveNodeAttributeCollection();

		public ArchiveNode(string name)
		{	
			if (name == null) throw new ArgumentNullException("name");
			if (name.Length == 0) throw new ArgumentException("can't be empty", "name");
			nameValue = name;
			// The subnode collection is created owning this node, so every node added to it gets
			// this node as Parent, and a node that already has a parent is refused.
			subNodeList = new ArchiveNodeCollection(this);
		}

		public ArchiveNode(string name, string value) : this(name)
		{	
			if (value == null) throw new ArgumentNullException("value");
			Value = value;
		}

		public string Name
		{
			get 
			{
				return nameValue;
			}
			// The setter does not repeat the constructor's non-null, non-empty check.
			set 
			{
				nameValue = value;
			}
		}

		public string Value
		{
			get 
			{
				return stringValue;
			}
			set 
			{
				stringValue = value;
			}
		}

		public ArchiveNode Parent
		{
			get 
			{
				return m_Parent;
			}
		}

		internal void setParent(ArchiveNode parent)
		{
			m_Parent = parent;
		}
		
		public ArchiveNodeAttributeCollection Attributes
		{
			get {return attributeCollection;}
		}
		
		public ArchiveNodeCollection SubNodes
		{
			get
			{
				return this.subNodeList;
			}
			// Replacing the collection does not update the Parent of the nodes in either the old
			// or the new collection.
			set
			{
				this.subNodeList = value;
			}
		}

		public bool HasSubNodes()
		{
			return this.SubNodes.Count > 0;
		}

		object ICloneable.Clone() 
		{
			// MemberwiseClone copies name and value; the parent link, subnodes and attributes are
			// then replaced so the copy is a detached deep copy that can be added to another
			// collection.
			ArchiveNode newNode = (ArchiveNode) this.MemberwiseClone();
			newNode.m_Parent = null;
			
			newNode.subNodeList = this.SubNodes.Clone(newNode);
			newNode.attributeCollection = this.Attributes.Clone();
			
			return newNode;
		}

		public ArchiveNode Clone() 
		{
			return (ArchiveNode) ((ICloneable)this).Clone();
		}

		/// <summary>
		/// With checkAllEqual true, every attribute in coll must exist here with the same name and
		/// value; with false, none of coll's names may exist here. An empty coll passes in both
		/// modes, and attributes present only on this node are never checked.
		/// </summary>
		public bool CheckAttributes(ArchiveNodeAttributeCollection coll, bool checkAllEqual)
		{
			bool retVal = true;
			foreach(ArchiveNodeAttribute attr in coll)
			{
				if (checkAllEqual)
				{
					ArchiveNodeAttribute myAttr = Attributes.GetAttribute(attr.Name);
					if (myAttr == null) retVal = false;
					else
						if (!myAttr.IsEqual(attr)) retVal = false;
				}
				else if (attributeCollection.HasAttribute(attr.Name)) retVal = false;

				if (!retVal) break;
			}

			return retVal;
		}
		
		public bool EqualsNameAndAttributes(ArchiveNode node)
		{
			// The match is one-sided: x.EqualsNameAndAttributes(y) is true when x has a=1,b=2 and
			// y only a=1, but false with the roles swapped.
			return Name == node.Name && CheckAttributes(node.Attributes, true);
		}
		
		public string Path
		{
			get
			{
				// Names are joined from the root down with dots, e.g. root "config" > "ui" >
				// "color" gives "config.ui.color"; attributes are not included, so same-named
				// siblings share a path.
				string retVal = "";
				ArchiveNode currentNode = this;

				while (currentNode != null)
				{
					string currentNodeStr = currentNode.Name;
					if (retVal.Length > 0) currentNodeStr += ".";
					retVal = currentNodeStr + retVal;
					currentNode = currentNode.Parent;
				}

				return retVal;
			}
		}

		/// <summary>
		/// Walks up from node until it reaches an ancestor matching this node by name and
		/// attributes, recording the nodes passed, then walks down from this node matching the
		/// recorded nodes in reverse with FindNode. Returns this when node itself matches, and null
		/// when no ancestor matches or a step is missing. Example: this is root "cfg" and node is
		/// cfg&gt;ui&gt;color in another tree: pathToFind holds [color, ui], so ui is found under
		/// this and then color under ui.
		/// </summary>
		public ArchiveNode GetDepthChild(ArchiveNode node)
		{
			// This collection has no owner, so adding nodes to it leaves their Parent untouched.
			ArchiveNodeCollection pathToFind = new ArchiveNodeCollection();

			while (!EqualsNameAndAttributes(node))
			{
				pathToFind.Add(node);
				node = node.Parent;
				if (node == null) return null;
			}

			int pathLen = pathToFind.Count - 1;
			if (pathLen < 0) return this;

			node = this;
			while (pathLen >= 0)
				if ((node = node.FindNode(pathToFind[pathLen--])) == null)
					return null;

			return node;
		}

		/// <summary>
		/// Returns the first direct subnode in list order that matches; deeper levels are not
		/// searched.
		/// </summary>
		public ArchiveNode FindNode(ArchiveNode nodeToFind)
		{
			ArchiveNodeCollection col = this.SubNodes;
			foreach(ArchiveNode curNode in col)
				if (curNode.EqualsNameAndAttributes(nodeToFind))
					return curNode;

			return null;
		}

        /// <summary>
        /// A node with a "def" subnode is treated as a localized leaf: the copy takes the value of
        /// the first "lang" subnode whose id attribute equals language, or of "def" when none does,
        /// and gets no subnodes. Other nodes keep their value and are copied recursively. A "lang"
        /// subnode without an id attribute makes the indexer throw ArchiveFormatException.
        /// </summary>
        public ArchiveNode GetFilteredCopy(string language)
        {
            ArchiveNode newNode = new ArchiveNode(Name);
            newNode.attributeCollection = Attributes.Clone();
            ArchiveNode def = SubNodes.GetFirstNode("def");

            //filter node has Default 
            if (def != null)
            {
                foreach (ArchiveNode subNode in SubNodes)
                {
                    if (subNode.Name != "lang") continue;

                    if (subNode.Attributes["id"] == language)
                    {
                        def = subNode; break;
                    }
                }

                newNode.Value = def.Value;
            } // if (def != null)
            else
            {
                newNode.Value = Value;
                foreach (ArchiveNode current in SubNodes)
                    newNode.SubNodes.Add(current.GetFilteredCopy(language));
            }

            return newNode;
        }

        /// <summary>
        /// Same collapse as GetFilteredCopy, but a localized node always takes the "def" value.
        /// </summary>
        public ArchiveNode GetDefaultFilteredCopy()
        {
            ArchiveNode retVal = new ArchiveNode(this.Name);
            retVal.attributeCollection = this.Attributes.Clone();

            ArchiveNode defNode = SubNodes.GetFirstNode("def");

            //filter node has Default 
            if (defNode != null) retVal.Value = defNode.Value; 
            else // if path does not have default
            {
                retVal.Value = Value;
                foreach (ArchiveNode current in SubNodes)
                    retVal.SubNodes.Add(current.GetDefaultFilteredCopy());
            }

            return retVal;
        }

        /// <summary>
        /// As GetDefaultFilteredCopy, except that a "module" node directly under a "modules" node
        /// keeps its value but none of its subnodes.
        /// </summary>
        public ArchiveNode GetSimpleEditionFilteredCopy()
        {
            ArchiveNode retVal = new ArchiveNode(this.Name);
            retVal.attributeCollection = Attributes.Clone();

            ArchiveNode defNode = SubNodes.GetFirstNode("def");

            //filter node has Default 
            if (defNode != null) 
                retVal.Value = defNode.Value; 
            else // if path does not have default
            {
                retVal.Value = Value;
                if (!(this.Name == "module" && this.Parent.Name == "modules"))
                foreach (ArchiveNode current in SubNodes)
                    retVal.SubNodes.Add(current.GetSimpleEditionFilteredCopy());
            }

            return retVal;
        }

        /// <summary>
        /// Removes the subnodes that are unchanged compared to the corresponding
        /// nodes of the original archive: a subnode is removed when its value and
        /// the values of all its subnodes equal those of the node found at the same
        /// path (by names and attributes) in the original archive.
        /// </summary>
        /// <param name="originalArchiveRoot"></param>
        public void RemoveUnmodifiedSubnodes(ArchiveNode originalArchiveRoot)
        {
            // The root itself is never removed, whatever the result.
            RemoveUnmodifiedSubnodesCore(originalArchiveRoot);
        }

        /// <summary>
        /// Returns true when this node and its whole subtree equal the matching nodes in the
        /// original, so the caller may remove it. A node with no match in the original returns
        /// false and is kept with its subtree unprocessed. Subnodes are decided first: unchanged
        /// ones are removed, and any kept subnode makes this node count as changed.
        /// </summary>
        private bool RemoveUnmodifiedSubnodesCore(ArchiveNode originalArchiveRoot)
        {
            // In the recursive calls originalArchiveRoot is the parent's match, so the upward walk
            // in GetDepthChild stops after one step; at the top, the original root must match this
            // tree's root by name and attributes.
            ArchiveNode compareNode = originalArchiveRoot.GetDepthChild(this);

            if (compareNode == null) return false;
            
            bool equal = compareNode.Value == Value;

            // Iterates over a copy because removing from an ArrayList while enumerating it makes
            // the enumerator throw.
            ArrayList subNodeList = new ArrayList(SubNodes.nodes);
            
            foreach (ArchiveNode subNode in subNodeList)
            {
                if (subNode.RemoveUnmodifiedSubnodesCore(compareNode))
                    SubNodes.Remove(subNode);
                else equal = false;
            }

            return equal;
        }
    }
}
