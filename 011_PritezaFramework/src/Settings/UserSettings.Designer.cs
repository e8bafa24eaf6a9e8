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
   }
}
