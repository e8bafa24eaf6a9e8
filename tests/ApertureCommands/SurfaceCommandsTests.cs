using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.Materials.MaterialsInfo;
using Priteza.Geom2D.Shapes;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
    /// <summary>
    /// Editing commands of ApertureCommands run on the small level of two rooms through the program's command
    /// processor (Command.Processor), each undone and redone, the level checked after every step.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class SurfaceCommandsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ApertureCommands_" + Guid.NewGuid().ToString("N"));

        public SurfaceCommandsTests()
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

        private static List<Region> CosmeticRegions(Surface surface) => ((ContainerRegion)surface.MainRegion).CosmeticRegions.ToList();

        /// <summary>
        /// As the room snapshot applies a surface's layout to another: the left floor's region is copied onto the
        /// right floor as a copy of its own, the right floor's own regions come back on undo and a fresh copy on redo.
        /// </summary>
        [Fact]
        public void ChangeSurfaceRegions_CopiesTheRegions_UndoPutsTheOldOnesBack_RedoCopiesAgain()
        {
            Level level = SmallLevel.Build(out _, out _);
            Surface source = level.Rooms[0].Floor.Surface;
            Surface destination = level.Rooms[1].Floor.Surface;
            var region = new TexturedRegion { FullArea = new Area(new Rectangle2D(100, 100, 500, 400)) };
            ((ContainerRegion)source.MainRegion).CosmeticRegions.Add(region);
            List<Region> before = CosmeticRegions(destination);
            Type type = typeof(MaterialCommands).Assembly.GetType("ApertureCommands.ChangeSurfaceRegionsCommand");
            var command = (Command)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { destination, source }, null);

            command.Invoke(true);
            SmallLevel.Update();
            Region copy = Assert.Single(CosmeticRegions(destination));
            Assert.NotSame(region, copy);
            Assert.Equal(region.FullArea.GetBounds().ToString(), copy.FullArea.GetBounds().ToString());

            Command.Processor.Undo(true);
            SmallLevel.Update();
            Assert.Equal(before, CosmeticRegions(destination));

            Command.Processor.Redo(true);
            SmallLevel.Update();
            Region again = Assert.Single(CosmeticRegions(destination));
            Assert.NotSame(region, again);
            Assert.Equal(region.FullArea.GetBounds().ToString(), again.FullArea.GetBounds().ToString());
        }

        /// <summary>
        /// As the sanitary tiling puts a region on a given wall face (surface view, no click points): the region lands
        /// first on that face's surface with the construction built from its area; undo takes it off.
        /// </summary>
        [Fact]
        public void CreateRegionOnAGivenWallFace_PutsTheRegionWithItsConstructionOnIt_UndoTakesItOff()
        {
            Level level = SmallLevel.Build(out _, out _);
            Room room = level.Rooms[0];
            level.Rooms.Current = room;
            Surface surface = room.WallFaces[0].Surface;
            List<Region> before = CosmeticRegions(surface);
            Type type = typeof(MaterialCommands).Assembly.GetType("ApertureCommands.CreateRegionCommand");
            var command = (Command)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { new Area(new Rectangle2D(100, 100, 500, 400)), surface, global::Priteza.Framework.UI.ViewModes.SURFACE }, null);

            command.Invoke(true);
            SmallLevel.Update();
            Assert.Equal(before.Count + 1, CosmeticRegions(surface).Count);
            var region = Assert.IsType<TexturedRegion>(CosmeticRegions(surface)[0]);
            Assert.NotNull(region.ConstructionShape);
            Assert.NotEmpty(region.ConstructionShape);

            Command.Processor.Undo(true);
            SmallLevel.Update();
            Assert.Equal(before, CosmeticRegions(surface));
        }

        /// <summary>
        /// As the materials list applies a texture to the floor: every material of the current room's floor equal to
        /// the chosen one takes the texture's parameters in one undo step; undo gives back the old colour and no map,
        /// redo the map again.
        /// </summary>
        [Fact]
        public void ExchangeMaterials_TexturesTheFloor_UndoRestoresIt_RedoTexturesAgain()
        {
            Level level = SmallLevel.Build(out _, out _);
            Room room = level.Rooms[0];
            level.Rooms.Current = room;
            RegionMaterial floorMaterial = ((ContainerRegion)room.Floor.Surface.MainRegion).RegionsInHiererhy.OfType<TexturedRegion>().Select(r => r.Material).First(m => m != null);
            System.Drawing.Color oldColor = floorMaterial.Diffuse;
            var texture = new RegionMaterial(System.Drawing.Color.FromArgb(255, 120, 80, 40)) { DiffuseMap = new MemoryTextureSource(new byte[] { 1, 2, 3 }) };
            List<Material> floorMaterials = MaterialsHelper.GetSameMaterials(new Tuple<Material, MaterialOwner>(floorMaterial, MaterialOwner.Floor));
            Assert.NotEmpty(floorMaterials);

            MaterialCommands.ExchangeMaterials(floorMaterials, texture);
            SmallLevel.Update();
            Assert.True(floorMaterial.HasTexture);
            Assert.Equal(texture.Diffuse, floorMaterial.Diffuse);

            Command.Processor.Undo(true);
            SmallLevel.Update();
            Assert.False(floorMaterial.HasTexture);
            Assert.Equal(oldColor, floorMaterial.Diffuse);

            Command.Processor.Redo(true);
            SmallLevel.Update();
            Assert.True(floorMaterial.HasTexture);
        }
    }
}
