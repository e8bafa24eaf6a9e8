using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Sani;
using Priteza.Framework;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// A model file dropped on the browser's list goes to the add-object dialog of the user catalogue
	/// (SanitaryBrowserForm.ImportFile, AddSaniObjectForm.ImportObject): the browser's form holds WPF and cannot load on
	/// Mono, so the test starts at the dialog. The model is read by the importer the 3D view registers, and the dialog
	/// holds a new object of the series with the model and its preview.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class ModelFileDropTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "ModelFileDrop_" + Guid.NewGuid().ToString("N"));

		public ModelFileDropTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			string descriptor = "[" + typeof(global::Priteza.CylaRex.ModuleImpl).Assembly.Location + "][1.0][{de92a828-a1cc-46a0-abee-37b7115db1e5}]";
			Get.ModuleManager.GetModule(descriptor, false).ResourceInitCompleted();
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		[Fact]
		public void ADroppedModelFileBecomesANewObjectOfTheSeries()
		{
			string file = Path.Combine(folder, "Basin.VeltaZa");
			var model = new RoomObject(new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(Color.White),
				GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 600, 450, 200), true))) { OrderNumber = "B-600" };
			GroupObjectUtil.SaveToVeltaZaFile(file, new[] { model });
			var series = new SaniSeries(1, "Default", new SaniDBInfo("CUSTOMOBJECTS", "Custom Objects", "Custom Objects", false, new Version(1, 8), DateTime.Now, DateTime.Now, "", "", ""));

			using (var dialog = new global::SanitaryBrowser.AddSaniObjectForm())
			{
				dialog.SetSaniSeries(series);
				typeof(global::SanitaryBrowser.AddSaniObjectForm).GetMethod("ImportObject", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { dialog, file });

				Assert.Equal(600, dialog.Object3D.CalculateBoundingBox().SizeX, 1);
				Assert.Same(series, dialog.SaniObject.Series);
				Assert.Equal("Basin", dialog.SaniObject.IntegrationOriginalFileName);
				Assert.Equal(new Size(256, 256), dialog.ObjectPreviewImage.Size);
			}
		}
	}
}
