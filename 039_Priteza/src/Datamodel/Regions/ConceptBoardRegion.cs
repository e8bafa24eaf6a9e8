/*
 * Builds a concept board's section regions in order and routes tile drops to the section under the
 * pointer. CreateRegions walks Board.Sections, and each section carves its region from the current
 * area and hands back the bounds used by the next one. ProcessTileDrag finds the first section
 * whose regions contain the point and forwards the tile to it according to the section's type.
 */
using System;
using System.Linq;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.ConceptBoards;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling.ConceptBoards;

namespace Priteza.Datamodel.Regions
{
    public sealed class ConceptBoardRegion: BoardRegion<ConceptBoard>
    {
        public ConceptBoardRegion(ConceptBoard board, JointSettings jointSettings)
            : base(board, jointSettings)
        {
        }

        protected override void CreateRegions()
        {
            // Cleared again here because CreateRegionsForced calls this directly, without going
            // through the parent-change handler.
            CosmeticRegions.Clear();
            FillRegion = null;
            var fullArea = FullArea ?? Area;
            var region = GetRegionArea(Board.Orientation);
            foreach (var section in Board.Sections)
            {
                section.ClearSectionRegions();
                Area bounds;
                var sectionRegion = section.CreateRegion(fullArea, region, out bounds);
                section.AddSectionRegion(sectionRegion);
                // A section filled in either direction becomes FillRegion. If several are, the
                // last one in Sections order wins, and all other sections go to CosmeticRegions.
                if (section.ThicknessTypeHorizontal == WBSectionHeightType.Fill ||
                    section.ThicknessTypeVertical == WBSectionHeightType.Fill)
                    FillRegion = sectionRegion;
                else
                    CosmeticRegions.Add(sectionRegion);
                region = bounds;
                // With FromCenter orientation the loop stops as soon as a section leaves no
                // bounds, so later sections are neither cleared nor rebuilt.
                if (Board.Orientation == ConceptBoardOrientation.FromCenter
                    && region.IsEmpty())
                    break;
            }
        }

        public void CreateRegionsForced()
        {
            CreateRegions();
        }

        public bool ProcessTileDrag(Tile tile, Point2D point)
        {
            var section = GetSectionUnderPoint(point);
            if (section == null)
                return false;

            var cons = section as ConceptTilingSection;
            if (cons != null)
                return cons.ChangeTile(tile, point);

            var border = section as ConceptBorderSection;
            if (border != null)
                return border.ChangeTile(tile, point);

            var material = section as ConceptMaterialSection;
            if (material != null)
                throw new NotImplementedException();

            return false;
        }

        private ConceptBoardSection GetSectionUnderPoint(Point2D point)
        {
            // Overlapping sections resolve to the earliest one in Sections; a point outside every
            // region yields null.
            return Board.Sections.FirstOrDefault(section => section.SectionRegions.Any(region=>region.Area.Contains(point)));
        }
    }
}
