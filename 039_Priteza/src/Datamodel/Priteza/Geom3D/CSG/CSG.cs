/*
 * Boolean set operations on polygon solids, plus conversion between those solids and the scene's
 * indexed-triangle objects. Union, subtract and intersect each clone both operands into CSGNode
 * BSP trees. They clip each tree against the other, then merge what survives into one polygon
 * list. The static helpers flatten an Object3DGroup hierarchy into one CSG per MaterialObejct3D,
 * apply an operation to each against the same operand, and rebuild meshes. Each polygon's shared
 * reference carries its source material object through the operation, so output triangles can be
 * regrouped per material. Cube and sphere primitives build solids directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D.Objects3d.VRML;

namespace Priteza.Datamodel.Priteza.Geom3D.CSG
{
    public class CSG
    {
        #region Ctor
        /// <summary>
        /// Wraps the given list as-is, without copying it, so later changes to the list are seen by
        /// the solid and the other way round.
        /// </summary>
        public static CSG FromPolygons(List<CSGPolygon> ps)
        {
            return new CSG { Polygons = ps };
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The whole state of a solid. Every boolean operation works on clones of it, so operands
        /// keep their polygons.
        /// </summary>
        public List<CSGPolygon> Polygons = new List<CSGPolygon>();
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Clones each polygon, which clones its vertices and recomputes its plane. The shared
        /// object is still referenced, not copied, so the material link survives.
        /// </summary>
        public CSG Clone()
        {
            return new CSG
            {
                Polygons = Polygons.Select(polygon => polygon.clone()).ToList()
            };
        }

        /// <summary>
        /// Returns the live list, not a copy. Callers that change it change this solid.
        /// </summary>
        public List<CSGPolygon> ToPolygons()
        {
            return Polygons;
        }

        // Return a new CSG solid representing space in either this solid or in the
        // solid `csg`. Neither this solid nor the solid `csg` are modified.
        // A.union(B)
        //
        //     +-------+            +-------+
        //     |       |            |       |
        //     |   A   |            |       |
        //     |    +--+----+   =   |       +----+
        //     +----+--+    |       +----+       |
        //          |   B   |            |       |
        //          |       |            |       |
        //          +-------+            +-------+
        //
        public CSG union(CSG csg)
        {
            CSGNode a = new CSGNode(this.Clone().Polygons),
              b = new CSGNode(csg.Clone().Polygons);
            // Drops the parts of A's polygons that lie inside B. ClipPolygons discards pieces that
            // end in a back leaf with no child.
            a.ClipTo(b);
            // Drops the parts of B that lie inside A.
            b.ClipTo(a);
            // The invert, clip and invert steps remove B's faces that lie on A's surface with the
            // same orientation. Without them, shared faces would appear twice in the union.
            b.Invert();
            b.ClipTo(a);
            b.Invert();
            // Build adds B's remaining polygons into A's existing tree instead of starting a new
            // one, so AllPolygons returns both sets.
            a.Build(b.AllPolygons());
            return CSG.FromPolygons(a.AllPolygons());
        }
        // Return a new CSG solid representing space in this solid but not in the
        // solid `csg`. Neither this solid nor the solid `csg` are modified.
        // A.subtract(B)
        //
        //     +-------+            +-------+
        //     |       |            |       |
        //     |   A   |            |       |
        //     |    +--+----+   =   |    +--+
        //     +----+--+    |       +----+
        //          |   B   |
        //          |       |
        //          +-------+
        //
        public CSG subtract(CSG csg)
        {
            CSGNode a = new CSGNode(this.Clone().Polygons),
              b = new CSGNode(csg.Clone().Polygons);
            // Inverting A turns it into its complement. Subtraction then runs as a union of the
            // complement with B, and the final Invert turns the result back.
            a.Invert();
            a.ClipTo(b);
            b.ClipTo(a);
            b.Invert();
            b.ClipTo(a);
            b.Invert();
            a.Build(b.AllPolygons());
            a.Invert();
            return CSG.FromPolygons(a.AllPolygons());
        }
        // Return a new CSG solid representing space both this solid and in the
        // solid `csg`. Neither this solid nor the solid `csg` are modified.
        // A.intersect(B)
        //
        //     +-------+
        //     |       |
        //     |   A   |
        //     |    +--+----+   =   +--+
        //     +----+--+    |       +--+
        //          |   B   |
        //          |       |
        //          +-------+
        //
        public CSG intersect(CSG csg)
        {
            CSGNode a = new CSGNode(this.Clone().Polygons),
             b = new CSGNode(csg.Clone().Polygons);
            // Both trees are inverted at different steps so that only the region inside both
            // solids is kept. The final Invert restores outward-facing polygons.
            a.Invert();
            b.ClipTo(a);
            b.Invert();
            a.ClipTo(b);
            b.ClipTo(a);
            a.Build(b.AllPolygons());
            a.Invert();
            return CSG.FromPolygons(a.AllPolygons());
        }
        #endregion

        #region Public Static Methods
        /// <summary>
        /// Each material part of the object is subtracted from separately. Every child added here
        /// is itself the Object3DGroup made by ConvertCSG_ToObject3D, so the result is two levels
        /// deep.
        /// </summary>
        public static Object3DGroup Subtract(Object3D object3D1, CSG csg)
        {
            List<CSG> csgs1 = ConvertObject3DToCSGCollection(object3D1);
            List<CSG> csgs2 = new List<CSG>();
            foreach (CSG csg1 in csgs1)
            {
                csgs2.Add(csg1.subtract(csg));
            }
            Object3DGroup object3DGroup = new Object3DGroup();
            foreach (CSG csg2 in csgs2)
            {
                object3DGroup.Children.Add(ConvertCSG_ToObject3D(csg2));
            }
            return object3DGroup;
        }
        /// <summary>
        /// Same per-part pattern as Subtract. The value returned is always an Object3DGroup,
        /// although the declared type is Object3D.
        /// </summary>
        public static Object3D Intersect(Object3D object3D1, CSG csg)
        {
            List<CSG> csgs1 = ConvertObject3DToCSGCollection(object3D1);
            List<CSG> csgs2 = new List<CSG>();
            foreach (CSG csg1 in csgs1)
            {
                csgs2.Add(csg1.intersect(csg));
            }
            Object3DGroup object3DGroup = new Object3DGroup();
            foreach (CSG csg2 in csgs2)
            {
                object3DGroup.Children.Add(ConvertCSG_ToObject3D(csg2));
            }
            return object3DGroup;
        }

        public static Object3D Union(Object3D object3D1, CSG csg)
        {
            List<CSG> csgs1 = ConvertObject3DToCSGCollection(object3D1);
            List<CSG> csgs2 = new List<CSG>();
            foreach (CSG csg1 in csgs1)
            {
                csgs2.Add(csg1.union(csg));
            }
            Object3DGroup object3DGroup = new Object3DGroup();
            foreach (CSG csg2 in csgs2)
            {
                object3DGroup.Children.Add(ConvertCSG_ToObject3D(csg2));
            }
            return object3DGroup;
        }
        /// <summary>
        /// Yields one solid per MaterialObejct3D found anywhere under the object, in depth-first
        /// order. Parts are never merged.
        /// </summary>
        public static List<CSG> ConvertObject3DToCSGCollection(Object3D obejct3D)
        {
            List<CSG> csg = new List<CSG>();
            List<MaterialObejct3D> materialObejct3Ds = new List<MaterialObejct3D>();
            ConvertObject3DToListMaterialObject3D(obejct3D, materialObejct3Ds);
            foreach (MaterialObejct3D materialObejct3D in materialObejct3Ds)
            {
                csg.Add(ConvertMaterialObject3D(materialObejct3D));
            }
            return csg;
        }
        /// <summary>
        /// Fallback material for polygons with no source object: sphere polygons (shared is null)
        /// and cube polygons (shared is the string "cub"). Only its Material and Tag are used when
        /// rebuilding meshes.
        /// </summary>
        static MaterialObejct3D m_cub = new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(System.Drawing.Color.LightGray), new IndexedFaceSet());

        public static CSG ConvertMaterialObject3D(MaterialObejct3D materialObejct3D)
        {
            List<CSGPolygon> csgPolygons = new List<CSGPolygon>();
            // Reads Indexes three at a time as triangles. With 7 indexes, i takes 0 and 3 and
            // stops at 6 because 6 < 5 fails, so a trailing one or two indexes are ignored. An
            // empty list gives no polygons.
            for (int i = 0; i < materialObejct3D.Geometry.Indexes.Count - 2; i += 3)
            {
                List<CSGVertex> csgVertices = new List<CSGVertex>();
                // Coords, Normals and TexCoords are all looked up with the same index, so the
                // geometry must hold one attribute entry per coordinate.
                Point3DF point3DF1 = materialObejct3D.Geometry.Coords[materialObejct3D.Geometry.Indexes[i]],
                    point3DF2 = materialObejct3D.Geometry.Coords[materialObejct3D.Geometry.Indexes[i + 1]],
                    point3DF3 = materialObejct3D.Geometry.Coords[materialObejct3D.Geometry.Indexes[i + 2]];
                Vector3DF n1 = materialObejct3D.Geometry.Normals[materialObejct3D.Geometry.Indexes[i]],
                   n2 = materialObejct3D.Geometry.Normals[materialObejct3D.Geometry.Indexes[i + 1]],
                   n3 = materialObejct3D.Geometry.Normals[materialObejct3D.Geometry.Indexes[i + 2]];
                global::Priteza.Geom2D.Point2DF texture1 = new global::Priteza.Geom2D.Point2DF();
                global::Priteza.Geom2D.Point2DF texture2 = new global::Priteza.Geom2D.Point2DF();
                global::Priteza.Geom2D.Point2DF texture3 = new global::Priteza.Geom2D.Point2DF();
                // Without texture coordinates, each vertex keeps a default-constructed Point2DF.
                if (materialObejct3D.Geometry.TexCoords != null)
                {
                    texture1 = materialObejct3D.Geometry.TexCoords[materialObejct3D.Geometry.Indexes[i]];
                    texture2 = materialObejct3D.Geometry.TexCoords[materialObejct3D.Geometry.Indexes[i + 1]];
                    texture3 = materialObejct3D.Geometry.TexCoords[materialObejct3D.Geometry.Indexes[i + 2]];
                }
                csgVertices.Add(new CSGVertex(new CSGVector(point3DF1.X, point3DF1.Y, point3DF1.Z), new CSGVector(n1.X, n1.Y, n1.Z), new CSGVector2D(texture1.X, texture1.Y)));
                csgVertices.Add(new CSGVertex(new CSGVector(point3DF2.X, point3DF2.Y, point3DF2.Z), new CSGVector(n2.X, n2.Y, n2.Z), new CSGVector2D(texture2.X, texture2.Y)));
                csgVertices.Add(new CSGVertex(new CSGVector(point3DF3.X, point3DF3.Y, point3DF3.Z), new CSGVector(n3.X, n3.Y, n3.Z), new CSGVector2D(texture3.X, texture3.Y)));
                // The source material object is stored as shared. Splits copy it to every
                // fragment, and ConvertCSG_ToObject3D groups by it.
                csgPolygons.Add(new CSGPolygon(csgVertices, materialObejct3D));
            }
            return FromPolygons(csgPolygons);
        }
        public static void ConvertObject3DToListMaterialObject3D(Object3D object3D, List<MaterialObejct3D> materialObejct3Ds)
        {
            // The argument must be an Object3DGroup. Otherwise the cast yields null and the loop
            // throws a NullReferenceException.
            foreach (Object3D objectGroup in (object3D as Object3DGroup).Children)
            {
                Object3DGroup object3DGroup = objectGroup as Object3DGroup;
                if (object3DGroup != null)
                {
                    ConvertObject3DToListMaterialObject3D(object3DGroup, materialObejct3Ds);
                }
                MaterialObejct3D materialObejct3D = objectGroup as MaterialObejct3D;
                if (materialObejct3D != null)
                {
                    // Changes the caller's geometry in place, and the same object, not a copy, is
                    // added to the list.
                    if (materialObejct3D.Geometry.IsDoubleSided)
                    {
                        materialObejct3D.Geometry.UndoDoubleside();
                    }

                    materialObejct3Ds.Add(materialObejct3D);
                }
            }
        }

        /// <summary>
        /// Rebuilds one MaterialObejct3D per distinct source object. Every vertex gets a fresh
        /// index, so the output index list simply counts 0, 1, 2 and no vertices are shared between
        /// triangles.
        /// </summary>
        public static Object3D ConvertCSG_ToObject3D(CSG csgObj)
        {
            Dictionary<MaterialObejct3D, GeometryInfo> geometryInfos = new Dictionary<MaterialObejct3D, GeometryInfo>();
            foreach (CSGPolygon polygon in csgObj.Polygons)
            {
                MaterialObejct3D materialObejct3D = (polygon.shared as MaterialObejct3D);
                // The "cub" check uses ToString, which holds for the string shared by cube
                // polygons.
                if ((polygon.shared == null) || (polygon.shared.ToString() == "cub"))
                {
                    materialObejct3D = m_cub;
                }
                if (!geometryInfos.ContainsKey(materialObejct3D))
                {
                    geometryInfos.Add(materialObejct3D, new GeometryInfo());
                }
                // Polygons from splitting can have more than three vertices. They are triangulated
                // on local indexes 0..n-1, and each resulting index is mapped back to that
                // vertex's attributes.
                if (polygon.vertices.Count > 3)
                {
                    uint[] faceIndexes = new uint[polygon.vertices.Count];
                    Point3DF[] point3DFs = new Point3DF[polygon.vertices.Count];
                    Vector3DF[] vector3DFs = new Vector3DF[polygon.vertices.Count];
                    global::Priteza.Geom2D.Point2DF[] tecturesPoint2D = new global::Priteza.Geom2D.Point2DF[polygon.vertices.Count];
                    uint i = 0;
                    foreach (CSGVertex csgVertex in polygon.vertices)
                    {
                        faceIndexes[i] = i;
                        point3DFs[i] = new Point3DF((float)csgVertex.Position.x, (float)csgVertex.Position.y, (float)csgVertex.Position.z);
                        vector3DFs[i] = new Vector3DF((float)csgVertex.Normal.x, (float)csgVertex.Normal.y, (float)csgVertex.Normal.z);
                        tecturesPoint2D[i] = new global::Priteza.Geom2D.Point2DF((float)csgVertex.Texture.x, (float)csgVertex.Texture.y);
                        i++;
                    }
                    uint[] triIndexes = Triangulate(faceIndexes, point3DFs);
                    if (triIndexes != null)
                    {
                        foreach (uint uu in triIndexes)
                        {
                            geometryInfos[materialObejct3D].Indexes.Add(geometryInfos[materialObejct3D].CurrentIndx);
                            geometryInfos[materialObejct3D].Coords.Add(point3DFs[uu]);
                            geometryInfos[materialObejct3D].Normals.Add(vector3DFs[uu]);
                            geometryInfos[materialObejct3D].TexCoords.Add(tecturesPoint2D[uu]);
                            geometryInfos[materialObejct3D].CurrentIndx++;
                        }
                    }

                }
                else
                {
                    foreach (CSGVertex csgVertex in polygon.vertices)
                    {
                        geometryInfos[materialObejct3D].Indexes.Add(geometryInfos[materialObejct3D].CurrentIndx);
                        geometryInfos[materialObejct3D].Coords.Add(new Point3D(csgVertex.Position.x, csgVertex.Position.y, csgVertex.Position.z));
                        geometryInfos[materialObejct3D].TexCoords.Add(new global::Priteza.Geom2D.Point2DF((float)csgVertex.Texture.x, (float)csgVertex.Texture.y));
                        geometryInfos[materialObejct3D].Normals.Add(new Vector3DF((float)csgVertex.Normal.x, (float)csgVertex.Normal.y, (float)csgVertex.Normal.z));
                        geometryInfos[materialObejct3D].CurrentIndx++;
                    }
                }
            }
            Object3DGroup object3DGroup = new Object3DGroup();
            foreach (KeyValuePair<MaterialObejct3D, GeometryInfo> keyValuePair in geometryInfos)
            {
                // MakeDoubleside is applied to every rebuilt mesh. The input side undid it with
                // UndoDoubleside before conversion.
                IndexedFaceSet individualIndexedFaceSet = new IndexedFaceSet(keyValuePair.Value.Coords, keyValuePair.Value.Indexes, keyValuePair.Value.Normals, keyValuePair.Value.TexCoords, true);

                individualIndexedFaceSet.MakeDoubleside();

                MaterialObejct3D materialObejct3D = new MaterialObejct3D(keyValuePair.Key.Material, individualIndexedFaceSet);
                // The Tag is copied from the source object, so for cube and sphere polygons it
                // comes from the shared fallback.
                materialObejct3D.Tag = keyValuePair.Key.Tag;
                object3DGroup.Children.Add(materialObejct3D);
            }
            return object3DGroup;
        }

        /// <summary>
        /// Falls back to a fan around the first vertex when the library triangulation returns null.
        /// </summary>
        private static uint[] Triangulate(uint[] faceIndexes, Point3DF[] points)
        {
            uint[] triangleIndexes = SingleIndexedfaceSet.Triangulate(faceIndexes, points);
            if (triangleIndexes == null)
            {
                // For 5 indexes, 0 to 4, the fan gives (0,1,2), (0,2,3) and (0,3,4), which is
                // (5-2)*3 = 9 indexes.
                triangleIndexes = new uint[(faceIndexes.Length - 2) * 3];
                uint vertexIndex = faceIndexes[0];
                uint previousVertexIndex = faceIndexes[1];
                int index = 0;
                for (int i = 2; i < faceIndexes.Length; i++)
                {
                    uint uVertexIndex = faceIndexes[i];
                    triangleIndexes[index] = vertexIndex;
                    triangleIndexes[index + 1] = previousVertexIndex;
                    triangleIndexes[index + 2] = uVertexIndex;
                    index = index + 3;
                    previousVertexIndex = uVertexIndex;
                }
            }
            return triangleIndexes;
        }
        #endregion

        #region Primitives

        /// <summary>
        /// Width, height and thickness act as half-extents: corners lie at center ± each value, so
        /// a width of 1 spans 2 units. No instance state is used.
        /// </summary>
        public CSG cube(CSGVector center, float width, float height, float thikcness)
        {
            List <CSGPolygon> polygons = new List<CSGPolygon>();
            List<Tuple<int[], CSGVector>> checks = new List<Tuple<int[], CSGVector>>();
            // Each entry lists the four corner numbers of one face, with its outward normal.
            checks.Add(new Tuple<int[], CSGVector>(new int[] { 0, 4, 6, 2 }, new CSGVector(-1, 0, 0)));
            checks.Add(new Tuple<int[], CSGVector>(new int[] { 1, 3, 7, 5 }, new CSGVector(+1, 0, 0)));
            checks.Add(new Tuple<int[], CSGVector>(new int[] { 0, 1, 5, 4 }, new CSGVector(0, -1, 0)));
            checks.Add(new Tuple<int[], CSGVector>(new int[] { 2, 6, 7, 3 }, new CSGVector(0, +1, 0)));
            checks.Add(new Tuple<int[], CSGVector>(new int[] { 0, 2, 3, 1 }, new CSGVector(0, 0, -1)));
            checks.Add(new Tuple<int[], CSGVector>(new int[] { 4, 5, 7, 6 }, new CSGVector(0, 0, 1)));

            foreach (var item in checks)
            {
                List<CSGVertex> vertices = new List<CSGVertex>();
                foreach (var v in item.Item1)
                {
                    int i = 0;
                    // Bits 0, 1 and 2 of the corner number choose the low or high side on x, y and
                    // z. Corner 6 (binary 110) gives i=0, j=1, k=1, that is (cx - w, cy + h, cz +
                    // t).
                    if ((v & 1)>0)
                    {
                        i = 1;
                    }
                    int j = 0;
                    if ((v & 2)>0)
                    {
                        j = 1;
                    }
                    int k = 0;
                    if ((v & 4)>0)
                    {
                        k = 1;
                    }
                    CSGVector vec = new CSGVector(center.x + (width * (2 * i - 1)), 
                        center.y + (height * (2 * j - 1)),
                        center.z + (thikcness * (2 * k - 1))); 
                    vertices.Add(new CSGVertex(vec, item.Item2, new CSGVector2D(0,1)));
                }
                // The string "cub" is the shared marker that ConvertCSG_ToObject3D maps to the
                // gray fallback material.
                polygons.Add(new CSGPolygon(vertices, "cub"));
            }
                return FromPolygons(polygons);
        }
        /// <summary>
        /// A null center means the origin. Slices and stacks are doubles, so i / slices is a
        /// fractional division and does not truncate to zero.
        /// </summary>
        public CSG sphere(CSGVector center, double opRadius, double opSlices = 16, double opStacks = 8)
        {
            var c = new CSGVector(0, 0, 0);
            if (center != null)
            {
                c = center;
            }
            var r = opRadius;
            var slices = opSlices;
            var stacks = opStacks;
            var polygons = new List<CSGPolygon>();
            List<CSGVertex> vertices = null;

            // The defaults give 16 × 8 = 128 polygons. The first and last stacks become 16
            // triangles each at the poles, and the other 96 are quads.
            for (int i = 0; i < slices; i++)
            {
                for (int j = 0; j < stacks; j++)
                {
                    vertices = new List<CSGVertex>();
                    vertex(i / slices, j / stacks, c, r, vertices);
                    // At the top stack, the second vertex would repeat the pole point, so it is
                    // skipped and the cell becomes a triangle.
                    if (j > 0)
                        vertex((i + 1) / slices, j / stacks, c, r, vertices);
                    // At the bottom stack, the third vertex would repeat the lower pole point, so
                    // it is skipped.
                    if (j < stacks - 1)
                        vertex((i + 1) / slices, (j + 1) / stacks, c, r, vertices);
                    vertex(i / slices, (j + 1) / stacks, c, r, vertices);
                    polygons.Add(new CSGPolygon(vertices, null));
                }
            }
            return FromPolygons(polygons);
        }

        /// <summary>
        /// theta is a fraction of a full turn and phi a fraction of a half turn. phi = 0 gives the
        /// +y pole, since y = cos(phi).
        /// </summary>
        private void vertex(double theta, double phi, CSGVector c, double r, List<CSGVertex> vertices)
        {
            theta *= 2.0 * Math.PI;
            phi *= Math.PI;
            // dir is a unit vector and serves as the vertex normal. The position is center + dir ×
            // r.
            var dir = new CSGVector((float)(Math.Cos(theta) * Math.Sin(phi)), (float)Math.Cos(phi), (float)(Math.Sin(theta) * Math.Sin(phi)));
            vertices.Add(new CSGVertex(c.plus(dir.times(r)), dir, new CSGVector2D(0,1)));
        }

        #endregion

        /// <summary>
        /// Accumulates the triangle data for one material. CurrentIndx is the next index to emit
        /// and always equals the number of vertices added so far.
        /// </summary>
        private class GeometryInfo
        {
            public int CurrentIndx { get; set; }
            public global::Priteza.Geom2D.Int32Collection Indexes = new global::Priteza.Geom2D.Int32Collection();
            public Point3DFCollection Coords = new Point3DFCollection();
            public global::Priteza.Geom2D.Point2DFCollection TexCoords = new global::Priteza.Geom2D.Point2DFCollection();
            public Vector3DFCollection Normals = new Vector3DFCollection();
        }
    }
}
