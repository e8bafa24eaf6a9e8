using System;
using System.Collections.Generic;
using System.Linq;

namespace Priteza.MiroTo.BasketBrowser.FilterControls
{
    /// <summary>
    /// Filter bar for sanitary products. Every selection is stored per database type, so switching
    /// the type with SetDatabaseType brings back the choices last made for that type. The choices
    /// offered are rebuilt from the listed products only when FillFilters sees a relevant change.
    /// </summary>
    public class SaniFiltersPanel : FiltersControl
    {
        #region Properties

        #region Private Properties

        /// <summary>
        /// OBS! If the Additional combobox is visible
        /// </summary>
        private bool m_showAdditionalCombobox = false;

        /// <summary>
        /// The current database type
        /// </summary>
        private Datamodel.Priteza.Datamodel.Database.DatabaseTypes? m_dbType = null;

        /// <summary>
        /// The database type used by the filters
        /// </summary>
        private Datamodel.Priteza.Datamodel.Database.DatabaseTypes m_databaseType = Datamodel.Priteza.Datamodel.Database.DatabaseTypes.SanitaryCatalog;

        /// <summary>
        /// The database brand
        /// </summary>
        private Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Priteza.Datamodel.Database.IDatabaseBrand> m_databaseBrands = new Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Priteza.Datamodel.Database.IDatabaseBrand>();

        /// <summary>
        /// The database sereis
        /// </summary>
        private Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Priteza.Datamodel.Database.IDatabaseSeries> m_databaseSeries = new Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Priteza.Datamodel.Database.IDatabaseSeries>();

        /// <summary>
        /// The subcategories
        /// </summary>
        private Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Architect.SanitaryObjects.SanitarySubCategory> m_subCategories = new Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Architect.SanitaryObjects.SanitarySubCategory>();

        /// <summary>
        /// The objetctypes
        /// </summary>
        private Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Architect.SanitaryObjects.SanitaryObjectType> m_objectTypes = new Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();

        #region OLD FILTERS

        /// <summary>
        /// The selected subcategories
        /// </summary>
        private Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Architect.SanitaryObjects.SanitarySubCategory> m_selectedSubCategories = new Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Architect.SanitaryObjects.SanitarySubCategory>();

        /// <summary>
        /// The selected category
        /// </summary>
        private Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Architect.SanitaryObjects.SanitaryCategory> m_selectedCategory = new Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Architect.SanitaryObjects.SanitaryCategory>();

        /// <summary>
        /// The selected brand types
        /// </summary>
        private Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Architect.SanitaryObjects.SanitaryObjectType> m_selectedObjectTypes = new Dictionary<Datamodel.Priteza.Datamodel.Database.DatabaseTypes, Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();

        /// <summary>
        /// If we should handle events
        /// </summary>
        private bool DontHandleEvent { get; set; }

        #endregion

        #region Filters

        /// <summary>
        /// The filter for width
        /// </summary>
        private Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectSizeRange m_selectedWidth;

        /// <summary>
        /// The filter for height
        /// </summary>
        private Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectSizeRange m_selectedHeight;

        /// <summary>
        /// The filter for thickness
        /// </summary>
        private Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectSizeRange m_selectedThickness;

        /// <summary>
        /// If the filter of category is changed
        /// </summary>
        private bool m_changedFilterOfCategory = false;

        #endregion

        #region Available filters caches

        /// <summary>
        /// The list of cached available object types
        /// </summary>
        private List<Datamodel.Architect.SanitaryObjects.SanitaryObjectType> m_cachedAvailableObjectTypes;

        /// <summary>
        /// The list of cached available subcategories
        /// </summary>
        private List<Datamodel.Architect.SanitaryObjects.SanitarySubCategory> m_cachedAvailableSubCategories;

        /// <summary>
        /// The list of available categories
        /// </summary>
        private List<Datamodel.Architect.SanitaryObjects.SanitaryCategory> m_cachedAvailableCategories;

        /// <summary>
        /// The list of cached available heights
        /// </summary>
        private List<Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectSizeRange> m_cachedAvailableHeights;

        /// <summary>
        /// The list of cached available widths
        /// </summary>
        private List<Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectSizeRange> m_cachedAvailableWidths;

        /// <summary>
        /// The list of cached available thicknesses
        /// </summary>
        private List<Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectSizeRange> m_cachedAvailableThicknesses;

