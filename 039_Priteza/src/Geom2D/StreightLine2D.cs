/*
 * StreightLine2D holds two points and treats them as an infinite line for crossing, projection and
 * distance, with Vector derived from the current endpoints. AbsoluteCross is the base operation:
 * Project crosses a perpendicular through the point with this line, and the distance methods build
 * on Project. The cut methods walk a flattened path and classify each vertex by side through
 * Vector.CalculateDirection. They keep vertices not on the side being cut away and insert the
 * crossing with the line where consecutive vertices change side.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom2D
{
	[Serializable()]
	public class StreightLine2D : DeepCloneable
	{
		#region Fields
		private Point2D m_p1;
		private Point2D m_p2;
		private Vector2D m_v;
		#endregion

		#region Constructors
		public StreightLine2D()
		{
		}

		public StreightLine2D(StreightLine2D l)
		{
			this.m_p1 = l.P1;
			this.m_p2 = l.P2;
			this.m_v = l.Vector;
		}

		public StreightLine2D(Point2D p1, Point2D p2)
		{
			this.m_p1 = p1;
			this.m_p2 = p2;
			Vector = p2 - p1;
		}

		/// <summary>
		/// P2 is p + v, so v gives both direction and length.
		/// </summary>
		public StreightLine2D(Point2D p, Vector2D v)
		{
			m_p1 = p;
			m_p2 = p + v;
			m_v = v;
		}

		public StreightLine2D(Vector2D v)
			: this(Point2D.Zero, v)
		{
		}
		#endregion

		#region Propertyes
		public Point2D P1
		{
			get { return m_p1; }
			set { m_p1 = value; }
		}

		public Point2D P2
		{
			get { return m_p2; }
			set
			{
				m_p2 = value;
			}
		}

		public Vector2D Vector
		{
			// Computed from P1 and P2 on each read, so it follows endpoint changes made through
			// the setters.
			get { return P2 - P1; }
			set { m_v = value; }
		}

		public Vector2D Normal
		{
			get
			{
				// Unit vector perpendicular to the line.
				Vector2D v = Vector.Normal();
				v.Normalize();
				return v;
			}
		}
		#endregion

		public Point2D AbsoluteCross(StreightLine2D l)
		{
			Point2D p;
			if (AbsoluteCross(l, out p)) return p;
			return Point2D.NaN;
		}

		public bool AbsoluteCross(StreightLine2D l, out Point2D crossPoint)
		{
			crossPoint = this.AbsoluteCross(l.P1, l.P2);
			return (!crossPoint.IsNaN());
		}

		/// <summary>
		/// Intersects this infinite line with the one through p1 and p2 by Cramer's rule, DEN being
		/// the cross product of the two direction vectors. Example: (0,0)-(2,2) against (0,2)-(2,0)
		/// gives DEN -8, C1 0, C2 -4 and the point (1,1).
		/// </summary>
		public Point2D AbsoluteCross(Point2D p1, Point2D p2)
		{
			double A1 = m_p1.X - m_p2.X;
			double B1 = m_p1.Y - m_p2.Y;
			double A2 = p1.X - p2.X;
			double B2 = p1.Y - p2.Y;

			double DEN = A1 * B2 - A2 * B1;
			// The cutoff applies to the raw cross product, so it scales with length. Example: two
			// segments 0.01 long give |DEN| of at most 1e-4, which counts as parallel and returns
			// NaN.
			if (Math.Abs(DEN) <= 1e-3) return Point2D.NaN;

			double C1 = m_p1.Y * A1 - m_p1.X * B1;
			double C2 = p1.Y * A2 - p1.X * B2;
			double x = (C1 * A2 - C2 * A1) / DEN;
			double y = (C1 * B2 - C2 * B1) / DEN;
			return new Point2D(x, y);
		}

		public Area CutArea(Area originalArea, Directions dirrectionToCut)
		{
			return new Area(CutShape(originalArea, dirrectionToCut));
		}
		/// <summary>
		/// Cuts the bounding rectangle rather than the area, then intersects with the original. The
		/// result keeps the original's curves instead of the flattened outline CutArea produces.
		/// </summary>
		public Area CutAreaKeepSmooth(Area originalArea, Directions dirrectionToCut)
		{
			Area retVal = new Area(CutShape(originalArea.GetBounds(), dirrectionToCut));
			retVal.Intersect(originalArea);
			return retVal;
		}
		private Shape CutShape(Shape shape, Directions dirToCut)
		{
			GeneralPath retVal = new GeneralPath();

			double[] pointCoords = new double[2];
			Point2D firstPoint = Point2D.NaN;
			Directions lastDirection = Directions.Unknown;
			Point2D lastPoint = Point2D.NaN;

			// Curves are flattened into line segments, so the output path has only straight edges.
			PathIterator it = shape.GetPathIterator(null, Priteza.Geom3D.Objects3d.BaseTool3D.DefaultFlatness);
			while (!it.IsDone())
			{
				PathIteratorSeg pathSegType = it.CurrentSegment(pointCoords);
				Point2D newPoint = new Point2D(pointCoords[0], pointCoords[1]);
				switch (pathSegType)
				{
					case PathIteratorSeg.MoveTo:
						firstPoint = newPoint;
						AddNewPointToCutPath(retVal, newPoint, dirToCut, ref lastDirection, ref lastPoint);
						break;
					case PathIteratorSeg.LineTo:
						AddNewPointToCutPath(retVal, newPoint, dirToCut, ref lastDirection, ref lastPoint);
						break;
					// Closing re-processes the subpath's first point, so the closing edge is also
					// split where it crosses the line.
					case PathIteratorSeg.Close:
						AddNewPointToCutPath(retVal, firstPoint, dirToCut, ref lastDirection, ref lastPoint);
						if (!retVal.IsClosed())
						{
						    retVal.ClosePath();
						}						
						break;
				}
				it.Next();
			}
			return retVal;
		}

		private void AddNewPointToCutPath(GeneralPath path, Point2D newPoint, Directions dirToCut, ref Directions lastDir, ref Point2D lastPoint)
		{
			// The crossing is added when the side flips between Clockwise and Counterclockwise. It
			// goes in before the new vertex, so the path keeps its order.
			Directions newDir = Vector.CalculateDirection(newPoint - P1);
			if (newDir == Opposite(lastDir))
			{
				if (!AbsoluteCross(lastPoint, newPoint).IsNaN())
				{
					AddPointToPath(path,  AbsoluteCross(lastPoint, newPoint));
				}
			}
			if (newDir != dirToCut)
			{
				AddPointToPath(path, newPoint);
			}
			lastPoint = newPoint;
			lastDir = newDir;
		}

		private static void AddPointToPath(GeneralPath path, Point2D newPoint)
		{
			// After a ClosePath, the next kept point starts a new subpath instead of drawing a
			// line from the closed one.
			if (path.IsClosed())
			{
				path.MoveTo(newPoint);
			}
			else
			{
				path.LineTo(newPoint);
			}
		}

		public virtual double Distance(Point2D p)
		{
			return p.Distance(this.Project(p));
		}

		/// <summary>
		/// Measures only from line.P1, which equals the gap between the lines when they are
		/// parallel.
		/// </summary>
		public double Distance(StreightLine2D line)
		{
			return Distance(line.P1);
		}

		public virtual double DistanceSqr(Point2D p)
		{
			return p.DistanceSqr(this.Project(p));
		}

		/// <summary>
		/// Squared distance to the finite segment, whereas DistanceSqr measures to the infinite
		/// line.
		/// </summary>
		public double DistanceSegSqr(Point2D p)
		{
			return Line2D.PtSegDistSq(P1.X, P1.Y, P2.X, P2.Y, p.X, p.Y);
		}

		public Point2D Project(Point2D p)
		{
			// Crosses this line with the perpendicular through p; where they meet is the
			// projection.
			Vector2D v =(this.P1 - this.P2).Normal();
			Point2D ret;
			StreightLine2D l2d = new StreightLine2D(p, v);	
			this.AbsoluteCross(l2d, out ret);
			return ret;
		}

		public StreightLine2D Project(StreightLine2D line)
		{
			Point2D p1 = this.Project(line.P1);
			Point2D p2 = this.Project(line.P2);
			// Rejects the result when either projected point is more than 7 units beyond this
			// segment, judged by its distance from each endpoint. Example: for (0,0)-(10,0), a
			// point projecting to x = 18 is 18 from P1, more than 10 + 7, so null is returned; x =
			// 16 passes.
			double l = this.SegmentLength();
			if (l < this.P1.Distance(p1) - 7 
				|| l < this.P1.Distance(p2) - 7 
				|| l < this.P2.Distance(p1) - 7 
				|| l < this.P2.Distance(p2) - 7
				)
			{
				return null;
			}
			return new StreightLine2D(p1, p2);
		}

		public double SegmentLength()
		{
			return P1.Distance(P2);
		}

		public double SegmentLengthSqr()
		{
			return P1.DistanceSqr(P2);
		}

		public bool IsParallel(StreightLine2D line, double epsilon)
		{
			double d1 = line.P1.X - line.P2.X;
			double d2 = P1.X - P2.X;
			// An X extent under 5 units counts as vertical; one vertical and one not are never
			// parallel, and two vertical lines always are.
			bool isVerticalLine = Math.Abs(d1) < 5;
			bool isVerticalMeasuredLine = Math.Abs(d2) < 5;
			if (isVerticalLine ^ isVerticalMeasuredLine)
			{
				return false;
			}
			if (isVerticalLine && isVerticalMeasuredLine)
			{
				return true;
			}

			// Slopes are rounded to two decimals before the angle comparison; for example, a slope
			// of 0.5 gives about 26.57 degrees.
			double k1 = Math.Round((line.P1.Y - line.P2.Y) / d1, 2);
			double k2 = Math.Round((P1.Y - P2.Y) / d2, 2);

			double angle1 = Math.Abs(Math.Atan(k1) * 180 / Math.PI);
			double angle2 = Math.Abs(Math.Atan(k2) * 180 / Math.PI);
			return Math.Abs(angle1 - angle2) < epsilon;
		}
		public double GetAngle(StreightLine2D line) // in degrees
		{
			Vector2D vector1 = Vector;
			vector1.Normalize();
			Vector2D vector2 = line.Vector;
			vector2.Normalize();
			double retVal = vector1.GetAngle(vector2) * 180 / Math.PI;
			// Folds the result into [0, 360). The last check catches a tiny negative angle, which
			// can round to exactly 360.0 after 360 is added.
			if (retVal >= 360)
			{
				retVal -= 360;
			}
			if (retVal < 0)
			{
				retVal += 360;
			}
			if (retVal == 360)
			{
				retVal = 0;
			}
			return  retVal;
		}
		private static Directions Opposite(Directions dir)
		{
			switch (dir)
			{
				case Directions.Clockwise:
					return Directions.Counterclockwise;

				case Directions.Counterclockwise:
					return Directions.Clockwise;

				// Unknown maps to itself, and it is the starting lastDir in CutShape; any value
				// besides the three listed throws.
				case Directions.Unknown:
					return Directions.Unknown;
				default:
					throw new ArgumentException("Unexpected value", "dir");
			}
		}
		public Directions GetDirrection(Point2D p)
		{
			return Vector.CalculateDirection(p - P1);
		}
		public Vector2D GetNormalizedVector()
		{
			Vector2D retVal = Vector;
			retVal.Normalize();
			return retVal;
		}

		#region DeepCloneable Members

		protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new StreightLine2D(this, mapDict);
		}

		/// <summary>
		/// Copies the three fields after the base constructor has used the clone map.
		/// </summary>
		protected StreightLine2D(StreightLine2D s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
		{
			m_p1 = s.m_p1;
			m_p2 = s.m_p2;
			m_v = s.m_v;
		}

		#endregion
	}
}
