using System;

namespace Priteza.Geom2D
{
	/// <summary>
	/// Intersection between lines, segments, polygons, etc.
	/// </summary>
	public class Intersection
	{
		#region Epsilon
		/// <summary>
		/// Returns epsilon
		/// </summary>
		public static double Epsilon { get { return m_epsilon; } }
		/// <summary>
		/// Default tolerance for the overloads that take no epsilon. CheckCircleAndSegment and
		/// CircleAndCircle use their own literal tolerances and ignore this value.
		/// </summary>
		static double m_epsilon = 0.00001;
		#endregion
		#region Circle and Line/Segment
		/// <summary>
		/// Intersection between the circle and the Segment2D
		/// </summary>
		/// <param name="c">circle's center</param>
		/// <param name="rSqr">circle's squared radius</param>
		/// <param name="s">segment</param>
		/// <returns>Intersection point</returns>
		public static Point2D CircleAndSegment( Point2D c, double rSqr, Segment2D s )
		{
			return CircleAndSegment( c, rSqr, s.P1, s.P2 );
		}

		/// <summary>
		/// Checks the intersection between circle and segment
		/// </summary>
		/// <param name="c">circle's center</param>
		/// <param name="rSqr">circle's squared radius</param>
		/// <param name="s">segment to check</param>
		/// <returns>true/false</returns>
		public static bool CheckCircleAndSegment( Point2D c, double rSqr, Segment2D s )
		{
			return CheckCircleAndSegment( c, rSqr, s.P1, s.P2 );
		}

		/// <summary>
		/// Intersection between circle and segment
		/// </summary>
		/// <param name="c">circle's center</param>
		/// <param name="rSqr">circle's squared radius</param>
		/// <param name="p1">segment's first point</param>
		/// <param name="p2">segment's second point</param>
		/// <returns>Intersection point</returns>
		public static Point2D CircleAndSegment( Point2D c, double rSqr, Point2D p1, Point2D p2 )
		{
			return CircleAndSegment( c.X, c.Y, rSqr, p1.X, p1.Y, p2.X, p2.Y );
		}

		/// <summary>
		/// Checkc intersection between circle and segment
		/// </summary>
		/// <param name="c">circle's center</param>
		/// <param name="rSqr">circle's squared radius</param>
		/// <param name="p1">segment's first point</param>
		/// <param name="p2">segment's second point</param>
		/// <returns>true/false</returns>
		public static bool CheckCircleAndSegment( Point2D c, double rSqr, Point2D p1, Point2D p2 )
		{
			return CheckCircleAndSegment( c.X, c.Y, rSqr, p1.X, p1.Y, p2.X, p2.Y );
		}

		/// <summary>
		/// Intersection between circle and segment
		/// </summary>
		/// <param name="x0">X coordinate of the circle's center</param>
		/// <param name="y0">Y coordinate of the circle's center</param>
		/// <param name="rSqr">circle's squared radius</param>
		/// <param name="x1">X coordinate of the segment's first point</param>
		/// <param name="y1">Y coordinate of the segment's first point</param>
		/// <param name="x2">X coordinate of the segment's second point</param>
		/// <param name="y2">Y coordinate of the segment's second point</param>
		/// <returns>Intersection point</returns>
		public static Point2D CircleAndSegment(	double x0, double y0, double rSqr,
												double x1, double y1, double x2, double y2 )
		{
			// The segment is written as P(h) = p1 + h*(p2 - p1). Putting that into |P - c|^2 =
			// rSqr gives e*h^2 + i*h + f = 0, where e is the squared segment length.
			double a, b, c, d, e, i, f, g, h;
			a = x2 - x1;
			b = x1 - x0;
			c = y2 - y1;
			d = y1 - y0;
			e = a * a + c * c;
			i = 2 * (a * b + c * d);
			f = b * b + d * d - rSqr;
			// g is the discriminant. When it is negative, Math.Sqrt returns NaN and the point that
			// comes back is NaN. When e is 0, because both ends are the same point, the division
			// makes NaN or infinity.
			g = i * i - 4 * e * f;
			// Only the larger root is used, so this is the crossing nearer p2 along the line.
			// Nothing checks that h lies in 0..1, so the point can fall outside the segment.
			h = (-i + Math.Sqrt(g)) / (2 * e);

			// Example: centre (0,0), rSqr 1, segment (-2,0)-(2,0). Then e=16, i=0, f=3, g=192,
			// h=0.75, and the point is (1,0).
			return new Point2D(x1 + (x2 - x1) * h, y1 + (y2 - y1) * h);
		}

