using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Xml;
using Priteza.Datamodel.Util;

namespace Priteza.Framework.XmlSerializers
{
    /// <summary>
    /// Marked serializable with custom ISerializable so the binary field names below stay stable;
    /// the protected constructor must read back the same names that GetObjectData writes.
    /// </summary>
    [Serializable]
    public class ImageInfo : ISerializable
    {
        public ImageInfo() { }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Link { get; set; }
        public string Author { get; set; }
        public bool HasPriority { get; set; }

        #region Clone and comparing

        public ImageInfo Clone()
        {
            // Shallow copy is enough because every field is a value type or an immutable string.
            return (ImageInfo)MemberwiseClone();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Id", Id);
            info.AddValue("Name", Name);
            info.AddValue("Link", Link);
            info.AddValue("Author", Author);
            info.AddValue("HasPriority", HasPriority);
        }
        
        /// <summary>
        /// Equality covers all five fields; GetHashCode must use the same set so equal infos land
        /// in the same hash bucket.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            ImageInfo info = obj as ImageInfo;
            if (info == null) return false;
            return Id == info.Id && Name == info.Name && Link == info.Link && Author == info.Author && HasPriority == info.HasPriority;
        }

        public override int GetHashCode()
        {
            // An anonymous type hashes its members together, giving a combined hash without
            // hand-written mixing.
            return new
            {
                Id,
                Name,
                Link,
                Author,
                HasPriority
            }.GetHashCode();
        }
        #endregion

        #region Serialization
        protected ImageInfo(SerializationInfo info, StreamingContext context)
        {
            // Each read falls back to a default when the entry is absent, so data written without
            // a field still deserializes.
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            Id = infoEx.GetValue("Id", 0);
            Name = infoEx.GetValue("Name", String.Empty);
            Link = infoEx.GetValue("Link", String.Empty);
            Author = infoEx.GetValue("Author", String.Empty);
            HasPriority = infoEx.GetValue("HasPriority", false);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Id and HasPriority are value types and need no null check; the three strings reject null
        /// here, unlike the setters and the parameterless constructor.
        /// </summary>
        public ImageInfo(int id, string name, string link, string author, bool hasPriority)
        {
            this.Id = id;
            this.HasPriority = hasPriority;
            this.Name = name ?? throw new ArgumentNullException(nameof(name));
            this.Link = link ?? throw new ArgumentNullException(nameof(link));
            this.Author = author ?? throw new ArgumentNullException(nameof(author));
        }
        #endregion
    
    }

    /// <summary>
    /// Reads and writes a list of ImageInfo as a root element with one ImageInfoTemplate child per
    /// image.
    /// </summary>
    public class ImageInfoSerializer
    {
        /// <summary>
        ///     'ImageInfoTemplate' element name
        /// </summary>
        private const string ImageInfoTemplate = "ImageInfoTemplate";

        /// <summary>
        ///   'Id' element name
        /// </summary>
        private const string Id = nameof(ImageInfo.Id);

        /// <summary>
        ///   'Name' element name
        /// </summary>
        private const string Name = nameof(ImageInfo.Name);

        /// <summary>
        ///   'Link' element name
        /// </summary>
        private const string Link = nameof(ImageInfo.Link);
        /// <summary>
        ///   'Author' element name
        /// </summary>
        private const string Author = nameof(ImageInfo.Author);
        /// <summary>
        ///   'HasPriority' element name
        /// </summary>
        private const string HasPriority = nameof(ImageInfo.HasPriority);

        /// <summary>
        ///     'NumberFormatInfo' object for parsing doubles with
        ///     '.' as a decimal separator
        /// </summary>
        private static NumberFormatInfo NumberFormat => numberFormat ?? (numberFormat = CreateNumberFormat());

        /// <summary>
        ///     'NumberFormatInfo' object for parsing doubles with
        ///     '.' as a decimal separator
        /// </summary>
        private static NumberFormatInfo numberFormat;


