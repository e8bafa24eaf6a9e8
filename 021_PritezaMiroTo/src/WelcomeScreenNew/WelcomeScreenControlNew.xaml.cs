/*
 * Runs the welcome screen as a WPF window with a tab strip and one content page per tab. The
 * constructor wires the child controls' requests to handlers that mostly hide the window and queue
 * the real work (opening a project, a dialog or the configurator) on the dispatcher. Each time the
 * window becomes visible it refreshes button visibility, customer-specific texts, its DPI-adjusted
 * size and position, the shown page and the message and update counts. UpdateMainPage is the
 * single place that decides which page is visible: it collapses all eight and shows the one for
 * the given tab type.
 */
#region Using Directives

using Priteza.CommonInternet.TransferData;
using Priteza.CommonInternet;
using Priteza.Framework;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.Document;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using System.Windows.Threading;
using Priteza.Utils.WPF;
using Priteza.MiroTo.WelcomeScreen;
using Priteza.MiroTo.ProjectBrowser;

#endregion

namespace Priteza.MiroTo.WelcomeScreenNew
{
    /// <summary>
    /// Interaction logic for WelcomeScreenControlNew.xaml
    /// </summary>
    public partial class WelcomeScreenControlNew : Window
    {
        #region Members

        /// <summary>
        /// Main application form passed in by the creator. It owns the project browser dialog, is
        /// passed to the save prompt, and supplies the current view when a project is loaded.
        /// </summary>
        MainPritezaForm m_mainForm;

        #endregion

        #region Constructor

        public WelcomeScreenControlNew(MainPritezaForm mainForm)
        {
            // Must run first, because every m_ control used below is created from the XAML here.
            InitializeComponent();

            m_mainForm = mainForm;

            this.IsVisibleChanged += OnWelcomeScreenControl_VisibleChanged;

            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;

            Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;

            // Skin images and strings are loaded once now, and again whenever the skin theme
            // changes or an edition finishes loading.
            InitSkinResources();

            InitStringResources();

            m_welcomeScreanTabControl.TabChanged += OnWelcomeScreanTabControl_TabChanged;

            m_gettingStartedControl.CreateNewDocument += OnGettingStartedControl_CreateNewDocument;

            m_gettingStartedControl.OpenProjectBrowser += OnGettingStartedControl_OpenProjectBrowser;

            m_gettingStartedControl.OpenProject += OnProjectsControl_OpenProject;

            m_gettingStartedControl.StartDownloadingProject += OnSampleProjectsControl_StartDownloadingProject;


            m_latestUpdatesControl.ShowItemInBrowser += OnLatestUpdatesControl_ShowItemInBrowser;
            m_messagesControl.ReadMessage             += OnMessagesControl_ReadMessage;

            m_latestUpdatesControl.OpenUpdatesManager += OnLatestUpdatesControl_OpenUpdatesManager;


            this.KeyDown += OnWelcomeScreenControlNew_KeyDown;
            m_priteza360Control.CloseParentForm += OnPriteza360Control_CloseParentForm;


            m_ultimateControl.OpenConfigurator += OnUltimateControl_OpenConfigurator;
        }

