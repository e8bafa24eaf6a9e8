/*
 * Keeps material templates in an observable list that is mirrored to a folder tree on disk. Each
 * category is a folder, an optional subcategory is one folder below it, and each template is an
 * .mtpl XML file with PNG avatars beside it. Every change to the list passes through
 * OnTemplatesCollectionChanged. Added templates get their variation events hooked and, unless they
 * are system templates, are written to disk; removed or replaced ones are unhooked and have their
 * template and avatar files deleted. Avatars are found by template or variation name, then read
 * from disk or generated and saved, and cached by file path. The public Add, Insert and indexer
 * setters reject a name another template already holds, ignoring case, but loading from disk does
 * not check names.
 */
using System.Linq;

namespace Priteza.Framework.Materials
{
    [System.Diagnostics.DebuggerDisplay("Count:{m_innerList.Count}")]
    public class MaterialTemplatesStorage : System.Collections.Generic.IList<Priteza.Datamodel.Materials.MaterialTemplate>
    {
        /// <summary>
        /// Extension of template files; the directory scans spell the same pattern out literally as
        /// "*.mtpl".
        /// </summary>
        public const string FileExtensionTemplate = ".mtpl";
        private const string AvatarExtension = ".png";
        /// <summary>
        /// Category folder that receives the custom templates MigrateLegacyTemplates moves out of
        /// the legacy location.
        /// </summary>
        public const string CUSTOM_TEMPLATES_FOLDER_NAME = "Custom";
        /// <summary>
        /// Folder under Location that holds one subfolder per category.
        /// </summary>
        private const string StorageFolderName = "MaterialTemplatesStorage";

        /// <summary>
        /// Avatar images keyed by full avatar file path. The cache owns these images:
        /// DeleteDependedFiles disposes an entry when its file is deleted, so callers of GetAvatar
        /// must not dispose the image they get back.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, System.Drawing.Image> m_avatarCache = new System.Collections.Generic.Dictionary<string, System.Drawing.Image>();
        /// <summary>
        /// The actual contents. Every add, remove and replace on it reaches
        /// OnTemplatesCollectionChanged, which keeps the files on disk in step.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<Priteza.Datamodel.Materials.MaterialTemplate> m_innerList = new System.Collections.ObjectModel.ObservableCollection<Priteza.Datamodel.Materials.MaterialTemplate>();

        /// <summary>
        /// Subscribes to the list before calling Load, so each template loaded from disk is
        /// attached like any other add. Its Variations events are forwarded and, if it is not a
        /// system template, its file is saved again at the path computed from its folder.
        /// </summary>
        public MaterialTemplatesStorage(string location)
        {
            Location = location;
            m_innerList.CollectionChanged += OnTemplatesCollectionChanged;
            Load();
        }

        public string Location { get; private set; }

        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler TemplatesChanged;

        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler VariationsChanged;

        /// <summary>
        /// Does the file work before notifying subscribers, so handlers of TemplatesChanged see the
        /// files already written or deleted. For Replace, the old templates are detached before the
        /// new ones are attached; if both share a name and folder, the reverse order would delete
        /// the file just saved. Move has no case here and only raises the event.
        /// </summary>
        private void OnTemplatesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    foreach (Priteza.Datamodel.Materials.MaterialTemplate template in e.NewItems)
                    {
                        AttachTemplate(template);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    foreach (Priteza.Datamodel.Materials.MaterialTemplate template in e.OldItems)
                    {
                        DetachTemplate(template);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    foreach (Priteza.Datamodel.Materials.MaterialTemplate template in e.OldItems)
                    {
                        DetachTemplate(template);
                    }
                    foreach (Priteza.Datamodel.Materials.MaterialTemplate template in e.NewItems)
                    {
                        AttachTemplate(template);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // OldItems is null for the Reset that Clear raises, so this loop is skipped in
                    // that case.
                    if (e.OldItems != null)
                    {
                        foreach (Priteza.Datamodel.Materials.MaterialTemplate template in e.OldItems)
                        {
                            DetachTemplate(template);
                        }
                    }
                    break;
            }
            if (TemplatesChanged != null)
            {
                TemplatesChanged(this, e);
            }
        }

        /// <summary>
        /// Relays a change in any template's Variations with that collection, not this storage, as
        /// the sender.
        /// </summary>
        private void OnVariationsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (VariationsChanged != null)
            {
                VariationsChanged(sender, e);
            }
        }

