/*
 * Drives the welcome screen's getting-started panel: recent projects, sample projects, a project
 * search box, and a side column that shows either a welcome info page or a program-update control.
 * Recent and sample project lists load on background tasks and post their results back through the
 * Dispatcher; each load takes a token source stored in a public property so a caller can cancel it
 * before results are applied. RefreshAdditionalInfo picks one of three states for the side column,
 * and OnBrowser_HideParentPanel then toggles that column between a collapsed strip and full width
 * with animations. Clicks on the child project controls are re-raised as this control's own
 * events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Priteza.MiroTo.WelcomeScreen.ProjetcsControl;
using WPFControls.UpdatesManager;
using Priteza.Framework.Document;
using Priteza.MiroTo.OnlineServices;
using WPFControls;
using Priteza.Utils.WPF;
using Priteza.Framework;
using Priteza.MiroTo.MediaViewer;
using System.Windows.Media.Animation;
using System.Threading.Tasks;
using System.Windows.Controls;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.MiroTo.WelcomeScreen.OnlineProjects;
using Priteza.MiroTo.ProjectBrowser;
using System.Threading;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    /// <summary>
    /// Interaction logic for GettingStartedControl.xaml
    /// </summary>
    public partial class GettingStartedControl : UserControl
    {
        /// <summary>
        /// Info item currently shown in the side column; OnBrowser_HideParentPanel reads it to
        /// choose the expanded width and to record which item the user closed.
        /// </summary>
        private WelcomeScreenInfo m_welcomeScreenInfo;
        /// <summary>
        /// Ensures InitBrowser runs, and PanelVisibilityChanged is subscribed, only once; a second
        /// subscription would run the toggle handler twice per click and undo itself.
        /// </summary>
        private bool m_isInfoPanelInit = false;
        /// <summary>
        /// Pixel width of the side column when collapsed, leaving just the toggle button visible;
        /// width comparisons in the toggle handler depend on this exact value.
        /// </summary>
        private int m_collapseButtonWidth = 20;
        private const float AnimationSeconds = 0.3f;
        /// <summary>
        /// Re-entry gates for the animations: each is false while its animation and delay run, so
        /// repeated clicks are ignored unless force is passed.
        /// </summary>
        private bool HandleAniameOut = true;
        private bool HandleAniameIn = true;

        /// <summary>
        /// Featured projects cached after the first successful download; reused by later refreshes
        /// and by the search box, which finds no sample matches until this is filled.
        /// </summary>
        List<ProjectInfo> m_sampleProjects = null;
        /// <summary>
        /// Replaced on every refresh; the background work checks only the instance it captured, so
        /// cancelling this property affects the latest load only.
        /// </summary>
        public CancellationTokenSource ProjectsTokenSource { get; set; }
        public CancellationTokenSource SampleProjectsTokenSource { get; set; }

        public GettingStartedControl()
        {
            InitializeComponent();

            // Recent, sample and searched lists all forward to the same two handlers, so the owner
            // sees one OpenProject and one StartDownloadingProject event whatever list was
            // clicked.
            m_projectsControl.OnOpenProject += OnProjectsControl_OpenProject;
            m_sampleProjectsControl.StartDownloadingProject += OnSampleProjectsControl_StartDownloadingProject;

            m_searchedProjectsControl.OnOpenProject += OnProjectsControl_OpenProject;
            m_searchedProjectsControl.StartDownloadingProject += OnSampleProjectsControl_StartDownloadingProject;

            // Whenever visibility changes with an empty search box, the placeholder text replaces
            // the text box again.
            IsVisibleChanged += GettingStartedControl_IsVisibleChanged;
        }

        private void GettingStartedControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (m_textBoxSearch.Text == string.Empty)
            {
                m_searchTextBlock.Visibility = Visibility.Visible;
                m_textBoxSearch.Visibility = Visibility.Collapsed;
            }
        }

        public event EventHandler StartDownloadingProject;
        /// <summary>
        /// Re-raises a child's download start with this control as sender; the child's sender and
        /// args are not passed on.
        /// </summary>
        private void OnSampleProjectsControl_StartDownloadingProject(object sender, EventArgs e)
        {
            if(this.StartDownloadingProject != null)
                StartDownloadingProject(this, new EventArgs());
        }

        

        internal delegate void OpenProjectDelegate(ProjectRecord projectRecord);
        internal event OpenProjectDelegate OpenProject;
        /// <summary>
        /// Forwards the chosen record unchanged to OpenProject subscribers.
        /// </summary>
        private void OnProjectsControl_OpenProject(ProjectRecord projectRecord)
        {
            if (OpenProject != null)
                OpenProject(projectRecord);
        }

        /// <summary>
        /// Loads images from the skin manager; the two document icons are requested at size 24.
        /// </summary>
        public void InitSkinResources()
        {
            m_imageSearch.Source = Priteza.Utils.WPF.WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\Search.png"));
            m_newDocumentImage.Source = Priteza.Utils.WPF.WpfImageUtils.ToImageSource(Get.SkinManager.GetIconById("Main\\newDocument.ico", 24));
            m_projectBrowserImage.Source = Priteza.Utils.WPF.WpfImageUtils.ToImageSource(Get.SkinManager.GetIconById("Main\\openFolder_24.ico", 24));

            m_host.InitSkinResources();
        }

        /// <summary>
        /// Sets every visible label from ControlsStrings, and pushes string setup into the child
        /// controls.
        /// </summary>
        public void InitStringResources()
        {
            // For the customer IDs matched here the greeting is a fixed literal instead of the
            // localized welcome string.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                m_welcomeLabel.Content = "Добро пожаловать";
            }
            else
            {
                m_welcomeLabel.Content = ControlsStrings.WELCOME_TO_PRITEZA_PREMIUM;
            }
            m_searchTextBlock.Text = ControlsStrings.SEARCH_PROJECT;
            m_projectsControl.SetHeaderText(ControlsStrings.RECENT_PROJECTS);
            m_projectsControl.InitStringResources();
            m_sampleProjectsControl.SetHeaderText(ControlsStrings.SAMPLE_PROJECTS);
            m_sampleProjectsControl.InitStringResources();
            m_newDocumentLabel.Content = ControlsStrings.NEW_PROJECT;
            m_projectBrowserLabel.Content = ControlsStrings.PROJECT_BROWSER;

            m_programUpdateControl.InitStringResources();
            m_labelLoading.Content = ControlsStrings.LOADING;
        }

        /// <summary>
        /// Starts the recent-projects load on a thread-pool task so the disk read does not block
        /// the UI; exceptions from creating or starting the task are swallowed.
        /// </summary>
        internal void RefreshProjectsList()
        {
            try
            {
                // A fresh source per call; the local copy pins this call's token so a later
                // refresh replacing the property does not change what this task checks.
                ProjectsTokenSource = new CancellationTokenSource();
                CancellationTokenSource token = ProjectsTokenSource;
                var task = new Task(() =>
                {
                    RefreshProjectsList(token);
                });
                task.Start();
            }
            catch (Exception)
            {

            }


        }

        /// <summary>
        /// Runs on the background task: clears the list and shows the loading label, reads up to 50
        /// recent records, then applies them on the UI thread unless cancelled meanwhile.
        /// </summary>
        private void RefreshProjectsList(CancellationTokenSource token)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Stays null if GetRecords throws, so the finally block then applies nothing and the
            // list stays empty.
            List<ProjectRecord> projects = null;

            // Queued before the read starts, so the UI shows an empty list with the loading label
            // while records are fetched.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                m_labelLoading.Visibility = Visibility.Visible;
                m_projectsControl.SetProjectRecords(new List<ProjectRecord>());
                m_projectsControl.ShowList();
            }));

            try
            {
                projects = Get.DocumentManager.RecentProjects.GetRecords(50);

            }
            finally
            {
                // The finally block guarantees the loading label is hidden even when reading
                // records throws.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    m_labelLoading.Visibility = Visibility.Hidden;

                    // Checked after hiding the label so a cancelled load still clears the spinner
                    // but does not overwrite a newer list.
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    bool hasProjects = projects != null && projects.Count > 0;

                    // With no records the empty list set earlier remains shown.
                    if (hasProjects)
                    {
                        m_projectsControl.SetProjectRecords(projects);
                        m_projectsControl.ShowList();
                    }
                }));
            }
        }

        /// <summary>
        /// Recent projects always refresh; the sample area is hidden for some customer IDs, filled
        /// from a customer-specific list for another, and from the online featured projects
        /// otherwise.
        /// </summary>
        internal void UpdateControl()
        {
            RefreshProjectsList();

            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
            {
                m_sampleProjectsControl.Visibility = Visibility.Hidden;
            }
            else
            {
                m_sampleProjectsControl.Visibility = Visibility.Visible;

                // This branch loads synchronously on the calling thread, unlike the sample
                // refresh, which uses a task.
                if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
                {
                    RefreshCustomerProjectControl();
                }
                else
                {
                    RefreshSampleProjectsList();
                }
            }
        }

        /// <summary>
        /// Decides whether the info page wins the side column: it needs an info item with a
        /// non-empty link, and loses to an available program update when the item sets
        /// ForceShowProgramUpdate.
        /// </summary>
        bool ShowWelcomeScreenInfo(WelcomeScreenInfo info, WPFControls.UpdatesManager.UpdateInfoListItem item)
        {
            if (info == null || string.IsNullOrEmpty(info.InfoLink))
            {
                return false;
            }

            // Example: info with a link and ForceShowProgramUpdate true plus a non-null update
            // item returns false, so the update control is shown instead.
            if (info.ForceShowProgramUpdate && item != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs RefreshAdditionalInfoInternal on a thread-pool task because it makes online and
        /// update-list queries; task start failures are swallowed.
        /// </summary>
        internal void RefreshAdditionalInfo()
        {
            try
            {
                var task = new Task(() =>
                {
                    RefreshAdditionalInfoInternal();
                });

                task.Start();

            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Gathers the online info and the latest application update off the UI thread, then on the
        /// UI thread shows the info page, the update control, or hides the column entirely.
        /// </summary>
        public void RefreshAdditionalInfoInternal()
        {
            WelcomeScreenInfo info = null;
            try
            {
                // Any failure fetching the info leaves it null, which falls through to the update
                // or hide branches.
                info = Priteza360Helper.GetWelcomeScreenInfo();
            }
            catch
            {
            }

            // Queried here, before the Dispatcher call, so update lookup also happens off the UI
            // thread.
            WPFControls.UpdatesManager.UpdateInfoListItem item = this.GetApplicationUpdateItem();

            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Info page branch: hides the separator and update control and sizes the column
                // from the stored closed-ID and the info's size flag.
                if (ShowWelcomeScreenInfo(info, item))
                {
                    m_welcomeScreenInfo = info;

                    m_separatorBorder.Visibility = System.Windows.Visibility.Hidden;
                    m_programUpdateControl.Visibility = System.Windows.Visibility.Hidden;
                    m_host.Visibility = System.Windows.Visibility.Visible;

                    // InitBrowser and the event hookup happen only on the first info display;
                    // later refreshes just swap the item.
                    if (!m_isInfoPanelInit)
                    {
                        m_host.InitBrowser();
                        m_host.PanelVisibilityChanged += OnBrowser_HideParentPanel;
                        m_isInfoPanelInit = true;
                    }

                    m_host.SetInfoItem(info);

                    // If the user closed this same item earlier, it reopens collapsed to the
                    // 20-pixel strip instead of full width.
                    if (ModuleProperties.Instance.LastClosedWelcomeScreenInfoID == info.UniqueId)
                    {
                        m_browserColumn.Width = new GridLength(m_collapseButtonWidth);
                        m_host.SetButtonIsCollapse(true);
                    }
                    else
                    {
                        // ShowMaxSize gives the column 1.9 star units against the other columns,
                        // otherwise 1 star.
                        if (info.ShowMaxSize)
                        {
                            m_browserColumn.Width = new GridLength(1.9, GridUnitType.Star);
                        }
                        else
                        {
                            m_browserColumn.Width = new GridLength(1, GridUnitType.Star);
                        }
                        m_host.SetButtonIsCollapse(false);
                    }
                    // Forces a layout pass so ActualWidth reflects the width just set before it is
                    // handed to the host.
                    m_mainGrid.UpdateLayout();
                    m_host.SetWidth(m_browserColumn.ActualWidth);

                    // Resets left padding to zero, the same end state AnimateElementsOut leaves,
                    // so no leftover animation offset remains.
                    m_host.SetCurrentValue(Control.PaddingProperty, new Thickness(0, 0, 0, 0));

                }
                else if (item == null)
                {
                    // Neither info nor update is available, so the column shrinks to almost
                    // nothing.
                    HideBrowserPanel();
                }
                else
                {
                    // If this update is already tracked by the task manager, its stored status is
                    // copied onto the item, except while downloading.
                    if (UpdateTaskManager.Instance.IsContainsInTasks(item.ID))
                    {
                        var taskState = UpdateTaskManager.Instance.GetTaskStatus(item.ID);
                        if (taskState != WPFControls.UpdatesManager.UpdateInfoListItem.UpdateStatusTypes.Downloading)
                        {
                            UpdateInfoListItemHelper.SetItemStatus(item, taskState);
                        }

                    }

                    // Update branch: the separator and update control show, the info host is
                    // hidden, and the column takes 1 star.
                    m_separatorBorder.Visibility = System.Windows.Visibility.Visible;
                    m_host.Visibility = System.Windows.Visibility.Hidden;
                    m_programUpdateControl.Visibility = System.Windows.Visibility.Visible;

                    m_programUpdateControl.InitApplicatioUpdate(item);
                    m_browserColumn.Width = new GridLength(1, GridUnitType.Star);
                }
            }));
        }

        /// <summary>
        /// Collapses the info panel: slides the host out if AnimationHelper allows, waits 330 ms so
        /// the 0.3 s animation finishes, then narrows the column to the button strip.
        /// </summary>
        private async Task AnimateElementsOut(bool force = false)
        {
            // Ignores the call while a previous collapse is still running unless force is true.
            if (!HandleAniameOut && force == false) return;
            HandleAniameOut = false;

            // The slide distance comes from the host itself rather than the column width.
            var animationWith = m_host.GetAnimationWidth();

            if (AnimationHelper.CanAnimateOutHorizontal(m_host.Padding, animationWith))
            {
                AnimationHelper.AnimateOutHorizontal(m_host, AnimationSeconds, animationWith);
            }

            // The column is resized only after the delay; shrinking it earlier would clip the host
            // mid-animation.
            await Task.Delay(330);

            m_host.SetButtonIsCollapse(true);
            m_browserColumn.Width = new GridLength(m_collapseButtonWidth);
            m_host.SetWidth(m_browserColumn.ActualWidth);

            m_host.SetCurrentValue(Control.PaddingProperty, new Thickness(0, 0, 0, 0));

            HandleAniameOut = true;
        }

        /// <summary>
        /// Slides the host back in after the column has already been widened; the 300 ms delay
        /// covers the 0.3 s animation before the gate reopens.
        /// </summary>
        private async Task AnimateElementsIn(bool force = false)
        {
            if (!HandleAniameIn && force == false) return;
            HandleAniameIn = false;

            // Distance equals the column width minus the button strip, matching the left padding
            // set by the toggle handler; e.g. a 600-pixel column gives 580.
            var animationWith = (int)m_browserColumn.ActualWidth - m_collapseButtonWidth;

            if (AnimationHelper.CanAnimateInHorizontal(m_host.Padding, animationWith))
            {
                AnimationHelper.AnimateInHorizontal(m_host, AnimationSeconds, animationWith);
            }

            await Task.Delay(300);
            HandleAniameIn = true;
        }

        /// <summary>
        /// Hides all three side elements and sets the column to 1 pixel, not 1 star, so it takes
        /// almost no space.
        /// </summary>
        private void HideBrowserPanel()
        {
            m_separatorBorder.Visibility = System.Windows.Visibility.Hidden;
            m_programUpdateControl.Visibility = System.Windows.Visibility.Hidden;
            m_host.Visibility = System.Windows.Visibility.Hidden;
            // GridLength with a single number is in pixels.
            m_browserColumn.Width = new GridLength(1);
        }

        /// <summary>
        /// Toggle handler for the host's collapse button, chosen by whether the column currently
        /// equals the collapsed strip width.
        /// </summary>
        private void OnBrowser_HideParentPanel(object sender, EventArgs e)
        {

            // Expanding: clears the stored closed ID so the next refresh opens at full width, then
            // widens the column before animating.
            if (m_browserColumn.Width == new GridLength(m_collapseButtonWidth))
            {
                ModuleProperties.Instance.LastClosedWelcomeScreenInfoID = string.Empty;

                if (m_welcomeScreenInfo != null && m_welcomeScreenInfo.ShowMaxSize)
                {
                    m_browserColumn.Width = new GridLength(1.9, GridUnitType.Star);
                }
                else
                {
                    m_browserColumn.Width = new GridLength(1, GridUnitType.Star);
                }
                m_mainGrid.UpdateLayout();
                m_host.Width = m_browserColumn.ActualWidth;

                m_host.SetWidth(m_browserColumn.ActualWidth);

                // Left padding of width minus 20 pushes the content off to the right, so the
                // slide-in starts from the collapsed position; e.g. 600 wide gives padding 580.
                m_host.SetCurrentValue(Control.PaddingProperty, new Thickness(m_browserColumn.ActualWidth - m_collapseButtonWidth, 0, 0, 0));
                m_host.SetButtonIsCollapse(false);
                AnimateElementsIn();
            }
            else
            {
                // Collapsing: remembers which item was closed so RefreshAdditionalInfoInternal
                // reopens it collapsed; stores null if no item was shown.
                ModuleProperties.Instance.LastClosedWelcomeScreenInfoID = m_welcomeScreenInfo?.UniqueId;
                AnimateElementsOut();
            }
        }

        /// <summary>
        /// Returns the newest program update whose type is the application, or null when updates
        /// come from the network server or the customer ID excludes them.
        /// </summary>
        private WPFControls.UpdatesManager.UpdateInfoListItem GetApplicationUpdateItem()
        {
            if (Get.PritezaSettings.EnableUseNetworkUpdateServer || Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
            {
                return null;
            }
            var items = UpdateInfoListItemHelper.GetUpdateItems(
                WPFControls.UpdatesManager.TabPageTypes.Program,
                WPFControls.UpdatesManager.DatabaseFilterStatusTypes.DownloadDalvaza,
                "",
                WPFControls.UpdatesManager.UpdateItemSortModes.LatestVersionFirst);

            // The list is sorted latest version first, so FirstOrDefault picks the newest
            // application entry or null if none.
            return items.FirstOrDefault(i => i.Type == Framework.FrameworkStrings.APPLICATION);
        }

        /// <summary>
        /// Same pattern as RefreshProjectsList: a new token source per call and the work on a
        /// thread-pool task.
        /// </summary>
        internal void RefreshSampleProjectsList()
        {
            try
            {
                SampleProjectsTokenSource = new CancellationTokenSource();
                CancellationTokenSource token = SampleProjectsTokenSource;
                var task = new Task(() =>
                {
                    RefreshSampleProjectsList(token);
                });
                task.Start();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Fills the sample area from a customer-specific project list; the finally block still
        /// sets the list, as null, if fetching throws.
        /// </summary>
        private void RefreshCustomerProjectControl()
        {
            List<ProjectRecord> projects = null;

            try
            {
                projects = DalvazaSampleProjectsHalper.GetDalvazaSampleProjects();
            }
            finally
            {
                m_sampleProjectsControl.SetProjectRecords(projects);
                m_sampleProjectsControl.ShowList();
            }
        }

        /// <summary>
        /// Background half of the sample refresh: downloads the top 25 featured projects once, then
        /// applies them on the UI thread unless cancelled.
        /// </summary>
        private void RefreshSampleProjectsList(CancellationTokenSource token)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            List<Web.Services.Model.ProjectInfo> projects = null;

            try
            {
                // For the customer IDs matched here nothing is fetched and projects stays null.
                if (!Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
                {
                    // Cached after the first successful fetch; a failed fetch leaves the cache
                    // null so the next refresh tries again.
                    if (m_sampleProjects == null)
                    {
                        m_sampleProjects = Priteza360Helper.GetTopFeaturedProjects(25);
                    }

                    projects = m_sampleProjects;
                }

            }
            catch
            {
            }

            // Control updates must run on the UI thread, and the cancellation check there skips
            // stale results.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                m_sampleProjectsControl.SetProjectInfo(projects);
                m_sampleProjectsControl.ShowList();
            }));
        }

        public event EventHandler CreateNewDocument;
        private void BorderNewDocument_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (CreateNewDocument != null)
                CreateNewDocument(this, new EventArgs());
        }

        /// <summary>
        /// Swaps the placeholder for the real text box and focuses it; Handled stops the click from
        /// reaching other handlers.
        /// </summary>
        private void OnSearchBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_searchTextBlock.Visibility = Visibility.Collapsed;
            m_textBoxSearch.Visibility = Visibility.Visible;
            m_textBoxSearch.Focus();
            e.Handled = true;
        }

        /// <summary>
        /// An empty box restores the normal lists and the search icon; any text shows the delete
        /// icon and replaces both lists with combined recent and sample matches.
        /// </summary>
        private void OnTextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // True exactly when the box is empty, whatever the cause of the change.
            bool isTextChangedByUser = string.IsNullOrEmpty(m_textBoxSearch.Text);

            if (isTextChangedByUser)
                m_imageSearch.Source = Priteza.Utils.WPF.WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\Search.png"));
            else
                m_imageSearch.Source = Priteza.Utils.WPF.WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\Delete.png"));

            m_projectsControl.Visibility = isTextChangedByUser ? Visibility.Visible : Visibility.Collapsed;
            m_sampleProjectsControl.Visibility = isTextChangedByUser ? Visibility.Visible : Visibility.Collapsed;
            m_searchedProjectsControl.Visibility = !isTextChangedByUser ? Visibility.Visible : Visibility.Collapsed;

            // The not-found label is reset on every change and shown again below only when both
            // searches return nothing.
            m_searchedProjectsControl.HideHeader();
            m_labelNotFoundProjects.Visibility = Visibility.Collapsed;

            // Recent matches come from the project cache and sample matches from the
            // featured-project cache, both shown in the same searched list.
            if (!isTextChangedByUser)
            {
                List<ProjectRecord> projects = ProjectSearchProcessor.SearchProjects(
                    m_textBoxSearch.Text,
                    ProjectCacheManager.GetProjectsInfo());

                m_searchedProjectsControl.SetProjectRecords(projects);

                List<Priteza.Web.Services.Model.ProjectInfo> sampleProjects = SearchProjectsInSample(m_textBoxSearch.Text);

                m_searchedProjectsControl.SetProjectInfo(sampleProjects);
                m_searchedProjectsControl.ShowAllList();

                // Example: text matching no cached project and no sample name gives two empty
                // lists, so the label appears.
                if (projects.Count == 0 && sampleProjects.Count == 0)
                {
                    m_labelNotFoundProjects.Visibility = Visibility.Visible;
                }
            }
        }

        internal void SetHeaderText(string text)
        {
            m_welcomeLabel.Content = text;
        }

        /// <summary>
        /// Case-insensitive substring match of the trimmed text against sample project names;
        /// returns an empty list if samples never loaded.
        /// </summary>
        private List<Web.Services.Model.ProjectInfo> SearchProjectsInSample(string text)
        {
            List<Web.Services.Model.ProjectInfo> projectInfos = new List<Web.Services.Model.ProjectInfo>();

            // Until the featured projects have downloaded, the search finds no sample matches.
            if (m_sampleProjects == null)
            {
                return projectInfos;
            }

            // Lowercasing both sides with the invariant culture makes the match case-insensitive
            // without depending on the current culture.
            text = text.Trim().ToLowerInvariant();

            foreach (var projectInfo in m_sampleProjects)
            {
                if (projectInfo.Name.ToLowerInvariant().Contains(text))
                {
                    projectInfos.Add(projectInfo);
                }
            }

            return projectInfos;
        }

        /// <summary>
        /// Walks up the logical Parent chain from the clicked element and returns true if it
        /// reaches the search border.
        /// </summary>
        private bool SearshBorderClick(object originalSource)
        {
            if (originalSource == null)
            {
                return false;
            }

            FrameworkElement element = originalSource as FrameworkElement;

            if (originalSource == m_searchBorder)
            {
                return true;
            }

            // Recursion ends at the top of the chain, where Parent is null.
            if (SearshBorderClick(element.Parent))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The delete icon shown while text is present clears the box, which triggers TextChanged
        /// and restores the normal lists.
        /// </summary>
        private void OnImageSearch_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_textBoxSearch.Text = String.Empty;
        }

        public event EventHandler OpenProjectBrowser;
        private void BorderProjectBrowser_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (OpenProjectBrowser != null)
                OpenProjectBrowser(this, new EventArgs());
        }


        /// <summary>
        /// Preview handler on the whole control; it sees every click before children handle it.
        /// </summary>
        private void UserControl_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicks inside the search border keep the text box open.
            if (SearshBorderClick(e.OriginalSource as FrameworkElement) == true)
            {
                return;
            }

            // Clicks elsewhere revert to the placeholder only when nothing has been typed.
            if (m_textBoxSearch.Text == string.Empty)
            {
                m_searchTextBlock.Visibility = Visibility.Visible;
                m_textBoxSearch.Visibility = Visibility.Collapsed;
            }
        }
    }
}
