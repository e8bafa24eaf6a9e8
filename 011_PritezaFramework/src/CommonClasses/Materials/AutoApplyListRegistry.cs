/*
 * Maps a manufacturer and material name pair to the name of an auto-apply list. The lists are read
 * lazily from .aal files in the AutoApplyLists subfolder of the material folder, and each file's
 * name is the list name. Temporary additions and deletions sit on top in two static dictionaries
 * shared by all instances, and TryGetTemplateName checks them before the file data. Refresh
 * rereads the files but keeps the temporary changes, which only ClearTemporaryMaterials drops.
 */
using System.Collections.Generic;

namespace CommonClasses.Materials
{
    internal class AutoApplyListRegistry
    {
        //Словарь <производитель, имя материала> -> имя списка, предназначенный для ускорения поиска сопоставлений
        private Dictionary<MaterialKey, string> autoApplyTemplates;
        /// <summary>
        /// Temporary additions are keyed by list name, then by the name TryGetTemplateName passes
        /// as manufacturer, then hold material names; unlike MaterialKey, these lookups match case
        /// exactly.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, List<string>>> temporaryMaterials = new Dictionary<string, Dictionary<string, List<string>>>();
        private static readonly Dictionary<string, List<string>> deletedTemporaryMaterials = new Dictionary<string, List<string>>();
        /// <summary>
        /// This flag is per instance while the dictionaries above are static, so a new instance
        /// ignores them until it records a change itself.
        /// </summary>
        private bool hasTemporaryChanges;

        private void LoadLists()
        {
            // The dictionary is created before the folder check, so a missing folder still counts
            // as loaded and is not retried until Refresh.
            autoApplyTemplates = new Dictionary<MaterialKey, string>();
            string path = System.IO.Path.Combine(Priteza.Framework.Get.PritezaSettings.PathToMaterialFolder, "AutoApplyLists");
            if (!System.IO.Directory.Exists(path))
                return;

            foreach (string filename in System.IO.Directory.GetFiles(path, "*.aal"))
            {
                string templateName = System.IO.Path.GetFileNameWithoutExtension(filename);
                string text;
                byte[] buffer = System.IO.File.ReadAllBytes(filename);
                // Swaps the two 4-bit halves of every byte before the bytes are read as text; for
                // example 0x4A becomes 0xA4.
                for (int i = 0; i < buffer.Length; i++)
                {
                    byte num = (byte)(((buffer[i] << 4) | (buffer[i] >> 4)) & 255);
                    buffer[i] = num;
                }
                using (System.IO.StreamReader reader = new System.IO.StreamReader(new System.IO.MemoryStream(buffer)))
                {
                    text = reader.ReadToEnd();
                }
                // Blank lines are dropped, then lines are taken in pairs: manufacturer first,
                // material name second.
                string[] linePairs = text.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < linePairs.Length; i += 2)
                {
                    MaterialKey key = new MaterialKey
                    {
                        Manufacturer = linePairs[i],
                        MaterialName = linePairs[i + 1]
                    };
                    // A pair listed in several files keeps the list of the file read last.
                    autoApplyTemplates[key] = templateName;
                }
            }
        }

        private bool IsLoaded
        {
            get
            {
                return autoApplyTemplates != null;
            }
        }

        /// <summary>
        /// Получить имя списка по имени материала и имени производителя
        /// </summary>
        public bool TryGetTemplateName(string drametroMaterialName, string drametroManufacturerName, out string templateName)
        {
            if (!IsLoaded)
                LoadLists();

            // Temporary additions win, then temporary deletions hide file entries, then the file
            // data answers. Example: ('X','Oak') is in file list 'A' and is marked deleted, so
            // this returns false; if it is then set temporarily into 'B', it returns 'B'.
            if (hasTemporaryChanges)
            {
                string templateNameFromTemporary = FindTemporaryTemplateName(drametroManufacturerName, drametroMaterialName);
                if (!string.IsNullOrEmpty(templateNameFromTemporary))
                {
                    templateName = templateNameFromTemporary;
                    return true;
                }
                if (deletedTemporaryMaterials.ContainsKey(drametroManufacturerName) && deletedTemporaryMaterials[drametroManufacturerName].Contains(drametroMaterialName))
                {
                    templateName = string.Empty;
                    return false;
                }
            }

            MaterialKey key = new MaterialKey
            {
                Manufacturer = drametroManufacturerName,
                MaterialName = drametroMaterialName
            };
            if (autoApplyTemplates.ContainsKey(key))
            {
                templateName = autoApplyTemplates[key];
                return true;
            }
            templateName = string.Empty;
            return false;
        }

