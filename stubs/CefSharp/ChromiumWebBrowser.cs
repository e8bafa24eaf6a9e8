// Stand-in for CefSharp.WinForms (ChromiumWebBrowser, CefSettings): only the members that MiroTo
// (021) and SanitaryBrowser (032) use. The control is an empty WinForms control: with no Chromium
// engine behind it, every page load fails. It still goes through the steps the callers wait for,
// on the UI thread: the browser counts as initialized once the control's window exists, and each
// load reports loading started, the main frame ended with no response (HTTP status 0) and loading
// finished. Scripts cannot run: they answer with a failed response.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp.Event;

namespace CefSharp.WinForms
{
    public class CefSettings : CefSettingsBase
    {
    }

    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        internal const string NoEngineMessage = "No browser engine is available: the page cannot be loaded and scripts cannot run.";

        private readonly StandInBrowser m_browser;

        /// <summary>Counts the Load calls, so the first address is not loaded after a newer one.</summary>
        private int m_loadCount;

        public ChromiumWebBrowser(string address, IRequestContext requestContext = null)
        {
            this.m_browser = new StandInBrowser(this);
            this.Address = address;
        }

        public event EventHandler IsBrowserInitializedChanged;

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public event EventHandler<StatusMessageEventArgs> StatusMessage;

        /// <summary>The address last asked for (it is not reached).</summary>
        public string Address { get; private set; }

        public bool IsBrowserInitialized { get; private set; }

        /// <summary>No page is ever reached, so there is no history.</summary>
        public bool CanGoBack => false;

        public bool CanGoForward => false;

        public IDownloadHandler DownloadHandler { get; set; }

        public IRequestHandler RequestHandler { get; set; }

        public IJavascriptObjectRepository JavascriptObjectRepository { get; } = new StandInObjectRepository();

        /// <summary>Loads url; before the browser is initialized the address waits until it is.</summary>
        public void Load(string url)
        {
            this.m_loadCount++;
            this.Address = url;
            if (this.IsBrowserInitialized)
            {
                this.BeginInvoke(new Action(() => this.Navigate(url)));
            }
        }

        /// <summary>Loads the html as a data: address.</summary>
        public bool LoadHtml(string html, bool base64Encode = false)
        {
            string url = base64Encode
                ? "data:text/html;base64," + Convert.ToBase64String(Encoding.UTF8.GetBytes(html))
                : "data:text/html," + Uri.EscapeDataString(html);
            this.Load(url);
            return true;
        }

        public void Back()
        {
        }

        public void Forward()
        {
        }

        public void Reload(bool ignoreCache = false)
        {
            this.Load(this.Address);
        }

        public IFrame GetMainFrame()
        {
            return this.m_browser.MainFrame;
        }

        public Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null)
        {
            return this.m_browser.MainFrame.EvaluateScriptAsync(script);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!this.IsBrowserInitialized)
            {
                this.IsBrowserInitialized = true;
                this.BeginInvoke(new Action(this.OnBrowserCreated));
            }
        }

        private void OnBrowserCreated()
        {
            int loadCount = this.m_loadCount;
            this.IsBrowserInitializedChanged?.Invoke(this, EventArgs.Empty);
            if (this.m_loadCount == loadCount && !string.IsNullOrEmpty(this.Address))
            {
                // no handler asked for another page: the address given so far is loaded
                this.Navigate(this.Address);
            }
        }

        /// <summary>One navigation: the request handler may cancel it; otherwise it fails.</summary>
        private void Navigate(string url)
        {
            if (this.IsDisposed || url != this.Address)
            {
                // a later Load replaced this one
                return;
            }
            var frame = this.m_browser.MainFrame;
            if (this.RequestHandler != null && this.RequestHandler.OnBeforeBrowse(this, this.m_browser, frame, new StandInRequest(url), false, false))
            {
                return;
            }
            this.LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(this.m_browser, false, false, true));
            this.StatusMessage?.Invoke(this, new StatusMessageEventArgs(this.m_browser, NoEngineMessage));
            this.FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(this.m_browser, frame, 0));
            this.LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(this.m_browser, false, false, false));
        }

        private sealed class StandInBrowser : IBrowser
        {
            public StandInBrowser(ChromiumWebBrowser owner)
            {
                this.MainFrame = new StandInFrame(owner);
            }

            public IFrame MainFrame { get; }
        }

        private sealed class StandInFrame : IFrame
        {
            private readonly ChromiumWebBrowser m_owner;

            public StandInFrame(ChromiumWebBrowser owner)
            {
                this.m_owner = owner;
            }

            public bool IsMain => true;

            public string Url => this.m_owner.Address;

            public Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl = "about:blank")
            {
                return Task.FromResult(new JavascriptResponse { Success = false, Message = NoEngineMessage });
            }

            public void ExecuteJavaScriptAsync(string code)
            {
            }
        }

        private sealed class StandInRequest : IRequest
        {
            public StandInRequest(string url)
            {
                this.Url = url;
            }

            public string Url { get; }
        }

        /// <summary>Keeps the registered objects; no page script ever asks for one.</summary>
        private sealed class StandInObjectRepository : IJavascriptObjectRepository
        {
            private readonly Dictionary<string, object> m_objects = new Dictionary<string, object>();

            public event EventHandler<JavascriptBindingEventArgs> ResolveObject;

            public void Register(string name, object objectToBind, bool isAsync, BindingOptions options)
            {
                this.m_objects[name] = objectToBind;
            }
        }
    }
}
