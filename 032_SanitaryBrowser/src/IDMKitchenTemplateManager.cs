/*
 * Supplies the lookup lists behind the IDM browser's tables and the default cabinet dimensions,
 * and keeps a keyed store of template profiles. The list builders turn enum values, or the
 * geometry builder's supported shapes, into entries that carry a display name returned by
 * ToString. BuildDefaultShapeParameters walks every type key and pulls matching objects from a
 * manufacturer database. It collects one profile per type key, class and carcase shape in the
 * static _defaultProfiles and writes that dictionary with BinaryFormatter to shapeParameters.dat
 * under the templates folder. FindTemplateProfile later reads that file into _loadedProfiles and
 * hands out copies of the best match for a given object.
 */
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Document;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SanitaryBrowser
{
    /// <summary>
    /// Poskytuje seznamy hodnot IDM a výchozí rozměry skříněk.
    /// </summary>
    internal class KitchenTemplateManager
    {
        /// <summary>
        /// Profily načtené ze souboru shapeParameters.dat.
        /// </summary>
        private static Dictionary<string, TemplateProfileEntry> _loadedProfiles;

        /// <summary>
        /// Profily sestavené z databáze výrobce.
        /// </summary>
        private static Dictionary<string, TemplateProfileEntry> _defaultProfiles = new Dictionary<string, TemplateProfileEntry>();

        /// <summary>
        /// Enum.GetValues lists aliased members once per name, and Distinct keeps one entry per
        /// underlying value, so each type key value appears once in the returned list.
        /// </summary>
        public static List<TypeKeyEntry> GetTypeKeyEntries()
        {
            List<TypeKeyEntry> entries = new List<TypeKeyEntry>();
            foreach (IDMTypeKeys typeKey in Enum.GetValues(typeof(IDMTypeKeys)).Cast<IDMTypeKeys>().Distinct())
            {
                entries.Add(new TypeKeyEntry { BaseType = typeKey, Name = IDMStringHelper.GetTypeKeyName(typeKey) });
            }
            return entries;
        }

        public static List<TypeKeyClassEntry> GetTypeKeyClassEntries()
        {
            List<TypeKeyClassEntry> entries = new List<TypeKeyClassEntry>();
            foreach (IDMTypeKeyClass typeKeyClass in Enum.GetValues(typeof(IDMTypeKeyClass)).Cast<IDMTypeKeyClass>().Distinct())
            {
                entries.Add(new TypeKeyClassEntry { TypeKeyClass = typeKeyClass, Name = IDMStringHelper.GetTypeKeyClass(typeKeyClass) });
            }
            return entries;
        }

        public static List<FrontAppearanceEntry> GetFrontAppearanceEntries()
        {
            List<FrontAppearanceEntry> entries = new List<FrontAppearanceEntry>();
            foreach (IDMFrontAppearanceTypes appearanceType in Enum.GetValues(typeof(IDMFrontAppearanceTypes)).Cast<IDMFrontAppearanceTypes>().Distinct())
            {
                entries.Add(new FrontAppearanceEntry { AppearanceType = appearanceType, Name = IDMStringHelper.GetFrontAppearanceName(appearanceType) });
            }
            return entries;
        }

        public static List<CarcaseShapeEntry> GetCarcaseShapeEntries()
        {
            List<CarcaseShapeEntry> entries = new List<CarcaseShapeEntry>();
            // Unlike the enum-based lists, this one comes from the geometry builder's supported
            // basic shapes as number and name pairs, in the order the builder yields them.
            foreach ((uint number, string name) in IDMGeometryBuilder.Instance.GetSupportedCarcaseBasicShapes())
            {
                entries.Add(new CarcaseShapeEntry { Number = number, Name = name });
            }
            return entries;
        }

        public static List<MaterialKeyEntry> GetMaterialKeyEntries()
        {
            List<MaterialKeyEntry> entries = new List<MaterialKeyEntry>();
            // No Distinct here, unlike the other enum lists: if IDMMaterialKeys has aliased
            // members, the same value is added once per name returned by GetValues.
            foreach (IDMMaterialKeys materialKey in Enum.GetValues(typeof(IDMMaterialKeys)))
            {
                entries.Add(new MaterialKeyEntry { MaterialKey = materialKey, Name = IDMStringHelper.GetMaterialKeyName(materialKey) });
            }
            return entries;
        }

        public static List<ShapeKeyEntry> GetShapeKeyEntries()
        {
            List<ShapeKeyEntry> entries = new List<ShapeKeyEntry>();
            foreach (IDMShapeKeys shapeKey in Enum.GetValues(typeof(IDMShapeKeys)))
            {
                entries.Add(new ShapeKeyEntry { ShapeKey = shapeKey, Name = IDMStringHelper.GetShapeKeyName(shapeKey) });
            }
            return entries;
        }

        /// <summary>
        /// Returns IDMFeature objects rather than an entry class; each variation type is cast to
        /// uint and stored as FeatureID, so casting FeatureID back to IDMVariationTypes recovers
        /// the value.
        /// </summary>
        public static List<IDMFeature> GetVariationFeatures()
        {
            List<IDMFeature> features = new List<IDMFeature>();
            foreach (IDMVariationTypes variationType in Enum.GetValues(typeof(IDMVariationTypes)).Cast<IDMVariationTypes>().Distinct())
            {
                features.Add(new IDMFeature { FeatureID = (uint)variationType, Name = IDMStringHelper.GetVariationTypeName(variationType) });
            }
            return features;
        }

        public static List<EquipmentTypeEntry> GetEquipmentTypeEntries()
        {
            List<EquipmentTypeEntry> entries = new List<EquipmentTypeEntry>();
            foreach (IDMEquipmentTypes equipmentType in Enum.GetValues(typeof(IDMEquipmentTypes)).Cast<IDMEquipmentTypes>().Distinct())
            {
                entries.Add(new EquipmentTypeEntry { EquipmentType = equipmentType, Name = IDMStringHelper.GetEquipmentKeyName(equipmentType) });
            }
            return entries;
        }

        /// <summary>
        /// Vytvoří profil s výchozími rozměry podle basetype skříňky.
        /// </summary>
        public static IDMBasicProfile CreateDefaultBasicProfile(IDMTypeKeys typeKey, uint carcaseBasicShapeID)
        {
            IDMBasicProfile profile = new IDMBasicProfile(carcaseBasicShapeID);
            // Type-specific sizes apply only to carcase basic shape 1, and any other shape gets a
            // 500 x 500 x 500 block whatever the type key. Example: BaseCabinet with shape 1 gives
            // 600 x 550 x 800, and with shape 2 gives 500 x 500 x 500.
            if (carcaseBasicShapeID != 1u)
            {
                SetDimensions(profile, 500d, 500d, 500d);
                return profile;
            }

            // Panels, plinths and worktops get one thin dimension (depth 20, or height 60 for the
            // worktop); type keys not listed in the switch fall to the 500 cube default.
            switch (typeKey)
            {
                case IDMTypeKeys.BaseCabinet:
                    SetDimensions(profile, 600d, 550d, 800d);
                    break;
                case IDMTypeKeys.WallCabinet:
                case IDMTypeKeys.TopBoxCabinet:
                    SetDimensions(profile, 600d, 350d, 700d);
                    break;
                case IDMTypeKeys.TallCabinet:
                case IDMTypeKeys.TallApplianceCabinet:
                    SetDimensions(profile, 600d, 550d, 1900d);
                    break;
                case IDMTypeKeys.Worktop:
                    SetDimensions(profile, 1600d, 600d, 60d);
                    break;
                case IDMTypeKeys.Plinth:
                    SetDimensions(profile, 1600d, 20d, 100d);
                    break;
                case IDMTypeKeys.NichePanel:
                    SetDimensions(profile, 1600d, 20d, 600d);
                    break;
                case IDMTypeKeys.SidePanel:
                    SetDimensions(profile, 600d, 20d, 700d);
                    break;
                case IDMTypeKeys.WallPanel:
                    SetDimensions(profile, 1600d, 20d, 700d);
                    break;
                default:
                    SetDimensions(profile, 500d, 500d, 500d);
                    break;
            }
            return profile;
        }

        /// <summary>
        /// Writes width, depth and height into the profile's "b", "t" and "h" shape parameters,
        /// passing false as the third argument each time.
        /// </summary>
        private static void SetDimensions(IDMBasicProfile profile, double width, double depth, double height)
        {
            profile.SetShapeParameters("b", width, false);
            profile.SetShapeParameters("t", depth, false);
            profile.SetShapeParameters("h", height, false);
        }

        /// <summary>
        /// Sestaví výchozí profily z databáze výrobce a uloží je do souboru shapeParameters.dat.
        /// </summary>
        public static void BuildDefaultShapeParameters(IDMDatabaseInfo databaseInfo)
        {
            // Profiles accumulate in the static _defaultProfiles, which this method never clears,
            // so a second call adds only keys not yet present and then rewrites the file with
            // everything gathered so far.
            IDMManufacturerDBManager manager = IDMDbManager.Instance.GetManufacturerDBManager(databaseInfo);
            foreach (TypeKeyEntry entry in GetTypeKeyEntries())
            {
                List<IDMObject> objects = manager.GetIDMObjectsByTypeKey(entry.BaseType);
                // Because && binds tighter than ||, this keeps every non-standard object and keeps
                // standard ones only when they are at least 600 wide. Example: a standard base
                // cabinet 450 wide is dropped, but a non-standard one 450 wide stays.
                if (entry.BaseType == IDMTypeKeys.BaseCabinet)
                {
                    objects = objects.Where(o => o.Width >= 600d && o.TypeKeyClass == IDMTypeKeyClass.Standard || o.TypeKeyClass != IDMTypeKeyClass.Standard).ToList();
                }
                if (entry.BaseType == IDMTypeKeys.TallCabinet)
                {
                    objects = objects.Where(o => o.Width >= 600d && o.TypeKeyClass == IDMTypeKeyClass.Standard || o.TypeKeyClass != IDMTypeKeyClass.Standard).ToList();
                }
                // Standard wall cabinets must be at least 600 and under 800 wide and at least 450
                // high, so an 800-wide standard wall cabinet is dropped; non-standard ones all
                // pass.
                if (entry.BaseType == IDMTypeKeys.WallCabinet)
                {
                    objects = objects.Where(o => o.Width >= 600d && o.Height >= 450d && o.Width < 800d && o.TypeKeyClass == IDMTypeKeyClass.Standard || o.TypeKeyClass != IDMTypeKeyClass.Standard).ToList();
                }

                // When combination filters exist for the type key, they decide which objects
                // contribute; otherwise each object's profile is checked directly for enough shape
                // data.
                List<IDMCombinationObjectFilter> filters = IDMCombinationFilters.GetObjectFilters(entry.BaseType);
                if (filters == null)
                {
                    foreach (IDMObject idmObject in objects)
                    {
                        IDMBasicProfile profile = idmObject.BasicProfile;
                        // A profile qualifies if it exists, has a nonzero carcase shape and has at
                        // least two shape parameters, and shape 3 needs more than three. Example:
                        // shape 3 with exactly three parameters is skipped, while shape 1 with two
                        // is taken.
                        if (!(profile is null) && profile.CarcaseBasicShapeID != 0u && profile.ShapeParameters.Count >= 2
                            && (profile.CarcaseBasicShapeID != 3u || profile.ShapeParameters.Count > 3))
                        {
                            AddDefaultProfile(idmObject);
                        }
                    }
                    continue;
                }

                // An object matching several filters reaches AddDefaultProfile more than once, but
                // only its first insert for a key counts; on this path only a non-null profile is
                // required, with no shape-parameter check.
                foreach (IDMCombinationObjectFilter filter in filters)
                {
                    foreach (IDMObject idmObject in objects.Where(o => filter.IsCorrespondingFilters(o)).ToList())
                    {
                        if (!(idmObject.BasicProfile is null))
                        {
                            AddDefaultProfile(idmObject);
                        }
                    }
                }
            }

            // The folder is created first because a FileStream opened with FileMode.Create makes
            // the file but not missing directories.
            string folder = GetTemplatesFolder();
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            string filePath = folder + "\\shapeParameters.dat";
            // FileMode.Create truncates an existing shapeParameters.dat, so a successful write
            // replaces the old templates completely; any exception while writing is reported
            // through ErrorManager and not rethrown.
            try
            {
                using (FileStream stream = new FileStream(filePath, FileMode.Create))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, _defaultProfiles);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("BuildDefaultShapeParameters", ex);
            }
        }

        /// <summary>
        /// Keeps the first profile seen for each type key, class and carcase shape key and ignores
        /// later ones with the same key, so the order of the database results decides which
        /// dimensions are stored.
        /// </summary>
        private static void AddDefaultProfile(IDMObject idmObject)
        {
            string key = TemplateProfileEntry.BuildKeyFromObject(idmObject);
            if (!_defaultProfiles.ContainsKey(key))
            {
                _defaultProfiles.Add(key, new TemplateProfileEntry(idmObject));
            }
        }

        private static string GetTemplatesFolder()
        {
            // The writer and FindTemplateProfile both append shapeParameters.dat to this path, so
            // they refer to the same file.
            return Path.Combine(Priteza.Framework.Get.PritezaSettings.PritezaDataPath, "Kitchen", "Templates");
        }

        /// <summary>
        /// Najde uložený profil, který nejlépe odpovídá skříňce.
        /// </summary>
        public static IDMBasicProfile FindTemplateProfile(IDMObject idmObject)
        {
            // The file is read on the first lookup and again whenever the cache is null or empty,
            // so an empty dictionary causes a re-read on every call. A non-empty cache is not
            // refreshed after BuildDefaultShapeParameters writes a new file.
            if (_loadedProfiles == null || _loadedProfiles.Count == 0)
            {
                _loadedProfiles = LoadTemplates(GetTemplatesFolder() + "\\shapeParameters.dat");
            }
            // LoadTemplates returns null after a reported deserialization failure, and the lookup
            // then yields null.
            if (_loadedProfiles == null)
            {
                return null;
            }

            string key = TemplateProfileEntry.BuildKeyFromObject(idmObject);
            // The exact match on type key, class and carcase shape is tried first; a Clone is
            // returned so callers can edit it without changing the cached template.
            if (_loadedProfiles.ContainsKey(key))
            {
                return _loadedProfiles[key].BasicProfile.Clone();
            }
            // The second choice ignores the carcase shape: the first entry, in dictionary
            // enumeration order, with the same type key and class wins.
            foreach (KeyValuePair<string, TemplateProfileEntry> pair in _loadedProfiles)
            {
                if (idmObject.BaseType == pair.Value.TypeKey && idmObject.TypeKeyClass == pair.Value.TypeKeyClass)
                {
                    return pair.Value.BasicProfile.Clone();
                }
            }
            // The last choice ignores the class and compares the stored shape ID, turned into
            // text, with the object's CarcaseShapeNumber string; for example, shape ID 3 matches
            // "3".
            foreach (KeyValuePair<string, TemplateProfileEntry> pair in _loadedProfiles)
            {
                if (idmObject.BaseType == pair.Value.TypeKey
                    && pair.Value.BasicProfile.CarcaseBasicShapeID.ToString() == idmObject.CarcaseShapeNumber)
                {
                    return pair.Value.BasicProfile.Clone();
                }
            }
            return null;
        }

        public static Dictionary<string, TemplateProfileEntry> LoadTemplates(string filePath)
        {
            Dictionary<string, TemplateProfileEntry> templates = null;
            // FileMode.Open requires the file to exist. Only SerializationException is caught and
            // reported, so other exceptions, such as a missing file, reach the caller, and a
            // failed deserialization leaves the result null.
            using (FileStream stream = new FileStream(filePath, FileMode.Open))
            {
                try
                {
                    // DocumentSerializationBinder is set as the Binder, so type resolution during
                    // Deserialize goes through it; the writer in BuildDefaultShapeParameters sets
                    // no binder.
                    BinaryFormatter formatter = new BinaryFormatter { Binder = new DocumentSerializationBinder() };
                    templates = (Dictionary<string, TemplateProfileEntry>)formatter.Deserialize(stream);
                }
                catch (SerializationException ex)
                {
                    ErrorManager.Report("IDMKitchenTemplateManager::LoadFile", ex);
                }
            }
            return templates;
        }
    }

    /// <summary>
    /// Reprezentuje jeden záznam tabulky 1 (dole na stránce).
    /// </summary>
    class TypeKeyEntry
    {
        /// <summary>
        /// Basetype definovaný v IDMTypeKeys.cs
        /// </summary>
        public IDMTypeKeys BaseType { get; set; }

        /// <summary>
        /// Přeložený název pro basetype pomocí IDMStringHelper.GetTypeKeyName.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Returning Name lets lists and combo boxes bound to these entries show the translated
        /// name; the other entry classes below do the same.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Reprezentuje ItemsSource tabulky 2 (dole na stránce).
    /// </summary>
    class TypeKeyClassEntry
    {
        /// <summary>
        /// Typekeyclass definovaný v IDMTypeKeyClass.cs
        /// </summary>
        public IDMTypeKeyClass TypeKeyClass { get; set; }

        /// <summary>
        /// Přeložené Basetype pomocí IDMStringHelper.GetTypeKeyClass;
        /// </summary>
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Reprezentuje ItemsSource tabulky 3 (dole na stránce).
    /// </summary>
    class FrontAppearanceEntry
    {
        /// <summary>
        /// Enum definovaný v IDMFrontAppearanceTypes.cs
        /// </summary>
        public IDMFrontAppearanceTypes AppearanceType { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Reprezentuje dataknot v nápovědě IDM atributu z dokumentu k IDM.
    /// </summary>
    class MaterialKeyEntry
    {
        /// <summary>
        /// Enum definovaný v IDMMaterialKeys.cs
        /// </summary>
        public IDMMaterialKeys MaterialKey { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Reprezentuje model v nápovědě IDM atributu z dokumentu k IDM.
    /// </summary>
    class ShapeKeyEntry
    {
        /// <summary>
        /// Enum definovaný v IDMShapeKeys.cs
        /// </summary>
        public IDMShapeKeys ShapeKey { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Definuje všechny idmbasicshapes definované v nápovědě k IDM atributu z dokumentu k IDM.
    /// </summary>
    class CarcaseShapeEntry
    {
        /// <summary>
        /// Hodnota 99999999.
        /// </summary>
        public static readonly UInt32 PlaceholderNumber = 99_999_999;
        /// <summary>
        /// Hodnota 99999998.
        /// </summary>
        public static readonly UInt32 SecondPlaceholderNumber = 99_999_998;
        /// <summary>
        /// Hodnota 0
        /// </summary>
        public static readonly UInt32 EmptyNumber = 0;

        /// <summary>
        /// Reprezentuje jeden záznam.
        /// </summary>
        public UInt32 Number { get; set; }

        /// <summary>
        /// Reprezentuje název záznamu.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Builds "number;  name", with every "IDM" removed from the name, and appends ";  Corner"
        /// when IDMUtils.IsCornerCarcassShape accepts the number. Example: number 12 and name
        /// "IDMBox" give "12;  Box", plus ";  Corner" if 12 counts as a corner shape.
        /// </summary>
        public override string ToString()
        {
            string s = "";
            if(IDMUtils.IsCornerCarcassShape(Number))
            {
                s = ";  Corner";
            }
            return Number + ";  " + Name.Replace("IDM", "") + s;
        }
    }

    /// <summary>
    /// Reprezentuje ItemsSource tabulky 4 (dole na stránce).
    /// </summary>
    class EquipmentTypeEntry
    {
        /// <summary>
        /// Enum definovaný v IDMEquipmentTypes.cs
        /// </summary>
        public IDMEquipmentTypes EquipmentType { get; set; }

        /// <summary>
        /// Sequential number definovaný v .m2i prefabu
        /// </summary>
        public uint SEQUENCE_NO { get; set; }

        /// <summary>
        /// Tato třída mapuje xml nápovědy k vysunutí spotřebiče IDMTKInstallationRecessXMLReader.cs
        /// na spotřebič
        /// </summary>
        public IDMTKInstallationRecess InstallationRecess { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }


    /// <summary>
    /// slouží k ukládání správné šířky skříňky
    /// </summary>
    [Serializable]
    public class TemplateProfileEntry
    {
        /// <summary>
        /// Stores the given profile instance as it is, so the entry and the caller share it.
        /// </summary>
        public TemplateProfileEntry(IDMTypeKeys typeKey, IDMTypeKeyClass typeKeyClass, Priteza.Datamodel.Priteza.Datamodel.IDM.IDMBasicProfile basicProfile)
        {
            TypeKey = typeKey;
            TypeKeyClass = typeKeyClass; 
            BasicProfile = basicProfile;
        }
        /// <summary>
        /// Passes a Clone of the object's profile rather than the object's own instance; a null
        /// BasicProfile would throw here, which is why callers check it first.
        /// </summary>
        public TemplateProfileEntry(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject) :
            this(idmObject.BaseType, idmObject.TypeKeyClass, idmObject.BasicProfile.Clone())
        {

        }

        /// <summary>
        /// Gives the same text as BuildKeyFromObject for an object with the same type key, class
        /// and carcase shape, so an entry's CacheKey equals the dictionary key it was stored under.
        /// </summary>
        public string CacheKey
        {
            get
            {
                return BuildKey(TypeKey, TypeKeyClass, BasicProfile.CarcaseBasicShapeID);
            }
        }

        /// <summary>
        /// The key is the type key value, class value and carcase shape ID joined by underscores;
        /// for example, enum values 2 and 1 with shape 1 give "2_1_1".
        /// </summary>
        public string BuildKey(IDMTypeKeys typeKey, IDMTypeKeyClass typeKeyClass, uint carcaseBasicShapeID)
        {
            return ((uint)typeKey) + "_" + ((uint)typeKeyClass) + "_" + (carcaseBasicShapeID);
        }
        /// <summary>
        /// The ?. makes a null BasicProfile end the key with an empty segment, such as "2_1_",
        /// instead of throwing, because a null concatenates as empty text.
        /// </summary>
        public static string BuildKeyFromObject(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject ido)
        {
            return ((uint)ido.BaseType) + "_" + ((uint)ido.TypeKeyClass) + "_" + ido.BasicProfile?.CarcaseBasicShapeID;
        }

        /// <summary>
        /// Reprezentuje basetype pro skříňku.
        /// </summary>
        public IDMTypeKeys TypeKey { get; set; }
        /// <summary>
        /// Together with TypeKey, this forms the second-choice match in FindTemplateProfile when no
        /// entry has the exact key.
        /// </summary>
        public IDMTypeKeyClass TypeKeyClass { get; set; }

        /// <summary>
        /// Profil s velikostí.
        /// </summary>
        public Priteza.Datamodel.Priteza.Datamodel.IDM.IDMBasicProfile BasicProfile { get; set; }
    }
}
