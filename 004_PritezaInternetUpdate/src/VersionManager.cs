/*
 * Collects the versions of the locally installed updatable parts as VersionInfo entries: the
 * application, tile brands, sanitary manufacturer databases and their additional-info data,
 * material libraries and help files. GetVersions calls one collector per kind in a fixed order.
 * Each collector reads its databases through shared manager singletons and skips custom or
 * excluded entries. Several collectors report a failing item through ErrorManager and continue.
 * The sanitary collectors also reduce entries that share a Name to the one with the greatest
 * Version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework;
using Priteza.CommonInternet;
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Drametro;
using Priteza.Framework.DB.Drametro;
using static Priteza.Framework.Get;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.DB.Sani;
using Priteza.Datamodel.Architect.SanitaryObjects;
using System.Globalization;
using Priteza.Framework.Sanitary;
using System.IO;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework.DB.MaterialLibrary;

namespace Priteza.InternetUpdate
{
    /// <summary>
    /// Exposes only static members; the private constructor prevents instances.
    /// </summary>
    public class VersionManager
    {
        private VersionManager()
        {
        }

        /// <summary>
        /// Builds the full list in this order: the application entry, tile brands, sanitary
        /// databases, additional-info entries, material databases, then one help entry.
        /// </summary>
        public static List<VersionInfo> GetVersions()
        {
            List<VersionInfo> versionInfos = new List<VersionInfo>();

            //add priteza version
            VersionInfo pritezaInfo = VersionManager.GetPritezaVersionInfo();
            if (pritezaInfo != null)
                versionInfos.Add(pritezaInfo);

            // Passes false, so this call neither opens nor closes the tile database connection,
            // and GetBrands runs on whatever connection state the tile manager already has.
            versionInfos.AddRange(VersionManager.GetVersionInfoOfTileBrands(false));

            versionInfos.AddRange(VersionManager.GetVersionInfoOfSanitaryDatabases());

            versionInfos.AddRange(VersionManager.GetVersionInfoOfSanitaryEddtionalInfo());

            versionInfos.AddRange(VersionManager.GetVersionInfoOfMaterialDatabases());
            

            //add help versions
            versionInfos.Add(VersionManager.GetHelpVersion());

            return versionInfos;
        }

        /// <summary>
        /// With closeConnection true (the default), the method opens the tile connection itself and
        /// closes it right after GetBrands, before the brands are converted. A failure in GetBrands
        /// is not caught and reaches the caller. A failure for one brand is reported and only that
        /// brand is skipped. Brands that are not Brand objects, have no images, or carry brand ID
        /// 333 or 555 produce no entry.
        /// </summary>
        public static List<VersionInfo> GetVersionInfoOfTileBrands(bool closeConnection=true)
        {
            List<VersionInfo> versionInfos = new List<VersionInfo>();
            if (closeConnection)
                Priteza.Framework.Get.TileDBManager.OpenConnection();

            Priteza.Datamodel.Tiles.BrandCollection brands = Priteza.Framework.Get.TileDBManager.GetBrands(false);
            if (closeConnection)
                Priteza.Framework.Get.TileDBManager.CloseConnection();

            // The brand collection is enumerated as dictionary entries, and only each entry's
            // Value is used.
            foreach (System.Collections.DictionaryEntry entry in brands)
            {
                try
                {
                    Priteza.Datamodel.Tiles.Brand brand = entry.Value as Priteza.Datamodel.Tiles.Brand;
                    if (brand == null)
                        continue;

                    if (!brand.HasImages)
                        continue;

                    if (brand.BrandID == 333)
                        continue;

                    if (brand.BrandID == 555)
                        continue;

                    VersionInfo vInfo = VersionManager.GetVersionInfoOfTileBrand(brand);
                    versionInfos.Add(vInfo);
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("VersionManager::GetVersionInfoOfTileBrands()", ex);
                }
            }

            return versionInfos;
        }

        /// <summary>
        /// Uses the brand's LastUpdate as the version and the numeric BrandID, as a string, as the
        /// ID. When user settings exist and the customer check on them returns true, the version is
        /// built from year, month, day and hour only. In that case updates at 14:05 and 14:50 on
        /// the same day give equal versions.
        /// </summary>
        public static VersionInfo GetVersionInfoOfTileBrand(Priteza.Datamodel.Tiles.Brand brand)
        {
            VersionInfo vInfo = new VersionInfo();
            vInfo.Version = new global::Priteza.CommonInternet.TransferData.Version(brand.LastUpdate);
            if (PritezaSettings.CurrentUserSettings != null)
                if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
                    vInfo.Version = new Priteza.CommonInternet.TransferData.Version(brand.LastUpdate.Year, brand.LastUpdate.Month, brand.LastUpdate.Day, brand.LastUpdate.Hour);

            vInfo.Name = brand.ShortName;
            vInfo.Type = VersionType.Tile;
            vInfo.ID = brand.BrandID.ToString();

            return vInfo;
        }

        /// <summary>
        /// Asks SanitaryDatabaseManager for every database and converts each one by its
        /// DatabaseType. Types other than Drametro and Sani, and conversions that return null, add
        /// nothing. An exception for one database is reported and that database is skipped.
        /// </summary>
        public static List<VersionInfo> GetVersionInfoOfSanitaryDatabases()
        {
            List<VersionInfo> versionInfos = new List<VersionInfo>();
            List<ISanitaryDatabase> databases = SanitaryDatabaseManager.Instance.GetAllDatabases();
            foreach (ISanitaryDatabase sanitaryDatabase in databases)
            {
                try
                {
                    VersionInfo info = null;
                    if (sanitaryDatabase.DatabaseType == SanitaryDatabaseTypes.Drametro)
                    {
                        info = VersionManager.GetVersionInfoOfDrametroDB(sanitaryDatabase);
                    }
                    else if (sanitaryDatabase.DatabaseType == SanitaryDatabaseTypes.Sani)
                    {
                        info = VersionManager.GetVersionInfoOfSaniDB(sanitaryDatabase);
                    }

                    if (info != null)
                        versionInfos.Add(info);
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("VersionManager::GetVersionInfoOfSanutaryDatabases()", ex);
                }
            }


            // Keeps one entry per Name. The stored entry is replaced only when its Version is less
            // than a later entry's, so equal versions keep the first one seen. A Drametro database
            // and a Sani database with the same manufacturer name therefore collapse into one
            // entry.
            Dictionary<String, VersionInfo> dict = new Dictionary<string, VersionInfo>();
            foreach (VersionInfo v in versionInfos)
            {
                if (!dict.ContainsKey(v.Name))
                {
                    dict.Add(v.Name, v);
                    continue;
                }

                if (dict[v.Name].Version < v.Version)
                    dict[v.Name] = v;
            }

            // The result follows the dictionary's enumeration order, which need not match the
            // order of discovery.
            versionInfos = dict.Values.ToList();

            return versionInfos;
        }

        /// <summary>
        /// Converts one database the same way as the loop in GetVersionInfoOfSanitaryDatabases, but
        /// without merging by Name. Returns null for other types and skipped databases, and returns
        /// null after reporting an exception.
        /// </summary>
        public static VersionInfo GetVersionInfoOfSanitaryDatabase(ISanitaryDatabase sanitaryDatabase)
        {
            VersionInfo info = null;
            try
            {
                if (sanitaryDatabase.DatabaseType == SanitaryDatabaseTypes.Drametro)
                {
                    info = VersionManager.GetVersionInfoOfDrametroDB(sanitaryDatabase);
                }
                else if (sanitaryDatabase.DatabaseType == SanitaryDatabaseTypes.Sani)
                {
                    info = VersionManager.GetVersionInfoOfSaniDB(sanitaryDatabase);
                }

                
            }
            catch (Exception ex)
            {
                ErrorManager.Report("VersionManager::GetVersionInfoOfSanutaryDatabase(ISanitaryDatabase)", ex);
            }

            return info;
        }

        /// <summary>
        /// Returns null for non-Drametro databases, for a missing DrametroDb, and for IDs listed in
        /// OriginalDrametroIDs. int.Parse throws if DBBestandsVersion is not an integer.
        /// </summary>
        public static VersionInfo GetVersionInfoOfDrametroDB(ISanitaryDatabase sanitaryDatabase)
        {
            DrametroDatabase sanitaryDrametroDatabase = sanitaryDatabase as DrametroDatabase;
            if (sanitaryDrametroDatabase == null || sanitaryDrametroDatabase.DrametroDb == null)
                return null;

            IDrametroDB drametroDb = sanitaryDrametroDatabase.DrametroDb;
            if (SaniDBManager.Instance.OriginalDrametroIDs.Contains(drametroDb.ShortName))
                return null;
            
            VersionInfo info = new VersionInfo();
            // DBBestandsVersion supplies the year part of the version.
            int year = int.Parse(drametroDb.DBBestandsVersion);
            double db_model = 0;
            // If DBModellVersion does not parse, db_model stays 0 and the month part becomes 0.
            double.TryParse(drametroDb.DBModellVersion, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out db_model);
            // The fractional part is below 1 in magnitude, so its cast adds 0: "4.7" gives 4 +
            // (int)0.7 = 4.
            int month = (int)db_model + (int)(db_model % 1);

            info.Version = new global::Priteza.CommonInternet.TransferData.Version(year, month);
            info.Name = drametroDb.HerstellerName;
            info.Type = VersionType.Sani;
            info.ID = drametroDb.ShortName;

            return info;
        }

        /// <summary>
        /// Returns null when the database is not a SaniDatabase, has no Database info, or has a
        /// BrandID that starts with CUSTOM_DATABASE_ID. Otherwise the entry takes its version from
        /// Updated, its Name from NativeBrandName and its TranslatedName from BrandName.
        /// </summary>
        public static VersionInfo GetVersionInfoOfSaniDB(ISanitaryDatabase sanitaryDatabase)
        {
            SaniDatabase sanitarySaniDatabase = sanitaryDatabase as SaniDatabase;
            if (sanitarySaniDatabase == null || sanitarySaniDatabase.Database == null)
                return null;

            if (sanitarySaniDatabase.Database.BrandID == SaniDBInfo.CUSTOM_DATABASE_ID)
                return null;

            if (sanitarySaniDatabase.Database.BrandID.StartsWith(SaniDBInfo.CUSTOM_DATABASE_ID))
                return null;

            SaniDBInfo dbInfo = sanitarySaniDatabase.Database;
            VersionInfo info = new VersionInfo()
            {
                Version = new global::Priteza.CommonInternet.TransferData.Version(dbInfo.Updated),
                Name = dbInfo.NativeBrandName,
                TranslatedName = dbInfo.BrandName,
                Type = VersionType.Sani,
                ID = dbInfo.BrandID
            };

            return info;
        }

        /// <summary>
        /// Uses the same Name (HerstellerName) and ID (ShortName) as GetVersionInfoOfDrametroDB, so
        /// a database and its additional info differ only by Type. Unlike that method, this one
        /// does not skip IDs in OriginalDrametroIDs and catches no exceptions, so a failure in
        /// GetAdditionalInfo ends the whole call.
        /// </summary>
        public static List<VersionInfo> GetVersionInfoOfSanitaryEddtionalInfo()
        {
            List<VersionInfo> versionInfos = new List<VersionInfo>();
            List<ISanitaryDatabase> databases = SanitaryDatabaseManager.Instance.GetAllDatabases();
            foreach (ISanitaryDatabase sanitaryDatabase in databases)
            {
                // Only Drametro databases produce additional-info entries. A database whose cast or
                // DrametroDb fails is skipped.
                if (sanitaryDatabase.DatabaseType == SanitaryDatabaseTypes.Drametro)
                {
                    DrametroDatabase sanitaryDrametroDatabase = sanitaryDatabase as DrametroDatabase;
                    if (sanitaryDrametroDatabase == null)
                        continue;
                    if (sanitaryDrametroDatabase.DrametroDb == null)
                        continue;

                    IDrametroDB drametroDb = sanitaryDrametroDatabase.DrametroDb;
                    VersionInfo info = new VersionInfo();

                    

                    // Only the date part of Updated is used; without an additional-info database
                    // the version is 0.0.0.
                    if (drametroDb.HasAdditionaInfoDB)
                    {
                        Priteza.Datamodel.Priteza.Datamodel.drametro.AdditionalInfoDrametro additionalInfo = drametroDb.GetAdditionalInfo();
                        info.Version = new global::Priteza.CommonInternet.TransferData.Version(additionalInfo.Updated.Year, additionalInfo.Updated.Month, additionalInfo.Updated.Day);
                    }
                    else
                    {
                        info.Version = new global::Priteza.CommonInternet.TransferData.Version(0, 0, 0);
                    }

                    info.Name = drametroDb.HerstellerName;
                    info.Type = VersionType.SaniAdditionalInfo;
                    info.ID = drametroDb.ShortName;

                    versionInfos.Add(info);
                }
            }

            // Merges by Name as in GetVersionInfoOfSanitaryDatabases: a greater Version replaces
            // the stored entry, and ties keep the first.
            Dictionary<String, VersionInfo> dict = new Dictionary<string, VersionInfo>();
            foreach (VersionInfo v in versionInfos)
            {
                if (!dict.ContainsKey(v.Name))
                {
                    dict.Add(v.Name, v);
                    continue;
                }

                if (dict[v.Name].Version < v.Version)
                    dict[v.Name] = v;
            }

            versionInfos = dict.Values.ToList();

            return versionInfos;
        }

        /// <summary>
        /// Adds one Material entry per manufacturer database manager and skips the custom database
        /// ID. Unlike the sanitary collectors, it has no try/catch and does not merge by name.
        /// </summary>
        public static List<VersionInfo> GetVersionInfoOfMaterialDatabases()
        {
            List<VersionInfo> versionInfos = new List<VersionInfo>();
            foreach (MaterialLibraryManufacturerDBManager dbManager in MaterialLibraryDBManager.Instance.GetManufacturerDBManagers())
            {
                if (dbManager.DBInfo.BrandID == MaterialBrand.CUSTOM_DATABASE_ID)
                    continue;

                VersionInfo vInfo = VersionManager.GetVersionInfoOfMaterialDatabase(dbManager.DBInfo);
                versionInfos.Add(vInfo);
            }

            return versionInfos;
        }

        /// <summary>
        /// Returns null for a null brand. Otherwise the version comes from Updated, the Name from
        /// NativeName and the ID from BrandID, and no TranslatedName is set.
        /// </summary>
        public static VersionInfo GetVersionInfoOfMaterialDatabase(MaterialBrand materialDatabase)
        {
            if (materialDatabase == null)
                return null;

            VersionInfo versionInfo = new VersionInfo()
            {
                Version = new global::Priteza.CommonInternet.TransferData.Version(materialDatabase.Updated),
                Name = materialDatabase.NativeName,
                Type = VersionType.Material,
                ID = materialDatabase.BrandID
            };
            return versionInfo;
        }

        /// <summary>
        /// Parses the running product's version string with Version.FromString and passes the
        /// product name as both the first and last constructor argument, typed Application.
        /// </summary>
        public static VersionInfo GetPritezaVersionInfo()
        {
            Priteza.CommonInternet.TransferData.Version version = Priteza.CommonInternet.TransferData.Version.FromString(ProductVersionInfo.ProductVersion);
            string product = ProductVersionInfo.ProductName;

            return new VersionInfo(product, version, VersionType.Application, product);
        }

        /// <summary>
        /// Requires CurrentUserSettings to be set, because CurrentLanguage is read without a null
        /// check. Maps the language to a .ver file in the Help folder under AllUsersDataPath and
        /// parses that file's text as the version. If the file is missing, the version stays 0.0.
        /// The entry name is the language plus " Help", for example "French Help".
        /// </summary>
        public static VersionInfo GetHelpVersion()
        {
            string helpDir = Path.Combine(PritezaSettings.AllUsersDataPath, "Help");

            String fileNameCurrent = "";
            String fileNameFallback = "";
            // Serbian shares the Croatian file and Catalan the Spanish one; any language not
            // listed reads the English file.
            switch (PritezaSettings.CurrentUserSettings.CurrentLanguage)
            {
                case "German":
                    fileNameCurrent = "PriteZaHelp_de.ver";
                    fileNameFallback = "GermanHelp_de.ver";
                    break;
                case "Russian":
                    fileNameCurrent = "PriteZaHelp_ru.ver";
                    fileNameFallback = "PriteZaHelp_en.ver";
                    break;
                case "Slovenian":
                    fileNameCurrent = "PriteZaHelp_sl.ver";
                    fileNameFallback = "PriteZaHelp_en.ver";
                    break;
                case "Croatian":
                    fileNameCurrent = "PriteZaHelp_cr.ver";
                    fileNameFallback = "PriteZaHelp_en.ver";
                    break;
                case "Serbian":
                    fileNameCurrent = "PriteZaHelp_cr.ver";
                    fileNameFallback = "PriteZaHelp_en.ver";
                    break;
                case "French":
                    fileNameCurrent = "PriteZaHelp_fr.ver";
                    fileNameFallback = "PriteZaHelp_en.ver";
                    break;
                case "Dutch":
                    fileNameCurrent = "PriteZaHelp_nl.ver";
                    fileNameFallback = "PriteZaHelp_de.ver";
                    break;
                case "English":
                    fileNameCurrent = "PriteZaHelp_en.ver";
                    fileNameFallback = "PriteZaHelp_de.ver";
                    break;
                case "Spanish":
                case "Catalan":
                    fileNameCurrent = "PriteZaHelp_es.ver";
                    fileNameFallback = "PriteZaHelp_en.ver";
                    break;
                case "Czech":
                    fileNameCurrent = "PriteZaHelp_cz.ver";
                    fileNameFallback = "PriteZaHelp_de.ver";
                    break;
                case "Hungarian":
                    fileNameCurrent = "PriteZaHelp_hu.ver";
                    fileNameFallback = "PriteZaHelp_de.ver";
                    break;
                case "Italian":
                    fileNameCurrent = "PriteZaHelp_it.ver";
                    fileNameFallback = "PriteZaHelp_en.ver";
                    break;
                case "Romanian":
                    fileNameCurrent = "PriteZaHelp_ro.ver";
                    fileNameFallback = "PriteZaHelp_en.ver";
                    break;
                case "Polish":
                    fileNameCurrent = "PriteZaHelp_pl.ver";
                    fileNameFallback = "PriteZaHelp_en.ver";
                    break;
                case "Greek":
                    fileNameCurrent = "PriteZaHelp_gr.ver";
                    fileNameFallback = "PriteZaHelp_en.ver";
                    break;
                default:
                    fileNameCurrent = "PriteZaHelp_en.ver";
                    fileNameFallback = "PriteZaHelp_de.ver";
                    break;
            }

            string versionFilePath = System.IO.Path.Combine(helpDir, fileNameCurrent);
            string fallbackVersionFilePath = System.IO.Path.Combine(helpDir, fileNameFallback);
            global::Priteza.CommonInternet.TransferData.Version version = new global::Priteza.CommonInternet.TransferData.Version(0, 0);
            if (File.Exists(versionFilePath))
            {
                // Only the current-language file is read to get the version.
                version = global::Priteza.CommonInternet.TransferData.Version.FromString(File.ReadAllText(versionFilePath));
            }

            string product = PritezaSettings.CurrentUserSettings.CurrentLanguage + " Help";

            VersionInfo versionInfo = new VersionInfo(product, version, VersionType.PritezaHelp, product);

           
            return versionInfo;
        }
    }
}