        #endregion

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SaniFiltersPanel"/> class.
        /// </summary>
        public SaniFiltersPanel()
        {
            // The designer sets fixed English captions and hides the category and size boxes.
            // InitControl has to run afterwards to replace the captions with the interface
            // language.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the control
        /// </summary>
        public void InitControl()
        {
            // Delegate events
            Priteza.Framework.Get.UIManager.ChangeLanguageEvent += m_changeLanguage_EdEvent;

            // Update the texts
            m_updateTexts();
        }

        /// <summary>
        /// Updated the texts
        /// </summary>
        private void m_updateTexts()
        {
            // Set the labels
            m_comboBoxCategory.Caption = ControlsStrings.SANI_FILTER_CATEGORY;
            // The category and subcategory captions come from this program's own strings, while
            // the others come from the shared framework strings. Both sets follow the interface
            // language, so this method is also the language-change handler.
            m_comboBoxSubCategory.Caption = ControlsStrings.SANI_FILTER_SUBCATEGORY;
            m_comboBoxType.Caption = Framework.FrameworkStrings.TYPE;
            m_comboBoxWidth.Caption = Framework.FrameworkStrings.WIDTH;
            m_comboBoxHeight.Caption = Framework.FrameworkStrings.HEIGHT;
            m_comboBoxThickness.Caption = Framework.FrameworkStrings.THICKNESS;
        }

        #endregion

        #region Changed language

        /// <summary>
        /// Change language
        /// </summary>
        private void m_changeLanguage_EdEvent()
        {
            // This runs for every language change once InitControl has subscribed. Calling
            // InitControl twice adds a second subscription, and the captions would then be set
            // twice per change.
            m_updateTexts();
        }

        #endregion

        #region Height

        /// <summary>
        /// Resizes the height
        /// </summary>
        /// <returns>The height that the control is resized to</returns>
        public override int GetHeight()
        {
            // Get the width of the parent
            int parentWidth = this.Parent == null ? this.Width : this.Parent.Width;

            // Get the amount of comboboxes per line
            int comboboxesPerLine = parentWidth / this.m_comboBoxType.Width;

            if (comboboxesPerLine < 1)
            {
                comboboxesPerLine = 1;
            }

            // Get the line amount
            int lineAmount = 1;

            // Y controller
            int yPos = 0;

            // Run all controls on the panel
            foreach (System.Windows.Forms.Control control in m_layoutPanel.Controls)
            {
                // Only if visible
                if (control.Visible)
                {
                    // The accumulated width of the visible boxes in the current row is kept in
                    // yPos, despite its name. When a box would push the row past the parent width,
                    // that box starts a new row. For example, with a parent 400 wide and visible
                    // boxes 175, 175 and 140 wide, the running total goes 175, 350, 490. The third
                    // box opens row 2, so the height is 48 * 2 = 96.
                    yPos += control.Width;

                    // Check if enough comboboxes
                    if (yPos > parentWidth)
                    {
                        // Enough line
                        lineAmount++;

                        // Reset the ypos
                        yPos = control.Width;
                    }
                }
            }

            // Calculate the new height
            return this.m_comboBoxType.Height * lineAmount;
        }

        #endregion

        #region Filters

        /// <summary>
        /// Sets the selected filter
        /// </summary>
        /// <param name="filter">The filter which is set</param>
        internal void SetSelectedFilter(Datamodel.Priteza.Datamodel.Database.IDatabaseFilters filter)
        {
            // Filters of any other kind are ignored, and the current selection stays as it is.
            Datamodel.Priteza.Datamodel.Database.SanitaryDatabaseFilters filterTmp = filter as Datamodel.Priteza.Datamodel.Database.SanitaryDatabaseFilters;
            if (filterTmp != null)
            {
                // We start with selecting the objecttype
                if (!this.m_selectedObjectTypes.ContainsKey(filterTmp.DatabaseType))
                    this.m_selectedObjectTypes.Add(filterTmp.DatabaseType, null);

                // The selection is stored under the filter's own database type, not under
                // m_databaseType, so a filter for another type leaves the visible selection alone.
                // The key is added first and then assigned, so a null in the filter clears that
                // type's selection.
                this.m_selectedObjectTypes[filterTmp.DatabaseType] = filterTmp.ObjectType;

                // Only type and subcategory are restored from a filter. Category and the size
                // ranges keep whatever was selected before.
                if (!this.m_selectedSubCategories.ContainsKey(filterTmp.DatabaseType))
                    this.m_selectedSubCategories.Add(filterTmp.DatabaseType, null);

                this.m_selectedSubCategories[filterTmp.DatabaseType] = filterTmp.SubCategory;
            }
        }

        /// <summary>
        /// Sets the additional combobox visibility
        /// </summary>
        /// <param name="visible">If we should show the combobox</param>
        public void SetAdditionalComboboxVisibility(bool visible)
        {
            // This flag also decides whether FillFilters builds the category and size caches.
            // While it is false those caches stay null, and their drop-downs return without
            // filling.
            this.m_showAdditionalCombobox = visible;

            // Show or hide the comboboxes
            this.m_comboBoxWidth.Visible = visible;
            this.m_comboBoxThickness.Visible = visible;
            this.m_comboBoxHeight.Visible = visible;
            // The category box is tied to the size boxes. The type and subcategory boxes stay
            // visible in every case.
            this.m_comboBoxCategory.Visible = visible;
        }

        /// <summary>
        /// Gets the database type
        /// </summary>
        /// <returns>The database type for the current filter</returns>
        public override Datamodel.Priteza.Datamodel.Database.DatabaseTypes GetDatabaseType()
        {
            // Use local value
            return this.m_databaseType;
        }

        /// <summary>
        /// Sets a new database type
        /// </summary>
        /// <param name="databaseType">The new database type</param>
        public void SetDatabaseType(Datamodel.Priteza.Datamodel.Database.DatabaseTypes databaseType)
        {
            // Only the key for the per-type dictionaries changes here. FillFilters notices the
            // change through m_dbType and rebuilds the type and subcategory caches.
            this.m_databaseType = databaseType;
        }

        /// <summary>
        /// Updates the combox boxes with the information from the filters
        /// </summary>
        internal void UpdateComboxBoxesFromFilters()
        {
            // If we are not in right thread run it async
            if (this.InvokeRequired)
            {
                // Invoke runs this on the UI thread and blocks until it is done, so the boxes show
                // the new text when the call returns.
                this.Invoke(new System.Action(UpdateComboxBoxesFromFilters));
                return;
            }

            // We don't handle the changed events if we sets them from the current filter
            this.DontHandleEvent = true;

            // Current database type
            if (this.m_selectedObjectTypes.ContainsKey(m_databaseType) && this.m_selectedObjectTypes[m_databaseType] != null)
            {
                // Setting Text raises the box's change event. The DontHandleEvent flag set just
                // above makes that handler return without changing any selection or running the
                // filter again.
                this.m_comboBoxType.Text = this.m_selectedObjectTypes[m_databaseType].Description;
            }
            else
            {
                // An empty text stands for "no selection" for this database type, whether the key
                // is missing or its value is null.
                this.m_comboBoxType.Text = string.Empty;
            }

            // We don't handle the changed events if we sets them from the current filter
            this.DontHandleEvent = true;

            // Set the selected subcategory
            if (this.m_selectedSubCategories.ContainsKey(m_databaseType) && this.m_selectedSubCategories[m_databaseType] != null)
            {
                this.m_comboBoxSubCategory.Text = this.m_selectedSubCategories[m_databaseType].Description;
            }
            else
            {
                this.m_comboBoxSubCategory.Text = string.Empty;
            }

            // Each change handler clears DontHandleEvent when it skips an event. So the flag has
            // to be set again before every Text assignment, or the next box's event would be
            // handled as a user choice.
            this.DontHandleEvent = true;
            // The size ranges are shared by all database types and are not kept per type, unlike
            // type, subcategory and category.
            this.m_comboBoxWidth.Text = this.m_selectedWidth == null ? String.Empty : this.m_selectedWidth.ToString();
            this.DontHandleEvent = true;
            this.m_comboBoxHeight.Text = this.m_selectedHeight == null ? String.Empty : this.m_selectedHeight.ToString();
            this.DontHandleEvent = true;
            this.m_comboBoxThickness.Text = this.m_selectedThickness == null ? String.Empty : this.m_selectedThickness.ToString();
            this.DontHandleEvent = true;

            // Set the selected category
            if (this.m_selectedCategory.ContainsKey(m_databaseType) && this.m_selectedCategory[m_databaseType] != null)
            {
                this.m_comboBoxCategory.Text = this.m_selectedCategory[m_databaseType].Description;
            }
            else
            {
                this.m_comboBoxCategory.Text = string.Empty;
            }

            // This clears the flag in case the last assignment raised no event. Otherwise the next
            // real user selection would be swallowed.
            this.DontHandleEvent = false;
        }

        /// <summary>
        /// Sets the selected filter
        /// </summary>
        /// <param name="databaseObject">The filtered database object</param>
        public void SetSelectedFilter(Datamodel.Priteza.Datamodel.Database.IDatabaseObject databaseObject)
        {
            // We start with selecting the objecttype
            if (!this.m_selectedObjectTypes.ContainsKey(m_databaseType))
                this.m_selectedObjectTypes.Add(m_databaseType, null);

            // The type and subcategory are worked out from the product itself, so picking a
            // product narrows the filter to its own type and subcategory. A product that is not a
            // sanitary object gives null for both.
            this.m_selectedObjectTypes[m_databaseType] = this.m_GetObjectType(databaseObject);

            if (!this.m_selectedSubCategories.ContainsKey(m_databaseType))
                this.m_selectedSubCategories.Add(m_databaseType, null);

            this.m_selectedSubCategories[m_databaseType] = this.m_GetObjectTypeSubCategory(databaseObject);
        }

        /// <summary>
        /// Gets the selected filters
        /// </summary>
        /// <param name="dbBrand">The database broand that the filters are for</param>
        /// <param name="dbSeries">The database series that the filters are for</param>
        /// <param name="databaseFilters">The current database filter</param>
        /// <param name="applyIDMObjectFilter">If we should apply the IDMObject filter</param>
        /// <returns>The selected filters</returns>
        public override global::Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseFilters GetSelectedFilters(
                Datamodel.Priteza.Datamodel.Database.IDatabaseBrand dbBrand,
                Datamodel.Priteza.Datamodel.Database.IDatabaseSeries dbSeries,
                Datamodel.Priteza.Datamodel.Database.IDatabaseFilters databaseFilters,
                bool applyIDMObjectFilter = false)
        {
            // If we are not in right thread run it async
            if (this.InvokeRequired)
            {
                // Invoke marshals the call to the UI thread and returns its result as object, so
                // the cast restores the filter type.
                return (Datamodel.Priteza.Datamodel.Database.IDatabaseFilters)(this.Invoke(new System.Func<Datamodel.Priteza.Datamodel.Database.IDatabaseFilters>(() => this.GetSelectedFilters(dbBrand, dbSeries, databaseFilters, false))));
            }

            // Get the sanitary database
            Datamodel.Architect.SanitaryObjects.ISanitaryDatabase sanitaryDatabase = null;

            // Each of the three brand kinds exposes its database differently. If none matches,
            // Database stays null in the filter.
            Datamodel.Priteza.Datamodel.Database.SanitaryDatabaseBrand dbBrandSanitary = dbBrand as Datamodel.Priteza.Datamodel.Database.SanitaryDatabaseBrand;
            if (dbBrandSanitary != null)
            {
                sanitaryDatabase = dbBrandSanitary.Database as Datamodel.Architect.SanitaryObjects.ISanitaryDatabase;
            }

            // Casts later in this sequence override earlier ones. If dbBrand matched more than one
            // kind, the last match decides the database.
            Datamodel.Priteza.Datamodel.Database.ArmatureDatabaseBrand armatureDatabaseBrand = dbBrand as Datamodel.Priteza.Datamodel.Database.ArmatureDatabaseBrand;
            if (armatureDatabaseBrand != null)
            {
                sanitaryDatabase = armatureDatabaseBrand.Database;
            }

            Datamodel.Priteza.Datamodel.Database.AccessoryDatabaseBrand accessoryDatabaseBrand = dbBrand as Datamodel.Priteza.Datamodel.Database.AccessoryDatabaseBrand;
            if (accessoryDatabaseBrand != null)
            {
                sanitaryDatabase = accessoryDatabaseBrand.Database;
            }

            // Get the sanitary series
            Datamodel.Architect.SanitaryObjects.ISanitarySeries sanitarySeries = null;

            // Series are resolved the same way as brands. A null or unknown series leaves Series
            // null.
            Datamodel.Priteza.Datamodel.Database.SanitaryDatabaseSeries dbSeriesSanitary = dbSeries as Datamodel.Priteza.Datamodel.Database.SanitaryDatabaseSeries;
            if (dbSeriesSanitary != null)
            {
                sanitarySeries = dbSeriesSanitary.Series as Datamodel.Architect.SanitaryObjects.ISanitarySeries;
            }

            Datamodel.Priteza.Datamodel.Database.ArmatureDatabaseSeries dbSeriesArmature = dbSeries as Datamodel.Priteza.Datamodel.Database.ArmatureDatabaseSeries;
            if (dbSeriesArmature != null)
            {
                sanitarySeries = dbSeriesArmature.Series;
            }

            Datamodel.Priteza.Datamodel.Database.AccessoryDatabaseSeries dbSeriesAccessory = dbSeries as Datamodel.Priteza.Datamodel.Database.AccessoryDatabaseSeries;
            if (dbSeriesAccessory != null)
            {
                sanitarySeries = dbSeriesAccessory.Series;
            }

            // Favorite brands
            Datamodel.Priteza.Datamodel.Database.IDatabaseBrand favoriteBrand = null;

            // A favourite brand is passed on as well. This is independent of the database resolved
            // above, so both may be set.
            Priteza.Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseBrand favoriteBrandSanitary = dbBrand as Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseBrand;
            if (favoriteBrandSanitary != null)
            {
                favoriteBrand = favoriteBrandSanitary;
            }

            // Favorite series
            Datamodel.Priteza.Datamodel.Database.IDatabaseSeries favoriteSeries = null;

            Priteza.Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseSeries favoriteSeriesSanitary = dbSeries as Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseSeries;
            if (favoriteSeriesSanitary != null)
            {
                favoriteSeries = favoriteSeriesSanitary;
            }

            // Make subcategories null if not filtered
            Datamodel.Architect.SanitaryObjects.SanitarySubCategory selSubCat = null;
            // A missing key and a stored null both mean no restriction for that level.
            if (this.m_selectedSubCategories.ContainsKey(this.m_databaseType))
            {
                // Set the selected subcategory
                selSubCat = this.m_selectedSubCategories[this.m_databaseType];
            }

            // Make brandtype null if not filtered
            Datamodel.Architect.SanitaryObjects.SanitaryObjectType selBrandType = null;
            if (this.m_selectedObjectTypes.ContainsKey(this.m_databaseType))
            {
                selBrandType = this.m_selectedObjectTypes[this.m_databaseType];
            }

            // Make category null if not filtered
            Datamodel.Architect.SanitaryObjects.SanitaryCategory selCategory = null;
            if (this.m_selectedCategory.ContainsKey(this.m_databaseType))
            {
                // Set the selected category
                selCategory = this.m_selectedCategory[this.m_databaseType];
            }

            // Create a new filter with the information
            Datamodel.Priteza.Datamodel.Database.SanitaryDatabaseFilters sanitaryFilters = new Datamodel.Priteza.Datamodel.Database.SanitaryDatabaseFilters()
            {
                Name = Framework.FrameworkStrings.CUSTOM_FILTERS,
                SubCategory = selSubCat,
                Category = selCategory,
                ObjectType = selBrandType,
                Database = sanitaryDatabase,
                Series = sanitarySeries,
                WidthRange = this.m_selectedWidth,
                HeightRange = this.m_selectedHeight,
                ThicknessRange = this.m_selectedThickness,
                FavoriteBrand = favoriteBrand,
                FavoriteSeries = favoriteSeries
            };

            // Set the database type
            sanitaryFilters.SetDBType(m_databaseType);

            // Return the filter to use
            return sanitaryFilters;
        }

        #endregion

        #region Filters

        /// <summary>
        /// Fills the filters with values
        /// </summary>
        /// <param name="objects">The filter collection to be filled</param>
        /// <param name="dbBrand">The database brand</param>
        /// <param name="dbSeries">The database series</param>
        /// <param name="filter">The current database filter</param>
        public override void FillFilters(
                List<Datamodel.Priteza.Datamodel.Database.IDatabaseObject> objects,
                Datamodel.Priteza.Datamodel.Database.IDatabaseBrand dbBrand,
                Datamodel.Priteza.Datamodel.Database.IDatabaseSeries dbSeries,
                Datamodel.Priteza.Datamodel.Database.IDatabaseFilters filter)
        {
            // Flags
            bool brandChanged = false;
            // Brands and series are compared by reference against the values saved at the end of
            // the previous call. On the first call for a type there is no saved value, so the flag
            // stays false, and the null caches force the build instead.
            if (this.m_databaseBrands.ContainsKey(this.m_databaseType) && this.m_databaseBrands[this.m_databaseType] != dbBrand)
                brandChanged = true;

            bool seriesChanged = false;
            if (this.m_databaseSeries.ContainsKey(this.m_databaseType) && this.m_databaseSeries[this.m_databaseType] != dbSeries)
                seriesChanged = true;

            // A type that was never recorded in m_dbType counts as changed, so the first call
            // always rebuilds the type and subcategory lists.
            bool dbTypeChanged = true;
            if (this.m_dbType.HasValue && this.m_dbType.Value == this.m_databaseType)
                dbTypeChanged = false;

            // This compares the subcategory selected now with the one saved after the last fill. A
            // new subcategory narrows the products, so the type list must be rebuilt from them.
            bool subCategoryChanged = true;
            Datamodel.Architect.SanitaryObjects.SanitarySubCategory oldSubCategory = this.m_subCategories.ContainsKey(this.m_databaseType) ? this.m_subCategories[this.m_databaseType] : null;
            Datamodel.Architect.SanitaryObjects.SanitarySubCategory currentSubCategory = this.m_selectedSubCategories.ContainsKey(this.m_databaseType) ? this.m_selectedSubCategories[this.m_databaseType] : null;
            if (oldSubCategory == currentSubCategory)
                subCategoryChanged = false;

            // A type change only affects the size ranges further down. The type and subcategory
            // lists depend on the products, not on the chosen type.
            bool objectTypeChanged = true;
            Datamodel.Architect.SanitaryObjects.SanitaryObjectType oldObjectType = this.m_objectTypes.ContainsKey(this.m_databaseType) ? this.m_objectTypes[this.m_databaseType] : null;
            Datamodel.Architect.SanitaryObjects.SanitaryObjectType currentObjectType = this.m_selectedObjectTypes.ContainsKey(this.m_databaseType) ? this.m_selectedObjectTypes[this.m_databaseType] : null;
            if (oldObjectType == currentObjectType)
                objectTypeChanged = false;

            // The object type list is empty or a flag is set
            if (this.m_cachedAvailableObjectTypes == null || brandChanged || seriesChanged || subCategoryChanged || dbTypeChanged)
            {
                // The available choices come only from the products passed in, which are the
                // currently listed ones. An empty list gives an empty cache, and the drop-down
                // then offers only the "all types" entry.
                this.m_cachedAvailableObjectTypes = this.m_GetObjectTypes(objects);
            }

            // Subcategories
            if (this.m_cachedAvailableSubCategories == null || brandChanged || seriesChanged || dbTypeChanged)
            {
                // A subcategory change does not rebuild this list. Otherwise selecting a
                // subcategory would shrink the subcategory choices to that single entry.
                this.m_cachedAvailableSubCategories = this.m_GetSubCategories(objects);
            }

            // If we have the additioinal combobox
            if (this.m_showAdditionalCombobox)
            {
                // Categories
                if (this.m_cachedAvailableCategories == null || brandChanged || seriesChanged)
                {
                    // The category list ignores the type and subcategory flags so that every
                    // category stays selectable after narrowing.
                    this.m_cachedAvailableCategories = this.m_GetCategories(objects);
                }

                // If we need to reset this middle options
                if (this.m_changedFilterOfCategory)
                {
                    // This flag is set by a category change and consumed here, but only while the
                    // additional boxes are shown. With them hidden it stays set until they are
                    // shown again.
                    this.m_changedFilterOfCategory = false;

                    // After a category change the listed products belong to the new category. Both
                    // middle lists are rebuilt even when no other flag fired.
                    this.m_cachedAvailableObjectTypes = this.m_GetObjectTypes(objects);
                    this.m_cachedAvailableSubCategories = this.m_GetSubCategories(objects);
                }

                // Heights
                if (this.m_cachedAvailableHeights == null || brandChanged || seriesChanged || subCategoryChanged || objectTypeChanged)
                {
                    // GetSizeRanges is given the sanitary objects found in the listed products.
                    // Products that are not sanitary objects do not contribute a size.
                    this.m_cachedAvailableHeights = Priteza.Framework.Sanitary.SanitarySizeHelper.Instance.GetSizeRanges(this.m_GetObjects(objects), Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitarySizeTypes.Height, null);

                    // Widths
                    this.m_cachedAvailableWidths = Priteza.Framework.Sanitary.SanitarySizeHelper.Instance.GetSizeRanges(this.m_GetObjects(objects), Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitarySizeTypes.Width, null);

                    // Thinkness
                    this.m_cachedAvailableThicknesses = Priteza.Framework.Sanitary.SanitarySizeHelper.Instance.GetSizeRanges(this.m_GetObjects(objects), Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitarySizeTypes.Thickness, null);
                }
            }
            #region Updated from old

            // Set the changed flags
            if (!this.m_databaseBrands.ContainsKey(m_databaseType))
                this.m_databaseBrands.Add(m_databaseType, dbBrand);

            // The values saved here are what the next call compares against. They must be stored
            // after the flags above have been worked out, or every change would go unnoticed.
            this.m_databaseBrands[this.m_databaseType] = dbBrand;

            // Remember the database type for the next comparison
            this.m_dbType = this.m_databaseType;

            if (!this.m_databaseSeries.ContainsKey(m_databaseType) && dbSeries != null)
                this.m_databaseSeries.Add(this.m_databaseType, dbSeries);

            // Assigning through the indexer creates the key when it is missing. So a null series
            // is stored too, and it is compared against on the next call.
            this.m_databaseSeries[m_databaseType] = dbSeries;

            if (this.m_selectedSubCategories.ContainsKey(m_databaseType))
            {
                if (!this.m_subCategories.ContainsKey(m_databaseType))
                    this.m_subCategories.Add(m_databaseType, null);

                // Nothing is saved while no subcategory key exists for this type. Each call then
                // finds null on both sides and treats the subcategory as unchanged.
                this.m_subCategories[this.m_databaseType] = this.m_selectedSubCategories[this.m_databaseType];
            }

            // Set the changed flags
            if (this.m_selectedObjectTypes.ContainsKey(m_databaseType))
            {
                if (!this.m_objectTypes.ContainsKey(m_databaseType))
                    this.m_objectTypes.Add(m_databaseType, null);

                this.m_objectTypes[this.m_databaseType] = this.m_selectedObjectTypes[this.m_databaseType];
            }

            #endregion
        }

        /// <summary>
        /// Gets the object types
        /// </summary>
        /// <param name="objects">The collection of database objects</param>
        /// <returns>List of object types</returns>
        private List<Datamodel.Architect.SanitaryObjects.SanitaryObjectType> m_GetObjectTypes(List<Datamodel.Priteza.Datamodel.Database.IDatabaseObject> objects)
        {
            // Duplicates are detected with Contains, that is through the type's equality, and the
            // order in which types are first seen is kept. The box sorts them for display.
            List<Datamodel.Architect.SanitaryObjects.SanitaryObjectType> objectTypes = new List<Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();

            // Run through all objects
            foreach (Datamodel.Priteza.Datamodel.Database.IDatabaseObject dbObject in objects)
            {
                // Get the object type
                Datamodel.Architect.SanitaryObjects.SanitaryObjectType curObjectType = this.m_GetObjectType(dbObject);

                // Only if there is no duplicat types
                if (curObjectType != null && !objectTypes.Contains(curObjectType))
                {
                    // Add the object type
                    objectTypes.Add(curObjectType);
                }
            }

            // Return the object types
            return objectTypes;
        }

        /// <summary>
        /// Gets the object type
        /// </summary>
        /// <param name="dbObject">The database object</param>
        /// <returns>The object type</returns>
        private Datamodel.Architect.SanitaryObjects.SanitaryObjectType m_GetObjectType(Datamodel.Priteza.Datamodel.Database.IDatabaseObject dbObject)
        {
            // Favorite database object
            Priteza.Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseObject sanitaryFavoriteDbObject = dbObject as Priteza.Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseObject;
            if (sanitaryFavoriteDbObject != null)
            {
                // A favourite stores only the ID of its object type. The type is looked up from
                // that ID instead of being read from a sanitary object.
                return Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance.GetObjectType(sanitaryFavoriteDbObject.FavoriteSanitary.ObjectTypeID);
            }

            // Sanitary database object
            Datamodel.Priteza.Datamodel.Database.ISanitaryDatabaseObject sanitaryDbObject = dbObject as Priteza.Datamodel.Priteza.Datamodel.Database.ISanitaryDatabaseObject;
            if (sanitaryDbObject == null || sanitaryDbObject.SanitaryObject == null)
            {
                // Objects that are neither favourites nor sanitary objects give no type, and
                // callers skip the null.
                return null;
            }

            // Return the object type
            return sanitaryDbObject.SanitaryObject.GetObjectType();
        }

        /// <summary>
        /// Gets the subcategories
        /// </summary>
        /// <param name="objects">The collection of objects</param>
        /// <returns>List of subcategories</returns>
        private List<Datamodel.Architect.SanitaryObjects.SanitarySubCategory> m_GetSubCategories(List<Datamodel.Priteza.Datamodel.Database.IDatabaseObject> objects)
        {
            // Subcategories are collected the same way as types: nulls are skipped and the
            // first-seen order is kept.
            List<Datamodel.Architect.SanitaryObjects.SanitarySubCategory> subCategories = new List<Datamodel.Architect.SanitaryObjects.SanitarySubCategory>();

            // Run through all objects
            foreach (Datamodel.Priteza.Datamodel.Database.IDatabaseObject dbObject in objects)
            {
                // The subcategory
                Datamodel.Architect.SanitaryObjects.SanitarySubCategory subCategory = this.m_GetObjectTypeSubCategory(dbObject);
                if (subCategory != null && !subCategories.Contains(subCategory))
                {
                    subCategories.Add(subCategory);
                }
            }

            // Return the subategories
            return subCategories;
        }

        /// <summary>
        /// Gets the object type subcategory
        /// </summary>
        /// <param name="dbObject">The database object</param>
        /// <returns>The subcategory</returns>
        private Datamodel.Architect.SanitaryObjects.SanitarySubCategory m_GetObjectTypeSubCategory(Datamodel.Priteza.Datamodel.Database.IDatabaseObject dbObject)
        {
            Priteza.Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseObject sanitaryFavoriteDbObject = dbObject as Priteza.Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseObject;
            if (sanitaryFavoriteDbObject != null)
            {
                // For favourites the subcategory is read from the looked-up type without a null
                // check. The lookup has to find a type for every favourite ID.
                return Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance.GetObjectType(sanitaryFavoriteDbObject.FavoriteSanitary.ObjectTypeID).SubCategory;
            }

            // Normal database object
            Datamodel.Priteza.Datamodel.Database.ISanitaryDatabaseObject sanitaryDbObject = dbObject as Priteza.Datamodel.Priteza.Datamodel.Database.ISanitaryDatabaseObject;
            if (sanitaryDbObject == null || sanitaryDbObject.SanitaryObject == null)
            {
                return null;
            }

            // Return the subcategory
            return sanitaryDbObject.SanitaryObject.GetObjectType().SubCategory;
        }

        /// <summary>
        /// Gets the categories avaiable
        /// </summary>
        /// <param name="objects">The collection of objects</param>
        /// <returns>List of categories</returns>
        private List<Datamodel.Architect.SanitaryObjects.SanitaryCategory> m_GetCategories(List<Datamodel.Priteza.Datamodel.Database.IDatabaseObject> objects)
        {
            List<Datamodel.Architect.SanitaryObjects.SanitaryCategory> categories = new List<Datamodel.Architect.SanitaryObjects.SanitaryCategory>();

            // Run through all objects
            foreach (Datamodel.Priteza.Datamodel.Database.IDatabaseObject dbObject in objects)
            {
                // For the favorites
                Priteza.Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseObject favoriteSanitaryObject = dbObject as Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseObject;
                if (favoriteSanitaryObject != null)
                {
                    // Categories are reached through the object type's subcategory, so each
                    // product contributes the category of its own subcategory.
                    Datamodel.Architect.SanitaryObjects.SanitaryObjectType objectType = Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance.GetObjectType(favoriteSanitaryObject.FavoriteSanitary.ObjectTypeID);
                    if (!categories.Contains(objectType.SubCategory.Category))
                    {
                        categories.Add(objectType.SubCategory.Category);
                    }
                }
                else
                {
                    // For normal database objects
                    Datamodel.Priteza.Datamodel.Database.ISanitaryDatabaseObject sanitaryDbObject = dbObject as Priteza.Datamodel.Priteza.Datamodel.Database.ISanitaryDatabaseObject;
                    if (sanitaryDbObject != null && sanitaryDbObject.SanitaryObject != null)
                    {
                        if (!categories.Contains(sanitaryDbObject.SanitaryObject.GetObjectType().SubCategory.Category))
                        {
                            categories.Add(sanitaryDbObject.SanitaryObject.GetObjectType().SubCategory.Category);
                        }
                    }
                }
            }

            // Return the categories
            return categories;
        }

        /// <summary>
        /// Gets the objects
        /// </summary>
        /// <param name="objects">Collection of database objects</param>
        /// <returns>A collection of sanitaries</returns>
        private List<Datamodel.Architect.SanitaryObjects.ISanitary> m_GetObjects(List<Datamodel.Priteza.Datamodel.Database.IDatabaseObject> objects)
        {
            // This gives GetSizeRanges the sanitary objects it works on, taking favourites and
            // plain database objects alike.
            List<Datamodel.Architect.SanitaryObjects.ISanitary> sanitaries = new List<Datamodel.Architect.SanitaryObjects.ISanitary>();

            // Run through all objects
            foreach (Datamodel.Priteza.Datamodel.Database.IDatabaseObject dbObject in objects)
            {
                // Cast as a favorite object
                Priteza.Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseObject favObject = dbObject as Priteza.Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseObject;
                if (favObject != null)
                {
                    // Add the sanitary
                    sanitaries.Add(favObject.SanitaryObject);
                }
                else
                {
                    // Cast as a sanitary database object
                    Datamodel.Priteza.Datamodel.Database.ISanitaryDatabaseObject sanObject = dbObject as Priteza.Datamodel.Priteza.Datamodel.Database.ISanitaryDatabaseObject;
                    if (sanObject != null && sanObject.SanitaryObject != null)
                    {
                        // Add the sanitary
                        sanitaries.Add(sanObject.SanitaryObject);
                    }
                }
            }

            return sanitaries;
        }

        /// <summary>
        /// Stops the fill filters loading thread
        /// </summary>
        public override void StopFiltersLoadingThread()
        {
        }

        #endregion

        #region ComboBox events

        /// <summary>
        /// The comboBoxSubCategory drop down event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="dda">Drop down event arg</param>
        private void m_comboBoxSubCategory_BeforDropDown(object sender, System.ComponentModel.HandledEventArgs dda)
        {
            // First check if we have any list
            if (this.m_cachedAvailableSubCategories == null)
            {
                // Before the first FillFilters there is no list, and the box opens with whatever
                // items it already holds.
                return;
            }

            // Create the collection
            List<object> objects = new List<object>(this.m_cachedAvailableSubCategories.Cast<object>());

            // Insert the information that all types is allowed
            objects.Add(ControlsStrings.ALL_TYPES);

            // Fill comboBox
            if (m_FillComboBox(this.m_comboBoxSubCategory, objects))
            {
                // Handled is set only when the items were replaced. The box is then opened here,
                // so it shows the new items.
                dda.Handled = true;
                this.m_comboBoxSubCategory.DropDownCombobox();
            }
        }

        /// <summary>
        /// The comboBoxCategory event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="dda">Drop down event arg</param>
        private void m_comboBoxCategory_BeforDropDown(object sender, System.ComponentModel.HandledEventArgs dda)
        {
            // First check if we have any list
            if (this.m_cachedAvailableCategories == null)
            {
                return;
            }

            // The list with addition of [ALL TYPES]
            List<object> objects = new List<object>(this.m_cachedAvailableCategories.Cast<object>());

            // Inser the information that all types is allowed
            objects.Add(ControlsStrings.ALL_TYPES);

            // Fill combobox
            if (m_FillComboBox(this.m_comboBoxCategory, objects))
            {
                dda.Handled = true;
                this.m_comboBoxCategory.DropDownCombobox();
            }
        }

        /// <summary>
        /// The comboBoxObjectType drop down event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="dda">Drop down event arg</param>
        private void m_comboBoxObjectType_BeforDropDown(object sender, System.ComponentModel.HandledEventArgs dda)
        {
            // First check if we have any list
            if (this.m_cachedAvailableObjectTypes == null)
            {
                return;
            }

            // The list with addition of [ALL TYPES]
            List<object> objects = new List<object>(this.m_cachedAvailableObjectTypes.Cast<object>());

            // Inser the information that all types is allowed
            objects.Add(ControlsStrings.ALL_TYPES);

            // Fill combobox
            if (m_FillComboBox(this.m_comboBoxType, objects))
            {
                dda.Handled = true;
                this.m_comboBoxType.DropDownCombobox();
            }
        }

        /// <summary>
        /// The comboBoxHeight drop down event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="dda">Drop down event arg</param>
        private void m_comboBoxHeight_BeforDropDown(object sender, System.ComponentModel.HandledEventArgs dda)
        {
            // First check if we have any list
            if (this.m_cachedAvailableHeights == null)
            {
                return;
            }

            // Fill combobox
            if (m_FillComboBox(this.m_comboBoxHeight, this.m_cachedAvailableHeights.Cast<object>().ToList<object>()))
            {
                dda.Handled = true;
                this.m_comboBoxHeight.DropDownCombobox();
            }
        }

        /// <summary>
        /// The comboBoxThickness drop down event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="dda">Drop down event arg</param>
        private void m_comboBoxThickness_BeforDropDown(object sender, System.ComponentModel.HandledEventArgs dda)
        {
            // First check if we have any list
            if (this.m_cachedAvailableThicknesses == null)
            {
                return;
            }

            // Fill combobox
            if (m_FillComboBox(this.m_comboBoxThickness, this.m_cachedAvailableThicknesses.Cast<object>().ToList<object>()))
            {
                dda.Handled = true;
                this.m_comboBoxThickness.DropDownCombobox();
            }
        }

        /// <summary>
        /// The comboBoxWidth drop down event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="dda">Drop down event arg</param>
        private void m_comboBoxWidth_BeforDropDown(object sender, System.ComponentModel.HandledEventArgs dda)
        {
            // First check if we have any list
            if (this.m_cachedAvailableWidths == null)
            {
                return;
            }

            // Fill combobox
            if (m_FillComboBox(this.m_comboBoxWidth, this.m_cachedAvailableWidths.Cast<object>().ToList<object>()))
            {
                dda.Handled = true;
                this.m_comboBoxWidth.DropDownCombobox();
            }
        }

        /// <summary>
        /// On the width selected changed event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event arg</param>
        private void m_comboBoxWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If we handle the event
            if (this.DontHandleEvent)
            {
                // This skips the event raised by setting Text from UpdateComboxBoxesFromFilters
                // and re-arms handling for the next user choice.
                this.DontHandleEvent = false;
                return;
            }

            // Selected width
            this.m_selectedWidth = this.m_comboBoxWidth.SelectedItem as Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectSizeRange;

            // The loading thread is stopped before filtering so that a running fill does not
            // overwrite the cache for the new selection. This panel's override does nothing.
            this.StopFiltersLoadingThread();

            // Execute the current filter
            this.FirePropertyChanged();
        }

