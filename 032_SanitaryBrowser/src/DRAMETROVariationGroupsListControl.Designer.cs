using BrightIdeasSoftware;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.MiroTo.BasketBrowser;

namespace SanitaryBrowser
{
    partial class DrametroVariationGroupsListControl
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
            this.m_treeListViewVariationGroup = new TreeListView();
            this.m_contextMenuStripFeature = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemAddVariationGroup = new AdvancedToolStripMenuItem();
            this.m_menuItemCreateSubVariationGroup = new AdvancedToolStripMenuItem();
            this.m_menuItemAttachVariationGrpoupToVarObject = new AdvancedToolStripMenuItem();
            this.m_menuItemDettachSelectedVariationGroupFromVarObjectTool = new AdvancedToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemCopyVariationGroup = new AdvancedToolStripMenuItem();
            this.m_menuItemPasteVariationGroup = new AdvancedToolStripMenuItem();
            this.m_menuItemDeleteVariationGroup = new AdvancedToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemPropertiesVariationGroup = new AdvancedToolStripMenuItem();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_buttonShowDependentObjects = new AdvancedButton();
            this.m_buttonFilteredSeriesVariationGroup = new AdvancedButton();
            this.m_pritezaButtonDelete = new AdvancedButton();
            this.m_pritezaButtonEditVariationGroup = new AdvancedButton();
            this.m_pritezaButtonAddVariationGroup = new AdvancedButton();
            this.m_checkBoxShowSecondary = new System.Windows.Forms.CheckBox();
            this.m_searchObjectTextBoxControlSearch = new SearchObjectTextBoxControl();
            this.m_labelQuickSearch = new System.Windows.Forms.Label();
            this.splitterLeft = new System.Windows.Forms.Splitter();
            this.m_panelVariationItems = new System.Windows.Forms.Panel();
            this.m_imageListViewVariationItems = new ImageListView();
            this.contextMenuStripVariationItems = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemCreateVariationItem = new AdvancedToolStripMenuItem();
            this.m_menuItemCreateSubVariationItem = new AdvancedToolStripMenuItem();
            this.m_menuItemCreateNewSubVariationGroup = new AdvancedToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemCopyVariationItem = new AdvancedToolStripMenuItem();
            this.m_menuItemPasteVariationItem = new AdvancedToolStripMenuItem();
            this.m_menuItemDeleteVariationItem = new AdvancedToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemSetItemAsDefault = new AdvancedToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemVariationItemProperties = new AdvancedToolStripMenuItem();
            this.m_panelBottomSizeVariationItem = new System.Windows.Forms.Panel();
            this.m_panelTopVariationItems = new System.Windows.Forms.Panel();
            this.m_comboBoxViewMode = new AdvancedComboBox();
            this.m_labelViewMode = new System.Windows.Forms.Label();
            this.m_searchObjectTextBoxControlSearchVariationItems = new SearchObjectTextBoxControl();
            this.label1 = new System.Windows.Forms.Label();
            this.m_panelRightDependendObjects = new System.Windows.Forms.Panel();
            this.m_splitter_RightDependendObjects = new System.Windows.Forms.Splitter();
            this.m_drametroGeometryTransformationVariationControl = new DrametroSizeVariationControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeListViewVariationGroup)).BeginInit();
            this.m_contextMenuStripFeature.SuspendLayout();
            this.m_panelTop.SuspendLayout();
            this.m_panelVariationItems.SuspendLayout();
            this.contextMenuStripVariationItems.SuspendLayout();
            this.m_panelBottomSizeVariationItem.SuspendLayout();
            this.m_panelTopVariationItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_treeListViewVariationGroup
            // 
            this.m_treeListViewVariationGroup.ContextMenuStrip = this.m_contextMenuStripFeature;
            this.m_treeListViewVariationGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_treeListViewVariationGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_treeListViewVariationGroup.FullRowSelect = true;
            this.m_treeListViewVariationGroup.HideSelection = false;
            this.m_treeListViewVariationGroup.Location = new System.Drawing.Point(0, 108);
            this.m_treeListViewVariationGroup.Margin = new System.Windows.Forms.Padding(4);
            this.m_treeListViewVariationGroup.Name = "m_treeListViewVariationGroup";
            this.m_treeListViewVariationGroup.ShowGroups = false;
            this.m_treeListViewVariationGroup.Size = new System.Drawing.Size(1328, 1280);
            this.m_treeListViewVariationGroup.TabIndex = 2;
            this.m_treeListViewVariationGroup.UseCompatibleStateImageBehavior = false;
            this.m_treeListViewVariationGroup.UseHotItem = true;
            this.m_treeListViewVariationGroup.View = System.Windows.Forms.View.Details;
            this.m_treeListViewVariationGroup.VirtualMode = true;
            this.m_treeListViewVariationGroup.Expanding += new System.EventHandler<TreeBranchExpandingEventArgs>(this.m_treeListViewVariationGroup_Expanding);
            this.m_treeListViewVariationGroup.SelectedIndexChanged += new System.EventHandler(this.VariationGroupListObjectSelectedChanged);
            // 
            // m_contextMenuStripFeature
            // 
            this.m_contextMenuStripFeature.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.m_contextMenuStripFeature.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemAddVariationGroup,
            this.m_menuItemCreateSubVariationGroup,
            this.m_menuItemAttachVariationGrpoupToVarObject,
            this.m_menuItemDettachSelectedVariationGroupFromVarObjectTool,
            this.toolStripMenuItem2,
            this.m_menuItemCopyVariationGroup,
            this.m_menuItemPasteVariationGroup,
            this.m_menuItemDeleteVariationGroup,
            this.toolStripMenuItem4,
            this.m_menuItemPropertiesVariationGroup});
            this.m_contextMenuStripFeature.Name = "m_contextMenuStripFeature";
            this.m_contextMenuStripFeature.Size = new System.Drawing.Size(608, 320);
            this.m_contextMenuStripFeature.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextFeatureOpening);
            // 
            // m_menuItemAddVariationGroup
            // 
            this.m_menuItemAddVariationGroup.Name = "m_menuItemAddVariationGroup";
            this.m_menuItemAddVariationGroup.Size = new System.Drawing.Size(607, 38);
            this.m_menuItemAddVariationGroup.Text = "Create Variation group";
            this.m_menuItemAddVariationGroup.Click += new System.EventHandler(this.OnAddVariationGroup);
            // 
            // m_menuItemCreateSubVariationGroup
            // 
            this.m_menuItemCreateSubVariationGroup.Name = "m_menuItemCreateSubVariationGroup";
            this.m_menuItemCreateSubVariationGroup.Size = new System.Drawing.Size(607, 38);
            this.m_menuItemCreateSubVariationGroup.Text = "Create Sub Variation Groups and Items";
            this.m_menuItemCreateSubVariationGroup.Visible = false;
            // 
            // m_menuItemAttachVariationGrpoupToVarObject
            // 
            this.m_menuItemAttachVariationGrpoupToVarObject.Name = "m_menuItemAttachVariationGrpoupToVarObject";
            this.m_menuItemAttachVariationGrpoupToVarObject.Size = new System.Drawing.Size(607, 38);
            this.m_menuItemAttachVariationGrpoupToVarObject.Text = "Attach Variation Group to VarObject";
            this.m_menuItemAttachVariationGrpoupToVarObject.Click += new System.EventHandler(this.OnAttachVariationGroup);
            // 
            // m_menuItemDettachSelectedVariationGroupFromVarObjectTool
            // 
            this.m_menuItemDettachSelectedVariationGroupFromVarObjectTool.Name = "m_menuItemDettachSelectedVariationGroupFromVarObjectTool";
            this.m_menuItemDettachSelectedVariationGroupFromVarObjectTool.Size = new System.Drawing.Size(607, 38);
            this.m_menuItemDettachSelectedVariationGroupFromVarObjectTool.Text = "Dettach selected Variation Group from VarObject";
            this.m_menuItemDettachSelectedVariationGroupFromVarObjectTool.Click += new System.EventHandler(this.OnDetachVariationGroup);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(604, 6);
            // 
            // m_menuItemCopyVariationGroup
            // 
            this.m_menuItemCopyVariationGroup.Name = "m_menuItemCopyVariationGroup";
            this.m_menuItemCopyVariationGroup.Size = new System.Drawing.Size(607, 38);
            this.m_menuItemCopyVariationGroup.Text = "Copy";
            this.m_menuItemCopyVariationGroup.Click += new System.EventHandler(this.OnCopyVariationGroup);
            // 
            // m_menuItemPasteVariationGroup
            // 
            this.m_menuItemPasteVariationGroup.Name = "m_menuItemPasteVariationGroup";
            this.m_menuItemPasteVariationGroup.Size = new System.Drawing.Size(607, 38);
            this.m_menuItemPasteVariationGroup.Text = "Paste";
            this.m_menuItemPasteVariationGroup.Click += new System.EventHandler(this.OnPasteVariationGroup);
            // 
            // m_menuItemDeleteVariationGroup
            // 
            this.m_menuItemDeleteVariationGroup.Name = "m_menuItemDeleteVariationGroup";
            this.m_menuItemDeleteVariationGroup.Size = new System.Drawing.Size(607, 38);
            this.m_menuItemDeleteVariationGroup.Text = "Delete";
            this.m_menuItemDeleteVariationGroup.Click += new System.EventHandler(this.OnDeleteVariationGroup);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(604, 6);
            // 
            // m_menuItemPropertiesVariationGroup
            // 
            this.m_menuItemPropertiesVariationGroup.Name = "m_menuItemPropertiesVariationGroup";
            this.m_menuItemPropertiesVariationGroup.Size = new System.Drawing.Size(607, 38);
            this.m_menuItemPropertiesVariationGroup.Text = "Properties";
            this.m_menuItemPropertiesVariationGroup.Click += new System.EventHandler(this.OnVariationGroupProperties);
            // 
            // m_panelTop
            // 
            this.m_panelTop.Controls.Add(this.m_buttonShowDependentObjects);
            this.m_panelTop.Controls.Add(this.m_buttonFilteredSeriesVariationGroup);
            this.m_panelTop.Controls.Add(this.m_pritezaButtonDelete);
            this.m_panelTop.Controls.Add(this.m_pritezaButtonEditVariationGroup);
            this.m_panelTop.Controls.Add(this.m_pritezaButtonAddVariationGroup);
            this.m_panelTop.Controls.Add(this.m_checkBoxShowSecondary);
            this.m_panelTop.Controls.Add(this.m_searchObjectTextBoxControlSearch);
            this.m_panelTop.Controls.Add(this.m_labelQuickSearch);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Margin = new System.Windows.Forms.Padding(4);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(2887, 108);
            this.m_panelTop.TabIndex = 3;
            // 
            // m_buttonShowDependentObjects
            // 
            this.m_buttonShowDependentObjects.ActiveTextColor = false;
            this.m_buttonShowDependentObjects.AdvancedMode = false;
            this.m_buttonShowDependentObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonShowDependentObjects.AutoCheck = true;
            this.m_buttonShowDependentObjects.AutoScaleIcon = false;
            this.m_buttonShowDependentObjects.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShowDependentObjects.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonShowDependentObjects.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonShowDependentObjects.BorderStyleLeft = BorderStyles.None;
            this.m_buttonShowDependentObjects.BorderStyleRight = BorderStyles.None;
            this.m_buttonShowDependentObjects.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonShowDependentObjects.Checked = false;
            this.m_buttonShowDependentObjects.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonShowDependentObjects.Description = "";
            this.m_buttonShowDependentObjects.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonShowDependentObjects.DisabledIcon = null;
            this.m_buttonShowDependentObjects.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonShowDependentObjects.Icon = null;
            this.m_buttonShowDependentObjects.IconID = null;
            this.m_buttonShowDependentObjects.IconMouseDown = null;
            this.m_buttonShowDependentObjects.IconMouseOver = null;
            this.m_buttonShowDependentObjects.Id = null;
            this.m_buttonShowDependentObjects.IgnoreSkin = false;
            this.m_buttonShowDependentObjects.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonShowDependentObjects.Location = new System.Drawing.Point(2579, 15);
            this.m_buttonShowDependentObjects.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonShowDependentObjects.Name = "m_buttonShowDependentObjects";
            this.m_buttonShowDependentObjects.OneLine = false;
            this.m_buttonShowDependentObjects.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonShowDependentObjects.ShowDialogIndicator = false;
            this.m_buttonShowDependentObjects.ShowMenuIndicator = false;
            this.m_buttonShowDependentObjects.ShowSettingsIndicator = false;
            this.m_buttonShowDependentObjects.Size = new System.Drawing.Size(290, 83);
            this.m_buttonShowDependentObjects.Style = ButtonStyles.Normal;
            this.m_buttonShowDependentObjects.TabIndex = 60;
            this.m_buttonShowDependentObjects.Text = "Dependend Objects";
            this.m_buttonShowDependentObjects.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonShowDependentObjects.TextAntiAlias = false;
            this.m_buttonShowDependentObjects.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_buttonShowDependentObjects.TextOffset = 0;
            this.m_buttonShowDependentObjects.UseOverline = false;
            this.m_buttonShowDependentObjects.UseRightLine = false;
            this.m_buttonShowDependentObjects.UseVisualStyleBackColor = false;
            this.m_buttonShowDependentObjects.Click += new System.EventHandler(this.OnShowDependentObjectsClick);
            // 
            // m_buttonFilteredSeriesVariationGroup
            // 
            this.m_buttonFilteredSeriesVariationGroup.ActiveTextColor = false;
            this.m_buttonFilteredSeriesVariationGroup.AdvancedMode = false;
            this.m_buttonFilteredSeriesVariationGroup.AutoCheck = true;
            this.m_buttonFilteredSeriesVariationGroup.AutoScaleIcon = false;
            this.m_buttonFilteredSeriesVariationGroup.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonFilteredSeriesVariationGroup.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFilteredSeriesVariationGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonFilteredSeriesVariationGroup.BorderStyleLeft = BorderStyles.None;
            this.m_buttonFilteredSeriesVariationGroup.BorderStyleRight = BorderStyles.None;
            this.m_buttonFilteredSeriesVariationGroup.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFilteredSeriesVariationGroup.Checked = false;
            this.m_buttonFilteredSeriesVariationGroup.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFilteredSeriesVariationGroup.Description = "";
            this.m_buttonFilteredSeriesVariationGroup.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonFilteredSeriesVariationGroup.DisabledIcon = null;
            this.m_buttonFilteredSeriesVariationGroup.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFilteredSeriesVariationGroup.Icon = null;
            this.m_buttonFilteredSeriesVariationGroup.IconID = null;
            this.m_buttonFilteredSeriesVariationGroup.IconMouseDown = null;
            this.m_buttonFilteredSeriesVariationGroup.IconMouseOver = null;
            this.m_buttonFilteredSeriesVariationGroup.Id = null;
            this.m_buttonFilteredSeriesVariationGroup.IgnoreSkin = false;
            this.m_buttonFilteredSeriesVariationGroup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonFilteredSeriesVariationGroup.Location = new System.Drawing.Point(538, 15);
            this.m_buttonFilteredSeriesVariationGroup.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonFilteredSeriesVariationGroup.Name = "m_buttonFilteredSeriesVariationGroup";
            this.m_buttonFilteredSeriesVariationGroup.OneLine = false;
            this.m_buttonFilteredSeriesVariationGroup.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFilteredSeriesVariationGroup.ShowDialogIndicator = false;
            this.m_buttonFilteredSeriesVariationGroup.ShowMenuIndicator = false;
            this.m_buttonFilteredSeriesVariationGroup.ShowSettingsIndicator = false;
            this.m_buttonFilteredSeriesVariationGroup.Size = new System.Drawing.Size(315, 83);
            this.m_buttonFilteredSeriesVariationGroup.Style = ButtonStyles.Normal;
            this.m_buttonFilteredSeriesVariationGroup.TabIndex = 59;
            this.m_buttonFilteredSeriesVariationGroup.Text = "Filter Series Variations";
            this.m_buttonFilteredSeriesVariationGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonFilteredSeriesVariationGroup.TextAntiAlias = false;
            this.m_buttonFilteredSeriesVariationGroup.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_buttonFilteredSeriesVariationGroup.TextOffset = 0;
            this.m_buttonFilteredSeriesVariationGroup.UseOverline = false;
            this.m_buttonFilteredSeriesVariationGroup.UseRightLine = false;
            this.m_buttonFilteredSeriesVariationGroup.UseVisualStyleBackColor = false;
            this.m_buttonFilteredSeriesVariationGroup.Click += new System.EventHandler(this.VariationGroupUserGroupSelectedIndexChanged);
            // 
            // m_pritezaButtonDelete
            // 
            this.m_pritezaButtonDelete.ActiveTextColor = false;
            this.m_pritezaButtonDelete.AdvancedMode = false;
            this.m_pritezaButtonDelete.AutoCheck = false;
            this.m_pritezaButtonDelete.AutoScaleIcon = false;
            this.m_pritezaButtonDelete.BackColor = System.Drawing.Color.Transparent;
            this.m_pritezaButtonDelete.BackColorGradient = System.Drawing.Color.White;
            this.m_pritezaButtonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_pritezaButtonDelete.BorderStyleLeft = BorderStyles.None;
            this.m_pritezaButtonDelete.BorderStyleRight = BorderStyles.None;
            this.m_pritezaButtonDelete.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_pritezaButtonDelete.Checked = false;
            this.m_pritezaButtonDelete.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pritezaButtonDelete.Description = "";
            this.m_pritezaButtonDelete.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_pritezaButtonDelete.DisabledIcon = null;
            this.m_pritezaButtonDelete.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pritezaButtonDelete.Icon = null;
            this.m_pritezaButtonDelete.IconID = null;
            this.m_pritezaButtonDelete.IconMouseDown = null;
            this.m_pritezaButtonDelete.IconMouseOver = null;
            this.m_pritezaButtonDelete.Id = null;
            this.m_pritezaButtonDelete.IgnoreSkin = false;
            this.m_pritezaButtonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_pritezaButtonDelete.Location = new System.Drawing.Point(1307, 15);
            this.m_pritezaButtonDelete.Margin = new System.Windows.Forms.Padding(6);
            this.m_pritezaButtonDelete.Name = "m_buttonDelete";
            this.m_pritezaButtonDelete.OneLine = false;
            this.m_pritezaButtonDelete.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_pritezaButtonDelete.ShowDialogIndicator = false;
            this.m_pritezaButtonDelete.ShowMenuIndicator = false;
            this.m_pritezaButtonDelete.ShowSettingsIndicator = false;
            this.m_pritezaButtonDelete.Size = new System.Drawing.Size(182, 83);
            this.m_pritezaButtonDelete.Style = ButtonStyles.Normal;
            this.m_pritezaButtonDelete.TabIndex = 58;
            this.m_pritezaButtonDelete.Text = "Delete";
            this.m_pritezaButtonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_pritezaButtonDelete.TextAntiAlias = false;
            this.m_pritezaButtonDelete.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_pritezaButtonDelete.TextOffset = 0;
            this.m_pritezaButtonDelete.UseOverline = false;
            this.m_pritezaButtonDelete.UseRightLine = false;
            this.m_pritezaButtonDelete.UseVisualStyleBackColor = false;
            this.m_pritezaButtonDelete.Click += new System.EventHandler(this.OnDeleteVarObject);
            // 
            // m_pritezaButtonEditVariationGroup
            // 
            this.m_pritezaButtonEditVariationGroup.ActiveTextColor = false;
            this.m_pritezaButtonEditVariationGroup.AdvancedMode = false;
            this.m_pritezaButtonEditVariationGroup.AutoCheck = false;
            this.m_pritezaButtonEditVariationGroup.AutoScaleIcon = false;
            this.m_pritezaButtonEditVariationGroup.BackColor = System.Drawing.Color.Transparent;
            this.m_pritezaButtonEditVariationGroup.BackColorGradient = System.Drawing.Color.White;
            this.m_pritezaButtonEditVariationGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_pritezaButtonEditVariationGroup.BorderStyleLeft = BorderStyles.None;
            this.m_pritezaButtonEditVariationGroup.BorderStyleRight = BorderStyles.None;
            this.m_pritezaButtonEditVariationGroup.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_pritezaButtonEditVariationGroup.Checked = false;
            this.m_pritezaButtonEditVariationGroup.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pritezaButtonEditVariationGroup.Description = "";
            this.m_pritezaButtonEditVariationGroup.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_pritezaButtonEditVariationGroup.DisabledIcon = null;
            this.m_pritezaButtonEditVariationGroup.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pritezaButtonEditVariationGroup.Icon = null;
            this.m_pritezaButtonEditVariationGroup.IconID = null;
            this.m_pritezaButtonEditVariationGroup.IconMouseDown = null;
            this.m_pritezaButtonEditVariationGroup.IconMouseOver = null;
            this.m_pritezaButtonEditVariationGroup.Id = null;
            this.m_pritezaButtonEditVariationGroup.IgnoreSkin = false;
            this.m_pritezaButtonEditVariationGroup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_pritezaButtonEditVariationGroup.Location = new System.Drawing.Point(1115, 15);
            this.m_pritezaButtonEditVariationGroup.Margin = new System.Windows.Forms.Padding(6);
            this.m_pritezaButtonEditVariationGroup.Name = "m_buttonEditVariationGroup";
            this.m_pritezaButtonEditVariationGroup.OneLine = false;
            this.m_pritezaButtonEditVariationGroup.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_pritezaButtonEditVariationGroup.ShowDialogIndicator = false;
            this.m_pritezaButtonEditVariationGroup.ShowMenuIndicator = false;
            this.m_pritezaButtonEditVariationGroup.ShowSettingsIndicator = false;
            this.m_pritezaButtonEditVariationGroup.Size = new System.Drawing.Size(182, 83);
            this.m_pritezaButtonEditVariationGroup.Style = ButtonStyles.Normal;
            this.m_pritezaButtonEditVariationGroup.TabIndex = 57;
            this.m_pritezaButtonEditVariationGroup.Text = "Edit";
            this.m_pritezaButtonEditVariationGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_pritezaButtonEditVariationGroup.TextAntiAlias = false;
            this.m_pritezaButtonEditVariationGroup.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_pritezaButtonEditVariationGroup.TextOffset = 0;
            this.m_pritezaButtonEditVariationGroup.UseOverline = false;
            this.m_pritezaButtonEditVariationGroup.UseRightLine = false;
            this.m_pritezaButtonEditVariationGroup.UseVisualStyleBackColor = false;
            this.m_pritezaButtonEditVariationGroup.Click += new System.EventHandler(this.OnVariationGroupProperties);
            // 
            // m_pritezaButtonAddVariationGroup
            // 
            this.m_pritezaButtonAddVariationGroup.ActiveTextColor = false;
            this.m_pritezaButtonAddVariationGroup.AdvancedMode = false;
            this.m_pritezaButtonAddVariationGroup.AutoCheck = false;
            this.m_pritezaButtonAddVariationGroup.AutoScaleIcon = false;
            this.m_pritezaButtonAddVariationGroup.BackColor = System.Drawing.Color.Transparent;
            this.m_pritezaButtonAddVariationGroup.BackColorGradient = System.Drawing.Color.White;
            this.m_pritezaButtonAddVariationGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_pritezaButtonAddVariationGroup.BorderStyleLeft = BorderStyles.None;
            this.m_pritezaButtonAddVariationGroup.BorderStyleRight = BorderStyles.None;
            this.m_pritezaButtonAddVariationGroup.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_pritezaButtonAddVariationGroup.Checked = false;
            this.m_pritezaButtonAddVariationGroup.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pritezaButtonAddVariationGroup.Description = "";
            this.m_pritezaButtonAddVariationGroup.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_pritezaButtonAddVariationGroup.DisabledIcon = null;
            this.m_pritezaButtonAddVariationGroup.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pritezaButtonAddVariationGroup.Icon = null;
            this.m_pritezaButtonAddVariationGroup.IconID = null;
            this.m_pritezaButtonAddVariationGroup.IconMouseDown = null;
            this.m_pritezaButtonAddVariationGroup.IconMouseOver = null;
            this.m_pritezaButtonAddVariationGroup.Id = null;
            this.m_pritezaButtonAddVariationGroup.IgnoreSkin = false;
            this.m_pritezaButtonAddVariationGroup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_pritezaButtonAddVariationGroup.Location = new System.Drawing.Point(919, 15);
            this.m_pritezaButtonAddVariationGroup.Margin = new System.Windows.Forms.Padding(6);
            this.m_pritezaButtonAddVariationGroup.Name = "m_buttonAddVariationGroup";
            this.m_pritezaButtonAddVariationGroup.OneLine = false;
            this.m_pritezaButtonAddVariationGroup.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_pritezaButtonAddVariationGroup.ShowDialogIndicator = false;
            this.m_pritezaButtonAddVariationGroup.ShowMenuIndicator = false;
            this.m_pritezaButtonAddVariationGroup.ShowSettingsIndicator = false;
            this.m_pritezaButtonAddVariationGroup.Size = new System.Drawing.Size(182, 83);
            this.m_pritezaButtonAddVariationGroup.Style = ButtonStyles.Normal;
            this.m_pritezaButtonAddVariationGroup.TabIndex = 56;
            this.m_pritezaButtonAddVariationGroup.Text = "Add ";
            this.m_pritezaButtonAddVariationGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_pritezaButtonAddVariationGroup.TextAntiAlias = false;
            this.m_pritezaButtonAddVariationGroup.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_pritezaButtonAddVariationGroup.TextOffset = 0;
            this.m_pritezaButtonAddVariationGroup.UseOverline = false;
            this.m_pritezaButtonAddVariationGroup.UseRightLine = false;
            this.m_pritezaButtonAddVariationGroup.UseVisualStyleBackColor = false;
            this.m_pritezaButtonAddVariationGroup.Click += new System.EventHandler(this.OnAddVariationGroup);
            // 
            // m_checkBoxShowSecondary
            // 
            this.m_checkBoxShowSecondary.AutoSize = true;
            this.m_checkBoxShowSecondary.Checked = true;
            this.m_checkBoxShowSecondary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxShowSecondary.Location = new System.Drawing.Point(328, 52);
            this.m_checkBoxShowSecondary.Margin = new System.Windows.Forms.Padding(4);
            this.m_checkBoxShowSecondary.Name = "m_checkBoxShowRootVariation";
            this.m_checkBoxShowSecondary.Size = new System.Drawing.Size(180, 29);
            this.m_checkBoxShowSecondary.TabIndex = 51;
            this.m_checkBoxShowSecondary.Text = "Root Variation";
            this.m_checkBoxShowSecondary.UseVisualStyleBackColor = true;
            this.m_checkBoxShowSecondary.CheckedChanged += new System.EventHandler(this.VariationClearClick);
            // 
            // m_searchObjectTextBoxControlSearch
            // 
            this.m_searchObjectTextBoxControlSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_searchObjectTextBoxControlSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_searchObjectTextBoxControlSearch.Location = new System.Drawing.Point(24, 52);
            this.m_searchObjectTextBoxControlSearch.Margin = new System.Windows.Forms.Padding(12);
            this.m_searchObjectTextBoxControlSearch.MinimumSize = new System.Drawing.Size(200, 38);
            this.m_searchObjectTextBoxControlSearch.Name = "m_textBoxQuickSearchInVariationGroups";
            this.m_searchObjectTextBoxControlSearch.Size = new System.Drawing.Size(273, 38);
            this.m_searchObjectTextBoxControlSearch.TabIndex = 49;
            // 
            // m_labelQuickSearch
            // 
            this.m_labelQuickSearch.Location = new System.Drawing.Point(24, 15);
            this.m_labelQuickSearch.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelQuickSearch.Name = "m_labelQuickSearch";
            this.m_labelQuickSearch.Size = new System.Drawing.Size(260, 31);
            this.m_labelQuickSearch.TabIndex = 50;
            this.m_labelQuickSearch.Text = "Search:";
            this.m_labelQuickSearch.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // splitterLeft
            // 
            this.splitterLeft.Location = new System.Drawing.Point(1328, 108);
            this.splitterLeft.Margin = new System.Windows.Forms.Padding(4);
            this.splitterLeft.Name = "m_splitterLeft";
            this.splitterLeft.Size = new System.Drawing.Size(4, 1280);
            this.splitterLeft.TabIndex = 4;
            this.splitterLeft.TabStop = false;
            // 
            // m_panelVariationItems
            // 
            this.m_panelVariationItems.Controls.Add(this.m_imageListViewVariationItems);
            this.m_panelVariationItems.Controls.Add(this.m_panelBottomSizeVariationItem);
            this.m_panelVariationItems.Controls.Add(this.m_panelTopVariationItems);
            this.m_panelVariationItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelVariationItems.Location = new System.Drawing.Point(1332, 108);
            this.m_panelVariationItems.Margin = new System.Windows.Forms.Padding(4);
            this.m_panelVariationItems.Name = "m_panelVariationItems";
            this.m_panelVariationItems.Size = new System.Drawing.Size(936, 1280);
            this.m_panelVariationItems.TabIndex = 5;
            // 
            // m_imageListViewVariationItems
            // 
            this.m_imageListViewVariationItems.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_imageListViewVariationItems.AllowColumnReorder = false;
            this.m_imageListViewVariationItems.AscendingSortedImg = null;
            this.m_imageListViewVariationItems.AutoFocusWhileDragItem = false;
            this.m_imageListViewVariationItems.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_imageListViewVariationItems.CellSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
            this.m_imageListViewVariationItems.ContextMenuStrip = this.contextMenuStripVariationItems;
            this.m_imageListViewVariationItems.CorruptImg = null;
            this.m_imageListViewVariationItems.DescendingSortedImg = null;
            this.m_imageListViewVariationItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_imageListViewVariationItems.EditMode = true;
            this.m_imageListViewVariationItems.EnableAdvancedScrollbar = false;
            this.m_imageListViewVariationItems.FullRowSelect = true;
            this.m_imageListViewVariationItems.HideSelectionAdvanced = true;
            this.m_imageListViewVariationItems.IsLastColumnFill = true;
            this.m_imageListViewVariationItems.LabelEdit = false;
            this.m_imageListViewVariationItems.LoadingImg = null;
            this.m_imageListViewVariationItems.Location = new System.Drawing.Point(0, 102);
            this.m_imageListViewVariationItems.Margin = new System.Windows.Forms.Padding(6);
            this.m_imageListViewVariationItems.MultiSelect = true;
            this.m_imageListViewVariationItems.NAImg = null;
            this.m_imageListViewVariationItems.Name = "m_listViewVariationItems";
            this.m_imageListViewVariationItems.OverrideZoomingOnMouseWheel = false;
            this.m_imageListViewVariationItems.RowSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_imageListViewVariationItems.ShowAdvancedScrollbar = false;
            this.m_imageListViewVariationItems.ShowItemText = true;
            this.m_imageListViewVariationItems.ShowProgressBar = true;
            this.m_imageListViewVariationItems.Size = new System.Drawing.Size(936, 1031);
            this.m_imageListViewVariationItems.SizeImageOfBothMode = new System.Drawing.Size(40, 40);
            this.m_imageListViewVariationItems.Sorted = System.Windows.Forms.SortOrder.Ascending;
            this.m_imageListViewVariationItems.SortedColumn = -1;
            this.m_imageListViewVariationItems.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_imageListViewVariationItems.TabIndex = 26;
            this.m_imageListViewVariationItems.ViewMode = ImageListViewMode.Details;
            this.m_imageListViewVariationItems.SelectedIndexChanged += new System.EventHandler(this.OnSelectVariationItem);
            // 
            // contextMenuStripVariationItems
            // 
            this.contextMenuStripVariationItems.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenuStripVariationItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemCreateVariationItem,
            this.m_menuItemCreateSubVariationItem,
            this.toolStripSeparator1,
            this.m_menuItemCopyVariationItem,
            this.m_menuItemPasteVariationItem,
            this.m_menuItemDeleteVariationItem,
            this.toolStripSeparator2,
            this.m_menuItemSetItemAsDefault,
            this.toolStripSeparator3,
            this.m_menuItemVariationItemProperties});
            this.contextMenuStripVariationItems.Name = "m_contextMenuStripFeature";
            this.contextMenuStripVariationItems.Size = new System.Drawing.Size(361, 288);
            this.contextMenuStripVariationItems.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextFeatureOpeningVariationItems);
            // 
            // m_menuItemCreateVariationItem
            // 
            this.m_menuItemCreateVariationItem.Name = "m_menuItemCreateVariationItem";
            this.m_menuItemCreateVariationItem.Size = new System.Drawing.Size(360, 38);
            this.m_menuItemCreateVariationItem.Text = "Create Variation Item";
            this.m_menuItemCreateVariationItem.Click += new System.EventHandler(this.OnAddVariationItem);
            // 
            // m_menuItemCreateSubVariationItem
            // 
            this.m_menuItemCreateSubVariationItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemCreateNewSubVariationGroup});
            this.m_menuItemCreateSubVariationItem.Name = "m_menuItemCreateSubVariationItem";
            this.m_menuItemCreateSubVariationItem.Size = new System.Drawing.Size(360, 38);
            this.m_menuItemCreateSubVariationItem.Text = "Create Sub Variation Item";
            // 
            // m_menuItemCreateNewSubVariationGroup
            // 
            this.m_menuItemCreateNewSubVariationGroup.Name = "m_menuItemCreateNewSubVariationGroup";
            this.m_menuItemCreateNewSubVariationGroup.Size = new System.Drawing.Size(444, 44);
            this.m_menuItemCreateNewSubVariationGroup.Text = "Create New Variation Group";
            this.m_menuItemCreateNewSubVariationGroup.Click += new System.EventHandler(this.OnLinkToSecondaryVariationGroup);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(357, 6);
            // 
            // m_menuItemCopyVariationItem
            // 
            this.m_menuItemCopyVariationItem.Name = "m_menuItemCopyVariationItem";
            this.m_menuItemCopyVariationItem.Size = new System.Drawing.Size(360, 38);
            this.m_menuItemCopyVariationItem.Text = "Copy";
            this.m_menuItemCopyVariationItem.Click += new System.EventHandler(this.OnCopyVariationItem);
            // 
            // m_menuItemPasteVariationItem
            // 
            this.m_menuItemPasteVariationItem.Name = "m_menuItemPasteVariationItem";
            this.m_menuItemPasteVariationItem.Size = new System.Drawing.Size(360, 38);
            this.m_menuItemPasteVariationItem.Text = "Paste";
            this.m_menuItemPasteVariationItem.Click += new System.EventHandler(this.OnPasteVariationItem);
            // 
            // m_menuItemDeleteVariationItem
            // 
            this.m_menuItemDeleteVariationItem.Name = "m_menuItemDeleteVariationItem";
            this.m_menuItemDeleteVariationItem.Size = new System.Drawing.Size(360, 38);
            this.m_menuItemDeleteVariationItem.Text = "Delete";
            this.m_menuItemDeleteVariationItem.Click += new System.EventHandler(this.OnDeleteStateItem);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(357, 6);
            // 
            // m_menuItemSetItemAsDefault
            // 
            this.m_menuItemSetItemAsDefault.Name = "m_menuItemSetItemAsDefault";
            this.m_menuItemSetItemAsDefault.Size = new System.Drawing.Size(360, 38);
            this.m_menuItemSetItemAsDefault.Text = "Set this item as default";
            this.m_menuItemSetItemAsDefault.Click += new System.EventHandler(this.OnSetItemAsDefault);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(357, 6);
            // 
            // m_menuItemVariationItemProperties
            // 
            this.m_menuItemVariationItemProperties.Name = "m_menuItemVariationItemProperties";
            this.m_menuItemVariationItemProperties.Size = new System.Drawing.Size(360, 38);
            this.m_menuItemVariationItemProperties.Text = "Properties";
            this.m_menuItemVariationItemProperties.Click += new System.EventHandler(this.OnShowVariationItemProperties);
            // 
            // m_panelBottomSizeVariationItem
            // 
            this.m_panelBottomSizeVariationItem.Controls.Add(this.m_drametroGeometryTransformationVariationControl);
            this.m_panelBottomSizeVariationItem.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottomSizeVariationItem.Location = new System.Drawing.Point(0, 1133);
            this.m_panelBottomSizeVariationItem.Name = "m_panelBottomSizeVariationItem";
            this.m_panelBottomSizeVariationItem.Size = new System.Drawing.Size(936, 147);
            this.m_panelBottomSizeVariationItem.TabIndex = 27;
            this.m_panelBottomSizeVariationItem.Visible = false;
            // 
            // m_panelTopVariationItems
            // 
            this.m_panelTopVariationItems.Controls.Add(this.m_comboBoxViewMode);
            this.m_panelTopVariationItems.Controls.Add(this.m_labelViewMode);
            this.m_panelTopVariationItems.Controls.Add(this.m_searchObjectTextBoxControlSearchVariationItems);
            this.m_panelTopVariationItems.Controls.Add(this.label1);
            this.m_panelTopVariationItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTopVariationItems.Location = new System.Drawing.Point(0, 0);
            this.m_panelTopVariationItems.Margin = new System.Windows.Forms.Padding(4);
            this.m_panelTopVariationItems.Name = "m_panelTopVariationItems";
            this.m_panelTopVariationItems.Size = new System.Drawing.Size(936, 102);
            this.m_panelTopVariationItems.TabIndex = 4;
            // 
            // m_comboBoxViewMode
            // 
            this.m_comboBoxViewMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxViewMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxViewMode.DrawText = true;
            this.m_comboBoxViewMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxViewMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxViewMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxViewMode.FormattingEnabled = true;
            this.m_comboBoxViewMode.ItemImageShift = 0;
            this.m_comboBoxViewMode.ItemTextShift = 0F;
            this.m_comboBoxViewMode.Location = new System.Drawing.Point(336, 46);
            this.m_comboBoxViewMode.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxViewMode.Name = "m_comboBoxViewMode";
            this.m_comboBoxViewMode.Size = new System.Drawing.Size(214, 33);
            this.m_comboBoxViewMode.TabIndex = 52;
            this.m_comboBoxViewMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxViewMode_SelectedIndexChanged);
            // 
            // m_labelViewMode
            // 
            this.m_labelViewMode.Location = new System.Drawing.Point(330, 8);
            this.m_labelViewMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelViewMode.Name = "m_labelViewMode";
            this.m_labelViewMode.Size = new System.Drawing.Size(206, 35);
            this.m_labelViewMode.TabIndex = 51;
            this.m_labelViewMode.Text = "View :";
            this.m_labelViewMode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_searchObjectTextBoxControlSearchVariationItems
            // 
            this.m_searchObjectTextBoxControlSearchVariationItems.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_searchObjectTextBoxControlSearchVariationItems.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_searchObjectTextBoxControlSearchVariationItems.Location = new System.Drawing.Point(24, 48);
            this.m_searchObjectTextBoxControlSearchVariationItems.Margin = new System.Windows.Forms.Padding(12);
            this.m_searchObjectTextBoxControlSearchVariationItems.MinimumSize = new System.Drawing.Size(200, 38);
            this.m_searchObjectTextBoxControlSearchVariationItems.Name = "m_textBoxQuickSearchObjectVariationItems";
            this.m_searchObjectTextBoxControlSearchVariationItems.Size = new System.Drawing.Size(264, 38);
            this.m_searchObjectTextBoxControlSearchVariationItems.TabIndex = 49;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 31);
            this.label1.TabIndex = 50;
            this.label1.Text = "Search:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_panelRightDependendObjects
            // 
            this.m_panelRightDependendObjects.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_panelRightDependendObjects.Location = new System.Drawing.Point(2273, 108);
            this.m_panelRightDependendObjects.Name = "m_panelRightDependendObjects";
            this.m_panelRightDependendObjects.Size = new System.Drawing.Size(614, 1280);
            this.m_panelRightDependendObjects.TabIndex = 6;
            this.m_panelRightDependendObjects.Visible = false;
            // 
            // m_splitter_RightDependendObjects
            // 
            this.m_splitter_RightDependendObjects.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_splitter_RightDependendObjects.Location = new System.Drawing.Point(2268, 108);
            this.m_splitter_RightDependendObjects.Name = "m_splitter_RightDependendObjects";
            this.m_splitter_RightDependendObjects.Size = new System.Drawing.Size(5, 1280);
            this.m_splitter_RightDependendObjects.TabIndex = 7;
            this.m_splitter_RightDependendObjects.TabStop = false;
            this.m_splitter_RightDependendObjects.Visible = false;
            // 
            // m_drametroGeometryTransformationVariationControl
            // 
            this.m_drametroGeometryTransformationVariationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_drametroGeometryTransformationVariationControl.Location = new System.Drawing.Point(0, 0);
            this.m_drametroGeometryTransformationVariationControl.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.m_drametroGeometryTransformationVariationControl.Name = "m_drametroGeometryTransformationVariationControl";
            this.m_drametroGeometryTransformationVariationControl.Size = new System.Drawing.Size(936, 147);
            this.m_drametroGeometryTransformationVariationControl.TabIndex = 0;
            // 
            // DrametroVariationGroupsListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelVariationItems);
            this.Controls.Add(this.m_splitter_RightDependendObjects);
            this.Controls.Add(this.m_panelRightDependendObjects);
            this.Controls.Add(this.splitterLeft);
            this.Controls.Add(this.m_treeListViewVariationGroup);
            this.Controls.Add(this.m_panelTop);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DRAMETROVariationGroupsListControl";
            this.Size = new System.Drawing.Size(2887, 1388);
            ((System.ComponentModel.ISupportInitialize)(this.m_treeListViewVariationGroup)).EndInit();
            this.m_contextMenuStripFeature.ResumeLayout(false);
            this.m_panelTop.ResumeLayout(false);
            this.m_panelTop.PerformLayout();
            this.m_panelVariationItems.ResumeLayout(false);
            this.contextMenuStripVariationItems.ResumeLayout(false);
            this.m_panelBottomSizeVariationItem.ResumeLayout(false);
            this.m_panelTopVariationItems.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TreeListView m_treeListViewVariationGroup;
        private System.Windows.Forms.Panel m_panelTop;
        private SearchObjectTextBoxControl m_searchObjectTextBoxControlSearch;
        private System.Windows.Forms.Label m_labelQuickSearch;
        private System.Windows.Forms.Splitter splitterLeft;
        private System.Windows.Forms.CheckBox m_checkBoxShowSecondary;
        private System.Windows.Forms.Panel m_panelVariationItems;
        private System.Windows.Forms.Panel m_panelTopVariationItems;
        private SearchObjectTextBoxControl m_searchObjectTextBoxControlSearchVariationItems;
        private System.Windows.Forms.Label label1;
        private ImageListView m_imageListViewVariationItems;
        private AdvancedComboBox m_comboBoxViewMode;
        private System.Windows.Forms.Label m_labelViewMode;
        private AdvancedButton m_pritezaButtonDelete;
        private AdvancedButton m_pritezaButtonEditVariationGroup;
        private AdvancedButton m_pritezaButtonAddVariationGroup;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuStripFeature;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemAddVariationGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCopyVariationGroup;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemPasteVariationGroup;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemDeleteVariationGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemPropertiesVariationGroup;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripVariationItems;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCreateVariationItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCopyVariationItem;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemPasteVariationItem;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemDeleteVariationItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemVariationItemProperties;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemAttachVariationGrpoupToVarObject;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemDettachSelectedVariationGroupFromVarObjectTool;
        private AdvancedButton m_buttonFilteredSeriesVariationGroup;
        private AdvancedButton m_buttonShowDependentObjects;
        private System.Windows.Forms.Panel m_panelRightDependendObjects;
        private System.Windows.Forms.Splitter m_splitter_RightDependendObjects;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemSetItemAsDefault;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCreateSubVariationGroup;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCreateSubVariationItem;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCreateNewSubVariationGroup;
        private System.Windows.Forms.Panel m_panelBottomSizeVariationItem;
        private DrametroSizeVariationControl m_drametroGeometryTransformationVariationControl;
    }
}
