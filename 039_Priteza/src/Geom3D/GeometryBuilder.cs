using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D
{
    /// <summary>
    /// Builds simple face sets (boxes, plane rectangles, bars, profile frames and extrusions) and
    /// gives texture coordinates to geometry that has none.
    /// </summary>
    public static class GeometryBuilder
    {
        /// <summary>
        /// Size of one texture repeat when the caller gives none (as in AffineTransform.BuildDefaultUVTransform).
        /// </summary>
        private const double DefaultTextureSize = 500;

        #region texture mapping

        /// <summary>
        /// Box mapping for geometry whose texture coordinates are missing, do not match its
        /// vertices, or are all the same point (as the zero coordinates that only let a texture be
        /// bound). One texture repeat covers textureWidth across and textureHeight upwards; the
        /// offsets move the mapping box along X, Y and Z. textureAllignment (radians) turns the
        /// texture on every face; when textureAllignmentOrt is given, the mapping box is turned
        /// about that axis instead. Returns whether coordinates were written.
        /// </summary>
        public static bool ApplyAutoMappingIfNeeded(Geometry3D geometry, double textureOffsetZ = 0, double textureAllignment = 0,
            double textureHeight = DefaultTextureSize, double textureWidth = DefaultTextureSize,
            double textureOffsetX = 0, double textureOffsetY = 0, Vector3D textureAllignmentOrt = default(Vector3D))
        {
            IndexedFaceSet faceSet = geometry as IndexedFaceSet;
            if (faceSet == null || faceSet.Coords.Count == 0 || !HasNoUsableTexCoords(faceSet))
            {
                return false;
            }
            ApplyMapping(faceSet, textureOffsetZ, textureAllignment, textureHeight, textureWidth, textureOffsetX, textureOffsetY, textureAllignmentOrt);
            return true;
        }

        /// <summary>
        /// Box mapping of the object's geometry with one repeat per texture size of its material
        /// (the default size where the material has none).
        /// </summary>
        public static void ApplyAutoMapping(MaterialObejct3D materialObject)
        {
            IndexedFaceSet faceSet = materialObject.Geometry as IndexedFaceSet;
            if (faceSet == null || faceSet.Coords.Count == 0)
            {
                return;
            }
            SizeF size = materialObject.Material != null ? materialObject.Material.TextureSize : SizeF.Empty;
            ApplyMapping(faceSet, 0, 0, size.Height > 0 ? size.Height : DefaultTextureSize,
                size.Width > 0 ? size.Width : DefaultTextureSize, 0, 0, default(Vector3D));
        }

        private static bool HasNoUsableTexCoords(Geometry3D geometry)
        {
            Point2DFCollection texCoords = geometry.TexCoords;
            if (texCoords == null || texCoords.Count != geometry.Coords.Count)
            {
                return true;
            }
            for (int i = 1; i < texCoords.Count; i++)
            {
                if (texCoords[i] != texCoords[0])
                {
                    return false;
                }
            }
            return true;
        }

        private static void ApplyMapping(IndexedFaceSet faceSet, double offsetZ, double allignment, double height, double width,
            double offsetX, double offsetY, Vector3D allignmentOrt)
        {
            // Box mapping needs one normal per vertex; coordinates that do not fit are dropped first.
            if (faceSet.TexCoords != null && faceSet.TexCoords.Count != faceSet.Coords.Count)
            {
                faceSet.SetTexCoords(null);
            }
            if (faceSet.Normals == null || faceSet.Normals.Count != faceSet.Coords.Count)
            {
                faceSet.SetNormals(new Vector3DFCollection());
                faceSet.RebuildNormals();
            }
            Vector3D axis = allignmentOrt;
            bool turnBox = axis.Normalize();
            double turn = turnBox ? allignment : 0;
            // Mapped with a box of size 1 the coordinates are distances in model units, which are
            // then turned and divided by the texture size.
            TextureCoordinateBuilder.ApplyBoxMapping(faceSet, 1, 1, 1, axis.X * turn, axis.Y * turn, axis.Z * turn,
                offsetX, offsetY, offsetZ);
            double angle = turnBox ? 0 : allignment;
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            Point2DFCollection texCoords = faceSet.TexCoords;
            for (int i = 0; i < texCoords.Count; i++)
            {
                double u = texCoords[i].X;
                double v = texCoords[i].Y;
                texCoords[i] = new Point2DF((float)((u * cos + v * sin) / width), (float)((v * cos - u * sin) / height));
            }
        }

        #endregion

        #region primitives

        /// <summary>
        /// Box over the bounding box, faces turned outwards (or inwards), each face with one
        /// texture repeat per default texture size.
        /// </summary>
        public static IndexedFaceSet BuildBox(BoundingBox bbox, bool outward, bool doubleSided = true)
        {
            IndexedFaceSet result = new IndexedFaceSet();
            Point3D[] c =
            {
                new Point3D(bbox.MinX, bbox.MinY, bbox.MinZ), new Point3D(bbox.MaxX, bbox.MinY, bbox.MinZ),
                new Point3D(bbox.MaxX, bbox.MaxY, bbox.MinZ), new Point3D(bbox.MinX, bbox.MaxY, bbox.MinZ),
                new Point3D(bbox.MinX, bbox.MinY, bbox.MaxZ), new Point3D(bbox.MaxX, bbox.MinY, bbox.MaxZ),
                new Point3D(bbox.MaxX, bbox.MaxY, bbox.MaxZ), new Point3D(bbox.MinX, bbox.MaxY, bbox.MaxZ)
            };
            // Corner quadruples in outward winding: bottom, top, front (-Y), back, left, right.
            int[,] faces = { { 0, 3, 2, 1 }, { 4, 5, 6, 7 }, { 0, 1, 5, 4 }, { 2, 3, 7, 6 }, { 3, 0, 4, 7 }, { 1, 2, 6, 5 } };
            for (int f = 0; f < 6; f++)
            {
                if (outward)
                {
                    result.AddRectangle(c[faces[f, 0]], c[faces[f, 1]], c[faces[f, 2]], c[faces[f, 3]], DefaultTextureSize);
                }
                else
                {
                    result.AddRectangle(c[faces[f, 3]], c[faces[f, 2]], c[faces[f, 1]], c[faces[f, 0]], DefaultTextureSize);
                }
            }
            if (doubleSided)
            {
                result.MakeDoubleside();
            }
            return result;
        }

        /// <summary>
        /// Square of the given side in the XY plane around center, facing +Z. Texture coordinates
        /// count tiles from the world origin, so the tiles stay in place when the center moves.
        /// </summary>
        public static IndexedFaceSet BuildXYPlaneRect(float size, Point3DF center, SizeF tileSize, bool doubleSided)
        {
            IndexedFaceSet result = new IndexedFaceSet();
            double half = size / 2.0;
            double[,] corners = { { -half, -half }, { half, -half }, { half, half }, { -half, half } };
            for (int i = 0; i < 4; i++)
            {
                double x = center.X + corners[i, 0];
                double y = center.Y + corners[i, 1];
                result.Coords.Add(new Point3DF(x, y, center.Z));
                result.Normals.Add(new Vector3DF(Vector3D.OrtZ));
                result.TexCoords.Add(new Point2DF((float)(x / tileSize.Width), (float)(y / tileSize.Height)));
            }
            result.Indexes.AddRange(new[] { 0, 1, 2, 0, 2, 3 });
            if (doubleSided)
            {
                result.MakeDoubleside();
            }
            return result;
        }

        /// <summary>
        /// Adds a closed bar whose outline p1..p4 (plane coordinates, either winding) lies in the
        /// plane; the bar reaches thickness / 2 to each side of it. One texture repeat covers
        /// textureSize.
        /// </summary>
        public static void AddBarToFaceset(Plane basePlane, IndexedFaceSet faceSet, Point2D p1, Point2D p2, Point2D p3, Point2D p4,
            double thickness, SizeF textureSize)
        {
            List<Point2D> outline = OrientAlongNormal(basePlane, new List<Point2D> { p1, p2, p3, p4 });
            Point3D[] front = Lift(basePlane, outline, thickness / 2);
            Point3D[] back = Lift(basePlane, outline, -thickness / 2);
            faceSet.AddRectangle(front[0], front[1], front[2], front[3], textureSize);
            faceSet.AddRectangle(back[3], back[2], back[1], back[0], textureSize);
            for (int i = 0; i < 4; i++)
            {
                int next = (i + 1) % 4;
                faceSet.AddRectangle(front[i], back[i], back[next], front[next], textureSize);
            }
        }

        /// <summary>
        /// Adds a closed slab whose outline (plane coordinates) lies in the plane; it reaches
        /// thickness / 2 to each side. Front and back are textured from textureOrigin with U along
        /// textureOrtX, the sides along their length; one repeat covers textureSize. Without a
        /// plane, the XZ plane through location is used.
        /// </summary>
        public static void AddPointsToFaceSet(IndexedFaceSet faceSet, Plane plane, Point3D location, Vector3D textureOrtX,
            Point2DCollection points, double thickness, Point2D textureOrigin, double textureSize)
        {
            if (points.Count < 3)
            {
                return;
            }
            if (plane == null)
            {
                plane = new Plane(location, Vector3D.OrtX, Vector3D.OrtZ);
            }
            List<Point2D> outline = OrientAlongNormal(plane, new List<Point2D>(points));

            GeneralPath path = new GeneralPath();
            path.MoveTo(outline[0]);
            for (int i = 1; i < outline.Count; i++)
            {
                path.LineTo(outline[i]);
            }
            path.ClosePath();

            AffineTransform uvTransform = AffineTransform.BuildUVTransform(0, 0, textureSize, textureSize);
            uvTransform.Rotate(-Math.Atan2(textureOrtX * plane.OrtY, textureOrtX * plane.OrtX));
            uvTransform.Translate(-textureOrigin.X, -textureOrigin.Y);

            faceSet.AddShape(path, BaseTool3D.BuildCutPlane(plane, thickness / 2), false, uvTransform);
            faceSet.AddShape(path, BaseTool3D.BuildCutPlane(plane, -thickness / 2), true, uvTransform);

            Point3D[] front = Lift(plane, outline, thickness / 2);
            Point3D[] back = Lift(plane, outline, -thickness / 2);
            for (int i = 0; i < outline.Count; i++)
            {
                int next = (i + 1) % outline.Count;
                faceSet.AddRectangle(front[i], back[i], back[next], front[next], true, textureSize);
            }
        }

        /// <summary>
        /// Puts the outline in counter-clockwise order as seen from the side the plane's normal
        /// points to.
        /// </summary>
        private static List<Point2D> OrientAlongNormal(Plane plane, List<Point2D> outline)
        {
            double area = 0;
            for (int i = 0, j = outline.Count - 1; i < outline.Count; j = i++)
            {
                area += outline[j].X * outline[i].Y - outline[i].X * outline[j].Y;
            }
            if ((area > 0) == plane.Reversed)
            {
                outline.Reverse();
            }
            return outline;
        }

        private static Point3D[] Lift(Plane plane, List<Point2D> outline, double height)
        {
            Point3D[] result = new Point3D[outline.Count];
            for (int i = 0; i < outline.Count; i++)
            {
                result[i] = plane.TransformTo3D(outline[i]) + plane.Normal * height;
            }
            return result;
        }

        #endregion

        #region extrusions

        /// <summary>
        /// Sweeps a profile along the sides of bbox (plane coordinates), going round clockwise from
        /// the bottom of the left side. Profile X runs along the plane's normal, profile Y across
        /// the side, from the box edge towards its inside. Sides meet in mitres from each outer
        /// corner to the inner corner width inside it; without a bottom (or top) side the other
        /// sides end square and closed there. On a reversed plane the faces point inwards. Texture
        /// coordinates are projected onto texturePlane, or else onto the frame plane with U along
        /// each side; rotateTexture turns them a quarter.
        /// </summary>
        public static IndexedFaceSet ConstructFrameExtrusion(Shape profile, RectangularShape bbox, double width, Plane plane,
            bool rotateTexture, Plane texturePlane, bool bottomFrame, bool topFrame)
        {
            IndexedFaceSet result = new IndexedFaceSet(true);
            if (bbox.IsEmpty())
            {
                return result;
            }
            Area area = new Area(profile);
            // Corners clockwise from bottom-left; side k runs from corner k to corner k+1 and its
            // inside lies towards inward[k].
            Point2D[] corners =
            {
                new Point2D(bbox.MinX, bbox.MinY), new Point2D(bbox.MinX, bbox.MaxY),
                new Point2D(bbox.MaxX, bbox.MaxY), new Point2D(bbox.MaxX, bbox.MinY)
            };
            Vector2D[] inward = { new Vector2D(1, 0), new Vector2D(0, -1), new Vector2D(-1, 0), new Vector2D(0, 1) };
            bool[] present = { true, topFrame, true, bottomFrame };

            for (int side = 0; side < 4; side++)
            {
                if (!present[side])
                {
                    continue;
                }
                int previous = (side + 3) % 4;
                int next = (side + 1) % 4;
                Point2D start = corners[side];
                Point2D end = corners[next];
                Vector3D across = plane.TransformTo3D(inward[side]);

                // Profile X runs along the frame normal, so a reversed frame plane mirrors the
                // profile and the faces come out turned inside.
                Plane profilePlane = new Plane(plane.TransformTo3D(start), plane.Normal, across, false);

                Plane startCut = present[previous]
                    ? BuildMitrePlane(plane, start, inward[previous], inward[side], width)
                    : BuildSquarePlane(plane, start, across);
                Plane endCut = present[next]
                    ? BuildMitrePlane(plane, end, inward[side], inward[next], width)
                    : BuildSquarePlane(plane, end, across);

                IndexedFaceSet bar = BaseTool3D.ExtrudeWithCaps(profilePlane, area, startCut, endCut, !present[previous], !present[next]);

                AffineTransform uvTransform = AffineTransform.BuildDefaultUVTransform();
                if (rotateTexture)
                {
                    uvTransform.Rotate(Math.PI / 2);
                }
                if (texturePlane == null)
                {
                    Vector2D along = end - start;
                    uvTransform.Rotate(-Math.Atan2(along.Y, along.X));
                }
                bar.AddTexCoords(texturePlane ?? plane, uvTransform);
                result.Add(bar);
            }
            return result;
        }

        /// <summary>
        /// Cut plane through the outer corner and the inner corner width inside it, standing on the
        /// frame plane.
        /// </summary>
        private static Plane BuildMitrePlane(Plane plane, Point2D corner, Vector2D inwardBefore, Vector2D inwardAfter, double width)
        {
            Vector2D diagonal = (inwardBefore + inwardAfter) * (Math.Abs(width) > 1e-9 ? width : 1.0);
            return new Plane(plane.TransformTo3D(corner), plane.TransformTo3D(diagonal), plane.Normal);
        }

        private static Plane BuildSquarePlane(Plane plane, Point2D corner, Vector3D across)
        {
            return new Plane(plane.TransformTo3D(corner), across, plane.Normal);
        }

        /// <summary>
        /// Extrudes the profile from the start cut plane to the end cut plane along the profile
        /// plane's normal, closed at both ends, box mapped with the material's texture size.
        /// </summary>
        public static IndexedFaceSet ConstructProfileExtrusion(Area profile, Plane profilePlane, Plane endCutPlane, Plane startCutPlane, Material material)
        {
            IndexedFaceSet result = BaseTool3D.ExtrudeWithCaps(profilePlane, profile, startCutPlane, endCutPlane, true, true);
            if (result.Coords.Count > 0)
            {
                SizeF size = material != null ? material.TextureSize : SizeF.Empty;
                double mapSize = Math.Max(size.Width, size.Height);
                TextureCoordinateBuilder.ApplyBoxMapping(result, mapSize > 0 ? mapSize : DefaultTextureSize);
            }
            return result;
        }

        #endregion
    }
}