		/// <summary>
		/// Checks intersection between circle and segment
		/// </summary>
		/// <param name="x0">X coordinate of the circle's center</param>
		/// <param name="y0">Y coordinate of the circle's center</param>
		/// <param name="r2">circle's squared radius</param>
		/// <param name="x1">X coordinate of the segment's first point</param>
		/// <param name="y1">Y coordinate of the segment's first point</param>
		/// <param name="x2">X coordinate of the segment's second point</param>
		/// <param name="y2">Y coordinate of the segment's second point</param>
		/// <returns>true/false</returns>
		public static bool CheckCircleAndSegment(	double x0, double y0, double r2,
													double x1, double y1, double x2, double y2 )
		{
			double eps = 0.00001;
			
			// These are the same quadratic coefficients as in CircleAndSegment. c is the squared
			// length, d is the linear term and e is the constant term (squared distance from p1 to
			// the centre, minus r2).
			double dx = x2 - x1,
				dy = x1 - x0,
				a = y2 - y1,
				b = y1 - y0,
				c = (dx * dx + a * a),
				d = 2 * (dx * dy + a * b),
				e = (dy * dy + b * b - r2),
				f = (d * d - 4 * c * e);

			// A zero-length segment is a single point. It counts as a hit only when that point
			// lies on the circle, within eps.
			if( c < eps ) // No line definition
				return Math.Abs( e ) < eps;

			// A negative discriminant means the infinite line misses the circle.
			if( f < 0 )
				return false;

			// Line definition is correct
			double x2x = d, x3x = 2 * c + d;
			// The roots are h = (-d ± sqrt(f)) / 2c. With x2x = d and x3x = 2c + d, at least one
			// root lies in [0,1] exactly when sqrt(f) falls between |d| and |2c + d|, depending on
			// the signs. Comparing squares avoids calling Math.Sqrt.
			if( x3x < 0 )
				return x3x * x3x <= f && f <= x2x * x2x;
			else if( x2x < 0 )
				return f <= x3x * x3x || f <= x2x * x2x;
			else
				return x2x * x2x <= f && f <= x3x * x3x;
		}
		#endregion
		#region Circle and Line/Segment with more intersection points
		/// <summary>
		/// Intersection between line and circle
		/// </summary>
		/// <param name="p0">circle's center</param>
		/// <param name="rSqr">circle's squared radius</param>
		/// <param name="l">line</param>
		/// <param name="r0">first intersection point</param>
		/// <param name="r1">second intersection point</param>
		/// <returns>Number of intersection points: 0 - 2</returns>
		public static int CircleAndLine( Point2D p0, double rSqr, StreightLine2D l,
			out Point2D r0, out Point2D r1 )
		{
			return CircleAndLine( p0, rSqr, l.P1, l.P2, out r0, out r1 );
		}

		/// <summary>
		/// Gets the first intersection points of the line and circle
		/// </summary>
		/// <param name="p0">circle's coordinates</param>
		/// <param name="rSqr">circle's squared radius</param>
		/// <param name="l">line</param>
		/// <returns>first intersection point</returns>
		public static Point2D CircleAndLineFirst( Point2D p0, double rSqr, StreightLine2D l )
		{
			return CircleAndLineFirst( p0, rSqr, l.P1, l.P2 );
		}

