/*
 * Overlays a hosted AdvancedScrollTreeView with skinned AdvancedScrollBar controls and a corner
 * panel, and keeps them in step with the tree's native Win32 scroll state. The tree's Scroll,
 * AfterExpand, AfterCollapse and FillNodes events, plus this control's SizeChanged, lead into
 * layout (PutAdvancedScrollBarPosition) and value copying (GetScrollInfo). Bar drags flow the
 * other way, through SetScrollPosition and SetHorizontalScrollPosition, which move the tree with
 * EnsureVisible and WM_HSCROLL messages. The m_broadcast flag keeps the tree's echoing Scroll
 * events from overwriting the bars meanwhile. Nothing is shown or moved unless the current user's
 * DevelopersMode setting is on.
 */
namespace Priteza.Framework.Skin.Controls
{
    using Priteza.Framework.UI;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms.Design;
    using System.Windows.Forms.Layout;

    /// <summary>
    /// Обертка вокруг контрола, позволяющая свое отображение полос прокрутки
    /// </summary>
    public class AdvancedScrolControl : UserControl
    {
        #region private fields

        /// <summary>
        /// The tree whose native scroll state is mirrored; null until a tree is added as a child or
        /// passed to SetControl, and each method that reads it checks for null first.
        /// </summary>
        private AdvancedScrollTreeView m_advancedScrollTreeView;
        /// <summary>
        /// Vertical overlay; its Value and Maximum are in this control's pixel scale, converted
        /// from tree units by CalculatePosition and CalculateMaximum.
        /// </summary>
        private AdvancedScrollBar m_advancedScrollBar;
        /// <summary>
        /// Horizontal overlay; unlike the vertical one it takes the tree's raw horizontal units
        /// (max and nTrackPos) without conversion.
        /// </summary>
        private AdvancedScrollBar m_horizontalScrollBar;
        /// <summary>
        /// Fills the square where both bars meet and is shown only while both bars are visible.
        /// </summary>
        private AdvancedPanel m_cornerPanel;
        /// <summary>
        /// True while SetScrollPosition or SetHorizontalScrollPosition is moving the tree;
        /// PutScrollBarPosition ignores the tree's Scroll events during that time so the bar being
        /// dragged is not overwritten mid-move.
        /// </summary>
        private bool m_broadcast;
        /// <summary>
        /// Nodes in display order as built by FormQueue, so a list index equals a vertical scroll
        /// row of the tree. Cleared to null on expand, collapse, fill and resize so it is rebuilt
        /// on next use.
        /// </summary>
        private List<TreeNode> m_visibleNodes;
        /// <summary>
        /// Last horizontal bar value acted on; SetHorizontalScrollPosition returns early when the
        /// bar reports the same value again.
        /// </summary>
        private int m_horizontalPosition;
        /// <summary>
        /// Last node index passed to EnsureVisible; repeated requests for the same row are skipped.
        /// </summary>
        private int m_scrollPosition;
        //переменные для определения направления скрола.
        private const int SB_HORZ = 0;
        private const int SB_VERT = 1;

        private System.ComponentModel.IContainer components;

        #endregion

        #region WinApi

        /// <summary>
        /// Fills lpsi with the state of one scroll bar of hwnd; callers set cbSize and fMask before
        /// each call, as the API requires.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern int GetScrollInfo(IntPtr hwnd, int bar, ref SCROLLINFO lpsi);

        /// <summary>
        /// Used to send WM_HSCROLL (0x114) commands to the tree's window.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Raw position readers and writers behind the Point-based wrappers at the end of the
        /// class.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetScrollPos(IntPtr hWnd, int nBar);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);

        /// <summary>
        /// Managed layout of the Win32 SCROLLINFO structure, passed by reference, so field order
        /// and int sizes must match it. With fMask 0x13 (SIF_RANGE, SIF_PAGE, SIF_TRACKPOS) the
        /// call fills min, max, nPage and nTrackPos; nPos is not requested.
        /// </summary>
        public struct SCROLLINFO
        {
            public int cbSize;
            public int fMask;
            public int min;
            public int max;
            public int nPage;
            public int nPos;
            public int nTrackPos;
        }

        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public AdvancedScrolControl()
        {
            this.InitializeComponent();
            // The bars are created before ControlAdded is subscribed, and the handler reacts only
            // to AdvancedScrollTreeView, so adding the bars and corner panel never changes the
            // tracked tree.
            this.InitializeAdvancedScrollBar();
            this.ControlAdded += new ControlEventHandler(AdvancedScrolControl_ControlAdded);
        }

