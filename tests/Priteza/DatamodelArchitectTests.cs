using System;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// Walls, murals and lights of the data model as the tools make and edit them.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class DatamodelArchitectTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DatamodelArchitectTests_" + Guid.NewGuid().ToString("N"));

        public DatamodelArchitectTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// A spot light tilted down (its beam 0.6 across, 0.8 down) turned a quarter round in the plan keeps its tilt.
        /// </summary>
        [Fact]
        public void SpotLightTurnedInPlan_KeepsItsTilt()
        {
            SmallLevel.Build(out _, out _);
            var spot = new SpotLight();
            spot.Connector.Location = new Point3D(1500, 1500, 2000);
            spot.Direction = new Vector3D(0, 0.6, -0.8);

            spot.Angle = spot.Angle + 90;

            Assert.Equal(-0.8, spot.Direction.Z, 6);
        }

        /// <summary>
        /// A pipe shaft copied and its copy given thicker sides: the first shaft keeps its own hole.
        /// </summary>
        [Fact]
        public void CopiedPipeShaft_GetsItsOwnHole()
        {
            SmallLevel.Build(out _, out _);
            Room room = Get.CurLevel.Rooms[0];
            // As the create command and a paste: each shaft in the room, then its hole set.
            var shaft = new PipeShaftMural(1000, 600, 100) { Height = room.Height };
            room.Murals.Add(shaft);
            shaft.SetHoleProperties();
            var copy = (PipeShaftMural)shaft.DeepClone();
            room.Murals.Add(copy);

            copy.SideThickness = 150;
            copy.SetHoleProperties();

            Assert.Equal(150, copy.LeftSideThickness);
            Assert.Equal(100, shaft.LeftSideThickness);
        }

        /// <summary>
        /// Two walls drawn from one point, at a right angle: the outer start corner of the first lies where its outer
        /// line crosses the inner line of the second.
        /// </summary>
        [Fact]
        public void WallsFromOnePoint_MeetAtTheirCrossing()
        {
            Get.DocumentManager.NewMainDocument();
            foreach (var light in Get.Document.Lights) light.AutoSettings = false;
            Level level = Get.CurLevel;
            var first = new Wall();
            var second = new Wall { StartKnot = first.StartKnot };
            foreach (var (wall, end) in new[] { (first, new Point2D(3000, 0)), (second, new Point2D(0, 3000)) })
            {
                level.AddWall(wall);
                wall.StartPoint = Point2D.Zero;
                wall.EndPoint = end;
                wall.Thickness = 150;
                ChangeManager.Invalidate(wall, ChangeAspect.Create);
                SmallLevel.Update();
            }

            Assert.Equal(second.InnerStartPoint.X, first.OuterStartPoint.X, 6);
            Assert.Equal(second.InnerStartPoint.Y, first.OuterStartPoint.Y, 6);
        }

        /// <summary>
        /// The level's current wall cleared while a room is current: the room keeps its current face.
        /// </summary>
        [Fact]
        public void CurrentWallCleared_RoomKeepsItsFace()
        {
            Level level = SmallLevel.Build(out _, out _);
            Assert.NotNull(level.CurrentRoom);
            WallFace face = level.CurrentRoom.CurrentWallFace;

            level.CurrentWall = null;

            Assert.Null(level.CurrentWall);
            Assert.Same(face, level.CurrentRoom.CurrentWallFace);
        }

        /// <summary>
        /// Two shafts added to a room at once are each drawn once; the room's murals cleared, whoever waits on the
        /// current mural hears that it is gone.
        /// </summary>
        [Fact]
        public void MuralsAddedAtOnce_DrawnOnce_ClearedReportsCurrentGone()
        {
            SmallLevel.Build(out _, out _);
            Room room = Get.CurLevel.Rooms[0];
            var shafts = new[] { new PipeShaftMural(1000, 600, 100), new PipeShaftMural(800, 600, 100) };

            room.Murals.AddRange(shafts);

            Assert.Equal(2, room.SortedElements.Count(e => e is PipeShaftMural));
            object gone = null;
            room.Murals.SubscribeOnCurrentChange((oldCurrent, newCurrent) => gone = oldCurrent);
            room.Murals.Clear();
            Assert.Same(shafts[0], gone);
            Assert.Null(room.Murals.Current);
        }
    }
}
