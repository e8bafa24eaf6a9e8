using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Document;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.MiroTo.OnlineServices.Updates.TileUpdate;
using ImageListView = Priteza.Framework.Skin.Controls.ImageListView;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Framework;
using System.Diagnostics;
using Priteza.Framework.DB;
using Priteza.MiroTo.ProjectBrowser;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.DB.Managers;
using ProjectCacheManager = Priteza.Framework.Document.ProjectCacheManager;

namespace Priteza.MiroTo.BasketBrowser
{
    public partial class DatabaseObjectListView : UserControl
    {
        /// <summary>
        /// Loads the objects of a series into the view. When the series is already the one shown,
        /// it only resumes loading images and keeps the current list, filters and page.
        /// </summary>
        public void Fill(
          IDatabaseSeries databaseSeries,
          bool loadFilters = true,
          bool applyIDMObjectFilter = false)
        {
            // Filter loading is stopped first, so a load still running for the previous series
            // does not finish after the switch.
            _sideBrowserHelperPanelsController.StopFiltersLoading();
            if (CurrentDatabaseSeries == databaseSeries)
            {
                imageListView.ResumeLoadListViewImages();
                return;
            }

            // Clear runs before CurrentDatabaseSeries is assigned, because the equality check
            // above depends on the old value.
            Clear("");

            this.CurrentDatabaseSeries = databaseSeries;

            // The image list database type has to be set before the view-mode and item-size steps
            // below, because those read it through GetCurrentImgListDatabaseType.
            SetImageListDatabaseType(CurrentDatabaseSeries?.DatabaseType ?? DatabaseTypes.Unknown);

            if (m_FiltersControl != null)
            {
                if (databaseSeries is KitchenDatabaseSeries kitchenDbSeries)
                {
                    if (kitchenDbSeries.Series is IDMSanitaryTypeKeySeries idmSeries)
                    {
                        _sideBrowserHelperPanelsController.SelectIdmSeries(idmSeries);
                    }
                }

                // The previous CurrentDatabaseFilters is passed in and replaced by the result.
                // When m_FiltersControl is null the old filters stay in place and are applied to the new
                // series.
                CurrentDatabaseFilters = m_FiltersControl.GetSelectedFilters(
                    null,
                    databaseSeries,
                    CurrentDatabaseFilters,
                    applyIDMObjectFilter);
            }

            SetBackColorListView(databaseSeries.DatabaseType);

            // With no filters, every object of the series is loaded. Otherwise the filters alone
            // decide the set.
            DatabaseObjects = CurrentDatabaseFilters == null
                ? CommonDatabaseManager.Instance.GetDatabaseObjects(databaseSeries)
                : CommonDatabaseManager.Instance.GetDatabaseObjects(CurrentDatabaseFilters);
            // ObjectsToShow is a separate copy, so search results can replace it while
            // DatabaseObjects keeps the full set.
            ObjectsToShow = [.. DatabaseObjects];

            if (loadFilters)
            {
                FillFilters();
            }

            // Per-type settings, image size and view mode are applied before the first page is
            // built, because items take their image size from the list when they are created.
            ApplyDatabaseTypeSettings(CurrentDatabaseSeries?.DatabaseType ?? DatabaseTypes.Unknown);
            imageListView.SetLargeImageSize(GetListViewItemSize());
            UpdateViewMode();
            RefreshListViewItems(true, 0);
        }

        /// <summary>
        /// Returns true only when the brand, or failing that the series' brand, belongs to an
        /// idmSanitary database. When neither resolves to a database, the result is false.
        /// </summary>
        private bool IsBrandOrSeriesIDMObject(IDatabaseBrand dbBrand, IDatabaseSeries dbSeries)
        {
            var brand = dbBrand as KitchenDatabaseBrand;
            var series = dbSeries as KitchenDatabaseSeries;

            ISanitaryDatabase db = null;
            if (brand != null)
            {
                db = brand.Database;
            }
            else if (series != null && series.Brand != null)
            {
                if (series.Brand is KitchenDatabaseBrand dbKitchenBrand)
                {
                    db = dbKitchenBrand.Database;
                }
            }
            if (db == null)
                return false;
            return db.DatabaseType == SanitaryDatabaseTypes.idmSanitary;
        }

