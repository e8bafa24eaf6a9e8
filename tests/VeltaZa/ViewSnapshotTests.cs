using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Wrapper3D;
using Program.Tests.PritezaWrapper3D;
using VeltaZa.Exporter;
using Xunit;

namespace Program.Tests.VeltaZa
{
    /// <summary>
    /// A picture of a level view of the legacy engine: the view's window is measured without user32 here, and the
    /// advanced rendering mode that the view always selects finds its effects in the shipped bundle.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class ViewSnapshotTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ViewSnapshotTests_" + Guid.NewGuid().ToString("N"));

        public ViewSnapshotTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void APictureOfTheSmallLevelsViewHasTheAskedSize()
        {
            Level level = SmallLevel.Build(out Wall middle, out DoorAperture door);
            var view = new LevelViewAdapter();
            var control = new Control { Width = 64, Height = 48 };
            view.Initialize(control);
            try
            {
                new LevelWrapper { Acceptor = view }.ProcessLevel(level);
                view.SetCamera(Get.Camera);

                Assert.True(view.GetBitmap(320, 200, out Bitmap picture));

                Assert.Equal(new Size(320, 200), picture.Size);
            }
            finally
            {
                view.Dispose();
                control.Dispose();
            }
        }
    }
}
