using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ApertureDialogs;
using Priteza.Datamodel.Architect.Apertures;
using Program.Tests.PritezaWrapper3D;
using VeltaZa.Exporter.PritezaEngine1;
using Xunit;

namespace Program.Tests.LevelEditor
{
    /// <summary>
    /// The aperture constructor's 3D preview: the level editor's preview control is the program's object viewer, which
    /// hands the aperture to the 3D engine (the legacy engine on the SlimDX stand-in) and takes its pictures from it.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class AperturePreviewTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "AperturePreviewTests-" + Guid.NewGuid().ToString("N"));
        private readonly DoorAperture door;

        public AperturePreviewTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            SmallLevel.Build(out _, out door);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void TheConstructorsPreviewHandsTheDoorToTheEngine_AndItsPictureHasThePreviewSize()
        {
            using (var form = new ApertureConstructorForm())
            {
                ((Form)form).Show();
                form.SetAperture(door, Orientation2.Door, door.Type, false);
                Application.DoEvents();

                var preview = (_3DObjectViewer.Preview3DControl)typeof(ApertureConstructorForm).GetField("m_aperturePreview", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.True(preview.Adapter.Contains(preview.DisplayObject));
                Assert.NotEmpty(((JalreVio)preview.Adapter.Exporter).SceneGraph.DrawingObjects);
                // The picture the save dialog stores beside a custom aperture, taken as it takes it.
                Size size = ApertureConstructorForm.previewImageSize;
                using (Bitmap picture = preview.GetContentAsBitmap(size.Width, size.Height, 4, 4))
                    Assert.Equal(size, picture.Size);
                form.Hide();
            }
        }
    }
}
