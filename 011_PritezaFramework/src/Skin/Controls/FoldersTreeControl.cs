/*
 * Shows the folders under RootPath as a tree, with a toolbar for creating and deleting folders.
 * Fill reads the directories from disk and builds nodes whose Tag holds the absolute path and
 * whose Name holds the raw folder name. It then appends any special nodes and reselects the node
 * matching CurrentFolderPath, a backslash-joined path of node names. Selecting a node updates that
 * path, the toolbar button states and the folder icons, and then raises AfterSelect. The button
 * handlers change the disk (and network folders through NetworkFolderWorker), set
 * CurrentFolderPath to the folder to show next, and rebuild everything through RefreshTree.
 * RootPath, ShowRootNode, EnableSpecialItems and ShowToolbar only take effect on the next Fill or
 * RefreshTree.
 */
namespace Priteza.Framework.Skin.Controls
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.IO;
    using Priteza.Framework.Util;
    using Priteza.Framework.Diagnostics;
    using Priteza.Framework.Network;
    using Priteza.Framework.Forms;
    using Priteza.Framework.UI;
    using System.Globalization;

    #endregion

    /// <summary>
    /// Class for showing the hierarchy of folders and selection current folder
    /// </summary>
    public partial class FoldersTreeControl : UserControl
    {
        #region

        /// <summary>
        /// Delegate for function of translate name
        /// </summary>        
        /// <param name="str">Name</param>
        /// <returns>Translated name</returns>
        public delegate string TranslateNameDelegate(string str);

        /// <summary>
        /// Folders name of networks folders
        /// </summary>
        #endregion

        public static readonly string NETWORK_FOLDER = ".Network";

        ///<summary>
        /// Custom folders
        /// </summary>
        public static readonly string CUSTOM_FOLDER = "Custom"; 
        /// <summary>
        /// Fill records the image index of each top-level folder whose absolute path contains this
        /// text, except the one named CUSTOM_FOLDER, in dictIndex. ChangeMuralIcon uses those
        /// entries to keep each such folder's own preview picture instead of the open or closed
        /// folder icons.
        /// </summary>
        public static readonly string CUSTOM_MURALS_FOLDER = "CustomMural"; 

        #region private fields

        /// <summary>
        /// Created and laid out in InitializeForm: the panel docks at the top and the tree fills
        /// the remaining space.
        /// </summary>
        private AdvancedTreeView m_treeViewFolders;
        private AdvancedPanel m_panelTopButtons;
        private AdvancedButton m_buttonNewFolder;
        private AdvancedButton m_buttonDeleteFolder;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Backing field for NewFolderName; when null or empty, the getter replaces it with the
        /// localized default.
        /// </summary>
        private string m_newFolderName;
        /// <summary>
        /// Makes OnLoad run InternalInitializeOnLoad once, so icons are not reloaded and the theme
        /// handler is not subscribed again if Load is raised more than once.
        /// </summary>
        private bool m_DisplayingFirstTime = true;
        /// <summary>
        /// Absolute directory whose subfolders are listed. An empty or missing path makes
        /// Directory.GetDirectories throw inside Fill, which catches the error and reports it.
        /// </summary>
        private string m_ExternalRootPath = string.Empty;
        /// <summary>
        /// Maps a node's absolute path (its Tag) to the index of its preview image in the tree's
        /// image list. Fill clears it together with that list, because the indexes are only valid
        /// for the list they were created in.
        /// </summary>
        private Dictionary<string, int> dictIndex = new Dictionary<string, int>();

        /// <summary>
        /// Used by imagelist of tree view control
        /// </summary>        
        private readonly ImageList m_imageList = new ImageList();

        /// <summary>
        /// Text of relative path
        /// </summary>
        private string m_textCurrentFolderPath = string.Empty;

        /// <summary>
        /// Special nodes
        /// </summary>
        private readonly List<TreeNode> m_specialNodes = new List<TreeNode>();

        /// <summary>
        /// Toolbar visibility 
        /// </summary>
        private bool m_showToolbar = true;

        /// <summary>
        /// Readonly folders list
        /// </summary>
        private List<string> m_ReadonlyNames = new List<string>();


        /// <summary>
        /// Node that was selected before the current one, so ChangeMuralIcon can switch its icon
        /// back once another node is selected.
        /// </summary>
        private TreeNode prevNode = null;


        #endregion

        /// <summary>
        /// Class public constructor
        /// </summary>
        public FoldersTreeControl()
        {
            // Must run first, because every following line uses controls that InitializeForm
            // creates.
            InitializeForm();
            // On a scaled display, the designer's spacing of 6 is replaced by a DPI-compensated
            // value.
            if (DpiCompensateHelper.GetDpiFactor() != 1)
            {
                m_treeViewFolders.NodeSpacing = DpiCompensateHelper.CompensateDpi(6);
            }
            //For lightwave icons 
            int raw = DpiCompensateHelper.CompensateDpi(24);
            // Both buttons start disabled; UpdateVisibility or SetButtonsEnabledState enables them
            // once a node is selected.
            this.m_buttonDeleteFolder.Enabled = false;
            this.m_buttonNewFolder.Enabled = false;
            // The tree gets its own 32-bit image list. Fill clears and repopulates it, so index 0
            // is always the closed folder and index 1 the current folder.
            this.TreeView.ImageList = new ImageList();
            this.TreeView.ImageList.ImageSize = new Size(raw, raw);
            this.TreeView.ImageList.ColorDepth = ColorDepth.Depth32Bit;

            // Replaces the designer indent of 19 with a DPI-compensated value.
            this.TreeView.Indent = DpiCompensateHelper.CompensateDpi(19);
            // CustomImageList holds the special-node icons, which Fill copies into the tree's
            // list. Keeping both lists the same size means ImageList does not rescale the copied
            // images to a different size.
            this.CustomImageList.ImageSize = TreeView.ImageList.ImageSize;
        }

        /// <summary>
        /// Apply all
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Icons are loaded at Load, not in the constructor, so the skin manager is only
            // queried once the control is actually shown.
            if (m_DisplayingFirstTime)
            {
                this.InternalInitializeOnLoad();
                m_DisplayingFirstTime = false;
            }
        }

        /// <summary>
        /// Initialization
        /// </summary>
        private void InternalInitializeOnLoad()
        {
            InitResources();
            NewFolderName = FrameworkStrings.NEW_FOLDER;

            // Reloads the button icons whenever the skin theme changes.
            Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        private void OnSkinThemeChanged(object s, EventArgs e)
        {
            InitResources();
        }

        /// <summary>
        /// Init buttons icons
        /// </summary>
        private void InitResources()
        {
            // Both toolbar icons are fetched at size 24 by skin id, so a theme change picks up the
            // theme's own versions.
            m_buttonNewFolder.Icon = Get.SkinManager.GetIconById("Main\\AddFolder24.ico", 24);
            m_buttonDeleteFolder.Icon = Get.SkinManager.GetIconById("Main\\deleteFolder.ico", 24);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only the base disposal does real
            // work.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeForm()
        {
            this.m_panelTopButtons = new AdvancedPanel();
            this.m_buttonDeleteFolder = new AdvancedButton();
            this.m_buttonNewFolder = new AdvancedButton();
            this.m_treeViewFolders = new AdvancedTreeView();
            // Layout is suspended while the properties are set and resumed at the end of the
            // method, so the controls are not laid out after every change.
            this.m_panelTopButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonDeleteFolder
            // 
            this.m_buttonDeleteFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_buttonDeleteFolder.AdvancedMode = true;
            this.m_buttonDeleteFolder.AutoCheck = false;
            this.m_buttonDeleteFolder.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDeleteFolder.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDeleteFolder.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonDeleteFolder.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonDeleteFolder.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDeleteFolder.Checked = false;
            this.m_buttonDeleteFolder.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDeleteFolder.Description = "";
            this.m_buttonDeleteFolder.DisabledIcon = null;
            this.m_buttonDeleteFolder.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonDeleteFolder.Icon = null;
            this.m_buttonDeleteFolder.IconMouseDown = null;
            this.m_buttonDeleteFolder.IconMouseOver = null;
            this.m_buttonDeleteFolder.Location = new System.Drawing.Point(118, 0);
            this.m_buttonDeleteFolder.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.m_buttonDeleteFolder.Name = "m_buttonDeleteFolder";
            this.m_buttonDeleteFolder.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDeleteFolder.ShowDialogIndicator = false;
            this.m_buttonDeleteFolder.ShowSettingsIndicator = false;
            this.m_buttonDeleteFolder.Size = new System.Drawing.Size(117, 35);
            this.m_buttonDeleteFolder.Style = Priteza.Framework.Skin.Controls.ButtonStyles.List;
            this.m_buttonDeleteFolder.TabIndex = 1;
            this.m_buttonDeleteFolder.Text = "Delete Folder";
            this.m_buttonDeleteFolder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_buttonDeleteFolder.TextOffset = 0;
            this.m_buttonDeleteFolder.UseVisualStyleBackColor = false;
            // Click handlers are wired here; the delete button runs OnButtonDeleteFolder_Click.
            this.m_buttonDeleteFolder.Click += new EventHandler(this.OnButtonDeleteFolder_Click);
            // 
            // m_buttonNewFolder
            // 
            this.m_buttonNewFolder.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonNewFolder.AdvancedMode = true;
            this.m_buttonNewFolder.AutoCheck = false;
            this.m_buttonNewFolder.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonNewFolder.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonNewFolder.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonNewFolder.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonNewFolder.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonNewFolder.Checked = false;
            this.m_buttonNewFolder.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonNewFolder.Description = "";
            this.m_buttonNewFolder.DisabledIcon = null;
            this.m_buttonNewFolder.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonNewFolder.Icon = null;
            this.m_buttonNewFolder.IconMouseDown = null;
            this.m_buttonNewFolder.IconMouseOver = null;
            this.m_buttonNewFolder.Location = new System.Drawing.Point(0, 0);
            this.m_buttonNewFolder.Name = "m_buttonNewFolder";
            this.m_buttonNewFolder.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonNewFolder.ShowDialogIndicator = false;
            this.m_buttonNewFolder.ShowSettingsIndicator = false;
            this.m_buttonNewFolder.Size = new System.Drawing.Size(118, 35);
            this.m_buttonNewFolder.Style = Priteza.Framework.Skin.Controls.ButtonStyles.List;
            this.m_buttonNewFolder.TabIndex = 0;
            this.m_buttonNewFolder.Text = "New Folder";
            this.m_buttonNewFolder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_buttonNewFolder.TextOffset = 0;
            this.m_buttonNewFolder.UseVisualStyleBackColor = false;
            // Runs OnButtonNewFolder_Click.
            this.m_buttonNewFolder.Click += new EventHandler(this.OnButtonNewFolder_Click);
            // 
            // m_panelTopButtons
            // 
            this.m_panelTopButtons.Controls.Add(this.m_buttonDeleteFolder);
            this.m_panelTopButtons.Controls.Add(this.m_buttonNewFolder);
            this.m_panelTopButtons.Dock = DockStyle.Top;
            this.m_panelTopButtons.Location = new System.Drawing.Point(0, 364);
            this.m_panelTopButtons.Name = "m_panelTopButtons";
            this.m_panelTopButtons.Size = new System.Drawing.Size(235, 35);
            this.m_panelTopButtons.TabIndex = 1;
            // Re-splits the button widths whenever the panel is resized.
            this.m_panelTopButtons.SizeChanged += OnPanelTopButtons_SizeChanged;
            // 
            // m_treeViewFolders
            // 
            this.m_treeViewFolders.BorderStyle = BorderStyle.None;
            this.m_treeViewFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            // With OwnerDrawText the tree view paints the node text itself, while lines and images
            // are drawn normally.
            this.m_treeViewFolders.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.m_treeViewFolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_treeViewFolders.FullRowSelect = true;
            this.m_treeViewFolders.HotTracking = true;
            this.m_treeViewFolders.Indent = 19;
            this.m_treeViewFolders.Location = new System.Drawing.Point(0, 0);
            this.m_treeViewFolders.Name = "m_treeViewFolders";
            this.m_treeViewFolders.NodeSpacing = 6;
            this.m_treeViewFolders.SelectedNodeTextColor = Color.Blue;
            this.m_treeViewFolders.ShowNodeToolTips = true;
            this.m_treeViewFolders.Size = new System.Drawing.Size(235, 356);
            this.m_treeViewFolders.TabIndex = 0;
            // Every selection change, whether by the user or programmatic, goes through
            // OnTreeViewFolders_AfterSelect.
            this.m_treeViewFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewFolders_AfterSelect);
            // 
            // FoldersTreeControl            
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            // The tree fills the control and the panel docks at the top.
            this.Controls.Add(this.m_treeViewFolders);
            this.Controls.Add(this.m_panelTopButtons);
            this.MinimumSize = new System.Drawing.Size(160, 0);
            this.Name = "FoldersTreeControl";
            this.Size = new System.Drawing.Size(235, 440);
            this.m_panelTopButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #region Properties

        /// <summary>
        /// Get tree view
        /// </summary>
        private AdvancedTreeView TreeView
        {
            get
            {
                return m_treeViewFolders;
            }
        }

        /// <summary>
        /// Gets or Sets image size of node
        /// </summary>
        public Size ImageSize
        {
            get
            {
                return TreeView.ImageList.ImageSize;
            }
            set
            {
                // Non-positive sizes are ignored, because ImageList rejects such sizes. A valid
                // size is copied to CustomImageList as well, so the two lists stay the same size.
                if (value.Width > 0 && value.Height > 0)
                {
                    TreeView.ImageList.ImageSize = value;
                    CustomImageList.ImageSize = TreeView.ImageList.ImageSize;
                }
            }
        }

        /// <summary>
        /// Gets or Sets Root path
        /// </summary>
        public string RootPath
        {
            get
            {
                return m_ExternalRootPath;
            }
            set
            {
                // Only stores the value; nothing is reloaded until Fill or RefreshTree runs.
                m_ExternalRootPath = value;
            }
        }

        /// <summary>
        /// Gets image list which is nod owned by class TreeView
        /// </summary>
        private ImageList CustomImageList
        {
            get
            {
                return m_imageList;
            }
        }

        /// <summary>
        /// Get or Set selected node 
        /// </summary>
        public TreeNode SelectedNode
        {
            get
            {
                return TreeView.SelectedNode;
            }
            // Private, because only Fill chooses the selection this way. Null selects the first
            // top-level node, or nothing on an empty tree. A non-null node is selected and
            // expanded.
            private set
            {
                if (value == null)
                {
                    if (TreeView.Nodes.Count == 0)
                    {
                        TreeView.SelectedNode = null;
                        return;
                    }
                    TreeView.SelectedNode = TreeView.Nodes[0];
                }
                else
                {
                    TreeView.SelectedNode = value;
                    if (TreeView.SelectedNode != null)
                        TreeView.SelectedNode.Expand();
                }
                // Recomputes the path from the node that is actually selected. If Fill could not
                // find the stored path, the path now follows the fallback node. Assigning
                // TreeView.SelectedNode can also raise AfterSelect, whose handler computes the
                // same path.
                CurrentFolderPath = RelativeNodePath();
            }
        }

        /// <summary>
        /// Get or Set relative CurrentFolderPath path 
        /// </summary>
        public string CurrentFolderPath
        {
            get
            {
                return m_textCurrentFolderPath;
            }
            set
            {
                // Only stores the value. Fill reads it to reselect a node, so the handlers set it
                // before calling RefreshTree.
                m_textCurrentFolderPath = value;
            }
        }

        /// <summary>
        /// Gets relative path of folder of node
        /// </summary>
        /// <param name="node">Tree node</param>
        /// <returns></returns>
        public string RelativeNodePath(TreeNode node)
        {
            // GetRelativeNodePath returns a leading backslash, which Remove strips. Example: node
            // "Walls" under "Tiles" gives "\Tiles\Walls", then "Tiles\Walls". The node must be
            // non-null: null yields an empty string with no character to remove, so Remove throws.
            return GetRelativeNodePath(node).Remove(0, 1);
        }

        private static string GetRelativeNodePath(TreeNode treeNode)
        {
            if (treeNode == null)
                return string.Empty;

            // Recurses up through the parents and uses Name, the raw folder name, rather than the
            // translated Text. The result therefore matches folder names on disk.
            return string.Empty + GetRelativeNodePath(treeNode.Parent) + "\\" + treeNode.Name;
        }

        /// <summary>
        /// Gets relative path of folder of current node CurrentFolderPath
        /// </summary>
        /// <returns></returns>
        public string RelativeNodePath()
        {
            // Requires a selected node, for the reason given on the overload above.
            return RelativeNodePath(SelectedNode);
        }

        /// <summary>
        /// Get or Set new folder name
        /// </summary>
        public string NewFolderName
        {
            get
            {
                // Lazy default, so an empty value set from outside still results in the localized
                // "new folder" name.
                if (string.IsNullOrEmpty(m_newFolderName))
                    m_newFolderName = FrameworkStrings.NEW_FOLDER;

                return m_newFolderName;
            }
            set
            {
                m_newFolderName = value;
            }
        }

        /// <summary>
        /// Gets path of the node
        /// </summary>
        /// <param name="node">Node</param>
        /// <returns></returns>
        private string GetNodePath(TreeNode node)
        {
            // Special nodes return their relative path, which is just their Name because they sit
            // at the top level. Every other node returns the absolute path stored in its Tag.
            if (node == null)
                return string.Empty;

            if (IsNodeSpecial(node))
                return RelativeNodePath(node);

            return node.Tag as string ?? string.Empty;
        }

        /// <summary>
        /// Indicate whether something added after tree fill
        /// </summary>
        public bool EnableSpecialItems { get; set; }

        /// <summary>
        /// Special nodes which added after fill tree
        /// </summary>
        public List<TreeNode> SpecialNodes
        {
            get
            {
                return m_specialNodes;
            }
        }

        /// <summary>
        /// Gets nodes
        /// </summary>
        public TreeNodeCollection Nodes
        {
            get
            {
                return TreeView.Nodes;
            }
        }

        /// <summary>
        /// Get image for closed folder
        /// </summary>
        private Image LightWaveClosedFolderBitmap
        {
            get
            {
                // Creates a new bitmap on each access. Fill adds it first, so it is image index 0,
                // used for folders that are not selected.
                return Get.SkinManager.GetIconById("Main\\openFolder_24.ico", 24).ToBitmap();
            }
        }

        /// <summary>
        /// Get image for current path opened folder
        /// </summary>
        private Image LightWaveOpenFolderBitmap
        {
            get
            {
                // Added second by Fill, so it is image index 1, shown on the selected folder.
                return Get.SkinManager.GetIconById("Main\\currentFolder.ico", 24).ToBitmap();
            }
        }
        #endregion
        #region Functions

        /// <summary>
        /// Define whether node is special
        /// </summary>
        /// <param name="node">Node</param>
        /// <returns>True if special </returns>
        private bool IsNodeSpecial(TreeNode node)
        {
            // TreeNode does not override Equals, so this matches the very node instances added by
            // CreateSpecialNode.
            return SpecialNodes.Contains(node);
        }

        /// <summary>
        /// Indicate whether toolbar visible
        /// </summary>
        public bool ShowToolbar
        {
            get
            {
                return m_showToolbar;
            }
            set
            {
                // Read by UpdateVisibility, so a change shows on the next selection or
                // RefreshTree.
                m_showToolbar = value;
            }
        }

        /// <summary>
        /// Indicate whether root node should be displayed         
        /// </summary>
        public bool ShowRootNode { get; set; }


        /// <summary>
        /// Names that are readonly, are no checked with other rules
        /// </summary>
        public List<string> ReadonlyNames
        {
            get
            {
                // When non-empty, the button handlers check the upper-cased name of the selected
                // node against this list instead of the built-in read-only rule. Entries only
                // match if they are stored in upper case.
                return m_ReadonlyNames;
            }
            set
            {
                m_ReadonlyNames = value;
            }
        }

        /// <summary>
        /// Name translator
        /// </summary>
        public FoldersTreeControl.TranslateNameDelegate TranslateName = TranslateFileName;

        /// <summary>
        /// Translator for name of folder
        /// </summary>
        /// <param name="str">Name</param>
        /// <returns>Translated name</returns>
        public static string TranslateFileName(string str)
        {
            // The default translator returns the name unchanged, so a node's Text equals its
            // folder name.
            return str;
        }

        /// <summary>
        /// Fill all items
        /// </summary>
        public void Fill()
        {
            // Nodes, images and dictIndex are cleared together, because every image index stored
            // in a node or in dictIndex refers to the list being rebuilt.
            TreeView.Nodes.Clear();
            TreeView.ImageList.Images.Clear();
            dictIndex.Clear();
            // This order fixes the closed folder at index 0 and the current folder at index 1.
            // CreateFolderTreeNodeChildren and ChangeMuralIcon depend on those indexes.
            this.TreeView.ImageList.Images.Add(LightWaveClosedFolderBitmap);
            this.TreeView.ImageList.Images.Add(LightWaveOpenFolderBitmap);
            // Custom images are copied with their keys, so each special node's ImageKey finds its
            // icon in the tree's list.
            for (int i = 0; i < this.CustomImageList.Images.Count; i++)
            {
                TreeView.ImageList.Images.Add(this.CustomImageList.Images.Keys[i],
                                               CustomImageList.Images[i]);


            }
            // Any IO failure below is reported, and the tree keeps whatever nodes were added
            // before the failure.
            try
            {
                if (ShowRootNode)
                {
                    // With the root node shown, a single node for RootPath holds the whole
                    // hierarchy.
                    TreeView.Nodes.Add(CreateFolderTreeNode(RootPath));
                }
                else
                {
                    // Top-level folders are sorted with the default string comparer before nodes
                    // are created.
                    List<string> directoryPathList = new List<string>(Directory.GetDirectories(RootPath));
                    directoryPathList.Sort();
                    foreach (string directoryPath in directoryPathList)
                    {
                        string name = Path.GetFileName(directoryPath);
                        if (name == NETWORK_FOLDER)
                        {
                            // The network folder is left out unless the network update server
                            // setting is on, or the application runs under the server product
                            // name.
                            if (!Get.PritezaSettings.EnableUseNetworkUpdateServer && Application.ProductName != "PriteZa Server")
                                continue;
                        }
                        TreeNode treeNode = CreateFolderTreeNode(directoryPath);
                        TreeView.Nodes.Add(treeNode);
                        // The check is a substring test on the absolute path, so it applies when
                        // RootPath itself lies inside a "CustomMural" folder. Example: for a
                        // folder "Brick" under such a root, its preview index is stored, while the
                        // folder named "Custom" is not. Keys cannot repeat, because the dictionary
                        // is cleared above and directory paths are unique.
                        if (directoryPath.Contains(CUSTOM_MURALS_FOLDER))
                        {
                            if (name != CUSTOM_FOLDER)
                                dictIndex.Add(treeNode.Tag.ToString(), treeNode.ImageIndex);
                        }
                    }
                }
                // Special nodes are the same instances on every fill. Nodes.Clear detached them,
                // and they are re-added after the disk folders.
                if (EnableSpecialItems)
                {
                    foreach (TreeNode treeNode in SpecialNodes)
                    {
                        TreeView.Nodes.Add(treeNode);
                    }
                }

                // Restores the previous selection by path. An empty or unknown path selects the
                // first node.
                SelectedNode = FindNode(CurrentFolderPath);
                TreeView.EnsureVisibleSelected();


                // Re-splits the toolbar after filling, in case the panel width changed while the
                // tree was not being filled.
                m_buttonNewFolder.Width = m_panelTopButtons.Width / 2;
            }
            catch (Exception e)
            {
                // The error is reported through ErrorManager instead of being thrown to the
                // caller.
                ErrorManager.Report("FoldersTreeControl::FillFoldersTreeView", "", e, "", true);
            }
        }

        /// <summary>
        /// Creates folder tree node
        /// </summary>
        /// <param name="folderAbsPath">Folder absolute path</param>
        /// <returns>Node</returns>
        private TreeNode CreateFolderTreeNode(string folderAbsPath)
        {
            // Looks for a preview picture next to the folder. Example: folder "Root\Brick" uses
            // "Root\Brick.jpg". If that file loads, it is appended to the image list and its index
            // is used; otherwise index 0, the closed folder, is used.
            int imageIndex = GetIndexFromNodeImage(folderAbsPath + ".jpg");

            return CreateFolderTreeNode(folderAbsPath, imageIndex);
        }

        /// <summary>
        /// Creates folder tree node
        /// </summary>
        /// <param name="folderAbsPath">Folder absolute path</param>
        /// <param name="imageIndex">Index in image list</param>
        /// <returns>Node</returns>
        private TreeNode CreateFolderTreeNode(string folderAbsPath, int imageIndex)
        {
            // Text is translated for display, Name keeps the raw folder name and Tag the absolute
            // path. Path building and lookups use Name and Tag, never Text.
            string fileName = Path.GetFileName(folderAbsPath);
            TreeNode treeNode = new TreeNode(TranslateName(fileName), imageIndex, imageIndex)
            {
                Tag = folderAbsPath,
                Name = fileName
            };
            // Builds the whole subtree immediately, so Fill walks the entire directory hierarchy
            // below each folder.
            CreateFolderTreeNodeChildren(treeNode);

            return treeNode;
        }

        /// <summary>
        /// Creates child nodes of the node
        /// </summary>        
        private void CreateFolderTreeNodeChildren(TreeNode parentTreeNode)
        {
            List<string> directoryPathList = new List<string>(Directory.GetDirectories(GetNodePath(parentTreeNode)));
            directoryPathList.Sort();
            foreach (string directoryPath in directoryPathList)
            {
                // Folders named "_textures" are skipped in any letter case. Child folders always
                // use index 0 and never get a preview picture.
                if (Path.GetFileName(directoryPath).ToLower(CultureInfo.InvariantCulture) != "_textures")
                    parentTreeNode.Nodes.Add(CreateFolderTreeNode(directoryPath, 0));
            }
        }

        /// <summary>
        /// Create special node
        /// </summary>
        /// <param name="path">Path to folder</param>
        /// <param name="iconPath">Absolute path to icon</param>
        /// <param name="nodeName">Node name. Should be unique</param>
        public void CreateSpecialNode(string path, string iconPath, string nodeName)
        {
            // The icon goes through the same loader as folder previews. A missing or unreadable
            // file falls back to the closed folder bitmap.
            Image img = LoadIconFile(iconPath);
            img = img ?? LightWaveClosedFolderBitmap;

            // The node name doubles as the image key. The first image registered under a name is
            // kept, and later calls with that name reuse it.
            if (!CustomImageList.Images.ContainsKey(nodeName))
                CustomImageList.Images.Add(nodeName, img);

            // The text comes from the static TranslateFileName, which returns the name unchanged,
            // not from the TranslateName field.
            TreeNode treeNode = new TreeNode(TranslateFileName(nodeName))
            {
                Tag = path,
                Name = nodeName,
                ImageKey = nodeName,
                SelectedImageKey = nodeName
            };
            // Only registers the node; Fill puts it into the tree when EnableSpecialItems is true.
            SpecialNodes.Add(treeNode);
        }

        /// <summary>
        /// Gets Node by relative folder CurrentFolderPath
        /// </summary>
        /// <param name="relativePath">Path</param>
        /// <returns>Node</returns>
        private TreeNode FindNode(string relativePath)
        {
            // An empty path returns null, which makes the SelectedNode setter fall back to the
            // first node.
            if (string.IsNullOrEmpty(relativePath))
                return null;
            foreach (TreeNode node in TreeView.Nodes)
            {
                string nodeRelativePath = RelativeNodePath(node);
                // Top-level nodes are compared ignoring case, while nested nodes are compared
                // exactly by the overload below.
                if (string.Compare(relativePath, nodeRelativePath, true) == 0)
                    return node;
                // Searches depth first, so the first match in tree order wins.
                TreeNode find = FindNode(node, relativePath);
                if (find != null)
                    return find;
            }

            return null;
        }

        /// <summary>
        /// Gets node by relative node path
        /// </summary>
        /// <param name="inputNode">Node</param>
        /// <param name="relativePath">Path</param>
        /// <returns>Current node</returns>
        private TreeNode FindNode(TreeNode inputNode, string relativePath)
        {
            foreach (TreeNode node in inputNode.Nodes)
            {
                // Builds each node's relative path from the root and compares it exactly, e.g.
                // "Tiles\Walls".
                if (RelativeNodePath(node) == relativePath)
                    return node;
                TreeNode findedNode = FindNode(node, relativePath);
                if (findedNode != null)
                    return findedNode;
            }

            return null;
        }

        /// <summary>
        /// Get index of image
        /// </summary>
        private int GetIndexFromNodeImage(string iconPath)
        {
            // Each successful load appends another entry to the tree's image list. The returned
            // index stays valid only until the next Fill clears that list.
            Image image = LoadIconFile(iconPath);
            if (image == null)
                return 0;

            TreeView.ImageList.Images.Add(image);
            return (TreeView.ImageList.Images.Count - 1);
        }

        /// <summary>
        /// Loads iconPath file
        /// </summary>
        /// <param name="iconPath">iconPath path. May be nul or empty </param>
        /// <returns>Loaded image or null on failure</returns>
        private static Image LoadIconFile(string iconPath)
        {
            // A null or empty path, a missing file and a decoding exception all give null. Callers
            // treat null as "use the default folder image".
            if (string.IsNullOrEmpty(iconPath))
                return null;
            try
            {
                if (!File.Exists(iconPath))
                    return null;
                return ImageUtil.DecodeVsJpeg(iconPath, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Define whether node is readOnly
        /// </summary>
        /// <param name="node">Node</param>
        /// <returns>True if readOnly </returns>
        public bool IsNodeReadOnly(TreeNode node)
        {
            // A node is read-only unless it or one of its ancestors is named "Custom", has "Eigen"
            // in its name, or is the network folder. Example: "Custom\Brick" is writable through
            // its parent, while "Stone\Brick" reaches the top and is read-only.
            return !CheckReadonlyNode(node);
        }

        /// <summary>
        /// check readonly node
        /// </summary>
        /// <param name="node">node</param>
        /// <returns>true if node writable, false if node readonly</returns>
        private static bool CheckReadonlyNode(TreeNode node)
        {
            // Reaching past the top-level node without finding a writable name means the whole
            // chain is read-only; a null node is read-only as well.
            if (node == null)
                return false;
            if (node.Name == "Custom" || node.Name.Contains("Eigen") || node.Name == NETWORK_FOLDER)
                return true;
            return CheckReadonlyNode(node.Parent);
        }

        /// <summary>
        /// Refresh all
        /// </summary>
        public void RefreshTree()
        {
            // Rebuilds from disk first, so the button states are computed for the node Fill
            // selected.
            Fill();

            UpdateVisibility();
        }

        /// <summary>
        /// Updates buttons visibility
        /// </summary>
        private void UpdateVisibility()
        {
            // With the toolbar off, the panel is hidden and the button states are left unchanged.
            m_panelTopButtons.Visible = ShowToolbar;
            if (ShowToolbar)
            {
                bool isNodeReadOnly = IsNodeReadOnly(SelectedNode);
                // Top-level folders (Level 0) cannot be deleted, while a new folder may be added
                // under any writable node. The owner's SetButtonsEnabled callback then runs and
                // may override both states.
                m_buttonDeleteFolder.Enabled = SelectedNode.Level > 0 && !isNodeReadOnly;
                m_buttonNewFolder.Enabled = !isNodeReadOnly;
                PerformSetButtonsEnabled();
            }
        }

        /// <summary>
        /// Optional callback run after the default button enabling; it can call
        /// SetButtonsEnabledState to set its own states.
        /// </summary>
        public Action SetButtonsEnabled;

        public void PerformSetButtonsEnabled()
        {
            if(SetButtonsEnabled!=null)
            {
                SetButtonsEnabled();
            }
        }

        /// <summary>
        /// Overrides both buttons directly, without applying any read-only rule.
        /// </summary>
        public void SetButtonsEnabledState(bool enabledNewFolderButton,bool enabledDeleteButton)
        {
            m_buttonDeleteFolder.Enabled = enabledDeleteButton;

            m_buttonNewFolder.Enabled = enabledNewFolderButton;
        }

        /// <summary>
        /// Nodes with a dictIndex entry keep their preview image. Any other node shows index 1
        /// while selected and index 0 after it is left. Example: going from plain A to plain B sets
        /// B to 1 and A to 0. Going from A to preview node M sets M to its stored index and A to 0.
        /// Going from M back to A restores M and sets A to 1 in the final block.
        /// </summary>
        private void ChangeMuralIcon()
        {

            if (prevNode != null)
            {
                if (dictIndex.ContainsKey((prevNode.Tag).ToString()))
                {
                    int value = dictIndex[(prevNode.Tag).ToString()];
                    prevNode.ImageIndex = value;
                }
                else if (dictIndex.ContainsKey(m_treeViewFolders.SelectedNode.Tag.ToString()))
                {
                    int value1 = dictIndex[(m_treeViewFolders.SelectedNode.Tag).ToString()];
                    m_treeViewFolders.SelectedNode.ImageIndex = value1;

                    if (!dictIndex.ContainsKey(prevNode.Tag.ToString()))
                    {
                        prevNode.ImageIndex = 0;
                    }
                }
                else
                {
                    m_treeViewFolders.SelectedNode.ImageIndex = 1;
                    m_treeViewFolders.SelectedNode.SelectedImageIndex = 1;
                    prevNode.ImageIndex = 0;
                }
            }

            // Covers the first selection, when prevNode is still null, and reapplies the
            // open-folder icon to a plain node after the branches above.
            if (!dictIndex.ContainsKey(m_treeViewFolders.SelectedNode.Tag.ToString()))
            {
                m_treeViewFolders.SelectedNode.ImageIndex = 1;
                m_treeViewFolders.SelectedNode.SelectedImageIndex = 1;
            }
            // Remembered so the next selection can reset this node's icon.
            prevNode = m_treeViewFolders.SelectedNode;
            // Repaints so the icon changes show at once.
            m_treeViewFolders.Invalidate();
        }

        #endregion

        #region Events

        ///<summary>
        /// Event of select tree node
        ///</summary>        
        public event EventHandler AfterSelect;

        /// <summary>
        /// Event of delete folder
        /// </summary>
        public event EventHandler DeleteFolder;

        private void OnTreeViewFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The path is updated first, so handlers of the public AfterSelect event already see
            // the new CurrentFolderPath.
            CurrentFolderPath = RelativeNodePath();
            UpdateVisibility();
            ChangeMuralIcon();
            TreeView.EnsureVisibleSelected();

            if (AfterSelect != null)
                AfterSelect(this, e);
        }

        /// <summary>
        /// Handler for click to create new folder button
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Args</param>
        private void OnButtonNewFolder_Click(object sender, EventArgs e)
        {
            // Set when the selected node's name is in ReadonlyNames. The new folder then goes
            // directly under the root instead of under the selection.
            bool isRootFolder = false;

            // The built-in read-only rule applies only when no ReadonlyNames are given.
            if (ReadonlyNames.Count == 0)
            {
                if (IsNodeReadOnly(SelectedNode))
                    return;
            }
            else
            {
                if (ReadonlyNames.Contains(SelectedNode.Name.ToUpperInvariant()))
                {
                    isRootFolder = true;
                }
            }


            // Changes under the network folder need permission first, and the containing form is
            // used as the dialog owner.
            if (IsSelectedNetworkFolder())
            {
                if (!NetworkOperation.CheckPermissionForModifyData(FindForm()))
                {
                    return;
                }
            }

            // A shared rename dialog is reused, with the text box prefilled with NewFolderName.
            RenameForm dlg = CommonForms.RenameForm;
            dlg.Header = FrameworkStrings.RENAME_FOLDER;
            dlg.LabelCaption = FrameworkStrings.PLEASE_ENTER_THE_NAME;
            dlg.TextBoxString = NewFolderName;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Builds the new folder's relative path. Example: with ShowRootNode on, root
                    // node "Textures", current path "Textures\Brick" and input "Red", the result
                    // is "Textures\Brick\Red". For a root-folder target without a root node it is
                    // just "Red".
                    string newSubFolderPath = Path.Combine(isRootFolder ? (ShowRootNode ? TreeView.Nodes[0].Name : string.Empty) : CurrentFolderPath, dlg.TextBoxString);

                    // With the root node shown, the root node name and its backslash are removed
                    // before combining with RootPath. In the example, "Textures\Brick\Red" becomes
                    // "Brick\Red".
                    string absoluteSubFolderPath = Path.Combine(RootPath,
                                                                ShowRootNode ? newSubFolderPath.Remove(0, TreeView.Nodes[0].Name.Length + 1) : newSubFolderPath);
                    // Forward slashes typed in the name become backslashes, so the new path uses a
                    // single separator style.
                    absoluteSubFolderPath = absoluteSubFolderPath.Replace('/', '\\');

                    // An existing folder is reported, and nothing is created or changed.
                    if (Directory.Exists(absoluteSubFolderPath))
                    {
                        PritezaMessageBox.Show(FrameworkStrings.FOLDER_WITH_SUCH_NAME_ALREADY_EXISTS);
                        return;
                    }
                    if (IsSelectedNetworkFolder())
                    {
                        // The network worker gets the relative path with the TexturesPath text
                        // removed. This happens before the directory is created locally.
                        string xmlTexturesName = newSubFolderPath.Replace(Get.PritezaSettings.TexturesPath, "");
                        AddSubNetwokFolders(xmlTexturesName);
                    }
                    Directory.CreateDirectory(absoluteSubFolderPath);
                    // Points the current path at the new folder so that RefreshTree selects it.
                    CurrentFolderPath = newSubFolderPath;

                    RefreshTree();
                }
                catch (ArgumentException)
                {
                    // Path.Combine throws ArgumentException for names with invalid path
                    // characters, which is reported here as an incorrect folder name.
                    PritezaMessageBox.Show(FrameworkStrings.FOLDER_NAME_IS_NOT_CORRECT + " " + FrameworkStrings.FOLDER_CAN_NOT_BE_CREATED, PritezaMessageBoxTypes.Warning);
                }
                catch (Exception ex)
                {
                    PritezaMessageBox.Show(FrameworkStrings.FOLDER_CAN_NOT_BE_CREATED, PritezaMessageBoxTypes.Warning);
                    ErrorManager.Report("FoldersTreeControl::OnButtonNewFolder_Click", "", ex, "", true);
                }
            }
        }

        /// <summary>
        /// Handler for click the Delete folder button
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Args</param>
        private void OnButtonDeleteFolder_Click(object sender, EventArgs e)
        {
            // Without ReadonlyNames the built-in read-only rule blocks deletion. With the list,
            // only the names it contains are blocked.
            if (IsNodeReadOnly(SelectedNode) && ReadonlyNames.Count == 0)
                return;

            if (ReadonlyNames.Count > 0)
            {
                if (ReadonlyNames.Contains(SelectedNode.Name.ToUpperInvariant()))
                    return;
            }

            // The active form is remembered so that focus can be restored after the dialogs, in
            // the finally block.
            Form frmBefore = Form.ActiveForm;

            try
            {
                // Under the default rules top-level folders cannot be deleted. With ReadonlyNames
                // set, an unlisted top-level folder may be deleted.
                if (SelectedNode == null || (SelectedNode.Parent == null && ReadonlyNames.Count == 0))
                    return;

                if (IsSelectedNetworkFolder())
                {
                    if (!NetworkOperation.CheckPermissionForModifyData(FindForm()))
                    {
                        return;
                    }
                }

                // Nothing is deleted unless the user answers Yes.
                if (PritezaMessageBox.Show(FrameworkStrings.ALL_DATA_OF_THE_FOLDER_WILL_BE_DELETED, PritezaMessageBoxTypes.QuestionEx) == DialogResult.Yes)
                {
                    try
                    {
                        if (IsSelectedNetworkFolder())
                        {
                            // The network worker gets the absolute path with the TexturesPath text
                            // removed.
                            string xmlTexturesName = SelectedNode.Tag as string;
                            xmlTexturesName = xmlTexturesName.Replace(Get.PritezaSettings.TexturesPath, "");
                            DeleteNetwokFolders(xmlTexturesName);
                        }
                        // Special nodes pass their relative path here, and other nodes pass their
                        // absolute path. If deletion fails, a warning is shown and the tree is
                        // still rebuilt below.
                        Recycler.Delete(GetNodePath(SelectedNode));
                    }
                    catch (Exception)
                    {
                        PritezaMessageBox.Show(FrameworkStrings.FOLDER_CAN_NOT_BE_DELETED, PritezaMessageBoxTypes.Warning);
                    }

                    // Picks the folder to select after the rebuild.
                    string path = string.Empty;
                    // After a top-level folder is deleted, the path is cleared so Fill selects the
                    // first node. DeleteFolder is raised only in this case.
                    if (SelectedNode.Parent == null)
                    {
                        CurrentFolderPath = string.Empty;
                        RefreshTree();
                        {
                            if (DeleteFolder != null)
                                DeleteFolder(this, e);
                        }
                        return;

                    }
                    else
                    {
                        // Selects the first sibling whose Tag is a different object. Example:
                        // deleting B from A, B, C selects A.
                        if (SelectedNode.Parent.Nodes.Count > 1)
                        {
                            foreach (TreeNode item in SelectedNode.Parent.Nodes)
                            {
                                if (SelectedNode.Tag != item.Tag)
                                {
                                    path = RelativeNodePath(item);
                                    break;
                                }
                            }

                        }
                        else
                        {
                            // If the deleted folder was the only child, its parent is selected.
                            path = RelativeNodePath(SelectedNode.Parent);

                        }
                    }


                    // The rebuild reads the disk again, so the deleted folder no longer appears.
                    CurrentFolderPath = path;
                    RefreshTree();
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("FoldersTreeControl::OnButtonDeleteFolder_Click", "", ex, "", true);
            }
            finally { frmBefore.BringToFront(); frmBefore.Focus(); }
        }

        private void OnPanelTopButtons_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the new-folder button at half the panel width; the Fill-docked delete button
            // takes the rest.
            m_buttonNewFolder.Width = m_panelTopButtons.Width / 2;
        }

        /// <summary>
        /// Object for operating with network folder
        /// </summary>
        public INetworkFolderWorker NetworkFolderWorker { get; set; }

        /// <summary>
        /// Delete network folder
        /// </summary>
        /// <param name="xmlPath">Path to folder</param>
        private void DeleteNetwokFolders(string xmlPath)
        {
            // NetworkFolderWorker must be set before a network folder is changed.
            NetworkFolderWorker.DeleteNetwokFolder(xmlPath);
        }

        /// <summary>
        /// Add new folder
        /// </summary>
        /// <param name="newName">Name of folder</param>
        private void AddSubNetwokFolders(string newName)
        {
            NetworkFolderWorker.AddSubNetwokFolder(newName);
        }

        /// <summary>
        /// Indicates whether selected node belongs to network folder
        /// </summary>
        public bool IsSelectedNetworkFolder()
        {
            // A node counts as network when its top-level ancestor's folder name equals
            // NETWORK_FOLDER. A node must be selected. With the root node shown, the ancestor is
            // the root itself.
            return Path.GetFileName(GetRootFolder(TreeView.SelectedNode).Tag as string) == NETWORK_FOLDER;
        }

        private TreeNode GetRootFolder(TreeNode treeNode)
        {
            // Recurses upward until it reaches a node without a parent.
            if (treeNode.Parent == null)
            {
                return treeNode;
            }
            else
            {
                return GetRootFolder(treeNode.Parent);
            }
        }
        #endregion        
    }
}
