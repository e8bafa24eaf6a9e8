/*
 * Shows a long list of image items one page at a time. FillControl keeps the full list,
 * ShowCounterTab builds one tab per page labelled with its 1-based item range, and
 * RefreshModelView loads the selected tab's slice into the inner ImageListView. Switching tabs
 * reloads the slice through OnTabSelectedIndexChanged. Inner-view events are re-raised from this
 * control; they are subscribed in the constructor and removed in Dispose, so the two lists must
 * stay in step. CountObjectToShowPerPage must be positive before FillControl, because the page
 * count and the slices are computed from it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    public partial class ImageListViewWithPaging : UserControl
    {
        /// <summary>
        /// The full, unpaged list; the inner view holds only the current page. FillControl replaces
        /// this reference, and ClearItems leaves it untouched.
        /// </summary>
        private List<ImageListViewItem> m_itemList = new List<ImageListViewItem>();

        public ImageListViewWithPaging()
        {
            InitializeComponent();

            // dpi is disabled in system
            if (DpiCompensateHelper.GetDpiFactor() != 1)
            {
                // Designer sizes are unscaled, so the tab strip height and the tab item size are
                // rescaled whenever the DPI factor differs from 1.
                m_counterTabControl.Size = new System.Drawing.Size(m_counterTabControl.Width, DpiCompensateHelper.CompensateDpi(24));
                m_counterTabControl.ItemSize = new System.Drawing.Size(DpiCompensateHelper.CompensateDpi(70), DpiCompensateHelper.CompensateDpi(25));
            }


            // Must follow InitializeComponent, which creates the inner view being subscribed to.
            SubcribeEvent();
        }

        /// <summary>
        /// Items per page. It is the divisor in ShowCounterTab, so it must be set to a positive
        /// value before FillControl.
        /// </summary>
        public int CountObjectToShowPerPage { get; set; }

        public ImageListViewMode ViewMode
        {
            get { return m_imageListView.ViewMode; }
            set { m_imageListView.ViewMode = value; }
        }

        public Size ImageSize
        {
            // Reads and writes the size of the inner view's large image list.
            get { return m_imageListView.LargeImgList.ImageSize; }
            set { m_imageListView.LargeImgList.ImageSize = value; }
        }

        /// <summary>
        /// Selection and Items describe only the page currently loaded, not the full list.
        /// </summary>
        public ImageListViewItem SelectedItem
        {
            get { return m_imageListView.SelectedItem; }
        }

        public ImageListViewItemCollection SelectedItems
        {
            get { return m_imageListView.SelectedItems; }
        }

        public ImageListViewItemCollection Items
        {
            get { return m_imageListView.Items; }
        }

        public ListViewAlignment Alignment
        {
            get { return m_imageListView.Alignment; }
            set { m_imageListView.Alignment = value; }
        }

        public void StopThread()
        {
            m_imageListView.StopThread();
        }

        /// <summary>
        /// Rebuilds the tabs from scratch. Page i covers items i*n+1 to (i+1)*n, and the last page
        /// ends at modelCount. For example, 25 items at 10 per page give "1..10", "11..20" and
        /// "21..25". Each tab's Tag holds its zero-based page index.
        /// </summary>
        private void FillCounterTab(int countPages, int modelCount)
        {
            m_counterTabControl.TabPages.Clear();
            for (int i = 0; i < countPages; i++)
            {
                int from = i * this.CountObjectToShowPerPage + 1;
                int to = (i + 1) * this.CountObjectToShowPerPage;
                if (i == countPages - 1)
                {
                    to = modelCount;
                }
                TabPage tabPage = new TabPage(from + ".." + to) { Tag = i };
                m_counterTabControl.TabPages.Add(tabPage);
            }
        }


        public override void Refresh()
        {
            // Also refreshes the inner view, so the RefreshModelView calls repaint the new page.
            base.Refresh();
            m_imageListView.Refresh();
        }

        private void OnTabSelectedIndexChanged(object sender, System.EventArgs e)
        {
            RefreshModelView();
        }

        public void FillControl(List<ImageListViewItem> items)
        {
            // Stores the list first, because both the tab builder and the page loader read
            // m_itemList. The explicit reload then shows the page of whichever tab is selected.
            m_itemList = items;
            ShowCounterTab();
            RefreshModelView();
        }

        private void ShowCounterTab()
        {
            int bodyCounter = m_itemList.Count;
            int countPages;
            // Ceiling division: 25 items at 10 per page give (25+9)/10 = 3 pages, and 20 items
            // give 2. Zero items give 0 pages, leaving no tab and an empty view.
            int tempFullRows = ((bodyCounter + this.CountObjectToShowPerPage - 1) / this.CountObjectToShowPerPage);
            countPages = tempFullRows;
            FillCounterTab(countPages, bodyCounter);

        }

        public void ClearItems()
        {
            // Empties the view and removes all tabs but keeps m_itemList, so a later FillControl
            // is needed to show items again.
            m_imageListView.Clear();
            m_counterTabControl.TabPages.Clear();
        }


        private void RefreshModelView()
        {
            // The view is cleared before the slice is fetched. With no selected tab it stays
            // empty, but it is still refreshed.
            m_imageListView.Items.Clear();
            var itemsToBeShown = GetItemsRange();
            if (itemsToBeShown == null)
            {
                Refresh();
                return;
            }

            m_imageListView.Items.AddRange(itemsToBeShown.ToArray());
            Refresh();
        }

        private List<ImageListViewItem> GetItemsRange()
        {
            int pageIndexTag = m_counterTabControl.SelectedIndex;
            if (pageIndexTag == -1)
            {
                return null;
            }

            // The slice for page p starts at p*n and takes n items, or whatever remains. For
            // example, page 2 of 25 items at 10 per page starts at 20 and takes 5.
            int startIndex = (pageIndexTag) * this.CountObjectToShowPerPage;
            int count = ((startIndex + this.CountObjectToShowPerPage) < m_itemList.Count) ? this.CountObjectToShowPerPage : m_itemList.Count - startIndex;

            return m_itemList.GetRange(startIndex, count);
        }

        public void SelectItem(int i)
        {
            // i indexes the current page, not the full list. Indices at or beyond the page's item
            // count are ignored.
            if (m_imageListView.Items.Count > i)
            {
                m_imageListView.Items[i].Selected = true;
            }
        }

        public void SetSelectedItem(ImageListViewItem item)
        {
            m_imageListView.SetSelectedItem(item);
        }

        public void EnsureVisibleSelected()
        {
            m_imageListView.EnsureVisibleSelected();
        }

        public void InitStandardImages()
        {
            m_imageListView.InitStandardImages();
        }

        private void SubcribeEvent()
        {
            // Each handler re-raises the inner event from this control. The same list is
            // unsubscribed in Dispose.
            m_imageListView.SelectedIndexChanged += OnSelectedIndexChanged;
            m_imageListView.DoubleClick += OnDoubleClick;
            m_imageListView.ZoomChanged += OnListViewZoomChange;
            m_imageListView.ImagesLoaded += OnBackgroundWorkerCompleted;
            m_imageListView.CellDoubleClick += OnCellDoubleClick;
            m_imageListView.ColumnClick += OnColumnClick;
            m_imageListView.ItemDrag += OnItemDrag;
            m_imageListView.DragOver += OnDragOver;
            m_imageListView.DragEnter += OnDragEnter;
            m_imageListView.DragDrop += OnDragDrop;
            m_imageListView.Click += OnClick;
            m_imageListView.KeyDown += OnListViewkeyDown;
            m_imageListView.ItemMouseHover += OnListViewItemHover;
            m_imageListView.ListViewMouseLeave += OnListViewMouseLeave;
            m_imageListView.ListViewMouseEnter += OnListViewMouseEnter;
            m_imageListView.ListViewNCAreaMouseLeave += OnListViewNCAreaMouseLeave;
            m_imageListView.ItemMouseLeave += OnListViewItemMouseLeave;
            m_imageListView.ItemMouseUp += OnListViewItemMouseUp;
            m_imageListView.EmptySpaceMouseUp += OnListViewemptySpaceMouseUp;
            m_imageListView.ItemMouseDown += OnListViewItemMouseDown;
            m_imageListView.EmptySpaceMouseDown += OnListViewEmptySpaceMouseDown;
            m_imageListView.MouseWheel += MouseWheelForScroll;
        }

        /// <summary>
        /// Forwarders differ in sender. This one and several others pass the inner view on, while
        /// ColumnClick, the drag events, Click and KeyDown pass this control.
        /// </summary>
        public event EventHandler SelectedIndexChanged;
        private void OnSelectedIndexChanged(object sender, System.EventArgs e)
        {
            SelectedIndexChanged?.Invoke(sender, e);
        }

        public event EventHandler DoubleClick;
        private void OnDoubleClick(object sender, System.EventArgs e)
        {
            DoubleClick?.Invoke(sender, e);
        }

        public event Action ZoomChanged;
        private void OnListViewZoomChange()
        {
            ZoomChanged?.Invoke();
        }

        public event EventHandler ImagesLoaded;
        private void OnBackgroundWorkerCompleted(object sender, System.EventArgs e)
        {
            // Re-raised with this control as sender and new empty args, not the inner view's
            // arguments.
            ImagesLoaded?.Invoke(this, new EventArgs());
        }

        public event DataGridViewCellMouseEventHandler CellDoubleClick;
        private void OnCellDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            CellDoubleClick?.Invoke(sender, e);
        }

        public event ColumnClickEventHandler ColumnClick;
        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            ColumnClick?.Invoke(this, e);
        }


        public event ItemDragEventHandler ItemDrag;
        private void OnItemDrag(object sender, ItemDragEventArgs e)
        {
            ItemDrag?.Invoke(this, e);
        }

        public event DragEventHandler DragOver;
        private void OnDragOver(object sender, DragEventArgs e)
        {
            DragOver?.Invoke(this, e);
        }

        public event DragEventHandler DragEnter;
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            DragEnter?.Invoke(this, e);
        }

        public event DragEventHandler DragDrop;
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            DragDrop?.Invoke(this, e);
        }


        /// <summary>
        /// Hides the inherited Click. Handlers attached through this type receive inner-view
        /// clicks, while handlers attached through a Control reference get the base event.
        /// DoubleClick, KeyDown, the drag events and MouseWheel likewise shadow inherited events of
        /// the same name.
        /// </summary>
        public new event EventHandler Click;
        private void OnClick(object sender, EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        public event KeyEventHandler KeyDown;
        private void OnListViewkeyDown(object sender, KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
        }

        public event EventHandler ItemMouseHover;
        private void OnListViewItemHover(object sender, EventArgs e)
        {
            ItemMouseHover?.Invoke(sender, e);
        }

        public event EventHandler ListViewMouseLeave;
        private void OnListViewMouseLeave(object sender, EventArgs e)
        {
            ListViewMouseLeave?.Invoke(sender, e);
        }

        public event EventHandler ListViewMouseEnter;
        private void OnListViewMouseEnter(object sender, EventArgs e)
        {
            ListViewMouseEnter?.Invoke(sender, e);
        }

        public event EventHandler ListViewNCAreaMouseLeave;
        private void OnListViewNCAreaMouseLeave(object sender, EventArgs e)
        {
            ListViewNCAreaMouseLeave?.Invoke(sender, e);
        }

        public event EventHandler ItemMouseLeave;
        private void OnListViewItemMouseLeave(object sender, EventArgs e)
        {
            ItemMouseLeave?.Invoke(sender, e);
        }

        public event EventHandler ItemMouseUp;
        private void OnListViewItemMouseUp(object sender, EventArgs e)
        {
            ItemMouseUp?.Invoke(sender, e);
        }

        public event EventHandler EmptySpaceMouseUp;
        private void OnListViewemptySpaceMouseUp(object sender, EventArgs e)
        {
            EmptySpaceMouseUp?.Invoke(sender, e);
        }

        public event EventHandler ItemMouseDown;
        private void OnListViewItemMouseDown(object sender, EventArgs e)
        {
            ItemMouseDown?.Invoke(sender, e);
        }

        public event EventHandler EmptySpaceMouseDown;
        private void OnListViewEmptySpaceMouseDown(object sender, EventArgs e)
        {
            EmptySpaceMouseDown?.Invoke(sender, e);
        }

        public event MouseEventHandler MouseWheel;
        private void MouseWheelForScroll(object sender, MouseEventArgs e)
        {
            this.MouseWheel?.Invoke(sender, e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Stops the inner view's thread once the window handle is gone, after the base
            // handling has run.
            base.OnHandleDestroyed(e);

            StopThread();
        }

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, so this branch runs whenever disposing
            // is true. Handlers are removed before the inner view is disposed.
            if (disposing && (components != null))
            {
                m_imageListView.SelectedIndexChanged -= OnSelectedIndexChanged;
                m_imageListView.DoubleClick -= OnDoubleClick;
                m_imageListView.ZoomChanged -= OnListViewZoomChange;
                m_imageListView.ImagesLoaded -= OnBackgroundWorkerCompleted;
                m_imageListView.CellDoubleClick -= OnCellDoubleClick;
                m_imageListView.ColumnClick -= OnColumnClick;
                m_imageListView.ItemDrag -= OnItemDrag;
                m_imageListView.DragOver -= OnDragOver;
                m_imageListView.DragEnter -= OnDragEnter;
                m_imageListView.DragDrop -= OnDragDrop;
                m_imageListView.Click -= OnClick;
                m_imageListView.KeyDown -= OnListViewkeyDown;
                m_imageListView.ItemMouseHover -= OnListViewItemHover;
                m_imageListView.ListViewMouseLeave -= OnListViewMouseLeave;
                m_imageListView.ListViewMouseEnter -= OnListViewMouseEnter;
                m_imageListView.ListViewNCAreaMouseLeave -= OnListViewNCAreaMouseLeave;
                m_imageListView.ItemMouseLeave -= OnListViewItemMouseLeave;
                m_imageListView.ItemMouseUp -= OnListViewItemMouseUp;
                m_imageListView.EmptySpaceMouseUp -= OnListViewemptySpaceMouseUp;
                m_imageListView.ItemMouseDown -= OnListViewItemMouseDown;
                m_imageListView.EmptySpaceMouseDown -= OnListViewEmptySpaceMouseDown;
                m_imageListView.MouseWheel -= MouseWheelForScroll;

                m_imageListView.DisposeListView();
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
