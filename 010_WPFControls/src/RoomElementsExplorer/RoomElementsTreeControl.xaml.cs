/*
 * Shows the current room's elements as a WPF tree and keeps the tree's highlighting and the
 * document's selection in step in both directions. Document and mode events go through
 * FillSelectedElementsCollection, then BuildTreeView and ChangeTreeViewSelection, which refresh,
 * rebuild and highlight the items. Mouse and keyboard input goes out through
 * UpdateSelectionFromTree into Executor select commands, and the resulting document events come
 * back in through UpdateSelectionFromView. m_selectedElements is the state shared by both
 * directions, and m_reactToEvents stops highlighting from re-entering while a single click
 * switches work modes. Drag and drop moves elements between groups, a context menu is built per
 * click from action wrappers, and CleanExplorer resets all state when the main document closes or
 * an edition loads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Edition;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.ObjectShells;
using DralaVan;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.UI;
using Priteza.Utils;
using Priteza.Utils.WPF;
using WPFControls.Explorers;
using WPFControls.Explorers.RoomElementsExplorer;
using WPFControls.RoomElementsExplorer.ActionsWrappers;

namespace WPFControls.RoomElementsExplorer
{
    /// <summary>
    /// Interaction logic for RoomElementsTreeControl.xaml
    /// </summary>
    [NineRays.Obfuscator.NotObfuscate]
    public partial class RoomElementsTreeControl : ExplorerBase
    {
        #region fields
        /// <summary>
        /// The document's current element, as last read in FillSelectedElementsCollection; both the
        /// drag start and the drop checks work on this element rather than on the clicked row.
        /// </summary>
        RoomElement m_currentRoomElement;
        /// <summary>
        /// Document elements the tree treats as selected. A group stands in for its children when
        /// all of them are selected. The list object is kept for the control's lifetime and is only
        /// cleared and refilled.
        /// </summary>
        readonly List<RoomElement> m_selectedElements;
        /// <summary>
        /// Stops SubscribeEvents from attaching the same handlers twice; UnsubscribeEvents resets
        /// it.
        /// </summary>
        bool handlersAttached = false;
        /// <summary>
        /// Root items of the last build. BuildTreeView replaces the collection with the one
        /// returned by RoomElementItemsManager.GetRoomElements.
        /// </summary>
        ObservableCollection<RoomElementItem> m_roomElements;
        /// <summary>
        /// Item whose element is the current room element. It is the default anchor for Shift range
        /// selection, the source of a drop, and the parent whose ancestors are refreshed after a
        /// multi-selection.
        /// </summary>
        RoomElementItem m_currentlySelectedElement;
        /// <summary>
        /// Scratch result of the single-selection search in BuildTreeView and FindSelectedItem; it
        /// must be null before a search starts, because FindSelectedItem stops as soon as it is
        /// set.
        /// </summary>
        RoomElementItem m_selectedItem;
        /// <summary>
        /// Room element count at the last rebuild. BuildTreeView compares it with the room's
        /// current count to decide whether to rebuild.
        /// </summary>
        int m_numberOfElementsInRoom = 0;

        /// <summary>
        /// Set by a display action from the context menu so the next BuildTreeView rebuilds even
        /// when the element count is unchanged; cleared after the rebuild.
        /// </summary>
        bool m_rebuildAfterChangeVisibility = false;

        /// <summary>
        /// First item found selected by ChangeTreeViewSelection. It is scrolled into view when
        /// exactly one element is selected.
        /// </summary>
        private RoomElementItem m_itemToSelect;
        /// <summary>
        /// Mouse position at the last press in the tree; OnTreeViewItem_MouseMove measures the drag
        /// distance from it.
        /// </summary>
        private Point initialPosition;
        /// <summary>
        /// True after a double-click camera move or an animation menu action, so the next press in
        /// the tree stops the animator first.
        /// </summary>
        private bool m_isAnimationEnabled = false;

        /// <summary>
        /// Anchor of a Shift range selection. It is dropped by a plain click and kept by Shift
        /// clicks.
        /// </summary>
        private RoomElementItem m_startItem;
        /// <summary>
        /// Tree item under the last drop, or null when the drop landed outside any item.
        /// </summary>
        private RoomElementItem m_destinationItem = null;

        /// <summary>
        /// Payload of the running drag. It is disposed before a new drag starts and in
        /// CleanExplorer.
        /// </summary>
        private ElementDragDropWrapper m_currentDragItem;

        /// <summary>
        /// Wrapper that created the current context menu items. It is disposed before being
        /// replaced on the next right click.
        /// </summary>
        private ActionsWrapper m_actionsWrapper;
        /// <summary>
        /// Menu entries for moving a sanitary category, created once on first use and reused by
        /// every later category menu.
        /// </summary>
        private MenuItem m_moveUp;
        private MenuItem m_moveDown;
        /// <summary>
        /// Collection bound to the tree. After a rebuild it is the same object as m_roomElements;
        /// after Search it is the filtered result.
        /// </summary>
        private ObservableCollection<RoomElementItem> m_roomElementsToShow;

        /// <summary>
        /// False while a single click is being applied, so ChangeTreeViewSelection ignores the
        /// selection and mode events that the click raises itself.
        /// </summary>
        private bool m_reactToEvents = true;
        /// <summary>
        /// Kitchen mode turns off drag and drop, picks the kitchen room-object work mode on
        /// selection, and is passed to every RoomElementItemsManager call.
        /// </summary>
        private bool m_isKitchenMode = false;

        /// <summary>
        /// False while the item context menu is open, so mouse moves cannot start a drag.
        /// </summary>
        private bool m_react = true;
        #endregion

        #region constructors
        /// <summary>
        /// Builds the empty collections, adjusts the tree, the context menu and the empty-list
        /// label for DPI scaling, and attaches document-close and edition-load handlers. These
        /// handlers are separate from the ones SubscribeEvents manages.
        /// </summary>
        public RoomElementsTreeControl() : base()
        {
            InitializeComponent();

            m_selectedElements = new List<RoomElement>();
            m_roomElements = new ObservableCollection<RoomElementItem>();
            m_roomElementsToShow = new ObservableCollection<RoomElementItem>();

            LayoutUtils.CompensateDpiScaling(this, m_treeViewMain, false);

            // TryFindResource returns null when the resource is missing, which is why
            // ClearContextMenu checks the menu for null.
            this.ExplorerContextMenu = (ContextMenu)TryFindResource("m_contextMenu");
            LayoutUtils.CompensateDpiScaling(this, this.ExplorerContextMenu, false);

            LayoutUtils.CompensateDpiScaling(this, m_labelNoElements, false);

            InitStringResources();

            Get.DocumentManager.OnClosedMainDocument += CleanExplorer;
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;

            this.SizeChanged += RoomElementsTreeControl_SizeChanged;

            // ResourceDictionary.Add throws when the key already exists, so the margin entry is
            // removed first. This default top margin of 3 is replaced by a zero margin in
            // SetKitchenMode.
            Resources.Remove("m_itemMargine");
            Resources.Add("m_itemMargine", new Thickness(0, 3, 0, 0));
        }

        #endregion constructors

        /// <summary>
        /// After an edition loads, labels are reloaded and all items and selection state are
        /// dropped. The tree is rebuilt at once only when the control is visible; otherwise a later
        /// RefreshExplorer rebuilds it.
        /// </summary>
        private void OnEditionManager_EditionLoadedEvent()
        {
            InitStringResources();

            CleanExplorer();
            if (IsVisible)
                this.RefreshExplorer();
        }

        private void InitStringResources()
        {
            m_labelNoElements.Content = FrameworkStrings.NO_OBJECTS;
        }

        #region ExplorerBase overrides
        /// <summary>
        /// Attach event handlers interested in changes of the current document to the explorer
        /// </summary>
        public override void SubscribeEvents()
        {
            // Handlers are added only once. Current mural, room object, group and work mode
            // changes all lead to CurRoomElement_Change, and document modifications lead to
            // UpdateSelectionFromView.
            if (!handlersAttached)
            {
                ChangeManager.ModifyingDocumentEvent += UpdateSelectionFromView;
                Updator.CurMural.Change += CurRoomElement_Change;
                Updator.CurRoomObject.Change += CurRoomElement_Change;
                Updator.CurGroupObject.Change += CurRoomElement_Change;
                Get.UIManager.WorkModeChanged += CurRoomElement_Change;
                handlersAttached = true;
            }
        }

        /// <summary>
        /// Detach the event handlers
        /// </summary>
        public override void UnsubscribeEvents()
        {
            // The handlers are detached whatever the handlersAttached flag says, and the flag is
            // then cleared so a later SubscribeEvents attaches them again.
            if (ChangeManager.ModifyingDocumentEvent != null)
            {
                ChangeManager.ModifyingDocumentEvent -= UpdateSelectionFromView;
            }
            Updator.CurMural.Change -= CurRoomElement_Change;
            Updator.CurRoomObject.Change -= CurRoomElement_Change;
            Updator.CurGroupObject.Change -= CurRoomElement_Change;
            Get.UIManager.WorkModeChanged -= CurRoomElement_Change;
            handlersAttached = false;
        }

        /// <summary>
        /// The tree is built only while visible, but the selected set and the highlighting are
        /// refreshed either way.
        /// </summary>
        public override void RefreshExplorer()
        {
            base.RefreshExplorer();
            if (IsVisible)
                BuildTreeView();
            FillSelectedElementsCollection();
            ChangeTreeViewSelection();
        }

        /// <summary>
        /// Clean all the collections and delete the events
        /// </summary>
        private void CleanExplorer()
        {
            // Cancels any preview generation still running for the old items, then disposes and
            // forgets every item, selection reference, drag payload and menu wrapper, so no state
            // from the closed document survives into the next one.
            RoomElementItemsManager.Clean();
            TokenSource?.Cancel();

            ClearContextMenu();

            foreach (var item in m_roomElements)
            {
                item.Dispose();
            }

            m_roomElements.Clear();
            m_roomElementsToShow.Clear();
            m_selectedElements.Clear();
            m_currentRoomElement = null;

            m_currentlySelectedElement = null;
            m_selectedItem = null;
            m_itemToSelect = null;
            m_startItem = null;
            m_destinationItem = null;

            m_currentDragItem?.Dispose();
            m_currentDragItem = null;

            m_actionsWrapper?.Dispose();
            m_actionsWrapper = null;
        }

        /// <summary>
        /// Detaches the click handler from every MenuItem before ClearContextMenuItems removes the
        /// entries, so removed items no longer call OnMenuItem_Click. Entries that are not MenuItem
        /// are removed without detaching anything.
        /// </summary>
        private void ClearContextMenu()
        {
            if (ExplorerContextMenu != null)
            {
                foreach (var item in ExplorerContextMenu.Items)
                    if (item is MenuItem menuItem)
                        menuItem.Click -= OnMenuItem_Click;
            }
            ClearContextMenuItems();
        }

        #endregion ExplorerBase overrides

        #region event handlers
        /// <summary>
        /// Refreshes only the selected set and the highlighting, without a rebuild. It does nothing
        /// while the control is hidden, when there is no room or no current element, and in work
        /// modes other than room object and mural mode.
        /// </summary>
        private void CurRoomElement_Change()
        {
            bool isVisibleExplorer = Visibility == Visibility.Visible;
            if (!isVisibleExplorer || Room == null || Get.GetCurrentRoomElement() == null)
                return;

            var mode = Get.UIManager.WorkMode;
            if (mode == WorkModes.RoomObjectMode || mode == WorkModes.MuralMode)
            {
                FillSelectedElementsCollection();
                ChangeTreeViewSelection();
            }

        }

        /// <summary>
        /// Depth-first search for the item whose element is m_selectedElements[0]; it descends only
        /// into items whose element is a group. A match found at a deeper level is seen through
        /// m_selectedItem right after the recursive call returns, which ends the scan at every
        /// level. The caller must ensure m_selectedElements is not empty.
        /// </summary>
        void FindSelectedItem(RoomElementItem parentItem)
        {
            foreach (var child in parentItem.ChildrenElements)
            {
                if (child.SourceType is GroupObject)
                {
                    FindSelectedItem(child);
                }
                if (m_selectedItem != null)
                {
                    return;
                }
                if (child.SourceType == m_selectedElements[0])
                {
                    m_selectedItem = child;
                    return;
                }
            }
        }

        /// <summary>
        /// First re-reads the existing items of the selected elements and their ancestors so edited
        /// names and states show. Then it decides whether to replace the whole item collection;
        /// force, as passed by Group, always replaces it.
        /// </summary>
        private void BuildTreeView(bool force = false)
        {
            // Without a room, only the no-objects label is shown and the old items stay as they
            // are.
            if (Room == null)
            {
                ShowNoElements();
                return;
            }

            bool isVisibleExplorer = Visibility == Visibility.Visible;
            if (!isVisibleExplorer)
                return;

            // An empty room shows the label but carries on, so stale items are still caught by the
            // count comparison below.
            if (!Room.SortedElements.Any())
                ShowNoElements();

            if (m_selectedElements.Count == 1) //if single element is selected - search it in the tree
            {
                foreach (var item in m_roomElements)
                {
                    if (item.SourceType is GroupObject)
                    {
                        FindSelectedItem(item);
                    }
                    if (m_selectedItem != null)
                    {
                        break;
                    }
                    if (item.SourceType == m_selectedElements[0])
                    {
                        m_selectedItem = item;
                        break;
                    }
                }
                if (m_selectedItem != null)
                {
                    // The item is given its element again and re-reads its members, and each
                    // ancestor up to the root is refreshed as well.
                    m_selectedItem.SourceType = m_selectedElements[0];
                    m_selectedItem.InitializeMembers();

                    if (m_selectedItem?.ParentElement != null)
                    {
                        UpdateParentProperties(m_selectedItem.ParentElement);
                    }
                    // Cleared so the next search starts empty; FindSelectedItem would otherwise
                    // stop immediately.
                    m_selectedItem = null;
                }
            }
            else if (m_selectedElements.Count > 0) //if multiple elements are selected - update all elements and their parents
            {
                // Only root-level items are checked here, so nested selected items are not
                // refreshed. Only the ancestors of the current element's item are updated.
                foreach (var item in m_roomElements)
                {
                    if (m_selectedElements.Contains(item.SourceType))
                    {
                        item.InitializeMembers();
                    }
                }
                if (m_currentlySelectedElement != null && m_currentlySelectedElement.ParentElement != null)
                {
                    UpdateParentProperties(m_currentlySelectedElement.ParentElement);
                }

            }


            // A rebuild is needed only when the element count differs from the last build; zero
            // means no build has happened yet, so the first call for a non-empty room rebuilds. For
            // example, 12 stored against 13 now in the room triggers a rebuild, and so does 0
            // against 13.
            bool needRebuild = m_numberOfElementsInRoom != Room.SortedElements.Count;

            // The nesting check runs only when the count matches, because a count difference
            // already forces the rebuild.
            if (!needRebuild && RoomElementItemsManager.IsRoomObjectNestingLevelChanged(m_isKitchenMode))
                needRebuild = true;

            if (m_rebuildAfterChangeVisibility)
                needRebuild = true;

            if (force)
                needRebuild = true;

            if (!needRebuild)
                return;

            // The tree is detached from the old collection before it is replaced, then bound to
            // the new one.
            m_treeViewMain.ItemsSource = null;
            m_numberOfElementsInRoom = Get.CurRoom.SortedElements.Count;

            // The manager receives the previous items and returns the collection for this build.
            // Any search filter is dropped because the shown collection becomes the full set.
            m_roomElements = RoomElementItemsManager.GetRoomElements(m_roomElements, m_isKitchenMode);

            m_roomElementsToShow = m_roomElements;
            m_treeViewMain.ItemsSource = m_roomElementsToShow;

            if (!m_roomElementsToShow.Any())
            {
                ShowNoElements();
            }
            else
            {
                ShowList();
            }


            // Previews still being generated for the previous build are cancelled before a new
            // token is created for this build.
            if (TokenSource != null)
            {
                TokenSource.Cancel();
            }

            m_rebuildAfterChangeVisibility = false;
            TokenSource = new CancellationTokenSource();
            var cancellationToken = TokenSource.Token;



            // Dispatcher.Invoke at Loaded priority lets pending higher-priority work, such as
            // layout of the new items, run first. It still blocks until the delegate returns. A
            // later rebuild or CleanExplorer cancels preview generation through the token.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(() =>
            {
                RoomElementItemsManager.GeneratePreviews(m_roomElements, cancellationToken);
            }));

            // The item count may have shown or hidden the vertical scroll bar, so the item width
            // is recomputed.
            SetItemMaxWidth();
        }

        /// <summary>
        /// Cancellation source for the preview generation of the latest build; it is replaced by
        /// each rebuild and cancelled by CleanExplorer.
        /// </summary>
        public CancellationTokenSource TokenSource { get; set; }

        public override void ShowNoElements()
        {
            base.ShowNoElements();
            m_labelNoElements.Visibility = Visibility.Visible;
        }

        public override void ShowList()
        {
            base.ShowList();
            m_labelNoElements.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Re-reads the item's members and then those of each ancestor, stopping at the root item,
        /// which has no parent.
        /// </summary>
        private void UpdateParentProperties(RoomElementItem parent)
        {
            parent.InitializeMembers();
            if (parent.ParentElement != null)
            {
                UpdateParentProperties(parent.ParentElement);
            }
        }

        /// <summary>
        /// Update selection parameters in accordance with changes in 3D-view or explorers
        /// </summary>
        private void UpdateSelectionFromView()
        {
            // When hidden or without a room, the explorer is cleared instead of updated, so the
            // next visible refresh starts from an empty tree.
            bool isVisibleExplorer = IsVisible;
            if (!isVisibleExplorer || Room == null)
            {
                CleanExplorer();
                return;
            }

            // The order matters: the selected set is read first because BuildTreeView refreshes
            // the items of those elements, and highlighting comes last so it applies to the
            // rebuilt items.
            FillSelectedElementsCollection();
            BuildTreeView();

            ChangeTreeViewSelection();
        }


        /// <summary>
        /// Depth-first search of all descendants, not only groups, for the item of
        /// m_currentRoomElement. A return leaves only the current level, so the callers keep
        /// scanning the remaining siblings after a nested match. If nothing matches,
        /// m_currentlySelectedElement keeps its previous value.
        /// </summary>
        void GetCurrentlySelectedElement(RoomElementItem root)
        {
            foreach (var child in root.ChildrenElements)
            {
                if (child.SourceType == m_currentRoomElement)
                {
                    m_currentlySelectedElement = child;
                    return;
                }

                if (child.ChildrenElements.Any())
                    GetCurrentlySelectedElement(child);
            }
        }

        /// <summary>
        /// Reads the document's current element and selection into m_selectedElements, locates the
        /// current element's item, and drops the Shift anchor unless Shift or Ctrl is held. Without
        /// a room it only shows the label and leaves the set unchanged.
        /// </summary>
        private void FillSelectedElementsCollection()
        {
            if (Room == null)
            {
                ShowNoElements();
                return;
            }

            m_currentRoomElement = Get.GetCurrentRoomElement();

            m_selectedElements.Clear();

            // The loop stops at a root-level match. Below the root, GetCurrentlySelectedElement
            // does the search.
            foreach (var item in m_roomElements)
            {
                if (item.SourceType == m_currentRoomElement)
                {
                    m_currentlySelectedElement = item;
                    break;
                }

                if (item.ChildrenElements.Any())
                    GetCurrentlySelectedElement(item);
            }

            bool shiftMode = (Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift));
            bool controlMode = (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl));

            if (!shiftMode && !controlMode)
            {
                m_startItem = null;
            }

            // When the document reports no selection, the current element alone counts as
            // selected.
            List<RoomElement> selectedElements = Room.GetSelectedElements();
            if (!selectedElements.Any() && m_currentRoomElement != null)
                selectedElements.Add(m_currentRoomElement);

            // Example with group G whose children are A and B: selection {A, B} becomes {G}, and
            // the Contains check keeps G from being added twice. Selection {A} becomes {G} while
            // the explorer is not activated and {A} while it is, so clicks in the tree can address
            // single members. Elements with no group are added as they are.
            foreach (var item in selectedElements)
            {
                if (item.Group != null)
                {
                    if (IsGroupContainsAllSelectedElements(item.Group))
                    {
                        if (!m_selectedElements.Contains(item.Group))
                            m_selectedElements.Add(item.Group);
                    }
                    else
                    {
                        if (!Get.UIManager.ExplorerActivated())
                            m_selectedElements.Add(item.Group);
                        else
                            m_selectedElements.Add(item);
                    }
                }
                else
                    m_selectedElements.Add(item);
            }
        }

        /// <summary>
        /// True only when every child of the group is in the document's selection; the selection is
        /// fetched again for each child. A group with no children gives true.
        /// </summary>
        private bool IsGroupContainsAllSelectedElements(GroupObject sourceGroup)
        {
            foreach (RoomElement child in sourceGroup.Children)
            {
                if (!Room.GetSelectedElements().Contains(child))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Highlight visible items and expand the tree in order to hit the selected item
        /// </summary>
        private void ChangeTreeViewSelection()
        {
            // Skipped while a single click is being applied in UpdateSelectionFromTree.
            if (!m_reactToEvents)
                return;

            m_itemToSelect = null;
            try
            {
                foreach (var item in m_roomElements)
                {
                    if (m_selectedElements.Contains(item.SourceType))
                    {
                        item.IsSelectedItem = true;
                        if (m_itemToSelect == null)
                            m_itemToSelect = item;
                    }
                    else
                    {
                        item.IsSelectedItem = false;
                    }

                    var children = item.GetChildren();
                    if (children.Any())
                    {
                        ChangeTreeViewSelectionRecursive(item);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("RoomElementsTreeControl::ChangeTreeViewSelection()", ex);
            }


            if (m_selectedElements.Count > 1)
                return;

            // Before containers exist there is nothing to scroll to.
            if (m_treeViewMain.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.NotStarted)
                return;

            if (m_itemToSelect != null)
            {
                // The tree's own generator creates containers only for root-level items, so a
                // nested m_itemToSelect gives null and no scrolling happens.
                TreeViewItem tvItem = (TreeViewItem)m_treeViewMain.ItemContainerGenerator.ContainerFromItem(m_itemToSelect);
                if (tvItem != null)
                {
                    tvItem.BringIntoView();
                }
            }
        }

        /// <summary>
        /// A child is highlighted when its element is selected, or when the parent has an
        /// IDMTypeKey and the child's element is the current room object. A highlighted child
        /// expands its parent, and if the parent's element belongs to a group, the ancestors are
        /// expanded as well. Only children whose element is a group are searched further.
        /// </summary>
        private void ChangeTreeViewSelectionRecursive(RoomElementItem element)
        {
            if (element == null)
                return;

            var children = element.GetChildren();

            foreach (var child in children)
            {
                bool select = m_selectedElements.Contains(child.SourceType);
                if (element.IDMTypeKey.HasValue && Get.CurRoomObject == child.SourceType)
                    select = true;

                if (select)
                {
                    child.IsSelectedItem = true;
                    if (m_itemToSelect == null)
                        m_itemToSelect = element;

                    element.IsExpandedItem = true;

                    if (element.SourceType?.Group != null)
                    {
                        ExpandBranchOfTree(element.ParentElement);
                    }
                }
                else
                    child.IsSelectedItem = false;

                if (child.SourceType is GroupObject)
                {
                    ChangeTreeViewSelectionRecursive(child);
                }
            }
        }

        #region mouse events
        /// <summary>
        /// Highlights all the items when Ctrl+A is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllItems(object sender, ExecutedRoutedEventArgs e)
        {
            // Selects the root-level items currently shown, which after Search are the filtered
            // ones.
            UpdateSelectionFromTree(m_roomElementsToShow.ToList());
        }

        /// <summary>
        /// Expands the item and climbs up the parents for as long as the item's element belongs to
        /// a group.
        /// </summary>
        private void ExpandBranchOfTree(RoomElementItem parentItem)
        {
            parentItem.IsExpandedItem = true;

            if (parentItem.SourceType?.Group != null)
            {
                ExpandBranchOfTree(parentItem.ParentElement);
            }
        }

        /// <summary>
        /// Delete selected element when Del button is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTreeViewMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete runs the delete command for the document's selection and marks the key
            // handled so the tree does not process it further.
            if (e.Key == Key.Delete)
            {
                Executor.ExecuteDeleteObjectCommand();
                e.Handled = true;
                return;
            }

            // The Control modifier is read from Keyboard.Modifiers and the letter from
            // Keyboard.IsKeyDown, so the letter checks still work when the event's key is the
            // modifier.
            bool controlPressed = ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control);

            if (controlPressed && Keyboard.IsKeyDown(Key.G)) //Create group by pressing ctrl+G
            {
                if (m_selectedElements.Count > 1)
                {
                    // After confirmation, elements that all share one group go through CreateGroup
                    // with the explicit list; otherwise GroupElements acts on the document's
                    // selection. With fewer than two selected, Ctrl+G is left unhandled.
                    if (new CreateGroupElementsExtender().ConfirmExecution())
                    {
                        if (IsCommonGroup(m_selectedElements))
                            Executor.CreateGroup(m_selectedElements);
                        else
                            Executor.GroupElements();
                    }
                    e.Handled = true;
                    return;
                }

            }
            else if (controlPressed && Keyboard.IsKeyDown(Key.U)) //Ungroup via ctrl+U
            {
                // Ungrouping applies only when exactly one element is selected and it is a group.
                GroupObject group = m_selectedElements.Count == 1 ? m_selectedElements[0] as GroupObject : null;
                if (m_selectedElements.Count == 1 && group != null)
                {
                    Executor.UngroupElements(group);
                    e.Handled = true;
                    return;
                }
            }
            else if (controlPressed && Keyboard.IsKeyDown(Key.A)) //Select all elements via ctrl+A
            {
                // Unlike the SelectAllItems command, this uses every root-level item, not only
                // those shown after a search.
                UpdateSelectionFromTree(new List<RoomElementItem>(m_roomElements));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Draw without highlight for all items. The method is called recurrently for all nodes
        /// </summary>
        /// <param name="item"></param>
        private void UnHighlightAllItems(RoomElementItem item)
        {
            // Removes the highlight from the item and all its descendants, whether or not they are
            // groups.
            item.IsSelectedItem = false;
            if (item.ChildrenElements.Any())
            {
                foreach (var child in item.ChildrenElements)
                {
                    UnHighlightAllItems(child);
                }
            }
        }

        /// <summary>
        /// Removes the highlight from the whole tree and then applies a single, non-additive
        /// selection. A null item is ignored.
        /// </summary>
        private void SelectSingleNode(RoomElementItem sel)
        {
            if (sel == null)
                return;

            foreach (var item in m_roomElements)
            {
                UnHighlightAllItems(item);
            }
            UpdateSelectionFromTree(sel, false);
        }

        /// <summary>
        /// Change the global state of the selected elements and current room element. The Gui is updated via events (ChangeManager_ModifyingDocumentEvent)
        /// </summary>
        /// <param name="selItems"></param>
        private void UpdateSelectionFromTree(List<RoomElementItem> selItems)
        {
            // Replaces the selected set with the elements of the given items; items without an
            // element, such as category rows, are skipped. The select command makes the document
            // raise its change events, which reach UpdateSelectionFromView.
            m_selectedElements.Clear();
            CancelEditModeIfNeeded(true);

            foreach (var selItem in selItems)
            {
                if (selItem.SourceType != null)
                    m_selectedElements.Add(selItem.SourceType);
            }
            Executor.ExecuteSelectElementCommand(m_selectedElements);
        }

        /// <summary>
        /// Change the global state of the selected elements and current room element. The Gui is updated via events (ChangeManager_ModifyingDocumentEvent)
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <param name="multiSelection"></param>
        private void UpdateSelectionFromTree(RoomElementItem selectedItem, bool multiSelection)
        {
            // With multiSelection the item's element is toggled in the set, and the only remaining
            // element is never removed: {A, B} clicking B gives {A}, and {A} clicking A stays {A}.
            // Without it, the set becomes the single element and the work mode and view mode are
            // adjusted to its type.
            selectedItem.IsSelectedItem = true;
            CancelEditModeIfNeeded(multiSelection);

            if (multiSelection)
            {
                if (!m_selectedElements.Contains(selectedItem.SourceType))
                {
                    if (selectedItem.SourceType != null)
                        m_selectedElements.Add(selectedItem.SourceType);
                }
                else
                {
                    if (m_selectedElements.Count > 1)
                        m_selectedElements.Remove(selectedItem.SourceType);
                }
                Executor.ExecuteSelectElementCommand(m_selectedElements);
            }
            else
            {
                // disable reaction to events while selecting room object, because there is undesirable mode change chain.
                // Executor.ExecuteSelectElementCommand(..)->mode change->execute command via button->mode change
                m_reactToEvents = false;

                // Only one branch below matches, because an element is at most one of mural, room
                // object or group. For a group, the set holds the group while the select command
                // may receive one of its members.
                m_selectedElements.Clear();
                if (selectedItem.SourceType != null)
                    m_selectedElements.Add(selectedItem.SourceType);

                Mural mural = selectedItem.SourceType as Mural;
                RoomObject roomObject = selectedItem.SourceType as RoomObject;
                GroupObject group = selectedItem.SourceType as GroupObject;

                // A mural is selected, and room-object or roof-mural mode switches to mural mode
                // so the mural can be edited.
                if (mural != null)
                {
                    Executor.ExecuteSelectElementCommand(mural);

                    if (Get.UIManager.WorkMode == WorkModes.RoomObjectMode || Get.UIManager.WorkMode == WorkModes.RoofMuralMode)
                    {
                        Get.UIManager.SwitchWorkMode(WorkModes.MuralMode);
                    }
                }
                // A room object switches mural mode to the kitchen or standard room-object mode;
                // other modes are kept.
                if (roomObject != null)
                {
                    Executor.ExecuteSelectElementCommand(roomObject);
                    if (Get.UIManager.WorkMode == WorkModes.MuralMode)
                    {
                        if (m_isKitchenMode)
                            Get.UIManager.SwitchWorkMode(WorkModes.KitchenRoomObjectMode);
                        else
                            Get.UIManager.SwitchWorkMode(WorkModes.RoomObjectMode);
                    }
                }
                if (group != null)
                {
                    // when a group of a room elements is selected, a room object mode should be enabled due to mode change while elements are dragged
                    if (group.RoomObjects.Any())
                    {
                        if (m_isKitchenMode)
                        {
                            if (Get.UIManager.WorkMode != WorkModes.KitchenRoomObjectMode)
                            {
                                Get.UIManager.SwitchWorkMode(WorkModes.KitchenRoomObjectMode);
                            }
                        }
                        else
                        {
                            if (Get.UIManager.WorkMode != WorkModes.RoomObjectMode)
                            {
                                Get.UIManager.SwitchWorkMode(WorkModes.RoomObjectMode);
                            }
                        }
                        
                        // The group's main room object is selected, or its first room object when
                        // the group has no main one.
                        RoomObject roomObj = IDMUtils.GetMainRoomObjectOfGroup(group);
                        if (roomObj == null)
                            roomObj = group.RoomObjects[0];

                        Executor.ExecuteSelectElementCommand(roomObj);
                    }
                    else if (group.Murals.Any())
                    {
                        if (Get.UIManager.WorkMode != WorkModes.MuralMode)
                        {
                            Get.UIManager.SwitchWorkMode(WorkModes.MuralMode);
                        }
                        Executor.ExecuteSelectElementCommand(group.Murals[0]);
                    }
                    else
                        Executor.ExecuteSelectElementCommand(group);
                }

                // An element attached by a side face switches plan views: on a wall face, the
                // plan-central view changes to the plan view; on a mural face, the plan view
                // changes to the plan-central view. Other view modes are kept.
                if (selectedItem.SourceType?.Connector is SideFaceConnector)
                {
                    if (Get.UIManager.ViewMode == ViewModes.PlanCentralView && selectedItem.SourceType.Connector.Parent is Wall)
                    {
                        Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.PlanView);
                    }
                    else if (Get.UIManager.ViewMode == ViewModes.PlanView && selectedItem.SourceType.Connector.Parent is Mural)
                    {
                        Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.PlanCentralView);
                    }
                }
            }

            // Reached by both branches, so highlighting reacts again after the multi-selection
            // path as well.
            m_reactToEvents = true;
        }

        /// <summary>
        /// Catch the moment when mouse button is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeViewMain_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Presses on the element named m_hideBorder, or on its direct child, are ignored here
            // and leave the selection alone.
            if (ClickOnHideButton(e.Source as FrameworkElement))
                return;

            // Any press in the tree stops a camera animation started from the explorer.
            if (m_isAnimationEnabled)
            {
                Get.OperationManager.Execute("void StopAnimator(void)");
                m_isAnimationEnabled = false;
            }

            this.initialPosition = e.GetPosition(m_treeViewMain);

            // Presses that do not land on a tree item, such as on empty space, change nothing.
            TreeViewItem treeViewItem = GetTreeViewItemClicked((FrameworkElement)e.OriginalSource, m_treeViewMain);

            if (treeViewItem == null)
                return;

            bool shiftMode = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
            bool controlMode = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

            RoomElementItem sel = treeViewItem.Header as RoomElementItem;

            // Without Shift, a Ctrl click moves an existing anchor to the clicked item, and any
            // other click drops the anchor. A Shift click keeps it for the range below.
            if (!shiftMode)
            {
                if (m_startItem != null && controlMode)
                {
                    m_startItem = sel;
                }
                else
                {
                    m_startItem = null;
                }
            }

            // The explorer mode goes from not activated to Active, and from Active to LiveOn; any
            // other state is kept.
            if (!Get.UIManager.ExplorerActivated())
                Get.UIManager.ExplorerMode = ExplorerModeStates.Active;
            else
            {
                if (Get.UIManager.ExplorerMode == ExplorerModeStates.Active)
                    Get.UIManager.ExplorerMode = ExplorerModeStates.LiveOn;
            }
            // A right click on an item that is already part of a multi-selection keeps the whole
            // selection, so the context menu applies to all of it.
            if (e.RightButton == MouseButtonState.Pressed && m_selectedElements.Count > 1 && m_selectedElements.Contains(sel.SourceType))
            {// do nothing
                return;
            }
            // Rows without an element and group rows clear the single-element mode; any other
            // element sets it.
            if (sel.SourceType == null || sel.SourceType is GroupObject)
                Get.UIManager.SingleElementMode = false;
            else
                Get.UIManager.SingleElementMode = true;
            // Ctrl with nothing selected acts as a plain click; otherwise the item is toggled,
            // provided CanMultiselection allows it.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (!m_selectedElements.Any())
                {
                    SelectSingleNode(sel);
                    return;
                }

                if (!CanMultiselection(sel))
                    return;

                UpdateSelectionFromTree(sel, true);
            }
            else if (shiftMode)
            {
                if (!CanMultiselection(sel))
                    return;

                // On the first Shift click, the current element's item becomes the anchor and the
                // range runs between it and the clicked item. Later Shift clicks pass the anchor
                // as the second argument, so the anchor's parent decides which sibling list the
                // range comes from.
                if (m_startItem == null)
                {
                    m_startItem = m_currentlySelectedElement;
                    UpdateSelectionFromTree(GetElementsToSelect(m_currentlySelectedElement, sel));
                }
                else
                {
                    UpdateSelectionFromTree(GetElementsToSelect(sel, m_startItem));
                }
            }
            else
            {
                SelectSingleNode(sel);
            }

            // A double click in the 3D view saves the current camera and the invisible objects of
            // the current level as the start viewpoint, then moves the camera to a view of the
            // element. The selection from this same press has already been applied.
            if (e.ClickCount == 2 && sel.SourceType != null)
            {
                if (Get.UIManager.ViewMode != ViewModes.View3D)
                    return;

                m_isAnimationEnabled = true;
                Viewpoint current = new Viewpoint(string.Empty);
                current.Assign(Get.Camera);
                current.SaveInvisibleObjects(Get.CurLevel);
                Viewpoint viewpoint = new Priteza.Datamodel.Priteza.Datamodel.Viewpoints.CameraViewOfRoomElementViewpoint(sel.SourceType, Get.Camera);
                ApertureCommands.ViewpointManager.Instance.MoveToViewpoint(current, viewpoint, Get.CurRoom, false);
            }
        }

        /// <summary>
        /// True when the element, or its logical parent, is named m_hideBorder. A null element
        /// gives false.
        /// </summary>
        private bool ClickOnHideButton(FrameworkElement element)
        {
            if (element?.Name == "m_hideBorder")
                return true;

            var parent = element?.Parent as FrameworkElement;
            if (parent != null && parent.Name == "m_hideBorder")
                return true;

            return false;
        }

        /// <summary>
        /// Returns the consecutive items between two rows of one list: the children of sel's parent
        /// when that parent is a group, otherwise the root-level items. For example, indexes 5 and
        /// 2 give the items at 2, 3, 4 and 5. An empty list comes back when either row is not found
        /// in that list.
        /// </summary>
        private List<RoomElementItem> GetElementsToSelect(RoomElementItem currentlySelectedElement, RoomElementItem sel)
        {
            bool isChild = sel.ParentElement != null && sel.ParentElement.SourceType is GroupObject;
            var indexOfSel = isChild ? sel.ParentElement.ChildrenElements.IndexOf(sel) : m_roomElements.IndexOf(sel);
            var indexOfCurSel = isChild ? sel.ParentElement.ChildrenElements.IndexOf(currentlySelectedElement) : m_roomElements.IndexOf(currentlySelectedElement);
            var elementsColl = isChild ? sel.ParentElement.ChildrenElements : m_roomElements;

            List<RoomElementItem> list = new List<RoomElementItem>();
            int min = Math.Min(indexOfSel, indexOfCurSel);
            int max = Math.Max(indexOfSel, indexOfCurSel);

            if (min < 0 || max < 0)
                return list;

            for (int i = min; i <= max; i++)
            {
                list.Add(elementsColl[i]);
            }
            return list;
        }

        /// <summary>
        /// An item without an element, or an impact on either side, cannot be multi-selected. If
        /// the clicked element is in a group, every element already selected must belong to that
        /// group; if the first selected element is in a group, the clicked element must belong to
        /// it. For example, A and B in group G: with {A} selected, B is allowed, but an ungrouped C
        /// is refused.
        /// </summary>
        private bool CanMultiselection(RoomElementItem sel)
        {
            if (sel.SourceType == null)
                return false;

            if (sel.SourceType is Impact || m_currentlySelectedElement?.SourceType is Impact)
                return false;

            if (sel.SourceType.Group != null)
            {
                foreach (RoomElement item in m_selectedElements)
                {
                    if (!sel.SourceType.Group.Contains(item))
                        return false;
                }
            }
            if (m_selectedElements.Count > 0)
            {
                if (m_selectedElements[0].Group != null)
                {
                    if (!m_selectedElements[0].Group.Contains(sel.SourceType))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Translates the top-left corner of the source element into tree coordinates, hit-tests
        /// that point and walks up the visual tree to the first TreeViewItem. It returns null when
        /// nothing is hit or no TreeViewItem encloses the hit.
        /// </summary>
        private TreeViewItem GetTreeViewItemClicked(UIElement sender, UIElement treeView)
        {
            Point point = sender.TranslatePoint(new Point(0, 0), treeView);
            DependencyObject element = treeView.InputHitTest(point) as DependencyObject;

            while (element != null)
            {
                if (element is TreeViewItem)
                    break;

                element = VisualTreeHelper.GetParent(element);
            }

            return element as TreeViewItem;
        }

        /// <summary>
        /// Drop event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTreeViewItem_Drop(object sender, DragEventArgs e)
        {
            if (m_isKitchenMode)
                return;

            if (Get.PritezaSettings.CurrentUserSettings.GroupObjectsInSideExplorer)
                return;

            e.Effects = DragDropEffects.Move;
            e.Handled = true;
            TreeViewItem item = GetNearestContainer(e.OriginalSource as UIElement);

            if (item == null)
                m_destinationItem = null;
            else
                m_destinationItem = item.Header as RoomElementItem;

            // Dropping the item onto itself does nothing.
            if (m_currentlySelectedElement == m_destinationItem)
                return;

            Mural curMural = m_currentlySelectedElement.SourceType as Mural;
            RoomObject curRoomObject = m_currentlySelectedElement.SourceType as RoomObject;
            GroupObject curGroup = m_currentlySelectedElement.SourceType as GroupObject;

            // A drop outside every item, or from inside a group onto an ungrouped item that is not
            // a group, takes the element out of its group. A mural is ungrouped, a room object is
            // removed from its group unless that group is a shower drain group, and a group is
            // removed from its parent group. The tree is then rebuilt.
            if (m_destinationItem == null || (m_destinationItem.SourceType.Group == null && m_currentlySelectedElement.SourceType.Group != null && !(m_destinationItem.SourceType is GroupObject)))
            {
                if (curMural != null && curMural.Group != null)
                    Executor.UngroupElements(curMural);
                if (curRoomObject != null && curRoomObject.Group != null)
                {
                    if (curRoomObject.Group is ShowerDrainGroup)
                        return;

                    Executor.RemoveRoomObjectFromGroup(curRoomObject);
                }
                if (curGroup != null && curGroup.Group != null)
                    Executor.RemoveGroupFromGroup(curGroup);
                BuildTreeView();
                return;
            }

            // No drop into a shower drain group, and none into the group that already holds the
            // element.
            if (m_destinationItem.SourceType is GroupObject)
            {
                if (m_destinationItem.SourceType is ShowerDrainGroup)
                    return;

                if (m_currentlySelectedElement.SourceType.Group != null &&
                    m_currentlySelectedElement.SourceType.Group == m_destinationItem.SourceType)
                    return;
            }

            // No drop onto a member of the dragged group itself, and none onto a member of a
            // shower drain group.
            if (m_destinationItem.SourceType.Group != null)
            {
                if (m_destinationItem.SourceType.Group == m_currentlySelectedElement.SourceType ||
                    m_destinationItem.SourceType.Group is ShowerDrainGroup)
                    return;
            }

            // The target group is the destination when it is a group, otherwise the destination's
            // own group. For example, a room object dropped on a row inside group G moves into G;
            // dropped on an ungrouped row, it does not move.
            GroupObject destGroup = m_destinationItem.SourceType as GroupObject;
            if (curMural != null)
            {
                if (!(m_destinationItem.SourceType is GroupObject) && m_destinationItem.SourceType.Group == null)
                    return;

                Executor.MoveToNewGroup(curMural, destGroup ?? m_destinationItem.SourceType.Group);
            }
            if (curRoomObject != null)
            {
                if (!(m_destinationItem.SourceType is GroupObject) && m_destinationItem.SourceType.Group == null)
                    return;

                Executor.MoveToNewGroup(curRoomObject, destGroup ?? m_destinationItem.SourceType.Group);
            }
            if (curGroup != null)
            {
                if (destGroup == null && m_destinationItem.SourceType.Group == null)
                    return;

                Executor.MoveToNewGroup(curGroup, destGroup ?? m_destinationItem.SourceType.Group);
            }

            // Rebuilt without force, so the change must show up as a different element count or
            // nesting level to replace the items.
            BuildTreeView();
        }

        /// <summary>
        /// True when every element has a group and it is the first element's group. For example,
        /// {A, B} both in G gives true; if either is ungrouped or in another group, false. An empty
        /// list gives true, while an empty m_selectedElements would fail on elements[0] only if the
        /// loop ran.
        /// </summary>
        private bool IsCommonGroup(List<RoomElement> elements)
        {
            foreach (var item in elements)
            {
                if (item.Group == null || (item.Group != null && item.Group != elements[0].Group))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Walks visual parents from the element itself to the first TreeViewItem. It gives null
        /// when the element is null or a parent is not a UIElement.
        /// </summary>
        private TreeViewItem GetNearestContainer(UIElement element)
        {
            TreeViewItem container = element as TreeViewItem;
            while (container == null && element != null)
            {
                element = VisualTreeHelper.GetParent(element) as UIElement;
                container = element as TreeViewItem;
            }
            return container;
        }

        /// <summary>
        /// A drag starts only while the left button is held with the grouping setting off, and not
        /// on an expander toggle. The pointer must have moved at least 20 units from the press
        /// position, for example from (10, 10) to (10, 31). Corner murals and members of shower
        /// drain groups are not dragged.
        /// </summary>
        private void OnTreeViewItem_MouseMove(object sender, MouseEventArgs e)
        {
            if (!m_react)
                return;

            if (m_isKitchenMode)
                return;

            var currentPosition = e.GetPosition(m_treeViewMain);
            Vector diff = initialPosition - currentPosition;

            if (e.LeftButton == MouseButtonState.Pressed && !Get.PritezaSettings.CurrentUserSettings.GroupObjectsInSideExplorer)
            {
                if (e.OriginalSource is ToggleButton)
                    return;

                if (diff.Length < 20)
                    return;

                if (m_currentRoomElement is CornerMural || m_currentRoomElement is RoofCornerMural)
                    return;

                if (m_currentRoomElement.Group is ShowerDrainGroup)
                    return;

                // The previous payload is disposed before a new one wraps the current element.
                // DoDragDrop blocks until the drag ends.
                m_currentDragItem?.Dispose();
                m_currentDragItem = new ElementDragDropWrapper(m_currentRoomElement);
                DragDrop.DoDragDrop(m_treeViewMain, m_currentDragItem, DragDropEffects.Link);
            }
        }

        #endregion mouse events

        /// <summary>
        /// Each context menu item carries its action in Tag. Some actions get extra handling before
        /// PerformClick runs them.
        /// </summary>
        private void OnMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CommandAction actionsBase = (e.OriginalSource as MenuItem).Tag as CommandAction;
            if (actionsBase == null)
                return;

            if (actionsBase is ChangeNameExtender)
            {
                // The rename action starts from the current element's displayed name.
                string shellName = ObjectShellFactory.GetShell(Get.GetCurrentRoomElement()).GetName();
                ((ChangeNameExtender)actionsBase).LoadDefaultCaption(shellName);
            }
            // Grouping elements that already share a group goes straight to CreateGroup with the
            // selected list, and the action itself is skipped.
            if (actionsBase is CreateGroupElementsExtender && IsCommonGroup(m_selectedElements))
            {
                Executor.CreateGroup(m_selectedElements);
                return;
            }
            if (actionsBase is StartAnimationExtender)
            {
                m_isAnimationEnabled = true;
            }
            // Display actions change visibility without changing the element count, so the next
            // BuildTreeView is told to rebuild anyway.
            if (actionsBase is DisplayExtender || actionsBase is DisplayWithSurfacesExtender || actionsBase is DisplayWithoutSurfacesExtender)
            {
                m_rebuildAfterChangeVisibility = true;
            }
            // Drags are allowed again before the action runs, in case the menu closes without
            // raising its closing event.
            m_react = true;
            actionsBase.PerformClick();
        }

        private void Border_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            m_react = false;
        }

        private void Border_ContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            m_react = true;
        }

        /// <summary>
        /// Rebuilds the context menu on every right click; the old entries are removed first, even
        /// when the method returns early. Virtual groups and rows with an IDMTypeKey get no
        /// entries. Sanitary category rows get move up and move down. Otherwise the entries come
        /// from a wrapper chosen by the selection: several elements, or a single group, mural or
        /// room object; any other single element gets no entries.
        /// </summary>
        private void OnItemRightMouseClick(object sender, MouseButtonEventArgs e)
        {
            ClearContextMenu();
            var border = sender as Border;

            RoomElementItem item = border?.DataContext as RoomElementItem;

            if (item != null && item.IsVirtualGroup)
                return;

            if (item != null && item.SaniCategory != null)
            {
                var menuItems = GetCategoriesMenuItems(item.SaniCategory);
                AddItemsToContextMenu(menuItems);

                return;
            }

            if (item != null && item.IDMTypeKey.HasValue)
                return;

            if (m_selectedElements.Count == 0)
                return;

            m_actionsWrapper?.Dispose();
            m_actionsWrapper = null;

            if (m_selectedElements.Count > 1)
                m_actionsWrapper = new MultiselectedElementsActionsWrapper(m_selectedElements);
            else if (m_selectedElements[0] is GroupObject)
                m_actionsWrapper = new GroupsActionsWrapper(m_selectedElements[0] as GroupObject);
            else if (m_selectedElements[0] is Mural)
                m_actionsWrapper = new MuralActionsWrapper(m_selectedElements[0] as Mural);
            else if (m_selectedElements[0] is RoomObject)
                m_actionsWrapper = new RoomObjectActionsWrapper(m_selectedElements[0] as RoomObject);

            if (m_actionsWrapper != null)
            {
                m_actionsWrapper.CreateItems();
                AddItemsToContextMenu(m_actionsWrapper.GetItems());
            }
        }

        /// <summary>
        /// The two entries are created once, and their click handlers are attached only then, so
        /// repeated menus do not stack handlers. Whether each can be used is recomputed for the
        /// given category on every call.
        /// </summary>
        private List<MenuItem> GetCategoriesMenuItems(SanitaryCategory saniCategory)
        {
            if (m_moveUp == null || m_moveDown == null)
            {
                m_moveUp = new MenuItem()
                {
                    Header = FrameworkStrings.MOVE_UP
                };
                m_moveDown = new MenuItem()
                {
                    Header = FrameworkStrings.MOVE_DOWN
                };

                m_moveUp.Click += OnMoveUp_Click;
                m_moveDown.Click += OnMoveDown_Click;
            }

            m_moveUp.IsEnabled = RoomElementItemsManager.CanMoveUpCategory(m_roomElements, saniCategory);
            m_moveDown.IsEnabled = RoomElementItemsManager.CanMoveDownCategory(m_roomElements, saniCategory);

            return new List<MenuItem>() { m_moveUp, m_moveDown };
        }

        /// <summary>
        /// The category comes from the menu item's DataContext; nothing happens unless it is a
        /// RoomElementItem with a category. The full item list is then sorted again with the user's
        /// default sorting.
        /// </summary>
        private void OnMoveUp_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                RoomElementItem roomElementItem = menuItem.DataContext as RoomElementItem;
                if (roomElementItem != null && roomElementItem.SaniCategory != null)
                {
                    RoomElementItemsManager.MoveUpCategory(m_roomElements, roomElementItem.SaniCategory);
                    RoomElementItemsManager.Sort(m_roomElements, Get.PritezaSettings.CurrentUserSettings.DefaultRoomElementSortingType, m_isKitchenMode);
                }
            }
        }

        private void OnMoveDown_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                RoomElementItem roomElementItem = menuItem.DataContext as RoomElementItem;
                if (roomElementItem != null && roomElementItem.SaniCategory != null)
                {
                    RoomElementItemsManager.MoveDownCategory(m_roomElements, roomElementItem.SaniCategory);
                    RoomElementItemsManager.Sort(m_roomElements, Get.PritezaSettings.CurrentUserSettings.DefaultRoomElementSortingType, m_isKitchenMode);
                }
            }
        }
        #endregion event handlers

        /// <summary>
        /// Refuses the drop effect when the payload is missing or the target is where the current
        /// element already is. That holds for two ungrouped, non-group elements; for a target that
        /// is the current element's group; for a non-group target in that same group; and for a
        /// target inside the dragged group. For example, dragging A of group G over G or over B in
        /// G shows no drop.
        /// </summary>
        private void EventSetter_OnHandler(object sender, DragEventArgs e)
        {
            ElementDragDropWrapper dragItem = (ElementDragDropWrapper)e.Data.GetData(typeof(ElementDragDropWrapper));
            TreeViewItem treeViewItem = GetTreeViewItemClicked((FrameworkElement)e.OriginalSource, m_treeViewMain);
            bool isItemEqualSource = false;
            if (treeViewItem != null)
            {
                RoomElementItem sel = treeViewItem.Header as RoomElementItem;

                if (sel != null)
                {
                    GroupObject destGroup = sel.SourceType as GroupObject;

                    if (sel.SourceType.Group == null && m_currentRoomElement.Group == null && destGroup == null)
                        isItemEqualSource = true;

                    if (destGroup != null && destGroup == m_currentRoomElement.Group)
                        isItemEqualSource = true;

                    if (destGroup == null && sel.SourceType.Group == m_currentRoomElement.Group)
                        isItemEqualSource = true;

                    if (dragItem != null)
                    {
                        GroupObject dragGroup = dragItem.Element as GroupObject;
                        if (dragGroup != null && dragGroup.ContainsElement(sel.SourceType))
                            isItemEqualSource = true;

                    }
                }

            }
            if (dragItem == null || isItemEqualSource)
                e.Effects = DragDropEffects.None;
        }

        #region external extenders
        /// <summary>
        /// Sorts only the shown collection, which after Search is the filtered one.
        /// </summary>
        public void Sort(RoomElementSortingTypes sorting)
        {
            RoomElementItemsManager.Sort(m_roomElementsToShow, sorting, m_isKitchenMode);
        }

        /// <summary>
        /// Sorts the full list with the default sorting, then binds the search result. The tree
        /// stays filtered until the next rebuild rebinds the full list.
        /// </summary>
        public void Search(string search)
        {
            RoomElementItemsManager.Sort(m_roomElements, Get.PritezaSettings.CurrentUserSettings.DefaultRoomElementSortingType, m_isKitchenMode);
            m_roomElementsToShow = RoomElementItemsManager.Search(m_roomElements, search);
            m_treeViewMain.ItemsSource = m_roomElementsToShow;
        }

        /// <summary>
        /// Forces a full rebuild and then reapplies the highlighting.
        /// </summary>
        public void Group(bool group)
        {
            BuildTreeView(force: true);
            ChangeTreeViewSelection();
        }

        /// <summary>
        /// Turns on kitchen behaviour and replaces the item margin with zero; removing the entry
        /// first avoids the duplicate-key exception from Add.
        /// </summary>
        public void SetKitchenMode()
        {
            m_isKitchenMode = true;

            Resources.Remove("m_itemMargine");
            Resources.Add("m_itemMargine", new Thickness(0, 0, 0, 0));
        }
        #endregion external extenders

        #region change visibility
        /// <summary>
        /// Toggles visibility from a row. For virtual or typed groups, if any child is hidden, the
        /// command runs only for the hidden children; if none is hidden, it runs for all of them.
        /// For example, A hidden and B, C shown sends the command for A alone. Each changed row and
        /// the group row are refreshed.
        /// </summary>
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            RoomElementItem item = (sender as Border)?.DataContext as RoomElementItem;
            if (item == null)
                return;

            if (item.IsVirtualGroup || item.IDMTypeKey.HasValue)
            {
                bool visible = true;
                foreach (var child in item.ChildrenElements)
                {
                    if (child.SourceType.Hidden)
                    {
                        visible = false;
                        break;
                    }
                }

                foreach (var child in item.ChildrenElements)
                {
                    if (child.SourceType.Hidden != visible)
                    {
                        new ApertureCommands.HiddenVisibilityCommand(child.SourceType, child.SourceType.Hidden).Invoke(true);
                        child.InitializeMembers();
                    }
                }

                item.InitializeMembers();
                return;
            }

            // A single element gets the command with its current hidden state, and then its row,
            // its children's rows and its parent's row re-read their members.
            if (item.SourceType != null)
            {
                new ApertureCommands.HiddenVisibilityCommand(item.SourceType, item.SourceType.Hidden).Invoke(true);
                item.InitializeMembers();

                foreach (RoomElementItem child in item.ChildrenElements)
                {
                    child.InitializeMembers();
                }

                item.ParentElement?.InitializeMembers();
            }
        }
        #endregion
        
        #region sizes
        private void RoomElementsTreeControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetItemMaxWidth();
        }

        /// <summary>
        /// Sets the item width resource to the control width minus 4, minus the system scroll bar
        /// width when the vertical bar is visible. For example, a width of 300 with a 17-unit bar
        /// gives 279, and without the bar gives 296.
        /// </summary>
        private void SetItemMaxWidth()
        {
            double scrollBarWidth = 4;

            if (GetScrollViewer(m_treeViewMain).ComputedVerticalScrollBarVisibility == Visibility.Visible)
                scrollBarWidth += SystemParameters.VerticalScrollBarWidth;

            Resources.Remove("m_itemWidth");
            Resources.Add("m_itemWidth", ActualWidth - scrollBarWidth);
        }

        /// <summary>
        /// Depth-first search of the visual tree for the first ScrollViewer, ending the loop as
        /// soon as one is found. Children that are not UIElement are skipped, and null comes back
        /// when none exists.
        /// </summary>
        private ScrollViewer GetScrollViewer(UIElement element)
        {
            if (element == null)
                return null;

            ScrollViewer result = null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element) && result == null; i++)
            {
                if (VisualTreeHelper.GetChild(element, i) is ScrollViewer)
                    result = (ScrollViewer)VisualTreeHelper.GetChild(element, i);
                else
                    result = GetScrollViewer(VisualTreeHelper.GetChild(element, i) as UIElement);
            }

            return result;
        }

        /// <summary>
        /// Expands or collapses only the root-level shown items, then recomputes the width for the
        /// changed scroll bar.
        /// </summary>
        public void Collapse(bool collapse)
        {
            foreach (var item in m_roomElementsToShow)
            {
                item.IsExpandedItem = !collapse;
            }

            SetItemMaxWidth();
        }
        #endregion sizes
    }
}
