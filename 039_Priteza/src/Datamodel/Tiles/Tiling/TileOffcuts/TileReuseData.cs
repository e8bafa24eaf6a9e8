using System;
using System.Collections.Generic;

using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;


namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
    /// <summary>
    /// This class stores data for the reusable units of the island or a reusable piece of area outside the island.
    /// Data for parts that are not reusable are stored directly in <see cref="TileRegion"/> using <see cref="TileOffcut"/>s.
    /// </summary>
    public class TileReuseData : AbstractChild
    {
        /// <summary>
        /// This is the tolerance for all size comparisons in the subclasses, in the same units as
        /// the tile sizes.
        /// </summary>
        protected double ACCURACY = 0.001;


        /// <summary>
        /// Initializes a new instance <see cref="TileReuseData"/>.
        /// </summary>
        /// <param name="tileRegion">The owner of the object.</param>
        public TileReuseData(TileRegion tileRegion)
        {
            // This constructor describes a unique piece covering the whole tile, with full area
            // and bounds.
            TileRegion = tileRegion;

            this.IsUnique = true;
            TileWidth = tileRegion.Tile.Width;
            TileHeight = tileRegion.Tile.Height;
            ApproximateArea = TileWidth * TileHeight;
            ShapeBounds = new Rectangle2D(0, 0, TileWidth, TileHeight);
        }



        protected TileReuseData(TileRegion tileRegion, TileOffcutShapeTypes shapeType)
        {
            this.TileRegion = tileRegion;
            this.ShapeType = shapeType;
            this.IsUnique = false;
            TileWidth = tileRegion.Tile.Width;
            TileHeight = tileRegion.Tile.Height;
        }

        public List<TileOffcut> Offcuts { get; } = new List<TileOffcut>();
        public AffineTransform Transform { get; set; } = new AffineTransform();
        public AffineTransform OriginTransform { get; set; } = new AffineTransform();

        public double TileWidth { get; protected set; }
        public double TileHeight { get; protected set; }
        private static double m_margin = 3.0;
        public static double MARGIN
        {
            // A NaN setting falls back to the default of 3.
            get { return !double.IsNaN(m_margin) ? m_margin : 3.0; }
            set { m_margin = value; }
        }

        /// <summary>
        /// Initializes a new instance <see cref="TileReuseData"/>.
        /// </summary>
        /// <param name="tileRegion">The owner of the object.</param>
        /// <param name="usedBounds">The bounds of the area covered by the union of <see cref="TileRegion"/> and all <see cref="Offcuts"/>. If the area sought is a reusable then width and height should respect the regions dimensions without any addative margins.</param>
        /// <param name="loc">The location from which the new offcuts will be derived. The default value should be used for the main unit.</param>
        public TileReuseData(TileRegion tileRegion, Rectangle2D usedBounds, TileOffcutLocationTypes loc = TileOffcutLocationTypes.Top) : this(tileRegion, TileOffcutShapeTypes.Rectangle)
        {
            this.TileShape = usedBounds;
            this.ShapeBounds = usedBounds;

            ApproximateArea = usedBounds.Width * usedBounds.Height;

            // A margin is only kept for Free units. Others measure the remainder right at the used
            // bounds.
            double m = loc == TileOffcutLocationTypes.Free ? MARGIN : 0;

            bool existsDimX = this.TileWidth - usedBounds.Width > (ACCURACY + m);
            bool existsDimY = this.TileHeight - usedBounds.Height > (ACCURACY + m);
            // With room on both axes, or any Free unit, the strips become alternatives in
            // PossibleOffcuts. Otherwise the single strip is a fixed offcut.
            bool existsXY = loc==TileOffcutLocationTypes.Free || (existsDimX && existsDimY);

            if (existsXY)
            {
                this.PossibleOffcuts = new List<TileOffcut>();
            }

            this.Location = loc == TileOffcutLocationTypes.Free ? loc : TileOffcut.GetLocationType(usedBounds, this.TileWidth, this.TileHeight);

            if (existsDimX)
            {
                bool leftBound = usedBounds.X > 0.0;
                // When the used area is not at x = 0, the strip is placed at 0 as a Right piece.
                // Otherwise it follows the used width.
                double right = leftBound ? -m : usedBounds.Width;

                TileOffcutLocationTypes oLoc = loc == TileOffcutLocationTypes.Free ? loc : leftBound ? TileOffcutLocationTypes.Right : TileOffcutLocationTypes.Left;
                RectangleTileOffcut rightOffcut = new RectangleTileOffcut(new Rectangle2D(right + m, 0, this.TileWidth - usedBounds.Width - m, this.TileHeight), oLoc);
                if (existsXY)
                {
                    this.PossibleOffcuts.Add(rightOffcut);
                }
                else
                {
                    Offcuts.Add(rightOffcut);
                }
            }

            if (existsDimY)
            {
                bool topBound = usedBounds.Y > 0;
                double top = topBound ? -m : usedBounds.Height;

                TileOffcutLocationTypes oLoc = loc == TileOffcutLocationTypes.Free ? loc : topBound ? TileOffcutLocationTypes.Bottom : TileOffcutLocationTypes.Top;
                RectangleTileOffcut bottomOffcut = new RectangleTileOffcut(new Rectangle2D(0, top + m, this.TileWidth, this.TileHeight - usedBounds.Height - m), oLoc);
                if (existsXY)
                {
                    this.PossibleOffcuts.Add(bottomOffcut);
                }
                else
                {
                    Offcuts.Add(bottomOffcut);
                }
            }
        }

        public TileOffcutLocationTypes Location { get; protected set; }
        public double ApproximateArea { get; protected set; }
        public bool IsUnique { get; }
        public TileRegion TileRegion { get; }
        

        public Shape TileShape { get; protected set; }
        public TileOffcutShapeTypes ShapeType { get; protected set; }

        public virtual Rectangle2D GetBounds()
        {
            return ShapeBounds;
        }

        public Rectangle2D ShapeBounds { get; protected set; }
        public int Index { get; set; }


        public List<TileOffcut> PossibleOffcuts { get; protected set; }
        public bool HasChoice()
        {
            return PossibleOffcuts != null && PossibleOffcuts.Count > 0;
        }

        public bool IsDonor()
        {
            foreach (TileOffcut offcut in this.Offcuts)
            {
                if (offcut.AcceptorRegion != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A unique copy keeps only the triangle offcuts. A non-unique one is rebuilt from its
        /// bounds as a rectangle, which drops the subclass shape unless Copy is overridden.
        /// </summary>
        public virtual TileReuseData Copy()
        {
            if (IsUnique)
            {
                TileReuseData copy = new TileReuseData(TileRegion);
                foreach (TileOffcut offcut in Offcuts)
                {
                    if (offcut.ShapeType == TileOffcutShapeTypes.Triangle)
                    {
                        copy.Offcuts.Add(offcut.Copy());
                    }
                }

                return copy;
            }
            else
            {
                return new TileReuseData(TileRegion, ShapeBounds, Location);
            }
        }

        /// <summary>
        /// Deep cloning goes through Copy, which the shaped subclasses override.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return Copy();
        }

        public static void SetFreeLocation(List<TileReuseData> list)
        {
            foreach (TileReuseData o in list)
            {
                o.Location = TileOffcutLocationTypes.Free;
            }
        }
    }
}
