/*
 * Describes an offcut that spans a whole tile apart from a right triangle at cutCorner whose legs
 * are width and height. The base gets no shape, and the pentagon is then traced as a closed path
 * and set on it.
 */
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;


namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
    /// <summary>
    /// It represents an offcut within a donor and should be listed among the donors <see cref="TileOffcut"/>s.
    /// </summary>
    public class TileSizePentagonTileOffcut : TileOffcut
    {
        public TileSizePentagonTileOffcut(TileOffcutLocationTypes cutCorner,  double width, double height, double tileWidth, double tileHeight)
            : base(null, TileOffcutShapeTypes.TileSizePentagon)
        {
            Location = cutCorner;

            CutWidth = width;
            CutHeight = height;

            bool isLeft = cutCorner == TileOffcutLocationTypes.TopLeft || cutCorner == TileOffcutLocationTypes.BottomLeft;
            bool isTop = cutCorner == TileOffcutLocationTypes.TopLeft || cutCorner == TileOffcutLocationTypes.TopRight;


            double x0 = isLeft ? 0 : tileWidth;
            double y0 = isTop ? 0 : tileHeight;

            // (x1, y1) is the tile corner diagonally opposite the cut corner, and the path starts
            // there.
            double x1 = isLeft ? tileWidth : 0;
            double y1 = isTop ? tileHeight : 0;

            CutCorner = new Point2D(x0, y0);

            GeneralPath shape = new GeneralPath();
            shape.MoveTo(new Point2D(x1, y1));
            shape.LineTo(new Point2D(x0, y1));
            // These two points are the ends of the diagonal cut. For TopLeft on a 60 by 30 tile
            // with a 10 by 5 cut, the path is (60,30), (0,30), (0,5), (10,0), (60,0).
            shape.LineTo(new Point2D(x0, isTop ? height : tileHeight - height));
            shape.LineTo(new Point2D(isLeft ? width : tileWidth - width , y0));
            shape.LineTo(new Point2D(x1, y0));
            shape.ClosePath();

            this.SetShape(shape);

            // With that example the area is 1800 - 25 = 1775.
            ApproximateArea = tileWidth * tileHeight - CutWidth * CutHeight / 2.0;
        }

        public double CutWidth { get; }
        public double CutHeight { get; }
        public Point2D CutCorner { get; }

        /// <summary>
        /// The pentagon spans the whole tile, so its bounds give the tile size.
        /// </summary>
        public override TileOffcut Copy()
        {
            return new TileSizePentagonTileOffcut(Location, CutWidth, CutHeight, Bounds.Width, Bounds.Height);
        }
    }
}
