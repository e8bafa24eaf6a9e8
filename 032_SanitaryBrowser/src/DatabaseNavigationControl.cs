/*
 * Combines a database tree view, a grouping combo box, a quick-search box and an add-series button
 * into one navigation panel. Callers read the current selection through the Current* properties
 * and steer the tree through thin forwarding methods, while the control raises AfterSelect and
 * ButtonAddSeriesAndObjectClick to its owner. The private currentPhase field decides three things:
 * which combo items are shown, which stored grouping preference in ModuleProperties is read and
 * written, and which databases feed autocomplete. A combo selection change, or a phase change
 * through ChangeNavigationMode, sets the tree's ProductGroupMode and saves it. The tree is
 * refilled only when the mode actually changed, and the autocomplete list is then rebuilt.
 */
using Priteza.ElneNo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Additional.SaniBrowser;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.MiroTo.SearchBrandSeries;
using WPFControls.SearchBrandSeries;

namespace SanitaryBrowser
{
    public partial class DatabaseNavigationControl: UserControl
    {
        /// <summary>
        /// True only while FillGroupItems or FillIdmGroupItems repopulate the combo.
        /// OnGroupComboBoxSelectedIndexChanged then ignores the index changes those fills cause, so
        /// the tree is not rebuilt in the middle of a fill.
        /// </summary>
        private bool IsInitComboBoxGroup
        {
            get;
            set;
        }

        public DatabaseNavigationControl()
        {
            // Creates the child controls and wires their event handlers; it must run before any
            // member touches databaseTreeView, groupComboBox or SearchTextBox.
            InitializeComponent();
        }

        /// <summary>
        /// Each Current* property reads straight from the tree view's selection, so it reflects the
        /// tree at the moment of the call and nothing is cached here.
        /// </summary>
        public ISanitaryDatabase CurrentDatabase
        {
            get
            {
                return this.databaseTreeView.SelectedDatabase;
            }
        }

        public ISanitarySeries CurrentSeries
        {
            get
            {
                return this.databaseTreeView.SelectedSeries;
            }
        }

        public ISanitarySeriesGroup CurrentSeriesGroup
        {
            get
            {
                return this.databaseTreeView.SelectedSeriesGroup;
            }
        }

        public ISanitaryProductLine CurrentProductLine
        {
            get
            {
                return this.databaseTreeView.SelectedProductLine;
            }
        }

        public ISanitaryProductType CurrentProductType
        {
            get
            {
                return this.databaseTreeView.SelectedProductType;
            }
        }

        public SanitarySubCategory CurrentSubCategory
        {
            get
            {
                return this.databaseTreeView.SelectedSanitarySubCategory;
            }
        }

        public IDMCombinationObjectFilter CurrentIdmFilter
        {
            get
            {
                return this.databaseTreeView.SelectedIDMFilter;
            }
        }

        /// <summary>
        /// Picks the stored grouping for the current phase, with the IDM preference for IdmOnly and
        /// the general one otherwise. It hides the add-series button because the refill drops the
        /// selection, refills the databases and applies the phase filter. Autocomplete is rebuilt
        /// last because it reads the tree's ProductGroupMode set here.
        /// </summary>
        public void RefreshTree()
        {
            if (this.currentPhase == Phase.IdmOnly)
            {
                this.databaseTreeView.ProductGroupMode = ModuleProperties.Instance.IDMProductGroupMode;
            }
            else
            {
                this.databaseTreeView.ProductGroupMode = ModuleProperties.Instance.ProductGroupMode;
            }
            this.UpdateSelectionState(null);
            this.databaseTreeView.FillDatabases(true);
            this.databaseTreeView.FillByNodeFilter(this.currentPhase);
            this.RefreshAutocompleteList();
        }

        public void SetShowAllItems(bool showAll)
        {
            this.databaseTreeView.SetFilterEnabled(showAll);
        }

        public void SetCategoryFilter(SanitaryCategoryTypes categoryType)
        {
            this.databaseTreeView.SetCategoryFilter(categoryType);
        }

        /// <summary>
        /// Passes every invalidation of this control on to the tree view, so a repaint request on
        /// the panel also redraws the tree.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            this.databaseTreeView.Invalidate();
        }

