/*
 * Keeps the program's settings in an XML archive tree inherited from SettingsManager. Each
 * program-wide value is a direct child node of the root, read through GetValue with a fallback and
 * written back as text by SetValue; per-user values and module properties go through the
 * UserSettings object, and activation codes through ActivationCodes. Initialize must run first: it
 * loads the file or empties the tree, makes sure a default user node exists, opens the codes file,
 * records the version that saved the settings last, and subscribes for a one-time hand-over of
 * module properties. SaveSettings then writes both files. The registry helpers let credentials and
 * machine-wide folders from Windows override the values in the file.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Security;
using System.Windows.Forms;
using Microsoft.Win32;
using Priteza.Datamodel.Additional.SaniBrowser;
using Priteza.Framework.Archive;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.Rendering;

namespace Priteza.Framework.Settings
{
    /// <summary>
    /// The program's settings file: the root node "Priteza-settings" holds the program-wide values
    /// as child elements named by their key, and one "user-settings" node per user, which
    /// CurrentUserSettings reads and writes. Activation codes are kept apart, in the
    /// "&lt;settings&gt;-codes.xml" file beside it. A value missing from the file reads as its
    /// default.
    /// </summary>
    public class PritezaSettings : SettingsManager
    {
        /// <summary>
        /// Set on the root in the constructor and again after loading, so a file whose root has
        /// another name is written back under this one; ExportSettings gives its archive the same
        /// root name, so an export has the shape of a settings file.
        /// </summary>
        public const string ROOT_NODE_NAME = "Priteza-settings";

        // Keys that are also read straight from the file, before the settings are loaded.
        private const string KEY_ALL_USERS_DATA_PATH = "all-users-data-path";
        private const string KEY_INTERNET_UPDATES_FOLDER = "internet-updates-folder";
        private const string KEY_MAIN_FORM_START_SCREEN_INDEX = "MainForm-Start-Screen-Index";
        /// <summary>
        /// Initialize reads this key to learn the version that saved the file, then overwrites it
        /// with the running version.
        /// </summary>
        private const string KEY_PRODUCT_VERSION = "product-version";

        /// <summary>
        /// Stand-in host of the online services: this machine, until the settings name another.
        /// </summary>
        private const string DEFAULT_SERVICES_HOST = "127.0.0.1";

        /// <summary>
        /// Exists from construction but is usable only after Initialize has called
        /// InitUserSettings; SaveSettings checks IsUserSettingsInit before asking it to store
        /// modules.
        /// </summary>
        private readonly UserSettings currentUserSettings = new UserSettings();
        /// <summary>
        /// Backed by its own file, whose name Initialize derives from the settings filename;
        /// SaveSettings writes it after the settings file.
        /// </summary>
        private readonly ActivationCodes activationCodes = new ActivationCodes();
        /// <summary>
        /// Null until Initialize receives a non-empty executable path; PritezaPath falls back to
        /// the startup folder while it is null.
        /// </summary>
        private string pritezaPath;
        /// <summary>
        /// Stays 0.0 when the file holds no version or one that Version.TryParse rejects.
        /// </summary>
        private Version previousSessionProductVersion = new Version(0, 0);

        public PritezaSettings()
        {
            // Gives a tree built from scratch the expected root element before any file is loaded.
            RootNode.Name = ROOT_NODE_NAME;
        }

        /// <summary>
        /// The settings of the running framework.
        /// </summary>
        public static PritezaSettings Get
        {
            // Goes through the framework singleton, so every caller gets the one settings object
            // the running framework holds, never a new instance.
            get { return Framework.Instance.PritezaSettings; }
        }

        public UserSettings CurrentUserSettings
        {
            get { return currentUserSettings; }
        }

        /// <summary>
        /// Raised only through InvokeSettingChanged; none of the property setters in this class
        /// call it, so callers that change a value must raise it themselves.
        /// </summary>
        public event EventHandler<SettingChangedEventArgs> SettingChanged;

        public void InvokeSettingChanged(string key, object oldValue, object newValue)
        {
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the null check and the call cannot leave a null to invoke.
            EventHandler<SettingChangedEventArgs> handler = SettingChanged;
            if (handler != null)
            {
                handler(this, new SettingChangedEventArgs(key, oldValue, newValue));
            }
        }

        #region Loading and saving

        /// <summary>
        /// Reads the settings file, or its backup; when neither can be read, starts from the
        /// defaults of a new profile, written on the next save. executablePath, when given, is the
        /// program folder; otherwise the folder of the running executable is used.
        /// </summary>
        public void Initialize(string settingsFilename, string executablePath)
        {
            if (!string.IsNullOrEmpty(executablePath))
            {
                pritezaPath = WithSeparator(executablePath);
            }
            // When LoadFile reports failure, the archive is pointed at the requested filename and
            // its children cleared, so no partly read tree survives and the next save creates the
            // file at that path.
            if (!LoadFile(settingsFilename))
            {
                Archive.FilePath = settingsFilename;
                RootNode.SubNodes.Clear();
            }
            // Set again because loading can replace the root name with whatever the file carried.
            RootNode.Name = ROOT_NODE_NAME;

            // A default user node is added only when none with the default user id exists, so an
            // existing profile keeps its user values; GenerateDefaultNode fills the node before it
            // is attached to the root.
            if (FindUserNode(UserSettings.KEY_DEFAULT_USER_ID) == null)
            {
                ArchiveNode userNode = new ArchiveNode(UserSettings.USER_NODE_NAME);
                currentUserSettings.GenerateDefaultNode(userNode);
                RootNode.SubNodes.Add(userNode);
            }

            // For a settings file settings.xml in folder D this gives D\settings-codes.xml;
            // GetFullPath resolves a relative filename against the current folder before the
            // folder is taken.
            string codesFilename = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(settingsFilename)),
                Path.GetFileNameWithoutExtension(settingsFilename) + "-codes.xml");
            // The codes are initialised before the user settings because InitUserSettings receives
            // the codes object.
            activationCodes.Initialize(codesFilename);
            currentUserSettings.InitUserSettings(UserSettings.KEY_DEFAULT_USER_ID, RootNode, activationCodes);

            Version version;
            // The stored version is read before the next line overwrites it; a missing key reads
            // as 0.0, and an unparsable value leaves the field at 0.0 as well.
            if (Version.TryParse(GetValue(KEY_PRODUCT_VERSION, "0.0"), out version))
            {
                previousSessionProductVersion = version;
            }
            // From here on the tree holds the running version, so the next session reports this
            // one as its previous version.
            SetValue(KEY_PRODUCT_VERSION, ProductVersionInfo.ProductVersion);

            // Runs after the user node, codes and version are in place;
            // NeedOverrideCustomerSettings alone decides whether SetDefaultValues writes over the
            // loaded values.
            if (CustomerDefaultSettingsValue.NeedOverrideCustomerSettings(this))
            {
                CustomerDefaultSettingsValue.SetDefaultValues(this);
            }

            // The modules' stored properties are handed to them once, when the host first reports the
            // edition loaded and the modules exist; a language reset reports it again and hands them nothing.
            Framework.Instance.EditionManager.EditionLoadedEvent += LoadModulePropertiesOnce;
        }

        /// <summary>
        /// Removes itself from the event before loading, so later raises of EditionLoadedEvent do
        /// nothing here; each Initialize call adds one subscription that likewise runs once.
        /// </summary>
        private void LoadModulePropertiesOnce()
        {
            Framework.Instance.EditionManager.EditionLoadedEvent -= LoadModulePropertiesOnce;
            currentUserSettings.LoadModuleProperties();
        }

        /// <summary>
        /// Linear search over the root's direct children for a user node whose user id attribute
        /// equals userId exactly; nodes lacking the attribute are skipped, the first match wins,
        /// and null means no such user.
        /// </summary>
        private ArchiveNode FindUserNode(string userId)
        {
            foreach (ArchiveNode node in RootNode.SubNodes)
            {
                if (node.Name == UserSettings.USER_NODE_NAME && node.Attributes.HasAttribute(UserSettings.KEY_USER_ID)
                    && node.Attributes[UserSettings.KEY_USER_ID] == userId)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the settings and the activation codes. With storeModules the current modules'
        /// properties are first stored in the user node, all of them, or with settingsTypes only
        /// those of the given kinds.
        /// </summary>
        public void SaveSettings(bool storeModules, List<PriteZaSettingsType> settingsTypes = null)
        {
            // Modules are stored only once the user settings were initialised, so a call before
            // Initialize does not touch UserSettings.
            if (storeModules && currentUserSettings.IsUserSettingsInit)
            {
                currentUserSettings.StoreModules(settingsTypes);
            }
            // Without a known settings file path nothing is written, not even the activation
            // codes.
            if (PathToSettingsFile == null)
            {
                return;
            }
            try
            {
                // A new profile's folder may not exist yet, so it is created before SaveFile
                // writes into it.
                string folder = Path.GetDirectoryName(Path.GetFullPath(PathToSettingsFile));
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                SaveFile();
            }
            catch (Exception ex)
            {
                // The failure is reported and swallowed, so callers are not told that the settings
                // file was not written.
                ErrorManager.Report("PritezaSettings::SaveSettings()", ex);
            }
            // Also runs after a failed settings write, because the exception above is caught.
            activationCodes.SaveSettings();
        }

        /// <summary>
        /// The version of the program that saved these settings last, 0.0 for new settings.
        /// </summary>
        public Version PreviousSessionProductVersion
        {
            get { return previousSessionProductVersion; }
        }

        /// <summary>
        /// Takes the folder separation options from the application configuration and the
        /// registry, then the folders an administrator set for this machine.
        /// </summary>
        public void SynchronizeSettingsWithRegistry(NameValueCollection appSettings)
        {
            // Runs before the machine key is read, and outside the try, so an exception from it
            // reaches the caller.
            AllUsersDataPaths.SynchronizeSettingsWithRegistry(appSettings);
            try
            {
                // Reads the machine key read-only; a missing key or denied access yields null and
                // no folder changes.
                RegistryKey key = GetPritezaRegistryKey(false, false);
                if (key == null)
                {
                    return;
                }
                // Each registry value replaces the stored folder only when it is a non-empty
                // string; values of other registry kinds become null through the as cast and are
                // ignored.
                string value = key.GetValue("SanitaryPath") as string;
                if (!string.IsNullOrEmpty(value))
                {
                    DrametroDatabaseRootPath = value;
                }
                value = key.GetValue("MaterialLibraryPath") as string;
                if (!string.IsNullOrEmpty(value))
                {
                    MaterialLibraryPath = value;
                }
                value = key.GetValue("TilesImagesPath") as string;
                if (!string.IsNullOrEmpty(value))
                {
                    TilesPicturesRoot = value;
                }
            }
            catch (Exception ex)
            {
                // Folders already copied before the failure stay set; the rest keep their earlier
                // values.
                ErrorManager.Report("PritezaSettings::SynchronizeSettingsWithRegistry()", ex);
            }
        }

        /// <summary>
        /// After the settings moved from oldUserDataFolder into the Windows user's folder, every
        /// stored folder under the old one is moved along to the new user data folder.
        /// </summary>
        public void ResetUserDataPathes(string oldUserDataFolder)
        {
            string newFolder = AllUsersDataPaths.GetDefaultUserDataPath(false);
            // Both folders get a trailing separator so the prefix match covers whole folder names:
            // without it an old folder D:\A would also match D:\AB\x.
            ResetPaths(RootNode, WithSeparator(oldUserDataFolder), WithSeparator(newFolder));
            // Set explicitly because a stored user data path equal to the old folder without a
            // trailing separator does not start with the separator-terminated prefix and is
            // skipped by ResetPaths.
            currentUserSettings.UserDataPath = newFolder;
        }

        /// <summary>
        /// Walks the tree depth first and rewrites only leaf values, ignoring case in the match; a
        /// node with children is recursed into without looking at its own value. With old D:\Old\
        /// and new E:\New\, a value D:\old\Projects becomes E:\New\Projects.
        /// </summary>
        private static void ResetPaths(ArchiveNode node, string oldFolder, string newFolder)
        {
            foreach (ArchiveNode child in node.SubNodes)
            {
                if (child.HasSubNodes())
                {
                    ResetPaths(child, oldFolder, newFolder);
                }
                else if (child.Value.StartsWith(oldFolder, StringComparison.OrdinalIgnoreCase))
                {
                    child.Value = newFolder + child.Value.Substring(oldFolder.Length);
                }
            }
        }

        #endregion

        #region Export, import, reset and comparison of settings

        /// <summary>
        /// Writes the exportable settings of the current user and of the edition's modules to
        /// fileName, in the form of a settings file.
        /// </summary>
        public void ExportSettings(string fileName, List<PriteZaSettingsType> settingsTypes)
        {
            // Stores the module properties of the chosen kinds into the live user node first, so
            // the clones taken below carry the current values.
            currentUserSettings.StoreModules(settingsTypes);
            XMLArchive export = new XMLArchive();
            export.FilePath = fileName;
            export.RootNode.Name = ROOT_NODE_NAME;
            ArchiveNode userNode = new ArchiveNode(UserSettings.USER_NODE_NAME);
            // GenerateSettingsToExport decides which user values go into the export; module nodes
            // are added afterwards from the live user node.
            currentUserSettings.GenerateSettingsToExport(userNode);
            ArchiveNodeReadOnlyCollection moduleNodes = currentUserSettings.CurrentUserNode.SubNodes.GetNodes(UserSettings.KEY_MODULE_TAG);
            for (int i = 0; i < moduleNodes.Count; i++)
            {
                // Clones keep the export tree apart from the live settings tree; every module node
                // is copied, including those stored by earlier saves, not only the kinds in
                // settingsTypes.
                userNode.SubNodes.Add(moduleNodes.GetNode(i).Clone());
            }
            export.RootNode.SubNodes.Add(userNode);
            // Nothing here catches an error from Store, so it reaches the caller, unlike a failure
            // in SaveSettings.
            export.Store();
        }

        /// <summary>
        /// Takes the user values and the module properties of the given kinds from an exported
        /// or saved settings archive.
        /// </summary>
        public void ImportSettings(XMLArchive archive, List<PriteZaSettingsType> settingsTypes)
        {
            // Accepts an archive whose root is itself a user node, or a settings-shaped archive,
            // of which only the first user node is imported; with neither, nothing changes.
            ArchiveNode userNode = archive.RootNode.Name == UserSettings.USER_NODE_NAME
                ? archive.RootNode
                : archive.RootNode.SubNodes.GetFirstNode(UserSettings.USER_NODE_NAME);
            if (userNode == null)
            {
                return;
            }
            foreach (ArchiveNode node in userNode.SubNodes)
            {
                // Only leaf values are copied as user values; module nodes and any other node with
                // children are left for LoadModuleProperties.
                if (!node.HasSubNodes() && node.Name != UserSettings.KEY_MODULE_TAG)
                {
                    currentUserSettings.SetValue(node.Name, node.Value);
                }
            }
            // settingsTypes filters which module properties are taken from the archive's module
            // nodes.
            currentUserSettings.LoadModuleProperties(userNode, settingsTypes);
        }

        /// <summary>
        /// Sets the module properties of the given kinds back to their defaults.
        /// </summary>
        public void ResetSettings(List<PriteZaSettingsType> settingsTypes)
        {
            // Touches only module properties; user values and the program-wide values in the root
            // stay as they are.
            currentUserSettings.ResetModuleProperties(settingsTypes);
        }

        /// <summary>
        /// The module properties whose value differs from their default.
        /// </summary>
        public List<CompareSettingsItem> GetDiferentSettings()
        {
            // Filters with the != operator applied to each item's CurrentValue and DefaultValue
            // members.
            return currentUserSettings.CompareModuleProperties().FindAll(item => item.CurrentValue != item.DefaultValue);
        }

        /// <summary>
        /// Sets, on each item, the value its property has in the settings file fileName, for
        /// comparison; properties the file does not hold keep no value to compare.
        /// </summary>
        public List<CompareSettingsItem> AnalyzeSettings(List<CompareSettingsItem> items, string fileName)
        {
            // A separate archive is loaded so that the live settings tree is never touched by the
            // comparison.
            XMLArchive other = new XMLArchive();
            other.FilePath = fileName;
            try
            {
                other.Load();
            }
            catch (Exception ex)
            {
                ErrorManager.Report("PritezaSettings::AnalyzeSettings()", ex);
                // On a load failure the items come back untouched, still holding any compare
                // values from an earlier call.
                return items;
            }
            // Falls back to the root itself when the file has no user node, so an archive whose
            // root is a user node can be compared too.
            ArchiveNode userNode = other.RootNode.SubNodes.GetFirstNode(UserSettings.USER_NODE_NAME) ?? other.RootNode;
            foreach (CompareSettingsItem item in items)
            {
                // Cleared for every item before the search, so a value from an earlier comparison
                // never survives, and an item whose property is not in the file ends with null.
                item.SettingsValueToCompare = null;
                // Items without a module property instance cannot be located in the file and keep
                // null.
                if (item.ModulePropertyInstance == null)
                {
                    continue;
                }
                string moduleDescriptor = item.ModulePropertyInstance.Module.Descriptor.ToString();
                string resourceDescriptor = item.ModulePropertyInstance.Descriptor.ToString();
                // Scans every module node of the file whose descriptor attribute matches; when
                // several module or resource nodes match, the last one read sets the value.
                foreach (ArchiveNode moduleNode in userNode.SubNodes)
                {
                    if (moduleNode.Name != UserSettings.KEY_MODULE_TAG || moduleNode.Attributes[UserSettings.KEY_MODULE_DESCRIPTOR] != moduleDescriptor)
                    {
                        continue;
                    }
                    foreach (ArchiveNode resourceNode in moduleNode.SubNodes)
                    {
                        // A resource node counts only when its property tag attribute equals the
                        // resource descriptor and its properties child holds a node named after
                        // the item's property.
                        ArchiveNode properties = resourceNode.SubNodes.GetFirstNode("properties");
                        ArchiveNode property = properties == null ? null : properties.SubNodes.GetFirstNode(item.PropertyName);
                        if (resourceNode.Attributes.HasAttribute(UserSettings.KEY_PROPERTY_TAG)
                            && resourceNode.Attributes[UserSettings.KEY_PROPERTY_TAG] == resourceDescriptor && property != null)
                        {
                            item.SettingsValueToCompare = property.Value;
                        }
                    }
                }
            }
            return items;
        }

        #endregion

        #region Registry and Windows

        /// <summary>
        /// The program's registry key, Software\PriteZa\&lt;product&gt;, of the current user or of
        /// the machine; a writable key is created when missing. Null when it is missing or cannot
        /// be opened.
        /// </summary>
        public static RegistryKey GetPritezaRegistryKey(bool currentUser, bool writable)
        {
            // currentUser selects the per-user hive, otherwise the machine hive; opening the
            // machine key writable without enough rights throws and ends as null below.
            RegistryKey root = currentUser ? Registry.CurrentUser : Registry.LocalMachine;
            string keyPath = @"Software\PriteZa\" + ProductVersionInfo.RegistryProductKey;
            try
            {
                // CreateSubKey opens an existing key for writing or creates it; OpenSubKey returns
                // null when the key is missing.
                return writable ? root.CreateSubKey(keyPath) : root.OpenSubKey(keyPath, false);
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
            catch (SecurityException)
            {
                return null;
            }
        }

        /// <summary>
        /// The user data folder that an installer or launcher left for this user in the registry,
        /// empty when none.
        /// </summary>
        public string GetElectronSafePritezaUserPath()
        {
            RegistryKey key = GetPritezaRegistryKey(true, false);
            // A registry value of a non-string kind also reads as empty.
            return key == null ? string.Empty : (key.GetValue("UserDataPath") as string ?? string.Empty);
        }

        /// <summary>
        /// The English name of the Windows display language, e.g. "German"; empty for the
        /// invariant culture.
        /// </summary>
        public string GetCurrentWindowsLanguage()
        {
            // Uses the UI culture of the calling thread, which is the invariant culture, with an
            // empty name, when none was set otherwise.
            CultureInfo culture = CultureInfo.CurrentUICulture;
            if (string.IsNullOrEmpty(culture.Name))
            {
                return string.Empty;
            }
            // Reduces the culture to its language: de-AT has the two-letter name de, whose English
            // name is German, so regional variants give the same result.
            return new CultureInfo(culture.TwoLetterISOLanguageName).EnglishName;
        }

        /// <summary>
        /// Always reads the current user's key; a missing key, a missing value or a non-string
        /// value all give empty.
        /// </summary>
        private static string GetRegistryValue(string name)
        {
            RegistryKey key = GetPritezaRegistryKey(true, false);
            return key == null ? string.Empty : (key.GetValue(name) as string ?? string.Empty);
        }

        /// <summary>
        /// A null value deletes the name, with no error when it is absent; when the key cannot be
        /// opened or created, the call silently does nothing.
        /// </summary>
        private static void SetRegistryValue(string name, string value)
        {
            RegistryKey key = GetPritezaRegistryKey(true, true);
            if (key == null)
            {
                return;
            }
            if (value == null)
            {
                key.DeleteValue(name, false);
            }
            else
            {
                key.SetValue(name, value);
            }
        }

        #endregion

        #region Accounts

        /// <summary>
        /// Stored in the settings file; the Get…Account… methods below prefer a non-empty value
        /// from the current user's registry key over these.
        /// </summary>
        public string LicenseAccountName { get { return GetValue("LicenseAccountName", string.Empty); } set { SetValue("LicenseAccountName", value); } }
        public string LicenseAccountPassword { get { return GetValue("LicenseAccountPassword", string.Empty); } set { SetValue("LicenseAccountPassword", value); } }
        public string PritezaPublishingUsername { get { return GetValue("PritezaPublishingUsername", string.Empty); } set { SetValue("PritezaPublishingUsername", value); } }
        public string PritezaPublishingPassword { get { return GetValue("PritezaPublishingPassword", string.Empty); } set { SetValue("PritezaPublishingPassword", value); } }
        /// <summary>
        /// Kept only in memory, never written to the settings file, so both start false on each
        /// run.
        /// </summary>
        public bool PriteZa360AccounIsLoggedIn { get; set; }
        public bool UserIsLoggedIn { get; set; }

        /// <summary>
        /// The licence account remembered for this Windows user, else the one of the settings.
        /// </summary>
        public string GetLicensePriteza360AccountName()
        {
            // The registry value wins when non-empty; otherwise the file value is returned, which
            // is empty when never set.
            string name = GetRegistryValue("LicenseAccountName");
            return string.IsNullOrEmpty(name) ? LicenseAccountName : name;
        }

        public string GetLicensePriteza360AccountPassword()
        {
            string password = GetRegistryValue("LicenseAccountPassword");
            return string.IsNullOrEmpty(password) ? LicenseAccountPassword : password;
        }

        /// <summary>
        /// A null login or password deletes that registry value instead of writing an empty one.
        /// </summary>
        public void WriteLicenseAccountCredentialsInRegistry(string login, string password)
        {
            SetRegistryValue("LicenseAccountName", login);
            SetRegistryValue("LicenseAccountPassword", password);
        }

        public void ClearLicenseAccountCredentialsFromRegistry()
        {
            SetRegistryValue("LicenseAccountName", null);
            SetRegistryValue("LicenseAccountPassword", null);
        }

        /// <summary>
        /// The PriteZa 360 account remembered for this Windows user, else the one of the settings.
        /// </summary>
        public string GetPriteza360AccountName()
        {
            // The registry names differ from the file keys here: PublishingUsername in the
            // registry, PritezaPublishingUsername in the file.
            string name = GetRegistryValue("PublishingUsername");
            return string.IsNullOrEmpty(name) ? PritezaPublishingUsername : name;
        }

        public string GetPriteza360AccountPassword()
        {
            string password = GetRegistryValue("PublishingPassword");
            return string.IsNullOrEmpty(password) ? PritezaPublishingPassword : password;
        }

        public void WritePublishingUsernameAndPassInRegistry(string login, string password)
        {
            SetRegistryValue("PublishingUsername", login);
            SetRegistryValue("PublishingPassword", password);
        }

        public void ClearPublishingUsernameAndPassFromRegistry()
        {
            SetRegistryValue("PublishingUsername", null);
            SetRegistryValue("PublishingPassword", null);
        }

        #endregion

        #region Activation codes (kept in the codes file)

        /// <summary>
        /// These read and write the codes object, so SaveSettings writes them into the codes file,
        /// not into the settings tree.
        /// </summary>
        public string ActivationCode { get { return activationCodes.ActivationCode; } set { activationCodes.ActivationCode = value; } }
        public string LivingWallActivationCode { get { return activationCodes.LivingWallActivationCode; } set { activationCodes.LivingWallActivationCode = value; } }
        public string PhotoTuningActivationCode { get { return activationCodes.PhotoTuningActivationCode; } set { activationCodes.PhotoTuningActivationCode = value; } }
        public string RoomConfiguratorActivationCode { get { return activationCodes.RoomConfiguratorActivationCode; } set { activationCodes.RoomConfiguratorActivationCode = value; } }
        public string KitchenActivationCode { get { return activationCodes.KitchenActivationCode; } set { activationCodes.KitchenActivationCode = value; } }
        public string ViMotionActivationCode { get { return activationCodes.ViMotionActivationCode; } set { activationCodes.ViMotionActivationCode = value; } }
        public string ServerActivationCode { get { return activationCodes.ServerActivationCode; } set { activationCodes.ServerActivationCode = value; } }
        /// <summary>
        /// Unlike the codes above, the trial code is kept among the program-wide values of the
        /// settings file.
        /// </summary>
        public string TrialActivationCode { get { return GetValue("TrialActivationCode", string.Empty); } set { SetValue("TrialActivationCode", value); } }

        #endregion

        #region Program folders

        /// <summary>
        /// The program folder, ending with a separator.
        /// </summary>
        public string PritezaPath
        {
            // Falls back to the running application's startup folder when Initialize got no
            // executable path; either way the result ends with a separator.
            get { return pritezaPath ?? WithSeparator(Application.StartupPath); }
        }

        public string PritezaDataPath { get { return Path.Combine(PritezaPath, "Data"); } }
        public string PathTo3DEngineFolder { get { return Path.Combine(PritezaDataPath, "3dengine"); } }
        /// <summary>
        /// The same folder with a trailing separator, for callers that append file names directly.
        /// </summary>
        public string TexturesPathFor3DEngine { get { return WithSeparator(PathTo3DEngineFolder); } }
        public string ModulesFolderPath { get { return Path.Combine(PritezaPath, "Modules"); } }
        public string SkinPath { get { return Path.Combine(PritezaPath, "Skin"); } }
        /// <summary>
        /// The default is the default host wrapped into an http URL that ends with a slash.
        /// </summary>
        public string WebServiceURL { get { return GetValue("WebServiceURL", "http://" + DEFAULT_SERVICES_HOST + "/"); } set { SetValue("WebServiceURL", value); } }

        /// <summary>
        /// The folder of the settings file.
        /// </summary>
        public string PritezaConfigurationPath
        {
            // Until a settings file path is known, the user data folder is returned instead.
            get { return PathToSettingsFile == null ? UserDataPath : Path.GetDirectoryName(Path.GetFullPath(PathToSettingsFile)); }
        }

        #endregion

        #region Data folders

        /// <summary>
        /// The base of several defaults below, among them projects, tiles, sanitary and material
        /// library folders, which follow it as long as their own keys are unset.
        /// </summary>
        public string AllUsersDataPath { get { return GetValue(KEY_ALL_USERS_DATA_PATH, AllUsersDataPaths.GetDefaultAllUsersDataPath()); } set { SetValue(KEY_ALL_USERS_DATA_PATH, value); } }
        /// <summary>
        /// Delegates to the user settings, so this value lives in the user node and not among the
        /// root's values.
        /// </summary>
        public string UserDataPath { get { return currentUserSettings.UserDataPath; } set { currentUserSettings.UserDataPath = value; } }
        public string TempPath { get { return Path.Combine(UserDataPath, "Temp"); } }
        /// <summary>
        /// A default is recomputed on every read, so it follows AllUsersDataPath until the key is
        /// written; once written, the stored path no longer follows it.
        /// </summary>
        public string ProjectsPath { get { return GetValue("ProjectsPath", Path.Combine(AllUsersDataPath, "Projekte")); } set { SetValue("ProjectsPath", value); } }
        public string NetworkProjectsPath { get { return GetValue("NetworkProjectsPath", string.Empty); } set { SetValue("NetworkProjectsPath", value); } }
        public string RecoverFolderPath { get { return GetValue("RecoverFolderPath", Path.Combine(UserDataPath, "Recover")); } set { SetValue("RecoverFolderPath", value); } }
        public string InternetUpdatesPath { get { return GetValue(KEY_INTERNET_UPDATES_FOLDER, Path.Combine(UserDataPath, "InternetUpdates")); } set { SetValue(KEY_INTERNET_UPDATES_FOLDER, value); } }
        public string ErrorsLogFilename { get { return Path.Combine(UserDataPath, "Errors.log"); } }
        public string ErrorsLogArchiveFilename { get { return Path.Combine(UserDataPath, "ErrorsArchive.log"); } }
        public string SystemInfoFilename { get { return Path.Combine(UserDataPath, "SystemInfo.txt"); } }
        public string VrayScheduledTasksPath { get { return GetValue("VrayScheduledTasksPath", Path.Combine(UserDataPath, "VRayTasks")); } set { SetValue("VrayScheduledTasksPath", value); } }
        public string CustomOutputPictureFolder { get { return GetValue("CustomOutputPictureFolder", string.Empty); } set { SetValue("CustomOutputPictureFolder", value); } }
        /// <summary>
        /// Booleans are written with bool.ToString as True or False, which bool.TryParse reads
        /// back; any other text reads as the default.
        /// </summary>
        public bool UseCustomOutputPictureFolder { get { return GetBool("UseCustomOutputPictureFolder", false); } set { SetValue("UseCustomOutputPictureFolder", value.ToString()); } }
        public string OverridedBasketPath { get { return GetValue("OverridedBasketPath", string.Empty); } set { SetValue("OverridedBasketPath", value); } }
        public string OverridedChromuimCachePath { get { return GetValue("OverridedChromuimCachePath", string.Empty); } set { SetValue("OverridedChromuimCachePath", value); } }
        public string OverridedCustomEnvironmentsPath { get { return GetValue("OverridedCustomEnvironmentsPath", string.Empty); } set { SetValue("OverridedCustomEnvironmentsPath", value); } }

        /// <summary>
        /// Tile defaults chain: TilesRootPath gives the defaults of TileDBFileName,
        /// ParquetDBFileName and TilesPicturesRoot, and the image folders below derive from
        /// TilesPicturesRoot, so setting only the root moves every one of them never set on its
        /// own.
        /// </summary>
        public string TilesRootPath { get { return GetValue("TilesRootPath", Path.Combine(AllUsersDataPath, "Tiles")); } set { SetValue("TilesRootPath", value); } }
        public string TileDBFileName { get { return GetValue("TileDBFileName", Path.Combine(TilesRootPath, "Tiles.mdb")); } set { SetValue("TileDBFileName", value); } }
        public string TileDB_BACKUP_DATE { get { return GetValue("TileDB_BACKUP_DATE", string.Empty); } set { SetValue("TileDB_BACKUP_DATE", value); } }
        public string TilesPicturesRoot { get { return GetValue("TilesPicturesRoot", TilesRootPath); } set { SetValue("TilesPicturesRoot", value); } }
        public string TileImagesPath { get { return WithSeparator(Path.Combine(TilesPicturesRoot, "Fliesen")); } }
        public string RoomPicturesPath { get { return WithSeparator(Path.Combine(TilesPicturesRoot, "RoomPictures")); } }
        public string ParquetImagesPath { get { return WithSeparator(Path.Combine(TilesPicturesRoot, "Parquet")); } }
        public string ParquetDBFileName { get { return GetValue("ParquetDBFileName", Path.Combine(TilesRootPath, "Parquet.mdb")); } set { SetValue("ParquetDBFileName", value); } }
        public string EdgeDBFileName { get { return AllUsersDataPaths.GetEdgesMdbFilePath(); } }
        public string GroutDBFileName { get { return AllUsersDataPaths.GetJointsMdbFilePath(); } }
        public string GroutSQLiteDBFileName { get { return AllUsersDataPaths.GetJointsSQLiteFilePath(); } }
        public string BoardsPath { get { return GetValue("BoardsPath", AllUsersDataPaths.WallBoardsDirectoryPath); } set { SetValue("BoardsPath", value); } }
        public string PatternsPath { get { return GetValue("PatternsPath", AllUsersDataPaths.PatternsDirectoryPath); } set { SetValue("PatternsPath", value); } }
        public string PortableBoardFileExtension { get { return ".vpbd"; } }
        public string PortableTilingSchemaFileExtension { get { return ".vpts"; } }

        /// <summary>
        /// The sanitary catalogue folder; DrametroDatabasePath and the other sanitary folders lie
        /// under it.
        /// </summary>
        public string DrametroDatabaseRootPath { get { return GetValue("DrametroDatabaseRootPath", Path.Combine(AllUsersDataPath, "Sanitary")); } set { SetValue("DrametroDatabaseRootPath", value); } }
        /// <summary>
        /// These derived folders end with a separator; SaniSchematicsPath below does not.
        /// </summary>
        public string DrametroDatabasePath { get { return WithSeparator(Path.Combine(DrametroDatabaseRootPath, "Drametro")); } }
        public string SaniDatabasePath { get { return WithSeparator(Path.Combine(DrametroDatabaseRootPath, "Sani")); } }
        public string DrametroRoomPicturesPath { get { return WithSeparator(Path.Combine(DrametroDatabaseRootPath, "RoomPictures")); } }
        /// <summary>
        /// Lies under SaniDatabasePath, whereas the Drametro room pictures sit directly under the
        /// root folder.
        /// </summary>
        public string SaniRoomPicturesPath { get { return WithSeparator(Path.Combine(SaniDatabasePath, "RoomPictures")); } }
        public string SaniSchematicsPath { get { return Path.Combine(DrametroDatabaseRootPath, "Schematics"); } }
        public string SaniFavoritesPath { get { return Path.Combine(UserDataPath, "SaniFavorites"); } }
        public string SaniFavoritesSetsPath { get { return Path.Combine(UserDataPath, "SaniFavoritesSets"); } }
        public string SanitaryLayoutTemplatesPath { get { return GetValue("SanitaryLayoutTemplatesPath", AllUsersDataPaths.SanitaryLayoutTemplatesDirectoryPath); } set { SetValue("SanitaryLayoutTemplatesPath", value); } }
        public string DrametroDBConfiguration { get { return GetValue("DrametroDBConfiguration", string.Empty); } set { SetValue("DrametroDBConfiguration", value); } }
        public string SaniDBSeriesConfiguration { get { return GetValue("SaniDBSeriesConfiguration", string.Empty); } set { SetValue("SaniDBSeriesConfiguration", value); } }
        /// <summary>
        /// Enums are written by name; Enum.TryParse without ignoreCase reads them back
        /// case-sensitively, and text it rejects reads as the default.
        /// </summary>
        public SortedModes SanitarySortedMode { get { return GetEnum("SanitarySortedMode", SortedModes.Series); } set { SetValue("SanitarySortedMode", value.ToString()); } }
        public SortedModes KitchenSortedMode { get { return GetEnum("KitchenSortedMode", SortedModes.Type); } set { SetValue("KitchenSortedMode", value.ToString()); } }
        /// <summary>
        /// Integers use the invariant culture both ways, so the file reads the same under every
        /// Windows locale.
        /// </summary>
        public int PreloadDrametroDatabasesMaxValue { get { return GetInt("PreloadDrametroDatabasesMaxValue", 0); } set { SetValue("PreloadDrametroDatabasesMaxValue", value.ToString(CultureInfo.InvariantCulture)); } }

        public string MaterialLibraryPath { get { return GetValue("MaterialLibraryPath", Path.Combine(AllUsersDataPath, "MaterialLibrary")); } set { SetValue("MaterialLibraryPath", value); } }
        public string PathToMaterialFolder { get { return AllUsersDataPaths.MaterialDirectoryPath; } }
        public string TexturesPath { get { return AllUsersDataPaths.GetTexturesDirectoryPath(); } }
        public string CustomMuralsPath { get { return GetValue("CustomMuralsPath", AllUsersDataPaths.GetCustomMuralsDirectoryPath()); } set { SetValue("CustomMuralsPath", value); } }
        public string IesFilesPath { get { return AllUsersDataPaths.GetIesMapsDirectoryPath(); } }
        public string ImpactsPath { get { return Path.Combine(PritezaDataPath, "Impacts"); } }
        public string HandlesPath { get { return WithSeparator(Path.Combine(AllUsersDataPaths.AperturesDirectoryPath, "Handles")); } }
        public string DoorWindowShapesPath { get { return Path.Combine(AllUsersDataPaths.AperturesDirectoryPath, "DoorWindowShapes"); } }
        public string ProfileShapesPath { get { return Path.Combine(AllUsersDataPaths.AperturesDirectoryPath, "ProfileShapes"); } }
        public string PlatbandShapesPath { get { return Path.Combine(AllUsersDataPaths.AperturesDirectoryPath, "PlatbandShapes"); } }
        public string DoorTextureName { get { return GetValue("DoorTextureName", "DoorWindow\\Wood2.jpg"); } set { SetValue("DoorTextureName", value); } }
        public string WindowTextureName { get { return GetValue("WindowTextureName", "DoorWindow\\Wood2.jpg"); } set { SetValue("WindowTextureName", value); } }
        public string DefaultSkyName { get { return GetValue("DefaultSkyName", string.Empty); } set { SetValue("DefaultSkyName", value); } }
        public string DefaultViewpointClassName { get { return GetValue("DefaultViewpointClassName", "Priteza.Datamodel.Viewpoints.CenterViewpoint"); } set { SetValue("DefaultViewpointClassName", value); } }

        #endregion

        #region Updates and network

        public bool EnableAutoUpdate { get { return GetBool("EnableAutoUpdate", true); } set { SetValue("EnableAutoUpdate", value.ToString()); } }
        public string LocalUpdateDataServer { get { return GetValue("LocalUpdateDataServer", string.Empty); } set { SetValue("LocalUpdateDataServer", value); } }
        /// <summary>
        /// The default is the literal text "empty", not an empty string, so a caller cannot tell an
        /// unset key from one holding that text.
        /// </summary>
        public string TileAutoUpdateDatabseIDs { get { return GetValue("TileAutoUpdateDatabseIDs", "empty"); } set { SetValue("TileAutoUpdateDatabseIDs", value); } }
        public string SanitaryAutoUpdateDatabseIDs { get { return GetValue("SanitaryAutoUpdateDatabseIDs", "empty"); } set { SetValue("SanitaryAutoUpdateDatabseIDs", value); } }
        public string MaterialAutoUpdateDatabseIDs { get { return GetValue("MaterialAutoUpdateDatabseIDs", "empty"); } set { SetValue("MaterialAutoUpdateDatabseIDs", value); } }

        public bool EnableUseNetworkUpdateServer { get { return GetBool("EnableUseNetworkUpdateServer", false); } set { SetValue("EnableUseNetworkUpdateServer", value.ToString()); } }
        public string NetworkServerAddress { get { return GetValue("NetworkServerAddress", DEFAULT_SERVICES_HOST); } set { SetValue("NetworkServerAddress", value); } }
        public int NetworkServerPort { get { return GetInt("NetworkServerPort", 3128); } set { SetValue("NetworkServerPort", value.ToString(CultureInfo.InvariantCulture)); } }
        public string NetworkServerProtocol { get { return GetValue("NetworkServerProtocol", "http"); } set { SetValue("NetworkServerProtocol", value); } }
        public bool NetworkServerEnableSSPI { get { return GetBool("NetworkServerEnableSSPI", false); } set { SetValue("NetworkServerEnableSSPI", value.ToString()); } }
        public string NetworkServerSSPIWindowsUserLogin { get { return GetValue("NetworkServerSSPIWindowsUserLogin", string.Empty); } set { SetValue("NetworkServerSSPIWindowsUserLogin", value); } }
        public string NetworkServerSSPIWindowsUserPassword { get { return GetValue("NetworkServerSSPIWindowsUserPassword", string.Empty); } set { SetValue("NetworkServerSSPIWindowsUserPassword", value); } }
        public bool NetworkCheckUpdates { get { return GetBool("NetworkCheckUpdates", true); } set { SetValue("NetworkCheckUpdates", value.ToString()); } }
        public bool NetworkSynchronizationTilePrices { get { return GetBool("NetworkSynchronizationTilePrices", false); } set { SetValue("NetworkSynchronizationTilePrices", value.ToString()); } }
        public bool NetworkSynchronizationSaniPrices { get { return GetBool("NetworkSynchronizationSaniPrices", false); } set { SetValue("NetworkSynchronizationSaniPrices", value.ToString()); } }

        public bool UseCustomProxy { get { return GetBool("UseCustomProxy", false); } set { SetValue("UseCustomProxy", value.ToString()); } }
        public string ProxyHost { get { return GetValue("ProxyHost", string.Empty); } set { SetValue("ProxyHost", value); } }
        public int ProxyPort { get { return GetInt("ProxyPort", 3128); } set { SetValue("ProxyPort", value.ToString(CultureInfo.InvariantCulture)); } }
        public string ProxyUserName { get { return GetValue("ProxyUserName", string.Empty); } set { SetValue("ProxyUserName", value); } }
        public string ProxyPassword { get { return GetValue("ProxyPassword", string.Empty); } set { SetValue("ProxyPassword", value); } }

        public string PritezaPublishingHost { get { return GetValue("PritezaPublishingHost", DEFAULT_SERVICES_HOST); } set { SetValue("PritezaPublishingHost", value); } }
        public string PritezaPublishingServicesHost { get { return GetValue("PritezaPublishingServicesHost", DEFAULT_SERVICES_HOST); } set { SetValue("PritezaPublishingServicesHost", value); } }
        public string PritezaPublishingDnsIdentity { get { return GetValue("PritezaPublishingDnsIdentity", DEFAULT_SERVICES_HOST); } set { SetValue("PritezaPublishingDnsIdentity", value); } }
        public string PritezaPublishingDnsIdentitySecondary { get { return GetValue("PritezaPublishingDnsIdentitySecondary", DEFAULT_SERVICES_HOST); } set { SetValue("PritezaPublishingDnsIdentitySecondary", value); } }
        public string PritezaApplicationServicesHost { get { return GetValue("PritezaApplicationServicesHost", DEFAULT_SERVICES_HOST); } set { SetValue("PritezaApplicationServicesHost", value); } }
        public string PritezaApplicationServicesHostSecondary { get { return GetValue("PritezaApplicationServicesHostSecondary", DEFAULT_SERVICES_HOST); } set { SetValue("PritezaApplicationServicesHostSecondary", value); } }
        public string PritezaCompanyProjectsUrl { get { return GetValue("PritezaCompanyProjectsUrl", "http://" + DEFAULT_SERVICES_HOST + "/"); } set { SetValue("PritezaCompanyProjectsUrl", value); } }
        public string AppExitNotificationServiceUrl { get { return GetValue("AppExitNotificationServiceUrl", "http://" + DEFAULT_SERVICES_HOST + "/"); } set { SetValue("AppExitNotificationServiceUrl", value); } }
        public string AppHeartbeatNotificationServiceUrl { get { return GetValue("AppHeartbeatNotificationServiceUrl", "http://" + DEFAULT_SERVICES_HOST + "/"); } set { SetValue("AppHeartbeatNotificationServiceUrl", value); } }
        public string B3ServiceUrl { get { return GetValue("B3ServiceUrl", "http://" + DEFAULT_SERVICES_HOST + "/"); } set { SetValue("B3ServiceUrl", value); } }
        public int AppHeartbeatNotificationServiceFrequency { get { return GetInt("AppHeartbeatNotificationServiceFrequency", 300); } set { SetValue("AppHeartbeatNotificationServiceFrequency", value.ToString(CultureInfo.InvariantCulture)); } }
        public bool EnableTransportModeForWCFServices { get { return GetBool("EnableTransportModeForWCFServices", false); } set { SetValue("EnableTransportModeForWCFServices", value.ToString()); } }
        public bool NotifyAboutIncomingPritezaMessages { get { return GetBool("NotifyAboutIncomingPritezaMessages", true); } set { SetValue("NotifyAboutIncomingPritezaMessages", value.ToString()); } }
        /// <summary>
        /// Reads Undefined when the key is missing or its text is rejected by Enum.TryParse.
        /// </summary>
        public CollectStatisticsFlags AnalysisEnabled { get { return GetEnum("AnalysisEnabled", CollectStatisticsFlags.Undefined); } set { SetValue("AnalysisEnabled", value.ToString()); } }
        public bool LiteMode { get { return GetBool("LiteMode", false); } set { SetValue("LiteMode", value.ToString()); } }

        #endregion

        #region Program behaviour

        public uint MainFormStartScreenIndex
        {
            get
            {
                uint index;
                // Parsed as unsigned with the invariant culture; a negative number or other text
                // reads as 0.
                return uint.TryParse(GetValue(KEY_MAIN_FORM_START_SCREEN_INDEX, "0"), NumberStyles.Integer, CultureInfo.InvariantCulture, out index) ? index : 0;
            }
            set { SetValue(KEY_MAIN_FORM_START_SCREEN_INDEX, value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// The number of the project saved last, for customers whose projects are numbered.
        /// </summary>
        public int ProjectNumber { get { return GetInt("ProjectNumber", 0); } set { SetValue("ProjectNumber", value.ToString(CultureInfo.InvariantCulture)); } }

        public bool MainFormFullScreenMode { get { return GetBool("MainFormFullScreenMode", false); } set { SetValue("MainFormFullScreenMode", value.ToString()); } }
        public string MainFormGeometrySettings { get { return GetValue("MainFormGeometrySettings", string.Empty); } set { SetValue("MainFormGeometrySettings", value); } }
        public bool ShowMessageWriteAccessToPublicUsersData { get { return GetBool("ShowMessageWriteAccessToPublicUsersData", true); } set { SetValue("ShowMessageWriteAccessToPublicUsersData", value.ToString()); } }
        /// <summary>
        /// Written as the integer behind the flags rather than by name, so any combination
        /// round-trips; missing or unparsable text gives 0.
        /// </summary>
        public DebugFlags DebugFlags { get { return (DebugFlags)GetInt("DebugFlags", 0); } set { SetValue("DebugFlags", ((int)value).ToString(CultureInfo.InvariantCulture)); } }
        public PhotoTuningRendererTypes ActivePhotoTuningRenderer { get { return GetEnum("ActivePhotoTuningRenderer", PhotoTuningRendererTypes.VRay); } set { SetValue("ActivePhotoTuningRenderer", value.ToString()); } }
        public FrameworkEnum.AntialiasingType PhotoTuningAntialiasing { get { return GetEnum("PhotoTuningAntialiasing", FrameworkEnum.AntialiasingType.Subsampling); } set { SetValue("PhotoTuningAntialiasing", value.ToString()); } }
        public bool UseSystemFontFor100Dpi { get { return GetBool("UseSystemFontFor100Dpi", true); } set { SetValue("UseSystemFontFor100Dpi", value.ToString()); } }
        public bool UseTransparencyInPanels { get { return GetBool("UseTransparencyInPanels", false); } set { SetValue("UseTransparencyInPanels", value.ToString()); } }
        public bool UseBumpedBorders { get { return GetBool("UseBumpedBorders", true); } set { SetValue("UseBumpedBorders", value.ToString()); } }
        public bool Use3DTiles { get { return GetBool("Use3DTiles", true); } set { SetValue("Use3DTiles", value.ToString()); } }
        public bool FitViewpointToMaxView { get { return GetBool("FitViewpointToMaxView", false); } set { SetValue("FitViewpointToMaxView", value.ToString()); } }
        public bool AddCheckedViewpointsToNavigationPanel { get { return GetBool("AddCheckedViewpointsToNavigationPanel", false); } set { SetValue("AddCheckedViewpointsToNavigationPanel", value.ToString()); } }
        public bool EnableDracoCompression { get { return GetBool("EnableDracoCompression", false); } set { SetValue("EnableDracoCompression", value.ToString()); } }
        public int DracoPositionQuantization { get { return GetInt("DracoPositionQuantization", 14); } set { SetValue("DracoPositionQuantization", value.ToString(CultureInfo.InvariantCulture)); } }
        public int DracoTextureCoordinatQuantization { get { return GetInt("DracoTextureCoordinatQuantization", 12); } set { SetValue("DracoTextureCoordinatQuantization", value.ToString(CultureInfo.InvariantCulture)); } }

        public bool ImmureBathtubs { get { return GetBool("ImmureBathtubs", false); } set { SetValue("ImmureBathtubs", value.ToString()); } }
        public bool ImmureBathtubsAngularShape { get { return GetBool("ImmureBathtubsAngularShape", false); } set { SetValue("ImmureBathtubsAngularShape", value.ToString()); } }
        /// <summary>
        /// Doubles use the invariant culture both ways, so 20.5 is written with a dot under every
        /// locale.
        /// </summary>
        public double ImmureBathtubsEnlargeSize { get { return GetDouble("ImmureBathtubsEnlargeSize", 20); } set { SetValue("ImmureBathtubsEnlargeSize", value.ToString(CultureInfo.InvariantCulture)); } }
        public double ImmureBathtubsSegmentLength { get { return GetDouble("ImmureBathtubsSegmentLength", 40); } set { SetValue("ImmureBathtubsSegmentLength", value.ToString(CultureInfo.InvariantCulture)); } }
        public double WashbasinMountingHeightCorrectionValue { get { return GetDouble("WashbasinMountingHeightCorrectionValue", 0); } set { SetValue("WashbasinMountingHeightCorrectionValue", value.ToString(CultureInfo.InvariantCulture)); } }

        #endregion

        #region Storage of the values

        /// <summary>
        /// Looks only at the root's direct children and takes the first with that name; a node
        /// present with an empty value returns empty, not the default.
        /// </summary>
        private string GetValue(string key, string defaultValue)
        {
            ArchiveNode node = RootNode.SubNodes.GetFirstNode(key);
            return node == null ? defaultValue : node.Value;
        }

        /// <summary>
        /// Null is stored as empty text: string properties then read empty instead of their
        /// default, while the typed getters fail to parse it and fall back to their default.
        /// </summary>
        private void SetValue(string key, string value)
        {
            RootNode.SubNodes.SetValue(key, value ?? string.Empty);
        }

        /// <summary>
        /// Passes null as the fallback so a missing key fails the parse and gives defaultValue, the
        /// same as unparsable text.
        /// </summary>
        private bool GetBool(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetValue(key, null), out value) ? value : defaultValue;
        }

        private int GetInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetValue(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        private double GetDouble(string key, double defaultValue)
        {
            double value;
            return double.TryParse(GetValue(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        private T GetEnum<T>(string key, T defaultValue) where T : struct
        {
            T value;
            return Enum.TryParse(GetValue(key, null), out value) ? value : defaultValue;
        }

        /// <summary>
        /// Accepts either separator kind, so D:\a and D:\a\ both give D:\a\; a null path throws on
        /// the EndsWith call.
        /// </summary>
        private static string WithSeparator(string path)
        {
            if (path.EndsWith("\\") || path.EndsWith("/"))
            {
                return path;
            }
            return path + Path.DirectorySeparatorChar;
        }

        #endregion
    }
}
