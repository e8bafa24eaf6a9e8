/*
 * Factory that maps a ConstructiveElementType to its concrete element class, passing through the
 * aperture and parent links. ConstructiveElement.Copy relies on it to create copies of the right
 * type, so every type that needs to be copied must have a case here.
 */
using System;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive.Elements;

namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
    static class ConstructiveElementConstructor
    {
        public static ConstructiveElement Construct(ConstructiveElementType type, ConstructiveAperture parentAperture, ConstructiveElement parentElement)
        {
            switch (type)
            {
                case ConstructiveElementType.SingleProfile:
                    return new SingleProfileElement(parentAperture, parentElement);
                case ConstructiveElementType.DoubleSidedFrame:
                    return new DoubleSideFrameElement(parentAperture, parentElement);
                case ConstructiveElementType.ProfileFrame:
                    return new FrameElement(parentAperture, parentElement);
                case ConstructiveElementType.Glass:
                    return new GlassElement(parentAperture, parentElement);
                case ConstructiveElementType.RubberSealant:
                    return new RubberSealantElement(parentAperture, parentElement);
                case ConstructiveElementType.HorizontalProfile:
                    return new HorizontalProfileElement(parentAperture, parentElement);
                case ConstructiveElementType.Handle:
                    return new HandleElement(parentAperture, parentElement);
                // Any type without a case, including a newly added enum value, throws
                // NotImplementedException.
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
