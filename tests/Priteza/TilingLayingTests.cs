using System.Collections;
using System.Drawing;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Datamodel.Tiling.Patterns;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// Tiles laid over a region: parquet in wild bracing over a room with two legs, a decoration
    /// put on one tile of a pattern, and the tiles a schema reports as used.
    /// </summary>
    public class TilingLayingTests
    {
        private static Tile Square(uint id, float size)
        {
            return new Tile(id) { Width = size, Height = size, JointSize = 0 };
        }

        [Fact]
        public void WildBracing_CoversARoomWhoseLegsStartAtDifferentHeights()
        {
            // Two legs joined at the top; the right one starts 50 up, inside the second row.
            Area room = new Area(0, 0, 100, 300);
            room.Add(new Area(200, 50, 100, 250));
            room.Add(new Area(0, 250, 300, 50));
            var parquet = new Parquet(new Tile(1) { Width = 100, Height = 40, JointSize = 0 });
            var region = new TiledRegion(new WildBracingScheme(parquet), new JointSettings()) { FullArea = room };

            Area untiled = room.Clone();
            foreach (TileRegion tile in region.TileRegions)
                untiled.Subtract(tile.Area);
            Assert.True(untiled.CalculateArea() < 1e-6);
        }

        [Fact]
        public void Decoration_NextToATileEdge_GoesOnTheTileUnderItsPointOnly()
        {
            PatternManager manager = new PatternManager(null);
            manager.Add(20, 20, 0);
            manager.Add(20, 20, 0);
            ((PatternElement)manager.Shapes[1]).MoveShapeNoCheck(new PointF(20, 0));
            manager.GroupAll();
            PatternGroup main = (PatternGroup)manager.Shapes[0];
            IPattern nextInRow = main.Clone();
            ((PatternGroup)nextInRow).MoveShapeNoCheck(new PointF(40, 0));
            IPattern nextRow = main.Clone();
            ((PatternGroup)nextRow).MoveShapeNoCheck(new PointF(20, 20));
            manager.Add(nextInRow);
            manager.Add(nextRow);
            manager.GenerateGroupSnapTable();
            var schema = new PatternSchema();
            schema.Manager.MainGroup = main;
            schema.Manager.TemplateList = new ArrayList { new ElementTemplate(20, 20, Color.Red, 0) };
            schema.Tiles.Add(Square(1, 100));
            schema.Tiles.Add(Square(2, 100));
            var region = new TiledRegion(schema, new JointSettings()) { FullArea = new Area(0, 0, 400, 200) };
            Tile deco = Square(3, 100);
            // Just right of the edge between the full tiles at x 150..250 and 250..350.
            region.DecorationMap.Add(new DecoTileAtPoint(new Point2D(250.1, 100)) { DecoTile = deco });

            TileRegion decorated = Assert.Single(region.TileRegions.Cast<TileRegion>().Where(t => t.Tile == deco));
            Assert.Equal(250, decorated.Area.GetBounds().MinX);
        }

        [Fact]
        public void UsedTiles_HoldEveryTileTheSchemaLays()
        {
            Tile a = Square(1, 100), b = Square(2, 100), insert = Square(3, 20);
            Assert.Equal(new[] { a, insert }, new SimpleSchema(a) { InsertedTile = insert }.GetUsedTiles());

            // The default pattern element lays the second tile on one cell of each 2 by 2 block.
            var regular = new RegularPatternSchema(new RegularPattern());
            regular.Tiles.Add(a);
            regular.Tiles.Add(b);
            Assert.Equal(new[] { a, b }, regular.GetUsedTiles());
        }
    }
}