		/// <summary>
		/// Gets the last intersection point of the line and circle
		/// </summary>
		/// <param name="p0">circle's center</param>
		/// <param name="rSqr">circle's squared radius</param>
		/// <param name="l">line</param>
		/// <returns>second intersection point</returns>
		public static Point2D CircleAndLineLast( Point2D p0, double rSqr, StreightLine2D l )
		{
			return CircleAndLineLast( p0, rSqr, l.P1, l.P2 );
		}

		/// <summary>
		/// Intersection between the circle and the line defined by two points
		/// </summary>
		/// <param name="p0">center</param>
		/// <param name="rSqr">squared radius</param>
		/// <param name="p1">first line's point</param>
		/// <param name="p2">second line's point</param>
		/// <param name="r0">first intersection point</param>
		/// <param name="r1">second intersection point</param>
		/// <returns>number of intersections : 0-2</returns>
		public static int CircleAndLine( Point2D p0, double rSqr, Point2D p1, Point2D p2,
			out Point2D r0, out Point2D r1 )
		{
			return CircleAndLine( p0.X, p0.Y, rSqr, p1.X, p1.Y, p2.X, p2.Y, out r0, out r1 );
		}

		/// <summary>
		/// Intersection between the circle and the line defined by two points
		/// </summary>
		/// <param name="p0">center</param>
		/// <param name="rSqr">squared radius</param>
		/// <param name="p1">line's first point</param>
		/// <param name="p2">line's second point</param>
		/// <returns>first intersection point</returns>
		public static Point2D CircleAndLineFirst( Point2D p0, double rSqr, Point2D p1,
			Point2D p2 )
		{
			return CircleAndLineFirst( p0.X, p0.Y, rSqr, p1.X, p1.Y, p2.X, p2.Y );
		}

		/// <summary>
		/// Intersection between the circle and the line defined by two points
		/// </summary>
		/// <param name="p0">center</param>
		/// <param name="rSqr">squared radius</param>
		/// <param name="p1">line's first point</param>
		/// <param name="p2">line's second point</param>
		/// <returns>last intersection point</returns>
		public static Point2D CircleAndLineLast( Point2D p0, double rSqr, Point2D p1,
			Point2D p2 )
		{
			return CircleAndLineLast( p0.X, p0.Y, rSqr, p1.X, p1.Y, p2.X, p2.Y );
		}

		/// <summary>
		/// Intersection of a circle and a line defined by two points
		/// </summary>
		/// <param name="x0">X coordinate of the center</param>
		/// <param name="y0">Y coordinate of the center</param>
		/// <param name="rSqr">squared radius</param>
		/// <param name="x1">X coordinate of the line's first point</param>
		/// <param name="y1">Y coordinate of the line's first point</param>
		/// <param name="x2">X coordinate of the line's second point</param>
		/// <param name="y2">Y coordinate of the line's second point</param>
		/// <param name="p0">first intersection point on the line</param>
		/// <param name="p1">second intersection point on the line</param>
		/// <returns>number of intersections</returns>
		public static int CircleAndLine(	double x0, double y0, double rSqr,
											double x1, double y1, double x2, double y2,
											out Point2D p0, out Point2D p1 )
		{
			// The coefficients are the same as in CircleAndSegment. u0 and v0 are the two line
			// parameters, and the line is not clipped to p1..p2.
			double a, b, c, d, e, f, g, h, u0, v0;
			a = x2 - x1;
			b = x1 - x0;
			c = y2 - y1;
			d = y1 - y0;
			e = a * a + c * c;
			f = 2 * (a * b + c * d);
			g = b * b + d * d - rSqr;
			h = f * f - 4 * e * g;

			// Both outputs are set to NaN so that callers can test IsNaN whatever the count.
			if( h < 0 )
			{
				p0 = Point2D.NaN;
				p1 = Point2D.NaN;
				return 0;
			}
			else if( h == 0 )
			{
				u0 = -f / (2 * e);
				p0 = p1 = new Point2D( x1 + (x2 - x1) * u0,
					y1 + (y2 - y1) * u0 );
				return 1;
			}
			else
			{
				// u0 uses the minus root, so p0 is the crossing nearer p1 along the direction
				// p1->p2 (when e > 0). p1 is the crossing farther along.
				u0 = (-f - Math.Sqrt( h )) / (2 * e);
				v0 = (-f + Math.Sqrt( h )) / (2 * e);

				p0 = new Point2D( x1 + (x2 - x1) * u0, y1 + (y2 - y1) * u0 );
				p1 = new Point2D( x1 + (x2 - x1) * v0, y1 + (y2 - y1) * v0 );
				return 2;
			}
		}

