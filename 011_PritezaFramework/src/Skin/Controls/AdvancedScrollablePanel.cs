/*
 * Hosts content in an inner auto-scrolling AdvancedPanel (m_panel) and overlays skinned
 * AdvancedScrollBar controls and a corner panel on its right and bottom edges. Controls added to
 * the outer panel are moved into m_panel, and adding content, resizing and handle creation re-run
 * PutAdvancedScrollBarPosition and GetScrollInfo to size the bars and copy m_panel's scroll values
 * onto them. Dragging a bar writes its value back into m_panel's VerticalScroll or
 * HorizontalScroll, with m_broadcast set so the scroll and wheel handlers do not echo it. Bar
 * units equal m_panel's scroll units, so no scaling is done.
 */
using Priteza.Framework.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Keeps AdvancedPanel skinning; the scrolling itself happens in m_panel, and the outer panel
    /// only hosts it and the overlays.
    /// </summary>
    public class AdvancedScrollablePanel : AdvancedPanel
    {
        /// <summary>
        /// Vertical overlay; its Maximum and Value are copied straight from m_panel.VerticalScroll.
        /// </summary>
        private AdvancedScrollBar m_advancedScrollBar;
        /// <summary>
        /// Horizontal overlay, mirroring m_panel.HorizontalScroll the same way.
        /// </summary>
        private AdvancedScrollBar m_horizontalScrollBar;
        /// <summary>
        /// Shown only when both bars are visible.
        /// </summary>
        private AdvancedPanel m_cornerPanel;
        /// <summary>
        /// Set while a bar is pushing its value into m_panel, so Panel_Scroll and the wheel handler
        /// skip updating the bars during that time.
        /// </summary>
        private bool m_broadcast;

        public AdvancedScrollablePanel()
        {
            // Must run first: it creates m_panel, which InitializeAdvancedScrollBar dereferences
            // when hooking its events.
            this.InitializeComponent();

            // Отключаем Dock-позиционирование, чтобы использовать AutoScroll
            this.Dock = DockStyle.None;

            // Включаем собственную отрисовку и двойную буферизацию
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Applies the SetStyle flags to the existing window.
            this.UpdateStyles();
            // Инициализация прокруток
            this.InitializeAdvancedScrollBar();
        }

        /// <summary>
        /// Exposes m_panel's scroll state, since the outer panel does not scroll itself.
        /// </summary>
        public System.Windows.Forms.HScrollProperties HorizontalScroll
        {
            get 
            { 
                return this.m_panel.HorizontalScroll; 
            }
        }

        /// <summary>
        /// The new modifier hides the inherited VerticalScroll, so callers typed as this class get
        /// m_panel's properties, while code holding a base-class reference still sees the outer
        /// panel's own.
        /// </summary>
        public new System.Windows.Forms.VScrollProperties VerticalScroll
        {
            get 
            {
                return this.m_panel.VerticalScroll;
            }
        }

        // Переопределяем OnControlAdded, чтобы автоматически добавлять элементы в m_panel
        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Only m_panel, the two bars and the corner panel stay direct children. Their fields
            // are assigned before Controls.Add, which makes these ReferenceEquals checks match; a
            // part added before its field is set would be moved into m_panel instead.
            if (object.ReferenceEquals(e.Control, this.m_panel)
                || object.ReferenceEquals(e.Control, this.m_advancedScrollBar) || object.ReferenceEquals(e.Control, this.m_horizontalScrollBar)
                || object.ReferenceEquals(e.Control, this.m_cornerPanel))
            {
                base.OnControlAdded(e);
                return;
            }
            // Any other control is moved into m_panel, so calling this.Controls.Add places content
            // in the scrolling area. The base handler is not called for it, so this panel's
            // ControlAdded event is not raised for the moved control.
            this.Controls.Remove(e.Control);
            this.m_panel.Controls.Add(e.Control);
            // New content can change m_panel's scroll range, so layout and values are refreshed
            // right away.
            this.PutAdvancedScrollBarPosition();
            this.GetScrollInfo();
        }

        /// <summary>
        /// Gives subclasses access to the overlays.
        /// </summary>
        protected AdvancedScrollBar VerticalScrollBar 
        {
            get { return this.m_advancedScrollBar; }
        }

        protected AdvancedScrollBar HorizontalScrollBar
        {
            get { return this.m_horizontalScrollBar; }
        }

        private void InitializeAdvancedScrollBar()
        {
            // Layout is suspended while the overlays are added and resumed at the end without
            // forcing a layout pass.
            this.SuspendLayout();

            this.m_advancedScrollBar = new AdvancedScrollBar();
            // Right edge at the system width; PutAdvancedScrollBarPosition repositions it on every
            // refresh.
            this.m_advancedScrollBar.Location = new System.Drawing.Point(this.Width - SystemInformation.VerticalScrollBarWidth, 0);
            this.m_advancedScrollBar.Name = "m_advancedScrollBar";
            this.m_advancedScrollBar.Size = new System.Drawing.Size(SystemInformation.VerticalScrollBarWidth, this.Height);
            this.m_advancedScrollBar.TabIndex = 0;
            this.m_advancedScrollBar.BackColor = ColorSchema.ListViewBackColor;
            this.m_advancedScrollBar.Visible = false;
            this.Controls.Add(this.m_advancedScrollBar);
            this.m_advancedScrollBar.BringToFront();
            // Placeholder range until PutAdvancedScrollBarPosition copies m_panel's maximum.
            this.m_advancedScrollBar.Maximum = 1500;
            this.m_advancedScrollBar.Value = 0;

            this.m_horizontalScrollBar = new AdvancedScrollBar();
            this.m_horizontalScrollBar.Location = new System.Drawing.Point(0, this.Height - SystemInformation.HorizontalScrollBarHeight);
            this.m_horizontalScrollBar.Name = "m_horizontalScrollBar";
            this.m_horizontalScrollBar.Size = new System.Drawing.Size(this.Width, SystemInformation.HorizontalScrollBarHeight);
            this.m_horizontalScrollBar.TabIndex = 0;
            this.m_horizontalScrollBar.BackColor = ColorSchema.ListViewBackColor;
            this.m_horizontalScrollBar.Visible = false;
            this.m_horizontalScrollBar.ScrollBarView = ScrollBarViews.Horizontal;
            this.Controls.Add(this.m_horizontalScrollBar);
            this.m_horizontalScrollBar.BringToFront();
            this.m_horizontalScrollBar.Maximum = 1500;
            this.m_horizontalScrollBar.Value = 0;

            this.m_cornerPanel = new AdvancedPanel();
            this.m_cornerPanel.Advanced3DBorder = false;
            this.m_cornerPanel.BackColorGradient = Color.White;
            this.m_cornerPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_cornerPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_cornerPanel.IgnoreSkin = false;
            this.m_cornerPanel.IsCurrent = false;
            this.m_cornerPanel.Location = new Point(this.Width - SystemInformation.VerticalScrollBarWidth, this.Height - SystemInformation.HorizontalScrollBarHeight);
            this.m_cornerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_cornerPanel.Name = "m_cornerPanel";
            this.m_cornerPanel.NeedPaintDeepness = false;
            this.m_cornerPanel.Size = new System.Drawing.Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight);
            this.m_cornerPanel.TabIndex = 2;
            this.m_cornerPanel.UseGradient = false;
            this.m_cornerPanel.Visible = false;
            this.Controls.Add(this.m_cornerPanel);

            // Bars drive m_panel through these two handlers, while m_panel's wheel and scroll
            // events drive the bars back when the user scrolls the content directly.
            this.m_advancedScrollBar.ScrollPositionChanged += new Action<int>(this.SetScrollPosition);
            this.m_horizontalScrollBar.ScrollPositionChanged += new Action<int>(this.SetHorizontalScrollPosition);
            this.m_panel.MouseWheel += new MouseEventHandler(this.AdvancedScrollablePanel_MouseWheel);
            this.m_panel.Scroll += new ScrollEventHandler(this.Panel_Scroll);
            this.ResumeLayout(false);
            this.m_advancedScrollBar.BackColor = ColorSchema.ListViewBackColor;
            this.m_horizontalScrollBar.BackColor = ColorSchema.ListViewBackColor;
        }

        /// <summary>
        /// Native scroll on m_panel: copies its values to the bars unless this panel triggered the
        /// scroll.
        /// </summary>
        private void Panel_Scroll(object sender, ScrollEventArgs e)
        {
            if (this.m_broadcast)
            {
                return;
            }

            this.GetScrollInfo();
        }

        /// <summary>
        /// Wheel scrolling copies m_panel's current values directly, since they share the bars'
        /// units.
        /// </summary>
        private void AdvancedScrollablePanel_MouseWheel(object sender, MouseEventArgs e)
        {
            if (this.m_broadcast) 
            {
                return;
            }

            this.m_advancedScrollBar.SetValue(this.m_panel.VerticalScroll.Value);
            this.m_advancedScrollBar.Invalidate();
            this.m_horizontalScrollBar.SetValue(this.m_panel.HorizontalScroll.Value);
            this.m_horizontalScrollBar.Invalidate();
        }

        /// <summary>
        /// Takes the value from the bar's GetValue and clamps it to
        /// 0..m_panel.VerticalScroll.Maximum. Example: 1200 with Maximum 900 becomes 900; −5
        /// becomes 0.
        /// </summary>
        public void SetScrollPosition(int position)
        {
            try
            {
                this.m_broadcast = true;

                int newCurPos = this.m_advancedScrollBar.GetValue();

                if (newCurPos < 0)
                {
                    newCurPos = 0;
                }

                if (newCurPos > this.m_panel.VerticalScroll.Maximum)
                {
                    newCurPos = this.m_panel.VerticalScroll.Maximum;
                }

                // Assigning Value scrolls m_panel's content.
                this.m_panel.VerticalScroll.Value = newCurPos;
            }
            finally
            {
                this.m_broadcast = false;
            }
        }

        /// <summary>
        /// Same clamping for the horizontal bar, against HorizontalScroll.Maximum.
        /// </summary>
        public void SetHorizontalScrollPosition(int position)
        {
            try
            {
                this.m_broadcast = true;

                int newCurPos = this.m_horizontalScrollBar.GetValue();

                if (newCurPos < 0)
                {
                    newCurPos = 0;
                }

                if (newCurPos > this.m_panel.HorizontalScroll.Maximum)
                {
                    newCurPos = this.m_panel.HorizontalScroll.Maximum;
                }

                this.m_panel.HorizontalScroll.Value = newCurPos;
            }
            finally
            {
                this.m_broadcast = false;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // A resize can arrive during teardown; refreshing then would touch disposed controls.
            if (this.IsDisposed)
            {
                return;
            }

            this.PutAdvancedScrollBarPosition();
            this.GetScrollInfo();
        }

        /// <summary>
        /// Pushes m_panel's current scroll values to the bars; returns early while m_panel does not
        /// exist yet.
        /// </summary>
        private void GetScrollInfo()
        {
            if (this.m_panel == null)
            {
                return;
            }
            this.m_advancedScrollBar.SetValue(this.m_panel.VerticalScroll.Value);
            this.m_horizontalScrollBar.SetValue(this.m_panel.HorizontalScroll.Value);
            this.m_advancedScrollBar.Invalidate();
            this.m_horizontalScrollBar.Invalidate();
        }

        /// <summary>
        /// Shows, sizes and places the overlays from m_panel's native scroll bar visibility, then
        /// copies the maximums. It dereferences m_panel without a null check, so it must run after
        /// InitializeComponent.
        /// </summary>
        private void PutAdvancedScrollBarPosition()
        {
            this.m_advancedScrollBar.BackColor = ColorSchema.ListViewBackColor;
            this.m_horizontalScrollBar.BackColor = ColorSchema.ListViewBackColor;

            bool verticalVisible = this.m_panel.VerticalScroll.Visible;
            bool horizontalVisible = this.m_panel.HorizontalScroll.Visible;

            // With both bars shown each is shortened by the horizontal bar height to leave the
            // corner free, and the cross dimension is reset to system metrics.
            if (horizontalVisible && verticalVisible)
            {
                if (this.m_advancedScrollBar.Height != this.Height - SystemInformation.HorizontalScrollBarHeight)
                {
                    this.m_advancedScrollBar.Height = this.Height - SystemInformation.HorizontalScrollBarHeight;
                }

                if (this.m_advancedScrollBar.Width != SystemInformation.VerticalScrollBarWidth)
                {
                    this.m_advancedScrollBar.Width = SystemInformation.VerticalScrollBarWidth;
                }

                if (this.m_horizontalScrollBar.Width != this.Width - SystemInformation.HorizontalScrollBarHeight)
                {
                    this.m_horizontalScrollBar.Width = this.Width - SystemInformation.HorizontalScrollBarHeight;
                }

                if (this.m_horizontalScrollBar.Height != SystemInformation.HorizontalScrollBarHeight)
                {
                    this.m_horizontalScrollBar.Height = SystemInformation.HorizontalScrollBarHeight;
                }
            }
            else if (horizontalVisible)
            {
                if (this.m_horizontalScrollBar.Width != this.Width)
                {
                    this.m_horizontalScrollBar.Width = this.Width;
                }

                if (this.m_horizontalScrollBar.Height != SystemInformation.HorizontalScrollBarHeight)
                {
                    this.m_horizontalScrollBar.Height = SystemInformation.HorizontalScrollBarHeight;
                }
            }
            else if (verticalVisible)
            {
                if (this.m_advancedScrollBar.Height != this.Height)
                {
                    this.m_advancedScrollBar.Height = this.Height;
                }

                if (this.m_advancedScrollBar.Width != SystemInformation.VerticalScrollBarWidth)
                {
                    this.m_advancedScrollBar.Width = SystemInformation.VerticalScrollBarWidth;
                }
            }

            if (this.m_advancedScrollBar.Visible != verticalVisible)
            {
                this.m_advancedScrollBar.Visible = verticalVisible;
            }

            if (this.m_horizontalScrollBar.Visible != horizontalVisible)
            {
                this.m_horizontalScrollBar.Visible = horizontalVisible;
            }

            // A higher Controls index lies further back in z-order; a visible bar behind m_panel
            // is brought to front so it covers the content's edge.
            int curIndex = this.Controls.IndexOf(this.m_panel);
            if (this.m_advancedScrollBar.Visible && this.Controls.IndexOf(this.m_advancedScrollBar) > curIndex)
            {
                this.m_advancedScrollBar.BringToFront();
            }

            curIndex = this.Controls.IndexOf(this.m_panel);
            if (this.m_horizontalScrollBar.Visible && this.Controls.IndexOf(this.m_horizontalScrollBar) > curIndex)
            {
                this.m_horizontalScrollBar.BringToFront();
            }

            bool cornerVisible = verticalVisible && horizontalVisible;

            // The corner is re-layered and recolored only when its visibility flips.
            if (this.m_cornerPanel.Visible != cornerVisible)
            {
                curIndex = this.Controls.IndexOf(this.m_panel);
                if (this.Controls.IndexOf(this.m_cornerPanel) > curIndex)
                {
                    this.m_cornerPanel.BringToFront();
                }

                this.m_cornerPanel.BackColor = ColorSchema.PanelBackgroundColor;
                this.m_cornerPanel.Visible = cornerVisible;
            }

            // Positions are recomputed from the current size on every call.
            this.m_cornerPanel.Location = new Point(this.Width - SystemInformation.VerticalScrollBarWidth, this.Height - SystemInformation.HorizontalScrollBarHeight);
            this.m_horizontalScrollBar.Location = new System.Drawing.Point(0, this.Height - SystemInformation.HorizontalScrollBarHeight);
            this.m_advancedScrollBar.Location = new System.Drawing.Point(this.Width - SystemInformation.VerticalScrollBarWidth, 0);
            // Copying m_panel's maximums keeps bar and panel units identical, which is why
            // SetScrollPosition and the wheel handler need no scaling.
            this.m_advancedScrollBar.Maximum = this.m_panel.VerticalScroll.Maximum;
            this.m_horizontalScrollBar.Maximum = this.m_panel.HorizontalScroll.Maximum;
            this.m_horizontalScrollBar.Invalidate();
            this.m_advancedScrollBar.Invalidate();
        }

        /// <summary>
        /// Only when shrinking are the overlays resized and moved ahead of the base call, using the
        /// incoming width and height because Size still holds the old bounds here. Example: 400×300
        /// to 350×300 with only the vertical bar shown puts it at x = 350 minus the system bar
        /// width. Growth is left to OnResize.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (this.Size.Width > width || this.Size.Height > height)
            {
                bool verticalVisible = this.m_panel.VerticalScroll.Visible;
                bool horizontalVisible = this.m_panel.HorizontalScroll.Visible;

                if (horizontalVisible && verticalVisible)
                {
                    if (this.m_advancedScrollBar.Height != height - SystemInformation.HorizontalScrollBarHeight)
                    {
                        this.m_advancedScrollBar.Height = height - SystemInformation.HorizontalScrollBarHeight;
                    }

                    if (this.m_advancedScrollBar.Width != SystemInformation.VerticalScrollBarWidth)
                    {
                        this.m_advancedScrollBar.Width = SystemInformation.VerticalScrollBarWidth;
                    }

                    if (this.m_horizontalScrollBar.Width != width - SystemInformation.HorizontalScrollBarHeight)
                    {
                        this.m_horizontalScrollBar.Width = width - SystemInformation.HorizontalScrollBarHeight;
                    }

                    if (this.m_horizontalScrollBar.Height != SystemInformation.HorizontalScrollBarHeight)
                    {
                        this.m_horizontalScrollBar.Height = SystemInformation.HorizontalScrollBarHeight;
                    }
                }
                else if (horizontalVisible)
                {
                    if (this.m_horizontalScrollBar.Width != width)
                    {
                        this.m_horizontalScrollBar.Width = width;
                    }

                    if (this.m_horizontalScrollBar.Height != SystemInformation.HorizontalScrollBarHeight)
                    {
                        this.m_horizontalScrollBar.Height = SystemInformation.HorizontalScrollBarHeight;
                    }
                }
                else if (verticalVisible)
                {
                    if (this.m_advancedScrollBar.Height != height)
                    {
                        this.m_advancedScrollBar.Height = height;
                    }

                    if (this.m_advancedScrollBar.Width != SystemInformation.VerticalScrollBarWidth)
                    {
                        this.m_advancedScrollBar.Width = SystemInformation.VerticalScrollBarWidth;
                    }
                }

                this.m_cornerPanel.Location = new Point(width - SystemInformation.VerticalScrollBarWidth, height - SystemInformation.HorizontalScrollBarHeight);
                this.m_horizontalScrollBar.Location = new System.Drawing.Point(0, height - SystemInformation.HorizontalScrollBarHeight);
                this.m_advancedScrollBar.Location = new System.Drawing.Point(width - SystemInformation.VerticalScrollBarWidth, 0);
            }

            // The base call applies the new bounds; a size change then raises OnResize, which runs
            // the full refresh.
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Если m_panel еще не создан, выходим
            if (m_panel == null)
            {
                // Without m_panel there is nothing to measure yet.
                return;
            }

            // Отложенный вызов Layout-методов после загрузки формы
            this.BeginInvoke(new Action(() =>
            {
                // BeginInvoke queues this refresh on the UI thread's message queue, so it runs
                // after handle creation has finished rather than inside it.
                this.PutAdvancedScrollBarPosition();
                this.GetScrollInfo();
            }));
        }

        #region Component Designer generated code

        /// <summary>
        /// Inner scrolling host that fills this panel; all content controls live here.
        /// </summary>
        private AdvancedPanel m_panel;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes the designer container; m_panel and the overlays are children in Controls and
        /// are disposed with the base control.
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
        /// Creates m_panel as a docked, auto-scrolling fill and adds it as the first child; the
        /// constructor depends on this having run before the overlays are created.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panel = new AdvancedPanel();
            this.m_panel.SuspendLayout();

            this.SuspendLayout();
            // m_panel
            // 
            this.m_panel.AutoScroll = true;
            this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel.Location = new System.Drawing.Point(0, 0);
            this.m_panel.Name = "m_panel";
            this.m_panel.TabIndex = 1;

            // Allow drop
            this.AllowDrop = true;

            // Добавляем m_panel на форму
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.m_panel);
            this.Name = "AdvancedScrollablePanel";

            this.m_panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
