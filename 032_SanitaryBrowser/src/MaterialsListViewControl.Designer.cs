namespace SanitaryBrowser
{
    partial class MaterialsListViewControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_buttonSearch2 = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonZoomOut = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonZoomIn = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonExportCsv = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonImportCsv = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonEditMaping2 = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonShowDependencyItems = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_comboBoxMaterialFilter = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_buttonDelete = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonEdit = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonAddMaterial = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_labelCountItems = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_textBoxSearch = new System.Windows.Forms.TextBox();
            this.m_comboBoxViewMode = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_labelViewMode = new System.Windows.Forms.Label();
            this.m_panelRight = new System.Windows.Forms.Panel();
            this.m_listViewDependendFeatures = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_panelTopDependetFeatures = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_listViewMaterials = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_contextMenuMaterialListView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemAddNewMaterial = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemCreateMaterialFromFiles = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemCopyMaterial = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemPasteMaterial = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemDeleteMaterial = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemDeleteUnusedTextures = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemEditTextureMapping = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemMaterialPropertis = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_splitterRight = new System.Windows.Forms.Splitter();
            this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_menuItemSetRealSizeFromFileDPI = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_panelTop.SuspendLayout();
            this.m_panelRight.SuspendLayout();
            this.m_panelTopDependetFeatures.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.m_contextMenuMaterialListView.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTop
            // 
            this.m_panelTop.Controls.Add(this.m_buttonSearch2);
            this.m_panelTop.Controls.Add(this.m_buttonZoomOut);
            this.m_panelTop.Controls.Add(this.m_buttonZoomIn);
            this.m_panelTop.Controls.Add(this.m_buttonExportCsv);
            this.m_panelTop.Controls.Add(this.m_buttonImportCsv);
            this.m_panelTop.Controls.Add(this.m_buttonEditMaping2);
            this.m_panelTop.Controls.Add(this.m_buttonShowDependencyItems);
            this.m_panelTop.Controls.Add(this.m_comboBoxMaterialFilter);
            this.m_panelTop.Controls.Add(this.label3);
            this.m_panelTop.Controls.Add(this.m_buttonDelete);
            this.m_panelTop.Controls.Add(this.m_buttonEdit);
            this.m_panelTop.Controls.Add(this.m_buttonAddMaterial);
            this.m_panelTop.Controls.Add(this.m_labelCountItems);
            this.m_panelTop.Controls.Add(this.label1);
            this.m_panelTop.Controls.Add(this.m_textBoxSearch);
            this.m_panelTop.Controls.Add(this.m_comboBoxViewMode);
            this.m_panelTop.Controls.Add(this.m_labelViewMode);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Margin = new System.Windows.Forms.Padding(4);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(2826, 135);
            this.m_panelTop.TabIndex = 0;
            // 
            // m_buttonSearch2
            // 
            this.m_buttonSearch2.ActiveTextColor = false;
            this.m_buttonSearch2.AdvancedMode = false;
            this.m_buttonSearch2.AutoCheck = false;
            this.m_buttonSearch2.AutoScaleIcon = false;
            this.m_buttonSearch2.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSearch2.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSearch2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonSearch2.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSearch2.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSearch2.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSearch2.Checked = false;
            this.m_buttonSearch2.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonSearch2.Description = "";
            this.m_buttonSearch2.DisabledIcon = null;
            this.m_buttonSearch2.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonSearch2.Icon = null;
            this.m_buttonSearch2.IconMouseDown = null;
            this.m_buttonSearch2.IconMouseOver = null;
            this.m_buttonSearch2.Id = null;
            this.m_buttonSearch2.IgnoreSkin = false;
            this.m_buttonSearch2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonSearch2.Location = new System.Drawing.Point(240, 48);
            this.m_buttonSearch2.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonSearch2.Name = "m_ButtonSearch2";
            this.m_buttonSearch2.OneLine = false;
            this.m_buttonSearch2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSearch2.ShowDialogIndicator = false;
            this.m_buttonSearch2.ShowMenuIndicator = false;
            this.m_buttonSearch2.ShowSettingsIndicator = false;
            this.m_buttonSearch2.Size = new System.Drawing.Size(60, 40);
            this.m_buttonSearch2.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonSearch2.TabIndex = 49;
            this.m_buttonSearch2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonSearch2.TextAntiAlias = false;
            this.m_buttonSearch2.TextOffset = 0;
            this.m_buttonSearch2.UseOverline = false;
            this.m_buttonSearch2.UseRightLine = false;
            this.m_buttonSearch2.UseVisualStyleBackColor = false;
            this.m_buttonSearch2.Click += new System.EventHandler(this.m_buttonSearch_Click);
            // 
            // m_buttonZoomOut
            // 
            this.m_buttonZoomOut.ActiveTextColor = false;
            this.m_buttonZoomOut.AdvancedMode = false;
            this.m_buttonZoomOut.AutoCheck = false;
            this.m_buttonZoomOut.AutoScaleIcon = false;
            this.m_buttonZoomOut.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonZoomOut.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonZoomOut.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonZoomOut.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonZoomOut.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZoomOut.Checked = false;
            this.m_buttonZoomOut.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonZoomOut.Description = "";
            this.m_buttonZoomOut.DisabledIcon = null;
            this.m_buttonZoomOut.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonZoomOut.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonZoomOut.Icon = null;
            this.m_buttonZoomOut.IconMouseDown = null;
            this.m_buttonZoomOut.IconMouseOver = null;
            this.m_buttonZoomOut.Id = null;
            this.m_buttonZoomOut.IgnoreSkin = false;
            this.m_buttonZoomOut.Location = new System.Drawing.Point(2578, 0);
            this.m_buttonZoomOut.Margin = new System.Windows.Forms.Padding(4);
            this.m_buttonZoomOut.Name = "m_buttonZoomOut";
            this.m_buttonZoomOut.OneLine = false;
            this.m_buttonZoomOut.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZoomOut.ShowDialogIndicator = false;
            this.m_buttonZoomOut.ShowMenuIndicator = false;
            this.m_buttonZoomOut.ShowSettingsIndicator = false;
            this.m_buttonZoomOut.Size = new System.Drawing.Size(124, 135);
            this.m_buttonZoomOut.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonZoomOut.TabIndex = 48;
            this.m_buttonZoomOut.TextAntiAlias = false;
            this.m_buttonZoomOut.TextOffset = 0;
            this.m_buttonZoomOut.UseOverline = false;
            this.m_buttonZoomOut.UseRightLine = false;
            this.m_buttonZoomOut.UseVisualStyleBackColor = false;
            this.m_buttonZoomOut.Click += new System.EventHandler(this.m_buttonZoomOut_Click);
            // 
            // m_buttonZoomIn
            // 
            this.m_buttonZoomIn.ActiveTextColor = false;
            this.m_buttonZoomIn.AdvancedMode = false;
            this.m_buttonZoomIn.AutoCheck = false;
            this.m_buttonZoomIn.AutoScaleIcon = false;
            this.m_buttonZoomIn.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonZoomIn.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonZoomIn.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonZoomIn.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonZoomIn.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZoomIn.Checked = false;
            this.m_buttonZoomIn.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonZoomIn.Description = "";
            this.m_buttonZoomIn.DisabledIcon = null;
            this.m_buttonZoomIn.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonZoomIn.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonZoomIn.Icon = null;
            this.m_buttonZoomIn.IconMouseDown = null;
            this.m_buttonZoomIn.IconMouseOver = null;
            this.m_buttonZoomIn.Id = null;
            this.m_buttonZoomIn.IgnoreSkin = false;
            this.m_buttonZoomIn.Location = new System.Drawing.Point(2702, 0);
            this.m_buttonZoomIn.Margin = new System.Windows.Forms.Padding(4);
            this.m_buttonZoomIn.Name = "m_buttonZoomIn";
            this.m_buttonZoomIn.OneLine = false;
            this.m_buttonZoomIn.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZoomIn.ShowDialogIndicator = false;
            this.m_buttonZoomIn.ShowMenuIndicator = false;
            this.m_buttonZoomIn.ShowSettingsIndicator = false;
            this.m_buttonZoomIn.Size = new System.Drawing.Size(124, 135);
            this.m_buttonZoomIn.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonZoomIn.TabIndex = 47;
            this.m_buttonZoomIn.TextAntiAlias = false;
            this.m_buttonZoomIn.TextOffset = 0;
            this.m_buttonZoomIn.UseOverline = false;
            this.m_buttonZoomIn.UseRightLine = false;
            this.m_buttonZoomIn.UseVisualStyleBackColor = false;
            this.m_buttonZoomIn.Click += new System.EventHandler(this.m_buttonZoomIn_Click);
            // 
            // m_buttonExportCsv
            // 
            this.m_buttonExportCsv.ActiveTextColor = false;
            this.m_buttonExportCsv.AdvancedMode = false;
            this.m_buttonExportCsv.AutoCheck = false;
            this.m_buttonExportCsv.AutoScaleIcon = false;
            this.m_buttonExportCsv.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonExportCsv.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonExportCsv.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonExportCsv.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonExportCsv.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonExportCsv.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonExportCsv.Checked = false;
            this.m_buttonExportCsv.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonExportCsv.Description = "";
            this.m_buttonExportCsv.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonExportCsv.DisabledIcon = null;
            this.m_buttonExportCsv.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonExportCsv.Icon = null;
            this.m_buttonExportCsv.IconMouseDown = null;
            this.m_buttonExportCsv.IconMouseOver = null;
            this.m_buttonExportCsv.Id = null;
            this.m_buttonExportCsv.IgnoreSkin = false;
            this.m_buttonExportCsv.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonExportCsv.Location = new System.Drawing.Point(1838, 23);
            this.m_buttonExportCsv.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonExportCsv.Name = "m_buttonExportCsv";
            this.m_buttonExportCsv.OneLine = false;
            this.m_buttonExportCsv.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonExportCsv.ShowDialogIndicator = false;
            this.m_buttonExportCsv.ShowMenuIndicator = false;
            this.m_buttonExportCsv.ShowSettingsIndicator = false;
            this.m_buttonExportCsv.Size = new System.Drawing.Size(182, 83);
            this.m_buttonExportCsv.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonExportCsv.TabIndex = 46;
            this.m_buttonExportCsv.Text = "Export";
            this.m_buttonExportCsv.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonExportCsv.TextAntiAlias = false;
            this.m_buttonExportCsv.TextOffset = 0;
            this.m_buttonExportCsv.UseOverline = false;
            this.m_buttonExportCsv.UseRightLine = false;
            this.m_buttonExportCsv.UseVisualStyleBackColor = false;
            this.m_buttonExportCsv.Click += new System.EventHandler(this.m_buttonExportCsv_Click);
            // 
            // m_buttonImportCsv
            // 
            this.m_buttonImportCsv.ActiveTextColor = false;
            this.m_buttonImportCsv.AdvancedMode = false;
            this.m_buttonImportCsv.AutoCheck = false;
            this.m_buttonImportCsv.AutoScaleIcon = false;
            this.m_buttonImportCsv.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonImportCsv.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonImportCsv.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonImportCsv.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonImportCsv.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonImportCsv.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonImportCsv.Checked = false;
            this.m_buttonImportCsv.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonImportCsv.Description = "";
            this.m_buttonImportCsv.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonImportCsv.DisabledIcon = null;
            this.m_buttonImportCsv.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonImportCsv.Icon = null;
            this.m_buttonImportCsv.IconMouseDown = null;
            this.m_buttonImportCsv.IconMouseOver = null;
            this.m_buttonImportCsv.Id = null;
            this.m_buttonImportCsv.IgnoreSkin = false;
            this.m_buttonImportCsv.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonImportCsv.Location = new System.Drawing.Point(1644, 23);
            this.m_buttonImportCsv.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonImportCsv.Name = "m_buttonImportCsv";
            this.m_buttonImportCsv.OneLine = false;
            this.m_buttonImportCsv.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonImportCsv.ShowDialogIndicator = false;
            this.m_buttonImportCsv.ShowMenuIndicator = false;
            this.m_buttonImportCsv.ShowSettingsIndicator = false;
            this.m_buttonImportCsv.Size = new System.Drawing.Size(182, 83);
            this.m_buttonImportCsv.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonImportCsv.TabIndex = 45;
            this.m_buttonImportCsv.Text = "Import";
            this.m_buttonImportCsv.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonImportCsv.TextAntiAlias = false;
            this.m_buttonImportCsv.TextOffset = 0;
            this.m_buttonImportCsv.UseOverline = false;
            this.m_buttonImportCsv.UseRightLine = false;
            this.m_buttonImportCsv.UseVisualStyleBackColor = false;
            this.m_buttonImportCsv.Click += new System.EventHandler(this.m_buttonImportCsv_Click);
            // 
            // m_buttonEditMaping2
            // 
            this.m_buttonEditMaping2.ActiveTextColor = false;
            this.m_buttonEditMaping2.AdvancedMode = false;
            this.m_buttonEditMaping2.AutoCheck = false;
            this.m_buttonEditMaping2.AutoScaleIcon = false;
            this.m_buttonEditMaping2.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonEditMaping2.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonEditMaping2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonEditMaping2.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonEditMaping2.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonEditMaping2.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonEditMaping2.Checked = false;
            this.m_buttonEditMaping2.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonEditMaping2.Description = "";
            this.m_buttonEditMaping2.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonEditMaping2.DisabledIcon = null;
            this.m_buttonEditMaping2.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonEditMaping2.Icon = null;
            this.m_buttonEditMaping2.IconMouseDown = null;
            this.m_buttonEditMaping2.IconMouseOver = null;
            this.m_buttonEditMaping2.Id = null;
            this.m_buttonEditMaping2.IgnoreSkin = false;
            this.m_buttonEditMaping2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonEditMaping2.Location = new System.Drawing.Point(1450, 23);
            this.m_buttonEditMaping2.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonEditMaping2.Name = "m_buttonEditMaping2";
            this.m_buttonEditMaping2.OneLine = false;
            this.m_buttonEditMaping2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonEditMaping2.ShowDialogIndicator = false;
            this.m_buttonEditMaping2.ShowMenuIndicator = false;
            this.m_buttonEditMaping2.ShowSettingsIndicator = false;
            this.m_buttonEditMaping2.Size = new System.Drawing.Size(182, 83);
            this.m_buttonEditMaping2.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonEditMaping2.TabIndex = 44;
            this.m_buttonEditMaping2.Text = "Mapping";
            this.m_buttonEditMaping2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonEditMaping2.TextAntiAlias = false;
            this.m_buttonEditMaping2.TextOffset = 0;
            this.m_buttonEditMaping2.UseOverline = false;
            this.m_buttonEditMaping2.UseRightLine = false;
            this.m_buttonEditMaping2.UseVisualStyleBackColor = false;
            this.m_buttonEditMaping2.Click += new System.EventHandler(this.m_buttonEditMaterialAttributes_Click);
            // 
            // m_buttonShowDependencyItems
            // 
            this.m_buttonShowDependencyItems.ActiveTextColor = false;
            this.m_buttonShowDependencyItems.AdvancedMode = false;
            this.m_buttonShowDependencyItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonShowDependencyItems.AutoCheck = false;
            this.m_buttonShowDependencyItems.AutoScaleIcon = false;
            this.m_buttonShowDependencyItems.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShowDependencyItems.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonShowDependencyItems.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonShowDependencyItems.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonShowDependencyItems.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonShowDependencyItems.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonShowDependencyItems.Checked = false;
            this.m_buttonShowDependencyItems.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonShowDependencyItems.Description = "";
            this.m_buttonShowDependencyItems.DisabledIcon = null;
            this.m_buttonShowDependencyItems.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonShowDependencyItems.Icon = null;
            this.m_buttonShowDependencyItems.IconMouseDown = null;
            this.m_buttonShowDependencyItems.IconMouseOver = null;
            this.m_buttonShowDependencyItems.Id = null;
            this.m_buttonShowDependencyItems.IgnoreSkin = false;
            this.m_buttonShowDependencyItems.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonShowDependencyItems.Location = new System.Drawing.Point(2318, 23);
            this.m_buttonShowDependencyItems.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonShowDependencyItems.Name = "m_buttonShowDependencyItems";
            this.m_buttonShowDependencyItems.OneLine = false;
            this.m_buttonShowDependencyItems.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonShowDependencyItems.ShowDialogIndicator = false;
            this.m_buttonShowDependencyItems.ShowMenuIndicator = false;
            this.m_buttonShowDependencyItems.ShowSettingsIndicator = false;
            this.m_buttonShowDependencyItems.Size = new System.Drawing.Size(242, 83);
            this.m_buttonShowDependencyItems.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonShowDependencyItems.TabIndex = 43;
            this.m_buttonShowDependencyItems.Text = "Show Dependency ";
            this.m_buttonShowDependencyItems.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonShowDependencyItems.TextAntiAlias = false;
            this.m_buttonShowDependencyItems.TextOffset = 0;
            this.m_buttonShowDependencyItems.UseOverline = false;
            this.m_buttonShowDependencyItems.UseRightLine = false;
            this.m_buttonShowDependencyItems.UseVisualStyleBackColor = false;
            this.m_buttonShowDependencyItems.Click += new System.EventHandler(this.m_buttonShowDependencyItems_Click);
            // 
            // m_comboBoxMaterialFilter
            // 
            this.m_comboBoxMaterialFilter.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_comboBoxMaterialFilter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxMaterialFilter.DrawText = true;
            this.m_comboBoxMaterialFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxMaterialFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxMaterialFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxMaterialFilter.FormattingEnabled = true;
            this.m_comboBoxMaterialFilter.ItemImageShift = 0;
            this.m_comboBoxMaterialFilter.ItemTextShift = 0F;
            this.m_comboBoxMaterialFilter.Location = new System.Drawing.Point(576, 52);
            this.m_comboBoxMaterialFilter.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxMaterialFilter.Name = "m_comboBoxMaterialFilter";
            this.m_comboBoxMaterialFilter.Size = new System.Drawing.Size(220, 33);
            this.m_comboBoxMaterialFilter.TabIndex = 42;
            this.m_comboBoxMaterialFilter.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxMaterialFilter_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(572, 10);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(226, 44);
            this.label3.TabIndex = 41;
            this.label3.Text = "Filter :";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_buttonDelete
            // 
            this.m_buttonDelete.ActiveTextColor = false;
            this.m_buttonDelete.AdvancedMode = false;
            this.m_buttonDelete.AutoCheck = false;
            this.m_buttonDelete.AutoScaleIcon = false;
            this.m_buttonDelete.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDelete.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDelete.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDelete.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDelete.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDelete.Checked = false;
            this.m_buttonDelete.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonDelete.Description = "";
            this.m_buttonDelete.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonDelete.DisabledIcon = null;
            this.m_buttonDelete.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonDelete.Icon = null;
            this.m_buttonDelete.IconMouseDown = null;
            this.m_buttonDelete.IconMouseOver = null;
            this.m_buttonDelete.Id = null;
            this.m_buttonDelete.IgnoreSkin = false;
            this.m_buttonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonDelete.Location = new System.Drawing.Point(1228, 23);
            this.m_buttonDelete.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonDelete.Name = "m_buttonDelete";
            this.m_buttonDelete.OneLine = false;
            this.m_buttonDelete.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDelete.ShowDialogIndicator = false;
            this.m_buttonDelete.ShowMenuIndicator = false;
            this.m_buttonDelete.ShowSettingsIndicator = false;
            this.m_buttonDelete.Size = new System.Drawing.Size(182, 83);
            this.m_buttonDelete.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonDelete.TabIndex = 40;
            this.m_buttonDelete.Text = "Delete";
            this.m_buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonDelete.TextAntiAlias = false;
            this.m_buttonDelete.TextOffset = 0;
            this.m_buttonDelete.UseOverline = false;
            this.m_buttonDelete.UseRightLine = false;
            this.m_buttonDelete.UseVisualStyleBackColor = false;
            this.m_buttonDelete.Click += new System.EventHandler(this.m_buttonDelete_Click);
            // 
            // m_buttonEdit
            // 
            this.m_buttonEdit.ActiveTextColor = false;
            this.m_buttonEdit.AdvancedMode = false;
            this.m_buttonEdit.AutoCheck = false;
            this.m_buttonEdit.AutoScaleIcon = false;
            this.m_buttonEdit.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonEdit.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonEdit.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonEdit.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonEdit.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonEdit.Checked = false;
            this.m_buttonEdit.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonEdit.Description = "";
            this.m_buttonEdit.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonEdit.DisabledIcon = null;
            this.m_buttonEdit.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonEdit.Icon = null;
            this.m_buttonEdit.IconMouseDown = null;
            this.m_buttonEdit.IconMouseOver = null;
            this.m_buttonEdit.Id = null;
            this.m_buttonEdit.IgnoreSkin = false;
            this.m_buttonEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonEdit.Location = new System.Drawing.Point(1036, 23);
            this.m_buttonEdit.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonEdit.Name = "m_buttonEdit";
            this.m_buttonEdit.OneLine = false;
            this.m_buttonEdit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonEdit.ShowDialogIndicator = false;
            this.m_buttonEdit.ShowMenuIndicator = false;
            this.m_buttonEdit.ShowSettingsIndicator = false;
            this.m_buttonEdit.Size = new System.Drawing.Size(182, 83);
            this.m_buttonEdit.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonEdit.TabIndex = 39;
            this.m_buttonEdit.Text = "Edit";
            this.m_buttonEdit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonEdit.TextAntiAlias = false;
            this.m_buttonEdit.TextOffset = 0;
            this.m_buttonEdit.UseOverline = false;
            this.m_buttonEdit.UseRightLine = false;
            this.m_buttonEdit.UseVisualStyleBackColor = false;
            this.m_buttonEdit.Click += new System.EventHandler(this.m_buttonEdit_Click);
            // 
            // m_buttonAddMaterial
            // 
            this.m_buttonAddMaterial.ActiveTextColor = false;
            this.m_buttonAddMaterial.AdvancedMode = false;
            this.m_buttonAddMaterial.AutoCheck = false;
            this.m_buttonAddMaterial.AutoScaleIcon = false;
            this.m_buttonAddMaterial.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAddMaterial.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAddMaterial.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonAddMaterial.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddMaterial.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddMaterial.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAddMaterial.Checked = false;
            this.m_buttonAddMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonAddMaterial.Description = "";
            this.m_buttonAddMaterial.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonAddMaterial.DisabledIcon = null;
            this.m_buttonAddMaterial.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonAddMaterial.Icon = null;
            this.m_buttonAddMaterial.IconMouseDown = null;
            this.m_buttonAddMaterial.IconMouseOver = null;
            this.m_buttonAddMaterial.Id = null;
            this.m_buttonAddMaterial.IgnoreSkin = false;
            this.m_buttonAddMaterial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonAddMaterial.Location = new System.Drawing.Point(840, 23);
            this.m_buttonAddMaterial.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonAddMaterial.Name = "m_buttonAddMaterial";
            this.m_buttonAddMaterial.OneLine = false;
            this.m_buttonAddMaterial.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAddMaterial.ShowDialogIndicator = false;
            this.m_buttonAddMaterial.ShowMenuIndicator = false;
            this.m_buttonAddMaterial.ShowSettingsIndicator = false;
            this.m_buttonAddMaterial.Size = new System.Drawing.Size(182, 83);
            this.m_buttonAddMaterial.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonAddMaterial.TabIndex = 38;
            this.m_buttonAddMaterial.Text = "Add ";
            this.m_buttonAddMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonAddMaterial.TextAntiAlias = false;
            this.m_buttonAddMaterial.TextOffset = 0;
            this.m_buttonAddMaterial.UseOverline = false;
            this.m_buttonAddMaterial.UseRightLine = false;
            this.m_buttonAddMaterial.UseVisualStyleBackColor = false;
            this.m_buttonAddMaterial.Click += new System.EventHandler(this.m_buttonAddMaterial_Click);
            // 
            // m_labelCountItems
            // 
            this.m_labelCountItems.Location = new System.Drawing.Point(18, 104);
            this.m_labelCountItems.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelCountItems.Name = "m_labelCountItems";
            this.m_labelCountItems.Size = new System.Drawing.Size(268, 23);
            this.m_labelCountItems.TabIndex = 30;
            this.m_labelCountItems.Text = "Count items ***";
            this.m_labelCountItems.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(18, 13);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(236, 38);
            this.label1.TabIndex = 28;
            this.label1.Text = "Search:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_textBoxSearch
            // 
            this.m_textBoxSearch.Location = new System.Drawing.Point(24, 54);
            this.m_textBoxSearch.Margin = new System.Windows.Forms.Padding(4);
            this.m_textBoxSearch.Name = "m_textBoxSearch";
            this.m_textBoxSearch.Size = new System.Drawing.Size(216, 31);
            this.m_textBoxSearch.TabIndex = 22;
            this.m_textBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_textBoxSearch_KeyDown);
            this.m_textBoxSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_textBoxSearch_KeyPress);
            // 
            // m_comboBoxViewMode
            // 
            this.m_comboBoxViewMode.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_comboBoxViewMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxViewMode.DrawText = true;
            this.m_comboBoxViewMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxViewMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxViewMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxViewMode.FormattingEnabled = true;
            this.m_comboBoxViewMode.ItemImageShift = 0;
            this.m_comboBoxViewMode.ItemTextShift = 0F;
            this.m_comboBoxViewMode.Location = new System.Drawing.Point(328, 52);
            this.m_comboBoxViewMode.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxViewMode.Name = "m_comboBoxViewMode";
            this.m_comboBoxViewMode.Size = new System.Drawing.Size(224, 33);
            this.m_comboBoxViewMode.TabIndex = 20;
            this.m_comboBoxViewMode.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxViewMode_SelectedIndexChanged);
            // 
            // m_labelViewMode
            // 
            this.m_labelViewMode.Location = new System.Drawing.Point(328, 10);
            this.m_labelViewMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelViewMode.Name = "m_labelViewMode";
            this.m_labelViewMode.Size = new System.Drawing.Size(226, 44);
            this.m_labelViewMode.TabIndex = 19;
            this.m_labelViewMode.Text = "View :";
            this.m_labelViewMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_panelRight
            // 
            this.m_panelRight.Controls.Add(this.m_listViewDependendFeatures);
            this.m_panelRight.Controls.Add(this.m_panelTopDependetFeatures);
            this.m_panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_panelRight.Location = new System.Drawing.Point(1852, 135);
            this.m_panelRight.Margin = new System.Windows.Forms.Padding(4);
            this.m_panelRight.Name = "m_panelRight";
            this.m_panelRight.Size = new System.Drawing.Size(974, 867);
            this.m_panelRight.TabIndex = 1;
            this.m_panelRight.Visible = false;
            // 
            // m_listViewDependendFeatures
            // 
            this.m_listViewDependendFeatures.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_listViewDependendFeatures.AllowColumnReorder = false;
            this.m_listViewDependendFeatures.AscendingSortedImg = null;
            this.m_listViewDependendFeatures.AutoFocusWhileDragItem = false;
            this.m_listViewDependendFeatures.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_listViewDependendFeatures.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
            this.m_listViewDependendFeatures.CorruptImg = null;
            this.m_listViewDependendFeatures.DescendingSortedImg = null;
            this.m_listViewDependendFeatures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewDependendFeatures.EditMode = true;
            this.m_listViewDependendFeatures.FullRowSelect = true;
            this.m_listViewDependendFeatures.HideSelectionAdvanced = true;
            this.m_listViewDependendFeatures.IsLastColumnFill = true;
            this.m_listViewDependendFeatures.LabelEdit = false;
            this.m_listViewDependendFeatures.LoadingImg = null;
            this.m_listViewDependendFeatures.Location = new System.Drawing.Point(0, 62);
            this.m_listViewDependendFeatures.Margin = new System.Windows.Forms.Padding(6);
            this.m_listViewDependendFeatures.MultiSelect = false;
            this.m_listViewDependendFeatures.NAImg = null;
            this.m_listViewDependendFeatures.Name = "m_listViewDependendFeatures";
            this.m_listViewDependendFeatures.OverrideZoomingOnMouseWheel = false;
            this.m_listViewDependendFeatures.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_listViewDependendFeatures.ShowItemText = true;
            this.m_listViewDependendFeatures.ShowProgressBar = true;
            this.m_listViewDependendFeatures.Size = new System.Drawing.Size(974, 805);
            this.m_listViewDependendFeatures.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.m_listViewDependendFeatures.Sorted = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewDependendFeatures.SortedColumn = -1;
            this.m_listViewDependendFeatures.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewDependendFeatures.TabIndex = 19;
            this.m_listViewDependendFeatures.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.LargeIcon;
            // 
            // m_panelTopDependetFeatures
            // 
            this.m_panelTopDependetFeatures.Controls.Add(this.label2);
            this.m_panelTopDependetFeatures.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTopDependetFeatures.Location = new System.Drawing.Point(0, 0);
            this.m_panelTopDependetFeatures.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelTopDependetFeatures.Name = "m_panelTopDependetFeatures";
            this.m_panelTopDependetFeatures.Size = new System.Drawing.Size(974, 62);
            this.m_panelTopDependetFeatures.TabIndex = 20;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(54, 19);
            this.label2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(488, 25);
            this.label2.TabIndex = 0;
            this.label2.Text = "Dependent Variation Options for selected material";
            // 
            // m_panelMain
            // 
            this.m_panelMain.Controls.Add(this.m_listViewMaterials);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 135);
            this.m_panelMain.Margin = new System.Windows.Forms.Padding(4);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(1852, 867);
            this.m_panelMain.TabIndex = 2;
            // 
            // m_listViewMaterials
            // 
            this.m_listViewMaterials.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_listViewMaterials.AllowColumnReorder = false;
            this.m_listViewMaterials.AscendingSortedImg = null;
            this.m_listViewMaterials.AutoFocusWhileDragItem = false;
            this.m_listViewMaterials.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_listViewMaterials.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
            this.m_listViewMaterials.ContextMenuStrip = this.m_contextMenuMaterialListView;
            this.m_listViewMaterials.CorruptImg = null;
            this.m_listViewMaterials.DescendingSortedImg = null;
            this.m_listViewMaterials.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewMaterials.EditMode = true;
            this.m_listViewMaterials.FullRowSelect = true;
            this.m_listViewMaterials.HideSelectionAdvanced = true;
            this.m_listViewMaterials.IsLastColumnFill = true;
            this.m_listViewMaterials.LabelEdit = false;
            this.m_listViewMaterials.LoadingImg = null;
            this.m_listViewMaterials.Location = new System.Drawing.Point(0, 0);
            this.m_listViewMaterials.Margin = new System.Windows.Forms.Padding(6);
            this.m_listViewMaterials.MultiSelect = true;
            this.m_listViewMaterials.NAImg = null;
            this.m_listViewMaterials.Name = "m_listViewMaterials";
            this.m_listViewMaterials.OverrideZoomingOnMouseWheel = false;
            this.m_listViewMaterials.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_listViewMaterials.ShowItemText = true;
            this.m_listViewMaterials.ShowProgressBar = true;
            this.m_listViewMaterials.Size = new System.Drawing.Size(1852, 867);
            this.m_listViewMaterials.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.m_listViewMaterials.Sorted = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewMaterials.SortedColumn = -1;
            this.m_listViewMaterials.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewMaterials.TabIndex = 18;
            this.m_listViewMaterials.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.LargeIcon;
            this.m_listViewMaterials.SelectedIndexChanged += new System.EventHandler(this.m_listViewMaterials_SelectedIndexChanged);
            this.m_listViewMaterials.DragOver += new System.Windows.Forms.DragEventHandler(this.m_listViewMaterials_DragOver);
            this.m_listViewMaterials.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_listViewMaterials_DragDrop);
            this.m_listViewMaterials.DoubleClick += new System.EventHandler(this.m_listViewMaterials_DoubleClick);
            this.m_listViewMaterials.ChangedValue += new Priteza.Framework.Skin.Controls.ImageListView.ChangedValueDelegate(this.m_listViewMaterials_ChangedValue);
            // 
            // m_contextMenuMaterialListView
            // 
            this.m_contextMenuMaterialListView.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.m_contextMenuMaterialListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemAddNewMaterial,
            this.m_menuItemCreateMaterialFromFiles,
            this.toolStripMenuItem2,
            this.m_menuItemCopyMaterial,
            this.m_menuItemPasteMaterial,
            this.m_menuItemDeleteMaterial,
            this.toolStripMenuItem1,
            this.m_menuItemDeleteUnusedTextures,
            this.m_menuItemEditTextureMapping,
            this.m_menuItemSetRealSizeFromFileDPI,
            this.toolStripMenuItem3,
            this.m_menuItemMaterialPropertis});
            this.m_contextMenuMaterialListView.Name = "m_contextMenuMaterialListView";
            this.m_contextMenuMaterialListView.Size = new System.Drawing.Size(368, 408);
            this.m_contextMenuMaterialListView.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuMaterialListView_Opening);
            // 
            // m_menuItemAddNewMaterial
            // 
            this.m_menuItemAddNewMaterial.Name = "m_menuItemAddNewMaterial";
            this.m_menuItemAddNewMaterial.Size = new System.Drawing.Size(367, 38);
            this.m_menuItemAddNewMaterial.Text = "Add New Material";
            this.m_menuItemAddNewMaterial.Click += new System.EventHandler(this.m_menuItemAddNewMaterial_Click);
            // 
            // m_menuItemCreateMaterialFromFiles
            // 
            this.m_menuItemCreateMaterialFromFiles.Name = "m_menuItemCreateMaterialFromFiles";
            this.m_menuItemCreateMaterialFromFiles.Size = new System.Drawing.Size(367, 38);
            this.m_menuItemCreateMaterialFromFiles.Text = "Create Material From Files";
            this.m_menuItemCreateMaterialFromFiles.Click += new System.EventHandler(this.m_menuItemCreateMaterialFromFiles_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(364, 6);
            // 
            // m_menuItemCopyMaterial
            // 
            this.m_menuItemCopyMaterial.Name = "m_menuItemCopyMaterial";
            this.m_menuItemCopyMaterial.Size = new System.Drawing.Size(367, 38);
            this.m_menuItemCopyMaterial.Text = "Copy";
            this.m_menuItemCopyMaterial.Click += new System.EventHandler(this.m_menuItemCopyMaterial_Click);
            // 
            // m_menuItemPasteMaterial
            // 
            this.m_menuItemPasteMaterial.Name = "m_menuItemPasteMaterial";
            this.m_menuItemPasteMaterial.Size = new System.Drawing.Size(367, 38);
            this.m_menuItemPasteMaterial.Text = "Paste";
            this.m_menuItemPasteMaterial.Click += new System.EventHandler(this.m_menuItemPasteMaterial_Click);
            // 
            // m_menuItemDeleteMaterial
            // 
            this.m_menuItemDeleteMaterial.Name = "m_menuItemDeleteMaterial";
            this.m_menuItemDeleteMaterial.Size = new System.Drawing.Size(367, 38);
            this.m_menuItemDeleteMaterial.Text = "Delete";
            this.m_menuItemDeleteMaterial.Click += new System.EventHandler(this.m_menuItemDeleteMaterial_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(364, 6);
            // 
            // m_menuItemDeleteUnusedTextures
            // 
            this.m_menuItemDeleteUnusedTextures.Name = "m_menuItemDeleteUnusedTextures";
            this.m_menuItemDeleteUnusedTextures.Size = new System.Drawing.Size(367, 38);
            this.m_menuItemDeleteUnusedTextures.Text = "Delete unused textures";
            this.m_menuItemDeleteUnusedTextures.Click += new System.EventHandler(this.m_menuItemDeleteUnusedTextures_Click);
            // 
            // m_menuItemEditTextureMapping
            // 
            this.m_menuItemEditTextureMapping.Name = "m_menuItemEditTextureMapping";
            this.m_menuItemEditTextureMapping.Size = new System.Drawing.Size(367, 38);
            this.m_menuItemEditTextureMapping.Text = "Edit Texture Mapping";
            this.m_menuItemEditTextureMapping.Click += new System.EventHandler(this.m_menuItemEditTextureMapping_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(364, 6);
            // 
            // m_menuItemMaterialPropertis
            // 
            this.m_menuItemMaterialPropertis.Name = "m_menuItemMaterialPropertis";
            this.m_menuItemMaterialPropertis.Size = new System.Drawing.Size(367, 38);
            this.m_menuItemMaterialPropertis.Text = "Properties";
            this.m_menuItemMaterialPropertis.Click += new System.EventHandler(this.m_menuItemMaterialPropertis_Click);
            // 
            // m_splitterRight
            // 
            this.m_splitterRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_splitterRight.Location = new System.Drawing.Point(1846, 135);
            this.m_splitterRight.Margin = new System.Windows.Forms.Padding(4);
            this.m_splitterRight.Name = "m_splitterRight";
            this.m_splitterRight.Size = new System.Drawing.Size(6, 867);
            this.m_splitterRight.TabIndex = 3;
            this.m_splitterRight.TabStop = false;
            // 
            // m_openFileDialog
            // 
            this.m_openFileDialog.FileName = "m_openFileDialog";
            this.m_openFileDialog.Filter = "Files|*.jpg;*.jpeg;*.png;*.bmp;";
            // 
            // m_menuItemSetRealSizeFromFileDPI
            // 
            this.m_menuItemSetRealSizeFromFileDPI.Name = "m_menuItemSetRealSizeFromFileDPI";
            this.m_menuItemSetRealSizeFromFileDPI.Size = new System.Drawing.Size(367, 38);
            this.m_menuItemSetRealSizeFromFileDPI.Text = "Set Real Size from file DPI";
            this.m_menuItemSetRealSizeFromFileDPI.Click += new System.EventHandler(this.m_menuItemSetRealMeasurementFromFileDPI_Click);
            // 
            // MaterialsListViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitterRight);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.m_panelRight);
            this.Controls.Add(this.m_panelTop);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "IDMMaterialsListViewControl";
            this.Size = new System.Drawing.Size(2826, 1002);
            this.m_panelTop.ResumeLayout(false);
            this.m_panelTop.PerformLayout();
            this.m_panelRight.ResumeLayout(false);
            this.m_panelTopDependetFeatures.ResumeLayout(false);
            this.m_panelTopDependetFeatures.PerformLayout();
            this.m_panelMain.ResumeLayout(false);
            this.m_contextMenuMaterialListView.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel m_panelTop;
        private System.Windows.Forms.Panel m_panelRight;
        private System.Windows.Forms.Panel m_panelMain;
        private System.Windows.Forms.Splitter m_splitterRight;
        private Priteza.Framework.Skin.Controls.ImageListView m_listViewMaterials;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxViewMode;
        private System.Windows.Forms.Label m_labelViewMode;
        private System.Windows.Forms.TextBox m_textBoxSearch;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label m_labelCountItems;
        private Priteza.Framework.Skin.Controls.ImageListView m_listViewDependendFeatures;
        private System.Windows.Forms.Panel m_panelTopDependetFeatures;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuMaterialListView;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemAddNewMaterial;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCopyMaterial;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemPasteMaterial;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemDeleteMaterial;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemMaterialPropertis;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemDeleteUnusedTextures;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemEditTextureMapping;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDelete;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonEdit;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxMaterialFilter;
        private System.Windows.Forms.Label label3;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonShowDependencyItems;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonEditMaping2;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonExportCsv;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonImportCsv;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonZoomOut;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonZoomIn;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonSearch2;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCreateMaterialFromFiles;
        private System.Windows.Forms.OpenFileDialog m_openFileDialog;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemSetRealSizeFromFileDPI;
    }
}
