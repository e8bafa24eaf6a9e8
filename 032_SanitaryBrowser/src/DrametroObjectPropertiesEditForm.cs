/*
 * Edits a DrametroObject or a standalone Baugruppe in a three-pane dialog: a structure tree on the
 * left, a 3D preview in the middle and property tabs on the right. A caller uses
 * ShowDrametroObject or ShowBaugruppe, which run the one-time viewer setup, store the object in
 * CurrDrametroObject or CurrBaugruppe, build the preview and fill the tree. Selecting a tree node
 * routes the node and its parent to the matching property control, and every control gets the
 * tree's change tracker. Selecting a 3D part re-renders the scene, optionally tinting that part,
 * and shows the part alone in a second viewer. Edits from the property and variation controls
 * rebuild the main preview from CurrDrametroObject.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using VeltaZa.Exporter;
using ObjectViewer;

namespace SanitaryBrowser
{
	public class DrametroObjectPropertiesEditForm : System.Windows.Forms.Form
	{
		public DrametroObjectPropertiesEditForm()
		{
			InitializeComponent();

			// Runtime setup below is skipped in the designer, so no tree control is created and no
			// events are wired there.
			if (DesignMode)
			{
				return;
			}

			// The designer sets these tab sizes to 160x36; they are replaced here with DPI-scaled
			// sizes.
			m_tabControlObjectBuilder.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(160, 24));
			m_tabControlPropertiesRight.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(150, 28));
			m_tabControlTreeNodeProperties.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(128, 24));

			// The debug page only leaves the tab strip; its property grid still receives every
			// tree selection in the tuple handler.
			m_tabControlPropertiesRight.TabPages.Remove(m_tabPageDebug);
			
			//
			// Init Baugruppentree
			//
			objectTreeViewer = new BaugruppeTreeControl();
			objectTreeViewer.SupportDependendObjects = false;
			m_tabPageBaugruppesTree.Controls.Add(objectTreeViewer);
			objectTreeViewer.Dock = DockStyle.Fill;
			objectTreeViewer.BringToFront();
			// Picking a 3D part in the tree drives the two viewers, while picking a node
			// reference, below, fills the property tabs.
			objectTreeViewer.Object3DSelected += new EventHandler<Object3D>(this.UpdateSelectedObjectPreview);
			// The tuple carries the selected node object and its parent, in that order.
			objectTreeViewer.ReferenceSelected += new EventHandler<(object, object)>(m_drametroBaugruppentree_BaugruppenTreeDrametroObjectSelected);
			objectTreeViewer.HideQuickSearchPanel();
			m_drametroVariationGroupsControl.HideTopPanel();


			//
			// Register to Handler
			//
			m_drametroMaterialPropertiesControl.AutoUpdatedMaterialProperties = true;
			// A new variation choice changes CurrDrametroObject itself before the preview is
			// rebuilt.
			m_drametroVariationGroupsControl.SelectedVariationItemChanged += new EventHandler<VariationPropertyItem>(m_drametroVariationGroupsControl_SelectedVariationItemChanged);
			// Every edit event is routed to a handler that rebuilds the main preview from
			// CurrDrametroObject. The overloads differ only in the event argument type.
			m_drametroHatBaurgupperPropertiesControl.TransformationChanged += new EventHandler<Baugruppe>(m_drametroBaugruppentree_BaugruppenTreeDrametroObjectSelected);
			m_drametroHatGeometriePropertiesControl.TransformationChanged += new EventHandler<Geometrie>(m_drametroHatGeometriePropertiesControl_TransformationChanged);
			m_drametroGeoObjectPropertiesControl.TransformationChanged += new EventHandler<GeoObject>(m_drametroBaugruppentree_BaugruppenTreeDrametroObjectSelected);
			m_drametroAnimationVariationPropertiesControl.TransformationChanged += new EventHandler<GeoVariation>(m_drametroBaugruppentree_BaugruppenTreeDrametroObjectSelected);
			// Material changes go to the Material overload that shares the Geometrie handler's
			// name, and it also only rebuilds the preview.
			m_drametroMaterialPropertiesControl.MaterialChanged += new EventHandler<Priteza.Datamodel.Drametro.Geo.Material>(m_drametroHatGeometriePropertiesControl_TransformationChanged);
			m_drametroDrametroObjectPropertiesControl.TransformationChanged += new EventHandler<DrametroObject>(m_drametroBaugruppentree_BaugruppenTreeDrametroObjectSelected);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
	

			// Setup is repeated safely here because the Show methods may already have run it.
			EnsureInitialized();
		}

		private void InvalidateCurrentObject()
		{
			// Only assigns skin icons to four buttons; no object state is touched.
			m_buttonOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
			m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
			m_buttonAnimationOpenClose.Icon = Priteza.Framework.Get.SkinManager.GetIconById(@"Main\PaintDWTexture.ico", 32);
			m_buttonChangeMaterial.Icon = Priteza.Framework.Get.SkinManager.GetIconById(@"RoomEditor\KitchenStyles24.ico", 32);
		}


		private void InitBaugruppenVar()
		{
			// The main viewer is created in code rather than by the designer, so it is null until
			// EnsureInitialized runs.
			m_object3DViewer = new Object3DViewerControl(true);
			m_panelObject3DViewer.Controls.Add(m_object3DViewer);
			m_object3DViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			((IObject3DViewer)m_object3DViewer).SetCameraDistance(250.0f);
			((IObject3DViewer)m_object3DViewer).SetCameraRotationActionDivider(IObject3DViewer.RotationActionDivider.XYPlane);
			m_object3DViewer.Name = "m_object3DViewer";
			m_object3DViewer.TabIndex = 15;
			m_object3DViewer.BringToFront();

			m_object3DViewer.BackColor = ColorSchema.ObjectsPreviewBackColor;

			m_object3DViewer.Visible = true;
		}

		private void InitGeoObjectVar()
		{
			m_object3DViewerSelectedPart = new Object3DViewerControl(true);
			m_panelSelectedGeometryPart.Controls.Add(m_object3DViewerSelectedPart);
			m_object3DViewerSelectedPart.Dock = System.Windows.Forms.DockStyle.Fill;
			((IObject3DViewer)m_object3DViewerSelectedPart).SetCameraDistance(250f);
			((IObject3DViewer)m_object3DViewerSelectedPart).SetCameraRotationActionDivider(IObject3DViewer.RotationActionDivider.XYPlane);
			m_object3DViewerSelectedPart.Name = "m_object3DViewerSelectedPart";
			m_object3DViewerSelectedPart.TabIndex = 15;
			m_object3DViewerSelectedPart.BringToFront();

			m_object3DViewerSelectedPart.BackColor = ColorSchema.ObjectsPreviewBackColor;

			m_object3DViewerSelectedPart.Visible = true;
			// The viewer was just brought to the front of the same panel, so the polygon label is
			// raised again to stay visible over it.
			m_labelCountPoligons.BringToFront();
		}

		/// <summary>
		/// Resets the main camera each time an object is shown, so a view turned by the user for an
		/// earlier object does not carry over.
		/// </summary>
		private void InitCamera()
		{
			((ViewAdapter)m_object3DViewer.GetViewAdapter()).BackgroundColor = Color.FromArgb(0, 80, 80, 80);
			((IObject3DViewer)m_object3DViewer).Reset((float)(Math.PI / 8), (float)(-Math.PI / 8), 740);

		}

		/// <summary>
		/// Called again after each part selection so the single part is framed from the same start
		/// view.
		/// </summary>
		private void InitCameraSelectedPart()
		{
			((ViewAdapter)m_object3DViewerSelectedPart.GetViewAdapter()).BackgroundColor = Color.FromArgb(0, 80, 80, 80);
			((IObject3DViewer)m_object3DViewerSelectedPart).Reset((float)(Math.PI / 8), (float)(-Math.PI / 8), 740);
		}

		/// <summary>
		/// Runs once per instance. It is called from OnLoad and from both Show methods, so
		/// ShowDrametroObject and ShowBaugruppe can be used before the form is shown. The viewers must
		/// exist before InitCamera touches them.
		/// </summary>
		protected virtual void EnsureInitialized()
		{
			if (_bInited)
			{
				return;
			}

			// Must precede viewer creation only in that both belong to the one-time setup; the
			// icons do not depend on the viewers.
			InvalidateCurrentObject();

			InitBaugruppenVar();
			InitGeoObjectVar();

			// A missing or failing skin icon is ignored and the form keeps its default icon.
			try
			{
				this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
			}
			catch (Exception)
			{

			}


			// Set only at the end, so later calls from OnLoad or the Show methods return at once.
			_bInited = true;
		}


		public void ShowDrametroObject(DrametroObject drametroObject)
		{
			EnsureInitialized();
			// CurrDrametroObject must be set before the tree and controls are filled, because their
			// events rebuild the preview from it.
			CurrDrametroObject = drametroObject;
			
			// Cameras are reset before the new scene is shown.
			InitCamera();
			InitCameraSelectedPart();

			ShowPreview(drametroObject);

			// Resetting the flag means the first Animation click sets it to true and builds the
			// group with false; a second click builds with true.
			_bAnimation = false;
			objectTreeViewer.SetDrametroObject(drametroObject);

			// The tracker is read from the tree after SetDrametroObject, so the properties and
			// variations controls share the tracker of the current object.
			m_drametroDrametroObjectPropertiesControl.ShowDrametroObject(drametroObject, objectTreeViewer.DrametroObjectModifiedProperties);
			m_tabControlTreeNodeProperties.SelectedTab = m_tabDrametroObjectProperties;

			m_drametroVariationGroupsControl.ShowDrametroObject(drametroObject, objectTreeViewer.DrametroObjectModifiedProperties);
		}

		/// <summary>
		/// Set only by ShowBaugruppe; when set it is preferred over the DrametroObject's own DB for
		/// material lookups.
		/// </summary>
		IDrametroDB BaugruppeDatabase { get; set; }

		DrametroObject CurrDrametroObject { get; set; }


		/// <summary>
		/// Read by UpdateSelectedObjectPreview when CurrDrametroObject is null.
		/// </summary>
		Baugruppe CurrBaugruppe { get; set; }



		public void ShowBaugruppe(Baugruppe baugruppe, IDrametroDB database)
		{
			EnsureInitialized();

			// In Baugruppe-only mode no DrametroObject exists, so its pages are removed. The pages are
			// never added back in this class, so a later ShowDrametroObject on the same form would
			// select a tab that has been removed.
			m_tabControlTreeNodeProperties.TabPages.Remove(m_tabDrametroObjectProperties);
			m_tabControlTreeNodeProperties.TabPages.Remove(m_tabPageGeoObject);

			// Must be set before ShowPreview(baugruppe), whose placeholder SceneObject is built
			// with this database.
			BaugruppeDatabase = database;

			CurrBaugruppe = baugruppe;
			// CurrDrametroObject is cleared so that UpdateSelectedObjectPreview and the DB lookups
			// fall back to the Baugruppe.
			CurrDrametroObject = null;

			InitCamera();
			InitCameraSelectedPart();

			ShowPreview(baugruppe);

			_bAnimation = false;
			// The tree is rooted at the Baugruppe and given the database directly, since no
			// DrametroObject exists to supply one.
			objectTreeViewer.SetRootBaugruppe(baugruppe, database);
			// Both DrametroObject-level controls are disabled because they need a DrametroObject
			// to work on.
			m_drametroDrametroObjectPropertiesControl.Enabled = false;
			m_tabControlTreeNodeProperties.SelectedTab = m_tabPageBaugruppeProperties;
			m_drametroVariationGroupsControl.Enabled = false;
		}

		public void RefreshPropertiesControl(DrametroObject drametroObject)
		{
			// Forwards to the properties control, which applies its current transform values to
			// the given object.
			m_drametroDrametroObjectPropertiesControl.ApplyTransformToObject(drametroObject);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				SuspendLayout();
				// Resizes the form to fit the screen with a DPI-scaled 50-pixel margin, then
				// narrows it further below.
				UIManager.ResizeFormToScreen(this, DpiCompensateHelper.CompensateDpi(50), System.Windows.Forms.Screen.FromControl(this));

				// Takes 99% of the width, rounded; for example a width of 2000 becomes 1980.
				int pixelWidth = Convert.ToInt32(Width * 0.99f);
				   
				// For very small widths rounding can leave the value unchanged, for example 50 *
				// 0.99 = 49.5 rounds to 50, so nothing is assigned then.
				if (pixelWidth < Width)
				{
					Width = pixelWidth;
				}

				// Centered after the final size is known, so the narrowed form is not left
				// off-center.
				CenterToScreen();

				ResumeLayout();
			}
		}

		private void ShowPreview(DrametroObject drametroObject)
		{
			// Builds a scene from the object wrapped in DrametroObjectData with its flag true and
			// replaces whatever the main viewer showed.
			Object3D scene = SanitaryGeometryBuilder.GetObject3DCopy(new DrametroObjectData(drametroObject, true));
			((IObject3DViewer)m_object3DViewer).ShowObject(scene);
		}

		private void ShowPreview(Baugruppe bg)
		{
			// Placeholder DrametroObject that serves only as build context for BuildThisBaugruppe.
			DrametroObject obj = new DrametroObject(new SceneObject(VarObjectType.AS, new VarDatabaseObjektTableForignKey("MB", "1"), "dummy", NummernSchema.Empty(), BaugruppeDatabase, 0, 0, 0) { GeoObject = new GeoObject(0, (uint)5000, new XYZ(0, 0, 0), new XYZ(1, 1, 1), 0, 0, 0, null) });

			// The Baugruppe is built for its own Auspraegung_Key, using the placeholder above as
			// BuildData context.
			var scene = bg.BuildThisBaugruppe(new BuildData(obj), bg.Auspraegung_Key);
			((IObject3DViewer)m_object3DViewer).ShowObject(scene);
		}

		/// <summary>
		/// Toggled by each Animation click and reset to false whenever a new object or Baugruppe is
		/// shown.
		/// </summary>
		bool _bAnimation = false;

		internal void NotifyDrametroObjectChanged(DrametroObject drametroObject)
		{

		}


		internal string GetStatusText()
		{
			return null;
		}

		private void m_buttonAnimationOpenClose_Click(object sender, EventArgs e)
		{
			using (new Priteza.Framework.Util.WaitCursor())
			{
				// Flag is flipped before the build, so the build argument is always the opposite
				// of the new flag value.
				_bAnimation = !_bAnimation;
				// A clone is passed so the group build cannot touch CurrDrametroObject. The second
				// argument is the inverse of the toggled flag.
				Object3D scene = SanitaryGeometryBuilder.BuildObject3DGroup(new DrametroObjectData(CurrDrametroObject.Clone(), true),!_bAnimation);
				((IObject3DViewer)m_object3DViewer).ShowObject(scene);
			}
		}

		private void m_drametroVariationGroupsControl_SelectedVariationItemChanged(object sender, VariationPropertyItem e)
		{
			using (new Priteza.Framework.Util.WaitCursor())
			{
				VariationPropertyItem item = e;
				// Null-conditional so a null event argument does not throw here; the null case is
				// then skipped by the check below.
				VariationProperty varPara = e?.VariationProperty;

				if (item != null)
				{
					// Rebuilds when a different item is chosen, or even for the same item when its
					// property carries a geometry transformation variation.
					if (item != CurrDrametroObject.SelectedProperties[varPara] || varPara.GetGeometryTransformationVariation() != null)
					{
						// Cached geometry is cleared first, then the selection stored, then all
						// variations recalculated, so the preview built next reads the updated
						// object.
						CurrDrametroObject.ClearCachedGeometry();
						CurrDrametroObject.SelectedProperties[varPara] = item;
						CurrDrametroObject.CalculateAllVariations();

						ShowPreview(CurrDrametroObject);

						// The title is refreshed because the order number can change with the new
						// variation.
						Text = "Drametro Object Properties - " + CurrDrametroObject.OrderNumber;
					}
				}
			}
		}

		private void m_drametroHatGeometriePropertiesControl_TransformationChanged(object sender, Geometrie e)
		{
			using (new Priteza.Framework.Util.WaitCursor())
			{
				// Rebuilds the whole main scene rather than only the changed geometry.
				ShowPreview(CurrDrametroObject);
			}		
		}

		private void m_drametroHatGeometriePropertiesControl_TransformationChanged(object sender, Priteza.Datamodel.Drametro.Geo.Material e)
		{
			using (new Priteza.Framework.Util.WaitCursor())
			{
				ShowPreview(CurrDrametroObject);
			}
		}

		private void m_drametroBaugruppentree_BaugruppenTreeDrametroObjectSelected(object sender, Baugruppe e)
		{
			using (new Priteza.Framework.Util.WaitCursor())
			{
				ShowPreview(CurrDrametroObject);
			}
		}

		private void m_drametroBaugruppentree_BaugruppenTreeDrametroObjectSelected(object sender, DrametroObject e)
		{
			using (new Priteza.Framework.Util.WaitCursor())
			{
				ShowPreview(CurrDrametroObject);
			}
		}


		private void m_drametroBaugruppentree_BaugruppenTreeDrametroObjectSelected(object sender, GeoObject e)
		{
			using (new Priteza.Framework.Util.WaitCursor())
			{
				ShowPreview(CurrDrametroObject);
			}
		}

		private void m_drametroBaugruppentree_BaugruppenTreeDrametroObjectSelected(object sender, GeoVariation e)
		{
			using (new Priteza.Framework.Util.WaitCursor())
			{
				ShowPreview(CurrDrametroObject);
			}
		}

		/// <summary>
		/// Called for every 3D part picked in the tree and again from the highlight and wireframe
		/// checkboxes with the stored part.
		/// </summary>
		protected void UpdateSelectedObjectPreview(object sender, Object3D e)
		{
			// Stored before the null check so the checkbox handler redraws with the same part,
			// including null.
			m_selectedChild = e;

			// No part selected clears both viewers instead of showing a scene without a highlight.
			if (e == null)
			{
				((IObject3DViewer)m_object3DViewer).ShowObject(null);
				((IObject3DViewer)m_object3DViewerSelectedPart).ShowObject(null);
				return;
			}

			// The root is built from the DrametroObject when one is shown, otherwise from the
			// Baugruppe. If neither is set, root stays null and is passed on as is.
			Object3D root = null;
			if (CurrDrametroObject != null)
			{
				root = SanitaryGeometryBuilder.GetObject3DCopy(new DrametroObjectData(CurrDrametroObject, true));
			}
			else if (CurrBaugruppe != null)
			{
				// The Baugruppe needs an owning DrametroObject to build from. This placeholder uses a
				// fixed key and a unit-scale GeoObject at the origin. It matches the one built in
				// ShowPreview(Baugruppe).
				var obj = new DrametroObject(new SceneObject(VarObjectType.AS, new VarDatabaseObjektTableForignKey("MB", "1"), "dummy", NummernSchema.Empty(), BaugruppeDatabase, 0, 0, 0) { GeoObject = new GeoObject(0, (uint)5000, new XYZ(0, 0, 0), new XYZ(1, 1, 1), 0, 0, 0, null) });
				root = CurrBaugruppe.BuildThisBaugruppe(new BuildData(obj), CurrBaugruppe.Auspraegung_Key);
			}

			// The shared Selected material is fetched and its diffuse set to red on every call.
			Priteza.Datamodel.Materials.Material mat = MaterialManager.GetAssociativeMaterial(MaterialAssociation.Selected);
			mat.Diffuse = Color.Red;

			if (m_checkBoxWireframeSelectedGeometry.Checked)
			{
				mat.SetParameter("Wireframe", true);
			}


			MaterialApplier materialApplier = new MaterialApplier();
			// With either checkbox on, nodes whose tag matches the part's tag get the red
			// material; otherwise null is passed for the same tag.
			if (m_checkBoxHightliteSelectedGeometry.Checked || m_checkBoxWireframeSelectedGeometry.Checked)
			{
				// A part whose Tag is not a string gives a null tag here.
				materialApplier.ApplyMaterialByTag(root, e.Tag as string, mat);
			}
			else
			{
				materialApplier.ApplyMaterialByTag(root, e.Tag as string, null);
			}

			((IObject3DViewer)m_object3DViewer).ShowObject(root);

			// Shows the polygon count of the selected part only, not of the whole scene.
			m_labelCountPoligons.Text = "Poligons: " + e.GetCountPolygons();

			((IObject3DViewer)m_object3DViewerSelectedPart).ShowObject(e.Clone()); ;

			InitCameraSelectedPart();
		}



		/// <summary>
		/// Last node object picked in the tree; read by the Change Material button.
		/// </summary>
		object CurrentSelectedNodeObject { get; set; }

		/// <summary>
		/// Parent of that node; used to mark the owning Baugruppe modified after a material change.
		/// </summary>
		object CurrentSelectedParentNodeObject { get; set; }

		/// <summary>
		/// Clears the property controls, records node and parent, then fills one control by the
		/// node's runtime type and switches to its tab.
		/// </summary>
		private void m_drametroBaugruppentree_BaugruppenTreeDrametroObjectSelected(object sender, (object, object) e)
		{
			m_drametroHatBaurgupperPropertiesControl.ClearControls();
			m_drametroHatGeometriePropertiesControl.ClearControls();
			m_drametroMaterialPropertiesControl.ClearControls();
			m_drametroGeoObjectPropertiesControl.ClearFields();

			CurrentSelectedNodeObject = e.Item1;
			CurrentSelectedParentNodeObject = e.Item2;

			// One tracker from the tree is handed to every control, so changes made in any tab are
			// collected in one place.
			DrametroObjectChangeTracker drametroObjectModifiedProperties = objectTreeViewer.DrametroObjectModifiedProperties;

			//fill respective Controls
			if (e.Item1 is DrametroObject)
			{
				m_drametroDrametroObjectPropertiesControl.ShowDrametroObject(e.Item1 as DrametroObject, drametroObjectModifiedProperties);
				m_tabControlTreeNodeProperties.SelectedTab = m_tabDrametroObjectProperties;


			}
			else if (e.Item1 is HatBaugruppe)
			{
				// The parent is cast with as, so a parent that is not a Baugruppe arrives as null.
				m_drametroHatBaurgupperPropertiesControl.ShowHatBaugruppe(e.Item1 as HatBaugruppe, e.Item2 as Baugruppe, drametroObjectModifiedProperties);
				m_tabControlTreeNodeProperties.SelectedTab = m_tabPageBaugruppeProperties;
				m_drametroHatBaurgupperPropertiesControl.Enabled = true;
			}
			else if (e.Item1 is Baugruppe)
			{
				m_drametroHatBaurgupperPropertiesControl.ShowBaugruppe(e.Item1 as Baugruppe, drametroObjectModifiedProperties);
				m_tabControlTreeNodeProperties.SelectedTab = m_tabPageBaugruppeProperties;
				m_drametroHatBaurgupperPropertiesControl.Enabled = true;
			}
			else if (e.Item1 is HatGeoObject)
			{
				// The GeoObject control is given null for its second argument.
				m_drametroGeoObjectPropertiesControl.ShowObject(e.Item1 as HatGeoObject, null, drametroObjectModifiedProperties);
				m_tabControlTreeNodeProperties.SelectedTab = m_tabPageGeoObject;
				m_drametroGeoObjectPropertiesControl.Enabled = true;
			}
			else if (e.Item1 is HatGeometrie)
			{
				m_drametroHatGeometriePropertiesControl.LoadHatGeometry(e.Item1 as HatGeometrie, e.Item2 as Baugruppe, drametroObjectModifiedProperties);

				// The Baugruppe database wins over the DrametroObject's own DB. In ShowBaugruppe mode
				// CurrDrametroObject is null, so that DB would be null.
				IDrametroDB db = CurrDrametroObject?.DB;

				if (BaugruppeDatabase != null)
				{
					db = BaugruppeDatabase;
				}
				// The chosen database is wrapped in a new DrametroDatabase for each material load.
				m_drametroMaterialPropertiesControl.LoadMaterialWithTracker((e.Item1 as HatGeometrie).Material, new DrametroDatabase(db), drametroObjectModifiedProperties);
				m_tabControlTreeNodeProperties.SelectedTab = m_tabPageGeometryProperties;
				m_drametroMaterialPropertiesControl.Enabled = true;
				m_drametroHatGeometriePropertiesControl.Enabled = true;
			}
			else if (e.Item1 is GeoVariation)
			{
				m_tabControlTreeNodeProperties.SelectedTab = m_tabPageAnimationProperties;
				// A variation may hang under a Baugruppe or under a geometry, so both casts are
				// tried.
				Baugruppe bg = e.Item2 as Baugruppe;
				HatGeometrie geo = e.Item2 as HatGeometrie;

				if (bg != null)
				{
					m_drametroAnimationVariationPropertiesControl.LoadVariation(e.Item1 as GeoVariation, bg, drametroObjectModifiedProperties);
				}
				else
				{
					// If the parent is neither type, geo is null and is passed on to this
					// overload.
					m_drametroAnimationVariationPropertiesControl.LoadVariation(e.Item1 as GeoVariation, geo, drametroObjectModifiedProperties);
				}
				m_drametroAnimationVariationPropertiesControl.Enabled = true;
			}
            else if (e.Item1 is Punktgruppe)
            {
                m_tabControlTreeNodeProperties.SelectedTab = m_tabPagePunktgruppe;
                m_drametroPunktgruppePropertiesControl.SetPunktgruppe(e.Item1 as Punktgruppe, e.Item2 as Baugruppe, drametroObjectModifiedProperties);
                m_drametroPunktgruppePropertiesControl.Enabled = true;
            }

			m_propertyGridDebug.SelectObject(e);
			// Focus is returned to the tree after the tabs change.
			objectTreeViewer.Focus();
		}

		private void m_checkBoxHightliteSelectedGeometry_CheckedChanged(object sender, EventArgs e)
		{
			// Both checkboxes are wired to this handler in the designer, so toggling either
			// redraws with the stored part.
			using (new WaitCursor(this))
			{
				UpdateSelectedObjectPreview(this, m_selectedChild);
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			// The OK button's DialogResult is set in the designer, so closing through OK skips the
			// prompt even with changes.
			if (objectTreeViewer.DrametroObjectModifiedProperties.HasChanges() && DialogResult != DialogResult.OK)
			{
				if (PritezaMessageBox.Show("DrametroObject was changed! You should save the changes.\nOtherwise, it will not work properly. Press OK button in Edit Dialog.", PritezaMessageBoxTypes.OKCancel, false, null) == DialogResult.Yes)
				{
					// Closing is cancelled only when the box returns DialogResult.Yes.
					e.Cancel = true;
				}
			}
		}


		/// <summary>
		/// The OK button closes the dialog through its DialogResult, not through this handler.
		/// </summary>
		private void m_buttonSure_Click(object sender, EventArgs e)
		{

		}

		private void m_buttonChangeMaterial_Click(object sender, EventArgs e)
		{
			// Null when the selected node is not a HatGeometrie, in which case EditMaterial
			// returns without opening the browser.
			HatGeometrie hatGeo = CurrentSelectedNodeObject as HatGeometrie;

			using (new Priteza.Framework.Util.WaitCursor())
			{
				EditMaterial(hatGeo);
			}
		}


		private void EditMaterial(HatGeometrie hgeo)
		{
			if (hgeo == null)
			{
				return;
			}

			// Same database choice as in the tree-selection handler: the Baugruppe database wins
			// over the DrametroObject's DB.
			IDrametroDB db = CurrDrametroObject?.DB;

			if (BaugruppeDatabase != null)
			{
				db = BaugruppeDatabase;
			}
			MaterialBrowserForm2 dlg = new MaterialBrowserForm2();

			dlg.LoadMaterials(new DrametroDatabase(db), hgeo.Material);

			// On Cancel the geometry, tracker and preview are left as they were.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				hgeo.Material = dlg.GetSelectedMaterial();
				// The material control is reloaded so it shows the newly assigned material with
				// the shared tracker.
				m_drametroMaterialPropertiesControl.LoadMaterialWithTracker(hgeo.Material, new DrametroDatabase(db), objectTreeViewer.DrametroObjectModifiedProperties);

				Baugruppe bg = CurrentSelectedParentNodeObject as Baugruppe;

				if (bg != null)
				{
					// Only a Baugruppe parent is marked; the null-conditional skips marking when
					// the tree has no tracker.
					objectTreeViewer.DrametroObjectModifiedProperties?.MarkBaugruppeModified(bg);
				}
				// The preview is rebuilt from CurrDrametroObject so the new material is visible.
				ShowPreview(CurrDrametroObject);
			}
		}

		/// <summary>
		/// Eine etwas mehr als minimale Implementation der Dispose-Methode.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_panelBottom = new System.Windows.Forms.Panel();
			this.m_checkBoxWireframeSelectedGeometry = new System.Windows.Forms.CheckBox();
			this.m_checkBoxHightliteSelectedGeometry = new System.Windows.Forms.CheckBox();
			this.m_buttonAnimationOpenClose = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_panelLeft = new System.Windows.Forms.Panel();
			this.m_tabControlObjectBuilder = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
			this.m_tabPageBaugruppesTree = new System.Windows.Forms.TabPage();
			this.m_panelObject3DViewer = new System.Windows.Forms.Panel();
			this.m_splitterLeft = new System.Windows.Forms.Splitter();
			this.m_panelRight = new System.Windows.Forms.Panel();
			this.m_tabControlPropertiesRight = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
			this.m_tabPageTreeNodeProperties = new System.Windows.Forms.TabPage();
			this.m_tabControlTreeNodeProperties = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
			this.m_tabDrametroObjectProperties = new System.Windows.Forms.TabPage();
			this.m_tabPageGeoObject = new System.Windows.Forms.TabPage();
			this.m_tabPageBaugruppeProperties = new System.Windows.Forms.TabPage();
			this.m_tabPageGeometryProperties = new System.Windows.Forms.TabPage();
			this.m_tabControlGeometry = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
			this.m_tabPageGeometry = new System.Windows.Forms.TabPage();
			this.m_tabPageMaterial = new System.Windows.Forms.TabPage();
			this.m_panelMaterialTop = new System.Windows.Forms.Panel();
			this.m_buttonChangeMaterial = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_tabPageAnimationProperties = new System.Windows.Forms.TabPage();
			this.m_tabPagePunktgruppe = new System.Windows.Forms.TabPage();
			this.m_splitterTopSelectedGeometryPart = new System.Windows.Forms.Splitter();
			this.m_panelSelectedGeometryPart = new System.Windows.Forms.Panel();
			this.m_labelCountPoligons = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_tabPageVariation = new System.Windows.Forms.TabPage();
			this.m_tabPageDebug = new System.Windows.Forms.TabPage();
			this.m_splitterRight = new System.Windows.Forms.Splitter();
			this.m_drametroDrametroObjectPropertiesControl = new DrametroObjectPropertiesControl();
			this.m_drametroGeoObjectPropertiesControl = new GeoObjectPropertiesControl();
			this.m_drametroHatBaurgupperPropertiesControl = new DrametroHatBaugruppePropertiesControl();
			this.m_drametroHatGeometriePropertiesControl = new HatGeometryPropertiesControl();
			this.m_drametroMaterialPropertiesControl = new DrametroMaterialPropertiesControl();
			this.m_drametroAnimationVariationPropertiesControl = new GeoVariationPropertiesControl();
			this.m_drametroPunktgruppePropertiesControl = new PunktgruppePropertiesControl();
			this.m_drametroVariationGroupsControl = new DrametroVariationGroupsListControl();
			this.m_propertyGridDebug = new ObjectPropertyGrid();
			this.m_panelBottom.SuspendLayout();
			this.m_panelLeft.SuspendLayout();
			this.m_tabControlObjectBuilder.SuspendLayout();
			this.m_panelRight.SuspendLayout();
			this.m_tabControlPropertiesRight.SuspendLayout();
			this.m_tabPageTreeNodeProperties.SuspendLayout();
			this.m_tabControlTreeNodeProperties.SuspendLayout();
			this.m_tabDrametroObjectProperties.SuspendLayout();
			this.m_tabPageGeoObject.SuspendLayout();
			this.m_tabPageBaugruppeProperties.SuspendLayout();
			this.m_tabPageGeometryProperties.SuspendLayout();
			this.m_tabControlGeometry.SuspendLayout();
			this.m_tabPageGeometry.SuspendLayout();
			this.m_tabPageMaterial.SuspendLayout();
			this.m_panelMaterialTop.SuspendLayout();
			this.m_tabPageAnimationProperties.SuspendLayout();
			this.m_tabPagePunktgruppe.SuspendLayout();
			this.m_panelSelectedGeometryPart.SuspendLayout();
			this.m_tabPageVariation.SuspendLayout();
			this.m_tabPageDebug.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Controls.Add(this.m_checkBoxWireframeSelectedGeometry);
			this.m_panelBottom.Controls.Add(this.m_checkBoxHightliteSelectedGeometry);
			this.m_panelBottom.Controls.Add(this.m_buttonAnimationOpenClose);
			this.m_panelBottom.Controls.Add(this.m_buttonCancel);
			this.m_panelBottom.Controls.Add(this.m_buttonOk);
			this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelBottom.Location = new System.Drawing.Point(0, 952);
			this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new System.Drawing.Size(2433, 110);
			this.m_panelBottom.TabIndex = 148;
			// 
			// m_checkBoxWireframeSelectedGeometry
			// 
			this.m_checkBoxWireframeSelectedGeometry.AutoSize = true;
			this.m_checkBoxWireframeSelectedGeometry.Location = new System.Drawing.Point(916, 69);
			this.m_checkBoxWireframeSelectedGeometry.Margin = new System.Windows.Forms.Padding(4);
			this.m_checkBoxWireframeSelectedGeometry.Name = "m_checkBoxWireframeSelectedGeometry";
			this.m_checkBoxWireframeSelectedGeometry.Size = new System.Drawing.Size(148, 29);
			this.m_checkBoxWireframeSelectedGeometry.TabIndex = 20;
			this.m_checkBoxWireframeSelectedGeometry.Text = "Wireframe ";
			this.m_checkBoxWireframeSelectedGeometry.UseVisualStyleBackColor = true;
			this.m_checkBoxWireframeSelectedGeometry.CheckedChanged += new System.EventHandler(this.m_checkBoxHightliteSelectedGeometry_CheckedChanged);
			// 
			// m_checkBoxHightliteSelectedGeometry
			// 
			this.m_checkBoxHightliteSelectedGeometry.AutoSize = true;
			this.m_checkBoxHightliteSelectedGeometry.Location = new System.Drawing.Point(916, 27);
			this.m_checkBoxHightliteSelectedGeometry.Margin = new System.Windows.Forms.Padding(4);
			this.m_checkBoxHightliteSelectedGeometry.Name = "m_checkBoxHightliteSelectedGeometry";
			this.m_checkBoxHightliteSelectedGeometry.Size = new System.Drawing.Size(317, 29);
			this.m_checkBoxHightliteSelectedGeometry.TabIndex = 19;
			this.m_checkBoxHightliteSelectedGeometry.Text = " Hightlite Selected Geometry";
			this.m_checkBoxHightliteSelectedGeometry.UseVisualStyleBackColor = true;
			this.m_checkBoxHightliteSelectedGeometry.CheckedChanged += new System.EventHandler(this.m_checkBoxHightliteSelectedGeometry_CheckedChanged);
			// 
			// m_buttonAnimationOpenClose
			// 
			this.m_buttonAnimationOpenClose.ActiveTextColor = false;
			this.m_buttonAnimationOpenClose.AdvancedMode = false;
			this.m_buttonAnimationOpenClose.AutoCheck = false;
			this.m_buttonAnimationOpenClose.AutoScaleIcon = false;
			this.m_buttonAnimationOpenClose.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonAnimationOpenClose.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonAnimationOpenClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonAnimationOpenClose.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonAnimationOpenClose.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonAnimationOpenClose.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonAnimationOpenClose.Checked = false;
			this.m_buttonAnimationOpenClose.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonAnimationOpenClose.Description = "";
			this.m_buttonAnimationOpenClose.DisabledIcon = null;
			this.m_buttonAnimationOpenClose.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonAnimationOpenClose.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonAnimationOpenClose.Icon = null;
			this.m_buttonAnimationOpenClose.IconMouseDown = null;
			this.m_buttonAnimationOpenClose.IconMouseOver = null;
			this.m_buttonAnimationOpenClose.Id = null;
			this.m_buttonAnimationOpenClose.IgnoreSkin = false;
			this.m_buttonAnimationOpenClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonAnimationOpenClose.Location = new System.Drawing.Point(1921, 0);
			this.m_buttonAnimationOpenClose.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonAnimationOpenClose.Name = "m_buttonAnimationOpenClose";
			this.m_buttonAnimationOpenClose.OneLine = false;
			this.m_buttonAnimationOpenClose.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonAnimationOpenClose.ShowDialogIndicator = false;
			this.m_buttonAnimationOpenClose.ShowMenuIndicator = false;
			this.m_buttonAnimationOpenClose.ShowSettingsIndicator = false;
			this.m_buttonAnimationOpenClose.Size = new System.Drawing.Size(224, 110);
			this.m_buttonAnimationOpenClose.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
			this.m_buttonAnimationOpenClose.TabIndex = 18;
			this.m_buttonAnimationOpenClose.Text = "Animation";
			this.m_buttonAnimationOpenClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonAnimationOpenClose.TextAntiAlias = false;
			this.m_buttonAnimationOpenClose.TextOffset = 0;
			this.m_buttonAnimationOpenClose.UseOverline = false;
			this.m_buttonAnimationOpenClose.UseRightLine = false;
			this.m_buttonAnimationOpenClose.UseVisualStyleBackColor = false;
			this.m_buttonAnimationOpenClose.Click += new System.EventHandler(this.m_buttonAnimationOpenClose_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.ActiveTextColor = false;
			this.m_buttonCancel.AdvancedMode = false;
			this.m_buttonCancel.AutoCheck = false;
			this.m_buttonCancel.AutoScaleIcon = false;
			this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCancel.Checked = false;
			this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCancel.Description = "";
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.DisabledIcon = null;
			this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCancel.Icon = null;
			this.m_buttonCancel.IconMouseDown = null;
			this.m_buttonCancel.IconMouseOver = null;
			this.m_buttonCancel.Id = null;
			this.m_buttonCancel.IgnoreSkin = false;
			this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonCancel.Location = new System.Drawing.Point(2145, 0);
			this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.OneLine = false;
			this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCancel.ShowDialogIndicator = false;
			this.m_buttonCancel.ShowMenuIndicator = false;
			this.m_buttonCancel.ShowSettingsIndicator = false;
			this.m_buttonCancel.Size = new System.Drawing.Size(144, 110);
			this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
			this.m_buttonCancel.TabIndex = 6;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonCancel.TextAntiAlias = false;
			this.m_buttonCancel.TextOffset = 0;
			this.m_buttonCancel.UseOverline = false;
			this.m_buttonCancel.UseRightLine = false;
			this.m_buttonCancel.UseVisualStyleBackColor = false;
			// 
			// m_buttonOk
			// 
			this.m_buttonOk.ActiveTextColor = false;
			this.m_buttonOk.AdvancedMode = false;
			this.m_buttonOk.AutoCheck = false;
			this.m_buttonOk.AutoScaleIcon = false;
			this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonOk.Checked = false;
			this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonOk.Description = "";
			this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOk.DisabledIcon = null;
			this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonOk.Icon = null;
			this.m_buttonOk.IconMouseDown = null;
			this.m_buttonOk.IconMouseOver = null;
			this.m_buttonOk.Id = null;
			this.m_buttonOk.IgnoreSkin = false;
			this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonOk.Location = new System.Drawing.Point(2289, 0);
			this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonOk.Name = "m_buttonOk";
			this.m_buttonOk.OneLine = false;
			this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonOk.ShowDialogIndicator = false;
			this.m_buttonOk.ShowMenuIndicator = false;
			this.m_buttonOk.ShowSettingsIndicator = false;
			this.m_buttonOk.Size = new System.Drawing.Size(144, 110);
			this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
			this.m_buttonOk.TabIndex = 5;
			this.m_buttonOk.Text = "OK";
			this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonOk.TextAntiAlias = false;
			this.m_buttonOk.TextOffset = 0;
			this.m_buttonOk.UseOverline = false;
			this.m_buttonOk.UseRightLine = false;
			this.m_buttonOk.UseVisualStyleBackColor = false;
			this.m_buttonOk.Click += new System.EventHandler(this.m_buttonSure_Click);
			// 
			// m_panelLeft
			// 
			this.m_panelLeft.Controls.Add(this.m_tabControlObjectBuilder);
			this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelLeft.Location = new System.Drawing.Point(0, 0);
			this.m_panelLeft.Margin = new System.Windows.Forms.Padding(4);
			this.m_panelLeft.Name = "m_panelLeft";
			this.m_panelLeft.Size = new System.Drawing.Size(912, 952);
			this.m_panelLeft.TabIndex = 149;
			// 
			// m_tabControlObjectBuilder
			// 
			this.m_tabControlObjectBuilder.ActiveBackgroundColor = System.Drawing.SystemColors.Control;
			this.m_tabControlObjectBuilder.BackColorGradient = System.Drawing.Color.Silver;
			this.m_tabControlObjectBuilder.BackColorGradientSelected = System.Drawing.Color.LightGray;
			this.m_tabControlObjectBuilder.BoldFont = true;
			this.m_tabControlObjectBuilder.ControlColor = System.Drawing.SystemColors.Control;
			this.m_tabControlObjectBuilder.Controls.Add(this.m_tabPageBaugruppesTree);
			this.m_tabControlObjectBuilder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControlObjectBuilder.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.m_tabControlObjectBuilder.DrawTabItemButton = true;
			this.m_tabControlObjectBuilder.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_tabControlObjectBuilder.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.m_tabControlObjectBuilder.HotTrack = true;
			this.m_tabControlObjectBuilder.ItemSize = new System.Drawing.Size(160, 36);
			this.m_tabControlObjectBuilder.LeftActiveLine = false;
			this.m_tabControlObjectBuilder.LeftBorder = false;
			this.m_tabControlObjectBuilder.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
			this.m_tabControlObjectBuilder.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
			this.m_tabControlObjectBuilder.Location = new System.Drawing.Point(0, 0);
			this.m_tabControlObjectBuilder.Margin = new System.Windows.Forms.Padding(0);
			this.m_tabControlObjectBuilder.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.m_tabControlObjectBuilder.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
			this.m_tabControlObjectBuilder.Multiline = true;
			this.m_tabControlObjectBuilder.Name = "m_tabControlObjectBuilder";
			this.m_tabControlObjectBuilder.Padding = new System.Drawing.Point(6, 8);
			this.m_tabControlObjectBuilder.SelectedIndex = 0;
			this.m_tabControlObjectBuilder.Size = new System.Drawing.Size(912, 952);
			this.m_tabControlObjectBuilder.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.m_tabControlObjectBuilder.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Default;
			this.m_tabControlObjectBuilder.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_tabControlObjectBuilder.TabIndex = 149;
			this.m_tabControlObjectBuilder.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			// 
			// m_tabPageBaugruppesTree
			// 
			this.m_tabPageBaugruppesTree.Location = new System.Drawing.Point(4, 40);
			this.m_tabPageBaugruppesTree.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPageBaugruppesTree.Name = "m_tabPageBaugruppesTree";
			this.m_tabPageBaugruppesTree.Size = new System.Drawing.Size(904, 908);
			this.m_tabPageBaugruppesTree.TabIndex = 1;
			this.m_tabPageBaugruppesTree.Text = "Object Hierarchy";
			this.m_tabPageBaugruppesTree.UseVisualStyleBackColor = true;
			// 
			// m_panelObject3DViewer
			// 
			this.m_panelObject3DViewer.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.m_panelObject3DViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelObject3DViewer.Location = new System.Drawing.Point(916, 0);
			this.m_panelObject3DViewer.Margin = new System.Windows.Forms.Padding(4);
			this.m_panelObject3DViewer.Name = "m_panelObject3DViewer";
			this.m_panelObject3DViewer.Size = new System.Drawing.Size(665, 952);
			this.m_panelObject3DViewer.TabIndex = 151;
			// 
			// m_splitterLeft
			// 
			this.m_splitterLeft.Location = new System.Drawing.Point(912, 0);
			this.m_splitterLeft.Margin = new System.Windows.Forms.Padding(4);
			this.m_splitterLeft.Name = "m_splitterLeft";
			this.m_splitterLeft.Size = new System.Drawing.Size(4, 952);
			this.m_splitterLeft.TabIndex = 150;
			this.m_splitterLeft.TabStop = false;
			// 
			// m_panelRight
			// 
			this.m_panelRight.Controls.Add(this.m_tabControlPropertiesRight);
			this.m_panelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_panelRight.Location = new System.Drawing.Point(1585, 0);
			this.m_panelRight.Margin = new System.Windows.Forms.Padding(4);
			this.m_panelRight.Name = "m_panelRight";
			this.m_panelRight.Size = new System.Drawing.Size(848, 952);
			this.m_panelRight.TabIndex = 152;
			// 
			// m_tabControlPropertiesRight
			// 
			this.m_tabControlPropertiesRight.ActiveBackgroundColor = System.Drawing.SystemColors.Control;
			this.m_tabControlPropertiesRight.BackColorGradient = System.Drawing.Color.Silver;
			this.m_tabControlPropertiesRight.BackColorGradientSelected = System.Drawing.Color.LightGray;
			this.m_tabControlPropertiesRight.BoldFont = true;
			this.m_tabControlPropertiesRight.ControlColor = System.Drawing.SystemColors.Control;
			this.m_tabControlPropertiesRight.Controls.Add(this.m_tabPageTreeNodeProperties);
			this.m_tabControlPropertiesRight.Controls.Add(this.m_tabPageVariation);
			this.m_tabControlPropertiesRight.Controls.Add(this.m_tabPageDebug);
			this.m_tabControlPropertiesRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControlPropertiesRight.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.m_tabControlPropertiesRight.DrawTabItemButton = true;
			this.m_tabControlPropertiesRight.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_tabControlPropertiesRight.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.m_tabControlPropertiesRight.HotTrack = true;
			this.m_tabControlPropertiesRight.ItemSize = new System.Drawing.Size(160, 36);
			this.m_tabControlPropertiesRight.LeftActiveLine = false;
			this.m_tabControlPropertiesRight.LeftBorder = false;
			this.m_tabControlPropertiesRight.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
			this.m_tabControlPropertiesRight.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
			this.m_tabControlPropertiesRight.Location = new System.Drawing.Point(0, 0);
			this.m_tabControlPropertiesRight.Margin = new System.Windows.Forms.Padding(0);
			this.m_tabControlPropertiesRight.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.m_tabControlPropertiesRight.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
			this.m_tabControlPropertiesRight.Multiline = true;
			this.m_tabControlPropertiesRight.Name = "m_tabControlPropertiesRight";
			this.m_tabControlPropertiesRight.Padding = new System.Drawing.Point(6, 8);
			this.m_tabControlPropertiesRight.SelectedIndex = 0;
			this.m_tabControlPropertiesRight.Size = new System.Drawing.Size(848, 952);
			this.m_tabControlPropertiesRight.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.m_tabControlPropertiesRight.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Default;
			this.m_tabControlPropertiesRight.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_tabControlPropertiesRight.TabIndex = 151;
			this.m_tabControlPropertiesRight.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			// 
			// m_tabPageTreeNodeProperties
			// 
			this.m_tabPageTreeNodeProperties.Controls.Add(this.m_tabControlTreeNodeProperties);
			this.m_tabPageTreeNodeProperties.Controls.Add(this.m_splitterTopSelectedGeometryPart);
			this.m_tabPageTreeNodeProperties.Controls.Add(this.m_panelSelectedGeometryPart);
			this.m_tabPageTreeNodeProperties.Location = new System.Drawing.Point(4, 40);
			this.m_tabPageTreeNodeProperties.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPageTreeNodeProperties.Name = "m_tabPageTreeNodeProperties";
			this.m_tabPageTreeNodeProperties.Size = new System.Drawing.Size(840, 908);
			this.m_tabPageTreeNodeProperties.TabIndex = 0;
			this.m_tabPageTreeNodeProperties.Text = "Properties";
			this.m_tabPageTreeNodeProperties.UseVisualStyleBackColor = true;
			// 
			// m_tabControlTreeNodeProperties
			// 
			this.m_tabControlTreeNodeProperties.ActiveBackgroundColor = System.Drawing.SystemColors.Control;
			this.m_tabControlTreeNodeProperties.BackColorGradient = System.Drawing.Color.Silver;
			this.m_tabControlTreeNodeProperties.BackColorGradientSelected = System.Drawing.Color.LightGray;
			this.m_tabControlTreeNodeProperties.BoldFont = true;
			this.m_tabControlTreeNodeProperties.ControlColor = System.Drawing.SystemColors.Control;
			this.m_tabControlTreeNodeProperties.Controls.Add(this.m_tabDrametroObjectProperties);
			this.m_tabControlTreeNodeProperties.Controls.Add(this.m_tabPageGeoObject);
			this.m_tabControlTreeNodeProperties.Controls.Add(this.m_tabPageBaugruppeProperties);
			this.m_tabControlTreeNodeProperties.Controls.Add(this.m_tabPageGeometryProperties);
			this.m_tabControlTreeNodeProperties.Controls.Add(this.m_tabPageAnimationProperties);
			this.m_tabControlTreeNodeProperties.Controls.Add(this.m_tabPagePunktgruppe);
			this.m_tabControlTreeNodeProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControlTreeNodeProperties.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.m_tabControlTreeNodeProperties.DrawTabItemButton = true;
			this.m_tabControlTreeNodeProperties.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_tabControlTreeNodeProperties.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.m_tabControlTreeNodeProperties.HotTrack = true;
			this.m_tabControlTreeNodeProperties.ItemSize = new System.Drawing.Size(160, 36);
			this.m_tabControlTreeNodeProperties.LeftActiveLine = false;
			this.m_tabControlTreeNodeProperties.LeftBorder = false;
			this.m_tabControlTreeNodeProperties.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
			this.m_tabControlTreeNodeProperties.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
			this.m_tabControlTreeNodeProperties.Location = new System.Drawing.Point(0, 369);
			this.m_tabControlTreeNodeProperties.Margin = new System.Windows.Forms.Padding(0);
			this.m_tabControlTreeNodeProperties.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.m_tabControlTreeNodeProperties.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
			this.m_tabControlTreeNodeProperties.Multiline = true;
			this.m_tabControlTreeNodeProperties.Name = "m_tabControlTreeNodeProperties";
			this.m_tabControlTreeNodeProperties.Padding = new System.Drawing.Point(6, 8);
			this.m_tabControlTreeNodeProperties.SelectedIndex = 0;
			this.m_tabControlTreeNodeProperties.Size = new System.Drawing.Size(840, 539);
			this.m_tabControlTreeNodeProperties.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.m_tabControlTreeNodeProperties.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Default;
			this.m_tabControlTreeNodeProperties.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_tabControlTreeNodeProperties.TabIndex = 150;
			this.m_tabControlTreeNodeProperties.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			// 
			// m_tabDrametroObjectProperties
			// 
			this.m_tabDrametroObjectProperties.Controls.Add(this.m_drametroDrametroObjectPropertiesControl);
			this.m_tabDrametroObjectProperties.Location = new System.Drawing.Point(4, 76);
			this.m_tabDrametroObjectProperties.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabDrametroObjectProperties.Name = "m_tabDrametroObjectProperties";
			this.m_tabDrametroObjectProperties.Padding = new System.Windows.Forms.Padding(4);
			this.m_tabDrametroObjectProperties.Size = new System.Drawing.Size(832, 459);
			this.m_tabDrametroObjectProperties.TabIndex = 4;
			this.m_tabDrametroObjectProperties.Text = "AgreObject";
			this.m_tabDrametroObjectProperties.UseVisualStyleBackColor = true;
			// 
			// m_tabPageGeoObject
			// 
			this.m_tabPageGeoObject.Controls.Add(this.m_drametroGeoObjectPropertiesControl);
			this.m_tabPageGeoObject.Location = new System.Drawing.Point(4, 76);
			this.m_tabPageGeoObject.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPageGeoObject.Name = "m_tabPageGeoObject";
			this.m_tabPageGeoObject.Size = new System.Drawing.Size(832, 459);
			this.m_tabPageGeoObject.TabIndex = 5;
			this.m_tabPageGeoObject.Text = "GeoObject";
			this.m_tabPageGeoObject.UseVisualStyleBackColor = true;
			// 
			// m_tabPageBaugruppeProperties
			// 
			this.m_tabPageBaugruppeProperties.Controls.Add(this.m_drametroHatBaurgupperPropertiesControl);
			this.m_tabPageBaugruppeProperties.Location = new System.Drawing.Point(4, 76);
			this.m_tabPageBaugruppeProperties.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPageBaugruppeProperties.Name = "m_tabPageBaugruppeProperties";
			this.m_tabPageBaugruppeProperties.Size = new System.Drawing.Size(832, 459);
			this.m_tabPageBaugruppeProperties.TabIndex = 0;
			this.m_tabPageBaugruppeProperties.Text = "Baugruppe";
			this.m_tabPageBaugruppeProperties.UseVisualStyleBackColor = true;
			// 
			// m_tabPageGeometryProperties
			// 
			this.m_tabPageGeometryProperties.Controls.Add(this.m_tabControlGeometry);
			this.m_tabPageGeometryProperties.Location = new System.Drawing.Point(4, 76);
			this.m_tabPageGeometryProperties.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPageGeometryProperties.Name = "m_tabPageGeometryProperties";
			this.m_tabPageGeometryProperties.Size = new System.Drawing.Size(832, 459);
			this.m_tabPageGeometryProperties.TabIndex = 2;
			this.m_tabPageGeometryProperties.Text = "Geometry";
			this.m_tabPageGeometryProperties.UseVisualStyleBackColor = true;
			// 
			// m_tabControlGeometry
			// 
			this.m_tabControlGeometry.ActiveBackgroundColor = System.Drawing.SystemColors.Control;
			this.m_tabControlGeometry.BackColorGradient = System.Drawing.Color.Silver;
			this.m_tabControlGeometry.BackColorGradientSelected = System.Drawing.Color.LightGray;
			this.m_tabControlGeometry.BoldFont = true;
			this.m_tabControlGeometry.ControlColor = System.Drawing.SystemColors.Control;
			this.m_tabControlGeometry.Controls.Add(this.m_tabPageGeometry);
			this.m_tabControlGeometry.Controls.Add(this.m_tabPageMaterial);
			this.m_tabControlGeometry.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControlGeometry.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.m_tabControlGeometry.DrawTabItemButton = true;
			this.m_tabControlGeometry.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_tabControlGeometry.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.m_tabControlGeometry.HotTrack = true;
			this.m_tabControlGeometry.ItemSize = new System.Drawing.Size(160, 36);
			this.m_tabControlGeometry.LeftActiveLine = false;
			this.m_tabControlGeometry.LeftBorder = false;
			this.m_tabControlGeometry.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
			this.m_tabControlGeometry.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
			this.m_tabControlGeometry.Location = new System.Drawing.Point(0, 0);
			this.m_tabControlGeometry.Margin = new System.Windows.Forms.Padding(0);
			this.m_tabControlGeometry.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.m_tabControlGeometry.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
			this.m_tabControlGeometry.Multiline = true;
			this.m_tabControlGeometry.Name = "m_tabControlGeometry";
			this.m_tabControlGeometry.Padding = new System.Drawing.Point(6, 8);
			this.m_tabControlGeometry.SelectedIndex = 0;
			this.m_tabControlGeometry.Size = new System.Drawing.Size(832, 459);
			this.m_tabControlGeometry.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.m_tabControlGeometry.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Default;
			this.m_tabControlGeometry.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_tabControlGeometry.TabIndex = 150;
			this.m_tabControlGeometry.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			// 
			// m_tabPageGeometry
			// 
			this.m_tabPageGeometry.Controls.Add(this.m_drametroHatGeometriePropertiesControl);
			this.m_tabPageGeometry.Location = new System.Drawing.Point(4, 40);
			this.m_tabPageGeometry.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPageGeometry.Name = "m_tabPageGeometry";
			this.m_tabPageGeometry.Size = new System.Drawing.Size(824, 415);
			this.m_tabPageGeometry.TabIndex = 1;
			this.m_tabPageGeometry.Text = "Geometry";
			this.m_tabPageGeometry.UseVisualStyleBackColor = true;
			// 
			// m_tabPageMaterial
			// 
			this.m_tabPageMaterial.Controls.Add(this.m_drametroMaterialPropertiesControl);
			this.m_tabPageMaterial.Controls.Add(this.m_panelMaterialTop);
			this.m_tabPageMaterial.Location = new System.Drawing.Point(4, 40);
			this.m_tabPageMaterial.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPageMaterial.Name = "m_tabPageMaterial";
			this.m_tabPageMaterial.Size = new System.Drawing.Size(824, 415);
			this.m_tabPageMaterial.TabIndex = 2;
			this.m_tabPageMaterial.Text = "Material";
			this.m_tabPageMaterial.UseVisualStyleBackColor = true;
			// 
			// m_panelMaterialTop
			// 
			this.m_panelMaterialTop.Controls.Add(this.m_buttonChangeMaterial);
			this.m_panelMaterialTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelMaterialTop.Location = new System.Drawing.Point(0, 0);
			this.m_panelMaterialTop.Name = "m_panelMaterialTop";
			this.m_panelMaterialTop.Size = new System.Drawing.Size(824, 78);
			this.m_panelMaterialTop.TabIndex = 1;
			// 
			// m_buttonChangeMaterial
			// 
			this.m_buttonChangeMaterial.ActiveTextColor = false;
			this.m_buttonChangeMaterial.AdvancedMode = false;
			this.m_buttonChangeMaterial.AutoCheck = false;
			this.m_buttonChangeMaterial.AutoScaleIcon = false;
			this.m_buttonChangeMaterial.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonChangeMaterial.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonChangeMaterial.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonChangeMaterial.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonChangeMaterial.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonChangeMaterial.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonChangeMaterial.Checked = false;
			this.m_buttonChangeMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonChangeMaterial.Description = "";
			this.m_buttonChangeMaterial.DisabledIcon = null;
			this.m_buttonChangeMaterial.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonChangeMaterial.Icon = null;
			this.m_buttonChangeMaterial.IconMouseDown = null;
			this.m_buttonChangeMaterial.IconMouseOver = null;
			this.m_buttonChangeMaterial.Id = null;
			this.m_buttonChangeMaterial.IgnoreSkin = false;
			this.m_buttonChangeMaterial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonChangeMaterial.Location = new System.Drawing.Point(271, 8);
			this.m_buttonChangeMaterial.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonChangeMaterial.Name = "m_buttonChangeMaterial";
			this.m_buttonChangeMaterial.OneLine = false;
			this.m_buttonChangeMaterial.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonChangeMaterial.ShowDialogIndicator = false;
			this.m_buttonChangeMaterial.ShowMenuIndicator = false;
			this.m_buttonChangeMaterial.ShowSettingsIndicator = false;
			this.m_buttonChangeMaterial.Size = new System.Drawing.Size(326, 64);
			this.m_buttonChangeMaterial.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
			this.m_buttonChangeMaterial.TabIndex = 19;
			this.m_buttonChangeMaterial.Text = "Change Material";
			this.m_buttonChangeMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonChangeMaterial.TextAntiAlias = false;
			this.m_buttonChangeMaterial.TextOffset = 0;
			this.m_buttonChangeMaterial.UseOverline = false;
			this.m_buttonChangeMaterial.UseRightLine = false;
			this.m_buttonChangeMaterial.UseVisualStyleBackColor = false;
			this.m_buttonChangeMaterial.Click += new System.EventHandler(this.m_buttonChangeMaterial_Click);
			// 
			// m_tabPageAnimationProperties
			// 
			this.m_tabPageAnimationProperties.Controls.Add(this.m_drametroAnimationVariationPropertiesControl);
			this.m_tabPageAnimationProperties.Location = new System.Drawing.Point(4, 76);
			this.m_tabPageAnimationProperties.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPageAnimationProperties.Name = "m_tabPageAnimationProperties";
			this.m_tabPageAnimationProperties.Size = new System.Drawing.Size(832, 459);
			this.m_tabPageAnimationProperties.TabIndex = 3;
			this.m_tabPageAnimationProperties.Text = "Animation";
			this.m_tabPageAnimationProperties.UseVisualStyleBackColor = true;
			// 
			// m_tabPagePunktgruppe
			// 
			this.m_tabPagePunktgruppe.Controls.Add(this.m_drametroPunktgruppePropertiesControl);
			this.m_tabPagePunktgruppe.Location = new System.Drawing.Point(4, 76);
			this.m_tabPagePunktgruppe.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPagePunktgruppe.Name = "m_tabPagePunktgruppe";
			this.m_tabPagePunktgruppe.Size = new System.Drawing.Size(832, 459);
			this.m_tabPagePunktgruppe.TabIndex = 6;
			this.m_tabPagePunktgruppe.Text = "Punktgruppe";
			this.m_tabPagePunktgruppe.UseVisualStyleBackColor = true;
			// 
			// m_splitterTopSelectedGeometryPart
			// 
			this.m_splitterTopSelectedGeometryPart.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_splitterTopSelectedGeometryPart.Location = new System.Drawing.Point(0, 365);
			this.m_splitterTopSelectedGeometryPart.Margin = new System.Windows.Forms.Padding(4);
			this.m_splitterTopSelectedGeometryPart.Name = "m_splitterTopSelectedGeometryPart";
			this.m_splitterTopSelectedGeometryPart.Size = new System.Drawing.Size(840, 4);
			this.m_splitterTopSelectedGeometryPart.TabIndex = 152;
			this.m_splitterTopSelectedGeometryPart.TabStop = false;
			// 
			// m_panelSelectedGeometryPart
			// 
			this.m_panelSelectedGeometryPart.Controls.Add(this.m_labelCountPoligons);
			this.m_panelSelectedGeometryPart.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelSelectedGeometryPart.Location = new System.Drawing.Point(0, 0);
			this.m_panelSelectedGeometryPart.Margin = new System.Windows.Forms.Padding(4);
			this.m_panelSelectedGeometryPart.Name = "m_panelSelectedGeometryPart";
			this.m_panelSelectedGeometryPart.Size = new System.Drawing.Size(840, 365);
			this.m_panelSelectedGeometryPart.TabIndex = 151;
			// 
			// m_labelCountPoligons
			// 
			this.m_labelCountPoligons.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.m_labelCountPoligons.AutoSize = true;
			this.m_labelCountPoligons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.m_labelCountPoligons.ForeColor = System.Drawing.Color.White;
			this.m_labelCountPoligons.Location = new System.Drawing.Point(6, 337);
			this.m_labelCountPoligons.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.m_labelCountPoligons.Name = "m_labelCountPoligons";
			this.m_labelCountPoligons.Size = new System.Drawing.Size(101, 25);
			this.m_labelCountPoligons.TabIndex = 1;
			this.m_labelCountPoligons.Text = "Polygons";
			// 
			// m_tabPageVariation
			// 
			this.m_tabPageVariation.Controls.Add(this.m_drametroVariationGroupsControl);
			this.m_tabPageVariation.Location = new System.Drawing.Point(4, 40);
			this.m_tabPageVariation.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPageVariation.Name = "m_tabPageVariation";
			this.m_tabPageVariation.Size = new System.Drawing.Size(840, 908);
			this.m_tabPageVariation.TabIndex = 1;
			this.m_tabPageVariation.Text = "Variations";
			this.m_tabPageVariation.UseVisualStyleBackColor = true;
			// 
			// m_tabPageDebug
			// 
			this.m_tabPageDebug.Controls.Add(this.m_propertyGridDebug);
			this.m_tabPageDebug.Location = new System.Drawing.Point(4, 40);
			this.m_tabPageDebug.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPageDebug.Name = "m_tabPageDebug";
			this.m_tabPageDebug.Size = new System.Drawing.Size(840, 908);
			this.m_tabPageDebug.TabIndex = 2;
			this.m_tabPageDebug.Text = "tabPage1";
			this.m_tabPageDebug.UseVisualStyleBackColor = true;
			// 
			// m_splitterRight
			// 
			this.m_splitterRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_splitterRight.Location = new System.Drawing.Point(1581, 0);
			this.m_splitterRight.Margin = new System.Windows.Forms.Padding(4);
			this.m_splitterRight.Name = "m_splitterRight";
			this.m_splitterRight.Size = new System.Drawing.Size(4, 952);
			this.m_splitterRight.TabIndex = 153;
			this.m_splitterRight.TabStop = false;
			// 
			// m_drametroDrametroObjectPropertiesControl
			// 
			this.m_drametroDrametroObjectPropertiesControl.AutoScroll = true;
			this.m_drametroDrametroObjectPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_drametroDrametroObjectPropertiesControl.Location = new System.Drawing.Point(4, 4);
			this.m_drametroDrametroObjectPropertiesControl.Margin = new System.Windows.Forms.Padding(2);
			this.m_drametroDrametroObjectPropertiesControl.Name = "m_drametroObjectPropertiesControl";
			this.m_drametroDrametroObjectPropertiesControl.Size = new System.Drawing.Size(824, 451);
			this.m_drametroDrametroObjectPropertiesControl.TabIndex = 0;
			// 
			// m_drametroGeoObjectPropertiesControl
			// 
			this.m_drametroGeoObjectPropertiesControl.AutoScroll = true;
			this.m_drametroGeoObjectPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_drametroGeoObjectPropertiesControl.Location = new System.Drawing.Point(0, 0);
			this.m_drametroGeoObjectPropertiesControl.Margin = new System.Windows.Forms.Padding(2);
			this.m_drametroGeoObjectPropertiesControl.Name = "m_drametroGeoObjectPropertiesControl";
			this.m_drametroGeoObjectPropertiesControl.Size = new System.Drawing.Size(832, 495);
			this.m_drametroGeoObjectPropertiesControl.TabIndex = 0;
			// 
			// m_drametroHatBaurgupperPropertiesControl
			// 
			this.m_drametroHatBaurgupperPropertiesControl.AutoScroll = true;
			this.m_drametroHatBaurgupperPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_drametroHatBaurgupperPropertiesControl.Location = new System.Drawing.Point(0, 0);
			this.m_drametroHatBaurgupperPropertiesControl.Margin = new System.Windows.Forms.Padding(2);
			this.m_drametroHatBaurgupperPropertiesControl.Name = "m_drametroHatBaurgupperPropertiesControl";
			this.m_drametroHatBaurgupperPropertiesControl.Size = new System.Drawing.Size(832, 495);
			this.m_drametroHatBaurgupperPropertiesControl.TabIndex = 0;
			// 
			// m_drametroHatGeometriePropertiesControl
			// 
			this.m_drametroHatGeometriePropertiesControl.AutoScroll = true;
			this.m_drametroHatGeometriePropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_drametroHatGeometriePropertiesControl.Location = new System.Drawing.Point(0, 0);
			this.m_drametroHatGeometriePropertiesControl.Margin = new System.Windows.Forms.Padding(2);
			this.m_drametroHatGeometriePropertiesControl.Name = "m_drametroHatGeometriePropertiesControl";
			this.m_drametroHatGeometriePropertiesControl.Size = new System.Drawing.Size(824, 415);
			this.m_drametroHatGeometriePropertiesControl.TabIndex = 0;
			// 
			// m_drametroMaterialPropertiesControl
			// 
			this.m_drametroMaterialPropertiesControl.AutoUpdatedMaterialProperties = false;
			this.m_drametroMaterialPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_drametroMaterialPropertiesControl.Location = new System.Drawing.Point(0, 78);
			this.m_drametroMaterialPropertiesControl.Margin = new System.Windows.Forms.Padding(2);
			this.m_drametroMaterialPropertiesControl.Name = "m_drametroMaterialPropertiesControl";
			this.m_drametroMaterialPropertiesControl.Size = new System.Drawing.Size(824, 337);
			this.m_drametroMaterialPropertiesControl.TabIndex = 0;
			// 
			// m_drametroAnimationVariationPropertiesControl
			// 
			this.m_drametroAnimationVariationPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_drametroAnimationVariationPropertiesControl.Location = new System.Drawing.Point(0, 0);
			this.m_drametroAnimationVariationPropertiesControl.Margin = new System.Windows.Forms.Padding(2);
			this.m_drametroAnimationVariationPropertiesControl.Name = "m_drametroAnimationVariationPropertiesControl";
			this.m_drametroAnimationVariationPropertiesControl.Size = new System.Drawing.Size(832, 495);
			this.m_drametroAnimationVariationPropertiesControl.TabIndex = 0;
			// 
			// m_drametroPunktgruppePropertiesControl
			// 
			this.m_drametroPunktgruppePropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_drametroPunktgruppePropertiesControl.Location = new System.Drawing.Point(0, 0);
			this.m_drametroPunktgruppePropertiesControl.Margin = new System.Windows.Forms.Padding(2);
			this.m_drametroPunktgruppePropertiesControl.Name = "m_drametroPunktgruppePropertiesControl";
			this.m_drametroPunktgruppePropertiesControl.Size = new System.Drawing.Size(832, 459);
			this.m_drametroPunktgruppePropertiesControl.TabIndex = 0;
			// 
			// m_drametroVariationGroupsControl
			// 
			this.m_drametroVariationGroupsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_drametroVariationGroupsControl.Location = new System.Drawing.Point(0, 0);
			this.m_drametroVariationGroupsControl.Margin = new System.Windows.Forms.Padding(2);
			this.m_drametroVariationGroupsControl.Name = "m_drametroVariationGroupsControl";
			this.m_drametroVariationGroupsControl.Size = new System.Drawing.Size(840, 908);
			this.m_drametroVariationGroupsControl.TabIndex = 0;
			// 
			// m_propertyGridDebug
			// 
			this.m_propertyGridDebug.Location = new System.Drawing.Point(18, 21);
			this.m_propertyGridDebug.Margin = new System.Windows.Forms.Padding(12);
			this.m_propertyGridDebug.Name = "m_objectPropertyGrid";
			this.m_propertyGridDebug.Size = new System.Drawing.Size(640, 1081);
			this.m_propertyGridDebug.TabIndex = 8;
			// 
			// DrametroObjectPropertiesEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(2433, 1062);
			this.Controls.Add(this.m_panelObject3DViewer);
			this.Controls.Add(this.m_splitterRight);
			this.Controls.Add(this.m_panelRight);
			this.Controls.Add(this.m_splitterLeft);
			this.Controls.Add(this.m_panelLeft);
			this.Controls.Add(this.m_panelBottom);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "DrametroObjectPropertiesEditForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Drametro Object Properies";
			this.m_panelBottom.ResumeLayout(false);
			this.m_panelBottom.PerformLayout();
			this.m_panelLeft.ResumeLayout(false);
			this.m_tabControlObjectBuilder.ResumeLayout(false);
			this.m_panelRight.ResumeLayout(false);
			this.m_tabControlPropertiesRight.ResumeLayout(false);
			this.m_tabPageTreeNodeProperties.ResumeLayout(false);
			this.m_tabControlTreeNodeProperties.ResumeLayout(false);
			this.m_tabDrametroObjectProperties.ResumeLayout(false);
			this.m_tabPageGeoObject.ResumeLayout(false);
			this.m_tabPageBaugruppeProperties.ResumeLayout(false);
			this.m_tabPageGeometryProperties.ResumeLayout(false);
			this.m_tabControlGeometry.ResumeLayout(false);
			this.m_tabPageGeometry.ResumeLayout(false);
			this.m_tabPageMaterial.ResumeLayout(false);
			this.m_panelMaterialTop.ResumeLayout(false);
			this.m_tabPageAnimationProperties.ResumeLayout(false);
			this.m_tabPagePunktgruppe.ResumeLayout(false);
			this.m_panelSelectedGeometryPart.ResumeLayout(false);
			this.m_panelSelectedGeometryPart.PerformLayout();
			this.m_tabPageVariation.ResumeLayout(false);
			this.m_tabPageDebug.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/*Eigene Variablen*/

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel m_panelBottom;
		private AdvancedButton m_buttonAnimationOpenClose;
		private AdvancedButton m_buttonCancel;
		private AdvancedButton m_buttonOk;
		private System.Windows.Forms.Panel m_panelLeft;
		private AdvancedTabControl m_tabControlObjectBuilder;
		private System.Windows.Forms.TabPage m_tabPageBaugruppesTree;
		private System.Windows.Forms.Panel m_panelObject3DViewer;
		private System.Windows.Forms.Splitter m_splitterLeft;
		private System.Windows.Forms.Panel m_panelRight;
		private System.Windows.Forms.Splitter m_splitterRight;
		/// <summary>
		/// Created and docked in the constructor, not by the designer; it also owns the change
		/// tracker the whole form shares.
		/// </summary>
		internal BaugruppeTreeControl objectTreeViewer;



		private System.Windows.Forms.Panel m_panelSelectedGeometryPart;
		private AdvancedTabControl m_tabControlPropertiesRight;
		private System.Windows.Forms.TabPage m_tabPageTreeNodeProperties;
		private AdvancedTabControl m_tabControlTreeNodeProperties;

		private System.Windows.Forms.TabPage m_tabPageBaugruppeProperties;

		private System.Windows.Forms.TabPage m_tabPageGeometryProperties;
		private AdvancedTabControl m_tabControlGeometry;
		private System.Windows.Forms.TabPage m_tabPageGeometry;
		private System.Windows.Forms.TabPage m_tabPageMaterial;
		private System.Windows.Forms.Panel m_panelMaterialTop;
		private AdvancedButton m_buttonChangeMaterial;
		private System.Windows.Forms.TabPage m_tabPageAnimationProperties;
		private System.Windows.Forms.TabPage m_tabPageVariation;

		/// <summary>
		/// Created in InitGeoObjectVar; null until EnsureInitialized has run.
		/// </summary>
		private Object3DViewerControl m_object3DViewerSelectedPart;

		private Object3DViewerControl m_object3DViewer;
		private System.Windows.Forms.TabPage m_tabPagePunktgruppe;
		private System.Windows.Forms.Splitter m_splitterTopSelectedGeometryPart;

		private System.Windows.Forms.CheckBox m_checkBoxHightliteSelectedGeometry;

		private ObjectPropertyGrid m_propertyGridDebug;
		private System.Windows.Forms.TabPage m_tabPageDebug;

		private DrametroObjectPropertiesControl m_drametroDrametroObjectPropertiesControl;

		private DrametroHatBaugruppePropertiesControl m_drametroHatBaurgupperPropertiesControl;
		private HatGeometryPropertiesControl m_drametroHatGeometriePropertiesControl;
		private GeoVariationPropertiesControl m_drametroAnimationVariationPropertiesControl;
		private DrametroVariationGroupsListControl m_drametroVariationGroupsControl;
		private System.Windows.Forms.CheckBox m_checkBoxWireframeSelectedGeometry;

		private AdvancedLabel m_labelCountPoligons;
		private System.Windows.Forms.TabPage m_tabDrametroObjectProperties;
		private GeoObjectPropertiesControl m_drametroGeoObjectPropertiesControl;
		private System.Windows.Forms.TabPage m_tabPageGeoObject;
		private DrametroMaterialPropertiesControl m_drametroMaterialPropertiesControl;
		private PunktgruppePropertiesControl m_drametroPunktgruppePropertiesControl;
		/// <summary>
		/// Guards EnsureInitialized so the viewers are created only once per form.
		/// </summary>
		private bool _bInited;
		/// <summary>
		/// Last part passed to UpdateSelectedObjectPreview, kept so the checkboxes can redraw it.
		/// </summary>
		private Object3D m_selectedChild;
	}
}
