/*
 * Holds a cube face element named front whose only attribute is an optional url; GetXmlElement
 * serializes it to a standalone element and ParseKrpanoFrontNode builds a new instance from an
 * existing node.
 */
namespace Priteza.Framework.Panorama.KrpanoXMLHelpers.KrpanoCubeImages
{
    using System.Xml;

    public class KrpanoFront
    {
        private const string KrpanoFrontUrlAttributeName = "url";

        public XmlElement Front { get; set; }
        public string Url { get; set; }

        private XmlDocument xmlDocument;

        public XmlElement GetXmlElement()
        {
            // The element is created in a document private to this call, so Front always refers to
            // the latest element and callers import it before appending it anywhere.
            this.xmlDocument = new XmlDocument();

            this.Front = this.xmlDocument.CreateElement(KrpanoFront.KRPANO_FRONT_NODE_NAME);

            if (!string.IsNullOrEmpty(this.Url))
            {
                this.Front.SetAttribute(KrpanoFront.KrpanoFrontUrlAttributeName, this.Url);
            }

            return this.Front;
        }
        public KrpanoFront SetUrl(string url)
        {
            this.Url = url;
            return this;
        }

        public static KrpanoFront ParseKrpanoFrontNode(XmlNode xmlNode)
        {
            KrpanoFront front = new KrpanoFront();

            // Matching is ordinal on the name url; every other attribute and any child content is
            // left out of the result.
            foreach (XmlAttribute frontAttribute in xmlNode.Attributes)
            {
                if (frontAttribute.Name == KrpanoFront.KrpanoFrontUrlAttributeName)
                {
                    front.Url = frontAttribute.Value;
                }
            }

            return front;
        }

        public static readonly string KRPANO_FRONT_NODE_NAME = "front";
    }
}
