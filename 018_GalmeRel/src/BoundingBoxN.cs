/*
 * Provides axis-aligned boxes over any vector type implementing IVector<T>, reading components by
 * index so one implementation serves every dimension count. The static class builds boxes from a
 * center and a size, or by folding points into a box through Combine. The struct holds a readonly
 * pair of corner vectors and answers containment, overlap and growth queries by looping over
 * components. Every operation returns a new box rather than changing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alpha;
using JetBrains.Annotations;
using GalmeRel.Shapes2;

namespace GalmeRel
{
    public static class BoundingBoxN
    {
        [Pure]
        public static BoundingBoxN<T> Inflate<T>(T center, float dimensions) where T : IVector<T>
        {
            // Builds a vector with every component equal to dimensions, which gives a cube of that
            // edge length.
            return Inflate(center, center.Make(Enumerable.Repeat(dimensions, center.Dimensions)));
        }

        [Pure]
        public static BoundingBoxN<T> Inflate<T>(T center, T dimensions) where T : IVector<T>
        {
            // The corners are center minus half the size and center plus half the size: center (1,
            // 1) with size (4, 2) gives minimum (-1, 0) and maximum (3, 2).
            T halfDimensions = dimensions.Scale(0.5f);
            T min = center.Add(halfDimensions.Scale(-1));
            T max = center.Add(halfDimensions);
            return new BoundingBoxN<T>(min, max);
        }

        [Pure]
        public static BoundingBoxN<T> FromPoints<T>(IEnumerable<T> points) where T : IVector<T>
        {
            // The first point becomes a zero-size box, and each later point widens it through
            // Combine(T).
            return points.Aggregate(a => new BoundingBoxN<T>(a, a), (a, b) => a.Combine(b));
        }

        [Pure]
        public static BoundingBoxN<T> FromPoints<T>(params T[] points) where T : IVector<T>
        {
            return points.Aggregate(a => new BoundingBoxN<T>(a, a), (a, b) => a.Combine(b));
        }
    }

    public struct BoundingBoxN<T> : IEquatable<BoundingBoxN<T>>
        where T : IVector<T>
    {
        public readonly T Maximum;

        public readonly T Minimum;

        /// <summary>
        /// Both corners pass through SortComponents, and the box stores its Min and Max results as
        /// Minimum and Maximum.
        /// </summary>
        public BoundingBoxN(T minimum, T maximum)
        {
            var range = minimum.SortComponents(maximum);
            this.Minimum = range.Min;
            this.Maximum = range.Max;
        }

        public bool IsNormalized
        {
            get
            {
                // True unless some axis has its minimum component above its maximum.
                return !Minimum.EnumerateComponents().Zip(Maximum.EnumerateComponents(), (min, max) => new { min, max }).Any(a => a.min > a.max);
            }
        }

        [Pure]
        public float Size()
        {
            // Multiplies the per-axis extents, giving area in 2D and volume in 3D: extents 2, 3
            // and 4 give 24. Any zero extent gives zero.
            return this.Maximum.Subtract(Minimum).EnumerateComponents().Aggregate(1f, (a, b) => a*b);
        }

        [Pure]
        public T GetDimensions()
        {
            return Maximum.Subtract(Minimum);
        }

        [Pure]
        public BoundingBoxN<T> Clone()
        {
            return new BoundingBoxN<T>(Minimum, Maximum);
        }

        [Pure]
        public BoundingBoxN<T> Combine(BoundingBoxN<T> other)
        {
            var minx = this.Minimum.SortComponents(other.Minimum);
            var maxx = this.Maximum.SortComponents(other.Maximum);
            return new BoundingBoxN<T>(minx.Min, maxx.Max);
        }

        [Pure]
        public BoundingBoxN<T> Combine(T other)
        {
            var min = this.Minimum.SortComponents(other).Min;
            var max = this.Maximum.SortComponents(other).Max;

            return new BoundingBoxN<T>(min, max);
        }

        /// <summary>
        /// Checks whether this BoundingBoxN lies fully withing the other
        /// </summary>

        [Pure]
        public bool IsSubBoxOf(BoundingBoxN<T> other)
        {
            // Bounds are inclusive: an equal minimum or maximum on an axis still counts as inside,
            // so a box is a sub-box of itself.
            for (int i = 0; i < this.Minimum.Dimensions; i++)
            {
                float min = Minimum[i];
                float otherMin = other.Minimum[i];
                if (min < otherMin)
                    return false;

                float max = Maximum[i];
                float otherMax = other.Maximum[i];
                if (max > otherMax)
                    return false;
            }
            return true;
        }

        [Pure]
        public float GetMaxExtent()
        {
            return Maximum.Subtract(Minimum).EnumerateComponents().Max();
        }

        [Pure]
        public T GetCenter()
        {
            return Minimum.Lerp(Maximum, 0.5f);
        }

        [Pure]
        private static bool Intersect1(float minA, float maxA, float minB, float maxB, float epsilon)
        {
            // Subtracts the start of the later interval from the end of the one that starts first;
            // epsilon lets a small gap count as contact. For [0, 1] against [1.05, 2] with epsilon
            // 0.1, the gap is 1 - 1.05 = -0.05, which is at least -0.1, so they intersect.
            if (minA < minB)
                return maxA - minB >= -epsilon;
            return maxB - minA >= -epsilon;
        }

        [Pure]
        private static Range<float> Intersect2(float minA, float maxA, float minB, float maxB)
        {
            // Pairs the later of the two starts with the end of the interval that starts first;
            // callers use it only after Intersect1 reports contact.
            if (minA < minB)
                return new Range<float>(minB, maxA);
            return new Range<float>(minA, maxB);
        }

        [Pure]
        private static float Overlap(float minA, float maxA, float minB, float maxB)
        {
            // Touching intervals overlap by zero. Nested intervals give the smaller length; for
            // example [0,10] against [2,3] gives 1.
            if (Intersect1(minA, maxA, minB, maxB, 0f))
            {
                return Math.Min(maxA, maxB) - Math.Max(minA, minB);
            }
            return 0f;
        }

        [Pure]
        public bool Intersects(BoundingBoxN<T> box, float epsilon)
        {
            // Every axis must overlap within epsilon, and the first separated axis ends the check.
            for (int i = 0; i < Minimum.Dimensions; i++)
            {
                float aMin = Minimum[i];
                float aMax = Maximum[i];
                float bMin = box.Minimum[i];
                float bMax = box.Maximum[i];

                // if no overlap on this axis return false
                if (!Intersect1(aMin, aMax, bMin, bMax, epsilon))
                    return false;
            }

            return true;
        }

        [Pure]
        public T CalculateIntersectionAvoidDirection(BoundingBoxN<T> staticBox)
        {
            // Builds a vector with one non-zero component, on the touching axis with the smallest
            // overlap, holding that overlap as a signed amount. Axes without contact are skipped,
            // and if no axis touches the result is all zero.
            float dist = float.PositiveInfinity;
            float[] dados = new float[this.Minimum.Dimensions];
            int idx = 0;

            for (int i = 0; i < this.Minimum.Dimensions; i++)
            {
                float aMin = Minimum[i];
                float aMax = Maximum[i];
                float bMin = staticBox.Minimum[i];
                float bMax = staticBox.Maximum[i];

                if (!Intersect1(aMin, aMax, bMin, bMax, 0f))
                    continue;

                var o1 = Intersect2(aMin, aMax, bMin, bMax);
                // The pair is swapped when this box starts before the static box on this axis,
                // which reverses the sign of the difference stored below.
                if (Minimum[i] < staticBox.Minimum[i])
                {
                    o1 = new Range<float>(o1.Max, o1.Min);
                }

                var d = Math.Abs(o1.Max - o1.Min);
                if (d < dist)
                {
                    dist = d;
                    // Clears the component kept for the previous best axis before recording the
                    // new one, so at most one component stays non-zero.
                    dados[idx] = 0f;
                    idx = i;
                    dados[i] = o1.Max - o1.Min;
                }
            }
            return Minimum.Make(dados);
        }

        [Pure]
        public bool TryGetIntersection(BoundingBoxN<T> other, out BoundingBoxN<T> result)
        {
            result = default(BoundingBoxN<T>);
            var other_dims = new Range<float>[Minimum.Dimensions];
            for (int i = 0; i < Minimum.Dimensions; i++)
            {
                float aMin = Minimum[i];
                float aMax = Maximum[i];
                float bMin = other.Minimum[i];
                float bMax = other.Maximum[i];
                var inter = new Range<float>(Math.Max(aMin, bMin), Math.Min(aMax, bMax));
                // An empty axis ends the search with result left at default. Equal bounds pass, so
                // boxes that only touch give a box of zero thickness on that axis.
                if (inter.Min > inter.Max)
                    return false;
                else
                    other_dims[i] = inter;
            }
            var min = Minimum.Make(other_dims.Select(a=>a.Min));
            var max = Minimum.Make(other_dims.Select(a=>a.Max));

            result = new BoundingBoxN<T>(min, max);
            return true;
        }

        [Pure]
        public float GetIntersectionSize(BoundingBoxN<T> box)
        {
            // Multiplies the per-axis overlaps, so boxes that are apart, or only touching, on any
            // axis give 0.
            float dst = 1f;
            for (int i = 0; i < Minimum.Dimensions; i++)
            {
                float aMin = Minimum[i];
                float aMax = Maximum[i];
                float bMin = box.Minimum[i];
                float bMax = box.Maximum[i];
                dst *= Overlap(aMin, aMax, bMin, bMax);
            }
            return dst;
        }

        [Pure]
        public float GetIntersectionMaxExtent(BoundingBoxN<T> box)
        {
            // Takes the largest overlap on any single axis without checking the other axes, so
            // boxes apart on one axis can still give a positive value from another.
            float dst = 0f;
            for (int i = 0; i < Minimum.Dimensions; i++)
            {
                float aMin = Minimum[i];
                float aMax = Maximum[i];
                float bMin = box.Minimum[i];
                float bMax = box.Maximum[i];
                float overlap = Overlap(aMin, aMax, bMin, bMax);
                if (overlap > dst)
                {
                    dst = overlap;
                }
            }
            return dst;
        }

        /// <summary>
        /// Returns an formated string with the minimum and maximum points
        /// </summary>
        /// <returns>Min and Max points</returns>
        [Pure]
        public override string ToString()
        {
            return $"Minimum: {Minimum}, Maximum: {Maximum}, IsNormalized: {IsNormalized}";
        }

        [Pure]
        public bool Contains(T point)
        {
            for (int i = 0; i < Minimum.Dimensions; i++)
            {
                // Inclusive on both bounds, so points on a face count as contained.
                if (point[i] < Minimum[i] || point[i] > Maximum[i])
                    return false;
            }
            return true;
        }

        [Pure]
        public BoundingBoxN<T> GrowBy(T sizeDelta)
        {
            // Each side moves outward by sizeDelta, so the extent on an axis grows by twice its
            // component; negative components shrink the box.
            var newMinimum = Minimum.Subtract(sizeDelta);
            var newMax = Maximum.Add(sizeDelta);

            return new BoundingBoxN<T>(newMinimum, newMax);
        }

        [Pure]
        public BoundingBoxN<T> GrowBy(float sizeDelta)
        {
            return GrowBy(Minimum.Make(Enumerable.Repeat(sizeDelta, Minimum.Dimensions)));
        }

        public override bool Equals(object value)
        {
            if (value == null) return false;
            // Requires an exact type match, so only another BoundingBoxN<T> of the same T can be
            // equal.
            if (value.GetType() != this.GetType()) return false;
            return Equals((BoundingBoxN<T>)value);
        }

        public bool Equals(BoundingBoxN<T> other)
        {
            return this.Minimum.Equals(other.Minimum) && this.Maximum.Equals(other.Maximum);
        }

        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hash = 17;
                // Folds the two corner hashes together with 17 and 23, in line with Equals
                // comparing both corners.
                hash = (hash * 23) + this.Minimum.GetHashCode();
                hash = (hash * 23) + this.Maximum.GetHashCode();
                return hash;
            }
        }
    }
}