        /// <summary>
        ///     Saves image infos to specified location in XML format
        /// </summary>
        /// <param name="filePath">
        /// </param>
        /// <param name="p">Images to be serialized </param>
        public static void SaveTemplate(string filePath, List<ImageInfo> p)
        {
            // Every failure, including a null list or a bad path, is swallowed here, so the caller
            // cannot tell whether the file was written.
            try
            {
                if (p == null)
                {
                    throw new ArgumentNullException();
                }

                var directory = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // FileMode.Create truncates an existing file; if SaveXml throws, the stream is not
                // closed before the exception is swallowed.
                var stream = new FileStream(filePath, FileMode.Create);
                SaveXml(stream, p);
                stream.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves the provided image infos as XML to the stream
        /// </summary>
        /// <param name="stream"> Stream to save to </param>
        /// <param name="infos"> Images to be serialized </param>
        private static void SaveXml(Stream stream, List<ImageInfo> infos)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            if (infos == null)
            {
                throw new ArgumentNullException(ImageInfoTemplate);
            }

            var document = GetDocument(infos);
            try
            {
                document.Save(stream);
            }
            catch (XmlException e)
            {
                throw new IOException("Could not save hair and fur template to specified location", e);
            }
        }

        /// <summary>
        /// Reads the list of image infos from the specified file
        /// </summary>
        /// <param name="fileName"> Path of the file to read </param>
        public static List<ImageInfo> ReadImageInfoProperties(string fileName)
        {
            // The missing-file check sits outside the try, so this is the only failure the caller
            // sees as an exception; all later errors return null.
            if (!File.Exists(fileName))
            {
                throw new ArgumentException(@"File not exists!");
            }

            try
            {
                var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                var infos = GetHairInfoProperties(stream, fileName);
                stream.Close();
                return infos;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        ///     Creates a list of 'ImageInfo' using data from
        ///     XML file stored in specified stream
        /// </summary>
        /// <param name="stream">
        ///     Stream for reading data from
        /// </param>
        /// <param name="GeomHairID">
        ///     File name
        /// </param>
        /// <returns>
        ///     Result list of 'ImageInfo'
        /// </returns>
        private static List<ImageInfo> GetHairInfoProperties(Stream stream, string GeomHairID)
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

            return GetProp(document, GeomHairID);
        }

        /// <summary>
        ///     Creates a list of 'ImageInfo' using data from
        ///     specified xml document
        /// </summary>
        /// <param name="document">
        ///     Xml document representation
        /// </param>
        /// <param name="GeomHairID">
        ///     File name
        /// </param>
        /// <returns>
        ///     Result list of 'ImageInfo'
        /// </returns>
        private static List<ImageInfo> GetProp(XmlDocument document, string GeomHairID)
        {
            if (document.DocumentElement == null)
            {
                throw new FormatException("Xml document doesn't represents GeomHairEffect template properties");
            }

            var result = new List<ImageInfo>();
            // Every child of the root is cast to XmlElement; a comment or text node there throws
            // InvalidCastException, which the caller turns into a null result.
            foreach (var node in document.DocumentElement.ChildNodes)
            {
                var info = new ImageInfo();

                var element = (XmlElement)node;
                // A missing Id gives 0, while a non-numeric Id still throws, since only
                // FormatException is caught.
                info.Id = GetIdInfo(element, Id);
                info.Name = GetValue(element, Name);
                info.Link = GetValue(element, Link);
                info.Author = GetValue(element, Author);
                // Unlike the other fields, a missing HasPriority throws, so the whole read fails
                // and returns null.
                info.HasPriority = GetHasPr(element, HasPriority);

                result.Add(info);
            }

            return result;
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
        /// <returns>
        ///     Integer value
        /// </returns>
        private static int GetIdInfo(XmlElement parentElement, string childElement)
        {
            try
            {
                return GetIntFromSubElement(parentElement, childElement);
            }
            catch (FormatException)
            {
                return 0;
            }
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
        /// <returns>
        ///     Integer value
        /// </returns>
        private static int GetIntFromSubElement(XmlElement parentElement, string childElement)
        {
            // GetElementsByTagName searches all descendants, not only direct children, and the
            // first match in document order wins.
            var nodeList = parentElement.GetElementsByTagName(childElement);
            if (nodeList.Count > 0)
            {
                var xmlNode = nodeList[0] as XmlElement;
                if (xmlNode != null)
                {
                    // The culture format only affects sign and grouping symbols here; the decimal
                    // separator does not matter for integers.
                    return int.Parse(xmlNode.InnerText, NumberFormat);
                }
            }

            throw new FormatException(
                "Element \"" + parentElement.Name + "\" does not contain subelement \"" + childElement + "\"");
        }

        /// <summary>
        ///     Returns boolean value of the subelement with specified name as a value of
        ///     the specified parent xml element
        /// </summary>
        /// <param name="parentElement">
        ///     Parent xml element
        /// </param>
        /// <param name="childElement">
        ///     Name of subelement to be interpreted as a value
        /// </param>
        /// <returns>
        ///     Boolean value
        /// </returns>
        private static bool GetHasPr(XmlElement parentElement, string childElement)
        {
            var nodeList = parentElement.GetElementsByTagName(childElement);
            if (nodeList.Count > 0)
            {
                if (nodeList[0] is XmlElement xmlNode)
                {
                    // bool.Parse accepts "True"/"False" in any case, matching what ToString writes
                    // on save.
                    return bool.Parse(xmlNode.InnerText);
                }
            }

            throw new FormatException(
                "Element \"" + parentElement.Name + "\" does not contain subelement \"" + childElement + "\"");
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
            // Absent elements read as an empty string, never null.
            if (nodeList.Count > 0 && nodeList[0].NodeType == XmlNodeType.Element)
            {
                return nodeList[0].InnerText;
            }

            return string.Empty;
        }

        /// <summary>
        ///     Returns Xml document representation of the
        ///     specified image infos
        /// </summary>
        /// <param name="infos">
        ///     Infos to be represented as Xml
        /// </param>
        /// <returns>
        ///     Xml document representation
        /// </returns>
        private static XmlDocument GetDocument(List<ImageInfo> infos)
        {
            var document = new XmlDocument();
            // The root name is written but never checked on read; any root element is accepted.
            var root = document.CreateElement("root");
            foreach (var t in infos)
            {
                var elem = document.CreateElement(ImageInfoTemplate);
                root.AppendChild(elem);

                var subelem = document.CreateElement(Id);
                subelem.InnerText = t.Id.ToString(CultureInfo.InvariantCulture);
                elem.AppendChild(subelem);

                subelem = document.CreateElement(Name);
                // Calling ToString on a null Name, Link or Author throws, aborting the whole save.
                subelem.InnerText = t.Name.ToString(CultureInfo.InvariantCulture);
                elem.AppendChild(subelem);

                subelem = document.CreateElement(Link);
                subelem.InnerText = t.Link.ToString(CultureInfo.InvariantCulture);
                elem.AppendChild(subelem);

                subelem = document.CreateElement(Author);
                subelem.InnerText = t.Author.ToString(CultureInfo.InvariantCulture);
                elem.AppendChild(subelem);

                subelem = document.CreateElement(HasPriority);
                subelem.InnerText = t.HasPriority.ToString(CultureInfo.InvariantCulture);
                elem.AppendChild(subelem);


            }

            document.AppendChild(root);
            return document;
        }

        /// <summary>
        /// Creates an instance of NumberFormatInfo object
        /// with setup culture to use '.' as a decimal separator
        /// </summary>
        /// <returns>Result NumberFormatInfo object</returns>
        private static NumberFormatInfo CreateNumberFormat()
        {
            // Built from en-US without user overrides so parsing does not depend on the machine's
            // regional settings.
            var format = new CultureInfo("en-US", false).NumberFormat;
            format.NumberDecimalSeparator = ".";

            return format;
        }


    }
}
