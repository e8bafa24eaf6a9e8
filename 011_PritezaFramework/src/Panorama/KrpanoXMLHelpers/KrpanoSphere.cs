/*
 * Holds a sphere element with one optional url attribute; GetXmlElement produces it as a
 * standalone element and ParseKrpanoSphereNode reads a node's url into a new instance.
 */
namespace Priteza.Framework.Panorama.KrpanoXMLHelpers
{
    using System.Xml;

    public class KrpanoSphere
    {
        private const string KrpanoSphereUrlAttributeName = "url";

        public string Url { get; set; }

        public XmlElement Sphere { get; set; }

        private XmlDocument xmlDocument;

        public XmlElement GetXmlElement()
        {
            // A fresh document per call means Sphere always holds the newest element, which
            // callers import before appending to another document.
            this.xmlDocument = new XmlDocument();

            this.Sphere = this.xmlDocument.CreateElement(KrpanoSphere.KRPANO_SPHERE_NODE_NAME);

            // A null or empty Url leaves the element with no attributes.
            if (!string.IsNullOrEmpty(this.Url))
            {
                this.Sphere.SetAttribute(KrpanoSphere.KrpanoSphereUrlAttributeName, this.Url);
            }

            return this.Sphere;
        }

        public KrpanoSphere SetUrl(string url)
        {
            this.Url = url;
            return this;
        }


        public static KrpanoSphere ParseKrpanoSphereNode(XmlNode xmlNode)
        {
            KrpanoSphere sphere = new KrpanoSphere();

            // Only an attribute named exactly url is read; others and any children are discarded.
            foreach (XmlAttribute sphereAttribute in xmlNode.Attributes)
            {
                if (sphereAttribute.Name == KrpanoSphereUrlAttributeName)
                {
                    sphere.Url = sphereAttribute.Value;
                }
            }

            return sphere;
        }


        public static readonly string KRPANO_SPHERE_NODE_NAME = "sphere";
    }
}
