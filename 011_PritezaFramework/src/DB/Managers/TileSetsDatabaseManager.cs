/*
 * Presents tile sets grouped by brand, with a synthetic Favorites brand first. Brands come from
 * Get.TileDBManager.Brands after filtering. Their names are translated in place on the shared
 * Brand objects. A brand request returns the tile selector's favourite sets for Favorites, or the
 * brand's sets from TilesetManager otherwise. A nested singleton renders thumbnails one at a time
 * under a lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.DB.Tile.Tools;
using Priteza.Framework.Document.Selectors;

namespace Priteza.Framework.DB.Managers
{

	public class TileSetsDatabaseManager : BaseDBManager
	{
		#region Fields

		/// <summary>
		/// Default database ID
		/// </summary>
		public const uint DefaultDatabaseID = 500;

		private Brand _favorites;

		#endregion Fields

		#region Constructors

		public TileSetsDatabaseManager()
			: base()
		{
			this.DatabaseInfo = new DatabaseInfo(DatabaseTypes.TileSets, FrameworkStrings.TILESETS, false, true);
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// GetDatabaseObjects recognises Favorites by comparing brand IDs with this value's string,
		/// "4294967295".
		/// </summary>
		private uint FavoritesID
		{
			get { return uint.MaxValue; }
		}

		/// <summary>
		/// Created once per manager, and the short name is read only at that moment.
		/// </summary>
		private Brand Favorites
		{
			get
			{
				if (this._favorites == null)
				{
					this._favorites = new Brand(this.FavoritesID);
					this._favorites.ShortName = FrameworkStrings.FAVORITES;
				}
				return this._favorites;
			}
		}

		#endregion Properties

		#region Methods

		protected override void ChangeLanguage()
		{
			this.DatabaseInfo.SetName(FrameworkStrings.TILESETS);
		}

		public override List<IDatabaseBrand> GetBrands()
		{
			List<IDatabaseBrand> dbBrands = new List<IDatabaseBrand>();
			dbBrands.Add(new TileSetsDatabaseBrand(this.Favorites));

			foreach (DictionaryEntry dictItem in Get.TileDBManager.Brands)
			{
				Brand brand = dictItem.Value as Brand;

				// Brands are skipped when null, without images, not actual, or hidden by the
				// current user's settings.
				if (brand == null || !brand.HasImages || !brand.IsActual)
					continue;

				#region HideSeries

				if (Get.PritezaSettings.CurrentUserSettings.BrandHasToBeSkipped(brand))
					continue;

				#endregion HideSeries

				// Brand 555 is listed only when the network update server is enabled.
				if (Get.PritezaSettings.EnableUseNetworkUpdateServer || brand.BrandID != 555)
				{
					#region Translate Brand Name

					// The translated name is written onto the shared Brand object, so every holder
					// of it sees the new name.
					brand.ShortName = TileDBManager.GetTranslatedName(brand);

					#endregion Translate Brand Name

					// Brands without any tile sets are left out.
					if (TilesetManager.Instance.HasTileSets(brand))
						dbBrands.Add(new TileSetsDatabaseBrand(brand));
				}
			}

			return dbBrands;
		}

		public override IDatabaseBrand GetBrand(string brandID)
		{
			uint id = 0;
			// Parse failure leaves id 0; null is returned when no brand has that ID or the brand
			// has no images.
			UInt32.TryParse(brandID, out id);
			Brand brand = Get.TileDBManager.Brands.GetByID(id);
			if (brand == null || !brand.HasImages)
				return null;

			brand.ShortName = TileDBManager.GetTranslatedName(brand);
			return new TileSetsDatabaseBrand(brand);
		}

		public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
		{
			return new List<IDatabaseSeries>();
		}

		/// <summary>
		/// The brand argument is not used; the series is looked up by ID among all series.
		/// </summary>
		public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
		{
			uint id = 0;
			UInt32.TryParse(seriesID, out id);
			Series series = Get.TileDBManager.Series.GetByID(id);
			if (series == null)
				return null;

			return new TileDatabaseSeries(series, false);
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
		{
			TileSetsDatabaseBrand brand = databaseBrand as TileSetsDatabaseBrand;
			List<IDatabaseObject> items = new List<IDatabaseObject>();

			if (brand.ID == this.FavoritesID.ToString())
				foreach (TileSet tileSet in Get.TileSelector.Favorites.Tilesets)
					items.Add(new TileSetDatabaseObject(tileSet));
			else
			{
				// A null result from TilesetManager gives an empty list.
				TileSetCollection tilesets = TilesetManager.Instance.GetTileSets(brand.Brand, false);
				if (tilesets == null)
					return items;

				foreach (TileSet tileSet in tilesets)
					items.Add(new TileSetDatabaseObject(tileSet));
			}
			return items;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
		{
			return new List<IDatabaseObject>();
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
		{
			return new List<IDatabaseObject>();
		}

		public static Image GetImage(TileSet tileSet)
		{
			return TileSetImageManaget.Instance.GetImage(tileSet);
		}
		#endregion Methods

		/// <summary>
		/// Single shared instance, created on first access to Instance.
		/// </summary>
		public class TileSetImageManaget
		{
			private static TileSetImageManaget _instance;

			private readonly object _lock = new object();

			private TileSetImageManaget()
			{
			}

			public static TileSetImageManaget Instance
			{
				get
				{
					if (_instance == null)
						_instance = new TileSetImageManaget();

					return _instance;
				}
			}

			/// <summary>
			/// Returns null if thumbnail creation throws.
			/// </summary>
			public Image GetImage(TileSet tileSet, bool drawEditionalImage = true)
			{
				try
				{
					// Marks the caller's tile set as not original before rendering.
					tileSet.IsOriginal = false;
					Image image;
					// Destination stays 0 when the tile set has none.
					Destinations destination = 0;
					if (tileSet.Destination != null)
						destination = (Destinations)tileSet.Destination.DestinationID;
					// Thumbnail rendering through this instance is serialised by the lock.
					lock (this._lock)
					{
						image = TileSetThumbnailManager.GetThumbnail(tileSet, destination, s_tilesetThumbnailMinSize, false, drawEditionalImage);
					}

					return image;
				}
				catch (System.Exception)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Minimum thumbnail size passed to every GetThumbnail call.
		/// </summary>
		private static Size s_tilesetThumbnailMinSize = new Size(256, 256);
	}
}
