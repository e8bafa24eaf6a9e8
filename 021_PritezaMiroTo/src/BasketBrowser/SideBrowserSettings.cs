/*
 * Holds one process-wide set of per-database side-browser entries, each with a shortcut text and
 * two visibility flags, and serves them to the UI. The dictionary comes either from a customer
 * default list read in the constructor or, lazily on first access, from the general default table;
 * the kitchen, tile, sanitary and bathroom tables are built only when a caller asks for them. A
 * flag records whether every shortcut still equals its language-derived default, and while it
 * does, a language change recomputes the shortcuts. The settings round-trip through a
 * semicolon-separated string property, and GetSettings resolves visibility against consultation
 * mode and lite mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Settings;

namespace Priteza.MiroTo.BasketBrowser
{
    /// <summary>
    /// SideBrowserSettings stores the shortcut key, and the visibility status for the individual
    /// Basket Controls
    /// </summary>
    public class SideBrowserSettings
    {
        /// <summary>
        /// Backing store for BrowserSettings; it stays null until the customer list is loaded or
        /// the getter fills it with the general defaults. Reads that could meet null go through
        /// BrowserSettings, except the language handler, which checks for null, and
        /// IsShortcutDefaultSetting, which is reached only after BrowserSettings has been touched.
        /// </summary>
        private Dictionary<DatabaseTypes, SideBrowserItemSettings> defaultSideBrowserSettings;
        /// <summary>
        /// True while every shortcut is known to equal its language default; the language handler
        /// refreshes shortcuts only in that state. Loading a customer list or reading a differing
        /// shortcut from the settings string clears it, and SetSideBrowserItemSettings recomputes
        /// it.
        /// </summary>
        private bool isSideBrowserShortcutDefault = true;
        /// <summary>
        /// Written by both accessors of SideBrowserItemsSettings; the getter rebuilds it on each
        /// read, so its stored value never flows back into the dictionary.
        /// </summary>
        private string sideBrowserItemsSettings = string.Empty; // Is here mainly for serialization

        /// <summary>
        /// This event is called when the settings have been changed
        /// </summary>
        public event EventHandler<EventArgs> SettingsChanged;

        /// <summary>
        /// Every caller gets the same dictionary, default-shortcut flag and SettingsChanged event.
        /// </summary>
        public static SideBrowserSettings Instance { get { return sideBrowserSettings; } }

        /// <summary>
        /// Created by the static initializer, so the constructor runs once per type load: it reads
        /// the customer defaults and subscribes to language changes.
        /// </summary>
        private static SideBrowserSettings sideBrowserSettings = new SideBrowserSettings();

        /// <summary>
        /// Creates the default <see cref="SideBrowserSettings"/>
        /// </summary>
        private SideBrowserSettings()
        {
            // Runs before BrowserSettings is ever read, so a customer list, if present, takes
            // precedence over the general default table; without one the field stays null and the
            // getter fills it later.
            ApplyCustomerDefaultSettings();
            // Lets default shortcuts follow the UI language, since each default shortcut is the
            // first letter of a localized string.
            UIManager.ChangeLanguageEvent += UIManager_ChangeLanguageEvent;
        }

        /// <summary>
        /// Recomputes every shortcut from the newly localized strings, but only when no shortcut
        /// has been customised; otherwise all current shortcuts are kept. Visibility flags are not
        /// touched.
        /// </summary>
        private void UIManager_ChangeLanguageEvent()
        {
            // A null dictionary needs no refresh, because the getter will build it later with the
            // language current at that time.
            if (!isSideBrowserShortcutDefault || defaultSideBrowserSettings == null)
                return;

            foreach (var browserSettingItem in defaultSideBrowserSettings)
            {
                // Example: if a type's localized shortcut string now starts with 'P', its entry
                // becomes "P"; types without a shortcut string get an empty text.
                browserSettingItem.Value.ShortCutText = CreateDefaultShortcutForDatabase(browserSettingItem.Key);
            }
        }

        /// <summary>
        /// This method applies the customer's default setting to the current <see cref="SideBrowserSettings"/>.
        /// </summary>
        public void ApplyCustomerDefaultSettings()
        {
            // With no customer default module nothing is loaded and the dictionary stays as it is.
            if (CustomerDefaultSettingsValue.Module != null)
            {
                List<Tuple<DatabaseTypes, bool, string>> sideBrowserSettingsListFromCustomerDefaultSettings = null;
                // The list starts as null and is passed by reference under the
                // "SideBrowserItemsSettings" key, so the module can hand back a customer list.
                CustomerDefaultSettingsValue.Module.ModifyValue("SideBrowserItemsSettings", ref sideBrowserSettingsListFromCustomerDefaultSettings);
                if (sideBrowserSettingsListFromCustomerDefaultSettings != null)
                {
                    // Replaces the whole dictionary, so types missing from the customer list
                    // vanish from BrowserSettings, and marks all shortcuts as customised.
                    LoadInstanceFromList(sideBrowserSettingsListFromCustomerDefaultSettings);
                }
            }
        }

        /// <summary>
        /// Invokes the <see cref="SettingsChanged"/>
        /// </summary>
        /// <param name="sender"></param>
        public void InvokeSettingChanged(object sender)
        {
            // Handlers get the caller's sender and EventArgs.Empty, and nothing is raised when no
            // handler is attached. The setters in this class do not raise the event, so code that
            // changes settings must call this method itself to notify listeners.
            if (SettingsChanged != null)
                SettingsChanged(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Gets or sets the <see cref="SideBrowserSettings"/> as serialized string. It's mainly required for serialization.
        /// </summary>
        public string SideBrowserItemsSettings
        {
            get
            {
                // Rebuilt from the dictionary on every read, so the result reflects the current
                // state; through BrowserSettings it also creates the general defaults if nothing
                // exists yet.
                sideBrowserItemsSettings = CreateSettingsString();
                return sideBrowserItemsSettings;
            }

            set
            {
                // The raw text is stored even when it is null or empty, but in that case the
                // dictionary is left untouched.
                sideBrowserItemsSettings = value;
                if (string.IsNullOrEmpty(value))
                    return;

                // Each ';'-separated piece describes one item; empty pieces, such as the one after
                // a trailing ';', are skipped below.
                string[] sideBrowserItemSettings = value.Split(';');
                foreach (var s in sideBrowserItemSettings)
                {
                    if (string.IsNullOrEmpty(s))
                        continue;
                    // Fields are separated by single spaces: type number, visibility in the main
                    // view, visibility in consultation mode, shortcut. An entry with fewer than
                    // four fields throws IndexOutOfRangeException, and extra fields are ignored.
                    var items = s.Split(' ');
                    // A non-numeric first field throws FormatException, and one too large for an
                    // int throws OverflowException, which aborts the rest of the string.
                    var databaseInt = Convert.ToInt32(items[0]);
                    // The cast accepts any integer, even one with no named member; such a value
                    // fails the ContainsKey test below and its entry is ignored.
                    var databaseType = (DatabaseTypes) databaseInt;
                    // Reading BrowserSettings here creates the default dictionary if needed, which
                    // is why the next lines can index the field directly. Entries for types not in
                    // the dictionary are dropped, for example types left out of a customer list.
                    if (BrowserSettings.ContainsKey(databaseType))
                    {
                        // Convert.ToBoolean accepts "True" or "False" in any letter case and
                        // throws FormatException for other text.
                        defaultSideBrowserSettings[databaseType].VisibleInPriteza = Convert.ToBoolean(items[1]);
                        defaultSideBrowserSettings[databaseType].VisibleInConsultationMode = Convert.ToBoolean(items[2]);
                        // The shortcut is stored exactly as read, without the first-letter
                        // reduction that CreateShortcut applies to defaults.
                        defaultSideBrowserSettings[databaseType].ShortCutText = items[3];

                        // One differing shortcut is enough to stop language-driven refreshes. A
                        // matching one leaves the flag as it was, so this setter can clear the
                        // flag but never set it back.
                        if (CreateDefaultShortcutForDatabase(databaseType) != items[3])
                        {
                            isSideBrowserShortcutDefault = false;
                        }
                    }
                }

                return;
            }
        }

        /// <summary>
        /// Creates a serialized string for the <see cref="SideBrowserSettings"/>
        /// </summary>
        /// <returns>The serialized string of the <see cref="SideBrowserSettings"/>.</returns>
        private string CreateSettingsString()
        {
            // Concatenates each item's ToString in dictionary order without adding a separator.
            // For the setter to read the result back, each item's text has to end in ';' and carry
            // the four space-separated fields the setter parses.
            string sideBrowserItemsSettings = string.Empty;
            // Going through BrowserSettings means an instance that never loaded anything
            // serializes the general defaults.
            foreach (var browserSetting in BrowserSettings)
            {
                sideBrowserItemsSettings += browserSetting.Value.ToString();
            }

            return sideBrowserItemsSettings;
        }

        /// <summary>
        /// Gets the visibility and the shortcut text of every side browser item, keyed by its <see cref="DatabaseTypes"/>.
        /// </summary>
        /// <returns>A collection containing <see cref="DatabaseTypes"/> as Key and the visibility and shortcut text as value</returns>
        public Dictionary<DatabaseTypes, Tuple<bool, string>> GetSettings()
        {
            // Built fresh on each call and filled with immutable tuples, so changes to the result
            // never reach the stored settings.
            var dict = new Dictionary<DatabaseTypes, Tuple<bool, string>>();
            foreach (var browserSetting in BrowserSettings)
            {
                // Outside lite mode the consultation-mode flag is used when
                // UIManager.ConsultationMode is set, otherwise the main-view flag.
                var isVisable = GetVisibility(browserSetting.Value);
                if (UIManager.IsLiteMode)
                {
                    // Lite mode replaces the stored flags with a fixed answer per type, so user
                    // visibility choices have no effect there; the mode is read on each call.
                    isVisable = GetForcedVisibilityForLiteMode(browserSetting.Value);
                }
                // The shortcut text is passed on unchanged in every mode.
                dict.Add(browserSetting.Key, new Tuple<bool, string>(isVisable, browserSetting.Value.ShortCutText));
            }
            return dict;
        }

        /// <summary>
        /// Returns true for the eighteen types listed below and false for every other type, for
        /// example ProjectMedia, TileSets, Kitchen or SymbolLibrary. The item's stored visibility
        /// flags are not consulted.
        /// </summary>
        private bool GetForcedVisibilityForLiteMode(SideBrowserItemSettings sideBrowserItemSettings)
        {
            DatabaseTypes type = sideBrowserItemSettings.DatabaseType;
            if (type == DatabaseTypes.Tiles
                || type == DatabaseTypes.Sanitary
                || type == DatabaseTypes.MaterialApplication
                || type == DatabaseTypes.Door_Window
                || type == DatabaseTypes.Walls_Rooms
                || type == DatabaseTypes.Lights
                || type == DatabaseTypes.Accessory
                || type == DatabaseTypes.AccessorySet
                || type == DatabaseTypes.Murals
                || type == DatabaseTypes.RoofsAndDormers
                || type == DatabaseTypes.Grouts
                || type == DatabaseTypes.Projects
                || type == DatabaseTypes.SanitarySet
                || type == DatabaseTypes.Armature
                || type == DatabaseTypes.ArmatureSet
                || type == DatabaseTypes.Light_Templates
                || type == DatabaseTypes.ShowerDrainGroups
                || type == DatabaseTypes.SanitaryLayout)
                return true;
                
            return false;
        }

        /// <summary>
        /// Gets a list containing the <see cref="SideBrowserItemSettings"/> which represents the instances settings
        /// </summary>
        /// <returns>A generic <see cref="List{T}"/> of <see cref="SideBrowserItemSettings"/></returns>
        public List<SideBrowserItemSettings> GetItemsSettings()
        {
            // The list is new, but its elements are the same SideBrowserItemSettings objects the
            // dictionary holds, so changing an element changes the settings.
            return this.BrowserSettings.Select(x => x.Value).ToList();
        }


        /// <summary>
        /// Provides additional logic to determine the visibility of the side browser points respecting the consultation mode.
        /// </summary>
        /// <param name="sideBrowserItemSettings">The settings item to be checked regarding existing consultation mode.</param>
        /// <returns>True if it is visible without consultation mode or if it is in consultation mode else false.</returns>
        private bool GetVisibility(SideBrowserItemSettings sideBrowserItemSettings)
        {
            // The item is looked up again by its DatabaseType instead of reading the passed
            // object, so the answer comes from the entry the dictionary holds for that type; a
            // type without an entry throws KeyNotFoundException.
            var visibilitySettings = BrowserSettings[sideBrowserItemSettings.DatabaseType];
            // ConsultationMode is read on each call, so switching modes takes effect on the next
            // GetSettings without rebuilding anything.
            if (!UIManager.ConsultationMode)
                return visibilitySettings.VisibleInPriteza;
            return visibilitySettings.VisibleInConsultationMode;
        }

        /// <summary>
        /// Gets the shortcut text that is currently set for the <see cref="DatabaseTypes"/> specified as
        /// databaseType
        /// </summary>
        /// <param name="databaseType"><see cref="DatabaseTypes"/> the shortcut should be loaded for</param>
        /// <returns>The text used to represent the shortcut key for the browser for <see cref="DatabaseTypes"/> <paramref name="databaseType"/></returns>
        public string GetShortcut(DatabaseTypes databaseType)
        {
            // Throws KeyNotFoundException when the type has no entry, which happens for types left
            // out of a loaded customer list.
            return BrowserSettings[databaseType].ShortCutText;
        }

        /// <summary>
        /// Set a new shortcut for the specified <see cref="DatabaseTypes"/>.
        /// </summary>
        /// <param name="databaseType"><see cref="DatabaseTypes"/> the shortcut should be set for</param>
        /// <param name="shortcut">the shortcut to be used for the browser for <see cref="DatabaseTypes"/> <paramref name="databaseType"/></param>
        public void SetShortcut(DatabaseTypes databaseType, string shortcut)
        {
            // Stores the text as given, without CreateShortcut's reduction. Unlike
            // SetSideBrowserItemSettings, it leaves the default-shortcut flag unchanged, so
            // language changes may later overwrite this shortcut.
            BrowserSettings[databaseType].ShortCutText = shortcut;
        }

        /// <summary>
        /// Sets the shortcut and the visibility settings for <see cref="DatabaseTypes"/> <paramref name="databaseType"/>
        /// </summary>
        /// <param name="databaseType"><see cref="DatabaseTypes"/> for which the settings should be set</param>
        /// <param name="shortCutText">The shortcut text to be used</param>
        /// <param name="visibleInMainView">Visibility outside the consultation mode</param>
        /// <param name="visibleInConsultationMode">Visibility in the consultation mode</param>
        public void SetSideBrowserItemSettings(DatabaseTypes databaseType, 
            string shortCutText, bool visibleInMainView, bool visibleInConsultationMode)
            {
            // All three writes target the same entry; a missing type throws on this first access
            // before anything is changed.
            BrowserSettings[databaseType].ShortCutText = shortCutText;
            // visibleInMainView goes to VisibleInPriteza, the flag GetVisibility reads outside
            // consultation mode.
            BrowserSettings[databaseType].VisibleInPriteza = visibleInMainView;
            BrowserSettings[databaseType].VisibleInConsultationMode = visibleInConsultationMode;

            // Recomputed over every entry, so setting a shortcut back to its default can re-enable
            // language-driven refreshes.
            isSideBrowserShortcutDefault = IsShortcutDefaultSetting();
        }

        /// <summary>
        /// Determines whether all <see cref="DatabaseTypes"/> use the default shortcut.
        /// </summary>
        /// <returns>True if all <see cref="DatabaseTypes"/> use the default shortcut, else false.</returns>
        private bool IsShortcutDefaultSetting()
        {
            // Iterates the field directly, so it must not be null; its only caller guarantees that
            // by going through BrowserSettings first.
            foreach (var currentSideBrowserSetting in this.defaultSideBrowserSettings)
            {
                // Compares against the shortcuts for the current language, so a type with no
                // default string matches only an empty shortcut.
                if (currentSideBrowserSetting.Value.ShortCutText != CreateDefaultShortcutForDatabase(currentSideBrowserSetting.Key))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the default <see cref="SideBrowserSettings"/>
        /// </summary>
        /// <returns>A collection containing <see cref="DatabaseTypes"/> as Key and the <see cref="SideBrowserItemSettings"/> as value </returns>
        public Dictionary<DatabaseTypes, SideBrowserItemSettings> CreateDefaultSideBrowserSettings()
        {
            // This is the general default table, used by BrowserSettings when no customer list was
            // loaded. The optional third argument fills CreateDefaultSideBrowserSetting's
            // consultationMode parameter and the fourth fills its visible parameter, and both are
            // true when omitted; for example, TileSets passes (true, false). Shortcuts are the
            // first letter of the localized string for the eleven types
            // CreateDefaultShortcutForDatabase knows, and empty for the rest. A repeated key would
            // make the initializer throw ArgumentException.
            var settings = new Dictionary<DatabaseTypes, SideBrowserItemSettings>()
            {
                {DatabaseTypes.Projects, CreateDefaultSideBrowserSetting(DatabaseTypes.Projects, CreateDefaultShortcutForDatabase(DatabaseTypes.Projects))},
                {DatabaseTypes.ProjectMedia, CreateDefaultSideBrowserSetting(DatabaseTypes.ProjectMedia, CreateDefaultShortcutForDatabase(DatabaseTypes.ProjectMedia))},
                {DatabaseTypes.Walls_Rooms, CreateDefaultSideBrowserSetting(DatabaseTypes.Walls_Rooms, CreateDefaultShortcutForDatabase(DatabaseTypes.Walls_Rooms), false)},
                {DatabaseTypes.Door_Window, CreateDefaultSideBrowserSetting(DatabaseTypes.Door_Window, CreateDefaultShortcutForDatabase(DatabaseTypes.Door_Window), false)},
                {DatabaseTypes.Murals, CreateDefaultSideBrowserSetting(DatabaseTypes.Murals, CreateDefaultShortcutForDatabase(DatabaseTypes.Murals), false)},
                {DatabaseTypes.RoofsAndDormers, CreateDefaultSideBrowserSetting(DatabaseTypes.RoofsAndDormers, CreateDefaultShortcutForDatabase(DatabaseTypes.RoofsAndDormers), false)},

                {DatabaseTypes.Tiles, CreateDefaultSideBrowserSetting(DatabaseTypes.Tiles, CreateDefaultShortcutForDatabase(DatabaseTypes.Tiles))},
                {DatabaseTypes.TileSets, CreateDefaultSideBrowserSetting(DatabaseTypes.TileSets, CreateDefaultShortcutForDatabase(DatabaseTypes.TileSets), true, false)},
                {DatabaseTypes.MaterialApplication, CreateDefaultSideBrowserSetting(DatabaseTypes.MaterialApplication, CreateDefaultShortcutForDatabase(DatabaseTypes.MaterialApplication))},
                {DatabaseTypes.Grouts, CreateDefaultSideBrowserSetting(DatabaseTypes.Grouts, CreateDefaultShortcutForDatabase(DatabaseTypes.Grouts))},
                {DatabaseTypes.EdgeGroups, CreateDefaultSideBrowserSetting(DatabaseTypes.EdgeGroups, CreateDefaultShortcutForDatabase(DatabaseTypes.EdgeGroups))},
                {DatabaseTypes.Boards, CreateDefaultSideBrowserSetting(DatabaseTypes.Boards, CreateDefaultShortcutForDatabase(DatabaseTypes.Boards), true, false)},
                {DatabaseTypes.Patterns, CreateDefaultSideBrowserSetting(DatabaseTypes.Patterns, CreateDefaultShortcutForDatabase(DatabaseTypes.Patterns))},
                {DatabaseTypes.WayOfLayingTiles, CreateDefaultSideBrowserSetting(DatabaseTypes.WayOfLayingTiles, CreateDefaultShortcutForDatabase(DatabaseTypes.WayOfLayingTiles))},
                {DatabaseTypes.TilingOptimization, CreateDefaultSideBrowserSetting(DatabaseTypes.TilingOptimization, CreateDefaultShortcutForDatabase(DatabaseTypes.TilingOptimization))},

                {DatabaseTypes.Kitchen, CreateDefaultSideBrowserSetting(DatabaseTypes.Kitchen, CreateDefaultShortcutForDatabase(DatabaseTypes.Kitchen), false)},
                {DatabaseTypes.KitchenObjectCatalog, CreateDefaultSideBrowserSetting(DatabaseTypes.KitchenObjectCatalog, CreateDefaultShortcutForDatabase(DatabaseTypes.KitchenObjectCatalog), false)},

                {DatabaseTypes.Sanitary, CreateDefaultSideBrowserSetting(DatabaseTypes.Sanitary, CreateDefaultShortcutForDatabase(DatabaseTypes.Sanitary), false)},
                {DatabaseTypes.SanitarySet, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitarySet, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitarySet))},
                {DatabaseTypes.Armature, CreateDefaultSideBrowserSetting(DatabaseTypes.Armature, CreateDefaultShortcutForDatabase(DatabaseTypes.Armature), false)},
                {DatabaseTypes.ArmatureSet, CreateDefaultSideBrowserSetting(DatabaseTypes.ArmatureSet, CreateDefaultShortcutForDatabase(DatabaseTypes.ArmatureSet))},
                {DatabaseTypes.Accessory, CreateDefaultSideBrowserSetting(DatabaseTypes.Accessory, CreateDefaultShortcutForDatabase(DatabaseTypes.Accessory), false)},
                {DatabaseTypes.AccessorySet, CreateDefaultSideBrowserSetting(DatabaseTypes.AccessorySet, CreateDefaultShortcutForDatabase(DatabaseTypes.AccessorySet))},
                {DatabaseTypes.SanitaryLayout, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitaryLayout, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitaryLayout), false)},
                {DatabaseTypes.SanitaryLayoutTemplates, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitaryLayoutTemplates, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitaryLayoutTemplates), false)},
                {DatabaseTypes.ObjectCatalog, CreateDefaultSideBrowserSetting(DatabaseTypes.ObjectCatalog, CreateDefaultShortcutForDatabase(DatabaseTypes.ObjectCatalog), false)},
                {DatabaseTypes.ShowerDrainGroups, CreateDefaultSideBrowserSetting(DatabaseTypes.ShowerDrainGroups, CreateDefaultShortcutForDatabase(DatabaseTypes.ShowerDrainGroups))},
                {DatabaseTypes.SymbolLibrary, CreateDefaultSideBrowserSetting(DatabaseTypes.SymbolLibrary, CreateDefaultShortcutForDatabase(DatabaseTypes.SymbolLibrary), false)},

                {DatabaseTypes.Lights, CreateDefaultSideBrowserSetting(DatabaseTypes.Lights, CreateDefaultShortcutForDatabase(DatabaseTypes.Lights), false)},
                {DatabaseTypes.Light_Templates, CreateDefaultSideBrowserSetting(DatabaseTypes.Light_Templates, CreateDefaultShortcutForDatabase(DatabaseTypes.Light_Templates), false)},

                {DatabaseTypes.ViewPoint, CreateDefaultSideBrowserSetting(DatabaseTypes.ViewPoint, CreateDefaultShortcutForDatabase(DatabaseTypes.ViewPoint), false)},
                {DatabaseTypes.Sky, CreateDefaultSideBrowserSetting(DatabaseTypes.Sky, CreateDefaultShortcutForDatabase(DatabaseTypes.Sky), false)},
                {DatabaseTypes.Qr_Basket, CreateDefaultSideBrowserSetting(DatabaseTypes.Qr_Basket, CreateDefaultShortcutForDatabase(DatabaseTypes.Qr_Basket), true, false)}
            };

            // Each call builds new item objects; BrowserSettings keeps the instance it gets from
            // here.
            return settings;
        }

        /// <summary>
        /// Creates the default <see cref="SideBrowserSettings"/> for the kitchen setup
        /// </summary>
        /// <returns>A collection containing <see cref="DatabaseTypes"/> as Key and the <see cref="SideBrowserItemSettings"/> as value </returns>
        public Dictionary<DatabaseTypes, SideBrowserItemSettings> CreateDefaultKitchenSideBrowserSettings()
        {
            // Holds the same 33 types as the general table but passes (false, false) or (true,
            // false) for many tile and sanitary entries. For example, Sanitary, Armature and
            // TilingOptimization get (false, false), while KitchenObjectCatalog and
            // Light_Templates keep both defaults.
            var settings = new Dictionary<DatabaseTypes, SideBrowserItemSettings>()
            {
                {DatabaseTypes.Projects, CreateDefaultSideBrowserSetting(DatabaseTypes.Projects, CreateDefaultShortcutForDatabase(DatabaseTypes.Projects))},
                {DatabaseTypes.ProjectMedia, CreateDefaultSideBrowserSetting(DatabaseTypes.ProjectMedia, CreateDefaultShortcutForDatabase(DatabaseTypes.ProjectMedia))},
                {DatabaseTypes.Walls_Rooms, CreateDefaultSideBrowserSetting(DatabaseTypes.Walls_Rooms, CreateDefaultShortcutForDatabase(DatabaseTypes.Walls_Rooms), false)},
                {DatabaseTypes.Door_Window, CreateDefaultSideBrowserSetting(DatabaseTypes.Door_Window, CreateDefaultShortcutForDatabase(DatabaseTypes.Door_Window), false)},
                {DatabaseTypes.Murals, CreateDefaultSideBrowserSetting(DatabaseTypes.Murals, CreateDefaultShortcutForDatabase(DatabaseTypes.Murals), false)},
                {DatabaseTypes.RoofsAndDormers, CreateDefaultSideBrowserSetting(DatabaseTypes.RoofsAndDormers, CreateDefaultShortcutForDatabase(DatabaseTypes.RoofsAndDormers), false)},

                {DatabaseTypes.Tiles, CreateDefaultSideBrowserSetting(DatabaseTypes.Tiles, CreateDefaultShortcutForDatabase(DatabaseTypes.Tiles))},
                {DatabaseTypes.TileSets, CreateDefaultSideBrowserSetting(DatabaseTypes.TileSets, CreateDefaultShortcutForDatabase(DatabaseTypes.TileSets), true, false)},
                {DatabaseTypes.MaterialApplication, CreateDefaultSideBrowserSetting(DatabaseTypes.MaterialApplication, CreateDefaultShortcutForDatabase(DatabaseTypes.MaterialApplication))},
                {DatabaseTypes.Grouts, CreateDefaultSideBrowserSetting(DatabaseTypes.Grouts, CreateDefaultShortcutForDatabase(DatabaseTypes.Grouts), true, false)},
                {DatabaseTypes.EdgeGroups, CreateDefaultSideBrowserSetting(DatabaseTypes.EdgeGroups, CreateDefaultShortcutForDatabase(DatabaseTypes.EdgeGroups), false, false)},
                {DatabaseTypes.Boards, CreateDefaultSideBrowserSetting(DatabaseTypes.Boards, CreateDefaultShortcutForDatabase(DatabaseTypes.Boards), true, false)},
                {DatabaseTypes.Patterns, CreateDefaultSideBrowserSetting(DatabaseTypes.Patterns, CreateDefaultShortcutForDatabase(DatabaseTypes.Patterns), true, false)},
                {DatabaseTypes.WayOfLayingTiles, CreateDefaultSideBrowserSetting(DatabaseTypes.WayOfLayingTiles, CreateDefaultShortcutForDatabase(DatabaseTypes.WayOfLayingTiles), true, false)},
                {DatabaseTypes.TilingOptimization, CreateDefaultSideBrowserSetting(DatabaseTypes.TilingOptimization, CreateDefaultShortcutForDatabase(DatabaseTypes.TilingOptimization), false, false)},

                {DatabaseTypes.Kitchen, CreateDefaultSideBrowserSetting(DatabaseTypes.Kitchen, CreateDefaultShortcutForDatabase(DatabaseTypes.Kitchen), false)},
                {DatabaseTypes.KitchenObjectCatalog, CreateDefaultSideBrowserSetting(DatabaseTypes.KitchenObjectCatalog, CreateDefaultShortcutForDatabase(DatabaseTypes.KitchenObjectCatalog))},

                {DatabaseTypes.Sanitary, CreateDefaultSideBrowserSetting(DatabaseTypes.Sanitary, CreateDefaultShortcutForDatabase(DatabaseTypes.Sanitary), false, false)},
                {DatabaseTypes.SanitarySet, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitarySet, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitarySet), true, false)},
                {DatabaseTypes.Armature, CreateDefaultSideBrowserSetting(DatabaseTypes.Armature, CreateDefaultShortcutForDatabase(DatabaseTypes.Armature), false, false)},
                {DatabaseTypes.ArmatureSet, CreateDefaultSideBrowserSetting(DatabaseTypes.ArmatureSet, CreateDefaultShortcutForDatabase(DatabaseTypes.ArmatureSet), true, false)},
                {DatabaseTypes.Accessory, CreateDefaultSideBrowserSetting(DatabaseTypes.Accessory, CreateDefaultShortcutForDatabase(DatabaseTypes.Accessory), false, false)},
                {DatabaseTypes.AccessorySet, CreateDefaultSideBrowserSetting(DatabaseTypes.AccessorySet, CreateDefaultShortcutForDatabase(DatabaseTypes.AccessorySet), true, false)},
                {DatabaseTypes.SanitaryLayout, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitaryLayout, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitaryLayout), true, false)},
                {DatabaseTypes.SanitaryLayoutTemplates, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitaryLayoutTemplates, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitaryLayoutTemplates), false, false)},
                {DatabaseTypes.ObjectCatalog, CreateDefaultSideBrowserSetting(DatabaseTypes.ObjectCatalog, CreateDefaultShortcutForDatabase(DatabaseTypes.ObjectCatalog), false, false)},
                {DatabaseTypes.ShowerDrainGroups, CreateDefaultSideBrowserSetting(DatabaseTypes.ShowerDrainGroups, CreateDefaultShortcutForDatabase(DatabaseTypes.ShowerDrainGroups), true, false)},
                {DatabaseTypes.SymbolLibrary, CreateDefaultSideBrowserSetting(DatabaseTypes.SymbolLibrary, CreateDefaultShortcutForDatabase(DatabaseTypes.SymbolLibrary), false)},

                {DatabaseTypes.Lights, CreateDefaultSideBrowserSetting(DatabaseTypes.Lights, CreateDefaultShortcutForDatabase(DatabaseTypes.Lights), false)},
                {DatabaseTypes.Light_Templates, CreateDefaultSideBrowserSetting(DatabaseTypes.Light_Templates, CreateDefaultShortcutForDatabase(DatabaseTypes.Light_Templates))},

                {DatabaseTypes.ViewPoint, CreateDefaultSideBrowserSetting(DatabaseTypes.ViewPoint, CreateDefaultShortcutForDatabase(DatabaseTypes.ViewPoint), false)},
                {DatabaseTypes.Sky, CreateDefaultSideBrowserSetting(DatabaseTypes.Sky, CreateDefaultShortcutForDatabase(DatabaseTypes.Sky), false)},
                {DatabaseTypes.Qr_Basket, CreateDefaultSideBrowserSetting(DatabaseTypes.Qr_Basket, CreateDefaultShortcutForDatabase(DatabaseTypes.Qr_Basket), true, false)}
            };

            return settings;
        }

        /// <summary>
        /// Creates the default <see cref="SideBrowserSettings"/> for the tile setup
        /// </summary>
        /// <returns>A collection containing <see cref="DatabaseTypes"/> as Key and the <see cref="SideBrowserItemSettings"/> as value </returns>
        public Dictionary<DatabaseTypes, SideBrowserItemSettings> CreateDefaultTileSideBrowserSettings()
        {
            // Compared with the general table it passes false for EdgeGroups and
            // TilingOptimization, (false, false) for Kitchen and (true, false) for
            // KitchenObjectCatalog. It keeps the defaults for Boards, SanitaryLayout,
            // SanitaryLayoutTemplates, Light_Templates and Qr_Basket.
            var settings = new Dictionary<DatabaseTypes, SideBrowserItemSettings>()
            {
                {DatabaseTypes.Projects, CreateDefaultSideBrowserSetting(DatabaseTypes.Projects, CreateDefaultShortcutForDatabase(DatabaseTypes.Projects))},
                {DatabaseTypes.ProjectMedia, CreateDefaultSideBrowserSetting(DatabaseTypes.ProjectMedia, CreateDefaultShortcutForDatabase(DatabaseTypes.ProjectMedia))},
                {DatabaseTypes.Walls_Rooms, CreateDefaultSideBrowserSetting(DatabaseTypes.Walls_Rooms, CreateDefaultShortcutForDatabase(DatabaseTypes.Walls_Rooms), false)},
                {DatabaseTypes.Door_Window, CreateDefaultSideBrowserSetting(DatabaseTypes.Door_Window, CreateDefaultShortcutForDatabase(DatabaseTypes.Door_Window), false)},
                {DatabaseTypes.Murals, CreateDefaultSideBrowserSetting(DatabaseTypes.Murals, CreateDefaultShortcutForDatabase(DatabaseTypes.Murals), false)},
                {DatabaseTypes.RoofsAndDormers, CreateDefaultSideBrowserSetting(DatabaseTypes.RoofsAndDormers, CreateDefaultShortcutForDatabase(DatabaseTypes.RoofsAndDormers), false)},

                {DatabaseTypes.Tiles, CreateDefaultSideBrowserSetting(DatabaseTypes.Tiles, CreateDefaultShortcutForDatabase(DatabaseTypes.Tiles))},
                {DatabaseTypes.TileSets, CreateDefaultSideBrowserSetting(DatabaseTypes.TileSets, CreateDefaultShortcutForDatabase(DatabaseTypes.TileSets), true, false)},
                {DatabaseTypes.MaterialApplication, CreateDefaultSideBrowserSetting(DatabaseTypes.MaterialApplication, CreateDefaultShortcutForDatabase(DatabaseTypes.MaterialApplication))},
                {DatabaseTypes.Grouts, CreateDefaultSideBrowserSetting(DatabaseTypes.Grouts, CreateDefaultShortcutForDatabase(DatabaseTypes.Grouts))},
                {DatabaseTypes.EdgeGroups, CreateDefaultSideBrowserSetting(DatabaseTypes.EdgeGroups, CreateDefaultShortcutForDatabase(DatabaseTypes.EdgeGroups), false)},
                {DatabaseTypes.Boards, CreateDefaultSideBrowserSetting(DatabaseTypes.Boards, CreateDefaultShortcutForDatabase(DatabaseTypes.Boards))},
                {DatabaseTypes.Patterns, CreateDefaultSideBrowserSetting(DatabaseTypes.Patterns, CreateDefaultShortcutForDatabase(DatabaseTypes.Patterns))},
                {DatabaseTypes.WayOfLayingTiles, CreateDefaultSideBrowserSetting(DatabaseTypes.WayOfLayingTiles, CreateDefaultShortcutForDatabase(DatabaseTypes.WayOfLayingTiles))},
                {DatabaseTypes.TilingOptimization, CreateDefaultSideBrowserSetting(DatabaseTypes.TilingOptimization, CreateDefaultShortcutForDatabase(DatabaseTypes.TilingOptimization), false)},

                {DatabaseTypes.Kitchen, CreateDefaultSideBrowserSetting(DatabaseTypes.Kitchen, CreateDefaultShortcutForDatabase(DatabaseTypes.Kitchen), false, false)},
                {DatabaseTypes.KitchenObjectCatalog, CreateDefaultSideBrowserSetting(DatabaseTypes.KitchenObjectCatalog, CreateDefaultShortcutForDatabase(DatabaseTypes.KitchenObjectCatalog), true, false)},

                {DatabaseTypes.Sanitary, CreateDefaultSideBrowserSetting(DatabaseTypes.Sanitary, CreateDefaultShortcutForDatabase(DatabaseTypes.Sanitary), false)},
                {DatabaseTypes.SanitarySet, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitarySet, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitarySet))},
                {DatabaseTypes.Armature, CreateDefaultSideBrowserSetting(DatabaseTypes.Armature, CreateDefaultShortcutForDatabase(DatabaseTypes.Armature), false)},
                {DatabaseTypes.ArmatureSet, CreateDefaultSideBrowserSetting(DatabaseTypes.ArmatureSet, CreateDefaultShortcutForDatabase(DatabaseTypes.ArmatureSet))},
                {DatabaseTypes.Accessory, CreateDefaultSideBrowserSetting(DatabaseTypes.Accessory, CreateDefaultShortcutForDatabase(DatabaseTypes.Accessory), false)},
                {DatabaseTypes.AccessorySet, CreateDefaultSideBrowserSetting(DatabaseTypes.AccessorySet, CreateDefaultShortcutForDatabase(DatabaseTypes.AccessorySet))},
                {DatabaseTypes.SanitaryLayout, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitaryLayout, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitaryLayout))},
                {DatabaseTypes.SanitaryLayoutTemplates, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitaryLayoutTemplates, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitaryLayoutTemplates))},
                {DatabaseTypes.ObjectCatalog, CreateDefaultSideBrowserSetting(DatabaseTypes.ObjectCatalog, CreateDefaultShortcutForDatabase(DatabaseTypes.ObjectCatalog), false)},
                {DatabaseTypes.ShowerDrainGroups, CreateDefaultSideBrowserSetting(DatabaseTypes.ShowerDrainGroups, CreateDefaultShortcutForDatabase(DatabaseTypes.ShowerDrainGroups))},
                {DatabaseTypes.SymbolLibrary, CreateDefaultSideBrowserSetting(DatabaseTypes.SymbolLibrary, CreateDefaultShortcutForDatabase(DatabaseTypes.SymbolLibrary), false)},

                {DatabaseTypes.Lights, CreateDefaultSideBrowserSetting(DatabaseTypes.Lights, CreateDefaultShortcutForDatabase(DatabaseTypes.Lights), false)},
                {DatabaseTypes.Light_Templates, CreateDefaultSideBrowserSetting(DatabaseTypes.Light_Templates, CreateDefaultShortcutForDatabase(DatabaseTypes.Light_Templates))},

                {DatabaseTypes.ViewPoint, CreateDefaultSideBrowserSetting(DatabaseTypes.ViewPoint, CreateDefaultShortcutForDatabase(DatabaseTypes.ViewPoint), false)},
                {DatabaseTypes.Sky, CreateDefaultSideBrowserSetting(DatabaseTypes.Sky, CreateDefaultShortcutForDatabase(DatabaseTypes.Sky), false)},
                {DatabaseTypes.Qr_Basket, CreateDefaultSideBrowserSetting(DatabaseTypes.Qr_Basket, CreateDefaultShortcutForDatabase(DatabaseTypes.Qr_Basket))}
            };

            return settings;
        }

        /// <summary>
        /// Creates the default <see cref="SideBrowserSettings"/> for the sanitary setup
        /// </summary>
        /// <returns>A collection containing <see cref="DatabaseTypes"/> as Key and the <see cref="SideBrowserItemSettings"/> as value </returns>
        public Dictionary<DatabaseTypes, SideBrowserItemSettings> CreateDefaultSaniSideBrowserSettings()
        {
            // Matches the tile table except that Boards, Patterns, WayOfLayingTiles and
            // ShowerDrainGroups get (true, false) and TilingOptimization gets (false, false).
            var settings = new Dictionary<DatabaseTypes, SideBrowserItemSettings>()
            {
                {DatabaseTypes.Projects, CreateDefaultSideBrowserSetting(DatabaseTypes.Projects, CreateDefaultShortcutForDatabase(DatabaseTypes.Projects))},
                {DatabaseTypes.ProjectMedia, CreateDefaultSideBrowserSetting(DatabaseTypes.ProjectMedia, CreateDefaultShortcutForDatabase(DatabaseTypes.ProjectMedia))},
                {DatabaseTypes.Walls_Rooms, CreateDefaultSideBrowserSetting(DatabaseTypes.Walls_Rooms, CreateDefaultShortcutForDatabase(DatabaseTypes.Walls_Rooms), false)},
                {DatabaseTypes.Door_Window, CreateDefaultSideBrowserSetting(DatabaseTypes.Door_Window, CreateDefaultShortcutForDatabase(DatabaseTypes.Door_Window), false)},
                {DatabaseTypes.Murals, CreateDefaultSideBrowserSetting(DatabaseTypes.Murals, CreateDefaultShortcutForDatabase(DatabaseTypes.Murals), false)},
                {DatabaseTypes.RoofsAndDormers, CreateDefaultSideBrowserSetting(DatabaseTypes.RoofsAndDormers, CreateDefaultShortcutForDatabase(DatabaseTypes.RoofsAndDormers), false)},

                {DatabaseTypes.Tiles, CreateDefaultSideBrowserSetting(DatabaseTypes.Tiles, CreateDefaultShortcutForDatabase(DatabaseTypes.Tiles))},
                {DatabaseTypes.TileSets, CreateDefaultSideBrowserSetting(DatabaseTypes.TileSets, CreateDefaultShortcutForDatabase(DatabaseTypes.TileSets), true, false)},
                {DatabaseTypes.MaterialApplication, CreateDefaultSideBrowserSetting(DatabaseTypes.MaterialApplication, CreateDefaultShortcutForDatabase(DatabaseTypes.MaterialApplication))},
                {DatabaseTypes.Grouts, CreateDefaultSideBrowserSetting(DatabaseTypes.Grouts, CreateDefaultShortcutForDatabase(DatabaseTypes.Grouts))},
                {DatabaseTypes.EdgeGroups, CreateDefaultSideBrowserSetting(DatabaseTypes.EdgeGroups, CreateDefaultShortcutForDatabase(DatabaseTypes.EdgeGroups), false)},
                {DatabaseTypes.Boards, CreateDefaultSideBrowserSetting(DatabaseTypes.Boards, CreateDefaultShortcutForDatabase(DatabaseTypes.Boards), true, false)},
                {DatabaseTypes.Patterns, CreateDefaultSideBrowserSetting(DatabaseTypes.Patterns, CreateDefaultShortcutForDatabase(DatabaseTypes.Patterns), true, false)},
                {DatabaseTypes.WayOfLayingTiles, CreateDefaultSideBrowserSetting(DatabaseTypes.WayOfLayingTiles, CreateDefaultShortcutForDatabase(DatabaseTypes.WayOfLayingTiles), true, false)},
                {DatabaseTypes.TilingOptimization, CreateDefaultSideBrowserSetting(DatabaseTypes.TilingOptimization, CreateDefaultShortcutForDatabase(DatabaseTypes.TilingOptimization), false, false)},

                {DatabaseTypes.Kitchen, CreateDefaultSideBrowserSetting(DatabaseTypes.Kitchen, CreateDefaultShortcutForDatabase(DatabaseTypes.Kitchen), false, false)},
                {DatabaseTypes.KitchenObjectCatalog, CreateDefaultSideBrowserSetting(DatabaseTypes.KitchenObjectCatalog, CreateDefaultShortcutForDatabase(DatabaseTypes.KitchenObjectCatalog), true, false)},

                {DatabaseTypes.Sanitary, CreateDefaultSideBrowserSetting(DatabaseTypes.Sanitary, CreateDefaultShortcutForDatabase(DatabaseTypes.Sanitary), false)},
                {DatabaseTypes.SanitarySet, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitarySet, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitarySet))},
                {DatabaseTypes.Armature, CreateDefaultSideBrowserSetting(DatabaseTypes.Armature, CreateDefaultShortcutForDatabase(DatabaseTypes.Armature), false)},
                {DatabaseTypes.ArmatureSet, CreateDefaultSideBrowserSetting(DatabaseTypes.ArmatureSet, CreateDefaultShortcutForDatabase(DatabaseTypes.ArmatureSet))},
                {DatabaseTypes.Accessory, CreateDefaultSideBrowserSetting(DatabaseTypes.Accessory, CreateDefaultShortcutForDatabase(DatabaseTypes.Accessory), false)},
                {DatabaseTypes.AccessorySet, CreateDefaultSideBrowserSetting(DatabaseTypes.AccessorySet, CreateDefaultShortcutForDatabase(DatabaseTypes.AccessorySet))},
                {DatabaseTypes.SanitaryLayout, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitaryLayout, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitaryLayout))},
                {DatabaseTypes.SanitaryLayoutTemplates, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitaryLayoutTemplates, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitaryLayoutTemplates))},
                {DatabaseTypes.ObjectCatalog, CreateDefaultSideBrowserSetting(DatabaseTypes.ObjectCatalog, CreateDefaultShortcutForDatabase(DatabaseTypes.ObjectCatalog), false)},
                {DatabaseTypes.ShowerDrainGroups, CreateDefaultSideBrowserSetting(DatabaseTypes.ShowerDrainGroups, CreateDefaultShortcutForDatabase(DatabaseTypes.ShowerDrainGroups), true, false)},
                {DatabaseTypes.SymbolLibrary, CreateDefaultSideBrowserSetting(DatabaseTypes.SymbolLibrary, CreateDefaultShortcutForDatabase(DatabaseTypes.SymbolLibrary), false)},

                {DatabaseTypes.Lights, CreateDefaultSideBrowserSetting(DatabaseTypes.Lights, CreateDefaultShortcutForDatabase(DatabaseTypes.Lights), false)},
                {DatabaseTypes.Light_Templates, CreateDefaultSideBrowserSetting(DatabaseTypes.Light_Templates, CreateDefaultShortcutForDatabase(DatabaseTypes.Light_Templates))},

                {DatabaseTypes.ViewPoint, CreateDefaultSideBrowserSetting(DatabaseTypes.ViewPoint, CreateDefaultShortcutForDatabase(DatabaseTypes.ViewPoint), false)},
                {DatabaseTypes.Sky, CreateDefaultSideBrowserSetting(DatabaseTypes.Sky, CreateDefaultShortcutForDatabase(DatabaseTypes.Sky), false)},
                {DatabaseTypes.Qr_Basket, CreateDefaultSideBrowserSetting(DatabaseTypes.Qr_Basket, CreateDefaultShortcutForDatabase(DatabaseTypes.Qr_Basket))}
            };

            return settings;
        }

        /// <summary>
        /// Creates the default <see cref="SideBrowserSettings"/> for the bathroom setup
        /// </summary>
        /// <returns>A collection containing <see cref="DatabaseTypes"/> as Key and the <see cref="SideBrowserItemSettings"/> as value </returns>
        public Dictionary<DatabaseTypes, SideBrowserItemSettings> CreateDefaultBathroomSideBrowserSettings()
        {
            // Entry for entry it has the same types and arguments as the tile table, so a change
            // meant for both has to be made in both methods.
            var settings = new Dictionary<DatabaseTypes, SideBrowserItemSettings>()
            {
                {DatabaseTypes.Projects, CreateDefaultSideBrowserSetting(DatabaseTypes.Projects, CreateDefaultShortcutForDatabase(DatabaseTypes.Projects))},
                {DatabaseTypes.ProjectMedia, CreateDefaultSideBrowserSetting(DatabaseTypes.ProjectMedia, CreateDefaultShortcutForDatabase(DatabaseTypes.ProjectMedia))},
                {DatabaseTypes.Walls_Rooms, CreateDefaultSideBrowserSetting(DatabaseTypes.Walls_Rooms, CreateDefaultShortcutForDatabase(DatabaseTypes.Walls_Rooms), false)},
                {DatabaseTypes.Door_Window, CreateDefaultSideBrowserSetting(DatabaseTypes.Door_Window, CreateDefaultShortcutForDatabase(DatabaseTypes.Door_Window), false)},
                {DatabaseTypes.Murals, CreateDefaultSideBrowserSetting(DatabaseTypes.Murals, CreateDefaultShortcutForDatabase(DatabaseTypes.Murals), false)},
                {DatabaseTypes.RoofsAndDormers, CreateDefaultSideBrowserSetting(DatabaseTypes.RoofsAndDormers, CreateDefaultShortcutForDatabase(DatabaseTypes.RoofsAndDormers), false)},

                {DatabaseTypes.Tiles, CreateDefaultSideBrowserSetting(DatabaseTypes.Tiles, CreateDefaultShortcutForDatabase(DatabaseTypes.Tiles))},
                {DatabaseTypes.TileSets, CreateDefaultSideBrowserSetting(DatabaseTypes.TileSets, CreateDefaultShortcutForDatabase(DatabaseTypes.TileSets), true, false)},
                {DatabaseTypes.MaterialApplication, CreateDefaultSideBrowserSetting(DatabaseTypes.MaterialApplication, CreateDefaultShortcutForDatabase(DatabaseTypes.MaterialApplication))},
                {DatabaseTypes.Grouts, CreateDefaultSideBrowserSetting(DatabaseTypes.Grouts, CreateDefaultShortcutForDatabase(DatabaseTypes.Grouts))},
                {DatabaseTypes.EdgeGroups, CreateDefaultSideBrowserSetting(DatabaseTypes.EdgeGroups, CreateDefaultShortcutForDatabase(DatabaseTypes.EdgeGroups), false)},
                {DatabaseTypes.Boards, CreateDefaultSideBrowserSetting(DatabaseTypes.Boards, CreateDefaultShortcutForDatabase(DatabaseTypes.Boards))},
                {DatabaseTypes.Patterns, CreateDefaultSideBrowserSetting(DatabaseTypes.Patterns, CreateDefaultShortcutForDatabase(DatabaseTypes.Patterns))},
                {DatabaseTypes.WayOfLayingTiles, CreateDefaultSideBrowserSetting(DatabaseTypes.WayOfLayingTiles, CreateDefaultShortcutForDatabase(DatabaseTypes.WayOfLayingTiles))},
                {DatabaseTypes.TilingOptimization, CreateDefaultSideBrowserSetting(DatabaseTypes.TilingOptimization, CreateDefaultShortcutForDatabase(DatabaseTypes.TilingOptimization), false)},

                {DatabaseTypes.Kitchen, CreateDefaultSideBrowserSetting(DatabaseTypes.Kitchen, CreateDefaultShortcutForDatabase(DatabaseTypes.Kitchen), false, false)},
                {DatabaseTypes.KitchenObjectCatalog, CreateDefaultSideBrowserSetting(DatabaseTypes.KitchenObjectCatalog, CreateDefaultShortcutForDatabase(DatabaseTypes.KitchenObjectCatalog), true, false)},

                {DatabaseTypes.Sanitary, CreateDefaultSideBrowserSetting(DatabaseTypes.Sanitary, CreateDefaultShortcutForDatabase(DatabaseTypes.Sanitary), false)},
                {DatabaseTypes.SanitarySet, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitarySet, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitarySet))},
                {DatabaseTypes.Armature, CreateDefaultSideBrowserSetting(DatabaseTypes.Armature, CreateDefaultShortcutForDatabase(DatabaseTypes.Armature), false)},
                {DatabaseTypes.ArmatureSet, CreateDefaultSideBrowserSetting(DatabaseTypes.ArmatureSet, CreateDefaultShortcutForDatabase(DatabaseTypes.ArmatureSet))},
                {DatabaseTypes.Accessory, CreateDefaultSideBrowserSetting(DatabaseTypes.Accessory, CreateDefaultShortcutForDatabase(DatabaseTypes.Accessory), false)},
                {DatabaseTypes.AccessorySet, CreateDefaultSideBrowserSetting(DatabaseTypes.AccessorySet, CreateDefaultShortcutForDatabase(DatabaseTypes.AccessorySet))},
                {DatabaseTypes.SanitaryLayout, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitaryLayout, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitaryLayout))},
                {DatabaseTypes.SanitaryLayoutTemplates, CreateDefaultSideBrowserSetting(DatabaseTypes.SanitaryLayoutTemplates, CreateDefaultShortcutForDatabase(DatabaseTypes.SanitaryLayoutTemplates))},
                {DatabaseTypes.ObjectCatalog, CreateDefaultSideBrowserSetting(DatabaseTypes.ObjectCatalog, CreateDefaultShortcutForDatabase(DatabaseTypes.ObjectCatalog), false)},
                {DatabaseTypes.ShowerDrainGroups, CreateDefaultSideBrowserSetting(DatabaseTypes.ShowerDrainGroups, CreateDefaultShortcutForDatabase(DatabaseTypes.ShowerDrainGroups))},
                {DatabaseTypes.SymbolLibrary, CreateDefaultSideBrowserSetting(DatabaseTypes.SymbolLibrary, CreateDefaultShortcutForDatabase(DatabaseTypes.SymbolLibrary), false)},

                {DatabaseTypes.Lights, CreateDefaultSideBrowserSetting(DatabaseTypes.Lights, CreateDefaultShortcutForDatabase(DatabaseTypes.Lights), false)},
                {DatabaseTypes.Light_Templates, CreateDefaultSideBrowserSetting(DatabaseTypes.Light_Templates, CreateDefaultShortcutForDatabase(DatabaseTypes.Light_Templates))},

                {DatabaseTypes.ViewPoint, CreateDefaultSideBrowserSetting(DatabaseTypes.ViewPoint, CreateDefaultShortcutForDatabase(DatabaseTypes.ViewPoint), false)},
                {DatabaseTypes.Sky, CreateDefaultSideBrowserSetting(DatabaseTypes.Sky, CreateDefaultShortcutForDatabase(DatabaseTypes.Sky), false)},
                {DatabaseTypes.Qr_Basket, CreateDefaultSideBrowserSetting(DatabaseTypes.Qr_Basket, CreateDefaultShortcutForDatabase(DatabaseTypes.Qr_Basket))}
            };

            return settings;
        }

        /// <summary>
        /// Creates a shortcut for a given database in order to initialize the <see cref="SideBrowserSettings"/> object.
        /// </summary>
        /// <param name="databaseType">For this type, the shortcut key is determined.</param>
        /// <returns>The shortcut key for the specified <see cref="DatabaseTypes"/></returns>
        private string CreateDefaultShortcutForDatabase(DatabaseTypes databaseType)
        {
            // Only eleven types have a shortcut string; every other type, including ProjectMedia,
            // Sanitary and Lights, falls to the default case. Each string is localized, so the
            // result depends on the current language and is reduced to its first character by
            // CreateShortcut.
            switch (databaseType)
            {
                case DatabaseTypes.Projects:
                    return CreateShortcut(FrameworkStrings.SHORTCUT_BROWSER_PROJECTS);
                case DatabaseTypes.Walls_Rooms:
                    return CreateShortcut(FrameworkStrings.SHORTCUT_BROWSER_WALLS_ROOMS);                
                case DatabaseTypes.Door_Window:
                    return CreateShortcut(FrameworkStrings.SHORTCUT_BROWSER_DOOR_WIN);                
                case DatabaseTypes.Murals:
                    return CreateShortcut(FrameworkStrings.SHORTCUT_BROWSER_MURALS);                
                case DatabaseTypes.Tiles:
                    return CreateShortcut(FrameworkStrings.SHORTCUT_BROWSER_TILES);
                case DatabaseTypes.SanitarySet:
                    return CreateShortcut(FrameworkStrings.SHORTCUT_BROWSER_SANITARYSET);
                case DatabaseTypes.ArmatureSet:
                    return CreateShortcut(FrameworkStrings.SHORTCUT_BROWSER_ARMATURESET);
                case DatabaseTypes.AccessorySet:
                    return CreateShortcut(FrameworkStrings.SHORTCUT_BROWSER_ACCESSORYSET);
                case DatabaseTypes.Light_Templates:
                    return CreateShortcut(FrameworkStrings.SHORTCUT_BROWSER_LIGHT_TEMPLATES);
                case DatabaseTypes.EdgeGroups:
                    return CreateShortcut(FrameworkStrings.SHORTCUT_BROWSER_EDGES);
                case DatabaseTypes.ShowerDrainGroups:
                    return CreateShortcut(FrameworkStrings.SHORTCUT_BROWSER_SHOWER_DRAIN_GROUPS);
                default:
                    // An empty default means GetShortcut returns an empty text for that type until
                    // a shortcut is set.
                    return string.Empty;

            }
        }

        /// <summary>
        /// Loads  the data from a list to the instance in order to initialize the <see cref="SideBrowserSettings"/> object.
        /// </summary>
        /// <param name="sideBrowserSettings">A <see cref="List{T}"/> where the first parameter represents the <see cref="DatabaseTypes"/>, the visibility <see cref="bool"/> and the tuple as shortcut <see cref="string"/></param>
        private void LoadInstanceFromList(List<Tuple<DatabaseTypes, bool, string>> sideBrowserSettings)
        {
            // Starts from an empty dictionary rather than from the defaults, so only the listed
            // types exist afterwards.
            defaultSideBrowserSettings = new Dictionary<DatabaseTypes, SideBrowserItemSettings>();
            foreach (var sideBrowserSetting in sideBrowserSettings)
            {
                // Item2 lands in the consultationMode parameter and visible keeps its default of
                // true. Item3 passes through CreateShortcut, so "Tiles" is stored as "T" and
                // "tiles" as "". A type listed twice makes Add throw ArgumentException.
                defaultSideBrowserSettings.Add(sideBrowserSetting.Item1, CreateDefaultSideBrowserSetting(sideBrowserSetting.Item1, sideBrowserSetting.Item3, sideBrowserSetting.Item2));
            }

            // Customer shortcuts count as customised even when they equal the defaults, so
            // language changes leave them alone until SetSideBrowserItemSettings recomputes the
            // flag.
            isSideBrowserShortcutDefault = false; 
        }

        /// <summary>
        /// Gets a <see cref="Dictionary{TKey,TValue}"/> with the key being the <see cref="DatabaseTypes"/> and the value being the <see cref="SideBrowserItemSettings"/>.
        /// </summary>
        public Dictionary<DatabaseTypes, SideBrowserItemSettings> BrowserSettings
        {
            get
            {
                // On first read after a constructor that found no customer list, this installs the
                // general table, not the kitchen, tile, sanitary or bathroom variant.
                if (defaultSideBrowserSettings == null)
                    defaultSideBrowserSettings = CreateDefaultSideBrowserSettings();
                // Returns the live dictionary, so callers that change it or its items change the
                // settings directly.
                return defaultSideBrowserSettings;
            }

        }

        /// <summary>
        /// Creates the default <see cref="SideBrowserItemSettings"/> for the given <see cref="DatabaseTypes"/>
        /// </summary>
        /// <param name="databaseType">The database type for which the <see cref="SideBrowserItemSettings"/> should be created.</param>
        /// <param name="item">The shortcut key for the <see cref="DatabaseTypes"/> <paramref name="databaseType"/></param>
        /// <returns>An instance of <see cref="SideBrowserItemSettings"/></returns>
        private SideBrowserItemSettings CreateDefaultSideBrowserSetting(DatabaseTypes databaseType, string item, bool consultationMode = true, bool visible = true)
        {
            // Reduces the text to its first character, or to "" unless that character is A-Z or
            // 0-9. Default shortcuts arrive already reduced, and reducing a single valid character
            // again leaves it unchanged.
            item = CreateShortcut(item);

            // The constructor receives visible before consultationMode, the reverse of this
            // method's parameter order; for example, the arguments (type, text, true, false)
            // become (type, false, true, text).
            return new SideBrowserItemSettings(databaseType,  visible, consultationMode, item);
        }

        /// <summary>
        /// Creates a shortcut for the <see cref="DatabaseTypes"/>.
        /// </summary>
        /// <param name="shortcut"></param>
        /// <returns>The first character if it is an upper case letter from A to Z or a digit, else an empty string.
        /// For example "Wand/Raum" would be returned "W"</returns>
        private string CreateShortcut(string shortcut)

        {
            // Null and "" come back unchanged because the checks below are skipped for them.
            string result = shortcut;
            if (!String.IsNullOrEmpty(shortcut))
            {
                if (shortcut.Length > 1)
                {
                    // For example, "Tiles" becomes "T", and a one-character input is kept as it is
                    // before the check below.
                    result = shortcut.Substring(0, 1);
                }

                char first = shortcut[0];
                // Only ASCII capitals and digits pass, so "tiles" or "äb" give "", and so does a
                // one-character "x".
                if ((first < 'A' || first > 'Z') && (first < '0' || first > '9'))
                {
                    result = string.Empty;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the translation for the <see cref="DatabaseTypes"/> <paramref name="databaseType"/>
        /// </summary>
        /// <param name="databaseType"></param>
        /// <returns></returns>
        internal string GetItemName(DatabaseTypes databaseType)
        {
            // A chain of checks maps each type to its localized display name, and the first match
            // returns. Strings are read at call time, so the result follows the current language.
            if (databaseType == DatabaseTypes.Sanitary)
            {
                return FrameworkStrings.SANITARY;
            }
            if (databaseType == DatabaseTypes.SanitarySet)
            {
                return FrameworkStrings.SANITARY_SETS;
            }
            if (databaseType == DatabaseTypes.Tiles)
            {
                return FrameworkStrings.TILES;
            }

            if (databaseType == DatabaseTypes.MaterialApplication)
            {
                return FrameworkStrings.MATERIALS;
            }

            if (databaseType == DatabaseTypes.ObjectCatalog)
            {
                return FrameworkStrings.OBJECT_LIBRARY;
            }

            if (databaseType == DatabaseTypes.Door_Window)
            {
                return FrameworkStrings.DOORS_WINDOWS;
            }

            if (databaseType == DatabaseTypes.Boards)
            {
                return FrameworkStrings.BOARDS;
            }

            if (databaseType == DatabaseTypes.Patterns)
            {

                return FrameworkStrings.PATTERNS;
            }

            if (databaseType == DatabaseTypes.WayOfLayingTiles)
            {
                return FrameworkStrings.WAYOFLAYINGTILES;
            }

            if (databaseType == DatabaseTypes.TileSets)
            {
                return FrameworkStrings.TILESETS;
            }

            if (databaseType == DatabaseTypes.Walls_Rooms)
            {
                return FrameworkStrings.WALLS_ROOMS;
            }

            if (databaseType == DatabaseTypes.Lights)
            {
                return FrameworkStrings.Lights;
            }

            if (databaseType == DatabaseTypes.Light_Templates)
            {
                return FrameworkStrings.LIGHT_TEMPLATES;
            }

            if (databaseType == DatabaseTypes.Armature)
            {
                return FrameworkStrings.ARMATURE;
            }

            if (databaseType == DatabaseTypes.ArmatureSet)
            {
                return FrameworkStrings.ARMATURE_SETS;
            }
           
            if (databaseType == DatabaseTypes.Accessory)
            {
                return FrameworkStrings.ACCESSORY;
            }

            if (databaseType == DatabaseTypes.AccessorySet)
            {
                return FrameworkStrings.ACCESSORY_SETS;
            }

            if (databaseType == DatabaseTypes.ShowerDrainGroups)
            {
                return FrameworkStrings.SHOWER_DRAIN_SYSTEMS;
            }

            if (databaseType == DatabaseTypes.Murals)
            {
                return FrameworkStrings.MURALS;
            }
            if (databaseType == DatabaseTypes.RoofsAndDormers)
            {
                return FrameworkStrings.ROOFS_DORMERS;
            }
            if (databaseType == DatabaseTypes.Grouts)
            {
                return FrameworkStrings.GROUTS;
            }
            if (databaseType == DatabaseTypes.Projects)
            {
                return FrameworkStrings.PROJECTS;
            }        
            if (databaseType == DatabaseTypes.ProjectMedia)
            {
                return FrameworkStrings.PROJECT_MEDIA;
            }
            if (databaseType == DatabaseTypes.Sky)
            {
                return FrameworkStrings.SKY;
            }
            if(databaseType == DatabaseTypes.Qr_Basket)
            {
                // This is the only composed name: the fixed prefix "QR " followed by the localized
                // word for basket.
                return "QR " + FrameworkStrings.BASKET;
            }
            if(databaseType == DatabaseTypes.EdgeGroups)
            {
                return FrameworkStrings.EDGES;
            }
            if (databaseType == DatabaseTypes.SymbolLibrary)
            {
                return FrameworkStrings.SYMBOL_LIBRARY;
            }
            if (databaseType == DatabaseTypes.TilingOptimization)
            {
                return FrameworkStrings.TILING_OPTIMIZATION;
            }
            if (databaseType == DatabaseTypes.SanitaryLayout)
            {
                return FrameworkStrings.SANITARY_LAYOUT;
            }
            if (databaseType == DatabaseTypes.ViewPoint)
            {
                return FrameworkStrings.VIEW_POINTS;
            }
            if (databaseType == DatabaseTypes.Kitchen)
            {
                return FrameworkStrings.KITCHEN;
            }
            if(databaseType == DatabaseTypes.KitchenObjectCatalog)
            {
                return FrameworkStrings.KITCHEN_TEMPLATES;
            }
            if (databaseType == DatabaseTypes.SanitaryLayoutTemplates)
            {
                return FrameworkStrings.SANITARY_LAYOUT_TEMPLATES;
            }
            // Fallback for any type without a branch above; IDM, for example, yields its enum
            // member name "IDM".
            return databaseType.ToString();
        }
    }
}
