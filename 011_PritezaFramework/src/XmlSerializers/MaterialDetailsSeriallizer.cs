using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using Priteza.Datamodel.Details;
using System.Xml;
using System.Drawing;
using System.Globalization;

namespace Priteza.Framework.XmlSerializers
{
    /// <summary>
    /// Static-only serializer for material details: the private constructor blocks instances, and
    /// every entry point either reads or writes the Details XML layout built below.
    /// </summary>
    public sealed class MaterialDetailsSeriallizer
    {
        /// <summary>
        /// Element names of the Details XML layout; readers and writers must use the same names, or
        /// earlier saved data stops being found.
        /// </summary>
        private class XmlDocumentConstants
        {
            public static string Details = "Details";

            public static string Description = "Description";
            public static string Manufacturer = "Manufacturer";
            public static string Name = "Name";
            public static string OrderNumber = "OrderNumber";
            public static string Reflection = "Reflection";
            public static string Series = "Series";
            public static string Price = "Price";
            public static string Size = "Size";
            public static string Currency = "Currency";
            public static string Code = "Code";
            public static string Value = "Value";
            public static string Width = "Width";
            public static string Height = "Height";
        }

        /// <summary>
        /// Tag id that the writer stamps on the property item and that the reader looks for when
        /// locating the stored XML.
        /// </summary>
        private const int PropertyImageDescription = 37510;
        /// <summary>
        /// Type code given to the written property item.
        /// </summary>
        private const short PropertyTypeComment = 7;
        /// <summary>
        /// Number of leading bytes placed before the UTF-16 text in the property value; the reader
        /// skips exactly this many.
        /// </summary>
        private const int OffsetPropertyValue = 8;

        private static NumberFormatInfo _numberFormatInfo;

        /// <summary>
        /// Lazily built, shared format with "." as decimal separator, so numbers written and parsed
        /// here do not depend on the current thread culture.
        /// </summary>
        private static NumberFormatInfo NumberFormat {
            get {
                if (_numberFormatInfo == null) {
                    _numberFormatInfo = CreateDotNumberFormatInfo();
                }
                return _numberFormatInfo;
            }
        }

        private MaterialDetailsSeriallizer()
        {
        }

        #region Reading from image

        /// <summary>
        /// Returns null when the image holds no details text or the text has no parsable Details
        /// XML; otherwise missing fields come back as defaults.
        /// </summary>
        public static MaterialDetails ReadMaterialDetails(Image textureImage)
        {
            String detialsData = ReadDetailsString(textureImage);
            if (detialsData != null && detialsData.Length > 0) {
                XmlDocument xmlDocument = CreateXmlDocument(detialsData);
                if (xmlDocument != null) {
                    return FormMaterialDetails(xmlDocument);
                }
            }
            return null;
        }

        #endregion

        #region Writing to image

        /// <summary>
        /// Does nothing when serialization fails or yields empty text; throws ArgumentException
        /// from WriteDetailsString when the image has no property items.
        /// </summary>
        public static void WriteMaterialDetails(Image textureImage, MaterialDetails details)
        {
            XmlDocument xmlDocument = FormXmlDocument(details);
            if (xmlDocument != null) {
                String detialsData = ToString(xmlDocument);
                if (detialsData != null && detialsData.Length > 0) {
                    WriteDetailsString(textureImage, detialsData);
                }
            }
        }

        #endregion

        #region Writing to stream
        /// <summary>
        /// Writes specified <see cref="Details"/> to <see cref="XmlDocument"/>
        /// and saves it to <see cref="Stream"/> in xml format
        /// throws exceptions
        /// </summary>
        /// <param name="stream"><see cref="Stream"/> which is polaced at the write position</param>
        /// <param name="details">
        /// <see cref="MaterialDetails"/> to be saved
        /// </param>
        public static void WriteMaterialDetails(Stream stream, MaterialDetails details)
        {
            // The stream is left open and its position is wherever Save leaves it; the caller owns
            // it.
            XmlDocument xmlDocument = FormXmlDocument(details);
            if (xmlDocument != null) {
                try {
                    xmlDocument.Save(stream);
                }
                catch (XmlException exception) {
                    // XML errors are rewrapped as IOException so callers only need to handle I/O
                    // failures.
                    throw new IOException("Could not save details as xml document", exception);
                }
            }
        }
        #endregion

