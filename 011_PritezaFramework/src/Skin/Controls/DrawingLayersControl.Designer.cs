using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Output;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Document.Thumbnails;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;

namespace Priteza.Framework.Skin.Controls
{
    public class DrawingLayersControl : UserControl
    {
        public DrawingLayersControl()
        {
            InitializeMoreControls();
            InitListItems();
            m_buttonMore.Visible = false;

            m_listItems = InitList(m_groupBoxParallelProjection);
            m_listItemsWalls = InitList(m_groupBoxWallLayers);
            m_listItemsApertures = InitList(m_groupBoxApertureLayers);
            m_listItemsSanitary = InitList(m_groupBoxSanitaryLayers);
            m_listItemsTile = InitList(m_groupBoxTileLayers);
            m_listItemsElectrical = InitList(m_groupBoxOutputLayers);
        }

        private void MyInit()
        {
            UpdateIcons();
            UpdatePopUpsParents();

            Get.SkinManager.SkinThemeChanged += OnSkinChanged;
            DrawingLayers.ObjectReferencesControl.ObjectReferenceTypeChanged += TryCheckSaniReference;
        }

        private void OnSkinChanged(object sender, EventArgs e)
        {
            UpdateIcons();
        }

        private void UpdateIcons()
        {
            m_iconMore = Get.SkinManager.GetIconById(@"Main\arrow_up.ico", 16);
            m_iconMoreMouseOver = null;
            m_buttonMore.Icon = m_iconMore;
            m_buttonMore.IconMouseOver = m_iconMoreMouseOver;

            m_iconLess = Get.SkinManager.GetIconById(@"Main\arrow_do.ico", 16);
            m_iconLessMouseOver = null;
            m_itemTileGrid.Icon = Get.SkinManager.GetIconById(@"Main\ShowTileGrid.ico", 24);
            m_itemTileTexture.Icon = Get.SkinManager.GetIconById(@"Tiling\paintTextured.ico", 24);
            m_itemTileCuts.Icon = Get.SkinManager.GetIconById(@"Tiling\paintFilled.ico", 24);
            m_itemTileCutsOutline.Icon = Get.SkinManager.GetIconById(@"Tiling\tileOutline.ico", 24);
            m_itemTileStartingPoint.Icon = Get.SkinManager.GetIconById(@"Tiling\PaintStartingPoint.ico", 24);
            m_itemTileIndices.Icon = Get.SkinManager.GetIconById(@"Tiling\PaintTileIndices.ico", 24);
            m_itemTileOffcutReusage.Icon = Get.SkinManager.GetIconById(@"Tiling\TileOffcutReusage.ico", 24);
            m_itemAdjoiningSurfaces.Icon = Get.SkinManager.GetIconById(@"Tiling\AdjoiningSurfaces.ico", 24);

            m_itemRegionTexture.Icon = Get.SkinManager.GetIconById(@"Tiling\RegionTextured.ico", 24);
            m_itemRegion.Icon = Get.SkinManager.GetIconById(@"Main\ShowRegions.ico", 24);
            m_itemRegionArea.Icon = Get.SkinManager.GetIconById(@"Main\RegionArea.ico", 24);
            m_itemTechnicalRegion.Icon = Get.SkinManager.GetIconById(@"Main\technicalRegions.ico", 24);
            m_itemElectricLayer.Icon = Get.SkinManager.GetIconById(@"Main\ElectricLayer.ico", 24);

            m_itemObjectAccessArea.Icon = Get.SkinManager.GetIconById(@"Main\AccessibilityArea.ico", 24);
            m_itemObjectTexture.Icon = Get.SkinManager.GetIconById(@"Sanitary\SanitaryTexture.ico", 24);
            m_itemObjectOutline.Icon = Get.SkinManager.GetIconById(@"Sanitary\SanitaryOutline.ico", 24);
            m_itemObjectBounds.Icon = Get.SkinManager.GetIconById(@"Sanitary\SanitaryBounds.ico", 24);
            m_itemObjectIndices.Icon = Get.SkinManager.GetIconById(@"Sanitary\SanitaryIndices.ico", 24);
            m_itemRoomAccessories.Icon = Get.SkinManager.GetIconById(@"Sanitary\Accessories.ico", 24);
            m_itemRoomDecorations.Icon = Get.SkinManager.GetIconById(@"Sanitary\Decorations.ico", 24);
            m_itemParallelProjection.Icon = Get.SkinManager.GetIconById(@"Main\ParallelProjection.ico", 24);

            m_itemDimensions.Icon = Get.SkinManager.GetIconById(@"Main\drawDimensions.ico", 24);
            m_itemElevationMarks.Icon = Get.SkinManager.GetIconById(@"Main\ElevationMarks.ico", 24);
            m_itemLabelsSymbols.Icon = Get.SkinManager.GetIconById(@"Main\PaintSymbols.ico", 24);
            m_itemWallMuralIndices.Icon = Get.SkinManager.GetIconById(@"Main\PaintMuralIndices.ico", 24);
            m_itemApertureFilling.Icon = Get.SkinManager.GetIconById(@"Main\PaintDWTexture.ico", 24);
            m_itemApertureTexture.Icon = Get.SkinManager.GetIconById(@"Main\PaintDWTexture.ico", 24);

            m_itemWallsOutline.Icon = Get.SkinManager.GetIconById(@"Main\WallsOutline.ico", 24);
            m_itemTileReference.Icon = Get.SkinManager.GetIconById(@"Main\TileReferenceImages.ico", 24);
            m_itemSaniReference.Icon = Get.SkinManager.GetIconById(@"Main\SaniReferenceImages.ico", 24);
            m_itemLabelsAndFrame.Icon = Get.SkinManager.GetIconById(@"Main\OutputPageBordersFrame.ico", 24);
        }

        private void MyInit2()
        {
            m_parallelProjectionControl = ParallelProjectionMaker.GetView3DPropertiesControl();

            if (m_parallelProjectionControl == null)
                return;

            m_parallelProjectionControl.SetParent(Parent);
            m_parallelProjectionControl.SetShowButton(m_itemParallelProjection.SettingsButton);
            m_parallelProjectionControl.PropertiesChanged += ParallelProjectionControl_PropertiesChanged;
            m_parallelProjectionControl.TransparencyChanged += ParallelProjectionControl_TransparencyChanged;
        }

        protected override void OnLoad(EventArgs e)
        {
            if (m_needInit)
            {
                MyInit();
                m_needInit = false;
            }

            base.OnLoad(e);
        }

        private List<AdvancedItemControl> InitList(GroupBox groupBoxLayers)
        {
            List<AdvancedItemControl> list = new List<AdvancedItemControl>();

            foreach (Control item in groupBoxLayers.Controls)
            {
                AdvancedItemControl advancedItemControl = item as AdvancedItemControl;

                if (advancedItemControl != null)
                    list.Add(advancedItemControl);
            }

            return list;
        }

