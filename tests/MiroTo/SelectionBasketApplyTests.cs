using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Document.Selectors;
using Priteza.Geom3D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MiroTo
{
	/// <summary>
	/// The selection basket's "Apply all" and "Replace objects in the room". The basket control cannot load on Mono (its
	/// QR connection control holds a WPF ElementHost): its handlers are followed through the code beneath them, with the
	/// room objects that the basket's reader (SelectionBasketManager.GetSanitary) hands them: "Apply all"'s command, and
	/// "Replace objects"' replacement of an object that has one of its kind in the room.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class SelectionBasketApplyTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "SelectionBasketApplyTests_" + Guid.NewGuid().ToString("N"));
		private readonly SanitarySet sanitarySet = ObjectSetSelector.Instance.CurrentSanitarySet;

		public SelectionBasketApplyTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			// As at the program's start, the data model gets the sanitary object types.
			global::Priteza.Datamodel.ExternalManagment.ExternalManagers.AddManager(global::Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance);
			Command.Processor.ClearStacks();
		}

		public void Dispose()
		{
			ObjectSetSelector.Instance.SanitarySets.RemoveAll(set => set.DBName == "Basket");
			typeof(ObjectSetSelector).GetField("currentSanitarySet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ObjectSetSelector.Instance, sanitarySet);
			Command.Processor.ClearStacks();
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		private Room CurrentRoom()
		{
			Level level = SmallLevel.Build(out _, out _);
			level.Rooms.Current = level.Rooms[0];
			return level.Rooms[0];
		}

		private IDrametroDB catalogue;

		/// <summary>A catalogue product of the given sanitary object type (as the room editor's tests make them).</summary>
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
			}
			var product = new SceneObject(VarObjectType.MF, new VarDatabaseObjektTableForignKey("MF", id), "Product " + id,
				default(global::Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema), catalogue, width, 450, 800);
			product.GeoObject = new GeoObject(1, 0, new XYZ(0, 0, 0), new XYZ(1, 1, 1), 0, 0, 0);
			product.OverridedSaniObjectTypeID = objectType;
			return new DrametroObjectData(new DrametroObject(product));
		}

		/// <summary>The basket's objects become the current set, which the fast layout places; undo takes them out again.</summary>
		[Fact]
		public void ApplyAll_PlacesTheBasketsTwoObjectsInTheRoom_UndoTakesThemOut()
		{
			Room room = CurrentRoom();
			var basket = new List<RoomObject> { new RoomObject(Product("11", 507010, 600), true), new RoomObject(Product("12", 508004, 380), true) };

			var command = (Command)Activator.CreateInstance(typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.GetType("Priteza.MiroTo.SelectionBasket.AutoCreateRoomFromBasketCommand", true), basket);
			command.Invoke(true);
			SmallLevel.Update();

			var placed = room.RoomObjects.Cast<RoomObject>().Select(o => o.SanitaryObject?.ObjectID).ToArray();
			Assert.Contains("11", placed);
			Assert.Contains("12", placed);

			Command.Processor.Undo(true);
			SmallLevel.Update();
			Assert.Empty(room.RoomObjects);
		}

		/// <summary>A placed sink of the IDM catalogue's kind (an equipment proxy), without a database behind it.</summary>
		private class Sink : IDMEquipmentProxy
		{
			public Sink() : base(null) => TypeKey = SinkKey();
		}

		/// <summary>A sink of a catalogue, as the IDM database reads it.</summary>
		private static IDMObject Catalogued(string id) => new IDMObject(id)
		{
			TypeKey = SinkKey(),
			ProductGroup = new IDMProductGroup { Name = "Sinks", Series = new IDMSeries { ID = "S", Name = "Sinks", DatabaseInfo = new IDMDatabaseInfo { ID = "TST", Name = "TST", NativeBrandName = "TST" } } }
		};

		private static IDMTypeKey SinkKey() => new IDMTypeKey { TK_TYPE = (uint)IDMTypeKeys.Sink, TK_EQUIPMENTS = new List<IDMTkEquipment> { new IDMTkEquipment { TK_EQUIPMENT_NO = (uint)IDMEquipmentTypes.TE_SINK } } };

		[Fact]
		public void ReplaceObjects_ReplacesThePlacedSinkByTheBaskets_UndoPutsItBack()
		{
			Room room = CurrentRoom();
			var placed = new Sink();
			var previous = Catalogued("Placed sink");
			placed.OriginalIDMObject = previous;
			room.RoomObjects.Add(new RoomObject(new IDMObjectData(placed), true) { Connector = new DefaultConnector { Location = new Point3D(1000, 600, 850) } });
			RoomObject basketSink = new RoomObject(new IDMObjectData(Catalogued("Chosen sink")), true);

			// As the handler replaces each basket object that has one of its kind in the room.
			Assert.True(global::ApertureCommands.ReplaceSanitaryObjectCommand.CanReplaceInRoom(Get.CurRoom, basketSink));
			new global::ApertureCommands.ReplaceSanitaryObjectCommand(basketSink).Invoke(true);
			Assert.Equal("Chosen sink", placed.OriginalIDMObject.ID);

			Command.Processor.Undo(true);
			Assert.Same(previous, placed.OriginalIDMObject);
		}
	}
}
