/*
 * Downloads map files for the tiles shown in an image list view on a background task, one tile at
 * a time, and refreshes each tile's item when its download ends. StartDownloadAsync collects tiles
 * from the items' tags and starts DownloadTileMaps, which keeps only tiles whose map files need
 * updating, queues them and works through the queue. DownloadTileMapsImmediatly pushes a tile to
 * the queue front, cancels the download in progress and requeues that tile, and restarts the loop
 * if it has already finished. Stop cancels the loop and the current download and empties the
 * queue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Database;

using Priteza.Framework.Skin.Controls;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.MiroTo.OnlineServices.Updates.TileUpdate;

namespace Priteza.MiroTo.BasketBrowser
{
    public class TileMapsListViewDownloader
    {
        /// <summary>
        /// Maps a tile ID to the first list item seen for it, so the loading image and the refresh
        /// can find the item; a later item with the same ID is not recorded.
        /// </summary>
        private Dictionary<uint, ImageListViewItem> _tilesItems = new Dictionary<uint, ImageListViewItem>();
        /// <summary>
        /// Front is downloaded next; a linked queue lets a tile be removed from the middle and put
        /// first.
        /// </summary>
        private LinkedQueue<Tile> _queue = new LinkedQueue<Tile>();
        /// <summary>
        /// IDs of tiles whose download returned true since the last StartDownloadAsync.
        /// </summary>
        private List<uint> _loadedTileMaps = new List<uint>();
        public static bool DownloadTileMapsOnDemand => ModuleProperties.Instance.DownloadTileMapsOnDemand;
        private List<Tile> Tiles { get; set; }
        private Task _download_task;
        /// <summary>
        /// Ends the whole loop, while _current_cts cancels only the download in progress and is
        /// replaced for every tile.
        /// </summary>
        private CancellationTokenSource _download_task_cts;
        private CancellationTokenSource _current_cts;
        private ImageListView ImageListView { get; set; }
        private Tile CurrentProccesingTile { get; set; }

        public event DownloadedMapsDelegate MapsDownloaded;

        /// <summary>
        /// Replaces the tile set and item map but leaves the queue as it is. A new cancellation
        /// source and task are made on every call.
        /// </summary>
        public void StartDownloadAsync(ImageListView imageListView)
        {
            ImageListView = imageListView;
            _tilesItems.Clear();
            _loadedTileMaps.Clear();
            List<Tile> tiles = new List<Tile>();
            foreach (ImageListViewItem item in imageListView.Items)
            {
                // A tag is either a TileDatabaseObject wrapping the tile or a bare Tile; any other
                // tag is skipped.
                IDatabaseObject dbObject = ((ListViewItem)item).Tag as IDatabaseObject;
                Tile td = ((ListViewItem)item).Tag as Tile;

                if (dbObject != null)
                {
                    switch (dbObject.DatabaseType)
                    {
                        case DatabaseTypes.Tile:
                            Tile tile = ((TileDatabaseObject)dbObject).Tile;
                            // Duplicates are only checked in this branch; a bare Tile seen twice
                            // is listed twice, and the queue's Contains check later keeps it from
                            // being queued twice.
                            if (!tiles.Contains(tile))
                            {
                                tiles.Add(tile);
                                if (!_tilesItems.ContainsKey(tile.TileID))
                                {
                                    _tilesItems.Add(tile.TileID, item);
                                }
                            }
                            break;
                    }
                }
                else if (td != null)
                {
                    tiles.Add(td);
                    if (!_tilesItems.ContainsKey(td.TileID))
                    {
                        _tilesItems.Add(td.TileID, item);
                    }
                }
            }

            Tiles = tiles;

            _download_task_cts = new CancellationTokenSource();

            // Created and started in two steps, so _download_task is set before the loop runs;
            // DownloadTileMapsImmediatly reads its IsCompleted.
            _download_task = new Task(() => DownloadTileMaps(_download_task_cts.Token));

            _download_task.Start();
        }

        /// <summary>
        /// Example: A is downloading with queue [B, C] and D is requested: A is cancelled and
        /// requeued, giving [B, C, A], then D goes first, giving [D, B, C, A].
        /// </summary>
        public void DownloadTileMapsImmediatly(Tile tile)
        {
            if (!IsCheckTileForDownload(tile))
                return;

            if (_current_cts != null)
            {
                _current_cts.Cancel();
                if (CurrentProccesingTile != null)
                    _queue.Enqueue(CurrentProccesingTile);
            }

            // Removing first keeps the tile in the queue only once.
            this._queue.Remove(tile);
            this._queue.AddFirst(tile);

            // The loop ends once the queue runs empty, so a tile queued after that starts it again,
            // unless the downloader was stopped.
            if (_download_task != null && _download_task.IsCompleted && !_download_task_cts.IsCancellationRequested)
            {
                _download_task = new Task(() => DownloadTileMaps(_download_task_cts.Token));
                _download_task.Start();
            }
        }

        /// <summary>
        /// Registers the item so it gets the loading image and refresh even if it was not in the
        /// view at StartDownloadAsync.
        /// </summary>
        public void DownloadTileMapsImmediatly(ImageListViewItem imageListViewItem)
        {
            IDatabaseObject dbobject = ((ListViewItem)imageListViewItem).Tag as IDatabaseObject;
            Tile tileObject = ((ListViewItem)imageListViewItem).Tag as Tile;
            Tile Tile = null;

            if (dbobject != null)
            {
                switch (dbobject.DatabaseType)
                {
                    case DatabaseTypes.Tile:
                        Tile = ((TileDatabaseObject)dbobject).Tile;
                        break;
                }
            }
            else if (tileObject != null)
            {
                Tile = tileObject;
            }

            if (!IsCheckTileForDownload(Tile))
                return;

            if (!_tilesItems.ContainsKey(Tile.TileID))
                _tilesItems.Add(Tile.TileID, imageListViewItem);
            DownloadTileMapsImmediatly(Tile);
        }

        /// <summary>
        /// Order matters: the two listed brand IDs pass before any other check, even when the tile
        /// is loading or loaded. Then the tile in progress and loaded tiles fail, queued tiles pass
        /// so they move forward, and a new tile passes only while the queue is empty and its map
        /// files need updating.
        /// </summary>
        private bool IsCheckTileForDownload(Tile tile)
        {
            if (tile == null)
                return false;
            if (tile.Brand.BrandID == 333u || tile.Brand.BrandID == 555u)
                return true;
            if (CurrentProccesingTile == tile)
                return false;
            if (_loadedTileMaps.Contains(tile.TileID))
                return false;
            if (_queue.Contains(tile))
                return true;
            if (_queue.Count == 0 && TileMapsChecker.Instance.NeedUpdateMapFiles(tile))
                return true;
            return false;
        }

        /// <summary>
        /// The loop's source stays cancelled afterwards, so DownloadTileMapsImmediatly will not
        /// restart the loop and RefreshTileItem skips items until StartDownloadAsync makes a new
        /// source.
        /// </summary>
        public void Stop()
        {
            if (_download_task_cts != null)
                _download_task_cts.Cancel();
            if (_current_cts != null)
                _current_cts.Cancel();
            _queue?.Clear();
        }

        /// <summary>
        /// Checks whether the tile is part of the current download list
        /// </summary>
        /// <param name="tile"></param>
        /// <returns></returns>
        public bool ContainsTile(Tile tile)
        {
            // Compares by TileID, not by reference. Once the loop's filter step has run, Tiles
            // holds only tiles that needed updating, so up-to-date tiles give false.
            if (Tiles == null)
                return false;

            foreach (Tile t in Tiles)
            {
                if (t.TileID == tile.TileID)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// False for a tile whose download returned false or was never tried.
        /// </summary>
        public bool IsLoadedTileMaps(Tile tile)
        {
            return _loadedTileMaps.Contains(tile.TileID);
        }

        private void DownloadTileMaps(CancellationToken ctoken)
        {
            TileCollection tilesCollection = new TileCollection();

            // Filters the tiles by NeedUpdateMapFiles; cancellation is checked per tile so Stop
            // takes effect during this pass.
            foreach (Tile tile in Tiles)
            {
                if (ctoken.IsCancellationRequested)
                    return;

                if (TileMapsChecker.Instance.NeedUpdateMapFiles(tile))
                {
                    tilesCollection.Add(tile);
                }
            }

            Tiles = tilesCollection;

            // Tiles put in the queue by DownloadTileMapsImmediatly stay at its front.
            foreach (Tile tile in tilesCollection)
            {
                if (!_queue.Contains(tile))
                    _queue.Enqueue(tile);
            }

            if (_queue.Count == 0)
                return;

            // If the root URL still cannot be loaded the loop ends and the queue keeps its tiles
            // for a later start.
            if (!TileMapsDownloader.Instance.IsTileMapsRootUrlLoaded())
                TileMapsDownloader.Instance.GetTileMapRootUrlIfNeeded();

            if (!TileMapsDownloader.Instance.IsTileMapsRootUrlLoaded())
                return;

            Tile currentTile = null;
            if (_queue.Count > 0)
            {
                currentTile = _queue.Dequeue();
            }

            while (currentTile != null)
            {
                CurrentProccesingTile = currentTile;

                // Checked between downloads; a download already running is cut only through
                // _current_cts.
                if (ctoken.IsCancellationRequested)
                    return;

                SetLoadingImageIfNeeed(currentTile);

                // A fresh source per tile, so the cancel of an earlier download does not carry
                // over to this one.
                _current_cts = new CancellationTokenSource();

                // Only a true result raises MapsDownloaded and marks the tile loaded; the item is
                // refreshed either way, which replaces the loading image.
                if (TileMapsDownloader.Instance.DownloadMaps(currentTile, _current_cts))
                {
                    FireMapsDownloadedAsync(currentTile);
                }

                RefreshTileItem(currentTile);

                if (_queue.Count != 0)
                {
                    currentTile = _queue.Dequeue();
                }
                else
                {
                    currentTile = null;
                }
            }
        }

        /// <summary>
        /// The event runs on its own task so a slow handler does not hold up the loop; the tile ID
        /// is recorded at once, so it may count as loaded before handlers finish.
        /// </summary>
        private void FireMapsDownloadedAsync(Tile tile)
        {
            Task task = new Task(() =>
                            {
                                if (MapsDownloaded != null)
                                    MapsDownloaded(tile);
                            });
            task.Start();
            if (_loadedTileMaps != null && !_loadedTileMaps.Contains(tile.TileID))
                _loadedTileMaps.Add(tile.TileID);
        }

        private void SetLoadingImageIfNeeed(Tile tile)
        {
            if (_tilesItems.ContainsKey(tile.TileID))
            {
                ImageListViewItem item = _tilesItems[tile.TileID];
                ImageListView.SetLoadingImageWithPreviewBackground(item);
            }
        }

        private void RefreshTileItem(Tile tile)
        {
            // After Stop, items are left as they are.
            if (_download_task_cts.Token.IsCancellationRequested)
                return;

            if (!_tilesItems.ContainsKey(tile.TileID))
                return;

            if (ImageListView.IsDisposed)
                return;

            ImageListViewItem item = _tilesItems[tile.TileID];
            // Invoke runs the update on the view's UI thread and blocks the loop until it
            // finishes; IsDisposed is checked again inside because the view can be disposed before
            // the delegate runs.
            ImageListView.Invoke(new Action(() =>
            {
                if (ImageListView.IsDisposed)
                    return;

                // Both tag forms are handled as in StartDownloadAsync, clearing AdvancedMaterial
                // on the tile before the item is redrawn.
                Tile unknownTile = ((ListViewItem)item).Tag as Tile;
                TileDatabaseObject tileDbObject = ((ListViewItem)item).Tag as TileDatabaseObject;

                if (unknownTile != null)
                {
                    unknownTile.AdvancedMaterial = null;
                }

                if (tileDbObject != null)
                {
                    tileDbObject.Tile.AdvancedMaterial = null;
                }

                ImageListView.RefreshSingleItem(item, true, false);
            }));
        }


        /// <summary>
        /// Handlers are called on a thread-pool task, not on the UI thread.
        /// </summary>
        public delegate void DownloadedMapsDelegate(Tile tile);
        private delegate void RefreshTileDelegate(Tile tile);
        private delegate void SetLoadingImageDelegate(Tile tile);
    }
}
