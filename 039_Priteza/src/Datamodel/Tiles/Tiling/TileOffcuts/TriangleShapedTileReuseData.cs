/*
 * Builds a reusable unit shaped as a right triangle at one tile corner, with its legs along the
 * tile edges. The rest of the tile is recorded as a single offcut, and its shape depends on which
 * legs span a full tile side. Legs within ACCURACY of a tile side are first snapped to it. Copy
 * rebuilds the unit from its corner location and the triangle's bounds.
 */
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
    /// <summary>
    /// It represents a general unit region shaped like a triangle as a TopLeft, TopRight, BottomLeft or BottomRight portion of a <see cref="TileRegion"/>.
    /// </summary>
    public class TriangleShapedTileReuseData : TileReuseData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TriangleShapedTileReuseData"/>.
        /// </summary>
        /// <param name="tileRegion">The owner of the object.</param>
        /// <param name="isTop">Whether the corner of the piece lies at the top of the tile.</param>
        /// <param name="isLeft">Whether the corner of the piece lies at the left of the tile.</param>
        /// <param name="width">The offcut's width.</param>
        /// <param name="height">The offcut's height.</param>
        public TriangleShapedTileReuseData(TileRegion tileRegion, bool isTop, bool isLeft, double width, double height)
            :base(tileRegion, TileOffcutShapeTypes.Triangle)
        {
            if (isLeft)
            {
                this.Location = isTop ? TileOffcutLocationTypes.TopLeft : TileOffcutLocationTypes.BottomLeft;
            }
            else
            {
                this.Location = isTop ? TileOffcutLocationTypes.TopRight : TileOffcutLocationTypes.BottomRight;
            }

            CalculateTriangleOffcuts(isTop, isLeft, width, height);

            // The area uses the legs as passed, before any snapping.
            this.ApproximateArea = width * height / 2.0;
        }

        public Point2D Corner { get; private set; }


        private void CalculateTriangleOffcuts(bool isTop, bool isLeft, double width, double height)
        {
            double w = TileRegion.Tile.Width;
            double h = TileRegion.Tile.Height;

            // Snapping a near-full leg to the exact side lets the branches below treat it as
            // spanning the tile.
            bool boundWid = System.Math.Abs(w - width) < ACCURACY;
            bool boundHei = System.Math.Abs(h - height) < ACCURACY;

            if (boundWid)
            {
                width = w;
            }

            if (boundHei)
            {
                height = h;
            }

            double x0 = isLeft ? 0 : w;
            double y0 = isTop ? 0 : h;

            // (x1, y0) and (x0, y1) are the far ends of the two legs on the horizontal and
            // vertical tile edges.
            double x1 = isLeft ? width : w - width;
            double y1 = isTop ? height : h - height;

            var p1 = new Point2D(x1, y0);
            var p4 = new Point2D(x0, y1);

            var p = Corner = new Point2D(x0, y0);

            Triangle shape = new Triangle(p, p1, p4);

            this.TileShape = shape;
            ShapeBounds = shape.GetBounds();

            Corner = shape.P1;

            if (boundWid)
            {
                if (boundHei)
                {
                    // Both legs span the tile, so the rest is the other half of the tile. That
                    // half is a triangle at the diagonally opposite corner, and its location is
                    // derived from that point.
                    Offcuts.Add(new TriangleTileOffcut(new Point2D(x1, y1), w, h));
                }
                else
                {
                    // Only the width spans, so the rest is a trapezoid between the left and right
                    // tile edges, with the edge at the corner shortened past the leg end. Example:
                    // a 60 by 30 tile, TopLeft, legs 60 and 12 give (0,12)-(0,30) and
                    // (60,0)-(60,30).
                    Segment2D side1 = !isLeft ? new Segment2D(0, 0, 0, h) : null;
                    Segment2D side2 = isLeft ? new Segment2D(w, 0, w, h) : null;

                    if (side1 == null)
                    {
                        side1 = isTop ? new Segment2D(0, y1, 0, h) : new Segment2D(0, 0, 0, y1);
                    }

                    if (side2 == null)
                    {
                        side2 = isTop ? new Segment2D(w, y1, w, h) : new Segment2D(w, 0, w, y1);
                    }

                    Offcuts.Add(new TrapezoidTileOffcut(side1, side2, isTop  ? TileOffcutLocationTypes.Top : TileOffcutLocationTypes.Bottom));
                }
            }
            else
            {
                if (boundHei)
                {
                    // Only the height spans, so the same trapezoid is turned: its sides lie on the
                    // top and bottom edges, with the edge at the corner shortened past x1.
                    Segment2D side1 = isTop ? null : new Segment2D(0, 0, w, 0);
                    Segment2D side2 = isTop ? new Segment2D(0, h, w, h) : null;

                    if (side1 == null)
                    {
                        side1 = isLeft ? new Segment2D(x1, 0, w, 0) : new Segment2D(0, 0, x1, 0);
                    }

                    if (side2 == null)
                    {
                        side2 = isLeft? new Segment2D(x1, h, w, h) : new Segment2D(0, h, x1, h);
                    }

                    Offcuts.Add(new TrapezoidTileOffcut(side1, side2, isLeft ? TileOffcutLocationTypes.Left : TileOffcutLocationTypes.Right));
                }
                else
                {
                    // Neither leg spans the tile, so the rest is the whole tile minus the corner
                    // triangle.
                    Offcuts.Add(new TileSizePentagonTileOffcut(Location, width, height, w, h));
                }
            }
        }

        public override TileReuseData Copy()
        {
            // The triangle's bounds have the snapped legs as their width and height.
            bool isTop = Location == TileOffcutLocationTypes.TopLeft || Location == TileOffcutLocationTypes.TopRight;
            bool isLeft = Location == TileOffcutLocationTypes.TopLeft || Location == TileOffcutLocationTypes.BottomLeft;
            return new TriangleShapedTileReuseData(TileRegion, isTop, isLeft, ShapeBounds.Width, ShapeBounds.Height);
        }
    }
}
