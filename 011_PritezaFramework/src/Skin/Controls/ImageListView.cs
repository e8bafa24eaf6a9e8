/*
 * Shows a collection of image items either as an icon list or as an editable grid, switching
 * between an inner ListViewEx and an inner DataGridView subclass according to ViewMode and
 * EditMode. Items is the source collection; Refresh, RefreshInMainThread and AddSingleItem build
 * list entries and grid rows from it and link each item back to them through RefListViewItem and
 * DataGridViewRow. Thumbnails are loaded by a background thread that reads item tags, scales
 * images and posts them to the UI thread, with lastLoadedIndexes and listViewMakedAsync shared
 * between both threads. Optional custom scrollbars read the native scroll state with GetScrollInfo
 * and scroll the list with LVM_SCROLL. InitStandardImages must run before loading, because list
 * entries start on default image slots 0 to 3.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Size = System.Drawing.Size;
using View = System.Windows.Forms.View;
using System.Windows.Forms.VisualStyles;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Composite control that owns both inner views, all loader state and the custom scrollbars.
    /// Public properties either forward to the inner controls or store values that the loading,
    /// selection and painting code reads later.
    /// </summary>
    public class ImageListView : UserControl
    {
        /// <summary>
        /// Win32 GetScrollInfo. The caller must set cbSize and fMask before the call, and only the
        /// fields named in fMask are filled in. nBar picks the bar: SB_HORZ is 0 and SB_VERT is 1.
        /// </summary>
        [DllImport("user32", EntryPoint = "GetScrollInfo")]
        private static extern int GetScrollInfo(IntPtr hWnd, int nBar, ref SCROLLINFO scrollInfo);

        /// <summary>
        /// Used only with LVM_SCROLL in this class. wParam carries the horizontal pixel delta and
        /// lParam carries the vertical pixel delta.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd,  //Handle to the window to receive the message
                                                int msg, //Message to send
                                                int wParam, //Additional message-specific info
                                                int lParam); //Additional message-specific info 

        /// <summary>
        /// Managed mirror of the Win32 SCROLLINFO structure, passed by ref to GetScrollInfo. The
        /// field order and the int sizes must match the native layout, so fields must not be
        /// reordered or retyped.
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

        private const int SB_HORZ = 0;
        private const int SB_VERT = 1;
        /// <summary>
        /// SIF_RANGE, SIF_PAGE and SIF_TRACKPOS ask GetScrollInfo to fill min/max, nPage and
        /// nTrackPos. Every query in this class uses all three.
        /// </summary>
        private const int SIF_RANGE = 0x1;
        private const int SIF_PAGE = 0x2;
        private const int SIF_TRACKPOS = 0x10;
        /// <summary>
        /// LVM_SCROLL is LVM_FIRST plus 20. It scrolls a list view's content by the pixel deltas
        /// passed in wParam and lParam.
        /// </summary>
        private const int LVM_SCROLL = 0x1014;

        /// <summary>
        /// The vertical custom bar. Its ScrollPositionChanged drives SetScrollPosition, and
        /// CheckDataScrollChange writes the native position back into it.
        /// </summary>
        private AdvancedScrollBar m_advancedScrollBar;
        private AdvancedScrollBar m_horizontalScrollBar;
        /// <summary>
        /// Small panel that fills the bottom-right square when both custom bars are shown, so the
        /// list does not show through the gap.
        /// </summary>
        private AdvancedPanel m_cornerPanel;
        private TooltipSwitch m_tooltipSwitch;
        private AdvancedProgressBar m_progressBar;
        /// <summary>
        /// The most recently started loader thread. StopThread clears its run flag, RefreshItem and
        /// RefreshSingleItem check whether it is alive, and DisposeListView aborts it.
        /// </summary>
        private Thread m_loadThread;
        /// <summary>
        /// Static counter shared by every instance. It is used only to give each loader thread a
        /// distinct Name.
        /// </summary>
        private static int m_threadControlerCount;
        /// <summary>
        /// The grid row that last received RowSelectionColor as its back color. SelectionChanged
        /// repaints it with the panel color when another row becomes current.
        /// </summary>
        private DataGridViewRow m_lastRow;
        /// <summary>
        /// Drag-start rectangle centred on the last grid mouse-down point. A left-button move
        /// outside it raises ItemDrag. Rectangle.Empty means the press did not hit a cell.
        /// </summary>
        private Rectangle parentDrapOnButton;
        /// <summary>
        /// The grid is created at field initialisation, so innerDataGridView is usable inside the
        /// constructor before InitProgressBar runs.
        /// </summary>
        private readonly DropDownDataGridView m_innerTableView = new DropDownDataGridView();
        private readonly ImageListViewItemCollection items = new ImageListViewItemCollection();
        /// <summary>
        /// Lock taken by MakeLoadingWorker around the whole load. When the loader is restarted, a
        /// new thread waits here until the previous one has left.
        /// </summary>
        private readonly object lomaylomay = new object();
        /// <summary>
        /// Serialises item.GetImage calls made from the loader thread.
        /// </summary>
        private readonly object m_imageLock = new object();
        /// <summary>
        /// Maps each loader Thread to a boxed bool. True lets MakeWork keep looping, and StopThread
        /// sets it to false. The worker removes its own entry when it finishes, and StopThread
        /// removes entries for threads that are already dead.
        /// </summary>
        private readonly Hashtable m_listViewMakedAsync = new Hashtable();
        /// <summary>
        /// Item indexes that already have an image or an error image. When its Count equals
        /// Items.Count, loading is complete; ViewMode and ResumeLoadListViewImages check this
        /// before they start a thread.
        /// </summary>
        private readonly ArrayList m_lastLoadedIndexes = new ArrayList();
        /// <summary>
        /// Indexes of list entries whose bounds overlap the visible height. LoadSchema recomputes
        /// it, and IsAbleAccessToMainThread uses it so visible items load first.
        /// </summary>
        private List<int> m_visibleIndexRange = new List<int>();
        private readonly ArrayList m_editColumns = new ArrayList();
        /// <summary>
        /// Snapshot from list index to Tag, taken on the UI thread by LoadSchema. It lets
        /// GetItemTag answer the worker without calling Invoke. MakeLoadingWorker clears it when
        /// loading ends.
        /// </summary>
        private Dictionary<int, object> listViewIndexWithTags = new Dictionary<int, object>();

        /// <summary>
        /// When true, grid cell styles use the active-control selection color and SelectionChanged
        /// paints the current row with RowSelectionColor. When false, selected cells keep the plain
        /// background.
        /// </summary>
        public bool UseActiveControlColorForSelectedCell = true;

        /// <summary>
        /// Amount added to or removed from the thumbnail width and height per ZoomIn or ZoomOut,
        /// scaled by DpiCompensateHelper.
        /// </summary>
        public int ZoomStep { get; } = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(16);
        /// <summary>
        /// Upper and lower clamps for ZoomIn and ZoomOut. EnabledZoomIn and EnabledZoomOut compare
        /// only the width against them.
        /// </summary>
        public Size MaxImageSize { get; } = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(256, 256));
        public Size MinImageSize { get; } = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(58, 58));

        /// <summary>
        /// Construction order matters. InitProgressBar configures and adds the grid.
        /// InitializeInnerListView creates InnerListView, which InitializeAdvancedScrollbar needs
        /// for its Scroll subscription. MultiSelect comes last because it writes to both inner
        /// controls.
        /// </summary>
        public ImageListView()
        {
            EditMode = false;
            AllowLoadedImagesForBothMode = false;
            DontHandleEvent = false;
            ResumeLoadImages = false;
            IsRunning = false;
            CorruptImg = null;
            DescendingSortedImg = null;
            AscendingSortedImg = null;
            LoadingImg = null;
            NAImg = null;
            AllowAccessToConrols = false;
            InitProgressBar();
            LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            LargeImgList.ImageSize = new System.Drawing.Size(100, 100);
            SmallImgList.ColorDepth = ColorDepth.Depth24Bit;
            SmallImgList.ImageSize = new System.Drawing.Size(20, 20);
            InitializeInnerListView();
            InitializeAdvancedScrollbar();
            // m_viewMode already starts as LargeIcon, so this assignment returns at the setter's
            // equality check and switches nothing.
            ViewMode = ImageListViewMode.LargeIcon;
            innerDataGridView.BorderStyle = BorderStyle.None;
            innerDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            innerDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            innerDataGridView.AllowUserToResizeColumns = true;
            innerDataGridView.AllowUserToResizeRows = true;
            // Starts in row-header selection. FullRowSelect can change this later, but only
            // outside LargeIcon mode.
            innerDataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            innerDataGridView.AllowUserToAddRows = false;
            innerDataGridView.DefaultCellStyle.BackColor = ColorSchema.PanelBackgroundColor;
            innerDataGridView.RowsDefaultCellStyle.SelectionBackColor = CellSelectionColor;
            innerDataGridView.BackgroundColor = ColorSchema.PanelBackgroundColor;
            MultiSelect = false;
        }

        /// <summary>
        /// The icon and details view. Most forwarding properties and the whole loader work against
        /// this control.
        /// </summary>
        protected ListViewEx InnerListView { get; set; }
        protected AdvancedScrollBar AdvancedVerticalScrollbar { get { return m_advancedScrollBar; } }
        protected AdvancedScrollBar AdvancedHorizontalScrollbar { get { return m_horizontalScrollBar; } }

        /// <summary>
        /// Creates the vertical bar, the horizontal bar and the corner panel, all hidden, along the
        /// right and bottom edges. It then wires their events. The Maximum of 1500 only holds until
        /// SetScrollStyles or SetScrollBarForBothMode write a range read from the inner control.
        /// </summary>
        private void InitializeAdvancedScrollbar()
        {
            SuspendLayout();

            m_advancedScrollBar = new AdvancedScrollBar();
            m_advancedScrollBar.Location = new System.Drawing.Point(this.Width - SystemInformation.VerticalScrollBarWidth, 0);
            m_advancedScrollBar.Name = "m_advancedScrollBar";
            m_advancedScrollBar.Size = new System.Drawing.Size(SystemInformation.VerticalScrollBarWidth, Height);
            m_advancedScrollBar.TabIndex = 0;
            m_advancedScrollBar.BackColor = ColorSchema.ListViewBackColor;
            m_advancedScrollBar.Visible = false;
            Controls.Add(m_advancedScrollBar);
            m_advancedScrollBar.BringToFront();
            m_advancedScrollBar.Maximum = 1500;
            m_advancedScrollBar.Value = 0;

            m_horizontalScrollBar = new AdvancedScrollBar();
            m_horizontalScrollBar.Location = new System.Drawing.Point(0, this.Height - SystemInformation.HorizontalScrollBarHeight);
            m_horizontalScrollBar.Name = "m_horizontalScrollBar";
            m_horizontalScrollBar.Size = new System.Drawing.Size(this.Width, SystemInformation.HorizontalScrollBarHeight);
            m_horizontalScrollBar.TabIndex = 0;
            m_horizontalScrollBar.BackColor = ColorSchema.ListViewBackColor;
            m_horizontalScrollBar.Visible = false;
            m_horizontalScrollBar.ScrollBarView = ScrollBarViews.Horizontal;
            Controls.Add(m_horizontalScrollBar);
            m_horizontalScrollBar.BringToFront();
            m_horizontalScrollBar.Maximum = 1500;
            m_horizontalScrollBar.Value = 0;

            m_cornerPanel = new AdvancedPanel();
            m_cornerPanel.Advanced3DBorder = false;
            m_cornerPanel.BackColorGradient = Color.White;
            m_cornerPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_cornerPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_cornerPanel.IgnoreSkin = false;
            m_cornerPanel.IsCurrent = false;
            m_cornerPanel.Location = new System.Drawing.Point(this.Width - SystemInformation.VerticalScrollBarWidth, this.Height - SystemInformation.HorizontalScrollBarHeight);
            m_cornerPanel.Margin = new Padding(0);
            m_cornerPanel.Name = "m_cornerPanel";
            m_cornerPanel.NeedPaintDeepness = false;
            m_cornerPanel.Size = new System.Drawing.Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight);
            m_cornerPanel.TabIndex = 2;
            m_cornerPanel.UseGradient = false;
            m_cornerPanel.Visible = false;
            Controls.Add(m_cornerPanel);

            SizeChanged += OnSizeChanged;
            m_advancedScrollBar.ScrollPositionChanged += SetScrollPosition;
            // Both bars share the same thumb-up and thumb-down handlers, so those always scroll
            // the list view through key events, whichever bar raised them.
            m_advancedScrollBar.ThumbUp += SetScrollPositionUp;
            m_advancedScrollBar.ThumbDown += SetScrollPositionDown;
            m_advancedScrollBar.MouseLeave += AdvancedScrollBar_MouseLeave;
            m_horizontalScrollBar.ScrollPositionChanged += SetHorizontalScrollPosition;
            m_horizontalScrollBar.ThumbUp += SetScrollPositionUp;
            m_horizontalScrollBar.ThumbDown += SetScrollPositionDown;
            m_horizontalScrollBar.MouseLeave += AdvancedScrollBar_MouseLeave;
            // Both inner controls report native scrolling to ScrollPositionChanged, which keeps
            // the custom thumbs in step.
            InnerListView.Scroll += ScrollPositionChanged;
            innerDataGridView.Scroll += ScrollPositionChanged;

            ResumeLayout(false);
        }

        /// <summary>
        /// Raises ListViewNCAreaMouseLeave only when the cursor has left the whole control. Moving
        /// from a custom bar back onto the list therefore does not count as leaving.
        /// </summary>
        private void AdvancedScrollBar_MouseLeave(object sender, EventArgs e)
        {
            if (!ClientRectangle.Contains(PointToClient(Cursor.Position)))
            {
                ListViewNCAreaMouseLeave?.Invoke(InnerListView, e);
            }
        }

        /// <summary>
        /// Mirrors native scrolling onto the custom bars. When neither ShowAdvancedScrollbar nor
        /// EnableAdvancedScrollbar is set, it only hides the bars and panel. While IsAutoScrolling
        /// is true the scroll came from SetScrollPosition itself, and writing the value back would
        /// feed the change into the thumb again.
        /// </summary>
        private void ScrollPositionChanged(object sender, EventArgs e)
        {
            if (!IsAdvancedScrollbarActive())
            {
                if (m_cornerPanel.Visible)
                    m_cornerPanel.Visible = false;

                if (m_advancedScrollBar.Visible)
                    m_advancedScrollBar.Visible = false;

                if (m_horizontalScrollBar.Visible)
                    m_horizontalScrollBar.Visible = false;
                return;
            }

            if (IsAutoScrolling)
                return;

            CheckDataScrollChange();
        }

        /// <summary>
        /// Copies the inner control's current scroll position into the custom thumbs. In Both mode
        /// the grid's pixel offsets are used directly. Otherwise the list view's native track
        /// position is read for each visible bar.
        /// </summary>
        private void CheckDataScrollChange()
        {
            if (ViewMode == ImageListViewMode.Both)
            {
                m_advancedScrollBar.SetValue(innerDataGridView.VerticalScrollingOffset);
                m_advancedScrollBar.Invalidate();
                m_horizontalScrollBar.SetValue(innerDataGridView.HorizontalScrollingOffset);
                m_horizontalScrollBar.Invalidate();
            }
            else
            {
                if (m_advancedScrollBar.Visible)
                {
                    SCROLLINFO si = new SCROLLINFO();
                    si.cbSize = Marshal.SizeOf(si);
                    si.fMask = SIF_RANGE | SIF_PAGE | SIF_TRACKPOS;
                    if (ViewMode == ImageListViewMode.Both)
                    {
                        GetScrollInfo(innerDataGridView.Handle, SB_VERT, ref si);
                    }
                    else
                    {
                        GetScrollInfo(InnerListView.Handle, SB_VERT, ref si);
                    }

                    // The thumb is moved only when the scrollable range is larger than the
                    // control. For example, a max of 2000 with Height 400 copies nTrackPos, while
                    // a max of 300 leaves the bar untouched.
                    if (si.max > Height)
                    {
                        m_advancedScrollBar.SetValue(si.nTrackPos);
                        m_advancedScrollBar.Invalidate();
                    }
                }

                if (m_horizontalScrollBar.Visible)
                {
                    SCROLLINFO si = new SCROLLINFO();
                    si.cbSize = Marshal.SizeOf(si);
                    si.fMask = SIF_RANGE | SIF_PAGE | SIF_TRACKPOS;
                    if (ViewMode == ImageListViewMode.Both)
                    {
                        GetScrollInfo(innerDataGridView.Handle, SB_HORZ, ref si);
                    }
                    else
                    {
                        GetScrollInfo(InnerListView.Handle, SB_HORZ, ref si);
                    }

                    if (si.max > Width)
                    {
                        m_horizontalScrollBar.SetValue(si.nTrackPos);
                        m_horizontalScrollBar.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Re-sizes and re-positions the custom bars after a resize, then re-syncs their thumbs.
        /// Any exception from the native queries or layout is discarded so that resizing never
        /// throws.
        /// </summary>
        private void OnSizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (!IsAdvancedScrollbarActive())
                {
                    if (m_cornerPanel.Visible)
                        m_cornerPanel.Visible = false;

                    if (m_advancedScrollBar.Visible)
                        m_advancedScrollBar.Visible = false;

                    if (m_horizontalScrollBar.Visible)
                        m_horizontalScrollBar.Visible = false;
                    return;
                }

                SetScrollStyles();
                CheckDataScrollChange();
            }
            catch { }
        }

        /// <summary>
        /// Vertical bar setup for Both mode. Content height is estimated as the first row's height
        /// times the row count; for example, 50 rows of 60 px give 3000. If that is smaller than
        /// Height, the bar is hidden. Otherwise the horizontal bar is hidden, the vertical bar is
        /// placed full height at the right, and Maximum becomes 3000 + 60.
        /// </summary>
        private void SetScrollBarForBothMode()
        {
            int visibleHeight = 0;
            int rowHeight = 0;
            if (innerDataGridView.Rows.Count > 0)
            {
                rowHeight = innerDataGridView.Rows[0].Height;
            }

            foreach (DataGridViewRow row in innerDataGridView.Rows)
            {
                visibleHeight = visibleHeight + rowHeight;
            }

            var maxVScroll = visibleHeight;

            // An empty grid gives a height of 0, which is below any positive Height, so the bar is
            // hidden.
            if (maxVScroll < Height)
            {
                if (m_advancedScrollBar.Visible)
                    m_advancedScrollBar.Visible = false;

                return;
            }

            if (m_advancedScrollBar.Height != Height)
                m_advancedScrollBar.Height = Height;

            if (m_advancedScrollBar.Width != SystemInformation.VerticalScrollBarWidth)
                m_advancedScrollBar.Width = SystemInformation.VerticalScrollBarWidth;

            m_advancedScrollBar.Location = new Point(Width - SystemInformation.VerticalScrollBarWidth, 0);

            m_horizontalScrollBar.Visible = false;
            m_horizontalScrollBar.Invalidate();
            m_advancedScrollBar.Invalidate();
            if (!m_advancedScrollBar.Visible)
                m_advancedScrollBar.Visible = true;

            m_advancedScrollBar.BringToFront();

            m_advancedScrollBar.Maximum = maxVScroll + rowHeight;
        }

        /// <summary>
        /// Decides from the list view's native scroll info which custom bars are needed, sizes and
        /// places them, raises them above the list, shows the corner panel only when both are
        /// needed, and copies the native ranges into Maximum. In Both mode all of this is delegated
        /// to SetScrollBarForBothMode.
        /// </summary>
        private void SetScrollStyles()
        {
            m_advancedScrollBar.BackColor = ColorSchema.ListViewBackColor;
            m_horizontalScrollBar.BackColor = ColorSchema.ListViewBackColor;

            if (ViewMode == ImageListViewMode.Both)
            {
                SetScrollBarForBothMode();
                return;
            }

            SCROLLINFO siVert = new SCROLLINFO();
            siVert.cbSize = Marshal.SizeOf(siVert);
            siVert.fMask = SIF_RANGE | SIF_PAGE | SIF_TRACKPOS;
            GetScrollInfo(InnerListView.Handle, SB_VERT, ref siVert);
            // A bar is needed when the range exceeds one page. For example, a max of 1200 with
            // nPage 400 needs one. An nPage of 0 means the window reported no page size, and that
            // case is treated as no bar.
            bool needVScrollBar = siVert.max > siVert.nPage;
            if (siVert.nPage == 0)
                needVScrollBar = false;


            SCROLLINFO siHorz = new SCROLLINFO();
            siHorz.cbSize = Marshal.SizeOf(siHorz);
            siHorz.fMask = SIF_RANGE | SIF_PAGE | SIF_TRACKPOS;
            GetScrollInfo(InnerListView.Handle, SB_HORZ, ref siHorz);
            bool needHScrollBar = siHorz.max > siHorz.nPage;
            if (siHorz.nPage == 0)
                needHScrollBar = false;


            // With both bars shown, each is shortened by the other's thickness so they meet at the
            // corner panel instead of overlapping.
            if (needHScrollBar && needVScrollBar)
            {
                if (m_advancedScrollBar.Height != Height - SystemInformation.HorizontalScrollBarHeight)
                    m_advancedScrollBar.Height = Height - SystemInformation.HorizontalScrollBarHeight;

                if (m_advancedScrollBar.Width != SystemInformation.VerticalScrollBarWidth)
                    m_advancedScrollBar.Width = SystemInformation.VerticalScrollBarWidth;

                if (m_horizontalScrollBar.Width != Width - SystemInformation.HorizontalScrollBarHeight)
                    m_horizontalScrollBar.Width = Width - SystemInformation.HorizontalScrollBarHeight;

                if (m_horizontalScrollBar.Height != SystemInformation.HorizontalScrollBarHeight)
                    m_horizontalScrollBar.Height = SystemInformation.HorizontalScrollBarHeight;
            }
            else if (needHScrollBar)
            {
                if (m_horizontalScrollBar.Width != Width)
                    m_horizontalScrollBar.Width = Width;

                if (m_horizontalScrollBar.Height != SystemInformation.HorizontalScrollBarHeight)
                    m_horizontalScrollBar.Height = SystemInformation.HorizontalScrollBarHeight;
            }
            else if (needVScrollBar)
            {
                if (m_advancedScrollBar.Height != Height)
                    m_advancedScrollBar.Height = Height;

                if (m_advancedScrollBar.Width != SystemInformation.VerticalScrollBarWidth)
                    m_advancedScrollBar.Width = SystemInformation.VerticalScrollBarWidth;
            }

            if (m_advancedScrollBar.Visible != needVScrollBar)
                m_advancedScrollBar.Visible = needVScrollBar;

            if (m_horizontalScrollBar.Visible != needHScrollBar)
                m_horizontalScrollBar.Visible = needHScrollBar;

            // A lower index in Controls draws on top. A bar whose index is above the list's is
            // therefore behind it, and BringToFront moves the bar to index 0.
            int index = Controls.IndexOf(InnerListView);

            if (m_advancedScrollBar.Visible)
            {
                if (Controls.IndexOf(m_advancedScrollBar) > index)
                    m_advancedScrollBar.BringToFront();
            }

            index = Controls.IndexOf(InnerListView);

            if (m_horizontalScrollBar.Visible)
            {
                if (Controls.IndexOf(m_horizontalScrollBar) > index)
                    m_horizontalScrollBar.BringToFront();
            }

            // The corner panel is re-ordered, recolored and toggled only when its needed
            // visibility changes. Its location is updated on every call.
            var needCorner = needVScrollBar && needHScrollBar;
            if (m_cornerPanel.Visible != needCorner)
            {
                index = Controls.IndexOf(InnerListView);
                if (Controls.IndexOf(m_cornerPanel) > index)
                    m_cornerPanel.BringToFront();
                m_cornerPanel.BackColor = ColorSchema.PanelBackgroundColor;
                m_cornerPanel.Visible = needCorner;
            }

            m_cornerPanel.Location = new Point(Width - SystemInformation.VerticalScrollBarWidth, Height - SystemInformation.HorizontalScrollBarHeight);

            m_horizontalScrollBar.Location = new Point(0, (Height - SystemInformation.HorizontalScrollBarHeight));

            m_advancedScrollBar.Location = new Point(Width - SystemInformation.VerticalScrollBarWidth, 0);

            // Uses the native maxima directly, so the custom thumbs share their units with
            // nTrackPos and with the LVM_SCROLL deltas sent by SetScrollPosition.
            m_advancedScrollBar.Maximum = siVert.max;
            m_horizontalScrollBar.Maximum = siHorz.max;
            m_horizontalScrollBar.Invalidate();
            m_advancedScrollBar.Invalidate();
        }

        /// <summary>
        /// Shows the vertical bar only when the content height reaches the control height, then
        /// sets Maximum to that height. In Both mode the height is the sum of every row's actual
        /// height. Otherwise it is the list view's native vertical max.
        /// </summary>
        private void SetScrollBarForDetailsMode()
        {
            var visibleLVScrollHeight = 0;
            if (ViewMode == ImageListViewMode.Both)
            {
                int visibleHeight = 0;
                foreach (DataGridViewRow row in innerDataGridView.Rows)
                {
                    visibleHeight = visibleHeight + row.Height;
                }
                visibleLVScrollHeight = visibleHeight;
            }
            else
            {
                SCROLLINFO si = new SCROLLINFO();
                si.cbSize = Marshal.SizeOf(si);
                si.fMask = SIF_RANGE | SIF_PAGE | SIF_TRACKPOS;
                GetScrollInfo(InnerListView.Handle, SB_VERT, ref si);
                visibleLVScrollHeight = si.max;
            }

            if (visibleLVScrollHeight < Height)
            {
                if (m_advancedScrollBar.Visible)
                    m_advancedScrollBar.Visible = false;

                return;
            }

            if (!m_advancedScrollBar.Visible)
                m_advancedScrollBar.Visible = true;

            m_advancedScrollBar.BringToFront();

            m_advancedScrollBar.Maximum = visibleLVScrollHeight;
        }

        /// <summary>
        /// Thumb-up and thumb-down from either custom bar scroll the list view by a simulated key
        /// press (true means up), not by a pixel delta.
        /// </summary>
        public void SetScrollPositionUp()
        {
            InnerListView.SendLVScrollKeyEvent(true);
        }
        public void SetScrollPositionDown()
        {
            InnerListView.SendLVScrollKeyEvent(false);
        }

        /// <summary>
        /// True only while SetScrollPosition or SetHorizontalScrollPosition runs.
        /// ScrollPositionChanged reads it so that their own scroll is not mirrored back into the
        /// thumb.
        /// </summary>
        private bool IsAutoScrolling { get; set; }

        /// <summary>
        /// Applies the vertical custom thumb to the inner view. The position is read from
        /// m_advancedScrollBar.GetValue(). In Both mode the pixel value is turned into a first
        /// displayed row. Otherwise the difference between the thumb and the native track position
        /// is sent as an LVM_SCROLL delta.
        /// </summary>
        public void SetScrollPosition(int position)
        {
            try
            {
                IsAutoScrolling = true;

                var scrollPos = m_advancedScrollBar.GetValue();
                if (ViewMode == ImageListViewMode.Both)
                {
                    if (innerDataGridView.Rows.Count == 0)
                        return;

                    int rowHeight = innerDataGridView.Rows[0].Height;

                    int index = 0;
                    if (scrollPos > 0)
                    {
                        // For example, a thumb at 250 px with 60 px rows gives row 4. The result
                        // is clamped to the last row, so a thumb past the end shows the final row.
                        index = scrollPos / rowHeight;
                    }

                    if (index > innerDataGridView.Rows.Count - 1)
                    {
                        index = innerDataGridView.Rows.Count - 1;
                    }

                    innerDataGridView.FirstDisplayedScrollingRowIndex = index;
                    return;
                }

                SCROLLINFO si = new SCROLLINFO();
                si.cbSize = Marshal.SizeOf(si);
                si.fMask = SIF_RANGE | SIF_PAGE | SIF_TRACKPOS;

                if (ViewMode == ImageListViewMode.Both)
                {
                    GetScrollInfo(innerDataGridView.Handle, SB_VERT, ref si);
                }
                else
                {
                    GetScrollInfo(InnerListView.Handle, SB_VERT, ref si);
                }

                // When the native range is smaller than the control there is nothing to scroll,
                // and the thumb value is ignored.
                if (si.max < Height)
                {
                    return;
                }


                // For example, a thumb at 500 with nTrackPos 320 gives 180, scrolling the list 180
                // px down. A negative result scrolls up, and 0 sends nothing.
                int move = (scrollPos - si.nTrackPos);
                if (move == 0)
                    return;

                try
                {
                    // Painting is blocked for the duration of the message. The finally block
                    // re-enables it even if SendMessage throws.
                    InnerListView.BlockPaint = true;
                    SendMessage(InnerListView.Handle, LVM_SCROLL, 0, move);
                }
                finally
                {
                    InnerListView.BlockPaint = false;
                }
            }
            finally
            {
                IsAutoScrolling = false;
            }
        }

        /// <summary>
        /// Horizontal counterpart of SetScrollPosition. It does nothing in Both mode. Otherwise it
        /// sends the thumb minus nTrackPos as the wParam of LVM_SCROLL.
        /// </summary>
        public void SetHorizontalScrollPosition(int position)
        {
            try
            {
                IsAutoScrolling = true;

                var scrollPos = m_horizontalScrollBar.GetValue();
                if (ViewMode == ImageListViewMode.Both)
                {
                    return;
                }

                SCROLLINFO si = new SCROLLINFO();
                si.cbSize = Marshal.SizeOf(si);
                si.fMask = SIF_RANGE | SIF_PAGE | SIF_TRACKPOS;

                if (ViewMode == ImageListViewMode.Both)
                {
                    GetScrollInfo(innerDataGridView.Handle, SB_HORZ, ref si);
                }
                else
                {
                    GetScrollInfo(InnerListView.Handle, SB_HORZ, ref si);
                }

                if (si.max < Width)
                {
                    return;
                }


                int move = (scrollPos - si.nTrackPos);
                if (move == 0)
                    return;

                try
                {
                    InnerListView.BlockPaint = true;
                    SendMessage(InnerListView.Handle, LVM_SCROLL, move, 0);
                }
                finally
                {
                    InnerListView.BlockPaint = false;
                }
            }
            finally
            {
                IsAutoScrolling = false;
            }
        }

        public IntPtr InnerListViewHandle
        {
            get { return InnerListView.Handle; }
        }

        /// <summary>
        /// The grid exposed as the base DataGridView type. Its DropDownDataGridView events are
        /// reached through m_innerTableView.
        /// </summary>
        protected DataGridView innerDataGridView { get { return m_innerTableView; } }

        /// <summary>
        /// Gate for the loader's access to the UI. GetItemTag, AddImageToInnerListView and
        /// SetErrorImages do nothing while it is false unless forced. StartThread sets it and
        /// StopThread clears it, so queued worker calls become no-ops once loading is stopped.
        /// </summary>
        private bool AllowAccessToConrols { get; set; }

        private Hashtable listViewMakedAsync { get { return m_listViewMakedAsync; } }

        private ArrayList lastLoadedIndexes { get { return m_lastLoadedIndexes; } }

        /// <summary>
        /// Rebuilds the grid columns: an image column at index 0, then one text column per
        /// list-view column. Grid column i + 1 therefore matches list column i, which the row
        /// builders rely on.
        /// </summary>
        private void InitializeInnerTableView()
        {
            innerDataGridView.Columns.Clear();
            DataGridViewImageColumn imageColumn = new DataGridViewImageColumn();
            imageColumn.HeaderText = "Image";
            DataGridViewImageCell imageCell = new DataGridViewImageCell();
            imageColumn.CellTemplate = imageCell;
            innerDataGridView.Columns.Add(imageColumn);

            foreach (ColumnHeader item in InnerListView.Columns)
            {
                DataGridViewColumn column = new DataGridViewColumn()
                {
                    HeaderText = item.Text,
                    Name = item.Name,
                    SortMode = DataGridViewColumnSortMode.Automatic,
                    CellTemplate = new DataGridViewTextBoxCell()
                };
                innerDataGridView.Columns.Add(column);
            }
        }

        /// <summary>
        /// Paths found by LoadImagesFromDirrectory. Its Length decides that method's return value.
        /// </summary>
        private string[] JPGFiles { get; set; }

        /// <summary>
        /// Cleared by StopThread and set by StartThread. MakeWork's loop stops when it becomes
        /// false, and ResumeLoadListViewImages starts a thread only while it is false.
        /// </summary>
        private bool IsRunning { get; set; }

        /// <summary>
        /// Set by the list view's Scroll event and cleared by LoadSchema. While set,
        /// IsAbleAccessToMainThread recomputes the visible range before answering.
        /// </summary>
        private bool IsScrolling { get; set; }

        private List<int> mvisibleIndexRange { get { return m_visibleIndexRange; } }

        /// <summary>
        /// Thumbnail size captured when Refresh or RefreshInMainThread finish. The loader scales to
        /// this size outside Both mode, so a zoom change after that point affects only images
        /// loaded by a later refresh.
        /// </summary>
        private Size lardgeImageSize { get; set; }

        /// <summary>
        /// When true, the next MakeWork keeps lastLoadedIndexes instead of clearing it, then resets
        /// the flag. Loading therefore continues where it stopped instead of starting over.
        /// </summary>
        private bool ResumeLoadImages { get; set; }

        private DataGridViewRow lastRow { get { return m_lastRow; } set { m_lastRow = value; } }

        /// <summary>
        /// Set while code changes grid selection or values itself. The grid's selection and
        /// value-change handlers, and the selection-sync helpers, return early while it is set.
        /// </summary>
        private bool DontHandleEvent { get; set; }

        /// <summary>
        /// The item of the first selected grid cell when SelectionChanged last ran. The list view
        /// selection is re-synced only when this changes.
        /// </summary>
        private ImageListViewItem SelectedDataGritViewItem { get; set; }

        /// <summary>
        /// Set once the grid rows have been built in Both mode. Switching back to Both with
        /// existing rows then reuses them instead of rebuilding.
        /// </summary>
        private bool AllowLoadedImagesForBothMode { get; set; }

        /// <summary>
        /// Write-only switch forwarded to the list view, which decides how hovered entries are
        /// drawn.
        /// </summary>
        public bool DissableDrawHighlightHovered
        {
            set { InnerListView.DissableDrawHighlightHovered = value; }
        }

        /// <summary>
        /// When drag a item it is focused
        /// </summary>
        public bool AutoFocusWhileDragItem { get; set; }

        /// <summary>
        /// The source collection. Adding to or removing from it changes nothing on screen until
        /// Refresh, RefreshInMainThread or AddSingleItem rebuild the inner controls.
        /// </summary>
        public ImageListViewItemCollection Items
        {
            get { return items; }
        }

        public ListView.ColumnHeaderCollection Columns
        {
            get { return InnerListView.Columns; }
        }

        /// <summary>
        /// Read by the grid row builders. When false, column 1 is not given the item text, and
        /// subitem i goes to column i instead of i + 1.
        /// </summary>
        private bool m_showItemText = true;

        public bool ShowItemText
        {
            get { return m_showItemText; }
            set { m_showItemText = value; }
        }

        public bool ShowItemToolTip
        {
            set { InnerListView.ShowItemToolTips = value; }
        }

        public bool AllowTextWrapping
        {
            set { InnerListView.AllowTextWrapping = value; }
        }

        /// <summary>
        /// NAImg, CorruptImg and LoadingImg fill default image slots 2, 1, 0 and 3 in
        /// InitializeDefaultImageList. They must be set, normally by InitStandardImages, before
        /// that runs.
        /// </summary>
        public Image NAImg { get; set; }

        public Image CorruptImg { get; set; }

        public Image LoadingImg { get; set; }

        public Image AscendingSortedImg { get; set; }

        public Image DescendingSortedImg { get; set; }

        #region listview overriden properties
        /// <summary>
        /// Forwards the value to both inner controls and the base control. The getter reports the
        /// base value only.
        /// </summary>
        public new bool AllowDrop
        {
            get
            {
                return base.AllowDrop;
            }
            set
            {
                if (InnerListView != null)
                    InnerListView.AllowDrop = value;
                if (innerDataGridView != null)
                    innerDataGridView.AllowDrop = value;
                base.AllowDrop = value;
                return;
            }
        }
        /// <summary>
        /// Outside LargeIcon the getter reports the grid's selection mode and the setter also
        /// changes it, using RowHeaderSelect for false. The list view always receives the value.
        /// </summary>
        public bool FullRowSelect
        {
            get
            {
                if (ViewMode != ImageListViewMode.LargeIcon)
                    return innerDataGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect;

                return InnerListView.FullRowSelect;
            }
            set
            {
                if (ViewMode != ImageListViewMode.LargeIcon)
                    innerDataGridView.SelectionMode = value == true ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.RowHeaderSelect;
                InnerListView.FullRowSelect = value;
            }
        }
        public ListViewAlignment Alignment
        {
            get
            {
                return InnerListView.Alignment;
            }
            set
            {
                InnerListView.Alignment = value;
            }
        }
        public bool AllowColumnReorder
        {
            get
            {
                return InnerListView.AllowColumnReorder;
            }
            set
            {
                InnerListView.AllowColumnReorder = value;
            }
        }
        public bool HideSelectionAdvanced
        {
            get
            {
                return InnerListView.HideSelectionAdvanced;
            }
            set
            {
                InnerListView.HideSelectionAdvanced = value;
            }
        }

        /// <summary>
        /// Outside LargeIcon the getter reports the grid background and the setter paints it as
        /// well. The list view always receives the color.
        /// </summary>
        public new Color BackColor
        {
            get
            {
                if (ViewMode != ImageListViewMode.LargeIcon)
                    return innerDataGridView.BackgroundColor;
                return InnerListView.BackColor;
            }
            set
            {
                if (ViewMode != ImageListViewMode.LargeIcon)
                    innerDataGridView.BackgroundColor = value;
                InnerListView.BackColor = value;
            }
        }
        public new Color ForeColor
        {
            get
            {
                return InnerListView.ForeColor;
            }
            set
            {
                InnerListView.ForeColor = value;
            }
        }
        public BorderStyle BorderStyle
        {
            get
            {
                return InnerListView.BorderStyle;
            }
            set
            {
                InnerListView.BorderStyle = value;
            }
        }
        public bool LabelEdit
        {
            get
            {
                return InnerListView.LabelEdit;
            }
            set
            {
                InnerListView.LabelEdit = value;
            }
        }
        /// <summary>
        /// Applied to both inner controls so single or multiple selection behaves the same in every
        /// mode.
        /// </summary>
        public bool MultiSelect
        {
            get
            {
                return InnerListView.MultiSelect;
            }
            set
            {
                InnerListView.MultiSelect = value;
                innerDataGridView.MultiSelect = value;
            }
        }
        /// <summary>
        /// Forwards to the list view's built-in sort order. SortedColumn and Sorted below are only
        /// stored here for callers.
        /// </summary>
        public SortOrder Sorting
        {
            get
            {
                return InnerListView.Sorting;
            }
            set
            {
                InnerListView.Sorting = value;
            }
        }

        private int m_sortedColumn = -1;
        public int SortedColumn
        {
            get
            {
                return m_sortedColumn;
            }
            set
            {
                m_sortedColumn = value;
            }
        }

        private SortOrder m_sortOrder = SortOrder.None;
        public SortOrder Sorted
        {
            get
            {
                return m_sortOrder;
            }
            set
            {
                m_sortOrder = value;
            }
        }

        public ListViewGroupCollection Groups
        {
            get
            {
                return InnerListView.Groups;
            }

        }

        public ListViewItem TopItem
        {
            get
            {
                return InnerListView.TopItem;
            }
        }

        /// <summary>
        /// Scrolls the list view to its first entry. Nothing happens when it has no entries, and
        /// the grid is not scrolled.
        /// </summary>
        public void ScrollToTop()
        {
            if (InnerListView.Items.Count > 0)
            {
                var item = InnerListView.Items[0];
                item.EnsureVisible();
            }
        }
        #endregion

        private bool m_showPB = true;
        /// <summary>
        /// Read by DataGridProgressBarUpdate. When false, the bottom progress bar stays hidden
        /// during loading and row building.
        /// </summary>
        public bool ShowProgressBar
        {
            get
            {
                return m_showPB;
            }
            set
            {
                m_showPB = value;
            }
        }

        private ImageList m_largeImgList = new ImageList();
        private ImageList m_smallImgList = new ImageList();

        /// <summary>
        /// Replacing the list also hands it to the list view and recomputes icon spacing. Default
        /// slots and thumbnails already added to the previous list are not copied over.
        /// </summary>
        public ImageList LargeImgList
        {
            get { return m_largeImgList; }
            set
            {
                m_largeImgList = value;
                InnerListView.LargeImageList = LargeImgList;
                InnerListView.SetDefaultIconSpacing();
            }
        }

        public ImageList SmallImgList
        {
            get { return m_smallImgList; }
            set
            {
                m_smallImgList = value;
                InnerListView.SmallImageList = SmallImgList;
                InnerListView.SetDefaultIconSpacing();
            }
        }

        private ImageListViewMode m_viewMode = ImageListViewMode.LargeIcon;

        /// <summary>
        /// Switches which inner control is visible and how it shows items. LargeIcon shows the list
        /// view and resumes loading. Both or Details in EditMode stop the loader, show the grid
        /// with or without the image column, and re-sync grid selection. Both or Details without
        /// EditMode show the list view in Details view. Setting the current mode again does
        /// nothing.
        /// </summary>
        public ImageListViewMode ViewMode
        {
            get { return m_viewMode; }
            set
            {
                if (m_viewMode == value)
                {
                    return;
                }

                m_viewMode = value;
                switch (value)
                {
                    case ImageListViewMode.LargeIcon:
                        innerDataGridView.Visible = false;
                        InnerListView.Visible = true;
                        InnerListView.View = View.LargeIcon;
                        // Keeps lastLoadedIndexes so the next loader skips thumbnails that are
                        // already loaded. A thread starts only when some are still missing.
                        ResumeLoadImages = true;

                        if (Items.Count > 0 && lastLoadedIndexes.Count != Items.Count)
                        {
                            StartThread();
                        }
                        break;
                    case ImageListViewMode.Both:
                        if (EditMode)
                        {
                            StopThread();
                            InnerListView.Visible = false;
                            innerDataGridView.Visible = true;
                            DontHandleEvent = true;
                            if (innerDataGridView.Columns.Count > 0)
                                innerDataGridView.Columns[0].Visible = true;

                            // Rows are rebuilt when the grid is empty or was never built for Both
                            // mode. Clearing lastLoadedIndexes then makes the next loader fill
                            // every image cell, since rebuilt rows start with the loading picture.
                            if (Items.Count > 0 && (innerDataGridView.Rows.Count == 0 || !AllowLoadedImagesForBothMode))
                            {
                                InitializeInnerTableView(true);
                                lastLoadedIndexes.Clear();
                            }
                            else
                            {
                                // little hack, to force un-selected row to be repaint
                                innerDataGridView.RowHeadersWidth = innerDataGridView.RowHeadersWidth == 35 ? 36 : 35;
                            }

                            DontHandleEvent = false;
                            SetSelectedRows();
                        }
                        else
                        {
                            innerDataGridView.Visible = false;
                            InnerListView.Visible = true;
                            InnerListView.View = View.Details;
                        }

                        if (Items.Count > 0 && lastLoadedIndexes.Count != Items.Count)
                        {
                            StartThread();
                        }
                        break;
                    case ImageListViewMode.Details:
                        // The loader is stopped before the Details switch and no new one is
                        // started, because Details shows no thumbnails.
                        StopThread();
                        if (EditMode)
                        {
                            InnerListView.Visible = false;
                            innerDataGridView.Visible = true;
                            DontHandleEvent = true;

                            if (Items.Count > 0 && innerDataGridView.Rows.Count == 0)
                            {
                                InitializeInnerTableView(true);
                            }

                            // The image column is hidden but kept, so text columns keep their
                            // indexes across mode switches.
                            if (innerDataGridView.Columns.Count > 0)
                                innerDataGridView.Columns[0].Visible = false;

                            DontHandleEvent = false;
                            SetSelectedRows();
                        }
                        else
                        {
                            innerDataGridView.Visible = false;
                            InnerListView.Visible = true;
                            InnerListView.View = View.Details;
                        }
                        break;
                }
            }
        }

        private bool m_isInitializing;
        /// <summary>
        /// True while list entries are being rebuilt in Refresh, RefreshInMainThread,
        /// RefreshContentInInnerListView and AddSingleItem.
        /// </summary>
        public bool Initializing
        {
            get { return m_isInitializing; }
            private set { m_isInitializing = value; }
        }


        /// <summary>
        /// A list that callers can fill. This class only exposes it.
        /// </summary>
        public ArrayList EditColumns
        {
            get { return m_editColumns; }
        }

        /// <summary>
        /// The menu is shared by both inner controls. The getter reads it from the list view.
        /// </summary>
        public new ContextMenu ContextMenu
        {
            get { return InnerListView.ContextMenu; }
            set
            {
                InnerListView.ContextMenu = value;
                innerDataGridView.ContextMenu = value;
            }
        }

        /// <summary>
        /// Read by ViewMode, Refresh and the item refresh methods. When true, Both and Details use
        /// the editable grid; when false they use the list view's Details view.
        /// </summary>
        public bool EditMode { get; set; }

        /// <summary>
        /// Initial selection color. ApplySkinForDataGridView recomputes it from the current
        /// ColorSchema.
        /// </summary>
        private Color m_cellSelectionColor = ColorSchema.GetActiveControlColorWithOpacity(ColorSchema.PanelBackgroundColor, 0.2f);

        public Color CellSelectionColor
        {
            get { return m_cellSelectionColor; }
            set { m_cellSelectionColor = value; }
        }


        private Color bm_rowSelectionColor = ColorSchema.ButtonHoverColor;

        public Color RowSelectionColor
        {
            get { return bm_rowSelectionColor; }
            set { bm_rowSelectionColor = value; }
        }

        /// <summary>
        /// Thumbnail size for the grid's image column. ZoomIn and ZoomOut change it in Both mode,
        /// and SetBothModeImageSize clamps it.
        /// </summary>
        private Size m_imageSizeForBothMode = new Size(60, 60);
        public Size SizeImageOfBothMode
        {
            get { return m_imageSizeForBothMode; }
            set { m_imageSizeForBothMode = value; }
        }

        private bool m_isLastColumnFill = true;
        public bool IsLastColumnFill
        {
            get { return m_isLastColumnFill; }
            set { m_isLastColumnFill = value; }
        }

        /// <summary>
        /// Judged from the list view's large image width only, even in Both mode where zoom changes
        /// m_imageSizeForBothMode.
        /// </summary>
        public bool EnabledZoomIn
        {
            get { return InnerListView.LargeImageList.ImageSize.Width < MaxImageSize.Width; }
        }

        public bool EnabledZoomOut
        {
            get { return InnerListView.LargeImageList.ImageSize.Width > MinImageSize.Width; }
        }

        public bool OverrideZoomingOnMouseWheel { get; set; }

        public event Action ZoomChanged;
        /// <summary>
        /// Grows the thumbnail by ZoomStep in each dimension. For example, with a step of 16,
        /// 100x100 becomes 116x116; 248x248 would become 264 wide and is clamped to MaxImageSize.
        /// Only the width is compared. In Both mode only the stored size changes. ZoomChanged fires
        /// only when the size actually changed, so ZoomIn at the maximum is silent.
        /// </summary>
        public void ZoomIn()
        {
            var current = LargeImgList.ImageSize;
            if (ViewMode == ImageListViewMode.Both)
                current = m_imageSizeForBothMode;

            var newSize = new Size(current.Width + ZoomStep, current.Height + ZoomStep);
            if (newSize.Width > MaxImageSize.Width)
            {
                newSize = MaxImageSize;
            }
            if (ViewMode == ImageListViewMode.Both)
                m_imageSizeForBothMode = newSize;
            else
                SetLargeImageSize(newSize);



            if (current != newSize)
                ZoomChanged?.Invoke();
        }

        /// <summary>
        /// Shrinks the thumbnail by ZoomStep, clamping to MinImageSize when the new width falls
        /// below it. It follows the same Both-mode and ZoomChanged rules as ZoomIn.
        /// </summary>
        public void ZoomOut()
        {
            var current = LargeImgList.ImageSize;
            if (ViewMode == ImageListViewMode.Both)
                current = m_imageSizeForBothMode;

            var newSize = new Size(current.Width - ZoomStep, current.Height - ZoomStep);
            if (newSize.Width < MinImageSize.Width)
            {
                newSize = MinImageSize;
            }

            if (ViewMode == ImageListViewMode.Both)
                m_imageSizeForBothMode = newSize;
            else
                SetLargeImageSize(newSize);

            if (current != newSize)
                ZoomChanged?.Invoke();
        }

        /// <summary>
        /// Rebuilds everything from Items. It stops the loader, recreates every list entry on image
        /// slot 0 (the loading picture), records lardgeImageSize, and then either starts the loader
        /// or builds the grid with placeholder images. Finally it refreshes the custom scrollbars.
        /// </summary>
        public override void Refresh()
        {
            StopThread();

            Initializing = true;
            lastLoadedIndexes.Clear();

            InnerListView.BeginUpdate();
            InnerListView.Items.Clear();

            int chars = GetItemCharactersPerLine(InnerListView.LargeImageList.ImageSize.Width);
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (ImageListViewItem item in Items)
            {
                ListViewItem listViewItem = new ListViewItem(item.GetText(chars), 0);
                listViewItem.Tag = item;
                listViewItem.Group = item.Group;
                listViewItem.ToolTipText = String.IsNullOrEmpty(item.ToolTipText) ? item.Text : item.ToolTipText;
                listViewItem.Selected = item.Selected;
                // Subitem 0 is skipped because a new ListViewItem already owns its text as subitem
                // 0.
                for (int i = 1; i < item.SubItems.Count; i++)
                {
                    listViewItem.SubItems.Add(item.SubItems[i]);
                }

                items.Add(listViewItem);
                // RemoveItem and grid selection sync depend on this back-reference from the source
                // item to its list entry.
                item.RefListViewItem = listViewItem;
            }

            // All entries are added in one AddRange inside BeginUpdate, so the list repaints once
            // instead of once per item.
            InnerListView.Items.AddRange(items.ToArray());
            InnerListView.EndUpdate();
            Initializing = false;

            lardgeImageSize = InnerListView.LargeImageList.ImageSize;

            // && binds tighter than ||, so the loader starts in LargeIcon mode and in Both mode
            // without EditMode. Details mode without EditMode takes neither branch.
            if (ViewMode == ImageListViewMode.LargeIcon || ViewMode == ImageListViewMode.Both && !EditMode)
            {
                if (Items.Count > 0)
                {
                    StartThread();
                }
            }
            else if (EditMode)
            {
                DontHandleEvent = true;
                AllowAccessToConrols = true;
                InitializeInnerTableView(true);
                DontHandleEvent = false;
                SetSelectedItemForBothMode();
                // little hack, to force un-selected row to be repaint
                innerDataGridView.Refresh();

                // In Both mode with EditMode the grid rows start with the loading picture, and the
                // loader then writes real thumbnails into column 0.
                if (ViewMode == ImageListViewMode.Both && Items.Count > 0)
                {
                    StartThread();
                }
            }

            if (IsAdvancedScrollbarActive())
            {
                SetScrollStyles();
                CheckDataScrollChange();
            }
            else
            {
                if (m_cornerPanel.Visible)
                    m_cornerPanel.Visible = false;

                if (m_advancedScrollBar.Visible)
                    m_advancedScrollBar.Visible = false;

                if (m_horizontalScrollBar.Visible)
                    m_horizontalScrollBar.Visible = false;
            }

            Invalidate();
        }

        /// <summary>
        /// Estimates how many characters fit under a thumbnail. When CompensateDpi(1d) yields 1.0,
        /// a width of 100 gives 100 / 5 * 2.5 = 50 characters. The result is passed to
        /// item.GetText.
        /// </summary>
        private int GetItemCharactersPerLine(int width)
        {
            return (int)(width / (5d * Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(1d)) * 2.5);
        }

        /// <summary>
        /// Re-applies the current ColorSchema to the grid. It recomputes both selection colors,
        /// styles the default, row-header and row cell styles using the parent's back color (or the
        /// panel color without a parent), and paints every column header and the top-left header
        /// cell.
        /// </summary>
        public void ApplySkinForDataGridView()
        {
            m_cellSelectionColor = ColorSchema.GetActiveControlColorWithOpacity(ColorSchema.PanelBackgroundColor, 0.2f);
            bm_rowSelectionColor = ColorSchema.ButtonHoverColor;
            innerDataGridView.RowsDefaultCellStyle.SelectionBackColor = CellSelectionColor;

            // Header cell styles set below take effect only when visual styles are disabled for
            // headers.
            innerDataGridView.EnableHeadersVisualStyles = false;

            var backColor = innerDataGridView.Parent?.BackColor ?? ColorSchema.PanelBackgroundColor;

            SetDataGridViewCellStyle(innerDataGridView.DefaultCellStyle, backColor);
            SetDataGridViewCellStyle(innerDataGridView.RowHeadersDefaultCellStyle, backColor);
            SetDataGridViewCellStyle(innerDataGridView.RowsDefaultCellStyle, backColor);

            // The grid's BackgroundColor setter can reject some colors, such as ones with
            // transparency. A failure leaves the old background in place.
            try
            {
                innerDataGridView.BackgroundColor = backColor;
            }
            catch { }

            for (var i = 0; i < innerDataGridView.ColumnCount; i++)
            {
                innerDataGridView.Columns[i].HeaderCell.Style.BackColor = ColorSchema.TabButtonBackColor;
                innerDataGridView.Columns[i].HeaderCell.Style.ForeColor = ColorSchema.FontColor;
            }

            var header = innerDataGridView.TopLeftHeaderCell;
            if (header != null)
            {
                header.Style.BackColor = ColorSchema.TabButtonBackColor;
                header.Style.ForeColor = ColorSchema.FontColor;
            }
        }

        /// <summary>
        /// Gives a cell style the schema font color and the given back color. The selection
        /// background is the active-control tint when UseActiveControlColorForSelectedCell is set;
        /// otherwise it equals the back color, so selected cells look unselected.
        /// </summary>
        private void SetDataGridViewCellStyle(DataGridViewCellStyle cellStyle, Color backColor)
        {
            cellStyle.ForeColor = ColorSchema.FontColor;
            cellStyle.BackColor = backColor;
            if (UseActiveControlColorForSelectedCell == true)
            {
                cellStyle.SelectionBackColor = ColorSchema.GetActiveControlColorWithOpacity(ColorSchema.PanelBackgroundColor, 0.2f);
            }
            else
            {
                cellStyle.SelectionBackColor = backColor;
            }
            cellStyle.SelectionForeColor = ColorSchema.FontColor;
        }

        /// <summary>
        /// Creates the window hook on first use. Reading the list view's Handle creates that handle
        /// if it does not exist yet. Later calls only flip TooltipEnabled.
        /// </summary>
        public void EnableNativeTooltip(bool enabled)
        {
            if (m_tooltipSwitch == null)
            {
                m_tooltipSwitch = new TooltipSwitch(InnerListView);
            }

            m_tooltipSwitch.TooltipEnabled = enabled;
        }

        /// <summary>
        /// Returns null for a negative index. An index past the last column throws from the column
        /// collection.
        /// </summary>
        public DataGridViewColumn GetColumn(int columnIndex)
        {
            if (columnIndex < 0)
                return null;
            return innerDataGridView.Columns[columnIndex];
        }

        /// <summary>
        /// Replaces the columns of both inner controls. The grid gets an image column at 0 followed
        /// by the given columns; the list view gets one header per given column. An empty list
        /// leaves both untouched. Columns are forced to object values and programmatic sorting, so
        /// header clicks do not sort on their own.
        /// </summary>
        public void SetDataGridViewColumns(List<DataGridViewColumn> columns, bool readOnlyImage = false)
        {
            if (columns.Count > 0)
            {
                InnerListView.Columns.Clear();
                innerDataGridView.Columns.Clear();

                DataGridViewImageColumn imageColumn = new DataGridViewImageColumn() { HeaderText = "Image" };

                DataGridViewImageCell imageCell = new DataGridViewImageCell();
                imageColumn.CellTemplate = imageCell;
                imageColumn.ReadOnly = readOnlyImage;
                innerDataGridView.Columns.Add(imageColumn);
                foreach (var column in columns)
                {
                    column.ValueType = typeof(object);
                    column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    if (column.CellTemplate == null)
                    {
                        column.CellTemplate = new DataGridViewTextBoxCell();
                    }
                    innerDataGridView.Columns.Add(column);
                    InnerListView.Columns.Add(column.HeaderText);
                }

                // For example, columns totalling 300 px in a 500 px control let the last column
                // stretch to fill the remaining 200 px. Once the columns are wider than the
                // control, nothing changes.
                if (IsLastColumnFill)
                {
                    int dataGridViewColumnsWidth = 0;
                    foreach (DataGridViewColumn col in innerDataGridView.Columns)
                    {
                        dataGridViewColumnsWidth += col.Width;
                    }

                    if (dataGridViewColumnsWidth < Width)
                    {
                        int imgIndex = innerDataGridView.Columns.Count - 1;
                        innerDataGridView.Columns[imgIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }
                }

                ApplySkinForDataGridView();
            }
        }

        /// <summary>
        /// Sorts numerically when both values parse as int. For example, "9" and "10" give 9 &lt;
        /// 10, whereas text ordering would put "10" first. Other pairs are left unhandled, so the
        /// grid's default comparison applies.
        /// </summary>
        private void InnerDataGritView_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            int val1, val2;
            if (int.TryParse(Convert.ToString(e.CellValue1), out val1) && int.TryParse(Convert.ToString(e.CellValue2), out val2))
            {
                e.SortResult = val1.CompareTo(val2);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Loads the corrupt, not-available and sort-arrow images from the skin and renders the
        /// loading picture at the large image size (200x150 only if no list exists). It then fills
        /// default slots 0 to 3. A missing skin file is rethrown with a message naming this
        /// control.
        /// </summary>
        public void InitStandardImages()
        {
            try
            {
                CorruptImg = Get.SkinManager.GetImageById(@"\ImageListView\corrupted.png");

                var width = 200;
                var height = 150;
                if (m_largeImgList != null)
                {
                    width = m_largeImgList.ImageSize.Width;
                    height = m_largeImgList.ImageSize.Height;
                }

                LoadingImg = Priteza.Framework.Util.ImageUtil.GetTextPicture(new Size(width, height), BackColor, ForeColor, FrameworkStrings.LOADING_STRING, (float)Priteza.Framework.Util.DpiCompensateHelper.GetDpiFactor());
                NAImg = Get.SkinManager.GetImageById(@"\ImageListView\NA_big.jpg");
                AscendingSortedImg = Get.SkinManager.GetImageById(@"\ImageListView\sorted_Asc.bmp");
                DescendingSortedImg = Get.SkinManager.GetImageById(@"\ImageListView\sorted_Desc.bmp");
                m_progressBar.ProgressBarColor = ColorSchema.ActiveControlColor;
            }
            catch (FileNotFoundException)
            {
                throw new FileNotFoundException("Cannot read skin files for ImageListView standard images");
            }
            InitializeDefaultImageList();
        }

        /// <summary>
        /// Regenerates LoadingImg at the current large image size. The picture already stored in
        /// the image list slots is not replaced.
        /// </summary>
        public void RefreshLoadingImage()
        {
            var width = 200;
            var height = 150;
            if (m_largeImgList != null)
            {
                width = m_largeImgList.ImageSize.Width;
                height = m_largeImgList.ImageSize.Height;
            }

            LoadingImg = Priteza.Framework.Util.ImageUtil.GetTextPicture(new Size(width, height), BackColor, ForeColor, FrameworkStrings.LOADING_STRING, (float)Priteza.Framework.Util.DpiCompensateHelper.GetDpiFactor());
        }

        /// <summary>
        /// Returns a new collection on every call. In Both or Details mode with selected grid
        /// cells, it collects the distinct row items of those cells. Otherwise it collects the Tags
        /// of the list view's selected entries. Clearing the returned collection does not change
        /// the selection.
        /// </summary>
        public ImageListViewItemCollection SelectedItems
        {
            get
            {
                ImageListViewItemCollection images = new ImageListViewItemCollection();
                if (ViewMode == ImageListViewMode.Both || ViewMode == ImageListViewMode.Details)
                {
                    if (innerDataGridView.SelectedCells.Count > 0)
                    {
                        foreach (DataGridViewCell cell in innerDataGridView.SelectedCells)
                        {
                            var item = innerDataGridView.Rows[cell.RowIndex].Tag as ImageListViewItem;
                            if (!images.Contains(item))
                                images.Add(item);
                        }

                        return images;
                    }
                }

                if (InnerListView.SelectedItems.Count > 0)
                {
                    foreach (ListViewItem item in InnerListView.SelectedItems)
                    {
                        images.Add(item.Tag as ImageListViewItem);
                    }
                }
                return images;
            }
        }

        /// <summary>
        /// Selects the one list entry whose Tag is the given item (by reference) and scrolls it
        /// into view. Outside LargeIcon it also selects the matching grid rows and makes the first
        /// visible selected cell current.
        /// </summary>
        public void SetSelectedItem(ImageListViewItem ImagelistViewItem)
        {
            InnerListView.SelectedItems.Clear();

            foreach (ListViewItem lvItem in InnerListView.Items)
                if (lvItem.Tag == ImagelistViewItem)
                {
                    lvItem.Selected = true;
                    lvItem.EnsureVisible();
                    break;
                }

            if (ViewMode != ImageListViewMode.LargeIcon)
            {
                innerDataGridView.ClearSelection();
                foreach (DataGridViewRow row in innerDataGridView.Rows)
                {
                    var item = row.Tag as ImageListViewItem;
                    if (item == ImagelistViewItem)
                        row.Selected = true;
                }

                foreach (DataGridViewCell cell in innerDataGridView.SelectedCells)
                {
                    if (cell.Visible)
                    {
                        innerDataGridView.CurrentCell = cell;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Selects every list entry whose Tag appears in the list, scrolling each one into view,
        /// then mirrors the selection onto grid rows outside LargeIcon.
        /// </summary>
        public void SetSelectedItems(List<ImageListViewItem> imageListViewItems)
        {
            InnerListView.SelectedItems.Clear();

            foreach (var imageListViewItem in imageListViewItems)
                foreach (ListViewItem lvItem in InnerListView.Items)
                    if (lvItem.Tag == imageListViewItem)
                    {
                        lvItem.Selected = true;
                        lvItem.EnsureVisible();
                        break;
                    }

            if (ViewMode != ImageListViewMode.LargeIcon)
            {
                innerDataGridView.ClearSelection();
                foreach (DataGridViewRow row in innerDataGridView.Rows)
                {
                    var item = row.Tag as ImageListViewItem;
                    if (imageListViewItems.Contains(item))
                        row.Selected = true;
                }

                foreach (DataGridViewCell cell in innerDataGridView.SelectedCells)
                {
                    if (cell.Visible)
                    {
                        innerDataGridView.CurrentCell = cell;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Selects every list entry. Outside LargeIcon, SetSelectedItemsForDetailsMode then selects
        /// every grid row.
        /// </summary>
        public void SelectAllItems()
        {
            InnerListView.SelectedItems.Clear();

            foreach (var item in InnerListView.Items)
            {
                (item as ListViewItem).Selected = true;
            }

            if (ViewMode != ImageListViewMode.LargeIcon)
            {
                SetSelectedItemsForDetailsMode();
            }
        }

        /// <summary>
        /// Always reads the list view, returning the first selected entry's Tag or null. In grid
        /// modes it is correct only as far as SelectionChanged has mirrored the grid onto the list.
        /// </summary>
        public ImageListViewItem SelectedItem
        {
            get
            {
                if(InnerListView.SelectedItems == null)
                {
                    return null;
                }
                if (InnerListView.SelectedItems.Count == 0)
                {
                    return null;
                }

                return InnerListView.SelectedItems[0].Tag as ImageListViewItem;
            }
        }

        public void SetLargeImageSize(Size size)
        {
            InnerListView.SetLargeImageSize(new Size(size.Width, size.Height));
        }

        /// <summary>
        /// If either side exceeds 256 (DPI compensated), both sides become 256. For example,
        /// 300x100 becomes 256x256 rather than keeping its aspect ratio. Smaller sizes are stored
        /// unchanged.
        /// </summary>
        public void SetBothModeImageSize(Size size)
        {
            if(size.Width > Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(256) || size.Height > Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(256))
            {
                size = new Size(Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(256), Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(256));
            }
            m_imageSizeForBothMode = size;
        }

        /// <summary>
        /// Scrolls the given item into view. In Both mode it makes its grid row the first displayed
        /// row; otherwise it uses the list entry's EnsureVisible. A null item or one with no match
        /// does nothing.
        /// </summary>
        public void EnsureVisible(ImageListViewItem item)
        {
            if (item == null)
            {
                return;
            }

            if(ViewMode == ImageListViewMode.Both)
            {
                foreach (var tmp in innerDataGridView.Rows)
                {
                    var row = tmp as DataGridViewRow;
                    if (row?.Tag == item)
                    {
                        innerDataGridView.FirstDisplayedScrollingRowIndex = row.Index;
                        return;
                    }
                }
            }
            else
            {
                foreach (ListViewItem lvItem in InnerListView.Items)
                {
                    if (lvItem.Tag == item)
                    {
                        lvItem.EnsureVisible();
                        break;
                    }
                }
            }
        }

        public void EnsureVisibleSelected()
        {
                if (ViewMode == ImageListViewMode.Both)
                {
                    if(innerDataGridView.SelectedRows.Count > 0)
                    innerDataGridView.FirstDisplayedScrollingRowIndex = innerDataGridView.SelectedRows[0].Index;
                }
                else
                {
                    if(InnerListView.SelectedItems.Count > 0)
                    InnerListView.SelectedItems[0].EnsureVisible();
                }
        }

        public void ClearSelection()
        {
            if (SelectedItems != null)
            {
                SelectedItems.Clear();
            }

            InnerListView.SelectedItems.Clear();
            InnerListView.ClearSelection();
        }

        /// <summary>
        /// Stops loading, resets the image lists to the four defaults (dropping every thumbnail),
        /// and empties Items and the grid rows. The list view's own entries stay until a refresh;
        /// ClearItems and ClearInnerList also remove those.
        /// </summary>
        public void Clear()
        {
            StopThread();

            lastLoadedIndexes.Clear();
            InitializeDefaultImageList();
            if (Items != null)
            {
                Items.Clear();
            }

            innerDataGridView.Rows.Clear();
            ResumeLoadImages = false;
            AllowLoadedImagesForBothMode = false;
        }

        /// <summary>
        /// Empties Items, the list entries, the selection, the grid rows and the load record. The
        /// image lists keep their thumbnails.
        /// </summary>
        public void ClearInnerList()
        {
            StopThread();

            Items.Clear();
            InnerListView.Items.Clear();

            if (InnerListView.SelectedItems != null)
            {
                InnerListView.SelectedItems.Clear();
            }

            lastLoadedIndexes.Clear();
            innerDataGridView.Rows.Clear();
            ResumeLoadImages = false;
            AllowLoadedImagesForBothMode = false;
        }

        public void ClearItems()
        {
            StopThread();

            lastLoadedIndexes.Clear();
            InitializeDefaultImageList();
            // ListView.Clear removes the columns as well as the items, so the list view's columns
            // must be re-created after this call.
            try
            {
                InnerListView.Clear();
            }
            catch (Exception)
            {
                /* 
                 * bug: System.InvalidOperationException:
                 * Inv¨¢lida cross-thread entra do m¨¦todo LargeImageList_Clear', a partir de um thread diferente daquele que o criou.
                 * Stack de Cha­¢: 
                 * in System.ComponentModel.AmbientProperties.get_LargeImageList() 
                 * in System.ComponentModel.ReflectPropertyDescriptor.GetValue(Object component) 
                 * in System.Windows.Forms.ListView.Clear() 
                 * in Priteza.Framework.Skin.Controls.ImageListView.ClearItems()
                 */
            }

            if (Items != null)
            {
                Items.Clear();
            }

            innerDataGridView.Rows.Clear();
            ResumeLoadImages = false;
            AllowLoadedImagesForBothMode = false;
        }

        /// <summary>
        /// Replaces Items with one entry per *.jpg file directly inside the folder, with the name
        /// after the last backslash and the full path as Tag. It does not refresh the display. It
        /// returns false when the folder is missing or holds no matches.
        /// </summary>
        public bool LoadImagesFromDirrectory(string directoryPath)
        {
            Clear();
            try
            {
                JPGFiles = Directory.GetFiles(directoryPath, "*.jpg");

                for (int i = 0; i < JPGFiles.Length; i++)
                {
                    int index = JPGFiles[i].LastIndexOf(@"\");

                    string name = JPGFiles[i].Substring(index + 1);
                    string path = JPGFiles[i];

                    ImageListViewItem ImagelistViewItem = new ImageListViewItem(name, System.IO.Path.GetFileName(name), path);
                    ImagelistViewItem.Tag = path;
                    Items.Add(ImagelistViewItem);
                }
            }
            catch (DirectoryNotFoundException)
            {
                return false;
            }
            if (JPGFiles.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Re-applies one item's text and subitems. It does nothing while the loader thread is
        /// alive. In list modes it un-records the entry's index and reloads its thumbnail with
        /// force, so the AllowAccessToConrols gate is bypassed. In grid modes it rewrites the
        /// item's row values.
        /// </summary>
        public void RefreshItem(ImageListViewItem item)
        {
            if (m_loadThread != null)
                if (m_loadThread.IsAlive)
                    return;
            if (!EditMode || ViewMode == ImageListViewMode.LargeIcon)
            {
                if (InnerListView.Items == null)
                {
                    return;
                }
                if (InnerListView.Items.Count == 0)
                {
                    return;
                }

                ListViewItem listViewItem = null;
                foreach (ListViewItem lvItem in InnerListView.Items)
                {
                    if (lvItem.Tag == item)
                    {
                        listViewItem = lvItem;
                        break;
                    }
                }
                if (listViewItem == null)
                    return;
                listViewItem.SubItems.Clear();
                listViewItem.Text = item.Text;
                for (int i = 1; i < item.SubItems.Count; i++)
                {
                    listViewItem.SubItems.Add(item.SubItems[i]);
                }

                lastLoadedIndexes.Remove(listViewItem.Index);
                AddInnerListViewItem(listViewItem.Index, true);
                Invalidate();
            }
            else
            {
                if (item.DataGridViewRow == null)
                    return;

                // Grid values are laid out as image, text, then subitems from 1 on. For example, 3
                // subitems give [image, text, sub1, sub2]. Slot 0 stays null outside Both mode.
                object[] values = new object[item.SubItems.Count + 1];
                if (ViewMode == ImageListViewMode.Both)
                {
                    values[0] = Priteza.Framework.Util.ImageUtil.ScaleImage(item.GetImage(), SizeImageOfBothMode, false);
                }

                values[1] = item.Text;
                if (item.SubItems.Count > 0)
                {
                    for (int i = 1; i < item.SubItems.Count; i++)
                    {
                        values[i + 1] = item.SubItems[i].Text;
                    }
                }

                item.DataGridViewRow.SetValues(values);
                innerDataGridView.InvalidateRow(item.DataGridViewRow.Index);
            }
        }

        /// <summary>
        /// Marshals synchronously to the UI thread and points the item's list entry at slot 3, the
        /// second copy of the loading picture. It does nothing before the handle exists or in grid
        /// modes.
        /// </summary>
        public void SetLoadingImage(ImageListViewItem item)
        {
            if(!this.IsHandleCreated)
                return;
            this.Invoke(new Action(() =>
            {
                if (!EditMode || ViewMode == ImageListViewMode.LargeIcon)
                {
                    if (InnerListView.Items == null)
                    {
                        return;
                    }
                    if (InnerListView.Items.Count == 0)
                    {
                        return;
                    }

                    foreach (ListViewItem listViewItem in InnerListView.Items)
                    {
                        if (listViewItem.Tag == item)
                        {
                            listViewItem.ImageIndex = 3;
                            InnerListView.Invalidate();
                            break;
                        }
                    }

                    Invalidate();
                }
            }));
        }

        /// <summary>
        /// Runs synchronously on the UI thread. When the item's entry already uses a loaded
        /// thumbnail (slot above 3), the loading text is painted over that thumbnail and replaces
        /// it in place. An entry still on a default slot is left alone.
        /// </summary>
        public void SetLoadingImageWithPreviewBackground(ImageListViewItem item)
        {
            if (!this.IsHandleCreated)
                return;
            this.Invoke(new Action(() =>
            {
                if (!EditMode || ViewMode == ImageListViewMode.LargeIcon)
                {
                    if (InnerListView.Items == null)
                    {
                        return;
                    }
                    if (InnerListView.Items.Count == 0)
                    {
                        return;
                    }

                    foreach (ListViewItem listViewItem in InnerListView.Items)
                    {
                        if (listViewItem.Tag == item)
                        {
                            if (listViewItem.ImageIndex <= 3)
                                break;
                            Image img = Priteza.Framework.Util.ImageUtil.GetTextPicture(InnerListView.LargeImageList.Images[listViewItem.ImageIndex], ColorSchema.FontColor, FrameworkStrings.LOADING_STRING, (float)Priteza.Framework.Util.DpiCompensateHelper.GetDpiFactor());
                            InnerListView.LargeImageList.Images[listViewItem.ImageIndex] = img;
                            InnerListView.Invalidate();
                            break;
                        }
                        else
                        {
                            RefreshLoadingImage();
                        }
                    }

                    Invalidate();
                }
            }));
        }

        /// <summary>
        /// Like RefreshItem, but while the loader is alive it proceeds only when forced. It reports
        /// whether anything was refreshed: false for an empty list, a missing grid row, or a row no
        /// longer in the grid (Index -1). dontHandleEvent keeps the value-change handler quiet
        /// during SetValues and then restores the previous flag.
        /// </summary>
        public bool RefreshSingleItem(ImageListViewItem item, bool forced = false, bool dontHandleEvent = false)
        {
            if (m_loadThread != null)
                if (m_loadThread.IsAlive)
                    if (!forced)
                        return false;

            if (!EditMode || ViewMode == ImageListViewMode.LargeIcon)
            {
                if (InnerListView.Items == null)
                {
                    return false;
                }
                if (InnerListView.Items.Count == 0)
                {
                    return false;
                }

                foreach (ListViewItem listItem in InnerListView.Items)
                    if (listItem.Tag == item)
                    {
                        listItem.SubItems.Clear();
                        listItem.Text = item.Text;
                        for (int i = 1; i < item.SubItems.Count; i++)
                        {
                            listItem.SubItems.Add(item.SubItems[i]);
                        }

                        lastLoadedIndexes.Remove(listItem.Index);
                        AddInnerListViewItem(listItem.Index, forced);

                        InnerListView.Invalidate();
                        break;
                    }

                Invalidate();
            }
            else
            {
                if (item.DataGridViewRow == null)
                {
                    return false;
                }

                object[] values = new object[item.SubItems.Count + 1];
                if (ViewMode == ImageListViewMode.Both)
                {
                    values[0] = Priteza.Framework.Util.ImageUtil.ScaleImage(item.GetImage(), SizeImageOfBothMode, false);
                }

                values[1] = item.Text;
                if (item.SubItems.Count > 0)
                {
                    for (int i = 1; i < item.SubItems.Count; i++)
                    {
                        values[i + 1] = item.SubItems[i].Text;
                    }
                }
                var prevState = DontHandleEvent;
                if (dontHandleEvent)
                {
                    DontHandleEvent = true;
                }
                item.DataGridViewRow.SetValues(values);
                DontHandleEvent = prevState;
                if (item.DataGridViewRow.Index == -1)
                    return false;
                innerDataGridView.InvalidateRow(item.DataGridViewRow.Index);
            }

            return true;
        }

        /// <summary>
        /// True when no thread registered in listViewMakedAsync is still alive. A registered thread
        /// that has not started counts as stopped.
        /// </summary>
        public bool IsStopedLoading()
        {
            lock (listViewMakedAsync.SyncRoot)
            {
                foreach (DictionaryEntry entry in listViewMakedAsync)
                {
                    Thread tmpThread = entry.Key as Thread;
                    if (tmpThread != null)
                        if (tmpThread.IsAlive)
                            return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Requests a cooperative stop without waiting for the thread. It clears the current
        /// thread's run flag, disables UI access, resets the progress bar, and drops entries for
        /// threads that are already dead. Live threads remove their own entry when
        /// MakeLoadingWorker ends. Any exception is discarded.
        /// </summary>
        public void StopThread()
        {
            try
            {
                AllowAccessToConrols = false;

                if (m_loadThread != null)
                {
                    listViewMakedAsync[m_loadThread] = false;
                }
                IsRunning = false;
                m_progressBar.Visible = false;
                m_progressBar.Value = 0;
                List<Thread> threadKey = new List<Thread>();

                // Iterates over a copy because entries are removed afterwards, and because the
                // worker may remove its own entry at the same moment.
                foreach (DictionaryEntry item in new Hashtable(listViewMakedAsync))
                {
                    Thread tmpThread = item.Key as Thread;
                    if (tmpThread != null)
                        if (!tmpThread.IsAlive)
                        {
                            threadKey.Add(tmpThread);
                        }
                }

                foreach (var item in threadKey)
                {
                    listViewMakedAsync.Remove(item);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Re-enters itself on the UI thread through Invoke when called from another thread. An
        /// index at or past the item count is ignored.
        /// </summary>
        public void SetSelectedIndex(int index)
        {
            if (InnerListView.InvokeRequired)
            {
                LVSetIndexDelegate setIndex = new LVSetIndexDelegate(SetSelectedIndex);
                InnerListView.Invoke(setIndex, index);
            }
            else
            {

                if (InnerListView.Items.Count > index)
                {
                    InnerListView.Items[index].Selected = true;
                }
            }
        }

        /// <summary>
        /// Requires item.RefListViewItem, which the build methods set. It removes the item from the
        /// list view, its grid row (if any) and Items, and un-records the entry's index.
        /// </summary>
        public void RemoveItem(ImageListViewItem item)
        {
            lastLoadedIndexes.Remove(item.RefListViewItem.Index);
            InnerListView.Items.Remove(item.RefListViewItem);
            InnerListView.SelectedItems.Clear();
            var toRemove = innerDataGridView.Rows.Cast<DataGridViewRow>().FirstOrDefault(a => a.Tag == item);
            if (toRemove != null)
            {
                innerDataGridView.Rows.Remove(toRemove);
            }
            Items.Remove(item);
        }

        public void BeginUpdate()
        {
            InnerListView.BeginUpdate();
        }

        public void EndUpdate()
        {
            InnerListView.EndUpdate();
        }

        public void EndEdit()
        {
            innerDataGridView.EndEdit();
        }

        public void SetIconSpacing(int x, int y)
        {
            InnerListView.SetIconSpacing(x, y);
        }

        public void SetGridlinesVisibility(bool isVisible)
        {
            innerDataGridView.CellBorderStyle = isVisible ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;
        }

        public void SetRowHeadersVisibility(bool isVisible)
        {
            innerDataGridView.RowHeadersVisible = isVisible;
        }

        public void SetColumnHeadersVisibility(bool isVisible)
        {
            innerDataGridView.ColumnHeadersVisible = isVisible;
        }

        public void SetGridColor(Color color)
        {
            innerDataGridView.GridColor = color;
        }

        /// <summary>
        /// Sets up the hidden bottom progress bar and configures the grid: its docking, every grid
        /// event handler, and adding both controls to this control. It runs first in the
        /// constructor, so the grid exists before the list view is created.
        /// </summary>
        private void InitProgressBar()
        {
            m_progressBar = new AdvancedProgressBar();

            this.SuspendLayout();
            m_progressBar.Dock = DockStyle.Bottom;
            m_progressBar.Location = new System.Drawing.Point(0, 174);
            m_progressBar.Name = "m_progressBar";
            m_progressBar.Size = new System.Drawing.Size(216, 6);
            m_progressBar.Step = 1;
            m_progressBar.TabIndex = 22;
            m_progressBar.Visible = false;
            m_progressBar.UseColorSchema = true;


            innerDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            innerDataGridView.Dock = DockStyle.Fill;
            innerDataGridView.Location = new System.Drawing.Point(0, 0);
            innerDataGridView.Name = "InnerDataGridView";
            innerDataGridView.Size = new System.Drawing.Size(292, 266);

            innerDataGridView.SelectionChanged += InnerDataGritView_SelectionChanged;
            innerDataGridView.CellValueChanged += InnerDataGritView_ChangeValue;
            innerDataGridView.ColumnHeaderMouseClick += InnerDataGritView_ColumnHeaderMouseClick;
            innerDataGridView.MouseClick += InnerDataGritView_MouseClick;
            innerDataGridView.MouseDoubleClick += InnerDataGridView_MouseDoubleClick;
            innerDataGridView.CellMouseDoubleClick += InnerDataGritView_CellMouseDoubleClick;
            innerDataGridView.DataError += innerDataGridView_DataError;
            innerDataGridView.SortCompare += InnerDataGritView_SortCompare;
            innerDataGridView.RowPostPaint += innerDataGridView_RowPostPaint;
            innerDataGridView.CellMouseMove += innerDataGridView_CellMouseMove;
            innerDataGridView.MouseLeave += innerDataGridView_MouseLeave;
            m_innerTableView.OnActionButtonMouseMove += innerDataGridView_ActionButtonMouseMove;
            innerDataGridView.PreviewKeyDown += innerDataGridView_PreviewKeyDown;
            m_innerTableView.OnActionButtonClick += innerDataGridView_ActionButtonClick;
            innerDataGridView.DragOver += InnerListView_DragOver;
            innerDataGridView.DragEnter += InnerListView_DragEnter;
            innerDataGridView.DragDrop += InnerListView_DragDrop;
            innerDataGridView.MouseDown += InnerDataGridView_MouseDown;
            innerDataGridView.TabIndex = 0;

            this.Controls.Add(m_progressBar);
            this.Controls.Add(innerDataGridView);
            this.Name = "ImageListView";
            this.Size = new System.Drawing.Size(216, 186);


            this.ResumeLayout(false);
        }
        /// <summary>
        /// A click that the grid flagged as an action-button click is reported to callers as
        /// DoubleClick.
        /// </summary>
        private void innerDataGridView_ActionButtonClick()
        {
            OnDoubleClick(this, new EventArgs());
        }

        public void SetShowCellToolTips(bool showCellToolTips)
        {
            innerDataGridView.ShowCellToolTips = showCellToolTips;
        }

        /// <summary>
        /// Grid that wraps mouse-move and click arguments in ActionButtonClickEventArgs, so cell
        /// code can flag action-button hits, and tracks the hovered row to toggle IsMouseEnter on
        /// BaseGridViewCell cells for hover painting.
        /// </summary>
        protected class DropDownDataGridView : DataGridView
        {
            private int lastSelCellColumn;
            private int lastSelCellRow;

            public DropDownDataGridView()
            {
                SetStyle(ControlStyles.DoubleBuffer, true);
            }

            protected override void OnCellMouseMove(DataGridViewCellMouseEventArgs e)
            {
                // The wrapper is created with the flag false before base processing, so handlers
                // and cells see the same object and any flag set during processing reaches
                // OnActionButtonMouseMove.
                e = new ActionButtonClickEventArgs(e, false);
                base.OnCellMouseMove(e);

                if (OnActionButtonMouseMove != null)
                    OnActionButtonMouseMove(e as ActionButtonClickEventArgs);

                lastSelCellColumn = e.ColumnIndex;
                lastSelCellRow = e.RowIndex;

                if (lastSelCellRow == -1 || lastSelCellColumn == -1)
                    return;


                // Every BaseGridViewCell in the hovered row is marked, not only the hovered cell,
                // and each is invalidated only when its state actually changes.
                if (Columns.Count > lastSelCellColumn && Rows.Count > lastSelCellRow)
                {
                    foreach (var cell in Rows[lastSelCellRow].Cells)
                    {
                        if (cell is BaseGridViewCell control)
                        {
                            if (!control.IsMouseEnter)
                            {
                                control.IsMouseEnter = true;
                                InvalidateCell(control);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Clears the hover state of the last hovered row's cells. Leaving one cell for another
            /// cell of the same row raises this event too, so the hit test keeps the row lit in
            /// that case.
            /// </summary>
            protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
            {
                base.OnCellMouseLeave(e);

                if (lastSelCellRow == -1 || lastSelCellColumn == -1)
                    return;
                //needed to control the actions when move the cursor out of a cell and between a multicell control 
                var point = PointToClient(Control.MousePosition);
                if (HitTest(point.X, point.Y).RowIndex == lastSelCellRow)
                    return;

                if (Rows.Count > lastSelCellRow)
                {
                    foreach (var cell in Rows[lastSelCellRow].Cells)
                    {
                        if (cell is BaseGridViewCell control)
                        {
                            if (control.IsMouseEnter)
                            {
                                control.IsMouseEnter = false;
                                InvalidateCell(control);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Leaving the whole grid clears only the last hovered cell's flag, not the rest of its
            /// row.
            /// </summary>
            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);

                if (lastSelCellRow == -1 || lastSelCellColumn == -1)
                    return;

                if (Columns.Count > lastSelCellColumn && Rows.Count > lastSelCellRow)
                {
                    if (Rows[lastSelCellRow].Cells[lastSelCellColumn] is BaseGridViewCell control)
                    {
                        if (control.IsMouseEnter)
                        {
                            control.IsMouseEnter = false;
                            InvalidateCell(control);
                        }
                    }
                }
            }

            public delegate void MouseMoveActionButtonEventHandler(ActionButtonClickEventArgs e);

            public event MouseMoveActionButtonEventHandler OnActionButtonMouseMove;

            public event Action OnActionButtonClick;

            protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
            {
                e = new ActionButtonClickEventArgs(e, false);
                // ClickActionButton is read after base processing, so only a flag set during the
                // click turns it into OnActionButtonClick.
                base.OnCellMouseClick(e);
                if ((e as ActionButtonClickEventArgs).ClickActionButton)
                    OnActionButtonClick?.Invoke();

            }
        }

        /// <summary>
        /// Subclasses the list view window. While TooltipEnabled is false it swallows WM_NOTIFY
        /// messages carrying TTN_NEEDTEXTW, so the native tooltip receives no text and shows
        /// nothing. All other messages pass through.
        /// </summary>
        private class TooltipSwitch : NativeWindow
        {
            private const int WM_NOTIFY = 0x4E;
            private const int TTN_FIRST = -520;
            private const int TTN_NEEDTEXTW = -530;

            private ListView m_listView;

            public bool TooltipEnabled { get; set; }

            public TooltipSwitch(ListView listView)
            {
                m_listView = listView;
                AssignHandle(listView.Handle);
            }

            protected override void WndProc(ref Message m)
            {
                // The notification header is read only for WM_NOTIFY, and only while tooltips are
                // disabled, so enabled tooltips cost nothing extra.
                if (m.Msg == WM_NOTIFY && !TooltipEnabled && ((NMHDR)m.GetLParam(typeof(NMHDR))).code == TTN_NEEDTEXTW)
                {
                    return;
                }
                base.WndProc(ref m);
            }

            /// <summary>
            /// Mirror of the Win32 NMHDR header. The code field sits after two pointer-sized
            /// fields, so their types must stay IntPtr for the offset to match on both 32- and
            /// 64-bit.
            /// </summary>
            internal struct NMHDR
            {
                public IntPtr hwndFrom;
                public IntPtr idFrom;
                public int code;
            }
        }

        /// <summary>
        /// Starts a drag when the left button moves outside the drag rectangle set by the last
        /// mouse-down, unless the move is over an action button. An empty rectangle means the press
        /// missed every cell, so no drag starts.
        /// </summary>
        void innerDataGridView_ActionButtonMouseMove(ActionButtonClickEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (!e.ClickActionButton)
                {
                    if (parentDrapOnButton != Rectangle.Empty && !parentDrapOnButton.Contains(e.X, e.Y))
                        InnerListView_ItemDrag(this, new ItemDragEventArgs(e.Button));
                }
            }
        }

        /// <summary>
        /// On press over a cell with a value, stores a drag rectangle of SystemInformation.DragSize
        /// centred on the cursor. For example, a 4x4 drag size at (100,50) gives (98,48,4,4). A
        /// right press then selects the displayed row under the cursor unless it is already
        /// selected.
        /// </summary>
        private void InnerDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            var hitTest = innerDataGridView.HitTest(e.X, e.Y);

            if (hitTest.RowIndex != -1 && hitTest.ColumnIndex != -1)
            {
                if (innerDataGridView.Rows[hitTest.RowIndex].Cells[hitTest.ColumnIndex].Value != null)
                {
                    Size dragSize = SystemInformation.DragSize;
                    parentDrapOnButton = new Rectangle(new System.Drawing.Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
                }
            }
            else
            {
                parentDrapOnButton = Rectangle.Empty;
            }

            if (e.Button == MouseButtons.Right)
            {
                foreach (DataGridViewRow row in innerDataGridView.Rows)
                {
                    if (row.Displayed)
                    {
                        Rectangle rect = innerDataGridView.GetRowDisplayRectangle(row.Index, true);
                        if (rect.Top <= e.Y && rect.Bottom >= e.Y && e.X <= rect.Right)
                        {
                            if (isSelectedRow(row)) return;
                            innerDataGridView.ClearSelection();
                            row.Selected = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A row counts as selected when the row itself is selected or when any of its cells is.
        /// This matters because RowHeaderSelect also allows plain cell selection.
        /// </summary>
        private bool isSelectedRow(DataGridViewRow row)
        {
            if (row.Selected) return true;
            foreach (DataGridViewCell item in row.Cells)
            {
                if (item.Selected)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Leaving the grid repaints the last hovered row without its hover border and forgets it.
        /// </summary>
        private void innerDataGridView_MouseLeave(object sender, EventArgs e)
        {
            InvalidateRowForActionButton(lastSelRowForActionButton);
            lastSelRowForActionButton = -1;
        }

        /// <summary>
        /// Row index that RowPostPaint outlines as hovered, or -1 for none.
        /// </summary>
        int lastSelRowForActionButton = -1;

        /// <summary>
        /// Only a change of row triggers repainting. The old row is invalidated to drop its border
        /// and the new row to draw one.
        /// </summary>
        private void innerDataGridView_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (lastSelRowForActionButton != e.RowIndex)
            {
                InvalidateRowForActionButton(lastSelRowForActionButton);
                lastSelRowForActionButton = e.RowIndex;
                InvalidateRowForActionButton(lastSelRowForActionButton);
            }
        }

        /// <summary>
        /// Ignores -1 and indexes past the last row, which can happen after rows have been removed.
        /// </summary>
        private void InvalidateRowForActionButton(int rowIndex)
        {
            if (rowIndex < 0)
                return;
            if (innerDataGridView.RowCount <= rowIndex)
                return;
            innerDataGridView.InvalidateRow(rowIndex);
        }

        /// <summary>
        /// Draws a row outline after the row is painted. The width covers the row headers and the
        /// visible columns; for example, headers 35 plus columns 200 and 100 give 335, and the
        /// rectangle is inset by 2 px. Selected rows get a DPI-scaled active-color frame, and the
        /// hovered row gets a thin hover border.
        /// </summary>
        private void innerDataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            int width = 0;
            if (innerDataGridView.RowHeadersVisible)
            {
                width += innerDataGridView.RowHeadersWidth;
            }
            foreach (DataGridViewColumn column in innerDataGridView.Columns)
            {
                if (column.Visible == true)
                {
                    width += column.Width;
                }
            }

            Rectangle lastShowRowRectangle = new Rectangle(e.RowBounds.X + 2,
                e.RowBounds.Y + 2,
                width - 4,
                e.RowBounds.Height - 4);
            if (isRowSelected(e.RowIndex))
            {
                int offset = innerDataGridView.HorizontalScrollingOffset;

                // When the grid is scrolled horizontally (offset not 0), the frame is pushed 5 px
                // left so its left edge falls off-screen. When more content lies to the right, it
                // grows 5 px so the right edge also falls outside. For example, width 500, row
                // width 400 and offset 0 grow only the right side.
                bool isWidthScroll = (offset == 0);
                bool isWidthEnd = width - e.RowBounds.Width - offset <= 0;

                if (!isWidthScroll)
                {
                    lastShowRowRectangle.X -= 5;
                    lastShowRowRectangle.Width += 5;
                }
                if (!isWidthEnd)
                {
                    lastShowRowRectangle.Width += 5;
                }

                using (Pen p = new Pen(ColorSchema.ActiveControlColor, DpiCompensateHelper.CompensateDpi(2)))
                {
                    e.Graphics.DrawRectangle(p, lastShowRowRectangle);
                }
            }
            else if (lastSelRowForActionButton == e.RowIndex)
            {
                Rectangle rect = new Rectangle(e.RowBounds.X + 1,
                    e.RowBounds.Y + 1,
                    width - 2,
                    e.RowBounds.Height - 2);
                ControlPaint.DrawBorder(e.Graphics, rect, ColorSchema.ListViewHoverColor, ButtonBorderStyle.Solid);
            }
        }

        /// <summary>
        /// True when the row is in SelectedRows or any selected cell lies in it, so partly selected
        /// rows are framed as well.
        /// </summary>
        private bool isRowSelected(int rowIndex)
        {
            foreach (DataGridViewRow row in innerDataGridView.SelectedRows)
            {
                if (row.Index == rowIndex)
                {
                    return true;
                }
            }
            foreach (DataGridViewCell cell in innerDataGridView.SelectedCells)
            {
                if (cell.RowIndex == rowIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates the list view filling the control, subscribes every forwarding handler, and
        /// brings it in front of the grid. The image lists are attached after layout resumes. Click
        /// and double-click go straight to this control's events.
        /// </summary>
        private void InitializeInnerListView()
        {
            this.SuspendLayout();
            InnerListView = new ListViewEx();
            InnerListView.Dock = DockStyle.Fill;
            InnerListView.Location = new System.Drawing.Point(0, 0);
            InnerListView.HideSelection = false;
            InnerListView.Name = "InnerListView";
            InnerListView.Size = new System.Drawing.Size(360, 360);
            InnerListView.TabIndex = 0;
            InnerListView.ColumnClick += InnerListView_ColumnClick;
            InnerListView.SelectedIndexChanged += InnerListView_SelectedIndexChanged;
            InnerListView.ItemSelectionChanged += InnerListView_ItemSelectionChanged;
            InnerListView.ItemDrag += InnerListView_ItemDrag;

            InnerListView.DragOver += InnerListView_DragOver;
            InnerListView.DragEnter += InnerListView_DragEnter;
            InnerListView.DragDrop += InnerListView_DragDrop;
            InnerListView.Scroll += InnerListView_Scroll;
            InnerListView.MouseWheel += InnerListView_MouseWheel;
            InnerListView.MouseUp += InnerListView_MouseUp;
            InnerListView.MouseDown += InnerListView_MouseDown;
            InnerListView.ItemMouseHover += InnerListView_ItemMouseHover;
            InnerListView.MouseMove += InnerListView_MouseMove;
            InnerListView.MouseLeave += InnerListView_MouseLeave;
            InnerListView.MouseEnter += InnerListView_MouseEnter;
            InnerListView.NonclientAreaMouseLeave += InnerListView_NonclientAreaMouseLeave;
            Controls.Add(InnerListView);
            Name = "ImageListView";
            Size = new System.Drawing.Size(360, 360);
            InnerListView.BringToFront();
            this.ResumeLayout(false);
            InnerListView.LargeImageList = LargeImgList;
            InnerListView.SmallImageList = SmallImgList;
            InnerListView.DoubleClick += OnDoubleClick;
            InnerListView.Click += OnClick;
            InnerListView.KeyDown += InnerListView_KeyDown;
        }



        /// <summary>
        /// When a list entry's Tag is itself a ListViewItem, its Selected state is kept equal to
        /// the visible entry's. Refresh reads item.Selected when it rebuilds.
        /// </summary>
        private void InnerListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ListViewItem lastSelectedItem = (e.Item?.Tag as ListViewItem);
            if (lastSelectedItem != null)
                lastSelectedItem.Selected = e.Item.Selected;
        }

        /// <summary>
        /// Fills both image lists with slots 0 loading, 1 corrupt, 2 not available and 3 loading.
        /// Every thumbnail is appended after these, so an ImageIndex of 3 or less means a default
        /// picture. All previously added thumbnails are dropped.
        /// </summary>
        private void InitializeDefaultImageList()
        {
            LargeImgList.Images.Clear();
            LargeImgList.Images.Add(LoadingImg);
            LargeImgList.Images.Add(CorruptImg);
            LargeImgList.Images.Add(NAImg);
            LargeImgList.Images.Add(LoadingImg);

            SmallImgList.Images.Clear();
            SmallImgList.Images.Add(LoadingImg);
            SmallImgList.Images.Add(CorruptImg);
            SmallImgList.Images.Add(NAImg);
            SmallImgList.Images.Add(LoadingImg);

            InnerListView.SetDefaultIconSpacing();
        }

        private void SetIsRunning(bool isRunning)
        {
            IsRunning = isRunning;
        }

        /// <summary>
        /// Starts a new background loader thread without stopping the previous one; callers that
        /// need that call StopThread first. The run flag is registered before Start because
        /// MakeWork unboxes listViewMakedAsync[Thread.CurrentThread] and would fail on a missing
        /// entry. As a background thread, it does not keep the process alive.
        /// </summary>
        private void StartThread()
        {
            m_loadThread = new Thread(MakeLoadingWorker);
            m_loadThread.Name = (m_threadControlerCount).ToString();
            m_threadControlerCount++;
            SetIsRunning(true);
            listViewMakedAsync.Add(m_loadThread, true);
            AllowAccessToConrols = true;
            m_loadThread.IsBackground = true;
            m_loadThread.Start();
        }

        /// <summary>
        /// Rebuilds list entries from the grid, in grid row order, reading each item from the row's
        /// last cell value. Rows whose last cell holds no ImageListViewItem are skipped. Each entry
        /// keeps the item's existing ImageIndex, so thumbnails already loaded are reused.
        /// </summary>
        private void RefreshContentInInnerListView()
        {
            Initializing = true;
            InnerListView.BeginUpdate();
            InnerListView.Items.Clear();
            int chars = GetItemCharactersPerLine(InnerListView.LargeImageList.ImageSize.Width);
            foreach (DataGridViewRow row in innerDataGridView.Rows)
            {
                ImageListViewItem item = row.Cells[row.Cells.Count - 1].Value as ImageListViewItem;
                if (item != null)
                {
                    ListViewItem listViewItem = new ListViewItem(item.GetText(chars), 0);
                    listViewItem.Tag = item;
                    listViewItem.Group = item.Group;
                    listViewItem.ToolTipText = String.IsNullOrEmpty(item.ToolTipText) ? item.Text : item.ToolTipText;
                    listViewItem.ImageIndex = item.ImageIndex;
                    listViewItem.Selected = item.Selected;
                    for (int i = 1; i < item.SubItems.Count; i++)
                    {
                        listViewItem.SubItems.Add(item.SubItems[i]);
                    }
                    InnerListView.Items.Add(listViewItem);
                }
            }
            InnerListView.EndUpdate();
            Initializing = false;
        }

        /// <summary>
        /// Restarts loading only when no loader is running and thumbnails are missing. The last
        /// recorded index is dropped first, so that item is loaded again, and ResumeLoadImages
        /// keeps the rest of the record.
        /// </summary>
        public void ResumeLoadListViewImages()
        {
            if (!IsRunning)
                if (Items.Count > 0)
                    if (lastLoadedIndexes.Count != Items.Count)
                    {
                        AllowAccessToConrols = true;
                        ResumeLoadImages = true;
                        if (lastLoadedIndexes.Count > 0)
                            lastLoadedIndexes.RemoveAt(lastLoadedIndexes.Count - 1);

                        StartThread();
                    }
        }

        /// <summary>
        /// Puts the item's list entry back on slot 0, the loading picture, and repaints. It does
        /// nothing in grid modes.
        /// </summary>
        private void SetInnerListViewItemLoading(ImageListViewItem item)
        {
            if (!EditMode || ViewMode == ImageListViewMode.LargeIcon)
            {
                if (InnerListView.Items == null)
                {
                    return;
                }
                if (InnerListView.Items.Count == 0)
                {
                    return;
                }

                foreach (ListViewItem lvItem in InnerListView.Items)
                {
                    if (lvItem.Tag == item)
                    {
                        lvItem.ImageIndex = 0;
                        InnerListView.Invalidate();
                        break;
                    }
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Same overlay as SetLoadingImageWithPreviewBackground but without marshaling, so it must
        /// be called on the UI thread.
        /// </summary>
        private void RemoveLoadingPreviewAtInnerListViewItem(ImageListViewItem item)
        {
            if (!EditMode || ViewMode == ImageListViewMode.LargeIcon)
            {
                if (InnerListView.Items == null)
                {
                    return;
                }
                if (InnerListView.Items.Count == 0)
                {
                    return;
                }

                foreach (ListViewItem lvItem in InnerListView.Items)
                {
                    if (lvItem.Tag == item)
                    {
                        if (lvItem.ImageIndex <= 3)
                            break;
                        Image img = Priteza.Framework.Util.ImageUtil.GetTextPicture(InnerListView.LargeImageList.Images[lvItem.ImageIndex], ColorSchema.FontColor, FrameworkStrings.LOADING_STRING, (float)Priteza.Framework.Util.DpiCompensateHelper.GetDpiFactor());
                        InnerListView.LargeImageList.Images[lvItem.ImageIndex] = img;
                        InnerListView.Invalidate();
                        break;
                    }
                    else
                    {
                        RefreshLoadingImage();
                    }
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Thread body. The lock makes a restarted loader wait for the previous one. Exceptions
        /// from the load are discarded. The finally block always clears the tag snapshot and
        /// unregisters this thread. ImagesLoaded is raised on this background thread after the lock
        /// is released, also when loading stopped early, so handlers must marshal to the UI
        /// themselves.
        /// </summary>
        private void MakeLoadingWorker()
        {
            lock (lomaylomay)
            {
                try
                {
                    MakeWork();
                }
                catch (Exception)
                {
                }
                finally
                {
                    listViewIndexWithTags.Clear();
                    lock (listViewMakedAsync.SyncRoot)
                    {
                        listViewMakedAsync.Remove(Thread.CurrentThread);
                    }
                }
            }
            ImagesLoaded?.Invoke(this, new EventArgs());
        }

        public event EventHandler ImagesLoaded;

        /// <summary>
        /// Loads thumbnails one at a time, favouring visible entries. Each outer pass first walks
        /// the visible indexes and stops after the first image it produces. Only when no visible
        /// entry needs work does it walk every index, again stopping after one image. For example,
        /// with 10 items and 3 to 5 visible, it loads 3, 4 and 5, then 0, 1, 2, 6 and so on. It
        /// returns as soon as the list's item count changes.
        /// </summary>
        private void MakeWork()
        {

            // Takes a fresh visible range and tag snapshot on the UI thread before any index is
            // read.
            LoadSchema();
            if (!ResumeLoadImages)
            {
                lastLoadedIndexes.Clear();
            }
            else
            {
                ResumeLoadImages = false;
            }


            bool cicleBreak = false;
            // The count is fixed at start. Any later change in the list's item count ends this
            // run, since the indexes would no longer match their entries.
            var initialCount = InnerListView.Items.Count;
            while (lastLoadedIndexes.Count < Items.Count && (bool)listViewMakedAsync[Thread.CurrentThread] && IsRunning)
            {
                if (!IsRunning)
                    break;
                if (InnerListView.Items.Count != initialCount)
                    return;
                for (int i = 0; i < initialCount; i++)
                {
                    if (!(bool)listViewMakedAsync[Thread.CurrentThread])
                        break;
                    if (InnerListView.Items.Count != initialCount)
                        return;
                    if (IsAbleAccessToMainThread(i))
                    {

                        if (!AddInnerListViewItem(i))
                        {
                            cicleBreak = true;
                            break;
                        }
                    }
                }

                if (!(bool)listViewMakedAsync[Thread.CurrentThread])
                    break;
                if (cicleBreak)
                {
                    cicleBreak = false;
                }
                else
                {
                    for (int i = 0; i < initialCount; i++)
                    {
                        if (InnerListView.Items.Count != initialCount)
                            return;
                        if (AddInnerListViewItem(i))
                        {
                            if (!(bool)listViewMakedAsync[Thread.CurrentThread])
                                break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Produces and posts one thumbnail unless the index is already recorded. It returns false
        /// after handing an image to AddImageToInnerListView (and for index -1). It returns true
        /// when there was nothing to do: the index was already loaded, no tag was available, or
        /// loading threw. MakeWork relies on this to count one image per pass.
        /// </summary>
        private bool AddInnerListViewItem(int index, bool forced = false)
        {
            if (index == -1)
                return false;

            if (!lastLoadedIndexes.Contains(index))
            {
                try
                {
                    Image img;
                    bool needDefault = false;
                    try
                    {
                        //Just for BothMode, the success was not good, maybe there is a better solution. 
                        if (ViewMode == ImageListViewMode.Both)
                        {
                            System.Threading.Thread.Sleep(10);
                        }
                        // Passing forced lets RefreshItem and RefreshSingleItem read the tag even
                        // while AllowAccessToConrols is false.
                        object tag = GetItemTag(index, forced);
                        if (tag == null)
                        {
                            return true;
                        }
                        ImageListViewItem item = (ImageListViewItem)tag;
                        lock (m_imageLock)
                        {
                            img = item.GetImage();
                        }
                        if (img != null)
                        {
                            if (ViewMode == ImageListViewMode.Both)
                            {
                                img = Priteza.Framework.Util.ImageUtil.FitImageToScale(img, m_imageSizeForBothMode, BackColor, InterpolationMode.HighQualityBilinear, false);
                            }
                            else
                            {
                                img = Priteza.Framework.Util.ImageUtil.FitImageToScale(img, lardgeImageSize, BackColor, InterpolationMode.HighQualityBilinear, false);
                            }

                            // The overlay is drawn after scaling, onto the thumbnail itself, so
                            // GetLocation is in thumbnail coordinates.
                            if (item is IListViewItemWithImage listViewItemWithImage2 && listViewItemWithImage2.PaintAdditionalImage())
                            {
                                using (Graphics g = Graphics.FromImage(img))
                                {
                                    g.DrawImage(listViewItemWithImage2.GetAdditionalImage(), listViewItemWithImage2.GetLocation());
                                }
                            }
                        }
                    }
                    catch (FileNotFoundException)
                    {
                        // A missing file shows the not-available picture, and an undecodable one
                        // shows the corrupt picture. A null image is also treated as corrupt
                        // below.
                        img = NAImg;
                        needDefault = true;
                    }
                    catch (Priteza.Framework.Util.ImageUtil.ImageDecoderException)
                    {
                        img = CorruptImg;
                        needDefault = true;
                    }

                    if (img == null)
                    {
                        img = CorruptImg;
                        needDefault = true;
                    }

                    // Default pictures are scaled to the same target size as thumbnails, so every
                    // slot in a list has the same dimensions.
                    if (needDefault)
                    {
                        if (ViewMode == ImageListViewMode.Both)
                        {
                            img = Priteza.Framework.Util.ImageUtil.FitImageToScale(img, m_imageSizeForBothMode, BackColor, InterpolationMode.HighQualityBilinear, false);
                        }
                        else
                        {
                            img = Priteza.Framework.Util.ImageUtil.FitImageToScale(img, lardgeImageSize, BackColor, InterpolationMode.HighQualityBilinear, false);
                        }
                    }

                    // The index is recorded before posting, so the progress update that runs on
                    // the UI thread already counts this item.
                    lastLoadedIndexes.Add(index);
                    AddImageToInnerListView(index, img, forced);
                }
                catch (Exception)
                {
                    // Any other failure still records the index, so loading can complete, and
                    // shows slot 2, the not-available picture.
                    lastLoadedIndexes.Add(index);
                    SetErrorImages(index, 2);
                    return true;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rebuild as Refresh, but every image is loaded, scaled, overlaid and appended
        /// synchronously on the calling thread, with no loader. In EditMode the grid is built with
        /// real scaled images instead of loading placeholders. Calls scale with long item counts,
        /// since the UI waits for all of them.
        /// </summary>
        public void RefreshInMainThread()
        {
            StopThread();

            Initializing = true;
            lastLoadedIndexes.Clear();

            InnerListView.BeginUpdate();
            InnerListView.Items.Clear();

            int chars = GetItemCharactersPerLine(InnerListView.LargeImageList.ImageSize.Width);
            foreach (ImageListViewItem item in Items)
            {
                ListViewItem listViewItem = new ListViewItem(item.GetText(chars), 0);
                listViewItem.Tag = item;
                listViewItem.Group = item.Group;
                listViewItem.ToolTipText = String.IsNullOrEmpty(item.ToolTipText) ? item.Text : item.ToolTipText;
                listViewItem.Selected = item.Selected;
                for (int i = 1; i < item.SubItems.Count; i++)
                {
                    listViewItem.SubItems.Add(item.SubItems[i]);
                }

                InnerListView.Items.Add(listViewItem);
                item.RefListViewItem = listViewItem;

                Image img = item.GetImage();

                if (img != null)
                {
                    var exteraImage = Priteza.Framework.Util.ImageUtil.FitImageToScale(img, InnerListView.LargeImageList.ImageSize, BackColor, InterpolationMode.HighQualityBilinear, true);
                    // If scaling yields nothing, the unscaled image is appended instead.
                    if (exteraImage == null)
                        exteraImage = img;
                    if (item is IListViewItemWithImage listViewItemWithImage2 && listViewItemWithImage2.PaintAdditionalImage())
                    {
                        // The overlay is drawn onto the scaled copy, so its location is in
                        // thumbnail coordinates.
                        using (Graphics g = Graphics.FromImage(exteraImage))
                        {
                            g.DrawImage(listViewItemWithImage2.GetAdditionalImage(), listViewItemWithImage2.GetLocation());
                        }
                    }

                    InnerListView.LargeImageList.Images.Add(exteraImage);
                    item.ImageIndex = InnerListView.LargeImageList.Images.Count - 1;
                    listViewItem.ImageIndex = item.ImageIndex;
                }
            }

            InnerListView.EndUpdate();
            Initializing = false;

            lardgeImageSize = InnerListView.LargeImageList.ImageSize;

            if (EditMode)
            {
                DontHandleEvent = true;
                AllowAccessToConrols = true;
                InitializeInnerTableView(false);
                DontHandleEvent = false;
                SetSelectedItemForBothMode();
                innerDataGridView.Refresh();
            }


            if (IsAdvancedScrollbarActive())
            {
                SetScrollStyles();
                CheckDataScrollChange();
            }
            else
            {
                if (m_cornerPanel.Visible)
                    m_cornerPanel.Visible = false;

                if (m_advancedScrollBar.Visible)
                    m_advancedScrollBar.Visible = false;

                if (m_horizontalScrollBar.Visible)
                    m_horizontalScrollBar.Visible = false;
            }

            Invalidate();
        }

        /// <summary>
        /// Appends one item to Items and the list view, loading its thumbnail synchronously. In
        /// EditMode it also adds a grid row. Loading is stopped first and is not restarted here.
        /// </summary>
        public void AddSingleItem(ImageListViewItem item)
        {
            Items.Add(item);
            StopThread();

            Initializing = true;
            InnerListView.BeginUpdate();

            Size size = InnerListView.LargeImageList.ImageSize;
            int chars = GetItemCharactersPerLine(size.Width);
            ListViewItem listViewItem = new ListViewItem(item.GetText(chars), 0);

            listViewItem.Tag = item;
            listViewItem.Group = item.Group;
            listViewItem.ToolTipText = String.IsNullOrEmpty(item.ToolTipText) ? item.Text : item.ToolTipText;
            listViewItem.Selected = item.Selected;
            for (int i = 1; i < item.SubItems.Count; i++)
            {
                listViewItem.SubItems.Add(item.SubItems[i]);
            }

            InnerListView.Items.Add(listViewItem);
            item.RefListViewItem = listViewItem;

            Image img = item.GetImage();

            if (img != null)
            {
                var exteraImage = Priteza.Framework.Util.ImageUtil.FitImageToScale(img, InnerListView.LargeImageList.ImageSize, BackColor, InterpolationMode.HighQualityBilinear, true);
                if (exteraImage == null)
                    exteraImage = img;
                if (item is IListViewItemWithImage listViewItemWithImage2 && listViewItemWithImage2.PaintAdditionalImage())
                {
                    using (Graphics g = Graphics.FromImage(exteraImage))
                    {
                        g.DrawImage(listViewItemWithImage2.GetAdditionalImage(), listViewItemWithImage2.GetLocation());
                    }
                }

                InnerListView.LargeImageList.Images.Add(exteraImage);
                item.ImageIndex = InnerListView.LargeImageList.Images.Count - 1;
                listViewItem.ImageIndex = item.ImageIndex;
            }

            InnerListView.EndUpdate();
            Initializing = false;

            if (EditMode)
            {
                DontHandleEvent = true;
                AllowAccessToConrols = true;
                AddItemInnerTableView(item);
                DontHandleEvent = false;
                innerDataGridView.Refresh();
            }

            Invalidate();
        }

        /// <summary>
        /// Sets an entry's image to one of the default slots, re-entering on the UI thread through
        /// Invoke when needed. It does nothing while UI access is disabled or when the index is
        /// past the last entry.
        /// </summary>
        private void SetErrorImages(int index, int imageIndex)
        {
            if (!AllowAccessToConrols)
                return;
            if (InnerListView.InvokeRequired)
            {
                SetInnerListViewErrorImagesDelegate setInnerListViewErrorImagesDelegate = new SetInnerListViewErrorImagesDelegate(SetErrorImages);
                InnerListView.Invoke(setInnerListViewErrorImagesDelegate, index, imageIndex);
                return;
            }

            if (index >= InnerListView.Items.Count)
                return;
            InnerListView.Items[index].ImageIndex = imageIndex;
        }

        /// <summary>
        /// Posts the image to the UI thread with BeginInvoke, so the worker does not wait. The
        /// index is checked again there because entries may have changed meanwhile. In Both mode
        /// with EditMode the image goes into grid cell 0. Otherwise it is appended to the large
        /// image list and both the entry and its item point at the new slot. Finally the progress
        /// bar advances.
        /// </summary>
        public void AddImageToInnerListView(int index, Image image, bool force = false)
        {
            if (!this.IsHandleCreated)
                return;
            if (!AllowAccessToConrols && !force)
                return;
            this.BeginInvoke(new Action(() =>
            {
                if (ViewMode == ImageListViewMode.Both && EditMode)
                {
                    if (index >= innerDataGridView.RowCount)
                        return;
                    innerDataGridView.Rows[index].Cells[0].Value = image;
                }
                else
                {
                    if (index >= InnerListView.Items.Count)
                        return;

                    InnerListView.LargeImageList.Images.Add(image);
                    InnerListView.Items[index].ImageIndex = InnerListView.LargeImageList.Images.Count - 1;
                    ImageListViewItem item = InnerListView.Items[index].Tag as ImageListViewItem;
                    if (item != null)
                        item.ImageIndex = InnerListView.Items[index].ImageIndex;
                    // Only the entry's own bounds are repainted, and only when they overlap the
                    // visible control area.
                    if (InnerListView.Bounds.IntersectsWith(InnerListView.Items[index].Bounds))
                        InnerListView.Invalidate(InnerListView.Items[index].Bounds);
                }

                DataGridProgressBarUpdate(lastLoadedIndexes.Count);
            }));
        }

        /// <summary>
        /// Tells MakeWork whether an index is currently visible. Without scrolling it uses the
        /// cached range. After a scroll it first re-reads the range on the UI thread, unless UI
        /// access has been disabled, in which case the answer is false.
        /// </summary>
        private bool IsAbleAccessToMainThread(int index)
        {
            if (!IsScrolling)
            {
                if (mvisibleIndexRange.Contains(index))
                {
                    return true;
                }
                return false;
            }

            if (!AllowAccessToConrols)
            {
                return false;
            }

            LoadSchema();
            if (mvisibleIndexRange.Contains(index))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs on the UI thread, re-entering through Invoke if needed. It lists indexes whose
        /// bounds overlap the range 0 to Height; for example, with Height 400, an entry spanning
        /// 390 to 490 counts and one starting at 400 does not. It also refreshes the tag snapshot
        /// and clears IsScrolling.
        /// </summary>
        private void LoadSchema()
        {
            if (InnerListView.InvokeRequired)
            {
                LvSchemasMethodInvoker schemasMethodInvoker = new LvSchemasMethodInvoker(LoadSchema);
                InnerListView.Invoke(schemasMethodInvoker);
                return;
            }

            mvisibleIndexRange.Clear();
            listViewIndexWithTags.Clear();
            foreach (ListViewItem item in InnerListView.Items)
            {
                Rectangle rect = item.Bounds;
                if (rect.Bottom >= 0 && rect.Top < Height)
                {
                    mvisibleIndexRange.Add(item.Index);
                }

                listViewIndexWithTags.Add(item.Index, item.Tag);
            }

            IsScrolling = false;
        }

        /// <summary>
        /// Copies the current selection onto grid rows by matching each row's Tag, then makes the
        /// first visible selected cell current. SelectedItems reads the grid itself when the grid
        /// already has a selection, so this mainly carries a list view selection over.
        /// </summary>
        private void SetSelectedItemForBothMode()
        {
            if (DontHandleEvent)
                return;
            var items = SelectedItems;
            if (items == null || items.Count == 0)
                return;
            innerDataGridView.ClearSelection();
            foreach (DataGridViewRow row in innerDataGridView.Rows)
            {
                ImageListViewItem item = row.Tag as ImageListViewItem;
                if (items.Contains(item))
                    row.Selected = true;
            }

            foreach (DataGridViewCell cell in innerDataGridView.SelectedCells)
            {
                if (cell.Visible)
                {
                    innerDataGridView.CurrentCell = cell;
                    break;
                }
            }
        }

        /// <summary>
        /// When anything is selected, selects every grid row. SelectAllItems relies on this to
        /// extend select-all to the grid.
        /// </summary>
        private void SetSelectedItemsForDetailsMode()
        {
            if (DontHandleEvent)
                return;
            var items = SelectedItems;
            if (items == null || items.Count == 0)
                return;
            innerDataGridView.ClearSelection();
            foreach (DataGridViewRow row in innerDataGridView.Rows)
            {
                row.Selected = true;
            }
        }

        /// <summary>
        /// Selects the grid rows linked to the selected items through DataGridViewRow.
        /// DontHandleEvent stays set meanwhile so SelectionChanged does not write the change back
        /// to the list view.
        /// </summary>
        private void SetSelectedRows()
        {
            if (DontHandleEvent)
                return;
            var items = SelectedItems;
            if (items == null || items.Count == 0)
                return;
            DontHandleEvent = true;
            innerDataGridView.ClearSelection();

            if (lastRow != null) // reset old selection
                lastRow.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;

            foreach (var item in SelectedItems)
            {
                if (item.DataGridViewRow != null)
                    item.DataGridViewRow.Selected = true;
            }
            DontHandleEvent = false;
        }


        /// <summary>
        /// Rebuilds all grid rows from Items and returns early when the list view has no columns.
        /// In Both mode column 0 gets either one shared loading picture (clearBothModeSavedImages
        /// true) or the item's scaled image. Column 1 gets the text when ShowItemText is set.
        /// Subitems fill the following columns, preferring a subitem's Tag over its Text. Rows are
        /// added in one AddRange, then take their selection from item.Selected.
        /// </summary>
        private void InitializeInnerTableView(bool clearBothModeSavedImages = true)
        {
            if (InnerListView.Columns.Count == 0)
                return;
            if (innerDataGridView.Columns.Count == 0)
                InitializeInnerTableView();
            innerDataGridView.Rows.Clear();
            List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();

            var progressBarColor = Priteza.Framework.Util.ImageUtil.GetTextPicture(SizeImageOfBothMode, BackColor, ForeColor, FrameworkStrings.LOADING_STRING, (float)Priteza.Framework.Util.DpiCompensateHelper.GetDpiFactor());

            foreach (ImageListViewItem item in Items)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(innerDataGridView);
                if (ViewMode == ImageListViewMode.Both)
                {
                    row.Cells[0].Value = clearBothModeSavedImages ? progressBarColor : Priteza.Framework.Util.ImageUtil.ScaleImage(item.GetImage(), SizeImageOfBothMode, false);
                }
                int i = 1;
                if (ShowItemText)
                {
                    row.Cells[1].Value = item.Text;
                }
                if (item.SubItems.Count > 0)
                {
                    i = 1;
                    for (; i < item.SubItems.Count; i++)
                    {
                        object val = item.SubItems[i].Text;
                        if (item.SubItems[i].Tag != null)
                        {
                            val = item.SubItems[i].Tag;
                        }
                        // With ShowItemText set and 3 subitems, subitems 1 and 2 go to columns 2
                        // and 3. Without it they go to columns 1 and 2. Values beyond the last
                        // column are dropped.
                        var columnIndex = i;
                        if (ShowItemText)
                            columnIndex = i + 1;
                        if (row.Cells.Count > columnIndex)
                            row.Cells[columnIndex].Value = val;
                    }
                }
                dataGridViewRows.Add(row);
                row.Tag = item;
                // Links each item to its row, which RefreshItem, RefreshSingleItem and
                // SetSelectedRows use later.
                item.DataGridViewRow = row;
                row.DefaultCellStyle.BackColor = ColorSchema.PanelBackgroundColor;
                DataGridProgressBarUpdate(innerDataGridView.Rows.Count);
            }
            innerDataGridView.Rows.AddRange(dataGridViewRows.ToArray());

            foreach (DataGridViewRow row in innerDataGridView.Rows)
            {
                var item = row.Tag as ImageListViewItem;
                if (item != null)
                {
                    row.Selected = item.Selected;
                }
            }

            if (innerDataGridView.Columns.Count > 0)
            {
                if (ViewMode == ImageListViewMode.Both)
                {
                    innerDataGridView.Columns[0].Visible = true;
                    AllowLoadedImagesForBothMode = true;
                }
                else
                {
                    innerDataGridView.Columns[0].Visible = false;
                }
            }
        }

        /// <summary>
        /// Builds and appends one row using the same layout as InitializeInnerTableView. In Both
        /// mode the real scaled image is used directly, not the loading picture.
        /// </summary>
        private void AddItemInnerTableView(ImageListViewItem lastItem)
        {
            if (InnerListView.Columns.Count == 0)
                return;
            if (innerDataGridView.Columns.Count == 0)
                InitializeInnerTableView();
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(innerDataGridView);
            if (ViewMode == ImageListViewMode.Both)
            {
                row.Cells[0].Value = Priteza.Framework.Util.ImageUtil.ScaleImage(lastItem.GetImage(), SizeImageOfBothMode, false);
            }
            int i = 1;
            if (ShowItemText)
            {
                row.Cells[1].Value = lastItem.Text;
            }
            if (lastItem.SubItems.Count > 0)
            {
                i = 1;
                for (; i < lastItem.SubItems.Count; i++)
                {
                    object val = lastItem.SubItems[i].Text;
                    if (lastItem.SubItems[i].Tag != null)
                    {
                        val = lastItem.SubItems[i].Tag;
                    }
                    var columnIndex = i;
                    if (ShowItemText)
                        columnIndex = i + 1;
                    if (row.Cells.Count > columnIndex)
                        row.Cells[columnIndex].Value = val;
                }
            }
            row.Tag = lastItem;
            lastItem.DataGridViewRow = row;
            row.DefaultCellStyle.BackColor = ColorSchema.PanelBackgroundColor;
            innerDataGridView.Rows.Add(row);


            if (innerDataGridView.Columns.Count > 0)
            {
                if (ViewMode == ImageListViewMode.Both)
                {
                    innerDataGridView.Columns[0].Visible = true;
                    AllowLoadedImagesForBothMode = true;
                }
                else
                {
                    innerDataGridView.Columns[0].Visible = false;
                }
            }
        }

        /// <summary>
        /// Converts a loaded count into a bar value. For example, 200 items and a count of 50 give
        /// step 25 and, with a Maximum of 100, a value of 25; the bar shows while the step is
        /// between 0 and 99. A count of 199 gives step 99.5, which sets the value and then hides
        /// the bar.
        /// </summary>
        private void DataGridProgressBarUpdate(int index)
        {
            if (ShowProgressBar)
            {
                double step = 100.0 / Items.Count * index;
                int value = (int)((m_progressBar.Maximum / 100.0) * step);
                if (step > 0 && step < 99)
                    m_progressBar.Visible = true;
                if (step <= 100)
                    m_progressBar.Value = value;
                if (step > 99)
                {
                    m_progressBar.Visible = false;
                    return;
                }
            }
            else
            {
                m_progressBar.Visible = false;
            }
        }

        private delegate void LVSetIndexDelegate(int index);

        private delegate object LViewObjectSetter(int index, bool force = false);

        private delegate void SetInnerListViewErrorImagesDelegate(int index, int imageIndex);

        private delegate void SetInnerListViewImageObjectDelegate(int index, Image image, bool force = false);

        private delegate void LvSchemasMethodInvoker();

        /// <summary>
        /// Returns the Tag for an index: the grid row's Tag in Both mode with EditMode, otherwise
        /// the list entry's. It returns null before the handle exists, while UI access is disabled
        /// and not forced, or when the index is out of range. Loader threads have the default MTA
        /// apartment, so the STA test separates them from the UI thread, and they read the controls
        /// through Invoke.
        /// </summary>
        public object GetItemTag(int index, bool force = false)
        {
            if(!this.IsHandleCreated)
                return null;
            if (!AllowAccessToConrols && !force)
                return null;
            object result = null;
            if (ViewMode == ImageListViewMode.Both && EditMode)
            {
                if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
                {
                    if (innerDataGridView.Rows.Count > index)
                    {
                        result = innerDataGridView.Rows[index].Tag;
                    }
                }
                else
                {
                    this.Invoke(new Action(() =>
                    {
                        if (innerDataGridView.Rows.Count > index)
                        {
                            result = innerDataGridView.Rows[index].Tag;
                        }
                    }));
                }
            }
            else
            {
                // When a snapshot exists, an index past its end returns null without touching the
                // controls. Snapshot hits are answered without any marshaling.
                if (index >= listViewIndexWithTags.Count && listViewIndexWithTags.Count != 0)
                {
                    return null;
                }

                if (listViewIndexWithTags.ContainsKey(index))
                {
                    return listViewIndexWithTags[index];
                }
                if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
                {
                    if (index >= InnerListView.Items.Count)
                    {
                        result = null;
                    }
                    else
                    {
                        result = InnerListView.Items[index].Tag;
                    }
                }
                else
                {
                    this.Invoke(new Action(() =>
                    {
                        if (index >= InnerListView.Items.Count)
                        {
                            return;
                        }
                        result = InnerListView.Items[index].Tag;
                    }));
                }
            }
            return result;
        }

        /// <summary>
        /// Handling this event keeps the grid from showing its own error dialog. The error is
        /// reported through ErrorManager instead.
        /// </summary>
        private void innerDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            ErrorManager.Report("ImageListView::OnInnerDataGridView_DataError", e.Exception.Message, true, true, "");
        }

        /// <summary>
        /// Reports the clicked column object, including the image column at index 0. Because
        /// columns use programmatic sorting, sorting is left to subscribers.
        /// </summary>
        private void InnerDataGritView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = innerDataGridView.Columns[e.ColumnIndex];
            if (ColumnHeaderMouseClickDataGrid != null)
            {
                ColumnHeaderMouseClickDataGrid(column);
            }
        }

        /// <summary>
        /// Raises DoubleClick only when exactly one read-only cell is selected. Double-clicking an
        /// editable cell therefore goes to editing instead.
        /// </summary>
        private void InnerDataGridView_MouseDoubleClick(object sender, MouseEventArgs e) 
        {

                if (innerDataGridView.SelectedCells.Count != 1)
                    return;
                if (!innerDataGridView.SelectedCells[0].ReadOnly)
                    return;
 
                OnDoubleClick(sender, e);
        }
 

        private void InnerDataGritView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            OnCellDoubleClick(sender, e);
        }

        public event DataGridViewCellMouseEventHandler CellDoubleClick;

        private void OnCellDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (CellDoubleClick != null)
            {
                CellDoubleClick(sender, e);
            }
        }

        /// <summary>
        /// A right click selects every displayed row under the cursor, keeping the existing
        /// selection when that row is already part of it, and opens the context menu at the click
        /// point. A left click just raises Click.
        /// </summary>
        private void InnerDataGritView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var hit = innerDataGridView.HitTest(e.X, e.Y);
                // A hit below the last row gives RowIndex -1, which counts as not selected, so the
                // selection is cleared.
                bool keepSelection = hit.RowIndex >= 0 && isSelectedRow(innerDataGridView.Rows[hit.RowIndex]);
                if (!keepSelection)
                    innerDataGridView.ClearSelection();
                foreach (DataGridViewRow row in innerDataGridView.Rows)
                {
                    if (row.Displayed)
                    {
                        Rectangle rect = innerDataGridView.GetRowDisplayRectangle(row.Index, true);
                        if (rect.Top <= e.Y && rect.Bottom >= e.Y && e.X <= rect.Right)
                        {
                            row.Selected = true;
                        }
                    }
                }

                if (innerDataGridView.ContextMenu != null)
                {
                    innerDataGridView.ContextMenu.Show(this, e.Location);
                }
            }

            OnClick(sender, e);
        }

        private void InnerListView_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            OnItemMouseHover(sender, e);
        }

        /// <summary>
        /// Marks that the visible range may be stale, so the loader re-reads it through LoadSchema.
        /// </summary>
        private void InnerListView_Scroll(object sender, EventArgs e)
        {
            IsScrolling = true;
        }

        /// <summary>
        /// Ignores changes made by code. The first selected cell's row becomes the highlighted row,
        /// and the previous highlighted row returns to the panel color. When the selected item
        /// changes, the grid selection is copied to the list view through each item's
        /// RefListViewItem, which keeps SelectedItem in step. Items without a list entry are
        /// skipped through the empty catch.
        /// </summary>
        private void InnerDataGritView_SelectionChanged(object sender, EventArgs e)
        {
            if (DontHandleEvent)
            {
                return;
            }
            ImageListViewItem newSelectedItem = null;
            if (innerDataGridView.SelectedCells != null)
                if (innerDataGridView.SelectedCells.Count != 0)
                {
                    DataGridViewRow row = innerDataGridView.Rows[innerDataGridView.SelectedCells[0].RowIndex];
                    newSelectedItem = row.Tag as ImageListViewItem;
                    if (UseActiveControlColorForSelectedCell)
                    {
                        row.DefaultCellStyle.BackColor = RowSelectionColor;
                        if (lastRow != null && lastRow != row)
                        {
                            lastRow.DefaultCellStyle.BackColor = ColorSchema.PanelBackgroundColor;
                        }
                    }
                    lastRow = row;
                }

            if (SelectedDataGritViewItem != newSelectedItem)
            {
                SelectedDataGritViewItem = newSelectedItem;
                DontHandleEvent = true;

                if (InnerListView.SelectedItems != null && InnerListView.SelectedItems.Count > 0)
                    InnerListView.SelectedItems.Clear();

                foreach (DataGridViewCell cell in innerDataGridView.SelectedCells)
                {
                    if (cell.RowIndex != -1)
                    {
                        ImageListViewItem item = innerDataGridView.Rows[cell.RowIndex].Tag as ImageListViewItem;
                        try
                        {
                            if (item != null)
                                item.RefListViewItem.Selected = true;
                        }
                        catch { }
                    }
                }

                if (SelectedDataGritViewItem != null)
                {
                    innerDataGridView.Invalidate();
                }

                DontHandleEvent = false;
            }
        }

        /// <summary>
        /// Ignores values set by code and image cells in Both mode. It marks an edited cell light
        /// pink and reports it through ChangedValue, together with SelectedItem, the list view's
        /// first selected item, which SelectionChanged keeps in step with the grid.
        /// </summary>
        private void InnerDataGritView_ChangeValue(object sender, DataGridViewCellEventArgs e)
        {
            if (DontHandleEvent)
            {
                return;
            }

            if (ViewMode == ImageListViewMode.Both && e.ColumnIndex == 0)
                return;

            object val = innerDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

            innerDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.LightPink;
            if (ChangedValue != null)
            {
                var column = innerDataGridView.Columns[e.ColumnIndex];

                ChangedValue(SelectedItem, column, val);
            }
        }

        /// <summary>
        /// Ctrl+C copies the text of a single selected cell; an empty value is not copied. Ctrl+V
        /// into a single editable cell accepts combo cells only when the text is one of their
        /// items, writes text cells directly, marks the cell pink and raises ChangedValue. Other
        /// cell types ignore the paste.
        /// </summary>
        private void innerDataGridView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                if (innerDataGridView.SelectedCells != null && innerDataGridView.SelectedCells.Count == 1)
                {
                    e.IsInputKey = true;
                    var cellText = Convert.ToString(innerDataGridView.SelectedCells[0].Value);
                    if (!string.IsNullOrEmpty(cellText))
                        System.Windows.Forms.Clipboard.SetText(cellText);
                }
            }

            if (e.Control && e.KeyCode == Keys.V)
            {
                if (innerDataGridView.SelectedCells != null && innerDataGridView.SelectedCells.Count == 1 && !innerDataGridView.SelectedCells[0].ReadOnly)
                {
                    e.IsInputKey = true;
                    var clipboardString = System.Windows.Forms.Clipboard.GetText();
                    var comboboxCell = innerDataGridView.SelectedCells[0] as DataGridViewComboBoxCell;
                    if (comboboxCell != null)
                    {
                        if (comboboxCell.Items.Contains(clipboardString))
                        {
                            innerDataGridView.SelectedCells[0].Value = clipboardString;
                            innerDataGridView.SelectedCells[0].Style.BackColor = Color.LightPink;
                            if (ChangedValue != null)
                            {
                                var column = innerDataGridView.Columns[innerDataGridView.SelectedCells[0].ColumnIndex];
                                ChangedValue(SelectedItem, column, clipboardString);
                            }
                        }
                    }
                    else if (innerDataGridView.SelectedCells[0] is DataGridViewTextBoxCell)
                    {
                        innerDataGridView.SelectedCells[0].Value = clipboardString;
                        innerDataGridView.SelectedCells[0].Style.BackColor = Color.LightPink;
                        if (ChangedValue != null)
                        {
                            var column = innerDataGridView.Columns[innerDataGridView.SelectedCells[0].ColumnIndex];
                            ChangedValue(SelectedItem, column, clipboardString);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The following handlers re-raise inner-control events as this control's own. Most pass
        /// this as the sender; ItemMouseHover and the mouse enter and leave events keep the inner
        /// control as the sender.
        /// </summary>
        public event ColumnClickEventHandler ColumnClick;

        private void InnerListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (ColumnClick != null)
            {
                ColumnClick(this, e);
            }
        }

        public event EventHandler SelectedIndexChanged;

        private void InnerListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }
        }

        public event ItemDragEventHandler ItemDrag;

        private void InnerListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (ItemDrag != null)
            {
                ItemDrag(this, e);
            }
        }

        public event DragEventHandler DragOver;

        private void InnerListView_DragOver(object sender, DragEventArgs e)
        {
            if (DragOver != null)
            {
                DragOver(this, e);
            }
        }

        public event DragEventHandler DragEnter;

        private void InnerListView_DragEnter(object sender, DragEventArgs e)
        {
            if (DragEnter != null)
            {
                DragEnter(this, e);
            }
        }

        public event DragEventHandler DragDrop;

        private void InnerListView_DragDrop(object sender, DragEventArgs e)
        {
            if (DragDrop != null)
            {
                DragDrop(this, e);
            }
        }

        public event EventHandler DoubleClick;

        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (DoubleClick != null)
            {
                DoubleClick(this, e);
            }
        }
        public event EventHandler Click;

        private void OnClick(object sender, EventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }
        public event KeyEventHandler KeyDown;

        private void InnerListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDown != null)
            {
                KeyDown(this, e);
            }
        }

        public event EventHandler ItemMouseHover;

        private void OnItemMouseHover(object sender, EventArgs e)
        {
            if (ItemMouseHover != null)
            {
                ItemMouseHover(sender, e);
            }
        }

        public event EventHandler ListViewMouseLeave;
        private void InnerListView_MouseLeave(object sender, EventArgs e)
        {
            if (ListViewMouseLeave != null)
            {
                ListViewMouseLeave(sender, e);
            }
        }

        public event EventHandler ListViewMouseEnter;
        private void InnerListView_MouseEnter(object sender, EventArgs e)
        {
            ListViewMouseEnter?.Invoke(sender, e);
        }

        public event EventHandler ListViewNCAreaMouseLeave;
        private void InnerListView_NonclientAreaMouseLeave(object sender, EventArgs e)
        {
            ListViewNCAreaMouseLeave?.Invoke(sender, e);
        }

        public event EventHandler ItemMouseLeave;
        /// <summary>
        /// Raises ItemMouseLeave whenever the pointer moves over empty space. With
        /// AutoFocusWhileDragItem set, a left-button move over an entry while nothing is selected
        /// selects that entry and starts ItemDrag, so dragging works without a prior click.
        /// </summary>
        private void InnerListView_MouseMove(object sender, MouseEventArgs e)
        {

            var item = InnerListView.GetItemAt(e.X, e.Y);
            if (item == null)
            {
                if (ItemMouseLeave != null)
                {
                    ItemMouseLeave(sender, e);
                }
                return;
            }

            if (AutoFocusWhileDragItem)
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (InnerListView.SelectedItems.Count == 0)
                    {
                        InnerListView.SelectedItems.Clear();
                        item.Selected = true;
                        InnerListView_ItemDrag(this, new ItemDragEventArgs(e.Button));
                    }
                }
            }
        }

        public event EventHandler ItemMouseUp;
        public event EventHandler EmptySpaceMouseUp;
        private void InnerListView_MouseUp(object sender, MouseEventArgs e)
        {
            // Exactly one of ItemMouseUp and EmptySpaceMouseUp is raised per release, depending on
            // whether an entry lies under the pointer.
            var item = InnerListView.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                if (ItemMouseUp != null)
                {
                    ItemMouseUp(sender, e);
                }
            }

            if (item == null)
            {
                if (EmptySpaceMouseUp != null)
                {
                    EmptySpaceMouseUp(sender, e);
                }
            }
        }

        public event EventHandler ItemMouseDown;

        public event EventHandler EmptySpaceMouseDown;
        private void InnerListView_MouseDown(object sender, MouseEventArgs e)
        {
            // Exactly one of ItemMouseDown and EmptySpaceMouseDown is raised per press, following
            // the same hit test as mouse-up.
            var item = InnerListView.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                if (ItemMouseDown != null)
                {
                    ItemMouseDown(sender, e);
                }
            }

            if (item == null)
            {
                if (EmptySpaceMouseDown != null)
                {
                    EmptySpaceMouseDown(sender, e);
                }
            }
        }

        /// <summary>
        /// Either flag turns on the custom scrollbars. When both are false, every sync path hides
        /// the bars and the corner panel.
        /// </summary>
        public bool ShowAdvancedScrollbar { get; set; } = false;
        public bool EnableAdvancedScrollbar { get; set; } = false;

        private bool IsAdvancedScrollbarActive()
        {
            return ShowAdvancedScrollbar || EnableAdvancedScrollbar;
        }

        public event MouseEventHandler MouseWheel;
        /// <summary>
        /// With OverrideZoomingOnMouseWheel set, a wheel turn without Ctrl returns before
        /// MouseWheel is raised. With Ctrl it zooms in or out by the wheel's sign and marks the
        /// event handled, so the list does not also scroll. The cast relies on WinForms passing
        /// HandledMouseEventArgs for wheel events.
        /// </summary>
        private void InnerListView_MouseWheel(object sender, MouseEventArgs e)
        {
            if (OverrideZoomingOnMouseWheel)
            {
                if (!ModifierKeys.HasFlag(Keys.Control))
                    return;

                if (e.Delta > 0)
                    ZoomIn();
                else
                    ZoomOut();

                (e as HandledMouseEventArgs).Handled = true;
            }


            if (MouseWheel != null)
            {
                MouseWheel(sender, e);
            }
        }

        public delegate void ChangedValueDelegate(ImageListViewItem item, DataGridViewColumn column, object changedValue);
        public event ChangedValueDelegate ChangedValue;
        public delegate void ColumnHeaderMouseClickDelegate(DataGridViewColumn column);
        public event ColumnHeaderMouseClickDelegate ColumnHeaderMouseClickDataGrid;

        /// <summary>
        /// Stops loading once the window handle is gone, so queued worker calls find UI access
        /// disabled.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            StopThread();
        }

        /// <summary>
        /// The base control is disposed first, then the loader is aborted and the list view
        /// handlers are detached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                DisposeListView();
            }
        }

        /// <summary>
        /// Aborts the loader thread if it is still alive and unsubscribes five of the list view
        /// handlers. The other subscriptions made in InitializeInnerListView remain.
        /// </summary>
        public void DisposeListView()
        {
            if (m_loadThread != null)
                if (m_loadThread.IsAlive)
                    m_loadThread.Abort();
            InnerListView.ColumnClick -= new ColumnClickEventHandler(InnerListView_ColumnClick);
            InnerListView.DoubleClick -= new EventHandler(OnDoubleClick);
            InnerListView.Click -= new EventHandler(OnClick);
            InnerListView.SelectedIndexChanged -= new EventHandler(InnerListView_SelectedIndexChanged);
            InnerListView.KeyDown -= new KeyEventHandler(InnerListView_KeyDown);
        }

        /// <summary>
        /// In grid modes it builds a hit-test result from the row under the point, with the row's
        /// item as the entry and Image as the location, and returns null for points outside rows.
        /// In LargeIcon mode it forwards to the list view.
        /// </summary>
        public ListViewHitTestInfo HitTest(Point point)
        {
            if (ViewMode != ImageListViewMode.LargeIcon)
            {
                var hit = innerDataGridView.HitTest(point.X, point.Y);
                if (hit != null)
                {
                    if (hit.RowIndex >= 0)
                        return new ListViewHitTestInfo((ListViewItem)(innerDataGridView.Rows[hit.RowIndex].Tag as ImageListViewItem), null, ListViewHitTestLocations.Image);
                }
                return null;
            }

            return InnerListView.HitTest(point);
        }
    }
}
