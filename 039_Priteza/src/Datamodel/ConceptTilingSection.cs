/*
 * A concept board section that tiles a band of a board with its own tiling schema and joint
 * settings. CreateRegion derives horizontal and vertical thicknesses from the schema. It then cuts
 * either an inset frame (FromEdges) or an enlarged ring (FromCenter) out of the given area. It
 * returns a TiledRegion with copied schema and joints, whose starting point is moved to the top
 * left. ChangeTile swaps a tile in the schema, and IsFillSection reports whether the section is
 * last on its board.
 */
using System;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.ConceptBoards;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel
{
    namespace Priteza.Datamodel.Tiles.Tiling.ConceptBoards
    {
        public class ConceptTilingSection : ConceptBoardSection
        {
            public ConceptTilingSection(ConceptBoard board, TilingSchema schema, JointSettings js,
                WBSectionHeightType horizontalType, double horizontalThickness,
                WBSectionHeightType verticalType, double verticalThickness)
                : base(board, horizontalType, horizontalThickness, verticalType, verticalThickness)
            {
                Schema = schema;
                JointSettings = js;

            }

            public TilingSchema Schema { get; private set; }

            public JointSettings JointSettings { get; private set; }

            public override Region CreateRegion(Area regionFullArea, Area area, out Area remainingArea)
            {
                // Boards from the edges (the older Vertical) base the thickness on half the given
                // area's width; boards from the center use half the full region's width.
                double width = Board.Orientation == ConceptBoardOrientation.FromEdges ? area.GetBounds().Width / 2 : regionFullArea.GetBounds().Width/2;
                // Both thicknesses are derived from the same half width, together with this
                // section's schema and joints.
                double horizontalThickness = GetThickness(true, Schema, JointSettings, width);
                double verticalThickness = GetThickness(false, Schema, JointSettings, width);

                Rectangle2D remainingAreaBounds = area.GetBounds().Clone();
                Area resultArea;

                // Example: bounds (0,0,100,60) with horizontal 10 and vertical 5 give the inner
                // rectangle (10,5,80,50). The result is the area minus that rectangle, and
                // remainingArea is the rectangle itself.
                if (Board.Orientation == ConceptBoardOrientation.FromEdges)
                {
                    // From the edges: a frame inset from the area by the thicknesses on every side;
                    // the inner rectangle is what remains.
                    remainingAreaBounds.X += horizontalThickness;
                    remainingAreaBounds.Y += verticalThickness;
                    remainingAreaBounds.Width -= (2 * horizontalThickness);
                    remainingAreaBounds.Height -= (2 * verticalThickness);
                    remainingArea = new Area(remainingAreaBounds);

                    resultArea = area.Clone();
                    resultArea.Subtract(remainingArea);
                }
                else if (Board.Orientation == ConceptBoardOrientation.FromCenter)
                {
                    // The bounds grow by half a thickness on each side, e.g. (0,0,100,60) with 10
                    // and 5 becomes (-5,-2.5,110,65). The given area is cut out only when its size
                    // exceeds 1.0, so a tiny or empty area yields a solid rectangle. remainingArea
                    // is a separate copy of the result itself, not of its inside.
                    remainingAreaBounds.X -= horizontalThickness / 2;
                    remainingAreaBounds.Y -= verticalThickness / 2;
                    remainingAreaBounds.Width += horizontalThickness;
                    remainingAreaBounds.Height += verticalThickness;
                    resultArea = new Area(remainingAreaBounds);
                    if (area.CalculateArea() > 1.0)
                    {
                        resultArea.Subtract(area);
                    }
                    remainingArea = resultArea.Clone();
                }
                else
                    throw new NotSupportedException();

                // Schema and joint settings are cloned, so later changes to this section do not
                // alter the produced region.
                TiledRegion tRegion = new TiledRegion(Schema.Clone(), JointSettings.Clone()) { FullArea = resultArea };
                SetStartingPoint(tRegion);
                return tRegion;
            }

            private void SetStartingPoint(TiledRegion tRegion)
            {
                // FullArea is preferred, and Area is used only when FullArea is null. A top edge
                // below 0.001, including any negative value, passes true as the flag to
                // MoveStartingPoint.
                Area whole = tRegion.FullArea ?? tRegion.Area;
                bool isTopLeft = whole.GetBounds().MinY < 0.001;

                tRegion.MoveStartingPoint(TiledRegion.StartingPointPosition.TopLeft, whole, isTopLeft);
            }

            /// <summary>
            /// A point that hits no tile replaces the whole schema with a SimpleSchema of the new
            /// tile; otherwise only the found tile is swapped. Both paths return true.
            /// </summary>
            public bool ChangeTile(Tile tile, Point2D point)
            {
                Tile old = FindTile(point);

                if (old == null)
                {
                    Schema = new SimpleSchema(tile);
                    return true;
                }

                Schema = ChangeTileInSchema(Schema, tile, old);

                return true;
            }

            public bool IsFillSection()
            {
                // The section counts as the fill section when it is the last entry in
                // Board.Sections.
                return (Board.Sections.IndexOf(this) == Board.Sections.Count - 1);
            }
        }
    }
}
