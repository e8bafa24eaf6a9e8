/*
 * Keeps a user's favorite tiles and tile sets, loaded lazily. The first read of Tiles or Tilesets,
 * or a call to LoadFavoritesTile or LoadFavoritesTileSets, fills both collections from per-user
 * files under the Favorites folder, falling back to shared files without a user suffix. The three
 * save methods return without writing until that load has happened, so empty collections that were
 * never loaded do not overwrite stored files. Removing by series or brand, and adding or removing
 * a tile set, change the collections in memory and raise TileSetModified when the tile sets
 * change; writing back happens through SaveToFile or the save flags.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Windows;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Document
{
    public class TilesFavorites
    {
        private TileCollection tiles = new TileCollection();
        private TileSetCollection tileSets = new TileSetCollection();

        /// <summary>
        /// Set once LoadFromFile finishes, even after a reported failure, so loading is tried only
        /// once per instance and later saves write what is in memory.
        /// </summary>
        private bool hasBeenLoaded = false;

        /// <summary>
        /// Internal, so only code in this assembly can create one; TileSelector holds one for its
        /// whole lifetime.
        /// </summary>
        internal TilesFavorites()
        {
        }

        public TileCollection Tiles
        {
            get
            {
                // Reading either property loads both collections together.
                if (!this.hasBeenLoaded)
                    this.LoadFromFile();

                return this.tiles;
            }
        }

        public TileSetCollection Tilesets
        {
            get
            {
                if (!this.hasBeenLoaded)
                    this.LoadFromFile();

                return this.tileSets;
            }
        }

        #region Методы

        /// <summary>
        /// Builds the path of the tiles file: FavorTiles plus the account name with its backslashes
        /// turned into underscores. GetTilesetFavorPath below builds the tile-set file path the
        /// same way.
        /// </summary>
        private string GetTileSetFavorPath()
        {
            string currentUser = WindowsIdentity.GetCurrent().Name.Replace("\\", "_");
            return Get.PritezaSettings.UserDataPath + "\\Favorites\\FavorTiles" + currentUser;
        }

        private string GetTilesetFavorPath()
        {
            string currentUser = WindowsIdentity.GetCurrent().Name.Replace("\\", "_");
            return Get.PritezaSettings.UserDataPath + "\\Favorites\\FavorTilesets" + currentUser;
        }


        //------------------------------------------
        public void SaveToFile()
        {
            // Returns silently before any load, so the stored files are not overwritten with empty
            // collections.
            if(!this.hasBeenLoaded)
                return;

            var favorDirectory = Get.PritezaSettings.UserDataPath + "\\Favorites";
            if(!Directory.Exists(favorDirectory))
            {
                Directory.CreateDirectory(favorDirectory);
            }

            string filePath = this.GetTileSetFavorPath();
            try
            {
                if (File.Exists(filePath))
                {
                    // The read-only flag is cleared first so that the serializer can overwrite a
                    // file marked read-only.
                    File.SetAttributes(filePath, File.GetAttributes(filePath) & ~FileAttributes.ReadOnly);
                }
                Serializer.SaveTiles(this.tiles, filePath);
            }
            catch(FileNotFoundException)
            {
                // Only FileNotFoundException is rethrown with a readable message and the path; any
                // other error from this block propagates and skips both the tile-set write and the
                // event.
                throw new FileNotFoundException(FrameworkStrings.CAN_NOT_SAVE + " " + FrameworkStrings.TILES, filePath);
            }

            filePath = this.GetTilesetFavorPath();
            try
            {
                if (File.Exists(filePath))
                {
                    File.SetAttributes(filePath, File.GetAttributes(filePath) & ~FileAttributes.ReadOnly);
                }
                Serializer.SaveTilesets(this.tileSets, filePath);
            }
            catch (FileNotFoundException)
            {
                throw new FileNotFoundException(FrameworkStrings.CAN_NOT_SAVE + " " + FrameworkStrings.TILESETS, filePath);
            }

            // SaveTile is raised after both files are written, with a null sender and null
            // arguments.
            if (this.SaveTile != null)
                this.SaveTile(null, null);
        }

        public event EventHandler SaveTile;

        /// <summary>
		/// Сохраняет плитки в файл
		/// </summary>
		/// <param name="path">Путь к файлу, где будут лежать Favorites</param>
		public void SaveTileToFile(string path)
        {
            if(!this.hasBeenLoaded)
                return;

            try
            {
                if (File.Exists(path))
                {
                    File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
                }
                Serializer.SaveTiles(this.tiles, path);
            }
            catch( Exception e )
            {
                ErrorManager.Report("TilesFavorites::SaveTileToFile()", "Cannot Load Tiles Favorites", e);
            }

            // Raised even when the write above failed and was only reported.
            if (this.SaveTile != null)
                this.SaveTile(null, null);
        }

        public void SaveTilesetsToFile(string path)
        {
            if(!this.hasBeenLoaded)
                return;

            try
            {
                if (File.Exists(path))
                {
                    File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
                }
                // Unlike SaveTileToFile, this method raises no SaveTile event.
                Serializer.SaveTilesets(this.tileSets, path);
            }
            catch( Exception e )
            {
                ErrorManager.Report("TilesFavorites::SaveTilesetsToFile()",
                                    "Cannot Load Tiles Favorites", e);
            }
        }

        private void LoadFromFile()
        {
            //----Tiles
            var filePath = this.GetTileSetFavorPath();
            try
            {
                // A missing per-user file falls back to the shared FavorTiles file; if neither
                // exists, the collection is left as it was.
                var tmpFilePath = filePath;
                if (!File.Exists(tmpFilePath))
                {
                    tmpFilePath = Get.PritezaSettings.UserDataPath + "\\Favorites\\FavorTiles";
                }
                if (File.Exists(tmpFilePath))
                {
                    this.tiles = Serializer.LoadTiles(tmpFilePath);
                }
            }
            catch(FileNotFoundException)
            {
                // A FileNotFoundException from the read creates an empty file at the per-user path
                // and starts with an empty collection.
                this.tiles = CreateNewFavourites(filePath);
            }
            catch (Exception e)
            {
                // Any other error is reported, and the tiles keep their previous contents.
                ErrorManager.Report("TilesFavorites::LoadFromFile()", "Cannot Load Tiles Favorites", e);
            }

            //----Tilesets
            filePath = this.GetTilesetFavorPath();
            try
            {
                var tmpFilePath = filePath;
                if (!File.Exists(tmpFilePath))
                {
                    tmpFilePath = Get.PritezaSettings.UserDataPath + "\\Favorites\\FavorTilesets";
                }
                if (File.Exists(tmpFilePath))
                {
                    this.tileSets = Serializer.LoadTilesets(tmpFilePath);
                }
            }
            catch (FileNotFoundException)
            {
                this.tileSets = CreateNewSetFavourites(filePath);
            }
            catch (Exception e)
            {
                ErrorManager.Report("TilesFavorites::LoadFromFile()", "Cannot Load TileSet Favorites", e);
            }
            
            hasBeenLoaded = true;
        }


        public void LoadFavoritesTile(string path)
        {
            try
            {
                // A missing file leaves the current tiles unchanged. The stored favourites are
                // loaded first, so that their lazy loading does not replace the tiles read here.
                if (!this.hasBeenLoaded)
                    this.LoadFromFile();
                if (File.Exists(path))
                {
                    this.tiles = Serializer.LoadTiles(path);
                }
            }
            catch( Exception e )
            {
                ErrorManager.Report("TilesFavorites::LoadFavoritesTile()", "Cannot Load Tiles Favorites", e);
            }
        }

        /// <summary>
        /// Follows LoadFavoritesTile: the stored favourites load first, and a missing path keeps
        /// the current tile sets.
        /// </summary>
        public void LoadFavoritesTileSets(string path)
        {
            try
            {
                if (!this.hasBeenLoaded)
                    this.LoadFromFile();
                if (File.Exists(path))
                {
                    this.tileSets = Serializer.LoadTilesets(path);
                }
            }
            catch( Exception e )
            {
                ErrorManager.Report("TilesFavorites::LoadFavoritesTileSets()", "Cannot Load Tiles Favorites", e);
            }
        }

        //создает новый файл в случае неудачной загрузки
        private static TileCollection CreateNewFavourites(string path)
        {
            //создаем новый
            var result = new TileCollection();

            try
            {
                // Closing the stream from File.Create releases the handle so the serializer can
                // open the same file. Only IOException is reported here; any other exception
                // propagates to the caller.
                File.Create(path).Close(); // отсоединяемся
                Serializer.SaveTiles(result, path);
            }
            catch(IOException exception)
            {
                ErrorManager.Report("TilesFavourites::CreateNewFavourites", "Can't create new favourites file", exception);
            }
            // Returns a new collection rather than the one just saved; both are empty.
            return new TileCollection();
        }

        private static TileSetCollection CreateNewSetFavourites(string path)
        {
            //создаем новый
            var result = new TileSetCollection();

            try
            {
                File.Create(path).Close(); // отсоединяемся
                Serializer.SaveTilesets(result, path);
            }
            catch(IOException exception)
            {
                ErrorManager.Report("TilesFavourites::CreateNewSetFavourites", "Can't create new favourites file", exception);
            }
            return new TileSetCollection();
        }

        #endregion

        //Доабвление и удаление плиток из списка

        #region RemoveFromFavorites

        //остается только одно - удаление по иерархии
        public void RemoveFromFavorites(Series series)
        {
            if (series == null)
                return;

            var tmpTiles = new TileCollection();
            var tmpTileSets = new TileSetCollection();

            // The subsets come through the lazy-loading properties, so the favourites are loaded
            // before anything is removed; the removal then works on the fields directly.
            tmpTiles = this.Tiles.GetSubset(series);
            tmpTileSets = this.Tilesets.GetSubset(series);
            if (tmpTileSets.Count + tmpTiles.Count > 0)
            {
                if (tmpTileSets.Count > 0)
                {
                    foreach (TileSet set in tmpTileSets)
                    {
                        this.tileSets.Remove(set);
                    }
                    // TileSetModified fires only when tile sets were removed; removing only tiles
                    // raises no event.
                    if (this.TileSetModified != null)
                        this.TileSetModified(null, null);
                }

                if (tmpTiles.Count > 0)
                {
                    foreach (Tile tile in tmpTiles)
                    {
                        this.tiles.Remove(tile);
                    }
                }
            }
        }

        public void RemoveFromFavorites(Brand brand)
        {
            if (brand == null)
                return;

            var tmpTiles = new TileCollection();
            var tmpTileSets = new TileSetCollection();

            tmpTiles = this.Tiles.GetSubset(brand);
            tmpTileSets = this.Tilesets.GetSubset(brand);
            if (tmpTileSets.Count + tmpTiles.Count > 0)
            {
                if (tmpTileSets.Count > 0)
                {
                    foreach (TileSet set in tmpTileSets)
                    {
                        this.tileSets.Remove(set);
                    }
                    if (this.TileSetModified != null)
                        this.TileSetModified(null, null);
                }


                if (tmpTiles.Count > 0)
                {
                    foreach (Tile tile in tmpTiles)
                    {
                        this.tiles.Remove(tile);
                    }
                }
            }
        }

        public event EventHandler TileSetModified;


        public void RemoveTileSetsFromFavorites(Brand brand, bool save)
        {
            if (brand == null)
                return;

            var tmpTileSets = new TileSetCollection();

            // Only tile sets are removed here; the brand's tiles stay in the favourites.
            tmpTileSets = this.Tilesets.GetSubset(brand);
            if (tmpTileSets.Count > 0)
            {
                foreach (TileSet set in tmpTileSets)
                {
                    this.tileSets.Remove(set);
                }
                if (this.TileSetModified != null)
                    this.TileSetModified(null, null);
            }

            if (save)
            {
                var filePath = this.GetTilesetFavorPath();
                try
                {
                    // With no Favorites folder, the write is skipped without error, after the
                    // in-memory removal has already happened.
                    if (!Directory.Exists(Get.PritezaSettings.UserDataPath + "\\Favorites"))
                        return;

                    if (File.Exists(filePath))
                    {
                        File.SetAttributes(filePath, File.GetAttributes(filePath) & ~FileAttributes.ReadOnly);
                    }
                    Serializer.SaveTilesets(this.tileSets, filePath);

                }
                catch (Exception e)
                {
                    ErrorManager.Report("TilesFavourites::RemoveTileSetsFromFavorites", e);
                }
            }
        }
        #endregion

        #region Add TileSet
        public void AddTileSet(TileSet tSet)
        {
            // Contains guards against duplicate sets; for a set that is already present nothing
            // happens, not even the tile merge.
            if (!this.Tilesets.Contains(tSet))
            {
                this.Tilesets.Add(tSet);
                // The event fires before the set's tiles are merged, so handlers see the new set
                // but not yet its tiles.
                if (this.TileSetModified != null)
                    this.TileSetModified(null, null);

                // The set's tiles are also added to the tile favourites, through AddRangeUnique.
                this.Tiles.AddRangeUnique(tSet.Tiles.Tiles);
            }
        }

        public void RemoveTileSet(TileSet tileset, bool save = false)
        {
            if (this.Tilesets.Contains(tileset))
            {
                // Only the set itself is removed; its tiles stay in the tile favourites.
                this.Tilesets.Remove(tileset);
                if (this.TileSetModified != null)
                    this.TileSetModified(null, null);
                if (save)
                {
                    // SaveToFile writes both files, so this also saves any unsaved tile changes,
                    // and it can throw FileNotFoundException.
                    this.SaveToFile();
                }
            }
        }
        #endregion

    }
}
