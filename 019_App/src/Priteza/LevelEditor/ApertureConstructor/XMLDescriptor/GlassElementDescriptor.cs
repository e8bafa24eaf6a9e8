/*
 * XML description of a glazing element. It gives a material ID, the number of glass panes and two
 * thickness values. The converter passes Thickness, GlassThickness and GlassNumber to
 * GlassElement.SetParams, in that order.
 */
using Priteza.Datamodel.Architect.Apertures.Constructive;
using System.Xml.Serialization;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    [XmlRoot("GlassElementDescriptor")]
    public class GlassElementDescriptor : ElementDescriptor
    {
        public GlassElementDescriptor()
        {
            ElementType = ConstructiveElementType.Glass;
        }

        [XmlAttribute("MaterialID")]
        public int MaterialID { get; set; }
        /// <summary>
        /// Stored as a byte, so the value must lie between 0 and 255 for the XML to deserialize.
        /// </summary>
        [XmlAttribute("GlassNumber")]
        public byte GlassNumber { get; set; }
        [XmlAttribute("GlassThickness")]
        public double GlassThickness { get; set; }
        [XmlAttribute("Thickness")]
        public double Thickness { get; set; }
    }
}
