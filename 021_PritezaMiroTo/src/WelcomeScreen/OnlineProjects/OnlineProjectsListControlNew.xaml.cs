/*
 * Shows online projects in a list that can be capped to a number of rows or can show everything,
 * and starts downloading a project when it is left-clicked. BuildList fills the full item
 * collection from ProjectInfo records. ShowList or ShowAllList then copies items into a second
 * collection and makes it the ListView's source, so the display changes only after one of those
 * two is called. A click finds the list item under the cursor, raises StartDownloadingProject,
 * then queues the download-and-open call on the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.MiroTo.OnlineServices;
using Priteza.Web.Services.Model;
using Priteza.Utils.WPF;

namespace Priteza.MiroTo.WelcomeScreen.OnlineProjects
{
    /// <summary>
    /// Interaction logic for OnlineProjectsListControlNew.xaml
    /// </summary>
    public partial class OnlineProjectsListControlNew : UserControl
    {
        private readonly ObservableCollection<OnlineProjectItem> m_projects;
        private readonly ObservableCollection<OnlineProjectItem> m_projectsToShow;
        private const int ColumnCount = 5; // maximum number of items within row

        public OnlineProjectsListControlNew()
        {
            InitializeComponent();
            m_projects = new ObservableCollection<OnlineProjectItem>();
            m_projectsToShow = new ObservableCollection<OnlineProjectItem>();
        }

        public void BuildList(List<ProjectInfo> sampleProjects)
        {
            m_projects.Clear();
            if (sampleProjects == null || sampleProjects.Count == 0)
            {
                return;
            }

            foreach (ProjectInfo projectInfo in sampleProjects)
            {
                m_projects.Add(new OnlineProjectItem(projectInfo));
            }
        }

        /// <summary>
        /// Copies the first rowCount × 5 items in order. For example, rowCount 2 allows up to 10
        /// items, but with 7 projects all 7 are shown; rowCount 0 or less shows nothing.
        /// </summary>
        public void ShowList(int rowCount)
        {
            m_projectsToShow.Clear();
            for (int i = 0; i < (rowCount * ColumnCount); i++)
            {
                if (m_projects.Count <= i)
                    break;
                m_projectsToShow.Add(m_projects[i]);
            }

            m_listViewMain.ItemsSource = m_projectsToShow;
        }

        public void ShowAllList()
        {
            m_projectsToShow.Clear();
            for (int i = 0; i < m_projects.Count; i++)
            {
                m_projectsToShow.Add(m_projects[i]);
            }

            m_listViewMain.ItemsSource = m_projectsToShow;
        }

        public event EventHandler StartDownloadingProject;
        private void OnListView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
                return;

            OnlineProjectItem item = GetItemUnderCursor(e);
            if (item == null)
                return;
            // The event is raised synchronously with a null sender, while the download itself is
            // queued at Normal priority so it runs only after this mouse handler has returned.
            StartDownloadingProject?.Invoke(null, EventArgs.Empty);
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => 
            { Priteza360Helper.DownloadAndOpenProjectInFullScreen(item.ProjectInfo.PublishedId.ToString()); }));
        }

        private OnlineProjectItem GetItemUnderCursor(MouseEventArgs e)
        {
            // Hit-tests at the cursor and walks up the visual tree to the nearest ListViewItem; a
            // click in the gaps between items finds none and yields null.
            Point p = e.GetPosition(this);
            HitTestResult r = VisualTreeHelper.HitTest(this, p);
            DependencyObject o = r.VisualHit;

            while (o != null)
            {
                if (o is ListViewItem) break;
                o = VisualTreeHelper.GetParent(o);
            }

            ListViewItem item = o as ListViewItem;
            OnlineProjectItem rezItem = item?.Content as OnlineProjectItem;
            return rezItem;
        }

        private void OnItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            TextBlock item = (TextBlock)sender;
            item.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // A tooltip with the full text is set only when the block is narrower than half its
            // unconstrained width: with a desired width of 200, an actual width of 90 gets one and
            // 120 does not.
            string toolTip = (item.ActualWidth < item.DesiredSize.Width / 2) ? item.Text : null;
            ToolTipService.SetToolTip((TextBlock)sender, toolTip);
        }

        private void OnMouseWheel(object sender, RoutedEventArgs e)
        {
        }
    }
}
