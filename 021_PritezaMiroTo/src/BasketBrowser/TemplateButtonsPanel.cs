/*
 * Side-browser toolbar control with create, delete and properties buttons that forward their
 * clicks to the DatabaseObjectListView set through SetOwner. InitControl has to be called after
 * construction: it replaces the designer texts with localized ones, loads the skin icons and
 * subscribes to language and skin changes so both are reloaded later. SetDatabaseType adapts the
 * buttons to template and IDM databases.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.BasketBrowser
{
    public class TemplateButtonsPanel : UserControl
    {
        private DatabaseObjectListView m_parent;

        public TemplateButtonsPanel()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            LoadLanguage();
            LoadSkin();
            SkinManager.SkinThemeChanged += OnSkinThemeChanged;
            UIManager.ChangeLanguageEvent += OnLangChanged;
        }

        private void LoadLanguage()
        {
            m_buttonDelete.Text = FrameworkStrings.DELETE;
            m_buttonCreateNew.Text = FrameworkStrings.CREATE;
            m_buttonProperties.Text = FrameworkStrings.PROPERTIES;
        }

        private void OnLangChanged()
        {
            LoadLanguage();
        }

        internal void SetDatabaseType(DatabaseTypes type)
        {
            // Template and IDM items get no properties button, and their create button carries a
            // description about creating a template from the current project; every other type
            // gets an empty description.
            m_buttonProperties.Visible = type != DatabaseTypes.Template && type != DatabaseTypes.IDM;

            m_buttonCreateNew.Description = type == DatabaseTypes.Template || type == DatabaseTypes.IDM
                ? FrameworkStrings.CREATE_TEMPLATE_FROM_CURRENT_PROJECT
                : string.Empty;
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            LoadSkin();
        }

        private void LoadSkin()
        {
            m_buttonProperties.Icon = SkinManager.GetIconById(@"Main\properties.ico", 32);
            m_buttonCreateNew.Icon = SkinManager.GetIconById(@"Main\newDocument2.ico", 32);
            m_buttonDelete.Icon = SkinManager.GetIconById(@"Main\delete.ico", 32);
        }

        #region GetPreferredSize

        public override Size GetPreferredSize(Size proposedSize)
        {
            // Width is two left paddings plus three 80-pixel buttons, and height is the button
            // height plus top and bottom padding. With the designer padding of 2 that gives 244 by
            // 76 before DpiCompensateHelper scales it.
            return DpiCompensateHelper.CompensateDpi(new Size(
                (2 * this.Padding.Left) +
                240,
                this.Padding.Top +
                72 +
                this.Padding.Bottom));
        }

        #endregion

        internal void SetOwner(DatabaseObjectListView listView)
        {
            m_parent = listView;
        }

        private void m_buttonCreateNew_Click(object sender, EventArgs e)
        {
            // When no owner has been set yet, the click does nothing.
            m_parent?.AddItem();
        }

        private void m_buttonDelete_Click(object sender, EventArgs e)
        {
            m_parent?.DeleteItem();
        }

        private void m_buttonProperties_Click(object sender, EventArgs e)
        {
            // Does nothing when there is no owner or the owner has no selected item.
            if (m_parent?.SelectedItem == null)
            {
                return;
            }

            DatabaseItemActionHelper.ShowItemInBrowser(m_parent.SelectedItem);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_buttonProperties = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonDelete = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCreateNew = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.SuspendLayout();
            // 
            // m_buttonProperties
            // 
            this.m_buttonProperties.ActiveTextColor = false;
            this.m_buttonProperties.AdvancedMode = false;
            this.m_buttonProperties.AutoCheck = false;
            this.m_buttonProperties.AutoScaleIcon = false;
            this.m_buttonProperties.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonProperties.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonProperties.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonProperties.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonProperties.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonProperties.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonProperties.Checked = false;
            this.m_buttonProperties.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonProperties.Description = "";
            this.m_buttonProperties.DisabledIcon = null;
            this.m_buttonProperties.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonProperties.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_buttonProperties.Icon = null;
            this.m_buttonProperties.IconMouseDown = null;
            this.m_buttonProperties.IconMouseOver = null;
            this.m_buttonProperties.Id = null;
            this.m_buttonProperties.IgnoreSkin = false;
            this.m_buttonProperties.Location = new System.Drawing.Point(162, 2);
            this.m_buttonProperties.Name = "m_buttonProperties";
            this.m_buttonProperties.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonProperties.ShowDialogIndicator = false;
            this.m_buttonProperties.ShowSettingsIndicator = false;
            this.m_buttonProperties.Size = new System.Drawing.Size(80, 72);
            this.m_buttonProperties.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonProperties.TabIndex = 2;
            this.m_buttonProperties.Text = "Modify";
            this.m_buttonProperties.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonProperties.TextAntiAlias = false;
            this.m_buttonProperties.TextOffset = 0;
            this.m_buttonProperties.UseOverline = false;
            this.m_buttonProperties.UseRightLine = false;
            this.m_buttonProperties.UseVisualStyleBackColor = true;
            this.m_buttonProperties.Click += new System.EventHandler(this.m_buttonProperties_Click);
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
            this.m_buttonDelete.DisabledIcon = null;
            this.m_buttonDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonDelete.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_buttonDelete.Icon = null;
            this.m_buttonDelete.IconMouseDown = null;
            this.m_buttonDelete.IconMouseOver = null;
            this.m_buttonDelete.Id = null;
            this.m_buttonDelete.IgnoreSkin = false;
            this.m_buttonDelete.Location = new System.Drawing.Point(82, 2);
            this.m_buttonDelete.Name = "m_buttonDelete";
            this.m_buttonDelete.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDelete.ShowDialogIndicator = false;
            this.m_buttonDelete.ShowSettingsIndicator = false;
            this.m_buttonDelete.Size = new System.Drawing.Size(80, 72);
            this.m_buttonDelete.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonDelete.TabIndex = 1;
            this.m_buttonDelete.Text = "Delete";
            this.m_buttonDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonDelete.TextAntiAlias = false;
            this.m_buttonDelete.TextOffset = 0;
            this.m_buttonDelete.UseOverline = false;
            this.m_buttonDelete.UseRightLine = false;
            this.m_buttonDelete.UseVisualStyleBackColor = true;
            this.m_buttonDelete.Click += new System.EventHandler(this.m_buttonDelete_Click);
            // 
            // m_buttonCreateNew
            // 
            this.m_buttonCreateNew.ActiveTextColor = false;
            this.m_buttonCreateNew.AdvancedMode = false;
            this.m_buttonCreateNew.AutoCheck = false;
            this.m_buttonCreateNew.AutoScaleIcon = false;
            this.m_buttonCreateNew.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCreateNew.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCreateNew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCreateNew.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreateNew.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreateNew.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCreateNew.Checked = false;
            this.m_buttonCreateNew.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCreateNew.Description = "";
            this.m_buttonCreateNew.DisabledIcon = null;
            this.m_buttonCreateNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonCreateNew.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_buttonCreateNew.Icon = null;
            this.m_buttonCreateNew.IconMouseDown = null;
            this.m_buttonCreateNew.IconMouseOver = null;
            this.m_buttonCreateNew.Id = null;
            this.m_buttonCreateNew.IgnoreSkin = false;
            this.m_buttonCreateNew.Location = new System.Drawing.Point(2, 2);
            this.m_buttonCreateNew.Name = "m_buttonCreateNew";
            this.m_buttonCreateNew.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCreateNew.ShowDialogIndicator = false;
            this.m_buttonCreateNew.ShowSettingsIndicator = false;
            this.m_buttonCreateNew.Size = new System.Drawing.Size(80, 72);
            this.m_buttonCreateNew.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCreateNew.TabIndex = 0;
            this.m_buttonCreateNew.Text = "Create";
            this.m_buttonCreateNew.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCreateNew.TextAntiAlias = false;
            this.m_buttonCreateNew.TextOffset = 0;
            this.m_buttonCreateNew.UseOverline = false;
            this.m_buttonCreateNew.UseRightLine = false;
            this.m_buttonCreateNew.UseVisualStyleBackColor = true;
            this.m_buttonCreateNew.Click += new System.EventHandler(this.m_buttonCreateNew_Click);
            // 
            // TemplateButtonsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_buttonProperties);
            this.Controls.Add(this.m_buttonDelete);
            this.Controls.Add(this.m_buttonCreateNew);
            this.Name = "LightTemplateButtonsPanel";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(292, 76);
            this.ResumeLayout(false);
        }

        private IContainer components = null;
        private AdvancedButton m_buttonProperties;
        private AdvancedButton m_buttonDelete;
        private AdvancedButton m_buttonCreateNew;
    }
}
