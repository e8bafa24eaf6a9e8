namespace Priteza.Framework.Panorama.KrpanoXMLHelpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// Holds a layer element with optional name, url and style attributes plus any number of
    /// further attributes kept in CustomAttributes. GetXmlElement writes them all onto a standalone
    /// element, and ParseKrpanoLayerNode sorts an existing node's attributes into the named
    /// properties or the dictionary. SetCustomAttribute is the guarded way to add extras: it
    /// refuses the three reserved names so they stay in their own properties. Only attributes are
    /// modeled, so child nodes of a parsed layer are not kept.
    /// </summary>
    public class KrpanoLayer
    {
        private const string KrpanoLayerNameAttributeName = "name";
        private const string KrpanoLayerUrlAttributeName = "url";
        private const string KrpanoLayerStyleAttributeName = "style";

        private XmlElement Layer { get; set; }
        private XmlDocument xmlDocument;
        /// <summary>
        /// Lowercase names that SetCustomAttribute refuses as custom keys; they match the three
        /// attribute constants.
        /// </summary>
        private string[] reserverdPropertyNames;

        public string Name { get; set; }
        public string Url { get; set; }
        public string Style { get; set; }

        public Dictionary<string, string> CustomAttributes { get; set; }

        public KrpanoLayer()
        {
            this.CustomAttributes = new Dictionary<string, string>();
            this.reserverdPropertyNames = new string[] { KrpanoLayerNameAttributeName, KrpanoLayerUrlAttributeName, KrpanoLayerStyleAttributeName};
        }

        /// <summary>
        /// Chains to the parameterless constructor so CustomAttributes and the reserved list exist
        /// before Name is set.
        /// </summary>
        public KrpanoLayer(string name):this()
        {
            this.Name = name;
        }

        public XmlElement GetXmlElement()
        {
            this.xmlDocument = new XmlDocument();

            this.Layer= this.xmlDocument.CreateElement(KrpanoLayer.KRPANO_LAYER_NODE_NAME);

            if (!string.IsNullOrEmpty(this.Name))
            {
                this.Layer.SetAttribute(KrpanoLayer.KrpanoLayerNameAttributeName, this.Name);
            }

            if (!string.IsNullOrEmpty(this.Url))
            {
                this.Layer.SetAttribute(KrpanoLayer.KrpanoLayerUrlAttributeName, this.Url);
            }

            if (!string.IsNullOrEmpty(this.Style))
            {
                this.Layer.SetAttribute(KrpanoLayer.KrpanoLayerStyleAttributeName, this.Style);
            }

            // Custom attributes are written after the named ones, so a key placed directly in the
            // dictionary that equals name, url or style overwrites that property's value on the
            // element.
            if (this.CustomAttributes != null && this.CustomAttributes.Count > 0)
            {
                foreach (var item in this.CustomAttributes)
                {
                    this.Layer.SetAttribute(item.Key, item.Value);
                }
            }

            return this.Layer;
        }

        public static KrpanoLayer ParseKrpanoLayerNode(XmlNode xmlNode)
        {
            KrpanoLayer krpanoLayer = new KrpanoLayer();

            {
                // Attribute names are unique within one XML element, so the Add into
                // CustomAttributes cannot meet a duplicate key during a single parse.
                foreach (XmlAttribute imageAttribute in xmlNode.Attributes)
                {
                    if (imageAttribute.Name == KrpanoLayer.KrpanoLayerNameAttributeName)
                    {
                        krpanoLayer.Name = imageAttribute.Value;
                    }
                    else if (imageAttribute.Name == KrpanoLayer.KrpanoLayerUrlAttributeName)
                    {
                        krpanoLayer.Url = imageAttribute.Value;
                    }
                    else if (imageAttribute.Name == KrpanoLayer.KrpanoLayerStyleAttributeName)
                    {
                        krpanoLayer.Style = imageAttribute.Value;
                    }
                    else
                    {
                        krpanoLayer.CustomAttributes.Add(imageAttribute.Name, imageAttribute.Value);
                    }
                }
            }

            return krpanoLayer;
        }

        public KrpanoLayer SetCustomAttribute(string attrName, string attrValue)
        {
            // The name is lowercased first, so Url or STYLE is refused just like url or style.
            if (this.reserverdPropertyNames.Contains(attrName.ToLower()))
            {
                throw new ArgumentException("'attrName' is not valid name to be a cutsom attribute in Layer");
            }

            // An empty name or value is ignored silently, and an existing entry under that name
            // stays as it was instead of being removed.
            if (string.IsNullOrEmpty(attrName) || string.IsNullOrEmpty(attrValue))
            {
                return this;
            }

            // Removing before Add makes the call replace an earlier value; Add alone would throw
            // on the duplicate key.
            if (this.CustomAttributes.ContainsKey(attrName))
            {
                this.CustomAttributes.Remove(attrName);
            }

            this.CustomAttributes.Add(attrName, attrValue);
            return this;
        }

        public KrpanoLayer SetName(string name)
        {
            this.Name = name;
            return this;
        }

        public KrpanoLayer SetUrl(string url)
        {
            this.Url = url;
            return this;
        }

        public KrpanoLayer SetStyle(string style)
        {
            this.Style = style;
            return this;
        }

        public static readonly string KRPANO_LAYER_NODE_NAME = "layer";
    }
}
