/*
 * Shows the walls of the current level in a list while a room is set, mirrors the document's wall
 * selection onto the rows, and turns clicks into selection-changed notifications. When the
 * document is modified, the view fills the selection set, rebuilds or refreshes the rows, and then
 * marks the selected rows. A change of the current wall only redoes the selection steps.
 * m_selectedWalls is the selection state shared by all of these paths. m_wallsCount decides
 * whether a rebuild is needed. SubscribeEvents and UnsubscribeEvents pair up through
 * handlersAttached, and unsubscribing also empties the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using Priteza.Datamodel.Architect;
using WPFControls.Utils;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using DralaVan;
using Priteza.Utils.WPF;
using NineRays.Obfuscator;

namespace WPFControls.Explorers.WallExplorer
{
    /// <summary>
    /// Interaction logic for WallListControl.xaml
    /// </summary>
    [NotObfuscate]
    public partial class WallListControl : ExplorerBase, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Guards SubscribeEvents so that repeated calls do not attach the same handlers twice.
        /// </summary>
        private bool handlersAttached;
        private ObservableCollection<WallItem> m_walls;
        private Wall m_currentWall;
        /// <summary>
        /// Number of walls the rows were last built from; BuildView compares it with the level's
        /// wall count to choose between refreshing rows and rebuilding them.
        /// </summary>
        private int m_wallsCount;
        /// <summary>
        /// Never replaced, only cleared and refilled in place, so later code can use it without
        /// null checks.
        /// </summary>
        private readonly WallCollection m_selectedWalls;

        public WallListControl()
        {
            this.InitializeComponent();

            this.m_walls = new ObservableCollection<WallItem>();
            this.m_selectedWalls = new WallCollection();

            LayoutUtils.CompensateDpiScaling(this, this.m_listViewMain, false);
            this.ExplorerContextMenu = (ContextMenu)TryFindResource("m_contextMenu");
            LayoutUtils.CompensateDpiScaling(this, this.ExplorerContextMenu, false);
            LayoutUtils.CompensateDpiScaling(this, this.m_labelNoElements, false);

            InitStringResources();

            // These two subscriptions are made once per control and stay attached independently of
            // SubscribeEvents and UnsubscribeEvents.
            Get.DocumentManager.OnClosedMainDocument += CleanExplorer;
            Get.EditionManager.EditionLoadedEvent += new Priteza.Framework.Edition.EditionLoadedDelegate(this.OnEditionManager_EditionLoadedEvent);
        }

        /// <summary>
        /// After an edition loads, the label text is reloaded and the rows are discarded; they are
        /// rebuilt only if the control is currently shown.
        /// </summary>
        void OnEditionManager_EditionLoadedEvent()
        {
            this.InitStringResources();
            this.CleanExplorer();

            if (this.IsVisible)
            {
                this.RefreshExplorer();
            }
        }

        private void InitStringResources()
        {
            this.m_labelNoElements.Content = FrameworkStrings.NO_WALLS;
        }

        #region Methods

        public override void SubscribeEvents()
        {
            if (!handlersAttached)
            {
                ChangeManager.ModifyingDocumentEvent += new ModifyingDocumentHandler(UpdateSelectionFromView);
                Updator.CurWall.Change += new SelChangeHandler(CurWall_Change);

                handlersAttached = true;
            }
        }

        /// <summary>
        /// Removing a freshly created delegate works because delegate removal matches on target and
        /// method. Resetting the flag lets a later SubscribeEvents attach again.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (ChangeManager.ModifyingDocumentEvent != null)
            {
                ChangeManager.ModifyingDocumentEvent -= new ModifyingDocumentHandler(UpdateSelectionFromView);
            }

            Updator.CurWall.Change -= new SelChangeHandler(CurWall_Change);

            CleanExplorer();
            handlersAttached = false;
        }

        /// <summary>
        /// ChangeViewSelection runs after BuildView because rows created by a rebuild start
        /// unselected.
        /// </summary>
        public override void RefreshExplorer()
        {
            base.RefreshExplorer();

            FillSelectedWallsCollection();

            if (this.IsVisible)
            {
                BuildView();
            }

            ChangeViewSelection();
        }

        /// <summary>
        /// Resetting m_wallsCount to 0 forces the next BuildView to rebuild rows instead of only
        /// refreshing the ones just cleared.
        /// </summary>
        private void CleanExplorer()
        {
            foreach (WallItem item in this.m_walls)
            {
                item.Dispose();
            }

            m_walls.Clear();

            if (m_selectedWalls != null)
                m_selectedWalls.Clear();

            m_wallsCount = 0;
            m_currentWall = null;
            this.m_listViewMain.ItemsSource = null;

            if (ExplorerContextMenu != null)
                ExplorerContextMenu.Items.Clear();
        }

        private void CurWall_Change()
        {
            // Ignores changes while hidden, without a room, or when the document has no current
            // wall.
            if (this.Visibility != Visibility.Visible || Room == null || Get.Document.CurrentWall == null)
                return;

            this.FillSelectedWallsCollection();
            this.ChangeViewSelection();
        }

        private void ChangeViewSelection()
        {
            foreach (WallItem item in this.m_walls)
                item.IsSelectedItem = this.m_selectedWalls.Contains(item.SourceType);
        }

        /// <summary>
        /// When zero or one wall is selected, the set becomes the current wall alone; otherwise it
        /// is the selected walls. For example, selected {A} with current B gives {B}, and selected
        /// {A,B} with current C gives {A,B}. With no level or no current wall, the set stays empty.
        /// </summary>
        private void FillSelectedWallsCollection()
        {
            this.m_selectedWalls.Clear();

            if (Get.CurLevel == null)
                return;

            // Copied into a list so the Clear and Add calls below change only this local list,
            // never the level's collection.
            List<Wall> selAuxWalls = new List<Wall>(Get.CurLevel.Walls.Selected);
            this.m_currentWall = Get.CurLevel.Walls.Current;

            if (m_currentWall == null)
                return;

            if (!selAuxWalls.Any() || selAuxWalls.Count == 1)
            {
                selAuxWalls.Clear();
                selAuxWalls.Add(this.m_currentWall);
            }

            foreach (Wall auxWall in selAuxWalls)
                this.m_selectedWalls.Add(auxWall);
        }

        #endregion

        #region Properties

        ObservableCollection<WallItem> Walls
        {
            get { return this.m_walls; }
        }
        
        #endregion

        #region build View
        /// <summary>
        /// Without a room, shows the empty label; without a level, leaves the view untouched.
        /// </summary>
        private void BuildView()
        {
            if (Room == null)
            {
                this.ShowNoElements();
                return;
            }

            if (Get.CurLevel == null)
                return;

            // Same wall count: existing rows only recompute their caption and hidden flag, for
            // example after a unit change.
            if (Get.CurLevel.Walls.Count == this.m_wallsCount)
            {
                foreach (WallItem item in m_walls)
                {
                    item.InitializeMembers();
                }

                return;
            }

            WallCollection walls = Get.CurLevel.Walls;
            this.m_walls = new ObservableCollection<WallItem>();
            this.m_wallsCount = 0;

            foreach (Wall curWall in walls)
            {
                ++this.m_wallsCount;

                ImageSource image = this.GetImage(curWall);

                WallItem auxWallContainer = new WallItem(curWall, image);
                this.m_walls.Add(auxWallContainer);
            }

            // The new collection replaces ItemsSource, so the list shows the rebuilt rows before
            // the empty check.
            this.m_listViewMain.ItemsSource = this.m_walls;

            if (!m_walls.Any())
            {
                this.ShowNoElements();
                return;
            }

            this.ShowList();
        }

        public override void ShowNoElements()
        {
            base.ShowNoElements();
            this.m_labelNoElements.Visibility = Visibility.Visible;
        }

        public override void ShowList()
        {
            base.ShowList();
            this.m_labelNoElements.Visibility = Visibility.Hidden;
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Runs on every document modification; when the list cannot be shown, it discards rows so
        /// the next visible update rebuilds them.
        /// </summary>
        private void UpdateSelectionFromView()
        {
            if (!this.IsVisible || Room == null)
            {
                this.CleanExplorer();
                return;
            }

            this.FillSelectedWallsCollection();
            this.BuildView();
            this.ChangeViewSelection();
        }

        /// <summary>
        /// Ctrl-click toggles the wall's membership and reports the whole set. A plain click
        /// replaces the set with this wall and reports only that wall.
        /// </summary>
        private void UpdateSelectionFromTree(WallItem selectedWall, bool multiSelection)
        {
            selectedWall.IsSelectedItem = true;

            if (multiSelection)
            {
                if (!this.m_selectedWalls.Contains(selectedWall.SourceType))
                {
                    this.m_selectedWalls.Add(selectedWall.SourceType);
                }
                else
                {
                    this.m_selectedWalls.Remove(selectedWall.SourceType);
                }

                this.RaiseSelectionChangedExplorer(m_selectedWalls);
            }
            else
            {
                this.m_selectedWalls.Clear();
                this.m_selectedWalls.Add(selectedWall.SourceType);
                this.RaiseSelectionChangedExplorer(selectedWall.SourceType);
            }
        }

        private void OnViewMain_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var auxElement = this.GetListViewItemClicked((FrameworkElement)e.OriginalSource, (UIElement)this.m_listViewMain);
            if (auxElement == null)
                return;

            WallItem selected = auxElement.Content as WallItem;

            // A right-click on a wall already in a multi-selection keeps the selection, so the
            // context menu acts on all selected walls.
            if (e.RightButton == MouseButtonState.Pressed && this.m_selectedWalls.Count > 1 && this.m_selectedWalls.Contains(selected.SourceType))
                return;

            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                UpdateSelectionFromTree(selected, true);
                return;
            }

            SelectSingleItem(selected);
        }

        /// <summary>
        /// Clears every row's flag first, so only the clicked row ends up marked.
        /// </summary>
        private void SelectSingleItem(WallItem sel)
        {
            if (sel == null)
                return;

            foreach (WallItem i in this.m_walls)
                i.IsSelectedItem = false;

            UpdateSelectionFromTree(sel, false);
        }

        /// <summary>
        /// Maps the clicked element's origin into list coordinates, hit-tests there, and walks
        /// visual parents up to the enclosing ListViewItem. Returns null when the click is outside
        /// any row.
        /// </summary>
        private ListViewItem GetListViewItemClicked(UIElement sender, UIElement listView)
        {
            var point = sender.TranslatePoint(new Point(0, 0), listView);
            DependencyObject obj = listView.InputHitTest(point) as DependencyObject;
            while (obj != null && !(obj is ListViewItem))
                obj = VisualTreeHelper.GetParent(obj);

            return obj as ListViewItem;
        }

        #endregion

        #region Utils

        /// <summary>
        /// Returns the same 32-pixel single-wall icon whatever wall is passed.
        /// </summary>
        private ImageSource GetImage(Wall curWall)
        {
            return ImageUtils.IconToImageSource(Get.SkinManager.GetIconById("LevelEditor\\SingleWall.ico", 32));
        }

        #endregion

        #region Context Menu Actions

        private void OnItemRightMouseClick(object sender, MouseButtonEventArgs e)
        {
            // The menu is refilled on each right-click from a freshly built wrapper, so its items
            // reflect the state at that moment.
            this.ExplorerContextMenu = (ContextMenu)TryFindResource("m_contextMenu");
            this.ExplorerContextMenu.Items.Clear();

            //recreate wall actions wrapper
            var actions = new WallActionsWrapper();
            actions.CreateItems();

            this.AddItemsToContextMenu(actions.GetItems());
            actions = null;
        }

        private void OnMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Each menu item carries its action object in Tag; the click is forwarded to it.
            var toolStripItem = (e.OriginalSource as MenuItem).Tag as IToolStripItem;
            toolStripItem.PerformClick();
        }

        #endregion

    }
}
