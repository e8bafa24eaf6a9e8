/*
 * Supplies the defaults for a fresh user profile, builds a shareable export of selected settings,
 * and exposes typed settings properties, all backed by the string nodes of
 * userConfigurationRootNode. GenerateDefaultNode fills an empty root in one pass. The property
 * getters repair a live tree as they go: a lookup that throws ArchiveFormatException makes them
 * add the key through CreateDefaultNode and return the same default. GenerateSettingsToExport uses
 * reflection to copy framework and module values into a separate tree. Text lists are kept as
 * numbered keys that a reader and writer pair keep contiguous, and dimension properties switch
 * between metric keys and _I keys according to the active measurement system.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Reflection;
using Priteza.Framework.Archive;
using Priteza.Framework.Edition;
using Priteza.Framework.Module;
using Priteza.Datamodel.Output;
using Microsoft.Win32;
using System.Drawing.Printing;

namespace Priteza.Framework.Settings
{
    public partial class UserSettings
    {
        #region auxiliary function + attributes

        /// <summary>
        /// Adds straight to the live settings tree. The property getters call this when a key is
        /// missing, so reading a setting can add a node to the tree.
        /// </summary>
        private void CreateDefaultNode(string name, string value)
        {
            // Every call below sits in a catch block after a lookup has failed, so the key is
            // absent when this runs. The given value becomes the stored text exactly as passed.
            userConfigurationRootNode.SubNodes.Add(name, value);
        }

        /// <summary>
        /// Fills a new, empty root with the defaults for a fresh profile. Each key is added exactly
        /// once, so the root must not already hold these keys.
        /// </summary>
        internal void GenerateDefaultNode(ArchiveNode defaultRoot)
        {
            // The root name and user-id attribute are the same ones GenerateSettingsToExport
            // writes, so a default tree and an exported tree share one root shape.
            defaultRoot.Name = USER_NODE_NAME;
            defaultRoot.Attributes.Add(KEY_USER_ID, KEY_DEFAULT_USER_ID);
            // The starting folder is read from the framework-wide PritezaSettings at the moment
            // the defaults are built, so it follows that object's current ProjectsPath rather than
            // a fixed literal.
            defaultRoot.SubNodes.Add(PROPERTY_CFG_CURRENT_FOLDER_PATH, Framework.Instance.PritezaSettings.ProjectsPath);
            defaultRoot.SubNodes.Add("current-edition", defaultEdition);
            defaultRoot.SubNodes.Add("current-skin", defaultSkin);
            defaultRoot.SubNodes.Add("ActiveColor", KEY_CFG_LOOK_AND_FEEL_ACTIVE_COLOR_DEFAULT_VALUE);
            defaultRoot.SubNodes.Add("MenuButtonsOrder", MENU_BUTTONS_ORDER_AND_VISIBILITY_DEFAULT_VALUE);

            //init selected image language
            try
            {
                // Any failure while reading the registry is swallowed. Without a registry key, the
                // image-language node is left out of the defaults and the remaining defaults are
                // still added.
                RegistryKey registryKey = PritezaSettings.GetPritezaRegistryKey(true, false);
                if (registryKey != null)
                {
                    var selectedLanguageCode = registryKey.GetValue("UILnguage") as string;
                    if (selectedLanguageCode != null)
                    {
                        // The registry text is copied as it is, so any language code found under
                        // UILnguage becomes the profile's image language without validation.
                        defaultRoot.SubNodes.Add(KEY_CURRENT_IMAGE_LANGUAGE, selectedLanguageCode);
                    }
                    else
                    {
                        // A missing or non-string registry value falls back to English.
                        defaultRoot.SubNodes.Add(KEY_CURRENT_IMAGE_LANGUAGE, "English");
                    }
                }
            }
            catch (Exception)
            {
                // The empty statement only fills the catch block. Nothing is logged and control
                // continues with the next default.
                ;
            }

            // Measurement system, currency and graphic quality come from fields of this class
            // rather than literals, so changing those fields changes what every new profile starts
            // with.
            defaultRoot.SubNodes.Add("current-measurement-system", defaultMeasurementSystem);
            defaultRoot.SubNodes.Add("current-currency", defaultCurrencyCode);
            defaultRoot.SubNodes.Add(PROPERTY_CFG_QUALITY, defaultGraphicQuality);
            // Every value in the tree is text. Numbers and flags are therefore written as strings
            // here and parsed back by the typed getters, for example "5" for recover-time.
            defaultRoot.SubNodes.Add("show-welcome-screen", "true");
            defaultRoot.SubNodes.Add("recover-info", "true");
            defaultRoot.SubNodes.Add("recover-time", "5");
            defaultRoot.SubNodes.Add(KEY_CURRENT_SEARCH_ENGINE, KEY_DEFAULT_CURRENT_SEARCH_ENGINE);
            defaultRoot.SubNodes.Add(KEY_SEARCH_ENGINE_NATURAL_SIZES, "true");
            defaultRoot.SubNodes.Add("default_wallTilesetID", "-1");
            defaultRoot.SubNodes.Add("default_floorTilesetID", "-1");
            defaultRoot.SubNodes.Add("save-geometry-with-project", "true");
            defaultRoot.SubNodes.Add(KEY_HOME_COUNTRY, "true");
            defaultRoot.SubNodes.Add(KEY_CURRENT_WEB_LINK, "");
            defaultRoot.SubNodes.Add("current-company", "");
            defaultRoot.SubNodes.Add(KEY_CURRENT_CUSTOMER_ID, defaultEmptyText);
            defaultRoot.SubNodes.Add("current-address", "");
            // Only metric dimension keys such as wallHeight, DividerWidth and BlockWidth are
            // filled here. The imperial _I keys are absent from a new profile and are created
            // lazily when a getter reads them under the imperial system.
            defaultRoot.SubNodes.Add("wallHeight", default2500);
            defaultRoot.SubNodes.Add("wallThickness", default150);
            defaultRoot.SubNodes.Add("doorTopWindowEnabled", "false");
            defaultRoot.SubNodes.Add(PROPERTY_CFG_DOOR_WIDTH, default800);
            defaultRoot.SubNodes.Add(PROPERTY_CFG_DOOR_HEIGHT, default2000);
            defaultRoot.SubNodes.Add("doorOpeningDirection", "false");
            defaultRoot.SubNodes.Add("doorMountingHeight", "0");
            defaultRoot.SubNodes.Add(KEY_DEFAULT_DOORTOPWINDOW_HEIGHT, "1000");
            defaultRoot.SubNodes.Add("windowWidth", PROPERTY_CFG_WINDOW_WIDTH_DEFAULT);
            defaultRoot.SubNodes.Add("windowMountingHeight", "1000");
            // DividerWidth 200 and DividerThickness 1000 match the metric fallbacks in the
            // corresponding property getters, so a fresh profile and a repaired tree read the same
            // numbers.
            defaultRoot.SubNodes.Add("DividerWidth", "200");
            defaultRoot.SubNodes.Add("DividerThickness", "1000");
            // The divider height key and its default come from the same constants that
            // DividerHeight uses for its metric key and fallback.
            defaultRoot.SubNodes.Add(KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT, KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT_DFAULT);
            // BlockWidth 1000 matches the metric fallback of the BlockWidth getter.
            defaultRoot.SubNodes.Add("BlockWidth", "1000");
            defaultRoot.SubNodes.Add("BlockThickness", "200");
            // BlockHeight and CornerHeight share one default constant, so both start at the same
            // height.
            defaultRoot.SubNodes.Add("BlockHeight", KEY_CFG_USER_SETTINGS_BAD_BLOCK_HEIGHT_DFAULT);
            defaultRoot.SubNodes.Add("CornerWidth", "450");
            defaultRoot.SubNodes.Add(KEY_CFG_USER_SETTINGS_BAD_CORNER_THICKNESS, "450");
            defaultRoot.SubNodes.Add("CornerHeight", KEY_CFG_USER_SETTINGS_BAD_BLOCK_HEIGHT_DFAULT);
            defaultRoot.SubNodes.Add("ColumnWidth", "250");
            defaultRoot.SubNodes.Add(KEY_CFG_USER_SETTINGS_BAD_COLUMN_THICKNESS, "250");
            defaultRoot.SubNodes.Add("ColumnHeight", KEY_CFG_USER_SETTINGS_BAD_COLUMN_HEIGHT_DFAULT);
            defaultRoot.SubNodes.Add("FreeMuralHeight", "200");
            defaultRoot.SubNodes.Add("ContiniousLoop", "true");
            defaultRoot.SubNodes.Add(KEY_NUM_REFRESHMENTS_3D, "3");
            defaultRoot.SubNodes.Add("Teselation3D", "250");
            defaultRoot.SubNodes.Add(KEY_RENDER_REALTIME_SHADOWS, "false");
            defaultRoot.SubNodes.Add("ShowView3DLandGrid", "false");
            // false.ToString() and true.ToString() produce "False" and "True". Boolean.Parse in
            // the getters ignores letter case, so these read back the same as the lower-case
            // literals used elsewhere in this list.
            defaultRoot.SubNodes.Add("show-manufacturers-groups", false.ToString());
            defaultRoot.SubNodes.Add("sort-manufacturer-series-tree", true.ToString());
            defaultRoot.SubNodes.Add("tile-range-to-show", defaultTileRange);
            defaultRoot.SubNodes.Add(KEY_TILE_SURFACE_TYPE_TO_SHOW, KEY_DEFAULT_TILE_SURFACE_TYPE_TO_SHOW);
            defaultRoot.SubNodes.Add("count-tiles-in-list", "200");
            defaultRoot.SubNodes.Add("show-usable-tiles-only", false.ToString());
            defaultRoot.SubNodes.Add(KEY_FLAG_SELECTED_TILES, KEY_DEFAULT_FLAG_SELECTED_TILES);
            defaultRoot.SubNodes.Add(KEY_TILE_SIZE_IN_TILELIST, "400");
            defaultRoot.SubNodes.Add("show-tile-info-symbols", true.ToString());
            defaultRoot.SubNodes.Add("sort-tiles-in-list", false.ToString());
            defaultRoot.SubNodes.Add("SnapMode", KEY_CFG_KEY_SNAPMODE_DEFAULTVALUE);
            // Logo drawing starts as NoLogo, and the three logo file names below start empty,
            // matching the empty fallback of the Logo1FileName to Logo3FileName getters.
            defaultRoot.SubNodes.Add(KEY_LOGO_DRAWING_MODE, "NoLogo");
            defaultRoot.SubNodes.Add("useLogo1", "true");
            defaultRoot.SubNodes.Add(KEY_CFG_KEY_DRAW_LOGO_AT_BOTTOM, "false");
            defaultRoot.SubNodes.Add(KEY_DRAW_LOGO_ROWS, "false");
            defaultRoot.SubNodes.Add(KEY_CFG_LOGO1_FILENAME, "");
            defaultRoot.SubNodes.Add(KEY_CFG_LOGO2_FILENAME, "");
            defaultRoot.SubNodes.Add(KEY_CFG_LOGO3_FILENAME, "");
            // All three landing-page flags start as true in a new profile. Their getters fall back
            // to false only for a tree that lacks the key, so the source of the tree decides the
            // initial state.
            defaultRoot.SubNodes.Add("Show-landing-page-in-tilebrowser", "true");
            defaultRoot.SubNodes.Add(KEY_CFG_SHOW_LANDING_PAGE_IN_SANI_BROWSER, "true");
            defaultRoot.SubNodes.Add("Show-landing-page-in-materialbrowser", "true");
        }

        #region export settings related stuff

        /// <summary>
        /// Builds the shareable subset of the settings. Framework values come from static fields
        /// marked with ExportPropertyAttribute. Module values come from the non-private property
        /// resources of the current edition's modules.
        /// </summary>
        public void GenerateSettingsToExport(ArchiveNode userRoot)
        {
            userRoot.Name = USER_NODE_NAME;
            userRoot.Attributes.Add(KEY_USER_ID, KEY_DEFAULT_USER_ID);

            //framework settings to export
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                // Passing false limits the lookup to attributes declared on the field itself,
                // without inherited ones.
                object[] attributeTags = field.GetCustomAttributes(typeof(ExportPropertyAttribute), false);
                if (attributeTags.Length > 0)
                {
                    // For a static field the instance passed to GetValue is ignored. The as-cast
                    // yields null for a marked field that does not hold a string, and the check
                    // below then skips it.
                    var propertyValueStoringKey = field.GetValue(this) as string;

                    // A marked field whose key is null or empty is skipped, so it never produces
                    // an unnamed node.
                    if (!string.IsNullOrEmpty(propertyValueStoringKey))
                    {
                        try
                        {
                            // As elsewhere in this class, a missing key shows up as
                            // ArchiveFormatException. Such a setting is skipped rather than
                            // written with a default.
                            string value = userConfigurationRootNode.SubNodes[propertyValueStoringKey].Value;
                            // The value is copied as text under the same key name it has in the
                            // live tree, so the export mirrors the live node one to one.
                            userRoot.SubNodes.Add(propertyValueStoringKey, value);
                        }
                        catch (ArchiveFormatException)
                        {
                            // The empty statement marks the skip. The loop goes on with the next
                            // field, so one missing key never stops the rest of the export.
                            ;
                        }
                    }
                }
            }

            //module settings to export
            EditionManager manager = Framework.Instance.EditionManager;
            // With no current edition, only the framework settings are exported.
            if (manager.CurrentEdtion != null)
            {
                // Each module of the current edition gets its own candidate node. Its values are
                // kept apart from the framework keys at the root and from other modules.
                foreach (IModule module in manager.CurrentEdtion.Modules)
                {
                    ArchiveNode node = new ArchiveNode(KEY_MODULE_TAG);
                    // The descriptor's ToString() text goes into an attribute, and that attribute
                    // tells module nodes apart, because every one of them shares the
                    // KEY_MODULE_TAG name.
                    node.Attributes[KEY_MODULE_DESCRIPTOR] = module.Descriptor.ToString();

                    // A module can have several property resources. The exported properties of all
                    // non-private ones are collected into the same module node.
                    foreach (Priteza.Framework.Module.Resource.PropertiesResource propres in module.PropertiesResources)
                    {
                        if (!propres.ModulePrivate)
                        {
                            // State is stored before the properties are read through reflection.
                            propres.StoreState();
                            // All public properties of the resource's Properties object are
                            // scanned. Only those tagged with ExportPropertyAttribute are written,
                            // as name = ToString() of the value.
                            foreach (PropertyInfo info in propres.Properties.GetType().GetProperties())
                            {
                                // As with the fields above, only the attribute declared directly
                                // on the property counts.
                                object[] attributeTags = info.GetCustomAttributes(typeof(ExportPropertyAttribute), false);
                                if (attributeTags.Length > 0)
                                {
                                    var propertyName = info.Name;
                                    // The one-argument GetValue reads a non-indexed property. The
                                    // result is stored through ToString(), so its text is whatever
                                    // the property's type produces.
                                    var propertyValue = info.GetValue(propres.Properties);

                                    if (!string.IsNullOrEmpty(propertyName))
                                    {
                                        try
                                        {
                                            node.SubNodes.Add(propertyName, propertyValue.ToString());
                                        }
                                        catch (ArchiveFormatException)
                                        {
                                            // An ArchiveFormatException from Add drops only this
                                            // one property. The scan goes on with the remaining
                                            // properties and resources of the module.
                                            ;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Modules that contributed no exported property are left out, so the export
                    // holds no empty module nodes.
                    if (node.SubNodes.Count > 0)
                    {
                        userRoot.SubNodes.Add(node);
                    }
                }
            }
        }
        #endregion

        #endregion
        #region regular properties

        #region gltf export

        [SettingsType(PriteZaSettingsType.Internal)]
        public bool IsTextureResizeEnabledForGltfExport
        {
            // Boolean.TryParse ignores letter case and surrounding white space, so "true", "TRUE"
            // and "True" all read as true.
            get
            {
                try
                {
                    // TryParse is used, so a malformed stored value reads as false and the node is
                    // not rewritten.
                    return Boolean.TryParse(userConfigurationRootNode.SubNodes["IsTextureResizeEnabledForGltfExport"].Value, out bool result) ? result : false;
                }
                catch (ArchiveFormatException)
                {
                    // The node is created holding False, the same value that is returned. The next
                    // read then finds the key and does not reach this catch.
                    CreateDefaultNode("IsTextureResizeEnabledForGltfExport", Convert.ToString(false));
                    return false;
                }
            }
            set
            {
                // The old value is read through the getter first. That creates the node if it is
                // missing, so the indexer below finds it.
                bool oldValue = IsTextureResizeEnabledForGltfExport;
                userConfigurationRootNode.SubNodes["IsTextureResizeEnabledForGltfExport"].Value = value.ToString();
                // The change event fires only when the value actually changes. Writing the same
                // value again stays silent.
                if (oldValue != value)
                {
                    // The new value is already stored before this call, so any read of the setting
                    // made during the change notification sees the new value. The call receives
                    // the key and the old and new values.
                    Get.PritezaSettings.InvokeSettingChanged("IsTextureResizeEnabledForGltfExport", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public int ResizeSizeForGltfExport
        {
            get
            {
                try
                {
                    // The stored text is parsed as an unsigned 16-bit number, so only 0 to 65535
                    // read back. A negative, larger or non-numeric value throws an exception that
                    // is not caught here.
                    return Convert.ToUInt16(userConfigurationRootNode.SubNodes["ResizeSizeForGltfExport"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The default 256 is both stored and returned. Convert.ToInt16("256") gives
                    // 256, which widens to int.
                    CreateDefaultNode("ResizeSizeForGltfExport", "256");
                    return Convert.ToInt16("256");
                }
            }
            set
            {
                // Reading through the getter creates the node with 256 when it is missing. A
                // stored text that does not parse as UInt16 makes the setter throw here, before
                // anything is written.
                int oldValue = ResizeSizeForGltfExport;
                try
                {
                    // Any int is written as its decimal text, but only 0 to 65535 can be read back
                    // by the getter.
                    userConfigurationRootNode.SubNodes["ResizeSizeForGltfExport"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("ResizeSizeForGltfExport", "256");
                    userConfigurationRootNode.SubNodes["256"].Value = value.ToString();
                }
                // The event fires only on a real change. For example, setting 512 over a stored
                // 256 raises it with 256 and 512, while setting 256 again raises nothing.
                if (oldValue != value)
                {
                    Get.PritezaSettings.InvokeSettingChanged("ResizeSizeForGltfExport", oldValue, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public int GltfExportType
        {
            get
            {
                try
                {
                    // The stored text is parsed as an unsigned 16-bit number, so only 0 to 65535
                    // read back. Other values throw an exception that is not caught here.
                    return Convert.ToUInt16(userConfigurationRootNode.SubNodes[KEY_CFG_GLTF_EXPORT_TYPE].Value);
                }
                catch (ArchiveFormatException)
                {
                    // A missing export type defaults to 0, which is both stored and returned.
                    CreateDefaultNode(KEY_CFG_GLTF_EXPORT_TYPE, "0");
                    return Convert.ToInt16("0");
                }
            }
            set
            {
                // The getter runs first, so a missing node is created with 0. A stored value
                // outside the UInt16 range throws here, as it does in the getter.
                int oldValue = GltfExportType;
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_GLTF_EXPORT_TYPE].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_GLTF_EXPORT_TYPE, "0");
                    userConfigurationRootNode.SubNodes["0"].Value = value.ToString();
                }
                if (oldValue != value)
                {
                    // As with the resize size, the event is raised only when the stored number
                    // actually changes, and it receives the old and new values.
                    Get.PritezaSettings.InvokeSettingChanged(KEY_CFG_GLTF_EXPORT_TYPE, oldValue, value);
                }
            }
        }
        #endregion

        #region generic logo stuff

        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public string Logo1FileName
        {
            get
            {
                try
                {
                    // Convert.ToString on a string returns that string, so the stored path comes
                    // back as it is, including an empty one.
                    return Convert.ToString(userConfigurationRootNode.SubNodes[KEY_CFG_LOGO1_FILENAME].Value);
                }
                catch (ArchiveFormatException)
                {
                    // A missing key becomes an empty file name, the same value GenerateDefaultNode
                    // writes for the logo keys.
                    CreateDefaultNode(KEY_CFG_LOGO1_FILENAME, "");
                    return Convert.ToString("");
                }
            }
            set
            {
                try
                {
                    // If the key is missing, the setter creates it with an empty default and then
                    // assigns, so the node always ends up holding the new value.
                    userConfigurationRootNode.SubNodes[KEY_CFG_LOGO1_FILENAME].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_LOGO1_FILENAME, "");
                    userConfigurationRootNode.SubNodes[KEY_CFG_LOGO1_FILENAME].Value = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public string Logo2FileName
        {
            get
            {
                try
                {
                    // Same lookup and fallback as Logo1FileName, applied to the second logo key.
                    return Convert.ToString(userConfigurationRootNode.SubNodes[KEY_CFG_LOGO2_FILENAME].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_LOGO2_FILENAME, "");
                    return Convert.ToString("");
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_LOGO2_FILENAME].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_LOGO2_FILENAME, "");
                    userConfigurationRootNode.SubNodes[KEY_CFG_LOGO2_FILENAME].Value = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public string Logo3FileName
        {
            get
            {
                try
                {
                    // Same lookup and fallback as Logo1FileName, applied to the third logo key.
                    return Convert.ToString(userConfigurationRootNode.SubNodes[KEY_CFG_LOGO3_FILENAME].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_LOGO3_FILENAME, "");
                    return Convert.ToString("");
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_LOGO3_FILENAME].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_LOGO3_FILENAME, "");
                    userConfigurationRootNode.SubNodes[KEY_CFG_LOGO3_FILENAME].Value = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool DrawLogoAtBottom
        {
            get
            {
                try
                {
                    // Boolean.Parse throws FormatException on text other than true or false. Only
                    // a missing node is caught here.
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["DrawLogoAtBottom"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // A missing node is stored and returned as true under the literal key
                    // DrawLogoAtBottom.
                    CreateDefaultNode("DrawLogoAtBottom", "true");
                    return true;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["DrawLogoAtBottom"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    // The node is first created with the true default and then overwritten, so it
                    // ends up holding the assigned value.
                    CreateDefaultNode("DrawLogoAtBottom", "true");
                    userConfigurationRootNode.SubNodes["DrawLogoAtBottom"].Value = value.ToString();
                }
            }
        }
        #endregion

        /// <summary>
        /// Reads keyBase1, keyBase2 and so on, and stops at the first missing index. If keyBase1 is
        /// absent, the result is empty. A gap hides all later entries, for example with keys 1, 2
        /// and 4 only the first two are returned.
        /// </summary>
        private StringCollection multiStringStringCollection(string keyBase)
        {
            var result = new StringCollection();
            // Numbering starts at 1, so the first key read is the base followed by 1, for example
            // outputTopString1.
            int counter = 1;

            while (true)
            {
                var keyName = keyBase + counter.ToString();
                try
                {
                    // GetFirstNode is used instead of the indexer. A null result and any exception
                    // both end the scan.
                    var node = userConfigurationRootNode.SubNodes.GetFirstNode(keyName);
                    if (node != null)
                    {
                        // Values are appended in index order, so position 0 of the result holds
                        // the value of keyBase1.
                        result.Add(node.Value);
                    }
                    else
                    {
                        break;
                    }
                }
                catch
                {
                    break;
                }

                counter++;
            }

            return result;
        }

        /// <summary>
        /// Writes the values to keyBase1 upward and keeps at most maxNumberOfStrings of them, then
        /// deletes the leftover higher indices. Because the list is always contiguous, the reader
        /// sees exactly what was written.
        /// </summary>
        private void setMultiStringStringCollection(StringCollection values, string keyBase, int maxNumberOfStrings)
        {
            var counter = 1;

            // An empty collection writes nothing and leaves counter at 1, so the cleanup below
            // removes every stored entry from keyBase1 upward.
            foreach (var text in values)
            {
                var keyName = keyBase + counter;
                try
                {
                    // An existing key is overwritten in place. A missing key is created holding
                    // the text, so this step needs no second assignment.
                    userConfigurationRootNode.SubNodes[keyName].Value = text;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(keyName, text);
                }

                counter++;
                // The limit is checked after the increment, so counter ends one past the last
                // index written. With 12 values and a limit of 10, keys 1 to 10 are written and
                // deletion starts at 11.
                if (counter > maxNumberOfStrings)
                {
                    // Because the check comes after the write, a limit of 0 or less still lets the
                    // first value through before the loop stops.
                    break;
                }
            }

            // delete remaining strings
            var stillOne = false;
            // Removes keyBase+counter, keyBase+counter+1 and so on until a lookup fails. This
            // assumes no gap in the numbering. For 3 new values over 5 stored ones, keys 4 and 5
            // are removed and the loop stops at 6.
            do
            {
                var keyName = keyBase + counter;
                try
                {
                    var node = userConfigurationRootNode.SubNodes[keyName];
                    // Remove takes the node object rather than its key, so the indexer lookup must
                    // succeed before anything can be removed.
                    userConfigurationRootNode.SubNodes.Remove(node);
                }
                catch
                {
                    // Any failure ends the cleanup, including a missing key, which is the normal
                    // way out.
                    stillOne = true;
                }

            } while (!stillOne);
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public StringCollection OutputTopStrings
        {
            get
            {
                // The setter caps this list at 10 entries.
                return multiStringStringCollection("outputTopString");
            }
            set
            {
                // The stored list is not cleared first. Values overwrite indices from 1 upward,
                // and only the surplus higher indices are removed afterwards.
                setMultiStringStringCollection(value, "outputTopString", 10);
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public StringCollection OutputBottomStrings
        {
            get
            {
                // The bottom lines use a key base from a constant. Like the top list, they are
                // read up to the first gap and written with a cap of 10.
                return multiStringStringCollection(KEY_CFG_KEY_OUTPUT_BOTTOM_STRING);
            }
            set
            {
                setMultiStringStringCollection(value, KEY_CFG_KEY_OUTPUT_BOTTOM_STRING, 10);
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public StringCollection FootnoteStrings
        {
            get
            {
                // Footnotes use the same numbered scheme under the FootnoteString base, so
                // FootnoteString1 is the first line.
                return multiStringStringCollection("FootnoteString");
            }
            set
            {
                setMultiStringStringCollection(value, "FootnoteString", 10);
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Margins OutputInnerMargins
        {
            get
            {
                try
                {
                    // The stored form is "Left, Right, Top, Bottom", matching the argument order
                    // of the Margins constructor. Convert.ToInt32 accepts the spaces around each
                    // number, so "10, 20, 30, 40" gives Margins(10, 20, 30, 40).
                    string[] v = userConfigurationRootNode.SubNodes["OutputInnerMargins"].Value.Split(',');
                    // Fewer than four parts falls back to the default margins. Parts beyond the
                    // fourth are ignored.
                    if (v.Length < 4)
                    {
                        // Indices 0 to 3 of the default constant are read without a check, so the
                        // constant must hold at least four comma-separated integers.
                        v = KEY_CFG_OUTPUT_INNER_MARGINS_DEFAULT.Split(',');
                    }
                    // A non-numeric part throws FormatException, which is not caught here.
                    return new Margins(Convert.ToInt32(v[0]), Convert.ToInt32(v[1]), Convert.ToInt32(v[2]), Convert.ToInt32(v[3]));
                }
                catch (ArchiveFormatException)
                {
                    // A missing node is stored with the default text, which is then parsed exactly
                    // like a stored value.
                    CreateDefaultNode("OutputInnerMargins", KEY_CFG_OUTPUT_INNER_MARGINS_DEFAULT);
                    string[] v = KEY_CFG_OUTPUT_INNER_MARGINS_DEFAULT.Split(',');
                    return new Margins(Convert.ToInt32(v[0]), Convert.ToInt32(v[1]), Convert.ToInt32(v[2]), Convert.ToInt32(v[3]));
                }
            }
            set
            {
                try
                {
                    // Written with a comma and space between the values, the same layout the
                    // getter splits on.
                    var newString = string.Format("{0}, {1}, {2}, {3}", value.Left, value.Right, value.Top, value.Bottom);
                    userConfigurationRootNode.SubNodes["OutputInnerMargins"].Value = newString;
                }
                catch (ArchiveFormatException)
                {
                    // A missing node is created directly with the formatted text, so no second
                    // assignment is needed. For Margins(5, 5, 10, 10) the stored text is "5, 5,
                    // 10, 10".
                    CreateDefaultNode("OutputInnerMargins", string.Format("{0}, {1}, {2}, {3}", value.Left, value.Right, value.Top, value.Bottom));
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public ItemAligningTypes PlanAligningType
        {
            // Only a missing node is handled. A stored text that is not an integer makes
            // Int32.Parse throw FormatException out of the getter.
            get
            {
                try
                {
                    // The enum is stored as its integer value. Any integer is cast as it is, even
                    // one that names no member.
                    return (ItemAligningTypes)Int32.Parse(userConfigurationRootNode.SubNodes["PlanAligningType"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // Center is stored as its integer value, so the Int32.Parse above can read the
                    // node on the next access.
                    CreateDefaultNode("PlanAligningType", ((int)ItemAligningTypes.Center).ToString());
                    return ItemAligningTypes.Center;
                }
            }
            set
            {
                try
                {
                    // Stored as the integer value, which the getter parses back.
                    userConfigurationRootNode.SubNodes["PlanAligningType"].Value = ((int)value).ToString();
                }
                catch (ArchiveFormatException)
                {
                    // The Center default is written only to create the node and is replaced at
                    // once by the assigned value.
                    CreateDefaultNode("PlanAligningType", ((int)ItemAligningTypes.Center).ToString());
                    userConfigurationRootNode.SubNodes["PlanAligningType"].Value = ((int)value).ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public string DefaultSanitarySetBrandName
        {
            get
            {
                try
                {
                    // The stored string is returned with no conversion or check.
                    return userConfigurationRootNode.SubNodes[KEY_CFG_DEFAULT_SANITARY_SET_BRAND_NAME].Value;
                }
                catch (ArchiveFormatException)
                {
                    // The brand fallback DEFAULT_SANIBRAND is shared with the armature and
                    // accessory brand properties, so all three start with the same brand.
                    CreateDefaultNode(KEY_CFG_DEFAULT_SANITARY_SET_BRAND_NAME, DEFAULT_SANIBRAND);
                    return DEFAULT_SANIBRAND;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_DEFAULT_SANITARY_SET_BRAND_NAME].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    // In these string setters the missing node is created holding the new value
                    // directly, so no second assignment is needed.
                    CreateDefaultNode(KEY_CFG_DEFAULT_SANITARY_SET_BRAND_NAME, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public string DefaultSanitarySetName
        {
            get
            {
                try
                {
                    return userConfigurationRootNode.SubNodes[KEY_CFG_DEFAULT_SANITARY_SET_NAME].Value;
                }
                catch (ArchiveFormatException)
                {
                    // A missing set name becomes the literal "Sani Set 1", which is both stored
                    // and returned.
                    CreateDefaultNode(KEY_CFG_DEFAULT_SANITARY_SET_NAME, "Sani Set 1");
                    return "Sani Set 1";
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_DEFAULT_SANITARY_SET_NAME].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_DEFAULT_SANITARY_SET_NAME, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public string DefaultArmatureSetBrandName
        {
            get
            {
                try
                {
                    return userConfigurationRootNode.SubNodes[KEY_CFG_DEFAULT_ARMATURE_SET_BRAND_NAME].Value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_DEFAULT_ARMATURE_SET_BRAND_NAME, DEFAULT_SANIBRAND);
                    return DEFAULT_SANIBRAND;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_DEFAULT_ARMATURE_SET_BRAND_NAME].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_DEFAULT_ARMATURE_SET_BRAND_NAME, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public string DefaultArmatureSetName
        {
            get
            {
                try
                {
                    return userConfigurationRootNode.SubNodes[KEY_CFG_DEFAULT_ARMATURE_SET_NAME].Value;
                }
                catch (ArchiveFormatException)
                {
                    // A missing armature set name becomes the literal "Armature Set 1", which is
                    // both stored and returned.
                    CreateDefaultNode(KEY_CFG_DEFAULT_ARMATURE_SET_NAME, "Armature Set 1");
                    return "Armature Set 1";
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_DEFAULT_ARMATURE_SET_NAME].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_DEFAULT_ARMATURE_SET_NAME, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public string DefaultAccessorySetBrandName
        {
            get
            {
                try
                {
                    // Among these brand and set-name properties, this one alone uses a literal key
                    // string rather than a constant.
                    return userConfigurationRootNode.SubNodes["default-accessory-set-brand-name"].Value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("default-accessory-set-brand-name", DEFAULT_SANIBRAND);
                    return DEFAULT_SANIBRAND;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["default-accessory-set-brand-name"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("default-accessory-set-brand-name", value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public string DefaultAccessorySetName
        {
            get
            {
                try
                {
                    return userConfigurationRootNode.SubNodes[KEY_CFG_DEFAULT_ACCESSORY_SET_NAME].Value;
                }
                catch (ArchiveFormatException)
                {
                    // The accessory set name falls back to the DEFAULT_ACCESSORY_SET constant, not
                    // to a literal as the sanitary and armature names do.
                    CreateDefaultNode(KEY_CFG_DEFAULT_ACCESSORY_SET_NAME, DEFAULT_ACCESSORY_SET);
                    return DEFAULT_ACCESSORY_SET;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_DEFAULT_ACCESSORY_SET_NAME].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_DEFAULT_ACCESSORY_SET_NAME, value);
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool MirrorSanitaryGeometryWhileRoomFlip
        {
            get
            {
                try
                {
                    // Boolean.Parse ignores letter case, so the "True" and "False" written by the
                    // setter read back correctly. Any other text throws FormatException, which is
                    // not caught.
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["mirror-sanitary-geometry-while-room-flip"].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("mirror-sanitary-geometry-while-room-flip", false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["mirror-sanitary-geometry-while-room-flip"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    // A missing node is created holding the new value.
                    CreateDefaultNode("mirror-sanitary-geometry-while-room-flip", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowLandingPageInTileBrowser
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["Show-landing-page-in-tilebrowser"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // When the key is missing, False is stored and returned. A tree built by
                    // GenerateDefaultNode already holds true for this key.
                    CreateDefaultNode("Show-landing-page-in-tilebrowser", false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["Show-landing-page-in-tilebrowser"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("Show-landing-page-in-tilebrowser", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowLandingPageInSaniBrowser
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_SHOW_LANDING_PAGE_IN_SANI_BROWSER].Value);
                }
                catch (ArchiveFormatException)
                {
                    // Same fallback as the tile browser flag: a missing key is stored and returned
                    // as false.
                    CreateDefaultNode(KEY_CFG_SHOW_LANDING_PAGE_IN_SANI_BROWSER, false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_SHOW_LANDING_PAGE_IN_SANI_BROWSER].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_SHOW_LANDING_PAGE_IN_SANI_BROWSER, value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowLandingPageInMaterialBrowser
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["Show-landing-page-in-materialbrowser"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // Same fallback as the other landing-page flags: a missing key is stored and
                    // returned as false.
                    CreateDefaultNode("Show-landing-page-in-materialbrowser", false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["Show-landing-page-in-materialbrowser"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("Show-landing-page-in-materialbrowser", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public bool CreateWaterInObjectForShowerArmature
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["CreateWaterInObjectForShowerArmature"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // A missing key reads as false and is stored as "False". Any non-boolean text
                    // throws FormatException out of the getter.
                    CreateDefaultNode("CreateWaterInObjectForShowerArmature", false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["CreateWaterInObjectForShowerArmature"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("CreateWaterInObjectForShowerArmature", value.ToString());
                }
            }
        }

        #region default dimensions

        [SettingsType(PriteZaSettingsType.Settings)]
        public double DividerWidth
        {
            get
            {
                // The imperial and metric systems use separate keys (the imperial key carries the
                // _I suffix). Each system keeps its own value, and switching systems never
                // overwrites the other one.
                if (IsImperialMeasurementSystem())
                {
                    try
                    {
                        return Convert.ToDouble(userConfigurationRootNode.SubNodes["DividerWidth_I"].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        // default203A is stored and returned as the imperial fallback. It is
                        // created only on the first imperial read, not in a new profile.
                        CreateDefaultNode("DividerWidth_I", default203A);
                        return Convert.ToDouble(default203A);
                    }
                }

                try
                {
                    return Convert.ToDouble(userConfigurationRootNode.SubNodes["DividerWidth"].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("DividerWidth", "200");
                    return Convert.ToDouble("200");
                }
            }
            set
            {
                // The key is chosen by the measurement system active at the time of the write. A
                // value set under imperial leaves the metric value unchanged.
                var keyName = IsImperialMeasurementSystem() ? "DividerWidth_I" : "DividerWidth";
                var defaultValue = IsImperialMeasurementSystem() ? default203A : "200";
                try
                {
                    userConfigurationRootNode.SubNodes[keyName].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(keyName, defaultValue);
                    // CreateDefaultNode writes the default first, so the new value has to be
                    // assigned afterwards.
                    userConfigurationRootNode.SubNodes[keyName].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public double DividerThickness
        {
            get
            {
                if (IsImperialMeasurementSystem())
                {
                    try
                    {
                        return Convert.ToDouble(userConfigurationRootNode.SubNodes[KEY_CFG_USER_SETTINGS_BAD_DIVIDER_THICKNESS_IMPERIAL].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode(KEY_CFG_USER_SETTINGS_BAD_DIVIDER_THICKNESS_IMPERIAL, "1016");
                        return Convert.ToDouble("1016");
                    }
                }

                try
                {
                    return Convert.ToDouble(userConfigurationRootNode.SubNodes["DividerThickness"].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("DividerThickness", "1000");
                    return Convert.ToDouble("1000");
                }
            }
            set
            {
                // The key is picked by the current measurement system, as in the getter. Imperial
                // keeps its own default of 1016, metric 1000.
                var keyName = IsImperialMeasurementSystem() ? KEY_CFG_USER_SETTINGS_BAD_DIVIDER_THICKNESS_IMPERIAL : "DividerThickness";
                var defaultValue = IsImperialMeasurementSystem() ? "1016" : "1000";
                try
                {
                    userConfigurationRootNode.SubNodes[keyName].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(keyName, defaultValue);
                    userConfigurationRootNode.SubNodes[keyName].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public double DividerHeight
        {
            get
            {
                if (IsImperialMeasurementSystem())
                {
                    try
                    {
                        return Convert.ToDouble(userConfigurationRootNode.SubNodes["DividerHeight_I"].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        // The imperial height key literal and its default constant are used again
                        // in the setter, so getter and setter agree on where the imperial height
                        // is stored.
                        CreateDefaultNode("DividerHeight_I", KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT_IMPERIAL_DFAULT);
                        return Convert.ToDouble(KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT_IMPERIAL_DFAULT);
                    }
                }

                try
                {
                    return Convert.ToDouble(userConfigurationRootNode.SubNodes[KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The metric fallback uses the same default constant that GenerateDefaultNode
                    // writes, so a repaired tree matches a fresh profile.
                    CreateDefaultNode(KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT, KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT_DFAULT);
                    return Convert.ToDouble(KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT_DFAULT);
                }
            }
            set
            {
                // The metric key here is KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT, the same key that
                // GenerateDefaultNode fills for a new profile.
                var keyName = IsImperialMeasurementSystem() ? "DividerHeight_I" : KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT;
                var defaultValue = IsImperialMeasurementSystem() ? KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT_IMPERIAL_DFAULT : KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT_DFAULT;
                try
                {
                    userConfigurationRootNode.SubNodes[keyName].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(keyName, defaultValue);
                    userConfigurationRootNode.SubNodes[keyName].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public double BlockWidth
        {
            get
            {
                if (IsImperialMeasurementSystem())
                {
                    try
                    {
                        return Convert.ToDouble(userConfigurationRootNode.SubNodes["BlockWidth_I"].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        // The imperial block width falls back to 1016, the same number the
                        // imperial divider thickness uses.
                        CreateDefaultNode("BlockWidth_I", "1016");
                        return Convert.ToDouble("1016");
                    }
                }

                try
                {
                    return Convert.ToDouble(userConfigurationRootNode.SubNodes["BlockWidth"].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("BlockWidth", "1000");
                    return Convert.ToDouble("1000");
                }
            }
            set
            {
                // The key follows the current measurement system. The imperial default is 1016 and
                // the metric default 1000.
                var keyName = IsImperialMeasurementSystem() ? "BlockWidth_I" : "BlockWidth";
                var defaultValue = IsImperialMeasurementSystem() ? "1016" : "1000";
                try
                {
                    userConfigurationRootNode.SubNodes[keyName].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    // As in the other dimension setters, the default is written only to create the
                    // node and is replaced at once by the assigned value.
                    CreateDefaultNode(keyName, defaultValue);
                    userConfigurationRootNode.SubNodes[keyName].Value = value.ToString();
                }
            }
        }

        #endregion

        #endregion
    }
}
