// Stand-in for CefSharp (namespace CefSharp: start-up, settings, handler interfaces, event
// arguments): only the members that MiroTo (021) and SanitaryBrowser (032) use. There is no
// Chromium engine behind it; see ChromiumWebBrowser.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>The process-wide browser start-up. Nothing is started: the settings are only kept.</summary>
    public static class Cef
    {
        /// <summary>Null before Initialize was called, then whether it succeeded.</summary>
        public static bool? IsInitialized { get; private set; }

        /// <summary>
        /// Cef.Initialize keeps the settings it is given in Settings and sets IsInitialized,
        /// throwing on a second call once the first has succeeded. The handler interfaces carry no
        /// behaviour. The event argument classes only keep what their constructors get;
        /// FrameLoadEndEventArgs copies Url from the frame when it is built, so a null frame throws
        /// there.
        /// </summary>
        internal static CefSettingsBase Settings { get; private set; }

        public static bool Initialize(CefSettingsBase settings)
        {
            if (IsInitialized == true)
            {
                throw new InvalidOperationException("Cef can only be initialized once per process.");
            }
            Settings = settings;
            IsInitialized = true;
            // This stub returns true for any settings, whereas CefSharp returns false when the
            // browser process cannot be started.
            return true;
        }
    }

    public enum LogSeverity
    {
        Default = 0,
        Verbose = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Disable = 99,
    }

    public abstract class CefSettingsBase
    {
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();

        public string CachePath { get; set; }

        public string LogFile { get; set; }

        public LogSeverity LogSeverity { get; set; }
    }

    /// <summary>Settings read once when the browser starts.</summary>
    public static class CefSharpSettings
    {
        public static ProxyOptions Proxy { get; set; }
    }

    public class ProxyOptions
    {
        public ProxyOptions(string ip, string port, string username, string password, string bypassList)
        {
            this.IP = ip;
            this.Port = port;
            this.Username = username;
            this.Password = password;
            this.BypassList = bypassList;
        }

        public string IP { get; }

        public string Port { get; }

        public string Username { get; }

        public string Password { get; }

        public string BypassList { get; }
    }

    public interface IWebBrowser
    {
        string Address { get; }

        bool IsBrowserInitialized { get; }

        void Load(string url);
    }

    public interface IRequestContext
    {
    }

    public interface IBrowser
    {
        IFrame MainFrame { get; }
    }

    public interface IFrame
    {
        bool IsMain { get; }

        string Url { get; }

        Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl = "about:blank");

        void ExecuteJavaScriptAsync(string code);
    }

    public interface IRequest
    {
        string Url { get; }
    }

    public interface IRequestHandler
    {
        /// <summary>Called before a navigation; true cancels it.</summary>
        bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect);
    }

    public interface IDownloadHandler
    {
        bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod);

        bool OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);

        void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }

    public interface IBeforeDownloadCallback : IDisposable
    {
        bool IsDisposed { get; }

        void Continue(string downloadPath, bool showDialog);
    }

    public interface IDownloadItemCallback : IDisposable
    {
        bool IsDisposed { get; }
    }

    /// <summary>A download as a download handler sees it.</summary>
    public class DownloadItem
    {
        public string Url { get; set; }

        public string OriginalUrl { get; set; }

        public string SuggestedFileName { get; set; }

        public string MimeType { get; set; }

        public long ReceivedBytes { get; set; }

        public long TotalBytes { get; set; }

        public bool IsComplete { get; set; }

        public bool IsCancelled { get; set; }

        public bool IsInProgress { get; set; }
    }

    /// <summary>The outcome of running a script in a page.</summary>
    public class JavascriptResponse
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public object Result { get; set; }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(IBrowser browser, bool canGoBack, bool canGoForward, bool isLoading)
        {
            this.Browser = browser;
            this.CanGoBack = canGoBack;
            this.CanGoForward = canGoForward;
            this.IsLoading = isLoading;
        }

        public IBrowser Browser { get; }

        public bool CanGoBack { get; }

        public bool CanGoForward { get; }

        public bool IsLoading { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IBrowser browser, IFrame frame, int httpStatusCode)
        {
            this.Browser = browser;
            this.Frame = frame;
            this.Url = frame.Url;
            this.HttpStatusCode = httpStatusCode;
        }

        public IBrowser Browser { get; }

        public IFrame Frame { get; }

        public string Url { get; }

        /// <summary>0 when no response came.</summary>
        public int HttpStatusCode { get; }
    }

    public class StatusMessageEventArgs : EventArgs
    {
        public StatusMessageEventArgs(IBrowser browser, string value)
        {
            this.Browser = browser;
            this.Value = value;
        }

        public IBrowser Browser { get; }

        public string Value { get; }
    }

    /// <summary>How a bound .NET object is exposed to page scripts.</summary>
    public class BindingOptions
    {
        public static BindingOptions DefaultBinder { get; } = new BindingOptions();
    }

    /// <summary>The .NET objects page scripts may ask for by name.</summary>
    public interface IJavascriptObjectRepository
    {
        /// <summary>Raised when a page script asks for an object that is not registered yet.</summary>
        event EventHandler<CefSharp.Event.JavascriptBindingEventArgs> ResolveObject;

        void Register(string name, object objectToBind, bool isAsync, BindingOptions options);
    }
}

namespace CefSharp.Event
{
    public class JavascriptBindingEventArgs : EventArgs
    {
        public JavascriptBindingEventArgs(IJavascriptObjectRepository objectRepository, string name)
        {
            this.ObjectRepository = objectRepository;
            this.ObjectName = name;
        }

        public IJavascriptObjectRepository ObjectRepository { get; }

        public string ObjectName { get; }
    }
}

namespace CefSharp.Handler
{
    /// <summary>Base of request handlers: lets every navigation go on.</summary>
    public class RequestHandler : IRequestHandler
    {
        bool IRequestHandler.OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            return this.OnBeforeBrowse(chromiumWebBrowser, browser, frame, request, userGesture, isRedirect);
        }

        protected virtual bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            return false;
        }
    }
}

// Namespaces the callers import without using a type of them.
namespace CefSharp.Structs
{
    internal static class NamespaceMarker
    {
    }
}

namespace CefSharp.SchemeHandler
{
    internal static class NamespaceMarker
    {
    }
}

namespace CefSharp.WinForms.Host
{
    internal static class NamespaceMarker
    {
    }
}

namespace CefSharp.WinForms.Internals
{
    internal static class NamespaceMarker
    {
    }
}
