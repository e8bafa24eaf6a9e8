/*
 * Shows material library databases (brands), their series and pattern folders in a themed,
 * owner-drawn WinForms tree, in one of two layouts: a flat list of brands, or brands grouped under
 * material categories. Each node's Tag holds what it stands for: a MaterialBrand, MaterialSeries,
 * MaterialLibraryGroup or a folder path string. onAfterSelect turns the selected node's Tag into
 * the public Selected* and folder-path properties. The Select* methods search the built nodes,
 * move the selection and paint the picked node with fixed highlight colors. OnAfterSelect resets
 * the previously picked node's colors, so the two must run in that order. Node icons are indexes
 * into an image list that is rebuilt whenever the skin theme changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.DB;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.Forms.MaterialAssistant;
using static Priteza.Framework.Get;
using Priteza.Framework.Materials;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.MaterialBrowser
{
 
    public class MaterialLibraryDatabaseTreeView : TreeView
    {
        /// <summary>
        /// Node that received the highlight colors on the last selection; OnAfterSelect restores it
        /// to the control's colors before the new node takes its place.
        /// </summary>
        private TreeNode _lastSelectedNode;

        /// <summary>
        /// Painted onto nodes picked by the Select* methods, so the pick stays visible while
        /// HideSelection hides the native highlight when focus leaves the tree.
        /// </summary>
        private Color _selectedBackColor=ColorSchema.ActiveControlColor;
        private Color _selectedForeColor=Color.White;

        /// <summary>
        /// Order matters: InitializeComponent sets colors and handlers, ReloadImages assigns the
        /// first image list, and owner-draw text routes text drawing through OnDrawNode.
        /// </summary>
        public MaterialLibraryDatabaseTreeView()
        {
            InitializeComponent();

            ReloadImages();

            DrawMode = TreeViewDrawMode.OwnerDrawText;
            
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
           ReloadImages();
        }

        /// <summary>
        /// On the first call ImageList is still null, so only FillImages runs; later calls empty
        /// the old list before a new one is assigned.
        /// </summary>
        private void ReloadImages()
        {
            if(ImageList!=null && ImageList.Images.Count>0)
            {
                ImageList.Images.Clear();
            }

            FillImages();
        }
        /// <summary>
        /// All text drawing goes to the shared AdvancedTreeView helper with this view's BackColor;
        /// the base drawing is not called.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {

            AdvancedTreeView.OnDrawNode(e, BackColor);
        
        }

        /// <summary>
        /// Set when a brand node is selected, or to the owning brand when a series node is
        /// selected; null for any other selection.
        /// </summary>
        public MaterialBrand SelectedDatabase
        {
            get;
            private set;
        }

        public MaterialSeries SelectedSeries
        {
            get;
            private set;
        }

        public MaterialLibraryGroup SelectedMaterialGroup
        {
            get;
            private set;
        }

        /// <summary>
        /// Full folder path taken from a folder node's string Tag; null unless a folder node is
        /// selected.
        /// </summary>
        public string MaterialAssistantFolderPath
        {
            get;
            private set;
        }

        /// <summary>
        /// HideSelection is true, so once focus leaves the tree only the colors painted by the
        /// Select* methods mark the chosen node.
        /// </summary>
        private void InitializeComponent()
        {
          
            this.BorderStyle = BorderStyle.None;     
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FullRowSelect = true;
            this.HideSelection = true;
            this.ImageIndex = -1;
            this.SelectedImageIndex = -1;
            this.AfterSelect += onAfterSelect;
            this.AfterExpand += onAfterExpand;
            
            BackColor = ColorSchema.PanelBackgroundColor;
        }

        /// <summary>
        /// Each image's position in the list is the index that nodes use: 2/3 series, 6/7 brand and
        /// folder nodes, 12 brand with an update, 14/15 category groups. Entries are added in pairs
        /// so a normal index and its selected index show the same picture. If any lookup throws,
        /// the empty catch keeps the images added so far and the later indexes do not exist.
        /// </summary>
        private void FillImages()
        {
            ImageList imageList = new ImageList();
            // Base size of 24×24 pixels, scaled for the current DPI.
            imageList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(24, 24));
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            try
            {
                imageList.Images.Add(Get.SkinManager.GetImageById(@"TileDBBrowser\Brand_Nonpartner.png"));
                imageList.Images.Add(Get.SkinManager.GetImageById(@"TileDBBrowser\Brand_Nonpartner.png"));
                imageList.Images.Add(Get.SkinManager.GetImageById(@"TileDBBrowser\Series.png"));
                imageList.Images.Add(Get.SkinManager.GetImageById(@"TileDBBrowser\Series.png"));
                imageList.Images.Add(Get.SkinManager.GetImageById(@"TileDBBrowser\Series_New.png"));
                imageList.Images.Add(Get.SkinManager.GetImageById(@"TileDBBrowser\Series_New.png"));
                imageList.Images.Add(Get.SkinManager.GetImageById(@"TileDBBrowser\Brand_Partner.png"));
                imageList.Images.Add(Get.SkinManager.GetImageById(@"TileDBBrowser\Brand_Partner.png"));
                
                imageList.Images.Add(Get.SkinManager.GetImageById(@"TileDBBrowser\Brand_Restricted.png"));
                imageList.Images.Add(Get.SkinManager.GetImageById(@"LanlaNo\plsNode.png"));
                imageList.Images.Add(Get.SkinManager.GetImageById(@"LanlaNo\wgsNode.png"));
                imageList.Images.Add(Get.SkinManager.GetImageById(@"TileDBBrowser\Brand_Nonpartner_UpdateAvailable.png"));
                imageList.Images.Add(Get.SkinManager.GetImageById(@"TileDBBrowser\Brand_Partner_UpdateAvailable.png"));
                imageList.Images.Add(Get.SkinManager.GetImageById(@"TileDBBrowser\Brand_Restricted_UpdateAvailable.png"));
                imageList.Images.Add(Get.SkinManager.GetIconById(@"Main\openFolder_24.ico", 24).ToBitmap());
                imageList.Images.Add(Get.SkinManager.GetIconById(@"Main\currentFolder.ico", 24).ToBitmap());
            }
            catch{}
            this.ImageList = imageList;
        }

        /// <summary>
        /// Flat layout: one root node per brand in input order, each with its series, followed by
        /// the pattern folders at root level. No Sort call is made, so the input order is kept.
        /// </summary>
        public void Fill(List<MaterialBrand> materialLibraryBrands)
        {
            SelectedSeries = null;
            this.Nodes.Clear();

            // With force false the cached update list is reused, so the operation is queried only
            // while the list is still null.
            LoadNewAvailableUpdateItems(false);

            foreach (MaterialBrand brand in materialLibraryBrands)
            {
                
                var brandName = brand.Name;

                // The custom database gets a localized caption instead of its stored name; its Tag
                // is still the brand object.
                if (brand.BrandID == MaterialBrand.CUSTOM_DATABASE_ID)
                {
                    brandName = FrameworkStrings.CUSTOM_MATERIALS;
                }

                TreeNode node = new TreeNode(brandName);
                node.Tag = brand;
                SetBrandImage(brand, node);
                this.Nodes.Add(node);
                FillBrandSeries(brand, node);
            }

            // A null parent puts the folder nodes at root level, after all brands.
            AddPatternFolders(null);
        }

        /// <summary>
        /// Lists the subdirectories of the pattern folder and makes one node per name.
        /// GetFileNameWithoutExtension drops anything after the last dot, so a folder named "a.b"
        /// shows as "a", and AddFolderNodes then builds its Tag path as "...\a".
        /// </summary>
        private void AddPatternFolders(TreeNode parent)
        {
            List<string> folderNames = new List<string>();

            string[] patternFolderPaths = System.IO.Directory.GetDirectories(MaterialAssistant.PatternFolderAbsolutePath);

            foreach(var folderPath in patternFolderPaths)
            {
                folderNames.Add(Path.GetFileNameWithoutExtension(folderPath));
            }

            AddFolderNodes(parent, folderNames);
        }

        /// <summary>
        /// Each node's Tag is the pattern folder path plus "\" plus the name, which onAfterSelect
        /// exposes as MaterialAssistantFolderPath. Names are not checked against the disk.
        /// </summary>
        private void AddFolderNodes(TreeNode parent, List<string> folderNames)
        {
            foreach (string text in folderNames)
            {
                string name = text;

                string path = MaterialAssistant.PatternFolderAbsolutePath + @"\"+text;

                TreeNode item = new TreeNode(name)
                {
                    Tag = path
                };
                // Folder nodes share the brand images at 6/7.
                item.ImageIndex = 6;
                item.SelectedImageIndex = 7;
                if (parent != null)
                {
                    parent.Nodes.Add(item);
                    continue;
                }
                this.Nodes.Add(item);
            }
        }

        /// <summary>
        /// Category layout: an optional custom database node at root, then one group node per
        /// category with its brands beneath. Unlike the brand overload, it does not load the update
        /// list, so update icons depend on whatever list an earlier call loaded; if none was
        /// loaded, no update icons appear.
        /// </summary>
        public void Fill(List<MaterialLibraryGroup> materilaGroups)
        {
            SelectedSeries = null;
            SelectedDatabase = null;
            this.Nodes.Clear();

            var customDb = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(MaterialBrand.CUSTOM_DATABASE_ID);
            
            if(customDb!=null)
            {
                // Renames the database info before CreateBrandNode reads brand.Name, so the node
                // shows the localized caption.
                customDb.DBInfo.Name = FrameworkStrings.CUSTOM_MATERIALS;
                this.Nodes.Add(CreateBrandNode(customDb.DBInfo));
            }

            foreach (MaterialLibraryGroup materialGroup in materilaGroups)
            {
                TreeNode nodeCategory = new TreeNode(materialGroup.MaterialCategory.Description);
                nodeCategory.Tag = materialGroup;
                SetGroupImage(materialGroup, nodeCategory);
                this.Nodes.Add(nodeCategory);
                // Groups whose Databases list is null or empty get no brand children, but may
                // still get folder nodes below.
                if (materialGroup.Databases != null && materialGroup.Databases.Count > 0)
                {
                    foreach (MaterialBrand brand in materialGroup.Databases)
                    {
                        nodeCategory.Nodes.Add(CreateBrandNode(brand));
                    }
                }

                // Stucco and wall-covering categories get fixed folder nodes under the group, with
                // paths built under the pattern folder whether or not those folders exist.
                if (MaterialTypeManager.Instance.IsStucco_Category(materialGroup.MaterialCategory))
                {
                    var folderNames = new List<string>()
                    {
                        "Sopro",
                        "Wellwall"
                    };

                    AddFolderNodes(nodeCategory, folderNames);
                }

                if (MaterialTypeManager.Instance.IsWallCovering_Category(materialGroup.MaterialCategory))
                {
                    var folderNames = new List<string>()
                    {
                        "Erfurt"
                    };

                    AddFolderNodes(nodeCategory, folderNames);
                }
            }

            // TreeView.Sort orders nodes alphabetically by Text at every level, so the custom
            // database node and the folder nodes end up mixed in with the rest.
            Sort();
        }

        /// <summary>
        /// Builds a brand node with its image and fully loaded series children.
        /// </summary>
        private TreeNode CreateBrandNode(MaterialBrand brand)
        {
            TreeNode result = new TreeNode(brand.Name)
            {
                Tag = brand
            };
            SetBrandImage(brand, result);
            FillBrandSeries(brand, result);
            return result;
        }

        /// <summary>
        /// Normal brands use 6 and, when selected, 7; a brand listed as updatable uses 12 in both
        /// states.
        /// </summary>
        private void SetBrandImage(MaterialBrand brand, TreeNode node)
        {
            node.ImageIndex = ((!HasNewUpdate(brand)) ? 6 : 12);
            node.SelectedImageIndex = ((!HasNewUpdate(brand)) ? 7 : 12);
        }

        private void SetGroupImage(MaterialLibraryGroup group, TreeNode node)
        {
            node.ImageIndex = 14;
            node.SelectedImageIndex = 15;
        }

        /// <summary>
        /// Matches by brand Name, not BrandID; a null update list means no brand shows the update
        /// image.
        /// </summary>
        private bool HasNewUpdate(MaterialBrand brand)
        {
            return NewAvailableUpdateItemsInfo != null && NewAvailableUpdateItemsInfo.Contains(brand.Name);
        }

        /// <summary>
        /// The non-short-circuit | still evaluates both bools. The list loads only if the named
        /// operation is registered. If it is not, the list stays null and every later call tries
        /// again. Any exception is swallowed and leaves the previous list in place.
        /// </summary>
        private void LoadNewAvailableUpdateItems(bool force = false)
        {
            if (NewAvailableUpdateItemsInfo == null | force)
            {
                try
                {
                    string text = "void GetNewAvailableMaterialUpdateItems()";
                    if (OperationManager.Exist(text))
                    {
                        NewAvailableUpdateItemsInfo = (List<string>)OperationManager.Execute(text, null);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Brand names with a pending update; null until loaded.
        /// </summary>
        private List<string> NewAvailableUpdateItemsInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Searches only root nodes, so in the category layout brand nodes nested under groups are
        /// left as they are. On the first BrandID match it swaps in the new brand object,
        /// optionally reloads the update list before choosing the image, and rebuilds the series
        /// children.
        /// </summary>
        public void RefreshDatabase(MaterialBrand database, bool checkNewUpdate = false)
        {
            SelectedSeries = null;
            foreach (TreeNode result in this.Nodes)
            {
                MaterialBrand materialBrand = result.Tag as MaterialBrand;
                if (materialBrand != null && materialBrand.BrandID == database.BrandID)
                {
                    result.Tag = database;
                    if (checkNewUpdate)
                    {
                        LoadNewAvailableUpdateItems(force: true);
                    }

                    SetBrandImage(database, result);
                    FillBrandSeries(database, result);
                    break;
                }
            }
        }

        private void onAfterExpand(object sender, TreeViewEventArgs e)
        {
            TreeNode node =  e.Node;
            MaterialBrand materialBrand = node.Tag as MaterialBrand;
        }

        /// <summary>
        /// True only when a node has exactly one child and that child has no Tag.
        /// </summary>
        private bool HasPlaceholderChild(TreeNode node)
        {
            if (node.Nodes.Count == 1 && node.Nodes[0].Tag == null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs after OnAfterSelect calls the base. It clears all four outputs, then fills them
        /// from the Tag type, checked in order: brand, series, group, non-empty string. A null or
        /// empty-string Tag leaves all of them null.
        /// </summary>
        private void onAfterSelect(object sender, TreeViewEventArgs e)
        {
            SelectedSeries = null;
            SelectedDatabase = null;
            MaterialAssistantFolderPath = null;
            SelectedMaterialGroup = null;
            MaterialBrand materialBrand = e.Node.Tag as MaterialBrand;
            MaterialSeries materialSeries = e.Node.Tag as MaterialSeries;
            var groupItem=e.Node.Tag as MaterialLibraryGroup;
            var strPath=e.Node.Tag as string;

            if (materialBrand != null)
            {
                SelectedDatabase = materialBrand;
                return;
            }
            if (materialSeries != null)
            {
                SelectedDatabase = materialSeries.Brand;
                SelectedSeries = materialSeries;
                return;
            }

            if(groupItem!=null)
            {
                SelectedDatabase = null;
                SelectedSeries = null;

                SelectedMaterialGroup = groupItem;
                return;
            }
            if(!string.IsNullOrEmpty(strPath))
            {
                SelectedDatabase = null;
                SelectedSeries = null;
                MaterialAssistantFolderPath = strPath;
                return;
            }
        }

        /// <summary>
        /// Clears the children first so repeated calls do not duplicate series. If no manager
        /// exists for the brand, the node is left with no children.
        /// </summary>
        private static void FillBrandSeries(MaterialBrand brand, TreeNode brandNode)
        {
            brandNode.Nodes.Clear();

            MaterialLibraryManufacturerDBManager manufacturerDBManager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(brand.BrandID);

            if (manufacturerDBManager == null)
            {
                return;
            }

            List<MaterialSeries> series = new List<MaterialSeries>();
            // The connection is closed even if GetSeries throws; the exception then propagates to
            // the caller and no series nodes are added.
            try
            {
                manufacturerDBManager.OpenConnection();
                series = manufacturerDBManager.GetSeries();
            }
            finally
            {
                manufacturerDBManager?.CloseConnection();
            }
            foreach (MaterialSeries materialSeries in series)
            {                       
                TreeNode node = new TreeNode(materialSeries.Name);
                node.Tag = materialSeries;
                node.ImageIndex = 2;
                node.SelectedImageIndex = 3;
                brandNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// A right-click moves the selection to the node under the pointer so context actions apply
        /// to it. Over empty space GetNodeAt returns null, so when a node was selected the
        /// selection is cleared.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            TreeNode nodeAt = GetNodeAt(e.X, e.Y);
            if (nodeAt != null || nodeAt != SelectedNode)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    SelectedNode = nodeAt;
                }
            }
        }

        /// <summary>
        /// Looks for the series' brand among root nodes and among brand nodes one level under
        /// category groups, comparing brands with IsEqualTo, then selects the matching series node
        /// below that brand.
        /// </summary>
        public void SelectNodeBySeries(MaterialSeries series)
        {
            if (series == null)
            {
                return;
            }
            this.SuspendLayout();
            foreach (TreeNode node in this.Nodes)
            {
                MaterialBrand materialBrand = node.Tag as MaterialBrand;
                if (materialBrand != null && materialBrand.IsEqualTo(series.Brand))
                {
                    // A brand showing only a tagless child gets its real series loaded before the
                    // search.
                    if (HasPlaceholderChild(node))
                    {
                        FillBrandSeries(materialBrand, node);
                    }
                    if (SelectSeriesNode(node, series))
                    {
                        break;
                    }
                }

                if (node.Tag is MaterialLibraryGroup)
                {
                    if (node.Nodes != null)
                    {
                        // The break inside this loop leaves only this group's loop; the outer loop
                        // goes on to the remaining root nodes.
                        foreach (TreeNode node2 in node.Nodes)
                        {
                            MaterialBrand materialBrand2 = node2.Tag as MaterialBrand;
                            if (materialBrand2 != null && materialBrand2.IsEqualTo(series.Brand))
                            {
                                if (HasPlaceholderChild(node2))
                                {
                                    FillBrandSeries(materialBrand2, node2);
                                }
                                if (SelectSeriesNode(node2, series))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Moves the selection up one level, collapsing and highlighting the parent. It returns
        /// true only when a root node was selected and the selection is cleared. Example in the
        /// category layout: series → brand (false), brand → group (false), group → nothing (true).
        /// With nothing selected it returns false.
        /// </summary>
        public bool SelectParentNode()
        {
            bool result = false;
            this.SuspendLayout();
            TreeNode parent = SelectedNode?.Parent;
            if (parent != null)
            {
                SelectedNode = parent;
                SelectedNode.Collapse();
                SelectedNode.EnsureVisible();
                SelectedNode.BackColor = _selectedBackColor;
                SelectedNode.ForeColor = _selectedForeColor;
            }
            if (SelectedNode != null && parent == null)
            {
                SelectedNode = null;
                result = true;
            }

            this.ResumeLayout();
            return result;
        }

        /// <summary>
        /// Returns early if the selected node is already this brand, leaving the expansion state as
        /// it is. Otherwise each root node is checked: for a group, its child brands are searched;
        /// for a brand, the node itself is compared. The first match collapses the tree and is
        /// highlighted.
        /// </summary>
        public void SelectNodeByDatabase(MaterialBrand database)
        {
            if (database == null)
            {
                return;
            }

            if (SelectedNode != null)
            {
                MaterialBrand materialBrand = SelectedNode.Tag as MaterialBrand;
                if (materialBrand != null && materialBrand.IsEqualTo(database))
                {
                    return;
                }
            }

            this.SuspendLayout();
            foreach (TreeNode npde in this.Nodes)
            {
                MaterialBrand materialBrand2 = npde.Tag as MaterialBrand;

                var groupItem = npde.Tag as MaterialLibraryGroup;

                bool isDone = false;

                if(groupItem!=null)
                {
                    foreach (var childNode in npde.Nodes)
                    {
                        var mBrand= (childNode as TreeNode).Tag as MaterialBrand;

                        if (mBrand != null && mBrand.IsEqualTo(database))
                        {
                            CollapseAll();
                            SelectedNode = childNode as TreeNode;
                            SelectedNode.EnsureVisible();
                            SelectedNode.BackColor = _selectedBackColor;
                            SelectedNode.ForeColor = _selectedForeColor;

                            isDone = true;
                            break;
                        }
                    }

                    if (isDone)
                        break;
                }

                if (materialBrand2 != null && materialBrand2.IsEqualTo(database))
                {
                    CollapseAll();
                    SelectedNode = npde;
                    SelectedNode.EnsureVisible();
                    SelectedNode.BackColor = _selectedBackColor;
                    SelectedNode.ForeColor = _selectedForeColor;
                    break;
                }
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Compares CategoryID on root group nodes only, with the same early return when that group
        /// is already selected.
        /// </summary>
        public void SelectNodeByMaterialCategory(MaterialCategory materialCategory)
        {
            if (materialCategory == null)
            {
                return;
            }

            if (SelectedNode != null)
            {
                var groupItem = SelectedNode.Tag as MaterialLibraryGroup;
               
                if (groupItem != null && groupItem.MaterialCategory != null && groupItem.MaterialCategory.CategoryID == materialCategory.CategoryID)
                {
                    return;
                }
            }

            this.SuspendLayout();
            foreach (TreeNode npde in this.Nodes)
            {
                var groupItem  = npde.Tag as MaterialLibraryGroup;
                if (groupItem != null && groupItem.MaterialCategory != null && groupItem.MaterialCategory.CategoryID == materialCategory.CategoryID)
                {
                    CollapseAll();
                    SelectedNode = npde;
                    SelectedNode.EnsureVisible();
                    SelectedNode.BackColor = _selectedBackColor;
                    SelectedNode.ForeColor = _selectedForeColor;
                    break;
                }
            }

            this.ResumeLayout();
        }


        /// <summary>
        /// Depth-first search of a node's children for a matching series. The scan stops at the
        /// first child whose Tag is not a MaterialSeries. It returns true when a direct child
        /// matches.
        /// </summary>
        private bool SelectSeriesNode(TreeNode parent, MaterialSeries series)
        {
            if (parent == null || parent.Nodes == null || parent.Nodes.Count == 0)
            {
                return false;
            }
            foreach (TreeNode node in parent.Nodes)
            {
                MaterialSeries materialSeries = node.Tag as MaterialSeries;

                if (materialSeries == null)
                {
                    // A child with no series Tag, such as a tagless child or a folder node, ends
                    // the scan of this level with false.
                    return false;
                }

                if (materialSeries.IsEqualTo(series))
                {
                    // CollapseAll runs before the assignment, so EnsureVisible then expands only
                    // the path down to the chosen node.
                    CollapseAll();
                    SelectedNode = node;
                    SelectedNode.EnsureVisible();
                    SelectedNode.BackColor = _selectedBackColor;
                    SelectedNode.ForeColor = _selectedForeColor;
                    return true;
                }
                if (SelectSeriesNode(node, series))
                {
                    break;
                }
            }
            return false;
        }

        /// <summary>
        /// Ordinal string equality on BrandID against root nodes only; nested brand nodes in the
        /// category layout are not matched.
        /// </summary>
        public void SelectNodeByBrandID(string brandID)
        {
            this.SuspendLayout();
            if (brandID.Length == 0)
            {
                return;
            }

            foreach (TreeNode mNode in this.Nodes)
            {
                MaterialBrand materialBrand = mNode.Tag as MaterialBrand;
                if (materialBrand != null && brandID == materialBrand.BrandID)
                {
                    CollapseAll();
                    SelectedNode = mNode;
                    SelectedNode.EnsureVisible();
                    SelectedNode.BackColor = _selectedBackColor;
                    SelectedNode.ForeColor = _selectedForeColor;
                    return;
                }
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Selects the first node, in depth-first order, whose text contains the name, ignoring
        /// case. Example: "ser" matches "Main Series" because both are upper-cased with the
        /// invariant culture before IndexOf.
        /// </summary>
        public void SelectNodeByName(string name)
        {
            this.SuspendLayout();
            if (name.Length == 0)
            {
                return;
            }
            foreach (TreeNode node in this.Nodes)
            {
                if (SelectNodeByNameRecursive(node, name))
                {
                    break;
                }
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// The parent's own text is tested first. Then each child is tested directly before the
        /// search goes down into it, so a matching child is chosen before any of its descendants.
        /// </summary>
        private bool SelectNodeByNameRecursive(TreeNode parent, string name)
        {
            string value = name.ToUpper(CultureInfo.InvariantCulture);
            bool result = false;
            if (parent.Text.ToUpper(CultureInfo.InvariantCulture).IndexOf(value) >= 0)
            {
                CollapseAll();
                SelectedNode = parent;
                SelectedNode.EnsureVisible();
                SelectedNode.BackColor = _selectedBackColor;
                SelectedNode.ForeColor = _selectedForeColor;
                return true;
            }
            if (parent.Nodes == null)
            {
                return false;
            }
            foreach (TreeNode node in parent.Nodes)
            {
                if (node.Text.ToUpper(CultureInfo.InvariantCulture).IndexOf(value) >= 0)
                {
                    CollapseAll();
                    SelectedNode = node;
                    SelectedNode.EnsureVisible();
                    SelectedNode.BackColor = _selectedBackColor;
                    SelectedNode.ForeColor = _selectedForeColor;
                    result = true;
                    break;
                }
                if (SelectNodeByNameRecursive(node, name))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Selects the first node whose Tag matches, searching depth-first from each root node.
        /// </summary>
        public void SelectNodeByTag(object tag)
        {
            this.SuspendLayout();
            if (tag == null)
            {
                return;
            }

            foreach (TreeNode node in this.Nodes)
            {
                if (SelectNodeByTagRecursive(node, tag))
                {
                    break;
                }
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// The node passed in is compared with Equals, while its children are compared by reference
        /// with ==. A child that is equal but not the same object is still found one level down,
        /// when the recursive call tests it with Equals.
        /// </summary>
        private bool SelectNodeByTagRecursive(TreeNode parent, object tag)
        {
            bool result = false;
            if (parent.Tag.Equals(tag))
            {
                CollapseAll();
                SelectedNode = parent;
                SelectedNode.EnsureVisible();
                SelectedNode.BackColor = _selectedBackColor;
                SelectedNode.ForeColor = _selectedForeColor;
                return true;
            }
            if (parent.Nodes == null)
            {
                return false;
            }
            foreach (TreeNode node in parent.Nodes)
            {
                if (node.Tag == tag)
                {
                    CollapseAll();
                    SelectedNode = node;
                    SelectedNode.EnsureVisible();
                    SelectedNode.BackColor = _selectedBackColor;
                    SelectedNode.ForeColor = _selectedForeColor;
                    result = true;
                    break;
                }
                if (SelectNodeByTagRecursive(node, tag))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Setting SelectedNode in the Select* methods calls this first, which resets the previous
        /// node to the control's colors. The caller then paints the new node, so the highlight
        /// survives. The base call raises AfterSelect, which reaches onAfterSelect.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (_lastSelectedNode != null)
            {
                _lastSelectedNode.BackColor = this.BackColor;
                _lastSelectedNode.ForeColor = this.ForeColor;
            }
            _lastSelectedNode = e.Node;
            base.OnAfterSelect(e);
        }

        /// <summary>
        /// Repaints when a node was picked earlier, so the owner-drawn node colors show once the
        /// native selection highlight is hidden.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (_lastSelectedNode != null)
            {
                this.Refresh();
            }
            base.OnLostFocus(e);
        }
    }
}
