/*
 * Shows a built 3D object as a tree of nodes and maps each node to a clone of its object.
 * LoadObject builds the object, fills the tree through AddChildNodes, can flatten chains of
 * groups, sorts the nodes, and then adds leaf counts to the labels. The node-to-object map is what
 * selection, counting and collapsing read. Rebuild and the selection methods depend on an earlier
 * load.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
	public class ObjectTreeView : AdvancedTreeView
	{
		private Dictionary<TreeNode, Object3D> nodeObjects = new Dictionary<TreeNode, Object3D>();
		private List<TreeNode> nodesToCollapse = new List<TreeNode>();
		private DrametroObjectData currentObject;
		/// <summary>
		/// Walks only group objects and adds one node per child. A child with no Tag is labelled
		/// "Object group"; otherwise its Tag is followed by its geometry ID in parentheses, which
		/// stays empty when there is no part data.
		/// </summary>
		private void AddChildNodes(Object3D parentObject, TreeNode parentNode)
		{
			if (!(parentObject is Object3DGroup object3DGroup))
			{
				return;
			}
			foreach (Object3D child in object3DGroup.Children)
			{
				DrametroObjectPartData drametroObjectPartData = child.Tag2 as DrametroObjectPartData;
				TreeNode treeNode = new TreeNode((child.Tag == null) ? "Object group" : $"{child.Tag} ({drametroObjectPartData?.GeometryID})");
				if (!nodeObjects.ContainsKey(treeNode))
				{
					nodeObjects.Add(treeNode, child.Clone());
				}
				parentNode.Nodes.Add(treeNode);
				if (child is Object3DGroup)
				{
					AddChildNodes(child, treeNode);
				}
			}
		}
		public void LoadObject(DrametroObjectData objectData, bool collapse = false)
		{
			using (new WaitCursor())
			{
				// BeginUpdate and EndUpdate keep the tree from redrawing while it is cleared and
				// filled.
				BeginUpdate();
				currentObject = objectData;
				Object3D object3D = currentObject.DrametroObject.Build();
				TreeNode treeNode = new TreeNode(currentObject.Name);
				base.Nodes.Clear();
				base.Nodes.Add(treeNode);
				nodeObjects.Clear();
				nodeObjects.Add(treeNode, object3D.Clone());
				AddChildNodes(object3D, treeNode);
				if (collapse)
				{
					// Collapsing runs before Sort and the count suffixes, so nodes are sorted by
					// their names without the counts.
					CollapseSingleGroupNodes();
				}
				Sort();
				AppendChildCounts();
				EndUpdate();
			}
		}
		/// <summary>
		/// Each group node gets the number of non-group nodes anywhere under it. For example, a
		/// group with two leaves and a subgroup of three leaves gets " (5)".
		/// </summary>
		private void AppendChildCounts()
		{
			foreach (KeyValuePair<TreeNode, Object3D> item in nodeObjects)
			{
				if (item.Value is Object3DGroup)
				{
					int count = 0;
					CountLeaves(item.Key, ref count);
					TreeNode key = item.Key;
					key.Text = key.Text + " (" + count + ")";
				}
			}
		}
		private void CountLeaves(TreeNode node, ref int count)
		{
			foreach (TreeNode child in node.Nodes)
			{
				// Nodes missing from the map are skipped and not counted.
				if (nodeObjects.ContainsKey(child))
				{
					if (nodeObjects[child] is Object3DGroup)
					{
						CountLeaves(child, ref count);
					}
					else
					{
						count++;
					}
				}
			}
		}
		private void CollapseSingleGroupNodes()
		{
			if (base.Nodes.Count != 0)
			{
				// The search starts at the root's children, so the root itself is never removed.
				CollectCollapsibleNodes(base.Nodes[0]);
				RemoveCollectedNodes();
			}
		}
		/// <summary>
		/// Each collected node is taken out of its parent and its children are moved up to that
		/// parent.
		/// </summary>
		private void RemoveCollectedNodes()
		{
			foreach (TreeNode item in nodesToCollapse)
			{
				TreeNode parent = item.Parent;
				if (parent != null)
				{
					parent.Nodes.Remove(item);
					foreach (TreeNode node in item.Nodes)
					{
						parent.Nodes.Add(node);
					}
				}
			}
			nodesToCollapse.Clear();
		}
		private void CollectCollapsibleNodes(TreeNode node)
		{
			foreach (TreeNode child in node.Nodes)
			{
				if (HasSingleGroupChild(child))
				{
					nodesToCollapse.Add(child);
				}
				CollectCollapsibleNodes(child);
			}
		}
		/// <summary>
		/// True only when the node has exactly one child and that child maps to a group.
		/// </summary>
		private bool HasSingleGroupChild(TreeNode node)
		{
			if (node.Nodes.Count == 1)
			{
				TreeNode key = node.Nodes[0];
				if (nodeObjects.ContainsKey(key))
				{
					return nodeObjects[key] is Object3DGroup;
				}
			}
			return false;
		}
		/// <summary>
		/// Returns the clone stored for the selected node, or null when nothing is selected or the
		/// node is not mapped.
		/// </summary>
		public Object3D GetSelectedObject()
		{
			if (base.SelectedNode == null)
			{
				return null;
			}
			if (!nodeObjects.ContainsKey(base.SelectedNode))
			{
				return null;
			}
			return nodeObjects[base.SelectedNode];
		}
		public void SelectNodeByGeometry(MaterialObejct3D geometry)
		{
			if (!(geometry?.Tag2 is DrametroObjectPartData drametroObjectPartData))
			{
				return;
			}
			// The first mapped object with an equal geometry ID is selected.
			foreach (KeyValuePair<TreeNode, Object3D> item in nodeObjects)
			{
				if (item.Value.Tag2 is DrametroObjectPartData drametroObjectPartData2 && drametroObjectPartData2.GeometryID.Equals(drametroObjectPartData.GeometryID))
				{
					base.SelectedNode = item.Key;
					break;
				}
			}
		}
		/// <summary>
		/// Reloads the object passed to the last LoadObject call, so LoadObject must have run
		/// first.
		/// </summary>
		public void Rebuild(bool collapse)
		{
			LoadObject(currentObject, collapse);
		}
		public DrametroObjectPartData GetSelectedPartData()
		{
			return GetSelectedObject()?.Tag2 as DrametroObjectPartData;
		}
	}
}
