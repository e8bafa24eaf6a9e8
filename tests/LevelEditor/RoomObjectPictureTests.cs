using System;
using System.Drawing;
using System.IO;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.LevelEditor
{
	/// <summary>
	/// A room object's plan picture (the 2D views draw it) is made by the image generator that the level editor module
	/// hands to the 3D objects: 015's viewer generator, which renders through the engine, not the default placeholder.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class RoomObjectPictureTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "roomobject-picture-" + Guid.NewGuid().ToString("N"));

		public RoomObjectPictureTests()
		{
			Directory.CreateDirectory(m_folder);
			SmallLevel.Start(m_folder);
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			try { Directory.Delete(m_folder, true); } catch (IOException) { }
		}

		[Fact]
		public void WithTheModuleCreated_ARoomObjectsPlanPictureIsRenderedByTheViewerAtHalfScale()
		{
			Get.ModuleManager.GetModule("[" + typeof(global::App.Apertures.LevelEditorModule).Assembly.Location + "][1.0][{5e8f0a52-7d3c-4b8e-9a51-3c2f4d6e7a10}]", false);
			var roomObject = new RoomObject(new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(Color.White),
				GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 400, 200, 800), true)));

			Bitmap picture = (Bitmap)roomObject.Bitmap;

			Assert.IsType<global::Viewer3D.ViewerImageGenerator>(Object3D.CurImageGenerator);
			Assert.Equal(new Size(200, 100), picture.Size);
			// The placeholder fills a green ellipse; the stand-in device draws nothing.
			Assert.NotEqual(Color.Green.ToArgb(), picture.GetPixel(100, 50).ToArgb());
		}
	}
}
