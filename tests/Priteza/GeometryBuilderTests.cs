using System;
using System.Drawing;
using System.Linq;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Priteza.Geom3D.GUI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D.Objects3d.HalfEdges;
using Priteza.Geom3D.Objects3d.VRML;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// Face sets built for apertures, frames and highlight boxes, automatic texture mapping and the
    /// tessellation of large faces.
    /// </summary>
    public class GeometryBuilderTests
    {
        /// <summary>
        /// Volume enclosed by a closed triangle mesh; positive when the faces point outwards.
        /// </summary>
        private static double SignedVolume(Geometry3D geometry)
        {
            double volume = 0;
            for (int i = 0; i + 2 < geometry.Indexes.Count; i += 3)
            {
                Vector3D a = new Vector3D(geometry.Coords[geometry.Indexes[i]]);
                Vector3D b = new Vector3D(geometry.Coords[geometry.Indexes[i + 1]]);
                Vector3D c = new Vector3D(geometry.Coords[geometry.Indexes[i + 2]]);
                volume += a * b.VectorProduct(c) / 6;
            }
            return volume;
        }

        private static Plane WallPlane(bool reversed)
        {
            // A wall along X: plane X along the wall, Y upwards, normal towards -Y.
            return new Plane(new Point3D(100, 200, 0), Vector3D.OrtX, Vector3D.OrtZ, reversed);
        }

        [Fact]
        public void FrameExtrusionMitresTheProfileAroundTheBox()
        {
            // Profile 20 deep (along the normal) and 10 wide (into the box).
            Area profile = new Area(new Rectangle2D(0, 0, 20, 10));
            Rectangle2D box = new Rectangle2D(0, 0, 100, 200);

            IndexedFaceSet closed = GeometryBuilder.ConstructFrameExtrusion(profile, box, 10, WallPlane(false), false, null, true, true);
            Assert.Equal(20 * (100 * 200 - 80 * 180), SignedVolume(closed), 0);
            Assert.Equal(closed.Coords.Count, closed.TexCoords.Count);
            BoundingBox bounds = closed.GetBoundingBox(IdentityTransform.Instance);
            Assert.Equal(new[] { 100.0, 180, 0, 200, 200, 200 }, new[] { bounds.MinX, bounds.MinY, bounds.MinZ, bounds.MaxX, bounds.MaxY, bounds.MaxZ }.Select(v => Math.Round(v, 3)));

            // Without the bottom side the jambs run down square to the box edge.
            IndexedFaceSet open = GeometryBuilder.ConstructFrameExtrusion(profile, box, 10, WallPlane(false), false, null, false, true);
            Assert.Equal(20 * (100 * 200 - 80 * 190), SignedVolume(open), 0);

            // A reversed plane mirrors the depth: the same frame, turned inside out.
            IndexedFaceSet mirrored = GeometryBuilder.ConstructFrameExtrusion(profile, box, 10, WallPlane(true), false, null, true, true);
            Assert.Equal(-SignedVolume(closed), SignedVolume(mirrored), 0);
            Assert.Equal(200, mirrored.GetBoundingBox(IdentityTransform.Instance).MinY, 3);
        }

        [Fact]
        public void BarsAndSlabsAreClosedAroundTheirPlane()
        {
            IndexedFaceSet bar = new IndexedFaceSet();
            // A clockwise trapezoid, as the frame corners are given.
            GeometryBuilder.AddBarToFaceset(WallPlane(false), bar, new Point2D(0, 0), new Point2D(0, 100), new Point2D(10, 90), new Point2D(10, 10), 40, new SizeF(50, 50));
            Assert.Equal(40 * 900, SignedVolume(bar), 1);
            BoundingBox bounds = bar.GetBoundingBox(IdentityTransform.Instance);
            Assert.Equal(180, bounds.MinY, 3);
            Assert.Equal(220, bounds.MaxY, 3);

            IndexedFaceSet slab = new IndexedFaceSet();
            var outline = new Point2DCollection { new Point2D(0, 0), new Point2D(30, 0), new Point2D(30, 10), new Point2D(10, 10), new Point2D(10, 30), new Point2D(0, 30) };
            GeometryBuilder.AddPointsToFaceSet(slab, WallPlane(false), Point3D.Zero, Vector3D.OrtX, outline, 6, outline[0], 500);
            Assert.Equal(6 * 500, SignedVolume(slab), 1);
            Assert.Equal(slab.Coords.Count, slab.TexCoords.Count);
        }

        [Fact]
        public void BoxesAndGroundRectanglesFaceTheirSide()
        {
            var bbox = new BoundingBox(0, 0, 0, 2, 3, 4);
            Assert.Equal(24, SignedVolume(GeometryBuilder.BuildBox(bbox, true, false)), 6);
            Assert.Equal(-24, SignedVolume(GeometryBuilder.BuildBox(bbox, false, false)), 6);
            IndexedFaceSet doubleSided = GeometryBuilder.BuildBox(bbox, true);
            Assert.True(doubleSided.IsDoubleSided);
            Assert.Equal(0, SignedVolume(doubleSided), 6);

            // The land grid is one square around its center, its tiles counted from the origin.
            var grid = new LandGrid("land", new Point3DF(250, 0, 5), 1000, new OldVersionFileTextureSource("grid.png"), new SizeF(100, 100));
            Geometry3D land = ((GeometryPrimitive)grid.Primitives[0]).Geometry;
            Assert.Equal(4, land.Coords.Count);
            Assert.Equal(-250f, land.Coords.Min(c => c.X));
            Assert.Equal(-2.5f, land.TexCoords.Min(t => t.X));
            Assert.Equal(7.5f, land.TexCoords.Max(t => t.X));
            Assert.True(land.Normals.All(n => n.Z == 1));
        }

        [Fact]
        public void AutoMappingOnlyForGeometryWithoutCoordinates()
        {
            IndexedFaceSet block = BaseTool3D.ExtrudeWithCaps(new Area(new Rectangle2D(0, 0, 600, 300)), 720);
            Assert.Null(block.TexCoords);

            Assert.True(GeometryBuilder.ApplyAutoMappingIfNeeded(block, 0, 0, 720, 300));
            Assert.Equal(block.Coords.Count, block.TexCoords.Count);
            // One repeat is 300 across and 720 up, so the 600 wide front spans two repeats.
            Assert.Equal(2, block.TexCoords.Max(t => t.X) - block.TexCoords.Min(t => t.X), 3);
            Assert.Equal(1, block.TexCoords.Max(t => t.Y) - block.TexCoords.Min(t => t.Y), 3);
            Assert.False(GeometryBuilder.ApplyAutoMappingIfNeeded(block));

            // Turning the texture a quarter puts the height repeat across.
            IndexedFaceSet turned = BaseTool3D.ExtrudeWithCaps(new Area(new Rectangle2D(0, 0, 600, 300)), 720);
            turned.AddTexCoords(Point2D.Zero);
            Assert.True(GeometryBuilder.ApplyAutoMappingIfNeeded(turned, 0, Math.PI / 2, 720, 300));
            Assert.Equal(720 / 300.0, turned.TexCoords.Max(t => t.X) - turned.TexCoords.Min(t => t.X), 3);
        }

        [Fact]
        public void LargeConcaveFacesAreTessellatedWithoutOverlap()
        {
            // A comb: twelve corners, three teeth 2 wide and 5 high on a 10 x 2 bar.
            double[,] corners = { { 0, 0 }, { 10, 0 }, { 10, 7 }, { 8, 7 }, { 8, 2 }, { 6, 2 }, { 6, 7 }, { 4, 7 }, { 4, 2 }, { 2, 2 }, { 2, 7 }, { 0, 7 } };
            Point3DF[] points = new Point3DF[12];
            uint[] face = new uint[12];
            for (int i = 0; i < 12; i++)
            {
                points[i] = new Point3DF(corners[i, 0], corners[i, 1], 3);
                face[i] = (uint)i;
            }
            uint[] triangles = SingleIndexedfaceSet.TryTriangulateWithLibTessDotNet(face, ref points, false);

            Assert.Equal(10 * 3, triangles.Length);
            double area = 0;
            for (int i = 0; i < triangles.Length; i += 3)
            {
                Vector3D cross = (points[triangles[i + 1]] - points[triangles[i]]).VectorProduct(points[triangles[i + 2]] - points[triangles[i]]);
                // Every triangle keeps the counter-clockwise turn of the face.
                Assert.True(cross.Z > 0);
                area += cross.Z / 2;
            }
            Assert.Equal(10 * 2 + 3 * 2 * 5, area, 6);
        }

        [Fact]
        public void FaceSetEditsKeepIndexesNormalsAndWinding()
        {
            // A mirror in two axes is a half turn: the faces still point outwards.
            IndexedFaceSet box = GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 2, 3, 4), true, false);
            box.Flip(true, true, false);
            Assert.Equal(24, SignedVolume(box), 6);

            // An extruded triangle gives each of its six corners a normal.
            IndexedFaceSet plate = new IndexedFaceSet();
            plate.AddTriangle(new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(0, 10, 0), true);
            Assert.Equal(plate.Coords.Count, plate.Normals.Count);

            // Past 65535 corners a rectangle still points at its own corners.
            IndexedFaceSet large = new IndexedFaceSet(false, false);
            for (int i = 0; i < 65536; i++)
                large.Coords.Add(new Point3DF(i, 0, 0));
            large.AddRectangle(new Point3D(0, 0, 1), new Point3D(1, 0, 1), new Point3D(1, 1, 1), new Point3D(0, 1, 1), new SizeF(1, 1));
            Assert.Equal(new[] { 65536, 65537, 65538, 65536, 65538, 65539 }, large.Indexes.Cast<int>());
        }

        [Fact]
        public void MeshBuildingDropsRepeatedAndFlatTrianglesButKeepsTheirCorners()
        {
            // A square of two triangles, the first given twice, then two flat ones along the diagonal:
            // one on an edge of the square, one that meets it at a corner only.
            Point3DF[] corners = { new Point3DF(0, 0, 0), new Point3DF(10, 0, 0), new Point3DF(10, 10, 0), new Point3DF(0, 10, 0), new Point3DF(5, 5, 0), new Point3DF(20, 20, 0), new Point3DF(30, 30, 0) };
            var mesh = MeshBuilder.BuildMesh(new[] { 0, 1, 2, 0, 2, 3, 0, 1, 2, 0, 2, 4, 2, 5, 6 }, corners, null);
            Assert.Equal(2, mesh.Faces.Length);
            Assert.Equal(4, mesh.Vertexes.Length);
        }

        [Fact]
        public void ObjectsScaleWithTheirPendingMove()
        {
            var block = new MaterialObejct3D(null, GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 2, 3, 4), true, false));
            block.Transform = Matrix4D.BuildTranslation(10, 0, 0);
            block.Scale(2, 2, 2);
            BoundingBox bounds = block.CalculateBoundingBox();
            Assert.Equal(new[] { 20.0, 24 }, new[] { bounds.MinX, bounds.MaxX }.Select(v => Math.Round(v, 3)));
        }

        [Fact]
        public void DirectionsProjectOntoAPlaneWithoutItsBasePoint()
        {
            Assert.Equal(new Vector2D(3, 5), WallPlane(false).Project(new Vector3D(3, 4, 5)));
        }
    }
}
