/*
 * Gathers what the worktop tile calculations need from one region: its tiled or textured form, its
 * plane surface and face, an optional area with its bounds, optional 2D and 3D edge lines, and a
 * tile id. The tile id comes from the tiling schema's main tile, or failing that from the texture
 * tile id of an AdvancedCounterTopMural built on a textured region's surface. Transform and
 * OriginTransform are not set here; WorktopRegion sets both.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using System.Collections.Generic;

namespace Priteza.Framework.WorktopTileReuseCalculator
{
    public class BaseWorktopRegion
    {
        public BaseWorktopRegion(Region region, Area area, List<StreightLine3D> lines3D = null, Line2DCollection areaLines = null)
        {
            TiledRegion = region as TiledRegion;
            TexturedRegion = region as TexturedRegion;
            // region.Surface must be a PlaneSurface, otherwise Surface is null and reading Face on
            // the next line throws.
            Surface = region.Surface as PlaneSurface;
            Face = Surface.Face;
            Shape = area;
            // With a null area, as WorktopRegion passes, Bounds stays null until a subclass sets
            // it.
            if (area != null)
                Bounds = Shape.GetBounds();
            Lines3D = lines3D;
            AreaLines = areaLines;
            var tileid = TiledRegion?.TilingSchema?.MainTile?.TileID;
            if (tileid != null)
                TileId = tileid.Value;
            else
            {
                if (TexturedRegion != null)
                {
                    var mural = TexturedRegion.Surface?.Construction as AdvancedCounterTopMural;
                    if (mural != null)
                        if (mural.TextureTileID.HasValue)
                            TileId = mural.TextureTileID.Value;
                }
            }


        }
        public TiledRegion TiledRegion { get; }
        public TexturedRegion TexturedRegion { get; }
        public Area Shape { get; protected set; }
        /// <summary>
        /// Stays 0 when neither the tiling schema nor the mural yields an id.
        /// </summary>
        public uint TileId { get; private set; }
        public Rectangle2D Bounds { get; protected set; }
        public ConstructionFace Face { get; private set; }
        public PlaneSurface Surface { get; }
        public Line2DCollection AreaLines { get; private set; }
        public List<StreightLine3D> Lines3D { get; protected set; }
        /// <summary>
        /// The edges of the region on the floor plan (Lines3D seen from above); empty without Lines3D.
        /// </summary>
        public Segment2DCollection BoundingEdge
        {
            get
            {
                Segment2DCollection edge = new Segment2DCollection();
                if (Lines3D != null)
                    foreach (StreightLine3D line in Lines3D)
                        edge.Add(line.P1.ToPointXY(), line.P2.ToPointXY());
                return edge;
            }
        }
        public AffineTransform Transform { get; set; }
        public AffineTransform OriginTransform { get; set; }
    }
}
