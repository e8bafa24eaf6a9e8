/*
 * Shows the roofs of the current level in a list view and keeps the list's highlighting in step
 * with the walls selected in the document. BuildView rebuilds m_roofs from walls with an available
 * roof bevel and from RoofCornerMural murals in the level's rooms, counting both kinds in
 * m_roofsCount. FillSelectedWallsCollection then derives m_selectedRoofs from the wall selection
 * and that count, and ChangeViewSelection copies membership into each item's IsSelectedItem. This
 * order matters, because a zero count makes the selection step do nothing. Clicking an item works
 * the other way, pushing one roof into the document selection, and a right click fills the context
 * menu with roof bevel commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NineRays.Obfuscator;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Edition;
using Priteza.Framework.ModuleCommunications;
using Design.Commands.RoofBevelActions;
using Design.Commands.RoofCornerMuralActions;
using Priteza.Utils.WPF;
using WPFControls.Utils;

namespace WPFControls.Explorers.RoofExplorer
{
    /// <summary>
    /// Interaction logic for RoofsListControl.xaml
    /// </summary>
    [NotObfuscate]
    public partial class RoofsListControl : ExplorerBase
    {
        /// <summary>
        /// Makes SubscribeEvents add each handler only once, however often it is called;
        /// UnsubscribeEvents resets it.
        /// </summary>
        private bool handlersAttached;
        private ObservableCollection<RoofItem> m_roofs;
        private readonly List<Construction> m_selectedRoofs;
        private Construction m_currentRoof;
        /// <summary>
        /// Number of items added by the last BuildView, wall bevels and corner murals together.
        /// FillSelectedWallsCollection does nothing while this is zero and also compares it with
        /// the number of walls that have a bevel.
        /// </summary>
        private int m_roofsCount;

        public RoofsListControl()
        {
            InitializeComponent();

            m_roofs = new ObservableCollection<RoofItem>();
            m_selectedRoofs = new List<Construction>();

            LayoutUtils.CompensateDpiScaling(this, m_listViewMain);
            ExplorerContextMenu = (ContextMenu)TryFindResource("m_contextMenu");
            LayoutUtils.CompensateDpiScaling(this, ExplorerContextMenu);
            LayoutUtils.CompensateDpiScaling(this, m_labelNoElements);

            InitStringResources();

            // These two handlers are attached for the control's lifetime, outside the
            // SubscribeEvents and UnsubscribeEvents pair.
            Get.DocumentManager.OnClosedMainDocument += CleanExplorer;
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
        }

        /// <summary>
        /// On an edition change the labels are reloaded and the list is emptied. The list is
        /// rebuilt here only if the control is visible; otherwise a later refresh rebuilds it.
        /// </summary>
        private void OnEditionManager_EditionLoadedEvent()
        {
            InitStringResources();
            CleanExplorer();
            if (IsVisible)
            {
                RefreshExplorer();
            }
        }

        private void InitStringResources()
        {
            m_labelNoElements.Content = FrameworkStrings.NO_ROOFS;
        }

        public override void SubscribeEvents()
        {
            if (!handlersAttached)
            {
                ChangeManager.ModifyingDocumentEvent += UpdateSelectionFromView;
                Priteza.Datamodel.Document.Updator.CurWall.Change += CurWall_Change;
                handlersAttached = true;
            }
        }

        public override void UnsubscribeEvents()
        {
            if (ChangeManager.ModifyingDocumentEvent != null)
            {
                ChangeManager.ModifyingDocumentEvent -= UpdateSelectionFromView;
            }
            Priteza.Datamodel.Document.Updator.CurWall.Change -= CurWall_Change;
            handlersAttached = false;
        }

        public override void RefreshExplorer()
        {
            base.RefreshExplorer();

            if (IsVisible)
            {
                BuildView();
            }

            // The selection step runs even when the control is hidden and BuildView was skipped;
            // it then uses the count from the last build, or does nothing after CleanExplorer has
            // set that count to zero.
            FillSelectedWallsCollection();
            ChangeViewSelection();
        }

        /// <summary>
        /// Disposes and removes every item in the current collection and resets the count, which
        /// leaves FillSelectedWallsCollection inactive until the next BuildView.
        /// </summary>
        private void CleanExplorer()
        {
            foreach (var item in m_roofs)
            {
                item.Dispose();
            }
            m_roofs.Clear();
            m_selectedRoofs?.Clear();
            m_currentRoof = null;
            m_roofsCount = 0;
        }

        private void CurWall_Change()
        {
            // The update is skipped when the control is not shown, no room is set, or the document
            // has no current wall.
            if (Visibility != Visibility.Visible ||
                Room == null ||
                Get.Document.CurrentWall == null)
            {
                return;
            }
            FillSelectedWallsCollection();
            ChangeViewSelection();
        }

        private void ChangeViewSelection()
        {
            foreach (var roof in m_roofs)
            {
                roof.IsSelectedItem = m_selectedRoofs.Contains(roof.SourceType);
            }
        }

        private void FillSelectedWallsCollection()
        {
            if (m_roofsCount == 0)
            {
                return;
            }

            m_selectedRoofs.Clear();

            // Gathers the bevel of each selected wall where one is available, then every
            // RoofCornerMural in any room whose connector parent is a selected wall.
            var roofsInRoom = Get.CurLevel.Walls.Selected.Where(wall => wall.RoofBevel.IsAvailable)
                .Select(wall => wall.RoofBevel).Cast<Construction>().ToList();

            foreach (Room room in Get.CurLevel.Rooms)
            {
                roofsInRoom.AddRange(room.Murals
                    .Where(mural => Get.CurLevel.Walls.Selected.Contains(mural.Connector.Parent))
                    .OfType<RoofCornerMural>().Cast<Construction>());
            }

            // The current roof is the current wall's bevel or, failing that, a mural attached to
            // the current wall. The break ends only the inner loop, so a match in a later room
            // replaces an earlier one, and the value can stay null.
            m_currentRoof = (Get.CurWall.RoofBevel.IsAvailable) ? Get.CurWall.RoofBevel : null;
            if (m_currentRoof == null)
            {
                foreach (Room room in Get.CurLevel.Rooms)
                {
                    foreach (var mural in room.Murals)
                    {
                        if (mural.Connector.Parent == Get.CurWall)
                        {
                            m_currentRoof = mural;
                            break;
                        }
                    }
                }
            }

            // Fast check if is "Show All elements" from the number of Walls with roof
            var roofWallCount = Get.CurLevel.Walls.Count(t => t.RoofBevel.IsAvailable);

            // The gathered set is replaced by the current roof alone when it is empty, holds one
            // roof, or the count of bevel walls differs from m_roofsCount. Example: 3 bevel walls
            // plus 2 corner murals give m_roofsCount 5 against roofWallCount 3, so only the
            // current roof is selected. With 3 bevel walls and no murals, two selected bevel walls
            // stay selected together.
            if (!roofsInRoom.Any() ||
                (roofsInRoom.Count == 1) ||
                (roofWallCount != m_roofsCount))
            {
                roofsInRoom.Clear();
                // m_currentRoof may be null here, and it is added to the selection anyway.
                roofsInRoom.Add(m_currentRoof);
            }

            foreach (var roof in roofsInRoom)
            {
                m_selectedRoofs.Add(roof);
            }
        }

        private ObservableCollection<RoofItem> Roofs
        {
            get { return m_roofs; }
        }

        private void BuildView()
        {
            // Without a room the empty label is shown and the previous items are kept; without a
            // current level the method returns and changes nothing.
            if (Room == null)
            {
                ShowNoElements();
                return;
            }

            if (Get.CurLevel == null)
            {
                return;
            }

            var walls = Get.CurLevel.Walls;

            // A new collection replaces m_roofs, which is why ItemsSource is assigned again below.
            // Wall bevels come first in wall order, followed by corner murals room by room.
            m_roofs = new ObservableCollection<RoofItem>();
            m_roofsCount = 0;

            foreach (Wall wall in walls)
            {
                if (wall.RoofBevel.IsAvailable)
                {
                    m_roofsCount++;

                    var image = GetImage("LevelEditor\\Roof.ico");
                    var roof = new RoofItem(wall.RoofBevel, image);
                    m_roofs.Add(roof);
                }
            }

            foreach (Room room in Get.CurLevel.Rooms)
            {
                foreach (var mural in room.Murals)
                {
                    if (mural is RoofCornerMural)
                    {
                        m_roofsCount++;

                        var image = GetImage("LevelEditor\\RoofCorner.ico");
                        var roof = new RoofItem(mural, image);
                        m_roofs.Add(roof);
                    }
                }
            }

            m_listViewMain.ItemsSource = m_roofs;

            // The empty label appears when the level has no bevel walls and no corner murals.
            if (!m_roofs.Any())
            {
                ShowNoElements();
                return;
            }

            ShowList();
        }

        public override void ShowNoElements()
        {
            base.ShowNoElements();
            m_labelNoElements.Visibility = Visibility.Visible;
        }

        public override void ShowList()
        {
            base.ShowList();
            m_labelNoElements.Visibility = Visibility.Hidden;
        }

        private ImageSource GetImage(string iconId)
        {
            // Loads the skin icon at size 32 and converts it into a WPF image source.
            return ImageUtils.IconToImageSource(Get.SkinManager.GetIconById(iconId, 32));
        }

        private void OnViewMain_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A press outside any ListViewItem leaves the selection unchanged.
            ListViewItem sItem = GetListViewItemClicked((FrameworkElement)e.OriginalSource, m_listViewMain);
            if (sItem == null)
            {
                return;
            }

            // A right press on a roof that belongs to a selection of two or more keeps that whole
            // selection, so the right-click menu opens over it.
            var sel = sItem.Content as RoofItem;

            // Avoid change the selection
            if (e.RightButton == MouseButtonState.Pressed &&
                m_selectedRoofs.Count > 1 &&
                m_selectedRoofs.Contains(sel.SourceType))
            {
                return;
            }

            // Multi-selection not allowed here
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                return;
            }

            SelectSingleItem(sel);
        }

        private void SelectSingleItem(RoofItem sel)
        {
            if (sel == null)
            {
                return;
            }

            // Every highlight is cleared first so that only the clicked item stays marked; it is
            // then passed on as a single selection.
            foreach (var roof in m_roofs)
            {
                roof.IsSelectedItem = false;
            }

            UpdateSelectionFromTree(sel, false);                        
        }      

        /// <summary>
        /// Hit-tests the list at the top-left corner of the element that received the mouse event,
        /// not at the pointer position. It then walks up the visual parents until it finds a
        /// ListViewItem, and returns null if the walk reaches the root without one.
        /// </summary>
        private ListViewItem GetListViewItemClicked(UIElement sender, UIElement listView)
        {
            // Get list view item clicked
            var point = sender.TranslatePoint(new System.Windows.Point(0, 0), listView);
            var hit = listView.InputHitTest(point) as DependencyObject;

            while (hit != null && !(hit is ListViewItem))
            {
                hit = System.Windows.Media.VisualTreeHelper.GetParent(hit);
            }

            return hit as ListViewItem;
        }

        private void OnListViewMain_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This tests the control's own Visibility; UpdateSelectionFromView then checks
            // IsVisible and empties the list if the control is not actually shown.
            if (Visibility != Visibility.Visible)
            {
                return;
            }

            UpdateSelectionFromView();
        }

        private void UpdateSelectionFromView()
        {
            if (!IsVisible || Room == null)
            {
                CleanExplorer();
                return;
            }

            // The selection is computed after BuildView, so it uses the roof count from this
            // build.
            BuildView();
            FillSelectedWallsCollection();
            ChangeViewSelection();
        }

        private void UpdateSelectionFromTree(RoofItem selectedRoof, bool multiSelection)
        {
            // When multiSelection is set, the item is only marked. Otherwise it becomes the only
            // entry in m_selectedRoofs and is registered with the selection object for its type,
            // bevel or corner mural. Any other construction type throws NotImplementedException.
            selectedRoof.IsSelectedItem = true;

            if (multiSelection)
            {
                return;
            }

            m_selectedRoofs.Clear();
            m_selectedRoofs.Add(selectedRoof.SourceType);

            if (selectedRoof.SourceType is RoofBevel bevel)
            {
                new RoofBevelSelectedObject().AddSelectedConstruction(bevel);
                return;
            }

            if (selectedRoof.SourceType is RoofCornerMural roof)
            {
                new RoofCornerSelectedObject().AddSelectedConstruction(roof);
                return;
            }

            throw new NotImplementedException(@"Unknown Roof");
        }

        private void OnMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Get the tag (aka the command) from the originating menu item and execute it
            ((e.OriginalSource as MenuItem).Tag as DralaVan.CommandAction).Execute();
        }

        private void OnItemRightMouseClick(object sender, MouseButtonEventArgs e)
        {
            // On every right click the menu is looked up again, emptied and refilled with new
            // command items created by a RoofActionsWrapper.
            ExplorerContextMenu = (ContextMenu)TryFindResource("m_contextMenu");
            ExplorerContextMenu.Items.Clear();

            var actionsWrapper = new RoofActionsWrapper();
            actionsWrapper.CreateItems();

            AddItemsToContextMenu(actionsWrapper.GetItems());
            actionsWrapper = null;
        }
    }
}
