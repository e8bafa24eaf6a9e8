/*
 * Creates one panel of each kind of filter and designer tool for a side browser, then hands out
 * the right panel for a given DatabaseTypes value. InitPanels builds every panel once: each is
 * skinned and then initialised, and the template and viewpoint panels are tied to the list view.
 * The remaining public members route calls for the current database type to its panel, such as
 * refreshing combo text, applying a selected filter, reading back the chosen filters or returning
 * a tool panel. Kitchen, Sanitary and Module share one filter panel, and the four panorama types
 * share the template panel.
 */
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.MiroTo.BasketBrowser.FilterControls;

namespace Priteza.MiroTo.BasketBrowser
{
    internal class SideBrowserHelperPanelsController
    {
        /// <summary>
        /// Each panel stays null until InitPanels runs, and afterwards the same instance is reused
        /// for every database type that maps to it.
        /// </summary>
        private TileFiltersPanel _tileFilters;
        private IDMFiltersPanel _idmFilters;
        private AdditionalFilterPanel _additionalFilters;
        private IDMCustomFiltersPanel _idmCustomFilters;
        private SaniFiltersPanel _saniFiltersPanel;
        private TemplateButtonsPanel _templateButtonsPanel;
        private ViewpointButtonsPanel _viewpointButtonsPanel;

        /// <summary>
        /// Handlers receive the filters that the additional filter panel reports as changed.
        /// </summary>
        public delegate void FilterChangedHandler(IDatabaseFilters filters);

        #region public methods

        /// <summary>
        /// This must run before the getters and setters below. GetFuncPanel, SetSaniFilter,
        /// GetAdditionalFilterControl and the sanitary branch of GetFilterControl use their panels
        /// without null checks.
        /// </summary>
        public void InitPanels(DatabaseObjectListView listView)
        {
            InitFilterPanels();
            InitDesignersPanels(listView);
        }

        /// <summary>
        /// Reapplies the skin after a theme change to each of the tile, sanitary, IDM, custom IDM
        /// and template panels that exists.
        /// </summary>
        public void SkinControls()
        {
            if (_tileFilters != null)
                Get.SkinManager.Skin.ProcessControlHirerarchy(_tileFilters);
            if (_saniFiltersPanel!=null)
                Get.SkinManager.Skin.ProcessControlHirerarchy(_saniFiltersPanel);
            if (_idmFilters != null)
                Get.SkinManager.Skin.ProcessControlHirerarchy(_idmFilters);
            if (_idmCustomFilters != null)
                Get.SkinManager.Skin.ProcessControlHirerarchy(_idmCustomFilters);
            if (_templateButtonsPanel != null)
                Get.SkinManager.Skin.ProcessControlHirerarchy(_templateButtonsPanel);
            
        }

        public void StopFiltersLoading()
        {
            _tileFilters?.NotifyStopComboLoadingThread();
        }

        /// <summary>
        /// Each type refreshes its own panel in its own way; types not listed here, and panels not
        /// yet created, do nothing.
        /// </summary>
        public void SetFiltersText(DatabaseTypes dbType)
        {
            switch (dbType)
            {
                case DatabaseTypes.Tile:
                    _tileFilters?.SetComboboxesText();
                    break;
                case DatabaseTypes.IDM:
                    _idmFilters?.ApplyHandleEvent();
                    break;
                case DatabaseTypes.Kitchen:
                case DatabaseTypes.Sanitary:
                case DatabaseTypes.Module:
                    _saniFiltersPanel?.UpdateComboxBoxesFromFilters();
                    break;
            }
        }

        /// <summary>
        /// Only the sanitary group and IDM are handled; any other type, including Tile, leaves the
        /// panels unchanged.
        /// </summary>
        public void SetSelectedeValue(DatabaseTypes dbType, IDatabaseFilters filter)
        {
            switch (dbType)
            {
                case DatabaseTypes.Kitchen:
                case DatabaseTypes.Module:
                case DatabaseTypes.Sanitary:
                    _saniFiltersPanel?.SetSelectedFilter(filter);
                    break;
                case DatabaseTypes.IDM:
                    _idmFilters?.ResetFilters(filter);
                    break;

            }
        }

