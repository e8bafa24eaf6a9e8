/*
 * Helps place a tile pattern by snapping it to nearby lines and by choosing which tile dimension
 * fits a given edge. The single instance takes the tile nearest a tiled region's starting point,
 * turns its outline into lines, and compares those lines with target lines, optionally mapped
 * through an affine transform. The snap tolerance grows with the point's distance from the main
 * document's camera and is clamped, so the on-screen reach stays similar at any zoom. The size
 * methods find the tile edge parallel to a given direction and compare its length with the tile's
 * width and height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel;
using System.Collections.ObjectModel;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Framework.TileSnapping
{
    public class TileSnappingHelper
    {
        static TileSnappingHelper instance;

        /// <summary>
        /// Tolerance = 70 / 7500 × camera distance, clamped to 15–90. A distance of 1000 gives
        /// 9.33, raised to 15; 5000 gives 46.67; 15000 gives 140, cut to 90.
        /// </summary>
        private const float _scaleDivider = 7500f;
        private const int tileSnapMaxSize = 70;
        private const int tileSnapMinSize = 15;
        private const int tileSnapMaxDistance = 90;

        private TileSnappingHelper()
        {
            
        }

        public static TileSnappingHelper Instance
        {
            get
            {
                // Created on first access without locking; every later call returns the same
                // object.
                if (instance == null)
                {
                    instance = new TileSnappingHelper();

                }

                return instance;
            }
        }

        /// <summary>
        /// Snaps the side of the tile closest to the starting point onto one of the given lines.
        /// </summary>
        /// <param name="projected"> Point projected onto the surface. </param>
        /// <param name="surface"> Target surface.</param>
        /// <param name="lines"> Lines to snap to. </param>
        /// <returns> True if a snapped point was found. </returns>
        public bool SnapTileSideToLine(Point2D projected,TiledRegion tiledRegion, Surface surface, AffineTransform rivMatrix ,List<Line2D> lines, out Point2D snappedPoint, out Line2D snappedLine)
        {
            snappedPoint = Point2D.NaN;
            snappedLine = Line2D.Empty;

            // The tile nearest the starting point serves as the template; with no tiles there is
            // nothing to align, so no snap is reported.
            TileRegion tileRegion = GetStartingPointTileRegion(tiledRegion);

            if (tileRegion == null)
            {
                return false;
            }

            Line2DCollection collection = CreateShapeLines(tileRegion);

            Point2D tileCenter = tileRegion.TileCenter;

            // The tile centre and matching edge are mapped through rivMatrix when one is given, so
            // they share a frame with projected; the parallel test itself compares the target
            // lines with the untransformed edges.
            if(rivMatrix != null)
            {
                tileCenter = rivMatrix.Transform(tileCenter);
            }

            // The tolerance is judged at the 3D position of the projected point, so points farther
            // from the camera get a wider snap distance in model units.
            double distanceLimit = GetScaledDistanceToOptiPoint(surface.TransformTo3D(projected));
            
            // Returns on the first target line and tile edge pair that qualifies, in list order,
            // not on the closest one.
            foreach (Line2D l1 in lines)
            {
                foreach (Line2D l2 in collection)
                {
                    if (ShapeTools.AreLinesParallel(l1, l2))
                    {
                        Line2D mv = l2;
                        if(rivMatrix != null)
                        {
                            mv = TransformLine(l2, rivMatrix);
                        }

                        // distance is how far this edge lies from the tile centre; vector points
                        // from the centre's foot on the edge to its foot on the target line.
                        double distance = mv.GetDistanceFromPoint(tileCenter);
                        Vector2D vector = new Vector2D(mv.GetProjection(tileCenter), l1.GetProjection(tileCenter)); // create vector from line2 to line1

                        vector.Normalize();
                        // newCutPoint is projected moved by the centre-to-edge distance towards
                        // the target line; a snap happens when this point is within tolerance of
                        // that line.
                        Point2D newCutPoint = projected + distance * vector;

                        if (l1.GetDistanceFromPoint(newCutPoint) < distanceLimit)
                        {
                            // projetnu na 1.caru
                            Point2D sPoint = l1.GetProjection(projected);
                            Vector2D sVector = new Vector2D(projected, sPoint);
                            sVector.Normalize();
                            // Steps back from the foot of projected on the target line by the
                            // centre-to-edge distance. For example, with projected 20 units off
                            // the line and distance 15, the result lies 15 units off the line on
                            // the same side.
                            Point2D snapPoint = sPoint - distance * sVector;
                            snappedLine = l1;
                            snappedPoint = snapPoint;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private Line2D TransformLine(Line2D l, AffineTransform rivMatrix)
        {
            Point2D p1 = l.GetP1();
            Point2D p2 = l.GetP2();

            return new Line2D(rivMatrix.Transform(p1), rivMatrix.Transform(p2));
        }

        /// <summary>
        /// Gets the closest TileRegion to the startingPoint(of TiledRegion).
        /// </summary>
        /// <param name="tiledRegion">Original tile originPoint will be used.</param>
        /// <returns>TileRegion or NULL</returns>
        public TileRegion GetStartingPointTileRegion(TiledRegion tiledRegion)
        {
            Point2D originPoint = tiledRegion.StartingPoint;
            double oldLength = double.MaxValue;

            TileRegion tile = null;

            foreach (var tileRegion in tiledRegion.TileRegions)
            {
                double length = tileRegion.TileCenter.Distance(originPoint);
                // The strict comparison keeps the first of equally close tiles; an empty
                // TileRegions list leaves tile null.
                if (length < oldLength)
                {
                    oldLength = length;
                    tile = tileRegion;
                }
            }

            return tile;
        }

        /// <summary>
        /// Creates lines from shape of tileRegion.
        /// </summary>
        /// <param name="tileRegion"> From created shape will be lines.</param>
        /// <returns>Line2DCollection of created lines.</returns>
        private Line2DCollection CreateShapeLines(TileRegion tileRegion)
        {
            return ShapeTools.CreateLinesFromShape(tileRegion.GetFullArea(), null);
        }

        /// <summary>
        /// Gets list of intersection points of 2 collection of lines.
        /// </summary>
        /// <param name="lines1">Collection of lines.</param>
        /// <param name="lines2">Collection of lines.</param>
        /// <returns> List of points. </returns>
        public List<Point2D> GetIntersectionPoints(List<Line2D> lines1, List<Line2D> lines2)
        {
            // Checks every pair, giving up to lines1.Count × lines2.Count points. Pairs whose
            // cross point is NaN are skipped, and repeated points, such as a shared corner, are
            // kept.
            List<Point2D> points = new List<Point2D>();
            foreach (var firstLine in lines1)
            {
                foreach (Line2D secondLine in lines2)
                {
                    Point2D point = firstLine.CalculateCrossPoint(secondLine);
                    if (!point.IsNaN())
                    {
                        points.Add(point);
                    }
                }
            }

            return points;
        }

        public double GetScaledDistanceToOptiPoint(Point3D point)
        {
            Point3D camLocation = Get.DocumentManager.MainDocument.Camera.Location;
            double distanceFromCamera = point.Distance(camLocation);
            double scaledSize = (tileSnapMaxSize / _scaleDivider) * distanceFromCamera;
            
            if (scaledSize < tileSnapMinSize)
            {
                scaledSize = tileSnapMinSize;
            }
            if (scaledSize > tileSnapMaxDistance)
            {
                scaledSize = tileSnapMaxDistance;
            }
            return scaledSize;
        }

        public Line2D GetAdjoiningRegionSnappingLine(Point3D point,Surface surface, Area area, Line2D optimizationLine, Region optiLineParentRegion, AffineTransform matrix)
        {
            // The mouse point is projected onto the tile surface and then moved into matrix's
            // frame, the same frame as the bounds used below.
            Point2D mousePointTileSurface = surface.Project(point);
            mousePointTileSurface = matrix.Transform(mousePointTileSurface);

            // The optimization line is in its parent region's surface coordinates; lifting its
            // ends to 3D and projecting them onto this surface gives its direction here.
            Point3D p1 = optiLineParentRegion.Surface.TransformTo3D(optimizationLine.GetP1());
            Point3D p2 = optiLineParentRegion.Surface.TransformTo3D(optimizationLine.GetP2());

            Point2D p1tt = surface.Project(p1);
            Point2D p2tt = surface.Project(p2);

            Vector2D lineVector = new Vector2D(p1tt, p2tt);
            lineVector.Normalize();

            // Builds a line through the mouse point, perpendicular to the projected optimization
            // line.
            Line2D optimalLine = new Line2D(mousePointTileSurface, new Vector2D(lineVector.Normal().X, lineVector.Normal().Y));


            // The area is cloned so the transform leaves the surface's own main region area
            // unchanged; the perpendicular line is then stretched to cross the transformed bounds.
            Area normalArea = surface.MainRegion.Area.Clone();
            normalArea.Transform(matrix);                                                                                     
            Line2D extendedLine = ShapeTools.ExtendLineToFitRectangle(optimalLine, normalArea.GetLinearizedBounds());
            

            return extendedLine;
        }

        public double GetTileRegionAppropriateSize(TiledRegion tRegion, Surface surface, TiledRegion adjoiningRegion, Point3D snappedPoint)
        {
            if( tRegion == null || tRegion.StartingPoint.IsNaN() || surface == null || adjoiningRegion?.Surface == null || snappedPoint.IsNaN())
            {
                return 0;
            }

            TileRegion tileRegion = TileSnappingHelper.Instance.GetStartingPointTileRegion(tRegion);
            if( tileRegion == null )
            {
                return 0;
            }

            Point3D startingPoint3D = surface.TransformTo3D(tRegion.StartingPoint);

            Line2DCollection tileRegionCollection = ShapeTools.CreateLinesFromShape(tileRegion.GetFullArea(), null);

            Point2D startingPointRadians = adjoiningRegion.Surface.Project(startingPoint3D);

            if (startingPointRadians.IsNaN())
            {
                return 0;
            }

            Point2D mousePointRadians = adjoiningRegion.Surface.Project(snappedPoint);

            if (mousePointRadians.IsNaN())
            {
                return 0;
            }


            // Direction from the snapped point to the starting point, measured in the adjoining
            // surface's coordinates.
            Line2D line = new Line2D(mousePointRadians, startingPointRadians);

            Line2D pLine = Line2D.Empty;

            foreach (Line2D tLine in tileRegionCollection)
            {
                Point3D tLinePoint = surface.TransformTo3D(tLine.GetP1());
                Point3D mLinePoint = surface.TransformTo3D(tLine.GetP2());

                Point2D tLinePointUv = adjoiningRegion.Surface.Project(tLinePoint);
                Point2D mLinePointUv = adjoiningRegion.Surface.Project(mLinePoint);

                // An edge that projects to a single point on the adjoining surface has no
                // direction to compare, so it is skipped.
                if (tLinePointUv == mLinePointUv)
                {
                    continue;                   
                }

                Line2D currentLine = new Line2D(tLinePointUv, mLinePointUv);


                if (ShapeTools.AreLinesParallel(line, currentLine))
                {
                    // Keeps the edge in its own surface coordinates, so its length is the true
                    // edge length rather than the projected one; only the first parallel edge is
                    // used.
                    pLine = tLine;
                    break;
                }
            }

            double widthCoreDifference = Math.Abs(tRegion.TileSize.Width - pLine.Length);
            double heightCoreDifference = Math.Abs(tRegion.TileSize.Height - pLine.Length);

            // Returns whichever tile dimension is nearer the edge length, and Height on a tie.
            // With TileSize 30 × 60 and an edge of 60, the differences are 30 and 0, so 60 is
            // returned.
            if (widthCoreDifference < heightCoreDifference)
            {
                return tRegion.TileSize.Width;
            }

            return tRegion.TileSize.Height;
        }

        public double GetAppropriateTileSizeToLine(TiledRegion tRegion, Surface surface, Line2D line, bool reverseSize = false)
        {
            TileRegion tileRegion = TileSnappingHelper.Instance.GetStartingPointTileRegion(tRegion);
            if (tileRegion == null)
            {
                // A missing tile gives NaN here, whereas GetTileRegionAppropriateSize returns 0.
                return Double.NaN;
            }

            Line2DCollection tileRegionCollection = ShapeTools.CreateLinesFromShape(tileRegion.GetFullArea(), null);

            Line2D pLine = Line2D.Empty;

            foreach (Line2D tLine in tileRegionCollection)
            {
                if (ShapeTools.AreLinesParallel(line, tLine))
                {
                    pLine = tLine;
                    break;
                }
            }
            
            double width = tileRegion.Tile.Width;
            double height = tileRegion.Tile.Height;

            double widthCoreDifference = Math.Abs(width - pLine.Length);
            double heightCoreDifference = Math.Abs(height - pLine.Length);

            double finalSize = width;

            // Picks the dimension the edge does not match, which is the tile's extent across the
            // line: a 30 × 60 tile with a parallel edge of 30 gives 60. On a tie, width is kept.
            if (widthCoreDifference < heightCoreDifference)
            {
                finalSize = height;
            }

            if (reverseSize)
            {
                // With reverseSize the matching dimension is returned instead, 30 in that example,
                // and height on a tie.
                finalSize = widthCoreDifference < heightCoreDifference ? width : height;
            }

            return finalSize;
        }
    }
}
