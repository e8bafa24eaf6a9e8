using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom3D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The kitchen dialogs' registry (internal to the module, so reached by name) applying the appliance chosen for an
	/// equipment type to the current room of the small level, then undone and redone through the command processor.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class SanitaryRegistryTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "SanitaryRegistryTests_" + Guid.NewGuid().ToString("N"));
		private readonly Type registryType = typeof(global::Priteza.ElneNo.ModuleImpl).Assembly.GetType("SanitaryBrowser.SanitaryRegistry", true);
		private object Registry => registryType.GetProperty("Instance").GetValue(null);

		public SanitaryRegistryTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			// As at the program's start, the data model gets the sanitary object types.
			global::Priteza.Datamodel.ExternalManagment.ExternalManagers.AddManager(global::Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance);
			Command.Processor.ClearStacks();
		}

		public void Dispose()
		{
			registryType.GetMethod("SetEquipmentSanitary").Invoke(Registry, new object[] { IDMEquipmentTypes.EqOven, null });
			Command.Processor.ClearStacks();
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		/// <summary>An appliance of the kitchen's kind, without a parent cabinet or a database behind it.</summary>
		private class Appliance : IDMEquipmentProxy
		{
			public Appliance() : base(null) => TypeKey = new IDMTypeKey { TK_TYPE = (uint)IDMTypeKeys.EquipmentElectricalAppliance, TK_EQUIPMENTS = new List<IDMTkEquipment> { new IDMTkEquipment { TK_EQUIPMENT_NO = (uint)IDMEquipmentTypes.EqOven } } };
		}

		/// <summary>
		/// An oven placeholder stands in the room; with an oven chosen for that type, applying the room changes adds the
		/// oven at the placeholder's connector; undo takes it out again, redo puts it back.
		/// </summary>
		[Fact]
		public void ApplyRoomChanges_AddsTheChosenOvenAtThePlaceholder_UndoTakesItOut_RedoPutsItBack()
		{
			Level level = SmallLevel.Build(out _, out _);
			Room room = level.Rooms[0];
			level.Rooms.Current = room;
			var placeholder = new RoomObject(new IDMObjectData(new Appliance()), true) { Connector = new DefaultConnector { Location = new Point3D(1000, 600, 850) } };
			room.RoomObjects.Add(placeholder);
			var oven = new IDMObjectData(new Appliance());
			registryType.GetMethod("SetEquipmentSanitary").Invoke(Registry, new object[] { IDMEquipmentTypes.EqOven, oven });

			Assert.True((bool)registryType.GetMethod("ApplyRoomChanges").Invoke(Registry, new object[] { null }));
			SmallLevel.Update();
			RoomObject added = Assert.Single(room.RoomObjects.Cast<RoomObject>(), o => o.SanitaryObject == oven);
			Assert.Equal(new Point3D(1000, 600, 850), added.Connector.Location);
			Assert.NotSame(placeholder.Connector, added.Connector);

			Command.Processor.Undo(true);
			Assert.DoesNotContain(added, room.RoomObjects.Cast<RoomObject>());
			Assert.Contains(placeholder, room.RoomObjects.Cast<RoomObject>());

			Command.Processor.Redo(true);
			Assert.Contains(added, room.RoomObjects.Cast<RoomObject>());
		}
	}
}
