using System.Windows.Forms;

namespace Priteza.MiroTo.VideoServices
{
	/// <summary>
	/// Dialog for publishing a video on YouTube. Uploading needs a Google sign-in and the YouTube
	/// service, which are outside this program and not rebuilt here: this is a plain stand-in
	/// form that SystemDialogController creates and holds.
	/// </summary>
	public class YoutubeUploadForm : Form
	{
		public YoutubeUploadForm()
		{
			Text = s.PUBLISH_TO_YOUTUBE;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
		}
	}
}
