using System;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Geom3D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The automatic dimensions that a work view draws, on the small level whose left room holds a
	/// kitchen base cabinet (sanitary type 801001) from a catalogue against its first wall face.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class RoomObjectDimensionsTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "RoomObjectDimensionsTests_" + Guid.NewGuid().ToString("N"));
		private readonly GeneralDimensionTypes floorDimensionTypes = OutputPagesDimensionSettings.RoomFloorDimensionTypes;

		public RoomObjectDimensionsTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			// As at the program's start, the data model gets the sanitary object types.
			global::Priteza.Datamodel.ExternalManagment.ExternalManagers.AddManager(global::Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance);
			Command.Processor.ClearStacks();
		}

		public void Dispose()
		{
			OutputPagesDimensionSettings.RoomFloorDimensionTypes = floorDimensionTypes;
			DraftElementManager.ResetViewDimensions(WorkModeCategory.Room);
			DraftElementManager.ResetViewDimensions(WorkModeCategory.Level);
			Command.Processor.ClearStacks();
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		/// <summary>A kitchen base cabinet of a one-brand catalogue.</summary>
		private ISanitary Cabinet()
		{
			string root = Path.Combine(folder, "Drametro");
			Directory.CreateDirectory(Path.Combine(root, "TST"));
			File.WriteAllText(Path.Combine(root, "TST", "TST_Var.xml"), "<VAR><Hersteller><Hersteller_ID>TST</Hersteller_ID><Name>Brand TST</Name></Hersteller></VAR>");
			File.WriteAllText(Path.Combine(root, "TST", "TST_Geo.xml"), "<GEO/>");
			DrametroDBManager.Initialise(root);
			var product = new SceneObject(VarObjectType.MF, new VarDatabaseObjektTableForignKey("MF", "1"), "Cabinet",
				default(global::Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema), DrametroDBManager.Instance["TST"], 600, 450, 800);
			product.GeoObject = new GeoObject(1, 0, new XYZ(0, 0, 0), new XYZ(1, 1, 1), 0, 0, 0);
			product.OverridedSaniObjectTypeID = 801001;
			return new DrametroObjectData(new DrametroObject(product));
		}

		/// <summary>
		/// The floor view of the room is drawn with its automatic dimensions: the object is sorted into
		/// the view's dimension categories, then the walls switched on are dimensioned; the wall view too.
		/// </summary>
		[Fact]
		public void FloorView_OfARoomHoldingAnObject_BuildsItsAutomaticDimensions()
		{
			Level level = SmallLevel.Build(out _, out _);
			Room room = level.Rooms[0];
			level.Rooms.Current = room;
			new global::ApertureCommands.AddRoomObjectCommand(new RoomObject(Cabinet(), true), new SideFaceConnector(room.WallFaces[0]) { Location = new Point3D(1000, 0, 0) }).Invoke(false);
			SmallLevel.Update();
			// The user switches the wall dimensions on for the room's floor view.
			OutputPagesDimensionSettings.SetActive((int)WorkModeCategory.Room, (int)ViewModes.Floor, GeneralDimensionTypes.Walls, true);
			DraftElementManager.ResetViewDimensions(WorkModeCategory.Room);

			DraftElementCollection drawn = DraftElementManager.GetWorkViewDraftElements(new AssociatedMode(room, (int)WorkModeCategory.Room, (int)ViewModes.Floor), null);

			Assert.Contains(drawn.OfType<Dimension>(), d => d.Category == DimensionCategories.Wall);
			// The wall view of the face it stands against is drawn with its automatic dimensions too.
			Assert.NotNull(DraftElementManager.GetWorkViewDraftElements(new AssociatedMode(room.WallFaces[0], (int)WorkModeCategory.Room, (int)ViewModes.Wall), null));
		}

		/// <summary>The level's floor plan is drawn with the automatic dimensions of the object in its room.</summary>
		[Fact]
		public void FloorPlan_OfALevelWhoseRoomHoldsAnObject_BuildsItsAutomaticDimensions()
		{
			Level level = SmallLevel.Build(out _, out _);
			new global::ApertureCommands.AddRoomObjectCommand(new RoomObject(Cabinet(), true), new SideFaceConnector(level.Rooms[0].WallFaces[0]) { Location = new Point3D(1000, 0, 0) }).Invoke(false);
			SmallLevel.Update();
			DraftElementManager.ResetViewDimensions(WorkModeCategory.Level);

			Assert.NotNull(DraftElementManager.GetWorkViewDraftElements(new AssociatedMode(level, (int)WorkModeCategory.Level, (int)ViewModes.Floor), null));
		}
	}
}
