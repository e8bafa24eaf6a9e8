using System;
using System.IO;
using Priteza.Datamodel.Additional;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom3D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.PritezaFramework
{
    /// <summary>
    /// What the face and plan views lay over the small level: a spot light on a wall and the underlay images.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class FaceOverlayTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "face-overlay-" + Guid.NewGuid().ToString("N"));

        public FaceOverlayTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// A spot light turned sideways, shown on a wall as the wall view shows it after each refresh: the transform
        /// tool hands back the angle it read when only the light is moved, which leaves the beam as it is, and a new
        /// angle turns the beam to that angle.
        /// </summary>
        [Fact]
        public void SpotLightOnAWall_TakesTheAngleSet()
        {
            SmallLevel.Build(out Wall wall, out _);
            var spot = new SpotLight();
            spot.Connector.Location = new Point3D(1500, 1500, 2000);
            spot.Direction = new Vector3D(0, 0.5, -0.8);
            var onWall = new LightOnFace(spot, wall.FrontFace);
            double angle = onWall.Angle;

            onWall.Angle = angle;
            Assert.Equal(angle, onWall.Angle, 6);

            onWall.Angle = angle + 30;
            Assert.Equal(angle + 30, onWall.Angle, 6);
        }

        /// <summary>
        /// An image loaded while no level was current has no mode; the underlays of a level are still found.
        /// </summary>
        [Fact]
        public void UnderlayWithoutMode_LeavesTheLevelsUnderlaysFound()
        {
            Level level = SmallLevel.Build(out _, out _);
            var mode = new AssociatedMode(level, 1, 1);
            var withoutMode = new UnderlayImage(new System.Drawing.Bitmap(4, 4), "early", null);
            var onLevel = new UnderlayImage(new System.Drawing.Bitmap(4, 4), "plan", new AssociatedMode(level, 1, 1));
            Get.Document.UnderlayImages.Add(withoutMode);
            Get.Document.UnderlayImages.Add(onLevel);

            Assert.Equal(new Underlay[] { onLevel }, UnderlayImageManager.GetUnderlayImages(mode));
        }
    }
}
