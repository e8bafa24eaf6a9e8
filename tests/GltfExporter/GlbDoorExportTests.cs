using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Priteza.Framework.Module.Operations;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.GltfExporter
{
	/// <summary>
	/// The scene export to GLB (by its signature, as the CylaRex tests run it) copies the door's material textures to a
	/// path of this machine, which IOUtils.IsPathRooted must take as rooted: the door's node is in the file.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class GlbDoorExportTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "GlbDoorExport_" + Guid.NewGuid().ToString("N"));

		public GlbDoorExportTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			string descriptor = "[" + typeof(global::Priteza.CylaRex.ModuleImpl).Assembly.Location + "][1.0][{de92a828-a1cc-46a0-abee-37b7115db1e5}]";
			global::Priteza.Framework.Get.ModuleManager.GetModule(descriptor, false).ResourceInitCompleted();
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		[Fact]
		public void SmallLevelExportedToGlb_HoldsTheDoorsNode()
		{
			SmallLevel.Build(out _, out var door);
			string path = Path.Combine(folder, "level.glb");

			OperationManager.Instance.Execute("void Irrlicht3DView::ExportSceneToFile(string filename, bool useDracoCompression)", path, false);

			// A GLB file: 12 bytes of header, then the JSON chunk's length, its type and the JSON.
			byte[] glb = File.ReadAllBytes(path);
			JObject json = JObject.Parse(Encoding.UTF8.GetString(glb, 20, BitConverter.ToInt32(glb, 12)));
			Assert.Contains(json["nodes"], n => ((string)n["name"] ?? "").EndsWith("_" + door.GetType().Name));
		}
	}
}
