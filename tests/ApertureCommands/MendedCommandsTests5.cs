using System;
using System.IO;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
    /// <summary>
    /// Distance commands of ApertureCommands run on the small level.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MendedCommandsTests5 : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "MendedCommands5_" + Guid.NewGuid().ToString("N"));

        public MendedCommandsTests5()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            Command.Processor.ClearStacks();
        }

        public void Dispose()
        {
            Command.Processor.ClearStacks();
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>The first box moved to 200 from its wall, then the second box selected: undo moves the first box back and leaves the second.</summary>
        [Fact]
        public void SetDistanceY_UndoAfterTheSelectionChanged_RestoresTheChangedBox()
        {
            var (room, first, second) = ExplorerGroupActionsTests.RoomWithGroupOfTwoBoxes(false);
            double firstY = first.DistanceY, secondY = second.DistanceY;
            room.RoomObjects.DeselectAll();
            room.RoomObjects.Select(first);

            new SetDistanceYCommand("Distance Y", WorkModes.RoomObject, 200).Invoke(true);
            Assert.Equal(200, first.DistanceY, 3);

            room.RoomObjects.DeselectAll();
            room.RoomObjects.Select(second);
            Command.Processor.Undo(true);
            Assert.Equal(firstY, first.DistanceY, 3);
            Assert.Equal(secondY, second.DistanceY, 3);
        }
    }
}
