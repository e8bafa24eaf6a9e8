/*
 * Downloads tile texture maps from per-brand root URLs into the local tile images folder. It works
 * either file by file for a list of tiles or a single tile, or as one zip packet that is then
 * extracted. Root URLs are fetched from the update service on first need and cached on the
 * singleton, with key 0 used as the default. The two public run methods store the update item and
 * a fresh cancellation source for the run; CancelDownload cancels it, and progress events pass
 * that item along. Each file is saved to its own temporary folder, moved to its final place under
 * the tile images path, and then the temporary folder is deleted.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Priteza.Framework;
using Priteza.Datamodel.Tiles;
using Priteza.Web.Services.Model;
using static Priteza.Framework.Get;
using System.IO;
using Priteza.Datamodel.Tiles.Tiling;
using System.Net;
using System.ComponentModel;
using System.Threading;
using Priteza.Datamodel.Materials;
using Priteza.Web.Services.Helper;
using Priteza.Framework.Coding;
using Priteza.Framework.Document;

namespace Priteza.MiroTo.OnlineServices.Updates.TileUpdate
{
    internal class TileMapsDownloader
    {
        #region Singleton

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static TileMapsDownloader _instance = null;

        public static TileMapsDownloader Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new TileMapsDownloader();

                return _instance;
            }
        }

        #endregion

        #region Downloader

        /// <summary>
        /// Replaced at the start of each DownloadMaps(list) or DownloadMapsPacket call, so
        /// CancelDownload only reaches the most recent run.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public delegate void DownloadProgressChangedDelegate(int persentage, UpdateItemInfo updateItem);
        public event DownloadProgressChangedDelegate DownloadProgressChanged;

        /// <summary>
        /// Holds the item of the current run so progress subscribers know which update the
        /// percentage belongs to. It is set at the start of a public run and cleared when the run
        /// returns.
        /// </summary>
        private UpdateItemInfo _updateItem = null;

        /// <summary>
        /// Raises the event with the stored item. With no run in progress, the item is null.
        /// </summary>
        private void OnDownloadProgressChanged(int persentage)
        {
            if (DownloadProgressChanged != null)
            {
                DownloadProgressChanged(persentage, this._updateItem);
            }
        }

        #endregion

        #region TileMapsRootUrl

        /// <summary>
        /// Fallback root used for brands with no entry of their own. It is filled from key 0 of the
        /// service map.
        /// </summary>
        private TileMapsRootUrl DefaultTileMapsRootUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Brand ID to root URL (address plus credentials), exactly as the update service returned
        /// it.
        /// </summary>
        private Dictionary<uint, TileMapsRootUrl> MapTileMapsRootUrlToBrandID
        {
            get;
            set;
        }

        /// <summary>
        /// Both values must be set. If the service returns a map without key 0, the default stays
        /// null, so this keeps returning false and every download asks the service again.
        /// </summary>
        internal bool IsTileMapsRootUrlLoaded()
        {
            return DefaultTileMapsRootUrl != null && MapTileMapsRootUrlToBrandID != null;
        }

        /// <summary>
        /// A tile without a brand, or whose brand has no entry, falls back to the default root.
        /// </summary>
        public TileMapsRootUrl GetTileMapsRootUrl(Tile tile)
        {
            if (tile.Brand != null && MapTileMapsRootUrlToBrandID.ContainsKey(tile.Brand.BrandID))
                return MapTileMapsRootUrlToBrandID[tile.Brand.BrandID];
            else
                return DefaultTileMapsRootUrl;
        }

        public TileMapsRootUrl GetTileMapsRootUrl(uint brandID)
        {
            if (MapTileMapsRootUrlToBrandID.ContainsKey(brandID))
                return MapTileMapsRootUrlToBrandID[brandID];
            else
                return DefaultTileMapsRootUrl;
        }
        #endregion

        #region CancelDownload

        public void CancelDownload()
        {
            if (_cancellationTokenSource != null)
                _cancellationTokenSource.Cancel();
        }
        #endregion

        #region Download

        /// <summary>
        /// An empty return string means success. Any other value is a message describing why the
        /// run stopped.
        /// </summary>
        public string DownloadMaps(UpdateItemInfo updateItem, List<Tile> tiles)
        {
            _updateItem = updateItem;
            _cancellationTokenSource = new CancellationTokenSource();
            CancellationToken token = _cancellationTokenSource.Token;
            string result = DownloadMaps(tiles, token, updateItem);
            _updateItem = null;
            return result;
        }

        public string DownloadMapsPacket(UpdateItemInfo updateItem, Brand brand)
        {
            _updateItem = updateItem;
            _cancellationTokenSource = new CancellationTokenSource();
            CancellationToken token = _cancellationTokenSource.Token;
            string result = String.Empty;
            result = DownloadMapsPacket(token, updateItem, brand);
            _updateItem = null;
            return result;

        }

        /// <summary>
        /// Uses the caller's cancellation source, so CancelDownload does not affect this download.
        /// </summary>
        public bool DownloadMaps(Tile tile, CancellationTokenSource cancellationTokenSource)
        {
            CancellationToken token = cancellationTokenSource.Token;
            return DownloadMaps(tile, token);
        }

        /// <summary>
        /// Downloads each tile in order and reports progress after each one. It stops early on
        /// cancellation, or when the share of failed tiles goes over the configured threshold.
        /// </summary>
        private string DownloadMaps(List<Tile> tiles, CancellationToken token, UpdateItemInfo updateItem)
        {
            string result = String.Empty;
            if (token.IsCancellationRequested)
                return result;

            if (updateItem != null)
                OnDownloadProgressChanged(0);

            WebClient webClient = null;
            // Records each tile that had errors, with its error count. This feeds the
            // developer-mode log written in the finally block.
            Dictionary<Tile, int> _dictionaryProblemsWithTiles = new Dictionary<Tile, int>();
            try
            {
                GetTileMapRootUrlIfNeeded();
                if (!this.IsTileMapsRootUrlLoaded())
                {
                    result = "TileMapsRootUrl == null";
                    return result;
                }

                if (token.IsCancellationRequested)
                    return result;

                webClient = new WebClient();
                int count = tiles.Count;
                UpdateTaskItem updateTaskItem = null;
                if (updateItem != null)
                    updateTaskItem = UpdateTaskManager.Instance.GetTaskItem(updateItem);
                int countTilesErrors = 0;
                foreach (Tile tile in tiles)
                {
                    if (token.IsCancellationRequested)
                        return result;

                    int countErrors = DownloadMaps(tile, webClient, token);
                    if (countErrors > 0)
                    {
                        if (!_dictionaryProblemsWithTiles.ContainsKey(tile))
                            _dictionaryProblemsWithTiles.Add(tile, countErrors);

                        countTilesErrors++;
                    }

                    if (token.IsCancellationRequested)
                        return result;

                    if (updateTaskItem != null)
                    {
                        // Lets the task item record which tile's maps were downloaded last.
                        updateTaskItem.LatestDownloadedMapsTileID = tile.TileID;
                        // Example: with 4 tiles, finishing the third reports (2+1)/4*100 = 75.
                        int persentage = Convert.ToInt32(((double)(tiles.IndexOf(tile) + 1) / ((double)count)) * 100.0);
                        OnDownloadProgressChanged(persentage);
                    }

                    // The failed-tile count is divided by the whole list size, not by the tiles
                    // processed so far. Example: with 10 tiles and a threshold of 10, a second
                    // failure gives 20, which ends the run at once.
                    int missingPercent = Convert.ToInt32((((double)countTilesErrors) / (double)count) * 100);
                    if (missingPercent > ModuleProperties.Instance.PercentageTilesMapsErors)
                        return FrameworkStrings.PROBLEMS_WITH_MAPS_DOWNLOADING + "  (" + countTilesErrors + " tiles missing) ";
                }
            }
            
            catch (Exception ex)
            {
                // This also catches connection-loss exceptions rethrown from the per-tile
                // download. Those end the whole run with this message.
                result = NetworkHelper.GetErrorMessage(ex);
            }
            finally
            {
                if (webClient != null)
                    webClient.Dispose();
                // The log is written whether the run succeeded, failed or was cancelled.
                if (PritezaSettings.CurrentUserSettings != null && PritezaSettings.CurrentUserSettings.DevelopersMode)
                    LogIt(updateItem, _dictionaryProblemsWithTiles);
            }

            return result;
        }

        /// <summary>
        /// Fetches one zip of maps, either the update item's additional file or the brand's packet,
        /// and extracts it into the tile images path.
        /// </summary>
        private string DownloadMapsPacket(CancellationToken token, UpdateItemInfo updateItem, Brand brand)
        {
            string result = String.Empty;
            if (token.IsCancellationRequested)
                return result;

            if (updateItem != null)
                OnDownloadProgressChanged(0);

            WebClient webClient = null;
            // The download runs asynchronously. This event blocks the method until the completion
            // handler, or a cancellation seen in the progress handler, signals it.
            ManualResetEvent downloadResetEvent = new ManualResetEvent(false);
            Exception errException = null;

            try
            {
                GetTileMapRootUrlIfNeeded();
                if (!this.IsTileMapsRootUrlLoaded())
                {
                    result = "TileMapsRootUrl == null";
                    return result;
                }

                if (token.IsCancellationRequested)
                    return result;

                webClient = new WebClient();
                // Cancellation is only noticed when a progress event arrives. In that case the web
                // download is cancelled and the waiting thread is released.
                webClient.DownloadProgressChanged += delegate (object sender, DownloadProgressChangedEventArgs e)
                {
                    if (token.IsCancellationRequested)
                    {
                        if (webClient != null)
                            webClient.CancelAsync();

                        downloadResetEvent.Set();
                        return;
                    }
                    OnDownloadProgressChanged(e.ProgressPercentage);
                };
                // Stores the download error, if any, before releasing the wait. The check after
                // WaitOne reads this value.
                webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(delegate (object sender, AsyncCompletedEventArgs e)
                {
                    errException = e.Error;
                    downloadResetEvent.Set();
                });

                string downloadFile = String.Empty;

                // The item's additional file is used only when it carries tile maps and a HEAD
                // request to it returns 200. Otherwise the brand packet at root + "/X/X_maps.zip"
                // is used, for a brand folder "X".
                if (UpdateCommonFunctionality.IsAdditionanFileHasTileMaps(updateItem) && UrlExists(updateItem.AdditionalFileURL, StringCoderHelper.CreateNetworkCredential(updateItem.Credentials)))
                {
                    webClient.Credentials = StringCoderHelper.CreateNetworkCredential(updateItem.Credentials);
                    downloadFile = updateItem.AdditionalFileURL;
                }
                else if (brand != null)
                {
                    var tileMapsRootUrl = GetTileMapsRootUrl(brand.BrandID);
                    webClient.Credentials = StringCoderHelper.CreateNetworkCredential(tileMapsRootUrl.Credentials);
                    downloadFile = "/" + brand.FolderName + "/" + brand.FolderName + "_maps.zip";
                    downloadFile = tileMapsRootUrl.URL + downloadFile;

                    if (!UrlExists(downloadFile, StringCoderHelper.CreateNetworkCredential(tileMapsRootUrl.Credentials)))
                    {
                        return FrameworkStrings.PROBLEMS_WITH_MAPS_DOWNLOADING + " File name does not exist";
                    }
                }


                // When neither source applies, downloadFile is still empty here. Constructing the
                // Uri then throws, and the catch below turns that into the returned message.
                Uri adress = new Uri(downloadFile);
                downloadResetEvent.Reset();
                // In async mode this returns the target path straight away, before the file is
                // written.
                string fileName = DownloadFile(webClient, adress, out errException, true);

                downloadResetEvent.WaitOne();

                if (token.IsCancellationRequested)
                    return result;

                if (errException != null)
                    return errException.Message;

                FileInfo fi = new FileInfo(fileName);
                // A missing or zero-length zip is reported as corrupt rather than extracted.
                if (!fi.Exists || fi.Length == 0)
                    return FrameworkStrings.PROBLEMS_WITH_MAPS_DOWNLOADING + " Corrupt file";

                string destPath = PritezaSettings.TileImagesPath;
                if (!Directory.Exists(destPath))
                    Directory.CreateDirectory(destPath);

                Priteza.Framework.Util.ZipCompression.Zip.ZipCompressionHelper zipCompressionHelper = new Priteza.Framework.Util.ZipCompression.Zip.ZipCompressionHelper();
                zipCompressionHelper.ExtractZip(fileName, destPath, "", "*");

                // The downloaded zip sits alone in its own temporary folder, so that whole folder
                // is removed.
                DeleteFileAndItsFolder(fileName);

            }
            catch (Exception ex)
            {
                result = NetworkHelper.GetErrorMessage(ex);
            }
            finally
            {
                if (webClient != null)
                    webClient.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Sends a HEAD request with a 5-second timeout and does not follow redirects. Only a 200
        /// answer gives true; any other status or any exception, such as a timeout or an HTTP error
        /// thrown by GetResponse, gives false.
        /// </summary>
        public static bool UrlExists(string file, NetworkCredential credential)
        {
            bool result = false;
            System.Net.HttpWebResponse response = null;
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)WebRequest.Create(file);
            request.Method = "HEAD";
            request.Timeout = 5000;
            request.AllowAutoRedirect = false;
            request.Credentials = credential;

            try
            {
                response = (System.Net.HttpWebResponse)request.GetResponse();
                result = response.StatusCode == HttpStatusCode.OK ? true : false;
                return result;
            }
            catch
            {
                result = false;
                return result;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        /// <summary>
        /// Writes one line per problem tile, listing its map names and error count. The file is
        /// log.txt under UserDataPath\LogDownloadTileMaps\&lt;item name&gt;, and any earlier folder
        /// for that item is removed first. Failures only go to the console.
        /// </summary>
        private static void LogIt(UpdateItemInfo updateItem, Dictionary<Tile, int> _dictionaryProblemsWithTiles)
        {
            string result = String.Empty;
            Tile tile;
            string seriaGroupName;
            try
            {
                foreach (var item in _dictionaryProblemsWithTiles)
                {
                    tile = item.Key;
                    seriaGroupName = tile.Series.SeriesGroup?.Name;
                    result += item.Key.TileID + " group: " + seriaGroupName + "  seria: " + tile.Series.Name + "-  order: " + tile.OrderNumber + " ###    diffuse: " + tile.DiffuseFileName + "; Bump: " + tile.BumpFileName + "; Refl: " + tile.ReflectionFileName + "  Gloss: " + tile.GlossinessFileName + "; Displ: " + tile.DisplacementFileName + "  Normal: " + tile.NormalMapFileName + "; Variation: " + tile.NumberOfVariations + "  ##  ERRORS: " + item.Value + Environment.NewLine;
                }

                string directoryPath = Path.Combine(PritezaSettings.UserDataPath, "LogDownloadTileMaps", updateItem.Name);
                // Writes nothing if the item name makes the folder resolve outside the log root,
                // for example a name containing "..".
                if (!IsInsideFolder(directoryPath, Path.Combine(PritezaSettings.UserDataPath, "LogDownloadTileMaps")))
                    return;
                if (Directory.Exists(directoryPath))
                    Directory.Delete(directoryPath, true);
                Directory.CreateDirectory(directoryPath);

                string filePath = directoryPath + @"\log.txt";
                File.WriteAllText(filePath, result);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// A true result means root URLs were available and nothing threw. Per-file errors are
        /// ignored, so some maps may still be missing. Afterwards the tile takes its material from
        /// the database copy.
        /// </summary>
        private bool DownloadMaps(Tile tile, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return false;

            WebClient webClient = null;
            try
            {
                GetTileMapRootUrlIfNeeded();
                if (!this.IsTileMapsRootUrlLoaded())
                    return false;

                if (token.IsCancellationRequested)
                    return false;

                webClient = new WebClient();
                this.DownloadMaps(tile, webClient, token);

                Tile _tileInDatabase = TileDBManager.GetTileByID(tile.TileID);
                if (_tileInDatabase != null)
                    tile.AdvancedMaterial = _tileInDatabase.AdvancedMaterial;

                if (tile.UpdateMapsNeeded) // need to clear this field without another update records
                {
                    tile.UpdateMapsNeeded = false;
                    TileDBManager.UpdateTile(tile, false, true);
                }

            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (webClient != null)
                    webClient.Dispose();
            }

            return true;
        }

        #endregion

        #region Download Maps

        /// <summary>
        /// Does nothing once both URL values are loaded. Service exceptions are not caught here, so
        /// callers' own catch blocks handle them; the client is disposed either way.
        /// </summary>
        public void GetTileMapRootUrlIfNeeded()
        {
            if (this.IsTileMapsRootUrlLoaded())
                return;

            IDisposableUpdateServiceClient client = null;
            try
            {
                client = ProxyServicesAccessHelper.ConnectToUpdateServiceClient();
                CustomerInformation customerInfo = Priteza360Helper.GetCustomerInfo(false);
                this.MapTileMapsRootUrlToBrandID = client.GetTileMapsRootUrls(customerInfo);
                // Key 0 in the returned map is taken as the default root for brands without their
                // own entry.
                if (this.MapTileMapsRootUrlToBrandID != null && this.MapTileMapsRootUrlToBrandID.ContainsKey(0))
                    this.DefaultTileMapsRootUrl = MapTileMapsRootUrlToBrandID[0];
            }
            finally
            {
                if (client != null)
                    client.Dispose();
                client = null;
            }
        }

        /// <summary>
        /// Downloads the diffuse map, the named extra maps, then the variation files and their
        /// companion maps. Returns the number of failed files that are counted as errors.
        /// </summary>
        private int DownloadMaps(Tile tile, WebClient webClient, CancellationToken token)
        {
            int countErrors = 0;

            string downloadPath = @"\" + tile.Brand.FolderName + @"\" + tile.Series.FolderName + @"\";

            List<string> filenames = new List<string>();
            bool needRenameTileBasedOnName = false;
            string strDiffuseMapFileNameExist = string.Empty;
            // When the tile has no diffuse name, map names are copied from the database record
            // before any paths are built.
            if (String.IsNullOrWhiteSpace(tile.DiffuseFileName))
            {
                Tile tempTile = TileDBManager.GetTileByID(tile.TileID);
                if (tempTile != null)
                {
                    tile.DiffuseFileName = tempTile.DiffuseFileName;
                    tile.BumpFileName = tempTile.BumpFileName;
                    tile.ReflectionFileName = tempTile.ReflectionFileName;
                    tile.GlossinessFileName = tempTile.GlossinessFileName;
                    tile.DisplacementFileName = tempTile.DisplacementFileName;
                    tile.NormalMapFileName = tempTile.NormalMapFileName;
                }
            }

            if (!string.IsNullOrEmpty(tile.DiffuseFileName))
            {
                strDiffuseMapFileNameExist = downloadPath + @"\" + tile.DiffuseFileName;
                filenames.Add(strDiffuseMapFileNameExist);
            }
            else
            {
                // Without a diffuse name, the image name is tried as .jpg and then as .png. The
                // extension that succeeds becomes the base name for the variation files.
                strDiffuseMapFileNameExist = downloadPath + @"\" + tile.ImageFileName + ".jpg";
                filenames.Add(strDiffuseMapFileNameExist);
                filenames.Add(downloadPath + @"\" + tile.ImageFileName + ".png");
                needRenameTileBasedOnName = true;
            }

            Exception errException = null;
            bool diffuseDownloaded = false;
            foreach (string filename in filenames)
            {
                if (token.IsCancellationRequested)
                    return countErrors;


                // A success resets the count, and failures after a success are not counted. So a
                // failed .jpg followed by a good .png gives 0 errors, while two failures give 2.
                if (DownloadTileMap(filename, tile, webClient, out errException))
                {
                    countErrors = 0;
                    diffuseDownloaded = true;

                    if (needRenameTileBasedOnName)
                    {
                        strDiffuseMapFileNameExist = downloadPath + @"\" + tile.ImageFileName + Path.GetExtension(filename);
                    }
                }
                else if (!diffuseDownloaded)
                    countErrors++;

                // A socket-level failure means the connection is gone. The exception is rethrown
                // so the caller can stop the run instead of counting each later file as missing.
                if (CheckForInternetConnectionLost(errException))
                    throw errException;
            }

            filenames.Clear();

            if (!String.IsNullOrEmpty(tile.BumpFileName))
                filenames.Add(downloadPath + @"\" + tile.BumpFileName);

            if (!String.IsNullOrEmpty(tile.ReflectionFileName))
                filenames.Add(downloadPath + @"\" + tile.ReflectionFileName);

            if (!String.IsNullOrEmpty(tile.GlossinessFileName))
                filenames.Add(downloadPath + @"\" + tile.GlossinessFileName);

            if (!String.IsNullOrEmpty(tile.DisplacementFileName))
                filenames.Add(downloadPath + @"\" + tile.DisplacementFileName);

            if (!String.IsNullOrEmpty(tile.NormalMapFileName))
                filenames.Add(downloadPath + @"\" + tile.NormalMapFileName);

            // Each extra map that fails to download adds one error.
            foreach (string filename in filenames)
            {
                if (token.IsCancellationRequested)
                    return countErrors;

                if (!DownloadTileMap(filename, tile, webClient, out errException))
                    countErrors++;

                if (CheckForInternetConnectionLost(errException))
                    throw errException;
            }

            int numberOfVariations = 500; // max for old tiles obsolete

            if (tile.NumberOfVariations > 0)
                numberOfVariations = tile.NumberOfVariations;

            // Variations run from 2 upward by replacing "_V1." in the diffuse path. For example,
            // "A_V1.jpg" becomes "A_V3.jpg" when i is 3. This replace is case-sensitive.
            if (TileImageManager.IsMultipleTileImages(tile) || tile.NumberOfVariations > 0)
            {
                for (int i = 2; i <= numberOfVariations; i++)
                {
                    if (token.IsCancellationRequested)
                        return countErrors;

                    string nameExt = i.ToString();
                    string filename = strDiffuseMapFileNameExist.Replace("_V1.", "_V" + nameExt + ".");

                    if (!DownloadTileMap(filename, tile, webClient, out errException))
                    {
                        // Without an explicit count, up to 500 names are probed and the first
                        // failure ends the loop. With a count, failures are counted and the loop
                        // carries on.
                        if (tile.NumberOfVariations == 0)
                            break;
                        else
                            countErrors++;
                    }

                    if (CheckForInternetConnectionLost(errException))
                        throw errException;

                    // Each companion name gets a postfix and then takes the extension of the
                    // tile's own map of that kind, so a .png bump map produces a .png variation
                    // bump name.
                    string filenameBump = Priteza.Framework.Util.FileUtils.IOUtils.AddPostfixToFilename(filename, "_map_bump");
                    if (!String.IsNullOrEmpty(tile.BumpFileName) && Path.GetExtension(filenameBump).ToLower() != Path.GetExtension(tile.BumpFileName).ToLower())
                        filenameBump = filenameBump.Replace(Path.GetExtension(filenameBump), Path.GetExtension(tile.BumpFileName));

                    string filenameRefl = Priteza.Framework.Util.FileUtils.IOUtils.AddPostfixToFilename(filename, "_map_refl");
                    if (!String.IsNullOrEmpty(tile.ReflectionFileName) && Path.GetExtension(filenameRefl).ToLower() != Path.GetExtension(tile.ReflectionFileName).ToLower())
                        filenameRefl = filenameRefl.Replace(Path.GetExtension(filenameRefl), Path.GetExtension(tile.ReflectionFileName));

                    string filenameGloss = Priteza.Framework.Util.FileUtils.IOUtils.AddPostfixToFilename(filename, "_map_glossy");
                    if (!String.IsNullOrEmpty(tile.GlossinessFileName) && Path.GetExtension(filenameGloss).ToLower() != Path.GetExtension(tile.GlossinessFileName).ToLower())
                        filenameGloss = filenameGloss.Replace(Path.GetExtension(filenameGloss), Path.GetExtension(tile.GlossinessFileName));

                    string filenameDispl = Priteza.Framework.Util.FileUtils.IOUtils.AddPostfixToFilename(filename, "_map_displ");
                    if (!String.IsNullOrEmpty(tile.DisplacementFileName) && Path.GetExtension(filenameDispl).ToLower() != Path.GetExtension(tile.DisplacementFileName).ToLower())
                        filenameDispl = filenameDispl.Replace(Path.GetExtension(filenameDispl), Path.GetExtension(tile.DisplacementFileName));

                    string filenameNormal = Priteza.Framework.Util.FileUtils.IOUtils.AddPostfixToFilename(filename, "_map_normal");
                    if (!String.IsNullOrEmpty(tile.NormalMapFileName) && Path.GetExtension(filenameNormal).ToLower() != Path.GetExtension(tile.NormalMapFileName).ToLower())
                        filenameNormal = filenameNormal.Replace(Path.GetExtension(filenameNormal), Path.GetExtension(tile.NormalMapFileName));

                    if (token.IsCancellationRequested)
                        return countErrors;

                    // Failures of companion maps are neither counted nor checked for connection
                    // loss.
                    if (!String.IsNullOrEmpty(tile.BumpFileName))
                        DownloadTileMap(filenameBump, tile, webClient, out errException);

                    if (token.IsCancellationRequested)
                        return countErrors;

                    if (!String.IsNullOrEmpty(tile.ReflectionFileName))
                        DownloadTileMap(filenameRefl, tile, webClient, out errException);

                    if (token.IsCancellationRequested)
                        return countErrors;

                    if (!String.IsNullOrEmpty(tile.GlossinessFileName))
                        DownloadTileMap(filenameGloss, tile, webClient, out errException);

                    if (token.IsCancellationRequested)
                        return countErrors;

                    if (!String.IsNullOrEmpty(tile.DisplacementFileName))
                        DownloadTileMap(filenameDispl, tile, webClient, out errException);

                    if (token.IsCancellationRequested)
                        return countErrors;

                    if (!String.IsNullOrEmpty(tile.NormalMapFileName))
                        DownloadTileMap(filenameNormal, tile, webClient, out errException);
                }
            }

            return countErrors;
        }

        /// <summary>
        /// Only a WebException with an inner SocketException counts as connection loss. A null
        /// argument gives false.
        /// </summary>
        private bool CheckForInternetConnectionLost(Exception errException)
        {
            if (errException is WebException && errException.InnerException != null && errException.InnerException is System.Net.Sockets.SocketException)
                return true;

            return false;
        }

        /// <summary>
        /// Downloads one file synchronously to a temporary folder, checks that it is non-empty, and
        /// replaces any existing file at the destination. The move is tried a second time after 200
        /// ms if the first attempt fails. The temporary folder is removed in every case.
        /// Credentials are set on the shared client for each file from the tile's brand root.
        /// </summary>
        private bool DownloadTileMap(string filename, Tile tile, WebClient webClient, out Exception errException)
        {
            TileMapsRootUrl tileMapsRootUrl = this.GetTileMapsRootUrl(tile);
            webClient.Credentials = StringCoderHelper.CreateNetworkCredential(tileMapsRootUrl.Credentials);
            Uri downloadFile = new Uri(tileMapsRootUrl.URL + filename);
            string tempFileName = DownloadFile(webClient, downloadFile, out errException, false);
            bool result = false;

            try
            {
                if (errException != null)
                    return false;

                FileInfo fi = new FileInfo(tempFileName);
                if (!fi.Exists || fi.Length == 0)
                    return false;

                // The destination mirrors the server-relative path under the tile images folder. A
                // path that resolves outside that folder is rejected.
                string destFilePath = PritezaSettings.TileImagesPath + @"\" + filename;
                if (!IsInsideFolder(destFilePath, PritezaSettings.TileImagesPath))
                    return false;

                string directoryPath = Path.GetDirectoryName(destFilePath);
                if (!Directory.Exists(directoryPath))
                    Directory.CreateDirectory(directoryPath);

                try
                {
                    if (File.Exists(destFilePath))
                    {
                        // Clears attributes such as read-only so that the delete succeeds.
                        File.SetAttributes(destFilePath, FileAttributes.Normal);
                        File.Delete(destFilePath);
                    }
                }
                catch (Exception)
                {
                    return false;
                }

                try
                {
                    File.SetAttributes(tempFileName, FileAttributes.Normal);
                    File.Move(tempFileName, destFilePath);
                    result = true;
                }
                catch
                {
                    result = false;
                }

                if (result == false)
                {
                    try
                    {
                        System.Threading.Thread.Sleep(200);
                        File.SetAttributes(tempFileName, FileAttributes.Normal);
                        File.Move(tempFileName, destFilePath);
                        result = true;
                    }
                    catch (Exception)
                    {
                        result = false;
                    }

                }

            }
            finally
            {
                DeleteFileAndItsFolder(tempFileName);
            }

            return result;
        }

        /// <summary>
        /// Resolves both paths, then compares them as a case-insensitive prefix. The trailing
        /// separator keeps "C:\Tiles2\a" from counting as inside "C:\Tiles". An empty base resolves
        /// to the root of the current drive.
        /// </summary>
        private static bool IsInsideFolder(string path, string baseFolder)
        {
            string fullBase = Path.GetFullPath(String.IsNullOrEmpty(baseFolder) ? @"\" : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Deletes the whole containing folder, so it must only be given files inside their own
        /// per-download temporary folder. Errors are ignored.
        /// </summary>
        private void DeleteFileAndItsFolder(string tempFileName)
        {
            try
            {
                string directoryPath = Path.GetDirectoryName(tempFileName);
                if (Directory.Exists(directoryPath))
                    Directory.Delete(directoryPath, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each call gets its own GUID folder, so files with the same name never collide. The path
        /// is returned even when the download failed or, in async mode, has not finished yet.
        /// Callers check the error and the file themselves.
        /// </summary>
        private string DownloadFile(WebClient webClient, Uri url, out Exception error, bool downloadAsyncronly = false)
        {
            string saveFilePath = String.Empty;
            error = null;
            string fileName = Path.GetFileName(url.LocalPath);
            fileName = Priteza.Framework.Util.FileUtils.IOUtils.RemoveProhibitedChars(fileName);
            string guid = Guid.NewGuid().ToString("N").Replace("-", "");
            string tempFolder = Path.Combine(PritezaSettings.TileImagesPath, "TempDownloads", guid);
            if (!Directory.Exists(tempFolder))
                Directory.CreateDirectory(tempFolder);

            saveFilePath = tempFolder + @"\" + fileName;
            try
            {
                if (downloadAsyncronly)
                    webClient.DownloadFileAsync(url, saveFilePath);
                else
                    webClient.DownloadFile(url, saveFilePath);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            return saveFilePath;
        }

        #endregion
    }
}
