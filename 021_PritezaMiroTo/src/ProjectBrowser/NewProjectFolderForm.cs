/*
 * Shows a dialog where the user picks a parent folder in a project folder tree and types a name,
 * then creates that folder. On load the tree is refreshed and the current projects folder is
 * selected in it. Only after that does a flag let selection events copy the chosen node's path
 * into DocumentManager and the dialog. Create validates the name. When the tree's root is the
 * network projects node, it also asks for server write permission and registers the folder on the
 * server. It then creates the folder on disk and closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.ProjectBrowser
{
    public class NewProjectFolderForm : PritezaDialog
    {
        private ProjectFoldersTree   m_projectFoldersTree;
        private AdvancedTextBox      m_textBoxFolderName;

        private Label                m_labelFolderNmae;
        private AdvancedButton       m_buttonCreateFolder;
        private AdvancedButton       m_buttonCancel;
        private Label                m_labelCreateIn;
        private Panel                m_panelBottom;

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Stays false while the tree is refilled and selected on load, and is set false again
        /// after Create or Cancel, so only the user's selections in between update the current
        /// folder.
        /// </summary>
        private bool _canProcessTreeSelectionChange;

        public NewProjectFolderForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
        }

        /// <summary>
        /// Current used folder name.
        /// </summary>
        public string CurrentFolderName
        {
            // Takes the text after the last backslash of the current projects folder; for example
            // "C:\Projects\Alpha" gives "Alpha". A path ending in a backslash leaves an empty
            // name, which is shown as the network projects or root label depending on where the
            // path lies. A path with no backslash is returned whole.
            get
            {
                string result = DocumentManager.CurrentFolderOfProjects;
                for (int si = result.Length - 1; si >= 0; si--)
                {
                    if (result[si] == '\\')
                    {                        
                        result = result.Substring(si+1);
                        break;
                    }
                }
                if (result == "")
                {
                    if (NetworkProjectOperation.IsNetworkProject(DocumentManager.CurrentFolderOfProjects))
                    {
                        result = FrameworkStrings.NETWORK_PROJECTS;
                    }
                    else
                    {
                        result = FrameworkStrings.ROOT;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Holds the folder selected in the tree and, after a successful Create, the full path of
        /// the new folder; callers read it through CurrentFolderPath.
        /// </summary>
        private string _newFolderPath = "";

        public string CurrentFolderPath
        {
            get
            {
                return _newFolderPath;
            }
            set
            {
                // Setting the path also makes it the current projects folder, which
                // CurrentFolderName reads when the tree selection is restored on load.
                _newFolderPath = value;
                DocumentManager.CurrentFolderOfProjects = _newFolderPath;
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.m_textBoxFolderName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelFolderNmae = new System.Windows.Forms.Label();
            this.m_buttonCreateFolder = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_labelCreateIn = new System.Windows.Forms.Label();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_projectFoldersTree = new Priteza.MiroTo.ProjectBrowser.ProjectFoldersTree();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_textBoxFolderName
            // 
            this.m_textBoxFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); this.m_textBoxFolderName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204))); this.m_textBoxFolderName.Location = new System.Drawing.Point(16, 390); this.m_textBoxFolderName.MaxLength = 250; this.m_textBoxFolderName.Name = "m_textBoxFolderName"; this.m_textBoxFolderName.Size = new System.Drawing.Size(282, 22); this.m_textBoxFolderName.TabIndex = 3; this.m_textBoxFolderName.Text = "NewFolder1"; this.m_textBoxFolderName.TextChanged += new System.EventHandler(this.OnFolderNameTextChanged); 
            // 
            // m_labelFolderNmae
            // 
            this.m_labelFolderNmae.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); this.m_labelFolderNmae.Location = new System.Drawing.Point(16, 374); this.m_labelFolderNmae.Name = "m_labelFolderNmae"; this.m_labelFolderNmae.Size = new System.Drawing.Size(202, 16); this.m_labelFolderNmae.TabIndex = 2; this.m_labelFolderNmae.Text = "Folder name:"; 
            // 
            // m_buttonCreateFolder
            // 
            this.m_buttonCreateFolder.AdvancedMode = false;
            this.m_buttonCreateFolder.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCreateFolder.AutoCheck = false;
            this.m_buttonCreateFolder.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCreateFolder.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCreateFolder.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreateFolder.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreateFolder.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCreateFolder.Checked = false;
            this.m_buttonCreateFolder.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCreateFolder.Description = "";
            this.m_buttonCreateFolder.DisabledIcon = (System.Drawing.Icon)(null);
            this.m_buttonCreateFolder.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCreateFolder.Icon = (System.Drawing.Icon)(null);
            this.m_buttonCreateFolder.IconMouseDown = (System.Drawing.Icon)(null);
            this.m_buttonCreateFolder.IconMouseOver = (System.Drawing.Icon)(null);
            this.m_buttonCreateFolder.Location = new System.Drawing.Point(224, 5);
            this.m_buttonCreateFolder.Name = "m_buttonCreateFolder";
            this.m_buttonCreateFolder.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCreateFolder.ShowDialogIndicator = false;
            this.m_buttonCreateFolder.ShowSettingsIndicator = false;
            this.m_buttonCreateFolder.Size = new System.Drawing.Size(74, 74);
            this.m_buttonCreateFolder.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCreateFolder.TabIndex = 1;
            this.m_buttonCreateFolder.Text = "Create";
            this.m_buttonCreateFolder.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCreateFolder.TextOffset = 0;
            this.m_buttonCreateFolder.UseVisualStyleBackColor = false;
            this.m_buttonCreateFolder.Click += new System.EventHandler(this.OnCreate);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = (System.Drawing.Icon)(null);
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = (System.Drawing.Icon)(null);
            this.m_buttonCancel.IconMouseDown = (System.Drawing.Icon)(null);
            this.m_buttonCancel.IconMouseOver = (System.Drawing.Icon)(null);
            this.m_buttonCancel.Location = new System.Drawing.Point(144, 5);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(74, 74);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCancel.TabIndex = 0;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_labelCreateIn
            // 
            this.m_labelCreateIn.Location = new System.Drawing.Point(16, 8);
            this.m_labelCreateIn.Name = "m_labelCreateIn";
            this.m_labelCreateIn.Size = new System.Drawing.Size(192, 16);
            this.m_labelCreateIn.TabIndex = 0;
            this.m_labelCreateIn.Text = "Create in:";
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonCreateFolder);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 447);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(314, 84);
            this.m_panelBottom.TabIndex = 4;
            // 
            // m_projectFoldersTree
            // 
            this.m_projectFoldersTree.AllowDrop = true;
            this.m_projectFoldersTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); this.m_projectFoldersTree.BackColor = System.Drawing.SystemColors.ControlLightLight; this.m_projectFoldersTree.CurrentProjectsFolder = null; this.m_projectFoldersTree.Location = new System.Drawing.Point(16, 24); this.m_projectFoldersTree.MinimumSize = new System.Drawing.Size(160, 0); this.m_projectFoldersTree.Name = "m_projectFoldersTree"; this.m_projectFoldersTree.NewFolderName = "NewFolder"; this.m_projectFoldersTree.ShowNetworkProjects = true; this.m_projectFoldersTree.ShowToolbar = false; this.m_projectFoldersTree.Size = new System.Drawing.Size(282, 342); this.m_projectFoldersTree.TabIndex = 1; this.m_projectFoldersTree.AfterSelect += new System.EventHandler(this.OnAfterFolderSelected); 
            // 
            // NewProjectFolderForm
            // 
            this.AcceptButton = this.m_buttonCreateFolder;
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F); this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font; this.CancelButton = this.m_buttonCancel; this.ClientSize = new System.Drawing.Size(314, 531); this.Controls.Add(this.m_panelBottom); this.Controls.Add(this.m_labelCreateIn); this.Controls.Add(this.m_labelFolderNmae); this.Controls.Add(this.m_textBoxFolderName); this.Controls.Add(this.m_projectFoldersTree); this.Name = "NewProjectFolderForm"; this.Text = "New Project Folder"; this.Load += new System.EventHandler(this.OnFormLoad); this.m_panelBottom.ResumeLayout(false); this.ResumeLayout(false); this.PerformLayout();
        }

 
        private void OnCancel(object sender, EventArgs e)
        {
            _canProcessTreeSelectionChange = false;
            m_textBoxFolderName.Focus();
            Close();
        }

        private void OnCreate(object sender, EventArgs e)
        {
            if (ProcessCreate())
            {
                // A non-None result ends the modal loop; None on failure keeps the dialog open so
                // the user can correct the name.
                DialogResult = DialogResult.OK;
                Hide();
            }
            else
            {
                DialogResult = DialogResult.None;
            }
        }

        private bool ProcessCreate()
        {
            if (!TextValidator.IsValidFolderName(FolderName, false))
            {
                m_textBoxFolderName.Focus();
                m_textBoxFolderName.SelectAll();
                PritezaMessageBox.Show(this, ControlsStrings.INCORRECT_PROJECT_NAME, PritezaMessageBoxTypes.WARNING, false);
                return false;
            }

            // Network folders also need a server connection with write permission; a refusal stops
            // before anything is created.
            if (IsNetworkSelected() && !NetworkProjectOperation.CheckPermissionForModifyProject(this))
            {
                return false;
            }

            // Either branch joins the typed name to the tree's current folder; for example
            // "D:\Net\Team" and "Plans" give "D:\Net\Team\Plans".
            if (m_projectFoldersTree.CurrentProjectsFolder == Get.PritezaSettings.ProjectsPath)
            {
                _newFolderPath = System.IO.Path.Combine(Get.PritezaSettings.ProjectsPath, FolderName);
            }
            else
            {
                _newFolderPath = System.IO.Path.Combine(m_projectFoldersTree.CurrentProjectsFolder, FolderName);
            }

            if (System.IO.Directory.Exists(_newFolderPath))
            {
                PritezaMessageBox.Show(this, ControlsStrings.FOLDER_WITH_THE_SAME_NAME_ALREADY_EXISTS, PritezaMessageBoxTypes.WARNING, false);
                return false;
            }

            // client know is it network project or not, but also we need to handshake with server.
            if (IsNetworkSelected())
            {
                NetworkProjectOperation.AddProjectFolder(_newFolderPath);
            }

            System.IO.Directory.CreateDirectory(_newFolderPath);

            m_textBoxFolderName.Focus();
            // Stops reacting to tree selection, so nothing after a successful create changes the
            // stored path.
            _canProcessTreeSelectionChange = false;

            return true;
        }

        public string FolderName
        {
            get
            {
                return m_textBoxFolderName.Text;
            }
        }

        private void OnAfterFolderSelected(object sender, EventArgs e)
        {
            // Every selection clears the typed name, including selections made while loading.
            m_textBoxFolderName.Text = String.Empty;
            if (_canProcessTreeSelectionChange)
            {
                DocumentManager.CurrentFolderOfProjects = (string)m_projectFoldersTree.SelectedNode.Tag;
                _newFolderPath = (string)m_projectFoldersTree.SelectedNode.Tag;
            }
        }

        protected override void InitForm()
        {
            base.InitForm();

            m_buttonCreateFolder.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_projectFoldersTree.ShowToolbar     = false;     

            this.AcceptButton = m_buttonCreateFolder;
            this.CancelButton = m_buttonCancel;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            ReloadProjectTreeFolders();
        }

        private void ReloadProjectTreeFolders()
        {
            m_projectFoldersTree.RefreshTree();
            // Selection is restored before the flag is enabled, so this programmatic selection
            // does not write back into DocumentManager or the stored path.
            m_projectFoldersTree.SelectFolderByName(CurrentFolderName, CurrentFolderPath, NetworkProjectOperation.IsNetworkProject(CurrentFolderPath));
            _canProcessTreeSelectionChange = true;
        }

        private void OnFolderNameTextChanged(object sender, EventArgs e)
        {
        }

        protected override void OnFirstPaint()
        {
            base.OnFirstPaint();
            // Focusing and selecting the default name lets typing replace it at once.
            m_textBoxFolderName.Focus();
            m_textBoxFolderName.SelectAll();
        }

        private bool IsNetworkSelected()
        {
            // The branch is decided by the root node's display text: nodes under the network
            // projects root count as network. A node must be selected.
            TreeNode curNode = GetRootNode(m_projectFoldersTree.SelectedNode);

            return (curNode.Text == FrameworkStrings.NETWORK_PROJECTS);
        }

        /// <summary>
        /// Walks up parent links recursively until it reaches a node with no parent.
        /// </summary>
        private TreeNode GetRootNode(TreeNode node)
        {
            if (node.Parent == null)
            {
                return node;
            }

            return GetRootNode(node.Parent);
        }
    }
}
