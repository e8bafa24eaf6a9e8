/*
 * Hosts the Priteza360 welcome web page and, two seconds after InitControl starts a timer, shows
 * either the browser host or a "check your internet connection" label, based on a connectivity
 * check. Close requests from the embedded browser are passed on through CloseParentForm.
 * InitStringResources fills the label text, and InitSkinResources applies the browser's colours.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System;
using Priteza.MiroTo.OnlineServices.Updates;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    /// <summary>
    /// Interaction logic for Priteza360Control.xaml
    /// </summary>
    public partial class Priteza360Control : UserControl
    {
        /// <summary>
        /// Raised with the browser's own sender and args whenever the embedded browser asks to
        /// close its parent form.
        /// </summary>
        public event EventHandler CloseParentForm;

        DispatcherTimer m_timer;


        public Priteza360Control()
        {
            InitializeComponent();
            m_timer = new DispatcherTimer();
            m_timer.Tick += new EventHandler(OnTimer_Tick);
            // A two-second delay. The tick handler stops the timer, so each InitControl call
            // produces exactly one check.
            m_timer.Interval = new TimeSpan(0, 0, 0, 2);
            m_webBrowserPriteza360.CloseParentForm += new EventHandler(OnWebBrowserPriteza360_CloseParentForm);
        }

        void OnWebBrowserPriteza360_CloseParentForm(object sender, EventArgs e)
        {
            if (CloseParentForm != null)
                CloseParentForm(sender, e); 
        }

        private void OnTimer_Tick(object sender, EventArgs e)
        {
            m_timer.Stop();
            // When the control is hidden at tick time, nothing is checked and the timer stays
            // stopped until InitControl runs again.
            if (Visibility != Visibility.Visible)
                return;

            Dispatcher.BeginInvoke((Action)(() =>
            {
                if (NetworkHelper.CheckInternetConnection())
                {
                    m_noInternetLabel.Visibility    = Visibility.Hidden;
                    m_host.Visibility               = Visibility.Visible;
                }
                else
                {
                    m_host.Visibility               = Visibility.Hidden;
                    m_noInternetLabel.Visibility    = Visibility.Visible;
                }
            }), null);
        }

        public void InitSkinResources()
        {
            m_webBrowserPriteza360.ApplyColorSchema();
        }

        #region Internal methods

        internal void InitControl()
        {
            m_webBrowserPriteza360.ShowWelcamScreenPage();
            m_timer.Start();
        }

        internal void InitStringResources()
        {
            m_noInternetLabel.Content = ControlsStrings.PLEASE_CHECK_YOUR_INTERNET_CONNECTION;
        }

        #endregion Internal methods
    }
}
