/*
 * Works out where the application keeps shared and per-user data, and holds process-wide flags
 * that decide how that data is split between Windows users and virtual users. The flags start from
 * built-in defaults. SynchronizeSettingsWithRegistry overwrites them, first from application
 * config values and then from HKLM registry values. GetDefaultUserDataPath and
 * MoveSettingsToWindowsUserFolderIfNeeded read them when called, so a sync only affects later
 * calls. Data lookups share one lazily resolved root under the all-users data path. Each lookup
 * tries its target under that root, then falls back to the same relative path under the UserData
 * folder. Most directory properties cache their first answer in a static field, while the Get*
 * methods check the disk on every call.
 */
using Microsoft.Win32;
using System;
using System.Collections.Specialized;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.IO;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Web;
using System.Windows.Forms;
using System.Xaml;
using System.Xml.Serialization;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Resource;
using Microsoft.Win32.SafeHandles;

namespace Priteza.Framework.Settings
{
    /// <summary>
    /// All members are static, so every caller in the process shares the same flags and cached
    /// paths.
    /// </summary>
    public class AllUsersDataPaths
    {
        /// <summary>
        /// Preferred subfolder of the all-users data path; PritezaUserDataPath uses it when it
        /// exists, and ChangeUserDataToPublicUserData appends it to a caller's folder.
        /// </summary>
        private const string PRITEZA_PUBLIC_USER_DATA_FOLDER = "PublicUserData";
        /// <summary>
        /// Second-choice subfolder of the all-users data path and the fixed root of
        /// PritezaTempUserDataPath; GetDefaultUserDataPath also appends it to a non-Program Files
        /// install path.
        /// </summary>
        private const string PRITEZA_USER_DATA_FOLDER = "UserData";