		/// <summary>
		/// Intersection of a circle and a line defined by two points
		/// </summary>
		/// <param name="x0">X coordinate of the center</param>
		/// <param name="y0">Y coordinate of the center</param>
		/// <param name="rSqr">squared radius</param>
		/// <param name="x1">X coordinate of the line's first point</param>
		/// <param name="y1">Y coordinate of the line's first point</param>
		/// <param name="x2">X coordinate of the line's second point</param>
		/// <param name="y2">Y coordinate of the line's second point</param>
		/// <returns>first intersection point on the line</returns>
		public static Point2D CircleAndLineFirst(	double x0, double y0, double rSqr,
													double x1, double y1, double x2, double y2 )
		{
			// This is the same as CircleAndLine, but it returns only the minus root, which is
			// CircleAndLine's p0. A tangent gives the single touching point.
			double a, b, c, d, e, f, g, h, v0;
			a = x2 - x1;
			b = x1 - x0;
			c = y2 - y1;
			d = y1 - y0;
			e = a * a + c * c;
			f = 2 * (a * b + c * d);
			g = b * b + d * d - rSqr;
			h = f * f - 4 * e * g;

			if( h < 0 )
				return Point2D.NaN;
			else
			{
				v0 = (-f - Math.Sqrt( h )) / (2 * e);

				return new Point2D( x1 + (x2 - x1) * v0, y1 + (y2 - y1) * v0 );
			}
		}

		/// <summary>
		///  Intersection of a circle and a line defined by two points
		/// </summary>
		/// <param name="x0">X coordinate of the center</param>
		/// <param name="y0">Y coordinate of the center</param>
		/// <param name="rSqr">squared radius</param>
		/// <param name="x1">X coordinate of the line's first point</param>
		/// <param name="y1">Y coordinate of the line's first point</param>
		/// <param name="x2">X coordinate of the line's second point</param>
		/// <param name="y2">Y coordinate of the line's second point</param>
		/// <returns>second intersection point on the line</returns>
		public static Point2D CircleAndLineLast(	double x0, double y0, double rSqr,
													double x1, double y1, double x2, double y2 )
		{
			// Returns only the plus root, which is CircleAndLine's p1.
			double a, b, c, d, e, f, g, h, v0;
			a = x2 - x1;
			b = x1 - x0;
			c = y2 - y1;
			d = y1 - y0;
			e = a * a + c * c;
			f = 2 * (a * b + c * d);
			g = b * b + d * d - rSqr;
			h = f * f - 4 * e * g;

			if( h < 0 )
				return Point2D.NaN;
			else
			{
				v0 = (-f + Math.Sqrt( h )) / (2 * e);

				return new Point2D( x1 + (x2 - x1) * v0, y1 + (y2 - y1) * v0 );
			}
		}
		#endregion
		#region Segments
		/// <summary>
		/// Do the segments intersect ?
		/// </summary>
		/// <param name="s1">the first segment</param>
		/// <param name="s2">the second segment</param>
		/// <param name="bIncludeEndingPoints">true if the ending points must be considered</param>
		/// <returns>true if the segments intersect</returns>
		public static bool CheckSegments( Segment2D s1, Segment2D s2, bool bIncludeEndingPoints )
		{
			return CheckSegments( s1, s2, bIncludeEndingPoints, Epsilon );
		}

