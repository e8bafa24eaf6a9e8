/*
 * Request handler for the embedded Chromium browser that passes mailto: links to the operating
 * system instead of navigating to them.
 */
using CefSharp;
using CefSharp.Handler;

namespace Priteza.MiroTo.OnlineServices
{
  /// <summary>
  /// Custom RequestHanlder for Priteza360 module
  /// </summary>
  public class Priteza360RequestHandler : RequestHandler
    {
    protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
    {
      // Returning true cancels the browser navigation after Process.Start hands the URL to the
      // shell; other URLs keep the default handling.
      if (request.Url.StartsWith("mailto:"))
      {
        System.Diagnostics.Process.Start(request.Url);
        return true;
      }
      return base.OnBeforeBrowse(chromiumWebBrowser, browser, frame, request, userGesture, isRedirect);
    }
    }
}
