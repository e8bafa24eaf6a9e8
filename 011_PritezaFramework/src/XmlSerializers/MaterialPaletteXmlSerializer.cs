/*
 * Converts a material palette to and from an XML document whose root Palette element carries name,
 * manufacturer and description attributes and holds Lines, where each Line holds a Materials list
 * of Material elements. Saving builds the whole tree with CreateXmlDocument and the Add* methods,
 * then writes it to a stream or a file. Reading loads the XML, checks the root, then walks Lines,
 * Line, Materials and Material, filling collections as it goes. Each Material element embeds a
 * Details element that MaterialDetailsSeriallizer produces and parses, next to texture, name,
 * color, double-sided and reflection values. Values that raise FormatException while parsing fall
 * back to defaults instead of aborting the read.
 */
using System;
using System.Xml;
using System.Drawing;
using System.IO;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;

namespace Priteza.Framework.XmlSerializers
{
    public class MaterialPaletteXmlSerializer
    {
        #region Constants
        /// <summary>
        /// Names of elements and attributes in the palette XML. Name serves both as a Palette
        /// attribute and as a material's child element, while r, g, b and Width, Height are
        /// attribute names on the color and size elements.
        /// </summary>
        private const string PaletteElement = "Palette";
        private const string LinesElement = "Lines";
        private const string LineElement = "Line";
        private const string MaterialsElement = "Materials";
        private const string MaterialElement = "Material";
        private const string TexturenNameElement = "TextureFileName";
        private const string TexturSizeElement = "TextureSize";
        private const string WidthElement = "Width";
        private const string HeightElement = "Height";
        private const string NameElement = "Name";
        private const string AmbientElement = "Ambient";
        private const string RedElement = "r";
        private const string GreenElement = "g";
        private const string BlueElement = "b";
        private const string DiffuseElement = "Diffuse";
        private const string SpecularElement = "Specular";
        private const string EmissiveElement = "Emissive";
        private const string DoublesidedElement = "Doublesided";
        private const string ShininesElement = "Shininess";
        private const string ReflectionElement = "Reflection";
        private const string EyvnElement = "EnviropmentMappingTexture";
        private const string ManufacturerAttribute = "Manufacturer";
        private const string DescriptionAttribute = "Description";
        #endregion

        /// <summary>
        /// A null palette throws ArgumentNullException before anything is built. An XmlException
        /// raised while writing is rethrown as IOException with the original as inner exception,
        /// while other stream errors propagate unchanged.
        /// </summary>
        public static void SaveMaterialPalette(Stream stream, MaterialPalette palette)
        {
            if (palette == null)
            {
                throw new ArgumentNullException("palette");
            }
            XmlDocument doc = CreateXmlDocument(palette);
            if (doc != null)
            {
                try
                {
                    doc.Save(stream);
                }
                catch (XmlException ex)
                {
                    throw new IOException("Coud not save pallete to specified location", ex);
                }
            }
        }

        public static void SaveMaterialPalette(string fileName, MaterialPalette palette)
        {
            // FileMode.Create overwrites an existing file or creates a new one, and the stream is
            // closed after the save returns.
            FileStream fileStream = new FileStream(fileName, FileMode.Create);
            SaveMaterialPalette(fileStream, palette);
            fileStream.Close();
        }

        public static MaterialPalette ReadMaterialPalette(string fileName)
        {
            // A missing file is reported as ArgumentException before any stream is opened.
            if (!File.Exists(fileName))
            {
                throw new ArgumentException("File not exists!");
            }
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            MaterialPalette result = ReadMaterialPalette(fileStream);
            fileStream.Close();
            return result;
        }

        public static MaterialPalette ReadMaterialPalette(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                // Malformed XML is reported as ArgumentException wrapping the XmlException,
                // whereas a well-formed document with the wrong root surfaces from
                // CreateMaterialPalette as FormatException.
                doc.Load(stream);
            }
            catch (XmlException ex)
            {
                throw new ArgumentException("File is not well formed Xml file", ex);
            }
            return CreateMaterialPalette(doc);
        }

