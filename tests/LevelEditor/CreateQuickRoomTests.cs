/*
 * Drives the level editor's private static CreateQuickRoom through reflection on a fresh main
 * document. It checks the L-shaped room's six joined walls, and that one Undo removes the whole
 * room. It checks that the round-wall room has exactly one curved wall. It also checks that an
 * unknown room name changes nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using App.Apertures;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.LevelEditor
{
    /// <summary>
    /// The work of the "void LevelEditor::CreateQuickRoom(string)" signature: the room shape named by the quick room
    /// database object is built in the current level.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class CreateQuickRoomTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "CreateQuickRoomTests-" + Guid.NewGuid().ToString("N"));

        public CreateQuickRoomTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            // A new main document means each test starts from a level with no walls, which the
            // count of 4 in the last test relies on.
            Get.DocumentManager.NewMainDocument();
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// The method takes one object[] parameter, so the name is wrapped twice: the outer array
        /// is Invoke's argument list and the inner one is that single argument.
        /// </summary>
        private static void CreateQuickRoom(string name) => typeof(LevelEditorModule).GetMethod("CreateQuickRoom", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new object[] { name } });

        [Fact]
        public void AnLShapedRoomIsBuiltInTheCurrentLevelAndUndoneInOneStep()
        {
            CreateQuickRoom(FrameworkStrings.LSHAPE_ROOM);

            Level level = Get.CurLevel;
            Assert.Equal(6, level.Walls.Count);
            // Every knot joining exactly two walls means the six walls form one closed outline
            // with no loose ends.
            Assert.All(level.Knots.Cast<WallKnot>(), knot => Assert.Equal(2, knot.Walls.Count));

            // A single Undo must empty the level, so the whole room has to be one undoable
            // command.
            global::Priteza.Framework.Command.Command.Processor.Undo(false);
            Assert.Empty(level.Walls);
        }

        [Fact]
        public void TheRoundWallOfARoomIsBuiltRound()
        {
            CreateQuickRoom(FrameworkStrings.WITH_ROUND_WALL_ROOM);

            Assert.Equal(5, Get.CurLevel.Walls.Count);
            // Straight walls have a NaN radius, so exactly one non-NaN radius means exactly one
            // round wall.
            Assert.Single(Get.CurLevel.Walls.Cast<Wall>(), wall => !double.IsNaN(wall.Radius));
        }

        [Fact]
        public void AnUnknownRoomLeavesTheLevelAsItIs()
        {
            CreateQuickRoom(FrameworkStrings.RECTANGULAR_ROOM);
            int walls = Get.CurLevel.Walls.Count;

            CreateQuickRoom("no such room");

            // The first room is checked to have produced 4 walls, so the unknown name is tried
            // against a level that already has walls.
            Assert.Equal(4, walls);
            Assert.Equal(walls, Get.CurLevel.Walls.Count);
        }
    }
}
