/*
 * Turns ITextureSource objects into decoded streams and Images, and resolves relative texture
 * paths against application data folders, the project folder and several databases.
 * GetTextureImage builds on GetDecodedTextureStream, and both check a global cache first and a
 * temporary session cache second; while a session opened by StartTemporarySession is active, new
 * results go only to the temporary cache, which EndTemporarySession either merges into the global
 * one or disposes. The global image and stream caches are disposed and emptied when the document
 * manager reports a new or saved main document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Settings;

using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Framework.Document;
using Priteza.Datamodel.Materials;
using System.Globalization;
using Priteza.Framework.Util;

namespace Priteza.Framework.Materials {

    public class TextureImageLoader : ITextureImageLoader {

        #region Debug
        /// <summary>
        /// When true, GetDecodedTextureStream reports through ErrorManager each FileTextureSource
        /// that gives a null or empty stream.
        /// </summary>
        public static bool LogTextureLoadFailures = false;
        #endregion

        #region Fields
        // Key = relative path, Value = resolved full path or string.Empty
        readonly Dictionary<string, string> tileImagesRelativeToAbsolutePaths;
        /// <summary>
        /// Filled by ResolveDrametroTexturePath and emptied by ClearCaches.
        /// </summary>
        readonly Dictionary<string, string> drametroImagesRelativeToAbsolutePaths;
        /// <summary>
        /// Filled by ResolveSaniTexturePath.
        /// </summary>
        readonly Dictionary<string, string> saniImagesRelativeToAbsolutePaths;
        /// <summary>
        /// Filled by ResolveMaterialLibraryTexturePath, keyed by the slash-fixed relative path.
        /// </summary>
        readonly Dictionary<string, string> materialLibraryImageRelativeToAbsolutePaths;

        // Key = TextureSource, Value = loaded and decoded Image or Stream.
        readonly Dictionary<ITextureSource, Image> textureSourceToImage;
        /// <summary>
        /// The same Stream instance is handed to every caller, so each lookup rewinds it to
        /// position 0 before returning it.
        /// </summary>
        readonly Dictionary<ITextureSource, Stream> textureSourceToStream;

        // For temporary session
        Dictionary<ITextureSource, Image> textureSourceToTemporaryImage;
        /// <summary>
        /// Both temporary caches are non-null only between StartTemporarySession and
        /// EndTemporarySession; code throughout tests them for null to tell whether a session is
        /// open.
        /// </summary>
        Dictionary<ITextureSource, Stream> textureSourceToTemporaryStream;
        /// <summary>
        /// Token returned by StartTemporarySession and compared by reference in
        /// EndTemporarySession; null means no session is open.
        /// </summary>
        object sessionProof;


        #endregion
        /// <summary>
        /// The path dictionaries match keys with IOUtils.PathsComparer, so two spellings that the
        /// comparer treats as equal share one entry. Cache clearing is wired to document events
        /// only when a DocumentManager exists at construction time.
        /// </summary>
        public TextureImageLoader() {
            tileImagesRelativeToAbsolutePaths = new Dictionary<string, string>(IOUtils.PathsComparer);
            drametroImagesRelativeToAbsolutePaths = new Dictionary<string, string>(IOUtils.PathsComparer);
            saniImagesRelativeToAbsolutePaths = new Dictionary<string, string>(IOUtils.PathsComparer);
            materialLibraryImageRelativeToAbsolutePaths = new Dictionary<string, string>(IOUtils.PathsComparer);
            textureSourceToImage = new Dictionary<ITextureSource, Image>();
            textureSourceToStream = new Dictionary<ITextureSource, Stream>();

            if (Get.DocumentManager != null) {
                Get.DocumentManager.OnNewMainDocumentCreated += OnNewMainDocumentCreated;
                Get.DocumentManager.OnSaveMainDocument += OnSaveMainDocument;
            }
        }

        void OnSaveMainDocument() {
            ClearCaches();
        }

        void OnNewMainDocumentCreated() {
            ClearCaches();
        }

        /// <summary>
        /// Disposes every cached Image and Stream before emptying the global caches, so references
        /// callers still hold become unusable. The temporary session caches are not touched here.
        /// </summary>
        void ClearCaches() {
            tileImagesRelativeToAbsolutePaths.Clear();
            drametroImagesRelativeToAbsolutePaths.Clear();
            foreach (Image img in textureSourceToImage.Values)
                if(img!=null) img.Dispose();
            foreach (Stream stream in textureSourceToStream.Values)
                if (stream != null) stream.Dispose();
            textureSourceToImage.Clear();
            textureSourceToStream.Clear();
        }

        /// <summary>
        /// Drops the entry from every cache that holds it without disposing it, so the caller keeps
        /// ownership of any Image or Stream already handed out.
        /// </summary>
        public void RemoveFromCaches(TextureSource source) {
            if (textureSourceToImage.ContainsKey(source))
                textureSourceToImage.Remove(source);
            if (textureSourceToStream.ContainsKey(source))
                textureSourceToStream.Remove(source);
            if (textureSourceToTemporaryImage != null && textureSourceToTemporaryImage.ContainsKey(source))
                textureSourceToTemporaryImage.Remove(source);
            if (textureSourceToTemporaryStream != null && textureSourceToTemporaryStream.ContainsKey(source))
                textureSourceToTemporaryStream.Remove(source);
        }
        #region Textures
        /// <summary>
        /// Looks in the global image cache, then the temporary one, and otherwise decodes from
        /// GetDecodedTextureStream called with the default fallback off, so a failed load gives a
        /// null stream instead of the placeholder image bytes. Only images read successfully are
        /// cached; the placeholder from DefaultImage is returned without caching, so a failing
        /// source is retried on every call.
        /// </summary>
        public Image GetTextureImage(ITextureSource source, bool useDefaultOnError = true, bool addToCache = true) {
            if (source == null)
                return null;

            // Try to get in from cache
            if (textureSourceToImage.ContainsKey(source))
                return textureSourceToImage[source];
            // For temporary 
            if (textureSourceToTemporaryImage != null && textureSourceToTemporaryImage.ContainsKey(source))
                return textureSourceToTemporaryImage[source];


            Stream stream = GetDecodedTextureStream(source, false);
            bool stored = false;

            Image image;
            if (stream != null && ImageUtil.TryReadImageFromStream(stream, out image)) {
                stored = true;
            }
            else if (useDefaultOnError)
                image = DefaultImage;
            else
                image = null;
            // During a session the new image goes only to the temporary cache. Add cannot hit a
            // duplicate key here, because both caches were checked for this source above.
            if (stored) {
                //redirect to temporary cache
                if (textureSourceToTemporaryImage != null)
                    textureSourceToTemporaryImage.Add(source, image);
                else
                    textureSourceToImage.Add(source, image);
            }

            return image;
        }

        /// <summary>
        /// Placeholder loaded lazily from the skin manager on first use and kept for the lifetime
        /// of the loader.
        /// </summary>
        Image defaultImage = null;
        Image DefaultImage {
            get {
                if (defaultImage == null)
                    defaultImage = Get.SkinManager.GetImageById("Images\\NothingFound.png");
                return defaultImage;
            }
        }

        /// <summary>
        /// PNG encoding of DefaultImage built once; the single MemoryStream is shared by all
        /// callers and rewound on every access.
        /// </summary>
        MemoryStream defaultImageStream = null;
        Stream DefaultImageStream {
            get {
                if (defaultImageStream == null) {
                    defaultImageStream = new MemoryStream();
                    DefaultImage.Save(defaultImageStream, ImageFormat.Png);
                }

                defaultImageStream.Seek(0, SeekOrigin.Begin);
                return defaultImageStream;
            }
        }

        /// <summary>
        /// Returns a cached stream rewound to the start if one exists; otherwise reads
        /// source.GetStream, passes it through ImageUtil.DecodeStream, and falls back to
        /// DefaultImageStream or null as useDefaultOnError says. Only a non-empty stream from the
        /// source counts as stored and gets cached, so the shared placeholder never enters a cache.
        /// </summary>
        public Stream GetDecodedTextureStream(ITextureSource source, bool useDefaultOnError = true, bool addToCache = true) {
            if (source == null)
                return null;

            Stream stream;
            // Try to get in from cache
            if (textureSourceToStream.TryGetValue(source, out stream)) {
                stream.Seek(0, SeekOrigin.Begin);
                return stream;
            }

            if (textureSourceToTemporaryStream != null && textureSourceToTemporaryStream.TryGetValue(source, out stream)) {
                stream.Seek(0, SeekOrigin.Begin);
                return stream;
            }

            bool stored = false;
            
            try {
                stream = source.GetStream();

                if (stream != null && stream.Length > 0) {
                    stored = true;
                }
                else {

                    if (LogTextureLoadFailures && source is FileTextureSource) {
                        FileTextureSource fileTextureSource = (FileTextureSource)source;
                        ErrorManager.Report("TextureImageLoader", String.Format("Cannot open texture. Relative path: {0} \n Absolute path: {1} \n Source type: {2}", fileTextureSource.RelativeFilename, fileTextureSource.FullPath, fileTextureSource.GetType().FullName));
                    }

                    // A null or zero-length source stream takes this branch; the placeholder, if
                    // chosen, is then decoded below like any other stream.
                    stream = useDefaultOnError ? DefaultImageStream : null;
                }

                if (stream != null) {
                    var tmp = stream;
                    // If DecodeStream returns null, the undecoded stream is kept, so callers then
                    // receive the raw source bytes.
                    stream = ImageUtil.DecodeStream(tmp);
                    if (stream == null) {
                        stream = tmp;
                    }
                }
            }
            catch (ImageUtil.ImageDecoderException ex) {
                ErrorManager.Report("TextureImageLoader", ex);
                stream = useDefaultOnError ? DefaultImageStream : null;
                stored = false;
            }

            // For sources whose preferred export name ends in "_bh16.jpg", every pixel with red,
            // green and blue all at most 16 is made transparent and the image is re-encoded as
            // PNG. Example: (10, 12, 16) becomes transparent, while (17, 0, 0) is kept because red
            // exceeds 16.
            if (stored && source.GetPreferredExportFilename().EndsWith("_bh16.jpg")) {
                using (Image img = Image.FromStream(stream))
                using (Bitmap bmp = new Bitmap(img))
                using (FastAccessBitmapWrapper fawb = new FastAccessBitmapWrapper(bmp, false)) {
                    int threshold = 16;

                    for (int y = 0; y < fawb.Height; y++) {
                        for (int x = 0; x < fawb.Width; x++) {
                            Color color = fawb.GetPixelColor(x, y);
                            if (color.R <= threshold && color.G <= threshold && color.B <= threshold) {
                                fawb.SetPixel(x, y, Color.Transparent);
                            }
                        }
                    }

                    // A new stream is needed because the Bitmap and the image read from the
                    // decoded stream are disposed when these using blocks end.
                    MemoryStream memStream = new MemoryStream();
                    bmp.Save(memStream, ImageFormat.Png);
                    stream = memStream;
                }
            }

            // Add into cache
            if (stored) {
                // The session cache cannot already hold this source, since it was checked at the
                // top; the global add is guarded because outside a session only the global cache
                // is used.
                if (textureSourceToTemporaryStream != null) {
                    textureSourceToTemporaryStream.Add(source, stream);
                }
                else if (!textureSourceToStream.ContainsKey(source)) {
                    textureSourceToStream.Add(source, stream);
                }
            }

            // Rewind after all operations
            if (stream != null) {
                // Saving the re-encoded PNG leaves the stream at its end, so the position is reset
                // before any stream is returned.
                stream.Seek(0, SeekOrigin.Begin);
            }

            return stream;
        }

        public MemoryStream GetEncodedTextureStream(MemoryStream stream){
            return ImageUtil.EncodeTextureStream(stream);
        }

        /// <summary>
        /// Removes the source from all four caches without disposing anything, so the next request
        /// loads it again.
        /// </summary>
        public void InvalidateTexture(ITextureSource source) {
            if (textureSourceToTemporaryStream != null && textureSourceToTemporaryStream.ContainsKey(source))
                textureSourceToTemporaryStream.Remove(source);

            if (textureSourceToTemporaryImage != null && textureSourceToTemporaryImage.ContainsKey(source))
                textureSourceToTemporaryImage.Remove(source);

            if (textureSourceToStream.ContainsKey(source))
                textureSourceToStream.Remove(source);

            if(textureSourceToImage.ContainsKey(source))
                textureSourceToImage.Remove(source);
        }

        /// <summary>
        /// Only one session may be open at a time; the returned object must be passed back
        /// unchanged to EndTemporarySession.
        /// </summary>
        public object StartTemporarySession() {
            if (sessionProof != null)
                throw new InvalidOperationException("Another session was not closed. Only one open session is supported.");

            sessionProof = new object();

            // Create new caches
            textureSourceToTemporaryImage = new Dictionary<ITextureSource, Image>();
            textureSourceToTemporaryStream = new Dictionary<ITextureSource, Stream>();
            
            return sessionProof;
        }

        public void EndTemporarySession(object sessionId, bool mergeIntoGlobalCache = false) {
            // The token is compared by reference, so only the exact object that
            // StartTemporarySession returned matches.
            if (sessionProof != sessionId)
                throw new ArgumentException("You must use sessionId returned by StartTemporarySession() method.", "sessionId");

            if (mergeIntoGlobalCache) {
                // Merging uses Add, which throws ArgumentException if the global cache already
                // holds one of these sources.
                foreach (KeyValuePair<ITextureSource, Stream> keyValue in textureSourceToTemporaryStream)
                    textureSourceToStream.Add(keyValue.Key, keyValue.Value);

                foreach (KeyValuePair<ITextureSource, Image> keyValue in textureSourceToTemporaryImage)
                    textureSourceToImage.Add(keyValue.Key, keyValue.Value);
            }
            else {
                // Without merging, every image and stream loaded during the session is disposed,
                // including ones callers may still hold.
                foreach (Image image in textureSourceToTemporaryImage.Values)
                    image.Dispose();
                foreach (Stream stream in textureSourceToTemporaryStream.Values)
                    stream.Dispose();
            }

            textureSourceToTemporaryStream = null;
            textureSourceToTemporaryImage = null;
            sessionProof = null;
        }

        /// <summary>
        /// Copies a skin image into a new MemoryTextureSource, choosing the encoding from the ID's
        /// extension, compared case-insensitively. Example: "x.JPEG" becomes ".jpeg" and is saved
        /// as JPEG; a missing or unknown extension falls back to BMP. A missing image throws
        /// ArgumentException.
        /// </summary>
        public ITextureSource GetTextureFromSkinImages(string imageID) {
            Image image = Get.SkinManager.GetImageById(imageID);
            if (image == null)
                throw new ArgumentException("Image with specified ID doesn't exist.", "imageID");

            ImageFormat format = ImageFormat.Bmp;

            string extension = Path.GetExtension(imageID);
            if (!string.IsNullOrEmpty(extension)) {
                switch (extension.ToLower(System.Globalization.CultureInfo.InvariantCulture)) {
                    case ".png": format = ImageFormat.Png; break;
                    case ".jpg": format = ImageFormat.Jpeg; break;
                    case ".jpeg": format = ImageFormat.Jpeg; break;
                    default: format = ImageFormat.Bmp; break;
                }
            }

            var memoryStream = new MemoryStream();
            image.Save(memoryStream, format);

            return new MemoryTextureSource(memoryStream, imageID, true);
        }

        /// <summary>
        /// Probes eight base folders in a fixed order and returns the first combined path that
        /// exists as a file, or string.Empty if none does or the input is blank. A rooted
        /// relativePath makes Path.Combine return it unchanged, so the first probe then only tests
        /// that path.
        /// </summary>
        public string ResolveApplicationDataTexturePath(string relativePath) {
            if (String.IsNullOrWhiteSpace(relativePath))
                return String.Empty;

            relativePath = IOUtils.FixPathSlashes(relativePath);

            // Textures\\relativePath
            string texturesPath = Path.Combine(Get.PritezaSettings.TexturesPath, relativePath);
            if (File.Exists(texturesPath))
                return texturesPath;


            // MLib\\relativePath
            texturesPath = Path.Combine(Get.PritezaSettings.MaterialLibraryPath, relativePath);
            if (File.Exists(texturesPath))
                return texturesPath;

            // {PritezaDataPath}relativePath
            texturesPath = Path.Combine(Get.PritezaSettings.PritezaDataPath, relativePath);
            if (File.Exists(texturesPath))
                return texturesPath;

            // {PritezaPath}\\relativePath
            texturesPath = Path.Combine(Get.PritezaSettings.PritezaPath, relativePath);
            if (File.Exists(texturesPath))
                return texturesPath;

            // AllUsersDataPath\\relativePath
            texturesPath = Path.Combine(AllUsersDataPaths.ChangeUserDataToPublicUserData(Get.PritezaSettings.AllUsersDataPath), relativePath);
            if (File.Exists(texturesPath))
                return texturesPath;

            // UserDataPath\\relativePath
            texturesPath = Path.Combine(Get.PritezaSettings.UserDataPath, relativePath);
            if (File.Exists(texturesPath))
                return texturesPath;

            //sani schematics
            texturesPath = Path.Combine(Get.PritezaSettings.SaniSchematicsPath, relativePath);
            if (File.Exists(texturesPath))
                return texturesPath;

            texturesPath = Path.Combine(Get.PritezaSettings.PathTo3DEngineFolder, relativePath);
            if (File.Exists(texturesPath))
                return texturesPath;

            return string.Empty;

        }

        /// <summary>
        /// Looks for the file directly in the current project folder and then in three subfolders
        /// under Data, returning the first hit; with no project folder, or no hit, it returns
        /// string.Empty.
        /// </summary>
        public string ResolvePathInProjectFolder(string relativePath) {
            if (String.IsNullOrEmpty(Get.DocumentManager.CurrentProjectFolder))
                return string.Empty;

            var path = Path.Combine(Get.DocumentManager.CurrentProjectFolder, relativePath);
            if (File.Exists(path))
                return path;

            // prvni zkusime najit v Data
            path = Path.Combine(Get.DocumentManager.CurrentProjectFolder, "Data", relativePath);
            if (File.Exists(path))
                return path;

            // pak v Data/TileImages (starsi projekty)
            path = Path.Combine(Get.DocumentManager.CurrentProjectFolder, "Data", "TileImages", relativePath);
            if (File.Exists(path))
                return path;

            // pak v Data/TextureImages (starsi projekty)
            path = Path.Combine(Get.DocumentManager.CurrentProjectFolder, "Data", "TextureImages", relativePath);
            if (File.Exists(path))
                return path;

            return string.Empty;
        }

        /// <summary>
        /// Resolve pathes for old projects
        /// </summary>
        public string ResolveLegacyPath(string relativePath) {

            // A rooted path to an existing file is used as is; otherwise TextureImageManager is
            // asked first and TileImageManager only if that gives nothing.
            if (Path.IsPathRooted(relativePath) && File.Exists(relativePath))
                return relativePath;
            else {
                string tilesFile = TextureImageManager.GetTextureFileName(relativePath);

                if (String.IsNullOrEmpty(tilesFile)) {
                    bool isFromProjectFolder;
                    // The project-folder flag is not used in this method, so any path
                    // TileImageManager returns is accepted.
                    tilesFile = TileImageManager.GetAbsoluteTileImageFileName(relativePath, out isFromProjectFolder);
                }

                return tilesFile;
            }

        }

        /// <summary>
        /// A hit under the Drametro database folder is recorded in the cache and returned;
        /// otherwise the path is resolved against the current working directory, returned if that
        /// file exists and not cached.
        /// </summary>
        public string ResolveDrametroTexturePath(string relativePath) {
            string ss = Path.Combine(Get.PritezaSettings.DrametroDatabasePath, relativePath);
            if (File.Exists(ss))
                drametroImagesRelativeToAbsolutePaths[relativePath] = ss;
            else {
                if (File.Exists(Path.GetFullPath(relativePath)))
                    return Path.GetFullPath(relativePath);
                else
                    return string.Empty;
            }
            return drametroImagesRelativeToAbsolutePaths[relativePath];
        }

        /// <summary>
        /// Only paths that TileImageManager reports as coming from the project folder are cached
        /// and returned; any other result, even a valid file elsewhere, gives string.Empty. Cached
        /// entries are reused without checking that the file still exists.
        /// </summary>
        public string ResolveTileTexturePath(string relativePath) {
            if (!tileImagesRelativeToAbsolutePaths.ContainsKey(relativePath)) {
                bool isFromProjectFolder;
                string imagePath = TileImageManager.GetAbsoluteTileImageFileName(relativePath, out isFromProjectFolder);

                if (isFromProjectFolder) {
                    tileImagesRelativeToAbsolutePaths[relativePath] = imagePath;
                }
                else
                    return string.Empty;
            }

            if (!tileImagesRelativeToAbsolutePaths.ContainsKey(relativePath))
                return string.Empty;

            return tileImagesRelativeToAbsolutePaths[relativePath];
        }

        /// <summary>
        /// Removing the cached entry makes the next ResolveTileTexturePath call ask
        /// TileImageManager again.
        /// </summary>
        public void InvalidateTileTexturePath(string relativePath) {
            if (tileImagesRelativeToAbsolutePaths.ContainsKey(relativePath))
                tileImagesRelativeToAbsolutePaths.Remove(relativePath);
        }

        /// <summary>
        /// Same pattern as ResolveDrametroTexturePath, using the Sani database folder and its own
        /// cache.
        /// </summary>
        public string ResolveSaniTexturePath(string relativePath) {
            string ss = Path.Combine(Get.PritezaSettings.SaniDatabasePath, relativePath);
            if (File.Exists(ss))
                saniImagesRelativeToAbsolutePaths[relativePath] = ss;
            else {
                if (File.Exists(Path.GetFullPath(relativePath)))
                    return Path.GetFullPath(relativePath);
                else
                    return string.Empty;
            }
            return saniImagesRelativeToAbsolutePaths[relativePath];
        }

        /// <summary>
        /// Slashes are fixed before probing, so the cache key is the normalised relative path.
        /// </summary>
        public string ResolveMaterialLibraryTexturePath(string relativePath) {
            relativePath = IOUtils.FixPathSlashes(relativePath);
            string ss = Path.Combine(Get.PritezaSettings.MaterialLibraryPath, relativePath);
            if (File.Exists(ss))
                materialLibraryImageRelativeToAbsolutePaths[relativePath] = ss;
            else {
                if (File.Exists(Path.GetFullPath(relativePath)))
                    return Path.GetFullPath(relativePath);
                else
                    return string.Empty;
            }
            return materialLibraryImageRelativeToAbsolutePaths[relativePath];
        }

        /// <summary>
        /// These basket and mural resolvers only combine paths and do not check that the file
        /// exists.
        /// </summary>
        public string ResolveSavedGroupObjectTexturePath(string relativePath) {
            return Path.Combine(Get.PritezaSettings.CustomMuralsPath, relativePath);
        }

        public string ResolveStaticBasketFolder(string relativePath) {
            return Path.Combine(Get.PritezaSettings.UserDataPath, "Basket", relativePath);
        }

        public string ResolveCurrentUserStaticBasketFolder(string relativePath) {
            return Path.Combine(SelectionBasketManager.Instance.GetCurrentWindowsUserBasketPath(), relativePath);
        }

        /// <summary>
        /// Unlike ResolvePathInProjectFolder, this returns null rather than string.Empty when no
        /// project folder is set.
        /// </summary>
        public string ResolveProjectBasketFolder(string relativePath) {
            if (Get.DocumentManager.CurrentProjectFolder == null)
                return null;

            return Path.Combine(Get.DocumentManager.CurrentProjectFolder, "Data", "Basket", relativePath);
        }
        #endregion


    }
}