        private static MaterialPalette CreateMaterialPalette(XmlDocument document)
        {
            // The root must be named Palette; an empty document or any other root name is rejected
            // with FormatException.
            if (document.DocumentElement == null || document.DocumentElement.Name != PaletteElement)
            {
                throw new FormatException("Xml document doesn't represents MaterialPalette");
            }
            MaterialPalette result = new MaterialPalette();
            XmlElement documentElement = document.DocumentElement;
            // GetAttribute yields an empty string for an absent attribute, so missing palette
            // metadata becomes empty text rather than null.
            result.Name = documentElement.GetAttribute(NameElement);
            result.Manufacturer = documentElement.GetAttribute(ManufacturerAttribute);
            result.Description = documentElement.GetAttribute(DescriptionAttribute);
            result.MaterialLines = CreateMaterialLines(documentElement);
            return result;
        }

        private static MaterialLineCollection CreateMaterialLines(XmlElement root)
        {
            // A palette without a Lines element reads as an empty line collection.
            XmlElement elementWithLines = AccessSubElement(LinesElement, root);
            MaterialLineCollection materialLines = new MaterialLineCollection();
            if (elementWithLines != null)
            {
                // GetElementsByTagName returns every descendant named Line in document order, not
                // only the direct children of Lines.
                foreach (object item in elementWithLines.GetElementsByTagName(LineElement))
                {
                    XmlElement el = item as XmlElement;
                    if (el != null)
                    {
                        MaterialLine materials = CreateMaterialLine(el);
                        if (materials != null)
                        {
                            materialLines.Add(materials);
                        }
                    }
                }
            }
            return materialLines;
        }

        private static MaterialLine CreateMaterialLine(XmlElement el)
        {
            // A Line with no Materials child yields an empty MaterialLine, which is still added to
            // the collection.
            XmlElement partElement = AccessSubElement(MaterialsElement, el);
            MaterialLine resultLine = new MaterialLine();
            if (partElement != null)
            {
                foreach (object element in partElement.GetElementsByTagName(MaterialElement))
                {
                    XmlElement materialElement = element as XmlElement;
                    if (materialElement != null)
                    {
                        RegionMaterial material = CreateMaterial(materialElement);
                        if (material != null)
                        {
                            resultLine.Materials.Add(material);
                        }
                    }
                }
            }
            return resultLine;
        }

        private static RegionMaterial CreateMaterial(XmlElement el)
        {
            RegionMaterial resultMaterial = new RegionMaterial();
            // Material has its own Name and Reflection as direct children and also a Details child
            // containing elements with the same names. Because Details is written first, a
            // Material with Details/Name "Oak panel" followed by its own Name "Oak" lists the
            // nested one first, and AccessSubElement skips it and returns "Oak".
            resultMaterial.Name = GetStringValue(NameElement, el);
            resultMaterial.DiffuseMap = new OldVersionFileTextureSource(GetStringValue(TexturenNameElement, el));
            // NaN means the Reflection element is missing or unparsable, in which case
            // Reflectivity is left unchanged.
            if (!double.IsNaN(GetDoubleValue(ReflectionElement, el)))
            {
                resultMaterial.Reflectivity = (float)GetDoubleValue(ReflectionElement, el);
            }
            // A missing or non-boolean Doublesided element is stored as false.
            resultMaterial.SetParameter(DoublesidedElement, GetBoolValue(DoublesidedElement, el, false));

            Color? color;
            // Ambient and Emissive are kept only as the brightness of the color, while Diffuse
            // keeps the full color. A missing element yields Color.Empty rather than null, so
            // HasValue is still true in that case.
            color = GetColorValue(AmbientElement, el);
            if (color.HasValue)
            {
                resultMaterial.SetParameter(AmbientElement, color.Value.GetBrightness());
            }
            color = GetColorValue(DiffuseElement, el);
            if (color.HasValue)
            {
                resultMaterial.Diffuse = color.Value;
            }
            color = GetColorValue(EmissiveElement, el);
            if (color.HasValue)
            {
                resultMaterial.SetParameter(EmissiveElement, color.Value.GetBrightness());
            }
            // TextureSize becomes SizeF.Empty when the element is missing or either dimension
            // fails to parse.
            resultMaterial.TextureSize = GetSizeValue(TexturSizeElement, el);

            // When no Details element is found this is null, and FormMaterialDetails then returns
            // null, so the material's Details stays null.
            XmlElement details = AccessSubElement("Details", el);
            resultMaterial.Details = MaterialDetailsSeriallizer.FormMaterialDetails(details);

            return resultMaterial;
        }

        private static string GetStringValue(string name, XmlElement parrent)
        {
            XmlElement xmlElement = AccessSubElement(name, parrent);
            string value = string.Empty;
            if (xmlElement != null && xmlElement.InnerText != null)
            {
                value = xmlElement.InnerText;
            }
            return value;
        }