        private string FindTemporaryTemplateName(string dbName, string materialName)
        {
            // Returns the first list, in dictionary order, whose entry for dbName holds the
            // material, or an empty string.
            foreach (KeyValuePair<string, Dictionary<string, List<string>>> setPair in temporaryMaterials)
            {
                if (setPair.Value.ContainsKey(dbName) && setPair.Value[dbName].Contains(materialName))
                    return setPair.Key;
            }
            return string.Empty;
        }

        public void Refresh()
        {
            LoadLists();
        }

        /// <summary>
        /// Внесение временной записи в список
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="dbName"></param>
        /// <param name="materialName"></param>
        public void SetTemporaryMaterial(string templateName, string dbName, string materialName)
        {
            // Adding a pair cancels an earlier temporary deletion of it.
            if (deletedTemporaryMaterials.ContainsKey(dbName) && deletedTemporaryMaterials[dbName].Contains(materialName))
                deletedTemporaryMaterials[dbName].Remove(materialName);

            if (!temporaryMaterials.ContainsKey(templateName))
                temporaryMaterials.Add(templateName, new Dictionary<string, List<string>>());
            if (!temporaryMaterials[templateName].ContainsKey(dbName))
                temporaryMaterials[templateName].Add(dbName, new List<string>());
            // Repeats are kept, and so is an entry for the pair under another list; lookups take
            // whichever list is met first.
            temporaryMaterials[templateName][dbName].Add(materialName);
            hasTemporaryChanges = true;
        }

        /// <summary>
        /// Сброс временных записей
        /// </summary>
        public void ClearTemporaryMaterials()
        {
            // Because these dictionaries are static, they clear for all instances, though only
            // this instance's flag is reset.
            temporaryMaterials.Clear();
            deletedTemporaryMaterials.Clear();
            hasTemporaryChanges = false;
        }

        public void SetTemporaryMaterialAsDeleted(string dbName, string materialName)
        {
            // Only one occurrence is removed, from the first list found; the deletion is then
            // recorded for TryGetTemplateName.
            string templateName = FindTemporaryTemplateName(dbName, materialName);
            if (!string.IsNullOrEmpty(templateName))
                temporaryMaterials[templateName][dbName].Remove(materialName);

            if (!deletedTemporaryMaterials.ContainsKey(dbName))
                deletedTemporaryMaterials.Add(dbName, new List<string>());
            deletedTemporaryMaterials[dbName].Add(materialName);
            hasTemporaryChanges = true;
        }

        /// <summary>
        /// Key of the file mapping. Both names match invariant-culture and case-insensitively, so
        /// ('X','oak') equals ('x','OAK'), and the dictionary finds entries through these
        /// overrides.
        /// </summary>
        private struct MaterialKey
        {
            public string Manufacturer;
            public string MaterialName;

            private bool EqualsKey(MaterialKey other)
            {
                return string.Equals(other.Manufacturer, Manufacturer, System.StringComparison.InvariantCultureIgnoreCase) &&
                       string.Equals(other.MaterialName, MaterialName, System.StringComparison.InvariantCultureIgnoreCase);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj))
                    return false;
                if (obj.GetType() != typeof (MaterialKey))
                    return false;
                return EqualsKey((MaterialKey) obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Upper-casing keeps keys that differ only in case on one hash; a null name
                    // adds 0, and unchecked lets the multiply by 397 wrap.
                    return ((Manufacturer != null ? Manufacturer.ToUpper().GetHashCode() : 0)*397) ^
                           (MaterialName != null ? MaterialName.ToUpper().GetHashCode() : 0);
                }
            }

            public static bool operator ==(MaterialKey left, MaterialKey right)
            {
                return left.EqualsKey(right);
            }

            public static bool operator !=(MaterialKey left, MaterialKey right)
            {
                return !left.EqualsKey(right);
            }
        }
    }
}
