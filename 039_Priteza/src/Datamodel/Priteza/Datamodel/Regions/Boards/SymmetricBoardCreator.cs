/*
 * Builds nested frame regions for a symmetric-edges wall board. Each section in
 * Wallboard.AllSections gets a ring of its thickness cut from the current area. The inner
 * rectangle left over becomes the area for the next section, so the sections nest from the outside
 * in. The first fill section becomes WBRegion.FillRegion and every other region is cosmetic. The
 * loop stops once the inner area is empty, and a fill region is made from the board's fill section
 * if none was produced.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Regions.Boards
{
    using System;
    using System.Drawing;
    using global::Priteza.Datamodel.Architect.Edges;
    using global::Priteza.Datamodel.Materials;
    using global::Priteza.Datamodel.Regions;
    using global::Priteza.Datamodel.Regions.Borders;
    using global::Priteza.Datamodel.Tiles.Tiling;
    using global::Priteza.Datamodel.Tiling;
    using global::Priteza.Datamodel.Tiling.Boards;
    using global::Priteza.Geom2D;
    using global::Priteza.Geom2D.Shapes;
    using global::Priteza.Geom2D.Shapes.BorderTools;
    using Region = global::Priteza.Datamodel.Regions.Region;

    public sealed class SymmetricBoardCreator : IBoardCreator
    {
        public SymmetricBoardCreator(WallTileBoardRegion wbRegion)
        {
            this.WBRegion = wbRegion;
            this.Wallboard = wbRegion.WallTileBoard;
        }

        private WallTileBoardRegion WBRegion { get; set; }

        private WallTileBoard Wallboard { get; set; }

        public void CreateRegions()
        {
            Area area = this.WBRegion.FullArea ?? this.WBRegion.Area;

            // Only the first fill section becomes the fill region; any later fill section is added
            // to CosmeticRegions.
            bool fillAdded = false;
            foreach (WallTileBoardSection wbSection in this.Wallboard.AllSections)
            {
                wbSection.ClearSectionRegions();
                Area actArea;
                // The same area is passed as both the full and the current area, so maxThickness
                // is half its width either way.
                Region region = CreateRegion(wbSection, area, area, out actArea);
                wbSection.AddSectionRegion(region);

                if (!fillAdded && wbSection.HeightType == WBSectionHeightType.Fill)
                {
                    fillAdded = true;
                    this.WBRegion.FillRegion = region;
                }
                else
                {
                    this.WBRegion.CosmeticRegions.Add(region);
                }
                area = actArea;
                // The region whose ring used up the rest is still added before the loop stops.
                if (Wallboard.Orientation == WallBoardOrientation.SymmetricEdges && actArea.IsEmpty())
                    break;
            }

            // Fallback for when no section produced the fill region. It needs a surface for the
            // Reversed flag.
            if (this.WBRegion.FillRegion == null && this.Wallboard.FillSection != null && this.WBRegion.Surface != null)
            {
                this.WBRegion.FillRegion = this.Wallboard.FillSection.CreateRegion(this.WBRegion.WallTileBoard.Orientation, this.WBRegion.Surface.Reversed);
            }
        }

        /// <summary>
        /// Returns the ring for one section and, through remainingArea, the inner rectangle left
        /// for the next section.
        /// </summary>
        private Region CreateRegion(WallTileBoardSection section, Area regionFullArea, Area area, out Area remainingArea)
        {
            TilingSection tilingSection = section as TilingSection;
            var maxThickness = this.Wallboard.Orientation == WallBoardOrientation.SymmetricEdges ? area.GetBounds().Width / 2 : regionFullArea.GetBounds().Width / 2;
            var thickness = GetThickness(this.Wallboard, section, false, tilingSection?.TilingSchema, tilingSection?.JointSettings, maxThickness);

            // The clamp looks only at half the width. With a 1000 × 600 area, a thickness of 400
            // leaves an inner height of −200, which the degenerate check below catches for tiling
            // sections.
            if (thickness > maxThickness)
            {
                thickness = maxThickness;
            }
            // The inset starts from the bounding box, so from the second section on the remaining
            // area is a rectangle even if the original was not. area2nd is the actual area minus
            // that rectangle. For example, 1000 × 600 bounds and thickness 50 leave a 900 × 500
            // inner rectangle and a 50-wide ring.
            Rectangle2D rect = area.GetBounds().Clone();
            Area area2nd;
            if (this.Wallboard.Orientation == WallBoardOrientation.SymmetricEdges)
            {
                rect.X += thickness;
                rect.Y += thickness;
                rect.Width -= 2 * thickness;
                rect.Height -= 2 * thickness;
                remainingArea = new Area(rect);
                area2nd = area.Clone();
                area2nd.Subtract(remainingArea);
            }
            else
            {
                // Orientations other than SymmetricEdges throw.
                throw new NotImplementedException();
            }
            if (tilingSection != null)
            {
                // Fill sections, and rings with no positive inner rectangle, fall back to a plain
                // tiled region covering the whole ring.
                if (section.HeightType == WBSectionHeightType.Fill
                    || Math.Abs(rect.Width) < 0.00001 || Math.Abs(rect.Height) < 0.00001
                    || rect.Width < 0 || rect.Height < 0)
                {
                    return new TiledRegion(tilingSection.TilingSchema.Clone(), tilingSection.JointSettings.Clone())
                    {
                        FullArea = area2nd
                    };
                }
                GeneralPath shape = new GeneralPath(rect);
                CreatingTypes creatingType = CreatingTypes.Left;
                var mainSchema = (tilingSection.CornerSchema ?? tilingSection.TilingSchema).Clone();
                // The border follows the inner rectangle. The corner schema falls back to the
                // tiling schema, and each schema and joint object is cloned so the region owns its
                // copies.
                return new FreeBorderRegion(new BorderCreationParams(shape, tilingSection.CornerType, creatingType, true, false, false, tilingSection.JointSettings.Clone(), tilingSection.TilingSchema.Clone(), mainSchema))
                {
                    // Thickness comes from the section's own height, not from the clamped value
                    // used for the inset.
                    Thickness = section.GetHeight(0d, this.Wallboard.Orientation)
                };
            }
            // Edge sections become edge borders and any other non-tiling, non-material section
            // gets a plain red textured region. Only the tiled fallback and the material region
            // receive FullArea.
            if (!(section is MaterialSection materialSection))
            {
                if (section is EdgeSection edgeSection)
                {
                    GeneralPath shape = new GeneralPath(rect);
                    CreatingTypes creatingType = CreatingTypes.Left;
                    CornerTypes corner = CornerTypes.Non;
                    return new EdgeBorder(new BorderCreationParams(shape, corner, creatingType, true, true, false, null, null, null), new PlaneEdgeProfile(edgeSection.EdgeObject));
                }
                return new TexturedRegion(Color.Red);
            }
            // The material is copied, and the texture size is copied into a new SizeF, so edits to
            // the region do not reach the section.
            TexturedRegion texturedRegion = new TexturedRegion(new RegionMaterial(materialSection.Material.Copy()))
            {
                FullArea = area2nd
            };
            SizeF textureSize = materialSection.Material.TextureSize;
            texturedRegion.TextureSize = new SizeF(textureSize.Width, textureSize.Height);
            texturedRegion.UVTransform.Angle = materialSection.TextureAngle;
            return texturedRegion;
        }

        /// <summary>
        /// The board's fill section returns its shape's bounds, the width if horizontal and the
        /// height otherwise. For other sections: Tile multiplies a tile count by the tile's
        /// projected extent |along·cos| + |across·sin|. Wall is a fraction of maxThickness, Fill is
        /// maxThickness and Absolute is used as is. AbsoluteFitToTile rounds to whole tiles.
        /// Unlisted types give 0.
        /// </summary>
        public static double GetThickness(WallTileBoard board, WallTileBoardSection section, bool horizontal, TilingSchema schema, JointSettings js, double maxThickness)
        {
            if (board.FillSection == section)
            {
                var filRec = section.GetShape().GetBounds();
                return horizontal ? filRec.Width : filRec.Height;
            }

            var heightType = section.HeightType;
            var absoluteHeight = section.AbsoluteHeight;
            var thickness = 0.0;
            // A null joint setting makes both tile sizes NaN, and that NaN carries into the
            // tile-based results.
            double tileSizeWidth = schema == null || js == null ? double.NaN : schema.TileSize(js).Width;
            double tileSizeHeight = schema == null || js == null ? double.NaN : schema.TileSize(js).Height;
            switch (heightType)
            {
                case WBSectionHeightType.Tile:
                    {
                        double tileAngle = Math.Abs(schema.TileAngle);
                        double xSize = (horizontal ? tileSizeWidth : tileSizeHeight) * Math.Cos(tileAngle);
                        double ySize = (horizontal ? tileSizeHeight : tileSizeWidth) * Math.Sin(tileAngle);
                        // For example, with horizontal false, a tile 300 wide and 200 high at
                        // angle 0 gives an extent of 200, so AbsoluteHeight 2 gives 400.
                        thickness = absoluteHeight * (Math.Abs(xSize) + Math.Abs(ySize));
                        break;
                    }
                case WBSectionHeightType.Wall:
                    {
                        thickness = absoluteHeight * maxThickness;
                        break;
                    }
                case WBSectionHeightType.Fill:
                    {
                        thickness = maxThickness;
                        break;
                    }
                case WBSectionHeightType.Absolute:
                    {
                        thickness = absoluteHeight;
                        break;
                    }
                case WBSectionHeightType.AbsoluteFitToTile:
                    {
                        double tileAngle = Math.Abs(schema.TileAngle);
                        double xSize = (horizontal ? tileSizeWidth : tileSizeHeight) * Math.Cos(tileAngle);
                        double ySize = (horizontal ? tileSizeHeight : tileSizeWidth) * Math.Sin(tileAngle);
                        double extent = Math.Abs(xSize) + Math.Abs(ySize);
                        // Math.Round rounds halves to even. 450 / 200 = 2.25 gives 2 tiles (400),
                        // and 500 / 200 = 2.5 also gives 2.
                        int count = (int)Math.Round(absoluteHeight / extent);
                        thickness = extent * count;
                        break;
                    }
            }
            return thickness;
        }

        /// <summary>
        /// Returns FullArea or Area, and Area.Empty if both are null. Without a parent region or
        /// surface it returns a plain clone. Otherwise it returns a clone clipped to the main
        /// region's area without external joints.
        /// </summary>
        private Area GetRegionArea(WallBoardOrientation orientation)
        {
            Area area = this.WBRegion.FullArea ?? this.WBRegion.Area;
            if (area == null)
            {
                return Area.Empty;
            }
            Rectangle2D rect = area.GetBounds();

            if (this.WBRegion.ParentRegion == null || this.WBRegion.Surface == null)
            {
                return area.Clone();
            }
            Area bounds = this.WBRegion.Surface.MainRegion.GetAreaWithoutExternalJoints(this.WBRegion.JointSettings);
            Area area2 = area.Clone();
            area2.Intersect(bounds);
            return area2;
        }
    }
}
