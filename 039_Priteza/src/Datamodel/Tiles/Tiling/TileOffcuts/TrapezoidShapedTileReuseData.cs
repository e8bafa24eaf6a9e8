using System;

using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;


namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
    /// <summary>
    /// It represents a general unit region shaped like a trapezoid as a top or bottom portion of a <see cref="TileRegion"/>
    /// that has two cut off corners at the opposite side of it. 
    /// </summary>
    public class TrapezoidShapedTileReuseData : TileReuseData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrapezoidShapedTileReuseData"/>.
        /// </summary>
        /// <param name="tileRegion">The owner of the object.</param>
        /// <param name="partType">The piece of the tile region that can be exploited by other regions. It should be either Top or Bottom.</param>
        /// <param name="size1">Size of the first segment represents the larger or the smaller segment whether part is TOP or BOTTOM.</param>
        /// <param name="size2">Size of the second segment represents the larger or the smaller segment whether part is BOTTOM or TOP.</param>
        /// <exception cref="System.ArgumentException">Does not allow the construction of a rectangle shape when both segments have zero length.</exception>
        public TrapezoidShapedTileReuseData(TileRegion tileRegion, TileOffcutLocationTypes partType, double size1, double size2)
            : base(tileRegion, TileOffcutShapeTypes.Trapezoid)
        {
            // Both sizes near zero give no piece at all, and one size near zero gives a triangle.
            // Both cases are rejected, so callers must build TriangleShapedTileReuseData for them.
            if (System.Math.Abs(size1) < ACCURACY && System.Math.Abs(size2) < ACCURACY)
            {
                throw new ArgumentException();
            }
            else
            {
                if (System.Math.Abs(size1) < ACCURACY || System.Math.Abs(size2) < ACCURACY)
                {
                    this.ShapeType = TileOffcutShapeTypes.Triangle;

                    throw new ArgumentException("Should be triangle offcut");
                }
            }

            Location = partType;

            // Any location other than Top or Bottom is treated as a left or right piece, with Left
            // selecting the left side.
            if (partType == TileOffcutLocationTypes.Top || partType == TileOffcutLocationTypes.Bottom)
            {
                CalculateTopBottomTrapezoid(partType == TileOffcutLocationTypes.Top, size1, size2);
            }
            else
            {
                CalculateLeftRightTrapezoid(partType == TileOffcutLocationTypes.Left, size1, size2);
            }

            double a = System.Math.Max(size1, size2);
            double b = System.Math.Min(size1, size2);

            // The parallel sides run across the tile and are separated by the full tile width or
            // height. For example, width 60 with sizes 10 and 20 gives 60 * 15 = 900.
            double h = partType == TileOffcutLocationTypes.Top || partType == TileOffcutLocationTypes.Bottom ? tileRegion.Tile.Width : tileRegion.Tile.Height;

            ApproximateArea = h * (a + b) / 2.0;
        }



        public Segment2D TopLeftSegment { get; private set; }
        public Segment2D BottomRightSegment { get; private set; }


        /// <summary>
        /// p1 and p2 lie on the kept edge, p3 and p4 on the cut line, and p5 and p6 on the opposite
        /// edge. The remainder between the cut line and the opposite edge becomes the offcut.
        /// </summary>
        private void CalculateTopBottomTrapezoid(bool isTop, double size1, double size2)
        {
            double w = TileRegion.Tile.Width;
            double h = TileRegion.Tile.Height;


            var p1 = new Point2D(0, isTop ? 0: h);
            var p2 = new Point2D(w, isTop ? 0 : h);
            var p3 = new Point2D(0, isTop ? size1 : h - size1);
            var p4 = new Point2D(w, isTop ? size2 : h - size2);
            var p5 = new Point2D(0, isTop ? h : 0);
            var p6 = new Point2D(w, isTop ? h : 0);

            this.TileShape = new Trapezoid(new Segment2D(p1, p3), new Segment2D(p2, p4));

            // When the cut line reaches the opposite edge on one side, the remainder is a triangle
            // instead of a trapezoid.
            if (System.Math.Abs(p3.Y - p5.Y) < ACCURACY)
            {
                Offcuts.Add(new TriangleTileOffcut(p6, w, System.Math.Abs(p6.Y - p4.Y)));
            }
            else if (System.Math.Abs(p4.Y - p6.Y) < ACCURACY)
            {
                Offcuts.Add(new TriangleTileOffcut(p5, w, System.Math.Abs(p5.Y - p3.Y)));
            }
            else
            {
                Offcuts.Add(new TrapezoidTileOffcut(new Segment2D(p5, p3), new Segment2D(p6, p4), isTop ? TileOffcutLocationTypes.Bottom : TileOffcutLocationTypes.Top));
            }

            ShapeBounds = new Rectangle2D(0, isTop ? 0 : System.Math.Min(p3.Y, p4.Y), w, System.Math.Max(size1, size2));

            TopLeftSegment = new Segment2D(p1, p3);
            BottomRightSegment = new Segment2D(p2, p4);
        }

        private void CalculateLeftRightTrapezoid(bool isLeft, double size1, double size2)
        {
            double w = TileRegion.Tile.Width;
            double h = TileRegion.Tile.Height;

            var p1 = new Point2D(isLeft ? 0 : w, 0);
            var p2 = new Point2D(isLeft ? 0 : w, h);
            var p3 = new Point2D(isLeft ? size1 : w - size1, 0);
            var p4 = new Point2D(isLeft ? size2 : w - size2, h);
            var p5 = new Point2D(isLeft ? w : 0, 0);
            var p6 = new Point2D(isLeft ? w : 0, h);

            this.TileShape = new Trapezoid(new Segment2D(p1, p3), new Segment2D(p2, p4));

            if (System.Math.Abs(p3.X - p5.X) < ACCURACY)
            {
                Offcuts.Add(new TriangleTileOffcut(p6, System.Math.Abs(p6.X - p4.X), h));
            }
            else if (System.Math.Abs(p4.X - p6.X) < ACCURACY)
            {
                Offcuts.Add(new TriangleTileOffcut(p5, System.Math.Abs(p5.X - p3.X), h));
            }
            else
            {
                Offcuts.Add(new TrapezoidTileOffcut(new Segment2D(p5, p3), new Segment2D(p6, p4), isLeft ? TileOffcutLocationTypes.Right : TileOffcutLocationTypes.Left));
            }


            ShapeBounds = new Rectangle2D(isLeft ? 0 : System.Math.Min(p3.X, p4.X), 0, System.Math.Max(size1, size2), h);

            TopLeftSegment = new Segment2D(p1, p3);
            BottomRightSegment = new Segment2D(p2, p4);
        }


        /// <summary>
        /// The segment lengths equal size1 and size2 because each segment runs straight from the
        /// tile edge.
        /// </summary>
        public override TileReuseData Copy()
        {
            return new TrapezoidShapedTileReuseData(TileRegion, Location, TopLeftSegment.Length, BottomRightSegment.Length);
        }
    }
}