        /// <summary>
        /// Unhooks the variation events first, then deletes the template file and avatars at the
        /// paths derived from the template's current Category, SubCategory and Name.
        /// </summary>
        private void DetachTemplate(Priteza.Datamodel.Materials.MaterialTemplate template)
        {
            template.Variations.CollectionChanged -= OnVariationsChanged;
            DeleteDependedFiles(template);
        }

        /// <summary>
        /// System templates are hooked for variation events but never written to disk.
        /// </summary>
        private void AttachTemplate(Priteza.Datamodel.Materials.MaterialTemplate template)
        {
            template.Variations.CollectionChanged += OnVariationsChanged;
            if (!template.IsSystem)
            {
                SaveTemplate(template);
            }
        }

        /// <summary>
        /// Any exception is reported through ErrorManager instead of thrown, so an add to the list
        /// still succeeds when the save fails.
        /// </summary>
        private void SaveTemplate(Priteza.Datamodel.Materials.MaterialTemplate template)
        {
            try
            {
                string fileName = GetTemplateSavePath(template);
                Priteza.Datamodel.XmlSerialization.XmlSerializer.Serialize("material-template", template).Save(fileName);
            }
            catch (System.Exception ex)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("MaterialTemplatesStorage::Save()", "Error in saving material template.", ex, "", true);
            }
        }

        /// <summary>
        /// Runs migration first so that legacy templates moved into the Custom folder are picked up
        /// by the scan below. Only direct subfolders of the storage folder are read as categories;
        /// files lying directly in the storage folder are skipped. If the storage folder does not
        /// exist, the list stays empty.
        /// </summary>
        private void Load()
        {
            MigrateLegacyTemplates();
            string storageFolder = GetStorageFolder();
            if (!System.IO.Directory.Exists(storageFolder))
            {
                return;
            }
            foreach (string categoryFolder in System.IO.Directory.GetDirectories(storageFolder))
            {
                LoadCategory(categoryFolder);
            }
        }

        /// <summary>
        /// Legacy templates sit directly in Location. Each .mtpl file there is parsed: system
        /// templates stay in place, and custom ones are moved into the Custom category folder
        /// together with their main avatar. A file that fails to parse is reported and skipped, and
        /// the remaining files are still processed.
        /// </summary>
        private void MigrateLegacyTemplates()
        {
            string legacyFolder = GetLegacyFolder();
            if (!System.IO.Directory.Exists(legacyFolder))
            {
                return;
            }
            string[] files = System.IO.Directory.GetFiles(legacyFolder, "*.mtpl");
            System.Collections.Generic.List<Priteza.Datamodel.Materials.MaterialTemplate> customTemplates = new System.Collections.Generic.List<Priteza.Datamodel.Materials.MaterialTemplate>();
            foreach (string file in files)
            {
                try
                {
                    Priteza.Datamodel.Materials.MaterialTemplate template = ReadTemplate(file, string.Empty, string.Empty);
                    if (!template.IsSystem)
                    {
                        customTemplates.Add(template);
                    }
                }
                catch (System.Exception ex)
                {
                    Priteza.Framework.Diagnostics.ErrorManager.Report("MaterialTemplatesStorage::Load()", "Error in loading material template ", ex, string.Format("Error in loading material template from file {0}.", file), true);
                }
            }
            string customFolder = System.IO.Path.Combine(GetStorageFolder(), CUSTOM_TEMPLATES_FOLDER_NAME);
            foreach (Priteza.Datamodel.Materials.MaterialTemplate template in customTemplates)
            {
                // Source paths are rebuilt from the template's Name rather than taken from the
                // scanned file name. A file whose name differs from its template's Name is
                // therefore not found by MoveFile and stays where it is.
                string sourceTemplate = System.IO.Path.Combine(legacyFolder, template.Name + FileExtensionTemplate);
                string targetTemplate = System.IO.Path.Combine(customFolder, template.Name + FileExtensionTemplate);
                MoveFile(sourceTemplate, targetTemplate);
                // Only the template's own avatar is moved here; variation avatars named
                // Name_Variation.png are not part of this step.
                string sourceAvatar = System.IO.Path.Combine(legacyFolder, template.Name + AvatarExtension);
                string targetAvatar = System.IO.Path.Combine(customFolder, template.Name + AvatarExtension);
                MoveFile(sourceAvatar, targetAvatar);
            }
        }

