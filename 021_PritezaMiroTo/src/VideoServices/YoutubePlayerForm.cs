/*
 * Plays a video by pointing a docked WebBrowser at the video's embed URL with autoplay and then
 * showing the form modally. On load it hooks the NewWindow event of the browser's old interface. A
 * link that would open a new window then closes the form and passes the URL to the system's
 * default handler. On close, the browser is disposed and set to null, and PlayVideo builds a new
 * one when it is called again.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Priteza.MiroTo.VideoServices
{
	public partial class YoutubePlayerForm : Form
	{
		private SHDocVw.WebBrowser_V1 m_web_V1;
		private System.ComponentModel.IContainer components;
		private WebBrowser m_webBrowser;

		void Web_V1_NewWindow(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Processed)
		{
			// Setting Processed to true stops the browser from opening its own window. The form
			// closes before the URL is handed to the system.
			Processed = true;
			Close();
			System.Diagnostics.Process.Start(URL);
		}

		public YoutubePlayerForm()
		{
			InitializeComponent();
			this.Load += new EventHandler(YoutubePlayerForm_Load);

		}

		/// <summary>
		/// Hooks the pop-up event of the browser's old interface once the control exists; a
		/// browser that offers no such interface keeps its own pop-up handling.
		/// </summary>
		private void YoutubePlayerForm_Load(object sender, EventArgs e)
		{
			m_web_V1 = m_webBrowser.ActiveXInstance as SHDocVw.WebBrowser_V1;
			if (m_web_V1 != null)
			{
				m_web_V1.NewWindow += Web_V1_NewWindow;
			}
		}

		public void PlayVideo(string youtubeVideoId)
		{
			string videoUrl = "https://www.youtube.com/embed/" + youtubeVideoId;
			videoUrl += @"?autoplay=1";
			// The browser is null only after an earlier close, so it is rebuilt with the same fill
			// and script-error settings as the designer's.
			if (m_webBrowser == null)
			{
				m_webBrowser = new WebBrowser();
				m_webBrowser.Dock = DockStyle.Fill;
				m_webBrowser.ScriptErrorsSuppressed = true;
				Controls.Add(m_webBrowser);
			}
			m_webBrowser.Navigate(videoUrl);
			// ShowDialog blocks until the form closes, and then FormClosed disposes the browser.
			ShowDialog();
		}

		public string GetYouTubeVideoPlayerHTML(string videoCode)
		{
			StringBuilder sb = new StringBuilder();
			// The X-UA-Compatible meta tag asks the embedded engine for its newest rendering mode
			// before the full-size iframe is added.
			sb.Append("<html> <head> <meta http-equiv=\"X-UA-Compatible\" content=\"IE=Edge\">  </head><body>");
			sb.Append("<iframe Width='100%' Height='100%'  src='https://www.youtube.com/embed/" + videoCode + "?autoplay=1' frameborder='0' allowfullscreen > </iframe>");
			sb.Append("</body></html>");
			return sb.ToString();
		}

		private void OnYoutubePlayerForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			m_webBrowser.Dispose();
			m_webBrowser = null;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(YoutubePlayerForm));
			this.m_webBrowser = new WebBrowser();
			this.SuspendLayout();
			// 
			// m_webBrowser
			// 
			this.m_webBrowser.Dock = DockStyle.Fill;
			this.m_webBrowser.Location = new System.Drawing.Point(0, 0);
			this.m_webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.m_webBrowser.Name = "m_webBrowser";
			this.m_webBrowser.ScriptErrorsSuppressed = true;
			this.m_webBrowser.Size = new System.Drawing.Size(1264, 741);
			this.m_webBrowser.TabIndex = 0;
			// 
			// YoutubePlayerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1264, 741);
			this.Controls.Add(this.m_webBrowser);
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.Name = "YoutubePlayerForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Video Player";
			this.FormClosed += new FormClosedEventHandler(this.OnYoutubePlayerForm_FormClosed);
			this.ResumeLayout(false);
		}
	}
}
