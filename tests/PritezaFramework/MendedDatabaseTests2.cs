using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Settings;
using Program.Tests.TilingFunctionality;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The lights and tile catalogue managers and the tile adapter's queries: the lights manager's name after a
	/// listing, the all-brands listing of a non-square format, and the tiles of a type read from a SQLite catalogue.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedDatabaseTests2
	{
		/// <summary>
		/// A catalogue of brand 7 with the formats 300x600 and 600x300 and one tile of each: as the adapter's query,
		/// it finds the tile of the asked format for brand 7 or for no brand (every brand), none for another brand id.
		/// </summary>
		private class TwoFormatsAdapter : DummyTileDBAdapter, ITileDBAdapter
		{
			private readonly FormatCollection formats = new FormatCollection();
			private readonly Brand brand = new Brand(7);

			public TwoFormatsAdapter()
			{
				formats.Add(new Format(1) { Name = "30x60", Width = 300, Height = 600 });
				formats.Add(new Format(2) { Name = "60x30", Width = 600, Height = 300 });
			}

			FormatCollection ITileDBAdapter.Formats => formats;

			TileCollection ITileDBAdapter.GetTiles(Brand brand, Series series, TileType type, TileColor color, Format format, double? thickness,
				Destination destination, Material material, UsageArea usageArea, TileRange tileRange, DateTime dateTimeStartNew, TileStyle tileStyle,
				bool usableOnly, List<TileSelectedColor> colors, TileFilterQualityTypes tileQuality, Tile.MaterialTemplateTypes surface,
				string searchText, int maxCountOfSearchTile)
			{
				TileCollection tiles = new TileCollection();
				if (brand == null || brand.BrandID == this.brand.BrandID)
					tiles.Add(new Tile(format.FormatID) { Format = format });
				return tiles;
			}
		}

		[Fact]
		public void ListingLightsWithoutSearchTextKeepsTheLightsName()
		{
			LightsDatabaseManager manager = new LightsDatabaseManager();

			manager.GetDatabaseObjects(new LightsDatabaseFilters());

			Assert.Equal(DatabaseTypes.Lights, manager.DatabaseInfo.DatabaseType);
			Assert.Equal(FrameworkStrings.LIGHTS, manager.DatabaseInfo.Name);
		}

		[Fact]
		public void AllBrandsWithANonSquareFormatAlsoListTheTilesOfTheSwappedFormat()
		{
			Get.TileDBManager.InitializeAdapter(new TwoFormatsAdapter());
			try
			{
				TileDatabaseManager manager = new TileDatabaseManager();
				IDatabaseBrand allBrands = manager.GetBrands().Single(b => b.ID == TileDatabaseManager.AllBrandsId.ToString());
				TileDatabaseFilters filters = new TileDatabaseFilters { DatabaseBrand = allBrands, Format = Get.TileDBManager.Formats.GetByID(1) };

				List<IDatabaseObject> tiles = manager.GetDatabaseObjects(filters);

				Assert.Equal(new[] { "1", "2" }, tiles.Select(t => t.ID).OrderBy(id => id));
			}
			finally
			{
				Get.TileDBManager.InitializeAdapter(new DummyTileDBAdapter());
			}
		}

		[Fact]
		public void TilesOfATypeAreReadFromTheCatalogue()
		{
			using (var db = new TileDatabase())
			{
				TileCollection tiles = Get.TileDBManager.GetTiles(Get.TileDBManager.TileTypes.GetByID(1));

				Assert.Equal(new uint[] { 701, 702, 703 }, tiles.Select(t => t.TileID).OrderBy(id => id));
			}
		}
	}
}
