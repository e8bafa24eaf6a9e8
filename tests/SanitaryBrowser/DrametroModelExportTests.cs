using System;
using System.IO;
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
	/// metres with Y up, the catalogue builds objects in millimetres with Z up.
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

		[Fact]
		public void AnImportedModelIsBuiltInMillimetresWithItsFacesOutward()
		{
			var database = (DrametroDatabase)SanitaryDatabaseManager.Instance.GetDatabase("TST");
			((DrametroDBXml)database.DrametroDb).ReadMainTree();
			database.DrametroDb.ReadGeometryData();
			var model = new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(), GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 600, 400, 800), true, false));
			Type exporter = typeof(global::SanitaryBrowser.SanitaryDataAccess).Assembly.GetType("SanitaryBrowser.SanitaryDrametroExporter", true);

			var sceneObject = (SceneObject)exporter.GetMethod("ExportModelSceneObject").Invoke(null, new object[] { model, "Box", database, null });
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
	}
}
