/*
 * Derives tile-board outlines from shape outlines. CreateSegmentsFromShape turns each ring into a
 * chain of segments, with clockwise rings reversed, starting at the vertex nearest the bounding
 * box's bottom-left corner. GetInnerShape and GetTileBoardArea then walk that chain with
 * wrap-around neighbours. GetInnerShape folds away short segments, GetTileBoardArea snaps edge
 * lengths to whole tiles and shifts the result, and EnlargeTileBoardArea offsets segments by
 * tileSize along their normals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;

namespace Priteza.Datamodel.Tiling.Boards
{
	public class TileBoardShapeTools
	{
		/// <summary>
		/// Walks each segment s with its previous segment ps and the next two, ns and n. When ns is
		/// shorter than minDistance, s absorbs ns and n and both are removed. Returns null when
		/// three or fewer segments remain.
		/// </summary>
		public static Area GetInnerShape(Shape shape, double minDistance)
		{
			Segment2DCollection segs = CreateSegmentsFromShape(shape);

			for (int i = 0; i < segs.Count; i++)
			{
				Segment2D s = segs[i];
				Segment2D ns;
				Segment2D ps;
				//nasledujúca skupina segmentov
				Segment2D n;
				if (i > 0)
				{
					ps = segs[i - 1];
				}
				else
				{
					ps = segs[segs.Count - 1];
				}
				if (i == segs.Count - 2)
				{
					ns = segs[i + 1];
					n = segs[0];
				}
				else if (i == segs.Count - 1)
				{
					ns = segs[0];
					n = segs[1];
				}
				else
				{
					ns = segs[i + 1];
					n = segs[i + 2];
				}
				// Keeps the chain connected before ns is measured.
				ns.P1 = s.P2;
				//skontrolujem, či je NS kratší ako minimálna vzdialenosť

				if (ns.Length < minDistance)
				{
					Point2D P = ns.P2;
					int CCW = Line2D.RelativeCCW(s.P1.X, s.P1.Y, s.P2.X, s.P2.Y, P.X, P.Y);
					if (CCW == 0)
					{
						//tie segmenty splývajú
						s.P2 = n.P2;
					}
					else
					{
						Vector2D v;
						if (CCW == -1)
						{
							// Example for s (0,0)→(10,0), ns (10,0)→(10,1) and n (10,1)→(20,1):
							// this branch shifts s by ns to (0,1)→(20,1). The branch for 1 instead
							// ends s at (20,1)+(0,-1) = (20,0).
							v = new Vector2D(ns.P1, ns.P2);
							s.P1 = s.P1 + v;
							s.P2 = n.P2;
						}
						else if (CCW == 1)
						{
							v = new Vector2D(ns.P2, ns.P1);
							s.P2 = n.P2 + v;
						}
					}
					ps.P2 = s.P1;
					if (s.P1 != s.P2)
					{
						s.Vector = new Vector2D(s.P1, s.P2);
					}
					segs.Remove(ns);
					segs.Remove(n);
					// Stays on the same index, so the merged s is tested against its new
					// neighbours.
					i--;
				}
			}
			if (segs.Count <= 3)
			{
				return null;
			}

			GeneralPath path = new GeneralPath();
			path.MoveTo(segs[0].P1);
			for (int i = 0; i < segs.Count; i++)
			{
				path.LineTo(segs[i].P2);
			}

			path.ClosePath();

			return new Area(path);
		}

		/// <summary>
		/// Per ring, intersects each edge's line, drawn from the last accepted point, with the next
		/// edge's line, then trims or extends that length to whole tiles depending on the turn. The
		/// smallest distances of edges at angles π and π/2 to OrtX decide the final shift.
		/// </summary>
		public static Area GetTileBoardArea(Shape shape, double tileSize)
		{
			Area retArea = new Area();

			RingCollection rc = RingTools.ShapeToRingCollection(shape, 1);
			foreach (Ring ring in rc)
			{
				Segment2DCollection segs = TileBoardShapeTools.CreateSegmentsFromShape(RingTools.RingToArea(ring));
				Point2DCollection points = new Point2DCollection();
				points.Add(segs[0].P1);

				double minX = double.MaxValue;
				double minY = double.MaxValue;

				double eps = 0.001;

				bool addEndToBeg = false;

				for (int i = 0; i < segs.Count; i++)
				{
					Segment2D seg1 = segs[i];
					Segment2D seg2;
					if (i != segs.Count - 1)
					{
						seg2 = segs[i + 1];
					}
					else
					{
						seg2 = segs[0];
					}

					Vector2D v = new Vector2D(seg1.P1, seg1.P2);
					v.Normalize();
					StreightLine2D s1 = new StreightLine2D(points[points.Count - 1], v);
					StreightLine2D s2 = new StreightLine2D(seg2);

					Point2D p = s1.AbsoluteCross(s2);

					int ccw = Line2D.RelativeCCW(seg1.P1.X, seg1.P1.Y, seg1.P2.X, seg1.P2.Y, seg2.P2.X, seg2.P2.Y);

					// A rest within 0.001 of 0 or of tileSize counts as an exact fit.
					double rest = (points[points.Count - 1].Distance(p)) % tileSize;

					if (Math.Abs(rest - tileSize) < eps || rest < eps)
					{
						rest = 0;
					}

					// Example with tileSize 30 and length 100 (rest 10): this branch moves p back
					// to 90, three tiles, while the branch for 1 moves it to 120, four tiles.
					if (ccw == -1)
					{
						p = p - (v * rest);
					}
					else if (ccw == 1)
					{
						//leží vľavo, teda musím "odočítať" 
						if (rest != 0)
						{
							p = p - (v * rest) + (v * tileSize);
						}
						if (i == segs.Count - 2)
						{
							// Marks that, after the loop, the first point must be replaced by the
							// crossing of the last and first edges.
							addEndToBeg = true;
						}
					}

					Point2D segCenter = new Point2D((p.X + points[points.Count - 1].X) / 2, (p.Y + points[points.Count - 1].Y) / 2);

					double dist = Line2D.PtSegDist(seg1.P1.X, seg1.P1.Y, seg1.P2.X, seg1.P2.Y, segCenter.X, segCenter.Y);
					if (double.IsNaN(dist))
					{
						dist = 0;
					}
					double angX = v.GetAngle(Vector2D.OrtX);

					if (Math.Abs(angX) > Math.PI - eps && Math.Abs(angX) < Math.PI + eps)
					{
						if (dist < minY)
						{
							minY = dist;
						}
					}

					if (angX > (Math.PI / 2) - eps && angX < (Math.PI / 2) + eps)
					{
						if (dist < minX)
						{
							minX = dist;
						}
					}

					points.Add(p);
				}

				// points holds the start plus one point per segment. Here the closing point and
				// the start are replaced by the crossing of the last and first edges; otherwise
				// only the closing point is dropped.
				if (addEndToBeg)
				{
					//posledný segment
					Segment2D endS = new Segment2D(points[points.Count - 2], points[points.Count - 1]);
					Segment2D begS = new Segment2D(points[0], points[1]);

					Point2D connPoint = endS.AbsoluteCross(begS);

					points.RemoveAt(points.Count - 1);
					points.RemoveAt(0);
					points.Insert(0, connPoint);

				}
				else
				{
					points.RemoveAt(points.Count - 1);
				}

				GeneralPath p2 = new GeneralPath();
				p2.MoveTo(points[0]);
				for (int i = 1; i < points.Count; i++)
				{
					p2.LineTo(points[i]);
				}
				p2.ClosePath();

				// Applies only when both kinds of edge were found. Example: minX 4 and minY 6
				// shift the outline by 2 along OrtX plus 3 along -OrtX.Normal().
				if (minX < double.MaxValue && minY < double.MaxValue)
				{
					Vector2D minXvec = (Vector2D.OrtX * minX) / 2;
					Vector2D minYvec = (-Vector2D.OrtX.Normal() * minY) / 2;

					Vector2D resVec = minXvec + minYvec;

					p2 = p2.CreateTransformedPath(AffineTransform.GetTranslateInstance(resVec.X, resVec.Y));
				}

				retArea.Add(new Area(p2));
			}

			return retArea;
		}

		/// <summary>
		/// Segments are paired with sourceSegments by index, so a count mismatch returns the path
		/// unchanged.
		/// </summary>
		private static Area EnlargeTileBoardArea(Segment2DCollection sourceSegments, GeneralPath path, double tileSize)
		{
			Segment2DCollection segs = CreateSegmentsFromShape(path);

			if (segs.Count != sourceSegments.Count)
			{
				return new Area(path);
			}

			for (int i = 0; i < sourceSegments.Count; i++)
			{
				Segment2D s = segs[i];
				Segment2D ps;
				Segment2D ns;

				if (i != 0)
				{
					ps = segs[i - 1];
				}
				else
				{
					ps = segs[segs.Count - 1];
				}

				if (i != sourceSegments.Count - 1)
				{
					ns = segs[i + 1];
				}
				else
				{
					ns = segs[0];
				}

				Vector2D v = s.Normal;


				Point2D p = s.P2 + (v * tileSize);
				// A segment moves by tileSize along its normal, dragging its neighbours' shared
				// ends with it, only when the moved end would not lie on side 1 of its source
				// segment.
				if (Line2D.RelativeCCW(sourceSegments[i].P1.X, sourceSegments[i].P1.Y, sourceSegments[i].P2.X, sourceSegments[i].P2.Y, p.X, p.Y) != 1)
				{
					s.P1 = s.P1 + (v * tileSize);
					s.P2 = s.P2 + (v * tileSize);
					ps.P2 = s.P1;
					ns.P1 = s.P2;
				}
			}

			GeneralPath retPath = new GeneralPath();
			retPath.MoveTo(segs[0].P1);
			foreach (Segment2D seg in segs)
			{
				retPath.LineTo(seg.P2);
			}
			retPath.ClosePath();

			return new Area(retPath);
		}

		public static Segment2DCollection CreateSegmentsFromShape(Shape shape)
		{
			Segment2DCollection c = new Segment2DCollection();
			RingCollection rel = RingTools.ShapeToRingCollection(shape, 1);

			Rectangle2D sb = shape.GetBounds();
			Point2D bl = new Point2D(sb.MinX, sb.MinY);

			foreach (Ring r in rel)
			{
				Point2D p = Point2D.NaN;
				double mind = double.MaxValue;

				RingTools.RemoveRepeatingPoints(r, true);

				if (r.Direction == Directions.Clockwise)
				{
					r.Reverse();
				}

				foreach (Point2D pp in r.Points)
				{
					double d = pp.DistanceSqr(bl);
					if (d < mind)
					{
						mind = d;
						p = pp;
					}
				}
				// Rotates the ring so it starts at the vertex nearest bl, which gives each ring a
				// fixed first segment.
				while (r.Points[0] != p)
				{
					r.Points.Add(r.Points[0]);
					r.Points.RemoveAt(0);
				}

				for (int i = 0; i < r.Points.Count - 1; i++)
				{
					c.Add(r.Points[i], r.Points[i + 1]);
				}
				// Adds the closing segment; the segments of all rings go into one collection in
				// ring order.
				c.Add(r.Points[r.Points.Count - 1], r.Points[0]);
			}
			return c;
		}
	}
}
