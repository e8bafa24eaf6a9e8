using System;
using System.Linq;
using System.Reflection;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom3D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// "RoomObject ElneNo::ExchangeSanitaryObject(RoomObject, ISanitary)": a catalogue object put in the place of a
	/// sanitary object standing in the small level's left room.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class ExchangeSanitaryObjectTests : IDisposable
	{
		/// <summary>The room editor's tests: their set-up (small level, room editor module) and their catalogue products.</summary>
		private readonly RoomEditor.RoomEditorModuleTests roomEditor = new RoomEditor.RoomEditorModuleTests();

		public ExchangeSanitaryObjectTests()
		{
			string descriptor = "[" + typeof(global::Priteza.ElneNo.ModuleImpl).Assembly.Location + "][1.0][{9f58a2d8-3164-4514-9f26-7d011a8d3d6c}]";
			Assert.IsType<global::Priteza.ElneNo.ModuleImpl>(Get.ModuleManager.GetModule(descriptor));
		}

		public void Dispose() => roomEditor.Dispose();

		private ISanitary Product(string id, uint objectType, double width) =>
			(ISanitary)typeof(RoomEditor.RoomEditorModuleTests).GetMethod("Product", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(roomEditor, new object[] { id, objectType, width });

		[Fact]
		public void TheNewObjectStandsInTheOldOnesPlace_UndoAndRedoLeaveOneObjectInTheRoom()
		{
			Level level = SmallLevel.Build(out _, out _);
			Room room = level.Rooms[0];
			level.Rooms.Current = room;
			var old = new RoomObject(Product("1", 507010, 600), true);
			new global::ApertureCommands.AddRoomObjectCommand(old, new SideFaceConnector(room.WallFaces[2]) { Location = new Point3D(900, 0, 0) }).Invoke(false);
			// Its place in the room taken from the wall face it stands against.
			old.SetGlobalProperties(old.Connector);
			SmallLevel.Update();
			Command.Processor.ClearStacks();
			Point3D place = old.GlobalConnector.Location;

			var exchanged = (RoomObject)Get.OperationManager.Execute("RoomObject ElneNo::ExchangeSanitaryObject(RoomObject, ISanitary)", old, Product("2", 507010, 600));
			SmallLevel.Update();
			Assert.Equal(new[] { exchanged }, room.RoomObjects.Cast<RoomObject>());
			Assert.True(place.Equals(exchanged.GlobalConnector.Location, 1e-6), exchanged.GlobalConnector.Location.ToString());

			Command.Processor.Undo(true);
			SmallLevel.Update();
			Assert.Equal(new[] { old }, room.RoomObjects.Cast<RoomObject>());
			Assert.True(place.Equals(old.GlobalConnector.Location, 1e-6), old.GlobalConnector.Location.ToString());

			Command.Processor.Redo(true);
			SmallLevel.Update();
			Assert.Equal(new[] { exchanged }, room.RoomObjects.Cast<RoomObject>());
			Assert.True(place.Equals(exchanged.GlobalConnector.Location, 1e-6), exchanged.GlobalConnector.Location.ToString());
		}
	}
}
