/*
 * Shows a header button above a large-icon image list for one ConfiguratorColumns value, and lets
 * the user drag a splitter strip at the header's right edge to resize the control, which is
 * reported through WidthChanged. Items come from ConfiguratorListViewItemManager or a caller's
 * list; resizing, zooming and refilling clear and re-add the items and then restore the selection
 * by index. A flag suppresses SelectedItemChanged while the code changes the selection itself, so
 * only user selections are forwarded. SetColumnType should run before Fill, SetItemSize or any
 * zoom, and InitControl before zooming, since those read ColumnType and LargeImgList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Skin;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework;
using Priteza.Framework.Util;
using System.Runtime.InteropServices;
using Microsoft.SqlServer.Server;
using Priteza.MiroTo.BasketBrowser;

namespace Priteza.MiroTo.Configurator
{
    public partial class ConfiguratorObjectListView : UserControl
    {
        /// <summary>
        /// Set while UpdateSplitterBar assigns SplitterDistance, so the SplitterMoved handler
        /// ignores that change and does not resize the control again.
        /// </summary>
        private bool m_isSplitLocked = false;
        /// <summary>
        /// True leaves a thin draggable strip at the right and lets drags resize the control; false
        /// pushes the splitter to the full width and makes SplitterMoved ignore drags.
        /// </summary>
        private bool isSplitterRemove = true;
        /// <summary>
        /// Cleared around selections made by code, so SelectedItemChanged fires only for selections
        /// the user makes.
        /// </summary>
        private bool m_isSelectedIndexChangeValid = true;

        /// <summary>
        /// GWL_STYLE selects the window style word for GetWindowLong, and WS_VSCROLL is the style
        /// bit set while a vertical scrollbar is shown.
        /// </summary>
        const int GWL_STYLE = -16;
        const int WS_VSCROLL = 0x00200000;
        const int WS_HSCROLL = 0x00100000;

        /// <summary>
        /// Selection captured when a button goes down on empty list space, so the mouse-up handler
        /// can put it back.
        /// </summary>
        private ImageListViewItem mp_selectedByEmptyMouseDown;

        /// <summary>
        /// Base header text; the timing variants append to it rather than replace it.
        /// </summary>
        string m_panelName = null;

        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        public ConfiguratorObjectListView()
        {
            InitializeComponent();
            // Sized to the system scrollbar width so the panel covers the same strip as a real
            // vertical scrollbar.
            m_fakeScrollbarPanel.Width = SystemInformation.VerticalScrollBarWidth;

            // Every size change re-places the splitter relative to the new width.
            SizeChanged += ConfiguratorObjectListView_SizeChanged;
        }

        private void ConfiguratorObjectListView_SizeChanged(object sender, EventArgs e)
        {
            UpdateSplitterBar();
        }

        public void SetSpliterVisibility(bool visible)
        {
            isSplitterRemove = visible;

            UpdateSplitterBar();
        }

        private void UpdateSplitterBar()
        {
            m_isSplitLocked = true;

            if (isSplitterRemove)
            {
                // If CompensateDpi(2) yields 2 and Width is 200, SplitterDistance becomes 198,
                // leaving a 2 px Panel2 as the drag handle.
                m_splitContainer.SplitterDistance = Width - DpiCompensateHelper.CompensateDpi(2);
            }
            else
            {
                // Panel2MinSize is 0, so this leaves Panel2 zero wide and no handle to drag.
                m_splitContainer.SplitterDistance = Width;
            }

            m_isSplitLocked = false;
        }

        /// <summary>
        /// Receives the new control width and this control's ColumnType.
        /// </summary>
        public delegate void WidthChangedHandler(int width, ConfiguratorColumns databaseType);

        public event WidthChangedHandler WidthChanged;

        private void m_splitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Skips moves made by UpdateSplitterBar and moves while the splitter is turned off.
            if (m_isSplitLocked || !isSplitterRemove)
            {
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;


            // Inverse of UpdateSplitterBar: dragging to 250 with a 2 px strip reports and sets
            // width 252. Setting Width raises SizeChanged, and the lock flag stops that pass from
            // reaching this handler again.
            WidthChanged?.Invoke(m_splitContainer.SplitterDistance + DpiCompensateHelper.CompensateDpi(2), ColumnType);

            this.Width = m_splitContainer.SplitterDistance + DpiCompensateHelper.CompensateDpi(2);
        }

        private void m_splitContainer_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // Within 5 scaled pixels of the right edge the default cursor is shown instead of the
            // split cursor.
            if (e.MouseCursorX > m_splitContainer.Width - DpiCompensateHelper.CompensateDpi(5))
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                return;
            }

            if (System.Windows.Forms.Cursor.Current != System.Windows.Forms.Cursors.VSplit)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.VSplit;
            }
        }

        /// <summary>
        /// Reads the style of the given window and tests the vertical scrollbar bit.
        /// </summary>
        public static bool IsVerticalScrollBarVisible(IntPtr Handle)
        {
            return (GetWindowLong(Handle, GWL_STYLE) & WS_VSCROLL) != 0;
        }

        private void m_imageListView_ZoomChanged()
        {
            // CompensateDpi(1d) is the scale factor; dividing stores an unscaled size, which
            // SetItemSize scales back. For example, a factor of 1.5 and a 300 px image store 200.
            double currentCropSize = DpiCompensateHelper.CompensateDpi(1d);

            Size size = new Size(
                (int)(m_imageListView.LargeImgList.ImageSize.Width / currentCropSize),
                (int)(m_imageListView.LargeImgList.ImageSize.Height / currentCropSize)
                );

            // Saved per column type, so SetItemSize can read it back later.
            ConfiguratorPropertyHelper.SetListItemSize(ColumnType, size);

            RefreshImageListView();
        }

        private void m_imageListView_EmptySpaceMouseDown(object sender, EventArgs e)
        {
            mp_selectedByEmptyMouseDown = m_imageListView.SelectedItem;
        }

        private void m_imageListView_EmptySpaceMouseUp(object sender, EventArgs e)
        {
            // Nothing was selected at mouse-down, so there is nothing to restore.
            if(mp_selectedByEmptyMouseDown == null)
            {
                return;
            }

            // Re-selecting the earlier item is not a user choice, so no event should go out.
            m_isSelectedIndexChangeValid = false;

            m_imageListView.SetSelectedItem(mp_selectedByEmptyMouseDown);

            m_isSelectedIndexChangeValid = true;
        }

        private void m_imageListView_ListViewMouseLeave(object sender, EventArgs e)
        {
            // The panel is only shown when the list actually has a vertical scrollbar.
            if (!IsVerticalScrollBarVisible((sender as ListViewEx).Handle))
            {
                return;
            }

            // Leave events, including the non-client one bound to this handler, can fire while the
            // cursor is still over the list.
            if(IsMouseInsideImageList())
            {
                return;
            }

            m_fakeScrollbarPanel.Visible = true;
        }

        private bool IsMouseInsideImageList()
        {
            return m_imageListView.ClientRectangle.Contains(m_imageListView.PointToClient(Cursor.Position));
        }

        private void m_imageListView_ListViewMouseEnter(object sender, EventArgs e)
        {
            // The panel is hidden whenever the cursor is over the list.
            m_fakeScrollbarPanel.Visible = false;
        }

        /// <summary>
        /// Key for stored item sizes, item retrieval and raised events; SetItemSize also casts it
        /// to DatabaseTypes.
        /// </summary>
        public ConfiguratorColumns ColumnType { get; private set; }

        public void SetColumnType(ConfiguratorColumns columnType)
        {
            ColumnType = columnType;
        }

        public void InitSkinResources()
        {
            m_splitContainer.BackColor = ColorSchema.PanelBackgroundColor;
            m_buttonsPanel.BackColor = ColorSchema.PanelBackgroundColor;

            // Applies the current skin to this control and all its children.
            Get.SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());
        }

        public bool ShowBrowserIcon { get; set; } = false;

        private void m_topButton_MouseLeave(object sender, EventArgs e)
        {
            // Hover styling: icon and highlighted background appear on enter and are removed here
            // on leave.
            m_topButton.Icon = null;
            m_splitContainer.BackColor = ColorSchema.PanelBackgroundColor;
        }

        private void m_topButton_MouseEnter(object sender, EventArgs e)
        {
            if (ShowBrowserIcon)
            {
                // The folder icon appears on hover only when ShowBrowserIcon is set.
                m_topButton.Icon = Get.SkinManager.GetIconById(@"Main\openFolder_24.ico", 24);
            }

            m_splitContainer.BackColor = ColorSchema.HeaderSeparatorColor;
        }

        public event EventHandler TopButtonClick;

        private void m_topButton_Click(object sender, EventArgs e)
        {
            // Raised with this control as sender, not the inner button.
            TopButtonClick?.Invoke(this, new EventArgs());
        }

        public void InitControl()
        {
            m_imageListView.BackColor = ColorSchema.ListViewBackColor;

            m_imageListView.ShowAdvancedScrollbar = true;
            m_imageListView.ViewMode = ImageListViewMode.ListLarge;

            // The 256 px size is replaced below by a scaled 200 px size.
            m_imageListView.LargeImgList = new ImageList
            {
                ImageSize = new Size(256, 256)
            };
            m_imageListView.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;


            m_imageListView.SmallImgList = new ImageList
            {
                ImageSize = new Size(20, 20)
            };


            m_imageListView.InitStandardImages();
            m_imageListView.OverrideZoomingOnMouseWheel = true;

            m_imageListView.ShowItemToolTip = true;

			m_imageListView.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(200, 200)));

			m_imageListView.Sorted = SortOrder.Ascending;
        }

        public void UpdateItemSize()
        {
            // Gives a square side that fills the width less the scrollbar strip and 20 scaled
            // pixels. For example, width 200, strip 17 and margin 20 give 163; anything below 20
            // scaled pixels is raised to that.
            int longCaptionHeight = DpiCompensateHelper.CompensateDpi(20);

            int size = Width - m_fakeScrollbarPanel.Width - longCaptionHeight;

            if (size < DpiCompensateHelper.CompensateDpi(20))
            {
                size = DpiCompensateHelper.CompensateDpi(20);
            }

            Size imageSize = new Size(size,size);

            m_imageListView.SetLargeImageSize(imageSize);

            RefreshImageListView();
        }

        public void SetItemSize()
        {
            // A stored zoom size wins; if none is stored, the basket browser setting for the same
            // numeric type is used. If both are empty, the list is left as it is.
            Size size = DpiCompensateHelper.CompensateDpi(ConfiguratorPropertyHelper.GetListItemSize(ColumnType));

            if (size.IsEmpty)
            {
                Dictionary<DatabaseTypes, BasketBrowserSettings> mapDBSettings = SystemDialogController.Instance.BasketBrowserControl.MapDBSettings;

                if (mapDBSettings.ContainsKey((DatabaseTypes)ColumnType))
                {
                    size = mapDBSettings[(DatabaseTypes)ColumnType].ListItemSize;
                }
            }

            if (!size.IsEmpty)
            {
                m_imageListView.SetLargeImageSize(size);
                RefreshImageListView();
            }
        }

        public void RefreshImageListView()
        {
            // Copies the items first, because Clear empties the list's own collection.
            ImageListViewItemCollection items = new ImageListViewItemCollection();
            items.AddRange(m_imageListView.Items);

            if (items == null || items.Count == 0)
            {
                return;
            }

            ImageListViewItem selectedItem = m_imageListView.SelectedItem;
            // Selection is kept as a position, since the same items are re-added.
            int selectedIndex = m_imageListView.Items.IndexOf(selectedItem);

            m_imageListView.BeginUpdate();

            m_imageListView.Clear();
            // Spacing is set again after each clear, before the items return.
            m_imageListView.SetIconSpacing(15, 15);

            m_imageListView.Items.AddRange(items);
            m_imageListView.EndUpdate();

            m_imageListView.Refresh();

            if (selectedIndex >= 0)
            {
                // Restoring the old selection must not raise SelectedItemChanged.
                m_isSelectedIndexChangeValid = false;
                m_imageListView.SetSelectedIndex(selectedIndex);
                m_isSelectedIndexChangeValid = true;
            }

            // The new item size may add or remove the scrollbar, so the panel is synced to it.
            UpdateScrollBarVisibility();
        }

        private void UpdateScrollBarVisibility()
        {
            // Checks the inner list view window, where the scrollbar actually lives.
            m_fakeScrollbarPanel.Visible = IsVerticalScrollBarVisible(m_imageListView.InnerListViewHandle);
        }

        internal void SetContextMenuStrip(ContextMenuStrip contextMenu)
        {
            m_topButton.ContextMenuStrip = contextMenu;
        }

        public void SetPanelName(string name)
        {
            m_panelName = name;
            m_topButton.Text = m_panelName;
        }

        public void Fill()
        {
            // Uses ColumnType, so SetColumnType must come first.
            Fill(ConfiguratorListViewItemManager.GetListViewItems(ColumnType));
        }

        public void Fill(List<ConfiguratorImageListViewItem> items)
        {
            ImageListViewItem selectedItem = m_imageListView.SelectedItem;
            // The previous index is reapplied to the new items, so the selection lands on whatever
            // item now sits at that position.
            int selectedIndex = m_imageListView.Items.IndexOf(selectedItem);

            m_imageListView.BeginUpdate();

            m_imageListView.Clear();
            m_imageListView.SetIconSpacing(15, 15);

            m_imageListView.Items.AddRange(items.ToArray());
            m_imageListView.EndUpdate();

            m_imageListView.Refresh();

            if (selectedIndex >= 0)
            {
                m_isSelectedIndexChangeValid = false;
                m_imageListView.SetSelectedIndex(selectedIndex);
                m_isSelectedIndexChangeValid = true;
            }

            UpdateScrollBarVisibility();
        }


        public delegate void ItemChangedHandler(ConfiguratorImageListViewItem item, ConfiguratorColumns columnType);

        private void m_imageListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_isSelectedIndexChangeValid)
            {
                return;
            }

            // Only ConfiguratorImageListViewItem selections are forwarded; null or other item
            // types raise nothing.
            ConfiguratorImageListViewItem item = m_imageListView.SelectedItem as ConfiguratorImageListViewItem;

            if (item != null)
            {
                SelectedItemChanged?.Invoke(item, ColumnType);
            }
        }

        public event ItemChangedHandler SelectedItemChanged;

        public void SetSelectedItem(string selectedID)
        {
            // While disabled, selection requests are ignored.
            if (!IsEnabled)
            {
                return;
            }

            m_isSelectedIndexChangeValid = false;

            // A null or empty ID leaves the selection unchanged. The loop does not stop at a
            // match, so with duplicate IDs the last match wins.
            if (!string.IsNullOrEmpty(selectedID))
            {
                foreach (ConfiguratorImageListViewItem item in m_imageListView.Items)
                {
                    if (item.ID == selectedID)
                    {
                        m_imageListView.SetSelectedItem(item);
                    }
                }
            }

            m_isSelectedIndexChangeValid = true;
        }

        internal void SetSelectedIndex(int index)
        {
            if(!IsEnabled)
            {
                return;
            }

            m_isSelectedIndexChangeValid = false;
            // Indices at or past Count are ignored.
            if (m_imageListView.Items.Count > index)
            {
                m_imageListView.SetSelectedItem(m_imageListView.Items[index]);
            }
            m_isSelectedIndexChangeValid = true;
        }

        /// <summary>
        /// Enables or disables the list and the header button together.
        /// </summary>
        public bool IsEnabled 
        { 
            get
            {
                return m_imageListView.Enabled;
            }

            set
            {
                m_imageListView.Enabled = value;
                m_topButton.Enabled = value;
            }
        }

        internal void ClearSelection()
        {
            m_isSelectedIndexChangeValid = false;
            m_imageListView.ClearSelection();
            m_isSelectedIndexChangeValid = true;
        }

        internal void SetImageListContextMenu(ContextMenuStrip contextMenu)
        {
            m_imageListView.ContextMenuStrip = contextMenu;
        }

        public ConfiguratorImageListViewItem GetSelectedItem()
        {
            return m_imageListView.SelectedItem as ConfiguratorImageListViewItem;
        }

        internal void SetPanelNameWithTiming(TimeSpan time)
        {
            // For example, name "Items" and 1.2345 seconds show "Items (1.23)", with the number
            // formatted in the current culture.
            m_topButton.Text = m_panelName + " (" + Math.Round( time.TotalSeconds, 2) + ")";
        }

        internal void SetPanelNameWithoutTiming()
        {
            m_topButton.Text = m_panelName;
        }

        public event EventHandler DoubleClick;

        private void m_imageListView_DoubleClick(object sender, EventArgs e)
        {
            // Forwards the inner list view as sender, not this control.
            DoubleClick?.Invoke(sender, e);
        }
    }
}
