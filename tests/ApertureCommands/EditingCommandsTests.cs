using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
    /// <summary>
    /// One command of each kind of the issue (aperture, floor texture, roof bevel, light container) run on the
    /// small level through the program's command processor, then undone and redone, the level checked after
    /// each step. Most of these commands are internal to ApertureCommands, so they are made by name.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class EditingCommandsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ApertureCommandsEditing_" + Guid.NewGuid().ToString("N"));

        public EditingCommandsTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            Command.Processor.ClearStacks();
        }

        public void Dispose()
        {
            Command.Processor.ClearStacks();
            SmallLevel.Stop();
            Directory.Delete(folder, true);
        }

        private static object Make(string typeName, params object[] args)
        {
            Type type = typeof(MaterialCommands).Assembly.GetType("ApertureCommands." + typeName, true);
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        private static void Step(Action action)
        {
            action();
            SmallLevel.Update();
        }

        /// <summary>
        /// A window put on the front face of the left room's bottom wall, 1500 along it and centred 1500 high:
        /// it belongs to the wall at that place; undo takes it off the wall, redo puts it back.
        /// </summary>
        [Fact]
        public void CreateAperture_PutsAWindowIntoTheWall_UndoTakesItOut_RedoPutsItBack()
        {
            Level level = SmallLevel.Build(out _, out _);
            Wall wall = level.Walls[0];
            ConstructionFace face = null;
            foreach (ConstructionFace f in wall.AllFaces)
                if (f.Type == ConstructionFaceType.FrontSide) face = f;
            var window = new StandardWindow(1000, 1200);

            Step(() => ((Command)Make("CreateApertureCommand", window, face, new Point2D(1500, 1500))).Invoke(true));
            Assert.Same(wall, window.Owner);
            Assert.Contains(window, level.Apertures);
            Assert.Equal(900, window.MountingHeight, 3);

            Step(() => Command.Processor.Undo(true));
            Assert.Null(window.Owner);

            Step(() => Command.Processor.Redo(true));
            Assert.Same(wall, window.Owner);
        }

        /// <summary>
        /// The current window widened to 1200, then the door made current: undo gives the window its 1000
        /// back and leaves the door at 900.
        /// </summary>
        [Fact]
        public void ApertureWidth_UndoAfterAnotherApertureIsCurrent_RestoresTheChangedOne()
        {
            Level level = SmallLevel.Build(out _, out DoorAperture door);
            Wall wall = level.Walls[0];
            ConstructionFace face = null;
            foreach (ConstructionFace f in wall.AllFaces)
                if (f.Type == ConstructionFaceType.FrontSide) face = f;
            var window = new StandardWindow(1000, 1200);
            Step(() => ((Command)Make("CreateApertureCommand", window, face, new Point2D(1500, 1500))).Invoke(true));
            level.CurrentAperture = window;

            Step(() => ((Command)Make("ApertureWidthCommand", "Set width", 1200.0, null)).Invoke(true));
            Assert.Equal(1200, window.Width, 3);

            level.CurrentAperture = door;
            Step(() => Command.Processor.Undo(true));
            Assert.Equal(1000, window.Width, 3);
            Assert.Equal(900, door.Width, 3);
        }

        /// <summary>
        /// A hollow 2480 high laid out on a 2500 wall keeps 50 clear below the top: it is cut to 2450 and
        /// stands on the floor, not 30 below it.
        /// </summary>
        [Fact]
        public void ApertureLayout_TallHollow_IsCutBelowTheTopMargin_NotSunkBelowTheFloor()
        {
            Level level = SmallLevel.Build(out _, out _);
            Wall wall = level.Walls[0];
            var hollow = new Hollow(800, 2480, 100);

            Step(() => new ApertureLayout(hollow, wall, new Point2D(1500, 0)).Invoke(true));
            Assert.Same(wall, hollow.Owner);
            Assert.Equal(0, hollow.MountingHeight, 3);
            Assert.Equal(2450, hollow.Height, 3);
        }

        /// <summary>
        /// The selected texture laid on the current room's floor: the floor's fill region becomes a region of that
        /// texture; undo gives the floor its old fill region back, redo the texture again.
        /// </summary>
        [Fact]
        public void ApplyFloorTexture_TexturesTheFloor_UndoRestoresTheOldFill_RedoTexturesAgain()
        {
            Level level = SmallLevel.Build(out _, out _);
            Room room = level.Rooms[0];
            level.Rooms.Current = room;
            var floor = (FilledRegion)room.Floor.Surface.MainRegion;
            Region oldFill = floor.FillRegion;
            Get.TextureSelector.CurrentTexture = new RegionMaterial(System.Drawing.Color.FromArgb(255, 120, 80, 40)) { DiffuseMap = new MemoryTextureSource(new byte[] { 1, 2, 3 }) };

            Step(() => ((Command)Make("ApplyFloorTextureCommand", "Apply floor texture")).Invoke(true));
            var textured = Assert.IsType<TexturedRegion>(floor.FillRegion);
            Assert.NotSame(oldFill, textured);
            Assert.True(textured.Material.HasTexture);

            Step(() => Command.Processor.Undo(true));
            Assert.Same(oldFill, floor.FillRegion);

            Step(() => Command.Processor.Redo(true));
            Assert.True(Assert.IsType<TexturedRegion>(floor.FillRegion).Material.HasTexture);
        }

        /// <summary>
        /// A roof bevel enabled on the left room's bottom wall at 1250 and 45 degrees; undo disables it again,
        /// redo enables it.
        /// </summary>
        [Fact]
        public void AddRoofBevel_EnablesTheBevel_UndoDisablesIt_RedoEnablesIt()
        {
            Level level = SmallLevel.Build(out _, out _);
            Wall wall = level.Walls[0];
            Assert.False(wall.RoofBevel.IsAvailable);

            Step(() => ((Command)Make("AddRoofBevelCommand", "Add roof bevel", wall, 1250.0, Math.PI / 4)).Invoke(true));
            Assert.True(wall.RoofBevel.IsAvailable);
            Assert.Equal(1250, wall.RoofBevel.MountingHeight, 3);
            Assert.Equal(Math.PI / 4, wall.RoofBevel.Angle, 6);

            Step(() => Command.Processor.Undo(true));
            Assert.False(wall.RoofBevel.IsAvailable);

            Step(() => Command.Processor.Redo(true));
            Assert.True(wall.RoofBevel.IsAvailable);
        }

        /// <summary>
        /// A light 2100 high copied to two points with no height given: both copies keep the light's 2100.
        /// </summary>
        [Fact]
        public void SetLightPoints_WithoutHeight_CopiesKeepTheLightsMountingHeight()
        {
            SmallLevel.Build(out _, out _);
            var light = new Light { MountingHeight = 2100 };
            int count = Get.Document.Lights.Count;

            Step(() => LightCommands.SetLightPoints(light, new List<Point2D> { new Point2D(1000, 1000), new Point2D(2000, 1000) }));
            Assert.Equal(count + 2, Get.Document.Lights.Count);
            Assert.Equal(2100, Get.Document.Lights[count].MountingHeight, 3);
            Assert.Equal(2100, Get.Document.Lights[count + 1].MountingHeight, 3);
        }

        /// <summary>
        /// The menu command on a chain of two lights, the current one among them, dissolves the chain: both
        /// lights stand alone and the document loses the container; undo brings the chain back, redo dissolves
        /// it again.
        /// </summary>
        [Fact]
        public void LightContainerCommand_DissolvesTheChain_UndoRebuildsIt_RedoDissolvesIt()
        {
            SmallLevel.Build(out _, out _);
            var first = new SpotLight();
            var second = new SpotLight();
            Get.Document.Lights.Add(first);
            Get.Document.Lights.Add(second);
            var chain = new SimpleChainLightContainer(new List<Light> { first, second });
            Get.Document.LightContainers.Add(chain);
            Get.CurLight = first;
            object command = Make("LightContainerCommand");

            Step(() => command.GetType().GetMethod("Invoke", new[] { typeof(object), typeof(global::Priteza.Framework.UI.Messages.IMessage) }).Invoke(command, new object[] { null, null }));
            Assert.Null(first.Container);
            Assert.Null(second.Container);
            Assert.DoesNotContain(chain, Get.Document.LightContainers);

            Step(() => Command.Processor.Undo(true));
            Assert.Same(chain, first.Container);
            Assert.Same(chain, second.Container);
            Assert.Contains(chain, Get.Document.LightContainers);

            Step(() => Command.Processor.Redo(true));
            Assert.Null(first.Container);
            Assert.DoesNotContain(chain, Get.Document.LightContainers);
        }

        /// <summary>
        /// Two lights at X 100 and 300 moved together by the light group to X 150: both move by 50, and undo
        /// puts each of them back, whichever light is current.
        /// </summary>
        [Fact]
        public void LightGroupDistanceX_MovesBothLights_UndoPutsEachBack()
        {
            SmallLevel.Build(out _, out _);
            var first = new Light { DistanceX = 100 };
            var second = new Light { DistanceX = 300 };
            Get.Document.Lights.Add(first);
            Get.Document.Lights.Add(second);

            Step(() => new LightGroup(new List<Light> { first, second }).DistanceX = 150);
            Assert.Equal(150, first.DistanceX);
            Assert.Equal(350, second.DistanceX);

            Step(() => Command.Processor.Undo(true));
            Assert.Equal(100, first.DistanceX);
            Assert.Equal(300, second.DistanceX);
        }
    }
}
