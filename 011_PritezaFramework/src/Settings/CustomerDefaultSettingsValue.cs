/*
 * Builds customer-specific default settings. SetDefaultValues checks the current customer id and
 * then either writes values straight onto the passed PritezaSettings and its CurrentUserSettings,
 * or records named values in the static Module store. Module is a ModulesSettingsValue, a list
 * keyed by name. AddModuleSettingsValue fills it, and ModifyValue reads it by overwriting a
 * caller's variable only when an entry with that name exists. Module stays null until a branch
 * that builds it runs, and each such branch replaces the previous store. The string constants are
 * the keys that writers and readers share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.Settings
{
    public static class CustomerDefaultSettingsValue
    {
        /// <summary>
        /// Keys shared by AddModuleSettingsValue and ModifyValue. The lookup compares names with
        /// ==, so a reader must pass exactly the same string, case included.
        /// </summary>
        public const string UseVat = "UseVat";
        public const string CountObjectToShowPerPageSanitaryBrowser = "CountObjectToShowPerPageSanitaryBrowser";
        public const string SelectionBasketWidth = "SelectionBasketWidth";
        public const string NavigationPanelSizeScale = "NavigationPanelSizeScale";
        public const string ShowOrderNumbersInBasket = "ShowOrderNumbersInBasket";
        public const string ExplorerIsFront = "ExplorerIsFront";
        public const string BasketBrowserIsFront = "BasketBrowserIsFront";
        public const string SideBrowserItemsSettings = "SideBrowserItemsSettings";
        public const string CurrencyTiles = "CurrencyTiles";
        public const string CurrencySani = "CurrencySani";
        public const string CurSaniSetDatabase = "CurSaniSetDatabase";
        public const string CurArmatureSetDatabase = "CurArmatureSetDatabase";
        public const string CurAccessorySetDatabase = "CurAccessorySetDatabase";
        public const string ColorFilter = "ColorFilter";
        public const string SurfaceFilter = "SurfaceFilter";
        public const string LWScreenSaverWaitTime = "LWScreenSaverWaitTime";


        /// <summary>
        /// Price filter keys. SetDefaultDalvaza stores each of the six as false.
        /// </summary>
        public const string TileFilter_PriceSingle = "TileFilter_PriceSingle";
        public const string TileFilter_Price = "TileFilter_Price";
        public const string SaniFilter_PriceSingle = "SaniFilter_PriceSingle";
        public const string SaniFilter_Price = "SaniFilter_Price";
        public const string MaterialFilter_PriceSingle = "MaterialFilter_PriceSingle";
        public const string MaterialFilter_Price = "MaterialFilter_Price";


        /// <summary>
        /// The Dalvaza check is a separate if, so a customer matching it still falls through to
        /// the Braverex/NORRINO chain; only those two are mutually exclusive.
        /// </summary>
        public static void SetDefaultValues(PritezaSettings settings)
        {
            // SetDefaultDalvaza and SetDefaultBraverex both assign a new Module. If
            // CurrentCustomerIdIsDalvaza and CurrentCustomerIdIsBraverexOrWelrirel both match, the
            // second call replaces the store, and only UseVat remains.
            if (settings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
            {
                SetDefaultDalvaza(settings);
            }
            if (settings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                SetDefaultBraverex(settings);
            }
            else if (settings.CurrentUserSettings.CurrentCustomerIdIsNORRINO())
            {
                SetDefaultNORRINO(settings);
            }
        }

        /// <summary>
        /// True only for a Dalvaza customer whose previous session ran a version older than
        /// 2020.2.471, e.g. 2020.2.470 yields true and 2020.2.471 yields false.
        /// </summary>
        public static bool NeedOverrideDalvazaSettings(PritezaSettings settings)
        {
            // Version comparison goes through major, minor, build and revision in order. 2020.3.0
            // is not less, and 2020.2.471.5 is not less either, because its revision 5 is above
            // the unset revision (-1) of this value.
            Version DalvazaSkinStartVersion1 = new Version(2020, 2, 471);
            if (settings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
            {
                if (settings.PreviousSessionProductVersion < DalvazaSkinStartVersion1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Currently only the Dalvaza version rule can trigger an override; other customers always
        /// get false.
        /// </summary>
        public static bool NeedOverrideCustomerSettings(PritezaSettings settings)
        {
            if (NeedOverrideDalvazaSettings(settings))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the module store changes here. UseVat is stored as the string "False", and
        /// ModifyValue&lt;bool&gt; turns it back into false through Convert.ChangeType.
        /// </summary>
        private static void SetDefaultBraverex(PritezaSettings settings)
        {
            Module = new ModulesSettingsValue();
            Module.AddModuleSettingsValue(UseVat, typeof(bool), false.ToString());
        }

        /// <summary>
        /// Writes the logo flags directly and leaves Module untouched, so Module keeps whatever an
        /// earlier call stored, or null.
        /// </summary>
        private static void SetDefaultNORRINO(PritezaSettings settings)
        {
            settings.CurrentUserSettings.UseFirstLogo = true;
            settings.CurrentUserSettings.UseSecondLogo = false;
            settings.CurrentUserSettings.UseThirdLogo = false;
            settings.CurrentUserSettings.Logo1FileName = "norrino";
        }

        /// <summary>
        /// Static and shared by every caller. It is null until SetDefaultDalvaza or
        /// SetDefaultBraverex runs, and each of those replaces it outright.
        /// </summary>
        public static ModulesSettingsValue Module { get; private set; }

        /// <summary>
        /// Fills four groups in this order: user display and logo settings, network synchronization
        /// (skipped on the server application), bathtub and path settings, and then the module
        /// store. CommonProperties.Instance.DimensionDrawingMode is also changed here, so the
        /// effect reaches beyond the passed settings object.
        /// </summary>
        private static void SetDefaultDalvaza(PritezaSettings settings)
        {
            settings.CurrentUserSettings.DoorHeight = 2010;
            settings.CurrentUserSettings.DoorWidth = 860;
            settings.CurrentUserSettings.AnimationSpeed = 13;
            settings.CurrentUserSettings.CountTilesInList = 100;
            settings.CurrentUserSettings.ShowTileInfoSymbols = true;
            settings.CurrentUserSettings.SortTileInList = true;                  
            settings.CurrentUserSettings.UseSecondLogo = true;
            settings.CurrentUserSettings.UseThirdLogo = true;
            settings.CurrentUserSettings.Logo1FileName = "DALVAZA_Logo.png";
            settings.CurrentUserSettings.Logo2FileName = "Rechtstext.png";
            settings.CurrentUserSettings.Logo3FileName = "64.png";
            settings.CurrentUserSettings.ShadowDensity = 0.3;
           
            settings.CurrentUserSettings.PhotoTuningWatermarkScale = 1.0f;

            // The network synchronization values are applied only when the running application is
            // not the server application, and the server keeps its own values.
            if (ProductVersionInfo.IsPriteZaServerApplication() == false)
            {
                //NetworkSynchronization
                   settings.EnableUseNetworkUpdateServer = true;
                   settings.NetworkServerAddress = "10.202.0.121";
                   settings.NetworkServerPort = 3128;
                   settings.NetworkSynchronizationTilePrices = true;
                   settings.NetworkSynchronizationSaniPrices = true;
                   settings.NetworkServerProtocol = "http";
                   settings.NetworkCheckUpdates = false;
            }            

             settings.ImmureBathtubs = false;
             settings.ImmureBathtubsAngularShape = true;
             settings.ImmureBathtubsEnlargeSize = 20;
             settings.ImmureBathtubsSegmentLength = 40;

             settings.CustomMuralsPath = @"X:\PriteZaCreative\UserData\CustomMurals";
             // The ids are one semicolon-separated string that includes a trailing separator, not
             // a list.
             settings.TileAutoUpdateDatabseIDs = "750;645;644;643;642;624;622;620;618;617;614;612;608;606;604;601;555;333;107;74;";
            
             CommonProperties.Instance.DimensionDrawingMode = Priteza.Framework.UI.Graphics.DimensionDrawingMode.MetalBuilding;


            // Each entry is a name and a True or False flag joined by a comma, kept in list order.
            settings.CurrentUserSettings.MenuButtonsOrder = new List<string> { "New,True" , "Open,True" , "Save,True" , 
                                                                   "Undo,True" , "Redo,True" , "PriteZa360,True" ,
                                                                   "Message,False" ,"Update,False","Variations,False" };


            // A fresh store discards any values left in Module by an earlier call before the
            // defaults are added.
            Module = new ModulesSettingsValue();
            Module.AddModuleSettingsValue(CountObjectToShowPerPageSanitaryBrowser, typeof(int), 100);
            // The width is DPI-compensated when the defaults are built, so the stored number is
            // already scaled.
            Module.AddModuleSettingsValue(SelectionBasketWidth, typeof(int), Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(261));
            // The literal 1 is stored as a boxed int even though typeof(float) is recorded.
            // ModifyValue<float> converts it to 1.0f, and the recorded type is never consulted on
            // read.
            Module.AddModuleSettingsValue(NavigationPanelSizeScale, typeof(float), 1);
            Module.AddModuleSettingsValue(ShowOrderNumbersInBasket, typeof(bool), false);
            Module.AddModuleSettingsValue(ExplorerIsFront, typeof(bool), false);
            Module.AddModuleSettingsValue(BasketBrowserIsFront, typeof(bool), true);
            // A new list from CreateDefaultShortcutItems is stored for each call, so changes to
            // one store's list do not reach later defaults.
            Module.AddModuleSettingsValue(SideBrowserItemsSettings, typeof(List<Tuple<DatabaseTypes, bool, string>>), CreateDefaultShortcutItems());
            
            Module.AddModuleSettingsValue(UseVat, typeof(bool), false);
            Module.AddModuleSettingsValue(CurrencyTiles, typeof(string), "€");
            Module.AddModuleSettingsValue(CurrencySani, typeof(string), "€");
            Module.AddModuleSettingsValue(CurSaniSetDatabase, typeof(string), "PriteZa_Bathroom-DE");
            Module.AddModuleSettingsValue(CurArmatureSetDatabase, typeof(string), "PriteZa_Bathroom-DE");
            Module.AddModuleSettingsValue(CurAccessorySetDatabase, typeof(string), "PriteZa_Bathroom-DE");

            Module.AddModuleSettingsValue(ColorFilter, typeof(bool), false);
            Module.AddModuleSettingsValue(SurfaceFilter, typeof(bool), false);
            Module.AddModuleSettingsValue(LWScreenSaverWaitTime, typeof(int), 1000);

            

            Module.AddModuleSettingsValue(TileFilter_PriceSingle, typeof(bool), false);
            Module.AddModuleSettingsValue(TileFilter_Price, typeof(bool), false);
            Module.AddModuleSettingsValue(SaniFilter_PriceSingle, typeof(bool), false);
            Module.AddModuleSettingsValue(SaniFilter_Price, typeof(bool), false);
            Module.AddModuleSettingsValue(MaterialFilter_PriceSingle, typeof(bool), false);
            Module.AddModuleSettingsValue(MaterialFilter_Price, typeof(bool), false);
        }
        /// <summary>
        /// Each tuple is a database type, a flag and a label. Entries without their own label carry
        /// string.Empty. The list order is the order in which the entries are stored.
        /// </summary>
        private static List<Tuple<DatabaseTypes, bool, string>> CreateDefaultShortcutItems()
        {
            List<Tuple<DatabaseTypes, bool, string>> sideBrowserItemsSettings = new List<Tuple<DatabaseTypes, bool, string>>()
            {
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Project, true, FrameworkStrings.SHORTCUT_BROWSER_PROJECTS),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.ProjectMedia, true, string.Empty),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.QuickRooms, false, FrameworkStrings.SHORTCUT_BROWSER_WALLS_ROOMS),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Aperture, false, FrameworkStrings.SHORTCUT_BROWSER_DOOR_WIN),

            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.CustomMurals, false, string.Empty),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.RoofDormer, false, string.Empty),

            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Tile, true, FrameworkStrings.SHORTCUT_BROWSER_TILES),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Materials, true, FrameworkStrings.SHORTCUT_BROWSER_MATERIALS),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Grout, true, FrameworkStrings.SHORTCUT_BROWSER_GROUTS),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.TilePattern, true, string.Empty),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Murals, true, string.Empty),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Edges, true, string.Empty),

            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Sanitary, false, FrameworkStrings.SHORTCUT_BROWSER_SANITARY),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Accessory, true, string.Empty),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Armature, false, string.Empty),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.SanitarySets, true, string.Empty),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.ShowerDrainGroups, false, string.Empty),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.SanitaryLayout, true, string.Empty),

            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Kitchen, false, FrameworkStrings.SHORTCUT_BROWSER_OBJECT_LIBRARY),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.SymbolLibrary, false, string.Empty),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Lights, false, FrameworkStrings.SHORTCUT_BROWSER_LIGHTS),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.LightTemplates, false, string.Empty),
            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Environment, false, FrameworkStrings.SHORTCUT_BROWSER_SKY),

            new Tuple<DatabaseTypes, bool, string>(DatabaseTypes.Viewpoints, true, string.Empty),
            };
            // A new list is returned on every call, and no instance is shared between callers.
            return sideBrowserItemsSettings;
        }

        /// <summary>
        /// Holds named values for a module. Names are kept unique because adding an existing name
        /// replaces its entry.
        /// </summary>
        public class ModulesSettingsValue
        {
            private List<ModuleItemSettingsValue> moduleValues = new List<ModuleItemSettingsValue>();

            public ModulesSettingsValue() { }

            /// <summary>
            /// Equality is by name only, so Contains and Remove find any earlier entry with the
            /// same name. For example, adding UseVat=false and then UseVat=true leaves one entry,
            /// true, moved to the end of the list.
            /// </summary>
            internal void AddModuleSettingsValue(string propertyName, Type propertyType, object propertyValue)
            {
                ModuleItemSettingsValue moduleSettingsValue = new ModuleItemSettingsValue(propertyName, propertyType, propertyValue);
                if (moduleValues.Contains(moduleSettingsValue))
                {
                    moduleValues.Remove(moduleSettingsValue);
                }
                moduleValues.Add(moduleSettingsValue);
            }

            /// <summary>
            /// Works as an optional override. When no entry has propertyName, value keeps the
            /// caller's current content; otherwise value receives the stored object converted to T.
            /// </summary>
            public void ModifyValue<T>(string propertyName, ref T value)
            {
                ModuleItemSettingsValue moduleSettingsValue = GetModuleSettingsValue(propertyName);
                if (moduleSettingsValue == null) return;

                // Convert.ChangeType can throw for values that cannot convert. For example, asking
                // for int under a key holding "€" raises FormatException.
                value = (T)Convert.ChangeType(moduleSettingsValue.PropertyValue, typeof(T));
            }

            /// <summary>
            /// A linear search that returns the first match. Since adds keep names unique, that
            /// match is the only one, and null signals an absent name.
            /// </summary>
            private ModuleItemSettingsValue GetModuleSettingsValue(string propertyName)
            {
                foreach (ModuleItemSettingsValue value in moduleValues)
                {
                    if (value.PropertyName == propertyName) return value;
                }
                return null;
            }

            /// <summary>
            /// A single name, type and value triple, immutable after construction. Two items count
            /// as equal whenever their names match, whatever their types or values are.
            /// </summary>
            internal class ModuleItemSettingsValue
            {
                public string PropertyName { get; private set; }
                public Type PropertyType { get; private set; }
                public object PropertyValue { get; private set; }

                public ModuleItemSettingsValue(string propertyName, Type propertyType, object propertyValue)
                {
                    PropertyName = propertyName;
                    PropertyType = propertyType;
                    PropertyValue = propertyValue;
                }

                public override bool Equals(object obj)
                {
                    var value = obj as ModuleItemSettingsValue;
                    return value != null && PropertyName == value.PropertyName;
                }

                /// <summary>
                /// The hash depends only on PropertyName, which keeps it consistent with Equals.
                /// </summary>
                public override int GetHashCode()
                {
                    return 487910435 + EqualityComparer<string>.Default.GetHashCode(PropertyName);
                }
            }
        }
    }
}
