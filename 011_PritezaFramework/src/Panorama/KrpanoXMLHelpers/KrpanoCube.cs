/*
 * Builds and parses a krpano cube element. GetXmlElement makes a fresh cube element that carries
 * the url only when one is set. ParseKrpanoCubeNode reads the url attribute back from a node and
 * ignores every other attribute, so a parse followed by a build keeps only the url.
 */
namespace Priteza.Framework.Panorama.KrpanoXMLHelpers
{
    using System.Xml;

    /// <summary>
    /// Holds the cube source of an image, which has only a url attribute.
    /// </summary>
    public class KrpanoCube
    {
        private const string KrpanoCubeUrlAttributeName = "url";

        public string Url { get; set; }

        public XmlElement Cube { get; set; }

        private XmlDocument xmlDocument;

        public XmlElement GetXmlElement()
        {
            // A new document is made on every call, and the returned element belongs to it, so it
            // must be imported into the target document before it is appended there.
            this.xmlDocument = new XmlDocument();

            this.Cube = this.xmlDocument.CreateElement(KrpanoCube.KRPANO_CUBE_NODE_NAME);

            if (!string.IsNullOrEmpty(this.Url))
            {
                this.Cube.SetAttribute(KrpanoCube.KrpanoCubeUrlAttributeName, this.Url);
            }

            return this.Cube;
        }

        public KrpanoCube SetUrl(string url)
        {
            this.Url = url;
            return this;
        }


        public static KrpanoCube ParseKrpanoCubeNode(XmlNode xmlNode)
        {
            KrpanoCube cube = new KrpanoCube();

            foreach (XmlAttribute cubeAttribute in xmlNode.Attributes)
            {
                if (cubeAttribute.Name == KrpanoCubeUrlAttributeName)
                {
                    cube.Url = cubeAttribute.Value;
                }
            }

            return cube;
        }


        public static readonly string KRPANO_CUBE_NODE_NAME = "cube";
    }
}
