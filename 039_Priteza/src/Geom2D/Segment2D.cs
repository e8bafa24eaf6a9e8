/*
 * Segment2D treats a StreightLine2D's two endpoints as a finite segment. It adds length, midpoint,
 * reversal and crossing tests; a crossing test first intersects the infinite lines through
 * AbsoluteCross, then checks that the point lies inside both segments' coordinate ranges. Static
 * helpers solve a quadratic in the segment parameter to find or detect a circle crossing.
 * Segment2DCollection keeps segments in order, treats them as a closed ring for neighbour lookup
 * and chains them into one path for ToArea. Transforming the collection changes the held segments
 * in place, so other holders of the same Segment2D objects see the change.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel;

namespace Priteza.Geom2D
{
	/// <summary>
	/// Endpoints and vector live in the base class; this type only adds behaviour bounded by the
	/// two ends.
	/// </summary>
	[Serializable()]
	public class Segment2D : StreightLine2D
	{
		#region Constructors
		public Segment2D()
		{
		}

		public Segment2D(StreightLine2D l) : base(l)
		{
		}

		public Segment2D(Segment2D l) : base(l)
		{
		}

		public Segment2D(Point2D p1, Point2D p2) : base(p1, p2)
		{
		}

		public Segment2D(double x1, double y1, double x2, double y2) : this(new Point2D(x1, y1), new Point2D(x2, y2))
		{
		}

		/// <summary>
		/// P2 becomes p + v, so v fixes both direction and length.
		/// </summary>
		public Segment2D(Point2D p, Vector2D v) : base(p, v)
		{
		}

		public Segment2D(Priteza.Geom2D.Shapes.Line2D line) : this(line.GetP1(), line.GetP2())
		{
		}
		#endregion

		public double LengthSqr
		{
			get { return Vector.LengthSqr(); }
		}

		public double Length
		{
			get { return Vector.Length(); }
		}

		public bool CrossedWith(Segment2D l, bool bIncludeEndingPoints = true)
		{
			Point2D p;
			return this.CrossedWith(l, out p, bIncludeEndingPoints);
		}

		public bool CrossedWith(Segment2D l, out Point2D crossPoint, bool bIncludeEndingPoints = true)
		{
			return this.CrossedWith(l, out crossPoint, bIncludeEndingPoints, 0.001);
		}

		/// <summary>
		/// epselon only widens the range test when bIncludeEndingPoints is true; the strict branch
		/// uses its own fixed 1e-10. Example: (0,0)-(2,2) against (0,2)-(2,0) gives the line cross
		/// (1,1), which lies strictly inside both ranges, so both branches return true.
		/// </summary>
		public bool CrossedWith(Segment2D l, out Point2D crossPoint, bool bIncludeEndingPoints, double epselon)
		{
			// Nearly parallel lines yield a NaN point and end the test here; see the DEN cutoff in
			// AbsoluteCross.
			if (!this.AbsoluteCross(l, out crossPoint))
			{
				return false;
			}
			double x = crossPoint.X;
			double y = crossPoint.Y;
			if (!bIncludeEndingPoints)
			{
				double tolerance = 1E-10;
				// Each coordinate of the cross must lie strictly between that segment's two ends.
				// The exception is a coordinate that both ends share within 1e-10, as on a
				// horizontal or vertical segment, since nothing can lie strictly between equal
				// values.
				if ((this.P1.X < x && this.P2.X > x || this.P1.X > x && this.P2.X < x || (Math.Abs(this.P1.X - x) < tolerance && Math.Abs(this.P2.X - x) < tolerance)) && (this.P1.Y < y && this.P2.Y > y || this.P1.Y > y && this.P2.Y < y || (Math.Abs(this.P1.Y - y) < tolerance && Math.Abs(this.P2.Y - y) < tolerance)) && (l.P1.X < x && l.P2.X > x || l.P1.X > x && l.P2.X < x || (Math.Abs(l.P1.X - x) < tolerance && Math.Abs(l.P2.X - x) < tolerance)) && (l.P1.Y < y && l.P2.Y > y || l.P1.Y > y && l.P2.Y < y || (Math.Abs(l.P1.Y - y) < tolerance && Math.Abs(l.P2.Y - y) < tolerance)))
				{
					crossPoint = new Point2D(x, y);
					return true;
				}
			}
			else
			{
				double maxX = x + epselon;
				double minX = x - epselon;
				double maxY = y + epselon;
				double minY = y - epselon;
				// Each pair of clauses accepts x when it lies in the segment's X span widened by
				// epselon on both sides, whichever end is larger; the same holds for Y and for the
				// other segment. A cross exactly at an endpoint therefore counts.
				if ((this.P1.X <= maxX && this.P2.X >= minX || this.P1.X >= minX && this.P2.X <= maxX) && (this.P1.Y <= maxY && this.P2.Y >= minY || this.P1.Y >= minY && this.P2.Y <= maxY) && (l.P1.X <= maxX && l.P2.X >= minX || l.P1.X >= minX && l.P2.X <= maxX) && (l.P1.Y <= maxY && l.P2.Y >= minY || l.P1.Y >= minY && l.P2.Y <= maxY))
				{
					crossPoint = new Point2D(x, y);
					return true;
				}
			}
			return false;
		}

		public Point2D Center
		{
			get { return P1 + (P2 - P1)/2; }
		}
		public Segment2D Clone()
		{
			return new Segment2D(this);
		}

		public static Point2D GetIntersectionWithCircle(Point2D c, double rSqr, Point2D p1, Point2D p2)
		{
			return GetIntersectionWithCircle(c.X, c.Y, rSqr, p1.X, p1.Y, p2.X, p2.Y);
		}

		/// <summary>
		/// Writes the point as p1 + e(p2 - p1) and solves |point - center|² = rSqr, a quadratic
		/// a2·e² + ab·e + b2 = 0, returning the point for the larger root. Example: center (0,0),
		/// rSqr 1, p1 (0,0), p2 (2,0) give a2 4, ab 0, b2 -1, disc 16, e 0.5 and the point (1,0). A
		/// negative disc makes Math.Sqrt return NaN, so the coordinates are NaN.
		/// </summary>
		public static Point2D GetIntersectionWithCircle(double x0, double y0, double rSqr, double x1, double y1, double x2, double y2)
		{
			double a = x2 - x1;
			double b = x1 - x0;
			double c = y2 - y1;
			double d = y1 - y0;
			double a2 = a * a + c * c;
			double ab = 2 * (a * b + c * d);
			double b2 = b * b + d * d - rSqr;
			double disc = ab * ab - 4 * a2 * b2;
			double sqr = Math.Sqrt(disc);
			double e = (-ab + sqr) / (2 * a2);
			return new Point2D(x1 + (x2 - x1) * e, y1 + (y2 - y1) * e);
		}
		/// <summary>
		/// Uses the same quadratic as GetIntersectionWithCircle, but only reports whether a root
		/// falls at a parameter e between 0 and 1.
		/// </summary>
		public static bool HasIntersectionWithCircle(double x0, double y0, double r2, double x1, double y1, double x2, double y2)
		{
			double a = x2 - x1;
			double b = x1 - x0;
			double c = y2 - y1;
			double d = y1 - y0;
			double a2 = (a * a + c * c);
			double abby = 2 * (a * b + c * d);
			double bb4 = (b * b + d * d - r2);

			// A segment shorter than about 0.003 is treated as a point, which hits only when it
			// lies on the circle within 1e-5 in squared distance.
			if (a2 < 0.00001) 
				return Math.Abs(bb4) < 0.00001;
			double disc = abby * abby - 4 * a2 * bb4;
			if (disc < 0)
				return false;
			
			// min and max are the quadratic's derivative at e = 0 and e = 1. At each root the
			// derivative equals ±√disc, and it rises with e, so a root lies on the segment exactly
			// when that value falls between min and max; comparing squares avoids the square root.
			// Example: center (0,0), r2 1, segment (0,0)-(2,0) give min 0, max 8, disc 16, and 0 ≤
			// 16 ≤ 64 holds.
			double min = abby;
			double max = 2 * a2 + abby;
			if (max < 0)
				return max * max <= disc && disc <= min * min;
			if (min < 0)
				return disc <= max * max || disc <= min * min;
			return min * min <= disc && disc <= max * max;
		}
		public override string ToString()
		{
			return P1 + " -> " + P2;

		}

		public bool IsEmpty()
		{
			// Example: a length of 0.003 gives 9e-6, which counts as empty.
			return LengthSqr < 0.00001;
		}

		public void Reverse()
		{
			Point2D df = P1;
			P1 = P2;
			P2 = df;
			// Keeps Vector pointing from the new P1 to the new P2.
			Vector = P2 - P1;	
		}
	}

	[Serializable()]
	public class Segment2DCollection : List<Segment2D>, System.Runtime.Serialization.ISerializable
	{
		public Segment2DCollection()
		{
		}

		public void Add(Point2D p1, Point2D p2)
		{
			Add(new Segment2D(p1, p2));
		}
		public Segment2D Last
		{
			get
			{
				if (Count != 0) return this[Count - 1];
				return null;
			}
		}

		/// <summary>
		/// Smallest squared distance from p to the segments, measured to the infinite lines when
		/// asLines is set. An empty collection gives double.MaxValue.
		/// </summary>
		public double MinSquareDistance(Point2D p, bool asLines)
		{
			double min = double.MaxValue;
			foreach (Segment2D seg in this)
			{
				double d = asLines ? seg.DistanceSqr(p) : seg.DistanceSegSqr(p);
				if (d < min)
				{
					min = d;
				}
			}
			return min;
		}

		public Priteza.Geom2D.Shapes.Rectangle2D Bounds
		{
			get
			{
				// NaN seeds let the first endpoint seen set every bound; an empty collection
				// returns a rectangle whose corners are NaN.
				double minX = Double.NaN;
				double maxX = Double.NaN;
				double minY = Double.NaN;
				double maxY = Double.NaN;
				foreach (Segment2D seg in this)
				{
					List<Point2D> points = new List<Point2D>();
					points.Add(seg.P1);
					points.Add(seg.P2);

					foreach (Point2D p in points)
					{
						if (Double.IsNaN(minX) || p.X < minX)
						{
							minX = p.X;
						}
						if (Double.IsNaN(maxX) || p.X > maxX)
						{
							maxX = p.X;
						}
						if (Double.IsNaN(minY) || p.Y < minY)
						{
							minY = p.Y;
						}
						if (Double.IsNaN(maxY) || p.Y > maxY)
						{
							maxY = p.Y;
						}
					}
				}
				return new Priteza.Geom2D.Shapes.Rectangle2D(new Point2D(minX, minY), new Point2D(maxX, maxY));
			}
		}

		public void Transform(Priteza.Geom2D.Shapes.AffineTransform at)
		{
			foreach (Segment2D seg in this)
			{
				seg.P1 = at.Transform(seg.P1);
				seg.P2 = at.Transform(seg.P2);
			}
		}
		/// <summary>
		/// Treats the list as a closed ring: index 0 wraps to the last segment, and a negative
		/// index gives null.
		/// </summary>
		public Segment2D GetPrevious(int segIndex)
		{
			if (segIndex > 0) return this[segIndex - 1];
			if (segIndex == 0) return this[Count - 1];
			return null;
		}

		/// <summary>
		/// Compares by reference through the object casts, so an equal but distinct segment is not
		/// found and null is returned.
		/// </summary>
		public Segment2D GetPrevious(Segment2D segment)
		{
			for (int i = 0; i < Count; i++)
			{
				if ((object)this[i] == (object)segment)
				{
					return GetPrevious(i);
				}
			}
			return null;
		}

		/// <summary>
		/// The last index wraps around to the first segment.
		/// </summary>
		public Segment2D GetNext(int segIndex)
		{

			if (segIndex < Count - 1) return this[segIndex + 1];
			if (segIndex == Count - 1) return this[0];
			return null;
	
		}

		public Segment2D GetNext(Segment2D segment)
		{
			for (int i = 0; i < Count; i++)
			{
				if ((object)this[i] == (object)segment)
				{
					return GetNext(i);
				}
			}
			return null;
		}

		public Segment2DCollection Clone()
		{
			Segment2DCollection sc = new Segment2DCollection();
			foreach (Segment2D seg in this)
			{
				sc.Add(seg.Clone());
			}
			return sc;
		}

		/// <summary>
		/// Only the first segment's P1 is used; each segment then adds a line to its P2. The list
		/// is therefore read as a connected chain, and a gap between one P2 and the next P1 becomes
		/// a straight line.
		/// </summary>
		public Priteza.Geom2D.Shapes.Area ToArea()
		{
			Priteza.Geom2D.Shapes.GeneralPath path = new Priteza.Geom2D.Shapes.GeneralPath();
			bool first = true;
			foreach (Segment2D seg in this)
			{
				if (first)
				{
					path.MoveTo(seg.P1);
					first = false;
				}
				path.LineTo(seg.P2);
			}
			return new Priteza.Geom2D.Shapes.Area(path);
		}

		/// <summary>
		/// Stops at the first crossing pair, testing each own segment against every given one with
		/// endpoints included and the default 0.001 tolerance.
		/// </summary>
		public bool HasCrosses(List<Segment2D> segments)
		{
			foreach (Segment2D seg in this)
			{
				foreach (Segment2D s in segments)
				{
					if (seg.CrossedWith(s, true))
					{
						return true;
					}
				}
			}
			return false;
		}

		protected Segment2DCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}
		#region ISerializable Members

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}

		#endregion

	}
}
