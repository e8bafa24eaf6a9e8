/*
 * Maps an element type to a new aperture element of the matching class, handing it the parent
 * aperture and parent element it will be attached to. The file also declares the exception type
 * used when a parent for an element cannot be found.
 */
using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    static class ApertureElementConstructor
    {
        /// <summary>
        /// Returns a fresh element for each call. Most cases pass both parents straight to the
        /// element's constructor.
        /// </summary>
        public static ApertureElement Construct(ElementType type, StandardAperture parentAperture,
            ApertureElement parentElement)
        {
            switch (type)
            {
                case ElementType.DoorFrame:
                    return new DoorFrame(parentAperture, parentElement);
                case ElementType.DoorHandle:
                    return new DoorHandle(parentAperture, parentElement);
                case ElementType.Doorleaf:
                    return new Doorleaf(parentAperture, parentElement);
                case ElementType.DoorSill:
                    return new DoorSill(parentAperture, parentElement);
                case ElementType.DoorWindow:
                    return new DoorWindow(parentAperture, parentElement);
                case ElementType.Frame:
                    return new Frame(parentAperture, parentElement);
                case ElementType.Hinges:
                    return new Hinges(parentAperture, parentElement);
                case ElementType.Platband:
                    return new Platband(parentAperture, parentElement);
                case ElementType.SightWindow:
                    // SightWindow takes an extra third argument, which this factory always sets to
                    // false.
                    return new SightWindow(parentAperture, parentElement, false);
                case ElementType.WindowHandle:
                    // WindowHandle ignores both parents here; its parameterless constructor passes
                    // null for them to the base class.
                    return new WindowHandle();
                default:
                    // Any element type not listed above fails here instead of returning null.
                    throw new System.NotImplementedException();
            }
        }
    }

    /// <summary>
    /// Represents the special kind of <see cref="System.ApplicationException"/>
    /// thrown when trying to find a parent for an element.
    /// </summary>
    public class ApertureException : System.ApplicationException
    {
        public ApertureException(string message)
            : base(message)
        {
        }
    }
}
