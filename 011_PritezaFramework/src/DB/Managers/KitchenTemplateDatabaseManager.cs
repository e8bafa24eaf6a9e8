/*
 * Manages the kitchen templates as a single fixed brand backed by .bin files in the all-users
 * kitchen templates folder. A static list of (file path, preview image) pairs caches them, and
 * every instance shares it. The first call to GetDatabaseObjects or CreateNewDatabaseObject fills
 * the list from disk through the base class, converting any .xml templates to .bin on the way.
 * Later calls reuse the list. Rename, remove and create all work on that same list so it stays in
 * step with the files. ClearItems disposes the previews and drops the list so the next read
 * reloads it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.Database;
using Priteza.Framework.Settings;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.UI;

namespace Priteza.Framework.DB.Managers
{
    public class KitchenTemplateDatabaseManager : TemplateDatabaseManager
    {
        /// <summary>
        /// Attribute name and value handed to every brand this manager builds; both stay fixed, so
        /// GetBrands and GetBrand always describe the same single group.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        private string groupIDAttribute = "KitchenTemplatesGroupID";

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        private string groupID = "Default";

        // Εδώ κρατάμε όλα τα αρχεία και τις προεπιλογές
        private static List<(string filePath, Image preview)> allItems;

        /// <summary>
        /// The name comes from the localized strings, and ChangeLanguage refreshes it when the
        /// language changes.
        /// </summary>
        public KitchenTemplateDatabaseManager()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.KitchenTemplates, FrameworkStrings.KITCHEN_TEMPLATES, false, false);
        }

        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.KITCHEN_TEMPLATES);
        }

        public override List<IDatabaseBrand> GetBrands()
        {
            List<IDatabaseBrand> brands = new List<IDatabaseBrand>();
            brands.Add(new KitchenTemplatesDatabaseBrand(groupIDAttribute, groupID));
            return brands;
        }

        protected override string Extension
        {
            get { return ".bin"; }
        }

        /// <summary>
        /// brandId is ignored: whatever id is asked for, the one default group brand is returned.
        /// </summary>
        public override IDatabaseBrand GetBrand(string brandId)
        {
            return new KitchenTemplatesDatabaseBrand(groupIDAttribute, groupID);
        }

        /// <summary>
        /// Loading with v set to true lets GetItems convert .xml templates to .bin first; once the
        /// static list exists it is reused as is, so files put in the folder by other means appear
        /// only after ClearItems. Each call builds fresh wrapper objects from the cached pairs.
        /// </summary>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            var databaseObjects = new List<IDatabaseObject>();

            // Φορτώνουμε τα αρχεία
            allItems = GetItems(allItems, true);

            if (allItems != null)
            {
                foreach (var item in allItems)
                {
                    databaseObjects.Add(new KitchenTemplatesDatabaseObject(item.filePath, item.preview));
                }
            }
            return databaseObjects;
        }

        protected override string GetRootPath()
        {
            return AllUsersDataPaths.KitchenTemplatesDirectoryPath;
        }

        /// <summary>
        /// Static, so it clears the cache shared by all instances; previews are disposed before the
        /// reference is dropped, and the next GetDatabaseObjects reloads from disk.
        /// </summary>
        public static void ClearItems()
        {
            Dispose(allItems);
            allItems = null;
        }

        /// <summary>
        /// replaceBin is set so that a listed path ending in .xml is moved from its .bin
        /// counterpart. Returns false when the item is not in the cache, the new name is taken or
        /// the move fails.
        /// </summary>
        public bool RenameDatabaseObject(KitchenTemplatesDatabaseObject templateObject, string newName)
        {
            return RenameDatabaseObject(templateObject, allItems, newName, replaceBin: true);
        }

        /// <summary>
        /// Deletes the template file and its .jpg preview and removes the entry from the cache;
        /// nothing happens while the cache has not been loaded.
        /// </summary>
        public void RemoveTemplate(string path)
        {
            RemoveTemplate(allItems, path);
        }

        /// <summary>
        /// An empty cache gets the folder created and is loaded from disk first, so existing
        /// templates stay listed alongside the new item.
        /// </summary>
        public override TemplatesDatabaseObject CreateNewDatabaseObject(string path, Image preview)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException();
            }

            if (allItems == null)
            {
                var rootPath = GetRootPath();

                if (!Directory.Exists(rootPath))
                {
                    Directory.CreateDirectory(rootPath);
                }

                allItems = GetItems(allItems, true) ?? new List<(string, Image)>();
            }

            KitchenTemplatesDatabaseObject kitchenTemplatesDatabaseObject = new KitchenTemplatesDatabaseObject(path, preview);
            // The wrapper is built independently of the cache; GetOrInsertItem replaces the entry
            // for a known path in place or puts a new one first, so new templates list at the top.
            GetOrInsertItem(allItems, path, preview);

            return kitchenTemplatesDatabaseObject;
        }
    }
}
