namespace Priteza.MiroTo.Configurator
{
    partial class ConfiguratorObjectListView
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

        private void InitializeComponent()
        {
            this.m_topPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonsPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_topButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_mainPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_imageListView = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_fakeScrollbarPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_topPanel.SuspendLayout();
            this.m_buttonsPanel.SuspendLayout();
            this.m_mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_topPanel
            // 
            this.m_topPanel.Advanced3DBorder = false;
            this.m_topPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_topPanel.BottomBorder = false;
            this.m_topPanel.Controls.Add(this.m_splitContainer);
            this.m_topPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_topPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_topPanel.IgnoreSkin = false;
            this.m_topPanel.IsCurrent = false;
            this.m_topPanel.Location = new System.Drawing.Point(0, 0);
            this.m_topPanel.Name = "m_topPanel";
            this.m_topPanel.NeedPaintDeepness = false;
            this.m_topPanel.Size = new System.Drawing.Size(200, 42);
            this.m_topPanel.TabIndex = 5;
            this.m_topPanel.TopBorder = false;
            this.m_topPanel.UseGradient = false;
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.Advanced3DBorder = false;
            this.m_buttonsPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonsPanel.BottomBorder = false;
            this.m_buttonsPanel.Controls.Add(this.m_topButton);
            this.m_buttonsPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_buttonsPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonsPanel.IgnoreSkin = false;
            this.m_buttonsPanel.IsCurrent = false;
            this.m_buttonsPanel.Location = new System.Drawing.Point(0, 0);
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            this.m_buttonsPanel.NeedPaintDeepness = false;
            this.m_buttonsPanel.Size = new System.Drawing.Size(200, 42);
            this.m_buttonsPanel.TabIndex = 5;
            this.m_buttonsPanel.TopBorder = false;
            this.m_buttonsPanel.UseGradient = false;
            // 
            // m_topButton
            // 
            this.m_topButton.ActiveTextColor = false;
            this.m_topButton.AdvancedMode = false;
            this.m_topButton.AutoCheck = false;
            this.m_topButton.AutoScaleIcon = false;
            this.m_topButton.BackColor = System.Drawing.Color.Transparent;
            this.m_topButton.BackColorGradient = System.Drawing.Color.White;
            this.m_topButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_topButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_topButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_topButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_topButton.Checked = false;
            this.m_topButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_topButton.Description = "";
            this.m_topButton.DisabledIcon = null;
            this.m_topButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_topButton.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_topButton.Icon = null;
            this.m_topButton.IconMouseDown = null;
            this.m_topButton.IconMouseOver = null;
            this.m_topButton.Id = null;
            this.m_topButton.IgnoreSkin = false;
            this.m_topButton.Location = new System.Drawing.Point(0, 0);
            this.m_topButton.Name = "m_topButton";
            this.m_topButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_topButton.ShowDialogIndicator = false;
            this.m_topButton.ShowMenuIndicator = false;
            this.m_topButton.ShowSettingsIndicator = false;
            this.m_topButton.Size = new System.Drawing.Size(200, 42);
            this.m_topButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_topButton.TabIndex = 1;
            this.m_topButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_topButton.TextAntiAlias = false;
            this.m_topButton.TextOffset = 0;
            this.m_topButton.UseOverline = false;
            this.m_topButton.UseRightLine = false;
            this.m_topButton.UseVisualStyleBackColor = true;
            this.m_topButton.MouseEnter += new System.EventHandler(this.m_topButton_MouseEnter);
            this.m_topButton.MouseLeave += new System.EventHandler(this.m_topButton_MouseLeave);
            this.m_topButton.Click += new System.EventHandler(this.m_topButton_Click);
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Size = new System.Drawing.Size(500, 42);
            this.m_splitContainer.Panel1.Controls.Add(this.m_buttonsPanel);
            this.m_splitContainer.Panel1.Name = "m_splitContainerPanel1";
            this.m_splitContainer.Panel2.Name = "m_splitContainerPanel2";
            this.m_splitContainer.Panel2MinSize = 0;
            this.m_splitContainer.SplitterDistance = 300;
            this.m_splitContainer.TabIndex = 2;
            this.m_splitContainer.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.m_splitContainer_SplitterMoving);
            this.m_splitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.m_splitContainer_SplitterMoved);
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Advanced3DBorder = false;
            this.m_mainPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_mainPanel.BottomBorder = false;
            this.m_mainPanel.Controls.Add(this.m_fakeScrollbarPanel);
            this.m_mainPanel.Controls.Add(this.m_imageListView);
            this.m_mainPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_mainPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_mainPanel.IgnoreSkin = false;
            this.m_mainPanel.IsCurrent = false;
            this.m_mainPanel.Location = new System.Drawing.Point(0, 42);
            this.m_mainPanel.Name = "m_mainPanel";
            this.m_mainPanel.NeedPaintDeepness = false;
            this.m_mainPanel.Size = new System.Drawing.Size(200, 684);
            this.m_mainPanel.TabIndex = 6;
            this.m_mainPanel.TopBorder = false;
            this.m_mainPanel.UseGradient = false;
            // 
            // m_imageListView
            // 
            this.m_imageListView.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_imageListView.AllowColumnReorder = false;
            this.m_imageListView.AscendingSortedImg = null;
            this.m_imageListView.AutoFocusWhileDragItem = false;
            this.m_imageListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_imageListView.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
            this.m_imageListView.CorruptImg = null;
            this.m_imageListView.DescendingSortedImg = null;
            this.m_imageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_imageListView.EditMode = false;
            this.m_imageListView.FullRowSelect = false;
            this.m_imageListView.HideSelectionAdvanced = true;
            this.m_imageListView.IsLastColumnFill = true;
            this.m_imageListView.LabelEdit = false;
            this.m_imageListView.LoadingImg = null;
            this.m_imageListView.Location = new System.Drawing.Point(0, 0);
            this.m_imageListView.MultiSelect = false;
            this.m_imageListView.NAImg = null;
            this.m_imageListView.Name = "m_imageListView";
            this.m_imageListView.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_imageListView.ShowProgressBar = true;
            this.m_imageListView.Size = new System.Drawing.Size(287, 653);
            this.m_imageListView.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.m_imageListView.Sorted = System.Windows.Forms.SortOrder.None;
            this.m_imageListView.SortedColumn = -1;
            this.m_imageListView.Sorting = System.Windows.Forms.SortOrder.None;
            this.m_imageListView.TabIndex = 1;
            this.m_imageListView.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.ListLarge;
            this.m_imageListView.ListViewMouseEnter += new System.EventHandler(this.m_imageListView_ListViewMouseEnter);
            this.m_imageListView.ListViewMouseLeave += new System.EventHandler(this.m_imageListView_ListViewMouseLeave);
            this.m_imageListView.ListViewNCAreaMouseLeave += new System.EventHandler(this.m_imageListView_ListViewMouseLeave);
            this.m_imageListView.EmptySpaceMouseUp += new System.EventHandler(this.m_imageListView_EmptySpaceMouseUp);
            this.m_imageListView.EmptySpaceMouseDown += new System.EventHandler(this.m_imageListView_EmptySpaceMouseDown);
            this.m_imageListView.SelectedIndexChanged += new System.EventHandler(this.m_imageListView_SelectedIndexChanged);
            this.m_imageListView.ZoomChanged += new System.Action(this.m_imageListView_ZoomChanged);
            this.m_imageListView.DoubleClick += new System.EventHandler(this.m_imageListView_DoubleClick);
            // 
            // m_fakeScrollbarPanel
            // 
            this.m_fakeScrollbarPanel.Advanced3DBorder = false;
            this.m_fakeScrollbarPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_fakeScrollbarPanel.BottomBorder = false;
            this.m_fakeScrollbarPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_fakeScrollbarPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_fakeScrollbarPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_fakeScrollbarPanel.IgnoreSkin = false;
            this.m_fakeScrollbarPanel.IsCurrent = false;
            this.m_fakeScrollbarPanel.Location = new System.Drawing.Point(162, 0);
            this.m_fakeScrollbarPanel.Name = "m_fakeScrollbarPanel";
            this.m_fakeScrollbarPanel.NeedPaintDeepness = false;
            this.m_fakeScrollbarPanel.Size = new System.Drawing.Size(38, 684);
            this.m_fakeScrollbarPanel.TabIndex = 2;
            this.m_fakeScrollbarPanel.TopBorder = false;
            this.m_fakeScrollbarPanel.UseGradient = false;
            // 
            // ConfiguratorObjectListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_mainPanel);
            this.Controls.Add(this.m_topPanel);
            this.Name = "ConfiguratorPanel";
            this.Size = new System.Drawing.Size(200, 800);
            this.m_topPanel.ResumeLayout(false);
            this.m_buttonsPanel.ResumeLayout(false);
            this.m_mainPanel.ResumeLayout(false);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Priteza.Framework.Skin.Controls.AdvancedPanel m_topPanel;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_buttonsPanel;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_mainPanel;
        private Priteza.Framework.Skin.Controls.ImageListView m_imageListView;
        private System.Windows.Forms.SplitContainer m_splitContainer;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_fakeScrollbarPanel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_topButton;
    }
}