        private bool IsItemDetailPanelAvailable()
        {
            var databaseType = GetCurrentDatabaseType();

            return
                databaseType == DatabaseTypes.Sanitary ||
                databaseType == DatabaseTypes.Faucet ||
                databaseType == DatabaseTypes.BasketAndTileFaucetKit ||
                databaseType == DatabaseTypes.YouTube;
        }

        /// <summary>
        /// A type with no stored entry counts as big preview. The entry only changes through the
        /// toolbar toggle.
        /// </summary>
        private bool IsBigPreview()
        {
            DatabaseTypes databaseType = GetCurrentDatabaseType();
            return (!m_bigPreviewByDatabaseType.ContainsKey(databaseType) ||
                m_bigPreviewByDatabaseType[databaseType]);
        }

        /// <summary>
        /// Pane mode is used only for types that have a detail panel while big preview is off. A
        /// pending SetBothViewMode request overrides that choice once.
        /// </summary>
        private void UpdateViewMode()
        {
            bool isDetailPanelAvailable = IsItemDetailPanelAvailable();
            if (isDetailPanelAvailable && !IsBigPreview())
            {
                imageListView.ViewMode = ImageListViewMode.Pane;
            }
            else
            {
                imageListView.ViewMode = ImageListViewMode.Thumbnails;
            }

            if (m_bothViewModeRequested)
            {
                imageListView.ViewMode = ImageListViewMode.Pane;
                // The flag is cleared here, so the request applies to the next UpdateViewMode call
                // only.
                m_bothViewModeRequested = false;
            }

            imageListView.BackColor = ColorSchema.ListViewBackColor;
        }

        /// <summary>
        /// Requests pane mode for the next UpdateViewMode call only.
        /// </summary>
        public void SetBothViewMode()
        {
            m_bothViewModeRequested = true;
        }

        /// <summary>
        /// The pager shows the chosen page; the pages themselves stay as they are.
        /// </summary>
        private void m_pageControl_ChangePage(int page)
        {
            RefreshListViewItems(false, page);
        }

        /// <summary>
        /// Rebuilds the items of one page. When resetSelection is true, the pager is also
        /// recalculated. The page index starts at 0.
        /// </summary>
        private void RefreshListViewItems(bool resetSelection, int currentPage, bool resetScroll = true)
        {
            // labelInfo is visible exactly when there is nothing to show.
            labelInfo.Visible = ObjectsToShow == null || ObjectsToShow.Count == 0;
            if (ObjectsToShow == null ||
                ObjectsToShow.Count == 0)
            {
                imageListView.Clear();
                imageListView.Refresh();
                pageControl.Visible = false;
                return;
            }
            imageListView.BeginUpdate();
            imageListView.Clear();
            imageListView.SetIconSpacing(GetItemSpacing().Width, GetItemSpacing().Height);
            int countObjectsToShowPerPage = GetCountObjectToShowPerPage();
            if (resetSelection)
            {
                // Ceiling division. For example, 25 objects at 10 per page gives (25 + 9) / 10 = 3
                // pages.
                var totalPages = (ObjectsToShow.Count + countObjectsToShowPerPage - 1) / countObjectsToShowPerPage;
                if (totalPages == 1)
                {
                    pageControl.Visible = false;
                }
                else
                {
                    pageControl.Visible = true;
                    pageControl.Init(ObjectsToShow.Count, countObjectsToShowPerPage, currentPage);
                }
            }
            // Page 2 at 10 per page starts at index 20. The loop stops at the list end, so a short
            // last page is allowed.
            var from = currentPage * countObjectsToShowPerPage;

            for (var i = from; i < from + countObjectsToShowPerPage; i++)
            {
                if (i > ObjectsToShow.Count - 1) break;

                var obj = ObjectsToShow[i];
                ImageListViewItemDatabase item = new ImageListViewItemDatabase(obj, IsBigPreview(), imageListView.LargeImgList.ImageSize);
                item.ToolTipText = obj.GetToolTipText();
                // An item is marked selected when its ID matches one of the filter's selected
                // objects. Matching is by ID, not by reference.
                if (CurrentDatabaseFilters != null && CurrentDatabaseFilters.SelectedObjects != null)
                {
                    foreach (IDatabaseObject selectedObject in CurrentDatabaseFilters.SelectedObjects)
                    {
                        if (selectedObject.ID == obj.ID)
                        {
                            item.Selected = true;
                            break;
                        }
                    }
                }

                // Sub-items are only needed outside Thumbnails mode.
                if (imageListView.ViewMode != ImageListViewMode.Thumbnails)
                {
                    SetItemSubItems(item, obj);
                }

                imageListView.Items.Add(item);
            }

            imageListView.EndUpdate();
            
            // The first object's type stands for the whole page. The empty case has already
            // returned above, so index 0 exists.
            DatabaseTypes databaseType = ObjectsToShow[0].DatabaseType;

            if (databaseType == DatabaseTypes.Art ||
                databaseType == DatabaseTypes.Decor ||
                databaseType == DatabaseTypes.Western ||
                databaseType == DatabaseTypes.Eastern)
            {
                imageListView.RefreshInMainThread();
            }
            else
            {
                imageListView.Refresh();
            }

            if (resetScroll)
            {
                imageListView.ScrollToTop();
            }

            // Tile maps are refreshed only after the items exist, because the downloader is handed
            // the list view.
            if (databaseType == DatabaseTypes.Maps)
            {
                UpdateTileMaps();
            }

            searchTextBox.SetHint(FrameworkStrings.SEARCH);
            // The cached recent-project list is dropped, so the next search in
            // GetRecentParentProjectsList reloads it.
            m_recentParentProjects = null;
        }

