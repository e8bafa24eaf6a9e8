/*
 * Fetches basket objects that are missing on disk, either tiles or sanitary objects, on a
 * background task and updates a list view as each one finishes. StartDownloadAsync looks at the
 * first row's Tag to pick the kind. A Prepare method then gathers the rows that need downloading
 * into lists, maps each id to its row, and starts a Task running TasksRun or TasksRun_Sanitary.
 * These workers copy the lists into queues and handle one entry at a time, passing each result to
 * the UI thread through listView.Invoke, where the QR basket entry is replaced and the row's Tag
 * is repointed. Stop cancels both token sources and empties the queues, and a run that ends
 * without cancellation raises the basket's external-change event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Coding;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.MiroTo.OnlineServices.Updates.TileUpdate;

namespace Priteza.MiroTo.BasketBrowser
{
    /// <summary>
    ///     Сервис для скачивания объектов, которых нет на локальном диске
    /// </summary>
    public class QrBasketObjectsDownloader
    {
        /// <summary>
        /// Token for a whole background run. A new source is made on each start, and it is checked
        /// between queue entries and before each tile result reaches the UI.
        /// </summary>
        private CancellationTokenSource downloadCancellationTokenSource;
        /// <summary>
        /// Recreated for every queued entry and passed to that entry's download. Stop cancels
        /// whichever instance is current at that moment.
        /// </summary>
        private CancellationTokenSource webCancellationTokenSource;
        /// <summary>
        /// List view from the latest StartDownloadAsync call. All UI updates go through its Invoke,
        /// and new thumbnails go into its LargeImageList.
        /// </summary>
        private ListViewEx listView;

        /// <summary>
        /// Maps a tile id to its list view row. When several rows share an id, only the first is
        /// stored, so only that row is updated when the download finishes.
        /// </summary>
        private Dictionary<uint, ListViewItem> tileDownloadListViewItems = new Dictionary<uint, ListViewItem>();

        /// <summary>
        /// Rebuilt by TasksRun from tilesForDownload at the start of a run. Stop empties it, so the
        /// worker loop ends after its current entry even before it checks the token.
        /// </summary>
        private LinkedQueue<Tile> tilesForDowloadQueue = new LinkedQueue<Tile>();
        private LinkedQueue<uint> tilesForDowloadQueueGuids = new LinkedQueue<uint>();

        /// <summary>
        /// Tiles that the local tile database already knows, which only need their maps. Ids the
        /// database does not know go to tilesForDownloadGuids and must first be fetched whole with
        /// DownloadTile.
        /// </summary>
        private TileCollection tilesForDownload = new TileCollection();
        private List<uint> tilesForDownloadGuids = new List<uint>();

        /// <summary>
        /// Keyed by SanitaryDownloadingData, whose overridden equality makes rows with the same
        /// brand, object, database type and variation share one key.
        /// </summary>
        private Dictionary <SanitaryDownloadingData, ListViewItem> _sanitaryDownloadListViewItems = new Dictionary <SanitaryDownloadingData, ListViewItem>();

        /// <summary>
        /// Every qualifying sanitary row is listed here, duplicates included. TasksRun_Sanitary
        /// copies this list into the queue below so that Stop can empty the queue in the middle of
        /// a run.
        /// </summary>
        private List <SanitaryDownloadingData> _sanitaryIdsForDownload = new List <SanitaryDownloadingData>();
        private LinkedQueue <SanitaryDownloadingData> _sanitaryIdsForDowloadQueue = new LinkedQueue <SanitaryDownloadingData>();

        /// <summary>
        /// Identifies one sanitary object request. Its properties have getters only, so the hash
        /// code cannot change while an instance is used as a dictionary key.
        /// </summary>
        internal class SanitaryDownloadingData
        {
            public SanitaryDownloadingData(string brandId,
                                           string objectId,
                                           Priteza.Datamodel.Architect.SanitaryObjects.SanitaryDatabaseTypes dbType,
                                           string variationId)
            {
                BrandId = brandId;
                ObjectId = objectId;
                DbType = dbType;
                VariationId = variationId;
            }

            #region Equals and hash code

            /// <summary>
            /// Two instances count as equal when they have the same runtime type and GetHashCode
            /// returns the same value for both.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null || GetType() != obj.GetType())
                {
                    return false;
                }

                var other = (SanitaryDownloadingData)obj;
                return GetHashCode() == other.GetHashCode();
            }

            public override int GetHashCode()
            {
                // The four values are joined into one string and that string's hash is used.
                // string.Concat writes DbType as its enum name and treats null values as empty.
                return string.Concat(BrandId, ObjectId, DbType, VariationId).GetHashCode();
            }

            #endregion

            public string BrandId { get; }
            public string ObjectId { get; }
            public Priteza.Datamodel.Architect.SanitaryObjects.SanitaryDatabaseTypes DbType { get; }
            public string VariationId { get; }
        }

        /// <summary>
        ///     Начать загрузку
        /// </summary>
        public void StartDownloadAsync(ListViewEx listViewEx)
        {
            listView = listViewEx;
            ListView.ListViewItemCollection items = ((ListView)listViewEx).Items;
            if (items.Count == 0)
            {
                return;
            }

            // Only the first row decides which kind is prepared. Each Prepare method then skips
            // any row whose Tag is not its own type.
            var basketItem = items[0].Tag as TileBasketItem;
            if (basketItem != null)
            {
                PrepareDownloadingTasks_ForTiles(listViewEx);
            }

            SanitaryBasketItem sanitaryBasketItem = items[0].Tag as SanitaryBasketItem;
            if (sanitaryBasketItem != null)
            {
                PrepareDownloadingTasks_ForSanitary(listViewEx);
            }
        }

        /// <summary>
        /// Collects the rows that are marked NeedDownload and are not yet IsAvailable. Rows already
        /// marked available are skipped, which is how finished or failed rows stay out of later
        /// runs.
        /// </summary>
        private void PrepareDownloadingTasks_ForSanitary(ListViewEx listViewEx)
        {
            _sanitaryIdsForDownload.Clear();
            _sanitaryDownloadListViewItems.Clear();

            foreach (ListViewItem item in ((ListView)listViewEx).Items)
            {
                var t = item.Tag as SanitaryBasketItem;
                if (t != null && t.NeedDownload && !t.IsAvailable)
                {
                    var downloadingData = new SanitaryDownloadingData(t.BrandID, t.ObjectID, t.DbType,t.VariationID);
                    _sanitaryIdsForDownload.Add(downloadingData);

                    if (!_sanitaryDownloadListViewItems.ContainsKey(downloadingData))
                    {
                        _sanitaryDownloadListViewItems.Add(downloadingData, item);
                    }
                }
            }

            // When nothing qualifies, the method returns before cancelling anything, so a download
            // that is already running continues.
            if (_sanitaryIdsForDownload.Count == 0)
            {
                return;
            }

            // Any earlier run is cancelled first, because tile and sanitary runs share
            // downloadCancellationTokenSource. The lambda reads the field's Token only when the
            // task starts.
            downloadCancellationTokenSource?.Cancel();
            downloadCancellationTokenSource = new CancellationTokenSource();
            var task = new Task(() => { TasksRun_Sanitary(downloadCancellationTokenSource.Token); });
            task.Start();
        }

        /// <summary>
        ///     Задачи для скачивания списка объектов
        /// </summary>
        /// <param name="listViewEx"></param>
        private void PrepareDownloadingTasks_ForTiles(ListViewEx listViewEx)
        {
            tilesForDownloadGuids.Clear();

            tileDownloadListViewItems.Clear();
            tilesForDownload.Clear();

            foreach (ListViewItem item in ((ListView)listViewEx).Items)
            {
                var t = item.Tag as TileBasketItem;
                if (t != null && t.NeedDownload && !t.IsAvailable)
                {
                    if (!tileDownloadListViewItems.ContainsKey(t.TileID))
                    {
                        tileDownloadListViewItems.Add(t.TileID, item);
                    }

                    Tile tile = Priteza.Framework.DB.Tile.TileDBManager.Instance.GetTileByID(t.TileID);
                    if (tile != null)
                    {
                        tilesForDownload.Add(tile);
                    }
                    else
                    {
                        tilesForDownloadGuids.Add(t.TileID);
                    }
                }
            }

            // The map is checked rather than the two lists. It is empty only when no row
            // qualified, because every qualifying id is added to it whatever the database lookup
            // returns.
            if (tileDownloadListViewItems.Count == 0)
            {
                return;
            }

            downloadCancellationTokenSource = new CancellationTokenSource();
            var task = new Task(() => { TasksRun(downloadCancellationTokenSource.Token); });
            task.Start();
        }

        /// <summary>
        ///     Остановить скачивание
        /// </summary>
        public void Stop()
        {
            downloadCancellationTokenSource?.Cancel();
            webCancellationTokenSource?.Cancel();
            tilesForDowloadQueue?.Clear();
            _sanitaryIdsForDowloadQueue?.Clear();
        }

        # region Скачивание санитари объектов

        /// <summary>
        /// Downloads the queued sanitary requests one after another into a temp folder, hands each
        /// result to AddResultItemAfterSanitaryProcessing, and finally signals the basket. Any
        /// exception ends the worker silently.
        /// </summary>
        private void TasksRun_Sanitary(CancellationToken token)
        {
            _sanitaryIdsForDowloadQueue = new LinkedQueue<SanitaryDownloadingData>();
            foreach (SanitaryDownloadingData sanitaryId in _sanitaryIdsForDownload)
            {
                _sanitaryIdsForDowloadQueue.Enqueue(sanitaryId);
            }

            SanitaryDownloadingData processingSanitary = null;
            if (_sanitaryIdsForDowloadQueue.Count > 0)
            {
                processingSanitary = _sanitaryIdsForDowloadQueue.Dequeue();
            }

            try
            {
                // Every download gets its own GUID-named file inside this shared temp subfolder,
                // so files from different requests never collide.
                string tempFolderPath = Path.Combine(PritezaSettings.TempPath, "SaniQR_Basket");
                if (!Directory.Exists(tempFolderPath))
                {
                    Directory.CreateDirectory(tempFolderPath);
                }

                while (processingSanitary!=null)
                {
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    webCancellationTokenSource = new CancellationTokenSource();

                    string fileName = Path.Combine(tempFolderPath, Guid.NewGuid() + ".VeltaZa");

                    // Blocks until the whole file has been downloaded and loaded. The error text
                    // is not used by the caller.
                    RoomObject roomObject  = DownloadSanitary(processingSanitary, webCancellationTokenSource.Token, fileName, out string errorString);

                    // Called for both success and failure. A null roomObject is treated there as a
                    // failure.
                    AddResultItemAfterSanitaryProcessing(roomObject, processingSanitary, fileName);

                    processingSanitary = _sanitaryIdsForDowloadQueue.Count == 0 ? null : _sanitaryIdsForDowloadQueue.Dequeue();
                }

                if (token.IsCancellationRequested)
                {
                    return;
                }

                // Raised on the UI thread, and only after the whole queue has been processed
                // without cancellation.
                listView.Invoke(new Action(() => SelectionBasketManager.Instance.InvokeOnContentExternalyChangedEvent(null)));

                // Removes the temp folder at the end of the run. An IO error here is caught by the
                // empty handler like every other exception in the run.
                Directory.Delete(tempFolderPath, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies one sanitary result to its row on the UI thread. Invoke blocks the worker until
        /// this has finished, so results are applied in queue order.
        /// </summary>
        private void AddResultItemAfterSanitaryProcessing(RoomObject roomObject, SanitaryDownloadingData processingSanitary, string fileName)
        {
            if (!_sanitaryDownloadListViewItems.ContainsKey(processingSanitary))
            {
                return;
            }

            ListViewItem item = _sanitaryDownloadListViewItems[processingSanitary];
            listView.Invoke(new Action(() =>
                                            {
                                                // The form may have closed between the call to
                                                // Invoke and the moment the action runs.
                                                if (listView.IsDisposed)
                                                {
                                                    return;
                                                }

                                                ImageList.ImageCollection imageCollection = listView.LargeImageList?.Images;
                                                if (imageCollection == null)
                                                {
                                                    return;
                                                }

                                                // A failed download shows image 0 and sets
                                                // IsAvailable. The Prepare filter therefore skips
                                                // this row on the next StartDownloadAsync instead of
                                                // retrying it.
                                                if (roomObject == null)
                                                {
                                                    item.ImageIndex = 0;
                                                    if (item.Tag is BasketItem basket)
                                                    {
                                                        basket.IsAvailable = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // The preview is decoded from the downloaded file. A
                                                    // decoding error leaves it null, and the basket is
                                                    // then filled through the AddItem overload that
                                                    // takes a flag instead of an image.
                                                    Image previewImage = null;
                                                    try
                                                    {
                                                        if (File.Exists(fileName))
                                                        {
                                                            previewImage = ImageUtil.DecodeVsJpeg(fileName, true);
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    if (previewImage != null)
                                                    {
                                                        // The new image is appended, so its index is Count -
                                                        // 1. For example, a list holding five images gives
                                                        // the new preview index 5.
                                                        imageCollection.Add(previewImage);
                                                        item.ImageIndex = imageCollection.Count - 1;
                                                    }

                                                    string variationId = processingSanitary.VariationId;
                                                    // A basket entry with the same object, brand and
                                                    // variation is removed before the new one is added,
                                                    // so the QR basket does not hold two copies.
                                                    SanitaryBasketItem existedItem = GetExistingBasketItem(roomObject.SanitaryObject,variationId);
                                                    if (existedItem!=null)
                                                    {
                                                        SelectionBasketManager.Instance.RemoveItem(SelectionBasketManager.Instance.QrBasket, existedItem,false);
                                                    }

                                                    if (previewImage == null)
                                                    {
                                                        SelectionBasketManager.Instance.AddItem(SelectionBasketManager.Instance.QrBasket, roomObject, true,false, variationId);
                                                    }
                                                    else
                                                    {
                                                        SelectionBasketManager.Instance.AddItem(SelectionBasketManager.Instance.QrBasket, roomObject, previewImage,false, variationId);
                                                    }

                                                    // The entry is looked up again after AddItem so the
                                                    // row's Tag points at the new basket object. The Tag
                                                    // becomes null if no match is found.
                                                    SanitaryBasketItem basketItem = GetExistingBasketItem(roomObject.SanitaryObject,variationId);
                                                    item.Tag = basketItem;

                                                    //Чтобы объекты не скапливались во временныой папке
                                                    try
                                                    {
                                                        if (File.Exists(fileName))
                                                        {
                                                            string directoryName = Path.GetDirectoryName(fileName);
                                                            File.Delete(fileName);
                                                            if (Directory.Exists(directoryName))
                                                            {
                                                                Directory.Delete(directoryName,true);
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }

                                                listView.Refresh();
                                            }));
        }

        /// <summary>
        /// Searches the QR basket's sanitary entries in order and returns the first one whose
        /// ObjectID, BrandID and VariationID all match, or null if none does.
        /// </summary>
        private  SanitaryBasketItem GetExistingBasketItem(Priteza.Datamodel.Architect.SanitaryObjects.ISanitary sanitaryObject, string variationId)
        {
            foreach (SanitaryBasketItem sanitaryItem in SelectionBasketManager.Instance.QrBasket.Sanitary)
            {
                if (sanitaryItem.ObjectID == sanitaryObject.ObjectID && sanitaryItem.BrandID == sanitaryObject.BrandID && sanitaryItem.VariationID == variationId)
                {
                    return sanitaryItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the request URI, downloads the file to fileName and loads it as a group. It
        /// returns the first RoomObject, or null on cancellation, on an empty group, or on any
        /// exception.
        /// </summary>
        private  RoomObject DownloadSanitary(SanitaryDownloadingData sanitaryDownloadingData, CancellationToken token, string fileName, out string errorString)
        {
            errorString = string.Empty;
            if (token.IsCancellationRequested)
            {
                return null;
            }

            WebClient w = null;
            RoomObject result = null;

            try
            {
                // Any database type other than Sani is sent as Drametro.
                string dataBaseType = sanitaryDownloadingData.DbType == Priteza.Datamodel.Architect.SanitaryObjects.SanitaryDatabaseTypes.Sani ? "Sani" : "Drametro";
                // Form decoding reads a plain '+' in a query string as a space, so object ids are
                // sent with '@' in place of '+'.
                string id = sanitaryDownloadingData.ObjectId.Replace('+', '@');
                // The brand id is appended straight after the base value with no separator. The
                // other values are appended without URL encoding.
                var uri = new Uri(ModuleProperties.Instance.UriGetSanitaryObjectById
                                  + sanitaryDownloadingData.BrandId
                                  + "&objectId=" + id
                                  + "&dbType=" + dataBaseType
                                  + "&variationId=" + sanitaryDownloadingData.VariationId
                                  + "&customerid=" + PritezaSettings.CurrentUserSettings.CurrentCustomerID
                                  + "&hardwareID=" + StringCoderHelper.GetHardwareID());


                w = new WebClient();
                w.DownloadFile(uri, fileName);

                GroupObject group  = GroupObjectUtil.LoadVeltaZaFile(fileName, out errorString, false);
                // Only the first room object of the loaded group is used. A null group throws
                // here, and the catch turns that into a null result.
                result = group.RoomObjects.Count > 0 ? group.RoomObjects[0] : null;

                return result;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                w?.Dispose();
            }
        }

        #endregion

        #region Скачивание плиточной плитки

        /// <summary>
        /// Takes copies of the prepared lists, makes sure the tile map root URL is known, and then
        /// runs two passes. Tiles found locally only get their maps, while unresolved ids are
        /// fetched as whole tiles first.
        /// </summary>
        private void TasksRun(CancellationToken token)
        {
            // The copies are taken when the task runs, so a later Prepare call that clears the
            // fields does not change the queues of this run.
            TileCollection tiles = new TileCollection();
            tiles.AddRange(tilesForDownload);

            List<uint> guids = new List<uint>(tilesForDownloadGuids);

            tilesForDowloadQueue = new LinkedQueue<Tile>();
            foreach (Tile tile in tiles)
            {
                tilesForDowloadQueue.Enqueue(tile);
            }

            tilesForDowloadQueueGuids = new LinkedQueue<uint>();
            foreach (uint guid in guids)
            {
                tilesForDowloadQueueGuids.Enqueue(guid);
            }

            if (tilesForDowloadQueue.Count == 0 && tilesForDowloadQueueGuids.Count == 0)
            {
                return;
            }

            // If the root URL still cannot be loaded, the run ends without touching any row. Those
            // rows stay unavailable and are picked up again on the next start.
            if (!TileMapsDownloader.Instance.IsTileMapsRootUrlLoaded())
            {
                TileMapsDownloader.Instance.GetTileMapRootUrlIfNeeded();
            }

            if (!TileMapsDownloader.Instance.IsTileMapsRootUrlLoaded())
            {
                return;
            }

            Tile tileForProcessing = null;
            if (tilesForDowloadQueue.Count > 0)
            {
                tileForProcessing = tilesForDowloadQueue.Dequeue();
            }

            while (tileForProcessing != null)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                webCancellationTokenSource = new CancellationTokenSource();
                // DownloadMaps receives the whole source, so Stop's cancellation reaches the map
                // download of the current tile.
                TileMapsDownloader.Instance.DownloadMaps(tileForProcessing, webCancellationTokenSource);

                AppendResultMaterialList(tileForProcessing);

                tileForProcessing = tilesForDowloadQueue.Count == 0 ? null : tilesForDowloadQueue.Dequeue();
            }

            uint? guidForProcessing = null;
            if (tilesForDowloadQueueGuids.Count > 0)
            {
                guidForProcessing = tilesForDowloadQueueGuids.Dequeue();
            }

            while (guidForProcessing.HasValue)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                webCancellationTokenSource = new CancellationTokenSource();
                Tile tile = DownloadTile(guidForProcessing.Value, webCancellationTokenSource.Token);
                if (tile == null)
                {
                    // When the tile could not be obtained, the id overload marks the row available
                    // with image 0, the same way a failed sanitary download is handled.
                    AppendResultMaterialList(guidForProcessing.Value);
                }
                else
                {
                    TileMapsDownloader.Instance.DownloadMaps(tile, webCancellationTokenSource);
                    AppendResultMaterialList(tile);
                }

                // The cast gives both branches of the conditional the type uint?, so an empty
                // queue ends the loop.
                guidForProcessing = tilesForDowloadQueueGuids.Count == 0 ? (uint?)null : tilesForDowloadQueueGuids.Dequeue();
            }

            if (token.IsCancellationRequested)
            {
                return;
            }

            listView.Invoke(new Action(() => SelectionBasketManager.Instance.InvokeOnContentExternalyChangedEvent(null)));
        }

        /// <summary>
        /// Downloads the tile bytes and deserializes them with BinaryFormatter, using
        /// DocumentSerializationBinder to resolve the stored types. A result that is not a Tile,
        /// and any exception, both give null.
        /// </summary>
        private  Tile DownloadTile(uint guid, CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                return null;
            }

            WebClient tilew = null;

            try
            {
                var uri = new Uri(ModuleProperties.Instance.UriGetTileObjectById + guid + "&customerid=" + PritezaSettings.CurrentUserSettings.CurrentCustomerID + "&hardwareID=" + StringCoderHelper.GetHardwareID());

                tilew = new WebClient();

                IFormatter formatter = new BinaryFormatter {
                    Binder = new DocumentSerializationBinder()
                };

                byte[] buff = tilew.DownloadData(uri);

                using (var stream = new MemoryStream(buff))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    object tileAsObject = formatter.Deserialize(stream);
                    var tile = tileAsObject as Tile;
                    return tile;
                }
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                tilew?.Dispose();
            }
        }

        /// <summary>
        /// Handles a tile id that could not be fetched. It does nothing after cancellation or for
        /// ids that have no mapped row.
        /// </summary>
        private  void AppendResultMaterialList(uint tileID)
        {
            if (downloadCancellationTokenSource.Token.IsCancellationRequested)
            {
                return;
            }

            if (!tileDownloadListViewItems.ContainsKey(tileID))
            {
                return;
            }

            ListViewItem item = tileDownloadListViewItems[tileID];

            listView.Invoke(new Action(() =>
                                            {
                                                if (listView.IsDisposed)
                                                {
                                                    return;
                                                }

                                                item.ImageIndex = 0;
                                                if (item.Tag is TileBasketItem basket)
                                                {
                                                    basket.IsAvailable = true;
                                                }

                                                listView.Refresh();
                                            }));
        }

        /// <summary>
        /// Handles a tile that has been fetched or resolved. On the UI thread it adds a thumbnail
        /// and replaces the QR basket entry for that tile id.
        /// </summary>
        private void AppendResultMaterialList(Tile tileForProcessing)
        {
            if (downloadCancellationTokenSource.Token.IsCancellationRequested)
            {
                return;
            }

            if (!tileDownloadListViewItems.ContainsKey(tileForProcessing.TileID))
            {
                return;
            }

            ListViewItem item = tileDownloadListViewItems[tileForProcessing.TileID];
            listView.Invoke(new Action(() =>
                                            {
                                                if (listView.IsDisposed)
                                                {
                                                    return;
                                                }

                                                //Because of serialization and deserialization - the download mechanism removes deserialized material.
                                                //New material will be recreated after StoragePath changed event
                                                tileForProcessing.AdvancedMaterial = null;
                                                // Without a large image list the action stops here.
                                                // AdvancedMaterial has already been cleared by then,
                                                // but the basket entry is not replaced.
                                                ImageList.ImageCollection imageCollection = listView.LargeImageList?.Images;
                                                if (imageCollection == null)
                                                {
                                                    return;
                                                }

                                                // The thumbnail is drawn at the list's image size
                                                // and appended, so its index is the last one in the
                                                // collection.
                                                imageCollection.Add(TileImageManager.GetTileImage(tileForProcessing, listView.LargeImageList.ImageSize, true));
                                                item.ImageIndex = imageCollection.Count - 1;

                                                // Any existing entry with the same TileID is removed
                                                // before the tile is added, which keeps one entry
                                                // per tile in the QR basket.
                                                TileBasketItem existedItem = GetExistingBasketItem(tileForProcessing);
                                                if (existedItem!=null)
                                                {
                                                    SelectionBasketManager.Instance.RemoveItem(SelectionBasketManager.Instance.QrBasket, existedItem,false);
                                                }

                                                SelectionBasketManager.Instance.AddItem(SelectionBasketManager.Instance.QrBasket,tileForProcessing,false);
                                                // The row's Tag is repointed to the newly added
                                                // basket item, or to null if the lookup finds no
                                                // match.
                                                TileBasketItem basketItem = GetExistingBasketItem(tileForProcessing);
                                                item.Tag = basketItem;

                                                listView.Refresh();
                                            }));
        }

        /// <summary>
        /// Linear search of the QR basket's tiles by TileID that returns the first match, or null
        /// if there is none.
        /// </summary>
        private static TileBasketItem GetExistingBasketItem(Tile tile)
        {
            foreach (TileBasketItem tileBasketItem in SelectionBasketManager.Instance.QrBasket.Tiles)
            {
                if (tileBasketItem.TileID == tile.TileID)
                {
                    return tileBasketItem;
                }
            }
            return null;
        }

        #endregion
    }
}
