using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
	/// <summary>
	/// A project variation saved and applied again as the variations dialog applies it (ProjectVariationsDialog.ApplySnapshot
	/// runs RoomSnapshotApplier; the dialog holds a WPF ElementHost and cannot load on Mono).
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class VariationApplyTests : IDisposable
	{
		internal readonly string m_folder = Path.Combine(Path.GetTempPath(), "variation-apply-" + Guid.NewGuid().ToString("N"));

		private readonly IVariationsManager m_variations;

		public VariationApplyTests()
		{
			Directory.CreateDirectory(m_folder);
			SmallLevel.Start(m_folder);
			// As the edition's loading: the framework's variations serializer, the sky manager the variations' environments are
			// checked against, and the level editor module's element and edge commanders that the apply runs through.
			m_variations = ExternalManagers.VariationsManager;
			typeof(Framework).GetMethod("AddVariationSerializerManager", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Framework.Instance, null);
			if (Framework.Instance.SkyManager.NativeEnvironmentNames == null)
				Framework.Instance.SkyManager.Initialize();
			Get.ModuleManager.GetModule("[" + typeof(global::App.Apertures.LevelEditorModule).Assembly.Location + "][1.0][{5e8f0a52-7d3c-4b8e-9a51-3c2f4d6e7a10}]", false);
		}

		public void Dispose()
		{
			typeof(ExternalManagers).GetProperty(nameof(ExternalManagers.VariationsManager)).SetValue(null, m_variations);
			SmallLevel.Stop();
			try { Directory.Delete(m_folder, true); } catch (IOException) { }
		}

		/// <summary>
		/// The small level with its left room current, saved empty as the variation "empty" of the project of the given folder
		/// and name (a new document's by default), then a washbasin placed in the room.
		/// </summary>
		internal static RoomSnapshot SaveEmptyThenPlaceWashbasin(string projectFolder, string fileName = "Untitled")
		{
			Level level = SmallLevel.Build(out _, out _);
			level.Rooms.Current = level.Rooms[0];
			Get.Document.FileName = fileName;
			Get.DocumentManager.CurrentProjectFolder = projectFolder;
			RoomSnapshot saved = Get.Document.VariationsManager.RoomSnapshots[Get.Document.VariationsManager.InsertSnapshot(-1, Get.Document, "empty", new Bitmap(8, 8), false)];
			PlaceWashbasin();
			return saved;
		}

		internal static void PlaceWashbasin()
		{
			var washbasin = new RoomObject(new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(Color.White),
				GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 600, 450, 800), true))) { Name = "Washbasin" };
			new global::ApertureCommands.AddRoomObjectCommand(washbasin, new SideFaceConnector(Get.CurRoom.WallFaces[0]) { Location = new Point3D(0, 0, 0) }).Invoke(false);
			SmallLevel.Update();
		}

		/// <summary>
		/// The empty left room saved as a variation, a washbasin then placed in it, and the variation applied: the room is
		/// empty again, the project counts as unmodified and the variation is the current one.
		/// </summary>
		[Fact]
		public void SavedVariation_Applied_PutsTheRoomBackAsSaved()
		{
			RoomSnapshot saved = SaveEmptyThenPlaceWashbasin(Path.Combine(m_folder, "small"));
			Assert.Single(Get.CurRoom.RoomObjects);

			global::ApertureCommands.RoomSnapshotApplier.ApplySnapshot(saved);

			Assert.Empty(Get.CurRoom.RoomObjects);
			Assert.False(Get.DocumentManager.IsModified);
			Assert.Same(saved.Info, Get.Document.CurrentProjectVariationInfo);
		}
	}
}