        private void SetItemSubItems(ImageListViewItemDatabase item, IDatabaseObject dataObject)
        {
            if (dataObject == null)
            {
                return;
            }

            item.SubItems.Clear();
            item.Tag = dataObject;
            ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
            subItem.Tag = (dataObject as ISanitaryDatabaseObject)?.SanitaryObject;
            item.SubItems.Add(subItem);
        }

        /// <summary>
        /// Any previous downloader is stopped and unsubscribed first. Without this, an old download
        /// could still raise refreshes for items that are no longer shown.
        /// </summary>
        private void UpdateTileMaps()
        {
            if (CurrentTileMapsListViewDownloader != null)
            {
                CurrentTileMapsListViewDownloader.Stop();
                CurrentTileMapsListViewDownloader.MapsDownloaded -= UpdateTileMapsProcess;
            }

            CurrentTileMapsListViewDownloader = new TileMapsListViewDownloader();
            CurrentTileMapsListViewDownloader.MapsDownloaded += UpdateTileMapsProcess;
            CurrentTileMapsListViewDownloader.StartDownloadAsync(imageListView);
        }

        private TileMapsListViewDownloader CurrentTileMapsListViewDownloader
        {
            get;
            set;
        }

        /// <summary>
        /// A tile counts as missing while the current downloader holds it without having loaded it,
        /// or when TileMapsChecker reports that its files need an update.
        /// </summary>
        public bool IsTileMapsExists(Tile tile)
        {
            if (CurrentTileMapsListViewDownloader != null)
            {
                if (CurrentTileMapsListViewDownloader.ContainsTile(tile))
                {
                    if (!CurrentTileMapsListViewDownloader.IsLoadedTileMaps(tile))
                    {
                        return false;
                    }
                }
            }

            if (TileMapsChecker.Instance.NeedUpdateMapFiles(tile))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Objects that are not tiles always report false.
        /// </summary>
        public bool IsTileMapsExists(IDatabaseObject dataObject)
        {
            TileDatabaseObject tileDataObject = dataObject as TileDatabaseObject;
            if (tileDataObject == null) return false;

            return IsTileMapsExists(tileDataObject.Tile);
        }

        /// <summary>
        /// The download event can arrive off the UI thread, so the work is marshalled with
        /// BeginInvoke before any control is touched.
        /// </summary>
        private void UpdateTileMapsProcess(Tile tile)
        {
            BeginInvoke(new Action(() =>
            {
                var databaseType = GetCurrentDatabaseType();
                // Tiles that finish after the view has left Maps, or after the downloader was
                // cleared, are ignored.
                if (CurrentTileMapsListViewDownloader == null ||
                databaseType != DatabaseTypes.Maps ||
                imageListView.SelectedItems == null ||
                tile == null)
                {
                    return;
                }

                var resetScroll = false;
#if OTHER_VERSION // another version's downloader queue and list view text bounds
                CurrentTileMapsListViewDownloader.CompletedTilesQueue.Enqueue(tile);

                foreach (ImageListViewItemDatabase imv in imageListView.SelectedItems)
                {
                    if (imv.Tag == null ||
                        Equals(imv.Tag as TileDatabaseObject, tile))
                    {
                        // Scroll is reset only when an affected selected item had its text bound
                        // set. In every other case, the refresh keeps the current scroll position.
                        if (imageListView.GetTextBoundIsSet(imv.Index))
                        {
                            imageListView.SetTextBoundReset();
                            resetScroll = true;
                            Debug.WriteLine($"画面拖动{resetScroll}");
                        }
                    }
                }

                Debug.WriteLine($"画面拖动{tile.ToJSONString()}");
#endif
                // Redraws the current page without resetting the pager, so the user stays on the
                // same page.
                RefreshListViewItems(false, pageControl.CurrentPage,resetScroll);
            }));
        }

        /// <summary>
        /// Opens the page that holds the first requested object. Any further entries in the list
        /// are not used for paging.
        /// </summary>
        public void SelectObjects(List<IDatabaseObject> selectedObjects)
        {
            if (selectedObjects == null ||
                selectedObjects.Count == 0)
            {
                return;
            }

            int index = 0;
            foreach (IDatabaseObject dataobj in ObjectsToShow)
            {
                if (dataobj.ID == selectedObjects[0].ID)
                {
                    // For example, index 37 at 10 per page opens page 3.
                    int page = index / GetCountObjectToShowPerPage();
                    RefreshListViewItems(true, page);

                    break;
                }
                index++;
            }

            imageListView.EnsureVisibleSelected();
        }

        /// <summary>
        /// Updates only the first selected item. The break leaves any other selected items
        /// unchanged.
        /// </summary>
        public void ReloadPreviewOfSelectedItem(Image previewImage)
        {
            foreach (ImageListViewItemDatabase item in imageListView.SelectedItems)
            {
                item.SetImage(previewImage);
                item.RefreshDescription();
                imageListView.RefreshItem(item);
                break;
            }
            imageListView.Invalidate();
        }

        public void RefreshItem(int index)
        {
            if (imageListView.Items.Count > index)
            {
                imageListView.RefreshItem(imageListView.Items[index]);
                imageListView.Invalidate();
            }
        }

        /// <summary>
        /// Pressing Enter in the search box selects the first item and moves focus to the list.
        /// </summary>
        private void SearchObjectsInListView(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (imageListView.Items.Count > 0)
                {
                    imageListView.SetSelectedItem(imageListView.Items[0]);
                    imageListView.Focus();
                }
            }
        }

