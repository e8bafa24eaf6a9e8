using GalmeRel;
using VeltaZa.Scene;
using VeltaZa.Tools;
using Xunit;

namespace Program.Tests.VeltaZa
{
    /// <summary>
    /// The new engine's scene camera: the projection it hands to the effects, its orbit about a
    /// pivot, and the camera-facing transform of a mesh turned only about its own axis.
    /// </summary>
    public class CameraTests
    {
        [Fact]
        public void ProjectionFollowsTheProjectionTypeAndTheOrthogonalSize()
        {
            var camera = new Camera { Near = 1, Far = 101 };
            Assert.NotEqual(0f, camera.ProjectionMatrix.M34);

            camera.Projection = Camera.ProjectionType.Orthogonal;
            camera.Width = 10;
            camera.Height = 20;
            Assert.Equal(0f, camera.ProjectionMatrix.M34);
            Assert.Equal(0.2f, camera.ProjectionMatrix.M11, 5);

            camera.Width = 40;
            Assert.Equal(0.05f, camera.ProjectionMatrix.M11, 5);
        }

        [Fact]
        public void OrbitDownAboutARaisedPivotBehindStopsAtTheLowestHeight()
        {
            var camera = new Camera { Position = new Float3(0, 5, 0) };

            // The pivot is 10 behind the camera at its height; turning down by 1 rad would take
            // the camera to about -3.4.
            camera.RotateAroundPointSagittal(new Float3(0, 5, -10), -1f, 0f);

            Assert.Equal(0f, camera.Position.Y, 3);
            Assert.Equal(10f, Float3.Distance(camera.Position, new Float3(0, 5, -10)), 3);
        }

        [Fact]
        public void AMeshFacingTheCameraAboutItsAxisKeepsThatAxisAsItsUp()
        {
            var camera = new Camera();
            var axis = new Float3(1, 0, 0);

            Float4x4 m = Util.CalculateTransformation(Float4x4.Translation(0, 0, 10), axis, camera);

            Float3 up = Float3.TransformNormal(new Float3(0, 1, 0), m);
            Assert.Equal(1f, up.X, 5);
            Assert.Equal(0f, up.Y, 5);
            Assert.Equal(0f, up.Z, 5);
            Assert.Equal(10f, m.M43, 5);
        }
    }
}
