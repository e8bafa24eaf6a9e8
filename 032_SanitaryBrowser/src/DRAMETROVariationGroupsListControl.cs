/*
 * Lists the variation groups of a Drametro database in a tree and the items of the selected group
 * in an image list, and edits both. ShowSanitaryDatabase runs database mode, optionally narrowed
 * to the groups attached to the current series. ShowDrametroObject runs object mode: it lists only
 * the groups one object uses and sets CurrDrametroObject, which later handlers test to choose the
 * database and the target of attach and detach. Tree selection feeds CreateListOfVariationItems,
 * and each quick-search box rebuilds its list on every text change. Copied groups and items sit in
 * static lists shared by all instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
    public partial class DrametroVariationGroupsListControl : UserControl
    {
        /// <summary>
        /// Hosted in the right-hand panel. Selection changes pass the chosen group to it while the
        /// dependent-objects button is checked, calling it through ?. since it may not exist.
        /// </summary>
        DrametroDependentObjectsListControl m_drametroSupportDependendObjectControl;
        /// <summary>
        /// Set only after InitControls2 finishes without an exception, so a failed initialisation
        /// is tried again on the next ShowSanitaryDatabase or ShowDrametroObject call.
        /// </summary>
        bool IsControlInitialied = false;
        /// <summary>
        /// True while InitVariationItemListControl refills the view-mode combo box, so the
        /// SelectedIndexChanged handler that this triggers returns at once instead of rebuilding
        /// the item list.
        /// </summary>
        bool bIsLoadingViewModeType = false;

        #region private props

        /// <summary>
        /// Defaults to true, and database mode never changes it, so a control first shown through
        /// ShowSanitaryDatabase gets the dependent-objects panel. Once set to false it is never set
        /// back.
        /// </summary>
        bool SupportDependendObjects { get; set; } = true;
        #endregion

        /// <summary>
        /// The search boxes and the size-variation control are created in InitializeComponent, so
        /// their events can only be hooked after it. Icons, columns and the dependent-objects panel
        /// wait for InitControls2.
        /// </summary>
        public DrametroVariationGroupsListControl()
        {
            InitializeComponent();

            this.m_searchObjectTextBoxControlSearch.TextChanged += OnSearchChanged;
            this.m_searchObjectTextBoxControlSearchVariationItems.TextChanged += OnSearchChanged2;
            // Value changes in the size control are forwarded as SelectedVariationItemChanged, the
            // same event that item selection raises.
            this.m_drametroGeometryTransformationVariationControl.ValueChanged += GeometryTransformationVariationControl_ValueChanged;
        }

        /// <summary>
        /// The database whose groups are shown in database mode. Paste, group delete and series
        /// attach/detach use it even while an object is shown.
        /// </summary>
        private DrametroDatabase CurrDatabase { get; set; }
        /// <summary>
        /// Null when the series passed to ShowSanitaryDatabase is not a DrametroSanitarySeries.
        /// Series filtering and series attach/detach need it together with a checked filter button.
        /// </summary>
        private DrametroSanitarySeries CurrSeries { get;set;}
        /// <summary>
        /// Holds either the database's full variation map or, under the series filter, a new map of
        /// only the attached groups. RefreshVariationGroups repopulates the tree from it in
        /// database mode.
        /// </summary>
        private VariationPropertyMap MapVariationGroupsToShow { get; set; }
        /// <summary>
        /// Non-null means object mode. It is set by ShowDrametroObject and cleared by
        /// ShowSanitaryDatabase.
        /// </summary>
        private DrametroObject CurrDrametroObject { get; set; }
        /// <summary>
        /// Groups taken from the last tree selection change. GetSelectedVariationGroup and
        /// GetSelectedVariationGroups fall back to it when the tree reports no selection. It is
        /// null until the first selection event after each show call.
        /// </summary>
        private List<VariationProperty> SelectedVariationGroups { get; set; }
        /// <summary>
        /// While true, TextChanged from either search box is ignored. ClearSearch and ClearSearch2
        /// set it only for the moment they empty the text.
        /// </summary>
        public bool DissableQuickSearch { get; private set; }
        /// <summary>
        /// Raised with the first selected item, or null, when item selection changes. It is also
        /// raised with the edited item when the size control's value changes.
        /// </summary>
        public event EventHandler<VariationPropertyItem> SelectedVariationItemChanged;

        /// <summary>
        /// Builds one image list of 32x32 images, DPI-scaled, and uses it as both the small and the
        /// large list of the tree. The order of the Add calls fixes the indexes that the Name
        /// column's ImageGetter returns: 0 is the first image, 13 the fourteenth, 15 the sixteenth,
        /// 21 the padded Modify icon and 22 the padded image added last.
        /// </summary>
        void SetImageListIcons()
        {
            ImageList imgList = new ImageList
            {
                ImageSize = DpiCompensateHelper.CompensateDpi(new Size(32,32)),
                ColorDepth = ColorDepth.Depth32Bit
            };

            // A failing load jumps to the empty catch, so the images after it are not added and
            // the higher indexes may have no image. The list is still assigned below.
            try
            {
                imgList.Images.Add(SkinManager.GetImageById("LanlaNo\\plsNode.png"));
                imgList.Images.Add(SkinManager.GetImageById("LanlaNo\\wgsNode.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Brand_Nonpartner.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Brand_Nonpartner.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Series.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Series.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Series_New.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Series_New.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Brand_Partner.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Brand_Partner.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Brand_Restricted.png"));
                imgList.Images.Add(SkinManager.GetImageById("LanlaNo\\plsNode.png"));
                imgList.Images.Add(SkinManager.GetImageById("LanlaNo\\wgsNode.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Brand_Group_Nonpartner.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Brand_Nonpartner_UpdateAvailable.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Brand_Partner_UpdateAvailable.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Brand_Restricted_UpdateAvailable.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Series_Nonpartner.png"));
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Series_Nonpartner.png"));
                imgList.Images.Add(SkinManager.GetIconById("Main\\Animation360.ico", 32).ToBitmap());
                imgList.Images.Add(SkinManager.GetImageById("TileDBBrowser\\Series_Nonpartner.png"));

                // The 22-pixel icon is padded by 6 and the result becomes index 21, which the
                // ImageGetter returns for geometry transformation groups.
                var bmp = ImageUtil.AddPaddingToImage(SkinManager.GetIconById("Modifiers\\Modify.ico", 22).ToBitmap(), 6);

                imgList.Images.Add(bmp);
                // Added last, at index 22, which the ImageGetter returns for left/right groups.
                var bmplarge = ImageUtil.AddPaddingToImage(SkinManager.GetImageById(@"\LanlaNo\handLeft_v.jpg"), 4);
                imgList.Images.Add(bmplarge);
            }
            catch (Exception)
            {
            }

            // The same list serves both sizes, so the tree shows the same images in every view.
            this.m_treeListViewVariationGroup.SmallImageList = imgList;
            this.m_treeListViewVariationGroup.LargeImageList = imgList;
        }
        /// <summary>
        /// Initialises the control once: icons, the image list, the item-list view mode and combo
        /// box, and the dependent-objects control. The show methods call it every time, and the
        /// flag test returns at once after a successful run.
        /// </summary>
        public void InitControls2()
        {
            if (this.IsControlInitialied == true) return;
            try
            {
                SetIcons();

                this.SetImageListIcons();
                // InitViewMode must run before SetDetailsView, which clears the image lists that
                // InitViewMode creates. InitVariationItemListControl then selects the THUMBNAILS
                // entry that matches this view, without triggering a rebuild.
                InitViewMode();
                SetDetailsView(false);
                InitVariationItemListControl();

                // This is read once, during the first initialisation. ShowDrametroObject clears it
                // before calling InitControls2, so in object mode the dependent-objects control is
                // never created and its field stays null.
                if (SupportDependendObjects)
                {
                    m_drametroSupportDependendObjectControl = new DrametroDependentObjectsListControl();
                    m_panelRightDependendObjects.Controls.Add(m_drametroSupportDependendObjectControl);
                    m_drametroSupportDependendObjectControl.Dock = DockStyle.Fill;
                }

                // Reached only when every step above succeeded.
                this.IsControlInitialied = true;
            }
            catch (Exception ex)
            {
                // Errors are reported, not rethrown, so the show method that called this carries
                // on with a partly set up control.
                ErrorManager.Report("DRAMETROVariationGroupsControl::InitControls()", ex);
            }
        }

        /// <summary>
        /// Loads button icons and menu images from the skin and applies the shared context-menu
        /// style to both menus. The menu images are icons converted with ToBitmap.
        /// </summary>
        void SetIcons()
        {
            this.m_pritezaButtonAddVariationGroup.Icon = SkinManager.GetIconById("Main\\AddTemplate.ico");
            this.m_pritezaButtonDelete.Icon = SkinManager.GetIconById("Main\\Delete.ico");
            this.m_pritezaButtonEditVariationGroup.Icon = SkinManager.GetIconById("Main\\EditFile_24.ico");
            this.m_buttonShowDependentObjects.Icon = SkinManager.GetIconById("RoomEditor\\Objects_Library.ico", 24);

            this.m_buttonFilteredSeriesVariationGroup.Icon = SkinManager.GetIconById("Main\\Filter.ico");

            this.m_menuItemCreateVariationItem.Image = SkinManager.GetIconById("\\Menu\\AddPage.ico").ToBitmap();
            this.m_menuItemPasteVariationItem.Image = SkinManager.GetIconById("\\Menu\\paste.ico").ToBitmap();
            this.m_menuItemCopyVariationItem.Image = SkinManager.GetIconById("\\Menu\\copy.ico").ToBitmap();
            this.m_menuItemDeleteVariationItem.Image = SkinManager.GetIconById("\\Menu\\delete_small.ico").ToBitmap();
            this.m_menuItemVariationItemProperties.Image = SkinManager.GetIconById("\\Menu\\properties.ico").ToBitmap();

            this.m_menuItemAddVariationGroup.Image = SkinManager.GetIconById("\\Menu\\AddPage.ico").ToBitmap();
            this.m_menuItemPasteVariationGroup.Image = SkinManager.GetIconById("\\Menu\\paste.ico").ToBitmap();
            this.m_menuItemCopyVariationGroup.Image = SkinManager.GetIconById("\\Menu\\copy.ico").ToBitmap();
            this.m_menuItemDeleteVariationGroup.Image = SkinManager.GetIconById("\\Menu\\delete_small.ico").ToBitmap();
            this.m_menuItemPropertiesVariationGroup.Image = SkinManager.GetIconById("\\Menu\\properties.ico").ToBitmap();

            ContextMenuRenderer.SetContextMenuStyle(m_contextMenuStripFeature);
            ContextMenuRenderer.SetContextMenuStyle(contextMenuStripVariationItems);
        }

        /// <summary>
        /// Hides the row with the group search box, the root-variation check box and the buttons.
        /// Their handlers stay wired.
        /// </summary>
        public void HideTopPanel()
        {
            m_panelTop.Visible = false;
        }
        /// <summary>
        /// Fills the view-mode combo box with the two resource strings and selects THUMBNAILS, or
        /// the first entry if THUMBNAILS is not found.
        /// </summary>
        void InitVariationItemListControl()
        {
            this.bIsLoadingViewModeType = true;
            this.m_comboBoxViewMode.BeginUpdate();
            this.m_comboBoxViewMode.Items.Clear();
            this.m_comboBoxViewMode.Items.AddRange(new object[] { DrametroResourceStrings.THUMBNAILS, DrametroResourceStrings.DETAILS });

            int iIndex = this.m_comboBoxViewMode.Items.IndexOf(DrametroResourceStrings.THUMBNAILS);
            // IndexOf returns -1 when the string is absent, and falling back to 0 keeps
            // SelectedIndex valid.
            if (iIndex == -1) iIndex = 0;

            this.m_comboBoxViewMode.SelectedIndex = iIndex;
            this.m_comboBoxViewMode.EndUpdate();
            // Cleared after EndUpdate, so later user changes of the combo box rebuild the item
            // list again.
            this.bIsLoadingViewModeType = false;
        }
        /// <summary>
        /// Shows the right-hand panel when the button's Checked value, as read in this handler, is
        /// false, and hides it when that value is true. The panel starts hidden in the designer.
        /// </summary>
        private void OnShowDependentObjectsClick(object sender, EventArgs e)
        {
            m_panelRightDependendObjects.Visible = !m_buttonShowDependentObjects.Checked;
        }

        /// <summary>
        /// Database mode. Resets the selection and object mode, clears both searches, initialises
        /// on first use and empties the item list, then loads the database and fills the tree. It
        /// must be called before actions that use CurrDatabase.
        /// </summary>
        public void ShowSanitaryDatabase( ISanitaryDatabase pDatabase, ISanitarySeries pSeries)
        {
            // Clearing CurrDrametroObject is what switches the handlers back to database mode.
            SelectedVariationGroups = null;
            CurrDrametroObject = null;
            ClearSearch();
            ClearSearch2();
            this.InitControls2(); // es passiert nix, wenn es bereits initialsiert ist
            DrametroDatabase drametro_db = pDatabase as DrametroDatabase;

            this.m_imageListViewVariationItems.StopThread();
            m_imageListViewVariationItems.Clear();

            this.m_imageListViewVariationItems.Refresh();

            // A database that is not an DrametroDatabase leaves an empty tree. CurrDatabase keeps its
            // previous value in that case.
            if (drametro_db == null)
            {
                m_treeListViewVariationGroup.Clear();
                MapVariationGroupsToShow = null;

                return;
            }
            else
            {
                CurrDatabase = drametro_db;
                // LoadDatabase runs before Variations is read below, so the map is taken from the
                // loaded data.
                CurrDatabase.DrametroDb.LoadDatabase();

                CurrSeries = pSeries as DrametroSanitarySeries;
                // Columns are rebuilt on every show, and CreateColumnsVariationGroupItems removes
                // the old ones first.
                this.CreateColumnsVariationGroupItems();
                
                // The full map assigned here is replaced at once by
                // CreateMapOfCompatibleVariationItems when the series filter applies.
                MapVariationGroupsToShow = drametro_db.DrametroDb.Variations;
                CreateMapOfCompatibleVariationItems();
                PopulateVariationGroups(MapVariationGroupsToShow);
            }
        }
        /// <summary>
        /// Chooses what the tree lists in database mode. With a series and the filter button
        /// checked, it keeps each database group that some attachment of the series' VarObject
        /// points to, compared with ==, and stops at the first match per group. Otherwise it uses
        /// the whole database map. Example: database groups A, B and C with series attachments to C
        /// and A give a map of A and C, in the order the database map yields them. CurrDatabase
        /// must be set.
        /// </summary>
        void CreateMapOfCompatibleVariationItems()
        {
            if (CurrSeries != null && m_buttonFilteredSeriesVariationGroup.Checked)
            {
                MapVariationGroupsToShow = new VariationPropertyMap();
                foreach (VariationProperty prop in CurrDatabase.DrametroDb.Variations.Values)
                {
                    foreach (HatVariation hatVariation in CurrSeries.VarObject.Variations)
                    {
                        if (prop == hatVariation.Variation)
                        {
                            MapVariationGroupsToShow.Add(prop);
                            break;
                        }
                    }
                }
            }
            else
            {
                MapVariationGroupsToShow = CurrDatabase.DrametroDb.Variations;
            }
        }
        /// <summary>
        /// Click handler of the filter button. It rebuilds the map from the button's current
        /// Checked state and repopulates the tree with nothing selected.
        /// </summary>
        private void VariationGroupUserGroupSelectedIndexChanged(object sender, EventArgs e)
        {
            this.CreateMapOfCompatibleVariationItems();

            RefreshVariationGroups(null);
        }

        /// <summary>
        /// Change tracker passed in by ShowDrametroObject. When it is set, its SceneObjectMofified
        /// flag is raised after this control changes or saves the object's attachments. A null
        /// tracker is simply skipped.
        /// </summary>
        DrametroObjectChangeTracker DrametroObjectModifiedProperties { get; set; }

        /// <summary>
        /// Object mode: the panel lists only groups used by the given object. CurrDrametroObject being
        /// non-null is what every later action uses to tell this mode from database mode.
        /// </summary>
        internal void ShowDrametroObject( DrametroObject drametro_obj, DrametroObjectChangeTracker modifiedProperties)
        {
            ClearSearch();
            ClearSearch2();

            SupportDependendObjects = false;

            this.InitControls2(); // es passiert nix, wenn es bereits initialsiert ist

            // Stored before the null check below, so a null object still replaces the previous
            // tracker.
            DrametroObjectModifiedProperties = modifiedProperties;

            // Cleared so the fallbacks in GetSelectedVariationGroup and GetSelectedVariationGroups
            // do not return groups of the previous object.
            SelectedVariationGroups = null;

            // Object mode stacks the tree above the item panel instead of beside it. The tree and
            // the splitter dock to the top, and the tree is 250 pixels high after DPI scaling.
            this.m_treeListViewVariationGroup.Dock = DockStyle.Top;
            this.splitterLeft.Dock = DockStyle.Top;

            this.m_treeListViewVariationGroup.Height = DpiCompensateHelper.CompensateDpi(250);

            // A null object empties the tree but leaves CurrDrametroObject at its earlier value,
            // so the handlers keep acting in whatever mode was active before.
            if (drametro_obj == null)
            {
                m_treeListViewVariationGroup.Clear();

                return;
            }

            CurrDrametroObject = drametro_obj;
            CreateColumnsVariationGroupItems();
            ShowObjectVariations(drametro_obj);
        }
        /// <summary>
        /// Defines the tree. Children come from VariantNode.Children, and a node can expand when it
        /// has at least one child, with a placeholder counting as one. Six columns read the node's
        /// fields, and the existing columns are removed first, so repeated calls leave a single
        /// set.
        /// </summary>
        void CreateColumnsVariationGroupItems()
        {
            this.m_treeListViewVariationGroup.CanExpandGetter = delegate (object x) { return (x as VariantNode).Children.Count > 0; };
            this.m_treeListViewVariationGroup.ChildrenGetter = delegate (object x) { return (x as VariantNode).Children; };

            OLVColumn MerkmalID_Column = new OLVColumn("Merkmal_ID", "Merkmal_ID")
            {
                AspectGetter = delegate (object x) { return (x as VariantNode)?.Merkmal_ID; }
            };
            MerkmalID_Column.Width = DpiCompensateHelper.CompensateDpi(50);

            OLVColumn MerkmalName_Column = new OLVColumn("Name", "Name")
            {
                AspectGetter = delegate (object x) { return (x as VariantNode)?.DisplayName; }
            };
            MerkmalName_Column.Width = DpiCompensateHelper.CompensateDpi(250);
            MerkmalName_Column.CellPadding = new Rectangle(5, 5, 5, 5);
            // Chooses the row image by the node's group type, as an index into the list built by
            // SetImageListIcons. It returns 13 for OptionalBaugruppeVariation, 21 for
            // GeometryTransformationVariation, 22 for LeftRightVariation, 0 for other groups and
            // 15 for an object that is not a VariantNode.
            MerkmalName_Column.ImageGetter = delegate (object x)
            {
                VariantNode tmp_Node = x as VariantNode;
                if (tmp_Node == null) { return 15; }
                if (tmp_Node.VariationProperty is OptionalBaugruppeVariation)
                {
                    return 13;
                }
                else if (tmp_Node.VariationProperty is GeometryTransformationVariation)
                {
                    return 21;
                }
                else if (tmp_Node.VariationProperty is LeftRightVariation)
                {
                    return 22;
                }
                return 0;
            };

            OLVColumn MerkmalVersion_Column = new OLVColumn("Version", "Version");
            MerkmalVersion_Column.Width = DpiCompensateHelper.CompensateDpi(60);
            MerkmalVersion_Column.AspectGetter = delegate (object x) { return (x as VariantNode)?.Version; };

            OLVColumn MerkmalSecondaryColumn = new OLVColumn("Secondary", "Secondary");

            MerkmalSecondaryColumn.Width = DpiCompensateHelper.CompensateDpi(60);
            MerkmalSecondaryColumn.AspectGetter = delegate (object x) { return (x as VariantNode)?.Secondary; };

            OLVColumn CountItemsColumn = new OLVColumn("Count", "CountItems");
            CountItemsColumn.AspectGetter = delegate (object x) { return (x as VariantNode)?.CountItems; };

            OLVColumn geometriegruppeColumn = new OLVColumn("Geometriegruppe", "Geometriegruppe")
            {
                AspectGetter = delegate(object x) { return (x as VariantNode)?.GeometryGroup; }
            };
            geometriegruppeColumn.Width = DpiCompensateHelper.CompensateDpi(190);

            // The order of the Add calls is the column order: Name, then Merkmal_ID, Version,
            // Geometriegruppe, Secondary and Count.
            m_treeListViewVariationGroup.Columns.Clear();
            this.m_treeListViewVariationGroup.Columns.Add(MerkmalName_Column);
            this.m_treeListViewVariationGroup.Columns.Add(MerkmalID_Column);
            this.m_treeListViewVariationGroup.Columns.Add(MerkmalVersion_Column);
            this.m_treeListViewVariationGroup.Columns.Add(geometriegruppeColumn);
            this.m_treeListViewVariationGroup.Columns.Add(MerkmalSecondaryColumn);
            this.m_treeListViewVariationGroup.Columns.Add(CountItemsColumn);
        }
        /// <summary>
        /// Object mode source. Collects each distinct group referenced by the object's items, keyed
        /// by MerkmalsID and Version. Example: items from groups ADJ/1, ADJ/1 and GL/2 give a map
        /// of ADJ/1 and GL/2. The map then passes through PopulateVariationGroups, so the group
        /// search and the root-variation filter still apply, and nothing is preselected.
        /// </summary>
        public void ShowObjectVariations(DrametroObject pDrametroObject)
        {
            VariationPropertyMap lstVariationProps = new VariationPropertyMap();

            foreach (VariationPropertyItem variationPropertyItem in pDrametroObject.AllVariationsItems)
            {
                if (lstVariationProps.Contains(variationPropertyItem.VariationProperty.MerkmalsID, variationPropertyItem.VariationProperty.Version) == false)
                {
                    lstVariationProps.Add(variationPropertyItem.VariationProperty);
                }
            }
            PopulateVariationGroups(lstVariationProps);
        }

        /// <summary>
        /// In object mode the argument is ignored and the tree is rebuilt from the object. In
        /// database mode the tree is rebuilt from MapVariationGroupsToShow and the given group is
        /// selected. With neither an object nor a map, nothing happens.
        /// </summary>
        public void RefreshVariationGroups(VariationProperty SelectedVariationGroup = null)
        {
            if (CurrDrametroObject != null)
            {
                ShowObjectVariations(CurrDrametroObject);
                return;
            }

            if (MapVariationGroupsToShow != null)
            {
                PopulateVariationGroups(MapVariationGroupsToShow, SelectedVariationGroup);
            }
        }

        /// <summary>
        /// Replaces the tree roots with one node per group that passes two filters. When the
        /// root-variation check box is checked, every group marked IsSecondary is dropped. A
        /// non-empty group search keeps only groups whose version, description or Geometriegruppe
        /// contains the text. If the node of SelectedVariationGroup survives the filters, it is
        /// selected and scrolled into view.
        /// </summary>
        public void PopulateVariationGroups(VariationPropertyMap pMapVariationsToShow, VariationProperty SelectedVariationGroup = null)
        {
            if (pMapVariationsToShow == null) return;

            ICollection values = pMapVariationsToShow.Values;
            List<VariantNode> lstVarProps = new List<VariantNode>();

            // The search text is trimmed and lower-cased once, and each field is lower-cased
            // before the Contains test, so matching ignores case. Example: the search ' Adj '
            // becomes 'adj' and matches the version 'ADJ-2'.
            string sFilterText = m_searchObjectTextBoxControlSearch.Text.ToLower(CultureInfo.InvariantCulture).Trim();

            VariantNode selectedTreeNode = null;

            foreach (VariationProperty varProp in values)
            {
                if (this.m_checkBoxShowSecondary.Checked == true)
                {
                    if (varProp.IsSecondary == true) continue;
                }

                // The text searched is Description, falling back to InternalDescription and then
                // to an empty string, while the node shows InternalDescription. A group can
                // therefore match on a description that its row does not display.
                string sInternalDescription = varProp.Description;
                if (string.IsNullOrEmpty(sInternalDescription) == true)
                    sInternalDescription = varProp.InternalDescription;
                if (string.IsNullOrEmpty(sInternalDescription) == true)
                    sInternalDescription = "";

                VariantNode pRootTreeNode = null;
                var sQuickSearch = sFilterText;

                // Both branches create the same node; the search only decides whether the group is
                // skipped.
                if (!string.IsNullOrEmpty(sQuickSearch))
                {
                    bool bVersionMatch = varProp?.Version != null && varProp.Version.ToLower().Contains(sFilterText);
                    bool bNameMatch = sInternalDescription.ToLower().Contains(sFilterText);
                    bool bGeometriegruppeMatch = varProp?.Geometriegruppe != null && varProp.Geometriegruppe.ToLower().Contains(sFilterText);
                    if (!bVersionMatch && !bNameMatch && !bGeometriegruppeMatch)
                    {
                        continue;
                    }
                    pRootTreeNode = CreateTreeNodeByVariationProp(varProp);
                }
                else
                {
                    pRootTreeNode = CreateTreeNodeByVariationProp(varProp);
                }

                // Compared with ==, so the group passed in must be the instance held in the map
                // for it to be selected.
                if (SelectedVariationGroup == varProp)
                    selectedTreeNode = pRootTreeNode;

                lstVarProps.Add(pRootTreeNode);
            }

            // Setting Roots replaces the whole tree, so expanded branches and the previous
            // selection are lost.
            this.m_treeListViewVariationGroup.Roots = lstVarProps;

            if (selectedTreeNode != null)
            {
                this.m_treeListViewVariationGroup.SelectedObject = selectedTreeNode;
                this.m_treeListViewVariationGroup.EnsureModelVisible(selectedTreeNode);
            }
        }
        /// <summary>
        /// Makes a tree node for one group with its ID, internal description and version. It adds a
        /// check mark when the group IsSecondary, and the item count as text, which is "0" for an
        /// empty group.
        /// </summary>
        private VariantNode CreateTreeNodeByVariationProp(VariationProperty varProp)
        {
            string Count = "";
            if ((varProp.Values.Count > 0))
            {
                Count = varProp.Values.Count.ToString();
            }

            string isSecondary = "";
            if (varProp.IsSecondary == true)
            {
                isSecondary = "✔️";
            }

            VariantNode pRootTreeNode = new VariantNode(varProp.MerkmalsID, varProp.InternalDescription, varProp.Version, isSecondary, varProp.Values.Count.ToString());
            pRootTreeNode.VariationProperty = varProp;

            // A group whose Secondary is set gets one placeholder child named TEMP_CHILD, so the
            // tree shows it as expandable. The Expanding handler swaps the placeholder for real
            // nodes on the first expansion.
            if (varProp.Secondary != null)
            {
                VariantNode pTempTreeNode = new VariantNode("-", "TEMP_CHILD", "-", "-", "-");
                pTempTreeNode.Parent = pRootTreeNode;
                pRootTreeNode.Children.Add(pTempTreeNode);
            }

            return pRootTreeNode;
        }
        /// <summary>
        /// Fills a node on its first expansion. When the node's only child is the TEMP_CHILD
        /// placeholder, the placeholder is removed and one node is added for each distinct
        /// secondary group referenced by the group's items. Example: items pointing to S1, S1 and
        /// S2 give the children S1 and S2. A child gets its own placeholder if its group has a
        /// Secondary, so deeper levels load the same way.
        /// </summary>
        private void m_treeListViewVariationGroup_Expanding(object sender, TreeBranchExpandingEventArgs e)
        {
            VariantNode expandedNode = e.Model as VariantNode;

            // Any other child count means the node is already filled, so the expansion proceeds
            // unchanged. If no item has a secondary, the node is left with no children once the
            // placeholder is gone.
            if (expandedNode.Children.Count == 1)
            {
                if (expandedNode.Children.FirstOrDefault()?.DisplayName == "TEMP_CHILD")
                {
                    expandedNode.Children.Clear();
                    // Tracks the groups already added, so items that share a secondary group yield
                    // one child.
                    List<VariationProperty> lstKeySecondarys = new List<VariationProperty>();

                    foreach (VariationPropertyItem item in expandedNode.VariationProperty.Values.Values)
                    {
                        if (item.Secondary != null)
                        {
                            if (item.Secondary?.VariationProperty != null)
                            {
                                if (!lstKeySecondarys.Contains(item.Secondary?.VariationProperty))
                                {
                                    VariantNode pTempTreeNode = CreateTreeNodeByVariationProp(item.Secondary?.VariationProperty);
                                    expandedNode.Children.Add(pTempTreeNode);
                                    lstKeySecondarys.Add(item.Secondary?.VariationProperty);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// nimmt auch mehrer objekte aus der Treeliste enthgegen und packt diese als SelectedVariationGroup in SelectedVariationGroups hinzu
        /// von daraus wird dann die rechte seite aufgebaut
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VariationGroupListObjectSelectedChanged(object sender, EventArgs e)
        {
            // A new list is made on each change, so GetSelectedVariationGroup and
            // GetSelectedVariationGroups later see the latest selection even after the tree loses
            // it.
            SelectedVariationGroups = new List<VariationProperty>();
            // SelectedObjects is checked first so that all selected rows are taken. SelectedObject
            // is only a fallback when that collection is empty.
            if (this.m_treeListViewVariationGroup.SelectedObjects.Count > 0)
            {
                foreach (var item in this.m_treeListViewVariationGroup.SelectedObjects)
                {
                    VariationProperty varProp = (item as VariantNode)?.VariationProperty;
                    if (varProp != null)
                    {
                        SelectedVariationGroups.Add(varProp);
                    }
                }
            }
            else if (this.m_treeListViewVariationGroup.SelectedObject != null)
            {
                VariationProperty varProp = (this.m_treeListViewVariationGroup.SelectedObject as VariantNode)?.VariationProperty;
                if (varProp != null)
                {
                    SelectedVariationGroups.Add(varProp);
                }
            }
            

            // Only the first selected group drives the item list and the dependent-objects panel.
            VariationProperty selectedVariationGroup = SelectedVariationGroups.FirstOrDefault();


            using (new WaitCursor())
            {
                if (selectedVariationGroup != null)
                {
                    CreateListOfVariationItems(selectedVariationGroup);
                    if (this.m_buttonShowDependentObjects.Checked == true)
                    {
                        // Because of ?., the arguments, including CurrDatabase.DrametroDb, are not
                        // evaluated when the dependent-objects control was never created, as in
                        // object mode.
                        m_drametroSupportDependendObjectControl?.ShowVariationProperty(CurrDatabase.DrametroDb,selectedVariationGroup);
                    }
                    // Focus returns to the tree after the item list is rebuilt.
                    m_treeListViewVariationGroup.Focus();
                }
            }
        }
        /// <summary>
        /// CheckedChanged of the root-variation check box. It repopulates the tree with nothing
        /// selected, so the IsSecondary filter takes effect.
        /// </summary>
        private void VariationClearClick(object sender, EventArgs e)
        {
            RefreshVariationGroups(null);
        }


        /// <summary>
        /// Switches the item list between the two view entries, then rebuilds it for the tree's
        /// selected group. DETAILS sets ImageListViewMode.Both and calls ZoomOut, while THUMBNAILS
        /// sets ImageListViewMode.Details. The text is compared with the resource strings, so an
        /// entry matching neither only triggers the rebuild.
        /// </summary>
        private void comboBoxViewMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bIsLoadingViewModeType == true) return;
            if (this.m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.DETAILS)
            {
                SetDetailsView(true);
                m_imageListViewVariationItems.ZoomOut();
            }
            else if (this.m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.THUMBNAILS)
            {
                SetDetailsView(false);
            }

            // Only the single selected tree node is read here.
            VariantNode selectedVariationGroup = this.m_treeListViewVariationGroup.SelectedObject as VariantNode;
            using (new WaitCursor())
            {
                if (selectedVariationGroup != null)
                {
                    CreateListOfVariationItems(selectedVariationGroup.VariationProperty);
                }
            }
        }
        /// <summary>
        /// Creates the item list's image lists: large images of 120x120 at 24-bit depth and small
        /// ones of 80x80, both DPI-scaled. The both-mode size is 40 wide, unscaled, by 40 high,
        /// DPI-scaled. Row headers are hidden.
        /// </summary>
        private void InitViewMode()
        {
            m_imageListViewVariationItems.ViewMode = ImageListViewMode.Details;
            m_imageListViewVariationItems.LargeImgList = new ImageList();
            m_imageListViewVariationItems.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
            m_imageListViewVariationItems.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            m_imageListViewVariationItems.SmallImgList = new ImageList
            {
                ImageSize = DpiCompensateHelper.CompensateDpi(new Size(80, 80))
            };
            m_imageListViewVariationItems.SizeImageOfBothMode = new Size(40, DpiCompensateHelper.CompensateDpi(40));
            m_imageListViewVariationItems.InitStandardImages();

            m_imageListViewVariationItems.SetRowHeadersVisibility(false);
        }
        /// <summary>
        /// With true, the list uses ImageListViewMode.Both with the detail columns from
        /// CreateColumnsVariationItems. With false, it uses ImageListViewMode.Details with its
        /// images and items cleared. Callers rebuild the items afterwards, as
        /// comboBoxViewMode_SelectedIndexChanged does.
        /// </summary>
        public void SetDetailsView(bool bDetails)
        {
            if (bDetails == true)
            {
                m_imageListViewVariationItems.ViewMode = ImageListViewMode.Both;
                m_imageListViewVariationItems.SmallImgList.Images.Clear();
                m_imageListViewVariationItems.SmallImgList = m_imageListViewVariationItems.LargeImgList;
                m_imageListViewVariationItems.LargeImgList.Images.Clear();
                CreateColumnsVariationItems();
            }
            else
            {
                m_imageListViewVariationItems.LargeImgList.Images.Clear();
                m_imageListViewVariationItems.SmallImgList.Images.Clear();

                m_imageListViewVariationItems.Items.Clear();

                m_imageListViewVariationItems.ViewMode = ImageListViewMode.Details;
            }
        }
        /// <summary>
        /// Builds ten read-only, automatically sortable columns for the details view. Their order
        /// is Code, Name, Auswahl, Key, Wert_UG, Wert_OG, Intervall, Standardwert, Secondary and
        /// Geometrygroup. It must match the order in which ListAddItem fills a tile's text and
        /// sub-items.
        /// </summary>
        void CreateColumnsVariationItems()
        {
            DataGridViewColumn colVariationModusName = new DataGridViewColumn
            {
                HeaderText = FrameworkStrings.NAME,
                Name = "Name",
                Tag = "Name"
            };

            DataGridViewColumn colVariationModusCode = new DataGridViewColumn
            {
                HeaderText = "Code",
                Name = "Code",
                Tag = "Code"
            };

            DataGridViewColumn colVariationModusAuswahl = new DataGridViewColumn
            {
                HeaderText = "Auswahl",
                Name = "Auswahl",
                Tag = "Auswahl"
            };

            DataGridViewColumn colVariationModusKey = new DataGridViewColumn
            {
                HeaderText = "Key",
                Name = "AuspraegungKey",
                Tag = "AuspraegungKey"
            };

            DataGridViewColumn colVariationModusOG = new DataGridViewColumn
            {
                HeaderText = "Wert_OG",
                Name = "Wert_OG",
                Tag = "Wert_OG"
            };

            DataGridViewColumn colVariationModusUG = new DataGridViewColumn
            {
                HeaderText = "Wert_UG",
                Name = "Wert_UG",
                Tag = "Wert_UG"
            };

            DataGridViewColumn colVariationModusIntervall = new DataGridViewColumn
            {
                HeaderText = "Intervall",
                Name = "Intervall",
                Tag = "Intervall"
            };

            DataGridViewColumn colVariationModusStandadrwert = new DataGridViewColumn
            {
                HeaderText = "Standardwert",
                Name = "Standardwert",
                Tag = "Standardwert"
            };

            DataGridViewColumn colVariationModusSecondary = new DataGridViewColumn
            {
                HeaderText = "Secondary",
                Name = "Secondary",
                Tag = "Secondary"
            };

            DataGridViewColumn colVariationModusGeometrygroup = new DataGridViewColumn
            {
                HeaderText = "Geometrygroup",
                Name = "Geometrygroup",
                Tag = "Geometrygroup"
            };

            List<DataGridViewColumn> colVarList = new List<DataGridViewColumn>
            {
                colVariationModusCode,
                colVariationModusName,
                colVariationModusAuswahl,
                colVariationModusKey,
                colVariationModusUG,
                colVariationModusOG,
                colVariationModusIntervall,
                colVariationModusStandadrwert,
                colVariationModusSecondary,
                colVariationModusGeometrygroup
            };

            foreach (DataGridViewColumn column in colVarList)
            {
                column.ReadOnly = true;
                column.SortMode = DataGridViewColumnSortMode.Automatic;
            }

            m_imageListViewVariationItems.SetDataGridViewColumns(colVarList, false);
        }

        /// <summary>
        /// Fills one tile. The code name becomes the text and the item itself goes into Tag, where
        /// every handler reads the selected item back. Nine sub-items follow, matching columns two
        /// to ten of CreateColumnsVariationItems.
        /// </summary>
        void ListAddItem(ImageListViewItem pTile, VariationPropertyItem pVariationItem)
        {
            // Sub-items are cleared first, so a reused tile does not keep old values.
            pTile.SubItems.Clear();
            pTile.Text = pVariationItem.CodeName;
            pTile.Tag = pVariationItem;
            pTile.SubItems.Add(pVariationItem.InternalDescription);
            pTile.SubItems.Add(pVariationItem.InternalAuswahl?.ToString());
            pTile.SubItems.Add(pVariationItem.Key.ToString());

            // When GetGeometryTransformationVariationItem returns null, the four empty strings
            // keep Secondary and Geometrygroup in their own columns.
            GeometryTransformationVariationItem item = pVariationItem.GetGeometryTransformationVariationItem();

            if (item != null)
            {
                pTile.SubItems.Add(item.Wert_UG.ToString());
                pTile.SubItems.Add(item.Wert_OG.ToString());
                pTile.SubItems.Add(item.Intervall.ToString());
                pTile.SubItems.Add(item.Standardwert.ToString());
            }
            else
            {
                pTile.SubItems.Add("");
                pTile.SubItems.Add("");
                pTile.SubItems.Add("");
                pTile.SubItems.Add("");
            }

            // The Secondary column joins the linked group's ID and version with the linked item's
            // code. Example: group GL, version 3 and code 5 give "GL; Version: 3; Code:5". Items
            // without a secondary get an empty string.
            string sSecondaryKey = "";
            if (pVariationItem.Secondary != null)
            {
                VariationProperty varProp = pVariationItem.Secondary.VariationProperty;
                sSecondaryKey = varProp.MerkmalsID + "; Version: " + varProp.Version + "; Code:" + pVariationItem.Secondary.Code;
            }
            pTile.SubItems.Add(sSecondaryKey);
            string geometry = "";
            // Only a MaterialVariationItem whose group is a MaterialVariation yields a
            // Geometriegruppe; any other item adds null.
            geometry = ((pVariationItem as MaterialVariationItem)?.VariationProperty as MaterialVariation)?.Geometriegruppe;
            pTile.SubItems.Add(geometry);
        }

        /// <summary>
        /// Shared by the context-menu entry and the Add button.
        /// </summary>
        private void OnAddVariationGroup(object sender, EventArgs e)
        {
            AddVariationGroup();
        }
        /// <summary>
        /// Creates a group through the dialog and stores it in the database. In object mode it uses
        /// the object's database and also attaches the new group to the object with the object's
        /// NummernSchema, recalculates the object's variations and saves the object. In database
        /// mode it refreshes the tree with the new group selected.
        /// </summary>
        private void AddVariationGroup()
        {
            IDrametroDB drametro_db = CurrDatabase?.DrametroDb;
            if (CurrDrametroObject != null)
            {
                drametro_db = CurrDrametroObject.DB;
            }

            // Nothing happens when editing of the chosen database is blocked or no database is
            // known; the dialog is not opened.
            if (SanitaryHelpers.IsDrametroEditBlocked(drametro_db) == true) return;

            if (drametro_db == null)
            {
                return;
            }

            VariationProperty newVariationGroup = CreateVariationGroup(drametro_db, CurrDrametroObject, true, "ADJ");
            if (newVariationGroup == null)
            {
                return;
            }

            if (CurrDrametroObject != null && newVariationGroup != null)
            {
                HatVariation _hastVariation = new HatVariation(newVariationGroup, CurrDrametroObject.SceneObject.NummernSchema, 0, 0);
                CurrDrametroObject.SceneObject.Variations.Add(_hastVariation);
                // Variations are recalculated before UpdateVarObject2 saves the scene object, and
                // the tree is rebuilt from the recalculated object.
                CurrDrametroObject.CalculateAllVariations();
                DrametroDbService.Instance.UpdateVarObject2(CurrDrametroObject.DB, CurrDrametroObject.SceneObject);
                ShowObjectVariations(CurrDrametroObject);
                return;
            }

            RefreshVariationGroups(newVariationGroup);
        }
        /// <summary>
        /// Shows the group dialog, prefilled with a temporary MaterialVariation that carries
        /// sMerkmalsID, the next free version from the service and a default description. It then
        /// builds a group of the type that matches the characteristic the user picked, and returns
        /// null when the dialog is cancelled. With bAddToDatabase false the caller must store the
        /// group itself, which OnLinkToSecondaryVariationGroup does only after its item dialog
        /// succeeds.
        /// </summary>
        protected VariationProperty CreateVariationGroup(IDrametroDB drametro_db, DrametroObject drametroObject, bool bAddToDatabase = true, string sMerkmalsID = "ADJ")
        {
            VariationProperty newVariationGroup = null;
            VariationGroupForm variationGroupForm = new VariationGroupForm();

            MaterialVariation tmpVariation = new MaterialVariation();
            tmpVariation.MerkmalsID = sMerkmalsID;
            // The temporary group only supplies the ID for NextVariationGroupVersionIdFor and the
            // dialog's starting values. The group returned is a new instance that ApplyToVariation
            // fills.
            string sVersion = DrametroDbService.Instance.NextVariationGroupVersionIdFor(drametro_db, tmpVariation);
            tmpVariation.Version = sVersion;
            tmpVariation.InternalDescription = "New Variation Group (" + sVersion + ")";

            // With an object, the dialog edits a HatVariation that wraps the temporary group with
            // the object's NummernSchema; otherwise it edits the bare group.
            if (drametroObject != null)
            {
                HatVariation hatVariation = new HatVariation(tmpVariation, drametroObject.SceneObject.NummernSchema, 0, 0);
                variationGroupForm.LoadHatVariation(drametroObject.DB, hatVariation, true);
            }
            else
            {
                variationGroupForm.LoadVariation(drametro_db, tmpVariation, true);
            }

            if (variationGroupForm.ShowDialog(this) == DialogResult.OK)
            {
                string sCharacteristicId = variationGroupForm.GetSelectedCharacteristicId();

                // Characteristic IDs map to group types: ADJ, GL and FP to MaterialVariation; AV,
                // KG and VB to OptionalBaugruppeVariation; AT to LeftRightVariation; BR, HO and DP
                // to GeometryTransformationVariation. Any other ID leaves newVariationGroup null.
                if (sCharacteristicId == "ADJ" || sCharacteristicId == "GL" || sCharacteristicId == "FP")
                {
                    MaterialVariation materialVariation = new MaterialVariation();
                    variationGroupForm.ApplyToVariation(materialVariation);
                    newVariationGroup = materialVariation;
                }
                else if (sCharacteristicId == "AV" || sCharacteristicId == "KG" || sCharacteristicId == "VB")
                {
                    OptionalBaugruppeVariation optionalBaugruppeVariation = new OptionalBaugruppeVariation();
                    variationGroupForm.ApplyToVariation(optionalBaugruppeVariation);
                    newVariationGroup = optionalBaugruppeVariation;
                }
                else if (sCharacteristicId == "AT")
                {
                    LeftRightVariation leftRightVariation = new LeftRightVariation();
                    variationGroupForm.ApplyToVariation(leftRightVariation);
                    newVariationGroup = leftRightVariation;
                }
                else if (sCharacteristicId == "BR" || sCharacteristicId == "HO" || sCharacteristicId == "DP")
                {
                    GeometryTransformationVariation geometryTransformationVariation = new GeometryTransformationVariation();
                    variationGroupForm.ApplyToVariation(geometryTransformationVariation);
                    newVariationGroup = geometryTransformationVariation;
                }

                if (bAddToDatabase == true)
                {
                    DrametroDbService.Instance.AddVariationProperty(drametro_db, newVariationGroup);
                }
                return newVariationGroup;
            }

            return null;
        }

        /// <summary>
        /// Pastes the copied groups into CurrDatabase. An exception from the copy is shown as a
        /// message instead of escaping the menu handler.
        /// </summary>
        private void OnPasteVariationGroup(object sender, EventArgs e)
        {
            using (new WaitCursor(this))
            {
                try
                {
                    CreateNewLinkingVariationGroup();
                }
                catch (Exception ex)
                {
                    PritezaMessageBox.Show(ex.Message);
                }
            }
        }
        /// <summary>
        /// Replaces the shared copy list with the single selected group. With nothing selected the
        /// list ends up empty, and Paste is disabled at the next menu opening.
        /// </summary>
        private void OnCopyVariationGroup(object sender, EventArgs e)
        {
            CopyVariationProperty.Clear();
            VariationProperty selVarProps = (this.m_treeListViewVariationGroup.SelectedObject as VariantNode)?.VariationProperty;
            if (selVarProps != null)
            {
                CopyVariationProperty.Add(selVarProps);
            }
        }
        private void OnDeleteVariationGroup(object sender, EventArgs e)
        {
            DeleteVariationGroup();
        }
        private void OnSetItemAsDefault(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                SetItemAsDefault();
            }
        }
        /// <summary>
        /// Makes the first selected item the default of its group. It then writes every item of
        /// that group back through UpdateVariationItem2 under its own code, not only the new
        /// default. A database and an unblocked edit state are required.
        /// </summary>
        void SetItemAsDefault()
        {
            IDrametroDB drametro_db = CurrDatabase?.DrametroDb;
            if (CurrDrametroObject != null)
            {
                drametro_db = CurrDrametroObject.DB;
            }

            if (drametro_db == null)
            {
                PritezaMessageBox.Show("Database == null !!!", PritezaMessageBoxTypes.Error);
                return;
            }
            if (SanitaryHelpers.IsDrametroEditBlocked(drametro_db) == true) return;

            ListViewItem selectedItem = m_imageListViewVariationItems.SelectedItems.FirstOrDefault();
            VariationPropertyItem selItem = selectedItem?.Tag as VariationPropertyItem;

            if (selItem == null)
            {
                PritezaMessageBox.Show("Please select a variation item!");
                return;
            }

            // Default is a property of the group's Values collection, so this one assignment
            // replaces the previous default.
            selItem.VariationProperty.Values.Default = selItem;

            foreach (VariationPropertyItem item in selItem.VariationProperty.Values.Values)
            {
                DrametroDbService.Instance.UpdateVariationItem2(drametro_db, item.Code, item);
            }
        }
        /// <summary>
        /// Opens the group dialog for the selected tree node in one of three ways. In object mode
        /// it edits the object's attachment to that group; under the series filter it edits the
        /// series' attachment; otherwise it edits the group itself. After OK the edits are applied
        /// and stored, and a changed version produces a warning that dependent objects or
        /// variations need saving again.
        /// </summary>
        private void OnVariationGroupProperties(object sender, EventArgs e)
        {
            IDrametroDB drametro_db = CurrDatabase?.DrametroDb;
            if (CurrDrametroObject != null)
            {
                drametro_db = CurrDrametroObject.DB;
            }
            if (drametro_db == null)
            {
                PritezaMessageBox.Show("Database == null !!!", PritezaMessageBoxTypes.Error);
                return;
            }

            VariantNode SelectedTreeNode = this.m_treeListViewVariationGroup.SelectedObject as VariantNode;
            if (SelectedTreeNode == null)
            {
                PritezaMessageBox.Show("Selected Item == null !!!", PritezaMessageBoxTypes.Error);
                return;
            }

            VariationGroupForm drametroVariationDialog = new VariationGroupForm();

            HatVariation selHatVariation = null;
            VariationProperty selVariationProp = null;

            // Attachments are matched with ==. If none points to the selected group,
            // selHatVariation stays null and none of the save branches below runs.
            if (CurrDrametroObject != null)
            {
                foreach (HatVariation item in CurrDrametroObject.SceneObject.Variations)
                {
                    if (item.Variation == SelectedTreeNode.VariationProperty)
                    {
                        selHatVariation = item;
                        drametroVariationDialog.LoadHatVariation(CurrDrametroObject.DB, item, false);
                        break;
                    }
                }
            }
            else if (CurrSeries != null && m_buttonFilteredSeriesVariationGroup.Checked)
            {
                foreach (HatVariation item in CurrSeries.VarObject.Variations)
                {
                    if (SelectedTreeNode.VariationProperty == item.Variation)
                    {
                        selHatVariation = item;
                        drametroVariationDialog.LoadHatVariation(drametro_db, item, false);
                        break;
                    }
                }
            }
            else
            {
                selVariationProp = SelectedTreeNode.VariationProperty;
                drametroVariationDialog.LoadVariation(drametro_db, SelectedTreeNode.VariationProperty, false);
            }

            if (drametroVariationDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The edit block is checked only after the user confirms, so a blocked database
                // can still be viewed in the dialog.
                if (SanitaryHelpers.IsDrametroEditBlocked(drametro_db) == true) return;

                if (selHatVariation != null && CurrDrametroObject != null)
                {
                    // The version is read before ApplyToHatVariation, so UpdateVariationProperty
                    // receives both the edited group and the version it had before the dialog.
                    string sLastVersion = selHatVariation.Variation.Version;

                    drametroVariationDialog.ApplyToHatVariation(selHatVariation);
                    
                    DrametroDbService.Instance.UpdateVariationProperty(drametro_db, selHatVariation.Variation, sLastVersion);

                    // The object is saved, and the tracker flagged, when one of its attachments
                    // points at the edited group. The loop stops at the first such attachment.
                    foreach (HatVariation OldHatVariation in CurrDrametroObject.SceneObject.Variations)
                    {
                        if (OldHatVariation.Variation == selHatVariation.Variation)
                        {
                            DrametroDbService.Instance.UpdateVarObject2(drametro_db, CurrDrametroObject.SceneObject);
                            if (DrametroObjectModifiedProperties != null)
                            {
                                DrametroObjectModifiedProperties.SceneObjectMofified = true;
                            }
                            break;
                        }
                    }

                    if (sLastVersion != selHatVariation.Variation.Version)
                    {
                        PritezaMessageBox.Show("Version changed !!!\nNeed resave dependend Objects or Variation. ", PritezaMessageBoxTypes.Warning);
                        return;
                    }
                }
                else if (selHatVariation != null && CurrSeries != null && m_buttonFilteredSeriesVariationGroup.Checked == true)
                {
                    string sLastVersion = selHatVariation.Variation.Version;

                    drametroVariationDialog.ApplyToHatVariation(selHatVariation);

                    DrametroDbService.Instance.UpdateVariationProperty(drametro_db, selHatVariation.Variation, sLastVersion);

                    // The series' VarObject is saved when one of its attachments points at the
                    // selected group.
                    foreach (HatVariation OldHatVariation in CurrSeries.VarObject.Variations)
                    {
                        if ((SelectedTreeNode.VariationProperty == OldHatVariation.Variation))
                        {
                            DrametroDbService.Instance.UpdateVarObject2(drametro_db, CurrSeries.VarObject);
                            break;
                        }
                    }

                    if (sLastVersion != selHatVariation.Variation.Version)
                    {
                        PritezaMessageBox.Show("Version changed !!!\nNeed resave dependend Objects or Variation. ", PritezaMessageBoxTypes.Warning);
                        return;
                    }
                }
                else if (selVariationProp != null)
                {
                    // Database mode: the same version check, applied to the plain group.
                    string sLastVersion = selVariationProp.Version;
                    drametroVariationDialog.ApplyToVariation(selVariationProp);
                    DrametroDbService.Instance.UpdateVariationProperty(drametro_db, selVariationProp, sLastVersion);

                    if (sLastVersion != selVariationProp.Version)
                    {
                        PritezaMessageBox.Show("Version changed !!!\nNeed resave dependend Objects or Variation. ", PritezaMessageBoxTypes.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Delete button of the top panel; it shares DeleteVariationGroup with the menu entry.
        /// </summary>
        private void OnDeleteVarObject(object sender, EventArgs e)
        {
            DeleteVariationGroup();
        }
        /// <summary>
        /// Deletes the selected group from CurrDatabase after a Yes/No confirmation. If
        /// GetObjectsByVariationProperty finds any dependent object, it only shows a message with
        /// the group's ID, version and description and the number of dependents. CurrDatabase must
        /// be set, and the menu entry is disabled in object mode.
        /// </summary>
        private void DeleteVariationGroup()
        {
            if (SanitaryHelpers.IsDrametroDatabaseEditBlocked(CurrDatabase) == true) return;

            // The confirmation comes before the selection and dependency checks, so the user is
            // asked even when nothing ends up deleted.
            if (PritezaMessageBox.Show(DrametroResourceStrings.ALL_DATA_OF_SELECTED_OBJECTs_WILL_BE_LOST + "!\n" + DrametroResourceStrings.ARE_YOU_SURE, PritezaMessageBoxTypes.YesNo) != DialogResult.Yes)
            {
                return;
            }

            IDrametroDB drametro_db = CurrDatabase.DrametroDb;
            VariantNode SelectedTreeNode = this.m_treeListViewVariationGroup.SelectedObject as VariantNode;
            if (SelectedTreeNode != null)
            {
                List<ISanitary> lstDependendVarObjects = SanitaryHelpers.GetObjectsByVariationProperty(CurrDatabase.DrametroDb, SelectedTreeNode.VariationProperty);
                if (lstDependendVarObjects.Count > 0)
                {
                    PritezaMessageBox.Show("This Variation Group cannot be deleted because it has dependent objects.\nVariation : " + SelectedTreeNode.VariationProperty.MerkmalsID + " - " + SelectedTreeNode.VariationProperty.Version + " >  " + SelectedTreeNode.VariationProperty.InternalDescription + "\nDependend objects - " + lstDependendVarObjects.Count);
                    return;
                }

                DrametroDbService.Instance.DeleteVariationProperty(drametro_db, SelectedTreeNode.VariationProperty);
                // Rebuilds the tree with nothing selected after the delete.
                RefreshVariationGroups(null);
            }
        }

        /// <summary>
        /// Handler of a 'Connect to' entry built in OnContextFeatureOpeningVariationItems. It
        /// creates a new item in the existing secondary group held in the entry's Tag, stores it,
        /// links it as the Secondary of the selected item and saves that item. The tree is then
        /// refreshed with the secondary group selected, and the item list shows the new item
        /// selected.
        /// </summary>
        private void OnLinkToSecondaryVariationItem(object sender, EventArgs e)
        {
            // Unlike most handlers here, CurrDatabase wins, and the object's database is used only
            // when no database is shown.
            IDrametroDB drametro_db = CurrDatabase?.DrametroDb;
            if (drametro_db == null)
            {
                drametro_db = CurrDrametroObject.DB;
            }

            if (SanitaryHelpers.IsDrametroEditBlocked(drametro_db) == true) return;

            ListViewItem selectedItem = m_imageListViewVariationItems.SelectedItems.FirstOrDefault();
            VariationPropertyItem selItem = selectedItem?.Tag as VariationPropertyItem;
            if (selItem == null)
            {
                PritezaMessageBox.Show("Please select a Variation Item.");
                return;
            }

            // When the item already has a secondary, the method shows the message and returns
            // without linking.
            if (selItem.Secondary != null)
            {
                PritezaMessageBox.Show("This item already has a secondary item. " + selItem.Secondary.ToString() + "\nDo you want to replace it? Then press Yes.", PritezaMessageBoxTypes.YesNoCancel);
                return;
            }

            VariationProperty selVarProp = (sender as ToolStripMenuItem).Tag as VariationProperty;
            if (selVarProp == null)
            {
                return;
            }

            // The item is created without storing, so its Description can be cleared before
            // AddVariationItem2 stores it.
            VariationPropertyItem newPropItem = CreateItemVariationProp(drametro_db, selVarProp, false);
            if (newPropItem == null)
            {
                return;
            }
            newPropItem.Description = null;

            DrametroDbService.Instance.AddVariationItem2(drametro_db, newPropItem);

            // The link is made in memory first; UpdateVariationItem2 then saves the selected item
            // under its unchanged code.
            selItem.Secondary = newPropItem;

            DrametroDbService.Instance.UpdateVariationItem2(drametro_db, selItem.Code, selItem);

            RefreshVariationGroups(selVarProp);
            CreateListOfVariationItems(selVarProp, new List<VariationPropertyItem>() { newPropItem });
        }
        /// <summary>
        /// Creates a new secondary group and its first item for the selected item. The group keeps
        /// the selected item's group ID, except that AV becomes KG. Both dialogs run before
        /// AddVariationProperty or AddVariationItem2 is called, so cancelling either dialog stores
        /// neither. The link is then saved on the selected item.
        /// </summary>
        private void OnLinkToSecondaryVariationGroup(object sender, EventArgs e)
        {
            IDrametroDB drametro_db = CurrDatabase?.DrametroDb;
            if (drametro_db == null)
            {
                drametro_db = CurrDrametroObject.DB;
            }

            if (SanitaryHelpers.IsDrametroEditBlocked(drametro_db) == true) return;

            ListViewItem selectedItem = m_imageListViewVariationItems.SelectedItems.FirstOrDefault();
            VariationPropertyItem selItem = selectedItem?.Tag as VariationPropertyItem;
            if (selItem == null)
            {
                PritezaMessageBox.Show("Please select a Variation Item.");
                return;
            }

            if (selItem.Secondary != null)
            {
                PritezaMessageBox.Show("This item already has a secondary item. " + selItem.Secondary.ToString() + "\nDo you want to replace it? Then press Yes.", PritezaMessageBoxTypes.YesNoCancel);
                return;
            }

            string VariationCode = selItem.VariationProperty.MerkmalsID;
            // Example: an item of an AV group gets a secondary group created with the ID KG, while
            // any other ID, such as GL, is used unchanged.
            if (VariationCode == "AV") { VariationCode = "KG"; }

            VariationProperty varProp = CreateVariationGroup(drametro_db, CurrDrametroObject, false, VariationCode);
            if (varProp == null)
            {
                return;
            }

            VariationPropertyItem newPropItem = CreateItemVariationProp(drametro_db, varProp, false);
            if (newPropItem == null)
            {
                return;
            }

            newPropItem.Description = null;

            // The group is stored before the item that belongs to it.
            DrametroDbService.Instance.AddVariationProperty(drametro_db, varProp);
            DrametroDbService.Instance.AddVariationItem2(drametro_db, newPropItem);

            selItem.Secondary = newPropItem;

            DrametroDbService.Instance.UpdateVariationItem2(drametro_db, selItem.Code, selItem);

            RefreshVariationGroups(varProp);
            CreateListOfVariationItems(varProp, new List<VariationPropertyItem>() { newPropItem });
        }

        private void OnAddVariationItem(object sender, EventArgs e)
        {
            AddVariationItem();
        }
        /// <summary>
        /// Opens the item dialog for a new item in the selected group. On OK,
        /// CreateItemVariationProp stores the item and the list is rebuilt with it selected. The
        /// database is chosen as in OnLinkToSecondaryVariationItem: CurrDatabase first, the
        /// object's database only as a fallback.
        /// </summary>
        private void AddVariationItem()
        {
            IDrametroDB drametro_db = CurrDatabase?.DrametroDb;
            if (drametro_db == null)
            {
                drametro_db = CurrDrametroObject.DB;
            }

            if (SanitaryHelpers.IsDrametroEditBlocked(drametro_db) == true) return;

            var treeNode = this.m_treeListViewVariationGroup.SelectedObject as VariantNode;
            VariationProperty varprop = treeNode?.VariationProperty;
            if (varprop == null)
            {
                PritezaMessageBox.Show("Please select a Variation Group.");
                return;
            }

            VariationPropertyItem newPropItem = CreateItemVariationProp(drametro_db, varprop);
            if (newPropItem != null)
            {
                CreateListOfVariationItems(treeNode.VariationProperty, new List<VariationPropertyItem>() { newPropItem });
            }
        }
        /// <summary>
        /// Builds a new item of the type that matches the group, with the next free code, a default
        /// description and BrandID set to the database's ShortName, then shows it in the item
        /// dialog. On OK the dialog values are applied and, when bAddToDatabase is true, the item
        /// is stored. On cancel the item's code is removed from the group's values and null is
        /// returned.
        /// </summary>
        private VariationPropertyItem CreateItemVariationProp(IDrametroDB drametro_db, VariationProperty varProp, bool bAddToDatabase = true)
        {
            VariationItemDialog drametroAddVariationItemDialog = new VariationItemDialog();
            VariationPropertyItem newPropItem = null;

            string newCode = DrametroDbService.Instance.NextVariationItemCode(drametro_db, varProp);

            MaterialVariationItem NewMaterialItem = null;
            OptionalBaugruppeVariationItem NewOptionalBaugruppeItem = null;
            LeftRightVariationItem NewLeftRightItem = null;
            GeometryTransformationVariationItem NewGeometryTransformationItem = null;

            if (varProp is MaterialVariation)
            {
                NewMaterialItem = new MaterialVariationItem(varProp, newCode);
                NewMaterialItem.InternalDescription = "New Material Variation";
                NewMaterialItem.Description = NewMaterialItem.InternalDescription;
                // BrandID records the owning database; a later paste looks up the source database
                // by this value through DrametroDBManager.
                NewMaterialItem.BrandID = drametro_db.ShortName;
                drametroAddVariationItemDialog.ShowVariationItem(NewMaterialItem, drametro_db);
                newPropItem = NewMaterialItem;
            }
            else if (varProp is OptionalBaugruppeVariation)
            {
                NewOptionalBaugruppeItem = new OptionalBaugruppeVariationItem(varProp, newCode);
                NewOptionalBaugruppeItem.InternalDescription = "New Baugruppe Variation";
                NewOptionalBaugruppeItem.Description = NewOptionalBaugruppeItem.InternalDescription;
                NewOptionalBaugruppeItem.BrandID = drametro_db.ShortName;
                drametroAddVariationItemDialog.ShowVariationItem(NewOptionalBaugruppeItem, drametro_db);
                newPropItem = NewOptionalBaugruppeItem;
            }
            else if (varProp is LeftRightVariation)
            {
                NewLeftRightItem = new LeftRightVariationItem(varProp, newCode);
                NewLeftRightItem.InternalDescription = "New Left\\Right Variation";
                NewLeftRightItem.Description = NewLeftRightItem.InternalDescription;
                NewLeftRightItem.BrandID = drametro_db.ShortName;
                drametroAddVariationItemDialog.ShowVariationItem(NewLeftRightItem, drametro_db);
                newPropItem = NewLeftRightItem;
            }
            else if (varProp is GeometryTransformationVariation)
            {
                NewGeometryTransformationItem = new GeometryTransformationVariationItem(varProp, newCode);
                NewGeometryTransformationItem.InternalDescription = "New Dimension Variation";
                NewGeometryTransformationItem.Description = NewGeometryTransformationItem.InternalDescription;
                NewGeometryTransformationItem.BrandID = drametro_db.ShortName;
                drametroAddVariationItemDialog.ShowVariationItem(NewGeometryTransformationItem, drametro_db);
                newPropItem = NewGeometryTransformationItem;
            }

            if (drametroAddVariationItemDialog.ShowDialog(this) == DialogResult.OK)
            {
                drametroAddVariationItemDialog.ApplyControlsToItem(newPropItem);

                if (bAddToDatabase == true)
                {
                    DrametroDbService.Instance.AddVariationItem2(drametro_db, newPropItem);
                }
                return newPropItem;
            }
            else
            {
                // The code is removed on cancel, so no item with the unused code stays in the
                // group's values.
                varProp.Values.Remove(newPropItem.Code);
            }

            return null;
        }

        /// <summary>
        /// Static, so items copied in one instance of this control can be pasted in another.
        /// OnContextFeatureOpeningVariationItems enables Paste while it has entries.
        /// </summary>
        public static List<VariationPropertyItem> CopyVariationPropertyItem { get; set; } = new List<VariationPropertyItem>();

        /// <summary>
        /// Replaces the copy list with every selected item, so a multi-selection copies several
        /// items at once.
        /// </summary>
        private void OnCopyVariationItem(object sender, EventArgs e)
        {
            CopyVariationPropertyItem.Clear();
            foreach (ImageListViewItem selectedItem in m_imageListViewVariationItems.SelectedItems)
            {
                VariationPropertyItem selItem = selectedItem?.Tag as VariationPropertyItem;
                if (selItem != null)
                {
                    CopyVariationPropertyItem.Add(selItem);
                }
            }
        }
        private void OnPasteVariationItem(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    CreateNewVariationItem();
                }
                catch (Exception ex)
                {
                    PritezaMessageBox.Show(ex.Message);
                }
            }
        }
        /// <summary>
        /// Pastes each copied item into the selected group of the current database. The source
        /// database is found through the item's BrandID, and items whose brand is not registered
        /// are skipped silently. Material items reuse their material within the same database and
        /// get a copy from SanitaryCopier when the ShortNames differ. Optional-assembly items are
        /// rebuilt for the target group, and each item of another type shows a not-implemented
        /// message. The new items are then listed and selected.
        /// </summary>
        private void CreateNewVariationItem()
        {
            VariationProperty selVariationGroup = (this.m_treeListViewVariationGroup.SelectedObject as VariantNode)?.VariationProperty;
            if (selVariationGroup == null)
            {
                PritezaMessageBox.Show("Please select a Variation Group.");
                return;
            }

            IDrametroDB drametro_db = CurrDatabase?.DrametroDb;
            if (CurrDrametroObject != null)
            {
                drametro_db = CurrDrametroObject.DB;
            }

            if (SanitaryHelpers.IsDrametroEditBlocked(drametro_db) == true) return;

            SanitaryCopier.ClearCaches();

            List<VariationPropertyItem> items = new List<VariationPropertyItem>();

            foreach (VariationPropertyItem item in CopyVariationPropertyItem)
            {
                MaterialVariationItem materialItem = item as MaterialVariationItem;
                OptionalBaugruppeVariationItem optionalBaugruppeItem = item as OptionalBaugruppeVariationItem;

                IDrametroDB itemDrametroDb = DrametroDBManager.Instance[item.BrandID];
                if (itemDrametroDb != null)
                {
                    if (materialItem != null)
                    {
                        Material material = materialItem.Material;
                        // Example: an item copied from a database with ShortName A and pasted into
                        // one with ShortName B gets its material copied into B first; pasted back
                        // into A, it keeps the same Material.
                        if (itemDrametroDb.ShortName != drametro_db.ShortName)
                        {
                            material = SanitaryCopier.CopyMaterial(itemDrametroDb, drametro_db, materialItem.Material, false);
                        }
                        MaterialVariationItem newMaterialItem = new MaterialVariationItem(material, selVariationGroup, materialItem);
                        DrametroDbService.Instance.AddVariationItem2(drametro_db, newMaterialItem);
                        items.Add(newMaterialItem);
                    }
                    else if (optionalBaugruppeItem != null)
                    {
                        OptionalBaugruppeVariationItem newOptionalBaugruppeItem = new OptionalBaugruppeVariationItem(selVariationGroup as OptionalBaugruppeVariation, optionalBaugruppeItem);
                        DrametroDbService.Instance.AddVariationItem2(drametro_db, newOptionalBaugruppeItem);
                        items.Add(newOptionalBaugruppeItem);
                    }
                    else
                    {
                        PritezaMessageBox.Show("Not Implemeted!!!");
                    }
                }
            }

            // The list is rebuilt only when at least one item was pasted; otherwise the current
            // list stays as it is.
            if (items.Count > 0)
            {
                CreateListOfVariationItems(selVariationGroup, items);
            }
        }
        private void OnDeleteStateItem(object sender, EventArgs e)
        {
            DeleteVariationItem();
        }
        /// <summary>
        /// Deletes every selected item after confirmation, passing false as the last argument of
        /// DeleteVariationItem2 for each. It then saves the database once if anything was selected,
        /// and rebuilds the list from the group of the item still selected afterwards.
        /// </summary>
        private void DeleteVariationItem()
        {
            IDrametroDB drametro_db = CurrDatabase?.DrametroDb;
            if (CurrDrametroObject != null)
            {
                drametro_db = CurrDrametroObject.DB;
            }

            if (SanitaryHelpers.IsDrametroEditBlocked(drametro_db) == true) return;

            if (PritezaMessageBox.Show(DrametroResourceStrings.ALL_DATA_OF_SELECTED_OBJECTs_WILL_BE_LOST + "!\n" + DrametroResourceStrings.ARE_YOU_SURE, PritezaMessageBoxTypes.YesNo) != DialogResult.Yes)
            {
                return;
            }

            using (new WaitCursor())
            {
                foreach (ImageListViewItem selectedItem in m_imageListViewVariationItems.SelectedItems)
                {
                    VariationPropertyItem selItem = selectedItem?.Tag as VariationPropertyItem;
                    if (selItem != null)
                    {
                        DrametroDbService.Instance.DeleteVariationItem2(drametro_db, selItem, false);
                    }
                }

                if (m_imageListViewVariationItems.SelectedItems.Count > 0)
                {
                    DrametroDbService.Instance.SaveVarDatabase(drametro_db);
                }

                // The selection is read after the deletes; the list is rebuilt only if a tile is
                // still selected and holds an item.
                ListViewItem selectedItem1 = m_imageListViewVariationItems.SelectedItems.FirstOrDefault();
                VariationPropertyItem selVariationPropItem = selectedItem1?.Tag as VariationPropertyItem;
                if (selVariationPropItem != null)
                {
                    CreateListOfVariationItems(selVariationPropItem.VariationProperty);
                }
            }
        }
        private void OnShowVariationItemProperties(object sender, EventArgs e)
        {
            ShowVariationItemProperties();
        }
        /// <summary>
        /// Opens the item dialog for the first selected item. On OK, and if editing is not blocked,
        /// it applies the values and saves them, then rebuilds the list with the item selected.
        /// </summary>
        private void ShowVariationItemProperties()
        {
            IDrametroDB drametro_db = CurrDatabase?.DrametroDb;
            if (CurrDrametroObject != null)
            {
                drametro_db = CurrDrametroObject.DB;
            }

            ListViewItem selectedItem = m_imageListViewVariationItems.SelectedItems.FirstOrDefault();
            VariationPropertyItem selItem = selectedItem?.Tag as VariationPropertyItem;

            if (selItem == null)
            {
                PritezaMessageBox.Show("Please select a variation item.!");
                return;
            }

            // The code is captured before ApplyControlsToItem, so UpdateVariationItem2 receives
            // the code the item had when the dialog opened, even if the dialog changed it.
            string asOldCode = selItem.Code;

            VariationItemDialog addVariationItemData = new VariationItemDialog();
            addVariationItemData.ShowVariationItem(selItem, drametro_db);
            if (addVariationItemData.ShowDialog(this) == DialogResult.OK)
            {
                // As with groups, the block check runs only after OK, so an item in a blocked
                // database can still be inspected.
                if (SanitaryHelpers.IsDrametroEditBlocked(drametro_db) == true) return;

                addVariationItemData.ApplyControlsToItem(selItem);

                DrametroDbService.Instance.UpdateVariationItem2(drametro_db, asOldCode, selItem);

                CreateListOfVariationItems(selItem.VariationProperty, new List<VariationPropertyItem>() { selItem });
            }
        }

        /// <summary>
        /// Static copy list for groups, shared across instances. OnContextFeatureOpening enables
        /// Paste while it has entries.
        /// </summary>
        public static List<VariationProperty> CopyVariationProperty { get; set; } = new List<VariationProperty>();
        /// <summary>
        /// Pastes the copied groups into CurrDatabase, even while an object is shown. Each group's
        /// source database is looked up by BrandID, and the SanitaryCopier method for its type
        /// makes the copy: material, optional assembly, geometry transformation or left/right.
        /// Groups of other types or of unregistered brands are skipped. The tree is refreshed with
        /// the first copy selected, or with nothing selected if no copy was made.
        /// </summary>
        private void CreateNewLinkingVariationGroup()
        {
            if (SanitaryHelpers.IsDrametroEditBlocked(CurrDatabase?.DrametroDb) == true) return;

            SanitaryCopier.ClearCaches();

            List<VariationProperty> items = new List<VariationProperty>();

            foreach (VariationProperty item in DrametroVariationGroupsListControl.CopyVariationProperty)
            {
                // Each cast yields null for other types, so the if-chain below takes the first
                // matching branch and at most one copier runs per group.
                MaterialVariation baseItem = item as MaterialVariation;
                OptionalBaugruppeVariation optionalBaugruppeVariationItem = item as OptionalBaugruppeVariation;
                GeometryTransformationVariation geometryItem = item as GeometryTransformationVariation;
                LeftRightVariation leftRightItem = item as LeftRightVariation;

                IDrametroDB itemDrametroDb = DrametroDBManager.Instance[item.BrandID];
                if (itemDrametroDb != null)
                {
                    if (baseItem != null)
                    {
                        MaterialVariation copyMaterialVarProp = SanitaryCopier.CopyMaterialVariation(itemDrametroDb, CurrDatabase.DrametroDb, baseItem);
                        items.Add(copyMaterialVarProp);
                    }
                    else if (optionalBaugruppeVariationItem != null)
                    {
                        OptionalBaugruppeVariation copyOptionalBaugruppeVarProp = SanitaryCopier.CopyOptionalAssemblyVariation(itemDrametroDb, CurrDatabase.DrametroDb, optionalBaugruppeVariationItem);
                        items.Add(copyOptionalBaugruppeVarProp);
                    }
                    else if (geometryItem != null)
                    {
                        GeometryTransformationVariation copyGeometryTransformationProps = SanitaryCopier.CopyGeometryTransformationVariation(itemDrametroDb, CurrDatabase.DrametroDb, geometryItem);
                        items.Add(copyGeometryTransformationProps);
                    }
                    else if (leftRightItem != null)
                    {
                        LeftRightVariation leftRightVT = SanitaryCopier.CopyLeftRightVariation(itemDrametroDb, CurrDatabase.DrametroDb, leftRightItem);
                        items.Add(leftRightVT);
                    }
                }
            }

            VariationProperty selVariationProp = items.FirstOrDefault();
            RefreshVariationGroups(selVariationProp);
        }

        /// <summary>
        /// Attaching targets the shown object in object mode, or the series under the series
        /// filter; in any other state only an error message is shown.
        /// </summary>
        private void OnAttachVariationGroup(object sender, EventArgs e)
        {
            if (CurrDrametroObject != null)
            {
                AttachVariationGroup();
            }
            else if (CurrSeries != null && m_buttonFilteredSeriesVariationGroup.Checked )
            {
                AttachVariationGroupToSeriesObject();
            }
            else
            {
                PritezaMessageBox.Show("Unknown Variation group mode!!!");
            }
        }
        /// <summary>
        /// Lets the user pick groups from the browsed database and attaches each one not yet
        /// attached to the series' VarObject, with an empty NummernSchema. Groups that are already
        /// attached are reported with one message each and skipped.
        /// </summary>
        private void AttachVariationGroupToSeriesObject()
        {
            if (CurrSeries == null)
            {
                PritezaMessageBox.Show("CurrSeries == null");
                return;
            }
            SeriesVariationPicker drametroVariationAddDialog = new SeriesVariationPicker();
            // The picker lists the browsed database's groups through a new DrametroDatabase wrapper.
            drametroVariationAddDialog.SetSanitaryDatabase(new DrametroDatabase(CurrDatabase.DrametroDb));
            if (drametroVariationAddDialog.ShowDialog(this) == DialogResult.OK)
            {
                if (SanitaryHelpers.IsDrametroEditBlocked(CurrDatabase.DrametroDb) == true) return;

                List<VariationProperty> VarPropList = drametroVariationAddDialog.GetVariations();

                foreach (VariationProperty varProp in VarPropList)
                {
                    bool bAlreadyAttached = false;
                    foreach (HatVariation _hastVariationold in CurrSeries.VarObject.Variations)
                    {
                        if (_hastVariationold.Variation == varProp)
                        {
                            PritezaMessageBox.Show("This variation group ('" + varProp.Description + "') " +
                                              "has already been added to the series! ");
                            bAlreadyAttached = true;
                            break;
                        }
                    }
                    if (bAlreadyAttached) continue;

                    HatVariation _hastVariation = new HatVariation(varProp, NummernSchema.Empty(), 0, 0);
                    CurrSeries.VarObject.Variations.Add(_hastVariation);
                    // Each attachment is saved at once, so an exception later in the loop leaves
                    // the earlier ones stored.
                    DrametroDbService.Instance.UpdateVarObject2(CurrDatabase.DrametroDb,CurrSeries.VarObject);
                }

                // The filtered map is rebuilt so the new groups appear. The first picked group is
                // selected, even if it was one that was already attached.
                if (VarPropList.Count > 0)
                {
                    CreateMapOfCompatibleVariationItems();
                    RefreshVariationGroups(VarPropList.FirstOrDefault());
                }
            }
        }
        /// <summary>
        /// Object-mode counterpart of the series attach. It picks groups from the object's database
        /// and attaches each new one with the object's NummernSchema. After all picks are
        /// processed, the tree is rebuilt and the change tracker flagged, provided any group was
        /// picked.
        /// </summary>
        private void AttachVariationGroup()
        {
            if (CurrDrametroObject == null)
            {
                PritezaMessageBox.Show("CurrDrametroObject == null");
                return;
            }

            SeriesVariationPicker drametroVariationAddDialog = new SeriesVariationPicker();
            drametroVariationAddDialog.SetSanitaryDatabase(new DrametroDatabase(CurrDrametroObject.DB));
            if (drametroVariationAddDialog.ShowDialog(this) == DialogResult.OK)
            {
                if (SanitaryHelpers.IsDrametroEditBlocked(CurrDrametroObject.DB) == true) return;

                List<VariationProperty> VarPropList = drametroVariationAddDialog.GetVariations();

                foreach (VariationProperty varProp in VarPropList)
                {
                    // The HatVariation is built before the duplicate check and is dropped when the
                    // group is already attached.
                    HatVariation _hastVariation = new HatVariation(varProp, CurrDrametroObject.SceneObject.NummernSchema, 0, 0);
                    bool bAlreadyAttached = false;
                    foreach (HatVariation _hastVariationold in CurrDrametroObject.SceneObject.Variations)
                    {
                        if (_hastVariationold.Variation == varProp)
                        {
                            PritezaMessageBox.Show("This variation group ('" + varProp.Description + "') " +
                                              "has already been added to the object! ");
                            bAlreadyAttached = true;
                            break;
                        }
                    }
                    if (bAlreadyAttached) continue;

                    CurrDrametroObject.SceneObject.Variations.Add(_hastVariation);
                    // Here the object is saved before the recalculation, the reverse of the order
                    // in AddVariationGroup.
                    DrametroDbService.Instance.UpdateVarObject2(CurrDrametroObject.DB, CurrDrametroObject.SceneObject);
                    CurrDrametroObject.CalculateAllVariations(); // recalculating after changes
                }

                if (VarPropList.Count > 0)
                {
                    ShowObjectVariations(CurrDrametroObject);
                    if (DrametroObjectModifiedProperties != null)
                    {
                        DrametroObjectModifiedProperties.SceneObjectMofified = true;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors OnAttachVariationGroup: the object in object mode, the series under the series
        /// filter, otherwise an error message.
        /// </summary>
        private void OnDetachVariationGroup(object sender, EventArgs e)
        {
            if (CurrDrametroObject != null)
            {
                DetachVariationGroup();
            }
            else if (CurrSeries != null && m_buttonFilteredSeriesVariationGroup.Checked)
            {
                DetachVariationGroupFromSeriesObject();
            }
            else
            {
                PritezaMessageBox.Show("Unknown Variation group mode!!!");
            }
        }
        /// <summary>
        /// Removes the first series attachment whose group is the selected one, saves the VarObject
        /// and refreshes the tree. It relies on OnDetachVariationGroup having checked CurrSeries,
        /// and nothing changes when no attachment matches.
        /// </summary>
        private void DetachVariationGroupFromSeriesObject()
        {
            if (SanitaryHelpers.IsDrametroEditBlocked(CurrDatabase.DrametroDb) == true) return;

            VariationProperty SelectedVariationGroup = GetSelectedVariationGroup();

            HatVariation selectedItem = null;
            foreach (HatVariation hastVar in CurrSeries.VarObject.Variations)
            {
                if (hastVar.Variation == SelectedVariationGroup)
                {
                    selectedItem = hastVar;
                    break;
                }
            }

            if (selectedItem != null)
            {
                CurrSeries.VarObject.Variations.Remove(selectedItem);
                DrametroDbService.Instance.UpdateVarObject2(CurrDatabase.DrametroDb, CurrSeries.VarObject);

                // The filtered map must be rebuilt; otherwise the detached group would stay in
                // MapVariationGroupsToShow and reappear on refresh.
                CreateMapOfCompatibleVariationItems();

                RefreshVariationGroups(null);
            }
        }
        /// <summary>
        /// Removes the object's first attachment to the selected group, saves the object and
        /// recalculates its variations. It then rebuilds the tree and flags the tracker. Nothing
        /// happens when no attachment matches.
        /// </summary>
        private void DetachVariationGroup()
        {
            if (SanitaryHelpers.IsDrametroEditBlocked(CurrDrametroObject.DB) == true) return;

            VariationProperty SelectedVariationGroup = GetSelectedVariationGroup();

            HatVariation selectedItem = null;
            foreach (HatVariation _hastVariation in CurrDrametroObject.SceneObject.Variations)
            {
                if (_hastVariation.Variation == SelectedVariationGroup)
                {
                    selectedItem = _hastVariation;
                    break;
                }
            }

            if (selectedItem != null)
            {
                CurrDrametroObject.SceneObject.Variations.Remove(selectedItem);
                DrametroDbService.Instance.UpdateVarObject2(CurrDrametroObject.DB, CurrDrametroObject.SceneObject);
                CurrDrametroObject.CalculateAllVariations(); // recalculating after changes

                ShowObjectVariations(CurrDrametroObject);
                if (DrametroObjectModifiedProperties != null)
                {
                    DrametroObjectModifiedProperties.SceneObjectMofified = true;
                }
            }
        }
        /// <summary>
        /// Returns the selected group by falling back in three steps: the single selected node,
        /// then the first of the selected nodes, then the first group stored by the last selection
        /// change. It returns null when all three are empty.
        /// </summary>
        internal VariationProperty GetSelectedVariationGroup()
        {
            VariationProperty SelectedVariationGroup = (this.m_treeListViewVariationGroup.SelectedObject as VariantNode)?.VariationProperty;
            if (SelectedVariationGroup != null)
            {
                return SelectedVariationGroup;
            }

            if (this.m_treeListViewVariationGroup.SelectedObjects.Count > 0)
            {
                SelectedVariationGroup = (this.m_treeListViewVariationGroup.SelectedObjects[0] as VariantNode)?.VariationProperty;
            }

            if (SelectedVariationGroup != null)
            {
                return SelectedVariationGroup;
            }

            return SelectedVariationGroups?.FirstOrDefault();
        }
        /// <summary>
        /// Uses the same fallback as GetSelectedVariationGroup, for all selected groups. The local
        /// list hides the property of the same name, which is reached through this. The cached
        /// groups are used only when the tree yields none, and an empty list is returned when
        /// neither has any.
        /// </summary>
        internal List<VariationProperty> GetSelectedVariationGroups()
        {
            List<VariationProperty> SelectedVariationGroups = new List<VariationProperty>();
            if (this.m_treeListViewVariationGroup.SelectedObjects.Count > 0)
            {
                foreach (var item in this.m_treeListViewVariationGroup.SelectedObjects)
                {
                    VariationProperty varProp = (item as VariantNode)?.VariationProperty;
                    if (varProp != null)
                    {
                        SelectedVariationGroups.Add(varProp);
                    }
                }
            }
            else if (this.m_treeListViewVariationGroup.SelectedObject != null)
            {
                VariationProperty varProp = (this.m_treeListViewVariationGroup.SelectedObject as VariantNode)?.VariationProperty;
                if (varProp != null)
                {
                    SelectedVariationGroups.Add(varProp);
                }
            }
            if (SelectedVariationGroups.Count > 0)
            {
                return SelectedVariationGroups;
            }

            if (this.SelectedVariationGroups != null)
                SelectedVariationGroups.AddRange(this.SelectedVariationGroups);
            return SelectedVariationGroups;
        }

        /// <summary>
        /// Forwards the first selected item, or null when the selection was cleared, to
        /// SelectedVariationItemChanged subscribers.
        /// </summary>
        private void OnSelectVariationItem(object sender, EventArgs e)
        {
            ListViewItem selectedItem = m_imageListViewVariationItems.SelectedItems.FirstOrDefault();
            VariationPropertyItem selVariationPropItem = selectedItem?.Tag as VariationPropertyItem;


            SelectedVariationItemChanged?.Invoke(this, selVariationPropItem);
        }
        /// <summary>
        /// The edited geometry item is passed on as the event argument, typed as its base
        /// VariationPropertyItem.
        /// </summary>
        private void GeometryTransformationVariationControl_ValueChanged(object sender, GeometryTransformationVariationItem e)
        {
            SelectedVariationItemChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Each text change in the group search box repopulates the tree through
        /// RefreshVariationGroups, with nothing selected, then returns focus to the box.
        /// </summary>
        private void OnSearchChanged(object sender, EventArgs e)
        {
            if (this.DissableQuickSearch == true) return;

            using (new WaitCursor())
            {
                CreateSearch();
                m_searchObjectTextBoxControlSearch.Focus();
            }


        }

        private void CreateSearch()
        {
            RefreshVariationGroups(null);
        }

        /// <summary>
        /// Empties the group search box without triggering a rebuild. DissableQuickSearch makes
        /// OnSearchChanged return during the assignment, and the finally block clears the flag
        /// again even if setting Text throws.
        /// </summary>
        private void ClearSearch()
        {
            try
            {
                this.DissableQuickSearch = true;
                this.m_searchObjectTextBoxControlSearch.Text = "";
            }
            finally
            {
                this.DissableQuickSearch = false;
            }
        }

        /// <summary>
        /// Counterpart for the item search box: each text change rebuilds the item list of the
        /// selected group.
        /// </summary>
        private void OnSearchChanged2(object sender, EventArgs e)
        {
            if (this.DissableQuickSearch == true) return;

            using (new WaitCursor())
            {
                CreateSearch2();
                m_searchObjectTextBoxControlSearchVariationItems.Focus();
            }
        }

        /// <summary>
        /// Lists the items of the group whose code or description holds the quick search text (any
        /// case), and selects the given items among them. A null group empties the list.
        /// </summary>
        private void CreateListOfVariationItems(VariationProperty variationGroup, List<VariationPropertyItem> selectItems = null)
        {
            // The search text is used as typed, untrimmed, unlike the group search, and an empty
            // box keeps every item. Example: 'a1' keeps an item whose code is 'XA12' or whose
            // description holds 'A1'.
            string search = this.m_searchObjectTextBoxControlSearchVariationItems.Text;
            List<ImageListViewItem> selected = new List<ImageListViewItem>();
            // BeginUpdate and EndUpdate bracket the rebuild in try/finally, so the list is
            // released for drawing even if adding a tile throws.
            m_imageListViewVariationItems.BeginUpdate();
            try
            {
                m_imageListViewVariationItems.Items.Clear();
                if (variationGroup != null)
                {
                    foreach (VariationPropertyItem item in variationGroup.Values.Values)
                    {
                        if (!string.IsNullOrEmpty(search) && (item.CodeName ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) < 0
                            && (item.InternalDescription ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            continue;
                        }
                        ImageListViewItem tile = new ImageListViewItem();
                        ListAddItem(tile, item);
                        m_imageListViewVariationItems.Items.Add(tile);
                        // Items to select are matched with Contains on the list passed in. Their
                        // tiles are selected only after EndUpdate.
                        if (selectItems != null && selectItems.Contains(item))
                        {
                            selected.Add(tile);
                        }
                    }
                }
            }
            finally
            {
                m_imageListViewVariationItems.EndUpdate();
            }
            if (selected.Count > 0)
            {
                m_imageListViewVariationItems.SetSelectedItems(selected);
                m_imageListViewVariationItems.EnsureVisible(selected[0]);
            }
        }

        /// <summary>
        /// Uses the single selected tree node; with none, CreateListOfVariationItems empties the
        /// list.
        /// </summary>
        private void CreateSearch2()
        {
            var node = this.m_treeListViewVariationGroup.SelectedObject as VariantNode;
            VariationProperty pVariation = node?.VariationProperty;

            CreateListOfVariationItems(pVariation);
        }
        /// <summary>
        /// The same suppression as ClearSearch, for the item search box.
        /// </summary>
        private void ClearSearch2()
        {
            try
            {
                this.DissableQuickSearch = true;
                this.m_searchObjectTextBoxControlSearchVariationItems.Text = "";
            }
            finally
            {
                this.DissableQuickSearch = false;
            }
        }

        /// <summary>
        /// Sets up the group menu before it opens. Copy and Properties need a selected group, and
        /// Paste needs copied groups. Delete and Create work only in database mode. Attach shows
        /// only in object mode, and Detach also needs a selection.
        /// </summary>
        private void OnContextFeatureOpening(object sender, CancelEventArgs e)
        {
            VariationProperty selVariationGroup = (this.m_treeListViewVariationGroup.SelectedObject as VariantNode)?.VariationProperty;

            m_menuItemCopyVariationGroup.Enabled = selVariationGroup != null;
            m_menuItemPasteVariationGroup.Enabled = CopyVariationProperty.Count > 0;
            m_menuItemDeleteVariationGroup.Enabled = CurrDrametroObject == null && selVariationGroup != null;

            m_menuItemDettachSelectedVariationGroupFromVarObjectTool.Visible = CurrDrametroObject != null && selVariationGroup != null;
            m_menuItemAttachVariationGrpoupToVarObject.Visible = CurrDrametroObject != null;
            m_menuItemAddVariationGroup.Visible = CurrDrametroObject == null;

            m_menuItemPropertiesVariationGroup.Enabled = selVariationGroup != null;

            // Series-filter override: applied last, so with a series and a checked filter button
            // Attach is always shown and Detach is shown whenever a group is selected, whatever
            // the mode.
            if (this.m_buttonFilteredSeriesVariationGroup.Checked && CurrSeries != null)
            {
                m_menuItemDettachSelectedVariationGroupFromVarObjectTool.Visible = selVariationGroup != null;
                m_menuItemAttachVariationGrpoupToVarObject.Visible = true;
            }
        }

        /// <summary>
        /// Sets up the item menu before it opens. Copy, Delete and Properties need a selection,
        /// Paste needs copied items, and the sub-item entry needs exactly one selected item.
        /// </summary>
        private void OnContextFeatureOpeningVariationItems(object sender, CancelEventArgs e)
        {
            m_menuItemCopyVariationItem.Enabled = this.m_imageListViewVariationItems.SelectedItems.Count > 0;
            m_menuItemDeleteVariationItem.Enabled = this.m_imageListViewVariationItems.SelectedItems.Count > 0;
            m_menuItemPasteVariationItem.Enabled = CopyVariationPropertyItem.Count > 0;
            m_menuItemVariationItemProperties.Enabled = this.m_imageListViewVariationItems.SelectedItems.Count > 0;
            m_menuItemCreateSubVariationItem.Enabled = this.m_imageListViewVariationItems.SelectedItems.Count == 1;

            ListViewItem selectedItem = m_imageListViewVariationItems.SelectedItems.FirstOrDefault();
            VariationPropertyItem selVariationPropItem = selectedItem?.Tag as VariationPropertyItem;

            m_menuItemCreateNewSubVariationGroup.Visible = true;

            // The sub-item drop-down is rebuilt on every opening. It is cleared, the 'create new
            // group' entry is put back first, and one 'Connect to' entry is added for each
            // distinct secondary group used by any item of the selected item's group. Example:
            // items linked to S1, S1 and S2 give two 'Connect to' entries. With no item selected,
            // the drop-down is left as it was.
            if (selVariationPropItem != null)
            {
                List<VariationProperty> lstSecondarys = new List<VariationProperty>();
                foreach (VariationPropertyItem item in selVariationPropItem.VariationProperty.Values.Values)
                {
                    if (item.Secondary != null)
                    {
                        if (!lstSecondarys.Contains(item.Secondary.VariationProperty))
                        {
                            lstSecondarys.Add(item.Secondary.VariationProperty);
                        }
                    }
                }
                if (lstSecondarys.Count > 0)
                {
                    m_menuItemCreateNewSubVariationGroup.Visible = true;
                    
                    m_menuItemCreateSubVariationItem.DropDownItems.Clear();
                    m_menuItemCreateSubVariationItem.DropDownItems.Add(m_menuItemCreateNewSubVariationGroup);

                    foreach (VariationProperty varProp in lstSecondarys)
                    {
                        // The group travels in Tag to OnLinkToSecondaryVariationItem; the entry's
                        // text shows the group's internal description, ID and version.
                        ToolStripMenuItem newItem = new AdvancedToolStripMenuItem("Connect to  " + varProp.InternalDescription + ";   " + varProp.MerkmalsID + " - " + varProp.Version)
                        {
                            Name = "Connect_to_variation"
                        };
                        newItem.Click += OnLinkToSecondaryVariationItem;
                        newItem.Tag = varProp;
                        newItem.AccessibleDescription = "DRAMETROVariationGroupsListControl";

                        m_menuItemCreateSubVariationItem.DropDownItems.Add(newItem);
                    }
                }
                else
                {
                    m_menuItemCreateNewSubVariationGroup.Visible = true;

                    m_menuItemCreateSubVariationItem.DropDownItems.Clear();
                    m_menuItemCreateSubVariationItem.DropDownItems.Add(m_menuItemCreateNewSubVariationGroup);
                }
            }
        }
    }
}