        private void AdvancedScrolControl_ControlAdded(object sender, ControlEventArgs e)
        {
            // Only an AdvancedScrollTreeView becomes the tracked tree; a newly added one replaces
            // the previous tree, whose four handlers are removed first so it stops driving these
            // bars.
            if (e.Control is AdvancedScrollTreeView tview)
            {
                if (m_advancedScrollTreeView != null) 
                {
                    m_advancedScrollTreeView.Scroll -= new EventHandler(this.PutScrollBarPosition);
                    m_advancedScrollTreeView.AfterExpand -= new TreeViewEventHandler(this.OnAfterExpand);
                    m_advancedScrollTreeView.AfterCollapse -= new TreeViewEventHandler(this.OnAfterExpand);
                    m_advancedScrollTreeView.FillNodes -= new EventHandler(this.OnAfterExpand);
                }

                this.m_advancedScrollTreeView = tview;
                this.m_advancedScrollTreeView.Scroll += new EventHandler(this.PutScrollBarPosition);
                this.m_advancedScrollTreeView.AfterExpand += new TreeViewEventHandler(this.OnAfterExpand);
                this.m_advancedScrollTreeView.AfterCollapse += new TreeViewEventHandler(this.OnAfterExpand);
                this.m_advancedScrollTreeView.FillNodes += new EventHandler(this.OnAfterExpand);
            }
        }

        /// <summary>
        /// Установка целевого контрола
        /// </summary>
        /// <param name="control"></param>
        public void SetControl(AdvancedScrollTreeView control) 
        {
            // Takes a tree without requiring it to be a child of this control, wiring the same
            // four handlers as the ControlAdded path.
            this.m_advancedScrollTreeView = control;
            control.Scroll += new EventHandler(this.PutScrollBarPosition);
            control.AfterExpand += new TreeViewEventHandler(this.OnAfterExpand);
            control.AfterCollapse += new TreeViewEventHandler(this.OnAfterExpand);
            control.FillNodes += new EventHandler(this.OnAfterExpand);
        }

        /// <summary>
        /// Handles the tree's own Scroll event by copying its new position onto the bars, unless
        /// this control caused the scroll.
        /// </summary>
        private void PutScrollBarPosition(object sender, EventArgs e)
        {
            if (this.m_broadcast)
            {
                return;
            }

            this.GetScrollInfo();
        }

        #region Инициализация

        /// <summary>
        /// Инициализация прокруток
        /// </summary>
        private void InitializeAdvancedScrollBar()
        {
            this.m_advancedScrollBar = new AdvancedScrollBar();
            // Placed on the right edge at the system scroll bar width; hidden until
            // PutAdvancedScrollBarPosition finds vertical overflow.
            this.m_advancedScrollBar.Location = new System.Drawing.Point(this.Width - SystemInformation.VerticalScrollBarWidth, 0);
            this.m_advancedScrollBar.Name = "m_advancedScrollBar";
            this.m_advancedScrollBar.Size = new System.Drawing.Size(SystemInformation.VerticalScrollBarWidth, this.Height);
            this.m_advancedScrollBar.TabIndex = 0;
            this.m_advancedScrollBar.BackColor = ColorSchema.ListViewBackColor;
            this.m_advancedScrollBar.Visible = false;
            this.Controls.Add(this.m_advancedScrollBar);
            // Index 0 in Controls is the top of the z-order; children added afterwards, such as
            // the tree, start behind the bar.
            this.m_advancedScrollBar.BringToFront();
            // Starting range only; PutAdvancedScrollBarPosition replaces Maximum with a value
            // derived from the tree.
            this.m_advancedScrollBar.Maximum = 1500;
            this.m_advancedScrollBar.Value = 0;
            // Dragging calls SetScrollPosition; pressing the thumb calls SetScrollPositionDown,
            // which rebuilds the node list before the drag moves anything.
            this.m_advancedScrollBar.ScrollPositionChanged += new Action<int>(this.SetScrollPosition);
            this.m_advancedScrollBar.ThumbDown += new Action(this.SetScrollPositionDown);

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
            // The horizontal bar has no ThumbDown handler because horizontal scrolling does not
            // use the node list.
            this.m_horizontalScrollBar.ScrollPositionChanged += new Action<int>(this.SetHorizontalScrollPosition);

            this.m_cornerPanel = new AdvancedPanel();
            this.m_cornerPanel.Advanced3DBorder = false;
            this.m_cornerPanel.BackColorGradient = Color.White;
            this.m_cornerPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_cornerPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_cornerPanel.IgnoreSkin = false;
            this.m_cornerPanel.IsCurrent = false;
            // Uses the same system metrics as the bars, so it exactly fills the corner left
            // between them.
            this.m_cornerPanel.Location = new Point(this.Width - SystemInformation.VerticalScrollBarWidth, this.Height - SystemInformation.HorizontalScrollBarHeight);
            this.m_cornerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_cornerPanel.Name = "m_cornerPanel";
            this.m_cornerPanel.NeedPaintDeepness = false;
            this.m_cornerPanel.Size = new System.Drawing.Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight);
            this.m_cornerPanel.TabIndex = 2;
            this.m_cornerPanel.UseGradient = false;
            this.m_cornerPanel.Visible = false;
            this.Controls.Add(this.m_cornerPanel);

