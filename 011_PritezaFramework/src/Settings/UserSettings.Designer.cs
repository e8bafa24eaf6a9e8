namespace Priteza.Framework.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Configuration;
    using System.Globalization;
    using Priteza.Datamodel;
    using Priteza.Framework.Util;
    using System.Drawing.Drawing2D;
    using System.IO;


    /// <summary>
    /// Settings de l'application Priteza.
    /// </summary>
    public partial class UserSettings
    {
        /// <summary>
        /// Gets or sets the heating dimension color.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color HeatingDimensionColor
        {
            get
            {
                return ReadColorSetting(KEY_CFG_HEATING_DIMENSIONS_COLOR, KEY_CFG_HEATING_DIMENSIONS_COLOR_DEFAULT);

            }
            set
            {
                WriteColorSetting(value, KEY_CFG_HEATING_DIMENSIONS_COLOR);
            }
        }

        /// <summary>
        /// Gets or sets the Water connection dimension color.
        /// </summary>
        //CA1303: Ces chaînes ne sont pas localisées car elles représentent des clés internes.
#pragma warning disable CA1303
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color WaterConnectionDimensionColor
        {
            get
            {
                return ReadColorSetting("WaterConnectionDimensionColor", "0, 0, 255");

            }
            set
            {
                WriteColorSetting(value, "WaterConnectionDimensionColor");
            }
        }
#pragma warning restore CA1303

        //CA1303, CA1307: Ces chaînes ne sont pas localisées car elles représentent des clés internes.
#pragma warning disable CA1303, CA1307
        /// <summary>
        /// Gets or sets the Others sanitary dimension color.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color OthersSanitaryDimensionColor
        {
            get
            {
                return ReadColorSetting(KEY_CFG_OTHER_SANITARY_OBJECTS_DIMENSIONS_COLOR, "0, 0, 0");

            }
            set
            {
                WriteColorSetting(value, KEY_CFG_OTHER_SANITARY_OBJECTS_DIMENSIONS_COLOR);
            }
        }
#pragma warning restore CA1303, CA1307

        /// <summary>
        /// Read a Color Setting.
        /// </summary>
        /// <param name="key">Key of setting.</param>
        /// <param name="defaultColorString">The default Color string to set if key does not exist.</param>
        /// <returns>Color.</returns>
        private Color ReadColorSetting(string key, string defaultColorString)
        {
            // On récupère les propriétés en format String
            try
            {
                string stringValue = userConfigurationRootNode.SubNodes[key].Value;
                return ReadColorFromString(stringValue); 
            }
            catch (Archive.ArchiveFormatException)
            {
                CreateDefaultNode(key, defaultColorString);

                string stringValue = userConfigurationRootNode.SubNodes[key].Value;
                return ReadColorFromString(stringValue); 
            }
        }

        /// <summary>
        /// Write a Color Setting.
        /// </summary>
        /// <param name="newValue">New Color Value.</param>
        /// <param name="key">Color Key.</param> 
        private void WriteColorSetting(Color newValue, string key)
        {
            try
            {
                var newStringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", newValue.R, newValue.G, newValue.B);
                userConfigurationRootNode.SubNodes[key].Value = newStringValue;
            }
            catch(Archive.ArchiveFormatException)
            {
                CreateDefaultNode(key, String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", newValue.R, newValue.G, newValue.B));
            }

        }

        /// <summary>
        /// Gets or sets the Largeur de contour des plans des appareils.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public float OutputLineWidth
        {       
            get
            {
                try
                {
                    return Convert.ToSingle(userConfigurationRootNode.SubNodes[KEY_CFG_OUTPUT_LINE_WIDTH].Value, new NumberFormatInfo());
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_OUTPUT_LINE_WIDTH, 0.25f.ToString(CultureInfo.InvariantCulture));
                    return 0.25f;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_OUTPUT_LINE_WIDTH].Value = value.ToString(CultureInfo.InvariantCulture);
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_OUTPUT_LINE_WIDTH, 0.25f.ToString(CultureInfo.InvariantCulture));
                    userConfigurationRootNode.SubNodes[KEY_CFG_OUTPUT_LINE_WIDTH].Value = value.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Gets or sets the OutputLineColor.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color OutputLineColor
        {
            get
            {
                try
                {
                    var stringValue = userConfigurationRootNode.SubNodes["OutputLineColor"].Value;
                    return ReadColorFromString(stringValue);
                }
                catch (Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("OutputLineColor", "0, 0, 0");
                    var stringValue = userConfigurationRootNode.SubNodes["OutputLineColor"].Value;
                    return ReadColorFromString(stringValue);
                }
            }
            set
            {
                try
                {
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["OutputLineColor"].Value = stringValue;
                }
                catch (Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("OutputLineColor", "0, 0, 0");
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["OutputLineColor"].Value = stringValue;
                }
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether or not the output line symbol start a LineCap.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool EnabledOutputLineStartCap
        {
            get
            {
                return ReadBoolSetting("EnabledOutputLineStartCap", "false");
            }
            set
            {
                WriteBoolSetting(value, "EnabledOutputLineStartCap", "false");
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether or not the output line symbol and a LineCap.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool EnabledOutputLineEndCap
        {
            get
            {
                return ReadBoolSetting("EnabledOutputLineEndCap", "true");
            }
            set
            {
                WriteBoolSetting(value, "EnabledOutputLineEndCap", "true");
            }
        }

        /// <summary>
        /// Gets or sets ths Label Font Name.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public string LabelFontName
        {
            get
            {
                try
                {
                    return userConfigurationRootNode.SubNodes[KEY_CFG_LABEL_FONT_NAME].Value;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_LABEL_FONT_NAME, "Arial");
                    return "Arial";
                }

            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_LABEL_FONT_NAME].Value = value;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_LABEL_FONT_NAME, "Arial");
                    userConfigurationRootNode.SubNodes[KEY_CFG_LABEL_FONT_NAME].Value = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets Label Font Size.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double LabelFontSize
        {
            get
            {
                try
                {
                    return Convert.ToDouble(userConfigurationRootNode.SubNodes[KEY_CFG_LABEL_FONT_SIZE].Value); 
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_LABEL_FONT_SIZE, "8");
                    return Convert.ToDouble("8"); 
                }

            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes[KEY_CFG_LABEL_FONT_SIZE].Value = value.ToString();
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_LABEL_FONT_SIZE, "8");
                    userConfigurationRootNode.SubNodes[KEY_CFG_LABEL_FONT_SIZE].Value = value.ToString();
                }

            }
        }

        /// <summary>
        /// Gets or sets the ARGB Color of Label Font.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color LabelFontColor
        {
            get
            {
                try
                {
                    var stringValue = userConfigurationRootNode.SubNodes["LabelFontColor"].Value;
                    return ReadColorFromString(stringValue);
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("LabelFontColor", "255, 0, 0, 0");
                    var stringValue = userConfigurationRootNode.SubNodes["LabelFontColor"].Value;
                    return ReadColorFromString(stringValue);
                }
            }
            set
            {
                try
                {
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["LabelFontColor"].Value = stringValue;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("LabelFontColor", "255, 0, 0, 0");
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["LabelFontColor"].Value = stringValue;
                }
                
            }
        }

        /// <summary>
        /// Gets or sets the ARGB Color of Label Background.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color LabelBackgroundColor
        {
            get
            {
                try
                {
                    var stringValue = userConfigurationRootNode.SubNodes["LabelBackgroundColor"].Value;
                    return ReadColorFromString(stringValue);
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("LabelBackgroundColor", "0, 255, 255, 255");
                    var stringValue = userConfigurationRootNode.SubNodes["LabelBackgroundColor"].Value;
                    return ReadColorFromString(stringValue);
                }

            }
            set
            {
                try
                {
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["LabelBackgroundColor"].Value = stringValue;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("LabelBackgroundColor", "0, 255, 255, 255");
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["LabelBackgroundColor"].Value = stringValue;
                }

            }
        }

        /// <summary>
        /// Gets or sets the ARGB Color of Label Frame.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color LabelFrameColor
        {
            get
            {
                try
                {
                    var stringValue = userConfigurationRootNode.SubNodes["LabelFrameColor"].Value;
                    return ReadColorFromString(stringValue);
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("LabelFrameColor", "0, 0, 0, 0");
                    var stringValue = userConfigurationRootNode.SubNodes["LabelFrameColor"].Value;
                    return ReadColorFromString(stringValue);
                }

            }
            set
            {
                try
                {
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["LabelFrameColor"].Value = stringValue;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("LabelFrameColor", "0, 0, 0, 0");
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["LabelFrameColor"].Value = stringValue;
                }

            }
        }

        /// <summary>
        /// Gets or sets ths Label Background Hatch Style.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.Hatches LabelBackgroundHatchStyle
        {
            get
            {
                try
                {
                    var stringValue = userConfigurationRootNode.SubNodes["LabelBackgroundHatchStyle"].Value;
                    Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.Hatches hatches = Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.Hatches.None;

                    Enum.TryParse(stringValue, out hatches);
                    
                    return hatches;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("LabelBackgroundHatchStyle", Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.Hatches.None.ToString());
                    return Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.Hatches.None;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["LabelBackgroundHatchStyle"].Value = value.ToString();
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("LabelBackgroundHatchStyle", Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.Hatches.None.ToString());
                    userConfigurationRootNode.SubNodes["LabelBackgroundHatchStyle"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets the LabelHatchLineColor of hatched lines on Label Background.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color LabelHatchLineColor
        {
            get
            {
                try
                {
                    var stringValue = userConfigurationRootNode.SubNodes[KEY_CFG_LABEL_HATCHCOLOR].Value;
                    return ReadColorFromString(stringValue);
                }
                catch (Archive.ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_LABEL_HATCHCOLOR, "255, 0, 0, 0");
                    var stringValue = userConfigurationRootNode.SubNodes[KEY_CFG_LABEL_HATCHCOLOR].Value;
                    return ReadColorFromString(stringValue);
                }
            }
            set
            {
                try
                {
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes[KEY_CFG_LABEL_HATCHCOLOR].Value = stringValue;
                }
                catch (Archive.ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_LABEL_HATCHCOLOR, "255, 0, 0, 0");
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes[KEY_CFG_LABEL_HATCHCOLOR].Value = stringValue;
                }
                
            }
        }

        /// <summary>
        /// Gets or sets ths Hatch Line Step of hatched lines on Label Background.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double LabelBackgroundHatchLineStep
        {
            get
            {
                try
                {
                    return Convert.ToDouble(userConfigurationRootNode.SubNodes["LabelBackgroundHatchLineStep"].Value);
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("LabelBackgroundHatchLineStep", "1");
                    return Convert.ToDouble("1"); 
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["LabelBackgroundHatchLineStep"].Value = value.ToString();
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("LabelBackgroundHatchLineStep", "1");
                    userConfigurationRootNode.SubNodes["LabelBackgroundHatchLineStep"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets ths Hatch Line Angle of hatched lines on Label Background.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double LabelBackgroundHatchAngle
        {
            get
            {
                try
                {
                    return Convert.ToDouble(userConfigurationRootNode.SubNodes["LabelBackgroundHatchAngle"].Value);
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("LabelBackgroundHatchAngle", "135");
                    return Convert.ToDouble("135"); 
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["LabelBackgroundHatchAngle"].Value = value.ToString();
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("LabelBackgroundHatchAngle", "135");
                    userConfigurationRootNode.SubNodes["LabelBackgroundHatchAngle"].Value = value.ToString();
                }
            }
        }


        /// <summary>
        /// Gets or sets the ARGB Color of OutputSymbolsColor.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color OutputSymbolsColor
        {
            get
            {
                try
                {
                    var stringValue = userConfigurationRootNode.SubNodes["OutputSymbolsColor"].Value;
                    return ReadColorFromString(stringValue);
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("OutputSymbolsColor", "0, 0, 0");
                    var stringValue = userConfigurationRootNode.SubNodes["OutputSymbolsColor"].Value;
                    return ReadColorFromString(stringValue);
                }

            }
            set
            {
                try
                {
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["OutputSymbolsColor"].Value = stringValue;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("OutputSymbolsColor", "0, 0, 0");
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["OutputSymbolsColor"].Value = stringValue;
                }
            }
        }

        /// <summary>
        /// Gets or sets the ARGB Color of ElectricalSymbolsColor.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color ElectricalSymbolsColor
        {
            get
            {
                try
                {
                    var stringValue = userConfigurationRootNode.SubNodes["ElectricalSymbolsColor"].Value;
                    return ReadColorFromString(stringValue);
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("ElectricalSymbolsColor", "255, 255, 0, 0");
                    var stringValue = userConfigurationRootNode.SubNodes["ElectricalSymbolsColor"].Value;
                    return ReadColorFromString(stringValue);
                }

            }
            set
            {
                try
                {
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["ElectricalSymbolsColor"].Value = stringValue;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("ElectricalSymbolsColor", "255, 255, 0, 0");
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", value.A, value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["ElectricalSymbolsColor"].Value = stringValue;
                }

            }
        }

        /// <summary>
        ///  Gets or sets ths the Output Index Font Name.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public string OutputIndexFontName
        {
            get
            {
                try
                {
                    return userConfigurationRootNode.SubNodes["OutputIndexFontName"].Value;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("OutputIndexFontName", "Arial");
                    return "Arial";
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["OutputIndexFontName"].Value = value;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("OutputIndexFontName", "Arial");
                    userConfigurationRootNode.SubNodes["OutputIndexFontName"].Value = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Output Index Font Size.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double OutputIndexFontSize
        {
            get
            {
                try
                {
                    return Convert.ToDouble(userConfigurationRootNode.SubNodes["OutputIndexFontSize"].Value);
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("OutputIndexFontSize", "8");
                    return Convert.ToDouble("8");
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["OutputIndexFontSize"].Value = value.ToString();
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("OutputIndexFontSize", "8");
                    userConfigurationRootNode.SubNodes["OutputIndexFontSize"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets the RGB Color of Output Index Font.
        /// </summary>
        //CA1303: Ces chaînes ne sont pas localisées car elles représentent des clés internes. -> Ignore
#pragma warning disable CA1303
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color OutputIndexColor
        {
            get
            {
                return ReadColorSetting("OutputIndexColor", "0, 0, 0");

            }
            set
            {
                WriteColorSetting(value, "OutputIndexColor");
            }
        }
#pragma warning restore CA1303

        /// <summary>
        /// Read a Bool Setting.
        /// </summary>
        /// <param name="key">Bool Key.</param>
        /// <param name="defaultValueString">The default value to set if key does not exist.</param>
        /// <returns>Bool Value.</returns>
        private bool ReadBoolSetting(string key, string defaultValueString)
        {
            // On récupère les propriétés en format String
            try
            {
                string stringValue = userConfigurationRootNode.SubNodes[key].Value;
                return bool.Parse(stringValue);
            }
            catch(Archive.ArchiveFormatException)
            {
                CreateDefaultNode(key, defaultValueString);
                bool defaultValue;
                return bool.TryParse(defaultValueString, out defaultValue) && defaultValue;
            }
        }

        /// <summary>
        /// Write a Bool Setting.
        /// </summary>
        /// <param name="newValue">New Bool Value.</param>
        /// <param name="key">Bool Key.</param> 
        /// <param name="defaultValueString">The default value to set if key does not exist.</param>
        private void WriteBoolSetting(bool newValue, string key, string defaultValueString)
        {
            try
            {
                var newStringValue = newValue.ToString();
                userConfigurationRootNode.SubNodes[key].Value = newStringValue;
            }
            catch(Archive.ArchiveFormatException)
            {
                CreateDefaultNode(key, defaultValueString);
                userConfigurationRootNode.SubNodes[key].Value = newValue.ToString();
            }
        }

        /// <summary>
        /// Read a string value and convert it to ARGB color.
        ///<code> Example : "R, G, B" -> Color(255, R, G, B) </code> 
        ///<code> Example : "A, R, G, B" -> Color(A, R, G, B) </code>
        /// </summary>
        /// <param name="value">String to read</param>
        /// <returns>Color.</returns>
        private Color ReadColorFromString(string value)
        {
            char[] delimitors = new char[] { ',' };
            var stringValues = value.Split(delimitors);
            int index = 0;

            var alpha = stringValues.Length == 3? 255 : Convert.ToInt32(stringValues[index++], CultureInfo.InvariantCulture);
            var red   = Convert.ToInt32(stringValues[index++], CultureInfo.InvariantCulture);
            var green = Convert.ToInt32(stringValues[index++], CultureInfo.InvariantCulture);
            var blue  = Convert.ToInt32(stringValues[index++], CultureInfo.InvariantCulture);

            if(stringValues.Length == 3)
                return Color.FromArgb(red, green, blue);
            else
                return Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// Gets or sets the Show only the viewpoint in section {FAVORITE VIEWPOINTS}.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowOnlyFavoritesViewpoints
        {
            get
            {
                try
                {
                    return bool.Parse(userConfigurationRootNode.SubNodes["SaveOnlyFavoritesViewpoints"].Value);
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("SaveOnlyFavoritesViewpoints", bool.FalseString.ToLowerInvariant());
                    return false;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["SaveOnlyFavoritesViewpoints"].Value = value.ToString();
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("SaveOnlyFavoritesViewpoints", bool.FalseString.ToLowerInvariant());
                    userConfigurationRootNode.SubNodes["SaveOnlyFavoritesViewpoints"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets the default favorite viewpoints' names in section {FAVORITE VIEWPOINTS}.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public List<string> DefaultFavoriteViewpointsNames
        {
            get
            {
                try
                {
                    return new List<string>(userConfigurationRootNode.SubNodes["DefaultFavoriteViewpointsNames"].Value.Split(','));
                }
                catch (Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("DefaultFavoriteViewpointsNames", "");
                    var listOfDefaultFavoriteViewpointsNames = new List<string>()
                    {
                        //Froms the door
                        new Priteza.Datamodel.Viewpoints.FromDoorViewpoint().InnerName,
                        //Views to upper pipes
                        new Priteza.Datamodel.Viewpoints.SideViewOfWashBasin().InnerName,
                        new Priteza.Datamodel.Viewpoints.SideViewOfWashbasinArmatureViewpoint().InnerName,
                        new Priteza.Datamodel.Viewpoints.SideViewOfBathViewpoint().InnerName,
                        new Priteza.Datamodel.Viewpoints.SideViewOfBathArmatureViewpoint().InnerName,
                        new Priteza.Datamodel.Viewpoints.SideViewOfShowerViewpoint().InnerName,
                        new Priteza.Datamodel.Viewpoints.SideViewOfShowerArmatureViewpoint().InnerName,
                        new Priteza.Datamodel.Viewpoints.SideViewOfToiletViewpoint().InnerName,
                        new Priteza.Datamodel.Viewpoints.SideViewOfFlushViewpoint().InnerName,
                        new Priteza.Datamodel.Viewpoints.SideViewOfBidetViewpoint().InnerName,
                        new Priteza.Datamodel.Viewpoints.SideViewOfBidetArmatureViewpoint().InnerName
                    };
                    string generatedString = Util.BuildStringOfList(listOfDefaultFavoriteViewpointsNames, ',');
                    userConfigurationRootNode.SubNodes["DefaultFavoriteViewpointsNames"].Value = generatedString;
                    return listOfDefaultFavoriteViewpointsNames;
                }
            }
            set
            {
                try
                {
                    string generatedString = Util.BuildStringOfList(value, ',');
                    userConfigurationRootNode.SubNodes["DefaultFavoriteViewpointsNames"].Value = generatedString;
                }
                catch (Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("DefaultFavoriteViewpointsNames", "");
                    string generatedString = Util.BuildStringOfList(value, ',');
                    userConfigurationRootNode.SubNodes["DefaultFavoriteViewpointsNames"].Value = generatedString;
                }
            }
        }


        /// <summary>
        /// Gets or sets the ViewpointsOrder in section {ORDER}.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public List<string> ViewpointsOrder
        {
            get
            {
                try
                {
                    var value = new List<string>(userConfigurationRootNode.SubNodes["ViewpointsOrder"].Value.Split(','));

                    //On ajoute SideViewOfBathViewpoint et SideViewOfShowerViewpoint s'il n'est pas déjà présent juste avant SideViewOfWashBasin
                    //Lorsque le lock est déjà activé, cette vue peut être absente
                    if(value.Count > 1)
                    {
                        var index = value.IndexOf(new Priteza.Datamodel.Viewpoints.SideViewOfWashBasin().InnerName);
                        if(index < 0)
                            index = value.Count -1;

                        string str = new Priteza.Datamodel.Viewpoints.SideViewOfBathViewpoint().InnerName;
                        if(!value.Contains(str))
                        {
                            value.Insert(index + 1, str);
                            index++;
                        }

                        str = new Priteza.Datamodel.Viewpoints.SideViewOfShowerViewpoint().InnerName;
                        if(!value.Contains(str))
                        {
                            value.Insert(index + 1, str);
                        }
                    }
                    if(value.Count > 1)
                    {
                        var index = value.IndexOf(new Priteza.Datamodel.Viewpoints.SideViewOfWashbasinArmatureViewpoint().InnerName);
                        if(index < 0)
                            index = value.Count -1;

                        string str = new Priteza.Datamodel.Viewpoints.SideViewOfBathArmatureViewpoint().InnerName;
                        if(!value.Contains(str))
                        {
                            value.Insert(index + 1, str);
                            index++;
                        }

                        str = new Priteza.Datamodel.Viewpoints.SideViewOfShowerArmatureViewpoint().InnerName;
                        if(!value.Contains(str))
                        {
                            value.Insert(index + 1, str);
                            index++;
                        }

                        str = new Priteza.Datamodel.Viewpoints.SideViewOfFlushViewpoint().InnerName;
                        if(!value.Contains(str))
                        {
                            value.Insert(index + 1, str);
                        }
                    }

                    return value;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("ViewpointsOrder", "FromDoorViewpoint1,SideViewOfWashBasin1,SideViewOfWashbasinArmatureViewpoint1,SideViewOfBathViewpoint1,SideViewOfBathArmatureViewpoint1,SideViewOfShowerViewpoint1,SideViewOfShowerArmatureViewpoint1,SideViewOfToiletViewpoint1,SideViewOfFlushViewpoint1,SideViewOfBidetViewpoint1,SideViewOfBidetArmatureViewpoint1,TopViewpoint,ToDoorViewpoint1,CatViewFromDoorViewpoint1,WashbasinTopViewpoint1,BathTopViewpoint1,ToiletTopViewpoint1,SittingInBathViewpoint1,SittingOnToiletViewpoint1,CenterViewpoint,LeftViewpoint,RightViewpoint,BackViewpoint,FrontViewpoint");
                    return new List<string>();
                }
            }
            set
            {
                try
                {
                    var stringValue = Util.BuildStringOfList(value , ',');
                    userConfigurationRootNode.SubNodes["ViewpointsOrder"].Value = stringValue;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("ViewpointsOrder", "FromDoorViewpoint1,SideViewOfWashBasin1,SideViewOfWashbasinArmatureViewpoint1,SideViewOfBathViewpoint1,SideViewOfBathArmatureViewpoint1,SideViewOfShowerViewpoint1,SideViewOfShowerArmatureViewpoint1,SideViewOfToiletViewpoint1,SideViewOfFlushViewpoint1,SideViewOfBidetViewpoint1,SideViewOfBidetArmatureViewpoint1,TopViewpoint,ToDoorViewpoint1,CatViewFromDoorViewpoint1,WashbasinTopViewpoint1,BathTopViewpoint1,ToiletTopViewpoint1,SittingInBathViewpoint1,SittingOnToiletViewpoint1,CenterViewpoint,LeftViewpoint,RightViewpoint,BackViewpoint,FrontViewpoint");
                    var stringValue = Util.BuildStringOfList(value , ',');
                    userConfigurationRootNode.SubNodes["ViewpointsOrder"].Value = stringValue;
                }
            }
        }

        /// <summary>
        /// Gets or sets the mural building material Id.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public uint MuralBuildingMaterialId
        {
            get
            {
                try
                {
                    return uint.Parse(userConfigurationRootNode.SubNodes["MuralBuildingMaterialId"].Value, CultureInfo.InvariantCulture);
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("MuralBuildingMaterialId", "3");
                    return uint.Parse(userConfigurationRootNode.SubNodes["MuralBuildingMaterialId"].Value, CultureInfo.InvariantCulture);
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["MuralBuildingMaterialId"].Value = value.ToString();
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("MuralBuildingMaterialId", "3");
                    userConfigurationRootNode.SubNodes["MuralBuildingMaterialId"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets the mural building material color of hatched lines.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color MuralBuildingMaterialHatchedLineColor
        {
            get
            {
                try
                {
                    string[] values = userConfigurationRootNode.SubNodes["MuralBuildingMaterialHatchedLineColor"].Value.Split(',');
                    int red = Convert.ToInt32(values[0],CultureInfo.InvariantCulture),
                        green = Convert.ToInt32(values[1], CultureInfo.InvariantCulture),
                        blue = Convert.ToInt32(values[2], CultureInfo.InvariantCulture);
                    return Color.FromArgb(red, green, blue);
                }
                catch (Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("MuralBuildingMaterialHatchedLineColor", "64, 64, 64");
                    string[] values = userConfigurationRootNode.SubNodes["MuralBuildingMaterialHatchedLineColor"].Value.Split(',');
                    int red = Convert.ToInt32(values[0], CultureInfo.InvariantCulture),
                        green = Convert.ToInt32(values[1], CultureInfo.InvariantCulture),
                        blue = Convert.ToInt32(values[2], CultureInfo.InvariantCulture);
                    return Color.FromArgb(red, green, blue);
                }
            }
            set
            {
                try
                {
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["MuralBuildingMaterialHatchedLineColor"].Value = stringValue;
                }
                catch (Archive.ArchiveFormatException)
                {

                    CreateDefaultNode("MuralBuildingMaterialHatchedLineColor", "64, 64, 64");
                    var stringValue = String.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", value.R, value.G, value.B);
                    userConfigurationRootNode.SubNodes["MuralBuildingMaterialHatchedLineColor"].Value = stringValue;
                }

            }
        }

        /// <summary>
        /// Gets or sets the mural contour line type.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness MuralContourLineType
        {
            get
            {
                try
                {
                    return
                        userConfigurationRootNode.SubNodes["MuralContourLineType"].Value == Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness.Thin.ToString() ?
                        Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness.Thin :
                        userConfigurationRootNode.SubNodes["MuralContourLineType"].Value == Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness.Normal.ToString() ? 
                        Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness.Normal : 
                        userConfigurationRootNode.SubNodes["MuralContourLineType"].Value == Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness.Thick.ToString() ? 
                        Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness.Thick : 
                        Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness.Normal;
                }
                catch(Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("MuralContourLineType", defaultLineThickness);
                    return Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness.Normal;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["MuralContourLineType"].Value = value.ToString();
                }
                catch (Archive.ArchiveFormatException)
                {
                    CreateDefaultNode("MuralContourLineType", defaultLineThickness);
                    userConfigurationRootNode.SubNodes["MuralContourLineType"].Value = value.ToString();
                }

            }
        }

        /// <summary>
        /// Gets or sets the dimension font name.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public string DimensionFontName
        {
            get { return ReadStringSetting(KEY_CFG_DIMENSIONS_FONT_NAME, KEY_CFG_DIMENSIONS_FONT_NAME_DEFAULT); }
            set { WriteStringSetting(value, KEY_CFG_DIMENSIONS_FONT_NAME, KEY_CFG_DIMENSIONS_FONT_NAME_DEFAULT); }
        }

        /// <summary>
        /// Gets or sets the dimension font size.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double DimensionFontSize
        {
            get { return Convert.ToDouble(ReadStringSetting(KEY_CFG_DIMENSIONS_FONT_SIZE, KEY_CFG_DIMENSIONS_FONT_SIZE_DEFAULT), CultureInfo.InvariantCulture); }
            set { WriteStringSetting(value.ToString(CultureInfo.InvariantCulture), KEY_CFG_DIMENSIONS_FONT_SIZE, KEY_CFG_DIMENSIONS_FONT_SIZE_DEFAULT); }
        }

        /// <summary>
        /// Gets or sets the dimension font color.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color DimensionFontColor
        {
            get { return ReadColorSetting(KEY_CFG_DIMENSIONS_FONT_COLOR, KEY_CFG_DIMENSIONS_FONT_COLOR_DEFAULT); }
            set { WriteColorSetting(value, KEY_CFG_DIMENSIONS_FONT_COLOR); }
        }

        /// <summary>
        /// Gets or sets the dimension line thickness.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public float DimensionLineThickness
        {
            get { return Convert.ToSingle(ReadStringSetting(KEY_CFG_DIMENSIONS_LINE_THICKNESS, KEY_CFG_DIMENSIONS_LINE_THICKNESS_DEFAULT.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture); }
            set { WriteStringSetting(value.ToString(CultureInfo.InvariantCulture), KEY_CFG_DIMENSIONS_LINE_THICKNESS, KEY_CFG_DIMENSIONS_LINE_THICKNESS_DEFAULT.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// Gets or sets the color of the dimension extension lines; by default the dimension font
        /// color.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Color DimensionExtensionLineColor
        {
            get { return ReadColorSetting(KEY_CFG_DIMENSIONS_EXTENSION_LINES_COLOR, KEY_CFG_DIMENSIONS_FONT_COLOR_DEFAULT); }
            set { WriteColorSetting(value, KEY_CFG_DIMENSIONS_EXTENSION_LINES_COLOR); }
        }

        /// <summary>
        /// Gets or sets the thickness of the dimension extension lines.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public float DimensionExtensionLineThickness
        {
            get { return Convert.ToSingle(ReadStringSetting(KEY_CFG_DIMENSIONS_EXTENSION_LINES_THICKNESS, KEY_CFG_DIMENSIONS_EXTENSION_LINES_THICKNESS_DEFUALT.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture); }
            set { WriteStringSetting(value.ToString(CultureInfo.InvariantCulture), KEY_CFG_DIMENSIONS_EXTENSION_LINES_THICKNESS, KEY_CFG_DIMENSIONS_EXTENSION_LINES_THICKNESS_DEFUALT.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// Gets or sets the style of the dimension extension lines, the number of an
        /// OutputLineStyle.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public int DimensionExtensionLineStyle
        {
            get { return Convert.ToInt32(ReadStringSetting(KEY_CFG_DIMENSIONS_EXTENSION_LINES_STYLE, KEY_CFG_DIMENSIONS_EXTENSION_LINES_STYLE_DEFUALT.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture); }
            set { WriteStringSetting(value.ToString(CultureInfo.InvariantCulture), KEY_CFG_DIMENSIONS_EXTENSION_LINES_STYLE, KEY_CFG_DIMENSIONS_EXTENSION_LINES_STYLE_DEFUALT.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// Gets or sets the ruler font size.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double RulerFontSize
        {
            get { return Convert.ToDouble(ReadStringSetting(KEY_CFG_RULER_FONT_SIZE, KEY_CFG_RULER_FONT_SIZE_DEFAULT), CultureInfo.InvariantCulture); }
            set { WriteStringSetting(value.ToString(CultureInfo.InvariantCulture), KEY_CFG_RULER_FONT_SIZE, KEY_CFG_RULER_FONT_SIZE_DEFAULT); }
        }

        /// <summary>
        /// Gets or sets whether dimensions are colored by the category of what they measure.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ColorDimensionsByCategory
        {
            get { return ReadBoolSetting(KEY_CFG_KEY_COLOR_BY_CATEGORY, KEY_CFG_KEY_COLOR_BY_CATEGORY_DEFAULT); }
            set { WriteBoolSetting(value, KEY_CFG_KEY_COLOR_BY_CATEGORY, KEY_CFG_KEY_COLOR_BY_CATEGORY_DEFAULT); }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color WallDimensionColor
        {
            get { return ReadColorSetting(KEY_CFG_WALLS_DIMENSIONS_COLOR, KEY_CFG_WALLS_DIMENSIONS_COLOR_DEFAULT); }
            set { WriteColorSetting(value, KEY_CFG_WALLS_DIMENSIONS_COLOR); }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color MuralDimensionColor
        {
            get { return ReadColorSetting(KEY_CFG_MURAL_DIMENSIONS_COLOR, KEY_CFG_MURAL_DIMENSIONS_COLOR_DEFAULT); }
            set { WriteColorSetting(value, KEY_CFG_MURAL_DIMENSIONS_COLOR); }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color GroupDimensionColor
        {
            get { return ReadColorSetting(KEY_CFG_GROUP_DIMENSIONS_COLOR, KEY_CFG_GROUP_DIMENSIONS_COLOR_DEFAULT); }
            set { WriteColorSetting(value, KEY_CFG_GROUP_DIMENSIONS_COLOR); }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color ApertureDimensionColor
        {
            get { return ReadColorSetting(KEY_CFG_APERTURE_DIMENSIONS_COLOR, KEY_CFG_APERTURE_DIMENSIONS_COLOR_DEFAULT); }
            set { WriteColorSetting(value, KEY_CFG_APERTURE_DIMENSIONS_COLOR); }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color SanitaryDimensionColor
        {
            get { return ReadColorSetting(KEY_CFG_SANITARY_DIMENSIONS_COLOR, KEY_CFG_SANITARY_DIMENSIONS_COLOR_DEFAULT); }
            set { WriteColorSetting(value, KEY_CFG_SANITARY_DIMENSIONS_COLOR); }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color ArmatureDimensionColor
        {
            get { return ReadColorSetting(KEY_CFG_ARMATURE_DIMENSIONS_COLOR, KEY_CFG_ARMATURE_DIMENSIONS_COLOR_DEFAULT); }
            set { WriteColorSetting(value, KEY_CFG_ARMATURE_DIMENSIONS_COLOR); }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color FurnitureDimensionColor
        {
            get { return ReadColorSetting(KEY_CFG_FURNITURE_DIMENSIONS_COLOR, KEY_CFG_FURNITURE_DIMENSIONS_COLOR_DEFAULT); }
            set { WriteColorSetting(value, KEY_CFG_FURNITURE_DIMENSIONS_COLOR); }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color BaseCabinetDimensionColor
        {
            get { return ReadColorSetting(KEY_CFG_BASECABINET_DIMENSIONS_COLOR, KEY_CFG_BASECABINET_DIMENSIONS_COLOR_DEFAULT); }
            set { WriteColorSetting(value, KEY_CFG_BASECABINET_DIMENSIONS_COLOR); }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color WallCabinetDimensionColor
        {
            get { return ReadColorSetting(KEY_CFG_WALLCABINET_DIMENSIONS_COLOR, KEY_CFG_WALLCABINET_DIMENSIONS_COLOR_DEFAULT); }
            set { WriteColorSetting(value, KEY_CFG_WALLCABINET_DIMENSIONS_COLOR); }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color ElectricalDimensionColor
        {
            get { return ReadColorSetting(KEY_CFG_ELECTRICAL_DIMENSIONS_COLOR, KEY_CFG_ELECTRICAL_DIMENSIONS_COLOR_DEFAULT); }
            set { WriteColorSetting(value, KEY_CFG_ELECTRICAL_DIMENSIONS_COLOR); }
        }

        /// <summary>
        /// Gets or sets whether the aperture height is written on floor plans.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowApertureHeightOnFloorPlan
        {
            get { return ReadBoolSetting(KEY_CFG_SHOW_APERTURE_HEIGHT_ON_FLOOR, KEY_CFG_SHOW_APERTURE_HEIGHT_ON_FLOOR_DEFAULT); }
            set { WriteBoolSetting(value, KEY_CFG_SHOW_APERTURE_HEIGHT_ON_FLOOR, KEY_CFG_SHOW_APERTURE_HEIGHT_ON_FLOOR_DEFAULT); }
        }

        /// <summary>
        /// Gets or sets whether output plans show every dimension, however close to a wall.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowAllDimensionsOnOutputPlans
        {
            get { return ReadBoolSetting(KEY_CFG_OUTPUT_WITH_FAVORITE_VIEWPOINTS_SAVING_ONLY, KEY_CFG_OUTPUT_WITH_FAVORITE_VIEWPOINTS_SAVING_ONLY_DEFAULT); }
            set { WriteBoolSetting(value, KEY_CFG_OUTPUT_WITH_FAVORITE_VIEWPOINTS_SAVING_ONLY, KEY_CFG_OUTPUT_WITH_FAVORITE_VIEWPOINTS_SAVING_ONLY_DEFAULT); }
        }

        /// <summary>
        /// Gets or sets whether chain dimensions on output plans are measured from one side only.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ChainDimensionsTypeFromOneSide
        {
            get { return ReadBoolSetting(KEY_CFG_DIMENSIONTYPE_FROM_ONE_SIDE_PLAN_OUTPUT, KEY_CFG_DIMENSIONTYPE_FROM_ONE_SIDE_PLAN_OUTPUT_DEFAULT); }
            set { WriteBoolSetting(value, KEY_CFG_DIMENSIONTYPE_FROM_ONE_SIDE_PLAN_OUTPUT, KEY_CFG_DIMENSIONTYPE_FROM_ONE_SIDE_PLAN_OUTPUT_DEFAULT); }
        }

        /// <summary>
        /// Gets or sets whether a one-sided chain dimension starts from the left side.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ChainDimensionsTypeFromLeft
        {
            get { return ReadBoolSetting(KEY_CFG_DIMENSIONTYPE_FROM_ONE_SIDE_LEFT_SIDE_PLAN_OUTPUT, bool.TrueString); }
            set { WriteBoolSetting(value, KEY_CFG_DIMENSIONTYPE_FROM_ONE_SIDE_LEFT_SIDE_PLAN_OUTPUT, bool.TrueString); }
        }

        /// <summary>
        /// Gets or sets the smallest mural size that gets dimensions on output plans; imperial
        /// units keep their own value.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double OutputMuralMinSize
        {
            get
            {
                bool imperial = IsImperialMeasurementSystem();
                string key = imperial ? KEY_CFG_MAX_IMAGE_SIZE_IN_OUTPUT_IMPERIAL : KEY_CFG_MAX_IMAGE_SIZE_IN_OUTPUT;
                // The imperial default is 1.5 in = 38.1 mm.
                string def = imperial ? 38.1.ToString() : KEY_CFG_MAX_IMAGE_SIZE_IN_OUTPUT_DEFAULT;
                return Convert.ToDouble(ReadStringSetting(key, def));
            }
            set
            {
                bool imperial = IsImperialMeasurementSystem();
                string key = imperial ? KEY_CFG_MAX_IMAGE_SIZE_IN_OUTPUT_IMPERIAL : KEY_CFG_MAX_IMAGE_SIZE_IN_OUTPUT;
                string def = imperial ? 38.1.ToString() : KEY_CFG_MAX_IMAGE_SIZE_IN_OUTPUT_DEFAULT;
                WriteStringSetting(value.ToString(), key, def);
            }
        }

        /// <summary>
        /// Gets or sets the largest distance from an object to a wall for which output plans
        /// dimension the object against that wall; imperial units keep their own value.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double OutputObjectsMaxWallDistance
        {
            get
            {
                bool imperial = IsImperialMeasurementSystem();
                string key = imperial ? KEY_CFG_DESCRIPTION_FROM_PARENT_OBJECT_TO_WALL_MAX_DISTANCE_IMPERIAL : KEY_CFG_DESCRIPTION_FROM_PARENT_OBJECT_TO_WALL_MAX_DISTANCE;
                string def = imperial ? default12B : KEY_CFG_DESCRIPTION_FROM_PARENT_OBJECT_TO_WALL_MAX_DISTANCE_DEFAULT;
                return Convert.ToDouble(ReadStringSetting(key, def));
            }
            set
            {
                bool imperial = IsImperialMeasurementSystem();
                string key = imperial ? KEY_CFG_DESCRIPTION_FROM_PARENT_OBJECT_TO_WALL_MAX_DISTANCE_IMPERIAL : KEY_CFG_DESCRIPTION_FROM_PARENT_OBJECT_TO_WALL_MAX_DISTANCE;
                string def = imperial ? default12B : KEY_CFG_DESCRIPTION_FROM_PARENT_OBJECT_TO_WALL_MAX_DISTANCE_DEFAULT;
                WriteStringSetting(value.ToString(), key, def);
            }
        }

        /// <summary>
        /// Gets or sets the height of the foot space under a bathtub; imperial units keep their own
        /// value. The defaults are those of BathtubFootSpaceDepth.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double BathtubFootSpaceHeight
        {
            get
            {
                bool imperial = IsImperialMeasurementSystem();
                string key = imperial ? KEY_CFG_BATHTUBE_FOOTSPACE_HEIGHT_IMPERIAL : KEY_CFG_BATHTUBE_FOOTSPACE_HEIGHT;
                string def = imperial ? 101.6.ToString() : "100";
                return Convert.ToDouble(ReadStringSetting(key, def));
            }
            set
            {
                bool imperial = IsImperialMeasurementSystem();
                string key = imperial ? KEY_CFG_BATHTUBE_FOOTSPACE_HEIGHT_IMPERIAL : KEY_CFG_BATHTUBE_FOOTSPACE_HEIGHT;
                string def = imperial ? 101.6.ToString() : "100";
                WriteStringSetting(value.ToString(), key, def);
            }
        }

        /// <summary>
        /// Gets or sets whether the 3D view shows the curtains of the picture frame.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowView3DCurtains
        {
            get { return ReadBoolSetting(KEY_CFG_KEY_SHOW_VIEW3D_CURTAINS, bool.FalseString); }
            set { WriteBoolSetting(value, KEY_CFG_KEY_SHOW_VIEW3D_CURTAINS, bool.FalseString); }
        }

        /// <summary>
        /// Gets or sets the picture size used when no picture format or size is chosen.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Size GlobalPictureSize
        {
            get { return ReadSizeFromString(ReadStringSetting(KEY_CFG_GLOBAL_PICTURE_SIZE, KEY_CFG_GLOBAL_PICTURE_SIZE_DEFAULT)); }
            set { WriteStringSetting(WriteSizeToString(value), KEY_CFG_GLOBAL_PICTURE_SIZE, KEY_CFG_GLOBAL_PICTURE_SIZE_DEFAULT); }
        }

        /// <summary>
        /// Gets or sets the resolution of fast phototuning renderings.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Size PhototuningFastSize
        {
            get { return ReadSizeFromString(ReadStringSetting(KEY_CFG_PHOTOTUNING_FAST_SIZE, KEY_CFG_PHOTOTUNING_FAST_SIZE_DEFAULT)); }
            set { WriteStringSetting(WriteSizeToString(value), KEY_CFG_PHOTOTUNING_FAST_SIZE, KEY_CFG_PHOTOTUNING_FAST_SIZE_DEFAULT); }
        }

        /// <summary>
        /// Gets or sets the 16 custom colors of the color dialogs, as 0x00BBGGRR values; none
        /// until the user keeps some.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public int[] CustomColors
        {
            get
            {
                string stringValue = ReadStringSetting(CUSTOM_COLORS_KEY_CFG, string.Empty);
                if (string.IsNullOrEmpty(stringValue))
                {
                    return new int[0];
                }
                return stringValue.Split(',').Select(v => Convert.ToInt32(v, CultureInfo.InvariantCulture)).ToArray();
            }
            set
            {
                string stringValue = value == null ? string.Empty : string.Join(",", value.Select(v => v.ToString(CultureInfo.InvariantCulture)));
                WriteStringSetting(stringValue, CUSTOM_COLORS_KEY_CFG, string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the tile series picked last, as the quick history stores them in one
        /// string.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public string TilesSeriesQuickHistory
        {
            get { return ReadStringSetting("TilesSeriesQuickHistory", string.Empty); }
            set { WriteStringSetting(value, "TilesSeriesQuickHistory", string.Empty); }
        }

        /// <summary>
        /// The library of output symbols, one folder per brand, with a trailing "\" so a file
        /// name can be appended.
        /// </summary>
        public string OutputSymbolsPath
        {
            get { return Path.Combine(AllUsersDataPaths.OutputDirectoryPath, "Symbols") + "\\"; }
        }

        /// <summary>
        /// The folder of output page templates.
        /// </summary>
        public string OutputPageTemplatesPath
        {
            get { return Path.Combine(AllUsersDataPaths.OutputDirectoryPath, "PageTemplates"); }
        }

        /// <summary>
        /// Gets or sets the folder of the user's labels; by default the Labels brand of the
        /// output symbols.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Pathes)]
        public string OutputLabelsFolderPath
        {
            get { return ReadStringSetting(KEY_CONFIGURATION_FOLDER, OutputSymbolsPath + "Labels"); }
            set { WriteStringSetting(value, KEY_CONFIGURATION_FOLDER, OutputSymbolsPath + "Labels"); }
        }

        /// <summary>
        /// Gets or sets whether the 3D view shows the land grid. The defaults store "false" or "0",
        /// so "true" and "1" both read as shown.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowView3DLandGrid
        {
            get
            {
                string stringValue = ReadStringSetting(KEY_CFG_KEY_SHOW_VIEW3D_LANDGRID, KEY_CFG_KEY_SHOW_VIEW3D_LANDGRID_DEFAULT);
                return stringValue == "1" || string.Equals(stringValue, bool.TrueString, StringComparison.OrdinalIgnoreCase);
            }
            set { WriteStringSetting(value.ToString(), KEY_CFG_KEY_SHOW_VIEW3D_LANDGRID, KEY_CFG_KEY_SHOW_VIEW3D_LANDGRID_DEFAULT); }
        }

        /// <summary>
        /// The zoom of the room floor view when it was left, restored when it is shown again in
        /// the same session.
        /// </summary>
        public double RoomFloorViewSize { get; set; }

        /// <summary>
        /// The scroll position of the room floor view when it was left.
        /// </summary>
        public Point RoomFloorViewOffset { get; set; }

        /// <summary>
        /// Read a string Setting; a missing key is created with the default.
        /// </summary>
        private string ReadStringSetting(string key, string defaultValueString)
        {
            try
            {
                return userConfigurationRootNode.SubNodes[key].Value;
            }
            catch (Archive.ArchiveFormatException)
            {
                CreateDefaultNode(key, defaultValueString);
                return defaultValueString;
            }
        }

        /// <summary>
        /// Write a string Setting; a missing key is created with the default first.
        /// </summary>
        private void WriteStringSetting(string newValue, string key, string defaultValueString)
        {
            try
            {
                userConfigurationRootNode.SubNodes[key].Value = newValue;
            }
            catch (Archive.ArchiveFormatException)
            {
                CreateDefaultNode(key, defaultValueString);
                userConfigurationRootNode.SubNodes[key].Value = newValue;
            }
        }

        /// <summary>
        /// Read a size stored as "width, height".
        /// </summary>
        private static Size ReadSizeFromString(string value)
        {
            var stringValues = value.Split(',');
            return new Size(Convert.ToInt32(stringValues[0], CultureInfo.InvariantCulture), Convert.ToInt32(stringValues[1], CultureInfo.InvariantCulture));
        }

        private static string WriteSizeToString(Size value)
        {
            return String.Format(CultureInfo.InvariantCulture, "{0}, {1}", value.Width, value.Height);
        }
   }
}
