/*
 * Gathers the version of the program and of each installed data set into VersionInfo entries, each
 * tagged with a VersionType, a name and an ID. GetVersions calls the per-kind methods in a fixed
 * order: program, tile brands, sanitary databases, sanitary additional info, material databases,
 * help. Each of these methods is public and also works alone. Both sanitary lists are cut down to
 * one entry per Name, and the highest Version wins. Tile brands and sanitary databases that throw
 * are reported through ErrorManager and skipped, so one bad entry does not stop the rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.drametro;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;

using Version = Priteza.CommonInternet.TransferData.Version;

namespace Priteza.InternetUpdate
{
    /// <summary>
    /// Collects the versions of the program and of all installed databases
    /// so they can be compared with the versions on the update service.
    /// </summary>
    public class VersionManager
    {
        /// <summary>
        /// Every member is static, so no instance is needed and none can be made from outside.
        /// </summary>
        private VersionManager()
        {
        }

        /// <summary>
        /// Builds a new list on each call. The program entry is added only when it is not null; the
        /// help entry is added exactly as returned.
        /// </summary>
        public static List<VersionInfo> GetVersions()
        {
            List<VersionInfo> versions = new List<VersionInfo>();

            VersionInfo programVersion = GetPritezaVersionInfo();
            if (programVersion != null)
            {
                versions.Add(programVersion);
            }

            // Passing false means the tile method neither opens nor closes the tile database
            // connection, so it reads through whatever connection state the caller left.
            versions.AddRange(GetVersionInfoOfTileBrands(false));
            versions.AddRange(GetVersionInfoOfSanitaryDatabases());
            versions.AddRange(GetVersionInfoOfSanitaryEddtionalInfo());
            versions.AddRange(GetVersionInfoOfMaterialDatabases());
            versions.Add(GetHelpVersion());
            return versions;
        }

        /// <summary>
        /// With closeConnection true, the connection is opened just for GetBrands and closed right
        /// after; with false, opening and closing are left to the caller. A dictionary value is
        /// used only if it is a Brand that has images and is not one of the two excluded IDs. A
        /// brand that throws is reported and skipped, so the result can be shorter than the
        /// collection.
        /// </summary>
        public static List<VersionInfo> GetVersionInfoOfTileBrands(bool closeConnection = true)
        {
            List<VersionInfo> versions = new List<VersionInfo>();

            if (closeConnection)
            {
                TileDBManager.OpenConnection();
            }
            BrandCollection brands = TileDBManager.GetBrands(false);
            if (closeConnection)
            {
                TileDBManager.CloseConnection();
            }

            foreach (DictionaryEntry entry in brands)
            {
                try
                {
                    Brand brand = entry.Value as Brand;
                    if (brand == null)
                        continue;
                    if (!brand.HasImages)
                        continue;
                    // Brand IDs 333 and 555 are always left out, even when they have images.
                    if (brand.BrandID == 333u)
                        continue;
                    if (brand.BrandID == 555u)
                        continue;

                    versions.Add(GetVersionInfoOfTileBrand(brand));
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("VersionManager::GetVersionInfoOfTileBrands()", ex);
                }
            }
            return versions;
        }

        /// <summary>
        /// Builds the tile entry: Version from LastUpdate, Name from ShortName, ID from BrandID as
        /// a decimal string, Type Tiles. brand must not be null, because it is dereferenced at
        /// once.
        /// </summary>
        public static VersionInfo GetVersionInfoOfTileBrand(Brand brand)
        {
            VersionInfo versionInfo = new VersionInfo();
            versionInfo.Version = new Version(brand.LastUpdate);
            // When user settings exist and their customer check passes, the version is rebuilt
            // from year, month, day and hour only, so a LastUpdate at 14:35 and one at 14:05 on
            // the same day give equal versions.
            if (PritezaSettings.CurrentUserSettings != null && PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                versionInfo.Version = new Version(brand.LastUpdate.Year, brand.LastUpdate.Month, brand.LastUpdate.Day, brand.LastUpdate.Hour);
            }
            versionInfo.Name = brand.ShortName;
            versionInfo.Type = VersionType.Tiles;
            versionInfo.ID = brand.BrandID.ToString();
            return versionInfo;
        }

        /// <summary>
        /// Collects Drametro and Sani databases, then IDM ones, and reduces them to one entry per
        /// manufacturer name. A failing database is reported and skipped.
        /// </summary>
        public static List<VersionInfo> GetVersionInfoOfSanitaryDatabases()
        {
            List<VersionInfo> versions = new List<VersionInfo>();

            foreach (ISanitaryDatabase database in SanitaryDatabaseManager.Instance.GetAllDatabases())
            {
                try
                {
                    VersionInfo versionInfo = null;
                    if (database.DatabaseType == SanitaryDatabaseTypes.Drametro)
                    {
                        versionInfo = GetVersionInfoOfDrametroDB(database);
                    }
                    else if (database.DatabaseType == SanitaryDatabaseTypes.Sani)
                    {
                        versionInfo = GetVersionInfoOfSaniDB(database);
                    }

                    // The helpers return null for databases they skip (wrong class, no data, a
                    // listed or custom ID); this check drops those without any report.
                    if (versionInfo != null)
                    {
                        versions.Add(versionInfo);
                    }
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("VersionManager::GetVersionInfoOfSanutaryDatabases()", ex);
                }
            }

            // IDM databases come from a separate call, so the first loop only maps Drametro and Sani
            // types.
            foreach (ISanitaryDatabase database in SanitaryDatabaseManager.Instance.GetIDMDatabases(false))
            {
                try
                {
                    VersionInfo versionInfo = null;
                    // The type is checked again, so anything from GetIDMDatabases that is not IDM
                    // adds nothing.
                    if (database.DatabaseType == SanitaryDatabaseTypes.IDM)
                    {
                        versionInfo = GetVersionInfoOfIDMDB(database);
                    }

                    if (versionInfo != null)
                    {
                        versions.Add(versionInfo);
                    }
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("VersionManager::GetVersionInfoOfSanutaryDatabases()", ex);
                }
            }

            // Keep only the newest version per manufacturer name
            Dictionary<string, VersionInfo> newestByName = new Dictionary<string, VersionInfo>();
            // Name is the dictionary key and must not be null: Dictionary throws on a null key,
            // and this loop is outside the try blocks. Only a strictly greater Version replaces
            // the kept entry, so ties keep the earlier one. For example, a first "A" at 2.0 and a
            // later "A" at 2.0 keep the first, while a later "A" at 3.0 replaces it.
            foreach (VersionInfo versionInfo in versions)
            {
                if (!newestByName.ContainsKey(versionInfo.Name))
                {
                    newestByName.Add(versionInfo.Name, versionInfo);
                }
                else if (newestByName[versionInfo.Name].Version < versionInfo.Version)
                {
                    newestByName[versionInfo.Name] = versionInfo;
                }
            }

            // Dictionary enumeration order is not specified, so callers should not rely on the
            // order of the returned entries.
            return newestByName.Values.ToList();
        }

        /// <summary>
        /// Single-database form covering all three types, IDM included. An unknown type, a skipped
        /// database or an exception gives null, and an exception is reported rather than thrown.
        /// </summary>
        public static VersionInfo GetVersionInfoOfSanitaryDatabase(ISanitaryDatabase sanitaryDatabase)
        {
            VersionInfo versionInfo = null;
            try
            {
                if (sanitaryDatabase.DatabaseType == SanitaryDatabaseTypes.Drametro)
                {
                    versionInfo = GetVersionInfoOfDrametroDB(sanitaryDatabase);
                }
                else if (sanitaryDatabase.DatabaseType == SanitaryDatabaseTypes.Sani)
                {
                    versionInfo = GetVersionInfoOfSaniDB(sanitaryDatabase);
                }
                else if (sanitaryDatabase.DatabaseType == SanitaryDatabaseTypes.IDM)
                {
                    versionInfo = GetVersionInfoOfIDMDB(sanitaryDatabase);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("VersionManager::GetVersionInfoOfSanutaryDatabase(ISanitaryDatabase)", ex);
            }
            return versionInfo;
        }

        /// <summary>
        /// Returns null for a non-Drametro object, a missing DrametroDb or a listed short name;
        /// otherwise the version is stock version then model version, both parsed from text.
        /// </summary>
        public static VersionInfo GetVersionInfoOfDrametroDB(ISanitaryDatabase sanitaryDatabase)
        {
            DrametroDatabase drametroDatabase = sanitaryDatabase as DrametroDatabase;
            if (drametroDatabase == null || drametroDatabase.DrametroDb == null)
                return null;

            IDrametroDB drametroDb = drametroDatabase.DrametroDb;
            // Drametro databases whose short name is in this list get no version entry.
            if (SaniDBManager.Instance.OriginalDrametroIDs.Contains(drametroDb.ShortName))
                return null;

            VersionInfo versionInfo = new VersionInfo();

            double stockVersionValue = 0d;
            // TryParse leaves 0 when the text is null or cannot be parsed, so a missing stock
            // version becomes 0. Invariant culture makes the dot the decimal separator, and the
            // int cast truncates: "12.9" gives 12.
            double.TryParse(drametroDb.DBBestandsVersion?.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out stockVersionValue);
            int stockVersion = (int)stockVersionValue;

            double modelVersionValue = 0d;
            double.TryParse(drametroDb.DBModellVersion?.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out modelVersionValue);
            // Traced for 4.7: (int)4.7 is 4, and 4.7 % 1 is 0.7, whose int cast is 0, so
            // modelVersion is 4. The result of x % 1 always lies strictly between -1 and 1, so its
            // cast adds 0.
            int modelVersion = (int)modelVersionValue + (int)(modelVersionValue % 1d);

            versionInfo.Version = new Version(stockVersion, modelVersion);
            // HerstellerName becomes the key for the per-name reduction; ShortName serves as the
            // ID.
            versionInfo.Name = drametroDb.HerstellerName;
            versionInfo.Type = VersionType.Sanitary;
            versionInfo.ID = drametroDb.ShortName;
            return versionInfo;
        }

        /// <summary>
        /// Returns null for a non-Sani object, a missing Database, or a BrandID that equals or
        /// starts with CUSTOM_DATABASE_ID. A null BrandID throws at StartsWith; the callers in this
        /// class catch and report that.
        /// </summary>
        public static VersionInfo GetVersionInfoOfSaniDB(ISanitaryDatabase sanitaryDatabase)
        {
            SaniDatabase saniDatabase = sanitaryDatabase as SaniDatabase;
            if (saniDatabase == null || saniDatabase.Database == null)
                return null;

            // Custom databases are not updated online
            if (saniDatabase.Database.BrandID == SaniDBInfo.CUSTOM_DATABASE_ID)
                return null;
            if (saniDatabase.Database.BrandID.StartsWith(SaniDBInfo.CUSTOM_DATABASE_ID))
                return null;

            SaniDBInfo databaseInfo = saniDatabase.Database;
            VersionInfo versionInfo = new VersionInfo();
            versionInfo.Version = new Version(databaseInfo.Updated);
            // NativeBrandName, not BrandName, is the Name used as the key for the per-name
            // reduction.
            versionInfo.Name = databaseInfo.NativeBrandName;
            versionInfo.TranslatedName = databaseInfo.BrandName;
            versionInfo.Type = VersionType.Sanitary;
            versionInfo.ID = databaseInfo.BrandID;
            return versionInfo;
        }

        public static VersionInfo GetVersionInfoOfIDMDB(ISanitaryDatabase sanitaryDatabase)
        {
            IDMSanitaryDatabase idmDatabase = sanitaryDatabase as IDMSanitaryDatabase;
            if (idmDatabase == null || idmDatabase.Database == null)
                return null;

            IDMDatabaseInfo databaseInfo = idmDatabase.Database;
            VersionInfo versionInfo = new VersionInfo();
            // System.Version marks missing parts with -1; they count as 0 here.
            versionInfo.Version = new Version(databaseInfo.Version.Major, databaseInfo.Version.Minor,
                Math.Max(databaseInfo.Version.Build, 0), Math.Max(databaseInfo.Version.Revision, 0));
            versionInfo.Name = databaseInfo.NativeBrandName;
            versionInfo.TranslatedName = databaseInfo.Name;
            versionInfo.Type = VersionType.Sanitary;
            versionInfo.ID = databaseInfo.ID;
            return versionInfo;
        }

        /// <summary>
        /// One additional-info entry per Drametro database. Databases without additional info report
        /// 0.0.0, so any server version is newer.
        /// </summary>
        public static List<VersionInfo> GetVersionInfoOfSanitaryEddtionalInfo()
        {
            List<VersionInfo> versions = new List<VersionInfo>();

            // Unlike GetVersionInfoOfDrametroDB, no OriginalDrametroIDs filter applies here, so
            // those databases get an entry too. Nothing catches exceptions, so one thrown by a
            // database or by GetAdditionalInfo reaches the caller of GetVersions.
            foreach (ISanitaryDatabase database in SanitaryDatabaseManager.Instance.GetAllDatabases())
            {
                if (database.DatabaseType != SanitaryDatabaseTypes.Drametro)
                    continue;

                DrametroDatabase drametroDatabase = database as DrametroDatabase;
                if (drametroDatabase == null)
                    continue;
                if (drametroDatabase.DrametroDb == null)
                    continue;

                IDrametroDB drametroDb = drametroDatabase.DrametroDb;
                VersionInfo versionInfo = new VersionInfo();
                if (drametroDb.HasAdditionaInfoDB)
                {
                    AdditionalInfoDrametro additionalInfo = drametroDb.GetAdditionalInfo();
                    // Only year, month and day are kept, so two updates on the same day give equal
                    // versions.
                    versionInfo.Version = new Version(additionalInfo.Updated.Year, additionalInfo.Updated.Month, additionalInfo.Updated.Day);
                }
                else
                {
                    versionInfo.Version = new Version(0, 0, 0);
                }
                versionInfo.Name = drametroDb.HerstellerName;
                versionInfo.Type = VersionType.SanitaryAdditionalInfo;
                versionInfo.ID = drametroDb.ShortName;
                versions.Add(versionInfo);
            }

            // Keep only the newest version per manufacturer name
            Dictionary<string, VersionInfo> newestByName = new Dictionary<string, VersionInfo>();
            // Same reduction as for the databases: ties keep the earlier entry, and a 0.0.0 entry
            // loses to a same-name entry that has additional info.
            foreach (VersionInfo versionInfo in versions)
            {
                if (!newestByName.ContainsKey(versionInfo.Name))
                {
                    newestByName.Add(versionInfo.Name, versionInfo);
                }
                else if (newestByName[versionInfo.Name].Version < versionInfo.Version)
                {
                    newestByName[versionInfo.Name] = versionInfo;
                }
            }

            return newestByName.Values.ToList();
        }

        public static List<VersionInfo> GetVersionInfoOfMaterialDatabases()
        {
            List<VersionInfo> versions = new List<VersionInfo>();

            // Only the exact custom brand ID is skipped here, unlike the StartsWith check for Sani
            // databases. Nothing in this loop catches exceptions.
            foreach (MaterialLibraryManufacturerDBManager manufacturerDBManager in MaterialLibraryDBManager.Instance.GetManufacturerDBManagers())
            {
                if (manufacturerDBManager.DBInfo.BrandID == MaterialBrand.CUSTOM_DATABASE_ID)
                    continue;

                versions.Add(GetVersionInfoOfMaterialDatabase(manufacturerDBManager.DBInfo));
            }
            return versions;
        }

        /// <summary>
        /// A null brand gives null; otherwise Name is NativeName, ID is BrandID, and Version is
        /// built from Updated.
        /// </summary>
        public static VersionInfo GetVersionInfoOfMaterialDatabase(MaterialBrand materialDatabase)
        {
            if (materialDatabase == null)
                return null;

            VersionInfo versionInfo = new VersionInfo();
            versionInfo.Version = new Version(materialDatabase.Updated);
            versionInfo.Name = materialDatabase.NativeName;
            versionInfo.Type = VersionType.Material;
            versionInfo.ID = materialDatabase.BrandID;
            return versionInfo;
        }

        public static VersionInfo GetPritezaVersionInfo()
        {
            // The version comes from parsing the ProductVersion string, and the product name fills
            // both the first and fourth constructor arguments.
            Version version = Version.FromString(ProductVersionInfo.ProductVersion);
            string productName = ProductVersionInfo.ProductName;
            return new VersionInfo(productName, version, VersionType.Program, productName);
        }

        /// <summary>
        /// Reads the help version from a per-language .ver file in the Help folder under
        /// AllUsersDataPath. CurrentUserSettings must be set, because unlike
        /// GetVersionInfoOfTileBrand this method does not check it for null.
        /// </summary>
        public static VersionInfo GetHelpVersion()
        {
            string helpPath = Path.Combine(PritezaSettings.AllUsersDataPath, "Help");

            string versionFileName;
            // Croatian and Serbian share the _cr file, and Spanish and Catalan share the _es file;
            // English and any language not listed use _en.
            switch (PritezaSettings.CurrentUserSettings.CurrentLanguage)
            {
                case "German":
                    versionFileName = "PriteZaHelp_de.ver";
                    break;
                case "Russian":
                    versionFileName = "PriteZaHelp_ru.ver";
                    break;
                case "Slovenian":
                    versionFileName = "PriteZaHelp_sl.ver";
                    break;
                case "Croatian":
                case "Serbian":
                    versionFileName = "PriteZaHelp_cr.ver";
                    break;
                case "French":
                    versionFileName = "PriteZaHelp_fr.ver";
                    break;
                case "Dutch":
                    versionFileName = "PriteZaHelp_nl.ver";
                    break;
                case "English":
                    versionFileName = "PriteZaHelp_en.ver";
                    break;
                case "Spanish":
                case "Catalan":
                    versionFileName = "PriteZaHelp_es.ver";
                    break;
                case "Czech":
                    versionFileName = "PriteZaHelp_cz.ver";
                    break;
                case "Hungarian":
                    versionFileName = "PriteZaHelp_hu.ver";
                    break;
                case "Italian":
                    versionFileName = "PriteZaHelp_it.ver";
                    break;
                case "Romanian":
                    versionFileName = "PriteZaHelp_ro.ver";
                    break;
                case "Polish":
                    versionFileName = "PriteZaHelp_pl.ver";
                    break;
                case "Greek":
                    versionFileName = "PriteZaHelp_gr.ver";
                    break;
                default:
                    versionFileName = "PriteZaHelp_en.ver";
                    break;
            }

            string versionFilePath = Path.Combine(helpPath, versionFileName);

            // A missing file leaves version 0.0; otherwise the whole file text, not just its first
            // line, goes to FromString.
            Version helpVersion = new Version(0, 0);
            if (File.Exists(versionFilePath))
            {
                helpVersion = Version.FromString(File.ReadAllText(versionFilePath));
            }

            // The name follows the user's language, not the file: a Catalan user gets "Catalan
            // Help" while the _es file is read.
            string helpName = PritezaSettings.CurrentUserSettings.CurrentLanguage + " Help";
            return new VersionInfo(helpName, helpVersion, VersionType.Help, helpName);
        }
    }
}
