/*
 * Static helpers for planar regions. They build a RegionConstruction from a region's area and view
 * transform, and map screen points to regions: each candidate RegionInView inverts its matrix, and
 * the first region whose area holds the point wins. They also build text labels from the
 * construction that owns a surface, and measure the current selection. For unwrapped room views
 * they produce (ContainerRegion, AffineTransform) pairs by clipping each wall or floor hierarchy
 * with a generated shape, and they shift tiling start points. The class keeps no mutable state of
 * its own; several methods read the current region, wall face, room and user settings through the
 * static Get accessor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace ApertureCommands
{
    /// <summary>
    /// Logic Class contains common rules for all plugins using planar
    /// </summary>
    public static class RegionHelpers
    {
        #region Region Construction

        /// <summary>
        /// This sub-routine returns a region construction based on a VisibleRegion
        /// </summary>
        /// <returns>Region construction</returns>
        public static RegionConstruction BuildVisibleRegionConstruction(VisibleRegion visibleRegion)
        {
            // Create new region construction
            RegionConstruction regionConstruction = new RegionConstruction(visibleRegion.FullArea ?? visibleRegion.Area);
            // Setting construction shape
            if (visibleRegion.ConstructionShape != null)
            {
                regionConstruction.SetFaces(visibleRegion.ConstructionShape);
            }

            # region Transform

            // The origin and X axis are taken from where the region sits in the 3D view; if the
            // region is not found there, the construction keeps the defaults set by its
            // constructor.
            RegionInView regionInView = RegionCommandBase3.FindRegionInView(visibleRegion, ViewModes.View3D);
            if (regionInView != null)
            {
                // Creating Construction Origin
                regionConstruction.SetOrigin(regionInView.Matrix.Transform(Point2D.Zero));
                // Transforming the unit X vector through the view matrix gives the direction of
                // the region's local X axis in view space. The origin comes from transforming the
                // zero point the same way.
                regionConstruction.SetOrtX(regionInView.Matrix.Transform(Vector2D.OrtX));
            }

            #endregion
            return regionConstruction;
        }

        /// <summary>
        /// This sub-routine returns a region construction based on a Region and AffineTransform
        /// </summary>
        /// <returns>Region construction</returns>
        public static RegionConstruction BuildRotatedConstruction(Region region, AffineTransform affineTransform)
        {
            // Create new region construction
            Area area = (region.FullArea ?? region.Area).Clone();
            // Only areas whose CalculateArea result exceeds 100000 go through the vertex-thinning
            // pass; smaller ones are used as they are.
            if (area.CalculateArea() > 100000) area = ExcludeHalfOfTheRoofElements(area);
            // Unify area with the horizontal axis 
            area.Transform(AffineTransform.GetRotateInstance(affineTransform.Angle));
            // Create construction with unified area
            RegionConstruction regionConstruction = new RegionConstruction(area);
            // Creating Construction Origin
            regionConstruction.SetOrigin(affineTransform.Transform(Point2D.Zero));
            // Return construction
            return regionConstruction;
        }

        /// <summary>
        /// Rebuilds the outline segment by segment, dropping line endpoints that lie too close to
        /// the previously kept point. Curves, moves and closes are copied unchanged.
        /// </summary>
        private static Area ExcludeHalfOfTheRoofElements(Area area)
        {
            PathIterator pathIterator = area.GetPathIterator(null);
            GeneralPath generalPath = new GeneralPath();
            // Starts as NaN so that a line segment arriving before any move fails the distance
            // test and is dropped.
            Point2D lastPoint = Point2D.NaN;
            // Six slots fit the largest segment, a cubic with two control points plus an end
            // point. Moves and lines use only the first two slots.
            double[] coords = new double[6];
            while (!pathIterator.IsDone())
            {
                PathIteratorSeg segType = pathIterator.CurrentSegment(coords);
                switch (segType)
                {
                    case PathIteratorSeg.SEG_MOVETO:
                        // A move always resets the reference point, so thinning restarts at each
                        // subpath.
                        lastPoint = new Point2D(coords[0], coords[1]);
                        generalPath.MoveTo(lastPoint);
                        break;

                    case PathIteratorSeg.SEG_LINETO:
                        Point2D point = new Point2D(coords[0], coords[1]);
                        // The squared distance is compared with 2000, so the threshold is about
                        // 44.7 units. Skipped points do not move lastPoint, so the distance is
                        // measured from the last kept point. Example: kept (0,0); (30,30) gives
                        // 1800 and is dropped; (40,30) gives 2500 and is kept.
                        if (point.DistanceSqr(lastPoint) > 2000)
                        {
                            generalPath.LineTo(point);
                            lastPoint = point;
                        }
                        break;

                    case PathIteratorSeg.SEG_QUADTO:
                        generalPath.QuadTo(coords[0], coords[1], coords[2], coords[3]);
                        // After a curve, the next line is measured from the curve's end point.
                        lastPoint = new Point2D(coords[2], coords[3]);
                        break;

                    case PathIteratorSeg.SEG_CUBICTO:
                        generalPath.CurveTo(coords[0], coords[1], coords[2], coords[3], coords[4], coords[5]);
                        lastPoint = new Point2D(coords[4], coords[5]);
                        break;

                    case PathIteratorSeg.SEG_CLOSE:
                        generalPath.ClosePath();
                        break;

                    default:
                        // Any segment type not listed here aborts the rebuild with an exception.
                        throw new NotImplementedException();
                }

                pathIterator.Next();
            }
            return new Area(generalPath);
        }

        /// <summary>
        /// This function calculates tile angle for tileRegion to make it fit guide lines(draw guide line's ortho line)
        /// </summary>
        public static double GetTileRotationAngle(TileRegion tileRegion, double startAngle)
        {
            // The tile region's own angle is taken relative to the grid angle of the tiled region
            // that contains it.
            double collumnAngle = tileRegion.Angle - tileRegion.TiledRegion.TileGridAngle;
            // The angle terms are combined in radians, converted to degrees, then turned by 180.
            // Example: Angle 0.5, TileGridAngle 0.2, TileAngle 0 and startAngle 0 give a column
            // angle of 0.3. The sum is -0.1 rad, about -5.73°, and the result is about 174.27.
            double angle = ((startAngle - collumnAngle + tileRegion.TiledRegion.TilingSchema.TileAngle + tileRegion.TiledRegion.TileGridAngle) * 180 / Math.PI) + 180;
            return angle;
        }

        /// <summary>
        /// Gets the tile outline (region.area) as a clone rotated by tile angle, so that tile can be placed onto horizontal or vertical lines.
        /// </summary>
        public static Area GetTileRotatedArea(TileRegion tileRegion)
        {
            if (tileRegion == null)
            {
                throw new ArgumentNullException("tileRegion");
            }

            // GetTileRotationAngle returns degrees, so the value is converted back to radians
            // before it builds the rotation. The start angle is 0.
            return AffineTransform.GetRotateInstance(GetTileRotationAngle(tileRegion, 0) * Math.PI / 180).CreateTransformedArea((Area)tileRegion.Area);
        }

        /// <summary>
        /// Check whither a line contains outline of a region
        /// </summary>
        /// <returns>true if region Area contains line in its edge</returns>
        public static bool IsLineOnRegionBoundary(Line2D line2D, MainRegion region)
        {
            // A null line, a null region or a missing FullArea gives false instead of throwing.
            if (line2D == null || region == null || region.FullArea == null) return false;

            // This tolerance absorbs floating-point noise when endpoints are compared with
            // boundary lines.
            double gap = 0.001;

            Area clearArea = AreaTools.CleanShape(region.FullArea);
            Point2D p1 = line2D.GetP1();
            Point2D p2 = line2D.GetP2();
            // The line counts as on the boundary only if both endpoints lie within the tolerance
            // of the same boundary line. It returns on the first such line.
            foreach (Line2D CurLine2D in ShapeTools.CreateLinesFromShape(clearArea))
            {
                if (CurLine2D.GetDistanceFromPoint(p1) < gap && CurLine2D.GetDistanceFromPoint(p2) < gap)
                {
                    return true;
                }

            }

            return false;
        }
        #region Identification

        public static string GetCurrentRegionLabel()
        {
            Region region = Get.CurRegion;
            // With nothing selected this returns an empty string. GetRegionLabel itself would
            // dereference a null region.
            if (region == null) return string.Empty;
            return GetRegionLabel(region);
        }

        public static string GetRegionLabel(Region region)
        {
            // A top-level region with a surface is labelled from the construction face it lies on.
            // Every other case is built from its parent's label.
            if (region.ParentRegion == null && region.Surface != null)
            {
                return GetRegionID(region.Surface.Face);
            }

            // The label stays "X" when the parent is not a FilledRegion. This includes a region
            // with neither a parent nor a surface.
            string regionId = "X";
            FilledRegion parentRegion = region.ParentRegion as FilledRegion;
            if (parentRegion != null)
            {
                if (region == parentRegion.FillRegion)
                {
                    regionId = GetRegionLabel((Region)parentRegion);
                }
                else
                {
                    // Cosmetic regions are numbered from the end of the list. With 4 cosmetic
                    // regions, index 1 becomes 4 - 1 = 3, so the label is the parent label
                    // followed by ".3".
                    int index = parentRegion.CosmeticRegions.IndexOf(region);
                    if (index >= 0)
                    {
                        index = parentRegion.CosmeticRegions.Count - index;
                        regionId = GetRegionLabel((Region)parentRegion) + "." + index;
                    }
                    else
                    {
                        // A region whose parent is a FilledRegion, but which is neither that
                        // parent's fill region nor one of its cosmetic regions, is labelled "!".
                        regionId = "!";
                    }
                }
            }

            // Only the first level of nesting gets a dash. "P.3" becomes "P-3". A deeper label
            // such as "P-3.2" already has a dash and keeps its dots.
            if (regionId.IndexOf("-") < 0)
            {
                int indexOfDot = regionId.IndexOf(".");
                if (indexOfDot >= 0)
                {
                    regionId = regionId.Remove(indexOfDot, 1);
                    regionId = regionId.Insert(indexOfDot, "-");
                }
            }

            return regionId;
        }

        /// <summary>
        /// Starts from the construction's label and appends a face part after "/" for murals,
        /// dormers and half apertures. Other constructions get the bare label.
        /// </summary>
        private static string GetRegionID(ConstructionFace constructionFace)
        {
            string result = GetConstructionLabel(constructionFace.Construction);

            // If mural, return face custom id
            if (constructionFace.Construction is Mural)
            {
                result += "/";
                if (constructionFace == constructionFace.Construction.TopFace)
                {
                    result += CommandsStrings.TOP_;
                }
                else if (constructionFace == constructionFace.Construction.BottomFace)
                {
                    result += CommandsStrings.BOTTOM_;
                }
                else
                {
                    if (constructionFace.Construction.Faces.Contains(constructionFace))
                    {
                        // Face numbers are one-based positions in the Faces list. A face in
                        // neither the top, bottom nor Faces gets nothing after the "/".
                        result += (constructionFace.Construction.Faces.IndexOf(constructionFace)+1);
                    }
                }
                return result;
            }
            
            if (constructionFace.Construction is RoofDormer)
            {
                // For dormers the top and bottom faces get no suffix. Other faces get a one-based
                // index, or the advanced marker.
                if (constructionFace != constructionFace.Construction.TopFace && constructionFace != constructionFace.Construction.BottomFace)
                {
                    if (constructionFace.Construction.Faces.Contains(constructionFace))
                    {
                        result += "/" + (constructionFace.Construction.Faces.IndexOf(constructionFace)+1);
                    }
                    else if (constructionFace.Construction.AdvancedFaces.Contains(constructionFace))
                    {
                        result += "/" + CommandsStrings.ADVANCED_;
                        if (constructionFace.Construction.AdvancedFaces.Count > 1)
                        {
                            // The advanced face number is added only when there is more than one
                            // advanced face.
                            result += " " + (constructionFace.Construction.AdvancedFaces.IndexOf(constructionFace)+1);
                        }
                    }
                }
                return result;
            }

            if (constructionFace.Construction is HalfAperture closedAperture)
            {
                // The hollow face gets no number; other faces are numbered by their one-based
                // position in AllFaces.
                if (closedAperture != null && constructionFace != closedAperture.HollowFace && closedAperture.AllFaces.Contains(constructionFace))
                {
                    result += "/" + (closedAperture.AllFaces.IndexOf(constructionFace) + 1);
                }
                return result;
            }

            return result;
        }

        public static string GetConstructionLabel(Construction construction)
        {
            // Remains null for construction types not matched below, and for aperture opening
            // types not listed. String concatenation then treats the null as empty, so the label
            // starts with " " and the ID.
            string result = null;
            if (construction is Wall) result = FrameworkStrings.WALL;
            else if (construction is RoofBevel) result = FrameworkStrings.ROOF_BEVEL;
            else if (construction is Mural)
            {
                GroupObject groupObj = (construction as Mural).Group;
                if (groupObj != null)
                {
                    result = FrameworkStrings.GROUP_OBJECT;
                    // For a mural inside a group, the group's ID and a "/" come first; the mural's
                    // own ID is appended afterwards.
                    result += " " + groupObj.ID + "/";
                }
                else result = FrameworkStrings.MURAL;
            }
            else if (construction is RoomFloor) result = FrameworkStrings.FLOOR;
            else if (construction is RoomCeil) result = FrameworkStrings.CEILING;
            else if (construction is RoofDormer) result = FrameworkStrings.DORMER;
            else if (construction is HalfAperture)
            {
                Aperture aperture = (construction as HalfAperture).Aperture;
                if (aperture.OpeningType == OpeningType.Niche) result = FrameworkStrings.NICHE;
                else if (aperture.OpeningType == OpeningType.Window) result = FrameworkStrings.HOLE;
                else if (aperture.OpeningType == OpeningType.FlatDoor) result = FrameworkStrings.DOOR;
                else if (aperture.OpeningType == OpeningType.Window2D) result = FrameworkStrings.WINDOW;
            }

            // Half apertures use the aperture's ID plus a side marker chosen by which half this
            // is. Every other construction uses its own ID.
            if (construction is HalfAperture halfAperture)
            {
                result += " " + halfAperture.Aperture.ID + "/";
                if (halfAperture == halfAperture.Aperture.FrontHalf) result += CommandsStrings.BACK_;
                else if (halfAperture == halfAperture.Aperture.BackHalf) result += CommandsStrings.FRONT_;
            }
            else
            {
                result += " " + construction.ID;
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Gives regionInView by region in point p
        /// </summary>
        /// <param name="p">2dPoint</param>
        /// <param name="getMode">ViewMode</param>
        /// <returns>regionInView</returns>
        public static RegionInView FindRegionInViewAtPoint(Point2D p, ViewModes getMode, double angle)
        {
            // The screen point is mapped back into each region's local space through the inverse
            // view matrix. The first view in list order whose region area holds it is returned, or
            // null.
            foreach (RegionInView viewInfo in GetRegionsInView(getMode, angle))
            {
                if (viewInfo.Region.Area.Contains(viewInfo.Matrix.Inverse.Transform(p)))
                {
                    return viewInfo;
                }
            }
            return null;
        }

        public static RegionInView FindViewContainingRegion(Region region, ViewModes getMode, double angle)
        {
            foreach (RegionInView viewInfo in GetRegionsInView(getMode, angle))
            {
                // Matches by reference against every region in the view's hierarchy, so a nested
                // sub-region also finds its top-level view.
                foreach (Region subRegion in viewInfo.Region.RegionsInHiererhy)
                {
                    if (region == subRegion)
                    {
                        return viewInfo;
                    }
                }
            }
            return null;
        }

        public static TileRegion FindTileRegionAtPoint(ViewModes viewMode, Point2D p, double angle)
        {
            return FindTileRegionInViews(GetRegionsInView(viewMode, angle), p);
        }

        public static TileRegion FindTileRegionInViews(List<RegionInView> regionViews, Point2D p)
        {
            TileRegion tileRegion; RegionInView viewInfo;
            // The view found by the search is discarded; only the tile is returned.
            LocateTileRegion(regionViews, p, out tileRegion, out viewInfo);
            return tileRegion;
        }

        public static TiledRegion FindTiledRegion(List<RegionInView> regionViews, Point2D p)
        {
            RegionInView viewInfo = null;
            Point2D mPoint = Point2D.NaN;
            TiledRegion tiledRegion;

            // Only the tiled region is kept; the view and local point are dropped.
            LocateTiledRegion(regionViews, p, out tiledRegion, out viewInfo, out mPoint);

            return tiledRegion;
        }

        public static void LocateTiledRegion(List<RegionInView> regionViews, Point2D p, out TiledRegion foundTiledRegion, out RegionInView foundViewInfo, out Point2D mousePoint)
        {
            // All outputs are reset first, so callers see null and NaN when no tiled region
            // contains the point.
            foundViewInfo = null;
            mousePoint = Point2D.NaN;
            foundTiledRegion = null;

            foreach (RegionInView viewInfo in regionViews)
            {
                Point2D mPoint = viewInfo.Matrix.Inverse.Transform(p);
                // Views whose top-level area misses the point are skipped without searching their
                // hierarchy.
                if (!viewInfo.Region.Area.Contains(mPoint))
                {
                    continue;
                }
                foreach (Region subRegion in viewInfo.Region.RegionsInHiererhy)
                {
                    var tiledRegion = subRegion as TiledRegion;
                    if (tiledRegion == null)
                    {
                        continue;
                    }
                    // The first tiled region in hierarchy order that contains the local point
                    // wins. mousePoint is that local point, not the original screen point.
                    if (subRegion.Area.Contains(mPoint) == true)
                    {
                        foundViewInfo = viewInfo;
                        foundTiledRegion = tiledRegion;
                        mousePoint = mPoint;
                        return;
                    }
                }
            }
        }

        public static void LocateTileRegion(List<RegionInView> regionViews, Point2D p, out TileRegion foundTileRegion, out RegionInView foundViewInfo)
        {
            foundTileRegion = null;
            TiledRegion tiledRegion = null;
            Point2D mousePoint = Point2D.NaN;
            LocateTiledRegion(regionViews, p, out tiledRegion, out foundViewInfo, out mousePoint);
            // The tiled region and the view are always set together, so a non-null view guarantees
            // tiledRegion is not null here.
            if (foundViewInfo != null)
            {
                // Tiles are tested against the local point, the same space the tiled region was
                // matched in.
                foundTileRegion = GetTileRegion(tiledRegion.TileRegions, mousePoint);
            }
        }

        /// <summary>
        /// Returns the first tile in enumeration order whose area contains the point, or null if
        /// none does.
        /// </summary>
        static TileRegion GetTileRegion(IEnumerable<TileRegion> regionViews, Point2D p)
        {

            foreach (TileRegion tileRegion in regionViews)
            {

                if (tileRegion.Area.Contains(p) == true)
                {
                    return tileRegion;
                }
            }
            return null;
        }

        public static void LocateTexturedRegion(List<RegionInView> regionViews, Point2D p, out TexturedRegion foundTexturedRegion, out RegionInView foundViewInfo)
        {
            bool regionFound = false;
            foundTexturedRegion = null;
            foundViewInfo = null;
            foreach (RegionInView viewInfo in regionViews)
            {

                // The inverse matrix maps the screen point into the region's local space before
                // the containment tests.
                Point2D mPoint = viewInfo.Matrix.CreateInverse().Transform(p);
                if (!viewInfo.Region.Area.Contains(mPoint))
                {
                    continue;
                }
                foreach (Region subRegion in viewInfo.Region.RegionsInHiererhy)
                {
                    var texturedRegion = subRegion as TexturedRegion;
                    if (texturedRegion == null)
                    {
                        continue;
                    }
                    if (subRegion.Area.Contains(mPoint))
                    {
                        regionFound = true;
                        foundViewInfo = viewInfo;
                        foundTexturedRegion = texturedRegion;
                        // The break only leaves the inner loop; the flag below stops the outer
                        // loop after the first match.
                        break;
                    }
                }
                if (regionFound == true) return;

            }
        }

        /// <summary>
        /// Same search as the tiled and textured variants, for any VisibleRegion subtype T. It
        /// returns the first T in hierarchy order whose area contains the point, and null with a
        /// null view otherwise.
        /// </summary>
        public static T LocateRegionOfType<T>(List<RegionInView> regionViews, Point2D p, out RegionInView foundViewInfo) where T: VisibleRegion
        {
            foundViewInfo = null;
            foreach (RegionInView viewInfo in regionViews)
            {
                Point2D mPoint = viewInfo.Matrix.CreateInverse().Transform(p);
                if (!viewInfo.Region.Area.Contains(mPoint))
                {
                    continue;
                }
                foreach (Region subRegion in viewInfo.Region.RegionsInHiererhy)
                {
                    var region = subRegion as T;
                    if (region == null)
                    {
                        continue;
                    }
                    if (subRegion.Area.Contains(mPoint))
                    {
                        foundViewInfo = viewInfo;
                        return region as T;
                    }
                }
            }
            return null;
        }

        public static TexturedRegion FindTexturedRegion(List<RegionInView> regionViews, Point2D p)
        {
            TexturedRegion foundTexturedRegion; RegionInView foundViewInfo;
            LocateTexturedRegion(regionViews, p, out foundTexturedRegion, out foundViewInfo);
            return foundTexturedRegion;
        }

        /// <summary>
        /// Returns NaN when nothing is selected, when the region has no surface, or when the region
        /// or its parent is a border.
        /// </summary>
        public static DoubleEx GetRegionOffsetX()
        {
            Region selectedRegion = Get.CurRegion;
            if (selectedRegion == null) return DoubleEx.NaN;
            if (!IsMeasurable(selectedRegion)) return DoubleEx.NaN;

            Rectangle2D currRect = selectedRegion.Area.GetBounds();
            // The offset is measured from the left edge of the surface's main region full area.
            // Example: a region starting at X 350 on a surface starting at X 100 gives 250,
            // flagged true in both branches.
            Rectangle2D rmThickness = selectedRegion.Surface.MainRegion.FullArea.GetBounds();
            if (selectedRegion.IsFillRegion)
            {
                return new DoubleEx(currRect.MinX - rmThickness.MinX, true);
            }

            return new DoubleEx(currRect.MinX - rmThickness.MinX, true);
        }

        /// <summary>
        /// Vertical counterpart of GetRegionOffsetX: the region's minimum Y minus the main region's
        /// full-area minimum Y, or NaN under the same conditions.
        /// </summary>
        public static DoubleEx GetRegionOffsetY()
        {
            Region selectedRegion = Get.CurRegion;
            if (selectedRegion == null) return DoubleEx.NaN;
            if (!IsMeasurable(selectedRegion)) return DoubleEx.NaN;

            Rectangle2D currRect = selectedRegion.Area.GetBounds();
            Rectangle2D rmThickness = selectedRegion.Surface.MainRegion.FullArea.GetBounds();
            if (selectedRegion.IsFillRegion)
            {
                return new DoubleEx(currRect.MinY - rmThickness.MinY, true);
            }

            return new DoubleEx(currRect.MinY - rmThickness.MinY, true);
        }

        public static DoubleEx GetRegionWidth()
        {

            Region selectedRegion = Get.CurRegion;
            if (selectedRegion == null) return DoubleEx.NaN;
            // Regions without a surface, and border regions or their children, have no width.
            if (!RegionCanHaveDims(selectedRegion)) return DoubleEx.NaN;
            if (selectedRegion is FreeBorderRegion freeBorder)
            {
                // For a free border, the width comes from the bounds of its border path rather
                // than its area.
                return new DoubleEx(freeBorder.BorderPath.GetBounds().Width, true);
            }

            if (selectedRegion.ParentRegion is FreeBorderRegion)
            {
                return new DoubleEx(selectedRegion.Area.GetBounds().Width, true);
            }

            if (selectedRegion.IsFillRegion)
            {
                return new DoubleEx(selectedRegion.Area.GetBounds().Width, true);
            }
            // Only this last case flags the value false. Free borders, their children and fill
            // regions flag it true.
            return new DoubleEx(selectedRegion.Area.GetBounds().Width,false);
        }

        public static DoubleEx GetCurrentRegionHeight()
        {
            return GetRegionHeight(Get.CurRegion);
        }

        /// <summary>
        /// Mirrors GetRegionWidth with bounds height, and accepts any region instead of reading the
        /// current one.
        /// </summary>
        public static DoubleEx GetRegionHeight(Region region)
        {
            if (region == null) return DoubleEx.NaN;
            if (!RegionCanHaveDims(region)) return DoubleEx.NaN;

            if (region is FreeBorderRegion freeBorder)
            {
                return new DoubleEx(freeBorder.BorderPath.GetBounds().Height, true);
            }

            if (region.ParentRegion is FreeBorderRegion)
            {
                return new DoubleEx(region.Area.GetBounds().Height, true);
            }

            if (region.IsFillRegion)
            {
                return new DoubleEx(region.Area.GetBounds().Height, true);
            }

            return new DoubleEx(region.Area.GetBounds().Height, false);
        }

        public static double GetCurrentRegionAreaSquareMeters()
        {
            Region region = Get.CurRegion;
            if (region == null) return double.NaN;

            // The computed area is divided by 1,000,000. An area of 2,500,000 gives 2.5.
            return region.Area.CalculateArea() / 1000000;
        }

        public static bool IsMeasurable(Region region)
        {
            return RegionCanHaveDims(region);
        }

        /// <summary>
        /// A region qualifies only if it passes the dimension check, is a VisibleRegion but not a
        /// FilledRegion, is not of type Ignor, and its surface type is one of those listed.
        /// </summary>
        public static bool IsVisibleSurfaceRegion(Region region)
        {
            if (!RegionCanHaveDims(region)) return false;
            if (region is FilledRegion) return false;
            VisibleRegion visibleRegion = region as VisibleRegion;
            if (visibleRegion == null) return false;
            if (visibleRegion.RegionType == RegionTypes.Ignor) return false;
            if (visibleRegion.Surface != null)
            {

                if (visibleRegion.Surface.Type == SurfaceType.FloorSurface) return true;
                if (visibleRegion.Surface.Type == SurfaceType.RoofBevel) return true;
                if (visibleRegion.Surface.Type == SurfaceType.BorderSurface) return true;
                if (visibleRegion.Surface.Type == SurfaceType.DormerSurface) return true;
                if (visibleRegion.Surface.Type == SurfaceType.RoofDormerSurface) return true;
                if (visibleRegion.Surface.Type == SurfaceType.Ceiling) return true;
                if (visibleRegion.Surface.Type == SurfaceType.Murals) return true;
                if (visibleRegion.Surface.Type == SurfaceType.MuralSurface) return true;
                if (visibleRegion.Surface.Type == SurfaceType.Solids) return true;
                if (visibleRegion.Surface.Type == SurfaceType.BevelSurface) return true;

            }
            return false;
        }

        /// <summary>
        /// Shared rule for measuring: a region needs a surface, and neither it nor its parent may
        /// implement IBorder.
        /// </summary>
        private static bool RegionCanHaveDims(Region region)
        {
            if (region == null) return false;
            if (region.Surface == null) return false;
            if (region is Priteza.Datamodel.Regions.Borders.IBorder || region.ParentRegion is Priteza.Datamodel.Regions.Borders.IBorder) return false;
            return true;
        }

        public static List<RegionInView> GetRegionsInCurrentWall()
        {
            WallFace wallFace = Get.CurWallFace;
            // Without a current wall face, this returns a new empty list rather than null.
            if (wallFace == null) return new List<RegionInView>();
            return GetRegionsInWall(wallFace);
        }

        public static List<RegionInView> GetRegionsInWall(WallFace wFace)
        {
            return RegionInViewShell.GetRegionsInWall(wFace);
        }

        public static List<RegionInView> GetRegionsInCurrentMural()
        {
            return RegionInViewShell.GetRegionsInCurrentMural();
        }

        public static Region FindRegionAtPoint(Point2D p, List<RegionInView> regionsInView, bool returnNotBorder)
        {
            RegionInView viewInfo;
            return FindRegionAtPointWithView(p, regionsInView, returnNotBorder, out viewInfo);
        }

        /// <summary>
        /// Both hit-test modes first map the screen point into each view's local space and test the
        /// top-level area. Only then do they scan the hierarchy for a sub-region of an accepted
        /// kind that contains the point. viewInfo is null on a miss.
        /// </summary>
        public static Region FindRegionAtPointWithView(Point2D p, List<RegionInView> regionsInView, bool returnNotBorder, out RegionInView viewInfo)
        {
            foreach (RegionInView region in regionsInView)
            {

                Point2D mPoint = region.Matrix.CreateInverse().Transform(p);
                if (region.Region.Area.Contains(mPoint))
                {
                    foreach (Region subRegion in region.Region.RegionsInHiererhy)
                    {
                        if (returnNotBorder)
                        {
                            // With returnNotBorder set, only IBorder regions that are not
                            // EdgeBorder regions are accepted.
                            if (!(subRegion is Priteza.Datamodel.Regions.Borders.IBorder)) continue;
                            if (subRegion is Priteza.Datamodel.Regions.Borders.EdgeBorder) continue;
                        }
                        else
                            if (!(subRegion is TiledRegion) && !(subRegion is TexturedRegion) && !(subRegion is TechnicalRegion) || subRegion.ParentRegion is Priteza.Datamodel.Regions.Borders.EdgeBorder) continue;
                        // In the other mode a sub-region is skipped if it is not tiled, textured
                        // or technical, or if its parent is an EdgeBorder. Because || binds looser
                        // than &&, the parent check applies to every kind.
                        if (subRegion.Area.Contains(mPoint))
                        {
                            viewInfo = region;
                            return subRegion;
                        }
                    }
                }
            }

            viewInfo = null;
            return null;
        }

        public static List<Region> GetVisibleRegions(ViewModes viewMode)
        {
            // The selected-top 3D mode lists the current surface's hierarchy instead of the views.
            if (viewMode == ViewModes.View3D_TopSelected) return GetRegionsInCurrentSurface();
            List<RegionInView> regionsInView = GetRegionsInView(viewMode, 0);
            List<Region> regionsResult = new List<Region>();
            // Views are walked from last to first and each region is inserted at the front. The
            // result is the exact reverse of the flattened view order: views [V0: c,d], [V1: a,b]
            // give d, c, b, a.
            for (int i = regionsInView.Count - 1; i >= 0; i--)
            {
                foreach (Region region in regionsInView[i].Region.RegionsInHiererhy)
                {
                    if (region.IsHidden) continue;
                    if (!(region is VisibleRegion)) continue;
                    if (region is ConnectionRegion) continue;
                    // Hidden regions, non-visible regions, connection regions and slivers under
                    // 1.0 in area are left out.
                    if (region.Area.CalculateArea() < 1.0) continue;
                    regionsResult.Insert(0, region);
                }
            }
            return regionsResult;
        }

        private static List<Region> GetRegionsInCurrentSurface()
        {
            Region selectedRegion = Get.CurRegion;
            // Returns an empty list when there is no selection or the selection has no surface.
            if (selectedRegion == null || selectedRegion.Surface == null) return new List<Region>();

            var regionsResult = new List<Region>();
            foreach (Region region in selectedRegion.Surface.MainRegion.RegionsInHiererhy)
            {
                if (region.IsHidden) continue;
                if (!(region is VisibleRegion)) continue;
                if (region is ConnectionRegion) continue;
                if (region.Area.CalculateArea() < 1.0) continue;
                // Inserting at the front reverses the hierarchy order, matching GetVisibleRegions.
                regionsResult.Insert(0, region);
            }

            return regionsResult;
        }

        /// <summary>
        /// Returns all RegionInView for the specified ViewMode and angle
        /// </summary>
        /// <param name="viewMode">Mode of the view</param>
        /// <param name="angle">Angle of the rotation(for 3D View)</param>
        /// <returns>List of RegionInView</returns>
        public static List<RegionInView> GetRegionsInView(ViewModes viewMode, double angle)
        {
            return RegionInViewShell.GetRegionsInView(viewMode, angle, null);
        }

        public static List<RegionInView> GetRegionsInViewOf(ViewModes viewMode, double angle, Region perpendecularToRegion)
        {
            return RegionInViewShell.GetRegionsInView(viewMode, angle, perpendecularToRegion);
        }

        public static List<Tuple<ContainerRegion, AffineTransform>> GetRoomFaceTransforms(ViewModes viewMode)
        {
            // Only the two unwrapped modes produce face transforms. Every other mode returns null,
            // so callers must check before iterating.
            switch (viewMode)
            {
                case ViewModes.UnWrapped_2:
                    return GetWallFaceTransforms();

                case ViewModes.UnWrappedGlobal:
                    return GetFloorStripTransforms();

                default: return null;
            }
        }

        public static bool IsRoomFaceMode(ViewModes viewMode)
        {
            if (viewMode == ViewModes.UnWrapped_2) return true;
            return false;
        }

        /// <summary>
        /// Returns a list of planar regions for the unwrapped surface
        /// </summary>
        /// <returns></returns>
        public static List<Tuple<ContainerRegion, AffineTransform>> GetWallFaceTransforms()
        {
            // Each entry pairs a clipped copy of a wall's region hierarchy with the transform that
            // places it from unwrapped space into plan space.
            var lRegions = new List<Tuple<ContainerRegion, AffineTransform>>();

            if (Get.CurRoom == null)
            {
                return lRegions;
            }

            for (int i = 0; i < Get.CurRoom.WallFaces.Count; i++)
            {
                var curWallFace = (WallFace)Get.CurRoom.WallFaces[i];
                // Curved walls, those with a numeric Radius, get no entry here.
                if (double.IsNaN(curWallFace.Wall.Radius))
                {
                    MainRegion region = curWallFace.Surface.MainRegion;
                    // The angle used for joining is the wall angle of the previous face; a face
                    // with no previous face gets 0.
                    double angle = (curWallFace.PrevInRoom == null) ? 0 : curWallFace.PrevInRoom.Wall.Angle;
                    Point2D startPoint = curWallFace.StartPoint;

                    // Consecutive faces are merged while the surface can join and the previous
                    // wall meets at 180°, that is, while the faces are collinear. The loop
                    // advances i past each merged face.
                    while (curWallFace.Surface.CanJoin && Math.Abs(angle - 180) < 0.001 &&
                        i < Get.CurRoom.WallFaces.Count)
                    {
                        i += 1;
                        if (i >= Get.CurRoom.WallFaces.Count)
                        {
                            break;
                        }
                        
                        var nextWallFace = (WallFace)Get.CurRoom.WallFaces[i];
                        if (!nextWallFace.Surface.CanJoin)
                        {
                            // A face that cannot join is stepped back over, so the outer loop
                            // starts it as a new group.
                            i -= 1;
                            break;
                        }
                        angle = (nextWallFace.PrevInRoom == null) ? 0 : nextWallFace.PrevInRoom.Wall.Angle;
                        // Within a merged run, a master main region replaces the region and start
                        // point used for the whole group.
                        if (nextWallFace.Surface.MainRegion.IsMaster)
                        {
                            startPoint = nextWallFace.StartPoint;
                            region = nextWallFace.Surface.MainRegion;
                        }
                    }

                    // A merged run that reaches the end of the wall list adds no entry and stops
                    // the whole loop.
                    if (i >= Get.CurRoom.WallFaces.Count)
                    {
                        break;
                    }

                    Area area = region.Area;
                    double width = area.GetBounds().Width;
                    double angleRotation = curWallFace.Wall.Angle;
                    // The clip shape is built from x = 0 and moved to the region's left bound at
                    // the end.
                    double left = area.GetBounds().X; //Side point

                    GeneralPath path = new GeneralPath();
                    path.MoveTo(Point2D.Zero);

                    // The shape is a strip 500 high over the region's width. Each end stays
                    // vertical unless its wall angle exceeds 180; then that end is slanted through
                    // GetPointIn.
                    var firstPoint = new Point2D(0, 500);
                    bool moveFirstPoint = (angleRotation > 180);
                    if (moveFirstPoint)
                    {
                        firstPoint = GetPointIn(width, 500, angleRotation);
                    }

                    bool moveLast = (angle > 180);
                    var lastPoint = new Point2D(width, firstPoint.Y);
                    if (moveLast)
                    {
                        lastPoint = GetPointIn(width, 500, angle);
                        if (firstPoint.Y > lastPoint.Y)
                        {
                            firstPoint.Y = lastPoint.Y;
                        }
                        // The slanted last point is mirrored so it measures inward from the right
                        // edge at x = width.
                        lastPoint = new Point2D(width - lastPoint.X, lastPoint.Y);
                    }

                    // If the two slanted ends cross, both points collapse to their intersection,
                    // giving a triangle. Example: width 400 with both angles 270 gives 45° slopes,
                    // cotangents of 1, Y1 = 400 / 2 = 200 and X1 = 200.
                    if (firstPoint.X > lastPoint.X)
                    {
                        double firstSlope = (360.0 - angleRotation) / 2 * Math.PI / 180;
                        double lastSlope = (360.0 - angle) / 2 * Math.PI / 180;
                        double Y1 = width / (1 / Math.Tan(firstSlope) + 1 / Math.Tan(lastSlope));
                        double X1 = Y1 / Math.Tan(firstSlope);
                        firstPoint = new Point2D(X1, Y1);
                        lastPoint = firstPoint;
                    }

                    path.LineTo(firstPoint);
                    // A collapsed apex is added once, so the path has no zero-length edge.
                    if (firstPoint != lastPoint)
                    {
                        path.LineTo(lastPoint);
                    }
                    path.LineTo(width, 0.0);
                    path.ClosePath();

                    Area shape = (Area)AffineTransform.GetTranslateInstance(left, 0).CreateTransformedArea(new Area(path)).Copy();
                    double angleCSpace = Vector2D.OrtX.GetAngle(curWallFace.Direction);
                    // Passing 200 as maxTop turns on the height filter in GetRegionFrom.
                    ContainerRegion unwrappedRegion = GetRegionFrom(region, shape, 200);

                    // Translating to the start point, rotating by minus the face direction angle
                    // and flipping Y maps unwrapped coordinates, with height up, onto the wall
                    // face. The operations are appended in this order.
                    var matrix = AffineTransform.GetTranslateInstance(startPoint.X, startPoint.Y);
                    matrix.Rotate(-angleCSpace);
                    matrix.Scale(1, -1);
                    lRegions.Add(new Tuple<ContainerRegion, AffineTransform>(unwrappedRegion, matrix));
                }
            }
            return lRegions;
        }

        /// <summary>
        /// Returns a list of planar regions for the vertical unwrapped view
        /// </summary>
        /// <returns></returns>
        public static List<Tuple<ContainerRegion, AffineTransform>> GetFloorStripTransforms()
        {
            // Floor strips are laid side by side. left accumulates each face's fill width plus the
            // unwrapped-view gap, so every strip is offset horizontally from the one before.
            var lRegions = new List<Tuple<ContainerRegion, AffineTransform>>();

            if (Get.CurRoom == null)
            {
                return lRegions;
            }

            double left = 0;
            for (int i = 0; i < Get.CurRoom.WallFaces.Count; i++)
            {
                
                var curWallFace = (WallFace)Get.CurRoom.WallFaces[i];
                MainRegion region = curWallFace.Surface.MainRegion;
                double angle = (curWallFace.PrevInRoom == null) ? 0 : curWallFace.PrevInRoom.Wall.Angle;
                Point2D startPoint = curWallFace.StartPoint;
                // Collinear joinable faces merge as in GetWallFaceTransforms. Here curWallFace
                // moves with the merge, so the strip ends at the last merged face's end point.
                while (curWallFace.Surface.CanJoin && Math.Abs(angle - 180) < 0.001 && i < Get.CurRoom.WallFaces.Count)
                {
                    i += 1;
                    if (i >= Get.CurRoom.WallFaces.Count)
                    {
                        break;
                    }

                    curWallFace = (WallFace)Get.CurRoom.WallFaces[i];
                    if (!curWallFace.Surface.CanJoin)
                    {
                        i -= 1;
                        // After stepping back, curWallFace is restored to match i. The end point
                        // and direction used below then belong to the last face actually merged.
                        curWallFace = (WallFace)Get.CurRoom.WallFaces[i];
                        break;
                    }
                    angle = (curWallFace.PrevInRoom == null) ? 0 : curWallFace.PrevInRoom.Wall.Angle;
                    if (curWallFace.Surface.MainRegion.IsMaster)
                    {
                        region = curWallFace.Surface.MainRegion;
                    }
                }

                // A run reaching the end of the list adds no strip and stops the loop.
                if (i >= Get.CurRoom.WallFaces.Count)
                {
                    break;
                }

                // The region is cast to FilledRegion, so a main region of another type throws
                // InvalidCastException here.
                double width = ((FilledRegion)region).FillRegion.Area.GetBounds().Width;
                double _left = left + width + RegionInViewShell.GetDistanceBetweenRegions( ViewModes.UnWrappedGlobal);
                // Curved walls only reserve horizontal space and produce no strip.
                if (!double.IsNaN(curWallFace.Wall.Radius))
                {
                    left = _left;
                }
                else
                {
                    // The clip shape is a quadrilateral along the wall, extended 500 units along
                    // the reversed wall normal.
                    GeneralPath path = new GeneralPath();
                    path.MoveTo(startPoint);
                    path.LineTo(curWallFace.EndPoint);
                    Vector2D norm = -curWallFace.Normal;
                    path.LineTo(curWallFace.EndPoint + 500 * norm);
                    path.LineTo(startPoint + 500 * norm);
                    path.ClosePath();

                    Area shape = new Area(path);
                    double angleSpace = Vector2D.OrtX.GetAngle(curWallFace.Direction);

                    // The strip clips the room floor's hierarchy, not the wall's; the wall region
                    // was used only for the width.
                    region = Get.CurRoom.Floor.Surface.MainRegion;
                    ContainerRegion selectedRegion = GetRegionFrom(region, shape);

                    // The matrix moves the start point to (left, 0), then appends a rotation by
                    // the wall direction angle about the start point.
                    var matrix = AffineTransform.GetTranslateInstance(-startPoint.X + left, -startPoint.Y);
                    matrix.Rotate(angleSpace, startPoint.X, startPoint.Y);

                    lRegions.Add(new Tuple<ContainerRegion, AffineTransform>(selectedRegion, matrix));
                    left = _left;
                }
            }

            return lRegions;
        }

        /// <summary>
        /// Half of the shared Region.LARGE_DISTANCE constant.
        /// </summary>
        private static readonly double LARGE_DISTANCE = Region.LARGE_DISTANCE / 2;

        /// <summary>
        /// Creates a fresh container whose full area is the clip shape. Every sub-region of the
        /// source hierarchy that overlaps the shape is copied into it as a cosmetic region, clipped
        /// to the overlap. The source regions are not modified.
        /// </summary>
        private static ContainerRegion GetRegionFrom(MainRegion region, Area regionArea, double maxTop = double.NaN)
        {
            var row = new ContainerRegion();
            row.FullArea = (Area)regionArea.Copy();
            foreach (Region subRegion in region.RegionsInHiererhy)
            {
                // Any non-NaN maxTop turns on a filter that skips sub-regions whose bounds start
                // above Y 200.
                if (!double.IsNaN(maxTop) && subRegion.Area.GetBounds().MinY > 200) continue;

                Area intersection = (Area)regionArea.Copy();
                intersection.Intersect(subRegion.Area);
                if ((intersection.IsEmpty())) continue;

                var tiledRegion = subRegion as TiledRegion;
                if (tiledRegion != null)
                {
                    // Tiled regions are copied with cloned tiling schema and joint settings, and
                    // keep their starting point and grid angle so the tile pattern lines up with
                    // the original.
                    var newTiledRegion = new TiledRegion(tiledRegion.TilingSchema.Clone(), tiledRegion.JointSettings.Clone())
                    {
                        FullArea = intersection,
                        StartingPoint = tiledRegion.StartingPoint,
                        TileGridAngle = tiledRegion.TileGridAngle,
                    };

                    row.CosmeticRegions.Add(newTiledRegion);
                    newTiledRegion.SetArea(intersection);
                }
                else
                {
                    var texturedRegion = subRegion as TexturedRegion;
                    // Textured regions keep their material and a clone of their UV transform.
                    // Every other kind of sub-region becomes a plain TexturedRegion over the
                    // clipped area.
                    TexturedRegion newTexturedRegion = (texturedRegion == null) ? 
                        new TexturedRegion() : new TexturedRegion(texturedRegion.Material) { UVTransform = texturedRegion.UVTransform.Clone() }; 

                    newTexturedRegion.FullArea = intersection;
                    row.CosmeticRegions.Add(newTexturedRegion);
                    newTexturedRegion.SetArea(intersection);
                }
            }
            return row;
        }

        /// <summary>
        /// Finds where a wall end slanted at half of (360 - angle) meets the strip height y. The
        /// returned point is (x-offset, height). Example: angle 270 gives 45°, so y 500 gives (500,
        /// 500). With width 300 the point is clamped to (300, 300).
        /// </summary>
        private static Point2D GetPointIn(double width, double y, double angle)
        {
            double x = y;
            angle = 360.0 - angle;
            angle = angle / 2 * Math.PI / 180;
            double Y = x / Math.Tan(angle);
            // If the slope would reach past the width, the point is clamped to x = width and the height
            // is scaled down to match.
            if (Y > width)
            {
                Y = width;
                x = Y * Math.Tan(angle);
            }

            return new Point2D(Y, x);
        }

        public static void MoveTiledRegionStart(TiledRegion tiledRegion, Point2D endPoint)
        {
            Point2D startingPoint = tiledRegion.StartingPoint;
            Vector2D shift = endPoint - startingPoint;
            // The user setting decides whether one drag moves every tiled region on the surface or
            // only this one.
            bool allSurface = Get.PritezaSettings.CurrentUserSettings.MoveEntireSurfaceStartingPoint;
            // The dragged region always takes the full shift. Example: start (100,50) dragged to
            // (130,80) is a shift of (30,30).
            tiledRegion.StartingPoint += shift;

            if (allSurface == true)
            {
                MainRegion mainRegion = tiledRegion.GetMainRegion();
                // A zero shift skips the walk over the hierarchy.
                if (mainRegion != null && shift.LengthSqr() > 0)
                {
                    foreach (Region subRegion in mainRegion.RegionsInHiererhy)
                    {
                        if (subRegion == tiledRegion) continue;
                        var subTiledRegion = subRegion as TiledRegion;
                        if (subTiledRegion == null) continue;
                        // Tiled regions under a free border are left in place, unless that free
                        // border is also a straight border.
                        if (!(subTiledRegion.ParentRegion is StraightBorder) && subTiledRegion.ParentRegion is FreeBorderRegion) continue;
                        var wallTileBoardRegion = subTiledRegion.ParentRegion as WallTileBoardRegion;

                        // Tiled regions in a wall tile board's wall section take only the X part
                        // of the shift; the earlier example moves them by (30,0).
                        if (wallTileBoardRegion != null &&
                            GetSectionType(wallTileBoardRegion, subTiledRegion) == WBSectionType.WallTileBoardSection)
                        {
                            //Shifting only to the side
                            subTiledRegion.StartingPoint = subTiledRegion.StartingPoint + new Vector2D(shift.X, 0);
                        }
                        else
                        {
                            subTiledRegion.StartingPoint = subTiledRegion.StartingPoint + shift;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Returns the type of the first tiling section that lists the region. A board with no
        /// sections holding it, or no board at all, counts as a partitional section.
        /// </summary>
        private static WBSectionType GetSectionType(WallTileBoardRegion wallTileBoardRegion, TiledRegion tiledRegion)
        {
            if (wallTileBoardRegion.WallTileBoard == null)
            {
                return WBSectionType.PartitionalSection;
            }
            foreach (var regSect in wallTileBoardRegion.WallTileBoard.AllSections.OfType<TilingSection>())
            {
                if (regSect.SectionRegions.Contains(tiledRegion))
                {
                    return regSect.Type;
                }
            }
            return WBSectionType.PartitionalSection;
        }
        #endregion
    }
}
