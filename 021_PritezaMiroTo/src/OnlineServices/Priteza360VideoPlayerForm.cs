/*
 * Shows a hosted video in an embedded web browser inside a modal dialog. PlayVideo builds the
 * viewer URL and its account token, creates the browser again if an earlier close disposed it,
 * navigates, and then blocks in ShowDialog. On Load the form hooks the BeforeNavigate event of the
 * browser's underlying ActiveX object, and any navigation that event reports is cancelled and sent
 * to the shell instead. FormClosed disposes the browser and clears the field, so each call to
 * PlayVideo after a close starts with a new control.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Priteza.Framework.Coding;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.OnlineServices
{
    public partial class Priteza360VideoPlayerForm : Form
    {
        #region *** Windows Controls Variables ***

        private SHDocVw.WebBrowser_V1 axShockwaveFlash1;

        private IContainer components;

        private WebBrowser webBrowser1;

        #endregion

        public Priteza360VideoPlayerForm()
        {
            InitializeComponent();
            AutoScroll = false;
            Load += Priteza360VideoPlayerForm_Load;
        }

        /// <summary>
        /// Sets cancel so the embedded browser stays where it is, closes the player, and hands the
        /// URL to Process.Start, which opens it with the system's default handler.
        /// </summary>
        private void axShockwaveFlash1_BeforeNavigate(string url, int flags, string targetFrameName, ref object postData, string headers, ref bool cancel)
        {
            cancel = true;
            Close();
            System.Diagnostics.Process.Start(url);
        }

        /// <summary>
        /// Hooks the navigation event of the browser's old interface once the control exists, so a
        /// link in the player opens in the default browser.
        /// </summary>
        private void Priteza360VideoPlayerForm_Load(object sender, System.EventArgs e)
        {
            // The `as` cast gives null when the ActiveX object does not expose this interface;
            // then no handler is attached and links load inside the player.
            axShockwaveFlash1 = webBrowser1.ActiveXInstance as SHDocVw.WebBrowser_V1;
            if (axShockwaveFlash1 != null)
            {
                axShockwaveFlash1.BeforeNavigate += axShockwaveFlash1_BeforeNavigate;
            }
        }

        public void PlayVideo(string videoId)
        {
            // The password and the name are each encrypted, joined with '#' (password first), and
            // the result is encrypted again, so the query string carries one token.
            var epass = StringCoderHelper.EncryptToString(PritezaSettings.GetPriteza360AccountPassword());
            var euser = StringCoderHelper.EncryptToString(PritezaSettings.GetPriteza360AccountName());

            var token = StringCoderHelper.EncryptToString(epass + "#" + euser);

            var url = "https://" + PritezaSettings.PritezaPublishingHost + "/Video/ViewerForm?id=" + videoId + "&token=" + token;
            // The field is null after an earlier close, because FormClosed disposes and clears it.
            if (webBrowser1 == null)
            {
                webBrowser1 = new WebBrowser();
                webBrowser1.Dock = DockStyle.Fill;
                webBrowser1.ScriptErrorsSuppressed = true;
                Controls.Add(webBrowser1);
            }
            webBrowser1.Navigate(url);
            // Blocks until the form closes; by then FormClosed has already disposed the browser.
            ShowDialog();
        }

        #region *** Main Form Methods ***

        private void Priteza360VideoPlayerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Dispose recreated WebBrowser objects...
            webBrowser1.Dispose();
            // Leaving the field null is what makes PlayVideo build a new control on the next call.
            webBrowser1 = null;
        }


        #endregion

        #region *** Windows Forms Code ***

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides the layout, this wires FormClosed, so every close disposes the browser.
        /// </summary>
        private void InitializeComponent()
        {
            webBrowser1 = new WebBrowser();
            SuspendLayout();
            // 
            // m_webBrowser
            // 
            webBrowser1.Dock = DockStyle.Fill;
            webBrowser1.Location = new System.Drawing.Point(0, 0);
            webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            webBrowser1.Name = "m_webBrowser";
            webBrowser1.ScriptErrorsSuppressed = true;
            webBrowser1.Size = new System.Drawing.Size(1264, 741);
            webBrowser1.TabIndex = 0;
            //
            // YouTubePlayerForm
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1264, 741);
            Controls.Add(webBrowser1); 
            Icon = (System.Drawing.Icon)(new System.ComponentModel.ComponentResourceManager(typeof(Priteza360VideoPlayerForm))).GetObject("$this.Icon");
            Name = "YoutubePlayerForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Video Player";
            FormClosed += Priteza360VideoPlayerForm_FormClosed;
            ResumeLayout(false);
        }

        #endregion
    }
}