        /// <summary>
        /// Does nothing when the source is absent. Delete runs only after Run returns, so if the
        /// copy throws, the source stays in place.
        /// </summary>
        private static void MoveFile(string source, string target)
        {
            if (System.IO.File.Exists(source))
            {
                new Priteza.Framework.Util.FileUtils.CopyFileOperation(source, target, true).Run();
                System.IO.File.Delete(source);
            }
        }

        /// <summary>
        /// The category name is the folder name. Files directly in the category folder get a null
        /// SubCategory, which the path helpers treat as having no subcategory folder. One level of
        /// subfolders is read as subcategories, and anything deeper is ignored.
        /// </summary>
        private void LoadCategory(string categoryFolder)
        {
            foreach (string file in System.IO.Directory.GetFiles(categoryFolder, "*.mtpl"))
            {
                LoadTemplateFile(file, new System.IO.DirectoryInfo(categoryFolder).Name, null);
            }
            foreach (string subCategoryFolder in System.IO.Directory.GetDirectories(categoryFolder))
            {
                LoadSubCategory(subCategoryFolder, new System.IO.DirectoryInfo(categoryFolder).Name);
            }
        }

        private void LoadSubCategory(string subCategoryFolder, string category)
        {
            foreach (string file in System.IO.Directory.GetFiles(subCategoryFolder, "*.mtpl"))
            {
                LoadTemplateFile(file, category, new System.IO.DirectoryInfo(subCategoryFolder).Name);
            }
        }

