using System;
using System.IO;
using System.Collections.Generic;
using Priteza.Datamodel.Sani;
using Priteza.Framework.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Framework.Sanitary.ObjectBuilder;
using System.Windows;



namespace Priteza.Framework.DB.Sani
{
	public class SaniDBManager
	{
		#region Fields
		string _saniDirectory;
		readonly List<string> _originalDrametroIDs = new List<string>();
		readonly Dictionary<string, SaniManufacturerDBManager> _saniDBManagers = new Dictionary<string, SaniManufacturerDBManager>();
		static SaniDBManager _instance;
		#endregion

		#region Constructors

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="sani_db_directory">Директория където са базите данни на санитарията</param>
		SaniDBManager( string sani_db_directory , string language )
		{
			_saniDirectory = sani_db_directory;
			int num_loaded_dbs;
			Scan( out num_loaded_dbs , language );

			// The custom-objects database is created only when the scan did not find it already.
			if( !ContainsDB( SaniDBInfo.CUSTOM_DATABASE_ID ) )
			{
				CreateCustomObjectsDatabase();
			}
			ExternalManagers.AddManager( SanitaryBuilder.Instance );
			CurrentLanguage = language;
		}

		SaniDBManager( string language )
		{
			ExternalManagers.AddManager( SanitaryBuilder.Instance );
			CurrentLanguage = language;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Директорията, където се намират sanitary databases
		/// </summary>
		public string SaniDirectory
		{
			get
			{
				return _saniDirectory;
			}
		}

		public IList<string> OriginalDrametroIDs
		{
			get
			{
				return _originalDrametroIDs;
			}
		}

		string CurrentLanguage { get; set; }

		#endregion

		#region Methods
		/// <summary>
		/// Връща ManufacturerDBManager по даден OriginalDrametroID - adapter по дадена база данни от даден производител
		/// </summary>
		/// <param name="origialDrametroID">OriginalDrametroID на производителя.</param>
		/// <returns>ManufacturerDBManager or null</returns>
		public SaniManufacturerDBManager GetManufacturerDBManagerByOrigialDrametroID( string origialDrametroID )
		{
			// "VD" is looked up as "DE", to match the pair that LoadDatabaseMDB adds to
			// OriginalDrametroIDs.
			if( origialDrametroID == "VD" )
			{
				origialDrametroID = "DE";
			}
			foreach( var saniDBManager in _saniDBManagers )
			{
				if( saniDBManager.Value.DBInfo.OriginalDrametroID == origialDrametroID )
				{
					return saniDBManager.Value;
				}
			}
			return null;
		}

		/// <summary>
		/// Връща ManufacturerDBManager по даден SaniDBInfo
		/// </summary>
		/// <param name="saniDbInfo">SaniDBInfo</param>
		/// <returns>ManufacturerDBManager or null</returns>
		public SaniManufacturerDBManager GetManufacturerDBManager( SaniDBInfo saniDbInfo )
		{
			if( saniDbInfo == null )
				throw new ArgumentNullException( "saniDbInfo == null" );

			return GetManufacturerDBManager( saniDbInfo.BrandID );
		}

		/// <summary>
		/// Връща ManufacturerDBManager по даден BrandID
		/// </summary>
		/// <param name="brandID">BrandID</param>
		/// <returns>ManufacturerDBManager or null</returns>
		public SaniManufacturerDBManager GetManufacturerDBManager( string brandID )
		{
			// Keys in the registry are stored in invariant upper case, so brand ids are matched
			// without regard to case.
			if( !ContainsDB( brandID.ToUpper( CultureInfo.InvariantCulture ) ) )
				return null;

			return _saniDBManagers[brandID.ToUpper( CultureInfo.InvariantCulture )];
		}

		/// <summary>
		/// Връща всички заредени ManufacturerDBManager-и
		/// </summary>
		/// <returns>Списък с ManufacturerDBManager-и</returns>
		public List<SaniManufacturerDBManager> GetManufacturersDBManagers()
		{
			List<SaniManufacturerDBManager> saniManufacturerDBManagers = new List<SaniManufacturerDBManager>();

			// The loop runs over a copy, so a concurrent add or remove cannot break this
			// enumeration.
			foreach( var saniManufacturerDBManager in new Dictionary<string, SaniManufacturerDBManager>( _saniDBManagers ) )
			{
				saniManufacturerDBManagers.Add( saniManufacturerDBManager.Value );
			}
			return saniManufacturerDBManagers;
		}

		/// <summary>
		/// Проверява дали манагъра съдържа SaniManufacturerDBManager с даden brandID
		/// </summary>
		/// <param name="databaseID">BrandID</param>
		/// <returns>true or false</returns>
		public bool ContainsDB( string databaseID )
		{
			return _saniDBManagers.ContainsKey( databaseID.ToUpper( CultureInfo.InvariantCulture ) );
		}

		/// <summary>
		/// Връща текущата данни на SaniDBManager 
		/// </summary>
		/// <returns>SaniDBManager</returns>
		public static SaniDBManager Instance
		{
			get
			{
				if( _instance == null )
				{
					throw new NotSupportedException( "Sani db manager not initialised" );
				}
				return _instance;
			}
		}

		/// <summary>
		/// Създава нова база данни в дадена директория и я добавя в манагъра
		/// </summary>
		/// <param name="saniDbInfo">SaniDBInfo на базата данни</param>
		/// <returns>SaniManufacturerDBManager(пристъп до точно тази база данни)</returns>
		public SaniManufacturerDBManager AddNewDatabase( SaniDBInfo saniDbInfo )
		{
			string databaseID = saniDbInfo.BrandID;
			if( ContainsDB( databaseID ) )
				throw new ArgumentException( "Database exists with same ID " );

			SaniMSAccessAdapter msAdapter = new SaniMSAccessAdapter();
			// The path is SaniDirectory\ID\ID.mdb, which is the layout Scan expects. The id keeps
			// its own casing here, while the registry key is upper-cased.
			string mdbPath = Path.Combine( SaniDirectory , databaseID ) + @"\" + databaseID + ".mdb";
			msAdapter.CreateConnection( mdbPath , Get.PritezaSettings.CurrentUserSettings.CurrentLanguage , false );
			SaniDBInfo sourceDbInfo = msAdapter.GetSaniDBInfo( );
			// A file with no DBInfo row gets the given info inserted. If the file already has one,
			// its stored Version is kept and the rest is overwritten.
			if( sourceDbInfo == null )
			{
				msAdapter.InsertDBInfo( saniDbInfo );
			}
			else
			{
				saniDbInfo.Version = sourceDbInfo.Version;
				msAdapter.UpdateDBInfo( saniDbInfo );
			}
			msAdapter.LoadStaticTables();

			SaniManufacturerDBManager dbManager = new SaniManufacturerDBManager();
			dbManager.InitializeAdapter( msAdapter );
			_saniDBManagers.Add( databaseID.ToUpper( CultureInfo.InvariantCulture ) , dbManager );

			return dbManager;
		}


		/// <summary>
		/// Презареждане на база данни
		/// </summary>
		/// <param name="pathToDatabase">Директория до базата данни</param>
		public void ReloadDatabase( string pathToDatabase )
		{
			// The folder is replaced before ReScan clears and reloads everything from it.
			_saniDirectory = pathToDatabase;
			ReScan();
		}

		public void SetCurrentLanguage( string currentLanguage )
		{
			CurrentLanguage = currentLanguage;
		}

		/// <summary>
		/// Създава нови ManufacturerDBManager-и за наличните бази данни
		/// </summary>
		public void ReScan()
		{
			_saniDBManagers.Clear();
			int numLoadedDBs;
			Scan( out numLoadedDBs , CurrentLanguage );
		}

		/// <summary>
		/// Проверка на всички бази
		/// </summary>
		/// <param name="num_loaded_dbs">Брой заредени бази</param>
		void Scan( out int num_loaded_dbs , string currentLanguage )
		{
			num_loaded_dbs = 0;

			if( !Directory.Exists( SaniDirectory ) )
				return;

			// A missing folder returns early, before this Clear, so the OriginalDrametroIDs from the
			// last scan remain.
			_originalDrametroIDs.Clear();

			DirectoryInfo directoryInfo = new DirectoryInfo( SaniDirectory );

			Parallel.ForEach( directoryInfo.GetDirectories( ) , ( directory ) =>
			{
				String databaseID = directory.Name.ToUpper( CultureInfo.InvariantCulture );
				// Directory names of two characters or fewer are skipped.
				if( databaseID.Length <= 2 )
				{
					return;
				}
				if( databaseID.ToLowerInvariant( ) == SaniDBInfo.IMPORT_EXPORT_DATABASE_ID.ToLowerInvariant( ) )
				{
					return;
				}
				bool alreadyLoaded;
				lock( _saniDBManagers )
					alreadyLoaded = _saniDBManagers.ContainsKey( databaseID );
				if( alreadyLoaded )
				{
					return;//database with such databaseID are already loaded
				}
				string mdbPath = Path.Combine( directory.FullName , databaseID + ".mdb" );

				if( !File.Exists( mdbPath ) )
				{
					return;
				}
				// The language and id are copied into locals right before the locked call.
				string ccurrentLanguage = currentLanguage;
				string cdatabaseID = databaseID;
				// Each directory is filtered on the worker thread, but every load is serialised
				// under this lock, so the dictionary and the id list are never written by two
				// threads at once. The ContainsKey check above takes the same lock.
				lock( _saniDBManagers )
					LoadDatabaseMDB( ccurrentLanguage , cdatabaseID );
			} );
			num_loaded_dbs = _saniDBManagers.Count;
		}

		bool LoadDatabaseMDB( string language , string brandID )
		{
			ISaniDBAdapter saniDBAdapter;
			SaniManufacturerDBManager saniDbManager;
			try
			{
				string mdbPath = Path.Combine( SaniDirectory , brandID , brandID + ".mdb" );

				SaniMSAccessAdapter sanDBAdapter = new SaniMSAccessAdapter();
				sanDBAdapter.CreateConnection( mdbPath , language , false );
				sanDBAdapter.LoadStaticTables();
				saniDBAdapter = sanDBAdapter;

				if( saniDBAdapter.DBInfo == null )
				{
					//Не се обработват бази данни с грешки в DBInfo данните !
					return false;
				}
				// Structure upgrades run only on writable databases, only when the configuration
				// allows it, and only when the stored version is older than the adapter supports.
				if( !saniDBAdapter.DBInfo.ReadOnly && Get.Framework.InitConfiguration.AutomaticallyConvertSaniDBStructure &&
					saniDBAdapter.DBInfo.Version < SaniMSAccessAdapter.SupportedVersion )
				{
					saniDBAdapter.ConvertDBStructureToLastVersion();
				}
			}
			catch( Exception ex )
			{
				// Any failure in opening or upgrading skips this brand, and the scan goes on with
				// the other directories.
				ErrorManager.Report( @"SaniDBManager:Scan()" , "Try load SANI database " , ex , "brandID: " + brandID , true );
				return false;
			}
			saniDbManager = new SaniManufacturerDBManager();
			saniDbManager.InitializeAdapter( saniDBAdapter );
			// The manager is registered only after the adapter has loaded without an exception and
			// has a DBInfo.
			_saniDBManagers.Add( brandID , saniDbManager );
			if( !string.IsNullOrEmpty( saniDBAdapter.DBInfo.OriginalDrametroID ) )
			{
				_originalDrametroIDs.Add( saniDBAdapter.DBInfo.OriginalDrametroID );
				if( saniDBAdapter.DBInfo.OriginalDrametroID == "DE" )
				{
					// "DE" also adds "VD", because both ids stand for the same thing.
					_originalDrametroIDs.Add( "VD" ); //"DE" и "VD" са едно и също нещо, като можем да копираме архивна категория от едно мястно към друго
				}
			}
			return true;
		}

		void CreateCustomObjectsDatabase()
		{
			string path = Path.Combine( SaniDirectory , SaniDBInfo.CUSTOM_DATABASE_ID );
			try
			{
				if( !Directory.Exists( path ) )
				{
					Directory.CreateDirectory( path );
				}
				string templatePath = Path.Combine( Get.PritezaSettings.PritezaDataPath , "Sani" , "DBTemplate" , "CustomObjects.mdb" );
				string customPath = Path.Combine( path , "CustomObjects.mdb" );
				//1. Копира се файлът в директорията, ако не е копиран
				if( !File.Exists( templatePath ) )
				{
					return;
				}
				// The custom database is set up only when the copy has just been made. An existing
				// file or a missing template leaves the registry unchanged.
				if( !File.Exists( customPath ) )
				{
					File.Copy( templatePath , customPath );
				}
				else
				{
					return;
				}

				SaniMSAccessAdapter sanDBAdapter = new SaniMSAccessAdapter();
				sanDBAdapter.CreateConnection( customPath , Get.PritezaSettings.CurrentUserSettings.CurrentLanguage , false );
				sanDBAdapter.LoadStaticTables();
				SaniManufacturerDBManager saniDbManager = new SaniManufacturerDBManager();
				saniDbManager.InitializeAdapter( sanDBAdapter );

				// The new database is registered before its structure upgrade. Unlike Scan, this
				// upgrade ignores the ReadOnly flag and the configuration switch.
				_saniDBManagers.Add( SaniDBInfo.CUSTOM_DATABASE_ID.ToUpper( CultureInfo.InvariantCulture ) , saniDbManager );

				if( sanDBAdapter.DBInfo.Version < SaniMSAccessAdapter.SupportedVersion )
				{
					sanDBAdapter.ConvertDBStructureToLastVersion();
				}

			}
			catch( Exception aEx )
			{
				// Failures are reported, and construction continues without the custom database.
				ErrorManager.Report( @"Cannot create CustomObjects database " , aEx.Message , true , true , "" );
			}
		}

		/// <summary>
		/// Презареждане на даден Manufacturer DB Info
		/// </summary>
		public void ReloadDBInfo( string brandID )
		{
			var manufacturerDBManager = GetManufacturerDBManager( brandID );
			if( manufacturerDBManager != null )
			{
				manufacturerDBManager.LoadStaticTables();
			}
		}

		public static void Initialise( string saniDbRootPath , string language )
		{
			// Instance throws until Initialise or InitialiseEmpty has run. Each call replaces the
			// previous instance.
			_instance = new SaniDBManager( saniDbRootPath , language );
		}

		void CompactDatabaseIfNeeded( SaniManufacturerDBManager dbManager )
		{
			if( dbManager.DBInfo.ReadOnly )
			{
				return;
			}
			string path = System.IO.Path.Combine( SaniDirectory , dbManager.DBInfo.BrandID ) + @"\" + dbManager.DBInfo.BrandID + ".mdb";
			// The threshold and the difference below are in KB. A file of 1,300,000 KB whose
			// LastCompactSize is 1,150,000 KB is compacted, since 150,000 exceeds 100,000. At
			// 1,240,000 KB it is not, since the difference is only 90,000.
			const int MIN_TRESHOLD_COMPACT_DB_SIZE_KB = 1200000;
			FileInfo fileinfo = new FileInfo( path );

			// The size is divided down to KB before the cast to int, so files past 2 GB still fit.
			int currentFileSize = (int)( fileinfo.Length / 1024 );
			// Compaction needs both a size above about 1.2 million KB and growth of more than
			// 100,000 KB since the last recorded compaction.
			if( currentFileSize > MIN_TRESHOLD_COMPACT_DB_SIZE_KB && currentFileSize - dbManager.DBInfo.LastCompactSize > 100000 )
			{
				try
				{
					dbManager.CompactDatabase( path );
					// A new FileInfo is created so the size recorded is the size after compaction.
					fileinfo = new FileInfo( path );
					dbManager.DBInfo.LastCompactSize = (int)( fileinfo.Length / 1024 );
					dbManager.UpdateDBInfo( dbManager.DBInfo );
				}
				catch
				{
				}
			}
		}

		public static void InitialiseEmpty( string language )
		{
			// This instance has no directory and no scan, so the registry starts empty until
			// managers are registered.
			_instance = new SaniDBManager( language );
		}

		/// <summary>
		/// Registers a database manager
		/// </summary>
		/// <param name="dbManager">The sanitary database manager to register</param>
		public void RegisterDBManager( SaniManufacturerDBManager dbManager )
		{
			_saniDBManagers.Add( dbManager.DBInfo.BrandID.ToUpperInvariant() , dbManager );
		}

		/// <summary>
		/// Unregisters a database manager
		/// </summary>
		/// <param name="dbManager">The sanitary database manager to unregister</param>
		public void UnRegisterDBManager( SaniManufacturerDBManager dbManager )
		{
			_saniDBManagers.Remove( dbManager.DBInfo.BrandID.ToUpperInvariant() );
		}

		/// <summary>
		/// Изтрива всичко от речника _saniDBManagers. Забранява обработката на всякакви бази данни
		/// </summary>
		public void UnloadDatabases( bool compact = false )
		{
			// Connections are closed before compaction. Compaction works on the file path while
			// each manager's connection is closed, and each one is closed again after compaction.
			foreach( var saniDBManager in _saniDBManagers )
			{
				saniDBManager.Value.CloseConnectionImmediately();
			}
			if( compact && Get.Framework.InitConfiguration.CompactWritableSaniDatabase )
			{
				foreach( var saniDBManager in _saniDBManagers )
				{
					SaniManufacturerDBManager dbManager = saniDBManager.Value;
					CompactDatabaseIfNeeded( dbManager );
					dbManager.CloseConnectionImmediately();
				}
			}
			_saniDBManagers.Clear();
		}

		public void DisconnectDatabaseWithProblems()
		{
			// Any database whose object count throws is unregistered. A copy is iterated because
			// entries are removed during the loop.
			foreach( var manager in new Dictionary<string , SaniManufacturerDBManager>( _saniDBManagers ) )
			{
				SaniManufacturerDBManager dbManager = manager.Value;
				if( dbManager != null )
				{
					try
					{
						dbManager.GetCountObjects();
					}
					catch( Exception )
					{
						UnRegisterDBManager( dbManager );
					}
				}
			}
		}


		/// <summary>
		/// Изтрива от речника _saniDBManagers базата
		/// </summary>
		public void UnloadDatabase( string databaseID )
		{
			if( !_saniDBManagers.ContainsKey( databaseID.ToUpper() ) )
				return;

			SaniManufacturerDBManager dbManager = _saniDBManagers[databaseID.ToUpper()];
			dbManager.CloseConnectionImmediately();
			UnRegisterDBManager( dbManager );
		}

		public bool LoadDatabase( string databaseID , string currentLanguage = "English" )
		{
			bool result = false;

			if( _saniDBManagers.ContainsKey( databaseID.ToUpper() ) )
			{
				return false;
			}
			SaniMSAccessAdapter sanDBAdapter = new SaniMSAccessAdapter();
			try
			{
				string mdbPath = Path.Combine( SaniDirectory , databaseID , databaseID + ".mdb" );

				if( !File.Exists( mdbPath ) )
				{
					return false;
				}
				sanDBAdapter.CreateConnection( mdbPath , currentLanguage , false );
				sanDBAdapter.LoadStaticTables();

				if( sanDBAdapter.DBInfo == null )
				{
					return false;
				}
				SaniManufacturerDBManager saniDbManager = new SaniManufacturerDBManager();
				saniDbManager.InitializeAdapter( sanDBAdapter );
				_saniDBManagers.Add( databaseID.ToUpper() , saniDbManager );
				result = true;
			}
			catch( Exception ex )
			{
				ErrorManager.Report( "SaniDBManager:LoadDatabase(). databaseID = " + databaseID , ex.Message , true , true , "" );
			}
			return result;
		}
		#endregion
	}
}
