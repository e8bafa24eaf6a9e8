namespace Priteza.Framework.Skin.Controls
{
    partial class ImageListViewWithPaging
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_counterPanel = new AdvancedPanel();
            this.m_counterTabControl = new AdvancedTabControl();
            this.m_imageListView = new ImageListView();
            this.m_counterPanel.SuspendLayout();
            this.m_counterTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_counterPanel
            // 
            this.m_counterPanel.Advanced3DBorder = false;
            this.m_counterPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_counterPanel.BottomBorder = false;
            this.m_counterPanel.Controls.Add(this.m_counterTabControl);
            this.m_counterPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_counterPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_counterPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_counterPanel.IgnoreSkin = false;
            this.m_counterPanel.IsCurrent = false;
            this.m_counterPanel.Location = new System.Drawing.Point(0, 668);
            this.m_counterPanel.Name = "m_counterPanel";
            this.m_counterPanel.NeedPaintDeepness = false;
            this.m_counterPanel.Size = new System.Drawing.Size(252, 24);
            this.m_counterPanel.TabIndex = 0;
            this.m_counterPanel.TopBorder = false;
            this.m_counterPanel.UseGradient = false;
            // 
            // m_counterTabControl
            // 
            this.m_counterTabControl.ActiveBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_counterTabControl.BackColorGradient = System.Drawing.Color.White;
            this.m_counterTabControl.BackColorGradientSelected = System.Drawing.Color.White;
            this.m_counterTabControl.BoldFont = false;
            this.m_counterTabControl.ControlColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_counterTabControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_counterTabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.m_counterTabControl.DrawTabItemButton = true;
            this.m_counterTabControl.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_counterTabControl.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.m_counterTabControl.HotTrack = true;
            this.m_counterTabControl.ItemSize = new System.Drawing.Size(70, 24);
            this.m_counterTabControl.LeftActiveLine = false;
            this.m_counterTabControl.LeftBorder = false;
            this.m_counterTabControl.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
            this.m_counterTabControl.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.m_counterTabControl.Location = new System.Drawing.Point(0, 0);
            this.m_counterTabControl.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_counterTabControl.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.m_counterTabControl.Name = "m_counterTabControl";
            this.m_counterTabControl.SelectedIndex = 0;
            this.m_counterTabControl.Size = new System.Drawing.Size(252, 24);
            this.m_counterTabControl.Style = AdvancedTabControlStyle.Unicolor;
            this.m_counterTabControl.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_counterTabControl.TabIndex = 0;
            this.m_counterTabControl.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_counterTabControl.SelectedIndexChanged += new System.EventHandler(this.OnTabSelectedIndexChanged);
            // 
            // m_imageListView
            // 
            this.m_imageListView.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_imageListView.AllowColumnReorder = false;
            this.m_imageListView.AscendingSortedImg = null;
            this.m_imageListView.AutoFocusWhileDragItem = false;
            this.m_imageListView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_imageListView.CellSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(218)))), ((int)(((byte)(202)))));
            this.m_imageListView.CorruptImg = null;
            this.m_imageListView.DescendingSortedImg = null;
            this.m_imageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_imageListView.EditMode = false;
            this.m_imageListView.EnableAdvancedScrollbar = false;
            this.m_imageListView.FullRowSelect = false;
            this.m_imageListView.HideSelectionAdvanced = true;
            this.m_imageListView.IsLastColumnFill = true;
            this.m_imageListView.LabelEdit = false;
            this.m_imageListView.LoadingImg = null;
            this.m_imageListView.Location = new System.Drawing.Point(0, 0);
            this.m_imageListView.MultiSelect = false;
            this.m_imageListView.NAImg = null;
            this.m_imageListView.Name = "m_imageListView";
            this.m_imageListView.OverrideZoomingOnMouseWheel = false;
            this.m_imageListView.RowSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_imageListView.ShowAdvancedScrollbar = false;
            this.m_imageListView.ShowItemText = true;
            this.m_imageListView.ShowProgressBar = true;
            this.m_imageListView.Size = new System.Drawing.Size(252, 668);
            this.m_imageListView.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.m_imageListView.Sorted = System.Windows.Forms.SortOrder.None;
            this.m_imageListView.SortedColumn = -1;
            this.m_imageListView.Sorting = System.Windows.Forms.SortOrder.None;
            this.m_imageListView.TabIndex = 1;
            this.m_imageListView.ViewMode = ImageListViewMode.LargeIcon;
            // 
            // ImageListViewWithPaging
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_imageListView);
            this.Controls.Add(this.m_counterPanel);
            this.Name = "ImageListViewEx";
            this.Size = new System.Drawing.Size(252, 692);
            this.m_counterPanel.ResumeLayout(false);
            this.m_counterTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private AdvancedPanel m_counterPanel;
        private AdvancedTabControl m_counterTabControl;
        private ImageListView m_imageListView;
    }
}