        private void InitListItems()
        {
            m_itemParallelProjection.Tag = DrawingLayersTypes.Drawing3D;
            m_itemWallsOutline.Tag = DrawingLayersTypes.WallProjection;
            m_itemApertureFilling.Tag = DrawingLayersTypes.Apertures;
            m_itemApertureTexture.Tag = DrawingLayersTypes.ApertureDetails;

            m_itemObjectBounds.Tag = DrawingLayersTypes.ObjectBounds;
            m_itemRoomAccessories.Tag = DrawingLayersTypes.Accessories;
            m_itemRoomDecorations.Tag = DrawingLayersTypes.Decorations;
            m_itemObjectAccessArea.Tag = DrawingLayersTypes.AccessibilityArea;
            m_itemObjectTexture.Tag = DrawingLayersTypes.ObjectTexture;

            m_itemObjectOutline.Tag = DrawingLayersTypes.ObjectOutline;
            m_itemObjectIndices.Tag = DrawingLayersTypes.ObjectIndices;
            m_itemRegionArea.Tag = DrawingLayersTypes.RegionArea;
            m_itemRegion.Tag = DrawingLayersTypes.Region;
            m_itemTechnicalRegion.Tag = DrawingLayersTypes.TechnicalRegion;
            m_itemRegionTexture.Tag = DrawingLayersTypes.RegionTexture;

            m_itemTileGrid.Tag = DrawingLayersTypes.TileGrid;
            m_itemTileTexture.Tag = DrawingLayersTypes.TileTexture;
            m_itemTileCuts.Tag = DrawingLayersTypes.TilePaint;
            m_itemTileCutsOutline.Tag = DrawingLayersTypes.TileOutline;
            m_itemTileStartingPoint.Tag = DrawingLayersTypes.TileStartingPoint;
            m_itemTileIndices.Tag = DrawingLayersTypes.TileIndices;
            m_itemTileOffcutReusage.Tag = DrawingLayersTypes.TileOffcutReusage;
            m_itemAdjoiningSurfaces.Tag = DrawingLayersTypes.AdjoiningSurfaces;

            m_itemDimensions.Tag = DrawingLayersTypes.Dimensions;
            m_itemLabelsSymbols.Tag = DrawingLayersTypes.LabelsSymbols;
            m_itemElevationMarks.Tag = DrawingLayersTypes.ElevationMarks;
            m_itemWallMuralIndices.Tag = DrawingLayersTypes.Indices;

            m_itemLabelsAndFrame.Tag = DrawingLayersTypes.LabelsAndFrame;
            m_itemTileReference.Tag = DrawingLayersTypes.TileReferenceImage;
            m_itemSaniReference.Tag = DrawingLayersTypes.ObjectOutputReferenceImage;
            m_itemLegend.Tag = DrawingLayersTypes.LegendOutput;
        }

        public void Show(Point locationOnScreen)
        {
            Form activeForm = Form.ActiveForm;
            Parent = activeForm?.Owner ?? activeForm;

            if (Parent == null)
                return;

            UpdatePopUpsParents();

            SendToBack();
            Visible = true;
            UpdateUI();

            Point locationOnParent = Parent.PointToClient(new Point(locationOnScreen.X - Width, locationOnScreen.Y - Height));

            if (locationOnParent.Y < 0)
            {
                Height += locationOnParent.Y;
                AutoScroll = true;
            }
            else
            {
                AutoScroll = false;
            }

            Location = Parent.PointToClient(new Point(locationOnScreen.X - Width, locationOnScreen.Y - Height));

            Get.OperationManager.Execute("void RoomEditor::HideVariationsPanel()");

            BringToFront();
            base.Show();
            Focus();
        }

        private void UpdatePopUpsParents()
        {
            // 3D properties
            if (m_parallelProjectionControl != null)
                m_parallelProjectionControl.SetParent(Parent);

            DimensionCategoriesControl.SetParent(Parent);
            DimensionCategoriesControl.SetShowButton(m_itemDimensions.SettingsButton);

            AccessibleAreaPropertiesControl.SetParent(Parent);
            AccessibleAreaPropertiesControl.SetShowButton(m_itemObjectAccessArea.SettingsButton);

            ObjectReferencesControl.SetParent(Parent);
            ObjectReferencesControl.SetShowButton(m_itemSaniReference.SettingsButton);
        }

        public void SetWorkView(PritezaView workView)
        {
            m_view = workView;
            UpdateUI();
        }

        private void UpdateUI()
        {
            if (m_view == null)
            {
                UpdateItems(null, null);

                if (m_parallelProjectionControl != null)
                    m_parallelProjectionControl.Properties = null;
            }
            else
            {
                if (m_view.ActiveDrawingLayers.View3DProperties == null)
                    m_view.ActiveDrawingLayers.View3DProperties = ParallelProjectionMaker.GetCurrentProperties3D();

                if (m_parallelProjectionControl == null)
                    MyInit2();

                if (m_parallelProjectionControl != null)
                    m_parallelProjectionControl.Properties = m_view.ActiveDrawingLayers.View3DProperties;

                UpdateItems(m_view.ChangeableDrawingLayerTypes, m_view.ActiveDrawingLayers.Types);
            }
        }

        private void UpdateItems(HashSet<DrawingLayersTypes> allowedTypes, HashSet<DrawingLayersTypes> activeTypes)
        {
            m_isUpdatingUI = true;
            InitList2Items();
            m_isUpdatingUI = false;

            if (Priteza.Datamodel.Output.DrawingLayers.AreEmptyTypes(allowedTypes) && !m_groupBoxLabelsAndFrame.Visible)
            {
                Visible = false;
                Height = 0;
                return;
            }

            m_isUpdatingUI = true;

            allowedTypes = allowedTypes ?? new HashSet<DrawingLayersTypes>();
            activeTypes = activeTypes ?? new HashSet<DrawingLayersTypes>();

            if (!m_isMore && m_view != null)
            {
                allowedTypes = new HashSet<DrawingLayersTypes>();

                foreach (DrawingLayersTypes item in m_view.MainDrawingLayerTypes)
                    allowedTypes.Add(item);
            }

            //------------ Output layers
            UpdateItems(m_groupBoxOutputLayers, m_listItemsElectrical, allowedTypes, activeTypes);

            //------------ Sanitary layers
            UpdateItems(m_groupBoxSanitaryLayers, m_listItemsSanitary, allowedTypes, activeTypes);

            //------------ Tile layers
            UpdateItems(m_groupBoxTileLayers, m_listItemsTile, allowedTypes, activeTypes);

            //------------ Apertures layers
            UpdateItems(m_groupBoxApertureLayers, m_listItemsApertures, allowedTypes, activeTypes);

            //------------ Walls layers
            UpdateItems(m_groupBoxWallLayers, m_listItemsWalls, allowedTypes, activeTypes);

            //------------ Parallel projection layers
            UpdateItems(m_groupBoxParallelProjection, m_listItems, allowedTypes, activeTypes);

            int height = Controls.Cast<Control>().Where(x => x.Visible).Sum(control => control.Height);
            Height = height;
            m_isUpdatingUI = false;
        }