            // Resizing changes how many rows fit, so it takes the same refresh path as expand and
            // collapse.
            this.SizeChanged += new EventHandler(this.OnAfterExpand);
        }

        #endregion

        /// <summary>
        /// Когда разворачиваем узлы, размер прокрутки может измениться
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAfterExpand(object sender, EventArgs e) 
        {
            // Any exception during the refresh is swallowed; the bars then keep whatever state
            // they had reached.
            try
            {
                // Expanding or collapsing changes which nodes are visible and their indices, so
                // the list is dropped and SetScrollPosition rebuilds it.
                this.m_visibleNodes = null;
                // Layout runs first so Maximum is current before GetScrollInfo sets the values
                // against it.
                this.PutAdvancedScrollBarPosition();
                this.GetScrollInfo();
                // Keeps the bars above the tree in z-order in case the tree has been moved in
                // front of them.
                this.m_advancedScrollBar.BringToFront();
                this.m_horizontalScrollBar.BringToFront();
            }
            catch
            { }
        }

        /// <summary>
        /// Copies the tree's current scroll positions onto the bars. Vertical example: Height 300,
        /// nPage 20, nTrackPos 10 gives 150 via CalculatePosition; the horizontal nTrackPos is
        /// passed unchanged.
        /// </summary>
        private void GetScrollInfo()
        {
            // The skinned bars are active only in DevelopersMode; otherwise nothing is read or
            // updated.
            if (!Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                return;
            }

            if (this.m_advancedScrollTreeView == null)
            {
                return;
            }

            SCROLLINFO lpsi = default(SCROLLINFO);
            lpsi.cbSize = Marshal.SizeOf(lpsi);
            lpsi.fMask = 0x13;
            // Reading Handle creates the tree's window handle if it does not exist yet.
            GetScrollInfo(this.m_advancedScrollTreeView.Handle, SB_VERT, ref lpsi);
            int position = this.CalculatePosition(lpsi);
            this.m_advancedScrollBar.SetValue(position);
            this.m_advancedScrollBar.Invalidate();

            SCROLLINFO lpsiHorizontal = default(SCROLLINFO);
            lpsiHorizontal.cbSize = Marshal.SizeOf(lpsiHorizontal);
            lpsiHorizontal.fMask = 0x13;
            GetScrollInfo(this.m_advancedScrollTreeView.Handle, SB_HORZ, ref lpsiHorizontal);
            this.m_horizontalScrollBar.SetValue(lpsiHorizontal.nTrackPos);
            this.m_horizontalScrollBar.Invalidate();
        }

