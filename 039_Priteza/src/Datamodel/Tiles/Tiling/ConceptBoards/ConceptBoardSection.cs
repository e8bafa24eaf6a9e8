/*
 * Provides the shared base for concept board sections. Each section stores a thickness value for
 * each direction, together with a WBSectionHeightType that says how to read that value.
 * GetThickness turns the pair into a length, using the tiling schema's tile size and angle where
 * needed. Subclasses implement CreateRegion to cut their region from an area and pass on the rest.
 * The regions they produce are kept in SectionRegions, which FindTile searches so that
 * ChangeTileInSchema can swap the tile found under a point.
 */
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Tiling;

namespace Priteza.Datamodel.Tiles.Tiling.ConceptBoards
{
    public abstract class ConceptBoardSection
    {
        private readonly List<Region> m_sectionRegions = new List<Region>();

        /// <summary>
        /// The board is kept so that subclasses can read its Orientation when they build regions.
        /// </summary>
        protected ConceptBoardSection(ConceptBoard board,
            WBSectionHeightType thicknessTypeHorizontal,
            double horizontalThickness,
            WBSectionHeightType thicknessTypeVertical,
            double verticalThickness)
        {
            this.ThicknessHorizontal = horizontalThickness;
            this.ThicknessTypeHorizontal = thicknessTypeHorizontal;
            this.ThicknessVertical = verticalThickness;
            this.ThicknessTypeVertical = thicknessTypeVertical;

            this.Board = board;
        }

        public ConceptBoard Board { get; private set; }

        public double ThicknessHorizontal { get; private set; }

        public WBSectionHeightType ThicknessTypeHorizontal { get; private set; }

        public double ThicknessVertical { get; private set; }

        public WBSectionHeightType ThicknessTypeVertical { get; private set; }
        /// <summary>
        /// Builds this section's region inside area. remainingArea receives what is left for the
        /// next section.
        /// </summary>
        public abstract Region CreateRegion(Area regionFullArea, Area area, out Area remainingArea);


        /// <summary>
        /// Returns 0 for any height type not handled below. Tile and AbsoluteFitToTile read
        /// schema.TileAngle, so they need a non-null schema. If js is null, the tile size is NaN
        /// and so is the result. Angles go straight into Math.Cos and Math.Sin, so they are in
        /// radians.
        /// </summary>
        protected double GetThickness(bool horizontal, TilingSchema schema, JointSettings js, double maxThickness)
        {
            WBSectionHeightType heightType = horizontal ? this.ThicknessTypeHorizontal : this.ThicknessTypeVertical;
            double height = horizontal ? this.ThicknessHorizontal : this.ThicknessVertical;

            double thickness = 0;

            var tileW = schema != null && js != null ? schema.TileSize(js).Width : double.NaN;
            var tileH = schema != null && js != null ? schema.TileSize(js).Height : double.NaN;

            switch (heightType)
            {
                case WBSectionHeightType.Tile:
                    {
                        double schemaAngle = Math.Abs(schema.TileAngle);

                        // The tile's extent across the section is the rotated tile's projection:
                        // one side times cos plus the other side times sin. The horizontal
                        // direction uses tile width for the cos term.
                        double interH = (horizontal ? tileW : tileH) * Math.Cos(schemaAngle);
                        double interW = (horizontal ? tileH : tileW) * Math.Sin(schemaAngle);

                        // height counts tiles here. Example: a 30x20 tile at angle 0, horizontal,
                        // with height 2 gives 2 * (30 + 0) = 60.
                        thickness = height * (Math.Abs(interH) + Math.Abs(interW));
                        break;
                    }

                case WBSectionHeightType.Absolute:
                    {
                        thickness = height;
                        break;
                    }

                case WBSectionHeightType.AbsoluteFitToTile:
                    {
                        double schemaAngle = Math.Abs(schema.TileAngle);

                        double interH = (horizontal ? tileW : tileH) * Math.Cos(schemaAngle);
                        double interW = (horizontal ? tileH : tileW) * Math.Sin(schemaAngle);

                        double singleTileTransformedSize = Math.Abs(interH) + Math.Abs(interW);

                        // Math.Round rounds halves to even. Example: height 70 with a 30 extent
                        // gives round(2.33) = 2, so the thickness is 60. Height 75 gives
                        // round(2.5) = 2 as well. A height under half a tile gives 0.
                        int tilesNo = (int)Math.Round(height / singleTileTransformedSize);

                        thickness = singleTileTransformedSize * tilesNo;

                        break;
                    }

                case WBSectionHeightType.Wall:
                    {
                        // Here height is a fraction of maxThickness. For example, 0.5 with
                        // maxThickness 80 gives 40.
                        thickness = height * maxThickness;
                        break;
                    }

                case WBSectionHeightType.Fill:
                    {
                        thickness = maxThickness;
                        break;
                    }
            }

            return thickness;
        }

        public List<Region> SectionRegions => this.m_sectionRegions;

        public void ClearSectionRegions()
        {
            this.SectionRegions.Clear();
        }
        /// <summary>
        /// Throws on null. A region already in the list, by Contains equality, is not added again.
        /// </summary>
        public void AddSectionRegion(Region region)
        {
            if (region == null)
            {
                throw new ArgumentNullException("region");
            }

            if (!this.SectionRegions.Contains(region))
            {
                this.SectionRegions.Add(region);
            }
        }
        /// <summary>
        /// Searches the tiled section regions in list order and returns the tile of the first tile
        /// region whose area contains the point, or null when none does.
        /// </summary>
        protected Tile FindTile(Point2D point)
        {
            return this.SectionRegions.OfType<TiledRegion>()
                .SelectMany(tRegion => tRegion.TileRegions, (tRegion, tileRegion) => new {tRegion, tileRegion})
                .Where(a => a.tileRegion.Area.Contains(point))
                .Select(a => a.tileRegion.Tile)
                .FirstOrDefault();
        }

        /// <summary>
        /// May change the given schema in place. The returned schema is the one the caller should
        /// keep.
        /// </summary>
        protected TilingSchema ChangeTileInSchema(TilingSchema schema, Tile newTile, Tile existingTile)
        {
            // When the schema uses only one tile, swapping its main tile keeps the layout.
            if (schema.GetUsedTiles().Count == 1)
            {
                schema.MainTile = newTile;
            }
            else if (Math.Abs(existingTile.Width - newTile.Width) < 1e-05
                     && Math.Abs(existingTile.Height - newTile.Height) < 1e-05)
            {
                // If the new tile is the same size within 1e-05, it takes the old tile's index so
                // the pattern order stays the same.
                var idx = schema.Tiles.IndexOf(existingTile);

                schema.Tiles.Remove(existingTile);
                schema.Tiles.Insert(idx, newTile);
            }
            else
            {
                // A tile of a different size cannot fit the existing pattern, so a plain
                // single-tile schema takes its place.
                return new SimpleSchema(newTile);
            }

            return schema;
        }

    }
}
