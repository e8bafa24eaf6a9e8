using System;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
    /// <summary>
    /// It represents an offcut within a donor and should be listed among the donors <see cref="TileOffcut"/>s.
    /// </summary>
    public class TrapezoidTileOffcut : TileOffcut
    {
        /// <summary>
        /// ApproximateArea starts from the base area of the trapezoid shape, and the missing
        /// triangle is subtracted.
        /// </summary>
        public TrapezoidTileOffcut(Segment2D s1, Segment2D s2, TileOffcutLocationTypes location) : base(new Trapezoid(s1, s2), TileOffcutShapeTypes.Trapezoid)
        {
            TopLeftSegment = s1;
            BottomRightSegment = s2;

            Location = location;

            if (this.Bounds != null)
            {
                double size1 = s1.Length;
                double size2 = s2.Length;

                double hight;
                if (location == TileOffcutLocationTypes.Top || location == TileOffcutLocationTypes.Bottom)
                {
                    hight = Bounds.Width;
                }
                else
                    hight = Bounds.Height;

                ApproximateArea -= ((System.Math.Abs(size1 - size2)) * hight) / 2.0;
            }
        }

        /// <summary>
        /// Setting the size of the offcut. This function is used when the shape of the acceptor region is given and the 
        /// set of possible dimensions makes a continuous range.
        /// </summary>
        public void SetAcceptorRegion(TileRegion tileRegion, double d1, double d2, Shape acceptorRegionShape)
        {
            // Only the case where both lengths are zero is rejected. A single zero length still
            // builds a degenerate trapezoid.
            if (d1 < ACCURACY && d2 < ACCURACY)
            {
                throw new ArgumentException("both segments have zero length");
            }

            bool isHorizontal = System.Math.Abs(TopLeftSegment.P1.Y - TopLeftSegment.P2.Y) < ACCURACY;

            Vector2D dir = isHorizontal ? Vector2D.OrtX : Vector2D.OrtY;
            if (isHorizontal)
            {
                if (Location == TileOffcutLocationTypes.Right)
                {
                    dir *= -1.0;
                }
            }
            else
            {
                if (Location == TileOffcutLocationTypes.Bottom)
                {
                    dir *= -1.0;
                }
            }

            // The segments are shared objects, so moving their end points also changes any shape
            // built from them.
            TopLeftSegment.P2 = TopLeftSegment.P1 + d1 * dir;
            BottomRightSegment.P2 = BottomRightSegment.P1 + d2 * dir;

            double len = Location == TileOffcutLocationTypes.Top || Location == TileOffcutLocationTypes.Bottom? Bounds.Width: Bounds.Height;

            // This is the rectangle of the longer side minus the triangle. For example, d1 10, d2
            // 4 and len 50 give 500 - 150 = 350.
            ApproximateArea = System.Math.Max(d1, d2) * len - (System.Math.Abs(d1 - d2) * len) / 2.0;
            this.SetShape(new Trapezoid(TopLeftSegment, BottomRightSegment));

            // The area passed on is the one just recomputed, not the area of the acceptor shape.
            SetAcceptorRegion(tileRegion, acceptorRegionShape, ApproximateArea);
        }

        public Segment2D TopLeftSegment { get; }
        public Segment2D BottomRightSegment { get; }

        /// <summary>
        /// The copy gets its own segments, since SetAcceptorRegion moves their end points.
        /// </summary>
        public override TileOffcut Copy()
        {
            return new TrapezoidTileOffcut(TopLeftSegment.Clone(), BottomRightSegment.Clone(), Location);
        }
    }
}