        /// <summary>
        /// Decides which bars show, sizes and places them and the corner panel, and sets their
        /// Maximum from the tree's scroll info.
        /// </summary>
        private void PutAdvancedScrollBarPosition()
        {
            // Outside DevelopersMode all three overlays are hidden and nothing else is touched.
            if (!Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                this.m_cornerPanel.Visible = false;
                this.m_horizontalScrollBar.Visible = false;
                this.m_advancedScrollBar.Visible = false;
                return;
            }

            if (this.m_advancedScrollTreeView == null)
            {
                return;
            }

            // Colors are read again on every refresh, so a changed ColorSchema shows up on the
            // next one.
            this.m_advancedScrollBar.BackColor = ColorSchema.ListViewBackColor;
            this.m_horizontalScrollBar.BackColor = ColorSchema.ListViewBackColor;

            SCROLLINFO sInfo = default(SCROLLINFO);
            sInfo.cbSize = Marshal.SizeOf(sInfo);
            sInfo.fMask = 0x13;
            GetScrollInfo(this.m_advancedScrollTreeView.Handle, SB_VERT, ref sInfo);

            // A bar shows only when the range exceeds the page. Example: max 49, nPage 20 shows
            // it; max 15, nPage 20 hides it; nPage 0 hides it whatever max is.
            bool verticalVisible = sInfo.max > sInfo.nPage;
            if (sInfo.nPage == 0)
            {
                verticalVisible = false;
            }

            SCROLLINFO lpsiHorizontal = default(SCROLLINFO);
            lpsiHorizontal.cbSize = Marshal.SizeOf(lpsiHorizontal);
            lpsiHorizontal.fMask = 0x13;
            GetScrollInfo(this.m_advancedScrollTreeView.Handle, SB_HORZ, ref lpsiHorizontal);
            bool horizontalVisible = lpsiHorizontal.max > lpsiHorizontal.nPage;
            if (lpsiHorizontal.nPage == 0) 
            {
                horizontalVisible = false;
            }

            // When both bars show, each is shortened by the horizontal bar height to leave the
            // corner free; with a single bar it spans the full edge. A hidden bar keeps its
            // previous size.
            if (horizontalVisible && verticalVisible)
            {
                if (this.m_advancedScrollBar.Height != this.Height - SystemInformation.HorizontalScrollBarHeight)
                {
                    this.m_advancedScrollBar.Height = this.Height - SystemInformation.HorizontalScrollBarHeight;
                }

                if (this.m_horizontalScrollBar.Width != this.Width - SystemInformation.HorizontalScrollBarHeight)
                {
                    this.m_horizontalScrollBar.Width = this.Width - SystemInformation.HorizontalScrollBarHeight;
                }
            }
            else if (horizontalVisible)
            {
                if (this.m_horizontalScrollBar.Width != this.Width)
                {
                    this.m_horizontalScrollBar.Width = this.Width;
                }
            }
            else if (verticalVisible)
            {
                if (this.m_advancedScrollBar.Height != this.Height)
                {
                    this.m_advancedScrollBar.Height = this.Height;
                }
            }

            // Z-order is touched only when visibility changes. A higher Controls index lies
            // further back, so a bar behind the tree is brought to front before it is shown.
            if (this.m_advancedScrollBar.Visible != verticalVisible) 
            {
                int curIndex = this.Controls.IndexOf(this.m_advancedScrollTreeView);

                if (this.Controls.IndexOf(this.m_advancedScrollBar) > curIndex)
                {
                    this.m_advancedScrollBar.BringToFront();
                }
                this.m_advancedScrollBar.Visible = verticalVisible;
            }

            if (this.m_horizontalScrollBar.Visible != horizontalVisible)
            {
                int curIndex = this.Controls.IndexOf(this.m_advancedScrollTreeView);

                if (this.Controls.IndexOf(this.m_horizontalScrollBar) > curIndex)
                {
                    this.m_horizontalScrollBar.BringToFront();
                }
                this.m_horizontalScrollBar.Visible = horizontalVisible;
            }

            bool cornerVisible = verticalVisible && horizontalVisible;

            if (this.m_cornerPanel.Visible != cornerVisible)
            {
                int curIndex = this.Controls.IndexOf(this.m_advancedScrollTreeView);

                if (this.Controls.IndexOf(this.m_cornerPanel) > curIndex)
                {
                    this.m_cornerPanel.BringToFront();
                }

                // The corner color is reset whenever its visibility flips.
                this.m_cornerPanel.BackColor = ColorSchema.PanelBackgroundColor;
                this.m_cornerPanel.Visible = cornerVisible;
            }

            // Positions are recomputed from the current size on every call, since SizeChanged also
            // lands here.
            this.m_cornerPanel.Location = new Point(this.Width - SystemInformation.VerticalScrollBarWidth, this.Height - SystemInformation.HorizontalScrollBarHeight);
            this.m_horizontalScrollBar.Location = new System.Drawing.Point(0, this.Height - SystemInformation.HorizontalScrollBarHeight);
            this.m_advancedScrollBar.Location = new System.Drawing.Point(this.Width - SystemInformation.VerticalScrollBarWidth, 0);
            // The vertical maximum is scaled into pixels; the horizontal one keeps the tree's raw
            // max.
            this.m_advancedScrollBar.Maximum = this.CalculateMaximum(sInfo);
            this.m_horizontalScrollBar.Maximum = lpsiHorizontal.max;
            this.m_horizontalScrollBar.Invalidate();
            this.m_advancedScrollBar.Invalidate();
        }