        #region Reading from stream
        /// <summary>
        /// Creates <see cref="MaterialDetails"/> from data found at
        /// position in specified <see cref="Stream"/>
        /// </summary>
        /// <param name="stream">
        /// <see cref="Stream"/> which is placed at read position
        /// </param>
        /// <returns>
        /// <see cref="MaterialDetails"/> created from date at read position
        /// </returns>
        public static MaterialDetails ReadMaterialDetails(Stream stream) {
            XmlDocument xmlDocument = new XmlDocument();
            try {
                xmlDocument.Load(stream);
            }
            catch (XmlException exception) {
                // Malformed XML becomes an IOException; a well-formed document with another root
                // name instead yields null from FormMaterialDetails.
                throw new IOException("Could not load details from specified stream", exception);
            }
            return FormMaterialDetails(xmlDocument);
        }

        #endregion

        #region Creating MaterialDetailsObject from xml

        /// <summary>
        /// Reads <see cref="Details"/> from specified <see cref="XmlDocument"/>
        /// which represents root element "<see cref="XmlDocumentConstants.Details"/>",
        /// and containes sequence of other elements
        /// </summary>
        /// <param name="xmlDocument">
        /// <see cref="XmlDocument"/> from <see cref="Details"/> willbe created
        /// </param>
        /// <returns>
        /// <see cref="MaterialDetails"/> object created from specified
        /// <see cref="XmlDocument"/>.
        /// If given <see cref="XmlDocument"/> doesn't represents
        /// <see cref="Details"/> <code>null</code>
        /// value willbe returned.
        /// If given <see cref="XmlDocument"/> represents
        /// <see cref="Details"/> but some elements are not valid or
        /// missing, <see cref="Details"/>
        /// created from <see cref="XmlDocument"/> contains
        /// default values for those properties that
        /// caused problems during deserialzation.
        /// </returns>
        public static MaterialDetails FormMaterialDetails(XmlDocument xmlDocument) {
            // A document with no root element passes null on, which gives a null result instead of
            // an exception.
            return FormMaterialDetails(xmlDocument.DocumentElement);
        }

        /// <summary>
        /// Reads <see cref="Details"/> from specified <see cref="XmlElement"/>
        /// which represents root element "<see cref="XmlDocumentConstants.Details"/>",
        /// and containes sequence of other elements
        /// </summary>
        /// <param name="xmlElement">
        /// <see cref="XmlElement"/> from <see cref="Details"/> willbe created
        /// </param>
        /// <returns>
        /// <see cref="MaterialDetails"/> object created from specified
        /// <see cref="XmlElement"/>.
        /// If given <see cref="XmlElement"/> doesn't represents
        /// <see cref="Details"/> <code>null</code>
        /// value willbe returned.
        /// If given <see cref="XmlElement"/> represents
        /// <see cref="Details"/> but some elements are not valid or
        /// missing, <see cref="Details"/>
        /// created from <see cref="XmlElement"/> contains
        /// default values for those properties that
        /// caused problems during deserialzation.
        /// </returns>
        public static MaterialDetails FormMaterialDetails(XmlElement xmlElement) {
            // The root name must match exactly; any other root, or null, gives null instead of a
            // partly filled object.
            if (xmlElement != null && xmlElement.Name == XmlDocumentConstants.Details) {
                MaterialDetails details = new MaterialDetails();
                // Shared object fields are read first, then the material-only fields; the two
                // readers do not depend on each other's results.
                ReadObjectDetails(details, xmlElement);
                ReadMaterialDetails(details, xmlElement);
                return details;
            }
            return null;
        }

