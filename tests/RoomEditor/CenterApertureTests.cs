using System;
using System.IO;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Command;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.RoomEditor
{
	/// <summary>The room editor's align-to-centre button on doors of the small level's left room (walls 150 thick, their axes on the rooms' faces).</summary>
	[Collection(FrameworkCollection.Name)]
	public class CenterApertureTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "CenterApertureTests_" + Guid.NewGuid().ToString("N"));

		public CenterApertureTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			string descriptor = "[" + typeof(global::RoomEditor.ModuleImpl).Assembly.Location + "][1.0][{0cf80484-866d-4104-89d3-963fbb05dac3}]";
			Assert.IsType<global::RoomEditor.ModuleImpl>(Get.ModuleManager.GetModule(descriptor));
			Command.Processor.ClearStacks();
		}

		public void Dispose()
		{
			Command.Processor.ClearStacks();
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		private static void CenterAperture(Level level, Aperture aperture)
		{
			level.Rooms.Current = level.Rooms[0];
			level.CurrentAperture = aperture;
			Get.OperationManager.Execute("void RoomEditor::CenterAperture(void)", null);
			SmallLevel.Update();
		}

		/// <summary>The door of the middle wall, between the rooms, moved towards its start: its gaps to the ends of the left room's face of the wall are equal.</summary>
		[Fact]
		public void CenterAperture_PutsTheDoorOfAWallBetweenRoomsInTheMiddleOfTheRoomsFace()
		{
			Level level = SmallLevel.Build(out Wall middle, out DoorAperture door);
			door.Distance = 300;
			door.Update();
			Assert.Equal(300, door.ShapeOnGround.GetBounds().MinY, 1);

			CenterAperture(level, door);

			var bounds = door.ShapeOnGround.GetBounds();
			var face = middle.BackFace;
			Assert.Equal(bounds.MinY - face.GlobalStartPoint.Y, face.GlobalEndPoint.Y - bounds.MaxY, 1);
		}

		/// <summary>
		/// An 800 door put on the outer face of the left room's wall on x = 0 (as the create-aperture command puts it on the
		/// face clicked: its back half there), whose distance runs from 150 before the corner: in the middle of the room's face.
		/// </summary>
		[Fact]
		public void CenterAperture_PutsADoorOnTheOuterFaceOfACornerWallInTheMiddleOfTheRoomsFace()
		{
			Level level = SmallLevel.Build(out _, out _);
			Wall wall = level.Walls[3];
			var door = new StandardDoor(800, 2000, OpeningDirections.Inside);
			door.SetOwner(wall, wall.BackFace.Index, wall.FrontFace.Index);
			door.MountingHeight = 0;
			door.Update();

			CenterAperture(level, door);

			Assert.Equal(1500, door.ShapeOnGround.GetBounds().Center.Y, 1);
		}
	}
}
