/*
 * Shows the scripts folder as a tree of folders and script files. The user can open, create,
 * import, rename and recycle them through context menus and label editing. OnLoad builds the tree
 * recursively from ScriptManager's ScriptsFolder. Each node's disk path is rebuilt from its
 * FullPath joined to the parent directory of that root, so node texts must keep matching folder
 * and file names. m_openedNode tracks the script last reported as opened, and the OpenScript,
 * NodeRenamed and CurrentNodeDeleted events tell the host which path to load, that names changed,
 * or that the opened script is gone. Most menu actions work on the tree's SelectedNode, which a
 * click of any mouse button sets first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace ApertureCommands
{
    public class ScriptsExplorer : UserControl
    {
        /// <summary>
        /// The script path travels in the PropertyName of the PropertyChangedEventArgs.
        /// </summary>
        public event PropertyChangedEventHandler OpenScript;
        public event EventHandler NodeRenamed;
        public event EventHandler CurrentNodeDeleted;

        /// <summary>
        /// Node whose path was last sent through OpenScript; it is set to null on load and when a
        /// deletion covers its path.
        /// </summary>
        private TreeNode m_openedNode;

        private IContainer components;
        private TreeView m_treeView;
        private ContextMenuStrip m_contextMenuFile;
        private ToolStripMenuItem m_menuItemDeleteFile;
        private ContextMenuStrip m_contextMenuFolder;
        private ToolStripMenuItem m_menuItemAdd;
        private ToolStripMenuItem m_menuItemAddNewFolder;
        private ToolStripMenuItem m_menuItemAddExistingScript;
        private ToolStripMenuItem m_menuItemDeleteFolder;
        private ToolStripMenuItem m_menuItemAddNewScript;

        private readonly string m_folderDeleteWarning = "All data of the folder will be deleted!";
        private readonly string m_fileDeleteQuestion = "Are you sure you want to send selected file to the Recycle Bin?";
        private readonly string m_fileExistsMessage = "File with the specified name already exists";
        private readonly string m_fileExistsRewriteQuestion = "File with the specified name already exists. Rewrite?";
        private readonly string m_folderExistsMessage = "Folder with the specified name already exists.";
        private readonly string m_cannotDeleteMessage = "Can not be deleted.";

        /// <summary>
        /// Stored in each node's Tag by CreateFolderNode and CreateFileNode; IsFileNode casts the
        /// Tag, so every node in the tree must come from those two methods.
        /// </summary>
        private enum NodeKind { Folder, File }

        public ScriptsExplorer()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.DesignMode)
            {
                // The tree is rebuilt from disk only at run time, and the opened node is reset
                // because the old nodes are gone.
                this.m_treeView.Nodes.Clear();
                this.FillTree();
                this.m_openedNode = null;
            }
        }

        private static string ScriptsRootPath
        {
            get
            {
                // Read from the ScriptManager singleton on every access, so paths follow its
                // current value.
                return ScriptManager.Instance.ScriptsFolder;
            }
        }
        private void FillTree()
        {
            // Image index 0 is the folder icon and 1 the file icon, matching the indexes
            // CreateFolderNode and CreateFileNode assign.
            ImageList iconlist = new ImageList();
            iconlist.Images.Add(SkinManager.GetIconById("Main\\openDocument.ico", 24));
            iconlist.Images.Add(SkinManager.GetIconById("Main\\newDocument.ico", 32));
            this.m_treeView.ImageList = iconlist;
            
            this.AddFolder(ScriptsExplorer.ScriptsRootPath, this.m_treeView.Nodes);
            // The root folder node is the only top-level node, so Nodes[0] is the root; the
            // label-edit and folder-menu handlers rely on this to protect it.
            this.m_treeView.Nodes[0].Expand();
        }

        public string OpenedScriptPath
        {
            get 
            {
                if (this.m_openedNode == null)
                    return "";
                return ScriptsExplorer.GetNodePath(this.m_openedNode);
            }
        }

        /// <summary>
        /// FullPath starts with the root node's text, which is the last segment of the root path,
        /// so joining it to the root's parent directory rebuilds the absolute path. For example,
        /// with root C:\Data\Scripts, the node path Scripts\Sub gives C:\Data\Scripts\Sub. This
        /// depends on the tree's default backslash path separator.
        /// </summary>
        private static string GetNodePath(TreeNode node)
        {
            return Path.Combine(Path.GetDirectoryName(ScriptsRootPath), node.FullPath);
        }
        /// <summary>
        /// Depth-first: a folder node gets its script files first and then one child per subfolder,
        /// so within each folder files are listed before subfolders.
        /// </summary>
        private void AddFolder(string path, TreeNodeCollection nodes)
        {
            TreeNode folderNode = this.CreateFolderNode(path);
            this.AddScriptFiles(path, folderNode.Nodes);
            nodes.Add(folderNode);

            string[] subFolders = Directory.GetDirectories(path);
            foreach (string subFolder in subFolders)
                this.AddFolder(subFolder, folderNode.Nodes);
        }
        private void AddScriptFiles(string path, TreeNodeCollection nodes)
        {
            // Only files ending in the script extension are listed; other files stay on disk but
            // never appear in the tree.
            string[] files = Directory.GetFiles(path, "*" + ScriptManager.ScriptFileExtension);

            foreach (string file in files)
                nodes.Add(CreateFileNode(file));
        }

        private TreeNode CreateFolderNode(string path)
        {
            TreeNode node = new TreeNode();
            // Text is everything after the last backslash, e.g. C:\Data\Scripts gives Scripts;
            // with no backslash LastIndexOf returns -1, so the index is 0 and the whole path is
            // kept.
            int index = path.LastIndexOf('\\') + 1;
            node.Text = path.Substring(index, path.Length - index);
            node.ImageIndex = 0;
            node.SelectedImageIndex = 0;
            node.ContextMenuStrip = this.m_contextMenuFolder;
            node.Tag = NodeKind.Folder;
            return node;
        }
        private TreeNode CreateFileNode(string path)
        {
            TreeNode node = new TreeNode(Path.GetFileName(path), 1, 1);
            node.ContextMenuStrip = this.m_contextMenuFile;
            node.Tag = NodeKind.File;

            return node;
        }
        /// <summary>
        /// Any failure while recycling shows the error message and leaves the tree unchanged,
        /// because the node is removed only after the disk operation returns.
        /// </summary>
        private void OnDeleteFileClick(object sender, EventArgs e)
        {
            if (MessageBox.Show(this.m_fileDeleteQuestion, "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                == DialogResult.Yes)
            {
                try
                {
                    DeleteSelectedNode();
                }
                catch (Exception)
                {
                    PritezaMessageBox.Show(this.m_cannotDeleteMessage, PritezaMessageBoxTypes.Error);
                }
            }
        }
        /// <summary>
        /// Same flow as deleting a file, with a stronger warning since the whole folder content
        /// goes to the Recycle Bin.
        /// </summary>
        private void OnDeleteFolderClick(object sender, EventArgs e)
        {
            if (MessageBox.Show(this.m_folderDeleteWarning, "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                == DialogResult.Yes)
            {
                try
                {
                    DeleteSelectedNode();
                }
                catch (Exception)
                {
                    PritezaMessageBox.Show(this.m_cannotDeleteMessage, PritezaMessageBoxTypes.Error);
                }
            }
        }
        /// <summary>
        /// The disk item goes first so that a failure leaves the node in place. The opened-node
        /// check reads the selected node's path, so it runs before the node is removed from the
        /// tree.
        /// </summary>
        private void DeleteSelectedNode()
        {
            Recycler.Delete(ScriptsExplorer.GetNodePath(this.m_treeView.SelectedNode));
            if (this.ResetOpenedNodeIfDeleted())
                this.RaiseCurrentNodeDeleted();
            TreeNode selectedNode = this.m_treeView.SelectedNode;
            selectedNode.Remove();
        }
        /// <summary>
        /// This is a substring test on paths. Deleting a folder also matches when the opened script
        /// lies inside it: deleting C:\Data\Scripts\Sub while C:\Data\Scripts\Sub\a is open returns
        /// true and clears m_openedNode.
        /// </summary>
        private bool ResetOpenedNodeIfDeleted()
        {
            if (this.m_openedNode == null)
                return false;
            string openedPath = this.OpenedScriptPath;
            if (openedPath.Contains(ScriptsExplorer.GetNodePath(this.m_treeView.SelectedNode)))
            {
                this.m_openedNode = null;
                return true;
            }
            return false;
        }
        private void RaiseCurrentNodeDeleted()
        {
            if (this.CurrentNodeDeleted != null)
                this.CurrentNodeDeleted(this, new EventArgs());
        }
        private void OnAddNewFolderClick(object sender, EventArgs e)
        {
            try
            {
                // The folder is captured beforehand and expanded afterwards, so the new child is
                // visible.
                TreeNode selectedNode = this.m_treeView.SelectedNode;
                this.CreateNewFolder();
                selectedNode.Expand();
            }
            catch (Exception)
            {
                // Any exception here is reported with the same message text used for failed
                // deletions.
                PritezaMessageBox.Show(this.m_cannotDeleteMessage, PritezaMessageBoxTypes.Error);
            }
        }

        /// <summary>
        /// Tries NewFolder1 up to NewFolder999 under the selected folder and creates the first name
        /// that does not exist. For example, if NewFolder1 and NewFolder2 exist, it creates
        /// NewFolder3. When all 999 names exist, nothing is created. The new node is appended after
        /// the existing children.
        /// </summary>
        private void CreateNewFolder()
        {
            for (int i = 1; i < 1000; i++)
            {
                string folderPath = ScriptsExplorer.GetNodePath(this.m_treeView.SelectedNode) + "\\NewFolder" + i;
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                    this.m_treeView.SelectedNode.Nodes.Add(this.CreateFolderNode(folderPath));
                    return;
                }
            }
        }

        private void OnAddExistingScriptClick(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = ScriptManager.FileFilter;
            
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // The imported script keeps its file name and goes into the selected folder.
                string destinationPath = Path.Combine(ScriptsExplorer.GetNodePath(this.m_treeView.SelectedNode), Path.GetFileName(dialog.FileName));
                try
                {
                    if (File.Exists(destinationPath))
                    {
                        if (MessageBox.Show(this.m_fileExistsRewriteQuestion, "Message", MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            // No node is added here, because a file of that name is already
                            // present in the folder.
                            ReplaceScript(dialog.FileName);
                        }
                    }
                    else
                    {
                        TreeNode selectedNode = this.m_treeView.SelectedNode;
                        this.CopyScript(dialog.FileName);
                        selectedNode.Expand();
                    }
                }
                catch (Exception ex)
                {
                    PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error);
                }
            }
        }

        /// <summary>
        /// Overwrites the file in place. If it is the script currently open, OpenScript is raised
        /// again so the host reloads the new content.
        /// </summary>
        private void ReplaceScript(string sourcePath)
        {
            string destinationPath = Path.Combine(ScriptsExplorer.GetNodePath(this.m_treeView.SelectedNode), Path.GetFileName(sourcePath));
            File.Copy(sourcePath, destinationPath, true);

            if (this.m_openedNode != null && ScriptsExplorer.GetNodePath(this.m_openedNode) == destinationPath)
                this.RaiseOpenScript(ScriptsExplorer.GetNodePath(this.m_openedNode));
        }
        private void RaiseOpenScript(string path)
        {
            if (this.OpenScript != null)
            {
                this.OpenScript(this, new PropertyChangedEventArgs(path));
            }
        }

        /// <summary>
        /// Copies without overwrite, so a file created at that name after the existence check makes
        /// File.Copy throw; the node is added only after a successful copy.
        /// </summary>
        private void CopyScript(string sourcePath)
        {
            string destinationPath = Path.Combine(ScriptsExplorer.GetNodePath(this.m_treeView.SelectedNode), Path.GetFileName(sourcePath));
            File.Copy(sourcePath, destinationPath);

            this.m_treeView.SelectedNode.Nodes.Add(CreateFileNode(destinationPath));
        }
        private void OnTreeViewNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Any button selects the node, so a right-click context menu acts on the node that was
            // clicked.
            this.m_treeView.SelectedNode = e.Node;

            if (e.Button == MouseButtons.Left)
                this.OpenSelectedScript();
        }
        private void OpenSelectedScript()
        {
            // Folder nodes never open. Clicking the already opened node does not raise the event
            // again. The event is raised before m_openedNode changes, so the host still sees the
            // previous OpenedScriptPath while handling it.
            if (ScriptsExplorer.IsFileNode(this.m_treeView.SelectedNode) && this.m_openedNode != this.m_treeView.SelectedNode)
            {
                this.RaiseOpenScript(ScriptsExplorer.GetNodePath(this.m_treeView.SelectedNode));
                this.m_openedNode = this.m_treeView.SelectedNode;
            }
        }
        private void OnTreeViewBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The root folder cannot be renamed, since GetNodePath depends on its text matching
            // the root directory name.
            if (this.m_treeView.Nodes[0].IsSelected)
                e.CancelEdit = true;
        }

        private void OnTreeViewAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null label means the edit ended without a change; an empty or identical label is
            // treated the same way.
            if (e.Label == "" || e.Label == null || e.Label == e.Node.Text)
            {
                e.CancelEdit = true;
                return;
            }
            try
            {
                if (ScriptsExplorer.IsFileNode(e.Node))
                {
                    string fileName = e.Label;
                    // The script extension is appended when missing, so typing Build renames the
                    // file to Build plus the extension.
                    if (!fileName.EndsWith(ScriptManager.ScriptFileExtension))
                        fileName += ScriptManager.ScriptFileExtension;
                    string newPath = Path.Combine(ScriptsExplorer.GetNodePath(e.Node.Parent), fileName);
                    if (File.Exists(newPath))
                    {
                        MessageBox.Show(this.m_fileExistsMessage, "Message", MessageBoxButtons.OK, MessageBoxIcon.Question);
                        e.CancelEdit = true;
                    }
                    else
                    {
                        this.RenameFile(e.Node, newPath);
                        // The edit is cancelled after a successful rename because RenameFile has
                        // already set the text with the extension; otherwise the tree would
                        // replace it with the typed label.
                        e.CancelEdit = true;
                    }
                }
                else
                {
                    if (Directory.Exists(Path.Combine(ScriptsExplorer.GetNodePath(e.Node.Parent), e.Label)))
                    {
                        MessageBox.Show(this.m_folderExistsMessage, "Message", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        e.CancelEdit = true;
                    }
                    else
                    {
                        // Here the edit is not cancelled, so the tree applies the typed label,
                        // which equals the name RenameFolder moved the folder to.
                        this.RenameFolder(e.Node, e.Label);
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the old label is kept and the exception message is shown.
                e.CancelEdit = true;
                PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error);
            }
        }

        private static bool IsFileNode(TreeNode node)
        {
            // The cast throws if the Tag does not hold a NodeKind.
            return (NodeKind)node.Tag == NodeKind.File;
        }
        private void RenameFile(TreeNode node, string newPath)
        {
            // The file is moved first, so if the move throws, the node text is left as it was.
            File.Move(ScriptsExplorer.GetNodePath(node), newPath);
            node.Text = Path.GetFileName(newPath);
            this.RaiseNodeRenamed();
        }
        private void RenameFolder(TreeNode node, string newName)
        {
            string newPath = Path.Combine(ScriptsExplorer.GetNodePath(node.Parent), newName);
            // After the move, child nodes keep their own texts and their FullPath follows the new
            // folder text, so their paths, including m_openedNode's, now point into the renamed
            // folder.
            Directory.Move(ScriptsExplorer.GetNodePath(node), newPath);
            node.Text = newName;
            this.RaiseNodeRenamed();
        }
        private void RaiseNodeRenamed()
        {
            if (this.NodeRenamed != null)
                this.NodeRenamed(this, new EventArgs());
        }

        private void OnFolderMenuOpening(object sender, CancelEventArgs e)
        {
            // The root folder cannot be deleted, so its Delete item is disabled; every other
            // folder re-enables it.
            if (this.m_treeView.Nodes[0].IsSelected)
            {
                this.m_menuItemDeleteFolder.Enabled = false;
                return;
            }
            this.m_menuItemDeleteFolder.Enabled = true;
        }
        private void OnAddNewScriptClick(object sender, EventArgs e)
        {
            try
            {
                // Captured before CreateNewScript moves the selection to the new script, so the
                // parent folder is what gets expanded.
                TreeNode selectedNode = this.m_treeView.SelectedNode;
                this.CreateNewScript();
                // Opens the new script because CreateNewScript selected it. If no file was
                // created, the folder stays selected and nothing opens.
                this.OpenSelectedScript();
                selectedNode.Expand();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void CreateNewScript()
        {
            string path = this.CreateNewScriptFile();
            if (path != null)
            {
                TreeNode scriptNode = this.CreateFileNode(path);
                this.m_treeView.SelectedNode.Nodes.Add(scriptNode);
                this.m_treeView.SelectedNode = scriptNode;
            }
        }

        /// <summary>
        /// Tries NewScript1 up to NewScript999 plus the script extension and writes the
        /// build-method template into the first free name. It returns null when every name is
        /// taken.
        /// </summary>
        private string CreateNewScriptFile()
        {
            for (int i = 1; i < 1000; i++)
            {
                string scriptPath = ScriptsExplorer.GetNodePath(this.m_treeView.SelectedNode) + "\\NewScript"
                          + i + ScriptManager.ScriptFileExtension;
                if (!File.Exists(scriptPath))
                {
                    File.WriteAllText(scriptPath, ScriptManager.BuildMethodTemplate);
                    return scriptPath;
                }
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enables label editing for renames and wires the tree and menu handlers. Each node gets
        /// its context menu in CreateFolderNode or CreateFileNode, not here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.m_treeView = new TreeView();
            this.m_contextMenuFile = new ContextMenuStrip(this.components);
            this.m_menuItemDeleteFile = new AdvancedToolStripMenuItem();
            this.m_contextMenuFolder = new ContextMenuStrip(this.components);
            this.m_menuItemAdd = new AdvancedToolStripMenuItem();
            this.m_menuItemAddNewFolder = new AdvancedToolStripMenuItem();
            this.m_menuItemAddNewScript = new AdvancedToolStripMenuItem();
            this.m_menuItemAddExistingScript = new AdvancedToolStripMenuItem();
            this.m_menuItemDeleteFolder = new AdvancedToolStripMenuItem();
            this.m_contextMenuFile.SuspendLayout();
            this.m_contextMenuFolder.SuspendLayout();
            this.SuspendLayout();

            this.m_treeView.BorderStyle = BorderStyle.FixedSingle;
            this.m_treeView.Dock = DockStyle.Fill;
            this.m_treeView.FullRowSelect = true;
            this.m_treeView.HideSelection = false;
            this.m_treeView.LabelEdit = true;
            this.m_treeView.Location = new Point(0, 0);
            this.m_treeView.Name = "m_treeView";
            this.m_treeView.Size = new Size(236, 409);
            this.m_treeView.TabIndex = 0;
            this.m_treeView.AfterLabelEdit += new NodeLabelEditEventHandler(this.OnTreeViewAfterLabelEdit);
            this.m_treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.OnTreeViewNodeMouseClick);
            this.m_treeView.BeforeLabelEdit += new NodeLabelEditEventHandler(this.OnTreeViewBeforeLabelEdit);

            this.m_contextMenuFile.Items.AddRange(new ToolStripItem[] { this.m_menuItemDeleteFile });
            this.m_contextMenuFile.Name = "m_contextMenuFile";
            this.m_contextMenuFile.Size = new Size(117, 26);

            this.m_menuItemDeleteFile.Name = "m_menuItemDeleteFile";
            this.m_menuItemDeleteFile.Size = new Size(116, 22);
            this.m_menuItemDeleteFile.Text = "Delete";
            this.m_menuItemDeleteFile.Click += new EventHandler(this.OnDeleteFileClick);

            this.m_contextMenuFolder.Items.AddRange(new ToolStripItem[] { this.m_menuItemAdd, this.m_menuItemDeleteFolder });
            this.m_contextMenuFolder.Name = "m_contextMenuFolder";
            this.m_contextMenuFolder.Size = new Size(117, 48);
            this.m_contextMenuFolder.Opening += new CancelEventHandler(this.OnFolderMenuOpening);

            this.m_menuItemAdd.DropDownItems.AddRange(new ToolStripItem[] { this.m_menuItemAddNewFolder, this.m_menuItemAddNewScript, this.m_menuItemAddExistingScript });
            this.m_menuItemAdd.Name = "m_menuItemAdd";
            this.m_menuItemAdd.Size = new Size(116, 22);
            this.m_menuItemAdd.Text = "Add";

            this.m_menuItemAddNewFolder.Name = "m_menuItemAddNewFolder";
            this.m_menuItemAddNewFolder.Size = new Size(152, 22);
            this.m_menuItemAddNewFolder.Text = "New Folder";
            this.m_menuItemAddNewFolder.Click += new EventHandler(this.OnAddNewFolderClick);

            this.m_menuItemAddNewScript.Name = "m_menuItemAddNewScript";
            this.m_menuItemAddNewScript.Size = new Size(152, 22);
            this.m_menuItemAddNewScript.Text = "New Script";
            this.m_menuItemAddNewScript.Click += new EventHandler(this.OnAddNewScriptClick);

            this.m_menuItemAddExistingScript.Name = "m_menuItemAddExistingScript";
            this.m_menuItemAddExistingScript.Size = new Size(152, 22);
            this.m_menuItemAddExistingScript.Text = "Existing Script";
            this.m_menuItemAddExistingScript.Click += new EventHandler(this.OnAddExistingScriptClick);

            this.m_menuItemDeleteFolder.Name = "m_menuItemDeleteFolder";
            this.m_menuItemDeleteFolder.Size = new Size(116, 22);
            this.m_menuItemDeleteFolder.Text = "Delete";
            this.m_menuItemDeleteFolder.Click += new EventHandler(this.OnDeleteFolderClick);

            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.m_treeView);
            this.Name = "ScriptsExplorer";
            this.Size = new Size(236, 409);
            this.m_contextMenuFile.ResumeLayout(false);
            this.m_contextMenuFolder.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