		/// <summary>
		/// Do the two segments intersect ?
		/// </summary>
		/// <param name="s1">the first segment</param>
		/// <param name="s2">the second segment</param>
		/// <param name="bIncludeEndingPoints">true if the ending points are considered</param>
		/// <param name="epsilon">tolerance's value</param>
		/// <returns>true if they intersect</returns>
		public static bool CheckSegments( Segment2D s1, Segment2D s2, bool bIncludeEndingPoints,
			double epsilon )
		{
			return !(Segments( s1, s2, bIncludeEndingPoints, epsilon ).IsNaN());
		}

		/// <summary>
		/// Intersection between two segments
		/// </summary>
		/// <param name="s1">the first segment</param>
		/// <param name="s2">the second segment</param>
		/// <param name="bIncludeEndingPoints">true if the ending points must be considered</param>
		/// <returns>the intersection point or NaN if there are no intersection</returns>
		public static Point2D Segments( Segment2D s1, Segment2D s2, bool bIncludeEndingPoints )
		{
			return Segments( s1, s2, bIncludeEndingPoints, Epsilon );
		}

		/// <summary>
		/// Intersection between two segments
		/// </summary>
		/// <param name="s1">the first segment</param>
		/// <param name="s2">the second segment</param>
		/// <param name="bIncludeEndingPoints">true if the ending points are considered</param>
		/// <param name="epsilon">tolerance's value</param>
		/// <returns>the intersection point</returns>
		public static Point2D Segments( Segment2D s1, Segment2D s2, bool bIncludeEndingPoints,
			double epsilon )
		{
			// First intersect the infinite lines. Parallel or near-parallel lines come back as NaN
			// and end the test here.
			Point2D ip = Lines( (StreightLine2D) s1, (StreightLine2D) s2, epsilon );

			if( ip.IsNaN() )
				return ip;

			// The point is then kept only if it lies inside the axis-aligned extent of both
			// segments. Because it is already on both lines, that means it lies on both segments.
			double x0 = ip.X, y0 = ip.Y;

			if( bIncludeEndingPoints )
			{
				// The bounds are widened by epsilon on each side. mx is the upper X bound and Mx
				// the lower, despite the names. This lets points at the segment ends count.
				double mx = x0 + epsilon,
					Mx = x0 - epsilon,
					my = y0 + epsilon,
					My = y0 - epsilon;

				if( ((s1.P1.X <= mx && s1.P2.X >= Mx) ||
					(s1.P1.X >= Mx && s1.P2.X <= mx)) &&
					((s1.P1.Y <= my && s1.P2.Y >= My) ||
					(s1.P1.Y >= My && s1.P2.Y <= my)) &&
					((s2.P1.X <= mx && s2.P2.X >= Mx) ||
					(s2.P1.X >= Mx && s2.P2.X <= mx)) &&
					((s2.P1.Y <= my && s2.P2.Y >= My) ||
					(s2.P1.Y >= My && s2.P2.Y <= my)) )
				{
					return new Point2D( x0, y0 );
				}
			}
			else
			{
				// Strict comparisons leave out the endpoints. An exact equality branch is needed
				// for a vertical or horizontal segment, where both ends share the coordinate of
				// the point.
				if( ((s1.P1.X < x0 && s1.P2.X > x0) || (s1.P1.X > x0 && s1.P2.X < x0) || (s1.P1.X == x0 && s1.P2.X == x0)) &&
					((s1.P1.Y < y0 && s1.P2.Y > y0) || (s1.P1.Y > y0 && s1.P2.Y < y0) || (s1.P1.Y == y0 && s1.P2.Y == y0)) &&
					((s2.P1.X < x0 && s2.P2.X > x0) || (s2.P1.X > x0 && s2.P2.X < x0) || (s2.P1.X == x0 && s2.P2.X == x0)) &&
					((s2.P1.Y < y0 && s2.P2.Y > y0) || (s2.P1.Y > y0 && s2.P2.Y < y0) || (s2.P1.Y == y0 && s2.P2.Y == y0)) )
				{
					return new Point2D( x0, y0 );
				}
			}

			return Point2D.NaN;
		}
		#endregion
		#region Lines
		/// <summary>
		/// Intersection between two lines
		/// </summary>
		/// <param name="l1">the first line</param>
		/// <param name="l2">the second line</param>
		/// <returns>the intersection point</returns>
		public static Point2D Lines( StreightLine2D l1, StreightLine2D l2 )
		{
			return Lines( l1.P1, l1.P2, l2.P1, l2.P2, Epsilon );
		}

