/*
 * Picks a texture template name for a base material and a surface type from a semicolon-separated
 * text file beside the EdgeDB file. The file is read once, on the first lookup, into two
 * dictionaries: one keyed by base material plus surface type, and one keyed by base material only.
 * Lookups try the combined key first and fall back to the base-only key, in both cases ignoring
 * letter case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Priteza.Framework.Materials
{
    internal class TextureTemplatesSelector
    {
        private Dictionary<BaseMaterialKey, string> baseMaterialTemplates;
        private Dictionary<SurfaceMaterialKey, string> surfaceMaterialTemplates;

        #region Data Structure

        /// <summary>
        /// Compares names ignoring case and hashes the lower-cased name, so keys that are equal
        /// also hash alike. A null name hashes to 0.
        /// </summary>
        private class BaseMaterialKey
        {
            public readonly string BaseMaterialName;

            public BaseMaterialKey(string baseMaterialName)
            {
                this.BaseMaterialName = baseMaterialName;
            }

            public bool Equals(BaseMaterialKey other)
            {
                if (other == null) { return false; }
                if (ReferenceEquals(this, other)) { return true; }
                return string.Equals(other.BaseMaterialName, this.BaseMaterialName, StringComparison.InvariantCultureIgnoreCase);
            }

            public override bool Equals(object obj)
            {
                if (obj == null) { return false; }
                if (ReferenceEquals(this, obj)) { return true; }
                // The exact-type test keeps a SurfaceMaterialKey from ever equalling a plain
                // BaseMaterialKey, even when the base name is the same.
                if (obj.GetType() != typeof(BaseMaterialKey)) { return false; }
                return Equals((BaseMaterialKey)obj);
            }

            public override int GetHashCode()
            {
                if (this.BaseMaterialName == null) return 0;
                return this.BaseMaterialName.ToLowerInvariant().GetHashCode();
            }
        }

        private class SurfaceMaterialKey : BaseMaterialKey
        {
            public readonly string SurfaceTypeName;

            public SurfaceMaterialKey(string baseMaterialName, string surfaceTypeName)
                : base(baseMaterialName)
            {
                this.SurfaceTypeName = surfaceTypeName;
            }

            public bool Equals(SurfaceMaterialKey other)
            {
                if (other == null) { return false; }
                if (ReferenceEquals(this, other)) { return true; }
                return base.Equals(other) && string.Equals(other.SurfaceTypeName, this.SurfaceTypeName, StringComparison.InvariantCultureIgnoreCase);
            }

            public override bool Equals(object obj)
            {
                if (obj == null) { return false; }
                if (ReferenceEquals(this, obj)) { return true; }
                return this.Equals(obj as SurfaceMaterialKey);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Mixes the base hash with the lower-cased surface hash; unchecked lets the
                    // multiplication wrap on overflow instead of throwing.
                    return (base.GetHashCode() * 397) ^ (this.SurfaceTypeName != null ? this.SurfaceTypeName.ToLowerInvariant().GetHashCode() : 0);
                }
            }
        }

        #endregion

        private void LoadTemplates()
        {
            baseMaterialTemplates = new Dictionary<BaseMaterialKey, string>();
            surfaceMaterialTemplates = new Dictionary<SurfaceMaterialKey, string>();

            // The file is looked for in the folder of the configured EdgeDB file. If it is absent,
            // both dictionaries stay empty but IsLoaded still becomes true, so the file is not
            // looked for again.
            string pathName = Path.Combine(Path.GetDirectoryName(Get.PritezaSettings.EdgeDBFileName), "materials.txt");

            if (File.Exists(pathName))
            {
                string[] lines = File.ReadAllLines(pathName);

                foreach (string line in lines)
                {
                    string[] splitted = line.Split(';');

                    // Only lines with exactly three fields count; blank lines and lines with extra
                    // semicolons are skipped. For example, " Wood ; Floor ; Oak_A" stores the key
                    // wood/floor with template "oak_a", while "wood;;pine" makes a base-only
                    // entry.
                    if (splitted.Length.Equals(3))
                    {
                        string baseMaterialName = splitted[0].Trim().ToLower(CultureInfo.InvariantCulture);
                        string surfaceTypeName = splitted[1].Trim().ToLower(CultureInfo.InvariantCulture);
                        string templateName = splitted[2].Trim().ToLower(CultureInfo.InvariantCulture);

                        // An empty surface field makes a base-only entry. A repeated key replaces
                        // the earlier entry, so the last line for a key wins.
                        if (string.IsNullOrEmpty(surfaceTypeName))
                            baseMaterialTemplates[new BaseMaterialKey(baseMaterialName)] = templateName;
                        else
                            surfaceMaterialTemplates[new SurfaceMaterialKey(baseMaterialName, surfaceTypeName)] = templateName;
                    }
                }
            }
        }
        
        private bool IsLoaded
        {
            get { return baseMaterialTemplates != null; }
        }
        
        /// <summary>
        /// With a loaded line "wood;floor;x", base "WOOD" with surface "Floor" matches the combined
        /// key. With surface "wall" it falls back to a "wood;;y" entry if one exists. A null
        /// surfaceTypeName never equals a loaded non-empty one, so it goes straight to the base
        /// fallback. On a miss, the out value is empty and false is returned.
        /// </summary>
        public bool TryGetTemplateName(string baseMaterialName, string surfaceTypeName, out string templateName)
        {
            if (!IsLoaded)
            {
                LoadTemplates();
            }

            SurfaceMaterialKey key = new SurfaceMaterialKey(baseMaterialName, surfaceTypeName);

            if (surfaceMaterialTemplates.ContainsKey(key))
            {
                templateName = surfaceMaterialTemplates[key];
                return true;
            }
            else
            {
                BaseMaterialKey key1 = new BaseMaterialKey(baseMaterialName);

                if (baseMaterialTemplates.ContainsKey(key1))
                {
                    templateName = baseMaterialTemplates[key1];
                    return true;
                }
                else
                {
                    templateName = string.Empty;
                    return false;
                }
            }
        }
    }
}
