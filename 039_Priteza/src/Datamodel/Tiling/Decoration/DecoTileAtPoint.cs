/*
 * Places a decorative tile at a fixed 2D point: Apply swaps the tile of the tile region containing
 * that point, or of a nearby region found by a growing square search, and rebuilds that region's
 * UV transform for the decorative tile's size, flip and angle. The chosen region and the replaced
 * tile are kept in the DecorationTile base so the change can be undone. The location and an
 * optional forced region angle are serialized on top of the base entries.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiling.Decoration
{
    [Serializable]
    public class DecoTileAtPoint : DecorationTile
    {
        private Point2D m_location;

        public DecoTileAtPoint(Point2D point)
        {
            Location = point;
        }


        public Point2D Location
        {
            get => m_location;
            private set => m_location = value;
        }


        /// <summary>
        /// When set, replaces the region's angle in TransformTileRegion before the decoration's own
        /// Angle is added.
        /// </summary>
        public double? ForcedTileRegionAngle { get; set; }

        /// <summary>
        /// Stops at the first region containing the point, but a region that is incompatible or cut
        /// while cutting is not allowed leaves it unapplied. FindClosestTileRegion then runs only
        /// when no region was applied.
        /// </summary>
        internal override void Apply(TiledRegion region)
        {
            bool properTileRegionFound = false;
            foreach (TileRegion tileRegion in region.TileRegions)
            {
                if (tileRegion.Area.Contains(Location))
                {
                    // The test reduces to: incompatible size, or cutting not allowed and the
                    // region is cut.
                    if (!IsCompatible(tileRegion.Tile) || (!CanBeCut && (CanBeCut || tileRegion.IsCut())))
                        break;

                    SetTileRegion(tileRegion);
                    SetOriginTile(tileRegion.Tile);

                    // From here TileRegion is the region just chosen, so its tile is swapped for
                    // the decorative one.
                    TileRegion.Tile = DecoTile;
                    TransformTileRegion();

                    TileRegion.Material = null;

                    properTileRegionFound = true;
                    break;
                }
            }

            if (!properTileRegionFound)
                FindClosestTileRegion(region, properTileRegionFound);
        }

        private void TransformTileRegion()
        {
            double width = DecoTile.Width;
            double height = DecoTile.Height;

            // The old offsets are read before UVTransform is replaced and re-applied as the last
            // step.
            double offsetX = TileRegion.UVTransform.OffsetX;
            double offsetY = TileRegion.UVTransform.OffsetY;

            // Example: a grid angle of 10 and a schema tile angle of 5 give 25; with a region
            // angle of 135 the transform is rotated by 110.
            double fullGridAngle = 2 * TileRegion.TiledRegion.TileGridAngle +
                                   TileRegion.TiledRegion.TilingSchema.TileAngle;

            // Example: forced angle 90 and Angle 45 leave the region at 135; without a forced
            // angle, 45 is added to the current one.
            if (ForcedTileRegionAngle != null)
                TileRegion.Angle = ForcedTileRegionAngle.Value;

            TileRegion.Angle += Angle;

            // The new transform is sized to the decorative tile, then flipped, rotated and
            // translated in that order.
            TileRegion.UVTransform = AffineTransform.BuildUVTransform(new System.Drawing.SizeF(
                (float) width, (float) height));

            //-- flipping
            switch (FlipMode)
            {
                case 1: //flip x
                    TileRegion.UVTransform.Scale(-1, 1);
                    break;
                case 2: //flip y
                    TileRegion.UVTransform.Scale(1, -1);
                    break;
                case 3: //flip x, y
                    TileRegion.UVTransform.Scale(-1, -1);
                    break;
                case 0: //none
                    break;
            }


            TileRegion.UVTransform.Rotate(-fullGridAngle + TileRegion.Angle);
            TileRegion.UVTransform.Translate(offsetX, offsetY);
        }

        /// <summary>
        /// Searches squares centred on Location with half-sides 0.2, 0.4 and so on while below 5;
        /// the first intersecting region decides, and if it fails the size or cut test the search
        /// ends with no decoration.
        /// </summary>
        private void FindClosestTileRegion(TiledRegion region, bool properTileRegionFound)
        {
            const int maxOffsetDistance = 5;
            double offset = 0.2;

            while (offset < maxOffsetDistance)
            {
                var tmpRect = new Rectangle2D(Location.X - offset, Location.Y - offset, 2 * offset, 2 * offset);

                foreach (TileRegion tileRegion in region.TileRegions)
                {
                    if (tileRegion.Area.Intersects(tmpRect))
                    {
                        if (!IsCompatible(tileRegion.Tile) || !(CanBeCut || !CanBeCut && !tileRegion.IsCut()))
                            return;

                        SetTileRegion(tileRegion);
                        SetOriginTile(tileRegion.Tile);

                        TileRegion.Tile = DecoTile;

                        // At the only call site the flag is false, so a found region is always
                        // transformed.
                        if (!properTileRegionFound)
                        {
                            TransformTileRegion();
                        }

                        return;
                    }
                }

                offset += 0.2;
            }
        }

        /// <summary>
        /// Same effect as MoveLocation: the location moves by v.
        /// </summary>
        public void ShiftDecoTile(Vector2D v)
        {
            m_location = m_location + v;
        }

        #region Serialization support

        protected DecoTileAtPoint(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_location = (Point2D) info.GetValue("m_location", typeof(Point2D));

            var infoEx = new SerializationInfoEx(info);
            // A stream without ForcedTileRegionAngle leaves it null.
            ForcedTileRegionAngle = (double?) infoEx.GetValue("ForcedTileRegionAngle", (double?) null);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_location", m_location);
            info.AddValue("ForcedTileRegionAngle", ForcedTileRegionAngle);
        }

        #endregion

        public void MoveLocation(Vector2D shiftVector)
        {
            Location += shiftVector;
        }
    }
}
