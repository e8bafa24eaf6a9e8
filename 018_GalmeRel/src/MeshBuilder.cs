/*
 * Builds TriangleMesh instances from raw coordinates: cuboids, single quads and rectangles, walls
 * extruded from line segments, and two kinds of sphere. Each method fills position and index
 * arrays, plus normals and texture coordinates for the quads and spheres, and passes them to the
 * TriangleMesh constructor; the cuboid, rectangle and single-segment builders pass null for both.
 * No state is kept between calls. ExtrudeSegments folds single-segment walls together through
 * TriangleMesh.Combine, and BuildUVSphere places its ring vertices through addSpherePoint.
 */
using System.Collections.Generic;
using System.Linq;

namespace GalmeRel
{
    public class MeshBuilder
    {
        /// <summary>
        /// Vertices 0–3 form the face at maxY and 4–7 the face at minY, each ordered minX/minZ,
        /// minX/maxZ, maxX/maxZ, maxX/minZ. The 36 indices give two triangles per face, 12 in all.
        /// </summary>
        public static TriangleMesh BuildCuboid(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
        {
            var indices =
                new int[]
                {
                    //top
                    0, 2, 1, 0, 3, 2,
                    //bottom					  
                    0, 4, 3, 4, 7, 3,
                    //back					
                    3, 7, 2, 7, 6, 2,
                    //front
                    5, 0, 1, 5, 4, 0,
                    //left
                    1, 2, 5, 5, 2, 6,
                    //right
                    4, 5, 7, 7, 5, 6
                };
            var points = new Float3[]
            {
                new Float3(minX, maxY, minZ), new Float3(minX, maxY, maxZ), new Float3(maxX, maxY, maxZ), new Float3(maxX, maxY, minZ),
                new Float3(minX, minY, minZ), new Float3(minX, minY, maxZ), new Float3(maxX, minY, maxZ), new Float3(maxX, minY, minZ)
            };

            return new TriangleMesh(points, null, null, indices);
        }

        /// <summary>
        /// Points 0 and 1 are Start and End combined with -height/2, and points 2 and 3 the same
        /// with +height/2, so the wall is centred on zero. Triangles (0,3,2) and (0,1,3) share the
        /// diagonal from point 0 to point 3.
        /// </summary>
        public static TriangleMesh ExtrudeSegment(LineSegment segment, float height)
        {
            var points = new Float3[4];
            var p0 = segment.Start;
            var p1 = segment.End;
            points[0] = new Float3(p0, -height / 2);
            points[1] = new Float3(p1, -height / 2);
            points[2] = new Float3(p0, height / 2);
            points[3] = new Float3(p1, height / 2);
            var indices = new int[] { 0, 3, 2, 0, 1, 3 };

            return new TriangleMesh(points, null, null, indices);
        }

        /// <summary>
        /// Starts from an empty mesh and combines one wall per segment in enumeration order, so an
        /// empty sequence returns the empty mesh. Each Combine result becomes the accumulator for
        /// the next segment.
        /// </summary>
        public static TriangleMesh ExtrudeSegments(IEnumerable<LineSegment> segments, float height)
        {
            var mesh = new TriangleMesh(new Float3[0], new int[0]);
            mesh = segments.Aggregate(mesh, (a, b) => a.Combine(MeshBuilder.ExtrudeSegment(b, height)));
            return mesh;
        }

        /// <summary>
        /// Expects the corners in order around the perimeter. Swapping the last two maps them onto
        /// the other overload's layout, where p1 and p4 are opposite corners. Any count other than
        /// 4 throws ArgumentException.
        /// </summary>
        public static TriangleMesh BuildRectangle(Float3[] points)
        {
            if (points.Length != 4)
            {
                throw new System.ArgumentException();
            }

            return BuildRectangle(points[0], points[1], points[3], points[2]);
        }

        /// <summary>
        /// p1 and p4 must be opposite corners, with p2 and p3 each adjacent to both, because
        /// triangles (p1,p4,p3) and (p1,p2,p4) share the p1–p4 diagonal. For example, p1 (0,0), p2
        /// (1,0), p3 (0,1) and p4 (1,1) cover the unit square.
        /// </summary>
        public static TriangleMesh BuildRectangle(Float3 p1, Float3 p2, Float3 p3, Float3 p4)
        {
            var points = new Float3[] { p1, p2, p3, p4 };
            var indices = new int[] { 0, 3, 2, 0, 1, 3 };

            return new TriangleMesh(points, null, null, indices);
        }

        /// <summary>
        /// The quad lies in the plane z = center.Z, with width along X, height along Y and every
        /// normal -Z. Points run bottom-left, bottom-right, top-left, top-right. V is 1 on the
        /// bottom row and 0 on the top row, so the image's top edge lands at the larger Y.
        /// </summary>
        public static TriangleMesh BuildQuadXV(Float3 center, float width, float height)
        {
            float x1 = center.X - width / 2.0f;
            float x2 = center.X + width / 2.0f;
            float y1 = center.Y + height / 2.0f;
            float y2 = center.Y - height / 2.0f;
            var points = new[] {
        new Float3(x1, y2, center.Z),
        new Float3(x2, y2, center.Z),
        new Float3(x1, y1, center.Z),
        new Float3(x2, y1, center.Z),
        };
            var normal = -Float3.UnitZ;
            var normals = new[] { normal, normal, normal, normal };
            var texCoords = new[] {
        new Float2(0, 1),
        new Float2(1, 1),
        new Float2(0, 0),
        new Float2(1, 0),
        };
            var indices = new[] {0, 3, 2,
        0, 1, 3 };
            return new TriangleMesh(points, normals, texCoords, indices);
        }

        /// <summary>
        /// Uses the same layout turned onto the plane x = center.X, with width along Z and normal
        /// -X. U runs from 1 at z1 to 0 at z2. The triangles (0,2,3) and (0,3,1) wind the opposite
        /// way to BuildQuadXV's (0,3,2) and (0,1,3).
        /// </summary>
        public static TriangleMesh BuildQuadZV(Float3 center, float width, float height)
        {
            float z1 = center.Z - width / 2.0f;
            float z2 = center.Z + width / 2.0f;
            float y1 = center.Y + height / 2.0f;
            float y2 = center.Y - height / 2.0f;
            var points = new[] {
        new Float3(center.X, y2, z1),
        new Float3(center.X, y2, z2),
        new Float3(center.X, y1, z1),
        new Float3(center.X, y1, z2),
        };
            var normal = -Float3.UnitX;
            var normals = new[] { normal, normal, normal, normal };
            var texCoords = new[] {
        new Float2(1, 1),
        new Float2(0, 1),
        new Float2(1, 0),
        new Float2(0, 0),
        };
            var indices = new[] {0, 2, 3,
        0, 3, 1 };
            return new TriangleMesh(points, normals, texCoords, indices);
        }

        /// <summary>
        /// Takes full edge lengths and centres the box on the origin; for example, (2, 4, 6) spans
        /// -1..1, -2..2 and -3..3.
        /// </summary>
        public static TriangleMesh BuildCuboid(float x, float y, float z)
        {
            return BuildCuboid(-x / 2, -y / 2, -z / 2, x / 2, y / 2, z / 2);
        }

        /// <summary>
        /// IcoSphereCreator supplies positions and indices for the given smoothness. Each normal is
        /// that point normalised, and each vertex is the point multiplied by radius.
        /// </summary>
        public static TriangleMesh BuildIcoSphere(float radius, int smoothness = 2)
        {
            var icoSphereCreator = new IcoSphereCreator();
            var mesh = icoSphereCreator.Create(smoothness);

            var len = mesh.Points.Length;
            var vertices = new Float3[len];
            var normals = new Float3[len];
            for (int i = 0; i < len; i++)
            {
                var vert = mesh.Points[i];
                normals[i] = vert.Normalize();
                vertices[i] = vert * radius;
            }

            var texCoords = new Float2[len];
            for (int i = 0; i < len; i++)
            {
                // U comes from the azimuth: atan2(x, z)/π lies in -1..1, and (theta + 1)/2 maps it
                // to 0..1. V works out to 1.5 - asin(y)/π. For example, normal (0,1,0) gives U 0.5
                // and V 1, and (0,-1,0) gives V 2.
                var theta = System.Math.Atan2(normals[i].X, normals[i].Z) / System.Math.PI;
                var phi = 1.0 - System.Math.Asin(normals[i].Y) / System.Math.PI + 0.5;
                texCoords[i] = new Float2((float)((theta + 1.0) / 2.0), (float)(phi));
            }

            return new TriangleMesh(vertices, normals, texCoords, mesh.Indices);
        }

        /// <summary>
        /// Vertices are laid out as verticals north-pole copies, then horizontals - 1 rings of
        /// verticals + 1 points each, then verticals south-pole copies. The last point of each ring
        /// is a seam copy of its first point with U set to 1. horizontals must be at least 2, or
        /// the first ring's seam slot falls outside the arrays. Each cap has one triangle per
        /// column, and each band between rings has two.
        /// </summary>
        public static TriangleMesh BuildUVSphere(float radius, int horizontals, int verticals)
        {
            // For example, horizontals 4 and verticals 8 give 8 + 9 × 3 + 8 = 43 vertices and (8 +
            // 8 × 2 × 2 + 8) × 3 = 144 indices, which is 48 triangles.
            var vertexesCount = verticals + (verticals + 1) * (horizontals - 1) + verticals;
            var vertexes = new Float3[vertexesCount];
            var normals = new Float3[vertexesCount];
            var texCoords = new Float2[vertexesCount];

            var triangleIndexes = new int[(verticals + verticals * (horizontals - 2) * 2 + verticals) * 3];

            var northPole = new Float3(0, 1, 0);
            var northPoleTex = northPole * radius;
            // Each column gets its own pole copy, so the apex of that column's cap triangle can
            // carry U at the column centre, (b + 0.5) / verticals.
            for (int b = 0; b < verticals; b++)
            {
                vertexes[b] = northPoleTex;
                normals[b] = northPole;
                float u = (((b + 0.5f) / verticals));
                texCoords[b] = new Float2(u, 0);
            }

            // The first ring sits one step of 180/horizontals degrees below the pole, and V
            // uses the same 1/horizontals steps.
            float v = 1.0f / horizontals;
            for (int b = 0; b < verticals; b++)
            {
                var vert = addSpherePoint(radius, 180.0f / horizontals, (b) * 360.0f / verticals);
                vertexes[verticals + b] = vert;
                normals[verticals + b] = vert.Normalize();
                float u = (float)b / verticals;
                texCoords[verticals + b] = new Float2(u, v);
            }

            // Ring 0's seam slot sits at index verticals + verticals. It copies the position and
            // normal of the ring's first point but uses U 1, so the last column's texture does not
            // wrap from 1 back to 0.
            vertexes[verticals * 2] = vertexes[verticals];
            normals[verticals * 2] = normals[verticals];
            texCoords[verticals * 2] = new Float2(1, v);

            // Ring a starts at verticals + (verticals + 1) × a and sits at polar angle (a + 1) ×
            // 180 / horizontals; its last slot is again a seam copy.
            for (int a = 1; a < horizontals - 1; a++)
            {
                v = (float)(a + 1) / horizontals;
                for (int b = 0; b < verticals; b++)
                {
                    var vert = addSpherePoint(radius, (a + 1) * 180.0f / horizontals, (b) * 360.0f / verticals);
                    vertexes[verticals + (verticals + 1) * a + b] = vert;
                    normals[verticals + (verticals + 1) * a + b] = vert.Normalize();
                    float u = (float)b / verticals;
                    texCoords[verticals + (verticals + 1) * a + b] = new Float2(u, v);
                }
                vertexes[verticals + (verticals + 1) * (a + 1) - 1] = vertexes[verticals + (verticals + 1) * a];
                normals[verticals + (verticals + 1) * (a + 1) - 1] = normals[verticals + (verticals + 1) * a];
                texCoords[verticals + (verticals + 1) * (a + 1) - 1] = new Float2(1, v);
            }

            var southPole = new Float3(0, -1, 0);
            var southPoleTex = southPole * radius;
            for (int b = 0; b < verticals; b++)
            {
                vertexes[verticals + (verticals + 1) * (horizontals - 1) + b] = southPoleTex;
                normals[verticals + (verticals + 1) * (horizontals - 1) + b] = southPole;
                float u = (b + 0.5f) / verticals;
                texCoords[verticals + (verticals + 1) * (horizontals - 1) + b] = new Float2(u, 1);
            }

            // In the north cap, pole copy b joins ring-0 points b + 1 and b. For the last column,
            // b + 1 is the seam slot.
            for (int b = 0; b < verticals; b++)
            {
                triangleIndexes[b * 3 + 0] = b;
                triangleIndexes[b * 3 + 1] = verticals + b + 1;
                triangleIndexes[b * 3 + 2] = verticals + b;
            }

            // This is the band between ring 0 and ring 1, where ring 1 starts at 2 × verticals +
            // 1. It holds two triangles per column, stored right after the north cap's verticals ×
            // 3 indices. It is the a = 1 case of the next loop's pattern.
            if (horizontals > 2)
            {
                for (int b = 0; b < verticals; b++)
                {
                    triangleIndexes[verticals * 3 + b * 6 + 0] = verticals + b;
                    triangleIndexes[verticals * 3 + b * 6 + 1] = verticals * 2 + b + 2;
                    triangleIndexes[verticals * 3 + b * 6 + 2] = verticals * 2 + b + 1;

                    triangleIndexes[verticals * 3 + b * 6 + 3] = verticals + b;
                    triangleIndexes[verticals * 3 + b * 6 + 4] = verticals + b + 1;
                    triangleIndexes[verticals * 3 + b * 6 + 5] = verticals * 2 + b + 2;
                }
            }

            // Each band joins rings a - 1 and a and takes verticals × 6 indices.
            for (int a = 2; a < horizontals - 1; a++) //w tej pętli nadpisujemy środek obiektu
            {
                for (int b = 0; b < verticals; b++)
                {
                    triangleIndexes[verticals * 3 + (a - 1) * verticals * 6 + b * 6 + 0] = verticals + (verticals + 1) * (a - 1) + b;
                    triangleIndexes[verticals * 3 + (a - 1) * verticals * 6 + b * 6 + 1] = verticals + (verticals + 1) * a + b + 1;
                    triangleIndexes[verticals * 3 + (a - 1) * verticals * 6 + b * 6 + 2] = verticals + (verticals + 1) * a + b;

                    triangleIndexes[verticals * 3 + (a - 1) * verticals * 6 + b * 6 + 3] = verticals + (verticals + 1) * (a - 1) + b;
                    triangleIndexes[verticals * 3 + (a - 1) * verticals * 6 + b * 6 + 4] = verticals + (verticals + 1) * (a - 1) + b + 1;
                    triangleIndexes[verticals * 3 + (a - 1) * verticals * 6 + b * 6 + 5] = verticals + (verticals + 1) * a + b + 1;
                }
            }

            // The south cap follows the north cap and the horizontals - 2 bands; the last ring's
            // points b and b + 1 join south-pole copy b. With horizontals 2 there are no bands,
            // and the last ring is ring 0.
            for (int b = 0; b < verticals; b++)
            {
                triangleIndexes[(verticals + verticals * 2 * (horizontals - 2)) * 3 + b * 3 + 0] = verticals + (verticals + 1) * (horizontals - 2) + b;
                triangleIndexes[(verticals + verticals * 2 * (horizontals - 2)) * 3 + b * 3 + 1] = verticals + (verticals + 1) * (horizontals - 2) + b + 1;
                triangleIndexes[(verticals + verticals * 2 * (horizontals - 2)) * 3 + b * 3 + 2] = verticals + (verticals + 1) * (horizontals - 1) + b;
            }

            return new TriangleMesh(vertexes, normals, texCoords, triangleIndexes);
        }

        /// <summary>
        /// Angles are in degrees: alpha is measured from +Y (0 at the north pole, 180 at the south
        /// pole), and beta runs around the Y axis. For example, alpha 90 with beta 0 gives (-0, 0,
        /// radius), and beta 90 gives (-radius, 0, 0).
        /// </summary>
        private static Float3 addSpherePoint(float radius, float alpha, float beta)
        {
            var x = (float)System.Math.Sin(alpha * System.Math.PI / 180.0f) * (float)System.Math.Sin(beta * System.Math.PI / 180.0);
            var y = (float)System.Math.Cos(alpha * System.Math.PI / 180.0f);
            var z = (float)System.Math.Sin(alpha * System.Math.PI / 180.0f) * (float)System.Math.Cos(beta * System.Math.PI / 180.0);
            return new Float3(-radius * x, radius * y, radius * z);
        }
    }
}