        private void SearchObjects(object sender, EventArgs e)
        {
            if (CurrentDatabaseBrand != null && CurrentDatabaseBrand.DatabaseType == DatabaseTypes.Maps)
            {
                // The Maps all-brands view searches through the database filters rather than the
                // loaded list. An empty search text shows nothing instead of every tile.
                if (CurrentDatabaseBrand.ID == TileDatabaseManager.AllBrandsId.ToString())
                {
                    var oldFilter = _sideBrowserHelperPanelsController.GetSelectedFilters(
                    DatabaseTypes.Maps,
                    CurrentDatabaseBrand,
                    CurrentDatabaseSeries,
                    CurrentDatabaseFilters) as TileDatabaseFilters;
                    oldFilter.SearchText = searchTextBox.Text;
                    CurrentDatabaseFilters = oldFilter;

                    if (string.IsNullOrEmpty(searchTextBox.Text))
                    {
                        DatabaseObjects = [];
                        ObjectsToShow = [.. DatabaseObjects];
                    }
                    else
                    {
                        DatabaseObjects = CommonDatabaseManager.Instance.GetDatabaseObjects(oldFilter);
                        ObjectsToShow = [.. DatabaseObjects];
                        imageListView.SetLargeImageSize(GetListViewItemSize());
                    }
                    RefreshListViewItems(true, 0);

                    return;
                }
            }

            if (IsBrandOrSeriesIDMObject(CurrentDatabaseBrand, CurrentDatabaseSeries))
            {
                FilterChanged();
                return;
            }

            // Local searching needs a loaded list. Without one, the search does nothing.
            if (DatabaseObjects == null ||
                DatabaseObjects.Count == 0)
            {
                return;
            }

            List<IDatabaseObject> newObjects = [];

            // An empty search reloads through the filters, when there are any, so the full
            // filtered set comes back.
            if (string.IsNullOrEmpty(searchTextBox.Text))
            {
                if (CurrentDatabaseFilters != null)
                    DatabaseObjects = CommonDatabaseManager.Instance.GetDatabaseObjects(CurrentDatabaseFilters);
                   
                ObjectsToShow = [.. DatabaseObjects];
            }
            else if (CurrentDatabaseBrand != null && CurrentDatabaseBrand.DatabaseType == DatabaseTypes.Project)
            {
                // Project search runs over the project cache and builds new objects, so it does
                // not depend on DatabaseObjects.
                var searchTextLower = searchTextBox.Text.ToLowerInvariant();
                var fileRecords = ProjectSearchProcessor.SearchProjects(searchTextLower, ProjectCacheManager.GetProjectsInfo());
                if (CurrentDatabaseBrand is ProjectDatabaseBrand)
                {
                    //排序
                    ProjectSearchProcessor.SortFoundProjects(fileRecords, ((ProjectDatabaseBrand)CurrentDatabaseBrand).FolderPath);
                }

                foreach (var project in fileRecords)
                {
                    var dataObject = new ProjectDatabaseObject(project.Name, project.ProjectFileName, project.ThumbnailFilename);
                    newObjects.Add(dataObject);
                }
                ObjectsToShow = newObjects;
            }
            else
            {
                var searchText = searchTextBox.Text
                .ToLower(CultureInfo.InvariantCulture).Trim();
                newObjects.AddRange(SearchInsideDbObjectsList(searchText, DatabaseObjects));

                // For project types, projects from subfolders are searched as well. The result is
                // appended after the matches from the main list.
                var recentProjects = GetRecentParentProjectsList(DatabaseObjects[0].DatabaseType);
                if (recentProjects != null)
                {
                    newObjects.AddRange(SearchInsideDbObjectsList(searchText, recentProjects));
                }

                ObjectsToShow = newObjects;
            }

            RefreshListViewItems(true, 0);
        }

