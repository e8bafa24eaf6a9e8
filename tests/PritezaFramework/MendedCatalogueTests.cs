using System;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Sanitary;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The favourite tiles and tile sets kept in the user data folder, and the sanitary catalogue's filtered categories.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedCatalogueTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "MendedCatalogueTests-" + Guid.NewGuid().ToString("N"));
		private readonly string savedUserDataPath = Get.PritezaSettings.UserDataPath;

		public MendedCatalogueTests()
		{
			Directory.CreateDirectory(folder);
			Get.PritezaSettings.UserDataPath = Path.Combine(folder, "UserData");
		}

		public void Dispose()
		{
			Get.PritezaSettings.UserDataPath = savedUserDataPath;
			Directory.Delete(folder, true);
		}

		/// <summary>A favourites object as a new session has it: nothing read from disk yet.</summary>
		private static TilesFavorites NewFavorites()
		{
			return (TilesFavorites)Activator.CreateInstance(typeof(TilesFavorites), true);
		}

		/// <summary>The user's stored favourites hold one tile set, "Stored", of the given brand.</summary>
		private static void StoreTileSet(Brand brand = null)
		{
			TilesFavorites favorites = NewFavorites();
			favorites.AddTileSet(new TileSet { Name = "Stored", MainSeries = new Series(3) { Brand = brand } });
			favorites.SaveToFile();
		}

		/// <summary>Removing a brand's tile sets, saved, before the favourites were read keeps the stored sets of other brands.</summary>
		[Fact]
		public void RemovingABrandsTileSetsFirstThingInASessionKeepsTheOtherStoredSets()
		{
			StoreTileSet();

			NewFavorites().RemoveTileSetsFromFavorites(new Brand(7), true);

			Assert.Single(NewFavorites().Tilesets);
		}

		/// <summary>Removing a brand before the favourites were read removes its stored sets.</summary>
		[Fact]
		public void RemovingABrandFirstThingInASessionRemovesItsStoredSets()
		{
			Brand brand = new Brand(7);
			StoreTileSet(brand);
			TilesFavorites favorites = NewFavorites();

			favorites.RemoveFromFavorites(brand);

			Assert.Empty(favorites.Tilesets);
		}

		/// <summary>Tile sets loaded from a file before the favourites were read are the ones listed, not the stored ones.</summary>
		[Fact]
		public void TileSetsLoadedFromAFileFirstThingInASessionAreTheOnesListed()
		{
			StoreTileSet();
			string imported = Path.Combine(folder, "FavorTilesets");
			Serializer.SaveTilesets(new TileSetCollection { new TileSet { Name = "Imported" } }, imported);
			TilesFavorites favorites = NewFavorites();

			favorites.LoadFavoritesTileSets(imported);

			Assert.Equal(new[] { "Imported" }, favorites.Tilesets.Select(s => s.Name));
		}

		/// <summary>The filtered categories leave out the hidden subcategories and types; the stored categories keep them.</summary>
		[Fact]
		public void FilteredCategoriesLeaveTheStoredCategoriesWhole()
		{
			SanitaryObjectTypeManager manager = SanitaryObjectTypeManager.Instance;
			Func<string> catalogue = () => string.Join(",", manager.GetCategories().SelectMany(c => c.SubCategories)
				.Select(s => s.Type + ":" + string.Join(" ", s.ObjectTypes.Select(t => t.ObjectTypeID))));
			string before = catalogue();

			var filtered = manager.GetFilteredCategories().SelectMany(c => c.SubCategories).ToList();

			Assert.Equal(before, catalogue());
			Assert.DoesNotContain(filtered, s => manager.HiddenSubCategoryTypes.Contains(s.Type));
			Assert.DoesNotContain(filtered.SelectMany(s => s.ObjectTypes), t => manager.HiddenObjectTypesIDs.Contains(t.ObjectTypeID));
		}
	}
}
