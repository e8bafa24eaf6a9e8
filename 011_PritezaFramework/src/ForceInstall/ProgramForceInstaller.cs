/*
 * Checks for a pending forced update and, when one exists, starts an external installer process
 * with command-line parameters built from settings. The settings.xml under the given directory
 * names an updates folder, and ForceInstall.xml in that folder is deserialized into a
 * ForceInstallItem. The install file it points to must exist before one of two installer
 * executables under the program path is launched. A missing setting, file or readable XML makes
 * the start method return false. GetCultureName maps English language names to culture codes and
 * is separate from the launch path.
 */
using System.IO;
using System.Xml.Serialization;
using Priteza.Datamodel.Util;
using Priteza.Framework.Edition;
using Priteza.Framework.Util.FileUtils;


namespace Priteza.Framework.ForceInstall
{
    public class ForceInstallItem : System.Runtime.Serialization.ISerializable
    {
        public string PathToInstallFile { get; set; }
        public System.Version UpdateVersion { get; set; }

        public ForceInstallItem()
        {
        }

        /// <summary>
        /// Serialization constructor; absent entries fall back to the defaults given here, an empty
        /// path and an empty Version.
        /// </summary>
        protected ForceInstallItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            var tt = new SerializationInfoEx(info);
            PathToInstallFile = tt.GetValue("PathToInstallFile", "");
            UpdateVersion = tt.GetValue("UpdateVersion", new System.Version());
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
			info.AddValue("PathToInstallFile", PathToInstallFile);
			info.AddValue("UpdateVersion", UpdateVersion);
        }
    }

    public class ProgramForceInstaller
    {
        public static bool StartProgramForceInstallIfNeed(string settingsDir, string splashResourceName)
        {
            var forceInstallItem = GetForceInstallItem(settingsDir);
            if (forceInstallItem == null)
                return false;

            if (!File.Exists(forceInstallItem.PathToInstallFile))
                return false;

            System.Diagnostics.Process process = new System.Diagnostics.Process();

            // When the first installer executable is absent, the second path is used.
            string installerExePath = Get.PritezaSettings.PritezaPath + "\\Installer\\Installer\\Installer.exe";
            if ( !File.Exists( installerExePath ) )
                installerExePath = Get.PritezaSettings.PritezaPath + "\\Installer\\Installer2\\Installer2.exe";

            string installerParams = GetInstallerParams(settingsDir, forceInstallItem, splashResourceName);

            process.StartInfo = new System.Diagnostics.ProcessStartInfo(installerExePath, installerParams);
            // The installer is started without waiting, so true only means the process was
            // launched.
            process.Start();

            return true;
        }
        private static ForceInstallItem GetForceInstallItem(string settingsDir)
        {
            // No updates folder in settings.xml means there is nothing to force-install.
            string internetUpdatesFolder = FastSettingsLoader.GetSettingsStringById("internet-updates-folder", Path.Combine(settingsDir, "settings.xml"));
            if (string.IsNullOrEmpty(internetUpdatesFolder))
                return null;

            string filePath = Path.Combine(internetUpdatesFolder, "ForceInstall.xml");
            if (!File.Exists(filePath))
                return null;

            try
            {
                System.Xml.Serialization.XmlSerializer xmlSerializer = new XmlSerializer(typeof(ForceInstallItem));
                using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open))
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fs, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null }))
                    return (ForceInstallItem)xmlSerializer.Deserialize(reader);
            }
            catch (System.Exception)
            {
            }
            return null;
        }
        private static string GetInstallerParams(string settingsDir, ForceInstallItem forceInstallItem, string splashResourceName)
        {
            string startScreenIndex = FastSettingsLoader.GetSettingsStringById("MainForm-Start-Screen-Index", Path.Combine(settingsDir, "settings.xml"));
            string userDataPath = FastSettingsLoader.GetSettingsStringById("userdata-folder", Path.Combine(settingsDir, "settings.xml"));
            string allUsersDataPath = FastSettingsLoader.GetSettingsStringById("all-users-data-path", Path.Combine(settingsDir, "settings.xml"));

            // Parameters are space-separated key:"value" pairs. StripQuotes removes embedded
            // double quotes so a value cannot end its own quoting early.
            string pp = "productname:\"" + StripQuotes(ProductVersionInfo.ProductName) + "\"";

            var v = forceInstallItem.UpdateVersion;
            // Only Major and Minor are passed, so version 12.3.4 becomes "12.3".
            pp += " version:\"" + v.Major + "." + v.Minor + "\"";

            string bitness = "x86";
            // Bitness is read from the product name alone; any name without "x64" gives x86.
            if (ProductVersionInfo.ProductName.Contains("x64"))
                bitness = "x64";

            pp += " bitness:\"" + bitness + "\"";
            pp += " PritezaDir:\"" + StripQuotes(IOUtils.CutTrailingSlash(Get.PritezaSettings.PritezaPath)) + "\"";
            // The language is fixed to en-EN here and does not come from GetCultureName.
            pp += " language:\"en-EN\"";
            // The folder holding the install file is passed, not the file path itself.
            pp += " pathtoupdates:\"" + StripQuotes(Path.GetDirectoryName(forceInstallItem.PathToInstallFile)) + "\"";
            // true.ToString() produces "True".
            pp += " AutoStartPritezaApp:\"" + true.ToString() + "\"";
            pp += " AllUsersDataPath:\"" + StripQuotes(IOUtils.CutTrailingSlash(allUsersDataPath)) + "\"";
            pp += " StartScreenIndex:\"" + StripQuotes(startScreenIndex) + "\"";
            pp += " SplashResourceName:\"" + StripQuotes(splashResourceName) + "\"";
            pp += " ForceUpdate:\"" + true.ToString() + "\"";

            return pp;
        }

        /// <summary>
        /// Null is returned unchanged; concatenated into a parameter it then adds nothing between
        /// the quotes.
        /// </summary>
        private static string StripQuotes(string value)
        {
            if (value == null)
                return value;
            return value.Replace("\"", string.Empty);
        }

        public static string GetCultureName(string language)
        {
            // Matching is case-insensitive through an invariant lower-casing, and a null language
            // throws. Names not listed return an empty string, and "serbian" maps to the neutral
            // "sr".
            switch (language.ToLower(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "english":
                    return "en-EN";

                case "ukrainian":
                    return "uk-UA";

                case "german":
                    return "de-DE";

                case "russian":
                    return "ru-RU";

                case "slovenian":
                    return "sl-SI";

                case "croatian":
                    return "hr-HR";

                case "serbian":
                    return "sr";

                case "french":
                    return "fr-FR";

                case "dutch":
                    return "nl-NL";

                case "czech":
                    return "cs-CZ";

                case "italian":
                    return "it-IT";

                case "hungarian":
                    return "hu-HU";

                case "spanish":
                    return "es-ES";

                case "romanian":
                    return "ro-RO";

                case "polish":
                    return "pl-PL";

                case "catalan":
                    return "ca-ES";

                case "slovak":
                    return "sk-SK";

                case "bulgarian":
                    return "bg-BG";

                case "turkish":
                    return "tr-TR";

                default:
                    return string.Empty;
            }
        }
    }
}