        /// <summary>
        /// Returns strong matches first, such as equal or similar order numbers and text matches,
        /// followed by weaker sanitary matches: a partial order number, an EAN code or a
        /// description hit. An empty search returns a copy of the whole list.
        /// </summary>
        private List<IDatabaseObject> SearchInsideDbObjectsList(string searchText, List<IDatabaseObject> objects)
        {
            List<IDatabaseObject> objectsToShow = [];

            if (string.IsNullOrEmpty(searchText))
            {
                return [.. objects];
            }

            List<IDatabaseObject> objects2 = [];

            var hasSanitaryItems = false;

            foreach (var dataobj in objects)
            {
                if (dataobj.DatabaseType == DatabaseTypes.Sanitary)
                {
                    hasSanitaryItems = true;

                    var sanitaryDBobj = dataobj as ISanitaryDatabaseObject;
                    var sanitary = sanitaryDBobj.SanitaryObject;
                    if (sanitary == null) continue;

                    if (SanitaryUtil.ObjectHasEqualOrSimilarOrderNumber(sanitary, searchText))
                    {
                        objectsToShow.Add(dataobj);
                        continue;
                    }

                    if (SanitaryUtil.ObjectContainsPartOfOrderNumber(sanitary, searchText))
                    {
                        objects2.Add(dataobj);
                        continue;
                    }

                    var searchTextEan = sanitary.EANCode?.Trim().ToLowerInvariant();
                    if (searchTextEan == searchText)
                    {
                        objects2.Add(dataobj);
                        continue;
                    }

                    // DescriptionExtended is assumed to be non-null for sanitary objects that
                    // reach this point.
                    if (sanitary.DescriptionExtended.ToLowerInvariant().IndexOf(searchText) >= 0)
                    {
                        objects2.Add(dataobj);
                        continue;
                    }
                }

                // Sanitary objects that matched none of the checks above still reach the text
                // match here, because the first block only uses continue when it finds a match.
                if (dataobj as TileDatabaseObject != null)
                {
                    var tile = dataobj as TileDatabaseObject;

                    var description = dataobj.OrderNumber + " " + dataobj.Description;
                    if (!string.IsNullOrEmpty(tile.Tile?.Description))
                    {
                        description += " " + tile.Tile?.Description;
                    }

                    if (description.ToLowerInvariant().Contains(searchText.ToLower()))
                        objectsToShow.Add(dataobj);
                }
                else
                {
                    var description = dataobj.OrderNumber + " " + dataobj.Description;
                    if (description.ToLowerInvariant().Contains(searchText))
                        objectsToShow.Add(dataobj);
                }
            }

            if (hasSanitaryItems)
            {
                DoSmartSearching(searchText, objectsToShow);
            }
            objectsToShow.AddRange(objects2);
            return objectsToShow;
        }

