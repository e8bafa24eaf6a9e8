/*
 * Converts a hotspot between an object holding four string properties and an XML element.
 * ParseKrpanoHotspotkNode copies the matching attributes of an existing node into a new instance.
 * GetXmlElement goes the other way and builds a fresh element from whichever properties are set.
 * The Set methods return the same instance, so a hotspot can be built in one expression, for
 * example new KrpanoHotspot("h1").SetAth("10").SetAtv("-5").
 */
namespace Priteza.Framework.Panorama.KrpanoXMLHelpers
{
    using System.Xml;

    /// <summary>
    /// Holds one hotspot element: its name, the spherical position (ath, atv) and the scene it
    /// leads to.
    /// </summary>
    public class KrpanoHotspot
    {
        private const string KrpanoHotspotNameAttributeName = "name";
        private const string KrpanoHotspotAthAttributeName = "ath";
        private const string KrpanoHotspotAtvAttributeName = "atv";
        private const string KrpanoHotspotLinkedSceneAttributeName = "linkedscene";

        /// <summary>
        /// Both hold the result of the last GetXmlElement call and are replaced on the next one.
        /// The element handed out belongs to xmlDocument, not to any document the caller later adds
        /// it to.
        /// </summary>
        private XmlElement Hotspot { get; set; }
        private XmlDocument xmlDocument;

        public string Name { get; set; }
        public string Ath { get; set; }
        public string Atv { get; set; }
        public string LinkedScene { get; set; }

        public KrpanoHotspot()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor and then sets only Name. Ath, Atv and
        /// LinkedScene stay null until set, so GetXmlElement writes just the name attribute.
        /// </summary>
        public KrpanoHotspot(string name):this()
        {
            this.Name = name;
        }

        /// <summary>
        /// Makes a new document and element on every call, so the result must be imported before
        /// use. Null or empty properties are omitted.
        /// </summary>
        public XmlElement GetXmlElement()
        {
            this.xmlDocument = new XmlDocument();

            // The element name comes from KRPANO_HOTSPOT_NODE_NAME, so elements built here carry
            // the same name that the parser side is given.
            this.Hotspot = this.xmlDocument.CreateElement(KrpanoHotspot.KRPANO_HOTSPOT_NODE_NAME);

            if (!string.IsNullOrEmpty(this.Name))
            {
                this.Hotspot.SetAttribute(KrpanoHotspotNameAttributeName, this.Name);
            }

            if (!string.IsNullOrEmpty(this.Ath))
            {
                this.Hotspot.SetAttribute(KrpanoHotspotAthAttributeName, this.Ath);
            }

            if (!string.IsNullOrEmpty(this.Atv))
            {
                this.Hotspot.SetAttribute(KrpanoHotspotAtvAttributeName, this.Atv);
            }

            if (!string.IsNullOrEmpty(this.LinkedScene))
            {
                this.Hotspot.SetAttribute(KrpanoHotspotLinkedSceneAttributeName, this.LinkedScene);
            }

            return this.Hotspot;
        }

        /// <summary>
        /// Only the four known attributes are read. Any other attributes are dropped.
        /// </summary>
        public static KrpanoHotspot ParseKrpanoHotspotkNode(XmlNode xmlNode)
        {
            KrpanoHotspot krpanoHotspot = new KrpanoHotspot();

            // Names are compared with case-sensitive ordinal equality, so an attribute spelled
            // "ATH" is ignored. XmlNode.Attributes is null for nodes that are not elements, so the
            // node passed in must be an element.
            foreach (XmlAttribute hotspotAttribute in xmlNode.Attributes)
            {
                if (hotspotAttribute.Name == KrpanoHotspotNameAttributeName)
                {
                    krpanoHotspot.Name = hotspotAttribute.Value;
                }
                else if (hotspotAttribute.Name == KrpanoHotspotAthAttributeName)
                {
                    krpanoHotspot.Ath = hotspotAttribute.Value;
                }
                else if (hotspotAttribute.Name == KrpanoHotspotAtvAttributeName)
                {
                    krpanoHotspot.Atv = hotspotAttribute.Value;
                }
                else if (hotspotAttribute.Name == KrpanoHotspotLinkedSceneAttributeName)
                {
                    krpanoHotspot.LinkedScene = hotspotAttribute.Value;
                }
            }

            return krpanoHotspot;
        }

        /// <summary>
        /// Stores the text as given and does not check that it is a number. Passing null or ""
        /// makes GetXmlElement leave the attribute out.
        /// </summary>
        public KrpanoHotspot SetAth(string ath)
        {
            this.Ath = ath;
            return this;
        }

        public KrpanoHotspot SetAtv(string atv)
        {
            this.Atv = atv;
            return this;
        }

        public KrpanoHotspot SetLinkedScene(string linkedScene)
        {
            this.LinkedScene = linkedScene;
            return this;
        }

        /// <summary>
        /// As a static readonly field it is initialised before its first use, so GetXmlElement can
        /// read it although it is declared last.
        /// </summary>
        public static readonly string KRPANO_HOTSPOT_NODE_NAME = "hotspot";
    }
}
