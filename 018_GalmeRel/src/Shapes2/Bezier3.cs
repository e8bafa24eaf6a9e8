/*
 * Evaluates a cubic Bezier curve defined by a start point, two control points and an end point.
 * Positions use the cubic Bernstein weights. Tangents use the derivative of those weights.
 * Subdivision is delegated to the general NBezier routine and the results are rebuilt as cubics.
 */
using Alpha;
using System;
using System.Collections.Generic;

namespace GalmeRel.Shapes2
{
    public class Bezier3<TVector> : IBezier<TVector> where TVector : IVector<TVector> {
        private readonly TVector start, control1, control2, end;

        public Bezier3(TVector start, TVector control1, TVector control2, TVector end) {
            this.start = start;
            this.end = end;
            this.control1 = control1;
            this.control2 = control2;
        }

        /// <summary>
        /// Computes the derivative 3u²(c1−s) + 6ut(c2−c1) + 3t²(e−c2), with u = 1−t, then
        /// normalizes it. At t=0 only the first term remains, so the tangent points from start
        /// toward control1.
        /// </summary>
        public TVector CalculateTangent(float t) {
            float u = 1 - t;
            float tt = t * t;
            float uu = u * u;

            TVector p = control1;
            p = p.Subtract(start);
            p = p.Scale(3);
            p = p.Scale(uu);
            TVector temp = control2;
            temp = temp.Subtract(control1);
            temp = temp.Scale(6);
            temp = temp.Scale(u);
            p = p.Add(temp.Scale(t));

            temp = end;
            temp = temp.Subtract(control2);
            temp = temp.Scale(3);
            p = p.Add(temp.Scale(tt));

            return p.Normalize();
        }

        /// <summary>
        /// Sums u³·s + 3u²t·c1 + 3ut²·c2 + t³·e. At t=0 this gives start and at t=1 it gives end.
        /// </summary>
        public TVector CalculatePoint(float t) {
            float u = 1 - t;
            float uu = u * u;
            float uuu = uu * u;
            float tt = t * t;
            float ttt = tt * t;

            TVector p = start;
            p = p.Scale(uuu);
            p = p.Add(control1.Scale(3).Scale(uu).Scale(t));
            p = p.Add(control2.Scale(3).Scale(u).Scale(tt));
            p = p.Add(end.Scale(ttt));
            return p;
        }

        public BoundingBoxN<TVector> GetBounds() {
            // The curve lies inside the convex hull of its four control points, so the box around
            // them encloses the curve, though not always tightly.
            return BoundingBoxN.FromPoints(new[] { start, control1, control2, end }.Enumerate());
        }


        public Tuple<IBezier<TVector>, IBezier<TVector>> Subdivide(float t, float overlap) {
            // Indexes elements 0 to 3 of each returned half to build the two new cubics.
            var res = NBezier<TVector>.Subdivide(new[] { start, control1, control2, end }, t, overlap);
            return new Tuple<IBezier<TVector>, IBezier<TVector>>(
                new Bezier3<TVector>(res.Item1[0], res.Item1[1], res.Item1[2], res.Item1[3]),
                new Bezier3<TVector>(res.Item2[0], res.Item2[1], res.Item2[2], res.Item2[3]));
        }

        public int ControlPointsCount { get { return 4; } }
        public IEnumerable<TVector> GetControlPoints() {
            yield return start;
            yield return control1;
            yield return control2;
            yield return end;
        }
    }
}
