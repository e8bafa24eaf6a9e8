/*
 * Builds polynomial forms of Bezier curves and straight segments, integrates them, and
 * approximates offset outlines of those curves; it also holds tiling snap-line helpers, a slab
 * splitter for areas and a reference comparer. CubicSpline, QuadSpline and LineSpline turn control
 * points into per-axis Cubic, Quad or Line coefficients and integrate y times dx/dt over t from 0
 * to 1. GetOutline shifts a curve by an offset, then GetOutlineInternal keeps halving the source
 * curve and compares the integral of the shifted whole with the sum over the shifted halves,
 * stopping where they agree. TileTools collects center lines per tile and merges lines whose ends
 * lie close to another line, changing the collection in place.
 */
using System;
using System.Collections.Generic;
using System.Collections ;
using System.Linq;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// Holds a cubic Bezier as two power-basis polynomials, x(t) and y(t), each built from the
    /// matching coordinate of the same four control points; t runs from 0 at the first end point to
    /// 1 at the last.
    /// </summary>
    public struct CubicSpline
    {

        #region Fields (2) 

        private Cubic x;

        /// <summary>
        /// Shared by all callers; when true, ShifCurve scales the original control handles by the
        /// chord length ratio, otherwise it places control points where lines through the shifted
        /// end points cross. Changing it affects every later cubic outline.
        /// </summary>
        public static bool commonCase = true;
        private Cubic y;

        #endregion Fields 

        #region Constructors (4) 

        private CubicSpline(Cubic x, Cubic y)
        {
            this.x = x;
            this.y = y;
        }


        /// <summary>
        /// Points are in Bezier order: p0 and p3 are the ends, p1 and p2 the control points; each
        /// axis is converted separately.
        /// </summary>
        public CubicSpline ( Point2D p0, Point2D p1, Point2D p2, Point2D p3 )
            :
            this( Cubic.FromPoints( p0.X, p1.X, p2.X, p3.X ),
                  Cubic.FromPoints( p0.Y, p1.Y, p2.Y, p3.Y ) )
        {
        }

        public CubicSpline ( double x0, double y0, double x1, double y1, double x2, double y2, double x3, double y3 )
            :
            this( Cubic.FromPoints( x0, x1, x2, x3 ), Cubic.FromPoints( y0, y1, y2, y3 ) )
        {
        }

        /// <summary>
        /// Reads the start, both control points and the end in that order, so the spline follows
        /// the curve's own parameterisation.
        /// </summary>
        public CubicSpline ( CubicCurve2D curve )
            :
            this( curve.GetP1(), curve.GetCtrlP1(), curve.GetCtrlP2(), curve.GetP2() )
        {
        }

        #endregion Constructors 

        #region Methods (8) 

        // Public Methods (2) 

        public double X ( double t ) { return x[ t ] ; }

        public double Y ( double t ) { return y[ t ] ; }

        // Public Methods (1) 

        public double CalculateIntegral( ) 
        {
            // Computes the integral over t in [0,1] of y(t) times dx/dt, the signed area between
            // the curve and the x-axis, positive where the curve runs toward larger x above the
            // axis. y is At^3+Bt^2+Ct+D and dx/dt is at^2+bt+c; their product is a fifth-degree
            // polynomial with coefficients A0 to F, and integrating t^n from 0 to 1 gives 1/(n+1).
            double A = y.A ;
            double B = y.B;
            double C = y.C;
            double D = y.D ;
            Quad dvdX = x.GetDerivative();
            double a = dvdX.A;
            double b = dvdX.B;
            double c = dvdX.C;
            // Example: points (0,0),(1,1),(2,1),(3,0) give x=3t, so a=b=0 and c=3, and y=-3t^2+3t,
            // so A=0, B=-3, C=3, D=0; then D0=-9, E=9, the rest are 0, and the result is -9/3+9/2
            // = 1.5.
            double A0 = A * a;
            double B0 = A * b + B * a;
            double C0 = A * c + B * b + C * a;
            double D0 = B * c + C * b + D * a;
            double E = C * c + D * b;
            double F = D * c;
            return A0 / 6d + B0 / 5d + C0 / 4d + D0 / 3d + E / 2d + F;
        }

        public static double CalculateIntegral(Point2D p0, Point2D p1, Point2D p2, Point2D p3)
        {
            return new CubicSpline(p0, p1, p2, p3).CalculateIntegral();
        }

        public static double CalculateIntegral(double x0, double y0, double x1, double y1, 
                                               double x2, double y2, double x3, double y3)
        {
            return new CubicSpline(x0, y0, x1, y1, x2, y2, x3, y3).CalculateIntegral() ;
        }


        public static double CalculateIntegral ( CubicCurve2D curve )
        {
            return new CubicSpline( curve ).CalculateIntegral() ; 
        }

        // Public Methods (2) 

        /// <summary>
        /// Creates the outline shape of a Bezier curve with user defined offset 
        /// </summary>
        /// <param name="curve">
        ///      The curve upon which the outline will be defined
        /// </param>
        /// <param name="offset">
        ///      offset to by which the outline will be buffered
        /// </param>
        /// <returns> the outline of the  Bezier curve  </returns>
        public static Shape GetOutline(CubicCurve2D curve, double offset)
        {
            // Defaults: stop once the halves' integrals are within 1 percent of the whole; the
            // absolute tolerance of 0 passes only on an exact match.
            return GetOutline(curve, offset, 1, 0);
        }

        public static Shape GetOutline ( CubicCurve2D curve, double offset , 
                                         double percentagePass, double diffPass)
        {
            // The whole curve is shifted once here; each recursion level then receives its shifted
            // version from the caller rather than recomputing it.
            var shiftCurve = ShifCurve(curve, offset);
            return GetOutlineInternal(curve, shiftCurve, offset, percentagePass, diffPass,0);
        }


        #endregion Methods 

        #region Other (1) 

        /// <summary>
        /// Decides whether one shifted curve is a close enough offset of curve by halving curve,
        /// shifting each half, and comparing the integral of the shifted whole with the sum for the
        /// two shifted halves; a close match means splitting changes little. Otherwise each half is
        /// refined on its own and the pieces are appended in order into one path.
        /// </summary>
        private static Shape GetOutlineInternal(CubicCurve2D curve, 
                                                CubicCurve2D curveShift, 
                                                double offset,
                                                double percentagePass, 
                                                double diffPass, 
                                                int depth)
        {
            var sub1 = new CubicCurve2D();
            var sub2 = new CubicCurve2D();
            curve.Subdivide(sub1, sub2);
            CubicCurve2D shiftedSub1 = ShifCurve(sub1, offset);
            CubicCurve2D shiftedSub2 = ShifCurve(sub2, offset);
            double inetegralShifted1 = CalculateIntegral(shiftedSub1);
            double inetegralShifted2 = CalculateIntegral(shiftedSub2);
            double curveIntegral = CalculateIntegral(curveShift);
            // Relative gap in percent, measured against the halves' sum. Example: halves summing
            // to 10.2 against a whole of 10 give a gap of 0.2, about 1.96 percent, which fails the
            // default 1 percent and causes a split. A zero sum yields NaN or infinity, and NaN
            // fails every comparison below.
            double percentageOfDiff = Math.Abs((inetegralShifted1 + inetegralShifted2 - curveIntegral) / (inetegralShifted1 + inetegralShifted2)) * 100d;
            var diff = Math.Abs(inetegralShifted1 + inetegralShifted2 - curveIntegral);
            // Any one test ends the recursion; depth starts at 0, so a call at depth 11 always
            // stops, which caps the output at 2^11 = 2048 pieces.
            if (diff <= diffPass || percentageOfDiff <= percentagePass || depth > 10)
            {
                return curveShift;
            }
            // Reached only when both tolerances failed and depth is 10 or less; a NaN gap is
            // stopped here instead of splitting on to the depth limit.
            if ( double.IsNaN(diff) )
            {
                return curveShift ;
            }
            // The left half is appended before the right, so the path keeps the curve's direction
            // from start to end.
            var result = new GeneralPath();
            result.Append(GetOutlineInternal(sub1, shiftedSub1, offset,percentagePass,diffPass,depth+1), true);
            result.Append(GetOutlineInternal(sub2, shiftedSub2, offset, percentagePass, diffPass, depth + 1), true);
            return result;
        }

        /// <summary>
        /// Builds an approximate offset cubic: both end points move offset units along unit normals
        /// to the end tangents, and new control points keep the original handle directions. The end
        /// normal is negated because cp2 - p2 points backward along the curve, so both normals fall
        /// on the same side of the travel direction; a negative offset moves to the other side.
        /// </summary>
        private static CubicCurve2D ShifCurve(CubicCurve2D orig, double offset)
        {
            Point2D p1 = orig.GetP1();
            Point2D cp1 = orig.GetCtrlP1();
            Point2D cp2 = orig.GetCtrlP2();
            Point2D p2 = orig.GetP2();
            var v1 = (cp1 - p1);
            Vector2D normal1 = v1.Normal();
            normal1.Normalize();
            var v2 = (cp2 - p2);
            var normal2 = -v2.Normal();
            normal2.Normalize() ;
               
            var m1 = p1 + normal1 * offset;
            var m2 = p2 + normal2 * offset;

            Point2D q1 ;
            Point2D q2 ;
            if (commonCase)
            {
                var disSqr1 = p1.DistanceSqr(p2);
                var disSqr2 = m1.DistanceSqr(m2);
                // scale equals |m1m2| / |p1p2|, the ratio of shifted to original chord length, so
                // the handles grow or shrink with the chord. Example: a chord of 10 that becomes
                // 12 after shifting gives scale 1.2. A zero-length shifted chord makes the ratio
                // infinite and the scale 0, collapsing the handles onto the ends.
                var scale = 1.0 / Math.Sqrt(disSqr1 / disSqr2);
                q1 = m1 + v1 * scale;
                q2 = m2 + v2 * scale;
            }
            else
            {
                // Each new control point is the crossing of two lines: q1 uses direction cp1-p1
                // from m1 and cp1-p2 from m2, and q2 uses cp2-p2 from m2 and cp2-p1 from m1.
                var l1 = new StreightLine2D(m1, cp1 - p1);
                var l2 = new StreightLine2D(m2, cp1 - p2);
                q1 = l1.AbsoluteCross(l2);
                var l3 = new StreightLine2D(m2, cp2 - p2);
                var l4 = new StreightLine2D(m1, cp2 - p1);
                q2 = l3.AbsoluteCross(l4);
            }
            var result = new CubicCurve2D();
            result.SetCurve(m1, q1, q2, m2);
            return result;
        }

        #endregion Other 
    }
}

namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// Quadratic Bezier counterpart of CubicSpline: x(t) and y(t) are Quad polynomials built from a
    /// start point, one control point and an end point.
    /// </summary>
    public struct QuadSpline
    {

        #region Fields (2) 

        public static bool commonCase = true;

        private Quad x;
        private Quad y;

        #endregion Fields 

        #region Constructors (4) 

        private QuadSpline ( Quad x, Quad y )
        {
            this.x = x;
            this.y = y;
        }


        public QuadSpline ( Point2D p0, Point2D p1, Point2D p2 ) :
            this( Quad.FromPoints( p0.X, p1.X, p2.X ),
                  Quad.FromPoints( p0.Y, p1.Y, p2.Y ) )
        {
        }


        public QuadSpline ( double x0, double y0, double x1, double y1, double x2, double y2 ) :
            this( Quad.FromPoints( x0, x1, x2 ), Quad.FromPoints( y0, y1, y2 ) )
        {
        }


        public QuadSpline ( QuadCurve2D curve ) :
            this( curve.GetP1(), curve.GetCtrlPt(), curve.GetP2() )
        {
        }

        #endregion Constructors 

        #region Methods (8) 

        // Public Methods (2) 

        public double X (double t) { return x[ t ] ; }

        public double Y (double t) { return y[ t ] ; }

        // Public Methods (1) 

        public double CalculateIntegral ( )
        {
            // Integral over t in [0,1] of y(t) times dx/dt, with y = At^2+Bt+C and dx/dt = at+b;
            // the product's coefficients A0, B0, C0 and D are divided by 4, 3, 2 and 1. Example:
            // (0,0),(1,2),(2,0) give x=2t (a=0, b=2) and y=-4t^2+4t, so B0=-8, C0=8 and the result
            // is -8/3+8/2 = 4/3.
            double A = y.A ;
            double B = y.B;
            double C = y.C;
            Line dvdX = x.GetDerivative();
            double a = dvdX.A;
            double b = dvdX.B;
            double A0 = A * a;
            double B0 = A * b + B * a;
            double C0 = B * b + C * a;
            double D = C * b ;
            return  A0 / 4d + B0 / 3d + C0 / 2d + D;
        }

        public static double CalculateIntegral(Point2D p0, Point2D p1, Point2D p2)
        {
            return new QuadSpline( p0, p1, p2 ).CalculateIntegral() ;
        }

        public static double CalculateIntegral(double x0, double y0, double x1, double y1, 
                                               double x2, double y2)
        {
            return new QuadSpline( x0, y0, x1, y1, x2, y2 ).CalculateIntegral() ;
        }


        public static double CalculateIntegral ( QuadCurve2D curve )
        {
            return new QuadSpline( curve ).CalculateIntegral() ; 
        }

        // Public Methods (2) 

        /// <summary>
        /// Creates the outline shape of a Bezier curve with user defined offset 
        /// </summary>
        /// <param name="curve">
        /// The curve upon which the outline will be defined
        /// </param>
        /// <param name="offset">
        /// offset to by which the outline will be buffered
        /// </param>
        /// <returns> the outline of the  Bezier curve  </returns>
        public static Shape GetOutline(QuadCurve2D curve, double offset)
        {
            // Same defaults as the cubic version: 1 percent relative tolerance and 0 absolute
            // tolerance.
            return GetOutline(curve, offset, 1, 0);
        }

        public static Shape GetOutline(QuadCurve2D curve, double offset, double percentagePass, double diffPass)
        {
            var outlineCurveShifted = ShifCurve(curve, offset);
            return GetOutlineInternal(curve, outlineCurveShifted, offset, percentagePass, diffPass,0);
        }

        #endregion Methods 

        #region Other (1) 

        /// <summary>
        /// Same refinement as the cubic version: halve, shift each half, compare integrals, and
        /// split further only while neither tolerance passes and depth is 10 or less. A NaN gap
        /// fails both tolerance tests, so in that case only the depth limit ends the recursion.
        /// </summary>
        private static Shape GetOutlineInternal(QuadCurve2D curve, QuadCurve2D curveShift, double offset,
                                                double percentagePass, double diffPass, int depth)
        {
            var sub1                   = new QuadCurve2D();
            var sub2                   = new QuadCurve2D();
            curve.Subdivide(sub1, sub2);
            QuadCurve2D shiftedSub1    = ShifCurve(sub1, offset);
            QuadCurve2D shiftedSub2    = ShifCurve(sub2, offset);
            double inetegralShifted1   = CalculateIntegral(shiftedSub1);
            double inetegralShifted2   = CalculateIntegral(shiftedSub2);
            double curveIntegral       = CalculateIntegral(curveShift);
            double percentageOfDiff    = Math.Abs((inetegralShifted1 + inetegralShifted2 - curveIntegral) / (inetegralShifted1 + inetegralShifted2)) * 100d;
            if (Math.Abs(inetegralShifted1 + inetegralShifted2 - curveIntegral) <= diffPass 
                || percentageOfDiff <= percentagePass 
                || depth > 10 )
            {
                return curveShift;
            }
            var result                   = new GeneralPath();
            result.Append(GetOutlineInternal(sub1, shiftedSub1, offset, percentagePass, diffPass,depth+1), true);
            result.Append(GetOutlineInternal(sub2, shiftedSub2, offset, percentagePass, diffPass,depth+1), true);
            return result;
        }

        /// <summary>
        /// Moves each end point offset units along the unit normal of its end tangent, with the end
        /// normal negated so both lie on the same side. The new control point is taken where the
        /// two shifted tangent lines cross, so the offset curve keeps the original end tangent
        /// directions.
        /// </summary>
        private static QuadCurve2D ShifCurve ( QuadCurve2D orig, double offset )
        {
            Point2D p1       = orig.GetP1();
            Point2D cp       = orig.GetCtrlPt();
            Point2D p2       = orig.GetP2();
            Vector2D normal1 = (cp - p1).Normal();
            normal1.Normalize();
            Vector2D normal2 = -(cp - p2).Normal();
            normal2.Normalize();

            Point2D m1       = p1 + normal1 * offset;
            Point2D m2       = p2 + normal2 * offset;
            var line1        = new StreightLine2D(m1, cp - p1);
            var line2        = new StreightLine2D(m2, cp - p2);
            Point2D n        = line1.AbsoluteCross(line2);
            var result       = new QuadCurve2D();
            result.SetCurve( m1, n, m2 );
            return result ;
        }

        #endregion Other 
    }
}

namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// Straight segment as two linear polynomials of t, so it can be integrated and offset like the
    /// curve splines.
    /// </summary>
    public struct LineSpline
    {

        #region Fields (2) 

        private Line x;
        private Line y;

        #endregion Fields 

        #region Constructors (3) 

        private LineSpline ( Line x, Line y )
        {
            this.x = x;
            this.y = y;
        }


        public LineSpline ( Point2D p0, Point2D p1 )
            :
            this(
            Line.FromPoints(p0.X, p1.X),
            Line.FromPoints(p0.Y, p1.Y))
        {
        }


        public LineSpline(Line2D curve)
            :
            this(curve.GetP1(), curve.GetP2())
        {
        }

        #endregion Constructors 

        #region Methods (8) 

        // Public Methods (2) 

        public double X(double t) { return x[t]; }

        public double Y(double t) { return y[t]; }

        // Public Methods (1) 

        public double CalculateIntegral(  ) 
        {
            // y(t) = At+B and dx/dt is the constant ax, so the integral over [0,1] is ax(A/2+B).
            // This matches the static overload: with A = y1-y0 and B = y0 it becomes
            // (x1-x0)(y0+y1)/2.
            double A = y.A;
            double B = y.B;
            double ax = x.GetDerivative();
            double a = A * ax;
            double b = B * ax;
            return a / 2d + b;
        }

        public static double CalculateIntegral(Point2D p0, Point2D p1)
        {
            // Trapezoid area under the segment, signed by its direction in x. Example: (0,0) to
            // (2,2) gives 2*2/2 = 2; swapping the points gives -2.
            return (p1.X - p0.X) * ( p1.Y + p0.Y ) / 2d ; 
        }


        public static double CalculateIntegral ( Line2D curve )
        {
            return CalculateIntegral( curve.GetP1(), curve.GetP2() ) ; 
        }


        #endregion Methods 

        #region Other (1) 

        /// <summary>
        /// Creates the outline shape of a Streight line with user defined offset
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static Line2D GetOutline(Line2D curve, double offset)
        {
            // No refinement pass as in the curve versions: shifting a straight segment along its
            // normal gives the offset line directly.
            return ShifCurve(curve, offset);
        }

        private static Line2D ShifCurve(Line2D orig, double offset)
        {
            Point2D p1 = orig.GetP1();
            Point2D p2 = orig.GetP2();
            var v = p2 - p1;
            Vector2D normal = (v).Normal();
            normal.Normalize();

            // One normal serves both ends, so the shifted segment stays parallel to the original
            // and keeps its length.
            var m1 = p1 + normal * offset;
            var m2 = p2 + normal * offset;
            var result = new Line2D();
            result.SetLine(m1, m2);
            return result;
        }

        #endregion Other 
    }
}


namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// Implementation of a function gnerator for a cubic curve 
    /// </summary>
    public struct Cubic
    {

        #region Fields (4) 

        /// <summary>
        /// Power-basis coefficients of A*t^3+B*t^2+C*t+D; public fields, and since this is a struct
        /// each copy changes independently.
        /// </summary>
        public double A;
        public double B;
        public double C;
        public double D;

        #endregion Fields 

        #region Constructors (1) 

        public static Cubic FromPoints ( double p0, double p1, double p2, double p3 )
        {
            double A = p3 - 3 * p2 + 3 * p1 - p0;
            double B = 3 * p2 - 6 * p1 + 3 * p0;
            double C = 3 * p1 - 3 * p0;
            return new Cubic( A, B, C, p0 );
        }

        #endregion Constructors 

        #region Methods (2) 

        // Public Methods (1) 

        public static Cubic FromCoefs ( double A, double B, double C, double D )
        {
            return new Cubic( A, B, C, D );
        }

        #endregion Methods 
        #region Properties (2) 

        private Cubic ( double a, double b, double c, double d )
        {
            A = a;
            B = b;
            C = c;
            D = d;
        }

        #endregion Properties 

        #region Other (2) 

        // Public Methods (2) 

        /// <summary>
        /// Gets the value based upon t in he equation A*t^3+B*t^2+C*t+D
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public double this[ double t ]
        {
            // Horner evaluation; t is not clamped, so values outside [0,1] extrapolate the curve.
            get { return ( ( A * t + B ) * t + C ) * t + D ; }
        }

        /// <summary>
        /// Provides the derivative of a cubic equation
        /// </summary>
        /// <returns> a quad derivative of the cubic generator </returns>
        public Quad GetDerivative()
        {
            // The derivative of At^3+Bt^2+Ct+D is 3At^2+2Bt+C; D drops out.
            return Quad.FromCoefs( 3 * A, 2 * B, C ) ;
        }

        #endregion Other 
    }
}

namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// Implementation of a function gnerator for a quadratic curve 
    /// </summary>
    public struct Quad
    {

        #region Fields (3) 

        public double A;
        public double B;
        public double C;

        #endregion Fields 

        #region Constructors (1) 

        public static Quad FromPoints(double p0, double p1, double p2 )
        {
            // Expands (1-t)^2 p0 + 2(1-t)t p1 + t^2 p2 into powers of t; at t=1, A+B+C reduces to
            // p2. Example: 0,1,2 gives A=0, B=2, C=0, that is 2t.
            double A = p0 - 2 * p1 + p2;
            double B = 2 * p1 - 2 * p0;
            double C = p0;
            return FromCoefs( A, B, C );
        }

        #endregion Constructors 

        #region Methods (2) 

        // Public Methods (1) 

        public static Quad FromCoefs ( double A, double B, double C )
        {
            return new Quad( A, B, C );
        }

        #endregion Methods 
        #region Properties (2) 

        private Quad ( double a, double b, double c )
        {
            A = a;
            B = b;
            C = c;
        }

        #endregion Properties 

        #region Other (2) 

        // Public Methods (2) 

        /// <summary>
        /// Gets the value based upon t in he equation A*t^2+B*t+C
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public double this[ double t ]
        {
            // Horner form of A*t^2+B*t+C; t is not clamped.
            get { return ( A * t + B ) * t + C ; }
        }

        /// <summary>
        /// Provides the derivative of a quadratic equation
        /// </summary>
        /// <returns> a line derivative of the quad generator </returns>
        public Line GetDerivative()
        {
            // 2At+B, returned as a Line whose A is the slope and B the constant term.
            return Line.FromCoefs( 2 * A, B ) ;
        }

        #endregion Other 
    }
}

namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// Implementation of a function gnerator for a Streight line 
    /// </summary>
    public struct Line
    {

        #region Fields (2) 

        public double A;
        public double B;

        #endregion Fields 

        #region Constructors (1) 

        public static Line FromPoints(double p0, double p1)
        {
            // A is the change from p0 to p1 and B the start value, so t=0 gives p0 and t=1 gives
            // p1.
            double A = p1 - p0 ;
            double B = p0 ;
            return FromCoefs( A, B );
        }

        #endregion Constructors 

        #region Methods (2) 

        // Public Methods (1) 

        public static Line FromCoefs ( double A, double B )
        {
            return new Line( A, B );
        }

        #endregion Methods 
        #region Properties (2) 

        private Line ( double a, double b )
        {
            A = a;
            B = b;
        }

        #endregion Properties 

        #region Other (2) 

        // Public Methods (2) 

        /// <summary>
        /// Gets the value based upon t in he equation A*t+B
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public double this[ double t ]
        {
            get { return A * t + B ; }
        }

        /// <summary>
        /// Provides the derivative of a streight line
        /// </summary>
        /// <returns> a constant (double) value which is the derivative of the line generator </returns>
        public double GetDerivative( )
        {
            // The slope A; the constant B drops out.
            return A ;
        }

        #endregion Other 
    }
}

namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// Pairs the snap points and snap lines produced for a tiled region; both are set once in the
    /// constructor and are read-only to callers afterwards.
    /// </summary>
    public sealed class TiledRegionSnapObjects
    {
        public static TiledRegionSnapObjects Empty
        {
            get
            {
                // Builds a new instance on every read; the line collection is new each time, while
                // the points come from Point2DCollection.Empty.
                return new TiledRegionSnapObjects( Point2DCollection.Empty, new Line2DCollection() ) ;
            }
        }

        public TiledRegionSnapObjects ( Point2DCollection points, Line2DCollection lines )
        {
            this.Points = points ;
            this.Lines = lines ;
        }

        public Line2DCollection Lines
        {
            get;
            private set ;
        }

        public Point2DCollection Points
        {
            get ;
            private set ;
        }
    }
    /// <summary>
    ///  TilingSchema helper class .
    /// </summary>
    public static class TileTools
    {
        public static TiledRegionSnapObjects GetTiledRegionSnapObjects( Priteza.Datamodel.Regions.TiledRegion tRegion , 
                                                                        AffineTransform  matrix, 
                                                                        bool             includeCenterPoints, 
                                                                        bool             includeBoundLines ,
                                                                        bool             includeCenterLines = false,
                                                                        bool              considerOuterJoint = true )
        {
            // Delegates to the shell the grid factory returns for this region; the flags are
            // passed through in order and the final argument is fixed to true.
            return Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling.Snapping.TilingGridFactory.Instance.GetShell( tRegion ).Calculate(matrix, includeCenterPoints, includeBoundLines, includeCenterLines, considerOuterJoint, true ) ;
        }

        internal static Line2DCollection  JointShortSnapLines ( Line2DCollection snapLines )
        {
            // Fewer than three lines are returned untouched; otherwise the collection passed in is
            // changed in place and that same instance is returned.
            if ( snapLines.Count < 3 )
            {
                return snapLines ;
            }
            for (int i =0 ; i < snapLines.Count - 1 ; i++ )
            {
                var l                 = snapLines[ i ] ;
                Line2D connectingLine = null ;
                for( int j = i+1 ; j < snapLines.Count ; j++ )
                {
                    var jLine = snapLines[ j ];
                    // Line j merges into line i only when both of its end points have squared
                    // distance below 0.5 from line i, closer than about 0.71 units; the first such
                    // j wins.
                    var d1 = l.PtLineDistSq( jLine.GetP1() );
                    var d2 = l.PtLineDistSq( jLine.GetP2() );
                    if ( d1 < 0.5 && d2 < 0.5 )
                    {
                        connectingLine = jLine ;
                        // j is always after i, so removing it leaves index i valid.
                        snapLines.RemoveAt( j ) ;
                        break ;
                    }
                }
                if ( connectingLine != null )
                {
                    var joinedLine = JoinLines( connectingLine, l ) ;
                    if ( joinedLine != null )
                    {
                        snapLines.RemoveAt( i ) ;
                        snapLines.Insert( i, joinedLine ) ;
                        // Stepping i back makes the loop revisit position i, so the merged,
                        // possibly longer line is checked against the remaining lines.
                        i-- ;
                    }
                }
            }
            return snapLines ;
        }

        public static Line2D JoinLines ( Line2D line1, Line2D line2 )
        {
            // A line with squared length under 0.1 counts as a point, so the other line is
            // returned as the same reference.
            if ( Math.Abs( line1.LengthSqr - 0 ) < 0.1 )
                return line2 ;
            if ( Math.Abs( line2.LengthSqr - 0 ) < 0.1 )
                return line1 ;
            var pts = new System.Collections.Generic.List<Point2D>() { line1.GetP1(), line1.GetP2(), line2.GetP1(), line2.GetP2() } ;
            var d = double.MinValue ;
            var p1 = Point2D.NaN ;
            var p2 = Point2D.NaN ;
            // Tests all six pairs of the four end points and keeps the farthest pair, so the
            // result spans both inputs. Example: (0,0)-(2,0) and (1,0)-(5,0) yield (0,0)-(5,0),
            // squared distance 25.
            for ( int i = 0 ; i < pts.Count - 1 ; i++ )
                for ( int j = i+1 ; j < pts.Count ; j++ )
                {
                    var dt = pts[i].DistanceSqr(pts[j]) ;
                    if ( dt > d )
                    {
                        d = dt ;
                        p1 = pts[i] ;
                        p2 = pts[j] ;
                    }
                }

            // Only happens when no distance exceeded double.MinValue, which means every pair
            // distance was NaN.
            if ( p1.IsNaN() || p2.IsNaN() )
            {
                return null ;
            }
            return new Line2D( p1, p2 ) ;
        }


        internal static IEnumerable<Line2D> GetCenterLines(AffineTransform matrix, Priteza.Datamodel.Regions.TileRegion tileRegion, Area regionArea)
        {
            // Without a matrix the tile center is used as is and the outer rotation is 0.
            var originPoint        = matrix == null ? tileRegion.TileCenter : matrix.Transform(tileRegion.TileCenter);
            var outerTransAngle    = matrix != null ? matrix.Angle : 0d;
            var angle0 = tileRegion.Angle - tileRegion.TiledRegion.TileGridAngle;
            // Direction of the first center line: the outer rotation, minus the tile's angle
            // relative to the grid, plus the schema's tile angle and the grid angle, plus a half
            // turn; the second line uses the same rotation on the y unit vector, so it is
            // perpendicular.
            var angle = outerTransAngle - angle0 + tileRegion.TiledRegion.TilingSchema.TileAngle + tileRegion.TiledRegion.TileGridAngle + Math.PI;
            var vect1 = new Vector2D(1d, 0d).Rotate(angle);
            var vect2 = new Vector2D(0d, 1d).Rotate(angle);
            var line1 = new Line2D(originPoint, vect1);
            var line2 = new Line2D(originPoint, vect2);
            var area  = regionArea;
            var recArea = area.GetBounds();
            // The bounding box diagonal is at least as long as any span inside the area; both
            // lines are enlarged by it so they can cross the whole area from the tile center.
            var lineLength      = Math.Sqrt(recArea.Width * recArea.Width + recArea.Height * recArea.Height);
            line1.Enlarge(lineLength);
            line2.Enlarge(lineLength);
            var p1   = ShapeTools.GetIntersectionPoints(area, line1);
            var p2   = ShapeTools.GetIntersectionPoints(area, line2);
            Point2D l1pt1;
            Point2D l1pt2;
            Point2D l2pt1;
            Point2D l2pt2;
            var result = new Line2DCollection() ;


            // The farthest pair of crossing points gives the chord through the area; a direction
            // with fewer than two crossings adds no line, so zero, one or two lines come back.
            if (p1.Count >= 2)
            {
                ShapeTools.SearchMostDistantPoints(p1, out l1pt1, out l1pt2);
                result.Add( new Line2D(l1pt1, l1pt2) ) ;
            }
            if (p2.Count >= 2)
            {
                ShapeTools.SearchMostDistantPoints(p2, out l2pt1, out l2pt2);
                result.Add( new Line2D(l2pt1, l2pt2) ) ;
            }
            return result;
        }

        public static Line2DCollection GetTilingGridLines ( Priteza.Datamodel.Regions.TiledRegion tRegion )
        {
            // Identity transform, with center points, bound lines and center lines off and
            // considerOuterJoint on; only the lines are kept.
            return GetTiledRegionSnapObjects( tRegion, new AffineTransform(), false, false, false, true ).Lines ;
        }

        public static Line2DCollection GetTiledRegionGridCenterLines ( Priteza.Datamodel.Regions.TiledRegion tRegion )
        {
            var centerLines     = new Line2DCollection();
            foreach( var tileRegion in tRegion.TileRegions )
            {
                // Center lines are computed in each tile's own coordinates (null matrix) and
                // clipped by that tile's area.
                foreach (var lineToMirror in GetCenterLines(null, tileRegion, tileRegion.Area))
                {
                    // Only horizontal center lines are kept, and those ContainsLine finds already
                    // present are skipped; the merge step then joins lines from neighbouring tiles
                    // whose ends lie close to another line.
                    if ( lineToMirror.IsHorizontal() && ! centerLines.ContainsLine(lineToMirror) )
                    {
                        centerLines.Add( lineToMirror ) ;
                    }
                }
            }
            return JointShortSnapLines( centerLines ) ;
        }
   }
}

