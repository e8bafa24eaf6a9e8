/*
 * Trapezium records the X extents of a shape's outline at two given Y levels, a top and a bottom.
 * FromShape flattens the shape with flatness 1 into its vertices. FromPoints then keeps, for each
 * level, the smallest and largest X among vertices within 0.001 of that Y. The corner-point
 * properties pair those X values with their level.
 */
using System;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom2D
{
	public class Trapezium
	{
		private double m_top;
		private double m_topLeft;
		private double m_topRight;
		private double m_bottom;
		private double m_bottomLeft;
		private double m_bottomRight;
		private Trapezium()
		{
		}
		public static Trapezium FromShape(Shape shape, double top, double bottom)
		{
			Point2DCollection points = new Point2DCollection();
			double[] coords = new double[2];
			PathIterator it = shape.GetPathIterator(null, 1);
			while (!it.IsDone())
			{
				// Close segments carry no new vertex, so they are skipped.
				if (PathIteratorSeg.Close != it.CurrentSegment(coords))
				{
					points.Add(coords[0], coords[1]);
				}
				it.Next();
			}
			return FromPoints(top, bottom, points);
		}

		private static Trapezium FromPoints(double top, double bottom, Point2DCollection points)
		{
			Trapezium retVal = new Trapezium();
			retVal.Top = top;
			retVal.Bottom = bottom;
			// Sentinels that any real X value replaces.
			retVal.TopLeft = Double.MaxValue;
			retVal.TopRight = Double.MinValue;
			retVal.BottomLeft = Double.MaxValue;
			retVal.BottomRight = Double.MinValue;
			bool topFound = false;
			bool bottomFound = false;
			foreach (Point2D p in points)
			{
				// Because of the else-if, a vertex within 0.001 of both levels counts only for the
				// top. Example: top 10, bottom 0 and vertices (1,10), (4,10), (0,0), (5,0) give a
				// top of 1..4 and a bottom of 0..5.
				if (Math.Abs(p.Y - top) < .001)
				{
					if (p.X < retVal.TopLeft)
					{
						retVal.TopLeft = p.X;
					}
					if (p.X > retVal.TopRight)
					{
						retVal.TopRight = p.X;
					}
					topFound = true;
				}
				else if (Math.Abs(p.Y - bottom) < .001)
				{
					if (p.X < retVal.BottomLeft)
					{
						retVal.BottomLeft = p.X;
					}
					if (p.X > retVal.BottomRight)
					{
						retVal.BottomRight = p.X;
					}
					bottomFound = true;
				}
			}
			// Null unless both levels matched at least one vertex, so the sentinels never reach
			// the caller.
			if (topFound & bottomFound)
			{
				return retVal;
			}
			return null;
		}

		public double Top
		{
			get { return m_top; }
			set { m_top = value; }
		}

		public Point2D TopLeftPt
		{
			get { return new Point2D(TopLeft, Top); }
		}
		public double TopLeft
		{
			get { return m_topLeft; }
			set { m_topLeft = value; }
		}
		public Point2D TopRightPt
		{
			get { return new Point2D(TopRight, Top); }
		}
		public double TopRight
		{
			get { return m_topRight; }
			set { m_topRight = value; }
		}
		public double Bottom
		{
			get { return m_bottom; }
			set { m_bottom = value; }
		}
		public Point2D BottomLeftPt
		{
			get { return new Point2D(BottomLeft, Bottom); }
		}
		public double BottomLeft
		{
			get { return m_bottomLeft; }
			set { m_bottomLeft = value; }
		}
		public Point2D BottomRightPt
		{
			get { return new Point2D(BottomRight, Bottom); }
		}
		public double BottomRight
		{
			get { return m_bottomRight; }
			set { m_bottomRight = value; }
		}
	}
}
