/*
 * Builds a reusable unit that covers a whole tile except a right triangle cut from one corner, and
 * keeps that triangle as the unit's offcut. Copying rebuilds the unit from the offcut's size.
 */
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;


namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
    public class TileSizePentagonShapedTileReuseData : TileReuseData
    {
        public TileSizePentagonShapedTileReuseData(TileRegion tileRegion, TileOffcutLocationTypes cornerType, double width, double height)
            : base(tileRegion, TileOffcutShapeTypes.TileSizePentagon)
        {
            double w = TileRegion.Tile.Width;
            double h = TileRegion.Tile.Height;

            // Area is the tile minus the corner triangle. A 60 by 30 tile with a 10 by 6 cut gives
            // 1800 - 30 = 1770.
            ApproximateArea = w * h - (width * height / 2.0);
            ShapeBounds = new Rectangle2D(0, 0, w, h);
            Location = cornerType;

            if (System.Math.Abs(w - width) < ACCURACY)
            {
                width = w;
            }

            if (System.Math.Abs(h - height) < ACCURACY)
            {
                height = h;
            }

            bool isTop = cornerType == TileOffcutLocationTypes.TopLeft || cornerType == TileOffcutLocationTypes.TopRight;
            bool isLeft = cornerType == TileOffcutLocationTypes.TopLeft || cornerType == TileOffcutLocationTypes.BottomLeft;

            double x0 = isLeft ? 0 : w;
            double y0 = isTop ? 0 : h;

            double x1 = isLeft ? width : w - width;
            double y1 = isTop ? height : h - height;

            var p1 = new Point2D(x1, y0);
            var p4 = new Point2D(x0, y1);

            // A cut with a leg of 0.5 or less stores no triangle offcut, though the outline below
            // still leaves that cut out.
            if (width > 0.5 && height > 0.5)
            {
                this.Offcuts.Add(new TriangleTileOffcut(new Point2D(x0, y0), width, height));
            }

            // The outline runs from the cut's end on the corner's horizontal edge, through the
            // three uncut tile corners, to the cut's end on its vertical edge. For TopLeft the
            // points are (width,0), (w,0), (w,h), (0,h), (0,height).
            Point2DCollection points = new Point2DCollection();
            points.Add(p1);
            var p2 = new Point2D(isLeft ? w : 0.0, y0);
            points.Add(p2);
            var p3 = new Point2D(p2.X, isTop ? h : 0.0);
            points.Add(p3);
            var p5 = new Point2D(isLeft ? 0.0 : w, p3.Y);
            points.Add(p5);
            points.Add(p4);

            this.TileShape = new GeneralPath(points);
        }

        public override TileReuseData Copy()
        {
            // Without a stored triangle both sizes become 0, so the copy's shape and area are
            // those of the full tile.
            double cutWidth = Offcuts.Count > 0 ? Offcuts[0].Bounds.Width : 0.0;
            double cutHeigth = Offcuts.Count > 0 ? Offcuts[0].Bounds.Height : 0.0;

            return new TileSizePentagonShapedTileReuseData(TileRegion, Location, cutWidth, cutHeigth);
        }
    }
}
