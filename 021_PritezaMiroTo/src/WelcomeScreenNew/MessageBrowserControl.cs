/*
 * Hosts an embedded CefSharp Chromium browser that shows message content, with back, forward and
 * reload navigation. The browser is created lazily by Init. An address requested before the
 * browser finishes initializing is held in m_loadUrl and loaded once IsBrowserInitializedChanged
 * reports it ready. After each load the control decides whether a PDF is showing, first from the
 * address suffix and then from the HTTP Content-Type fetched on a background task. While a PDF is
 * showing, a left click inside the browser window loads the browser's latest status text as an
 * address.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Priteza.Framework.Util.FileUtils;
using Priteza.MiroTo.OnlineServices;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    public class MessageBrowserControl : UserControl
    {
        private ChromiumWebBrowser m_chromiumWebBrowser;
        private const string AddressPrefix = "file:///";
        /// <summary>
        /// Address passed to LoadText before the browser was ready. The initialization handler
        /// loads it and then clears it, and an empty value means nothing is pending.
        /// </summary>
        private string m_loadUrl = string.Empty;
        /// <summary>
        /// Address of the message selected in the list, already passed through
        /// IOUtils.FixPathSlashes by the caller. Back refuses to navigate while the browser shows
        /// this address.
        /// </summary>
        private string m_currentMessageListItemUrl;
        private IContainer components;

        public MessageBrowserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Calling it again has no effect once the browser exists.
        /// </summary>
        public void Init()
        {
            if (m_chromiumWebBrowser == null)
                InitializeWebBrowser();
        }

        private void InitializeWebBrowser()
        {
            Priteza360BrowserHelper.InitializeCefSettings();
            // Starts on a placeholder address. Real content arrives later through LoadText or
            // LoadHtmlText.
            m_chromiumWebBrowser = new ChromiumWebBrowser(@"http://", null);
            m_chromiumWebBrowser.Dock = DockStyle.Fill;
            m_chromiumWebBrowser.Location = new Point(0, 28);
            m_chromiumWebBrowser.MinimumSize = new Size(20, 20);
            m_chromiumWebBrowser.Name = "m_chromiumWebBrowser";
            m_chromiumWebBrowser.Size = new Size(980, 592);
            m_chromiumWebBrowser.TabIndex = 1;
            m_chromiumWebBrowser.LoadingStateChanged += OnLoadingStateChangedAsync;
           
            Controls.Add(m_chromiumWebBrowser);
            m_chromiumWebBrowser.BringToFront();
        
            DownloadHandler handler = new DownloadHandler();
            m_chromiumWebBrowser.DownloadHandler = handler;
            m_chromiumWebBrowser.StatusMessage += OnCchromiumWebBrowser_StatusMessage;
            m_chromiumWebBrowser.IsBrowserInitializedChanged += OnChromiumWebBrowser_IsBrowserInitializedChanged;
        }

        private void OnChromiumWebBrowser_IsBrowserInitializedChanged(object sender, EventArgs e)
        {
            // Loads the pending address only once the browser reports itself initialized, then
            // clears it so the same address is not loaded a second time.
            if(m_chromiumWebBrowser.IsBrowserInitialized && !string.IsNullOrEmpty(m_loadUrl))
            {
                m_chromiumWebBrowser.Load(m_loadUrl);
                m_loadUrl = string.Empty;
            }
        }

        private void OnLoadingStateChangedAsync(object sender, LoadingStateChangedEventArgs args)
        {
            // Do the rest if we are actually done loading.
            if (!args.IsLoading)
            {
                // The suffix test is a first guess. CheckUrlMimeTypeIsPdf can later set the flag
                // to true for an address without a .pdf ending when the server reports a PDF media
                // type, but it never sets it back to false.
                IsPdfViewerActive = m_chromiumWebBrowser.Address.ToLower().EndsWith(".pdf");
                CheckUrlMimeTypeIsPdf(m_chromiumWebBrowser.Address);
            }
            
        }
        private void CheckUrlMimeTypeIsPdf(string url)
        {
            // Runs on a thread-pool thread and blocks there on the request result, which keeps the
            // HTTP call off the UI thread.
            Task.Run(() =>
            {
                Task<string> mimeType = GetSiteMediaType(url);

                if (mimeType.Result.ToLower().Contains("pdf"))
                {
                    IsPdfViewerActive = true;
                }
            });
        }

        /// <summary>
        /// When the browser exists but is not yet initialized, the address is stored for the
        /// initialization handler. When the browser has not been created at all, the
        /// null-conditional call drops the request.
        /// </summary>
        internal void LoadText(string messageBody)
        {
            if (m_chromiumWebBrowser != null && !m_chromiumWebBrowser.IsBrowserInitialized)
            {
                this.m_loadUrl = messageBody;
                return;
            }
            m_chromiumWebBrowser?.Load(messageBody);
        }

        private async Task<string> GetSiteMediaType(string address)
        {
            if(!address.ToLower().StartsWith("http"))
            {
                return string.Empty;
            }

            using (HttpClient client = new HttpClient())
            {
                try
                {
                    client.DefaultRequestHeaders.Add("User-Agent", "C# App");

                    using (HttpResponseMessage response = await client.GetAsync(address))
                    {
                        if (response.IsSuccessStatusCode)
                            return response.Content.Headers.ContentType.MediaType;

                        return "";
                    }
                }
                catch (Exception )
                {
                    return "";
                }
            }
        }

        public void RefreshBrowser()
        {
            m_chromiumWebBrowser.Reload(true);
        }

        public void Forward()
        {
            if (m_chromiumWebBrowser.CanGoForward)
            {
                m_chromiumWebBrowser.Forward();
            }
        }

        public void Back()
        {
            if (m_chromiumWebBrowser.CanGoBack)
            {
                string url = m_chromiumWebBrowser.Address;
                if (url.StartsWith(AddressPrefix))
                {
                    url = url.Remove(0, AddressPrefix.Length);
                }

                url = IOUtils.FixPathSlashes(url);

                if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(m_currentMessageListItemUrl) || url == m_currentMessageListItemUrl)
                {
                    return;
                }
                m_chromiumWebBrowser.Back();
            }
        }
        private bool IsPdfViewerActive { get;  set; }

        private string CurrentBrowserMessageStatus { get; set; }

        private void OnCchromiumWebBrowser_StatusMessage(object sender, StatusMessageEventArgs e)
        {
            CurrentBrowserMessageStatus = e.Value;
        }

        /// <summary>
        /// Base handling runs first. The extra step reacts only to a child window's left-button
        /// notification while a PDF is shown and status text is present, and then navigates to that
        /// text.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == 0x0210) // WM_PARENTNOTIFY message
            {
                if (m.WParam.ToInt32() == 0x0201 && IsPdfViewerActive && !string.IsNullOrEmpty(CurrentBrowserMessageStatus)) // WM_LBUTTONDOWN
                {
                    m_chromiumWebBrowser.Load(CurrentBrowserMessageStatus);
                }
            }
        }

        /// <summary>
        /// Unlike LoadText, this does not queue content until the browser is ready, and it expects
        /// the browser to exist already.
        /// </summary>
        internal void LoadHtmlText(string html)
        {
            m_chromiumWebBrowser.LoadHtml(html, false);
        }

        internal void SetCurrentMessageListItemUrl(string url)
        {
            m_currentMessageListItemUrl = url;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "MessageBrowserControl";
            this.Size = new Size(622, 706);
            this.ResumeLayout(false);
        }
    }
}
