using System;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.RoomEditor
{
	/// <summary>
	/// The room editor module as the module manager creates it, and its operations on the small level's left room
	/// (0..3000 x 0..3000, walls 150 thick), reached by their signatures as the tool bars and the browsers call them.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class RoomEditorModuleTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "RoomEditorModuleTests_" + Guid.NewGuid().ToString("N"));
		private readonly WorkModes workMode = Get.UIManager.WorkMode;
		private readonly ViewModes viewMode = Get.UIManager.ViewMode;
		private readonly SanitarySet sanitarySet = ObjectSetSelector.Instance.CurrentSanitarySet;

		public RoomEditorModuleTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			string descriptor = "[" + typeof(global::RoomEditor.ModuleImpl).Assembly.Location + "][1.0][{0cf80484-866d-4104-89d3-963fbb05dac3}]";
			Assert.IsType<global::RoomEditor.ModuleImpl>(Get.ModuleManager.GetModule(descriptor));
			Command.Processor.ClearStacks();
		}

		public void Dispose()
		{
			// The current sanitary set as before: a set applied in a test is no longer current nor listed.
			var selector = ObjectSetSelector.Instance;
			selector.SanitarySets.RemoveAll(set => set.DBName == "TST");
			typeof(ObjectSetSelector).GetField("currentSanitarySet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(selector, sanitarySet);
			Command.Processor.ClearStacks();
			Get.UIManager.WorkMode = workMode;
			Get.UIManager.ViewMode = viewMode;
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		/// <summary>A box-shaped object of the given size (a library object, no catalogue behind it).</summary>
		private static RoomObject Box(double width, double thickness, double height)
		{
			return new RoomObject(new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(System.Drawing.Color.White),
				GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, width, thickness, height), true)));
		}

		/// <summary>The left room current, with the object standing against its first wall face at the given distance.</summary>
		private static (Room, WallFace, RoomObject) RoomWithObject(double distance)
		{
			Level level = SmallLevel.Build(out _, out _);
			Room room = level.Rooms[0];
			level.Rooms.Current = room;
			WallFace face = (WallFace)room.WallFaces[0];
			RoomObject box = Box(600, 400, 800);
			new global::ApertureCommands.AddRoomObjectCommand(box, new SideFaceConnector(face) { Location = new Point3D(distance, 0, 0) }).Invoke(false);
			SmallLevel.Update();
			room.CurrentRoomObject = box;
			return (room, face, box);
		}

		/// <summary>How far along the face the middle of the object's footprint lies.</summary>
		private static double MiddleAlong(WallFace face, RoomElement element)
		{
			Vector2D along = new Vector2D(face.GlobalStartPoint, face.GlobalEndPoint);
			return new Vector2D(face.GlobalStartPoint, element.GetShapeOnGround().GetBounds().Center) * along * (1.0 / along.Length());
		}

		[Fact]
		public void TheModuleRegistersTheSignaturesThatOtherPartsCall()
		{
			foreach (string signature in new[]
			{
				"void RoomEditor::ApplySanitarySet(SanitarySet)", "void RoomEditor::ApplySanitaryLayoutTemplate(string)", "void RoomEditor::ApplySaniFastLayout()",
				"void RoomEditor::ApplyKitchenTemplate(string)", "void RoomEditor::ApplyArmatureSet(ArmatureSet)", "void RoomEditor::SetCurrentSanitarySet()",
				"void RoomEditor::SetCurrentSanitaryLayout(LayoutParameters)", "void RoomEditor::SaveLayoutSettings()", "ObjectSet RoomEditor::GetCurrentSet()",
				"void RoomEditor::CenterAperture(void)", "void RoomEditor::CenterRoomObject(void)", "void RoomEditor::ChangeRoomObject(RoomObject, RoomObject)",
				"void RoomEditor::CorrectOldGroupObject(GroupObject)", "void RoomEditor::PlaceTileToCountertop(AdvancedCounterTopMural, Tile)",
				"void RoomEditor::ShowGroupObjectProperties(GroupObject)", "void RoomEditor::ShowObjectVariations(RoomObject)", "void RoomEditor::HideVariationsPanel()",
				"void RoomEditor::SetItemVariationsButtonChecked()", "void RoomEditor::SetSanisetVariationsButtonChecked()", "void RoomEditor::ShowIn2D()",
				"void RoomEditor::ShowIn3D()", "void RoomEditor::UpdateCurLevelWallsVisibility()",
				"ShowerDrainGroup RoomEditor::ShowShowerDrainSystemPropertiesDialog(ShowerDrainGroupProperties, string)",
				"void Set3DTiles(bool use3DTiles)", "List<string, RoomObjectCollection>::GetKitchenPositions(void)",
			})
				Assert.True(Get.OperationManager.Exist(signature), signature);
			// The four that the designer's forms call are the designer module's (MiroTo), registered with its others.
			string miroTo = "[" + typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.Location + "][1.0][{C7ACBFC0-A40A-4528-8439-B1C698FCD3EC}]";
			typeof(global::Priteza.MiroTo.ModuleImpl).GetMethod("RegisterOperations", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(Get.ModuleManager.GetModule(miroTo, false), null);
			foreach (string signature in new[] { "void GetNewAvailableMaterialUpdateItems()", "void EditWallboardInAssistant(void)", "void Evolution::Hide()", "void ImportOldPriteza::Import()" })
				Assert.True(Get.OperationManager.Exist(signature), signature);
		}

		/// <summary>The align-to-centre button in object mode: the object moves along its wall to the wall's middle; undo puts it back.</summary>
		[Fact]
		public void CenterRoomObject_MovesTheObjectToTheMiddleOfItsWall_UndoPutsItBack()
		{
			var (room, face, box) = RoomWithObject(200);
			double before = MiddleAlong(face, box);
			Get.UIManager.WorkMode = WorkModes.RoomObject;

			Get.OperationManager.Execute("void RoomEditor::CenterRoomObject(void)", null);
			SmallLevel.Update();
			Assert.Equal(new Vector2D(face.GlobalStartPoint, face.GlobalEndPoint).Length() / 2, MiddleAlong(face, box), 1);

			Command.Processor.Undo(true);
			SmallLevel.Update();
			Assert.Equal(before, MiddleAlong(face, box), 1);
		}

		/// <summary>
		/// A catalogue product of the given object type and width, from the catalogue "TST" (an XML catalogue of a
		/// brand, without products of its own, read where the catalogue manager scans); the product's geometry is empty.
		/// </summary>
		private IDrametroDB catalogue;

		private ISanitary Product(string id, uint objectType, double width)
		{
			if (catalogue == null)
			{
				string root = Path.Combine(folder, "Drametro");
				Directory.CreateDirectory(Path.Combine(root, "TST"));
				File.WriteAllText(Path.Combine(root, "TST", "TST_Var.xml"), "<VAR><Hersteller><Hersteller_ID>TST</Hersteller_ID><Name>Brand TST</Name></Hersteller></VAR>");
				File.WriteAllText(Path.Combine(root, "TST", "TST_Geo.xml"), "<GEO/>");
				DrametroDBManager.Initialise(root);
				catalogue = DrametroDBManager.Instance["TST"];
				// As at the program's start, the data model gets the sanitary object types.
				global::Priteza.Datamodel.ExternalManagment.ExternalManagers.AddManager(global::Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance);
			}
			var product = new SceneObject(VarObjectType.MF, new VarDatabaseObjektTableForignKey("MF", id), "Product " + id,
				default(global::Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema), catalogue, width, 450, 800);
			product.GeoObject = new GeoObject(1, 0, new XYZ(0, 0, 0), new XYZ(1, 1, 1), 0, 0, 0);
			product.OverridedSaniObjectTypeID = objectType;
			return new DrametroObjectData(new DrametroObject(product));
		}

		/// <summary>
		/// A set dropped on the room (or its panel's Apply): the room's washbasin and WC are replaced by the set's
		/// washbasin and WC in their places, as one step that undo takes back.
		/// </summary>
		[Fact]
		public void ApplySanitarySet_ReplacesTheRoomsObjectsByTheSetsOfTheirKind_UndoBringsThemBack()
		{
			Level level = SmallLevel.Build(out _, out _);
			Room room = level.Rooms[0];
			level.Rooms.Current = room;
			foreach (var (product, distance) in new[] { (Product("1", 507010, 600), 300.0), (Product("2", 508004, 360), 1800.0) })
				new global::ApertureCommands.AddRoomObjectCommand(new RoomObject(product, true), new SideFaceConnector(room.WallFaces[0]) { Location = new Point3D(distance, 0, 0) }).Invoke(false);
			SmallLevel.Update();
			var set = new SanitarySet("Series B", "TST", "Series B", new Version(1, 0));
			Assert.True(set.AddObjectIfTypeFits(Product("11", 507010, 700)));
			Assert.True(set.AddObjectIfTypeFits(Product("12", 508004, 380)));
			string[] Products() => room.RoomObjects.Cast<RoomObject>().Select(o => o.SanitaryObject.ObjectID).OrderBy(id => id).ToArray();

			Get.OperationManager.Execute("void RoomEditor::ApplySanitarySet(SanitarySet)", set);
			SmallLevel.Update();
			Assert.Equal(new[] { "11", "12" }, Products());
			Assert.All(room.RoomObjects.Cast<RoomObject>(), o => Assert.Same(room.WallFaces[0], ((FaceConnector)o.Connector).Face));
			Assert.Same(set, ObjectSetSelector.Instance.CurrentSanitarySet);

			Command.Processor.Undo(true);
			SmallLevel.Update();
			Assert.Equal(new[] { "1", "2" }, Products());
		}

		/// <summary>
		/// The set panel's quick layout on the current set: the washbasin and the WC of the set are placed in the room
		/// (the layout looks them up under the names that the set's objects carry).
		/// </summary>
		[Fact]
		public void ApplySaniFastLayout_PlacesTheCurrentSetsWashbasinAndWC()
		{
			Level level = SmallLevel.Build(out _, out _);
			Room room = level.Rooms[0];
			level.Rooms.Current = room;
			var set = new SanitarySet("Series B", "TST", "Series B", new Version(1, 0));
			Assert.True(set.AddObjectIfTypeFits(Product("11", 507010, 600)));
			Assert.True(set.AddObjectIfTypeFits(Product("12", 508004, 380)));
			Get.OperationManager.Execute("void RoomEditor::ApplySanitarySet(SanitarySet)", set);

			Get.OperationManager.Execute("void RoomEditor::ApplySaniFastLayout()");
			SmallLevel.Update();
			var placed = room.RoomObjects.Cast<RoomObject>().Select(o => o.SanitaryObject?.ObjectID).ToArray();
			Assert.Contains("11", placed);
			Assert.Contains("12", placed);
		}

		/// <summary>As a catalogue object dropped on one of its kind: the new object takes the old one's place on the wall; undo brings the old one back.</summary>
		[Fact]
		public void ChangeRoomObject_PutsTheNewObjectInTheOldOnesPlace_UndoBringsTheOldOneBack()
		{
			var (room, face, box) = RoomWithObject(900);
			RoomObject wider = Box(800, 400, 800);

			Get.OperationManager.Execute("void RoomEditor::ChangeRoomObject(RoomObject, RoomObject)", box, wider);
			SmallLevel.Update();
			Assert.DoesNotContain(box, room.RoomObjects.Cast<RoomObject>());
			Assert.Contains(wider, room.RoomObjects.Cast<RoomObject>());
			Assert.Same(face, ((FaceConnector)wider.Connector).Face);
			Assert.Equal(800, wider.GetShapeOnGround().GetBounds().Width, 1);

			Command.Processor.Undo(true);
			Assert.Contains(box, room.RoomObjects.Cast<RoomObject>());
			Assert.DoesNotContain(wider, room.RoomObjects.Cast<RoomObject>());
		}

		/// <summary>
		/// The tool bars' Show in 3D and Show in 2D: the 3D view, then back to the 2D view it left. The main form, which
		/// switches the views for "void ChangeViewMode(ViewMode)", cannot load on Mono; the switch is registered here as
		/// it does it, by the view mode.
		/// </summary>
		[Fact]
		public void ShowIn3D_SwitchesToThe3DView_ShowIn2D_BackToTheWallView()
		{
			RoomWithObject(900);
			Get.OperationManager.Register(new global::Priteza.Framework.Module.Operations.Operation("void ChangeViewMode(ViewMode)", p => Get.UIManager.ViewMode = (ViewModes)p[0], ""));
			Get.UIManager.ViewMode = ViewModes.Wall;

			Get.OperationManager.Execute("void RoomEditor::ShowIn3D()", null);
			Assert.Equal(ViewModes.View3D, Get.UIManager.ViewMode);

			Get.OperationManager.Execute("void RoomEditor::ShowIn2D()");
			Assert.Equal(ViewModes.Wall, Get.UIManager.ViewMode);
		}

		/// <summary>Without a current room (a new project has none) a set, a centring or an exchange changes nothing and leaves no undo step.</summary>
		[Fact]
		public void WithoutACurrentRoom_NothingIsChanged()
		{
			Get.DocumentManager.NewMainDocument();
			Assert.Null(Get.CurRoom);
			Get.UIManager.WorkMode = WorkModes.RoomObject;

			Get.OperationManager.Execute("void RoomEditor::ApplySanitarySet(SanitarySet)", new global::Priteza.Datamodel.Sanitary.Sets.SanitarySet("Set", "TST", "Series", new Version(1, 0)));
			Get.OperationManager.Execute("void RoomEditor::CenterRoomObject(void)", null);
			Get.OperationManager.Execute("void RoomEditor::ChangeRoomObject(RoomObject, RoomObject)", Box(600, 400, 800), Box(800, 400, 800));
			Assert.False(Command.Processor.CanUndo());
		}
	}
}
