using System;
using System.IO;
using System.Windows.Forms;
using Google.Apis.Upload;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.VideoServices
{
	/// <summary>
	/// Dialog for publishing a video on YouTube: the video it is handed, a title (the file's name) and a
	/// description, sent by the upload button through the videos insert of the service that
	/// YoutubeServiceHelper makes. SystemDialogController creates and holds it.
	/// </summary>
	public class YoutubeUploadForm : Form
	{
		private string m_videoFile;
		private Label m_labelTitle;
		private TextBox m_textBoxTitle;
		private Label m_labelDescription;
		private TextBox m_textBoxDescription;
		private Button m_buttonPublish;
		private Button m_buttonCancel;

		public YoutubeUploadForm()
		{
			InitializeComponent();
		}

		/// <summary>The video to publish; its file's name is offered as the title.</summary>
		public void SetVideo(string videoFile)
		{
			m_videoFile = videoFile;
			m_textBoxTitle.Text = Path.GetFileNameWithoutExtension(videoFile);
			m_textBoxDescription.Text = string.Empty;
		}

		/// <summary>
		/// A refused upload is told to the user and the dialog stays open; a finished one closes it.
		/// </summary>
		private void OnPublishClick(object sender, EventArgs e)
		{
			IUploadProgress progress;
			using (new WaitCursor())
			{
				progress = YoutubeServiceHelper.UploadVideo(m_videoFile, m_textBoxTitle.Text, m_textBoxDescription.Text);
			}
			if (progress.Status == UploadStatus.Failed)
			{
				PritezaMessageBox.Show(this, ControlsStrings.CANNOT_UPLOAD_MEDIA_ITEM + "\n\r" + progress.Exception.Message, PritezaMessageBoxTypes.Error);
				return;
			}
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			m_labelTitle = new Label { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(456, 13), Text = FrameworkStrings.TITLE };
			m_textBoxTitle = new TextBox { Location = new System.Drawing.Point(12, 30), Size = new System.Drawing.Size(456, 20), Name = "m_textBoxTitle" };
			m_labelDescription = new Label { Location = new System.Drawing.Point(12, 62), Size = new System.Drawing.Size(456, 13), Text = FrameworkStrings.DESCRIPTION };
			m_textBoxDescription = new TextBox { Location = new System.Drawing.Point(12, 80), Size = new System.Drawing.Size(456, 150), Multiline = true, ScrollBars = ScrollBars.Vertical, Name = "m_textBoxDescription" };
			m_buttonPublish = new Button { Location = new System.Drawing.Point(312, 244), Size = new System.Drawing.Size(75, 23), Text = ControlsStrings.UPLOAD, Name = "m_buttonPublish" };
			m_buttonPublish.Click += OnPublishClick;
			m_buttonCancel = new Button { Location = new System.Drawing.Point(393, 244), Size = new System.Drawing.Size(75, 23), Text = FrameworkStrings.CANCEL, DialogResult = DialogResult.Cancel, Name = "m_buttonCancel" };
			ClientSize = new System.Drawing.Size(480, 279);
			Controls.AddRange(new Control[] { m_labelTitle, m_textBoxTitle, m_labelDescription, m_textBoxDescription, m_buttonPublish, m_buttonCancel });
			CancelButton = m_buttonCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "YoutubeUploadForm";
			Text = ControlsStrings.PUBLISH_TO_YOUTUBE;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
		}
	}
}