        private void UpdateItems(GroupBox groupBox, List<AdvancedItemControl> items, HashSet<DrawingLayersTypes> allowedTypes, HashSet<DrawingLayersTypes> activeTypes)
        {
            groupBox.BringToFront();
            groupBox.Visible = true;

            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].Tag == null)
                    Load_Output_Item(items[i]);
                else
                {
                    Load_Main_Output(allowedTypes, activeTypes, items[i]);
                }
            }

            int height = groupBox.Controls.Cast<Control>().Where(x => x.Visible).Sum(control => control.Height);

            if (height == 0)
            {
                groupBox.Visible = false;
                return;
            }

            groupBox.Height = height + 20;
        }

        private void InitList2Items()
        {
            bool currentOutputMode = Get.UIManager.WorkMode == WorkModes.OutputPlan;

            m_groupBoxLabelsAndFrame.BringToFront();
            m_groupBoxLabelsAndFrame.Visible = true;

            DrawingLayersTypes type = DrawingLayersTypes.LabelsAndFrame;
            m_itemLabelsAndFrame.Checked = ViewDrawingConfiguration.OutputActiveDrawingLayerTypes.Contains(type);

            m_itemSaniReference.Checked = ViewDrawingConfiguration.OutputActiveDrawingLayerTypes.Contains(DrawingLayersTypes.ObjectOutputReferenceImage)
                                          || ViewDrawingConfiguration.OutputActiveDrawingLayerTypes.Contains(DrawingLayersTypes.AccessoriesOutputReferenceImage);

            if (ViewDrawingConfiguration.OutputActiveDrawingLayerTypes.Contains(DrawingLayersTypes.AccessoriesOutputReferenceImage))
                m_itemSaniReference.Tag = DrawingLayersTypes.AccessoriesOutputReferenceImage;
            else
                m_itemSaniReference.Tag = DrawingLayersTypes.ObjectOutputReferenceImage;

            type = DrawingLayersTypes.TileReferenceImage;
            m_itemTileReference.Checked = ViewDrawingConfiguration.OutputActiveDrawingLayerTypes.Contains(type);

            type = DrawingLayersTypes.LegendOutput;
            m_itemLegend.Checked = ViewDrawingConfiguration.OutputActiveDrawingLayerTypes.Contains(type);

            ItemSaniReference_Init();
            m_itemTileReference.Visible = Get.CurrentCustomPage == null;
            m_itemSaniReference.Visible = Get.CurrentCustomPage == null;

            AssociatedMode am = DraftElementManager.GetAssociatedMode();
            m_itemLegend.Visible = Get.CurrentCustomPage == null && am != null && am.ViewMode == 16384;
            m_groupBoxLabelsAndFrame.Visible = currentOutputMode;

            if (currentOutputMode)
            {
                int height = m_itemLabelsAndFrame.Height + 20;

                if (m_itemTileReference.Visible)
                    height += 2 * m_itemTileReference.Height;

                if (m_itemLegend.Visible)
                    height += m_itemLegend.Height;

                m_groupBoxLabelsAndFrame.Height = height;
            }
        }

        private void ItemSaniReference_Init()
        {
            AssociatedMode am = DraftElementManager.GetAssociatedMode();
            m_itemSaniReference.Enabled = am != null && (am.WorkModeCategory == 16 || am.ViewMode == 16384 && am.Object is Room);
            m_itemTileReference.Enabled = am != null && am.WorkModeCategory == 32;
        }

        private void Load_Output_Item(AdvancedItemControl item)
        {
            item.BringToFront();

            if (item == m_itemElectricLayer)
            {
                bool visible = m_view != null && m_view.ActiveDrawingLayers.EnabledElectricalPlan;
                item.Checked = visible;
                item.Visible = PritezaView.OutputMode && DraftElementManager.GetAssociatedMode()?.WorkModeCategory == 16;
            }
        }

        private void Load_Main_Output(HashSet<DrawingLayersTypes> allowedTypes, HashSet<DrawingLayersTypes> activeTypes, AdvancedItemControl item)
        {
            DrawingLayersTypes type = (DrawingLayersTypes) item.Tag;
            item.BringToFront();
            item.Visible = allowedTypes.Contains(type);
            item.Checked = activeTypes.Contains(type);

            if (!item.Visible)
                return;

            if (type == DrawingLayersTypes.Apertures || type == DrawingLayersTypes.ApertureDetails)
            {
                if (Get.CurAperture == null || type == DrawingLayersTypes.Apertures)
                    item.Visible = false;
            }
            else if (IsSanitaryLayer(type) && Get.CurRoomObject == null)
                item.Visible = false;
        }

        private bool IsSanitaryLayer(DrawingLayersTypes type)
        {
            if (type == DrawingLayersTypes.ObjectOutline)
                return true;

            if (type == DrawingLayersTypes.ObjectTexture)
                return true;

            if (type == DrawingLayersTypes.ObjectIndices)
                return true;

            if (type == DrawingLayersTypes.AccessibilityArea)
                return true;

            return false;
        }

        #region Events

        private void m_itemParallelProjection_CheckedChanged(object sender, EventArgs e)
        {
            if (m_isUpdatingUI)
                return;

            m_view.SetActiveLayer(DrawingLayersTypes.Drawing3D, m_itemParallelProjection.Checked);
        }

        private void ParallelProjectionControl_PropertiesChanged(object sender, EventArgs e)
        {
            if (m_view == null || m_parallelProjectionControl?.Properties == null)
                return;

            m_view.ActiveDrawingLayers.PerformParallelProjectionSettingsChanged();
            m_view.SetPicture3DProperties(m_parallelProjectionControl.Properties, m_itemParallelProjection.Checked, clearImage: true);
        }

        public void PerformProperties3DControlPropertiesChanged(object sender)
        {
            ParallelProjectionControl_PropertiesChanged(sender, EventArgs.Empty);
        }

        private void ParallelProjectionControl_TransparencyChanged(object sender, EventArgs e)
        {
            m_view.SetPicture3DProperties(m_parallelProjectionControl.Properties, m_itemParallelProjection.Checked, clearImage: false);
        }

        private void m_buttonMore_Click(object sender, EventArgs e)
        {
            m_isMore = !m_isMore;
            m_buttonMore.Text = m_isMore ? FrameworkStrings.LESS : FrameworkStrings.MORE;
            m_buttonMore.Icon = m_isMore ? m_iconLess : m_iconMore;
            m_buttonMore.IconMouseOver = m_isMore ? m_iconLessMouseOver : m_iconMoreMouseOver;

            int previousHeight = Height;
            UpdateItems(m_view.ChangeableDrawingLayerTypes, m_view.ActiveDrawingLayers.Types);
            Location = new Point(Location.X, Location.Y - Height + previousHeight);
        }

        private void LayerItem_CheckedChanged(object sender, EventArgs e)
        {
            if (m_isUpdatingUI)
                return;

            AdvancedItemControl control = (AdvancedItemControl) sender;
            DrawingLayersTypes type = (DrawingLayersTypes) control.Tag;

            m_view.SetActiveLayer(type, control.Checked);

            m_isUpdatingUI = true;

            if (type == DrawingLayersTypes.RegionTexture && control.Checked)
                m_itemRegion.Checked = true;
            else if (type == DrawingLayersTypes.RegionArea && control.Checked)
                m_itemRegion.Checked = true;

            m_isUpdatingUI = false;
        }

        private void LayerItemOutput_CheckedChanged(object sender, EventArgs e)
        {
            if (m_isUpdatingUI)
                return;

            AdvancedItemControl control = (AdvancedItemControl) sender;
            DrawingLayersTypes type = (DrawingLayersTypes) control.Tag;

            if (control.Checked)
                ViewDrawingConfiguration.OutputActiveDrawingLayerTypes.Add(type);
            else
                ViewDrawingConfiguration.OutputActiveDrawingLayerTypes.Remove(type);

            if (type == DrawingLayersTypes.ObjectOutputReferenceImage || type == DrawingLayersTypes.AccessoriesOutputReferenceImage)
            {
                if (control.Checked)
                {
                    ViewDrawingConfiguration.OutputActiveDrawingLayerTypes.Add(type);

                    if (type == DrawingLayersTypes.AccessoriesOutputReferenceImage)
                        ViewDrawingConfiguration.OutputActiveDrawingLayerTypes.Remove(DrawingLayersTypes.ObjectOutputReferenceImage);
                    else
                        ViewDrawingConfiguration.OutputActiveDrawingLayerTypes.Remove(DrawingLayersTypes.AccessoriesOutputReferenceImage);
                }
                else
                    ViewDrawingConfiguration.OutputActiveDrawingLayerTypes.Remove(type);

                if (!control.Checked)
                    m_itemObjectIndices.Checked = false;

                if (control.Checked || type == DrawingLayersTypes.ObjectOutputReferenceImage)
                    m_itemObjectIndices.Checked = control.Checked;
            }

            ViewDrawingConfiguration.OutputDrawingLayerTypesChanged.Invoke(type, control.Checked);
        }

        private void TryCheckSaniReference(DrawingLayersTypes type, bool check)
        {
            if (m_isUpdatingUI)
                return;

            if (check)
                m_itemSaniReference.Tag = type;

            m_itemSaniReference.Checked = check;
            LayerItemOutput_CheckedChanged(m_itemSaniReference, EventArgs.Empty);
        }

        private void ElectricLayerItem_CheckedChanged(object sender, EventArgs e)
        {
            if (m_isUpdatingUI)
                return;

            m_view.ActiveDrawingLayers.EnabledElectricalPlan = m_itemElectricLayer.Checked;
            m_view.HardInvalidate();
            m_view.Update();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (!Visible)
            {
                DimensionCategoriesControl.Hide();
                AccessibleAreaPropertiesControl.Hide();
                ObjectReferencesControl.Hide();

                if (m_parallelProjectionControl != null)
                    m_parallelProjectionControl.HideControl();
            }
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeMoreControls()
        {
            this.components = new System.ComponentModel.Container();
            this.m_buttonMore = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_groupBoxParallelProjection = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_itemParallelProjection = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_groupBoxApertureLayers = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_itemApertureTexture = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemApertureFilling = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_groupBoxSanitaryLayers = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_itemObjectAccessArea = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemRoomDecorations = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemRoomAccessories = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemObjectTexture = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemObjectOutline = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemObjectBounds = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemObjectIndices = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_groupBoxTileLayers = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_itemRegionArea = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemTileOffcutReusage = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemTileTexture = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemRegion = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemTechnicalRegion = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemRegionTexture = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemTileCutsOutline = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemTileCuts = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemAdjoiningSurfaces = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemTileStartingPoint = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemTileGrid = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemTileIndices = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_groupBoxOutputLayers = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_itemElectricLayer = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemWallMuralIndices = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemElevationMarks = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemLabelsSymbols = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemDimensions = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_groupBoxButtonMore = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_groupBoxLabelsAndFrame = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_itemTileReference = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemSaniReference = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemLegend = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_itemLabelsAndFrame = new Priteza.Framework.Skin.Controls.AdvancedItemControl();
            this.m_groupBoxWallLayers = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_itemWallsOutline = new Priteza.Framework.Skin.Controls.AdvancedItemControl();

            this.m_groupBoxParallelProjection.SuspendLayout();
            this.m_groupBoxApertureLayers.SuspendLayout();
            this.m_groupBoxSanitaryLayers.SuspendLayout();
            this.m_groupBoxTileLayers.SuspendLayout();
            this.m_groupBoxOutputLayers.SuspendLayout();
            this.m_groupBoxButtonMore.SuspendLayout();
            this.m_groupBoxLabelsAndFrame.SuspendLayout();
            this.m_groupBoxWallLayers.SuspendLayout();

            this.SuspendLayout();
            // 
            // m_buttonMore
            // 
            this.m_buttonMore.AdvancedMode = false;
            this.m_buttonMore.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right;
            this.m_buttonMore.AutoCheck = false;
            this.m_buttonMore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonMore.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonMore.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonMore.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonMore.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonMore.Checked = false;
            this.m_buttonMore.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonMore.Description = "";
            this.m_buttonMore.DisabledIcon = null;
            this.m_buttonMore.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonMore.Icon = null;
            this.m_buttonMore.IconMouseDown = null;
            this.m_buttonMore.IconMouseOver = null;
            this.m_buttonMore.IgnoreSkin = false;
            this.m_buttonMore.Location = new System.Drawing.Point(1, 1);
            this.m_buttonMore.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonMore.Name = "m_buttonMore";
            this.m_buttonMore.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonMore.ShowDialogIndicator = false;
            this.m_buttonMore.ShowSettingsIndicator = false;
            this.m_buttonMore.Size = new System.Drawing.Size(199, 0);
            this.m_buttonMore.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonMore.TabIndex = 0;
            this.m_buttonMore.Text = "More";
            this.m_buttonMore.TextAntiAlias = false;
            this.m_buttonMore.TextOffset = 0;
            this.m_buttonMore.UseVisualStyleBackColor = false;
            this.m_buttonMore.Visible = false;
            this.m_buttonMore.Click += new System.EventHandler(this.m_buttonMore_Click);

            // 
            // m_groupBoxParallelProjection
            // 
            this.m_groupBoxParallelProjection.BoldHeader = true;
            this.m_groupBoxParallelProjection.BottomBorderImage = null;
            this.m_groupBoxParallelProjection.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxParallelProjection.Controls.Add(this.m_itemParallelProjection);
            this.m_groupBoxParallelProjection.Dock = DockStyle.Top;
            this.m_groupBoxParallelProjection.DrawLeftLine = true;
            this.m_groupBoxParallelProjection.Location = new System.Drawing.Point(0, 1321);
            this.m_groupBoxParallelProjection.Margin = new Padding(0);
            this.m_groupBoxParallelProjection.Name = "m_groupBoxParallelProjection";
            this.m_groupBoxParallelProjection.Padding = new Padding(2, 0, 2, 0);
            this.m_groupBoxParallelProjection.Size = new System.Drawing.Size(200, 60);
            this.m_groupBoxParallelProjection.TabIndex = 0;
            this.m_groupBoxParallelProjection.TabStop = false;
            this.m_groupBoxParallelProjection.TextLocationX = 16;
            this.m_groupBoxParallelProjection.TopBorderImage = null;
            this.m_groupBoxParallelProjection.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_itemParallelProjection
            // 
            this.m_itemParallelProjection.Checked = false;
            this.m_itemParallelProjection.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemParallelProjection.Icon = null;
            this.m_itemParallelProjection.Location = new System.Drawing.Point(2, 10);
            this.m_itemParallelProjection.Margin = new Padding(0);
            this.m_itemParallelProjection.Name = "m_itemParallelProjection";
            this.m_itemParallelProjection.Size = new System.Drawing.Size(196, 40);
            this.m_itemParallelProjection.TabIndex = 0;
            this.m_itemParallelProjection.Text = "Parallel projection";
            this.m_itemParallelProjection.VisibleSettingsButton = false;
            this.m_itemParallelProjection.CheckedChanged += new System.EventHandler(this.m_itemParallelProjection_CheckedChanged);
            // 
            // m_groupBoxApertureLayers
            // 
            this.m_groupBoxApertureLayers.BoldHeader = true;
            this.m_groupBoxApertureLayers.BottomBorderImage = null;
            this.m_groupBoxApertureLayers.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxApertureLayers.Controls.Add(this.m_itemApertureTexture);
            this.m_groupBoxApertureLayers.Controls.Add(this.m_itemApertureFilling);
            this.m_groupBoxApertureLayers.Dock = DockStyle.Top;
            this.m_groupBoxApertureLayers.DrawLeftLine = true;
            this.m_groupBoxApertureLayers.Location = new System.Drawing.Point(0, 1161);
            this.m_groupBoxApertureLayers.Margin = new Padding(0);
            this.m_groupBoxApertureLayers.Name = "m_groupBoxApertureLayers";
            this.m_groupBoxApertureLayers.Padding = new Padding(2, 0, 2, 0);
            this.m_groupBoxApertureLayers.Size = new System.Drawing.Size(200, 100);
            this.m_groupBoxApertureLayers.TabIndex = 2;
            this.m_groupBoxApertureLayers.TabStop = false;
            this.m_groupBoxApertureLayers.TextLocationX = 16;
            this.m_groupBoxApertureLayers.TopBorderImage = null;
            this.m_groupBoxApertureLayers.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_itemApertureTexture
            // 
            this.m_itemApertureTexture.Checked = false;
            this.m_itemApertureTexture.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemApertureTexture.Icon = null;
            this.m_itemApertureTexture.Location = new System.Drawing.Point(2, 50);
            this.m_itemApertureTexture.Name = "m_itemApertureTexture";
            this.m_itemApertureTexture.Size = new System.Drawing.Size(196, 40);
            this.m_itemApertureTexture.TabIndex = 0;
            this.m_itemApertureTexture.Text = "Door/Window details";
            this.m_itemApertureTexture.VisibleSettingsButton = false;
            this.m_itemApertureTexture.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemApertureFilling
            // 
            this.m_itemApertureFilling.Checked = false;
            this.m_itemApertureFilling.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemApertureFilling.Icon = null;
            this.m_itemApertureFilling.Location = new System.Drawing.Point(2, 10);
            this.m_itemApertureFilling.Name = "m_itemApertureFilling";
            this.m_itemApertureFilling.Size = new System.Drawing.Size(196, 40);
            this.m_itemApertureFilling.TabIndex = 1;
            this.m_itemApertureFilling.Text = "Door/Window filling";
            this.m_itemApertureFilling.VisibleSettingsButton = false;
            this.m_itemApertureFilling.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_groupBoxSanitaryLayers
            // 
            this.m_groupBoxSanitaryLayers.BoldHeader = true;
            this.m_groupBoxSanitaryLayers.BottomBorderImage = null;
            this.m_groupBoxSanitaryLayers.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxSanitaryLayers.Controls.Add(this.m_itemObjectAccessArea);
            this.m_groupBoxSanitaryLayers.Controls.Add(this.m_itemRoomDecorations);
            this.m_groupBoxSanitaryLayers.Controls.Add(this.m_itemRoomAccessories);
            this.m_groupBoxSanitaryLayers.Controls.Add(this.m_itemObjectTexture);
            this.m_groupBoxSanitaryLayers.Controls.Add(this.m_itemObjectOutline);
            this.m_groupBoxSanitaryLayers.Controls.Add(this.m_itemObjectBounds);
            this.m_groupBoxSanitaryLayers.Dock = DockStyle.Top;
            this.m_groupBoxSanitaryLayers.DrawLeftLine = true;
            this.m_groupBoxSanitaryLayers.Location = new System.Drawing.Point(0, 481);
            this.m_groupBoxSanitaryLayers.Margin = new Padding(0);
            this.m_groupBoxSanitaryLayers.Name = "m_groupBoxSanitaryLayers";
            this.m_groupBoxSanitaryLayers.Padding = new Padding(2, 0, 2, 0);
            this.m_groupBoxSanitaryLayers.Size = new System.Drawing.Size(200, 260);
            this.m_groupBoxSanitaryLayers.TabIndex = 4;
            this.m_groupBoxSanitaryLayers.TabStop = false;
            this.m_groupBoxSanitaryLayers.TextLocationX = 16;
            this.m_groupBoxSanitaryLayers.TopBorderImage = null;
            this.m_groupBoxSanitaryLayers.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_itemObjectAccessArea
            // 
            this.m_itemObjectAccessArea.Checked = false;
            this.m_itemObjectAccessArea.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemObjectAccessArea.Icon = null;
            this.m_itemObjectAccessArea.Location = new System.Drawing.Point(2, 210);
            this.m_itemObjectAccessArea.Name = "m_itemObjectAccessArea";
            this.m_itemObjectAccessArea.Size = new System.Drawing.Size(196, 40);
            this.m_itemObjectAccessArea.TabIndex = 0;
            this.m_itemObjectAccessArea.Text = "Object accessible area";
            this.m_itemObjectAccessArea.VisibleSettingsButton = false;
            this.m_itemObjectAccessArea.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemRoomDecorations
            // 
            this.m_itemRoomDecorations.Checked = false;
            this.m_itemRoomDecorations.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemRoomDecorations.Icon = null;
            this.m_itemRoomDecorations.Location = new System.Drawing.Point(2, 170);
            this.m_itemRoomDecorations.Name = "m_itemRoomDecorations";
            this.m_itemRoomDecorations.Size = new System.Drawing.Size(196, 40);
            this.m_itemRoomDecorations.TabIndex = 1;
            this.m_itemRoomDecorations.Text = "Decorations";
            this.m_itemRoomDecorations.VisibleSettingsButton = false;
            this.m_itemRoomDecorations.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemRoomAccessories
            // 
            this.m_itemRoomAccessories.Checked = false;
            this.m_itemRoomAccessories.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemRoomAccessories.Icon = null;
            this.m_itemRoomAccessories.Location = new System.Drawing.Point(2, 130);
            this.m_itemRoomAccessories.Name = "m_itemRoomAccessories";
            this.m_itemRoomAccessories.Size = new System.Drawing.Size(196, 40);
            this.m_itemRoomAccessories.TabIndex = 1;
            this.m_itemRoomAccessories.Text = "Accessories";
            this.m_itemRoomAccessories.VisibleSettingsButton = false;
            this.m_itemRoomAccessories.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemObjectTexture
            // 
            this.m_itemObjectTexture.Checked = false;
            this.m_itemObjectTexture.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemObjectTexture.Icon = null;
            this.m_itemObjectTexture.Location = new System.Drawing.Point(2, 90);
            this.m_itemObjectTexture.Name = "m_itemObjectTexture";
            this.m_itemObjectTexture.Size = new System.Drawing.Size(196, 40);
            this.m_itemObjectTexture.TabIndex = 1;
            this.m_itemObjectTexture.Text = "Object texture";
            this.m_itemObjectTexture.VisibleSettingsButton = false;
            this.m_itemObjectTexture.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemObjectOutline
            // 
            this.m_itemObjectOutline.Checked = false;
            this.m_itemObjectOutline.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemObjectOutline.Icon = null;
            this.m_itemObjectOutline.Location = new System.Drawing.Point(2, 50);
            this.m_itemObjectOutline.Name = "m_itemObjectOutline";
            this.m_itemObjectOutline.Size = new System.Drawing.Size(196, 40);
            this.m_itemObjectOutline.TabIndex = 2;
            this.m_itemObjectOutline.Text = "Object outline";
            this.m_itemObjectOutline.VisibleSettingsButton = false;
            this.m_itemObjectOutline.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemObjectBounds
            // 
            this.m_itemObjectBounds.Checked = false;
            this.m_itemObjectBounds.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemObjectBounds.Icon = null;
            this.m_itemObjectBounds.Location = new System.Drawing.Point(2, 10);
            this.m_itemObjectBounds.Name = "m_itemObjectBounds";
            this.m_itemObjectBounds.Size = new System.Drawing.Size(196, 40);
            this.m_itemObjectBounds.TabIndex = 3;
            this.m_itemObjectBounds.Text = "Object bounds";
            this.m_itemObjectBounds.VisibleSettingsButton = false;
            this.m_itemObjectBounds.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemObjectIndices
            // 
            this.m_itemObjectIndices.Checked = false;
            this.m_itemObjectIndices.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemObjectIndices.Icon = null;
            this.m_itemObjectIndices.Location = new System.Drawing.Point(2, 210);
            this.m_itemObjectIndices.Name = "m_itemObjectIndices";
            this.m_itemObjectIndices.Size = new System.Drawing.Size(196, 40);
            this.m_itemObjectIndices.TabIndex = 0;
            this.m_itemObjectIndices.Text = "Object indices";
            this.m_itemObjectIndices.VisibleSettingsButton = false;
            this.m_itemObjectIndices.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_groupBoxTileLayers
            // 
            this.m_groupBoxTileLayers.BoldHeader = true;
            this.m_groupBoxTileLayers.BottomBorderImage = null;
            this.m_groupBoxTileLayers.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxTileLayers.Controls.Add(this.m_itemRegionArea);
            this.m_groupBoxTileLayers.Controls.Add(this.m_itemTileTexture);
            this.m_groupBoxTileLayers.Controls.Add(this.m_itemRegion);
            this.m_groupBoxTileLayers.Controls.Add(this.m_itemTechnicalRegion);
            this.m_groupBoxTileLayers.Controls.Add(this.m_itemRegionTexture);
            this.m_groupBoxTileLayers.Controls.Add(this.m_itemTileCutsOutline);
            this.m_groupBoxTileLayers.Controls.Add(this.m_itemTileCuts);
            this.m_groupBoxTileLayers.Controls.Add(this.m_itemTileOffcutReusage);
            this.m_groupBoxTileLayers.Controls.Add(this.m_itemAdjoiningSurfaces);
            this.m_groupBoxTileLayers.Controls.Add(this.m_itemTileStartingPoint);
            this.m_groupBoxTileLayers.Controls.Add(this.m_itemTileGrid);
            this.m_groupBoxTileLayers.Dock = DockStyle.Top;
            this.m_groupBoxTileLayers.DrawLeftLine = true;
            this.m_groupBoxTileLayers.Location = new System.Drawing.Point(0, 741);
            this.m_groupBoxTileLayers.Margin = new Padding(0);
            this.m_groupBoxTileLayers.Name = "m_groupBoxTileLayers";
            this.m_groupBoxTileLayers.Padding = new Padding(2, 0, 2, 0);
            this.m_groupBoxTileLayers.Size = new System.Drawing.Size(200, 420);
            this.m_groupBoxTileLayers.TabIndex = 3;
            this.m_groupBoxTileLayers.TabStop = false;
            this.m_groupBoxTileLayers.TextLocationX = 16;
            this.m_groupBoxTileLayers.TopBorderImage = null;
            this.m_groupBoxTileLayers.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_itemRegionArea
            // 
            this.m_itemRegionArea.Checked = false;
            this.m_itemRegionArea.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemRegionArea.Icon = null;
            this.m_itemRegionArea.Location = new System.Drawing.Point(2, 370);
            this.m_itemRegionArea.Name = "m_itemRegionArea";
            this.m_itemRegionArea.Size = new System.Drawing.Size(196, 40);
            this.m_itemRegionArea.TabIndex = 0;
            this.m_itemRegionArea.Text = "Regions area";
            this.m_itemRegionArea.VisibleSettingsButton = false;
            this.m_itemRegionArea.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemTileOffcutReusage
            // 
            this.m_itemTileOffcutReusage.Checked = false;
            this.m_itemTileOffcutReusage.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemTileOffcutReusage.Icon = null;
            this.m_itemTileOffcutReusage.Location = new System.Drawing.Point(2, 330);
            this.m_itemTileOffcutReusage.Name = "m_itemTileOffcutReusage";
            this.m_itemTileOffcutReusage.Size = new System.Drawing.Size(196, 40);
            this.m_itemTileOffcutReusage.TabIndex = 1;
            this.m_itemTileOffcutReusage.Text = "Tile offcut reusage";
            this.m_itemTileOffcutReusage.VisibleSettingsButton = false;
            this.m_itemTileOffcutReusage.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemTileTexture
            // 
            this.m_itemTileTexture.Checked = false;
            this.m_itemTileTexture.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemTileTexture.Icon = null;
            this.m_itemTileTexture.Location = new System.Drawing.Point(2, 330);
            this.m_itemTileTexture.Name = "m_itemTileTexture";
            this.m_itemTileTexture.Size = new System.Drawing.Size(196, 40);
            this.m_itemTileTexture.TabIndex = 2;
            this.m_itemTileTexture.Text = "Tile texture";
            this.m_itemTileTexture.VisibleSettingsButton = false;
            this.m_itemTileTexture.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemRegion
            // 
            this.m_itemRegion.Checked = false;
            this.m_itemRegion.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemRegion.Icon = null;
            this.m_itemRegion.Location = new System.Drawing.Point(2, 290);
            this.m_itemRegion.Name = "m_itemRegion";
            this.m_itemRegion.Size = new System.Drawing.Size(196, 40);
            this.m_itemRegion.TabIndex = 3;
            this.m_itemRegion.Text = "Regions outline";
            this.m_itemRegion.VisibleSettingsButton = false;
            this.m_itemRegion.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemTechnicalRegion
            // 
            this.m_itemTechnicalRegion.Checked = false;
            this.m_itemTechnicalRegion.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemTechnicalRegion.Icon = null;
            this.m_itemTechnicalRegion.Location = new System.Drawing.Point(2, 290);
            this.m_itemTechnicalRegion.Name = "m_itemTechnicalRegion";
            this.m_itemTechnicalRegion.Size = new System.Drawing.Size(196, 40);
            this.m_itemTechnicalRegion.TabIndex = 3;
            this.m_itemTechnicalRegion.Text = "Technical Regions";
            this.m_itemTechnicalRegion.VisibleSettingsButton = false;
            this.m_itemTechnicalRegion.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemRegionTexture
            // 
            this.m_itemRegionTexture.Checked = false;
            this.m_itemRegionTexture.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemRegionTexture.Icon = null;
            this.m_itemRegionTexture.Location = new System.Drawing.Point(2, 250);
            this.m_itemRegionTexture.Name = "m_itemRegionTexture";
            this.m_itemRegionTexture.Size = new System.Drawing.Size(196, 40);
            this.m_itemRegionTexture.TabIndex = 4;
            this.m_itemRegionTexture.Text = "Region texture";
            this.m_itemRegionTexture.VisibleSettingsButton = false;
            this.m_itemRegionTexture.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemTileCutsOutline
            // 
            this.m_itemTileCutsOutline.Checked = false;
            this.m_itemTileCutsOutline.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemTileCutsOutline.Icon = null;
            this.m_itemTileCutsOutline.Location = new System.Drawing.Point(2, 210);
            this.m_itemTileCutsOutline.Name = "m_itemTileCutsOutline";
            this.m_itemTileCutsOutline.Size = new System.Drawing.Size(196, 40);
            this.m_itemTileCutsOutline.TabIndex = 5;
            this.m_itemTileCutsOutline.Text = "Tile cuts outline";
            this.m_itemTileCutsOutline.VisibleSettingsButton = false;
            this.m_itemTileCutsOutline.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemTileCuts
            // 
            this.m_itemTileCuts.Checked = false;
            this.m_itemTileCuts.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemTileCuts.Icon = null;
            this.m_itemTileCuts.Location = new System.Drawing.Point(2, 170);
            this.m_itemTileCuts.Name = "m_itemTileCuts";
            this.m_itemTileCuts.Size = new System.Drawing.Size(196, 40);
            this.m_itemTileCuts.TabIndex = 6;
            this.m_itemTileCuts.Text = "Tile cuts";
            this.m_itemTileCuts.VisibleSettingsButton = false;
            this.m_itemTileCuts.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemAdjoiningSurfaces
            // 
            this.m_itemAdjoiningSurfaces.Checked = false;
            this.m_itemAdjoiningSurfaces.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemAdjoiningSurfaces.Icon = null;
            this.m_itemAdjoiningSurfaces.Location = new System.Drawing.Point(2, 90);
            this.m_itemAdjoiningSurfaces.Name = "m_itemAdjoiningSurfaces";
            this.m_itemAdjoiningSurfaces.Size = new System.Drawing.Size(196, 40);
            this.m_itemAdjoiningSurfaces.TabIndex = 7;
            this.m_itemAdjoiningSurfaces.Text = "Adjoining surfaces";
            this.m_itemAdjoiningSurfaces.VisibleSettingsButton = false;
            this.m_itemAdjoiningSurfaces.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemTileStartingPoint
            // 
            this.m_itemTileStartingPoint.Checked = false;
            this.m_itemTileStartingPoint.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemTileStartingPoint.Icon = null;
            this.m_itemTileStartingPoint.Location = new System.Drawing.Point(2, 50);
            this.m_itemTileStartingPoint.Name = "m_itemTileStartingPoint";
            this.m_itemTileStartingPoint.Size = new System.Drawing.Size(196, 40);
            this.m_itemTileStartingPoint.TabIndex = 8;
            this.m_itemTileStartingPoint.Text = "Starting points of all tile regions";
            this.m_itemTileStartingPoint.VisibleSettingsButton = false;
            this.m_itemTileStartingPoint.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemTileGrid
            // 
            this.m_itemTileGrid.Checked = false;
            this.m_itemTileGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemTileGrid.Icon = null;
            this.m_itemTileGrid.Location = new System.Drawing.Point(2, 10);
            this.m_itemTileGrid.Name = "m_itemTileGrid";
            this.m_itemTileGrid.Size = new System.Drawing.Size(196, 40);
            this.m_itemTileGrid.TabIndex = 9;
            this.m_itemTileGrid.Text = "Tile grid";
            this.m_itemTileGrid.VisibleSettingsButton = false;
            this.m_itemTileGrid.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemTileIndices
            // 
            this.m_itemTileIndices.Checked = false;
            this.m_itemTileIndices.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemTileIndices.Icon = null;
            this.m_itemTileIndices.Location = new System.Drawing.Point(2, 170);
            this.m_itemTileIndices.Name = "m_itemTileIndices";
            this.m_itemTileIndices.Size = new System.Drawing.Size(196, 40);
            this.m_itemTileIndices.TabIndex = 1;
            this.m_itemTileIndices.Text = "Tile indices";
            this.m_itemTileIndices.VisibleSettingsButton = false;
            this.m_itemTileIndices.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_groupBoxOutputLayers
            // 
            this.m_groupBoxOutputLayers.BoldHeader = true;
            this.m_groupBoxOutputLayers.BottomBorderImage = null;
            this.m_groupBoxOutputLayers.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxOutputLayers.Controls.Add(this.m_itemElectricLayer);
            this.m_groupBoxOutputLayers.Controls.Add(this.m_itemObjectIndices);
            this.m_groupBoxOutputLayers.Controls.Add(this.m_itemTileIndices);
            this.m_groupBoxOutputLayers.Controls.Add(this.m_itemWallMuralIndices);
            this.m_groupBoxOutputLayers.Controls.Add(this.m_itemElevationMarks);
            this.m_groupBoxOutputLayers.Controls.Add(this.m_itemLabelsSymbols);
            this.m_groupBoxOutputLayers.Controls.Add(this.m_itemDimensions);
            this.m_groupBoxOutputLayers.Dock = DockStyle.Top;
            this.m_groupBoxOutputLayers.DrawLeftLine = true;
            this.m_groupBoxOutputLayers.Location = new System.Drawing.Point(0, 181);
            this.m_groupBoxOutputLayers.Margin = new Padding(0);
            this.m_groupBoxOutputLayers.Name = "m_groupBoxOutputLayers";
            this.m_groupBoxOutputLayers.Padding = new Padding(2, 0, 2, 0);
            this.m_groupBoxOutputLayers.Size = new System.Drawing.Size(200, 300);
            this.m_groupBoxOutputLayers.TabIndex = 5;
            this.m_groupBoxOutputLayers.TabStop = false;
            this.m_groupBoxOutputLayers.TextLocationX = 16;
            this.m_groupBoxOutputLayers.TopBorderImage = null;
            this.m_groupBoxOutputLayers.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_itemElectricLayer
            // 
            this.m_itemElectricLayer.Checked = false;
            this.m_itemElectricLayer.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemElectricLayer.Icon = null;
            this.m_itemElectricLayer.Location = new System.Drawing.Point(2, 250);
            this.m_itemElectricLayer.Name = "m_itemElectricLayer";
            this.m_itemElectricLayer.Size = new System.Drawing.Size(196, 40);
            this.m_itemElectricLayer.TabIndex = 6;
            this.m_itemElectricLayer.Text = "Technical symbols";
            this.m_itemElectricLayer.VisibleSettingsButton = false;
            this.m_itemElectricLayer.CheckedChanged += new System.EventHandler(this.ElectricLayerItem_CheckedChanged);
            // 
            // m_itemWallMuralIndices
            // 
            this.m_itemWallMuralIndices.Checked = false;
            this.m_itemWallMuralIndices.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemWallMuralIndices.Icon = null;
            this.m_itemWallMuralIndices.Location = new System.Drawing.Point(2, 130);
            this.m_itemWallMuralIndices.Name = "m_itemWallMuralIndices";
            this.m_itemWallMuralIndices.Size = new System.Drawing.Size(196, 40);
            this.m_itemWallMuralIndices.TabIndex = 2;
            this.m_itemWallMuralIndices.Text = "Wall/Mural indices";
            this.m_itemWallMuralIndices.VisibleSettingsButton = false;
            this.m_itemWallMuralIndices.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemElevationMarks
            // 
            this.m_itemElevationMarks.Checked = false;
            this.m_itemElevationMarks.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemElevationMarks.Icon = null;
            this.m_itemElevationMarks.Location = new System.Drawing.Point(2, 90);
            this.m_itemElevationMarks.Name = "m_itemElevationMarks";
            this.m_itemElevationMarks.Size = new System.Drawing.Size(196, 40);
            this.m_itemElevationMarks.TabIndex = 3;
            this.m_itemElevationMarks.Text = "Elevation marks";
            this.m_itemElevationMarks.VisibleSettingsButton = false;
            this.m_itemElevationMarks.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemLabelsSymbols
            // 
            this.m_itemLabelsSymbols.Checked = false;
            this.m_itemLabelsSymbols.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemLabelsSymbols.Icon = null;
            this.m_itemLabelsSymbols.Location = new System.Drawing.Point(2, 50);
            this.m_itemLabelsSymbols.Name = "m_itemLabelsSymbols";
            this.m_itemLabelsSymbols.Size = new System.Drawing.Size(196, 40);
            this.m_itemLabelsSymbols.TabIndex = 4;
            this.m_itemLabelsSymbols.Text = "Labels and symbols";
            this.m_itemLabelsSymbols.VisibleSettingsButton = false;
            this.m_itemLabelsSymbols.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_itemDimensions
            // 
            this.m_itemDimensions.Checked = false;
            this.m_itemDimensions.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemDimensions.Icon = null;
            this.m_itemDimensions.Location = new System.Drawing.Point(2, 10);
            this.m_itemDimensions.Name = "m_itemDimensions";
            this.m_itemDimensions.Size = new System.Drawing.Size(196, 40);
            this.m_itemDimensions.TabIndex = 5;
            this.m_itemDimensions.Text = "Dimensions";
            this.m_itemDimensions.VisibleSettingsButton = false;
            this.m_itemDimensions.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // m_groupBoxButtonMore
            // 
            this.m_groupBoxButtonMore.BoldHeader = true;
            this.m_groupBoxButtonMore.BottomBorderImage = null;
            this.m_groupBoxButtonMore.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Line;
            this.m_groupBoxButtonMore.Controls.Add(this.m_buttonMore);
            this.m_groupBoxButtonMore.Dock = DockStyle.Top;
            this.m_groupBoxButtonMore.DrawLeftLine = true;
            this.m_groupBoxButtonMore.Location = new System.Drawing.Point(0, 180);
            this.m_groupBoxButtonMore.Name = "m_groupBoxButtonMore";
            this.m_groupBoxButtonMore.Padding = new Padding(0);
            this.m_groupBoxButtonMore.Size = new System.Drawing.Size(200, 1);
            this.m_groupBoxButtonMore.TabIndex = 6;
            this.m_groupBoxButtonMore.TabStop = false;
            this.m_groupBoxButtonMore.TextLocationX = 16;
            this.m_groupBoxButtonMore.TopBorderImage = null;
            this.m_groupBoxButtonMore.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            // 
            // m_groupBoxLabelsAndFrame
            // 
            this.m_groupBoxLabelsAndFrame.BoldHeader = true;
            this.m_groupBoxLabelsAndFrame.BottomBorderImage = null;
            this.m_groupBoxLabelsAndFrame.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxLabelsAndFrame.Controls.Add(this.m_itemTileReference);
            this.m_groupBoxLabelsAndFrame.Controls.Add(this.m_itemSaniReference);
            this.m_groupBoxLabelsAndFrame.Controls.Add(this.m_itemLegend);
            this.m_groupBoxLabelsAndFrame.Controls.Add(this.m_itemLabelsAndFrame);
            this.m_groupBoxLabelsAndFrame.Dock = DockStyle.Top;
            this.m_groupBoxLabelsAndFrame.DrawLeftLine = true;
            this.m_groupBoxLabelsAndFrame.Location = new System.Drawing.Point(0, 0);
            this.m_groupBoxLabelsAndFrame.Margin = new Padding(0);
            this.m_groupBoxLabelsAndFrame.Name = "m_groupBoxLabelsAndFrame";
            this.m_groupBoxLabelsAndFrame.Padding = new Padding(2, 0, 2, 0);
            this.m_groupBoxLabelsAndFrame.Size = new System.Drawing.Size(200, 180);
            this.m_groupBoxLabelsAndFrame.TabIndex = 6;
            this.m_groupBoxLabelsAndFrame.TabStop = false;
            this.m_groupBoxLabelsAndFrame.TextLocationX = 16;
            this.m_groupBoxLabelsAndFrame.TopBorderImage = null;
            this.m_groupBoxLabelsAndFrame.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_itemTileReference
            // 
            this.m_itemTileReference.Checked = false;
            this.m_itemTileReference.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemTileReference.Icon = null;
            this.m_itemTileReference.Location = new System.Drawing.Point(2, 130);
            this.m_itemTileReference.Name = "m_itemTileReference";
            this.m_itemTileReference.Size = new System.Drawing.Size(196, 40);
            this.m_itemTileReference.TabIndex = 0;
            this.m_itemTileReference.Text = "Tile reference images";
            this.m_itemTileReference.VisibleSettingsButton = false;
            this.m_itemTileReference.CheckedChanged += new System.EventHandler(this.LayerItemOutput_CheckedChanged);
            // 
            // m_itemSaniReference
            // 
            this.m_itemSaniReference.Checked = false;
            this.m_itemSaniReference.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemSaniReference.Icon = null;
            this.m_itemSaniReference.Location = new System.Drawing.Point(2, 90);
            this.m_itemSaniReference.Name = "m_itemSaniReference";
            this.m_itemSaniReference.Size = new System.Drawing.Size(196, 40);
            this.m_itemSaniReference.TabIndex = 1;
            this.m_itemSaniReference.Text = "Object reference";
            this.m_itemSaniReference.VisibleSettingsButton = true;
            this.m_itemSaniReference.CheckedChanged += new System.EventHandler(this.LayerItemOutput_CheckedChanged);
            // 
            // m_itemLegend
            // 
            this.m_itemLegend.Checked = false;
            this.m_itemLegend.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemLegend.Icon = null;
            this.m_itemLegend.Location = new System.Drawing.Point(2, 50);
            this.m_itemLegend.Name = "m_itemLegend";
            this.m_itemLegend.Size = new System.Drawing.Size(196, 40);
            this.m_itemLegend.TabIndex = 2;
            this.m_itemLegend.Text = "Legend";
            this.m_itemLegend.VisibleSettingsButton = false;
            this.m_itemLegend.CheckedChanged += new System.EventHandler(this.LayerItemOutput_CheckedChanged);
            // 
            // m_itemLabelsAndFrame
            // 
            this.m_itemLabelsAndFrame.Checked = false;
            this.m_itemLabelsAndFrame.Dock = DockStyle.Top;
            this.m_itemLabelsAndFrame.Icon = null;
            this.m_itemLabelsAndFrame.Location = new System.Drawing.Point(2, 10);
            this.m_itemLabelsAndFrame.Name = "m_itemLabelsAndFrame";
            this.m_itemLabelsAndFrame.Size = new System.Drawing.Size(196, 40);
            this.m_itemLabelsAndFrame.TabIndex = 2;
            this.m_itemLabelsAndFrame.Text = "Frame";
            this.m_itemLabelsAndFrame.VisibleSettingsButton = false;
            this.m_itemLabelsAndFrame.CheckedChanged += new System.EventHandler(this.LayerItemOutput_CheckedChanged);
            // 
            // m_groupBoxWallLayers
            // 
            this.m_groupBoxWallLayers.BoldHeader = true;
            this.m_groupBoxWallLayers.BottomBorderImage = null;
            this.m_groupBoxWallLayers.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxWallLayers.Controls.Add(this.m_itemWallsOutline);
            this.m_groupBoxWallLayers.Dock = DockStyle.Top;
            this.m_groupBoxWallLayers.DrawLeftLine = true;
            this.m_groupBoxWallLayers.Location = new System.Drawing.Point(0, 1261);
            this.m_groupBoxWallLayers.Margin = new Padding(0);
            this.m_groupBoxWallLayers.Name = "m_groupBoxWallLayers";
            this.m_groupBoxWallLayers.Padding = new Padding(2, 0, 2, 0);
            this.m_groupBoxWallLayers.Size = new System.Drawing.Size(200, 60);
            this.m_groupBoxWallLayers.TabIndex = 1;
            this.m_groupBoxWallLayers.TabStop = false;
            this.m_groupBoxWallLayers.TextLocationX = 16;
            this.m_groupBoxWallLayers.TopBorderImage = null;
            this.m_groupBoxWallLayers.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_itemWallsOutline
            // 
            this.m_itemWallsOutline.Checked = false;
            this.m_itemWallsOutline.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemWallsOutline.Icon = null;
            this.m_itemWallsOutline.Location = new System.Drawing.Point(2, 10);
            this.m_itemWallsOutline.Margin = new Padding(0);
            this.m_itemWallsOutline.Name = "m_itemWallsOutline";
            this.m_itemWallsOutline.Size = new System.Drawing.Size(196, 40);
            this.m_itemWallsOutline.TabIndex = 0;
            this.m_itemWallsOutline.Text = "Walls outline";
            this.m_itemWallsOutline.VisibleSettingsButton = false;
            this.m_itemWallsOutline.CheckedChanged += new System.EventHandler(this.LayerItem_CheckedChanged);
            // 
            // DrawingLayersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_groupBoxParallelProjection);
            this.Controls.Add(this.m_groupBoxWallLayers);
            this.Controls.Add(this.m_groupBoxApertureLayers);
            this.Controls.Add(this.m_groupBoxTileLayers);
            this.Controls.Add(this.m_groupBoxSanitaryLayers);
            this.Controls.Add(this.m_groupBoxOutputLayers);
            this.Controls.Add(this.m_groupBoxButtonMore);
            this.Controls.Add(this.m_groupBoxLabelsAndFrame);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DrawingLayersControl";
            this.Size = new System.Drawing.Size(210, 1382);

            this.m_groupBoxParallelProjection.ResumeLayout(false);
            this.m_groupBoxApertureLayers.ResumeLayout(false);
            this.m_groupBoxSanitaryLayers.ResumeLayout(false);
            this.m_groupBoxTileLayers.ResumeLayout(false);
            this.m_groupBoxOutputLayers.ResumeLayout(false);
            this.m_groupBoxButtonMore.ResumeLayout(false);
            this.m_groupBoxLabelsAndFrame.ResumeLayout(false);
            this.m_groupBoxWallLayers.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Icon m_iconMore;
        private Icon m_iconMoreMouseOver;
        private Icon m_iconLess;
        private Icon m_iconLessMouseOver;
        private IView3DPropertiesControl m_parallelProjectionControl;
        private readonly List<AdvancedItemControl> m_listItems;
        private readonly List<AdvancedItemControl> m_listItemsWalls;
        private readonly List<AdvancedItemControl> m_listItemsApertures;
        private readonly List<AdvancedItemControl> m_listItemsSanitary;
        private readonly List<AdvancedItemControl> m_listItemsTile;
        private readonly List<AdvancedItemControl> m_listItemsElectrical;
        private PritezaView m_view;
        private bool m_isUpdatingUI;
        private bool m_needInit = true;
        private bool m_isMore = true;
        private System.ComponentModel.IContainer components;
        private AdvancedButton m_buttonMore;
        private SeparatedGroupBox m_groupBoxParallelProjection;
        private SeparatedGroupBox m_groupBoxApertureLayers;
        private SeparatedGroupBox m_groupBoxSanitaryLayers;
        private SeparatedGroupBox m_groupBoxTileLayers;
        private AdvancedItemControl m_itemParallelProjection;
        private AdvancedItemControl m_itemApertureFilling;
        private AdvancedItemControl m_itemApertureTexture;
        private SeparatedGroupBox m_groupBoxOutputLayers;
        private AdvancedItemControl m_itemElectricLayer;
        private AdvancedItemControl m_itemObjectIndices;
        private AdvancedItemControl m_itemTileIndices;
        private SeparatedGroupBox m_groupBoxWallLayers;
        private AdvancedItemControl m_itemWallMuralIndices;
        private AdvancedItemControl m_itemObjectBounds;
        private SeparatedGroupBox m_groupBoxButtonMore;
        private AdvancedItemControl m_itemObjectOutline;
        private AdvancedItemControl m_itemTileOffcutReusage;
        private AdvancedItemControl m_itemTileTexture;
        private AdvancedItemControl m_itemTileCutsOutline;
        private AdvancedItemControl m_itemWallsOutline;
        private AdvancedItemControl m_itemElevationMarks;
        private AdvancedItemControl m_itemLabelsSymbols;
        private AdvancedItemControl m_itemTileStartingPoint;
        private AdvancedItemControl m_itemAdjoiningSurfaces;
        private SeparatedGroupBox m_groupBoxLabelsAndFrame;
        private AdvancedItemControl m_itemTileCuts;
        private AdvancedItemControl m_itemTileGrid;
        private AdvancedItemControl m_itemDimensions;
        private AdvancedItemControl m_itemRegionArea;
        private AdvancedItemControl m_itemObjectAccessArea;
        private AdvancedItemControl m_itemRoomAccessories;
        private AdvancedItemControl m_itemRoomDecorations;
        private AdvancedItemControl m_itemObjectTexture;
        private AdvancedItemControl m_itemRegion;
        private AdvancedItemControl m_itemTechnicalRegion;
        private AdvancedItemControl m_itemRegionTexture;
        private AdvancedItemControl m_itemLegend;
        private AdvancedItemControl m_itemTileReference;
        private AdvancedItemControl m_itemSaniReference;
        private AdvancedItemControl m_itemLabelsAndFrame;
    }
}
