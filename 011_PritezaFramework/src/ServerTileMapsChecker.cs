/*
 * Checks whether the texture maps of tiles listed in an Access tile database can be fetched from a
 * web server. DetermineTilesToUpdate opens tilesUpdate.mdb next to the given path through
 * CreateDBAdapterToNewMdb, collects the tiles of each brand and returns them ordered by TileID.
 * For each tile, CheckTileMaps builds relative map paths from the brand and series folder names.
 * CheckTileMap turns each path into a URL with PathToUrl and sends an authenticated HEAD request
 * through UrlExists. Maps that are not found are returned as MissingTileData entries, each holding
 * a URL and the failure if there was one. Every request uses the login, password, timeout and
 * server URL given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Document;
using Priteza.Framework.Settings;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Framework
{
    public class ServerTileMapsChecker
    {
        string _login;
        string _password;
        /// <summary>
        /// Passed unchanged to HttpWebRequest.Timeout, so it is in milliseconds and applies to each
        /// HEAD request separately.
        /// </summary>
        int _timeout;
        string _serverUrl;
        /// <summary>
        /// When false, CheckTileMaps never probes the _V2, _V3 and later variation files, even if
        /// the tile declares variations.
        /// </summary>
        bool _showMapVariations;

        public ServerTileMapsChecker(string login, string password, int timeout, string serverUrl, bool showMapVariations = false)
        {
            _login = login;
            _password = password;
            _timeout = timeout;
            _serverUrl = serverUrl;
            _showMapVariations = showMapVariations;
        }

        /// <summary>
        /// Each path switch is quoted so that a path with spaces stays a single argument. For
        /// example, path "C:\Tiles\" with versions "3" and "2" gives /S "/UNPACKMDBPATH=…"
        /// /VERSION=3.2 "/TILESIMAGESPATH=…" "/VISOFTDIR=…". All three switches get the same path
        /// after it passes through IOUtils.CutTrailingSlash.
        /// </summary>
        public static string BuildTileParametersForExtractMdb(string path, string majorVersion, string minorVersion)
        {
            string parameters = "/S";
            parameters += @" ""/UNPACKMDBPATH=" + IOUtils.CutTrailingSlash(path) + @"""";
            parameters += " /VERSION=" + majorVersion + "." + minorVersion;
            parameters += @" ""/TILESIMAGESPATH=" + IOUtils.CutTrailingSlash(path) + @"""";
            parameters += @" ""/VISOFTDIR=" + IOUtils.CutTrailingSlash(path) + @"""";
            return parameters;
        }

        public List<Tile> DetermineTilesToUpdate(string pathToMdb)
        {
            List<Tile> tilesFromDb = GetTilesFromDb(pathToMdb);
            // Sorts in place with TileIDComparer, in ascending TileID order, before the tiles are
            // copied into the TileCollection. The collection then receives them in that order.
            tilesFromDb.Sort(new TileIDComparer());
            var tileCollection = new TileCollection();
            foreach (var tile in tilesFromDb)
                tileCollection.Add(tile);
            return tileCollection;
        }

        private List<Tile> GetTilesFromDb(string _pathToNewDbMdb)
        {
            var tiles = new List<Tile>();
            TileMSAccessDBAdapter dbAdapter = CreateDBAdapterToNewMdb(_pathToNewDbMdb);
            var brands = dbAdapter?.GetBrands(true);
            // GetTiles is called for every brand, each call's tiles are added to the list, and the
            // connection is closed after the loop. If CreateDBAdapterToNewMdb returned null,
            // brands is null and the foreach throws.
            foreach (System.Collections.DictionaryEntry item in brands)
            {
                // Only dictionary values that are Brand instances are queried. Any other value is
                // skipped.
                var brand = item.Value as Brand;
                if (brand == null) continue;
                // The filter arguments are passed exactly as shown, and the date argument is five
                // years before the current local time. A null result from GetTiles adds nothing,
                // because of the empty-list fallback.
                tiles.AddRange(dbAdapter?.GetTiles(brand, null, null, null, null, null, null, null, null, TileRange.Actual, DateTime.Now.AddYears(-5), null, false, null, default(TileFilterQualityTypes), default(Tile.MaterialTemplateTypes), null, 20000)?.ToList() ?? new List<Tile>());
            }
            dbAdapter?.CloseConnection();
            return tiles;
        }

        public TileMSAccessDBAdapter CreateDBAdapterToNewMdb(string dir)
        {
            TileMSAccessDBAdapter dbAdapter = null;
            // GetDirectoryName drops the last path segment. "C:\data\tiles.mdb" therefore resolves
            // to "C:\data\tilesUpdate.mdb", and a folder path with no trailing slash resolves into
            // its parent folder.
            string pathToDB = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(dir), "tilesUpdate.mdb");
            if (System.IO.File.Exists(pathToDB))
            {
                try
                {
                    dbAdapter = new TileMSAccessDBAdapter();
                    dbAdapter.CreateConnection(pathToDB, true);
                    dbAdapter.ReadStaticTables("English");
                }
                catch (Exception)
                {
                    //ignore exception
                }
            }
            return dbAdapter;
        }

        public List<MissingTileData> CheckTileMaps(Tile tile, out Exception errException)
        {
            // Yields "\Brand\Series\". Each map path below appends another "\" and a file name.
            // Tile.Brand and Tile.Series must be non-null.
            var tilePath = @"\" + tile.Brand.FolderName + @"\" + tile.Series.FolderName + @"\";
            var missingTiles = new List<MissingTileData>();
            // After the method returns, errException holds only the exception from the last
            // CheckTileMap call, not a combined failure.
            errException = null;
            string file;
            file = string.Empty;
            // Chooses the main map. The diffuse file name is used if it is set. Otherwise
            // ImageFileName is tried as .jpg and then as .png. A tile counts as missing only when
            // both formats fail, and the .png path is the one recorded.
            if (!string.IsNullOrEmpty(tile.DiffuseFileName))
            {
                file = tilePath + @"\" + tile.DiffuseFileName;
                if (!CheckTileMap(file, out errException))
                    missingTiles.Add(new MissingTileData(file, errException, _serverUrl));
            }
            else
            {
                file = tilePath + @"\" + tile.ImageFileName + ".jpg";
                var missingJpg = !CheckTileMap(file, out errException);
                if (missingJpg)
                    file = tilePath + @"\" + tile.ImageFileName + ".png";
                if (missingJpg && !CheckTileMap(file, out errException))
                    missingTiles.Add(new MissingTileData(file, errException, _serverUrl));
            }


            // Each optional map (bump, reflection, glossiness, displacement, normal) is probed
            // only when its file name is non-empty. Each failure adds its own MissingTileData
            // entry.
            if (!string.IsNullOrEmpty(tile.BumpFileName))
            {
                var bumpFile = tilePath + @"\" + tile.BumpFileName;
                if (!CheckTileMap(bumpFile, out errException))
                    missingTiles.Add(new MissingTileData(bumpFile, errException, _serverUrl));
            }
            if (!string.IsNullOrEmpty(tile.ReflectionFileName))
            {
                var reflectionFile = tilePath + @"\" + tile.ReflectionFileName;
                if (!CheckTileMap(reflectionFile, out errException))
                    missingTiles.Add(new MissingTileData(reflectionFile, errException, _serverUrl));
            }
            if (!string.IsNullOrEmpty(tile.GlossinessFileName))
            {
                var glossinessFile = tilePath + @"\" + tile.GlossinessFileName;
                if (!CheckTileMap(glossinessFile, out errException))
                    missingTiles.Add(new MissingTileData(glossinessFile, errException, _serverUrl));
            }
            if (!string.IsNullOrEmpty(tile.DisplacementFileName))
            {
                var displacementFile = tilePath + @"\" + tile.DisplacementFileName;
                if (!CheckTileMap(displacementFile, out errException))
                    missingTiles.Add(new MissingTileData(displacementFile, errException, _serverUrl));
            }
            if (!string.IsNullOrEmpty(tile.NormalMapFileName))
            {
                var normalMapFile = tilePath + @"\" + tile.NormalMapFileName;
                if (!CheckTileMap(normalMapFile, out errException))
                    missingTiles.Add(new MissingTileData(normalMapFile, errException, _serverUrl));
            }

            if (tile.NumberOfVariations > 0 && _showMapVariations)
            {
                if (TileImageManager.IsMultipleTileImages(tile) || tile.NumberOfVariations > 0)
                {
                    //check variation images data
                    for (int i = 2; i <= tile.NumberOfVariations; i++)
                    {
                        var variationNumber = i.ToString();
                        // file holds the last main map path built above: the diffuse path, or the
                        // .jpg path when there is no diffuse name, or the .png path when that .jpg
                        // is missing. Only names containing "_V1."
                        // change. Otherwise every variation checks the same file again.
                        var tileFileNameVariation = file.Replace("_V1.", "_V" + variationNumber + ".");
                        if (!CheckTileMap(tileFileNameVariation, out errException))
                            missingTiles.Add(new MissingTileData(tileFileNameVariation, errException, _serverUrl));
                        // A WebException wrapping a SocketException means a socket-level failure
                        // rather than a missing file. The whole check is stopped by rethrowing it,
                        // instead of recording every remaining variation as missing.
                        if (IsNotConnection(errException))
                            throw errException;

                        // Each per-variation map name is derived from the variation's main map
                        // name, with a fixed suffix added by IOUtils.AddPostfixToFilename. The
                        // tile's own bump or normal file names are not used for this.
                        var tileBumpFileNameVariation = IOUtils.AddPostfixToFilename(tileFileNameVariation, "_map_bump");
                        var tileReflectionFileNameVariation = IOUtils.AddPostfixToFilename(tileFileNameVariation, "_map_refl");
                        var tileGlossinessFileNameVariation = IOUtils.AddPostfixToFilename(tileFileNameVariation, "_map_glossy");
                        var tileDisplacementFileNameVariation = IOUtils.AddPostfixToFilename(tileFileNameVariation, "_map_displ");
                        var tileNormaFileNameVariationl = IOUtils.AddPostfixToFilename(tileFileNameVariation, "_map_normal");
                        if (!string.IsNullOrEmpty(tile.BumpFileName) && !CheckTileMap(tileBumpFileNameVariation, out errException))
                        {
                            // When the derived name is not found, the same name with the other
                            // image extension (.jpg or .png) is tried. Only the alternative name
                            // is recorded if that also fails. The derived name is recorded when
                            // the extension is neither .jpg nor .png.
                            var alternativeFileName = GetAlternativeTileVariation(tileBumpFileNameVariation);
                            if (!string.IsNullOrEmpty(alternativeFileName))
                            {
                                if (!CheckTileMap(alternativeFileName, out errException))
                                    missingTiles.Add(new MissingTileData(alternativeFileName, errException, _serverUrl));
                            }
                            else
                                missingTiles.Add(new MissingTileData(tileBumpFileNameVariation, errException, _serverUrl));
                        }
                        if (!string.IsNullOrEmpty(tile.ReflectionFileName))
                        {
                            if (!CheckTileMap(tileReflectionFileNameVariation, out errException) && !CheckTileMap(tileReflectionFileNameVariation, out errException))
                            {
                                var alternativeFileName = GetAlternativeTileVariation(tileReflectionFileNameVariation);
                                if (!string.IsNullOrEmpty(alternativeFileName))
                                {
                                    if (!CheckTileMap(alternativeFileName, out errException))
                                        missingTiles.Add(new MissingTileData(alternativeFileName, errException, _serverUrl));
                                }
                                else
                                    missingTiles.Add(new MissingTileData(tileReflectionFileNameVariation, errException, _serverUrl));
                            }
                        }
                        if (!string.IsNullOrEmpty(tile.GlossinessFileName))
                        {
                            if (!CheckTileMap(tileGlossinessFileNameVariation, out errException) && !CheckTileMap(tileGlossinessFileNameVariation, out errException))
                            {
                                var alternativeFileName = GetAlternativeTileVariation(tileGlossinessFileNameVariation);
                                if (!string.IsNullOrEmpty(alternativeFileName))
                                {
                                    if (!CheckTileMap(alternativeFileName, out errException))
                                        missingTiles.Add(new MissingTileData(alternativeFileName, errException, _serverUrl));
                                }
                                else
                                    missingTiles.Add(new MissingTileData(tileGlossinessFileNameVariation, errException, _serverUrl));
                            }
                        }
                        if (!string.IsNullOrEmpty(tile.DisplacementFileName))
                        {
                            if (!CheckTileMap(tileDisplacementFileNameVariation, out errException) && !CheckTileMap(tileDisplacementFileNameVariation, out errException))
                            {
                                var alternativeFileName = GetAlternativeTileVariation(tileDisplacementFileNameVariation);
                                if (!string.IsNullOrEmpty(alternativeFileName))
                                {
                                    if (!CheckTileMap(alternativeFileName, out errException))
                                        missingTiles.Add(new MissingTileData(alternativeFileName, errException, _serverUrl));
                                }
                                else
                                    missingTiles.Add(new MissingTileData(tileDisplacementFileNameVariation, errException, _serverUrl));
                            }

                        }
                        if (!string.IsNullOrEmpty(tile.NormalMapFileName))
                        {
                            if (!CheckTileMap(tileNormaFileNameVariationl, out errException) && !CheckTileMap(tileNormaFileNameVariationl, out errException))
                            {
                                var alternativeFileName = GetAlternativeTileVariation(tileNormaFileNameVariationl);
                                if (!string.IsNullOrEmpty(alternativeFileName))
                                {
                                    if (!CheckTileMap(alternativeFileName, out errException))
                                        missingTiles.Add(new MissingTileData(alternativeFileName, errException, _serverUrl));
                                }
                                else
                                    missingTiles.Add(new MissingTileData(tileNormaFileNameVariationl, errException, _serverUrl));
                            }

                        }
                    }
                }

            }
            return missingTiles;
        }

        /// <summary>
        /// The extension test ignores case, but Replace is case-sensitive and replaces every
        /// occurrence. "a.JPG" therefore passes the test and comes back unchanged. Any extension
        /// other than .jpg or .png yields an empty string, which callers treat as "no alternative".
        /// </summary>
        string GetAlternativeTileVariation(string tileFileName)
        {
            if (System.IO.Path.GetExtension(tileFileName).ToLower() == ".jpg")
                tileFileName = tileFileName.Replace(".jpg", ".png");
            else if (System.IO.Path.GetExtension(tileFileName).ToLower() == ".png")
                tileFileName = tileFileName.Replace(".png", ".jpg");
            else
                tileFileName = string.Empty;
            return tileFileName;
        }


        /// <summary>
        /// Turns platform directory separators into '/' so that a Windows relative path becomes URL
        /// path segments. On platforms where both separators are '/', that step changes nothing.
        /// The server URL is joined with a single "/" and no other normalisation is done.
        /// </summary>
        public static string PathToUrl(string fileName, string serverUrl)
        {
            var url = IOUtils.FixPathSlashes(fileName)
                                           .Replace(
                                               System.IO.Path.DirectorySeparatorChar,
                                               System.IO.Path.AltDirectorySeparatorChar);

            return serverUrl + "/" + url;
        }

        /// <summary>
        /// Every exception becomes a false result with the exception returned through errException.
        /// This covers timeouts, DNS or socket errors, and HTTP error statuses, which GetResponse
        /// raises as WebException. A false result with a null errException means the server
        /// answered without error but not with 200.
        /// </summary>
        public bool CheckTileMap(string file, out Exception errException)
        {
            errException = null;
            bool present = false;
            try
            {
                // A new NetworkCredential is built from the stored login and password for each
                // request.
                if (UrlExists(PathToUrl(file, _serverUrl), new NetworkCredential(_login, _password)))
                    present = true;
            }
            catch (Exception e)
            {
                errException = e;
            }
            return present;
        }

        public bool UrlExists(string file, ICredentials credentials)
        {
            bool result = false;
            HttpWebResponse response = null;
            // HEAD fetches only the status and headers, not the image body.
            var request = (HttpWebRequest)WebRequest.Create(file);
            request.Method = "HEAD";
            request.Timeout = _timeout;
            // Redirects are not followed, so a 3xx answer is not 200 and the map counts as absent.
            request.AllowAutoRedirect = false;
            request.Credentials = credentials;
            try
            {
                // Error statuses such as 401 or 404 throw here and propagate to the caller. The
                // finally block still runs, but response is null at that point.
                response = (HttpWebResponse)request.GetResponse();
                result = response.StatusCode == HttpStatusCode.OK;
            }
            finally
            {
                // Closing the response releases the underlying connection for reuse. If many
                // responses were left open, later requests to the same server could wait until
                // they time out.
                response?.Close();
            }
            return result;
        }

        public static bool IsNotConnection(Exception exception)
        {
            // Returns true only for a WebException whose inner exception is a SocketException. A
            // null argument fails the type test and returns false.
            if (exception is WebException && exception.InnerException != null && exception.InnerException is SocketException)
                return true;
            return false;
        }
    }
    public class MissingTileData
    {
        public MissingTileData(string path, Exception exception, string serverUrl)
        {
            // Stores the full server URL built by PathToUrl, not the relative path. Consumers get
            // an address they can request directly.
            Path = ServerTileMapsChecker.PathToUrl(path, serverUrl);
            Exception = exception;
        }

        public string Path { get; }

        /// <summary>
        /// This may be null when the server answered with a non-200 status without throwing.
        /// </summary>
        public Exception Exception { get; }
    }
    public class TileIDComparer : IComparer<Tile>
    {
        public int Compare(Tile t1, Tile t2)
        {
            // Sorts by TileID in ascending order. A null tile throws NullReferenceException,
            // because t1 or t2 is dereferenced directly.
            return t1.TileID.CompareTo(t2.TileID);
        }
    }

}
