using System;
using System.IO;
using System.Xml;
using System.Globalization;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.XmlSerializers
{
    /// <summary>
    /// Serializes data to Xml file
    /// </summary>
    /// <typeparam name="T">Data to be serialized</typeparam>
    /// <remarks>Only objects that can be serialized</remarks>
    public abstract class BaseXmlSerializer<T> where T : class
    {
        protected const string NameElement = "Name";
        protected const string IdElement = "Id";
        protected const string BrandIdElement = "BrandId";
        protected const string SizeElement = "Size";
        protected const string WidthElement = "Width";
        protected const string ThicknessElement = "Thickness";
        protected const string DistanceXElement = "DistanceX";
        protected const string DistanceYElement = "DistanceY";

        /// <summary>
        /// Form Xml document, based on given data
        /// </summary>
        /// <param name="data">Data</param>
        /// <param name="filepath">Path to xml file</param>
        /// <returns>Xml document</returns>
        protected abstract XmlDocument FormXmlDocument(T data, string filepath);

        /// <summary>
        /// Form Data, based on given xml document
        /// </summary>
        /// <param name="xmlDocument">XMl document</param>
        /// <param name="path">Path to xml file</param>
        /// <returns>Form T</returns>
        protected abstract T FormData(XmlDocument xmlDocument, string path);

        /// <summary>
        /// Saver Data to file wuth given name
        /// </summary>
        /// <param name="filename">File name</param>
        /// <param name="data">Data to save</param>
        protected void SaveXml(string filename, T data)
        {
            // Any failure, including a null data argument, is reported and swallowed, so callers
            // get no exception and cannot tell from the call whether the file was written.
            try
            {
                if (data == null)
                    throw new ArgumentNullException();

                string dirname = Path.GetDirectoryName(filename);
                // An empty directory name means a bare file name in the current folder, which
                // needs no folder created.
                if (!string.IsNullOrEmpty(dirname) && !Directory.Exists(dirname))
                    Directory.CreateDirectory(dirname);

                // FileMode.Create truncates an existing file, so a failure while forming or
                // writing the document can leave the old file emptied or partly written.
                using (FileStream stream = new FileStream(filename, FileMode.Create))
                {
                    Save(stream, data);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("BaseXmlSerializer::SaveXml", ex);
            }
        }

        /// <summary>
        /// Save host data to specified stream
        /// </summary>
        /// <param name="stream">Stream to save data to</param>
        /// <param name="data">Data to save</param>
        private void Save(FileStream stream, T data)
        {
            if (stream == null)
                throw new ArgumentNullException(@"stream");

            if (data == null)
                throw new ArgumentNullException(@"SaveXml::data");

            // The stream name is the full path, which lets FormXmlDocument fall back to the file
            // name, as FormNameElement does.
            XmlDocument document = FormXmlDocument(data, stream.Name);
            try
            {
                document.Save(stream);
            }
            catch (XmlException exc)
            {
                // Wrapped as IOException so write failures look alike; SaveXml reports it either
                // way.
                throw new IOException(@"Could not save xml to specified location", exc);
            }
        }
        #region Xml manipulations helpers
        /// <summary>
        /// Forms the name element.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="name">The name.</param>
        /// <param name="filename">The filename.</param>
        /// <returns>The name element.</returns>
        protected static XmlElement FormNameElement(XmlDocument document, string name, string filename)
        {
            XmlElement element = document.CreateElement(NameElement);
            if (string.IsNullOrEmpty(name))
                name = Path.GetFileNameWithoutExtension(filename);

            // GetFileNameWithoutExtension returns null for a null file name, so this keeps
            // InnerText from receiving null.
            if (string.IsNullOrEmpty(name))
                name = string.Empty;

            element.InnerText = name;

            return element;
        }

        /// <summary>
        /// Forms the size element.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="width">The width.</param>
        /// <param name="thickness">The thickness.</param>
        /// <returns>The size element.</returns>
        protected static XmlElement FormSizeElement(XmlDocument document, double width, double thickness)
        {
            XmlElement sizeElement = document.CreateElement(SizeElement);

            XmlElement element = document.CreateElement(WidthElement);
            element.InnerText = width.ToString(mem);
            sizeElement.AppendChild(element);

            element = document.CreateElement(ThicknessElement);
            element.InnerText = thickness.ToString(mem);
            sizeElement.AppendChild(element);

            return sizeElement;
        }

        /// <summary>
        /// Number format used for reading and writing numbers.
        /// Creating it every time is time consuming, so save and reuse it.
        /// </summary>
        /// <value>Number format with a dot as decimal separator.</value>
        protected static NumberFormatInfo mem
        {
            // Lazy cache shared by every closed type of this generic class; each T gets its own
            // static field, so the format is created once per T. The check and assignment are not
            // locked, so two threads may each create one, which only costs an extra object.
            get { return numberFormatCache ?? (numberFormatCache = CreateNumberFormat()); }
        }

        /// <summary>
        /// Creates the number format.
        /// </summary>
        /// <returns>Number format with a dot as decimal separator.</returns>
        protected static NumberFormatInfo CreateNumberFormat()
        {
            // Passing false ignores user overrides of the en-US culture, so a changed local
            // decimal or group setting cannot leak into saved or parsed numbers.
            NumberFormatInfo numberFormat =
                (new CultureInfo("en-US", false)).NumberFormat;
            // The dot is set explicitly so files written and read on machines with a comma decimal
            // culture stay interchangeable; 2.5 is always written as "2.5", never "2,5".
            numberFormat.NumberDecimalSeparator = ".";
            return numberFormat;
        }

        private static NumberFormatInfo numberFormatCache;
        #endregion

        #region Read Xml helpers
        /// <summary>
        /// Expect that this got well formed valid xml file
        /// Load and prepare data from xml File.
        /// </summary>
        /// <param name="path">Path to file to load.</param>
        /// <returns>Form DataT</returns>
        /// <exception cref="ArgumentException">File not exists.</exception>
        protected T ReadData(string path)
        {
            // Checked outside the try, so a missing file throws ArgumentException to the caller
            // instead of being reported and returning null.
            if (!File.Exists(path))
                throw new ArgumentException("File not exists!");
            try
            {
                T data;
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    data = ReadData(stream, path);
                    stream.Close();
                }
                // A null result from FormData is reported but still returned, so callers must
                // check for null on this path as well as after an exception.
                if (data == null)
                    ErrorManager.Report("BaseXmlSerializer:: ReadData", "Wrong data in file", true, true, path);

                return data;
            }
            catch (Exception ex)
            {
                ErrorManager.Report("BaseXmlSerializer::ReadData", ex);
            }

            return null;
        }

        /// <summary>
        /// Form data from stream
        /// </summary>
        /// <param name="stream">Stream</param>
        /// <param name="path">Path</param>
        /// <returns>Form <typeparamref name="T"/>    </returns>
        protected T ReadData(Stream stream, string path)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // Null resolver stops Load from fetching external DTDs or entities named in the file,
            // so loading never reaches out to other files or the network.
            xmlDocument.XmlResolver = null;

            try
            {
                xmlDocument.Load(stream);
            }
            catch (XmlException exc)
            {
                // Malformed XML surfaces as ArgumentException; through the path overload it is
                // reported and null is returned.
                throw new ArgumentException("File is not well formed as Xml file", exc);
            }

            return (FormData(xmlDocument, path));
        }

        /// <summary>
        /// Collects the size.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="width">The width.</param>
        /// <param name="thickness">The thickness.</param>
        /// <returns>The size elements found.</returns>
        protected static XmlNodeList CollectSize(XmlElement element, ref double width, ref double thickness)
        {
            // GetElementsByTagName searches all descendants, not just direct children, so a nested
            // Size element deeper in the tree can be picked up when no closer one comes first in
            // document order.
            XmlNodeList sizes = element.GetElementsByTagName(SizeElement);
            if (sizes.Count > 0)
            {
                XmlElement sizeElement = sizes[0] as XmlElement;
                if (sizeElement != null)
                {
                    width = ReadDouble(sizeElement, WidthElement, width);
                    thickness = ReadDouble(sizeElement, ThicknessElement, thickness);
                }
            }
            // The whole list is returned so callers can see whether any Size element existed;
            // width and thickness keep their incoming values when none does or when a part fails
            // to parse.
            return sizes;
        }

        /// <summary>
        /// Reads the size component
        /// </summary>
        /// <param name="sizeElement"> Xml element size</param>
        /// <param name="nodeName">Node name</param>
        /// <param name="defaultResult">Default result if presented xml element does not contain</param>
        /// <returns>Value of size element</returns>
        protected static double ReadDouble(XmlElement sizeElement, string nodeName, double defaultResult)
        {
            try
            {
                XmlNodeList elements = sizeElement.GetElementsByTagName(nodeName);
                if (elements.Count > 0)
                {
                    XmlElement element = elements[0] as XmlElement;
                    if (element != null)
                        return double.Parse(element.InnerText, mem);
                }

                return defaultResult;
            }
            catch (FormatException)
            {
                return defaultResult;
            }
        }

        /// <summary>
        /// Reads the int.
        /// </summary>
        /// <param name="sizeElement">Parent element.</param>
        /// <param name="nodeName">Node name.</param>
        /// <param name="defaultResult">Default result.</param>
        /// <returns>Int value.</returns>
        protected static int ReadInt(XmlElement sizeElement, string nodeName, int defaultResult)
        {
            try
            {
                XmlNodeList elements = sizeElement.GetElementsByTagName(nodeName);
                if (elements.Count > 0)
                {
                    XmlElement element = elements[0] as XmlElement;
                    if (element != null)
                        return int.Parse(element.InnerText, mem);
                }

                return defaultResult;
            }
            catch (FormatException)
            {
                return defaultResult;
            }
        }

        /// <summary>
        /// Read xml element component of type bool
        /// </summary>
        /// <param name="sizeElement">Sheet  </param>
        /// <param name="nodeName">Component name in xml file</param>
        /// <param name="defaultResult">Default if no such element</param>
        /// <returns>Value form file or default</returns>
        protected static bool ReadBool(XmlElement sizeElement, string nodeName, bool defaultResult)
        {
            XmlNodeList elements = sizeElement.GetElementsByTagName(nodeName);
            if (elements.Count > 0)
            {
                bool result = defaultResult;
                XmlElement element = elements[0] as XmlElement;
                // TryParse accepts "True" or "false" in any case with surrounding spaces, but not
                // "1" or "0", which fall back to the default.
                if (element != null && Boolean.TryParse(element.InnerText, out result))
                    return result;
            }
            return defaultResult;
        }

        /// <summary>
        /// Reads the string.
        /// </summary>
        /// <param name="sizeElement">Parent element.</param>
        /// <param name="nodeName">Node name.</param>
        /// <returns>String value.</returns>
        protected static string ReadString(XmlElement sizeElement, string nodeName)
        {
            XmlNodeList elements = sizeElement.GetElementsByTagName(nodeName);
            if (elements.Count > 0)
            {
                if (elements[0].NodeType == XmlNodeType.Element)
                    return elements[0].InnerText;
            }
            // A missing element and an empty element both give an empty string, so callers cannot
            // tell them apart.
            return string.Empty;
        }
        #endregion

    }
}
