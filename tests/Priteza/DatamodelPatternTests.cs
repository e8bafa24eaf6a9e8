/*
 * PatternManager is the editor model: Add creates 20x20 elements, MoveShapeNoCheck positions them,
 * GroupAll merges all shapes into one group whose elements record the magnets they snapped with,
 * and GenerateGroupSnapTable derives the repeat offsets from two moved clones of that group.
 * FillManager takes the main group, and optionally element templates, to tile a rectangle, report
 * overlapping repeats, resize a template and pull the elements together again, or load a saved
 * group with its templates from a file.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Tiling.Patterns;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// Tile patterns: the editor's manager builds a main group of two 20x20 tiles side by side and
    /// its snap table; the fill manager repeats it over a rectangle.
    /// </summary>
    public class DatamodelPatternTests
    {
        /// <summary>
        /// The two tiles sit at x 0 and 20 and are grouped; two clones moved by the given shifts
        /// set the repeat directions for the snap table, and Shapes[0] stays the main group.
        /// </summary>
        private static PatternManager BrickPattern(PointF copy1Shift, PointF copy2Shift)
        {
            PatternManager manager = new PatternManager(null);
            manager.Add(20, 20, 0);
            manager.Add(20, 20, 0);
            ((PatternElement)manager.Shapes[1]).MoveShapeNoCheck(new PointF(20, 0));
            manager.GroupAll();
            PatternGroup main = (PatternGroup)manager.Shapes[0];
            IPattern copy1 = main.Clone();
            ((PatternGroup)copy1).MoveShapeNoCheck(copy1Shift);
            IPattern copy2 = main.Clone();
            ((PatternGroup)copy2).MoveShapeNoCheck(copy2Shift);
            manager.Add(copy1);
            manager.Add(copy2);
            manager.GenerateGroupSnapTable();
            return manager;
        }

        [Fact]
        public void Fill_RepeatsMainGroupAlongSnapTable()
        {
            // The copies lie a few units off the exact repeat; the snap table still gives it.
            PatternGroup main = (PatternGroup)BrickPattern(new PointF(42, 1), new PointF(1, 22)).Shapes[0];
            // A seeded Random makes any random choice in Fill repeat between runs.
            FillManager fill = new FillManager { MainGroup = main, Rnd = new Random(1) };

            Assert.False(fill.CheckMainGroup());
            ArrayList items = fill.Fill(new Rectangle(0, 0, 80, 40));

            var locations = items.Cast<FillItem>().Select(i => i.rect.Location).OrderBy(p => p.Y).ThenBy(p => p.X).ToArray();
            // Eight positions (four columns of 20 by two rows) are expected; both lists are sorted
            // by Y, then X, so the order Fill returns them in does not matter.
            var expected = new[] { 0, 20, 40, 60 }.SelectMany(x => new[] { 0, 20 }, (x, y) => new PointF(x, y)).OrderBy(p => p.Y).ThenBy(p => p.X).ToArray();
            Assert.Equal(expected, locations);
            // templateIndex takes the values 0 and 1 across the fill.
            Assert.Equal(new[] { 0, 1 }, items.Cast<FillItem>().Select(i => i.templateIndex).Distinct().OrderBy(i => i));
        }

        [Fact]
        public void CheckMainGroup_TrueWhenRepeatsOverlap()
        {
            // Both clones sit at the same offset, and CheckMainGroup reports the repeats as
            // overlapping.
            PatternGroup main = (PatternGroup)BrickPattern(new PointF(40, 0), new PointF(40, 0)).Shapes[0];
            Assert.True(new FillManager { MainGroup = main }.CheckMainGroup());
        }

        [Fact]
        public void ManagerSnapsDraggedElementAndGroupingRecordsSnap()
        {
            PatternManager manager = new PatternManager(null);
            manager.Add(20, 20, 0);
            manager.Add(20, 20, 0);
            PatternElement second = (PatternElement)manager.Shapes[1];
            // The second tile lands 3 right of and 2 below its exact place beside the first.
            second.MoveShapeNoCheck(new PointF(23, 2));

            // Pull moves it onto (20,0), the first tile's right edge, and returns true.
            Assert.True(second.Pull());
            Assert.Equal(new PointF(20, 0), second.BoundingBoxLocation);

            manager.GroupAll();
            Assert.Single(manager.Shapes);
            Assert.True(second.Pulled);
            // GroupAll records which element the tile snapped to: element 0.
            Assert.Equal(0, second.SnapedToElement);
            // Its upper left corner magnet (0) sits on the first element's upper right one (2).
            Assert.Equal(0, second.SnapedWithMagnet);
            Assert.Equal(2, second.SnapedToMagnet);
        }

        [Fact]
        public void ResizeTemplate_PullsElementsBackTogether()
        {
            PatternGroup main = (PatternGroup)BrickPattern(new PointF(40, 0), new PointF(0, 20)).Shapes[0];
            // One 20x20 template, index 0.
            FillManager fill = new FillManager { MainGroup = main, TemplateList = new ArrayList { new ElementTemplate(20, 20, Color.Red, 0) } };

            // Resizing template 0 to 30x30 succeeds; PullGroup then closes the gap, so the second
            // tile starts at 30 and the group measures 60 by 30.
            Assert.True(fill.ResizeTemplate(0, new SizeF(30, 30)));
            fill.PullGroup();

            Assert.Equal(new PointF(30, 0), fill.MainGroup[1].BoundingBoxLocation);
            Assert.Equal(new SizeF(60, 30), fill.MainGroup.ShapeSize());
        }

        [Fact]
        public void SavedItem_LoadsBackWithLocalTemplates()
        {
            PatternGroup main = (PatternGroup)BrickPattern(new PointF(40, 0), new PointF(0, 20)).Shapes[0];
            TemplateManager templates = new TemplateManager();
            templates.Add(30, 30);
            // Template 1 is the 20x20 one; every element is set to it before saving.
            templates.Add(20, 20);
            foreach (PatternElement element in main)
                element.Template = 1;
            string file = Path.Combine(Path.GetTempPath(), "pattern-" + Guid.NewGuid().ToString("N") + ".fgr");
            try
            {
                // The group and the template manager are written together as one SavedItem, the
                // form that MainGroupLoad reads from the file.
                using (FileStream stream = File.Create(file))
                    new BinaryFormatter().Serialize(stream, new SavedItem(main, templates));

                FillManager fill = new FillManager();
                fill.MainGroupLoad(file);

                Assert.Equal(2, fill.MainGroup.Count);
                // Only the template in use comes back, and the elements' Template index is
                // renumbered to 0.
                Assert.Single(fill.TemplateList);
                Assert.Equal(new[] { 0, 0 }, fill.MainGroup.Cast<PatternElement>().Select(e => e.Template));
                Assert.Equal(new[] { 0, 1 }, fill.MainGroup.Cast<PatternElement>().Select(e => e.ElementIndex));
                Assert.Equal(new PointF(20, 0), fill.MainGroup[1].BoundingBoxLocation);
                // The group's snap data survives the save and load.
                Assert.Equal(main.SnapedToMagnet1, fill.MainGroup.SnapedToMagnet1);
                // The saved copy was renumbered, not the caller's group.
                Assert.Equal(1, main[1].ElementIndex);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
