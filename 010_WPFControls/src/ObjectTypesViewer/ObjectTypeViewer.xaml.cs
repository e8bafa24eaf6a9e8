/*
 * Shows sanitary objects as side-by-side columns, each with a header above and a list below, one
 * column per non-empty category, type key or filter. Fill picks one of two grouping managers
 * depending on kitchen mode, and FillInternal rebuilds both grids from it. Each header sits in the
 * same grid column as its list, which is how progress and completion events from a list find their
 * header. Lists start loading in batches of five, and each new batch waits for the previous one.
 * In kitchen mode a selection gathers one pick per column; otherwise selecting in one column
 * clears the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

using Priteza.Datamodel.Additional.SaniBrowser;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM.Helpers;

namespace WPFControls.ObjectTypesViewer
{
    /// <summary>
    /// Interaction logic for ObjectTypeViewer.xaml
    /// </summary>
    public partial class ObjectTypeViewer : UserControl
    {
        /// <summary>
        /// Decides which manager Fill builds, whether clicking a selected item deselects it, and
        /// whether selections are gathered across all columns or kept to one.
        /// </summary>
        private bool m_kitchenMode;

        /// <summary>
        /// Set only outside kitchen mode; Fill sets it to null in kitchen mode, so at most one of
        /// the two managers is non-null.
        /// </summary>
        private TypesManager TypesManager { get; set; }

        private IDMTypesManager IDMTypesManager { get; set; }

        /// <summary>
        /// When a list finishes loading, this object is selected in preference to the current room
        /// object.
        /// </summary>
        public ISanitary ObjectToSelect { get; set; }

        public ObjectTypeViewer()
        {
            this.InitializeComponent();
        }

        public void Fill(List<ISanitary> objects,
            List<IDMCombinationObjectFilter> iDMCombinations, List<IDMTypeKeys> tk, bool kitchenMode)
        {
            // Fill stores the mode first because the handlers and the new lists read it.
            m_kitchenMode = kitchenMode;

            InitZoomManager();

            // Lists still loading from an earlier Fill are stopped and awaited before the managers
            // and grids are replaced.
            StopLoading();

            if (kitchenMode)
            {
                this.TypesManager = null;
                this.IDMTypesManager = new IDMTypesManager(iDMCombinations, tk, objects);
            }
            else
            {
                this.TypesManager = new TypesManager(objects);
                this.IDMTypesManager = null;
            }

            FillInternal();
        }

        public void UpdateControl()
        {
            // Only the kitchen-mode manager refreshes its items here; outside kitchen mode this is
            // null and the grids are rebuilt from the existing TypesManager.
            var manager = this.IDMTypesManager as IDMTypesManager;
            if(manager != null)
            {
                manager.UpdateItems();
            }

            FillInternal();            
        }

        private void FillInternal()
        {
            // remove event handlers
            foreach (TypeList list in m_gridObjects.Children)
            {
                // Handlers are detached before the children are cleared, so lists dropped from the
                // grid no longer call back into this control.
                list.OnObjectSelected -= this.OnSanitaryObjectSelected;
                list.ProgressChanged -= this.OnList_ProgressChanged;
                list.LoadingCompleted -= this.OnList_LoadingCompleted;
                list.MouseDoubleClick -= OnList_MouseDoubleClick;
                list.ItemDrag -= OnList_ItemDrag;
            }

            m_gridHeaders.ColumnDefinitions.Clear();
            m_gridHeaders.Children.Clear();

            m_gridObjects.ColumnDefinitions.Clear();
            m_gridObjects.Children.Clear();

            if (TypesManager != null)
            {
                FillGrid(TypesManager);
            }

            if (IDMTypesManager != null)
            {
                FillGrid(IDMTypesManager);
            }

            // Lists are started in batches of five, and the previous five are awaited before the
            // next one starts; with 12 lists, 0–4 start, then 0–4 are awaited, 5–9 start, 5–9 are
            // awaited, and 10–11 start and are left running.
            var count = 0;
            for (var i = 0; i < m_gridObjects.Children.Count; i++)
            {
                if (count >= 5)
                {
                    if (m_gridObjects.Children.Count > i - 1)
                    {
                        ((TypeList)m_gridObjects.Children[i - 1]).WaitForCompletion();
                    }
                    if (m_gridObjects.Children.Count > i - 2)
                    {
                        ((TypeList)m_gridObjects.Children[i - 2]).WaitForCompletion();
                    }
                    if (m_gridObjects.Children.Count > i - 3)
                    {
                        ((TypeList)m_gridObjects.Children[i - 3]).WaitForCompletion();
                    }
                    if (m_gridObjects.Children.Count > i - 4)
                    {
                        ((TypeList)m_gridObjects.Children[i - 4]).WaitForCompletion();
                    }
                    if (m_gridObjects.Children.Count > i - 5)
                    {
                        ((TypeList)m_gridObjects.Children[i - 5]).WaitForCompletion();
                    }

                    count = 0;
                }

                if (m_gridObjects.Children.Count > i)
                {
                    ((TypeList)m_gridObjects.Children[i]).Fill();
                }

                count++;
            }
        }

        private void FillGrid(IDMTypesManager iDMTypesManager)
        {
            int i = 0;

            // Without sorted filters there is one column per type key, titled by its key name;
            // with them there is one column per filter, titled by the filter name and using the
            // filter's base type key.
            if (iDMTypesManager.SortedFilters == null)
            {
                foreach (var tk in iDMTypesManager.TypeKeys)
                {
                    var so = iDMTypesManager.GetSanitaryForTypeKey(tk);
                    if (so.Count == 0)
                    {
                        // Empty groups are skipped without advancing i, so column numbers stay
                        // contiguous and headers stay aligned with their lists.
                        continue;
                    }

                    AddIDMListColumn(i, tk, IDMStringHelper.GetTypeKeyName(tk), so);

                    i++;
                }
            }
            else
            {
                foreach (var filter in iDMTypesManager.SortedFilters)
                {
                    var so = iDMTypesManager.GetSanitaryForFilter(filter);
                    if (so.Count == 0)
                    {
                        continue;
                    }

                    var baseTypeKey = IDMCombinationFilters.GetBaseTypeKey(filter);

                    AddIDMListColumn(i, baseTypeKey, filter.Name, so, filter.IDMFilterType);

                    i++;
                }
            }
        }


        private void AddIDMListColumn(int columnNumber, IDMTypeKeys tk, string name, SanitaryCollection objects, IDMFilterTypes? iDMFilterTypes = null)
        {
            // All columns take their width from the current zoom, which Fill sets up before
            // building them.
            var columnWidth = ZoomManager.Instance.CurrentZoom.Width;

            // When the kitchen sort setting equals this value, the objects are re-sorted by type
            // key and the optional filter type into a new collection, and the caller's collection
            // is left as it was.
            if (Get.PritezaSettings.KitchenSortedMode == (SortedModes)50)
            {
                var IDMObjectsSorting = new IDMObjectsSorting();
                var allCabinets = IDMObjectsSorting.SortAllCabinets(objects, tk, iDMFilterTypes);

                objects = new SanitaryCollection();
                objects.AddRange(allCabinets);
            }

            m_gridHeaders.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(columnWidth) });
            TypeHeader th = new TypeHeader();
            th.SetName(name);
            Grid.SetColumn(th, columnNumber);
            m_gridHeaders.Children.Add(th);
            // Running an empty delegate synchronously at Render priority lets queued work at that
            // priority or higher run first, so each header and list is laid out before the next
            // column is built.
            m_gridHeaders.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);

            m_gridObjects.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(columnWidth) });
            // IDM columns are grouped by type key or filter rather than by subcategory, so the
            // list is created with the All subcategory.
            TypeList list = new TypeList(SanitarySubCategoryTypes.All)
            {
                ItemWidth = ZoomManager.Instance.CurrentZoom.Width,
                ItemHeight = ZoomManager.Instance.CurrentZoom.Height
            };
            // The same handlers are attached here as in the other FillGrid, and FillInternal
            // detaches every one of them.
            list.DeselectItemOnClick = m_kitchenMode;
            list.OnObjectSelected += OnSanitaryObjectSelected;
            list.ProgressChanged += OnList_ProgressChanged;
            list.LoadingCompleted += OnList_LoadingCompleted;
            list.MouseDoubleClick += OnList_MouseDoubleClick;
            list.ItemDrag += OnList_ItemDrag;
            list.SetSanitary(objects);

            Grid.SetColumn(list, columnNumber);
            m_gridObjects.Children.Add(list);
            m_gridObjects.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }

        private void FillGrid(TypesManager typesManager)
        {
            int i = 0;
            var columnWidth = ZoomManager.Instance.CurrentZoom.Width;

            // Columns follow the manager's subcategory order, with the header text taken from the
            // subcategory itself.
            foreach (SanitarySubCategoryTypes sct in typesManager.SortedSubcategories)
            {
                var so = typesManager.GetSanitaryForType(sct);
                if (so.Count == 0)
                {
                    continue;
                }

                m_gridHeaders.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(columnWidth) });
                TypeHeader th = new TypeHeader();
                th.SetSubcategory(sct);
                Grid.SetColumn(th, i);
                m_gridHeaders.Children.Add(th);
                m_gridHeaders.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);

                m_gridObjects.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(columnWidth) });
                TypeList list = new TypeList(sct)
                                    {
                                        ItemWidth = ZoomManager.Instance.CurrentZoom.Width,
                                        ItemHeight = ZoomManager.Instance.CurrentZoom.Height
                                    };
                list.DeselectItemOnClick = m_kitchenMode;
                list.OnObjectSelected += OnSanitaryObjectSelected;
                list.ProgressChanged += OnList_ProgressChanged;
                list.LoadingCompleted += OnList_LoadingCompleted;
                list.MouseDoubleClick += OnList_MouseDoubleClick;
                list.ItemDrag += OnList_ItemDrag;
                list.SetSanitary(so);
                Grid.SetColumn(list, i);
                m_gridObjects.Children.Add(list);
                m_gridObjects.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);

                i++;
            }
        }

        /// <summary>
        /// Carries every current selection: in kitchen mode at most one object per column,
        /// otherwise at most one object in total.
        /// </summary>
        public event Action<List<ISanitary>> SelectionChanged;
        public event EventHandler ItemDoubleClicked;
        public event DragEventHandler ItemDrag;

        private void OnList_ProgressChanged(TypeList list, int percents, int objectsloaded)
        {
            // The header for a list is found by its matching grid column, which both FillGrid
            // methods set to the same index.
            var columnNumber = Grid.GetColumn(list);

            foreach (TypeHeader header in m_gridHeaders.Children.Cast<TypeHeader>().Where(header => columnNumber == Grid.GetColumn(header)))
            {
                header.SetProgress(percents, objectsloaded);
            }
        }

        private void OnList_LoadingCompleted(TypeList list)
        {
            var columnNumber = Grid.GetColumn(list);

            foreach (TypeHeader header in m_gridHeaders.Children.Cast<TypeHeader>().
                                               Where(header => columnNumber == Grid.GetColumn(header)))
            {
                header.SetObjectsLoaded();
            }

            // The selection falls back to the current room object's sanitary object; the condition
            // guarantees that CurRoomObject is non-null whenever ObjectToSelect is null.
            if (ObjectToSelect != null || Get.CurRoomObject != null)
            {
                list.SelectObject(ObjectToSelect ?? Get.CurRoomObject.SanitaryObject);
            }
        }

        private void OnSanitaryObjectSelected(TypeList list)
        {
            // Selection events raised while a list is still loading are ignored, so
            // SelectionChanged only reports lists that have finished loading.
            if (list.IsLoading())
            {
                return;
            }

            var selected = new List<ISanitary>();

            if (m_kitchenMode)
            {
                foreach (TypeList childList in m_gridObjects.Children)
                {
                    var sanitary = childList.GetSelectedObject();

                    if (sanitary != null)
                    {
                        selected.Add(sanitary);
                    }
                }
            }
            else
            {
                // Outside kitchen mode the other columns are cleared, so only one object is
                // selected across the whole viewer.
                foreach (TypeList childList in m_gridObjects.Children)
                {
                    if (childList != list)
                    {
                        childList.DeselectObjects();
                    }
                }

                var sanitary = list.GetSelectedObject();

                if (sanitary != null)
                {
                    selected.Add(sanitary);
                }
            }

            if (SelectionChanged != null)
            {
                SelectionChanged(selected);
            }
        }

        public void StopLoading()
        {
            for (int i = 0; i < m_gridObjects.Children.Count; i++)
            {
                TypeList list = (TypeList)m_gridObjects.Children[i];
                list.StopLoading();
                // Each list is stopped and then awaited before the next, so when this returns no
                // list is still loading.
                list.WaitForCompletion();
            }
        }

        public void ZoomIn()
        {
            ZoomManager.Instance.ZoomIn();
            UpdateElementsZoom(ZoomManager.Instance.CurrentZoom);
        }

        public void ZoomOut()
        {
            ZoomManager.Instance.ZoomOut();
            UpdateElementsZoom(ZoomManager.Instance.CurrentZoom);
        }

        /// <summary>
        /// Header widths, the column widths of both grids and the list item sizes are all updated
        /// together, so headers stay lined up with their lists.
        /// </summary>
        private void UpdateElementsZoom(Size currentZoom)
        {
            foreach (TypeHeader th in m_gridHeaders.Children)
            {
                th.Width = currentZoom.Width;
            }

            foreach (ColumnDefinition column in m_gridHeaders.ColumnDefinitions)
            {
                column.Width = new GridLength(currentZoom.Width);
            }

            foreach (ColumnDefinition column in m_gridObjects.ColumnDefinitions)
            {
                column.Width = new GridLength(currentZoom.Width);
            }

            foreach (TypeList list in m_gridObjects.Children)
            {
                list.ItemWidth = currentZoom.Width;
                list.ItemHeight = currentZoom.Height;
            }
        }

        private static readonly Action EmptyDelegate = delegate { };

        private void OnMouseWheelHandler(object sender, MouseWheelEventArgs e)
        {
            // A positive delta scrolls up by one SmallChange and any other delta scrolls down. The
            // scrollbar value is changed first and the viewer is then moved to match it.
            if (e.Delta > 0)
            {
                m_scrollBarVertical.Value -= m_scrollBarVertical.SmallChange;
            }
            else
            {
                m_scrollBarVertical.Value += m_scrollBarVertical.SmallChange;
            }

            m_scrollViewerObjects.ScrollToVerticalOffset(m_scrollBarVertical.Value);
        }

        private void InitZoomManager()
        {
            // The thumbnail size comes from a named operation on the operation manager, and its
            // System.Drawing.Size result becomes the zoom's starting width and height.
            var size = (System.Drawing.Size)Get.OperationManager.Execute("Size ElneNo::GetThumbnailsSize(void)", null);

            ZoomManager.Instance.SetCurrentZoom(size.Width, size.Height);
        }

        private void OnVerticalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            m_scrollViewerObjects.ScrollToVerticalOffset(m_scrollBarVertical.Value);
        }

        private void OnList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (ItemDoubleClicked != null)
            {
                ItemDoubleClicked(sender, e);
            }
        }

        private void OnList_ItemDrag(object sender, DragEventArgs e)
        {
            if (ItemDrag != null)
            {
                ItemDrag(sender, e);
            }
        }

        public void SelectObject(ISanitary sanitaryObject)
        {
            foreach (TypeList list in m_gridObjects.Children)
            {
                // Each list is asked to select the object, whatever column it belongs to.
                list.SelectObject(sanitaryObject);
            }
        }

        public IDMTypesManager GetIDMTypesManager()
        {
            // Returns null outside kitchen mode and before Fill has been called.
            return IDMTypesManager;
        }
    }
}
