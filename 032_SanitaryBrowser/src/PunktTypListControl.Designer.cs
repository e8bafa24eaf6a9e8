namespace SanitaryBrowser
{
    partial class PunktTypListControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Splitter m_splitterRight;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemBaugruppeProperties;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemGeneratePreviews;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem m_menuItem_Baugruppe_Delete;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemAddGeometry;
        private System.Windows.Forms.Panel m_panelRight;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuBaugruppe;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_ButtonDependedObjects;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDelete;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonEdit;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCerateGeometry;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxViewMode;
        private System.Windows.Forms.Label m_labelViewMode;
        private Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl m_textBoxQuickSearch;
        private System.Windows.Forms.Panel m_panelTop;
        private System.Windows.Forms.Label m_labelQuickSearch;
        /// <summary>
        /// Runs in virtual mode, so rows come from Roots and the getters set in SetTreeViewColumns,
        /// never from Items.
        /// </summary>
        private BrightIdeasSoftware.TreeListView m_treeListView;

        /// <summary>
        /// Releases only what was registered in components, which here is the context menu; the
        /// child controls are disposed by the base class as members of Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Dock layout resolves in reverse add order, so the top panel is placed first, then the
        /// right panel, the splitter, and the tree fills whatever remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_splitterRight = new System.Windows.Forms.Splitter();
            this.m_menuItemBaugruppeProperties = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemGeneratePreviews = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItem_Baugruppe_Delete = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripMenuItem6 = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripMenuItem5 = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemAddGeometry = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_panelRight = new System.Windows.Forms.Panel();
            this.m_contextMenuBaugruppe = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_ButtonDependedObjects = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonDelete = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonEdit = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCerateGeometry = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_comboBoxViewMode = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_labelViewMode = new System.Windows.Forms.Label();
            this.m_textBoxQuickSearch = new Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_labelQuickSearch = new System.Windows.Forms.Label();
            this.m_treeListView = new BrightIdeasSoftware.TreeListView();
            this.m_contextMenuBaugruppe.SuspendLayout();
            this.m_panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeListView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_splitterRight
            // 
            this.m_splitterRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_splitterRight.Location = new System.Drawing.Point(1612, 108);
            this.m_splitterRight.Name = "m_splitterRight";
            this.m_splitterRight.Size = new System.Drawing.Size(4, 1232);
            this.m_splitterRight.TabIndex = 9;
            this.m_splitterRight.TabStop = false;
            this.m_splitterRight.Visible = false;
            // 
            // m_menuItemBaugruppeProperties
            // 
            this.m_menuItemBaugruppeProperties.Name = "m_menuItemBaugruppeProperties";
            this.m_menuItemBaugruppeProperties.Size = new System.Drawing.Size(284, 38);
            this.m_menuItemBaugruppeProperties.Text = "Properties";
            // 
            // m_menuItemGeneratePreviews
            // 
            this.m_menuItemGeneratePreviews.Name = "m_menuItemGeneratePreviews";
            this.m_menuItemGeneratePreviews.Size = new System.Drawing.Size(284, 38);
            this.m_menuItemGeneratePreviews.Text = "Generate Previews";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(281, 6);
            // 
            // m_menuItem_Baugruppe_Delete
            // 
            this.m_menuItem_Baugruppe_Delete.Name = "m_menuItem_Baugruppe_Delete";
            this.m_menuItem_Baugruppe_Delete.Size = new System.Drawing.Size(284, 38);
            this.m_menuItem_Baugruppe_Delete.Text = "Delete";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Enabled = false;
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(284, 38);
            this.toolStripMenuItem6.Text = "Paste";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Enabled = false;
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(284, 38);
            this.toolStripMenuItem5.Text = "Copy";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(281, 6);
            // 
            // m_menuItemAddGeometry
            // 
            this.m_menuItemAddGeometry.Name = "m_menuItemAddGeometry";
            this.m_menuItemAddGeometry.Size = new System.Drawing.Size(284, 38);
            this.m_menuItemAddGeometry.Text = "Add Geometry";
            // 
            // m_panelRight
            // 
            this.m_panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_panelRight.Location = new System.Drawing.Point(1616, 108);
            this.m_panelRight.Name = "m_panelRight";
            this.m_panelRight.Size = new System.Drawing.Size(560, 1232);
            this.m_panelRight.TabIndex = 8;
            this.m_panelRight.Visible = false;
            // 
            // m_contextMenuBaugruppe
            // 
            this.m_contextMenuBaugruppe.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.m_contextMenuBaugruppe.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemAddGeometry,
            this.toolStripSeparator1,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.m_menuItem_Baugruppe_Delete,
            this.toolStripSeparator2,
            this.m_menuItemGeneratePreviews,
            this.m_menuItemBaugruppeProperties});
            this.m_contextMenuBaugruppe.Name = "m_contextMenuBaugruppe";
            this.m_contextMenuBaugruppe.Size = new System.Drawing.Size(285, 244);
            // 
            // m_ButtonDependedObjects
            // 
            this.m_ButtonDependedObjects.ActiveTextColor = false;
            this.m_ButtonDependedObjects.AdvancedMode = false;
            this.m_ButtonDependedObjects.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_ButtonDependedObjects.AutoCheck = false;
            this.m_ButtonDependedObjects.AutoScaleIcon = false;
            this.m_ButtonDependedObjects.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonDependedObjects.BackColorGradient = System.Drawing.Color.White;
            this.m_ButtonDependedObjects.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_ButtonDependedObjects.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_ButtonDependedObjects.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_ButtonDependedObjects.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_ButtonDependedObjects.Checked = false;
            this.m_ButtonDependedObjects.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_ButtonDependedObjects.Description = "";
            this.m_ButtonDependedObjects.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_ButtonDependedObjects.DisabledIcon = null;
            this.m_ButtonDependedObjects.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_ButtonDependedObjects.Icon = null;
            this.m_ButtonDependedObjects.IconMouseDown = null;
            this.m_ButtonDependedObjects.IconMouseOver = null;
            this.m_ButtonDependedObjects.Id = null;
            this.m_ButtonDependedObjects.IgnoreSkin = false;
            this.m_ButtonDependedObjects.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_ButtonDependedObjects.Location = new System.Drawing.Point(1952, 16);
            this.m_ButtonDependedObjects.Margin = new System.Windows.Forms.Padding(6);
            this.m_ButtonDependedObjects.Name = "m_ButtonDependedObjects";
            this.m_ButtonDependedObjects.OneLine = false;
            this.m_ButtonDependedObjects.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_ButtonDependedObjects.ShowDialogIndicator = false;
            this.m_ButtonDependedObjects.ShowMenuIndicator = false;
            this.m_ButtonDependedObjects.ShowSettingsIndicator = false;
            this.m_ButtonDependedObjects.Size = new System.Drawing.Size(208, 83);
            this.m_ButtonDependedObjects.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_ButtonDependedObjects.TabIndex = 59;
            this.m_ButtonDependedObjects.Text = "Dependent objects";
            this.m_ButtonDependedObjects.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_ButtonDependedObjects.TextAntiAlias = false;
            this.m_ButtonDependedObjects.TextOffset = 0;
            this.m_ButtonDependedObjects.UseOverline = false;
            this.m_ButtonDependedObjects.UseRightLine = false;
            this.m_ButtonDependedObjects.UseVisualStyleBackColor = false;
            this.m_ButtonDependedObjects.Click += new System.EventHandler(this.ButtonDependedObjectsClick);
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
            this.m_buttonDelete.Location = new System.Drawing.Point(998, 16);
            this.m_buttonDelete.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonDelete.Name = "m_buttonDelete";
            this.m_buttonDelete.OneLine = false;
            this.m_buttonDelete.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDelete.ShowDialogIndicator = false;
            this.m_buttonDelete.ShowMenuIndicator = false;
            this.m_buttonDelete.ShowSettingsIndicator = false;
            this.m_buttonDelete.Size = new System.Drawing.Size(182, 76);
            this.m_buttonDelete.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonDelete.TabIndex = 58;
            this.m_buttonDelete.Text = "Delete";
            this.m_buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonDelete.TextAntiAlias = false;
            this.m_buttonDelete.TextOffset = 0;
            this.m_buttonDelete.UseOverline = false;
            this.m_buttonDelete.UseRightLine = false;
            this.m_buttonDelete.UseVisualStyleBackColor = false;
            this.m_buttonDelete.Visible = false;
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
            this.m_buttonEdit.Location = new System.Drawing.Point(806, 16);
            this.m_buttonEdit.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonEdit.Name = "m_buttonEdit";
            this.m_buttonEdit.OneLine = false;
            this.m_buttonEdit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonEdit.ShowDialogIndicator = false;
            this.m_buttonEdit.ShowMenuIndicator = false;
            this.m_buttonEdit.ShowSettingsIndicator = false;
            this.m_buttonEdit.Size = new System.Drawing.Size(182, 76);
            this.m_buttonEdit.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonEdit.TabIndex = 57;
            this.m_buttonEdit.Text = "Edit";
            this.m_buttonEdit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonEdit.TextAntiAlias = false;
            this.m_buttonEdit.TextOffset = 0;
            this.m_buttonEdit.UseOverline = false;
            this.m_buttonEdit.UseRightLine = false;
            this.m_buttonEdit.UseVisualStyleBackColor = false;
            this.m_buttonEdit.Visible = false;
            // 
            // m_buttonCerateGeometry
            // 
            this.m_buttonCerateGeometry.ActiveTextColor = false;
            this.m_buttonCerateGeometry.AdvancedMode = false;
            this.m_buttonCerateGeometry.AutoCheck = false;
            this.m_buttonCerateGeometry.AutoScaleIcon = false;
            this.m_buttonCerateGeometry.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCerateGeometry.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCerateGeometry.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCerateGeometry.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCerateGeometry.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCerateGeometry.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCerateGeometry.Checked = false;
            this.m_buttonCerateGeometry.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCerateGeometry.Description = "";
            this.m_buttonCerateGeometry.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonCerateGeometry.DisabledIcon = null;
            this.m_buttonCerateGeometry.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCerateGeometry.Icon = null;
            this.m_buttonCerateGeometry.IconMouseDown = null;
            this.m_buttonCerateGeometry.IconMouseOver = null;
            this.m_buttonCerateGeometry.Id = null;
            this.m_buttonCerateGeometry.IgnoreSkin = false;
            this.m_buttonCerateGeometry.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCerateGeometry.Location = new System.Drawing.Point(610, 16);
            this.m_buttonCerateGeometry.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCerateGeometry.Name = "m_buttonCerateGeometry";
            this.m_buttonCerateGeometry.OneLine = false;
            this.m_buttonCerateGeometry.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCerateGeometry.ShowDialogIndicator = false;
            this.m_buttonCerateGeometry.ShowMenuIndicator = false;
            this.m_buttonCerateGeometry.ShowSettingsIndicator = false;
            this.m_buttonCerateGeometry.Size = new System.Drawing.Size(182, 76);
            this.m_buttonCerateGeometry.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonCerateGeometry.TabIndex = 56;
            this.m_buttonCerateGeometry.Text = "Add ";
            this.m_buttonCerateGeometry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonCerateGeometry.TextAntiAlias = false;
            this.m_buttonCerateGeometry.TextOffset = 0;
            this.m_buttonCerateGeometry.UseOverline = false;
            this.m_buttonCerateGeometry.UseRightLine = false;
            this.m_buttonCerateGeometry.UseVisualStyleBackColor = false;
            this.m_buttonCerateGeometry.Visible = false;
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
            this.m_comboBoxViewMode.Items.AddRange(new object[] {
            "Details",
            "Large Icon"});
            this.m_comboBoxViewMode.ItemTextShift = 0F;
            this.m_comboBoxViewMode.Location = new System.Drawing.Point(359, 53);
            this.m_comboBoxViewMode.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxViewMode.Name = "m_comboBoxViewMode";
            this.m_comboBoxViewMode.Size = new System.Drawing.Size(219, 33);
            this.m_comboBoxViewMode.TabIndex = 54;
            // 
            // m_labelViewMode
            // 
            this.m_labelViewMode.Location = new System.Drawing.Point(354, 14);
            this.m_labelViewMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelViewMode.Name = "m_labelViewMode";
            this.m_labelViewMode.Size = new System.Drawing.Size(206, 34);
            this.m_labelViewMode.TabIndex = 53;
            this.m_labelViewMode.Text = "View :";
            this.m_labelViewMode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_textBoxQuickSearch
            // 
            this.m_textBoxQuickSearch.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_textBoxQuickSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_textBoxQuickSearch.Location = new System.Drawing.Point(23, 53);
            this.m_textBoxQuickSearch.Margin = new System.Windows.Forms.Padding(12);
            this.m_textBoxQuickSearch.MinimumSize = new System.Drawing.Size(200, 38);
            this.m_textBoxQuickSearch.Name = "m_textBoxQuickSearch";
            this.m_textBoxQuickSearch.Size = new System.Drawing.Size(287, 38);
            this.m_textBoxQuickSearch.TabIndex = 49;
            // 
            // m_panelTop
            // 
            this.m_panelTop.Controls.Add(this.m_ButtonDependedObjects);
            this.m_panelTop.Controls.Add(this.m_buttonDelete);
            this.m_panelTop.Controls.Add(this.m_buttonEdit);
            this.m_panelTop.Controls.Add(this.m_buttonCerateGeometry);
            this.m_panelTop.Controls.Add(this.m_comboBoxViewMode);
            this.m_panelTop.Controls.Add(this.m_labelViewMode);
            this.m_panelTop.Controls.Add(this.m_textBoxQuickSearch);
            this.m_panelTop.Controls.Add(this.m_labelQuickSearch);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(2176, 108);
            this.m_panelTop.TabIndex = 6;
            // 
            // m_labelQuickSearch
            // 
            this.m_labelQuickSearch.Location = new System.Drawing.Point(25, 17);
            this.m_labelQuickSearch.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelQuickSearch.Name = "m_labelQuickSearch";
            this.m_labelQuickSearch.Size = new System.Drawing.Size(261, 31);
            this.m_labelQuickSearch.TabIndex = 50;
            this.m_labelQuickSearch.Text = "Search:";
            this.m_labelQuickSearch.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_treeListView
            // 
            this.m_treeListView.ContextMenuStrip = this.m_contextMenuBaugruppe;
            this.m_treeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_treeListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_treeListView.FullRowSelect = true;
            this.m_treeListView.HideSelection = false;
            this.m_treeListView.Location = new System.Drawing.Point(0, 108);
            this.m_treeListView.Name = "m_treeListView";
            this.m_treeListView.ShowGroups = false;
            this.m_treeListView.Size = new System.Drawing.Size(1612, 1232);
            this.m_treeListView.TabIndex = 7;
            this.m_treeListView.UseCompatibleStateImageBehavior = false;
            this.m_treeListView.UseHotItem = true;
            this.m_treeListView.View = System.Windows.Forms.View.Details;
            this.m_treeListView.VirtualMode = true;
            // 
            // PunktTypListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_treeListView);
            this.Controls.Add(this.m_splitterRight);
            this.Controls.Add(this.m_panelRight);
            this.Controls.Add(this.m_panelTop);
            this.Name = "DrametroPunktTypListControl";
            this.Size = new System.Drawing.Size(2176, 1340);
            this.m_contextMenuBaugruppe.ResumeLayout(false);
            this.m_panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_treeListView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
