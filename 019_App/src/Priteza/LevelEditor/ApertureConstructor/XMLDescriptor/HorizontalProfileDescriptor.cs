/*
 * XML description of a horizontal profile. It gives a material ID, a profile shape string, a
 * length and transforms along Y and Z. The converter sets the material and shape on the element,
 * then calls SetParams with Length, TransformY and TransformZ.
 */
using Priteza.Datamodel.Architect.Apertures.Constructive;
using System.Xml.Serialization;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    [XmlRoot("HorizontalProfileDescriptor")]
    public sealed class HorizontalProfileDescriptor : ElementDescriptor
    {
        public HorizontalProfileDescriptor()
        {
            ElementType = ConstructiveElementType.HorizontalProfile;
        }

        [XmlAttribute("MaterialID")]
        public int MaterialID { get; set; }
        [XmlAttribute("Length")]
        public double Length { get; set; }
        [XmlAttribute("TransformY")]
        public double TransformY { get; set; }
        [XmlAttribute("TransformZ")]
        public double TransformZ { get; set; }
        [XmlElement("ProfileShape")]
        public string ProfileShape { get; set; }
    }
}
