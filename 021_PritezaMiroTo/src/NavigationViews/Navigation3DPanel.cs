/*
 * Hosts a 3D navigation view beside a column of ten numbered viewpoint buttons, with a bottom
 * strip holding Save, a wall toggle and a ceiling toggle. The constructor subscribes to
 * document-level events for the current wall, the current document, viewpoint updates and
 * visibility changes. Those handlers refresh the toggle buttons' text and enabled state and reload
 * the viewpoint buttons. A viewpoint reload that arrives while the panel is hidden is deferred
 * through a flag and run once the panel becomes visible. A right-click menu on the wall button
 * mirrors two user settings, writes them back and then reapplies wall hiding on the current level.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Viewpoints;
using DralaVan;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls;

namespace Priteza.MiroTo.NavigationViews
{

    /// <summary>
    /// Panel containing Navigation3DView with referred ToolStrip buttons
    /// </summary>
    public class Navigation3DPanel : AdvancedPanel
    {
        #region Private fields

        private Panel m_panel1;
        private Panel m_panelViewpointButtons;
        private Navigation3DView m_navigation3DView;
        private AdvancedButton m_buttonWallOnOff;
        private AdvancedButton m_buttonCeilOnOff;
        private ViewpointButton m_viewpointButton1;
        private ViewpointButton m_viewpointButton2;
        private ViewpointButton m_viewpointButton3;
        private ViewpointButton m_viewpointButton4;
        private ViewpointButton m_viewpointButton5;
        private ViewpointButton m_viewpointButton6;
        private ViewpointButton m_viewpointButton7;
        private ViewpointButton m_viewpointButton8;
        private AdvancedButton m_buttonSaveViewpoint;

        internal ContextMenuStrip m_contextMenuWallOptions;
        private ToolStripMenuItem m_menuItemHideSani;
        private ToolStripMenuItem m_menuItemHideMurals;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem m_menuItemHideAllWalls;
        private ViewpointButton m_viewpointButton9;
        private ViewpointButton m_viewpointButton10;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Set when UpdateViewPoints is called while the panel is hidden, cleared when the buttons
        /// are actually reloaded, and checked in OnVisibleChanged to run the skipped reload.
        /// </summary>
        private bool m_viewpointsPanelNeedsUpdate;
        #endregion

        #region Constructor

        /// <summary>
        /// Initialize Navigation3DPanel instance
        /// </summary>
        public Navigation3DPanel()
        {
            InitializeComponent();

            Priteza.Datamodel.Document.Updator.CurWall.Change += Managed_SelectWall;
            Priteza.Datamodel.Document.Updator.CurDocument.Change += Managed_SelectDocument;
            Framework.Get.DocumentManager.UpdateViewPointsEvent += UpdateViewPoints;

            // Applies the shared context-menu renderer style to the wall options menu once, before
            // it can ever be shown.
            Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle( m_contextMenuWallOptions);

            Priteza.Datamodel.Document.Updator.VisibilityUpdate += Managed_VisibilityUpdate;
        }

        /// <summary>
        /// Replaces the designer's fixed English texts of the three wall menu items with strings
        /// from FrameworkStrings; the toggle buttons get their texts from UpdateToolbarButtons
        /// instead.
        /// </summary>
        internal void UpdateFormText()
        {
            m_menuItemHideAllWalls.Text = FrameworkStrings.HIDE_ALL_WALLS;
            m_menuItemHideMurals.Text = FrameworkStrings.HIDE_CONNECTED_MURALS;
            m_menuItemHideSani.Text = FrameworkStrings.HIDE_CONNECTED_SANI;
        }

        #endregion

        protected override void OnSetCurrent(EventArgs e)
        {
            base.OnSetCurrent(e);

            // Clearing the static last-selected button and invalidating every child makes each
            // viewpoint button repaint against the cleared selection when this panel becomes
            // current.
            ViewpointButton.LastSelectedButton = null;

            foreach (Control c in m_panelViewpointButtons.Controls)
                c.Invalidate();

            Cursor = Cursors.Default;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_panel1 = new System.Windows.Forms.Panel();
            m_buttonWallOnOff = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonCeilOnOff = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonSaveViewpoint = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_panelViewpointButtons = new System.Windows.Forms.Panel();
            m_viewpointButton10 = new Priteza.Framework.Skin.Controls.ViewpointButton();
            m_viewpointButton9 = new Priteza.Framework.Skin.Controls.ViewpointButton();
            m_viewpointButton1 = new Priteza.Framework.Skin.Controls.ViewpointButton();
            m_viewpointButton2 = new Priteza.Framework.Skin.Controls.ViewpointButton();
            m_viewpointButton3 = new Priteza.Framework.Skin.Controls.ViewpointButton();
            m_viewpointButton4 = new Priteza.Framework.Skin.Controls.ViewpointButton();
            m_viewpointButton5 = new Priteza.Framework.Skin.Controls.ViewpointButton();
            m_viewpointButton6 = new Priteza.Framework.Skin.Controls.ViewpointButton();
            m_viewpointButton7 = new Priteza.Framework.Skin.Controls.ViewpointButton();
            m_viewpointButton8 = new Priteza.Framework.Skin.Controls.ViewpointButton();
            m_navigation3DView = new Navigation3DView();
            m_contextMenuWallOptions = new System.Windows.Forms.ContextMenuStrip();
            m_menuItemHideSani = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            m_menuItemHideMurals = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            m_menuItemHideAllWalls = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            m_panel1.SuspendLayout();
            m_panelViewpointButtons.SuspendLayout();
            SuspendLayout();
            // 
            // m_panel1
            // 
            m_panel1.Controls.Add(m_buttonWallOnOff);
            m_panel1.Controls.Add(m_buttonCeilOnOff);
            m_panel1.Controls.Add(m_buttonSaveViewpoint);
            m_panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_panel1.Location = new System.Drawing.Point(0, 244);
            m_panel1.Name = "m_panel1";
            m_panel1.Size = new System.Drawing.Size(288, 36);
            m_panel1.TabIndex = 1;
            // 
            // m_buttonWallOnOff
            // 
            m_buttonWallOnOff.AdvancedMode = false;
            m_buttonWallOnOff.AutoCheck = false;
            m_buttonWallOnOff.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_buttonWallOnOff.BackColorGradient = System.Drawing.Color.White;
            m_buttonWallOnOff.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonWallOnOff.Checked = false;
            m_buttonWallOnOff.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonWallOnOff.Description = "";
            m_buttonWallOnOff.DisabledIcon = null;
            m_buttonWallOnOff.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_buttonWallOnOff.Icon = null;
            m_buttonWallOnOff.Location = new System.Drawing.Point(100, 4);
            m_buttonWallOnOff.Name = "m_buttonWallOnOff";
            m_buttonWallOnOff.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonWallOnOff.Style = Priteza.Framework.Skin.Controls.ButtonStyles.NoEdge;
            m_buttonWallOnOff.ShowDialogIndicator = false;
            m_buttonWallOnOff.ShowSettingsIndicator = true;
            m_buttonWallOnOff.Size = new System.Drawing.Size(92, 28);
            m_buttonWallOnOff.TabIndex = 1;
            m_buttonWallOnOff.Text = "Wall On/Off";
            m_buttonWallOnOff.TextOffset = 0;
            m_buttonWallOnOff.Click += new System.EventHandler(m_buttonWallOnOff_Click);
            m_buttonWallOnOff.RightClick += new System.EventHandler(m_buttonWallOnOff_RightClick);
            m_buttonWallOnOff.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Middle;
            m_buttonWallOnOff.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Right;
            // 
            // m_buttonCeilOnOff
            // 
            m_buttonCeilOnOff.AdvancedMode = false;
            m_buttonCeilOnOff.AutoCheck = false;
            m_buttonCeilOnOff.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_buttonCeilOnOff.BackColorGradient = System.Drawing.Color.White;
            m_buttonCeilOnOff.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonCeilOnOff.Checked = false;
            m_buttonCeilOnOff.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonCeilOnOff.Description = "";
            m_buttonCeilOnOff.DisabledIcon = null;
            m_buttonCeilOnOff.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_buttonCeilOnOff.Icon = null;
            m_buttonCeilOnOff.Location = new System.Drawing.Point(192, 4);
            m_buttonCeilOnOff.Name = "m_buttonCeilOnOff";
            m_buttonCeilOnOff.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonCeilOnOff.Style = Priteza.Framework.Skin.Controls.ButtonStyles.NoEdge;
            m_buttonCeilOnOff.ShowDialogIndicator = false;
            m_buttonCeilOnOff.ShowSettingsIndicator = false;
            m_buttonCeilOnOff.Size = new System.Drawing.Size(92, 28);
            m_buttonCeilOnOff.TabIndex = 2;
            m_buttonCeilOnOff.Text = "Ceil On/Off";
            m_buttonCeilOnOff.TextOffset = 0;
            m_buttonCeilOnOff.Click += new System.EventHandler(m_buttonCeilOnOff_Click);
            m_buttonCeilOnOff.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Middle;
            // 
            // m_buttonSaveViewpoint
            // 
            m_buttonSaveViewpoint.AdvancedMode = false;
            m_buttonSaveViewpoint.AutoCheck = true;
            m_buttonSaveViewpoint.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_buttonSaveViewpoint.BackColorGradient = System.Drawing.Color.White;
            m_buttonSaveViewpoint.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonSaveViewpoint.Checked = false;
            m_buttonSaveViewpoint.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonSaveViewpoint.Description = "";
            m_buttonSaveViewpoint.DisabledIcon = null;
            m_buttonSaveViewpoint.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_buttonSaveViewpoint.Icon = null;
            m_buttonSaveViewpoint.Location = new System.Drawing.Point(8, 4);
            m_buttonSaveViewpoint.Name = "m_buttonSaveViewpoint";
            m_buttonSaveViewpoint.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonSaveViewpoint.Style = Priteza.Framework.Skin.Controls.ButtonStyles.NoEdge;
            m_buttonSaveViewpoint.ShowDialogIndicator = false;
            m_buttonSaveViewpoint.ShowSettingsIndicator = false;
            m_buttonSaveViewpoint.Size = new System.Drawing.Size(92, 28);
            m_buttonSaveViewpoint.TabIndex = 0;
            m_buttonSaveViewpoint.Text = "Save";
            m_buttonSaveViewpoint.TextOffset = 0;
            m_buttonSaveViewpoint.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Right;
            // 
            // m_panelViewpointButtons
            // 
            m_panelViewpointButtons.Controls.Add(m_viewpointButton10);
            m_panelViewpointButtons.Controls.Add(m_viewpointButton9);
            m_panelViewpointButtons.Controls.Add(m_viewpointButton1);
            m_panelViewpointButtons.Controls.Add(m_viewpointButton4);
            m_panelViewpointButtons.Controls.Add(m_viewpointButton3);
            m_panelViewpointButtons.Controls.Add(m_viewpointButton2);
            m_panelViewpointButtons.Controls.Add(m_viewpointButton5);
            m_panelViewpointButtons.Controls.Add(m_viewpointButton6);
            m_panelViewpointButtons.Controls.Add(m_viewpointButton8);
            m_panelViewpointButtons.Controls.Add(m_viewpointButton7);
            m_panelViewpointButtons.Dock = System.Windows.Forms.DockStyle.Left;
            m_panelViewpointButtons.Location = new System.Drawing.Point(0, 0);
            m_panelViewpointButtons.Name = "m_panelViewpointButtons";
            m_panelViewpointButtons.Size = new System.Drawing.Size(48, 226);
            m_panelViewpointButtons.TabIndex = 0;
            // 
            // m_viewpointButton10
            // 
            m_viewpointButton10.AdvancedMode = false;
            m_viewpointButton10.AutoCheck = false;
            m_viewpointButton10.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton10.BackColorGradient = System.Drawing.Color.White;
            m_viewpointButton10.BottomColorGradient = System.Drawing.Color.Empty;
            m_viewpointButton10.ButtonStatus = Priteza.Framework.Skin.Controls.ViewpointButton.ButtonStatuses.NotInUse;
            m_viewpointButton10.Checked = false;
            m_viewpointButton10.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_viewpointButton10.Description = "";
            m_viewpointButton10.DisabledIcon = null;
            m_viewpointButton10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_viewpointButton10.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton10.Icon = null;
            m_viewpointButton10.Index = 9;
            m_viewpointButton10.Location = new System.Drawing.Point(4, 198);
            m_viewpointButton10.Name = "m_viewpointButton10";
            m_viewpointButton10.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_viewpointButton10.SaveButton = m_buttonSaveViewpoint;
            m_viewpointButton10.ShowDialogIndicator = false;
            m_viewpointButton10.ShowSettingsIndicator = false;
            m_viewpointButton10.Size = new System.Drawing.Size(38, 20);
            m_viewpointButton10.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_viewpointButton10.TabIndex = 9;
            m_viewpointButton10.Text = "10";
            m_viewpointButton10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_viewpointButton10.TextOffset = 8;
            m_viewpointButton10.Viewpoint = null;
            // 
            // m_viewpointButton9
            // 
            m_viewpointButton9.AdvancedMode = false;
            m_viewpointButton9.AutoCheck = false;
            m_viewpointButton9.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton9.BackColorGradient = System.Drawing.Color.White;
            m_viewpointButton9.BottomColorGradient = System.Drawing.Color.Empty;
            m_viewpointButton9.ButtonStatus = Priteza.Framework.Skin.Controls.ViewpointButton.ButtonStatuses.NotInUse;
            m_viewpointButton9.Checked = false;
            m_viewpointButton9.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_viewpointButton9.Description = "";
            m_viewpointButton9.DisabledIcon = null;
            m_viewpointButton9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_viewpointButton9.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton9.Icon = null;
            m_viewpointButton9.Index = 8;
            m_viewpointButton9.Location = new System.Drawing.Point(4, 176);
            m_viewpointButton9.Name = "m_viewpointButton9";
            m_viewpointButton9.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_viewpointButton9.SaveButton = m_buttonSaveViewpoint;
            m_viewpointButton9.ShowDialogIndicator = false;
            m_viewpointButton9.ShowSettingsIndicator = false;
            m_viewpointButton9.Size = new System.Drawing.Size(38, 20);
            m_viewpointButton9.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_viewpointButton9.TabIndex = 8;
            m_viewpointButton9.Text = "9";
            m_viewpointButton9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_viewpointButton9.TextOffset = 8;
            m_viewpointButton9.Viewpoint = null;
            // 
            // m_viewpointButton1
            // 
            m_viewpointButton1.AdvancedMode = false;
            m_viewpointButton1.AutoCheck = false;
            m_viewpointButton1.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton1.BackColorGradient = System.Drawing.Color.White;
            m_viewpointButton1.BottomColorGradient = System.Drawing.Color.Empty;
            m_viewpointButton1.ButtonStatus = Priteza.Framework.Skin.Controls.ViewpointButton.ButtonStatuses.NotInUse;
            m_viewpointButton1.Checked = false;
            m_viewpointButton1.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_viewpointButton1.Description = "";
            m_viewpointButton1.DisabledIcon = null;
            m_viewpointButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_viewpointButton1.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton1.Icon = null;
            m_viewpointButton1.Index = 0;
            m_viewpointButton1.Location = new System.Drawing.Point(4, 0);
            m_viewpointButton1.Name = "m_viewpointButton1";
            m_viewpointButton1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_viewpointButton1.SaveButton = m_buttonSaveViewpoint;
            m_viewpointButton1.ShowDialogIndicator = false;
            m_viewpointButton1.ShowSettingsIndicator = false;
            m_viewpointButton1.Size = new System.Drawing.Size(38, 20);
            m_viewpointButton1.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_viewpointButton1.TabIndex = 0;
            m_viewpointButton1.Text = "1";
            m_viewpointButton1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_viewpointButton1.TextOffset = 8;
            m_viewpointButton1.Viewpoint = null;
            // 
            // m_viewpointButton2
            // 
            m_viewpointButton2.AdvancedMode = false;
            m_viewpointButton2.AutoCheck = false;
            m_viewpointButton2.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton2.BackColorGradient = System.Drawing.Color.White;
            m_viewpointButton2.BottomColorGradient = System.Drawing.Color.Empty;
            m_viewpointButton2.ButtonStatus = Priteza.Framework.Skin.Controls.ViewpointButton.ButtonStatuses.NotInUse;
            m_viewpointButton2.Checked = false;
            m_viewpointButton2.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_viewpointButton2.Description = "";
            m_viewpointButton2.DisabledIcon = null;
            m_viewpointButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_viewpointButton2.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton2.Icon = null;
            m_viewpointButton2.Index = 1;
            m_viewpointButton2.Location = new System.Drawing.Point(4, 22);
            m_viewpointButton2.Name = "m_viewpointButton2";
            m_viewpointButton2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_viewpointButton2.SaveButton = m_buttonSaveViewpoint;
            m_viewpointButton2.ShowDialogIndicator = false;
            m_viewpointButton2.ShowSettingsIndicator = false;
            m_viewpointButton2.Size = new System.Drawing.Size(38, 20);
            m_viewpointButton2.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_viewpointButton2.TabIndex = 1;
            m_viewpointButton2.Text = "2";
            m_viewpointButton2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_viewpointButton2.TextOffset = 8;
            m_viewpointButton2.Viewpoint = null;
            // 
            // m_viewpointButton3
            // 
            m_viewpointButton3.AdvancedMode = false;
            m_viewpointButton3.AutoCheck = false;
            m_viewpointButton3.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton3.BackColorGradient = System.Drawing.Color.White;
            m_viewpointButton3.BottomColorGradient = System.Drawing.Color.Empty;
            m_viewpointButton3.ButtonStatus = Priteza.Framework.Skin.Controls.ViewpointButton.ButtonStatuses.NotInUse;
            m_viewpointButton3.Checked = false;
            m_viewpointButton3.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_viewpointButton3.Description = "";
            m_viewpointButton3.DisabledIcon = null;
            m_viewpointButton3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_viewpointButton3.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton3.Icon = null;
            m_viewpointButton3.Index = 2;
            m_viewpointButton3.Location = new System.Drawing.Point(4, 44);
            m_viewpointButton3.Name = "m_viewpointButton3";
            m_viewpointButton3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_viewpointButton3.SaveButton = m_buttonSaveViewpoint;
            m_viewpointButton3.ShowDialogIndicator = false;
            m_viewpointButton3.ShowSettingsIndicator = false;
            m_viewpointButton3.Size = new System.Drawing.Size(38, 20);
            m_viewpointButton3.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_viewpointButton3.TabIndex = 2;
            m_viewpointButton3.Text = "3";
            m_viewpointButton3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_viewpointButton3.TextOffset = 8;
            m_viewpointButton3.Viewpoint = null;
            // 
            // m_viewpointButton4
            // 
            m_viewpointButton4.AdvancedMode = false;
            m_viewpointButton4.AutoCheck = false;
            m_viewpointButton4.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton4.BackColorGradient = System.Drawing.Color.White;
            m_viewpointButton4.BottomColorGradient = System.Drawing.Color.Empty;
            m_viewpointButton4.ButtonStatus = Priteza.Framework.Skin.Controls.ViewpointButton.ButtonStatuses.NotInUse;
            m_viewpointButton4.Checked = false;
            m_viewpointButton4.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_viewpointButton4.Description = "";
            m_viewpointButton4.DisabledIcon = null;
            m_viewpointButton4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_viewpointButton4.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton4.Icon = null;
            m_viewpointButton4.Index = 3;
            m_viewpointButton4.Location = new System.Drawing.Point(4, 66);
            m_viewpointButton4.Name = "m_viewpointButton4";
            m_viewpointButton4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_viewpointButton4.SaveButton = m_buttonSaveViewpoint;
            m_viewpointButton4.ShowDialogIndicator = false;
            m_viewpointButton4.ShowSettingsIndicator = false;
            m_viewpointButton4.Size = new System.Drawing.Size(38, 20);
            m_viewpointButton4.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_viewpointButton4.TabIndex = 3;
            m_viewpointButton4.Text = "4";
            m_viewpointButton4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_viewpointButton4.TextOffset = 8;
            m_viewpointButton4.Viewpoint = null;
            // 
            // m_viewpointButton5
            // 
            m_viewpointButton5.AdvancedMode = false;
            m_viewpointButton5.AutoCheck = false;
            m_viewpointButton5.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton5.BackColorGradient = System.Drawing.Color.White;
            m_viewpointButton5.BottomColorGradient = System.Drawing.Color.Empty;
            m_viewpointButton5.ButtonStatus = Priteza.Framework.Skin.Controls.ViewpointButton.ButtonStatuses.NotInUse;
            m_viewpointButton5.Checked = false;
            m_viewpointButton5.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_viewpointButton5.Description = "";
            m_viewpointButton5.DisabledIcon = null;
            m_viewpointButton5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_viewpointButton5.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton5.Icon = null;
            m_viewpointButton5.Index = 4;
            m_viewpointButton5.Location = new System.Drawing.Point(4, 88);
            m_viewpointButton5.Name = "m_viewpointButton5";
            m_viewpointButton5.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_viewpointButton5.SaveButton = m_buttonSaveViewpoint;
            m_viewpointButton5.ShowDialogIndicator = false;
            m_viewpointButton5.ShowSettingsIndicator = false;
            m_viewpointButton5.Size = new System.Drawing.Size(38, 20);
            m_viewpointButton5.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_viewpointButton5.TabIndex = 4;
            m_viewpointButton5.Text = "5";
            m_viewpointButton5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_viewpointButton5.TextOffset = 8;
            m_viewpointButton5.Viewpoint = null;
            // 
            // m_viewpointButton6
            // 
            m_viewpointButton6.AdvancedMode = false;
            m_viewpointButton6.AutoCheck = false;
            m_viewpointButton6.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton6.BackColorGradient = System.Drawing.Color.White;
            m_viewpointButton6.BottomColorGradient = System.Drawing.Color.Empty;
            m_viewpointButton6.ButtonStatus = Priteza.Framework.Skin.Controls.ViewpointButton.ButtonStatuses.NotInUse;
            m_viewpointButton6.Checked = false;
            m_viewpointButton6.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_viewpointButton6.Description = "";
            m_viewpointButton6.DisabledIcon = null;
            m_viewpointButton6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_viewpointButton6.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton6.Icon = null;
            m_viewpointButton6.Index = 5;
            m_viewpointButton6.Location = new System.Drawing.Point(4, 110);
            m_viewpointButton6.Name = "m_viewpointButton6";
            m_viewpointButton6.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_viewpointButton6.SaveButton = m_buttonSaveViewpoint;
            m_viewpointButton6.ShowDialogIndicator = false;
            m_viewpointButton6.ShowSettingsIndicator = false;
            m_viewpointButton6.Size = new System.Drawing.Size(38, 20);
            m_viewpointButton6.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_viewpointButton6.TabIndex = 5;
            m_viewpointButton6.Text = "6";
            m_viewpointButton6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_viewpointButton6.TextOffset = 8;
            m_viewpointButton6.Viewpoint = null;
            // 
            // m_viewpointButton7
            // 
            m_viewpointButton7.AdvancedMode = false;
            m_viewpointButton7.AutoCheck = false;
            m_viewpointButton7.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton7.BackColorGradient = System.Drawing.Color.White;
            m_viewpointButton7.BottomColorGradient = System.Drawing.Color.Empty;
            m_viewpointButton7.ButtonStatus = Priteza.Framework.Skin.Controls.ViewpointButton.ButtonStatuses.NotInUse;
            m_viewpointButton7.Checked = false;
            m_viewpointButton7.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_viewpointButton7.Description = "";
            m_viewpointButton7.DisabledIcon = null;
            m_viewpointButton7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_viewpointButton7.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton7.Icon = null;
            m_viewpointButton7.Index = 6;
            m_viewpointButton7.Location = new System.Drawing.Point(4, 132);
            m_viewpointButton7.Name = "m_viewpointButton7";
            m_viewpointButton7.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_viewpointButton7.SaveButton = m_buttonSaveViewpoint;
            m_viewpointButton7.ShowDialogIndicator = false;
            m_viewpointButton7.ShowSettingsIndicator = false;
            m_viewpointButton7.Size = new System.Drawing.Size(38, 20);
            m_viewpointButton7.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_viewpointButton7.TabIndex = 6;
            m_viewpointButton7.Text = "7";
            m_viewpointButton7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_viewpointButton7.TextOffset = 8;
            m_viewpointButton7.Viewpoint = null;
            // 
            // m_viewpointButton8
            // 
            m_viewpointButton8.AdvancedMode = false;
            m_viewpointButton8.AutoCheck = false;
            m_viewpointButton8.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton8.BackColorGradient = System.Drawing.Color.White;
            m_viewpointButton8.BottomColorGradient = System.Drawing.Color.Empty;
            m_viewpointButton8.ButtonStatus = Priteza.Framework.Skin.Controls.ViewpointButton.ButtonStatuses.NotInUse;
            m_viewpointButton8.Checked = false;
            m_viewpointButton8.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_viewpointButton8.Description = "";
            m_viewpointButton8.DisabledIcon = null;
            m_viewpointButton8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_viewpointButton8.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_viewpointButton8.Icon = null;
            m_viewpointButton8.Index = 7;
            m_viewpointButton8.Location = new System.Drawing.Point(4, 154);
            m_viewpointButton8.Name = "m_viewpointButton8";
            m_viewpointButton8.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_viewpointButton8.SaveButton = m_buttonSaveViewpoint;
            m_viewpointButton8.ShowDialogIndicator = false;
            m_viewpointButton8.ShowSettingsIndicator = false;
            m_viewpointButton8.Size = new System.Drawing.Size(38, 20);
            m_viewpointButton8.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_viewpointButton8.TabIndex = 7;
            m_viewpointButton8.Text = "8";
            m_viewpointButton8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_viewpointButton8.TextOffset = 8;
            m_viewpointButton8.Viewpoint = null;
            // 
            // m_navigation3DView
            // 
            m_navigation3DView.AutoScale = true;
            m_navigation3DView.BackColor = System.Drawing.SystemColors.Window;
            m_navigation3DView.CenteringView = true;
            m_navigation3DView.Cursor = System.Windows.Forms.Cursors.Arrow;
            m_navigation3DView.Dock = System.Windows.Forms.DockStyle.Fill;
            m_navigation3DView.EnableDrawGrid = false;
            m_navigation3DView.EnableDrawTitle = false;
            m_navigation3DView.GraphicQuality = Priteza.Framework.UI.Graphics.GraphicQuality.Low;
            m_navigation3DView.GridColor = System.Drawing.Color.LightGray;
            m_navigation3DView.GridDensity = 1000;
            m_navigation3DView.IgnoreUnsupportedTools = false;
            m_navigation3DView.IsInvertedCoordSystem = false;
            m_navigation3DView.Location = new System.Drawing.Point(48, 0);
            m_navigation3DView.Name = "m_navigation3DView";
            m_navigation3DView.RotateViewAngle = 0;
            m_navigation3DView.Size = new System.Drawing.Size(240, 244);
            m_navigation3DView.TabIndex = 2;
            // 
            // m_contextMenuWallOptions
            // 
            m_contextMenuWallOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_menuItemHideSani,
            m_menuItemHideMurals,
            toolStripSeparator1,
            m_menuItemHideAllWalls});
            m_contextMenuWallOptions.Name = "m_contextMenuWallOptions";
            m_contextMenuWallOptions.Opening += new System.ComponentModel.CancelEventHandler(m_contextMenuWallOptions_Opening);
            // 
            // m_menuItemHideSani
            // 
            m_menuItemHideSani.Name = "m_menuItemHideSani";
            m_menuItemHideSani.Text = "Hide connected sanitary";
            m_menuItemHideSani.Click += new System.EventHandler(m_menuItemHideSani_Click);
            // 
            // m_menuItemHideMurals
            // 
            m_menuItemHideMurals.Name = "m_menuItemHideMurals";
            m_menuItemHideMurals.Text = "Hide connected murals";
            m_menuItemHideMurals.Click += new System.EventHandler(m_menuItemHideMurals_Click);
            // 
            // m_menuItemHideAllWalls
            // 
            m_menuItemHideAllWalls.Name = "m_menuItemHideAllWalls";
            m_menuItemHideAllWalls.Text = "Hide All Walls";
            m_menuItemHideAllWalls.Click += new System.EventHandler(m_menuItemHideAllWalls_Click);
            // 
            // Navigation3DPanel
            // 
            Controls.Add(m_navigation3DView);
            Controls.Add(m_panelViewpointButtons);
            Controls.Add(m_panel1);
            Name = "Navigation3DPanel";
            Size = new System.Drawing.Size(288, 280);
            m_panel1.ResumeLayout(false);
            m_panelViewpointButtons.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Select viewpoint using ViewpointButton index, base on 0
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool ActivateViewpoint(int index)
        {
            ViewpointButton button = null;
            // Buttons are found by their Index property, not by field or control order. Index is
            // zero-based, so index 9 matches m_viewpointButton10; controls that are not
            // ViewpointButton are skipped.
            foreach (Control buttonControl in m_panelViewpointButtons.Controls)
                if (buttonControl is ViewpointButton)
                {
                    button = (ViewpointButton)buttonControl;
                    if (button.Index == index)
                    {
                        // An empty slot returns false, as does an index no button carries;
                        // otherwise the result comes from the button's own activation.
                        if (button.Viewpoint == null)
                            return false;
                        else
                            return button.ActivateViewpoint();
                    }
                }
            return false;
        }

        #region Private methods

        #region Event handlers

        private void m_buttonCeilOnOff_Click(object sender, EventArgs e)
        {
            ApertureCommands.HideShowCeilCommand.ToggleCeilVisibility();
        }

        private void m_buttonWallOnOff_Click(object sender, EventArgs e)
        {
            Wall wall = Framework.Get.CurWall;
            if (wall != null)
            {
                // The button text names the action the next click performs: showing a hidden wall
                // sets it to OFF, which matches UpdateToolbarButtons, where a visible wall shows
                // OFF.
                if (wall.Hidden)
                {
                    m_buttonWallOnOff.Text = FrameworkStrings.OFF;
                    ApertureCommands.HideShowWallCommand.SetWallHidden(wall, false);
                }
                else
                {
                    m_buttonWallOnOff.Text = FrameworkStrings.ON;
                    ApertureCommands.HideShowWallCommand.SetWallHidden(wall, true);
                }
                // Keeps the 3D standard toolbar in step with the new hidden state of the wall.
                Framework.Get.UIManager.StandardToolBar3D.UpdateToolBar();
            }
            // Repaints the view even when there is no current wall.
            m_navigation3DView.Invalidate();
        }

        private void m_buttonWallOnOff_RightClick(object sender, EventArgs e)
        {
            // Opens the options menu directly under the wall button's lower-left corner.
            m_contextMenuWallOptions.Show(m_buttonWallOnOff,
                new Point(0, m_buttonWallOnOff.Height));
        }

        private void m_menuItemHideSani_Click(object sender, EventArgs e)
        {
            // Checked still holds the value that the Opening handler loaded from the settings, so
            // storing its negation toggles the setting; ApplyCurrentLevelWalls then reapplies wall
            // hiding with the new choice.
            Framework.Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView =
                !m_menuItemHideSani.Checked;
            ApertureCommands.HideShowWallCommand.ApplyCurrentLevelWalls();
        }

        private void m_menuItemHideMurals_Click(object sender, EventArgs e)
        {
            Framework.Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView =
                !m_menuItemHideMurals.Checked;
            ApertureCommands.HideShowWallCommand.ApplyCurrentLevelWalls();
        }

        private void m_contextMenuWallOptions_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Reloads both check marks from the user settings every time the menu opens, so the
            // click handlers always negate the current stored value.
            m_menuItemHideMurals.Checked =
                Framework.Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView;
            m_menuItemHideSani.Checked =
                Framework.Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView;
        }

        private void Managed_SelectWall()
        {
            UpdateToolbarButtons();
        }

        private void Managed_VisibilityUpdate( ArrayList searchStack )
        {
            UpdateToolbarButtons();
        }

        private void UpdateToolbarButtons()
        {
            // Without a current wall, both toggles are disabled, including the ceiling button, and
            // nothing else is updated.
            if (Framework.Get.CurWall == null)
            {
                m_buttonWallOnOff.Enabled = false;
                m_buttonCeilOnOff.Enabled = false;
                return;
            }
            if (!m_buttonWallOnOff.Enabled) m_buttonWallOnOff.Enabled = true;
            if (Framework.Get.CurWall.Visible)
                m_buttonWallOnOff.Text = FrameworkStrings.OFF;
            else
                m_buttonWallOnOff.Text = FrameworkStrings.ON;

            // The ceiling button is re-enabled first and disabled again just below when there is
            // no current room, so its state ends up depending on both the wall and the room.
            if (!m_buttonCeilOnOff.Enabled) m_buttonCeilOnOff.Enabled = true;
            if (Framework.Get.CurRoom == null)
            {
                m_buttonCeilOnOff.Enabled = false;
                return;
            }
            // Same convention as the wall button: a visible ceiling shows the CEIL_OFF text.
            if (Framework.Get.CurRoom.Ceil.Visible)
                m_buttonCeilOnOff.Text = FrameworkStrings.CEIL_OFF;
            else
                m_buttonCeilOnOff.Text = FrameworkStrings.CEIL_ON;
        }

        private void UpdateViewPoints()
        {
            // While hidden, the reload is only recorded in the flag; OnVisibleChanged performs it
            // later.
            if (!Visible)
            {
                m_viewpointsPanelNeedsUpdate = true;
                // don't do updates unless control is visible
                return;
            }

            m_viewpointsPanelNeedsUpdate = false;
            m_viewpointButton1.LoadViewpointFromDocument();
            m_viewpointButton2.LoadViewpointFromDocument();
            m_viewpointButton3.LoadViewpointFromDocument();
            m_viewpointButton4.LoadViewpointFromDocument();
            m_viewpointButton5.LoadViewpointFromDocument();
            m_viewpointButton6.LoadViewpointFromDocument();
            m_viewpointButton7.LoadViewpointFromDocument();
            m_viewpointButton8.LoadViewpointFromDocument();
            m_viewpointButton9.LoadViewpointFromDocument();
            m_viewpointButton10.LoadViewpointFromDocument();
            // In lite mode only buttons 1 to 3 stay shown; this method never sets buttons 4 to 10
            // visible again.
            if (Framework.Get.UIManager.IsLiteMode)
            {
                m_viewpointButton4.Visible = false;
                m_viewpointButton5.Visible = false;
                m_viewpointButton6.Visible = false;
                m_viewpointButton7.Visible = false;
                m_viewpointButton8.Visible = false;
                m_viewpointButton9.Visible = false;
                m_viewpointButton10.Visible = false;
            }

            // Refreshes the toggles as well, because a document change can also change the current
            // wall and room.
            UpdateToolbarButtons();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Runs the reload that UpdateViewPoints skipped while the panel was hidden.
            if (Visible && m_viewpointsPanelNeedsUpdate)
                UpdateViewPoints();
        }

        private void Managed_SelectDocument()
        {
            // A document change to no document leaves the viewpoint buttons as they are.
            if (Framework.Get.Document == null)
                return;
            UpdateViewPoints();
        }

        private void m_menuItemHideAllWalls_Click(object sender, EventArgs e)
        {
            Level level = Framework.Get.CurLevel;
            if (level == null)
                return;

            // If any wall on the level is visible, every wall is hidden; only when all walls are
            // already hidden, or the level has none, are they all shown. For example, with three
            // walls of which one is visible, all three end up hidden, and a second click then
            // shows all three.
            bool setHidden = false;

            foreach (Wall wall in level.Walls)
                if (!wall.Hidden)
                {
                    setHidden = true;
                    break;
                }

            foreach (Wall wall in level.Walls)                
                //sadece farklıysa setlicez..
                if (wall.Hidden != setHidden)
                    ApertureCommands.HideShowWallCommand.SetWallHidden(wall, setHidden);

            // Repaints the view so the changed wall visibility shows immediately.
            m_navigation3DView.Invalidate();

        }
        #endregion

        #endregion
    }
}
