namespace SanitaryBrowser
{
	using Priteza.Datamodel.Drametro.Geo;
	using System;
	using System.IO;
#if OTHER_VERSION // namespaces nowhere in the commit
	using Priteza.Datamodel.Architect.PlanningArea;
#endif
	using Priteza.Framework;
	using Priteza.Framework.Skin;
	using Priteza.Datamodel.Drametro;
#if OTHER_VERSION
	using Priteza.Datamodel.Architect.ComponentModifier;
#endif
	using System.ComponentModel;
	using Priteza.Datamodel;
	using Priteza.Framework.Skin.Controls;
	using Priteza.Datamodel.Architect.SanitaryObjects;
	using Priteza.Geom3D;
	using Priteza.Datamodel.ExternalManagment;
	using System.Drawing;
	using Priteza.Geom3D.Objects3d;
	using System.Windows.Forms;
	using Priteza.Datamodel.Materials;
	using Material = Priteza.Datamodel.Materials.Material;
	using VeltaZa.Exporter;
	using ObjectViewer;

	#nullable disable
	public partial class BaugruppeGeometryModifierForm : Form
	{
		private Object3DViewerControl m_object3DViewer;
		/// <summary>
		/// Tree control created in code rather than the designer; the constructor docks it into
		/// m_panelLeft and wires its selection events.
		/// </summary>
		private BaugruppeTreeControl m_baugruppeTree;
		private bool m_loaded;
		private Object3D m_selectedObject3D;
		private IContainer components;
		private Panel m_panelBottom;
		private AdvancedButton m_buttonCancel;
		private AdvancedButton m_buttonOk;
		private Panel m_panelLeft;
		private Splitter m_splitterLeft;
		private Panel m_panelMain;
		private Panel m_panelObject3DPreview;
		private Splitter m_splitterModifierProperties;
		private Panel m_panelModifierProperties;
		private CheckBox m_checkBoxWireframeSelectedGeometry;
		private CheckBox m_checkBoxHightliteSelectedGeometry;
		private AdvancedLabel m_labelWidth;
		private NumericUpDownEx m_numericSizeX;
		private NumericUpDownEx m_numericSizeY;
		private AdvancedLabel m_labelHeight;
		private NumericUpDownEx m_numericSizeZ;
		private AdvancedLabel m_labelThickness;
		private AdvancedButton m_buttonLock;

		private DrametroObject CurrDrametroObject { get; set; }

		private Baugruppe CurrBaugruppe { get; set; }

		/// <summary>
		/// While false, the three size ValueChanged handlers return at once, so writing measured
		/// sizes back into the boxes does not rescale the geometry again.
		/// </summary>
		public bool DoEventHandler { get; private set; }

		public BaugruppeGeometryModifierForm()
		{
			InitializeComponent();
			m_baugruppeTree = new BaugruppeTreeControl();
			m_panelLeft.Controls.Add((Control)m_baugruppeTree);
			m_baugruppeTree.Dock = DockStyle.Fill;
			m_baugruppeTree.BringToFront();
			m_baugruppeTree.Object3DSelected += new EventHandler<Object3D>(OnPreviewObjectChanged);
			m_baugruppeTree.ReferenceSelected += new EventHandler<(object, object)>(OnReferenceSelected);
			m_baugruppeTree.HideQuickSearchPanel();
		}

		private void UpdateSkin()
		{
			m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
			m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
			Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			EnsureLoaded();
		}

		/// <summary>
		/// Called from both OnLoad and ShowBaugruppe, so ShowBaugruppe may run before the form is
		/// shown; m_loaded keeps the viewer from being created twice.
		/// </summary>
		protected void EnsureLoaded()
		{
			if (!m_loaded)
			{
				UpdateSkin();
				CreateObject3DViewer();
				m_loaded = true;
			}
		}

		private void CreateObject3DViewer()
		{
			m_object3DViewer = new Object3DViewerControl(true);
			m_panelObject3DPreview.Controls.Add((Control)m_object3DViewer);
			((Control)m_object3DViewer).Dock = DockStyle.Fill;
			((IObject3DViewer)m_object3DViewer).SetSelectedNodeSize(250.0f);
			((IObject3DViewer)m_object3DViewer).SetNodeSelectionMode(IObject3DViewer.NodeSelectionModeType.SelectedAndHitPoints);
			((Control)m_object3DViewer).Name = "m_object3DViewer";
			((Control)m_object3DViewer).TabIndex = 15;
			((Control)m_object3DViewer).BringToFront();
			((Control)m_object3DViewer).BackColor = ColorSchema.ObjectsPreviewBackColor;
			((Control)m_object3DViewer).Visible = true;
		}

