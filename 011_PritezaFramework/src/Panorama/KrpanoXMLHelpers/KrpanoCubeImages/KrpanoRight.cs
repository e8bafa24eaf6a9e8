/*
 * Holds a cube face element named right carrying one optional url attribute; GetXmlElement
 * produces a standalone element and ParseKrpanoRightNode turns an existing node back into a new
 * instance.
 */
namespace Priteza.Framework.Panorama.KrpanoXMLHelpers.KrpanoCubeImages
{
    using System.Xml;

    public class KrpanoRight
    {
        private const string KrpanoRightUrlAttributeName = "url";

        public XmlElement Right { get; set; }
        public string Url { get; set; }

        private XmlDocument xmlDocument;

        public XmlElement GetXmlElement()
        {
            // The element lives in a document created just for this call, and Right is replaced
            // each time, so the caller must import the result before appending it.
            this.xmlDocument = new XmlDocument();

            this.Right = this.xmlDocument.CreateElement(KrpanoRight.KRPANO_RIGHT_NODE_NAME);

            if (!string.IsNullOrEmpty(this.Url))
            {
                this.Right.SetAttribute(KrpanoRight.KrpanoRightUrlAttributeName, this.Url);
            }

            return this.Right;
        }
        public KrpanoRight SetUrl(string url)
        {
            this.Url = url;
            return this;
        }

        public static KrpanoRight ParseKrpanoRightNode(XmlNode xmlNode)
        {
            KrpanoRight right = new KrpanoRight();

            // The url match is ordinal and case-sensitive; any other attribute or child node is
            // not carried into the returned object.
            foreach (XmlAttribute rightAttribute in xmlNode.Attributes)
            {
                if (rightAttribute.Name == KrpanoRight.KrpanoRightUrlAttributeName)
                {
                    right.Url = rightAttribute.Value;
                }
            }

            return right;
        }

        public static readonly string KRPANO_RIGHT_NODE_NAME = "right";
    }
}
