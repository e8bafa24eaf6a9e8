#if OTHER_VERSION // another version of the form (its own control names); this version is ProjectBrowserForm.cs
using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.OnlineServices;
namespace Priteza.MiroTo.ProjectBrowser
{
    partial class ProjectBrowserForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelLeft = new System.Windows.Forms.Panel();
            this.m_tabControlLeft = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
            this.m_tabPageFolders = new System.Windows.Forms.TabPage();
            this.m_panelFoldersTop = new System.Windows.Forms.Panel();
            this.m_projectFoldersTree = new Priteza.MiroTo.ProjectBrowser.ProjectFoldersTree();
            this.m_splitterProjectFolders = new System.Windows.Forms.Splitter();
            this.m_panelFoldersBottom = new System.Windows.Forms.Panel();
            this.m_pictureBoxProjectPreview = new System.Windows.Forms.PictureBox();
            this.m_panelInfo = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_pictureBoxFileInfoProjectThumb = new System.Windows.Forms.PictureBox();
            this.m_labelFileInfoFileSizeValue = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelFileInfoTypeValue = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelFileInfoDateValue = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelFileInfoProjectNameValue = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelFileInfoImageValue = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelFileInfoDimensionsValue = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelFileInfoFileSize = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_linkLabelOpenFolder = new System.Windows.Forms.LinkLabel();
            this.m_labelFileInfoType = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelFileInfoProjectName = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelFileInfoImage = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelFileInfoDate = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelFileInfoDimensions = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_tabPageRecent = new System.Windows.Forms.TabPage();
            this.m_panelRight = new System.Windows.Forms.Panel();
            this.m_tabControlRight = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
            this.m_tabPageProjects = new System.Windows.Forms.TabPage();
            this.m_listViewProjects = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_contextMenuOperations = new System.Windows.Forms.ContextMenuStrip();
            this.m_menuItemCopy = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemPaste = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemCustomerInfo = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemImportFromArchive = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemExportToArchive = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemExportToArchiveAndSendByMail = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemPublishProjectToPriteZa360 = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemSendProjectToServer = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemDownloadProjects = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemExportToBeratungsCenter = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemMarkAsReadOnly = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemRename = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemDelete = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemCreateSanitaryLayouts = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_panelTopTools = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_textBoxSearchProject = new Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl();
            this.m_elementHostSpinner = new System.Windows.Forms.Integration.ElementHost();
            this.m_buttonZoomOut = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonZoomIn = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_splitterProjectsRight = new System.Windows.Forms.Splitter();
            this.m_panelProjectMedia = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_groupBoxProjectPictures = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_imageListViewProjectPictures = new Priteza.MiroTo.BasketBrowser.ImageListViewProjectMedia();
            this.m_contextMenuImageListViewPictures = new System.Windows.Forms.ContextMenuStrip();
            this.m_menuItemSaveAs = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemPrintPicture = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemPublish = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemPublishToYouTube = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemEmail = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemAddWatermark = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemOpenMediaFolder = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemDeleteMedia = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_splitterProjectMedia = new System.Windows.Forms.Splitter();
            this.m_groupBoxProjectVideo = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_imageListViewProjectVideo = new Priteza.MiroTo.BasketBrowser.ImageListViewProjectMedia();
            this.m_splitterVideoPanorama = new System.Windows.Forms.Splitter();
            this.m_groupBoxPanorama = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_imageListViewProjectPanorama = new Priteza.MiroTo.BasketBrowser.ImageListViewProjectMedia();
            this.m_tabPageMedia = new System.Windows.Forms.TabPage();
            this.m_pictureBoxPictures = new System.Windows.Forms.PictureBox();
            this.m_splitterMediaPreview = new System.Windows.Forms.Splitter();
            this.m_imageListViewAllMedia = new Priteza.MiroTo.BasketBrowser.ImageListViewProjectMedia();
            this.m_tabPagePriteza360 = new System.Windows.Forms.TabPage();
            this.m_webBrowserPriteza360 = new Priteza.MiroTo.OnlineServices.Priteza360ChromiumBrowser();
            this.m_panelBottomControls = new System.Windows.Forms.Panel();
            this.m_toolBarButtonSortMedia = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_contextMenuSortMedia = new System.Windows.Forms.ContextMenuStrip();
            this.m_menuItemSortNameMedia = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemSortDateMedia = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_toolBarButtonView = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_contextMenuView = new System.Windows.Forms.ContextMenuStrip();
            this.m_menuItemThumbnails = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemDetails = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemBoth = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_toolBarButtonSort = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_contextMenuSort = new System.Windows.Forms.ContextMenuStrip();
            this.m_menuItemSortName = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemSortDate = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_buttonFindProject = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonClose = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOpen = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonPublish = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonPublishToYoutube = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonAddWatermark = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonExportToBeratungsCenter = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonSendMediaByMail = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonSaveMediaAs = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonPrintPicture = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCustomerInfo = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonDeleteProject = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_splitterLeftRight = new System.Windows.Forms.Splitter();
            this.m_panelNoProjectsFound = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_labelNoProjectsFound = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_loadingSpinnerSearchingFiles = new WPFControls.Controls.LoadingSpinner();
            this.m_pageControlPanel = new System.Windows.Forms.Panel();
            this.m_tabControlCounter = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
            this.m_pageControlPanel.SuspendLayout();
            this.m_panelLeft.SuspendLayout();
            this.m_tabControlLeft.SuspendLayout();
            this.m_tabPageFolders.SuspendLayout();
            this.m_panelFoldersTop.SuspendLayout();
            this.m_panelFoldersBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxProjectPreview)).BeginInit();
            this.m_panelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFileInfoProjectThumb)).BeginInit();
            this.m_panelRight.SuspendLayout();
            this.m_tabControlRight.SuspendLayout();
            this.m_tabPageProjects.SuspendLayout();
            this.m_panelTopTools.SuspendLayout();
            this.m_panelProjectMedia.SuspendLayout();
            this.m_panelNoProjectsFound.SuspendLayout();
            this.m_groupBoxProjectPictures.SuspendLayout();
            this.m_groupBoxProjectVideo.SuspendLayout();
            this.m_groupBoxPanorama.SuspendLayout();
            this.m_tabPageMedia.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPictures)).BeginInit();
            this.m_tabPagePriteza360.SuspendLayout();
            this.m_panelBottomControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelLeft
            // 
            this.m_panelLeft.Controls.Add(this.m_tabControlLeft);
            this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panelLeft.Location = new System.Drawing.Point(4, 0);
            this.m_panelLeft.Name = "m_panelLeft";
            this.m_panelLeft.Size = new System.Drawing.Size(252, 687);
            this.m_panelLeft.TabIndex = 0;
            // 
            // m_tabControlLeft
            // 
            this.m_tabControlLeft.BackColorGradient = System.Drawing.Color.White;
            this.m_tabControlLeft.BackColorGradientSelected = System.Drawing.Color.White;
            this.m_tabControlLeft.BoldFont = false;
            this.m_tabControlLeft.Controls.Add(this.m_tabPageFolders);
            this.m_tabControlLeft.Controls.Add(this.m_tabPageRecent);
            this.m_tabControlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControlLeft.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.m_tabControlLeft.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_tabControlLeft.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.m_tabControlLeft.HotTrack = true;
            this.m_tabControlLeft.ItemSize = new System.Drawing.Size(300, 32);
            this.m_tabControlLeft.LeftActiveLine = false;
            this.m_tabControlLeft.LeftBorder = false;
            this.m_tabControlLeft.Location = new System.Drawing.Point(0, 0);
            this.m_tabControlLeft.Multiline = true;
            this.m_tabControlLeft.Name = "m_tabControlLeft";
            this.m_tabControlLeft.Padding = new System.Drawing.Point(166, 3);
            this.m_tabControlLeft.SelectedIndex = 0;
            this.m_tabControlLeft.Size = new System.Drawing.Size(252, 687);
            this.m_tabControlLeft.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.m_tabControlLeft.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Pad;
            this.m_tabControlLeft.TabIndex = 0;
            this.m_tabControlLeft.SelectedIndexChanged += new System.EventHandler(this.m_tabControlLeft_SelectedIndexChanged);
            // 
            // m_tabPageFolders
            // 
            this.m_tabPageFolders.Controls.Add(this.m_panelFoldersTop);
            this.m_tabPageFolders.Location = new System.Drawing.Point(4, 68);
            this.m_tabPageFolders.Name = "m_tabPageFolders";
            this.m_tabPageFolders.Size = new System.Drawing.Size(1141, 615);
            this.m_tabPageFolders.TabIndex = 0;
            this.m_tabPageFolders.Text = "Folders";
            // 
            // m_panelFoldersTop
            // 
            this.m_panelFoldersTop.Controls.Add(this.m_projectFoldersTree);
            this.m_panelFoldersTop.Controls.Add(this.m_splitterProjectFolders);
            this.m_panelFoldersTop.Controls.Add(this.m_panelFoldersBottom);
            this.m_panelFoldersTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelFoldersTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelFoldersTop.Name = "m_panelFoldersTop";
            this.m_panelFoldersTop.Size = new System.Drawing.Size(244, 615);
            this.m_panelFoldersTop.TabIndex = 2;
            // 
            // m_projectFoldersTree
            // 
            this.m_projectFoldersTree.AllowDrop = true;
            this.m_projectFoldersTree.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_projectFoldersTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_projectFoldersTree.CurrentProjectsFolder = null;
            this.m_projectFoldersTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_projectFoldersTree.Location = new System.Drawing.Point(0, 0);
            this.m_projectFoldersTree.MinimumSize = new System.Drawing.Size(240, 0);
            this.m_projectFoldersTree.Name = "m_projectFoldersTree";
            this.m_projectFoldersTree.NewFolderName = "NewFolder";
            this.m_projectFoldersTree.ShowNetworkProjects = true;
            this.m_projectFoldersTree.ShowOnlineProjects = false;
            this.m_projectFoldersTree.ShowToolbar = true;
            this.m_projectFoldersTree.Size = new System.Drawing.Size(244, 377);
            this.m_projectFoldersTree.TabIndex = 0;
            this.m_projectFoldersTree.AfterSelect += new System.EventHandler(this.m_projectFoldersTree_AfterSelect);
            this.m_projectFoldersTree.DeleteFolder += new System.EventHandler(this.DeleteFolder);
            this.m_projectFoldersTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_projectFoldersTree_DragDrop);
            this.m_projectFoldersTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_projectFoldersTree_DragEnter);
            this.m_projectFoldersTree.DragOver += new System.Windows.Forms.DragEventHandler(this.m_projectFoldersTree_DragOver);
            // 
            // m_splitterProjectFolders
            // 
            this.m_splitterProjectFolders.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_splitterProjectFolders.Location = new System.Drawing.Point(0, 377);
            this.m_splitterProjectFolders.Name = "m_splitterProjectFolders";
            this.m_splitterProjectFolders.Size = new System.Drawing.Size(244, 2);
            this.m_splitterProjectFolders.TabIndex = 1;
            this.m_splitterProjectFolders.TabStop = false;
            this.m_splitterProjectFolders.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.m_splitterProjectFolders_SplitterMoved);
            // 
            // m_panelFoldersBottom
            // 
            this.m_panelFoldersBottom.Controls.Add(this.m_pictureBoxProjectPreview);
            this.m_panelFoldersBottom.Controls.Add(this.m_panelInfo);
            this.m_panelFoldersBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelFoldersBottom.Location = new System.Drawing.Point(0, 381);
            this.m_panelFoldersBottom.Name = "m_panelFoldersBottom";
            this.m_panelFoldersBottom.Size = new System.Drawing.Size(244, 224);
            this.m_panelFoldersBottom.TabIndex = 1;
            // 
            // m_pictureBoxProjectPreview
            // 
            this.m_pictureBoxProjectPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pictureBoxProjectPreview.Location = new System.Drawing.Point(0, 0);
            this.m_pictureBoxProjectPreview.Name = "m_pictureBoxProjectPreview";
            this.m_pictureBoxProjectPreview.Size = new System.Drawing.Size(244, 224);
            this.m_pictureBoxProjectPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxProjectPreview.TabIndex = 1;
            this.m_pictureBoxProjectPreview.TabStop = false;
            // 
            // m_panelInfo
            // 
            this.m_panelInfo.Controls.Add(this.m_pictureBoxFileInfoProjectThumb);
            this.m_panelInfo.Controls.Add(this.m_labelFileInfoFileSizeValue);
            this.m_panelInfo.Controls.Add(this.m_labelFileInfoTypeValue);
            this.m_panelInfo.Controls.Add(this.m_labelFileInfoDateValue);
            this.m_panelInfo.Controls.Add(this.m_labelFileInfoProjectNameValue);
            this.m_panelInfo.Controls.Add(this.m_labelFileInfoImageValue);
            this.m_panelInfo.Controls.Add(this.m_labelFileInfoDimensionsValue);
            this.m_panelInfo.Controls.Add(this.m_labelFileInfoFileSize);
            this.m_panelInfo.Controls.Add(this.m_linkLabelOpenFolder);
            this.m_panelInfo.Controls.Add(this.m_labelFileInfoType);
            this.m_panelInfo.Controls.Add(this.m_labelFileInfoProjectName);
            this.m_panelInfo.Controls.Add(this.m_labelFileInfoImage);
            this.m_panelInfo.Controls.Add(this.m_labelFileInfoDate);
            this.m_panelInfo.Controls.Add(this.m_labelFileInfoDimensions);
            this.m_panelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelInfo.Location = new System.Drawing.Point(0, 0);
            this.m_panelInfo.MinimumSize = new System.Drawing.Size(244, 224);
            this.m_panelInfo.Name = "m_panelInfo";
            this.m_panelInfo.Size = new System.Drawing.Size(244, 224);
            this.m_panelInfo.TabIndex = 0;
            // 
            // m_pictureBoxFileInfoProjectThumb
            // 
            this.m_pictureBoxFileInfoProjectThumb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pictureBoxFileInfoProjectThumb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_pictureBoxFileInfoProjectThumb.BackColor = System.Drawing.Color.Transparent;
            this.m_pictureBoxFileInfoProjectThumb.Parent = m_panelInfo;
            this.m_pictureBoxFileInfoProjectThumb.Location = new System.Drawing.Point(0, 28);
            this.m_pictureBoxFileInfoProjectThumb.Name = "m_pictureBoxFileInfoProjectThumb";
            this.m_pictureBoxFileInfoProjectThumb.Size = new System.Drawing.Size(240, 67);
            this.m_pictureBoxFileInfoProjectThumb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxFileInfoProjectThumb.TabIndex = 4;
            this.m_pictureBoxFileInfoProjectThumb.TabStop = false;
            this.m_pictureBoxFileInfoProjectThumb.BringToFront();
            // 
            // m_labelFileInfoFileSizeValue
            // 
            this.m_labelFileInfoFileSizeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelFileInfoFileSizeValue.Location = new System.Drawing.Point(108, 178);
            this.m_labelFileInfoFileSizeValue.Name = "m_labelFileInfoFileSizeValue";
            this.m_labelFileInfoFileSizeValue.Size = new System.Drawing.Size(134, 13);
            this.m_labelFileInfoFileSizeValue.TabIndex = 11;
            this.m_labelFileInfoFileSizeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelFileInfoTypeValue
            // 
            this.m_labelFileInfoTypeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelFileInfoTypeValue.Location = new System.Drawing.Point(108, 159);
            this.m_labelFileInfoTypeValue.Name = "m_labelFileInfoTypeValue";
            this.m_labelFileInfoTypeValue.Size = new System.Drawing.Size(134, 13);
            this.m_labelFileInfoTypeValue.TabIndex = 9;
            this.m_labelFileInfoTypeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelFileInfoDateValue
            // 
            this.m_labelFileInfoDateValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelFileInfoDateValue.Location = new System.Drawing.Point(108, 140);
            this.m_labelFileInfoDateValue.Name = "m_labelFileInfoDateValue";
            this.m_labelFileInfoDateValue.Size = new System.Drawing.Size(134, 13);
            this.m_labelFileInfoDateValue.TabIndex = 7;
            this.m_labelFileInfoDateValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelFileInfoProjectNameValue
            // 
            this.m_labelFileInfoProjectNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelFileInfoProjectNameValue.Location = new System.Drawing.Point(108, 10);
            this.m_labelFileInfoProjectNameValue.Name = "m_labelFileInfoProjectNameValue";
            this.m_labelFileInfoProjectNameValue.AutoEllipsis = true;
            this.m_labelFileInfoProjectNameValue.Size = new System.Drawing.Size(134, 13);
            this.m_labelFileInfoProjectNameValue.TabIndex = 1;
            this.m_labelFileInfoProjectNameValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelFileInfoImageValue
            // 
            this.m_labelFileInfoImageValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelFileInfoImageValue.Location = new System.Drawing.Point(108, 102);
            this.m_labelFileInfoImageValue.Name = "m_labelFileInfoImageValue";
            this.m_labelFileInfoImageValue.Size = new System.Drawing.Size(134, 13);
            this.m_labelFileInfoImageValue.TabIndex = 3;
            this.m_labelFileInfoImageValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelFileInfoDimensionsValue
            // 
            this.m_labelFileInfoDimensionsValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelFileInfoDimensionsValue.Location = new System.Drawing.Point(108, 121);
            this.m_labelFileInfoDimensionsValue.Name = "m_labelFileInfoDimensionsValue";
            this.m_labelFileInfoDimensionsValue.Size = new System.Drawing.Size(134, 13);
            this.m_labelFileInfoDimensionsValue.TabIndex = 5;
            this.m_labelFileInfoDimensionsValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelFileInfoFileSize
            // 
            this.m_labelFileInfoFileSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelFileInfoFileSize.Location = new System.Drawing.Point(8, 178);
            this.m_labelFileInfoFileSize.Name = "m_labelFileInfoFileSize";
            this.m_labelFileInfoFileSize.Size = new System.Drawing.Size(98, 13);
            this.m_labelFileInfoFileSize.TabIndex = 10;
            this.m_labelFileInfoFileSize.Text = "File Size:";
            this.m_labelFileInfoFileSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_linkLabelOpenFolder
            // 
            this.m_linkLabelOpenFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_linkLabelOpenFolder.Location = new System.Drawing.Point(-1, 194);
            this.m_linkLabelOpenFolder.Name = "m_linkLabelOpenFolder";
            this.m_linkLabelOpenFolder.Size = new System.Drawing.Size(245, 23);
            this.m_linkLabelOpenFolder.TabIndex = 12;
            this.m_linkLabelOpenFolder.TabStop = true;
            this.m_linkLabelOpenFolder.Text = "Open Containing Folder";
            this.m_linkLabelOpenFolder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_linkLabelOpenFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OpenContainingProject);
            // 
            // m_labelFileInfoType
            // 
            this.m_labelFileInfoType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelFileInfoType.Location = new System.Drawing.Point(8, 159);
            this.m_labelFileInfoType.Name = "m_labelFileInfoType";
            this.m_labelFileInfoType.Size = new System.Drawing.Size(98, 13);
            this.m_labelFileInfoType.TabIndex = 8;
            this.m_labelFileInfoType.Text = "Type:";
            this.m_labelFileInfoType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelFileInfoProjectName
            // 
            this.m_labelFileInfoProjectName.Location = new System.Drawing.Point(8, 10);
            this.m_labelFileInfoProjectName.Name = "m_labelFileInfoProjectName";
            this.m_labelFileInfoProjectName.Size = new System.Drawing.Size(98, 13);
            this.m_labelFileInfoProjectName.TabIndex = 0;
            this.m_labelFileInfoProjectName.Text = "Project:";
            this.m_labelFileInfoProjectName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelFileInfoImage
            // 
            this.m_labelFileInfoImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelFileInfoImage.Location = new System.Drawing.Point(8, 102);
            this.m_labelFileInfoImage.Name = "m_labelFileInfoImage";
            this.m_labelFileInfoImage.Size = new System.Drawing.Size(98, 13);
            this.m_labelFileInfoImage.TabIndex = 2;
            this.m_labelFileInfoImage.Text = "File Name:";
            this.m_labelFileInfoImage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelFileInfoDate
            // 
            this.m_labelFileInfoDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelFileInfoDate.Location = new System.Drawing.Point(8, 140);
            this.m_labelFileInfoDate.Name = "m_labelFileInfoDate";
            this.m_labelFileInfoDate.Size = new System.Drawing.Size(98, 13);
            this.m_labelFileInfoDate.TabIndex = 6;
            this.m_labelFileInfoDate.Text = "Date:";
            this.m_labelFileInfoDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelFileInfoDimensions
            // 
            this.m_labelFileInfoDimensions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelFileInfoDimensions.Location = new System.Drawing.Point(8, 121);
            this.m_labelFileInfoDimensions.Name = "m_labelFileInfoDimensions";
            this.m_labelFileInfoDimensions.Size = new System.Drawing.Size(98, 13);
            this.m_labelFileInfoDimensions.TabIndex = 4;
            this.m_labelFileInfoDimensions.Text = "Dimensions:";
            this.m_labelFileInfoDimensions.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_tabPageRecent
            // 
            this.m_tabPageRecent.Location = new System.Drawing.Point(4, 68);
            this.m_tabPageRecent.Name = "m_tabPageRecent";
            this.m_tabPageRecent.Size = new System.Drawing.Size(244, 615);
            this.m_tabPageRecent.TabIndex = 1;
            this.m_tabPageRecent.Text = "Recent";
            // 
            // m_panelRight
            // 
            this.m_panelRight.Controls.Add(this.m_tabControlRight);
            this.m_panelRight.Controls.Add(this.m_panelBottomControls);
            this.m_panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelRight.Location = new System.Drawing.Point(260, 0);
            this.m_panelRight.Name = "m_panelRight";
            this.m_panelRight.Size = new System.Drawing.Size(1149, 687);
            this.m_panelRight.TabIndex = 1;
            // 
            // m_tabControlRight
            // 
            this.m_tabControlRight.BackColorGradient = System.Drawing.Color.White;
            this.m_tabControlRight.BackColorGradientSelected = System.Drawing.Color.White;
            this.m_tabControlRight.BoldFont = false;
            this.m_tabControlRight.Controls.Add(this.m_tabPageProjects);
            this.m_tabControlRight.Controls.Add(this.m_tabPageMedia);
            this.m_tabControlRight.Controls.Add(this.m_tabPagePriteza360);
            this.m_tabControlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControlRight.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.m_tabControlRight.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_tabControlRight.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.m_tabControlRight.HotTrack = true;
            this.m_tabControlRight.ItemSize = new System.Drawing.Size(144, 40);
            this.m_tabControlRight.LeftActiveLine = false;
            this.m_tabControlRight.LeftBorder = false;
            this.m_tabControlRight.Location = new System.Drawing.Point(0, 0);
            this.m_tabControlRight.Name = "m_tabControlRight";
            this.m_tabControlRight.SelectedIndex = 0;
            this.m_tabControlRight.Size = new System.Drawing.Size(1149, 605);
            this.m_tabControlRight.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.m_tabControlRight.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Pad;
            this.m_tabControlRight.TabIndex = 0;
            this.m_tabControlRight.SelectedIndexChanged += new System.EventHandler(this.m_tabControlRight_SelectedIndexChanged);
            // 
            // m_tabPageProjects
            // 
            this.m_tabPageProjects.Controls.Add(this.m_listViewProjects);
            this.m_tabPageProjects.Controls.Add(this.m_pageControlPanel);
            this.m_tabPageProjects.Controls.Add(this.m_panelTopTools);
            this.m_tabPageProjects.Controls.Add(this.m_splitterProjectsRight);
            this.m_tabPageProjects.Controls.Add(this.m_panelProjectMedia);
            this.m_tabPageProjects.Controls.Add(this.m_panelNoProjectsFound);
            this.m_tabPageProjects.Location = new System.Drawing.Point(4, 44);
            this.m_tabPageProjects.Name = "m_tabPageProjects";
            this.m_tabPageProjects.Size = new System.Drawing.Size(1141, 557);
            this.m_tabPageProjects.TabIndex = 0;
            this.m_tabPageProjects.Text = "Projects";
            // 
            // m_panelNoProjectsFound
            // 
            this.m_panelNoProjectsFound.Controls.Add(this.m_labelNoProjectsFound);
            this.m_panelNoProjectsFound.AllowDrop = false;
            this.m_panelNoProjectsFound.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelNoProjectsFound.Location = new System.Drawing.Point(0, 30);
            this.m_panelNoProjectsFound.Name = "m_panelNoProjectsFound";
            this.m_panelNoProjectsFound.Size = new System.Drawing.Size(943, 527);
            this.m_panelNoProjectsFound.TabStop = false;
            this.m_panelNoProjectsFound.Visible = false;
            // 
            // m_labelNoProjectsFound
            //
            this.m_labelNoProjectsFound.AllowDrop = false;
            this.m_labelNoProjectsFound.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_labelNoProjectsFound.Location = new System.Drawing.Point(0, 30);
            this.m_labelNoProjectsFound.Name = "m_labelNoProjectsFound";
            this.m_labelNoProjectsFound.Size = new System.Drawing.Size(500, 527);
            this.m_labelNoProjectsFound.Text = "No Projects Found";
            this.m_labelNoProjectsFound.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_labelNoProjectsFound.TabStop = false;
            this.m_labelNoProjectsFound.Visible = true;
            // 
            // m_listViewProjects
            //
            this.m_listViewProjects.AllowDrop = true;
            this.m_listViewProjects.AutoScroll = true;
            this.m_listViewProjects.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listViewProjects.ContextMenuStrip = this.m_contextMenuOperations;
            this.m_listViewProjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewProjects.HideSelectionAdvanced = true;
            this.m_listViewProjects.Location = new System.Drawing.Point(0, 30);
            this.m_listViewProjects.NAImg = null;
            this.m_listViewProjects.Name = "m_listViewProjects";
            this.m_listViewProjects.Size = new System.Drawing.Size(943, 503);
            this.m_listViewProjects.TabIndex = 0;
            this.m_listViewProjects.MultiSelect = true;
            this.m_listViewProjects.DoubleClick += new System.EventHandler(this.m_listViewProjects_DoubleClick);
            this.m_listViewProjects.SelectedIndexChanged += new System.EventHandler(this.m_listViewProjects_SelectedIndexChanged);
            this.m_listViewProjects.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_listViewProjects_DragDrop);
            this.m_listViewProjects.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_listViewProjects_DragEnter);
            this.m_listViewProjects.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProjectBrowserForm_MouseDown);
            this.m_listViewProjects.ZoomChanged += new System.Action(this.SaveProjectsSize);
            this.m_listViewProjects.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.m_listViewProjects_ItemDrag);
            // 
            // m_pageControlPanel
            // 
            this.m_pageControlPanel.BackColor = System.Drawing.Color.LightGray;
            this.m_pageControlPanel.Controls.Add(this.m_tabControlCounter);
            this.m_pageControlPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_pageControlPanel.Location = new System.Drawing.Point(0, 533);
            this.m_pageControlPanel.Name = "m_pageControlPanel";
            this.m_pageControlPanel.Size = new System.Drawing.Size(943, 24);
            this.m_pageControlPanel.TabIndex = 19;
            // 
            // m_tabControlCounter
            // 
            this.m_tabControlCounter.ActiveBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_tabControlCounter.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.m_tabControlCounter.BackColorGradient = System.Drawing.Color.White;
            this.m_tabControlCounter.BackColorGradientSelected = System.Drawing.Color.White;
            this.m_tabControlCounter.BoldFont = false;
            this.m_tabControlCounter.ControlColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_tabControlCounter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_tabControlCounter.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.m_tabControlCounter.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_tabControlCounter.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.m_tabControlCounter.HotTrack = true;
            this.m_tabControlCounter.ItemSize = new System.Drawing.Size(70, 25);
            this.m_tabControlCounter.LeftActiveLine = false;
            this.m_tabControlCounter.LeftBorder = false;
            this.m_tabControlCounter.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
            this.m_tabControlCounter.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.m_tabControlCounter.Location = new System.Drawing.Point(0, 0);
            this.m_tabControlCounter.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_tabControlCounter.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.m_tabControlCounter.Name = "m_tabControlCounter";
            this.m_tabControlCounter.SelectedIndex = 0;
            this.m_tabControlCounter.Size = new System.Drawing.Size(943, 24);
            this.m_tabControlCounter.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.m_tabControlCounter.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Pad;
            this.m_tabControlCounter.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_tabControlCounter.TabIndex = 0;
            this.m_tabControlCounter.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_tabControlCounter.Visible = true;
            this.m_tabControlCounter.SelectedIndexChanged += new System.EventHandler(this.m_tabControlCounter_SelectedIndexChanged);
            // 
            // m_contextMenuOperations
            // 
            this.m_contextMenuOperations.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemCopy,
            this.m_menuItemPaste,
            this.toolStripSeparator4,
            this.m_menuItemCustomerInfo,
            this.toolStripSeparator3,
            this.m_menuItemImportFromArchive,
            this.m_menuItemExportToArchive,
            this.m_menuItemExportToArchiveAndSendByMail,
            this.m_menuItemPublishProjectToPriteZa360,
            this.m_menuItemSendProjectToServer,
            this.m_menuItemDownloadProjects,
            this.toolStripSeparator1,
            this.m_menuItemMarkAsReadOnly,
            this.m_menuItemRename,
            this.m_menuItemDelete,
            this.toolStripSeparator2,
            this.m_menuItemCreateSanitaryLayouts});
            this.m_contextMenuOperations.Name = "m_contextMenuOperations";
            this.m_contextMenuOperations.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuOperations_Opening);
            // 
            // m_menuItemCopy
            // 
            this.m_menuItemCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.m_menuItemCopy.Name = "m_menuItemCopy";
            this.m_menuItemCopy.Text = "Copy";
            this.m_menuItemCopy.Click += new System.EventHandler(this.m_menuItemCopy_Click);
            // 
            // m_menuItemPaste
            // 
            this.m_menuItemPaste.Name = "m_menuItemPaste";
            this.m_menuItemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.m_menuItemPaste.Text = "Paste";
            this.m_menuItemPaste.Click += new System.EventHandler(this.m_menuItemPaste_Click);
            // 
            // m_menuItemCustomerInfo
            // 
            this.m_menuItemCustomerInfo.Name = "m_menuItemCustomerInfo";
            this.m_menuItemCustomerInfo.Text = "Project Information...";
            this.m_menuItemCustomerInfo.Click += new System.EventHandler(this.m_menuItemCustomerInfo_Click);
            // 
            // m_menuItemImportFromArchive
            // 
            this.m_menuItemImportFromArchive.Name = "m_menuItemImportFromArchive";
            this.m_menuItemImportFromArchive.Text = "Import from archive...";
            this.m_menuItemImportFromArchive.Click += new System.EventHandler(this.m_menuItemImportFromArchive_Click);
            // 
            // m_menuItemExportToArchive
            // 
            this.m_menuItemExportToArchive.Name = "m_menuItemExportToArchive";
            this.m_menuItemExportToArchive.Text = "Export to archive...";
            this.m_menuItemExportToArchive.Click += new System.EventHandler(this.m_menuItemExportToArchive_Click);
            // 
            // m_menuItemExportToArchiveAndSendByMail
            // 
            this.m_menuItemExportToArchiveAndSendByMail.Name = "m_menuItemExportToArchiveAndSendByMail";
            this.m_menuItemExportToArchiveAndSendByMail.Text = "Export to archive and send by mail...";
            this.m_menuItemExportToArchiveAndSendByMail.Click += new System.EventHandler(this.m_menuItemExportToArchiveAndSendByMail_Click);
            // 
            // m_menuItemPublishProjectToPriteZa360
            // 
            this.m_menuItemPublishProjectToPriteZa360.Name = "m_menuItemPublishProjectToPriteZa360";
            this.m_menuItemPublishProjectToPriteZa360.Text = "Publish to PriteZa 360";
            this.m_menuItemPublishProjectToPriteZa360.Click += new System.EventHandler(this.m_menuItemPublishProjectToPriteZa360_Click);
            // 
            // m_menuItemSendProjectToServer
            // 
            this.m_menuItemSendProjectToServer.Name = "m_menuItemSendProjectToServer";
            this.m_menuItemSendProjectToServer.Text = "Share";
            this.m_menuItemSendProjectToServer.Click += new System.EventHandler(this.m_menuItemSendProjectToServer_Click);
            // 
            // m_menuItemDownloadProjects
            // 
            this.m_menuItemDownloadProjects.Name = "m_menuItemDownloadProjects";
            this.m_menuItemDownloadProjects.Text = "Download project";
            this.m_menuItemDownloadProjects.Click += new System.EventHandler(this.m_menuItemDownloadProjects_Click);
            // 
            // m_menuItemMarkAsReadOnly
            // 
            this.m_menuItemMarkAsReadOnly.Name = "m_menuItemMarkAsReadOnly";
            this.m_menuItemMarkAsReadOnly.Text = "Mark as read-only";
            this.m_menuItemMarkAsReadOnly.Click += new System.EventHandler(this.m_menuItemMarkAsReadOnly_Click);
            // 
            // m_menuItemRename
            // 
            this.m_menuItemRename.Name = "m_menuItemRename";
            this.m_menuItemRename.Text = "Rename";
            this.m_menuItemRename.Click += new System.EventHandler(this.m_menuItemRename_Click);
            // 
            // m_menuItemDelete
            // 
            this.m_menuItemDelete.Name = "m_menuItemDelete";
            this.m_menuItemDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.m_menuItemDelete.Text = "Delete";
            this.m_menuItemDelete.Click += new System.EventHandler(this.DeleteActiveItems);
            // 
            // m_menuItemCreateSanitaryLayouts
            // 
            this.m_menuItemCreateSanitaryLayouts.Name = "m_menuItemCreateSanitaryLayouts";
            this.m_menuItemCreateSanitaryLayouts.Text = "Create Sanitary layouts...";
            this.m_menuItemCreateSanitaryLayouts.Click += new System.EventHandler(this.CreateSanitaryLayouts);            
            // 
            // m_menuItemExportToBeratungsCenter
            //
            this.m_menuItemExportToBeratungsCenter.Name = "m_menuItemExportToBeratungsCenter";
            this.m_menuItemExportToBeratungsCenter.Text = "Export in Beratungscenter...";
            this.m_menuItemExportToBeratungsCenter.Click += new System.EventHandler(this.m_menuItemExportToBeratungsCenter_Click);
            // 
            // m_panelTopTools
            // 
            this.m_panelTopTools.Controls.Add(this.m_textBoxSearchProject);
            this.m_panelTopTools.Controls.Add(this.m_elementHostSpinner);
            this.m_panelTopTools.Controls.Add(this.m_buttonZoomOut);
            this.m_panelTopTools.Controls.Add(this.m_buttonZoomIn);
            this.m_panelTopTools.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTopTools.Location = new System.Drawing.Point(0, 0);
            this.m_panelTopTools.Name = "m_panelTopTools";
            this.m_panelTopTools.Size = new System.Drawing.Size(943, 64);
            this.m_panelTopTools.TabIndex = 5;
            // 
            // m_buttonZoomOut
            // 
            this.m_buttonZoomOut.AdvancedMode = false;
            this.m_buttonZoomOut.AutoCheck = false;
            this.m_buttonZoomOut.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonZoomOut.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZoomOut.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonZoomOut.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonZoomOut.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZoomOut.Checked = false;
            this.m_buttonZoomOut.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoomOut.Description = "";
            this.m_buttonZoomOut.DisabledIcon = null;
            this.m_buttonZoomOut.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonZoomOut.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoomOut.Icon = null;
            this.m_buttonZoomOut.IconMouseDown = null;
            this.m_buttonZoomOut.IconMouseOver = null;
            this.m_buttonZoomOut.Location = new System.Drawing.Point(883, 0);
            this.m_buttonZoomOut.Name = "m_buttonZoomOut";
            this.m_buttonZoomOut.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZoomOut.ShowDialogIndicator = false;
            this.m_buttonZoomOut.ShowSettingsIndicator = false;
            this.m_buttonZoomOut.Size = new System.Drawing.Size(80, 64);
            this.m_buttonZoomOut.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonZoomOut.TabIndex = 4;
            this.m_buttonZoomOut.Text = "Zoom Out";
            this.m_buttonZoomOut.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonZoomOut.TextOffset = 0;
            this.m_buttonZoomOut.UseVisualStyleBackColor = false;
            this.m_buttonZoomOut.Click += new System.EventHandler(this.ZoomOutProjectsList);
            // 
            // m_buttonZoomIn
            // 
            this.m_buttonZoomIn.AdvancedMode = false;
            this.m_buttonZoomIn.AutoCheck = false;
            this.m_buttonZoomIn.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonZoomIn.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZoomIn.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonZoomIn.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonZoomIn.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZoomIn.Checked = false;
            this.m_buttonZoomIn.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoomIn.Description = "";
            this.m_buttonZoomIn.DisabledIcon = null;
            this.m_buttonZoomIn.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonZoomIn.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoomIn.Icon = null;
            this.m_buttonZoomIn.IconMouseDown = null;
            this.m_buttonZoomIn.IconMouseOver = null;
            this.m_buttonZoomIn.Location = new System.Drawing.Point(913, 0);
            this.m_buttonZoomIn.Name = "m_buttonZoomIn";
            this.m_buttonZoomIn.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZoomIn.ShowDialogIndicator = false;
            this.m_buttonZoomIn.ShowSettingsIndicator = false;
            this.m_buttonZoomIn.Size = new System.Drawing.Size(80, 64);
            this.m_buttonZoomIn.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonZoomIn.TabIndex = 3;
            this.m_buttonZoomIn.Text = "Zoom In";
            this.m_buttonZoomIn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonZoomIn.TextOffset = 0;
            this.m_buttonZoomIn.UseVisualStyleBackColor = false;
            this.m_buttonZoomIn.Click += new System.EventHandler(this.ZoomInProjectsList);
            // 
            // m_splitterProjectsRight
            // 
            this.m_splitterProjectsRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_splitterProjectsRight.Location = new System.Drawing.Point(943, 0);
            this.m_splitterProjectsRight.Margin = new System.Windows.Forms.Padding(0);
            this.m_splitterProjectsRight.MinExtra = 160;
            this.m_splitterProjectsRight.MinSize = 160;
            this.m_splitterProjectsRight.Name = "m_splitterProjectsRight";
            this.m_splitterProjectsRight.Size = new System.Drawing.Size(2, 557);
            this.m_splitterProjectsRight.TabIndex = 1;
            this.m_splitterProjectsRight.TabStop = false;
            this.m_splitterProjectsRight.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.m_splitterProjectsRight_SplitterMoved);
            // 
            // m_panelProjectMedia
            // 
            this.m_panelProjectMedia.Advanced3DBorder = false;
            this.m_panelProjectMedia.BackColorGradient = System.Drawing.Color.White;
            this.m_panelProjectMedia.BottomBorder = false;
            this.m_panelProjectMedia.Controls.Add(this.m_groupBoxProjectPictures);
            this.m_panelProjectMedia.Controls.Add(this.m_splitterProjectMedia);
            this.m_panelProjectMedia.Controls.Add(this.m_groupBoxProjectVideo);
            this.m_panelProjectMedia.Controls.Add(this.m_splitterVideoPanorama);
            this.m_panelProjectMedia.Controls.Add(this.m_groupBoxPanorama);
            this.m_panelProjectMedia.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelProjectMedia.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_panelProjectMedia.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelProjectMedia.IgnoreSkin = false;
            this.m_panelProjectMedia.IsCurrent = false;
            this.m_panelProjectMedia.Location = new System.Drawing.Point(947, 0);
            this.m_panelProjectMedia.Name = "m_panelProjectMedia";
            this.m_panelProjectMedia.NeedPaintDeepness = false;
            this.m_panelProjectMedia.Size = new System.Drawing.Size(194, 557);
            this.m_panelProjectMedia.TabIndex = 2;
            this.m_panelProjectMedia.TopBorder = false;
            this.m_panelProjectMedia.UseGradient = false;
            // 
            // m_groupBoxProjectPictures
            // 
            this.m_groupBoxProjectPictures.BoldHeader = true;
            this.m_groupBoxProjectPictures.BottomBorderImage = null;
            this.m_groupBoxProjectPictures.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxProjectPictures.Controls.Add(this.m_imageListViewProjectPictures);
            this.m_groupBoxProjectPictures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupBoxProjectPictures.DrawLeftLine = false;
            this.m_groupBoxProjectPictures.Location = new System.Drawing.Point(0, 0);
            this.m_groupBoxProjectPictures.Name = "m_groupBoxProjectPictures";
            this.m_groupBoxProjectPictures.Size = new System.Drawing.Size(194, 93);
            this.m_groupBoxProjectPictures.TabIndex = 0;
            this.m_groupBoxProjectPictures.TabStop = false;
            this.m_groupBoxProjectPictures.Text = "Pictures";
            this.m_groupBoxProjectPictures.TextLocationX = 16;
            this.m_groupBoxProjectPictures.TopBorderImage = null;
            this.m_groupBoxProjectPictures.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            // 
            // m_imageListViewProjectPictures
            // 
            this.m_imageListViewProjectPictures.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_imageListViewProjectPictures.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_imageListViewProjectPictures.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_imageListViewProjectPictures.ContextMenuStrip = this.m_contextMenuImageListViewPictures;
            this.m_imageListViewProjectPictures.Location = new System.Drawing.Point(6, 40);
            this.m_imageListViewProjectPictures.Name = "m_imageListViewProjectPictures";
            this.m_imageListViewProjectPictures.Size = new System.Drawing.Size(188, 39);
            this.m_imageListViewProjectPictures.TabIndex = 0;
            this.m_imageListViewProjectPictures.SelectedIndexChanged += new System.EventHandler(this.m_imageListViewProjectPictures_SelectedIndexChanged);
            this.m_imageListViewProjectPictures.DoubleClick += new System.EventHandler(this.m_imageListViewProjectPictures_DoubleClick);
            // 
            // m_contextMenuImageListViewPictures
            // 
            this.m_contextMenuImageListViewPictures.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemSaveAs,
            this.m_menuItemPrintPicture,
            this.toolStripSeparator13,
            this.m_menuItemPublish,
            this.m_menuItemExportToBeratungsCenter,
            this.m_menuItemPublishToYouTube,
            this.m_menuItemEmail,
            this.m_menuItemAddWatermark,
            this.toolStripSeparator14,
            this.m_menuItemOpenMediaFolder,
            this.toolStripSeparator11,
            this.m_menuItemDeleteMedia});
            this.m_contextMenuImageListViewPictures.Name = "m_contextMenuImageListViewPictures";
            this.m_contextMenuImageListViewPictures.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuImageListViewPictures_Opening);
            // 
            // m_menuItemSaveAs
            // 
            this.m_menuItemSaveAs.Name = "m_menuItemSaveAs";
            this.m_menuItemSaveAs.Text = "Save As...";
            this.m_menuItemSaveAs.Click += new System.EventHandler(this.SaveSelectedPicturesAs);            
            // 
            // m_menuItemPrintPicture
            // 
            this.m_menuItemPrintPicture.Name = "m_menuItemPrintPicture";
            this.m_menuItemPrintPicture.Text = "Print Picture...";
            this.m_menuItemPrintPicture.Click += new System.EventHandler(this.PrintActivePicture);
            // 
            // m_menuItemPublish
            // 
            this.m_menuItemPublish.Name = "m_menuItemPublish";
            this.m_menuItemPublish.Text = "Publish to PriteZa 360";
            this.m_menuItemPublish.Click += new System.EventHandler(this.PublishSelectedPictures);
            // 
            // m_menuItemPublishToYouTube
            // 
            this.m_menuItemPublishToYouTube.Name = "m_menuItemPublishToYouTube";
            this.m_menuItemPublishToYouTube.Text = "Publish to YouTube";
            this.m_menuItemPublishToYouTube.Click += new System.EventHandler(this.m_menuItemPublishToYouTube_Click);
            // 
            // m_menuItemEmail
            // 
            this.m_menuItemEmail.Name = "m_menuItemEmail";
            this.m_menuItemEmail.Text = "Send by E-Mail...";
            this.m_menuItemEmail.Click += new System.EventHandler(this.SendMediaByMail);
            // 
            // m_menuItemAddWatermark
            // 
            this.m_menuItemAddWatermark.Name = "m_menuItemAddWatermark";
            this.m_menuItemAddWatermark.Text = "Add Watermark...";
            this.m_menuItemAddWatermark.Click += new System.EventHandler(this.m_menuItemAddWatermark_Click);
            // 
            // m_menuItemOpenMediaFolder
            // 
            this.m_menuItemOpenMediaFolder.Name = "m_menuItemOpenMediaFolder";
            this.m_menuItemOpenMediaFolder.Text = "Open containing folder";
            this.m_menuItemOpenMediaFolder.Click += new System.EventHandler(this.OpenMediaFolder);
            // 
            // m_menuItemDeleteMedia
            // 
            this.m_menuItemDeleteMedia.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.m_menuItemDeleteMedia.Name = "m_menuItemDeleteMedia";
            this.m_menuItemDeleteMedia.Text = "Delete";
            this.m_menuItemDeleteMedia.Click += new System.EventHandler(this.DeleteActiveMedia);
            // 
            // m_splitterProjectMedia
            // 
            this.m_splitterProjectMedia.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_splitterProjectMedia.Location = new System.Drawing.Point(0, 93);
            this.m_splitterProjectMedia.Name = "m_splitterProjectMedia";
            this.m_splitterProjectMedia.Size = new System.Drawing.Size(194, 2);
            this.m_splitterProjectMedia.TabIndex = 1;
            this.m_splitterProjectMedia.TabStop = false;
            // 
            // m_groupBoxProjectVideo
            // 
            this.m_groupBoxProjectVideo.BoldHeader = true;
            this.m_groupBoxProjectVideo.BottomBorderImage = null;
            this.m_groupBoxProjectVideo.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxProjectVideo.Controls.Add(this.m_imageListViewProjectVideo);
            this.m_groupBoxProjectVideo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_groupBoxProjectVideo.DrawLeftLine = false;
            this.m_groupBoxProjectVideo.Location = new System.Drawing.Point(0, 97);
            this.m_groupBoxProjectVideo.Name = "m_groupBoxProjectVideo";
            this.m_groupBoxProjectVideo.Size = new System.Drawing.Size(194, 228);
            this.m_groupBoxProjectVideo.TabIndex = 2;
            this.m_groupBoxProjectVideo.TabStop = false;
            this.m_groupBoxProjectVideo.Text = "Video";
            this.m_groupBoxProjectVideo.TextLocationX = 16;
            this.m_groupBoxProjectVideo.TopBorderImage = null;
            this.m_groupBoxProjectVideo.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            // 
            // m_imageListViewProjectVideo
            // 
            this.m_imageListViewProjectVideo.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_imageListViewProjectVideo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_imageListViewProjectVideo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_imageListViewProjectVideo.ContextMenuStrip = this.m_contextMenuImageListViewPictures;
            this.m_imageListViewProjectVideo.Location = new System.Drawing.Point(6, 40);
            this.m_imageListViewProjectVideo.Name = "m_imageListViewProjectVideo";
            this.m_imageListViewProjectVideo.Size = new System.Drawing.Size(188, 174);
            this.m_imageListViewProjectVideo.TabIndex = 0;
            this.m_imageListViewProjectVideo.DoubleClick += new System.EventHandler(this.m_imageListViewProjectVideo_DoubleClick);
            // 
            // m_splitterVideoPanorama
            // 
            this.m_splitterVideoPanorama.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_splitterVideoPanorama.Location = new System.Drawing.Point(0, 325);
            this.m_splitterVideoPanorama.Name = "m_splitterVideoPanorama";
            this.m_splitterVideoPanorama.Size = new System.Drawing.Size(194, 2);
            this.m_splitterVideoPanorama.TabIndex = 3;
            this.m_splitterVideoPanorama.TabStop = false;
            // 
            // m_groupBoxPanorama
            // 
            this.m_groupBoxPanorama.BoldHeader = true;
            this.m_groupBoxPanorama.BottomBorderImage = null;
            this.m_groupBoxPanorama.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxPanorama.Controls.Add(this.m_imageListViewProjectPanorama);
            this.m_groupBoxPanorama.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_groupBoxPanorama.DrawLeftLine = false;
            this.m_groupBoxPanorama.Location = new System.Drawing.Point(0, 329);
            this.m_groupBoxPanorama.Name = "m_groupBoxPanorama";
            this.m_groupBoxPanorama.Size = new System.Drawing.Size(194, 228);
            this.m_groupBoxPanorama.TabIndex = 4;
            this.m_groupBoxPanorama.TabStop = false;
            this.m_groupBoxPanorama.Text = "Panorama";
            this.m_groupBoxPanorama.TextLocationX = 16;
            this.m_groupBoxPanorama.TopBorderImage = null;
            this.m_groupBoxPanorama.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            // 
            // m_imageListViewProjectPanorama
            // 
            this.m_imageListViewProjectPanorama.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_imageListViewProjectPanorama.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_imageListViewProjectPanorama.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_imageListViewProjectPanorama.ContextMenuStrip = this.m_contextMenuImageListViewPictures;
            this.m_imageListViewProjectPanorama.Location = new System.Drawing.Point(6, 40);
            this.m_imageListViewProjectPanorama.Name = "m_imageListViewProjectPanorama";
            this.m_imageListViewProjectPanorama.Size = new System.Drawing.Size(188, 188);
            this.m_imageListViewProjectPanorama.TabIndex = 0;
            this.m_imageListViewProjectPanorama.DoubleClick += new System.EventHandler(this.m_imageListViewProjectPanorama_DoubleClick);
            // 
            // m_tabPageMedia
            // 
            this.m_tabPageMedia.Controls.Add(this.m_pictureBoxPictures);
            this.m_tabPageMedia.Controls.Add(this.m_splitterMediaPreview);
            this.m_tabPageMedia.Controls.Add(this.m_imageListViewAllMedia);
            this.m_tabPageMedia.Location = new System.Drawing.Point(4, 44);
            this.m_tabPageMedia.Name = "m_tabPageMedia";
            this.m_tabPageMedia.Size = new System.Drawing.Size(1141, 557);
            this.m_tabPageMedia.TabIndex = 1;
            this.m_tabPageMedia.Text = "Media";
            // 
            // m_pictureBoxPictures
            // 
            this.m_pictureBoxPictures.BackColor = System.Drawing.Color.White;
            this.m_pictureBoxPictures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pictureBoxPictures.Location = new System.Drawing.Point(0, 0);
            this.m_pictureBoxPictures.Name = "m_pictureBoxPictures";
            this.m_pictureBoxPictures.Size = new System.Drawing.Size(1141, 393);
            this.m_pictureBoxPictures.TabIndex = 0;
            this.m_pictureBoxPictures.TabStop = false;
            this.m_pictureBoxPictures.Click += new System.EventHandler(this.CancelSelectedMedia);
            // 
            // m_splitterMediaPreview
            // 
            this.m_splitterMediaPreview.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_splitterMediaPreview.Location = new System.Drawing.Point(0, 393);
            this.m_splitterMediaPreview.Name = "m_splitterMediaPreview";
            this.m_splitterMediaPreview.Size = new System.Drawing.Size(1141, 2);
            this.m_splitterMediaPreview.TabIndex = 0;
            this.m_splitterMediaPreview.TabStop = false;
            // 
            // m_imageListViewAllMedia
            // 
            this.m_imageListViewAllMedia.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_imageListViewAllMedia.ContextMenuStrip = this.m_contextMenuImageListViewPictures;
            this.m_imageListViewAllMedia.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_imageListViewAllMedia.Location = new System.Drawing.Point(0, 397);
            this.m_imageListViewAllMedia.Name = "m_imageListViewAllMedia";
            this.m_imageListViewAllMedia.Size = new System.Drawing.Size(1141, 160);
            this.m_imageListViewAllMedia.TabIndex = 22;
            this.m_imageListViewAllMedia.SelectedIndexChanged += new System.EventHandler(this.m_imageListViewAllMedia_SelectedIndexChanged);
            this.m_imageListViewAllMedia.DoubleClick += new System.EventHandler(this.m_imageListViewAllMedia_DoubleClick);
            // 
            // m_tabPagePriteza360
            // 
            this.m_tabPagePriteza360.Controls.Add(this.m_webBrowserPriteza360);
            this.m_tabPagePriteza360.Location = new System.Drawing.Point(4, 44);
            this.m_tabPagePriteza360.Name = "m_tabPagePriteza360";
            this.m_tabPagePriteza360.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPagePriteza360.Size = new System.Drawing.Size(1141, 557);
            this.m_tabPagePriteza360.TabIndex = 2;
            this.m_tabPagePriteza360.Text = "PriteZa 360";
            this.m_tabPagePriteza360.UseVisualStyleBackColor = true;
            // 
            // m_webBrowserPriteza360
            // 
            this.m_webBrowserPriteza360.AllowFillBasicCustomerInfo = true;
            this.m_webBrowserPriteza360.AllowOpenSharedElements = true;
            this.m_webBrowserPriteza360.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_webBrowserPriteza360.IsLogged = false;
            this.m_webBrowserPriteza360.Location = new System.Drawing.Point(3, 3);
            this.m_webBrowserPriteza360.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_webBrowserPriteza360.Name = "m_webBrowserPriteza360";
            this.m_webBrowserPriteza360.Size = new System.Drawing.Size(1135, 551);
            this.m_webBrowserPriteza360.TabIndex = 0;
            // 
            // m_panelBottomControls
            // 
            this.m_panelBottomControls.Controls.Add(this.m_toolBarButtonSortMedia);
            this.m_panelBottomControls.Controls.Add(this.m_buttonFindProject);
            this.m_panelBottomControls.Controls.Add(this.m_buttonClose);
            this.m_panelBottomControls.Controls.Add(this.m_buttonOpen);
            this.m_panelBottomControls.Controls.Add(this.m_buttonPublish);
            this.m_panelBottomControls.Controls.Add(this.m_buttonPublishToYoutube);
            this.m_panelBottomControls.Controls.Add(this.m_buttonAddWatermark);
            this.m_panelBottomControls.Controls.Add(this.m_buttonExportToBeratungsCenter);
            this.m_panelBottomControls.Controls.Add(this.m_buttonSendMediaByMail);
            this.m_panelBottomControls.Controls.Add(this.m_buttonSaveMediaAs);
            this.m_panelBottomControls.Controls.Add(this.m_buttonPrintPicture);
            this.m_panelBottomControls.Controls.Add(this.m_toolBarButtonView);
            this.m_panelBottomControls.Controls.Add(this.m_toolBarButtonSort);
            this.m_panelBottomControls.Controls.Add(this.m_buttonDeleteProject);
            this.m_panelBottomControls.Controls.Add(this.m_buttonCustomerInfo);
            this.m_panelBottomControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottomControls.Location = new System.Drawing.Point(0, 605);
            this.m_panelBottomControls.Name = "m_panelBottomControls";
            this.m_panelBottomControls.Size = new System.Drawing.Size(1149, 82);
            this.m_panelBottomControls.TabIndex = 1;
            // 
            // m_toolBarButtonSortMedia
            // 
            this.m_toolBarButtonSortMedia.Click += new System.EventHandler(this.ToolBarShowContextMenusMedia);
            this.m_toolBarButtonSortMedia.ContextMenuStrip = this.m_contextMenuSortMedia;
            this.m_toolBarButtonSortMedia.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_toolBarButtonSortMedia.Name = "m_toolBarButtonSortMedia";
            this.m_toolBarButtonSortMedia.Size = new System.Drawing.Size(82, 82);
            this.m_toolBarButtonSortMedia.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_toolBarButtonSortMedia.Text = "Sort";
            this.m_toolBarButtonSortMedia.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // m_contextMenuSortMedia
            // 
            this.m_contextMenuSortMedia.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemSortNameMedia,
            this.m_menuItemSortDateMedia});
            this.m_contextMenuSortMedia.Name = "m_contextMenuSortMedia";
            // 
            // m_menuItemSortNameMedia
            // 
            this.m_menuItemSortNameMedia.Name = "m_menuItemSortNameMedia";
            this.m_menuItemSortNameMedia.Text = "Name";
            this.m_menuItemSortNameMedia.Click += new System.EventHandler(this.SortProjects);
            // 
            // m_menuItemSortDateMedia
            // 
            this.m_menuItemSortDateMedia.Name = "m_menuItemSortDateMedia";
            this.m_menuItemSortDateMedia.Text = "Date";
            this.m_menuItemSortDateMedia.Click += new System.EventHandler(this.SortProjects);
            // 
            // m_toolBarButtonView
            // 
            this.m_toolBarButtonView.Click += new System.EventHandler(this.ToolBarShowContextMenusMedia);
            this.m_toolBarButtonView.ContextMenuStrip = this.m_contextMenuView;
            this.m_toolBarButtonView.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_toolBarButtonView.Name = "m_toolBarButtonView";
            this.m_toolBarButtonView.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_toolBarButtonView.Size = new System.Drawing.Size(82, 82);
            this.m_toolBarButtonView.Text = "View";
            this.m_toolBarButtonView.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // m_contextMenuView
            // 
            this.m_contextMenuView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemThumbnails,
            this.m_menuItemDetails,
            this.m_menuItemBoth});
            this.m_contextMenuView.Name = "m_contextMenuView";
            // 
            // m_menuItemThumbnails
            // 
            this.m_menuItemThumbnails.Name = "m_menuItemThumbnails";
            this.m_menuItemThumbnails.Text = "Thumbnails";
            this.m_menuItemThumbnails.Click += new System.EventHandler(this.m_menuItemThumbnails_Click);
            // 
            // m_menuItemDetails
            // 
            this.m_menuItemDetails.Name = "m_menuItemDetails";
            this.m_menuItemDetails.Text = "Details";
            this.m_menuItemDetails.Click += new System.EventHandler(this.m_menuItemDetails_Click);
            // 
            // m_menuItemBoth
            // 
            this.m_menuItemBoth.Name = "m_menuItemBoth";
            this.m_menuItemBoth.Text = "Both";
            this.m_menuItemBoth.Click += new System.EventHandler(this.m_menuItemBoth_Click);
            // 
            // m_toolBarButtonSort
            // 
            this.m_toolBarButtonSort.Click += new System.EventHandler(this.ToolBarShowContextMenusMedia);
            this.m_toolBarButtonSort.ContextMenuStrip = this.m_contextMenuSort;
            this.m_toolBarButtonSort.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_toolBarButtonSort.Name = "m_toolBarButtonSort";
            this.m_toolBarButtonSort.Size = new System.Drawing.Size(82, 82);
            this.m_toolBarButtonSort.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_toolBarButtonSort.Text = "Sort";
            this.m_toolBarButtonSort.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // m_contextMenuSort
            // 
            this.m_contextMenuSort.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemSortName,
            this.m_menuItemSortDate});
            this.m_contextMenuSort.Name = "m_contextMenuSort";
            // 
            // m_menuItemSortName
            // 
            this.m_menuItemSortName.Name = "m_menuItemSortName";
            this.m_menuItemSortName.Text = "Name";
            this.m_menuItemSortName.Click += new System.EventHandler(this.SortProjects);
            // 
            // m_menuItemSortDate
            // 
            this.m_menuItemSortDate.Name = "m_menuItemSortDate";
            this.m_menuItemSortDate.Text = "Date";
            this.m_menuItemSortDate.Click += new System.EventHandler(this.SortProjects);
            // 
            // m_buttonFindProject
            // 
            this.m_buttonFindProject.ActiveTextColor = false;
            this.m_buttonFindProject.AdvancedMode = false;
            this.m_buttonFindProject.AutoCheck = false;
            this.m_buttonFindProject.AutoScaleIcon = false;
            this.m_buttonFindProject.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonFindProject.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFindProject.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonFindProject.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonFindProject.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonFindProject.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFindProject.Checked = false;
            this.m_buttonFindProject.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFindProject.Description = "";
            this.m_buttonFindProject.DisabledIcon = null;
            this.m_buttonFindProject.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonFindProject.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonFindProject.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonFindProject.Icon = null;
            this.m_buttonFindProject.IconMouseDown = null;
            this.m_buttonFindProject.IconMouseOver = null;
            this.m_buttonFindProject.IgnoreSkin = false;
            this.m_buttonFindProject.Location = new System.Drawing.Point(602, 0);
            this.m_buttonFindProject.Name = "m_buttonFindProject";
            this.m_buttonFindProject.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFindProject.ShowDialogIndicator = false;
            this.m_buttonFindProject.ShowSettingsIndicator = false;
            this.m_buttonFindProject.Size = new System.Drawing.Size(99, 82);
            this.m_buttonFindProject.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonFindProject.TabIndex = 8;
            this.m_buttonFindProject.Text = "Search project";
            this.m_buttonFindProject.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonFindProject.TextAntiAlias = false;
            this.m_buttonFindProject.TextOffset = 0;
            this.m_buttonFindProject.UseOverline = false;
            this.m_buttonFindProject.UseRightLine = false;
            this.m_buttonFindProject.UseVisualStyleBackColor = false;
            this.m_buttonFindProject.Click += new System.EventHandler(this.m_buttonFindProject_Click);
            this.m_buttonFindProject.Visible = false;
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.ActiveTextColor = false;
            this.m_buttonClose.AdvancedMode = false;
            this.m_buttonClose.AutoCheck = false;
            this.m_buttonClose.AutoScaleIcon = false;
            this.m_buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonClose.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonClose.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonClose.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonClose.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonClose.Checked = false;
            this.m_buttonClose.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonClose.Description = "";
            this.m_buttonClose.DisabledIcon = null;
            this.m_buttonClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonClose.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonClose.Icon = null;
            this.m_buttonClose.IconMouseDown = null;
            this.m_buttonClose.IconMouseOver = null;
            this.m_buttonClose.IgnoreSkin = false;
            this.m_buttonClose.Location = new System.Drawing.Point(1005, 0);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonClose.ShowDialogIndicator = false;
            this.m_buttonClose.ShowSettingsIndicator = false;
            this.m_buttonClose.Size = new System.Drawing.Size(82, 82);
            this.m_buttonClose.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonClose.TabIndex = 9;
            this.m_buttonClose.Text = "Cancel";
            this.m_buttonClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonClose.TextAntiAlias = false;
            this.m_buttonClose.TextOffset = 0;
            this.m_buttonClose.UseOverline = false;
            this.m_buttonClose.UseRightLine = false;
            this.m_buttonClose.UseVisualStyleBackColor = false;
            this.m_buttonClose.Click += new System.EventHandler(this.m_buttonClose_Click);
            // 
            // m_buttonOpen
            // 
            this.m_buttonOpen.ActiveTextColor = false;
            this.m_buttonOpen.AdvancedMode = false;
            this.m_buttonOpen.AutoCheck = false;
            this.m_buttonOpen.AutoScaleIcon = false;
            this.m_buttonOpen.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOpen.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOpen.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonOpen.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonOpen.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOpen.Checked = false;
            this.m_buttonOpen.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOpen.Description = "";
            this.m_buttonOpen.DisabledIcon = null;
            this.m_buttonOpen.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOpen.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOpen.Icon = null;
            this.m_buttonOpen.IconMouseDown = null;
            this.m_buttonOpen.IconMouseOver = null;
            this.m_buttonOpen.IgnoreSkin = false;
            this.m_buttonOpen.Location = new System.Drawing.Point(1077, 0);
            this.m_buttonOpen.Name = "m_buttonOpen";
            this.m_buttonOpen.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOpen.ShowDialogIndicator = false;
            this.m_buttonOpen.ShowSettingsIndicator = false;
            this.m_buttonOpen.Size = new System.Drawing.Size(82, 82);
            this.m_buttonOpen.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonOpen.TabIndex = 10;
            this.m_buttonOpen.Text = "Open";
            this.m_buttonOpen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOpen.TextAntiAlias = false;
            this.m_buttonOpen.TextOffset = 0;
            this.m_buttonOpen.UseOverline = false;
            this.m_buttonOpen.UseRightLine = false;
            this.m_buttonOpen.UseVisualStyleBackColor = false;
            this.m_buttonOpen.Click += new System.EventHandler(this.OpenFolder);
            // 
            // m_buttonPublish
            // 
            this.m_buttonPublish.ActiveTextColor = false;
            this.m_buttonPublish.AdvancedMode = false;
            this.m_buttonPublish.AutoCheck = false;
            this.m_buttonPublish.AutoScaleIcon = false;
            this.m_buttonPublish.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPublish.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPublish.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonPublish.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonPublish.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonPublish.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPublish.Checked = false;
            this.m_buttonPublish.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPublish.Description = "";
            this.m_buttonPublish.DisabledIcon = null;
            this.m_buttonPublish.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonPublish.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonPublish.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonPublish.Icon = null;
            this.m_buttonPublish.IconMouseDown = null;
            this.m_buttonPublish.IconMouseOver = null;
            this.m_buttonPublish.IgnoreSkin = false;
            this.m_buttonPublish.Location = new System.Drawing.Point(517, 0);
            this.m_buttonPublish.Name = "m_buttonPublish";
            this.m_buttonPublish.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPublish.ShowDialogIndicator = false;
            this.m_buttonPublish.ShowSettingsIndicator = false;
            this.m_buttonPublish.Size = new System.Drawing.Size(85, 82);
            this.m_buttonPublish.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonPublish.TabIndex = 6;
            this.m_buttonPublish.Text = "Publish to PriteZa 360";
            this.m_buttonPublish.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonPublish.TextAntiAlias = false;
            this.m_buttonPublish.TextOffset = 0;
            this.m_buttonPublish.UseOverline = false;
            this.m_buttonPublish.UseRightLine = false;
            this.m_buttonPublish.UseVisualStyleBackColor = false;
            this.m_buttonPublish.Visible = false;
            this.m_buttonPublish.Click += new System.EventHandler(this.PublishSelectedProjects);
            // 
            // m_buttonPublishToYoutube
            // 
            this.m_buttonPublishToYoutube.ActiveTextColor = false;
            this.m_buttonPublishToYoutube.AdvancedMode = false;
            this.m_buttonPublishToYoutube.AutoCheck = false;
            this.m_buttonPublishToYoutube.AutoScaleIcon = false;
            this.m_buttonPublishToYoutube.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPublishToYoutube.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPublishToYoutube.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonPublishToYoutube.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonPublishToYoutube.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonPublishToYoutube.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPublishToYoutube.Checked = false;
            this.m_buttonPublishToYoutube.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPublishToYoutube.Description = "";
            this.m_buttonPublishToYoutube.DisabledIcon = null;
            this.m_buttonPublishToYoutube.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonPublishToYoutube.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonPublishToYoutube.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonPublishToYoutube.Icon = null;
            this.m_buttonPublishToYoutube.IconMouseDown = null;
            this.m_buttonPublishToYoutube.IconMouseOver = null;
            this.m_buttonPublishToYoutube.IgnoreSkin = false;
            this.m_buttonPublishToYoutube.Location = new System.Drawing.Point(432, 0);
            this.m_buttonPublishToYoutube.Name = "m_buttonPublishToYoutube";
            this.m_buttonPublishToYoutube.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPublishToYoutube.ShowDialogIndicator = false;
            this.m_buttonPublishToYoutube.ShowSettingsIndicator = false;
            this.m_buttonPublishToYoutube.Size = new System.Drawing.Size(85, 82);
            this.m_buttonPublishToYoutube.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonPublishToYoutube.TabIndex = 7;
            this.m_buttonPublishToYoutube.Text = "Publish to Youtube";
            this.m_buttonPublishToYoutube.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonPublishToYoutube.TextAntiAlias = false;
            this.m_buttonPublishToYoutube.TextOffset = 0;
            this.m_buttonPublishToYoutube.UseOverline = false;
            this.m_buttonPublishToYoutube.UseRightLine = false;
            this.m_buttonPublishToYoutube.UseVisualStyleBackColor = false;
            this.m_buttonPublishToYoutube.Visible = false;
            this.m_buttonPublishToYoutube.Click += new System.EventHandler(this.PublishSelectedProjectsToYoutube);
            // 
            // m_buttonAddWatermark
            // 
            this.m_buttonAddWatermark.ActiveTextColor = false;
            this.m_buttonAddWatermark.AdvancedMode = false;
            this.m_buttonAddWatermark.AutoCheck = false;
            this.m_buttonAddWatermark.AutoScaleIcon = false;
            this.m_buttonAddWatermark.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAddWatermark.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAddWatermark.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonAddWatermark.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonAddWatermark.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonAddWatermark.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAddWatermark.Checked = false;
            this.m_buttonAddWatermark.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAddWatermark.Description = "";
            this.m_buttonAddWatermark.DisabledIcon = null;
            this.m_buttonAddWatermark.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonAddWatermark.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonAddWatermark.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonAddWatermark.Icon = null;
            this.m_buttonAddWatermark.IconMouseDown = null;
            this.m_buttonAddWatermark.IconMouseOver = null;
            this.m_buttonAddWatermark.IgnoreSkin = false;
            this.m_buttonAddWatermark.Location = new System.Drawing.Point(360, 0);
            this.m_buttonAddWatermark.Name = "m_buttonAddWatermark";
            this.m_buttonAddWatermark.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAddWatermark.ShowDialogIndicator = false;
            this.m_buttonAddWatermark.ShowSettingsIndicator = false;
            this.m_buttonAddWatermark.Size = new System.Drawing.Size(82, 82);
            this.m_buttonAddWatermark.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonAddWatermark.TabIndex = 5;
            this.m_buttonAddWatermark.Text = "Add Watermark..";
            this.m_buttonAddWatermark.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonAddWatermark.TextAntiAlias = false;
            this.m_buttonAddWatermark.TextOffset = 0;
            this.m_buttonAddWatermark.UseOverline = false;
            this.m_buttonAddWatermark.UseRightLine = false;
            this.m_buttonAddWatermark.UseVisualStyleBackColor = false;
            this.m_buttonAddWatermark.Visible = false;
            this.m_buttonAddWatermark.Click += new System.EventHandler(this.PreparePublicationOnWatermark);
            //
            // m_buttonExportToBeratungsCenter
            // 
            this.m_buttonExportToBeratungsCenter.ActiveTextColor = false;
            this.m_buttonExportToBeratungsCenter.AdvancedMode = false;
            this.m_buttonExportToBeratungsCenter.AutoCheck = false;
            this.m_buttonExportToBeratungsCenter.AutoScaleIcon = false;
            this.m_buttonExportToBeratungsCenter.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonExportToBeratungsCenter.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonExportToBeratungsCenter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonExportToBeratungsCenter.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonExportToBeratungsCenter.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonExportToBeratungsCenter.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonExportToBeratungsCenter.Checked = false;
            this.m_buttonExportToBeratungsCenter.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonExportToBeratungsCenter.Description = "";
            this.m_buttonExportToBeratungsCenter.DisabledIcon = null;
            this.m_buttonExportToBeratungsCenter.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonExportToBeratungsCenter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonExportToBeratungsCenter.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonExportToBeratungsCenter.Icon = null;
            this.m_buttonExportToBeratungsCenter.IconMouseDown = null;
            this.m_buttonExportToBeratungsCenter.IconMouseOver = null;
            this.m_buttonExportToBeratungsCenter.IgnoreSkin = false;
            this.m_buttonExportToBeratungsCenter.Location = new System.Drawing.Point(360, 0);
            this.m_buttonExportToBeratungsCenter.Name = "m_buttonExportToBeratungsCenter";
            this.m_buttonExportToBeratungsCenter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonExportToBeratungsCenter.ShowDialogIndicator = false;
            this.m_buttonExportToBeratungsCenter.ShowSettingsIndicator = false;
            this.m_buttonExportToBeratungsCenter.Size = new System.Drawing.Size(82, 82);
            this.m_buttonExportToBeratungsCenter.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonExportToBeratungsCenter.TabIndex = 5;
            this.m_buttonExportToBeratungsCenter.Text = "Export in Beratungscenter..";
            this.m_buttonExportToBeratungsCenter.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonExportToBeratungsCenter.TextAntiAlias = false;
            this.m_buttonExportToBeratungsCenter.TextOffset = 0;
            this.m_buttonExportToBeratungsCenter.UseOverline = false;
            this.m_buttonExportToBeratungsCenter.UseRightLine = false;
            this.m_buttonExportToBeratungsCenter.UseVisualStyleBackColor = false;
            this.m_buttonExportToBeratungsCenter.Visible = false;
            this.m_buttonExportToBeratungsCenter.Click += new System.EventHandler(this.m_buttonExportToBeratungsCenter_Click);
            // 
            // m_buttonSendMediaByMail
            // 
            this.m_buttonSendMediaByMail.ActiveTextColor = false;
            this.m_buttonSendMediaByMail.AdvancedMode = false;
            this.m_buttonSendMediaByMail.AutoCheck = false;
            this.m_buttonSendMediaByMail.AutoScaleIcon = false;
            this.m_buttonSendMediaByMail.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSendMediaByMail.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSendMediaByMail.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonSendMediaByMail.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonSendMediaByMail.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonSendMediaByMail.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSendMediaByMail.Checked = false;
            this.m_buttonSendMediaByMail.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSendMediaByMail.Description = "";
            this.m_buttonSendMediaByMail.DisabledIcon = null;
            this.m_buttonSendMediaByMail.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonSendMediaByMail.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonSendMediaByMail.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonSendMediaByMail.Icon = null;
            this.m_buttonSendMediaByMail.IconMouseDown = null;
            this.m_buttonSendMediaByMail.IconMouseOver = null;
            this.m_buttonSendMediaByMail.IgnoreSkin = false;
            this.m_buttonSendMediaByMail.Location = new System.Drawing.Point(288, 0);
            this.m_buttonSendMediaByMail.Name = "m_buttonSendMediaByMail";
            this.m_buttonSendMediaByMail.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSendMediaByMail.ShowDialogIndicator = false;
            this.m_buttonSendMediaByMail.ShowSettingsIndicator = false;
            this.m_buttonSendMediaByMail.Size = new System.Drawing.Size(82, 82);
            this.m_buttonSendMediaByMail.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonSendMediaByMail.TabIndex = 4;
            this.m_buttonSendMediaByMail.Text = "Send by E-Mail...";
            this.m_buttonSendMediaByMail.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonSendMediaByMail.TextAntiAlias = false;
            this.m_buttonSendMediaByMail.TextOffset = 0;
            this.m_buttonSendMediaByMail.UseOverline = false;
            this.m_buttonSendMediaByMail.UseRightLine = false;
            this.m_buttonSendMediaByMail.UseVisualStyleBackColor = false;
            this.m_buttonSendMediaByMail.Visible = false;
            this.m_buttonSendMediaByMail.Click += new System.EventHandler(this.m_buttonSendMediaByMail_Click);
            // 
            // m_buttonSaveMediaAs
            // 
            this.m_buttonSaveMediaAs.ActiveTextColor = false;
            this.m_buttonSaveMediaAs.AdvancedMode = false;
            this.m_buttonSaveMediaAs.AutoCheck = false;
            this.m_buttonSaveMediaAs.AutoScaleIcon = false;
            this.m_buttonSaveMediaAs.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSaveMediaAs.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSaveMediaAs.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonSaveMediaAs.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonSaveMediaAs.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonSaveMediaAs.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSaveMediaAs.Checked = false;
            this.m_buttonSaveMediaAs.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSaveMediaAs.Description = "";
            this.m_buttonSaveMediaAs.DisabledIcon = null;
            this.m_buttonSaveMediaAs.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonSaveMediaAs.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonSaveMediaAs.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonSaveMediaAs.Icon = null;
            this.m_buttonSaveMediaAs.IconMouseDown = null;
            this.m_buttonSaveMediaAs.IconMouseOver = null;
            this.m_buttonSaveMediaAs.IgnoreSkin = false;
            this.m_buttonSaveMediaAs.Location = new System.Drawing.Point(216, 0);
            this.m_buttonSaveMediaAs.Name = "m_buttonSaveMediaAs";
            this.m_buttonSaveMediaAs.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSaveMediaAs.ShowDialogIndicator = false;
            this.m_buttonSaveMediaAs.ShowSettingsIndicator = false;
            this.m_buttonSaveMediaAs.Size = new System.Drawing.Size(82, 82);
            this.m_buttonSaveMediaAs.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonSaveMediaAs.TabIndex = 3;
            this.m_buttonSaveMediaAs.Text = "Save As...";
            this.m_buttonSaveMediaAs.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonSaveMediaAs.TextAntiAlias = false;
            this.m_buttonSaveMediaAs.TextOffset = 0;
            this.m_buttonSaveMediaAs.UseOverline = false;
            this.m_buttonSaveMediaAs.UseRightLine = false;
            this.m_buttonSaveMediaAs.UseVisualStyleBackColor = false;
            this.m_buttonSaveMediaAs.Click += new System.EventHandler(this.m_buttonSaveMediaAs_Click);
            // 
            // m_buttonPrintPicture
            // 
            this.m_buttonPrintPicture.ActiveTextColor = false;
            this.m_buttonPrintPicture.AdvancedMode = false;
            this.m_buttonPrintPicture.AutoCheck = false;
            this.m_buttonPrintPicture.AutoScaleIcon = false;
            this.m_buttonPrintPicture.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPrintPicture.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPrintPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonPrintPicture.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonPrintPicture.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonPrintPicture.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPrintPicture.Checked = false;
            this.m_buttonPrintPicture.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPrintPicture.Description = "Print selected picture";
            this.m_buttonPrintPicture.DisabledIcon = null;
            this.m_buttonPrintPicture.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonPrintPicture.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonPrintPicture.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonPrintPicture.Icon = null;
            this.m_buttonPrintPicture.IconMouseDown = null;
            this.m_buttonPrintPicture.IconMouseOver = null;
            this.m_buttonPrintPicture.IgnoreSkin = false;
            this.m_buttonPrintPicture.Location = new System.Drawing.Point(144, 0);
            this.m_buttonPrintPicture.Name = "m_buttonPrintPicture";
            this.m_buttonPrintPicture.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPrintPicture.ShowDialogIndicator = false;
            this.m_buttonPrintPicture.ShowSettingsIndicator = false;
            this.m_buttonPrintPicture.Size = new System.Drawing.Size(82, 82);
            this.m_buttonPrintPicture.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonPrintPicture.TabIndex = 1;
            this.m_buttonPrintPicture.Text = "Print Picture...";
            this.m_buttonPrintPicture.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonPrintPicture.TextAntiAlias = false;
            this.m_buttonPrintPicture.TextOffset = 0;
            this.m_buttonPrintPicture.UseOverline = false;
            this.m_buttonPrintPicture.UseRightLine = false;
            this.m_buttonPrintPicture.UseVisualStyleBackColor = false;
            this.m_buttonPrintPicture.Click += new System.EventHandler(this.m_buttonPrintPicture_Click);
            // 
            // m_buttonCustomerInfo
            // 
            this.m_buttonCustomerInfo.ActiveTextColor = false;
            this.m_buttonCustomerInfo.AdvancedMode = false;
            this.m_buttonCustomerInfo.AutoCheck = false;
            this.m_buttonCustomerInfo.AutoScaleIcon = false;
            this.m_buttonCustomerInfo.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCustomerInfo.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCustomerInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCustomerInfo.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonCustomerInfo.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonCustomerInfo.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCustomerInfo.Checked = false;
            this.m_buttonCustomerInfo.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCustomerInfo.Description = "";
            this.m_buttonCustomerInfo.DisabledIcon = null;
            this.m_buttonCustomerInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonCustomerInfo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonCustomerInfo.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCustomerInfo.Icon = null;
            this.m_buttonCustomerInfo.IconMouseDown = null;
            this.m_buttonCustomerInfo.IconMouseOver = null;
            this.m_buttonCustomerInfo.IgnoreSkin = false;
            this.m_buttonCustomerInfo.Location = new System.Drawing.Point(72, 0);
            this.m_buttonCustomerInfo.Name = "m_buttonCustomerInfo";
            this.m_buttonCustomerInfo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCustomerInfo.ShowDialogIndicator = false;
            this.m_buttonCustomerInfo.ShowSettingsIndicator = false;
            this.m_buttonCustomerInfo.Size = new System.Drawing.Size(82, 82);
            this.m_buttonCustomerInfo.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCustomerInfo.TabIndex = 0;
            this.m_buttonCustomerInfo.Text = "Project Info...";
            this.m_buttonCustomerInfo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCustomerInfo.TextAntiAlias = false;
            this.m_buttonCustomerInfo.TextOffset = 0;
            this.m_buttonCustomerInfo.UseOverline = false;
            this.m_buttonCustomerInfo.UseRightLine = false;
            this.m_buttonCustomerInfo.UseVisualStyleBackColor = false;
            this.m_buttonCustomerInfo.Click += new System.EventHandler(this.m_menuItemCustomerInfo_Click);
            // 
            // m_buttonDeleteProject
            // 
            this.m_buttonDeleteProject.ActiveTextColor = false;
            this.m_buttonDeleteProject.AdvancedMode = false;
            this.m_buttonDeleteProject.AutoCheck = false;
            this.m_buttonDeleteProject.AutoScaleIcon = false;
            this.m_buttonDeleteProject.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDeleteProject.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDeleteProject.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDeleteProject.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonDeleteProject.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Raised;
            this.m_buttonDeleteProject.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDeleteProject.Checked = false;
            this.m_buttonDeleteProject.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDeleteProject.Description = "";
            this.m_buttonDeleteProject.DisabledIcon = null;
            this.m_buttonDeleteProject.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonDeleteProject.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonDeleteProject.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonDeleteProject.Icon = null;
            this.m_buttonDeleteProject.IconMouseDown = null;
            this.m_buttonDeleteProject.IconMouseOver = null;
            this.m_buttonDeleteProject.IgnoreSkin = false;
            this.m_buttonDeleteProject.Location = new System.Drawing.Point(0, 0);
            this.m_buttonDeleteProject.Name = "m_buttonDeleteProject";
            this.m_buttonDeleteProject.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDeleteProject.ShowDialogIndicator = false;
            this.m_buttonDeleteProject.ShowSettingsIndicator = false;
            this.m_buttonDeleteProject.Size = new System.Drawing.Size(82, 82);
            this.m_buttonDeleteProject.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonDeleteProject.TabIndex = 1;
            this.m_buttonDeleteProject.Text = "Delete Project";
            this.m_buttonDeleteProject.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonDeleteProject.TextAntiAlias = false;
            this.m_buttonDeleteProject.TextOffset = 0;
            this.m_buttonDeleteProject.UseOverline = false;
            this.m_buttonDeleteProject.UseRightLine = false;
            this.m_buttonDeleteProject.UseVisualStyleBackColor = false;
            this.m_buttonDeleteProject.Click += new System.EventHandler(this.DeleteActiveItems);
            // 
            // m_splitterLeftRight
            // 
            this.m_splitterLeftRight.Location = new System.Drawing.Point(256, 0);
            this.m_splitterLeftRight.MinExtra = 370;
            this.m_splitterLeftRight.MinSize = 370;
            this.m_splitterLeftRight.Name = "m_splitterLeftRight";
            this.m_splitterLeftRight.Size = new System.Drawing.Size(2, 687);
            this.m_splitterLeftRight.TabIndex = 1;
            this.m_splitterLeftRight.TabStop = false;
            this.m_splitterLeftRight.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.m_splitterLeftRight_SplitterMoved);
            // 
            // m_textBoxSearchProject
            // 
            this.m_textBoxSearchProject.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_textBoxSearchProject.BackColor = System.Drawing.Color.White;
            this.m_textBoxSearchProject.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_textBoxSearchProject.Location = new System.Drawing.Point(14, 22);
            this.m_textBoxSearchProject.Name = "m_textBoxSearchProject";
            this.m_textBoxSearchProject.Size = new System.Drawing.Size(200, 20);
            this.m_textBoxSearchProject.TabIndex = 16;
            this.m_textBoxSearchProject.TextChanged += new System.EventHandler(this.SearchObjects);
            // 
            // m_elementHostSpinner
            // 
            this.m_elementHostSpinner.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_elementHostSpinner.Location = new System.Drawing.Point(220, 2);
            this.m_elementHostSpinner.Name = "m_elementHostSpinner";
            this.m_elementHostSpinner.Size = new System.Drawing.Size(60, 60);
            this.m_elementHostSpinner.TabIndex = 17;
            this.m_elementHostSpinner.Visible = false;
            this.m_elementHostSpinner.Child = this.m_loadingSpinnerSearchingFiles;
            // 
            // ProjectBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1413, 695);
            this.Controls.Add(this.m_panelRight);
            this.Controls.Add(this.m_splitterLeftRight);
            this.Controls.Add(this.m_panelLeft);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.Name = "ProjectBrowserForm";
            this.Text = "Project Browser";
            this.Resize += new System.EventHandler(this.ProjectBrowserForm_Resize);
            this.m_pageControlPanel.ResumeLayout(false);
            this.m_panelLeft.ResumeLayout(false);
            this.m_tabControlLeft.ResumeLayout(false);
            this.m_tabPageFolders.ResumeLayout(false);
            this.m_panelFoldersTop.ResumeLayout(false);
            this.m_panelFoldersBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxProjectPreview)).EndInit();
            this.m_panelInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFileInfoProjectThumb)).EndInit();
            this.m_panelRight.ResumeLayout(false);
            this.m_tabControlRight.ResumeLayout(false);
            this.m_tabPageProjects.ResumeLayout(false);
            this.m_panelTopTools.ResumeLayout(false);
            this.m_panelTopTools.PerformLayout();
            this.m_panelProjectMedia.ResumeLayout(false);
            this.m_panelNoProjectsFound.ResumeLayout(false);
            this.m_groupBoxProjectPictures.ResumeLayout(false);
            this.m_groupBoxProjectVideo.ResumeLayout(false);
            this.m_groupBoxPanorama.ResumeLayout(false);
            this.m_tabPageMedia.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPictures)).EndInit();
            this.m_tabPagePriteza360.ResumeLayout(false);
            this.m_panelBottomControls.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
        #endregion

        private System.Windows.Forms.Panel m_panelLeft;
        private Priteza.Framework.Skin.Controls.AdvancedTabControl m_tabControlLeft;
        private System.Windows.Forms.TabPage m_tabPageFolders;
        private System.Windows.Forms.Panel m_panelFoldersTop;
        private Priteza.MiroTo.ProjectBrowser.ProjectFoldersTree m_projectFoldersTree;
        private System.Windows.Forms.Splitter m_splitterProjectFolders;
        private System.Windows.Forms.Panel m_panelFoldersBottom;
        private System.Windows.Forms.PictureBox m_pictureBoxProjectPreview;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelInfo;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelFileInfoProjectName;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelFileInfoProjectNameValue;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelFileInfoImage;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelFileInfoImageValue;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelFileInfoDate;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelFileInfoDateValue;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelFileInfoDimensions;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelFileInfoDimensionsValue;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelFileInfoFileSize;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelFileInfoFileSizeValue;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelFileInfoType;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelFileInfoTypeValue;
        private System.Windows.Forms.LinkLabel m_linkLabelOpenFolder;
        private System.Windows.Forms.TabPage m_tabPageRecent;
        private System.Windows.Forms.Panel m_panelRight;
        private Priteza.Framework.Skin.Controls.AdvancedTabControl m_tabControlRight;
        private System.Windows.Forms.TabPage m_tabPageProjects;
        private Priteza.Framework.Skin.Controls.ImageListView m_listViewProjects;
        private System.Windows.Forms.Panel m_pageControlPanel;
        private Priteza.Framework.Skin.Controls.AdvancedTabControl m_tabControlCounter;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelTopTools;
        private Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl m_textBoxSearchProject;
        private System.Windows.Forms.Integration.ElementHost m_elementHostSpinner;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonZoomOut;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonZoomIn;
        private System.Windows.Forms.Splitter m_splitterProjectsRight;        
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelProjectMedia;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxProjectPictures;
        private Priteza.MiroTo.BasketBrowser.ImageListViewProjectMedia m_imageListViewProjectPictures;
        private System.Windows.Forms.Splitter m_splitterProjectMedia;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxProjectVideo;
        private Priteza.MiroTo.BasketBrowser.ImageListViewProjectMedia m_imageListViewProjectVideo;
        private System.Windows.Forms.Splitter m_splitterVideoPanorama;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxPanorama;
        private Priteza.MiroTo.BasketBrowser.ImageListViewProjectMedia m_imageListViewProjectPanorama;
        private System.Windows.Forms.TabPage m_tabPageMedia;
        private System.Windows.Forms.Splitter m_splitterMediaPreview;
        private Priteza.MiroTo.BasketBrowser.ImageListViewProjectMedia m_imageListViewAllMedia;
        private System.Windows.Forms.Panel m_panelBottomControls;
        private System.Windows.Forms.TabPage m_tabPagePriteza360;
        private Priteza.MiroTo.OnlineServices.Priteza360ChromiumBrowser m_webBrowserPriteza360;
        private System.Windows.Forms.PictureBox m_pictureBoxPictures;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonClose;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOpen;            
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddWatermark;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonExportToBeratungsCenter;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonSendMediaByMail;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonSaveMediaAs;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonPrintPicture;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCustomerInfo;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDeleteProject;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_toolBarButtonView;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_toolBarButtonSort;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_toolBarButtonSortMedia;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonFindProject;
        private System.Windows.Forms.Splitter m_splitterLeftRight;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuOperations;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemCopy;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemCustomerInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemImportFromArchive;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemExportToArchive;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemExportToArchiveAndSendByMail;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemPublishProjectToPriteZa360;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemSendProjectToServer;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemDownloadProjects;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemMarkAsReadOnly;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemRename;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemCreateSanitaryLayouts;        
        private System.Windows.Forms.ContextMenuStrip m_contextMenuView;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemDetails;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemThumbnails;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemBoth;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuSort;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemSortName;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemSortDate;        
        private System.Windows.Forms.ContextMenuStrip m_contextMenuSortMedia;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemSortNameMedia;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemSortDateMedia;                
        private System.Windows.Forms.ContextMenuStrip m_contextMenuImageListViewPictures;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemSaveAs;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemPrintPicture;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemPublish;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemPublishToYouTube;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemEmail;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemAddWatermark;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemOpenMediaFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemDeleteMedia;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemExportToBeratungsCenter;

        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonPublish;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonPublishToYoutube;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelNoProjectsFound;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelNoProjectsFound;
        private WPFControls.Controls.LoadingSpinner m_loadingSpinnerSearchingFiles;
        private System.Windows.Forms.PictureBox m_pictureBoxFileInfoProjectThumb;
    }
}
#endif
