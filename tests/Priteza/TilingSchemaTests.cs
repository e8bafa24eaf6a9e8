/*
 * Builds a brick pattern in a PatternManager, uses it as a PatternSchema over a TiledRegion, and
 * checks where each piece lands and which tile it takes. BrickSchema makes a main group of two 20
 * x 20 elements. It adds one copy of the group beside it and one in the next row, then generates
 * the group snap table. After that, the main group and one template go to the schema. Another test
 * shows that one tile for two elements lays nothing, and a third compares module schemas.
 */
using System.Collections;
using System.Drawing;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiles.Tiling.Modules;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Patterns;
using Priteza.Geom2D.Shapes;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// A pattern from the tile pattern editor used as a tiling schema: two square elements side by
    /// side, the next row shifted by one element, laid over a tiled region.
    /// </summary>
    public class TilingSchemaTests
    {
        private static PatternSchema BrickSchema(params Tile[] tiles)
        {
            PatternManager manager = new PatternManager(null);
            manager.Add(20, 20, 0);
            manager.Add(20, 20, 0);
            ((PatternElement)manager.Shapes[1]).MoveShapeNoCheck(new PointF(20, 0));
            manager.GroupAll();
            PatternGroup main = (PatternGroup)manager.Shapes[0];
            // The two clones set the repeat: one is 40 to the right, and the other is 20 down and
            // shifted 20, which is one element.
            IPattern nextInRow = main.Clone();
            ((PatternGroup)nextInRow).MoveShapeNoCheck(new PointF(40, 0));
            IPattern nextRow = main.Clone();
            ((PatternGroup)nextRow).MoveShapeNoCheck(new PointF(20, 20));
            manager.Add(nextInRow);
            manager.Add(nextRow);
            // The snap table is generated only after both neighbours are added.
            manager.GenerateGroupSnapTable();

            var schema = new PatternSchema();
            // Only the main group and the template list go to the schema. The neighbouring groups
            // stay in the local manager.
            schema.Manager.MainGroup = main;
            schema.Manager.TemplateList = new ArrayList { new ElementTemplate(20, 20, Color.Red, 0) };
            foreach (Tile tile in tiles)
                schema.Tiles.Add(tile);
            return schema;
        }

        private static Tile Square(uint id, float size, float joint)
        {
            return new Tile(id) { Width = size, Height = size, JointSize = joint };
        }

        [Fact]
        public void Pattern_LaysEachElementWithItsTile_RowsShiftedByOneElement()
        {
            Tile a = Square(1, 100, 4), b = Square(2, 100, 4);
            PatternSchema schema = BrickSchema(a, b);
            var region = new TiledRegion(schema, new JointSettings()) { FullArea = new Area(0, 0, 400, 200) };

            // Templates take the tile size plus the joint, so full pieces are 100 wide with 4
            // between them; the edge pieces are cut to the region.
            double[] columns = { 2, 54, 158, 262, 366 }, rows = { 2, 54, 158 };
            var expected = from row in Enumerable.Range(0, 3)
                           from column in Enumerable.Range(0, 5)
                           select (columns[column], rows[row], (column + row) % 2 == 0 ? 1u : 2u);
            var laid = region.TileRegions.Cast<TileRegion>()
                .Select(t => (t.Area.GetBounds().MinX, t.Area.GetBounds().MinY, t.Tile.TileID));
            // Both sides are sorted by y and then by x, so the order in which the region stores
            // its pieces does not matter.
            Assert.Equal(expected.OrderBy(p => p.Item2).ThenBy(p => p.Item1), laid.OrderBy(p => p.Item2).ThenBy(p => p.Item1));
            // The piece at (54, 54) is a whole one, not cut on any side.
            Rectangle2D full = region.TileRegions.Cast<TileRegion>().Single(t => t.Area.GetBounds().MinX == 54 && t.Area.GetBounds().MinY == 54).Area.GetBounds();
            Assert.Equal(new[] { 100.0, 100.0 }, new[] { full.Width, full.Height });
            // GetUsedTiles returns a and b in the order they were given to the schema.
            Assert.Equal(new[] { a, b }, schema.GetUsedTiles());
        }

        [Fact]
        public void Pattern_WithoutATilePerElement_LaysNothing()
        {
            PatternSchema schema = BrickSchema(Square(1, 100, 4));
            var region = new TiledRegion(schema, new JointSettings()) { FullArea = new Area(0, 0, 400, 200) };

            // Two elements but only one tile makes the schema incorrect, and the region gets no
            // pieces.
            Assert.False(schema.IsCorrect());
            Assert.Empty(region.TileRegions);
        }

        [Fact]
        public void ModuleSchemas_DifferingInTheFirstElementAreNotEqual_ButACloneIs()
        {
            Tile a = Square(1, 100, 4), b = Square(2, 100, 4);
            // The two modules differ only in the angle of the first element, 0 or 180.
            ModuleSchema Module(int firstAngle)
            {
                var module = new TileModule();
                module.Elements.AddRectangularElement(a, new SizeF(100, 50), 4, firstAngle);
                module.Elements.AddRectangularElement(b, new SizeF(100, 50), 4, 0);
                return new ModuleSchema(module, new TileCollection { a, b }, true);
            }

            ModuleSchema schema = Module(0);
            Assert.False(schema.EqualSchema(Module(180)));
            // A deep clone must compare equal.
            Assert.True(schema.EqualSchema((ModuleSchema)schema.DeepClone()));
        }
    }
}