        /// <summary>
        /// Extracts data used by material details
        /// from specified root element and fills
        /// specified <see cref="Details"/> with it
        /// </summary>
        /// <param name="details"><see cref="Details"/> to be filled</param>
        /// <param name="root">
        /// root element, that has <see cref="XmlDocumentConstants.Details"/> element as
        /// document element
        /// </param>
        private static void ReadMaterialDetails(MaterialDetails details, XmlElement root) {
            int reflection;
            // The parse result is ignored: a missing or non-integer Reflection element leaves
            // reflection at 0.
            ReadInt(root, XmlDocumentConstants.Reflection, out reflection);
            details.Reflection = reflection;

            details.Size = ReadSizeF(root, XmlDocumentConstants.Size);

        }

        /// <summary>
        /// Extracts data used by object details
        /// from specified root element and fills
        /// specified <see cref="Details"/> with it
        /// </summary>
        /// <param name="details"><see cref="Details"/> to be filled</param>
        /// <param name="root">
        /// root element, that has <see cref="XmlDocumentConstants.Details"/> element as
        /// document element
        /// </param>
        private static void ReadObjectDetails(ObjectDetails details, XmlElement root) {

            // GetElementsByTagName searches all descendants, so a Name nested deeper (for example
            // inside Price) would also match if it came first in document order.
            details.Description = ReadString(root, XmlDocumentConstants.Description);
            details.Manufacturer = ReadString(root, XmlDocumentConstants.Manufacturer);
            details.Name = ReadString(root, XmlDocumentConstants.Name);
            details.OrderNumber = ReadString(root, XmlDocumentConstants.OrderNumber);
            details.Series = ReadString(root, XmlDocumentConstants.Series);
            Price price = ReadPrice(root);
            // A missing Price element leaves the default price that MaterialDetails already holds.
            if (price != null) {
                details.Price = price;
            }
        }