        /// <summary>
        /// Opens the configurator for the project picked on the ultimate page. With no selection
        /// the user is told to pick a template and nothing else happens. A project other than the
        /// current one is copied to the temp folder and opened from there; if its file does not
        /// exist the handler returns and the window stays shown. For the current project the user
        /// is only asked to save, and Cancel stops here.
        /// </summary>
        private void OnUltimateControl_OpenConfigurator(object sender, EventArgs e)
        {
            var selectedProject = m_ultimateControl.GetSelectedProject();
            if (selectedProject == null)
            {
                PritezaMessageBox.Show("Please, select project template first");
                return;
            }

            if (!selectedProject.IsCurrentProject)
            {
                var projectPath = selectedProject.FilePath;
                if (string.IsNullOrEmpty(projectPath))
                {
                    // FilePath takes precedence; the project record's file name is the fallback
                    // when FilePath is empty.
                    projectPath = selectedProject.ProjectRecord.ProjectFileName;
                }

                if (File.Exists(projectPath))
                {
                    try
                    {
                        var directoryPath = Get.PritezaSettings.TempPath;
                        var newProjectPath = System.IO.Path.Combine(directoryPath, System.IO.Path.GetFileName(projectPath));
                        
                        try
                        {
                            projectPath = IOUtils.FixPathSlashes(projectPath);
                            if (File.Exists(projectPath))
                            {
                                // The copy overwrites any file of the same name already in the
                                // temp folder.
                                File.Copy(projectPath, newProjectPath, true);

                            }

                            // Only reached when nothing above threw. If the copy fails, the inner
                            // catch keeps the earlier path, so the project is opened from its own
                            // location.
                            projectPath = newProjectPath;
                        }
                        catch (System.Exception) { }

                        // A false result means the template was not opened, so the window stays
                        // shown and the configurator is not started.
                        if (!MainPritezaOperations.OpenProjectFromQuickRoomTemplate(projectPath))
                        {
                            return;
                        }
                    }
                    catch (System.Exception exc)
                    {
                        // Reported, not rethrown, so execution continues on to hide the window and
                        // show the configurator.
                        Priteza.Framework.Diagnostics.ErrorManager.Report("WelcomeScreenControlNew::OnUltimateControl_OpenConfigurator", exc);
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                var mainForm = Get.EditionManager.CurrentEdtion.MainForm as MainPritezaForm;
                if(MainPritezaOperations.AskUserToSaveProjectIfNeeded(mainForm) == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
            }

            this.Hide();

            // Queued so the operation runs after this handler returns and the window is already
            // hidden.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                Get.OperationManager.Execute("void MiroTo::ShowConfiguratorForm(form, string)", ModuleImpl.MainForm, false);
            }));
        }

