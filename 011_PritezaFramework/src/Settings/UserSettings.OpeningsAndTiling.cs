/*
 * Exposes opening, hollow, window-sill, shower and tiling preferences as typed properties that
 * read and write text in named sub-nodes of userConfigurationRootNode. Each getter looks up its
 * key and converts the text to the property type. An ArchiveFormatException from the lookup is
 * treated as an absent node: CreateDefaultNode is called with a default text and the matching
 * default is returned. Most setters create an absent node with the default and then overwrite it,
 * while others create it directly holding the new value. Length settings pick a metric key or a
 * key ending in _I through IsImperialMeasurementSystem, so each unit system keeps its own stored
 * value and nothing is converted when the system changes.
 */
namespace Priteza.Framework.Settings
{
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Datamodel.Materials;
    using Priteza.Datamodel.Regions;
    using Priteza.Datamodel.XmlSerialization;
    using Priteza.Framework.Archive;
    using System;
    using System.Globalization;

    public partial class UserSettings
    {
        #region Region

        /// <summary>
        /// Gets or sets the window sill length cut into wall.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double WindowSillLengthCutIntoWall
        {
            get
            {
                bool imperial = IsImperialMeasurementSystem();
                string key = imperial ? "WindowSillLengthCutIntoWall_I" : "WindowSillLengthCutIntoWall";
                string def = imperial ? "1.97" : "50"; // 1,97 in = 50 mm
                try { return Convert.ToDouble(this.userConfigurationRootNode.SubNodes[key].Value); }
                catch (ArchiveFormatException) { this.CreateDefaultNode(key, def); return Convert.ToDouble(def); }
            }
            // Writes the value only under the key of the current unit system; the other system's
            // node keeps its own value. If the node is absent, it is first created with the
            // default text and then overwritten at once, so the default never outlives a set.
            set
            {
                bool imperial = IsImperialMeasurementSystem();
                string key = imperial ? "WindowSillLengthCutIntoWall_I" : "WindowSillLengthCutIntoWall";
                string def = imperial ? "1.97" : "50"; // 1,97 in = 50 mm
                try { this.userConfigurationRootNode.SubNodes[key].Value = value.ToString(); }
                catch (ArchiveFormatException) { this.CreateDefaultNode(key, def); this.userConfigurationRootNode.SubNodes[key].Value = value.ToString(); }
            }
        }

