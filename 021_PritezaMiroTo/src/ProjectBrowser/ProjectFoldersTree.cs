/*
 * Shows the project folders on disk as a tree and lets the user pick one, create, delete or rename
 * folders, mark them read-only, or export sanitary layouts from the projects in a folder.
 * FillTreeViewProjectFolders rebuilds every node: local folders come from ProjectsPath through
 * ProjectFolderProcessor, the online and company nodes go under the first root, and the network
 * root is added as another top-level node. Each node's Tag holds its folder path as a string; an
 * empty tag marks the online and company nodes, which folder actions skip. A selection runs
 * treeViewProjectFolders_AfterSelect, which updates the node icons, CurrentProjectsFolder and the
 * delete button, then raises AfterSelect. Every folder action ends with RefreshTree followed by
 * SelectFolderByName, so the selection is found again by its path among the newly built nodes.
 */
#region Usings Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util.FileUtils;
using System.IO;
using Priteza.Framework.Document;

#endregion

namespace Priteza.MiroTo.ProjectBrowser
{
    public class ProjectFoldersTree : UserControl
    {
        #region Class Properties

        /// <summary>
        /// Set only when the network root is built in FillTreeViewProjectFolders;
        /// ProcessCurrentWorldNode gives this node image 5 again when another node is selected.
        /// </summary>
        TreeNode ServerRootTreeNode
        {
            get;
            set;
        }

        /// <summary>
        /// Assigned only when FillTreeViewProjectFolders adds the online node; until then it is
        /// null, which IsSelectedOlineProjects and SelectOnlineProjects test for.
        /// </summary>
        TreeNode OnlineProjectsTreeNode {
            get;
            set;
        }

        /// <summary>
        /// The node shown with the COMPANY_PROJECTS text, created and assigned together with
        /// OnlineProjectsTreeNode.
        /// </summary>
        TreeNode CustomerProjectsTreeNode {
            get;
            set;
        }

        /// <summary>
        /// Read only by FillTreeViewProjectFolders, and even then the online nodes also need
        /// CustomerEnvironmentHelper.ShowOnlineProjectsInProjectBrowser to return true.
        /// </summary>
        public bool ShowOnlineProjects {
            get;
            set;
        }

        /// <summary>
        /// Gates both the toolbar button (onTreeViewItemsAlignment) and the context-menu item
        /// (cmTreeFolders_Opening); each of these also needs the root to be selected.
        /// </summary>
        public bool ShowButtonSetRootFolder {
            get;
            set;
        }

        /// <summary>
        /// Holds the tag of the node last selected or expanded; delete, rename and new-folder
        /// overwrite it from DocumentManager.CurrentFolderOfProjects before they use it.
        /// </summary>
        public string CurrentProjectsFolder
        {
            get
            {
                return _сurrentProjectsFolder;
            }
            set
            {
                _сurrentProjectsFolder = value;
            }
        }

        /// <summary>
        /// Null until the tree has nodes and one is selected; several handlers dereference it
        /// without checking.
        /// </summary>
        public TreeNode SelectedNode
        {
            get
            {
                return _m_treeViewProjectFolders.SelectedNode;
            }
        }

        /// <summary>
        /// Setting this does not show or hide the panel by itself; only RefreshTree and
        /// showCheckBox apply it to _m_panelTopButtons.
        /// </summary>
        public bool ShowToolbar
        {
            get { return _showToolbar; }
            set { _showToolbar = value; }
        }

        /// <summary>
        /// Defaults to ControlsStrings.NEWFOLDER.
        /// </summary>
        public string NewFolderName
        {
            get { return _newFolderName; }
            set { _newFolderName = value; }
        }

        /// <summary>
        /// Read from the settings on every access, so after SelectNetworkFolder stores a new path
        /// the next fill uses it.
        /// </summary>
        string ProjectsFolder {
            get {
                return Framework.Get.PritezaSettings.ProjectsPath;
            }
        }

        /// <summary>
        /// Root folder that network project nodes are read from, both when the tree is filled and
        /// when RefreshNetworkNode merges a synchronization.
        /// </summary>
        string NetworkProjectsFolder
        {
            get
            {
                return Framework.Get.PritezaSettings.NetworkProjectsPath;
            }
        }

        /// <summary>
        /// Backing value for ShowNetworkProjects; the getter may report false even when this is
        /// true.
        /// </summary>
        private bool m_showNetworkProjects;

