using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
	/// <summary>Worktop, decoration and cabinet equipment commands run on the small level's left room.</summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedCommandsTests2 : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "MendedCommandsTests2_" + Guid.NewGuid().ToString("N"));

		public MendedCommandsTests2()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			ExternalManagers.AddManager(global::Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance);
			Command.Processor.ClearStacks();
		}

		public void Dispose()
		{
			Command.Processor.ClearStacks();
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		/// <summary>A room object of the IDM object placed against the left room's first wall.</summary>
		private static (Room, RoomObject) Placed(IDMObject idmObject)
		{
			Room room = SmallLevel.Build(out _, out _).Rooms[0];
			room.Level.Rooms.Current = room;
			idmObject.ProductGroup = idmObject.ProductGroup ?? new IDMProductGroup { Series = new IDMSeries { DatabaseInfo = new IDMDatabaseInfo { ID = "NOCATALOGUE" } } };
			var roomObject = new RoomObject(new IDMObjectData(idmObject), true);
			new AddRoomObjectCommand(roomObject, new SideFaceConnector(room.WallFaces[0]) { Location = new Point3D(300, 0, 0) }).Invoke(false);
			return (room, roomObject);
		}

		private static IDMObject Cabinet(params IDMEquipmentTypes[] equipments) => new IDMObject
		{
			BasicProfile = new IDMBasicProfile(2), GeneratePlinth = false, GenerateWorktop = false,
			TypeKey = new IDMTypeKey { TK_TYPE = (uint)IDMTypeKeys.Cabinet, TK_EQUIPMENTS = equipments.Select(e => new IDMTkEquipment { TK_EQUIPMENT_NO = (uint)e }).ToList() }
		};

		/// <summary>Recreating an ungrouped worktop replaces it: the room holds the new worktop only.</summary>
		[Fact]
		public void UngroupedWorktopRecreated_IsReplaced()
		{
			var (room, worktop) = Placed(new IDMWorktopObject(Cabinet(), null, null));
			new CreateWorktopCommand(worktop, new Point2D(300, 0)).Invoke(false);
			RoomObject created = Assert.Single(room.RoomObjects.Cast<RoomObject>());
			Assert.NotSame(worktop, created);
		}

		/// <summary>A flip where no tile is under the point leaves nothing to undo.</summary>
		[Fact]
		public void FlipMissingEveryTile_HasNothingToUndo()
		{
			SmallLevel.Build(out _, out _);
			Command flip = MendedCommandsTests1.Make("FlipDecorationCommand", "Flip", ViewModes.none, new Point2D(-9000, -9000), 0.0, 1);
			Assert.Same(Command.DoNothing, flip.RunInternal());
		}

		/// <summary>A cabinet holding a microwave gets one microwave in the room.</summary>
		[Fact]
		public void CabinetWithMicrowave_GetsOneMicrowave()
		{
			// An empty catalogue folder: the builders run without brand databases.
			global::Priteza.Framework.DB.IDM.IDMDbManager.Initialise(folder, "English");
			var (room, cabinet) = Placed(Cabinet(IDMEquipmentTypes.Microwave));
			// A microwave proxy with its own shape, as the catalogue hands one over.
			var proxy = (IDMMicrowaveObject)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(IDMMicrowaveObject));
			proxy.TypeKey = Cabinet(IDMEquipmentTypes.Microwave).TypeKey;
			proxy.TypeKey.TK_TYPE = (uint)IDMTypeKeys.ElectricalEquipment;
			typeof(IDMEquipmentProxy).GetField("m_object3D", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(proxy,
				new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(System.Drawing.Color.White), GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 500, 300, 300), true, false)));
			MendedCommandsTests1.Make("IDMObjectEquipmentCreationCommand", cabinet, new List<IDMEquipmentProxy> { proxy }).Invoke(false);
			Assert.Single(room.RoomObjects.Cast<RoomObject>().Where(o => (o.SanitaryObject as IDMObjectData)?.IDMObject is IDMMicrowaveObject));
		}
	}
}
