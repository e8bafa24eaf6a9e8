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
	/// <summary>The room editor's align-to-centre button on the small level's door, in its middle wall (0..3000, 150 thick).</summary>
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

		[Fact]
		public void CenterAperture_PutsTheDoorInTheMiddleOfItsWall()
		{
			Level level = SmallLevel.Build(out _, out DoorAperture door);
			level.CurrentAperture = door;
			// The door moved towards the wall's start.
			door.Distance = 300;
			door.Update();
			Assert.Equal(300, door.ShapeOnGround.GetBounds().MinY, 1);

			Get.OperationManager.Execute("void RoomEditor::CenterAperture(void)", null);
			SmallLevel.Update();

			Assert.Equal(1500, door.ShapeOnGround.GetBounds().Center.Y, 1);
			Assert.Equal(1050, door.Distance, 1);
		}
	}
}
