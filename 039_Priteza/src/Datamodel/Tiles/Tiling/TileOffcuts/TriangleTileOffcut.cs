/*
 * Describes a right-triangle offcut whose right angle sits at a tile corner and whose legs run
 * inward along the tile edges. The corner fixes the Location. Attaching an acceptor region can
 * resize the legs, and the offcut keeps the same corner.
 */
using System;

using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;


namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
    /// <summary>
    /// It represents an offcut within a donor and should be listed among the donors <see cref="TileOffcut"/>s.
    /// </summary>
    public class TriangleTileOffcut : TileOffcut
    {
        public TriangleTileOffcut(Point2D corner, double width, double height) : base(null, TileOffcutShapeTypes.Triangle)
        {
            this.Corner = corner;

            // Only closeness to 0 is tested, so any other X counts as right and any other Y as
            // bottom. The corner is expected to be a tile corner.
            if (System.Math.Abs(corner.X) < ACCURACY)
            {
                this.Location = System.Math.Abs(corner.Y) < ACCURACY ? TileOffcutLocationTypes.TopLeft : TileOffcutLocationTypes.BottomLeft;
            }
            else
            {
                this.Location = System.Math.Abs(corner.Y) < ACCURACY ? TileOffcutLocationTypes.TopRight : TileOffcutLocationTypes.BottomRight;
            }

            var shape = CalculateShape(width, height);

            this.SetShape(shape);
            ApproximateArea = width * height / 2.0;
        }

        private Shape CalculateShape(double width, double height)
        {
            bool isLeft = Location == TileOffcutLocationTypes.TopLeft || Location == TileOffcutLocationTypes.BottomLeft;
            bool isTop = Location == TileOffcutLocationTypes.TopLeft || Location == TileOffcutLocationTypes.TopRight;

            // Left and top legs are measured from 0, and right and bottom legs back from the
            // corner. Corner (60,30) with legs 10 and 5 gives the points (60,30), (50,30),
            // (60,25).
            double x = isLeft ? width : Corner.X - width;
            double y = isTop ? height : Corner.Y - height;

            return new Triangle(Corner, new Point2D(x, Corner.Y), new Point2D(Corner.X, y));
        }

        public TriangleTileOffcut(Point2D corner, double width, double height, TileRegion acceptorTileRegion, Shape acceptorRegionShape, double area)
            :this(corner, width, height)
        {
            SetAcceptorRegion(acceptorTileRegion, acceptorRegionShape, area);
        }


        public Point2D Corner { get; }


        public void SetAcceptorRegion(TileRegion tileRegion, double width, double height, Shape acceptorRegionShape)
        {
            // The acceptor is registered with the new triangle's area, and then the shape is
            // rebuilt from the same corner with the new legs.
            SetAcceptorRegion(tileRegion, acceptorRegionShape, (width * height) / 2.0);

            var poly = CalculateShape(width, height);

            this.SetShape(poly);
        }

        public override TileOffcut Copy()
        {
            // The bounds of the right triangle give back its legs.
            return new TriangleTileOffcut(this.Corner, this.Bounds.Width, this.Bounds.Height);
        }
    }
}
