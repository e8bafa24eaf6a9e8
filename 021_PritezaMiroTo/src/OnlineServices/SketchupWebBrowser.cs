/*
 * Hosts a CefSharp Chromium browser inside a WinForms control for browsing SketchUp models, with a
 * home/back/forward/refresh toolbar, a marquee progress bar and a bottom OK/Cancel panel. The
 * browser is built on first load, not in the constructor, and its loading and frame events drive
 * the progress bar and the bottom panel through BeginInvoke, so the UI changes run on the
 * control's thread. Each main-frame load end parses the address into CurrentViewerModelID, and the
 * bottom panel is visible only while that ID is non-empty. Static download helpers either place a
 * fetched model in the room (closing the hosting form) or add it to the database, and the nested
 * download handler routes intercepted download URLs into them.
 */
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.MiroTo.OnlineServices.Sketchup;
using System;
using System.Linq;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

namespace Priteza.MiroTo.OnlineServices
{
    public partial class SketchupWebBrowser : UserControl
    {
        /// <summary>
        /// Null until InitializeChromiumWebBrowser runs. Back, Forward, NavigateTo, RefreshBrowser,
        /// ShowMainPage and the OK button all dereference it, so they may only be used after the
        /// control has loaded or after that method has been called.
        /// </summary>
        private ChromiumWebBrowser m_chromiumWebBrowser;
        /// <summary>
        /// Set before the try block, so an attempt that throws is not retried on a later call.
        /// </summary>
        private bool m_isInitialized = false;

        public string HomeUrl { get; set; }
        /// <summary>
        /// Written on each frame load end and read by the add-to-database click to build the
        /// download link; empty whenever the current page is not a viewer page with a model ID.
        /// </summary>
        public string CurrentViewerModelID { get; set; }


        public SketchupWebBrowser()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because SetIcons assigns icons to buttons that
            // InitializeComponent creates.
            this.Init();
        }

        private void Init()
        {
            this.SetIcons();
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        /// <summary>
        /// On User Control load browser. We need this to avoid browser initialization during designtime.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs on every Load event; the flag inside the method turns repeat calls into no-ops.
            InitializeChromiumWebBrowser();
        }

        public void InitializeChromiumWebBrowser()
        {
            // The method is public, so an owner can create the browser before Load; the later call
            // from OnLoad then does nothing.
            if (m_isInitialized) return;

            m_isInitialized = true;

            try
            {
                // Global CEF settings are applied before the first browser instance is
                // constructed.
                Priteza360BrowserHelper.InitializeCefSettings();

                // Start address is the home page plus an hl parameter holding the short language
                // ID of the current user's language; ShowMainPage builds the same string, so the
                // two must change together.
                m_chromiumWebBrowser = new ChromiumWebBrowser($"{SketchupHelper.BASE_HOME_PAGE}&hl={Priteza360Helper.GetShortLanguageID(Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage)}")
                {
                    Dock = DockStyle.Fill,
                    Location = new System.Drawing.Point(0, 28),
                    MinimumSize = new System.Drawing.Size(20, 20),
                    Name = "m_chromiumWebBrowser",
                    Size = new System.Drawing.Size(980, 592),
                    TabIndex = 1
                };

                // Docked Fill inside the panel, so the Location and Size set above are overridden
                // by the layout.
                m_webBrowserPanel.Controls.Add(m_chromiumWebBrowser);
                m_chromiumWebBrowser.BringToFront();

                // Loading-state changes show or hide the progress bar; frame load end also updates
                // the viewer panel and hides the bar.
                m_chromiumWebBrowser.LoadingStateChanged += ChromiumWebBrowser_LoadingStateChanged;
                m_chromiumWebBrowser.FrameLoadEnd += OnFrameLoadEnd;

                //Download handler
                var downloadHandler = new SketchupDownloadHandler(this);
                // A finished download reuses the loading handler with synthetic args whose
                // IsLoading is false (null browser, no back or forward), which hides the progress
                // bar.
                downloadHandler.DownloadCompleted += (s, item) => ChromiumWebBrowser_LoadingStateChanged(s, new LoadingStateChangedEventArgs(null, false, false, false));
                m_chromiumWebBrowser.DownloadHandler = downloadHandler;
            }
            catch { }
        }

