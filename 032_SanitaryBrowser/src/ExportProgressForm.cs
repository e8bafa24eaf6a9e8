using System.Windows.Forms;

namespace SanitaryBrowser
{
	/// <summary>
	/// The small window that shows how far a price export or import has got: a line naming the job and a bar
	/// from 0 to 100.
	/// </summary>
	public class ExportProgressForm : Form
	{
		private readonly Label m_labelInformative = new Label { Dock = DockStyle.Top, Height = 24 };
		private readonly ProgressBar m_progressBar = new ProgressBar { Dock = DockStyle.Top, Minimum = 0, Maximum = 100 };

		public ExportProgressForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			ControlBox = false;
			ClientSize = new System.Drawing.Size(360, 56);
			Controls.Add(m_progressBar);
			Controls.Add(m_labelInformative);
		}

		public void SetInformative(string text)
		{
			m_labelInformative.Text = text;
		}

		/// <summary>
		/// Values outside 0 to 100 are clamped.
		/// </summary>
		public void SetProgress(int percent)
		{
			m_progressBar.Value = System.Math.Max(0, System.Math.Min(100, percent));
			Update();
		}
	}
}
