using System;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace CommonClasses.Geometry
{
	/// <summary>
	/// Plane geometry helpers for outlines, circles, arcs and sash handle placement; all angles are
	/// in radians.
	/// </summary>
	internal static class GeometryHelper
	{
		public static double GetAngle(double a, double b, double c)
		{
			// Law of cosines: returns the angle between sides a and b, opposite side c. For sides
			// 3, 4, 5 this is acos(0) = pi/2.
			return Math.Acos((Math.Pow(a, 2.0) + Math.Pow(b, 2.0) - Math.Pow(c, 2.0)) / (2.0 * a * b));
		}
		public static GeneralPath BuildGeneralPath(Line2D line, double thickness)
		{
			Line2DCollection line2DCollection = new Line2DCollection();
			Line2D line2D = line.GetEnlargedLine(0.0);
			// Shifts the copy by a quarter turn (pi/2) from the line direction, one thickness
			// away.
			line2D.Shift(line.GetVector(true).Rotate(1.5707963267948966), thickness);
			// Reversing the offset line lets the four edges chain end to start into one closed
			// loop.
			line2D.Inverse();
			Line2D line2D3 = new Line2D(line.GetP2(), line2D.GetP1());
			Line2D line3 = new Line2D(line2D.GetP2(), line.GetP1());
			line2DCollection.AddRange(new Line2D[]
			{
				line,
				line2D3,
				line2D,
				line3
			});
			return line2DCollection.ToGeneralPath(true);
		}
		public static ValueTuple<Point2D, double> FindCircle(double x1, double y1, double x2, double y2, double x3, double y3)
		{
			double num = x1 - x2;
			double num2 = x1 - x3;
			double num3 = y1 - y2;
			double num4 = y1 - y3;
			double num5 = y3 - y1;
			double num6 = y2 - y1;
			double num7 = x3 - x1;
			double num8 = x2 - x1;
			double num9 = Math.Pow(x1, 2.0) - Math.Pow(x3, 2.0);
			double num10 = Math.Pow(y1, 2.0) - Math.Pow(y3, 2.0);
			double num11 = Math.Pow(x2, 2.0) - Math.Pow(x1, 2.0);
			double num12 = Math.Pow(y2, 2.0) - Math.Pow(y1, 2.0);
			// Closed-form circumcircle. Collinear or repeated points make the denominator zero, so
			// the center and radius come out infinite or NaN.
			double num13 = (num9 * num + num10 * num + num11 * num2 + num12 * num2) / (2.0 * (num5 * num - num6 * num2));
			double num14 = (num9 * num3 + num10 * num3 + num11 * num4 + num12 * num4) / (2.0 * (num7 * num3 - num8 * num4));
			// Constant term c of x^2 + y^2 + 2gx + 2fy + c = 0; the center is (-g, -f).
			double num15 = -Math.Pow(x1, 2.0) - Math.Pow(y1, 2.0) - 2.0 * num14 * x1 - 2.0 * num13 * y1;
			double num16 = -num14;
			double num17 = -num13;
			// Radius is sqrt(g^2 + f^2 - c), rounded to 5 decimals.
			double num18 = Math.Round(Math.Sqrt(num16 * num16 + num17 * num17 - num15), 5);
			return new ValueTuple<Point2D, double>(new Point2D(num16, num17), num18);
		}
		public static Point2D PointOnArc(Point2D cp, Point2D p1, Point2D p2)
		{
			Vector2D vector2D = p1 - cp;
			Vector2D vector2D2 = p2 - cp;
			// Bisects the angle p1-cp-p2, so the point lies on the shorter arc at the distance of
			// p1. If p1 and p2 are diametrically opposite, the sum is zero and normalizing it is
			// undefined.
			Vector2D vector2D3 = vector2D + vector2D2;
			vector2D3.Normalize();
			return cp + vector2D3 * vector2D.Length();
		}
		public static Point3D GetHandlePosition(Line2D openingLine, double height, int handlePositionType, double handleWidth = 0.0, double handleThickness = 0.0, double handleHeight = 0.0)
		{
			// The first switch sets the height (Z). The second sets the position along the
			// opening; for types 20 to 25 it keeps the Z already set.
			Point3D result = default(Point3D);
			// 30 is the fixed margin from the opening ends and from the top and bottom edges.
			double num = 30.0;
			switch (handlePositionType)
			{
				case 1:
				case 2:
				case 3:
				case 20:
				case 21:
					result.Z = height * 1.0 - num - handleHeight;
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
					result.Z = num;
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
						Point2D p = openingLine.GetP1();
						Vector2D vector = openingLine.GetVector(true);
						double length = openingLine.Length;
						// If the margin on both sides plus the handle does not fit, the handle is
						// centered instead.
						if (length < 2.0 * num + handleWidth)
						{
							result = new Point3D(p + (length / 2.0 - handleWidth / 2.0) * vector, result.Z);
							break;
						}
						result = new Point3D(p + num * vector, result.Z);
						break;
					}
				case 3:
				case 5:
				case 8:
				case 10:
				case 13:
					{
						Vector2D vector2 = openingLine.GetVector(true);
						double length2 = openingLine.Length;
						if (length2 < 2.0 * num + handleWidth)
						{
							result = new Point3D(openingLine.GetP1() + (length2 / 2.0 - handleWidth / 2.0) * vector2, result.Z);
							break;
						}
						result = new Point3D(openingLine.GetP2() - (handleWidth + num) * vector2, result.Z);
						break;
					}
				case 20:
				case 22:
				case 24:
					{
						// Shrinking the line by 20% of its length gives its start point at 10% of
						// the length from P1.
						Point2D p2 = openingLine.GetEnlargedLine(-openingLine.Length * 0.2).GetP1();
						Vector2D vector3 = openingLine.GetVector(true);
						Point2D p3 = openingLine.GetP1();
						if (p3.Distance(p2) < handleThickness)
						{
							p2 = p3 + handleThickness * vector3;
						}
						// If the handle would pass beyond P2, it is centered.
						if (new Vector2D(p2 + handleWidth * vector3, openingLine.GetP2()) * vector3 < 0.0)
						{
							p2 = p3 + (openingLine.Length - handleWidth) / 2.0 * vector3;
						}
						else
						{
							double num2 = p3.Distance(p2);
							double num3 = (p2 + handleWidth * vector3).Distance(openingLine.GetP2());
							// Centers the handle when the gap at P1 is larger than the gap left
							// before P2.
							if (num2 > num3)
							{
								p2 = p3 + (openingLine.Length - handleWidth) / 2.0 * vector3;
							}
						}
						result.X = p2.X;
						result.Y = p2.Y;
						break;
					}
				case 2:
				case 7:
				case 12:
					{
						Point2D p4 = openingLine.GetCenterPoint();
						Vector2D vector4 = openingLine.GetVector(true);
						Point2D point2D = p4 - handleWidth / 2.0 * vector4;
						result.X = point2D.X;
						result.Y = point2D.Y;
						break;
					}
				case 21:
				case 23:
				case 25:
					{
						// The point at 10% of the length back from P2; the handle ends there.
						Point2D p5 = openingLine.GetEnlargedLine(-openingLine.Length * 0.2).GetP2();
						Vector2D vector5 = openingLine.GetVector(true);
						Point2D point2D2 = p5 - handleWidth * vector5;
						Point2D p6 = openingLine.GetP1();
						double pp = p5.Distance(openingLine.GetP2());
						if (pp < handleThickness)
						{
							point2D2 = openingLine.GetP2() - (handleWidth + handleThickness) * vector5;
						}
						if (new Vector2D(p6, point2D2) * vector5 < 0.0)
						{
							point2D2 = p6 + (openingLine.Length - handleWidth) / 2.0 * vector5;
						}
						else
						{
							double pp2 = p6.Distance(point2D2);
							pp = p5.Distance(openingLine.GetP2());
							if (pp2 < pp)
							{
								point2D2 = p6 + (openingLine.Length - handleWidth) / 2.0 * vector5;
							}
						}
						result.X = point2D2.X;
						result.Y = point2D2.Y;
						break;
					}
			}
			return result;
		}
	}
}
