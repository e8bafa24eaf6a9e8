/*
 * A WPF control that lists online projects and reports the one the user picks. BuildList wraps
 * each ProjectInfo in an OnlineProjectItem inside a collection the control owns and binds the list
 * view to it. A left click finds the item under the cursor. For a project that is not public, it
 * first shows EnterProjectPinDialog modally and goes on only if the password was accepted. It then
 * raises StartDownloadingProject, and after it ProjectItemMouseDown with the project and the
 * password. Heavily truncated text blocks get a tooltip, and the wheel scrolls the outer scroll
 * viewer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.MiroTo.WelcomeScreen.OnlineProjects;
using Priteza.Framework;
using Priteza.Web.Services.Model;
using System.Collections.ObjectModel;
using Priteza.Framework.Settings;

namespace Priteza.MiroTo.WelcomeScreen.Viewer
{
    /// <summary>
    /// Interaction logic for Priteza360ProjectsListControl.xaml
    /// </summary>
    public partial class Priteza360ProjectsListControl : UserControl
    {
        private readonly ObservableCollection<OnlineProjectItem> m_projects;

        public Priteza360ProjectsListControl()
        {
            this.InitializeComponent();

            m_projects = new ObservableCollection<OnlineProjectItem>();
        }

        public void BuildList(List<ProjectInfo> sampleProjects)
        {
            m_projects.Clear();
            // Null or empty input just clears the list; once bound, the view empties too, since it
            // shows the same collection.
            if (sampleProjects == null || sampleProjects.Count == 0)
                return;

            foreach (var item in sampleProjects)
            {
                m_projects.Add(new OnlineProjectItem(item));
            }

            m_listViewMain.ItemsSource = m_projects;
        }

        #region Events
        /// <summary>
        /// pass is null for a public project; otherwise it is the password the dialog accepted.
        /// </summary>
        public delegate void ProjectItemHandler(ProjectInfo info, string pass);
        public event ProjectItemHandler ProjectItemMouseDown;

        public event EventHandler StartDownloadingProject;
        #endregion

        #region Event Handlers
        /// <summary>
        /// A left click on an item hands its project on; a project that is not public asks for its
        /// PIN first, and a cancelled PIN dialog hands on nothing.
        /// </summary>
        private void OnListView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
                return;

            OnlineProjectItem item = GetItemUnderCursor(e);
            if (item == null)
                return;

            string pass = null;
            if (!item.ProjectInfo.IsPublic)
            {
                // The dialog is disposed when the using block ends, after ProjectPass has been
                // read.
                using (EnterProjectPinDialog dialog = new EnterProjectPinDialog())
                {
                    dialog.SetItem(item);
                    if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;
                    pass = dialog.ProjectPass;
                }
            }

            // Listeners are told about the download before they receive the project in
            // ProjectItemMouseDown.
            StartDownloadingProject?.Invoke(this, EventArgs.Empty);
            ProjectItemMouseDown?.Invoke(item.ProjectInfo, pass);
        }

        private void OnItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            TextBlock txt = (TextBlock) sender;
            // Measuring with unlimited space gives the width the text would take on one unbroken
            // line.
            txt.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));

            // Tooltip only when the shown width is under half of that: actual 90 with desired 200
            // gets one, and actual 120 does not. Null clears any earlier tooltip.
            var result = txt.ActualWidth < txt.DesiredSize.Width / 2 ? txt.Text : null;
            ToolTipService.SetToolTip(txt, result);
        }

        private void Scroll_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Passing true makes OnMouseWheel run even for wheel events the list view has already
            // handled.
            m_listViewMain.AddHandler(MouseWheelEvent, new RoutedEventHandler(OnMouseWheel), true);
        }
        #endregion

        private void OnMouseWheel(Object sender, RoutedEventArgs e)
        {
            MouseWheelEventArgs eArg = (MouseWheelEventArgs)e;
            double val = eArg.Delta;
            double offs = Scroll.VerticalOffset;
            // Subtracting Delta scrolls up for a positive delta: offset 300 with delta 120 becomes
            // 180.
            Scroll.ScrollToVerticalOffset(offs - val);
        }

        private OnlineProjectItem GetItemUnderCursor(MouseEventArgs e)
        {
            Point point = e.GetPosition(this);
            HitTestResult result = VisualTreeHelper.HitTest(this, point);

            // walk up from the hit element to its list item
            DependencyObject hitObject = result.VisualHit;
            // Reaches null when the click missed every list item, and the method then returns
            // null.
            while (hitObject != null && !(hitObject is ListViewItem))
                hitObject = VisualTreeHelper.GetParent(hitObject);

            var listItem = hitObject as ListViewItem;
            return listItem != null ? listItem.Content as OnlineProjectItem : null;
        }
    }
}
