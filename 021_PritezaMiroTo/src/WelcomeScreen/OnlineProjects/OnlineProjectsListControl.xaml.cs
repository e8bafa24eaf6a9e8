/*
 * Shows online projects as a list of OnlineProjectItem rows built from ProjectInfo records. A left
 * click on a row raises StartDownloadingProject and then queues a download-and-open of that row's
 * project by its published id. The clicked row is found by hit testing and walking up the visual
 * tree. Text blocks get their full text as a tooltip when squeezed, and wheel input on the list
 * scrolls an outer viewer named Scroll.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Priteza.Web.Services.Model;
using Priteza.MiroTo.OnlineServices;

namespace Priteza.MiroTo.WelcomeScreen.OnlineProjects
{

    public partial class OnlineProjectsListControl
    {

        #region Constructors

        public OnlineProjectsListControl()
        {
            InitializeComponent();

            m_projects = new ObservableCollection<OnlineProjectItem>();
        }

        #endregion Constructors

        #region Member Functions

        /// <summary>
        /// Clears old items first, so null or empty input leaves the list empty; ItemsSource is
        /// only assigned when at least one project was added.
        /// </summary>
        public void BuildList(List<ProjectInfo> sampleProjects)
        {
            m_projects.Clear();

            if ((sampleProjects == null) || (sampleProjects.Count == 0))
                return;

            foreach (var project in sampleProjects)
            {
                m_projects.Add(new OnlineProjectItem(project));
            }

            m_listViewMain.ItemsSource  = m_projects;
        }

        #endregion

        #region Events

        public event EventHandler StartDownloadingProject;

        #endregion Events

        #region Event Handlers
        private void OnListView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
                return;

            var item    = GetItemUnderCursor(e);
            if (item == null)
                return;

            // Raised with a null sender before the open is queued, so handlers run first.
            StartDownloadingProject?.Invoke(null,EventArgs.Empty);

            //We want to show the viewer after the wait cursor is shown.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                Priteza360Helper.DownloadAndOpenProjectInFullScreen(item.ProjectInfo.PublishedId.ToString());
            }));
        }
        OnlineProjectItem GetItemUnderCursor(MouseEventArgs e)
        {
            var pt      = e.GetPosition(this);

            var result  = VisualTreeHelper.HitTest(this, pt);
            var dooh    = result.VisualHit;
            // Climbs from the hit element to the nearest ListViewItem; the result is null when the
            // click is outside any row or the row content is not an OnlineProjectItem.
            while (dooh != null)
            {
                if (dooh is ListViewItem)
                    break;

                dooh    = VisualTreeHelper.GetParent(dooh);
            }

            var lvi = dooh as ListViewItem;
            return (lvi?.Content as OnlineProjectItem);
        }

        #endregion Event Handlers

        private void OnItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var tb      = (TextBlock)sender;

            tb.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

            // E.g. 80 shown of 200 desired gets the tip, 120 of 200 gets null, which clears it.
            var tip = (tb.ActualWidth < tb.DesiredSize.Width/2) ? tb.Text : null;
            ToolTipService.SetToolTip(tb, tip);
        }

        private void Scroll_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Passing true also delivers wheel events the ListView already handled.
            m_listViewMain.AddHandler(MouseWheelEvent, new RoutedEventHandler(OnMouseWheel), true);
        }

        private void OnMouseWheel(object sender, RoutedEventArgs e)
        {
            var args = (MouseWheelEventArgs)e;
            double delta = args.Delta;

            double offset = Scroll.VerticalOffset;
            // Subtracting Delta means a wheel-up notch of 120 moves the offset 120 units toward
            // the top.
            Scroll.ScrollToVerticalOffset(offset - delta);
        }

        #region Fields
        private readonly ObservableCollection<OnlineProjectItem>    m_projects;
        #endregion Fields

    }
}
