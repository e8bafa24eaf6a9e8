/*
 * Keeps object sets (sanitary, armature, accessory and kitchen electrical appliance sets) as
 * binary-serialized files in a per-brand "<brand>\Sets" layout under DrametroRootPath, with a
 * parallel tree of the same shape under its CustomSet subfolder. Loading scans those folders by
 * the category's file extension, deserializes each file and tags it custom or standard by the tree
 * it came from. Saving writes back into the tree chosen by IsCustom and, after removals, resets
 * the matching default set on ObjectSetSelector and invalidates its caches. Automatic generation
 * runs on a BackgroundWorker whose inputs sit in instance fields that are set before the run and
 * cleared on completion, so one run must finish before the next starts. Thumbnails are built by
 * compositing up to four object thumbnails, and brand short names read from a CSV file prefix
 * generated set names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace Priteza.Framework.Document.Selectors
{

    /// <summary>
    /// Used through the lazily created Instance; the constructor hooks ObjectSetSelector change
    /// events so cached object geometry is dropped whenever the current sanitary or armature set
    /// changes.
    /// </summary>
    public sealed class ObjectsetsManager
    {
        #region Fields
        /// <summary>
        /// Category file extensions, stored without the dot; they are used both as a "*.ext" search
        /// pattern and compared against Path.GetExtension results after the leading dot is
        /// stripped.
        /// </summary>
        public const string ARMATURE_SETS_EXTENSION = "armature";
        public const string SANITARY_SETS_EXTENSION = "sanitary";
        public const string ACCESSORY_SETS_EXTENSION = "accessory";
        public const string ELECTRICALAPPLIENCE_SETS_EXTENSION = "electricalAppliance";

        /// <summary>
        /// Keys built as DB name + series name + set name, concatenated with no separator; filled
        /// by the Create methods, trimmed by RemoveSet and consulted by DeleteEmptySets to spare
        /// sets created in this session. Held in memory only.
        /// </summary>
        private static readonly List<string> customSetNames = new List<string>();
        /// <summary>
        /// Created on first read of Instance and kept for the rest of the process.
        /// </summary>
        private static ObjectsetsManager instance;

        private const string CUSTOM_SET_FOLDER = "CustomSet";
        /// <summary>
        /// Every generated thumbnail uses this size; the tile layout in GenerateThumbnail derives
        /// all its offsets from it.
        /// </summary>
        private static readonly Size THUMBNAIL_SIZE = new Size(256, 256);

        /// <summary>
        /// Replaced by each CreateSetsAutomatically call and set back to null in
        /// RunWorkedCompleted.
        /// </summary>
        private BackgroundWorker createAutoSetsWorker;

        /// <summary>
        /// Input of a single-series automatic run; read on the worker thread by CreateAutoSets_Work
        /// and cleared after completion.
        /// </summary>
        private List<ISanitary> sanitaryAutoSet;
        /// <summary>
        /// Input of a per-series run: each tuple holds a series name and that series' objects.
        /// </summary>
        private List<System.Tuple<string, List<ISanitary>>> sanitaryAutoSetPerSeries;
        private string autoSetDbName;
        private string autoSetSeriesName;
        /// <summary>
        /// Optional suffix used when naming automatically generated sets.
        /// </summary>
        private string sanitaryAutoSetsName;
        /// <summary>
        /// Number of sets saved by the last automatic run; reset to zero when a run starts and
        /// incremented on the worker thread as each set is saved.
        /// </summary>
        private static int loadedSets = 0;

        /// <summary>
        /// Characters removed from short brand names so that those names can become part of set
        /// file names.
        /// </summary>
        private static char[] invalidFileNameChars = new char[] { '/', '\\', '^', '*', '?', '|', '<', '>' };
        /// <summary>
        /// Maps a brand name to its short name; stays null until ReadBrandShortNames first runs,
        /// and after that is never null again, even when the CSV file is missing.
        /// </summary>
        private static Dictionary<string, string> brandShortNamesDic = null;
        #endregion

        #region Construction
        /// <summary>
        /// The handlers are never unsubscribed, so ObjectSetSelector keeps this instance referenced
        /// for as long as it lives.
        /// </summary>
        public ObjectsetsManager()
        {
            ObjectSetSelector.Instance.SanitarySetChanged += HandleSanitarySetChanged;
            ObjectSetSelector.Instance.ArmatureSetChanged += HandleArmatureSetChanged;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Lazy singleton: the first read builds the instance, and with it the event subscriptions
        /// made in the constructor.
        /// </summary>
        public static ObjectsetsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ObjectsetsManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Legacy set location, read only by the import of old custom sets.
        /// </summary>
        public static string OldRootPath
        {
            get
            {
                return Get.PritezaSettings.PritezaDataPath + "\\Sanitary\\Sets";
            }
        }

        public static string DrametroRootPath
        {
            get
            {
                return Get.PritezaSettings.DrametroDatabasePath;
            }
        }

        /// <summary>
        /// Custom sets mirror the standard layout, i.e.
        /// "&lt;root&gt;\CustomSet\&lt;brand&gt;\Sets\&lt;name&gt;.&lt;ext&gt;".
        /// </summary>
        public static string CustomSetFolderPath
        {
            get
            {
                return DrametroRootPath + "\\" + CUSTOM_SET_FOLDER;
            }
        }

        /// <summary>
        /// When true, new sets are not flagged custom, and GenerateSetName checks name uniqueness
        /// in the standard tree instead of the custom one.
        /// </summary>
        public static bool IntegrationToolMode { get; set; } = false;
        #endregion

        #region SanitarySetsLoading
        /// <summary>
        /// Custom sets are listed first, then standard sets; each block is sorted newest first on
        /// its own, so the combined list is not sorted as a whole.
        /// </summary>
        public List<T> GetSetsForDatabase<T>(string dbShortName, SanitaryCategoryTypes category, bool allBrands) where T : ObjectSet
        {
            List<T> sets = new List<T>();
            sets.AddRange(GetSetsForDatabase<T>(CustomSetFolderPath, dbShortName, category, allBrands, true));
            sets.AddRange(GetSetsForDatabase<T>(Get.PritezaSettings.DrametroDatabasePath, dbShortName, category, allBrands, false));
            return sets;
        }

        /// <summary>
        /// Treats every subfolder of dbPath as a brand folder and loads every file with the
        /// category's extension from its Sets subfolder; when dbPath does not exist it makes sure
        /// the root folder exists and returns an empty list.
        /// </summary>
        public List<T> GetSetsForDatabase<T>(string dbPath, string dbShortName, SanitaryCategoryTypes category, bool allBrands, bool customSet)
            where T : ObjectSet
        {
            if (!Directory.Exists(dbPath))
            {
                CreateRootDirectory();
                return new List<T>();
            }

            string extension = "*." + GetExtensionFromType(category);

            List<T> sets = new List<T>();

            foreach (string brandDir in GetDirectories(dbPath))
            {
                string dirName = Path.GetFileName(brandDir);
                // Brand folder names are matched case-insensitively; with allBrands set, every
                // brand folder is read.
                if (!allBrands && string.Compare(dirName, dbShortName, true) != 0)
                {
                    continue;
                }

                string setDir = brandDir + "\\Sets";

                if (Directory.Exists(setDir))
                {
                    foreach (string setFile in Directory.GetFiles(setDir, extension))
                    {
                        // The "as T" cast drops both files that failed to load (null) and files
                        // whose deserialized type is not T, such as an ArmatureSet when T is
                        // SanitarySet.
                        T set = LoadSetFromFile(setFile) as T;
                        if (set != null)
                        {
                            // IsCustom is not taken from the file; it is set from the tree the
                            // file was found in.
                            set.IsCustom = customSet;
                            sets.Add(set);
                        }
                    }
                }
            }

            sets.Sort(new ObjectSetsSorter());
            return sets;
        }

        /// <summary>
        /// Orders sets by CreatingTime descending: a set created at 10:00 sorts before one created
        /// at 09:00, and equal times compare as 0.
        /// </summary>
        public class ObjectSetsSorter : IComparer<ObjectSet>
        {
            public int Compare(ObjectSet x, ObjectSet y)
            {
                if (x.CreatingTime == y.CreatingTime)
                    return 0;
                else
                    return y.CreatingTime.CompareTo(x.CreatingTime);
            }
        }

        /// <summary>
        /// Returns at once; the scan, file deletion and ObjectSetSelector invalidation all run on a
        /// background thread, which the process does not wait for on exit.
        /// </summary>
        public void FilterEmptySets(string dbShortName)
        {
            Thread t = new Thread(() => FilterEmptySetsPrivate(dbShortName))
            {
                IsBackground = true
            };
            t.Start();
        }

        /// <summary>
        /// Collects every file, whatever its extension, from the brand's standard and custom Sets
        /// folders. A set is empty when none of its type groups holds an object that still
        /// ExistInDatabase. Empty files are deleted, and the selector forgets the matching default
        /// and caches, as RemoveSet does.
        /// </summary>
        private void FilterEmptySetsPrivate(string dbShortName)
        {
            string drametroSetPath = DrametroRootPath + "\\" + dbShortName + "\\Sets";
            string customSetPath = CustomSetFolderPath + "\\" + dbShortName + "\\Sets";

            List<string> setFiles = new List<string>();
            if (Directory.Exists(drametroSetPath))
            {
                setFiles.AddRange(Directory.GetFiles(drametroSetPath));
            }

            if (Directory.Exists(customSetPath))
            {
                setFiles.AddRange(Directory.GetFiles(customSetPath));
            }

            foreach (string setFile in setFiles)
            {
                // Files that cannot be deserialized are skipped and left on disk.
                ObjectSet set = LoadSetFromFile(setFile);
                if (set == null)
                {
                    continue;
                }
                bool empty = true;
                // Stops scanning groups at the first group that still has a live object.
                foreach (TypeGroup group in set.TypeGroups)
                {
                    if (group.Any(c => c.ExistInDatabase()))
                    {
                        empty = false;
                    }

                    if (!empty)
                    {
                        break;
                    }
                }
                if (empty)
                {
                    try
                    {
                        File.Delete(setFile);
                        // IsDefaultSet compares DBName and Name with the current default of the
                        // same category, so a deleted file that matches the default also resets
                        // that default.
                        bool defaultSet = IsDefaultSet(set);
                        if (set is SanitarySet)
                        {
                            if (defaultSet)
                            {
                                ObjectSetSelector.Instance.DefaultSanitarySet = null;
                            }
                            ObjectSetSelector.Instance.InvalidateSanitaryDatabases();
                        }
                        else if (set is ArmatureSet)
                        {
                            if (defaultSet)
                            {
                                ObjectSetSelector.Instance.DefaultArmatureSet = null;
                            }
                            ObjectSetSelector.Instance.InvalidateArmatureDatabases();
                        }
                        else if (set is AccessorySet)
                        {
                            if (defaultSet)
                            {
                                ObjectSetSelector.Instance.DefaultAccessorySet = null;
                            }
                            ObjectSetSelector.Instance.InvalidateAccessoryDatabases();
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Removes sets in place when no type group holds an object that still exists in the
        /// database, except sets whose key is in customSetNames.
        /// </summary>
        private static void DeleteEmptySets<T>(List<T> sets) where T : ObjectSet
        {
            for (int index = 0; index < sets.Count; index++)
            {
                ObjectSet set = sets[index];
                // The key must be built the same way as in CreateNewSet and RemoveSet, or the skip
                // check never matches.
                string key = set.DBName + set.SeriesName + set.Name;
                if (customSetNames.Contains(key))
                {
                    continue;
                }

                bool empty = true;
                foreach (TypeGroup group in sets[index].TypeGroups)
                {
                    if (group.Any(c => c.ExistInDatabase()))
                    {
                        empty = false;
                    }

                    if (!empty)
                    {
                        break;
                    }
                }
                if (empty)
                {
                    sets.RemoveAt(index);
                    // Stepping the index back after RemoveAt makes the next set, which shifted
                    // into this slot, get checked; with sets [A, B] and A empty, B moves to index
                    // 0 and is checked next.
                    index--;
                }
            }
        }

        /// <summary>
        /// The standard tree wins over the custom one. With no setName, the first file carrying the
        /// category's extension is taken from the standard folder, else from the custom folder. A
        /// named set is looked up in the standard folder and then in the custom one. IsCustom
        /// reflects which branch was chosen, and null is returned when no file exists.
        /// </summary>
        public static ObjectSet GetSet(string dbName, string setName, SanitaryCategoryTypes category)
        {
            string drametroSetPath = DrametroRootPath + "\\" + dbName + "\\Sets";
            string customSetPath = CustomSetFolderPath + "\\" + dbName + "\\Sets";

            string setPath = string.Empty;
            bool custom = false;
            string extension = GetExtensionFromType(category);
            if (string.IsNullOrEmpty(setName))
            {
                setPath = GetFileInDirectory(drametroSetPath, extension);
                if (string.IsNullOrEmpty(setPath))
                {
                    custom = true;
                    setPath = GetFileInDirectory(customSetPath, extension);
                }
            }
            else
            {
                setPath = drametroSetPath + "\\" + setName + "." + extension;
                if (!File.Exists(setPath))
                {
                    custom = true;
                    setPath = customSetPath + "\\" + setName + "." + extension;
                }
            }

            if (string.IsNullOrEmpty(setPath) || !File.Exists(setPath))
            {
                return null;
            }

            ObjectSet set = LoadSetFromFile(setPath);
            if (set != null)
            {
                set.IsCustom = custom;
            }
            return set;
        }

        /// <summary>
        /// Resolves the path the same way GetSet does but loads nothing; for a named set the custom
        /// path is returned even when no file exists there, and with no name the result may be an
        /// empty string.
        /// </summary>
        public static string GetSetPath(string dbName, string setName, SanitaryCategoryTypes category)
        {
            string drametroSetPath = DrametroRootPath + "\\" + dbName + "\\Sets";
            string customSetPath = CustomSetFolderPath + "\\" + dbName + "\\Sets";

            string extension = GetExtensionFromType(category);
            if (string.IsNullOrEmpty(setName))
            {
                var setPath = GetFileInDirectory(drametroSetPath, extension);
                if (string.IsNullOrEmpty(setPath))
                {
                    setPath = GetFileInDirectory(customSetPath, extension);
                }
                return setPath;
            }
            else
            {
                var setPath = drametroSetPath + "\\" + setName + "." + extension;
                if (!File.Exists(setPath))
                {
                    setPath = customSetPath + "\\" + setName + "." + extension;
                }
                return setPath;
            }
        }

        /// <summary>
        /// Returns the first file, in Directory.GetFiles order, whose extension matches exactly and
        /// case-sensitively once the dot is stripped; returns an empty string when the folder is
        /// missing or holds no such file.
        /// </summary>
        private static string GetFileInDirectory(string directory, string extension)
        {
            if (!Directory.Exists(directory))
            {
                return String.Empty;
            }

            foreach (string file in Directory.GetFiles(directory))
            {
                if (Path.GetExtension(file).TrimStart(new char[] { '.' }) == extension)
                {
                    return file;
                }
            }

            return String.Empty;
        }
        #endregion

        #region Private
        /// <summary>
        /// Deserializes one set through DocumentSerializationBinder and records the file's base
        /// name in FileName, so later removals target that file even if the set's Name differs.
        /// Deserialization errors are reported and give null. Opening the stream sits outside the
        /// try, so a missing or locked file throws to the caller.
        /// </summary>
        public static ObjectSet LoadSetFromFile(string setFile)
        {
            StreamingContext ctx = new StreamingContext(StreamingContextStates.File);
            BinaryFormatter bf = new BinaryFormatter
            {
                Context = ctx,
                Binder = new DocumentSerializationBinder()
            };

            using (var fs = new FileStream(setFile, FileMode.Open, FileAccess.Read))
            {
                ObjectSet set = null;
                try
                {
                    set = (ObjectSet)bf.Deserialize(fs);
                    // FileName is what GetSetFilePath and RemoveSet use to find the file on disk.
                    set.FileName = Path.GetFileNameWithoutExtension(setFile);
                }
                catch (SerializationException e)
                {
                    ErrorManager.Report("ObjectsetsManager.LoadSetFromFile", "The serializationStream supports seeking, but its length is 0.", e, "", true);
                }
                catch (SecurityException)
                {
                    ErrorManager.Report("ObjectsetsManager.LoadSetFromFile", "The caller does not have the required permission.", true, true, "");
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("ObjectsetsManager.LoadSetFromFile", ex);
                }

                return set;
            }
        }
        #endregion

        #region Creating
        /// <summary>
        /// Failures are reported rather than thrown; callers check Directory.Exists afterwards when
        /// they need the folder.
        /// </summary>
        private static void CreateRootDirectory()
        {
            try
            {
                Directory.CreateDirectory(DrametroRootPath);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ObjectsetsManager.CreateRootDirectory", ex);
            }
        }

        /// <summary>
        /// Builds and saves an empty set of the given category, generating a unique name when none
        /// is given. Only the Armature, Accessory and Sanitary categories are accepted, because
        /// GetNewSet throws for any other; electrical appliance sets go through
        /// CreateNewElectricalApplianceSet instead.
        /// </summary>
        public ObjectSet CreateNewSet(SanitaryCategoryTypes category, string name, string shortDBName, string seriesName)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = GenerateSetName(shortDBName, category, String.Empty);
            }

            ObjectSet set = GetNewSet(category, shortDBName, seriesName, name);
            if (!IntegrationToolMode)
            {
                set.IsCustom = true;
            }

            // For a set with no objects, GenerateThumbnail returns null.
            set.Image = Instance.GenerateThumbnail(set, THUMBNAIL_SIZE);

            SaveSet(set);
            // Registering the key shields the new set from DeleteEmptySets even though it has no
            // objects yet.
            customSetNames.Add(shortDBName + seriesName + name);
            return set;
        }

        /// <summary>
        /// Unlike CreateNewSet, the name is used as given, so an empty name is not replaced and an
        /// existing file of the same name is overwritten by SaveSet.
        /// </summary>
        public ObjectSet CreateNewElectricalApplianceSet(string name, string shortDBName, string seriesName)
        {
            ObjectSet set = new KitchenElectricalApplianceSet(name, shortDBName, seriesName, ProductVersionInfo.GetProductVersion());
            if (!IntegrationToolMode)
            {
                set.IsCustom = true;
            }

            set.Image = Instance.GenerateThumbnail(set, THUMBNAIL_SIZE);

            SaveSet(set);
            customSetNames.Add(shortDBName + seriesName + name);
            return set;
        }

        /// <summary>
        /// Unknown categories fall back to the sanitary extension, so they are saved, loaded and
        /// named as sanitary sets.
        /// </summary>
        public static string GetExtensionFromType(SanitaryCategoryTypes setType)
        {
            switch (setType)
            {
                case SanitaryCategoryTypes.Accessory:
                    return ACCESSORY_SETS_EXTENSION;
                case SanitaryCategoryTypes.Armature:
                    return ARMATURE_SETS_EXTENSION;
                case SanitaryCategoryTypes.Sanitary:
                    return SANITARY_SETS_EXTENSION;
                case SanitaryCategoryTypes.KitchenElectricalAppliances:
                    return ELECTRICALAPPLIENCE_SETS_EXTENSION;
                default: return SANITARY_SETS_EXTENSION;
            }
        }

        /// <summary>
        /// The set type is chosen from the category; categories without a set type here throw
        /// NotImplementedException.
        /// </summary>
        private static ObjectSet GetNewSet(SanitaryCategoryTypes category, string shortDBName, string seriesName, string setName)
        {
            switch (category)
            {
                case SanitaryCategoryTypes.Armature:
                    return new ArmatureSet(setName, shortDBName, seriesName, ProductVersionInfo.GetProductVersion());
                case SanitaryCategoryTypes.Accessory:
                    return new AccessorySet(setName, shortDBName, seriesName, ProductVersionInfo.GetProductVersion());
                case SanitaryCategoryTypes.Sanitary:
                    return new SanitarySet(setName, shortDBName, seriesName, ProductVersionInfo.GetProductVersion());
                default: throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns true when the folder already exists or was created; creation errors are reported
        /// and give false instead of being thrown.
        /// </summary>
        private static bool CreateDirectoryIfNecessary(string path)
        {
            if (Directory.Exists(path))
            {
                return true;
            }
            else
            {
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("ObjectsetsManager.CreateDirectoryIfNecessary", ex);
                    return false;
                }
            }
        }
        #endregion

        #region Generating
        /// <summary>
        /// Forwarded from the worker's ProgressChanged, which BackgroundWorker raises on the
        /// synchronization context of the thread that started the run.
        /// </summary>
        public event ProgressChangedEventHandler OnCreateAutoSets_ProgressChanged = null;
        /// <summary>
        /// Forwarded on completion, before the run state is cleared; read GetNumberOfSetsCreated
        /// from this handler to get the run's count.
        /// </summary>
        public event RunWorkerCompletedEventHandler OnCreateAutoSets_WorkCompleted = null;

        /// <summary>
        /// Stores the inputs in shared fields and starts a new worker, so a second call before the
        /// completion event would overwrite the inputs of the run in progress. All objects are
        /// treated as one series named seriesName.
        /// </summary>
        public void CreateSetsAutomatically(List<ISanitary> sanitary, string dbName, string seriesName, string autoSetsName = null)
        {
            if (sanitary == null)
            {
                throw new ArgumentNullException(SANITARY_SETS_EXTENSION);
            }

            // The counter is reset here and incremented by the worker as it saves each set.
            loadedSets = 0;
            sanitaryAutoSet = sanitary;
            autoSetDbName = dbName;
            autoSetSeriesName = seriesName;
            sanitaryAutoSetsName = autoSetsName;

            createAutoSetsWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            createAutoSetsWorker.DoWork += new DoWorkEventHandler(CreateAutoSets_Work);
            createAutoSetsWorker.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
            createAutoSetsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkedCompleted);
            createAutoSetsWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Each tuple is processed as its own series, and only series that span at least two
        /// subcategories produce sets.
        /// </summary>
        public void CreateSetsAutomatically(List<Tuple<string, List<ISanitary>>> seriesObjects, string dbName)
        {
            if (seriesObjects == null)
            {
                throw new ArgumentNullException("seriesObjects");
            }

            loadedSets = 0;
            sanitaryAutoSetPerSeries = seriesObjects;
            // Clearing the single-series input leaves only the per-series fields set for this run.
            sanitaryAutoSet = null;
            autoSetDbName = dbName;

            createAutoSetsWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            createAutoSetsWorker.DoWork += new DoWorkEventHandler(CreateAutoSetsPerSeries_Work);
            createAutoSetsWorker.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
            createAutoSetsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkedCompleted);
            createAutoSetsWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Groups objects by SanitaryObjectType, splits each group into chunks of up to eight and
        /// spreads the chunks first-fit over sanitary, armature and accessory sets, creating more
        /// sets when needed. It then fills empty type groups with random picks, drops sanitary sets
        /// that have neither bath nor shower, and saves every non-empty set under a freshly
        /// generated unique name.
        /// </summary>
        private void CreateAutoSets_Work(object sender, DoWorkEventArgs e)
        {
            var subcategories = new Dictionary<SanitaryObjectType, SanitaryCollection>();

            int repeats = 0;
            // The brand name comes from the first object only and is used as the name prefix when
            // no short name is known for the database.
            string brandName = sanitaryAutoSet.Count > 0 ? sanitaryAutoSet[0].BrandName : string.Empty;

            foreach (ISanitary objectInfo in sanitaryAutoSet)
            {
                SanitaryObjectType objectType = objectInfo.GetObjectType();
                // Objects with an Unknown subcategory are left out of every set.
                if (objectType.SubCategory.Type != SanitarySubCategoryTypes.Unknown)
                {
                    if (subcategories.ContainsKey(objectType))
                    {
                        subcategories[objectType].Add(objectInfo);
                    }
                    else
                        subcategories.Add(objectType, new SanitaryCollection { objectInfo });

                    // Progress counts only grouped objects; with 50 objects the 10th grouped one
                    // reports 10 * 100 / 50 = 20, and skipped Unknown objects leave the final
                    // value below 100.
                    createAutoSetsWorker.ReportProgress(++repeats * 100 / sanitaryAutoSet.Count);
                }
            }

            // A type with 19 objects becomes chunks of 8, 8 and 3.
            var divideSets = DivideIntoSanitaryCollections(subcategories);
            var allObjectSets = new List<ObjectSet>();

            // These names only seed the three base sets; every set is renamed with a newly
            // generated name just before it is saved.
            string sanitarySetName = GenerateSetName(autoSetDbName, SanitaryCategoryTypes.Sanitary, sanitaryAutoSetsName, brandName);
            string armatureSetName = GenerateSetName(autoSetDbName, SanitaryCategoryTypes.Armature, sanitaryAutoSetsName, brandName);
            string accessorySetName = GenerateSetName(autoSetDbName, SanitaryCategoryTypes.Accessory, sanitaryAutoSetsName, brandName);

            // The order of allObjectSets (sanitary, armature, accessory, then any sets added
            // later) decides which set a chunk lands in.
            SanitarySet vsset = new SanitarySet(sanitarySetName, autoSetDbName, autoSetSeriesName, ProductVersionInfo.GetProductVersion());
            allObjectSets.Add(vsset);

            ArmatureSet armatureSet = new ArmatureSet(armatureSetName, autoSetDbName, autoSetSeriesName, ProductVersionInfo.GetProductVersion());
            allObjectSets.Add(armatureSet);

            AccessorySet accessorySet = new AccessorySet(accessorySetName, autoSetDbName, autoSetSeriesName, ProductVersionInfo.GetProductVersion());
            allObjectSets.Add(accessorySet);

            foreach (var kvp in divideSets)
            {
                // AdjustCategories may move an object to another category or subcategory, for
                // example bath armatures into the sanitary set.
                var categories = AdjustCategories(kvp.Key, vsset, armatureSet, accessorySet);
                var category = categories.Item1;
                var subcategory = categories.Item2;

                foreach (var divideSet in kvp.Value)
                {
                    bool added = false;

                    // Objects bound for the sanitary category are dropped when the sanitary set
                    // does not support their type.
                    if (vsset.Category == category && !vsset.SupportsObjectType(kvp.Key))
                    {
                        continue;
                    }

                    // First-fit: a chunk goes into the first set of its category whose group for
                    // that subcategory is still empty, so each set takes at most one chunk per
                    // subcategory. With 20 washbasins (chunks 8, 8, 4) the base sanitary set takes
                    // the first chunk and two new sanitary sets are created for the other two.
                    foreach (ObjectSet s in allObjectSets)
                    {
                        if (s.Category == category)
                        {
                            var typeGroup = s.GetTypeGroup(subcategory);
                            if (typeGroup != null && typeGroup.Count <= 0)
                            {
                                typeGroup.AddRange(divideSet);
                                added = true;
                                break;
                            }
                        }
                    }

                    // Any category other than sanitary or accessory gets an ArmatureSet.
                    if (!added)
                    {
                        // GenerateSetName also creates the brand folder; this interim name is
                        // replaced before saving.
                        string setName = GenerateSetName(autoSetDbName, category, sanitaryAutoSetsName);

                        ObjectSet set;
                        if (category == SanitaryCategoryTypes.Sanitary)
                        {
                            set = new SanitarySet(setName, autoSetDbName, autoSetSeriesName, ProductVersionInfo.GetProductVersion());
                        }
                        else if (category == SanitaryCategoryTypes.Accessory)
                        {
                            set = new AccessorySet(setName, autoSetDbName, autoSetSeriesName, ProductVersionInfo.GetProductVersion());
                        }
                        else
                        {
                            set = new ArmatureSet(setName, autoSetDbName, autoSetSeriesName, ProductVersionInfo.GetProductVersion());
                        }

                        var typeGroup = set.GetTypeGroup(subcategory);
                        // A new set is kept only if it actually took the chunk; otherwise the
                        // chunk goes into no set.
                        if (typeGroup != null && set.SupportsObjectType(kvp.Key))
                        {
                            typeGroup.AddRange(divideSet);
                            allObjectSets.Add(set);
                        }
                    }
                }
            }

            // Must run after distribution, so that only groups still empty receive a random object
            // from the grouped input.
            FillEmptyItems(allObjectSets, subcategories);

            // Iterating backwards keeps RemoveAt from shifting sets that have not been checked
            // yet.
            for (int i = allObjectSets.Count - 1; i >= 0; i--)
            {
                SanitarySet sanitarySet = allObjectSets[i] as SanitarySet;
                if (sanitarySet != null && sanitarySet.GetObjectsOfType(SanitarySubCategoryTypes.Bath).Count <= 0 && sanitarySet.GetObjectsOfType(SanitarySubCategoryTypes.Shower).Count == 0)
                {
                    allObjectSets.RemoveAt(i);
                }
            }

            // Names are generated one by one inside this loop, after the previous set was saved,
            // so the file-existence check in GenerateSetName sees the earlier files and adds
            // increasing counters to sets of the same category.
            foreach (ObjectSet set in allObjectSets)
            {
                if (set.GetObjectsNumber() > 0)
                {
                    set.Image = GenerateThumbnail(set, THUMBNAIL_SIZE);
                    string name = GenerateSetName(autoSetDbName, set.Category, sanitaryAutoSetsName, brandName);
                    set.SetName(name);
                    // Sets from this run are always flagged custom and saved in the custom tree,
                    // regardless of IntegrationToolMode.
                    set.IsCustom = true;
                    SaveSet(set);
                    ++loadedSets;
                }
            }
        }

        /// <summary>
        /// Deletes the brand's whole custom Sets folder recursively; errors are reported, not
        /// thrown, and customSetNames is left unchanged.
        /// </summary>
        public static void RemoveCustomSets(string brandID)
        {
            string path = CustomSetFolderPath + "\\" + brandID + "\\Sets";
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ObjectsetsManager::RemoveCustomSets", ex.Message, true, true, "");
            }
        }

        /// <summary>
        /// Builds, for each series, one sanitary, one armature and one accessory set that share the
        /// series name. Whole type groups go into the matching set, with no chunking. A set is
        /// saved only if at least three of its type groups end up non-empty.
        /// </summary>
        private void CreateAutoSetsPerSeries_Work(object sender, DoWorkEventArgs e)
        {
            var allSeries = new List<Tuple<string, Dictionary<SanitaryObjectType, List<ISanitary>>>>();

            int repeats = 0;
            foreach (Tuple<string, List<ISanitary>> series in sanitaryAutoSetPerSeries)
            {
                var supportedSubcategories = new List<SanitarySubCategoryTypes>();
                var subcategories = new Dictionary<SanitaryObjectType, List<ISanitary>>();
                foreach (ISanitary objectInfo in series.Item2)
                {
                    SanitaryObjectType objectType = objectInfo.GetObjectType();
                    SanitarySubCategoryTypes subCategoryType = objectType.SubCategory.Type;
                    if (subCategoryType != SanitarySubCategoryTypes.Unknown)
                    {
                        if (subcategories.ContainsKey(objectType))
                        {
                            subcategories[objectType].Add(objectInfo);
                        }
                        else
                        {
                            subcategories.Add(objectType, new SanitaryCollection { objectInfo });
                            // A subcategory is recorded only when a new object type key is added,
                            // which is enough because every object of a type shares that type's
                            // subcategory.
                            if (!supportedSubcategories.Contains(subCategoryType))
                            {
                                supportedSubcategories.Add(subCategoryType);
                            }
                        }
                    }
                }

                // A series spanning a single subcategory, for example washbasins only, is skipped;
                // progress counts kept series only, so it may end below 100.
                if (supportedSubcategories.Count >= 2)
                {
                    allSeries.Add(new Tuple<string, Dictionary<SanitaryObjectType, List<ISanitary>>>(series.Item1, subcategories));
                    createAutoSetsWorker.ReportProgress(++repeats * 100 / sanitaryAutoSetPerSeries.Count);
                }
            }

            var allObjectSets = new List<ObjectSet>();
            string brandName = string.Empty;
            // The brand name is taken from the first non-empty type group of the first kept series
            // and is reused for every series.
            if (allSeries.Count > 0)
            {
                foreach (var kvp in allSeries[0].Item2)
                {
                    if (kvp.Value.Count != 0)
                    {
                        brandName = kvp.Value[0].BrandName;
                        break;
                    }
                }
            }

            foreach (Tuple<string, Dictionary<SanitaryObjectType, List<ISanitary>>> series in allSeries)
            {
                // Using the series name as suffix keeps the names of different series apart;
                // GenerateSetName still adds a counter when a file with that name already exists.
                string sanitarySetName = GenerateSetName(autoSetDbName, SanitaryCategoryTypes.Sanitary, series.Item1, brandName);
                string armatureSetName = GenerateSetName(autoSetDbName, SanitaryCategoryTypes.Armature, series.Item1, brandName);
                string accessorySetName = GenerateSetName(autoSetDbName, SanitaryCategoryTypes.Accessory, series.Item1, brandName);

                SanitarySet vsset = new SanitarySet(sanitarySetName, autoSetDbName, series.Item1, ProductVersionInfo.GetProductVersion());

                ArmatureSet armatureSet = new ArmatureSet(armatureSetName, autoSetDbName, series.Item1, ProductVersionInfo.GetProductVersion());

                AccessorySet accessorySet = new AccessorySet(accessorySetName, autoSetDbName, series.Item1, ProductVersionInfo.GetProductVersion());

                var objectSets = new List<ObjectSet>();

                foreach (var kvp in series.Item2)
                {
                    var subCategory = kvp.Key;
                    Tuple<SanitaryCategoryTypes, SanitarySubCategoryTypes> categoryTypes = AdjustCategories(subCategory, vsset, armatureSet, accessorySet);

                    SanitaryCategoryTypes category = categoryTypes.Item1;
                    SanitarySubCategoryTypes subcategory = categoryTypes.Item2;

                    // As in the single-series run, objects bound for the sanitary category are
                    // skipped when the sanitary set does not support their type.
                    if (vsset.Category == category && !vsset.SupportsObjectType(subCategory))
                    {
                        continue;
                    }

                    // The sanitary set is the fallback target for any category that is neither
                    // armature nor accessory.
                    ObjectSet set = vsset;
                    if (category == armatureSet.Category)
                    {
                        set = armatureSet;
                    }
                    else if (category == accessorySet.Category)
                    {
                        set = accessorySet;
                    }

                    TypeGroup group = set.GetTypeGroup(subcategory);
                    if (group != null)
                    {
                        group.AddRange(kvp.Value);
                        // objectSets lists each of the three sets at most once, even though many
                        // types feed into it.
                        if (objectSets.Contains(set) == false)
                        {
                            objectSets.Add(set);
                        }
                    }
                }

                // A set with groups such as washbasin and toilet but nothing else has 2 used
                // groups and is dropped; at least 3 are required. The loop runs backwards so
                // removals do not skip sets.
                for (int i = objectSets.Count - 1; i >= 0; i--)
                {
                    int numberOfUsedTypeGroups = 0;
                    foreach (TypeGroup typeGroup in objectSets[i].TypeGroups)
                    {
                        if (typeGroup.Count != 0)
                        {
                            ++numberOfUsedTypeGroups;
                        }
                    }

                    if (numberOfUsedTypeGroups < 3)
                    {
                        objectSets.RemoveAt(i);
                    }
                }
                allObjectSets.AddRange(objectSets);
            }

            // Unlike the single-series run, this run follows IntegrationToolMode when flagging
            // sets custom.
            bool custom = !IntegrationToolMode;
            foreach (ObjectSet objectSet in allObjectSets)
            {
                objectSet.Image = GenerateThumbnail(objectSet, THUMBNAIL_SIZE);
                objectSet.IsCustom = custom;
                SaveSet(objectSet);
                ++loadedSets;
            }
        }

        /// <summary>
        /// Returns the category and subcategory an object should be filed under: simple accessories
        /// and sanitary armatures move to the accessory and armature sets, bath and sink armatures
        /// and electronic faucets move to the sanitary category, and PossibleAccessoryForBath
        /// becomes BathAccessory. Whenever the target set does not support the object type, the
        /// original pair is returned unchanged.
        /// </summary>
        private Tuple<SanitaryCategoryTypes, SanitarySubCategoryTypes> AdjustCategories(SanitaryObjectType objectType,
            SanitarySet sanitarySet, ArmatureSet armatureSet, AccessorySet accessorySet)
        {
            SanitaryCategoryTypes categoryType = objectType.SubCategory.Category.Type;
            SanitarySubCategoryTypes subCategoryType = objectType.SubCategory.Type;

            //if it's an accessory thats been placed as a sanitary terminal, move it to accesory set
            if (subCategoryType == SanitarySubCategoryTypes.SimpleAccessory)
            {
                // Simple accessories not supported by the accessory set keep their original
                // category.
                if (accessorySet.SupportsObjectType(objectType))
                    categoryType = SanitaryCategoryTypes.Accessory;
            }
            //if the object is an armature
            else if (subCategoryType == SanitarySubCategoryTypes.SanitaryArmature)
            {
                if (!armatureSet.SupportsObjectType(objectType))
                    return new Tuple<SanitaryCategoryTypes, SanitarySubCategoryTypes>(categoryType, subCategoryType);

                categoryType = SanitaryCategoryTypes.Armature;
            }
            else if (subCategoryType == SanitarySubCategoryTypes.BathArmature || subCategoryType == SanitarySubCategoryTypes.SinkArmature)
            {
                //if there is not a sanitary set with the subcategory don't convert the armature to sanitary
                if (!sanitarySet.SupportsObjectType(objectType))
                    return new Tuple<SanitaryCategoryTypes, SanitarySubCategoryTypes>(categoryType, subCategoryType);

                //return the available subcategories for sanitary converted objects
                List<SanitarySubCategoryTypes> subCategoryTypes = SanitarySet.GetCoveredCategories(objectType);
                // When no covered subcategory is returned, the armature subcategory is kept while
                // the category still changes to Sanitary.
                if (subCategoryTypes.Count > 0)
                {
                    subCategoryType = subCategoryTypes[0];
                }
                categoryType = SanitaryCategoryTypes.Sanitary;
            }
            else if (subCategoryType == SanitarySubCategoryTypes.ElectronicFaucet)
            {
                //if there is not a sanitary set with the subcategory don't convert the armature to sanitary
                if (!sanitarySet.SupportsObjectType(objectType))
                    return new Tuple<SanitaryCategoryTypes, SanitarySubCategoryTypes>(categoryType, subCategoryType);


                categoryType = SanitaryCategoryTypes.Sanitary;
            }
            else if (subCategoryType == SanitarySubCategoryTypes.PossibleAccessoryForBath)
            {
                // Only the subcategory changes here; the category stays whatever the object type
                // carries.
                subCategoryType = SanitarySubCategoryTypes.BathAccessory;
            }

            return new Tuple<SanitaryCategoryTypes, SanitarySubCategoryTypes>(categoryType, subCategoryType);
        }

        /// <summary>
        /// Counts the sets saved by the most recent automatic run; while a run is in progress it is
        /// only a partial count.
        /// </summary>
        public static int GetNumberOfSetsCreated()
        {
            return loadedSets;
        }

        /// <summary>
        /// For every empty type group, takes the first object type in dictionary order that has the
        /// group's subcategory and that the set supports, and adds a random object of that type.
        /// The same object instance can end up in several sets.
        /// </summary>
        private static void FillEmptyItems(IEnumerable<ObjectSet> objectSets, Dictionary<SanitaryObjectType, SanitaryCollection> allObjectInfos)
        {
            // The seed comes from the current tick count truncated to int, so separate calls give
            // different picks.
            Random random = new Random((int)DateTime.Now.Ticks);
            foreach (ObjectSet objectSet in objectSets)
            {
                foreach (TypeGroup typeGroup in objectSet.TypeGroups)
                {
                    if (typeGroup.Count > 0)
                    {
                        continue;
                    }

                    var subcategory = typeGroup.Type;
                    // FirstOrDefault yields null when no grouped type matches, and the group then
                    // stays empty.
                    SanitaryObjectType type = allObjectInfos.Where(c => c.Key.SubCategory.Type == subcategory && objectSet.SupportsObjectType(c.Key)).Select(a => a.Key).FirstOrDefault();

                    if (type != null && type.SubCategory.Type != SanitarySubCategoryTypes.Unknown)
                    {
                        var arr = allObjectInfos[type];
                        if (arr.Count != 0)
                        {
                            int randIndex = random.Next(arr.Count);
                            typeGroup.Add(arr[randIndex]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits each type's objects, in their original order, into chunks of at most eight; every
        /// chunk is full except possibly the last, so 16 objects give two chunks of 8 with no empty
        /// trailing chunk.
        /// </summary>
        private static Dictionary<SanitaryObjectType, List<SanitaryCollection>> DivideIntoSanitaryCollections(Dictionary<SanitaryObjectType, SanitaryCollection> objectTypes)
        {
            var divideSets = new Dictionary<SanitaryObjectType, List<SanitaryCollection>>();

            foreach (var value in objectTypes)
            {
                var set = new List<SanitaryCollection>();
                var objInfoArray = new SanitaryCollection();

                foreach (ISanitary sanitaryInfo in value.Value)
                {
                    objInfoArray.Add(sanitaryInfo);

                    if (objInfoArray.Count >= 8)
                    {
                        set.Add(objInfoArray);
                        objInfoArray = new SanitaryCollection();
                    }
                }

                if (objInfoArray.Count > 0)
                {
                    set.Add(objInfoArray);
                }

                divideSets.Add(value.Key, set);
            }
            return divideSets;
        }

        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnCreateAutoSets_ProgressChanged != null)
            {
                OnCreateAutoSets_ProgressChanged(sender, e);
            }
        }

        /// <summary>
        /// Raises the completion event first, then unhooks the worker and clears every run input,
        /// so the next CreateSetsAutomatically starts from clean state. The DoWork handler to
        /// remove is chosen by whether the per-series input was set for this run.
        /// </summary>
        private void RunWorkedCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (OnCreateAutoSets_WorkCompleted != null)
            {
                OnCreateAutoSets_WorkCompleted(sender, e);
            }

            if (sanitaryAutoSetPerSeries != null)
            {
                createAutoSetsWorker.DoWork -= CreateAutoSetsPerSeries_Work;
            }
            else
            {
                createAutoSetsWorker.DoWork -= CreateAutoSets_Work;
            }
            createAutoSetsWorker.ProgressChanged -= ProgressChanged;
            createAutoSetsWorker.RunWorkerCompleted -= RunWorkedCompleted;
            sanitaryAutoSet = null;
            sanitaryAutoSetPerSeries = null;
            autoSetDbName = null;
            autoSetSeriesName = null;
            sanitaryAutoSetsName = null;
            createAutoSetsWorker = null;
        }

        /// <summary>
        /// Builds "&lt;prefix&gt; &lt;suffix&gt;", where the prefix is the short name from the
        /// brand CSV when dbShortName is listed there and otherwise the given prefix. Without a
        /// suffix the category's base name stands in, and any counter goes in front. It makes sure
        /// the target folder exists and adds a counter until no "&lt;name&gt;.&lt;ext&gt;" file
        /// exists in that folder's Sets subfolder. Returns an empty string when a folder cannot be
        /// created.
        /// </summary>
        private static string GenerateSetName(string dbShortName, SanitaryCategoryTypes setType, string suffix, string prefix = null)
        {
            string extension = GetExtensionFromType(setType);
            string setName = suffix;

            // A CSV short name overrides any prefix passed in.
            if (ShortName_list.ContainsKey(dbShortName))
            {
                prefix = ShortName_list[dbShortName];
            }

            if (!string.IsNullOrEmpty(prefix))
            {
                setName = prefix + " " + setName;
            }

            bool suffixNotDefined = string.IsNullOrEmpty(suffix);
            if (suffixNotDefined)
            {
                if (setType == SanitaryCategoryTypes.Sanitary)
                {
                    setName = prefix + " " + FrameworkStrings.AUTO_SETS_SANITARY_BASE_NAME;
                }
                else if (setType == SanitaryCategoryTypes.Armature)
                {
                    setName = prefix + " " + FrameworkStrings.AUTO_SETS_ARMATURE_BASE_NAME;
                }
                else if (setType == SanitaryCategoryTypes.Accessory)
                {
                    setName = prefix + " " + FrameworkStrings.AUTO_SETS_ACCESSORY_BASE_NAME;
                }
                else
                {
                    setName = prefix + FrameworkStrings.AUTO_SETS_SANITARY_BASE_NAME;
                }
            }

            string path = DrametroRootPath + "\\" + dbShortName;

            // Outside integration mode the uniqueness check runs against the custom tree, where
            // SaveSet puts custom sets.
            if (!IntegrationToolMode)
            {
                if (!CreateDirectoryIfNecessary(CustomSetFolderPath))
                {
                    return string.Empty;
                }
                path = CustomSetFolderPath + "\\" + dbShortName;
            }
            if (!CreateDirectoryIfNecessary(path))
            {
                return string.Empty;
            }

            string filePath = setName + "." + extension;
            filePath = path + "\\Sets\\" + filePath;

            // Example with a suffix: when "Brand Auto.sanitary" exists and "Brand Auto 1.sanitary"
            // does not, the loop checks counter 1, stops with counter at 2, and the decrement
            // gives "Brand Auto 1". Without a suffix the counter goes in front, as in "1 Brand
            // Sanitary".
            int counter = 1;
            while (File.Exists(filePath))
            {
                string fileName = (suffixNotDefined ? (counter + " " + setName) : (setName + " " + counter)) + "." + extension;
                filePath = path + "\\Sets\\" + fileName;
                ++counter;
            }

            // The loop leaves counter one past the last value it tried, and 0 after the decrement
            // means the first candidate was free.
            --counter;
            if (counter != 0)
            {
                if (!suffixNotDefined)
                {
                    return setName + " " + counter;
                }
                else
                {
                    return counter + " " + setName;
                }
            }

            return setName;
        }
        #endregion

        #region Images
        /// <summary>
        /// Generates the thumbnail on demand and saves the set file as a side effect; when
        /// generation yields null, each later call generates and saves again.
        /// </summary>
        public Image GetSetThumbnail(ObjectSet objectSet)
        {
            if (objectSet == null)
            {
                return null;
            }

            if (objectSet.Image == null)
            {
                UpdateSetThumbnail(objectSet);
            }

            return objectSet.Image;
        }

        /// <summary>
        /// Regenerates the thumbnail from the set's current objects and writes the set file at
        /// once.
        /// </summary>
        public void UpdateSetThumbnail(ObjectSet objectSet)
        {
            objectSet.Image = Instance.GenerateThumbnail(objectSet, THUMBNAIL_SIZE);
            SaveSet(objectSet);
        }

        /// <summary>
        /// Composes up to four object thumbnails into a bitmap of the requested size; returns null
        /// when the set has no thumbnail names. If decoding or drawing throws, the bitmap is
        /// returned as drawn up to that point.
        /// </summary>
        public Image GenerateThumbnail(ObjectSet set, Size size)
        {
            if (set == null)
            {
                throw new ArgumentNullException("set");
            }

            if (size.IsEmpty)
            {
                throw new ArgumentException("Size of the thumbnail is not specified", "size");
            }

            // This list can hold more than four names, which is why the layout switch clamps the
            // count to 4.
            var thumbnailNames = CollectSetThumbnailNames(set);

            if (thumbnailNames.Count == 0)
            {
                return null;
            }

            Bitmap newImg = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);

            try
            {
                using (Graphics g = Graphics.FromImage(newImg))
                {
                    g.InterpolationMode = InterpolationMode.Bilinear;

                    string fileName1 = thumbnailNames[0];
                    // Missing slots reuse the previous name, so all four decode calls get a path
                    // even when fewer images are drawn.
                    string fileName2 = thumbnailNames.Count >= 2 ? thumbnailNames[1] : fileName1;
                    string fileName3 = thumbnailNames.Count >= 3 ? thumbnailNames[2] : fileName2;
                    string fileName4 = thumbnailNames.Count >= 4 ? thumbnailNames[3] : fileName3;

                    using (Image img1 = ImageUtil.DecodeVsJpeg(fileName1, true))
                    using (Image img2 = ImageUtil.DecodeVsJpeg(fileName2, true))
                    using (Image img3 = ImageUtil.DecodeVsJpeg(fileName3, true))
                    using (Image img4 = ImageUtil.DecodeVsJpeg(fileName4, true))
                    {
                        Size imgSize = new Size();
                        // For 256x256 each tile is (int)(256 / 1.8) = 142 pixels square;
                        // sourceBorder is (int)(256 * 0.04) = 10, destBorderDouble is (int)(256 *
                        // 0.133) = 34, halfNewWidth is 128 and newWidthFourth is 64.
                        double factor = 1.8;
                        imgSize.Width = (int)(size.Width / factor);
                        imgSize.Height = (int)(size.Height / factor);

                        double sourceBorderFactor = 0.04;
                        int longestSize = size.Width > size.Height ? size.Width : size.Height;
                        int sourceBorder = (int)(longestSize * sourceBorderFactor);

                        double destBorderFactor = 0.133;
                        int destBorderDouble = (int)(longestSize * destBorderFactor);
                        int halfNewWidth = longestSize / 2;
                        int newWidthFourth = longestSize / 4;

                        // One image is drawn at (0, 34); two sit side by side at x = 0 and x =
                        // 128; three add a centred tile at (64, 128); four form a 2x2 grid from
                        // (0, 0) to (128, 128). Tiles are 142 wide, so neighbours overlap by 14
                        // pixels.
                        switch (thumbnailNames.Count > 4 ? 4 : thumbnailNames.Count)
                        {
                            case 1:
                                g.Clear(Color.Transparent);
                                // The source rectangle starts sourceBorder pixels in from the
                                // image's top-left corner.
                                g.DrawImage(img1, new Rectangle(new Point(0, destBorderDouble), imgSize), new Rectangle(new Point(sourceBorder, sourceBorder), img1.Size), GraphicsUnit.Pixel);
                                break;

                            case 2:
                                g.Clear(Color.Transparent);
                                g.DrawImage(img1, new Rectangle(new Point(0, destBorderDouble), imgSize), new Rectangle(new Point(sourceBorder, sourceBorder), img1.Size), GraphicsUnit.Pixel);
                                g.DrawImage(img2, new Rectangle(new Point(halfNewWidth, destBorderDouble), imgSize), new Rectangle(new Point(sourceBorder, sourceBorder), img2.Size), GraphicsUnit.Pixel);
                                break;

                            case 3:
                                g.Clear(Color.Transparent);
                                g.DrawImage(img1, new Rectangle(new Point(0, destBorderDouble), imgSize), new Rectangle(new Point(sourceBorder, sourceBorder), img1.Size), GraphicsUnit.Pixel);
                                g.DrawImage(img2, new Rectangle(new Point(halfNewWidth, destBorderDouble), imgSize), new Rectangle(new Point(sourceBorder, sourceBorder), img2.Size), GraphicsUnit.Pixel);
                                g.DrawImage(img3, new Rectangle(new Point(newWidthFourth, halfNewWidth), imgSize), new Rectangle(new Point(sourceBorder, sourceBorder), img3.Size), GraphicsUnit.Pixel);
                                break;

                            case 4:
                                g.Clear(Color.Transparent);
                                g.DrawImage(img1, new Rectangle(new Point(0, 0), imgSize), new Rectangle(new Point(sourceBorder, sourceBorder), img1.Size), GraphicsUnit.Pixel);
                                g.DrawImage(img2, new Rectangle(new Point(halfNewWidth, 0), imgSize), new Rectangle(new Point(sourceBorder, sourceBorder), img2.Size), GraphicsUnit.Pixel);
                                g.DrawImage(img3, new Rectangle(new Point(0, halfNewWidth), imgSize), new Rectangle(new Point(sourceBorder, sourceBorder), img3.Size), GraphicsUnit.Pixel);
                                g.DrawImage(img4, new Rectangle(new Point(halfNewWidth, halfNewWidth), imgSize), new Rectangle(new Point(sourceBorder, sourceBorder), img4.Size), GraphicsUnit.Pixel);
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return newImg;
        }

        /// <summary>
        /// Draws the second image and then the first on top, both anchored at the origin, on a
        /// canvas as large as the wider width and the taller height of the two.
        /// </summary>
        private static Bitmap Merge(Image firstImage, Image secondImage)
        {
            if (firstImage == null)
            {
                throw new ArgumentNullException("firstImage");
            }

            if (secondImage == null)
            {
                throw new ArgumentNullException("secondImage");
            }

            var width = firstImage.Width > secondImage.Width ? firstImage.Width : secondImage.Width;
            var height = firstImage.Height > secondImage.Height ? firstImage.Height : secondImage.Height;
            //create a bitmap to hold the combined image
            var finalImage = new Bitmap(width, height, PixelFormat.Format32bppArgb);

            //get a graphics object from the image so we can draw on it
            using (var g = Graphics.FromImage(finalImage))
            {
                //draw the background
                g.DrawImage(secondImage, new Rectangle(new Point(0, 0), secondImage.Size), new Rectangle(new Point(), secondImage.Size), GraphicsUnit.Pixel);
                g.DrawImage(firstImage, new Rectangle(new Point(0, 0), firstImage.Size), new Rectangle(new Point(0, 0), firstImage.Size), GraphicsUnit.Pixel);
            }

            return finalImage;
        }

        /// <summary>
        /// Picks thumbnail file names round-robin, one per subcategory per round, so the thumbnail
        /// shows several kinds of objects. Rounds stop once four names are collected or every list
        /// is empty, and a round is always finished, so the result can exceed four. Example: three
        /// groups with two names each give 3 names after round one and 6 after round two.
        /// </summary>
        private static List<string> CollectSetThumbnailNames(ObjectSet set)
        {
            List<string> resImageList = new List<string>();

            var allNames = new Dictionary<SanitarySubCategoryTypes, List<string>>();

            foreach (TypeGroup typeGroup in set.TypeGroups)
            {
                if (typeGroup.Count == 0)
                {
                    continue;
                }

                // Groups of the same subcategory type share one list.
                if (!allNames.ContainsKey(typeGroup.Type))
                {
                    allNames.Add(typeGroup.Type, new List<string>());
                }

                foreach (ISanitary obj in typeGroup)
                {
                    // Objects not yet initialized load their data here, which can be slow for
                    // large sets.
                    if (!obj.IsInitialized())
                    {
                        obj.LoadRequiredData();
                    }
                    allNames[typeGroup.Type].Add(obj.ThumbnailFileName);
                }
            }

            bool hasName;
            do
            {
                hasName = false;
                foreach (List<string> namesList in allNames.Values)
                {
                    if (namesList.Count > 0)
                    {
                        // Blank names are consumed but not collected, so they never fill a slot.
                        if (!string.IsNullOrWhiteSpace(namesList[0]))
                        {
                            resImageList.Add(namesList[0]);
                        }
                        namesList.RemoveAt(0);
                    }

                    // hasName stays true while any list still has names for another round.
                    if (namesList.Count > 0)
                    {
                        hasName = true;
                    }
                }
            }
            while (resImageList.Count < 4 && hasName != false);
            return resImageList;
        }
        #endregion

        #region Saving
        /// <summary>
        /// Makes sure the root exists, fills in a missing thumbnail, stamps the current product
        /// version and writes the file to the custom or standard tree according to IsCustom. The
        /// file is always named after Name and replaces any existing file of that name. FileName is
        /// updated to match. Returns false when a folder cannot be created or serialization fails;
        /// other I/O errors from opening the stream are not caught here.
        /// </summary>
        public Boolean SaveSet(ObjectSet set)
        {
            if (set == null)
            {
                throw new ArgumentNullException("set");
            }

            if (!Directory.Exists(DrametroRootPath))
            {
                CreateRootDirectory();
                if (!Directory.Exists(DrametroRootPath))
                {
                    return false;
                }
            }

            if (set.Image == null)
            {
                // Still null when the set has no thumbnail sources.
                set.Image = GenerateThumbnail(set, THUMBNAIL_SIZE);
            }

            set.SetPritezaVersion(ProductVersionInfo.GetProductVersion());

            string setSaveName = set.Name + "." + GetExtensionFromType(set.Category);
            string containerFolder = DrametroRootPath + "\\" + set.DBName + "\\Sets";
            if (set.IsCustom)
            {
                if (!CreateDirectoryIfNecessary(CustomSetFolderPath))
                {
                    return false;
                }

                //custom folder
                var customDir = CustomSetFolderPath + "\\" + set.DBName;
                if (!CreateDirectoryIfNecessary(customDir))
                {
                    return false;
                }

                containerFolder = CustomSetFolderPath + "\\" + set.DBName + "\\Sets";
            }
            if (!CreateDirectoryIfNecessary(containerFolder))
            {
                return false;
            }

            var setSaveFullName = containerFolder + "\\" + setSaveName;
            // After a save FileName matches Name, which GetSetFilePath relies on for later
            // removals.
            set.FileName = Path.GetFileNameWithoutExtension(setSaveFullName);

            StreamingContext ctx = new StreamingContext(StreamingContextStates.File);
            BinaryFormatter bf = new BinaryFormatter
            {
                Context = ctx
            };

            using (var fs = new FileStream(setSaveFullName, FileMode.Create))
            {
                try
                {
                    bf.Serialize(fs, set);
                }
                catch (SerializationException e)
                {
                    ErrorManager.Report("ObjectsetsManager.CreateNewSet", "The serializationStream supports seeking, but its length is 0.", e, "", true);
                    return false;
                }
                catch (SecurityException e)
                {
                    ErrorManager.Report("ObjectsetsManager.CreateNewSet", "The caller does not have the required permission.", e, "", true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Prefers FileName over Name because a loaded file's name may differ from the set's Name;
        /// the IsCustom flag picks the tree.
        /// </summary>
        private string GetSetFilePath(ObjectSet objectSet)
        {
            string setFullName = (string.IsNullOrEmpty(objectSet.FileName) ? objectSet.Name : objectSet.FileName) + "." + GetExtensionFromType(objectSet.Category);

            if (objectSet.IsCustom)
            {
                return Path.Combine(CustomSetFolderPath, objectSet.DBName, "Sets", setFullName);
            }
            else
            {
                return Path.Combine(DrametroRootPath, objectSet.DBName, "Sets", setFullName);
            }
        }

        /// <summary>
        /// Deletes the set's file, drops its key from customSetNames and, for sanitary, armature
        /// and accessory sets, clears the selector's default when this set was the default, then
        /// invalidates that category's caches. Returns false when the file is missing or cannot be
        /// deleted, and in that case the selector is left untouched.
        /// </summary>
        public Boolean RemoveSet(ObjectSet set)
        {
            string setSaveName = string.IsNullOrEmpty(set.FileName) ? set.Name : set.FileName;

            string filePath = GetSetFilePath(set);

            if (!File.Exists(filePath))
            {
                return false;
            }

            // The key uses FileName when set, so it matches the CreateNewSet key only when the
            // file was named after the set.
            string key = set.DBName + set.SeriesName + setSaveName;
            if (customSetNames.Contains(key))
            {
                customSetNames.Remove(key);
            }

            try
            {
                File.Delete(filePath);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ObjectsetsManager.RemoveSet", "Cannot delete the set.", ex, "", true);
                return false;
            }

            // The default is checked after deletion; IsDefaultSet compares only DBName and Name,
            // not the file.
            bool defaultSet = IsDefaultSet(set);
            if (set is SanitarySet)
            {
                if (defaultSet)
                {
                    ObjectSetSelector.Instance.DefaultSanitarySet = null;
                }
                ObjectSetSelector.Instance.InvalidateSanitaryDatabases();
            }
            else if (set is ArmatureSet)
            {
                if (defaultSet)
                {
                    ObjectSetSelector.Instance.DefaultArmatureSet = null;
                }
                ObjectSetSelector.Instance.InvalidateArmatureDatabases();
            }
            else if (set is AccessorySet)
            {
                if (defaultSet)
                {
                    ObjectSetSelector.Instance.DefaultAccessorySet = null;
                }
                ObjectSetSelector.Instance.InvalidateAccessoryDatabases();
            }

            return true;
        }

        /// <summary>
        /// Shows a message box when the new name collides, so it must run on the UI thread. The
        /// default status is captured before RemoveSet, because removal clears the selector's
        /// default. The set is then saved under its new name and restored as default if it was one
        /// before.
        /// </summary>
        public void RenameSet(ObjectSet objectSet, string setName)
        {
            if (SetExistsWithName(objectSet, setName))
            {
                if (PritezaMessageBox.Show(FrameworkStrings.OVERWRITE_EXISTING_SET, PritezaMessageBoxTypes.Question, false, null) != DialogResult.Yes)
                {
                    return;
                }
            }

            var isDefaultSet = IsDefaultSet(objectSet);
            RemoveSet(objectSet);

            objectSet.Rename(setName);
            objectSet.FileName = Path.GetFileNameWithoutExtension(setName);
            SaveSet(objectSet);

            if (isDefaultSet)
            {
                SetObjectSetAsDefault(objectSet);
            }
        }

        /// <summary>
        /// Matches by DBName and Name rather than by reference, so a freshly loaded copy of the
        /// default set also counts; null input, no default, or a category without defaults gives
        /// false.
        /// </summary>
        public Boolean IsDefaultSet(ObjectSet objectSet)
        {
            if (objectSet == null)
            {
                return false;
            }

            ObjectSet defaultSet = GetDafaultSetByCategory(objectSet.Category);

            if (defaultSet == null)
            {
                return false;
            }

            return objectSet.DBName == defaultSet.DBName && objectSet.Name == defaultSet.Name;
        }

        /// <summary>
        /// Only armature, accessory and sanitary categories have defaults; any other category gives
        /// null.
        /// </summary>
        public ObjectSet GetDafaultSetByCategory(SanitaryCategoryTypes categoryType)
        {
            switch (categoryType)
            {
                case SanitaryCategoryTypes.Armature:
                    return ObjectSetSelector.Instance.DefaultArmatureSet;
                case SanitaryCategoryTypes.Accessory:
                    return ObjectSetSelector.Instance.DefaultAccessorySet;
                case SanitaryCategoryTypes.Sanitary:
                    return ObjectSetSelector.Instance.DefaultSanitarySet;
            }

            return null;
        }

        /// <summary>
        /// Throws for categories without a default slot; when the runtime type does not match the
        /// category, the "as" cast stores null as the default.
        /// </summary>
        public void SetObjectSetAsDefault(ObjectSet objectSet)
        {
            if (objectSet == null)
            {
                return;
            }

            var setType = objectSet.Category;

            //set default sets
            switch (setType)
            {
                case SanitaryCategoryTypes.Armature:
                    ObjectSetSelector.Instance.DefaultArmatureSet = objectSet as ArmatureSet;
                    break;

                case SanitaryCategoryTypes.Accessory:
                    ObjectSetSelector.Instance.DefaultAccessorySet = objectSet as AccessorySet;
                    break;

                case SanitaryCategoryTypes.Sanitary:
                    ObjectSetSelector.Instance.DefaultSanitarySet = objectSet as SanitarySet;
                    break;

                default:
                    throw new NotImplementedException("Unknown object set");
            }
            return;
        }

        /// <summary>
        /// Checks only the tree that matches the set's IsCustom flag, using the same file naming as
        /// SaveSet.
        /// </summary>
        private static Boolean SetExistsWithName(ObjectSet set, string name)
        {
            string setFile = name + "." + GetExtensionFromType(set.Category);
            string path = DrametroRootPath + "\\" + set.DBName + "\\Sets";
            if (set.IsCustom)
            {
                path = CustomSetFolderPath + "\\" + set.DBName + "\\Sets";
            }

            return File.Exists(path + "\\" + setFile);
        }
        #endregion

        #region Instantiating
        /// <summary>
        /// Persists the change at once by rewriting the set file.
        /// </summary>
        public void RemoveObject(ObjectSet objectSet, ISanitary sanitary)
        {
            objectSet.RemoveObject(sanitary);
            SaveSet(objectSet);
        }
        #endregion

        #region BrandShortNames
        /// <summary>
        /// Reads the CSV on first access only.
        /// </summary>
        private static Dictionary<string, string> ShortName_list
        {
            get
            {
                if (brandShortNamesDic == null)
                {
                    ReadBrandShortNames();
                }
                return brandShortNamesDic;
            }
        }

        /// <summary>
        /// Reads ShortName_list.csv from the root: column 0 is the brand ID, column 1 the brand
        /// name and column 2 the short name. The delimiter is guessed from the header, and the
        /// brand name becomes the dictionary key with the first occurrence winning. The dictionary
        /// is reset before reading, so a missing file leaves it empty, and an empty file makes the
        /// header split throw, which is reported.
        /// </summary>
        public static void ReadBrandShortNames()
        {
            string csvFile = System.IO.Path.Combine(DrametroRootPath, "ShortName_list.csv");
            brandShortNamesDic = new Dictionary<string, string>();
            if (!File.Exists(csvFile))
                return;

            int BrandIDColumnIndex = 0;
            int BrandNameColumnIndex = 1;
            int ShortBrandNameColumnIndex = 2;
            char delimeter = ';';
            FileStream fileStream = null;
            StreamReader streamReader = null;
            try
            {
                streamReader = new StreamReader(csvFile, System.Text.Encoding.Default, true);
                string csvHeadLine = streamReader.ReadLine();
                string[] headerValues = csvHeadLine.Split(delimeter);
                string[] possibleCsvItemSplit1 = csvHeadLine.Split('\t');
                string[] possibleCsvItemSplit2 = csvHeadLine.Split(',');

                // The delimiter that splits the header into more fields wins, with tab checked
                // before comma; for a header "ID,Name,Short", ';' and tab give 1 field each and
                // ',' gives 3, so ',' is used.
                if (possibleCsvItemSplit1.Length > headerValues.Length)
                {
                    delimeter = '\t';
                }
                else if (possibleCsvItemSplit2.Length > headerValues.Length)
                {
                    delimeter = ',';
                }

                string csvItemLine = streamReader.ReadLine();
                while (csvItemLine != null)
                {
                    //split the csv item line
                    string[] itemValues = null;
                    itemValues = csvItemLine.Split(delimeter);

                    string brandID = string.Empty;
                    string brandName = string.Empty;
                    string brandShortName = string.Empty;
                    //if there are enough columns to parse and the col index is valid get the brand id
                    if (itemValues.Length > BrandIDColumnIndex && BrandIDColumnIndex != -1)
                    {
                        brandID = itemValues[BrandIDColumnIndex];
                    }
                    if (itemValues.Length > BrandNameColumnIndex && BrandNameColumnIndex != -1)
                    {
                        brandName = itemValues[BrandNameColumnIndex];
                        // Keeps only the text after the last '>', trimmed, so "Group > Brand"
                        // becomes "Brand"; names without '>' are not trimmed.
                        int index = brandName.LastIndexOf('>');
                        if (index >= 0)
                        {
                            brandName = brandName.Remove(0, index + 1);
                            brandName = brandName.Trim();
                        }
                    }
                    if (itemValues.Length > ShortBrandNameColumnIndex &&
                        ShortBrandNameColumnIndex != -1)
                    {
                        brandShortName = itemValues[ShortBrandNameColumnIndex];
                        // Removes every character in invalidFileNameChars, since the short name
                        // becomes part of set file names.
                        if (brandShortName.IndexOfAny(invalidFileNameChars) != -1)
                        {
                            foreach (char c in invalidFileNameChars)
                            {
                                brandShortName = brandShortName.Replace(c.ToString(System.Globalization.CultureInfo.InvariantCulture), "");
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(brandName) && !brandShortNamesDic.ContainsKey(brandName))
                    {
                        brandShortNamesDic.Add(brandName, brandShortName);
                    }

                    // read next line
                    csvItemLine = streamReader.ReadLine();
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("SanitaryPriceListExporter::LoadDataFromCsvFile", ex.Message, true, true, "");
            }
            finally
            {
                if (streamReader != null)
                    streamReader.Close();
                if (fileStream != null)
                    fileStream.Close();
            }
        }
        #endregion

        #region DatabaseLoading
        /// <summary>
        /// Returns the names of brand folders that hold at least one set file with the given
        /// extension, standard tree first and custom tree after, each name listed once.
        /// </summary>
        public List<string> LoadDatabasesList(string extension)
        {
            List<string> databases = new List<string>();
            if (!Directory.Exists(DrametroRootPath))
            {
                return databases;
            }
            var drametroDatabaseFolders = GetDirectories(DrametroRootPath);
            LoadDatabasesFromFolders(extension, databases, drametroDatabaseFolders);

            if (!Directory.Exists(CustomSetFolderPath))
            {
                return databases;
            }

            var customDatabaseFolders = GetDirectories(CustomSetFolderPath);
            LoadDatabasesFromFolders(extension, databases, customDatabaseFolders);
            return databases;
        }

        private static void LoadDatabasesFromFolders(string extension, List<string> databases, IEnumerable<string> databaseFolders)
        {
            if (databaseFolders == null)
            {
                return;
            }

            IList<string> licensedBrands = SaniDBManager.Instance.OriginalDrametroIDs;
            foreach (var db in databaseFolders)
            {
                // A folder entry that appears in OriginalDrametroIDs is skipped.
                if (licensedBrands.Contains(db))
                {
                    continue;
                }

                string folder = db + "\\Sets";

                if (Directory.Exists(folder))
                {
                    var setFiles = GetFiles(folder);
                    if (setFiles != null)
                    {
                        foreach (string setFile in setFiles)
                        {
                            // The extension comparison here ignores case, unlike
                            // GetFileInDirectory.
                            string ext = Path.GetExtension(setFile);
                            if (!string.IsNullOrEmpty(ext) && ext.Length > 0)
                                ext = ext.Remove(0, 1);
                            if (string.Compare(ext, extension, true) == 0)
                            {
                                string dir = Path.GetFileName(db);
                                // Whether already listed or just added, one matching file settles
                                // this folder, so the loop stops.
                                if (databases.Contains(dir))
                                {
                                    break;
                                }

                                databases.Add(dir);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null on the listed errors; the result is returned unmaterialized, unlike
        /// GetFiles, so errors raised only while it is being enumerated are not caught in this
        /// method.
        /// </summary>
        private static IEnumerable<string> GetDirectories(string path)
        {
            try
            {
                return Directory.EnumerateDirectories(path);
            }
            catch (DirectoryNotFoundException e)
            {
                ErrorManager.Report("ObjectsetsManager::GetDirectories", "path is invalid, such as referring to an unmapped drive.", e, "", true);
            }
            catch (IOException e)
            {
                ErrorManager.Report("ObjectsetsManager::GetDirectories", "path is a file name.", e, "", true);
            }
            catch (SecurityException e)
            {
                ErrorManager.Report("ObjectsetsManager::GetDirectories", "The caller does not have the required permission.", e, "", true);
            }
            catch (UnauthorizedAccessException e)
            {
                ErrorManager.Report("ObjectsetsManager::GetDirectories", "The caller does not have the required permission.", e, "", true);
            }
            return null;
        }

        private static IEnumerable<string> GetFiles(string folder)
        {
            try
            {
                // ToList forces the enumeration inside the try, so enumeration errors are reported
                // here and give null.
                var files = Directory.EnumerateFiles(folder);
                return files.ToList();
            }
            catch (DirectoryNotFoundException e)
            {
                ErrorManager.Report("ObjectsetsManager::GetFiles", "path is invalid, such as referring to an unmapped drive.", e, "", true);
            }
            catch (IOException e)
            {
                ErrorManager.Report("ObjectsetsManager::GetFiles", "path is a file name.", e, "", true);
            }
            catch (SecurityException e)
            {
                ErrorManager.Report("ObjectsetsManager::GetFiles", "The caller does not have the required permission.", e, "", true);
            }
            catch (UnauthorizedAccessException e)
            {
                ErrorManager.Report("ObjectsetsManager::GetFiles", "The caller does not have the required permission.", e, "", true);
            }
            return null;
        }
        #endregion

        #region Import
        /// <summary>
        /// For each subfolder of the legacy root, loads every file, drops sets whose name already
        /// exists in their target tree, converts the rest to the current database format and saves
        /// them. The legacy tree is deleted only if every folder was processed; any exception
        /// reports the error and leaves the old files in place.
        /// </summary>
        public void ImportOldCustomSets()
        {
            try
            {
                if (!Directory.Exists(OldRootPath))
                {
                    return;
                }

                foreach (var dir in Directory.EnumerateDirectories(OldRootPath))
                {
                    var customSetFolders = Directory.EnumerateFiles(dir).ToList().Select(LoadSetFromFile).Where(set => set != null).ToList();

                    // Stepping the index back after RemoveAt makes the set that moved into this
                    // slot get checked too.
                    for (int i = 0; i < customSetFolders.Count; ++i)
                    {
                        if (SetExistsWithName(customSetFolders[i], customSetFolders[i].Name))
                        {
                            customSetFolders.RemoveAt(i);
                            i--;
                        }
                    }

                    CommonClasses.Sets.SaniSetConverter.ConvertSetsToSaniDBFormat(customSetFolders);
                    foreach (ObjectSet customSet in customSetFolders)
                    {
                        SaveSet(customSet);
                    }
                }
                DeleteOldFolders();
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ObjectSetManager::ImportCustomSets", ex);
            }
        }

        /// <summary>
        /// Deletes the legacy tree recursively; failures are ignored, and the folder then remains
        /// for a later import.
        /// </summary>
        private static void DeleteOldFolders()
        {
            if (!Directory.Exists(OldRootPath))
            {
                return;
            }

            try
            {
                Directory.Delete(OldRootPath, true);
            }
            catch (Exception) { }
        }
        #endregion

        #region SanitarySets
        /// <summary>
        /// Removes objects that no longer exist in the database, then gives each empty group an
        /// object from the default sanitary set, cloned, or from the default armature set, shared.
        /// ElectronicFaucet groups receive a default object even when they already hold items.
        /// BathAccessory groups get a default BathAccessory and a default PossibleAccessoryForBath
        /// when the set has neither.
        /// </summary>
        public void FillWithDefaultIfNecessary(ObjectSet objectSet)
        {
            if (objectSet == null)
            {
                return;
            }

            var defaultSanitary = DefaultSanitary;
            var defaultArmature = DefaultArmature;

            foreach (var typeGroup in objectSet.TypeGroups)
            {
                RemoveDeletedObjects(typeGroup);

                if (typeGroup.Count == 0 || typeGroup.Type == SanitarySubCategoryTypes.ElectronicFaucet)
                {
                    var element = GetDefaultObject(typeGroup.Type, defaultSanitary, defaultArmature);
                    if (element != null)
                    {
                        typeGroup.Add(element);
                    }
                }
                else if (typeGroup.Type == SanitarySubCategoryTypes.BathAccessory)
                {
                    if (objectSet.GetObjectOfType(SanitarySubCategoryTypes.BathAccessory) == null)
                    {
                        var element = GetDefaultObject(SanitarySubCategoryTypes.BathAccessory, defaultSanitary, defaultArmature);
                        if (element != null)
                        {
                            typeGroup.Add(element);
                        }
                    }

                    if (objectSet.GetObjectOfType(SanitarySubCategoryTypes.PossibleAccessoryForBath) == null)
                    {
                        var element = GetDefaultObject(SanitarySubCategoryTypes.PossibleAccessoryForBath, defaultSanitary, defaultArmature);
                        if (element != null)
                        {
                            typeGroup.Add(element);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty groups receive the default armature set's object of the same type; that instance
        /// is shared, not copied.
        /// </summary>
        public void FillDefaultArmatureIfNecessary(ArmatureSet objectSet)
        {
            if (objectSet == null)
            {
                return;
            }

            var customDefaultArmature = DefaultArmature;

            foreach (var typeGroup in objectSet.TypeGroups)
            {
                RemoveDeletedObjects(typeGroup);

                if (typeGroup.Count == 0 && customDefaultArmature != null)
                {
                    var element = customDefaultArmature.GetObjectOfType(typeGroup.Type);
                    if (element != null)
                    {
                        typeGroup.Add(element);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as for armatures, with the default accessory set as the source.
        /// </summary>
        public void FillDefaultAccessoriesIfNecessary(ObjectSet objectSet)
        {
            if (objectSet == null)
            {
                return;
            }

            var customDefaultAccessory = ObjectSetSelector.Instance.DefaultAccessorySet;

            foreach (var typeGroup in objectSet.TypeGroups)
            {
                RemoveDeletedObjects(typeGroup);

                if (typeGroup.Count == 0 && customDefaultAccessory != null)
                {
                    var element = customDefaultAccessory.GetObjectOfType(typeGroup.Type);
                    if (element != null)
                    {
                        typeGroup.Add(element);
                    }
                }
            }
        }

        /// <summary>
        /// Collects first and removes afterwards, because removing items while enumerating the
        /// group would break the enumeration.
        /// </summary>
        private static void RemoveDeletedObjects(TypeGroup typeGroup)
        {
            var objectsForDeleting = new List<ISanitary>();
            foreach (var obj in typeGroup)
            {
                if (!obj.ExistInDatabase())
                {
                    objectsForDeleting.Add(obj);
                }
            }
            foreach (var obj in objectsForDeleting)
            {
                typeGroup.Remove(obj);
            }
        }

        /// <summary>
        /// The default sanitary set takes priority and its object is cloned, so later edits do not
        /// touch the default set; an object from the default armature set is returned without
        /// copying.
        /// </summary>
        private ISanitary GetDefaultObject(SanitarySubCategoryTypes subcategory, SanitarySet defaultSanitary, ArmatureSet defaultArmature)
        {
            if (defaultSanitary != null)
            {
                var obj = defaultSanitary.GetObjectOfType(subcategory);
                if (obj != null)
                {
                    return ((ICloneable)obj).Clone() as ISanitary;
                }
            }

            if (defaultArmature != null)
            {
                var obj = defaultArmature.GetObjectOfType(subcategory);
                if (obj != null)
                {
                    return obj;
                }
            }

            return null;
        }
        private SanitarySet DefaultSanitary
        {
            get
            {
                return ObjectSetSelector.Instance.DefaultSanitarySet;
            }
        }

        private ArmatureSet DefaultArmature
        {
            get
            {
                return ObjectSetSelector.Instance.DefaultArmatureSet;
            }
        }

        /// <summary>
        /// The changed set itself is not used; caches are cleared across all of the selector's
        /// sanitary sets.
        /// </summary>
        private void HandleSanitarySetChanged(SanitarySet sanitarySet)
        {
            ClearObjectCache(ObjectSetSelector.Instance.SanitarySets);
        }

        private void HandleArmatureSetChanged(ArmatureSet armatureSet)
        {
            ClearObjectCache(ObjectSetSelector.Instance.ArmatureSets);
        }

        /// <summary>
        /// Does nothing when no room is open. Otherwise, for each object in the given sets that has
        /// cached static geometry and still exists in the database, it drops the cache unless some
        /// room object refers to the same object ID. The cost grows with set objects times room
        /// objects.
        /// </summary>
        private void ClearObjectCache(IEnumerable<ObjectSet> sets)
        {
            var room = Get.CurRoom;
            if (room != null)
            {
                TimeProfiler.Start("Clearing cache of sanitary sets' objects");
                int nClearedObject = 0;

                RoomObjectCollection ros = room.RoomObjects;
                foreach (ObjectSet objectSet in sets)
                {
                    foreach (var obj in objectSet.GetAllObjects())
                    {
                        if (obj.GetCachedSataticGeometry() != null && obj.ExistInDatabase())
                        {
                            bool sanitaryUsed = false;
                            foreach (RoomObject ro in ros)
                            {
                                if (ro.SanitaryObject != null)
                                {
                                    sanitaryUsed = ro.SanitaryObject.EqualsObjectID(obj);
                                    if (sanitaryUsed)
                                    {
                                        break;
                                    }
                                }
                            }

                            if (!sanitaryUsed)
                            {
                                obj.ClearCachedGeometry();
                                nClearedObject++;
                            }
                        }
                    }
                }

                TimeProfiler.End();
            }
        }
        #endregion
    }
}