        /// <summary>
        /// The filters come from the panel for the type, given the current brand, series and
        /// filters. The method returns null for an unlisted type or when that panel was never
        /// created.
        /// </summary>
        public IDatabaseFilters GetSelectedFilters(DatabaseTypes dbType, IDatabaseBrand dbBrand, IDatabaseSeries dbSeries, IDatabaseFilters databaseFilters)
        {
            switch (dbType)
            {
                case DatabaseTypes.Tile:
                    return _tileFilters?.GetSelectedFilters(dbBrand, dbSeries, databaseFilters);
                case DatabaseTypes.IDM:
                    return _idmFilters?.GetSelectedFilters(dbBrand, dbSeries, databaseFilters);
                case DatabaseTypes.Kitchen:
                case DatabaseTypes.Sanitary:
                case DatabaseTypes.Module:
                    return _saniFiltersPanel?.GetSelectedFilters(dbBrand, dbSeries, databaseFilters);
            }
            return null;
        }

        /// <summary>
        /// All four panorama types get the one template panel after it is switched to the requested
        /// type. SketchUpObjects gets the viewpoint panel, and any other type gets null.
        /// </summary>
        public UserControl GetFuncPanel(DatabaseTypes databaseType)
        {
            switch (databaseType)
            {
                case DatabaseTypes.SanitaryPanorama:
                case DatabaseTypes.IMdxPanorama:
                case DatabaseTypes.FurnPanorama:
                case DatabaseTypes.ModulePanorama:
                    _templateButtonsPanel.SetDatabaseType(databaseType);
                    return _templateButtonsPanel;

                case DatabaseTypes.SketchUpObjects:
                    return _viewpointButtonsPanel;
            }
            return null;
        }

        #endregion

        #region filter panels
        /// <summary>
        /// The panels are created one after another; none of them depends on another.
        /// </summary>
        private void InitFilterPanels()
        {
            InitTileFilters();
            InitSaniFilters();
            InitIDMFilters();
            InitIDMCustomFilters();
            InitAdditionalFilters();
        }

        private void InitAdditionalFilters()
        {
            _additionalFilters = new AdditionalFilterPanel();
            // The handler is looked up when the panel fires, so subscribers added after
            // initialisation still receive changes, and firing with no subscribers does nothing.
            _additionalFilters.OnFilterChanged += (f) => AdditionalFilterChanged?.Invoke(f);
        }

        public event FilterChangedHandler AdditionalFilterChanged;


        private void InitIDMFilters()
        {
            _idmFilters = new IDMFiltersPanel();
            // Skinning comes before InitControl, which is the same order every panel initialiser
            // here follows.
            Get.SkinManager.Skin.ProcessControlHirerarchy(_idmFilters);
            _idmFilters.InitControl();
        }

        public void SetIDMObjectFilter(ISanitaryDatabaseObject sani)
        {
            // Does nothing when there is no IDM panel or no object; otherwise it sets the size
            // from the object and then applies it.
            if(_idmFilters == null || sani == null) return;
            _idmFilters.SetSelectedSize(sani);

            _idmFilters.ApplyHandleEvent();
        }

        internal void SelectIdmSeries(IDMSanitaryTypeKeySeries series)
        {
            if(_idmFilters == null) return;

            _idmFilters.SetDefaults(series);
            _idmFilters.ApplyHandleEvent();
        }

        private void InitIDMCustomFilters()
        {
            _idmCustomFilters = new IDMCustomFiltersPanel();
            Get.SkinManager.Skin.ProcessControlHirerarchy(_idmCustomFilters);
            _idmCustomFilters.InitSkinResources();
        }

        private void InitTileFilters()
        {
            // Layout is suspended while the visibility flags change, so the panel is laid out once
            // at ResumeLayout rather than once per flag.
            _tileFilters = new TileFiltersPanel(true);
            _tileFilters.SuspendLayout();
            _tileFilters.VisibleColor = true;
            _tileFilters.VisibleDestination = false;
            _tileFilters.VisibleFormat = true;
            _tileFilters.VisibleThickness = false;
            _tileFilters.VisibleMaterial = false;
            _tileFilters.VisibleQuality = true;
            _tileFilters.VisibleSurface = true;
            _tileFilters.VisibleTileStyle = false;
            _tileFilters.VisibleTileType = false;
            _tileFilters.VisibleUsageArea = false;
            _tileFilters.DockControlStyle = DockStyle.Top;
            _tileFilters.ResumeLayout();
            Get.SkinManager.Skin.ProcessControlHirerarchy(_tileFilters);
            // The filter width is 125 units, adjusted for the current DPI.
            _tileFilters.SetFiltersWidth(Framework.Util.DpiCompensateHelper.CompensateDpi(125));
            _tileFilters.InitControl();
        }

