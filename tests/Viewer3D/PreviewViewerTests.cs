using System;
using System.Drawing;
using System.IO;
using ObjectViewer;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.Viewer3D
{
    /// <summary>
    /// The preview control as its callers drive it (angles in radians, as 031 and 032 pass them) on 015's viewer, which
    /// turns its camera in degrees around the middle of the object.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class PreviewViewerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PreviewViewerTests-" + Guid.NewGuid().ToString("N"));
        private readonly Object3DViewerControl viewer = new Object3DViewerControl(true);
        private readonly Object3D box = new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(Color.White), GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 400, 200, 800), true));

        public PreviewViewerTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
        }

        public void Dispose()
        {
            viewer.Dispose();
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private double Distance => (viewer.Camera.Location - new Point3D(200, 100, 400)).Length();

        [Fact]
        public void ResetInRadians_PutsTheCameraAboveTheObjectsMiddleAtTheDistance()
        {
            // As the callers do it, before the first object: the view's device is created then, and must not undo it.
            viewer.Reset((float)(Math.PI / 8), -(float)(Math.PI / 8), 740f);
            viewer.ShowObject(box);

            Assert.Equal(740, Distance, 3);
            Assert.Equal(740 * Math.Sin(Math.PI / 8), viewer.Camera.Location.Z - 400, 3);
        }

        [Fact]
        public void TheFirstAngleTurnsAroundTheObject_AsThe360PictureSetDrivesIt()
        {
            // 032's PictureGeneratorForm: yaw 1, -20, -40 ... -340 degrees, pitch -22.5 degrees (looking down).
            viewer.ShowObject(box);
            float pitch = (float)(-Math.PI * 22.5 / 180);
            viewer.Reset((float)(Math.PI * -20 / 180), pitch, 800f);
            Point3D first = viewer.Camera.Location;
            viewer.Reset((float)(Math.PI * -200 / 180), pitch, 800f);
            Point3D second = viewer.Camera.Location;

            Assert.Equal(800 * Math.Sin(Math.PI / 8), first.Z - 400, 3);
            Assert.Equal(first.Z, second.Z, 3);
            Assert.Equal(2 * 800 * Math.Cos(Math.PI / 8), (first - second).Length(), 3);
        }

        [Fact]
        public void FitObject_MovesTheCameraToWhereTheLargestSizeFillsTheAngleOfView()
        {
            viewer.ShowObject(box);
            viewer.Reset(0f, -(float)(Math.PI / 8), 5000f);

            viewer.FitObject();

            Assert.Equal(400 / Math.Tan(viewer.Camera.AngleOfView / 2), Distance, 3);
            Assert.Equal(Distance * Math.Sin(Math.PI / 8), viewer.Camera.Location.Z - 400, 3);
        }
    }
}
