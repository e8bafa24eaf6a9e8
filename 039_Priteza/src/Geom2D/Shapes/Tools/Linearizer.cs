/*
 * Resamples a shape's outline or a point list into points spaced a fixed straight-line distance
 * apart. The spacing is either given directly or found from a wanted part count. GetPoints turns a
 * shape's path into points, GetPartLength searches for a spacing, and the double overload of Make
 * places the points.
 */
using System;






namespace Priteza.Geom2D.Shapes.Tools
{
	public class Linearizer
	{
		public static Point2DCollection Make (double partLength, Shape shape)
		{
			return Make (partLength, Linearizer.GetPoints (shape));
		}

		public static Point2DCollection Make (double partLength, Point2DCollection pts)
		{
			// The squared length lets every test compare squared distances; the dd > 0 guard keeps
			// a zero length from looping forever.
			var dd = partLength * partLength;
			var res = new Point2DCollection ();
			var p0 = pts [0];
			res.Add (p0);
			for (int i1 = 1; i1 < pts.Count; i1++) {
				var p1 = pts [i1];
				// Each new point is where a circle of radius partLength around the last point
				// meets the current segment, so the spacing is a chord, not arc length.
				while (dd > 0 && p1.DistanceSqr(p0) >= dd) {
					var p0_1=pts[i1-1];
					p0 = Segment2D.GetIntersectionWithCircle (p0, dd, p0_1, p1);
					res.Add (p0);
				}
			}
			var p2 = pts [pts.Count - 1];
			// If the last placed point lies within one unit of the final vertex, it is replaced by
			// that vertex; otherwise the vertex is appended.
			if(p0.DistanceSqr(p2)>1)
				res.Add (p2);
			else
				res[res.Count-1] = p2;
			return res;
		}



		public static Point2DCollection Make (int numParts, Shape shape)
		{
			return Make (numParts, Linearizer.GetPoints (shape));
		}

		public static Point2DCollection Make (int numParts, Point2DCollection pts)
		{
			var partLength = GetPartLength (numParts, pts);
			return Make (partLength, pts);
		}

		public static double GetPartLength (int numParts, Shape shape)
		{
			return GetPartLength (numParts, GetPoints (shape));
		}

		public static double GetPartLength (int numParts, Point2DCollection pts)
		{
			var eps = 0.001;
			double len = 0;
			for (int i = 1; i < pts.Count; i++) {
				var p0 = pts [i - 1];
				var p1 = pts [i];
				len += p0.Distance (p1);
			}
			var res=0.0;
			var min = 0.0;
			var mid = 0.0;
			var max = len;
			mid = min + (max - min) / 2;
			res = min + (max - min) / 2;
			// Bisects the spacing between 0 and the total path length until the interval is
			// narrower than eps squared.
			while(max-min>eps*eps){
				mid = min + (max - min) / 2;
				res = min + (max - min) / 2;

				var dd2 = mid * mid;

				// Counting starts at 1 for the trailing leftover piece; on a straight path of
				// length 10 with mid 5, points fall at 5 and 10, giving 3.
				int partCount = 1;
				double lastLen = 0;
				{
					var tooMany = false;
					var p0 = pts [0];
					for (int i = 1; i < pts.Count; i++) {
						var p1 = pts [i];
						while (p1.DistanceSqr (p0) >= dd2) {
							var p0_1 = pts [i - 1];
							p0 = Segment2D.GetIntersectionWithCircle (p0, dd2, p0_1, p1);
							partCount++;
							if (partCount > numParts) {
								min = res;
								tooMany = true;
								break;
							}
						}
						if (tooMany)
							break;
					}
					if (tooMany)
						continue;
					var p2 = pts [pts.Count - 1];
					lastLen = p0.DistanceSqr (p2);
					// A leftover almost equal to one spacing is counted as one more part.
					if(Math.Abs(lastLen-dd2)<eps) {
						partCount++;	
						lastLen -= dd2;
					}
				}
				if (numParts < partCount) {
					min = res;
					continue;
				}
				if(numParts>partCount){
					max = res;
					continue;
				}
				// With the count matched, stop once the squared leftover is under eps; otherwise
				// lengthen the spacing to shrink it.
				if (lastLen < eps)
					break;
				min = res;
			}
			return res;
		}

		private static Point2DCollection GetPoints (Shape shape)
		{
			if (shape == null)
				return null;
			var res = new Point2DCollection ();
			var cf = new double[2];
			var p = shape.GetPathIterator (null, 0);
			while (!p.IsDone ()) {
				// Only the first coordinate pair of each path segment is kept.
				p.CurrentSegment (cf);
				res.Add (cf [0], cf [1]);
				p.Next ();
			}
			return res;
		}

	}
}
