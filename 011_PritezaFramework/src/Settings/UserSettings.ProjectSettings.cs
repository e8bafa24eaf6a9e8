/*
 * Exposes project-level preferences as typed properties on the partial UserSettings class, each
 * backed by a text entry in userConfigurationRootNode.SubNodes. Every getter looks up its entry
 * and parses the text into a Color, enum, number, bool or string, and every setter formats the
 * value back into text. When the lookup or assignment throws ArchiveFormatException,
 * CreateDefaultNode writes a default entry first and the access is repeated once, or the default
 * is returned directly. Colours are stored as comma-separated channels, enums as integers or
 * names, and numbers through culture-dependent ToString and Parse. Only the AutoHideWallsAndCeil
 * setter raises a change notification.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Framework.Archive;
using Priteza.Framework.Settings;
namespace Priteza.Framework.Settings
{
    public partial class UserSettings
    {
        #region Murals Project Settings
        /// <summary>
        /// Default text in alpha, red, green, blue order. Its first field is also the alpha used
        /// when the getter upgrades a three-part value, so that field must parse as a byte.
        /// </summary>
        private const string DefaultMuralSolidColor = "76, 169, 169, 169";

        /// <summary>
        /// Unlike the hatched-line colours, this setting keeps alpha. It does so by storing four
        /// parts instead of three.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color MuralBuildingMaterialSolidColor
        {
            get
            {
                try
                {
                    // The key comes from nameof, so renaming the property changes the archive key,
                    // and values saved under the old name are no longer found.
                    string value = userConfigurationRootNode.SubNodes[nameof(MuralBuildingMaterialSolidColor)].Value;
                    // Splitting on the comma keeps the space that follows it, as in " 169".
                    // Convert.ToInt32 accepts leading and trailing white space, so no trimming is
                    // needed.
                    string[] rgba = value.Split(',');
                    int a; int r; int g; int b;

                    // A stored value with fewer than four parts is read as red, green, blue. Alpha
                    // is then taken from the first field of the default, and the entry is
                    // rewritten in four-part form so later reads take the else branch. For
                    // example, "169, 169, 169" becomes "76, 169, 169, 169".
                    if (rgba.Length < 4)
                    {
                        // With fewer than three parts, rgba[1] or rgba[2] throws
                        // IndexOutOfRangeException, which is not caught here. An empty value
                        // splits into one empty part, and Convert.ToInt32 throws FormatException
                        // on it.
                        r = Convert.ToInt32(rgba[0]);
                        g = Convert.ToInt32(rgba[1]);
                        b = Convert.ToInt32(rgba[2]);
                        // Convert.ToByte limits alpha to 0–255 and throws outside that range.
                        a = (int)Convert.ToByte(DefaultMuralSolidColor.Split(',')[0]);
                        value = string.Format("{0}, {1}, {2}, {3}", a, r, g, b);
                        // This getter writes to the archive, so the first read of a three-part
                        // value changes the stored text for good.
                        userConfigurationRootNode.SubNodes[nameof(MuralBuildingMaterialSolidColor)].Value = value;
                    }
                    else
                    {
                        // Four-part values are stored alpha first, the same order the setter
                        // writes.
                        a = Convert.ToInt32(rgba[0]);
                        // Parts after the fourth are never read: "1, 2, 3, 4, 5" gives alpha 1,
                        // red 2, green 3, blue 4.
                        r = Convert.ToInt32(rgba[1]);
                        g = Convert.ToInt32(rgba[2]);
                        b = Convert.ToInt32(rgba[3]);
                    }
                    // Only ArchiveFormatException is caught below. A malformed number throws
                    // FormatException, and an out-of-range channel throws ArgumentException from
                    // Color.FromArgb; both reach the caller.
                    return Color.FromArgb(a, r, g, b);
                }
                catch (ArchiveFormatException)
                {
                    // A missing entry is first created with the default and then read back, so the
                    // archive holds the entry from now on.
                    CreateDefaultNode(nameof(MuralBuildingMaterialSolidColor), DefaultMuralSolidColor);
                    // The colour comes from the entry just created, not from the constant. With
                    // DefaultMuralSolidColor this yields alpha 76 and 169 on red, green and blue.
                    // A second ArchiveFormatException here is not caught.
                    string[] parts = userConfigurationRootNode.SubNodes[nameof(MuralBuildingMaterialSolidColor)].Value.Split(',');
                    int a = Convert.ToInt32(parts[0]);
                    int r = Convert.ToInt32(parts[1]);
                    int g = Convert.ToInt32(parts[2]); int b = Convert.ToInt32(parts[3]);
                    return Color.FromArgb(a, r, g, b);
                }
            }
            // The setter does not read the old value and raises no change notification.
            set
            {
                try
                {
                    // Always written as four parts in A, R, G, B order. The getter's four-part
                    // branch depends on this order.
                    string val = string.Format("{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    // For example, Color.FromArgb(128, 10, 20, 30) is stored as "128, 10, 20, 30".
                    userConfigurationRootNode.SubNodes[nameof(MuralBuildingMaterialSolidColor)].Value = val;
                }
                catch (ArchiveFormatException)
                {
                    // The entry must exist before it can be assigned, so it is created with the
                    // default and then overwritten.
                    CreateDefaultNode(nameof(MuralBuildingMaterialSolidColor), DefaultMuralSolidColor);
                    // The retry formats the value exactly as the try block does, so the stored
                    // text is the same on either path. The default written just before is
                    // overwritten at once.
                    string val = string.Format("{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes[nameof(MuralBuildingMaterialSolidColor)].Value = val;
                }
            }
        }

        /// <summary>
        /// Three-part default with 255 on every channel. Both the mural and the wall hatched-line
        /// background colours use it, so editing it changes both defaults.
        /// </summary>
        private const string DefaultHatchedLineBackColor = "255, 255, 255";

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color MuralBuildingMaterialHatchedLineBackColor
        {
            get
            {
                try
                {
                    // Only three channels are stored, so any alpha on the value passed in is
                    // dropped and reads always return an opaque colour.
                    string[] rgb = userConfigurationRootNode.SubNodes[nameof(MuralBuildingMaterialHatchedLineBackColor)].Value.Split(',');
                    // Only the first three parts are read. A four-part, alpha-first value such as
                    // "76, 169, 169, 169" would therefore be taken as red 76, green 169, blue 169.
                    int r = Convert.ToInt32(rgb[0]);
                    int g = Convert.ToInt32(rgb[1]);
                    int b = Convert.ToInt32(rgb[2]);
                    // The three-argument Color.FromArgb sets alpha to 255. It throws
                    // ArgumentException if any channel is outside 0 to 255, and that exception
                    // reaches the caller.
                    return Color.FromArgb(r, g, b);
                }
                catch (ArchiveFormatException)
                {
                    // If the lookup throws ArchiveFormatException, the entry is created with the
                    // three-part default and then read back through the same parsing steps.
                    CreateDefaultNode(nameof(MuralBuildingMaterialHatchedLineBackColor), DefaultHatchedLineBackColor);
                    string[] rgb = userConfigurationRootNode.SubNodes[nameof(MuralBuildingMaterialHatchedLineBackColor)].Value.Split(',');
                    int r = Convert.ToInt32(rgb[0]);
                    int g = Convert.ToInt32(rgb[1]);
                    int b = Convert.ToInt32(rgb[2]);
                    return Color.FromArgb(r, g, b);
                }
            }
            set
            {
                try
                {
                    // The alpha of the assigned colour is not saved.
                    string val = string.Format("{0}, {1}, {2}", value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes[nameof(MuralBuildingMaterialHatchedLineBackColor)].Value = val;
                }
                catch (ArchiveFormatException)
                {
                    // The entry is created with the default and then overwritten at once with the
                    // three channels of the assigned colour.
                    CreateDefaultNode(nameof(MuralBuildingMaterialHatchedLineBackColor), DefaultHatchedLineBackColor);
                    string val = string.Format("{0}, {1}, {2}", value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes[nameof(MuralBuildingMaterialHatchedLineBackColor)].Value = val;
                }
            }
        }

        /// <summary>
        /// Default text handed to ReadColorSetting for both the mural and the wall covering-layer
        /// line colours.
        /// </summary>
        private const string DefaultCoveringLayerLineColor = "255, 0, 0";

        /// <summary>
        /// Reading and writing go through ReadColorSetting and WriteColorSetting. The write call is
        /// not given the default text, unlike the read.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color MuralCoveringLayerLineColor { get { return ReadColorSetting(nameof(MuralCoveringLayerLineColor), DefaultCoveringLayerLineColor); } set { WriteColorSetting(value, nameof(MuralCoveringLayerLineColor)); } }
        
        /// <summary>
        /// The archive key is the constant KEY_CFG_POVERING_LAYER_LINE_STYLE_FOR_MURAL, not the
        /// property name. Renaming the property therefore leaves saved values readable.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public OutputLineStyle MuralCoveringLayerLineStyle
        {
            get
            {
                try
                {
                    // The enum is stored as its integer value, not its name. Renumbering
                    // OutputLineStyle would change the meaning of saved settings.
                    return (OutputLineStyle)int.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_POVERING_LAYER_LINE_STYLE_FOR_MURAL].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The entry is created with the text "2", the same text parsed on the next
                    // line, so the stored value and the returned value agree.
                    CreateDefaultNode(KEY_CFG_POVERING_LAYER_LINE_STYLE_FOR_MURAL, "2");
                    // The default is returned directly instead of being read back from the entry
                    // just created.
                    return (OutputLineStyle)int.Parse("2");
                }
            }
            set
            {
                try
                {
                    // The cast to int writes the member's numeric value. A member whose value is 3
                    // is stored as "3", and the getter casts that number straight back.
                    userConfigurationRootNode.SubNodes[KEY_CFG_POVERING_LAYER_LINE_STYLE_FOR_MURAL].Value = ((int)value).ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_POVERING_LAYER_LINE_STYLE_FOR_MURAL, "2");
                    userConfigurationRootNode.SubNodes[KEY_CFG_POVERING_LAYER_LINE_STYLE_FOR_MURAL].Value = ((int)value).ToString();
                }
            }
        }
        
        /// <summary>
        /// A single key serves every unit system, with default "0". WallCoveringLayerThickness
        /// instead keeps separate imperial and metric entries.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double MuralCoveringLayerThickness
        {
            get
            {
                try
                {
                    // double.Parse and ToString both use the current culture, so a value saved
                    // under one decimal separator may not parse under another.
                    return double.Parse(userConfigurationRootNode.SubNodes[nameof(MuralCoveringLayerThickness)].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(MuralCoveringLayerThickness), "0");
                    // "0" parses to zero under any culture, so this fallback cannot fail on the
                    // default text.
                    return double.Parse(userConfigurationRootNode.SubNodes[nameof(MuralCoveringLayerThickness)].Value);
                }
            }
            set
            {
                try
                {
                    // ToString uses the current culture; 2.5 is written as "2,5" where the comma
                    // is the decimal separator.
                    userConfigurationRootNode.SubNodes[nameof(MuralCoveringLayerThickness)].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(MuralCoveringLayerThickness), "0");
                    userConfigurationRootNode.SubNodes[nameof(MuralCoveringLayerThickness)].Value = value.ToString();
                }
            }
        }
        
        /// <summary>
        /// Both accessors go through the shared bool helpers, each given "false" as the default
        /// text.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool EnabledCoveringLayerForMurals { get { return ReadBoolSetting(nameof(EnabledCoveringLayerForMurals), "false"); } set { WriteBoolSetting(value, nameof(EnabledCoveringLayerForMurals), "false"); } }

        #endregion

        #region Walls Project Settings
        /// <summary>
        /// The key is the constant KEY_CFG_SELECTED_MATERIAL_FOR_WALL_CONSTRUCT, with default "3"
        /// in both fallbacks.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public uint WallBuildingMaterialId
        {
            get
            {
                try
                {
                    // The value must be a non-negative integer; uint.Parse throws on a negative or
                    // non-numeric value.
                    return uint.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_SELECTED_MATERIAL_FOR_WALL_CONSTRUCT].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The number is read back from the new entry rather than returned as a
                    // literal. It therefore follows whatever CreateDefaultNode stored.
                    CreateDefaultNode(KEY_CFG_SELECTED_MATERIAL_FOR_WALL_CONSTRUCT, "3");
                    return uint.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_SELECTED_MATERIAL_FOR_WALL_CONSTRUCT].Value);
                }
            }
            set
            {
                try
                {
                    // ToString on a uint yields only digits, so any value written here can be
                    // parsed by the getter.
                    userConfigurationRootNode.SubNodes[KEY_CFG_SELECTED_MATERIAL_FOR_WALL_CONSTRUCT].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_SELECTED_MATERIAL_FOR_WALL_CONSTRUCT, "3");
                    userConfigurationRootNode.SubNodes[KEY_CFG_SELECTED_MATERIAL_FOR_WALL_CONSTRUCT].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Initial rotation of the OpenVR room in degrees (0 by default).
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public int OpenVRRoomRotationAngle
        {
            get
            {
                try
                {
                    // int.Parse accepts negative numbers. Angles below zero or above 360 are
                    // stored and returned unchanged, with no wrapping.
                    return int.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_OPENVR_ROOM_ROTATION_ANGLE].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_OPENVR_ROOM_ROTATION_ANGLE, "0");
                    // The literal 0 is returned instead of reading the entry back. It matches the
                    // "0" written as the default.
                    return 0;
                }
            }
            set
            {
                try
                {
                    // The angle is written as a plain integer in the current culture's format.
                    userConfigurationRootNode.SubNodes[KEY_CFG_OPENVR_ROOM_ROTATION_ANGLE].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_OPENVR_ROOM_ROTATION_ANGLE, "0");
                    userConfigurationRootNode.SubNodes[KEY_CFG_OPENVR_ROOM_ROTATION_ANGLE].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Three-part default for the wall hatched-line colour. It has no alpha field.
        /// </summary>
        private const string DefaultWallHatchedLineColor = "64, 64, 64";

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color WallBuildingMaterialHatchedLineColor
        {
            get
            {
                try
                {
                    // The archive key here is a constant, not the property name, so renaming the
                    // property leaves saved data readable.
                    string[] rgb = userConfigurationRootNode.SubNodes[WALL_CONSTRUCT_MATERIAL_HATCHED_LINE_COLOR_KEY].Value.Split(',');
                    int r = Convert.ToInt32(rgb[0]);
                    int g = Convert.ToInt32(rgb[1]);
                    int b = Convert.ToInt32(rgb[2]);
                    // Alpha is always 255 on read, and the setter drops it. Color.FromArgb(100,
                    // 64, 64, 64) assigned here reads back as alpha 255 with red, green and blue
                    // 64.
                    return Color.FromArgb(r, g, b);
                }
                catch (ArchiveFormatException)
                {
                    // The entry is created under the constant key with
                    // DefaultWallHatchedLineColor, then parsed like any stored value.
                    CreateDefaultNode(WALL_CONSTRUCT_MATERIAL_HATCHED_LINE_COLOR_KEY, DefaultWallHatchedLineColor);
                    string[] rgb = userConfigurationRootNode.SubNodes[WALL_CONSTRUCT_MATERIAL_HATCHED_LINE_COLOR_KEY].Value.Split(',');
                    int r = Convert.ToInt32(rgb[0]);
                    int g = Convert.ToInt32(rgb[1]);
                    int b = Convert.ToInt32(rgb[2]);
                    return Color.FromArgb(r, g, b);
                }
            }
            set
            {
                try
                {
                    // Only red, green and blue are formatted, matching the three parts the getter
                    // reads.
                    string val = string.Format("{0}, {1}, {2}", value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes[WALL_CONSTRUCT_MATERIAL_HATCHED_LINE_COLOR_KEY].Value = val;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(WALL_CONSTRUCT_MATERIAL_HATCHED_LINE_COLOR_KEY, DefaultWallHatchedLineColor);
                    string val = string.Format("{0}, {1}, {2}", value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes[WALL_CONSTRUCT_MATERIAL_HATCHED_LINE_COLOR_KEY].Value = val;
                }
            }
        }

        /// <summary>
        /// The key is the property name, but the default is shared with the mural background
        /// colour. Both settings therefore start from the same value.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color WallBuildingMaterialHatchedLineBackColor
        {
            get
            {
                try
                {
                    var rgb = userConfigurationRootNode.SubNodes[nameof(WallBuildingMaterialHatchedLineBackColor)].Value.Split(',');
                    int r = Convert.ToInt32(rgb[0]);
                    int g = Convert.ToInt32(rgb[1]);
                    int b = Convert.ToInt32(rgb[2]);
                    return Color.FromArgb(r, g, b);
                }
                catch (ArchiveFormatException)
                {
                    // If the lookup throws ArchiveFormatException, the entry is created and then
                    // read back with the same three-part parsing as the try block.
                    CreateDefaultNode(nameof(WallBuildingMaterialHatchedLineBackColor), DefaultHatchedLineBackColor);
                    var rgb = userConfigurationRootNode.SubNodes[nameof(WallBuildingMaterialHatchedLineBackColor)].Value.Split(',');
                    int r = Convert.ToInt32(rgb[0]);
                    int g = Convert.ToInt32(rgb[1]);
                    int b = Convert.ToInt32(rgb[2]);
                    return Color.FromArgb(r, g, b);
                }
            }
            set
            {
                try
                {
                    string val = string.Format("{0}, {1}, {2}", value.R, value.G, value.B);
                    // The assigned colour's alpha is not saved here either, so reads always return
                    // an opaque colour.
                    userConfigurationRootNode.SubNodes[nameof(WallBuildingMaterialHatchedLineBackColor)].Value = val;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(WallBuildingMaterialHatchedLineBackColor), DefaultHatchedLineBackColor);
                    string val = string.Format("{0}, {1}, {2}", value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes[nameof(WallBuildingMaterialHatchedLineBackColor)].Value = val;
                }
            }
        }

        /// <summary>
        /// Wall solid colour, stored alpha first under WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_KEY,
        /// with default WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_DEFAULT_VALUE.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color WallBuildingMaterialSolidColor
        {
            get
            {
                try
                {
                    string value = userConfigurationRootNode.SubNodes[WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_KEY].Value;
                    string[] rgba = value.Split(',');
                    int a; int r; int g; int b;

                    // Same upgrade as the mural solid colour: a three-part value gets alpha from
                    // the first field of the default and is rewritten in four-part form.
                    if (rgba.Length < 4)
                    {
                        r = Convert.ToInt32(rgba[0]);
                        g = Convert.ToInt32(rgba[1]);
                        b = Convert.ToInt32(rgba[2]);
                        // If the first field of the default constant does not parse as a byte,
                        // Convert.ToByte throws. The entry then stays in three-part form, because
                        // the write below is never reached.
                        a = (int)Convert.ToByte(WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_DEFAULT_VALUE.Split(',')[0]);
                        value = string.Format("{0}, {1}, {2}, {3}", a, r, g, b);
                        // The rewrite makes the next read take the four-part branch. For example,
                        // "10, 20, 30" becomes the default alpha followed by "10, 20, 30".
                        userConfigurationRootNode.SubNodes[WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_KEY].Value = value;
                    }
                    else
                    {
                        a = Convert.ToInt32(rgba[0]);
                        r = Convert.ToInt32(rgba[1]);
                        g = Convert.ToInt32(rgba[2]);
                        b = Convert.ToInt32(rgba[3]);
                    }
                    return Color.FromArgb(a, r, g, b);
                }
                catch (ArchiveFormatException)
                {
                    // The fallback reads four parts, so the default constant must be in four-part
                    // form. A three-part default would throw IndexOutOfRangeException at parts[3].
                    CreateDefaultNode(WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_KEY, WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_DEFAULT_VALUE);
                    string[] parts = userConfigurationRootNode.SubNodes[WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_KEY].Value.Split(',');
                    int a = Convert.ToInt32(parts[0]);
                    int r = Convert.ToInt32(parts[1]);
                    int g = Convert.ToInt32(parts[2]);
                    int b = Convert.ToInt32(parts[3]);
                    return Color.FromArgb(a, r, g, b);
                }
            }
            set
            {
                try
                {
                    // Stored alpha first, matching the four-part read branch.
                    string val = string.Format("{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    // Written in the same four-part order as the mural solid colour, so both
                    // getters can share the same upgrade and parsing steps.
                    userConfigurationRootNode.SubNodes[WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_KEY].Value = val;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_KEY, WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_DEFAULT_VALUE);
                    string val = string.Format("{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes[WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_KEY].Value = val;
                }
            }
        }

        /// <summary>
        /// This enum is stored by member name, unlike the line-style, edge and sorting enums in
        /// this class, which are stored as integers.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public LineThickness WallContourLineType
        {
            get
            {
                try
                {
                    // Stored as the enum name, not a number. The comparison is exact and
                    // case-sensitive.
                    if (userConfigurationRootNode.SubNodes[nameof(WallContourLineType)].Value == LineThickness.Slim.ToString())
                    {
                        return LineThickness.Slim;
                    }
                    // Each comparison looks the entry up again. All three lookups read the same
                    // node, so the order of the checks only decides which match wins.
                    if (userConfigurationRootNode.SubNodes[nameof(WallContourLineType)].Value == LineThickness.Normal.ToString())
                    {
                        return LineThickness.Normal;
                    }
                    if (userConfigurationRootNode.SubNodes[nameof(WallContourLineType)].Value == LineThickness.Thick.ToString())
                    {
                        return LineThickness.Thick;
                    }
                    else
                    {
                        // Any unrecognised text falls back to Slim without rewriting the entry.
                        return LineThickness.Slim;
                    }
                }
                catch (ArchiveFormatException)
                {
                    // The new entry gets defaultStrongLineThickness as its text. If that text
                    // equals a member name, the next read returns that member rather than Slim.
                    CreateDefaultNode(nameof(WallContourLineType), defaultStrongLineThickness);
                    // Slim is returned here whatever default the new entry was given.
                    return LineThickness.Slim;
                }
            }
            set
            {
                try
                {
                    // The name written by ToString is what the getter compares against, so enum
                    // names must not change.
                    userConfigurationRootNode.SubNodes[nameof(WallContourLineType)].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    // The entry is created, and the default is then overwritten with the assigned
                    // member's name.
                    CreateDefaultNode(nameof(WallContourLineType), defaultStrongLineThickness);
                    userConfigurationRootNode.SubNodes[nameof(WallContourLineType)].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// The default literal here is the same text as DefaultMuralSurfaceMaterialId but is
        /// written out inline. Changing one does not change the other.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public string WallSurfaceMaterialId
        {
            get
            {
                try
                {
                    // Returned as stored, with no validation of the identifier format.
                    return userConfigurationRootNode.SubNodes[nameof(WallSurfaceMaterialId)].Value;
                }
                catch (ArchiveFormatException)
                {
                    // The identifier text is returned exactly as stored after creation; no parsing
                    // is done on it.
                    CreateDefaultNode(nameof(WallSurfaceMaterialId), "BASE MATERIALS:13254");
                    return userConfigurationRootNode.SubNodes[nameof(WallSurfaceMaterialId)].Value;
                }
            }
            set
            {
                try
                {
                    // The string is stored as given, with no formatting or check.
                    userConfigurationRootNode.SubNodes[nameof(WallSurfaceMaterialId)].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(WallSurfaceMaterialId), "BASE MATERIALS:13254");
                    userConfigurationRootNode.SubNodes[nameof(WallSurfaceMaterialId)].Value = value;
                }
            }
        }

        /// <summary>
        /// Reads through ReadColorSetting with the same default text as
        /// MuralCoveringLayerLineColor. The two settings use separate keys.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color WallCoveringLayerLineColor { get { return ReadColorSetting(nameof(WallCoveringLayerLineColor), DefaultCoveringLayerLineColor); } set { WriteColorSetting(value, nameof(WallCoveringLayerLineColor)); } }
        
        /// <summary>
        /// The key here is the property name, while the mural counterpart uses a KEY_CFG constant.
        /// Both default to the number 2.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public OutputLineStyle WallCoveringLayerLineStyle
        {
            get
            {
                try
                {
                    // The integer is cast to the enum without a range check, so an unknown number
                    // gives an undefined member.
                    return (OutputLineStyle)int.Parse(userConfigurationRootNode.SubNodes[nameof(WallCoveringLayerLineStyle)].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(WallCoveringLayerLineStyle), "2");
                    // The literal "2" is parsed directly, matching the text just written to the
                    // new entry.
                    return (OutputLineStyle)int.Parse("2");
                }
            }
            set
            {
                try
                {
                    // Written as the member's integer value, the same form the getter parses.
                    userConfigurationRootNode.SubNodes[nameof(WallCoveringLayerLineStyle)].Value = ((int)value).ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(WallCoveringLayerLineStyle), "2");
                    userConfigurationRootNode.SubNodes[nameof(WallCoveringLayerLineStyle)].Value = ((int)value).ToString();
                }
            }
        }

        /// <summary>
        /// Metric default only. The imperial entry uses default12B instead.
        /// </summary>
        private const string DefaultWallCoveringLayerThickness = "15";

        [SettingsType(PriteZaSettingsType.Settings)]
        public double WallCoveringLayerThickness
        {
            get
            {
                // retVal is assigned on every branch before the single return below.
                double retVal;
                // Imperial and metric thicknesses are kept under separate keys with separate
                // defaults. Changing units does not convert a value; it selects the other stored
                // entry.
                if (IsImperialMeasurementSystem())
                {
                    try
                    {
                        // Imperial reads use KEY_CFG_POVERING_LAYER_THICKNESS_FOR_WALL_IMPERIAL
                        // and metric reads use the property name, so the two values never
                        // overwrite each other.
                        retVal = double.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_POVERING_LAYER_THICKNESS_FOR_WALL_IMPERIAL].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        // default12B must parse as a double under the current culture, or this
                        // fallback throws FormatException.
                        CreateDefaultNode(KEY_CFG_POVERING_LAYER_THICKNESS_FOR_WALL_IMPERIAL, default12B);
                        retVal = double.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_POVERING_LAYER_THICKNESS_FOR_WALL_IMPERIAL].Value);
                    }
                }
                else
                {
                    try
                    {
                        retVal = double.Parse(userConfigurationRootNode.SubNodes[nameof(WallCoveringLayerThickness)].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        // The metric entry is created with DefaultWallCoveringLayerThickness and
                        // then parsed back.
                        CreateDefaultNode(nameof(WallCoveringLayerThickness), DefaultWallCoveringLayerThickness);
                        retVal = double.Parse(userConfigurationRootNode.SubNodes[nameof(WallCoveringLayerThickness)].Value);
                    }
                }
                // The value is returned as stored, in whichever unit system is active.
                return retVal;
            }
            // The getter and setter call IsImperialMeasurementSystem separately. If 20 is assigned
            // while metric and the unit system then switches, the next read returns the imperial
            // entry, or default12B if that entry was never set.
            set
            {
                // A write goes only to the entry for the current unit system; the other entry is
                // left unchanged.
                if (IsImperialMeasurementSystem())
                {
                    try
                    {
                        userConfigurationRootNode.SubNodes[KEY_CFG_POVERING_LAYER_THICKNESS_FOR_WALL_IMPERIAL].Value = value.ToString();
                    }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode(KEY_CFG_POVERING_LAYER_THICKNESS_FOR_WALL_IMPERIAL, default12B);
                        userConfigurationRootNode.SubNodes[KEY_CFG_POVERING_LAYER_THICKNESS_FOR_WALL_IMPERIAL].Value = value.ToString();
                    }
                }
                else
                {
                    try
                    {
                        userConfigurationRootNode.SubNodes[nameof(WallCoveringLayerThickness)].Value = value.ToString();
                    }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode(nameof(WallCoveringLayerThickness), DefaultWallCoveringLayerThickness);
                        userConfigurationRootNode.SubNodes[nameof(WallCoveringLayerThickness)].Value = value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Same delegation as EnabledCoveringLayerForMurals, with its own key and "false" as the
        /// default text.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool EnabledCoveringLayerForWalls { get { return ReadBoolSetting(nameof(EnabledCoveringLayerForWalls), "false"); } set { WriteBoolSetting(value, nameof(EnabledCoveringLayerForWalls), "false"); } }

        #endregion

        #region Room Objects Project Settings

        /// <summary>
        /// Marked Internal rather than Settings through the attribute, with the same storage
        /// pattern as the user-facing properties.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public double RoomObjectsWallProjectionDistance
        {
            get
            {
                try
                {
                    // This is an internal setting, with the same create-on-missing pattern as the
                    // user-facing ones.
                    return double.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_MAX_DISTANCE_ROOM_OBJECTS_FROM_WALL].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The default comes from
                    // KEY_CFG_MAX_DISTANCE_ROOM_OBJECTS_FROM_WALL_DEFAULT_VALUE and is read back
                    // after creation. That constant must parse as a double under the current
                    // culture.
                    CreateDefaultNode(KEY_CFG_MAX_DISTANCE_ROOM_OBJECTS_FROM_WALL, KEY_CFG_MAX_DISTANCE_ROOM_OBJECTS_FROM_WALL_DEFAULT_VALUE);
                    return double.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_MAX_DISTANCE_ROOM_OBJECTS_FROM_WALL].Value);
                }
            }
            set
            {
                try
                {
                    // Written with the current culture's decimal separator, the same format the
                    // getter's double.Parse expects.
                    userConfigurationRootNode.SubNodes[KEY_CFG_MAX_DISTANCE_ROOM_OBJECTS_FROM_WALL].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_MAX_DISTANCE_ROOM_OBJECTS_FROM_WALL, KEY_CFG_MAX_DISTANCE_ROOM_OBJECTS_FROM_WALL_DEFAULT_VALUE);
                    userConfigurationRootNode.SubNodes[KEY_CFG_MAX_DISTANCE_ROOM_OBJECTS_FROM_WALL].Value = value.ToString();
                }
            }
        }

        #endregion

        #region Floor Settings

        /// <summary>
        /// Default for the mural surface material. The same literal also appears inline in
        /// WallSurfaceMaterialId.
        /// </summary>
        private const string DefaultMuralSurfaceMaterialId = "BASE MATERIALS:13254";

        [SettingsType(PriteZaSettingsType.Settings)]
        public string MuralSurfaceMaterialId
        {
            get
            {
                try
                {
                    // The key is a constant, while the default is shared in text with the wall
                    // surface material.
                    return userConfigurationRootNode.SubNodes[KEY_CFG_SELECTED_MURAL_MATERIAL_FOR_SURFACE_INTERNAL].Value;
                }
                catch (ArchiveFormatException)
                {
                    // The entry is created with DefaultMuralSurfaceMaterialId and its text is
                    // returned as stored.
                    CreateDefaultNode(KEY_CFG_SELECTED_MURAL_MATERIAL_FOR_SURFACE_INTERNAL, DefaultMuralSurfaceMaterialId);
                    return userConfigurationRootNode.SubNodes[KEY_CFG_SELECTED_MURAL_MATERIAL_FOR_SURFACE_INTERNAL].Value;
                }
            }
            set
            {
                try
                {
                    // The assigned string is written unchanged; the getter returns exactly this
                    // text.
                    userConfigurationRootNode.SubNodes[KEY_CFG_SELECTED_MURAL_MATERIAL_FOR_SURFACE_INTERNAL].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_SELECTED_MURAL_MATERIAL_FOR_SURFACE_INTERNAL, DefaultMuralSurfaceMaterialId);
                    userConfigurationRootNode.SubNodes[KEY_CFG_SELECTED_MURAL_MATERIAL_FOR_SURFACE_INTERNAL].Value = value;
                }
            }
        }

        /// <summary>
        /// Key KEY_CFG_KEY_CONSTRUCTION_FILL, with default "false" in both fallbacks.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool UseHatchConstructionFilling
        {
            get
            {
                try
                {
                    // bool.Parse ignores case, so the "True" or "False" written by ToString reads
                    // back correctly. Any other text throws FormatException.
                    return bool.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_CONSTRUCTION_FILL].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_KEY_CONSTRUCTION_FILL, "false");
                    return bool.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_CONSTRUCTION_FILL].Value);
                }
            }
            set
            {
                try
                {
                    // bool.ToString writes "True" or "False", which the getter's case-insensitive
                    // parse accepts.
                    userConfigurationRootNode.SubNodes[KEY_CFG_KEY_CONSTRUCTION_FILL].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_KEY_CONSTRUCTION_FILL, "false");
                    userConfigurationRootNode.SubNodes[KEY_CFG_KEY_CONSTRUCTION_FILL].Value = value.ToString();
                }
            }
        }

        #endregion

        #region Rooms Project Settings
        
        /// <summary>
        /// Default text used whenever the AutoHideWallsAndCeil entry has to be created.
        /// </summary>
        private const string DefaultAutoHideWallsAndCeil = "true";

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool AutoHideWallsAndCeil
        {
            get
            {
                try
                {
                    // The key is a literal rather than nameof, so renaming the property keeps
                    // reading the same entry.
                    return bool.Parse(userConfigurationRootNode.SubNodes["AutoHideWallsAndCeil"].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("AutoHideWallsAndCeil", DefaultAutoHideWallsAndCeil);
                    return bool.Parse(userConfigurationRootNode.SubNodes["AutoHideWallsAndCeil"].Value);
                }
            }
            set
            {
                // The old value is read before writing, which may itself create the entry with its
                // default. The comparison below then works against a real stored value.
                bool oldValue = AutoHideWallsAndCeil;
                try
                {
                    // The write happens even when the value is unchanged. With true stored,
                    // assigning true rewrites "True" and raises nothing, while assigning false
                    // raises the event with old value true and new value false.
                    userConfigurationRootNode.SubNodes["AutoHideWallsAndCeil"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("AutoHideWallsAndCeil", DefaultAutoHideWallsAndCeil);
                    userConfigurationRootNode.SubNodes["AutoHideWallsAndCeil"].Value = value.ToString();
                }

                // The change event fires only when the value actually differs, so assigning the
                // same value again notifies nobody.
                if (oldValue != value)
                {
                    // This is raised after the archive has been updated, so handlers reading the
                    // setting see the new value.
                    Get.PritezaSettings.InvokeSettingChanged("AutoHideWallsAndCeil", oldValue, value);
                }
            }
        }

        /// <summary>
        /// Default distance text, parsed by double.Parse each time the entry is read after being
        /// created.
        /// </summary>
        private const string DefaultDistanceToCeilingForHidingObjects = "401";
        /// <summary>
        /// Marked Internal, so the attribute sets it apart from the user-facing settings, while
        /// storage works the same way.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public double DistanceToCeilingForHidingObjects
        {
            get
            {
                try
                {
                    // double.Parse uses the current culture, as the setter's ToString does.
                    return double.Parse(userConfigurationRootNode.SubNodes["DistanceToCeilingForHidingObjects"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The entry is created with DefaultDistanceToCeilingForHidingObjects and then
                    // read back through the same culture-dependent parse.
                    CreateDefaultNode("DistanceToCeilingForHidingObjects", DefaultDistanceToCeilingForHidingObjects);
                    return double.Parse(userConfigurationRootNode.SubNodes["DistanceToCeilingForHidingObjects"].Value);
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["DistanceToCeilingForHidingObjects"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("DistanceToCeilingForHidingObjects", DefaultDistanceToCeilingForHidingObjects);
                    userConfigurationRootNode.SubNodes["DistanceToCeilingForHidingObjects"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// This is a plain auto-property and is not read from or written to the archive in this
        /// class.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public Size MaxRenderResolution { get; set; }

        /// <summary>
        /// This is not persisted through the archive here either.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public int OnlineVersionLicenseTypeID { get; set; }

        /// <summary>
        /// Stored under the literal key "PlaceFocusLightsAlongForWall", with default "true" in both
        /// fallbacks.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool PlaceFocusLightsAlongWall
        {
            get
            {
                try
                {
                    // The archive key differs from the property name. Renaming the key would
                    // orphan saved values and fall back to the default.
                    return bool.Parse(userConfigurationRootNode.SubNodes["PlaceFocusLightsAlongForWall"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The default is read back from the new entry rather than returned as a
                    // literal.
                    CreateDefaultNode("PlaceFocusLightsAlongForWall", "true");
                    return bool.Parse(userConfigurationRootNode.SubNodes["PlaceFocusLightsAlongForWall"].Value);
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["PlaceFocusLightsAlongForWall"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("PlaceFocusLightsAlongForWall", "true");
                    userConfigurationRootNode.SubNodes["PlaceFocusLightsAlongForWall"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// The literal key matches the property name here, but it is not tied to it through nameof.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool PlaceFocusLightsInsideHollows
        {
            get
            {
                try
                {
                    return bool.Parse(userConfigurationRootNode.SubNodes["PlaceFocusLightsInsideHollows"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The entry is created with "true" and then parsed back.
                    CreateDefaultNode("PlaceFocusLightsInsideHollows", "true");
                    return bool.Parse(userConfigurationRootNode.SubNodes["PlaceFocusLightsInsideHollows"].Value);
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["PlaceFocusLightsInsideHollows"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("PlaceFocusLightsInsideHollows", "true");
                    userConfigurationRootNode.SubNodes["PlaceFocusLightsInsideHollows"].Value = value.ToString();
                }
            }
        }
        #endregion

        #region Edges

        /// <summary>
        /// Key KEY_CFG_KEY_CREATE_EDGE, defaulting to "true" whether first touched by the getter or
        /// the setter.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool AutocreateEdges
        {
            get
            {
                try
                {
                    return bool.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_CREATE_EDGE].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_KEY_CREATE_EDGE, "true");
                    return bool.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_CREATE_EDGE].Value);
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_KEY_CREATE_EDGE].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_KEY_CREATE_EDGE, "true");
                    userConfigurationRootNode.SubNodes[KEY_CFG_KEY_CREATE_EDGE].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// The key comes from nameof, so renaming the property orphans saved values. The default
        /// number is 0.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public EdgeTypes DefaultEdgeType
        {
            get
            {
                try
                {
                    // Stored as an integer; the cast does not check that the number is a defined
                    // EdgeTypes member.
                    return (EdgeTypes)int.Parse(userConfigurationRootNode.SubNodes[nameof(DefaultEdgeType)].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(DefaultEdgeType), "0");
                    // The default is returned directly rather than read back from the new entry.
                    return (EdgeTypes)int.Parse("0");
                }
            }
            set
            {
                try
                {
                    // Written as the integer value of the member, the same form the getter casts
                    // back.
                    userConfigurationRootNode.SubNodes[nameof(DefaultEdgeType)].Value = ((int)value).ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(DefaultEdgeType), "0");
                    userConfigurationRootNode.SubNodes[nameof(DefaultEdgeType)].Value = ((int)value).ToString();
                }
            }
        }

        /// <summary>
        /// The default identifier "4329" is written inline in both the getter and setter fallbacks,
        /// so both must be changed together.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public uint EdgeProfileId
        {
            get
            {
                try
                {
                    // This is an unsigned identifier, and uint.Parse throws on negative or
                    // non-numeric text.
                    return uint.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_EDGE_PROFILE_ID].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_KEY_EDGE_PROFILE_ID, "4329");
                    // The identifier is read back from the new entry, so it follows the text
                    // CreateDefaultNode stored.
                    return uint.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_EDGE_PROFILE_ID].Value);
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_KEY_EDGE_PROFILE_ID].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_KEY_EDGE_PROFILE_ID, "4329");
                    userConfigurationRootNode.SubNodes[KEY_CFG_KEY_EDGE_PROFILE_ID].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// The default comes from KEY_CFG_KEY_LED_PROFILE_ID_DEFAULT_VALUE, which must hold
        /// non-negative integer text for uint.Parse.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public uint LedProfileId
        {
            get
            {
                try
                {
                    return uint.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_LED_PROFILE_ID].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_KEY_LED_PROFILE_ID, KEY_CFG_KEY_LED_PROFILE_ID_DEFAULT_VALUE);
                    return uint.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_KEY_LED_PROFILE_ID].Value);
                }
            }
            set
            {
                try
                {
                    // uint.ToString produces only digits, so any value written here round-trips
                    // through the getter.
                    userConfigurationRootNode.SubNodes[KEY_CFG_KEY_LED_PROFILE_ID].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_KEY_LED_PROFILE_ID, KEY_CFG_KEY_LED_PROFILE_ID_DEFAULT_VALUE);
                    userConfigurationRootNode.SubNodes[KEY_CFG_KEY_LED_PROFILE_ID].Value = value.ToString();
                }
            }
        }
        #endregion

        #region Glue Settings

        [SettingsType(PriteZaSettingsType.Settings)]
        public double GlueConsumptionFixed
        {
            get
            {
                try
                {
                    // The default text comes from a constant, so it must parse as a double under
                    // the current culture or this fallback throws.
                    return double.Parse(userConfigurationRootNode.SubNodes[nameof(GlueConsumptionFixed)].Value);
                }
                catch (ArchiveFormatException)
                {
                    // default2_5 is written as the entry's text and then parsed back as the
                    // returned value.
                    CreateDefaultNode(nameof(GlueConsumptionFixed), default2_5);
                    return double.Parse(userConfigurationRootNode.SubNodes[nameof(GlueConsumptionFixed)].Value);
                }
            }
            set
            {
                try
                {
                    // A value written under one culture can read back differently under another.
                    // The text "12.5", read where the comma is the decimal separator and the dot
                    // groups thousands, parses as 125.
                    userConfigurationRootNode.SubNodes[nameof(GlueConsumptionFixed)].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(GlueConsumptionFixed), default2_5);
                    userConfigurationRootNode.SubNodes[nameof(GlueConsumptionFixed)].Value = value.ToString();
                }
            }
        }

        #endregion

        /// <summary>
        /// Stored as an integer under the property name, with default number 1.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public RoomElementSortingTypes DefaultRoomElementSortingType
        {
            get
            {
                try
                {
                    // The sorting type is stored as an integer, so renumbering the enum changes
                    // the meaning of saved data.
                    return (RoomElementSortingTypes)int.Parse(userConfigurationRootNode.SubNodes[nameof(DefaultRoomElementSortingType)].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(DefaultRoomElementSortingType), "1");
                    // The literal "1" is parsed directly, matching the text just written to the
                    // new entry.
                    return (RoomElementSortingTypes)int.Parse("1");
                }
            }
            set
            {
                try
                {
                    // The cast stores the member's numeric value, the same form the getter
                    // expects.
                    userConfigurationRootNode.SubNodes[nameof(DefaultRoomElementSortingType)].Value = ((int)value).ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(DefaultRoomElementSortingType), "1");
                    userConfigurationRootNode.SubNodes[nameof(DefaultRoomElementSortingType)].Value = ((int)value).ToString();
                }
            }
        }

        /// <summary>
        /// Key KEY_CFG_GROUPED_IN_SIDEEXPLORER, with default "false".
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool GroupObjectsInSideExplorer
        {
            get
            {
                try
                {
                    return bool.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_GROUPED_IN_SIDEEXPLORER].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_GROUPED_IN_SIDEEXPLORER, "false");
                    // The default is returned directly; it matches the value just written to the
                    // new entry.
                    return bool.Parse("false");
                }
            }
            set
            {
                try
                {
                    // Written as "True" or "False" through bool.ToString.
                    userConfigurationRootNode.SubNodes[KEY_CFG_GROUPED_IN_SIDEEXPLORER].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_GROUPED_IN_SIDEEXPLORER, "false");
                    userConfigurationRootNode.SubNodes[KEY_CFG_GROUPED_IN_SIDEEXPLORER].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// The key comes from nameof, unlike the other two grouping options, which use KEY_CFG
        /// constants.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool GroupObjectsInSideExplorerKitchen
        {
            get
            {
                try
                {
                    return bool.Parse(userConfigurationRootNode.SubNodes[nameof(GroupObjectsInSideExplorerKitchen)].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(GroupObjectsInSideExplorerKitchen), "true");
                    // Unlike the other grouping options, this one defaults to true.
                    return bool.Parse("true");
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[nameof(GroupObjectsInSideExplorerKitchen)].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(nameof(GroupObjectsInSideExplorerKitchen), "true");
                    userConfigurationRootNode.SubNodes[nameof(GroupObjectsInSideExplorerKitchen)].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Key KEY_CFG_GROUPED_LIGHTS, with default "false". The getter's fallback returns the
        /// parsed literal rather than reading the entry back.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool GroupLightInSideExplorer
        {
            get
            {
                try
                {
                    return bool.Parse(userConfigurationRootNode.SubNodes[KEY_CFG_GROUPED_LIGHTS].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_GROUPED_LIGHTS, "false");
                    return bool.Parse("false");
                }
            }
            set
            {
                try
                {
                    // The setter creates the entry with "false" on ArchiveFormatException and then
                    // writes the assigned value over it.
                    userConfigurationRootNode.SubNodes[KEY_CFG_GROUPED_LIGHTS].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_GROUPED_LIGHTS, "false");
                    userConfigurationRootNode.SubNodes[KEY_CFG_GROUPED_LIGHTS].Value = value.ToString();
                }
            }
        }
    }
}
