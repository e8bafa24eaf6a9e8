/*
 * Holds a planar region as a list of curves and supports Boolean operations, containment tests,
 * transforms and file persistence. Any non-Area shape is converted by walking its path iterator
 * into move, line, quad and cubic curves, which a winding-rule AreaOp then resolves; an Area
 * source shares its curve list instead. Add, Subtract, Intersect and ExclusiveOr replace the list
 * with an AreaOp result, and retry on copies linearized at flatness 1.0 when the exact calculation
 * throws. A bounding rectangle is computed lazily and cached, and methods that replace the curves
 * clear it. AreaIterator turns the curves back into path segments for transforms, flattening and
 * output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes.Tools;
using System.IO;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Represents an arbitrary area. The area can be approximated with plane figures through another constructor.
    /// </summary>
    [Serializable()]
    public class Area : DeepCloneable, Shape, ICloneableShape, ISerializable
    {

        /// <summary>
        /// The curve list that defines the region. Most operations assign a new list rather than
        /// editing this one; the default constructor points it at the shared EmptyCurves instance.
        /// </summary>
        public List<Curve> curves;
        /// <summary>
        /// Built on demand by GetCachedBounds. Null means it must be rebuilt, and methods that
        /// replace curves set it back to null.
        /// </summary>
        private Rectangle2D cachedBounds;

        /// <summary>
        /// One list instance is shared by every area made with the default constructor and is also
        /// handed out by GetEmptyCurves, so adding to it would change all of those areas.
        /// </summary>
        private static readonly List<Curve> EmptyCurves = new List<Curve>();

        /// <returns>
        /// Returns the Area's debugging representation.
        /// </returns>
        public override string ToString()
        {
            // Goes through GetBounds, so calling ToString also fills the bounds cache.
            return "Area; Bounds: " + GetBounds();
        }

        /// <summary>
        /// Gets an empty <code>Area</code> object.
        /// </summary>
        public static Area Empty
        {
            // Each access returns a new Area, but its curve list is the shared EmptyCurves.
            get { return new Area(); }
        }

        /// <summary>
        /// Works on a clone of area1, so neither argument changes. It returns true only when the
        /// computed area of the intersection exceeds 1000, so overlaps at or below that value count
        /// as no intersection.
        /// </summary>
        public static bool Intersects(Area area1, Area area2)
        {
            if (area1 == null)
            {
                throw new ArgumentNullException("area1");
            }
            if (area2 == null)
            {
                throw new ArgumentNullException("area2");
            }

            Area rectangleArea = area1.Clone();
            rectangleArea.Intersect(area2);
            return rectangleArea.CalculateArea() > 1000;
        }

        /// <summary>
        /// Measures the outline after flattening it with flatness 1, instead of using the cached
        /// curve bounds.
        /// </summary>
        public Rectangle2D GetLinearizedBounds()
        {
            GeneralPath path = new GeneralPath();

            path.Append(GetPathIterator(null, 1), false);
            return path.GetBounds2D();
        }

        /// <summary>
        /// Counts the curves of type Order0; GetRingsNumber counts the same thing for a given area.
        /// </summary>
        public int GetMoveToQuantity()
        {
            return curves.OfType<Order0>().Count();
        }

        /// <summary>
        /// Shifts the area so the minimum corner of its bounds lands on the origin. For bounds
        /// starting at (5, -3), the translation is (-5, 3).
        /// </summary>
        public void Normalize()
        {
            Rectangle2D outsideBounds = GetBounds();
            Transform(AffineTransform.GetTranslateInstance(-outsideBounds.MinX, -outsideBounds.MinY));
        }

        /// <summary>
        /// Returns the shared instance itself, not a new list.
        /// </summary>
        public static List<Curve> GetEmptyCurves()
        {
            return EmptyCurves;
        }

        /// <summary>
        /// Creates an empty area.
        /// </summary>
        public Area()
        {
            // No calculation runs here; the area keeps the shared empty list until an operation
            // assigns a new one.
            curves = EmptyCurves;
        }

        /// <summary>
        /// A constructor from a rectangle.
        /// </summary>
        public Area(double x, double y, double width, double height)
            : this(new Rectangle2D(x, y, width, height))
        {
        }

        /// <summary>
        /// Fills curves from the shape and returns the AreaOp that still has to run over them, or
        /// null when nothing needs calculating.
        /// </summary>
        private AreaOp ProcessShape(Shape shape)
        {
            // An Area's curves are already processed, so they are taken over by reference and no
            // operation is returned.
            if (shape is Area)
            {
                curves = ((Area)shape).curves;
                return null;
            }
            else
            {
                // For any other shape, its path is replayed into a fresh list while tracking the
                // current point and the start of the current subpath.
                curves = new List<Curve>();
                // fill curves with PathIterator of shape
                PathIterator pathIt = shape.GetPathIterator(null);
                PathIteratorWindRule windRule = pathIt.GetWindingRule();
                double[] coords = new double[6 * 4 - 1];
                double movx = 0;
                double movy = 0;
                double curx = 0;
                double cury = 0;
                while (!pathIt.IsDone())
                {
                    switch (pathIt.CurrentSegment(coords))
                    {
                        case PathIteratorSeg.MoveTo:
                            {
                                // Before a new subpath starts, a line back to the previous move
                                // point closes the one before it. On the first MoveTo both points
                                // are still (0, 0), which gives a zero-length line.
                                Curve.InsertLine(curves, curx, cury, movx, movy);
                                curx = movx = coords[0];
                                cury = movy = coords[1];
                                Curve.InsertMove(curves, movx, movy);

                            }
                            break;
                        case PathIteratorSeg.LineTo:
                            // The end point of each segment becomes the new current point.
                            double tmpx = coords[0];
                            double tmpy = coords[1];
                            Curve.InsertLine(curves, curx, cury, tmpx, tmpy);
                            curx = tmpx;
                            cury = tmpy;
                            break;
                        case PathIteratorSeg.QuadTo:
                            // A quadratic ends at coords[2], coords[3]; a cubic ends at coords[4],
                            // coords[5].
                            tmpx = coords[2];
                            tmpy = coords[3];
                            Curve.InsertQuad(curves, curx, cury, coords);
                            curx = tmpx;
                            cury = tmpy;
                            break;
                        case PathIteratorSeg.CubicTo:
                            tmpx = coords[4];
                            tmpy = coords[5];
                            Curve.InsertCubic(curves, curx, cury, coords);
                            curx = tmpx;
                            cury = tmpy;
                            break;
                        case PathIteratorSeg.Close:
                            // Close draws back to the subpath start and moves the current point
                            // there, so a later MoveTo or the final insert adds only a zero-length
                            // line.
                            Curve.InsertLine(curves, curx, cury, movx, movy);
                            curx = movx;
                            cury = movy;
                            break;
                    }
                    pathIt.Next();
                }
                // Closes the last subpath, because the source path is not required to end with a
                // Close segment.
                Curve.InsertLine(curves, curx, cury, movx, movy);
                AreaOp operation;
                // The winding rule of the source path decides how overlapping loops resolve:
                // even-odd or non-zero.
                if (windRule == PathIteratorWindRule.EvenOdd)
                {
                    operation = new AreaOp.EOWindOp();
                }
                else
                {
                    operation = new AreaOp.NZWindOp();
                }
                return operation;
            }
        }

        /// <summary>
        /// A constructor using shape.
        /// </summary>
        public Area(Shape s)
        {
            // An Area source returns null here and keeps the curve list it was given, unchanged.
            AreaOp operation = ProcessShape(s);
            if (operation == null)
            {
                return;
            }
            try
            {
                // Resolves the raw curves against an empty second operand, which applies the
                // chosen winding rule.
                curves = operation.Calculate(curves, EmptyCurves);
            }
            catch
            {
                // If that throws, the raw curves are flattened at flatness 1.0 and run through a
                // subtraction with an empty right side instead.
                curves = new AreaOp.SubOp().Calculate(GetLinearizedArea(this, 1.0).curves, new Area().curves);
            }
        }

        /// <summary>
        /// Builds the area from a copy of the shape's outline flattened at the given flatness.
        /// </summary>
        public Area(Shape s, double flatness)
            : this(LinearizeShape(s, flatness))
        {
        }

        private static Shape LinearizeShape(Shape shape, double flatness)
        {
            GeneralPath path = new GeneralPath();
            path.Append(shape.GetPathIterator(null, flatness), false);
            return path;
        }


        /// <summary>
        /// Delegates to RingTools. Intersects, IntersectsArea and Compare all compare this value
        /// against a threshold or return it.
        /// </summary>
        public double CalculateArea()
        {
            return RingTools.CalculateShapeArea(this);
        }

        /// <summary>
        /// Adds a given <code>Shape</code>.
        /// </summary>
        /// <param name="shape">The shape to add.</param>
        public void Add(Shape shape)
        {
            // Converts the shape through the Area(Shape) constructor first, including its
            // winding-rule pass.
            Add(new Area(shape));
        }

        /// <summary>
        /// Adds a given <code>Area</code>.
        /// </summary>
        /// <param name="rhs">The area to add.</param>
        public void Add(Area rhs)
        {
            try
            {
                // The exact operation runs first. If it throws, both operands are flattened at
                // flatness 1.0 and combined again.
                curves = new AreaOp.AddOp().Calculate(curves, rhs.curves);
                InvalidateBounds();
            }
            catch
            {
                // If the second attempt throws too, the exception is swallowed and curves stay as
                // before. Bounds are cleared only after an assignment succeeds.
                try
                {
                    curves = new AreaOp.AddOp().Calculate(GetLinearizedArea(this, 1.0).curves,
                        GetLinearizedArea(rhs, 1.0).curves);
                    InvalidateBounds();
                }
                catch
                {
                }

            }
        }

        /// <summary>
        /// Subtracts a given <code>Area</code>.
        /// </summary>
        /// <param name="rhs">The area to subtract.</param>
        public void Subtract(Area rhs)
        {
            try
            {
                // Follows the same two steps as Add: exact curves first, then linearized copies,
                // and no change if both throw. The bounds cache is cleared in every case.
                curves = new AreaOp.SubOp().Calculate(curves, rhs.curves);
            }
            catch
            {
                try
                {
                    curves = new AreaOp.SubOp().Calculate(GetLinearizedArea(this, 1.0).curves,
                        GetLinearizedArea(rhs, 1.0).curves);
                }
                catch
                {
                }
            }
            InvalidateBounds();
        }

        /// <summary>
        /// Sets the area of intersection between this area and a given area.
        /// </summary>
        /// <param name="rhs">The area to intersect.</param>
        public void Intersect(Area rhs)
        {
            try
            {
                // Uses the same exact-then-linearized retry; if both attempts throw, the area
                // keeps its old curves.
                curves = new AreaOp.IntOp().Calculate(curves, rhs.curves);
            }
            catch
            {
                try
                {
                    curves = new AreaOp.IntOp().Calculate(GetLinearizedArea(this, 1.0).curves,
                        GetLinearizedArea(rhs, 1.0).curves);
                }
                catch
                {
                }
            }
            InvalidateBounds();
        }

        /// <summary>
        /// Sets the exclusive or of this area and a given area. Essentially: X^Y = X+Y-(X intersect Y) .
        /// </summary>
        /// <param name="rhs">The area to xor up.</param>
        public void ExclusiveOr(Area rhs)
        {
            try
            {
                // Uses the same retry pattern. Equals and Compare are built on this operation.
                curves = new AreaOp.XorOp().Calculate(curves, rhs.curves);
            }
            catch
            {
                try
                {
                    curves = new AreaOp.XorOp().Calculate(GetLinearizedArea(this, 1.0).curves,
                        GetLinearizedArea(rhs, 1.0).curves);
                }
                catch
                {
                }
            }
            InvalidateBounds();
        }

        /// <summary>
        /// clears this area.
        /// </summary>
        public void Reset()
        {
            // Assigns a new empty list rather than clearing the current one, which may be the
            // shared EmptyCurves or a list shared with another Area.
            curves = new List<Curve>();
            InvalidateBounds();
        }

        /// <summary>
        /// Determines if the area is zero.
        /// </summary>
        /// <returns>True if this area is zero; false otherwise.</returns>
        public bool IsEmpty()
        {
            // Empty means no curves at all; the computed area is not examined.
            return curves.Count == 0;
        }

        /// <summary>
        /// Determines if the area is a polygon
        /// </summary>
        /// <returns>True if the area is a polygon; false otherwise.</returns>
        public bool IsPolygonal()
        {
            // Every curve must be of order 0 or 1. An empty list returns true.
            return curves.ToArray().All(c => c.GetOrder() <= 1);
        }

        /// <summary>
        /// Determines if the area is a rectangle.
        /// </summary>
        /// <returns>True if this area is a rectangle; false otherwise.</returns>
        public bool IsRectangular()
        {
            int size = curves.Count;
            if (size == 0)
            {
                return true;
            }
            // Only lists of up to three curves can pass, and only entries 1 and 2 are inspected.
            if (size > 3)
            {
                return false;
            }
            Curve c1 = curves[1];
            Curve c2 = curves[2];
            // Both inspected curves must be order 1 with equal top and bottom x, so both are
            // vertical, and they must cover the same y range.
            if (c1.GetOrder() != 1 || c2.GetOrder() != 1)
            {
                return false;
            }
            if (c1.GetXTop() != c1.GetXBot() || c2.GetXTop() != c2.GetXBot())
            {
                return false;
            }
            if (c1.GetYTop() != c2.GetYTop() || c1.GetYBot() != c2.GetYBot())
            {
                return false;
            }
            return true;
        } //end IsRectangular() 


        /// <summary>
        /// Determines if the area consists of a single closed path.
        /// </summary>
        /// <returns>True if this area is singular; false otherwise.</returns>
        public bool IsSingular()
        {
            // Fewer than three curves counts as singular without further checks.
            if (curves.Count < 3)
            {
                return true;
            }
            // Any order-0 curve after the first starts another subpath, so the area is not a
            // single closed path.
            for (int i = 1; i < curves.Count; i++)
            {
                if (curves[i].GetOrder() == 0)
                {
                    return false;
                }
            }
            return true;
        }


        private void InvalidateBounds()
        {
            cachedBounds = null;
        }

        /// <summary>
        /// Starts from a zero-size rectangle at the first curve's start point and lets each later
        /// curve enlarge it. An empty area yields a default Rectangle2D.
        /// </summary>
        private Rectangle2D GetCachedBounds()
        {
            if (cachedBounds != null)
            {
                return cachedBounds;
            }
            Rectangle2D r = new Rectangle2D();
            if (curves.Count > 0)
            {
                Curve c = curves[0];
                r.SetRect(c.GetX0(), c.GetY0(), 0, 0);
                for (int i = 1; i < curves.Count; i++)
                {
                    curves[i].Enlarge(r);
                }
            }
            // Stores and returns the same object, which stays cached until cachedBounds is set
            // back to null.
            return cachedBounds = r;
        }

        /// <summary>
        /// Gets the high precision bounding box of this area.
        /// Result does not take transformations and clipping into account, so it should only be used as an approximation.
        /// </summary>
        /// <returns>A high precision bounding box of this area.</returns>
        public Rectangle2D GetBounds()
        {
            return GetCachedBounds().GetBounds2D();
        }

        /// <summary>
        /// Gets a deep copy of this object
        /// </summary>
        /// <returns>The cloned <code>Area</code> object.</returns>
        public Area Clone()
        {
            // Clone and Copy both go through DeepClone, which reaches DeepCloneHelper and the
            // copying constructor at the end of the class.
            return (Area)this.DeepClone();
        }


        public Shape Copy()
        {
            return (Area)this.DeepClone();
        }

        /// <summary>
        /// Gets a value indicating whether this area is exactly equal to a given one.
        /// </summary>
        /// <param name="other">The area to test with.</param>
        /// <returns>True if this area equals the given area; false otherwise.</returns>
        public bool Equals(Area other)
        {
            // Equality is geometric: the areas are equal when their exclusive or leaves no curves.
            return (other == this) || (new AreaOp.XorOp().Calculate(curves, other.curves).Count == 0);
        }

        /// <summary>
        /// Transforms the <code>Area</code> by the given transformation.
        /// </summary>
        /// <param name="t">The <code>AffineTransform</code> to transform the
        /// <code>Area</code> by.</param>
        public void Transform(AffineTransform t)
        {
            // Rebuilds the area from the transformed outline through Area(Shape), which reruns the
            // winding-rule pass. If that throws, the area becomes empty.
            cachedBounds = null;
            try
            {
                curves = new Area(t.CreateTransformedShape(this)).curves;
            }
            catch
            {
                curves = new Area().curves;
            }
        }

        /// <summary>
        /// Translates the <code>Area</code> to a specified offset.
        /// </summary>
        /// <param name="tx">The translated distance in terms of x coordinate.</param>
        /// <param name="ty">The translated distance in terms of y coordinate.</param>
        public void Translate(double tx, double ty)
        {
            Transform(AffineTransform.GetTranslateInstance(tx, ty));
        }

        /// <summary>
        /// Translates the <code>Area</code> to a specified offset.
        /// </summary>
        /// <param name="vector">The translated distance vector.</param>
        public void Translate(Vector2D vector)
        {
            Transform(AffineTransform.GetTranslateInstance(vector));
        }

        /// <summary>
        /// Sets the contents of this area to those of the given
        /// shape.
        /// </summary>
        /// <param name="area">The <code>Area</code> to set this area to.</param>
        public void Set(Area area)
        {
            // Copies the curve references into a new list, so replacing either area's list later
            // does not affect the other. A null argument leaves this area empty.
            cachedBounds = null;
            curves = new List<Curve>();
            if (area != null)
            {
                curves.AddRange(area.curves);
            }
        }

        /// <summary>
        /// Sets the contents of this area to those of the given
        /// <code>shape</code>.
        /// </summary>
        /// <param name="shape">the <code>Shape</code> to set this area to.</param>
        public void Set(Shape shape)
        {
            Set(new Area(shape));
        }

        /// <summary>
        /// Creates new transformed area by the given transformation.
        /// </summary>
        /// <param name="t">the <code>AffineTransform</code> to transform the
        /// <code>Area</code> by.</param>
        public Area CreateTransformedArea(AffineTransform t)
        {
            // Leaves this area unchanged, unlike Transform.
            return new Area(t.CreateTransformedShape(this));
        }

        /// <summary>
        /// Gets a value indicating whether the given coordinates are contained within this area.
        /// </summary>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        /// <returns>True if the specified coordinates are inside the area; false otherwise.</returns>
        public bool Contains(double x, double y)
        {
            // The cached bounds reject outside points before any crossings are counted.
            if (!GetCachedBounds().Contains(x, y))
            {
                return false;
            }

            // Sums the crossing counts of all curves and tests parity: an odd total means inside.
            // For example, counts of 1, 0 and 2 sum to 3, so the point is inside.
            ArrayList curvesA = new ArrayList(curves.ToArray());
            return (curvesA.Cast<Curve>().Sum(c => c.CrossingsFor(x, y)) & 1) == 1;
        }

        /// <summary>
        /// Gets a value indicating whether the given point is contained within this area.
        /// </summary>
        /// <param name="p">The point to test.</param>
        /// <returns>True if the given point is inside the area; false otherwise.</returns>
        public bool Contains(Point2D p)
        {
            return Contains(p.X, p.Y);
        }

        /// <summary>
        /// Gets a value indicating whether the given region is contained within this area.
        /// </summary>
        /// <param name="x">The x coordinate of the rectangle to test.</param>
        /// <param name="y">The y coordinate of the rectangle to test.</param>
        /// <param name="w">The width of the rectangle to test.</param>
        /// <param name="h">The height of the rectangle to test.</param>
        /// <returns>True if the rectangle of the given location and size is inside this area; false otherwise.</returns>
        public bool Contains(double x, double y, double w, double h)
        {
            // A negative width or height is never contained.
            if (w < 0 || h < 0)
            {
                return false;
            }
            if (!GetCachedBounds().Contains(x, y, w, h))
            {
                return false;
            }
            // A null result from FindCrossings counts as not contained. Otherwise the rectangle is
            // inside when the crossings cover its whole y range, y to y + h.
            Crossings c = Crossings.FindCrossings(curves, x, y, x + w, y + h);
            return (c != null && c.Covers(y, y + h));
        }

        /// <summary>
        /// Gets a value indicating whether the given rectangle is contained within this area.
        /// </summary>
        /// <param name="p">The rectangle to test.</param>
        /// <returns>True if the given rectangle is inside the area; false otherwise.</returns>
        public bool Contains(Rectangle2D p)
        {
            return Contains(p.X, p.Y, p.Width, p.Height);
        }

        /// <summary>
        /// Gets a value indicating whether the given rectangle intersects with this area.
        /// </summary>
        /// <param name="x">The x coordinate of the rectangle to test.</param>
        /// <param name="y">The y coordinate of the rectangle to test.</param>
        /// <param name="w">The width of the rectangle to test.</param>
        /// <param name="h">The height of the rectangle to test.</param>
        /// <returns>True if the given rectangle intersects this area; false otherwise.</returns>
        public bool Intersects(double x, double y, double w, double h)
        {
            // Uses the same guards as Contains: a negative size, or no overlap with the cached
            // bounds, returns false.
            if (w < 0 || h < 0)
            {
                return false;
            }
            if (!GetCachedBounds().Intersects(x, y, w, h))
            {
                return false;
            }
            // Here a null result counts as intersecting, the opposite of how Contains reads it.
            // Otherwise any recorded crossing means overlap.
            Crossings c = Crossings.FindCrossings(curves, x, y, x + w, y + h);
            return (c == null || !c.IsEmpty());
        }

        /// <summary>
        /// Gets a value indicating whether the given rectangle intersects with this area.
        /// </summary>
        /// <param name="p">The rectangle to test.</param>
        /// <returns>True if the given rectangle intersects this area; false otherwise.</returns>
        public bool Intersects(Rectangle2D p)
        {
            return Intersects(p.X, p.Y, p.Width, p.Height);
        }

        /// <summary>
        /// Scales about the origin, so an area away from the origin also moves.
        /// </summary>
        public void Scale(double sx, double sy)
        {
            Transform(AffineTransform.GetScaleInstance(sx, sy));
        }

        public void Move(double mx, double my)
        {
            Transform(AffineTransform.GetTranslateInstance(mx, my));
        }

        /// <summary>
        /// Iterates over the current curve list. Pass null as at for untransformed coordinates.
        /// </summary>
        public PathIterator GetPathIterator(AffineTransform at)
        {
            return new AreaIterator(curves, at);
        }

        public PathIterator GetPathIterator(AffineTransform at, double flatness)
        {
            // Wraps the exact iterator so curved segments are approximated within the flatness
            // tolerance.
            return new FlatteningPathIterator(GetPathIterator(at), flatness);
        }

        public double GetDistanceFromPoint(Point2D point)
        {
            return Priteza.Geom2D.Shapes.Tools.ShapeTools.GetDistanceFromPoint(this, point);
        }

        public bool ApproximateContains(Point2D p)
        {
            return ApproximateContains(p, 1.0);
        }

        /// <summary>
        /// works like Contains(p) but returns true if the distance between p and any of the edges is smaller than eps
        /// </summary>
        public bool ApproximateContains(Point2D p, double eps)
        {
            // If the point is not strictly inside, this intersects an eps-wide square centred on
            // the point with the area. With eps 1 at (10, 10), the square spans 9.5 to 10.5 on
            // both axes.
            if (Contains(p))
            {
                return true;
            }
            Area area = new Area(p.X - eps / 2.0, p.Y - eps / 2.0, eps, eps);
            area.Intersect(this);
            return !area.IsEmpty();
        }

        /// <summary>
        /// compare to areas
        /// </summary>
        /// <returns>difference between areas</returns>
        public static double Compare(Area a1, Area a2)
        {
            // Works on a clone and returns the area of the symmetric difference, which is 0 for
            // matching areas.
            Area tempArea = a1.Clone();
            tempArea.ExclusiveOr(a2);
            return tempArea.CalculateArea();
        }

        public void ToFileInDir(string dirName, string filePrefix)
        {
            // Starts at -1 so the first pass of the loop tries number 0.
            int i = -1;
            string fileName;

            do
            {
                i++;
                // Gives up once the numbers 0 through 9999 are all taken.
                if (i > 9999)
                {
                    throw new IOException(dirName + " has maximum allowed number of files, please empty this dir.");
                }

                // Pads numbers with zeros to four digits: ".area" is five characters, so the name
                // must reach the prefix length plus 9. With prefix "a" and i = 7, "a7.area" grows
                // to "a0007.area".
                fileName = filePrefix + i + ".area";

                while (fileName.Length < 9 + filePrefix.Length)
                {
                    fileName = filePrefix + "0" + fileName.Substring(filePrefix.Length);
                }

            } while (File.Exists(dirName + "\\" + fileName));

            // Writes to the first numbered name not yet found in the directory.
            ToFile(dirName + "\\" + fileName);

        }


        public void ToFile(string fileName)
        {
            // Serializes through GetObjectData, so the cached bounds are written along with the
            // curves.
            using (FileStream fs = File.OpenWrite(fileName))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(fs, this);
                fs.Close();
            }
        }

        public static Area FromFile(string fileName)
        {
            using (FileStream fs = File.OpenRead(fileName))
            {
                // Types are resolved through DocumentSerializationBinder while the stream is read
                // back into an Area.
                BinaryFormatter formatter = new BinaryFormatter() { Binder = new DocumentSerializationBinder()};
                Area a = (Area)formatter.Deserialize(fs);
                return a;
            }
        }

        /// <summary>
        /// Flattens the outline, then rebuilds curves through ProcessShape and its winding-rule op.
        /// If the op throws, the area keeps the unresolved curves that ProcessShape produced.
        /// </summary>
        private static Area GetLinearizedArea(Area areaToLinearize, double flatness)
        {
            PathIterator pathIt = areaToLinearize.GetPathIterator(null, flatness);
            GeneralPath path = new GeneralPath();
            path.Append(pathIt, false);
            Area area = new Area();
            AreaOp operation = area.ProcessShape(path);
            try
            {
                area.curves = operation.Calculate(area.curves, EmptyCurves);
            }
            catch (Exception)
            {
            }
            return area;
        }

        /// <summary>
        /// Linearizes area according to flatness
        /// </summary>
        public void Linearize(double flatness)
        {
            // Set replaces the curves with the flattened result and clears the bounds cache.
            Set(GetLinearizedArea(this, flatness));
        }

        /// <summary>
        /// splits copy of area and returns array with each split area
        /// </summary>
        public Area[] GetSplitCopy()
        {
            // Delegates to AreaSplitter.Process with this area.
            return AreaSplitter.Process(this);
        }

        public static int GetRingsNumber(Area area)
        {
            return area.curves.OfType<Order0>().Count();
        }

        public static bool IsNullOrEmpty(Area area)
        {
            return area == null || area.IsEmpty();
        }

        /// <summary>
        /// Unlike the static Intersects, any positive overlap area counts here.
        /// </summary>
        public bool IntersectsArea(Area area)
        {
            Area rectangleArea = Clone();
            rectangleArea.Intersect(area);
            return rectangleArea.CalculateArea() > 0;
        }

        internal void RoundEdgePoints()
        {
            foreach (Curve curve in curves)
            {
                // Rounds start and end points in place to 12 decimal places. Control points are
                // not touched.
                curve.SetStartPoint(System.Math.Round(curve.GetX0(), 12), System.Math.Round(curve.GetY0(), 12));
                curve.SetEndPoint(System.Math.Round(curve.GetX1(), 12), System.Math.Round(curve.GetY1(), 12));
            }
        }

        protected Area(SerializationInfo info, StreamingContext context)
        {
            // Restores the cached bounds as stored, which may be null.
            cachedBounds = info.GetValue("cachedBounds", typeof(Rectangle2D)) as Rectangle2D;
            // Curves may have been stored as a List<Curve> or an ArrayList, and an ArrayList is
            // converted. Any other type leaves curves null, which IsWrongState reports.
            object curvesObj = info.GetValue("curves", typeof(Object));
            if (curvesObj != null)
            {
                List<Curve> curvesList = curvesObj as List<Curve>;
                if (curvesList != null)
                {
                    curves = curvesList;
                }
                else
                {
                    ArrayList curvesArraylist = curvesObj as ArrayList;
                    if (curvesArraylist != null)
                    {
                        curves = new List<Curve>(curvesArraylist.Count);
                        curves.AddRange((Curve[])curvesArraylist.ToArray(typeof(Curve)));
                    }
                }
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes cachedBounds and curves under the names the serialization constructor reads;
            // the shared EmptyCurves list is written as well.
            info.AddValue("cachedBounds", cachedBounds);
            info.AddValue("curves", curves);
            info.AddValue("EmptyCurves", EmptyCurves);
        }

        public bool IsWrongState()
        {
            // Flags areas whose curves did not load or whose bounds contain NaN.
            return curves == null || this.GetBounds().IsNan();
        }

        public GeneralPath ToGeneralPath()
        {
            return new GeneralPath(this);
        }

        protected override Priteza.Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Priteza.Datamodel.Details.Common.DeepCloneable, Priteza.Datamodel.Details.Common.DeepCloneable> mapDict)
        {
            // DeepClone calls this with a map that is shared across one cloning pass.
            return new Area(this, mapDict);
        }

        protected Area(Area s, IDictionary<Priteza.Datamodel.Details.Common.DeepCloneable, Priteza.Datamodel.Details.Common.DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // Each curve goes through DeepClone with the same map, so the copy gets its own list.
            curves = new List<Curve>();
            foreach (Curve curve in s.curves)
            {
                curves.Add((Curve)curve.DeepClone(mapDict));
            }
            // Cached bounds are carried over when present, so the clone does not need to recompute
            // them.
            cachedBounds = CopyIfNotNull(s.cachedBounds, mapDict);
        }
    }
}