        /// <summary>
        /// Cache for PritezaUserDataPath; null or empty means not yet resolved, so an empty value
        /// would be recomputed on the next read.
        /// </summary>
        static string _pritezaUserDataPath = null;
        /// <summary>
        /// Root that every data lookup below tries first. It resolves to
        /// AllUsersDataPath\PublicUserData if that folder exists, otherwise to
        /// AllUsersDataPath\UserData, which is created when missing. Reading it requires
        /// Framework.Instance.PritezaSettings to be available.
        /// </summary>
        static string PritezaUserDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(_pritezaUserDataPath))
                {
                    // Assigned before the existence checks, so if they throw, this PublicUserData
                    // path stays cached even though the folder was never confirmed.
                    _pritezaUserDataPath = Path.Combine(Framework.Instance.PritezaSettings.AllUsersDataPath, PRITEZA_PUBLIC_USER_DATA_FOLDER);
                    try
                    {
                        // Example: with AllUsersDataPath D:\Data and no D:\Data\PublicUserData
                        // folder, the cached root becomes D:\Data\UserData.
                        if (!Directory.Exists(_pritezaUserDataPath))
                        {
                            var pritezaUserDataPath = Path.Combine(Framework.Instance.PritezaSettings.AllUsersDataPath, PRITEZA_USER_DATA_FOLDER);
                            // Both branches cache the UserData path; the else branch also creates
                            // the folder, so the root exists on disk afterwards.
                            if (Directory.Exists(pritezaUserDataPath)) 
                            {
                                _pritezaUserDataPath = pritezaUserDataPath;
                            }
                            else
                            {
                                _pritezaUserDataPath = pritezaUserDataPath;
                                Directory.CreateDirectory(pritezaUserDataPath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are reported and not rethrown, so the getter still returns
                        // whichever path was assigned last.
                        ErrorManager.Report("AllUsersDataPaths::AllUsersDataPaths()", ex);
                    }
                }
                return _pritezaUserDataPath;
            }
        }

        static string _pritezaTempUserDataPath = null;
        
        /// <summary>
        /// Fallback root for every lookup below. It is always AllUsersDataPath\UserData and is
        /// neither checked nor created here. When the primary root already fell back to UserData,
        /// both roots are the same folder and the fallback lands on the path that was just tested.
        /// </summary>
        static string PritezaTempUserDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(_pritezaTempUserDataPath))
                {
                    _pritezaTempUserDataPath = Path.Combine(Framework.Instance.PritezaSettings.AllUsersDataPath, PRITEZA_USER_DATA_FOLDER);
                }
                return _pritezaTempUserDataPath;
            }
        }
        /// <summary>
        /// Appends PublicUserData as a child of the given folder rather than replacing a segment,
        /// e.g. D:\Data\UserData becomes D:\Data\UserData\PublicUserData.
        /// </summary>
        internal static string ChangeUserDataToPublicUserData(string userDataAssemblyFolderPath)
        {
            return Path.Combine(userDataAssemblyFolderPath, PRITEZA_PUBLIC_USER_DATA_FOLDER);
        }
        /// <summary>
        /// When true, GetDefaultUserDataPath returns a per-Windows-user folder under
        /// LocalApplicationData, and MoveSettingsToWindowsUserFolderIfNeeded seeds settings into
        /// the caller's per-user file.
        /// </summary>
        public static bool UseWindowsUserFolderForCustomData { get; set; } = false;
        public static bool SeparateBasketsForWindowsUsers { get; set; } = true;
        /// <summary>
        /// When true, GetDefaultUserDataPath adds a subfolder named after the current Windows
        /// identity to the shared user-data folder.
        /// </summary>
        public static bool SeparateUserDataForVirtualUsers { get; set; } = false;
        public static bool SeparatePriteZaSettingsForWindowsUsers { get; set; } = true;
        /// <summary>
        /// Not assigned anywhere in this class, so here it keeps its default.
        /// </summary>
        public static bool SeparateCustomMaterialForWindowsUsers { get; set; } = false;
        /// <summary>
        /// Set only from application config by SynchronizeSettingsWithRegistry; the registry pass
        /// does not read it.
        /// </summary>
        public static bool UseFastUltimateMode { get; set; } = false;
        /// <summary>
        /// Applies two sources in order, config first and then registry, so a registry value wins
        /// when both parse. A key that is absent or not a boolean leaves its flag unchanged: "True"
        /// or "false" parse, "1" does not. The passes sit in separate try blocks, so a failure in
        /// the config pass does not stop the registry pass.
        /// </summary>
        public static void SynchronizeSettingsWithRegistry(System.Collections.Specialized.NameValueCollection appSettings)
        {
            try
            {
                // A null collection skips only the config pass; the registry pass still runs.
                if (appSettings != null)
                {
                    bool useWindowsUserFolder;
                    if (bool.TryParse(appSettings["UseWindowsUserFolderForCustomData"], out useWindowsUserFolder))
                    {
                        UseWindowsUserFolderForCustomData = useWindowsUserFolder;
                    }
                    bool separateUserDataForVirtualUsers;
                    if (bool.TryParse(appSettings["SeparateUserDataForVirtualUsers"], out separateUserDataForVirtualUsers))
                    {
                        SeparateUserDataForVirtualUsers = separateUserDataForVirtualUsers;
                    }
                    bool separatePriteZaSettingsForWindowsUsers;
                    if (bool.TryParse(appSettings["SeparatePriteZaSettingsForWindowsUsers"], out separatePriteZaSettingsForWindowsUsers))
                    {
                        SeparatePriteZaSettingsForWindowsUsers = separatePriteZaSettingsForWindowsUsers;
                    }
                    bool separateBasketsForWindowsUsers;
                    if (bool.TryParse(appSettings["SeparateBasketsForWindowsUsers"], out separateBasketsForWindowsUsers))
                    {
                        SeparateBasketsForWindowsUsers = separateBasketsForWindowsUsers;
                    }
                    bool useFastUltimateMode;
                    if (bool.TryParse(appSettings["UseFastUltimateMode"], out useFastUltimateMode))
                    {
                        UseFastUltimateMode = useFastUltimateMode;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("AllUsersDataPaths::SynchronizeSettingsWithRegistry()", ex);
            }
            try
            {
                // Reads HKLM\Software\PriteZa\<product key>. Any missing level ends the method
                // quietly and leaves the config-derived values in place.
                RegistryKey regMachineSoftware = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
                // Only HKEY_LOCAL_MACHINE is consulted; there is no per-user registry override
                // here.
                if (regMachineSoftware == null)
                    return;
                RegistryKey regPritezaBaseKey = regMachineSoftware.OpenSubKey("PriteZa");
                if (regPritezaBaseKey == null)
                    return;
                // Opened read-only; ProductVersionInfo.RegistryProductKey selects the
                // product-specific subkey under PriteZa.
                RegistryKey regPritezaKey = regPritezaBaseKey.OpenSubKey(ProductVersionInfo.RegistryProductKey, false);
                if (regPritezaKey == null)
                    return;

                // Values are read with "as string", so a value stored as another registry type,
                // such as a DWORD, yields null and is ignored.
                string value = regPritezaKey.GetValue("SeparatePriteZaSettingsForWindowsUsers") as string;
                bool separatePriteZaSettingsForWindowsUsers;
                if (!string.IsNullOrEmpty(value) && bool.TryParse(value, out separatePriteZaSettingsForWindowsUsers))
                {
                    SeparatePriteZaSettingsForWindowsUsers = separatePriteZaSettingsForWindowsUsers;
                }
                value = regPritezaKey.GetValue("SeparateBasketsForWindowsUsers") as string;
                bool separateBasketsForWindowsUsers;
                if (!string.IsNullOrEmpty(value) && bool.TryParse(value, out separateBasketsForWindowsUsers))
                {
                    SeparateBasketsForWindowsUsers = separateBasketsForWindowsUsers;
                }
                string useWindowsUserFolderValue = regPritezaKey.GetValue("UseWindowsUserFolderForCustomData") as string;
                if (!string.IsNullOrEmpty(useWindowsUserFolderValue) && bool.TryParse(useWindowsUserFolderValue, out bool useWindowsUserFolder))
                {
                    UseWindowsUserFolderForCustomData = useWindowsUserFolder;
                }
                string separateValue = regPritezaKey.GetValue("SeparateUserDataForVirtualUsers") as string;
                if (!string.IsNullOrEmpty(separateValue) && bool.TryParse(separateValue, out bool separateUserDataForVirtualUsers))
                {
                    SeparateUserDataForVirtualUsers = separateUserDataForVirtualUsers;
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Missing read permission is reported with a message code instead of the
                // exception; flags already read from the key keep their new values.
                ErrorManager.Report("AllUsersDataPaths::SynchronizeSettingsWithRegistry()", "UNAUTHORIZED_ACCESS_ERROR", true, true, "");
            }
            catch (Exception ex)
            {
                ErrorManager.Report("AllUsersDataPaths::SynchronizeSettingsWithRegistry()", ex);
            }
        }
        /// <summary>
        /// Seeds a per-Windows-user settings file only when per-user folder mode is on and
        /// settingsFilename does not exist yet, so an existing file is never overwritten. It first
        /// copies the shared default user settings template. Failing that, it copies settingsName
        /// from notSeparateUserDataFolder together with its -codes.xml companion. It returns true
        /// only when that non-separated settings file was copied, and false for the template copy
        /// or when nothing was copied.
        /// </summary>
        public static bool MoveSettingsToWindowsUserFolderIfNeeded(string settingsFilename, string notSeparateUserDataFolder, string settingsName)
        {
            bool settingsFileExisted = false;
            if (UseWindowsUserFolderForCustomData)
            {
                try
                {
                    if (!File.Exists(settingsFilename))
                    {
                        // Reading DefaultUserSettingsPath resolves PritezaUserDataPath, which may
                        // create the UserData folder as a side effect.
                        if (File.Exists(AllUsersDataPaths.DefaultUserSettingsPath))
                        {
                            // This branch neither sets settingsFileExisted nor copies the
                            // -codes.xml companion.
                            File.Copy(AllUsersDataPaths.DefaultUserSettingsPath, settingsFilename, true);
                        }
                        else
                        {
                            if (File.Exists(Path.Combine(notSeparateUserDataFolder, settingsName)))
                            {
                                File.Copy(Path.Combine(notSeparateUserDataFolder, settingsName), settingsFilename, true);
                                settingsFileExisted = true;
                            }
                            //copy codings as well
                            string notSeparatedCodingPath = Path.Combine(Path.GetDirectoryName(Path.Combine(notSeparateUserDataFolder, settingsName)),
                              Path.GetFileNameWithoutExtension(Path.Combine(notSeparateUserDataFolder, settingsName)) + "-codes.xml");
                            // The companion keeps the folder and swaps the extension for
                            // -codes.xml. For example, D:\Data\UserData\Settings.xml pairs with
                            // D:\Data\UserData\Settings-codes.xml, and the target name is built
                            // the same way from settingsFilename.
                            string separatedCodingPath = Path.Combine(Path.GetDirectoryName(settingsFilename),
                                Path.GetFileNameWithoutExtension(settingsFilename) + "-codes.xml");
                            // The codes file is copied even when the non-separated settings file
                            // itself was absent.
                            if (File.Exists(notSeparatedCodingPath))
                            {
                                File.Copy(notSeparatedCodingPath, separatedCodingPath, true);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are reported and swallowed; the return value reflects copies
                    // finished before the failure.
                    ErrorManager.Report("AllUsersDataPaths::MoveSettingsToWindowsUserFolderIfNeeded()", ex);
                }
            }
            return settingsFileExisted;
        }
        /// <summary>
        /// Installs under Program Files keep shared data in ProgramData\PriteZa\&lt;exe name&gt;\,
        /// with a trailing separator. This is likely because Program Files is usually not writable.
        /// Any other install location uses the install folder itself.
        /// </summary>
        public static string GetDefaultAllUsersDataPath()
        {
            // The test is a case-sensitive text prefix comparison, so any PritezaPath whose text
            // begins with the Program Files path counts, including a sibling folder whose name
            // starts the same way.
            string programFilesFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (Get.PritezaSettings.PritezaPath.StartsWith(programFilesFolder))
            {
                string executableName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PriteZa\\" + executableName + "\\";
            }
            else
                return Get.PritezaSettings.PritezaPath;
        }
        /// <summary>
        /// Picks the base user-data folder. It uses a per-Windows-user folder under
        /// LocalApplicationData when that mode is on and not skipped. Otherwise it uses the shared
        /// ProgramData folder for Program Files installs, or the install folder's UserData
        /// subfolder. Every result ends with a backslash. Only the per-Windows-user and
        /// virtual-user folders are created here; the shared base folder is returned unchecked.
        /// </summary>
        public static string GetDefaultUserDataPath(bool skipWindowsUserFolder = false)
        {
            string executableName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
            // This branch returns before the virtual-user split, so
            // SeparateUserDataForVirtualUsers has no effect while it applies;
            // skipWindowsUserFolder = true forces the shared location.
            if (!skipWindowsUserFolder && UseWindowsUserFolderForCustomData)
            {
                string appFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                    + "\\PriteZa\\" + executableName + "\\UserData\\";
                if (!Directory.Exists(appFolder))
                {
                    Directory.CreateDirectory(appFolder);
                }
                return appFolder;
            }

            string programFilesFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string folder;
            // Same prefix test as GetDefaultAllUsersDataPath. The else branch appends UserData to
            // PritezaPath with no separator, so PritezaPath must already end with one: D:\App\
            // gives D:\App\UserData\, while D:\App would give D:\AppUserData\.
            if (Get.PritezaSettings.PritezaPath.StartsWith(programFilesFolder))
            {
                folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PriteZa\\"
                    + executableName + "\\UserData\\";
            }
            else
                folder = Get.PritezaSettings.PritezaPath + PRITEZA_USER_DATA_FOLDER + "\\";
            if (SeparateUserDataForVirtualUsers)
            {
                string useName = WindowsIdentity.GetCurrent().Name.Replace("\\", "_");
                string path = folder + useName + "\\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
            else
                return folder;
        }
        /// <summary>
        /// Template settings file under the resolved root; reading it resolves PritezaUserDataPath
        /// and may create the UserData folder.
        /// </summary>
        public static string DefaultUserSettingsPath
        {
            get
            {
                return PritezaUserDataPath + "\\DefaultUserSettings\\UserSettings.xml";
            }
        }
        /// <summary>
        /// Every lookup below follows one rule: build the target under PritezaUserDataPath, and if
        /// it does not exist there, switch to the same relative path under PritezaTempUserDataPath
        /// without checking that the fallback exists. An exception from the existence check is
        /// swallowed and keeps the primary path. Methods like this one repeat the check on every
        /// call, so they notice files added later.
        /// </summary>
        public static string GetJointsMdbFilePath()
        {
            string path = PritezaUserDataPath + "\\Joints\\Grouts.mdb";
            try
            {
                if (!File.Exists(path))
                    path = PritezaTempUserDataPath + "\\Joints\\Grouts.mdb";
            }
            catch
            { }
            return path;
        }
        /// <summary>
        /// Resolved independently of the .mdb file, so the two database files may come from
        /// different roots.
        /// </summary>
        public static string GetJointsSQLiteFilePath()
        {
            var path = PritezaUserDataPath + "\\Joints\\Grouts.sqlite";
            try
            {
                if (!File.Exists(path))
                    path = PritezaTempUserDataPath + "\\Joints\\Grouts.sqlite";
            }
            catch
            { }
            return path;
        }
        /// <summary>
        /// Cache for the property below. Like every cached lookup here, the first answer stays for
        /// the process lifetime, even if the folder is later created or removed.
        /// </summary>
        static string _jointsPreviewDirectoryPath = null;
        public static string JointsPreviewDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_jointsPreviewDirectoryPath))
                {
                    string path = PritezaUserDataPath + "\\Joints\\Previews";
                    try
                    {
                        if (!Directory.Exists(path))
                            path = PritezaTempUserDataPath + "\\Joints\\Previews";
                    }
                    catch
                    { }
                    _jointsPreviewDirectoryPath = path;
                }
                return _jointsPreviewDirectoryPath;
            }
        }

        static string _jointsDataFilePath = null;
        /// <summary>
        /// Here the choice of root depends on whether the joints.data file exists, not on whether
        /// its folder exists.
        /// </summary>
        public static string JointsDataFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(_jointsDataFilePath))
                {
                    string path = PritezaUserDataPath + "\\Joints\\joints.data";
                    try
                    {
                        if (!File.Exists(path))
                            path = PritezaTempUserDataPath + "\\Joints\\joints.data";
                    }
                    catch
                    { }
                    _jointsDataFilePath = path;
                }
                return _jointsDataFilePath;
            }
        }

        public static string GetEdgesMdbFilePath()
        {
            string path = PritezaUserDataPath + "\\Edges\\EdgesDB.mdb";
            try
            {
                if (!File.Exists(path))
                    path = PritezaTempUserDataPath + "\\Edges\\EdgesDB.mdb";
            }
            catch
            { }
            return path;
        }

        public static string GetHelpLinksMapPath()
        {
            string path = PritezaUserDataPath + "\\Help\\PritezaHelpMap.xml";
            try
            {
                if (!File.Exists(path))
                    path = PritezaTempUserDataPath + "\\Help\\PritezaHelpMap.xml";
            }
            catch
            { }
            return path;
        }

        static string _edgesImagesDirectoryPath = null;
        /// <summary>
        /// Unlike the Joints paths, the Edges folders end with a backslash, so callers can append a
        /// file name directly.
        /// </summary>
        public static string EdgesImagesDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_edgesImagesDirectoryPath))
                {
                    string path = PritezaUserDataPath + "\\Edges\\Thumbnails\\";
                    try
                    {
                        if (!Directory.Exists(path))
                            path = PritezaTempUserDataPath + "\\Edges\\Thumbnails\\";
                    }
                    catch
                    { }
                    _edgesImagesDirectoryPath = path;
                }
                return _edgesImagesDirectoryPath;
            }
        }

        static string _edgesPreviewsDirectoryPath = null;
        public static string EdgesPreviewsDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_edgesPreviewsDirectoryPath))
                {
                    string path = PritezaUserDataPath + "\\Edges\\Previews\\";
                    try
                    {
                        if (!Directory.Exists(path))
                            path = PritezaTempUserDataPath + "\\Edges\\Previews\\";
                    }
                    catch
                    { }
                    _edgesPreviewsDirectoryPath = path;
                }
                return _edgesPreviewsDirectoryPath;
            }
        }

        static string _edgesWRMLDirectoryPath = null;
        public static string EdgesWRMLDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_edgesWRMLDirectoryPath))
                {
                    string path = PritezaUserDataPath + "\\Edges\\WRML\\";
                    try
                    {
                        if (!Directory.Exists(path))
                            path = PritezaTempUserDataPath + "\\Edges\\WRML\\";
                    }
                    catch
                    { }
                    _edgesWRMLDirectoryPath = path;
                }
                return _edgesWRMLDirectoryPath;
            }
        }

        static string _edgesBrandLogoDirectoryPath = null;
        public static string EdgesBrandLogoDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_edgesBrandLogoDirectoryPath))
                {
                    string path = PritezaUserDataPath + "\\Edges\\BrandLogo\\";
                    try
                    {
                        if (!Directory.Exists(path))
                            path = PritezaTempUserDataPath + "\\Edges\\BrandLogo\\";
                    }
                    catch
                    { }
                    _edgesBrandLogoDirectoryPath = path;
                }
                return _edgesBrandLogoDirectoryPath;
            }
        }

        public static string GetCustomMuralsDirectoryPath()
        {
            string path = PritezaUserDataPath + "\\CustomMurals";
            try
            {
                if (!Directory.Exists(path))
                    path = PritezaTempUserDataPath + "\\CustomMurals";
            }
            catch
            { }
            return path;
        }

        public static string GetIesMapsDirectoryPath()
        {
            string path = Path.Combine(PritezaUserDataPath, "IesMaps");
            try
            {
                if (!Directory.Exists(path))
                    path = Path.Combine(PritezaTempUserDataPath, "IesMaps");
            }
            catch
            { }
            return path;
        }

        static string _aperturesDirectoryPath = null;
        public static string AperturesDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_aperturesDirectoryPath))
                {
                    // Both roots are searched for a nested Apertures\Apertures folder.
                    string path = Path.Combine(PritezaUserDataPath, "Apertures", "Apertures");
                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "Apertures", "Apertures");
                    }
                    catch
                    { }
                    _aperturesDirectoryPath = path;
                }
                return _aperturesDirectoryPath;
            }
        }

        static string _wallBoardsDirectoryPath = null;
        public static string WallBoardsDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_wallBoardsDirectoryPath))
                {
                    string path = Path.Combine(PritezaUserDataPath, "Boards");
                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "Boards");
                    }
                    catch
                    { }
                    _wallBoardsDirectoryPath = path;
                }
                return _wallBoardsDirectoryPath;
            }
        }

        static string _materialTemplatesDirectoryPath = null;
        public static string MaterialTemplatesDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_materialTemplatesDirectoryPath))
                {
                    string path = Path.Combine(PritezaUserDataPath, "MaterialTemplates");
                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "MaterialTemplates");
                    }
                    catch
                    { }
                    _materialTemplatesDirectoryPath = path;
                }
                return _materialTemplatesDirectoryPath;
            }
        }

        static string _lightTemplatesDirectoryPath = null;
        public static string LightTemplatesDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_lightTemplatesDirectoryPath))
                {
                    var path = Path.Combine(PritezaUserDataPath, "LightTemplates");
                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "LightTemplates");
                    }
                    catch
                    { }
                    _lightTemplatesDirectoryPath = path;
                }
                return _lightTemplatesDirectoryPath;
            }
        }
        static string _showerGroupsDirectoryPath = null;
        public static string ShowerGroupsDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_showerGroupsDirectoryPath))
                {
                    var path = Path.Combine(PritezaUserDataPath, "ShowerGroups");
                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "ShowerGroups");
                    }
                    catch
                    { }
                    _showerGroupsDirectoryPath = path;
                }
                return _showerGroupsDirectoryPath;
            }
        }

        static string _kitchenTemplatesDirectoryPath = null;
        public static string KitchenTemplatesDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_kitchenTemplatesDirectoryPath))
                {
                    var path = Path.Combine(PritezaUserDataPath, "KitchenTemplates");
                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "KitchenTemplates");
                    }
                    catch { }
                    _kitchenTemplatesDirectoryPath = path;
                }
                return _kitchenTemplatesDirectoryPath;
            }
        }

        /// <summary>
        /// Unlike its neighbours this property has no cache, so the existence check runs on every
        /// read.
        /// </summary>
        internal static string SanitaryLayoutTemplatesDirectoryPath
        {
            get
            {
                var path = Path.Combine(PritezaUserDataPath, "SanitaryLayoutTemplates");
                try
                {
                    if (!Directory.Exists(path))
                        path = Path.Combine(PritezaTempUserDataPath, "SanitaryLayoutTemplates");
                }
                catch { }
                return path;
            }
        }

        static string _tilingCompositionDirectoryPath = null;
        public static string TilingCompositionDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_tilingCompositionDirectoryPath))
                {
                    var path = Path.Combine(PritezaUserDataPath, "TilingComposition");
                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "TilingComposition");
                    }
                    catch
                    { }
                    _tilingCompositionDirectoryPath = path;
                }
                return _tilingCompositionDirectoryPath;
            }
        }

        static string _patternsDirectoryPath = null;
        public static string PatternsDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_patternsDirectoryPath))
                {
                    // Ends with a backslash like the Edges folders;
                    // PatternsThumbnailsDirectoryPath is resolved on its own, so the two may sit
                    // under different roots.
                    string path = PritezaUserDataPath + "\\Patterns\\";
                    try
                    {
                        if (!Directory.Exists(path))
                            path = PritezaTempUserDataPath + "\\Patterns\\";
                    }
                    catch
                    { }
                    _patternsDirectoryPath = path;
                }
                return _patternsDirectoryPath;
            }
        }

        static string _patternsThumbnailsDirectoryPath = null;
        public static string PatternsThumbnailsDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_patternsThumbnailsDirectoryPath))
                {
                    string path = PritezaUserDataPath + "\\Patterns\\Thumbnails\\";
                    try
                    {
                        if (!Directory.Exists(path))
                            path = PritezaTempUserDataPath + "\\Patterns\\Thumbnails\\";
                    }
                    catch
                    { }
                    _patternsThumbnailsDirectoryPath = path;
                }
                return _patternsThumbnailsDirectoryPath;
            }
        }

        static string _materialDirectoryPath = null;
        public static string MaterialDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_materialDirectoryPath))
                {
                    var path = Path.Combine(PritezaUserDataPath, "Material");
                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "Material");
                    }
                    catch
                    { }


                    _materialDirectoryPath = path;
                }
                return _materialDirectoryPath;
            }
        }

        static string _ifcDirectoryPath = null;

        public static string IFCDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_ifcDirectoryPath))
                {
                    var path = Path.Combine(PritezaUserDataPath, "IFC");

                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "IFC");
                    }
                    catch { }

                    _ifcDirectoryPath = path;
                }

                return _ifcDirectoryPath;
            }
        }

        static string _outputDirectoryPath = null;

        /// <summary>
        /// If the folder is missing under both roots, the unchecked fallback path is still cached
        /// and returned, and nothing is created.
        /// </summary>
        public static string OutputDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_outputDirectoryPath))
                {
                    var path = Path.Combine(PritezaUserDataPath, "Output");

                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "Output");
                    }
                    catch { }

                    _outputDirectoryPath = path;
                }

                return _outputDirectoryPath;
            }
        }

        static string _thumbsDirectoryPath = null;

        public static string ThumbsDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_thumbsDirectoryPath))
                {
                    var path = Path.Combine(PritezaUserDataPath, "Thumbs");

                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "Thumbs");
                    }
                    catch { }

                    _thumbsDirectoryPath = path;
                }

                return _thumbsDirectoryPath;
            }
        }

        static string _serverDirectoryPath = null;

        public static string ServerDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_serverDirectoryPath))
                {
                    string path = Path.Combine(PritezaUserDataPath, "Server");
                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "Server");
                    }
                    catch
                    { }
                    _serverDirectoryPath = path;
                }
                return _serverDirectoryPath;
            }
        }

        /// <summary>
        /// Per-call lookup whose result ends with a backslash, unlike the Path.Combine results
        /// nearby.
        /// </summary>
        public static string GetTexturesDirectoryPath()
        {
            string path = PritezaUserDataPath + "\\Textures\\";
            try
            {
                if (!Directory.Exists(path))
                    path = PritezaTempUserDataPath + "\\Textures\\";
            }
            catch
            { }
            return path;
        }

        static string _vrayDirectoryPath = null;

        public static string VRayDirectoryPath
        {
            get
            {
                if (string.IsNullOrEmpty(_vrayDirectoryPath))
                {
                    string path = Path.Combine(PritezaUserDataPath, "VRay");
                    try
                    {
                        if (!Directory.Exists(path))
                            path = Path.Combine(PritezaTempUserDataPath, "VRay");
                    }
                    catch
                    { }
                    _vrayDirectoryPath = path;
                }
                return _vrayDirectoryPath;
            }
        }
    }
}
