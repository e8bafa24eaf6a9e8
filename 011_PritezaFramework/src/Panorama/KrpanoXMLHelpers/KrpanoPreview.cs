/*
 * Holds a preview element with one optional url attribute; GetXmlElement writes it as a standalone
 * element and ParseKrpanoPreviewNode builds a new instance from an existing node's url.
 */
namespace Priteza.Framework.Panorama.KrpanoXMLHelpers
{
    using System.Xml;

    public class KrpanoPreview
    {
        private const string KrpanoPreviewUrlAttributeName = "url";

        private XmlElement Preview { get; set; }
        private XmlDocument xmlDocument;
        private string[] reserverdPropertyNames;

        public string Url { get; set; }

        public KrpanoPreview()
        {
            // Lists url as a reserved name; nothing else in the class reads this array.
            this.reserverdPropertyNames = new string[] { KrpanoPreviewUrlAttributeName};
        }

        public XmlElement GetXmlElement()
        {
            // A new document is made on each call, so the returned element must be imported before
            // a caller appends it to its own document.
            this.xmlDocument = new XmlDocument();

            this.Preview = this.xmlDocument.CreateElement(KrpanoPreview.KRPANO_PREVIEW_NODE_NAME);

            if (!string.IsNullOrEmpty(this.Url))
            {
                this.Preview.SetAttribute(KrpanoPreview.KrpanoPreviewUrlAttributeName, this.Url);
            }

            return this.Preview;
        }

        public static KrpanoPreview ParseKrpanoPreviewNode(XmlNode xmlNode)
        {
            KrpanoPreview krpanoPreview = new KrpanoPreview();

            {
                // Only the url attribute is read; other attributes and child nodes are not kept.
                foreach (XmlAttribute imageAttribute in xmlNode.Attributes)
                {
                    if (imageAttribute.Name == KrpanoPreview.KrpanoPreviewUrlAttributeName)
                    {
                        krpanoPreview.Url = imageAttribute.Value;
                    }
                }
            }

            return krpanoPreview;
        }

        public KrpanoPreview SetUrl(string url)
        {
            this.Url = url;
            return this;
        }


        public static readonly string KRPANO_PREVIEW_NODE_NAME = "preview";
    }
}
