using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.Architect.Lights;

namespace Priteza.Framework.XmlSerializers
{
    /// <summary>
    ///     Represents the LightTemplateProperties serializer to the Xml file format
    /// </summary>
    public sealed class LightTemplateXmlSerializer
    {
        /// <summary>
        ///     'LightTemplateProperties' element name
        /// </summary>
        private const string LightTemplateProperties = nameof(LightTemplateProperties);

        /// <summary>
        ///     'Name' element name
        /// </summary>
        private const string Name = nameof(Name);

        /// <summary>
        ///     Name of 'IlluminateCeiling' element
        /// </summary>
        private const string IlluminateCeiling = nameof(IlluminateCeiling);

        /// <summary>
        ///     Name of 'FillLight' element
        /// </summary>
        private const string FillLight = nameof(FillLight);

        /// <summary>
        ///     Name of 'Id' element
        /// </summary>
        private const string Id = nameof(Id);

        /// <summary>
        ///     Name of 'focusLight' element
        /// </summary>
        private const string FocusLight = nameof(FocusLight);

        /// <summary>
        /// Name of 'focuslight 'IesMapId' element
        /// </summary>
        private const string IesMapId = nameof(IesMapId);

        /// <summary>
        ///     Name of 'Brightness' element
        /// </summary>
        private const string Brightness = nameof(Brightness);

        /// <summary>
        ///     Name of 'BrightnessPerSqm' element
        /// </summary>
        private const string BrightnessPerSqm = nameof(BrightnessPerSqm);

        /// <summary>
        ///     Name of 'value' attribute
        /// </summary>
        private const string Attribute_Value = "value";

        /// <summary>
        ///     Name of 'ApplyForHollows' flag
        /// </summary>
        private const string ApplyForHollows = nameof(ApplyForHollows);
        /// <summary>
        ///     Name of 'ApplyForWall' flag
        /// </summary>
        private const string ApplyForWall = nameof(ApplyForWall);

        /// <summary>
        ///     Name of 'MinDistance' attribute
        /// </summary>
        private const string MinDistance = nameof(MinDistance);
        /// <summary>
        ///     Name of 'LedProfileId' element
        /// </summary>
        private const string LedProfileId = nameof(LedProfileId);
        /// <summary>
        ///     Name of 'lightning aperture type' element
        /// </summary>
        private const string ApertureLightType = nameof(ApertureLightType);
        /// <summary>
        ///     Name of 'NicheLedLocation' element
        /// </summary>
        private const string NicheLedLocation = nameof(NicheLedLocation);

        /// <summary>
        ///     'NumberFormatInfo' object for parsing doubles with
        ///     '.' as a decimal separator
        /// </summary>
        private static NumberFormatInfo NumberFormat
            => _numberFormat ?? (_numberFormat = CreateNumberFormat());

        /// <summary>
        ///     'NumberFormatInfo' object for parsing doubles with
        ///     '.' as a decimal separator
        /// </summary>
        private static NumberFormatInfo _numberFormat;

        /// <summary>
        ///     Saves light template properties to specified location in XML format
        /// </summary>
        /// <param name="filePath">
        /// </param>
        /// <param name="properties">Properties to be serialized </param>
        public static void SaveTemplate(string filePath, LightTemplateProperties properties)
        {
            // Errors are reported through ErrorManager and not rethrown, so a failed save leaves
            // the caller unaware.
            try
            {
                if (properties == null)
                {
                    throw new ArgumentNullException();
                }

                var directory = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                var stream = new FileStream(filePath, FileMode.Create);
                SaveXml(stream, properties);
                stream.Close();
            }
            catch (Exception ex)
            {
                ErrorManager.Report("LightTemplateXmlSerializer::SaveTemplate", ex);
            }
        }

        /// <summary>
        ///     Saves an object of XmlSerialized light template properties
        ///     to provided stream
        /// </summary>
        /// <param name="stream">
        ///     Stream to save to
        /// </param>
        /// <param name="template">
        ///     Light template to be serialized
        /// </param>
        private static void SaveXml(Stream stream, LightTemplateProperties template)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            if (template == null)
            {
                throw new ArgumentNullException(LightTemplateProperties);
            }