        private void OnPriteza360Control_CloseParentForm(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void OnLatestUpdatesControl_ShowItemInBrowser(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void OnMessagesControl_ReadMessage(object sender, EventArgs e)
        {
            // Recounts across all messages rather than decrementing, so the badge matches the
            // stored read flags.
            m_welcomeScreanTabControl.UpdateCountOfMessages(GetCountOfUnreadMessages());
        }

        private void OnWelcomeScreenControlNew_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape hides the window without closing it, so the instance and its event
            // subscriptions remain for the next show.
            if (e.Key == Key.Escape)
            {
                Hide();
            }
        }

        private void OnLatestUpdatesControl_OpenUpdatesManager(object sender, EventArgs e)
        {
            Hide();
            // With the network update server enabled, the external client operation runs;
            // otherwise the built-in updates manager is shown modally over the main form.
            if (Get.PritezaSettings.EnableUseNetworkUpdateServer)
            {
                Get.OperationManager.Execute("void PritezaClient::RunPritezaClient()", this);
            }
            else
            {
                SystemDialogController.Instance.UpdatesManagerForm.ShowDialog(ModuleImpl.MainForm);
            }
        }

        private void OnSampleProjectsControl_StartDownloadingProject(object sender, EventArgs e)
        {
            Hide();
        }

        private void OnGettingStartedControl_CreateNewDocument(object sender, EventArgs e)
        {
            Hide();
            // Deferred so the hide takes effect before any prompt. A level with no walls counts as
            // empty and skips the new-project question. With no level, or a level with any walls,
            // the user is asked, and Cancel stops before the quick room dialog opens.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => {
                if (Get.CurLevel == null || Get.CurLevel.Walls.Count > 0)
                {
                    DialogResult rc = (DialogResult)Get.OperationManager.Execute("DialogResult MiroTo::NewProject(void)");
                    if (rc == System.Windows.Forms.DialogResult.Cancel)
                        return;
                }

                Get.OperationManager.Execute("void LevelEditor::ShowQuickRoomDialog(string)", "");
            }));
        }

        private void OnGettingStartedControl_OpenProjectBrowser(object sender, EventArgs e)
        {
            // The save prompt comes before hiding, so Cancel leaves the welcome screen showing.
            if (MainPritezaOperations.AskUserToSaveProjectIfNeeded(m_mainForm) == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            Hide();

            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => {
                SystemDialogController.Instance.ProjectBrowserForm.BrowserMode = ProjectBrowserModes.Projects;
                SystemDialogController.Instance.ProjectBrowserForm.ShowDialog(m_mainForm);
            }));
        }

        #endregion

        #region WelcomeScreanTabControl Event Handling Methods

        private void OnWelcomeScreanTabControl_TabChanged(object sender, EventArgs e)
        {
            // The page follows the tab strip's current selection, and the change is recorded by
            // type name for usage analysis.
            UpdateMainPage(m_welcomeScreanTabControl.CurrentTabPageType);

            UserInteractionAnalyzer.Instance.RecordWelcomeScreanTabChanged(m_welcomeScreanTabControl.CurrentTabPageType.ToString());
        }

        #endregion

        #region SkinManager Event Handling Methods

        private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            InitSkinResources();
        }

        #endregion

        #region EditionManager Event Handling Methods

        private void OnEditionManager_EditionLoadedEvent()
        {
            InitStringResources();
        }

        #endregion

        #region Skin Resources

        private void InitSkinResources()
        {            
            // Images come from the skin manager, so this runs again on each theme change to swap
            // them.
            m_imageClose.Source = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("WellcomeScreen\\Close_Button.png"));

            m_imageSettings.Source = WpfImageUtils.ToImageSource(Get.SkinManager.GetIconById("Main\\settings_s24.ico", 24));

            m_gettingStartedControl.InitSkinResources();
            m_messagesControl.InitSkinResources();
            m_welcomeScreanTabControl.InitSkinResources();
            m_solutionControl.InitSkinResources();
            m_priteza360Control.InitSkinResources();
            m_ultimateControl.InitSkinResources();
        }

        #endregion

        #region String Resources

        private void InitStringResources()
        {
            m_gettingStartedControl.InitStringResources();
            m_welcomeScreanTabControl .InitStringResources();

            m_latestUpdatesControl.InitStringResources();

            m_learnWithPriteZaControl.InitStringResources();

            m_priteza360Control.InitStringResources();

            m_messagesControl.InitStringResources();
            m_ultimateControl.InitStringResources();
        }

        #endregion

        #region Layout & Rendering

        

        /// <summary>
        /// Window size in device pixels, set by the caller. Each show divides it by the monitor's
        /// DPI scale to get WPF units.
        /// </summary>
        public double NonDpiScaledWidth { get; set; }
        public double NonDpiScaledHeight { get; set; }

        private void OnWelcomeScreenControl_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The event also fires on hide; the refresh below runs only when the window becomes
            // visible.
            if (!this.IsVisible)
                return;

            try
            {
                // In fast ultimate mode the tab strip and the settings button are collapsed, and
                // the ultimate page is forced below whatever tab was selected.
                m_welcomeScreanTabControl.Visibility = Get.UIManager.FastUltimateMode ? Visibility.Collapsed : Visibility.Visible;
                m_welcomeScreanTabControl.UpdateTabsVisibuility();

                if(CustomerEnvironmentHelper.ShowPreferences() && !Get.UIManager.FastUltimateMode)
                {
                    m_buttonSettings.Visibility = Visibility.Visible;
                }
                else
                {
                    m_buttonSettings.Visibility = Visibility.Collapsed;
                }


                UpdateControl();


                // Null while the window has no presentation source; size and position are then
                // left unchanged.
                PresentationSource source = PresentationSource.FromVisual(this);

                if (source != null)
                {
                    System.Windows.Media.Matrix m = source.CompositionTarget.TransformToDevice;


                    // M11 and M22 of TransformToDevice are the X and Y scale factors. Example: at
                    // 150% scaling both are 1.5, so NonDpiScaledWidth 1200 gives Width 800 and
                    // NonDpiScaledHeight 900 gives Height 600.
                    double dpiScaleX = m.M11;
                    double dpiScaleY = m.M22;

                    Width = NonDpiScaledWidth / dpiScaleX;
                    Height = NonDpiScaledHeight / dpiScaleY;
                    // The caller sets Top and Left in device pixels before every show; Top uses
                    // the Y scale and Left the X scale.
                    Top /= dpiScaleY;
                    Left /= dpiScaleX;
                }
                // Latest updates are initialised here, before their count is read further down.
                m_latestUpdatesControl.InitControl();
                m_gettingStartedControl.UpdateControl();
                if (Get.UIManager.FastUltimateMode)
                {
                    UpdateMainPage(WelcomeScreenTabPageTypes.Ultimate);
                }
                else
                {
                    UpdateMainPage(m_welcomeScreanTabControl.CurrentTabPageType);
                }
                m_gettingStartedControl.RefreshAdditionalInfo();
                m_welcomeScreanTabControl.UpdateCountOfMessages(GetCountOfUnreadMessages());


                m_welcomeScreanTabControl.UpdateCountOfLatestUpdates(m_latestUpdatesControl.CountOfUpdates);


                m_welcomeScreanTabControl.UpdateSupportTabVisibility();
            }
            catch (Exception ex)
            {
                // Any failure is reported and the remaining refresh steps are skipped, while the
                // window stays visible.
                Priteza.Framework.Diagnostics.ErrorManager.Report(@"WelcomeScreenControlNew::OnWelcomeScreenControl_VisibleChanged()", ex);
            }
        }

        /// <summary>
        /// Sets texts that depend on the current customer. The header, the news tab and the 360 tab
        /// each check customer-specific variants in order and use a general text otherwise. The
        /// user info on the tab strip is refreshed last.
        /// </summary>
        private void UpdateControl()
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                m_gettingStartedControl.SetHeaderText("Добро пожаловать");
            }
            else
            {
                m_gettingStartedControl.SetHeaderText(ControlsStrings.WELCOME_TO_PRITEZA_PREMIUM);
            }


            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
                m_welcomeScreanTabControl.SetNewsText(ControlsStrings.DALVAZA_NEWS);
            else
                m_welcomeScreanTabControl.SetNewsText(ControlsStrings.NEWS);

            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
                m_welcomeScreanTabControl.SetPriteza360Text(ControlsStrings.BRABERIA_360);
            else if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
                m_welcomeScreanTabControl.SetPriteza360Text(ControlsStrings.PELVABEX_360);
            else
                m_welcomeScreanTabControl.SetPriteza360Text(ControlsStrings.PriteZa_360);

            m_welcomeScreanTabControl.UpdateUserInfo();
        }

        /// <summary>
        /// Counts messages whose IsRead flag is false; an empty list gives 0.
        /// </summary>
        public int GetCountOfUnreadMessages()
        {
            int cntUnreadMessages = 0;
            List<PritezaMessage> messages = MessageHelper.GetAllMessages();
            foreach (PritezaMessage msg in messages)
            {
                if (!msg.IsRead)
                    cntUnreadMessages += 1;
            }
            return cntUnreadMessages;
        }

        /// <summary>
        /// All pages are collapsed first so at most one is visible afterwards; a type with no case
        /// here leaves every page collapsed. Most cases also call the page's init or update method
        /// so its content is fresh when shown.
        /// </summary>
        private void UpdateMainPage(WelcomeScreenTabPageTypes currentTabPageType)
        {
            m_gettingStartedControl.Visibility = Visibility.Collapsed;
            m_latestUpdatesControl.Visibility = Visibility.Collapsed;
            m_learnWithPriteZaControl.Visibility = Visibility.Collapsed;
            m_messagesControl.Visibility = Visibility.Collapsed;
            m_supportControl.Visibility = Visibility.Collapsed;
            m_priteza360Control.Visibility = Visibility.Collapsed;
            m_solutionControl.Visibility = Visibility.Collapsed;
            m_ultimateControl.Visibility = Visibility.Collapsed;

            switch (currentTabPageType)
            {
                case WelcomeScreenTabPageTypes.GettingStarted:
                        m_gettingStartedControl.Visibility = Visibility.Visible;
                    break;
                    

                case WelcomeScreenTabPageTypes.LatestUpdates:
                        m_latestUpdatesControl.Visibility = Visibility.Visible;
                        m_latestUpdatesControl.InitControl();
                    break;
              
                case WelcomeScreenTabPageTypes.LearnWithPriteZa:
                        m_learnWithPriteZaControl.Visibility = Visibility.Visible;
                        m_learnWithPriteZaControl.InitControl();
                    break;

                case WelcomeScreenTabPageTypes.Messages:
                        m_messagesControl.Visibility = Visibility.Visible;
                        m_messagesControl.InitControl();
                    break;


                case WelcomeScreenTabPageTypes.Support:
                        m_supportControl.Visibility = Visibility.Visible;
                        m_supportControl.InitControl();
                    break;

                case WelcomeScreenTabPageTypes.Solutions:
                        m_solutionControl.Visibility = Visibility.Visible;
                    break;

                case WelcomeScreenTabPageTypes.Priteza360:
                        m_priteza360Control.Visibility = Visibility.Visible;
                        m_priteza360Control.InitControl();
                    break;

                case WelcomeScreenTabPageTypes.Ultimate:
                    m_ultimateControl.Visibility = Visibility.Visible;
                    m_ultimateControl.UpdateControl();
                    break;
                  
            }
        }

        #endregion

        #region Event Handling Methods

        private void OnButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Unlike the project browser handler, this hides first and asks to save inside the
        /// deferred action, so Cancel leaves the window hidden. On confirmation a new main document
        /// replaces the current one. Updates are fired both after that reset and after the record
        /// is loaded into the current view.
        /// </summary>
        private void OnProjectsControl_OpenProject(ProjectRecord projectRecord)
        {
            this.Hide();

            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => {
                if (MainPritezaOperations.AskUserToSaveProjectIfNeeded(m_mainForm) != System.Windows.Forms.DialogResult.Cancel)
                {
                    Get.DocumentManager.NewMainDocument();
                    Priteza.Datamodel.Document.Updator.FireUpdate();
                    Get.DocumentManager.LoadFromFile(projectRecord, true, true, m_mainForm.GetCurrentView());
                    Priteza.Datamodel.Document.Updator.FireUpdate();
                }
            }));
        }

        #endregion

        #region Update Download Progress Event

        internal void OnPritezaMessagesReceived()
        {
            // Queued on the dispatcher of the calling thread. The message list is reloaded only
            // when the messages tab is the one showing.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                if (m_welcomeScreanTabControl.CurrentTabPageType == WelcomeScreenTabPageTypes.Messages)
                {
                    m_messagesControl.InitControl();
                }
            }));
        }




        #endregion

        
        private void OnButtonSettings_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MainPritezaOperations.ShowPreferences(-1);
        }

        
        internal void SelectUltimateTab()
        {
            // Selects the tab on the strip, then shows its page directly using the strip's current
            // type after the update.
            m_welcomeScreanTabControl.UpdateSelectedTab(WelcomeScreenTabPageTypes.Ultimate);
            UpdateMainPage(m_welcomeScreanTabControl.CurrentTabPageType);
        }

        
        internal void SelectMessageSenter()
        {
            m_welcomeScreanTabControl.UpdateSelectedTab(WelcomeScreenTabPageTypes.Messages);
            UpdateMainPage(m_welcomeScreanTabControl.CurrentTabPageType);
        }

    }



}