        /// <summary>
        /// Scales the tree's vertical range into this control's height units as max / nPage ×
        /// Height. Example: max 200, nPage 20, Height 300 gives 3000. When nPage already equals
        /// Height the raw max is returned.
        /// </summary>
        private int CalculateMaximum(SCROLLINFO sInfo) 
        {
            int maxValue = sInfo.max;
            if (sInfo.nPage != this.Height)
            {
                maxValue = (int)((double)sInfo.max / (double)sInfo.nPage * this.Height);
            }

            return maxValue;
        }

        /// <summary>
        /// Applies the same scaling to the thumb position as Height / nPage × nTrackPos. Example:
        /// Height 300, nPage 20, nTrackPos 10 gives 150, and 150 / 3000 equals 10 / 200.
        /// </summary>
        private int CalculatePosition(SCROLLINFO sInfo) 
        {
            int maxValue = sInfo.nTrackPos;
            if (sInfo.nPage != this.Height)
            {
                maxValue = (int)((double)this.Height / (double)sInfo.nPage * sInfo.nTrackPos);
            }

            return maxValue;
        }

        /// <summary>
        /// Подготовка списка видимых узлов при нажатии на бегунок вертикальной полосы прокрутки
        /// </summary>
        public void SetScrollPositionDown()
        {
            // Rebuilding here, on thumb press, means the drag that follows works with the current
            // node indices.
            this.FormQueue();
        }

        /// <summary>
        /// Follows NextVisibleNode from the first root node, which yields nodes in display order
        /// and skips children of collapsed nodes. With no tree or no nodes the list is left empty
        /// rather than null.
        /// </summary>
        private void FormQueue()
        {
            this.m_visibleNodes = new List<TreeNode>();

            if (this.m_advancedScrollTreeView == null || this.m_advancedScrollTreeView.Nodes.Count == 0)
            {
                return;
            }

            // Example: root A expanded with children A1 and A2, then root B, gives the list A, A1,
            // A2, B, so row 2 is A2.
            TreeNode nextNode = this.m_advancedScrollTreeView.Nodes[0];

            do
            {
                this.m_visibleNodes.Add(nextNode);
                nextNode = nextNode.NextVisibleNode;
            }
            while (nextNode != null);
        }

        /// <summary>
        /// Назначить позицию горизонтальной полосы прокрутки
        /// </summary>
        /// <param name="position"></param>
        public void SetHorizontalScrollPosition(int position)
        {
            if (!Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                return;
            }

            if (this.m_advancedScrollTreeView == null)
            {
                return;
            }

            try
            {
                this.m_broadcast = true;

                // Reads the bar value itself through GetValue, in the tree's raw horizontal units.
                int curPos = this.m_horizontalScrollBar.GetValue();

                SCROLLINFO lpsiHorizontal = default(SCROLLINFO);
                lpsiHorizontal.cbSize = Marshal.SizeOf(lpsiHorizontal);
                lpsiHorizontal.fMask = 0x13;
                GetScrollInfo(this.m_advancedScrollTreeView.Handle, SB_HORZ, ref lpsiHorizontal);

                // Gap between bar and tree. Example: bar 50, tree track position 40 gives Delta
                // 10, so direction becomes 1 (SB_LINERIGHT).
                int Delta = curPos - lpsiHorizontal.nTrackPos;
                // Bar and tree already agree, so nothing is sent, except at the two ends, which
                // fall through so SB_LEFT or SB_RIGHT can pin the tree.
                if (Delta == 0 && curPos != 0 && !this.m_horizontalScrollBar.IsMax(curPos))
                {
                    return;
                }

                // Direction codes follow WM_HSCROLL: 0 SB_LINELEFT, 1 SB_LINERIGHT, 6 SB_LEFT, 7
                // SB_RIGHT; each call moves the tree by at most one line unless it hits an end.
                int direction = 0;

                if (Delta > 0)
                {
                    direction = 1;
                }
                if (this.m_horizontalPosition == curPos)
                {
                    return;
                }

                // When the bar is moving toward the tree's position (tree ahead and bar increased,
                // or tree behind and bar decreased), only the stored value is updated and no
                // message is sent.
                if (Delta < 0 && this.m_horizontalPosition < curPos)
                {
                    this.m_horizontalPosition = curPos;
                    return;
                }

                if (Delta > 0 && this.m_horizontalPosition > curPos)
                {
                    this.m_horizontalPosition = curPos;
                    return;
                }

                this.m_horizontalPosition = curPos;

                // The ends override the line step. Example: bar at 0 gives direction 6 whatever
                // Delta is.
                if (curPos == 0)
                {
                    direction = 6;
                }

                if (this.m_horizontalScrollBar.IsMax(curPos))
                {
                    direction = 7;
                }

                // wParam carries the direction code; lParam 0 means the message does not come from
                // a scroll bar control.
                SendMessage(this.m_advancedScrollTreeView.Handle, 0x114, direction, 0);
            }
            finally
            {
                this.m_broadcast = false;
            }
        }

