using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.ElneNo;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
    /// <summary>
    /// The listing part of the browser's list: which objects it holds (those of a series, a product
    /// type, a product line, a catalogue, or a given list), the page of them shown in the list, the
    /// quick search over them, the selection, and the handlers the designer part wires to the list,
    /// the view mode box and the column button.
    /// </summary>
    public partial class SanitaryBrowserControl
    {
        /// <summary>Shows the given objects, e.g. favourites or search results, with no catalogue context.</summary>
        public void ShowObjects(List<ISanitary> objects)
        {
            this.SetContext(null, null, null, null, null, null);
            this.LoadObjects(objects);
        }

        /// <summary>
        /// Shows the objects of a series, of one subcategory of it when one is given, narrowed by an
        /// IDM combination filter when one is given. The series already shown is only reloaded when
        /// forced or when the subcategory or filter changed.
        /// </summary>
        public void ShowObjects(ISanitarySeries series, SanitarySubCategory subCategory, IDMCombinationObjectFilter filter, bool forceRefresh)
        {
            if (!forceRefresh && series != null && this.CurrentSeries != null && this.CurrentSeries.IsEqualTo(series)
                && this.CurrentFilterSanitarySubCategory == subCategory && this.CurrentIDMObjectFilter == filter)
            {
                return;
            }
            this.SetContext(series?.Database, series, null, null, subCategory, filter);
            List<ISanitary> objects = new List<ISanitary>();
            if (series != null)
            {
                objects = subCategory == null
                    ? SanitaryDatabaseManager.Instance.GetSanitaryObjects(series)
                    : SanitaryDatabaseManager.Instance.GetSanitaryObjects(series, subCategory.Type);
            }
            if (filter != null)
            {
                objects = IDMCombinationFilters.FilterObjects(objects, filter);
            }
            this.LoadObjects(objects);
        }

        public void ShowObjects(ISanitaryProductType productType)
        {
            this.SetContext(productType?.Database, null, productType, null, null, null);
            this.LoadObjects(productType == null ? null : SanitaryDatabaseManager.Instance.GetSanitaryObjects(productType));
        }

        public void ShowObjects(ISanitaryProductLine productLine)
        {
            this.SetContext(productLine?.Database, null, null, productLine, null, null);
            this.LoadObjects(productLine == null ? null : SanitaryDatabaseManager.Instance.GetSanitaryObjects(productLine));
        }

        /// <summary>
        /// Shows the objects of a catalogue, of one subcategory when one is given. The catalogue
        /// already shown is only reloaded when forced. Without a catalogue the list is emptied.
        /// </summary>
        public void ShowObjects(ISanitaryDatabase database, SanitarySubCategory subCategory, bool forceRefresh)
        {
            if (!forceRefresh && database != null && this.CurrentSeries == null && this.CurrentDatabase != null && this.CurrentDatabase.IsEqualTo(database)
                && this.CurrentFilterSanitarySubCategory == subCategory)
            {
                return;
            }
            this.SetContext(database, null, null, null, subCategory, null);
            List<ISanitary> objects = null;
            if (database != null)
            {
                objects = subCategory == null
                    ? SanitaryDatabaseManager.Instance.GetSanitaryObjects(database)
                    : SanitaryDatabaseManager.Instance.GetSanitaryObjects(database, subCategory.Type);
            }
            this.LoadObjects(objects);
        }

        private void SetContext(ISanitaryDatabase database, ISanitarySeries series, ISanitaryProductType productType, ISanitaryProductLine productLine, SanitarySubCategory subCategory, IDMCombinationObjectFilter filter)
        {
            this.CurrentDatabase = database;
            this.CurrentSeries = series;
            this.CurrentSeriesGroup = null;
            this.CurrentProductType = productType;
            this.CurrentProductLine = productLine;
            this.CurrentSanitarySubCategory = subCategory;
            this.CurrentFilterSanitarySubCategory = subCategory;
            this.CurrentIDMObjectFilter = filter;
        }

        /// <summary>
        /// Takes the objects as the list's whole content (objects of hidden series left out), sorts
        /// them by the user's sort mode and shows the first page, or the landing page where it applies.
        /// </summary>
        private void LoadObjects(List<ISanitary> objects)
        {
            List<ISanitary> loaded = objects == null ? new List<ISanitary>() : SanitaryFilterHelper.FilterExcludedSeries(objects);
            this.sanitaryObjectPool.Clear();
            this.sanitaryObjectPool.AddRange(loaded);
            this.SanitaryObjects = new List<ISanitary>(loaded);
            this.baseSanitaryObjects = new List<ISanitary>(loaded);
            this.SanitaryObjectsToShow = new List<ISanitary>(loaded);
            this.FilteredSanitaryObjects = new List<ISanitary>(loaded);
            this.ClearSearchText();
            this.SortObjectsForMode();
            this.FillListView(true, 0, true);
            // Where nothing narrower than a brand is chosen, the landing page stands in for the list.
            bool showLandingPage = this.ShouldShowLandingPage();
            if (showLandingPage || this.landingShown)
            {
                this.ApplyLandingState(showLandingPage);
                if (showLandingPage)
                {
                    this.RefreshLandingControl();
                }
            }
        }

        /// <summary>Empties the list and forgets its objects and what they were shown for, so the next ShowObjects loads them anew.</summary>
        public void ClearList()
        {
            this.objectView.StopThread();
            this.sanitaryObjectPool.Clear();
            this.SanitaryObjects = new List<ISanitary>();
            this.baseSanitaryObjects = new List<ISanitary>();
            this.SanitaryObjectsToShow = new List<ISanitary>();
            this.FilteredSanitaryObjects = null;
            this.ResetCurrentSelection();
            this.ClearTabPages();
            this.objectView.ClearItems();
            this.objectView.Items.Clear();
            this.resultCountLabel.Text = string.Empty;
            this.overlayLabel.Visible = false;
        }

        /// <summary>
        /// Shows one page of the objects to show (CountObjectToShowPerPage objects a page, one tab a
        /// page when there is more than one). With rebuildPages the tabs are made anew; loadDetails
        /// starts counting the polygons of the shown objects in the background when that column is
        /// shown.
        /// </summary>
        public void FillListView(bool rebuildPages, int pageIndex, bool loadDetails)
        {
            if (this.IsFillingListView)
            {
                return;
            }
            this.IsFillingListView = true;
            try
            {
                this.loadCancellation?.Cancel();
                this.loadCancellation = null;
                List<ISanitary> objects = this.SanitaryObjectsToShow ?? new List<ISanitary>();
                int perPage = Math.Max(1, ObjectsPerPage);
                int pageCount = Math.Max(1, (objects.Count + perPage - 1) / perPage);
                pageIndex = Math.Max(0, Math.Min(pageIndex, pageCount - 1));
                if (rebuildPages)
                {
                    this.ClearTabPages();
                    if (pageCount > 1)
                    {
                        for (int i = 0; i < pageCount; i++)
                        {
                            this.mainTabs.TabPages.Add((i + 1).ToString());
                        }
                    }
                }
                if (this.mainTabs.TabPages.Count > pageIndex && this.mainTabs.SelectedIndex != pageIndex)
                {
                    this.mainTabs.SelectedIndex = pageIndex;
                }

                this.objectView.ClearItems();
                this.objectView.Items.Clear();
                System.Drawing.Size imageSize = this.objectView.LargeImgList != null ? this.objectView.LargeImgList.ImageSize : System.Drawing.Size.Empty;
                foreach (ISanitary sanitaryObject in objects.Skip(pageIndex * perPage).Take(perPage))
                {
                    SanitaryListViewItem item = new SanitaryListViewItem(SanitaryDescriptionHelper.CreateDescription(sanitaryObject), sanitaryObject.ThumbnailFileName, imageSize);
                    item.Tag = sanitaryObject;
                    GridColumnManager.FillListItem(item, sanitaryObject);
                    this.objectView.Items.Add(this.DecorateWithSymbols(item));
                }
                this.objectView.Refresh();
                this.resultCountLabel.Text = objects.Count.ToString();
                this.overlayLabel.Visible = objects.Count == 0;
                if (this.listHost != null && this.listHost.Visible)
                {
                    this.FillObjectTypeViewer(objects);
                }
                if (loadDetails && this.developerColumn != null && this.developerColumn.Visible)
                {
                    this.loadCancellation = new System.Threading.CancellationTokenSource();
                    this.RunOnWorkerThread(this.loadCancellation);
                }
            }
            finally
            {
                this.IsFillingListView = false;
            }
        }

        /// <summary>
        /// Keeps of the filtered objects those whose order number, description, name or series
        /// contains the search text (any case); an empty text shows them all again.
        /// </summary>
        private void RunQuickSearch()
        {
            List<ISanitary> source = this.FilteredSanitaryObjects ?? this.SanitaryObjects ?? new List<ISanitary>();
            string text = this.searchBox.Text.Trim();
            if (text.Length == 0)
            {
                this.SanitaryObjectsToShow = new List<ISanitary>(source);
            }
            else
            {
                this.SanitaryObjectsToShow = source.Where(s => Contains(s.OrderNumber, text) || Contains(s.Description, text) || Contains(s.Name, text) || Contains(s.SeriesName, text)).ToList();
            }
            this.FillListView(true, 0, true);
        }

        private static bool Contains(string value, string text)
        {
            return value != null && value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>Selects the object in the list, turning to the page that holds it.</summary>
        public void SelectObject(ISanitary sanitaryObject)
        {
            this.SelectObjects(sanitaryObject == null ? new List<ISanitary>() : new List<ISanitary> { sanitaryObject });
        }

        /// <summary>Selects the objects in the list; the page of the first one found is shown.</summary>
        public void SelectObjects(List<ISanitary> sanitaryObjects)
        {
            List<ISanitary> objects = this.SanitaryObjectsToShow ?? new List<ISanitary>();
            int index = objects.FindIndex(o => sanitaryObjects.Any(s => s.EqualsObjectID(o)));
            if (index < 0)
            {
                this.objectView.ClearSelection();
                return;
            }
            int page = index / Math.Max(1, ObjectsPerPage);
            if (page != Math.Max(0, this.mainTabs.SelectedIndex))
            {
                this.FillListView(false, page, true);
            }
            List<ImageListViewItem> items = new List<ImageListViewItem>();
            foreach (ImageListViewItem item in this.objectView.Items)
            {
                ISanitary tag = item.Tag as ISanitary;
                if (tag != null && sanitaryObjects.Any(s => s.EqualsObjectID(tag)))
                {
                    items.Add(item);
                }
            }
            this.objectView.SetSelectedItems(items);
            if (items.Count > 0)
            {
                this.objectView.EnsureVisible(items[0]);
            }
        }

        public List<ISanitary> GetSelectedObjects()
        {
            return this.objectView.SelectedItems.Cast<ImageListViewItem>().Select(item => item.Tag as ISanitary).Where(s => s != null).ToList();
        }

        private void OnObjectSelectionChanged(object sender, EventArgs e)
        {
            ISanitary selected = null;
            foreach (ImageListViewItem item in this.objectView.SelectedItems)
            {
                selected = item.Tag as ISanitary;
                break;
            }
            this.SelectedIndexChanged?.Invoke(this, selected);
        }

        private void OnTypesSelectionChanged(List<ISanitary> selected)
        {
            this.SelectedIndexChanged?.Invoke(this, selected?.FirstOrDefault());
        }

        private void OnTypesItemDrag(object sender, System.Windows.DragEventArgs e)
        {
            this.ItemDrag?.Invoke(this, new ItemDragEventArgs(MouseButtons.Left));
        }

        /// <summary>
        /// Switches between the object types view and the list in thumbnails, details or both
        /// modes, keeps the choice in the module settings and shows the current page again.
        /// </summary>
        private void OnViewModeChanged(object sender, EventArgs e)
        {
            string mode = this.viewModeComboBox.SelectedItem?.ToString();
            if (mode == null)
            {
                return;
            }
            ModuleProperties.Instance.ObjectsListViewMode = mode;
            bool typesView = mode == DrametroResourceStrings.OBJECT_TYPES;
            if (this.listHost != null)
            {
                this.listHost.Visible = typesView;
            }
            this.objectView.Visible = !typesView;
            if (mode == DrametroResourceStrings.DETAILS)
            {
                this.objectView.ViewMode = ImageListViewMode.Details;
            }
            else if (mode == DrametroResourceStrings.BOTH)
            {
                this.objectView.ViewMode = ImageListViewMode.Both;
            }
            else if (!typesView)
            {
                this.objectView.ViewMode = ImageListViewMode.LargeIcon;
            }
            this.UpdateIdmControlVisibility();
            this.FillListView(false, this.mainTabs.SelectedIndex, true);
        }

        /// <summary>
        /// Lets the user show or hide the list's columns; the choice is saved as the shared column
        /// layout, whose change makes every list take it.
        /// </summary>
        private void OnFilterColumnsClick(object sender, EventArgs e)
        {
            List<DataGridViewColumn> columns = GridColumnManager.GetOrderedColumns();
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (DataGridViewColumn column in columns)
            {
                DataGridViewColumn current = column;
                ToolStripMenuItem item = new ToolStripMenuItem(column.HeaderText) { Checked = column.Visible, CheckOnClick = true };
                item.CheckedChanged += (o, a) =>
                {
                    current.Visible = item.Checked;
                    GridColumnManager.SaveColumnLayout(columns);
                };
                menu.Items.Add(item);
            }
            Control button = sender as Control ?? this.filterButton;
            menu.Show(button, new System.Drawing.Point(0, button.Height));
        }
    }
}