        private void InitSaniFilters()
        {
            _saniFiltersPanel = new SaniFiltersPanel();
            Get.SkinManager.Skin.ProcessControlHirerarchy(_saniFiltersPanel);
            _saniFiltersPanel.InitControl();
        }

        /// <summary>
        /// This uses the sanitary panel directly, so InitPanels must have run; the combo boxes are
        /// refreshed after the filter is set.
        /// </summary>
        internal void SetSaniFilter(IDatabaseObject obj)
        {            
            _saniFiltersPanel.SetSelectedFilter(obj);
            _saniFiltersPanel.UpdateComboxBoxesFromFilters();
        }

        public FiltersControl GetFilterControl(DatabaseTypes databaseType, IDatabaseBrand brand, IDatabaseSeries series)
        {
            switch (databaseType)
            {
                case DatabaseTypes.Tile:
                    return _tileFilters;
                case DatabaseTypes.IDM:                    
                    // The brand check comes first: the recent-kitchen brand gets no filter control
                    // whatever the series is.
                    if (brand != null && brand.ID == "recentKitchen_id")
                        return null;
                    if (series?.ID == "Custom filter")
                    {
                        // The custom panel's skin resources are refreshed each time it is handed
                        // out.
                        _idmCustomFilters?.InitSkinResources();
                        return _idmCustomFilters;
                    }
                    return _idmFilters;
                    
                case DatabaseTypes.Kitchen:
                case DatabaseTypes.Sanitary:
                case DatabaseTypes.Module:
                    // The shared sanitary panel is switched to the requested type before it is
                    // returned.
                    _saniFiltersPanel.SetDatabaseType(databaseType);
                    return _saniFiltersPanel;
            }
            return null;
        }

        public AdditionalFilterPanel GetAdditionalFilterControl(DatabaseTypes databaseType, IDatabaseFilters currentDatabaseFilters)
        {
            // The skin resources are refreshed before the type is checked, so this happens even
            // when null is returned.
            _additionalFilters?.InitSkinResources();
            switch (databaseType)
            {
                case DatabaseTypes.Tile:
                    var tileDbFilters = currentDatabaseFilters as TileDatabaseFilters;
                    // The panel is returned only when the current filters have the type that
                    // matches the database and OnAddDatabaseFilters accepts them. For example,
                    // Tile with sanitary filters yields null.
                    if (tileDbFilters != null && _additionalFilters.OnAddDatabaseFilters(tileDbFilters))
                        return _additionalFilters;
                    break;
                case DatabaseTypes.Sanitary:
                case DatabaseTypes.Kitchen:
                case DatabaseTypes.Module:
                    var sanitaryDbFilters = currentDatabaseFilters as SanitaryDatabaseFilters;
                    if (sanitaryDbFilters != null && _additionalFilters.OnAddDatabaseFilters(sanitaryDbFilters))
                        return _additionalFilters;
                    break;
            }
            return null;
        }
        #endregion
        #region designers panels
        private void InitDesignersPanels(DatabaseObjectListView listView)
        {
            InitTemplatePanel(listView);
            InitViewpointPanel(listView);
        }

        private void InitTemplatePanel(DatabaseObjectListView listView)
        {
            _templateButtonsPanel = new TemplateButtonsPanel();
            Get.SkinManager.Skin.ProcessControlHirerarchy(_templateButtonsPanel);
            _templateButtonsPanel.InitControl();
            _templateButtonsPanel.SetOwner(listView);
        }

        private void InitViewpointPanel(DatabaseObjectListView listView)
        {
            _viewpointButtonsPanel = new ViewpointButtonsPanel();
            Get.SkinManager.Skin.ProcessControlHirerarchy(_viewpointButtonsPanel);
            _viewpointButtonsPanel.InitControl();
            _viewpointButtonsPanel.SetDataGridView(listView);
        }

        internal void UpdatePanel(UserControl panel)
        {
            // Only the viewpoint panel has anything to update; any other panel passed in is
            // ignored.
            if(panel == null) return;

            if (panel == _viewpointButtonsPanel)
            {
                _viewpointButtonsPanel.UpdateButtons();
            }
        }


        #endregion

    }
}
