/*
 * Downloads map files for tiles whose maps TileMapsChecker reports as needing an update, showing a
 * modal dialog only when at least one tile needs them. Each entry point (a collection, a single
 * tile or a tiling schema) filters the tiles the same way. Only the schema path also invalidates
 * the schema's materials, and only after a download dialog was shown.
 */
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Datamodel.Tiling;

namespace Priteza.MiroTo.OnlineServices.Updates.TileUpdate
{
    class TileMapsLoaderInternal : ITileMapsLoader
    {
        /// <summary>
        /// With nothing to download no dialog appears. ShowDialog blocks until the user closes it.
        /// </summary>
        public void DownloadMapsIfNeeded(TileCollection tiles)
        {
           TileCollection needToBdownloaded = new TileCollection();
            foreach (Tile t in tiles)
            {
                if (TileMapsChecker.Instance.NeedUpdateMapFiles(t))
                {
                    needToBdownloaded.Add(t);
                }
            }
            if (needToBdownloaded.Count > 0)
            {
                DownloadTileMapsDialog dlg = new DownloadTileMapsDialog();
                dlg.Init(needToBdownloaded);
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Returns true only when the dialog was shown, which tells the caller that map files may
        /// have changed.
        /// </summary>
        private bool Download(TileCollection tiles)
        {
            TileCollection needToBdownloaded = new TileCollection();
            foreach (Tile t in tiles)
            {
                if (TileMapsChecker.Instance.NeedUpdateMapFiles(t))
                {
                    needToBdownloaded.Add(t);
                }
            }
            if (needToBdownloaded.Count > 0)
            {
                DownloadTileMapsDialog dlg = new DownloadTileMapsDialog();
                dlg.Init(needToBdownloaded);
                dlg.ShowDialog();
                return true;
            }
            return false;
        }

        public void DownloadMapsIfNeeded(TilingSchema schema)
        {
            if (Download(schema.GetUsedTiles()))
            {
                 // Materials are rebuilt only after a download, so schemas whose tiles were
                 // already up to date keep their cached materials.
                 schema.InvalidateMaterials();
            }
        }

        /// <summary>
        /// Wraps the single tile in a collection to reuse the same check and dialog.
        /// </summary>
        public void DownloadMapsIfNeeded(Tile tile)
        {

            TileCollection needToBdownloaded = new TileCollection();
            needToBdownloaded.Add(tile);
            DownloadMapsIfNeeded(needToBdownloaded);
        }
    }
}
