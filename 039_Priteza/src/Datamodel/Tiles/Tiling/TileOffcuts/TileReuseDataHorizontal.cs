using System.Collections.Generic;

using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;


namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
    /// <summary>
    /// This class stores data for the reusable units of the island or a reusable piece of area outside the island.
    /// Data for parts that are not reusable are stored directly in <see cref="TileRegion"/> using <see cref="TileOffcut"/>s.
    /// </summary>
    public class TileReuseDataHorizontal : TileReuseData
    {
        /// <summary>
        /// NaN marks the angle as not yet derived, so the TileAngle getter computes it on first
        /// read.
        /// </summary>
        private double m_tileAngle = double.NaN;

        /// <summary>
        /// Initializes a new instance <see cref="TileReuseDataHorizontal"/>.
        /// </summary>
        /// <param name="tileRegion">The owner of the object.</param>
        /// <param name="usedBounds">The bounds of the area covered by the union of <see cref="TileRegion"/> and all <see cref="Offcuts"/>. If the area sought is a reusable then width and height should respect the regions dimensions without any addative margins.</param>
        /// <param name="isMain">It tells if the unit provides its offcut layout or not. If not isMain then it derives the offcut layout from other TileReuseData instance</param>
        public TileReuseDataHorizontal(TileRegion tileRegion, Rectangle2D usedBounds, bool isMain=true, bool rotate = true)
            : base(tileRegion, TileOffcutShapeTypes.Rectangle)
        {
            this.TileShape = usedBounds;
            this.ShapeBounds = usedBounds;
            ApproximateArea = usedBounds.Width * usedBounds.Height;

            IsMainItem = isMain;

            // With rotate set, the tile is treated as landscape, so TileWidth is always the longer
            // side and TileHeight the shorter one.
            TileWidth = rotate ? System.Math.Max(tileRegion.Tile.Height, tileRegion.Tile.Width) : tileRegion.Tile.Width;
            TileHeight = rotate ? System.Math.Min(tileRegion.Tile.Height, tileRegion.Tile.Width) : tileRegion.Tile.Height;

            // Offcuts are only sought along an axis where the tile is wider than the used bounds
            // by more than ACCURACY.
            bool existsDimX = this.TileWidth - usedBounds.Width > ACCURACY;
            bool existsDimY = this.TileHeight - usedBounds.Height > ACCURACY;

            this.PossibleOffcuts = new List<TileOffcut>();
            this.Location = TileOffcutLocationTypes.Free;

            if (existsDimX)
            {
                // A side strip must exceed twice MARGIN to count. With MARGIN 3 and X 5 it is
                // kept, but with X 6 as the limit, X 6 gives 0.
                double left = usedBounds.X > 2 * MARGIN ? usedBounds.X : 0.0;
                double right = this.TileWidth - usedBounds.MaxX > 2 * MARGIN ? this.TileWidth - usedBounds.MaxX : 0.0;

                TileOffcutLocationTypes oLoc = TileOffcutLocationTypes.Free;
                if (left > 0)
                {
                    // The strip gives up MARGIN next to the used area. For example, X 20 and
                    // MARGIN 3 give a strip 17 wide.
                    RectangleTileOffcut leftOffcut = new RectangleTileOffcut(new Rectangle2D(0, 0, usedBounds.X - MARGIN, TileHeight), oLoc);
                    this.PossibleOffcuts.Add(leftOffcut);
                }

                if (right > 0)
                {
                    // The strip starts MARGIN past MaxX. For example, TileWidth 60 and MaxX 40
                    // give a strip starting at 43 that is 17 wide.
                    RectangleTileOffcut rightOffcut = new RectangleTileOffcut(new Rectangle2D(usedBounds.MaxX + MARGIN, 0, TileWidth - usedBounds.MaxX - MARGIN, TileHeight), oLoc);
                    this.PossibleOffcuts.Add(rightOffcut);
                }
            }

            if (existsDimY)
            {
                double top = usedBounds.Y > 2 * MARGIN ? usedBounds.Y : 0.0;
                double bottom = this.TileHeight - usedBounds.MaxY > 2 * MARGIN ? this.TileHeight - usedBounds.MaxY : 0.0;

                TileOffcutLocationTypes oLoc = TileOffcutLocationTypes.Free;
                if (top > 0)
                {
                    // Top and bottom strips span the full tile width, so they overlap any left or
                    // right strips. All of them are only candidates in PossibleOffcuts.
                    RectangleTileOffcut topOffcut = new RectangleTileOffcut(new Rectangle2D(0, 0, TileWidth, usedBounds.Y - MARGIN), oLoc);
                    this.PossibleOffcuts.Add(topOffcut);
                }

                if (bottom > 0)
                {
                    RectangleTileOffcut bottomOffcut = new RectangleTileOffcut(new Rectangle2D(0, usedBounds.MaxY + MARGIN, TileWidth, TileHeight - usedBounds.MaxY - MARGIN), oLoc);
                    this.PossibleOffcuts.Add(bottomOffcut);
                }
            }


            // This constructor only gives the size MaxX by MaxY. GetUnitBounds later replaces it
            // with the region bounds joined with the accepted offcuts.
            this.UnitBounds = new Rectangle2D(usedBounds.MaxX, usedBounds.MaxY);
        }

        public bool IsMainItem { get; private set; }
        public TexturedRegion TexturedRegion { get; set; }

      
        public override Rectangle2D GetBounds()
        {
            return UnitBounds;
        }


        public Rectangle2D UnitBounds { get; set; }



        public double TileAngle
        {
            get
            {
                if (double.IsNaN(m_tileAngle))
                {
                    // The angle is 0 when the tile keeps its own width within 0.1, and a quarter
                    // turn when the constructor swapped the sides.
                    m_tileAngle = System.Math.Abs(TileRegion.Tile.Width - TileWidth) < 0.1 ? 0 : System.Math.PI / 2.0;
                }

                return m_tileAngle;
            }
            set { m_tileAngle = value; }
        }

        /// <summary>
        /// This grows the region bounds by every offcut that already has an acceptor, and it caches
        /// the result in UnitBounds.
        /// </summary>
        public Rectangle2D GetUnitBounds()
        {
            Rectangle2D unitBounds = TileRegion.Area.GetBounds();

            foreach (TileOffcut offcut in Offcuts)
            {
                if (offcut.AcceptorRegion != null)
                {
                    unitBounds.Add(offcut.Bounds);
                }
            }

            UnitBounds = unitBounds;

            return unitBounds;
        }
    }
}
