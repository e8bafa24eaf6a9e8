// Stand-in for SHDocVw.WebBrowser_V1 (the Microsoft Internet Controls interop is served by no
// registry): the interface with its NewWindow and BeforeNavigate events. No browser here hands one out, so a WinForms
// WebBrowser's ActiveXInstance is never one and the event is never raised.
namespace SHDocVw
{
    public delegate void DWebBrowserEvents_NewWindowEventHandler(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Processed);

    public delegate void DWebBrowserEvents_BeforeNavigateEventHandler(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Cancel);

    public interface WebBrowser_V1
    {
        event DWebBrowserEvents_NewWindowEventHandler NewWindow;

        event DWebBrowserEvents_BeforeNavigateEventHandler BeforeNavigate;
    }
}