        /// <summary>
        /// For the main frame only: a viewer link with a non-empty parsed ID shows the bottom
        /// panel, while any other page hides it. Auth-site pages get the default script injected.
        /// The progress bar is hidden at the end. For example, a viewer address that yields ID
        /// "abc" leaves CurrentViewerModelID as "abc" with the panel visible.
        /// </summary>
        private async void OnFrameLoadEnd(object sender, FrameLoadEndEventArgs args)
        {
            // Viewer detection uses the browser's current address, while the auth check below uses
            // the main frame URL from the event args.
            string url = m_chromiumWebBrowser.Address;
            // Cleared before the main-frame test, so the load end of any frame, including a
            // sub-frame, resets the ID.
            CurrentViewerModelID = string.Empty;

            if (args.Frame.IsMain)
            {
                if (SketchupHelper.IsViewerLink(url))
                {
                    CurrentViewerModelID = SketchupHelper.TryGetModelIDFromViwerLink(url);

                    if (!string.IsNullOrEmpty(CurrentViewerModelID))
                    {
                        this.SetViewerState(true);
                    }
                    else
                    {
                        this.SetViewerState(false);
                    }
                }
                else
                {
                    this.SetViewerState(false);
                }

                if (args.Browser.MainFrame.Url.StartsWith(SketchupHelper.BASE_AUTH_SITE))
                {
                    // Awaited, so the bar is hidden only after the script finishes; the
                    // BeginInvoke below posts that change to the control's thread, whichever
                    // thread the continuation resumes on.
                    await m_chromiumWebBrowser.GetMainFrame().EvaluateScriptAsync(SketchupHelper.GetDefaultJavaScript());
                }

                this.BeginInvoke((MethodInvoker)delegate
                {
                    this.SetProgressState(false);
                });
            }
        }

