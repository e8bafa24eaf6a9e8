/*
 * Works out what the user is pointing at on the walls of a room and what a drop there would do on
 * a wall tile board. FindRegion locates the visible region under a 3D point on a surface picked
 * out by its area. ReplaceRegions swaps one region for another, both in the region tree and in the
 * board section that holds it. GetWallboardSectionLines gathers DragSectionLine targets for the
 * board's sections through GetSectionDragLines and the private helpers, and DetectDragLine then
 * picks the target nearest a 2D point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Tiles.Tiling
{
    public static class BoardsHelper
    {
        /// <summary>
        /// Factor passed to Line2D.Enlarge for every horizontal drag line built here.
        /// </summary>
        private const double m_lineEnlargeCoeff = 10000;



        #region Public Static Methods

        public static Region FindRegion(Room room, Point3D point, double surfaceAreaValue)
        {
            Region find = null;

            foreach (Surface surface in room.AllSurfaces)
            {
                // The surface's main-region area, within 1.0 of surfaceAreaValue, is what selects
                // candidate surfaces.
                if (Math.Abs(surface.MainRegion.FullArea.CalculateArea() - surfaceAreaValue) > 1.0)
                    continue;

                Point2D point2D = surface.Project(point);
                // Projecting onto the surface and back must land within squared distance 1.0 of
                // point; otherwise the point is treated as off this surface.
                if (surface.TransformTo3D(point2D).DistanceSqr(point) > 1.0)
                    continue;

                // Connection regions are hidden during the search and shown again only when a
                // region is found on that surface; on a surface with no match they remain hidden.
                foreach (ConnectionRegion cnRegion in surface.MainRegion.RegionsInHiererhy.OfType<ConnectionRegion>())
                    cnRegion.IsHidden = true;

                // The first visible region in hierarchy order whose area contains the projected
                // point wins.
                find = surface.MainRegion.RegionsInHiererhy.OfType<VisibleRegion>()
                    .FirstOrDefault(r => r.Area.Contains(point2D));
                if (find != null)
                {
                    foreach (ConnectionRegion cnRegion in surface.MainRegion.RegionsInHiererhy.OfType<ConnectionRegion>())
                        cnRegion.IsHidden = false;
                    break;
                }
            }

            return find;
        }

        public static void ReplaceRegions(Region regionToReplace, Region newRegion)
        {
            // Looked up before any rewiring, while regionToReplace is still linked to its parents;
            // it may be the board region itself.
            WallTileBoardRegion boardRegion = regionToReplace.GetParentOfType<WallTileBoardRegion>()
                ?? regionToReplace as WallTileBoardRegion;

            ContainerRegion parent = regionToReplace.ParentRegion;
            if (regionToReplace.IsFillRegion)
            {
                // A fill region is replaced by assigning the parent's FillRegion; a parent that is
                // not a FilledRegion is left unchanged.
                if (parent is FilledRegion filled)
                    filled.FillRegion = newRegion;
            }
            else if (parent != null)
            {
                int index = parent.CosmeticRegions.IndexOf(regionToReplace);
                if (index >= 0)
                {
                    // The new cosmetic region takes over the old full area and the same index, so
                    // cosmetic order is kept.
                    newRegion.FullArea = regionToReplace.FullArea;
                    parent.CosmeticRegions.RemoveAt(index);
                    parent.CosmeticRegions.Insert(index, newRegion);
                }
            }

            if (boardRegion != null)
            {
                // Only the first section that holds regionToReplace is changed; the loop returns
                // at the start of the next section.
                bool isReplaced = false;
                foreach (WallTileBoardSection section in boardRegion.WallTileBoard.AllSections)
                {
                    if (isReplaced)
                        return;

                    foreach (Region container in section.SectionRegions)
                    {
                        // The object casts force a reference comparison, so an overloaded equality
                        // operator cannot match a different region.
                        if ((object)container == (object)regionToReplace)
                        {
                            // The inner loop breaks right after editing SectionRegions, so
                            // enumeration does not continue over the changed list.
                            int index = section.SectionRegions.IndexOf(regionToReplace);
                            section.SectionRegions.Remove(regionToReplace);
                            section.SectionRegions.Insert(index, newRegion);
                            isReplaced = true;
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Drag targets for every board section except skipSection (matched by reference), in board
        /// section order.
        /// </summary>
        public static List<DragSectionLine> GetWallboardSectionLines(WallTileBoard board, WallTileBoardSection skipSection, bool addReplacementOfTiles)
        {
            List<DragSectionLine> boardLines = new List<DragSectionLine>();
            foreach (WallTileBoardSection section in board.AllSections)
            {
                if (skipSection != null && (object)section == (object)skipSection)
                    continue;

                boardLines.AddRange(GetSectionDragLines(section, board, addReplacementOfTiles));
            }

            return boardLines;
        }


        /// <summary>
        /// Picks the target whose SearchShape is nearest point; on equal distance the earlier one
        /// wins, so list order sets priority.
        /// </summary>
        public static DragSectionLine DetectDragLine(Point2D point, List<DragSectionLine> sectionLines)
        {
            double dist = double.MaxValue;
            DragSectionLine findLine = null;
            foreach (DragSectionLine sectionLine in sectionLines)
            {
                double curDist = ShapeTools.CalculateDistance(sectionLine.SearchShape, point, out _);
                if (curDist < dist)
                {
                    dist = curDist;
                    findLine = sectionLine;
                }
            }
            if (findLine != null)
                return findLine;

            // Reached only when no distance fell below double.MaxValue, which includes an empty
            // list, where the result is null.
            return sectionLines.FirstOrDefault(dragLine => dragLine.SearchShape.Contains(point));
        }

        #region Private Helpers

        /// <summary>
        /// The fill section gets, in order: AddNewTile on the band from MinY covering a third of
        /// the height, then grid or centre replacement lines, then AddTopSection on the top third.
        /// For example, bounds 300 high give two 100-high bands. Other sections get their tiling
        /// lines plus an InsertBetweenSection on the top edge, and the board's first section also
        /// gets one on its bottom edge.
        /// </summary>
        public static List<DragSectionLine> GetSectionDragLines(WallTileBoardSection section, WallTileBoard board, bool addReplacementOfTiles)
        {
            List<DragSectionLine> lines = new List<DragSectionLine>();

            bool isFilling = (object)board.FillSection == (object)section;

            Rectangle2D rectLine = section.GetBounds();
            // Bottom and top edges of the section bounds, enlarged and then used as both search
            // and display shapes.
            Line2D lineBottom = new Line2D(rectLine.MinX, rectLine.MinY, rectLine.MaxX, rectLine.MinY);
            lineBottom.Enlarge(m_lineEnlargeCoeff);
            Line2D lineTop = new Line2D(rectLine.MinX, rectLine.MaxY, rectLine.MaxX, rectLine.MaxY);
            lineTop.Enlarge(m_lineEnlargeCoeff);

            if (isFilling)
            {
                Rectangle2D bounds = (Rectangle2D)section.GetShape().GetBounds();
                var middleRect = new Rectangle2D(bounds.MinX, bounds.MinY,
                    bounds.Width, bounds.Height / 3);
                var upperRect = new Rectangle2D(bounds.MinX, bounds.MaxY - (bounds.Height / 3),
                    bounds.Width, bounds.Height / 3);

                lines.Add(new DragSectionLine(DragSectionType.AddNewTile, section, middleRect, lineBottom));

                if (section is TilingSection tSection)
                    lines.AddRange(GetTilingSectionDragLines(tSection, addReplacementOfTiles));
                else if (addReplacementOfTiles)
                    lines.Add(GetSectionCenterReplacementLine(section));

                lines.Add(new DragSectionLine(DragSectionType.AddTopSection, section, upperRect, lineTop));
            }
            else
            {
                if (board.Sections.Count > 0 && (object)board.Sections[0] == (object)section)
                    lines.Add(new DragSectionLine(DragSectionType.InsertBetweenSection, null, lineBottom, lineBottom));

                if (section is TilingSection)
                    lines.AddRange(GetTilingSectionDragLines((TilingSection)section, addReplacementOfTiles));

                lines.Add(new DragSectionLine(DragSectionType.InsertBetweenSection, section, lineTop, lineTop));
            }


            return lines;
        }

        /// <summary>
        /// Searched along the horizontal centre line of the section bounds and displayed as the
        /// whole section area.
        /// </summary>
        private static DragSectionLine GetSectionCenterReplacementLine(WallTileBoardSection section)
        {
            Shape sectionShape = new Area(section.GetShape());
            Rectangle2D bounds = sectionShape.GetBounds();
            Line2D centerLine = new Line2D(bounds.MinX, bounds.CenterY, bounds.MaxX, bounds.CenterY);
            return new DragSectionLine(DragSectionType.ChangeTiles, section, centerLine, sectionShape);
        }

        /// <summary>
        /// Variant for symmetric edges that uses rectangles instead of lines; the fill section
        /// becomes one AddNewTile target covering its whole shape.
        /// </summary>
        public static List<DragSectionLine> GetSymmetricSectionDragLines(WallTileBoardSection section, WallTileBoard board, bool addReplacementOfTiles)
        {
            List<DragSectionLine> lines = new List<DragSectionLine>();

            bool isFilling = (object)board.FillSection == (object)section;

            Rectangle2D rectLine = section.GetBounds();

            if (isFilling)
            {
                Shape sectionShape = section.GetShape();
                lines.Add(new DragSectionLine(DragSectionType.AddNewTile, section, sectionShape, sectionShape));
            }
            else
            {
                if (board.Sections.Count > 0 && (object)board.Sections[0] == (object)section)
                    lines.Add(new DragSectionLine(DragSectionType.InsertBetweenSection, null, rectLine, rectLine));

                // The height is requested with a wall height of 0, and the replace and insert
                // rectangles are rectLine reduced by half of it and by all of it.
                double sectionHeight = section.GetHeight(0d, WallBoardOrientation.SymmetricEdges);
                Rectangle2D replaceRect = rectLine.Reduce(sectionHeight / 2);
                if (addReplacementOfTiles)
                    lines.Add(new DragSectionLine(DragSectionType.ChangeTiles, section, replaceRect, section.GetShape()));

                Rectangle2D upperRectangle = rectLine.Reduce(sectionHeight);
                lines.Add(new DragSectionLine(DragSectionType.InsertBetweenSection, section, upperRectangle, upperRectangle));
            }

            return lines;
        }


        /// <summary>
        /// Horizontal grid lines of a SimpleSchema tiling, where a new row can be inserted; any
        /// other schema yields none.
        /// </summary>
        private static IEnumerable<Line2D> GetTiledRegionGridLines(TiledRegion tRegion)
        {
            //  If the schema is not a simple schema the tile set section 
            //  cannot be inserted or as will not contain a rectangular grid.

            if (tRegion.TilingSchema is SimpleSchema == false)
            {
                return new Line2DCollection();
            }

            TiledRegionSnapObjects snapObj = TileTools.GetTiledRegionSnapObjects(
                tRegion, new AffineTransform(), false, true, false, true);

            Line2DCollection boundLines = GetRegionBoundLines(tRegion);
            Line2DCollection lines = new Line2DCollection();

            foreach (Line2D tLine in snapObj.Lines)
            {
                // Vertical lines and lines already collected are skipped.
                if (tLine.IsHorizontal() == false
                    || lines.Contains(tLine))
                    continue;

                bool isOnBound = false;
                foreach (Line2D line in boundLines)
                {
                    if (ShapeTools.AreLinesParallel(tLine, line) == false)
                        continue;

                    // A line within 30 of a parallel boundary line is dropped as lying on the
                    // region edge. For example, with the bottom boundary at y = 0, a grid line at
                    // y = 20 is dropped and one at y = 200 is kept.
                    if (ShapeTools.GetDistanceBetweenParallelLines(tLine, line) < 30)
                    {
                        isOnBound = true;
                        break;
                    }
                }

                if (isOnBound == false)
                    lines.Add(tLine);
            }

            return lines;
        }

        private static List<DragSectionLine> GetTilingSectionDragLines(TilingSection tilingSection, bool addReplacementOfTiles)
        {
            Line2DCollection tileLines = new Line2DCollection();
            Line2DCollection centerLines = new Line2DCollection();

            foreach (TiledRegion tRegion in tilingSection.SectionRegions.OfType<global::Priteza.Datamodel.Regions.TiledRegion>())
            {
                tileLines.AddRange(GetTiledRegionGridLines(tRegion));
                centerLines.AddRange(GetTiledRegionCenterGridLines(tRegion));
            }

            List<DragSectionLine> sectionLines = new List<DragSectionLine>();

            foreach (Line2D line in tileLines)
            {
                // Each grid line is copied and the copy enlarged, then used as both search and
                // display shape of an InsertBetweenTiles target.
                Line2D dragLine = (Line2D)line.Copy();
                dragLine.Enlarge(m_lineEnlargeCoeff);
                sectionLines.Add(new DragSectionLine(DragSectionType.InsertBetweenTiles, tilingSection, dragLine, dragLine));
            }

            if (addReplacementOfTiles)
            {
                foreach (Line2D line in centerLines)
                {
                    Line2D dragLine = (Line2D)line.Copy();
                    dragLine.Enlarge(m_lineEnlargeCoeff);
                    // Centre lines become ChangeTiles targets displayed as the whole section
                    // shape.
                    sectionLines.Add(new DragSectionLine(DragSectionType.ChangeTiles, tilingSection, dragLine, tilingSection.GetShape()));
                }
            }

            return sectionLines;
        }

        private static Line2DCollection GetRegionBoundLines(TiledRegion tRegion)
        {
            return ShapeTools.CreateLinesFromShape(tRegion.Area, null, 5);
        }

        private static IEnumerable<Line2D> GetTiledRegionCenterGridLines(TiledRegion tRegion)
        {
            // Same SimpleSchema condition as GetTiledRegionGridLines.
            if (tRegion.TilingSchema is SimpleSchema == false)
                return new Line2DCollection();

            return TileTools.GetTiledRegionGridCenterLines(tRegion);
        }
        #endregion Private Helpers

        #endregion
    }
}