        /// <summary>
        /// Adding to m_innerList rather than through Add skips the duplicate-name check and
        /// triggers AttachTemplate. A file that fails to read is reported, and loading carries on
        /// with the next one.
        /// </summary>
        private void LoadTemplateFile(string fileName, string category, string subCategory)
        {
            try
            {
                Priteza.Datamodel.Materials.MaterialTemplate template = ReadTemplate(fileName, category, subCategory);
                m_innerList.Add(template);
            }
            catch (System.Exception ex)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("MaterialTemplatesStorage::Load()", "Error in loading material template ", ex, string.Format("Error in loading material template from file {0}.", fileName), true);
            }
        }

        /// <summary>
        /// Category and SubCategory are set from the folder the file came from, replacing whatever
        /// the serialized template held. Migration passes empty strings because it only needs
        /// IsSystem and Name.
        /// </summary>
        private static Priteza.Datamodel.Materials.MaterialTemplate ReadTemplate(string fileName, string category, string subCategory)
        {
            Priteza.Datamodel.Materials.MaterialTemplate template = Priteza.Datamodel.XmlSerialization.XmlSerializer.Deserialize<Priteza.Datamodel.Materials.MaterialTemplate>(System.IO.File.ReadAllText(fileName), "material-template");
            template.Category = category;
            template.SubCategory = subCategory;
            return template;
        }

        /// <summary>
        /// Example: Category "Wood", SubCategory null and Name "Oak" give
        /// Location\MaterialTemplatesStorage\Wood\Oak.mtpl; with SubCategory "Dark" the file goes
        /// one folder deeper, to Wood\Dark\Oak.mtpl. GetTemplateFileName builds the same path, so
        /// DeleteDependedFiles removes the saved file only while those three properties are
        /// unchanged.
        /// </summary>
        private string GetTemplateSavePath(Priteza.Datamodel.Materials.MaterialTemplate template)
        {
            if (template.SubCategory == null)
            {
                return System.IO.Path.Combine(Location, StorageFolderName, template.Category, string.Format("{0}{1}", template.Name, FileExtensionTemplate));
            }
            return System.IO.Path.Combine(Location, StorageFolderName, template.Category, template.SubCategory, string.Format("{0}{1}", template.Name, FileExtensionTemplate));
        }

        private string GetStorageFolder()
        {
            return System.IO.Path.Combine(Location, StorageFolderName);
        }

        /// <summary>
        /// The legacy layout kept template files directly in Location, one level above the storage
        /// folder.
        /// </summary>
        private string GetLegacyFolder()
        {
            return Location;
        }

        private string GetTemplateFileName(Priteza.Datamodel.Materials.MaterialTemplate template)
        {
            if (template.SubCategory == null)
            {
                return System.IO.Path.Combine(Location, StorageFolderName, template.Category, template.Name + FileExtensionTemplate);
            }
            return System.IO.Path.Combine(Location, StorageFolderName, template.Category, template.SubCategory, template.Name + FileExtensionTemplate);
        }

        /// <summary>
        /// Collects the template's main avatar and one avatar per variation, keeping only paths
        /// that exist right now; avatars never generated or already deleted are left out.
        /// </summary>
        private System.Collections.Generic.IEnumerable<string> GetAvatarFiles(Priteza.Datamodel.Materials.MaterialTemplate template)
        {
            System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>();
            string fileName = GetTemplateAvatarFileName(template);
            if (System.IO.File.Exists(fileName))
            {
                files.Add(fileName);
            }
            foreach (Priteza.Datamodel.Materials.MaterialTemplateVariation variation in template.Variations)
            {
                fileName = GetTemplateVariationAvatarFileName(template, variation);
                if (System.IO.File.Exists(fileName))
                {
                    files.Add(fileName);
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// Variation avatars sit beside the template file and are named Template_Variation.png; for
        /// template "Oak" and variation "Dark" that is Oak_Dark.png in Oak's category or
        /// subcategory folder. The path is built without checking that the file exists.
        /// </summary>
        public string GetTemplateVariationAvatarFileName(Priteza.Datamodel.Materials.MaterialTemplate template, Priteza.Datamodel.Materials.MaterialTemplateVariation variation)
        {
            string avatarName = string.Format("{0}_{1}{2}", template.Name, variation.Name, AvatarExtension);
            if (template.SubCategory == null)
            {
                return System.IO.Path.Combine(Location, StorageFolderName, template.Category, avatarName);
            }
            return System.IO.Path.Combine(Location, StorageFolderName, template.Category, template.SubCategory, avatarName);
        }

        public string GetTemplateAvatarFileName(Priteza.Datamodel.Materials.MaterialTemplate template)
        {
            if (template.SubCategory == null)
            {
                return System.IO.Path.Combine(Location, StorageFolderName, template.Category, template.Name + AvatarExtension);
            }
            return System.IO.Path.Combine(Location, StorageFolderName, template.Category, template.SubCategory, template.Name + AvatarExtension);
        }

        /// <summary>
        /// Deletes the template file, then every existing avatar. File.Delete does not throw for a
        /// missing file. An IOException is reported and the loop moves on, so one locked file does
        /// not stop the rest. Cached images for these avatars are disposed and evicted whether or
        /// not the delete itself succeeded.
        /// </summary>
        private void DeleteDependedFiles(Priteza.Datamodel.Materials.MaterialTemplate template)
        {
            string templateFile = GetTemplateFileName(template);
            try
            {
                System.IO.File.Delete(templateFile);
            }
            catch (System.IO.IOException ex)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("MaterialTemplatesStorage::DeleteDependedFiles()", string.Format("Cannot remove file {0}.", templateFile), ex, "", true);
            }
            foreach (string avatarFile in GetAvatarFiles(template))
            {
                try
                {
                    System.IO.File.Delete(avatarFile);
                }
                catch (System.IO.IOException ex)
                {
                    Priteza.Framework.Diagnostics.ErrorManager.Report("MaterialTemplatesStorage::DeleteDependedFiles()", string.Format("Cannot remove file {0}.", avatarFile), ex, "", true);
                }
                if (m_avatarCache.ContainsKey(avatarFile))
                {
                    m_avatarCache[avatarFile].Dispose();
                    m_avatarCache.Remove(avatarFile);
                }
            }
        }

        /// <summary>
        /// Resolves the name through TryFindTemplate, then returns the cached image for the avatar
        /// path. If nothing is cached, it reads the PNG; if no file exists, it generates an image
        /// from a Material built by applying the template and then the variation, and saves it as
        /// PNG. Returns null when the name matches nothing.
        /// </summary>
        public System.Drawing.Image GetAvatar(string name)
        {
            System.Drawing.Image avatar = null;
            Priteza.Datamodel.Materials.MaterialTemplate template;
            Priteza.Datamodel.Materials.MaterialTemplateVariation variation;
            if (TryFindTemplate(name, out template, out variation))
            {
                Priteza.Datamodel.Materials.Material material = new Priteza.Datamodel.Materials.Material();
                template.Apply(material);
                string fileName;
                if (variation != null)
                {
                    variation.Apply(material);
                    fileName = GetTemplateVariationAvatarFileName(template, variation);
                }
                else
                {
                    fileName = GetTemplateAvatarFileName(template);
                }
                if (m_avatarCache.ContainsKey(fileName))
                {
                    avatar = m_avatarCache[fileName];
                }
                else
                {
                    if (System.IO.File.Exists(fileName))
                    {
                        try
                        {
                            // The decoded image is copied into a new Bitmap so the stream and
                            // decoded image can both be disposed at once. An image from FromStream
                            // needs its stream kept open, and the copy also leaves the file
                            // unlocked for DeleteDependedFiles.
                            using (System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                            using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
                            {
                                avatar = new System.Drawing.Bitmap(image);
                            }
                        }
                        catch (System.Exception ex) when (ex is System.IO.IOException || ex is System.ArgumentException)
                        {
                            Priteza.Framework.Diagnostics.ErrorManager.Report("MaterialTemplatesStorage::GetAvatar()", "", ex, string.Format("Cannot read file {0}.", fileName), true);
                        }
                    }
                    else
                    {
                        try
                        {
                            // Falls back to the skin's NothingFound image when the generator
                            // returns null. If the save fails, it is reported, and the image is
                            // still returned and cached.
                            avatar = Priteza.Datamodel.ExternalManagment.ExternalManagers.MaterialManager.AvatarGenerator.Generate(material) ?? Get.SkinManager.GetImageById("NothingFound.png");
                            avatar.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
                        }
                        catch (System.IO.IOException ex)
                        {
                            Priteza.Framework.Diagnostics.ErrorManager.Report("MaterialTemplatesStorage::GetAvatar()", "", ex, string.Format("Cannot save file {0}.", fileName), true);
                        }
                    }
                    // Whatever was obtained is cached, null included. A file that failed to read
                    // therefore gives null on later calls without another read attempt.
                    m_avatarCache[fileName] = avatar;
                }
            }
            return avatar;
        }

        /// <summary>
        /// Returns the path GetAvatar would use for this name, without checking that the file
        /// exists. Returns null when the name matches no template or variation.
        /// </summary>
        public string GetAvatarFileName(string templateName)
        {
            Priteza.Datamodel.Materials.MaterialTemplate template;
            Priteza.Datamodel.Materials.MaterialTemplateVariation variation;
            if (TryFindTemplate(templateName, out template, out variation))
            {
                Priteza.Datamodel.Materials.Material material = new Priteza.Datamodel.Materials.Material();
                template.Apply(material);
                if (variation != null)
                {
                    variation.Apply(material);
                    return GetTemplateVariationAvatarFileName(template, variation);
                }
                return GetTemplateAvatarFileName(template);
            }
            return null;
        }

        /// <summary>
        /// Walks templates in list order, checking each template's own name before its variations'
        /// names with current-culture, case-insensitive comparison; the first hit wins. Example:
        /// with template "Oak" holding variation "Dark", "oak" yields (Oak, null) and "DARK" yields
        /// (Oak, Dark). The name indexer and ContainsName compare with the invariant culture
        /// instead.
        /// </summary>
        private bool TryFindTemplate(string name, out Priteza.Datamodel.Materials.MaterialTemplate template, out Priteza.Datamodel.Materials.MaterialTemplateVariation variation)
        {
            foreach (Priteza.Datamodel.Materials.MaterialTemplate candidate in m_innerList)
            {
                if (candidate.Name.Equals(name, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    template = candidate;
                    variation = null;
                    return true;
                }
                foreach (Priteza.Datamodel.Materials.MaterialTemplateVariation candidateVariation in candidate.Variations.Where(v => v.Name.Equals(name, System.StringComparison.CurrentCultureIgnoreCase)))
                {
                    template = candidate;
                    variation = candidateVariation;
                    return true;
                }
            }
            template = null;
            variation = null;
            return false;
        }

        /// <summary>
        /// Lists category folders on disk, not the categories of loaded templates.
        /// Directory.GetDirectories throws DirectoryNotFoundException if the storage folder does
        /// not exist.
        /// </summary>
        public System.Collections.Generic.List<string> GetCategories()
        {
            return System.IO.Directory.GetDirectories(GetStorageFolder()).ToList().Select(d => new System.IO.DirectoryInfo(d).Name).ToList();
        }

        /// <summary>
        /// Reads the subfolders of the category folder on disk, so the same exception applies when
        /// that folder is missing.
        /// </summary>
        public System.Collections.Generic.List<string> GetSubCategoriesFromCategory(string category)
        {
            return System.IO.Directory.GetDirectories(System.IO.Path.Combine(GetStorageFolder(), category)).ToList().Select(d => new System.IO.DirectoryInfo(d).Name).ToList();
        }

        /// <summary>
        /// Matches SubCategory by exact, case-sensitive equality across all categories, so
        /// same-named subcategories in two categories both contribute. Passing null returns
        /// templates that sit directly in a category folder.
        /// </summary>
        public System.Collections.Generic.List<Priteza.Datamodel.Materials.MaterialTemplate> GetTemplatesBySubCategory(string subCategoryName)
        {
            return m_innerList.Where(t => t.SubCategory == subCategoryName).ToList();
        }

        public System.Collections.Generic.List<Priteza.Datamodel.Materials.MaterialTemplate> GetTemplatesByCategory(string categoryName)
        {
            return m_innerList.Where(t => t.Category == categoryName).ToList();
        }

        /// <summary>
        /// The getter returns null when no template has the name.
        /// </summary>
        public Priteza.Datamodel.Materials.MaterialTemplate this[string name]
        {
            get
            {
                return m_innerList.FirstOrDefault(t => t.Name.Equals(name, System.StringComparison.InvariantCultureIgnoreCase));
            }
            // Replaces the template with the given name. Fails if that name is absent, or if value
            // carries a different name that another template already uses; keeping the same name
            // is allowed. The replacement raises Replace, so the old template's files are deleted
            // before the new one is saved.
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }
                if (!ContainsName(name))
                {
                    throw new System.ArgumentException("Storage does not contain template with specified name.", "name");
                }
                Priteza.Datamodel.Materials.MaterialTemplate existing = m_innerList.FirstOrDefault(t => t.Name.Equals(name, System.StringComparison.InvariantCultureIgnoreCase));
                if (existing != null && !existing.Name.Equals(value.Name, System.StringComparison.InvariantCultureIgnoreCase) && ContainsName(value.Name))
                {
                    throw new System.ArgumentException("Template with the same name already exists in storage.", "value");
                }
                m_innerList[m_innerList.IndexOf(existing)] = value;
            }
        }

        public System.Collections.Generic.IEnumerator<Priteza.Datamodel.Materials.MaterialTemplate> GetEnumerator()
        {
            return m_innerList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Rejects null and any name already held, ignoring case in the invariant culture. The add
        /// itself saves non-system templates to disk.
        /// </summary>
        public void Add(Priteza.Datamodel.Materials.MaterialTemplate materialTemplate)
        {
            if (materialTemplate == null)
            {
                throw new System.ArgumentNullException("materialTemplate");
            }
            if (ContainsName(materialTemplate.Name))
            {
                throw new System.ArgumentException("Storage already has template within it with same name.", "materialTemplate");
            }
            m_innerList.Add(materialTemplate);
        }

        /// <summary>
        /// Clear raises Reset without the old items, so OnTemplatesCollectionChanged detaches
        /// nothing: template files and variation subscriptions stay in place.
        /// </summary>
        public void Clear()
        {
            m_innerList.Clear();
        }

        /// <summary>
        /// Matches by the list's default equality, not by name; null throws instead of returning
        /// false.
        /// </summary>
        public bool Contains(Priteza.Datamodel.Materials.MaterialTemplate item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException("item");
            }
            return m_innerList.Contains(item);
        }

        /// <summary>
        /// Requires array.Length to equal Count minus arrayIndex; with arrayIndex 0, the array must
        /// be exactly Count long.
        /// </summary>
        public void CopyTo(Priteza.Datamodel.Materials.MaterialTemplate[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new System.ArgumentNullException("array");
            }
            if (array.Length != m_innerList.Count - arrayIndex)
            {
                throw new System.ArgumentException("Array length is incorrect.", "array");
            }
            m_innerList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// A missing item throws instead of returning false. Removal raises Remove, which deletes
        /// the template's files from disk.
        /// </summary>
        public bool Remove(Priteza.Datamodel.Materials.MaterialTemplate item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException("item");
            }
            if (!m_innerList.Contains(item))
            {
                throw new System.ArgumentException("Item does not exists in storage.", "item");
            }
            return m_innerList.Remove(item);
        }

        public int Count
        {
            get { return m_innerList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(Priteza.Datamodel.Materials.MaterialTemplate item)
        {
            return m_innerList.IndexOf(item);
        }

        /// <summary>
        /// Applies the same name rules as Add; ObservableCollection is left to reject an index
        /// outside 0 to Count.
        /// </summary>
        public void Insert(int index, Priteza.Datamodel.Materials.MaterialTemplate item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException("item");
            }
            if (ContainsName(item.Name))
            {
                throw new System.ArgumentException("Storage already has template with same name.", "item");
            }
            m_innerList.Insert(index, item);
        }

        /// <summary>
        /// Goes through Remove, so the same null and membership checks apply and the removed
        /// template's files are deleted.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (index < 0 || index > m_innerList.Count - 1)
            {
                throw new System.IndexOutOfRangeException();
            }
            Remove(m_innerList[index]);
        }

        public Priteza.Datamodel.Materials.MaterialTemplate this[int index]
        {
            get
            {
                return m_innerList[index];
            }
            // Replacing a template with one of the same name is allowed, but a different name must
            // not already be in use. The resulting Replace detaches the old template, deleting its
            // files, then attaches and saves the new one.
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }
                if (index < 0 || index >= m_innerList.Count)
                {
                    throw new System.IndexOutOfRangeException();
                }
                if (!m_innerList[index].Name.Equals(value.Name, System.StringComparison.InvariantCultureIgnoreCase) && ContainsName(value.Name))
                {
                    throw new System.ArgumentException("Template with the same name already exists in storage.", "value");
                }
                m_innerList[index] = value;
            }
        }

        /// <summary>
        /// Case-insensitive in the invariant culture. Add, Insert and both indexer setters use this
        /// check to keep names unique.
        /// </summary>
        public bool ContainsName(string name)
        {
            return m_innerList.Any(t => t.Name.Equals(name, System.StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
