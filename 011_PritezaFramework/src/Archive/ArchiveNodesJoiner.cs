/*
 * Merges archives that share one structure but differ in language into a single tree. The root
 * given to the constructor supplies the structure and default values; each AddArchiveNode call
 * compares another tree against it, and every node whose value differs is mapped in nodeMap to a
 * replacement holding a "def" subnode with the root's value plus a "lang" subnode per differing
 * language. GetJoinedNode then rebuilds the root tree, substituting the replacements. Any added or
 * missing node throws ArchiveFormatException.
 */
using System.Collections;

namespace Priteza.Framework.Archive
{
    public class ArchiveNodesJoiner
    {
        private ArchiveNode root;
        private string currentLanguage;
        private ArchiveNodeMap nodeMap = new ArchiveNodeMap();
        private int langCount = 0;

        public ArchiveNodesJoiner(ArchiveNode node)
        {
            root = node;
        }

        public void AddArchiveNode(ArchiveNode node, string language)
        {
            // Must be set before Compare, because the not-equal handler reads it while the
            // comparison runs.
            this.currentLanguage = language;
            langCount++;

            ArchiveComparator comparator = new ArchiveComparator();
            comparator.OnDeletedNodeEvent += new CompareNodesEvent(comparator_OnNewNodeEvent);
            comparator.OnNewNodeEvent += new CompareNodesEvent(comparator_OnNewNodeEvent);
            comparator.OnNotEqualEvent += new CompareNodesEvent(OnNotEqualEvent);
            comparator.Compare(root, node);
        }

        private void OnNotEqualEvent(ArchiveNode oldNode, ArchiveNode newNode)
        {
            // Keyed by the node of the root tree, so later languages append their "lang" subnodes
            // to the replacement created by the first one.
            ArchiveNode node = (ArchiveNode)nodeMap[oldNode];
            
            if (node == null)
            {
                node = new ArchiveNode(oldNode.Name);
                foreach (ArchiveNodeAttribute attr in oldNode.Attributes)
                    node.Attributes.Add(attr);

                node.SubNodes.Add("def", oldNode.Value);
                nodeMap[oldNode] = node;
            }

            // A language whose value equals the root's adds nothing, and GetFilteredCopy then
            // falls back to "def".
            ArchiveNode langNode = new ArchiveNode("lang", newNode.Value);
            langNode.Attributes.Add("id", currentLanguage);

            node.SubNodes.Add(langNode);
        }

        private void comparator_OnNewNodeEvent(ArchiveNode oldNode, ArchiveNode newNode)
        {
            throw new ArchiveFormatException("Can't Join Archives");
        }

        private void RemoveUnwantedDefaultNodes()
        {
            foreach (DictionaryEntry current in nodeMap)
            {
                ArchiveNode archiveNode = (ArchiveNode)current.Value;
                if (archiveNode.SubNodes.Count == (langCount + 1))
                    archiveNode.SubNodes.RemoveAll("def");
            }
        }

        public ArchiveNode GetJoinedNode()
        {
            return GetJoinedNode(root);
        }

        /// <summary>
        /// Mapped nodes are returned as built, so subnodes of a node with a differing value are not
        /// carried into the joined tree.
        /// </summary>
        private ArchiveNode GetJoinedNode(ArchiveNode node)
        {
            ArchiveNode joinedNode = (ArchiveNode)nodeMap[node];

            if (joinedNode == null)
            {
                joinedNode = new ArchiveNode(node.Name, node.Value);

                // Attributes are added as the same objects, so the joined tree shares them with
                // the root tree.
                foreach (ArchiveNodeAttribute attr in node.Attributes)
                    joinedNode.Attributes.Add(attr);

                foreach (ArchiveNode current in node.SubNodes)
                    joinedNode.SubNodes.Add(GetJoinedNode(current));
            }

            return joinedNode;
        }
    }
}