        private void ChromiumWebBrowser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            if (e.IsLoading)
            {
                // Skips posting when the bar is already shown, so repeated loading notifications
                // do not queue duplicate updates.
                if (!this.m_progressBar.Visible)
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        this.SetProgressState(true);
                    });
                }
            }
            else if (!e.IsLoading)
            {
                this.BeginInvoke((MethodInvoker)delegate
                {
                    this.SetProgressState(false);
                });
            }
        }

        /// <summary>
        /// Set visibility for bottom panel
        /// </summary>
        /// <param name="visible"></param>
        private void SetViewerState(bool visible)
        {
            // Posted through the panel's BeginInvoke because the caller is the frame-load handler,
            // not the UI thread.
            this.m_panelBottom.BeginInvoke((MethodInvoker)delegate
            {
                this.m_panelBottom.Visible = visible;
            });
        }

        /// <summary>
        /// OnTheme change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            SetIcons();
        }

        /// <summary>
        /// Set Icons for button
        /// </summary>
        private void SetIcons()
        {
            // Toolbar icons are requested at size 16 and the add-to-database icon at 32; this runs
            // again on every theme change, so the icons follow the active skin.
            this.m_buttonBack.Icon = Framework.Get.SkinManager.GetIconById(@"\Menu\b_back.ico", 16);
            this.m_buttonForward.Icon = Framework.Get.SkinManager.GetIconById(@"\Menu\b_forward.ico", 16);
            this.m_buttonHome.Icon = Framework.Get.SkinManager.GetIconById(@"\Menu\b_home.ico", 16);
            this.m_buttonRefresh.Icon = Framework.Get.SkinManager.GetIconById(@"\Menu\b_refresh.ico", 16);
            this.m_buttonOk.Icon = Framework.Get.SkinManager.GetOkIcon();
            this.m_buttonCancel.Icon = Framework.Get.SkinManager.GetCancelIcon();
            this.m_buttonAddToDatabase.Icon = Framework.Get.SkinManager.GetIconById(@"\Main\AddItem.ico", 32);
        }

        /// <summary>
        /// Set progressbar state
        /// </summary>
        /// <param name="visible"></param>
        private void SetProgressState(bool visible)
        {
            this.m_progressBar.Visible = visible;
            // Marquee animates without a value, since no progress amount is tracked anywhere.
            this.m_progressBar.Style = ProgressBarStyle.Marquee;
        }


        #region Events

        private void OnButtonCancel_Click(object sender, EventArgs e)
        {
            // Closes the whole hosting form, not just this control, so the control must be sitting
            // on a form.
            this.FindForm().Close();
        }

        private void OnButtonBack_OnClick(object sender, EventArgs e)
        {
            this.Back();
        }

        private void OnButtonForward_OnClick(object sender, EventArgs e)
        {
            this.Forward();
        }

        private void OnButtonRefresh_OnClick(object sender, EventArgs e)
        {
            this.RefreshBrowser();
        }

        public void Back()
        {
            // Guarded by CanGoBack, so a click at the start of history does nothing.
            if (m_chromiumWebBrowser.CanGoBack)
            {
                m_chromiumWebBrowser.Back();
            }
        }

        public void Forward()
        {
            // Guarded by CanGoForward, so a click at the end of history does nothing.
            if (m_chromiumWebBrowser.CanGoForward)
            {
                m_chromiumWebBrowser.Forward();
            }
        }

        public void NavigateTo(string url)
        {
            // Loads the URL as given; viewer-state detection happens afterwards in OnFrameLoadEnd.
            m_chromiumWebBrowser.Load(url);
        }

        public void RefreshBrowser()
        {
            m_chromiumWebBrowser.Reload();
        }

        private void OnButtonOk_Click(object sender, EventArgs e)
        {
            // Fire-and-forget: the helper's script runs in the main frame and its result is not
            // awaited.
            m_chromiumWebBrowser.GetMainFrame().ExecuteJavaScriptAsync(SketchupHelper.GetClickOnFirstModelJavaScript());
        }

        private void OnButtonAddToDatabase_Click(object sender, EventArgs e)
        {
            // Depends on CurrentViewerModelID from the last main-frame load; the Uri round-trip
            // requires the built link to parse as an absolute URI.
            var downloadUrl = new Uri(SketchupHelper.BuildDownloadLink(CurrentViewerModelID)); 

            // The name is the last '/' segment of the address, so ".../model/abc/chair" gives
            // "chair" and an address ending in '/' gives an empty name.
            var modelName = m_chromiumWebBrowser.Address.Split('/').Last();
            var model = SketchupHelper.DownloadModel(downloadUrl.ToString(), null);
            SketchupHelper.AddModelToDatabase(model, modelName);
        }

        private void OnButtonHome_Click(object sender, EventArgs e)
        {
            this.ShowMainPage();
        }

        public void ShowMainPage()
        {
            // Same address expression as the initial one, so Home always reflects the current user
            // language.
            m_chromiumWebBrowser.Load($"{SketchupHelper.BASE_HOME_PAGE}&hl={Priteza360Helper.GetShortLanguageID(Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage)}");
        }

        #endregion

        #region Download

        /// <summary>
        /// Download model by url and place it to the room
        /// </summary>
        /// <param name="sketchupWebBrowser"></param>
        /// <param name="url"></param>
        private static void DownloadModelByUrl(SketchupWebBrowser sketchupWebBrowser, string url)
        {
            // Delegates with an empty model name.
            DownloadModelByUrl(sketchupWebBrowser, url, string.Empty);
        }

        private static void DownloadModelByUrl(SketchupWebBrowser sketchupWebBrowser, string url, string modelName)
        {
            // The form closes before the download starts, so any error message appears after the
            // browser is gone; only the placement runs under the wait cursor.
            sketchupWebBrowser.FindForm().Close();

            try
            {
                var model = SketchupHelper.DownloadModel(url, null);

                using (new WaitCursor())
                {
                    SketchupHelper.PlaceModelToRoom(model, modelName);
                }
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Download Model and place it to the scene
        /// </summary>
        /// <param name="sketchupWebBrowser"></param>
        /// <param name="downloadItem"></param>
        /// <param name="storedModelPath"></param>
        /// <param name="modelName"></param>
        private static void DownloadModelByUrl(SketchupWebBrowser sketchupWebBrowser, DownloadItem downloadItem, string storedModelPath, string modelName)
        {
            // Imports from the already stored file; the form closes only when the import returns a
            // model, and otherwise stays open behind the error message.
            try
            {
                using (new WaitCursor())
                {
                    var model = SketchupHelper.ImportModelByPath(storedModelPath, downloadItem);

                    if (model != null)
                    {
                        sketchupWebBrowser.FindForm().Close();

                        SketchupHelper.PlaceModelToRoom(model, modelName);
                    }
                    else
                    {
                        PritezaMessageBox.Show(Framework.FrameworkStrings.CANNOT_BE_IMPORTED);
                    }
                }
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }

        private static void DownloadModelByUrlAndAddToDatabase(SketchupWebBrowser sketchupWebBrowser, string url)
        {
            // Delegates with an empty model name.
            DownloadModelByUrlAndAddToDatabase(sketchupWebBrowser, url, string.Empty);
        }

        /// <summary>
        /// Download and add model to the database
        /// </summary>
        /// <param name="sketchupWebBrowser"></param>
        /// <param name="url"></param>
        /// <param name="modelName"></param>
        private static void DownloadModelByUrlAndAddToDatabase(SketchupWebBrowser sketchupWebBrowser, string url, string modelName)
        {
            // Unlike the room-placement path, the form stays open and only the database insert
            // runs under the wait cursor.
            try
            {
                var model = SketchupHelper.DownloadModel(url, null);

                using (new WaitCursor())
                {
                    SketchupHelper.AddModelToDatabase(model, modelName);
                }
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Passes the stored path together with the download item to DownloadModel instead of a URL
        /// with a null item.
        /// </summary>
        private static void DownloadModelByUrlAndAddToDatabase(DownloadItem downloadItem, string storedModelPath, string name)
        {
            try
            {
                var model = SketchupHelper.DownloadModel(storedModelPath, downloadItem);

                using (new WaitCursor())
                {
                    SketchupHelper.AddModelToDatabase(model, name);
                }
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Accepts every download but never calls Continue on the callback, so the browser saves
        /// nothing itself; it instead hands a URL to DownloadModelByUrl on the UI thread.
        /// </summary>
        [Obsolete("SketchUp blocked posibiliy to download by url for anonymous users")]
        public class BrowserDownloadHandler : IDownloadHandler
        {
            /// <summary>
            /// Raised for every progress notification with the current download item.
            /// </summary>
            public event EventHandler<DownloadItem> OnDownloadUpdatedFired;

            /// <summary>
            /// Used both to marshal onto the UI thread and as the target whose form the download
            /// helper closes.
            /// </summary>
            private readonly SketchupWebBrowser sketchupWebBrowser;

            public BrowserDownloadHandler(SketchupWebBrowser webBrowser)
            {
                sketchupWebBrowser = webBrowser;
            }

            /// <summary>
            /// Accepts every download request regardless of URL or method.
            /// </summary>
            public bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod)
            {
                return true;
            }

            /// <summary>
            /// Explicit interface implementation that forwards to the public method and always
            /// reports true.
            /// </summary>
            bool IDownloadHandler.OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
            {
                OnBeforeDownload(chromiumWebBrowser, browser, downloadItem, callback);

                return true;
            }

            public void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, 
                                         IBeforeDownloadCallback callback)
            {
                // A callback that is already disposed is ignored; otherwise the using block
                // disposes it once routing is done.
                if (callback.IsDisposed == false)
                {
                    using (callback)
                    {
                        // Three cases in order: an original URL that is already a download link is
                        // used as is. A current URL that is a download link is rebuilt from its
                        // model ID. Anything else is passed through as the current URL.
                        if (SketchupHelper.IsDownloadLink(downloadItem.OriginalUrl))
                        {
                            sketchupWebBrowser.BeginInvoke((MethodInvoker)delegate
                            {
                                DownloadModelByUrl(sketchupWebBrowser, downloadItem.OriginalUrl);
                            });
                        }
                        else if (SketchupHelper.IsDownloadLink(downloadItem.Url))
                        {
                            var modelID = SketchupHelper.TryGetModelIDFromDownloadLink(downloadItem.Url);
                            // Default rebuilt link; it is replaced by the second link form when
                            // IsDownloadLink2 matches the same URL.
                            var newUri = new Uri(SketchupHelper.BuildDownloadLink(modelID));

                            if (SketchupHelper.IsDownloadLink2(downloadItem.Url))
                            {
                                newUri = new Uri(SketchupHelper.BuildDownloadLink2(modelID));
                            }

                            sketchupWebBrowser.BeginInvoke((MethodInvoker)delegate
                            {
                                DownloadModelByUrl(sketchupWebBrowser, newUri.ToString());
                            });
                        }
                        else
                        {
                            sketchupWebBrowser.BeginInvoke((MethodInvoker)delegate
                            {
                                DownloadModelByUrl(sketchupWebBrowser, downloadItem.Url);
                            });
                        }
                    }
                }
            }

            public void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, 
                                          IDownloadItemCallback callback)
            {
                // Only forwards the item; progress and cancellation are left to subscribers.
                OnDownloadUpdatedFired?.Invoke(this, downloadItem);
            }
        }

        #endregion

        /// <summary>
        /// Base lifecycle method
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The browser is a child of m_webBrowserPanel, so disposing the control hierarchy
            // through base.Dispose also disposes it.
            if (disposing && (this.components != null))
            {
                components.Dispose();
            }
            // Base disposal runs last, after the designer components are released.
            base.Dispose(disposing);
        }

        #region Designer

        /// <summary>
        /// Controls are added fill panel first, then bottom, then toolbar; WinForms docks the
        /// last-added control first, so the toolbar and bottom panel claim their edges and the
        /// browser panel fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_webBrowserPanel = new Panel();
            this.m_panelTopToolbar = new Framework.Skin.Controls.AdvancedPanel();
            this.m_progressBar = new ProgressBar();
            this.m_buttonRefresh = new Framework.Skin.Controls.AdvancedButton();
            this.m_buttonForward = new Framework.Skin.Controls.AdvancedButton();
            this.m_buttonBack = new Framework.Skin.Controls.AdvancedButton();
            this.m_buttonHome = new Framework.Skin.Controls.AdvancedButton();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Framework.Skin.Controls.AdvancedButton();
            this.m_buttonAddToDatabase = new Framework.Skin.Controls.AdvancedButton();
            this.m_panelTopToolbar.SuspendLayout();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();

            #region m_webBrowserPanel

            this.m_webBrowserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_webBrowserPanel.Location = new System.Drawing.Point(0, 28);
            this.m_webBrowserPanel.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_webBrowserPanel.Name = "m_webBrowserPanel";
            this.m_webBrowserPanel.Size = new System.Drawing.Size(980, 588);
            this.m_webBrowserPanel.TabIndex = 1;

            #endregion

            #region m_panelTopToolbar

            this.m_panelTopToolbar.Advanced3DBorder = false;
            this.m_panelTopToolbar.BackColorGradient = System.Drawing.Color.White;
            this.m_panelTopToolbar.Controls.Add(this.m_progressBar);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonRefresh);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonForward);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonBack);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonHome);
            this.m_panelTopToolbar.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelTopToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTopToolbar.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelTopToolbar.IsCurrent = false;
            this.m_panelTopToolbar.Location = new System.Drawing.Point(0, 0);
            this.m_panelTopToolbar.Name = "m_panelTopToolbar";
            this.m_panelTopToolbar.NeedPaintDeepness = false;
            this.m_panelTopToolbar.Size = new System.Drawing.Size(980, 28);
            this.m_panelTopToolbar.TabIndex = 0;
            this.m_panelTopToolbar.UseGradient = false;

            #endregion

            #region m_progressBar

            this.m_progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_progressBar.Location = new System.Drawing.Point(791, 3);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(186, 21);
            this.m_progressBar.TabIndex = 4;
            this.m_progressBar.Visible = false;

            #endregion

            #region m_buttonRefresh

            this.m_buttonRefresh.AdvancedMode = false;
            this.m_buttonRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_buttonRefresh.AutoCheck = false;
            this.m_buttonRefresh.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRefresh.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRefresh.BorderStyleLeft = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRefresh.BorderStyleRight = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRefresh.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRefresh.Checked = false;
            this.m_buttonRefresh.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonRefresh.Description = "Refresh";
            this.m_buttonRefresh.DisabledIcon = null;
            this.m_buttonRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonRefresh.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonRefresh.Icon = null;
            this.m_buttonRefresh.IconMouseDown = null;
            this.m_buttonRefresh.IconMouseOver = null;
            this.m_buttonRefresh.Location = new System.Drawing.Point(108, 0);
            this.m_buttonRefresh.Name = "m_buttonRefresh";
            this.m_buttonRefresh.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRefresh.ShowDialogIndicator = false;
            this.m_buttonRefresh.ShowSettingsIndicator = false;
            this.m_buttonRefresh.Size = new System.Drawing.Size(32, 28);
            this.m_buttonRefresh.Style = Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonRefresh.TabIndex = 3;
            this.m_buttonRefresh.TextOffset = 0;
            this.m_buttonRefresh.UseVisualStyleBackColor = false;
            this.m_buttonRefresh.Click += new System.EventHandler(this.OnButtonRefresh_OnClick);

            #endregion

            #region m_buttonForward

            this.m_buttonForward.AdvancedMode = false;
            this.m_buttonForward.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_buttonForward.AutoCheck = false;
            this.m_buttonForward.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonForward.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonForward.BorderStyleLeft = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonForward.BorderStyleRight = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonForward.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonForward.Checked = false;
            this.m_buttonForward.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonForward.Description = "Forward";
            this.m_buttonForward.DisabledIcon = null;
            this.m_buttonForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonForward.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonForward.Icon = null;
            this.m_buttonForward.IconMouseDown = null;
            this.m_buttonForward.IconMouseOver = null;
            this.m_buttonForward.Location = new System.Drawing.Point(76, 0);
            this.m_buttonForward.Name = "m_buttonForward";
            this.m_buttonForward.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonForward.ShowDialogIndicator = false;
            this.m_buttonForward.ShowSettingsIndicator = false;
            this.m_buttonForward.Size = new System.Drawing.Size(32, 28);
            this.m_buttonForward.Style = Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonForward.TabIndex = 2;
            this.m_buttonForward.TextOffset = 0;
            this.m_buttonForward.UseVisualStyleBackColor = false;
            this.m_buttonForward.Click += new System.EventHandler(this.OnButtonForward_OnClick);

            #endregion

            #region m_buttonBack

            this.m_buttonBack.AdvancedMode = false;
            this.m_buttonBack.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_buttonBack.AutoCheck = false;
            this.m_buttonBack.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonBack.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonBack.BorderStyleLeft = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonBack.BorderStyleRight = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonBack.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonBack.Checked = false;
            this.m_buttonBack.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonBack.Description = "Back";
            this.m_buttonBack.DisabledIcon = null;
            this.m_buttonBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonBack.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonBack.Icon = null;
            this.m_buttonBack.IconMouseDown = null;
            this.m_buttonBack.IconMouseOver = null;
            this.m_buttonBack.Location = new System.Drawing.Point(44, 0);
            this.m_buttonBack.Name = "m_buttonBack";
            this.m_buttonBack.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonBack.ShowDialogIndicator = false;
            this.m_buttonBack.ShowSettingsIndicator = false;
            this.m_buttonBack.Size = new System.Drawing.Size(32, 28);
            this.m_buttonBack.Style = Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonBack.TabIndex = 1;
            this.m_buttonBack.TextOffset = 0;
            this.m_buttonBack.UseVisualStyleBackColor = false;
            this.m_buttonBack.Click += new System.EventHandler(this.OnButtonBack_OnClick);

            #endregion

            #region m_buttonHome

            this.m_buttonHome.AdvancedMode = false;
            this.m_buttonHome.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_buttonHome.AutoCheck = false;
            this.m_buttonHome.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonHome.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonHome.BorderStyleLeft = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonHome.BorderStyleRight = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonHome.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonHome.Checked = false;
            this.m_buttonHome.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonHome.Description = "Home";
            this.m_buttonHome.DisabledIcon = null;
            this.m_buttonHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonHome.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonHome.Icon = null;
            this.m_buttonHome.IconMouseDown = null;
            this.m_buttonHome.IconMouseOver = null;
            this.m_buttonHome.Location = new System.Drawing.Point(12, 0);
            this.m_buttonHome.Name = "m_buttonHome";
            this.m_buttonHome.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonHome.ShowDialogIndicator = false;
            this.m_buttonHome.ShowSettingsIndicator = false;
            this.m_buttonHome.Size = new System.Drawing.Size(32, 28);
            this.m_buttonHome.Style = Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonHome.TabIndex = 0;
            this.m_buttonHome.TextOffset = 0;
            this.m_buttonHome.UseVisualStyleBackColor = false;
            this.m_buttonHome.Click += new System.EventHandler(this.OnButtonHome_Click);

            #endregion

            #region m_panelBottom

            this.m_panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 620);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(980, 74);
            this.m_panelBottom.TabIndex = 2;
            this.m_panelBottom.Visible = false;

            #endregion

            #region m_buttonAddToDatabase

            this.m_buttonAddToDatabase.AdvancedMode = false;
            this.m_buttonAddToDatabase.AutoCheck = false;
            this.m_buttonAddToDatabase.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAddToDatabase.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAddToDatabase.BorderStyleLeft = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddToDatabase.BorderStyleRight = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddToDatabase.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAddToDatabase.Checked = false;
            this.m_buttonAddToDatabase.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAddToDatabase.Description = "";
            this.m_buttonAddToDatabase.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonAddToDatabase.DisabledIcon = null;
            this.m_buttonAddToDatabase.Dock = DockStyle.Right;
            this.m_buttonAddToDatabase.FlatStyle = FlatStyle.Flat;
            this.m_buttonAddToDatabase.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonAddToDatabase.Icon = null;
            this.m_buttonAddToDatabase.IconMouseDown = null;
            this.m_buttonAddToDatabase.IconMouseOver = null;
            this.m_buttonAddToDatabase.Location = new System.Drawing.Point(722, 0);
            this.m_buttonAddToDatabase.Name = "m_buttonAddToDatabase";
            this.m_buttonAddToDatabase.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAddToDatabase.ShowDialogIndicator = false;
            this.m_buttonAddToDatabase.ShowSettingsIndicator = false;
            this.m_buttonAddToDatabase.Size = new System.Drawing.Size(110, 74);
            this.m_buttonAddToDatabase.Style = Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonAddToDatabase.TabIndex = 1;
            this.m_buttonAddToDatabase.Text = "Add to database";
            this.m_buttonAddToDatabase.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonAddToDatabase.TextOffset = 0;
            this.m_buttonAddToDatabase.UseVisualStyleBackColor = false;
            this.m_buttonAddToDatabase.Click += new System.EventHandler(this.OnButtonAddToDatabase_Click);

            #endregion

            #region m_buttonCancel

            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.FlatStyle = FlatStyle.Flat;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Location = new System.Drawing.Point(832, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(74, 74);
            this.m_buttonCancel.Style = Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonCancel.TabIndex = 0;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.OnButtonCancel_Click);

            #endregion

            #region m_buttonOk

            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BorderStyleLeft = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.FlatStyle = FlatStyle.Flat;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Location = new System.Drawing.Point(906, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(74, 74);
            this.m_buttonOk.Style = Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonOk.TabIndex = 1;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.OnButtonOk_Click);

            #endregion

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_webBrowserPanel);
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_panelTopToolbar);
            this.Name = "SketchupWebBrowser";
            this.Size = new System.Drawing.Size(980, 690);
            this.m_panelTopToolbar.ResumeLayout(false);
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        // Fields

        #region Fields

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Container that receives the Chromium browser at runtime.
        /// </summary>
        private System.Windows.Forms.Panel m_webBrowserPanel;
        private Framework.Skin.Controls.AdvancedPanel m_panelTopToolbar;
        private Framework.Skin.Controls.AdvancedButton m_buttonRefresh;
        private Framework.Skin.Controls.AdvancedButton m_buttonForward;
        private Framework.Skin.Controls.AdvancedButton m_buttonBack;
        private Framework.Skin.Controls.AdvancedButton m_buttonHome;
        /// <summary>
        /// Starts hidden; shown while a page loads and hidden on load end or download completion.
        /// </summary>
        private ProgressBar m_progressBar;
        /// <summary>
        /// Starts hidden; SetViewerState shows it only on a viewer page with a parsed model ID.
        /// </summary>
        private System.Windows.Forms.Panel m_panelBottom;
        private Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private Framework.Skin.Controls.AdvancedButton m_buttonAddToDatabase;

        #endregion

    }
}
