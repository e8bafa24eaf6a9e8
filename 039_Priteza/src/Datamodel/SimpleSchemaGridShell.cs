/*
 * Builds snapping points and lines for a tiled region laid with a simple schema. It offsets the
 * region area by the joint widths and takes the grid angle and tile size from the region's grid.
 * From a reference tile center it casts two families of parallel lines, one spaced by tile width
 * and one by tile height, stepping both ways until they leave the area's bounds. It collects
 * crossings with the area, pairwise crossings between grid lines and, on request, contour lines
 * with their start points. Points one outer joint from the contour can be dropped, and everything
 * is finally mapped through the view matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Datamodel
{
    namespace Priteza.Datamodel.Tiles.Tiling.Snapping
    {
        internal sealed class SimpleSchemaGridShell : TilingGridShell
        {
            public SimpleSchemaGridShell(TiledRegion tiledRegion)
                : base(tiledRegion)
            {

            }

            protected override TiledRegionSnapObjects PerformCalculation()
            {

                double outerJoint = TiledRegion.JointSettings.CalculateOuterJoint(TiledRegion.TilingSchema.MainTile);

                double innerJoint = TiledRegion.JointSettings.CalculateInnerJoint(TiledRegion.TilingSchema.MainTile);

                // When outer joints are considered, the area is offset by innerJoint minus
                // outerJoint, e.g. outer 3 and inner 2 give -1; otherwise the offset is zero.
                Area modifiedArea = ShapeScaler.ScaleShapeProtected(TiledRegion.Area, ConsiderOuterJoint ? -outerJoint + innerJoint : 0, true);

                Vector2D refVect = new Vector2D(1, 0);

                TiledRegionGrid grid = TiledRegion.Grid;
                double angle = grid.Angle;
                double width = grid.Width;
                double height = grid.Height;

                Vector2D vectorY, vectorYForPoints, vectorX, vectorXForPoints;

                // vectorY is the unit vector along the grid angle, made by rotating (1,0); vectorX
                // is it turned a quarter turn.
                vectorY = new Vector2D(refVect.Rotate(angle));
                vectorY.Normalize();

                vectorYForPoints = vectorY;
                // The compound assignment builds a new vector, so vectorY is unchanged. With
                // center lines or points the step is half a tile width, so lines also pass through
                // tile centers; e.g. width 30 gives a step of 15 instead of 30.
                vectorYForPoints *= IncludeCenterLines || IncludeCenterPoints ? width / 2 : width;

                // Half a width puts the first line of this family half a tile from the reference
                // tile center, on its joint.
                vectorY *= (width / 2);

                vectorX = vectorY.Rotate(Math.PI / 2);
                vectorX.Normalize();

                vectorXForPoints = vectorX;
                vectorXForPoints *= IncludeCenterLines || IncludeCenterPoints ? height / 2 : height;

                vectorX *= height / 2;

                // The region's StartingPoint is the fallback reference when no tile qualifies
                // below.
                Point2D startingPointY = TiledRegion.StartingPoint + vectorY;
                Point2D startingPointY_2 = TiledRegion.StartingPoint + vectorX;

                bool found = false;
                foreach (TileRegion tileRegion in TiledRegion.TileRegions)
                {
                    // A tile whose cut part is Green is the first choice of reference; otherwise
                    // the first tile with a non-empty area is used.
                    if (tileRegion.GetCutPart() == TileCutPart.Green)
                    {
                        startingPointY = tileRegion.TileCenter + vectorY;
                        startingPointY_2 = tileRegion.TileCenter + vectorX;
                        found = true;
                        break;
                    }
                }


                if (!found)
                {
                    foreach (TileRegion tileRegion in TiledRegion.TileRegions)
                    {
                        if (Area.IsNullOrEmpty(tileRegion.Area)) continue;

                        startingPointY = tileRegion.TileCenter + vectorY;
                        startingPointY_2 = tileRegion.TileCenter + vectorX;
                        break;
                    }
                }

                // Lines along vectorX are spaced along vectorY by tile width, with the two calls
                // walking from the same start in opposite directions. Lines along vectorY are
                // spaced by tile height. Example with angle 0, center (50,50), width 30 and no
                // centers: lines sit at x=65, 95, ... and 65, 35, 5, ...
                var gridYLinesTuple = GetDirectionLines(modifiedArea, vectorX, vectorYForPoints, startingPointY);
                var gridY_2LinesTuple = GetDirectionLines(modifiedArea, vectorX, -vectorYForPoints, startingPointY);

                var gridXLinesTuple = GetDirectionLines(modifiedArea, vectorY, vectorXForPoints, startingPointY_2);
                var gridX_2LinesTuple = GetDirectionLines(modifiedArea, vectorY, -vectorXForPoints, startingPointY_2);

                Point2DCollection points = new Point2DCollection();

                points.AddRange(gridYLinesTuple.Item1);
                points.AddRange(gridY_2LinesTuple.Item1);
                points.AddRange(gridXLinesTuple.Item1);
                points.AddRange(gridX_2LinesTuple.Item1);

                Line2DCollection lines = new Line2DCollection();

                lines.AddRange(gridYLinesTuple.Item2);
                lines.AddRange(gridY_2LinesTuple.Item2);
                lines.AddRange(gridXLinesTuple.Item2);
                lines.AddRange(gridX_2LinesTuple.Item2);

                // Every pair of grid lines is tested, so cost grows with the square of the line
                // count. This runs before contour lines are added, so crossings with them are not
                // included.
                points.AddRange(GetIntersectionsBetweenLines(lines));

                // Contour lines are always computed, because the point filter below measures
                // against them.
                Line2DCollection contourLines = ShapeTools.CreateLinesFromShape(modifiedArea, null, 1);

                if (IncludeBoundLines)
                {
                    lines.AddRange(contourLines);
                    points.AddRange(contourLines.Select(t => t.GetP1()));
                }

                // PtSegDistSq gives a squared distance, hence the square root. With outerJoint 3,
                // a point 2.97 from the contour is removed and one 3.1 away is kept. i is
                // decremented so the element shifted into place is checked too.
                if (ExcludePointsCloseToContour && outerJoint > 0.05)
                {
                    for (int i = 0; i < points.Count; i++)
                    {
                        if (Math.Abs(Math.Sqrt(CalculateDistanceToContour(points[i], contourLines)) - outerJoint) < 0.05)
                        {
                            points.RemoveAt(i);
                            i--;
                        }
                    }
                }

                // Points are rebuilt into a new collection, while lines, including any contour
                // lines, are transformed in place.
                if (RegionInViewMatrix != null && !RegionInViewMatrix.IsIdentity())
                {
                    var transformed = new Point2DCollection();
                    transformed.AddRange(points.Select(point => RegionInViewMatrix.Transform(point)));
                    points = transformed;

                    foreach (var line in lines)
                    {
                        line.ApplyTransformation(RegionInViewMatrix);
                    }
                }

                return new TiledRegionSnapObjects(points, lines);
            }

            /// <summary>
            /// Returns the smallest squared distance, or 0 as soon as a segment is within 1e-5;
            /// with no contour lines the result stays double.MaxValue.
            /// </summary>
            private double CalculateDistanceToContour(Point2D point, Line2DCollection contourLines)
            {
                double minDistance = double.MaxValue;
                foreach (Line2D contourLine in contourLines)
                {
                    double d = contourLine.PtSegDistSq(point);
                    if (d < minDistance)
                    {
                        minDistance = d;
                        if (Math.Abs(minDistance) < 0.00001)
                        {
                            return 0;
                        }

                    }
                }

                return minDistance;
            }

            /// <summary>
            /// Casts lines parallel to mainVector, starting from startPoint and moving by
            /// stepVector each round. It stops at the first line that crosses the area's bounding
            /// rectangle fewer than twice, so a start line already outside returns empty
            /// collections.
            /// </summary>
            private Tuple<Point2DCollection, Line2DCollection> GetDirectionLines(Area area, Vector2D mainVector, Vector2D stepVector, Point2D startPoint)
            {
                Rectangle2D rect = area.GetBounds();
                // Width plus height is at least the bounds' diagonal, so the enlarged line is long
                // enough to cross the whole rectangle.
                double totalLength = rect.Width + rect.Height;

                Line2DCollection lines = new Line2DCollection();
                Point2DCollection points = new Point2DCollection();

                Rectangle2D gridBounds = area.GetBounds();

                bool intersection;
                do
                {
                    Line2D gridLine = new Line2D(startPoint, mainVector);
                    gridLine.Enlarge(totalLength);

                    Point2DCollection cp = ShapeTools.GetIntersectionPoints(area, gridLine);

                    intersection = ShapeTools.GetIntersectionPoints(gridBounds, gridLine).Count > 1;

                    if (intersection)
                    {
                        // A line that crosses the bounds but misses the area, or yields NaN
                        // crossings, adds nothing but still advances the walk. The two most
                        // distant crossings form a single segment that spans any holes or concave
                        // gaps.
                        if (!cp.Any(crossPoint => crossPoint.IsNaN()) && cp.Count > 0)
                        {
                            Point2D first, second;
                            ShapeTools.SearchMostDistantPoints(cp, out first, out second);
                            points.AddRange(cp);
                            lines.Add(first, second);
                        }

                        //to reduce time taken for large number of calculations we increment location with step vector
                        startPoint += stepVector;
                    }
                }
                while (intersection);

                return new Tuple<Point2DCollection, Line2DCollection>(points, lines);
            }

            /// <summary>
            /// Checks each unordered pair of lines once and skips crossings that come back as NaN.
            /// </summary>
            private IEnumerable<Point2D> GetIntersectionsBetweenLines(Line2DCollection lines)
            {
                var relativePoints = new Point2DCollection();
                for (int i = 0; i < lines.Count; i++)
                {
                    for (int j = i + 1; j < lines.Count; j++)
                    {
                        Line2D first = lines[i];
                        Line2D second = lines[j];

                        if (first.IntersectsLine(second))
                        {
                            Point2D cp = first.CalculateCrossPoint(second);
                            if (!cp.IsNaN())
                            {
                                relativePoints.Add(cp);
                            }
                        }
                    }
                }

                return relativePoints;
            }
        }
    }
}
