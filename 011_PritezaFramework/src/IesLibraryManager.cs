/*
 * Keeps one shared catalogue of IES light distribution maps, read from two folders under the
 * configured IES path, and a preview image for each map. The map list and the preview list run in
 * parallel: entry i of one belongs to entry i of the other, so every insertion has to touch both
 * at the same index. The public getters load lazily, reading the custom folder first and then the
 * default folder whenever the map list is empty. The class also splits a map into its part at or
 * below 90 degrees vertical and a mirrored part at or above 90 degrees. It adds user maps by
 * saving them to the custom folder and then raising an event.
 */
namespace Priteza.Framework
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Drawing;
    using System.Linq;
    using Priteza.Datamodel.Architect.Lights;

    /// <summary>
    /// Definies the <see cref="IesLibraryManager" />.
    /// </summary>
    public class IesLibraryManager
    {
        const string CustomIesPreviewFileName = "CustomIES.png";
        const string CustomIesName = "Custom IES";
        const string IesName = "IES";
        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        static IesLibraryManager instance;
        readonly List<IesLightMap> maps;
        /// <summary>
        /// A preview can be null when its image could not be read, but it still takes a slot so the
        /// indices stay aligned with maps.
        /// </summary>
        readonly List<Image> previews;

        /// <summary>
        /// Gets the Instance.
        /// </summary>
        public static IesLibraryManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new IesLibraryManager();
                return instance;
            }
        }

        string iesExtension = ".ies";
        string pngExtension = ".png";

        /// <summary>
        /// Prevents a default instance of the <see cref="IesLibraryManager"/> class from being created.
        /// </summary>
        IesLibraryManager()
        {
            maps = new List<IesLightMap>();
            previews = new List<Image>();
        }

        /// <summary>
        /// Folder for bundled maps; each .ies file can have a .png with the same base name next to
        /// it as its preview.
        /// </summary>
        private string DefaultIesFolder => Path.Combine(Get.PritezaSettings.IesFilesPath, "Priteza");

        /// <summary>
        /// Folder for user maps; they all share the single preview CustomIES.png stored here, and
        /// AddCustomMap saves new maps here.
        /// </summary>
        private string CustomIesFolder => Path.Combine(Get.PritezaSettings.IesFilesPath, "Custom");

        /// <summary>
        /// The AddCustomIes.
        /// </summary>
        public event EventHandler AddCustomIes;

        /// <summary>
        /// The GetIesMaps.
        /// </summary>
        /// <returns>The <see cref="List{IesLightMap}"/>.</returns>
        public List<IesLightMap> GetIesMaps()
        {
            // The check is for an empty list, so when neither folder yields a map, the folders are
            // scanned again on every call.
            if (!maps.Any())
                LoadMaps();
            return maps;
        }

        /// <summary>
        /// The GetIesPreview.
        /// </summary>
        /// <param name="map">The map<see cref="IesLightMap?"/>.</param>
        /// <returns>The <see cref="Image"/>.</returns>
        public Image GetIesPreview(IesLightMap map)
        {
            if (!maps.Any())
                LoadMaps();
            // A map that is not found gives null. A map that is found can also give null when its
            // preview failed to load.
            var index = maps.IndexOf(map);
            return index == -1 ? null : previews[index];
        }

        /// <summary>
        /// The GetIesByUniqueId.
        /// </summary>
        /// <param name="uniqueId">The uniqueId<see cref="string"/>.</param>
        /// <returns>The <see cref="IesLightMap"/>.</returns>
        public IesLightMap GetIesByUniqueId(string uniqueId)
        {
            if (!maps.Any())
                LoadMaps();
            // Linear scan; the first map with an equal UniqueId wins, and null comes back when
            // none matches.
            foreach (var map in maps)
            {
                if (map.UniqueId == uniqueId)
                    return map;
            }
            return null;
        }

        /// <summary>
        /// The LoadMaps.
        /// </summary>
        void LoadMaps()
        {
            // Custom maps are loaded first so they lead the list, in line with AddCustomMap, which
            // inserts new ones at the front.
            LoadCustomMaps();
            LoadDefaultMaps();
        }

        /// <summary>
        /// The LoadCustomMaps.
        /// </summary>
        void LoadCustomMaps()
        {
            var files = GetCustomIesFiles();
            foreach (var file in files)
            {
                var map = IesFileParser.ReadIesFile(file.FullName);
                if (map == null)
                    continue;
                // The number is the file's position in the sorted list plus one, so a file that
                // fails to parse leaves a gap: if the second of three fails, the names are Custom
                // IES 1 and Custom IES 3.
                map.Name = string.Format("{0} {1}", "Custom IES", files.IndexOf(file) + 1);
                maps.Add(map);
                // Every custom map gets its own load of the same shared preview image.
                var preview = LoadPreview(CustomIesFolder, CustomIesPreviewFileName);
                previews.Add(preview);
            }
        }

        /// <summary>
        /// The LoadDefaultMaps.
        /// </summary>
        void LoadDefaultMaps()
        {
            var files = GetDefaultIesFiles();
            foreach (var file in files)
            {
                var map = IesFileParser.ReadIesFile(file.FullName);
                if (map == null)
                    continue;
                map.Name = string.Format("{0} {1}", IesName, files.IndexOf(file) + 1);
                maps.Add(map);
                // The preview path keeps the .ies file's directory and base name and swaps in
                // .png, so a.ies looks for a.png.
                var preview = LoadPreview(file.DirectoryName, file.Name);
                previews.Add(preview);
            }
        }

        /// <summary>
        /// The LoadPreview.
        /// </summary>
        /// <param name="directory">The directory<see cref="string"/>.</param>
        /// <param name="fileName">The fileName<see cref="string"/>.</param>
        /// <returns>The <see cref="Image"/>.</returns>
        Image LoadPreview(string directory, string fileName)
        {
            var previewPath = Path.Combine(directory, Path.GetFileNameWithoutExtension(fileName) + pngExtension);
            try
            {
                // Any failure, such as a missing file or an unreadable image, returns null instead
                // of stopping the load.
                return Image.FromFile(previewPath);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The GetDefaultIesFiles.
        /// </summary>
        /// <returns>The <see cref="List{FileInfo}"/>.</returns>
        List<FileInfo> GetDefaultIesFiles()
        {
            try
            {
                // A missing or unreadable folder is caught below and treated as having no files.
                return GetIesFiles(new DirectoryInfo(DefaultIesFolder));
            }
            catch
            {
                return new List<FileInfo>();
            }
        }

        /// <summary>
        /// The GetCustomIesFiles.
        /// </summary>
        /// <returns>The <see cref="List{FileInfo}"/>.</returns>
        List<FileInfo> GetCustomIesFiles()
        {
            try
            {
                return GetIesFiles(new DirectoryInfo(CustomIesFolder));
            }
            catch
            {
                return new List<FileInfo>();
            }
        }

        /// <summary>
        /// The GetIesFiles.
        /// </summary>
        /// <param name="directory">The directory<see cref="DirectoryInfo"/>.</param>
        /// <returns>The <see cref="List{FileInfo}"/>.</returns>
        List<FileInfo> GetIesFiles(DirectoryInfo directory)
        {
            var files = directory.GetFiles("*" + iesExtension).ToList();
            // Sorting fixes the order that the numbered names in the load methods depend on.
            files.Sort(new FileNameComparer());
            return files;
        }

        /// <summary>
        /// The GetIesUnder90Degree.
        /// </summary>
        /// <param name="map">The map<see cref="IesLightMap?"/>.</param>
        /// <returns>The <see cref="IesLightMap"/>.</returns>
        public IesLightMap GetIesUnder90Degree(IesLightMap map)
        {
            var result = map.Copy();
            // Counts the entries at or below 90 degrees and divides by the columns to get the
            // rows. For example, vertical angles 0, 45, 90, 135, 180 with 4 horizontal angles give
            // 12 entries, so 3 rows. The first dimension is vertical and the loop keeps the
            // leading rows, so it relies on rows being in ascending vertical order.
            var count = (uint)map.AngleCandelas.Cast<AngleCandela>().Where(angle => angle.verticalAngle <= 90).Count() / map.HorizontalAnglesCount;
            var under90Array = new AngleCandela[count, map.HorizontalAnglesCount];
            for (var i = 0; i < count; i++)
                for (var j = 0; j < map.HorizontalAnglesCount; j++)
                    under90Array[i, j] = map.AngleCandelas[i, j];
            result.AngleCandelas = under90Array;
            result.VerticalAnglesCount = count;
            result.HorizontalAnglesCount = map.HorizontalAnglesCount;
            return result;
        }

        /// <summary>
        /// The GetIesOver90Degree.
        /// </summary>
        /// <param name="map">The map<see cref="IesLightMap?"/>.</param>
        /// <returns>The <see cref="IesLightMap"/>.</returns>
        public IesLightMap GetIesOver90Degree(IesLightMap map)
        {
            var result = map.Copy();
            // Here count is the number of entries, not rows; the number of rows is count divided
            // by HorizontalAnglesCount.
            var count = (uint)map.AngleCandelas.Cast<AngleCandela>().Where(angle => angle.verticalAngle >= 90).Count();
            var over90Array = new AngleCandela[count / map.HorizontalAnglesCount, map.HorizontalAnglesCount];
            // Array.Copy treats both 2D arrays as flat row-major sequences, so this takes the last
            // count entries, which are the trailing rows at or above 90 degrees.
            Array.Copy(map.AngleCandelas, map.AngleCandelas.Length - count, over90Array, 0, count);
            for (var i = 0; i < count / map.HorizontalAnglesCount; i++)
                for (var j = 0; j < map.HorizontalAnglesCount; j++)
                    over90Array[i, j].verticalAngle = 180 - over90Array[i, j].verticalAngle;
            var over90ArrayReverse = new AngleCandela[count / map.HorizontalAnglesCount, map.HorizontalAnglesCount];
            // A snapshot is needed because the next loop overwrites over90Array while it reads.
            Array.Copy(over90Array, over90ArrayReverse, over90Array.Length);
            for (var i = 0; i < count / map.HorizontalAnglesCount; i++)
                for (var j = 0; j < map.HorizontalAnglesCount; j++)
                    over90Array[count / map.HorizontalAnglesCount - i - 1, map.HorizontalAnglesCount - j - 1] = over90ArrayReverse[i, j];
            result.AngleCandelas = over90Array;
            result.VerticalAnglesCount = count / map.HorizontalAnglesCount;
            result.HorizontalAnglesCount = map.HorizontalAnglesCount;
            return result;
        }

        /// <summary>
        /// The GeIesFromFile.
        /// </summary>
        /// <param name="path">The path<see cref="string"/>.</param>
        /// <returns>The <see cref="IesLightMap"/>.</returns>
        public IesLightMap GeIesFromFile(string path) => IesFileParser.ReadIesFile(path);

        /// <summary>
        /// The AddCustomMap.
        /// </summary>
        /// <param name="map">The map<see cref="IesLightMap?"/>.</param>
        public void AddCustomMap(IesLightMap map)
        {
            // The name is computed before SaveToFile writes the new file, so it counts only the
            // files already there. With two .ies files present, the map becomes Custom IES 3 with
            // the id custom_Custom IES 3.
            map.Name = GetNextCustomName();
            map.SetUniqueId("custom_" + map.Name);
            // Loading has to happen here, before the inserts. Inserting into an empty list first
            // would make the lazy check see a non-empty list and skip reading the folders.
            var list = GetIesMaps();
            // The preview and the map both go in at index 0 to keep the two lists aligned.
            previews.Insert(0, LoadPreview(CustomIesFolder, CustomIesPreviewFileName));
            list.Insert(0, map);
            IesFileParser.SaveToFile(map, CustomIesFolder);
            // Raised with null event data once the map is in the list and saved.
            AddCustomIes?.Invoke(this, null);
        }

        /// <summary>
        /// The GetNextCustomName.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        string GetNextCustomName()
        {
            var customDirectory = new DirectoryInfo(CustomIesFolder);
            // Counts files directly rather than loaded maps, so a custom file that failed to parse
            // still moves the number on.
            var fileCount = customDirectory.Exists ? customDirectory.GetFiles("*" + iesExtension).Length : 0;
            return string.Format("{0} {1}", "Custom IES", fileCount + 1);
        }
    }
}
