using System;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Common;
using Priteza.Wrapper3D;
using Xunit;

namespace Program.Tests.PritezaWrapper3D
{
    [Collection(FrameworkCollection.Name)]
    public class LevelWrapperTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "LevelWrapperTests_" + Guid.NewGuid().ToString("N"));

        public LevelWrapperTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// ProcessLevel turns the wall faces, each room's floor and the door into triangles: each floor's
        /// triangles cover its room, and the door cuts its 0.9 x 2.0 m hole in both faces of its wall.
        /// </summary>
        [Fact]
        public void ProcessLevel_TwoRoomsWallAndDoor_BecomeTrianglesWithDoorHole()
        {
            Level level = SmallLevel.Build(out Wall middle, out DoorAperture door);
            var accepter = new CollectingAccepter();

            new LevelWrapper { Acceptor = accepter }.ProcessLevel(level);

            Assert.Equal(2, level.Rooms.Count);
            foreach (Room room in level.Rooms)
                Assert.Equal(room.GetShape().CalculateArea(), Area(accepter, room.Floor.TopFace), 0);
            Assert.NotEmpty(accepter.Groups[door]);
            foreach (var face in new[] { middle.FrontFace, middle.BackFace })
                Assert.Equal(face.Surface.MainRegion.FullArea.CalculateArea() - 900.0 * 2000, Area(accepter, face), 0);
        }

        /// <summary>
        /// The level's ceiling and floor slabs, cut where the rooms are, are closed: beside the face on the level's
        /// side (the ceiling's at 2500, the floor's at 0) each gets its far face one slab width away, as large.
        /// </summary>
        [Fact]
        public void ProcessLevel_CeilingAndFloorSlabs_GetTheirFarFace()
        {
            Level level = SmallLevel.Build(out _, out _);
            var accepter = new CollectingAccepter();

            new LevelWrapper { Acceptor = accepter }.ProcessLevel(level);

            foreach (var (bound, near, far) in new[] { (level.Ceil, 2500.0, 2500.0 + level.Ceil.Width), ((LevelBounds)level.Floor, 0.0, -level.Floor.Width) })
            {
                double nearArea = AreaAt(accepter, bound, near);
                Assert.True(nearArea > 0);
                Assert.Equal(nearArea, AreaAt(accepter, bound, far), 0);
            }
        }

        /// <summary>The triangles of an element's group lying flat at the given height (Y is up in the wrapper's objects).</summary>
        private static double AreaAt(CollectingAccepter accepter, AbstractChild element, double height) =>
            accepter.Groups[element].Cast<WrapperObject>().Where(o => o.Points.All(q => Math.Abs(q.Y - height) < 0.5)).Sum(TriangleArea);

        private static double Area(CollectingAccepter accepter, AbstractChild element) => accepter.Groups[element].Cast<WrapperObject>().Sum(TriangleArea);

        internal static double TriangleArea(WrapperObject o)
        {
            double sum = 0;
            for (int i = 0; i < o.IndexesCount; i += 3)
            {
                var a = o.Points[o.Indexes[i]]; var b = o.Points[o.Indexes[i + 1]]; var c = o.Points[o.Indexes[i + 2]];
                sum += global::GalmeRel.Float3.Cross(b - a, c - a).Length() / 2.0;
            }
            return sum;
        }
    }
}
