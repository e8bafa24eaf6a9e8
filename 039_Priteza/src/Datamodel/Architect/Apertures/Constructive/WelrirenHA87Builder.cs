/*
 * Builds the constructive elements of an HA87 aperture. InitializeElements copies the aperture's
 * base plane, stores it as Plane, and then collects the frame, the rubber profiles, the window
 * frame, the glass and the handle, in a fixed order, into one list. Each rubber comes from
 * CreateRubber with a WelrirenProfiles profile, an associative plastic material and constant
 * offsets, and the virtual create methods let subclasses replace single parts. The class holds no
 * serialized state of its own and leaves UpdateElements empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes;
using Vector2D = Priteza.Geom2D.Vector2D;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
    [Serializable]
    public abstract partial class WelrirenHA87Builder : ApertureBuilder
    {
        protected WelrirenHA87Builder() : base()
        {
        }

        public override IEnumerable<ConstructiveElement> InitializeElements()
        {
            var result = new List<ConstructiveElement>();

            Rectangle2D bbox = Aperture.Shape.GetBounds();

            var plane = CalculateWorkingPlane();
            // SetPlane runs before the null check, so the stored Plane is replaced even when it is
            // null. The create methods below read Plane and not the local variable, so this call
            // must come before them.
            SetPlane(plane);
            if (plane == null)
            {
                // With no plane, an empty list is returned and no part is built.
                return result;
            }

            // Every part is optional: a create method that returns null is skipped and causes no
            // error, so the list may hold any subset of the parts.
            var frame = CreateFrame(bbox);
            if (frame != null)
            {
                result.AddRange(frame);
            }

            var frameRubberOuter = CreateFrameRubberOuter(bbox);
            if (frameRubberOuter != null)
            {
                result.AddRange(frameRubberOuter);
            }

            var windowFrame = CreateWindowFrame(bbox);
            if (windowFrame != null)
            {
                result.AddRange(windowFrame);
            }

            var windowRubberMiddle = CreateWindowRubberMiddle(bbox);
            if (windowRubberMiddle != null)
            {
                result.AddRange(windowRubberMiddle);
            }

            var windowRubberInside = CreateWindowRubberInside(bbox);
            if (windowRubberInside != null)
            {
                result.AddRange(windowRubberInside);
            }

            var glassRubberInside = CreateGlassRubberInside(plane, bbox);
            if (glassRubberInside != null)
            {
                result.AddRange(glassRubberInside);
            }

            var internalRubber = CreateInternalRubber(bbox);
            if (internalRubber != null)
            {
                result.AddRange(internalRubber);
            }

            var glassRubberOutside = CreateGlassRubberOutside(bbox);
            if (glassRubberOutside != null)
            {
                result.AddRange(glassRubberOutside);
            }

            // Glass and handle are single elements, so they are added with Add and not AddRange.
            var glass = CreateGlass();
            if (glass != null)
            {
                result.Add(glass);
            }

            var handle = CreateHandle();
            if (handle != null)
            {
                result.Add(handle);
            }

            return result;
        }

        /// <summary>
        /// Supplies the HA87-specific inner and outer frame materials, together with the shared
        /// Welriren glass material, through out parameters.
        /// </summary>
        protected override void GetBaseMaterials(out Material innerFrame, out Material outerFrame, out Material glass)
        {
                innerFrame = WelrirenMaterials.HA87_InnerFrame;
                outerFrame = WelrirenMaterials.HA87_OuterFrame;
                glass = WelrirenMaterials.Glass;
        }

        protected virtual IEnumerable<ConstructiveElement> CreateWindowRubberInside(Rectangle2D bbox)
        {
            // The material is looked up through the associative material manager on each call and
            // is not cached in the builder.
            var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);

            return CreateRubber(Aperture, Plane, bbox, 7.012, 43.734, 39.834, WelrirenProfiles.HA87WindowRubberMiddle, material, true);
        }

        /// <summary>
        /// Makes the glass as one GlassElement with the Welriren glass material and the constant
        /// arguments 24, 2 and 3, and marks it transformable before returning it.
        /// </summary>
        private GlassElement CreateGlass()
        {
            var plane = Plane.Clone();
            plane.Shift(15.68);
            var bbox = Aperture.Shape.GetBounds();
            bbox = bbox.Reduce(107.99);
            var glass = new GlassElement(Aperture, null, WelrirenMaterials.Glass, 24, 2, 3);  

            glass.SetIsTransformable(true);

            return glass;
        }

        /// <summary>
        /// Returns a clone of the aperture's base plane, so that changes made to the working plane
        /// are made on the copy and not on Aperture.BasePlane itself.
        /// </summary>
        private Plane CalculateWorkingPlane()
        {
            var plane = Aperture.BasePlane.Clone();

            return plane;
        }

        protected virtual IEnumerable<ConstructiveElement> CreateFrameRubberOuter(Rectangle2D bbox)
        {
            var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);

            return CreateRubber(Aperture, Plane, bbox, 6.198, -18.82, 69.097, WelrirenProfiles.HA87FrameRubberOuter, material, false);
        }

        protected virtual IEnumerable<ConstructiveElement> CreateWindowRubberMiddle(Rectangle2D bbox)
        {
            var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);

            return CreateRubber(Aperture, Plane, bbox, 6.136, 8.904, 61.969, WelrirenProfiles.HA87WindowRubberMiddle, material, true);
        }

        /// <summary>
        /// The rubber is placed on the stored Plane, the same one the other rubber methods use.
        /// </summary>
        protected virtual IEnumerable<ConstructiveElement> CreateGlassRubberInside(Plane plane, Rectangle2D bbox)
        {
            var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);

            return CreateRubber(Aperture, Plane, bbox, 5.128, 27.649, 119.781, WelrirenProfiles.HA87GlassRubberInside, material, true);
        }

        protected virtual IEnumerable<ConstructiveElement> CreateGlassRubberOutside(Rectangle2D bbox)
        {
            var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);

            return CreateRubber(Aperture, Plane, bbox, 3.843, -0.378, 119.826, WelrirenProfiles.HA87GlassRubberOutside, material, true);
        }

        protected virtual IEnumerable<ConstructiveElement> CreateInternalRubber(Rectangle2D bbox)
        {
            // Unlike the other rubbers, which are black, the internal rubber uses the gray plastic
            // association.
            var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticGray);

            return CreateRubber(Aperture, Plane, bbox, 14.989, 7.976, 111.302, WelrirenProfiles.HA87InternalRubber, material, true);
        }

        protected IEnumerable<ConstructiveElement> CreateWindowFrame(Rectangle2D bbox)
        {
            // The frame takes InnerMaterial and OuterMaterial for its two sides. The numeric
            // arguments are passed through unchanged to the shared CreateWindowFrame overload.
            return CreateWindowFrame(Aperture, Plane, bbox, 88, 87, 40.996, 19.101, WelrirenProfiles.HA87WindowFrame, InnerMaterial, OuterMaterial);
        }

        /// <summary>
        /// Empty, so calling an update leaves the elements built by InitializeElements as they are.
        /// </summary>
        public override void UpdateElements()
        {
        }

        /// <summary>
        /// Protected because the class is abstract; the subclass serialization constructors chain
        /// to this one.
        /// </summary>
        protected WelrirenHA87Builder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {


        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