		/// <summary>
		/// Intersection between two lines
		/// </summary>
		/// <param name="l1">the first line</param>
		/// <param name="l2">the second line</param>
		/// <param name="eps">tolerance</param>
		/// <returns>the intersection point</returns>
		public static Point2D Lines( StreightLine2D l1, StreightLine2D l2, double eps )
		{
			return Lines( l1.P1, l1.P2, l2.P1, l2.P2, eps );
		}

		/// <summary>
		/// Intersection between two lines
		/// </summary>
		/// <param name="a1">the first point of the first line</param>
		/// <param name="a2">the second point of the first line</param>
		/// <param name="b1">the first point of the second line</param>
		/// <param name="b2">the second point of the second line</param>
		/// <returns>the intersection's coordinates</returns>
		public static Point2D Lines( Point2D a1, Point2D a2, Point2D b1, Point2D b2 )
		{
			return Lines( a1, a2, b1, b2, Epsilon );
		}

		/// <summary>
		/// Intersection between two lines
		/// </summary>
		/// <param name="a1">the first point of the first line</param>
		/// <param name="a2">the second point of the first line</param>
		/// <param name="b1">the first point of the second line</param>
		/// <param name="b2">the second point of the second line</param>
		/// <param name="eps">tolerance</param>
		/// <returns>the intersection's coordinates</returns>
		public static Point2D Lines( Point2D a1, Point2D a2, Point2D b1, Point2D b2, double eps )
		{
			// The direction vectors are p and q. det is their 2D cross product, which is 0 for
			// parallel lines.
			double px = a1.X - a2.X,
				py = a1.Y - a2.Y,
				qx = b1.X - b2.X,
				qy = b1.Y - b2.Y;

			double det = px * qy - qx * py;

			// The tolerance is applied to the raw cross product, so it scales with segment length.
			// Longer segments need a larger angle before they count as parallel.
			if( Math.Abs( det ) <= eps )
				return Point2D.NaN;

			// This is the determinant form of the two-line intersection. Example: lines
			// (0,0)-(2,2) and (0,2)-(2,0) give det=8 and the point (1,1).
			double detx = a1.Y * px - a1.X * py, dety = b1.Y * qx - b1.X * qy;

			double x = (detx * qx - dety * px) / det, y = (detx * qy - dety * py) / det;

			return new Point2D( x, y );
		}
		#endregion
		#region Circle and Circle
		/// <summary>
		/// Intersection between two circles
		/// </summary>
		/// <param name="p1">the center of the first circle</param>
		/// <param name="rSqr1">the squared radius of the first circle</param>
		/// <param name="p2">the center of the second circle</param>
		/// <param name="rSqr2">the squared radius of the second circle</param>
		/// <param name="cp1">the first intersection point</param>
		/// <param name="cp2">the second intersection point</param>
		/// <returns>number of intersections : 0-2</returns>
		public static int CircleAndCircle( Point2D p1, double rSqr1, Point2D p2, double rSqr2,
			out Point2D cp1, out Point2D cp2 )
		{
			// Subtracting the two circle equations gives the radical line 2*pre2*x + 2*pre3*y =
			// pre1. That line is then substituted back into the first circle.
			double x1 = p1.X, y1 = p1.Y, x2 = p2.X, y2 = p2.Y;

			// At first preprocessing of coeficients a,b,c
			double pre1 = rSqr1 - rSqr2 + y2 * y2 - y1 * y1 + x2 * x2 - x1 * x1;
			// The branch comments below label the cases "horizontal" and "vertical" from the
			// radical line's point of view. pre2 ~ 0 means the centres share an X.
			double pre2 = x2 - x1;
			double pre3 = y2 - y1;

			double ia = double.NaN, ib = double.NaN, ic = double.NaN,
				line = double.NaN, row = double.NaN;
			// a * y^2 + b * y + c = 0

			if( Math.Abs( pre2 ) < 0.000001 )
			{// it is a horizontal line y = pre1 / (2 * pre3)
				// Concentric circles (pre2 = pre3 = 0) divide by zero here and end up with NaN or
				// infinity coefficients.
				row = pre1 / (2 * pre3);
				ia = 1;
				ib = -2 * x1;
				ic = x1 * x1 + (row - y1) * (row - y1) - rSqr1;
			}
			else if( Math.Abs( pre3 ) < 0.000001 )
			{// it is a vertical line x = pre1 / (2 * pre2)
				// When the centres share a Y, the radical line is x = const and the quadratic is
				// in y.
				line = pre1 / (2 * pre2);
				ia = 1;
				ib = -2 * y1;
				ic = y1 * y1 + (line - x1) * (line - x1) - rSqr1;
			}
			else
			{
				// straight line
				double pre4 = y1 - pre1 / (2 * pre3);
				// In the general case, y = pre1/(2*pre3) - pre5*x, which gives a quadratic in x.
				double pre5 = pre2 / pre3;
				ia = 1 + pre5 * pre5;
				ib = 2 * (pre5 * pre4 - x1);
				ic = x1 * x1 + pre4 * pre4 - rSqr1;
			}

			// The discriminant decides 0, 1 or 2 points. Values within 1e-9 of zero are treated as
			// tangent.
			double pre0 = ib * ib - 4 * ia * ic;
			cp1 = Point2D.NaN;
			cp2 = Point2D.NaN;

			if( pre0 < 0 )
			{ // 0 intersection points
				return 0;
			}
			else if( Math.Abs( pre0 ) < 0.000000001 )
			{ // 1 intersection point
				// x1 = -b / (2 * a) = x2 = -b / (2 * a)
				// y1 = pre1 / (2 * pre3) - pre2 / pre3 * x1
				// y2 = pre1 / (2 * pre3) - pre2 / pre3 * x2
				double pre6 = -ib / (2 * ia);

				if( !double.IsNaN( line ) )
				{// vertical line
					// line is set only in the same-Y branch, where the root is a y value. row is
					// set only in the same-X branch, where the root is an x value.
					cp1 = cp2 = new Point2D( line, pre6 );
				}
				else if( !double.IsNaN( row ) )
				{// horizontal line
					cp1 = cp2 = new Point2D( pre6, row );
				}
				else
				{// anything else
					cp1 = cp2 = new Point2D( pre6,
						(pre1 - 2 * pre6 * pre2) / (2 * pre3) );
				}

				return 1;
			}
			else
			{ // 2 intersections points
				// x1 = (-B + sqrt(DET))/2A
				//x2 = (-B - sqrt(DET))/2A
				//y = (pre1 - 2x*pre2)/(2*pre3)
				double sq_det, n1, n2;

				sq_det = Math.Sqrt( pre0 );
				// cp1 always takes the smaller root of the quadratic variable.
				n1 = (-ib - sq_det) / (2 * ia);
				n2 = (-ib + sq_det) / (2 * ia);
				if( !double.IsNaN( line ) )
				{// vertical line
					cp1 = new Point2D( line, n1 );
					cp2 = new Point2D( line, n2 );
				}
				else if( !double.IsNaN( row ) )
				{// horizontal line
					cp1 = new Point2D( n1, row );
					cp2 = new Point2D( n2, row );
				}
				else
				{// anything else
					cp1 = new Point2D( n1, (pre1 - 2 * n1 * pre2) / (2 * pre3) );
					cp2 = new Point2D( n2, (pre1 - 2 * n2 * pre2) / (2 * pre3) );
				}

				return 2;
			}
		}
		#endregion
	}
}
