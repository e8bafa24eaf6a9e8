/*
 * Drives the sanitary browser's filter bar: a subcategory box (objectTypeComboBox), an object type
 * box (objectTypeCombo), three size-range boxes and an option box (filterComboBox), which together
 * narrow which items from SanitaryObjects reach the list view. Loading a subcategory or object
 * type rebuilds SanitaryObjectsToShow from the full SanitaryObjects set and, depending on its
 * flag, recomputes the size ranges and calls FillListView. Size filters narrow either the current
 * view or baseSanitaryObjects, and after most passes FilteredSanitaryObjects receives its own copy
 * of the result. Combo items are filled lazily: the loaders store candidate lists in fields
 * (subCategories, objectTypes, firstSizeRanges, filteredSizeRanges), and the drop-down handlers
 * push those lists into the boxes through RefillComboBox. Bulk changes lower the showPrices,
 * isInitialized or allowFiltering flags and restore them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM.Variation;
using static Priteza.Framework.Get;
using Priteza.Framework.DB.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Additional.SaniBrowser;

namespace SanitaryBrowser
{
    /// <summary>
    /// Sanitary tab root dialog
    /// </summary>
    public partial class SanitaryBrowserControl : UserControl
    {
        /// <summary>
        /// Clears every tab page while showPrices is false. The finally block sets showPrices back
        /// to true even if Clear throws, so the flag always ends up true, whatever value it had
        /// before the call.
        /// </summary>
        public void ClearTabPages()
        {
            try
            {
                showPrices = false;
                mainTabs.TabPages.Clear();
            }
            finally
            {
                showPrices = true;
            }
        }

        /// <summary>
        /// Select user setting sizes
        /// </summary>
        private void SelectCurrentItems()
        {
            // Reapplies the stored subcategory first, with size refresh, and then shows it in the
            // box. The box's items are filled only on drop-down, so when the subcategory is not
            // among them yet, only Text is set, which keeps the display right without a matching
            // item.
            if (selectedSubCategory != null)
            {
                LoadSubCategory(selectedSubCategory, true);

                if (!objectTypeComboBox.Items.Contains(selectedSubCategory))
                {
                    objectTypeComboBox.Text = selectedSubCategory.ToString();
                }
                else
                {
                    objectTypeComboBox.SelectedItem = selectedSubCategory;
                }
            }
            // Rebuilds the view for the stored object type. LoadObjectType rebuilds
            // SanitaryObjectsToShow from all objects, so this replaces the subcategory view loaded
            // above. selectedSubCategory may be null here.
            if (selectedObjectType != null)
            {
                LoadObjectType(selectedSubCategory, selectedObjectType, true);

                if (!objectTypeCombo.Items.Contains(selectedObjectType))
                {
                    objectTypeCombo.Text = selectedObjectType.ToString();
                }
                else
                {
                    objectTypeCombo.SelectedItem = selectedObjectType;
                }
            }
        }

        /// <summary>
        /// Sets the height, width, depth and catalogue option selections in one pass.
        /// isInitialized stays false throughout so the selection-change handlers do not refilter
        /// once per combo box.
        /// </summary>
        private void SetSizeFilterSelections(SanitaryObjectSizeRange heightRange, SanitaryObjectSizeRange widthRange, SanitaryObjectSizeRange depthRange, FilterItem option)
        {
            try
            {
                // Set before any SelectedItem assignment so none of the four changes below runs
                // with the control marked initialized. The finally block restores true even if one
                // of the assignments throws.
                isInitialized = false;

                // A range that is missing is added first so that SelectedItem has an entry to
                // point at. A null range skips the add and is assigned as it is.
                if (heightRange != null && !firstSizeComboBox.Items.Contains(heightRange))
                {
                    firstSizeComboBox.Items.Add(heightRange);
                }

                firstSizeComboBox.SelectedItem = heightRange;

                if (widthRange != null && !filteredRangeComboBox.Items.Contains(widthRange))
                {
                    filteredRangeComboBox.Items.Add(widthRange);
                }

                filteredRangeComboBox.SelectedItem = widthRange;

                // The depth range goes into heightRangeComboBox, and LoadFirstSizeRanges and
                // LoadSecondSizeRanges likewise read that box's selection as the depth filter.
                if (depthRange != null && !heightRangeComboBox.Items.Contains(depthRange))
                {
                    heightRangeComboBox.Items.Add(depthRange);
                }

                heightRangeComboBox.SelectedItem = depthRange;

                if (option != null && !filterComboBox.Items.Contains(option))
                {
                    filterComboBox.Items.Add(option);
                }

                filterComboBox.SelectedItem = option;
            }
            finally
            {
                isInitialized = true;
            }
        }

        public void SetFilterPanelCollapsed(bool collapsed)
        {
            // The two buttons are updated on every call, before the early return, so their
            // visibility follows the argument even when the collapsed state does not change.
            collectionsButton.Visible = !collapsed;
            backButton.Visible = !collapsed;

            if (collapsed == collapsedState)
            {
                return;
            }
            try
            {
                // The sort combo is rebuilt only on a real state change, and filtering stays off
                // while it is refilled. Collapsed uses the kitchen sort choices, expanded uses the
                // normal ones.
                allowFiltering = false;
                collapsedState = collapsed;

                if (collapsed)
                {
                    InitKitchenSortComboBox();
                }
                else
                {
                    InitSortComboBox();
                }
            }
            finally
            {
                allowFiltering = true;
            }
        }

        /// <summary>
        /// Narrows the current view rather than the full set: it starts from SanitaryObjectsToShow,
        /// so a second call filters what the first left. Each non-null filter takes the previous
        /// step's result, in the order height, width, depth, option. For example, 10 shown items, a
        /// height range keeping 6 and a width range keeping 4 of those leave 4 shown.
        /// </summary>
        private void FilterSanitaryObjects(SanitaryObjectSizeRange heightRange, SanitaryObjectSizeRange widthRange, SanitaryObjectSizeRange depthRange, FilterItem option)
        {
            // The copy is taken before Clear, so clearing the view does not empty the list being
            // filtered.
            var objects = new List<ISanitary>(SanitaryObjectsToShow);
            SanitaryObjectsToShow.Clear();
            if (heightRange != null)
            {
                objects = SanitaryObjectSizeRange.FilterBySize(objects, heightRange, SanitarySizeTypes.Heights);
            }

            if (widthRange != null)
            {
                objects = SanitaryObjectSizeRange.FilterBySize(objects, widthRange, SanitarySizeTypes.Widths);
            }

            if (depthRange != null)
            {
                objects = SanitaryObjectSizeRange.FilterBySize(objects, depthRange, SanitarySizeTypes.Depths);
            }

            if (option != null)
            {
                objects = FilterByIdmOption(objects, option);
            }

            SanitaryObjectsToShow.AddRange(objects);
            // A separate copy, so later in-place changes to SanitaryObjectsToShow do not reach
            // this snapshot.
            FilteredSanitaryObjects = new List<ISanitary>(SanitaryObjectsToShow);
        }

        internal void UpdateDeveloperColumn()
        {
            // Read at call time; the column changes only when this is called again after the
            // setting changes.
            developerColumn.Visible = PritezaSettings.CurrentUserSettings.DevelopersMode;
        }

        internal void SetActionButtonEnabled(bool enabled)
        {
            actionButton.Enabled = enabled;
        }

        private void SortObjectsForMode()
        {
            // With an IDM database, sorting follows KitchenSortedMode, and only the two price
            // modes below reorder anything. Without one, SanitarySortedMode is handed to
            // SanitaryUtil.
            if (IsIdmDatabaseActive())
            {
                //IDM sorting types 
                if (PritezaSettings.KitchenSortedMode == SortedModes.IDMPrice)
                {
                    // cabinets
                    if (CurrentSeries is IDMSanitaryTypeKeySeries series)
                    {
                        // Cabinet sorting needs a type-key series; for any other series type the
                        // view keeps its order.
                        var group = (IDMTypeKeys)series.TypeKey;
                        // Left null when no IDM object filter is active, and SortAllCabinets
                        // receives it that way.
                        IDMFilterTypes? filter = null;

                        if (CurrentIDMObjectFilter != null)
                        {
                            filter = CurrentIDMObjectFilter.IDMFilterType;
                        }

                        var sorting = new IDMObjectsSorting();
                        SanitaryObjectsToShow = sorting.SortAllCabinets(SanitaryObjectsToShow, group, filter);
                    }
                }
                else if (PritezaSettings.KitchenSortedMode == SortedModes.IDMVariationPrice)
                {
                    // reimports
                    IDMVariationProperties properties = null;
                    // Variation properties come from the option picked in filterComboBox. An item
                    // whose FilterObject is not an IDMOption leaves properties null and falls
                    // through to the default layer below.
                    var selectedreimportedOption = filterComboBox.SelectedItem as FilterItem;
                    if (selectedreimportedOption != null)
                    {
                        var option = selectedreimportedOption?.FilterObject as IDMOption;
                        if (option != null)
                        {
                            // One-entry map from the option's FeatureID to its OptionKey, so
                            // prices are compared for that single chosen variation.
                            properties = new IDMVariationProperties(new Dictionary<string, string> { { option.FeatureID, option.OptionKey } }
                            );
                        }
                    }

                    // Falls back to the database of the current type-key series when
                    // CurrentDatabase is not an IDM database.
                    var database = CurrentDatabase as IDMSanitaryDatabase;

                    if (database == null)
                    {
                        if (CurrentSeries is IDMSanitaryTypeKeySeries typeKeySeries)
                        {
                            database = typeKeySeries.Database as IDMSanitaryDatabase;
                        }
                    }

                    // The default kitchen variation layer is used only when no option was picked
                    // and a database was found.
                    if (properties == null && database != null)
                    {
                        properties = IDMVariationManager.GetDefaultVariationPropertiesLayer(database, IDMTypeKeys.Kitchen)
                                ?.Variations;
                    }

                    // With no properties from either source, the view keeps its current order.
                    if (properties != null)
                    {
                        var sorting = new IDMObjectsSorting();
                        SanitaryObjectsToShow = sorting.SortByPrice(SanitaryObjectsToShow, properties);
                    }
                }
            }
            else
            {
                SanitaryUtil.SortSanitaryObjects(SanitaryObjectsToShow, PritezaSettings.SanitarySortedMode);
            }
        }

        public void ShowSelectedSubCategory()
        {
            // A null selection shows everything. Any selected item that is not a
            // SanitarySubCategory also becomes null through the as cast and shows everything.
            if (this.objectTypeComboBox.SelectedItem == null)
            {
                LoadSubCategory(null, true);
                return;
            }
            var c = this.objectTypeComboBox.SelectedItem as SanitarySubCategory;
            LoadSubCategory(c, true);
        }

        /// <summary>
        /// Check if subcategory should be changed.
        /// if show all (subcategory is null) - fit subcategories to filter
        /// </summary>
        /// <param name="subCategory">Subcategory</param>
        /// <param name="refreshSizes">Refresh sizes</param>
        private void LoadSubCategory(SanitarySubCategory subCategory, bool refreshSizes = true)
        {
            // Without a loaded object set, nothing is cleared and the current view stays as it is.
            if (this.SanitaryObjects == null)
            {
                return;
            }

            // The view, the snapshot and the search text are reset before either branch refills
            // them.
            this.SanitaryObjectsToShow.Clear();
            FilteredSanitaryObjects = null;
            ClearSearchText();

            #region Show all
            // Show all always refreshes the object types, size ranges and view, whatever
            // refreshSizes says.
            if (subCategory == null)
            {
                this.SanitaryObjectsToShow.AddRange(this.SanitaryObjects);
                var d = GetObjectTypes(this.SanitaryObjectsToShow);
                this.SetObjectTypes(d);
                this.LoadFirstSizeRanges(null, null, null);
                LoadSecondSizeRanges(null, null, null);
                UpdateSizeRangeChoices(null, null, null);
                this.FillListView(true, 0, true);
                return;
            }
            #endregion

            // Matches on the subcategory Type value, not on the object reference, across the whole
            // SanitaryObjects set.
            foreach (ISanitary d in this.SanitaryObjects)
            {
                if (d.GetObjectType().SubCategory.Type == subCategory.Type)
                {
                    this.SanitaryObjectsToShow.Add(d);
                }
                   
            }
            // With refreshSizes false, only the view and the snapshot change.
            // LoadSizeFilteredObjects relies on this to set the view without touching the size
            // boxes or the list view.
            if (refreshSizes)
            {
                // Distinct object types in first-seen order, compared with Contains. Objects of
                // types A, A, B give [A, B].
                var types = new List<SanitaryObjectType>();
                foreach (ISanitary ioi in this.SanitaryObjectsToShow)
                {
                    if (!types.Contains(ioi.GetObjectType()))
                    {
                        types.Add(ioi.GetObjectType());
                    }
                }
                this.SetObjectTypes(types);
                // Height ranges are loaded before width, so LoadSecondSizeRanges reads
                // firstSizeComboBox after LoadFirstSizeRanges has cleared its items.
                LoadFirstSizeRanges(subCategory, null, null);
                LoadSecondSizeRanges(subCategory, null, null);
                UpdateSizeRangeChoices(subCategory, null, null);
            }

            FilteredSanitaryObjects = new List<ISanitary>(this.SanitaryObjectsToShow);


            if (refreshSizes)
            {
                FillListView(true, 0, true);
            }
        }

        /// <summary>
        /// Change sanitary view and sorting.
        /// if show all(subcategory combobox is null) - change filter
        /// </summary>
        /// <param name="subCategory">Subcategory</param>
        /// <param name="objectType">Sanitary</param>
        /// <param name="refresh">refresh</param>
        private void LoadObjectType(SanitarySubCategory subCategory, SanitaryObjectType objectType, bool refresh = true)
        {
            SanitaryObjectsToShow.Clear();
            ClearSearchText();

            // A subcategory without an object type shows that subcategory's objects and returns
            // early, so the size ranges are left alone whatever refresh says.
            if (subCategory != null && objectType == null)
            {
                foreach (var ioi in this.SanitaryObjects)
                {
                    if (ioi.GetObjectType().SubCategory.Type == subCategory.Type)
                    {
                        SanitaryObjectsToShow.Add(ioi);
                    }
                }

                this.FilteredSanitaryObjects = new List<ISanitary>(this.SanitaryObjectsToShow);

                this.FillListView(true, 0, true);

                return;
            }

            if (objectType != null)
            {
                foreach (var ioi in this.SanitaryObjects)
                {
                    // Matches on ObjectTypeID across all SanitaryObjects, so the subCategory
                    // argument does not narrow this branch.
                    if (ioi.GetObjectType().ObjectTypeID == objectType.ObjectTypeID)
                    {
                        SanitaryObjectsToShow.Add(ioi);
                    }
                }
            }
            // With neither a subcategory nor an object type, every object is shown.
            if (objectType == null)
            {
                this.SanitaryObjectsToShow.AddRange(this.SanitaryObjects);
            }

            if (refresh)
            {
                LoadFirstSizeRanges(subCategory, null, null);
                LoadSecondSizeRanges(subCategory, null, null);
                UpdateSizeRangeChoices(subCategory, null, null); 
            }

            FilteredSanitaryObjects = new List<ISanitary>(this.SanitaryObjectsToShow);

            // Runs whatever refresh says. Only the size-range reload depends on refresh.
            this.FillListView(true, 0, true);
        }

        /// <summary>
        /// Filter sanitary objects by type and sizes
        /// </summary>
        /// <param name="subCategory">Sanitary family</param>
        /// <param name="objectType">Object type</param>
        /// <param name="heightRange">Height filter</param>
        /// <param name="widthRange">Width filter</param>
        /// <param name="depthRange">Depth filter</param>
        private void LoadSizeFilteredObjects(SanitarySubCategory subCategory, SanitaryObjectType objectType, SanitaryObjectSizeRange heightRange, SanitaryObjectSizeRange widthRange, SanitaryObjectSizeRange depthRange)
        {
            // Loads the subcategory and object type without refreshing the size boxes, then
            // filters by size.
            ClearSearchText();
            if (subCategory != null)
            {
                this.LoadSubCategory(subCategory, false);
            }
            if ((subCategory != null) && (objectType != null))
            {
                this.LoadObjectType(subCategory, objectType, false);
            }

            // The size filters start from baseSanitaryObjects, which SelectSubCategoryType fills
            // from a subcategory view, and the result replaces SanitaryObjectsToShow. For example,
            // 20 base items, a height range keeping 8 and a depth range keeping 3 of those leave 3
            // shown. A null range skips its step.
            var filteredAll = new List<ISanitary>(this.baseSanitaryObjects);
            this.SanitaryObjectsToShow.Clear();

            if (heightRange != null)
            {
                filteredAll = SanitaryObjectSizeRange.FilterBySize(filteredAll, heightRange, SanitarySizeTypes.Heights);
            }

            if (widthRange != null)
            {
                filteredAll = SanitaryObjectSizeRange.FilterBySize(filteredAll, widthRange, SanitarySizeTypes.Widths);
            }

            if (depthRange != null)
            {
                filteredAll = SanitaryObjectSizeRange.FilterBySize(filteredAll, depthRange, SanitarySizeTypes.Depths);
            }


            SanitaryObjectsToShow.AddRange(filteredAll);

            FilteredSanitaryObjects = new List<ISanitary>(SanitaryObjectsToShow);

            this.FillListView(true, 0, true);
        }

        /// <summary>
        /// Reset sanitary
        /// </summary>
        private void RefreshSubCategories()
        {
            // The snapshot is dropped even when the method returns early below.
            FilteredSanitaryObjects = null;

            if (!this.contentPanel.Visible)
            {
                return;
            }
            if (this.SanitaryObjects == null)
            {
                return;
            }

            // Subcategories are collected from all objects, not only the shown ones, keeping
            // first-seen order. Clearing the box's items makes the next drop-down refill it from
            // subCategories.
            this.objectTypeComboBox.Text = "";

            var c = new List<SanitarySubCategory>();
            foreach (ISanitary ioi in this.SanitaryObjects)
            {
                if (!c.Contains(ioi.GetObjectType().SubCategory))
                {
                    c.Add(ioi.GetObjectType().SubCategory);
                }
            }

            this.subCategories = c;
            this.objectTypeComboBox.Items.Clear();
            // Object types come from the current view rather than the full set, so they match what
            // is shown.
            var e = GetObjectTypes(this.SanitaryObjectsToShow);

            this.SetObjectTypes(e);
            // The size ranges are recomputed with no preset range, after which IDM control
            // visibility is updated.
            this.LoadFirstSizeRanges(null, null, null);
            LoadSecondSizeRanges(null, null, null);
            UpdateSizeRangeChoices(null, null, null);
            
            this.UpdateIdmControlVisibility();
        }

        /// <summary>
        /// Get all sanitary object kinds.
        /// </summary>
        /// <param name="sanitaryObjects">Sanitary objects</param>
        /// <returns>Sanitary object kinds</returns>
        private List<SanitaryObjectType> GetObjectTypes(List<ISanitary> sanitaryObjects)
        {
            // Distinct types in first-seen order, using Contains, which makes the cost grow with
            // items times distinct types. An empty input gives an empty list.
            var objectTypes = new List<SanitaryObjectType>();
            foreach (ISanitary ioi in sanitaryObjects)
            {
                if (!objectTypes.Contains(ioi.GetObjectType()))
                {
                    objectTypes.Add(ioi.GetObjectType());
                }
            }
            return objectTypes;
        }

        private void SetObjectTypes(List<SanitaryObjectType> objectTypes)
        {
            // Only the field is set. Clearing the box's text and items removes stale types, and
            // OnObjectTypeDropDown fills the box from this field on the next drop-down.
            this.objectTypes = objectTypes;
            this.objectTypeCombo.Text = "";
            this.objectTypeCombo.Items.Clear();
        }

        private bool RefillComboBox(ComboBoxEx comboBox, List<object> items)
        {
            // Returns false, leaving the box as it is, when the handle is not created yet or the
            // box is null or hidden.
            if (!IsHandleCreated)
            {
                return false;
            }
            if ((comboBox == null) || (!comboBox.Visible))
            {
                return false;
            }

            var refresh = true;

            // A refill is skipped when the counts match and every new item is already present;
            // order is ignored. Box [A, B] with items [B, A] is kept, while items [A, C] force a
            // refill.
            if (comboBox.Items.Count == items.Count)
            {
                refresh = false;
                for (int i = 0; i < comboBox.Items.Count; i++)
                {
                    if (!comboBox.Items.Contains(items[i]))
                    {
                        refresh = true;
                        break;
                    }
                }
            }

            if (!refresh)
            {
                return false;
            }


            // Only a size range whose ToString equals the old text is reselected after the refill.
            // Other item kinds lose their selection even if their text matches.
            string previousText = comboBox.Text;
            // BeginUpdate and EndUpdate batch the clear and the add into one redraw.
            comboBox.BeginUpdate();
            comboBox.Items.Clear();
            comboBox.Items.AddRange(items.ToArray());
            foreach (object result in comboBox.Items)
            {
                if (result.ToString() == previousText)
                {
                    var sanitaryObjectSizeRange = result as SanitaryObjectSizeRange;
                    if (sanitaryObjectSizeRange != null)
                    {
                        SelectMatchingSizeRange(comboBox, sanitaryObjectSizeRange, false);
                        break;
                    }
                }
            }

            // A refilled box is always left enabled.
            comboBox.Enabled= true;
            comboBox.EndUpdate();
            // True tells the drop-down handlers to mark the event handled and open the list
            // themselves.
            return true;
        }

        /// <summary>
        /// Fully reload if needed
        /// </summary>
        /// <param name="sender">NO USE</param>
        /// <param name="e">Event handler</param>
        private void OnSubCategoryDropDown(object sender, HandledEventArgs e)
        {
            // The guard checks objectTypes, not subCategories.
            if (objectTypes == null)
            {
                return;
            }

            // Disabled while it is refilled and enabled again afterwards. ALL_TYPES is appended as
            // the last entry.
            objectTypeComboBox.Enabled = false;
            List<object> f = subCategories.Cast<object>().ToList();
            f.Add(DrametroResourceStrings.ALL_TYPES);
            // When nothing needed refilling, e.Handled is left as it was and no list is opened
            // here.
            if (RefillComboBox(this.objectTypeComboBox, f))
            {
                e.Handled = true;
                this.objectTypeComboBox.DropDownCombobox();
            }
            objectTypeComboBox.Enabled = true;
        }

        /// <summary>
        /// Check if filter section should be updated
        /// </summary>
        /// <param name="sender">NO USE</param>
        /// <param name="e">HandledEventArgs</param>
        private void OnObjectTypeDropDown(object sender, HandledEventArgs e)
        {
            if (this.objectTypes == null)
            {
                return;
            }
            // The object types stored by SetObjectTypes, plus ALL_TYPES as the last entry.
            List<object> f = this.objectTypes.Cast<object>().ToList();
            f.Add(DrametroResourceStrings.ALL_TYPES);
            if (RefillComboBox(this.objectTypeCombo, f))
            {
                e.Handled = true;
                this.objectTypeCombo.DropDownCombobox();
            }
        }

        /// <summary>
        /// Check if filter section should be changed
        /// </summary>
        /// <param name="sender">NO USE</param>
        /// <param name="e">HandledEventArgs</param>
        private void OnThirdSizeDropDown(object sender, HandledEventArgs e)
        {
            // Same refill-then-open pattern as the other drop-downs, for heightRangeComboBox with
            // heightSizeRanges. Nothing happens until that list has been set.
            if (this.heightSizeRanges == null)
            {
                return;
            }
            if (RefillComboBox(this.heightRangeComboBox, this.heightSizeRanges.Cast<object>().ToList()))
            {
                e.Handled = true;
                this.heightRangeComboBox.DropDownCombobox();
            }
        }

        /// <summary>
        /// Check if filter section should be changed
        /// </summary>
        /// <param name="sender">NO USE</param>
        /// <param name="e">HandledEventArgs</param>
        private void OnSecondSizeDropDown(object sender, HandledEventArgs e)
        {
            // Uses the width ranges stored by LoadSecondSizeRanges.
            if (this.filteredSizeRanges == null)
            {
                return;
            }
            if (RefillComboBox(this.filteredRangeComboBox, this.filteredSizeRanges.Cast<object>().ToList()))
            {
                e.Handled = true;
                this.filteredRangeComboBox.DropDownCombobox();
            }
        }

        /// <summary>
        /// Check if filter section should be changed
        /// </summary>
        /// <param name="sender">NO USE</param>
        /// <param name="e">HandledEventArgs</param>
        private void OnFirstSizeDropDown(object sender, HandledEventArgs e)
        {
            // Uses the height ranges stored by LoadFirstSizeRanges.
            if (this.firstSizeRanges == null)
            {
                return;
            }
            if (RefillComboBox(this.firstSizeComboBox, this.firstSizeRanges.Cast<object>().ToList()))
            {
                e.Handled = true;
                this.firstSizeComboBox.DropDownCombobox();
            }
        }

        /// <summary>
        /// Do Initial filtering settings
        /// </summary>
        /// <param name="subCategoryType">Filters</param>
        public void SelectSubCategoryType(SanitarySubCategoryTypes subCategoryType)
        {
            // An empty box means it has never dropped down. The subcategory is resolved through
            // the manager, loaded, and its view saved as baseSanitaryObjects for later size
            // filtering, and only Text is set because there is no item to select.
            if (this.objectTypeComboBox.Items.Count == 0)
            {
                var sub = SanitaryObjectTypeManager.Instance.GetSubcategory(subCategoryType);

                this.selectedSubCategory = sub;
                this.LoadSubCategory(sub, true);
                this.baseSanitaryObjects = new List<ISanitary>(this.SanitaryObjectsToShow);
                this.objectTypeComboBox.Text = this.selectedSubCategory.ToString();
                return;
            }
            // Otherwise the item whose Type matches is selected. If none matches, nothing changes
            // and baseSanitaryObjects is not updated.
            foreach (object obj in this.objectTypeComboBox.Items)
            {
                var sanitarySubCategory = obj as SanitarySubCategory;
                if ((sanitarySubCategory != null) && (sanitarySubCategory.Type == subCategoryType))
                {
                    this.objectTypeComboBox.SelectedItem = obj;
                    break;
                }
            }
        }

        /// <summary>
        /// Get all possible application filters for sanitary and update them.
        /// </summary>
        /// <param name="subCategory">Sanitary Subcategory type.</param>
        /// <param name="heightRange">Filtered Height</param>
        /// <param name="sanitaryObjects">Sanitary objects.</param>
        private void LoadFirstSizeRanges(SanitarySubCategory subCategory, SanitaryObjectSizeRange heightRange = null, List<ISanitary> sanitaryObjects = null)
        {
            // Clears this box, then narrows the candidates by the width and depth selections of
            // the other two boxes, so the offered heights fit those choices. For example, 12 shown
            // items with a width range keeping 5 give height ranges computed from those 5.
            this.firstSizeComboBox.Text = string.Empty;
            this.firstSizeComboBox.Items.Clear();
            var sanitaryObjectSizeRange = (this.filteredRangeComboBox.SelectedItem as SanitaryObjectSizeRange);
            var sanitaryObjectSizeRange2 = (this.heightRangeComboBox.SelectedItem as SanitaryObjectSizeRange);
            List<ISanitary> list = new List<ISanitary>(sanitaryObjects ?? this.SanitaryObjectsToShow);
            // With no candidates, this returns before firstSizeRanges is set, so that field keeps
            // its earlier value.
            if (list.Count == 0)
            {
                return;
            }

            if (sanitaryObjectSizeRange != null)
            {
                list = SanitaryObjectSizeRange.FilterBySize(list, sanitaryObjectSizeRange, SanitarySizeTypes.Widths);
            }

            if (sanitaryObjectSizeRange2 != null)
            {
                list = SanitaryObjectSizeRange.FilterBySize(list, sanitaryObjectSizeRange2, SanitarySizeTypes.Depths);
            }

            // Only the list is stored; OnFirstSizeDropDown puts it into the box later.
            this.firstSizeRanges = (SanitarySizeHelper.Instance.GetSizeRanges(list, SanitarySizeTypes.Heights, heightRange));
            if (heightRange != null)
            {
                // A preset height range becomes the box's only item and is selected at once, so
                // the box shows it before any drop-down.
                this.firstSizeComboBox.Items.Add(heightRange);
                this.SelectMatchingSizeRange(this.firstSizeComboBox, heightRange, false);
            }
        }

        /// <summary>
        /// Get all possible application filters for sanitary and update them.
        /// </summary>
        /// <param name="subCategory">Sanitary Subcategory type.</param>
        /// <param name="widthRange">Filtered Width</param>
        /// <param name="sanitaryObjects">Sanitary objects.</param>
        private void LoadSecondSizeRanges(SanitarySubCategory subCategory, SanitaryObjectSizeRange widthRange = null, List<ISanitary> sanitaryObjects = null)
        {   
            // Mirrors LoadFirstSizeRanges: widths are offered from items that fit the current
            // height and depth selections.
            this.filteredRangeComboBox.Text = string.Empty;
            this.filteredRangeComboBox.Items.Clear();
            var sanitaryObjectSizeRange = (this.firstSizeComboBox.SelectedItem as SanitaryObjectSizeRange);
            var sanitaryObjectSizeRange2 = (this.heightRangeComboBox.SelectedItem as SanitaryObjectSizeRange);
            List<ISanitary> list = new List<ISanitary>(sanitaryObjects ?? this.SanitaryObjectsToShow);
            if (list.Count == 0)
            {
                return;
            }

            if (sanitaryObjectSizeRange != null)
            {
                list = SanitaryObjectSizeRange.FilterBySize(list, sanitaryObjectSizeRange, SanitarySizeTypes.Heights);
            }

            if (sanitaryObjectSizeRange2 != null)
            {
                list = SanitaryObjectSizeRange.FilterBySize(list, sanitaryObjectSizeRange2, SanitarySizeTypes.Depths);
            }

            // Made visible on every call because RefillComboBox skips hidden boxes, and the width
            // list would otherwise never reach this box.
            filteredRangeComboBox.Visible= true;

            this.filteredSizeRanges = (SanitarySizeHelper.Instance.GetSizeRanges(list, SanitarySizeTypes.Widths, widthRange));
            if (widthRange != null)
            {
                // A preset width range becomes the only item and is selected, as with heights.
                this.filteredRangeComboBox.Items.Add(widthRange);
                this.SelectMatchingSizeRange(this.filteredRangeComboBox, widthRange, false);
            }
        }
    }
}
