/*
 * Hosts a modal editor for one sanitary object: a 3D viewer in the middle, property, variation,
 * material, geometry, light and effect tabs on the left, and an optional object-parts list on the
 * right. ShowObject must be called first. It builds an EditableSaniObject from the given
 * SaniObject, chooses which tabs to show, and renders the geometry. Each editor event then changes
 * the editable object, sets one of the *Changed flags and calls RefreshGeometry to redraw. On OK,
 * SaveChanges writes to the database only the groups whose flags are set, and Save copies the
 * edited state back onto the original object. PickedSelectedObjectParts is the selection shared by
 * viewer picks, the parts list and every editor tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using ObjectViewer;
using Priteza.ElneNo.Sani;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel.Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Geom3D.CSG;
using Priteza.Framework;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Events;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Sanitary.ObjectBuilder;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using WPFControls.Sanitary.SaniObjectPartsListView;
using WPFControls.Sanitary;
using Color = System.Drawing.Color;
using Get = Priteza.Framework.Get;
using Point = System.Drawing.Point;

namespace SanitaryBrowser
{
    public partial class SaniObjectPropertiesForm : PritezaDialog
    {
        /// <summary>
        /// Upper limit for width divided by height, applied in OnVisibleChanged after the form is
        /// sized to the screen.
        /// </summary>
        const double MaxWidthToHeightRatio = 1.3;

        /// <summary>
        /// The form's own 3D preview, created in InitViewer and docked to fill m_panelMain.
        /// </summary>
        GridViewerBase m_viewer;

        /// <summary>
        /// Optional outside viewer set through SetExternalHost; when present, ShowGeometry also
        /// pushes each rebuilt geometry to it, and OnClosing switches it back to selection mode.
        /// </summary>
        LivingWallObject3DViewer m_livingWallViewer;

        readonly SanitaryPropertiesInfoPanel m_infoPanel;
		
		/// <summary>
		/// Right-hand WPF list of object parts; its selection feeds PickedSelectedObjectParts
		/// through OnSelectedObjectPartsChanged.
		/// </summary>
		ObjectPartsListView m_objectPartsListView;
        /// <summary>
        /// WPF toggle in the top-right corner of the viewer panel that opens and closes the parts
        /// list.
        /// </summary>
        OverlayToggleButton m_objectPartsListButton;
        IObjectPartPreviewBuilder m_previewBuilder;
        /// <summary>
        /// Whether the open/close animation state is currently shown as opened; ShowObject resets
        /// it to false and OnOpenClose flips it.
        /// </summary>
        bool m_isOpened;

        public SaniObjectPropertiesForm()
        {
            InitializeComponent();
            // Pins the toggle host to the top-right corner of the main panel, since its designer
            // location is (0, 0) and its anchor keeps it to the right only after it is placed
            // there.
            m_elementHostForObjectPartListViewButton.Location = new Point(m_panelMain.Size.Width - m_elementHostForObjectPartListViewButton.Size.Width, 0);
            // Tab header sizes are designer pixels at 96 DPI, so they are scaled on any other
            // display.
            if (DeviceDpi != 96)
            {
                m_tabControlObjectProperties.ItemSize = DpiCompensateHelper.CompensateDpi(m_tabControlObjectProperties.ItemSize);
            }
            // The viewer must exist before the editors' events can trigger RefreshGeometry.
            InitViewer();
            m_materialEditorControl.MaterialChanged += OnMaterialChanged;
            m_geometryEditorControl.GeometryChanged += OnGeometryChanged;
            m_saniObjectPropertiesControl.ObjectPropertiesChanged += OnObjectPropertiesChanged;
            m_lightEditorControl.LightChanged += OnLightChanged;
            m_lightEditorControl.SelectedLightItemChanged += OnSelectedLightItemChanged;
            m_geomEffectEditorControl.EffectChanged += OnEffectChanged;
            m_infoPanel = new SanitaryPropertiesInfoPanel();
            m_hostInfoPanel.Child = m_infoPanel;
            InitObjectPartsList();
            // Set after InitObjectPartsList so that handlers which read or clear the selection
            // never see null.
            PickedSelectedObjectParts = new List<ObjectPart>();
        }

        private void InitObjectPartsList()
        {
            // The preview builder is handed to the list view, which uses it for part thumbnails.
            m_previewBuilder = new PartPreviewBuilder();
            m_objectPartsListButton = new OverlayToggleButton();
            m_buttonHighlightSelection.Text = FrameworkStrings.HIGHLIGHT_SELECTED_ITEM;
            m_buttonHighlightSelection.Icon = Get.SkinManager.GetIconById("Main\\HighligtSelectionOff.ico", 24);
            m_objectPartsListView = new ObjectPartsListView(m_previewBuilder);
            m_objectPartsListButton.Checked += OnObjectPartsListButtonChecked;
            m_objectPartsListButton.Unchecked += OnObjectPartsListButtonUnchecked;
            m_elementHostForObjectPartListViewButton.Child = m_objectPartsListButton;
            ElementHost listHost = new ElementHost
            {
                Dock = DockStyle.Fill,
                AutoSize = true,
                Width = 40,
                Child = m_objectPartsListView
            };
            m_panelRight.Controls.Add(listHost);
            m_objectPartsListView.OnSelectedObjectPartsChanged += OnSelectedObjectPartsChanged;
            m_objectPartsListView.OnCollapsed += OnObjectPartsListCollapsed;
            // The list panel, its splitter and the toggle all start hidden; ShowObject shows the
            // toggle only for editable objects, and the toggle's Checked handler reveals the
            // panel.
            m_panelRight.Visible = false;
            m_splitterRight.Visible = false;
            m_elementHostForObjectPartListViewButton.Visible = false;
        }

        /// <summary>
        /// The object passed to ShowObject; it receives the edited state in Save and is cleared in
        /// OnClosing.
        /// </summary>
        private SaniObject OriginalSaniObject { get; set; }

        /// <summary>
        /// Working copy that every editor changes; null when the builder could not make an editable
        /// version, in which case the form is read-only.
        /// </summary>
        private EditableSaniObject EditableSaniObject { get; set; }

        /// <summary>
        /// Clone of EditableSaniObject rebuilt by PrepareSelectionObject each time highlight mode
        /// redraws; only its geometry is displayed and it is never saved.
        /// </summary>
        private EditableSaniObject EditableSaniObjectForSelection { get; set; }

        /// <summary>
        /// The *Changed flags are cleared at the end of ShowObject and are set by the editor event
        /// handlers; SaveChanges reads them to decide what to write.
        /// </summary>
        public bool GeometryChanged { get; private set; }

        public bool MaterialChanged { get; private set; }

        public bool VariationChanged { get; private set; }

        public bool PropertiesChanged { get; private set; }

        public bool LightChanged { get; private set; }

        public bool EffectChanged { get; private set; }

        /// <summary>
        /// True when the caller asked for read-only or when no editable object could be built; in
        /// this mode only price and order number are saved.
        /// </summary>
        public bool ReadonlyMode { get; private set; }

        /// <summary>
        /// When true, closing the form leaves the external living-wall viewer as it is.
        /// </summary>
        public bool IsRunFromBrowser { get; set; }

        private List<ObjectPart> PickedSelectedObjectParts { get; set; }

        /// <summary>
        /// Resolved again on each access from the original object's DBInfo, so it works only while
        /// an object is shown; OnClosing sets OriginalSaniObject to null.
        /// </summary>
        private SaniManufacturerDBManager DBManager => SaniDBManager.Instance.GetManufacturerDBManager(OriginalSaniObject.DBInfo);


        /// <summary>
        /// Together with the developers-mode user setting, this decides whether the Effect tab is
        /// offered.
        /// </summary>
        public bool IntegrationToolMode { get; set; }

        protected override void InitForm()
        {
            // The editors' viewports and lists are set up here rather than in the constructor,
            // after the base dialog has initialised.
            base.InitForm();
            UpdateIcons();
            m_materialEditorControl.RefreshEditors();
            m_geometryEditorControl.EnsureViewer();
            m_lightEditorControl.Initialize();
            m_geomEffectEditorControl.InitializeViewport();
            // Icons come from the skin, so they are reloaded when the theme changes.
            Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            UpdateIcons();
        }

        private void UpdateIcons()
        {
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_buttonAnimationOpenClose2.Icon = Get.SkinManager.GetIconById("Main\\PaintDWTexture.ico", 32);
        }

        private void InitViewer()
        {
            // Drag handlers let a library material be dropped onto a part in the viewer;
            // PickObject drives part selection.
            m_viewer = new GridViewerBase(true);
            m_panelMain.Controls.Add(m_viewer);
            m_viewer.Dock = DockStyle.Fill;
            m_viewer.PickObject += OnPickObject;
            m_viewer.DragOver += OnViewerDragOver;
            m_viewer.DragDrop += OnViewerDragDrop;
            m_viewer.AllowDrop = true;
            m_viewer.ReloadGrid();
        }

        public void SetExternalHost(LivingWallObject3DViewer viewer)
        {
            m_livingWallViewer = viewer;
        }

        /// <summary>
        /// Safe to call again on the same form instance: state from the previous object is reset
        /// here and in OnClosing.
        /// </summary>
        public void ShowObject(SaniObject saniObject, bool readonlyMode = false)
        {
            OriginalSaniObject = saniObject;
            ReadonlyMode = readonlyMode;
            m_isOpened = false;
            // The camera is reset and the viewer emptied before building, so a failed build leaves
            // a blank view rather than the previous object.
            ResetViewer();
            ((IObject3DViewer)m_viewer).ShowObject(null);
            try
            {
                // Tabs are rebuilt from scratch for each object, so which tabs appear depends only
                // on this object and the current mode.
                EditableSaniObject = SaniObject.Builder.BuildEditableSaniObject(saniObject);
                m_tabControlObjectProperties.TabPages.Clear();
                // No editable version: show the plain geometry, force read-only and offer only the
                // Properties tab; the early return skips the flag reset and info-panel update at
                // the end of this method.
                if (EditableSaniObject == null)
                {
                    ((IObject3DViewer)m_viewer).ShowObject(saniObject.BuildGeometry(true));
                    ReadonlyMode = true;
                    m_tabControlObjectProperties.TabPages.Add(m_tabPageObjectProperties);
                    m_saniObjectPropertiesControl.LoadObject(saniObject, true);
                    m_infoPanel.SetSanitaryObject(new SaniObjectData(saniObject));
                    return;
                }
                // The Variations tab appears only when the variation control reports that it
                // accepted the object.
                if (m_saniObjectVariationControl.SetEditableObject(EditableSaniObject))
                {
                    m_tabControlObjectProperties.TabPages.Add(m_tabPageVariations);
                }
                m_tabControlObjectProperties.TabPages.Add(m_tabPageObjectProperties);
                m_saniObjectPropertiesControl.LoadEditableObject(EditableSaniObject, readonlyMode);
                // Geometry is built here only if the viewer still has no object since it was
                // emptied at the start of this method.
                if (((IObject3DViewer)m_viewer).Object3D == null)
                {
                    Object3D geometry = BuildObjectGeometry(EditableSaniObject, true);
                    ShowGeometry(geometry);
                }
                // The editing tabs and the parts list are offered only when both the database and
                // the caller allow writing.
                if (!saniObject.DBInfo.ReadOnly && !ReadonlyMode)
                {
                    m_tabControlObjectProperties.TabPages.Add(m_tabPageMaterialEditor);
                    m_tabControlObjectProperties.TabPages.Add(m_tabPageGeometryEditor);
                    m_tabControlObjectProperties.TabPages.Add(m_tabPageLightEditor);
                    if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode || IntegrationToolMode)
                    {
                        m_tabControlObjectProperties.TabPages.Add(m_tabPageGeomEffect);
                    }
                    // If the list was left open from a previous object, it is refilled now;
                    // otherwise only the toggle that opens it is shown.
                    if (m_objectPartsListView != null && m_objectPartsListButton.IsButtonChecked)
                    {
                        m_objectPartsListView.Fill(EditableSaniObject);
                    }
                    else
                    {
                        m_elementHostForObjectPartListViewButton.Visible = true;
                    }
                }
                else if (m_objectPartsListView != null)
                {
                    m_objectPartsListButton.IsButtonChecked = false;
                    m_elementHostForObjectPartListViewButton.Visible = false;
                    m_objectPartsListView.Clear();
                }
                // With five or more tabs, the header width is estimated as 1.5 times the summed
                // text widths; for example, 250 px of text gives 375 > 365, so the panel is
                // widened to 420 DPI-scaled pixels. If the estimate is not over 365, the panel
                // keeps its current width.
                if (m_tabControlObjectProperties.TabCount >= 5)
                {
                    Graphics graphics = m_tabControlObjectProperties.CreateGraphics();
                    float textWidth = 0f;
                    foreach (TabPage page in m_tabControlObjectProperties.TabPages)
                    {
                        textWidth += graphics.MeasureString(page.Text, m_tabControlObjectProperties.Font).Width;
                    }
                    if (textWidth * 1.5f > 365f)
                    {
                        m_panelLeft.Width = DpiCompensateHelper.CompensateDpi(420);
                    }
                    graphics.Dispose();
                }
                else
                {
                    m_panelLeft.Width = DpiCompensateHelper.CompensateDpi(365);
                }
            }
            catch (Exception ex)
            {
                // Errors are reported but not rethrown, so the dialog still opens with whatever
                // tabs were added before the failure.
                ErrorManager.Report("SaniObjectPropertiesForm::SetObject()", ex);
            }
            m_tabControlObjectProperties.BringToFront();
            GeometryChanged = false;
            MaterialChanged = false;
            VariationChanged = false;
            PropertiesChanged = false;
            LightChanged = false;
            EffectChanged = false;
            // Runs after the flags are reset, so the info panel shows the freshly built editable
            // object.
            m_infoPanel.SetSanitaryObject(new SaniObjectData(EditableSaniObject));
        }

        /// <summary>
        /// The order matters: properties are applied and the object row is updated before part
        /// geometry, materials, effects and deletions are written, and preview images are rendered
        /// last from the saved state.
        /// </summary>
        private void SaveChanges(bool readonlyMode)
        {
            // Read-only objects can still have their price and order number changed; only those
            // are written, and only when the properties control reports a price change.
            if (readonlyMode)
            {
                if (m_saniObjectPropertiesControl.PriceChanged)
                {
                    EditableSaniObject.OrderNumber = m_saniObjectPropertiesControl.GetOrderNumber();
                    EditableSaniObject.SetPrice(m_saniObjectPropertiesControl.GetPrice());
                    DBManager.UpdatePrice(EditableSaniObject.ObjectID, EditableSaniObject.OrderNumber, EditableSaniObject.GetPrice(), Currency.Default);
                }
                return;
            }
            // Applies the property control's values again, so the object row always matches the
            // control even if no change event was raised.
            m_saniObjectPropertiesControl.ApplyToObject(EditableSaniObject);
            DBManager.UpdatePrice(EditableSaniObject.ObjectID, EditableSaniObject.OrderNumber, EditableSaniObject.GetPrice(), Currency.Default);
            DBManager.UpdateSaniObject(EditableSaniObject);
            if (m_saniObjectPropertiesControl.OrderNumberChanged)
            {
                // A changed order number deletes the stored order-number schemas of this object.
                DBManager.DeleteOrderNumberSchemas(EditableSaniObject.ObjectID);
            }
            if (GeometryChanged)
            {
                DBManager.UpdateGeometryOfObjectParts(EditableSaniObject.ObjectParts);
                // Only groups that have animation properties are written; groups with null
                // properties are skipped.
                foreach (ObjectPartGroup group in EditableSaniObject.AnimationObjectPartGroups)
                {
                    if (group.AnimationProperties != null)
                    {
                        DBManager.UpdateAnimationProperties(group.AnimationProperties);
                    }
                }
            }
            if (MaterialChanged)
            {
                // The variation groups are read before materials are replaced, so afterwards each
                // group that existed beforehand can be deleted if it is no longer used.
                List<MaterialVariationGroup> variationGroups = null;
                if (EditableSaniObject.ModifiedVariationMaterials.Count > 0)
                {
                    variationGroups = DBManager.GetMaterialVariationGroups(EditableSaniObject.ObjectID);
                }
                foreach (ObjectPart part in EditableSaniObject.ObjectParts)
                {
                    // Only parts whose material is marked Modified are replaced.
                    if (part.SaniMaterial.Modified)
                    {
                        SaniObject.Builder.ReplaceMaterial(EditableSaniObject, part, part.SaniMaterial.Material);
                    }
                }
                if (variationGroups != null)
                {
                    foreach (MaterialVariationGroup variationGroup in variationGroups)
                    {
                        SaniDeleteHelper.DeleteMaterialVariationGroupIfNotUsed(variationGroup, DBManager.DBInfo.BrandID);
                    }
                }
            }
            if (LightChanged || EffectChanged)
            {
                // Effects that already have an ID are updated; effects with ID 0 are inserted only
                // when they are light effects. Other unsaved effects are not inserted in this
                // loop.
                foreach (ObjectPart part in EditableSaniObject.ObjectParts)
                {
                    if (part.SaniEffect != null)
                    {
                        if (part.SaniEffect.EffectID != 0)
                        {
                            DBManager.UpdateEffect(part.SaniEffect);
                        }
                        else if (part.SaniEffect is SaniLightEffect)
                        {
                            DBManager.InsertEffect(part.SaniEffect);
                        }
                    }
                }
                // Hair effects are taken from the effect editor rather than from the parts, and
                // each one is inserted.
                foreach (SaniEffect effect in m_geomEffectEditorControl.HairEffects)
                {
                    DBManager.InsertEffect(effect);
                }
                // Every part row is updated after the effects are written, whether or not that
                // part's effect changed.
                foreach (ObjectPart part in EditableSaniObject.ObjectParts)
                {
                    DBManager.UpdateObjectPart(part);
                }
            }
            if (EditableSaniObject.RemovedSaniEffects.Count > 0)
            {
                foreach (SaniEffect effect in EditableSaniObject.RemovedSaniEffects)
                {
                    // An effect removed from one part is deleted only if no remaining part still
                    // refers to the same EffectID.
                    if (effect != null && !IsEffectUsedByObjectParts(effect))
                    {
                        DBManager.DeleteEffect(effect.EffectID);
                    }
                }
            }
            if (EditableSaniObject.RemovedObjectParts.Count > 0)
            {
                // The list is cleared after the delete so that a second Save doesn't try to delete
                // the same parts again.
                DBManager.DeleteObjectParts(EditableSaniObject.RemovedObjectParts);
                EditableSaniObject.RemovedObjectParts.Clear();
            }
            // Property-only or effect-only edits don't trigger a new thumbnail render.
            if (GeometryChanged || MaterialChanged || VariationChanged || LightChanged)
            {
                UpdatePreviewImages();
            }
            SaveDefaultVariations();
        }

        /// <summary>
        /// Matching is by EffectID, not by reference. For example, a removed effect with ID 12 that
        /// is still set on another part returns true and is kept. Without an editable object the
        /// result is false.
        /// </summary>
        private bool IsEffectUsedByObjectParts(SaniEffect effect)
        {
            List<ObjectPart> parts = EditableSaniObject?.ObjectParts;
            if (parts == null)
            {
                return false;
            }
            foreach (ObjectPart part in parts)
            {
                if (part.SaniEffect != null && part.SaniEffect.EffectID == effect.EffectID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Renders the object's picture again into the file the lists read it from.
        /// </summary>
        private void UpdatePreviewImages()
        {
            // Objects without a thumbnail path are skipped; a null render result is also skipped,
            // and the image is disposed after saving.
            string fileName = EditableSaniObject.ThumbnailFileName;
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            using (Image image = ServiceHub.Instance.PictureGeneratorForm.RenderSanitaryImage(new SaniObjectData(EditableSaniObject)))
            {
                if (image != null) PictureGeneratorForm.SaveThumbnail(image, fileName);
            }
        }

        /// <summary>
        /// Each selected variation is stored as the default item of its group; entries whose item
        /// ID is 0 are skipped.
        /// </summary>
        private void SaveDefaultVariations()
        {
            foreach (KeyValuePair<uint, uint> variation in EditableSaniObject.SelectedVariationIDs)
            {
                if (variation.Value != 0)
                {
                    DBManager.UpdateDefaultVariationItemInGroup(variation.Key, variation.Value);
                }
            }
        }

        private void ResetViewer()
        {
            // The camera is reset to fixed angles and distance, so each shown object starts from
            // the same view.
            m_viewer.BackColor = ColorSchema.ObjectsPreviewBackColor;
            ((IObject3DViewer)m_viewer).Reset(0.3926991f, -0.3926991f, 740f);
        }

        /// <summary>
        /// A null geometry leaves the viewer showing what it already had.
        /// </summary>
        private void ShowGeometry(Object3D geometry)
        {
            if (geometry == null)
            {
                return;
            }
            // With an external viewer, the local view gets a clone and the external one gets the
            // original, so the two viewers never hold the same instance.
            if (m_livingWallViewer != null)
            {
                ((IObject3DViewer)m_viewer).ShowObject(geometry.Clone());
                m_livingWallViewer.UpdateObject(geometry);
                return;
            }
            ((IObject3DViewer)m_viewer).ShowObject(geometry);
        }

        private void OnObjectVariationChanged(object sender, VariationGroup group, VariationItem item)
        {
            // Only a real change is processed: either the group had no selection yet, or the
            // chosen item differs from the stored one.
            if (!EditableSaniObject.SelectedVariationIDs.ContainsKey(group.VariationGroupID) || EditableSaniObject.SelectedVariationIDs[group.VariationGroupID] != item.VariationID)
            {
                EditableSaniObject.SetVariation(group.VariationGroupID, item);
                // Switching a variation drops the record of modified variation materials, which
                // SaveChanges uses to decide whether to read the variation groups.
                EditableSaniObject.ModifiedVariationMaterials.Clear();
                VariationChanged = true;
                RefreshGeometry();
                UpdateInfoPanel(EditableSaniObject);
                // The list is refreshed only while it is open; a closed list is refilled when it
                // is opened.
                if (m_objectPartsListButton.IsButtonChecked)
                {
                    m_objectPartsListView.UpdateItems(EditableSaniObject.ObjectParts);
                }
            }
        }

        /// <summary>
        /// The scale comes from the properties control as a double vector and is narrowed to float
        /// per axis before the geometry is rebuilt.
        /// </summary>
        private void OnObjectGeometryChanged(object sender, Vector3D scale)
        {
            EditableSaniObject.Scale((float)scale.X, (float)scale.Y, (float)scale.Z);
            Object3D geometry = BuildObjectGeometry(EditableSaniObject, true);
            ShowGeometry(geometry);
            GeometryChanged = true;
        }

        /// <summary>
        /// The grid and multi-select are reset on every tab switch; only the Geometry tab turns the
        /// grid back on, and only the Light tab turns multi-select off.
        /// </summary>
        private void OnSelectedTabChanged(object sender, EventArgs e)
        {
            m_viewer.UseGrid = false;
            m_objectPartsListView.EnableMultiselection();
            if (m_tabControlObjectProperties.SelectedTab == m_tabPageMaterialEditor)
            {
                // With the parts list open, the material editor gets the current selection;
                // otherwise it starts empty.
                if (m_objectPartsListButton.IsButtonChecked)
                {
                    m_materialEditorControl.ShowObjectParts(PickedSelectedObjectParts);
                }
                else
                {
                    m_materialEditorControl.ClearMaterial();
                }
                RefreshGeometry();
                return;
            }
            if (m_tabControlObjectProperties.SelectedTab == m_tabPageGeometryEditor)
            {
                m_viewer.UseGrid = true;
                // With the list open, the geometry editor works on the selected parts; otherwise
                // it works on the whole object.
                if (m_objectPartsListButton.IsButtonChecked)
                {
                    m_geometryEditorControl.SetEditPartsMode(true);
                    m_geometryEditorControl.SetObjectParts(EditableSaniObject, PickedSelectedObjectParts);
                }
                else
                {
                    m_geometryEditorControl.SetEditableObject(EditableSaniObject);
                }
                RefreshGeometry();
                return;
            }
            if (m_tabControlObjectProperties.SelectedTab == m_tabPageObjectProperties)
            {
                // Reloaded on each visit so the control shows changes made from the other tabs.
                m_saniObjectPropertiesControl.LoadEditableObject(EditableSaniObject, ReadonlyMode);
                return;
            }
            if (m_tabControlObjectProperties.SelectedTab == m_tabPageVariations)
            {
                m_saniObjectVariationControl.ResetIconSpacing();
                return;
            }
            if (m_tabControlObjectProperties.SelectedTab == m_tabPageLightEditor)
            {
                // The light editor works on a single part, so the selection is narrowed to the
                // first selected list item. If the list has no selection, the previous selection
                // is kept.
                m_objectPartsListView.DisableMultiselection();
                List<ObjectPartListViewItem> selectedItems = m_objectPartsListView.GetSelectedItems().ToList();
                if (selectedItems.Count > 0)
                {
                    PickedSelectedObjectParts = new List<ObjectPart> { selectedItems[0].ObjectPart };
                }
                RefreshGeometry();
                m_lightEditorControl.SetEditableObject(EditableSaniObject);
                m_lightEditorControl.SelectObjectParts(PickedSelectedObjectParts);
                return;
            }
            if (m_tabControlObjectProperties.SelectedTab == m_tabPageGeomEffect)
            {
                RefreshGeometry();
                m_geomEffectEditorControl.LoadObject(EditableSaniObject);
                m_geomEffectEditorControl.SelectParts(PickedSelectedObjectParts);
            }
        }

        /// <summary>
        /// With highlight on, a fresh selection clone is built on every redraw, so unselected parts
        /// are drawn as wireframe while selected parts keep their real materials.
        /// </summary>
        private void RefreshGeometry()
        {
            if (m_buttonHighlightSelection.Checked)
            {
                PrepareSelectionObject();
                Object3D selectionGeometry = BuildObjectGeometry(EditableSaniObjectForSelection, true);
                ShowGeometry(selectionGeometry);
                return;
            }
            Object3D geometry = BuildObjectGeometry(EditableSaniObject, true);
            ShowGeometry(geometry);
        }

        private void OnPickObject(object pickedObject)
        {
            // Viewer picks are ignored while the highlight view is active.
            if (m_buttonHighlightSelection.Checked && m_buttonHighlightSelection.Visible)
            {
                return;
            }
            Object3D object3D = pickedObject as Object3D;
            if (object3D == null)
            {
                return;
            }
            // A pick replaces the whole selection: the list is cleared first, then the parts
            // behind the picked 3D object become the selection and the first of them is selected
            // in the list.
            m_objectPartsListView.ClearSelectedItems();
            PickedSelectedObjectParts = EditableSaniObject.GetOpjectPartsFromObject3D(object3D);
            if (m_objectPartsListButton.IsButtonChecked && PickedSelectedObjectParts.Count > 0)
            {
                m_objectPartsListView.SetSelectedItem(PickedSelectedObjectParts[0]);
            }
            // Only the editor of the current tab gets the pick; Variations and Properties ignore
            // it.
            if (m_tabControlObjectProperties.SelectedTab == m_tabPageMaterialEditor)
            {
                m_materialEditorControl.ShowObject(object3D);
                return;
            }
            if (m_tabControlObjectProperties.SelectedTab == m_tabPageGeometryEditor)
            {
                m_geometryEditorControl.SetPartsFromObject3D(object3D);
                return;
            }
            if (m_tabControlObjectProperties.SelectedTab == m_tabPageLightEditor)
            {
                m_lightEditorControl.SelectPartFromGeometry(object3D);
                return;
            }
            if (m_tabControlObjectProperties.SelectedTab == m_tabPageGeomEffect)
            {
                m_geomEffectEditorControl.SelectPartsForObject(object3D);
            }
        }

        private void OnMaterialChanged(Material material, bool mappingChanged)
        {
            // Does nothing when no parts are selected.
            if (PickedSelectedObjectParts.Count > 0)
            {
                if (!mappingChanged)
                {
                    // Any stops at the first part for which auto-mapping reports a change, so
                    // later parts are not passed to ApplyAutoMappingIfNeeded in this call. A
                    // mapping change from the editor always counts as a geometry change.
                    if (PickedSelectedObjectParts.Any(part => GeometryBuilder.ApplyAutoMappingIfNeeded(part.SaniGeometry.Geometry)))
                    {
                        GeometryChanged = true;
                    }
                }
                else
                {
                    GeometryChanged = true;
                }
                foreach (ObjectPart part in PickedSelectedObjectParts)
                {
                    part.SaniMaterial.Material = material;
                }
                MaterialChanged = true;
                // In highlight mode the modified-variation note goes to the selection clone
                // instead of the editable object.
                if (m_buttonHighlightSelection.Checked)
                {
                    EditableSaniObjectForSelection.NotedIfVariationMaterialModifiled(material, PickedSelectedObjectParts);
                }
                else
                {
                    EditableSaniObject.NotedIfVariationMaterialModifiled(material, PickedSelectedObjectParts);
                }
                RefreshGeometry();
                if (m_objectPartsListButton.IsButtonChecked)
                {
                    m_objectPartsListView.UpdateItems(PickedSelectedObjectParts);
                }
            }
        }

        private void OnGeometryChanged(EditableSaniObject saniObject)
        {
            // The geometry editor hands back its own object, which replaces the working copy that
            // every other handler and SaveChanges use.
            EditableSaniObject = saniObject;
            GeometryChanged = true;
            if (m_objectPartsListButton.IsButtonChecked)
            {
                m_objectPartsListView.Refresh();
            }
            RefreshGeometry();
            UpdateInfoPanel(EditableSaniObject);
        }

        private void OnLightChanged(EditableSaniObject saniObject)
        {
            LightChanged = true;
            if (m_objectPartsListButton.IsButtonChecked)
            {
                m_objectPartsListView.Refresh();
            }
            RefreshGeometry();
        }

        private void OnEffectChanged(EditableSaniObject saniObject)
        {
            EffectChanged = true;
            if (m_objectPartsListButton.IsButtonChecked)
            {
                m_objectPartsListView.Refresh();
            }
            RefreshGeometry();
        }

        private void OnObjectPropertiesChanged(object sender, EventArgs e)
        {
            // Properties are applied at once so that the info panel and later geometry builds use
            // them; SaveChanges applies them again.
            m_saniObjectPropertiesControl.ApplyToObject(EditableSaniObject);
            PropertiesChanged = true;
            UpdateInfoPanel(EditableSaniObject);
        }

        private void UpdateInfoPanel(EditableSaniObject saniObject)
        {
            m_infoPanel.SetSanitaryObject(new SaniObjectData(saniObject));
        }

        private void OnSave(object sender, EventArgs e)
        {
            // The wait cursor is restored by the using block even when Save reports an error.
            using (new WaitCursor())
            {
                Save();
            }
        }

        /// <summary>
        /// Errors are reported and not rethrown. The OK button's DialogResult still closes the
        /// dialog, so callers should not assume the write succeeded.
        /// </summary>
        private void Save()
        {
            try
            {
                SaveChanges(ReadonlyMode);
                if (EditableSaniObject != null)
                {
                    // The edited state is copied back only when an editable object exists; the
                    // read-only fallback with no editable object has nothing to copy.
                    OriginalSaniObject.Assing(EditableSaniObject);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("SaniObjectPropertiesForm::Save()", ex);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // All editors, the viewer, the list and the selection are reset so that the same
            // instance can show another object through ShowObject.
            base.OnClosing(e);
            m_geometryEditorControl.Clear();
            m_materialEditorControl.ClearMaterial();
            m_lightEditorControl.Clear();
            m_geomEffectEditorControl.ResetEditor();
            ((IObject3DViewer)m_viewer).ShowObject(null);
            m_objectPartsListView.Clear();
            m_objectPartsListButton.IsButtonChecked = false;
            m_buttonHighlightSelection.Checked = false;
            EditableSaniObject = null;
            OriginalSaniObject = null;
            PickedSelectedObjectParts = new List<ObjectPart>();
            // The external viewer is switched back to selection mode only when the form was not
            // opened from the browser.
            if (!IsRunFromBrowser && m_livingWallViewer != null)
            {
                m_livingWallViewer.ActivateSelectionMode();
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                SuspendLayout();
                UIManager.ResizeFormToScreen(this, 60, Screen.FromControl(this));
                // The form is sized to the screen first and then narrowed if it is too wide; for
                // example, a height of 800 allows at most 1040, so a width of 1200 becomes 1040.
                int maxWidth = Convert.ToInt32(Height * MaxWidthToHeightRatio);
                if (maxWidth < Width)
                {
                    Width = maxWidth;
                }
                CenterToScreen();
                ResumeLayout();
            }
        }

        /// <summary>
        /// Builds a cube with its centre at the object's minimum X and the box's centre Y and Z,
        /// with each side equal to the box size divided by 1.7 (a box 170 wide gives 100). It
        /// subtracts the cube from a clone of the original's geometry and only displays the result,
        /// changing no flag or saved data.
        /// </summary>
        private void OnCutWithSelectedSolid(object sender, EventArgs e)
        {
            CSG csg = new CSG();
            csg.sphere(new CSGVector(0f, 0f, 0f), 500d, 30d, 16d);
            string cylinderPath = Get.PritezaSettings.PritezaDataPath + "\\3dengine\\cylinder.obj";
            Object3D cylinder = Get.OperationManager.Execute("void Irrlicht3DView::ImportObject3D(string)", new object[] { cylinderPath }) as Object3D;
            Object3D geometry = OriginalSaniObject.BuildGeometry(false);
            geometry.CenterObject();
            BoundingBox box = geometry.CalculateBoundingBox();
            CSG cube = csg.cube(new CSGVector(box.MinX, box.CenterPoint.Y, box.CenterPoint.Z), (float)(box.SizeX / 1.7), (float)(box.SizeY / 1.7), (float)(box.SizeZ / 1.7));
            CSG.ConvertObject3DToCSGCollection(cylinder);
            Object3D result = CSG.Subtract(geometry.Clone(), cube);
            ((IObject3DViewer)m_viewer).ShowObject(result);
        }

        /// <summary>
        /// Centres both the object and an imported cylinder, moves the cylinder to the object's
        /// bounding-box centre, subtracts the cylinder's first solid from a clone, and only
        /// displays the result. Nothing is saved.
        /// </summary>
        private void OnCreateNewHole(object sender, EventArgs e)
        {
            string cylinderPath = Get.PritezaSettings.PritezaDataPath + "\\3dengine\\cylinder.obj";
            Object3D cylinder = Get.OperationManager.Execute("void Irrlicht3DView::ImportObject3D(string)", new object[] { cylinderPath }) as Object3D;
            Object3D geometry = OriginalSaniObject.BuildGeometry(false);
            geometry.CenterObject();
            BoundingBox box = geometry.CalculateBoundingBox();
            cylinder.CenterObject();
            Matrix4D transform = new Matrix4D();
            transform.Translate(box.CenterPoint.X, box.CenterPoint.Y, box.CenterPoint.Z);
            cylinder.CompileTransform(transform);
            List<CSG> cylinderSolids = CSG.ConvertObject3DToCSGCollection(cylinder);
            Object3D result = CSG.Subtract(geometry.Clone(), cylinderSolids[0]);
            ((IObject3DViewer)m_viewer).ShowObject(result);
        }

        /// <summary>
        /// Collapsing the list also turns highlight off and empties the selection, so the redraw
        /// shows the plain object.
        /// </summary>
        private void OnObjectPartsListCollapsed(object sender)
        {
            m_objectPartsListButton.IsButtonChecked = false;
            m_buttonHighlightSelection.Checked = false;
            m_buttonHighlightSelection.Visible = false;
            PickedSelectedObjectParts.Clear();
            RefreshGeometry();
        }

        private void OnObjectPartsListButtonChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            m_panelRight.Visible = true;
            m_splitterRight.Visible = true;
            // The splitter is brought to the front so that docking keeps it between the viewer and
            // the list panel.
            m_splitterRight.BringToFront();
            m_elementHostForObjectPartListViewButton.Visible = false;
            m_buttonHighlightSelection.Visible = true;
            // The list is filled only the first time its previews are needed; afterwards the
            // existing items are kept.
            if (!m_objectPartsListView.AreImagePreviewsLoaded)
            {
                m_objectPartsListView.Fill(EditableSaniObject);
            }
            // The selection made while the list was closed is shown in it.
            if (PickedSelectedObjectParts.Count > 0)
            {
                m_objectPartsListView.SetSelectedItem(PickedSelectedObjectParts[0]);
            }
        }

        private void OnObjectPartsListButtonUnchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            m_panelRight.Visible = false;
            m_splitterRight.Visible = false;
            m_elementHostForObjectPartListViewButton.Visible = true;
            m_buttonHighlightSelection.Visible = false;
            m_panelRight.Update();
        }

        /// <summary>
        /// A null list is ignored; an empty list clears the selection and passes it to the current
        /// tab's editor.
        /// </summary>
        private void OnSelectedObjectPartsChanged(object sender, List<ObjectPartListViewItem> selectedItems)
        {
            if (selectedItems != null)
            {
                using (new WaitCursor())
                {
                    PickedSelectedObjectParts = selectedItems.Select(item => item.ObjectPart).ToList();
                    // A redraw is needed only in highlight mode, where the selection decides which
                    // parts are drawn as wireframe.
                    if (m_buttonHighlightSelection.Checked)
                    {
                        RefreshGeometry();
                    }
                    if (m_tabControlObjectProperties.SelectedTab == m_tabPageMaterialEditor)
                    {
                        m_materialEditorControl.ShowObjectParts(PickedSelectedObjectParts);
                        return;
                    }
                    if (m_tabControlObjectProperties.SelectedTab == m_tabPageGeometryEditor)
                    {
                        m_geometryEditorControl.SetEditPartsMode(true);
                        m_geometryEditorControl.SetObjectParts(EditableSaniObject, PickedSelectedObjectParts);
                        return;
                    }
                    if (m_tabControlObjectProperties.SelectedTab == m_tabPageLightEditor)
                    {
                        m_lightEditorControl.SelectObjectParts(PickedSelectedObjectParts);
                        return;
                    }
                    if (m_tabControlObjectProperties.SelectedTab == m_tabPageGeomEffect)
                    {
                        m_geomEffectEditorControl.SelectParts(PickedSelectedObjectParts);
                    }
                }
            }
        }

        /// <summary>
        /// Works on a clone, so highlight materials never reach the editable object or the
        /// database.
        /// </summary>
        private void PrepareSelectionObject()
        {
            EditableSaniObjectForSelection = EditableSaniObject.Clone();
            // The clone's variation dictionary is cleared and refilled from the working copy, so
            // it holds the same entries as separate items.
            EditableSaniObjectForSelection.SelectedVariationIDs.Clear();
            foreach (KeyValuePair<uint, uint> variation in EditableSaniObject.SelectedVariationIDs)
            {
                EditableSaniObjectForSelection.SelectedVariationIDs.Add(variation.Key, variation.Value);
            }
            // Rendering mode 0 makes hidden parts fully transparent; any other mode leaves them
            // faintly visible.
            bool transparent = Get.PritezaSettings.CurrentUserSettings.RenderingMode == 0;
            foreach (ObjectPart part in EditableSaniObjectForSelection.ObjectParts)
            {
                // Every part that is not selected gets the highlight material; with no selection,
                // every part does. For example, with parts A, B and C and only B selected, A and C
                // become black wireframe.
                if (PickedSelectedObjectParts.Count <= 0 || !PickedSelectedObjectParts.Any(picked => part.ObjectPartID == picked.ObjectPartID))
                {
                    // For variation-driven parts, the clone's material group is detached from its
                    // variation by setting its ID to 0. Then each unselected part of that group
                    // gets the highlight material, and the outer step is skipped for this part.
                    if (m_saniObjectVariationControl.HasVariations)
                    {
                        ObjectPartGroup group = EditableSaniObjectForSelection.GetMaterialObjectPartGroup(part);
                        if (group != null && group.VariationGroupID != 0)
                        {
                            group.VariationGroupID = 0;
                            foreach (ObjectPart groupPart in group.ObjectParts)
                            {
                                if (PickedSelectedObjectParts.Count <= 0 || !PickedSelectedObjectParts.Any(picked => groupPart.ObjectPartID == picked.ObjectPartID))
                                {
                                    SetSelectionMaterial(transparent, groupPart);
                                }
                            }
                            continue;
                        }
                    }
                    SetSelectionMaterial(transparent, part);
                }
            }
        }

        private void SetSelectionMaterial(bool transparent, ObjectPart part)
        {
            Material material = new Material(Color.Black);
            // Transparency is 1 for the transparent rendering mode and 0.1 otherwise, always with
            // a black wireframe material.
            material.Transparency = transparent ? 1f : 0.1f;
            material.SetParameter("Wireframe", true);
            part.SaniMaterial.Material = material;
        }

        /// <summary>
        /// Returns null for a null object, which ShowGeometry ignores. Editable objects are built
        /// with references to their object parts; read-only ones use the plain build.
        /// </summary>
        private Object3D BuildObjectGeometry(EditableSaniObject saniObject, bool fullGeometry = false)
        {
            if (saniObject == null)
            {
                return null;
            }
            if (!saniObject.DBInfo.ReadOnly && !ReadonlyMode)
            {
                return saniObject.BuildGeometryWithReferenceToObjectPart(fullGeometry);
            }
            return saniObject.BuildGeometry(fullGeometry);
        }

        private void OnHighlightSelection_CheckedChanged(object sender, EventArgs e)
        {
            // The icon reflects the new checked state before the redraw.
            m_buttonHighlightSelection.Icon = m_buttonHighlightSelection.Checked ? Get.SkinManager.GetIconById("Main\\HighligtSelection.ico", 24) : Get.SkinManager.GetIconById("Main\\HighligtSelectionOff.ico", 24);
            RefreshGeometry();
        }

        private void OnSelectedLightItemChanged(ObjectPart part)
        {
            // Syncs the list and the selection only while the list is open; otherwise the light
            // editor's choice stays local to it.
            if (part != null && m_objectPartsListButton != null && m_objectPartsListButton.IsButtonChecked)
            {
                m_objectPartsListView.SetSelectedItem(part);
                PickedSelectedObjectParts = new List<ObjectPart> { part };
                if (m_buttonHighlightSelection.Checked)
                {
                    RefreshGeometry();
                }
            }
        }

        private void OnViewerDragDrop(object sender, DragEventArgs e)
        {
            // DragEventArgs gives screen coordinates, so they are converted to viewer coordinates
            // before the hit test.
            Point point = m_viewer.PointToClient(new Point(e.X, e.Y));
            MaterialObejct3D hitObject = m_viewer.GetObjectAt(point.X, point.Y, new List<Type>()) as MaterialObejct3D;
            if (hitObject != null)
            {
                MaterialObject libraryMaterial = e.Data.GetData(typeof(MaterialObject)) as MaterialObject;
                if (libraryMaterial != null)
                {
                    // The drop goes through the normal pick path first, so the hit part becomes
                    // the selection before the material editor receives the library material.
                    ApplyLibraryMaterial(hitObject, libraryMaterial);
                }
            }
        }

        private void ApplyLibraryMaterial(MaterialObejct3D hitObject, MaterialObject libraryMaterial)
        {
            using (new WaitCursor())
            {
                OnPickObject(hitObject);
                m_materialEditorControl.ShowLibraryMaterial(libraryMaterial);
            }
        }

        private void OnViewerDragOver(object sender, DragEventArgs e)
        {
            // Drag-over uses the current cursor position for the hit test instead of the event
            // coordinates.
            Point point = m_viewer.PointToClient(Cursor.Position);
            MaterialObejct3D hitObject = m_viewer.GetObjectAt(point.X, point.Y, new List<Type>()) as MaterialObejct3D;
            if (hitObject != null)
            {
                ObjectPart hitPart = hitObject.Tag as ObjectPart;
                // In highlight mode only selected parts accept a drop; with highlight off, any
                // material object does, and empty space never does.
                if (m_buttonHighlightSelection.Checked && hitPart != null && PickedSelectedObjectParts.Any(picked => picked.ObjectPartID == hitPart.ObjectPartID))
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
                e.Effect = DragDropEffects.None;
                if (!m_buttonHighlightSelection.Checked)
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void OnOpenClose(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // Each click flips between opened and closed. The geometry is built from a clone
                // of the working copy, so the animation state is shown without changing the
                // editable object or any flag.
                m_isOpened = !m_isOpened;
                Object3D geometry = SanitaryGeometryBuilder.BuildObject3DGroup(new SaniObjectData(EditableSaniObject.Clone()), !m_isOpened);
                ShowGeometry(geometry);
            }
        }
    }
}
