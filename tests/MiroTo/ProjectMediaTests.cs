using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Util;
using Priteza.MiroTo.ProjectBrowser;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The project browser's media entries on a saved project's picture. The browser cannot load on Mono (its search box
    /// holds the WPF autocomplete window), so its handlers are followed: the chosen project's media list is read with
    /// MediaDataProcessor.GetMediaFiles, "Add watermark" runs ProjectMediaOperations.ProcessItemsToAddWatermark and
    /// "Delete" ProjectMediaOperations.DeleteMedia on the chosen media's files.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class ProjectMediaTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "project-media-" + Guid.NewGuid().ToString("N"));
        private readonly Image m_watermark = Watermarker.Instance.Watermark;
        private readonly string m_watermarkFile = Watermarker.Instance.WatermarkFilename;

        public ProjectMediaTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
            Get.ModuleManager.GetModule("[" + typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.Location + "][1.0][{C7ACBFC0-A40A-4528-8439-B1C698FCD3EC}]", false);
            // The viewer's module registers the watermark dialog, and its main 3D view makes the project's thumbnail.
            MelneNix.View3DTests.LoadModule();
        }

        public void Dispose()
        {
            Watermarker.Instance.Watermark = m_watermark;
            Watermarker.Instance.WatermarkFilename = m_watermarkFile;
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        private static List<string> MediaOf(ProjectRecord project) =>
            MediaDataProcessor.GetMediaFiles(project.PicturesFolder, string.Empty).Select(f => f.FullName).ToList();

        /// <summary>
        /// A picture of a saved project watermarked (the watermark dialog answered OK): a new picture beside it bears the
        /// watermark and the first is kept; the new one deleted again: the project's media are the first picture alone.
        /// </summary>
        [Fact]
        public void SavedProjectsPicture_Watermarked_ThenTheWatermarkedOneDeleted()
        {
            SmallLevel.Build(out _, out _);
            Get.Document.FileName = "small";
            var project = new ProjectRecord("small") { ProjectFolder = Path.Combine(m_folder, "small") };
            typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.GetType("Priteza.MiroTo.MainPritezaOperations")
                .GetMethod("SaveProject", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(ProjectRecord), typeof(bool) }, null).Invoke(null, new object[] { project, false });
            string picture = Path.Combine(project.PicturesFolder, "view.jpg");
            using (var bitmap = new Bitmap(64, 48))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(Color.Blue);
                bitmap.Save(picture, ImageFormat.Jpeg);
            }
            string mark = Path.Combine(m_folder, "mark.png");
            using (var bitmap = new Bitmap(32, 32))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(Color.Red);
                bitmap.Save(mark, ImageFormat.Png);
            }
            Watermarker.Instance.WatermarkFilename = mark;
            Assert.Equal(new[] { picture }, MediaOf(project));

            List<string> watermarked;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Text == "Watermark");
                    if (dialog == null)
                        return;
                    timer.Stop();
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                timer.Start();
                watermarked = ProjectMediaOperations.ProcessItemsToAddWatermark(MediaOf(project));
            }

            string added = Assert.Single(watermarked);
            Assert.Equal(new[] { picture, added }.OrderBy(p => p), MediaOf(project).OrderBy(p => p));
            using (var image = new Bitmap(added))
            {
                int red = 0;
                for (int x = 0; x < image.Width; x++)
                    for (int y = 0; y < image.Height; y++)
                        if (image.GetPixel(x, y).R > 128)
                            red++;
                Assert.True(red > 0, "no watermark on " + added);
            }

            ProjectMediaOperations.DeleteMedia(new List<string> { added });

            Assert.Equal(new[] { picture }, MediaOf(project));
        }

        /// <summary>
        /// A PNG picture and a video deleted, each beside a JPEG of its name: the video's JPEG (its preview) goes with it,
        /// the JPEG picture of the PNG's name stays.
        /// </summary>
        [Fact]
        public void PngPictureAndVideoDeleted_OnlyTheVideosPreviewGoesWithThem()
        {
            string png = Path.Combine(m_folder, "plan.png"), jpg = Path.Combine(m_folder, "plan.jpg");
            string video = Path.Combine(m_folder, "walk.mp4"), preview = Path.Combine(m_folder, "walk.jpg");
            foreach (string file in new[] { png, jpg, video, preview })
                File.WriteAllBytes(file, new byte[] { 1 });

            ProjectMediaOperations.DeleteMedia(new List<string> { png, video });

            Assert.False(File.Exists(png) || File.Exists(video) || File.Exists(preview));
            Assert.True(File.Exists(jpg));
        }
    }
}
