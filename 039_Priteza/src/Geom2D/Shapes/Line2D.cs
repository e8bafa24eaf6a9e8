using System;
using System.Linq;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// A 2D Line that is defined by two endpoints that are defined by two coordinates in 2D space.
    /// </summary>
    [Serializable]
    public class Line2D : Shape, ICloneableShape, ShapePart
    {
        /// <summary>
        /// Specific X coordinate of the first endpoint of <see cref="Line2D" /> object that 
        /// defines the end points of the line. Represents the x coordinate of the first endpoint. 
        /// The <b>x1</b> and <b>x2</b> are a pair of two coordinates that represent the two end points.
        /// </summary>
        private double m_x1;

        /// <summary>
        /// Specific Y coordinate of the first endpoint of <see cref="Line2D" /> object that 
        /// defines the endpoints of the line. Represents the y coordinate of the first endpoint,
        /// The <b>y1</b> and <b>y2</b> are a pair of two coordinates that represent the two end points.
        /// </summary>
        private double m_y1;

        /// <summary>
        /// Specific X coordinate of the second endpoint of <see cref="Line2D" /> object that 
        /// defines the end points of the line. Represents the x coordinate of the second endpoint,
        /// The <b>x1</b> and <b>x2</b> are a pair of two coordinates that represent the two end points.
        /// </summary>
        private double m_x2;

        /// <summary>
        /// Specific Y coordinate of the second endpoint of <see cref="Line2D" /> object that 
        /// defines the endpoints of the line. Represents the y coordinate of the second endpoint,
        /// The <b>y1</b> and <b>y2</b> are a pair of two coordinates that represent the two end points.
        /// </summary>
        private double m_y2;


        /// <summary>
        /// A new instance of <see cref="Line2D" /> object that has zero based coordinates.
        /// </summary>
        public static Line2D Empty
        {
            // Each read builds a new zero-length line, so a caller may change the result without
            // affecting any other use of Empty.
            get { return new Line2D(0, 0, 0, 0); }
        }

        /// <summary>
        /// Checks if the <see cref="Line2D" /> object has the same end points as of a specified line.
        /// </summary>
        /// <param name="line">The value of that line is to be tested.</param>
        /// <returns>True if the Line2D object has the same end points as of passed line, otherwise returns false.
        /// </returns>
        public bool Equals(Line2D line)
        {
            // Endpoints are matched in order, so a line and its reversed copy compare unequal. The
            // 1e-5 limit applies to squared distance, so each endpoint may differ by up to about
            // 0.00316. A null line throws NullReferenceException here.
            if (GetP1().DistanceSqr(line.GetP1()) < 1e-5)
                if (GetP2().DistanceSqr(line.GetP2()) < 1e-5)
                    return true;
            return false;
        }

        /// <summary>
        /// Returns a string representation of the coordinates of the two end points of the <see cref="Line2D" />
        /// object and <see cref="Length" /> of the line.
        /// </summary>
        /// <returns>the string representations of x and y coordinate of the two end points of the line
        /// and the line length.</returns>
        public override string ToString()
        {
            // The doubles are formatted with the current culture, so the text differs between
            // cultures.
            return "(" + X1 + "; " + Y1
                + " -> " + X2 + ";" + Y2 + "); Lenght: " + Length;
        }

        /// <summary>
        /// X coordinate of the first endpoint of a <see cref="Line2D" />
        /// object. The <b>x1</b> and <b>x2</b> are a pair of two coordinates that represent
        /// the two end points of the line.
        /// </summary>
        public double X1
        {
            get
            {
                return m_x1;
            }
            set
            {
                m_x1 = value;
            }
        }

        /// <summary>
        /// Y coordinate of the first endpoint of a <see cref="Line2D" /> object. The 
        /// <b>y1</b> and <b>y2</b> are a pair of two coordinates that represent the two end points.
        /// </summary>
        public double Y1
        {
            get
            {
                return m_y1;
            }
            set
            {
                m_y1 = value;
            }
        }

        /// <summary>
        /// X coordinate of the second endpoint (end point) of a <see cref="Line2D" /> object.
        /// The <b>x1</b> and <b>x2</b> are a pair of two coordinates that represent two ends of the line.
        /// </summary>
        public double X2
        {
            get
            {
                return m_x2;
            }
            set
            {
                m_x2 = value;
            }
        }

        /// <summary>
        /// Y coordinate of the second endpoint of a <see cref="Line2D" /> object. The 
        /// <b>y1</b> and <b>y2</b> are a pair of two coordinates that represent the two end points.
        /// </summary>
        public double Y2
        {
            get
            {
                return m_y2;
            }
            set
            {
                m_y2 = value;
            }
        }

        /// <summary>
        /// The length of a <see cref="Line2D" /> object. The length so obtained is actually the Euclidean
        /// distance between the two end points of the line.
        /// </summary>
        public double Length
        {
            get
            {
                Point2D p1 = GetP1();
                Point2D p2 = GetP2();
                return p1.Distance(p2);
            }
        }

        /// <summary>
        /// The Squared Euclidean-distance between the two end-points of the <see cref="Line2D" />. 
        /// Actually the value of length returned is the square of euclidean distance.
        /// </summary>
        public double LengthSqr
        {
            get
            {
                Point2D p1 = GetP1();
                Point2D p2 = GetP2();
                // This skips the square root, so compare it against squared limits: a length of 3
                // gives 9.
                return p1.DistanceSqr(p2);
            }
        }

        /// <summary>
        /// Checks whether the <see cref="Line2D" /> is an orthogonal line or not.
        /// </summary>
        public bool IsOrthogonal
        {
            get
            {
                // The vector is left unnormalized because only its angle is used. Math.Abs lets
                // both signs of the angle pass, and the π checks let either direction pass. The
                // 1e-5 radian tolerance is much tighter than the 1e-2 used by IsVertical and
                // IsHorizontal.
                Vector2D vec = GetVector(false);
                double X = vec.GetAngle(Vector2D.OrtX);
                double Y = vec.GetAngle(Vector2D.OrtY);
                return ((Math.Abs(X) < 1e-5) || (Math.Abs(Math.PI - Math.Abs(X)) < 1e-5) || (Math.Abs(Y) < 1e-5) || (Math.Abs(Math.PI - Math.Abs(Y)) < 1e-5));
            }
        }

        /// <summary>
        /// Default public class constructor of <see cref="Line2D" /> class. Creates a Line2D
        /// object then defines the two endpoints of the line which are constituted by all four zero
        /// coordinates, (0,0), (0,0).
        /// </summary>
        public Line2D()
        {
        }

        /// <summary>
        /// Allows creating a Line2D object with the specified end points by calling a super class constructor that sets the 
        /// two endpoints as defined explicitly.
        /// </summary>
        /// <param name="X1">The double value that represent the X coordinate of the first end point.</param>
        /// <param name="Y1">The double value represent the Y coordinate of the first end point.</param>
        /// <param name="X2">The double value represent the X coordinate of the second end point.</param>
        /// <param name="Y2">The double value represent the Y coordinate of the second end point.</param>
        public Line2D(double X1, double Y1, double X2, double Y2)
        {
            SetLine(X1, Y1, X2, Y2);
        }

        /// <summary>
        /// Allows creating a Line2D object with the specified end points by calling a super class constructor that sets the 
        /// two endpoints as defined explicitly.
        /// </summary>
        /// <param name="p1">The point that represents the X,Y coordinates of the first end point.</param>
        /// <param name="p2">The point that represents the X,Y coordinates of the second end point.</param>
        public Line2D(Point2D p1, Point2D p2)
        {
            SetLine(p1, p2);
        }

        /// <summary>
        /// Creates a Line object with the specified end points by calling a super class constructor that sets the 
        /// two endpoints as defined explicitly.
        /// </summary>
        /// <param name="p">The point that represents the X,Y coordinates of the first end point.</param>
        /// <param name="vector">The vector that represents the X,Y component of second end point as related
        /// to the origin of a 2D coordinate systems or in relation to any external point.</param>
        public Line2D(Point2D p, Vector2D vector)
        {
            // The vector is an offset from p, not an absolute end point. For example, p (1,1) with
            // vector (2,0) gives the end (3,1).
            SetLine(p, p + vector);
        }

        /// <summary>
        /// Calculates a line that is perpendicular to a <see cref="Line2D" />
        /// and starts at a specified point.
        /// </summary>
        /// <param name="point">The point on a <see cref="Line2D" /> object at which perpendicular line is to be
        /// determined.</param>
        public Line2D GetPerpendicularLineAtPoint(Point2D point)
        {
            // point is not checked to lie on this line. The result always starts at point and runs
            // along the normal of P1→P2.
            Vector2D normal = (GetP2() - GetP1()).Normal();
            return new Line2D(point, point + normal);
        }

        /// <summary>
        /// Calculates the center point of a <see cref="Line2D" />, the middle point between its two end points.
        /// </summary>
        /// <returns>The middle point, a geometrical coordinate point with double precision.</returns>
        public Point2D GetCenterPoint()
        {
            // Example: (0,0)-(4,2) gives (2,1).
            return new Point2D((X1 + X2) / 2, (Y1 + Y2) / 2);
        }

        /// <summary>
        /// Gets the starting point (end point) of a <see cref="Line2D" /> object.
        /// The starting point is one of two endpoints defined as x1 and y1 coordinates.
        /// </summary>
        /// <returns>A geometrical point with double precision.</returns>
        public Point2D GetP1()
        {
            return new Point2D(X1, Y1);
        }

        /// <summary>
        /// Allows modifying current value of starting point (first endpoint) defined as x1 and y1 coordinates.
        /// </summary>
        /// <param name="p">The point that replaces the current value of the first point (end point). Specifies
        /// the new x1 and y1 coordinates.</param>
        public void SetP1(Point2D p)
        {
            // Only the coordinate values are copied, so later changes to p do not move this line.
            X1 = p.X;
            Y1 = p.Y;
        }

        /// <summary>
        /// Gets the ending point (second endpoint) of a <see cref="Line2D" /> object. The 
        /// ending point of the line is defined as x2 and y2 coordinates.
        /// </summary>
        /// <returns>End point of the line which is a geometrical points with double precision.</returns>
        public Point2D GetP2()
        {
            return new Point2D(X2, Y2);
        }

        /// <summary>
        /// Allows modifying current value of ending point (second end point) defined as x2 and y2 coordinates.
        /// </summary>
        /// <param name="p">The point that replaces the current value of the end point. 
        /// Specifies the new x2 and y2 coordinates.
        /// </param>
        public void SetP2(Point2D p)
        {
            X2 = p.X;
            Y2 = p.Y;
        }

        /// <summary>
        /// Allows setting the coordinates of the end points of a <see cref="Line2D" /> object to specified
        /// double precision points.
        /// </summary>
        /// <param name="x1">The new X coordinate of the first endpoint (end point)</param>
        /// <param name="y1">The new Y coordinate of the first endpoint</param>
        /// <param name="x2">The new X coordinate of the second endpoint</param>
        /// <param name="y2">The new Y coordinate of the second endpoint</param>
        public void SetLine(double x1, double y1, double x2, double y2)
        {
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;
        }

        /// <summary>
        /// Allows setting the end points of a <see cref="Line2D" /> object to the double precision 
        /// points specified as points.
        /// </summary>
        /// <param name="p1">The new end points (first endpoint), a geometrical point with double precision</param>
        /// <param name="p2">The new end points (second endpoint), a geometrical point with double precision</param>
        public void SetLine(Point2D p1, Point2D p2)
        {
            SetLine(p1.X, p1.Y, p2.X, p2.Y);
        }

        /// <summary>
        /// Allows setting the end points of a <see cref="Line2D" /> object to the same coordinates that define
        /// the end points of the specified line.
        /// </summary>
        /// <param name="l">The line class object that gives new double precision coordinates of the
        /// two end points of the line object.</param>
        public void SetLine(Line2D l)
        {
            // All four values of l are read before any is written, so passing this line itself
            // leaves it unchanged. A null l throws NullReferenceException.
            SetLine(l.X1, l.Y1, l.X2, l.Y2);
        }

        /// <summary>
        /// Gets a smallest bounding box that surrounds contents of an object.
        /// </summary>
        /// <returns>A <see cref="Rectangle2D" /> object which is smallest of all surrounding object.</returns>
        public Rectangle2D GetBounds2D()
        {
            double x, y, w, h;
            // The branches keep width and height non-negative whichever endpoint is larger. A
            // horizontal or vertical segment gives a zero height or width. Example: (4,1)-(1,3)
            // gives x 1, y 1, w 3, h 2.
            if (X1 < X2)
            {
                x = X1;
                w = X2 - X1;
            }
            else
            {
                x = X2;
                w = X1 - X2;
            }
            if (Y1 < Y2)
            {
                y = Y1;
                h = Y2 - Y1;
            }
            else
            {
                y = Y2;
                h = Y1 - Y2;
            }
            return new Rectangle2D(x, y, w, h);
        }

        /// <summary>
        /// Calculates the relative counterclockwise direction of three specified points starting from 
        /// p1 towards p2.
        /// </summary>
        /// <param name="p1">A new starting point of a directional line</param>
        /// <param name="p2">A new ending point of a directional line</param>
        /// <param name="pCheck">The direction of a point observed from p1 towards p2</param>
        /// <returns>+1 if the pCheck directs upwards in counter clock direction, -1 if the pCheck directs 
        /// loweards in clock direction and zero if the point lies on the segment from p1 to p2</returns>
        public static int RelativeCCW(Point2D p1, Point2D p2, Point2D pCheck)
        {
            return RelativeCCW(p1.X, p1.Y, p2.X, p2.Y, pCheck.X, pCheck.Y);
        }

        /// <summary>
        /// Calculates the relative counterclockwise direction of three specified points starting from 
        /// p1 towards p2.
        /// </summary>
        /// <param name="x1">The x component for a new starting point (x1, y1) 
        /// of a directional line.</param>
        /// <param name="y1">The y component for a new starting point (x1, y1)
        /// of a directional line.</param>
        /// <param name="x2">The x component for a new ending point 
        /// (x2, y2) of a directional line.</param>
        /// <param name="y2">The y component for a new ending point 
        /// (x2, y2) of a directional line.</param>
        /// <param name="px">The x component for a check point (px, py).</param>
        /// <param name="py">The y component for a check point (px, py).</param>
        /// <returns>+1 if the pCheck directs upwards in counter clock direction, -1 if the pCheck directs 
        /// loweards in clock direction and zero if the point lies on the segment from p1 to p2</returns>
        public static int RelativeCCW(double x1, double y1, double x2,
            double y2, double px, double py)
        {
            // This moves the origin to (x1,y1). After it, x2,y2 is the segment vector and px,py is
            // the vector to the checked point.
            x2 -= x1;
            y2 -= y1;
            px -= x1;
            py -= y1;
            // The sign of this cross product tells which side of the directed line the point lies
            // on. Example: for (0,0)-(2,0), the point (1,1) gives 1·0 - 1·2 = -2, so the result is
            // -1, and (1,-1) gives +1.
            double ccw = px * y2 - py * x2;
            // The comparison is exact, with no tolerance, so a point only nearly on the line still
            // gets ±1 from the side test.
            if (ccw == 0.0)
            {
                // The point is colinear, classify based on which side of
                // the segment the point falls on. We can calculate a
                // relative value using the projection of px,py onto the
                // segment - a negative value indicates the point projects
                // outside of the segment in the direction of the particular
                // endpoint used as the origin for the projection.
                ccw = px * x2 + py * y2;
                if (ccw > 0.0)
                {
                    // Reverse the projection to be relative to the original x2,y2
                    // x2 and y2 are simply negated.
                    // px and py need to have (x2 - x1) or (y2 - y1) subtracted
                    //    from them (based on the original values)
                    // Since we really want to get a positive answer when the
                    //    point is "beyond (x2,y2)", then we want to calculate
                    //    the inverse anyway - thus we leave x2 & y2 negated.
                    px -= x2;
                    py -= y2;
                    ccw = px * x2 + py * y2;
                    if (ccw < 0.0)
                    {
                        // Without this clamp, a collinear point strictly between the endpoints
                        // would report -1 instead of 0.
                        ccw = 0.0;
                    }
                }
            }
            // Collinear example for (0,0)-(2,0): (-1,0) before P1 gives -1, (3,0) beyond P2 gives
            // 1, and (1,0) on the segment gives 0. Both endpoints also give 0.
            return (ccw < 0.0) ? -1 : ((ccw > 0.0) ? 1 : 0);
        }

        /// <summary>
        /// Calculates the relative counterclockwise direction of three specified points starting from 
        /// p1 towards p2.
        /// </summary>
        /// <param name="px">The x component of a check point (px, py).
        /// </param>
        /// <param name="py">The y component of a check point (px, py).</param>
        /// <returns>+1 if the pCheck directs upwards in counter clock direction, 
        /// -1 if the pCheck directs loweards in clock direction and zero if the point 
        /// lies on the segment from p1 to p2</returns>
        public int RelativeCCW(double px, double py)
        {
            return RelativeCCW(X1, Y1, X2, Y2, px, py);
        }

        /// <summary>
        /// Calculates the relative counterclockwise direction of three specified points starting from 
        /// p1 towards p2.
        /// </summary>
        /// <param name="p">The point (px, py) to be examined the direction of.
        /// </param>
        /// <returns>+1 if the pCheck directs upwards in counter clock direction, -1 if the pCheck directs 
        /// loweards in clock direction and zero if the point lies on the segment from p1 to p2</returns>
        public int RelativeCCW(Point2D p)
        {
            return RelativeCCW(X1, Y1, X2, Y2, p.X, p.Y);
        }

        /// <summary>
        /// Determines whether or not two lines intersects with each other.
        /// </summary>
        /// <param name="line1">One of two lines that is to be checked if they both are intersecting
        /// or not.</param>
        /// <param name="line2">Another line that is to be checked if they are intersecting with
        /// the line1 or not.</param>
        /// <returns>True if the two lines are intersecting, false otherwise.</returns>
        public static bool LinesIntersect(Line2D line1, Line2D line2)
        {
            Point2D p11 = line1.GetP1();
            Point2D p12 = line1.GetP2();
            Point2D p21 = line2.GetP1();
            Point2D p22 = line2.GetP2();
            return LinesIntersect(p11.X, p11.Y, p12.X, p12.Y,
                    p21.X, p21.Y, p22.X, p22.Y);
        }

        /// <summary>
        /// Determines whether or not two lines intersects with each other.
        /// </summary>
        /// <param name="x1">The x coordinate of a new starting point (x1, y1) of a directional line1.</param>
        /// <param name="y1">The y coordinate of a new starting point (x1, y1) of a directional line1.</param>
        /// <param name="x2">The x coordinate of a new ending point (x2, y2) of a directional line1.</param>
        /// <param name="y2">The y coordinate of a new ending point (x2, y2) of a directional line1.</param>
        /// <param name="x3">The x coordinate of a new starting point (x3, y3) of a directional line2.</param>
        /// <param name="y3">The y coordinate of a new starting point (x3, y3) of a directional line2.</param>
        /// <param name="x4">The x coordinate of a new ending point (x4, y4) of a directional line2.</param>
        /// <param name="y4">The y coordinate of a new ending point (x4, y4) of a directional line2.</param>
        /// <returns>True if the two lines are intersecting, false otherwise.</returns>
        public static bool LinesIntersect(double x1, double y1, double x2,
            double y2, double x3, double y3, double x4, double y4)
        {
            // Each product is ≤ 0 when one segment's endpoints lie on opposite sides of the other,
            // or when one endpoint touches it (a factor of 0). Both tests are needed, because
            // either alone accepts segments whose infinite lines cross outside one of the
            // segments. Touching and overlapping collinear segments count as intersecting.
            // Collinear segments with a gap fail: (0,0)-(1,0) against (2,0)-(3,0) gives 1·1 = 1,
            // so the result is false.
            return ((RelativeCCW(x1, y1, x2, y2, x3, y3)
                     * RelativeCCW(x1, y1, x2, y2, x4, y4) <= 0)
                    && (RelativeCCW(x3, y3, x4, y4, x1, y1)
                        * RelativeCCW(x3, y3, x4, y4, x2, y2) <= 0));
        }

        /// <summary>
        /// Checks whether or not this line intersect with a location defined by four coordinates: x1
        /// and y1 as a starting (first end point) and x2 and y2 as a ending point( second end point).
        /// </summary>
        /// <param name="x1">the X coordinate of the starting point (first end point) of a directional line</param>
        /// <param name="y1">the Y coordinate of the starting point (first end point) of a directional line</param>
        /// <param name="x2">the X coordinate of the ending point (second end point)of a directional line</param>
        /// <param name="y2">the Y coordinate of the ending point (second end point) of a directional line</param>
        /// <returns>true if the two lines intersect, false otherwise</returns>
        public bool IntersectsLine(double x1, double y1, double x2, double y2)
        {
            // The argument line is passed first, but the test is symmetric, so the order does not
            // change the result.
            return LinesIntersect(x1, y1, x2, y2, X1, Y1, X2, Y2);
        }

        /// <summary>
        /// Checks whether or not this line intersect with a specified line l.
        /// </summary>
        /// <param name="l">A directional specified line to be examined intersection from this line</param>
        /// <returns>True if the two lines intersect, false otherwise</returns>
        public bool IntersectsLine(Line2D l)
        {
            return LinesIntersect(l.X1, l.Y1, l.X2, l.Y2, X1, Y1,
                X2, Y2);
        }

        /// <summary>
        /// Computes squared distance from a specified point (px, py) directly to a directional 
        /// line determined from x1,y1 and x2,y2.
        /// </summary>
        /// <param name="x1">The x coordinate of the starting point (x1,y1)
        /// of a directional line.</param>
        /// <param name="y1">The y coordinate of the starting point (x1, y1)
        /// of a directional line.</param>
        /// <param name="x2">The x coordinate of the ending point (x2, y2)
        /// of a directional line.</param>
        /// <param name="y2">The y coordinate of the ending point (x2, y2)
        /// of a directional line.</param>
        /// <param name="px">The x coordinate of a specified point (px, py)
        /// from which distance is calculated to the line.</param>
        /// <param name="py">The y coordinate of a specified point (px, py)
        /// from which distance is calculated to the line.</param>
        /// <returns>The squared distance between a specified point and a line.
        /// </returns>
        public static double PtSegDistSq(double x1, double y1, double x2,
            double y2, double px, double py)
        {
            // Adjust vectors relative to x1,y1
            // x2,y2 becomes relative vector from x1,y1 to end of segment
            x2 -= x1;
            y2 -= y1;
            // px,py becomes relative vector from x1,y1 to test point
            px -= x1;
            py -= y1;
            // A dot product ≤ 0 means the point projects at or before (x1,y1). A zero-length
            // segment always makes it 0, so that case takes the endpoint distance and never
            // reaches the division below.
            double dotprod = px * x2 + py * y2;
            double projlenSqr;
            // Example for segment (0,0)-(4,0): the point (-1,1) gives dotprod -4 and a result of 1
            // + 1 = 2, the squared distance to (0,0).
            if (dotprod <= 0.0)
            {
                // px,py is on the side of x1,y1 away from x2,y2
                // distance to segment is distance to x1,y1
                projlenSqr = 0.0;
            }
            else
            {
                // Rather than directly use the vector projection (dotprod/len),
                // we reduce the multiplications by 2 to just one in this
                // step and leave the division until we know we can't
                // early-out on the distance calculation.

                // px,py becomes relative vector from x2,y2 to test point
                px = x2 - px;
                py = y2 - py;
                // px,py now equals (x2,y2) minus the point. Its sign does not matter for the
                // squared length returned below.
                dotprod = px * x2 + py * y2;
                // Example for (0,0)-(4,0): the point (5,1) gives dotprod -4 here and returns 2,
                // the squared distance to (4,0). The point (2,3) reaches the projection branch
                // with dotprod 8, so projlenSqr = 64 / 16 = 4 and the result is 4 + 9 - 4 = 9.
                if (dotprod <= 0.0)
                {
                    // px,py is on the side of x2,y2 away from x1,y1
                    // distance to segment is distance to x2,y2
                    projlenSqr = 0.0;
                }
                else
                {
                    // All tests for the near side failed.  We project the
                    // vector onto the segment and calculate the distance
                    // remaining from there.  Both vectors were relative to
                    // x1,y1 so they both have to be scaled down together.
                    projlenSqr = dotprod * dotprod
                        / (x2 * x2 + y2 * y2);
                }
            }
            // px,py becomes relative vector from bestx,besty to test point
            double distSqr = px * px + py * py - projlenSqr;
            return (distSqr < 0.0) ? 0.0 : distSqr;
        }

        /// <summary>
        /// Computes the distance from a specified point (px, py) directly to a directional 
        /// line determined from x1,y1 and x2,y2.
        /// </summary>
        /// <param name="x1">The x coordinate of the starting point (x1,y1) of a directional line.</param>
        /// <param name="y1">The y coordinate of the starting point (x1, y1) of a directional line.</param>
        /// <param name="x2">The x coordinate of the ending point (x2, y2) of a directional line.</param>
        /// <param name="y2">The y coordinate of the ending point (x2, y2) of a directional line.</param>
        /// <param name="px">The x coordinate of a specified point (px, py)
        /// from which distance is calculated to the line.</param>
        /// <param name="py">The y coordinate of a specified point (px, py)
        /// from which distance is calculated to the line.</param>
        /// <returns>The distance between a specified point and a line.</returns>
        public static double PtSegDist(double x1, double y1, double x2,
            double y2, double px, double py)
        {
            // Rounding in the subtraction can leave a slightly negative squared value for a point
            // lying on the segment, so PtSegDistSq raises such a value to zero before Math.Sqrt.
            return Math.Sqrt(PtSegDistSq(x1, y1, x2, y2, px, py));
        }

        /// <summary>
        /// Calculates squared distance from a specified point (px, py) to this directional line.
        /// </summary>
        /// <param name="px">The x coordinate of a specified point (px, py)
        /// from which distance is calculated to the line.</param>
        /// <param name="py">The y coordinate of a specified point (px, py)
        /// from which distance is calculated to the line.</param>
        /// <returns>The squared distance between a specified point and a line.</returns>
        public double PtSegDistSq(double px, double py)
        {
            return PtSegDistSq(X1, Y1, X2, Y2, px, py);
        }

        /// <summary>
        /// Calculates squared distance from a specified point (px, py) to this directional line.
        /// </summary>
        /// <param name="pt">The point (px, py) to be checked from which the distance is to be
        /// calculated.</param>
        /// <returns>The squared distance between a specified point and a line.</returns>
        public double PtSegDistSq(Point2D pt)
        {
            return PtSegDistSq(X1, Y1, X2, Y2, pt.X, pt.Y);
        }

        /// <summary>
        /// Calculates the distance from a specified point (px, py) to this directional line.
        /// </summary>
        /// <param name="px">The x coordinate of a specified point (px, py)
        /// from which distance is calculated to the line.</param>
        /// <param name="py">The y coordinate of a specified point (px, py)
        /// from which distance is calculated to the line.</param>
        /// <returns>The distance between a specified point and a line.</returns>
        public double PtSegDist(double px, double py)
        {
            return PtSegDist(X1, Y1, X2, Y2, px, py);
        }

        /// <summary>
        /// Calculates the distance from a specified point (px, py) to this directional line.
        /// </summary>
        /// <param name="pt">The point (px, py) to be checked from which the distance is to be
        /// calculated.</param>
        /// <returns>The distance between a specified point and a line.</returns>
        public double PtSegDist(Point2D pt)
        {
            return PtSegDist(X1, Y1, X2, Y2, pt.X, pt.Y);
        }

        /// <summary>
        /// Computes the squared distance from a specified point (px, py) to a infinite directional
        /// line determined from x1,y1 and x2,y2.
        /// </summary>
        /// <param name="x1">The x coordinate of a starting point (x1, y1) of a line.</param>
        /// <param name="y1">The y coordinate of a starting point (x1, y1) of a line.</param>
        /// <param name="x2">The x coordinate of an end point x2, y2 of a line.</param>
        /// <param name="y2">The y coordinate of an end point x2, y2 of a line.</param>
        /// <param name="px">The x coordinate of a specified point (px, py) from which 
        /// squared distance to the line is to be determined.</param>
        /// <param name="py">The y coordinate of a specified point (px, py) from which 
        /// squared distance to the line is to be determined.</param>
        /// <returns>The squared distance from a specified point to a line line.</returns>
        public static double PtLineDistSq(double x1, double y1, double x2,
            double y2, double px, double py)
        {
            // This uses the same relative setup as PtSegDistSq, but without clamping to the
            // endpoints, so the distance is to the infinite line. Example for (0,0)-(4,0) and the
            // point (10,3): dot = 40 and projlenSqr = 1600 / 16 = 100, giving 100 + 9 - 100 = 9.
            // The segment distance squared would be 36 + 9 = 45.
            x2 -= x1;
            y2 -= y1;
            px -= x1;
            py -= y1;
            double dotprod = px * x2 + py * y2;
            // When both endpoints coincide, dotprod and the divisor are both 0. IEEE 0/0 is NaN,
            // so the result is NaN.
            double projlenSqr = dotprod * dotprod
                / (x2 * x2 + y2 * y2);
            double lenSqr = px * px + py * py - projlenSqr;
            if (lenSqr < 0.0)
                lenSqr = 0.0;
            return lenSqr;
        }

        /// <summary>
        /// Computes the distance from a specified point (px, py) to a infinite directional
        /// line determined from x1,y1 and x2,y2.
        /// </summary>
        /// <param name="x1">The x coordinate of a starting point (x1, y1) of a line.</param>
        /// <param name="y1">The y coordinate of a starting point (x1, y1) of a line.</param>
        /// <param name="x2">The x coordinate of an end point x2, y2 of a line.</param>
        /// <param name="y2">The y coordinate of an end point x2, y2 of a line.</param>
        /// <param name="px">The x coordinate of a specified point (px, py) from which
        /// distance to the line is to be determined.</param>
        /// <param name="py">The y coordinate of a specified point (px, py) from which 
        /// distance to the line is to be determined.</param>
        /// <returns>The distance from a specified point to a line.</returns>
        public static double PtLineDist(double x1, double y1, double x2,
            double y2, double px, double py)
        {
            return Math.Sqrt(PtLineDistSq(x1, y1, x2, y2, px, py));
        }

        /// <summary>
        /// Calculates squared distance from a specified point (px, py) to a this infinite 
        /// directional line.
        /// </summary>
        /// <param name="px">The x coordinate of a specified point (px, py) from which
        /// distance to the line is to be determined.</param>
        /// <param name="py">The y coordinate of a specified point (px, py) from which
        /// distance to the line is to be determined.</param>
        /// <returns>The squared distance from a specified point to a line.</returns>
        public double PtLineDistSq(double px, double py)
        {
            return PtLineDistSq(X1, Y1, X2, Y2, px, py);
        }

        /// <summary>
        /// Calculates squared distance from a specified point (px, py) to a this infinite 
        /// directional line.
        /// </summary>
        /// <param name="pt">The point (px, py) from which the squared distance to
        /// the line is be calculated.</param>
        /// <returns>The squared distance from a specified point to a line.</returns>
        public double PtLineDistSq(Point2D pt)
        {
            return PtLineDistSq(X1, Y1, X2, Y2, pt.X, pt.Y);
        }

        /// <summary>
        /// Calculates the distance from a specified point (px, py) to a this infinite 
        /// directional line.
        /// </summary>
        /// <param name="px">The x coordinate of a specified point (px, py) from which
        /// distance to the line is to be determined.</param>
        /// <param name="py">The y coordinate of a specified point (px, py) from which
        /// distance to the line is to be determined.</param>
        /// <returns>The distance from a specified point to a line.</returns>
        public double PtLineDist(double px, double py)
        {
            return PtLineDist(X1, Y1, X2, Y2, px, py);
        }

        /// <summary>
        /// Calculates the distance from a specified point (px, py) to a this infinite 
        /// directional line.
        /// </summary>
        /// <param name="pt">The point (px, py) from which the distance to
        /// the line is be calculated.</param>
        /// <returns>The distance from a specified point to a line.</returns>
        public double PtLineDist(Point2D pt)
        {
            return PtLineDist(X1, Y1, X2, Y2, pt.X, pt.Y);
        }

        /// <summary>
        /// Determines whether specified coordinates are located inside the boundaries of this line2D object.
        /// A line has no interior, so this always returns false.
        /// </summary>
        /// <param name="x">The x coordinate of a checked point (x, y).</param>
        /// <param name="y">The y coordinate of a checked point (x, y).</param>
        /// <returns>Always false.</returns>
        public bool Contains(double x, double y)
        {
            return false;
        }

        /// <summary>
        /// Determines whether specified coordinates (2D point) are located inside the boundaries of 
        /// this line2D object. A line has no interior, so this always returns false.
        /// </summary>
        /// <param name="p">The <see cref="Point2D" /> of a double precision that represents
        /// the x and y coordinate of a checked point (x, y).</param>
        /// <returns>Always false.</returns>
        public bool Contains(Point2D p)
        {
            return false;
        }

        /// <summary>
        /// Checks whether a specified rectangle intersects a this line
        /// </summary>
        /// <param name="x">The x coordinate to be checked</param>
        /// <param name="y">The y coordinate to be checked</param>
        /// <param name="w">The width of the rectangle</param>
        /// <param name="h">The height of the rectangle</param>
        /// <returns>True if the rectangle intersects this line, false otherwise.</returns>
        public bool Intersects(double x, double y, double w, double h)
        {
            return Intersects(new Rectangle2D(x, y, w, h));
        }

        /// <summary>
        /// Checks whether a specified rectangle intersects a this line
        /// </summary>
        /// <param name="r">Rectangle to be checked</param>
        /// <returns>True if the rectangle intersects this line, false otherwise.</returns>
        public bool Intersects(Rectangle2D r)
        {
            return r.IntersectsLine(X1, Y1, X2, Y2);
        }

        /// <summary>
        /// Determines whether specified coordinates are located inside the boundaries of 
        /// this line2D object. A line has no interior, so this always returns false.
        /// </summary>
        /// <param name="x">The x coordinate of a checked point (x, y).</param>
        /// <param name="y">The y coordinate of a checked point (x, y).</param>
        /// <param name="w">The x coordinate of a bounding point (x+w, y+h).</param>
        /// <param name="h">The y coordinate of a bounding point (x+w, y+h).</param>
        /// <returns>Always false.</returns>
        public bool Contains(double x, double y, double w, double h)
        {
            return false;
        }

        /// <summary>
        /// Calculates the cross point between this and current line.
        /// </summary>
        /// <param name="line">The line to be intersected with this line.</param>
        /// <returns>The cross point between lines.</returns>
        public Point2D CalculateCrossPoint(Line2D line)
        {
            // det is not a determinant but the parameter t along the argument line, and the result
            // is line.P1 + t·(line.P2 - line.P1). Both lines are treated as infinite, so a t
            // outside [0, 1] gives a point beyond the argument's endpoints, and the two segments
            // need not actually meet there. Example: this (0,0)-(2,2) and line (0,2)-(2,0) give t
            // = 4 / 8 = 0.5 and the point (1,1). For parallel or collinear lines the denominator
            // is 0, and IEEE division then yields infinite or NaN coordinates.
            double det = ((X2 - X1) * (line.Y1 - Y1) - (Y2 - Y1) * (line.X1 - X1))
                         /
                         ((Y2 - Y1) * (line.X2 - line.X1) - (X2 - X1) * (line.Y2 - line.Y1));

            return new Point2D(line.X1 + det * (line.X2 - line.X1), line.Y1 + (det) * (line.Y2 - line.Y1));
            
        }

        /// <summary>
        /// Determines whether a <see cref="Rectangle2D" /> is entirely contained within the 
        /// boundaries of this <see cref="Line2D" /> object. A line has no interior, so this always returns false.
        /// </summary>
        /// <param name="r">The rectangle2D that is to be tested.</param>
        /// <returns>Always false.</returns>
        public bool Contains(Rectangle2D r)
        {
            return false;
        }

        /// <summary>
        /// Returns the rectangular boundaries of a <see
        /// cref="Line2D" /> object.
        /// </summary>
        /// <returns>The rectangle that represents the boundaries of a Line2D object.</returns>
        public Rectangle2D GetBounds()
        {
            return GetBounds2D().GetBounds();
        }

        /// <summary>
        /// Returns an iteration object that defines the boundaries of this <see
        /// cref="Line2D" /> object.
        /// </summary>
        /// <param name="at">The <see cref="AffineTransform"/> to apply to this iterator.</param>
        /// <returns>The <see cref="PathIterator"/> of this <see cref="Line2D"/>.</returns>
        public PathIterator GetPathIterator(AffineTransform at)
        {
            return new LineIterator(this, at);
        }

        /// <summary>
        /// Returns an iteration object that defines the boundaries of this <see
        /// cref="Line2D" /> object.
        /// </summary>
        /// <param name="at">The <see cref="AffineTransform"/> to apply to this iterator.</param>
        /// <param name="flatness">The flatness value for a <see cref="PathIterator"/></param>
        /// <returns>The <see cref="PathIterator"/> of this <see cref="Line2D"/>.</returns>
        public PathIterator GetPathIterator(AffineTransform at, double flatness)
        {
            // flatness is not used. A straight segment has nothing to flatten, so both overloads
            // build the same iterator.
            return new LineIterator(this, at);
        }

        /// <summary>
        /// Calculates vector defined by x1,y1 and x2, y2 coordinates. 
        /// </summary>
        /// <param name="normalize">True to return the normalized vector.</param>
        /// <returns>The vector defined by x1,y1 and x2,y2 coordinates.</returns>
        public Vector2D GetVector(bool normalize)
        {
            // The vector runs from P1 to P2, so reversing the line reverses this vector and the
            // normal that GetNormal derives from it.
            Vector2D qwe = new Vector2D(GetP1(), GetP2());
            if (normalize)
                qwe.Normalize();
            return qwe;
        }

        /// <summary>
        /// Calculates the distance from this line segment to a specified point.
        /// </summary>
        /// <param name="point">The point from which the distance is calculated</param>
        /// <returns>Distance between this line segment and the point</returns>
        public double GetDistanceFromPoint(Point2D point)
        {
            // This measures distance to the segment; PtLineDist measures distance to the infinite
            // line.
            return this.PtSegDist(point);
        }

        /// <summary>
        /// Gets the normalized normal vector of this line.
        /// </summary>
        public Vector2D GetN1()
        {
            return GetNormal(true);
        }

        /// <summary>
        /// Gets the normalized normal vector of this line; the same as <see cref="GetN1"/>.
        /// </summary>
        public Vector2D GetN2()
        {
            return GetN1();
        }

        /// <summary>
        /// Moves this line by specified vector
        /// </summary>
        /// <param name="vector">The move vector</param>
        public void MoveToVector(Vector2D vector)
        {
            // Both endpoints move by the same vector, so length and direction stay the same.
            SetLine(GetP1() + vector, GetP2() + vector);
        }

        /// <summary>
        /// Applies specified affine transformation to the current line
        /// </summary>
        /// <param name="transform">AffineTransform matrix to apply on</param>
        public void ApplyTransformation(AffineTransform transform)
        {
            // This changes the line in place. Transform applies the same mapping but returns a new
            // line and leaves this one unchanged.
            SetLine(transform.Transform(GetP1()), transform.Transform(GetP2()));
        }

        /// <summary>
        /// Gets the first control point of a Bessier route. A line has none, so NaN is returned.
        /// </summary>
        /// <returns>A NaN point</returns>
        public Point2D GetCtrlP1()
        {
            return Point2D.NaN;
        }

        /// <summary>
        /// Sets the first control point of a Bessier route. A line has none, so this does nothing.
        /// </summary>
        /// <param name="p">The X,Y parameters of the first control point</param>
        public void SetCtrlP1(Point2D p)
        {
            
        }

        /// <summary>
        /// Gets the second control point of a Bessier route. A line has none, so NaN is returned.
        /// </summary>
        /// <returns>A NaN point</returns>
        public Point2D GetCtrlP2()
        {
            return Point2D.NaN;
        }

        /// <summary>
        /// Sets the second control point of a Bessier route. A line has none, so this does nothing.
        /// </summary>
        /// <param name="p">The X,Y parameters of the second control point</param>
        public void SetCtrlP2(Point2D p)
        {
            
        }

        /// <summary>
        /// Applies an AffineTransform to line and returns the changed line.
        /// </summary>
        /// <param name="at">The AffineTransform to apply to the line</param>
        /// <returns>A copy of this line with transformation applied</returns>
        public Line2D Transform(AffineTransform at)
        {
            Point2D dsP1 = at.Transform(GetP1());
            Point2D dsP2 = at.Transform(GetP2());

            return new Line2D(dsP1, dsP2);
        }

        /// <summary>
        /// Checks whether specified point belongs to this line
        /// </summary>
        /// <param name="point">Point to be checked</param>
        /// <returns>True if the point belongs to this line, false otherwise.</returns>
        public bool IsPointBelongToLine(Point2D point)
        {
            if (point.IsNaN())
                return false;

            // The default tolerance is compared with the squared distance, so 1e-2 allows a point
            // up to 0.1 from the segment.
            return IsPointBelongToLine(point, 1e-2);            
        }

        /// <summary>
        /// Checks whether specified point belongs to this line
        /// </summary>
        /// <param name="point">Point to be checked</param>
        /// <param name="eps">Accuracy to check it</param>
        /// <returns>True if the point belongs to this line, false otherwise.</returns>
        public bool IsPointBelongToLine(Point2D point, double eps)
        {
            if (point.IsNaN())
                return false;

            // This is the distance to the segment, so a point on the extension past an endpoint
            // fails once it is farther than √eps. eps is compared with a squared distance: 0.04
            // allows 0.2.
            double z = this.PtSegDistSq(point);

            if (Double.IsNaN(z))
                return true;

            return z <= eps;
        }

        /// <summary>
        /// Calculates a copy of this line
        /// </summary>
        /// <returns>The copy of this line</returns>
        public Shape Copy()
        {
            // MemberwiseClone is shallow, but the fields declared here are all doubles, so the
            // copy's endpoints are independent of this line.
            return (Line2D)MemberwiseClone();
        }

        /// <summary>
        /// Checks whether this line is NaN
        /// </summary>
        /// <returns>True if any coordinate is NaN, false otherwise.</returns>
        public bool IsNaN()
        {
            return Double.IsNaN(m_x1) || Double.IsNaN(m_x2) || Double.IsNaN(m_y1)
                   || Double.IsNaN(m_y2);
        }

        /// <summary>
        /// Checks whether this line is vertical
        /// </summary>
        /// <returns>True if the line is vertical, false otherwise</returns>
        public bool IsVertical()
        {
            double angl = Math.Abs(GetVector(false).GetAngle(Vector2D.OrtY));
            // This accepts angles within 0.01 radians of 0 or π, so the line counts as vertical
            // whichever way it points.
            return ((angl < 1e-2) || ((angl > (Math.PI - 1e-2)) && (angl < Math.PI + 1e-2)));
        }

        /// <summary>
        /// Checks whether this line is horizontal
        /// </summary>
        /// <returns>True if the line is horizontal, false otherwise</returns>
        public bool IsHorizontal()
        {
            double angl = Math.Abs(GetVector(false).GetAngle(Vector2D.OrtX));
            // This accepts angles within 0.01 radians of 0 or π, so the line counts as horizontal
            // whichever way it points.
            return ((angl < 1e-2) || ((angl > (Math.PI - 1e-2)) && (angl < Math.PI + 1e-2)));
        }

        /// <summary>
        /// Gets the normal vector to this line
        /// </summary>
        /// <param name="normalize">True to return normalized vector, false to just calculate 
        /// line parameters</param>
        /// <returns>The normal vector</returns>
        public Vector2D GetNormal(bool normalize)
        {
            return GetVector(normalize).Normal();
        }


        /// <summary>
        /// Gets the projection point in this line2D for specified point
        /// </summary>
        /// <param name="p">point to obtain the projection for</param>
        /// <returns>Point which is a projection in line2D</returns>
        public Point2D GetProjection(Point2D p)
        {
            // The line through p along this normal is intersected with this line taken as
            // infinite, so the projection can fall beyond P1 or P2. Example: this (0,0)-(4,0) and
            // p (1,3) give (1,0).
            Vector2D n = GetNormal(false);
            Line2D line = new Line2D(p, n);

            // find an intersection point
            double a1 = m_x1 - m_x2, b1 = m_y1 - m_y2;
            double a2 = line.GetP1().X - line.GetP2().X, b2 = line.GetP1().Y - line.GetP2().Y;
            // det is the cross product of the two unnormalized direction vectors. The 1e-3 limit
            // is absolute, so it depends on the vectors' lengths as well as on the angle between
            // them. A zero-length or very short line returns NaN even though the two directions
            // are perpendicular.
            double det = a1 * b2 - a2 * b1;
            // no intersection
            if (Math.Abs(det) <= 1e-3)
                return Point2D.NaN;
            // c1 and c2 combine each line's first point with its direction. The two quotients
            // below are Cramer's rule for the point where the two lines cross.
            double c1 = m_y1 * a1 - m_x1 * b1, c2 = line.GetP1().Y * a2 - line.GetP1().X * b2;
            double x = (c1 * a2 - c2 * a1) / det, y = (c1 * b2 - c2 * b1) / det;

            return new Point2D(x, y);
        }

        /// <summary>
        /// Enlarges the line by specified distance
        /// </summary>
        /// <param name="enlargeDistance">The distance to enlarge this line by</param>
        public void Enlarge(double enlargeDistance)
        {
            // This unit vector runs along P1→P2. P1 moves back and P2 moves forward by the
            // distance, so the length grows by 2·enlargeDistance. Example: (0,0)-(4,0) with 1
            // gives (-1,0)-(5,0), length 6. With -3 it gives (3,0)-(1,0), which points the other
            // way.
            Vector2D normal = GetVector(true);
            // The direction is computed once, before either endpoint moves, so P2 is pushed along
            // the original direction.
            SetP1(GetP1() - normal * enlargeDistance);
            SetP2(GetP2() + normal * enlargeDistance);
        }

        /// <summary>
        /// Returns a copy of this line which is enlarged at both ends by the specified distance.
        /// </summary>
        /// <param name="scale">The distance to enlarge the copy by at each end</param>
        /// <returns>The enlarged copy of this line</returns>
        public Line2D GetEnlargedLine(double scale)
        {
            // Only the copy is enlarged, so this line is left unchanged. scale is a distance added
            // at each end, not a factor.
            Line2D l = (Line2D)Copy();
            
            l.Enlarge(scale);

            return l;
        }

        /// <summary>
        /// Shifts this line in perpendicular direction by dist.
        /// </summary>
        /// <param name="shiftVector">Vector of perpendicular direction</param>
        /// <param name="distance">distance to shift this line by</param>
        public void Shift(Vector2D shiftVector, double distance)
        {
            // shiftVector is neither normalized nor checked for perpendicularity here. Both
            // endpoints move by its length times distance, so (0,2) with 1.5 moves them by 3.
            SetP1(GetP1() + shiftVector * distance);
            SetP2(GetP2() + shiftVector * distance);
        }

        /// <summary>
        /// Inverses this line 
        /// </summary>
        public void Inverse()
        {
            // The first endpoint is saved because X1 and Y1 are overwritten before X2 and Y2 are
            // assigned. The swap flips the vector, the normal and the RelativeCCW signs.
            double x1 = X1;
            double y1 = Y1;

            X1 = X2;
            Y1 = Y2;

            X2 = x1;
            Y2 = y1;
        }
    }
}
