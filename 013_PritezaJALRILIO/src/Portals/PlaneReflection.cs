/*
 * Describes planar mirror surfaces and groups them by shared reflection plane. The helper picks a
 * plane from a triangle mesh by keeping the triangle with the largest area. It either takes that
 * triangle's face normal, turned to agree with a supplied vertex normal, or uses a given direction
 * as the normal. Mirrors whose planes nearly match go into one set, which keeps the reflection
 * matrix built from its first plane and can merge its members' bounds. The collection searches
 * sets in creation order and starts a new set when none matches.
 */
using System;
using System.Collections.ObjectModel;
using GalmeRel;

namespace Priteza.JALRILIO.Portals
{
    /// <summary>
    /// Being a struct, a mirror is copied when added to a set, so later changes to the caller's
    /// copy do not reach the set.
    /// </summary>
    public struct PlaneReflection
    {
        public float Reflectivity { get; set; }
        public float Glossiness { get; set; }
        public Plane ReflectionPlane { get; set; }
        public BoundingBoxN<Float3> BoundingBox { get; set; }
        public BoundingSphere BoundingSphere { get; set; }

        // Физ. поверхность, для которой сгенерировано зеркало
        public string AssociatedSceneEntityName { get; set; }
        /// <summary>
        /// Compared in AddMirror, where mirrors with equal values may merge with a set under the
        /// wider distance limit.
        /// </summary>
        public int LinkedObjectID { get; set; }
    }

    /// <summary>
    /// The overloads differ only in index width and in whether a fixed direction is given; each
    /// pair repeats the same selection code.
    /// </summary>
    public static class PlaneReflectionHelper
    {
        /// <summary>
        /// Keeps the triangle with the largest area among consecutive index triples and returns a
        /// plane through its first corner with its face normal. On equal areas the later triangle
        /// wins because the test is &gt;=. With fewer than three indices no triangle is tested, and
        /// the plane is built from a zero point and a zero normal.
        /// </summary>
        public static Plane CalculateReflectionPlane(Float3[] points, ushort[] indices, Float3[] normals)
        {
            Float3 reflectionPlanePoint = Float3.Zero;
            Float3 reflectionPlaneNormal = Float3.Zero;
            double highestArea = 0f; //Heron's formula

            // Without an index list the points are read as a plain triangle list: points 0, 1, 2
            // form the first triangle, and 3, 4, 5 the second.
            if (indices == null)
            {
                indices = new ushort[Math.Min(points.Length, ushort.MaxValue)];
                // The implied index list holds at most 65535 points, as its indices are ushort.
                for (int i = 0; i < indices.Length; ++i)
                {
                    indices[i] = (ushort)i;
                }
            }

            // One or two trailing indices that do not make a full triangle are ignored.
            for (int i = 0; i + 2 < indices.Length; i += 3)
            {
                //Площадь треуг. Формула Герона
                Float3 p0 = points[indices[i]];
                Float3 p1 = points[indices[i + 1]];
                Float3 p2 = points[indices[i + 2]];

                double a = Math.Sqrt((p0.X - p1.X) * (p0.X - p1.X) + (p0.Y - p1.Y) * (p0.Y - p1.Y) + (p0.Z - p1.Z) * (p0.Z - p1.Z));
                double b = Math.Sqrt((p0.X - p2.X) * (p0.X - p2.X) + (p0.Y - p2.Y) * (p0.Y - p2.Y) + (p0.Z - p2.Z) * (p0.Z - p2.Z));
                double c = Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y) + (p2.Z - p1.Z) * (p2.Z - p1.Z));
                double p = (a + b + c) * 0.5;

                // Squared area from Heron's formula; skipping the square root keeps the order
                // between triangles. For sides 3, 4 and 5, p is 6 and the value is 6·3·2·1 = 36,
                // the square of area 6.
                double area = p * (p - a) * (p - b) * (p - c);

                // Since highestArea starts at 0, the first triangle is taken even if its area is
                // zero.
                if (area >= highestArea)
                {
                    highestArea = area;

                    Float3 side1 = p1 - p0;
                    Float3 side2 = p2 - p0;
                    // The direction follows the winding p0, p1, p2 by the cross product of the two
                    // edges from p0.
                    Float3 newNormal = Float3.Cross(side1, side2).Normalize();

                    if (normals != null)
                    {
                        // The stored normal at the triangle's first corner decides the side: the
                        // face normal is flipped when the two point away from each other.
                        float dotProduct = Float3.Dot(newNormal, normals[indices[i]]);
                        if (dotProduct < 0)
                        {
                            newNormal *= -1;
                        }
                    }

                    reflectionPlanePoint = p0;
                    reflectionPlaneNormal = newNormal;
                }
            }

