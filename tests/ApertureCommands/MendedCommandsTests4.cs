using System;
using System.IO;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Forms;
using Priteza.Geom2D.Shapes;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
    /// <summary>
    /// Placement, region and page template commands of ApertureCommands run on the small level.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MendedCommandsTests4 : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "MendedCommands4_" + Guid.NewGuid().ToString("N"));

        public MendedCommandsTests4()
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

        /// <summary>A combination placed in a room without walls finds no connector: nothing is placed and nothing throws.</summary>
        [Fact]
        public void PlaceObjectCombination_NoConnectorFound_PlacesNothing()
        {
            Get.DocumentManager.NewMainDocument();
            var room = new Room();
            Get.CurLevel.Rooms.Add(room);
            Get.CurLevel.Rooms.Current = room;
            var combination = new ObjectCombination(null, SaniObjectType.WC, SaniMuralTypes.No);

            MendedCommandsTests1.Make("PlaceObjectCombinationCommand", "Place", combination, 0.0).Invoke(true);
            Assert.DoesNotContain(combination, room.GroupObjects);
        }

        /// <summary>The small level's left room current, its floor holding two regions, the first on top.</summary>
        private static (FilledRegion, TexturedRegion, TexturedRegion) FloorWithTwoRegions()
        {
            Level level = SmallLevel.Build(out _, out _);
            level.Rooms.Current = level.Rooms[0];
            var main = (FilledRegion)level.Rooms[0].Floor.Surface.MainRegion;
            var first = new TexturedRegion { FullArea = new Area(0, 0, 400, 200) };
            var second = new TexturedRegion { FullArea = new Area(0, 0, 200, 400) };
            main.CosmeticRegions.Insert(0, second);
            main.CosmeticRegions.Insert(0, first);
            return (main, first, second);
        }

        /// <summary>Two regions on the floor, the first current: the command given the second moves the second to the top.</summary>
        [Fact]
        public void RegionRemoval_TargetRegionNotCurrent_MovesTheTargetToTop()
        {
            var (main, first, second) = FloorWithTwoRegions();
            Get.CurRegion = first;
            Assert.Same(first, Get.CurRegion);

            var command = new RegionRemovalCommand(second);
            Assert.True(command.IsAvailable);
            command.Invoke(null, null);
            Assert.Same(second, main.CosmeticRegions[0]);
            Assert.Same(first, main.CosmeticRegions[1]);
        }

        /// <summary>Two regions on the floor, the second current: the command given the first sends the first to the back.</summary>
        [Fact]
        public void RegionInsert_TargetRegionNotCurrent_SendsTheTargetToBack()
        {
            var (main, first, second) = FloorWithTwoRegions();
            Get.CurRegion = second;

            var command = new RegionInsertCommand(first);
            Assert.True(command.IsAvailable);
            command.Invoke(null, null);
            Assert.Same(second, main.CosmeticRegions[0]);
            Assert.Same(first, main.CosmeticRegions[1]);
        }

        /// <summary>Saving a page template suggests a numbered name inside the templates folder.</summary>
        [Fact]
        public void SavePageTemplate_SuggestsANameInTheTemplatesFolder()
        {
            string title = null;
            SetTitleForm form = CommonForms.SetTitleForm;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) => { if (!form.Visible) return; timer.Stop(); title = form.Title; form.PerformCancelButtonClick(); };
                timer.Start();
                new SavePageTemplateCommand().Invoke(null, null);
            }
            Assert.StartsWith("template", title);
        }
    }
}
