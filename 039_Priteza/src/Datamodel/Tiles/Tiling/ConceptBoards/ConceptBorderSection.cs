/*
 * Lays a border band along an area's outline, using a border schema and a corner schema, as one
 * section of a concept board. The same thickness type and value serve both directions.
 * CreateRegion builds a FreeBorderRegion that grows inward for FromEdges boards and outward
 * otherwise. It then offsets the area by the region's own thickness, which gives the remaining
 * area for the next section. ChangeTile swaps the border tile that lies under a given point.
 */
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Datamodel.Tiles.Tiling.ConceptBoards
{
    public sealed class ConceptBorderSection : ConceptBoardSection
    {
        /// <summary>
        /// The one thickness pair is passed to the base as both the horizontal and the vertical
        /// thickness.
        /// </summary>
        public ConceptBorderSection(ConceptBoard board, TilingSchema borderSchema, TilingSchema cornerSchema, JointSettings js, WBSectionHeightType thicknessType, double thickness) 
            : base(board, thicknessType, thickness, thicknessType, thickness)
        {
            BorderSchema = borderSchema;
            CornerSchema = cornerSchema;
            JointSettings = js;
        }

        public TilingSchema BorderSchema { get; private set; }
        public TilingSchema CornerSchema { get; private set; }
        public JointSettings JointSettings { get; private set; }

        public override Region CreateRegion(Area regionFullArea, Area area, out Area remainingArea)
        {
            GeneralPath gp = new GeneralPath(area);

            var borderType = this.Board.Orientation == ConceptBoardOrientation.FromEdges
                               ? Geom2D.Shapes.BorderTools.CreatingTypes.ToTheInterior
                               : Geom2D.Shapes.BorderTools.CreatingTypes.ToTheExterior;

            var region = new FreeBorderRegion(
                            new BorderCreationParams(gp,
                                                     Geom2D.Shapes.BorderTools.CornerTypes.Non,
                                                     borderType,
                                                     true,
                                                     false,
                                                     false,
                                                     this.JointSettings,
                                                     this.BorderSchema,
                                                     this.CornerSchema),
                            true);

            // The offset uses the thickness the border region actually produced, not a value from
            // GetThickness.
            var thickness = region.Thickness;

            // The offset's sign follows the border direction: negative when the border grows
            // inward, positive when it grows outward.
            remainingArea = ShapeScaler.ScaleShapeProtected(area, this.Board.Orientation == ConceptBoardOrientation.FromEdges ? -thickness : thickness, false);

            return region;
        }

        /// <summary>
        /// Returns true on every path shown.
        /// </summary>
        public bool ChangeTile(Tile tile, Point2D point)
        {
            // A simple schema is changed in place whatever the point, since it holds a single
            // tile.
            if (BorderSchema is SimpleSchema)
            {
                BorderSchema.MainTile = tile;

                return true;
            }

            var existingTile = this.FindTile(point);

            // When no tile lies under the point, the border becomes a single-tile schema of the
            // new tile.
            if (existingTile == null)
            {
                this.BorderSchema = new SimpleSchema(tile);

                return true;
            }

            this.BorderSchema = ChangeTileInSchema(this.BorderSchema, tile, existingTile);

            return true;
        }
    }
}
