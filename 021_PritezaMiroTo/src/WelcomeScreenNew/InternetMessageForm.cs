using System.Windows.Forms;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    /// <summary>
    /// One PriteZa message: its header as the title, its body in the message center's browser.
    /// </summary>
    internal class InternetMessageForm : PritezaDialog
    {
        public InternetMessageForm(string header, string body)
        {
            Text = header;
            ClientSize = new System.Drawing.Size(800, 600);
            StartPosition = FormStartPosition.CenterParent;
            MessageBrowserControl browser = new MessageBrowserControl { Dock = DockStyle.Fill };
            Controls.Add(browser);
            browser.Init();
            browser.LoadText(body);
        }
    }
}
