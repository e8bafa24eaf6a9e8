using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Forms;
using Priteza.Framework.Module.Operations;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
	/// <summary>
	/// The explorers' actions (DralaVan) on the small level's left room: a room object taken out of its group and cut
	/// in the room elements tree, the wall explorer's entries, and the lights explorer's sun offset.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class ExplorerGroupActionsTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "ExplorerGroupActionsTests_" + Guid.NewGuid().ToString("N"));

		public ExplorerGroupActionsTests()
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

		/// <summary>Two boxes against the left room's first wall, grouped as the explorer groups them (or left apart).</summary>
		internal static (Room, RoomObject, RoomObject) RoomWithGroupOfTwoBoxes(bool grouped = true)
		{
			Level level = SmallLevel.Build(out _, out _);
			Room room = level.Rooms[0];
			level.Rooms.Current = room;
			var boxes = new List<RoomObject>();
			foreach (double distance in new[] { 300.0, 1500.0 })
			{
				var box = new RoomObject(new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(System.Drawing.Color.White),
					GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 600, 400, 800), true, false)));
				new global::ApertureCommands.AddRoomObjectCommand(box, new SideFaceConnector(room.WallFaces[0]) { Location = new Point3D(distance, 0, 0) }).Invoke(false);
				// Its place in the room taken from the wall face it stands against.
				box.SetGlobalProperties(box.Connector);
				boxes.Add(box);
			}
			SmallLevel.Update();
			if (grouped)
			{
				Executor.CreateGroup(boxes.Cast<RoomElement>().ToList());
				SmallLevel.Update();
			}
			return (room, boxes[0], boxes[1]);
		}

		/// <summary>
		/// The tree's drag-out and the room object's "Remove from group" entry (on the object selected in the tree): the
		/// object leaves its group for the room, the group keeps the other; undo puts it back.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void RoomObjectTakenOutOfItsGroup_StandsInTheRoom_UndoPutsItBack(bool throughEntry)
		{
			var (room, first, second) = RoomWithGroupOfTwoBoxes();
			GroupObject group = first.Group;
			Assert.NotNull(group);

			if (throughEntry)
			{
				Executor.ExecuteSelectElementCommand(first);
				var remove = new ActionDeleteRemoveGroup();
				Assert.True(remove.Enabled);
				remove.PerformClick();
			}
			else
				Executor.RemoveRoomObjectFromGroup(first);
			SmallLevel.Update();
			Assert.Null(first.Group);
			Assert.Contains(first, room.RoomObjects.Cast<RoomObject>());
			Assert.Equal(new[] { second }, group.RoomObjects);

			Command.Processor.Undo(true);
			SmallLevel.Update();
			Assert.Same(group, first.Group);
			Assert.Equal(2, group.RoomObjects.Count);
		}

		/// <summary>Cut on a placed box selected in the tree: the box leaves the room and its copy is on the clipboard; undo puts it back.</summary>
		[Fact]
		public void PlacedObjectCut_LeavesTheRoomForTheClipboard_UndoPutsItBack()
		{
			var (room, first, second) = RoomWithGroupOfTwoBoxes(false);
			Executor.ExecuteSelectElementCommand(first);

			var cut = new ActionCutToClipboard();
			Assert.True(cut.Enabled);
			cut.PerformClick();
			SmallLevel.Update();
			Assert.Equal(new[] { second }, room.RoomObjects.Cast<RoomObject>());
			var copied = Assert.IsAssignableFrom<GroupObject>(global::Priteza.Framework.Clipboard.Clipboard.GetDataReference().Object);
			RoomObject copy = Assert.Single(copied.RoomObjects);
			Assert.NotSame(first, copy);
			Assert.Equal(first.Width, copy.Width);

			Command.Processor.Undo(true);
			SmallLevel.Update();
			Assert.Contains(first, room.RoomObjects.Cast<RoomObject>());
		}

		/// <summary>The sun's "Edit sun offset": the angle given in the program's angle dialog turns the sun; undo turns it back.</summary>
		[Fact]
		public void SunOffset_TurnsTheSunByTheAngleDialogsAngle_UndoTurnsItBack()
		{
			SmallLevel.Build(out _, out _);
			Sun sun = Get.Document.Sun;
			double azimuth = sun.Azimuth;
			var offset = new EditOffsetSunYawCMF();
			Assert.True(offset.Enabled);

			using (var timer = new Timer { Interval = 200 })
			{
				timer.Tick += (s, e) =>
				{
					if (!CommonForms.SetAngleForm.Visible)
						return;
					timer.Stop();
					CommonForms.SetAngleForm.Angle = 30;
					((IButtonControl)CommonForms.SetAngleForm.Controls.Find("m_buttonOk", true)[0]).PerformClick();
				};
				timer.Start();
				offset.PerformClick();
			}
			Assert.Equal(azimuth + 30, sun.Azimuth, 6);

			Command.Processor.Undo(true);
			Assert.Equal(azimuth, sun.Azimuth, 6);
		}

		/// <summary>The wall explorer: Attributes and Open in dialog open the current wall's properties; the entries without a command are disabled.</summary>
		[Fact]
		public void WallEntries_AttributesOpenTheWallsProperties_TheOthersAreDisabled()
		{
			Level level = SmallLevel.Build(out Wall middle, out _);
			level.Walls.Current = middle;
			var shown = new List<object>();
			Get.OperationManager.Register(new Operation("void MiroTo::ShowWallPropertiesDialog(Wall wall)", p => { shown.Add(p[0]); return null; }, ""));

			foreach (CommandAction action in new CommandAction[] { new AttributesAction(), new OpenInFormDialogAction() })
			{
				Assert.True(action.Enabled);
				action.PerformClick();
			}
			Assert.Equal(new object[] { middle, middle }, shown);
			Assert.All(new CommandAction[] { new ApplyTreeDataOnRibbonAction(), new LoadDefaultsAction(), new GoToOwnProductAction(), new ManageSkinsAction(),
				new CreateSkinsWithEdgesAction(), new Design.Commands.RoofBevelActions.RoofBevelChangeLevelType(), new Design.Commands.RoofBevelActions.RoofBevelChangeConnectionAngle() },
				action => Assert.False(action.Enabled));
		}
	}
}
