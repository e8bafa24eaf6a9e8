/*
 * Keeps one process-wide registry of material library databases, found on disk as .mdb files in
 * subdirectories of a library root and keyed by the upper-cased database ID. Initialise builds the
 * single instance, scans the root and, if no custom database was registered, creates one from a
 * template. Each registered database is an MSAccess adapter wrapped in a manufacturer manager. The
 * query methods then reach all databases through Instance to gather material objects, category
 * groups and brand records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.OleDb;
using System.Globalization;
using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using System.Drawing;
using System.Data.SQLite;
using Priteza.Datamodel;
using Priteza.Framework.Materials;
using Priteza.Framework.Materials.MaterialLibrary;
using Priteza.Datamodel.Materials;



namespace Priteza.Framework.DB.MaterialLibrary
{
	public class MaterialLibraryDBManager
	{
		#region Auto Codes

		/// <summary>
		/// Single shared instance; stays null until Initialise or InitialiseEmpty runs, and once
		/// set neither of them replaces it.
		/// </summary>
		private static MaterialLibraryDBManager instance = null;

		string libraryDirectory = string.Empty;

		public string LibraryDirectory
		{
			get { return libraryDirectory; }
			
		}

        private string CurrentLanguage
        {
            get;
            set;
        }

		/// <summary>
		/// Registered managers keyed by upper-invariant database ID; every method here upper-cases
		/// the ID before touching the dictionary, so lookups ignore case.
		/// </summary>
		private readonly Dictionary<string, MaterialLibraryManufacturerDBManager> availableDatabases = new Dictionary<string, MaterialLibraryManufacturerDBManager>();

		#endregion

		#region Initializers

		/// <summary>
		/// Constructor
		/// </summary>
		private MaterialLibraryDBManager(string saniDbRootPath, string language)
		{
			// Order matters: the root path and language must be set before Scan reads them, and
			// the custom-database check runs only after the scan has registered what exists on
			// disk.
			libraryDirectory = saniDbRootPath;

            CurrentLanguage = language;

			//scan directory
            int ignord = 0;

			Scan(out ignord,language);

			if (!ContainsDB(MaterialBrand.CUSTOM_DATABASE_ID))
			{
				TryToAddCustomMaterials();
			}
		}

        /// <summary>
        /// Constructor
        /// </summary>
        private MaterialLibraryDBManager( string language)
        {
            // The library directory stays empty and nothing is scanned, so lookups return null
            // until databases are registered or ReloadDatabases supplies a root.
            CurrentLanguage = language;
        }

		public static void Initialise(string saniDbRootPath,string language)
		{
			// A second call is ignored even with a different root path; ReloadDatabases is what
			// points the existing instance at another directory.
			if (instance == null)
			{
				instance = new MaterialLibraryDBManager(saniDbRootPath, language);
			}
		}

        public static void InitialiseEmpty(string language)
        {
            if (instance == null)
            {
                instance = new MaterialLibraryDBManager(language);
            }
        }

		public static MaterialLibraryDBManager Instance
		{
			get
			{
				// Callers must run Initialise or InitialiseEmpty first; IsInitialised lets them
				// check without catching this exception.
				if (instance == null)
				{
					throw new NotSupportedException("manager is not initialised");
				}

				return instance;
			}
		}

		public static bool IsInitialised()
		{
			return (instance != null);
		}
		#endregion


		#region Database load/unload

		/// <summary>
		/// unload database
		/// </summary>
		/// <param name="databaseID">Database wich should be unloaded</param>
		public void UnloadDatabase(string databaseID)
		{
			if (availableDatabases.ContainsKey(databaseID.ToUpperInvariant()) == false)
				return;
			// The connection is closed before the entry is dropped, and the removal is keyed by
			// the brand ID from the manager's DBInfo.
			MaterialLibraryManufacturerDBManager currManager = availableDatabases[databaseID.ToUpperInvariant()];
			currManager.CloseConnectionImmediately();

			availableDatabases.Remove(currManager.DBInfo.BrandID.ToUpperInvariant());
		}

		public void RegisterDBManager(MaterialLibraryManufacturerDBManager dbManager)
		{
			// Dictionary.Add throws ArgumentException if a database with the same upper-cased
			// brand ID is already registered.
			availableDatabases.Add(dbManager.DBInfo.BrandID.ToUpperInvariant(), dbManager);
		}

		public void UnloadDatabases()
		{
			foreach (KeyValuePair<string, MaterialLibraryManufacturerDBManager> kvp in new Dictionary<string, MaterialLibraryManufacturerDBManager>(availableDatabases))//have to copy, because dictionary can be changed during iteration
			{
				kvp.Value.CloseConnectionImmediately();
			}

			availableDatabases.Clear();
		}
		/// <summary>
		/// Load database
		/// </summary>
		/// <param name="databaseID">Database wich should be loaded</param>
		public void LoadDatabase(string databaseID)
		{
			// A repeated load is a no-op, so an already open connection is kept.
			if (availableDatabases.ContainsKey(databaseID.ToUpperInvariant()) == true)
				return;//has been already loaded

			MaterialLibraryMSAccessAdapter adapter = new MaterialLibraryMSAccessAdapter();
			try
			{
				// Expected layout is <root>/<id>/<id>.mdb, e.g. ID OAK is read from
				// <root>/OAK/OAK.mdb.
				string pathToDatabase = Path.Combine(LibraryDirectory,  databaseID, databaseID+".mdb");

				adapter.CreateConnection(pathToDatabase, CurrentLanguage);
				adapter.LoadStaticTables();

                // A database without brand information is not registered.
                if (adapter.DBInfo == null)
                    return;
                MaterialLibraryManufacturerDBManager dbManager = new MaterialLibraryManufacturerDBManager();
                dbManager.InitializeAdapter(adapter);
                availableDatabases.Add(databaseID.ToUpperInvariant(), dbManager);
            }
            catch (Exception e)
			{
				// Failures are reported and swallowed, leaving the database unregistered.
				ErrorManager.Report("MaterialLibraryDBManager:LoadDatabase()", "Cannot load material database", e, " databaseID = "+databaseID, true);
			}
		}


		public void ReloadDatabases(string pathToDatabase)
		{
			// Only the root path changes; the current language is kept for the rescan.
			libraryDirectory = pathToDatabase;

			ReScan();
		}

		public void ReScan()
		{
			// All registered managers are discarded first, including ones added by
			// RegisterDBManager, so afterwards the registry holds only what this scan finds.
			availableDatabases.Clear();
			int ignord=0;
            Scan(out ignord,  CurrentLanguage);
		}

		private void Scan(out int count, string language)
		{
			// count ends as the number of databases this scan registered; both callers ignore it.
			count = 0;

			// A missing root leaves the registry unchanged and count at 0.
			if (Directory.Exists(LibraryDirectory) == false)
				return;

			DirectoryInfo dirInfo = new DirectoryInfo(LibraryDirectory);
			DirectoryInfo[] dirs = dirInfo.GetDirectories();//each subdirectory is a manufacturers directory

			foreach (DirectoryInfo subDir in dirs)
			{
				// A subdirectory counts as a database only if it holds a file named after its
				// upper-cased name, e.g. folder oak must contain OAK.mdb; IDs already registered
				// are skipped, which keeps the Add below from throwing.
				string databaseID = subDir.Name.ToUpper(CultureInfo.InvariantCulture);

                //check that a directory is a database
                if (availableDatabases.ContainsKey(databaseID) == false &&
                    File.Exists(Path.Combine(subDir.FullName, databaseID + ".mdb")))
                {
                    string currentDatabaseID = databaseID;

                    //try to init database
                    IMaterialLibraryDBAdapter currAdapter;

                    MaterialLibraryManufacturerDBManager dbManager;
                    try
                    {
                        string pathToDatabase = Path.Combine(LibraryDirectory, currentDatabaseID, currentDatabaseID + ".mdb");

                        MaterialLibraryMSAccessAdapter newAdapter = new MaterialLibraryMSAccessAdapter();
                        newAdapter.CreateConnection(pathToDatabase, language);
                        newAdapter.LoadStaticTables();
                        currAdapter = newAdapter;

                        if (currAdapter.DBInfo == null)
                            continue;//just skip, empty DB

                        // Only the custom database has its structure upgraded during a scan.
                        if (currentDatabaseID.ToUpperInvariant() == MaterialBrand.CUSTOM_DATABASE_ID.ToUpperInvariant())
                        {
                            currAdapter.ConvertDBStructureToLastVersion();
                        }
                    }
                    catch (Exception e)
                    {
                        // A database that fails to open is reported and skipped so the scan goes
                        // on with the remaining directories.
                        ErrorManager.Report("MaterialLibraryDBManager:Scan(). ", "Can not load database", e, "brandID: " + currentDatabaseID, true);
                        continue;
                    }

                    //put them in a list if all OK
                    dbManager = new MaterialLibraryManufacturerDBManager();
                    dbManager.InitializeAdapter(currAdapter);
                    availableDatabases.Add(currentDatabaseID, dbManager);


                    count++;
                }
			}
		}

        

        #endregion


        #region Access
        public MaterialLibraryManufacturerDBManager GetManufacturerDBManager(MaterialBrand saniDbInfo)
        {
            // A null brand is rejected here; an unknown brand ID makes the string overload return
            // null.
            if (saniDbInfo == null)
                throw new ArgumentNullException("saniDbInfo == null");

            return GetManufacturerDBManager(saniDbInfo.BrandID);
        }

        public MaterialLibraryManufacturerDBManager GetManufacturerDBManager(string brandID)
        {
            if (availableDatabases.ContainsKey(brandID.ToUpper(CultureInfo.InvariantCulture)) == false)
                return null;

            return availableDatabases[brandID.ToUpper(CultureInfo.InvariantCulture)];
        }

        public List<MaterialLibraryManufacturerDBManager> GetManufacturerDBManagers()
        {
            return availableDatabases.Values.ToList();
        }


        public bool ContainsDB(string databaseID)
        {
            return availableDatabases.ContainsKey(databaseID.ToUpper(CultureInfo.InvariantCulture));
        }

        #endregion

        /// <summary>
        /// Creates the custom database by copying the template MaterialLibrary.mdb into
        /// &lt;root&gt;/&lt;custom id&gt;/, rewriting its brand record, registering it, upgrading
        /// its structure if older than SupportedVersion and importing custom materials and textures
        /// from the old storage. It stops early when the template is missing or the target file
        /// already exists, and any exception is reported rather than thrown.
        /// </summary>
        private void TryToAddCustomMaterials()
        {
            string pathToDatabase = Path.Combine(LibraryDirectory, MaterialBrand.CUSTOM_DATABASE_ID);
            try
            {
	            if (Directory.Exists(pathToDatabase) == false)
	            {
		            Directory.CreateDirectory(pathToDatabase);
	            }

	            string templatePath = Path.Combine(Get.PritezaSettings.PritezaDataPath, "Material", "MaterialLibrary.mdb");
	            string destPath = Path.Combine(pathToDatabase, MaterialBrand.CUSTOM_DATABASE_ID + ".mdb");
	            if (!File.Exists(templatePath)) //DB template not found
		            return; 

	            if (File.Exists(destPath) == false)
	            {
		            File.Copy(templatePath, destPath);
	            }
	            else
	            {
		            return;//already exist
	            }

	            MaterialLibraryMSAccessAdapter customDatabaseAdapter = new MaterialLibraryMSAccessAdapter();
	            customDatabaseAdapter.CreateConnection(destPath, Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
	            customDatabaseAdapter.LoadStaticTables();
	            // The copied template's brand record is restamped so the new file identifies
	            // itself as the custom database, then saved back through UpdateDBInfo.
	            customDatabaseAdapter.DBInfo.Created = DateTime.Now;
	            customDatabaseAdapter.DBInfo.Updated = DateTime.Now;
	            customDatabaseAdapter.DBInfo.SetID(MaterialBrand.CUSTOM_DATABASE_ID);
	            customDatabaseAdapter.DBInfo.Name = FrameworkStrings.CUSTOM_MATERIALS;
	            customDatabaseAdapter.DBInfo.BackgroundColor = System.Drawing.Color.White.ToArgb();
	            customDatabaseAdapter.UpdateDBInfo(customDatabaseAdapter.DBInfo);

	            MaterialLibraryManufacturerDBManager dbManager = new MaterialLibraryManufacturerDBManager();
	            dbManager.InitializeAdapter(customDatabaseAdapter);

	            // Registered before the upgrade and imports, so the manager stays in the registry
	            // even if one of those later steps throws into the catch below.
	            availableDatabases.Add(MaterialBrand.CUSTOM_DATABASE_ID.ToUpper(CultureInfo.InvariantCulture), dbManager);

                if (customDatabaseAdapter.DBInfo.StructureVersion < MaterialLibraryMSAccessAdapter.SupportedVersion)
                {
                    customDatabaseAdapter.ConvertDBStructureToLastVersion();
                }
                
                MaterialImporerFromOldStorage.ImportCustomMaterials(customDatabaseAdapter);
                MaterialImporerFromOldStorage.ImportCustomTextures(customDatabaseAdapter);


            }
            catch (Exception e)
            {
                ErrorManager.Report("Cannot create CustomMaterials database ", e);
            }
        }

        #region Get Materials
        public List<MaterialObject> GetMaterialObjects(MaterialLibraryGroup materialGroup)
        {
            List<MaterialObject> allresults = new List<MaterialObject>();
            foreach (MaterialLibraryManufacturerDBManager dbManager in Instance.GetManufacturerDBManagers())
            {
                // Only multi-material databases contribute, and the custom database is excluded
                // even when it is multi-material; the ID comparison ignores case through ToLower.
                if (dbManager.DBInfo.DataType == MaterialBrand.DatabaseDataTypes.MultiMaterialType
                    && dbManager.DBInfo.BrandID.ToLower() != MaterialBrand.CUSTOM_DATABASE_ID.ToLower())
                {
                    allresults.AddRange(dbManager.GetMaterialObjects(materialGroup.MaterialCategory.CategoryID));
                }
            }

            return allresults;
        }

        public List<MaterialObject> GetMaterialObjects(MaterialBrand materialBrand)
        {
            return Instance.GetManufacturerDBManager(materialBrand).GetMaterialObjects();
        }

        public MaterialObject GetMaterialObject(string brandID, string materialObjectID)
        {
            MaterialLibraryManufacturerDBManager dbManager = Instance.GetManufacturerDBManager(brandID);
            if (dbManager == null)
                return null;
            uint matObjID = 0;
            // Object IDs arrive as text; anything that does not parse as uint, such as "-1" or
            // "12a", returns null just like an unknown brand.
            if (uint.TryParse(materialObjectID, out matObjID))
            {
                return dbManager.GetMaterialObject(matObjID);
            }
            return null;
        }

        #endregion


        #region Get Database Categories
        public List<MaterialLibraryGroup> GetMaterialGroups()
        {
            List<MaterialLibraryGroup> results = new List<MaterialLibraryGroup>();

            // One group per material category except the undefined one, in MaterialTypeManager's
            // order; a category with no matching brands still gets a group with an empty Databases
            // list.
            foreach (MaterialCategory cat in MaterialTypeManager.Instance.MaterialCategories)
            {
               if (MaterialTypeManager.Instance.IsUndefined_Category(cat))
                {
                    continue;
                }
                else{
	                MaterialLibraryGroup currGroup = new MaterialLibraryGroup(
	                                                                            MaterialBrand.DatabaseDataTypes.SingleMaterialCategory,
	                                                                           cat);

	                List<MaterialBrand> brands = GetBrandsInCategory(cat);
	                if (brands.Count > 0)
	                {
		                currGroup.Databases.AddRange(brands);
	                }
	                results.Add(currGroup);
                }
            }
            return results;

        }

        private List<MaterialBrand> GetBrandsInCategory(MaterialCategory cat)
        {
            List<MaterialBrand> results = new List<MaterialBrand>();

            foreach (MaterialLibraryManufacturerDBManager dbInfo in Instance.GetManufacturerDBManagers())
            {
                // A brand belongs to a category only when it is a single-category database whose
                // category ID equals the given one; brands without a category are skipped.
                if (dbInfo.DBInfo.DataType == MaterialBrand.DatabaseDataTypes.SingleMaterialCategory
                     && dbInfo.DBInfo.MaterilaCategory != null
                     && dbInfo.DBInfo.MaterilaCategory.CategoryID == cat.CategoryID)
                {
                    results.Add(dbInfo.DBInfo);
                }
            }

            return results;
        }
        #endregion


        #region Get Databases
        public List<MaterialBrand> GetsDatabases()
        {
            // Brand records of every registered database, the custom one included, in dictionary
            // enumeration order.
            List<MaterialBrand> results = new List<MaterialBrand>();

            foreach (MaterialLibraryManufacturerDBManager dbInfo in Instance.GetManufacturerDBManagers())
            {
                results.Add(dbInfo.DBInfo);
            }

            return results;
        }
        #endregion
    }
}
