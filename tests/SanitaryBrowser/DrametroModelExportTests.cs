using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Framework;
using Priteza.Framework.Sanitary;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// A model imported into a Drametro catalogue (SanitaryDrametroExporter.ExportModelSceneObject, the
	/// catalogue list's import) is read back by the catalogue at the size and facing it had: the file is in
	/// metres with Y up, the catalogue builds objects in millimetres with Z up. The integration tool's geometry
	/// list makes previews of the catalogue's geometries.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class DrametroModelExportTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "DrametroExport_" + Guid.NewGuid().ToString("N"));
		private readonly string oldRoot = Get.PritezaSettings.DrametroDatabaseRootPath;

		public DrametroModelExportTests()
		{
			string root = Path.Combine(folder, "Drametro");
			Directory.CreateDirectory(Path.Combine(root, "TST"));
			File.WriteAllText(Path.Combine(root, "TST", "TST_Var.xml"), "<VAR><Hersteller><Hersteller_ID>TST</Hersteller_ID><Name>Brand TST</Name></Hersteller><Objekte/></VAR>");
			File.WriteAllText(Path.Combine(root, "TST", "TST_Geo.xml"), "<GEO><Materialien/><Geometrien/><Baugruppen/><Objekte/></GEO>");
			Get.PritezaSettings.DrametroDatabaseRootPath = folder;
			DrametroDBManager.Initialise(root);
			global::Priteza.Framework.DB.Sani.SaniDBManager.InitialiseEmpty("English");
			// As at the program's start, the data model gets the sanitary object types.
			global::Priteza.Datamodel.ExternalManagment.ExternalManagers.AddManager(SanitaryObjectTypeManager.Instance);
		}

		public void Dispose()
		{
			Get.PritezaSettings.DrametroDatabaseRootPath = oldRoot;
			Directory.Delete(folder, true);
		}

		private static SceneObject Import(DrametroDatabase database, MaterialObejct3D model, string name)
		{
			Type exporter = typeof(global::SanitaryBrowser.SanitaryDataAccess).Assembly.GetType("SanitaryBrowser.SanitaryDrametroExporter", true);
			return (SceneObject)exporter.GetMethod("ExportModelSceneObject").Invoke(null, new object[] { model, name, database, null });
		}

		private static DrametroDatabase ReadCatalogue()
		{
			var database = (DrametroDatabase)SanitaryDatabaseManager.Instance.GetDatabase("TST");
			((DrametroDBXml)database.DrametroDb).ReadMainTree();
			database.DrametroDb.ReadGeometryData();
			return database;
		}

		[Fact]
		public void AnImportedModelIsBuiltInMillimetresWithItsFacesOutward()
		{
			DrametroDatabase database = ReadCatalogue();
			var model = new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(), GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 600, 400, 800), true, false));

			var sceneObject = Import(database, model, "Box");
			Object3D built = new DrametroObject(sceneObject).Build();

			BoundingBox box = built.CalculateBoundingBox();
			Assert.Equal(600, box.SizeX, 1);
			Assert.Equal(400, box.SizeY, 1);
			Assert.Equal(800, box.SizeZ, 1);
			Point3DF centre = new Point3DF((float)box.MinX + 300, (float)box.MinY + 200, (float)box.MinZ + 400);
			// The catalogue shows both sides: the model's faces come first, their backs after them.
			int faces = model.Geometry.Indexes.Count;
			built.ForeachMaterialObject<object>((part, none) =>
			{
				var g = part.Geometry;
				for (int i = 0; i < faces; i += 3)
				{
					Point3DF a = g.Coords[g.Indexes[i]], b = g.Coords[g.Indexes[i + 1]], c = g.Coords[g.Indexes[i + 2]];
					Vector3D normal = Vector3D.Cross(b - a, c - a);
					Assert.True(normal * (a - centre) > 0, "face " + i / 3 + " turned inward");
				}
			}, null);
		}

		/// <summary>
		/// "Generate Previews" in the integration tool's geometry list renders each geometry of the catalogue (two
		/// imported models) into the preview that the list shows it by. The list cannot load on Mono (its search box
		/// holds WPF): the test runs the menu item's loop over the catalogue's geometries (PreviewBuilder.GenerateImage).
		/// </summary>
		[Fact]
		public void GeneratePreviews_GivesEachGeometryOfTheCatalogueItsPreview()
		{
			DrametroDatabase database = ReadCatalogue();
			Import(database, new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(Color.White), GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 600, 400, 800), true, false)), "Box");
			Import(database, new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(Color.Red), GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 300, 300, 300), true, false)), "Cube");
			Assert.Equal(2, database.DrametroDb.MapGeometry.Count);
			Type builder = typeof(global::SanitaryBrowser.SanitaryDataAccess).Assembly.GetType("SanitaryBrowser.PreviewBuilder", true);

			ElneNoPricesAndPicturesTests.WithMainForm(() =>
			{
				foreach (var geometry in database.DrametroDb.MapGeometry)
					builder.GetMethod("GenerateImage").Invoke(null, new object[] { geometry.Value, database.DrametroDb });
			});

			foreach (var geometry in database.DrametroDb.MapGeometry.Values)
			{
				using (var preview = (Image)builder.GetMethod("LoadGeometryPreview").Invoke(null, new object[] { geometry, database.DrametroDb }))
					Assert.Equal(global::Priteza.ElneNo.ModuleProperties.Instance.CurrentPictureGenerationSize, preview.Size);
			}
		}

		/// <summary>
		/// The properties form's "Edit connection point" hands the object to the module's connection point dialog
		/// (ServiceHub.ConnectionPointDialog) and shows it; the form holds WPF and cannot load on Mono, so the test starts at the
		/// dialog: its 3D view shows the object's model, and Yes closes it.
		/// </summary>
		[Fact]
		public void TheConnectionPointDialogShowsTheObjectItIsHanded()
		{
			DrametroDatabase database = ReadCatalogue();
			var article = new DrametroObjectData(new DrametroObject(Import(database, new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(Color.White),
				GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 600, 400, 800), true, false)), "Box")), true);
			global::SanitaryBrowser.ConnectionPointDialog dialog = global::SanitaryBrowser.ServiceHub.Instance.ConnectionPointDialog;
			double shownWidth = 0;

			using (var timer = new Timer { Interval = 200 })
			{
				timer.Tick += (sender, e) =>
				{
					if (!dialog.Visible)
						return;
					timer.Stop();
					var viewer = (ObjectViewer.Object3DViewerControl)dialog.Controls.Find("objectViewer", true).Single();
					shownWidth = viewer.Object3D.CalculateBoundingBox().SizeX;
					((Button)dialog.Controls.Find("buttonYes", true).Single()).PerformClick();
				};
				timer.Start();
				dialog.LoadObject(article);
				dialog.ShowModal();
			}

			Assert.Equal(600, shownWidth, 1);
			Assert.False(dialog.Visible);
		}
	}
}
