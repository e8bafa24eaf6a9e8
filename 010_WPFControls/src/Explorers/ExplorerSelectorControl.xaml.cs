/*
 * A side strip of buttons that chooses which explorer is shown. A click goes through
 * NotifySelectionChanged, which records the choice, marks the matching button as selected and
 * raises SelectionChanged. InitControl must be called after construction: it loads the skin
 * images, follows theme and language changes, applies DPI compensation and hooks the visibility
 * handling. Every render reloads the button texts and, if the buttons do not fit, squeezes the
 * control vertically. GetSelectedExplorerType takes the explorer from the current work mode rather
 * than from the buttons, except in Wall mode.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Priteza.Framework;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using Priteza.Utils.WPF;
using WPFControls.Basket;

namespace WPFControls.Explorers
{
    /// <summary>
    /// Interaction logic for ExplorerSelectorContorl.xaml
    /// </summary>
    public partial class ExplorerSelectorControl
    {
        /// <summary>
        /// Set the first time the control is found with Visibility set to Visible. After that, the
        /// visibility handler only re-shows the kitchen button.
        /// </summary>
        private bool m_isInit;
        public ExplorerSelectorControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Images are set here and again on every skin theme change. Texts are not set here but on
        /// each language change and each render.
        /// </summary>
        internal void InitControl()
        {
            InitSkinResources();
            Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
            Get.UIManager.ChangeLanguageEvent += InitStringResources;
            LayoutUtils.CompensateDpiScaling( this, m_grid, false );
            this.IsVisibleChanged += ExplorerSelectorControl_IsVisibleChanged;
        }

        private void ExplorerSelectorControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This runs on every visibility change, before the one-time check.
            m_buttonKitchenElement.Visibility = Visibility.Visible;


            if (m_isInit)
                return;
            // Re-evaluated on each change until the one-time setup completes, so the lite mode
            // read at that point is the one kept.
            m_buttonEdges.Visibility = Get.UIManager.IsLiteMode
                ? Visibility.Collapsed
                : Visibility.Visible;
            // The one-time setup completes only when Visibility is Visible. Otherwise this part
            // repeats on the next change.
            if (this.Visibility == Visibility.Visible)
            {
                m_isInit = true;

                // The variations button and its border are hidden once and are not shown again
                // here.
                if (!CustomerEnvironmentHelper.ShowVariations())
                {
                    m_buttonProjectVariations.Visibility = Visibility.Collapsed;
                    m_borderVariations.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            InitSkinResources();
        }

        private void InitSkinResources()
        {
            // The room and kitchen buttons use the same image id.
            m_buttonRoomElement.Image = Get.SkinManager.GetImageById("WPFControls\\room_elements.png").ToImageSource();
            m_buttonKitchenElement.Image = Get.SkinManager.GetImageById("WPFControls\\room_elements.png").ToImageSource();
            m_buttonLights.Image = Get.SkinManager.GetImageById("WPFControls\\PointLight_On.png").ToImageSource();
            m_buttonTiles.Image = Get.SkinManager.GetImageById("WPFControls\\dbTiles.png").ToImageSource();
            m_buttonWalls.Image = Get.SkinManager.GetImageById("WPFControls\\ST-room-S.png").ToImageSource();
            m_buttonAperture.Image = Get.SkinManager.GetImageById("WPFControls\\Doors and Windows.png").ToImageSource();
            m_buttonRoofs.Image = Get.SkinManager.GetImageById("WPFControls\\Roof.png").ToImageSource();
            m_buttonViewpoints.Image = Get.SkinManager.GetImageById("WPFControls\\Viewpoints.png").ToImageSource();
            m_buttonOutputPages.Image = Get.SkinManager.GetImageById("WPFControls\\output_pages.png").ToImageSource();
            m_buttonEdges.Image = Get.SkinManager.GetImageById("WPFControls\\edges.png").ToImageSource();
            m_buttonMaterials.Image = Get.SkinManager.GetImageById("WPFControls\\dbMaterials.png").ToImageSource();
            m_buttonProjectVariations.Image = Get.SkinManager.GetImageById("WPFControls\\Variations.png").ToImageSource();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Texts are reassigned on every render, as well as on language change.
            InitStringResources();
            EnsureVisibility();
        }

        private void EnsureVisibility()
        {
            // Skips when a transform is already in place, so the scale is set only once unless
            // LayoutTransform is reset. Also skips when the desired height is less than the actual
            // height.
            if (!this.LayoutTransform.Value.IsIdentity || this.DesiredSize.Height < this.ActualHeight)
                return;

            var stackPanel = m_ScrollViewer.Content as StackPanel;
            if (stackPanel == null)
                return;

            // Only SBDatabaseSelectorButton children are counted, plus a fixed 10. For example,
            // buttons totalling 490 give 500; with ActualHeight 400 the scale is 400 / 500 = 0.8,
            // so the control shrinks vertically only.
            double totalHeight = 10 + stackPanel.Children.OfType<SBDatabaseSelectorButton>().Sum(button => button.ActualHeight);
            if (this.ActualHeight >= totalHeight)
                return;
            double scale = this.ActualHeight / totalHeight;
            this.LayoutTransform = new ScaleTransform(1.0, scale);
        }

        private void InitStringResources()
        {
            m_buttonRoomElement.Content = FrameworkStrings.ROOM_ELEMENTS;
            m_buttonKitchenElement.Content = FrameworkStrings.KITCHEN_ELEMENTS;
            m_buttonTiles.Content = FrameworkStrings.TILES;
            m_buttonLights.Content = FrameworkStrings.Lights;
            m_buttonWalls.Content = FrameworkStrings.WALLS;
            m_buttonAperture.Content = FrameworkStrings.APERTURES;
            m_buttonRoofs.Content = FrameworkStrings.ROOFS_DORMERS;
            m_buttonViewpoints.Content = FrameworkStrings.VIEW_POINTS;
            m_buttonOutputPages.Content = FrameworkStrings.OUTPUT_PAGES;
            m_buttonEdges.Content = FrameworkStrings.EDGES;
            m_buttonMaterials.Content = FrameworkStrings.MATERIALS;
            m_buttonProjectVariations.Content = FrameworkStrings.PROJECT_VARIATIONS;
        }

        #region Events

        /// <summary>
        /// Listeners receive the newly chosen type after the buttons have already been updated.
        /// </summary>
        public delegate void SelectionChangedDelegate(ExplorerType explorerType);
        public event SelectionChangedDelegate SelectionChanged;

        #endregion Events

        #region Event Handlers

        private void OnButtonRoomElement_Click(object sender, RoutedEventArgs e)
        {
            NotifySelectionChanged(ExplorerType.RoomElement);
        }

        private void OnButtonKitchenElement_Click(object sender, RoutedEventArgs e)
        {
            NotifySelectionChanged(ExplorerType.Kitchen);
        }

        private void OnButtonTiles_Click(object sender, RoutedEventArgs e)
        {
            NotifySelectionChanged(ExplorerType.Tile);
        }

        private void OnButtonLights_OnClick(object sender, RoutedEventArgs e)
        {
            NotifySelectionChanged(ExplorerType.Light);
        }

        private void OnButtonAperture_Click(object sender, RoutedEventArgs e)
        {
            NotifySelectionChanged(ExplorerType.Apertures);
        }

        private void OnButtonRoof_Click(object sender, RoutedEventArgs e)
        {
            NotifySelectionChanged(ExplorerType.Roof);
        }

        private void OnButtonWalls_Click(object sender, RoutedEventArgs e)
        {
            NotifySelectionChanged(ExplorerType.Wall);
        }

        private void OnButtonViewpoints_Click(object sender, RoutedEventArgs e)
        {
            NotifySelectionChanged(ExplorerType.ViewPoints);
        }

        private void OnButtonOutputPages_Click(object sender, RoutedEventArgs e)
        {
            NotifySelectionChanged(ExplorerType.OutputPages);
        }
        private void OnButtonProjectVariations_Click(object sender, RoutedEventArgs e)
        {
            NotifySelectionChanged(ExplorerType.ProjectVariations);
        }

        private void OnButtonEdges_Click(object sender, RoutedEventArgs e)
        {
            NotifySelectionChanged(ExplorerType.Edges);
        }

        private void OnButtonMaterial_Click(object sender, RoutedEventArgs e)
        {
            NotifySelectionChanged(ExplorerType.Materials);
        }

        /// <summary>
        /// The usage record is written first, then the button states, then the event, so handlers
        /// see the new selection. This can also be called from code to switch explorers without a
        /// click.
        /// </summary>
        public void NotifySelectionChanged(ExplorerType explorerType)
        {
            UserInteractionAnalyzer.Instance.RecordSideBrowserExplorerTypeChanged(explorerType.ToString());
            SetSelectedExplorerType(explorerType);

            if (SelectionChanged != null)
            {
                SelectionChanged.Invoke(explorerType);
            }
        }

        #endregion Event handlers

        /// <summary>
        /// In Wall mode the result depends on the variations button: if it is selected,
        /// ProjectVariations is returned. Other modes follow the mapping below, for example
        /// SmartWindow gives Tile, and any work mode not listed falls back to Wall.
        /// </summary>
        public ExplorerType GetSelectedExplorerType()
        {
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.SmartFurniture:
                case WorkModes.CatalogFurniture:
                case WorkModes.ViewModelFurniture:
                    return ExplorerType.RoomElement;
                case WorkModes.Kitchen:
                    return ExplorerType.Kitchen;
                case WorkModes.CatalogLight:
                case WorkModes.SmartLight:
                    return ExplorerType.Light;
                case WorkModes.CatalogTile:
                case WorkModes.ProductMaker:
                case WorkModes.SmartWall:
                case WorkModes.SmartWindow:
                    return ExplorerType.Tile;
                case WorkModes.Wall:
                    return m_buttonProjectVariations.IsSelected ? ExplorerType.ProjectVariations : ExplorerType.Wall;
                case WorkModes.Door:
                    return ExplorerType.Apertures;
                case WorkModes.Roof:
                    return ExplorerType.Roof;
                case WorkModes.ViewPoint:
                    return ExplorerType.ViewPoints;
                case WorkModes.ScreenSavers:
                case WorkModes.ScreenSaver:
                    return ExplorerType.OutputPages;
                case WorkModes.Edge:
                    return ExplorerType.Edges;
                case WorkModes.CatalogMaterial:
                case WorkModes.GridMaterial:
                    return ExplorerType.Materials;
            }
            return ExplorerType.Wall;
        }

        internal double GetPreferredHeight()
        {
            // A fixed base height passed through DPI compensation.
            return DpiCompensateHelper.CompensateDpi(590);
        }

        internal void SetSelectedExplorerType(ExplorerType explorerType)
        {
            // Each button is selected exactly when its type matches, so at most one button is
            // selected. A type with no button here clears them all.
            m_buttonRoomElement.IsSelected = explorerType == ExplorerType.RoomElement;
            m_buttonKitchenElement.IsSelected = explorerType == ExplorerType.Kitchen;
            m_buttonTiles.IsSelected = explorerType == ExplorerType.Tile;
            m_buttonLights.IsSelected = explorerType == ExplorerType.Light;
            m_buttonWalls.IsSelected = explorerType == ExplorerType.Wall;
            m_buttonAperture.IsSelected = explorerType == ExplorerType.Apertures;
            m_buttonRoofs.IsSelected = explorerType == ExplorerType.Roof;
            m_buttonViewpoints.IsSelected = explorerType == ExplorerType.ViewPoints;
            m_buttonOutputPages.IsSelected = explorerType == ExplorerType.OutputPages;
            m_buttonEdges.IsSelected = explorerType == ExplorerType.Edges;
            m_buttonMaterials.IsSelected = explorerType == ExplorerType.Materials;
            m_buttonProjectVariations.IsSelected = explorerType == ExplorerType.ProjectVariations;
        }
    }
}
