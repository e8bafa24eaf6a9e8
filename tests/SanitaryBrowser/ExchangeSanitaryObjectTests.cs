using System;
using System.Collections.Generic;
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

		private static object Exchange(RoomObject roomObject, ISanitary sanitary) =>
			Get.OperationManager.Execute("RoomObject ElneNo::ExchangeSanitaryObject(RoomObject, ISanitary)", roomObject, sanitary);

		/// <summary>A catalogue object put where its connector places it, as the placement puts it.</summary>
		private RoomObject Place(AbstractConnector connector, string id)
		{
			var placed = new RoomObject(Product(id, 507010, 600), true);
			new global::ApertureCommands.AddRoomObjectCommand(placed, connector).Invoke(false);
			placed.SetGlobalProperties(connector);
			placed.Angle = connector.RotationZ;
			return placed;
		}

		/// <summary>Where the object is drawn, to the millimetre: its place recomputed from its connector and the direction of its X axis (per mille).</summary>
		private static string Drawn(RoomObject roomObject)
		{
			Point3D at = roomObject.LocalConnectorMatrix.Transform(roomObject.Connector.Location);
			Vector3D ortX = roomObject.GlobalMatrix.Transform(Vector3D.OrtX);
			return string.Join(" ", new[] { at.X, at.Y, at.Z, 1000 * ortX.X, 1000 * ortX.Y }.Select(v => (int)Math.Round(v)));
		}

		[Fact]
		public void OnThreeWallsAndTheFloor_ExchangedUndoneAndRedoneTwice_EachIsDrawnWhereTheOldOneStood()
		{
			Level level = SmallLevel.Build(out _, out _);
			Room room = level.Rooms[0];
			level.Rooms.Current = room;
			// Three objects on three walls, one on the floor away from the walls and turned, each placed where its connector puts it.
			var connectors = new AbstractConnector[]
			{
				new SideFaceConnector(room.WallFaces[5]) { Location = new Point3D(900, 0, 0) },
				new SideFaceConnector(room.WallFaces[0]) { Location = new Point3D(1800, 0, 0) },
				new SideFaceConnector(room.WallFaces[3]) { Location = new Point3D(700, 0, 0) },
				new FloorConnector(room.Floor) { Location = new Point3D(1500, 1500, 0), RotationZ = 30 },
			};
			RoomObject[] olds = connectors.Select((connector, i) => Place(connector, (i + 1).ToString())).ToArray();
			SmallLevel.Update();
			Command.Processor.ClearStacks();
			string[] places = olds.Select(Drawn).ToArray();
			void AssertInPlace(RoomObject[] expected)
			{
				SmallLevel.Update();
				Assert.True(new HashSet<RoomObject>(room.RoomObjects.Cast<RoomObject>()).SetEquals(expected));
				Assert.Equal(places, expected.Select(Drawn));
			}

			RoomObject[] news = olds.Select(old => (RoomObject)Exchange(old, Product("1" + old.SanitaryObject.ObjectID, 507010, 600))).ToArray();
			AssertInPlace(news);
			for (int round = 0; round < 2; round++)
			{
				foreach (var _ in olds)
					Command.Processor.Undo(true);
				AssertInPlace(olds);
				foreach (var _ in olds)
					Command.Processor.Redo(true);
				AssertInPlace(news);
			}
		}

		/// <summary>One of two objects on a wall, grouped as the explorer groups them, exchanged, undone and redone: drawn where it stood.</summary>
		[Fact]
		public void InAGroup_ExchangedUndoneAndRedone_IsDrawnWhereTheOldOneStood()
		{
			Level level = SmallLevel.Build(out _, out _);
			Room room = level.Rooms[0];
			level.Rooms.Current = room;
			RoomObject[] grouped = new[] { 300.0, 1500.0 }.Select(distance => Place(new SideFaceConnector(room.WallFaces[5]) { Location = new Point3D(distance, 0, 0) }, "1")).ToArray();
			DralaVan.Executor.CreateGroup(grouped.Cast<RoomElement>().ToList());
			SmallLevel.Update();
			Command.Processor.ClearStacks();
			string place = Drawn(grouped[0]);

			var exchanged = (RoomObject)Exchange(grouped[0], Product("2", 507010, 600));
			SmallLevel.Update();
			Assert.Equal(place, Drawn(exchanged));
			Command.Processor.Undo(true);
			SmallLevel.Update();
			Assert.Equal(place, Drawn(grouped[0]));
			Command.Processor.Redo(true);
			SmallLevel.Update();
			Assert.Equal(place, Drawn(exchanged));
		}

		/// <summary>An object no longer in the room, or none, is not exchanged: the answer is null, not the room's current object.</summary>
		[Fact]
		public void ARefusedExchangeAnswersNull()
		{
			Level level = SmallLevel.Build(out _, out _);
			level.Rooms.Current = level.Rooms[0];
			RoomObject current = Place(new SideFaceConnector(level.Rooms[0].WallFaces[0]), "1");
			Assert.Same(current, Get.CurRoomObject);

			Assert.Null(Exchange(new RoomObject(Product("2", 507010, 600), true), Product("3", 507010, 600)));
			Assert.Null(Exchange(null, Product("3", 507010, 600)));
			Assert.Equal(new[] { current }, level.Rooms[0].RoomObjects.Cast<RoomObject>());
		}
	}
}