        private static double GetDoubleValue(string name, XmlElement parrent)
        {
            XmlElement xmlElement = AccessSubElement(name, parrent);
            double value = double.NaN;
            if (xmlElement != null && xmlElement.InnerText != null)
            {
                try
                {
                    // Parses with the current culture, which matches the culture-dependent
                    // ToString used for Reflection in AddMateial; a failure leaves NaN.
                    value = double.Parse(xmlElement.InnerText);
                }
                catch (FormatException)
                {
                }
            }
            return value;
        }

        private static bool GetBoolValue(string name, XmlElement parrent, bool defaultValue)
        {
            XmlElement xmlElement = AccessSubElement(name, parrent);
            bool value = defaultValue;
            if (xmlElement != null && xmlElement.InnerText != null)
            {
                try
                {
                    // bool.Parse accepts True or False in any letter case, which covers the text
                    // that bool.ToString writes in AddMateial.
                    value = bool.Parse(xmlElement.InnerText);
                }
                catch (FormatException)
                {
                }
            }
            return value;
        }

        private static Color? GetColorValue(string name, XmlElement parrent)
        {
            XmlElement xmlElement = AccessSubElement(name, parrent);
            Color color = Color.Empty;
            if (xmlElement != null)
            {
                try
                {
                    // An absent attribute comes back as an empty string, which int.Parse rejects
                    // with FormatException, turning the whole color into null. Alpha is not
                    // stored, so FromArgb gives an opaque color: r=255 g=128 b=0 becomes opaque
                    // orange.
                    int red = int.Parse(xmlElement.GetAttribute(RedElement));
                    int green = int.Parse(xmlElement.GetAttribute(GreenElement));
                    int blue = int.Parse(xmlElement.GetAttribute(BlueElement));
                    color = Color.FromArgb(red, green, blue);
                }
                catch (FormatException)
                {
                    return null;
                }
            }
            return color;
        }

        private static SizeF GetSizeValue(string name, XmlElement parrent)
        {
            XmlElement xmlElement = AccessSubElement(name, parrent);
            SizeF value = SizeF.Empty;
            if (xmlElement != null)
            {
                try
                {
                    // Width is assigned before Height is parsed, so the catch resets the whole
                    // value. For example, Width="2.5" with no Height gives SizeF.Empty, not 2.5 by
                    // 0.
                    value.Width = float.Parse(xmlElement.GetAttribute(WidthElement));
                    value.Height = float.Parse(xmlElement.GetAttribute(HeightElement));
                }
                catch (FormatException)
                {
                    value = SizeF.Empty;
                }
            }
            return value;
        }

