/*
 * Holds a cube face element named back with one optional url attribute and converts it both ways:
 * GetXmlElement builds a standalone element from Url, and ParseKrpanoBackNode turns an existing
 * node into a new instance.
 */
namespace Priteza.Framework.Panorama.KrpanoXMLHelpers.KrpanoCubeImages
{
    using System.Xml;

    public class KrpanoBack
    {
        private const string KrpanoBackUrlAttributeName = "url";

        public XmlElement Back { get; set; }
        public string Url { get; set; }

        private XmlDocument xmlDocument;

        public XmlElement GetXmlElement()
        {
            // Each call starts a new private document and replaces Back, so the element belongs to
            // that document and a caller must import it before appending it elsewhere.
            this.xmlDocument = new XmlDocument();

            this.Back = this.xmlDocument.CreateElement(KrpanoBack.KRPANO_BACK_NODE_NAME);

            if (!string.IsNullOrEmpty(this.Url))
            {
                this.Back.SetAttribute(KrpanoBack.KrpanoBackUrlAttributeName, this.Url);
            }

            return this.Back;
        }

        public KrpanoBack SetUrl(string url)
        {
            this.Url = url;
            return this;
        }

        public static KrpanoBack ParseKrpanoBackNode(XmlNode xmlNode)
        {
            KrpanoBack back = new KrpanoBack();

            // Only an attribute named exactly url (ordinal, case-sensitive) is kept; other
            // attributes and all child nodes are ignored.
            foreach (XmlAttribute backAttribute in xmlNode.Attributes)
            {
                if (backAttribute.Name == KrpanoBack.KrpanoBackUrlAttributeName)
                {
                    back.Url = backAttribute.Value;
                }
            }

            return back;
        }


        public static readonly string KRPANO_BACK_NODE_NAME = "back";
    }
}
