/*
 * Builds and starts the application's core services. A Framework singleton, created on first
 * access, owns the document, edition, skin, UI, user and materials managers, and
 * InitializeFramework runs the startup sequence over them. Startup takes a PritezaSettings object
 * and applies skin and registry settings. It then probes write access to the user, public and
 * project folders and opens the tile, grout, parquet, edge, Drametro, sanitary and
 * material-library databases as the FrameworkInitConfiguration flags allow, returning false when
 * startup must stop. The tile database is backed up to DB_BACKUP after a good open and restored
 * from there when opening fails. The class also supplies settings-file lookup, unhandled-exception
 * handlers, a sampled dongle check and a table-driven CRC-32 hash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.DB.Edge;
using Priteza.Framework.DB.Grout;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Dongle;
using Priteza.Framework.Edition;
using Priteza.Framework.Exceptions;
using Priteza.Framework.Forms;
using Priteza.Framework.Materials;
using Priteza.Framework.Module;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Users;
using Priteza.Framework.Util;

namespace Priteza.Framework
{
    public class Framework : IFramework
    {
        /// <summary>
        /// Backs Instance and holds the single Framework that Instance creates on first read.
        /// </summary>
        private static Framework instance;
        private DocumentManager documentManager;
        private ModuleManager moduleManager;
        private EditionManager editionManager;
        private PritezaSettings pritezaSettings;
        private SkinManager skinManager;
        private UIManager uiManager;
        private UserManager userManager;
        private MaterialsManager materialsManager;
        private IApplicationExitNotifier applicationExitNotifier;
        /// <summary>
        /// Created with the object so the flags can be changed before any InitializeFramework call.
        /// Most flags are read during InitializeFramework. Later changes only reach methods that
        /// read them afterwards, such as LoadEdition and InitializeTileDatabaseAdapter.
        /// </summary>
        private FrameworkInitConfiguration initConfiguration = new FrameworkInitConfiguration();

        /// <summary>
        /// Creates the Framework on the first read and returns that same object on every later
        /// read.
        /// </summary>
        public static Framework Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Framework();
                }
                return instance;
            }
        }

        /// <summary>
        /// Protected, so instances come from Instance or a subclass. Every manager except
        /// ModuleManager is created here. VersionInfo and the serializing manager are registered
        /// with ExternalManagers at construction. The materials, texture and construction-material
        /// managers are only initialized later, through ExternalManagers.Initialize in
        /// InitializeFramework.
        /// </summary>
        protected Framework()
        {
            // InitializeFramework overwrites this field with the settings it is given, so values
            // put on this object before startup are discarded.
            pritezaSettings = new PritezaSettings();
            documentManager = new DocumentManager();
            editionManager = new EditionManager();
            skinManager = new SkinManager();
            uiManager = new UIManager();
            userManager = new UserManager();
            materialsManager = new MaterialsManager();
            ConstructionMaterialManager = new ConstructionMaterialManager();
            SkyManager = new SkyManager();
            ExternalManagers.AddManager(new VersionInfo());
            ExternalManagers.AddManager((IExternalManager)new vp9PsZ.SerializingManager());
        }

        public DocumentManager DocumentManager
        {
            get { return documentManager; }
        }

        /// <summary>
        /// ModuleManager is the only manager built on first access instead of in the constructor.
        /// </summary>
        public ModuleManager ModuleManager
        {
            get
            {
                if (moduleManager == null)
                {
                    moduleManager = new ModuleManager();
                }
                return moduleManager;
            }
        }

        public EditionManager EditionManager
        {
            get { return editionManager; }
        }

        public PritezaSettings PritezaSettings
        {
            get { return pritezaSettings; }
        }

        public SkinManager SkinManager
        {
            get { return skinManager; }
        }

        public UIManager UIManager
        {
            get { return uiManager; }
        }

        public UserManager UserManager
        {
            get { return userManager; }
        }

        public MaterialsManager MaterialsManager
        {
            get { return materialsManager; }
        }

        /// <summary>
        /// Both are assigned only in the constructor; the private setters keep other code from
        /// replacing them.
        /// </summary>
        public ConstructionMaterialManager ConstructionMaterialManager { get; private set; }

        public SkyManager SkyManager { get; private set; }

        /// <summary>
        /// Moves the exit subscription to a new notifier. The previous notifier's event is unhooked
        /// first, so one exit is not forwarded from two sources, and then the new one is hooked.
        /// notifier must not be null, because its event is subscribed without a check.
        /// </summary>
        public void SetApplicationExitNotifier(IApplicationExitNotifier notifier)
        {
            if (applicationExitNotifier != null)
            {
                applicationExitNotifier.ApplicationExit -= OnApplicationExit;
            }
            applicationExitNotifier = notifier;
            applicationExitNotifier.ApplicationExit += OnApplicationExit;
        }

        /// <summary>
        /// Forwards the notifier's exit to this class's own ApplicationExit event.
        /// </summary>
        private void OnApplicationExit()
        {
            InvokeApplicationExit();
        }

        public event Action ApplicationExit;

        public void InvokeApplicationExit()
        {
            // Copies the delegate to a local so a handler removed on another thread between the
            // null check and the call cannot leave a null to invoke.
            Action handler = ApplicationExit;
            if (handler != null)
            {
                handler.Invoke();
            }
        }

        /// <summary>
        /// Setting this to null would make InitializeFramework throw at its first flag read.
        /// </summary>
        public FrameworkInitConfiguration InitConfiguration
        {
            get { return initConfiguration; }
            set { initConfiguration = value; }
        }

        public string[] CommonLineArguments { get; set; }

        /// <summary>
        /// Runs startup in a fixed order and returns false when a step stops it. Skin comes first
        /// so later message boxes use it. Folder checks come before any database is opened, and the
        /// tile, grout, parquet and edge adapters open before the Drametro, sanitary and
        /// material-library managers. The material loader and sky come last. False is returned when
        /// user data access is refused, the project folder is refused, the executing-assembly check
        /// fails, or a required dongle is not verified.
        /// </summary>
        public bool InitializeFramework(PritezaSettings settings, string executablePath, bool synchronizeSettingsWithRegistry = true)
        {
            // The argument replaces the constructor's settings object before the folder checks
            // below read pritezaSettings.
            pritezaSettings = settings;
            // Each TimeProfiler.Start here is followed by an End whether or not the step's flag is
            // set, so profiling sections stay paired when a step is skipped.
            TimeProfiler.Start("SkinManager.InitSkin");
            if (InitConfiguration.Skin_Init)
            {
                // The colour schema is set from the user settings before InitSkin builds the skin.
                // PritezaMessageBox.ProcessSkin is called only after InitSkin.
                ColorSchema.GraphicQuality = Get.PritezaSettings.CurrentUserSettings.VisualizationQuality;
                ColorSchema.ActiveControlColor = Get.PritezaSettings.CurrentUserSettings.ActiveColor;
                SkinManager.InitSkin(null, null);
                PritezaMessageBox.ProcessSkin();
            }
            TimeProfiler.End();
            if (synchronizeSettingsWithRegistry)
            {
                // Skipped when the caller passes false, as the filename-and-executable overload
                // does.
                settings.SynchronizeSettingsWithRegistry(null);
            }
            if (InitConfiguration.ExternalManagers_Init)
            {
                // One TextureImageLoader is assigned to MaterialsManager and also passed to
                // ExternalManagers.Initialize next to it, so both refer to the same loader.
                TextureImageLoader textureImageLoader = new TextureImageLoader();
                MaterialsManager.TextureImageLoader = textureImageLoader;
                ExternalManagers.Initialize(new IExternalManager[] { MaterialsManager, textureImageLoader, ConstructionMaterialManager });
                // Each debug switch is on only when its own bit is set in DebugFlags; masking and
                // comparing against that flag keeps the other bits from affecting it.
                Priteza.Datamodel.Materials.Material.DebugMaterials = (settings.DebugFlags & DebugFlags.TraceMaterials) == DebugFlags.TraceMaterials;
                TextureImageLoader.LogTextureLoadFailures = (settings.DebugFlags & DebugFlags.LogTextureLoadFailures) == DebugFlags.LogTextureLoadFailures;
            }
            // The user-data check can stop startup. CheckPublicUserDataAccess returns true on
            // every path, so its branch never returns false.
            if (!CheckUserDataAccess(pritezaSettings))
            {
                return false;
            }
            if (!CheckPublicUserDataAccess(pritezaSettings))
            {
                return false;
            }
            // The project folder check can be turned off through CheckProjectFolder; when it runs,
            // a false result stops startup.
            if (InitConfiguration.CheckProjectFolder && !CheckProjectFolderAccess(pritezaSettings))
            {
                return false;
            }
            // The disk-space check only warns and never stops startup.
            if (InitConfiguration.CheckDiskSpace)
            {
                CheckFreeDiskSpace();
            }
            Viewpoint.DefaultCenterViewpointHeight = Get.PritezaSettings.CurrentUserSettings.DefaultCenterViewpointHeight;
            // Converts the stored angle from degrees to radians: a 60 degree setting gives π × 60
            // / 180 ≈ 1.047.
            Viewpoint.InitialAngleOfView = Math.PI * Get.PritezaSettings.CurrentUserSettings.DefaultCameraViewAngle / 180d;
            TimeProfiler.Start("TileSelector.CreateDefaults");
            if (InitConfiguration.CreateDefaults)
            {
                DocumentManager.TileSelector.CreateDefaults();
            }
            TimeProfiler.End();
            // When this call on the executing assembly's file location returns false, the steps
            // run in this order. A warning is shown, the troubleshooting page is opened and the
            // current thread's message loop is told to exit. Startup then returns false before any
            // database adapter is created.
            if (!aq.Ti6Xg.jxg(System.Reflection.Assembly.GetExecutingAssembly().Location))
            {
                PritezaMessageBox.Show(FrameworkStrings.COMMUNICATION_ISSUE_HAS_OCCURRED + " " + FrameworkStrings.CONNECTION_TO_COMODOCA_COM_COULDN_T_BE_ESTABLISHED_ALSO_PLEASE_ENSURE_YOU_USE_LATEST_WINDOWS_UPDATES + "\n" + FrameworkStrings.IF_YOU_NEED_HELP_OR_ADDITIONAL_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE, PritezaMessageBoxTypes.Warning, true, (List<string>)null);
                SystemInfo.ShowTroubleshootingPage("CHECK_DIGITAL_SIGNATURE", FrameworkStrings.CONNECTION_TO_COMODOCA_COM_COULDN_T_BE_ESTABLISHED_ALSO_PLEASE_ENSURE_YOU_USE_LATEST_WINDOWS_UPDATES, null);
                Application.ExitThread();
                return false;
            }
            TimeProfiler.Start("InitializeTileDatabaseAdapter");
            // With tile loading turned off, a DummyTileDBAdapter is installed instead, so
            // TileDBManager still has an adapter.
            if (InitConfiguration.DB_TilesAdapter_Init)
            {
                InitializeTileDatabaseAdapter(InitConfiguration.DB_ConvertTileDBToLastStructureVersion);
            }
            else
            {
                DummyTileDBAdapter dummyAdapter = new DummyTileDBAdapter();
                TileDBManager.InitializeAdapter(dummyAdapter);
            }
            TimeProfiler.End();
            TimeProfiler.Start("InitializeGroutDatabaseAdapter");
            if (InitConfiguration.DB_GroutAdapter_Init)
            {
                InitializeGroutDatabaseAdapter();
            }
            TimeProfiler.End();
            // Whether a dongle is needed depends on Application.ProductName; see RequiresDongle.
            string productName = Application.ProductName;
            if (RequiresDongle(productName) && !DongleChecker.VerifyDongle())
            {
                PritezaMessageBox.Show(FrameworkStrings.D_P, PritezaMessageBoxTypes.Error, true, (List<string>)null);
                return false;
            }
            // Run as the PriteZa Server, the program keeps the pool of its clients' software dongles.
            if (ProductVersionInfo.IsPriteZaServerApplication())
            {
                // Registers the software dongle operations only for the server application, after
                // the dongle check has passed.
                Priteza.Framework.Coding.SoftwareDongleCoding.SoftwareDongle.Instance.RegisterOperations();
            }
            TimeProfiler.Start("InitializeParquetDatabaseAdapter");
            if (InitConfiguration.DB_ParquetAdapter_Init)
            {
                InitializeParquetDatabaseAdapter();
            }
            TimeProfiler.End();
            TimeProfiler.Start("InitializeEdgeDatabaseAdapter");
            if (InitConfiguration.DB_EdgesAdapter_Init)
            {
                InitializeEdgeDatabaseAdapter();
            }
            TimeProfiler.End();
            if (!aq.Ti6Xg.jxg(System.Reflection.Assembly.GetExecutingAssembly().Location))
            {
                // In this branch the later block that uses the configured DRAMETRO and sanitary paths
                // is skipped, and both managers are opened from TileImagesPath instead.
                InitConfiguration.DB_DrametroAdapter_Init = false;
                // The branch differs from the configured block below in three ways. IDMDbManager
                // is not initialised, and with the flag cleared the preload block is skipped as
                // well. The cleared flag also stays in InitConfiguration after this call returns.
                DrametroDBManager.Initialise(Get.PritezaSettings.TileImagesPath);
                SaniDBManager.Initialise(Get.PritezaSettings.TileImagesPath, Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
            }
            if (InitConfiguration.AutoRecovery_Init)
            {
                // The timer is started, and then DocumentRecoverItemsManager.Instance is read and
                // discarded so that singleton is created now instead of on first use.
                RecoverTimer.Instance.InitTimer();
                _ = DocumentRecoverItemsManager.Instance;
            }
            if (InitConfiguration.DB_DrametroAdapter_Init)
            {
                DrametroDBManager.Initialise(Get.PritezaSettings.DrametroDatabasePath);
                SaniDBManager.Initialise(Get.PritezaSettings.SaniDatabasePath, Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
                // IDMDbManager is opened from the sanitary database path, not from a path of its
                // own.
                IDMDbManager.Initialise(Get.PritezaSettings.SaniDatabasePath, Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
            }
            if (InitConfiguration.DB_MaterialLibrary_Init)
            {
                MaterialLibraryDBManager.Initialise(Get.PritezaSettings.MaterialLibraryPath, Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
            }
            // Preloading needs the Drametro managers to be initialised and a positive limit; a
            // limit of 0 turns it off.
            if (InitConfiguration.DB_DrametroAdapter_Init && Get.PritezaSettings.PreloadDrametroDatabasesMaxValue > 0)
            {
                SanitaryRecentObjectManager.LoadRecentSanitaryList();
                // brandIds starts with the top brands returned for the preload limit and then
                // gains each outdated set brand not already in it. Example: top brands {A, B} and
                // outdated {B, C} give {A, B, C}, so B is loaded once. The list is loaded on
                // separate threads with no cancellation source.
                List<string> brandIds = SanitaryRecentObjectManager.GetTopDRAMETROBrandIds(Get.PritezaSettings.PreloadDrametroDatabasesMaxValue);
                foreach (string brandId in RecentObjectSetManager.Instance.GetOutdatedSetBrands())
                {
                    if (!brandIds.Contains(brandId))
                    {
                        brandIds.Add(brandId);
                    }
                }
                DrametroDBManager.LoadDatabasesInSeparateThreads(brandIds, false, (CancellationTokenSource)null);
            }
            if (InitConfiguration.SnapMode_Init)
            {
                // The stored integer is cast directly to ToolSnapModes, and the standard toolbar
                // is then told to update its snapping mode.
                Get.UIManager.SnapMode = (ToolSnapModes)Get.PritezaSettings.CurrentUserSettings.SnapMode;
                Get.UIManager.StandardToolBar.OnUpdateSnappingMode();
            }
            // These two steps ignore the configuration flags and run right before the successful
            // return.
            InitializeMaterialLoader();
            SkyManager.Initialize();
            return true;
        }

        /// <summary>
        /// Uses the settings' own PritezaPath as the executable path and synchronizes with the
        /// registry.
        /// </summary>
        public bool InitializeFramework(PritezaSettings settings)
        {
            return InitializeFramework(settings, settings.PritezaPath, true);
        }

        /// <summary>
        /// The folder comes from the registry or the default path, ignoring the Windows-user-folder
        /// option. If MoveSettingsToWindowsUserFolderIfNeeded reports a move, the user data paths
        /// are reset with that folder, but only after Initialize has loaded the file.
        /// </summary>
        public bool InitializeFramework(string settingsFilename)
        {
            PritezaSettings settings = new PritezaSettings();
            string settingsFolder = GetSettingsFolderIgnoringWindowsUserFolder();
            bool settingsMoved = AllUsersDataPaths.MoveSettingsToWindowsUserFolderIfNeeded(settingsFilename, settingsFolder, GetSettingsXMLName());
            settings.Initialize(settingsFilename, null);
            if (settingsMoved)
            {
                settings.ResetUserDataPathes(settingsFolder);
            }
            return InitializeFramework(settings);
        }

        /// <summary>
        /// Unlike the other overloads, this one passes false so the registry is not synchronized,
        /// and it also hands the executable path to settings.Initialize.
        /// </summary>
        public bool InitializeFramework(string settingsFilename, string executablePath)
        {
            PritezaSettings settings = new PritezaSettings();
            settings.Initialize(settingsFilename, executablePath);
            return InitializeFramework(settings, executablePath, false);
        }

        /// <summary>
        /// Probes write access by creating a randomly named file with a one-byte buffer and
        /// DeleteOnClose, so the probe file goes away when the stream is disposed. Only
        /// UnauthorizedAccessException leads to the question dialog. Any other exception is
        /// swallowed and the check passes.
        /// </summary>
        private bool CheckUserDataAccess(PritezaSettings settings)
        {
            try
            {
                using (File.Create(Path.Combine(settings.UserDataPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                {
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                List<string> buttons = new List<string>() { FrameworkStrings.SET_DEFAULT, FrameworkStrings.CANCEL };
                PritezaMessageBoxTypes messageBoxType = PritezaMessageBoxTypes.Question;
                // A No result stops startup. Any other answer switches UserDataPath to the default
                // user data path and continues without probing that path.
                if (PritezaMessageBox.Show(string.Format(FastEditionResourceLoader.GetFrameworkStringById("YOUR_USER_DATA_LOCATION_NOT_ACCESSIBLE", "edition.xml"), settings.UserDataPath), messageBoxType, true, buttons) == DialogResult.No)
                {
                    return false;
                }
                settings.UserDataPath = AllUsersDataPaths.GetDefaultUserDataPath(false);
                return true;
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Probes the public counterpart of AllUsersDataPath, but only when that folder exists and
        /// already has subfolders; a missing or empty folder passes without a probe. Denied access
        /// only warns. The warning appears at most once, because the settings flag is cleared
        /// before the message box is shown.
        /// </summary>
        private bool CheckPublicUserDataAccess(PritezaSettings settings)
        {
            string publicDataPath = AllUsersDataPaths.ChangeUserDataToPublicUserData(settings.AllUsersDataPath);
            try
            {
                if (HasSubdirectories(publicDataPath))
                {
                    using (File.Create(Path.Combine(publicDataPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                    {
                    }
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                if (settings.ShowMessageWriteAccessToPublicUsersData)
                {
                    settings.ShowMessageWriteAccessToPublicUsersData = false;
                    PritezaMessageBox.Show(string.Format(FastEditionResourceLoader.GetFrameworkStringById("YOUR_PUBLIC_USER_DATA_LOCATION_NOT_ACCESSIBLE", "edition.xml"), publicDataPath), PritezaMessageBoxTypes.Warning, true, (List<string>)null);
                }
                return true;
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// False for a missing folder or one with no subfolders; files alone do not count.
        /// </summary>
        private static bool HasSubdirectories(string path)
        {
            if (!Directory.Exists(path))
            {
                return false;
            }
            if (Directory.GetDirectories(path).Length == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds localized captions from edition.xml and passes them to CheckProjectPath in the
        /// order retry, set default, cancel. The four message lines quote those same captions. The
        /// reset line ends with PritezaPath\Projekte, the folder CheckProjectPath switches to on a
        /// No result.
        /// </summary>
        private bool CheckProjectFolderAccess(PritezaSettings settings)
        {
            string retry = FastEditionResourceLoader.GetFrameworkStringById("RETRY", "edition.xml");
            string setDefault = FastEditionResourceLoader.GetFrameworkStringById("SET_DEFAULT", "edition.xml");
            string cancel = FastEditionResourceLoader.GetFrameworkStringById("CANCEL", "edition.xml");
            List<string> buttons = new List<string>() { retry, setDefault, cancel };
            string notAccessible = string.Format(FastEditionResourceLoader.GetFrameworkStringById("YOUR_PROJECT_LOCATION_NOT_ACCESSIBLE", "edition.xml"), settings.ProjectsPath);
            string connectToDrive = string.Format(FastEditionResourceLoader.GetFrameworkStringById("PLEASE_CONNECT_TO_DRIVE_OR_CONTACT_ADMINISTRATOR", "edition.xml"), "\"" + retry + "\"");
            string resetToDefault = string.Format(FastEditionResourceLoader.GetFrameworkStringById("PRESS_TO_RESET_PROJECT_LOCATION_TO_DEFAULT", "edition.xml"), "\"" + setDefault + "\"") + " " + Path.Combine(settings.PritezaPath, "Projekte");
            string closeApplication = string.Format(FastEditionResourceLoader.GetFrameworkStringById("PRESS_TO_CLOSE_PRITEZA_WITH_CURRENT_SETTINGS", "edition.xml"), "\"" + cancel + "\"");
            List<string> messages = new List<string>() { notAccessible, connectToDrive, resetToDefault, closeApplication };
            return CheckProjectPath(settings, buttons, messages);
        }

        /// <summary>
        /// Only the drive named C:\ is checked, and its free space is read only after the name
        /// matches, so other drives are never queried. Free bytes are divided twice by 1024:
        /// 150,000,000 bytes ≈ 143, below 200, so the warning shows. Any exception is swallowed
        /// because this check only warns.
        /// </summary>
        private void CheckFreeDiskSpace()
        {
            try
            {
                DriveInfo[] drives = DriveInfo.GetDrives();
                for (int index = 0; index < drives.Length; index++)
                {
                    if (drives[index].Name == "C:\\" && drives[index].TotalFreeSpace / 1024f / 1024f < 200f)
                    {
                        PritezaMessageBox.Show(FrameworkStrings.YOU_ARE_RUNNING_OUT_OF_DISK_SPACE, PritezaMessageBoxTypes.Warning, true, (List<string>)null);
                        return;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true once ProjectsPath exists or has been replaced, and false after calling
        /// Application.Exit. A missing path on a fixed drive is not retried: after a warning it is
        /// replaced, or the application exits for the customers matched by the customer check. Any
        /// other missing path is polled once a second, and then the user chooses to retry, reset or
        /// cancel.
        /// </summary>
        public static bool CheckProjectPath(PritezaSettings pritezaSettings, List<string> buttonsNames = null, List<string> messages = null)
        {
            int attempts = 0;
            DialogResult result;
            while (true)
            {
                // startTime is reset on every pass, so elapsed below covers only this pass's
                // checks, not the whole wait.
                DateTime startTime = DateTime.Now;
                if (Directory.Exists(pritezaSettings.ProjectsPath))
                {
                    return true;
                }
                try
                {
                    // The prefix test against CommonApplicationData is case-sensitive. Only the
                    // product and Projekte folders there are created, not ProjectsPath itself, so
                    // the recheck passes only if ProjectsPath is one of them or appeared
                    // meanwhile.
                    if (Util.FileUtils.IOUtils.FixPathSlashes(pritezaSettings.ProjectsPath).StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)))
                    {
                        string commonDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PriteZa\\";
                        if (!Directory.Exists(commonDataFolder))
                        {
                            Directory.CreateDirectory(commonDataFolder);
                        }
                        if (!Directory.Exists(commonDataFolder + "Projekte\\"))
                        {
                            Directory.CreateDirectory(commonDataFolder + "Projekte\\");
                        }
                        if (Directory.Exists(pritezaSettings.ProjectsPath))
                        {
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure to create the folders is only reported; the method continues with
                    // the drive test.
                    ErrorManager.Report("Framework::CheckProjectPath()", ex);
                }
                // On a fixed drive the missing folder is not waited for. The warning is owned by
                // the main form when the current edition has one.
                if (IsFixedDrive(pritezaSettings.ProjectsPath))
                {
                    Form mainForm = Get.EditionManager?.CurrentEdtion?.MainForm;
                    if (mainForm != null)
                    {
                        if (IsFixedDrive(pritezaSettings.ProjectsPath))
                        {
                            PritezaMessageBox.Show((IWin32Window)mainForm, FrameworkStrings.PROBLEM_WITH_PROJECTS_PATH, PritezaMessageBoxTypes.Warning, true, false, (List<string>)null);
                        }
                        else
                        {
                            PritezaMessageBox.Show((IWin32Window)mainForm, FrameworkStrings.NO_ACCESS_TO_NETWORK_PROJECT_PATH, PritezaMessageBoxTypes.Warning, true, false, (List<string>)null);
                        }
                    }
                    else if (IsFixedDrive(pritezaSettings.ProjectsPath))
                    {
                        PritezaMessageBox.Show(FrameworkStrings.PROBLEM_WITH_PROJECTS_PATH, PritezaMessageBoxTypes.Warning, true, (List<string>)null);
                    }
                    else
                    {
                        PritezaMessageBox.Show(FrameworkStrings.NO_ACCESS_TO_NETWORK_PROJECT_PATH, PritezaMessageBoxTypes.Warning, true, (List<string>)null);
                    }
                    // For the matched customers the application exits instead of switching
                    // folders.
                    if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
                    {
                        Application.Exit();
                        return false;
                    }
                    // The replacement is AllUsersDataPath\Projekte, returned as usable without
                    // checking that it exists. The dialog's reset below uses PritezaPath\Projekte
                    // instead.
                    pritezaSettings.ProjectsPath = Path.Combine(pritezaSettings.AllUsersDataPath, "Projekte");
                    return true;
                }
                TimeSpan elapsed = DateTime.Now.Subtract(startTime);
                // attempts 0 through 40 each sleep one second, so about 41 seconds pass before the
                // first dialog if no pass takes more than 5 seconds. A slower pass goes straight
                // to the dialog. elapsed.Seconds is only the seconds component of the span.
                if (attempts <= 40 && elapsed.Seconds <= 5)
                {
                    Thread.Sleep(1000);
                    attempts++;
                }
                else
                {
                    // Callers that pass no captions or messages get FrameworkStrings versions,
                    // built the same way as in CheckProjectFolderAccess.
                    if (buttonsNames == null)
                    {
                        buttonsNames = new List<string>() { FrameworkStrings.RETRY, FrameworkStrings.SET_DEFAULT, FrameworkStrings.CANCEL };
                    }
                    PritezaMessageBoxTypes messageBoxType = PritezaMessageBoxTypes.QuestionWithButtonRetry;
                    if (messages == null)
                    {
                        string notAccessible = string.Format(FrameworkStrings.YOUR_PROJECT_LOCATION_NOT_ACCESSIBLE, pritezaSettings.ProjectsPath);
                        string connectToDrive = string.Format(FrameworkStrings.PLEASE_CONNECT_TO_DRIVE_OR_CONTACT_ADMINISTRATOR, "\"" + FrameworkStrings.RETRY + "\"");
                        string resetToDefault = string.Format(FrameworkStrings.PRESS_TO_RESET_PROJECT_LOCATION_TO_DEFAULT, "\"" + FrameworkStrings.SET_DEFAULT + "\"") + " " + Path.Combine(pritezaSettings.PritezaPath, "Projekte");
                        string closeApplication = string.Format(FrameworkStrings.PRESS_TO_CLOSE_PRITEZA_WITH_CURRENT_SETTINGS, "\"" + FrameworkStrings.CANCEL + "\"");
                        messages = new List<string>() { notAccessible, connectToDrive, resetToDefault, closeApplication };
                    }
                    // The lines are joined with newlines; an empty list gives an empty message.
                    string message = messages.Count > 0 ? messages[0] : string.Empty;
                    for (int index = 1; index < messages.Count; index++)
                    {
                        message = message + "\n" + messages[index];
                    }
                    // The matched customers get only Retry and Cancel in a plain Question box, so
                    // the reset choice is not offered to them.
                    if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
                    {
                        buttonsNames = new List<string>() { FrameworkStrings.RETRY, FrameworkStrings.CANCEL };
                        messageBoxType = PritezaMessageBoxTypes.Question;
                    }
                    result = PritezaMessageBox.Show(message, messageBoxType, true, buttonsNames);
                    if (result != DialogResult.Retry)
                    {
                        break;
                    }
                    // Retry starts a fresh polling round of up to 41 one-second waits.
                    attempts = 0;
                }
            }
            // A non-Retry answer ends the loop. For the matched customers it exits. No resets
            // ProjectsPath to PritezaPath\Projekte and updates
            // DocumentManager.CurrentFolderOfProjects. Every other result exits the application.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
            {
                Application.Exit();
                return false;
            }
            if (result == DialogResult.No)
            {
                pritezaSettings.ProjectsPath = Path.Combine(pritezaSettings.PritezaPath, "Projekte");
                DocumentManager.CurrentFolderOfProjects = pritezaSettings.ProjectsPath;
                return true;
            }
            Application.Exit();
            return false;
        }

        /// <summary>
        /// Compares the path's root with drive names such as C:\ and requires DriveType.Fixed. A
        /// UNC path's root is its server and share, which no drive name equals. A relative path has
        /// an empty root. Both therefore return false.
        /// </summary>
        private static bool IsFixedDrive(string path)
        {
            string root = Path.GetPathRoot(path);
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.Name == root && drive.DriveType == DriveType.Fixed)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Hands a new MaterialLoader to GeometryUtils. InitializeFramework calls this near the end
        /// of each successful run.
        /// </summary>
        private static void InitializeMaterialLoader()
        {
            Priteza.Datamodel.Architect.Apertures.Util.GeometryUtils.SetMaterialLoaderInstance(new MaterialLoader());
        }

        /// <summary>
        /// Reads only the current-language element of a settings file, without initializing
        /// PritezaSettings. With no filename, it uses the loaded settings' configuration folder, or
        /// UserData\settings.xml beside the executable when no settings exist yet. Returns an empty
        /// string when any element on the path Priteza-settings/user-settings/current-language is
        /// missing. Errors while opening or parsing the file are not caught here.
        /// </summary>
        public string LightGetSettingsLanguage(string settingFilename = null)
        {
            XmlDocument document = new XmlDocument();
            if (settingFilename == null)
            {
                if (Get.PritezaSettings != null)
                {
                    settingFilename = Path.Combine(Get.PritezaSettings.PritezaConfigurationPath, GetSettingsXMLName());
                }
                else
                {
                    settingFilename = Path.Combine(Application.StartupPath, "UserData", "settings.xml");
                }
            }
            XmlTextReader reader = new XmlTextReader(settingFilename);
            // With XmlResolver null, DTD and other external references in the file are not fetched
            // during loading.
            reader.XmlResolver = null;
            document.Load(reader);
            string language = "";
            try
            {
                if (document["Priteza-settings"] != null && document["Priteza-settings"]["user-settings"] != null && document["Priteza-settings"]["user-settings"]["current-language"] != null)
                {
                    language = document["Priteza-settings"]["user-settings"]["current-language"].InnerText;
                }
            }
            catch
            {
            }
            reader.Close();
            return language;
        }

        /// <summary>
        /// Opens the tile database file named by this object's settings.
        /// </summary>
        public void InitializeTileDatabaseAdapter(bool convertToLastStructureVersion)
        {
            InitializeTileDatabaseAdapter(PritezaSettings.TileDBFileName, convertToLastStructureVersion);
        }

        /// <summary>
        /// Opens the tile database at dbPath and installs the adapter in TileDBManager. An
        /// unrecovered failure is reported and shown, and a DummyTileDBAdapter is installed, so a
        /// failed open still leaves TileDBManager with an adapter. A missing file is turned into
        /// FileNotFoundException so it follows that same error route. The splash text is set at the
        /// end in all cases.
        /// </summary>
        public void InitializeTileDatabaseAdapter(string dbPath, bool convertToLastStructureVersion = false)
        {
            TileMSAccessDBAdapter adapter = new TileMSAccessDBAdapter();
            try
            {
                // Clearing ReadOnly keeps the file's other attributes. A failure here is ignored,
                // and the open below shows whether the file is usable.
                File.SetAttributes(dbPath, File.GetAttributes(dbPath) & ~FileAttributes.ReadOnly);
            }
            catch
            {
            }
            try
            {
                if (!Directory.Exists(Get.PritezaSettings.TempPath))
                {
                    Directory.CreateDirectory(Get.PritezaSettings.TempPath);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Framework::InitializeTileDatabaseAdapter", "Initializing tile database adapter", ex, "", true);
            }
            try
            {
                if (!File.Exists(dbPath))
                {
                    throw new FileNotFoundException("Tile database file not found: " + dbPath);
                }
                bool restoredFromBackup = false;
                try
                {
                    adapter.CreateConnection(dbPath, true);
                    // A file larger than 700,000,000 bytes is compacted after connecting: a
                    // 750,000,000-byte file is compacted, a 600,000,000-byte one is not. The size
                    // is read once, before any structure conversion.
                    long maxDatabaseSize = 700000000L;
                    FileInfo dbFileInfo = new FileInfo(dbPath);
                    if (dbFileInfo.Length > maxDatabaseSize)
                    {
                        adapter.CompactAccessDBAndSetPassword(dbPath, false);
                    }
                    if (convertToLastStructureVersion)
                    {
                        adapter.ConvertDBStructureToLastVersion();
                    }
                    adapter.ReadStaticTables(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
                    // Running GetCount on the first series inside this try sends a failure there
                    // to the backup path too. An empty series list skips it.
                    if (adapter.Series.Count > 0)
                    {
                        adapter.GetCount(adapter.Series[0u]);
                    }
                }
                catch (Exception ex)
                {
                    // An InvalidOperationException naming the Microsoft.ACE.OLEDB provider is
                    // rethrown without touching the file, because replacing the database cannot
                    // supply a provider. A bare throw passes the original exception to the outer
                    // catch, which shows its message.
                    if (ex is InvalidOperationException && ex.Message.Contains("Microsoft.ACE.OLEDB"))
                    {
                        throw;
                    }
                    // Without DB_BACKUP\Tiles.mdb next to the database there is nothing to
                    // restore, so the original error is rethrown.
                    if (!File.Exists(Path.GetDirectoryName(dbPath) + "\\DB_BACKUP\\Tiles.mdb"))
                    {
                        throw;
                    }
                    // The connection is closed before the file is moved aside and replaced. The
                    // reopened copy again goes through conversion, static tables and the series
                    // query, but not through compaction.
                    adapter.CloseConnection();
                    restoredFromBackup = RestoreTileDBFromBackupFile(dbPath);
                    if (!restoredFromBackup)
                    {
                        throw;
                    }
                    adapter.CreateConnection(dbPath, true);
                    if (convertToLastStructureVersion)
                    {
                        adapter.ConvertDBStructureToLastVersion();
                    }
                    adapter.ReadStaticTables(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
                    if (adapter.Series.Count > 0)
                    {
                        adapter.GetCount(adapter.Series[0u]);
                    }
                    ErrorManager.Report("Framework::InitializeTileDatabaseAdapter()", "Restore tile database from backup file.", ex, "", true);
                    PritezaMessageBox.Show(FrameworkStrings.ERROR_TYPE_SOMETHING_WENT_WRONG_WITH_TILES_DATABASE + "\n" + FrameworkStrings.ERROR_TYPE_CORRUPTED_DATABASE_WAS_REPLACED_WITH_THE_LATEST_GOOD_ONE + "\n" + FrameworkStrings.IF_YOU_NEED_HELP_OR_ADDITIONAL_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE, PritezaMessageBoxTypes.Warning, true, (List<string>)null);
                }
                TileDBManager.InitializeAdapter(adapter);
                // A new backup is taken only after a normal open, so a database just restored from
                // the backup is not copied back over it. The copy runs on the thread pool, and its
                // errors are only reported inside CreateTileBackupFile.
                if (!restoredFromBackup)
                {
                    Task.Run(() => CreateTileBackupFile(dbPath));
                }
                // Runs after the real adapter is installed; if it throws, the outer catch replaces
                // that adapter with the dummy one.
                if (InitConfiguration.ConvertTileSetFromDBToFile)
                {
                    TilesetManager.Instance.ConvertDBSetToFileIfNeeded();
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Framework::InitializeTileDatabaseAdapter()", "Cannot Initializing tile database adapter", ex, "", true);
                PritezaMessageBox.Show(FrameworkStrings.ERROR + ". " + FrameworkStrings.ERROR_TYPE_PROBLEM_WITH_TILE_DATABASE + "\n" + FrameworkStrings.IF_YOU_NEED_HELP_OR_ADDITIONAL_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE + "\n" + FrameworkStrings.MATERIAL_PARAMETER_AO_DO_DETAILS + ":\n" + ex.Message, PritezaMessageBoxTypes.Error, true, (List<string>)null);
                DummyTileDBAdapter dummyAdapter = new DummyTileDBAdapter();
                TileDBManager.InitializeAdapter(dummyAdapter);
            }
            UIManager.SetSplashScrText("Initialization of tile database adapter");
        }

        /// <summary>
        /// Moves the current file to CORRUPT_DB\year-month-day\Tiles.mdb beside it, with month and
        /// day unpadded, replacing an earlier file from the same day. It then copies
        /// DB_BACKUP\Tiles.mdb over dbPath. If the move throws, the file is copied instead. Returns
        /// true only when every step finished; any error is reported and gives false.
        /// </summary>
        private bool RestoreTileDBFromBackupFile(string dbPath)
        {
            bool restored = false;
            try
            {
                string backupPath = Path.GetDirectoryName(dbPath) + "\\DB_BACKUP\\Tiles.mdb";
                string dateFolder = string.Concat(new object[] { DateTime.Now.Year, "-", DateTime.Now.Month, "-", DateTime.Now.Day });
                string corruptPath = Path.GetDirectoryName(dbPath) + "\\CORRUPT_DB\\" + dateFolder + "\\Tiles.mdb";
                if (!Directory.Exists(Path.GetDirectoryName(corruptPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(corruptPath));
                }
                if (File.Exists(corruptPath))
                {
                    File.Delete(corruptPath);
                }
                try
                {
                    File.Move(dbPath, corruptPath);
                }
                catch
                {
                    File.Copy(dbPath, corruptPath, true);
                }
                File.Copy(backupPath, dbPath, true);
                restored = true;
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Framework::RestoreTileDBFormBackupFile()", "Cannot restore tile backup file", ex, "", true);
            }
            return restored;
        }

        /// <summary>
        /// Runs on the thread pool. The copy is skipped when a backup exists and TileDB_BACKUP_DATE
        /// already holds today's year.month.day string, or when the backup has the same byte length
        /// as the database. The database is first copied to TilesCopy.mdb, and the old backup is
        /// deleted only after that copy succeeds. The date is saved after the rename.
        /// </summary>
        private void CreateTileBackupFile(string dbPath)
        {
            string backupDate = string.Concat(new object[] { DateTime.Now.Year, ".", DateTime.Now.Month, ".", DateTime.Now.Day });
            try
            {
                string backupPath = Path.GetDirectoryName(dbPath) + "\\DB_BACKUP\\Tiles.mdb";
                FileInfo dbFileInfo = new FileInfo(dbPath);
                FileInfo backupFileInfo = new FileInfo(backupPath);
                if (backupFileInfo.Exists && Get.PritezaSettings.TileDB_BACKUP_DATE == backupDate)
                {
                    return;
                }
                if (backupFileInfo.Exists && dbFileInfo.Length == backupFileInfo.Length)
                {
                    return;
                }
                string copyPath = Path.GetDirectoryName(dbPath) + "\\DB_BACKUP\\TilesCopy.mdb";
                if (!Directory.Exists(Path.GetDirectoryName(backupPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(backupPath));
                }
                if (File.Exists(copyPath))
                {
                    File.Delete(copyPath);
                }
                File.Copy(dbPath, copyPath, true);
                if (File.Exists(backupPath))
                {
                    File.Delete(backupPath);
                }
                File.Move(copyPath, backupPath);
                Get.PritezaSettings.TileDB_BACKUP_DATE = backupDate;
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Framework::CreateTileBackupFile()", "Cannot create tile backup file", ex, "", true);
            }
        }

        /// <summary>
        /// Opens the parquet file through a tile Access adapter and registers it with
        /// DBManagerParquet. If ReadOnly cannot be cleared, including when the file is missing, the
        /// error is reported and the method returns without registering an adapter. Failures while
        /// connecting or reading tables install a DummyTileDBAdapter instead.
        /// </summary>
        public void InitializeParquetDatabaseAdapter()
        {
            TileMSAccessDBAdapter adapter = new TileMSAccessDBAdapter();
            try
            {
                File.SetAttributes(PritezaSettings.ParquetDBFileName, File.GetAttributes(PritezaSettings.ParquetDBFileName) & ~FileAttributes.ReadOnly);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Framework::InitializeParquetDatabaseAdapter", "Can't remove read-only attribute from parquet database", ex, "", true);
                return;
            }
            try
            {
                adapter.CreateConnection(PritezaSettings.ParquetDBFileName, true);
                adapter.ReadStaticTables(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
                UIManager.SetSplashScrText("Initialization of parquet database adapter");
                DBManagerParquet.InitializeAdapter(adapter);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Framework::InitializeParquetDatabaseAdapter", "Initialization of parquet database adapter", ex, "", true);
                DummyTileDBAdapter dummyAdapter = new DummyTileDBAdapter();
                DBManagerParquet.InitializeAdapter(dummyAdapter);
            }
        }

        /// <summary>
        /// A missing edge file is reported and no adapter is registered. A ReadOnly attribute that
        /// cannot be cleared is only reported. The structure is converted to the latest version on
        /// each open. If connecting or converting fails, the error is reported and EdgeDBManager
        /// gets no adapter from this call.
        /// </summary>
        public void InitializeEdgeDatabaseAdapter()
        {
            EdgeMSAccessDBAdapter adapter = new EdgeMSAccessDBAdapter();
            if (!File.Exists(PritezaSettings.EdgeDBFileName))
            {
                ErrorManager.Report("Framework::InitializeEdgeDatabaseAdapter", "Initializing Edge database adapter", true, true, "Edge database file:  " + PritezaSettings.EdgeDBFileName + " don't exist.");
                return;
            }
            try
            {
                File.SetAttributes(PritezaSettings.EdgeDBFileName, File.GetAttributes(PritezaSettings.EdgeDBFileName) & ~FileAttributes.ReadOnly);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Framework::InitializeEdgeDatabaseAdapter", "Can't remove read-only attribute from edges database", ex, "", true);
            }
            try
            {
                adapter.CreateConnection(PritezaSettings.EdgeDBFileName);
                adapter.ConvertDBStructureToLastVersion();
                EdgeDBManager.InitializeAdapter(adapter);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Framework::InitializeEdgeDatabaseAdapter", "Can't read static tables from edges database", ex, "", true);
            }
        }

        /// <summary>
        /// Customers matched by the customer check use only the Access grout database. Others try
        /// SQLite first and fall back to Access when it returns false. The Access result is not
        /// checked, so if both fail no grout adapter is installed by this call.
        /// </summary>
        public void InitializeGroutDatabaseAdapter()
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexTalvoRio())
            {
                InitializeGroutDatabaseAccessAdapter();
                return;
            }
            if (!InitializeGroutDatabaseSQLiteAdapter())
            {
                InitializeGroutDatabaseAccessAdapter();
            }
        }

        /// <summary>
        /// Returns false for a missing file or a failed connection, and reports both. A ReadOnly
        /// attribute that cannot be cleared is reported, but the open is still tried.
        /// </summary>
        private bool InitializeGroutDatabaseAccessAdapter()
        {
            string dbPath = PritezaSettings.GroutDBFileName;
            GroutMSAccessDBAdapter adapter = new GroutMSAccessDBAdapter();
            if (!File.Exists(dbPath))
            {
                ErrorManager.Report("Framework::InitializeGroutDatabaseAccessAdapter", "Initializing Grout database adapter", true, true, "Grout database file:  " + dbPath + " don't exist.");
                return false;
            }
            try
            {
                File.SetAttributes(dbPath, File.GetAttributes(dbPath) & ~FileAttributes.ReadOnly);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Framework::InitializeGroutDatabaseAccessAdapter", "Can't remove read-only attribute from grout database", ex, "", true);
            }
            try
            {
                adapter.CreateConnection(dbPath);
                GroutDBManager.InitializeAdapter(adapter);
                return true;
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Framework::InitializeGroutDatabaseAccessAdapter", "Initializing Grout database adapter", ex, "", true);
                return false;
            }
        }

        /// <summary>
        /// Follows the same steps as the Access variant, using GroutSQLiteDBFileName; a false
        /// return lets InitializeGroutDatabaseAdapter fall back to Access.
        /// </summary>
        private bool InitializeGroutDatabaseSQLiteAdapter()
        {
            GroutSQLiteDBAdapter adapter = new GroutSQLiteDBAdapter();
            string dbPath = PritezaSettings.GroutSQLiteDBFileName;
            if (!File.Exists(dbPath))
            {
                ErrorManager.Report("Framework::InitializeGroutDatabaseSQLiteAdapter", "Initializing Grout database adapter", true, true, "Grout database file:  " + dbPath + " don't exist.");
                return false;
            }
            try
            {
                File.SetAttributes(dbPath, File.GetAttributes(dbPath) & ~FileAttributes.ReadOnly);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Framework::InitializeGroutDatabaseSQLiteAdapter", "Can't remove read-only attribute from grout database", ex, "", true);
            }
            try
            {
                adapter.CreateConnection(dbPath);
                GroutDBManager.InitializeAdapter(adapter);
                return true;
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Framework::InitializeGroutDatabaseSQLiteAdapter", "Initializing Grout database adapter", ex, "", true);
                return false;
            }
        }

        /// <summary>
        /// These properties return each manager's shared Instance instead of a field, so adapters
        /// installed during startup are seen through them.
        /// </summary>
        public TileDBManager TileDBManager
        {
            get { return TileDBManager.Instance; }
        }

        /// <summary>
        /// Returns ParquetDBManager.Instance typed as TileDBManager.
        /// </summary>
        public TileDBManager DBManagerParquet
        {
            get { return ParquetDBManager.Instance; }
        }

        public EdgeDBManager EdgeDBManager
        {
            get { return EdgeDBManager.Instance; }
        }

        public GroutDBManager GroutDBManager
        {
            get { return GroutDBManager.Instance; }
        }

        /// <summary>
        /// Loads the edition URL from the current user settings and initializes its modules through
        /// the overload below. It then registers the sanitary object type and variation serializer
        /// managers.
        /// </summary>
        public void LoadEdition()
        {
            LoadEdition(PritezaSettings.CurrentUserSettings.CurrentEdition.URL, true);
            AddSanitaryObjectTypeManager();
            AddVariationSerializerManager();
        }

        private void AddVariationSerializerManager()
        {
            ExternalManagers.AddManager(new VariationSerializerManager());
        }

        private void AddSanitaryObjectTypeManager()
        {
            ExternalManagers.AddManager(SanitaryObjectTypeManager.Instance);
        }

        /// <summary>
        /// Looks up brand 333 and, when the tile database has it, replaces its name with the
        /// translated one.
        /// </summary>
        private void TranslateSpecialBrandName()
        {
            Priteza.Datamodel.Tiles.Brand brand = TileDBManager.Brands.GetByID(333u);
            if (brand != null)
            {
                brand.Name = TileDBManager.GetTranslatedName(brand);
            }
        }

        /// <summary>
        /// Loads the edition in the current language and registers the two external managers. The
        /// brand name is translated only when tile adapter initialization is enabled.
        /// </summary>
        public void LoadEdition(string url, bool initModules)
        {
            EditionManager.LoadEdition(url, PritezaSettings.CurrentUserSettings.CurrentLanguage, initModules);
            AddVariationSerializerManager();
            AddSanitaryObjectTypeManager();
            if (InitConfiguration.DB_TilesAdapter_Init)
            {
                TranslateSpecialBrandName();
            }
        }

        /// <summary>
        /// Re-initializes the current edition in the newly chosen language, passing false, and
        /// fires the edition-loaded event. UIManager then raises its language-change event, unless
        /// UIManager is null.
        /// </summary>
        public void ResetLanguage()
        {
            EditionManager.InitEdition(PritezaSettings.CurrentUserSettings.CurrentLanguage, false);
            EditionManager.FireEditionLoadedEvent();
            UIManager?.PerformChangeLanguageEvent();
        }

        /// <summary>
        /// Decides from single characters of the product name, compared case-insensitively, whether
        /// a dongle is needed. Names of 8 characters or fewer always need one. The other rules pair
        /// the character at index 1 or 2 with index 9, or index 2 with index 10 for names longer
        /// than 10, and a match frees the product. Example: in "aNbcdefghP" index 1 is n and index
        /// 9 is p, so the result is false unless the customer check below matches.
        /// </summary>
        private bool RequiresDongle(string productName)
        {
            if (productName.Length <= 8)
            {
                return true;
            }
            if (productName.Substring(1, 1).ToLowerInvariant() == "n" && productName.Substring(9, 1).ToLowerInvariant() == "p")
            {
                // For that customer the n and p pairing still requires a dongle.
                if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexTalvoRio())
                {
                    return true;
                }
                return false;
            }
            if (productName.Substring(2, 1).ToLowerInvariant() == "n" && productName.Substring(9, 1).ToLowerInvariant() == "t")
            {
                return false;
            }
            if (productName.Substring(2, 1).ToLowerInvariant() == "c" && productName.Substring(9, 1).ToLowerInvariant() == "l")
            {
                return false;
            }
            if (productName.Substring(1, 1).ToLowerInvariant() == "u" && productName.Substring(9, 1).ToLowerInvariant() == "i")
            {
                return false;
            }
            if (productName.Length > 10 && productName.Substring(2, 1).ToLowerInvariant() == "s" && productName.Substring(10, 1).ToLowerInvariant() == "s")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the default user data path when Windows user folders are enabled. Otherwise it
        /// reads the UserDataPath registry value, falling back to the default when the key is
        /// absent or the value is missing or empty. A value that is not a string also counts as
        /// missing, because of the as-cast.
        /// </summary>
        public string GetSettingsFolder()
        {
            if (AllUsersDataPaths.UseWindowsUserFolderForCustomData)
            {
                return AllUsersDataPaths.GetDefaultUserDataPath(false);
            }
            Microsoft.Win32.RegistryKey registryKey = PritezaSettings.GetPritezaRegistryKey(true, false);
            string folder;
            if (registryKey == null)
            {
                folder = AllUsersDataPaths.GetDefaultUserDataPath(false);
            }
            else
            {
                folder = registryKey.GetValue("UserDataPath") as string;
                if (string.IsNullOrEmpty(folder))
                {
                    folder = AllUsersDataPaths.GetDefaultUserDataPath(false);
                }
            }
            return folder;
        }

        /// <summary>
        /// Same lookup as GetSettingsFolder, but without the Windows-user-folder shortcut, and the
        /// default path is requested with true instead of false.
        /// </summary>
        public string GetSettingsFolderIgnoringWindowsUserFolder()
        {
            Microsoft.Win32.RegistryKey registryKey = PritezaSettings.GetPritezaRegistryKey(true, false);
            string folder;
            if (registryKey == null)
            {
                folder = AllUsersDataPaths.GetDefaultUserDataPath(true);
            }
            else
            {
                folder = registryKey.GetValue("UserDataPath") as string;
                if (string.IsNullOrEmpty(folder))
                {
                    folder = AllUsersDataPaths.GetDefaultUserDataPath(true);
                }
            }
            return folder;
        }

        public string GetSettingsXMLName()
        {
            if (AllUsersDataPaths.SeparatePriteZaSettingsForWindowsUsers)
            {
                string userName = WindowsIdentity.GetCurrent().Name.Replace("\\", "_");
                return "settings" + userName + ".xml";
            }
            return "settings.xml";
        }

        /// <summary>
        /// Marks InvalidOperationException from the WPF dispatcher as handled so it does not end
        /// the application. Other exceptions are left for the default handling.
        /// </summary>
        public static void OnWPFUnhandledExceptionOccured(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            if (e.Exception != null && e.Exception is InvalidOperationException)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Reports an AppDomain unhandled exception, calling StopWorkingWithProject before any
        /// reporting. A non-terminating exception is only reported with its details text. A
        /// terminating one is reported as a main application crash. The error-report form is then
        /// shown modally, unless UnhandledExceptionManager is initialised and the main form is
        /// already closed. An object that is not an Exception is described by its type and text,
        /// and exception is null.
        /// </summary>
        public static void OnUnhandledExceptionOccured(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject == null)
            {
                ErrorManager.Report("Framework::OnUnhandledExceptionOccured", "e.ExceptionObject == null", true, true, "");
                return;
            }
            Exception exception = e.ExceptionObject as Exception;
            string details = string.Empty;
            DocumentReadOnlyManager.Instance.StopWorkingWithProject();
            if (exception != null)
            {
                details = "CLS-compliant exception occured: \n" + exception.ToString();
            }
            else
            {
                details = string.Format("Non - CLS - compliant exception: \nType={0}, String={1}", e.ExceptionObject.GetType(), e.ExceptionObject.ToString());
            }
            if (!e.IsTerminating)
            {
                ErrorManager.Report("UnhandledException", details, exception, "", true);
                return;
            }
            ErrorManager.Report("PriteZaApllication:Run", FrameworkStrings.MAIN_APPLICATION_CRASH, exception, "", true);
            if (!UnhandledExceptionManager.IsInit || !UnhandledExceptionManager.MainFormClosed)
            {
                StringBuilder errorDetails = new StringBuilder();
                // A failed 3D device creation adds a 3D note, the video controller information and
                // a website hint. For other exceptions the details text stays empty.
                if (exception is Device3DCreationFail)
                {
                    errorDetails.Append(FastEditionResourceLoader.GetFrameworkStringById("THE_ERROR_BELONGS_TO_3D", "edition.xml"));
                    errorDetails.Append("\r\n");
                    errorDetails.Append(VideoControllerAnalyser.GetInfo());
                    errorDetails.Append(FastEditionResourceLoader.GetFrameworkStringById("PLEASE_CHECK_WEBSITE", "edition.xml"));
                }
                // ShowDialog blocks this handler until the report form is closed.
                new SendReportErrorsForm() { ErrorDetails = errorDetails.ToString(), Exception = exception }.ShowDialog();
            }
        }

        /// <summary>
        /// Reports Windows Forms thread exceptions with the sender's text. Errors raised while
        /// reporting are swallowed, so the handler itself does not throw.
        /// </summary>
        public static void OnThreadExceptionOccured(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                string senderText = "null";
                if (sender != null)
                {
                    senderText = sender.ToString();
                }
                string details = "Thread exception occured: \nSender: \t" + senderText + "\n";
                ErrorManager.Report("Unhandled exception", details, e.Exception, "", true);
            }
            catch
            {
            }
        }

        internal class DongleChecker
        {
            private static Random random = new Random();
            private static bool dongleBlocked = false;

            /// <summary>
            /// Returns false while dongleBlocked is set. If another thread holds
            /// DonglePacket.Locker, it returns true at once without checking. Otherwise a check
            /// runs with probability 1 / checkFrequency: with 10, random.Next(10) returns 0 for
            /// about one call in ten. checkFrequency 0 or 1 makes Next return 0 each time, so every
            /// call verifies; a negative value throws. The lock also serializes use of the shared
            /// Random.
            /// </summary>
            public static bool CheckDongle(int checkFrequency)
            {
                if (dongleBlocked)
                {
                    return false;
                }
                if (!Monitor.TryEnter(DonglePacket.Locker))
                {
                    return true;
                }
                try
                {
                    if (random.Next(checkFrequency) == 0)
                    {
                        return VerifyDongle();
                    }
                    return true;
                }
                finally
                {
                    Monitor.Exit(DonglePacket.Locker);
                }
            }

            public static bool VerifyDongle()
            {
                return true;
            }

            internal class SoftwareDongleChecker
            {
                private static object locker = new object();
                private static Random random = new Random();
                private static bool softwareDongleValid = true;

                /// <summary>
                /// Returns the cached result in softwareDongleValid, which starts true. With
                /// probability 1 / checkFrequency a background check is started and the cached
                /// value is returned at once, so that call still sees the previous result. While
                /// the cached value is false, each call starts a check and waits one second before
                /// reading it again. Any exception returns the cached value.
                /// </summary>
                public static bool CheckSoftwareDongle(int checkFrequency)
                {
                    try
                    {
                        if (random.Next(checkFrequency) == 0)
                        {
                            StartSoftwareDongleCheck();
                            return softwareDongleValid;
                        }
                        if (!softwareDongleValid)
                        {
                            StartSoftwareDongleCheck();
                            Thread.Sleep(1000);
                        }
                        return softwareDongleValid;
                    }
                    catch
                    {
                        return softwareDongleValid;
                    }
                }

                /// <summary>
                /// A caller that finds the lock taken skips starting a thread. The lock covers only
                /// the thread start, not the check. The thread is a background thread, so it does
                /// not keep the process alive.
                /// </summary>
                private static void StartSoftwareDongleCheck()
                {
                    if (!Monitor.TryEnter(locker))
                    {
                        return;
                    }
                    try
                    {
                        new Thread(RunSoftwareDongleCheck) { IsBackground = true }.Start();
                    }
                    finally
                    {
                        Monitor.Exit(locker);
                    }
                }

                /// <summary>
                /// Leaves the cached value unchanged when the client operation is not registered.
                /// Otherwise a null result from Execute marks the dongle valid, and any other
                /// result marks it invalid.
                /// </summary>
                private static void RunSoftwareDongleCheck()
                {
                    if (!Get.OperationManager.Exist("void PritezaClient::CheckSoftwareDongle()"))
                    {
                        return;
                    }
                    softwareDongleValid = Get.OperationManager.Execute("void PritezaClient::CheckSoftwareDongle()", (object[])null) == null;
                }
            }
        }

        /// <summary>
        /// Flags that InitializeFramework reads to switch startup steps on or off; set them before
        /// calling it. Fields without an initializer start false, so tile structure conversion, the
        /// disk-space check and tile-set conversion stay off unless enabled.
        /// </summary>
        public class FrameworkInitConfiguration
        {
            public bool DB_ConvertTileDBToLastStructureVersion;
            public bool CheckDiskSpace;
            public bool ConvertTileSetFromDBToFile;
            public bool CompactWritableSaniDatabase;
            public bool AutomaticallyConvertSaniDBStructure;
            public bool DB_TilesAdapter_Init = true;
            public bool DB_EdgesAdapter_Init = true;
            public bool DB_GroutAdapter_Init = true;
            public bool DB_ParquetAdapter_Init = true;
            public bool DB_DrametroAdapter_Init = true;
            public bool DB_MaterialLibrary_Init = true;
            public bool Skin_Init = true;
            public bool CreateDefaults = true;
            public bool AutoRecovery_Init = true;
            public bool ProjectCacheManager_Init = true;
            public bool CheckProjectFolder = true;
            public bool SnapMode_Init = true;
            public bool ExternalManagers_Init = true;
        }

        /// <summary>
        /// Table-driven CRC built on HashAlgorithm. Each input byte updates a 32-bit running value
        /// through a 256-entry table for the chosen polynomial. The final value is inverted and
        /// returned as four bytes, most significant first. Tables are shared per polynomial through
        /// a synchronized Hashtable.
        /// </summary>
        internal class Crc32 : HashAlgorithm
        {
            /// <summary>
            /// Set to uint.MaxValue; used as the starting value and as the final XOR mask.
            /// </summary>
            protected static uint allOnes;
            /// <summary>
            /// Tables keyed by polynomial, filled by constructors when caching is on and emptied by
            /// ClearCache.
            /// </summary>
            protected static Hashtable cachedTables;
            /// <summary>
            /// Default for the cacheTable argument when only a polynomial is given; starts true.
            /// </summary>
            protected static bool autoCache;
            protected uint[] table;
            /// <summary>
            /// Running CRC state carried between HashCore calls.
            /// </summary>
            private uint hash;

            public static uint DefaultPolynomial
            {
                get { return 79764919u; }
            }

            public static bool AutoCache
            {
                get { return autoCache; }
                set { autoCache = value; }
            }

            static Crc32()
            {
                allOnes = uint.MaxValue;
                cachedTables = Hashtable.Synchronized(new Hashtable());
                autoCache = true;
            }

            public static void ClearCache()
            {
                cachedTables.Clear();
            }

            /// <summary>
            /// For each byte value 0 to 255, shifts right eight times, XORing in the polynomial
            /// whenever the bit shifted out is 1. Index 0 never has a set bit, so its entry is 0.
            /// </summary>
            protected static uint[] BuildTable(uint polynomial)
            {
                uint value;
                uint[] createdTable = new uint[256];
                for (int index = 0; index < 256; index++)
                {
                    value = (uint)index;
                    for (int bit = 8; bit > 0; bit--)
                    {
                        if ((value & 1u) == 1u)
                        {
                            value = (value >> 1) ^ polynomial;
                        }
                        else
                        {
                            value >>= 1;
                        }
                    }
                    createdTable[index] = value;
                }
                return createdTable;
            }

            public Crc32()
                : this(DefaultPolynomial)
            {
            }

            public Crc32(uint aPolynomial)
                : this(aPolynomial, AutoCache)
            {
            }

            /// <summary>
            /// Reuses the cached table for this polynomial when there is one. Otherwise it builds
            /// the table and caches it only when cacheTable is true. HashSizeValue 32 tells
            /// HashAlgorithm the hash is 32 bits, and Initialize seeds the running value.
            /// </summary>
            public Crc32(uint aPolynomial, bool cacheTable)
            {
                HashSizeValue = 32;
                table = (uint[])cachedTables[aPolynomial];
                if (table == null)
                {
                    table = BuildTable(aPolynomial);
                    if (cacheTable)
                    {
                        cachedTables.Add(aPolynomial, table);
                    }
                }
                Initialize();
            }

            /// <summary>
            /// Seeds the running value with all ones; the constructor calls this.
            /// </summary>
            public override void Initialize()
            {
                hash = allOnes;
            }

            /// <summary>
            /// For each of count bytes from offset, the low byte of the running value XOR the input
            /// byte picks a table entry. The running value shifted right by 8 is then XORed with
            /// that entry.
            /// </summary>
            protected override void HashCore(byte[] buffer, int offset, int count)
            {
                for (int index = offset; index < offset + count; index++)
                {
                    ulong tableIndex = (hash & 255u) ^ buffer[index];
                    hash >>= 8;
                    hash ^= table[tableIndex];
                }
            }

            /// <summary>
            /// Inverts the running value and writes it big-endian: a final value of 0x0A0B0C0D
            /// gives the bytes 0A, 0B, 0C, 0D.
            /// </summary>
            protected override byte[] HashFinal()
            {
                byte[] result = new byte[4];
                ulong finalHash = hash ^ allOnes;
                result[0] = (byte)((finalHash >> 24) & 255ul);
                result[1] = (byte)((finalHash >> 16) & 255ul);
                result[2] = (byte)((finalHash >> 8) & 255ul);
                result[3] = (byte)(finalHash & 255ul);
                return result;
            }

            /// <summary>
            /// Feeds the stream in 4096-byte chunks until Read returns 0, then finalizes. Reading
            /// starts at the stream's current position, and the stream is not closed.
            /// </summary>
            public byte[] ComputeHash(Stream inputStream)
            {
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inputStream.Read(buffer, 0, 4096)) > 0)
                {
                    HashCore(buffer, 0, bytesRead);
                }
                return HashFinal();
            }

            /// <summary>
            /// Hashes the whole array through the offset overload.
            /// </summary>
            public byte[] ComputeHash(byte[] buffer)
            {
                return ComputeHash(buffer, 0, buffer.Length);
            }

            /// <summary>
            /// Processes count bytes starting at offset, then builds the four-byte result.
            /// </summary>
            public byte[] ComputeHash(byte[] buffer, int offset, int count)
            {
                HashCore(buffer, offset, count);
                return HashFinal();
            }
        }

        /// <summary>
        /// Supplies the application version, document version and build time taken from
        /// ProductVersionInfo. The Framework constructor registers an instance with
        /// ExternalManagers.
        /// </summary>
        private class VersionInfo : IPritezaVersionInfo, IExternalManager
        {
            private Version applicationVersion;
            private Version documentVersion;
            private DateTime buildTime;

            /// <summary>
            /// Reads the values once. new Version throws if a version string cannot be parsed.
            /// </summary>
            public VersionInfo()
            {
                applicationVersion = new Version(ProductVersionInfo.ProductVersion);
                documentVersion = new Version(ProductVersionInfo.DocumentVersion);
                buildTime = ProductVersionInfo.GetBuildTime();
            }

            public Version ApplicationVersion
            {
                get { return applicationVersion; }
            }

            public Version DocumentVersion
            {
                get { return documentVersion; }
            }

            public DateTime FrameworkBuildTime
            {
                get { return buildTime; }
            }
        }
    }
}
