/*
 * A concept board section that carries only horizontal and vertical thickness settings, passed
 * unchanged to the base constructor; it cannot produce a region.
 */
using System;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling.ConceptBoards;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel
{
    namespace Priteza.Datamodel.Tiles.Tiling.ConceptBoards
    {
        public sealed class ConceptMaterialSection : ConceptBoardSection
        {
            public ConceptMaterialSection(ConceptBoard board, WBSectionHeightType thicknessTypeHorizontal,
                double horizontalThickness, WBSectionHeightType thicknessTypeVertical, double verticalThickness)
                : base(board, thicknessTypeHorizontal, horizontalThickness, thicknessTypeVertical, verticalThickness)
            {
            }

            /// <summary>
            /// Every call throws NotSupportedException, so callers must not ask this section for a
            /// region.
            /// </summary>
            public override Region CreateRegion(Area regionFullArea, Area area, out Area remainingArea)
            {
                throw new NotSupportedException();
            }
        }
    }
}
