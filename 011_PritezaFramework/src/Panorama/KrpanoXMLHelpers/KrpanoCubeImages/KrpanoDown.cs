/*
 * Holds a cube face element named down with one optional url attribute: GetXmlElement writes it
 * out as a standalone element, and ParseKrpanoDownNode reads such a node back into a new instance.
 */
namespace Priteza.Framework.Panorama.KrpanoXMLHelpers.KrpanoCubeImages
{
    using System.Xml;

    public class KrpanoDown
    {
        private const string KrpanoDownUrlAttributeName = "url";

        public XmlElement Down { get; set; }
        public string Url { get; set; }

        private XmlDocument xmlDocument;

        public XmlElement GetXmlElement()
        {
            // A new document is made on every call, and Down is overwritten with the fresh
            // element, which callers have to import into their own document before appending.
            this.xmlDocument = new XmlDocument();

            this.Down = this.xmlDocument.CreateElement(KrpanoDown.KRPANO_DOWN_NODE_NAME);

            if (!string.IsNullOrEmpty(this.Url))
            {
                this.Down.SetAttribute(KrpanoDown.KrpanoDownUrlAttributeName, this.Url);
            }

            return this.Down;
        }

        public KrpanoDown SetUrl(string url)
        {
            this.Url = url;
            return this;
        }

        public static KrpanoDown ParseKrpanoDownNode(XmlNode xmlNode)
        {
            KrpanoDown down = new KrpanoDown();

            // Attributes other than url are dropped, and so are child nodes, so a round trip keeps
            // only the url.
            foreach (XmlAttribute downAttribute in xmlNode.Attributes)
            {
                if (downAttribute.Name == KrpanoDown.KrpanoDownUrlAttributeName)
                {
                    down.Url = downAttribute.Value;
                }
            }

            return down;
        }


        public static readonly string KRPANO_DOWN_NODE_NAME = "down";
    }
}