        /// <summary>
        /// combobox height selected item changed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event arg</param>
        private void m_comboBoxHeight_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If we handle the event
            if (this.DontHandleEvent)
            {
                this.DontHandleEvent = false;
                return;
            }

            // Selected height
            this.m_selectedHeight = this.m_comboBoxHeight.SelectedItem as Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectSizeRange;

            this.StopFiltersLoadingThread();

            // Execute the current filter
            this.FirePropertyChanged();
        }

        /// <summary>
        /// combobox thickness selected item change
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event arg</param>
        private void m_comboBoxThickness_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If we handle the event
            if (this.DontHandleEvent)
            {
                this.DontHandleEvent = false;
                return;
            }

            // Selected thickness
            this.m_selectedThickness = this.m_comboBoxThickness.SelectedItem as Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectSizeRange;

            this.StopFiltersLoadingThread();

            // Execute the current filter
            this.FirePropertyChanged();
        }

        /// <summary>
        /// Fills combobox with objects if changed
        /// </summary>
        /// <param name="currentComboBox">The combobox that should be filled</param>
        /// <param name="objects">The objects to fill with</param>
        /// <returns>If any change was made</returns>
        private bool m_FillComboBox(Framework.Skin.Controls.ComboBoxEx currentComboBox, List<object> objects)
        {
            // Only if we have a handle
            if (!this.IsHandleCreated)
            {
                // Before the handle exists the items are left alone and false is returned. The
                // drop-down then opens with its previous items.
                return false;
            }

            // Only if we have a combobox and it is visible
            if (currentComboBox == null || !currentComboBox.Visible)
            {
                // Hidden boxes are not filled. Their caches are only used once they are shown.
                return false;
            }
            #region Validate if there is a change

            // Var that seys something has happend
            bool somethingHasChanged = true;

            // Run and tjeck if everything items is the same
            if (currentComboBox.Items.Count == objects.Count)
            {
                // Two lists count as equal when they have the same count and every new item is
                // already present, in any order. Reordering alone never triggers a refill.
                somethingHasChanged = false;

                // Check each item
                for (int i = 0; i < currentComboBox.Items.Count; i++)
                {
                    // Validate
                    if (!currentComboBox.Items.Contains(objects[i]))
                    {
                        somethingHasChanged = true;
                        break;
                    }
                }
            }

            // If nothing has changed
            if (!somethingHasChanged)
            {
                // With unchanged items the box is not cleared, so the current selection and scroll
                // position survive the drop-down.
                return false;
            }

            #endregion

            // Do this on one update
            currentComboBox.BeginUpdate();

            // Remove the current items
            currentComboBox.Items.Clear();

            // Add the items from the custom list
            currentComboBox.Items.AddRange(objects.ToArray());

            // Enable the combobox
            currentComboBox.Enabled = true;

            // Let todo the update
            currentComboBox.EndUpdate();

            // Something has changed
            return true;
        }

        #endregion

        #region Changed selected index

        /// <summary>
        /// The subcategory comboBox changed event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event arg</param>
        private void m_comboBoxSubCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If we handle the event
            if (this.DontHandleEvent)
            {
                this.DontHandleEvent = false;
                return;
            }

            // Selected object type
            if (this.m_selectedObjectTypes.ContainsKey(this.m_databaseType))
            {
                // A new subcategory may not contain the selected type, so the type is cleared
                // along with the sizes. The category is kept.
                this.m_selectedObjectTypes[this.m_databaseType] = null;
            }

            this.m_selectedWidth = null;
            this.m_selectedHeight = null;
            this.m_selectedThickness = null;

            // Selected subcategory
            if (!this.m_selectedSubCategories.ContainsKey(this.m_databaseType))
                this.m_selectedSubCategories.Add(this.m_databaseType, null);

            // The "all types" string or typed text casts to null, which removes the subcategory
            // restriction.
            this.m_selectedSubCategories[this.m_databaseType] = this.m_comboBoxSubCategory.SelectedItem as Datamodel.Architect.SanitaryObjects.SanitarySubCategory;

            // This runs after the selections are cleared, so the type and size boxes show empty
            // text. The DontHandleEvent flag stops their change events from undoing that.
            this.UpdateComboxBoxesFromFilters();

            this.StopFiltersLoadingThread();

            // Execute the current filter
            this.FirePropertyChanged();
        }

        /// <summary>
        /// Selects the category of the given category type
        /// </summary>
        /// <param name="categoryType">The category type</param>
        internal void SelectCategory(Datamodel.Architect.SanitaryObjects.SanitaryCategoryTypes categoryType)
        {
            // This takes the same path as a user choice, so it also clears type, subcategory and
            // sizes. While DontHandleEvent is set, this call is consumed like a suppressed event
            // and has no effect.
            this.m_comboBoxCategory_SelectedIndexChangedAsync(Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance.GetCategory(categoryType));
        }

        /// <summary>
        /// On changed on combobox category
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event arg</param>
        private void m_comboBoxCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The name says "Async", but the work runs synchronously in this handler.
            this.m_comboBoxCategory_SelectedIndexChangedAsync(this.m_comboBoxCategory.SelectedItem as
                Datamodel.Architect.SanitaryObjects.SanitaryCategory);
        }

        /// <summary>
        /// On changed on combobox category async
        /// </summary>
        /// <param name="category">The category</param>
        private void m_comboBoxCategory_SelectedIndexChangedAsync(Datamodel.Architect.SanitaryObjects.SanitaryCategory category)
        {
            // If we handle the event
            if (this.DontHandleEvent)
            {
                this.DontHandleEvent = false;
                return;
            }

            // Selected object type
            if (this.m_selectedObjectTypes.ContainsKey(this.m_databaseType))
            {
                this.m_selectedObjectTypes[this.m_databaseType] = null;
            }

            // A category change clears every narrower level, because the old subcategory and type
            // may not belong to the new category.
            if (this.m_selectedSubCategories.ContainsKey(this.m_databaseType))
            {
                this.m_selectedSubCategories[this.m_databaseType] = null;
            }

            this.m_selectedWidth = null;
            this.m_selectedHeight = null;
            this.m_selectedThickness = null;

            // Selected category
            if (!this.m_selectedCategory.ContainsKey(this.m_databaseType))
                this.m_selectedCategory.Add(this.m_databaseType, null);

            this.m_selectedCategory[this.m_databaseType] = category;

            this.UpdateComboxBoxesFromFilters();

            this.StopFiltersLoadingThread();

            // The flag is set before the filter runs, so the following FillFilters rebuilds the
            // type and subcategory lists from the newly listed products.
            this.m_changedFilterOfCategory = true;

            // Execute the current filter
            this.FirePropertyChanged();
        }

        /// <summary>
        /// The objecttype comboBox changed event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event arg</param>
        private void m_comboBoxObjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If we handle the event
            if (this.DontHandleEvent)
            {
                this.DontHandleEvent = false;
                return;
            }

            // Selected object type
            if (!this.m_selectedObjectTypes.ContainsKey(this.m_databaseType))
                this.m_selectedObjectTypes.Add(this.m_databaseType, null);

            // The type selection keeps category and subcategory but clears the sizes, which
            // FillFilters recomputes because the type has changed.
            this.m_selectedObjectTypes[this.m_databaseType] = this.m_comboBoxType.SelectedItem as Datamodel.Architect.SanitaryObjects.SanitaryObjectType;

            this.m_selectedWidth = null;
            this.m_selectedHeight = null;
            this.m_selectedThickness = null;

            this.UpdateComboxBoxesFromFilters();

            this.StopFiltersLoadingThread();

            // Execute the current filter
            this.FirePropertyChanged();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases all used resources
        /// </summary>
        /// <param name="disposing">A value indicating whether to perform component disposal</param>
        protected override void Dispose(bool disposing)
        {
            // The control disposes the designer container and lets the base class release the
            // child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Auto generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// ComboBox sanitary object subcategory
        /// </summary>
        internal Framework.Skin.Controls.ComboBoxEx m_comboBoxSubCategory;

        /// <summary>
        /// ComboBox sanitary object type
        /// </summary>
        private Framework.Skin.Controls.ComboBoxEx m_comboBoxType;

        /// <summary>
        /// ComboBox category
        /// </summary>
        private Framework.Skin.Controls.ComboBoxEx m_comboBoxCategory;

        /// <summary>
        /// The layout panel
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel m_layoutPanel;

        #region Width

        /// <summary>
        /// Combobox for selecting width
        /// </summary>
        internal Framework.Skin.Controls.ComboBoxEx m_comboBoxWidth;

        /// <summary>
        /// Combobox for selecting height
        /// </summary>
        internal Framework.Skin.Controls.ComboBoxEx m_comboBoxHeight;

        /// <summary>
        /// Combobox for selecting thickness
        /// </summary>
        internal Framework.Skin.Controls.ComboBoxEx m_comboBoxThickness;

        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_comboBoxHeight = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxThickness = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxWidth = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxType = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxCategory = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxSubCategory = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_layoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.m_layoutPanel.SuspendLayout();
            this.SuspendLayout();

            // 
            // m_comboBoxHeight
            // 
            this.m_comboBoxHeight.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxHeight.Caption = "Height";
            this.m_comboBoxHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxHeight.ItemHeight = 13;
            this.m_comboBoxHeight.Location = new System.Drawing.Point(805, 0);
            this.m_comboBoxHeight.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxHeight.MarginsSize = 4;
            this.m_comboBoxHeight.MaxDropDownItems = 8;
            this.m_comboBoxHeight.Name = "m_comboBoxHeight";
            this.m_comboBoxHeight.SelectedIndex = -1;
            this.m_comboBoxHeight.SelectedItem = null;
            this.m_comboBoxHeight.SelectedText = "";
            this.m_comboBoxHeight.Size = new System.Drawing.Size(140, 48);
            this.m_comboBoxHeight.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxHeight.Sorted = false;
            this.m_comboBoxHeight.TabIndex = 2;
            this.m_comboBoxHeight.VisibleButtons = true;
            this.m_comboBoxHeight.Visible = false;
            this.m_comboBoxHeight.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.m_comboBoxHeight_BeforDropDown);
            this.m_comboBoxHeight.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxHeight_SelectedIndexChanged);

            // 
            // m_comboBoxThickness
            // 
            this.m_comboBoxThickness.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxThickness.Caption = "Thickness";
            this.m_comboBoxThickness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxThickness.ItemHeight = 13;
            this.m_comboBoxThickness.Location = new System.Drawing.Point(665, 0);
            this.m_comboBoxThickness.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxThickness.MarginsSize = 4;
            this.m_comboBoxThickness.MaxDropDownItems = 8;
            this.m_comboBoxThickness.Name = "m_comboBoxThickness";
            this.m_comboBoxThickness.SelectedIndex = -1;
            this.m_comboBoxThickness.SelectedItem = null;
            this.m_comboBoxThickness.SelectedText = "";
            this.m_comboBoxThickness.Size = new System.Drawing.Size(140, 48);
            this.m_comboBoxThickness.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxThickness.Sorted = false;
            this.m_comboBoxThickness.TabIndex = 2;
            this.m_comboBoxThickness.VisibleButtons = true;
            this.m_comboBoxThickness.Visible = false;
            this.m_comboBoxThickness.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.m_comboBoxThickness_BeforDropDown);
            this.m_comboBoxThickness.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxThickness_SelectedIndexChanged);

            // 
            // m_comboBoxWidth
            // 
            this.m_comboBoxWidth.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxWidth.Caption = "Width";
            this.m_comboBoxWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxWidth.ItemHeight = 13;
            this.m_comboBoxWidth.Location = new System.Drawing.Point(525, 0);
            this.m_comboBoxWidth.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxWidth.MarginsSize = 4;
            this.m_comboBoxWidth.MaxDropDownItems = 8;
            this.m_comboBoxWidth.Name = "m_comboBoxWidth";
            this.m_comboBoxWidth.SelectedIndex = -1;
            this.m_comboBoxWidth.SelectedItem = null;
            this.m_comboBoxWidth.SelectedText = "";
            this.m_comboBoxWidth.Size = new System.Drawing.Size(140, 48);
            this.m_comboBoxWidth.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxWidth.Sorted = false;
            this.m_comboBoxWidth.TabIndex = 2;
            this.m_comboBoxWidth.VisibleButtons = true;
            this.m_comboBoxWidth.Visible = false;
            this.m_comboBoxWidth.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.m_comboBoxWidth_BeforDropDown);
            this.m_comboBoxWidth.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxWidth_SelectedIndexChanged);

            // 
            // m_comboBoxType
            // 
            this.m_comboBoxType.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxType.Caption = "Type";
            this.m_comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxType.ItemHeight = 13;
            this.m_comboBoxType.Location = new System.Drawing.Point(350, 0);
            this.m_comboBoxType.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxType.MarginsSize = 4;
            this.m_comboBoxType.MaxDropDownItems = 8;
            this.m_comboBoxType.Name = "m_comboBoxType";
            this.m_comboBoxType.SelectedIndex = -1;
            this.m_comboBoxType.SelectedItem = null;
            this.m_comboBoxType.SelectedText = "";
            this.m_comboBoxType.Size = new System.Drawing.Size(175, 48);
            this.m_comboBoxType.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxType.Sorted = true;
            this.m_comboBoxType.TabIndex = 2;
            this.m_comboBoxType.VisibleButtons = true;
            this.m_comboBoxType.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.m_comboBoxObjectType_BeforDropDown);
            this.m_comboBoxType.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxObjectType_SelectedIndexChanged);

            // 
            // m_comboBoxCategory
            // 
            this.m_comboBoxCategory.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxCategory.Caption = "Category";
            this.m_comboBoxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxCategory.ItemHeight = 13;
            this.m_comboBoxCategory.Location = new System.Drawing.Point(0, 0);
            this.m_comboBoxCategory.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxCategory.MarginsSize = 4;
            this.m_comboBoxCategory.MaxDropDownItems = 8;
            this.m_comboBoxCategory.Name = "m_comboBoxCategory";
            this.m_comboBoxCategory.SelectedIndex = -1;
            this.m_comboBoxCategory.SelectedItem = null;
            this.m_comboBoxCategory.SelectedText = "";
            this.m_comboBoxCategory.Size = new System.Drawing.Size(175, 48);
            this.m_comboBoxCategory.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxCategory.Sorted = true;
            this.m_comboBoxCategory.TabIndex = 2;
            this.m_comboBoxCategory.VisibleButtons = true;
            this.m_comboBoxCategory.Visible = false;
            this.m_comboBoxCategory.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.m_comboBoxCategory_BeforDropDown);
            this.m_comboBoxCategory.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxCategory_SelectedIndexChanged);

            // 
            // m_comboBoxSubCategory
            // 
            this.m_comboBoxSubCategory.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxSubCategory.Caption = "Subcategory";
            this.m_comboBoxSubCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxSubCategory.ItemHeight = 13;
            this.m_comboBoxSubCategory.Location = new System.Drawing.Point(175, 0);
            this.m_comboBoxSubCategory.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxSubCategory.MarginsSize = 4;
            this.m_comboBoxSubCategory.MaxDropDownItems = 20;
            this.m_comboBoxSubCategory.Name = "m_comboBoxSubCategory";
            this.m_comboBoxSubCategory.SelectedIndex = -1;
            this.m_comboBoxSubCategory.SelectedItem = null;
            this.m_comboBoxSubCategory.SelectedText = "";
            this.m_comboBoxSubCategory.Size = new System.Drawing.Size(175, 48);
            this.m_comboBoxSubCategory.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxSubCategory.Sorted = true;
            this.m_comboBoxSubCategory.TabIndex = 0;
            this.m_comboBoxSubCategory.VisibleButtons = true;
            this.m_comboBoxSubCategory.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.m_comboBoxSubCategory_BeforDropDown);
            this.m_comboBoxSubCategory.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxSubCategory_SelectedIndexChanged);

            // 
            // m_layoutPanel
            // 
            this.m_layoutPanel.Controls.Add(this.m_comboBoxCategory);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxSubCategory);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxType);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxWidth);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxThickness);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxHeight);
            this.m_layoutPanel.AutoSize = true;
            this.m_layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_layoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_layoutPanel.Name = "m_layoutPanel";
            this.m_layoutPanel.Size = new System.Drawing.Size(1260, 58);
            this.m_layoutPanel.TabIndex = 13;

            // 
            // SaniFiltersPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.m_layoutPanel);
            this.MinimumSize = new System.Drawing.Size(140, 0);
            this.Name = "SaniFiltersPanel";
            this.Size = new System.Drawing.Size(1260, 58);
            this.m_layoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
