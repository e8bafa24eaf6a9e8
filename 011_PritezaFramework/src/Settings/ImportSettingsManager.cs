/*
 * Imports settings through a single lazily created instance that reuses one XMLArchive for every
 * import. The file path or XML string is loaded into that archive, which is then passed to
 * Get.PritezaSettings.ImportSettings together with the chosen settings types. Each load overwrites
 * what the previous import left in the shared archive.
 */
using System;
using System.Collections.Generic;
using Priteza.Framework.Archive;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Settings
{
    public class ImportSettingsManager
    {
        private XMLArchive archive;
        private static ImportSettingsManager instance;


        private ImportSettingsManager()
        {
            archive = new XMLArchive();
        }


        /// <summary>
        /// Creates the instance on first access and returns the same one afterwards.
        /// </summary>
        public static ImportSettingsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ImportSettingsManager();
                }
                return instance;
            }
        }

        protected ArchiveNode RootNode
        {
            get { return archive.RootNode; }
        }

        protected XMLArchive Archive
        {
            get { return archive; }
        }


        /// <summary>
        /// Load exceptions are reported and not rethrown, and true is returned in every case.
        /// ImportSettings therefore continues with whatever the archive holds after the failed
        /// load.
        /// </summary>
        private bool OpenFile(string fileName)
        {
            archive.FilePath = fileName;
            try
            {
                archive.Load(false);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ExportSettingsManager::Load()", ex);
            }
            return true;
        }

        public void ImportSettings(string fileName, List<PriteZaSettingsType> settingsTypes)
        {
            OpenFile(fileName);
            Get.PritezaSettings.ImportSettings(archive, settingsTypes);
        }

        /// <summary>
        /// An import from a string covers only PriteZaSettingsType.Settings, with no choice of
        /// types.
        /// </summary>
        public void ImportSettingsXML(string value)
        {
            archive.LoadDataFromXMLString(value);
            Get.PritezaSettings.ImportSettings(archive, new List<PriteZaSettingsType>() { PriteZaSettingsType.Settings });
        }

    }
}