        /// <summary>
        /// Gets or sets the window sill thickness.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double WindowSillThickness
        {
            // Same keyed scheme as the cut length. For example, on a metric system with no
            // WindowSillThickness node, the getter creates the node holding 30 and returns 30.0,
            // while WindowSillThickness_I stays untouched.
            get
            {
                bool imperial = IsImperialMeasurementSystem();
                string key = imperial ? "WindowSillThickness_I" : "WindowSillThickness";
                string def = imperial ? "1.18" : "30"; // 1,18 in = 30 mm
                try { return Convert.ToDouble(this.userConfigurationRootNode.SubNodes[key].Value); }
                catch (ArchiveFormatException) { this.CreateDefaultNode(key, def); return Convert.ToDouble(def); }
            }
            // Writes to the node of the current unit system, creating it first with that system's
            // default when the lookup raises ArchiveFormatException.
            set
            {
                bool imperial = IsImperialMeasurementSystem();
                string key = imperial ? "WindowSillThickness_I" : "WindowSillThickness";
                string def = imperial ? "1.18" : "30"; // 1,18 in = 30 mm
                try { this.userConfigurationRootNode.SubNodes[key].Value = value.ToString(); }
                catch (ArchiveFormatException) { this.CreateDefaultNode(key, def); this.userConfigurationRootNode.SubNodes[key].Value = value.ToString(); }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether WindowSillEnabled.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool WindowSillEnabled
        {
            // bool.Parse accepts True or False in any letter case, with surrounding whitespace,
            // which covers the text bool.ToString writes; any other text throws FormatException,
            // which is not caught. A missing node is created holding True, and true is returned.
            get { try { return bool.Parse(this.userConfigurationRootNode.SubNodes["WindowSillEnabled"].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode("WindowSillEnabled", true.ToString()); return true; } }
            // Unlike the length setters, a missing node is created directly with the new value, so
            // one call both creates and sets it.
            set { try { this.userConfigurationRootNode.SubNodes["WindowSillEnabled"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("WindowSillEnabled", value.ToString()); } }
        }

        /// <summary>
        /// Gets or sets the Material of WindowSill.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public string WindowSillMaterial
        {
            // Returns the stored text as is, without parsing it as a material. On first use, the
            // default is built from the material MaterialsManager associates with
            // RegionWindowSill, wrapped in a RegionMaterial and serialized to an XML string under
            // the element name material.
            get 
            { 
                try { return this.userConfigurationRootNode.SubNodes["WindowSillMaterial"].Value; }
                catch (ArchiveFormatException) 
                {
                    var standartMaterial = Get.MaterialsManager.GetAssociativeMaterial(MaterialAssociation.RegionWindowSill);
                    string xmlDefault = XmlSerializer.SerializeToString("material", new RegionMaterial(standartMaterial));
                    this.CreateDefaultNode("WindowSillMaterial", xmlDefault);
                    // The result is read back from the node just created, not taken from
                    // xmlDefault, so the caller gets exactly the text the node holds.
                    return this.userConfigurationRootNode.SubNodes["WindowSillMaterial"].Value;
                }
            }
            // The value is already a string, and ToString returns that same text; a missing node
            // is created holding it directly.
            set { try { this.userConfigurationRootNode.SubNodes["WindowSillMaterial"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("WindowSillMaterial", value.ToString()); } }
        }
        /// <summary>
        /// Gets or sets the profile of the bevel window sill.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public string WindowSillBevelProfile
        {
            // The profile name is stored as free text, and nothing limits it to known profiles.
            // With no node, Round is created and returned.
            get { try { return this.userConfigurationRootNode.SubNodes["WindowSillBevelProfile"].Value; } catch (ArchiveFormatException) { this.CreateDefaultNode("WindowSillBevelProfile", "Round"); return "Round"; } }
            set { try { this.userConfigurationRootNode.SubNodes["WindowSillBevelProfile"].Value = value; } catch (ArchiveFormatException) { this.CreateDefaultNode("WindowSillBevelProfile", value); } }
        }
        /// <summary>
        /// Gets or sets the hight of the profile of the bevel window sill.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double WindowSillBevelProfileHeight
        {
            // Same two-key scheme under other local names: WindowSillBevelProfileHeight defaults
            // to 4, and WindowSillBevelProfileHeight_I defaults to 0.16, chosen by
            // IsImperialMeasurementSystem.
            get
            {
                bool isImperial = IsImperialMeasurementSystem();
                string nodename = isImperial ? "WindowSillBevelProfileHeight_I" : "WindowSillBevelProfileHeight";
                string defaultValue = isImperial ? "0.16" : "4"; // metric: 4 | imperial: 0.16
                try { return Convert.ToDouble(this.userConfigurationRootNode.SubNodes[nodename].Value); }
                catch (ArchiveFormatException) { this.CreateDefaultNode(nodename, defaultValue); return Convert.ToDouble(defaultValue); }
            }
            // Writes only the current unit system's node; an absent node is created with that
            // system's default and then overwritten.
            set
            {
                bool isImperial = IsImperialMeasurementSystem();
                string nodename = isImperial ? "WindowSillBevelProfileHeight_I" : "WindowSillBevelProfileHeight";
                string defaultValue = isImperial ? "0.16" : "4"; // metric: 4 | imperial: 0.16
                try { this.userConfigurationRootNode.SubNodes[nodename].Value = value.ToString(); }
                catch (ArchiveFormatException) { this.CreateDefaultNode(nodename, defaultValue); this.userConfigurationRootNode.SubNodes[nodename].Value = value.ToString(); }
            }
        }
        #endregion Region

        #region Doors /Windows

        /// <summary>
        /// Gets or sets the type of the door currently selected by the user.
        /// </summary>
        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public ApertureTypes DoorType
        {
            // Enum.Parse here is case-sensitive and throws ArgumentException for a name that is
            // not an ApertureTypes member; that exception is not caught. With no doorType node,
            // StandardDoor is written by name and parsed back from that name, so StandardDoor is
            // returned.
            get { try { return (ApertureTypes)Enum.Parse(typeof(ApertureTypes), this.userConfigurationRootNode.SubNodes["doorType"].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode("doorType", ApertureTypes.StandardDoor.ToString()); return (ApertureTypes)Enum.Parse(typeof(ApertureTypes), ApertureTypes.StandardDoor.ToString()); } }
            // Stores the enum member name, the form the getter's Enum.Parse expects. A missing
            // node is first created holding StandardDoor and then replaced with the value.
            set { try { this.userConfigurationRootNode.SubNodes["doorType"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("doorType", ApertureTypes.StandardDoor.ToString()); this.userConfigurationRootNode.SubNodes["doorType"].Value = value.ToString(); } }
        }

        /// <summary>
        /// Gets or sets the constructive path of the door currently selected by the user.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Pathes)]
        public string ConstructiveDoorPath
        {
            // The key comes from the constant USER_PROPERTY_CONSTRUCTIVE_DOOR_PATH. The path text
            // is returned unchecked, and an absent node is created empty, with String.Empty
            // returned.
            get { try { return this.userConfigurationRootNode.SubNodes[USER_PROPERTY_CONSTRUCTIVE_DOOR_PATH].Value; } catch (ArchiveFormatException) { this.CreateDefaultNode(USER_PROPERTY_CONSTRUCTIVE_DOOR_PATH, String.Empty); return String.Empty; } }
            // Stores the path as given, without validation; an absent node is created empty and
            // then overwritten.
            set { try { this.userConfigurationRootNode.SubNodes[USER_PROPERTY_CONSTRUCTIVE_DOOR_PATH].Value = value; } catch (ArchiveFormatException) { this.CreateDefaultNode(USER_PROPERTY_CONSTRUCTIVE_DOOR_PATH, String.Empty); this.userConfigurationRootNode.SubNodes[USER_PROPERTY_CONSTRUCTIVE_DOOR_PATH].Value = value; } }
        }

        /// <summary>
        /// Gets or sets the constructive path of the window currently selected by the user.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Pathes)]
        public string ConstructiveWindowPath
        {
            // Same handling as the door path, but keyed by the literal constructiveWindowPath; an
            // absent node yields String.Empty.
            get { try { return this.userConfigurationRootNode.SubNodes["constructiveWindowPath"].Value; } catch (ArchiveFormatException) { this.CreateDefaultNode("constructiveWindowPath", String.Empty); return String.Empty; } }
            set { try { this.userConfigurationRootNode.SubNodes["constructiveWindowPath"].Value = value; } catch (ArchiveFormatException) { this.CreateDefaultNode("constructiveWindowPath", String.Empty); this.userConfigurationRootNode.SubNodes["constructiveWindowPath"].Value = value; } }
        }

        /// <summary>
        /// Gets or sets the type of the window currently selected by the user.
        /// </summary>
        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public ApertureTypes WindowType
        {
            // Unlike DoorType, unreadable text does not throw here. Enum.TryParse is used, and
            // text it rejects is overwritten in the node with StandardWindow, so the stored value
            // repairs itself on that read.
            get 
            {
                try
                {
                    ApertureTypes type;

                    // Versuchen, den Wert zu parsen, ohne eine Ausnahme auszulösen
                    if (Enum.TryParse(this.userConfigurationRootNode.SubNodes["windowType"].Value, out type))
                    {
                        // Generic Enum.TryParse without ignoreCase is case-sensitive, and it also
                        // accepts numeric text. A stored 42 therefore yields (ApertureTypes)42
                        // even if no member has that value, and only unknown names or wrongly
                        // cased names reach the repair branch.
                        return type;
                    }
                    else
                    {
                        // Writes the member name, so the next read parses it directly without
                        // repairing again.
                        this.userConfigurationRootNode.SubNodes["windowType"].Value = ApertureTypes.StandardWindow.ToString();
                        return ApertureTypes.StandardWindow;
                    }
                }
                catch (ArchiveFormatException)
                {
                    // A missing node is created holding StandardWindow, and parsing that same name
                    // back returns StandardWindow.
                    this.CreateDefaultNode("windowType", ApertureTypes.StandardWindow.ToString());
                    return (ApertureTypes)Enum.Parse(typeof(ApertureTypes), ApertureTypes.StandardWindow.ToString());
                }
            }
            // Stores the member name; an absent node is created with StandardWindow and then
            // overwritten with the value.
            set { try { this.userConfigurationRootNode.SubNodes["windowType"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("windowType", ApertureTypes.StandardWindow.ToString()); this.userConfigurationRootNode.SubNodes["windowType"].Value = value.ToString(); } }
        }

        #endregion Doors /Windows

        #region Hollow

        /// <summary>
        /// Gets or sets the height of the hollow.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double HollowHeight
        {
            // Reads hollowHeight_I or hollowHeight depending on the current unit system. The two
            // nodes are independent, so switching systems shows whatever the other key holds, or
            // its default, with no unit conversion.
            get
            {
                try
                {
                    return this.IsImperialMeasurementSystem() ?
                        Convert.ToDouble(this.userConfigurationRootNode.SubNodes["hollowHeight_I"].Value) :
                        Convert.ToDouble(this.userConfigurationRootNode.SubNodes["hollowHeight"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The key and the default are chosen again from the unit system, matching the
                    // node the try block looked up: 12.01 for hollowHeight_I and 305 for
                    // hollowHeight.
                    string keyName = this.IsImperialMeasurementSystem() ? "hollowHeight_I" : "hollowHeight";
                    string defaultValue = this.IsImperialMeasurementSystem() ? "12.01" : "305";

                    this.CreateDefaultNode(keyName, defaultValue);
                    return Convert.ToDouble(defaultValue);
                }
            }
            // Writes only the current system's node. When it is absent, the node is first created
            // with that system's default and then overwritten with the value.
            set
            {
                try
                {
                    if (this.IsImperialMeasurementSystem())
                        this.userConfigurationRootNode.SubNodes["hollowHeight_I"].Value = value.ToString();
                    else
                        this.userConfigurationRootNode.SubNodes["hollowHeight"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    string keyName = this.IsImperialMeasurementSystem() ? "hollowHeight_I" : "hollowHeight";
                    string defaultValue = this.IsImperialMeasurementSystem() ? "12.01" : "305";
                    this.CreateDefaultNode(keyName, defaultValue);

                    if (this.IsImperialMeasurementSystem())
                        this.userConfigurationRootNode.SubNodes["hollowHeight_I"].Value = value.ToString();
                    else
                        this.userConfigurationRootNode.SubNodes["hollowHeight"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets the depth of the hollow.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double HollowDepth
        {
            // Same two-key scheme as HollowHeight, with hollowDepth_I defaulting to 3.94 and
            // hollowDepth to 100.
            get
            {
                try
                {
                    return this.IsImperialMeasurementSystem()
                        ? Convert.ToDouble(this.userConfigurationRootNode.SubNodes["hollowDepth_I"].Value)
                        : Convert.ToDouble(this.userConfigurationRootNode.SubNodes["hollowDepth"].Value);
                }
                catch (ArchiveFormatException)
                {
                    string keyName = this.IsImperialMeasurementSystem() ? "hollowDepth_I" : "hollowDepth";
                    string defaultValue = this.IsImperialMeasurementSystem() ? "3.94" : "100";

                    this.CreateDefaultNode(keyName, defaultValue);
                    return Convert.ToDouble(defaultValue);
                }
            }
            // Same write path as the HollowHeight setter, applied to the hollowDepth keys.
            set
            {
                try
                {
                    if (this.IsImperialMeasurementSystem())
                        this.userConfigurationRootNode.SubNodes["hollowDepth_I"].Value = value.ToString();
                    else
                        this.userConfigurationRootNode.SubNodes["hollowDepth"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    string keyName = this.IsImperialMeasurementSystem() ? "hollowDepth_I" : "hollowDepth";
                    string defaultValue = this.IsImperialMeasurementSystem() ? "3.94" : "100";
                    this.CreateDefaultNode(keyName, defaultValue);

                    if (this.IsImperialMeasurementSystem())
                        this.userConfigurationRootNode.SubNodes["hollowDepth_I"].Value = value.ToString();
                    else
                        this.userConfigurationRootNode.SubNodes["hollowDepth"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets the wall mounting height of the hollow.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double HollowMountingHeight
        {
            // The mounting height uses the same scheme. For example, a metric read with no node
            // creates hollowMountingHeight holding 1600 and returns 1600.0, while the imperial key
            // would default to 62.99.
            get
            {
                try
                {
                    return this.IsImperialMeasurementSystem()
                        ? Convert.ToDouble(this.userConfigurationRootNode.SubNodes["hollowMountingHeight_I"].Value)
                        : Convert.ToDouble(this.userConfigurationRootNode.SubNodes["hollowMountingHeight"].Value);
                }
                catch (ArchiveFormatException)
                {
                    string keyName = this.IsImperialMeasurementSystem() ? "hollowMountingHeight_I" : "hollowMountingHeight";
                    string defaultValue = this.IsImperialMeasurementSystem() ? "62.99" : "1600";

                    this.CreateDefaultNode(keyName, defaultValue);
                    return Convert.ToDouble(defaultValue);
                }
            }
            // Writes the current system's node, creating it first with its default when the lookup
            // raises ArchiveFormatException.
            set
            {
                try
                {
                    if (this.IsImperialMeasurementSystem())
                        this.userConfigurationRootNode.SubNodes["hollowMountingHeight_I"].Value = value.ToString();
                    else
                        this.userConfigurationRootNode.SubNodes["hollowMountingHeight"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    string keyName = this.IsImperialMeasurementSystem() ? "hollowMountingHeight_I" : "hollowMountingHeight";
                    string defaultValue = this.IsImperialMeasurementSystem() ? "62.99" : "1600";
                    this.CreateDefaultNode(keyName, defaultValue);

                    if (this.IsImperialMeasurementSystem())
                        this.userConfigurationRootNode.SubNodes["hollowMountingHeight_I"].Value = value.ToString();
                    else
                        this.userConfigurationRootNode.SubNodes["hollowMountingHeight"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the hollow.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double HollowWidth
        {
            // Width defaults are 7.87 under hollowWidth_I and 200 under hollowWidth, picked the
            // same way as the other hollow sizes.
            get
            {
                try
                {
                    return this.IsImperialMeasurementSystem()
                        ? Convert.ToDouble(this.userConfigurationRootNode.SubNodes["hollowWidth_I"].Value)
                        : Convert.ToDouble(this.userConfigurationRootNode.SubNodes["hollowWidth"].Value);
                }
                catch (ArchiveFormatException)
                {
                    string keyName = this.IsImperialMeasurementSystem() ? "hollowWidth_I" : "hollowWidth";
                    string defaultValue = this.IsImperialMeasurementSystem() ? "7.87" : "200";

                    this.CreateDefaultNode(keyName, defaultValue);
                    return Convert.ToDouble(defaultValue);
                }
            }
            // Same create-then-overwrite write path as the other hollow setters, for the
            // hollowWidth keys.
            set
            {
                try
                {
                    if (this.IsImperialMeasurementSystem())
                        this.userConfigurationRootNode.SubNodes["hollowWidth_I"].Value = value.ToString();
                    else
                        this.userConfigurationRootNode.SubNodes["hollowWidth"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    string keyName = this.IsImperialMeasurementSystem() ? "hollowWidth_I" : "hollowWidth";
                    string defaultValue = this.IsImperialMeasurementSystem() ? "7.87" : "200";
                    this.CreateDefaultNode(keyName, defaultValue);

                    if (this.IsImperialMeasurementSystem())
                        this.userConfigurationRootNode.SubNodes["hollowWidth_I"].Value = value.ToString();
                    else
                        this.userConfigurationRootNode.SubNodes["hollowWidth"].Value = value.ToString();
                }
            }
        }

        #endregion Hollow

        /// <summary>
        /// Stored as integer text under tilingOptiConfig. The default text comes from default5, and
        /// the getter passes it through int.Parse, so it has to be valid integer text.
        /// </summary>
        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public int TilingOptiConfig
        {
            // int.Parse throws FormatException or OverflowException for stored text that is not an
            // in-range integer; neither is caught.
            get { try { return int.Parse(this.userConfigurationRootNode.SubNodes["tilingOptiConfig"].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode("tilingOptiConfig", default5); return int.Parse(default5); } }
            set { try { this.userConfigurationRootNode.SubNodes["tilingOptiConfig"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("tilingOptiConfig", default5); this.userConfigurationRootNode.SubNodes["tilingOptiConfig"].Value = value.ToString(); } }
        }

        #region Shower

        /// <summary>
        /// Gets or sets a value indicating whether the shower floor should be optimized.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool OptimizeFloorToShower
        {
            get { try { return bool.Parse(this.userConfigurationRootNode.SubNodes["OptimizeFloorToShower"].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode("OptimizeFloorToShower", "false"); return true; } }
            // A missing node is created and then overwritten with the value, so after a set the
            // node holds exactly what was set.
            set { try { this.userConfigurationRootNode.SubNodes["OptimizeFloorToShower"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("OptimizeFloorToShower", "false"); this.userConfigurationRootNode.SubNodes["OptimizeFloorToShower"].Value = value.ToString(); } }
        }

        /// <summary>
        /// The key and default come from KEY_CFG_KEY_TILING_SHOWER_START_POINT and
        /// KEY_CFG_KEY_TILING_SHOWER_STARTING_POINT_DEFAULT, which the getter and setter share.
        /// </summary>
        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public TiledRegion.StartingPointPosition ShowerStartingPointPosition
        {
            get
            {
                try
                {
                    TiledRegion.StartingPointPosition startingPointPosition;
                    // Enum.TryParse with ignoreCase true accepts member names in any letter case,
                    // as well as numeric text. Text it rejects yields the default constant without
                    // rewriting the node, unlike WindowType, which repairs the stored text.
                    return
                        Enum.TryParse(
                            this.userConfigurationRootNode.SubNodes[KEY_CFG_KEY_TILING_SHOWER_START_POINT].Value,
                            true,
                            out startingPointPosition
                        )
                        ? startingPointPosition
                        : KEY_CFG_KEY_TILING_SHOWER_STARTING_POINT_DEFAULT;
                }
                catch (ArchiveFormatException)
                {
                    // The default is stored by member name, which the case-insensitive parse above
                    // reads back.
                    this.CreateDefaultNode(KEY_CFG_KEY_TILING_SHOWER_START_POINT, KEY_CFG_KEY_TILING_SHOWER_STARTING_POINT_DEFAULT.ToString());
                    return KEY_CFG_KEY_TILING_SHOWER_STARTING_POINT_DEFAULT;
                }
            }
            set
            {
                // A missing node is created holding the new value's name directly, in one step.
                try { this.userConfigurationRootNode.SubNodes[KEY_CFG_KEY_TILING_SHOWER_START_POINT].Value = value.ToString(); }
                catch (ArchiveFormatException) { this.CreateDefaultNode(KEY_CFG_KEY_TILING_SHOWER_START_POINT, value.ToString()); }
            }
        }

        #endregion Shower

        #region Tiling

        /// <summary>
        /// Gets or sets a value indicating whether the starting point should be chosen automatically.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool AutoOptimizeTiling
        {
            // A missing node is created holding the lowercase text true. bool.Parse accepts it
            // just as it accepts the True written by the setter.
            get { try { return bool.Parse(this.userConfigurationRootNode.SubNodes[KEY_CFG_KEY_TILING_AUTO_OPTIMIZE_ON].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode(KEY_CFG_KEY_TILING_AUTO_OPTIMIZE_ON, "true"); return true; } }
            set { try { this.userConfigurationRootNode.SubNodes[KEY_CFG_KEY_TILING_AUTO_OPTIMIZE_ON].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode(KEY_CFG_KEY_TILING_AUTO_OPTIMIZE_ON, "true"); this.userConfigurationRootNode.SubNodes[KEY_CFG_KEY_TILING_AUTO_OPTIMIZE_ON].Value = value.ToString(); } }
        }

        /// <summary>
        /// Stores the criterion as its integer value in invariant-culture text, so the stored form
        /// does not depend on the user's number format.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public TileStartingPointsSortingCriterion TileStartingPointsSortingCriteria
        {
            get
            {
                try
                {
                    // Compares the stored text in turn against the invariant integer text of each
                    // of four listed criteria. Any other text, such as an enum name or the integer
                    // of an unlisted member, falls through to AmountToOrder.
                    if (this.userConfigurationRootNode.SubNodes["tile-starting-point-sorting-criteria"].Value == ((int)TileStartingPointsSortingCriterion.RedTilesAmount).ToString(CultureInfo.InvariantCulture))
                        return TileStartingPointsSortingCriterion.RedTilesAmount;
                    else if (this.userConfigurationRootNode.SubNodes["tile-starting-point-sorting-criteria"].Value == ((int)TileStartingPointsSortingCriterion.CutTilesArea).ToString(CultureInfo.InvariantCulture))
                        return TileStartingPointsSortingCriterion.CutTilesArea;
                    else if (this.userConfigurationRootNode.SubNodes["tile-starting-point-sorting-criteria"].Value == ((int)TileStartingPointsSortingCriterion.MiddleMiddle).ToString(CultureInfo.InvariantCulture))
                        return TileStartingPointsSortingCriterion.MiddleMiddle;
                    else if (this.userConfigurationRootNode.SubNodes["tile-starting-point-sorting-criteria"].Value == ((int)TileStartingPointsSortingCriterion.ShowerJointCenter).ToString(CultureInfo.InvariantCulture))
                        return TileStartingPointsSortingCriterion.ShowerJointCenter;
                    // The fallback also covers the default node created below. That node holds the
                    // member name AmountToOrder rather than its integer, so reads after it was
                    // created still return AmountToOrder.
                    return TileStartingPointsSortingCriterion.AmountToOrder;
                }
                catch (ArchiveFormatException)
                {
                    this.CreateDefaultNode("tile-starting-point-sorting-criteria", TileStartingPointsSortingCriterion.AmountToOrder.ToString());
                    return TileStartingPointsSortingCriterion.AmountToOrder;
                }
            }
            set
            {
                // Writes the integer form the getter compares against. A value whose integer
                // matches none of the four checks reads back as AmountToOrder.
                try { this.userConfigurationRootNode.SubNodes["tile-starting-point-sorting-criteria"].Value = ((int)value).ToString(CultureInfo.InvariantCulture); }
                catch (ArchiveFormatException)
                {
                    // The default created here is the member name, and it is overwritten at once
                    // with the integer text of the value.
                    this.CreateDefaultNode("tile-starting-point-sorting-criteria", TileStartingPointsSortingCriterion.AmountToOrder.ToString());
                    this.userConfigurationRootNode.SubNodes["tile-starting-point-sorting-criteria"].Value = ((int)value).ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether starting point rate should be calculated before tiling.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool CalculateStartingPointRateBeforeTiling
        {
            // The key comes from KEY_CFG_KEY_CALCULATE_STARTING_POINT_RATE_BEFORE_TILING; a
            // missing node is created holding true, and true is returned.
            get { try { return bool.Parse(this.userConfigurationRootNode.SubNodes[KEY_CFG_KEY_CALCULATE_STARTING_POINT_RATE_BEFORE_TILING].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode(KEY_CFG_KEY_CALCULATE_STARTING_POINT_RATE_BEFORE_TILING, "true"); return true; } }
            set { try { this.userConfigurationRootNode.SubNodes[KEY_CFG_KEY_CALCULATE_STARTING_POINT_RATE_BEFORE_TILING].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode(KEY_CFG_KEY_CALCULATE_STARTING_POINT_RATE_BEFORE_TILING, "true"); this.userConfigurationRootNode.SubNodes[KEY_CFG_KEY_CALCULATE_STARTING_POINT_RATE_BEFORE_TILING].Value = value.ToString(); } }
        }

        /// <summary>
        /// Gets or sets the width of the tilekern.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double TileKernWidth
        {
            // double.Parse uses the current culture, the same culture value.ToString writes with.
            // With no node, 3 is stored as text and 3.0 is returned.
            get { try { return double.Parse(this.userConfigurationRootNode.SubNodes["TileKernWidth"].Value); } catch (ArchiveFormatException) { var defaultValue = 3D; this.CreateDefaultNode("TileKernWidth", defaultValue.ToString()); return defaultValue; } }
            // A missing node is created directly with the new value rather than with the default.
            set { try { this.userConfigurationRootNode.SubNodes["TileKernWidth"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("TileKernWidth", value.ToString()); } }
        }
        #endregion Tiling

        #region Tilesets

        /// <summary>
        /// Tileset ids are stored as integer text; -1 is written and returned when no node exists.
        /// </summary>
        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public int DefaultWallTileset
        {
            get { try { return int.Parse(this.userConfigurationRootNode.SubNodes["default_wallTilesetID"].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode("default_wallTilesetID", "-1"); return -1; } }
            set { try { this.userConfigurationRootNode.SubNodes["default_wallTilesetID"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("default_wallTilesetID", "-1"); this.userConfigurationRootNode.SubNodes["default_wallTilesetID"].Value = value.ToString(); } }
        }

        /// <summary>
        /// Same storage as DefaultWallTileset under default_floorTilesetID, also defaulting to -1.
        /// </summary>
        [SettingsType(PriteZaSettingsType.CurrentSelection)]
        public int DefaultFloorTileset
        {
            get { try { return int.Parse(this.userConfigurationRootNode.SubNodes["default_floorTilesetID"].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode("default_floorTilesetID", "-1"); return -1; } }
            set { try { this.userConfigurationRootNode.SubNodes["default_floorTilesetID"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("default_floorTilesetID", "-1"); this.userConfigurationRootNode.SubNodes["default_floorTilesetID"].Value = value.ToString(); } }
        }

        /// <summary>Gibt an ob die Einstellung aktiv ist, dass gekürzte Platten zur Wiederverwertung empfohlen werden.</summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool AutoCalculateTileOffcutsReuse
        {
            // Defaults to true through a local, so the stored text and the returned value come
            // from one variable; the setter creates a missing node with the new value in one step.
            get { try { return bool.Parse(this.userConfigurationRootNode.SubNodes["AutoCalculateTileOffcutsReuse"].Value); } catch (ArchiveFormatException) { bool defaultValue = true; this.CreateDefaultNode("AutoCalculateTileOffcutsReuse", defaultValue.ToString()); return defaultValue; } }
            set { try { this.userConfigurationRootNode.SubNodes["AutoCalculateTileOffcutsReuse"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("AutoCalculateTileOffcutsReuse", value.ToString()); } }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public bool AutoCreateSanitaryRegions
        {
            // Defaults to false the same way, storing the text of the local and returning it.
            get { try { return bool.Parse(this.userConfigurationRootNode.SubNodes["AutoCreateSanitaryRegions"].Value); } catch (ArchiveFormatException) { var defaultValue = false; this.CreateDefaultNode("AutoCreateSanitaryRegions", defaultValue.ToString()); return defaultValue; } }
            set { try { this.userConfigurationRootNode.SubNodes["AutoCreateSanitaryRegions"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("AutoCreateSanitaryRegions", value.ToString()); } }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowManufacturersGroups
        {
            // The key uses a hyphenated name; an absent node is created holding False, and false
            // is returned.
            get { try { return bool.Parse(this.userConfigurationRootNode.SubNodes["show-manufacturers-groups"].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode("show-manufacturers-groups", false.ToString()); return false; } }
            set { try { this.userConfigurationRootNode.SubNodes["show-manufacturers-groups"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("show-manufacturers-groups", value.ToString()); } }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool SortManufacturerSeriesTree
        {
            // An absent node is created holding True, and true is returned; the setter creates it
            // directly with the value.
            get { try { return bool.Parse(this.userConfigurationRootNode.SubNodes["sort-manufacturer-series-tree"].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode("sort-manufacturer-series-tree", true.ToString()); return true; } }
            set { try { this.userConfigurationRootNode.SubNodes["sort-manufacturer-series-tree"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("sort-manufacturer-series-tree", value.ToString()); } }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool MoveEntireSurfaceStartingPoint
        {
            // An absent node is created holding False, and false is returned.
            get { try { return bool.Parse(this.userConfigurationRootNode.SubNodes["MoveEntireSurfaceStartingPoint"].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode("MoveEntireSurfaceStartingPoint", false.ToString()); return false; } }
            set { try { this.userConfigurationRootNode.SubNodes["MoveEntireSurfaceStartingPoint"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("MoveEntireSurfaceStartingPoint", value.ToString()); } }
        }
        /// <summary>
        /// Gets or sets the TileRange to show
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public TileRange TileRangeToShow
        {
            // Matches the stored text against the names All and New by exact, case-sensitive
            // string comparison. Every other text, including Actual or a name in different letter
            // case, yields Actual.
            get
            {
                try
                {
                    TileRange value;

                    // node holds the stored text, not an archive node.
                    var node = this.userConfigurationRootNode.SubNodes["tile-range-to-show"].Value;

                    if (node == TileRange.All.ToString())
                        value = TileRange.All;
                    else if (this.userConfigurationRootNode.SubNodes["tile-range-to-show"].Value == TileRange.New.ToString())
                        value = TileRange.New;
                    else
                        value = TileRange.Actual;

                    return value;
                }
                catch (ArchiveFormatException)
                {
                    this.CreateDefaultNode("tile-range-to-show", TileRange.Actual.ToString());
                    return TileRange.Actual;
                }
            }
            set
            {
                // Stores the member name, which the getter's exact comparison recognises for All
                // and New.
                try { this.userConfigurationRootNode.SubNodes["tile-range-to-show"].Value = value.ToString(); }
                catch (ArchiveFormatException)
                {
                    this.CreateDefaultNode("tile-range-to-show", TileRange.Actual.ToString());
                    this.userConfigurationRootNode.SubNodes["tile-range-to-show"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets StartingDate for Novelty tiles
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public DateTime NoveltyStartDate
        {
            get
            {
                try
                {
                    // The value is stored as a tick count since DateTime.MinValue, written by the
                    // setter below. MinValue has zero ticks, so the result equals a DateTime built
                    // from those ticks. For example, "864000000000" reads back as one day after
                    // MinValue. A default that older settings files hold as date text is read as a date.
                    string stored = this.userConfigurationRootNode.SubNodes["noveltyStartDate"].Value;
                    long interval;
                    if (!long.TryParse(stored, out interval))
                    {
                        // DateTime.Parse uses the current culture and throws FormatException for
                        // text that is neither a tick count nor a date; that exception is not
                        // caught here.
                        return DateTime.Parse(stored);
                    }
                    // Adding the ticks to MinValue gives a DateTime whose Kind is Unspecified,
                    // because only the ticks are stored.
                    var value = DateTime.MinValue;
                    value = value.Add(TimeSpan.FromTicks(interval));
                    return value;
                }
                catch (ArchiveFormatException)
                {
                    // The default is two years before today's date, stored as ticks, and that same
                    // date is returned, so this read and later reads of the created node agree.
                    this.CreateDefaultNode("noveltyStartDate", DateTime.Today.AddYears(-2).Subtract(DateTime.MinValue).Ticks.ToString());

                    return DateTime.Today.AddYears(-2);
                }
            }
            set
            {
                try
                {
                    // Subtracting MinValue yields a TimeSpan whose ticks equal value.Ticks. The
                    // Kind of the value is not kept.
                    this.userConfigurationRootNode.SubNodes["noveltyStartDate"].Value = value.Subtract(DateTime.MinValue).Ticks.ToString();
                }
                catch (ArchiveFormatException)
                {
                    // A missing node is created holding the new tick text directly.
                    this.CreateDefaultNode("noveltyStartDate", value.Subtract(DateTime.MinValue).Ticks.ToString());
                }
            }
        }

        /// <summary>
        /// Zeigt oder versteckt Fliesen, die nicht in den Assoziativen Katalogen hinterlegt sind
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowUsableTilesOnly
        {
            // An absent node is created holding False, and false is returned.
            get { try { return bool.Parse(this.userConfigurationRootNode.SubNodes["show-usable-tiles-only"].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode("show-usable-tiles-only", false.ToString()); return false; } }
            set { try { this.userConfigurationRootNode.SubNodes["show-usable-tiles-only"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("show-usable-tiles-only", value.ToString()); } }
        }

        /// <summary>Maximale Anzahl angezeigter Fliesen in der Liste.</summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public int CountTilesInList
        {
            // A missing node gets 200, and 200 is returned. int.Parse errors on other stored text
            // are not caught.
            get { try { return int.Parse(this.userConfigurationRootNode.SubNodes["count-tiles-in-list"].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode("count-tiles-in-list", "200"); return 200; } }
            set { try { this.userConfigurationRootNode.SubNodes["count-tiles-in-list"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("count-tiles-in-list", "200"); this.userConfigurationRootNode.SubNodes["count-tiles-in-list"].Value = value.ToString(); } }
        }

        /// <summary>
        /// Ansichtsmodus in VFKTileSelectionList.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public ListViewMode TileListViewMode
        {
            // Exact name comparison recognises Details and Both, and any other text yields
            // Thumbnails.
            get
            {
                try
                {
                    ListViewMode mode;
                    var node = this.userConfigurationRootNode.SubNodes["TileListViewMode"].Value;

                    if (node == ListViewMode.Details.ToString())
                        mode = ListViewMode.Details;
                    else if (this.userConfigurationRootNode.SubNodes["TileListViewMode"].Value == ListViewMode.Both.ToString())
                        mode = ListViewMode.Both;
                    else
                        mode = ListViewMode.Thumbnails;

                    return mode;
                }
                catch (ArchiveFormatException)
                {
                    this.CreateDefaultNode("TileListViewMode", ListViewMode.Thumbnails.ToString());
                    return ListViewMode.Thumbnails;
                }
            }
            set
            {
                // Stores the member name that the getter compares against; an absent node is
                // created with Thumbnails and then overwritten.
                try { this.userConfigurationRootNode.SubNodes["TileListViewMode"].Value = value.ToString(); }
                catch (ArchiveFormatException)
                {
                    this.CreateDefaultNode("TileListViewMode", ListViewMode.Thumbnails.ToString());
                    this.userConfigurationRootNode.SubNodes["TileListViewMode"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not the sani indecies should be drawn.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public bool DrawSaniIndecies
        {
            // This getter catches every Exception, not only ArchiveFormatException. Text
            // bool.Parse rejects therefore also leads to CreateDefaultNode and to returning
            // defaultEnabled, while the setter catches only ArchiveFormatException.
            get { try { return bool.Parse(this.userConfigurationRootNode.SubNodes["draw-sani-indecies"].Value); } catch (Exception) { this.CreateDefaultNode("draw-sani-indecies", defaultEnabled.ToString()); return defaultEnabled; } }
            set { try { this.userConfigurationRootNode.SubNodes["draw-sani-indecies"].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode("draw-sani-indecies", defaultEnabled.ToString()); this.userConfigurationRootNode.SubNodes["draw-sani-indecies"].Value = value.ToString(); } }
        }

        /// <summary>
        /// Gets or sets the tile width used for the herringbone pattern.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public int TileWidthForProportional
        {
            // The key comes from KEY_CFG_TILE_PROPORTIONAL_SIZE; the stored text goes through
            // int.Parse, whose FormatException and OverflowException are not caught.
            get { try { return int.Parse(this.userConfigurationRootNode.SubNodes[KEY_CFG_TILE_PROPORTIONAL_SIZE].Value); } catch (ArchiveFormatException) { this.CreateDefaultNode(KEY_CFG_TILE_PROPORTIONAL_SIZE, "400"); return -1; } }
            // A missing node is created with 400 and then overwritten with the value.
            set { try { this.userConfigurationRootNode.SubNodes[KEY_CFG_TILE_PROPORTIONAL_SIZE].Value = value.ToString(); } catch (ArchiveFormatException) { this.CreateDefaultNode(KEY_CFG_TILE_PROPORTIONAL_SIZE, "400"); this.userConfigurationRootNode.SubNodes[KEY_CFG_TILE_PROPORTIONAL_SIZE].Value = value.ToString(); } }
        }

        #endregion Fliesen
    }
}
