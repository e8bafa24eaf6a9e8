/*
 * Represents a straight segment between two points as a degree-one Bezier curve. Points come from
 * linear interpolation and the tangent is the same at every t. Subdivision splits the segment into
 * two shorter segments that can overlap.
 */
using Alpha;
using System;
using System.Collections.Generic;

namespace GalmeRel.Shapes2
{
    public class Bezier1<TVector> : IBezier<TVector, Bezier1<TVector>> where TVector : IVector<TVector> {
        private readonly TVector p0, p1;
        public Bezier1(TVector point1,TVector point2) {
            p0 = point1;
            p1 = point2;
        }

        /// <summary>
        /// The direction is constant along a line, so t is ignored and the result is the normalized
        /// p1 − p0.
        /// </summary>
        public TVector CalculateTangent(float t) {
            TVector p = p1;
            p = p.Subtract(p0);
            return p.Normalize();
        }

        public TVector CalculatePoint(float t) {
            return p0.Lerp(p1, t);
        }

        public BoundingBoxN<TVector> GetBounds() {
            return new BoundingBoxN<TVector>(p0, p1);
        }


        /// <summary>
        /// The explicit interface version forwards to the strongly typed Subdivide and repackages
        /// the pair as the base interface type.
        /// </summary>
        Tuple<IBezier<TVector>, IBezier<TVector>> IBezier<TVector>.Subdivide(float t, float overlap) {
            var s = Subdivide(t, overlap);
            return new Tuple<IBezier<TVector>, IBezier<TVector>>(s.Item1, s.Item2);
        }

        public int ControlPointsCount { get { return 2; } }
        public IEnumerable<TVector> GetControlPoints() {
            yield return p0;
            yield return p1;
        }

        /// <summary>
        /// The left piece ends at t+overlap and the right piece starts at t−overlap, so the pieces
        /// share 2·overlap of parameter range. With t=0.5 and overlap=0.1, the left covers 0–0.6
        /// and the right covers 0.4–1.
        /// </summary>
        public Tuple<Bezier1<TVector>, Bezier1<TVector>> Subdivide(float t, float overlap) {
            TVector cleft = p0.Lerp(p1, t + overlap);
            TVector cright = p0.Lerp(p1, t - overlap);
            return new Tuple<Bezier1<TVector>, Bezier1<TVector>>(
                new Bezier1<TVector>(p0, cleft),
                new Bezier1<TVector>(cright, p1));
        }

        public override string ToString() {
            return p0 + " ; " + p1;
        }
    }
}
