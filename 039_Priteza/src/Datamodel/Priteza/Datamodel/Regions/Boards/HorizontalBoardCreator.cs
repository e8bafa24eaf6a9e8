/*
 * Cuts a wall tile board region into stacked strips and creates a section region for each strip.
 * CreateRegions reads the surface bounds and the joint shift, then walks Wallboard.AllSections in
 * order. CalculateSectionAreas advances a shared position by ref, so each section starts where the
 * previous one ended. Top sections grow down from the upper edge through a separate running
 * offset. The joint shift is added once to the first top section and once to the first other
 * section, guarded by two flags that CreateRegions resets. AddSection then files each region as
 * fill or cosmetic and runs the section fixup.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Regions.Boards
{
    using System;
    using System.Collections.Generic;
    using global::Priteza.Datamodel.Architect;
    using global::Priteza.Datamodel.Architect.Apertures;
    using global::Priteza.Datamodel.Architect.Edges;
    using global::Priteza.Datamodel.Regions;
    using global::Priteza.Datamodel.Regions.Borders;
    using global::Priteza.Datamodel.Tiles.Tiling;
    using global::Priteza.Datamodel.Tiling;
    using global::Priteza.Datamodel.Tiling.Boards;
    using global::Priteza.Geom2D;
    using global::Priteza.Geom2D.Shapes;
    using global::Priteza.Geom2D.Shapes.BorderTools;
    using global::Priteza.Geom3D;

    internal sealed class HorizontalBoardCreator : IBoardCreator
    {
        private WallTileBoardRegion WBRegion { get; set; }
        private WallTileBoard Wallboard { get; set; }
        /// <summary>
        /// Set once the joint shift has been added to the first non-top section.
        /// </summary>
        private bool m_heightAdded;
        /// <summary>
        /// Set once the joint shift has been added to the first top section.
        /// </summary>
        private bool m_heightTopAdded;

        public HorizontalBoardCreator(WallTileBoardRegion wbRegion)
        {
            this.WBRegion = wbRegion;
            this.Wallboard = wbRegion.WallTileBoard;
        }

        public void CreateRegions()
        {
            var bounds = this.GetSurfaceBounds(out var pos);
            double shape;
            double w;
            // pos holds the joint shift, not a coordinate. shape receives the start coordinate
            // (CenterX for vertical boards, MinY otherwise) and w receives the wall size.
            this.GetInitialParameters(bounds, out shape, out w);
            // Both flags must be reset here, otherwise a second run would never add the joint
            // shift.
            this.m_heightAdded = false;
            this.m_heightTopAdded = false;
            var sectionHeightTopPosition = 0.0;
            foreach (WallTileBoardSection wallTileBoardSection in Wallboard.AllSections)
            {
                // Unavailable sections keep their current regions and do not advance the position.
                if (wallTileBoardSection.IsUnavailable) continue;
                wallTileBoardSection.ClearSectionRegions();
                foreach (var area in this.CalculateSectionAreas(wallTileBoardSection, w, pos, ref shape, ref sectionHeightTopPosition))
                {
                    // All strips were computed before this loop, so the position has already moved
                    // past a strip even when no region is created for it.
                    var region = wallTileBoardSection.CreateRegion(this.Wallboard.Orientation, this.WBRegion.Surface?.Reversed ?? false);
                    if (region != null)
                    {
                        wallTileBoardSection.AddSectionRegion(region);
                        region.FullArea = area;
                        this.AddSection(wallTileBoardSection);
                        // Fill sections without a custom starting point (NaN) get their tiling
                        // origin realigned to the strip.
                        if (wallTileBoardSection.HeightType == WBSectionHeightType.Fill)
                            if (wallTileBoardSection.CustomStartingPoint.IsNaN())
                                CorrectFillRegionStartingPoint(wallTileBoardSection as TilingSection, area, region);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the strip or strips for one section and advances position (other sections) or
        /// positionTop (top sections) by the section size, so the caller's running values carry
        /// into the next section. initialHeight is the joint shift from GetSurfaceBounds.
        /// </summary>
        private IEnumerable<Area> CalculateSectionAreas(

            WallTileBoardSection section,
            double wallHeight,
            double initialHeight,
            ref double position,
            ref double positionTop)
        {
            bool isTopSection = this.IsTopSection(section);
            // Fill sections start from the whole wall size; the others ask the section for their
            // size relative to it.
            var height = section.HeightType == WBSectionHeightType.Fill
                ? wallHeight
                : section.GetHeight(wallHeight, this.Wallboard.Orientation);
            if (isTopSection)
            {
                if (!this.m_heightTopAdded)
                {
                    height += initialHeight;
                    this.m_heightTopAdded = true;
                }
            }
            else if (!this.m_heightAdded)
            {
                height += initialHeight;
                this.m_heightAdded = true;
            }
            height = this.CorrectSectionSizeForRoofs(section, position, height);
            double initialBoardHeight;
            var bounds = this.GetSurfaceBounds(out initialBoardHeight);
            // A non-top fill section only takes what earlier sections left. For example, wall size
            // 2500, start MinY 0 and position already at 300 give 2500 − 300 = 2200.
            if (!isTopSection && section.HeightType == WBSectionHeightType.Fill)
                height -= position - (this.Wallboard.Orientation == WallBoardOrientation.Vertical ? bounds.CenterX : bounds.MinY);
            if (this.Wallboard.Orientation == WallBoardOrientation.Vertical)
            {
                // The strip is padded by 100000 below MinY and beyond MinY + wallHeight, so only
                // its horizontal place and width matter.
                var rect1 = new Rectangle2D(position, bounds.MinY - 100000.0, height, wallHeight + 200000.0);
                var xShift = (position - bounds.CenterX);
                // rect2 is rect1 mirrored about CenterX. For example, CenterX 1000, position 1200
                // and height 100 give rect1 from 1200 to 1300 and rect2 from 1000 − 200 − 100 =
                // 700 to 800.
                var rect2 = new Rectangle2D(bounds.CenterX - xShift - height, bounds.MinY - 100000.0, height, wallHeight + 200000.0);
                position += height;
                Area area1 = new Area(rect1);
                Area area2 = new Area(rect2);
                Area total = new Area();
                total.Add(area1);
                total.Add(area2);
                // When the union has a single move-to, as for the first section starting at
                // CenterX where both strips meet at the centre line, one combined area is
                // returned. Otherwise the two strips stay separate.
                if (total.GetMoveToQuantity() == 1)
                    return new List<Area> { total };
                return new List<Area>
                {
                    new Area(rect1),
                    new Area(rect2)
                };
            }
            else
            {
                // Only vertical and horizontal boards are handled; any other orientation throws.
                if (this.Wallboard.Orientation != WallBoardOrientation.Horizontal)
                    throw new NotImplementedException("unknown orientation of wall board");
                Rectangle2D rect;
                if (isTopSection)
                {
                    // Top sections stack down from MaxY. For example, MaxY 2500, positionTop 0 and
                    // height 200 give a strip from 2300 to 2500, and the next top section starts
                    // below 2300.
                    rect = new Rectangle2D(bounds.MinX - 100000.0, bounds.MaxY - positionTop - height, bounds.Width + 200000.0, height);
                    positionTop += height;
                }
                else
                {
                    // Other sections stack up from the running position and are padded by 100000
                    // on the left and right.
                    rect = new Rectangle2D(bounds.MinX - 100000.0, position, bounds.Width + 200000.0, height);
                    position += height;
                }
                return new List<Area>()
                {
                    new Area(rect)
                };
            }
        }

        /// <summary>
        /// A fill region is taken only while WBRegion.FillRegion is still null. For other sections,
        /// each region still without a parent is added to CosmeticRegions. The fixup runs on every
        /// call, whatever the type.
        /// </summary>
        private void AddSection(WallTileBoardSection section)
        {
            if (section.HeightType == WBSectionHeightType.Fill)
            {
                if (this.WBRegion.FillRegion == null)
                    this.WBRegion.FillRegion = section.SectionRegions[0];
            }
            else
            {
                foreach (Region sectionRegion in section.SectionRegions)
                {
                    if (sectionRegion.ParentRegion == null)
                        this.WBRegion.CosmeticRegions.Add(sectionRegion);
                }
            }
            section.PerformFixup(this.WBRegion.WallTileBoard.Orientation);
        }

        /// <summary>
        /// position is CenterX for vertical boards, whose strips mirror around it, and MinY
        /// otherwise. wallSize is the bounds height for horizontal boards and half the width for
        /// vertical ones.
        /// </summary>
        private void GetInitialParameters(Rectangle2D bounds, out double position, out double wallSize)
        {
            var orientation = this.Wallboard.Orientation;
            double localY = bounds.MinY;
            // For a horizontal board inside a parent region on a surface, the lower-left corner is
            // transformed to 3D, so localY becomes its height (Z) rather than the 2D coordinate.
            if (orientation == WallBoardOrientation.Horizontal && this.WBRegion.ParentRegion != null && this.WBRegion.Surface != null)
            {
                Point2D p = new Point2D(bounds.MinX, bounds.MinY);
                localY = this.WBRegion.Surface.TransformTo3D(p).Z;
            }
            position = orientation == WallBoardOrientation.Vertical ? bounds.CenterX : bounds.MinY;
            wallSize = orientation == WallBoardOrientation.Horizontal ? bounds.Height : bounds.Width / 2.0;

            Surface c = this.WBRegion.Surface;
            if (c?.Room != null)
            {
                // For Wall Surface type, found that the global logic also works
                // However, for murals and APVs the logic needs to be:
                // overall board height = upper Boundary of the room - MountingHeight
                if (c.Type == SurfaceType.MuralVertical || c.Type == SurfaceType.ApertureVertical)
                {
                    wallSize = c.Room.Level.Height - localY;
                }
            }

        }

        /// <summary>
        /// Returns the 2D bounds the strips are laid out in. Through initialShift it returns the
        /// outer joint of the surface's main region, or the wall joint for roof bevel
        /// constructions, or 0 without a surface.
        /// </summary>
        private Rectangle2D GetSurfaceBounds(out double initialShift)
        {
            double initial = 0.0;

            var surface = this.WBRegion.Surface;

            var wallJointSetting = this.WBRegion.JointSettings;
            if (surface != null)
            {
                initial = surface.MainRegion.GetOuterJoint(wallJointSetting);
                if (surface.Face.Construction is RoofBevel)
                {
                    initial = wallJointSetting.ToWallJoint;
                }
            }

            initialShift = initial;

            Rectangle2D rect2d;
            if (this.WBRegion.Surface?.Room != null)
            {
                rect2d = (this.WBRegion.ParentRegion.FullArea ?? this.WBRegion.ParentRegion.Area).GetBounds();

                var bottomPoint = surface.TransformTo3D(rect2d.Min);

                var heightToRoof = surface.Room.Floor.MountingHeight;
                // The bounds are stretched downward by the gap between their lowest 3D point and
                // the floor's mounting height, and MaxY is kept. For example, Y 0, height 2500,
                // bottom Z 150 and mounting 0 give Y −150 and height 2650. Math.Abs makes this
                // always an extension.
                var heightToCutBottomLine = Math.Abs(bottomPoint.Z - heightToRoof);
                rect2d.Y -= heightToCutBottomLine;
                rect2d.Height += heightToCutBottomLine; // Only adding
            }
            else
                rect2d = this.WBRegion.Area.GetBounds();

            // Wall faces under a roof bevel take the level height. Murals and aperture verticals
            // then use the level height minus their mounting height. These overrides change Height
            // only, not Y.
            if ((surface?.Face as WallFace)?.Wall.RoofBevel != null)
                rect2d.Height = surface.Room.Level.Height;
            if (surface?.Room != null)
            {
                if (surface.Type == SurfaceType.MuralVertical)
                {
                    rect2d.Height = surface.Room.Level.Height - surface.Construction.MountingHeight;
                }
                else if (surface.Type == SurfaceType.ApertureVertical)
                {
                    rect2d.Height = surface.Room.Level.Height - (surface.Construction as HalfAperture).Aperture.MountingHeight;
                }

            }

            return rect2d;

        }

        /// <summary>
        /// IndexOf matches by Equals, so the added ReferenceEquals check requires the first match
        /// to be this very instance.
        /// </summary>
        private bool IsTopSection(WallTileBoardSection section)
        {
            int index = this.Wallboard.TopSections.IndexOf(section);
            return index >= 0 && ReferenceEquals(this.Wallboard.TopSections[index], section);
        }

        /// <summary>
        /// Stretches a non-top, non-fill section on a roof bevel surface by 1 / cos(angle), with
        /// the angle in radians, and only for the part above area MinY. For example, position 0,
        /// size 300, MinY 200 and cos 0.5 give 200 + 100 / 0.5 = 400. A section starting above MinY
        /// is stretched whole.
        /// </summary>
        private double CorrectSectionSizeForRoofs(WallTileBoardSection section, double position, double sectionSize)
        {
            var surface = this.WBRegion.Surface;
            var area = this.WBRegion.Area;
            if (!this.IsTopSection(section) && (section.HeightType != WBSectionHeightType.Fill && surface != null) && surface.Type == SurfaceType.RoofBevel && position + sectionSize > area.GetBounds().MinY)
            {
                var alpha = surface.Construction.Angle;
                if (position > area.GetBounds().MinY)
                {
                    sectionSize /= Math.Cos(alpha);
                }
                else
                {
                    // first detecting the part of section that is under the roof bevel
                    var parSize = position + sectionSize - area.GetBounds().MinY;
                    // part of the section that is visible is subtracted from it
                    sectionSize -= parSize;
                    // the visible part is increased due to angle and is added to the full section size
                    sectionSize += parSize / Math.Cos(alpha);
                }
            }
            return sectionSize;
        }

        /// <summary>
        /// Does nothing unless the section is a TilingSection and the region a TiledRegion. A strip
        /// whose MinY is below 0.001 counts as on the floor. The starting point is first set for
        /// the full strip area and then corrected, in that order.
        /// </summary>
        private void CorrectFillRegionStartingPoint(TilingSection tSection, Area area, Region sectionRegion)
        {
            if (tSection == null)
            {
                return;
            }

            if (!(sectionRegion is TiledRegion tiledRegion))
                return;

            var startingPointPosition = tSection.GetStartingPointPosition();
            bool isSectionOnFloor = area.GetBounds().MinY < 0.001;
            tSection.SetTilingRegionStartingPointForFullArea(tiledRegion, tiledRegion.Area, area, isSectionOnFloor, startingPointPosition);
            tSection.CorrectRegionStartingPoint(tiledRegion, startingPointPosition, isSectionOnFloor);
        }
    }
}
