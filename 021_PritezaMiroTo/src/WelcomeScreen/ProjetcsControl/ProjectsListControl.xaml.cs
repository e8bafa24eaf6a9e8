/*
 * Shows local ProjectRecords in a ListView and reports a left-click on an item through the
 * OnOpenProject event. BuildList replaces the bound collection's contents and sets it as
 * ItemsSource, and ResetList empties that same collection, which clears the view. Mouse-wheel
 * scrolling is redirected to the element named Scroll once OnScroll_Loaded has run.
 */
using Priteza.Framework.Document;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Utils.WPF;

namespace Priteza.MiroTo.WelcomeScreen.ProjetcsControl
{
    /// <summary>
    /// Interaction logic for ProjectsListControl.xaml
    /// </summary>
    public partial class ProjectsListControl : UserControl
    {
        private readonly ObservableCollection<ProjectListItem> m_projects;

        public ProjectsListControl()
        {
            InitializeComponent();
            m_projects = new ObservableCollection<ProjectListItem>();
        }

        /// <summary>
        /// projects must not be null; an empty list just leaves the view empty.
        /// </summary>
        public void BuildList(List<ProjectRecord> projects)
        {
            m_projects.Clear();
            foreach (var projectRecord in projects)
            {
                m_projects.Add(new ProjectListItem(projectRecord));
            }

            m_listViewMain.ItemsSource = m_projects;
        }

        public void ResetList()
        {
            m_projects.Clear();
        }

        internal delegate void OpenProjectDelegate(ProjectRecord projectRecord);

        internal event OpenProjectDelegate OnOpenProject;



        /// <summary>
        /// Only the left button counts, and clicks that land outside any ListViewItem are ignored.
        /// </summary>
        private void OnListView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
                return;

            ProjectListItem selItem = GetItemUnderCursor(e);
            if (selItem == null)
                return;

            InvokeOpenProject(selItem.ProjectRecord);
        }

        private void InvokeOpenProject(ProjectRecord projectRecord)
        {
            OnOpenProject?.Invoke(projectRecord);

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

        /// <summary>
        /// Обработка события при изменении разрешения для ListViewItem-а
        /// </summary>
        private void OnItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Sets the full text as a tooltip only when the block is shown at less than half the
            // width it would take unconstrained, and clears the tooltip otherwise.
            TextBlock item = (TextBlock)sender;
            item.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            string toolTip = (item.ActualWidth < item.DesiredSize.Width / 2) ? item.Text : null;
            ToolTipService.SetToolTip((TextBlock)sender, toolTip);
        }

        private void OnScroll_Loaded(object sender, RoutedEventArgs e)
        {
            // Passing true registers the handler for wheel events already marked handled, which
            // the ListView's own scrolling would otherwise keep from reaching this handler.
            m_listViewMain.AddHandler(MouseWheelEvent, new RoutedEventHandler(OnMouseWheel), true);
        }

        private void OnMouseWheel(object sender, RoutedEventArgs e)
        {
            MouseWheelEventArgs mouceArgs = (MouseWheelEventArgs)e;
            double mouceDelta = mouceArgs.Delta;
            double curOffset = Scroll.VerticalOffset;
            // Delta is positive when the wheel turns away from the user, so subtracting it scrolls
            // up; one standard notch of 120 moves the offset up by 120.
            Scroll.ScrollToVerticalOffset(curOffset - mouceDelta);
        }
    }
}