		private void ResetViewer()
		{
			((ViewAdapter)m_object3DViewer.GetViewAdapter()).BackgroundColor = Color.FromArgb(0, 80, 80, 80);
			((IObject3DViewer)m_object3DViewer).Reset(0.3926991f, -0.3926991f, 740f);
		}

		/// <summary>
		/// The viewer must exist before ResetViewer and RefreshPreview use it, hence EnsureLoaded
		/// first.
		/// </summary>
		public void ShowBaugruppe(DrametroObject drametroObject, Baugruppe baugruppe)
		{
			EnsureLoaded();
			CurrDrametroObject = drametroObject;
			CurrBaugruppe = baugruppe;
			ResetViewer();
			RefreshPreview(baugruppe);
			m_baugruppeTree.SetRootBaugruppe(baugruppe, drametroObject.DB);
		}

		/// <summary>
		/// The viewer gets a clone, so the scale applied afterwards only affects the copy measured
		/// here. The factor 1000 puts the bounding box in the unit of the size boxes; a 0.6 wide
		/// part shows 600.
		/// </summary>
		private void RefreshPreview(Baugruppe baugruppe)
		{
			Object3D object3D = baugruppe.BuildThisBaugruppe(new BuildData(CurrDrametroObject), baugruppe.Auspraegung_Key);
			((IObject3DViewer)m_object3DViewer).ShowObject(object3D.Clone());
			object3D.Transform = (ITransform3D)Matrix4D.BuildScale(1000.0, 1000.0, 1000.0);
			object3D.CompileTransform();
			try
			{
				// Each Value assignment raises ValueChanged; with the flag false none of them
				// rescales.
				DoEventHandler = false;
				Priteza.Geom3D.Objects3d.BoundingBox boundingBox = object3D.CalculateBoundingBox();
				m_numericSizeX.Value = (Decimal)boundingBox.SizeX;
				m_numericSizeZ.Value = (Decimal)boundingBox.SizeZ;
				m_numericSizeY.Value = (Decimal)boundingBox.SizeY;
			}
			finally
			{
				DoEventHandler = true;
			}
		}

		/// <summary>
		/// Null selection clears the preview. Otherwise the whole object is rebuilt and the part
		/// whose Tag matches the selected node gets a red wall material, optionally wireframe, or
		/// null when neither box is checked.
		/// </summary>
		protected void OnPreviewObjectChanged(object sender, Object3D object3D)
		{
			m_selectedObject3D = object3D;
			if (object3D == null)
			{
				((IObject3DViewer)m_object3DViewer).ShowObject((Object3D)null);
			}
			else
			{
				// If CurrDrametroObject is null, baugruppe3D stays null and is still passed on to
				// ApplyMaterial and SetObject3D.
				Object3D baugruppe3D = null;
				if (CurrDrametroObject != null)
					baugruppe3D = SanitaryGeometryBuilder.GetObject3DCopy((ISanitary)new DrametroObjectData(CurrDrametroObject, true));
				Material associativeMaterial = ExternalManagers.MaterialManager.GetAssociativeMaterial(MaterialAssociation.WallAssociativeMaterial);
				associativeMaterial.Diffuse = Color.Red;
				if (m_checkBoxWireframeSelectedGeometry.Checked)
					associativeMaterial.SetParameter("Wireframe", true);
				MaterialApplier materialApplier = new MaterialApplier();
				if (m_checkBoxHightliteSelectedGeometry.Checked || m_checkBoxWireframeSelectedGeometry.Checked)
					materialApplier.ApplyMaterialByTag(baugruppe3D, object3D.Tag as string, associativeMaterial);
				else
					materialApplier.ApplyMaterialByTag(baugruppe3D, object3D.Tag as string, (Material)null);
				((IObject3DViewer)m_object3DViewer).ShowObject(baugruppe3D);
			}
		}

		private void OnReferenceSelected(object a, (object, object) b)
		{
			m_baugruppeTree.Focus();
		}

		/// <summary>
		/// The current size is measured from a fresh build at the same 1000 scale as
		/// RefreshPreview, so the ratio compares like units. Old and new must be read before the
		/// rescale; after it, RefreshPreview rewrites all three boxes with flag off.
		/// </summary>
		private void OnSizeXChanged(object sender, EventArgs e)
		{
			if (!DoEventHandler)
				return;
			Object3D transformedObject3D = CurrBaugruppe.BuildThisBaugruppe(new BuildData(CurrDrametroObject), CurrBaugruppe.Auspraegung_Key);
			transformedObject3D.Transform = (ITransform3D)Matrix4D.BuildScale(1000.0, 1000.0, 1000.0);
			transformedObject3D.CompileTransform();
			Priteza.Geom3D.Objects3d.BoundingBox boundingBox = transformedObject3D.CalculateBoundingBox();
			// Skalierung values are multiplied, so repeated edits compound on the stored scale.
			ScaleGeometries(CurrBaugruppe, boundingBox.SizeX, (double)m_numericSizeX.Value, Vector3D.OrtX, m_buttonLock.Checked);
			try
			{
				DoEventHandler = false;
				RefreshPreview(CurrBaugruppe);
			}
			finally
			{
				DoEventHandler = true;
			}
		}

