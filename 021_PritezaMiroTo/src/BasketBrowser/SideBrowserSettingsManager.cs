/*
 * Keeps the list of side-browser profiles. The first use of Instance builds five built-in profiles
 * from the SideBrowserSettings defaults. It then adds each custom profile read from the XML files
 * in a folder under the user data path, filling in missing database types from the general
 * defaults. Lookups match a profile by ID, or by checking that all its settings are in a given
 * list. Saving the custom profile writes it to that folder and adds it to the list if it is not
 * there yet. LoadSettings clears and rebuilds the one shared list.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;

using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.BasketBrowser
{
    public class SideBrowserSettingsManager
    {
        /// <summary>
        /// The ID of the custom profile; it is also the file name the profile is saved under, so it
        /// is written as custom.xml and found again by ID on the next load.
        /// </summary>
        public static string CustomItemID = "custom";

        /// <summary>
        /// Created on the first read of Instance; its constructor loads all profiles at that
        /// moment.
        /// </summary>
        private static SideBrowserSettingsManager s_instance;

        private List<SideBrowserProfileItem> m_sideBrowserSettingsItems = new List<SideBrowserProfileItem>();

        private SideBrowserSettingsManager()
        {
            LoadSettings();
        }

        public static SideBrowserSettingsManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SideBrowserSettingsManager();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Returns the manager's own list, so changes made by callers change the manager's
        /// profiles.
        /// </summary>
        public List<SideBrowserProfileItem> SideBrowserSettingsItems => m_sideBrowserSettingsItems;

        public void LoadSettings()
        {
            // Clearing first lets a repeated call rebuild the list instead of appending the
            // built-in profiles twice.
            m_sideBrowserSettingsItems.Clear();

            SideBrowserProfileItem defaultItem = new SideBrowserProfileItem("Default");
            defaultItem.Name = FrameworkStrings.DEFAULT;
            defaultItem.ItemSettings =
                new List<SideBrowserItemSettings>(SideBrowserSettings.Instance.CreateDefaultSideBrowserSettings()
                    .Values);
            m_sideBrowserSettingsItems.Add(defaultItem);

            SideBrowserProfileItem bathroomItem = new SideBrowserProfileItem("Bathroom");
            bathroomItem.Name = Strings.BATHROOM;
            bathroomItem.ItemSettings =
                new List<SideBrowserItemSettings>(SideBrowserSettings.Instance.CreateDefaultBathroomSideBrowserSettings()
                    .Values);
            m_sideBrowserSettingsItems.Add(bathroomItem);

            SideBrowserProfileItem saniItem = new SideBrowserProfileItem("Sani");
            saniItem.Name = FrameworkStrings.SANITARY;
            saniItem.ItemSettings =
                new List<SideBrowserItemSettings>(
                    SideBrowserSettings.Instance.CreateDefaultSaniSideBrowserSettings().Values);
            m_sideBrowserSettingsItems.Add(saniItem);

            SideBrowserProfileItem tileItem = new SideBrowserProfileItem("Tile");
            tileItem.Name = FrameworkStrings.TILE;
            tileItem.ItemSettings =
                new List<SideBrowserItemSettings>(SideBrowserSettings.Instance.CreateDefaultTileSideBrowserSettings()
                    .Values);
            m_sideBrowserSettingsItems.Add(tileItem);

            SideBrowserProfileItem kitchenItem = new SideBrowserProfileItem("Kitchen");
            kitchenItem.Name = FrameworkStrings.KITCHEN;
            kitchenItem.ItemSettings =
                new List<SideBrowserItemSettings>(SideBrowserSettings.Instance.CreateDefaultKitchenSideBrowserSettings()
                    .Values);
            m_sideBrowserSettingsItems.Add(kitchenItem);

            // The same folder that SaveItem writes to, so saved custom profiles come back here on
            // the next load.
            string xmlPath = Path.Combine(PritezaSettings.UserDataPath, "CustomSideBrowserSettings");

            // Any exception while listing or reading ends the loading silently; the built-in
            // profiles and any custom ones already added stay in the list.
            try
            {
                if (!Directory.Exists(xmlPath))
                {
                    // Without the folder, the list holds only the five built-in profiles.
                    return;
                }

                string[] files = Directory.GetFiles(xmlPath, "*.xml");

                foreach (string file in files)
                {
                    // A file that cannot be read gives null and is skipped, so the other files
                    // still load.
                    SideBrowserProfileItem item = GetDefaultValue(file);

                    if (item != null)
                    {
                        // Every custom profile is completed from the general default settings, not
                        // from a themed set such as bathroom or kitchen.
                        item = AddMissingItems(item, SideBrowserSettings.Instance.CreateDefaultSideBrowserSettings()
                            .Values);
                        m_sideBrowserSettingsItems.Add(item);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds the settings in the order of the default values: for each database type the
        /// profile's own setting is kept if it has one, else the default is used. Settings whose
        /// type is not among the defaults are dropped. Example: defaults A, B, C and a file holding
        /// B' and D give A, B', C.
        /// </summary>
        private SideBrowserProfileItem AddMissingItems(SideBrowserProfileItem item,
            Dictionary<DatabaseTypes, SideBrowserItemSettings>.ValueCollection values)
        {
            List<SideBrowserItemSettings> itemSetting = new List<SideBrowserItemSettings>();
            foreach (var itemValue in values)
            {
                SideBrowserItemSettings sideBrowserItem = GetSideBrowserSetting(itemValue.DatabaseType, item.ItemSettings);
                if (sideBrowserItem == null)
                {
                    itemSetting.Add(itemValue);
                }
                else
                {
                    itemSetting.Add(sideBrowserItem);
                }
            }

            item.ItemSettings = itemSetting;

            return item;
        }

        /// <summary>
        /// Returns the first setting with the given database type, or null when none has it.
        /// </summary>
        private SideBrowserItemSettings GetSideBrowserSetting(DatabaseTypes databaseType,
            List<SideBrowserItemSettings> newItemSettings)
        {
            foreach (var item in newItemSettings)
            {
                if (item.DatabaseType == databaseType)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Reads one profile from an XML file; any failure is reported and gives null.
        /// </summary>
        public SideBrowserProfileItem GetDefaultValue(string path)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SideBrowserProfileItem));

                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    SideBrowserProfileItem profileItem = (SideBrowserProfileItem)serializer.Deserialize(stream);
                    return profileItem;
                }
            }
            catch (System.Exception err)
            {
                ErrorManager.Report("SideBrowserSettingsManager::GetDefaultValues", err);
            }

            return null;
        }

        /// <summary>
        /// Writes the profile to name.xml in the custom folder, creating the folder if needed and
        /// overwriting an existing file. Failures are swallowed, so the in-memory list may hold a
        /// profile that was not saved.
        /// </summary>
        public void SaveItem(string name, SideBrowserProfileItem item)
        {
            string xmlPath = Path.Combine(PritezaSettings.UserDataPath, "CustomSideBrowserSettings");

            try
            {
                if (!Directory.Exists(xmlPath))
                {
                    Directory.CreateDirectory(xmlPath);
                }

                string path = Path.Combine(xmlPath, name + ".xml");

                XmlSerializer serializer = new XmlSerializer(typeof(SideBrowserProfileItem));

                using (TextWriter writer = new StreamWriter(path))
                {
                    serializer.Serialize(writer, item);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Returns the settings of the first profile with the ID, or null when no profile has it.
        /// </summary>
        internal List<SideBrowserItemSettings> GetSideBrowserSettings(string itemID)
        {
            foreach (var item in m_sideBrowserSettingsItems)
            {
                if (item.ID == itemID)
                    return item.ItemSettings;
            }

            return null;
        }

        /// <summary>
        /// Returns the first profile whose every setting is contained in the given list. Extra
        /// entries in the list do not prevent a match. The built-in profiles come first in the
        /// list, so one of them wins over a custom profile with the same settings.
        /// </summary>
        internal SideBrowserProfileItem GetAvailableProfileSettings(
            List<SideBrowserItemSettings> itemSettingsList)
        {
            foreach (SideBrowserProfileItem profile in m_sideBrowserSettingsItems)
            {
                bool match = true;
                foreach (var item in profile.ItemSettings)
                {
                    if (!itemSettingsList.Contains(item))
                    {
                        match = false;
                        break;
                    }
                }

                if (match)
                {
                    return profile;
                }
            }

            return null;
        }

        internal SideBrowserProfileItem GetProfileInfo(string itemID)
        {
            foreach (var item in m_sideBrowserSettingsItems)
            {
                if (item.ID == itemID)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// The custom profile is looked up first so that repeated saves reuse a single entry
        /// instead of adding a new one each time.
        /// </summary>
        internal SideBrowserProfileItem CreateNewProfileWithCurrentSetings(List<SideBrowserItemSettings> currentItemSettings)
        {
            SideBrowserProfileItem profileItem = null;
            foreach (var item in m_sideBrowserSettingsItems)
            {
                if (item.ID == CustomItemID)
                {
                    profileItem = item;
                    break;
                }
            }

            if (profileItem == null)
            {
                profileItem = new SideBrowserProfileItem();
                profileItem.ID = CustomItemID;
                profileItem.Name = FrameworkStrings.CUSTOM;
                m_sideBrowserSettingsItems.Add(profileItem);
            }

            // The profile keeps the caller's list itself, so later changes to that list show in
            // the profile until the next load.
            profileItem.ItemSettings = currentItemSettings;
            SaveItem(CustomItemID, profileItem);

            return profileItem;
        }
    }

    /// <summary>
    /// The ID is stored as an attribute and the name and settings as elements; the parameterless
    /// constructor is what XmlSerializer uses when reading.
    /// </summary>
    [XmlRoot("SideBrowserProfileItem")]
    public class SideBrowserProfileItem
    {
        public SideBrowserProfileItem()
        {
        }

        public SideBrowserProfileItem(string id)
        {
            this.ID = id;
        }

        [XmlAttribute("ID")] public string ID { get; set; }

        [XmlElement("Name")] public string Name { get; set; }


        [XmlElement("ItemSettings")] public List<SideBrowserItemSettings> ItemSettings { get; set; }

        /// <summary>
        /// The name is what a list or combo box shows for the profile.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
