/*
 * Holds a cube face element named up with one optional url attribute: GetXmlElement emits it as a
 * standalone element and ParseKrpanoUpNode creates a new instance from a node.
 */
namespace Priteza.Framework.Panorama.KrpanoXMLHelpers.KrpanoCubeImages
{
    using System.Xml;

    public class KrpanoUp
    {
        private const string KrpanoUpUrlAttributeName = "url";

        public XmlElement Up { get; set; }
        public string Url { get; set; }

        private XmlDocument xmlDocument;
        public XmlElement GetXmlElement()
        {
            // A new private document is made per call and Up is overwritten, so the element must
            // be imported before it is appended into another document.
            this.xmlDocument = new XmlDocument();

            this.Up = this.xmlDocument.CreateElement(KrpanoUp.KRPANO_UP_NODE_NAME);

            if (!string.IsNullOrEmpty(this.Url))
            {
                this.Up.SetAttribute(KrpanoUp.KrpanoUpUrlAttributeName, this.Url);
            }

            return this.Up;
        }

        public KrpanoUp SetUrl(string url)
        {
            this.Url = url;
            return this;
        }

        public static KrpanoUp ParseKrpanoUpNode(XmlNode xmlNode)
        {
            KrpanoUp up = new KrpanoUp();

            // Only url is read from the node; all other attributes and any children are ignored.
            foreach (XmlAttribute upAttribute in xmlNode.Attributes)
            {
                if (upAttribute.Name == KrpanoUp.KrpanoUpUrlAttributeName)
                {
                    up.Url = upAttribute.Value;
                }
            }

            return up;
        }

        public static readonly string KRPANO_UP_NODE_NAME = "up";
    }
}
