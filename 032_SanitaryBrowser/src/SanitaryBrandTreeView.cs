/*
 * Shows favorite sanitary brands as tree nodes, with each brand's series as child nodes, and
 * tracks which brand or series the user picked. RebuildTree takes brands from the favorite sets
 * when ShowObjectSetPanel is true, placing them under a single all-brands root, or otherwise from
 * plain favorites at top level. It then restores the previous pick through SelectedNodeInternal.
 * Each selection change goes through the AfterSelect handler into SelectedBrand and
 * SelectedSeries. While the category filter is active, three node lists are refilled after every
 * rebuild, and owner-drawn text paints brand nodes missing from the chosen category's favorites
 * with an extra gray color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
    /// <summary>
    /// The constructor subscribes to the skin manager's theme event and loads images from it, so
    /// the skin manager is needed as soon as an instance is created.
    /// </summary>
    class SanitaryBrandTreeView : TreeView
    {
        #region Fields

        /// <summary>
        /// Set only by SetCategoryFilterActive. While it is false, ShouldHighlightNode returns
        /// false and RebuildTree skips refilling the node lists.
        /// </summary>
        private bool doHighlight;
        /// <summary>
        /// Selects which list decides highlighting. With Unknown, a brand node is highlighted only
        /// when its brand is absent from all three categories.
        /// </summary>
        private SanitaryCategoryTypes categoryFilter = SanitaryCategoryTypes.Unknown;
        /// <summary>
        /// Brand nodes whose BrandID is not among the MainSection brand IDs. The list holds
        /// references to live TreeNode objects, so it has to be refilled whenever the nodes are
        /// recreated.
        /// </summary>
        private List<TreeNode> allLargeBrands = new List<TreeNode>();
        /// <summary>
        /// Brand nodes whose BrandID is not among the Bath brand IDs.
        /// </summary>
        private List<TreeNode> allSmallBrands = new List<TreeNode>();
        /// <summary>
        /// Brand nodes whose BrandID is not among the Kitchen brand IDs.
        /// </summary>
        private List<TreeNode> allSinkBrands = new List<TreeNode>();

        #endregion

        #region Constructor

        /// <summary>
        /// Images are loaded once here and loaded again on every skin theme change.
        /// </summary>
        public SanitaryBrandTreeView()
        {
            InitializeComponent();
            ApplyDesign();
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            ApplyDesign();
        }

        private void ApplyDesign()
        {
            ApplyImages();
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// OwnerDrawText sends text painting through OnDrawNode, which is where highlighting
        /// happens. Indexes of -1 leave nodes imageless unless they set their own indexes.
        /// </summary>
        private void InitializeComponent()
        {
            BorderStyle = BorderStyle.Fixed3D;
            Dock = DockStyle.Fill;
            FullRowSelect = true;
            HideSelection = false;
            ImageIndex = -1;
            SelectedImageIndex = -1;
            AfterSelect += BrowserTree_AfterSelect;
            AfterExpand += BrowserTree_Expanded;
            DrawMode = TreeViewDrawMode.OwnerDrawText;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Written by the AfterSelect handler. RebuildTree reads it to decide which node to select
        /// again.
        /// </summary>
        public FavoriteSanitaryBrand SelectedBrand { get; private set; }

        public FavoriteSanitarySeries SelectedSeries { get; private set; }

        /// <summary>
        /// Carries the node to select after a rebuild. RebuildTree and AddSeriesNodes write it, and
        /// RebuildTree applies it once updating ends.
        /// </summary>
        private TreeNode SelectedNodeInternal { get; set; }

        /// <summary>
        /// True uses favorite sets with an all-brands root; false uses plain favorites placed at
        /// top level.
        /// </summary>
        public bool ShowObjectSetPanel { get; internal set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Once this is off, ApplyImages returns early on theme changes, and nodes built later get
        /// no image indexes.
        /// </summary>
        public void DisableIcons()
        {
            ImageList = null;
            UseImageList = false;
        }

        /// <summary>
        /// Recreates every node, so TreeNode references held from before the call no longer belong
        /// to the tree.
        /// </summary>
        public void RebuildTree()
        {
            BeginUpdate();
            Nodes.Clear();
            // Cleared so a target found by the previous build is not reused. It is set again below
            // or in AddSeriesNodes.
            SelectedNodeInternal = null;

            List<FavoriteSanitaryBrand> brands;
            TreeNode allBrandsNode = null;

            if (ShowObjectSetPanel)
            {
                allBrandsNode = new TreeNode(Priteza.Framework.FrameworkStrings.ALL_BRANDS);
                Nodes.Add(allBrandsNode);
                // The root is expanded again after CollapseAll below, so the brand nodes stay
                // visible beneath it.
                allBrandsNode.Expand();
                brands = BuildFavoriteBrands();
            }
            else
            {
                brands = Priteza.Framework.Get.SaniSelector.Favorites.GetBrands();
            }

            foreach (FavoriteSanitaryBrand brand in brands)
            {
                TreeNode brandNode = new TreeNode(brand.BrandName);
                brandNode.Tag = brand;

                if (UseImageList)
                {
                    // Catalog-file brands use indexes 6 and 7 and all other brands use 0 and 1,
                    // matching the order in which ApplyImages adds the images.
                    if (brand.DatabaseType == SanitaryDatabaseTypes.SaniCatalogFileDatabase)
                    {
                        brandNode.ImageIndex = 6;
                        brandNode.SelectedImageIndex = 7;
                    }
                    else
                    {
                        brandNode.ImageIndex = 0;
                        brandNode.SelectedImageIndex = 1;
                    }
                }

                if (allBrandsNode != null)
                {
                    allBrandsNode.Nodes.Add(brandNode);
                }
                else
                {
                    Nodes.Add(brandNode);
                }

                // Series are added before the brand check, so a matching series can claim
                // SelectedNodeInternal. The brand node is chosen only when no series is selected.
                AddSeriesNodes(brand, brandNode);

                if (SelectedSeries == null && SelectedBrand != null && SelectedBrand.BrandID == brand.BrandID)
                {
                    SelectedNodeInternal = brandNode;
                }
            }

            // When nothing is selected and the all-brands root exists, the root becomes the
            // target. Without the root, no node is selected.
            if (SelectedSeries == null && SelectedBrand == null && allBrandsNode != null)
            {
                SelectedNodeInternal = allBrandsNode;
            }

            // Sorting happens inside the update block, and the selection is applied only after
            // EndUpdate.
            Sort();
            EndUpdate();

            if (SelectedNodeInternal != null)
            {
                // Collapsing first leaves only the path to the restored node expanded by
                // EnsureVisible. Setting SelectedNode raises AfterSelect, which rederives
                // SelectedBrand and SelectedSeries from the node's tag.
                CollapseAll();
                SelectedNode = SelectedNodeInternal;
                allBrandsNode?.Expand();
                if (SelectedNode != null)
                {
                    SelectedNode.EnsureVisible();
                }
            }

            // The highlight lists still point at the nodes that were just discarded, so they are
            // refilled from the new ones.
            if (doHighlight)
            {
                UpdateHighlightedNodes();
            }
        }

        /// <summary>
        /// Keeps the order of the favorite-set brand IDs and drops any ID with no matching
        /// database, so a repeated ID yields a repeated brand. Each brand takes its type, ID and
        /// name from the database that was found.
        /// </summary>
        public List<FavoriteSanitaryBrand> BuildFavoriteBrands()
        {
            List<string> brandIds = Priteza.Framework.Get.SaniSelector.FavoriteSets.GetBrands();
            List<ISanitaryDatabase> databases = SanitaryDataAccess.Instance.GetDatabases(true);
            List<FavoriteSanitaryBrand> brands = new List<FavoriteSanitaryBrand>();

            foreach (string brandId in brandIds)
            {
                ISanitaryDatabase database = FindDatabase(brandId, databases);
                if (database != null)
                {
                    brands.Add(new FavoriteSanitaryBrand(database.DatabaseType, database.BrandID, database.BrandName));
                }
            }

            return brands;
        }

        /// <summary>
        /// SelectedSeries is cleared first so the refill cannot mark a series node for selection.
        /// Only top-level nodes are compared. A match refills that brand's series children without
        /// changing the tree's selected node, and no match does nothing.
        /// </summary>
        public void SelectBrand(FavoriteSanitaryBrand brand)
        {
            SelectedSeries = null;

            foreach (TreeNode node in Nodes)
            {
                FavoriteSanitaryBrand nodeBrand = node.Tag as FavoriteSanitaryBrand;
                if (nodeBrand != null && nodeBrand.BrandID == brand.BrandID)
                {
                    AddSeriesNodes(nodeBrand, node);
                    return;
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds a new list of eight DPI-scaled 24x24 images in normal and selected pairs: brand
        /// at 0 and 1, series at 2 and 3, Series_New at 4 and 5, and partner brand at 6 and 7. If
        /// any image load throws, the images added up to that point are still assigned.
        /// </summary>
        private void ApplyImages()
        {
            if (!UseImageList)
                return;

            ImageList images = new ImageList();
            images.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(24, 24));
            images.ColorDepth = ColorDepth.Depth32Bit;
            try
            {
                images.Images.Add(Priteza.Framework.Get.SkinManager.GetImageById("TileDBBrowser\\Brand_Nonpartner.png"));
                images.Images.Add(Priteza.Framework.Get.SkinManager.GetImageById("TileDBBrowser\\Brand_Partner.png"));

                images.Images.Add(Priteza.Framework.Get.SkinManager.GetImageById("TileDBBrowser\\Series.png"));
                images.Images.Add(Priteza.Framework.Get.SkinManager.GetImageById("TileDBBrowser\\Series.png"));

                images.Images.Add(Priteza.Framework.Get.SkinManager.GetImageById("TileDBBrowser\\Series_New.png"));
                images.Images.Add(Priteza.Framework.Get.SkinManager.GetImageById("TileDBBrowser\\Series_New.png"));

                images.Images.Add(Priteza.Framework.Get.SkinManager.GetImageById("TileDBBrowser\\Brand_Partner.png"));
                images.Images.Add(Priteza.Framework.Get.SkinManager.GetImageById("TileDBBrowser\\Brand_Partner.png"));
            }
            catch (Exception ex)
            {
            }

            ImageList = images;
        }

        /// <summary>
        /// Replaces the brand node's children with its series, taken from the same source
        /// RebuildTree used. It marks the series whose SeriesID equals SelectedSeries for
        /// selection, and if two series share that ID, the later one wins.
        /// </summary>
        private void AddSeriesNodes(FavoriteSanitaryBrand brand, TreeNode brandNode)
        {
            brandNode.Nodes.Clear();

            List<FavoriteSanitarySeries> seriesList;
            if (ShowObjectSetPanel)
            {
                seriesList = Priteza.Framework.Get.SaniSelector.FavoriteSets.GetSeries(brand);
            }
            else
            {
                seriesList = Priteza.Framework.Get.SaniSelector.Favorites.GetSeries(brand);
            }

            foreach (FavoriteSanitarySeries series in seriesList)
            {
                TreeNode seriesNode = new TreeNode(series.SeriesName);
                seriesNode.Tag = series;

                if (UseImageList)
                {
                    seriesNode.ImageIndex = 2;
                    seriesNode.SelectedImageIndex = 3;
                }

                brandNode.Nodes.Add(seriesNode);

                if (SelectedSeries != null && SelectedSeries.SeriesID == series.SeriesID)
                {
                    SelectedNodeInternal = seriesNode;
                }
            }
        }


        #region Handlers

        void BrowserTree_Expanded(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// A brand tag sets the brand and clears the series. A series tag takes its brand from
        /// series.Brand.
        /// </summary>
        void BrowserTree_AfterSelect(object sender, TreeViewEventArgs e)
        {            
            var node = e.Node.Tag as FavoriteSanitaryBrand;
            var series = e.Node.Tag as FavoriteSanitarySeries;

            if(node != null)
            {
                SelectedBrand = node;
                SelectedSeries = null;
            }
            else if(series != null)
            {
                SelectedBrand = series.Brand;
                SelectedSeries = series;
            }

            // If user selected something, that is not Brand, or Series,
            // Save the selection to be none
            if (node == null && series == null)
            {
                SelectedBrand = null;
                SelectedSeries = null;
            }
        }



        #endregion

        #region Private properties

        private bool UseImageList { get; set; } = true;

        #endregion


        #endregion

        #region Mouse events

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            //make sure the item under the cursor is selected
            TreeNode selectedNode = GetNodeAt(e.X, e.Y);
            if (selectedNode == null && selectedNode == SelectedNode)
                return;

            // A right click moves the selection to the node under the cursor.
            if (e.Button == MouseButtons.Right)
                SelectedNode = selectedNode;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
        }
        #endregion

        #region BrowserTree events and initialization

        /// <summary>
        /// ResumeLayout carries out any layout that was suspended.
        /// </summary>
        public void RefreshLayout()
        {
            SuspendLayout();
            ResumeLayout();
        }
        /// <summary>
        /// A null string throws on Length, and an empty string changes nothing. Top-level nodes are
        /// searched in order, and the first hit ends the search, left selected and scrolled into
        /// view.
        /// </summary>
        public void FindNodeByText(string searchString)
        {
            SuspendLayout();

            if (searchString.Length == 0)
            {
                ResumeLayout();
                return;
            }

            foreach (TreeNode node in Nodes)
            {
                if (SearchRecursive(node, searchString))
                {
                    break;
                }
            }
            ResumeLayout();
        }

        /// <summary>
        /// Moves the selection one level up and collapses that parent so its children are hidden.
        /// At a root node, or with no selection, nothing changes.
        /// </summary>
        public void SelectParentNode()
        {
            SuspendLayout();
            TreeNode parentNode = SelectedNode?.Parent;
            if (parentNode != null)
            {
                SelectedNode = parentNode;
                SelectedNode.Collapse();
                SelectedNode.EnsureVisible();
            }
            ResumeLayout();
        }

        /// <summary>
        /// Matches a case-insensitive substring using invariant upper-casing, depth-first. It
        /// checks the node itself, then each child before that child's subtree. For example,
        /// searching "ser" under a brand "Alpha" with child "Series 1" selects the child. The first
        /// hit returns true and stops the walk.
        /// </summary>
        private bool SearchRecursive(TreeNode node, string searchString)
        {
            string searchStringToUpper = searchString.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            bool found = false;
            if (node.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture).IndexOf(searchStringToUpper) >= 0)
            {
                // Everything is collapsed before selecting, so EnsureVisible expands only the
                // ancestors of the hit.
                CollapseAll();
                SelectedNode = node;
                SelectedNode.EnsureVisible();
                return true;
            }

            if (node.Nodes == null)
                return false;

            foreach (TreeNode descendant in node.Nodes)
            {
                if (descendant.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture).IndexOf(searchStringToUpper) >= 0)
                {
                    //Found the requested node --> select it and make visible
                    CollapseAll();

                    SelectedNode = descendant;
                    SelectedNode.EnsureVisible();

                    found = true;
                    break;
                }
                if (SearchRecursive(descendant, searchString)) { found = true; break; }
            }
            return found;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
        }

        #endregion

        #region Node highlighting

        /// <summary>
        /// Runs for each node's text because of OwnerDrawText. Highlighted nodes get an extra gray
        /// color argument.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            if (ShouldHighlightNode(e.Node))
            {
                AdvancedTreeView.OnDrawNode(e, BackColor, Color.FromArgb(170, 170, 170));
            }
            else
            {
                AdvancedTreeView.OnDrawNode(e, BackColor);
            }
        }

        /// <summary>
        /// The lists hold brands missing from each category, so with Bath chosen, a brand node is
        /// highlighted when its ID is not among the Bath IDs. Series nodes are never put in the
        /// lists, so they are never highlighted.
        /// </summary>
        bool ShouldHighlightNode(TreeNode node)
        {
            if(!doHighlight)
            {
                return false;
            }
            bool should = false;

            switch (categoryFilter)
            {
                case SanitaryCategoryTypes.MainSection:
                {
                    if(allLargeBrands != null && allLargeBrands.Contains(node))
                    {
                        should = true;
                    }
                    break;
                }
                case SanitaryCategoryTypes.Bath:
                {
                    if (allSmallBrands != null && allSmallBrands.Contains(node))
                    {
                        should = true;
                    }
                    break;
                }
                case SanitaryCategoryTypes.Kitchen:
                {
                    if (allSinkBrands != null && allSinkBrands.Contains(node))
                    {
                        should = true;
                    }
                    break;
                }
                case SanitaryCategoryTypes.Unknown:
                {
                    if (allLargeBrands != null && allSmallBrands != null && allSinkBrands != null &&
                        allLargeBrands.Contains(node) && allSmallBrands.Contains(node) && allSinkBrands.Contains(node))
                    {
                        should = true;
                    }
                    break;
                }
                default:
                break;
            }

            return should;
        }

        /// <summary>
        /// Clears and refills all three lists from the current nodes, querying favorites and
        /// databases once per category on every call.
        /// </summary>
        private void UpdateHighlightedNodes()
        {
            allLargeBrands.Clear();
            allSmallBrands.Clear();
            allSinkBrands.Clear();

            List<string> largeBrandIds = GetCategoryBrandIds(SanitaryCategoryTypes.MainSection);
            List<string> smallBrandIds = GetCategoryBrandIds(SanitaryCategoryTypes.Bath);
            List<string> sinkBrandIds = GetCategoryBrandIds(SanitaryCategoryTypes.Kitchen);

            CollectHighlightedNodes(Nodes, largeBrandIds, smallBrandIds, sinkBrandIds);
        }

        /// <summary>
        /// Returns the category's favorite brand IDs that have a matching database, in favorite
        /// order. IDs with no database are dropped.
        /// </summary>
        private List<string> GetCategoryBrandIds(SanitaryCategoryTypes category)
        {
            List<string> favoriteBrandIds = Priteza.Framework.Get.SaniSelector.FavoriteSets.GetBrands(category);
            List<ISanitaryDatabase> databases = SanitaryDataAccess.Instance.GetDatabases(true);
            List<string> brandIds = new List<string>();

            foreach (string favoriteBrandId in favoriteBrandIds)
            {
                ISanitaryDatabase database = FindDatabase(favoriteBrandId, databases);
                if (database != null)
                {
                    brandIds.Add(database.BrandID);
                }
            }

            return brandIds;
        }

        /// <summary>
        /// Does a linear scan and returns the first database with an equal BrandID, or null if none
        /// matches.
        /// </summary>
        private ISanitaryDatabase FindDatabase(string brandId, List<ISanitaryDatabase> databases)
        {
            foreach (ISanitaryDatabase database in databases)
            {
                if (database.BrandID == brandId)
                {
                    return database;
                }
            }

            return null;
        }

        /// <summary>
        /// Walks the whole tree, children first, and puts each brand node into every list whose
        /// category lacks its ID. Example: a brand whose ID appears only among the Bath IDs lands
        /// in the large and sink lists. It is then highlighted under MainSection or Kitchen, but
        /// not under Bath or Unknown.
        /// </summary>
        private void CollectHighlightedNodes(TreeNodeCollection nodes, List<string> largeBrandIds, List<string> smallBrandIds, List<string> sinkBrandIds)
        {
            if (nodes == null)
            {
                return;
            }

            foreach (TreeNode node in nodes)
            {
                CollectHighlightedNodes(node.Nodes, largeBrandIds, smallBrandIds, sinkBrandIds);

                FavoriteSanitaryBrand brand = node?.Tag as FavoriteSanitaryBrand;
                if (brand != null)
                {
                    if (!largeBrandIds.Contains(brand.BrandID))
                    {
                        allLargeBrands.Add(node);
                    }
                    if (!smallBrandIds.Contains(brand.BrandID))
                    {
                        allSmallBrands.Add(node);
                    }
                    if (!sinkBrandIds.Contains(brand.BrandID))
                    {
                        allSinkBrands.Add(node);
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// Only stores the value. The lists do not depend on it, so the new filter applies when
        /// nodes are next painted.
        /// </summary>
        public void SetCategoryFilter(SanitaryCategoryTypes filter)
        {
            categoryFilter = filter;
        }

        public void SetCategoryFilterActive(bool active)
        {
            // The lists are emptied either way, and they are refilled only when highlighting is
            // switched on.
            doHighlight = active;
            allLargeBrands.Clear();
            allSmallBrands.Clear();
            allSinkBrands.Clear();

            if (!active)
            {
                return;
            }

            UpdateHighlightedNodes();
        }

    }
}