        /// <summary>
        /// Назначить позицию вертикальной полосы прокрутки
        /// </summary>
        /// <param name="position"></param>
        public void SetScrollPosition(int position) 
        {
            if (!Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                return;
            }

            if (this.m_advancedScrollTreeView == null)
            {
                return;
            }

            try
            {
                this.m_broadcast = true;

                // Bar value in this control's pixel scale.
                int curPos = this.m_advancedScrollBar.GetValue();

                // Read before anything else so reaching the bottom of the bar always lands on the
                // last visible node.
                bool isMaximum = this.m_advancedScrollBar.IsMax(curPos);

                SCROLLINFO lpsi = default(SCROLLINFO);
                lpsi.cbSize = Marshal.SizeOf(lpsi);
                lpsi.fMask = 0x13;
                GetScrollInfo(this.m_advancedScrollTreeView.Handle, SB_VERT, ref lpsi);

                // The scaled range is below Height, meaning the content fits and there is nothing
                // to scroll.
                if (this.CalculateMaximum(lpsi) < this.Height)
                {
                    return;
                }

                // Converts the bar value to a tree row by ratio. Example: value 1500 of Maximum
                // 3000 with tree max 200 gives ceil(0.5 × 200) = 100.
                double percentPos = (double)curPos / (double)this.m_advancedScrollBar.Maximum;
                int positionInTree = (int)Math.Ceiling(lpsi.max * percentPos);

                // Rebuilt lazily after expand, collapse, fill or resize cleared it.
                if (this.m_visibleNodes == null)
                {
                    this.FormQueue();
                }

                // Distance from the current top row; zero means the target row is already at the
                // top.
                int delta = positionInTree - this.m_visibleNodes.IndexOf(this.m_advancedScrollTreeView.TopNode);
                if (delta == 0)
                {
                    return;
                }

                // Also stops if the tree's native vertical position already equals the target row.
                Point pos = this.GetScrollPos(this.m_advancedScrollTreeView);
                if (pos.Y == positionInTree)
                {
                    return;
                }

                // When moving down, EnsureVisible on row 100 would scroll only until it is the
                // bottom row, so the target is pushed one page minus one further. Example: nPage
                // 20 makes row 119 visible, leaving row 100 at the top.
                if (delta > 0)
                {
                    positionInTree += lpsi.nPage - 1;
                }

                if (positionInTree < 0)
                {
                    positionInTree = 0;
                }

                // Clamped to the last list index; at the bar's maximum the last node is the target
                // whatever row was computed.
                if (positionInTree >= this.m_visibleNodes.Count || isMaximum)
                {
                    positionInTree = this.m_visibleNodes.Count - 1;
                }
                if (this.m_scrollPosition == positionInTree)
                {
                    return;
                }
                this.m_scrollPosition = positionInTree;
                // EnsureVisible scrolls the tree so that node is shown; the WM_HSCROLL with
                // SB_LEFT (6) that follows returns the tree's horizontal scroll to its left edge.
                this.m_visibleNodes[positionInTree].EnsureVisible();
                SendMessage(this.m_advancedScrollTreeView.Handle, 0x114, 6, 0);
            }
            finally
            {
                this.m_broadcast = false;
            }
        }

        /// <summary>
        /// Native positions of both bars as X (bar 0, horizontal) and Y (bar 1, vertical), in the
        /// tree's own units.
        /// </summary>
        private Point GetScrollPos(TreeView control)
        {
            return new Point(GetScrollPos(control.Handle, 0), GetScrollPos(control.Handle, 1));
        }

        /// <summary>
        /// Writes both native positions from a Point with the same X and Y convention, redrawing
        /// the bars.
        /// </summary>
        private void SetScrollPos(TreeView control, Point point)
        {
            SetScrollPos(control.Handle, 0, point.X, true);
            SetScrollPos(control.Handle, 1, point.Y, true);
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container; the bars and corner panel are children in Controls and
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
