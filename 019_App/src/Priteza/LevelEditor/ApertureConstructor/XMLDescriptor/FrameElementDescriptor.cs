/*
 * XML description of a profile frame, consisting of one material ID and a profile shape string.
 * The converter builds a FrameElement from it.
 */
using Priteza.Datamodel.Architect.Apertures.Constructive;
using System.Xml.Serialization;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    [XmlRoot("FrameElementDescriptor")]
    public sealed class FrameElementDescriptor : ElementDescriptor
    {
        public FrameElementDescriptor()
        {
            // This ElementType sends the descriptor to the ProfileFrame branch of the converter.
            ElementType = ConstructiveElementType.ProfileFrame;
        }

        [XmlAttribute("MaterialID")]
        public int MaterialID { get; set; }
        [XmlElement("ProfileShape")]
        public string ProfileShape { get; set; }
    }
}
