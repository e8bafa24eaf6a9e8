using System;
using System.IO;
using System.Linq;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
    /// <summary>
    /// Distance and mural style commands of ApertureCommands run on the small level.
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

        /// <summary>Two boxes at 50 and 80 both selected and set to 200: undo puts each back at its own distance.</summary>
        [Fact]
        public void SetDistanceY_UndoOnTwoSelectedBoxes_RestoresEachBox()
        {
            var (room, first, second) = ExplorerGroupActionsTests.RoomWithGroupOfTwoBoxes(false);
            first.DistanceY = 50;
            second.DistanceY = 80;
            room.RoomObjects.DeselectAll();
            room.RoomObjects.Select(first);
            room.RoomObjects.Select(second);

            new SetDistanceYCommand("Distance Y", WorkModes.RoomObject, 200).Invoke(true);
            Assert.Equal(200, first.DistanceY, 3);
            Assert.Equal(200, second.DistanceY, 3);

            Command.Processor.Undo(true);
            Assert.Equal(50, first.DistanceY, 3);
            Assert.Equal(80, second.DistanceY, 3);
        }

        /// <summary>A vertical mural 1000 x 1200 standing on the floor against the left room's first wall face, that face seen.</summary>
        private static (Room, VerticalMural) RoomWithVerticalMural()
        {
            Level level = SmallLevel.Build(out _, out _);
            Room room = level.Rooms[0];
            level.Rooms.Current = room;
            room.CurrentFace = room.WallFaces[0];
            var mural = new VerticalMural(new Area(new Rectangle2D(0, 0, 1000, 1200)));
            mural.Connector = new SideFaceConnector(room.WallFaces[0]) { Location = new Point3D(500, 0, 0) };
            room.Murals.Add(mural);
            room.CurrentMural = mural;
            Enumerator.RegisterNewInstance(mural);
            ChangeManager.Invalidate(mural, ChangeAspect.GeometryChange);
            SmallLevel.Update();
            return (room, mural);
        }

        /// <summary>The mural's own wall face seen, the mural's style set 300 high: the mural stands 300 high, undo puts it back down.</summary>
        [Fact]
        public void VerticalMuralStyle_OnItsWallFace_IsSetAndUndone()
        {
            var (room, mural) = RoomWithVerticalMural();
            LightConstruction style = LightConstruction.FromEx(MuralOnFace.CreateMuralOnFace(mural, room.WallFaces[0]));
            style.Location = new Point2D(style.Location.X, 300);

            new VerticalMuralCommand("Style", style).Invoke(true);
            Assert.Equal(300, mural.GlobalMountingHeight, 3);

            Command.Processor.Undo(true);
            Assert.Equal(0, mural.GlobalMountingHeight, 3);
        }

        /// <summary>The middle wall's face seen, on which the mural does not lie: nothing is done and the mural stays connected.</summary>
        [Fact]
        public void VerticalMuralStyle_OnAFaceWithoutTheMural_LeavesTheMuralConnected()
        {
            var (room, mural) = RoomWithVerticalMural();
            room.CurrentFace = room.WallFaces[3];

            Assert.Same(Command.DoNothing, new VerticalMuralCommand("Style", new LightConstruction()).RunInternal());
            Assert.Equal(2, mural.Faces.Sum(f => f.Surface.MainRegion.Connections.OfType<ConnectionRegion>().Count()));
        }
    }
}
