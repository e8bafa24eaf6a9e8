/*
 * Lays out a 3000 by 3000 rectangular room on a separate level with the room builder. It then runs
 * BuildQuickRoomCommand to build that room into the current level of a new document. The test
 * checks that the result is four closed walls with the requested inner width, and that one Undo
 * removes them.
 */
using System;
using System.IO;
using System.Linq;
using CommandsCore;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MelneNix
{
    /// <summary>
    /// The square room the viewer builds around a group object it shows: laid out by the room builder on a level of
    /// its own, then built into the current level.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class BuildQuickRoomCommandTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BuildQuickRoomCommandTests-" + Guid.NewGuid().ToString("N"));

        public BuildQuickRoomCommandTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            Get.DocumentManager.NewMainDocument();
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void TheRoomIsBuiltClosedInTheCurrentLevel_AndUndoneInOneStep()
        {
            // This level is only a source for the command; it is never the document's current
            // level.
            var room = new Level(0d, 2500d) { Connector = new DefaultConnector() };
            // The room is laid out on the separate level, not in the document.
            global::ApertureCommands.RoomBuilder.PlaceRectangularRoomOnLevel(3000, 3000, room);

            new BuildQuickRoomCommand(global::DralaVan.CommandsStrings.BUILD_QUICK_ROOM, room).Execute();

            Level level = Get.CurLevel;
            Assert.Equal(4, level.Walls.Count);
            // Every knot holding two walls means the four walls close into one loop.
            Assert.All(level.Knots.Cast<WallKnot>(), knot => Assert.Equal(2, knot.Walls.Count));
            // The inner bounds, measured inside the walls, must be the requested 3000, to 6
            // decimal places.
            Assert.Equal(3000, level.GetInnerBounds().Width, 6);
            // One Undo empties the level, so the command is a single undo step.
            global::Priteza.Framework.Command.Command.Processor.Undo(false);
            Assert.Empty(level.Walls);
        }
    }
}