        public void RefreshAutocompleteList()
        {
            List<ISanitaryDatabase> databases = SanitaryDataAccess.Instance.GetDatabases(true);
            List<ISanitaryDatabase> autocompleteDatabases = new List<ISanitaryDatabase>();
            // Chooses which databases feed the autocomplete. AllDatabases keeps every database,
            // DrametroOnly keeps only Drametro, WithoutIdm drops only Idm (IdmDrametro stays), and IdmOnly
            // keeps only Idm. Any other phase value leaves the list empty.
            Phase phase = this.currentPhase;
            switch (phase)
            {
                case Phase.AllDatabases:
                    autocompleteDatabases = databases;
                    break;

                case Phase.DrametroOnly:
                    foreach (ISanitaryDatabase database in databases)
                    {
                        if (database.DatabaseType == SanitaryDatabaseTypes.Drametro)
                        {
                            autocompleteDatabases.Add(database);
                        }
                    }
                    break;

                case Phase.WithoutIdm:
                    foreach (ISanitaryDatabase database in databases)
                    {
                        if (database.DatabaseType != SanitaryDatabaseTypes.Idm)
                        {
                            autocompleteDatabases.Add(database);
                        }
                    }
                    break;

                case Phase.IdmOnly:
                    foreach (ISanitaryDatabase database in databases)
                    {
                        if (database.DatabaseType == SanitaryDatabaseTypes.Idm)
                        {
                            autocompleteDatabases.Add(database);
                        }
                    }
                    break;
            }
            // Items are built from the filtered databases together with the tree's current
            // grouping mode and subcategories, so this method has to run again after any grouping
            // change, as ApplyGroupSelection does.
            List<BrandSeriesListViewItem> listViewItems = AutocompleteListItemsHalper.GetListViewItems(this.databaseTreeView.ProductGroupMode, autocompleteDatabases, this.databaseTreeView.SanitarySubCategories);
            this.SearchTextBox.FillAutocompleteList(listViewItems);
        }