        /// <summary>
        /// The result is cached in m_recentParentProjects until the next page rebuild. The recent-projects brand gets
        /// no subfolder search.
        /// </summary>
        private List<IDatabaseObject> GetRecentParentProjectsList(DatabaseTypes databaseType)
        {
            if (m_recentParentProjects == null && databaseType == DatabaseTypes.Project)
            {
                if (CurrentDatabaseBrand.ID == ProjectDatabaseManager.RecentProjectsBrandId)
                {
                    return m_recentParentProjects;
                }

                var projectBrand = CurrentDatabaseBrand as ProjectDatabaseBrand;

                m_recentParentProjects = ProjectDatabaseManager.GetProjectsInSubfolders(projectBrand?.FolderPath);
            }

            return m_recentParentProjects;
        }

        public void UpdateListViewItems()
        {
            if (CurrentDatabaseBrand == null)
                return;
            Fill(CurrentDatabaseBrand, true, true, false);
        }

        /// <summary>
        /// When a sanitary search finds nothing, variation order numbers in the database of the
        /// first object are tried. When exactly one object is found, its variations are matched to
        /// the search text.
        /// </summary>
        private void DoSmartSearching(string searchText, List<IDatabaseObject> objects)
        {
            if (!string.IsNullOrEmpty(searchText) &&
                objects.Count == 0 &&
                DatabaseObjects[0].DatabaseType == DatabaseTypes.Sanitary)
            {
                ISanitaryDatabaseObject dataobj = DatabaseObjects[0] as ISanitaryDatabaseObject;

                if (dataobj?.SanitaryObject != null)
                {
                    var objsIds = SanitaryDatabaseManager.Instance
                        .FindObjectIDsInVariationOrderNumbes(dataobj.SanitaryObject.Series.Database, searchText);

                    foreach (var item in DatabaseObjects)
                    {
                        var sanitaryItem = item as ISanitaryDatabaseObject;
                        if (sanitaryItem != null && objsIds.Contains(sanitaryItem.SanitaryObject.ObjectID))
                        {
                            objects.Add(item);
                        }
                    }
                }
            }

            if (objects.Count == 1 && objects[0].DatabaseType == DatabaseTypes.Sanitary)
            {
                ISanitaryDatabaseObject dataobj = objects[0] as ISanitaryDatabaseObject;

                dataobj?.SanitaryObject?.TryApplyVariationsByOrderNamber(searchText);
            }
        }

