/*
 * Hosts an embedded Chromium browser inside a skinned dialog with home, back, forward, refresh and
 * open-externally buttons. InitForm creates the browser lazily, fits the dialog to the screen and
 * subscribes to skin changes so the toolbar icons follow the theme. Callers pass an address and
 * caption through SetCurrentUrl. The stored address serves as the home page and as the target for
 * the external browser. Loading-state events from the browser are marshalled back to the form to
 * show or hide a marquee progress bar.
 */
using System;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using Priteza.MiroTo.OnlineServices;
using Priteza.Framework;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo
{
    public partial class SimpleChromiumBrowserForm : Framework.UI.PritezaDialog
    {
        /// <summary>
        /// Stays null until InitForm or a first navigation creates it.
        /// </summary>
        ChromiumWebBrowser m_chromiumWebBrowser = null;
        /// <summary>
        /// Holds the address last set by SetCurrentUrl. The home and external-browser buttons reuse
        /// it.
        /// </summary>
        string m_currentUrl;

        public SimpleChromiumBrowserForm()
        {
            InitializeComponent();
        }

        #region overriden PritezaDialog methods

        protected override void InitForm()
        {
            base.InitForm();
            UpdateSkin();
            // Skips creation when AddressNavigate has already built the browser before InitForm
            // ran.
            if (m_chromiumWebBrowser == null)
            {
                CreateChromiumWebBrowser();
            }
            Priteza.Framework.UI.UIManager.ResizeFormToScreen(this, DpiCompensateHelper.CompensateDpi(120));
            SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinThemeChanged);
        }

        #endregion

        private void CreateChromiumWebBrowser()
        {
            // CEF settings are initialized before the first ChromiumWebBrowser is constructed.
            Priteza360BrowserHelper.InitializeCefSettings();
            m_chromiumWebBrowser = new ChromiumWebBrowser("http://", null);
            m_chromiumWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            m_chromiumWebBrowser.Location = new System.Drawing.Point(0, 28);
            m_chromiumWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            m_chromiumWebBrowser.Name = "m_chromiumWebBrowser";
            m_chromiumWebBrowser.Size = new System.Drawing.Size(980, 592);
            m_chromiumWebBrowser.TabIndex = 1;
            m_chromiumWebBrowser.LoadingStateChanged += m_chromiumWebBrowser_LoadingStateChanged;

            m_webBrowserPanel.Controls.Add(m_chromiumWebBrowser);
            // Keeps the browser above any other control in the panel.
            m_chromiumWebBrowser.BringToFront();
        }

        /// <summary>
        /// CefSharp raises this event outside the WinForms UI thread, so control changes go through
        /// BeginInvoke without waiting for them.
        /// </summary>
        private void m_chromiumWebBrowser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            if (e.IsLoading)
            {
                // Shows the bar only when it is hidden, but every finished load hides it again.
                if (m_progressBar.Visible == false)
                {
                    BeginInvoke(new MethodInvoker(() => { SetProgressBarVisible(true); }));
                }
            }
            else
            {
                BeginInvoke(new MethodInvoker(() => { SetProgressBarVisible(false); }));
            }
        }

        private void SetProgressBarVisible(bool visible)
        {
            m_progressBar.Visible = visible;
            // Marquee animates continuously because no real percentage is available.
            m_progressBar.Style = ProgressBarStyle.Marquee;
        }


        #region SkinManager event

        private void SkinManager_SkinThemeChanged(object sender, EventArgs args)
        {
            UpdateSkin();
        }

        private void UpdateSkin()
        {
            m_buttonBack.Icon = SkinManager.GetIconById(@"\Menu\b_back.ico", 16);
            m_buttonForward.Icon = SkinManager.GetIconById(@"\Menu\b_forward.ico", 16);
            m_buttonHome.Icon = SkinManager.GetIconById(@"\Menu\b_home.ico", 16);
            m_buttonRefresh.Icon = SkinManager.GetIconById(@"\Menu\b_refresh.ico", 16);
            m_buttonDefaultBrowser.Icon = SkinManager.GetIconById(@"\Main\export_24.ico", 16);
        }

        #endregion

        #region Event handlers

        private void m_buttonHome_Click(object sender, EventArgs e)
        {
            ShowMainPage();
        }

        private void m_buttonBack_Click(object sender, EventArgs e)
        {
            Back();
        }

        private void m_buttonForward_Click(object sender, EventArgs e)
        {
            Forward();
        }


        private void m_buttonRefresh_Click(object sender, EventArgs e)
        {
            Refresh();
        }

        private void m_buttonDefaultBrowser_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes the URL to the shell, which opens it with the associated program. Any
                // exception is swallowed, including when no address has been set yet.
                System.Diagnostics.Process.Start(m_currentUrl);
            }
            catch
            {
            }
        }

        private void Refresh()
        {
            // The true argument reloads while ignoring the cache.
            m_chromiumWebBrowser.Reload(true);
        }

        private void Forward()
        {
            // Does nothing at the end of history instead of calling Forward.
            if (m_chromiumWebBrowser.CanGoForward)
            {
                m_chromiumWebBrowser.Forward();
            }
        }

        private void Back()
        {
            if (m_chromiumWebBrowser.CanGoBack)
            {
                m_chromiumWebBrowser.Back();
            }
        }

        #endregion


        #region Public methods

        public void SetCurrentUrl(string url, string caption)
        {
            // The caption updates on every call. An unchanged address returns early without
            // navigating, so reloading the same address needs ShowMainPage or Refresh.
            Text = caption;
            if (m_currentUrl == url)
            {
                return;
            }
            m_currentUrl = url;
            AddressNavigate(m_currentUrl);
        }

        /// <summary>
        /// Navigates again to the stored address, even when it equals the page already shown.
        /// </summary>
        public void ShowMainPage()
        {
            AddressNavigate(m_currentUrl);
        }
      

        #endregion

        #region Private methods

        private string AddressNavigate(string url)
        {
            // Lets navigation work even when it is called before InitForm.
            if (m_chromiumWebBrowser == null)
            {
                CreateChromiumWebBrowser();
            }
            try
            {
                m_chromiumWebBrowser.Load(url);
            }
            catch (Exception)
            {
                // If Load throws, the browser shows the framework's error text instead.
                m_chromiumWebBrowser.LoadHtml(FrameworkStrings.ERROR, false);
            }
            // Returns the requested address unchanged, whether or not loading succeeded.
            return url;
        }

        #endregion
    }
}
