/*
 * Subdivides a triangle mesh against a maximum edge length, appending new points to the given
 * point collection, along with matching normals and texture coordinates when those collections are
 * given, and building a new triangle index list. Each input triangle goes through Tesselate, which
 * counts its edges over the limit and picks a strategy. It keeps the triangle, splits its one long
 * edge at the midpoint, stitches a strip between two subdivided long edges, or quarters the
 * triangle at its edge midpoints and recurses. An ApplicationException or TesselationException
 * anywhere aborts the run with a null result.
 */
using System;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Wrapper3D.Tesselation
{
    /// <summary>
    /// Tesselates a given mesh
    /// </summary>
    public class Tesselator3D
    {
        /// <summary>
        /// New vertices are appended through these fields to the collections given to the static
        /// Tesselate, so the output indexes address those collections.
        /// </summary>
        private Point3DCollection points;
        private Vector3DCollection normals;
        private Point2DCollection texCoord2Ds; 
        /// <summary>
        /// Output triangle list, three indexes per triangle.
        /// </summary>
        private readonly UInt16Collection indexes = new UInt16Collection(); 
        
        public static UInt16Collection Tesselate( int[] indexes, Point3DCollection coords, Vector3DCollection normals, Point2DCollection texCoords, double tesselationStep )
        {
            Tesselator3D tesselator = new Tesselator3D();
            tesselator.points = coords;
            tesselator.normals = normals;
            tesselator.texCoord2Ds = texCoords;
            // A step that is zero or negative falls back to 250, so the field's default of 100 is
            // never used on this path.
            tesselator.maxLength = (tesselationStep > 0 ? tesselationStep : 250);

            try
            {
                // Input indexes are read in triples and narrowed to UInt16, so each triangle is
                // addressed with 16-bit point indexes.
                for (int i = 0; i < indexes.Length; i += 3)
                {
                    tesselator.Tesselate((UInt16) indexes[0 + i], (UInt16) indexes[1 + i], (UInt16) indexes[2 + i]);
                }
            }
            catch (TesselationException)
            {
                // A failure on any triangle drops the whole result, not just that triangle.
                return null;
            }
            catch (System.ApplicationException)
            {
                return null;
            }

            return tesselator.Indexes;
        }

        public double MaxLengthSqrPlusEps
        {
            get
            {
                // The factor 1.1 lets the squared length exceed the limit by 10%, about 4.9% in
                // length; with the fallback step of 250 the threshold is 62500 * 1.1 = 68750.
                return this.MaxLengthSqr * 1.1;
            }
        }

        public double MaxLengthSqr
        {
            get
            {
                return this.MaxLength * this.MaxLength;
            }
        }

        public double MaxLength { get { return this.maxLength; } }

        private Tesselator3D()
        {
        }

        private Point3DCollection Points
        {
            get
            {
                return this.points;
            }
        }

        private UInt16Collection Indexes
        {
            get
            {
                return this.indexes;
            }
        }

        private double maxLength = 100.0;

        /// <summary>
        /// Appends the midpoint of i0-i1 as a new point on every call, with the averaged,
        /// renormalized normal and the midpoint texture coordinate. It returns the new point's
        /// index, the last in Points.
        /// </summary>
        private UInt16 GetOrCreateIndexForCenterPoint( UInt16 i0, UInt16 i1 )
        {
            Point3D p0 = this.Points[i0];
            Point3D p1 = this.Points[i1];
            Points.Add( p0 + (p1 - p0) / 2 );
            if (this.normals != null)
            {
                Vector3D v0 = this.normals[i0];
                Vector3D v1 = this.normals[i1];
                Vector3D vc = (v0 + v1) / 2;
                vc.Normalize();
                normals.Add( vc );
            }
            if (this.texCoord2Ds != null)
            {
                Point2D p2_0 = texCoord2Ds[i0];
                Point2D p2_1 = texCoord2Ds[i1];
                texCoord2Ds.Add( p2_0 + (p2_1 - p2_0) / 2 );
            }

            UInt16 idx = (UInt16) (Points.Count - 1);
            return idx;
        }

        /// <summary>
        /// Returns the indexes along edge i0-i1 after cutting it into divideBy equal parts, with i0
        /// first, i1 last and the divideBy - 1 new inner points appended in order from i0.
        /// </summary>
        private UInt16[] GetOrCreateIndexForEdge( UInt16 i0, UInt16 i1 )
        {
            Point3D p0 = Points[i0];
            Point3D p1 = Points[i1];

            // this values are valid anyhow
            double lengthSqr = p0.DistanceSqr( p1 );
            int divideBy = 1;
            double maxLengthSqr = this.MaxLengthSqrPlusEps;
            if (maxLengthSqr > 0)
            {
                // do MaxLengthSqr can't be zero for this to work!
                while (lengthSqr > maxLengthSqr)
                {
                    // Each pass doubles the part count and quadruples the allowed squared length,
                    // since halving a segment quarters its squared length. For example, with step
                    // 100 (threshold 11000) and an edge of length 300 (90000), the threshold goes
                    // 11000 → 44000 → 176000, giving divideBy 4 and parts of 75.
                    maxLengthSqr *= 4;
                    divideBy *= 2;
                }
            }

            // The inner points take the next free indexes, currentCount to currentCount + divideBy
            // - 2, matching the order of the appends below.
            int currentCount = Points.Count;
            UInt16[] indexes = new UInt16[divideBy + 1];

            indexes[0] = i0;
            for (int i = 1; i < divideBy; i++)
            {
                indexes[i] = (UInt16) (currentCount + i - 1);
            }
            indexes[divideBy] = i1;

            Vector3D delta = (p1 - p0) / divideBy;
            for (int i = 1; i < divideBy; i++)
            {
                Points.Add( p0 + delta * i );
            }

            if (this.normals != null)
            {
                Vector3D n0 = this.normals[i0];
                // Normals are interpolated linearly between the two end normals and then
                // renormalized.
                Vector3D normalsDelta = (this.normals[i1] - n0) / divideBy;
                for (int i = 1; i < divideBy; i++)
                {
                    Vector3D n = n0 + normalsDelta * i;
                    n.Normalize();    // normal vectors should be normalized!
                    normals.Add( n );
                }
            }
            if (texCoord2Ds != null)
            {
                Point2D t0 = texCoord2Ds[i0];
                Vector2D texDelta = (texCoord2Ds[i1] - t0) / divideBy;
                for (int i = 1; i < divideBy; i++)
                {
                    texCoord2Ds.Add( t0 + (texDelta * i) );
                }
            }

            return indexes;
        }

        private void AddTriangle( UInt16 i0, UInt16 i1, UInt16 i2 )
        {
            indexes.Add( i0 );
            indexes.Add( i1 );
            indexes.Add( i2 );
        }

        /// <summary>
        /// Classifies the triangle by how many squared edge lengths exceed the tolerant limit and
        /// dispatches on that count. Ten and Three call back here, so their pieces are checked and
        /// split again.
        /// </summary>
        private void Tesselate( UInt16 i0, UInt16 i1, UInt16 i2 )
        {
            Point3D p0 = Points[i0];
            Point3D p1 = Points[i1];
            Point3D p2 = Points[i2];

            // build edge lengths
            double e01 = p0.DistanceSqr(p1);
            double e12 = p1.DistanceSqr(p2);
            double e20 = p2.DistanceSqr(p0);

            // check which edges are too long
            int edgesTooLong = 0;
            // arrayTooLong ends as the last long edge and arrayNormal as the last short one; each
            // is read only when it names the single such edge, with one edge long or two edges
            // long.
            TriangleEdges arrayTooLong = TriangleEdges.Edge01;
            TriangleEdges arrayNormal = TriangleEdges.Edge01;

            if (e01 > this.MaxLengthSqrPlusEps)
            {
                edgesTooLong++;
                arrayTooLong = TriangleEdges.Edge01;
            }
            else
            {
                arrayNormal = TriangleEdges.Edge01;
            }

            if (e12 > this.MaxLengthSqrPlusEps)
            {
                edgesTooLong++;
                arrayTooLong = TriangleEdges.Edge12;
            }
            else
            {
                arrayNormal = TriangleEdges.Edge12;
            }

            if (e20 > MaxLengthSqrPlusEps)
            {
                edgesTooLong++;
                arrayTooLong = TriangleEdges.Edge20;
            }
            else
            {
                arrayNormal = TriangleEdges.Edge20;
            }

            switch (edgesTooLong)
            {
                case 0:
                {
                    // no edges to long - use triangle
                    this.AddTriangle( i0, i1, i2 );
                    break;
                }
                case 1:
                {
                    // Each call rotates the corners cyclically so that the long edge is passed as
                    // i0-i1.
                    switch (arrayTooLong)
                    {
                        case TriangleEdges.Edge01:
                        {
                            Not( i0, i1, i2 );
                            break;
                        }
                        case TriangleEdges.Edge12:
                        {
                            Not( i1, i2, i0 );
                            break;
                        }
                        case TriangleEdges.Edge20:
                        {
                            Not( i2, i0, i1 );
                            break;
                        }
                    }
                    break;
                }
                case 2:
                {
                    // The corners are rotated so the one short edge is passed as i0-i1 and the two
                    // long edges meet at i2.
                    switch (arrayNormal)
                    {
                        case TriangleEdges.Edge01:
                        {
                            Ten( i0, i1, i2 );
                            break;
                        }
                        case TriangleEdges.Edge12:
                        {
                            Ten( i1, i2, i0 );
                            break;
                        }
                        case TriangleEdges.Edge20:
                        {
                            Ten( i2, i0, i1 );
                            break;
                        }
                    }
                    break;
                }
                case 3:
                {
                    Three( i0, i1, i2 );
                    break;
                }
                default:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Splits the long edge i0-i1 at its midpoint c into (i0, c, i2) and (i1, i2, c); the two
        /// halves are added without their edges being checked again.
        /// </summary>
        private void Not( UInt16 i0, UInt16 i1, UInt16 i2 )
        {
            UInt16 centerPoint = GetOrCreateIndexForCenterPoint( i0, i1 );

            AddTriangle( i0, centerPoint, i2 );
            AddTriangle( i1, i2, centerPoint );
        }

        /// <summary>
        /// Handles a triangle whose edges i2-i1 and i2-i0 are long. Both edges are subdivided from
        /// the shared corner i2, and the band between the two index runs is filled with triangles
        /// while walking both runs away from i2.
        /// </summary>
        private void Ten( UInt16 i0, UInt16 i1, UInt16 i2 )
        {
            // we need the indexes for both edges of the triangle
            UInt16[] first = GetOrCreateIndexForEdge( i2, i1 );
            UInt16[] second = GetOrCreateIndexForEdge( i2, i0 );

            // The first triangle closes the corner at i2 using the first inner point of each run.
            if (second.Length >= 2 && first.Length >= 2)
            {
                AddTriangle( second[1], first[1], i2 );
            }

            // Each counter points one past the last used entry of its run; entry 1 of both runs is
            // already used by the corner triangle.
            int firstCount = 2;
            int secondCount = 2;

            while (firstCount < first.Length || secondCount < second.Length)
            {
                // Fans from the current second-run point across the following first-run points
                // while they stay within the tolerant limit of it.
                Point3D s = Points[second[secondCount - 1]];
                int startFirstCount = firstCount;

                for (; firstCount < first.Length; firstCount++)
                {
                    Point3D f = Points[first[firstCount]];
                    if (!(f.DistanceSqr(s) < MaxLengthSqrPlusEps))
                        break;

                    AddTriangle( first[firstCount], first[firstCount - 1], second[secondCount - 1] );
                }

                // Then fans the other way, from the last used first-run point across the following
                // second-run points.
                Point3D f1 = Points[first[firstCount - 1]];
                int startSecondCount = secondCount;

                for (; secondCount < second.Length; secondCount++)
                {
                    Point3D s1 = Points[second[secondCount]];
                    if (!(s1.DistanceSqr( f1 ) < MaxLengthSqrPlusEps))
                        break;

                    AddTriangle( second[secondCount - 1], second[secondCount], first[firstCount - 1] );
                }

                // Neither run advanced, so the next points are too far apart for a plain fan.
                if (startFirstCount == firstCount && startSecondCount == secondCount)
                {
                    // If one run is used up while the other is stuck, the band cannot be closed
                    // and the whole tesselation aborts.
                    if (firstCount >= first.Length || secondCount >= second.Length)
                        throw new System.ApplicationException();

                    Point3D p1 = Points[first[firstCount]];
                    Point3D p2 = Points[second[secondCount]];
                    double dist = p1.DistanceSqr(p2);

                    // Uses the limit without the 10% margin. The quad formed by the last used and
                    // next points of both runs is filled with four triangles around a new
                    // midpoint, which advances both runs by one.
                    if (dist < MaxLengthSqr)
                    {
                        UInt16 centerPoint = GetOrCreateIndexForCenterPoint( first[firstCount], second[secondCount - 1] );

                        AddTriangle( first[firstCount - 1], second[secondCount - 1], centerPoint );
                        AddTriangle( first[firstCount], first[firstCount - 1], centerPoint );
                        AddTriangle( second[secondCount - 1], second[secondCount], centerPoint );
                        AddTriangle( second[secondCount], first[firstCount], centerPoint );

                        firstCount++;
                        secondCount++;
                    }
                    else
                    {
                        // Otherwise each remaining triangle of the band is passed to Tesselate,
                        // fanning from the other run's last used point. Both loops run to the end
                        // of their runs, which also ends the outer loop.
                        while (firstCount < first.Length)
                        {
                            Tesselate( first[firstCount], first[firstCount - 1], second[secondCount - 1] );
                            firstCount++;
                        }
                        while (secondCount < second.Length)
                        {
                            Tesselate( second[secondCount - 1], second[secondCount], first[firstCount - 1] );
                            secondCount++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All three edges are long, so the edge midpoints cut the triangle into four half-size
        /// triangles. Each of them goes back to Tesselate, which may split it further.
        /// </summary>
        private void Three( UInt16 i0, UInt16 i1, UInt16 i2 )
        {
            // get the three new points
            UInt16 c01 = this.GetOrCreateIndexForCenterPoint( i0, i1 );
            UInt16 c12 = this.GetOrCreateIndexForCenterPoint( i1, i2 );
            UInt16 c20 = this.GetOrCreateIndexForCenterPoint( i2, i0 );

            Tesselate( i0, c01, c20 );
            Tesselate( i1, c12, c01 );
            Tesselate( i2, c20, c12 );
            Tesselate( c01, c12, c20 );
        }
    }

    /// <summary>
    /// Wraps a UInt32 as a class, with implicit conversions both ways.
    /// </summary>
    public class UInt16Nullable
    {
        public UInt16Nullable(UInt32 value)
        {
            this.Value = value;
        }

        private UInt32 Value { get; }

        public static implicit operator UInt32(UInt16Nullable value)
        {
            return value.Value;
        }

        public static implicit operator UInt16Nullable(UInt32 value)
        {
            return new UInt16Nullable( value );
        }
    }
}
