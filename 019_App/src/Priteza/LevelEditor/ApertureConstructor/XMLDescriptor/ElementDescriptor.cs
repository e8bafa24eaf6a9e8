/*
 * Base XML node for one aperture element. It holds the common layout offsets and sizes, optional
 * transformations and nested child elements. Derived descriptors add type-specific data. They also
 * fix ElementType, which the converter uses to choose the element class and to cast back to the
 * subclass.
 */
using Priteza.Datamodel.Architect.Apertures.Constructive;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    /// <summary>
    /// These XmlInclude attributes let XmlSerializer read and write the listed subclasses wherever
    /// an ElementDescriptor is expected, including inside ChildElements. A new subclass that is not
    /// listed here cannot be serialized through this base type.
    /// </summary>
    [XmlRoot("ElementDescriptor")]
    [XmlInclude(typeof(DoubleSideFrameDescriptor))]
    [XmlInclude(typeof(FrameElementDescriptor))]
    [XmlInclude(typeof(GlassElementDescriptor))]
    [XmlInclude(typeof(HorizontalProfileDescriptor))]
    [XmlInclude(typeof(HandleElementDescriptor))]
    [XmlInclude(typeof(SingleProfileDescriptor))]
    [XmlInclude(typeof(SanitaryElementDescriptor))]
    [XmlInclude(typeof(RubberElementDescriptor))]
    [XmlInclude(typeof(SanitaryAnimatedElementDescriptor))]
    public class ElementDescriptor
    {
        /// <summary>
        /// The converter iterates ChildElements without a null check, so this constructor always
        /// creates the list. XmlSerializer then fills it.
        /// </summary>
        public ElementDescriptor()
        {
            ChildElements = new List<ElementDescriptor>();
            MaterialDestination = MaterialDestination.Undefined;
        }

        /// <summary>
        /// Sets only the type and name. The initialisation done by the parameterless constructor
        /// does not run here.
        /// </summary>
        public ElementDescriptor(ConstructiveElementType elementType, string name)
        {
            ElementType = elementType;
            Name = name;
        }

        [XmlAttribute("ElementType")]
        public ConstructiveElementType ElementType { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlElement("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Each child is converted recursively and attached under this element.
        /// </summary>
        [XmlArray("ChildElements"), XmlArrayItem("ElementDescriptor")]
        public List<ElementDescriptor> ChildElements { get; set; }

        [XmlAttribute("MaterialDestination")]
        public MaterialDestination MaterialDestination { get; set; }

        /// <summary>
        /// Repeated Transformation elements sit directly under the node, with no wrapper. The
        /// property is null when none are present.
        /// </summary>
        [XmlElement("Transformation")]
        public TransformationDescriptor[] Transformations { get; set; }

        [XmlAttribute("DestinationOrientation")]
        public string DestinationOrientation { get; set; }

        [XmlAttribute("IsTransformable")]
        public bool IsTransformable { get; set; }

        /// <summary>
        /// Each shift and size below is passed to ElementLayout unchanged.
        /// </summary>
        [XmlAttribute("EdgeShiftAll")]
        public double EdgeShiftAll { get; set; }
        [XmlAttribute("ShiftXRel")]
        public double ShiftXRel { get; set; }
        [XmlAttribute("ShiftXAbs")]
        public double ShiftXAbs { get; set; }
        [XmlAttribute("ShiftYRel")]
        public double ShiftYRel { get; set; }
        [XmlAttribute("ShiftYAbs")]
        public double ShiftYAbs { get; set; }
        [XmlAttribute("ShiftNormalRel")]
        public double ShiftNormalRel { get; set; }
        [XmlAttribute("ShiftNormalAbs")]
        public double ShiftNormalAbs { get; set; }

        /// <summary>
        /// If WidthRel and WidthAbs are both zero, the converter uses a relative width of 100. The
        /// height pair follows the same rule.
        /// </summary>
        [XmlAttribute("WidthRel")]
        public double WidthRel { get; set; }
        [XmlAttribute("WidthAbs")]
        public double WidthAbs { get; set; }
        [XmlAttribute("HeightRel")]
        public double HeightRel { get; set; }
        [XmlAttribute("HeightAbs")]
        public double HeightAbs { get; set; }
    }
}
