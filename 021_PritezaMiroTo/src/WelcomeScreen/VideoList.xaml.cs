/*
 * Shows a list of video items and plays whichever one the user left-clicks. Fill swaps in a new
 * bound collection on every call and shows a "no items" label for empty input. A click is
 * hit-tested up to its ListViewItem, and the item's Id goes to a player form that is disposed once
 * PlayVideo returns.
 */
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.MiroTo.VideoServices;
using s = Priteza.Framework.FrameworkStrings;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Timer = System.Timers.Timer;


namespace Priteza.MiroTo.WelcomeScreen
{
    public partial class VideoList
    {
        public VideoList()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Replaced on every Fill call, so items never pile up across calls.
        /// </summary>
        private ObservableCollection<VideoInfoItem> VideoInfoItems { get; set; }

        public void Fill(List<VideoInfoItem> videoItems)
        {
            // Created before the try so the finally block always has something to bind. On empty
            // input the list view gets an empty collection, which clears any earlier items.
            VideoInfoItems = new ObservableCollection<VideoInfoItem>();
            try
            {
                // Null and an empty list are handled the same way, and the early return still runs
                // the finally binding.
                if (videoItems == null || videoItems.Count == 0)
                {
                    m_labelNoElements.Content = Priteza.Framework.FrameworkStrings.NO_AVAILABLE_ITEMS;
                    m_labelNoElements.Visibility = Visibility.Visible;
                    return;
                }

                m_labelNoElements.Visibility = Visibility.Collapsed;
                // ToList makes a copy, so the loop runs over a snapshot of the caller's list.
                foreach (VideoInfoItem videoInfoItem in videoItems.ToList())
                {
                    VideoInfoItems.Add(videoInfoItem);
                }
                                
            }
            finally
            {
                m_listViewVideoItems.ItemsSource = VideoInfoItems;
            }
        }

        
        private void OnViewMain_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button starts playback. The preview event sees the click before the
            // ListView handles it.
            if (e.ChangedButton != MouseButton.Left) return;
            SelectItems(e);
        }

        private void SelectItems(MouseButtonEventArgs e)
        {
            ListViewItem listViewItem = GetListViewItemClicked((FrameworkElement)e.OriginalSource, m_listViewVideoItems);
            if (listViewItem == null) return;
            VideoInfoItem videoInfoItem = listViewItem.Content as VideoInfoItem;
            if (videoInfoItem == null) return;
            // The player form is disposed as soon as PlayVideo returns.
            using (var youtubePlayer= new YoutubePlayerForm())
            {
                youtubePlayer.PlayVideo(videoInfoItem.Id);
            }
        }

        private ListViewItem GetListViewItemClicked(UIElement sender, UIElement listView)
        {
            // Maps the clicked element's origin into list view coordinates and hit-tests there.
            // For example, a TextBlock inside an item template maps to a point inside that item's
            // container.
            Point pt = sender.TranslatePoint(new Point(), listView);
            DependencyObject potentialItemClicked = listView.InputHitTest(pt) as DependencyObject;
            // Walks up visual parents until it finds a ListViewItem or runs out of parents. Clicks
            // on empty space or on non-item chrome return null.
            while (potentialItemClicked != null && !(potentialItemClicked is ListViewItem))
            {
                potentialItemClicked = VisualTreeHelper.GetParent(potentialItemClicked);
            }
            return potentialItemClicked as ListViewItem;
        }
    }
}
