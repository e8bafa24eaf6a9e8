/*
 * Holds a cube face element named left with an optional url attribute, built by GetXmlElement as a
 * standalone element and read back from a node by ParseKrpanoLeftNode into a new instance.
 */
namespace Priteza.Framework.Panorama.KrpanoXMLHelpers.KrpanoCubeImages
{
    using System.Xml;

    public class KrpanoLeft
    {
        private const string KrpanoLeftUrlAttributeName = "url";

        public XmlElement Left { get; set; }
        public string Url { get; set; }

        private XmlDocument xmlDocument;

        public XmlElement GetXmlElement()
        {
            // Every call makes a fresh document and overwrites Left, so the returned node must be
            // imported before it can be appended to another document.
            this.xmlDocument = new XmlDocument();

            this.Left = this.xmlDocument.CreateElement(KrpanoLeft.KRPANO_LEFT_NODE_NAME);

            // An empty or null Url produces a bare left element with no attributes.
            if (!string.IsNullOrEmpty(this.Url))
            {
                this.Left.SetAttribute(KrpanoLeft.KrpanoLeftUrlAttributeName, this.Url);
            }

            return this.Left;
        }

        public KrpanoLeft SetUrl(string url)
        {
            this.Url = url;
            return this;
        }

        public static KrpanoLeft ParseKrpanoLeftNode(XmlNode xmlNode)
        {
            KrpanoLeft left = new KrpanoLeft();

            // Only the url attribute is read; unknown attributes and children are discarded.
            foreach (XmlAttribute leftAttribute in xmlNode.Attributes)
            {
                if (leftAttribute.Name == KrpanoLeft.KrpanoLeftUrlAttributeName)
                {
                    left.Url = leftAttribute.Value;
                }
            }

            return left;
        }

        public static readonly string KRPANO_LEFT_NODE_NAME = "left";
    }
}
