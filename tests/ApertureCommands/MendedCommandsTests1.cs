using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
    /// <summary>
    /// Commands of ApertureCommands run on the small level through the program's command processor.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MendedCommandsTests1 : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "MendedCommands1_" + Guid.NewGuid().ToString("N"));

        private readonly global::Priteza.Framework.UI.ViewModes viewMode = Get.UIManager.ViewMode;

        public MendedCommandsTests1()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            Command.Processor.ClearStacks();
        }

        public void Dispose()
        {
            Get.UIManager.ViewMode = viewMode;
            Command.Processor.ClearStacks();
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private static Command Make(string typeName, params object[] args)
        {
            Type type = typeof(MaterialCommands).Assembly.GetType("ApertureCommands." + typeName, true);
            return (Command)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        /// <summary>A door without hinges given left hinges: undo takes them off again.</summary>
        [Fact]
        public void ApertureHinges_OnADoorWithoutHinges_IsUndone()
        {
            Level level = SmallLevel.Build(out _, out DoorAperture door);
            ((StandardAperture)door).HingesDirection = HingesDirections.None;
            level.CurrentAperture = door;

            new ApertureHingesCommand("Hinges", HingesDirections.Left).Invoke(true);
            Assert.Equal(HingesDirections.Left, ((StandardAperture)door).HingesDirection);

            Command.Processor.Undo(true);
            Assert.Equal(HingesDirections.None, ((StandardAperture)door).HingesDirection);
        }

        /// <summary>One light of a chain of three taken out: the chain of the other two stays in the document.</summary>
        [Fact]
        public void AssignLightContainer_DetachingOneOfThree_KeepsTheChainInTheDocument()
        {
            SmallLevel.Build(out _, out _);
            var lights = new List<Light> { new SpotLight(), new SpotLight(), new SpotLight() };
            var chain = new SimpleChainLightContainer(lights);
            Get.Document.LightContainers.Add(chain);

            Make("AssignLightContainerCommand", lights[0], null).Invoke(true);
            Assert.Null(lights[0].Container);
            Assert.Same(chain, lights[1].Container);
            Assert.Contains(chain, Get.Document.LightContainers);
        }

        /// <summary>A region on the floor with no outline of its own (it takes the floor's) made polygonal in the floor view.</summary>
        [Fact]
        public void ChangeRegionType_RegionWithoutFullArea_BecomesPolygonal()
        {
            Level level = SmallLevel.Build(out _, out _);
            level.Rooms.Current = level.Rooms[0];
            Get.UIManager.ViewMode = global::Priteza.Framework.UI.ViewModes.Floor;
            var region = new TexturedRegion();
            ((ContainerRegion)level.Rooms[0].Floor.Surface.MainRegion).CosmeticRegions.Add(region);

            Make("ChangeRegionTypeCommand", "Convert", region, RegionTypes.Polygonal).Invoke(true);
            Assert.Equal(RegionTypes.Polygonal, region.RegionType);
        }
    }
}
