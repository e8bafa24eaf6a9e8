/*
 * Inserts a straight border strip into a main region along a user-drawn line and returns an
 * undoable command for the change. DoCommand builds the border with createBorder, which cuts every
 * visible region the line crosses into pieces and clones the extra pieces. It then aligns tiling
 * starting points and shifts nearby regions away from the side the border grows toward. The mouse
 * position decides that side throughout: RelativeCCW against BorderPlace.Line picks which piece
 * keeps the original region and which way the strip extends. When enabled, the same command runs
 * again on each non-door half-aperture face behind the region's connection regions, and those
 * results are bundled with the main undo command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Framework.BorderSnapping;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using static Priteza.Framework.Get;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes.BorderTools;
using BorderTools = Priteza.Geom2D.Shapes.BorderTools;
namespace ApertureCommands
{
    /// <summary>
    /// Command for creating a new borders on scene
    /// </summary>
    internal sealed class StraightBorderCommand : RegionCommandBase3
    {
        /// <summary>
        /// Stores the placement inputs. A NaN mouse position is rejected at once, because every
        /// side decision below compares RelativeCCW of this point against the border line.
        /// </summary>
        public StraightBorderCommand(StraightBorderPlace borderPlace, Point2D localMousePosition, TilingSchema borderSchema,
            JointSettings jointSettings, bool createOnApertureHalfs)
            : base(CommandsStrings.CREATE_STRAIGHT_BORDER)
        {
            if (localMousePosition.IsNaN())
            {
                throw new ArgumentException("wrong mouse position specified");
            }

            BorderPlace = borderPlace;
            LocalMousePosition = localMousePosition;
            CreateOnApertureHalfs = createOnApertureHalfs;
            BorderSchema = borderSchema;
            JointSettings = jointSettings;
        }

        #region Properties
        private TilingSchema BorderSchema { get; set; }
        private JointSettings JointSettings { get; set; }
        private bool CreateOnApertureHalfs { get; set; }
        private StraightBorderPlace BorderPlace { get; set; }
        /// <summary>
        /// Point in the region's local coordinates; its side of BorderPlace.Line selects the growth
        /// direction, inner or outer creation type, and which split piece comes first.
        /// </summary>
        private Point2D LocalMousePosition { get; set; }

        /// <summary>
        /// Containes regions changed by new border.
        /// </summary>
        private List<ChangedRegionByBorder> ChangedRegions { get; set; }

        /// <summary>
        /// Containers all new regions created while executing <see cref="StraightBorderCommand"/>.
        /// </summary>
        private List<Region> CreatedRegions { get; set; }
        #endregion
        #region DoCommand
        /// <summary>
        /// Public entry that runs DoCommand directly and returns its undo command.
        /// </summary>
        public Command Execute()
        {
            return DoCommand();
        }

        protected override Command DoCommand()
        {
            // Both lists are rebuilt on every run because createBorder fills them, and they are
            // handed to the border and to BorderChangeUndoCommand by reference.
            ChangedRegions = new List<ChangedRegionByBorder>();
            CreatedRegions = new List<Region>();

            MainRegion mainRegion = BorderPlace.Region;

            // The current region is captured before the new border is selected, so the undo
            // command can restore the earlier selection.
            Region currentRegion = RegionCommands.CurrentRegion;
            var border = createBorder();
            // Must follow createBorder: it reads border.ChangedRegions and border.CreatedRegions,
            // set by AssignNeighboringRegions, and BorderPlace.CenteredLine, set while the border
            // area is computed.
            calculate(border);
            // The border goes to the front of the cosmetic list rather than the end.
            mainRegion.CosmeticRegions.Insert(0, border);
            ChangeManager.Invalidate(border.Surface, ChangeAspect.Geometry);
            new SelectRegionCommand(border).BlankInvoke();
            List<Tuple<Region, Vector2D>> intersectedBlocks;
            List<Tuple<TiledRegion, Point2D>> intersectedTiles;
            // Moves tiling starting points and region positions to make room for the strip,
            // recording the old values for undo; it needs the finished border because it uses its
            // height and creation type.
            CollectShiftedRegions(border, out intersectedBlocks, out intersectedTiles);
            // Half-aperture borders are added only when the caller asked for them and the current
            // user setting also allows it.
            if (CreateOnApertureHalfs && PritezaSettings.CurrentUserSettings.PlaceBordersOnHollowsAndApertures)
            {
                Command command = CalculateHalfApertures();
                if (command != null)
                {
                    // The half-aperture commands are inserted ahead of this border's undo command
                    // in one cumulative command, so both are undone together.
                    CumulativeCommand subSequentially = new CumulativeCommand(Description);
                    subSequentially.Insert(command);
                    subSequentially.Insert(new BorderChangeUndoCommand(this, border, ChangedRegions,
                        CreatedRegions, currentRegion,
                        intersectedBlocks, intersectedTiles));
                    return subSequentially;
                }
            }
            return new BorderChangeUndoCommand(this, border, ChangedRegions,
                CreatedRegions, currentRegion,
                intersectedBlocks, intersectedTiles);
        }

        /// <summary>
        /// Repeats the border on the faces of half apertures linked to this region, returning a
        /// cumulative command of the nested results, or null when no face produced one.
        /// </summary>
        private Command CalculateHalfApertures()
        {
            var compositeCommand = new CumulativeCommand(Description);

            var frontMainRegion = BorderPlace.Region.GetMainRegion();

            Plane borderPlaneGlobal = null;
            Surface surface = null;
            // A plane surface supplies its global plane directly; a curved surface uses the
            // tangent plane at the projection of its center point. Other surface types leave both
            // null and nothing is created.
            PlaneSurface pSurf = BorderPlace.Region.Surface as PlaneSurface;
            if (pSurf != null)
            {
                surface = pSurf;
                borderPlaneGlobal = pSurf.GlobalPlane;
            }
            else
            {
                CurvedSurface cSurf = BorderPlace.Region.Surface as CurvedSurface;
                if (cSurf != null)
                {
                    surface = cSurf;
                    borderPlaneGlobal = cSurf.GetPlaneAt(cSurf.Project(cSurf.CenterPoint));
                }
            }

            if (surface != null && borderPlaneGlobal != null)
            {
                // Plane through the border line's two 3D end points and the first end point moved
                // along the surface normal, so it contains the border line and stands
                // perpendicular to the surface; cutting each aperture face with it continues the
                // border around the aperture.
                LightPlane borderPlaneLonguer  = new LightPlane(surface.TransformTo3D(BorderPlace.Line.GetP1()), surface.TransformTo3D(BorderPlace.Line.GetP2()), surface.TransformTo3D(BorderPlace.Line.GetP1()) + borderPlaneGlobal.Normal);
                // Only connection regions with an opposite whose surface construction is a
                // HalfAperture are followed; each of that aperture's plane surfaces is tried in
                // turn.
                foreach (var frontConnectionRegion in frontMainRegion.RegionsInHiererhy.OfType<ConnectionRegion>())
                {
                    if (frontConnectionRegion.Opposite != null)
                    {
                        var halfAperture = frontConnectionRegion.Opposite.Surface.Construction as HalfAperture;
                        if (halfAperture != null)
                        {
                            foreach (PlaneSurface plane in halfAperture.AllSurfaces.OfType<PlaneSurface>())
                            {
                                var constructionHelfAperture = plane.Construction as HalfAperture;
                                //Sometimes it happens that some half aperture construction become null and others not
                                if (constructionHelfAperture == null || !(constructionHelfAperture.Parent is DoorAperture))
                                {
                                    LightPlane planeLight = new LightPlane(plane.GlobalPlane.BasePoint, plane.GlobalPlane.Normal);
                                    // When the two planes yield no intersection line, this face
                                    // gets no border.
                                    var intersectionLine = LightPlane.Intersect(borderPlaneLonguer, planeLight);
                                    if (intersectionLine != null)
                                    {
                                        // The 3D intersection is projected into the face's 2D
                                        // plane, extended across the face bounds as adjusted by
                                        // Reduce(-100), then clipped to the face area by
                                        // collecting its intersection points with the area
                                        // outline.
                                        var planeLine = plane.GlobalPlane.Project(intersectionLine);
                                        Line2D borderLine = new Line2D(planeLine.P1, planeLine.P2);
                                        var planeRects = plane.MainRegion.Area.GetBounds();
                                        planeRects = planeRects.Reduce(-100);
                                        borderLine = ShapeTools.ExtendLineToFitRectangle(borderLine, planeRects);
                                        var points = ShapeTools.GetIntersectionPoints(plane.MainRegion.Area,borderLine);
                                        // At least two crossings are needed; the two farthest
                                        // apart become the border segment, so a line that enters
                                        // and leaves the face several times still spans it
                                        // completely.
                                        if (points.Count > 1)
                                        {
                                            Point2D p1 = new Point2D(), p2 = new Point2D();
                                            ShapeTools.SearchMostDistantPoints(points, out p1, out p2);
                                            if (!p1.IsNaN() && !p2.IsNaN())
                                            {
                                                var borderLine2 = new Line2D(p1, p2);
                                                // The mouse is mapped into the face's coordinates
                                                // and the segment is reversed when needed, so the
                                                // mouse lies on the same RelativeCCW side as on the
                                                // original surface and the border grows in the
                                                // matching direction.
                                                var seenSide = BorderPlace.Line.RelativeCCW(BorderPlace.MousePosition);
                                                var mousePosLocal = plane.Project(surface.TransformTo3D(BorderPlace.MousePosition));
                                                if (borderLine2.RelativeCCW(mousePosLocal) != seenSide)
                                                {
                                                    borderLine2 = new Line2D(p2, p1);
                                                }
                                                // The nested command gets an identity transform and
                                                // createOnApertureHalfs false, which keeps the
                                                // recursion to a single level.
                                                var borderPlace = new StraightBorderPlace(plane.MainRegion, new AffineTransform(), borderLine2, mousePosLocal, BorderPlace.IsCentered);
                                                // DoCommand is called directly, so the face border
                                                // is applied now and only its undo command is
                                                // collected.
                                                compositeCommand.Insert(new StraightBorderCommand(borderPlace, mousePosLocal, BorderSchema, JointSettings, false).DoCommand());

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Null, not an empty command, tells DoCommand to return the plain undo command.
            if (compositeCommand.Commands.Count > 0)
            {
                return compositeCommand;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Create <see cref="StraightBorder" /> and inicializes it with complete values.
        /// </summary>
        /// <returns>Created <see cref="StraightBorder" /></returns>
        private StraightBorder createBorder()
        {
            // Builds the border and splits every affected region. The getBorderArea call also sets
            // BorderPlace.CenteredLine, which calculate(StraightBorder) reads later.
            TilingSchema schema = BorderSchema;
            JointSettings jointSettings = JointSettings;

            double thickness = BorderCalculator.CalculateThickness(schema, jointSettings, true);

            Area borderArea;
            Line2D line2d;
            getBorderArea(out borderArea, out line2d, schema, jointSettings);
            // The border receives clones of the schema and joint settings, so the rotation applied
            // in the overload changes only the border's copy.
            StraightBorder border = createBorder(schema.Clone(), jointSettings.Clone());

            // The list is taken before any clones are inserted, so pieces created in this loop are
            // not split again.
            List<Region> affectedRegions = GetVisibleRegions(BorderPlace.Region.GetMainRegion());

            foreach (Region affectedRegion in affectedRegions)
            {
                // A region is split only when every crossing of its outline lies on the drawn
                // segment itself, within squared distance 1.
                bool borderIntercectRegion = isBorderIntersectsRegion(affectedRegion); //do we create new region or rearrange
                if (borderIntercectRegion) //spliting region
                {
                    Area newRegionArea = affectedRegion.FullArea;
                    // The starting point is NaN for non-tiled regions; it is saved for undo and
                    // copied into every clone so all pieces keep the same tile grid.
                    Point2D oldStartingPoint = (affectedRegion as TiledRegion)?.StartingPoint ?? Point2D.NaN;
                    TiledRegion tiledRegion = affectedRegion as TiledRegion; //to store decoration tiles angles.
                    if (tiledRegion != null)
                    {
                        // Each point decoration records the difference between its tile's angle
                        // and its own angle before the area changes.
                        var res = tiledRegion.DecorationMap.OfType<DecoTileAtPoint>();
                        foreach (var item in res)
                        {
                            item.ForcedTileRegionAngle = item.TileRegion?.Angle- item.Angle;
                        }                   
                    }
                    List<Area> areas = getSplittedAreas(affectedRegion);
                    // SplitAreaByLine drops pieces of area 100 or less, so a line that only grazes
                    // the region leaves no pieces and the region is left as it is.
                    if (areas.Count == 0) //means no split happens actually
                    {
                        continue;
                    }
                    // Recorded only after a real split, holding the full area before it is
                    // replaced, so undo can restore it.
                    ChangedRegions.Add(new ChangedRegionByBorder(affectedRegion, newRegionArea, oldStartingPoint));
                    bool isPreviousRegionCuttedFlag = false;
                    var borderSide = BorderPlace.Line.RelativeCCW(LocalMousePosition);

                    // SplitAreaByLine moves mouse-side pieces to the front, so splitter is
                    // normally true; it is false when the first piece's bounds center falls on the
                    // other side.
                    var d1 = BorderPlace.Line.RelativeCCW(areas[0].GetBounds().Center);
                    var splitter = borderSide == d1;

                    // Fill regions keep their FullArea; their pieces come from the parent area
                    // minus sibling cosmetic regions.
                    if ((!affectedRegion.IsFillRegion))
                    {
                        affectedRegion.FullArea = areas[0];
                    }
                    if (affectedRegion is TiledRegion)
                    {
                        if (splitter || BorderPlace.IsCentered)
                        {
                            isPreviousRegionCuttedFlag = true;
                        }
                    }
                    ChangeManager.Invalidate(affectedRegion.Surface, ChangeAspect.Geometry);
                    // Piece 0 stays in the original region; each further piece becomes a clone
                    // inserted right after the original in the same technical or cosmetic list and
                    // recorded in CreatedRegions for undo.
                    for (int i = 1; i < areas.Count; i++)
                    {
                        var clone = affectedRegion.Clone();

                        clone.FullArea = areas[i];

                        bool isTechRegion = affectedRegion is TechnicalRegion;
                        var idx = isTechRegion
                            ? affectedRegion.GetMainRegion().TechnicalRegions.IndexOf(affectedRegion)
                            : affectedRegion.ParentRegion.CosmeticRegions.IndexOf(affectedRegion);
                        if (isTechRegion)
                        {
                            affectedRegion.GetMainRegion().TechnicalRegions.Insert(idx + 1, clone);
                        }
                        else
                        {
                            affectedRegion.ParentRegion.CosmeticRegions.Insert(idx + 1, clone);
                        }
                        CreatedRegions.Add(clone);

                        // Moves the original's decorations onto the clone, matched by tile
                        // position.
                        CopyDecorations(clone, affectedRegion);

                        var asTiled = clone as TiledRegion;
                        if (asTiled != null)
                        {
                            asTiled.StartingPoint = oldStartingPoint;

                            if (BorderPlace.Line.RelativeCCW(areas[i].GetBounds().Center) == borderSide || !isPreviousRegionCuttedFlag || BorderPlace.IsCentered)
                            {
                                calculate(asTiled, thickness);
                            }
                        }

                        ChangeManager.Invalidate(clone.Surface, ChangeAspect.Geometry);
                    }

                    TiledRegion affectedTiledRegion = affectedRegion as TiledRegion;
                    if (affectedTiledRegion != null)
                    {
                        if (splitter || BorderPlace.IsCentered)
                        {
                            calculate(affectedTiledRegion, thickness);
                        }
                    }
                    ChangeManager.Invalidate(affectedRegion.Surface, ChangeAspect.Geometry);
                }
            }

            // Hands the changed and created lists to the border; calculate(StraightBorder) later
            // iterates them through border.ChangedRegions and border.CreatedRegions.
            border.AssignNeighboringRegions(ChangedRegions, CreatedRegions);

            // Every tiled region inside the new border has its tiling start moved to a tile
            // center.
            foreach (var item in border.RegionsInHiererhy)
            {
                var tR = item as TiledRegion;
                if (tR != null)
                {
                    TilingAligner.MoveStartToTileCenter(tR);
                }
            }
           


            return border;
        }

        /// <summary>
        /// Returns false when the line never crosses the region's outline. Otherwise it returns
        /// true only if each crossing lies within squared distance 1 of the segment; for example, a
        /// crossing 5 units past the segment's end makes it false.
        /// </summary>
        private bool isBorderIntersectsRegion(Region region)
        {
            Area area = region.Area;
            Line2D borderLine = BorderPlace.Line;
            Point2DCollection intesectionPoints = ShapeTools.GetIntersectionPoints(area, borderLine);
            if (intesectionPoints.Count == 0)
            {
                return false;
            }
            // A point at squared distance exactly 1 still counts as on the segment.
            return intesectionPoints.All(point => !(borderLine.PtSegDistSq(point) > 1));
        }

        /// <summary>
        /// Builds the StraightBorder geometry and creation parameters.
        /// </summary>
        private StraightBorder createBorder(TilingSchema schema, JointSettings jointSettings)
        {
            // Enlargement is 100 tile widths including joints; a 30-wide tile gives 3000.
            double xR = schema.TileSize(this.JointSettings).Width * 100;
            Line2D line = (Line2D)BorderPlace.Line.Copy();
            line.Enlarge(xR);
            line.GetProjection(LocalMousePosition);
            bool v1 = false;
            // The enlarged line is used when getSplitterShape approves it, otherwise the drawn
            // segment as it is.
            GeneralPath generalPath1 = new GeneralPath(getSplitterShape() ? line : BorderPlace.Line);
            generalPath1.ClosePath();
            int s = line.RelativeCCW(LocalMousePosition);
            // A mouse with RelativeCCW of 1 gives CreateOnInner; -1 or 0, a point on the line,
            // gives CreateOnOuter. A centered place overrides both with CreateOnCenter.
            BorderTools.CreatingTypes sideType = s == 1 ? BorderTools.CreatingTypes.CreateOnInner : BorderTools.CreatingTypes.CreateOnOuter;
            BorderTools.CreatingTypes creatingType = BorderPlace.IsCentered ? BorderTools.CreatingTypes.CreateOnCenter : sideType;
            // A tile taller than wide is turned a quarter turn so its long side runs along the
            // border; for example, a 20 by 60 tile gets TileAngle increased by π/2.
            if (schema.MainTile.Height > schema.MainTile.Width) schema.TileAngle += Math.PI / 2;
            return new StraightBorder(new BorderCreationParams(generalPath1, CornerTypes.Round, creatingType, false, false, v1, jointSettings, schema, null));
        }
        /// <summary>
        /// A non-orthogonal line always uses the enlarged line. An orthogonal one uses it only when
        /// both end points lie within squared distance 1 of the region's full area.
        /// </summary>
        private bool getSplitterShape()
        {
            if (!BorderPlace.Line.IsOrthogonal)
            {
                return true;
            }
            var area = BorderPlace.Region.FullArea;
            double lp1Dist = ShapeTools.GetAreaPtDistSq(area, BorderPlace.Line.GetP1(), 1.0);
            double lp2Dist = ShapeTools.GetAreaPtDistSq(area, BorderPlace.Line.GetP2(), 1.0);
            return lp1Dist < 1 && lp2Dist < 1;
        }

        /// <summary>
        /// Returns collection of <see cref="Region"/>s affected by <see cref="StraightBorder"/> insertion. They are all visible technical and cosmetic regions.
        /// </summary>
        /// <param name="mainRegion"><see cref="MainRegion"/>.</param>
        /// <returns>Collection of <see cref="Region"/> affected by <see cref="StraightBorder"/> insertion.</returns>
        internal static List<Region> GetVisibleRegions(MainRegion mainRegion)
        {
            List<Region> affectedRegions = new List<Region>();
            var regionsInHiererhy = mainRegion.RegionsInHiererhy.OfType<VisibleRegion>();
            foreach (VisibleRegion visibleRegion in regionsInHiererhy)
            {
                // Empty regions, regions inside a free border, connection regions and edge regions
                // are left out, so existing borders and connections are never split.
                if (!visibleRegion.Area.IsEmpty() && visibleRegion.GetParentOfType<FreeBorderRegion>() == null && !(visibleRegion is ConnectionRegion) &&
                    !(visibleRegion is EdgeRegion))
                {
                    affectedRegions.Add(visibleRegion);
                }
            }


            return affectedRegions;
        }

        /// <summary>
        /// Its outputs are not read by createBorder; its lasting effect is that ComputeBorderArea
        /// sets BorderPlace.CenteredLine.
        /// </summary>
        private void getBorderArea(out Area borderArea, out Line2D borderLine2D, TilingSchema schema, JointSettings jointSettings)
        {
            double thickness = BorderCalculator.CalculateThickness(schema, jointSettings, true);
            ComputeBorderArea(borderPlacer: BorderPlace, localMousePosition: LocalMousePosition, borderThickness: thickness, borderArea: out borderArea,
                tp2: out borderLine2D, schema: schema, jointSettings: jointSettings);
        }

        /// <summary>
        /// Calculate <see cref="Line2D"/> and <see cref="GeneralPath"/> for newly created borders.
        /// </summary>
        /// <param name="borderPlacer">Destination for new border creating</param>
        /// <param name="localMousePosition">Mouse position in coordinate system of TiledRegion for which border creation performed</param>
        /// <param name="borderThickness">Thickness of new border</param>
        /// <param name="borderArea"><see cref="Area"/> for new border creating.</param>
        /// <param name="tp2"><see cref="Line2D"/> for new border creating.</param>
        public static void ComputeBorderArea(StraightBorderPlace borderPlacer, Point2D localMousePosition, double borderThickness, out Area borderArea, out Line2D tp2, TilingSchema schema, JointSettings jointSettings)
        {
            // The line is enlarged before projecting so the mouse gets a perpendicular foot even
            // beyond the segment ends. For the line (0,0)–(10,0) and the mouse at (3,5), the
            // projection is (3,0) and the direction is (0,1).
            Line2D line2D = (Line2D)borderPlacer.Line.Copy();
            line2D.Enlarge(100000.0);
            Point2D projection = line2D.GetProjection(localMousePosition);
            Vector2D vector2D = localMousePosition - projection;
            vector2D.Normalize();
            // A centered border ignores the mouse side and uses the line's normal.
            if (borderPlacer.IsCentered)
            {
                vector2D = line2D.GetNormal(true);
            }
            tp2 = borderPlacer.Line;
            Line2D line2D2 = (Line2D)borderPlacer.Line.Copy();
            if (borderPlacer.IsCentered)
            {
                // For a centered border the base line moves back half a thickness so the strip
                // straddles the line; a thickness of 20 gives a strip from -10 to +10.
                line2D2.Shift(-vector2D, borderThickness / 2.0);
            }
            // CenteredLine is the middle of the strip: the drawn line itself when centered, or the
            // line moved half a thickness toward the mouse otherwise.
            borderPlacer.CenteredLine = (Line2D)line2D2.Copy();
            borderPlacer.CenteredLine.Shift(vector2D, borderThickness / 2.0);
            // The strip is a rectangle along the greatly enlarged base line, one thickness deep in
            // the growth direction.
            line2D2.Enlarge(99999.0);
            Point2DCollection point2DCollection = new Point2DCollection();
            point2DCollection.Add(line2D2.GetP1());
            point2DCollection.Add(line2D2.GetP2());
            point2DCollection.Add(line2D2.GetP2() + vector2D * borderThickness);
            point2DCollection.Add(line2D2.GetP1() + vector2D * borderThickness);
            GeneralPath shape = new GeneralPath(point2DCollection);
            borderArea = new Area(shape);
        }

        private List<Area> getSplittedAreas(Region region)
        {
            return SplitAreaByLine(region, BorderPlace.Line, LocalMousePosition);
        }

        //building list of <see cref="Area"/> for split borders.
        internal static List<Area> SplitAreaByLine(Region region, Line2D borderLine, Point2D sideIndicator)
        {
            // Side of the mouse, used at the end to order the pieces.
            int borderSide = borderLine.RelativeCCW(sideIndicator);

            Area area = null;

            // A non-fill region is split from its full area, falling back to Area. A fill region
            // is split from its parent's area minus every sibling cosmetic region, and a fill
            // region without a parent yields an empty list.
            if (!region.IsFillRegion)
            {
                area = (region.FullArea != null) ? (Area)region.FullArea.Clone() : (Area)region.Area.Clone();
            }
            else
            {
                if (region.ParentRegion != null)
                {
                    area = (region.ParentRegion.FullArea != null) ? (Area)region.ParentRegion.FullArea.Clone() : (Area)region.ParentRegion.Area.Clone();
                    foreach (Region cosmeticRegion in region.ParentRegion.CosmeticRegions)
                    {
                        if (cosmeticRegion != region)
                        {
                            area.Subtract(cosmeticRegion.FullArea ?? cosmeticRegion.Area);
                        }
                    }
                }
            }

            if (area == null)
            {
                return new List<Area>();
            }

            // Bounds diagonal, so the enlarged line and half-planes cover the whole area; 300 by
            // 400 bounds give 500.
            double farenough = (area.GetBounds().Max.Distance(area.GetBounds().Min));
            Line2D line = borderLine.GetEnlargedLine(farenough);

            Vector2D vector = line.GetNormal(true);

            // Two rectangles, farenough deep on opposite sides of the line. Subtracting one leaves
            // the piece on the other side, so the area splits into at most two pieces.
            GeneralPath gp1 = new GeneralPath();
            gp1.MoveTo(line.GetP1());
            gp1.LineTo(line.GetP2());
            gp1.LineTo(line.GetP2() + vector * farenough);
            gp1.LineTo(line.GetP1() + vector * farenough);
            gp1.ClosePath();
            Area bigLeft = new Area(gp1);
            GeneralPath gp2 = new GeneralPath();
            gp2.MoveTo(line.GetP2());
            gp2.LineTo(line.GetP1());
            gp2.LineTo(line.GetP1() - vector * farenough);
            gp2.LineTo(line.GetP2() - vector * farenough);
            gp2.ClosePath();
            Area bigRight = new Area(gp2);

            List<Area> areas = new List<Area>();

            var tempArea = (Area)area.Clone();
            tempArea.Subtract(bigLeft);
            // Pieces with computed area of 100 or less are dropped, so zero, one or two pieces can
            // result.
            if (tempArea.CalculateArea() > 100)
            {
                areas.Add(tempArea);
            }

            tempArea = (Area)area.Clone();
            tempArea.Subtract(bigRight);
            if (tempArea.CalculateArea() > 100)
            {
                areas.Add(tempArea);
            }

            // Pieces whose bounds center lies on the mouse side are moved to the front, so callers
            // treat areas[0] as the mouse-side piece.
            for (int i = 0; i < areas.Count; i++)
            {
                var relativeCCW = borderLine.RelativeCCW(areas[i].GetBounds().Center);
                if (borderSide == relativeCCW)
                {
                    var buf = areas[i];
                    areas.RemoveAt(i);
                    areas.Insert(0, buf);
                }
            }

            return areas;
        }

        private void calculate(TiledRegion tiledRegion, double borderThickness)
        {
        }
        /// <summary>
        /// Normalizes starting points of all tiled changed and created regions, and aligns the
        /// border's start with the largest changed tiled region.
        /// </summary>
        private void calculate(StraightBorder border)
        {
            // The largest region by Area wins; ties keep the first found.
            double maxArea = double.MinValue;
            TiledRegion maxAreaRegion = null;

            foreach (var cR in border.ChangedRegions)
            {
                var tiledRegion = cR.Region as TiledRegion;
                if (tiledRegion != null)
                {

                    tiledRegion.NormalizeStartingPoint();

                    double area = cR.Region.Area.CalculateArea();
                    if (area > maxArea)
                    {
                        maxArea = area;
                        maxAreaRegion = tiledRegion;
                    }

                }
            }

            double schemaX = border.TilingSchema.TileSize(border.JointSettings).Width;
            // Alignment happens only when the drawn line is longer than one tile width; for
            // example, a 25-long line with 30-wide tiles is not aligned.
            if (maxAreaRegion != null && BorderPlace.Line.Length > schemaX)
            {
                // The region's starting point is projected onto CenteredLine, falling back to the
                // drawn line when CenteredLine is null, so the border tiles line up with the
                // neighbor's grid.
                var startingPoint = (BorderPlace.CenteredLine ?? BorderPlace.Line).GetProjection(maxAreaRegion.StartingPoint);
                border.SetStartingPoint(startingPoint);
            }

            foreach (var createdRegion in border.CreatedRegions)
            {
                var addedTiledRegion = createdRegion as TiledRegion;
                if (addedTiledRegion != null)
                {
                    addedTiledRegion.NormalizeStartingPoint();

                }
            }
        }

        /// <summary>
        /// Replaces the target's decorations with clones of the source's decorations. Does nothing
        /// unless both regions are tiled.
        /// </summary>
        internal static void CopyDecorations(Region toRegion, Region fromRegion)
        {
            var neighborTiled = toRegion as TiledRegion;
            var neighborStandartTiled = fromRegion as TiledRegion;
            if (neighborTiled != null && neighborStandartTiled != null)
            {
                neighborTiled.DecorationMap.Clear();

                // For each source decoration whose tile center lies inside one of the target's
                // tiles, a point decoration gets ForcedTileRegionAngle set on the source item,
                // before the second loop clones it. Only the first matching tile counts.
                foreach (DecorationTile decoration in neighborStandartTiled.DecorationMap)
                {
                    double angle = decoration.TileRegion.Angle;
                    Point2D center = decoration.TileRegion.TileCenter;
                    foreach (TileRegion targetTile in neighborTiled.TileRegions)
                    {
                        if (targetTile.Area.Contains(center))
                        {
                            DecoTileAtPoint decoTileAtPoint = decoration as DecoTileAtPoint;
                            if (decoTileAtPoint == null)
                            {
                                break;
                            }
                            decoTileAtPoint.ForcedTileRegionAngle = angle - decoration.Angle;
                            break;
                        }
                    }
                }
                // Every source decoration is cloned, whether or not it matched a tile, and angle,
                // orientation, tile and flip mode are set again on the copy.
                foreach (DecorationTile item in neighborStandartTiled.DecorationMap)
                {
                    var convertedItem = item.Clone();
                    convertedItem.Angle = item.Angle;
                    convertedItem.Orientation = item.Orientation;
                    convertedItem.DecoTile = item.DecoTile;
                    convertedItem.FlipMode = item.FlipMode;
                    neighborTiled.DecorationMap.Add(convertedItem);
                }
            }
        }
        #endregion

        #region Do command
        /// <summary>
        /// Instance form using this command's place and mouse position, with no extra spacing.
        /// </summary>
        private void CollectShiftedRegions(StraightBorder border, out List<Tuple<Region, Vector2D>> intersectedBlocks,
            out List<Tuple<TiledRegion, Point2D>> intersectedTiles)
        {
            CollectShiftedRegions(border, BorderPlace, LocalMousePosition, 0, out intersectedBlocks, out intersectedTiles);
        }

        /// <summary>
        /// Makes room for a border by moving regions that overlap its area on the growth side.
        /// Original starting points and moves are collected in the two out lists, so the caller's
        /// undo command can reverse them.
        /// </summary>
        internal static void CollectShiftedRegions(FreeBorderRegion fRegion, StraightBorderPlace borderPlace, Point2D mousePositionLocal,
            double space, out List<Tuple<Region, Vector2D>> intersectedBlocks,
            out List<Tuple<TiledRegion, Point2D>> intersectedTiles)
        {
            intersectedBlocks = new List<Tuple<Region, Vector2D>>();
            intersectedTiles = new List<Tuple<TiledRegion, Point2D>>();

            Vector2D v = GetGrowthDirection(borderPlace, mousePositionLocal);
            // The border height is the shift distance, with space added for non-centered borders.
            double d = fRegion.GetHeight();

            var rectangle2D = fRegion.Surface.MainRegion.Area.GetBounds();
            // Bounds diagonal of the main region, passed as the reach of the border area so that
            // area covers everything on the growth side.
            double radius = rectangle2D.Min.Distance(rectangle2D.Max);

            Line2D basePline = borderPlace.Line;
            Area area = BorderHelper.CreateBorderArea(fRegion, basePline, v, radius);

            Vector2D normal = basePline.GetNormal(false);
            foreach (Region rg in fRegion.Surface.MainRegion.RegionsInHiererhy)
            {
                // The border itself, its children, regions without a surface, the main region,
                // connection regions and children of any free border are never moved.
                if (rg.ParentRegion == fRegion || rg == fRegion || rg.Surface == null || rg is MainRegion
                    || rg is ConnectionRegion || rg.ParentRegion is FreeBorderRegion)
                    continue;

                var rBorder = rg as FreeBorderRegion;
                if (rBorder != null && rBorder.IsRegionBorder)
                    continue;

                // An edge border is moved only if it has a single profile and its first segment is
                // parallel to the border line, that is, its direction has almost zero dot product
                // with the normal.
                if (rBorder is EdgeBorder)
                {
                    if (((EdgeBorder)rBorder).GetProfiles().Count > 1)
                    {
                        continue;
                    }
                    Line2DCollection linesInRg = ShapeTools.CreateLinesFromShape(rBorder.BorderPath, AffineTransform.Empty, 1.0);
                    if (linesInRg.Count == 0 || Math.Abs(new Vector2D(linesInRg[0].GetP1(), linesInRg[0].GetP2()) * normal) > 1e-6)
                    {
                        continue;
                    }
                }

                Area rgSplArea = rg.Area.Clone();
                rgSplArea.Intersect(area);

                // Regions not overlapping the border area are left in place.
                if (rgSplArea.CalculateArea() <= 0)
                    continue;

                if (rg.IsFillRegion)
                {
                    if (rg is TiledRegion asTiled)
                    {
                        // For a centered border, tiled fill regions shift half the height away
                        // from the line depending on their bounds center side; a height of 40
                        // moves them by 20. A center lying on the line leaves the start unchanged.
                        if (fRegion.CreatingType == BorderTools.CreatingTypes.CreateOnCenter)
                        {
                            intersectedTiles.Add(new Tuple<TiledRegion, Point2D>(asTiled, asTiled.StartingPoint));
                            var side = basePline.RelativeCCW(asTiled.Area.GetBounds().Center);
                            if (side == 1)
                            {
                                asTiled.StartingPoint += v * d / 2;
                            }
                            else if (side == -1)
                            {
                                asTiled.StartingPoint -= v * d / 2;
                            }
                        }
                        else
                        {
                            intersectedTiles.Add(new Tuple<TiledRegion, Point2D>(asTiled, asTiled.StartingPoint));
                            // For a one-sided border the tiling start moves the full height plus
                            // space along the growth direction.
                            asTiled.StartingPoint += v * (d + space);
                        }
                    }
                }
                else
                {
                    bool isCentered = fRegion.CreatingType == BorderTools.CreatingTypes.CreateOnCenter;
                    // Non-fill regions are delegated; the returned moves are appended to the same
                    // undo lists.
                    BorderHelper.CalculateRegionTranslations(basePline, isCentered, rg, v, d, space,
                        out var insertedBlocks, out var insertedTiles);
                    intersectedBlocks.AddRange(insertedBlocks);
                    intersectedTiles.AddRange(insertedTiles);
                }
            }
        }

        /// <summary>
        /// Ignores its argument and uses this command's place and mouse position.
        /// </summary>
        private Vector2D GetGrowthDirection(StraightBorder fRg)
        {
            return GetGrowthDirection(BorderPlace, LocalMousePosition);
        }

        /// <summary>
        /// Same rule as ComputeBorderArea: a unit vector from the line toward the mouse, or the
        /// line's normal for centered borders.
        /// </summary>
        private static Vector2D GetGrowthDirection(StraightBorderPlace borderPlace, Point2D mousePositionLocal)
        {
            Line2D l = (Line2D)borderPlace.Line.Copy();

            l.Enlarge(100000);
            Point2D p = l.GetProjection(mousePositionLocal);
            Vector2D v = mousePositionLocal - p;

            v.Normalize();

            if (borderPlace.IsCentered)
            {
                v = l.GetNormal(true);
            }

            return v;
        }
        #endregion

        #region Calc internal
        /// <summary>
        /// Returns visible regions on the region's surface, or on the given surface when the region
        /// has none, whose area lies within distance 1 of the region's full area, or its Area when
        /// FullArea is null.
        /// </summary>
        internal static List<Region> FindRegionsNearArea(Region region, Surface nonParentSurface = null)
        {
            Surface parentDSurface = region.Surface;
            if (parentDSurface == null)
            {
                parentDSurface = nonParentSurface;
            }
            Area rgArea = region.FullArea ?? region.Area;
            var regions = parentDSurface.MainRegion.RegionsInHiererhy.OfType<VisibleRegion>().Where(
                a => !(a is ConnectionRegion) && !(a.ParentRegion is FreeBorderRegion)).Cast<Region>().ToList();
            var res = new List<Region>();
            foreach (var item in regions)
            {
                // Candidates also need a surface and a GetMoveToQuantity of at most 1.
                if (item.Surface != null && item.Area.GetMoveToQuantity() <=1 && ShapeTools.GetDistanceBetweenShapes(item.Area, rgArea) < 1)
                {
                    res.Add(item);
                }
            }

            return res;
        }
        #endregion
    }
}
