using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BimLibrary;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.CylaRex
{
	/// <summary>
	/// The small level's two rooms exported by the module's IFC export, which writes no IfcSpace, and imported again.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class IfcTwoRoomRoundTripTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "cylarex-ifc2-" + Guid.NewGuid().ToString("N"));

		public IfcTwoRoomRoundTripTests()
		{
			Directory.CreateDirectory(m_folder);
			SmallLevel.Start(m_folder);
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			try { Directory.Delete(m_folder, true); } catch (IOException) { }
		}

		/// <summary>
		/// As the room selector's "import room as object" does (IfcRoomImporter.OnIfcRoomSelectorForm_ImportRoomAsObjectClicked):
		/// the walls of two rooms do not close into one loop, and a model without spaces has no space shape to fall back
		/// on, so the importer makes no room walls of them; they stay for the room object, which spans the whole level.
		/// </summary>
		[Fact]
		public void TwoRoomLevelExportedAndImportedAgain_GivesTheRoomObjectWithoutRoomWalls()
		{
			Level original = SmallLevel.Build(out _, out _);
			string path = Path.Combine(m_folder, "level.ifc");
			typeof(global::Priteza.CylaRex.ImportExportStrings).Assembly.GetType("BuildingExport.IfcSceneExporter", true).GetMethod("Export", BindingFlags.Public | BindingFlags.Static)
				.Invoke(null, new object[] { path, original.Walls, new MuralCollection(), new System.Collections.Generic.List<SanitaryObjectType>(), true, false, "IFC4" });

			using (var importer = new IfcImporter(path, null))
			{
				importer.Import(null, true, true);

				Assert.Empty(importer.Walls);
				Assert.Empty(importer.WallLinesUsingSpaceData);
				Assert.Single(importer.Doors);
				BoundingBox box = importer.Read3DRoomObject().CalculateBoundingBox();
				Assert.Equal(new[] { -150.0, -150.0, 6150.0, 3150.0 }, new[] { box.MinX, box.MinY, box.MaxX, box.MaxY }.Select(v => Math.Round(v)));
			}
		}

		/// <summary>
		/// The same file through the room selector's OK button (the importer as the module's file check leaves it, the
		/// designer module's new project, the main form): the file has neither a space nor walls closing one room, and
		/// the user is told that no room shape can be imported from it.
		/// </summary>
		[Fact]
		public void TwoRoomLevelThroughTheSelectorsOk_TellsTheUserThatTheFileHoldsNoRoom()
		{
			Level original = SmallLevel.Build(out _, out _);
			string path = Path.Combine(m_folder, "level.ifc");
			Assembly cylaRex = typeof(global::Priteza.CylaRex.ImportExportStrings).Assembly;
			cylaRex.GetType("BuildingExport.IfcSceneExporter", true).GetMethod("Export", BindingFlags.Public | BindingFlags.Static)
				.Invoke(null, new object[] { path, original.Walls, new MuralCollection(), new System.Collections.Generic.List<SanitaryObjectType>(), true, false, "IFC4" });
			typeof(MiroTo.MiroToModuleTests).GetMethod("LoadModule", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			global::Priteza.Framework.Get.DocumentManager.NewMainDocument();	// nothing to save: the import's New asks nothing
			FieldInfo importer = cylaRex.GetType("IfcRoomImport.IfcRoomImporter", true).GetField("importer", BindingFlags.NonPublic | BindingFlags.Static);
			string shown = null;

			using (var ifc = new IfcImporter(path, null))
			using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				importer.SetValue(null, ifc);
				var box = global::Priteza.Framework.UI.PritezaMessageBox.MessageBox;
				timer.Tick += (s, e) =>
				{
					if (!box.Visible)
						return;
					timer.Stop();
					shown = ((System.Windows.Forms.Label)box.GetType().GetField("m_labelText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).Text;
					box.Close();
				};
				timer.Start();
				var selector = global::Priteza.CylaRex.DialogController.Instance.IfcRoomSelectorForm;
				SanitaryBrowser.ElneNoPricesAndPicturesTests.WithMainForm(() =>
					typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(selector.GetType().GetField("_buttonImport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(selector), new object[] { EventArgs.Empty }));
				importer.SetValue(null, null);
			}

			Assert.Equal(global::Priteza.CylaRex.ImportExportStrings.BIM_FILE_CANNOT_BE_UPLOAD_NO_ROOM, shown);
			Assert.Empty(global::Priteza.Framework.Get.CurLevel.Walls);
		}
	}
}