        /// <summary>
        /// Acesses the sub element from the current instance
        /// which has parrent as the direct parrent
        /// </summary>
        /// <param name="name">Name of the searched instance</param>
        /// <param name="parrent">Parrent element from which search is started</param>
        /// <returns>Sub element with specified name whose parrent node is the parrent element,
        /// otherwise the last descendant with specified name,
        /// or <code>null</code> if no such element could be found</returns>
        private static XmlElement AccessSubElement(string name, XmlElement parrent)
        {
            XmlNodeList nodes = parrent.GetElementsByTagName(name);
            XmlElement el = null;
            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    el = (node as XmlElement);
                    if (el != null && el.ParentNode == parrent)
                    {
                        return el;
                    }
                }
            }
            return el;
        }

        private static XmlDocument CreateXmlDocument(MaterialPalette palette)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement rootElement = doc.CreateElement(PaletteElement);
            doc.AppendChild(rootElement);
            // Palette metadata is written as attributes of the root, matching the GetAttribute
            // reads in CreateMaterialPalette.
            rootElement.SetAttribute(NameElement, palette.Name);
            rootElement.SetAttribute(ManufacturerAttribute, palette.Manufacturer);
            rootElement.SetAttribute(DescriptionAttribute, palette.Description);
            AddMateialLies(rootElement, palette);
            return doc;
        }

        private static void AddMateialLies(XmlElement root, MaterialPalette palette)
        {
            AddMateialLies(root, palette.MaterialLines);
        }

        private static void AddMateialLies(XmlElement root, MaterialLineCollection lines)
        {
            // Lines is appended to the document element, not to root; with the call from
            // CreateXmlDocument these are the same element.
            XmlElement rootElement = root.OwnerDocument.DocumentElement;
            if (rootElement == null)
            {
                throw new ArgumentException("Given document should have root element with name: " + PaletteElement);
            }
            XmlElement el = root.OwnerDocument.CreateElement(LinesElement);
            rootElement.AppendChild(el);
            foreach (MaterialLine line in lines)
            {
                AddMaterialLine(el, line);
            }
        }

        private static void AddMaterialLine(XmlElement root, MaterialLine line)
        {
            XmlElement el = root.OwnerDocument.CreateElement(LineElement);
            root.AppendChild(el);
            AddMaterials(el, line);
        }

        private static void AddMaterials(XmlElement root, MaterialLine material)
        {
            AddMaterials(root, material.Materials);
        }

        private static void AddMaterials(XmlElement root, RegionMaterialCollection materials)
        {
            // The Materials element is filled before it is attached, and each Line gets exactly
            // one Materials element, even when the line is empty.
            XmlElement materialsElement = root.OwnerDocument.CreateElement(MaterialsElement);
            foreach (RegionMaterial material in materials)
            {
                AddMaterial(materialsElement, material);
            }
            root.AppendChild(materialsElement);
        }

        private static void AddMaterial(XmlElement root, RegionMaterial material)
        {
            XmlElement materialElement = root.OwnerDocument.CreateElement(MaterialElement);
            // AddDetails must run first because it sets InnerXml, which replaces all existing
            // children; calling it after AddMateial would discard the texture, name, color and
            // flag elements.
            AddDetails(materialElement, material);
            AddMateial(materialElement, material);
            root.AppendChild(materialElement);
        }

        private static void AddDetails(XmlElement root, RegionMaterial material)
        {
            if (material.Details != null)
            {
                // Passing false omits the leading comment, so InnerXml is just the Details
                // element, which becomes the first child of Material.
                XmlDocument subDocument = MaterialDetailsSeriallizer.FormXmlDocument(material.Details, false);
                if (subDocument != null)
                {
                    root.InnerXml = subDocument.InnerXml;
                }
            }
        }

        /// <summary>
        /// Writes texture file, texture size, name, four colors, double-sided and reflection in
        /// that order. The reader finds each one by name, so the order matters only in that these
        /// follow Details.
        /// </summary>
        private static void AddMateial(XmlElement root, Material material)
        {
            XmlElement el;
            XmlDocument document = root.OwnerDocument;
            el = document.CreateElement(TexturenNameElement);
            el.InnerText = material.TextureFileName;
            root.AppendChild(el);

            AddSizeValue(root, TexturSizeElement, material.TextureSize);
            
            el = document.CreateElement(NameElement);
            el.InnerText = material.Name;
            root.AppendChild(el);

            // The four colors share the r, g, b attribute layout that GetColorValue reads back.
            AddColorValue(root, AmbientElement, material.GetParameterColor(AmbientElement));
            AddColorValue(root, DiffuseElement, material.Diffuse);
            AddColorValue(root, SpecularElement, material.GetParameterColor(SpecularElement));
            AddColorValue(root, EmissiveElement, material.GetParameterColor(EmissiveElement));
       
            el = document.CreateElement(DoublesidedElement);
            // bool.ToString writes True or False, which GetBoolValue parses back.
            el.InnerText = material.GetParameterBoolean(DoublesidedElement).ToString();
            root.AppendChild(el);

            el = document.CreateElement(ReflectionElement);
            // Reflectivity is written with current-culture ToString, and GetDoubleValue reads it
            // with the same culture-dependent parsing.
            el.InnerText = material.Reflectivity.ToString();
            root.AppendChild(el);
        }

        private static void AddColorValue(XmlElement parrent, string name, Color color)
        {
            XmlElement sub = parrent.OwnerDocument.CreateElement(name);
            // Only the red, green and blue bytes are written, as decimal text from 0 to 255; alpha
            // is dropped.
            sub.SetAttribute(RedElement, color.R.ToString());
            sub.SetAttribute(GreenElement, color.G.ToString());
            sub.SetAttribute(BlueElement, color.B.ToString());
            parrent.AppendChild(sub);
        }
        private static void AddSizeValue(XmlElement parrent, string name, SizeF size)
        {
            XmlElement sub = parrent.OwnerDocument.CreateElement(name);
            // Dimensions are written with current-culture ToString, so 2.5 may appear as 2,5 under
            // a comma-decimal culture, and GetSizeValue reads them with the same culture-dependent
            // float.Parse.
            sub.SetAttribute(WidthElement, size.Width.ToString());
            sub.SetAttribute(HeightElement, size.Height.ToString());
            parrent.AppendChild(sub);
        }
    }
}
