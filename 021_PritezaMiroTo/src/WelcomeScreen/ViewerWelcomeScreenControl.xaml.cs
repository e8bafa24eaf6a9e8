/*
 * Welcome window tied to a Windows Forms main form. When shown, it sizes itself for the device DPI
 * and loads sample projects in a background task. Search text is looked up after a 400 ms pause in
 * typing. A refresh cancels the previous SampleProjectsTokenSource, and the dispatcher callback in
 * ShowProjects checks the token before touching controls, so a cancelled fetch leaves the list
 * alone. Clicking a sample item downloads it and raises one of two public delegates. Closing,
 * Escape and the close button all just hide the window. Skin and edition events re-apply images
 * and strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priteza.Web.Services.Model;
using Priteza.MiroTo.WelcomeScreen.Viewer;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.Util;
using Priteza.Framework.Document;
using Priteza.MiroTo.OnlineServices;
using Priteza.Utils.WPF;
using Matrix = System.Windows.Media.Matrix;
using Timer = System.Windows.Forms.Timer;

namespace Priteza.MiroTo.WelcomeScreen
{
    public partial class ViewerWelcomeScreenControl
    {
        /// <summary>
        /// Invoked with the downloaded project's file name when an item with type id 30 is clicked.
        /// These are public delegate fields, not events, so any holder can invoke or overwrite
        /// them.
        /// </summary>
        public EventHandler<string> Priteza360ProjectItemClick;
        /// <summary>
        /// Invoked with a downloaded group object, after a DefaultConnector has been assigned to
        /// it, for type id 50.
        /// </summary>
        public EventHandler<GroupObject> Priteza3603DModelItemClick;

        private static readonly System.Windows.Media.ImageSource m_topRightBg = WPFControls.Utils.ImageUtils.GetBitmapImage(new Uri("Resources/TopRightBG2.png", UriKind.Relative));
        private static readonly System.Windows.Media.ImageSource m_topRightBgBraverex = WPFControls.Utils.ImageUtils.GetBitmapImage(new Uri("Resources/TopRightBG2_Braverex.png", UriKind.Relative));
        private readonly System.Windows.Forms.Form m_mainForm;
        /// <summary>
        /// A Windows Forms timer, used here to debounce search input.
        /// </summary>
        private readonly Timer m_timer = new Timer();


        public ViewerWelcomeScreenControl(System.Windows.Forms.Form mainForm)
        {
            // Must run first, because every later step writes to named controls.
            InitializeComponent();
            m_mainForm = mainForm;
            InitStringResources();
            Get.EditionManager.EditionLoadedEvent += OnEditionLoadedEvent;
            LayoutUtils.CompensateDpiScaling(this, m_mainGrid, false);
            m_sampleProjectsControl.StartDownloadingProject += OnSampleProjectsControl_StartDownloadingProject;
            m_sampleProjectsControl.ProjectItemMouseDown += OnSampleProjectsControlProjectItemMouseDown;
            this.IsVisibleChanged += OnWelcomeScreenControl_VisibleChanged;
            this.Loaded += OnWelcomeScreenControl_Loaded;
            InitSkinResources();
            Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
            
            // Every text change restarts the timer, and each tick stops it. Typing "abc" at 100 ms
            // intervals therefore runs one search, 400 ms after the 'c'.
            m_timer.Interval = 400;
            m_timer.Tick += OnTimer_Tick;
            m_timer.Enabled = false;
        }




        /// <summary>
        /// Items with any other type id, and downloads that return null, raise nothing. The pass
        /// argument is passed through to both downloads.
        /// </summary>
        private void OnSampleProjectsControlProjectItemMouseDown(ProjectInfo e, string pass)
        {
            if (e.SharedElementTypeID == 30)
            {
                ProjectRecord projectRecord = Priteza360Helper.DownloadProject(e.PublishedId.ToString(), true, pass);
                if (projectRecord != null)
                {
                    Priteza360ProjectItemClick?.Invoke(this, projectRecord.ProjectFileName);
                }
            }
            else if (e.SharedElementTypeID == 50)
            {
                GroupObject groupObject = Priteza360Helper.DownloadVeltaZaObject(e.PublishedId.ToString(), pass);
                if (groupObject != null)
                {
                    groupObject.Connector = new Priteza.Datamodel.Architect.Connectors.DefaultConnector();
                    Priteza3603DModelItemClick?.Invoke(this, groupObject);
                }
            }
        }


        private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            InitSkinResources();
        }

        private void InitSkinResources()
        {
            m_imageClose.Source = Get.SkinManager.GetImageById(@"WellcomeScreen\Close_Button.png").ToImageSource();
            m_imageWave.ImageSource = Get.SkinManager.GetImageById(@"WellcomeScreen\Wave.png").ToImageSource();
        }

        public double NonDpiScaledWidth { get; set; }
        public double NonDpiScaledHeight { get; set; }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling the close keeps this instance alive so it can be shown again.
            e.Cancel = true;
            HideWindow();
        }


        /// <summary>
        /// Runs only on the change to visible. The stored non-scaled size is divided by the device
        /// transform scale. At 150% M11 is 1.5, so a width of 1200 becomes 800. Top and Left are
        /// divided by the same factors on every show.
        /// </summary>
        private void OnWelcomeScreenControl_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!this.IsVisible) return;
            PresentationSource source = PresentationSource.FromVisual(this);
            // The source is null when the window is not connected to a presentation source. In
            // that case sizing is skipped, but the lists still refresh.
            if (source != null)
            {
                Matrix matrix = source.CompositionTarget.TransformToDevice;
                double dx = matrix.M11;
                double dy = matrix.M22;

                this.Width = NonDpiScaledWidth / dx;
                this.Height = NonDpiScaledHeight / dy;

                this.Top /= dy;
                this.Left /= dx;
            }
            UpdateControls();

            RefreshProjectsList(!Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel());
            // When the search box has text, the sample refresh is skipped so the current search
            // results stay on screen.
            if (string.IsNullOrEmpty(m_textBlockSearch.Text))
            {
                RefreshSampleProjectsList();
            }
        }

        private void OnSampleProjectsControl_StartDownloadingProject(object sender, EventArgs e)
        {
            HideWindow();
        }

        private void OnEditionLoadedEvent()
        {
            InitStringResources();
        }

        /// <summary>
        /// HideWindow cancels this source. SampleProjectsTokenSource, not this one, controls the
        /// sample fetches.
        /// </summary>
        public CancellationTokenSource TokenSource { get; set; }

        public CancellationTokenSource SampleProjectsTokenSource { get; set; }

        public void UpdateControls()
        {
            m_welcomeLabel.Content = ControlsStrings.WELCOME_TO_LORLEREL;
            m_checkBoxShowAtSartup.IsChecked = Get.PritezaSettings.CurrentUserSettings.ShowStartupScreen;
        }

        private void OnWelcomeScreenControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        internal void RefreshProjectsList(bool showSampleProjects)
        {
        }

        internal void RefreshSampleProjectsList()
        {
            try
            {
                // Cancels any fetch still running before a new one starts.
                SampleProjectsTokenSource?.Cancel();
                SampleProjectsTokenSource = new CancellationTokenSource();
                // Captured in a local so the task keeps this run's source even if the property is
                // later replaced. Exceptions from creating or starting the task are swallowed.
                CancellationTokenSource token = SampleProjectsTokenSource;
                Task task = new Task(() => { RefreshSampleProjectsList(token); });
                task.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs inside the task. It uses the cached SampleProjectsForViewer when that is non-null
        /// and fetches otherwise.
        /// </summary>
        private void RefreshSampleProjectsList(CancellationTokenSource token)
        {
            if (token.IsCancellationRequested) return;
            List<ProjectInfo> projects = null;
            try
            {
                projects = Priteza360Helper.SampleProjectsForViewer != null
                    ? Priteza360Helper.SampleProjectsForViewer
                    : Priteza360Helper.GetFeaturedProjectsForViewer();
            }
            catch (Exception e)
            {
                // On failure projects stays null, and ShowProjects then shows NOT_FOUND.
                Console.WriteLine(e);
            }
            finally
            {
                // Control access is marshalled to the UI thread because this method runs inside
                // the task.
                this.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        m_textBlockSearch.Visibility = Visibility.Visible;
                    }));
                ShowProjects(token, projects);
            }
        }

        private void ShowProjects(CancellationTokenSource token, List<ProjectInfo> projects)
        {
            // Computed before dispatching. Null and empty count the same, so the info text shows
            // NOT_FOUND.
            bool showSampleProjetcs = projects != null && projects.Count > 0;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // A null token comes from the search path and is never treated as cancelled.
                if (token != null && token.IsCancellationRequested)
                {
                    return;
                }
                if (showSampleProjetcs)
                {
                    m_textBlockInfo.Visibility = Visibility.Collapsed;
                }
                else
                {
                    m_textBlockInfo.Visibility = Visibility.Visible;
                    m_textBlockInfo.Text = FrameworkStrings.NOT_FOUND;
                }

                RefreshProjectsList(showSampleProjetcs);
                m_textBlockSampleProjects.Visibility = showSampleProjetcs ? Visibility.Visible : Visibility.Collapsed;
                m_sampleProjectsControl.Visibility = showSampleProjetcs ? Visibility.Visible : Visibility.Collapsed;
                // Checked again just before the list is built.
                if (token != null && token.IsCancellationRequested)
                {
                    return;
                }
                m_sampleProjectsControl.BuildList(projects);
            }));
        }
        
        private void OnButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Defers the hide until the click handling has returned.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                new Action(() =>
                {
                    HideWindow();
                }));
        }


        private void HideWindow()
        {
            // Cancels only TokenSource. A sample fetch still in flight is not cancelled here.
            TokenSource?.Cancel();
            this.Hide();
        }

        private void InitStringResources()
        {
            m_textBlockShowAtStartup.Text = ControlsStrings.SHOW_AT_STARTUP;
            m_buttonClose.ToolTip = FrameworkStrings.CLOSE;
            m_textBlockSampleProjects.Text = ControlsStrings.SAMPLE_PROJECTS;
            // Resets the info text to the loading string whenever the strings are re-applied, for
            // example after an edition loads.
            m_textBlockInfo.Text = FrameworkStrings.LOADING_STRING;
            m_searchTextBlock.Text = ControlsStrings.ENTER_PIN_OR_SEARCH_TEXT_WATERMARK;
        }

        private void OnCheckBoxShowAtSartup_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // A null IsChecked (the indeterminate state) is ignored.
            if (!m_checkBoxShowAtSartup.IsChecked.HasValue) return;
            Get.PritezaSettings.CurrentUserSettings.ShowStartupScreen = m_checkBoxShowAtSartup.IsChecked.Value;
        }

        private void OnTextBlockShowAtStartup_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left) return;
            if (!m_checkBoxShowAtSartup.IsChecked.HasValue) return;
            // Clicking the label toggles the checkbox and writes the same new value to the
            // setting.
            bool isChecked = m_checkBoxShowAtSartup.IsChecked.Value;
            m_checkBoxShowAtSartup.IsChecked = !isChecked;
            Get.PritezaSettings.CurrentUserSettings.ShowStartupScreen = !isChecked;
        }

        private void WelcomeScreenControl_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                HideWindow();
            }
        }

        
        private void OnTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the timer fires only once per pause in typing.
            m_timer.Stop();
            using (WaitCursor waitCursor = new WaitCursor(null))
            {
                List<ProjectInfo> projects = null;
                if (!string.IsNullOrEmpty(m_textBlockSearch.Text))
                {
                    // Cancels any pending sample fetch so it cannot overwrite the results. The
                    // search then runs under a wait cursor and is shown with a null token, which
                    // skips the cancellation checks.
                    SampleProjectsTokenSource?.Cancel();
                    projects = Priteza360Helper.GetProjects(m_textBlockSearch.Text);
                    ShowProjects(null, projects);
                }
                else
                {
                    // Emptying the box brings back the sample list.
                    RefreshSampleProjectsList();
                }
            }
        }

        private void OnTextBlockSearch_KeyDown(object sender, KeyEventArgs e)
        {
            
        }

        private void OnTextBlockSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The watermark shows only while the box is empty.
            m_searchTextBlock.Visibility = string.IsNullOrEmpty(m_textBlockSearch.Text)
                ? Visibility.Visible
                : Visibility.Collapsed;
            
            m_timer.Stop();
            m_timer.Start();
        }
        private void OnSearchBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marks the mouse-down as handled. Focus is deferred at Input priority so it is
            // applied after the current input is processed.
            e.Handled = true;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                Keyboard.Focus(m_textBlockSearch);
            }), System.Windows.Threading.DispatcherPriority.Input);
        }
    }
}