        /// <summary>
        /// Network projects are always hidden for the Brivalia customer, whatever value was set.
        /// </summary>
        public bool ShowNetworkProjects
        {
            // The customer check runs on every read, so a change of customer affects the next fill
            // or synchronization without resetting the field.
            get
            {
                if (Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
                {
                    return false;
                }
                return m_showNetworkProjects;
            }
            set
            {
                m_showNetworkProjects = value;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised at the end of the tree's AfterSelect handling, except while
        /// FillTreeViewProjectFolders has suppressed it to restore the selection.
        /// </summary>
        public event EventHandler AfterSelect;

        #endregion

        #region Class Fields

        /// <summary>
        /// Compared with a node's display Text by IsBrivaliaFolder, not with its path.
        /// </summary>
        private const string BRIVALIA_ENTERPRISE_FOLDER_NAME = ".BrivaliaProjects";

        /// <summary>
        /// False only between the two assignments in FillTreeViewProjectFolders when it is called
        /// with false, so the selection that CollapseRecursive restores does not raise AfterSelect.
        /// </summary>
        private bool _invokeAfterSelect = true;

        private string _newFolderName = ControlsStrings.NEWFOLDER;

        string _сurrentProjectsFolder;

        bool _showToolbar = true;

        /// <summary>
        /// The node highlighted last time; ProcessCurrentWorldNode restores its normal look before
        /// highlighting the new selection, then stores the new one here.
        /// </summary>
        private TreeNode _selectedNode = null;
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first because every later step styles or reads
        /// designer-created controls; any exception in the try block is caught and ignored, and the
        /// skin subscription after it is made in either case.
        /// </summary>
        public ProjectFoldersTree()
        {
            try
            {
                InitializeComponent();
                Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(cmTreeFolders);

                InitSkinColor();

                // Stays disabled until the first selection, when the AfterSelect handler decides
                // whether the selected node can be deleted.
                m_buttonDeleteFolder.Enabled = false;

                // Menu texts are set again whenever an edition loads; the skin subscription after
                // the try makes InitSkinColor run again on theme changes.
                Priteza.Framework.Get.EditionManager.EditionLoadedEvent += UpadateLangForManager;
                Framework.Get.UIManager.NetworkProjectsSynchronizationEvent += NetworkProjectsSynchronization;
            }
            catch
            {
            }
            Framework.Get.SkinManager.SkinThemeChanged += UpdateSkinTheme;
        }

        /// <summary>
        /// Handles the UI manager's synchronization event: returns while the control is hidden,
        /// marshals itself onto the UI thread with Invoke, then merges the network folders into the
        /// tree under the same three conditions FillTreeViewProjectFolders uses to build the
        /// network root.
        /// </summary>
        void NetworkProjectsSynchronization()
        {
            if (!Visible)
            {
                return;
            }

            // Invoke calls this same method again on the UI thread, where the visibility check
            // runs a second time and InvokeRequired is false.
            if (InvokeRequired)
            {
                Invoke(new Action(NetworkProjectsSynchronization));
                return;
            }

            // Same gate as in FillTreeViewProjectFolders, so the refresh runs only when the
            // network root can have been built.
            if (Framework.Get.PritezaSettings.EnableUseNetworkUpdateServer && ShowNetworkProjects && Application.ProductName != "PriteZa Server")
            {
                RefreshNetworkNode();
            }
        }

        /// <summary>
        /// Reads the network folder structure first, then merges it into the existing network node;
        /// without such a node nothing is changed.
        /// </summary>
        private void RefreshNetworkNode()
        {
            ProjectFolderProcessor.ProjectFolderInfo networkFolderInfo = ProjectFolderProcessor.GetProjectFolderInfo(NetworkProjectsFolder, true);

            TreeNode networkNode = GetNetworkNode();
            if(networkNode == null)
            {
                return;
            }
            RefreshNode(networkNode, networkFolderInfo);
        }

        /// <summary>
        /// Looks only at top-level nodes and matches by display text, so a subfolder that happens
        /// to have the same name is never returned.
        /// </summary>
        public TreeNode GetNetworkNode()
        {
            foreach (TreeNode node in _m_treeViewProjectFolders.Nodes)
            {
                if(node.Text == Framework.FrameworkStrings.NETWORK_PROJECTS)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Merges in place: for each subfolder in the info, finds its node among startNode's
        /// children by normalized path or adds one, then recurses when that folder has subfolders
        /// of its own. Nodes are only added, never removed, so folders deleted on disk stay in the
        /// tree. Example: children {X}, info lists X and Y, so Y is added, X kept, and each is
        /// descended into if it has subfolders.
        /// </summary>
        private void RefreshNode(TreeNode startNode, ProjectFolderProcessor.ProjectFolderInfo parentFolderInfo)
        {
            if (parentFolderInfo == null || startNode == null)
            {
                return;
            }
            foreach (var folder in parentFolderInfo.SubFoldes)
            {
                // Matching is by full path rather than by text, so two folders with the same name
                // under different parents stay separate.
                TreeNode networkProjectFolderNode = FindNodeForPath(startNode.Nodes, folder);
                if (networkProjectFolderNode == null)
                {
                    string nodeText = Path.GetFileName(folder);
                    // The constructor sets both image indexes to 0; ImageIndex is then changed to
                    // 1, so the new node shows image 1 and image 0 while selected.
                    networkProjectFolderNode = new TreeNode(nodeText, 0, 0);
                    networkProjectFolderNode.Tag = IOUtils.FixPathSlashes(folder);
                    networkProjectFolderNode.ImageIndex = 1;
                    startNode.Nodes.Add(networkProjectFolderNode);
                }

                // The disk is read again for each subfolder; recursion depth follows folder depth.
                ProjectFolderProcessor.ProjectFolderInfo subFolderInfo = ProjectFolderProcessor.GetProjectFolderInfo(folder, true);
                if (subFolderInfo.SubFoldes.Count > 0) {
                    RefreshNode(networkProjectFolderNode, subFolderInfo);
                }
            }
        }

        /// <summary>
        /// Searches only the direct children. Nodes whose Tag is not a string are skipped; the
        /// others are compared after Path.GetFullPath, so "C:\P\.\A" matches "C:\P\A", and the
        /// comparison is an exact, case-sensitive string equality.
        /// </summary>
        private TreeNode FindNodeForPath(TreeNodeCollection nodes, string path)
        {
            foreach (TreeNode node in nodes)
            {
                string tag = node.Tag as string;
                if (tag != null)
                {
                    tag = IOUtils.FixPathSlashes(tag);
                    string fullPath1 = Path.GetFullPath(tag);
                    string fullPatrh2 = Path.GetFullPath(path);
                    if (fullPath1 == fullPatrh2)
                    {
                        return node;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Shows a check box beside each folder, for the save dialog's folder-select mode.
        /// </summary>
        public void DisplayCheckBoxes(bool value)
        {
            // Only switches the check boxes on or off; unlike showCheckBox it leaves the nodes and
            // toolbar untouched.
            _m_treeViewProjectFolders.CheckBoxes = value;
        }

        /// <summary>
        /// Checks the folders of the list, compared as FindNodeForPath does, and unchecks the
        /// others; a null list unchecks all.
        /// </summary>
        public void CheckNodes(List<string> folders)
        {
            // The list paths are normalized once, the same way as each node tag below, so the
            // per-node test is a plain list lookup.
            List<string> fullPaths = new List<string>();
            if (folders != null)
            {
                foreach (string folder in folders)
                {
                    fullPaths.Add(Path.GetFullPath(IOUtils.FixPathSlashes(folder)));
                }
            }
            // GetFolderNodes skips nodes with empty tags, so the online and company nodes keep
            // whatever check state they had.
            foreach (TreeNode node in GetFolderNodes(_m_treeViewProjectFolders.Nodes))
            {
                // Example: a list entry "C:\P\.\A" and a node tagged "C:\P\A" both become
                // "C:\P\A", so that node is checked.
                node.Checked = fullPaths.Contains(Path.GetFullPath(IOUtils.FixPathSlashes((string)node.Tag)));
            }
        }

        /// <summary>
        /// The paths of the checked folders.
        /// </summary>
        public List<string> GetCheckedFolders()
        {
            // Returns the raw tags in depth-first pre-order, without the normalization CheckNodes
            // applies.
            List<string> result = new List<string>();
            foreach (TreeNode node in GetFolderNodes(_m_treeViewProjectFolders.Nodes))
            {
                if (node.Checked)
                {
                    result.Add((string)node.Tag);
                }
            }
            return result;
        }

        /// <summary>
        /// Every node below nodes, at any depth, whose tag is a non-empty folder path.
        /// </summary>
        private static IEnumerable<TreeNode> GetFolderNodes(TreeNodeCollection nodes)
        {
            // Recursion continues below nodes that are not folders themselves, so folder nodes
            // under an empty-tag node are still yielded.
            foreach (TreeNode node in nodes)
            {
                if (!string.IsNullOrEmpty(node.Tag as string))
                {
                    yield return node;
                }
                foreach (TreeNode child in GetFolderNodes(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        private void UpdateSkinTheme(object sender, EventArgs e)
        {
            InitSkinColor();
        }

        /// <summary>
        /// Reloads every toolbar and menu icon from the current skin; the ?. on the later lookups
        /// leaves those images null when no icon comes back, instead of throwing.
        /// </summary>
        private void InitSkinColor()
        {
            _m_buttonNewFolder.Icon = Framework.Get.SkinManager.GetIconById("Main\\AddFolder24.ico", 24);
            m_buttonDeleteFolder.Icon = Framework.Get.SkinManager.GetIconById("Main\\deleteFolder.ico", 24);

            m_buttonSetRootFolder.Icon = Framework.Get.SkinManager.GetIconById("Main\\SetRootFolder.ico", 24);

            _m_toolStripMenuItemDelete.Image = Framework.Get.SkinManager.GetIconById("Menu\\delete_small.ico", 16).ToBitmap();
            _m_toolStripMenuItemNewFolder.Image = Framework.Get.SkinManager.GetIconById("Menu\\newFolder.ico", 16).ToBitmap();
            _m_toolStripMenuItemRename.Image = Framework.Get.SkinManager.GetIconById("Menu\\rename.ico", 16)?.ToBitmap();
            menuItemMarkAsReadonly.Image = Framework.Get.SkinManager.GetIconById("Main\\locked.ico", 16)?.ToBitmap();
            menuItemSetRootFolder.Image = Framework.Get.SkinManager.GetIconById("Main\\SetRootFolder.ico", 16)?.ToBitmap();
            // The tree's font and back color follow the skin, and the owner-drawn text uses the
            // same BackColor.
            _m_treeViewProjectFolders.Font = Framework.Get.SkinManager.GetDefaultFont(10.0f);
            _m_treeViewProjectFolders.BackColor = Framework.Skin.ColorSchema.TreeViewBackColor;
        }

        /// <summary>
        /// Only the context-menu texts are translated here; the toolbar buttons keep their designer
        /// text.
        /// </summary>
        private void UpadateLangForManager()
        {
            _m_menuItemRefresh.Text = Framework.FrameworkStrings.REFRESH;
            _m_toolStripMenuItemDelete.Text = Framework.FrameworkStrings.DELETE;
            _m_toolStripMenuItemNewFolder.Text = Framework.FrameworkStrings.NEW_FOLDER;
            menuItemMarkAsReadonly.Text = Framework.FrameworkStrings.MARK_AS_READONLY;
            _m_toolStripMenuItemRename.Text = Framework.FrameworkStrings.RENAME;
            menuItemSetRootFolder.Text = ControlsStrings.SET_ROOT_FOLDER;
            menuItemCreateSanitaryLayouts.Text = Framework.FrameworkStrings.CREATE_SANITARY_LAYOUTS;
        }
        #endregion

        #region Drawing

        /// <summary>
        /// DrawMode is OwnerDrawText (set in InitializeComponent), so node text is drawn by
        /// AdvancedTreeView using this control's BackColor.
        /// </summary>
        private void treeViewProjectFolders_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            AdvancedTreeView.OnDrawNode(e, BackColor);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Order matters: icons are updated first, then CurrentProjectsFolder takes the new tag,
        /// then the delete button state is set, then listeners are told, and last the toolbar is
        /// laid out again because the set-root button depends on whether the root is selected.
        /// </summary>
        void treeViewProjectFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
			ProcessCurrentWorldNode();
            CurrentProjectsFolder = (string)SelectedNode.Tag;

            // The online and company nodes have empty tags and cannot be deleted.
            m_buttonDeleteFolder.Enabled = !this.IsSelectedOlineProjects() && !this.IsSelectedCustomerProjects();

            if (_invokeAfterSelect)
            {
                AfterSelect?.Invoke(this, e);
            }

            onTreeViewItemsAlignment();
        }

        /// <summary>
        /// Child folders are loaded on each expand by ProcessDirectory under a wait cursor;
        /// CurrentProjectsFolder follows the expanded node even though the selection does not
        /// change.
        /// </summary>
        private void treeViewProjectFolders_AfterExpand(object sender, TreeViewEventArgs e)
        {
            using (new Framework.Util.WaitCursor())
            {
                this.CurrentProjectsFolder = (string)(e.Node.Tag);
                ProjectFolderProcessor.ProcessDirectory(e.Node);
            }
        }

        /// <summary>
        /// Selecting on any mouse button, right included, makes the context menu act on the clicked
        /// node and runs the AfterSelect handling first.
        /// </summary>
        private void treeViewProjectFolders_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            _m_treeViewProjectFolders.SelectedNode = e.Node;
        }

        #endregion Event Handlers

        #region Class Methods

        /// <summary>
        /// Restores the previous node and then highlights the new one. The previous node returns to
        /// black text and image 1, then later checks override earlier ones: read-only sets 4 (and
        /// selected 4), the deleted-folder text sets 2, online or company sets 3, the server root
        /// sets 5. Example: a read-only server root ends with ImageIndex 5 but SelectedImageIndex
        /// 4. It expects SelectedNode to be non-null, which holds when called from AfterSelect.
        /// </summary>
        void ProcessCurrentWorldNode()
        {
            if (_selectedNode != null)
            {
                _selectedNode.ForeColor = Color.Black;
                _selectedNode.ImageIndex = 1;
                if (DocumentReadOnlyManager.CheckDirectoryIsReadOnly(_selectedNode.Tag?.ToString()))
                {
                    _selectedNode.ImageIndex = 4;
                    _selectedNode.SelectedImageIndex = 4;
                }

                // The deleted-folder node is recognized by its display text, not by its path.
                if (_selectedNode.Text == Framework.FrameworkStrings.DELETED)
                    _selectedNode.ImageIndex = 2;

                if (_selectedNode == OnlineProjectsTreeNode || _selectedNode == CustomerProjectsTreeNode)
                {
                    _selectedNode.ImageIndex = 3;
                }

                if (_selectedNode == ServerRootTreeNode)
                {
                    _selectedNode.ImageIndex = 5;
                }
            }

            // A read-only selection shows the lock image and keeps its old text color; any other
            // selection gets the active color and image 2.
            if (DocumentReadOnlyManager.CheckDirectoryIsReadOnly(_m_treeViewProjectFolders.SelectedNode.Tag?.ToString()))
            {
                _m_treeViewProjectFolders.SelectedNode.ImageIndex = 4;
                _m_treeViewProjectFolders.SelectedNode.SelectedImageIndex = 4;
            }
            else
            {
                _m_treeViewProjectFolders.SelectedNode.ForeColor = Framework.Skin.ColorSchema.ActiveControlColor;
                _m_treeViewProjectFolders.SelectedNode.ImageIndex = 2;
            }

            // Remembered so the next call can restore it; Invalidate repaints the owner-drawn text
            // with its new color.
            _selectedNode = _m_treeViewProjectFolders.SelectedNode;
            _m_treeViewProjectFolders.Invalidate();
        }

        /// <summary>
        /// Отображает деревеь каталогов из настроек в _m_treeViewProjectFolders
        /// </summary>
        public void FillTreeViewProjectFolders(bool invokeAfterSelect = false)
        {
            // The image list is rebuilt at the DPI-compensated size on every fill. Indexes follow
            // the order of the Add calls: 0 currentFolder, 1 openFolder_24, 2 deleteFolder, 3
            // priteza360, 4 folder-lock_2, 5 networkFolder, 6 openNetworkFolder; every ImageIndex
            // number in this class refers to that order.
            int iconSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(24);
            ImageList imageList = new ImageList();
            imageList.ImageSize = new System.Drawing.Size(iconSize, iconSize);
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.Images.Add(Framework.Get.SkinManager.GetIconById("Main\\currentFolder.ico", 24).ToBitmap());
            imageList.Images.Add(Framework.Get.SkinManager.GetIconById("Main\\openFolder_24.ico", 24).ToBitmap());
            imageList.Images.Add(Framework.Get.SkinManager.GetIconById("Main\\deleteFolder.ico", 24).ToBitmap());
            imageList.Images.Add(Framework.Get.SkinManager.GetIconById("Main\\priteza360.ico", 24).ToBitmap());
            imageList.Images.Add(Framework.Get.SkinManager.GetIconById("Main\\folder-lock_2.ico", 24).ToBitmap());
            imageList.Images.Add(Framework.Get.SkinManager.GetIconById("Main\\networkFolder.ico", 24).ToBitmap());
            imageList.Images.Add(Framework.Get.SkinManager.GetIconById("Main\\openNetworkFolder.ico", 24).ToBitmap());

            _m_treeViewProjectFolders.ImageList = imageList;
            // Clearing removes every node, but OnlineProjectsTreeNode and CustomerProjectsTreeNode
            // are replaced only when the online nodes are added again.
            _m_treeViewProjectFolders.Nodes.Clear();
            ProjectFolderProcessor.GetFileSystemNodes(this._m_treeViewProjectFolders.Nodes, this.ProjectsFolder);

            // The code below adds to Nodes[0], so it relies on GetFileSystemNodes having created
            // at least one top-level node. Both nodes get empty tags so folder actions and path
            // lookups pass over them.
            if(this.ShowOnlineProjects && Framework.Settings.CustomerEnvironmentHelper.ShowOnlineProjectsInProjectBrowser()) {
                TreeNode onlineProjectsNode = new TreeNode(Framework.FrameworkStrings.ONLINE_PROJECTS, 0, 0);
                onlineProjectsNode.Tag = string.Empty;
                onlineProjectsNode.ImageIndex = 3;
                onlineProjectsNode.SelectedImageIndex = 3;
                _m_treeViewProjectFolders.Nodes[0].Nodes.Add(onlineProjectsNode);
                OnlineProjectsTreeNode = onlineProjectsNode;

                TreeNode customerProjectsNode = new TreeNode(Framework.FrameworkStrings.COMPANY_PROJECTS, 0, 0);
                customerProjectsNode.Tag = string.Empty;
                customerProjectsNode.ImageIndex = 3;
                customerProjectsNode.SelectedImageIndex = 3;
                _m_treeViewProjectFolders.Nodes[0].Nodes.Add(customerProjectsNode);
                CustomerProjectsTreeNode = customerProjectsNode;
            }

            // AfterSelect is suppressed only while the selection is restored below, then turned
            // back on so later user selections raise it.
            _invokeAfterSelect = invokeAfterSelect;
            // Uses the same conditions as NetworkProjectsSynchronization; the network root becomes
            // another top-level node.
            if(Framework.Get.PritezaSettings.EnableUseNetworkUpdateServer && ShowNetworkProjects && Application.ProductName != "PriteZa Server") {
                this.ServerRootTreeNode = ProjectFolderProcessor.GetFileSystemNodesOfNetworkProjects(this._m_treeViewProjectFolders.Nodes, this.NetworkProjectsFolder);
            }

            // Selects the node whose tag equals DocumentManager.CurrentFolderOfProjects; that
            // selection runs the AfterSelect handler, which updates the icons.
            CollapseRecursive(_m_treeViewProjectFolders.Nodes, Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects);
            _invokeAfterSelect = true;
            onTreeViewItemsAlignment();
        }

        /// <summary>
        /// Depth-first over nodes already in the tree, comparing tags by exact string equality. The
        /// break leaves only the current level; the parent levels keep looping, so a later node
        /// with an equal tag elsewhere would be selected instead.
        /// </summary>
        void CollapseRecursive(TreeNodeCollection nodes, string allPath)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag as string == allPath)
                {
                    _m_treeViewProjectFolders.SelectedNode = node;
                    break;
                }

                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    CollapseRecursive(node.Nodes, allPath);
                }
            }
        }

        /// <summary>
        /// Three equal buttons only when the option is on, the DPI factor is 1 and the root is
        /// selected; otherwise new-folder takes half. The delete button is docked Fill and takes
        /// what is left. Example: panel width 235 gives 78 for new-folder and set-root and 79 for
        /// delete, or 117 for new-folder and 118 for delete.
        /// </summary>
        void onTreeViewItemsAlignment()
        {
            if (ShowButtonSetRootFolder && Priteza.Framework.Util.DpiCompensateHelper.GetDpiFactor() == 1 && m_isSelectedRootNodeTrre())
            {
                m_buttonSetRootFolder.Visible = true;
                _m_buttonNewFolder.Width = _m_panelTopButtons.Width / 3;
                m_buttonSetRootFolder.Width = _m_panelTopButtons.Width / 3;
            } 
            else
            {
                m_buttonSetRootFolder.Visible = false;
                _m_buttonNewFolder.Width = _m_panelTopButtons.Width / 2;
            }
        }

        /// <summary>
        /// True only for the first top-level node; the network root, also top-level, does not
        /// count.
        /// </summary>
        bool m_isSelectedRootNodeTrre() {
            if (_m_treeViewProjectFolders.Nodes == null || _m_treeViewProjectFolders.Nodes.Count == 0 ) {
                return false;
            }
            return _m_treeViewProjectFolders.SelectedNode == _m_treeViewProjectFolders.Nodes[0];
        }

        /// <summary>
        /// The null test keeps this false before the online node exists.
        /// </summary>
        public bool IsSelectedOlineProjects()
        {
            return this.OnlineProjectsTreeNode != null && this.OnlineProjectsTreeNode == this.SelectedNode;
        }
        public bool IsSelectedCustomerProjects()
        {
            return this.CustomerProjectsTreeNode != null && this.CustomerProjectsTreeNode == this.SelectedNode;
        }


        /// <summary>
        /// Does nothing when online projects were not added; otherwise the selection change runs
        /// the AfterSelect handling.
        /// </summary>
        public void SelectOnlineProjects()
        {
            if(this.OnlineProjectsTreeNode != null)
            {
                _m_treeViewProjectFolders.SelectedNode = this.OnlineProjectsTreeNode;
            }
        }

        public void SelectRootNode()
        {
            if(_m_treeViewProjectFolders.Nodes.Count > 0)
            {
                _m_treeViewProjectFolders.SelectedNode =  _m_treeViewProjectFolders.Nodes[0];
            }
        }

        void toolStripMenuItemNewFolder_Click(object sender, EventArgs e)
        {
            NewFolderCreator();
        }

        /// <summary>
        /// Works from DocumentManager.CurrentFolderOfProjects rather than the tree selection. After
        /// OK the tree is rebuilt and the folder is looked up again through the dialog's
        /// CurrentFolderPath, with the network flag taken from that path.
        /// </summary>
        private void NewFolderCreator()
        {
            CurrentProjectsFolder = Framework.Document.DocumentManager.CurrentFolderOfProjects;
            NewProjectFolderForm newFolderDialog = SystemDialogController.Instance.NewProjectFolderForm;
            newFolderDialog.CurrentFolderPath = CurrentProjectsFolder;

            if (newFolderDialog.ShowDialog() == DialogResult.OK)
            {
                string folderName = newFolderDialog.FolderName;
                RefreshTree();
                SelectFolderByName(folderName, newFolderDialog.CurrentFolderPath, NetworkProjectOperation.IsNetworkProject(newFolderDialog.CurrentFolderPath));
            }
        }

        /// <summary>
        /// Runs the static walk on this control's tree.
        /// </summary>
        public void SelectFolderByName(string name, string tag, bool isNetworkProject = false)
        {
            SelectFolderByName(this._m_treeViewProjectFolders, name, tag, isNetworkProject);
        }

        /// <summary>
        /// Turns tag into a path relative to the projects folder, splits it on backslashes, and
        /// walks down one segment at a time from the first root, or from the network root for
        /// network projects. Example: ProjectsPath "C:\Projects", relative "A\B": children are
        /// compared with "C:\Projects\A", then with "C:\Projects\A\B"; the last match is selected
        /// and expanded. If nothing is found, the start root is selected and expanded, and for
        /// local projects CurrentFolderOfProjects is reset to ProjectsPath.
        /// </summary>
        public static void SelectFolderByName(System.Windows.Forms.TreeView treeView, string name, string tag, bool isNetworkProject = false)
        {
            bool nodeFound = false;
            string relativePath = ProjectFolderProcessor.GetRelativeProjectFolder(tag);

            string[] splittedPath = relativePath.Split(new char[] { '\\' });

            TreeNode rootNodeToStartSelection = treeView.Nodes[0];
            // If several top-level nodes carry the network text, the last one is used.
            if (isNetworkProject)
            {
                foreach (TreeNode treeNode in treeView.Nodes)
                {
                    if (treeNode.Text == Priteza.Framework.FrameworkStrings.NETWORK_PROJECTS)
                    {
                        rootNodeToStartSelection = treeNode;
                    }
                }
            }

            TreeNode currentTreeNode = rootNodeToStartSelection;

            string path = string.Empty;
            int i = 0;
            foreach (var item in splittedPath)
            {
                // Loads the children of a node not yet processed so the next segment can be
                // matched against them.
                if (ProjectFolderProcessor.NeedProccessNode(currentTreeNode))
                {
                    ProjectFolderProcessor.ProcessDirectory(currentTreeNode);
                }


                if (string.IsNullOrEmpty(path))
                {
                    path = item;
                }
                else
                {
                    path = path + "\\" + item;
                }

                bool nodeexist = false;
                foreach (TreeNode treeNode in currentTreeNode.Nodes)
                {
                    // Compared by exact string equality against ProjectsPath plus the segments
                    // gathered so far.
                    string pathForCompare = System.IO.Path.Combine(IOUtils.FixPathSlashes(Framework.Get.PritezaSettings.ProjectsPath), path);
                    if ((string)treeNode.Tag == pathForCompare)
                    {
                        currentTreeNode = treeNode;
                        nodeexist = true;
                        // Only a match on the last segment selects the node; earlier matches just
                        // move down a level.
                        if (i == splittedPath.Length - 1)
                        {
                            nodeFound = true;
                            treeView.SelectedNode = treeNode;
                            treeView.SelectedNode.Expand();
                        }
                        break;
                    }
                }

                // Local lookups stop at the first missing segment; network lookups continue from
                // the same node, so later segments are searched at that level.
                if (!isNetworkProject)
                {
                    if (!nodeexist)
                    {
                        break;
                    }
                }

                i++;
            }

            if (!nodeFound)
            {
                treeView.SelectedNode = rootNodeToStartSelection;
                treeView.SelectedNode.Expand();

                if (!isNetworkProject)
                {
                    Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects = Framework.Get.PritezaSettings.ProjectsPath;
                }
            }
        }

        /// <summary>
        /// Takes screen coordinates and converts them to the tree's client coordinates. When a
        /// node's bounds contain the point it is selected, expanded and repainted, unless it is
        /// already selected and either has no children or is already expanded. Each top-level
        /// node's subtree is searched before the next top-level node.
        /// </summary>
        public void SelectFolderByLocation(int x, int y)
        {
            Point point = new Point(x, y);
            point = _m_treeViewProjectFolders.PointToClient(point);

            foreach (TreeNode node in this._m_treeViewProjectFolders.Nodes)
            {
                if (node.Bounds.Contains(point))
                {
                    if (this._m_treeViewProjectFolders.SelectedNode == node)
                    {
                        if (this._m_treeViewProjectFolders.SelectedNode.Nodes == null || this._m_treeViewProjectFolders.SelectedNode.Nodes.Count == 0)
                        {
                            return;
                        }

                        if (this._m_treeViewProjectFolders.SelectedNode.IsExpanded)
                        {
                            return;
                        }
                    }

                    this._m_treeViewProjectFolders.SelectedNode = node;
                    this._m_treeViewProjectFolders.SelectedNode.Expand();
                    this._m_treeViewProjectFolders.Invalidate();
                    return;
                }

                if (node.Nodes != null)
                {
                    SelectFolderByLocation(node, point);
                }
            }
        }

        /// <summary>
        /// Point is already in client coordinates. Returning here ends only this level; the
        /// caller's loop keeps testing its remaining nodes.
        /// </summary>
        void SelectFolderByLocation(TreeNode parentNode, Point point)
        {
            foreach (TreeNode node in parentNode.Nodes)
            {
                if (node.Bounds.Contains(point))
                {
                    if (this._m_treeViewProjectFolders.SelectedNode == node)
                    {
                        if (this._m_treeViewProjectFolders.SelectedNode.Nodes == null || this._m_treeViewProjectFolders.SelectedNode.Nodes.Count == 0)
                        {
                            return;
                        }

                        if (this._m_treeViewProjectFolders.SelectedNode.IsExpanded)
                        {
                            return;
                        }
                    }

                    this._m_treeViewProjectFolders.SelectedNode = node;
                    this._m_treeViewProjectFolders.SelectedNode.Expand();
                    this._m_treeViewProjectFolders.Invalidate();
                    return;
                }

                if (node.Nodes != null)
                {
                    SelectFolderByLocation(node, point);
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree without raising AfterSelect, then applies ShowToolbar to the button
        /// panel.
        /// </summary>
        public void RefreshTree()
        {
            FillTreeViewProjectFolders(false);
            _m_panelTopButtons.Visible = this.ShowToolbar;
        }

        /// <summary>
        /// Raised only when the deleted folder belonged to a top-level node.
        /// </summary>
        public event EventHandler DeleteFolder;

        void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            m_deleteFolderSelected();
        }

        /// <summary>
        /// The folder comes from DocumentManager.CurrentFolderOfProjects, not from the node tag.
        /// Nothing happens without a selection, for an empty path, or for the projects root itself
        /// (compared as full paths). Network folders need permission first, then a server delete;
        /// if that fails the method stops. The local folder goes to the recycler, and a failure
        /// there shows a warning and still refreshes. Any other exception ends the method; the
        /// finally block brings back the form that was active before the dialogs.
        /// </summary>
        private void m_deleteFolderSelected()
        {
            Form mainForm = Form.ActiveForm;

            try
            {
                CurrentProjectsFolder = Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects;
                if (_m_treeViewProjectFolders.SelectedNode == null)
                {
                    return;
                }
                if (CurrentProjectsFolder == "" || 
                    (Path.GetFullPath(CurrentProjectsFolder) == Path.GetFullPath(Priteza.Framework.Framework.Instance.PritezaSettings.ProjectsPath)))
                {
                    return;
                }

                if (IsNetworkProject())
                {
                    if (!NetworkProjectOperation.CheckPermissionForModifyProject(FindForm()))
                    {
                        return;
                    }
                }

                // The folder name is wrapped in quotes for the confirmation text.
                string folderName = "'" + Path.GetFileName(CurrentProjectsFolder) + "'";
                if (Priteza.Framework.UI.PritezaMessageBox.Show(string.Format(ControlsStrings.ALL_DATA_OF_THE_FOLDER_WILL_BE_DELETED, folderName), 
                    Priteza.Framework.UI.PritezaMessageBoxTypes.Question, 10) == DialogResult.Yes)
                {
                    try
                    {
                        // The server-side delete must succeed before the local folder is removed.
                        if (IsNetworkProject())
                        {
                            if (!NetworkProjectOperation.DeleteProjectFolder(CurrentProjectsFolder))
                            {
                                return;
                            }
                        }
                        Priteza.Framework.Util.Recycler.Delete(CurrentProjectsFolder);
                    }
                    catch (Exception)
                    {
                        Priteza.Framework.UI.PritezaMessageBox.Show(ControlsStrings.FOLDER_CAN_NOT_BE_DELETED,
                        Priteza.Framework.UI.PritezaMessageBoxTypes.Warning);
                    }

                    string treeNodeName = null;
                    string treeNodeTag = null;
                    // A deleted top-level folder resets the selection and notifies DeleteFolder
                    // listeners.
                    if (_m_treeViewProjectFolders.SelectedNode.Parent == null)
                    {
                        this.RefreshTree();
                        this.SelectFolderByName(null, null);
                        if (DeleteFolder != null)
                        {
                            DeleteFolder(this, EventArgs.Empty);
                        }
                        return;
                    }

                    // The next selection is read before RefreshTree because the refresh replaces
                    // every node. It is the first sibling whose text differs from the deleted
                    // node, or the parent when there is no sibling; selection is then found again
                    // by its tag.
                    if (_m_treeViewProjectFolders.SelectedNode.Parent.Nodes.Count > 1)
                    {
                        foreach (TreeNode node in _m_treeViewProjectFolders.SelectedNode.Parent.Nodes)
                        {
                            if (_m_treeViewProjectFolders.SelectedNode.Text != node.Text)
                            {
                                treeNodeName = node.Text;
                                treeNodeTag = (string)node.Tag;
                                break;
                            }
                        }
                    } 
                    else
                    {
                        treeNodeName = _m_treeViewProjectFolders.SelectedNode.Parent.Text;
                        treeNodeTag = (string)_m_treeViewProjectFolders.SelectedNode.Parent.Tag;
                    }

                    this.RefreshTree();
                    this.SelectFolderByName(treeNodeName, treeNodeTag);
                }
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                if (mainForm != null)
                {
                    mainForm.BringToFront();
                    mainForm.Focus();
                }
            }
        }

        /// <summary>
        /// Network folders and the projects root cannot be renamed. The shared rename form starts
        /// with the current name; an invalid name or one that already exists in the parent folder
        /// shows a message and stops. Otherwise the directory is moved and the tree rebuilt with
        /// the new path selected. Any exception, including a failed move, ends the method silently;
        /// the finally block refocuses the form that was active at the start.
        /// </summary>
        private void RenameFolder()
        {
            Form mainForm = Form.ActiveForm;

            try
            {
                CurrentProjectsFolder = Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects;
                if (_m_treeViewProjectFolders.SelectedNode == null)
                {
                    return;
                }
                if (IsNetworkProject())
                {
                    return;
                }

                if (CurrentProjectsFolder == string.Empty ||
                    (Path.GetFullPath(CurrentProjectsFolder) == Path.GetFullPath(Priteza.Framework.Framework.Instance.PritezaSettings.ProjectsPath)))
                {
                    return;
                }

                Priteza.Framework.Forms.RenameForm renameForm = Priteza.Framework.Forms.CommonForms.RenameForm;
                renameForm.Header = Priteza.Framework.FrameworkStrings.RENAME_FOLDER;
                renameForm.LabelCaption = Priteza.Framework.FrameworkStrings.PLEASE_ENTER_THE_NAME;
                renameForm.TextBoxString = Path.GetFileName(CurrentProjectsFolder);
                
                // The parent folder is taken before the dialog opens; the new path is always a
                // sibling of the old one.
                string parentFolder = Path.GetDirectoryName(CurrentProjectsFolder);

                if (renameForm.ShowDialog() == DialogResult.OK)
                {
                    if (!TextValidator.IsValidFolderName(renameForm.TextBoxString, false))
                    {
                        Framework.UI.PritezaMessageBox.Show(this, ControlsStrings.INCORRECT_PROJECT_NAME, Priteza.Framework.UI.PritezaMessageBoxTypes.Warning);
                        return;
                    }
                    string newPath = Path.Combine(parentFolder, renameForm.TextBoxString);                   
                    if (Directory.Exists(newPath))
                    {
                        Framework.UI.PritezaMessageBox.Show(Framework.FrameworkStrings.FOLDER_WITH_SUCH_NAME_ALREADY_EXISTS);
                        return;
                    }

                    Directory.Move(CurrentProjectsFolder, newPath);

                    // A renamed top-level folder resets the selection instead of looking up the
                    // new path.
                    if (_m_treeViewProjectFolders.SelectedNode.Parent == null)
                    {
                        this.RefreshTree();
                        this.SelectFolderByName(null, null);
                        return;
                    }
                    string treeNodeName = renameForm.TextBoxString;
                    string treeNodeTag = newPath;
                    this.RefreshTree();
                    this.SelectFolderByName(treeNodeName, treeNodeTag);
                }
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                if (mainForm != null)
                {
                    mainForm.BringToFront();
                    mainForm.Focus();
                }
            }
        }


        /// <summary>
        /// Unlike DisplayCheckBoxes, this also rebuilds the tree and applies ShowToolbar.
        /// </summary>
        internal void showCheckBox(bool value)
        {
            _m_treeViewProjectFolders.CheckBoxes = value;
            this.FillTreeViewProjectFolders(false);
            _m_panelTopButtons.Visible = this.ShowToolbar;
        }

        /// <summary>
        /// Collects the tags of checked nodes in depth-first pre-order, skipping null and empty
        /// tags.
        /// </summary>
        internal List<string> GetCheckedNodes()
        {
            List<string> list = new List<string>();
            GetSelectedNodes(_m_treeViewProjectFolders.Nodes, list);
            return list;
        }

        /// <summary>
        /// A null list leaves every check mark as it is, while CheckNodes unchecks everything for
        /// null.
        /// </summary>
        internal void SetCheckedNodes(List<string> list) {
            if(list == null) {
                return;
            }

            SetChecked(_m_treeViewProjectFolders.Nodes, list);
        }

        /// <summary>
        /// Compares raw tags by exact string equality with no normalization, unchecks every node
        /// not in the list, and recurses into all loaded children.
        /// </summary>
        void SetChecked(TreeNodeCollection nodes, List<string> list)
        {
            foreach(TreeNode node in nodes)
            {
                string tag = node.Tag as string;
                string foldername = tag;

                if(tag != null && list.Contains(foldername))
                {
                    node.Checked = true;
                } 
                else
                {
                    node.Checked = false;
                }

                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    SetChecked(node.Nodes, list);
                }
            }
        }

        private void GetSelectedNodes(TreeNodeCollection collection, List<string> folders)
        {
            foreach (TreeNode node in collection)
            {
                if(node.Checked)
                {
                    string tag = node.Tag as string;
                    string foldername = tag;
                    if (tag != null && !string.IsNullOrEmpty(foldername))
                    {
                        folders.Add(foldername);
                    }
                }

                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    GetSelectedNodes(node.Nodes, folders);
                }
            }
        }

        /// <summary>
        /// Attached to the button panel's SizeChanged, so the button widths follow the panel width.
        /// </summary>
        private void ProjectFoldersTree_SizeChanged(object sender, EventArgs e)
        {
            onTreeViewItemsAlignment();
        }

        /// <summary>
        /// Climbs to the top-level ancestor and compares its text with the network root's text;
        /// SelectedNode must not be null, and the callers check that first.
        /// </summary>
        public bool IsNetworkProject()
        {
            string text = GetRootNodeForTreeNode(_m_treeViewProjectFolders.SelectedNode).Text;
            return (text == Priteza.Framework.FrameworkStrings.NETWORK_PROJECTS);
        }

        /// <summary>
        /// False when nothing is selected or the current-customer check fails; otherwise the
        /// ancestors of the selection are checked by name.
        /// </summary>
        public bool IsBrivaliaProject()
        {
            if (_m_treeViewProjectFolders.SelectedNode == null)
            {
                return false;
            }
            if (!Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                return false;
            }
            return IsBrivaliaFolder(_m_treeViewProjectFolders.SelectedNode);
        }

        /// <summary>
        /// Recursion depth equals the node's depth in the tree.
        /// </summary>
        TreeNode GetRootNodeForTreeNode(TreeNode node)
        {
            if (node.Parent == null)
            {
                return node;
            }
            return GetRootNodeForTreeNode(node.Parent);
        }

        /// <summary>
        /// True when the node or any of its ancestors is named BRIVALIA_ENTERPRISE_FOLDER_NAME.
        /// </summary>
        bool IsBrivaliaFolder(TreeNode node)
        {
            if (node == null)
            {
                return false;
            }

            // Matches the display text, so a folder with that name at any depth marks its whole
            // subtree.
            if (node.Text == BRIVALIA_ENTERPRISE_FOLDER_NAME)
            {
                return true;
            }

            if (node.Parent == null)
            {
                return false;
            }

            return IsBrivaliaFolder(node.Parent);
        }

		#endregion

		/// <summary>
		/// Shown only for network nodes. The text and tag are saved before the tree is rebuilt
		/// because the selected node is replaced; previews for that path are synchronized, then the
		/// folder is selected again by its tag, with the network flag worked out from the path.
		/// </summary>
		private void menuItemRefresh_Click(object sender, EventArgs e)
		{
            using (new Framework.Util.WaitCursor())
            {
                string text = _m_treeViewProjectFolders.SelectedNode.Text;
                object tag = _m_treeViewProjectFolders.SelectedNode.Tag;
                NetworkProjectOperation.SynchronizeProjectPreviews(_m_treeViewProjectFolders.SelectedNode.Tag as string);
                FillTreeViewProjectFolders(false);
                bool isNetworkProject = NetworkProjectOperation.IsNetworkProject(tag as string);
                SelectFolderByName(text, (tag) as string, isNetworkProject);
            }
		}

        /// <summary>
        /// Same gate as the synchronization handler, with the server check done through
        /// ProductVersionInfo; the operation is run by its signature string with a single backslash
        /// as its argument.
        /// </summary>
        public void RefreshNetworkProjects()
        {
            if (Framework.Get.PritezaSettings.EnableUseNetworkUpdateServer && ShowNetworkProjects && !Priteza.Framework.ProductVersionInfo.IsPriteZaServerApplication())
            {
                Priteza.Framework.Get.OperationManager.Execute("void PritezaClient::SynchronizeProjectPreviewsInSeparateThread(string)", "\\");
            }
        }

		private void _m_toolStripMenuItemDelete_Click(object sender, EventArgs e)
		{
            m_deleteFolderSelected();
		}

		private void _m_toolStripMenuItemRename_Click(object sender, EventArgs e)
		{
            RenameFolder();
		}

		private void _m_toolStripMenuItemNewFolder_Click(object sender, EventArgs e)
		{
            NewFolderCreator();
		}

		/// <summary>
		/// Empty tags (online and company nodes) are ignored. The current read-only state is read
		/// and its inverse written; the tree is then rebuilt and the same folder selected again so
		/// the lock icon is shown.
		/// </summary>
		private void menuItemMarkAsReadonly_Click(object sender, EventArgs e)
		{
            string treeNodeTag = _m_treeViewProjectFolders.SelectedNode.Tag as string;
            if (string.IsNullOrEmpty(treeNodeTag))
            {
                return;
            }

            bool isReadOnly = !DocumentReadOnlyManager.CheckDirectoryIsReadOnly(treeNodeTag);
            DocumentReadOnlyManager.ChangeDirectoryIsReadOnly(treeNodeTag, isReadOnly);

            //Refresh folder
            string selectedNodeText = _m_treeViewProjectFolders.SelectedNode.Text;
            string selectedNodeTag =_m_treeViewProjectFolders.SelectedNode.Tag?.ToString();
            this.RefreshTree();
            this.SelectFolderByName(selectedNodeText, selectedNodeTag);
        }

		/// <summary>
		/// Gathers the project records for the selected folder; the options dialog opens only when
		/// there is at least one. Each project is exported on its own, a failure adds that
		/// project's file name to the list, and the final message shows any failures after the done
		/// text.
		/// </summary>
		private void menuItemCreateSanitaryLayouts_Click(object sender, EventArgs e)
		{
            string treeNodeTag = _m_treeViewProjectFolders.SelectedNode.Tag as string;
            if (string.IsNullOrEmpty(treeNodeTag))
            {
                return;
            }

            System.Text.StringBuilder exceptionsBuilder = new System.Text.StringBuilder();

            using (new Framework.Util.WaitCursor())
            {
                List<ProjectRecord> list = ProjectFolderProcessor.GetAllFolderProjectList(treeNodeTag);
                Priteza.Datamodel.Document.Logger info = null;
                // folderPath stays empty unless the selected-folder option is chosen; together
                // with the in-project option it decides what SaveSanitaryLayout writes.
                if (list.Count > 0 && SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.ShowDialog() == DialogResult.OK)
                {
                    bool isInsertInProject = SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.CreateInProjectFolder;
                    string folderPath = string.Empty;
                    if (SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.CreateInSelectedFolder)
                    {
                        folderPath = SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.SelectedFolderPath;
                    }
                    foreach (ProjectRecord item in list)
                    {
                        SaveSanitaryLayout(item, isInsertInProject, folderPath, exceptionsBuilder, info);
                    }
                    string firstPartMessage = Framework.FrameworkStrings.DONE;
                    if (exceptionsBuilder.Length > 0)
                    {
                        firstPartMessage = firstPartMessage + ". " + Framework.FrameworkStrings.ECXEPT +":\n" + exceptionsBuilder.ToString();
                    }

                    Priteza.Framework.UI.PritezaMessageBox.Show(firstPartMessage);
                }
            }
        }

        /// <summary>
        /// Loads the project; nothing is written if loading gives null or the file name has no dot
        /// after position 0. In-project mode writes the layout beside the project with the
        /// serializer's extension replacing the project's, and copies the thumbnail there as .jpg;
        /// with folderPath set it also copies the .bin of the same base name and the thumbnail
        /// there. Example: "C:\P\room.x" gives base "C:\P\room", thumbnail "C:\P\room.jpg", .bin
        /// "C:\P\room.bin". Otherwise files go only to folderPath, named after item.Name. Any
        /// exception adds the project file name as a line to exceptionsBuilder.
        /// </summary>
        internal static void SaveSanitaryLayout(ProjectRecord item, bool isInsertInProject, string folderPath, System.Text.StringBuilder exceptionsBuilder, Priteza.Datamodel.Document.Logger _metaLogger)
        {
            try
            {
                string projectFileName = item.ProjectFileName;
                Priteza.Datamodel.Document.Document document = Priteza.Framework.Document.Serializer.LoadDocument(projectFileName, out _metaLogger);
                if (document != null)
                {
                    int indexDot = projectFileName.LastIndexOf('.');
                    if (indexDot > 0)
                    {
                        if (isInsertInProject)
                        {
                            string namePart = projectFileName.Substring(0, indexDot);

                            string lpdFileName = namePart + Priteza.Framework.XmlSerializers.SanitaryLayout.SanitaryLayoutXmlSerializer.FileExtension;

                            Priteza.Framework.XmlSerializers.SanitaryLayout.SanitaryLayoutXmlSerializer.Instance.SaveLayout(lpdFileName, document.CurrentRoom);

                            if (File.Exists(item.ThumbnailFilename))
                            {
                                lpdFileName = namePart + ".jpg";
                                File.Copy(item.ThumbnailFilename, lpdFileName, true);
                            }

                            if (!string.IsNullOrEmpty(folderPath))
                            {
                                // When the thumbnail was copied, lpdFileName now ends in .jpg; in
                                // both cases only the name without its extension is used for the
                                // target files.
                                string layoutName = Path.GetFileNameWithoutExtension(lpdFileName);
                                string targetBinFileName = Path.Combine(folderPath, layoutName + ".bin");
                                string sourceBinFileName = namePart + ".bin";
                                File.Copy(sourceBinFileName, targetBinFileName, true);

                                if (File.Exists(item.ThumbnailFilename))
                                {
                                    File.Copy(item.ThumbnailFilename, Path.Combine(folderPath, layoutName + ".jpg"), true);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(folderPath))
                        {
                            string layoutFileName = Path.Combine(folderPath, item.Name + Priteza.Framework.XmlSerializers.SanitaryLayout.SanitaryLayoutXmlSerializer.FileExtension);

                            Priteza.Framework.XmlSerializers.SanitaryLayout.SanitaryLayoutXmlSerializer.Instance.SaveLayout(layoutFileName, document.CurrentRoom);

                            if (File.Exists(item.ThumbnailFilename))
                            {
                                string fileName = Path.Combine(folderPath, item.Name + ".jpg");
                                File.Copy(item.ThumbnailFilename, fileName, true);
                            }
                        }
                    }
                }
            } catch (Exception)
            {
                exceptionsBuilder.AppendLine(item.ProjectFileName);
            }
        }

        private void menuItemSetRootFolder_Click(object sender, EventArgs e)
        {
            SelectNetworkFolder();
        }

        /// <summary>
        /// Opens a folder browser at the current ProjectsPath. A drive root is rejected because
        /// Path.GetDirectoryName returns null for it; otherwise the setting is stored and the tree
        /// rebuilt from the new root. Cancel changes nothing.
        /// </summary>
        private void SelectNetworkFolder()
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            string originalProjectFolderPath = Framework.Get.PritezaSettings.ProjectsPath;
            folderBrowserDialog.SelectedPath = originalProjectFolderPath;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                if (Path.GetDirectoryName(folderBrowserDialog.SelectedPath) == null)
                {
                    Priteza.Framework.UI.PritezaMessageBox.Show(ControlsStrings.INVALID_PATH + " " + ControlsStrings.PROJECTS_FOLDER_CANNOT_POINT_TO_ROOT);
                    return;
                }

                Framework.Get.PritezaSettings.ProjectsPath = folderBrowserDialog.SelectedPath;

                this.FillTreeViewProjectFolders(false);
            }
        }

        /// <summary>
        /// No menu opens for Brivalia folders or for the online and company nodes. Rename is hidden
        /// for network folders and the root; the root is either an empty tag or a tag equal to the
        /// full ProjectsPath.
        /// </summary>
        private void cmTreeFolders_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // IsBrivaliaProject also requires the current-customer check to pass, so for other
            // customers such folders get the normal menu.
            if (_m_treeViewProjectFolders.SelectedNode == null || IsBrivaliaProject() || IsSelectedOlineProjects() || IsSelectedCustomerProjects())
            {
                e.Cancel = true;
                return;
            }

            bool isNetworkProject = IsNetworkProject();
            _m_menuItemRefresh.Visible = isNetworkProject;

            string treeNodeTag = _m_treeViewProjectFolders.SelectedNode.Tag as string;
            // The tag is compared as it is with the full ProjectsPath; an empty tag also counts as
            // root.
            bool isRootFolder = string.IsNullOrEmpty(treeNodeTag) || 
                (treeNodeTag == Path.GetFullPath(Priteza.Framework.Framework.Instance.PritezaSettings.ProjectsPath));
            _m_toolStripMenuItemRename.Visible = !isNetworkProject && !isRootFolder;
            menuItemSetRootFolder.Visible = ShowButtonSetRootFolder & isRootFolder;
            // Refresh is enabled exactly when the delete button is, so it is off for the online
            // and company nodes.
            _m_menuItemRefresh.Enabled = m_buttonDeleteFolder.Enabled;
            _m_toolStripMenuItemNewFolder.Enabled = _m_toolStripMenuItemNewFolder.Enabled;

            // With an empty tag the read-only check mark keeps its previous state.
            if (!string.IsNullOrEmpty(treeNodeTag))
            {
                menuItemMarkAsReadonly.Checked = DocumentReadOnlyManager.CheckDirectoryIsReadOnly(treeNodeTag);
            }
        }

        private void m_buttonSetRootFolder_Click(object sender, EventArgs e)
        {
            SelectNetworkFolder();
        }

        #region Component Designer generated code

        /// <summary>
        /// Container that owns the context menu; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TreeView _m_treeViewProjectFolders;
        private AdvancedPanel _m_panelTopButtons;
        private AdvancedButton _m_buttonNewFolder;
        private AdvancedButton m_buttonDeleteFolder;
        private ContextMenuStrip cmTreeFolders;
        private ToolStripMenuItem _m_menuItemRefresh;
        private ToolStripMenuItem menuItemSetRootFolder;
        private ToolStripMenuItem _m_toolStripMenuItemRename;
        private ToolStripMenuItem _m_toolStripMenuItemDelete;
        private ToolStripMenuItem _m_toolStripMenuItemNewFolder;
        private ToolStripMenuItem menuItemMarkAsReadonly;
        private ToolStripMenuItem menuItemCreateSanitaryLayouts;
        private AdvancedButton m_buttonSetRootFolder;

        /// <summary>
        /// Disposes the designer-created components, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The tree is added before the button panel, and WinForms docks later
        /// children first, so the panel takes the top and the tree fills the rest. In the panel,
        /// new-folder docks left, set-root right, and delete fills the gap. The Delete key is a
        /// shortcut for the delete menu item, and the tree is owner-drawn.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._m_treeViewProjectFolders = new System.Windows.Forms.TreeView();
            this._m_menuItemRefresh = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.menuItemSetRootFolder = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.menuItemCreateSanitaryLayouts = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.menuItemMarkAsReadonly = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this._m_toolStripMenuItemNewFolder = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this._m_toolStripMenuItemDelete = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this._m_toolStripMenuItemRename = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this._m_panelTopButtons = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonDeleteFolder = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this._m_buttonNewFolder = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonSetRootFolder = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.cmTreeFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmTreeFolders.SuspendLayout();
            this._m_panelTopButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _m_treeViewProjectFolders
            // 
            this._m_treeViewProjectFolders.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._m_treeViewProjectFolders.ContextMenuStrip = this.cmTreeFolders;
            this._m_treeViewProjectFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this._m_treeViewProjectFolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this._m_treeViewProjectFolders.HotTracking = true;
            this._m_treeViewProjectFolders.Location = new System.Drawing.Point(10, 0);
            this._m_treeViewProjectFolders.Name = "m_treeViewProjectFolders";
            this._m_treeViewProjectFolders.Size = new System.Drawing.Size(235, 364);
            this._m_treeViewProjectFolders.TabIndex = 0;
            this._m_treeViewProjectFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewProjectFolders_AfterSelect);
            this._m_treeViewProjectFolders.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeViewProjectFolders_AfterExpand);
            this._m_treeViewProjectFolders.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewProjectFolders_DrawNode);
            this._m_treeViewProjectFolders.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this._m_treeViewProjectFolders.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewProjectFolders_NodeMouseClick);
            // 
            // cmTreeFolders
            // 
            this.cmTreeFolders.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._m_menuItemRefresh,
            this.menuItemSetRootFolder,
            this.menuItemMarkAsReadonly,
            this._m_toolStripMenuItemNewFolder,
            this._m_toolStripMenuItemDelete,
            this._m_toolStripMenuItemRename,
            this.menuItemCreateSanitaryLayouts});
            this.cmTreeFolders.Name = "m_contextMenuStrip";
            this.cmTreeFolders.Size = new System.Drawing.Size(173, 136);
            this.cmTreeFolders.Opening += new System.ComponentModel.CancelEventHandler(this.cmTreeFolders_Opening);
            // 
            // _m_menuItemRefresh
            // 
            this._m_menuItemRefresh.Name = "m_menuItemRefresh";
            this._m_menuItemRefresh.Size = new System.Drawing.Size(172, 22);
            this._m_menuItemRefresh.Text = "Refresh";
            this._m_menuItemRefresh.Click += new System.EventHandler(this.menuItemRefresh_Click);
            // 
            // menuItemSetRootFolder
            // 
            this.menuItemSetRootFolder.Name = "m_menuItemSetRootFolder";
            this.menuItemSetRootFolder.Size = new System.Drawing.Size(172, 22);
            this.menuItemSetRootFolder.Text = "Set root folder";
            this.menuItemSetRootFolder.Click += new System.EventHandler(this.menuItemSetRootFolder_Click);
            // 
            // menuItemMarkAsReadonly
            // 
            this.menuItemMarkAsReadonly.Name = "m_menuItemMarkAsReadonly";
            this.menuItemMarkAsReadonly.Size = new System.Drawing.Size(172, 22);
            this.menuItemMarkAsReadonly.Text = "Mark as Read-only";
            this.menuItemMarkAsReadonly.Click += new System.EventHandler(this.menuItemMarkAsReadonly_Click);
            // 
            // _m_toolStripMenuItemNewFolder
            // 
            this._m_toolStripMenuItemNewFolder.Name = "m_menuItemNewFolder";
            this._m_toolStripMenuItemNewFolder.Size = new System.Drawing.Size(172, 22);
            this._m_toolStripMenuItemNewFolder.Text = "New Folder";
            this._m_toolStripMenuItemNewFolder.Click += new System.EventHandler(this._m_toolStripMenuItemNewFolder_Click);
            // 
            // _m_toolStripMenuItemDelete
            // 
            this._m_toolStripMenuItemDelete.Name = "m_menuItemDelete";
            this._m_toolStripMenuItemDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this._m_toolStripMenuItemDelete.Size = new System.Drawing.Size(172, 22);
            this._m_toolStripMenuItemDelete.Text = "Delete Folder";
            this._m_toolStripMenuItemDelete.Click += new System.EventHandler(this._m_toolStripMenuItemDelete_Click);
            // 
            // _m_toolStripMenuItemRename
            // 
            this._m_toolStripMenuItemRename.Name = "m_menuItemRename";
            this._m_toolStripMenuItemRename.Size = new System.Drawing.Size(172, 22);
            this._m_toolStripMenuItemRename.Text = "Rename";
            this._m_toolStripMenuItemRename.Click += new System.EventHandler(this._m_toolStripMenuItemRename_Click);
            // 
            // menuItemCreateSanitaryLayouts
            // 
            this.menuItemCreateSanitaryLayouts.Name = "m_menuItemCreateSanitaryLayouts";
            this.menuItemCreateSanitaryLayouts.Size = new System.Drawing.Size(172, 22);
            this.menuItemCreateSanitaryLayouts.Text = "Create sanitary layouts";
            this.menuItemCreateSanitaryLayouts.Click += new System.EventHandler(this.menuItemCreateSanitaryLayouts_Click);
            // 
            // _m_panelTopButtons
            // 
            this._m_panelTopButtons.Advanced3DBorder = false;
            this._m_panelTopButtons.BackColorGradient = System.Drawing.Color.White;
            this._m_panelTopButtons.BottomBorder = false;
            this._m_panelTopButtons.Controls.Add(this.m_buttonDeleteFolder);
            this._m_panelTopButtons.Controls.Add(this.m_buttonSetRootFolder);
            this._m_panelTopButtons.Controls.Add(this._m_buttonNewFolder);
            this._m_panelTopButtons.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this._m_panelTopButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this._m_panelTopButtons.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this._m_panelTopButtons.IgnoreSkin = false;
            this._m_panelTopButtons.IsCurrent = false;
            this._m_panelTopButtons.Location = new System.Drawing.Point(0, 0);
            this._m_panelTopButtons.Name = "m_panelTopButtons";
            this._m_panelTopButtons.NeedPaintDeepness = false;
            this._m_panelTopButtons.Size = new System.Drawing.Size(235, 35);
            this._m_panelTopButtons.TabIndex = 1;
            this._m_panelTopButtons.TopBorder = false;
            this._m_panelTopButtons.UseGradient = false;
            this._m_panelTopButtons.SizeChanged += new System.EventHandler(this.ProjectFoldersTree_SizeChanged);
            // 
            // m_buttonDeleteFolder
            // 
            this.m_buttonDeleteFolder.ActiveTextColor = false;
            this.m_buttonDeleteFolder.AdvancedMode = true;
            this.m_buttonDeleteFolder.AutoCheck = false;
            this.m_buttonDeleteFolder.AutoScaleIcon = false;
            this.m_buttonDeleteFolder.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDeleteFolder.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDeleteFolder.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDeleteFolder.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDeleteFolder.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDeleteFolder.Checked = false;
            this.m_buttonDeleteFolder.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonDeleteFolder.Description = "";
            this.m_buttonDeleteFolder.DisabledIcon = null;
            this.m_buttonDeleteFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_buttonDeleteFolder.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonDeleteFolder.Icon = null;
            this.m_buttonDeleteFolder.IconMouseDown = null;
            this.m_buttonDeleteFolder.IconMouseOver = null;
            this.m_buttonDeleteFolder.Id = null;
            this.m_buttonDeleteFolder.IgnoreSkin = false;
            this.m_buttonDeleteFolder.Location = new System.Drawing.Point(78, 0);
            this.m_buttonDeleteFolder.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.m_buttonDeleteFolder.Name = "m_buttonDeleteFolder";
            this.m_buttonDeleteFolder.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDeleteFolder.ShowDialogIndicator = false;
            this.m_buttonDeleteFolder.ShowSettingsIndicator = false;
            this.m_buttonDeleteFolder.Size = new System.Drawing.Size(79, 35);
            this.m_buttonDeleteFolder.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Toolbar;
            this.m_buttonDeleteFolder.TabIndex = 1;
            this.m_buttonDeleteFolder.Text = "Delete Folder";
            this.m_buttonDeleteFolder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_buttonDeleteFolder.TextOffset = 0;
            this.m_buttonDeleteFolder.UseOverline = false;
            this.m_buttonDeleteFolder.UseRightLine = false;
            this.m_buttonDeleteFolder.UseVisualStyleBackColor = false;
            this.m_buttonDeleteFolder.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            // 
            // _m_buttonNewFolder
            // 
            this._m_buttonNewFolder.ActiveTextColor = false;
            this._m_buttonNewFolder.AdvancedMode = true;
            this._m_buttonNewFolder.AutoCheck = false;
            this._m_buttonNewFolder.AutoScaleIcon = false;
            this._m_buttonNewFolder.BackColor = System.Drawing.Color.Transparent;
            this._m_buttonNewFolder.BackColorGradient = System.Drawing.Color.White;
            this._m_buttonNewFolder.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this._m_buttonNewFolder.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this._m_buttonNewFolder.BottomColorGradient = System.Drawing.Color.Empty;
            this._m_buttonNewFolder.Checked = false;
            this._m_buttonNewFolder.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this._m_buttonNewFolder.Description = "";
            this._m_buttonNewFolder.DisabledIcon = null;
            this._m_buttonNewFolder.Dock = System.Windows.Forms.DockStyle.Left;
            this._m_buttonNewFolder.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this._m_buttonNewFolder.Icon = null;
            this._m_buttonNewFolder.IconMouseDown = null;
            this._m_buttonNewFolder.IconMouseOver = null;
            this._m_buttonNewFolder.Id = null;
            this._m_buttonNewFolder.IgnoreSkin = false;
            this._m_buttonNewFolder.Location = new System.Drawing.Point(0, 0);
            this._m_buttonNewFolder.Name = "m_buttonNewFolder";
            this._m_buttonNewFolder.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this._m_buttonNewFolder.ShowDialogIndicator = false;
            this._m_buttonNewFolder.ShowSettingsIndicator = false;
            this._m_buttonNewFolder.Size = new System.Drawing.Size(78, 35);
            this._m_buttonNewFolder.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Toolbar;
            this._m_buttonNewFolder.TabIndex = 0;
            this._m_buttonNewFolder.Text = "New Folder";
            this._m_buttonNewFolder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._m_buttonNewFolder.TextOffset = 0;
            this._m_buttonNewFolder.UseOverline = false;
            this._m_buttonNewFolder.UseRightLine = false;
            this._m_buttonNewFolder.UseVisualStyleBackColor = false;
            this._m_buttonNewFolder.Click += new System.EventHandler(this.toolStripMenuItemNewFolder_Click);
            // 
            // m_buttonSetRootFolder
            // 
            this.m_buttonSetRootFolder.ActiveTextColor = false;
            this.m_buttonSetRootFolder.AdvancedMode = true;
            this.m_buttonSetRootFolder.AutoCheck = false;
            this.m_buttonSetRootFolder.AutoScaleIcon = false;
            this.m_buttonSetRootFolder.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSetRootFolder.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSetRootFolder.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSetRootFolder.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSetRootFolder.Checked = false;
            this.m_buttonSetRootFolder.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonSetRootFolder.Description = "";
            this.m_buttonSetRootFolder.DisabledIcon = null;
            this.m_buttonSetRootFolder.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonSetRootFolder.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_buttonSetRootFolder.Icon = null;
            this.m_buttonSetRootFolder.IconMouseDown = null;
            this.m_buttonSetRootFolder.IconMouseOver = null;
            this.m_buttonSetRootFolder.Id = null;
            this.m_buttonSetRootFolder.IgnoreSkin = false;
            this.m_buttonSetRootFolder.Location = new System.Drawing.Point(157, 0);
            this.m_buttonSetRootFolder.Name = "m_buttonSetRootFolder";
            this.m_buttonSetRootFolder.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSetRootFolder.ShowDialogIndicator = false;
            this.m_buttonSetRootFolder.ShowSettingsIndicator = false;
            this.m_buttonSetRootFolder.Size = new System.Drawing.Size(78, 35);
            this.m_buttonSetRootFolder.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Toolbar;
            this.m_buttonSetRootFolder.TabIndex = 2;
            this.m_buttonSetRootFolder.Text = "Set root folder";
            this.m_buttonSetRootFolder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_buttonSetRootFolder.TextOffset = 0;
            this.m_buttonSetRootFolder.UseOverline = false;
            this.m_buttonSetRootFolder.UseRightLine = false;
            this.m_buttonSetRootFolder.UseVisualStyleBackColor = false;
            this.m_buttonSetRootFolder.Click += new System.EventHandler(this.m_buttonSetRootFolder_Click);
            // 
            // ProjectFoldersTree
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this._m_treeViewProjectFolders);
            this.Controls.Add(this._m_panelTopButtons);
            this.MinimumSize = new System.Drawing.Size(160, 0);
            this.Name = "ProjectFoldersTree";
            this.Size = new System.Drawing.Size(235, 440);
            this.cmTreeFolders.ResumeLayout(false);
            this._m_panelTopButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
