/*
 * Holds one editable segment of a sketched outline (a line, quadratic or cubic curve, or arc),
 * plus an optional link to the construction face it was copied from and that face's index. Writes
 * through Shape, StartPoint and EndPoint mark the face as modified. Endpoint and snap queries
 * branch on the concrete shape type and throw for types they do not handle. LightFaceCollection
 * keeps faces in order as a ring, so next and previous lookups wrap around, and it joins the face
 * shapes into one path to get area and bounds. Serialization keeps only the shape and two flags,
 * while deep cloning also keeps the original face reference and its index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Transform
{
    /// <summary>
    /// It stands for construction face, window or door.
    /// Used for light weight sketching
    /// </summary>
    [SerializableAttribute]
    public class LightFace : DeepCloneable, ISerializable
    {
        /// <summary>
        /// True if the Light face has been changed during the transformation
        /// </summary>
        private bool m_isModified;
        /// <summary>
        /// Geometry that every endpoint, length and snap query reads. Replacing it through the
        /// Shape property flags the face as modified.
        /// </summary>
        private Shape m_shape;
        private ConstructionFace m_originalFace;
        /// <summary>
        /// -1 means the face has no index in a parent construction. Only the face-based constructor
        /// sets a real index.
        /// </summary>
        private int m_originalFaceIndex = -1;
        /// <summary>
        /// Defaults to true. The face-based constructor copies it from the original face's surface
        /// instead.
        /// </summary>
        private bool m_canJoin = true;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="original"></param>
        /// <param name="index">Index of this face in original construction</param>
        public LightFace(ConstructionFace original, int index)
        {
            m_originalFace = original;
            m_originalFaceIndex = index;
            // Works on a copy, so sketching never changes the original face's shape. Assigning
            // through Shape sets IsModified, so a new face starts out modified.
            Shape = (original.Shape as ICloneableShape).Copy();

            // Reads OriginalFace, which was assigned two lines above, so this step must stay after
            // it.
            m_canJoin = OriginalFace.Surface.CanJoin;
        }

        /// <summary>
        /// After the chained constructor has copied the shape, this copies it again, applies m to
        /// the new copy and replaces the first copy with it, so only the transformed geometry is
        /// kept.
        /// </summary>
        public LightFace(ConstructionFace original, int index, AffineTransform m)
            : this(original, index)
        {
            ShapePart shape = (original.Shape as ICloneableShape).Copy() as ShapePart;

            shape.ApplyTransformation(m);
            Shape = (Shape)shape;
        }

        /// <summary>
        /// A face built from a bare shape has no original face, index -1 and CanJoin true, all from
        /// the field initialisers.
        /// </summary>
        public LightFace(Shape shape)
        {
            Shape = shape;
        }
        public LightFace(Point2D p1, Point2D p2)
            : this(new Line2D(p1, p2))
        { }

        public override string ToString()
        {
            return "LightFace; shape: " + Shape;
        }

        public bool IsModified
        {
            get { return m_isModified; }
            set { m_isModified = value; }
        }
        /// <summary>
        /// Shape of this face in post sketching geometry
        /// </summary>
        public Shape Shape
        {
            get { return m_shape; }
            set 
            { 
                m_shape = value;
                IsModified = true;
            }
        }
        public ConstructionFace OriginalFace { get { return m_originalFace; } }
        /// <summary>
        /// Any tools that changes original construction face but keeps original face instance
        /// should use this method to update originalFace information!
        /// </summary>
        /// <param name="face"></param>
        public void SetOriginalFace(ConstructionFace face) { m_originalFace = face; }
        /// <summary>
        /// Index of original face in parent construction
        /// </summary>
        public int OriginalIndex { get { return m_originalFaceIndex; } }
        /// <summary>
        /// Any tools that changes original ORDER of faces in construction
        /// must call this method
        /// </summary>
        /// <param name="index">New index</param>
        public void SetOriginalIndex(int index) { m_originalFaceIndex = index; }
        /// <summary>
        /// Clear original face index
        /// </summary>
        public void ClearOriginalIndex() { m_originalFaceIndex = -1; }

        public Point2D StartPoint
        {
            get
            {
                if (m_shape is ShapePart)
                    return (m_shape as ShapePart).GetP1();
                throw new NotImplementedException("Light face shape is not recognized");
            }
            set
            {
                // Reads the current start before writing, so a shape that is not a ShapePart
                // already throws here from the getter. Setting an equal point leaves IsModified
                // unchanged.
                if (value != StartPoint)
                    IsModified = true;

                if (m_shape is ShapePart)
                    (m_shape as ShapePart).SetP1(value);
                else
                    throw new NotImplementedException("Light face shape is not recognized");
            }
        }

        public Point2D EndPoint
        {
            get
            {
                if (m_shape is ShapePart)
                    return (m_shape as ShapePart).GetP2();
                throw new NotImplementedException("Light face shape is not recognized");
            }
            set
            {
                // Same order as StartPoint: compare with the current end first, then write the new
                // one.
                if (value != EndPoint)
                    IsModified = true;

                if (m_shape is ShapePart)
                    (m_shape as ShapePart).SetP2(value);
                else
                    throw new NotImplementedException("Light face shape is not recognized");
            }
        }

        /// <summary>
        /// This method gets one oriented straight or curved line at the beginning of shape.
        /// [The used shapes are: Line2D, QuadCurve2D and CubicCurve2D]
        /// </summary>
        /// <returns></returns>
        public Line2D GetSnapLineAtBeginning()
        {
            Line2D retValue;
            Line2D dummy;
            GetSnapLines(out retValue, out dummy);

            return retValue;
        }
        /// <summary>
        /// This method gets one oriented straight or curved line at the end of shape.
        /// [The used shapes are: Line2D, QuadCurve2D and CubicCurve2D]
        /// </summary>
        /// <returns></returns>
        public Line2D GetSnapLineAtEnd()
        {
            Line2D retValue;
            Line2D dummy;
            GetSnapLines(out dummy, out retValue);

            return retValue;
        }
        /// <summary>
        /// Each returned line ends at one endpoint of the shape and points out of it along the
        /// tangent there. For a line from (0,0) to (10,0), result1 runs (10,0)-&gt;(0,0) and
        /// result2 runs (0,0)-&gt;(10,0). For curves and arcs, each line starts at the control
        /// point next to that end.
        /// </summary>
        private void GetSnapLines(out Line2D result1, out Line2D result2)
        {
            result1 = null;
            result2 = null;

            Line2D lineSeg = Shape as Line2D;
            if (lineSeg != null)
            {
                result1 = new Line2D(lineSeg.GetP2(), lineSeg.GetP1());
                result2 = new Line2D(lineSeg.GetP1(), lineSeg.GetP2());
                return;
            }

            QuadCurve2D quadraticSeg = Shape as QuadCurve2D;
            if (quadraticSeg != null)
            {
                result1 = new Line2D(quadraticSeg.GetCtrlPt(), quadraticSeg.GetP1());
                result2 = new Line2D(quadraticSeg.GetCtrlPt(), quadraticSeg.GetP2());
                return;
            }

            CubicCurve2D cubicSeg = Shape as CubicCurve2D;
            if (cubicSeg != null)
            {
                result1 = new Line2D(cubicSeg.GetCtrlP1(), cubicSeg.GetP1());
                result2 = new Line2D(cubicSeg.GetCtrlP2(), cubicSeg.GetP2());
                return;
            }

            Arc2D arc = Shape as Arc2D;
            if (arc != null)
            {
                result1 = new Line2D(arc.GetFirstControlPoint(),arc.GetP1());
                result2 = new Line2D(arc.GetLastControlPoint(),arc.GetP2());
                return;
            }

            // Any other shape type has no snap lines.
            throw new NotImplementedException();
        }
        /// <summary>
        /// It does a deep copy of this light face
        /// </summary>
        /// <returns></returns>
        public LightFace Clone()
        {
            return DeepClone() as LightFace;
        }

        public double Length
        {
            // This is the straight distance between the endpoints, not the length along a curve.
            // For (0,0) to (3,4) it is 5, and LengthSqr is 25.
            get { return StartPoint.Distance(EndPoint); }
        }
        public double LengthSqr
        {
            get { return StartPoint.DistanceSqr(EndPoint); }
        }

        public Vector2D Direction
        {
            get
            {
                // Points from start to end with unit length, for example (0,0)->(3,4) gives
                // (0.6,0.8).
                Vector2D direction = new Vector2D(StartPoint, EndPoint);
                direction.Normalize();

                return direction;
            }
        }
        /// <summary>
        /// True if this light face can be joined with its neighbour faces.
        /// For example for extension curves this should be set to false, so 
        /// joining algorithm is different for those cases.
        /// </summary>
        public bool CanJoin { get { return m_canJoin; } set { m_canJoin = value; } }

        /// <summary>
        /// This method analyzes the shape and decides which type of snap line is best fit
        /// </summary>
        /// <param name="useP2"></param>
        /// <returns></returns>
        public Point2D GetSnapPoint(bool useP2)
        {
            // A line returns its own endpoint as chosen by useP2. A quadratic curve returns its
            // single control point for either end. A cubic returns one of its two control points
            // as chosen by useP2.
            Line2D line = Shape as Line2D;
            if (line != null)
            {
                if (!useP2)
                    return line.GetP1();
                else
                    return line.GetP2();
            }

            QuadCurve2D quadraticSeg = Shape as QuadCurve2D;
            if (quadraticSeg != null)
            {
                return quadraticSeg.GetCtrlPt();
            }

            CubicCurve2D cubical = Shape as CubicCurve2D;
            if (cubical != null)
            {
                if (!useP2)
                    return cubical.GetCtrlP2();
                else
                    return cubical.GetCtrlP1();
            }

            Arc2D arc = Shape as Arc2D;
            if (arc != null)
            {
                if (arc.IsEmpty() || arc.IsInfinite()) 
                    return Point2D.NaN;

                // work-around. GetP1() for Priteza.geom.shapes.Arc seems to return control point instead of arc start point
                PathIterator it = arc.GetPathIterator(null);
                double[] coord = new double[6];
                // Each CubicTo segment of the arc's path overwrites start with that segment's
                // second control point, so without useP2 the last segment's point is returned.
                // With useP2 the first CubicTo returns its first control point at once.
                Point2D start = Point2D.NaN;
                while(!it.IsDone())
                {
                    if(it.CurrentSegment(coord) == PathIteratorSeg.CubicTo)
                    {
                        start = new Point2D(coord[2], coord[3]);
                        if(useP2)
                            return new Point2D(coord[0],coord[1]);
                    }
                    it.Next();
                }

                // Still NaN means the path held no cubic segment.
                if (start.IsNaN())
                    throw new InternalError("Wrong Arc used");

                return start;
            }

            throw new NotImplementedException();
        }
        /// <summary>
        /// It must be like cut transform on entire shape by a vector
        /// </summary>
        /// <param name="vector"></param>
        public void MoveFace(Vector2D vector)
        {
            // We use ShapePart interface, so only 1 method could be used
            if (!(Shape is ShapePart))
                throw new NotImplementedException("Unknown shape is used which doesn't support ShapePart interface");

            (Shape as ShapePart).MoveToVector(vector);
        }

        /// <summary>
        /// Distance from this face to given point
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public double GetDistanceFromPoint(Point2D point)
        {
            // Measures to the actual shape, curves included, not to its endpoint chord.
            return Shape.GetDistanceFromPoint(point);
        }


        /// <summary>
        /// Only the shape and the two flags are read back. The original face stays null and the
        /// index stays -1 from the initialiser, so a deserialized face is unlinked until
        /// SetOriginalFace and SetOriginalIndex are called.
        /// </summary>
        protected LightFace(SerializationInfo info, StreamingContext context) 
        {
            SerializationInfoEx si = new SerializationInfoEx(info); 
            m_canJoin = si.GetValue("m_canJoin", m_canJoin);
            m_isModified = si.GetValue("m_isModified", m_isModified);
            m_shape = si.GetValue("m_shape", m_shape);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        { 
            // Keys must match the names read in the deserialization constructor.
            info.AddValue("m_canJoin", m_canJoin); 
            info.AddValue("m_isModified", m_isModified); 
            info.AddValue("m_shape", m_shape);
        }
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new LightFace(this, mapDict);
        }

        protected LightFace(LightFace original, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(original, mapDict)
        {
            m_canJoin = original.m_canJoin;
            m_isModified = original.m_isModified;
            // The shape is copied so the clone can be edited independently. The result is null
            // when the shape is not an ICloneableShape. The original face reference is shared, not
            // copied.
            m_shape = (original.m_shape as ICloneableShape)?.Copy();
            m_originalFace = original.m_originalFace;
            m_originalFaceIndex = original.m_originalFaceIndex;
        }
    }

    /// <summary>
    /// Ordered faces of an outline. Next and previous lookups treat the list as a ring.
    /// </summary>
    [SerializableAttribute]
    public class LightFaceCollection : System.Collections.Generic.List<LightFace>
    {
        public LightFaceCollection()
        {
        }

        /// <summary>
        /// Returns null on an empty list instead of throwing.
        /// </summary>
        public LightFace Last
        {
            get
            {
                if (Count == 0)
                    return null;
                else
                    return this[Count - 1];
            }
        }

        public LightFaceCollection(Line2DCollection lines)
        {
            if (lines == null)
                throw new ArgumentNullException("lines");

            foreach (Line2D line in lines)
            {
                Add(new LightFace(line));
            }
        }

        public LightFaceCollection Clone()
        {
            LightFaceCollection result = new LightFaceCollection();
            // The new list holds the same LightFace instances, so an edit to a face shows in both
            // lists.
            result.AddRange(this);

            return result;
        }

        public LightFace GetNextFace(LightFace value)
        {
            // With Count 4, the face at index 3 gives 4, which wraps to index 0.
            int result = IndexOf(value) + 1;
            if (result >= Count)
                result -= Count;

            return this[result];
        }

        public LightFace GetPrevFace(LightFace value)
        {
            int thatIndex = IndexOf(value);

            int result;
            // The first face's predecessor is the last face.
            if (thatIndex == 0)
                result = Count - 1;
            else
                result = thatIndex - 1;

            if (result < 0)
                result += Count;

            return this[result];
        }

        public LightFace GetPrevFace(int index)
        {
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException("index");

            // Same wrap as the face-based overload, after the index has been range checked.
            int result = index == 0 ? Count - 1 : index - 1;
            if (result < 0)
                result += Count;

            return this[result];
        }

        public int SearchFaceIndex(LightFace face)
        {
            for (int i=0; i < Count; i++)
            {
                double distStart = this[i].StartPoint.DistanceSqr(face.StartPoint);
                double distEnd = this[i].EndPoint.DistanceSqr(face.EndPoint);

                // Both ends must lie within distance 1 (squared distance below 1.0), in the same
                // orientation. The first matching face wins.
                if (distStart < 1.0 && distEnd < 1.0)
                    return i;
            }

            return -1;
        }

        public double CalculateArea()
        {
            if (Count == 0) 
                return 0;

            GeneralPath path = new GeneralPath();
            foreach(LightFace face in this)
            {
                // Connecting each shape to the previous one makes the faces one continuous
                // outline, which Area then fills.
                path.Append(face.Shape, true);
            }
            Area area = new Area(path);

            return area.CalculateArea();
        }

        public Area GetArea()
        {
            // Builds the same joined path as CalculateArea but returns the Area itself.
            GeneralPath path = new GeneralPath();
            foreach (LightFace face in this)
            {
                path.Append(face.Shape, true);
            }

            return new Area(path);
        }

        public void RemoveLast()
        {
            if (Count == 0)
                return;

            RemoveAt(Count - 1);
        }

        public Rectangle2D GetBounds()
        {
            GeneralPath path = new GeneralPath();
            foreach (LightFace face in this)
            {
                // Faces are appended as separate pieces, and the path's bounds cover all of them.
                path.Append(face.Shape, false);
            }

            return path.GetBounds();
        }

        public int GetFaceIndex(LightFace face)
        {
            if(face == null) 
                return -1;

            // A zero-length face is never matched.
            if (face.LengthSqr == 0)
                return -1;

            for (int i = 0; i < Count; i++)
            {
                // Endpoints must be exactly equal, unlike the distance tolerance in
                // SearchFaceIndex.
                if (this[i].StartPoint == face.StartPoint && this[i].EndPoint == face.EndPoint)
                    return i;
            }

            return -1;
        }
    }
}
