namespace Priteza.Framework.Panorama.KrpanoXMLHelpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// Holds one data element: a name plus any number of value attributes kept in
    /// CustomAttributes (for example bounding_box with min_x ... max_z).
    /// </summary>
    public class KrpanoData
    {
        private const string KrpanoDataNameAttributeName = "name";

        private XmlElement Data { get; set; }
        private XmlDocument xmlDocument;
        private string[] reserverdPropertyNames;

        public string Name { get; set; }

        public Dictionary<string, string> CustomAttributes { get; set; }

        public KrpanoData()
        {
            this.CustomAttributes = new Dictionary<string, string>();
            this.reserverdPropertyNames = new string[] { KrpanoDataNameAttributeName };
        }

        public KrpanoData(string name):this()
        {
            this.Name = name;
        }

        /// <summary>
        /// Makes a new document and element on every call, so the result must be imported before
        /// use. The name comes first, then the custom attributes.
        /// </summary>
        public XmlElement GetXmlElement()
        {
            this.xmlDocument = new XmlDocument();

            this.Data = this.xmlDocument.CreateElement(KrpanoData.KRPANO_DATA_NODE_NAME);

            if (!string.IsNullOrEmpty(this.Name))
            {
                this.Data.SetAttribute(KrpanoData.KrpanoDataNameAttributeName, this.Name);
            }

            if (this.CustomAttributes != null && this.CustomAttributes.Count > 0)
            {
                foreach (var item in this.CustomAttributes)
                {
                    this.Data.SetAttribute(item.Key, item.Value);
                }
            }

            return this.Data;
        }

        /// <summary>
        /// Any attribute other than name goes into CustomAttributes.
        /// </summary>
        public static KrpanoData ParseKrpanoNode(XmlNode xmlNode)
        {
            KrpanoData krpanoData = new KrpanoData();

            foreach (XmlAttribute dataAttribute in xmlNode.Attributes)
            {
                if (dataAttribute.Name == KrpanoData.KrpanoDataNameAttributeName)
                {
                    krpanoData.Name = dataAttribute.Value;
                }
                else
                {
                    krpanoData.CustomAttributes.Add(dataAttribute.Name, dataAttribute.Value);
                }
            }

            return krpanoData;
        }

        /// <summary>
        /// The reserved name is rejected in any letter case. A null or empty name or value is
        /// ignored. An existing key is replaced.
        /// </summary>
        public KrpanoData SetCustomAttribute(string attrName, string attrValue)
        {
            if (this.reserverdPropertyNames.Contains(attrName.ToLower()))
            {
                throw new ArgumentException("'attrName' is not valid name to be a cutsom attribute in Data");
            }

            if (string.IsNullOrEmpty(attrName) || string.IsNullOrEmpty(attrValue))
            {
                return this;
            }

            if (this.CustomAttributes.ContainsKey(attrName))
            {
                this.CustomAttributes.Remove(attrName);
            }

            this.CustomAttributes.Add(attrName, attrValue);
            return this;
        }

        public KrpanoData SetName(string name)
        {
            this.Name = name;
            return this;
        }

        public static readonly string KRPANO_DATA_NODE_NAME = "data";
    }
}
