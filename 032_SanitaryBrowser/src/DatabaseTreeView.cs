using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Additional.SaniBrowser;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.AddOn;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
    public class DatabaseTreeView : TreeView
    {
        #region Members

        /// <summary>Выбранная база данных.</summary>
        public ISanitaryDatabase SelectedDatabase { get; private set; }

        /// <summary>Выбранная серия выбранной базы данных.</summary>
        public ISanitarySeries SelectedSeries { get; private set; }

        /// <summary>Выбранный тип ключа (IDMFilter) для выбранной серии выбранной базы данных. </summary>
        public IDMCombinationObjectFilter SelectedIDMFilter { get; private set; }

        /// <summary>Выбранная группа серий выбранной базы данных.</summary>
        public ISanitarySeriesGroup SelectedSeriesGroup { get; private set; }

        /// <summary>
        /// Set by AfterSelect when a product line node is picked, with SelectedDatabase taken from
        /// the line. FillDatabases, SelectDatabase and every AfterSelect reset it to null.
        /// </summary>
        public ISanitaryProductLine SelectedProductLine { get; private set; }

        /// <summary>
        /// Product type behind a selected product group node; AfterSelect takes SelectedDatabase
        /// from it and clears it on each new selection.
        /// </summary>
        public ISanitaryProductType SelectedProductType { get; private set; }

        /// <summary>
        /// Set from the top-level ancestor of the selected node when that ancestor is a
        /// sub-category, or from the node itself when a sub-category node is selected; otherwise
        /// null.
        /// </summary>
        public SanitarySubCategory SelectedSanitarySubCategory { get; private set; }

        /// <summary>
        /// The list loaded by FillDatabases in SubCategory mode; any other FillDatabases call
        /// leaves it null.
        /// </summary>
        public List<SanitarySubCategory> SanitarySubCategories { get; private set; }

        /// <summary>
        /// When true, Drametro databases get no node, both at the top level in FillDatabases and
        /// under sub-category nodes in ExpandSubCategoryDbs. It affects only the next fill, not
        /// nodes already shown.
        /// </summary>
        public bool SkipDrametroDatabase { get; set; }

        /// <summary>
        /// Same as SkipDrametroDatabase for Sani databases, at the top level and under
        /// sub-categories.
        /// </summary>
        public bool SkipSaniDatabase { get; set; }

        /// <summary>
        /// For Sani databases only, switches SetDatabaseImage from update-availability icons to
        /// version icons. A database whose version is below
        /// SaniManufacturerDBManager.SupportedVersion gets the update-available icon.
        /// </summary>
        public bool IntergartionToolHighlightMode { get; set; }

        /// <summary>Тип категорий, которые должны выводиться в дереве.</summary>
        private SanitaryCategoryTypes categoryType = SanitaryCategoryTypes.All;

        /// <summary>
        /// Default mode: databases show series groups with their series.
        /// </summary>
        private ProductGroupModes productGroupMode = ProductGroupModes.SeriesGroup;

        /// <summary>
        /// Chooses what database nodes receive as children: series groups and series, product
        /// lines, or product groups; SubCategory mode puts sub-categories at the top level. The
        /// setter only stores the value, so the tree keeps its shape until FillDatabases runs again
        /// or a placeholder node is expanded.
        /// </summary>
        internal ProductGroupModes ProductGroupMode
        {
            get { return productGroupMode; }
            set { productGroupMode = value; }
        }

        /// <summary>Показывать ли скрытые серии.</summary>
        public bool includeHiddenSeries = true;

        /// <summary>Список брендов.</summary>
        private List<TreeNode> nodes;

        /// <summary>Выделять активные элементы (true).</summary>
        private bool markActive;

        /// <summary>Узлы баз данных, отсутствующих в наборе сантехники.</summary>
        private List<TreeNode> _elementsArticle = new List<TreeNode>();

        /// <summary>Узлы баз данных, отсутствующих в наборе арматуры.</summary>
        private List<TreeNode> _elementsFunction = new List<TreeNode>();

        /// <summary>Узлы баз данных, отсутствующих в наборе аксессуаров.</summary>
        private List<TreeNode> _elementsDetail = new List<TreeNode>();

        /// <summary>Узлы баз данных, отсутствующих в наборе электроприборов.</summary>
        private List<TreeNode> _elementsWater = new List<TreeNode>();

        /// <summary>
        /// When not null, FillDatabases shows this list instead of asking SanitaryDataAccess. It is
        /// set through SetDatabasesList, and passing null returns to the query.
        /// </summary>
        private List<ISanitaryDatabase> databases;

        /// <summary>Конструктор NodeComparer, используемый для сортировки списка брендов.</summary>
        private class NodeComparer : System.Collections.IComparer

        {
            #region Конструкторы

            public NodeComparer()
            {
            }

            #endregion Конструкторы

            #region Открытые методы

            /// <summary>
            /// Orders siblings for TreeView.Sort. Nodes tagged IDMSanitarySeriesGroup come before
            /// all others and sort among themselves by text. Two type-key series order by
            /// IDMSeriesSorter priority, highest first, then by text on equal priority. Two IDM
            /// filters order by their IDMCombinationFilters index, lowest first. Every other pair
            /// sorts by text.
            /// </summary>
            public int Compare(object x, object y)
            {
                TreeNode nodeX = x as TreeNode;
                TreeNode nodeY = y as TreeNode;
                IDMSanitarySeriesGroup groupX = nodeX.Tag as IDMSanitarySeriesGroup;
                IDMSanitarySeriesGroup groupY = nodeY.Tag as IDMSanitarySeriesGroup;
                // Returning 1 when only Y is a group and -1 when only X is keeps IDM groups ahead
                // of every other node.
                if (groupX != null && groupY != null)
                {
                    return string.Compare(nodeX.Text, nodeY.Text);
                }
                else if (groupX == null && groupY != null)
                    return 1;
                else if (groupX != null && groupY == null)
                    return -1;
                else
                {
                    // Сначала сравниваем по типу типоразмера.
                    IDMSanitaryTypeKeySeries tsX;
                    IDMSanitaryTypeKeySeries tsY;
                    // The type-key rule applies only when both tags are type-key series; a mixed
                    // pair falls through to the filter check and then to plain text.
                    if ((tsX = nodeX.Tag as IDMSanitaryTypeKeySeries) != null)
                    {
                        if ((tsY = nodeY.Tag as IDMSanitaryTypeKeySeries) != null)
                        {
                            var priorityX = IDMSeriesSorter.Instance.GetPriority((IDMTypeKeys)tsX.TypeKey);
                            var priorityY = IDMSeriesSorter.Instance.GetPriority((IDMTypeKeys)tsY.TypeKey);
                            if (priorityX == priorityY)
                            {
                                return string.Compare(nodeX.Text, nodeY.Text);
                            }
                            // The arguments are swapped so that a higher priority sorts earlier.
                            // Priorities 5 for X and 2 for Y give 2.CompareTo(5) = -1, placing X
                            // first.
                            return priorityY.CompareTo(priorityX);
                        }
                    }

                    // Второй вариант сравниваем по типу фильтра.
                    IDMCombinationObjectFilter filterX;
                    IDMCombinationObjectFilter filterY;
                    if ((filterX = nodeX.Tag as IDMCombinationObjectFilter) != null)
                    {
                        if ((filterY = nodeY.Tag as IDMCombinationObjectFilter) != null)
                        {
                            int filterIndexX = IDMCombinationFilters.GetIndex(filterX);
                            int filterIndexY = IDMCombinationFilters.GetIndex(filterY);
                            if (filterIndexX == filterIndexY)
                            {
                                return string.Compare(nodeX.Text, nodeY.Text);
                            }
                            // Unlike the type-key rule this one is ascending: a filter with index
                            // 1 sorts before one with index 3.
                            return filterIndexX.CompareTo(filterIndexY);
                        }
                    }

                    // Для всех остальных сравниваем по тексту.
                    return string.Compare(nodeX.Text, nodeY.Text);
                }
            }

            #endregion Открытые методы
        }

        /// <summary>
        /// Node whose colours OnAfterSelect resets on the next selection change. The Select*
        /// methods paint highlight colours on the node they select, and this field is how those
        /// colours are undone.
        /// </summary>
        private TreeNode prevSelectedNode = null;
        /// <summary>
        /// Cleared by DisableImages. While false, RefreshImageListWithIcons and every icon index
        /// assignment in the fill methods are skipped.
        /// </summary>
        private bool imageListInUse = true;
        private Color _focusColor = ColorSchema.ActiveControlColor;
        private Color _focusFontColor = Color.White;

        #endregion Members

        #region Constructor

        /// <summary>Создает экземпляр.</summary>
        public DatabaseTreeView()
        {
            // InitializeNodes wires AfterSelect and AfterExpand before anything is filled. Update
            // here is this class's private Update, which hides Control.Update inside the class; it
            // builds the first image list.
            InitializeNodes();
            Update();
            // OwnerDrawText routes text drawing through OnDrawNode, where disabled databases get a
            // grey frame.
            this.DrawMode = TreeViewDrawMode.OwnerDrawText;
            // On each skin theme change the icons are reloaded from the skin and the background is
            // recoloured.
            Get.SkinManager.SkinThemeChanged += (a, b) => { Update(); };
        }

        #endregion Constructor

        #region Ovveride members

        /// <summary>
        /// Rebuilds the icon list, then takes the panel background colour from the current colour
        /// schema.
        /// </summary>
        private void Update()
        {
            RefreshImageListWithIcons();
            this.BackColor = ColorSchema.PanelBackgroundColor;
        }

        /// <summary>
        /// Sets docking, borderless full-row selection and no default image indexes, then hooks the
        /// two handlers that drive selection state and lazy loading.
        /// </summary>
        private void InitializeNodes()
        {
            BorderStyle = BorderStyle.None;
            this.Dock = DockStyle.Fill;
            FullRowSelect = true;
            // The system highlight disappears when the tree loses focus; the colours painted by
            // the Select* methods remain.
            HideSelection = true;
            this.ImageIndex = -1;
            SelectedImageIndex = -1;
            AfterSelect += treeViewDBs_AfterSelect;
            AfterExpand += treeViewDBs_Expand;
        }

        /// <summary>
        /// The order of the Add calls fixes the indexes used across this class. 0/1 brand
        /// non-partner, 2/3 series, 4/5 new series, 6/7 brand partner, 8 brand restricted. 9 is
        /// used for product lines and 10 for product groups and sub-categories. 11 to 13 are the
        /// update-available brand variants, 14/15 the non-partner series icon used for series
        /// groups, 16 the application icon. Pairs repeat one image so normal and selected indexes
        /// can differ.
        /// </summary>
        private void RefreshImageListWithIcons()
        {
            if (!imageListInUse)
            {
                return;
            }

            // Each call builds a new list of 24×24 images scaled for the screen DPI and replaces
            // the old list as a whole.
            ImageList images = new ImageList
                               {
                                   ImageSize = DpiCompensateHelper.CompensateDpi(new Size(24, 24)),
                                   ColorDepth = ColorDepth.Depth32Bit
                               };
            // If a lookup throws, the remaining images are not added and the partly filled list is
            // still assigned, so the indexes past the failing image have no entry.
            try
            {
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Brand_Nonpartner.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Brand_Nonpartner.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Series.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Series.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Series_New.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Series_New.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Brand_Partner.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Brand_Partner.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Brand_Restricted.png"));
                images.Images.Add(Get.SkinManager.GetImageById("LanlaNo\\plsNode.png"));
                images.Images.Add(Get.SkinManager.GetImageById("LanlaNo\\wgsNode.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Brand_Nonpartner_UpdateAvailable.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Brand_Partner_UpdateAvailable.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Brand_Restricted_UpdateAvailable.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Series_Nonpartner.png"));
                images.Images.Add(Get.SkinManager.GetImageById("TileDBBrowser\\Series_Nonpartner.png"));
                images.Images.Add(Get.SkinManager.GetIconById("Main\\priteza360.ico", 22).ToBitmap());
            }
            catch
            {
            }

            this.ImageList = images;
        }

        /// <summary>Стилизует внешний вид tree.</summary>
        /// <param name="e">Аргументы события.</param>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            // Only disabled nodes pass a border colour, light grey (170,170,170), to the shared
            // drawing helper.
            Color? borderColor = null;

            if (NodeDisabled(e.Node))
            {
                borderColor = Color.FromArgb(170, 170, 170);
            }

            AdvancedTreeView.OnDrawNode(e, this.BackColor, borderColor);
        }

        /// <summary>Функция для определения, должен ли узел надписи быть выділенным.</summary>
        /// <param name="node">Узел.</param>
        private bool NodeDisabled(TreeNode node)
        {
            // A database that is not activated counts as disabled even while marking is off.
            ISanitaryDatabase db = node.Tag as ISanitaryDatabase;
            if (db != null && !db.IsActivated)
            {
                return true;
            }

            // Unless SetFilterEnabled(true) was called, only the activation rule applies.
            if (!markActive)
            {
                return false;
            }

            bool isDisabled = false;
            // Each category checks the node against the list of databases missing from that object
            // set. All needs the node to be missing from all four sets, so a brand present in any
            // one of them stays enabled. A category value without a case leaves the node enabled.
            switch (categoryType)
            {
                case(SanitaryCategoryTypes.Sanitary):
                    if (_elementsArticle.Contains(node))
                    {
                        isDisabled = true;
                    }

                    break;
                case(SanitaryCategoryTypes.Armature):
                    if (_elementsFunction.Contains(node))
                    {
                        isDisabled = true;
                    }

                    break;
                case(SanitaryCategoryTypes.Accessory):
                    if (_elementsDetail.Contains(node))
                    {
                        isDisabled = true;
                    }

                    break;
                case(SanitaryCategoryTypes.All):

                    if (_elementsArticle.Contains(node) && _elementsFunction.Contains(node) && _elementsDetail.Contains(node) && _elementsWater.Contains(node))
                    {
                        isDisabled = true;
                    }

                    break;
            }

            return isDisabled;
        }

        /// <summary>Задает тип категории, которые должны выводиться в дереве.</summary>
        /// <param name="type">Тип категории.</param>
        public void SetCategoryFilter(SanitaryCategoryTypes type)
        {
            // Only stores the type; NodeDisabled uses it the next time nodes are drawn.
            categoryType = type;
        }

        #endregion Ovveride members

        #region Открытые методы

        /// <summary>Добавляет базы данных в дерево.</summary>
        /// <param name="clearFilter"> Чистить ли фильтры. </param>
        public void FillDatabases(bool clearFilter = true)
        {
            // Every selection property except SelectedDatabase is reset, because the nodes they
            // came from are about to be discarded.
            SelectedSeries = null;
            SelectedIDMFilter = null;
            SelectedProductLine = null;
            SelectedProductType = null;
            SelectedSeriesGroup = null;
            SelectedSanitarySubCategory = null;
            SanitarySubCategories = null;
            Nodes.Clear();
            // The same flag controls both whether hidden series are loaded and whether
            // GetDatabases is asked to clear its filter. A later FillSeries reads
            // includeHiddenSeries, so the value set here holds until the next FillDatabases.
            includeHiddenSeries = clearFilter;
            // Loads the update list only if none is cached yet, so the icons chosen below can show
            // available updates.
            LoadUpdateItems(false);
            // The nodes field keeps the full top-level list from this call; FillByNodeFilter
            // chooses from it later without reloading anything.
            nodes = new List<TreeNode>();

            // In SubCategory mode the top level holds the sub-categories, each with a placeholder
            // child; ExpandSubCategoryDbs puts the databases beneath them on first expansion.
            if (ProductGroupMode == ProductGroupModes.SubCategory)
            {
                var subCategories = SanitaryDatabaseManager.Instance.GetAllSubCutegories();
                SanitarySubCategories = subCategories;
                foreach (var sanitarySubCutegory in subCategories)
                {
                    var nodeSubCutegory = new TreeNode(sanitarySubCutegory.Description)
                                              {
                                                  Tag = sanitarySubCutegory
                                              };
                    nodes.Add(nodeSubCutegory);
                    nodeSubCutegory.Nodes.Add("tempNode");

                    if (imageListInUse)
                    {
                        nodeSubCutegory.ImageIndex = 10;
                        nodeSubCutegory.SelectedImageIndex = 10;
                    }
                }
            }
            else
            {
                // A list given through SetDatabasesList takes precedence; clearFilter reaches
                // GetDatabases only when the list is fetched.
                var dbs = databases ?? SanitaryDataAccess.Instance.GetDatabases(clearFilter);
                foreach (ISanitaryDatabase u in dbs)
                {
                    if (SkipDrametroDatabase && u.DatabaseType == SanitaryDatabaseTypes.Drametro) continue;
                    if (SkipSaniDatabase && u.DatabaseType == SanitaryDatabaseTypes.Sani) continue;

                    TreeNode node = new TreeNode(u.BrandName)
                                    {
                                        Tag = u
                                    };
                    SetDatabaseImage(u, node);
                    nodes.Add(node);

                    // Sani databases are filled now: series with groups in SeriesGroup and
                    // ProductLine modes, product groups in ProductGroup mode. A failure is
                    // reported, and the brand node stays in the tree with whatever children were
                    // added before the exception.
                    if (u.DatabaseType == SanitaryDatabaseTypes.Sani)
                    {
                        try
                        {
                            if ((ProductGroupMode == ProductGroupModes.SeriesGroup) ||
                                (ProductGroupMode == ProductGroupModes.ProductLine))
                            {
                                FillSeries(u, node);
                            }
                            else if (ProductGroupMode == ProductGroupModes.ProductGroup)
                            {
                                FillProductGroup(u, node);
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorManager.Report("DatabaseTreeView::Fill()", ex);
                        }
                    }
                    else if (u.DatabaseType == SanitaryDatabaseTypes.Sani1170)
                    {
                        // Sani1170 databases, like every other non-Sani type below, get a
                        // placeholder child that TreeViewTillExpand fills on first expansion.
                        node.Nodes.Add("tempNode");
                    }
                    else
                    {
                        node.Nodes.Add("tempNode");
                    }
                }
            }

            // All top-level nodes go in with one AddRange, then the comparer sorts every level.
            // The missing-set lists are rebuilt last because they read the top-level nodes just
            // added.
            Nodes.AddRange(nodes.ToArray());
            TreeViewNodeSorter = new NodeComparer();
            Sort();
            UpdateExpandableNodeList();
        }

        /// <summary>Фильтрует базы данных в дереве.</summary>
        public bool FillByNodeFilter(Phase type)
        {
            // Returns false when FillDatabases has not run yet or when the filtered set equals
            // what is already shown. Returns true when the top level was replaced.
            if (nodes == null)
            {
                return false;
            }

            List<TreeNode> newNodes = new List<TreeNode>();
            switch (type)
            {
                case Phase.All:
                    // For All, the cached list itself is used and not a copy, which is why FillDatabases
                    // must have run first (nodes == null returns false above).
                    newNodes = nodes;
                    break;
                // Nodes that are not databases, such as sub-categories, pass every filter.
                // OnlyToolDatabases keeps only Drametro databases.
                case Phase.OnlyToolDatabases:
                    foreach (TreeNode node in nodes)
                    {
                        if (!(node.Tag is ISanitaryDatabase nodeDatabase) ||
                            nodeDatabase.DatabaseType == SanitaryDatabaseTypes.Drametro)
                        {
                            newNodes.Add(node);
                        }
                    }

                    break;
                // OnlyPartnerDatabases drops Sani1170 databases and keeps every other type.
                case Phase.OnlyPartnerDatabases:
                    foreach (TreeNode node in nodes)
                    {
                        if (!(node.Tag is ISanitaryDatabase nodeDatabase) ||
                            nodeDatabase.DatabaseType != SanitaryDatabaseTypes.Sani1170)
                        {
                            newNodes.Add(node);
                        }
                    }
                    break;

                // OnlyKitchens keeps only Sani1170 databases among the database nodes.
                case Phase.OnlyKitchens:
                AddOnsManager.IsKitchenModuleActivated();
                    foreach (TreeNode node in nodes)
                    {
                        if (!(node.Tag is ISanitaryDatabase nodeDatabase) ||
                            (nodeDatabase.DatabaseType == SanitaryDatabaseTypes.Sani1170))
                        {
                            newNodes.Add(node);
                        }
                    }
                    break;
            }

            // A Phase without a case leaves newNodes empty, so the top level is cleared unless it
            // is already empty. Nodes removed by one filter keep their children, so a later filter
            // that brings them back shows them as they were.
            if (!ContainsFatalNodes(newNodes))
            {
                Nodes.Clear();
                Nodes.AddRange(newNodes.ToArray());
                return true;
            }

            return false;
        }

        /// <summary>Проверяет, совпадает ли новый список узлов с узлами, уже отображаемыми в дереве.</summary>
        /// <param name="newNodes">Новый список узлов.</param>
        private bool ContainsFatalNodes(List<TreeNode> newNodes)
        {
            // True when the new list has the same count and each of its nodes is already in the
            // tree, meaning the same set in any order. A tree holding A,B with new list B,A gives
            // true; new list A alone gives false at the count check.
            if (Nodes.Count != newNodes.Count)
            {
                return false;
            }

            foreach (TreeNode node in newNodes)
            {
                if (!Nodes.Contains(node))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>Включает подсветку активных элементов.</summary>
        /// <param name="mark"> Помечать ли активные элементы. </param>
        public void SetFilterEnabled(bool mark)
        {
            // Turning marking off empties the four lists, so NodeDisabled has nothing to match.
            // Turning it on rebuilds them from the current object sets.
            markActive = mark;
            _elementsArticle.Clear();
            _elementsFunction.Clear();
            _elementsDetail.Clear();
            _elementsWater.Clear();
            if (!mark)
            {
                return;
            }

            UpdateExpandableNodeList();
        }

        /// <summary>Обновляет список имеющих резолюции и дополнительный данные элементов.</summary>
        private void UpdateExpandableNodeList()
        {
            // Очищаем список.
            _elementsArticle.Clear();
            _elementsFunction.Clear();
            _elementsDetail.Clear();
            _elementsWater.Clear();

            // Пробегаемся по узлам баз данных.
            List<string> sanitaryDbs = ObjectsetsManager.Instance.LoadDatabasesList("sanitary");
            // The four lists hold brand IDs; a database whose BrandID is absent from a list goes
            // into the matching _elements list.
            List<string> armatureDbs = ObjectsetsManager.Instance.LoadDatabasesList("armature");
            List<string> accessoryDbs = ObjectsetsManager.Instance.LoadDatabasesList("accessory");
            List<string> electricalApplianceDbs = ObjectsetsManager.Instance.LoadDatabasesList("electricalAppliance");

            // Only top-level nodes are checked. In SubCategory mode the top level holds
            // sub-categories, so all four lists stay empty.
            foreach (object o in Nodes)
            {
                TreeNode node = o as TreeNode;
                ISanitaryDatabase db = node?.Tag as ISanitaryDatabase;
                if (db == null)
                {
                    continue;
                }

                // A brand found in the sanitary and armature lists but not the other two lands in
                // _elementsDetail and _elementsWater. With category All it still draws enabled,
                // since it is not in all four lists.
                if (!sanitaryDbs.Contains(db.BrandID))
                {
                    _elementsArticle.Add(node);
                }

                if (!armatureDbs.Contains(db.BrandID))
                {
                    _elementsFunction.Add(node);
                }

                if (!accessoryDbs.Contains(db.BrandID))
                {
                    _elementsDetail.Add(node);
                }

                if (!electricalApplianceDbs.Contains(db.BrandID))
                {
                    _elementsWater.Add(node);
                }
            }
        }

        public void DisableImages()
        {
            // The cleared flag also stops later theme changes and fills from setting images. Nodes
            // created before the call keep their index values.
            this.ImageList = null;
            imageListInUse = false;
        }

        /// <summary>
        /// Sani in highlight mode: a version older than supported gives 12 (13 if read-only),
        /// otherwise 6 (8 if read-only). Sani otherwise: 12 when an update is listed, else 6, with
        /// 7 when selected. Every other type: 11 when an update is listed, else 0, with 1 when
        /// selected.
        /// </summary>
        private void SetDatabaseImage(ISanitaryDatabase sanitaryDatabase, TreeNode node)
        {
            if (!imageListInUse)
            {
                return;
            }

            if (sanitaryDatabase.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                if (IntergartionToolHighlightMode)
                {
                    if (Version.Parse(sanitaryDatabase.Version) < SaniManufacturerDBManager.SupportedVersion)
                    {
                        node.ImageIndex = sanitaryDatabase.IsReadOnly ? 13 : 12;
                        node.SelectedImageIndex = sanitaryDatabase.IsReadOnly ? 13 : 12;
                    }
                    else
                    {
                        node.ImageIndex = sanitaryDatabase.IsReadOnly ? 8 : 6;
                        node.SelectedImageIndex = sanitaryDatabase.IsReadOnly ? 8 : 6;
                    }
                }
                else
                {
                    node.ImageIndex = NewUpdateIsAvailable(sanitaryDatabase) ? 12 : 6;
                    node.SelectedImageIndex = NewUpdateIsAvailable(sanitaryDatabase) ? 12 : 7;
                }
            }
            else
            {
                node.ImageIndex = NewUpdateIsAvailable(sanitaryDatabase) ? 11 : 0;
                node.SelectedImageIndex = NewUpdateIsAvailable(sanitaryDatabase) ? 11 : 1;
            }

            return;
        }

        /// <summary>
        /// False whenever the environment hides updates or no update list is loaded. Otherwise the
        /// brand name, not BrandID, is matched case-sensitively against the list.
        /// </summary>
        private bool NewUpdateIsAvailable(ISanitaryDatabase sanitaryDatabase)
        {
            if (!CustomerEnvironmentHelper.ShowUpdatesInBrowsers())
            {
                return false;
            }
            return NewAvailableUpdateItemsInfo != null && NewAvailableUpdateItemsInfo.Contains(sanitaryDatabase.BrandName);
        }

        /// <summary>
        /// Runs only while no list is cached, unless forceCheck is set. The list comes from an
        /// operation looked up by its signature string. If that operation is not registered the
        /// cache stays null, and the next call tries again. Any exception, including a result that
        /// is not a List&lt;string&gt;, is swallowed and leaves the previous value.
        /// </summary>
        internal void LoadUpdateItems(bool forceCheck = false)
        {
            if (NewAvailableUpdateItemsInfo == null || forceCheck)
            {
                try
                {
                    string GetNewUpdateItemsSign = "void GetNewAvailableSaniUpdateItems()";
                    if (Get.OperationManager.Exist(GetNewUpdateItemsSign))
                    {
                        NewAvailableUpdateItemsInfo = (List<string>)Get.OperationManager.Execute(GetNewUpdateItemsSign, null);
                    }
                }
                catch
                {
                    // Not taken into account. If there is not updater available, we dont want to check updates.
                }
            }
        }

        /// <summary>
        /// Brand names that have an available update, or null until LoadUpdateItems succeeds.
        /// </summary>
        private List<string> NewAvailableUpdateItemsInfo { get; set; }

        /// <summary> Обновляет узел указанной базы данных и заполняет его серии.</summary>
        /// <param name="selectedDatabase"></param>
        /// <param name="checkUpdate"></param>
        public void UpdateDatabaseNode(ISanitaryDatabase selectedDatabase, bool checkUpdate = false)
        {
            // Only the series and filter selections are reset. The node's Tag is swapped for the
            // given object so later selections read the fresh one. The node is then given a new
            // icon and refilled with series whatever ProductGroupMode is. Only the first top-level
            // match is touched.
            SelectedSeries = null;
            SelectedIDMFilter = null;
            foreach (TreeNode node in Nodes)
            {
                if (node.Tag is ISanitaryDatabase database && database.IsEqualTo(selectedDatabase))
                {
                    node.Tag = selectedDatabase;
                    if (checkUpdate)
                    {
                        // Reloading the update list before SetDatabaseImage means the icon below
                        // reflects the fresh list.
                        this.LoadUpdateItems(true);
                    }

                    SetDatabaseImage(selectedDatabase, node);
                    FillSeries(selectedDatabase, node);
                    break;
                }
            }
        }

        /// <summary>
        /// Does not change SelectedNode. It swaps the Tag of the matching top-level node and
        /// refills its children for the current mode, and any mode without its own branch falls
        /// back to series.
        /// </summary>
        public void SelectDatabase(ISanitaryDatabase selectedDatabase)
        {
            SelectedSeries = null;
            SelectedIDMFilter = null;
            SelectedProductLine = null;
            foreach (TreeNode node in Nodes)
            {
                if (node.Tag is ISanitaryDatabase database && database.IsEqualTo(selectedDatabase))
                {
                    node.Tag = selectedDatabase;
                    SetDatabaseImage(selectedDatabase, node);
                    if (ProductGroupMode == ProductGroupModes.SeriesGroup)
                    {
                        FillSeries(selectedDatabase, node);
                    }
                    else if (ProductGroupMode == ProductGroupModes.ProductLine)
                    {
                        FillProductLines(selectedDatabase, node);
                    }
                    else if (ProductGroupMode == ProductGroupModes.ProductGroup)
                    {
                        FillProductGroup(selectedDatabase, node);
                    }
                    else
                    {
                        FillSeries(selectedDatabase, node);
                    }

                    break;
                }
            }
        }

        internal void SetDatabasesList(List<ISanitaryDatabase> databases)
        {
            this.databases = databases;
        }

        /// <summary> Удаляет элемент из списка.</summary>
        /// <param name="sanitaryDatabase"> Элемент, который требуется удалить.</param>
        public void RemoveDatabase(ISanitaryDatabase sanitaryDatabase)
        {
            // Searches the top level only and removes the first node equal by IsEqualTo. The
            // cached nodes list still holds it, so FillByNodeFilter can bring it back.
            TreeNode foundNode = null;
            foreach (TreeNode node in Nodes)
            {
                if (node.Tag is ISanitaryDatabase database && database.IsEqualTo(sanitaryDatabase))
                {
                    foundNode = node;
                    break;
                }
            }

            if (foundNode != null)
            {
                Nodes.Remove(foundNode);
            }
        }

        #endregion Открытые методы

        #region Закрытые методы

        /// <summary>
        /// Runs after a node expands; the wait cursor covers any database query the lazy fill
        /// makes.
        /// </summary>
        private void treeViewDBs_Expand(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;

            // если указанные узлы нулевые то загружаем подузлы
            using (new WaitCursor())
            {
                TreeViewTillExpand(node);
            }
        }

        /// <summary>Функция для подгрузки брендов(если нужно, серий и артикулов).</summary>
        /// <param name="node">Узел в котором необходимо вывести подузлы.</param>
        private void TreeViewTillExpand(TreeNode node)
        {
            // Each branch fills only while the node still holds its placeholder, so expanding the
            // node again later does nothing. Tag types are tried in order: sub-category, type-key
            // series, then database by type.
            SanitarySubCategory subCategory = node.Tag as SanitarySubCategory;
            if (subCategory != null && IsNotExpanded(node))
            {
                ExpandSubCategoryDbs(node, subCategory);
                return;
            }

            IDMSanitaryTypeKeySeries typeKeySeries = node.Tag as IDMSanitaryTypeKeySeries;
            if (typeKeySeries != null && IsNotExpanded(node))
            {
                ExpandIDMFiltersForTypeKeySeries(node, typeKeySeries);
                return;
            }

            ISanitaryDatabase db = node.Tag as ISanitaryDatabase;
            if (db == null)
            {
                return;
            }

            // Drametro nodes fill according to the mode. In SubCategory mode the products come
            // from the parent sub-category's type; without such a parent nothing is added and the
            // placeholder stays.
            if (db.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                if (IsNotExpanded(node))
                {
                    using (new WaitCursor())
                    {
                        switch (ProductGroupMode)
                        {
                            case(ProductGroupModes.SeriesGroup):
                                FillSeries(db, node);
                                break;
                            case(ProductGroupModes.ProductLine):
                                FillProductLines(db, node);
                                break;

                            case(ProductGroupModes.ProductGroup):
                                FillProductGroup(db, node);
                                break;

                            case (ProductGroupModes.SubCategory):
                                subCategory = node.Parent?.Tag as SanitarySubCategory;
                                if (subCategory != null)
                                {
                                    ExpandSCProducts(db, node, subCategory.Type);
                                }
                                break;
                            default:
                                FillSeries(db, node);
                                break;
                        }
                    }
                }

                return;
            }

            if (db.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                if (IsNotExpanded(node))
                {
                    using (new WaitCursor())
                    {
                        switch (ProductGroupMode)
                        {
                            // Sani databases load lazily only in SubCategory mode. In other modes
                            // FillDatabases already filled them.
                            case (ProductGroupModes.SubCategory):
                                subCategory = node.Parent?.Tag as SanitarySubCategory;
                                if (subCategory != null)
                                {
                                    ExpandSCProducts(db, node, subCategory.Type);
                                }
                                break;
                        }
                    }
                }


                return;
            }

            // Sani1170 nodes fill according to the mode, with errors reported rather than thrown.
            // SubCategory mode has no branch here, so the placeholder stays.
            if (db.DatabaseType == SanitaryDatabaseTypes.Sani1170)
            {
                if (IsNotExpanded(node))
                {
                    using (new WaitCursor())
                    {
                        try
                        {
                            if (ProductGroupMode == ProductGroupModes.SeriesGroup)
                            {
                                FillSeries(db, node);
                            }
                            else if (ProductGroupMode == ProductGroupModes.ProductLine)
                            {
                                FillProductLines(db, node);
                            }
                            else if (ProductGroupMode == ProductGroupModes.ProductGroup)
                            {
                                FillProductGroup(db, node);
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorManager.Report("DatabaseTreeView::Fill()", ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clearing first also removes the placeholder. If no filter list exists for the brand and
        /// type key, the node ends up with no children. Filters that report IsEmpty get no node,
        /// and each filter node reuses the series icons 2 and 3.
        /// </summary>
        private void ExpandIDMFiltersForTypeKeySeries(TreeNode node, IDMSanitaryTypeKeySeries typeKeySeries)
        {
            node.Nodes.Clear();
            List<IDMCombinationObjectFilter> objectFilters = IDMCombinationFilters.GetObjectFilters(typeKeySeries.Database.BrandID, (IDMTypeKeys)typeKeySeries.TypeKey);
            if (objectFilters == null)
            {
                return;
            }

            foreach (IDMCombinationObjectFilter objectFilter in objectFilters)
            {
                if (!objectFilter.IsEmpty())
                {
                    TreeNode objectFilterNode = new TreeNode(objectFilter.Name);
                    objectFilterNode.Tag = objectFilter;
                    if (imageListInUse)
                    {
                        objectFilterNode.ImageIndex = 2;
                        objectFilterNode.SelectedImageIndex = 3;
                    }

                    node.Nodes.Add(objectFilterNode);
                }
            }
        }

        /// <summary>Функция для проверки того развернут ли указанный узел дерева.</summary>
        /// <param name="node">Указанный узел.</param>
        private bool IsNotExpanded(TreeNode node)
        {
            // A node counts as unloaded when its only child has a null Tag, which is what
            // Nodes.Add("tempNode") creates. Any single child with a null Tag matches, not only
            // the placeholder.
            if (node.Nodes.Count == 1 && node.Nodes[0].Tag == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>Функция для поиска корневого узла указанного узла.</summary>
        /// <param name="node">Указанный узел.</param>
        private TreeNode FindRootNode(TreeNode node)
        {
            // Returns the top-level ancestor, or null when the node is itself top-level. For a
            // series under a database under a sub-category, the walk goes from series to database
            // to sub-category and returns the sub-category.
            if (node.Parent == null)
            {
                return null;
            }

            if (node.Parent != null && node.Parent.Parent == null)
            {
                return node.Parent;
            }

            return FindRootNode(node.Parent);
        }

        /// <summary>Вызывается событием после выделения элемента дерева.</summary>
        /// <param name="sender">Отправитель, вызвавший событие.</param>
        /// <param name="e">Аргументы, соответствующие событию.</param>
        private void treeViewDBs_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // All specific selections are reset first. SelectedDatabase is only overwritten by a
            // branch below, so selecting a placeholder or an unrecognised node keeps the previous
            // database.
            SelectedSeries = null;
            SelectedIDMFilter = null;
            SelectedProductLine = null;
            SelectedProductType = null;
            SelectedSeriesGroup = null;
            SelectedSanitarySubCategory = null;
            string ItemText = string.Empty;

            ISanitaryDatabase db = e.Node.Tag as ISanitaryDatabase;
            ISanitarySeries serie = e.Node.Tag as ISanitarySeries;
            ISanitarySeriesGroup serieGroup = e.Node.Tag as ISanitarySeriesGroup;
            ISanitaryProductLine productLine = e.Node.Tag as ISanitaryProductLine;
            ISanitaryProductType productType = e.Node.Tag as ISanitaryProductType;
            SanitarySubCategory subCategory = this.SelectedNode.Tag as SanitarySubCategory;
            IDMCombinationObjectFilter IDMFilter = this.SelectedNode.Tag as IDMCombinationObjectFilter;

            ItemText = e.Node.Tag as string;

            // The sub-category ancestor is recorded first, so a database or series chosen in
            // SubCategory mode still reports its sub-category. In other modes there is no such
            // ancestor and it stays null.
            TreeNode rootNode = FindRootNode(e.Node);
            if (rootNode != null)
            {
                SanitarySubCategory sc = rootNode.Tag as SanitarySubCategory;
                SelectedSanitarySubCategory = sc;
            }

            // The branches are exclusive and ordered: database, series, IDM filter, product line,
            // product type, series group, sub-category, then a non-empty string Tag. A filter node
            // takes database and series from its parent only when that parent is a series.
            if (db != null)
            {
                SelectedDatabase = db;
            }
            else if (serie != null)
            {
                SelectedDatabase = serie.Database;
                SelectedSeries = serie;
            }
            else if (IDMFilter != null)
            {
                if (e.Node?.Parent?.Tag is ISanitarySeries ser)
                {
                    SelectedDatabase = ser.Database;
                    SelectedSeries = ser;
                }
                SelectedIDMFilter = IDMFilter;
            }
            else if (productLine != null)
            {
                SelectedDatabase = productLine.Database;
                SelectedProductLine = productLine;
            }
            else if (productType != null)
            {
                SelectedDatabase = productType.Database;
                SelectedProductType = productType;
            }
            else if (serieGroup != null)
            {
                SelectedDatabase = serieGroup.Database;
                SelectedSeriesGroup = serieGroup;
            }
            else if (subCategory != null)
            {
                SelectedDatabase = null;
                SelectedSanitarySubCategory = subCategory;
            }
            else if (!string.IsNullOrEmpty(ItemText))
            {
                SelectedDatabase = null;
            }
        }

        /// <summary>
        /// Replaces the placeholder with one node per database offering this sub-category type,
        /// honouring the skip flags. Each database gets its own placeholder, which
        /// TreeViewTillExpand fills through ExpandSCProducts.
        /// </summary>
        private void ExpandSubCategoryDbs(TreeNode node, SanitarySubCategory subCategory)
        {
            node.Nodes.Clear();
            var databaseManager = SanitaryDatabaseManager.Instance;
            foreach (ISanitaryDatabase database in databaseManager.GetDatabases(subCategory.Type, null))
            {
                if (SkipDrametroDatabase && database.DatabaseType == SanitaryDatabaseTypes.Drametro) continue;
                if (SkipSaniDatabase && database.DatabaseType == SanitaryDatabaseTypes.Sani) continue;

                var dbNode = new TreeNode(database.BrandName)
                {
                    Tag = database
                };
                SetDatabaseImage(database, dbNode);
                node.Nodes.Add(dbNode);
                dbNode.Nodes.Add("tempNode");
            }
        }

        /// <summary>
        /// Builds the series-group level first with icons 14/15. It then keeps only the filtered
        /// series that have at least one object of the given type, which costs one
        /// GetSanitaryObjects call per series. Series with a group go under the group node whose
        /// SeriesGroupID matches, series without one go directly under the database, and a series
        /// whose group has no node is left out.
        /// </summary>
        private void ExpandSCProducts(ISanitaryDatabase db, TreeNode node, SanitarySubCategoryTypes type)
        {
            node.Nodes.Clear();

            List<ISanitarySeriesGroup> seriesGroups = db.GetSeriesGroups();
            List<TreeNode> seriesGroupNodes = new List<TreeNode>();
            foreach (ISanitarySeriesGroup sg in seriesGroups)
            {
                TreeNode seriesGroupNode = new TreeNode(sg.Name, 14, 15)
                {
                    Tag = sg
                };
                node.Nodes.Add(seriesGroupNode);
                seriesGroupNodes.Add(seriesGroupNode);
            }

            // This call passes true to GetSeries, while FillSeries passes includeHiddenSeries.
            List<ISanitarySeries> seriesOrder = SanitaryFilter.FilterObjects(db.BrandID, db.GetSeries(true));
            List<ISanitarySeries> series = new List<ISanitarySeries>();

            foreach (var sanitarySeries in seriesOrder)
            {
                var sanitaryObjects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(sanitarySeries, type);
                if (sanitaryObjects.Count > 0)
                {
                    series.Add(sanitarySeries);
                }
            }

            foreach (ISanitarySeries seria in series)
            {
                TreeNode seriaNode = new TreeNode(seria.DescriptionExtended);
                seriaNode.Tag = seria;
                if (imageListInUse)
                {
                    seriaNode.ImageIndex = 2;
                    seriaNode.SelectedImageIndex = 3;
                }

                if (seria.SeriesGroup != null)
                {
                    foreach (TreeNode nodeSerGr in seriesGroupNodes)
                    {
                        ISanitarySeriesGroup serGr = nodeSerGr.Tag as ISanitarySeriesGroup;
                        if (serGr != null && seria.SeriesGroup.SeriesGroupID == serGr.SeriesGroupID)
                        {
                            nodeSerGr.Nodes.Add(seriaNode);
                        }
                    }
                }
                else
                {
                    node.Nodes.Add(seriaNode);
                }
            }
        }

        /// <summary>
        /// Replaces the node's children with series groups and series for the brand, filtered by
        /// SanitaryFilter.
        /// </summary>
        private void FillSeries(ISanitaryDatabase db, TreeNode node)
        {
            node.Nodes.Clear();
            // With hidden series off, a Sani1170 database gets no children at all, not even a
            // placeholder.
            if (!includeHiddenSeries && db.DatabaseType == SanitaryDatabaseTypes.Sani1170)
            {
                return;
            }

            List<TreeNode> sanitarySeriesGroupNodes = new List<TreeNode>();
            // Sani1170 databases get no series-group level.
            if (db.DatabaseType != SanitaryDatabaseTypes.Sani1170)
            {
                foreach (ISanitarySeriesGroup sg in db.GetSeriesGroups())
                {
                    TreeNode sanitaryNode = new TreeNode(sg.Name, 14, 15) {Tag = sg};
                    node.Nodes.Add(sanitaryNode);
                    sanitarySeriesGroupNodes.Add(sanitaryNode);
                }
            }

            foreach (ISanitarySeries ser in SanitaryFilter.FilterObjects(db.BrandID, db.GetSeries(includeHiddenSeries)))
            {
                TreeNode sanitarySeriesNode = new TreeNode(ser.DescriptionExtended)
                {
                    Tag = ser
                };
                if (imageListInUse)
                {
                    sanitarySeriesNode.ImageIndex = 2;
                    sanitarySeriesNode.SelectedImageIndex = 3;
                }

                // A series whose group ID matches no group node is added nowhere.
                if (ser.SeriesGroup != null)
                {
                    foreach (TreeNode nodeSerGr in sanitarySeriesGroupNodes)
                    {
                        ISanitarySeriesGroup serGr = nodeSerGr.Tag as ISanitarySeriesGroup;
                        if (serGr != null && ser.SeriesGroup.SeriesGroupID == serGr.SeriesGroupID)
                        {
                            nodeSerGr.Nodes.Add(sanitarySeriesNode);
                        }
                    }
                }
                else
                {
                    // Ungrouped Sani1170 type-key series that have a filter list get a
                    // placeholder, so expanding them lists their IDM filters through
                    // ExpandIDMFiltersForTypeKeySeries.
                    if (db.DatabaseType == SanitaryDatabaseTypes.Sani1170)
                    {
                        if (ser is IDMSanitaryTypeKeySeries TSKS && IDMCombinationFilters.GetObjectFilters(db.BrandID, (IDMTypeKeys)TSKS.TypeKey) != null)
                        {
                            sanitarySeriesNode.Nodes.Add("tempNode");
                        }
                    }
                    node.Nodes.Add(sanitarySeriesNode);
                }
            }
        }

        /// <summary>
        /// Lists the line's series and fills each one straight away with its product groups through
        /// the series overload of FillSeries, so a product line loads three levels deep in one
        /// pass.
        /// </summary>
        private void FillProductLineSeries(ISanitaryProductLine productLine, TreeNode node)
        {
            List<ISanitarySeries> series = productLine.GetSeries();
            node.Nodes.Clear();
            foreach (ISanitarySeries ser in series)
            {
                TreeNode sanitarySeriesNode = new TreeNode(ser.DescriptionExtended)
                {
                    Tag = ser
                };

                if (imageListInUse)
                {
                    sanitarySeriesNode.ImageIndex = 2;
                    sanitarySeriesNode.SelectedImageIndex = 3;
                }

                node.Nodes.Add(sanitarySeriesNode);
                FillSeries(ser, sanitarySeriesNode);
            }
        }

        /// <summary>
        /// Replaces the children with product lines (icon 9), each filled at once, so no
        /// placeholders remain below the database.
        /// </summary>
        private void FillProductLines(ISanitaryDatabase db, TreeNode node)
        {
            node.Nodes.Clear();

            var productLines = db.GetProductLines();
            foreach (ISanitaryProductLine productLine in productLines)
            {
                TreeNode sanitaryProductNode = new TreeNode(productLine.DescriptionExtended)
                {
                    Tag = productLine
                };

                if (imageListInUse)
                {
                    sanitaryProductNode.ImageIndex = 9;
                    sanitaryProductNode.SelectedImageIndex = 9;
                }

                node.Nodes.Add(sanitaryProductNode);
                FillProductLineSeries(productLine, sanitaryProductNode);
            }
        }

        /// <summary>
        /// Product groups are the leaf level here: they get icon 10 and no placeholder.
        /// </summary>
        private void FillProductGroup(ISanitaryDatabase db, TreeNode node)
        {
            node.Nodes.Clear();
            foreach (ISanitaryProductType productType in db.GetProductGroups())
            {
                TreeNode sanitaryProductTypeNode = new TreeNode(productType.DescriptionExtended)
                                                   {
                                                       Tag = productType
                                                   };

                if (imageListInUse)
                {
                    sanitaryProductTypeNode.ImageIndex = 10;
                    sanitaryProductTypeNode.SelectedImageIndex = 10;
                }

                node.Nodes.Add(sanitaryProductTypeNode);
            }
        }

        /// <summary>
        /// Overload for a series that lists its product groups as leaf nodes. C# picks it whenever
        /// the first argument's static type is ISanitarySeries, as in FillProductLineSeries.
        /// </summary>
        private void FillSeries(ISanitarySeries series, TreeNode node)
        {
            node.Nodes.Clear();
            foreach (ISanitaryProductType productType in series.GetProductGroups())
            {
                TreeNode sanitaryProductTypeNode = new TreeNode(productType.DescriptionExtended)
                                                   {
                                                       Tag = productType
                                                   };

                if (imageListInUse)
                {
                    sanitaryProductTypeNode.ImageIndex = 10;
                    sanitaryProductTypeNode.SelectedImageIndex = 10;
                }

                node.Nodes.Add(sanitaryProductTypeNode);
            }
        }

        /// <summary>
        /// A right click moves the selection to the node under the pointer, so later actions apply
        /// to the clicked node. A right click on empty space with a node selected sets the
        /// selection to null. When nothing is under the pointer and nothing is selected, the method
        /// returns early.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            TreeNode node = GetNodeAt(e.X, e.Y);
            if ((node == null) && (node == SelectedNode))
            {
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                SelectedNode = node;
            }
        }

        /// <summary>Устанавливает выделенный бренд (если задан).</summary>
        /// <param name="series">Указанная серия</param>
        public void SelectSeries(ISanitarySeries series)
        {
            // Loads the series of the matching database if it still holds its placeholder, then
            // searches it depth-first. The loop moves on to later databases only when no match was
            // reported.
            if (series == null)
            {
                return;
            }

            // Suspending layout batches the expansion and colour changes of the search into one
            // layout pass.
            this.SuspendLayout();
            foreach (TreeNode node in Nodes)
            {
                ISanitaryDatabase database = node.Tag as ISanitaryDatabase;
                if ((database != null) && database.IsEqualTo(series.Database))
                {
                    if (IsNotExpanded(node))
                    {
                        FillSeries(database, node);
                    }

                    if (FindSeriesInTreeAndExpand(node, series))
                    {
                        break;
                    }
                }
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Finds the type-key series node equal to the object's series among the database's direct
        /// children. It selects the filter child that corresponds to the IDM object, or the series
        /// node itself when none does. The scan does not stop at a match, and the method returns
        /// false in every path.
        /// </summary>
        public bool SelectIdmObject(IDMObjectData IDMObject)
        {
            if (IDMObject == null)
            {
                return false;
            }

            this.SuspendLayout();
            foreach (TreeNode node in Nodes)
            {
                ISanitaryDatabase database = node.Tag as ISanitaryDatabase;
                if (database != null && database.IsEqualTo(IDMObject.Series.Database))
                {
                    if (IsNotExpanded(node))
                    {
                        FillSeries(database, node);
                    }

                    foreach (TreeNode nodeSeries in node.Nodes)
                    {
                        IDMSanitaryTypeKeySeries nodeIDM = nodeSeries.Tag as IDMSanitaryTypeKeySeries;
                        if (nodeIDM != null)
                        {
                            if (IDMObject.Series.IsEqualTo((ISanitarySeries)nodeIDM))
                            {
                                // Loading the filters first gives every child a filter Tag, which
                                // the cast in the loop below relies on.
                                if (IsNotExpanded(nodeSeries))
                                {
                                    ExpandIDMFiltersForTypeKeySeries(nodeSeries, nodeIDM);
                                }

                                TreeNode currentFilter = nodeSeries;
                                foreach (TreeNode filter in nodeSeries.Nodes)
                                {
                                    if ((filter.Tag as IDMCombinationObjectFilter).IsCorrespondingFilters(IDMObject.IDMObject))
                                    {
                                        currentFilter = filter;
                                        break;
                                    }
                                }

                                // CollapseAll runs first, then EnsureVisible expands only the path
                                // to the chosen node. Setting SelectedNode runs OnAfterSelect,
                                // which restores the previous node's colours and records this one.
                                // The highlight is painted afterwards, so it is not undone by that
                                // reset.
                                this.CollapseAll();
                                this.SelectedNode = currentFilter;
                                this.SelectedNode.EnsureVisible();
                                this.SelectedNode.BackColor = _focusColor;
                                this.SelectedNode.ForeColor = _focusFontColor;
                            }
                        }
                    }
                }
            }

            this.ResumeLayout();
            return false;
        }

        /// <summary>
        /// Same walk as SelectIdmObject, but the filter child is chosen by equal IDMFilterType, and
        /// with no such child the series node is selected. A null series or filter returns false
        /// before anything changes, and so does every other path.
        /// </summary>
        public bool SelectSeriesFilter(ISanitarySeries series, IDMCombinationObjectFilter filter)
        {
            if (series == null || filter == null)
            {
                return false;
            }

            this.SuspendLayout();
            foreach (TreeNode node in Nodes)
            {
                ISanitaryDatabase database = node.Tag as ISanitaryDatabase;
                if (database != null && database.IsEqualTo(series.Database))
                {
                    if (IsNotExpanded(node))
                    {
                        FillSeries(database, node);
                    }

                    foreach (TreeNode nodeSeries in node.Nodes)
                    {
                        IDMSanitaryTypeKeySeries nodeIDM = nodeSeries.Tag as IDMSanitaryTypeKeySeries;
                        if (nodeIDM != null)
                        {
                            if (series.IsEqualTo((ISanitarySeries)nodeIDM))
                            {
                                if (IsNotExpanded(nodeSeries))
                                {
                                    ExpandIDMFiltersForTypeKeySeries(nodeSeries, nodeIDM);
                                }

                                TreeNode currentFilter = nodeSeries;
                                foreach (TreeNode filterNode in nodeSeries.Nodes)
                                {
                                    if ((filterNode.Tag as IDMCombinationObjectFilter).IDMFilterType == filter.IDMFilterType)
                                    {
                                        currentFilter = filterNode;
                                        break;
                                    }
                                }

                                this.CollapseAll();
                                this.SelectedNode = currentFilter;
                                this.SelectedNode.EnsureVisible();
                                this.SelectedNode.BackColor = _focusColor;
                                this.SelectedNode.ForeColor = _focusFontColor;
                            }
                        }
                    }
                }
            }

            this.ResumeLayout();
            return false;
        }

        /// <summary>Устанавливает выделенную группу серий (если задана).</summary>
        /// <param name="serieGroup">Указанная группа серий</param>
        public void SelectSeriesGroup(ISanitarySeriesGroup serieGroup)
        {
            // Looks only at direct children of the matching database and does not load a
            // placeholder, so the group is found only once the database's series groups are shown.
            if (serieGroup == null)
            {
                return;
            }

            this.SuspendLayout();
            foreach (TreeNode node in Nodes)
            {
                ISanitaryDatabase database = node.Tag as ISanitaryDatabase;
                if ((database != null) && database.IsEqualTo(serieGroup.Database) &&
                    FindSeriesGroupInTreeAndExpand(node, serieGroup))
                {
                    break;
                }
            }

            this.ResumeLayout();
        }

        /// <summary>Выделяет линейку продуктов, содержащую указанную серию.</summary>
        /// <param name="series">Указанная серия</param>
        public void SelectSeriesNode(ISanitarySeries series)
        {
            // Selects the product line that contains the series, not the series node itself.
            // Product lines are loaded only in ProductLine mode; in other modes the search sees
            // whatever the database node already holds.
            if (series == null)
            {
                return;
            }

            this.SuspendLayout();
            foreach (TreeNode node in Nodes)
            {
                ISanitaryDatabase database = node.Tag as ISanitaryDatabase;
                if ((database != null) && database.IsEqualTo(series.Database))
                {
                    if (IsNotExpanded(node) && (ProductGroupMode == ProductGroupModes.ProductLine))
                    {
                        FillProductLines(database, node);
                    }

                    if (FindProductLineForSeries(node, series))
                    {
                        break;
                    }
                }
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// In ProductGroup mode an unloaded database is filled with product groups before the
        /// search for the equal product type.
        /// </summary>
        public void SelectProductType(ISanitaryProductType productType)
        {
            if (productType == null)
            {
                return;
            }

            this.SuspendLayout();
            foreach (TreeNode node in Nodes)
            {
                ISanitaryDatabase database = node.Tag as ISanitaryDatabase;
                if ((database != null) && database.IsEqualTo(productType.Database))
                {
                    if (IsNotExpanded(node) && (ProductGroupMode == ProductGroupModes.ProductGroup))
                    {
                        FillProductGroup(database, node);
                    }

                    if (FindProductGroupInTreeAndExpand(node, productType))
                    {
                        break;
                    }
                }
            }

            this.ResumeLayout();
        }

        /// <summary>Устанавливает выделенную линейку продуктов (если задана).</summary>
        /// <param name="productLine">Указанная линейка продуктов</param>
        public void SelectProductLine(ISanitaryProductLine productLine)
        {
            // Uses the product-line overload of FindSeriesInTreeAndExpand, which matches product
            // line nodes by IsEqualTo.
            if (productLine == null)
            {
                return;
            }

            this.SuspendLayout();
            foreach (TreeNode node in Nodes)
            {
                ISanitaryDatabase database = node.Tag as ISanitaryDatabase;
                if ((database != null) && database.IsEqualTo(productLine.Database))
                {
                    if (IsNotExpanded(node) && (ProductGroupMode == ProductGroupModes.ProductLine))
                    {
                        FillProductLines(database, node);
                    }

                    if (FindSeriesInTreeAndExpand(node, productLine))
                    {
                        break;
                    }
                }
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Meant for SubCategory mode. It finds the top-level sub-category node of the object's
        /// type, loads its databases if needed, and selects the database node of the object's
        /// series. The outer loop keeps scanning after a hit.
        /// </summary>
        public void SelectSanitaryObject(ISanitary sanitaryObject)
        {
            if (sanitaryObject == null)
            {
                return;
            }

            this.SuspendLayout();

            foreach (TreeNode subCategoryNode in Nodes)
            {
                SanitarySubCategory s = subCategoryNode.Tag as SanitarySubCategory;
                if (s != null && s.Type == sanitaryObject.GetObjectType().SubCategory.Type)
                {
                    if (IsNotExpanded(subCategoryNode))
                    {
                        ExpandSubCategoryDbs(subCategoryNode, sanitaryObject.GetObjectType().SubCategory);
                    }
                    foreach (TreeNode dbNode in subCategoryNode.Nodes)
                    {
                        ISanitaryDatabase d = dbNode.Tag as ISanitaryDatabase;
                        if (d != null && sanitaryObject.Series.Database.IsEqualTo(d))
                        {
                            this.CollapseAll();
                            this.SelectedNode = dbNode;
                            this.SelectedNode.EnsureVisible();
                            this.SelectedNode.BackColor = _focusColor;
                            this.SelectedNode.ForeColor = _focusFontColor;
                            break;
                        }
                    }
                }
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Leaves the selection alone when the selected node is the database itself or a series,
        /// product line or product type belonging to it. A selected sub-category is loaded and
        /// searched for the database. Any other selection, including a series group or IDM filter,
        /// leads to a search of the top level.
        /// </summary>
        public void EnsureDatabaseSelected(ISanitaryDatabase db)
        {
            if (db == null)
            {
                return;
            }

            if (SelectedNode != null)
            {
                ISanitaryDatabase dbParent = SelectedNode.Tag as ISanitaryDatabase;
                ISanitarySeries seria = SelectedNode.Tag as ISanitarySeries;
                ISanitaryProductLine productLine = SelectedNode.Tag as ISanitaryProductLine;
                ISanitaryProductType productType = SelectedNode.Tag as ISanitaryProductType;
                SanitarySubCategory sanitarySubCategory = SelectedNode.Tag as SanitarySubCategory;
                if (dbParent != null)
                {
                    if (dbParent.IsEqualTo(db))
                    {
                        return;
                    }
                }
                else if (seria != null)
                {
                    if (seria.Database.IsEqualTo(db))
                    {
                        return;
                    }
                }
                else if (productLine != null)
                {
                    if (productLine.Database.IsEqualTo(db))
                    {
                        return;
                    }
                }
                else if (productType != null)
                {
                    if (productType.Database.IsEqualTo(db))
                    {
                        return;
                    }
                }
                else if (sanitarySubCategory != null)
                {
                    if (sanitarySubCategory != null && IsNotExpanded(SelectedNode))
                    {
                        ExpandSubCategoryDbs(SelectedNode, sanitarySubCategory);
                    }
                    SearchSubCategoryDB(SelectedNode.Nodes, db);

                    return;
                }
            }

            // SearchSubCategoryDB looks one level deep, so at the top level it finds databases
            // only outside SubCategory mode.
            SearchSubCategoryDB(Nodes, db);
        }

        /// <summary>
        /// Checks only the given collection, not deeper levels, and selects and highlights the
        /// first equal database.
        /// </summary>
        private void SearchSubCategoryDB(TreeNodeCollection nodes, ISanitaryDatabase database)
        {
            this.SuspendLayout();

            foreach (TreeNode dbNode in nodes)
            {
                ISanitaryDatabase d = dbNode.Tag as ISanitaryDatabase;
                if (d != null && d.IsEqualTo(database))
                {
                    this.CollapseAll();
                    this.SelectedNode = dbNode;
                    this.SelectedNode.EnsureVisible();
                    this.SelectedNode.BackColor = _focusColor;
                    this.SelectedNode.ForeColor = _focusFontColor;
                    break;
                }
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Depth-first search. Series groups and product lines are searched inside; series nodes
        /// are compared and then searched inside too. Nodes with other Tags, such as product
        /// groups, are skipped. A match among parentNode's direct children returns true, and a
        /// match found in a deeper call ends this loop.
        /// </summary>
        private bool FindSeriesInTreeAndExpand(TreeNode parentNode, ISanitarySeries series)
        {
            // A null or childless parent returns false, which is where the recursion ends at
            // leaves.
            if (parentNode == null || parentNode.Nodes == null || parentNode.Nodes.Count == 0)
            {
                return false;
            }

            foreach (TreeNode node in parentNode.Nodes)
            {
                if (node.Tag is ISanitarySeriesGroup)
                {
                    if (FindSeriesInTreeAndExpand(node, series))
                        break;
                    else
                        continue;
                }

                if (node.Tag is ISanitaryProductLine)
                {
                    if (FindSeriesInTreeAndExpand(node, series))
                        break;
                    else
                        continue;
                }

                if (node.Tag is ISanitarySeries nodeSeries)
                {
                    if (nodeSeries.IsEqualTo(series))
                    {
                        this.CollapseAll();
                        this.SelectedNode = node;
                        this.SelectedNode.EnsureVisible();
                        this.SelectedNode.BackColor = _focusColor;
                        this.SelectedNode.ForeColor = _focusFontColor;

                        return true;
                    }

                    if (FindSeriesInTreeAndExpand(node, series))
                    {
                        break;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Compares direct children only; there is no recursion.
        /// </summary>
        private bool FindSeriesGroupInTreeAndExpand(TreeNode parentNode, ISanitarySeriesGroup serieGroup)
        {
            if (parentNode == null || parentNode.Nodes == null || parentNode.Nodes.Count == 0)
            {
                return false;
            }

            foreach (TreeNode node in parentNode.Nodes)
            {
                if (node.Tag is ISanitarySeriesGroup nodeSerieGroup)
                {
                    if (nodeSerieGroup.IsEqualTo(serieGroup))
                    {
                        this.CollapseAll();
                        this.SelectedNode = node;
                        this.SelectedNode.EnsureVisible();
                        this.SelectedNode.BackColor = _focusColor;
                        this.SelectedNode.ForeColor = _focusFontColor;

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Expects a level made only of product lines: the first child with another Tag, such as a
        /// placeholder or series group, makes it return false at once. For each line it asks
        /// GetSeries and selects the line when one of them equals the series; otherwise it searches
        /// inside the line for the series node.
        /// </summary>
        private bool FindProductLineForSeries(TreeNode parentNode, ISanitarySeries series)
        {
            if (parentNode == null || parentNode.Nodes == null || parentNode.Nodes.Count == 0)
            {
                return false;
            }

            foreach (TreeNode node in parentNode.Nodes)
            {
                if (!(node.Tag is ISanitaryProductLine nodeProductLine))
                {
                    return false;
                }

                foreach (ISanitarySeries lineSeries in nodeProductLine.GetSeries())
                {
                    if (lineSeries.IsEqualTo(series))
                    {
                        this.CollapseAll();
                        this.SelectedNode = node;
                        this.SelectedNode.EnsureVisible();
                        this.SelectedNode.BackColor = _focusColor;
                        this.SelectedNode.ForeColor = _focusFontColor;

                        return true;
                    }
                }

                if (FindSeriesInTreeAndExpand(node, series))
                {
                    break;
                }
            }

            return false;
        }

        /// <summary>
        /// Same all-product-lines rule as FindProductLineForSeries: the first child that is not a
        /// product line ends the search with false. Recursing into a line's children ends at once,
        /// since those children are series.
        /// </summary>
        private bool FindSeriesInTreeAndExpand(TreeNode parentNode, ISanitaryProductLine productLine)
        {
            if (parentNode == null || parentNode.Nodes == null || parentNode.Nodes.Count == 0)
            {
                return false;
            }

            foreach (TreeNode node in parentNode.Nodes)
            {
                if (!(node.Tag is ISanitaryProductLine nodeProductLine))
                {
                    return false;
                }

                if (nodeProductLine.IsEqualTo(productLine))
                {
                    this.CollapseAll();
                    this.SelectedNode = node;
                    this.SelectedNode.EnsureVisible();
                    this.SelectedNode.BackColor = _focusColor;
                    this.SelectedNode.ForeColor = _focusFontColor;

                    return true;
                }

                if (FindSeriesInTreeAndExpand(node, productLine))
                {
                    break;
                }
            }

            return false;
        }

        /// <summary>
        /// Same pattern for product types: it stops with false at the first child that is not a
        /// product type. Recursing into a product group ends at once because FillProductGroup gives
        /// it no children.
        /// </summary>
        private bool FindProductGroupInTreeAndExpand(TreeNode parentNode, ISanitaryProductType productLine)
        {
            if (parentNode == null || parentNode.Nodes == null || parentNode.Nodes.Count == 0)
            {
                return false;
            }

            foreach (TreeNode node in parentNode.Nodes)
            {
                if (!(node.Tag is ISanitaryProductType nodeProductType))
                {
                    return false;
                }

                if (nodeProductType.IsEqualTo(productLine))
                {
                    this.CollapseAll();
                    this.SelectedNode = node;
                    this.SelectedNode.EnsureVisible();
                    this.SelectedNode.BackColor = _focusColor;
                    this.SelectedNode.ForeColor = _focusFontColor;

                    return true;
                }

                if (FindProductGroupInTreeAndExpand(node, productLine))
                {
                    break;
                }
            }

            return false;
        }

        /// <summary>Selects the brand.</summary>
        public void SelectBrandNode(string brandID)
        {
            // Looks for an exact BrandID match at the top level, then collapses, selects and
            // highlights it. brandID.Length throws for null, so callers must pass a string; an
            // empty string returns without selecting.
            this.SuspendLayout();
            if (brandID.Length == 0)
            {
                return;
            }

            TreeNode node = FindDatabaseNode(brandID);
            if (node != null)
            {
                this.CollapseAll();
                this.SelectedNode = node;
                this.SelectedNode.EnsureVisible();
                this.SelectedNode.BackColor = _focusColor;
                this.SelectedNode.ForeColor = _focusFontColor;
            }

            this.ResumeLayout();
        }

        /// <summary>Выделяет родительский узел; если его нет, снимает выделение.</summary>
        /// <returns>True, если выделение было снято.</returns>
        public bool SelectParentNode()
        {
            // Moves one level up, and at the top level clears the selection and returns true. With
            // a series under a database selected, one call selects the database and returns false,
            // and a second call clears the selection and returns true. With nothing selected it
            // returns false.
            bool selectionCleared = false;
            this.SuspendLayout();
            TreeNode parentNode = SelectedNode?.Parent;
            if (parentNode != null)
            {
                this.SelectedNode = parentNode;
                this.SelectedNode.EnsureVisible();
                this.SelectedNode.BackColor = _focusColor;
                this.SelectedNode.ForeColor = _focusFontColor;
            }

            if (SelectedNode != null && parentNode == null)
            {
                this.SelectedNode = null;
                selectionCleared = true;
            }

            this.ResumeLayout();
            return selectionCleared;
        }

        /// <summary>Находит узел базы данных по Id бренда.</summary>
        /// <param name="brandId">Id бренда.</param>
        public TreeNode FindDatabaseNode(string brandId)
        {
            // Searches the top level only, with a case-sensitive ordinal comparison against
            // BrandID. In SubCategory mode the top level holds no databases, so it returns null.
            if (brandId.Length == 0)
            {
                return null;
            }

            foreach (TreeNode node in Nodes)
            {
                ISanitaryDatabase database = node.Tag as ISanitaryDatabase;
                if (database != null && brandId == database.BrandID)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary> Выделяет указанного производителя. </summary>
        /// <param name="brandId">Id бренда.</param>
        /// <param name="nodeToExpand"> Узел который необходимо развернуть. </param>
        public void SearchNodes(string brandId, TreeNode nodeToExpand = null)
        {
            // The match is a case-insensitive substring of node text, not a BrandID. With
            // nodeToExpand only that subtree is searched; otherwise top-level subtrees are tried
            // in order until one reports a hit.
            this.SuspendLayout();
            if (brandId.Length == 0)
            {
                return;
            }

            if (nodeToExpand != null)
            {
                FindBrandInTreeAndExpand(nodeToExpand, brandId);
            }
            else
            {
                foreach (TreeNode node in Nodes)
                {
                    if (FindBrandInTreeAndExpand(node, brandId))
                    {
                        break;
                    }
                }
            }


            this.ResumeLayout();
        }

        /// <summary> Находит узел, текст которого содержит указанную строку, и разворачивает его. </summary>
        /// <param name="brandId">Искомый текст.</param>
        public TreeNode FindNodeByText(string brandId)
        {
            // Unlike SearchNodes, this expands the matched node and returns it without selecting
            // or recolouring it. Only nodes already created are searched, and placeholders are not
            // loaded.
            TreeNode foundNode = null;
            this.SuspendLayout();
            if (brandId.Length == 0)
            {
                return foundNode;
            }

            foreach (TreeNode node in Nodes)
            {
                foundNode = FindBrandNode(node, brandId);
                if (foundNode != null)
                {
                    break;
                }
            }

            this.ResumeLayout();
            return foundNode;
        }

        private bool FindBrandInTreeAndExpand(TreeNode parentNode, string strSearch)
        {
            // Both sides are upper-cased with the invariant culture, so "ser" matches "Series A".
            // The parent is checked first, then each child's text, then each child's subtree in
            // turn. Placeholder nodes take part with their text "tempNode".
            string search = strSearch.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            bool isFound = false;

            if (parentNode.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture).IndexOf(search) >= 0)
            {
                this.CollapseAll();
                this.SelectedNode = parentNode;
                this.SelectedNode.EnsureVisible();
                this.SelectedNode.BackColor = _focusColor;
                this.SelectedNode.ForeColor = _focusFontColor;


                return true;
            }

            if (parentNode.Nodes == null)
            {
                return false;
            }

            foreach (TreeNode node in parentNode.Nodes)
            {
                if (node.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture).IndexOf(search) >= 0)
                {
                    this.CollapseAll();
                    this.SelectedNode = node;
                    this.SelectedNode.EnsureVisible();
                    this.SelectedNode.BackColor = _focusColor;
                    this.SelectedNode.ForeColor = _focusFontColor;

                    isFound = true;
                    break;
                }

                if (FindBrandInTreeAndExpand(node, strSearch))
                {
                    break;
                }
            }

            // True only when parentNode itself or one of its direct children matched; a hit found
            // deeper only stops the loop.
            return isFound;
        }

        /// <summary>
        /// Removes the node from whichever collection holds it. A removed top-level node stays in
        /// the cached nodes list, so FillByNodeFilter can show it again.
        /// </summary>
        public void RemoveSelectedNode()
        {
            if (SelectedNode is null)
            {
                return;
            }

            if (SelectedNode.Parent is null)
            {
                Nodes.Remove(SelectedNode);
            }
            else
            {
                SelectedNode.Parent.Nodes.Remove(SelectedNode);
            }
        }

        /// <summary>
        /// Same matching order as FindBrandInTreeAndExpand, but the match is expanded and returned
        /// rather than selected, and the search ends at the first hit at any depth. Expanding a
        /// match that still holds a placeholder triggers the lazy fill through AfterExpand.
        /// </summary>
        private TreeNode FindBrandNode(TreeNode parentNode, string strSearch)
        {
            string search = strSearch.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            TreeNode foundNode = null;

            if (parentNode.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture).IndexOf(search) >= 0)
            {
                this.CollapseAll();
                parentNode.EnsureVisible();
                parentNode.Expand();
                return parentNode;
            }

            if (parentNode.Nodes == null)
            {
                return null;
            }

            foreach (TreeNode node in parentNode.Nodes)
            {
                if (node.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture).IndexOf(search) >= 0)
                {
                    this.CollapseAll();
                    node.EnsureVisible();
                    node.Expand();
                    foundNode = node;
                    break;
                }

                foundNode = FindBrandNode(node, strSearch);
                if (foundNode != null)
                {
                    break;
                }
            }

            return foundNode;
        }

        /// <summary>
        ///     Сбрасывает подсветку ранее выделенного узла и запоминает новый выделенный узел.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            // The previous node goes back to the tree's colours before the new one is recorded,
            // which undoes the highlight painted by the Select* methods. The base call then raises
            // AfterSelect, which updates the Selected* properties.
            if (prevSelectedNode != null)
            {
                prevSelectedNode.BackColor = this.BackColor;
                prevSelectedNode.ForeColor = this.ForeColor;
            }
            prevSelectedNode = e.Node;
            base.OnAfterSelect(e);
        }

        /// <summary>
        /// Forces a full repaint through OnDrawNode when focus leaves, once any node has been
        /// selected.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (prevSelectedNode != null)
            {
                this.Refresh();
            }
            base.OnLostFocus(e);
        }
        #endregion Закрытые методы
    }
}
