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
	}
}