        #region Toolbar Actions

        private void IncreaseIconSizeButtonClick(object sender, EventArgs e)
        {
            IncreaseIconSize();
        }

        private void IncreaseIconSize()
        {
            using (new WaitCursor())
            {
                // Measured before zooming, so the page is rebuilt only when the size can actually
                // change. The new size is saved even when it stays the same.
                bool isChangingNeeded = imageListView.LargeImgList.ImageSize != imageListView.MaxImageSize;
                imageListView.ZoomIn();

                buttonZoomIn.Enabled = imageListView.EnabledZoomIn;
                buttonZoomOut.Enabled = true;

                // CountPages is 0 when the pager was never initialised, and page 0 is used in that
                // case.
                var currentPage = pageControl.CountPages == 0 ? 0 : pageControl.CurrentPage;
                if (isChangingNeeded)
                {
                    RefreshListViewItems(true, currentPage, false);
                }
                SaveListItemSizeForSpecificDatabase(imageListView.LargeImgList.ImageSize);
            }
        }

        private void DecreaseIconSizeButtonClick(object sender, EventArgs e)
        {
            DecreaseIconSize();
        }

        private void DecreaseIconSize()
        {
            using (new WaitCursor())
            {
                bool isChangingNeeded = imageListView.LargeImgList.ImageSize != imageListView.MinImageSize;
                imageListView.ZoomOut();

                buttonZoomOut.Enabled = imageListView.EnabledZoomOut;
                buttonZoomIn.Enabled = true;

                var currentPage = pageControl.CountPages == 0 ? 0 : pageControl.CurrentPage;
                if (isChangingNeeded)
                {
                    RefreshListViewItems(true, currentPage, false);
                }
                SaveListItemSizeForSpecificDatabase(imageListView.LargeImgList.ImageSize);
            }
        }

        private void ResetIconSizeButtonClick(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // The reset takes the type from the brand only, while saving and reading prefer
                // the series type. The two can differ.
                DatabaseTypes databaseType = CurrentDatabaseBrand?.DatabaseType ?? DatabaseTypes.Unknown;
                var size = BasketBrowserSettings.GetListViewItemSize(databaseType);

                imageListView.SetLargeImageSize(size);
                SaveListItemSizeForSpecificDatabase(size);
                RefreshListViewItems(true, pageControl.CurrentPage);
                buttonZoomOut.Enabled = imageListView.EnabledZoomOut;
                buttonZoomIn.Enabled = imageListView.EnabledZoomIn;
            }
        }

        private void SaveListItemSizeForSpecificDatabase(Size size)
        {
            // Maps is the fallback type. A series type wins over the brand type.
            DatabaseTypes databaseType = DatabaseTypes.Maps;
            if (CurrentDatabaseBrand != null)
            {
                databaseType = CurrentDatabaseBrand.DatabaseType;
            }
            if (CurrentDatabaseSeries != null)
            {
                databaseType = CurrentDatabaseSeries.DatabaseType;
            }

            if (!MapDatabaseTypeToListViewSize.ContainsKey(databaseType))
            {
                MapDatabaseTypeToListViewSize.Add(databaseType, size);
            }
            else
            {
                MapDatabaseTypeToListViewSize[databaseType] = size;
            }

            OnListItemSizeChanged();
        }

