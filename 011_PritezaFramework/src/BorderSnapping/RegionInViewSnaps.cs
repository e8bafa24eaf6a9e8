/*
 * Gathers the straight, snappable border lines of one main region, either all horizontal or all
 * vertical, and finds the line nearest to a cursor. At construction it takes the main region's
 * outline segments and the snap lines of its tiled child regions, keeps only segments of the
 * requested orientation, and merges segments that lie on one line. The lookup methods then either
 * pick the nearest stored line or cast an axis-aligned ray through the point and clip it to the
 * area of the region under the cursor. The resulting StraightBorderPlace objects carry the region,
 * the transform and an IsCentered flag.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Shapes;

using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Regions;

using Get = Priteza.Framework.Get;

using Priteza.Geom2D;
using Priteza.Framework.UI.Tools;

namespace Priteza.Framework.BorderSnapping
{
	// Every region has collection of straight border places
    public sealed class RegionInViewSnaps
    {

        
        /// <summary>
        /// Compared with squared segment distances, so a value of 100 marks a point within 10 units
        /// of the segment.
        /// </summary>
        private const double NEAREST_RADIUS = 100; 

        readonly MainRegion region;

        readonly AffineTransform matrix;

        /// <summary>
        /// Everything is computed here once. The orientation flag must be set before
        /// findBorderPlaces, because the orientation filter reads IsHorizontal.
        /// </summary>
        public RegionInViewSnaps(Region region , AffineTransform matrix, bool isHorizontal)
        {
            this.region = region.GetMainRegion();
            this.matrix = matrix;

	        IsHorizontal = isHorizontal;

	        BorderPlaces = findBorderPlaces();
        }

        public bool IsHorizontal { get; private set; }
        public List<StraightBorderPlace> BorderPlaces { get; private set; }

        List<StraightBorderPlace> findBorderPlaces()
        {
            List<StraightBorderPlace> borderPlaces = new List<StraightBorderPlace>();

            // add main region line
            borderPlaces.AddRange(getBorderPlacesFromRegion(region, matrix));

            foreach (Region childRegion in region.RegionsInHiererhy)
            {
                // Regions whose parent is a free border region contribute no tile lines.
                if (childRegion.ParentRegion is FreeBorderRegion)
                {
                    continue;
                }

                TiledRegion tileRegion = childRegion as TiledRegion;
                if (tileRegion != null)
                {
                    borderPlaces.AddRange(getBorderPlacesFromTiledRegion(tileRegion));
                }
            }


            // Merging happens only after every source has been collected, so outline segments and
            // tile lines can merge with one another.
            UnifyBorderPlaces(borderPlaces);

            return borderPlaces;
        }

        /// <summary>
        /// Joins each pair of places that lie on one line into a single place and keeps the earlier
        /// list entry. Lists with fewer than three entries are left unchanged.
        /// </summary>
        private void UnifyBorderPlaces(List<StraightBorderPlace> borderPlaces)
        {
            if (borderPlaces.Count < 3)
            {
                return;
            }

            for (int i = 0; i < borderPlaces.Count - 1; i++)
            {
                StraightBorderPlace borderPlace = borderPlaces[i];
                StraightBorderPlace checkPlace = null;
                int checkIndex = -1;
                for (int j = i + 1; j < borderPlaces.Count; j++)
                {
                    StraightBorderPlace anotherPlace = borderPlaces[j];
                    if (checkJointLines(borderPlace, anotherPlace))
                    {
                        checkPlace = anotherPlace;

                        // The partner index is kept and the place is removed only once the
                        // lines are joined; the inner loop breaks at the first match.
                        checkIndex = j;
                        break;
                    }
                }

                if (checkPlace != null)
                {
                    Line2D lineFrom = borderPlace.Line;
                    Line2D lineTo = checkPlace.Line;

                    Line2D joinedLine = TileTools.JoinLines(lineFrom, lineTo);
                    if (joinedLine != null)
                    {
                        // Keeps the direction of the surviving place: the joined line is reversed
                        // when its unit vector differs from that of the original line.
                        if (lineFrom.GetVector(true) != joinedLine.GetVector(true))
                        {
                            joinedLine.Inverse();
                        }

                        borderPlace.SetLine(joinedLine);
                        borderPlaces.RemoveAt(checkIndex);

                        // Revisits the same index, so the lengthened line can also absorb further
                        // collinear places later in the list.
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Two places count as joinable when both ends of b lie less than 1 unit from a's line. If
        /// either distance comes out NaN, they are not joined.
        /// </summary>
        bool checkJointLines(StraightBorderPlace a, StraightBorderPlace b)
        {
            Line2D snapLine = a.Line;
            Line2D newLine = b.Line;

            double _p1 = (snapLine.PtLineDist(newLine.GetP1()));
            double _p2 = (snapLine.PtLineDist(newLine.GetP2()));
            if (double.IsNaN(_p1) || double.IsNaN(_p2))
            {
                return false;
            }

            return _p1 < 1 && _p2 < 1;
        }

        /// <summary>
        /// Splits the region area into separate shapes, keeps only straight segments, and turns
        /// each one that passes the orientation check into a place without a centre point.
        /// </summary>
        IEnumerable<StraightBorderPlace> getBorderPlacesFromRegion(MainRegion region, AffineTransform matrix)
        {
            var borderPlaces = new List<StraightBorderPlace>();

            Area viewArea = region.Area;
            if (viewArea == null || viewArea.IsEmpty())
            {
                return borderPlaces;
            }

            var separatedShapesLines = ShapeTools.GetSeparatedShapes(viewArea);

            // The segment's midpoint must fall inside the area computed without external joints,
            // which excludes segments that pass the check only because of those joints.
            Area checkArea = region.CalculateAreaWithoutExternalJoints(getJointSettings(region));

            borderPlaces.AddRange(separatedShapesLines
                .OfType<Line2D>()
                .Where(a => checkLineForHorizontalVertical(a, checkArea))
                .Select(a => new StraightBorderPlace(region, matrix, a, Point2D.NaN, false)));
            
            return borderPlaces;
        }

        /// <summary>
        /// Uses the joint settings of the first tiled region in the hierarchy and falls back to
        /// newly created default settings when there is none.
        /// </summary>
        JointSettings getJointSettings(MainRegion region)
        {
            foreach (var tiledRegion in region.RegionsInHiererhy.OfType<TiledRegion>())
            {
                return tiledRegion.JointSettings;
            }

            return Get.JointSelector.CreateJointSettings();
        }

        IEnumerable<StraightBorderPlace> getBorderPlacesFromTiledRegion(TiledRegion tiledRegion)
        {
            // Smart snapping is passed on only when both tile-center and tile snap modes are
            // supported. The snap lines are built with an identity transform, and each place
            // records its tiled region as ChildRegion.
            bool isSmartSnap = Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToTileCenter) && Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToTile);
            return TileTools.GetTiledRegionSnapObjects(tiledRegion, new AffineTransform(), isSmartSnap, true, isSmartSnap).Lines.Where(a => checkLineForHorizontalVertical(a)).Select(a => new StraightBorderPlace(region, matrix, a, false) { ChildRegion = tiledRegion }).ToList();
        }

        /// <summary>
        /// Rejects segments with a squared length under 10 (shorter than about 3.16) and, when an
        /// area is given, segments whose midpoint lies outside it. The segment's angle to the X
        /// axis is then normalized into 0..360 degrees and tested against the requested
        /// orientation.
        /// </summary>
        bool checkLineForHorizontalVertical(Line2D line, Area area = null)
        {
            // check if line is correct
            if (line.LengthSqr < 10)
            {
                return false;
            }

            if (area != null)
            {
                if (!area.ApproximateContains(line.GetCenterPoint()))
                {
                    return false;
                }
            }

            // find angle between x orth and line
            Vector2D xOrth = Vector2D.OrtX;
            Vector2D vec = line.GetVector(false);
            double angle = xOrth.GetAngle(vec) * 180 / Math.PI;

            // angle can be < 0
            if (angle >= 360)
            {
                angle -= 360;
            }
            if (angle < 0)
            {
                angle += 360;
            }

            // The bands overlap by 0.1 degree around 45, 135, 225 and 315, so a diagonal passes
            // both filters. For example, 30 degrees is only horizontal, and 90 degrees is only
            // vertical.
            bool isHorizontal = angle > -0.1 && angle < 45.1 || angle > 314.9 && angle < 360.1 || angle > 134.9 && angle < 225.1;
            bool isVertical = (angle > 44.9 && angle < 135.1) || (angle > 224.9 && angle < 315.1);

            if (IsHorizontal && !isHorizontal)
            {
                return false;
            }

            if (!IsHorizontal && !isVertical)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The result depends on the snap modes. Without tile snapping, a ray through the snapped
        /// point is clipped to the region under the cursor. Otherwise the nearest stored place is
        /// returned if it lies within snapDistance. If it does not, a tiled region still gets the
        /// nearest stored place at any distance, a textured region gets the clipped ray, and any
        /// other region gets null. A point outside every visible region returns null.
        /// </summary>
        public StraightBorderPlace FindNearest(Point2D point, Point2D snappedPoint, double snapDistance)
        {
            Region selectedRegion = getPointRegion(point);
            if (selectedRegion == null)
            {
                return null;
            }


            if (!Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToTile))
            {
                return getBorderPlaceAvoidingTiles(selectedRegion, snappedPoint);
            }

            // general
            StraightBorderPlace place = getBorderPlaceAvoidingTiles(point);
            if (place != null)
            {
                double distance = place.Line.GetDistanceFromPoint(point);
                if (distance < snapDistance)
                {
                    return place;
                }
            }

            if (selectedRegion is TiledRegion)
            {
                return getBorderPlaceAvoidingTiles(point);
            }

            if (selectedRegion is TexturedRegion)
            {
                return getBorderPlaceAvoidingTiles(selectedRegion, snappedPoint);
            }

            return null;
        }

        /// <summary>
        /// Works like FindNearest with tile snapping on, but it does not require the point to lie
        /// inside a region and has no textured-region fallback.
        /// </summary>
        public StraightBorderPlace FindNearestTileSnappedLine(Point2D point, double snapDistance)
        {
            Region selectedRegion = getPointRegion(point);
            
            // general
            StraightBorderPlace place = getBorderPlaceAvoidingTiles(point);
            if (place != null)
            {
                double distance = place.Line.GetDistanceFromPoint(point);
                if (distance < snapDistance)
                {
                    return place;
                }
            }

            if (selectedRegion is TiledRegion)
            {
                return getBorderPlaceAvoidingTiles(point);
            }

            return null;
        }

        StraightBorderPlace getBorderPlaceAvoidingTiles(Region selectedRegion, Point2D point)
        {
            // The axis line through the point is enlarged so that it crosses the whole region
            // area.
            Line2D line = IsHorizontal ? new Line2D(point, Vector2D.OrtX) : new Line2D(point, Vector2D.OrtY);
            line.Enlarge(300 * 100);
            Area schemeArea = selectedRegion.Area;
            // An empty area falls back to the region's full area, then to the parent's full area.
            if (schemeArea.IsEmpty())
            {
                schemeArea = selectedRegion.FullArea ?? selectedRegion.ParentRegion.FullArea ?? selectedRegion.Area;
            }

            Point2DCollection intersection = ShapeTools.GetIntersectionPoints(schemeArea, line);
            // At least two crossings are needed to form a segment.
            if (intersection.Count < 2)
            {
                return null;
            }

            // The crossing nearest the point becomes one end. It is removed so that the second end
            // is chosen from the remaining crossings.
            Point2D p1 = intersection.GetNearestPointTo(point);
            if (intersection.Contains(p1))
            {
                intersection.Remove(p1);
            }

            Point2D p2 = LineTools.GetNearestPointToCreateLine(point, p1, intersection);

            bool isCentered = new Line2D(p1, p2).PtSegDistSq(point) < NEAREST_RADIUS;

            return new StraightBorderPlace(region, matrix, new Line2D(p1, p2), Point2D.NaN, isCentered);
        }

        /// <summary>
        /// Linear scan for the stored place whose line lies nearest the point, skipping NaN
        /// distances. Among equal distances, the first place wins.
        /// </summary>
        StraightBorderPlace getBorderPlaceAvoidingTiles(Point2D point)
        {
            StraightBorderPlace finded = null;
            double minimalDistance = double.MaxValue;

            foreach (var item in BorderPlaces)
            {
                double distance = item.Line.GetDistanceFromPoint(point);
                if (!double.IsNaN(distance) && distance < minimalDistance)
                {
                    minimalDistance = distance;
                    finded = item;
                }
            }

            if (finded != null)
            {
                // This mutates the shared stored place, so its IsCentered flag reflects only the
                // most recent query.
                finded.IsCentered = finded.Line.PtSegDistSq(point) < NEAREST_RADIUS;
            }

            return finded;
        }

        /// <summary>
        /// Returns the first visible region in the hierarchy whose area contains the point, or
        /// null.
        /// </summary>
        Region getPointRegion(Point2D point)
        {
            return region.RegionsInHiererhy.OfType<VisibleRegion>().FirstOrDefault(a => (a as Region).Area.Contains(point));
        }

        /// <summary>
        /// Each connected region whose area the line crosses at least twice contributes its first
        /// two crossing points. The line is then divided at those pairs by
        /// LineTools.GetLinesFromLine.
        /// </summary>
        public static List<Priteza.Geom2D.Shapes.Line2D> GetLinesFromLineOnFaceWithConnections(Line2D majorLine, MainRegion mainRegion)
        {
            List<Line2D> lines = new Line2DCollection();

            List<System.Tuple<Point2D, Point2D>> intersectPoints = new List<Tuple<Point2D, Point2D>>();

            foreach (Region region in mainRegion.Connections)
            {
                Point2DCollection newPoints = ShapeTools.GetIntersectionPoints(region.Area, majorLine);
                if (newPoints.Count >= 2)
                {
                    intersectPoints.Add(new Tuple<Point2D, Point2D>(newPoints[0], newPoints[1]));
                }
            }

            lines.AddRange(LineTools.GetLinesFromLine(majorLine, intersectPoints));


            return lines;
        }
    }
}