        /// <summary>
        /// Sets the tree font to 10 points in its existing family. It then fills the combo for the
        /// phase in force at load time; the fill sets IsInitComboBoxGroup, so selecting the stored
        /// index here does not trigger a tree rebuild.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.databaseTreeView.Font = new Font(this.databaseTreeView.Font.FontFamily, 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            if (this.currentPhase == Phase.IdmOnly)
            {
                this.FillIdmGroupItems();
            }
            else
            {
                this.FillGroupItems();
            }
        }

        /// <summary>
        /// Fills four fixed items and selects the one matching the stored general grouping: Series
        /// 0, ProductLine 1, ProductType 2, SubCategories 3, and any other mode 0.
        /// ApplyGroupSelection and SelectGroupMode use this same index-to-mode mapping, so the item
        /// order must stay in step with them.
        /// </summary>
        public void FillGroupItems()
        {
            try
            {
                this.IsInitComboBoxGroup = true;
                this.groupComboBox.BeginUpdate();
                this.groupComboBox.Items.Clear();
                this.groupComboBox.Items.AddRange(new object[]
                {
                    DrametroResourceStrings.BRAND + " / " + DrametroResourceStrings.PRODUCTGROUP,
                    DrametroResourceStrings.BRAND + " / " + DrametroResourceStrings.PRODUCTLINE,
                    DrametroResourceStrings.BRAND + " / " + DrametroResourceStrings.PRODUCT_TYPE,
                    DrametroResourceStrings.PRODUCT_TYPE + " / " + DrametroResourceStrings.BRAND
                });
                if (ModuleProperties.Instance.ProductGroupMode == ProductGroupModes.Series)
                {
                    this.groupComboBox.SelectedIndex = 0;
                }
                else if (ModuleProperties.Instance.ProductGroupMode == ProductGroupModes.ProductLine)
                {
                    this.groupComboBox.SelectedIndex = 1;
                }
                else if (ModuleProperties.Instance.ProductGroupMode == ProductGroupModes.ProductType)
                {
                    this.groupComboBox.SelectedIndex = 2;
                }
                else if (ModuleProperties.Instance.ProductGroupMode == ProductGroupModes.SubCategories)
                {
                    this.groupComboBox.SelectedIndex = 3;
                }
                else
                {
                    this.groupComboBox.SelectedIndex = 0;
                }
                this.groupComboBox.EndUpdate();
            }
            finally
            {
                // Cleared in finally, so a failure during the fill cannot leave later user
                // selections ignored by OnGroupComboBoxSelectedIndexChanged.
                this.IsInitComboBoxGroup = false;
            }
        }

        /// <summary>
        /// Fills the two items used in the IdmOnly phase and selects from the stored IDM grouping:
        /// Series maps to 0, ProductLine to 1, anything else to 0. ApplyGroupSelection turns
        /// indexes 0 and 1 back into Series and ProductLine, so only those two modes can be picked
        /// from this list.
        /// </summary>
        public void FillIdmGroupItems()
        {
            try
            {
                this.IsInitComboBoxGroup = true;
                this.groupComboBox.BeginUpdate();
                this.groupComboBox.Items.Clear();
                this.groupComboBox.Items.AddRange(new object[]
                {
                    DrametroResourceStrings.BRAND + " / " + DrametroResourceStrings.PRODUCT_TYPE,
                    DrametroResourceStrings.BRAND + " / " + DrametroResourceStrings.SERIES + " / " + DrametroResourceStrings.IDM_PRODUCTGROUP
                });
                // Only two items are added here, so indexes 2 and above are out of range for this
                // list; the ProductType branch falls back to index 0.
                if (ModuleProperties.Instance.IDMProductGroupMode == ProductGroupModes.Series)
                {
                    this.groupComboBox.SelectedIndex = 0;
                }
                else if (ModuleProperties.Instance.IDMProductGroupMode == ProductGroupModes.ProductLine)
                {
                    this.groupComboBox.SelectedIndex = 1;
                }
                else if (ModuleProperties.Instance.IDMProductGroupMode == ProductGroupModes.ProductType)
                {
                    this.groupComboBox.SelectedIndex = 0;
                }
                else
                {
                    this.groupComboBox.SelectedIndex = 0;
                }
                this.groupComboBox.EndUpdate();
            }
            finally
            {
                this.IsInitComboBoxGroup = false;
            }
        }

        /// <summary>
        /// Uses the same index mapping as FillGroupItems but leaves IsInitComboBoxGroup unset. When
        /// the index changes, the SelectedIndexChanged handler runs, and ApplyGroupSelection
        /// refills the tree and saves the mode. Indexes 2 and 3 exist only while the four-item list
        /// from FillGroupItems is loaded.
        /// </summary>
        public void SelectGroupMode(ProductGroupModes groupMode)
        {
            if (groupMode == ProductGroupModes.Series)
            {
                this.groupComboBox.SelectedIndex = 0;
                return;
            }
            if (groupMode == ProductGroupModes.ProductLine)
            {
                this.groupComboBox.SelectedIndex = 1;
                return;
            }
            if (groupMode == ProductGroupModes.ProductType)
            {
                this.groupComboBox.SelectedIndex = 2;
                return;
            }
            if (groupMode == ProductGroupModes.SubCategories)
            {
                this.groupComboBox.SelectedIndex = 3;
                return;
            }
            this.groupComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Maps the selected item's text back to a mode by comparing it with resource-string
        /// combinations. Text that matches none of the checks yields Series; for example, "BRAND /
        /// PRODUCTLINE" gives ProductLine. A selection must exist, since ToString is called on
        /// SelectedItem.
        /// </summary>
        public ProductGroupModes GetGroupModeFromSelection()
        {
            string a = this.groupComboBox.SelectedItem.ToString();
            if (a == DrametroResourceStrings.SERIES)
            {
                return ProductGroupModes.Series;
            }
            if (a == DrametroResourceStrings.BRAND + " / " + DrametroResourceStrings.PRODUCTGROUP)
            {
                return ProductGroupModes.Series;
            }
            if (a == DrametroResourceStrings.BRAND + " / " + DrametroResourceStrings.PRODUCTLINE)
            {
                return ProductGroupModes.ProductLine;
            }
            if (a == DrametroResourceStrings.BRAND + " / " + DrametroResourceStrings.PRODUCT_TYPE)
            {
                return ProductGroupModes.ProductType;
            }
            if (a == DrametroResourceStrings.SUB_CATEGORIES)
            {
                return ProductGroupModes.SubCategories;
            }
            return ProductGroupModes.Series;
        }

        public void ExpandAllNodes()
        {
            this.databaseTreeView.ExpandAll();
        }

        public void CollapseAllNodes()
        {
            this.databaseTreeView.CollapseAll();
        }

        public void SelectTreeNode(string brandId)
        {
            this.databaseTreeView.SelectBrandNode(brandId);
        }

        public bool IsTreeFiltered()
        {
            return this.databaseTreeView.SelectParentNode();
        }

        public TreeNode FindNodeByText(string text)
        {
            return this.databaseTreeView.FindDatabaseNode(text);
        }

        public void SelectSeries(ISanitarySeries series)
        {
            this.databaseTreeView.SelectSeries(series);
        }

        /// <summary>
        /// Selection depends on both the object's database type and the tree's grouping. For Idm
        /// and IdmDrametro objects in Series or ProductLine grouping, an IDMObjectData is selected
        /// directly and any other object falls back to its series. ProductType grouping selects the
        /// product type, SubCategories selects the object itself, and any other mode only ensures
        /// its database is selected. Other database types follow the same pattern but use
        /// SelectSeriesNode for ProductLine grouping. The argument must not be null, since
        /// DatabaseType is read first.
        /// </summary>
        public void NavigateToObject(ISanitary sanitaryObject)
        {
            if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.IdmDrametro || sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Idm)
            {
                if (this.databaseTreeView.ProductGroupMode == ProductGroupModes.Series || this.databaseTreeView.ProductGroupMode == ProductGroupModes.ProductLine)
                {
                    IDMObjectData iDMObjectData = sanitaryObject as IDMObjectData;
                    if (iDMObjectData != null)
                    {
                        this.databaseTreeView.SelectIdmObject(iDMObjectData);
                        return;
                    }
                    this.databaseTreeView.SelectSeries(sanitaryObject.Series);
                    return;
                }
                else
                {
                    if (this.databaseTreeView.ProductGroupMode == ProductGroupModes.ProductType)
                    {
                        this.databaseTreeView.SelectProductType(sanitaryObject.ProductType);
                        return;
                    }
                    if (this.databaseTreeView.ProductGroupMode == ProductGroupModes.SubCategories)
                    {
                        this.databaseTreeView.SelectSanitaryObject(sanitaryObject);
                        return;
                    }
                    this.databaseTreeView.EnsureDatabaseSelected(sanitaryObject.Series.Database);
                    return;
                }
            }
            else
            {
                if (this.databaseTreeView.ProductGroupMode == ProductGroupModes.Series)
                {
                    this.databaseTreeView.SelectSeries(sanitaryObject.Series);
                    return;
                }
                if (this.databaseTreeView.ProductGroupMode == ProductGroupModes.ProductLine)
                {
                    this.databaseTreeView.SelectSeriesNode(sanitaryObject.Series);
                    return;
                }
                if (this.databaseTreeView.ProductGroupMode == ProductGroupModes.ProductType)
                {
                    this.databaseTreeView.SelectProductType(sanitaryObject.ProductType);
                    return;
                }
                if (this.databaseTreeView.ProductGroupMode == ProductGroupModes.SubCategories)
                {
                    this.databaseTreeView.SelectSanitaryObject(sanitaryObject);
                    return;
                }
                this.databaseTreeView.EnsureDatabaseSelected(sanitaryObject.Series.Database);
                return;
            }
        }

        /// <summary>
        /// Updates the database's node, passing checkUpdate through unchanged. It then re-evaluates
        /// the add-series button for that database as if it were the selection, whatever node the
        /// tree actually has selected.
        /// </summary>
        public void SetDatabase(ISanitaryDatabase database, bool checkUpdate = false)
        {
            this.databaseTreeView.UpdateDatabaseNode(database, checkUpdate);
            this.UpdateSelectionState(database);
        }

        public void ReloadDatabase(ISanitaryDatabase database)
        {
            this.databaseTreeView.SelectDatabase(database);
        }

        public void EnableFiltering()
        {
            this.databaseTreeView.LoadUpdateItems(true);
        }

        public void AddDatabase(ISanitaryDatabase database)
        {
            this.databaseTreeView.RemoveDatabase(database);
        }

        /// <summary>
        /// Updates the add-series button from the new node's tag, or from null when nothing is
        /// selected, before raising AfterSelect. Focus goes back to the tree only when a subscriber
        /// exists. An exception from a subscriber is reported through ErrorManager and does not
        /// propagate out of the tree's event.
        /// </summary>
        private void OnDatabaseTreeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            object tag = null;
            if (this.databaseTreeView.SelectedNode != null)
            {
                tag = this.databaseTreeView.SelectedNode.Tag;
            }
            this.UpdateSelectionState(tag);
            try
            {
                if (this.AfterSelect != null)
                {
                    this.AfterSelect(this, e);
                    this.databaseTreeView.Focus();
                }
            }
            catch (Exception value)
            {
                ErrorManager.Report("DatabaseNavigation::OnDatabaseTreeView_AfterSelect", value);
            }
        }

        /// <summary>
        /// The add-series button shows only while a database the user may write to is selected.
        /// </summary>
        private void UpdateSelectionState(object tag)
        {
            ISanitaryDatabase database = tag as ISanitaryDatabase;
            this.AddSeriesButton.Visible = database != null && !database.IsReadOnly;
        }

        private void OnAddSeriesButtonClick(object sender, EventArgs e)
        {
            // Forwards the click with the button as sender rather than this control.
            if (this.ButtonAddSeriesAndObjectClick != null)
            {
                this.ButtonAddSeriesAndObjectClick(sender, e);
            }
        }

        /// <summary>
        /// The wait cursor stays up for the whole refill, because the using block disposes it only
        /// after ApplyGroupSelection returns.
        /// </summary>
        private void OnGroupComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.IsInitComboBoxGroup)
            {
                return;
            }
            using (new WaitCursor())
            {
                this.ApplyGroupSelection();
            }
        }

        /// <summary>
        /// Example: the tree is in Series and the user picks index 2. The mode becomes ProductType
        /// and the general preference is saved. The tree is then refilled and filtered for the
        /// phase, and the previously selected database is selected again. An index above 3 leaves
        /// the mode as it was, and the autocomplete list is rebuilt whenever an item is selected.
        /// </summary>
        private void ApplyGroupSelection()
        {
            // -1 means no item is selected; nothing is changed then, not even the autocomplete
            // list.
            if (this.groupComboBox.SelectedIndex != -1)
            {
                // The previous mode is kept so the check below can tell whether a refill is needed
                // at all.
                ProductGroupModes productGroupModes = this.databaseTreeView.ProductGroupMode;
                if (this.groupComboBox.SelectedIndex == 0)
                {
                    this.databaseTreeView.ProductGroupMode = ProductGroupModes.Series;
                }
                else if (this.groupComboBox.SelectedIndex == 1)
                {
                    this.databaseTreeView.ProductGroupMode = ProductGroupModes.ProductLine;
                }
                else if (this.groupComboBox.SelectedIndex == 2)
                {
                    this.databaseTreeView.ProductGroupMode = ProductGroupModes.ProductType;
                }
                else if (this.groupComboBox.SelectedIndex == 3)
                {
                    this.databaseTreeView.ProductGroupMode = ProductGroupModes.SubCategories;
                }
                // Each phase has its own stored preference, so switching phases later restores the
                // grouping last used in that phase.
                if (this.currentPhase == Phase.IdmOnly)
                {
                    ModuleProperties.Instance.IDMProductGroupMode = this.databaseTreeView.ProductGroupMode;
                }
                else
                {
                    ModuleProperties.Instance.ProductGroupMode = this.databaseTreeView.ProductGroupMode;
                }
                // The database is read before refilling, because FillDatabases rebuilds the nodes and the
                // old selection is lost.
                ISanitaryDatabase selectedDatabase = this.databaseTreeView.SelectedDatabase;
                this.databaseTreeView.Focus();
                if (productGroupModes != this.databaseTreeView.ProductGroupMode)
                {
                    // Leaving SubCategories grouping drops the remembered database, so
                    // EnsureDatabaseSelected receives null instead of the old selection.
                    if (productGroupModes == ProductGroupModes.SubCategories)
                    {
                        selectedDatabase = null;
                    }
                    this.databaseTreeView.FillDatabases(true);
                    this.databaseTreeView.FillByNodeFilter(this.currentPhase);
                    this.databaseTreeView.EnsureDatabaseSelected(selectedDatabase);
                }
                this.RefreshAutocompleteList();
            }
        }

        /// <summary>
        /// When the picked item carries a parent text, that node is looked up first and passed to
        /// SearchNodes as the starting node; with a null or empty parent text, null is passed.
        /// Focus is then returned to the search box.
        /// </summary>
        private void OnAutocompleteItemSelected(string text, string parentText)
        {
            TreeNode treeNode = null;
            if (!string.IsNullOrEmpty(parentText))
            {
                treeNode = this.databaseTreeView.FindNodeByText(parentText);
            }
            this.databaseTreeView.SearchNodes(text, treeNode);
            this.SearchTextBox.Focus();
        }

        internal bool IsQuickSearchFocused()
        {
            return this.SearchTextBox.IsQuickSearchControlFocused();
        }

        internal void SetDatabases(List<ISanitaryDatabase> databases)
        {
            this.databaseTreeView.SetDatabasesList(databases);
        }

        internal void SetGroupComboEnabled(bool enabled)
        {
            this.groupComboBox.Enabled = enabled;
        }

        /// <summary>
        /// Returns false at once, with nothing refilled, when the phase is unchanged. Otherwise the
        /// combo is refilled for the new phase, and because the fill suppresses the index-changed
        /// handler, ApplyGroupSelection is called here when the index before and after differs.
        /// Example: moving from WithoutIdm with index 2 to IdmOnly with a stored IDM Series mode
        /// gives index 0, so the grouping is applied. With an unchanged index, the tree keeps its
        /// current grouping mode.
        /// </summary>
        public bool ChangeNavigationMode(Phase phase)
        {
            if (phase == this.currentPhase)
            {
                return false;
            }
            // Set before ApplyGroupSelection and FillByNodeFilter run, since both read
            // currentPhase to choose the preference to write and the filter to apply.
            this.currentPhase = phase;
            int selectedIndex = this.groupComboBox.SelectedIndex;
            if (phase == Phase.IdmOnly)
            {
                this.FillIdmGroupItems();
            }
            else
            {
                this.FillGroupItems();
            }
            bool groupingChanged = false;
            if (selectedIndex != this.groupComboBox.SelectedIndex)
            {
                groupingChanged = true;
                this.ApplyGroupSelection();
            }
            // FillByNodeFilter runs first, so it executes even when groupingChanged is already
            // true. Returns true when either the filter or the grouping changed the tree.
            return this.databaseTreeView.FillByNodeFilter(phase) || groupingChanged;
        }

        internal TreeNode GetSelectedNode()
        {
            return this.databaseTreeView.SelectedNode;
        }

        /// <summary>
        /// Tests the node's tag against each supported type in turn, so a tag implementing several
        /// of these interfaces triggers each matching selection in this order. A product line only
        /// ensures its database is selected. An IDM filter is applied only when the parent node's
        /// tag is a series, since SelectSeriesFilter takes both.
        /// </summary>
        internal void ApplyNodeTag(TreeNode node)
        {
            if (node == null)
            {
                return;
            }
            ISanitaryDatabase sanitaryDatabase = node.Tag as ISanitaryDatabase;
            if (sanitaryDatabase != null)
            {
                this.databaseTreeView.EnsureDatabaseSelected(sanitaryDatabase);
            }
            ISanitarySeriesGroup sanitarySeriesGroup = node.Tag as ISanitarySeriesGroup;
            if (sanitarySeriesGroup != null)
            {
                this.databaseTreeView.SelectSeriesGroup(sanitarySeriesGroup);
            }
            ISanitarySeries sanitarySeries = node.Tag as ISanitarySeries;
            if (sanitarySeries != null)
            {
                this.databaseTreeView.SelectSeries(sanitarySeries);
            }
            ISanitaryProductLine sanitaryProductLine = node.Tag as ISanitaryProductLine;
            if (sanitaryProductLine != null)
            {
                this.databaseTreeView.EnsureDatabaseSelected(sanitaryProductLine.Database);
            }
            IDMCombinationObjectFilter iDMCombinationObjectFilter = node.Tag as IDMCombinationObjectFilter;
            if (iDMCombinationObjectFilter != null && node.Parent != null)
            {
                ISanitarySeries sanitarySeries2 = node.Parent.Tag as ISanitarySeries;
                if (sanitarySeries2 != null)
                {
                    this.databaseTreeView.SelectSeriesFilter(sanitarySeries2, iDMCombinationObjectFilter);
                }
            }
        }

        /// <summary>
        /// Uses the same type tests as ApplyNodeTag but on a bare tag, so IDM filters are not
        /// handled because no parent node is available. Product lines and product types get their
        /// own selection calls rather than only their database.
        /// </summary>
        public void SelectByTag(object tag)
        {
            if (tag == null)
            {
                return;
            }
            ISanitaryDatabase sanitaryDatabase = tag as ISanitaryDatabase;
            if (sanitaryDatabase != null)
            {
                this.databaseTreeView.EnsureDatabaseSelected(sanitaryDatabase);
            }
            ISanitarySeriesGroup sanitarySeriesGroup = tag as ISanitarySeriesGroup;
            if (sanitarySeriesGroup != null)
            {
                this.databaseTreeView.SelectSeriesGroup(sanitarySeriesGroup);
            }
            ISanitarySeries sanitarySeries = tag as ISanitarySeries;
            if (sanitarySeries != null)
            {
                this.databaseTreeView.SelectSeries(sanitarySeries);
            }
            ISanitaryProductLine sanitaryProductLine = tag as ISanitaryProductLine;
            if (sanitaryProductLine != null)
            {
                this.databaseTreeView.SelectProductLine(sanitaryProductLine);
            }
            ISanitaryProductType sanitaryProductType = tag as ISanitaryProductType;
            if (sanitaryProductType != null)
            {
                this.databaseTreeView.SelectProductType(sanitaryProductType);
            }
        }

        public void ReloadAll()
        {
            this.databaseTreeView.RemoveSelectedNode();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls are disposed by the
            // base class through its Controls collection.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The top panel holds the grouping combo and the search box, the tree fills the middle,
        /// and the add-series button docks at the bottom and starts hidden. This method also wires
        /// the four handlers the class depends on. The Fill-docked tree is added first, so it is
        /// docked last and takes only the space the top panel and bottom button leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.AddSeriesButton = new AdvancedButton();
            this.panel1 = new AdvancedPanel();
            this.groupComboBox = new AdvancedComboBox();
            this.databaseTreeView = new DatabaseTreeView();
            this.SearchTextBox = new SearchTextBoxControl();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.AddSeriesButton.ActiveTextColor = false;
            this.AddSeriesButton.AdvancedMode = false;
            this.AddSeriesButton.AutoCheck = false;
            this.AddSeriesButton.AutoScaleIcon = false;
            this.AddSeriesButton.BackColor = Color.FromArgb(233, 229, 224);
            this.AddSeriesButton.BackColorGradient = Color.Empty;
            this.AddSeriesButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.AddSeriesButton.BorderStyleLeft = BorderStyles.etch;
            this.AddSeriesButton.BorderStyleRight = BorderStyles.etch;
            this.AddSeriesButton.BottomColorGradient = Color.Empty;
            this.AddSeriesButton.Checked = false;
            this.AddSeriesButton.DarkShadeColor = Color.Empty;
            this.AddSeriesButton.Description = "";
            this.AddSeriesButton.DisabledIcon = null;
            this.AddSeriesButton.Dock = DockStyle.Bottom;
            this.AddSeriesButton.ForeColorGradient = Color.Empty;
            this.AddSeriesButton.Icon = null;
            this.AddSeriesButton.IconMouseDown = null;
            this.AddSeriesButton.IconMouseOver = null;
            this.AddSeriesButton.Id = null;
            this.AddSeriesButton.IgnoreSkin = false;
            this.AddSeriesButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.AddSeriesButton.Location = new Point(0, 260);
            this.AddSeriesButton.Name = "m_buttonAddSeriesAndObject";
            this.AddSeriesButton.Orientation = Orientation.Horizontal;
            this.AddSeriesButton.ShowDialogIndicator = false;
            this.AddSeriesButton.ShowMenuIndicator = false;
            this.AddSeriesButton.ShowSettingsIndicator = false;
            this.AddSeriesButton.Size = new Size(324, 32);
            this.AddSeriesButton.Style = ButtonStyles.Flat;
            this.AddSeriesButton.TabIndex = 30;
            this.AddSeriesButton.Text = "Add Series...";
            this.AddSeriesButton.TextAlign = ContentAlignment.MiddleRight;
            this.AddSeriesButton.TextAntiAlias = false;
            this.AddSeriesButton.TextOffset = 0;
            this.AddSeriesButton.UseOverline = false;
            this.AddSeriesButton.UseRightLine = false;
            this.AddSeriesButton.UseVisualStyleBackColor = false;
            this.AddSeriesButton.Visible = false;
            this.AddSeriesButton.Click += this.OnAddSeriesButtonClick;
            this.panel1.Advanced3DBorder = false;
            this.panel1.BackColor = Color.FromArgb(233, 229, 224);
            this.panel1.BackColorGradient = Color.White;
            this.panel1.BottomBorder = false;
            this.panel1.Controls.Add(this.SearchTextBox);
            this.panel1.Controls.Add(this.groupComboBox);
            this.panel1.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.panel1.IgnoreSkin = false;
            this.panel1.IsCurrent = false;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "m_panelTopBrand";
            this.panel1.NeedPaintDeepness = false;
            this.panel1.Size = new Size(324, 54);
            this.panel1.TabIndex = 28;
            this.panel1.TopBorder = false;
            this.panel1.UseGradient = false;
            this.groupComboBox.BackColor = Color.FromArgb(215, 215, 215);
            this.groupComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.groupComboBox.DrawText = true;
            this.groupComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.groupComboBox.FlatStyle = FlatStyle.Flat;
            this.groupComboBox.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.groupComboBox.ItemImageShift = 0;
            this.groupComboBox.ItemTextShift = 0f;
            this.groupComboBox.Location = new Point(8, 3);
            this.groupComboBox.Name = "m_comboBoxGroup";
            this.groupComboBox.Size = new Size(204, 21);
            this.groupComboBox.TabIndex = 0;
            this.groupComboBox.SelectedIndexChanged += this.OnGroupComboBoxSelectedIndexChanged;
            this.databaseTreeView.BackColor = Color.FromArgb(250, 250, 250);
            this.databaseTreeView.BorderStyle = BorderStyle.None;
            this.databaseTreeView.Dock = DockStyle.Fill;
            this.databaseTreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.databaseTreeView.FullRowSelect = true;
            this.databaseTreeView.HotTracking = true;
            this.databaseTreeView.ImageIndex = 0;
            this.databaseTreeView.IntergartionToolHighlightMode = false;
            this.databaseTreeView.Location = new Point(0, 54);
            this.databaseTreeView.Name = "m_databaseTreeView";
            this.databaseTreeView.SelectedImageIndex = 0;
            this.databaseTreeView.Size = new Size(324, 206);
            this.databaseTreeView.SkipDrametroDatabase = false;
            this.databaseTreeView.SkipSaniDatabase = false;
            this.databaseTreeView.TabIndex = 29;
            this.databaseTreeView.AfterSelect += this.OnDatabaseTreeViewAfterSelect;
            this.SearchTextBox.BackColor = Color.FromArgb(215, 215, 215);
            this.SearchTextBox.BackgroundImageLayout = ImageLayout.None;
            this.SearchTextBox.Location = new Point(8, 29);
            this.SearchTextBox.Name = "m_searchTextBoxControl";
            this.SearchTextBox.Size = new Size(204, 20);
            this.SearchTextBox.TabIndex = 1;
            this.SearchTextBox.AutocompleteItemSelected += this.OnAutocompleteItemSelected;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.databaseTreeView);
            base.Controls.Add(this.AddSeriesButton);
            base.Controls.Add(this.panel1);
            base.Name = "DatabaseNavigation";
            base.Size = new Size(324, 292);
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Raised after each tree selection, once the add-series button has been updated.
        /// </summary>
        public event TreeViewEventHandler AfterSelect;

        /// <summary>
        /// Raised when the add-series button is clicked; the button is visible only while a
        /// writable database is selected.
        /// </summary>
        public event EventHandler ButtonAddSeriesAndObjectClick;

        private IContainer components;

        /// <summary>
        /// Internal, so other classes in the assembly can reach it; within this class, Visible is
        /// set only through UpdateSelectionState.
        /// </summary>
        internal AdvancedButton AddSeriesButton;

        private DatabaseTreeView databaseTreeView;

        private AdvancedPanel panel1;

        private AdvancedComboBox groupComboBox;

        internal SearchTextBoxControl SearchTextBox;

        /// <summary>
        /// Starts at WithoutIdm and is written only by ChangeNavigationMode; OnLoad, RefreshTree,
        /// RefreshAutocompleteList and ApplyGroupSelection read it.
        /// </summary>
        private Phase currentPhase = Phase.WithoutIdm;
    }
}
