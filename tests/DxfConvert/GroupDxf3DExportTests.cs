using System;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.ApertureCommands;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.DxfConvert
{
	/// <summary>
	/// The 3D DXF export that the mural and group menus call ("void ExportToDXF3D(string filename, GroupObject group)"),
	/// registered by the DxfConvert module as the program loads it, read back by the module's own DXF import.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class GroupDxf3DExportTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "GroupDxf3DExportTests_" + Guid.NewGuid().ToString("N"));

		public GroupDxf3DExportTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			string descriptor = "[" + typeof(global::DxfConvert.ModuleImpl).Assembly.Location + "][1.0][{2f49cb5d-996a-4b5a-8d1f-daa2be8eeea4}]";
			Assert.IsType<global::DxfConvert.ModuleImpl>(Get.ModuleManager.GetModule(descriptor));
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		[Fact]
		public void GroupOfTwoBoxes_ExportedTo3DDxf_ReadsBackAsTheirFacesWhereTheyStand()
		{
			var (room, first, second) = ExplorerGroupActionsTests.RoomWithGroupOfTwoBoxes();
			string file = Path.Combine(folder, "group.dxf");

			Get.OperationManager.Execute("void ExportToDXF3D(string filename, GroupObject group)", file, first.Group);

			ExternalManagers.AddManager(Framework.Instance.MaterialsManager);
			var meshes = ((Object3DGroup)Get.OperationManager.Execute("Object3D DxfImport::Read3DObject()", file)).Children.Cast<MaterialObejct3D>().ToList();
			// Each box: 6 sides of 2 triangles.
			Assert.Equal(2, meshes.Count);
			Assert.All(meshes, mesh => Assert.Equal(36, mesh.Geometry.Indexes.Count));
			// 600 wide, 400 deep, 800 high, standing on the floor 1200 apart along the wall: read back with Z up, as they stand.
			var boxes = meshes.Select(mesh => mesh.CalculateBoundingBox()).ToList();
			Assert.All(boxes, b => Assert.Equal(new[] { 400.0, 600.0, 800.0 }, new[] { b.SizeX, b.SizeY, b.SizeZ }.Select(x => Math.Round(x)).OrderBy(x => x)));
			Assert.All(boxes, b => Assert.Equal((0.0, 800.0), (Math.Round(b.MinZ), Math.Round(b.SizeZ))));
			Assert.Equal(1200, boxes[0].CenterPoint.Distance(boxes[1].CenterPoint), 1);

			// Without a group (the scene export's call) the whole level is written: its walls, floors and door besides the boxes.
			string level = Path.Combine(folder, "level.dxf");
			Get.OperationManager.Execute("void ExportToDXF3D(string filename, GroupObject group)", level, null);
			Assert.True(((Object3DGroup)Get.OperationManager.Execute("Object3D DxfImport::Read3DObject()", level)).Children.Count > 10);
		}
	}
}