        private void OnListItemSizeChanged()
        {
            ListItemSizeChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// A type with no stored entry starts as true, so the first click turns big preview off.
        /// </summary>
        private void TileSizeChangedToolbarItemClick(object sender, EventArgs e)
        {
            var databaseType = GetCurrentDatabaseType();
            if (!m_bigPreviewByDatabaseType.ContainsKey(databaseType))
            {
                m_bigPreviewByDatabaseType.Add(databaseType, true);
            }

            m_bigPreviewByDatabaseType[databaseType] = !m_bigPreviewByDatabaseType[databaseType];
            UpdateViewMode();
            RefreshListViewItems(true, pageControl.CurrentPage);
        }

        /// <summary>
        /// A missing entry or an empty stored size falls back to 100×100, scaled for the current
        /// DPI.
        /// </summary>
        private Size GetListViewItemSize()
        {
            DatabaseTypes databaseType = DatabaseTypes.Maps;
            if (CurrentDatabaseBrand != null)
            {
                databaseType = CurrentDatabaseBrand.DatabaseType;
            }
            if (CurrentDatabaseSeries != null)
            {
                databaseType = CurrentDatabaseSeries.DatabaseType;
            }

            if (!MapDatabaseTypeToListViewSize.ContainsKey(databaseType))
            {
                return DpiCompensateHelper.CompensateDpi(new Size(100, 100));
            }

            Size size = MapDatabaseTypeToListViewSize[databaseType];
            if (size != Size.Empty)
            {
                return size;
            }
            return DpiCompensateHelper.CompensateDpi(new Size(100, 100));
        }
        #endregion

        // Members that the other pieces and the designer call and the first commit lacks.

        /// <summary>
        /// Sizes the image list for the items of the given database type (the size stored for
        /// it, else the default), before any item of the type is created.
        /// </summary>
        private void SetImageListDatabaseType(DatabaseTypes databaseType)
        {
            Size size;
            if (!MapDatabaseTypeToListViewSize.TryGetValue(databaseType, out size) || size.IsEmpty)
            {
                size = BasketBrowserSettings.GetListViewItemSize(databaseType);
            }
            SetListItemSize(size);
        }

        /// <summary>
        /// The per-type list settings, as a brand fill applies them: no item tool tips for 2D
        /// lift systems.
        /// </summary>
        private void ApplyDatabaseTypeSettings(DatabaseTypes databaseType)
        {
            imageListView.ShowItemToolTip = databaseType != DatabaseTypes.LiftSystems2D;
        }

        /// <summary>
        /// Drops the selection and the page cache of the previous content before a refill.
        /// </summary>
        private void ResetListViewState()
        {
            imageListView.ClearSelection();
            m_CurrentPageObjects = null;
        }

        /// <summary>
        /// Prepares the image list for new objects: the view mode of the current type and a
        /// clean list state.
        /// </summary>
        private void FillImageList()
        {
            UpdateViewMode();
            ResetListViewState();
        }

        /// <summary>
        /// "Remove from favorites" shows only for an item that is in the favorites.
        /// </summary>
        private void UpdateRefVisibility()
        {
            IDatabaseObject databaseObject = SelectedItem;
            menuItemRemoveFromFavorites.Visible = databaseObject != null && DatabaseItemActionHelper.IsInFavorites(databaseObject);
        }

        /// <summary>
        /// The captions button shows or hides the item names under the thumbnails.
        /// </summary>
        private void m_buttonShowOrderNumbers_Click(object sender, EventArgs e)
        {
            imageListView.ShowItemText = !imageListView.ShowItemText;
            RefreshListViewItems(false, pageControl.CurrentPage, false);
        }

        /// <summary>
        /// Sanitary objects open the sanitary properties viewer; other items their own dialog or
        /// browser (light templates their properties).
        /// </summary>
        private void OnPropertiesClick(object sender, EventArgs e)
        {
            IDatabaseObject databaseObject = SelectedItem;
            if (databaseObject is ISanitaryDatabaseObject sanitaryDbObject && sanitaryDbObject.SanitaryObject != null)
            {
                DatabaseItemActionHelper.ShowPropertiesForm(sanitaryDbObject.SanitaryObject);
            }
            else if (databaseObject != null)
            {
                DatabaseItemActionHelper.ShowItemInBrowser(databaseObject);
            }
        }

        /// <summary>
        /// Materials of the custom database are made in the material library, from an image or
        /// from scratch; the list shows the new ones afterwards.
        /// </summary>
        private void addMaterialFromImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser?.ShowDialog(ParentForm);
            RefreshCurrentBrand();
        }

        private void addMaterialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser?.ShowDialog(ParentForm);
            RefreshCurrentBrand();
        }
    }
}
