/*
 * Shows a grid of video items, limited to a given number of rows or expanded to the full list, and
 * opens a clicked item's YouTube page in the default browser. Fill only stores the items; nothing
 * appears until ShowList or ShowAllList copies them into m_itemsToShow, the list's ItemsSource. In
 * limited mode, resizing the control re-runs ShowList with the last row count so the visible count
 * follows the column count. The show-more label switches between the full list and one row.
 */
using System.Windows.Controls;
using Priteza.MiroTo.VideoServices;
using System.Collections.ObjectModel;
using static Priteza.Framework.Get;
using System.Windows.Input;
using System.Windows;
using System.Diagnostics;
using System;
using Priteza.Framework.Diagnostics;
using Priteza.MiroTo.WelcomeScreen.Resources.Styles;
using System.Windows.Media;
using Priteza.Framework;
using System.Collections.Generic;

namespace Priteza.MiroTo.WelcomeScreenNew
{
	/// <summary>
	/// Interaction logic for VideoListView.xaml
	/// </summary>
    public partial class VideoListView : UserControl
    {
        /// <summary>
        /// Width of one item cell, used to work out how many columns fit.
        /// </summary>
        private double m_itemWidth = 293;

        private ObservableCollection<VideoInfoItem> m_allVideoItems;
        public ObservableCollection<VideoInfoItem> m_itemsToShow = new ObservableCollection<VideoInfoItem> ();
        
        private bool m_showAllList = false;
        /// <summary>
        /// The last row count passed to ShowList. Zero means no limited view has been shown yet, so
        /// resizes are ignored.
        /// </summary>
        private int m_rowCount = 0;
        private bool m_showMore;

        public VideoListView()
        {
			this.InitializeComponent();

			SizeChanged += new SizeChangedEventHandler(ProjectsListControlNew_SizeChanged);
        }

        #region Internal methods

        internal void InitStringResources()
        {
            if (m_showMore)
                m_showMoreLabel.Content = ControlsStrings.SHOW_LESS;
            else
                m_showMoreLabel.Content = ControlsStrings.SHOW_MORE;
        }

        #endregion Internal methods

        private void ProjectsListControlNew_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (m_showAllList || m_rowCount == 0)
                return;

            ShowList(m_rowCount);
        }

        #region Event handling

        /// <summary>
        /// Null or empty input leaves an empty collection and shows the no-items label. The
        /// show-more state is always reset to collapsed.
        /// </summary>
        public void Fill(List<VideoInfoItem> videoItems)
        {
            m_showMore = false;
            m_showMoreLabel.Content = ControlsStrings.SHOW_MORE;
            m_allVideoItems = new ObservableCollection<VideoInfoItem>();

            if (videoItems == null || videoItems.Count == 0)
            {
                m_labelNoElements.Content = FrameworkStrings.NO_AVAILABLE_ITEMS;
                m_labelNoElements.Visibility = Visibility.Visible;
                return;
            }
            m_labelNoElements.Visibility = Visibility.Hidden;

            foreach (VideoInfoItem item in videoItems)
            {
                m_allVideoItems.Add(item);
            }
        }

        public void ShowList(int rowCount)
        {
            m_rowCount = rowCount;
            m_showAllList = false;
            m_itemsToShow.Clear();

            // The leftover width becomes the label's right margin, lining it up with the last
            // column. For example, with a width of 1000 and three columns, 1000 - 879 = 121,
            // giving a right margin of 136.
            var visibleItemsInRow = CauntColumnConverter.GetColumnCount(ActualWidth, m_itemWidth);
            var realItemWidth = (int)(ActualWidth - m_itemWidth * visibleItemsInRow);

            m_showMoreLabel.Margin = new Thickness(0, 2, 15 + realItemWidth, 0);

            int allVideoItemsCount =0;
            if (m_allVideoItems != null)
            {
                allVideoItemsCount += m_allVideoItems.Count;

                // Takes the first rowCount × columns items. For example, 2 rows × 3 columns shows
                // items 0–5, or fewer if the list is shorter.
                for (int i = 0; i < rowCount * visibleItemsInRow; i++)
                {
                    if (m_allVideoItems.Count <= i)
                        break;

                    m_itemsToShow.Add(m_allVideoItems[i]);
                }
            }

            // The label appears only when the items exceed a single row, whatever rowCount is.
            m_showMoreLabel.Visibility = allVideoItemsCount > visibleItemsInRow ? Visibility.Visible : Visibility.Hidden;
            m_listViewVideoItems.ItemsSource = m_itemsToShow;
        }

