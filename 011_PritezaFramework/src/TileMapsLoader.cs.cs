/*
 * Acts as a single shared entry point that passes map-download requests for a tile, a tile
 * collection or a tiling schema to an inner loader supplied through Init. Init must be called on
 * Instance before any DownloadMapsIfNeeded call. Until then, each overload reports an error
 * through ErrorManager and returns without downloading.
 */
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;

namespace Priteza.Framework
{
    public class TileMapsLoader : ITileMapsLoader
    {
        #region Private Members
        static TileMapsLoader _Instance;
        private TileMapsLoader()
        { }

        /// <summary>
        /// Holds the loader that does the real work. It stays null until Init is called and is
        /// replaced on each later call.
        /// </summary>
        private ITileMapsLoader Loader { get; set; }
        #endregion

        #region Public Methods
        public void Init(ITileMapsLoader loader)
        {
            Loader = loader;
        }
        #endregion

        #region Public Properties
        public static TileMapsLoader Instance
        {
            get
            {
                // Created lazily on first access. Because the constructor is private, Instance is
                // the only way to obtain the object.
                if (_Instance == null)
                    _Instance = new TileMapsLoader();
                return _Instance;
            }
        }
        #endregion

        public void DownloadMapsIfNeeded(TileCollection tiles)
        {
            // All three overloads share this guard, so a missing loader is reported instead of
            // throwing.
            if (Loader == null)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("TileMapsLoader::DownloadMapsIfNeed", "Loader == null", true, true, "");
                return;
            }
            Loader.DownloadMapsIfNeeded(tiles);
        }

        public void DownloadMapsIfNeeded(TilingSchema schema)
        {
            if (Loader == null)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("TileMapsLoader::DownloadMapsIfNeed", "Loader == null", true, true, "");
                return;
            }
            Loader.DownloadMapsIfNeeded(schema);
        }

        public void DownloadMapsIfNeeded(Tile tile)
        {
            if (Loader == null)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("TileMapsLoader::DownloadMapsIfNeed", "Loader == null", true, true, "");
                return;
            }
            Loader.DownloadMapsIfNeeded(tile);
        }
    }
}
