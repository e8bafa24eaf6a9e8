/*
 * Shows the current room's edges as a two-level tree, with one node per construction and that
 * construction's edges beneath it. Model changes flow in through RefreshExplorer and
 * UpdateSelectionFromView, which both run BuildView, FillSelectedItemsCollection and
 * ChangeViewSelection in that order: rebuild or patch the tree, map the model's selection onto its
 * nodes, then set the nodes' flags. Presses and keys flow out through UpdateSelectionFromTree and
 * DocumentActions, with m_updatingFromTree set so the document events they cause are skipped.
 * CleanExplorer resets all the shared state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Edition;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using DralaVan;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Utils.WPF;
using Icon = System.Drawing.Icon;
using WPFControls.Utils;

namespace WPFControls.Explorers.EdgesExplorer
{
    [NineRays.Obfuscator.NotObfuscateAttribute]
    public partial class EdgesListControl : ExplorerBase
    {
        private bool handlersAttached;
        /// <summary>
        /// Top-level construction items; after a rebuild this is the same collection object as the
        /// tree's ItemsSource, so clearing it also empties the tree.
        /// </summary>
        private ObservableCollection<EdgeTreeViewItem> m_constructions;
        /// <summary>
        /// Selected nodes: a leaf item (Children is null) stands for one edge, and a construction
        /// item stands for all its edges.
        /// </summary>
        private readonly List<EdgeTreeViewItem> m_selectedItems;
        private EdgeTreeViewItem m_currentItem;
        /// <summary>
        /// Number of edge items made by AddChildren in the last rebuild; NeedRebuildTree compares
        /// it with the manager's edge count.
        /// </summary>
        private int m_edgesCount;

        /// <summary>
        /// Expansion state per construction, filled just before a rebuild and cleared after it, so
        /// open nodes stay open across rebuilds.
        /// </summary>
        private readonly Dictionary<Construction, bool> m_parentItemsStates;
        /// <summary>
        /// Set while UpdateSelectionFromTree runs so that UpdateSelectionFromView ignores the
        /// document events its actions raise.
        /// </summary>
        private bool m_updatingFromTree;

        public EdgesListControl()
        {
            InitializeComponent();
            m_constructions = new ObservableCollection<EdgeTreeViewItem>();
            m_selectedItems = new List<EdgeTreeViewItem>();
            m_parentItemsStates = new Dictionary<Construction, bool>();
            LayoutUtils.CompensateDpiScaling(this, m_treeViewMain);
            ExplorerContextMenu = (ContextMenu)TryFindResource("m_contextMenu");
            LayoutUtils.CompensateDpiScaling(this, ExplorerContextMenu);

            LayoutUtils.CompensateDpiScaling(this, m_labelNoElements);
            InitStringResources();
            Get.DocumentManager.OnClosedMainDocument += CleanExplorer;
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
        }

        private void InitStringResources()
        {
            m_labelNoElements.Content = FrameworkStrings.NO_EDGES;
        }

        public override void SubscribeEvents()
        {
            if (!handlersAttached)
            {
                ChangeManager.ModifyingDocumentEvent += UpdateSelectionFromView;
                handlersAttached = true;
            }
        }

        public override void UnsubscribeEvents()
        {
            // Besides detaching, the explorer's items are disposed and cleared, so the next
            // RefreshExplorer builds the tree from scratch.
            if (ChangeManager.ModifyingDocumentEvent != null)
            {
                ChangeManager.ModifyingDocumentEvent -= UpdateSelectionFromView;
            }

            CleanExplorer();
            handlersAttached = false;
        }

        private EdgeManager EdgeManager
        {
            get { return Get.CurRoom.EdgeManager; }
        }

        public override void RefreshExplorer()
        {
            base.RefreshExplorer();

            if (IsVisible)
            {
                if (Room == null)
                {
                    ShowNoElements();
                    return;
                }

                // FillSelectedItemsCollection finds edges only in the tree BuildView has just
                // made, so these calls cannot be swapped.
                BuildView();
                FillSelectedItemsCollection();
                ChangeViewSelection();
            }
        }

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
        /// Disposes and drops every construction item and resets the selection, saved states and
        /// counters; with an empty tree, the next NeedRebuildTree call returns true.
        /// </summary>
        private void CleanExplorer()
        {
            foreach (EdgeTreeViewItem item in m_constructions)
            {
                item.Dispose();
            }

            m_constructions.Clear();
            m_selectedItems.Clear();
            m_parentItemsStates.Clear();
            
            m_edgesCount = 0;
            m_currentItem = null;
        }

        private void BuildView()
        {
            if (Room == null)
            {
                ShowNoElements();
                return;
            }

            // With no edges the label is shown but the method carries on, and the rebuild below
            // then produces an empty tree and shows the label again.
            if (EdgeManager.Edges.Any() == false)
            {
                ShowNoElements();
            }

            bool rebuildAll = false;

            //update сurrent items
            foreach (EdgeTreeViewItem item in m_selectedItems)
            {
                if (item.Children == null)
                {
                    EdgeTreeViewItem res = null;
                    foreach (EdgeTreeViewItem child in m_constructions)
                    {
                        foreach (EdgeTreeViewItem child2 in child.Children)
                        {
                            if (child2.SourceType == item.SourceType)
                            {
                                res = child2;
                                break;
                            }
                        }
                    }

                    // A selected edge missing from the tree, or no longer in the manager's list,
                    // forces a full rebuild and ends the check.
                    if (res == null)
                    {
                        rebuildAll = true;
                        break;
                    }

                    Edge ed = EdgeManager.Edges.FirstOrDefault(t => t == res.SourceType);
                    if (ed == null)
                    {
                        rebuildAll = true;
                        break;
                    }

                    res.SourceType = ed;
                    res.Thumbnail = GetImage(ed);
                    res.InitializeMembers();
                }
            }

            if (rebuildAll == false && NeedRebuildTree() == false)
            {
                return;
            }

            // Expansion is remembered per construction object; the keys are unique here because a
            // rebuild gives each construction one item.
            foreach (EdgeTreeViewItem item in m_constructions)
            {
                m_parentItemsStates.Add(item.ParentSourceType, item.IsExpandedItem);
            }
            
            m_edgesCount = 0;
            m_constructions = new ObservableCollection<EdgeTreeViewItem>();
            List<Construction> constructions = new List<Construction>();
            foreach (Edge edge in EdgeManager.Edges)
            {
                Construction c = EdgeTools.GetEdgeConstruction(edge);
                if (constructions.Contains(c) == false)
                {
                    constructions.Add(c);
                }
            }

            foreach (Construction parent in constructions)
            {
                var item = new EdgeTreeViewItem(parent, GetImageForConstruction());
                item.Children = AddChildren(item);
                item.IsExpandedItem = false;
                // A missing construction yields the default pair, whose Key is null, so new
                // constructions start collapsed and known ones get back their old state.
                var restoredState = m_parentItemsStates.FirstOrDefault(t => t.Key == parent);
                item.IsExpandedItem = restoredState.Key!=null && restoredState.Value;
                m_constructions.Add(item);
            }

            m_treeViewMain.ItemsSource = m_constructions;
            m_parentItemsStates.Clear();
            if (m_constructions.Any() == false)
            {
                ShowNoElements();
            }
            else
            {
                ShowList();
            }
        }

        /// <summary>
        /// Collects, in manager order, every edge whose construction equals the parent's, as items
        /// linked back to parentItem, and counts each one into m_edgesCount.
        /// </summary>
        private ObservableCollection<EdgeTreeViewItem> AddChildren(EdgeTreeViewItem parentItem)
        {
            ObservableCollection<EdgeTreeViewItem> children = new ObservableCollection<EdgeTreeViewItem>();
            Construction cons = parentItem.ParentSourceType;
            foreach (Edge edge in EdgeManager.Edges)
            {
                if (EdgeTools.GetEdgeConstruction(edge) == cons)
                {
                    m_edgesCount++;
                    children.Add(new EdgeTreeViewItem(edge, parentItem, GetImage(edge)));
                }
            }

            return children;
        }

        /// <summary>
        /// Returns true when the edge count differs from m_edgesCount or some edge object has no
        /// node. Example: three edges and three nodes, with one edge replaced by a new object: the
        /// counts match, the new edge is not found, so the result is true. With zero edges need is
        /// never set, so the result is also true.
        /// </summary>
        private bool NeedRebuildTree()
        {
            if (EdgeManager.Edges.Count != m_edgesCount)
            {
                return true;
            }

            bool need = false;
            foreach (Edge edge in EdgeManager.Edges)
            {
                need = false;
                foreach (EdgeTreeViewItem child in m_constructions)
                {
                    if (child.Children.Any(t => t.SourceType == edge))
                    {
                        need = true;
                        break;
                    }
                }

                if (need == false)
                {
                    return true;
                }
            }

            return !need;
        }

        private ImageSource GetImageForConstruction()
        {
            Icon icon = Get.SkinManager.GetIconById("Explorer\\ConstructionForEdge.ico", 32);
            return ImageUtils.IconToImageSource(icon);
        }

        private ImageSource GetImage(Edge edge)
        {
            // An edge with neither a profile nor an EdgeOverlap leaves icon null, and then no
            // image is returned.
            Icon icon = null;

            // A profile takes priority over an overlap; for an EdgeOverlap, Left picks the left
            // icon and any other type the right one.
            if (edge.Profile != null)
            {
                icon = Get.SkinManager.GetIconById("Main\\EdgeManual.ico", 32);
            }
            else
            {
                EdgeOverlap overlap = edge.Overlap as EdgeOverlap;
                if (overlap != null)
                {
                    icon = overlap.Type == EdgeOverlapType.Left
                               ? Get.SkinManager.GetIconById("Main\\EdgeOvrLeft.ico", 32)
                               : Get.SkinManager.GetIconById("Main\\EdgeOvrRight.ico", 32);
                }
            }
            if (icon == null)
            {
                return null;
            }
            return ImageUtils.IconToImageSource(icon);
        }

        private void OnEditionManager_EditionLoadedEvent()
        {
            InitStringResources();
            CleanExplorer();
            if (IsVisible)
            {
               RefreshExplorer();
            }
        }

        private void OnMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Each menu item carries its ActionItem in Tag, and the clicked item's action is run
            // directly.
            ActionItem command = (e.OriginalSource as MenuItem).Tag as ActionItem;
            command.Execute();
        }

        private void TreeViewMain_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The TreeViewItem is found by hit-testing from the element that was pressed; a press
            // outside any item does nothing.
            TreeViewItem item = GetListViewItemClicked((FrameworkElement)e.OriginalSource, m_treeViewMain);
            if (item == null)
            {
                return;
            }

            var selItem = item.Header as EdgeTreeViewItem;
            // Pressing the expander of the item that is already current only expands or collapses
            // it and leaves the selection alone.
            if (e.Source is System.Windows.Controls.Primitives.ToggleButton && selItem == m_currentItem)
            {
                return;
            }

            // m_currentItem is set before the right-button check, so the context menu targets the
            // pressed item even when a multi-selection is kept unchanged.
            m_currentItem = selItem; 
            if (e.RightButton == MouseButtonState.Pressed && m_selectedItems.Count > 1)
            {
                if (m_selectedItems.Contains(selItem))
                {
                    return;
                }
            }
            
            // Ctrl toggles the item into or out of the selection; a plain press replaces the
            // selection.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                UpdateSelectionFromTree(selItem, true);
            }
            else
            {
                UpdateSelectionFromTree(selItem, false);
            }

            // A double press on an edge node in 3D saves the current camera and the current
            // level's hidden objects as the start viewpoint, then moves to a ToEdgeViewpoint,
            // animated or at once as the user settings choose.
            if (e.ClickCount == 2 && selItem.Children == null && Get.UIManager.ViewMode == ViewModes.View3D)
            {
                var vp1 = new Viewpoint(string.Empty);
                vp1.Assign(Get.Camera);
                vp1.SaveInvisibleObjects(Get.CurLevel);
                var vp2 = new ToEdgeViewpoint();
               
                if(Get.PritezaSettings.CurrentUserSettings.AnimateCameraDuringViewpointsChange)
                {
                    ApertureCommands.ViewpointManager.Instance.MoveToViewpoint(vp1, vp2, Get.CurRoom);
                }
                else
                {
                    ApertureCommands.ViewpointManager.Instance.ActivateViewpoint(vp1, vp2, Get.CurRoom);
                }
                
            }
        }

        private void OnItemRightMouseClick(object sender, MouseButtonEventArgs e)
        {
            // The menu is emptied and refilled on each right click from an EdgeActionsWrapper
            // built for the current item's SourceType.
            ExplorerContextMenu = (ContextMenu)TryFindResource("m_contextMenu");
            ExplorerContextMenu.Items.Clear();
            EdgeActionsWrapper wrapper = new EdgeActionsWrapper(m_currentItem.SourceType);
            wrapper.CreateItems();
            AddItemsToContextMenu(wrapper.GetItems());
        }

        private void OnTreeViewMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // A single selected edge node uses EdgeDeleteAction; every other case, including
                // construction nodes, several items or none, uses EdgesDeleteAction. Handled stops
                // the tree from processing the key further.
                if (m_selectedItems.Count == 1 && m_selectedItems[0].Children == null)
                {
                    DocumentActions.EdgeDeleteAction.Execute();
                }
                else
                {
                    DocumentActions.EdgesDeleteAction.Execute();
                }

                e.Handled = true;
            }
        }

        private void UpdateSelectionFromView()
        {
            // When hidden or without a room, the explorer only drops its items; RefreshExplorer
            // rebuilds them once it is shown.
            if(!IsVisible || Room == null)
            {
                CleanExplorer();
                return;
            }

            // Events raised by the tree's own selection actions are skipped, so m_selectedItems is
            // not rebuilt from the model halfway through UpdateSelectionFromTree.
            if (m_updatingFromTree)
            {
                return;
            }

            BuildView();
            FillSelectedItemsCollection();
            ChangeViewSelection();
        }

        private void UpdateSelectionFromTree(EdgeTreeViewItem selectedItem, bool multiSelection)
        {
            m_updatingFromTree = true;

            // With Ctrl, an edge cannot be added next to its own selected construction, nor a
            // construction next to one of its selected edges; such presses are ignored.
            if (multiSelection)
            {
                if (selectedItem.Children == null)//child
                {
                    foreach (var parent in m_selectedItems.Where(t => t.Children != null))
                    {
                        if (parent.Children.Contains(selectedItem))
                        {
                            m_updatingFromTree = false;
                            return;
                        }
                    }
                }
                else
                {
                    foreach (var child in m_selectedItems.Where(t => t.Children == null))
                    {
                        if(selectedItem.Children.Contains(child))
                        {
                            m_updatingFromTree = false;
                            return;
                        }
                    }
                }

                selectedItem.IsSelectedItem = true;
                // Ctrl on the only selected item leaves it selected instead of emptying the
                // selection.
                if (m_selectedItems.Contains(selectedItem) && m_selectedItems.Count == 1)
                {
                    m_updatingFromTree = false;
                    return;
                }

                MultiselectItems(selectedItem);
            }
            else
            {  
                selectedItem.IsSelectedItem = true;
                SelectSingleItem(selectedItem);
            }

            // Syncs every item's flag with m_selectedItems, which also clears the flag set above
            // when MultiselectItems has just removed the item.
            ChangeViewSelection();
            m_updatingFromTree = false;
        }

        /// <summary>
        /// Toggles selItem in m_selectedItems, then sends the edges of the whole selection to the
        /// model. Example: construction A with e1 and e2, plus edge node e3, selected gives [e1,
        /// e2, e3].
        /// </summary>
        private void MultiselectItems(EdgeTreeViewItem selItem)
        {
            if (m_selectedItems.Contains(selItem) == false)
            {
                m_selectedItems.Add(selItem);
            }
            else
            {
                m_selectedItems.Remove(selItem);
            }

            List<Edge> selectedEdges = new List<Edge>();
            foreach (EdgeTreeViewItem item in m_selectedItems)
            {
                if (item.Children == null)
                {
                    selectedEdges.Add(item.SourceType);
                }
                else
                {
                    selectedEdges.AddRange(item.Children.Select(t => t.SourceType));
                }
            }

            DocumentActions.EdgesSelectionChangedAction.Execute(selectedEdges);
        }

        /// <summary>
        /// Replaces the selection with selItem. An edge node selects its edge and a construction
        /// node selects all its edges; outside 3D the camera also moves to that edge, or to the
        /// construction's first edge.
        /// </summary>
        private void SelectSingleItem(EdgeTreeViewItem selItem)
        {
            m_selectedItems.Clear();
            m_selectedItems.Add(selItem);
            if(selItem.Children == null)
            {
                DocumentActions.EdgeSelectionChangedAction.Execute(selItem.SourceType, false);
                if (Get.UIManager.ViewMode != ViewModes.View3D)
                {
                    DocumentActions.CameraActivateEdgeAction.Execute(selItem.SourceType);
                }
            }
            else
            {
                var children = selItem.Children.Select(t => t.SourceType).ToList();
                DocumentActions.EdgesSelectionChangedAction.Execute(children);
                if (Get.UIManager.ViewMode != ViewModes.View3D)
                {
                    DocumentActions.CameraActivateEdgeAction.Execute(children[0]);
                }
            }
        }

        /// <summary>
        /// Rebuilds m_selectedItems from the model: the selected edges, or the current edge when
        /// none is selected, each mapped to its first matching node. With no current edge the list
        /// stays empty even if edges are selected.
        /// </summary>
        private void FillSelectedItemsCollection()
        {
            m_selectedItems.Clear();
            List<Edge> srcEdges = new List<Edge>(EdgeManager.Edges.Selected);

            if (EdgeManager.CurrentEdge == null)
            {
                return;
            }

            if (srcEdges.Any() == false)
            {
                srcEdges.Add(Room.EdgeManager.CurrentEdge);
            }

            foreach (Edge edge in srcEdges)
            {
                foreach (EdgeTreeViewItem construction in m_constructions)
                {
                    EdgeTreeViewItem curEdge = construction.Children.FirstOrDefault(t => t.SourceType == edge);
                    if (curEdge != null)
                    {
                        m_selectedItems.Add(curEdge);
                        break;
                    }
                }
            }
            
            // A construction with more than one edge, all of them selected, is itself selected in
            // place of its edges. Example: e1 and e2 under A, both selected, give [A]; a lone edge
            // under a one-edge construction stays an edge node.
            foreach (EdgeTreeViewItem parent in m_constructions)
            {
                if (parent.Children.Count > 1 && parent.Children.All(t => m_selectedItems.Contains(t)))
                {
                    m_selectedItems.RemoveAll(t => parent.Children.Contains(t));
                    m_selectedItems.Add(parent);
                }
            }
        }

        /// <summary>
        /// Sets IsSelectedItem on every node from m_selectedItems and expands the parent of each
        /// selected edge node; it never collapses a parent.
        /// </summary>
        private void ChangeViewSelection()
        {
            foreach (EdgeTreeViewItem parent in m_constructions)
            {
                parent.IsSelectedItem = m_selectedItems.Contains(parent);
                foreach (EdgeTreeViewItem child in parent.Children)
                {
                    child.IsSelectedItem = m_selectedItems.Contains(child);
                    if (child.IsSelectedItem && child.ParentItem != null)
                    {
                        child.ParentItem.IsExpandedItem = true;
                    }
                }
            }
        }

        /// <summary>
        /// Hit-tests listView at the top-left corner of sender, in listView's coordinates, and
        /// walks up the visual tree to the nearest TreeViewItem, returning null if there is none.
        /// </summary>
        private TreeViewItem GetListViewItemClicked(UIElement sender, UIElement listView)
        {
            Point point = sender.TranslatePoint(new Point(), listView);
            DependencyObject obj = listView.InputHitTest(point) as DependencyObject;
            while (obj != null && !(obj is TreeViewItem))
            {
                obj = VisualTreeHelper.GetParent(obj);
            }
            return obj as TreeViewItem;
        }
    }
}