        public void ShowAllList()
        {
            m_showAllList = true;
            m_itemsToShow.Clear();

            if (m_allVideoItems != null)
            {                
                foreach (VideoInfoItem item in m_allVideoItems)
                {
                    m_itemsToShow.Add(item);
                }
            }

            m_listViewVideoItems.ItemsSource = m_itemsToShow;
        }

        internal void SetHeaderText(string name)
        {
            m_headerLabel.Content = name;
        }

        private void OnViewMain_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
                return;
            SelectItems(e);
        }

        private void SelectItems(MouseButtonEventArgs e)
        {
            FrameworkElement originalElement = e.OriginalSource as FrameworkElement;

            // The hit test starts at the clicked element. If that misses, it retries from the
            // element's logical parent.
            ListViewItem selectedListListVIewItem = GetListViewItemClicked(originalElement, m_listViewVideoItems);
            if (selectedListListVIewItem == null && originalElement != null)
                selectedListListVIewItem = GetListViewItemClicked(originalElement.Parent as FrameworkElement, m_listViewVideoItems);

            if (selectedListListVIewItem == null)
                return;

            VideoInfoItem item = selectedListListVIewItem.Content as VideoInfoItem;
            if (item == null)
                return;

            try
            {
                // The item Id is appended to a YouTube watch URL and opened through the shell.
                // Failures are reported, not rethrown.
                Process.Start(new ProcessStartInfo
                {
                    FileName = "https://www.youtube.com/watch?v=" + item.Id,
                    UseShellExecute = true
                });
            }
            catch(Exception exc)
            {
                ErrorManager.Report("VideoListView:SelectItems", exc);
            }
        }

        private ListViewItem GetListViewItemClicked(UIElement sender, UIElement listView)
        {
            if (sender == null)
                return null;
            // Maps the sender's top-left corner into list coordinates, hit-tests there, then walks
            // up visual parents until a ListViewItem is found or the root is reached.
            System.Windows.Point point = sender.TranslatePoint(new System.Windows.Point(0, 0), listView);
            DependencyObject hit = listView.InputHitTest(point) as DependencyObject;

            while (hit != null && hit is ListViewItem == false)
            {
                hit = VisualTreeHelper.GetParent(hit);
            }

            return hit as ListViewItem;
        }

        private void OnLabelShowMore_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_showMore = !m_showMore;
            if (m_showMore)
            {
                m_showMoreLabel.Content = ControlsStrings.SHOW_LESS;
                ShowAllList();
            }
            else
            {
                m_showMoreLabel.Content = ControlsStrings.SHOW_MORE;
                // Collapsing always returns to one row, whatever row count was used before
                // expanding.
                ShowList(1);
            }
        }

        /// <summary>
        /// Walks logical parents, not visual ones, and returns the first one that is a
        /// ScrollViewer, or null.
        /// </summary>
        private FrameworkElement GetParentScrollViewer(FrameworkElement element)
        {
            if (element == null)
                return null;

            if (element.Parent is ScrollViewer)
            {
                return element.Parent as FrameworkElement;
            }

            return GetParentScrollViewer(element.Parent as FrameworkElement);
        }

        private void OnListViewMain_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            FrameworkElement parent = GetParentScrollViewer(sender as FrameworkElement);
            if (parent == null)
                return;

            ScrollViewer scrollViewer;
            if ((scrollViewer = parent as ScrollViewer) != null)
            {
                // Scrolls the enclosing viewer instead of the list and marks the event handled.
                // For example, a Delta of 120 moves the offset up by 120.
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
                e.Handled = true;
            }
        }

        #endregion
    }
}
