using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace SanitaryBrowser
{
    partial class FrontDivisionControl
    {
        private System.ComponentModel.IContainer components;
        private Panel m_panelTop;
        private Panel m_panelRowCellsControls;
        private AdvancedButton m_buttonAddFrontDivisionCell;
        private AdvancedButton m_buttonSaveToTemplates;
        private AdvancedButton m_buttonTemplates;
        private ContextMenuStrip m_contextMenuStrip;
        private ToolStripMenuItem m_menuItemClearFrontDivisons;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem m_MenuItemCopyFrontDivision;
        private ToolStripMenuItem m_MenuItemPasteFrontDivision;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem m_MenuItemPasteFrontCell;
        private AdvancedButton m_buttonCreateDefaultDivisions;
        private AdvancedButton m_buttonPasteDivisionToObjects;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelTop = new Panel();
            this.m_buttonPasteDivisionToObjects = new AdvancedButton();
            this.m_buttonCreateDefaultDivisions = new AdvancedButton();
            this.m_buttonSaveToTemplates = new AdvancedButton();
            this.m_buttonTemplates = new AdvancedButton();
            this.m_buttonAddFrontDivisionCell = new AdvancedButton();
            this.m_panelRowCellsControls = new Panel();
            this.m_contextMenuStrip = new ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.m_menuItemClearFrontDivisons = new AdvancedToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.m_MenuItemPasteFrontCell = new AdvancedToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.m_MenuItemCopyFrontDivision = new AdvancedToolStripMenuItem();
            this.m_MenuItemPasteFrontDivision = new AdvancedToolStripMenuItem();
            this.m_panelTop.SuspendLayout();
            this.m_contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTop
            // 
            this.m_panelTop.Controls.Add(this.m_buttonPasteDivisionToObjects);
            this.m_panelTop.Controls.Add(this.m_buttonCreateDefaultDivisions);
            this.m_panelTop.Controls.Add(this.m_buttonSaveToTemplates);
            this.m_panelTop.Controls.Add(this.m_buttonTemplates);
            this.m_panelTop.Controls.Add(this.m_buttonAddFrontDivisionCell);
            this.m_panelTop.Dock = DockStyle.Top;
            this.m_panelTop.Location = new Point(0, 0);
            this.m_panelTop.Margin = new Padding(4);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new Size(1480, 119);
            this.m_panelTop.TabIndex = 0;
            // 
            // m_buttonPasteDivisionToObjects
            // 
            this.m_buttonPasteDivisionToObjects.ActiveTextColor = false;
            this.m_buttonPasteDivisionToObjects.AdvancedMode = false;
            this.m_buttonPasteDivisionToObjects.AutoCheck = false;
            this.m_buttonPasteDivisionToObjects.AutoScaleIcon = false;
            this.m_buttonPasteDivisionToObjects.BackColor = Color.Transparent;
            this.m_buttonPasteDivisionToObjects.BackColorGradient = Color.White;
            this.m_buttonPasteDivisionToObjects.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonPasteDivisionToObjects.BorderStyleLeft = BorderStyles.None;
            this.m_buttonPasteDivisionToObjects.BorderStyleRight = BorderStyles.None;
            this.m_buttonPasteDivisionToObjects.BottomColorGradient = Color.Empty;
            this.m_buttonPasteDivisionToObjects.Checked = false;
            this.m_buttonPasteDivisionToObjects.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonPasteDivisionToObjects.Description = "";
            this.m_buttonPasteDivisionToObjects.DisabledIcon = null;
            this.m_buttonPasteDivisionToObjects.Dock = DockStyle.Left;
            this.m_buttonPasteDivisionToObjects.ForeColorGradient = Color.FromArgb(168, 155, 140);
            this.m_buttonPasteDivisionToObjects.Icon = null;
            this.m_buttonPasteDivisionToObjects.IconMouseDown = null;
            this.m_buttonPasteDivisionToObjects.IconMouseOver = null;
            this.m_buttonPasteDivisionToObjects.Id = null;
            this.m_buttonPasteDivisionToObjects.IgnoreSkin = false;
            this.m_buttonPasteDivisionToObjects.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonPasteDivisionToObjects.Location = new Point(1152, 0);
            this.m_buttonPasteDivisionToObjects.Margin = new Padding(6);
            this.m_buttonPasteDivisionToObjects.Name = "m_buttonPasteDivisionToObjects";
            this.m_buttonPasteDivisionToObjects.OneLine = false;
            this.m_buttonPasteDivisionToObjects.Orientation = Orientation.Horizontal;
            this.m_buttonPasteDivisionToObjects.ShowDialogIndicator = false;
            this.m_buttonPasteDivisionToObjects.ShowMenuIndicator = false;
            this.m_buttonPasteDivisionToObjects.ShowSettingsIndicator = false;
            this.m_buttonPasteDivisionToObjects.Size = new Size(288, 119);
            this.m_buttonPasteDivisionToObjects.Style = ButtonStyles.Normal;
            this.m_buttonPasteDivisionToObjects.TabIndex = 10;
            this.m_buttonPasteDivisionToObjects.Text = "Copy Divisions to Objects";
            this.m_buttonPasteDivisionToObjects.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonPasteDivisionToObjects.TextAntiAlias = false;
            this.m_buttonPasteDivisionToObjects.TextOffset = 0;
            this.m_buttonPasteDivisionToObjects.UseOverline = false;
            this.m_buttonPasteDivisionToObjects.UseRightLine = false;
            this.m_buttonPasteDivisionToObjects.UseVisualStyleBackColor = false;
            this.m_buttonPasteDivisionToObjects.Click += new System.EventHandler(this.m_buttonPasteDivisionToObjects_Click);
            // 
            // m_buttonCreateDefaultDivisions
            // 
            this.m_buttonCreateDefaultDivisions.ActiveTextColor = false;
            this.m_buttonCreateDefaultDivisions.AdvancedMode = false;
            this.m_buttonCreateDefaultDivisions.AutoCheck = false;
            this.m_buttonCreateDefaultDivisions.AutoScaleIcon = false;
            this.m_buttonCreateDefaultDivisions.BackColor = Color.Transparent;
            this.m_buttonCreateDefaultDivisions.BackColorGradient = Color.White;
            this.m_buttonCreateDefaultDivisions.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonCreateDefaultDivisions.BorderStyleLeft = BorderStyles.None;
            this.m_buttonCreateDefaultDivisions.BorderStyleRight = BorderStyles.None;
            this.m_buttonCreateDefaultDivisions.BottomColorGradient = Color.Empty;
            this.m_buttonCreateDefaultDivisions.Checked = false;
            this.m_buttonCreateDefaultDivisions.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonCreateDefaultDivisions.Description = "";
            this.m_buttonCreateDefaultDivisions.DisabledIcon = null;
            this.m_buttonCreateDefaultDivisions.Dock = DockStyle.Left;
            this.m_buttonCreateDefaultDivisions.ForeColorGradient = Color.FromArgb(168, 155, 140);
            this.m_buttonCreateDefaultDivisions.Icon = null;
            this.m_buttonCreateDefaultDivisions.IconMouseDown = null;
            this.m_buttonCreateDefaultDivisions.IconMouseOver = null;
            this.m_buttonCreateDefaultDivisions.Id = null;
            this.m_buttonCreateDefaultDivisions.IgnoreSkin = false;
            this.m_buttonCreateDefaultDivisions.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonCreateDefaultDivisions.Location = new Point(864, 0);
            this.m_buttonCreateDefaultDivisions.Margin = new Padding(6);
            this.m_buttonCreateDefaultDivisions.Name = "m_buttonCreateDefaultDivisions";
            this.m_buttonCreateDefaultDivisions.OneLine = false;
            this.m_buttonCreateDefaultDivisions.Orientation = Orientation.Horizontal;
            this.m_buttonCreateDefaultDivisions.ShowDialogIndicator = false;
            this.m_buttonCreateDefaultDivisions.ShowMenuIndicator = false;
            this.m_buttonCreateDefaultDivisions.ShowSettingsIndicator = false;
            this.m_buttonCreateDefaultDivisions.Size = new Size(288, 119);
            this.m_buttonCreateDefaultDivisions.Style = ButtonStyles.Normal;
            this.m_buttonCreateDefaultDivisions.TabIndex = 9;
            this.m_buttonCreateDefaultDivisions.Text = "Create Default Divisions";
            this.m_buttonCreateDefaultDivisions.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonCreateDefaultDivisions.TextAntiAlias = false;
            this.m_buttonCreateDefaultDivisions.TextOffset = 0;
            this.m_buttonCreateDefaultDivisions.UseOverline = false;
            this.m_buttonCreateDefaultDivisions.UseRightLine = false;
            this.m_buttonCreateDefaultDivisions.UseVisualStyleBackColor = false;
            this.m_buttonCreateDefaultDivisions.Click += new System.EventHandler(this.m_buttonCreateDefaultDivisions_Click);
            // 
            // m_buttonSaveToTemplates
            // 
            this.m_buttonSaveToTemplates.ActiveTextColor = false;
            this.m_buttonSaveToTemplates.AdvancedMode = false;
            this.m_buttonSaveToTemplates.AutoCheck = false;
            this.m_buttonSaveToTemplates.AutoScaleIcon = false;
            this.m_buttonSaveToTemplates.BackColor = Color.Transparent;
            this.m_buttonSaveToTemplates.BackColorGradient = Color.White;
            this.m_buttonSaveToTemplates.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonSaveToTemplates.BorderStyleLeft = BorderStyles.None;
            this.m_buttonSaveToTemplates.BorderStyleRight = BorderStyles.None;
            this.m_buttonSaveToTemplates.BottomColorGradient = Color.Empty;
            this.m_buttonSaveToTemplates.Checked = false;
            this.m_buttonSaveToTemplates.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonSaveToTemplates.Description = "";
            this.m_buttonSaveToTemplates.DisabledIcon = null;
            this.m_buttonSaveToTemplates.Dock = DockStyle.Left;
            this.m_buttonSaveToTemplates.ForeColorGradient = Color.FromArgb(168, 155, 140);
            this.m_buttonSaveToTemplates.Icon = null;
            this.m_buttonSaveToTemplates.IconMouseDown = null;
            this.m_buttonSaveToTemplates.IconMouseOver = null;
            this.m_buttonSaveToTemplates.Id = null;
            this.m_buttonSaveToTemplates.IgnoreSkin = false;
            this.m_buttonSaveToTemplates.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonSaveToTemplates.Location = new Point(576, 0);
            this.m_buttonSaveToTemplates.Margin = new Padding(6);
            this.m_buttonSaveToTemplates.Name = "m_buttonSaveToTemplates";
            this.m_buttonSaveToTemplates.OneLine = false;
            this.m_buttonSaveToTemplates.Orientation = Orientation.Horizontal;
            this.m_buttonSaveToTemplates.ShowDialogIndicator = false;
            this.m_buttonSaveToTemplates.ShowMenuIndicator = false;
            this.m_buttonSaveToTemplates.ShowSettingsIndicator = false;
            this.m_buttonSaveToTemplates.Size = new Size(288, 119);
            this.m_buttonSaveToTemplates.Style = ButtonStyles.Normal;
            this.m_buttonSaveToTemplates.TabIndex = 8;
            this.m_buttonSaveToTemplates.Text = "Save to Templtes";
            this.m_buttonSaveToTemplates.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonSaveToTemplates.TextAntiAlias = false;
            this.m_buttonSaveToTemplates.TextOffset = 0;
            this.m_buttonSaveToTemplates.UseOverline = false;
            this.m_buttonSaveToTemplates.UseRightLine = false;
            this.m_buttonSaveToTemplates.UseVisualStyleBackColor = false;
            this.m_buttonSaveToTemplates.Click += new System.EventHandler(this.m_buttonSaveToTemplates_Click);
            // 
            // m_buttonTemplates
            // 
            this.m_buttonTemplates.ActiveTextColor = false;
            this.m_buttonTemplates.AdvancedMode = false;
            this.m_buttonTemplates.AutoCheck = false;
            this.m_buttonTemplates.AutoScaleIcon = false;
            this.m_buttonTemplates.BackColor = Color.Transparent;
            this.m_buttonTemplates.BackColorGradient = Color.White;
            this.m_buttonTemplates.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonTemplates.BorderStyleLeft = BorderStyles.None;
            this.m_buttonTemplates.BorderStyleRight = BorderStyles.None;
            this.m_buttonTemplates.BottomColorGradient = Color.Empty;
            this.m_buttonTemplates.Checked = false;
            this.m_buttonTemplates.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonTemplates.Description = "";
            this.m_buttonTemplates.DisabledIcon = null;
            this.m_buttonTemplates.Dock = DockStyle.Left;
            this.m_buttonTemplates.ForeColorGradient = Color.FromArgb(168, 155, 140);
            this.m_buttonTemplates.Icon = null;
            this.m_buttonTemplates.IconMouseDown = null;
            this.m_buttonTemplates.IconMouseOver = null;
            this.m_buttonTemplates.Id = null;
            this.m_buttonTemplates.IgnoreSkin = false;
            this.m_buttonTemplates.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonTemplates.Location = new Point(288, 0);
            this.m_buttonTemplates.Margin = new Padding(6);
            this.m_buttonTemplates.Name = "m_buttonTemplates";
            this.m_buttonTemplates.OneLine = false;
            this.m_buttonTemplates.Orientation = Orientation.Horizontal;
            this.m_buttonTemplates.ShowDialogIndicator = false;
            this.m_buttonTemplates.ShowMenuIndicator = false;
            this.m_buttonTemplates.ShowSettingsIndicator = false;
            this.m_buttonTemplates.Size = new Size(288, 119);
            this.m_buttonTemplates.Style = ButtonStyles.Normal;
            this.m_buttonTemplates.TabIndex = 7;
            this.m_buttonTemplates.Text = "Templates";
            this.m_buttonTemplates.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonTemplates.TextAntiAlias = false;
            this.m_buttonTemplates.TextOffset = 0;
            this.m_buttonTemplates.UseOverline = false;
            this.m_buttonTemplates.UseRightLine = false;
            this.m_buttonTemplates.UseVisualStyleBackColor = false;
            this.m_buttonTemplates.Click += new System.EventHandler(this.m_buttonTemplates_Click);
            // 
            // m_buttonAddFrontDivisionCell
            // 
            this.m_buttonAddFrontDivisionCell.ActiveTextColor = false;
            this.m_buttonAddFrontDivisionCell.AdvancedMode = false;
            this.m_buttonAddFrontDivisionCell.AutoCheck = false;
            this.m_buttonAddFrontDivisionCell.AutoScaleIcon = false;
            this.m_buttonAddFrontDivisionCell.BackColor = Color.Transparent;
            this.m_buttonAddFrontDivisionCell.BackColorGradient = Color.White;
            this.m_buttonAddFrontDivisionCell.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonAddFrontDivisionCell.BorderStyleLeft = BorderStyles.None;
            this.m_buttonAddFrontDivisionCell.BorderStyleRight = BorderStyles.None;
            this.m_buttonAddFrontDivisionCell.BottomColorGradient = Color.Empty;
            this.m_buttonAddFrontDivisionCell.Checked = false;
            this.m_buttonAddFrontDivisionCell.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonAddFrontDivisionCell.Description = "";
            this.m_buttonAddFrontDivisionCell.DisabledIcon = null;
            this.m_buttonAddFrontDivisionCell.Dock = DockStyle.Left;
            this.m_buttonAddFrontDivisionCell.ForeColorGradient = Color.FromArgb(168, 155, 140);
            this.m_buttonAddFrontDivisionCell.Icon = null;
            this.m_buttonAddFrontDivisionCell.IconMouseDown = null;
            this.m_buttonAddFrontDivisionCell.IconMouseOver = null;
            this.m_buttonAddFrontDivisionCell.Id = null;
            this.m_buttonAddFrontDivisionCell.IgnoreSkin = false;
            this.m_buttonAddFrontDivisionCell.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonAddFrontDivisionCell.Location = new Point(0, 0);
            this.m_buttonAddFrontDivisionCell.Margin = new Padding(6);
            this.m_buttonAddFrontDivisionCell.Name = "m_buttonAddFrontDivisionCell";
            this.m_buttonAddFrontDivisionCell.OneLine = false;
            this.m_buttonAddFrontDivisionCell.Orientation = Orientation.Horizontal;
            this.m_buttonAddFrontDivisionCell.ShowDialogIndicator = false;
            this.m_buttonAddFrontDivisionCell.ShowMenuIndicator = false;
            this.m_buttonAddFrontDivisionCell.ShowSettingsIndicator = false;
            this.m_buttonAddFrontDivisionCell.Size = new Size(288, 119);
            this.m_buttonAddFrontDivisionCell.Style = ButtonStyles.Normal;
            this.m_buttonAddFrontDivisionCell.TabIndex = 6;
            this.m_buttonAddFrontDivisionCell.Text = "Add Front Cell";
            this.m_buttonAddFrontDivisionCell.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonAddFrontDivisionCell.TextAntiAlias = false;
            this.m_buttonAddFrontDivisionCell.TextOffset = 0;
            this.m_buttonAddFrontDivisionCell.UseOverline = false;
            this.m_buttonAddFrontDivisionCell.UseRightLine = false;
            this.m_buttonAddFrontDivisionCell.UseVisualStyleBackColor = false;
            this.m_buttonAddFrontDivisionCell.Click += new System.EventHandler(this.m_buttonAddFrontDivisionCell_Click);
            // 
            // m_panelRowCellsControls
            // 
            this.m_panelRowCellsControls.AutoScroll = true;
            this.m_panelRowCellsControls.BackColor = SystemColors.AppWorkspace;
            this.m_panelRowCellsControls.ContextMenuStrip = this.m_contextMenuStrip;
            this.m_panelRowCellsControls.Dock = DockStyle.Fill;
            this.m_panelRowCellsControls.Location = new Point(0, 119);
            this.m_panelRowCellsControls.Margin = new Padding(4);
            this.m_panelRowCellsControls.Name = "m_panelRowCellsControls";
            this.m_panelRowCellsControls.Padding = new Padding(4, 6, 4, 6);
            this.m_panelRowCellsControls.Size = new Size(1480, 1171);
            this.m_panelRowCellsControls.TabIndex = 1;
            // 
            // m_contextMenuStrip
            // 
            this.m_contextMenuStrip.ImageScalingSize = new Size(32, 32);
            this.m_contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem2,
            this.m_menuItemClearFrontDivisons,
            this.toolStripMenuItem3,
            this.m_MenuItemPasteFrontCell,
            this.toolStripMenuItem1,
            this.m_MenuItemCopyFrontDivision,
            this.m_MenuItemPasteFrontDivision});
            this.m_contextMenuStrip.Name = "m_contextMenuStrip";
            this.m_contextMenuStrip.Size = new Size(309, 174);
            this.m_contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuStrip_Opening);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(305, 6);
            // 
            // m_menuItemClearFrontDivisons
            // 
            this.m_menuItemClearFrontDivisons.Name = "m_menuItemClearFrontDivisons";
            this.m_menuItemClearFrontDivisons.Size = new Size(308, 38);
            this.m_menuItemClearFrontDivisons.Text = "Clear";
            this.m_menuItemClearFrontDivisons.Click += new System.EventHandler(this.m_menuItemClearFrontDivisons_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(305, 6);
            // 
            // m_MenuItemPasteFrontCell
            // 
            this.m_MenuItemPasteFrontCell.Name = "m_MenuItemPasteFrontCell";
            this.m_MenuItemPasteFrontCell.Size = new Size(308, 38);
            this.m_MenuItemPasteFrontCell.Text = "Paste Front Cell";
            this.m_MenuItemPasteFrontCell.Click += new System.EventHandler(this.m_MenuItemPasteFrontCell_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(305, 6);
            // 
            // m_MenuItemCopyFrontDivision
            // 
            this.m_MenuItemCopyFrontDivision.Name = "m_MenuItemCopyFrontDivision";
            this.m_MenuItemCopyFrontDivision.Size = new Size(308, 38);
            this.m_MenuItemCopyFrontDivision.Text = "Copy Front Divisions";
            this.m_MenuItemCopyFrontDivision.Click += new System.EventHandler(this.m_MenuItemCopyFrontDivision_Click);
            // 
            // m_MenuItemPasteFrontDivision
            // 
            this.m_MenuItemPasteFrontDivision.Name = "m_MenuItemPasteFrontDivision";
            this.m_MenuItemPasteFrontDivision.Size = new Size(308, 38);
            this.m_MenuItemPasteFrontDivision.Text = "Paste Front Divisions";
            this.m_MenuItemPasteFrontDivision.Click += new System.EventHandler(this.m_MenuItemPasteFrontDivision_Click);
            // 
            // FrontDivisionControl
            // 
            this.AutoScaleDimensions = new SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_panelRowCellsControls);
            this.Controls.Add(this.m_panelTop);
            this.Margin = new Padding(4);
            this.Name = "IDMFrontDivisionControl";
            this.Size = new Size(1480, 1290);
            this.m_panelTop.ResumeLayout(false);
            this.m_contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
