/*
 * Hosts a Chromium browser in a dialog that opens a portal page chosen by RedirectTo, using the
 * stored license account credentials. The form is sized from the screen's working area, and Escape
 * hides the form rather than closing it.
 */
using static Priteza.Framework.Get;
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.OnlineServices.ServerProtection
{
    public partial class RegisterPortalUserWebBrowserChromiumForm : PritezaDialog
    {
        public RegisterPortalUserWebBrowserChromiumForm()
        {
            InitializeComponent();
        }

        public string RedirectTo { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var screen = Screen.GetWorkingArea(this);
            var w = screen.Width;
            var h = screen.Height;

            var hbottomOffset = 200;

            // A quarter of the current width is removed. Example: a 1920x1040 working area and a
            // width of 1201 give an offset of 300, a size of 1620x840 and a location of (150,
            // working-area top + 100).
            var wleftAndRightOffset = Width / 4;

            Width = w - wleftAndRightOffset;
            Height = h - hbottomOffset;

            Location = new Point(wleftAndRightOffset / 2, screen.Location.Y + hbottomOffset / 2);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Basic customer info is prefilled for every target except "Register-full".
            m_webBrowser.AllowFillBasicCustomerInfo = RedirectTo != "Register-full";

            var tryLogin = false;

            // Only "account-settings" asks the browser to log in with the stored credentials.
            if (RedirectTo == "account-settings")
            {
                tryLogin = true;
            }

            m_webBrowser.LoginOnSite(RedirectTo, tryLogin, PritezaSettings.LicenseAccountName, PritezaSettings.LicenseAccountPassword);
        }

        internal void RefreshBrowserIfNeed()
        {
            m_webBrowser.TryRefreshBrowserIfNeed();
        }

        internal void ReleaseBrowser()
        {
            m_webBrowser.ReleaseBrowser();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape hides the form and reports the key as handled, so the instance is kept rather
            // than closed.
            if (keyData == Keys.Escape)
            {
                this.Hide();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
