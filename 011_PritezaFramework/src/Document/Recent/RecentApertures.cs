/*
 * Keeps a most-recently-used list of apertures on top of the generic RecentObjects base, where
 * each entry is an aperture type plus an optional file path. Callers add entries either directly
 * or from an Aperture, and only constructive apertures contribute a file name. The overrides tell
 * the base how to compare two entries, which entries still exist, and what the list holds before
 * anything is added. That starting list is a fixed set of built-in types plus any door and window
 * files found under the shared apertures directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Framework.Settings;

namespace Priteza.Framework.Document.Recent
{
    /// <summary>
    /// Marked serializable; both values are set only by the constructor.
    /// </summary>
    [Serializable()]
    public class RecentApertureData
    {
        public RecentApertureData(ApertureTypes type, string path)
        {
            Type = type;
            FilePath = path;
        }

        public string FilePath { get; private set; }
        public ApertureTypes Type { get; private set; }
    }

    public class RecentApertures : RecentObjects<RecentApertureData>
    {
        public void AddToRecent(ApertureTypes type, string filePath)
        {
            base.AddToRecent(new RecentApertureData(type, filePath));
        }

        public void AddToRecent(Aperture aperture)
        {
            // Only a ConstructiveAperture carries a file name. Every other aperture, and a
            // constructive one with a null OriginalFileName, is recorded with an empty path.
            string file = (aperture as ConstructiveAperture)?.OriginalFileName ?? string.Empty;
            AddToRecent(aperture.Type, file);
        }

        protected override string FileName
        {
            get { return "recentApertures.dat"; }
        }

        /// <summary>
        /// Two entries match when both type and path agree. If either side is Constructive, the
        /// path alone decides, so a Constructive entry for a.cap and a Door entry for a.cap count
        /// as the same object.
        /// </summary>
        protected override bool IsTheSameObject(RecentApertureData obj1, RecentApertureData obj2)
        {
            if (obj1.Type == obj2.Type && obj1.FilePath == obj2.FilePath)
                return true;

            if (obj1.Type == ApertureTypes.Constructive || obj2.Type == ApertureTypes.Constructive)
            {
                if (obj1.FilePath == obj2.FilePath)
                    return true;
            }
            return false;
        }

        protected override bool ExistsObject(RecentApertureData record)
        {
            // File-based types check for a file at the stored path. Every other type
            // always counts as existing.
            if (record.Type == ApertureTypes.Constructive || record.Type == ApertureTypes.Door || record.Type == ApertureTypes.WindowOnWall)
                return File.Exists(record.FilePath);
            else
                return true;
        }

        protected override string ClassNameForException
        {
            get { return "RecentApertures"; }
        }

        protected override bool HasDefaults
        {
            get { return true; }
        }

        /// <summary>
        /// Each Insert at index 0 prepends, so the returned list runs opposite to the code: the
        /// wooden window file comes first and DoorAndSideLights last. File-based defaults are added
        /// only when GetPath finds a matching file. If every directory is missing, the list holds
        /// just the five path-less types.
        /// </summary>
        protected override List<RecentApertureData> GetDefaults()
        {
            var defaults = new List<RecentApertureData>();

            //the order is reverted
            defaults.Insert(0, new RecentApertureData(ApertureTypes.DoorAndSideLights, string.Empty));
            defaults.Insert(0, new RecentApertureData(ApertureTypes.TopLight, string.Empty));

            var doorsDir = Path.Combine(AllUsersDataPaths.AperturesDirectoryPath, "Doors");

            var balconyDir = Path.Combine(doorsDir, "Balcony");
            var selected = GetPath(balconyDir, "Single", "cap");
            if (!string.IsNullOrEmpty(selected))
                defaults.Insert(0, new RecentApertureData(ApertureTypes.Door, selected));
            selected = GetPath(balconyDir, "Double", "cap");
            if (!string.IsNullOrEmpty(selected))
                defaults.Insert(0, new RecentApertureData(ApertureTypes.Door, selected));

            var slidingDir = Path.Combine(doorsDir, "Sliding");
            selected = GetPath(slidingDir, "rail 2", "cap");
            if (!string.IsNullOrEmpty(selected))
                defaults.Insert(0, new RecentApertureData(ApertureTypes.Door, selected));
            // GetPath matches by substring, and a name containing rail 2 also contains rail. This
            // lookup can therefore pick the same file as the one above, in which case that file is
            // inserted twice.
            selected = GetPath(slidingDir, "rail", "cap");
            if (!string.IsNullOrEmpty(selected))
                defaults.Insert(0, new RecentApertureData(ApertureTypes.Door, selected));

            defaults.Insert(0, new RecentApertureData(ApertureTypes.Alternative, string.Empty));
            defaults.Insert(0, new RecentApertureData(ApertureTypes.Portal, string.Empty));
            defaults.Insert(0, new RecentApertureData(ApertureTypes.DoorWindow, string.Empty));

            var windowsDir = Path.Combine(AllUsersDataPaths.AperturesDirectoryPath, "Windows");

            selected = GetPath(Path.Combine(windowsDir, "PVC"), "3x3", "cap");
            if (!string.IsNullOrEmpty(selected))
                defaults.Insert(0, new RecentApertureData(ApertureTypes.WindowOnWall, selected));
            selected = GetPath(Path.Combine(windowsDir, "Roof"), "PVC", "cap");
            if (!string.IsNullOrEmpty(selected))
                defaults.Insert(0, new RecentApertureData(ApertureTypes.WindowOnWall, selected));
            selected = GetPath(Path.Combine(windowsDir, "Wooden"), "Single", "cap");
            if (!string.IsNullOrEmpty(selected))
                defaults.Insert(0, new RecentApertureData(ApertureTypes.WindowOnWall, selected));

            return defaults;
        }

        /// <summary>
        /// Returns the first file in dir with the given extension whose file name contains name,
        /// ignoring case, in the order Directory.GetFiles yields them. A missing directory or no
        /// match gives an empty string, which GetDefaults treats as not found.
        /// </summary>
        string GetPath(string dir, string name, string extension)
        {
            name = name.ToLower();
            if (!Directory.Exists(dir))
                return string.Empty;

            var files = Directory.GetFiles(dir, $"*.{extension}");
            foreach (var file in files)
            {
                if (Path.GetFileName(file).ToLower().Contains(name))
                {
                    return file;
                }
            }

            return string.Empty;
        }
    }
}
