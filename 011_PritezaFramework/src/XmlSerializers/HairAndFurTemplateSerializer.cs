/*
 * Writes a GeomHairEffect's nineteen settings as child elements of one root element and reads them
 * back. SaveTemplate builds the document in memory and saves it to a file.
 * ReadHairTemplateProperties loads the file, checks the root name and fills a new effect. It reads
 * each setting by element name through a Get/Extract pair, which turns a missing or malformed
 * value into 0 or false. Numbers are written with the invariant culture and parsed with an en-US
 * format whose decimal separator is a point, so both sides use '.'.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d.Effects;

namespace Priteza.Framework.XmlSerializers
{
    /// <summary>
    /// Saves and loads hair and fur effect templates as Xml documents
    /// </summary>
    public sealed class HairAndFurTemplateSerializer
    {
        #region constants
        // Root element name
        private const string hairAndFurTemplate = "HairAndFurTemplate";

        /// <summary>
        /// Element names shared by writing and reading. Renaming one changes the file format, and
        /// files that use the old name then read that setting as 0 or false.
        /// </summary>
        private const string distribution_node = "Distribution";
        private const string hairPerFace_node = "PerFace";
        private const string hairPerArea_node = "PerArea";
        private const string lengthBase_node = "LengthBase";
        private const string thicknessBase_node = "ThicknessBase";
        private const string gravityBase_node = "GravityBase";
        private const string bend_node = "Bend";
        private const string taper_node = "Taper";
        private const string scale_node = "Scale";
        private const string dirVar_node = "DirVar";
        private const string thicknessVar_node = "ThicknessVar";
        private const string gravityVar_node = "GravityVar";
        private const string curlRadiusVar_node = "CurlRadiusVar";
        private const string curlEnabled_node = "CurlEnabled";
        private const string curlRadius_node = "CurlRadius";
        private const string curlAngle_node = "CurlAngle";
        private const string hairSides_node = "HairSides";
        private const string hairKnots_node = "HairKnots";
        private const string lengthVar_node = "LengthVar";
        #endregion
        #region fields
        /// <summary>
        /// Cache for the parsing format, created on first use by nfi.
        /// </summary>
        private static NumberFormatInfo numberFormatInfo;
        #endregion
        #region public methods

        /// <summary>
        /// Every exception is caught and discarded, including the ArgumentNullException for a null
        /// effect, so the method returns normally whether or not a file was written.
        /// FileMode.Create replaces an existing file.
        /// </summary>
        public static void SaveTemplate(string filePath, GeomHairEffect p)
        {
            try
            {
                if (p == null)
                {
                    throw new ArgumentNullException();
                }

                // A bare file name gives an empty directory name, so the file goes to the current
                // directory and no directory is created.
                if ( !String.IsNullOrEmpty(Path.GetDirectoryName(filePath)) && !Directory.Exists(Path.GetDirectoryName(filePath)) )
                    Directory.CreateDirectory(Path.GetDirectoryName(filePath));

                FileStream file = new FileStream(filePath, FileMode.Create);
                Serialize(file, p);
                file.Close();
            }
            catch (Exception)
            {
            }
        }
        private static void Serialize(Stream stream, GeomHairEffect p)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            if (p == null)
            {
                throw new ArgumentNullException(hairAndFurTemplate);
            }

                // The whole document is built before the stream is written. Only an XmlException
                // from saving is converted to IOException.
                XmlDocument document = Serialize(p);
                try
                {
                    document.Save(stream);
                }
                catch (XmlException ex)
                {
                    throw new IOException("Could not save hair and fur template to specified location", ex);
                }
            }

        /// <summary>
        /// A missing file throws ArgumentException to the caller, because that check sits outside
        /// the try. Any later failure returns null, such as malformed Xml, a wrong root element or
        /// an integer too large for int. For example, HairSides text 3000000000 makes int.Parse
        /// throw OverflowException; GetIntValue does not catch it, so the whole read returns null.
        /// </summary>
        public static GeomHairEffect ReadHairTemplateProperties(string fileName)
        {
            if (!File.Exists(fileName))
                throw new ArgumentException("File not exists!");
            try
            {
                FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                GeomHairEffect t = Deserialize(file, fileName);
                file.Close();
                return t;
            }
            catch (Exception)
            {
            }
            return null;
        }

        private static GeomHairEffect Deserialize(Stream stream, string fileName)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, the loader fetches no external DTDs or entities that the file may
            // reference.
            document.XmlResolver = null;
            try
            {
                document.Load(stream);
            }
            catch (XmlException ex)
            {
                // Malformed Xml surfaces as ArgumentException, which ReadHairTemplateProperties
                // catches and turns into null.
                throw new ArgumentException("File is not well formed as Xml file", ex);
            }
            return Deserialize(document, fileName);
        }

        private static GeomHairEffect Deserialize(XmlDocument document, string fileName)
        {
            // A file with another root element, or with none, is rejected before any setting is
            // read.
            if (document.DocumentElement == null || document.DocumentElement.Name != hairAndFurTemplate)
                throw new FormatException("Xml document doesn't represents GeomHairEffect template properties");

            // Each setting is looked up by name, so element order in the file does not matter. The
            // writer emits GravityVar, CurlRadiusVar and CurlEnabled earlier than they are read
            // here. An absent setting stays at 0 or false.
            GeomHairEffect p = new GeomHairEffect();
            XmlElement e = document.DocumentElement;
            p.Distribution = GetIntValue(e, distribution_node);
            p.PerFace = GetIntValue(e, hairPerFace_node);
            p.PerArea = GetFloatValue(e, hairPerArea_node);
            p.LengthBase = GetFloatValue(e, lengthBase_node);
            p.ThicknessBase = GetFloatValue(e, thicknessBase_node);
            p.GravityBase = GetFloatValue(e, gravityBase_node);
            p.Bend = GetFloatValue(e, bend_node);
            p.Taper = GetFloatValue(e, taper_node);
            p.Scale = GetFloatValue(e, scale_node);
            p.DirVar = GetFloatValue(e, dirVar_node);
            p.ThicknessVar = GetFloatValue(e, thicknessVar_node);
            p.GravityVar = GetFloatValue(e, gravityVar_node);
            p.CurlRadiusVar = GetFloatValue(e, curlRadiusVar_node);
            p.CurlEnabled = GetBoolValue(e, curlEnabled_node);
            p.CurlRadius = GetFloatValue(e, curlRadius_node);
            p.CurlAngle = GetFloatValue(e, curlAngle_node);
            p.HairSides = GetIntValue(e, hairSides_node);
            p.HairKnots = GetIntValue(e, hairKnots_node);
            p.LengthVar = GetFloatValue(e, lengthVar_node);
            return p;
        }

        /// <summary>
        /// A missing element, or text that float.Parse rejects such as empty text, yields 0.
        /// </summary>
        private static float GetFloatValue(XmlElement templateEl, string node)
        {
            try
            {
                return ExtractFloatValue(templateEl, node);
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        private static float ExtractFloatValue(XmlElement templateEl, string node)
        {
            // GetElementsByTagName searches all descendants of the root, not only its children,
            // and the first match in document order wins.
            XmlNodeList float1NodeList = templateEl.GetElementsByTagName(node);
            if (float1NodeList.Count > 0)
            {
                XmlElement float1El = float1NodeList[0] as XmlElement;
                if (float1El != null)
                {
                    // The en-US format accepts a comma as a thousands separator, so text 1,5 reads
                    // as 15 rather than 1.5.
                    return float.Parse(float1El.InnerText, nfi);
                }
            }
            throw new FormatException("Element \"" + templateEl.Name + "\" does not contain subelement \"" + node + "\"");
        }

        /// <summary>
        /// Same fallback as GetFloatValue, except that an OverflowException from ExtractIntValue is
        /// not caught here.
        /// </summary>
        private static int GetIntValue(XmlElement templateEl, string node)
        {
            try
            {
                return ExtractIntValue(templateEl, node);
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Boolean.Parse accepts true or false in any letter case, with surrounding white space.
        /// The writer's True and False round-trip. Any other text throws FormatException, which
        /// GetBoolValue turns into false.
        /// </summary>
        private static bool ExtractBoolValue(XmlElement templateEl, string node)
        {
            XmlNodeList boolNodeList = templateEl.GetElementsByTagName(node);
            if (boolNodeList.Count > 0)
            {
                XmlElement bool1El = boolNodeList[0] as XmlElement;
                if (bool1El != null)
                {
                    return Boolean.Parse(bool1El.InnerText);
                }
            }
            throw new FormatException("Element \"" + templateEl.Name + "\" does not contain subelement \"" + node + "\"");
        }
        private static bool GetBoolValue(XmlElement templateEl, string node)
        {
            try
            {
                return ExtractBoolValue(templateEl, node);
            }
            catch (FormatException)
            {
                return false;
            }
        }
        private static int ExtractIntValue(XmlElement templateEl, string node)
        {
            XmlNodeList float1NodeList = templateEl.GetElementsByTagName(node);
            if (float1NodeList.Count > 0)
            {
                XmlElement float1El = float1NodeList[0] as XmlElement;
                if (float1El != null)
                {
                    // int.Parse with a provider uses NumberStyles.Integer, which allows a sign and
                    // surrounding white space but no decimal point. Text such as 2.0 throws
                    // FormatException and reads as 0.
                    return int.Parse(float1El.InnerText, nfi);
                }
            }
            throw new FormatException("Element \"" + templateEl.Name + "\" does not contain subelement \"" + node + "\"");
        }

        /// <summary>
        /// Returns the inner text of the first element with the given name, or String.Empty when
        /// there is none.
        /// </summary>
        private static string GetStringValue(XmlElement templateEl, string node)
        {
            XmlNodeList stringNodeList = templateEl.GetElementsByTagName(node);
            if (stringNodeList.Count > 0 && stringNodeList[0].NodeType == XmlNodeType.Element)
            {
                return stringNodeList[0].InnerText;
            }
            return String.Empty;
        }

        #endregion
        #region private methods

        /// <summary>
        /// Each setting becomes one child of the root that holds its value as invariant-culture
        /// text; CurlEnabled is written as True or False.
        /// </summary>
        private static XmlDocument Serialize(GeomHairEffect p)
        {
            XmlDocument patchDocument = new XmlDocument();
            XmlElement root = patchDocument.CreateElement(hairAndFurTemplate);
            patchDocument.AppendChild(root);
            XmlElement patchElement;

            //hair
            patchElement = patchDocument.CreateElement(distribution_node);
            patchElement.InnerText = p.Distribution.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(hairPerFace_node);
            patchElement.InnerText = p.PerFace.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(hairPerArea_node);
            patchElement.InnerText = p.PerArea.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(lengthBase_node);
            patchElement.InnerText = p.LengthBase.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(thicknessBase_node);
            patchElement.InnerText = p.ThicknessBase.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(gravityBase_node);
            patchElement.InnerText = p.GravityBase.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(gravityVar_node);
            patchElement.InnerText = p.GravityVar.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(curlRadiusVar_node);
            patchElement.InnerText = p.CurlRadiusVar.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(curlEnabled_node);
            patchElement.InnerText = p.CurlEnabled.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(bend_node);
            patchElement.InnerText = p.Bend.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(taper_node);
            patchElement.InnerText = p.Taper.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(scale_node);
            patchElement.InnerText = p.Scale.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(dirVar_node);
            patchElement.InnerText = p.DirVar.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(thicknessVar_node);
            patchElement.InnerText = p.ThicknessVar.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(curlRadius_node);
            patchElement.InnerText = p.CurlRadius.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(curlAngle_node);
            patchElement.InnerText = p.CurlAngle.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(hairSides_node);
            patchElement.InnerText = p.HairSides.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(hairKnots_node);
            patchElement.InnerText = p.HairKnots.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            patchElement = patchDocument.CreateElement(lengthVar_node);
            patchElement.InnerText = p.LengthVar.ToString(CultureInfo.InvariantCulture);
            root.AppendChild(patchElement);

            return patchDocument;
        }
        /// <summary>
        /// Built on the first parse and reused by every later call.
        /// </summary>
        private static NumberFormatInfo nfi
        {
            get { return numberFormatInfo ?? (numberFormatInfo = GetNumberFormatInfo()); }
        }

        #region private methods

        private static NumberFormatInfo GetNumberFormatInfo()
        {
            // Passing false for useUserOverride keeps the machine's regional settings out of the
            // format. The decimal separator is then set to a point explicitly.
            NumberFormatInfo info = new CultureInfo("en-US", false).NumberFormat;
            info.NumberDecimalSeparator = ".";
            return info;
        }
        #endregion
        #endregion
    }
}