            return new Plane(reflectionPlanePoint, reflectionPlaneNormal);
        }

        public static Plane CalculateReflectionPlane(Float3[] points, int[] indices, Float3[] normals)
        {
            Float3 reflectionPlanePoint = Float3.Zero;
            Float3 reflectionPlaneNormal = Float3.Zero;
            double highestArea = 0f; //Heron's formula

            if (indices == null)
            {
                // Unlike the ushort overload, the implied list covers every point, since int
                // indices have no 65535 cap.
                indices = new int[points.Length];
                for (int i = 0; i < points.Length; ++i)
                {
                    indices[i] = i;
                }
            }

            for (int i = 0; i + 2 < indices.Length; i += 3)
            {
                //Площадь треуг. Формула Герона
                Float3 p0 = points[indices[i]];
                Float3 p1 = points[indices[i + 1]];
                Float3 p2 = points[indices[i + 2]];

                double a = Math.Sqrt((p0.X - p1.X) * (p0.X - p1.X) + (p0.Y - p1.Y) * (p0.Y - p1.Y) + (p0.Z - p1.Z) * (p0.Z - p1.Z));
                double b = Math.Sqrt((p0.X - p2.X) * (p0.X - p2.X) + (p0.Y - p2.Y) * (p0.Y - p2.Y) + (p0.Z - p2.Z) * (p0.Z - p2.Z));
                double c = Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y) + (p2.Z - p1.Z) * (p2.Z - p1.Z));
                double p = (a + b + c) * 0.5;

                double area = p * (p - a) * (p - b) * (p - c);

                if (area >= highestArea)
                {
                    highestArea = area;

                    Float3 side1 = p1 - p0;
                    Float3 side2 = p2 - p0;
                    Float3 newNormal = Float3.Cross(side1, side2).Normalize();

                    if(normals != null)
                    {
                        float dotProduct = Float3.Dot(newNormal, normals[indices[i]]);
                        if (dotProduct < 0)
                        {
                            newNormal *= -1;
                        }
                    }

                    reflectionPlanePoint = p0;
                    reflectionPlaneNormal = newNormal;
                }
            }

            return new Plane(reflectionPlanePoint, reflectionPlaneNormal);
        }

        /// <summary>
        /// Uses reflectionDirection as the plane normal and only chooses the point. A triangle at
        /// least as large as the best so far replaces it when it is larger by more than 0.001 or
        /// faces closer to the direction.
        /// </summary>
        public static Plane CalculateReflectionPlane(Float3[] points, ushort[] indices, Float3[] normals, Float3 reflectionDirection)
        {
            Float3 reflectionPlanePoint = Float3.Zero;
            double highestArea = 0f; //Heron's formula
            float dotProduct = -1f;

            if (indices == null)
            {
                indices = new ushort[Math.Min(points.Length, ushort.MaxValue)];
                for (int i = 0; i < indices.Length; ++i)
                {
                    indices[i] = (ushort)i;
                }
            }

            for (int i = 0; i + 2 < indices.Length; i += 3)
            {
                //Площадь треуг. Формула Герона
                Float3 p0 = points[indices[i]];
                Float3 p1 = points[indices[i + 1]];
                Float3 p2 = points[indices[i + 2]];

                double a = Math.Sqrt((p0.X - p1.X) * (p0.X - p1.X) + (p0.Y - p1.Y) * (p0.Y - p1.Y) + (p0.Z - p1.Z) * (p0.Z - p1.Z));
                double b = Math.Sqrt((p0.X - p2.X) * (p0.X - p2.X) + (p0.Y - p2.Y) * (p0.Y - p2.Y) + (p0.Z - p2.Z) * (p0.Z - p2.Z));
                double c = Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y) + (p2.Z - p1.Z) * (p2.Z - p1.Z));
                double p = (a + b + c) * 0.5;

                double area = p * (p - a) * (p - b) * (p - c);

                if (area >= highestArea)
                {
                    Float3 side1 = p1 - p0;
                    Float3 side2 = p2 - p0;
                    Float3 newNormal = Float3.Cross(side1, side2).Normalize();

                    float newDotProduct = Float3.Dot(reflectionDirection, newNormal);

                    // Example with equal squared areas of 16: a first triangle with dot 0.5 is
                    // taken. A second with dot 0.9 has zero area gain but a higher dot, so it
                    // replaces the first. A third with dot 0.2 does not. A gain in area above
                    // 0.001 wins whatever the dot.
                    if (area - highestArea > 0.001f || newDotProduct > dotProduct)
                    {
                        highestArea = area;
                        dotProduct = newDotProduct;

                        reflectionPlanePoint = p0;
                    }
                }
            }

            // The chosen triangle supplies only its first corner; the normal is the given
            // direction, not the face normal.
            return new Plane(reflectionPlanePoint, reflectionDirection);
        }

        public static Plane CalculateReflectionPlane(Float3[] points, int[] indices, Float3[] normals, Float3 reflectionDirection)
        {
            Float3 reflectionPlanePoint = Float3.Zero;
            double highestArea = 0f; //Heron's formula
            float dotProduct = -1f;

            if (indices == null)
            {
                indices = new int[points.Length];
                for (int i = 0; i < points.Length; ++i)
                {
                    indices[i] = i;
                }
            }

            for (int i = 0; i + 2 < indices.Length; i += 3)
            {
                //Площадь треуг. Формула Герона
                Float3 p0 = points[indices[i]];
                Float3 p1 = points[indices[i + 1]];
                Float3 p2 = points[indices[i + 2]];

                double a = Math.Sqrt((p0.X - p1.X) * (p0.X - p1.X) + (p0.Y - p1.Y) * (p0.Y - p1.Y) + (p0.Z - p1.Z) * (p0.Z - p1.Z));
                double b = Math.Sqrt((p0.X - p2.X) * (p0.X - p2.X) + (p0.Y - p2.Y) * (p0.Y - p2.Y) + (p0.Z - p2.Z) * (p0.Z - p2.Z));
                double c = Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y) + (p2.Z - p1.Z) * (p2.Z - p1.Z));
                double p = (a + b + c) * 0.5;

                double area = p * (p - a) * (p - b) * (p - c);

                if (area >= highestArea)
                {
                    Float3 side1 = p1 - p0;
                    Float3 side2 = p2 - p0;
                    Float3 newNormal = Float3.Cross(side1, side2).Normalize();

                    float newDotProduct = Float3.Dot(reflectionDirection, newNormal);

                    if (area - highestArea > 0.001f || newDotProduct > dotProduct)
                    {
                        highestArea = area;
                        dotProduct = newDotProduct;

                        reflectionPlanePoint = p0;
                    }
                }
            }

            return new Plane(reflectionPlanePoint, reflectionDirection);
        }
    }

    /// <summary>
    /// The plane and mirror matrix are fixed at construction from the first mirror and do not
    /// change as more mirrors are added.
    /// </summary>
    public class PlaneReflectionSet : Collection<PlaneReflection>
    {
        public Plane ReflectionPlane { get; private set; }
        public Float4x4 MirrorMatrix { get; private set; }
        public int LinkedObjectID { get; set; }

        public PlaneReflectionSet(Plane reflectionPlane, int linkedObjectID)
        {
            ReflectionPlane = reflectionPlane;
            MirrorMatrix = CalculateMirrorMatrix(reflectionPlane);
            LinkedObjectID = linkedObjectID;
        }

        /// <summary>
        /// Union of all member boxes via Combine; an empty set returns the default box.
        /// </summary>
        public BoundingBoxN<Float3> CalculateBoundingBox()
        {
            if (Count > 0)
            {
                var bbox = Items[0].BoundingBox;

                for (int i = 1; i < Count; ++i)
                    bbox = bbox.Combine(Items[i].BoundingBox);

                return bbox;
            }
            else return default;
        }

        /// <summary>
        /// Merges every member sphere in order; an empty set returns the default sphere.
        /// </summary>
        public BoundingSphere CalculateBoundingSphere()
        {
            if (Count > 0)
            {
                var bsphere = Items[0].BoundingSphere;

                for (int i = 1; i < Count; ++i)
                    bsphere = BoundingSphere.Merge(bsphere, Items[i].BoundingSphere);

                return bsphere;
            }
            else return default;
        }

        // The matrix must transpose after that. For DirectX only.
        static Float4x4 CalculateMirrorMatrix(Plane plane)
        {
            // The entries compute p' = p - 2(n·p + D)n for a unit normal, with the point as a row
            // vector on the left and the translation in the fourth row. For normal (0,1,0) and D =
            // -2, the diagonal is 1, -1, 1, 1 and M42 is 4, so y = 5 maps to -1, mirrored across y
            // = 2.
            Float4x4 result = new Float4x4();

            double d = plane.D;

            result.M11 = 1 - 2 * plane.Normal.X * plane.Normal.X;
            result.M21 = -2 * plane.Normal.X * plane.Normal.Y;
            result.M31 = -2 * plane.Normal.X * plane.Normal.Z;
            result.M41 = (float)(-2 * d * plane.Normal.X);

            result.M12 = -2 * plane.Normal.Y * plane.Normal.X;
            result.M22 = 1 - 2 * plane.Normal.Y * plane.Normal.Y;
            result.M32 = -2 * plane.Normal.Y * plane.Normal.Z;
            result.M42 = (float)(-2 * d * plane.Normal.Y);

            result.M13 = -2 * plane.Normal.Z * plane.Normal.X;
            result.M23 = -2 * plane.Normal.Z * plane.Normal.Y;
            result.M33 = 1 - 2 * plane.Normal.Z * plane.Normal.Z;
            result.M43 = (float)(-2 * d * plane.Normal.Z);

            result.M14 = 0;
            result.M24 = 0;
            result.M34 = 0;
            result.M44 = 1;

            return result;
        }
    }

    public class PlaneReflectionSetsCollection : System.Collections.Generic.IEnumerable<PlaneReflectionSet>
    {
        /// <summary>
        /// Per-component tolerance on normals, used by both plane comparisons.
        /// </summary>
        const float PLANE_NORMAL_EPSILON = 0.001f;
        /// <summary>
        /// Largest difference in D for mirrors of different objects; default 1.
        /// </summary>
        private float PlaneMergeDistance = 1f;
        /// <summary>
        /// Wider limit on D for mirrors of the same linked object; default 10.
        /// </summary>
        private float PlaneMargeObjectDistance = 10f;

        readonly System.Collections.Generic.List<PlaneReflectionSet> m_items = new System.Collections.Generic.List<PlaneReflectionSet>();

        /// <summary>
        /// A zero argument keeps the default for that limit; any other value replaces it, and a
        /// negative one makes that test never pass.
        /// </summary>
        public PlaneReflectionSetsCollection(float mergeDistance, float mergeObjectDistance)
        {
            if (mergeDistance != 0f) PlaneMergeDistance = mergeDistance;
            if (mergeObjectDistance != 0f) PlaneMargeObjectDistance = mergeObjectDistance;
        }

        public int Count => m_items.Count;

        public PlaneReflectionSet this[int index] => m_items[index];

        /// <summary>
        /// Adds the mirror to the first matching set and returns that set's index, or creates a set
        /// from the mirror's own plane and ID and returns the new last index. Matching compares
        /// against each set's founding plane only. With defaults, a D gap of 5 joins only for equal
        /// linked IDs, while a gap of 0.5 joins whatever the IDs, if each normal component is
        /// within 0.001.
        /// </summary>
        public int AddMirror(PlaneReflection planeMirror)
        {
            PlaneReflectionSet mirrorSet = null;
            int index = 0;
            for (; index < m_items.Count; index++)
            {
                PlaneReflectionSet set = m_items[index];
                // Either test matching stops the search at this set, so a mirror never reaches
                // later sets once one fits.
                if (planeMirror.LinkedObjectID == set.LinkedObjectID && ArePlanesAlmostEqualsForSameObject(planeMirror.ReflectionPlane, set.ReflectionPlane))
                {
                    mirrorSet = set;
                    break;
                }
                if (ArePlanesAlmostEquals(planeMirror.ReflectionPlane, set.ReflectionPlane))
                {
                    mirrorSet = set;
                    break;
                }
            }

            if (mirrorSet == null)
            {
                mirrorSet = new PlaneReflectionSet(planeMirror.ReflectionPlane, planeMirror.LinkedObjectID);
                m_items.Add(mirrorSet);
                // Sets are only appended, so indices returned earlier stay valid.
                index = m_items.Count - 1;
            }

            mirrorSet.Add(planeMirror);

            return index;
        }

        /// <summary>
        /// Normals pointing opposite ways never match, since each component must agree within the
        /// epsilon.
        /// </summary>
        private bool ArePlanesAlmostEquals(Plane p1, Plane p2)
        {
            return 
                Math.Abs(p1.D - p2.D) <= PlaneMergeDistance &&
                Math.Abs(p1.Normal.X - p2.Normal.X) <= PLANE_NORMAL_EPSILON &&
                Math.Abs(p1.Normal.Y - p2.Normal.Y) <= PLANE_NORMAL_EPSILON &&
                Math.Abs(p1.Normal.Z - p2.Normal.Z) <= PLANE_NORMAL_EPSILON;
        }

        private bool ArePlanesAlmostEqualsForSameObject(Plane p1, Plane p2)
        {
            return 
                Math.Abs(p1.D - p2.D) <= PlaneMargeObjectDistance &&
                Math.Abs(p1.Normal.X - p2.Normal.X) <= PLANE_NORMAL_EPSILON &&
                Math.Abs(p1.Normal.Y - p2.Normal.Y) <= PLANE_NORMAL_EPSILON &&
                Math.Abs(p1.Normal.Z - p2.Normal.Z) <= PLANE_NORMAL_EPSILON;
        }

        #region IEnumerable<PlaneReflectionSet> Members

        public System.Collections.Generic.IEnumerator<PlaneReflectionSet> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
