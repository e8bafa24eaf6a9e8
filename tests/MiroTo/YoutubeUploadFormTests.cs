using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework.UI;
using Priteza.MiroTo.VideoServices;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// Publishing a video: the publish form handed the video as MiroTo::UploadToYoutube hands it (SystemDialogController,
    /// which holds the form, cannot load on Mono). Its upload goes through the video service's insert, which the
    /// stand-in refuses (not signed in), and the form tells the user so.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class YoutubeUploadFormTests
    {
        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        [Fact]
        public void PublishedVideoReachesTheServiceAndItsRefusalIsTold()
        {
            string video = Path.Combine(Path.GetTempPath(), "Kitchen tour " + Guid.NewGuid().ToString("N") + ".mp4");
            File.WriteAllBytes(video, new byte[1024]);
            string title = null, shown = null;
            try
            {
                using (var form = new YoutubeUploadForm())
                using (var timer = new Timer { Interval = 100 })
                {
                    PritezaMessageBox box = PritezaMessageBox.MessageBox;
                    int ticks = 0;
                    timer.Tick += (s, e) =>
                    {
                        // The box tells the outcome; without one the dialog is closed after 30 s, so no run hangs.
                        if (box.Visible || ++ticks > 300)
                        {
                            timer.Stop();
                            shown = box.Visible ? Field<Label>(box, "m_labelText").Text : null;
                            box.Close();
                            form.BeginInvoke((Action)form.Close);
                        }
                        else if (title == null && form.Visible)
                        {
                            title = Field<TextBox>(form, "m_textBoxTitle").Text;
                            Field<TextBox>(form, "m_textBoxDescription").Text = "The new kitchen";
                            // Pressed after this tick, so the timer goes on while the upload runs.
                            form.BeginInvoke((Action)(() => Field<Button>(form, "m_buttonPublish").PerformClick()));
                        }
                    };
                    form.SetVideo(video);
                    timer.Start();
                    form.ShowDialog((IWin32Window)null);
                }
            }
            finally
            {
                File.Delete(video);
            }

            Assert.Equal(Path.GetFileNameWithoutExtension(video), title);
            Assert.Contains("not signed in", shown);
        }
    }
}