            var document = GetDocument(template);
            try
            {
                document.Save(stream);
            }
            catch (XmlException e)
            {
                throw new IOException("Could not save light template properties to specified location", e);
            }
        }

        /// <summary>
        ///     Reads the light template properties from the specified file
        /// </summary>
        /// <param name="fileName"> Path of the file to read </param>
        public static LightTemplateProperties ReadLightTemplateProperties(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new ArgumentException(@"File not exists!");
            }

            try
            {
                // A template without a readable FillLight returns null rather than throwing, as
                // does any error caught below.
                var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                var templateProperties = GetLightTemplateProperties(stream, fileName);
                stream.Close();
                return templateProperties;
            }
            catch (Exception ex)
            {
                ErrorManager.Report("LightTemplateXmlSerializer:: ReadLightTemplateProperties", ex);
            }

            return null;
        }

        /// <summary>
        ///     Creates an instance of 'LightTemplateProperties' using data from
        ///     XML file stored in specified stream
        /// </summary>
        /// <param name="stream">
        ///     Stream for reading data from
        /// </param>
        /// <param name="templateId">
        ///     Light ID
        /// </param>
        /// <returns>
        ///     Light template properties with data read
        /// </returns>
        private static LightTemplateProperties GetLightTemplateProperties(Stream stream, string templateId)
        {
            var document = new XmlDocument();
            try
            {
                document.Load(stream);
            }
            catch (XmlException e)
            {
                throw new ArgumentException("File is not well formed as Xml file", e);
            }

            return GetLightTemplateProperties(document, templateId);
        }

        /// <summary>
        ///     Creates an instance of 'LightTemplateProperties' using data from
        ///     specified xml document
        /// </summary>
        /// <param name="document">
        ///     Xml document representation
        /// </param>
        /// <param name="templateId">
        ///     ID for light template
        /// </param>
        /// <returns>
        ///     Light template properties with data read
        /// </returns>
        private static LightTemplateProperties GetLightTemplateProperties(XmlDocument document, string templateId)
        {
            // Unlike the image reader, this one requires the root element to be named
            // LightTemplateProperties.
            if (document.DocumentElement == null ||
                document.DocumentElement.Name != LightTemplateProperties)
            {
                throw new FormatException("Xml document doesn't represents Light template properties");
            }

            var element = document.DocumentElement;

            var configurationName = GetValue(element, Name);

            // Stays null when the element is absent or unparsable, so the template's own default
            // for IlluminateCeiling is kept.
            bool? illuminateCeiling = null;

            var fillLightNodeList = element.GetElementsByTagName(IlluminateCeiling);
            if (fillLightNodeList.Count > 0)
            {
                if (fillLightNodeList[0] is XmlElement fillLightXmlElement &&
                    bool.TryParse(fillLightXmlElement.InnerText, out var alt))
                {
                    illuminateCeiling = alt;
                }
            }

            fillLightNodeList = element.GetElementsByTagName(FillLight);
            var fillLightId = string.Empty;

            // FillLight with a non-empty Id is mandatory; without it the method returns null and
            // no template is built.
            if (fillLightNodeList.Count > 0)
            {
                if (!(fillLightNodeList[0] is XmlElement fillLightXmlElement))
                {
                    return null;
                }

                fillLightId = GetValue(fillLightXmlElement, Id);
                if (string.IsNullOrEmpty(fillLightId))
                {
                    return null;
                }

                // Missing brightness values read as 0 instead of failing the load.
                var fillLightBrightness = GetFloatFromSubElement(fillLightXmlElement, Brightness);
                var fillLightBrightnessPerSqrM = GetFloatFromSubElement(fillLightXmlElement, BrightnessPerSqm);
                fillLightNodeList = element.GetElementsByTagName(FocusLight);
                if (fillLightNodeList.Count > 0)
                {
                    if (fillLightNodeList[0] is XmlElement focusLightXmlElement)
                    {
                        var focusLightFocusLightId = GetValue(focusLightXmlElement, Id);
                        if (string.IsNullOrEmpty(fillLightId))
                        {
                            focusLightFocusLightId = string.Empty;
                        }

                        var focusLightBrightness = GetFloatFromSubElement(focusLightXmlElement, Brightness);
                        var focusLightIesMapId = GetValue(focusLightXmlElement, IesMapId);

                        // A missing LedProfileId falls back to the current user's setting, so the
                        // same file can load with different profiles on different machines.
                        var profileId = (uint)GetIntFromSubElement(focusLightXmlElement, LedProfileId, (int)Get.PritezaSettings.CurrentUserSettings.LedProfileId);

                        // Absent aperture and niche values read as 0 and are cast straight to the
                        // enums without range checks.
                        var aperture = (LightTemplateProperties.ApertureLightTypes)GetIntFromSubElement(focusLightXmlElement, ApertureLightType, 0);

                        var nicheLedLocations = (LightTemplateProperties.NicheLedLocations)GetIntFromSubElement(focusLightXmlElement, NicheLedLocation, 0);

                        // Each distance rule is applied only when both its attributes parse;
                        // otherwise the template keeps its defaults.
                        var hollowSettings = GetDistanceInfo(focusLightXmlElement, ApplyForHollows);

                        var applyFocusLightsForWalls = GetDistanceInfo(focusLightXmlElement, ApplyForWall);


                        var template = new LightTemplateProperties(templateId, configurationName, fillLightId,
                            focusLightFocusLightId)
                        {
                            FillLightBrightnessPerSqm = fillLightBrightnessPerSqrM,
                            FillLightBrightness = fillLightBrightness,
                            FocusLightIesMapId = focusLightIesMapId,
                            FocusLightBrightness = focusLightBrightness,
                            LedProfileId = profileId,
                            ApertureLightType = aperture,
                            NicheLedLocation = nicheLedLocations
                        };

                        if (hollowSettings != null)
                        {
                            template.ApplyFocusLightsForHollows = hollowSettings.Item1;
                            template.MinDistanceBetweenLightsForHollows = hollowSettings.Item2;
                        }
                        if (applyFocusLightsForWalls != null)
                        {
                            template.ApplyFocusLightsForWalls = applyFocusLightsForWalls.Item1;
                            template.MinDistanceBetweenLightsForWalls = applyFocusLightsForWalls.Item2;
                        }
                        if (illuminateCeiling.HasValue)
                        {
                            template.IlluminateCeiling = illuminateCeiling.Value;
                        }

                        return template;
                    }
                }

                // Reached when there is no FocusLight element; the template then has an empty
                // focus light id and default focus settings.
                var templateP = new LightTemplateProperties(templateId, configurationName, fillLightId, string.Empty)
                {
                    FillLightBrightnessPerSqm = fillLightBrightnessPerSqrM,
                    FillLightBrightness = fillLightBrightness
                };

                if (illuminateCeiling.HasValue)
                {
                    templateP.IlluminateCeiling = illuminateCeiling.Value;
                }

                return templateP;
            }

            return null;
        }

        /// <summary>
        ///     Returns float value of the subelement with specified name as a value of
        ///     the specified parent xml element
        /// </summary>
        /// <param name="parentElement">
        ///     Parent xml element
        /// </param>
        /// <param name="childElement">
        ///     Name of subelement to be interpreted as a value
        /// </param>
        /// <returns>
        ///     Float value
        /// </returns>
        private static float GetFloatFromSubElement(XmlElement parentElement, string childElement)
        {
            try
            {
                return GetOtherDoubleFromSubElement(parentElement, childElement);
            }
            catch (FormatException)
            {
                return 0.0f;
            }
        }

        /// <summary>
        /// Returns the rule's enabled flag and minimum distance, or null if the element is absent
        /// or either attribute fails to parse.
        /// </summary>
        private static Tuple<bool, double> GetDistanceInfo(XmlElement parentElement, string childElement)
        {
            var nodeList = parentElement.GetElementsByTagName(childElement);
            if (nodeList.Count > 0)
            {
                if (nodeList[0] is XmlElement xmlElement)
                {
                    try
                    {
                        var isLedsEnabled = bool.Parse(xmlElement.GetAttribute(Attribute_Value));
                        // GetAttribute returns an empty string for a missing attribute, which
                        // makes the parse throw FormatException and yields null.
                        var distance = double.Parse(xmlElement.GetAttribute(MinDistance), NumberFormat);
                        return new Tuple<bool, double>(isLedsEnabled, distance);
                    }
                    catch (FormatException)
                    {
                        return null;
                    }
                }
            }

            return null;
        }

        /// <summary>
        ///     Returns <c>float</c> value of the subelement with specified name as a value of
        ///     the specified parent xml element
        /// </summary>
        /// <param name="parentElement">
        ///     Parent xml element
        /// </param>
        /// <param name="childElement">
        ///     Name of subelement to be interpreted as a value
        /// </param>
        /// <returns>
        ///     Float value
        /// </returns>
        private static float GetOtherDoubleFromSubElement(XmlElement parentElement, string childElement)
        {
            var nodeList = parentElement.GetElementsByTagName(childElement);
            if (nodeList.Count > 0)
            {
                if (nodeList[0] is XmlElement xmlNode)
                {
                    // Parsed with '.' as decimal separator, matching how brightness is written, so
                    // "1.5" reads as 1.5 on any locale.
                    return float.Parse(xmlNode.InnerText, NumberFormat);
                }
            }

            throw new FormatException(
                "Element \"" + parentElement.Name + "\" does not contain subelement \"" + childElement + "\"");
        }

        /// <summary>
        ///     Returns interger value of the subelement with specified name as a value of
        ///     the specified parent xml element
        /// </summary>
        /// <param name="parentElement">
        ///     Parent xml element
        /// </param>
        /// <param name="childElement">
        ///     Name of subelement to be interpreted as a value
        /// </param>
        /// <param name="defaultValue">
        ///     Default value if childe is not present
        /// </param>
        /// <returns>
        ///     Integer value
        /// </returns>
        private static int GetIntFromSubElement(XmlElement parentElement, string childElement, int defaultValue)
        {
            var nodeList = parentElement.GetElementsByTagName(childElement);
            if (nodeList.Count > 0)
            {
                if (nodeList[0] is XmlElement xmlNode)
                {
                    // A present but non-numeric value throws rather than falling back to the
                    // default.
                    return int.Parse(xmlNode.InnerText, NumberFormat);
                }
            }
            return defaultValue;
        }

        /// <summary>
        ///     Returns the text value of the subelement with specified name
        /// </summary>
        /// <param name="parentElement">
        ///     Parent element
        /// </param>
        /// <param name="childElement">
        ///     Name of subelement
        /// </param>
        /// <returns>
        ///     The string value
        /// </returns>
        private static string GetValue(XmlElement parentElement, string childElement)
        {
            var nodeList = parentElement.GetElementsByTagName(childElement);
            if (nodeList.Count > 0 && nodeList[0].NodeType == XmlNodeType.Element)
            {
                return nodeList[0].InnerText;
            }

            return string.Empty;
        }

        /// <summary>
        ///     Returns Xml document representation of the
        ///     specified light template properties
        /// </summary>
        /// <param name="properties">
        ///     Light properties to be represented as Xml
        /// </param>
        /// <returns>
        ///     Xml document representation
        /// </returns>
        private static XmlDocument GetDocument(LightTemplateProperties properties)
        {
            var document = new XmlDocument();

            var light = document.CreateElement(LightTemplateProperties);
            document.AppendChild(light);

            var subelem = document.CreateElement(Name);

            var configurationName = properties.Name;

            // An unnamed template takes the file name without extension, e.g. "C:\\t\\Warm.xml"
            // becomes "Warm".
            if (string.IsNullOrEmpty(configurationName))
            {
                configurationName = Path.GetFileNameWithoutExtension(properties.Filepath);

            }

            // GetFileNameWithoutExtension can return null for a null path; this keeps the written
            // text non-null.
            if (string.IsNullOrEmpty(configurationName))
            {
                configurationName = string.Empty;
            }

            subelem.InnerText = configurationName;
            light.AppendChild(subelem);

            subelem = document.CreateElement(IlluminateCeiling);
            subelem.InnerText =
                properties.IlluminateCeiling.ToString(CultureInfo.InvariantCulture);
            light.AppendChild(subelem);

            AppendFillLight(light, properties);
            AppendFocusLight(light, properties);

            return document;
        }

        private static void AppendFillLight(XmlElement light, LightTemplateProperties properties)
        {
            var document = light.OwnerDocument;
            var fillLightXmlElement = document.CreateElement(FillLight);
            var fillLightFillLightId = document.CreateElement(Id);
            fillLightFillLightId.InnerText = properties.FillLightId;
            fillLightXmlElement.AppendChild(fillLightFillLightId);

            fillLightFillLightId = document.CreateElement(Brightness);
            // Written with '.' as separator so the reader, which parses with the same format,
            // round-trips the value.
            fillLightFillLightId.InnerText = properties.FillLightBrightness.ToString(NumberFormat);
            fillLightXmlElement.AppendChild(fillLightFillLightId);

            fillLightFillLightId = document.CreateElement(BrightnessPerSqm);
            fillLightFillLightId.InnerText = properties.FillLightBrightnessPerSqm.ToString(NumberFormat);
            fillLightXmlElement.AppendChild(fillLightFillLightId);
            light.AppendChild(fillLightXmlElement);
        }

        private static void AppendFocusLight(XmlElement light, LightTemplateProperties properties)
        {
            var document = light.OwnerDocument;
            var focusLightXmlElement = document.CreateElement(FocusLight);

            var fillLightFillLightId = document.CreateElement(Id);
            fillLightFillLightId.InnerText = properties.FocusLightId;
            focusLightXmlElement.AppendChild(fillLightFillLightId);

            fillLightFillLightId = document.CreateElement(Brightness);
            fillLightFillLightId.InnerText = properties.FocusLightBrightness.ToString(NumberFormat);
            focusLightXmlElement.AppendChild(fillLightFillLightId);

            // IesMapId is written twice; the reader takes only the first occurrence, so both must
            // carry the same value.
            fillLightFillLightId = document.CreateElement(IesMapId);
            fillLightFillLightId.InnerText = properties.FocusLightIesMapId;
            focusLightXmlElement.AppendChild(fillLightFillLightId);
            fillLightFillLightId = document.CreateElement(IesMapId);
            fillLightFillLightId.InnerText = properties.FocusLightIesMapId;
            focusLightXmlElement.AppendChild(fillLightFillLightId);
            
            fillLightFillLightId = document.CreateElement(LedProfileId);
            fillLightFillLightId.InnerText = properties.LedProfileId.ToString();
            focusLightXmlElement.AppendChild(fillLightFillLightId);

            fillLightFillLightId = document.CreateElement(NicheLedLocation);
            fillLightFillLightId.InnerText = ((int)properties.NicheLedLocation).ToString();
            focusLightXmlElement.AppendChild(fillLightFillLightId);

            // The reader finds these rules by element name anywhere below FocusLight, so their
            // position among the siblings does not matter.
            AppendDistanceRule(focusLightXmlElement, ApplyForHollows, properties.ApplyFocusLightsForHollows,
               properties.MinDistanceBetweenLightsForHollows);
            AppendDistanceRule(focusLightXmlElement, ApplyForWall, properties.ApplyFocusLightsForWalls,
               properties.MinDistanceBetweenLightsForWalls);

            fillLightFillLightId = document.CreateElement(ApertureLightType);
            fillLightFillLightId.InnerText = ((int)properties.ApertureLightType).ToString();
            focusLightXmlElement.AppendChild(fillLightFillLightId);
            light.AppendChild(focusLightXmlElement);


        }

        private static void AppendDistanceRule(XmlElement parentElement, string ruleElementName, bool ruleStatus, double distance)
        {
             if (parentElement == null)
            {
                throw new ArgumentNullException(nameof(parentElement));
            }

            var applyForHollows = parentElement.OwnerDocument.CreateElement(ruleElementName);
            applyForHollows.SetAttribute(Attribute_Value, ruleStatus.ToString(CultureInfo.InvariantCulture));
            // The distance uses the '.' format so GetDistanceInfo can parse it back regardless of
            // locale.
            applyForHollows.SetAttribute(MinDistance, distance.ToString(NumberFormat));
            parentElement.AppendChild(applyForHollows);
        }
        /// <summary>
        ///     Creates an instance of NumberFormatInfo object
        ///     with setup culture to use '.' as a decimal separator
        /// </summary>
        /// <returns>Result NumberFormatInfo object</returns>
        private static NumberFormatInfo CreateNumberFormat()
        {
            var format = new CultureInfo("en-US", false).NumberFormat;
            format.NumberDecimalSeparator = ".";

            return format;
        }
    }
}
