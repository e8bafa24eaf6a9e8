using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DxfConvert.CADNet;
using DxfConvert.Import;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xunit;

namespace Program.Tests.DxfConvert
{
    /// <summary>
    /// DXF files made here read back as 2D region outlines and as 3D objects.
    /// </summary>
    public class DxfImportTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DxfImportTests_" + Guid.NewGuid().ToString("N"));

        public DxfImportTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>Writes an ASCII DXF whose ENTITIES section holds the given groups (code, value).</summary>
        internal static string WriteDxf(string path, params object[] groups)
        {
            var text = new StringBuilder("0\r\nSECTION\r\n2\r\nENTITIES\r\n");
            for (int i = 0; i < groups.Length; i += 2)
                text.Append(groups[i]).Append("\r\n").Append(Convert.ToString(groups[i + 1], System.Globalization.CultureInfo.InvariantCulture)).Append("\r\n");
            text.Append("0\r\nENDSEC\r\n0\r\nEOF\r\n");
            File.WriteAllText(path, text.ToString());
            return path;
        }

        [Fact]
        public void Region_ClosedPolylineBecomesOnePathAtOrigin_WithDrawingYUp()
        {
            string file = WriteDxf(Path.Combine(folder, "region.dxf"),
                0, "LWPOLYLINE", 8, "Walls", 90, 3, 70, 1, 10, 0, 20, 20, 10, 100, 20, 20, 10, 0, 20, 70);

            List<GeneralPath> paths = DxfImport.Read2DRegion(file);

            // The outline is closed and split off; what follows it holds nothing.
            Assert.True(paths.Skip(1).All(p => p.GetNumCoords() == 0));
            Point2DCollection points = ShapeTools.CreatePointsFromShape(paths[0], null);
            Rectangle2D bounds = paths[0].GetBounds();
            Assert.Equal(new[] { 0.0, 0.0, 100.0, 50.0 }, new[] { bounds.MinX, bounds.MinY, bounds.Width, bounds.Height });
            // Drawing Y points up, screen Y down: the corner drawn at the bottom right is at Y 50.
            Assert.Contains(points, p => p.X == 100 && p.Y == 50);
            Assert.Contains(points, p => p.X == 0 && p.Y == 0);
        }

        [Fact]
        public void Region_TooManyOutlinesIsRejected()
        {
            var groups = new List<object>();
            for (int i = 0; i < 130; i++)
                groups.AddRange(new object[] { 0, "LWPOLYLINE", 8, "0", 90, 3, 70, 1, 10, i * 10, 20, 0, 10, i * 10 + 5, 20, 0, 10, i * 10, 20, 5 });
            string file = WriteDxf(Path.Combine(folder, "many.dxf"), groups.ToArray());

            var projector = new DxfRegionProjector(WW.Cad.IO.DxfReader.Read(file), new Plane(Point3D.Zero, Vector3D.OrtX, -Vector3D.OrtY));
            Assert.Throws<InvalidDataException>(() => projector.GetDxfRegionProjection());
        }
    }
}
