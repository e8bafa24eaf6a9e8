using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.MiroTo.Configurator.CustomColumns;

namespace Priteza.MiroTo.Configurator
{
    public partial class ConfiguratorForm
    {
        public enum WorckModes
        {
            AllInOne = 0,
            AllInOneSanitary = 1,
            AllInOneTile = 2,
            Other = 3,
            StepByStep = 4,
            // The top view shows all plans; the mode strip is hidden.
            AllPlans = 5,
            // All columns, as in AllInOne.
            Default = AllInOne,
        }

        #region Create resources

        private IContainer components;
        private Splitter _splitterLeftRight;
        private AdvancedPanel m_mainPanel;
        private AdvancedPanel _viewPanel;
        private AdvancedPanel _rightControlsPanel;
        private AdvancedPictureBox m_rightViewPictureBox;
        private AdvancedPictureBox m_leftViewPictureBox;
        private AdvancedPictureBox m_topPictureBox;
        private AdvancedPanel _topLevelPanel;
        private ContextMenuStrip m_contextMenuBasket;
        private ToolStripMenuItem m_menuItemRemoveColumn;
        private ToolStripMenuItem m_menuItemMoveLeft;
        private ToolStripMenuItem m_menuItemMoveRight;
        private ToolStripMenuItem m_menuItemShowOnlySanitary;
        private ToolStripMenuItem m_menuItemShowOnlyTile;
        private ToolStripMenuItem m_menuItemShowOnlyOther;
        private ToolStripMenuItem m_menuItemShowAll;
        private ContextMenuStrip m_contextMenuMoreActions;
        private ToolStripMenuItem m_menuItemSaveStyle;
        private ToolStripMenuItem m_menuItemStartLivingWall;
        private ToolStripMenuItem m_menuItemSettings;
        private ToolStripMenuItem m_menuItemImport;
        private ToolStripMenuItem m_menuItemExport;
        private ToolStripMenuItem m_autoApply;
        private ToolStripMenuItem m_menuItemChangeMode;
        private TopViewControl _topViewCtrl;
        private ElementHost _topViewCtrlHost;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            m_contextMenuBasket = new ContextMenuStrip(components);
            m_contextMenuMoreActions = new ContextMenuStrip(components);
            _topViewCtrlHost = new ElementHost();
            _topViewCtrl = new TopViewControl();
            m_menuItemRemoveColumn = new AdvancedToolStripMenuItem();
            m_menuItemMoveLeft = new AdvancedToolStripMenuItem();
            m_menuItemMoveRight = new AdvancedToolStripMenuItem();
            m_menuItemShowOnlySanitary = new AdvancedToolStripMenuItem();
            m_menuItemShowOnlyTile = new AdvancedToolStripMenuItem();
            m_menuItemShowOnlyOther = new AdvancedToolStripMenuItem();
            m_menuItemShowAll = new AdvancedToolStripMenuItem();
            m_menuItemSaveStyle = new AdvancedToolStripMenuItem();
            m_menuItemStartLivingWall = new AdvancedToolStripMenuItem();
            m_menuItemSettings = new AdvancedToolStripMenuItem();
            m_menuItemImport = new AdvancedToolStripMenuItem();
            m_menuItemExport = new AdvancedToolStripMenuItem();
            m_autoApply = new AdvancedToolStripMenuItem();
            m_menuItemChangeMode = new AdvancedToolStripMenuItem();
            _splitterLeftRight = new Splitter();
            m_mainPanel = new AdvancedPanel();
            _viewPanel = new AdvancedPanel();
            _rightControlsPanel = new AdvancedPanel();
            m_rightViewPictureBox = new AdvancedPictureBox();
            m_leftViewPictureBox = new AdvancedPictureBox();
            m_topPictureBox = new AdvancedPictureBox();
            _topLevelPanel = new AdvancedPanel();
            _viewPanel.SuspendLayout();
            _rightControlsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (m_rightViewPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (m_leftViewPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (m_topPictureBox)).BeginInit();
            _topLevelPanel.SuspendLayout();
            m_contextMenuBasket.SuspendLayout();
            m_contextMenuMoreActions.SuspendLayout();
            SuspendLayout();
            // 
            // m_contextMenuBasket
            // 
            m_contextMenuBasket.Items.AddRange(new ToolStripItem[] {
            m_menuItemShowOnlySanitary,
            m_menuItemShowOnlyTile,
            m_menuItemShowOnlyOther,
            m_menuItemShowAll,
            m_menuItemMoveRight,
            m_menuItemMoveLeft,
            m_menuItemRemoveColumn});
            m_contextMenuBasket.Name = "m_contextMenuBasket";
            m_contextMenuBasket.Size = new System.Drawing.Size(171, 170);
            m_contextMenuMoreActions.Items.AddRange(new ToolStripItem[] {
            m_menuItemChangeMode,
            m_autoApply,
            m_menuItemSaveStyle,
            m_menuItemStartLivingWall,
            m_menuItemSettings,
            m_menuItemImport,
            m_menuItemExport});
            m_contextMenuMoreActions.Name = "m_contextMenuMoreActions";
            m_contextMenuMoreActions.Size = new System.Drawing.Size(171, 170);
            // 
            // m_menuItemSaveStyle
            // 
            m_menuItemSaveStyle.Name = "m_menuItemSaveStyle";
            m_menuItemSaveStyle.Size = new System.Drawing.Size(170, 32);
            m_menuItemSaveStyle.Text = "Save style";
            m_menuItemSaveStyle.Click += new System.EventHandler(m_menuItemSaveStyle_Click);
            // 
            // m_menuItemStartLivingWall
            // 
            m_menuItemStartLivingWall.Name = "m_menuItemStartLivingWall";
            m_menuItemStartLivingWall.Size = new System.Drawing.Size(170, 32);
            m_menuItemStartLivingWall.Text = "Living wall";
            m_menuItemStartLivingWall.Click += new System.EventHandler(m_controlViewPictureBox_Click);
            // 
            // m_menuItemSettings
            // 
            m_menuItemSettings.Name = "m_menuItemSettings";
            m_menuItemSettings.Size = new System.Drawing.Size(170, 32);
            m_menuItemSettings.Text = "Settings";
            m_menuItemSettings.Click += new EventHandler(m_menuItemSettings_Click);
            // 
            // m_menuItemImport
            // 
            m_menuItemImport.Name = "m_menuItemImport";
            m_menuItemImport.Size = new System.Drawing.Size(170, 32);
            m_menuItemImport.Text = "Import";
            m_menuItemImport.Click += new System.EventHandler(m_menuItemImport_Click);
            // 
            // m_menuItemExport
            // 
            m_menuItemExport.Name = "m_menuItemExport";
            m_menuItemExport.Size = new System.Drawing.Size(170, 32);
            m_menuItemExport.Text = "Export";
            m_menuItemExport.Click += new System.EventHandler(m_menuItemExport_Click);
            // 
            // m_autoApply
            // 
            m_autoApply.Name = "m_menuItemApplyAutomatically";
            m_autoApply.Size = new System.Drawing.Size(170, 32);
            m_autoApply.Text = "Apply changes automatically";
            m_autoApply.Click += new System.EventHandler(m_menuItemApplyAutomatically_Click);
            // 
            // m_menuItemChangeMode
            // 
            m_menuItemChangeMode.Name = "m_menuItemChangeMode";
            m_menuItemChangeMode.Size = new System.Drawing.Size(170, 32);
            m_menuItemChangeMode.Text = "All in one mode";
            m_menuItemChangeMode.Click += new System.EventHandler(m_menuItemChangeMode_Click);
            // 
            // m_menuItemRemoveColumn
            // 
            m_menuItemRemoveColumn.Name = "m_menuItemRemoveColumn";
            m_menuItemRemoveColumn.Size = new System.Drawing.Size(170, 32);
            m_menuItemRemoveColumn.Text = "Hide";
            m_menuItemRemoveColumn.Click += new System.EventHandler(m_menuItemRemoveColumn_Click);
            // 
            // m_menuItemMoveLeft
            // 
            m_menuItemMoveLeft.Name = "m_menuItemMoveLeft";
            m_menuItemMoveLeft.Size = new System.Drawing.Size(170, 32);
            m_menuItemMoveLeft.Text = "Move to left";
            m_menuItemMoveLeft.Click += new System.EventHandler(m_menuItemMoveLeft_Click);
            // 
            // m_menuItemMoveRight
            // 
            m_menuItemMoveRight.Name = "m_menuItemMoveRight";
            m_menuItemMoveRight.Size = new System.Drawing.Size(170, 32);
            m_menuItemMoveRight.Text = "Move to right";
            m_menuItemMoveRight.Click += new System.EventHandler(m_menuItemMoveRight_Click);
            // 
            // m_menuItemShowOnlySanitary
            // 
            m_menuItemShowOnlySanitary.Name = "m_menuItemShowOnlySanitary";
            m_menuItemShowOnlySanitary.Size = new System.Drawing.Size(170, 32);
            m_menuItemShowOnlySanitary.Text = "Show only sanitary";
            m_menuItemShowOnlySanitary.Click += new System.EventHandler(m_menuItemShowOnlySanitary_Click);
            // 
            // m_menuItemShowOnlyTile
            // 
            m_menuItemShowOnlyTile.Name = "m_menuItemShowOnlyTile";
            m_menuItemShowOnlyTile.Size = new System.Drawing.Size(170, 32);
            m_menuItemShowOnlyTile.Text = "Show only tiles";
            m_menuItemShowOnlyTile.Click += new System.EventHandler(m_menuItemShowOnlyTile_Click);
            // 
            // m_menuItemShowOnlyOther
            // 
            m_menuItemShowOnlyOther.Name = "m_menuItemShowOnlyOther";
            m_menuItemShowOnlyOther.Size = new System.Drawing.Size(170, 32);
            m_menuItemShowOnlyOther.Text = "Show only other";
            m_menuItemShowOnlyOther.Click += new System.EventHandler(m_menuItemShowOnlyOther_Click);
            // 
            // m_menuItemShowAll
            // 
            m_menuItemShowAll.Name = "m_menuItemShowAll";
            m_menuItemShowAll.Size = new System.Drawing.Size(170, 32);
            m_menuItemShowAll.Text = "Show all";
            m_menuItemShowAll.Click += new System.EventHandler(m_menuItemShowAll_Click);
            // 
            // m_mainPanel
            // 
            m_mainPanel.Advanced3DBorder = false;
            m_mainPanel.BackColorGradient = System.Drawing.Color.White;
            m_mainPanel.BottomBorder = false;
            m_mainPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int) (((byte) (168)))), ((int) (((byte) (155)))), ((int) (((byte) (140)))));
            m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            m_mainPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int) (((byte) (233)))), ((int) (((byte) (229)))), ((int) (((byte) (224)))));
            m_mainPanel.IgnoreSkin = false;
            m_mainPanel.IsCurrent = false;
            m_mainPanel.Location = new System.Drawing.Point(0, 0);
            m_mainPanel.Name = "m_mainPanel";
            m_mainPanel.NeedPaintDeepness = false;
            m_mainPanel.Size = new System.Drawing.Size(1205, 673);
            m_mainPanel.TabIndex = 1;
            m_mainPanel.TopBorder = false;
            m_mainPanel.UseGradient = false;
            m_mainPanel.Scroll += m_mainPanel_Scroll;
            // 
            // _viewPanel
            // 
            _viewPanel.Advanced3DBorder = false;
            _viewPanel.BackColorGradient = System.Drawing.Color.White;
            _viewPanel.BottomBorder = false;
            _viewPanel.Controls.Add(_rightControlsPanel);
            _viewPanel.Controls.Add(_topLevelPanel);
            _viewPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int) (((byte) (168)))), ((int) (((byte) (155)))), ((int) (((byte) (140)))));
            _viewPanel.Dock = System.Windows.Forms.DockStyle.Right;
            _viewPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int) (((byte) (233)))), ((int) (((byte) (229)))), ((int) (((byte) (224)))));
            _viewPanel.IgnoreSkin = false;
            _viewPanel.IsCurrent = false;
            _viewPanel.Location = new System.Drawing.Point(1205, 0);
            _viewPanel.Name = "m_viewPanel";
            _viewPanel.NeedPaintDeepness = false;
            _viewPanel.Size = new System.Drawing.Size(219, 703);
            _viewPanel.TabIndex = 2;
            _viewPanel.TopBorder = false;
            _viewPanel.UseGradient = false;
            // 
            // _rightControlsPanel
            // 
            _rightControlsPanel.Advanced3DBorder = false;
            _rightControlsPanel.BackColorGradient = System.Drawing.Color.White;
            _rightControlsPanel.BottomBorder = false;
            _rightControlsPanel.Controls.Add(m_rightViewPictureBox);
            _rightControlsPanel.Controls.Add(m_leftViewPictureBox);
            _rightControlsPanel.Controls.Add(m_topPictureBox);
            _rightControlsPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int) (((byte) (168)))), ((int) (((byte) (155)))), ((int) (((byte) (140)))));
            _rightControlsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _rightControlsPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int) (((byte) (233)))), ((int) (((byte) (229)))), ((int) (((byte) (224)))));
            _rightControlsPanel.IgnoreSkin = false;
            _rightControlsPanel.IsCurrent = false;
            _rightControlsPanel.Location = new System.Drawing.Point(0, 30);
            _rightControlsPanel.Name = "m_viewPanelInside";
            _rightControlsPanel.NeedPaintDeepness = false;
            _rightControlsPanel.Size = new System.Drawing.Size(219, 673);
            _rightControlsPanel.TabIndex = 2;
            _rightControlsPanel.TopBorder = false;
            _rightControlsPanel.UseGradient = false;
            // 
            // m_rightViewPictureBox
            // 
            m_rightViewPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            m_rightViewPictureBox.DarkShadeColor = System.Drawing.Color.FromArgb(((int) (((byte) (168)))), ((int) (((byte) (155)))), ((int) (((byte) (140)))));
            m_rightViewPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            m_rightViewPictureBox.IsMouseEnter = false;
            m_rightViewPictureBox.Location = new System.Drawing.Point(0, 448);
            m_rightViewPictureBox.Name = "m_rightViewPictureBox";
            m_rightViewPictureBox.ShowDialogIndicator = false;
            m_rightViewPictureBox.ShowSettingsIndicator = false;
            m_rightViewPictureBox.Size = new System.Drawing.Size(219, 225);
            m_rightViewPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            m_rightViewPictureBox.Style = AdvancedPictureBoxStyle.Advanced;
            m_rightViewPictureBox.TabIndex = 2;
            m_rightViewPictureBox.TabStop = false;
            m_rightViewPictureBox.MouseClick += View_Click;
            // 
            // m_leftViewPictureBox
            // 
            m_leftViewPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            m_leftViewPictureBox.DarkShadeColor = System.Drawing.Color.FromArgb(((int) (((byte) (168)))), ((int) (((byte) (155)))), ((int) (((byte) (140)))));
            m_leftViewPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            m_leftViewPictureBox.IsMouseEnter = false;
            m_leftViewPictureBox.Location = new System.Drawing.Point(0, 224);
            m_leftViewPictureBox.Name = "m_leftViewPictureBox";
            m_leftViewPictureBox.ShowDialogIndicator = false;
            m_leftViewPictureBox.ShowSettingsIndicator = false;
            m_leftViewPictureBox.Size = new System.Drawing.Size(219, 224);
            m_leftViewPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            m_leftViewPictureBox.Style = AdvancedPictureBoxStyle.Advanced;
            m_leftViewPictureBox.TabIndex = 1;
            m_leftViewPictureBox.TabStop = false;
            m_leftViewPictureBox.MouseClick += View_Click;
            // 
            // m_topPictureBox
            // 
            m_topPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            m_topPictureBox.DarkShadeColor = System.Drawing.Color.FromArgb(((int) (((byte) (168)))), ((int) (((byte) (155)))), ((int) (((byte) (140)))));
            m_topPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            m_topPictureBox.IsMouseEnter = false;
            m_topPictureBox.Location = new System.Drawing.Point(0, 0);
            m_topPictureBox.Name = "m_topViewPictureBox";
            m_topPictureBox.ShowDialogIndicator = false;
            m_topPictureBox.ShowSettingsIndicator = false;
            m_topPictureBox.Size = new System.Drawing.Size(219, 224);
            m_topPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            m_topPictureBox.Style = AdvancedPictureBoxStyle.Advanced;
            m_topPictureBox.TabIndex = 0;
            m_topPictureBox.TabStop = false;
            m_topPictureBox.MouseClick += View_Click;
            // 
            // _topLevelPanel 
            // 
            _topLevelPanel.Advanced3DBorder = false;
            _topLevelPanel.BackColorGradient = System.Drawing.Color.White;
            _topLevelPanel.BottomBorder = false;
            _topLevelPanel.Controls.Add(_topViewCtrlHost);
            _topLevelPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int) (((byte) (168)))), ((int) (((byte) (155)))), ((int) (((byte) (140)))));
            _topLevelPanel.Dock = System.Windows.Forms.DockStyle.Top;
            _topLevelPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int) (((byte) (233)))), ((int) (((byte) (229)))), ((int) (((byte) (224)))));
            _topLevelPanel.IgnoreSkin = false;
            _topLevelPanel.IsCurrent = false;
            _topLevelPanel.Location = new System.Drawing.Point(0, 0);
            _topLevelPanel.Name = "m_topPanel";
            _topLevelPanel.NeedPaintDeepness = false;
            _topLevelPanel.Size = new System.Drawing.Size(219, 40);
            _topLevelPanel.TabIndex = 0;
            _topLevelPanel.TopBorder = false;
            _topLevelPanel.UseGradient = false;

            _topViewCtrlHost.Location = new System.Drawing.Point(0, 0);
            _topViewCtrlHost.Name = "m_elementHostTopViewControl";
            _topViewCtrlHost.Dock = System.Windows.Forms.DockStyle.Fill;
            _topViewCtrlHost.Size = new System.Drawing.Size(219, 40);
            _topViewCtrlHost.Child = _topViewCtrl;
            // 
            // _splitterLeftRight
            // 
            _splitterLeftRight.Location = new System.Drawing.Point(1205, 0);
            _splitterLeftRight.Dock = System.Windows.Forms.DockStyle.Right;
            _splitterLeftRight.Name = "m_splitterLeftRight";
            _splitterLeftRight.Size = new System.Drawing.Size(2, 787);
            _splitterLeftRight.TabIndex = 1;
            _splitterLeftRight.TabStop = false;
            _splitterLeftRight.SplitterMoved += _controlSplitContainer_SplitterMoved;
            // 
            // Configurator
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1424, 787);
            Controls.Add(m_mainPanel);
            Controls.Add(_splitterLeftRight);
            Controls.Add(_viewPanel);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = true;
            Name = "ConfiguratorForm";
            Text = "Configurator";
            _viewPanel.ResumeLayout(false);
            _rightControlsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (m_rightViewPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (m_leftViewPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (m_topPictureBox)).EndInit();
            _topLevelPanel.ResumeLayout(false);
            m_contextMenuBasket.ResumeLayout(false);
            m_contextMenuMoreActions.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
