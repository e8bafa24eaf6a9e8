/*
 * Builds a WinForms tree of assemblies in one of three modes: every assembly of a database
 * filtered by the quick-search text, a single root assembly, or the GeoObject hierarchy of one
 * DrametroObject. Assembly nodes get one untagged placeholder child so they show an expand box,
 * and OnBeforeExpand swaps it for the real geometries, sub-assemblies and, with
 * SupportDependendObjects, variations and point groups. OnAfterSelect raises each real node's
 * (item, parent) Tag through ReferenceSelected, then builds a preview of the related assembly. The
 * three setters share m_db, m_drametroObject and m_databaseMode, and only database mode lets the
 * quick search refill the tree.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
	/// <summary>
	/// Tree of the assemblies (Baugruppen) of a Drametro database, of one assembly or of one
	/// DrametroObject. Each node's Tag is the pair (item, parent item) sent by ReferenceSelected.
	/// </summary>
	public class BaugruppeTreeControl : UserControl
	{
		private TreeView m_tree;
		private TextBox m_textBoxQuickSearch;
		/// <summary>
		/// True only after SetDatabase; FillFromDatabase returns early otherwise, so typing in the
		/// quick search does nothing in the other two modes.
		/// </summary>
		private bool m_databaseMode;
		private IDrametroDB m_db;
		/// <summary>
		/// Set only by SetDrametroObject and cleared by the other two setters.
		/// </summary>
		private DrametroObject m_drametroObject;

		public event EventHandler<Object3D> Object3DSelected;
		public event EventHandler<(object, object)> ReferenceSelected;

		public BaugruppeTreeControl()
		{
			m_tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
			m_textBoxQuickSearch = new TextBox { Dock = DockStyle.Top };
			m_tree.AfterSelect += OnAfterSelect;
			m_tree.BeforeExpand += OnBeforeExpand;
			// Every keystroke rebuilds the whole list from the database.
			m_textBoxQuickSearch.TextChanged += (s, e) => FillFromDatabase();
			Controls.Add(m_tree);
			// Added last, the text box docks first, so it takes the top edge and the tree fills
			// the rest.
			Controls.Add(m_textBoxQuickSearch);
		}

		/// <summary>Adds the dependent parts (points, variations) of each assembly.</summary>
		public bool SupportDependendObjects { get; set; }

		internal DrametroObjectChangeTracker DrametroObjectModifiedProperties { get; private set; }

		public void HideQuickSearchPanel()
		{
			m_textBoxQuickSearch.Visible = false;
		}

		public void LoadControl()
		{
			// Fills only once: a tree that already has nodes is left as is.
			if (m_tree.Nodes.Count == 0)
				FillFromDatabase();
		}

		/// <summary>Shows every assembly of the database; databases other than Drametro show none.</summary>
		public void SetDatabase(ISanitaryDatabase database)
		{
			// A database that is not a DrametroDatabase leaves m_db null, so the tree ends up
			// empty and the tracker is null.
			m_db = (database as DrametroDatabase)?.DrametroDb;
			m_drametroObject = null;
			DrametroObjectModifiedProperties = m_db == null ? null : new DrametroObjectChangeTracker(m_db);
			m_databaseMode = true;
			FillFromDatabase();
		}

		public void SetRootBaugruppe(Baugruppe baugruppe, IDrametroDB db)
		{
			m_db = db;
			m_drametroObject = null;
			m_databaseMode = false;
			DrametroObjectModifiedProperties = new DrametroObjectChangeTracker(db);
			m_tree.BeginUpdate();
			m_tree.Nodes.Clear();
			// The root's item and assembly are the same object with no parent; expanding it at
			// once runs OnBeforeExpand to load its parts.
			AddBaugruppeNode(m_tree.Nodes, baugruppe, baugruppe, null).Expand();
			m_tree.EndUpdate();
		}

		public void SetDrametroObject(DrametroObject drametroObject)
		{
			m_drametroObject = drametroObject;
			m_db = drametroObject.DB;
			m_databaseMode = false;
			DrametroObjectModifiedProperties = new DrametroObjectChangeTracker(drametroObject);
			m_db.ReadGeometryData();
			m_tree.BeginUpdate();
			m_tree.Nodes.Clear();
			TreeNode root = m_tree.Nodes.Add(drametroObject.ToString());
			// The root is tagged with the object itself and a null parent, so selecting it finds
			// no assembly and sends a null Object3D.
			root.Tag = ((object)drametroObject, (object)null);
			GeoObject geoObject = drametroObject.SceneObject.GeoObject;
			if (geoObject != null)
				AddGeoObjectNodes(root.Nodes, geoObject);
			root.Expand();
			m_tree.EndUpdate();
		}

		/// <summary>The assembly of the selected node, or null when no assembly node is selected.</summary>
		public Baugruppe GetSelectedBaugruppe()
		{
			if (m_tree.SelectedNode?.Tag == null)
				return null;
			// Item1 is a Baugruppe for top-level nodes and a HatBaugruppe for nested ones;
			// geometry, variation and point-group nodes give null.
			object item = (((object, object))m_tree.SelectedNode.Tag).Item1;
			return item as Baugruppe ?? (item as HatBaugruppe)?.Baugruppe;
		}

		private void FillFromDatabase()
		{
			if (!m_databaseMode)
				return;
			m_tree.BeginUpdate();
			m_tree.Nodes.Clear();
			if (m_db != null)
			{
				m_db.ReadGeometryData();
				// Matches ToString() or InfoText case-insensitively, e.g. "wc" keeps an assembly
				// whose InfoText is "WC unit"; blank text keeps all.
				string search = m_textBoxQuickSearch.Text.Trim();
				// Sorted by BaugruppeID, so the order stays the same between refills.
				foreach (Baugruppe bg in m_db.Baugruppes.Values.OrderBy(b => b.BaugruppeID))
				{
					if (search.Length == 0 || bg.ToString().IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0 || (bg.InfoText ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0)
						AddBaugruppeNode(m_tree.Nodes, bg, bg, null);
				}
			}
			m_tree.EndUpdate();
		}

		private void AddGeoObjectNodes(TreeNodeCollection nodes, GeoObject geoObject)
		{
			// Assemblies attached to this GeoObject come before its child GeoObjects, which
			// recurse to any depth.
			foreach (HatBaugruppe hb in geoObject.Baugruppes)
				AddBaugruppeNode(nodes, hb, hb.Baugruppe, null);
			foreach (HatGeoObject hgo in geoObject.Children)
			{
				TreeNode node = nodes.Add("GeoObject " + hgo.GeoObject.ID);
				// A child GeoObject's node is tagged with the HatGeoObject link and the parent
				// GeoObject.
				node.Tag = ((object)hgo, (object)geoObject);
				AddGeoObjectNodes(node.Nodes, hgo.GeoObject);
			}
		}

		private TreeNode AddBaugruppeNode(TreeNodeCollection nodes, object item, Baugruppe bg, object parent)
		{
			// When the link has no assembly, item.ToString() is the label and the node gets no
			// placeholder, so it cannot expand.
			TreeNode node = nodes.Add(bg == null ? item.ToString() : bg.BaugruppeID + " " + bg.InfoText);
			node.Tag = (item, parent);
			// The parts are added when the node is first expanded (OnBeforeExpand).
			if (bg != null)
				node.Nodes.Add(new TreeNode());
			return node;
		}

		private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			// Runs only for a node whose sole child is the untagged placeholder, so each assembly
			// loads its parts once and loaded or leaf nodes are skipped.
			if (e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null)
				return;
			e.Node.Nodes.Clear();
			object item = (((object, object))e.Node.Tag).Item1;
			// Not null here, because only nodes with an assembly received the placeholder.
			Baugruppe bg = item as Baugruppe ?? (item as HatBaugruppe)?.Baugruppe;
			TreeNode node = e.Node;
			foreach (HatGeometrie hg in bg.Geometries)
				node.Nodes.Add(new TreeNode("Geometrie " + hg.ToString()) { Tag = ((object)hg, (object)bg) });
			foreach (HatBaugruppe hb in bg.Baugruppes)
				AddBaugruppeNode(node.Nodes, hb, hb.Baugruppe, bg);
			// Read at first expansion only; changing it later does not reload nodes already
			// loaded.
			if (SupportDependendObjects)
			{
				foreach (GeoVariation gv in bg.Variations)
					node.Nodes.Add(new TreeNode("Variation " + gv.ToString()) { Tag = ((object)gv, (object)bg) });
				foreach (Punktgruppe pg in bg.Punktgruppes)
					node.Nodes.Add(new TreeNode("Punktgruppe " + pg.ToString()) { Tag = ((object)pg, (object)bg) });
			}
		}

		/// <summary>
		/// Sends the node's pair, then the built geometry of the node's assembly (its Tag names the
		/// assembly, so callers can find it in the whole object). Without a DrametroObject
		/// PreviewBuilder builds it on a placeholder object.
		/// </summary>
		private void OnAfterSelect(object sender, TreeViewEventArgs e)
		{
			if (e.Node.Tag == null)
				return;
			(object, object) pair = ((object, object))e.Node.Tag;
			// Always raised first, even when nobody listens for Object3DSelected.
			ReferenceSelected?.Invoke(this, pair);
			if (Object3DSelected == null)
				return;
			// Tries the node's own assembly, then its parent assembly, so a geometry, variation or
			// point-group node previews the assembly that holds it.
			Baugruppe bg = pair.Item1 as Baugruppe ?? (pair.Item1 as HatBaugruppe)?.Baugruppe ?? pair.Item2 as Baugruppe;
			Object3D object3D = null;
			if (bg != null && m_db != null)
			{
				object3D = PreviewBuilder.BuildAssembly(bg, m_drametroObject, m_db);
			}
			// Listeners receive null when no assembly applies or no database is set.
			Object3DSelected(this, object3D);
		}
	}
}
