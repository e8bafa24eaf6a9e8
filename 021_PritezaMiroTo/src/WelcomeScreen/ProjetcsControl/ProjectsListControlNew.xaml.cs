/*
 * Shows project tiles from up to three sources: local ProjectRecords, online ProjectInfos and
 * ready-made ProjectListItems, each set by its own Set method. ShowList fills the bound collection
 * with the first rows of each source, sized to how many 216-unit columns fit the current width,
 * and repeats on every resize. ShowAllList shows everything, and the show-more label toggles
 * between the two. A left click either marks the item selected when UseSelection is set, opens a
 * local project through OnOpenProject, or raises StartDownloadingProject and queues a download for
 * an online one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Priteza.Framework.Document;
using Priteza.Utils.WPF;
using Priteza.MiroTo.WelcomeScreen.Resources.Styles;
using Priteza.Web.Services.Model;
using Priteza.MiroTo.OnlineServices;
using WPFControls.Utils;

namespace Priteza.MiroTo.WelcomeScreen.ProjetcsControl
{
    /// <summary>
    /// Interaction logic for ProjectsListControlNew.xaml
    /// </summary>
    public partial class ProjectsListControlNew : UserControl
    {
        /// <summary>
        /// The three item sources; any of them can be null, and ShowList and ShowAllList skip a
        /// null source. Records and infos are wrapped in new ProjectListItems on each redraw, while
        /// items from m_projectsItems are reused as they are.
        /// </summary>
        private List<ProjectInfo> m_projectsInfo;
        private List<ProjectRecord> m_projectsRecord;
        private List<ProjectListItem> m_projectsItems;
        private readonly ObservableCollection<ProjectListItem> m_projectsToShow;
        /// <summary>
        /// Width per tile, used both to count columns and to size the show-more label's right
        /// margin.
        /// </summary>
        private readonly double m_itemWidth = 216F;
        /// <summary>
        /// Set by ShowAllList and cleared by ShowList. While it is set, or while m_rowCount is
        /// still 0 because ShowList has not run, resizing does not rebuild the list.
        /// </summary>
        private bool m_showAllList = false;
        private int m_rowCount = 0;
        private bool m_showMore = false; 
        /// <summary>
        /// Counts mouse moves over the list; from the second move on, ReactOnMouseEnter is switched
        /// on.
        /// </summary>
        private int m_mouseMove = 0;

        public ProjectsListControlNew()
        {
            InitializeComponent();
            m_projectsToShow = new ObservableCollection<ProjectListItem>();
            SizeChanged += ProjectsListControlNew_SizeChanged;
            // The ListView is bound to m_projectsToShow once here, so every later Clear and Add
            // changes what is displayed without rebinding.
            m_listViewMain.ItemsSource = m_projectsToShow;
        }

        public bool UseSelection { get; set; }


        private void ProjectsListControlNew_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if(m_showAllList || m_rowCount == 0)
            {
                return;
            }
            ShowList(m_rowCount);
        }

        /// <summary>
        /// Only stores the list and resets the label to show-more; nothing is displayed until
        /// ShowList or ShowAllList runs. SetProjectInfo and SetProjectItems follow the same rule.
        /// </summary>
        public void SetProjectRecords(List<ProjectRecord> projects)
        {
            m_showMore = false;
            m_showMoreLabel.Content = ControlsStrings.SHOW_MORE;
            m_projectsRecord = projects;
        }

        public void SetProjectInfo(List<ProjectInfo> projects)
        {
            m_showMore = false;
            m_showMoreLabel.Content = ControlsStrings.SHOW_MORE;
            m_projectsInfo = projects;
        }

        public void SetProjectItems(List<ProjectListItem> projects)
        {
            m_showMore = false;
            m_showMoreLabel.Content = ControlsStrings.SHOW_MORE;
            m_projectsItems = projects;
        }

        /// <summary>
        /// Each non-null source adds up to rowCount × columnCount of its first items, so with two
        /// sources set the list can hold twice that many.
        /// </summary>
        public void ShowList(int rowCount = 1)
        {   
            m_rowCount = rowCount;

            m_showAllList = false;
            m_projectsToShow.Clear();
            int columnCount = CauntColumnConverter.GetColumnCount(ActualWidth, m_itemWidth);
            // Whatever width is left after the full columns becomes the label's right margin,
            // keeping the label aligned with the last tile. For example, if the converter gives 4
            // columns at a width of 1000, the margin is 1000 − 864 = 136.
            var rightMargin = (int)(ActualWidth - m_itemWidth * columnCount);
            m_showMoreLabel.Margin = new Thickness(0, 2, rightMargin, 0);
            int itemsCount = 0;

            if(m_projectsRecord != null)
            {
                itemsCount += m_projectsRecord.Count;

                for (int i = 0; i < (rowCount * columnCount); i++)
                {
                    if (m_projectsRecord.Count <= i)
                        break;
                    m_projectsToShow.Add(new ProjectListItem(m_projectsRecord[i]));
                }
            }

            if(m_projectsInfo != null)
            {
                itemsCount += m_projectsInfo.Count;

                for (int i = 0; i < (rowCount * columnCount); i++)
                {
                    if (m_projectsInfo.Count <= i)
                        break;
                    m_projectsToShow.Add(new ProjectListItem(m_projectsInfo[i]));
                }
            }

            if(m_projectsItems != null)
            {
                itemsCount += m_projectsItems.Count;

                for (int i = 0; i < (rowCount * columnCount); i++)
                {
                    if (m_projectsItems.Count <= i)
                        break;
                    m_projectsToShow.Add(m_projectsItems[i]);
                }
            }

            // itemsCount is the total across all sources, not just what is shown. The label
            // appears once there are more items than fit in one row, even when rowCount is larger
            // and everything already fits.
            if (itemsCount > columnCount)
                m_showMoreLabel.Visibility = Visibility.Visible;
            else
                m_showMoreLabel.Visibility = Visibility.Hidden;

            // Only the label's visibility changes here; a header row set to zero height by
            // HideHeader stays at zero height.
            if (itemsCount == 0)
                m_headerLabel.Visibility = Visibility.Collapsed;
            else
                m_headerLabel.Visibility = Visibility.Visible;
        }

        internal void InitStringResources()
        {
            if(m_showMore)
            {
                m_showMoreLabel.Content = ControlsStrings.SHOW_LESS;
            }
            else
            {
                m_showMoreLabel.Content = ControlsStrings.SHOW_MORE;
            }
        }

        internal void SetHeaderText(string name)
        {
            m_headerLabel.Content = name;
        }

        /// <summary>
        /// Unlike ShowList, this ignores width and row count, and it sets m_showAllList so later
        /// resizes leave the full list in place.
        /// </summary>
        public void ShowAllList()
        {
            m_showAllList = true;
            m_projectsToShow.Clear();
            if (m_projectsRecord != null)
            {
                foreach(var projectRecord in m_projectsRecord)
                    m_projectsToShow.Add(new ProjectListItem(projectRecord));
            }

            if(m_projectsInfo != null)
            {
                foreach (var info in m_projectsInfo)
                    m_projectsToShow.Add(new ProjectListItem(info));
            }

            if(m_projectsItems!= null)
            {
                foreach (var item in m_projectsItems)
                    m_projectsToShow.Add(item);
            }
        }

        internal delegate void OpenProjectDelegate(ProjectRecord projectRecord);

        internal event OpenProjectDelegate OnOpenProject;
        public event EventHandler StartDownloadingProject;

        /// <summary>
        /// Clears every shown item's flag first, so at most one item is selected; -1 or an index
        /// past the end leaves none selected.
        /// </summary>
        internal void SetSelectedProject(int index)
        {
            foreach(var item in m_projectsToShow)
            {
                item.IsSelected = false;
            }
            if(index == -1)
                return;
            if(m_projectsToShow.Count> index)
            {
                m_projectsToShow[index].IsSelected = true;
            }
        }

        internal ProjectListItem GetSelectedItem()
        {
            foreach (var item in m_projectsToShow)
            {
                if (item.IsSelected)
                    return item;
            }
            return null;
        }


        private void OnListView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
                return;

            ProjectListItem selItem = GetItemUnderCursor(e);
            if (selItem == null)
                return;
            // In selection mode a click never opens or downloads anything. OnSelectionChanged
            // fires before the flag is moved, so handlers that call GetSelectedItem at that point
            // still see the previous item.
            if(UseSelection)
            {
                InvokeSelecteionChanged();
                SetSelectedProject(m_projectsToShow.IndexOf(selItem));
                return;
            }

            // Each constructor sets at most one of ProjectRecord and ProjectInfo, so at most one
            // branch runs. Items built from a name, image and path set neither and do nothing when
            // clicked here.
            if(selItem.ProjectRecord != null)
            {
                InvokeOpenProject(selItem.ProjectRecord);
            }
            if (selItem.ProjectInfo != null)
            {
                StartDownloadingProject?.Invoke(null, EventArgs.Empty);
                // StartDownloadingProject is raised synchronously with a null sender; the download
                // is queued at Normal priority so it runs only after this mouse handler has
                // returned.
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => 
                { Priteza360Helper.DownloadAndOpenProjectInFullScreen(selItem.ProjectInfo.PublishedId.ToString()); }));
            }
        }

        private void InvokeOpenProject(ProjectRecord projectRecord)
        {
            OnOpenProject?.Invoke(projectRecord);
        }

        internal event EventHandler OnSelectionChanged;

        private void InvokeSelecteionChanged()
        {
            OnSelectionChanged?.Invoke(this, new EventArgs());
        }
        private ProjectListItem GetItemUnderCursor(MouseEventArgs e)
        {
            Point p = e.GetPosition(this);
            HitTestResult r = VisualTreeHelper.HitTest(this, p);
            DependencyObject o = r.VisualHit;

            while (o != null)
            {
                if (o is ListViewItem) break;
                o = VisualTreeHelper.GetParent(o);
            }

            ListViewItem item = o as ListViewItem;
            ProjectListItem rezItem = item?.Content as ProjectListItem;
            return rezItem;
        }

        private void OnItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            TextBlock item = (TextBlock)sender;
            item.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            string toolTip = (item.ActualWidth < item.DesiredSize.Width / 2) ? item.Text : null;
            ToolTipService.SetToolTip((TextBlock)sender, toolTip);
        }

        internal void HideHeader()
        {
            m_headerLabel.Visibility = Visibility.Collapsed;
            m_headerRow.Height = new GridLength(0);
        }

        private void OnLabelShowMore_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_showMore = !m_showMore;
            if(m_showMore)
            {
                m_showMoreLabel.Content = ControlsStrings.SHOW_LESS;
                ShowAllList();
            }
            else
            {
                m_showMoreLabel.Content = ControlsStrings.SHOW_MORE;
                ShowList(1);
            }
        }

        /// <summary>
        /// Climbs the logical Parent chain, not the visual tree, and returns the first
        /// ScrollViewer. It stops with null at the root or at a parent that is not a
        /// FrameworkElement.
        /// </summary>
        private FrameworkElement GetParentScrollViewer(FrameworkElement element)
        {
            if (element == null)
                return null;
            if (element.Parent is ScrollViewer)
                return element.Parent as FrameworkElement;
            return GetParentScrollViewer(element.Parent as FrameworkElement);
        }

        private void OnListViewMain_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var parentScroller = GetParentScrollViewer(sender as FrameworkElement) ;
            if (parentScroller == null)
            {
                 return;
            }
            
            if(parentScroller is ScrollViewer scroll)
            {
                // Subtracting Delta scrolls up when the wheel turns away from the user, so one
                // 120-unit notch moves the outer offset by 120. Marking the event handled keeps
                // the ListView's own scrolling from acting on the same event.
                scroll.ScrollToVerticalOffset(scroll.VerticalOffset - e.Delta );
                e.Handled = true;
            }
        }

        /// <summary>
        /// While this is false, MouseEnter and MouseLeave on the item borders are marked handled.
        /// It turns true on the first MouseLeave or on the second mouse move over the list, and
        /// nothing in this class sets it back.
        /// </summary>
        public bool ReactOnMouseEnter { get; set; }
        private void SourceBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            if(!ReactOnMouseEnter)
                e.Handled = true;
        }

        private void SourceBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!ReactOnMouseEnter)
                e.Handled = true;
            ReactOnMouseEnter = true;
        }

        private void m_listViewMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_mouseMove >= 1)
                ReactOnMouseEnter = true;
            m_mouseMove ++ ;
        }
    }

    /// <summary>
    /// Display model for one tile, built from a local ProjectRecord, an online ProjectInfo, or a
    /// name with a ready image and file path; it also carries a selection flag.
    /// </summary>
    public class ProjectListItem : INPCItem
    {
        public ProjectListItem(ProjectRecord projectRecord)
        {
            Name = projectRecord.Name;
            ProjectRecord = projectRecord;
            IsSelected = false;
        }

        public ProjectListItem(ProjectInfo projectInfo)
        {
            Name = projectInfo.Name;
            ImageUrl = projectInfo.PreviewUrl;
            ProjectInfo = projectInfo;
            IsSelected = false;
        }

        /// <summary>
        /// The image given here becomes the cached thumbnail. If it is null, Thumbnail falls back
        /// as in the other cases, and IsCurrentProject lets it try the current project's
        /// preview.jpg.
        /// </summary>
        public ProjectListItem(string projectName, ImageSource image, string filePath , bool isCurrentProject = false)
        {
            Name = projectName;
            m_cachedImage = image;
            FilePath = filePath;
            IsCurrentProject = isCurrentProject;
            IsSelected = false;
        }

        public string FilePath { get; }

        public bool IsCurrentProject { get; }

        public string Name { get; private set; }

        private ImageSource m_cachedImage;
        public ImageSource Thumbnail
        {
            get
            {
                // Lookup order is: the cached image, the record's preview image, the image for
                // ImageUrl, then the current project's preview.jpg when IsCurrentProject is set,
                // and finally a 1x1 placeholder.
                if (m_cachedImage != null)
                    return m_cachedImage;

                if (ProjectRecord != null)
                {
                    m_cachedImage = ProjectRecord.PreviewImage.ToImageSource();
                    return m_cachedImage;
                }

                BitmapImage image = null;

                if (!string.IsNullOrEmpty(ImageUrl))
                {
                    // A URL image comes from the shared static cache and is returned without being
                    // stored in m_cachedImage; only the fallbacks are cached per item.
                    image = GetImage(ImageUrl);
                }
                if (image == null)
                {
                    System.Drawing.Image img = null;
                    if (IsCurrentProject)
                    {
                        img = GetCurrentProjectPreview(System.IO.Path.Combine(Framework.Get.DocumentManager.CurrentProjectFolder, "preview.jpg"));
                    }
                    if (img == null)
                        img = new System.Drawing.Bitmap(1, 1);
                    m_cachedImage = img.ToImageSource();
                    return m_cachedImage;
                }
                else
                    return image;
            }
        }

        public System.Drawing.Image GetCurrentProjectPreview(string fileName)
        {
            try
            {
                if (!System.IO.File.Exists(fileName))
                    return null;
                if (!Framework.Util.ImageUtil.TryReadImageFromFile(fileName, out System.Drawing.Image image, true))
                    return null;
                return image;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public ProjectRecord ProjectRecord { get; private set; }

        public string ImageUrl { get; private set; }

        public ProjectInfo ProjectInfo { get; private set; }
        /// <summary>
        /// Shared by all items and keyed by the exact URL string, so each URL is loaded once per
        /// process; entries are never removed.
        /// </summary>
        private static Dictionary<string, BitmapImage> m_images = new Dictionary<string, BitmapImage>();
        private static BitmapImage GetImage(string imageUrl)
        {
            if (m_images.ContainsKey(imageUrl))
                return m_images[imageUrl];

            var image = new BitmapImage();
            try
            {
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.Default;
                image.UriSource = new Uri(imageUrl, UriKind.Absolute);
                image.EndInit();
            }
            catch (Exception)
            {
                // A failed load is cached as null too, so later calls for that URL return null at
                // once, and the caller uses its fallback instead of loading again.
                image = null;
            }

            m_images.Add(imageUrl, image);
            return m_images[imageUrl];
        }

        private bool m_isSelected;
        public bool IsSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                SetValue(ref m_isSelected, value);
            }
        }
    }
}
