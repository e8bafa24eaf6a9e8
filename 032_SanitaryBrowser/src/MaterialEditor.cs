/*
 * Shows a 3D object in a viewer at the top and lets the user edit its material on a "Simple" or
 * "Advanced" tab below. Callers pass objects through ShowObject or ShowObjectParts, which store
 * the object part, whether its geometry has texture coordinates, and its material, then load the
 * material into the editor on the selected tab. Edits from either editor go through
 * OnAdvancedMaterialChanged, which puts the material on the stored 3D object, redraws a clone and
 * raises MaterialChanged. m_objectViewer is created only in RefreshEditors, so that call has to
 * come before ShowObject, ShowObjectParts or ClearMaterial, which all read the viewer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.Edition;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using ObjectViewer;
using Material = Priteza.Datamodel.Materials.Material;
using VF = Priteza.Framework.FrameworkStrings;
using AdvancedMenu = Priteza.Framework.Skin.Controls.AdvancedMenu;

namespace SanitaryBrowser
{
	public partial class MaterialEditor : UserControl
	{
		private Object3DViewerControl m_objectViewer;
		/// <summary>
		/// mappingHappened is true only when the texture mapping dialog replaced the part's
		/// geometry; material edits raise it with false.
		/// </summary>
		public delegate void MaterialChangedHandler(Material material, bool mappingHappened);

		private AdvancedMaterialEditor m_advancedMaterialEditor;

		private SimpleMaterialEditor m_simpleMaterialEditor;

		/// <summary>
		/// True when the shown geometry has at least one texture coordinate; the simple editor
		/// receives it with each material.
		/// </summary>
		private bool m_mapable;

		private IContainer components;

		private Panel m_panelTop;

		private AdvancedTabControl m_tabControlMaterialEditor;

		private TabPage m_tabPageSimpleMaterialEditor;

		private TabPage m_tabPageAdvancedMaterialEditor;

		private ImageList m_imageList;

		private ToolStripMenuItem m_menuItemDelete;

		private OpenFileDialog m_openFileDialog;

		private ToolStripSeparator m_menuItemSeparator;

		private ToolStripMenuItem m_menuItemImport;

		internal ContextMenuStrip templateContextMenu;

		private ToolStripMenuItem m_menuItemExport;

		private SaveFileDialog m_saveFileDialog;

		private Label m_labelInfo;

		private AdvancedPanel m_advancedPanel;

		public bool TopPanelVisible
		{
			set
			{
				m_panelTop.Visible = value;
			}
		}

		public MaterialEditor()
		{
			InitializeComponent();
			// In the designer, editor creation and the edition event subscription are skipped.
			if (base.DesignMode)
			{
				return;
			}
			// Any exception during setup is caught and dropped, so the control is still
			// constructed.
			try
			{
				if (DpiCompensateHelper.GetDpiFactor() != 1)
				{
					m_tabControlMaterialEditor.ItemSize = DpiCompensateHelper.CompensateDpi(m_tabControlMaterialEditor.ItemSize);
				}
				InitMaterialEditors();
				// Menu texts are refreshed each time an edition finishes loading.
				Get.EditionManager.EditionLoadedEvent += ChangeStringData;
			}
			catch
			{
			}
		}

		private void ChangeStringData()
		{
			UpdateStringData();
		}

		/// <summary>
		/// Each call creates a new viewer and adds it to the top panel; the simple editor is
		/// switched off and then on again to reset it.
		/// </summary>
		public void RefreshEditors()
		{
			InitObjectViewer();
			m_simpleMaterialEditor.SetSimpleMaterialEditor(firstVisibleInvoked: false);
			m_simpleMaterialEditor.SetSimpleMaterialEditor(firstVisibleInvoked: true);
		}

		private Material CurrentMaterial { get; set; }

		private MaterialObejct3D MaterialObejct3D { get; set; }

		private ObjectPart ObjectPart { get; set; }

		public event MaterialChangedHandler MaterialChanged;

		/// <summary>
		/// SetObjectToAdvanced enables the advanced editor, so disabling it has to come after that
		/// call; the null object also brings up the "pick a part" label.
		/// </summary>
		public void ClearMaterial()
		{
			SetObjectToAdvanced(null);
			m_advancedMaterialEditor.SetParameter(parametersArea: false);
			m_simpleMaterialEditor.SetSimpleMaterialEditor(firstVisibleInvoked: false);
			m_advancedMaterialEditor.Enabled = false;
			MaterialObejct3D = null;
			ObjectPart = null;
		}

		/// <summary>
		/// Both editors are docked Left and Top here, but the OnSizeChanged call at the end
		/// re-docks them to Fill.
		/// </summary>
		private void InitMaterialEditors()
		{
			m_advancedMaterialEditor = new AdvancedMaterialEditor();
			m_advancedMaterialEditor.Dock = DockStyle.Left;
			m_advancedMaterialEditor.Visible = true;
			m_tabPageAdvancedMaterialEditor.Controls.Add(m_advancedMaterialEditor);
			m_advancedMaterialEditor.BringToFront();
			m_advancedMaterialEditor.MaterialChanged += OnAdvancedMaterialChanged;
			m_advancedMaterialEditor.BuildCalculateControlls();
			m_simpleMaterialEditor = new SimpleMaterialEditor();
			m_simpleMaterialEditor.Dock = DockStyle.Top;
			m_simpleMaterialEditor.Visible = true;
			m_tabPageSimpleMaterialEditor.Controls.Add(m_simpleMaterialEditor);
			m_simpleMaterialEditor.BringToFront();
			m_simpleMaterialEditor.SetSimpleMaterialEditor(firstVisibleInvoked: true);
			m_simpleMaterialEditor.MaterialChanged += OnSimpleMaterialChanged;
			m_simpleMaterialEditor.ClickButtonMappingDialog += OnClickButtonMappingDialog;
			OnSizeChanged(new EventArgs());
		}

		private void UpdateStringData()
		{
			AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(templateContextMenu);
			m_menuItemDelete.Text = VF.DELETE;
			m_menuItemExport.Text = VF.EXPORT_TO_FILE;
			m_menuItemImport.Text = VF.IMPORT_FROM_FILE;
		}

		/// <summary>
		/// The current material and the part's geometry are wrapped in a new object for the dialog;
		/// on Cancel nothing is written back.
		/// </summary>
		private void OnClickButtonMappingDialog(object sender, EventArgs e)
		{
			if (ObjectPart == null)
			{
				PritezaMessageBox.Show(this, FrameworkStrings.MISSED_OR_BROKEN_OBJECT_PART + " Object part is null !!!", PritezaMessageBoxTypes.Warning, false, false, null);
				return;
			}
			MaterialObejct3D materialObejct = new MaterialObejct3D(CurrentMaterial, ObjectPart.SaniGeometry.Geometry);
			using (TextureMappingForm mappingDialog = new TextureMappingForm())
			{
				mappingDialog.SetObject(materialObejct);
				if (mappingDialog.ShowDialog() == DialogResult.OK)
				{
					// The edited geometry is stored back only if it is an IndexedFaceSet;
					// otherwise the cast yields null.
					ObjectPart.SaniGeometry.Geometry = materialObejct.Geometry as IndexedFaceSet;
					if (this.MaterialChanged != null)
					{
						this.MaterialChanged(CurrentMaterial, mappingHappened: true);
					}
				}
			}
		}

		private void InitObjectViewer()
		{
			m_objectViewer = new Object3DViewerControl(true);
			m_panelTop.Controls.Add(m_objectViewer);
			m_objectViewer.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Runs after each new object is shown, so the view is reset to fixed parameters every
		/// time.
		/// </summary>
		private void DoAdvancedFeatures()
		{
			m_objectViewer.BackColor = ColorSchema.ControlBackColor;
			((IObject3DViewer)m_objectViewer).Reset(0.3926991f, -0.3926991f, 450f);
		}

		public void ShowObject(Object3D object3D)
		{
			// The viewer receives a clone, so changes on the preview copy do not affect the
			// caller's object; if the object is not a MaterialObejct3D, only the preview changes
			// and the stored part and material stay as they were.
			SetObjectToAdvanced(object3D.Clone());
			DoAdvancedFeatures();
			MaterialObejct3D materialObejct = object3D as MaterialObejct3D;
			if (materialObejct != null)
			{
				ObjectPart = materialObejct.Tag as ObjectPart;
				m_mapable = materialObejct.Geometry.TexCoords != null && materialObejct.Geometry.TexCoords.Count > 0;
				ShowMaterial(materialObejct.Material);
				MaterialObejct3D = materialObejct;
			}
		}

		/// <summary>
		/// ObjectPart is first taken from the group's Tag and then replaced by the Tag of the first
		/// child that is a MaterialObejct3D; only that child's material is shown. If the builder
		/// returns something other than a group, nothing changes.
		/// </summary>
		public void ShowObjectParts(List<ObjectPart> objectParts)
		{
			Object3D objectGroup = SanitaryGeometryBuilder.BuildObjectPartGroup(objectParts, true);
			var obj3DGroup = objectGroup as Object3DGroup;
			if (objectGroup != null && obj3DGroup != null)
			{
				ObjectPart = obj3DGroup.Tag as ObjectPart;
				SetObjectToAdvanced(obj3DGroup.Clone());
				DoAdvancedFeatures();
				// Mappable if any part has texture coordinates, even when the first material child
				// has none.
				m_mapable = objectParts.Any(a => a.SaniGeometry.Geometry.TexCoords != null && a.SaniGeometry.Geometry.TexCoords.Count > 0);
				foreach (var item in obj3DGroup.Children)
				{
					var object3D = item as MaterialObejct3D;
					if (object3D != null)
					{
						ShowMaterial(object3D.Material);
						MaterialObejct3D = object3D;
						ObjectPart = item.Tag as ObjectPart;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Passing null clears the preview and shows the info label in the viewer's background
		/// color.
		/// </summary>
		private void SetObjectToAdvanced(Object3D object3D)
		{
			m_advancedMaterialEditor.Enabled = true;
			m_labelInfo.Visible = object3D == null;
			m_labelInfo.BackColor = m_objectViewer.BackColor;
			((IObject3DViewer)m_objectViewer).ShowObject(object3D);
		}

		/// <summary>
		/// Only the editor on the selected tab is loaded; the other one receives CurrentMaterial
		/// when the tab changes.
		/// </summary>
		public void ShowMaterial(Material material)
		{
			CurrentMaterial = material;
			m_advancedMaterialEditor.Enabled = true;
			if (m_tabControlMaterialEditor.SelectedTab == m_tabPageAdvancedMaterialEditor)
			{
				m_advancedMaterialEditor.SetParameter(parametersArea: true);
				m_advancedMaterialEditor.SetMaterial(material);
			}
			else
			{
				m_simpleMaterialEditor.SetSimpleMaterialEditor(firstVisibleInvoked: true);
				m_simpleMaterialEditor.SetMaterial(material, m_mapable);
			}
		}

		/// <summary>
		/// Name rules: keep the current name, but use the template name if the description changed
		/// or the name ends up empty. Example: current "Tile A" with an unchanged description keeps
		/// "Tile A", while a changed description takes TemplateName.
		/// </summary>
		private void OnSimpleMaterialChanged(Material material)
		{
			if (CurrentMaterial != null)
			{
				material.Name = CurrentMaterial.Name;
			}
			if (CurrentMaterial != null && CurrentMaterial.Description != material.Description)
			{
				material.Name = material.TemplateName;
			}
			if (string.IsNullOrEmpty(material.Name))
			{
				material.Name = material.TemplateName;
			}
			OnAdvancedMaterialChanged(material);
		}

		private void OnAdvancedMaterialChanged(Material material)
		{
			// The EnvironmentMap parameter is cleared on every edit, before the material is stored
			// and shown.
			material.SetParameter("EnvironmentMap", string.Empty);
			CurrentMaterial = material;
			// The viewer is cleared first and then gets a fresh clone carrying the updated
			// material; with no stored object it stays empty.
			SetObjectToAdvanced(null);
			if (MaterialObejct3D != null)
			{
				MaterialObejct3D.Material = material;
				SetObjectToAdvanced(MaterialObejct3D.Clone());
			}
			if (this.MaterialChanged != null)
			{
				this.MaterialChanged(material, mappingHappened: false);
			}
		}

		/// <summary>
		/// Setting Dock to None and back to Fill makes each editor lay out again at the new size.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (m_simpleMaterialEditor != null)
			{
				m_simpleMaterialEditor.Dock = DockStyle.None;
				m_simpleMaterialEditor.Dock = DockStyle.Fill;
			}
			if (m_advancedMaterialEditor != null)
			{
				m_advancedMaterialEditor.Dock = DockStyle.None;
				m_advancedMaterialEditor.Dock = DockStyle.Fill;
			}
		}

		/// <summary>
		/// Loads CurrentMaterial into the editor that became visible and turns off the parameter
		/// area or the simple editor that was hidden.
		/// </summary>
		private void OnTabSelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_tabControlMaterialEditor.SelectedTab == m_tabPageAdvancedMaterialEditor)
			{
				m_advancedMaterialEditor.SetParameter(parametersArea: true);
				m_advancedMaterialEditor.SetMaterial(CurrentMaterial);
				m_simpleMaterialEditor.SetSimpleMaterialEditor(firstVisibleInvoked: false);
			}
			else
			{
				m_advancedMaterialEditor.SetParameter(parametersArea: false);
				m_simpleMaterialEditor.SetSimpleMaterialEditor(firstVisibleInvoked: true);
				m_simpleMaterialEditor.SetMaterial(CurrentMaterial, m_mapable);
			}
		}

		public void ShowAdvancedTab()
		{
			m_tabControlMaterialEditor.SelectedTab = m_tabPageAdvancedMaterialEditor;
		}

		public void ShowLibraryMaterial(MaterialObject materialObject)
		{
			// AssignMode is passed where ShowMaterial passes m_mapable; CurrentMaterial and the
			// preview are not updated.
			m_simpleMaterialEditor.SetMaterial(materialObject.Material, materialObject.AssignMode);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the info label sits over the top panel, and the context menu items get
		/// fixed English texts until UpdateStringData replaces them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_panelTop = new System.Windows.Forms.Panel();
			this.m_labelInfo = new System.Windows.Forms.Label();
			this.m_imageList = new System.Windows.Forms.ImageList(this.components);
			this.m_menuItemDelete = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.m_menuItemSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemImport = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.templateContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_menuItemExport = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.m_tabControlMaterialEditor = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
			this.m_tabPageSimpleMaterialEditor = new System.Windows.Forms.TabPage();
			this.m_tabPageAdvancedMaterialEditor = new System.Windows.Forms.TabPage();
			this.m_advancedPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_panelTop.SuspendLayout();
			this.templateContextMenu.SuspendLayout();
			this.m_tabControlMaterialEditor.SuspendLayout();
			this.m_tabPageSimpleMaterialEditor.SuspendLayout();
			this.SuspendLayout();
			this.m_panelTop.Controls.Add(this.m_labelInfo);
			this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelTop.Location = new System.Drawing.Point(0, 0);
			this.m_panelTop.Margin = new System.Windows.Forms.Padding(5);
			this.m_panelTop.Name = "m_panelTop";
			this.m_panelTop.Padding = new System.Windows.Forms.Padding(1);
			this.m_panelTop.Size = new System.Drawing.Size(315, 187);
			this.m_panelTop.TabIndex = 0;
			this.m_labelInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_labelInfo.BackColor = System.Drawing.Color.Transparent;
			this.m_labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.m_labelInfo.Location = new System.Drawing.Point(2, 76);
			this.m_labelInfo.Name = "m_labelInfo";
			this.m_labelInfo.Size = new System.Drawing.Size(307, 32);
			this.m_labelInfo.TabIndex = 1;
			this.m_labelInfo.Text = "Please, pick a part of object first";
			this.m_labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.m_imageList.ImageSize = new System.Drawing.Size(60, 60);
			this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_menuItemDelete.Name = "m_menuItemDelete";
			this.m_menuItemDelete.Size = new System.Drawing.Size(110, 22);
			this.m_menuItemDelete.Text = "Delete";
			this.m_openFileDialog.Filter = "Template files *.mtpl|*.mtpl|All files *.*|*.*";
			this.m_menuItemSeparator.Name = "m_menuItemSeparator";
			this.m_menuItemSeparator.Size = new System.Drawing.Size(107, 6);
			this.m_menuItemImport.Name = "m_menuItemImport";
			this.m_menuItemImport.Size = new System.Drawing.Size(110, 22);
			this.m_menuItemImport.Text = "Import";
			this.templateContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.m_menuItemDelete,
				this.m_menuItemSeparator,
				this.m_menuItemExport,
				this.m_menuItemImport
			});
			this.templateContextMenu.Name = "m_contextMenuTemplates";
			this.templateContextMenu.Size = new System.Drawing.Size(111, 76);
			this.m_menuItemExport.Name = "m_menuItemExport";
			this.m_menuItemExport.Size = new System.Drawing.Size(110, 22);
			this.m_menuItemExport.Text = "Export";
			this.m_saveFileDialog.Filter = "Template files *.mtpl|*.mtpl|All files *.*|*.*";
			this.m_tabControlMaterialEditor.ActiveBackgroundColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.m_tabControlMaterialEditor.BackColorGradient = System.Drawing.Color.Silver;
			this.m_tabControlMaterialEditor.BackColorGradientSelected = System.Drawing.Color.LightGray;
			this.m_tabControlMaterialEditor.BoldFont = true;
			this.m_tabControlMaterialEditor.ControlColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.m_tabControlMaterialEditor.Controls.Add(this.m_tabPageSimpleMaterialEditor);
			this.m_tabControlMaterialEditor.Controls.Add(this.m_tabPageAdvancedMaterialEditor);
			this.m_tabControlMaterialEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControlMaterialEditor.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.m_tabControlMaterialEditor.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
			this.m_tabControlMaterialEditor.ForeColorGradientSelected = System.Drawing.Color.FromArgb(180, 180, 180);
			this.m_tabControlMaterialEditor.HotTrack = true;
			this.m_tabControlMaterialEditor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_tabControlMaterialEditor.ItemSize = new System.Drawing.Size(70, 30);
			this.m_tabControlMaterialEditor.LeftActiveLine = false;
			this.m_tabControlMaterialEditor.LeftBorder = false;
			this.m_tabControlMaterialEditor.LineActiveStatusColor = System.Drawing.Color.FromArgb(235, 93, 11);
			this.m_tabControlMaterialEditor.LineStatusColor = System.Drawing.Color.FromArgb(213, 213, 213);
			this.m_tabControlMaterialEditor.Location = new System.Drawing.Point(0, 187);
			this.m_tabControlMaterialEditor.Margin = new System.Windows.Forms.Padding(0);
			this.m_tabControlMaterialEditor.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(222, 222, 222);
			this.m_tabControlMaterialEditor.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(178, 178, 178);
			this.m_tabControlMaterialEditor.Multiline = true;
			this.m_tabControlMaterialEditor.Name = "m_tabControlMaterialEditor";
			this.m_tabControlMaterialEditor.Padding = new System.Drawing.Point(5, 8);
			this.m_tabControlMaterialEditor.SelectedIndex = 0;
			this.m_tabControlMaterialEditor.Size = new System.Drawing.Size(315, 571);
			this.m_tabControlMaterialEditor.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.m_tabControlMaterialEditor.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.VS2005;
			this.m_tabControlMaterialEditor.TabButtonBackColor = System.Drawing.Color.FromArgb(235, 235, 235);
			this.m_tabControlMaterialEditor.TabIndex = 1;
			this.m_tabControlMaterialEditor.TextColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.m_tabControlMaterialEditor.SelectedIndexChanged += new System.EventHandler(OnTabSelectedIndexChanged);
			this.m_tabPageSimpleMaterialEditor.AutoScroll = true;
			this.m_tabPageSimpleMaterialEditor.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.m_tabPageSimpleMaterialEditor.Controls.Add(this.m_advancedPanel);
			this.m_tabPageSimpleMaterialEditor.Location = new System.Drawing.Point(4, 34);
			this.m_tabPageSimpleMaterialEditor.Margin = new System.Windows.Forms.Padding(0);
			this.m_tabPageSimpleMaterialEditor.Name = "m_tabPageSimpleMaterialEditor";
			this.m_tabPageSimpleMaterialEditor.Size = new System.Drawing.Size(307, 533);
			this.m_tabPageSimpleMaterialEditor.TabIndex = 1;
			this.m_tabPageSimpleMaterialEditor.Text = "Simple";
			this.m_tabPageAdvancedMaterialEditor.BackColor = System.Drawing.Color.Gainsboro;
			this.m_tabPageAdvancedMaterialEditor.Location = new System.Drawing.Point(4, 34);
			this.m_tabPageAdvancedMaterialEditor.Margin = new System.Windows.Forms.Padding(0);
			this.m_tabPageAdvancedMaterialEditor.Name = "m_tabPageAdvancedMaterialEditor";
			this.m_tabPageAdvancedMaterialEditor.Size = new System.Drawing.Size(307, 533);
			this.m_tabPageAdvancedMaterialEditor.TabIndex = 0;
			this.m_tabPageAdvancedMaterialEditor.Text = "Advanced";
			this.m_advancedPanel.Advanced3DBorder = false;
			this.m_advancedPanel.BackColorGradient = System.Drawing.Color.White;
			this.m_advancedPanel.BottomBorder = false;
			this.m_advancedPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_advancedPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_advancedPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
			this.m_advancedPanel.IgnoreSkin = false;
			this.m_advancedPanel.IsCurrent = false;
			this.m_advancedPanel.Location = new System.Drawing.Point(0, 0);
			this.m_advancedPanel.Name = "advancedPanel1";
			this.m_advancedPanel.NeedPaintDeepness = false;
			this.m_advancedPanel.Size = new System.Drawing.Size(307, 533);
			this.m_advancedPanel.TabIndex = 0;
			this.m_advancedPanel.TopBorder = false;
			this.m_advancedPanel.UseGradient = false;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.m_tabControlMaterialEditor);
			this.Controls.Add(this.m_panelTop);
			this.Name = "MaterialEditorControl";
			this.Size = new System.Drawing.Size(315, 758);
			this.m_panelTop.ResumeLayout(false);
			this.templateContextMenu.ResumeLayout(false);
			this.m_tabControlMaterialEditor.ResumeLayout(false);
			this.m_tabPageSimpleMaterialEditor.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