namespace Priteza.Geom2D.Shapes.Tools
{
    public class TrapeziumMaker
    {
        /// <summary>
        /// Cuts an area into horizontal bands between consecutive distinct vertex y values of its
        /// flattened outline and splits each band with AreaSplitter. No vertex lies strictly inside
        /// a band, so each outline edge within it runs straight from the band's bottom to its top.
        /// </summary>
        public static ArrayList Split ( Area area )
        {
            ArrayList ypoints = new ArrayList() ;
            // Holds one x,y pair per segment, matching the move and line segments read from the
            // flattened outline.
            double[] coords   = new double[2] ;
            double minX       = double.MaxValue ;
            double maxX       = double.MinValue ;
            var gp            = new GeneralPath() ;
            gp.Append(area.GetPathIterator(null, 1), false);
            var flattened     = new Area((Shape)gp) ;
            var pi            = flattened.GetPathIterator( null );
            while ( ! pi.IsDone() )
            {
                PathIteratorSeg seg  = pi.CurrentSegment( coords );
                if ( seg != PathIteratorSeg.Close )
                {
                    double y = coords[ 1 ] ;
                    // Exact equality on boxed doubles, so y values differing only by rounding
                    // become separate band boundaries.
                    if ( ! ypoints.Contains( y ) )
                    {
                        ypoints.Add( y ) ;
                    }
                    var x = coords[ 0 ] ;
                    if ( x < minX )
                        minX = x ;
                    if ( x > maxX )
                        maxX = x ;
                }
                pi.Next() ;
            }
            ypoints.Sort() ;
            var traps        = new System.Collections.ArrayList() ;
            double lastY = double.MinValue ;
            foreach ( double d in ypoints )
            {
                // The first y only sets lastY, since a band needs two boundaries.
                if ( lastY != double.MinValue )
                {
                    // The rectangle spans the area's whole x range between lastY and d;
                    // intersecting keeps only the part of the area inside this band. Example:
                    // sorted y values 0, 5, 10 give bands 0 to 5 and 5 to 10.
                    var rect = new Area( minX, lastY, maxX-minX, d-lastY ) ;
                    rect.Intersect( flattened ) ;
                    traps.AddRange( AreaSplitter.Process( rect ) );
                }
                lastY = d;
            }
            return traps ;
        }
    }

}

namespace Priteza.Framework.Util
{
    /// <summary>
    /// An equality comparer for objects of type <typeparamref name="T"/>, based on
    /// reference (instead of value) comparison.
    /// </summary>
    /// <typeparam name="T">The type of the objects compared by the equality comparer.</typeparam>
    public class ReferenceEqualityComparer<T> : IEqualityComparer<T>, IEqualityComparer
    {
        /// <summary>
        /// Private, so the shared Instance is the only way to obtain a comparer.
        /// </summary>
        private ReferenceEqualityComparer()
        {
        }

        bool IEqualityComparer<T>.Equals(T x, T y)
        {
            // Both generic members route through the non-generic ones, passing the T arguments as
            // object.
            return ((IEqualityComparer)this).Equals(x, y);
        }

        int IEqualityComparer<T>.GetHashCode(T obj)
        {
            return ((IEqualityComparer)this).GetHashCode(obj);
        }

        bool IEqualityComparer.Equals(object x, object y)
        {
            // Both parameters are typed object, so == compares references and calls no overloaded
            // or overridden equality.
            return x == y;
        }

        int IEqualityComparer.GetHashCode(object obj)
        {
            // Identity-based hash that ignores any GetHashCode override, which keeps hashes
            // consistent with reference equality.
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }

        /// <summary>
        /// Static and writable; there is one instance per closed type T.
        /// </summary>
        public static ReferenceEqualityComparer<T> Instance = new ReferenceEqualityComparer<T>();
    }
}
