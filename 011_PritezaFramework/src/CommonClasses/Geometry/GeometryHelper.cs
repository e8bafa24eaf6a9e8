/*
 * Geometry helpers for profile drawing: a law-of-cosines angle, a closed outline of a thickened
 * line, the circle through three points, the midpoint of an arc, and a 3D handle position along an
 * opening line. Each method is independent and shares no state.
 */
using System;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace CommonClasses.Geometry
{
	internal static class GeometryHelper
	{
		/// <summary>
		/// Law of cosines: the angle in radians between sides a and b, opposite side c. For
		/// example, 3, 4 and 5 give acos(0) = π/2. Side lengths that cannot form a triangle push
		/// the ratio outside [-1, 1], and Math.Acos then returns NaN.
		/// </summary>
		public static double GetAngle(double a, double b, double c)
		{
			return Math.Acos((Math.Pow(a, 2.0) + Math.Pow(b, 2.0) - Math.Pow(c, 2.0)) / (2.0 * a * b));
		}
		/// <summary>
		/// Builds a closed four-edge outline: the original line, a copy shifted by thickness along
		/// the line's direction rotated by π/2, and two edges joining their ends.
		/// </summary>
		public static GeneralPath BuildGeneralPath(Line2D line, double thickness)
		{
			Line2DCollection line2DCollection = new Line2DCollection();
			Line2D offsetLine = line.GetEnlargedLine(0.0);
			offsetLine.Shift(line.GetVector(true).Rotate(1.5707963267948966), thickness);
			offsetLine.Inverse();
			// The edges are chained end to start (line, endEdge, offsetLine, startEdge), so
			// endEdge and startEdge join the copy's ends to the original's.
			Line2D endEdge = new Line2D(line.GetP2(), offsetLine.GetP1());
			Line2D startEdge = new Line2D(offsetLine.GetP2(), line.GetP1());
			line2DCollection.AddRange(new Line2D[]
			{
				line,
				endEdge,
				offsetLine,
				startEdge
			});
			return line2DCollection.ToGeneralPath(true);
		}
		/// <summary>
		/// Solves x²+y²+2gx+2fy+c=0 through the three points. The centre is (-g, -f) and the radius
		/// is sqrt(g²+f²-c), rounded to 5 decimals. For example, (0,0), (2,0) and (0,2) give f = g
		/// = -1 and c = 0, so the centre is (1,1) and the radius is 1.41421. For collinear points
		/// both denominators are zero.
		/// </summary>
		public static ValueTuple<Point2D, double> FindCircle(double x1, double y1, double x2, double y2, double x3, double y3)
		{
			double x12 = x1 - x2;
			double x13 = x1 - x3;
			double y12 = y1 - y2;
			double y13 = y1 - y3;
			double y31 = y3 - y1;
			double y21 = y2 - y1;
			double x31 = x3 - x1;
			double x21 = x2 - x1;
			double x13Squares = Math.Pow(x1, 2.0) - Math.Pow(x3, 2.0);
			double y13Squares = Math.Pow(y1, 2.0) - Math.Pow(y3, 2.0);
			double x21Squares = Math.Pow(x2, 2.0) - Math.Pow(x1, 2.0);
			double y21Squares = Math.Pow(y2, 2.0) - Math.Pow(y1, 2.0);
			double f = (x13Squares * x12 + y13Squares * x12 + x21Squares * x13 + y21Squares * x13) / (2.0 * (y31 * x12 - y21 * x13));
			double g = (x13Squares * y12 + y13Squares * y12 + x21Squares * y13 + y21Squares * y13) / (2.0 * (x31 * y12 - x21 * y13));
			double c = -Math.Pow(x1, 2.0) - Math.Pow(y1, 2.0) - 2.0 * g * x1 - 2.0 * f * y1;
			double centerX = -g;
			double centerY = -f;
			double radius = Math.Round(Math.Sqrt(centerX * centerX + centerY * centerY - c), 5);
			return new ValueTuple<Point2D, double>(new Point2D(centerX, centerY), radius);
		}
		/// <summary>
		/// Adds the two radius vectors to get the bisector of the angle at cp, then scales it to
		/// cp–p1's length. This gives the arc point midway between p1 and p2 on the side of the
		/// smaller angle.
		/// </summary>
		public static Point2D PointOnArc(Point2D cp, Point2D p1, Point2D p2)
		{
			Vector2D toP1 = p1 - cp;
			Vector2D toP2 = p2 - cp;
			Vector2D bisector = toP1 + toP2;
			bisector.Normalize();
			return cp + bisector * toP1.Length();
		}
		/// <summary>
		/// Z is set by the first switch and X/Y by the second. Any type not listed in either switch
		/// returns (0,0,0). The margin keeps handles 30 units off the opening's edges.
		/// </summary>
		public static Point3D GetHandlePosition(Line2D openingLine, double height, int handlePositionType, double handleWidth = 0.0, double handleThickness = 0.0, double handleHeight = 0.0)
		{
			Point3D result = default(Point3D);
			double margin = 30.0;
			switch (handlePositionType)
			{
				case 1:
				case 2:
				case 3:
				case 20:
				case 21:
					// Types 1-3 and 20-21 place the handle top 30 below the height; 6-8 and 22-23
					// centre it vertically; 11-13 and 24-25 sit 30 up.
					result.Z = height * 1.0 - margin - handleHeight;
					break;
				case 6:
				case 7:
				case 8:
				case 22:
				case 23:
					result.Z = height * 0.5 - handleHeight / 2.0;
					break;
				case 11:
				case 12:
				case 13:
				case 24:
				case 25:
					result.Z = margin;
					break;
				case 4:
				case 5:
					result.Z = height * 0.8;
					break;
				case 9:
				case 10:
					result.Z = height * 0.4 - handleHeight / 2.0;
					break;
			}
			switch (handlePositionType)
			{
				case 1:
				case 4:
				case 6:
				case 9:
				case 11:
					{
						Point2D lineStart = openingLine.GetP1();
						Vector2D direction = openingLine.GetVector(true);
						double length = openingLine.Length;
						// If the line is too short for both margins plus the handle, the handle is
						// centred instead. For example, length 120 with width 100 puts its start
						// 10 from P1.
						if (length < 2.0 * margin + handleWidth)
						{
							result = new Point3D(lineStart + (length / 2.0 - handleWidth / 2.0) * direction, result.Z);
							break;
						}
						result = new Point3D(lineStart + margin * direction, result.Z);
						break;
					}
				case 3:
				case 5:
				case 8:
				case 10:
				case 13:
					{
						Vector2D direction = openingLine.GetVector(true);
						double length = openingLine.Length;
						if (length < 2.0 * margin + handleWidth)
						{
							result = new Point3D(openingLine.GetP1() + (length / 2.0 - handleWidth / 2.0) * direction, result.Z);
							break;
						}
						// The handle ends exactly one margin before P2.
						result = new Point3D(openingLine.GetP2() - (handleWidth + margin) * direction, result.Z);
						break;
					}
				case 20:
				case 22:
				case 24:
					{
						// The start comes from the line enlarged by minus 20% of its length. It is
						// kept at least handleThickness from P1.
						Point2D handleStart = openingLine.GetEnlargedLine(-openingLine.Length * 0.2).GetP1();
						Vector2D direction = openingLine.GetVector(true);
						Point2D lineStart = openingLine.GetP1();
						if (lineStart.Distance(handleStart) < handleThickness)
						{
							handleStart = lineStart + handleThickness * direction;
						}
						// A negative dot product means the handle would overrun P2, so it is
						// centred. It is also centred when more room is left before it than after
						// it.
						if (new Vector2D(handleStart + handleWidth * direction, openingLine.GetP2()) * direction < 0.0)
						{
							handleStart = lineStart + (openingLine.Length - handleWidth) / 2.0 * direction;
						}
						else
						{
							double startGap = lineStart.Distance(handleStart);
							double endGap = (handleStart + handleWidth * direction).Distance(openingLine.GetP2());
							if (startGap > endGap)
							{
								handleStart = lineStart + (openingLine.Length - handleWidth) / 2.0 * direction;
							}
						}
						result.X = handleStart.X;
						result.Y = handleStart.Y;
						break;
					}
				case 2:
				case 7:
				case 12:
					{
						Point2D center = openingLine.GetCenterPoint();
						Vector2D direction = openingLine.GetVector(true);
						Point2D handleStart = center - handleWidth / 2.0 * direction;
						result.X = handleStart.X;
						result.Y = handleStart.Y;
						break;
					}
				case 21:
				case 23:
				case 25:
					{
						// This mirrors types 20/22/24 from the P2 end. The handle is centred if it
						// would start before P1, or if the gap before it is smaller than the gap
						// after.
						Point2D handleEnd = openingLine.GetEnlargedLine(-openingLine.Length * 0.2).GetP2();
						Vector2D direction = openingLine.GetVector(true);
						Point2D handleStart = handleEnd - handleWidth * direction;
						Point2D lineStart = openingLine.GetP1();
						double endGap = handleEnd.Distance(openingLine.GetP2());
						if (endGap < handleThickness)
						{
							handleStart = openingLine.GetP2() - (handleWidth + handleThickness) * direction;
						}
						if (new Vector2D(lineStart, handleStart) * direction < 0.0)
						{
							handleStart = lineStart + (openingLine.Length - handleWidth) / 2.0 * direction;
						}
						else
						{
							double startGap = lineStart.Distance(handleStart);
							endGap = handleEnd.Distance(openingLine.GetP2());
							if (startGap < endGap)
							{
								handleStart = lineStart + (openingLine.Length - handleWidth) / 2.0 * direction;
							}
						}
						result.X = handleStart.X;
						result.Y = handleStart.Y;
						break;
					}
			}
			return result;
		}
	}
}
