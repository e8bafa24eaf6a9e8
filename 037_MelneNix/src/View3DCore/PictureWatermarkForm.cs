/*
 * Lets the user pick a watermark image and position, with a sample picture showing the result
 * live. Every change goes straight into the shared Watermarker.Instance, so the preview uses the
 * new values at once. ShowFor records the filename and position before the dialog opens. On OK it
 * copies the final values into the current user's settings; on any other result it writes the
 * recorded values back. UpdatePreview redraws after each change of file or position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Util;

namespace View3DCore
{
	/// <summary>
	/// Chooses the watermark that pictures get (Watermarker): its image file and position, shown
	/// on a sample picture. OK keeps the choice in the user's settings; Cancel puts back the
	/// watermark there was.
	/// </summary>
	public class PictureWatermarkForm : Form
	{
		private readonly Image m_sample;
		private readonly PictureBox m_preview = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
		private readonly ComboBox m_position = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Left, Width = 160 };

		/// <summary>
		/// The sample is stored, not copied or disposed here, so the caller owns it and must keep
		/// it valid while the form is open; each preview is drawn on a fresh copy.
		/// </summary>
		private PictureWatermarkForm(Image sample)
		{
			m_sample = sample;
			Text = "Watermark";
			Size = new Size(640, 520);
			StartPosition = FormStartPosition.CenterParent;
			var browse = new Button { Text = "...", Dock = DockStyle.Left, Width = 40 };
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
			var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			buttons.Controls.AddRange(new Control[] { m_position, browse, ok, cancel });
			Controls.Add(m_preview);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
			m_position.Items.AddRange(Array.ConvertAll(Enum.GetNames(typeof(WatermarkPositions)), name => (object)name));
			// The current position is selected before the change handler is attached, so this
			// first selection does not write back into Watermarker.
			m_position.SelectedItem = Watermarker.Instance.Position.ToString();
			m_position.SelectedIndexChanged += (s, e) =>
			{
				// The items are the names from Enum.GetNames above, so parsing the selected one
				// always succeeds.
				Watermarker.Instance.Position = (WatermarkPositions)Enum.Parse(typeof(WatermarkPositions), (string)m_position.SelectedItem);
				UpdatePreview();
			};
			browse.Click += OnBrowse;
			UpdatePreview();
		}

		/// <summary>Shows the form over the sample picture; the dialog's result.</summary>
		public static DialogResult ShowFor(Image sample)
		{
			string filename = Watermarker.Instance.WatermarkFilename;
			WatermarkPositions position = Watermarker.Instance.Position;
			using (var form = new PictureWatermarkForm(sample))
			{
				// Closing the window and pressing Cancel both give a result other than OK, so both
				// take the restore branch.
				DialogResult result = form.ShowDialog();
				if (result == DialogResult.OK)
				{
					Get.PritezaSettings.CurrentUserSettings.PhotoTuningWatermarkFilename = Watermarker.Instance.WatermarkFilename;
					Get.PritezaSettings.CurrentUserSettings.PhotoTuningWatermarkPosition = Watermarker.Instance.Position;
				}
				else
				{
					Watermarker.Instance.WatermarkFilename = filename;
					Watermarker.Instance.Position = position;
				}
				return result;
			}
		}

		private void OnBrowse(object sender, EventArgs e)
		{
			using (var dialog = new OpenFileDialog { Filter = "Images (*.png;*.jpg;*.bmp;*.gif)|*.png;*.jpg;*.bmp;*.gif" })
			{
				// A cancelled file dialog leaves the watermark and the preview as they were.
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				Watermarker.Instance.WatermarkFilename = dialog.FileName;
				UpdatePreview();
			}
		}

		/// <summary>The sample with the watermark drawn on a copy of it.</summary>
		private void UpdatePreview()
		{
			var preview = new Bitmap(m_sample);
			Watermarker.Instance.DrawImage(preview);
			// Each call creates a new bitmap, so the one it replaces is disposed to release its
			// GDI+ memory.
			m_preview.Image?.Dispose();
			m_preview.Image = preview;
		}
	}
}
