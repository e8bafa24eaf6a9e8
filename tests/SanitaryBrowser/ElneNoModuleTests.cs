/*
 * Loads the sanitary browser module through the framework's module manager. It then checks that
 * the module registered its operations under fixed signature strings, and that these operations
 * keep a favourite set across saving to and loading from a file. The collection attribute groups
 * these tests with the other framework tests, which xUnit does not run in parallel, because the
 * module and operation managers are shared through Get. Each test instance works in its own
 * temporary folder, removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Module;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The sanitary browser module ("ElneNo") as the module manager creates it, and the operations that the other
	/// parts call under its name.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class ElneNoModuleTests : IDisposable
	{
		/// <summary>
		/// A new GUID per test instance keeps repeated runs from sharing files.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "ElneNoModuleTests_" + Guid.NewGuid().ToString("N"));

		public ElneNoModuleTests()
		{
			Directory.CreateDirectory(folder);
			// The descriptor names the module's assembly file, a version and an id in brackets,
			// and GetModule must hand back a ModuleImpl for it.
			string descriptor = "[" + typeof(global::Priteza.ElneNo.ModuleImpl).Assembly.Location + "][1.0][{9f58a2d8-3164-4514-9f26-7d011a8d3d6c}]";
			Assert.IsType<global::Priteza.ElneNo.ModuleImpl>(Get.ModuleManager.GetModule(descriptor));
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		[Fact]
		public void TheModuleRegistersTheOperationsThatOtherPartsCall()
		{
			// Signatures are looked up as exact strings, so their spelling, spacing and parameter
			// names must stay exactly as the module registers them.
			foreach (string signature in new[]
			{
				"List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)", "void ElneNo::AddSetToFavorites(ObjectSet, bool)",
				"void ElneNo::RemoveSetFromFavorites(ObjectSet, bool)", "void ElneNo::IsSetFavorite(ObjectSet)",
				"void ElneNo::SaveFavoritesSetsToFile(string)", "void ElneNo::LoadFavoritesSetsFromFile(string)",
				"void ElneNo::AddObjectToFavorites(ISanitary)", "void ElneNo::IsObjectFavorite(ISanitary)", "void ElneNo::SaveFavorites()",
				"void ElneNo::AddToRecentSanitary(ISanitary)", "List<RecentlySelectedSanitaryObject> ElneNo::GetRecentObjects()",
				"Size ElneNo::GetThumbnailsSize(void)", "void ElneNo::ShowObjectsetBrowser(EventHandler)",
				"void ElneNo::ExportPrices(void)", "void ElneNo::ImportPrices(void)", "void ElneNo::ShowSanitaryBrowser(void)", "void ElneNo::ShowIDMSanitaryBrowser()",
				"void ElneNo::SetSelectedSanitaryObject(ISanitary)", "Image ElneNo::GenerateThumbnail(Object3D)", "RoomObject ElneNo::ExchangeSanitaryObject(RoomObject, ISanitary)",
				"void ElneNo::ExchangeObjectWithObjectFromBrowser(RoomObject)", "bool ElneNo::AddObjectToDatabase(List<RoomElement> roomElements)",
				"bool ElneNo::AddRoomElementToSeries(List<RoomElement> roomElements, ISanitarySeries series)", "void ElneNo::AddRoomObjectToDatabase(RoomObject)",
				"ISanitary ElneNo::FillSaniBrowserDatabases()", "string ElneNo::GetSizeInfoImagePath(ISanitary)", "List<ISanitary> ElneNo::GetSelectedSanitaryObjects(void)",
				"List<ISanitary> ElneNo::GetCopyObjects(void)", "ISanitarySeries ElneNo::GetCurrentSeriesObject(void)", "ISanitaryDatabase ElneNo::GetCurrentDatabaseObject(void)",
				"object ElneNo::GetSelectedSet(void)", "bool ElneNo::IsObjectSideBrowserFormVisible()", "bool ElneNo::GetObjectSideBrowserFormSelectedItems()",
				"bool ElneNo::ShowSaniBrowserConfiguratorMode(SanitaryCategoryTypes)",
				"List<string> CALMEFENLink::GetBrandIDs()", "List<string> CALMEFENLink::GetSeriesIDs()", "List<string> CALMEFENLink::GetObjectIDs()",
				"void CALMEFENLink::GetCALMEFENInfo(BrandID, ObjectID)",
			})
				Assert.True(Get.OperationManager.Exist(signature), signature);
			// Loading the module also sets CommonForms' sanitary properties viewer to this
			// browser's viewer.
			Assert.IsType<global::SanitaryBrowser.SanitaryPropertiesViewer2>(global::Priteza.Framework.Forms.CommonForms.Instance.SanitaryPropertiesViewer);
		}

		[Fact]
		public void AFavouriteSetIsKeptThroughAFileAndRemoved()
		{
			var set = new SanitarySet("Bath set", "BRAND", "Series A", new Version(1, 0)) { FileName = "BathSet" };
			string file = Path.Combine(folder, "SetsFavorites.xml");

			// The false argument fills the bool parameter named in the signature.
			Get.OperationManager.Execute("void ElneNo::AddSetToFavorites(ObjectSet, bool)", set, false);
			// Although its signature says void, this operation answers with a bool, which the cast
			// relies on.
			Assert.True((bool)Get.OperationManager.Execute("void ElneNo::IsSetFavorite(ObjectSet)", set));
			Get.OperationManager.Execute("void ElneNo::SaveFavoritesSetsToFile(string)", file);

			Get.OperationManager.Execute("void ElneNo::RemoveSetFromFavorites(ObjectSet, bool)", set, false);
			Assert.False((bool)Get.OperationManager.Execute("void ElneNo::IsSetFavorite(ObjectSet)", set));

			// Loading the saved file brings the removed set back, which shows the file kept it.
			Get.OperationManager.Execute("void ElneNo::LoadFavoritesSetsFromFile(string)", file);
			Assert.True((bool)Get.OperationManager.Execute("void ElneNo::IsSetFavorite(ObjectSet)", set));
			// Removed again so the shared favourites do not carry this set into later tests.
			Get.OperationManager.Execute("void ElneNo::RemoveSetFromFavorites(ObjectSet, bool)", set, false);
		}
	}
}
