using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom3D;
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

        internal static Command Make(string typeName, params object[] args)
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

        /// <summary>A catalogue product (catalogue "TST", empty geometry) of the object type, with one connection point.</summary>
        private RoomObject Sanitary(string id, uint objectType, Punkt point, double thickness = 500)
        {
            string root = Path.Combine(folder, "Drametro");
            Directory.CreateDirectory(Path.Combine(root, "TST"));
            File.WriteAllText(Path.Combine(root, "TST", "TST_Var.xml"), "<VAR><Hersteller><Hersteller_ID>TST</Hersteller_ID><Name>Brand TST</Name></Hersteller></VAR>");
            File.WriteAllText(Path.Combine(root, "TST", "TST_Geo.xml"), "<GEO/>");
            DrametroDBManager.Initialise(root);
            global::Priteza.Datamodel.ExternalManagment.ExternalManagers.AddManager(global::Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance);
            var product = new SceneObject(VarObjectType.MF, new VarDatabaseObjektTableForignKey("MF", id), "Product " + id,
                default(global::Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema), DrametroDBManager.Instance["TST"], 400, thickness, 400);
            product.GeoObject = new GeoObject(1, 0, new XYZ(0, 0, 0), new XYZ(1, 1, 1), 0, 0, 0);
            product.OverridedSaniObjectTypeID = objectType;
            var drametroObject = new DrametroObject(product);
            drametroObject.CachedConnectionPoints.Add(point);
            return new RoomObject(drametroObject);
        }

        /// <summary>
        /// A bidet whose mixer sits on its upright socket, given a set whose bidet mixer has a lying pin: the new
        /// mixer fits no socket and a bidet takes no other placement, so the old mixer stays on the bidet.
        /// </summary>
        [Fact]
        public void ArmatureInsert_NewMixerFitsNoSocket_OldMixerStaysOnTheBidet()
        {
            Level level = SmallLevel.Build(out _, out _);
            Room room = level.Rooms[0];
            level.Rooms.Current = room;
            RoomObject bidet = Sanitary("1", 502001, new Socket(null, new Point3D(200, 100, 400), Vector3D.OrtX, Vector3D.OrtZ));
            bidet.Connector = new DefaultConnector { Location = new Point3D(1000, 600, 0) };
            room.RoomObjects.Add(bidet);
            RoomObject mixer = Sanitary("2", 102001, new Pin(null, Point3D.Zero, Vector3D.OrtX, Vector3D.OrtZ));
            room.RoomObjects.Add(mixer);
            mixer.Connector = new SocketConnector(bidet.Sockets[0]);
            var set = new ArmatureSet("Set", "TST", "Series", new Version(1, 0));
            set.GetObjectsOfType(SanitarySubCategoryTypes.ArmatureBidet).Add(Sanitary("3", 102002, new Pin(null, Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY)).SanitaryObject);

            new ArmatureInsertCommand("Armatures", set).Invoke(true);
            Assert.Contains(mixer, room.RoomObjects);
            Assert.Same(bidet, mixer.Connector.Parent);
        }

        /// <summary>
        /// The same in a WC combination: the new flush plate fits no socket of the WC and goes beside it, so the
        /// old plate is recorded as replaced and undo puts it back on the WC.
        /// </summary>
        [Fact]
        public void ArmatureInsert_NewPlateFitsNoSocketOfACombination_UndoPutsTheOldPlateBack()
        {
            Level level = SmallLevel.Build(out _, out _);
            Room room = level.Rooms[0];
            level.Rooms.Current = room;
            RoomObject wc = Sanitary("1", 508001, new Socket(null, new Point3D(200, 100, 400), Vector3D.OrtX, Vector3D.OrtZ));
            wc.Connector = new DefaultConnector { Location = new Point3D(1000, 600, 0) };
            var combi = new ObjectCombination(null, wc, SaniObjectType.WC, null, ShowerTypes.Tray, double.NaN);
            room.GroupObjects.Add(combi);
            combi.Add(wc);
            RoomObject plate = Sanitary("2", 503002, new Pin(null, Point3D.Zero, Vector3D.OrtX, Vector3D.OrtZ));
            combi.Add(plate);
            plate.Connector = new SocketConnector(wc.Sockets[0]);
            var set = new ArmatureSet("Set", "TST", "Series", new Version(1, 0));
            set.GetObjectsOfType(SanitarySubCategoryTypes.Flush).Add(Sanitary("3", 503003, new Pin(null, Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY), 20).SanitaryObject);

            new ArmatureInsertCommand("Armatures", set).Invoke(true);
            Command.Processor.Undo(true);
            Assert.Contains(plate, room.RoomObjects);
            Assert.Same(wc, plate.Connector?.Parent);
        }
    }
}
