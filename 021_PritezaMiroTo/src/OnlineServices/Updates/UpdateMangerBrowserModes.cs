/*
 * Picks what the update manager's browser shows: extended info or home page.
 */
using System.Windows.Forms;

using CefSharp;
using CefSharp.WinForms;

using Priteza.Framework.Diagnostics;

namespace Priteza.MiroTo.OnlineServices.Updates
{
    public enum UpdateMangerBrowserModes
    {
        ExtendedInfo = 1,
        HomePage = 2,
    }
}
