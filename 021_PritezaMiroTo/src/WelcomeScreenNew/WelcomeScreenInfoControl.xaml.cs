/*
 * Side panel that hosts a Chromium browser showing welcome-screen info pages. InitBrowser creates
 * the browser only once and must run before SetInfoItem, which navigates and toggles the
 * close-button panel. Clicking the border or the browser's hide request both raise
 * PanelVisibilityChanged. InitSkinResources loads the arrow images that SetButtonIsCollapse later
 * shows, so it must run first.
 */
using CefSharp;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Utils.WPF;
using Priteza.MiroTo.OnlineServices;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    /// <summary>
    /// Interaction logic for WelcomeScreenInfoControl.xaml
    /// </summary>
    public partial class WelcomeScreenInfoControl : UserControl
    {
        public event EventHandler PanelVisibilityChanged;

        private Priteza360ChromiumBrowser m_browser;
        private ImageSource m_right;
        private ImageSource m_left;

        #region Constructor

        public WelcomeScreenInfoControl()
        {
            InitializeComponent();
        }

        #endregion
        #region Public properties

        public Boolean IsInfoCollapsed { get; set; }

        #endregion

        #region Interal methods

        internal void InitBrowser()
        {
            if (m_browser == null)
            {
				// The Cef settings are initialised right before the first browser is created.
				// Repeat calls do nothing once a browser exists.
				Priteza360BrowserHelper.InitializeCefSettings();
				m_browser = new Priteza360ChromiumBrowser();
                m_browser.HideTopNavigationPanel();
				m_browser.HideParentPanel += new EventHandler(OnBrowser_HideParentPanel);
                m_host.Child = m_browser;
            }
        }

        private void OnBrowser_HideParentPanel(object sender, EventArgs e)
        {
            if (PanelVisibilityChanged != null)
                PanelVisibilityChanged(sender, e);
        }

        internal void SetInfoItem(WelcomeScreenInfo info)
        {
            m_browser.NavigateTo(info.InfoLink);
            m_buttonPanel.Visibility = info.ShowCloseButton ? Visibility.Visible : Visibility.Collapsed;
        }

        internal int GetAnimationWidth()
        {
            return (int)m_host.ActualWidth;
        }

        internal void SetWidth(double actualWidth)
        {
            // Keeps 20 pixels of margin. For example, 300 gives 280, and any value of 20 or less
            // gives 0 rather than a negative width.
            if (actualWidth > 20)
                m_host.Width = actualWidth - 20;
            else
                m_host.Width = 0;
        }

        public void SetButtonIsCollapse(Boolean isCollapse)
        {
            // Collapsed shows the left arrow, expanded shows the right one.
            m_imageArrow.Source = isCollapse ? m_left : m_right;
        }

        #endregion

        #region Event handling

        internal void InitSkinResources()
        {
            m_right = WpfImageUtils.ToImageSource(Framework.Get.SkinManager.GetImageById("MediaViewer\\right_72.png"));
            m_left = WpfImageUtils.ToImageSource(Framework.Get.SkinManager.GetImageById("MediaViewer\\left_72.png"));
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (PanelVisibilityChanged != null)
                PanelVisibilityChanged(sender, e);
        }

        #endregion
    }
}
