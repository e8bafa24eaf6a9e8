/*
 * Hosts a ViewEx child and draws custom AdvancedScrollBar controls on its right and bottom edges,
 * with a corner panel where they meet. The ViewEx added as a child becomes m_scrollView, and its
 * events drive two paths: SyncScrollValues copies the view's display rectangle into the bars'
 * ranges and values, and View_AdjustScrollbarsVisibility sizes and shows or hides the bars.
 * Dragging a bar calls SetScrollPosition, which pushes both bar values back into the view.
 * syncValue is cleared during that push so the view's own scroll events do not write back into the
 * bars. OnSizeChanged re-docks the bars and re-runs the visibility pass.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin;
namespace Priteza.Framework.UI
{
    public class AdvancedScrollViewPanel : ViewPanel
    {
        private ViewEx m_scrollView;
        private AdvancedScrollBar m_verticalScrollBar;
        private AdvancedScrollBar m_horizontalScrollBar;
        private AdvancedPanel m_cornerPanel;
        /// <summary>
        /// True only while InitializeComponent adds the bars and corner panel, so OnControlAdded
        /// skips the z-order step for those three controls.
        /// </summary>
        private bool inited = false;
        /// <summary>
        /// Cleared by SetScrollPosition so that View_Scroll and View_AdjustScrollbars skip
        /// SyncScrollValues while the view follows the bars.
        /// </summary>
        private bool syncValue = true;
        public AdvancedScrollViewPanel()
        {
            InitializeComponent();
        }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            ViewEx view = e.Control as ViewEx;
            if (view != null)
            {
                view.Scroll += View_Scroll;
                view.AdjustScrollbars += View_AdjustScrollbars;
                view.BeforeScaleChanged += View_BeforeScaleChanged;
                view.ScrollBarsVisibilityChanged += View_ScrollBarsVisibilityChanged;
                m_scrollView = view;
            }

            // Raises the bars and then the corner panel above a newly added control. The corner
            // panel is raised last, so it ends up frontmost.
            if (!inited)
            {
                m_verticalScrollBar.BringToFront();
                m_horizontalScrollBar.BringToFront();
                m_cornerPanel.BringToFront();
            }
        }

        /// <summary>
        /// Going by how it is used, b1 refers to the horizontal bar and b2 to the vertical one.
        /// This handler only shows bars and never hides them. In Controls, a lower index is nearer
        /// the front, so a bar with a higher index than the view sits behind it and is brought to
        /// front.
        /// </summary>
        private void View_ScrollBarsVisibilityChanged(bool b1, bool b2)
        {
            if (m_scrollView == null)
                return;
            if (!m_verticalScrollBar.Visible && b2)
            {
                int vscrollIdx = Controls.IndexOf(m_scrollView);
                if (Controls.IndexOf(m_verticalScrollBar) > vscrollIdx)
                    m_verticalScrollBar.BringToFront();
                m_verticalScrollBar.Visible = true;
                m_verticalScrollBar.Invalidate();
            }

            if (!m_horizontalScrollBar.Visible && b1)
            {
                int hscrollIdx = Controls.IndexOf(m_scrollView);
                if (Controls.IndexOf(m_horizontalScrollBar) > hscrollIdx)
                    m_horizontalScrollBar.BringToFront();
                m_horizontalScrollBar.Visible = true;
                m_horizontalScrollBar.Invalidate();
            }

            bool cornerPaneVisibility = b1 && (b2);
            if (m_cornerPanel.Visible != cornerPaneVisibility)
            {
                //Corner 
                int idx = Controls.IndexOf(m_scrollView);
                if (Controls.IndexOf(m_cornerPanel) > idx)
                    m_cornerPanel.BringToFront();
                m_cornerPanel.BackColor = ColorSchema.BackgroundColor;
                m_cornerPanel.Visible = true;
            }
        }

        //BeforeScaleHandler
        private void View_BeforeScaleChanged(double curScale)
        {
            if (m_scrollView == null)
                return;

            // Recomputes bar layout for the scale in effect before the change.
            View_AdjustScrollbarsVisibility(curScale);
        }


        /// <summary>
        /// A bar counts as visible if the view predicts it is needed at curScale or if the view's
        /// native bar is already shown. When both bars show, each is shortened to leave the corner
        /// square free. For example, a 300x200 panel with 17-pixel bars gives a vertical height of
        /// 183 and a horizontal width of 283.
        /// </summary>
        private void View_AdjustScrollbarsVisibility(double curScale)
        {
            bool horizontalVisible = m_scrollView.IsHScrollVisible(curScale);

            if (m_scrollView.HorizontalScroll.Visible)
                horizontalVisible = true;

            bool verticalVisible = m_scrollView.IsVScrollVisible(curScale);

            if (m_scrollView.VerticalScroll.Visible)
                verticalVisible = true;


            if (horizontalVisible && verticalVisible)
            {
                int maxHeight = this.Height - SystemInformation.HorizontalScrollBarHeight;
                if (m_verticalScrollBar.Height != maxHeight)
                    m_verticalScrollBar.Height = maxHeight;
                int maxWidth = this.Width - SystemInformation.HorizontalScrollBarHeight;
                if (m_horizontalScrollBar.Width != maxWidth)
                    m_horizontalScrollBar.Width = maxWidth;
            }
            else
            {
                if (horizontalVisible)
                {
                    if (m_horizontalScrollBar.Width != this.Width)
                        m_horizontalScrollBar.Width = this.Width;
                }

                if (verticalVisible)
                {
                    if (m_verticalScrollBar.Height != this.Height)
                        m_verticalScrollBar.Height = this.Height;
                }
            }

            // Visibility is touched only on a change, so unchanged bars are not repainted.
            if (m_verticalScrollBar.Visible != verticalVisible)
            {
                int idx = Controls.IndexOf(m_scrollView);
                if (Controls.IndexOf(m_verticalScrollBar) > idx)
                    m_verticalScrollBar.BringToFront();
                m_verticalScrollBar.Visible = verticalVisible;
                m_verticalScrollBar.Invalidate();
            }

            if (m_horizontalScrollBar.Visible != horizontalVisible)
            {
                int idx = Controls.IndexOf(m_scrollView);
                if (Controls.IndexOf(m_horizontalScrollBar) > idx)
                    m_horizontalScrollBar.BringToFront();
                m_horizontalScrollBar.Visible = horizontalVisible;
                m_horizontalScrollBar.Invalidate();
            }

            bool cornerPaneVisibility = verticalVisible && (horizontalVisible);
            if (m_cornerPanel.Visible != cornerPaneVisibility)
            {
                //Corner 
                int idx = Controls.IndexOf(m_scrollView);
                if (Controls.IndexOf(m_cornerPanel) > idx)
                    m_cornerPanel.BringToFront();
                m_cornerPanel.BackColor = ColorSchema.BackgroundColor;
                m_cornerPanel.Visible = cornerPaneVisibility;
            }
        }
        /// <summary>
        /// Gated by syncValue like View_Scroll, so view layout changes caused by SetScrollPosition
        /// are not copied back.
        /// </summary>
        private void View_AdjustScrollbars()
        {
            if (m_scrollView == null)
                return;
            if (!this.syncValue)
                return;
            SyncScrollValues();
        }

        /// <summary>
        /// Without a view, the bars get a placeholder range of 1500 and a value of 0. Otherwise the
        /// bar value is the negated offset of the DisplayRectangle. For example, Y = -120 sets the
        /// vertical value to 120, and the maximum is the full content height.
        /// </summary>
        private void SyncScrollValues()
        {
            if (m_scrollView == null)
            {
                m_verticalScrollBar.Maximum = 1500;
                m_verticalScrollBar.Value = 0;
                m_horizontalScrollBar.Maximum = 1500;
                m_horizontalScrollBar.Value = 0;
                return;
            }
            Rectangle bounds = m_scrollView.DisplayRectangle;
            int verticalHeight = bounds.Height;
            m_verticalScrollBar.Maximum = verticalHeight;
            m_verticalScrollBar.SetValue(-bounds.Y);

            int hsearch = bounds.Width;
            m_horizontalScrollBar.Maximum = hsearch;
            m_horizontalScrollBar.SetValue(-bounds.X);
        }

        private void View_Scroll(object sender, ScrollEventArgs e)
        {
            if (m_scrollView == null)
                return;
            if (!this.syncValue)
                return;
            SyncScrollValues();
        }

        /// <summary>
        /// Returns the first child that is neither a scroll bar nor the corner panel. It falls back
        /// to Controls[0] when only those controls exist, and returns null when there are no
        /// children.
        /// </summary>
        public override Control GetInnerView()
        {
            if (Controls.Count == 0)
                return null;

            foreach (Control c in Controls)
            {
                if (c is AdvancedScrollBar || c == m_cornerPanel)
                    continue;
                return c;
            }
            return this.Controls[0];
        }

        protected AdvancedScrollBar VerticalScrollBar => this.m_verticalScrollBar;
        protected AdvancedScrollBar HorizontalScrollBar => this.m_horizontalScrollBar;

        /// <summary>
        /// The null check covers size changes raised before InitializeComponent has created the
        /// bars.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            if (m_verticalScrollBar != null)
            {
                m_verticalScrollBar.Width = SystemInformation.VerticalScrollBarWidth;
                m_verticalScrollBar.Location = new Point(this.Width - SystemInformation.VerticalScrollBarWidth, 0);

                m_horizontalScrollBar.Height = SystemInformation.HorizontalScrollBarHeight;
                m_horizontalScrollBar.Location = new Point(0, this.Height - SystemInformation.HorizontalScrollBarHeight);

                m_cornerPanel.Location = new Point(this.Width - SystemInformation.VerticalScrollBarWidth, this.Height - SystemInformation.HorizontalScrollBarHeight);

                if (m_scrollView != null)
                    View_AdjustScrollbarsVisibility(m_scrollView.GetScale());

            }
        }
        /// <summary>
        /// Creates both bars and the corner panel hidden, wires both bars to SetScrollPosition and
        /// adds them while inited is set. The closing SyncScrollValues finds no view yet, so it
        /// applies the placeholder ranges.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_verticalScrollBar = new Priteza.Framework.UI.AdvancedScrollBar();
            this.m_horizontalScrollBar = new Priteza.Framework.UI.AdvancedScrollBar();
            this.m_cornerPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            // 
            // m_verticalScrollBar
            // 
            this.m_verticalScrollBar.Location = new System.Drawing.Point(this.Width - SystemInformation.VerticalScrollBarWidth, 0);
            this.m_verticalScrollBar.Name = "m_verticalScrollBar";
            this.m_verticalScrollBar.Size = new System.Drawing.Size(SystemInformation.VerticalScrollBarWidth, this.Height);
            this.m_verticalScrollBar.TabIndex = 0;
            this.m_verticalScrollBar.BackColor = ColorSchema.ListViewBackColor;
            this.m_verticalScrollBar.Visible = false;
            this.m_verticalScrollBar.ScrollPositionChanged += SetScrollPosition;
            this.m_verticalScrollBar.UseBackgroundColor = true;
            // 
            // m_horizontalScrollBar
            // 
            this.m_horizontalScrollBar.Location = new System.Drawing.Point(0, this.Height - SystemInformation.HorizontalScrollBarHeight);
            this.m_horizontalScrollBar.Name = "m_horizontalScrollBar";
            this.m_horizontalScrollBar.Size = new System.Drawing.Size(this.Width, SystemInformation.HorizontalScrollBarHeight);
            this.m_horizontalScrollBar.TabIndex = 1;
            this.m_horizontalScrollBar.BackColor = ColorSchema.ListViewBackColor;
            this.m_horizontalScrollBar.ScrollBarView = Priteza.Framework.UI.ScrollBarViews.Horizontal;
            this.m_horizontalScrollBar.Visible = false;
            this.m_horizontalScrollBar.ScrollPositionChanged += SetScrollPosition;
            this.m_horizontalScrollBar.UseBackgroundColor = true;
            // 
            // m_cornerPanel
            // 
            this.m_cornerPanel.Advanced3DBorder = false;
            this.m_cornerPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_cornerPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_cornerPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_cornerPanel.IgnoreSkin = false;
            this.m_cornerPanel.IsCurrent = false;
            this.m_cornerPanel.Location = new System.Drawing.Point(this.Width - SystemInformation.VerticalScrollBarWidth, this.Height - SystemInformation.HorizontalScrollBarHeight);
            this.m_cornerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_cornerPanel.Name = "m_cornerPanel";
            this.m_cornerPanel.NeedPaintDeepness = false;
            this.m_cornerPanel.Size = new System.Drawing.Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight);
            this.m_cornerPanel.TabIndex = 2;
            this.m_cornerPanel.UseGradient = false;
            this.m_cornerPanel.Visible = false;
            // 
            // AdvancedScrollViewPanel
            // 
            inited = true;
            this.Controls.Add(this.m_horizontalScrollBar);
            this.Controls.Add(this.m_verticalScrollBar);
            this.Controls.Add(this.m_cornerPanel);
            inited = false;
            SyncScrollValues();
        }
        /// <summary>
        /// Reads both bars' current values whatever bar moved and hands them to the view together.
        /// The finally block restores syncValue even if the view throws.
        /// </summary>
        public void SetScrollPosition(int position)
        {
            syncValue = false;
            try
            {
                this.m_scrollView.SetScrollPosition(this.m_horizontalScrollBar.GetValue(), this.m_verticalScrollBar.GetValue());
            }
            finally
            {
                syncValue = true;
            }
        }
    }
}
