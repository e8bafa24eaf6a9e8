/*
 * XML-serialized description of a frame with separate inner and outer materials and a profile
 * shape. Its width and thickness are each given as an absolute and a relative value. The converter
 * turns it into a DoubleSideFrameElement.
 */
using Priteza.Datamodel.Architect.Apertures.Constructive;
using System.Xml.Serialization;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    [XmlRoot("FrameElementDescriptor")]
    public sealed class DoubleSideFrameDescriptor : ElementDescriptor
    {
        public DoubleSideFrameDescriptor()
        {
            // XmlSerializer keeps constructor values for attributes that are missing. A frame
            // therefore has a bottom side unless the XML says BottomFrame="false".
            BottomFrame = true;
            // Fixing ElementType here makes the converter choose the double-sided frame branch for
            // this type.
            ElementType = ConstructiveElementType.DoubleSidedFrame;
        }

        /// <summary>
        /// Both IDs are looked up in the aperture descriptor's material list. An ID with no entry
        /// yields the lookup's default value.
        /// </summary>
        [XmlAttribute("InnerMaterialID")]
        public int InnerMaterialID { get; set; }
        [XmlAttribute("OuterMaterialID")]
        public int OuterMaterialID { get; set; }
        [XmlAttribute("FrameWidthAbs")]
        public double FrameWidthAbs { get; set; }
        [XmlAttribute("FrameWidthRel")]
        public double FrameWidthRel { get; set; }
        [XmlAttribute("FrameThicknessAbs")]
        public double FrameThicknessAbs { get; set; }
        [XmlAttribute("FrameThicknessRel")]
        public double FrameThicknessRel { get; set; }
        /// <summary>
        /// Profile text is parsed into a shape by the converter's shared parser.
        /// </summary>
        [XmlElement("ProfileShape")]
        public string ProfileShape { get; set; }
        [XmlAttribute("BottomFrame")]
        public bool BottomFrame { get; set; }
    }
}
