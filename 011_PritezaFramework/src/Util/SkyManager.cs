/*
 * Builds the list of selectable environment (sky) folders, turns a name into a cached Sky object
 * and loads and tints the images behind it. Folder names come from a scan of the built-in World
 * folder and the user data World folder. The scan is repeated lazily after a delete clears
 * _isInitialized. GetEnvironmentFromName searches the built-in, user, project and variation
 * folders and keeps one instance per name in _keyToSkyMap until the main document closes. Image
 * readers pick a bitmap or HDR path by file extension, then run the matching per-pixel routine.
 * Initialize must run before NativeEnvironmentNames or IsNativeEnvironment are used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;   
using Priteza.Framework.Document;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Convert = CommonClasses.MathUtil.ColorUtils;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// One instance is reached through Get.Framework.SkyManager by the static helpers here. Its
    /// list, cache and world-box names are instance state shared by the scan, lookup and delete
    /// methods.
    /// </summary>
    public sealed class SkyManager
    {
        /// <summary>
        /// Names whose WorldSphere gets DrawGround set to true when it is first created in
        /// GetEnvironmentFromName.
        /// </summary>
        private readonly string[] _knownEnvironmentNames = new string[]
        {
            "SkyClear",
            "SkyCloudy",
            "SkyRainy",
            "SkyStormy",
            "SkySunriseCloudy",
            "SkySunsetClear",
            "SkySunsetCloudy"
        };

        /// <summary>
        /// Last folder segment of every folder the scan accepted as a WorldBox. This class only
        /// appends to it, so repeated scans can add the same name again. IsWorldBox only tests
        /// membership, so duplicates do no harm there.
        /// </summary>
        private readonly List<string> _worldBoxNames = new List<string>();

        /// <summary>
        /// Stays false after Initialize, so the first PossibleSkyNames read scans the disk a second
        /// time. DeleteEnvironment resets it to force a rescan.
        /// </summary>
        private bool _isInitialized = false;
        private List<string> _possibleSkyNames = new List<string>();
        /// <summary>
        /// Null until InitializeNativeEnvironmentNames runs from Initialize.
        /// </summary>
        private List<string> _nativeEnvironmentNames = null;
        /// <summary>
        /// Keyed by environment name. Holds the PhysicalSky, WorldSphere and PartialEnvironment
        /// instances so that edits to their properties survive later lookups. WorldBox instances
        /// are never stored here. The map is cleared when the main document closes.
        /// </summary>
        private readonly Dictionary<string, Sky> _keyToSkyMap = new Dictionary<string, Sky>();
        /// <summary>
        /// Per unit of RedBlueShift, the amount added to the red or blue channel: 25 levels on
        /// 0..255 bitmaps and 25/255 on HDR pixels.
        /// </summary>
        private const float HorizonFogBaseMultiplier = 25f;
        /// <summary>
        /// HDR world-sphere pixels are divided by this, then multiplied by Brightness, so a
        /// Brightness of 1000 leaves a pixel unchanged.
        /// </summary>
        private const float HDRIBrightnessDivider = 1000f;

        public List<string> PossibleSkyNames
        {
            get
            {
                // When the flag is clear the list is rebuilt before it is returned, which also
                // picks up folders added or removed on disk since the last scan.
                if (!_isInitialized)
                {
                    FillPossibleSkyNames();
                    _isInitialized = true;
                }

                return _possibleSkyNames;
            }
        }

        public List<string> NativeEnvironmentNames
        {
            get
            {
                return _nativeEnvironmentNames;
            }
        }

        public void Initialize()
        {
            // The native list is filled first because later IsNativeEnvironment calls read it.
            // Subscribing to the close event ties the cache lifetime to the main document.
            InitializeNativeEnvironmentNames();
            FillPossibleSkyNames();
            Get.DocumentManager.OnClosedMainDocument += OnClosedMainDocument;
        }

        public void FillPossibleSkyNames()
        {
            // Apart from the two fixed entries, every item added here is a full folder path, not a
            // bare name.
            List<string> temp = new List<string>
            {
                 Sky.None.Name 
            };
            temp.Add("PhysicalSky");

            // Built-in folders are scanned before the user folder. A name present in both appears
            // twice, once per path.
            temp.AddRange(GetPossibleSkyNames(GetPathToWorldInPritezaDataFolder()));
            temp.AddRange(GetPossibleSkyNames(GetPathToEnvironmentsInUserDataFolder()));

            // Sorting is by rank first, then alphabetically. The finished list replaces the old
            // one in a single assignment, so readers never see a half-built list.
            temp.Sort(SortNames);
            _possibleSkyNames = temp;
        }

        public static string GetPathToEnvironmentsInUserDataFolder()
        {
            // A non-empty override path from the settings replaces the default location
            // completely.
            if (!string.IsNullOrEmpty(Get.PritezaSettings.OverridedCustomEnvironmentsPath))
            {
                return Get.PritezaSettings.OverridedCustomEnvironmentsPath;
            }
            return System.IO.Path.Combine(Get.PritezaSettings.UserDataPath, "3dengine", "World");
        }

        /// <summary>
        /// Returns the full path of each direct subfolder that holds a usable environment. A folder
        /// is tested as a sphere, then a box, then a partial environment, and only the first match
        /// counts. Folders that match none are skipped. A missing root folder yields an empty list.
        /// </summary>
        private IEnumerable<string> GetPossibleSkyNames(string pathToFolder)
        {
            List<string> list = new List<string>();
            if (Directory.Exists(pathToFolder))
            {
                IEnumerable<string> dirNames = Directory.EnumerateDirectories(pathToFolder);
                foreach (string dirName in dirNames)
                {
                    if (WorldSphere.CanBeCreated(dirName))
                    {
                        list.Add(dirName);
                        continue;
                    }

                    // Only box folders also record their bare name, which IsWorldBox and
                    // GetSkyNamesDictionary use to hide them.
                    if (WorldBox.CanBeCreated(dirName))
                    {
                        string name = Path.GetFileName(dirName);
                        list.Add(dirName);
                        _worldBoxNames.Add(name);
                        continue;
                    }

                    if (PartialEnvironment.CanBeCreated(dirName))
                    {
                        list.Add(dirName);
                        continue;
                    }
                }
            }

            return list;
        }

        private void InitializeNativeEnvironmentNames()
        {
            // A fixed list that does not depend on what is on disk. IsNativeEnvironment compares a
            // Sky's Name against it, and CopyCustomEnvironmentImageToUserDataFolder skips names
            // found here.
            _nativeEnvironmentNames = new List<string>
            {
                 "Default Sky",
                 "None",
                 "PhysicalSky",
                 "Mountains 1",
                 "Mountains 2",
                 "Mountains 3",
                 "SkyClear",
                 "SkyCloudy",
                 "SkyRainy",
                 "SkyStormy",
                 "SkySunriseCloudy",
                 "SkySunsetClear",
                 "SkySunsetCloudy",
                 "Space"
            };
        }

        private static string GetPathToWorldInPritezaDataFolder()
        {
            return Path.Combine(Get.PritezaSettings.PritezaDataPath, "3dengine", "World");
        }

        /// <summary>
        /// Comparison used by FillPossibleSkyNames. A lower rank sorts first. For example,
        /// "PhysicalSky" (rank 2) against a scanned folder path (rank 3) gives -1, so it comes
        /// first. Items of equal rank are ordered by a case-insensitive invariant-culture string
        /// comparison.
        /// </summary>
        private int SortNames(string a, string b)
        {
            int comparedInteger = Compare(a);
            int tempInteger = Compare(b);
            if (comparedInteger != tempInteger)
            {
                return comparedInteger - tempInteger;
            }
            else
            {
                return string.Compare(a, b, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Only exact strings match these cases. Scanned entries are full paths, so they get rank 3
        /// unless a string equals one of these names exactly.
        /// </summary>
        private static int Compare(string name)
        {
            switch (name)
            {
                case "None":
                    return 0;
                case "Default":
                    return 1;
                case "PhysicalSky":
                    return 2;
                case "Mountains 1":
                case "Mountains 2":
                case "Mountains 3":
                case "Space":
                    return 4;
                default:
                    return 3;
            }
        }

        /// <summary>
        /// Drops every cached Sky, so the next document gets fresh property objects.
        /// </summary>
        private void OnClosedMainDocument()
        {
            _keyToSkyMap.Clear();
        }

        /// <summary>
        /// Resolves a name to a Sky. It checks, in order: the None sky, PhysicalSky, a sphere in
        /// any of four folders, a box in the user folder, then a partial environment in any of four
        /// folders. It falls back to Sky.None. Sphere, partial and physical results are created
        /// once per name and then taken from the cache. A box is built anew on each call.
        /// </summary>
        public Sky GetEnvironmentFromName(string environmentName, Priteza.Datamodel.Document.Document doc, bool collectGC = true)
        {
            try
            {
                // The forced full collection is the default. Passing false skips it. Any exception
                // it raises is reported and lookup continues.
                if (collectGC)
                {
                    GC.Collect(GC.MaxGeneration);
                    GC.WaitForPendingFinalizers();
                }
            }
            catch(Exception ex)
            {
                ErrorManager.Report("SkyManager::GetEnvironmentFromName", ex);
            }
            if (environmentName == Sky.None.Name)
            {
                return Sky.None;
            }

            if (environmentName == "PhysicalSky")
            {
                bool skyPresent = _keyToSkyMap.ContainsKey(environmentName);
                // When the name is already cached, the stored object is cast back to the expected
                // type and returned with its earlier property values.
                PhysicalSky physicalSky = skyPresent ? (PhysicalSky)_keyToSkyMap[environmentName] : new PhysicalSky();
                if (!skyPresent)
                {
                    physicalSky.Properties = new PhysicalSkyProperties();
                    // A rendering mode of exactly 0 starts the physical sky with a multiplier of
                    // 10. A missing user-settings object is treated the same as any other mode.
                    if(Get.PritezaSettings.CurrentUserSettings?.RenderingMode == 0)
                    {
                        physicalSky.Properties.Multiplier = 10f;
                    }
                    _keyToSkyMap.Add(environmentName, physicalSky);
                }

                return physicalSky;
            }

            // The name stays empty when there is no open document. The variation path helper then
            // returns null for the fourth search location.
            string variationName = string.Empty;
            if( Get.Document != null)
            {
                variationName = Get.Document.CurrentProjectVariationInfo.Name;
            }

            var pathToEnvironmentInWorldFolder = GetPathToEnvironmentInWorldFolder(environmentName);
            string extension;
            // The short-circuit order sets the search priority: the built-in World folder first,
            // then user data, project, and variation. Each check sets extension to the matched
            // file's extension.
            if ( WorldSphere.CanBeCreated(pathToEnvironmentInWorldFolder, out extension) ||
                WorldSphere.CanBeCreated(GetPathToEnvironmentInUserDataEnvironmentsFolder(environmentName), out extension) ||
                WorldSphere.CanBeCreated(GetPathToEnvironmentInProjectFolder(environmentName), out extension) ||
                WorldSphere.CanBeCreated(GetPathToEnvironmentInProjectVariationFolder(variationName, environmentName), out extension))
            {
                bool skyPresent = _keyToSkyMap.ContainsKey(environmentName);
                WorldSphere worldSphere = skyPresent ? (WorldSphere)_keyToSkyMap[environmentName] : new WorldSphere(environmentName);
                if (!skyPresent)
                {
                    worldSphere.CurrentProperties = new WorldSphereProperties();
                    // The match is case-sensitive, and only a ".hdr" file turns brightness support
                    // on. A ".exr" sphere keeps the default value.
                    if (extension == ".hdr")
                    {
                        worldSphere.IsBrightnessSupported = true;
                    }
                    if (IsKnownHDRISkyEnvironment(worldSphere))
                    {
                        worldSphere.DrawGround = true;
                    }
                    _keyToSkyMap.Add(environmentName, worldSphere);
                }

                return worldSphere;
            }

            // Boxes are looked for only in the user data folder. The result is not cached, so each
            // call returns a new object.
            if (WorldBox.CanBeCreated(GetPathToEnvironmentInUserDataEnvironmentsFolder(environmentName)))
            {
                return new WorldBox(environmentName);
            }

            // Same folder order as the sphere check. Here the variation folder is tried only while
            // a document is open.
            if( PartialEnvironment.CanBeCreated(pathToEnvironmentInWorldFolder) || 
                PartialEnvironment.CanBeCreated(GetPathToEnvironmentInUserDataEnvironmentsFolder(environmentName)) ||
                PartialEnvironment.CanBeCreated(GetPathToEnvironmentInProjectFolder(environmentName)) ||
                (Get.Document != null && PartialEnvironment.CanBeCreated(GetPathToEnvironmentInProjectVariationFolder(Get.Document.CurrentProjectVariationInfo.Name, environmentName))))
            {
                bool skyPresent = _keyToSkyMap.ContainsKey(environmentName);
                PartialEnvironment partialEnvironment = skyPresent ? (PartialEnvironment)_keyToSkyMap[environmentName] : new PartialEnvironment(environmentName);
                if (!skyPresent)
                {
                    partialEnvironment.CurrentProperties = new PartialEnvironmentProperties();
                    _keyToSkyMap.Add(environmentName, partialEnvironment);
                }

                return partialEnvironment;
            }

            //nema ambijenta, vracam None
            return Sky.None;
        }

        private static string GetPathToEnvironmentInUserDataEnvironmentsFolder(string environmentName)
        {
            return Path.Combine(GetPathToEnvironmentsInUserDataFolder(), environmentName);
        }

        /// <summary>
        /// In a 64-bit process the sky is returned untouched and the flag stays false. In a 32-bit
        /// process the environment checker decides, and a rejected sky becomes Sky.None with the
        /// flag set to true.
        /// </summary>
        public Sky ReplaceWithNoneIfNotCompatible(Sky environment, string pathToProjectsFolder, out bool isReplacedWithNone)
        {
            isReplacedWithNone = false;
            if(System.Environment.Is64BitProcess)
            {
                return environment;
            }
            
            bool isAllowed = EnvironmentChecker.IsEnvironmentAllowedFor32BitProcess(environment, pathToProjectsFolder);
            if(!isAllowed)
            {
                isReplacedWithNone = true;
                return Sky.None;
            }

            return environment;
        }


        /// <summary>
        /// Matches the Name exactly against the fixed list of known names.
        /// </summary>
        private bool IsKnownHDRISkyEnvironment(WorldSphere worldSphere)
        {
            if (_knownEnvironmentNames.Contains(worldSphere.Name))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies an image into a new user-data folder named after the environment and registers
        /// it. Only the type strings "Spherical" and "Partial" do anything; any other value leaves
        /// the disk and lists unchanged.
        /// </summary>
        public void ImportEnvironment(string pathToOriginalFile, string environmentName, string type)
        {
            if (type == "Spherical" || type == "Partial")
            {
                string pathToNewFolder = GetPathToEnvironmentInUserDataEnvironmentsFolder(environmentName);
                
                // Succeeds even when the folder already exists.
                Directory.CreateDirectory(pathToNewFolder);

                string extension = Path.GetExtension(pathToOriginalFile);
                if (extension != null)
                {
                    // The lower-case extension becomes part of the target file name, for example
                    // "Sphere.jpg" or "PartialEnvironment.hdr". GenerateEnvironmentPreview relies
                    // on this to match ".jpg"/".jpeg".
                    extension = extension.ToLower(CultureInfo.InvariantCulture);
                }

                string environmentType = string.Empty;
                switch (type)
                {
                    case "Spherical":
                        environmentType = Path.Combine(pathToNewFolder, ("Sphere" + extension));
                        break;
                    case "Partial":
                        environmentType = Path.Combine(pathToNewFolder, ("PartialEnvironment" + extension));
                        break;
                }

                // File.Copy without the overwrite flag throws if a file of that name already
                // exists. Resetting the attributes clears read-only or similar flags that were
                // copied from the source.
                File.Copy(pathToOriginalFile, environmentType);
                File.SetAttributes(environmentType, FileAttributes.Normal);
                // Appended without sorting. The next rescan rebuilds and re-sorts the list.
                _possibleSkyNames.Add(pathToNewFolder);

                GenerateEnvironmentPreview(environmentType);

                Get.OperationManager.Execute("void MiroTo::RefreshCurrentDatabaseInBasket");
            }

        }

        /// <summary>
        /// Expects a bare folder name, not a path, because only bare names are stored.
        /// </summary>
        public bool IsWorldBox(string skyName)
        {
            return _worldBoxNames.Contains(skyName);
        }

        /// <summary>
        /// Falls back to the default sky when no sky is given or when the box folder under the 3D
        /// engine World folder can no longer build a box. Any other sky, including a usable box, is
        /// returned as it is. The fallback goes through GetEnvironmentFromName with its default
        /// forced collection.
        /// </summary>
        public Sky ConvertWorldBoxToSphericalEnvironment(Sky sky, Priteza.Datamodel.Document.Document document, string defaultSkyName)
        {
            if( sky == null)
            {
                return GetEnvironmentFromName(defaultSkyName, document);
            }

            if(sky is WorldBox &&
                ! WorldBox.CanBeCreated(Path.Combine(Get.PritezaSettings.PathTo3DEngineFolder, "World", sky.Name) ))
            {
                return GetEnvironmentFromName(defaultSkyName, document);
            }

            return sky;
        }

        /// <summary>
        /// Locates the sphere's texture through the standard search list and picks the format from
        /// its extension, ignoring case. On return exactly one of the bitmap and HDR outputs is set
        /// and the other is null. The caller owns whichever image is set.
        /// </summary>
        public void ReadAndProcessWorldSphereImage(WorldSphere worldSphere, Func<string, HdrImage> readHdrCallback, out Bitmap worldSphereBitmap, out HdrImage worldSphereHdrImage, out SkyImageFormat format)
        {
            string path = worldSphere.GetPathToTextureImageFile(GetSearchPathList( worldSphere.Name));
            string extension = Path.GetExtension(path);
            if (string.Compare(extension, ".exr", StringComparison.OrdinalIgnoreCase) == 0)
            {
                format = SkyImageFormat.Exr;
            } 
            else if (string.Compare(extension, ".hdr", StringComparison.OrdinalIgnoreCase) == 0)
            {
                format = SkyImageFormat.Hdr;
            } 
            else
            {
                format = SkyImageFormat.Bitmap;
            }

            switch (format)
            {
                case SkyImageFormat.Bitmap:
                    worldSphereBitmap = ReadEnvironmentImage(path);
                    // Tints the bitmap in place. If processing throws, the bitmap is disposed
                    // inside Process, and the out value then refers to a disposed image.
                    ProcessWorldSphere(worldSphere, ref worldSphereBitmap);
                    worldSphereHdrImage = null;
                    break;
                case SkyImageFormat.Exr:
                case SkyImageFormat.Hdr:
                    // The image from the callback is disposed when the block ends. Only its clone
                    // is processed and handed back.
                    using (HdrImage hdrImage = readHdrCallback.Invoke(path))
                    {
                        worldSphereHdrImage = hdrImage.Clone();
                        ProcessHDWorldSphere(worldSphere, worldSphereHdrImage);
                    }
                    worldSphereBitmap = null;
                    break;
                default:
                    // Not reached in practice, because format is always set to one of the three
                    // handled values above.
                    throw new ArgumentException("worldSphere.GetPath");
            }
        }

        /// <summary>
        /// Order of locations: built-in World folder, project default variation, user data folder,
        /// then the current variation. Without a document the project entry is null and no
        /// variation entry is added. With an empty variation name that entry is null.
        /// GetEnvironmentFromName probes user data before the project, but this list puts the
        /// project first.
        /// </summary>
        public static List<string> GetSearchPathList(string environmentName)
        {
            List<string> searchPathList = new List<string>();
            searchPathList.Add(GetPathToEnvironmentInWorldFolder(environmentName));
            searchPathList.Add(GetPathToEnvironmentInProjectFolder(environmentName));
            searchPathList.Add(GetPathToEnvironmentInUserDataEnvironmentsFolder(environmentName));
            if( Get.Document != null)
            {
                searchPathList.Add(GetPathToEnvironmentInProjectVariationFolder(Get.Document.CurrentProjectVariationInfo.Name, environmentName));
            }

            return searchPathList;
        }

        private static string GetPathToEnvironmentInWorldFolder(string environmentName)
        {
            return Path.Combine(GetPathToWorldInPritezaDataFolder(), environmentName);
        }

        /// <summary>
        /// Same as GetSearchPathList, but the project entry is built from the given folder, so it
        /// works for a document that is not yet open.
        /// </summary>
        private static List<string> CreateSearchPathList(string environmentName, string projectPath)
        {
            List<string> searchPathList = new List<string>();
            searchPathList.Add(GetPathToEnvironmentInWorldFolder(environmentName));
            searchPathList.Add(GetPathToEnvironmentInProjectFolder(environmentName, projectPath));
            searchPathList.Add(GetPathToEnvironmentInUserDataEnvironmentsFolder(environmentName));
            if( Get.Document != null)
            {
                searchPathList.Add(GetPathToEnvironmentInProjectVariationFolder(Get.Document.CurrentProjectVariationInfo.Name, environmentName));
            }

            return searchPathList;
        }

        /// <summary>
        /// Loads the partial environment's image and returns the bitmap or HDR clone with no
        /// tinting applied. The format and ownership rules are the same as in
        /// ReadAndProcessWorldSphereImage.
        /// </summary>
        public void ReadPartialEnvironmentImage(PartialEnvironment partialEnvironment, Func<string, HdrImage> readHdrCallback, out Bitmap worldSphereBitmap, out HdrImage worldSphereHdrImage, out SkyImageFormat format)
        {
            string path = partialEnvironment.GetPathToTextureImageFile(GetSearchPathList(partialEnvironment.Name));
            string extension = Path.GetExtension(path);
            if (string.Compare(extension, ".exr", StringComparison.OrdinalIgnoreCase) == 0)
            {
                format = SkyImageFormat.Exr;
            }
            else if (string.Compare(extension, ".hdr", StringComparison.OrdinalIgnoreCase) == 0)
            {
                format = SkyImageFormat.Hdr;
            }
            else
            {
                format = SkyImageFormat.Bitmap;
            }

            switch (format)
            {
                case SkyImageFormat.Bitmap:
                    worldSphereBitmap = ReadEnvironmentImage(path);
                    worldSphereHdrImage = null;
                    break;
                case SkyImageFormat.Exr:
                case SkyImageFormat.Hdr:
                    using (HdrImage hdrImage = readHdrCallback.Invoke(path))
                    {
                        worldSphereHdrImage = hdrImage.Clone();
                    }

                    worldSphereBitmap = null;
                    break;
                default:
                    throw new ArgumentException("partialEnvironment.GetPath");
            }
        }

        /// <summary>
        /// Builds a key that changes whenever the texture path or any appearance setting changes.
        /// The values are joined with no separators and numbers use invariant culture, so the key
        /// does not depend on the machine's locale. A texture that cannot be found gives a null
        /// path, and Length then throws.
        /// </summary>
        public static string GenerateKeyForWorldSphere(WorldSphere worldSphere)
        {
            string pathToImageFile = worldSphere.GetPathToTextureImageFile(GetSearchPathList(worldSphere.Name));
            StringBuilder sb = new StringBuilder(pathToImageFile.Length * 2);
            sb.Append(pathToImageFile);
            sb.Append(worldSphere.GroundColor);
            sb.Append(worldSphere.HorizonBlur.ToString(CultureInfo.InvariantCulture));
            sb.Append(worldSphere.HorizonHeight.ToString(CultureInfo.InvariantCulture));
            sb.Append(worldSphere.RedBlueShift.ToString(CultureInfo.InvariantCulture));
            sb.Append(worldSphere.Saturation.ToString(CultureInfo.InvariantCulture));
            sb.Append(worldSphere.Brightness.ToString(CultureInfo.InvariantCulture));
            sb.Append(worldSphere.IsBrightnessSupported.ToString(CultureInfo.InvariantCulture));
            return sb.ToString();
        }

        public static string GetPathToEnvironmentInProjectFolder(string environmentName)
        {
            if(Get.Document == null)
            {
                return null;
            }

            return Path.Combine(Get.Document.FolderPath, "Data", "Environments", "Default Variation", environmentName);
        }

        public static string GetPathToEnvironmentInProjectFolder(string environmentName, string pathToProjectFolder)
        {
            return Path.Combine(pathToProjectFolder, "Data", "Environments", "Default Variation", environmentName);
        }

        private static string GetPathToEnvironmentInProjectVariationFolder(string variationName, string environmentName)
        {
            if (variationName != string.Empty)
            {
                if (Get.Document == null)
                {
                    return null;
                }

                return Path.Combine(Get.Document.FolderPath, "Data", "Environments", variationName, environmentName);
            }

            return null;
        }

        /// <summary>
        /// Only the path, shift and saturation take part, because those are the only settings
        /// ProcessPartialEnvironment and ProcessHDPartialEnvironment apply.
        /// </summary>
        public static string GenerateKeyForPartialEnvironment(PartialEnvironment partialEnvironment)
        {
            string pathToImageFile = partialEnvironment.GetPathToTextureImageFile(GetSearchPathList( partialEnvironment.Name));
            StringBuilder sb = new StringBuilder(pathToImageFile.Length * 2);
            sb.Append(pathToImageFile);
            sb.Append(partialEnvironment.RedBlueShift.ToString(CultureInfo.InvariantCulture));
            sb.Append(partialEnvironment.Saturation.ToString(CultureInfo.InvariantCulture));
            return sb.ToString();
        }

        /// <summary>
        /// Like ReadAndProcessWorldSphereImage, but for a partial environment, using its own bitmap
        /// and HDR routines.
        /// </summary>
        public void ReadAndProcessPartialEnvironmentImage(PartialEnvironment partialEnvironment, Func<string, HdrImage> readHdrCallback, out Bitmap partialEnvironmentBitmap, out HdrImage partialEnvironmentHdrImage, out SkyImageFormat format)
        {
            string path = partialEnvironment.GetPathToTextureImageFile(GetSearchPathList( partialEnvironment.Name));
            string extension = Path.GetExtension(path);
            if (string.Compare(extension, ".exr", StringComparison.OrdinalIgnoreCase) == 0)
            {
                format = SkyImageFormat.Exr;
            }
            else if (string.Compare(extension, ".hdr", StringComparison.OrdinalIgnoreCase) == 0)
            {
                format = SkyImageFormat.Hdr;
            }
            else
            {
                format = SkyImageFormat.Bitmap;
            }

            switch (format)
            {
                case SkyImageFormat.Bitmap:
                    using (Bitmap bitmap = ReadEnvironmentImage(path))
                    {
                        // A new bitmap of the same size and pixel format receives a copy of the
                        // decoded image. The decoded image is disposed when the using block ends,
                        // and the copy is what gets processed and returned.
                        partialEnvironmentBitmap = new Bitmap(bitmap.Width, bitmap.Height, bitmap.PixelFormat);
                        using (Graphics graphics = Graphics.FromImage(partialEnvironmentBitmap))
                        {
                            Rectangle destinationRectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                            graphics.DrawImage(bitmap, 0, 0, destinationRectangle, GraphicsUnit.Pixel);
                        }

                        ProcessPartialEnvironment(partialEnvironment, ref partialEnvironmentBitmap);
                    }
                    partialEnvironmentHdrImage = null;
                    break;
                case SkyImageFormat.Exr:
                case SkyImageFormat.Hdr:
                    using (HdrImage hdrImage = readHdrCallback.Invoke(path))
                    {
                        partialEnvironmentHdrImage = hdrImage.Clone();
                        ProcessHDPartialEnvironment(partialEnvironment, partialEnvironmentHdrImage);
                    }

                    partialEnvironmentBitmap = null;
                    break;
                default:
                    throw new ArgumentException("partialEnvironment.GetPath");
            }
        }

        /// <summary>
        /// Ground drawing is off, so the ground color and the zero blur width are never used. A
        /// brightness of 10 makes the final scaling multiply by 10/10 = 1, which leaves the pixels
        /// unchanged.
        /// </summary>
        private void ProcessPartialEnvironment(PartialEnvironment environment, ref Bitmap partialEnvironmentBitmap)
        {
            Process(ref partialEnvironmentBitmap, GroundRow, Color.Transparent, 0, environment.Saturation, environment.RedBlueShift, false,
                  10f);
        }

        /// <summary>
        /// Tints only the upper half of the HDR image. For a height of 1024, rows 0..511 are
        /// changed and rows 512 and below are written back as read. Rows run in parallel, and each
        /// iteration touches only its own row.
        /// </summary>
        private void ProcessHDPartialEnvironment(PartialEnvironment environment, HdrImage partialEnvironmentHDBitmap)
        {
            int width = partialEnvironmentHDBitmap.Size.Width;
            int height = partialEnvironmentHDBitmap.Size.Height;

            int horizonLocation = height / 2;
            Parallel.For(0, height, y =>
              {
                  for (int x = 0; x < width; x++)
                  {
                      GalmeRel.Float4 pixel = partialEnvironmentHDBitmap[x, y];
                      if (y < horizonLocation)
                      {
                          // A negative shift raises red and a positive one raises blue, both
                          // capped at 1. For example, a shift of -2 adds 2*25/255 ≈ 0.196 to red.
                          // A shift of 0 falls into the blue branch and adds nothing.
                          if (environment.RedBlueShift < 0f)
                          {
                              pixel.R = (float)Math.Min(1f,
                                                       pixel.R + (environment.RedBlueShift * -25f / 255f));
                          }
                          else
                          {
                              pixel.B = (float)Math.Min(1f,
                                                       pixel.B + (environment.RedBlueShift * 25f / 255f));
                          }

                          // Saturation is scaled in HSL space. It is skipped when the factor is
                          // exactly 1, which saves the two color conversions per pixel.
                          if (!environment.Saturation.Equals(1f))
                          {
                              double h, s, l;
                              Convert.RGB2HSL(pixel, out h, out s, out l);
                              s *= environment.Saturation;
                              pixel = Convert.HSL2RGB_float4(h, s, l);
                          }
                      }

                      partialEnvironmentHDBitmap[x, y] = pixel;
                  }
              });
        }

        /// <summary>
        /// Gives a rotation in whole degrees that points the partial environment toward the
        /// aperture's center in plan. It uses the camera-to-aperture direction when the camera
        /// faces into the window, and otherwise the room-center-to-aperture direction. The angle
        /// stays 0 when the current sky is not a partial environment. Get.Document must not be
        /// null.
        /// </summary>
        public void AlignCurrentPartialEnvironmentToWindow(Aperture aperture, out int rotationAngle)
        {
            rotationAngle = 0;

            if (Get.Document.CurrentLightingMode.Sky is PartialEnvironment)
            {
                Room room = Get.CurRoom;
                BoundingBox box = aperture.CalculateBoundingBox();
                // Only X and Y of the bounding box are used, so the aperture's height plays no
                // part.
                double centerX = (box.MinX + box.MaxX) / 2;
                double centerY = (box.MinY + box.MaxY) / 2;
                Point2D apertureCenter = new Point2D(centerX, centerY);

                Camera camera = Get.Document.Camera;
                Vector3D up = default(Vector3D);
                Vector3D direction = default(Vector3D);
                Camera.CalculateUpForward(camera.Tilt, camera.Pan, out up, out direction);

                // umesto stvarnog pravca posmatranja, pravac se gleda od centra room-a ka prozoru, i u saglasnosti sa normalom na prozor se bira
                //    rotacija.
                if (!Vector3D.IsNaN(direction) && !direction.Equals(Vector3D.Zero, 1e-3))
                {
                    direction.Normalize();

                    Vector2D cameraDirection = new Vector2D(direction.X, direction.Y);

                    // A negative dot product means the camera's plan direction points against the
                    // aperture normal. In that case the camera position replaces the room center
                    // as the start of the vector.
                    if( cameraDirection * new Vector2D(aperture.BasePlane.Normal.X, aperture.BasePlane.Normal.Y) < 0)
                    {
                        // kada posmatram *u* window, ovaj pravac neće da se poklopi sa pravcem gledanja iz centra room-a
                        Vector2D window = new Vector2D(camera.Location.ToPointXY(), apertureCenter);
                        // Radians become degrees and are truncated toward zero by the cast. For
                        // example, 1.5708 rad gives 90.0002 and then 90.
                        rotationAngle = (int)(Vector2D.OrtX.GetAngle(window) * 180 / Math.PI);
                        return;
                    }
                }

                // Like the camera alignment method, this leaves the angle at 0 when there is no
                // current room.
                if (room == null)
                {
                    return;
                }
                Rectangle2D bounds = room.Floor.Surface.MainRegion.Area.GetBounds();
                Point2D roomCenter = new Point2D(bounds.CenterX, bounds.CenterY);
                Vector2D roomWindow = new Vector2D(roomCenter, apertureCenter);
                double angle = Vector2D.OrtX.GetAngle(roomWindow) * 180 / Math.PI;
                rotationAngle = (int)angle;
            }
        }
        /// <summary>
        /// Sets rotation and scale only when the current sky is a partial environment and a current
        /// room exists. Otherwise both stay 0. Get.Document must not be null.
        /// </summary>
        public void AlignCurrentPartialEnvironmentToCamera(Camera camera, out int rotationAngle, out int scale)
        {
            rotationAngle = 0;
            scale = 0;
            if (Get.Document.CurrentLightingMode.Sky is PartialEnvironment)
            {
                Room room = Get.CurRoom;
                if (room != null)
                {
                    Rectangle2D bounds = room.Floor.Surface.MainRegion.Area.GetBounds();
                    Point2D roomCenter = new Point2D(bounds.CenterX, bounds.CenterY);

                    Vector3D up = default(Vector3D);
                    Vector3D direction = default(Vector3D);
                    Camera.CalculateUpForward( camera.Tilt, camera.Pan, out up, out direction);
                    // The reference vector runs from the room center toward a point far along
                    // negative X at the same Y, so the result is measured from the negative X
                    // direction.
                    Vector2D coordSystemToRight = new Vector2D(roomCenter, new Point2D(-1e6, roomCenter.Y));
                    // The camera angle in degrees plus 180, truncated by the cast. Whether the
                    // result can exceed 360 depends on the range GetAngle returns.
                    double angle = coordSystemToRight.GetAngle(new Vector2D(direction.X, direction.Y))*180/Math.PI + 180;
                    rotationAngle = (int)angle;
                    scale = 100;
                }
            }
        }

        /// <summary>
        /// Always returns a one-element sequence. It holds the found texture path for a sphere or
        /// partial environment. It holds an empty string for None, a physical sky or any other
        /// type, such as a box. It holds null when no texture is found.
        /// </summary>
        public static IEnumerable<string> GetEnvironmentImageFilePaths(Sky sky)
        {
            if (sky == Sky.None || sky is PhysicalSky)
            {
                return new string[] { string.Empty };
            }
            else if (sky is WorldSphere worldSphere)
            {
                return new string[] { (worldSphere).GetPathToTextureImageFile(GetSearchPathList(worldSphere.Name)) };
            }
            else if (sky is PartialEnvironment partialEnvironment)
            {
                return new string[] { (partialEnvironment).GetPathToTextureImageFile(GetSearchPathList(partialEnvironment.Name)) };
            }

            return new string[] { string.Empty }; 
        }

        /// <summary>
        /// Acts only on the user data World folder. The list refresh and the default-name check run
        /// even when that folder did not exist.
        /// </summary>
        public void DeleteEnvironment(string environmentName)
        {
            // Brisanje isključivo iz *userData/world* = 3dEngine okruženja koja su promenjena ili nova.
            string environmentPath = Path.Combine(GetPathToEnvironmentsInUserDataFolder(), environmentName);

            if (Directory.Exists(environmentPath))
            {
                new DeleteDirectoryOperation(environmentPath, true).Run();
                // Clearing the flag makes the next PossibleSkyNames read rescan the disk, which is
                // what FixDefaultEnvironmentNameIfChanged relies on next.
                _isInitialized = false;

                if(_keyToSkyMap.ContainsKey(environmentName))
                {
                    _keyToSkyMap.Remove(environmentName);
                }
            }

            // Refresh database da se *ne vidi* na listi nakon brisanja.
            Get.OperationManager.Execute("void MiroTo::RefreshCurrentDatabaseInBasket");

            // Ako je obrisana default-na environment, podesi default na *None*.
            FixDefaultEnvironmentNameIfChanged();
        }

        /// <summary>
        /// Reads PossibleSkyNames through the shared instance, which triggers the rescan after a
        /// delete. The default name must appear exactly as a list entry. If it does not, the
        /// default is reset to the None sky and the settings are saved.
        /// </summary>
        private static void FixDefaultEnvironmentNameIfChanged()
        {
            string defaultSkyName = Get.PritezaSettings.DefaultSkyName;
            if(!Get.Framework.SkyManager.PossibleSkyNames.Contains(defaultSkyName))
            {
                // Podesi na *None* nakon brisanja environment-a koji je bio default
                Get.PritezaSettings.DefaultSkyName = Sky.None.Name;
                Get.PritezaSettings.SaveSettings(false);
            }
        }

        /// <summary>
        /// NativeEnvironmentNames is null until Initialize has run, so calling this earlier throws.
        /// </summary>
        public bool IsNativeEnvironment(Sky environment)
        {
            if (NativeEnvironmentNames.Contains(environment.Name))
            {
                return true;
            }

            return false;
        }

        // argument environment može biti null, proveravaj:
        public static string GetPathToEnvironmentImageFile(Sky environonment, string pathToProjectFolder)
        {
            // A null argument fails both type patterns and reaches the null return, as do box and
            // physical skies.
            if (environonment is WorldSphere worldSphere)
            {
                return worldSphere.GetPathToTextureImageFile(CreateSearchPathList(worldSphere.Name, pathToProjectFolder));
            }
            else if (environonment is PartialEnvironment partialEnvironment)
            {
                return (partialEnvironment).GetPathToTextureImageFile(CreateSearchPathList(partialEnvironment.Name, pathToProjectFolder));
            }

            return null;
        }

        /// <summary>
        /// True when neither the built-in nor the user data folder holds a sphere or partial
        /// environment of that name. It does not check that the project folder actually holds one,
        /// and box folders are not considered.
        /// </summary>
        public bool IsEnvironmentAvailableOnlyAtProjectFolder(Sky sky)
        {
            string pathToWorldData = GetPathToEnvironmentInWorldFolder(sky.Name);
            if (IsEnvironmentAvailable(pathToWorldData))
            {
                return false;
            }

            string pathToUserData = GetPathToEnvironmentInUserDataEnvironmentsFolder(sky.Name);
            if (IsEnvironmentAvailable(pathToUserData))
            {
                return false;
            }

            return true;
        }

        private bool IsEnvironmentAvailable(string pathToEnviroment)
        {
            if (WorldSphere.CanBeCreated(pathToEnviroment))
            {
                return true;
            }

            if (PartialEnvironment.CanBeCreated(pathToEnviroment))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the texture of a non-native sphere or partial environment from the document's
        /// project folder into a user-data folder of the same name. An existing file of the same
        /// name is left as it is. A sky whose texture cannot be found, or of any other type, is
        /// skipped.
        /// </summary>
        public void CopyCustomEnvironmentImageToUserDataFolder(Sky environment, string documentFileName)
        {
            if (!IsNativeEnvironment(environment))
            {
                string sourceFile = GetPathToEnvironmentImageFile(environment, Path.GetDirectoryName(documentFileName));
                if (sourceFile != null)
                {
                    string pathToNewFolder = GetPathToEnvironmentInUserDataEnvironmentsFolder(environment.Name);

                    if (!Directory.Exists(pathToNewFolder))
                    {
                        Directory.CreateDirectory(pathToNewFolder);
                    }

                    string destinationFile = Path.Combine(pathToNewFolder, Path.GetFileName(sourceFile));

                    if (!File.Exists(destinationFile))
                    {
                        new CopyFileOperation(sourceFile, destinationFile, true).Run();
                    }
                }
            }
        }

        public Sky ReplaceWithNoneIfTextureNotAvailable(Sky environment, string pathToProjectFolder)
        {
            // The project entry of the search list comes from the given folder rather than the
            // open document.
            List<string> searchPathList = CreateSearchPathList(environment.Name, pathToProjectFolder);

            string textureFilePath = environment.GetPathToTextureImageFile(searchPathList);
            if (textureFilePath == null)
            {
                return Sky.None;
            }

            return environment;
        }


        /// <summary>
        /// Turns a sky name or folder path into display text. A string containing a backslash is
        /// first reduced to its file name without extension. That name is looked up in the string
        /// table. If the lookup is empty, the text is built from the last three or fewer
        /// backslash-separated parts of the original string.
        /// </summary>
        public static string GetUIName(string skyName)
        {
            string skyNameWithoutExtension = skyName;
            if (skyName.Contains("\\"))
            {
                skyNameWithoutExtension = Path.GetFileNameWithoutExtension(skyName);
            }

            switch (skyNameWithoutExtension)
            {
                case "Mountains 1":                        
                    return FrameworkStrings.GetStringByFieldNameParts("SKY", "STYLE", "Mountains1");
                case "Mountains 2":                        
                    return FrameworkStrings.GetStringByFieldNameParts("SKY", "STYLE", "Mountains2");
                case "Mountains 3":                        
                    return FrameworkStrings.GetStringByFieldNameParts("SKY", "STYLE", "Mountains3");
                default:
                {
                    string name = FrameworkStrings.GetStringByFieldNameParts("SKY", "STYLE", skyNameWithoutExtension);
                    if(string.IsNullOrWhiteSpace(name))
                    {
                        // The fallback splits the original string, not the reduced name. For
                        // example, "C:\Data\3dengine\World\MySky" gives
                        // "...\3dengine\World\MySky", and a plain "MySky" gives "...\MySky".
                        string[] parts = skyName.Split('\\');
                        string niceName = "...";
                        int len = parts.Length;
                        if (len > 2)
                        {
                            niceName += "\\" + parts[len - 3];
                        }
                        if (len > 1)
                        {
                            niceName += "\\" + parts[len - 2];
                        }
                        if (len > 0)
                        {
                            niceName += "\\" + parts[len - 1];
                        }
                        name = niceName;
                    }
                    return name;
                }
            }        
        }

        public static Bitmap ReadEnvironmentImage(string path)
        {
            Bitmap bitmap = (Bitmap) ImageUtil.DecodeVsJpeg(path, true);
            return bitmap;
        }

        /// <summary>
        /// HorizonBlur is truncated and multiplied by 4 to get the width of the blend band in rows.
        /// For example, 2.7 becomes 2 and then 8 rows.
        /// </summary>
        public static void ProcessWorldSphere(WorldSphere worldSphere, ref Bitmap worldSphereBitmap)
        {
            Process(ref worldSphereBitmap, GroundRow, worldSphere.GroundColor, ((int)worldSphere.HorizonBlur) * 4, worldSphere.Saturation,
                   worldSphere.RedBlueShift, worldSphere.DrawGround, worldSphere.Brightness);
        }

        /// <summary>
        /// The first row that is painted solid ground color when ground drawing is on. The blend
        /// band lies just above it.
        /// </summary>
        const int GroundRow = 1002;
        /// <summary>
        /// Edits the locked pixels in place, row by row. For each pixel it applies the red/blue
        /// shift, then saturation, then the ground blend, then brightness scaling by brightness/10.
        /// Bytes are read as blue, green, red, and a fourth byte in 32-bit images is left as it is.
        /// If any step throws, the error is reported and the bitmap is disposed instead of being
        /// passed on.
        /// </summary>
        private static unsafe void Process(ref Bitmap bitmap, int groundRow, System.Drawing.Color groundColor, int horizonBlurValue, float saturationValue,
                                   float redBlueShiftValue, bool drawGround, float brightness)
        {
            try
            {
                int width = bitmap.Width;
                int height = bitmap.Height;
                PixelFormat pixelFormat = bitmap.PixelFormat;
                BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, pixelFormat);

                byte groundRed = groundColor.R;
                byte groundGreen = groundColor.G;
                byte groundBlue = groundColor.B;

                int bytePerPixel = 0;
                if (pixelFormat == PixelFormat.Format24bppRgb)
                {
                    bytePerPixel = 3;
                }
                else if (pixelFormat == PixelFormat.Format32bppArgb)
                {
                    bytePerPixel = 4;
                }


                // Alpha step per blended row. For a blur of 40 this is 6.375. The band covers rows
                // 963..1001, whose weights run 0, 6, 12 … up to 38*6.375 = 242 of ground color.
                float modifierForAlpha = 255.0f / horizonBlurValue;
                int indexForModifierForAlpha = 0;
                bool firstRowPassed = false;
                for (int y = 0; y < height; y++)
                {
                    // The weight index advances once after each row in which blending took place,
                    // so every pixel of a row shares one weight.
                    if (firstRowPassed)
                    {
                        indexForModifierForAlpha++;
                        firstRowPassed = false;
                    }
                    byte* row = (byte*)bitmapData.Scan0 + (y * bitmapData.Stride);

                    for (int x = 0; x < width; x++)
                    {
                        byte blue = row[(x * bytePerPixel) + 0];
                        byte green = row[(x * bytePerPixel) + 1];
                        byte red = row[(x * bytePerPixel) + 2];
                        // Level 255 caps the result. For example, red 240 with a shift of -2
                        // becomes min(255, 240+50) = 255.
                        if (redBlueShiftValue < 0f)
                        {
                            float temp = red + (redBlueShiftValue * -HorizonFogBaseMultiplier);
                            red = (byte)Math.Min(255, temp);
                        }
                        if (redBlueShiftValue > 0f)
                        {
                            float temp = blue + (redBlueShiftValue * HorizonFogBaseMultiplier);
                            blue = (byte)Math.Min(255, temp);
                        }
                        if (!saturationValue.Equals(1f))
                        {
                            double h, s, l;
                            Convert.RGB2HSL(new Convert.RGB(System.Drawing.Color.FromArgb(255, red, green, blue)), out h, out s, out l);
                            s *= saturationValue;
                            Convert.RGB color = Convert.HSL2RGB(h, s, l);
                            red = color.R;
                            green = color.G;
                            blue = color.B;
                        }

                        if (drawGround)
                        {
                            // Both bounds are exclusive, so the band holds exactly
                            // horizonBlurValue - 1 rows above groundRow.
                            if (y > (groundRow - horizonBlurValue) && y < groundRow)
                            {
                                int tempValue = (int)(indexForModifierForAlpha * modifierForAlpha);
                                blue = Mix(blue, groundBlue, (byte)tempValue);
                                green = Mix(green, groundGreen, (byte)tempValue);
                                red = Mix(red, groundRed, (byte)tempValue);
                                firstRowPassed = true;
                            }
                            if (y >= groundRow)
                            {
                                blue = groundBlue;
                                green = groundGreen;
                                red = groundRed;
                            }
                        }

                        // A brightness of 10 keeps the value, 20 doubles it up to 255, and 5
                        // halves it. This step also acts on the ground color.
                        red = (byte)Math.Min(255, red * brightness / 10f);
                        green = (byte)Math.Min(255, green * brightness / 10f);
                        blue = (byte)Math.Min(255, blue * brightness / 10f);

                        //ObradjenImage
                        row[(x * bytePerPixel) + 0] = blue;
                        row[(x * bytePerPixel) + 1] = green;
                        row[(x * bytePerPixel) + 2] = red;
                    }
                }

                bitmap.UnlockBits(bitmapData);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("CommonClasses.SkyManager", ex);
                bitmap?.Dispose();
            }
        }

        /// <summary>
        /// Tints every row of the HDR image in parallel. Each pixel is scaled by Brightness/1000,
        /// then gets the red or blue shift, then saturation. Unlike the partial-environment HDR
        /// routine, the shift is not capped at 1 and there is no horizon cut.
        /// </summary>
        public static void ProcessHDWorldSphere(WorldSphere worldSphere, HdrImage worldSphereHDBitmap)
        {
            int width = worldSphereHDBitmap.Size.Width;
            int height = worldSphereHDBitmap.Size.Height;
            Parallel.For(0, height, y =>
            {
                for (int x = 0; x < width; x++)
                {
                    GalmeRel.Float4 pixel = worldSphereHDBitmap[x, y];
                    // For example, a pixel value of 0.5 with a Brightness of 10 becomes
                    // 0.5/1000*10 = 0.005.
                    pixel.R = (pixel.R / HDRIBrightnessDivider) * worldSphere.Brightness;
                    pixel.G = (pixel.G / HDRIBrightnessDivider) * worldSphere.Brightness;
                    pixel.B = (pixel.B / HDRIBrightnessDivider) * worldSphere.Brightness;

                    if (worldSphere.RedBlueShift < 0f)
                    {
                        pixel.R = pixel.R + (worldSphere.RedBlueShift * -HorizonFogBaseMultiplier / 255f);
                    }
                    else
                    {
                        pixel.B = pixel.B + (worldSphere.RedBlueShift * HorizonFogBaseMultiplier / 255f);
                    }

                    if (!worldSphere.Saturation.Equals(1f))
                    {
                        double h, s, l;
                        Convert.RGB2HSL(pixel, out h, out s, out l);
                        s *= worldSphere.Saturation;
                        pixel = Convert.HSL2RGB_float4(h, s, l);
                    }

                    worldSphereHDBitmap[x, y] = pixel;
                }
            });
        }

        /// <summary>
        /// The third argument is the weight of b: the result is b*w/255 + a*(255-w)/255, using
        /// integer division. For example, a=200, b=100, w=51 gives 20 + 160 = 180.
        /// </summary>
        private static byte Mix(byte a, byte b, byte partAofA)
        {
            return (byte)((b * partAofA) / 255 + (a * (255 - partAofA)) / 255);
        }

        /// <summary>
        /// Maps each non-box folder's last path segment to its display label, with the raw segment
        /// as the fallback label. When two folders share a last segment, the first one in list
        /// order wins. Reading PossibleSkyNames here can trigger a rescan.
        /// </summary>
        public static Dictionary< string, string > GetSkyNamesDictionary()
        {
            Dictionary<string, string> skyNames = new Dictionary<string, string>();
            foreach (string name in Get.Framework.SkyManager.PossibleSkyNames)
            {
                string skyLabel = Path.GetFileName(name);
                if (!Get.Framework.SkyManager.IsWorldBox(skyLabel))
                {
                    string componentFieldName = string.Empty;
                    switch (skyLabel)
                    {
                        case "Mountains 1":
                            componentFieldName = FrameworkStrings.GetStringByFieldNameParts("SKY", "STYLE", "Mountains1");
                            break;
                        case "Mountains 2":
                            componentFieldName = FrameworkStrings.GetStringByFieldNameParts("SKY", "STYLE", "Mountains2");
                            break;
                        case "Mountains 3":
                            componentFieldName = FrameworkStrings.GetStringByFieldNameParts("SKY", "STYLE", "Mountains3");
                            break;
                        default:
                            componentFieldName = FrameworkStrings.GetStringByFieldNameParts("SKY", "STYLE", skyLabel);
                            break;
                    }
                    if (string.IsNullOrWhiteSpace(componentFieldName))
                    {
                        componentFieldName = skyLabel;
                    }
                    if (skyLabel != null && !skyNames.ContainsKey(skyLabel))
                    {
                        skyNames.Add(skyLabel, componentFieldName);
                    }
                }
            }

            return skyNames;
        }

        /// <summary>
        /// Writes a 256x256 JPEG preview next to a ".jpg" or ".jpeg" file, with "_preview" inserted
        /// before the extension; for example, "Sphere.jpg" gives "Sphere_preview.jpg". Other
        /// extensions are ignored. Any failure is reported and not rethrown.
        /// </summary>
        public static void GenerateEnvironmentPreview(string path)
        {
            try
            {
                string extension = Path.GetExtension(path);
                if (string.Equals(extension, ".jpg", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(extension, ".jpeg", StringComparison.OrdinalIgnoreCase))
                {
                    using (Image originalImage = ImageUtil.DecodeVsJpeg(path, true))
                    {
                        Bitmap resizedImage = ImageUtil.ResizeImage(originalImage, new Size(256, 256), true);
                        // Replace changes every occurrence of the extension text in the path and
                        // matches case-sensitively. ImportEnvironment passes a lower-case
                        // extension, so the file name part matches.
                        string previewPath = path.Replace(extension, "_preview" + extension);
                        resizedImage.Save(previewPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("SkyManager::GenerateEnvironmentPreview", ex);
            }
        }
    }
}
