/*
 * Models an elliptical arc as a frame rectangle (the inherited X, Y, Width and Height), a start
 * angle and signed extent in degrees, and an Open, Chord or Pie closure. Angles are negated before
 * the trigonometry, so 0 degrees lies at the right edge of the frame and 90 degrees at the edge at
 * Y. Static builders and the tangent setter fit circular arcs to three points, to two points plus
 * a tangent, or to a corner. They set the frame first and then call SetAngles, which reads the
 * frame's center, so that order is required. The bounds, containment and intersection tests and
 * the path-segment members all read these angle and type fields together with the frame.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom2D.Shapes
{
	/// <summary>
	/// Thrown by SetArcType when the closure is none of Open, Chord or Pie.
	/// </summary>
	public class IllegalArgumentException1 : Exception
	{
		public IllegalArgumentException1(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Summary description for Arc2D.
	/// </summary>
	[Serializable]
	public class Arc2D : RectangularShape, ShapePart
	{


		/// <summary>
		/// Closure type. Every setter writes it through SetArcType, which rejects other values; the
		/// deep-clone constructor copies it directly.
		/// </summary>
		private Arc2DType m_type;
		/// <summary>
		/// Start angle in degrees, measured with y negated (see GetStartPointAbsolute). It is not
		/// normalized, so any real value may be stored.
		/// </summary>
		private double m_start;
		/// <summary>
		/// Signed sweep in degrees: a negative value runs the other way from the start.
		/// ContainsAngle and Contains treat a magnitude of 360 or more as the whole ellipse.
		/// </summary>
		private double m_extent;

		public double Start
		{
			get { return m_start; }
			set { m_start = value; }
		}
		public double Extent 
		{
			get { return m_extent; }
			set { m_extent = value; }
		}
		#region [ public property ]

		/// <summary>
		/// Half the frame width. Height is ignored, so this is the true radius only for circular
		/// frames such as those the builders here create.
		/// </summary>
		public double Radius
		{
			get
			{
				return Width / 2.0;
			}
		}


		#endregion	[ public property ]




		#region Construct method

		/// <summary>
		/// Sets only the closure; the frame and angles keep whatever the base construction leaves.
		/// </summary>
		protected Arc2D(Arc2DType type)
		{
			this.SetArcType(type);
		}

		public Arc2D(double x, double y,double w, double h, double start, double extent, Arc2DType type)
		{
			this.SetArcType(type);
			this.X = x;
			this.Y = y;
			this.Width = w;
			this.Height=h;
			this.Start=start;
			this.Extent=extent;
		}

		/// <summary>
		/// Copies the four bounds values, so later changes to ellipseBounds do not affect this arc.
		/// </summary>
		public Arc2D(	RectangularShape ellipseBounds,
						double start,
						double extent,
						Arc2DType type)
		{
			this.SetArcType(type);
			this.X = ellipseBounds.X;
			this.Y = ellipseBounds.Y;
			this.Width = ellipseBounds.Width;
			this.Height = ellipseBounds.Height;
			this.Start = start;
			this.Extent = extent;
		}


		#endregion	[Construct method]


		#region	construct method --> Calculat Points
		/// <summary>
		/// Tries the six orderings of the points and uses the first one whose two chords are
		/// neither horizontal nor vertical, because the internal solver divides by their slopes.
		/// The arc runs from the first to the third point of the chosen ordering, which is not
		/// always p1 to p3. The result is null when every ordering has an axis-aligned chord or
		/// when the points are collinear.
		/// </summary>
		public static Arc2D ConstructArcBy3Points(Point2D p1, Point2D p2, Point2D p3)
		{
			Arc2D ret = null;
			if(IsPerpendicular(p1, p2, p3) == false)
			{
				ret = Arc2D.ConstructArcBy3PointsInternal(p1, p2, p3);
			}
			else if(IsPerpendicular(p1,p3,p2)==false)
			{
				ret = Arc2D.ConstructArcBy3PointsInternal(p1, p3, p2);
			}
			else if(IsPerpendicular(p2,p1,p3)==false)
			{
				ret = Arc2D.ConstructArcBy3PointsInternal(p2, p1, p3);
			}
			else if(IsPerpendicular(p2,p3,p1)==false)
			{
				ret = Arc2D.ConstructArcBy3PointsInternal(p2, p3, p1);
			}
			else if(IsPerpendicular(p3,p2,p1)==false)
			{
				ret = Arc2D.ConstructArcBy3PointsInternal(p3, p2, p1);
			}
			else if(IsPerpendicular(p3,p1,p2)==false)
			{
				ret = Arc2D.ConstructArcBy3PointsInternal(p3, p1, p2);
			}

			return ret;
		}


		/// <summary>
		/// Finds the circumcenter as the crossing of the perpendicular bisectors of chords p1-p2
		/// and p2-p3. It then builds an Open circular arc from p1 to p3 with SetAngles, so the
		/// extent is always positive; p2 only fixes the circle.
		/// </summary>
		private static Arc2D ConstructArcBy3PointsInternal(Point2D p1, Point2D p2, Point2D p3)
		{
			double k1 = p2.Y-p1.Y;
			double k2 = p2.X-p1.X;
			double k3 = p3.Y-p2.Y;
			double k4 = p3.X-p2.X;
			Point2D center = new Point2D();
			double radius;
			// Right-angle case: p1-p2 vertical and p2-p3 horizontal. The center is the midpoint of
			// p1-p3, e.g. p1=(0,2), p2=(0,0), p3=(2,0) gives center (1,1) and radius √2.
			if(Math.Abs(k2)<=0.000000001 && Math.Abs(k3)<=0.000000001)
			{
				center.X = 0.5d * ( p2.X + p3.X);
				center.Y = 0.5d * ( p1.Y + p2.Y);
				radius = center.Distance(p1);
				Arc2D retV = new Arc2D(new Rectangle2D(center.X - radius, center.Y- radius, radius*2, radius*2), 0, 0, Arc2DType.Open);
				retV.SetAngles(p1, p3);
				return retV;
			}
			double s_r = k1/k2;
			double s_l = k3/k4;
			// Equal slopes mean the three points are collinear and no circle passes through them.
			if(Math.Abs(s_r-s_l)<=0.000000001)
			{
				return null;
			}
			center.X = (s_r *s_l*(p1.Y-p3.Y)+ s_l *(p1.X+p2.X) - s_r*(p2.X+p3.X))/(2*(s_l-s_r));
			// Substitutes x into the bisector of p1-p2. This needs s_r to be non-zero, which
			// IsPerpendicular guarantees by rejecting a horizontal first chord.
			center.Y = -1 *(center.X - (p1.X+p2.X)/2)/s_r +(p1.Y+p2.Y)/2;
			radius = center.Distance(p1);
			Arc2D ret = new Arc2D(new Rectangle2D(center.X-radius, center.Y- radius, radius*2, radius*2), 0, 0, Arc2DType.Open);
			ret.SetAngles(p1, p3);
			return ret;
		}

		/// <summary>
		/// True when either chord would give a zero or undefined slope: p1-p2 or p2-p3 horizontal
		/// or vertical within tolerance. The one exception is a vertical first chord with a
		/// horizontal second chord, which returns false because the internal solver handles that
		/// right angle itself.
		/// </summary>
		static private bool IsPerpendicular(Point2D p1, Point2D p2, Point2D p3)
		{
			double k1 = p2.Y-p1.Y;
			double k2 = p2.X-p1.X;
			double k3 = p3.Y-p2.Y;
			double k4 = p3.X-p2.X;
			if(Math.Abs(k2)<=0.000000001 && Math.Abs(k3)<=0.000000001)
			{
				return false;
			}
			if(Math.Abs(k1)<=0.0000001)
			{
				return true;
			}
			if(Math.Abs(k3)<=0.0000001)
			{
				return true;
			}
			if(Math.Abs(k2)<=0.000000001)
			{
				return true;
			}
			if(Math.Abs(k4)<=0.000000001)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The center is where the perpendicular bisector of p1-p2 meets line1. line1 is the
		/// perpendicular at p2 (useP2) or at p1 to the segment from prevPoint, which makes the arc
		/// tangent to that segment there. When prevPoint is NaN, line1 is the horizontal line
		/// through p2. Parallel lines give a zero-sized arc rather than null.
		/// </summary>
		public static Arc2D ConstructArcBy2Points(Point2D p1, Point2D p2, Point2D prevPoint, bool useP2)
		{
			Line2D line = new Line2D(p1,p2);
			Line2D middleLine = line.GetPerpendicularLineAtPoint( line.GetCenterPoint() );

			Line2D line1;
			if( prevPoint.IsNaN() )
			{
				line1 = new Line2D( p2, new Point2D( p2.X+1, p2.Y ) );
			}
			else
			{
				line1 = useP2 ? new Line2D( prevPoint, p2 ).GetPerpendicularLineAtPoint( p2 ) 
					: new Line2D( prevPoint, p1 ).GetPerpendicularLineAtPoint( p1 );
			}

			int dir = Line2D.RelativeCCW( prevPoint, p1, p2 );

			// 交点
			Point2D involvePt = line1.CalculateCrossPoint( middleLine );
			if( involvePt.IsNaN() )
			{
				return new Arc2D( 0, 0, 0, 0, 0, 0, Arc2DType.Open );
			}

			double radius = p1.Distance( involvePt );
			Arc2D retPt = new Arc2D(involvePt.X-radius, involvePt.Y- radius, radius*2, radius*2, 0,0, Arc2DType.Open);

			// A negative turn builds the arc from p2 to p1 and then reverses it. The start moves
			// to start+extent (the angle of p1) and the extent becomes negative, so the arc still
			// begins at p1.
			if( dir < 0 )
			{
				retPt.SetAngles( p2, p1 );
				retPt.SetAngleStart( retPt.Start + retPt.Extent );
				retPt.SetAngleExtent( -retPt.Extent );
			}
			else
			{
				retPt.SetAngles( p1, p2 );
			}
			return retPt;
		}



		/// <summary>
		/// Returns the point halfway along the sweep. The sum of the center-to-endpoint vectors
		/// points along the angle bisector; when it cancels (opposite endpoints), the chord's
		/// normal is used instead, oriented by the sign of Extent and the isHalf test.
		/// </summary>
		public Point2D GetCenterPointOnArc()
		{
			Point2D p1 = this.GetStartPoint();
			Point2D p2 = this.GetEndPoint();
			Vector2D v1 = p1 - Center;
			Vector2D v2 = p2 - Center;
			Vector2D ret = v1 + v2;
			bool isHalf = AreNumbersEqual( Extent, 180, 0.00001 );
			if( Math.Abs( ret.Length() ) < 0.00001 )
			{
				ret = isHalf && Extent > 0 ? (p1 - p2).Normal() : (p2 - p1).Normal();
			}

			ret.Normalize();
			// For sweeps over 180 degrees the bisector points into the gap between the endpoints,
			// so it is flipped to reach the major arc. The result is scaled by the distance from
			// the center to the start point.
			if( Math.Abs( Extent ) - 180.0 > 0.001 )
			{
				ret *= -1;
			}
			return Center + ret * v1.Length();
		}

		private static bool AreNumbersEqual( double num1, double num2, double error )
		{
			return Math.Abs( num1 ) - Math.Abs( num2 ) < error;
		}


		private static double ToRadians(double angle)
		{
			return (angle * Math.PI) / 180.0;
		}
		private static double ToDegrees(double angle)
		{
			return (angle * 180.0) / Math.PI;
		}

		#endregion		[ construct method  --> calculate points ]




		#region Set Method

		/// <summary>
		/// Every other SetArc overload and SetFrame funnel into this setter. The closure is
		/// validated first, so an invalid type throws before the frame or angles change.
		/// </summary>
		public void SetArc(
			double x,
			double y,
			double w,
			double h,
			double angSt,
			double angExt,
			Arc2DType closure)
		{
			SetArcType(closure);
			X = x;
			Y = y;
			Width = w;
			Height = h;
			Start = angSt;
			Extent = angExt;
		}

		public void SetArc(
			Point2D loc,
			Dimension2D size,
			double angSt,
			double angExt,
			Arc2DType closure)
		{
			SetArc(
				loc.X,loc.Y, size.GetWidth(), size.GetHeight(),
				angSt, angExt, closure);
		}

		public void SetArc (
			Rectangle2D rect,
			double angSt, double angExt,
			Arc2DType closure)
		{
			SetArc(rect.X, rect.Y, rect.Width, rect.Height, angSt, angExt, closure);
		}

		/// <summary>
		/// Copies another arc's frame, angles and closure.
		/// </summary>
		public void SetArc(Arc2D a)
		{
			SetArc(a.X, a.Y, a.Width, a.Height,
				a.GetAngleStart(), a.GetAngleExtent(), a.m_type);
		}

		/**
         * Sets the location, size, angular extents, and closure type of
         * this arc to the specified double values. The arc is defined by
         * a center point and a radius rather than a framing rectangle for
         * the overall ellipse.
         * <p>
         * This method is equivalent to calling
         * {@link #setArc(double, double, double, double, double, double,
			 *  int) setArc} with {@code x = (centerX - radius)},
         * {@code y = (centerY - radius)}, {@code w = (radius * 2)},
         * {@code h = (radius * 2)}, and the specified parameters.
         * @param centerX the X coordinate of the center of the
         *                overall ellipse of the {@code Arc2D}
         * @param centerY the Y coordinate of the center of the
         *                overall ellipse of the {@code Arc2D}
         * @param radius the common radius of the width and height of the
         *               overall ellipse of the {@code Arc2D}
         * @param angSt the starting angle of the arc in degrees
         * @param angExt the angular extent of the arc in degrees
         * @param closure the closure type for the arc:
         *                {@code #OPEN}, {@code #CHORD}, or {@code #PIE}
         */
		public void SetArcByCenter(double x, double y, double radius,double angSt, double angExt, Arc2DType closure) 
		{
			SetArc(x-radius, y-radius, radius*2.0d, radius*2.0d, angSt, angExt ,closure);
		}


		/// <param name="p1">Last Point</param>
		/// <param name="p2">Second Point</param>
		/// <param name="p3">Third Point</param>
		/// <param name="radius">length of Last Point and Second Point</param>
		public void SetArcByTangent(Point2D p1, Point2D p2, Point2D p3, double radius) {
			// Fits a fillet of the given radius into the corner at p2 between the legs toward p1
			// and p3. Example: p2=(0,0), p1=(1,0), p3=(0,1), radius 1 gives center (1,1), start 90
			// and extent 90, i.e. from (1,0) to (0,1). The current closure is kept.
			double ang1 = Math.Atan2(p1.Y-p2.Y, p1.X-p2.X);
			double ang2 = Math.Atan2(p3.Y-p2.Y, p3.X-p2.X);
			double diff = ang2 - ang1;
			// Wraps the leg directions so that they differ by at most π, so the bisector lies
			// inside the corner.
			if (diff > Math.PI) {
				ang2 -= 2.0 * Math.PI;
			} else if (diff < -Math.PI) {
				ang2 += 2.0 * Math.PI;
			}
			double bisect = (ang1 + ang2) / 2.0;
			double theta = Math.Abs(ang2 - bisect);
			// Half the corner angle is theta; the center is radius/sin(theta) from p2 along the
			// bisector.
			double dist = radius / Math.Sin(theta);
		
			double x = p2.X + dist * Math.Cos(bisect);
			double y = p2.Y + dist * Math.Sin(bisect);
			// Turns each leg direction a quarter turn toward the center side, which gives the
			// direction from the center to each tangent point.
			if (ang1 < ang2) {
				ang1 -= (Math.PI / 2.0);
				ang2 += (Math.PI / 2.0);
			} else {
				ang1 += (Math.PI / 2.0);
				ang2 -= (Math.PI / 2.0);
			}
			// Negated to match this class's y-negated angle convention.
			ang1 = ToDegrees(-ang1);
			ang2 = ToDegrees(-ang2);
			diff = ang2 - ang1;
			// Forces the sweep to the other side of zero: a negative difference gains 360 and a
			// zero or positive one loses 360, so a zero difference becomes -360.
			if (diff < 0.0d) {
				diff += 360.0;
			} else {
				diff -= 360.0;
			}
		
			SetArcByCenter(x, y, radius, ang1, diff, m_type);
		}

		#endregion Set Method





		#region Get Method

		public Arc2DType GetArcType()
		{
			return m_type;
		}
	
		public double GetAngleStart()
		{
			return this.Start;
		}
	
		public double GetAngleExtent()
		{
			return this.Extent;
		}
	
		/// <summary>
		/// A non-positive width or height makes the arc empty, regardless of its angles.
		/// </summary>
		public override bool IsEmpty()
		{
			return (this.Width <= 0.0 || this.Height <= 0.0);
		}

		/// <summary>
		/// True if any frame value exceeds 1e10 in magnitude.
		/// </summary>
		public bool IsInfinite()
		{
			return Math.Abs( X ) > 10000000000 ||
				Math.Abs( Y ) > 10000000000 ||
				Math.Abs( Width ) > 10000000000 ||
				Math.Abs( Height ) > 10000000000;
		}
	
		#endregion Get Method





		#region Set Method

		public void SetAngleStart(double angSt)
		{
			Start = angSt;
		}

		/// <summary>
		/// Sets only the start to the direction from the frame center to p, so the end point moves
		/// while the extent stays.
		/// </summary>
		public void SetAngleStart(Point2D p)
		{
			SetAngleStart(-ToDegrees(Math.Atan2(p.Y-CenterY,
				p.X-CenterX)));
		}

		public void SetAngleExtent(double angExt)
		{
			Extent = angExt;
		}

		protected static Rectangle2D MakeBounds(double x, double y, double w, double h)
		{
			return new Rectangle2D(x, y, w, h);
		}

		#endregion Set Method





		#region  Utility  Method

		public Point2D GetStartPoint()
		{
			return GetStartPointAbsolute();
		}

		public Point2D GetEndPoint()
		{
			return GetEndPointAbsolute();
		}

		/// <summary>
		/// Maps the angle onto the frame. Example: frame (0,0,4,2) with start 90 gives (2,0).
		/// </summary>
		public  Point2D GetStartPointAbsolute()
		{
			double ang = ToRadians(-GetAngleStart());
			double x = X + (Math.Cos(ang) * 0.5d + 0.5d) * Width;
			double y = Y + (Math.Sin(ang) * 0.5d + 0.5d) * Height;
			return new Point2D(x,y);
		}

		public  Point2D GetEndPointAbsolute()
		{
			double ang = ToRadians(-GetAngleStart() - GetAngleExtent());
			double x = X + (Math.Cos(ang) * 0.5d + 0.5d) * Width;
			double y = Y + (Math.Sin(ang) * 0.5d + 0.5d) * Height;
			return new Point2D(x,y);
		}

		/// <summary>
		/// Reads the current frame center, so the frame must already be set. The start falls in
		/// (-180,180] and the extent is made positive in (0,360]; identical points give a full 360
		/// sweep.
		/// </summary>
		public void SetAngles(double x1, double y1, double x2, double y2)
		{
			double cx = CenterX;
			double cy = CenterY;
			double ang1 = Math.Atan2(cy - y1, x1 - cx);
			double ang2 = Math.Atan2(cy - y2, x2 - cx);

			ang2 -= ang1;
			if (ang2 <= 0.0)
			{
				ang2 += 2.0 * Math.PI;
			}
			SetAngleStart(ToDegrees(ang1));
			SetAngleExtent(ToDegrees(ang2));
		}

		public void SetAngles(Point2D p1, Point2D p2)
		{
			SetAngles(p1.X, p1.Y, p2.X, p2.Y);
		}

		public void SetArcType(Arc2DType arcType)
		{
			if( arcType != Arc2DType.Open &&
				arcType != Arc2DType.Chord &&
				arcType != Arc2DType.Pie)
			{
				throw new IllegalArgumentException1("invalid type for Arc: " + arcType);
			}
			m_type = arcType;
		}


		/// <summary>
		/// Changes the frame while keeping the angles and closure.
		/// </summary>
		public override void SetFrame(double x, double y, double w, double h)
		{
			SetArc(x, y, w, h, GetAngleStart(), GetAngleExtent(), m_type);
		}
		#endregion	utility method





		#region	Intersection
		/// <summary>
		/// Collects the extreme cosines and sines of the arc on a unit circle, then scales them
		/// into the frame. Pie starts from the origin so that the center is included. Other
		/// closures start from inverted values that the first point overwrites.
		/// </summary>
		public Rectangle2D GetBounds2D()
		{
				if (IsEmpty()) {
				return MakeBounds(X, Y, Width, Height);
			}
			double x1, y1, x2, y2;
			if (GetArcType() == Arc2DType.Pie) { // Everything included in bounds
				x1 = y1 = x2 = y2 = 0.0;
			} else { // !PIE
				x1 = y1 = 1.0;
				x2 = y2 = -1.0;
			}
			double angle = 0.0;
			// Steps 0-3 test the axis angles 90, 180, 270 and 360 and add only those inside the
			// sweep. Steps 4 and 5 always add the start and the end.
			for (int i = 0; i < 6; i++) {
				if (i < 4) {
					// 0-3 are the four quadrants
					angle += 90.0;
					if (!ContainsAngle(angle)) {
						continue;
					}
				} else if (i == 4) {
					// 4 is start angle
					angle = GetAngleStart();
				} else {
					// 5 is end angle
					angle += GetAngleExtent();
				}
				double rads = ToRadians(-angle);
				double cos = Math.Cos(rads);
				double sin = Math.Sin(rads);
				x1 = Math.Min(x1, cos);
				y1 = Math.Min(y1, sin);
				x2 = Math.Max(x2, cos);
				y2 = Math.Max(y2, sin);
			}

			double w = Width;
			double h = Height;
			// Width and height are computed from the unit values before x1 and y1 are scaled.
			// Example: frame (0,0,2,2), start 0, extent 90 gives bounds (1,0,1,1).
			x2 = (x2 - x1) * 0.5d * w;
			y2 = (y2 - y1) * 0.5d * h;
			x1 = X + (x1 * 0.5d + 0.5d) * w;
			y1 = Y + (y1 * 0.5d + 0.5d) * h;
			return MakeBounds(x1,y1,x2,y2);
		}

		/// <summary>
		/// Maps an angle into (-180,180]. Within one extra turn it adds or subtracts 360; beyond
		/// that it uses IEEERemainder, e.g. 1000 → -80, with -180 mapped to 180.
		/// </summary>
		private static double NormalizeDegrees( double angle )
		{
			if( angle > 180 )
			{
				if( angle <= 540 )
				{
					angle = angle - 360;
				}
				else
				{
					angle = Math.IEEERemainder( angle, 360);
					if( angle == -180.0 )
					{
						angle = 180.0;
					}
				}
			}
			else if( angle <= -180 )
			{
				if( angle > -540 )
				{
					angle = angle + 360;
				}
				else
				{
					angle = Math.IEEERemainder( angle, 360);
					if( angle == -180.0 )
					{
						angle = 180.0;
					}
				}
			}
			return angle;
		}

		/// <summary>
		/// Tests whether an angle lies in [start, start+extent), measured in the extent's
		/// direction. The offset from the start is negated for a backward sweep and wrapped into
		/// [0,360). Example: start 350, extent 30, angle 10 gives offset 20, which is inside.
		/// </summary>
		public bool  ContainsAngle(double angle)
		{
			double angExt = GetAngleExtent();
			bool backwards = angExt < 0d;
			if (backwards) {
				angExt = -angExt;
			}
			if (angExt >= 360.0d) {
				return true;
			}
			angle = NormalizeDegrees(angle) - NormalizeDegrees(GetAngleStart());
			if (backwards) {
				angle = - angle;
			}
			if (angle < 0) {
				angle += 360;
			}
			return (angle >= 0) && (angle < angExt);
		}

		/// <summary>
		/// Normalizes the point to a unit circle centered on the frame; the boundary counts as
		/// outside. Pie needs only the angular test. Open and Chord are both treated as the region
		/// between the chord and the arc.
		/// </summary>
		public override bool  Contains(double x, double y)
		{
			double w = Width;
			if (w <= 0.0) {
				return false;
			}
			double normx = (x - X) / w - 0.5d;
			double h = Height;
			if (h <= 0.0) {
				return false;
			}
			double normy = (y - Y) / h - 0.5d;
			if ((normx * normx + normy * normy) >= 0.25d) {
				return false;
			}
			double angExt = Math.Abs(GetAngleExtent());
			if (angExt >= 360.0d) {
				return true;
			}
			bool inarc = ContainsAngle(-ToDegrees(Math.Atan2(normy, normx)));
			if (m_type == Arc2DType.Pie) {
				return inarc;
			}
			// Inside the sweep with at least 180 degrees, or outside it with at most 180, settles
			// the answer without the chord test.
			if (inarc) {
				if (angExt >= 180.0) {
					return true;
				}
			} else {
				if (angExt <= 180.0) {
					return false;
				}
			}
			double angle = ToRadians(-GetAngleStart());
			double x1 = Math.Cos(angle);
			double y1 = Math.Sin(angle);
			angle += ToRadians(-GetAngleExtent());
			double x2 = Math.Cos(angle);
			double y2 = Math.Sin(angle);
			// The point is scaled by 2 onto the unit circle and compared with the center's side of
			// the chord. Inside the sweep the point must be on the far side; outside the sweep it
			// must be on the center's side.
			bool inside = (Line2D.RelativeCCW(x1, y1, x2, y2, 2 * normx, 2 * normy) *
				Line2D.RelativeCCW(x1, y1, x2, y2, 0, 0) >= 0);
			if (inarc) {
				return !inside;
			}
			// !inarc
			return inside;
		}

		/// <summary>
		/// Tests corners and the start point first. It then checks each rectangle edge for a
		/// crossing with the ellipse boundary at an angle inside the sweep.
		/// </summary>
		public override  bool Intersects(double x, double y, double w, double h)
		{
			// Check if one of four corners is in arc
			if ( this.Contains(x, y) ||
				this.Contains(x+w, y) ||
				this.Contains(x,y+h) ||
				this.Contains(x+w,y+h) )
				return true;

			// A rectangle enclosing the arc contains its start point.
			Point2D sp = GetStartPoint();
			if (sp.X >= x && sp.X <= x+w && sp.Y >= y && sp.Y <= y+h)
				return true;

			// Moves coordinates to the ellipse center with y pointing the other way, so the
			// rectangle spans x..x+w horizontally and y-h..y vertically.
			x -= X + Width/2.0;	// relocate to same center point
			y = (y-(Y+Height/2.0))*-1;
			double alpha, r, dy;
			double ratio = Width/Height;

			if (((x*x)/(Width/2d*(Width/2d))) < 1)
			{
				if (x == 0)
				{
					if ( (Height/2 >= y-h && Height/2 <= y) || (-1*(Height/2) >= y-h && -1*(Height/2) <= y))
					{
						if (this.ContainsAngle(90)) return true;
						if (this.ContainsAngle(270)) return true;
					}
				}
				// dy is the ellipse's half-height at this x. alpha is the frame angle of that
				// boundary point, atan(dy·(W/H)/x), which matches the parametrization used by
				// GetStartPointAbsolute.
				dy = Math.Abs(Math.Sqrt((1-(x*x)/(Width /2d * (Width /2d)))*(Height/2d*(Height/2d))));
				alpha = Math.Abs(Math.Atan(dy*ratio/x));
				if (x>0)
				{
					if ( (dy >= y-h && dy <= y ) || (-1*dy >= y-h && -1*dy <= y ))
					{
						if (this.ContainsAngle(alpha/Math.PI*180)) return true;
						if (this.ContainsAngle( ((2*Math.PI)-alpha)/Math.PI*180)) return true;
					}
					
				}
				if (x<0)
				{
					if ( (dy >= y-h && dy <= y ) ||( -1*dy >= y-h && -1*dy <= y ))
					{
						if (this.ContainsAngle( ((Math.PI)-alpha)/Math.PI*180)) return true;
						if (this.ContainsAngle( ((Math.PI)+alpha)/Math.PI*180)) return true;
					}
				}				
			}
			if ((((x+w)*(x+w))/(Width/2d*(Width/2d))) < 1)
			{
				if (x+w == 0)
				{
					if ((Height/2 >= y-h && Height/2 <= y) || (-1*(Height/2) >= y-h && -1*(Height/2) <= y))
					{
						if (this.ContainsAngle(90)) return true;
						if (this.ContainsAngle(270)) return true;
					}
				}
				dy = Math.Abs(Math.Sqrt((1-((x+w)*(x+w))/(Width/2d*(Width/2d)))*(Height/2d*(Height/2d))));
				alpha = Math.Abs(Math.Atan(dy*ratio/(x+w)));
				if (x+w>0)
				{
					if ((dy >= y-h && dy <= y ) ||( -1*dy >= y-h && -1*dy <= y ))
					{
						if (this.ContainsAngle(alpha/Math.PI*180)) return true;
						if (this.ContainsAngle( ((2*Math.PI)-alpha)/Math.PI*180)) return true;
					}
					
				}
				if (x+w<0)
				{
					if ((dy >= y-h && dy <= y ) ||( -1*dy >= y-h && -1*dy <= y ))
					{
						if (this.ContainsAngle( ((Math.PI)-alpha)/Math.PI*180)) return true;
						if (this.ContainsAngle( ((Math.PI)+alpha)/Math.PI*180)) return true;
					}
				}				
			}

			if ((((y)*(y))/(Height/2d*(Height/2d))) < 1)
			{
				if (y == 0)
				{
					if ((Width/2 >= x && Width/2 <= x+w)|| (-1*(Width/2) >= x && -1*(Width/2) <= x+w) )
					{
						if (this.ContainsAngle(180)) return true;
						if (this.ContainsAngle(0)) return true;
					}
				}
				// For horizontal edges, r is the ellipse's half-width at this height. The
				// crossings are at alpha and 180-alpha above the center, and at 360-alpha and
				// 180+alpha below it.
				r = Math.Abs(Math.Sqrt((1-((y)*(y))/(Height/2d*(Height/2d)))*(Width/2d*(Width/2d))));
				alpha = Math.Abs(Math.Atan(y/(r/ratio)));
				if (y>0)
				{
					if ( (r >= x && r <= x+w)|| (-1*r >= x && -1*r <= x+w))
					{
						if (this.ContainsAngle(alpha/Math.PI*180)) return true;
						if (this.ContainsAngle( ((Math.PI)-alpha)/Math.PI*180)) return true;
					}
				}
				if (y<0)
				{
					if ( (r >= x && r <= x+w)||(-1*r >= x && -1*r <= x+w))
					{
						if (this.ContainsAngle( ((2*Math.PI)-alpha)/Math.PI*180)) return true;
						if (this.ContainsAngle( ((Math.PI)+alpha)/Math.PI*180)) return true;
					}
				}				
			}

			if ((((y-h)*(y-h))/(Height/2d*(Height/2d))) < 1)
			{
				if (y-h == 0)
				{
					if ((Width/2 >= x && Width/2 <= x+w) || (-1*(Width/2) >= x && -1*(Width/2) <= x+w))
					{
						if (this.ContainsAngle(180)) return true;
						if (this.ContainsAngle(0)) return true;
					}
				}
				r = Math.Abs(Math.Sqrt((1-((y-h)*(y-h))/(Height/2d*(Height/2d)))*(Width/2d*(Width/2d))));
				alpha = Math.Abs(Math.Atan((y-h)/(r/ratio)));
				if (y-h>0)
				{
					if ((r >= x && r <= x+w)|| (-1*r >= x && -1*r <= x+w))
					{
						if (this.ContainsAngle(alpha/Math.PI*180)) return true;
						if (this.ContainsAngle( ((Math.PI)-alpha)/Math.PI*180)) return true;
					}
				}
				if (y-h<0)
				{
					if ((r >= x && r <= x+w)|| (-1*r >= x && -1*r <= x+w))
					{
						if (this.ContainsAngle( ((2*Math.PI)-alpha)/Math.PI*180)) return true;
						if (this.ContainsAngle( ((Math.PI)+alpha)/Math.PI*180)) return true;
					}
				}				
			}

			return false;
		}

		public override bool Contains(double x, double y, double w, double h)
		{
			return Contains(x, y, w, h, null);
		}

		public override bool  Contains(Rectangle2D r)
		{
			return Contains(r.X, r.Y, r.Width, r.Height, r);
		}

		/// <summary>
		/// All four corners must be inside. For a non-pie region or a pie of at most 180 degrees
		/// the region is convex, so the corners suffice. A wider pie has a notch, so the rectangle
		/// must also miss both radius segments from the center to the start and end boundary
		/// points.
		/// </summary>
		private bool  Contains(double x, double y, double w, double h, Rectangle2D origrect)
		{
			if (!Contains(x, y)) {
				return false;
			}
			if (!Contains(x + w, y)
				|| !Contains(x, y + h)
				|| !Contains(x + w, y + h)) 
			{
				return false;
			}
			if (GetArcType() != Arc2DType.Pie
				|| Math.Abs(GetAngleExtent()) <= 180) 
			{
				return true;
			}
			// point on the pie has wider angle than 180.
			if (origrect == null) 
			{
				origrect = new Rectangle2D(x, y, w, h);
			}
			double xradius = Width / 2.0;
			double yradius = Height / 2.0;
			double centerx = X + xradius;
			double centery = Y + yradius;
			double angle = ToRadians(-GetAngleStart());
			double xs = centerx + xradius * Math.Cos(angle);
			double ys = centery + yradius * Math.Sin(angle);
			if (origrect.IntersectsLine(centerx, centery, xs, ys)) 
			{
				return false;
			}
			angle += ToRadians(-GetAngleExtent());
			xs = centerx + xradius * Math.Cos(angle);
			ys = centery + yradius * Math.Sin(angle);
			return !origrect.IntersectsLine(centerx, centery, xs, ys);
		}


		#endregion


		#region PathSeg interface


		public override PathIterator GetPathIterator(AffineTransform at)
		{
			return new ArcIterator(this, at);
		}

		public Point2D GetP1()
		{
			return GetStartPoint();
		}

		public Point2D GetP2()
		{
			return GetEndPoint();
		}

		/// <summary>
		/// Moves one endpoint and keeps the other; UpdateArc refits the circle.
		/// </summary>
		public void SetP1(Point2D p)
		{
			UpdateArc( p, GetEndPoint() );
		}

		public void SetP2(Point2D p)
		{
			UpdateArc( GetStartPoint(), p );
		}

		/// <summary>
		/// Refits a circular Open arc through p1 and p2. The perpendicular of the chord is flipped
		/// for a negative or over-180 extent so the center stays on the side matching the old
		/// sweep. The radius is the larger of the old half-width and half the chord; a longer chord
		/// gives height 0 and a semicircle.
		/// </summary>
		private void UpdateArc( Point2D p1, Point2D p2 )
		{
			double extent = Extent;
			Line2D line = new Line2D( p1, p2 );
			Vector2D vector = line.GetPerpendicularLineAtPoint( line.GetCenterPoint() ).GetVector( true );
			if( extent < 0 )
			{
				vector *= -1;
			}

			if( Math.Abs( extent ) > 180 )
			{
				vector *= -1;
			}

			double halfWidth = Width / 2;
			double distance = p1.Distance( p2 ) / 2;
			double radius = halfWidth > distance ? halfWidth : distance;
			double height = Math.Sqrt( radius * radius - distance * distance );
			// Keeps the old center when it is still equidistant from both points within 0.001.
			Point2D center = Math.Abs( Center.Distance( p1 ) - Center.Distance( p2 ) ) < 0.001 ?
				Center : line.GetCenterPoint() + vector * height;

			Arc2D newArc = new Arc2D(new Rectangle2D(center.X-radius, center.Y-radius, radius*2, radius*2), 0, 0, Arc2DType.Open);
			newArc.SetAngles( p1, p2 );

			SetArc( newArc.GetFrame(), newArc.Start, newArc.Extent, Arc2DType.Open );

			// Reverses a negative sweep the same way ConstructArcBy2Points does, and snaps a start
			// of exactly 360 back to 0.
			if( extent < 0 )
			{
				SetAngles( p2, p1 );
				SetAngleStart( Start + Extent );
				SetAngleExtent( -Extent );
				if( Math.Abs( Start - 360 ) < 0.000001 )
				{
					SetAngleStart( 0 );
				}
			}
		}


		/// <summary>
		/// Rotates the segment from the first cubic control point to the start point a quarter turn
		/// and normalizes it. GetN2 does the same with the last control point and the end point.
		/// </summary>
		public  Vector2D GetN1()
		{
			Point2D controlPoint = GetFirstControlPoint();
			Vector2D vector = GetStartPoint() - controlPoint;
			vector = vector.Rotate( Math.PI / 2 );
			vector.Normalize();
			return vector;
		}

		public  Vector2D GetN2()
		{
			Point2D controlPoint = GetLastControlPoint();
			Vector2D vector = GetEndPoint() - controlPoint;
			vector = vector.Rotate( Math.PI / 2 );
			vector.Normalize();
			return vector;
		}

		/// <summary>
		/// Translates a clone of the bounds and applies it through SetFrame, so the angles are
		/// kept.
		/// </summary>
		public void MoveToVector(Vector2D vector)
		{
			Rectangle2D bounds = GetBounds().Clone();
			bounds.Translate( vector );
			this.SetFrame( bounds );
		}

		/// <summary>
		/// Maps the endpoints and center through the transform and rebuilds a circle whose radius
		/// is the distance from the new center to the new start point. The closure becomes Open,
		/// and a negative extent is restored by reversing the angles.
		/// </summary>
		public void ApplyTransformation(AffineTransform transform)
		{
			Point2D newP1 = transform.Transform( GetP1() );
			Point2D newP2 = transform.Transform( GetP2() );

			Point2D newCenter = transform.Transform( Center );
			double extent = Extent;

			double width = newCenter.Distance( newP1 );
			
			Rectangle2D newBounds = new Rectangle2D(newCenter.X-width, newCenter.Y-width, width*2, width*2);
			this.SetArc( newBounds, 0, 0, Arc2DType.Open );
			this.SetAngles( newP1, newP2 );

			if( extent < 0 )
			{
				SetAngles( newP2, newP1 );
				SetAngleStart( Start + Extent );
				SetAngleExtent( -Extent );
			}
		}

		/// <summary>
		/// An arc has no explicit control points, so both getters return NaN and both setters
		/// ignore their argument.
		/// </summary>
		public Point2D GetCtrlP1()
		{
			return Point2D.NaN;
		}

		public void SetCtrlP1(Point2D p)
		{
			//DO NOTHING
		}

		public Point2D GetCtrlP2()
		{
			return Point2D.NaN;
		}
		public void SetCtrlP2(Point2D p)
		{
			//Nolhing
		}

		
		#endregion Pathseg interface



		/// <summary>
		/// A memberwise copy; this class's own fields are value types, so the copy's angles and
		/// closure are independent.
		/// </summary>
		public override Shape Copy()
		{
			return (Arc2D)this.MemberwiseClone();
		}

		#region arc for pathSeg

		public Point2D GetFirstControlPoint() 
		{
			return GetControlPoint( true );
		}

		public Point2D GetLastControlPoint() 
		{
			return GetControlPoint( false );
		}

		/// <summary>
		/// Walks the untransformed path. For the first point it returns coordinates 0-1 of the
		/// first CubicTo. For the last point it overwrites with coordinates 2-3 of each CubicTo, so
		/// the final one wins. It throws if no cubic segment is produced.
		/// </summary>
		public Point2D GetControlPoint( bool firstLast ) 
		{
			PathIterator controlPointsIterator = GetPathIterator( null );
			double[] points = new double[ 6 ];
			Point2D controlPoint = Point2D.NaN;
			while( !controlPointsIterator.IsDone() ) 
			{
				PathIteratorSeg segType = controlPointsIterator.CurrentSegment( points );
				if( segType == PathIteratorSeg.CubicTo) 
				{
					controlPoint = firstLast ? new Point2D( points[ 0 ], points[ 1 ] ) : new Point2D( points[ 2 ], points[ 3 ] );
					if( firstLast ) 
					{
						return controlPoint;
					}
				}
				controlPointsIterator.Next();
			}
			if( controlPoint.IsNaN() ) 
			{
				throw new InternalError( "Wrong Arc used" );
			}
			return controlPoint;
		}
		#endregion

		public Arc2DType GetClosure() 
		{
			return m_type;
		}
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) 
		{
			return new Arc2D(this,mapDict);
		}
		/// <summary>
		/// Copies the fields directly, without running SetArcType, after the base copies the frame
		/// using mapDict.
		/// </summary>
		protected Arc2D(Arc2D s,IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s,mapDict) 
		{
			this.m_type = s.m_type;
			this.m_start = s.m_start;
			this.m_extent = s.m_extent;
		}
	}
}
