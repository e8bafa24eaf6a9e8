/*
 * Immutable description of one drop target on a wall tile board. It holds the action, the section
 * it applies to (null for insertion below the first section), the shape DetectDragLine measures
 * against and the shape to display.
 */
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling
{
    public class DragSectionLine
    {
        public DragSectionLine(DragSectionType dragType, WallTileBoardSection section,
            Shape searchShape, Shape displayShape)
        {
            Section = section;
            DragType = dragType;
            SearchShape = searchShape;
            DisplayShape = displayShape;
        }

        public WallTileBoardSection Section { get; private set; }
        public DragSectionType DragType { get; private set; }
        public Shape SearchShape { get; private set; }
        public Shape DisplayShape { get; private set; }
    }
}
