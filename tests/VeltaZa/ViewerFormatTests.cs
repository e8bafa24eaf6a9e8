/*
 * Round-trips a small scene through SerializationManager with compression on and checks that
 * progress, lights, drawing-object geometry and viewpoints come back intact. It then checks that
 * exporting without a view throws and leaves the target stream empty. SmallScene builds a fresh
 * fixture on each call, and each test uses its own MemoryStream. Between writing and reading, the
 * stream must be rewound.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using VeltaZa.Viewer;
using VeltaZa.Viewer.Images;
using VeltaZa.Viewer.Serialization;
using Xunit;

namespace Program.Tests.VeltaZa
{
    /// <summary>
    /// The viewer's format as the viewer reads it back: SerializationManager with compression, the
    /// lights, viewpoints and the binary geometry of the drawing objects.
    /// </summary>
    public class ViewerFormatTests
    {
        /// <summary>
        /// Mixes two light types, so the reader must restore each light's concrete type and not
        /// only its fields.
        /// </summary>
        private static SceneImage SmallScene()
        {
            var scene = new SceneImage();
            scene.Settings.ClearColor = Color.FromArgb(255, 10, 20, 30);
            scene.Lights.Add(new PointLightImage { Color = Color.FromArgb(255, 200, 100, 50), Enable = true, LinearAttenuation = 0.5f, Position = new Vector3Image(1f, 2f, 3f) });
            scene.Lights.Add(new SpotLightImage { Position = new Vector3Image(0f, 250f, 0f), Direction = new Vector3Image(0f, -1f, 0f), OuterConeAngle = 1.2f });

            var drawingObject = new DrawingObjectImage { ID = 7, Visible = true };
            // One triangle: three indices into the three points below, each point paired with an
            // upward normal.
            drawingObject.GeometryImage.Indices = new UInt16Collection { 0, 1, 2 };
            drawingObject.GeometryImage.Points = new Vector3ImageCollection { new Vector3Image(0f, 0f, 0f), new Vector3Image(100f, 0f, 0f), new Vector3Image(0f, 0f, 100f) };
            drawingObject.GeometryImage.Normals = new Vector3ImageCollection { new Vector3Image(0f, 1f, 0f), new Vector3Image(0f, 1f, 0f), new Vector3Image(0f, 1f, 0f) };
            // Identity rotation with translation (5, 6, 7) in the fourth row, which is read back
            // below as M41 to M43.
            drawingObject.GeometryImage.TransformMatrix = new MatrixImage(1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f, 0f, 5f, 6f, 7f, 1f);
            scene.DrawingObjects.Add(drawingObject);

            var viewpoint = new ViewpointImage { Name = "Entrance", Pan = 0.5f, Position = new Vector3Image(10f, 160f, -300f) };
            // Holds 0, not the object's ID of 7; the test checks that this list comes back
            // unchanged.
            viewpoint.InvisibleDrawingObjectIndexes.Add(0);
            scene.Viewpoints.Add(viewpoint);
            return scene;
        }

        [Fact]
        public void CompressedSceneIsReadBackWithProgress()
        {
            var stream = new MemoryStream();
            SerializationManager.Serialize(stream, SmallScene(), true);
            // Rewinds so reading starts at the first byte written, not wherever writing left the
            // position.
            stream.Seek(0, SeekOrigin.Begin);

            var progress = new List<int>();
            SceneImage read;
            // Records every reported percentage in order, so the last entry shows whether reading
            // ran to completion.
            SerializationManager.Deserialize(stream, out read, (sender, e) => progress.Add(e.ProgressPercentage));

            // Only the final value is checked; if no progress was reported, indexing at Count - 1
            // throws and the test fails.
            Assert.Equal(100, progress[progress.Count - 1]);
            // Compared through ToArgb, because Color equality also compares how a color was made,
            // not only its channels.
            Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), read.Settings.ClearColor.ToArgb());

            // IsType rejects subclasses, so each light must come back as exactly its type and in
            // the order it was added.
            var point = Assert.IsType<PointLightImage>(read.Lights[0]);
            Assert.Equal(new[] { 1f, 2f, 3f }, new[] { point.Position.X, point.Position.Y, point.Position.Z });
            Assert.Equal(0.5f, point.LinearAttenuation);
            Assert.Equal(-1f, Assert.IsType<SpotLightImage>(read.Lights[1]).Direction.Y);

            GeometryImage geometry = read.DrawingObjects[0].GeometryImage;
            Assert.Equal(7, read.DrawingObjects[0].ID);
            Assert.Equal(new ushort[] { 0, 1, 2 }, geometry.Indices);
            Assert.Equal(100f, geometry.Points[1].X);
            Assert.Equal(1f, geometry.Normals[2].Y);
            // TexCoords were never set in SmallScene, so they must still be null after the round
            // trip.
            Assert.Null(geometry.TexCoords);
            Assert.Equal(new[] { 5f, 6f, 7f, 1f }, new[] { geometry.TransformMatrix.M41, geometry.TransformMatrix.M42, geometry.TransformMatrix.M43, geometry.TransformMatrix.M44 });

            Assert.Equal("Entrance", read.Viewpoints[0].Name);
            Assert.Equal(-300f, read.Viewpoints[0].Position.Z);
            Assert.Equal(new[] { 0 }, read.Viewpoints[0].InvisibleDrawingObjectIndexes);
        }

        /// <summary>
        /// ViewerFormatExporter reads the scene of the legacy engine behind the view; without a view
        /// the failure comes out as its ExportException and nothing is written.
        /// </summary>
        [Fact]
        public void ExportWithoutALegacyEngineViewFailsAsExportExceptionAndWritesNothing()
        {
            var stream = new MemoryStream();
            // ThrowsAny accepts ApplicationException or any type derived from it; the next line
            // pins down which one.
            var error = Assert.ThrowsAny<System.ApplicationException>(() => ViewerFormatExporter.ToStream(stream, null, null, null));
            // Matched by full name, so any other exception derived from ApplicationException fails
            // here.
            Assert.Equal("ExportErrors.ExportException", error.GetType().FullName);
            Assert.Equal(0, stream.Length);
        }
    }
}