        /// <summary>
        /// Reads price from root xml element. Tries to extract
        /// data from sub element "<see cref="XmlDocumentConstants.Price"/>"
        /// created by <see cref="AppendPrice"/> method.
        /// Value is read from <see cref="XmlDocumentConstants.Value"/> and
        /// currency is red from the <see cref="XmlDocumentConstants.Code"/> sub element
        /// of the element named <see cref="XmlDocumentConstants.Currency"/>.
        /// If root element does not contains <see cref="XmlDocumentConstants.Price"/>
        /// sub element <code>null</code>
        /// will be returned.
        /// If root element contains <see cref="XmlDocumentConstants.Price"/>,
        /// but currency code is empty, unknown currency is assumed.
        /// If the currency is missing, a default price is created.
        /// If root element contains <see cref="XmlDocumentConstants.Price"/> and
        /// sub element <see cref="XmlDocumentConstants.Value"/>, but the value
        /// can not be parsed to double with "." as decimal separator
        /// <code>double.NaN</code> value is assigned
        /// as value of red price.
        /// </summary>
        /// <param name="root">Root elements from which price willbe red</param>
        /// <returns>
        /// Price value red from <see cref="XmlDocumentConstants.Price"/> sub element
        /// or <code>null</code> if sub element does not exists.
        /// </returns>
        private static Price ReadPrice(XmlElement root) {
            // Only the first Price element found anywhere under root is used; any later ones are
            // ignored.
            XmlNodeList elements = root.GetElementsByTagName(XmlDocumentConstants.Price);
            if (elements != null && elements.Count > 0)
            {
                XmlElement priceElement = elements[0] as XmlElement;
                if (priceElement != null)
                {
                    Price price = null;
                    elements = priceElement.GetElementsByTagName(XmlDocumentConstants.Currency);
                    // Count >= 0 is always true, so an empty list reaches elements[0]; XmlNodeList
                    // returns null for an index out of range, and the as-cast below then skips the
                    // block.
                    if (elements != null && elements.Count >= 0)
                    {
                        XmlElement currencyElement = elements[0] as XmlElement;
                        if (currencyElement != null)
                        {
                            elements = currencyElement.GetElementsByTagName(XmlDocumentConstants.Code);
                            if (elements != null && elements.Count >= 0)
                            {
                                XmlElement codeElement = elements[0] as XmlElement;
                                if (codeElement != null)
                                {
                                    Currency currency;
                                    // An empty Code element means Currency.Unknown, not an error;
                                    // any other text goes to Currency.FromCode.
                                    if (codeElement.InnerText == null || codeElement.InnerText.Length == 0) {
                                        currency = Currency.Unknown;
                                    }
                                    else {
                                        currency = Currency.FromCode(codeElement.InnerText);
                                    }
                                    // according to fixed xml scheme
                                    price = new Price(0, currency);
                                }
                            }
                        }
                    }
                    if (price == null) {
                        // Used when Currency or Code is missing: the price keeps the currency
                        // given by the parameterless constructor.
                        price = new Price();
                    }
                    elements = priceElement.GetElementsByTagName(XmlDocumentConstants.Value);
                    if (elements != null && elements.Count > 0) {
                        try {
                            // double is assumed as value of the price
                            price.Value = double.Parse(elements[0].InnerText, NumberFormat);
                        }
                        catch (FormatException) {
                            // Only FormatException is caught; text outside the range of double
                            // (OverflowException on .NET Framework) still reaches the caller.
                            price.Value = double.NaN;
                        }
                    }
                    return price;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads <see cref="Size"/> from root xml element. Tries to extract
        /// data from sub element specified by size parameter . 
        /// If root element does not contains sub element
        /// <code>Size.Empty</code> value is assumed.
        /// If root element contains specified sub element,
        /// but <see cref="XmlDocumentConstants.Width"/> or
        /// <see cref="XmlDocumentConstants.Height"/> sub elements are missing or invalid,
        /// the missing dimension is 0.
        /// </summary>
        /// <param name="root">Root elements from which size willbe red</param>
        /// <returns>
        /// Value red from sub element specified by size parameter
        /// or <code>Size.Empty</code> if sub element does not exists.
        /// </returns>
        private static Size ReadSizeF(XmlElement root, string size) {
            // The element is looked up by the name passed in, so any element name can be read with
            // this Width/Height layout.
            XmlNodeList elements = root.GetElementsByTagName(size);
            if (elements != null && elements.Count > 0)
            {
                XmlElement sizeElement = elements[0] as XmlElement;
                if (sizeElement != null)
                {
                    Size sizeF = Size.Empty;
                    try {
                        // ReadInt throws FormatException for both a missing element and bad text,
                        // so each dimension falls back to 0 on its own; Width "40" with no Height
                        // gives 40 x 0.
                        sizeF.Width = ReadInt(sizeElement, XmlDocumentConstants.Width);
                    }
                    catch (FormatException) {
                        sizeF.Width = 0;
                    }
                    try {
                        sizeF.Height = ReadInt(sizeElement, XmlDocumentConstants.Height);
                    }
                    catch (FormatException) {
                        sizeF.Height = 0;
                    }
                    return sizeF;
                }
            }
            return Size.Empty;
        }

        /// <summary>
        /// Never throws for missing or invalid input: result is 0 and the return value is false in
        /// both cases.
        /// </summary>
        private static bool ReadInt(XmlElement root, string element, out int result)
        {
            result = 0;
            XmlNodeList elements = root.GetElementsByTagName(element);
            if (elements.Count > 0)
            {
                XmlElement xmlElement = elements[0] as XmlElement;
                if (xmlElement != null)
                {
                    // NumberStyles.Integer allows a leading sign and surrounding whitespace, but
                    // no thousands separators or decimals.
                    return int.TryParse(xmlElement.InnerText, NumberStyles.Integer, NumberFormat, out result);
                }
            }
            return false;
        }

        private static int ReadInt(XmlElement root, string element)
        {
            XmlNodeList elements = root.GetElementsByTagName(element);
            if (elements.Count > 0)
            {
                XmlElement xmlElement = elements[0] as XmlElement;
                if (xmlElement != null)
                {
                    // Overflowing text throws OverflowException, which ReadSizeF does not catch.
                    return int.Parse(xmlElement.InnerText, NumberFormat);
                }
            }
            // A missing element is reported as FormatException so callers can handle it the same
            // way as unparsable text.
            throw new FormatException("Element \"" + root.Name + "\" does not contain subelement \"" + element +"\"");
        }

        private static string ReadString(XmlElement root, string element)
        {
            // Missing string fields read as an empty string, never null.
            XmlNodeList elements = root.GetElementsByTagName(element);
            if (elements != null && elements.Count > 0 &&
                elements[0].NodeType == XmlNodeType.Element) {
                return elements[0].InnerText;
            }
            return "";
        }

        #endregion

        #region Writing details to image and image to details

        /// <summary>
        /// Reads material details cached in images property items and
        /// formes <see cref="String"/> representing xml document.
        /// To be saved with image(TIFF) it has to be saved in property
        /// item containing byte unicode representation
        /// of string returned by this method.
        /// For more info look <see cref="WriteDetailsString(Image,string)"/>
        /// </summary>
        /// <param name="image">Image from which property items are red</param>
        /// <returns>String represting xml document</returns>
        private static string ReadDetailsString(Image image) {
            // Returns null only when the image has no property collection at all; an image with no
            // matching item returns an empty string, which the caller also treats as no data.
            if (image.PropertyItems == null) {
                return null;
            }
            String result = String.Empty;
            foreach (PropertyItem item in image.PropertyItems) {
                // The first item that has the description id is taken.
                if (item.Id == PropertyImageDescription) {
                    // Values shorter than the prefix are skipped; a value of exactly 8 bytes
                    // decodes to an empty string.
                    if (item.Value != null && item.Value.Length >= 8) {
                        // Skips the zero prefix written by GetBytesForPropertyItem and decodes the
                        // rest as UTF-16LE; for example 8 + 20 bytes gives 10 characters.
                        result = Encoding.Unicode.GetString(item.Value, OffsetPropertyValue,
                                                            item.Value.Length - OffsetPropertyValue);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns string represening specified <see cref="XmlDocument"/>
        /// or <code>null</code> if exception occured
        /// during saving specified xml document
        /// </summary>
        /// <param name="xmlDocument">
        /// <see cref="XmlDocument"/> which inner xml willbe converted to string
        /// </param>
        /// <returns>
        /// Returns string represening specified <see cref="XmlDocument"/>
        /// or <code>null</code> if exception occured
        /// during saving specified xml document
        /// </returns>
        private static string ToString(XmlDocument xmlDocument) {
            StringWriter stringWriter = new StringWriter();
            try {
                // A StringWriter reports UTF-16, so the XML declaration says encoding "utf-16",
                // which matches the UTF-16 bytes stored in the image.
                xmlDocument.Save(stringWriter);
            }
            catch (XmlException) {
                return null;
            }
            string result = stringWriter.ToString();
            stringWriter.Close();
            return result;
        }

        /// <summary>
        /// Write specified <see cref="string"/> as unicode string with
        /// byte unicode prefix as one of property items of image.
        /// If there is no property items in specified image
        /// <see cref="ArgumentException"/> will be thrown.
        /// </summary>
        /// <param name="textureImage">Image to which textures data will be written</param>
        /// <param name="detailsData">String containing xml document</param>
        private static void WriteDetailsString(Image textureImage, string detailsData) {
            byte[] bytes = GetBytesForPropertyItem(detailsData);
            // GDI+ cannot create a PropertyItem directly, so an existing one is reused as a
            // template; that is why an image with none is rejected.
            if (textureImage.PropertyItems == null || textureImage.PropertyItems.Length == 0) {
                throw new ArgumentException("There is no property items in image.");
            }

            // PropertyItems returns copies, so changing this item has no effect until
            // SetPropertyItem stores it.
            PropertyItem firstItem = textureImage.PropertyItems[0];
            firstItem.Id = PropertyImageDescription;
            firstItem.Type = PropertyTypeComment;
            // Len must match the byte count of Value, prefix included; for 10 characters that is 8
            // + 20 = 28.
            firstItem.Len = bytes.Length;
            firstItem.Value = bytes;
            textureImage.SetPropertyItem(firstItem);
        }

        /// <summary>
        /// <para>
        /// Creates primitive unicode representation of specified string.
        /// Unicode <see cref="UnicodeEncoding"/> object is used for encoding,
        /// and there no preambula.
        /// With unicode there are unicode markers U+FEFF and U+FFFE that
        /// should be ignored and may case problems.
        /// </para>
        /// <para>
        /// Array that is created contains eight zeros at first positions
        /// and that is required to save data in
        /// <see cref=" PropertyItem"/> object of Id
        /// equal to <see cref="PropertyImageDescription"/>
        /// </para>
        /// <para>
        /// <see cref="OffsetPropertyValue"/> is number of first significant
        /// array element
        /// </para>
        /// </summary>
        /// <param name="detailsData">String to be transformed</param>
        /// <returns>
        /// array of eight zero bytes concanated with
        /// byte representation of the string
        /// encoded with unicode without preambula.
        /// </returns>
        private static byte[] GetBytesForPropertyItem(string detailsData) {
            byte[] bytes = GetMaterialDetailsBytes(detailsData);
            // Layout is OffsetPropertyValue zero bytes followed by the UTF-16 text;
            // ReadDetailsString depends on the same offset.
            byte[] result = new byte[OffsetPropertyValue + bytes.Length];
            // A new byte array is already zero-filled, so these writes change nothing; the prefix
            // is zero either way.
            result[0] = 0;
            result[1] = 0;
            result[2] = 0;
            result[3] = 0;
            result[4] = 0;
            result[5] = 0;
            result[6] = 0;
            result[7] = 0;
            bytes.CopyTo(result, OffsetPropertyValue);
            return result;
        }
        #endregion

        #region Common methods

        public static XmlDocument FormXmlDocument(MaterialDetails details) {
            return FormXmlDocument(details, true);
        }

        /// <summary>
        /// Create <see cref="XmlDocument"/> representing the
        /// specified <see cref="Details"/> object. <see cref="XmlDocument"/> will
        /// have <see cref="XmlDocumentConstants.Details"/> element as document element
        /// (use <see cref="XmlDocument.DocumentElement"/>).
        /// If <code>addComment</code> is <code>true</code> an information comment
        /// will be added at the start of xml document.
        /// </summary>
        /// <param name="details">
        /// <see cref="Details"/> from which will be created <see cref="XmlDocument"/>
        /// </param>
        /// <param name="addComment">
        /// Determines weather comment information should be
        /// added at the biginning
        /// </param>
        /// <returns>
        /// <see cref="XmlDocument"/> created from specified <see cref="Details"/>
        /// </returns>
        public static XmlDocument FormXmlDocument(MaterialDetails details, bool addComment) {
            XmlDocument xmlDocument = new XmlDocument();
            if (addComment) {
                // The comment goes before the root element; FormMaterialDetails reads only
                // DocumentElement, so it does not affect reading.
                XmlComment comment = xmlDocument.CreateComment("This data is used by Priteza Premium.\n" +
                                                               " Idea, Vision, Creativity.\n www.priteza.example");
                xmlDocument.AppendChild(comment);
            }
            XmlElement detailsElement = xmlDocument.CreateElement(XmlDocumentConstants.Details);
            xmlDocument.AppendChild(detailsElement);
            // The Details root must be appended before these calls, because they add to
            // DocumentElement.
            AppendObjectDetails(xmlDocument, details);
            AppendMaterialDetails(xmlDocument, details);
            return xmlDocument;
        }

        private static void AppendMaterialDetails(XmlDocument document, MaterialDetails details) {
            XmlElement reflection = document.CreateElement(XmlDocumentConstants.Reflection);
            // Formatted with the dot format, like every other number in this layout, so ReadInt
            // can parse it back.
            reflection.InnerText = details.Reflection.ToString(NumberFormat);
            document.DocumentElement.AppendChild(reflection);

            document.DocumentElement.AppendChild(AppendSize(document, details));
        }

        private static void AppendObjectDetails(XmlDocument document, ObjectDetails details) {

            XmlElement name = document.CreateElement(XmlDocumentConstants.Name);
            // Setting InnerText escapes markup characters; a null value leaves the element empty,
            // which reads back as "".
            name.InnerText = details.Name;
            document.DocumentElement.AppendChild(name);

            name = document.CreateElement(XmlDocumentConstants.OrderNumber);
            name.InnerText = details.OrderNumber;
            document.DocumentElement.AppendChild(name);

            name = document.CreateElement(XmlDocumentConstants.Manufacturer);
            name.InnerText = details.Manufacturer;
            document.DocumentElement.AppendChild(name);

            name = document.CreateElement(XmlDocumentConstants.Series);
            name.InnerText = details.Series;
            document.DocumentElement.AppendChild(name);

            name = document.CreateElement(XmlDocumentConstants.Description);
            name.InnerText = details.Description;
            document.DocumentElement.AppendChild(name);
            // AppendPrice only builds the element; appending it here fixes Price as the last
            // object field, before Reflection and Size.
            document.DocumentElement.AppendChild(AppendPrice(document, details));
        }

        /// <summary>
        /// Appends <see cref="Price"/> of <see cref="ObjectDetails"/>
        /// object and appends it as sub element named
        /// <see cref="XmlDocumentConstants.Price"/>
        ///  to specified parrent element.
        /// Price element contains sub elements:
        /// <see cref="XmlDocumentConstants.Currency"/> which has sub element
        /// <see cref="XmlDocumentConstants.Code"/> (value of curency)
        /// and value element <see cref="XmlDocumentConstants.Value"/>.
        /// </summary>
        /// <param name="document"><see cref="XmlDocument"/></param>
        /// <param name="details">
        /// <see cref="ObjectDetails"/> to be serialized
        /// </param>
        /// <returns>Returns created element, does not append it</returns>
        private static XmlElement AppendPrice(XmlDocument document, ObjectDetails details) {
            XmlElement priceElement = document.CreateElement(XmlDocumentConstants.Price);

            // add value of the price
            XmlElement valueElement = document.CreateElement(XmlDocumentConstants.Value);
            // Written with "." as decimal separator so ReadPrice parses it the same on every
            // machine; NaN is written as "NaN".
            valueElement.InnerText = details.Price.Value.ToString(NumberFormat);
            priceElement.AppendChild(valueElement);
            // add Currency element to it
            XmlElement currencyElement = document.CreateElement(XmlDocumentConstants.Currency);
            valueElement = document.CreateElement(XmlDocumentConstants.Code);
            // An empty code reads back as Currency.Unknown.
            valueElement.InnerText = details.Price.Currency.Code;
            currencyElement.AppendChild(valueElement);
            priceElement.AppendChild(currencyElement);
            return priceElement;
        }

        /// <summary>
        /// Appends <see cref="Size"/> of <see cref="MaterialDetails"/>
        /// object and appends it as sub element named
        /// <see cref="XmlDocumentConstants.Size"/>
        ///  to specified parrent element.
        /// Size element contains sub elements:
        /// <see cref="XmlDocumentConstants.Width"/> and value element
        /// <see cref="XmlDocumentConstants.Height"/>.
        /// </summary>
        /// <param name="document"><see cref="XmlDocument"/></param>
        /// <param name="details">
        /// <see cref="MaterialDetails"/> to be serialized
        /// </param>
        /// <returns>Returns created element, does not append it</returns>
        private static XmlElement AppendSize(XmlDocument document, MaterialDetails details) {
            XmlElement sizeElement = document.CreateElement(XmlDocumentConstants.Size);

            // add width of the material
            XmlElement valueElement = document.CreateElement(XmlDocumentConstants.Width);
            // Whole numbers only, because Size holds ints and ReadSizeF parses them with
            // int.Parse.
            valueElement.InnerText = details.Size.Width.ToString(NumberFormat);
            sizeElement.AppendChild(valueElement);
            // add height element to it
            valueElement = document.CreateElement(XmlDocumentConstants.Height);
            valueElement.InnerText = details.Size.Height.ToString(NumberFormat);
            sizeElement.AppendChild(valueElement);
            return sizeElement;
        }

        /// <summary>
        /// Creates <see cref="XmlDocument"/> representation of
        /// specified <see cref="string"/>.
        /// It will ignore all unnecessary data from string. It
        /// will create document from xml set of tags which
        /// has root element <see cref="XmlDocumentConstants.Details"/>
        /// </summary>
        /// <param name="data">
        /// string from which xml document will be created
        /// </param>
        /// <returns>
        /// xml document created from given string,
        /// or <code>null</code> if specified string
        /// does not contains valid element
        /// <see cref="XmlDocumentConstants.Details"/> 
        /// </returns>
        private static XmlDocument CreateXmlDocument(string data) {
            // A Details root is not checked here; the caller's FormMaterialDetails returns null
            // for any other root.
            if (data == null) {
                return null;
            }
            XmlDocument xmlDocument = new XmlDocument();
            try {
                if (!string.IsNullOrEmpty(data)) {
                    // Text starting with '<' is taken as a whole XML document; anything else is
                    // searched for an embedded Details block.
                    if (data[0] == '<') {
                        xmlDocument.LoadXml(data);
                    }
                    else {
                        // ".*" is greedy and does not cross newlines, so CRLF pairs are removed
                        // first; bare LF line breaks still stop the match.
                        string pattern = "<" + XmlDocumentConstants.Details + ">.*</"
                                        + XmlDocumentConstants.Details + ">";
                        data = data.Replace("\r\n", "");
                        string matchedString;
                        matchedString = Regex.Match(data, pattern).ToString();
                        // With no match, an empty XmlDocument is returned, not null; its
                        // DocumentElement is null, so the caller still ends up with null details.
                        if (!string.IsNullOrEmpty(matchedString))
                        {
                            xmlDocument.LoadXml(matchedString);
                        }
                    }
                }
                else {
                    return null;
                }
            }
            catch (XmlException) {
                return null;
            }
            return xmlDocument;
        }

        /// <summary>
        /// Converts given string to array of bytes using 
        /// unicode encoding
        /// </summary>
        /// <param name="source">source string</param>
        /// <returns>array of bytes</returns>
        private static byte[] GetMaterialDetailsBytes(string source) {
            // UTF-16LE with no byte order mark, so the stored bytes start straight with the text.
            return Encoding.Unicode.GetBytes(source);
        }

        /// <summary>
        /// Create <see cref="NumberFormatInfo"/> of culture info
        /// "en-US" but sais that decimal separator is "."
        /// </summary>
        /// <returns>Created numeric information for this purpose</returns>
        private static NumberFormatInfo CreateDotNumberFormatInfo() {
            // useUserOverride false ignores user settings on the machine, so the format stays
            // fixed; setting "." again keeps the separator explicit.
            NumberFormatInfo numbInfo = new CultureInfo("en-US", false).NumberFormat;
            numbInfo.NumberDecimalSeparator = ".";
            return numbInfo;
        }

        #endregion
    }
}