		private void OnSizeZChanged(object sender, EventArgs e)
		{
			if (!DoEventHandler)
				return;
			Object3D transformedObject3D = CurrBaugruppe.BuildThisBaugruppe(new BuildData(CurrDrametroObject), CurrBaugruppe.Auspraegung_Key);
			transformedObject3D.Transform = (ITransform3D)Matrix4D.BuildScale(1000.0, 1000.0, 1000.0);
			transformedObject3D.CompileTransform();
			Priteza.Geom3D.Objects3d.BoundingBox boundingBox = transformedObject3D.CalculateBoundingBox();
			ScaleGeometries(CurrBaugruppe, boundingBox.SizeZ, (double)m_numericSizeZ.Value, Vector3D.OrtZ, m_buttonLock.Checked);
			try
			{
				DoEventHandler = false;
				RefreshPreview(CurrBaugruppe);
			}
			finally
			{
				DoEventHandler = true;
			}
		}

		private void OnSizeYChanged(object sender, EventArgs e)
		{
			if (!DoEventHandler)
				return;
			Object3D transformedObject3D = CurrBaugruppe.BuildThisBaugruppe(new BuildData(CurrDrametroObject), CurrBaugruppe.Auspraegung_Key);
			transformedObject3D.Transform = (ITransform3D)Matrix4D.BuildScale(1000.0, 1000.0, 1000.0);
			transformedObject3D.CompileTransform();
			Priteza.Geom3D.Objects3d.BoundingBox boundingBox = transformedObject3D.CalculateBoundingBox();
			ScaleGeometries(CurrBaugruppe, boundingBox.SizeY, (double)m_numericSizeY.Value, Vector3D.OrtY, m_buttonLock.Checked);
			try
			{
				DoEventHandler = false;
				RefreshPreview(CurrBaugruppe);
			}
			finally
			{
				DoEventHandler = true;
			}
		}

		/// <summary>
		/// Scales from currentSize to requestedSize along axis; scaleAllAxes scales all axes alike.
		/// A currentSize of zero gives an infinite or NaN ratio.
		/// </summary>
		private void ScaleGeometries(Baugruppe baugruppe, double currentSize, double requestedSize, Vector3D axis, bool scaleAllAxes)
		{
			// Example: currentSize = 500, requestedSize = 600 gives 1.2. Unlocked with axis = OrtX,
			// (1,1,1) - (1,0,0) + (1.2,0,0) = (1.2,1,1), so only X changes.
			double ratio = requestedSize / currentSize;
			Vector3D vector3D;
			if (scaleAllAxes)
				vector3D = new Vector3D(ratio, ratio, ratio);
			else
				vector3D = new Vector3D(1.0, 1.0, 1.0) - axis + axis * ratio;
			foreach (HatGeometrie geometry in baugruppe.Geometries)
			{
				geometry.Skalierung.X *= vector3D.X;
				geometry.Skalierung.Y *= vector3D.Y;
				geometry.Skalierung.Z *= vector3D.Z;
			}
		}

		/// <summary>
		/// Only path1 is rewritten; path2, the ".ifs" file named by GeometrieID, is deleted and not
		/// recreated. The cache is cleared afterwards so later reads do not return the old
		/// geometry.
		/// </summary>
		protected void SaveGeometryFile(HatGeometrie geometry, MaterialObejct3D materialObject, IDrametroDB database)
		{
			string wrmFileName = geometry.Geometrie.WrmFileName;
			string path1 = Get.PritezaSettings.DrametroDatabasePath + "\\" + database.ShortName + "\\GEO\\" + wrmFileName;
			string path2 = Get.PritezaSettings.DrametroDatabasePath + "\\" + database.ShortName + "\\Geometry\\" + (object)geometry.GeometrieID + ".ifs";
			string content = ExportHelpers.ToIndexedFaceSet(materialObject.Geometry);
			if (File.Exists(path2))
				File.Delete(path2);
			if (File.Exists(path1))
				File.Delete(path1);
			File.WriteAllText(path1, content);
			database.GeometryCache.Clear();
		}
	}
}
