/*
 * Supplies the BW87 profile family in the same way as the BW80 builder, but with its own
 * materials, offsets and part order. InitializeElements clones the aperture's base plane as the
 * working plane and stores it through SetPlane. It then asks the overridable helpers for the
 * frame, seals, window frame, glass and handle, skipping any null result. The seal helpers pass
 * fixed thickness and shift values plus a Welriren profile to the shared CreateRubber.
 * CreateWindowFrame splits the BW87 window profile into two halves in different materials.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
    [Serializable]
    public abstract partial class WelrirenBW87Builder : ApertureBuilder
    {
        #region Constructor
        protected WelrirenBW87Builder()
            : base()
        { }
        #endregion

        #region IApertureBuilder Members
        /// <summary>
        /// List order: frame, outer frame rubber, window frame, middle window rubber, inside and
        /// outside glass rubbers, internal rubber, glass, then the handle. Here the glass comes
        /// after the seals, unlike BW80.
        /// </summary>
        public override IEnumerable<ConstructiveElement> InitializeElements()
        {
            List<ConstructiveElement> elements = new List<ConstructiveElement>();

            // Unlike BW80, the same bbox instance goes to every helper, so anything one helper
            // does to it is seen by the helpers after it.
            Rectangle2D bbox = Aperture.Shape.GetBounds();
            var plane = CalculateWorkingPlane();
            // The plane must be stored before the helpers run, because they read the property.
            SetPlane(plane);

            // A null plane ends building with an empty list.
            if (plane == null)
                return elements;

            IEnumerable<ConstructiveElement> rubber = CreateFrame(bbox);
            if (rubber != null)
                elements.AddRange(rubber);

            rubber = CreateFrameRubberOuter(bbox);
            if (rubber != null)
                elements.AddRange(rubber);

            rubber = CreateWindowFrame(bbox);
            if (rubber != null)
                elements.AddRange(rubber);

            rubber = CreateWindowRubberMiddle(bbox);
            if (rubber != null)
                elements.AddRange(rubber);

            // The local plane passed here is the same instance as Plane.
            rubber = CreateGlassRubberInside(plane, bbox);
            if (rubber != null)
                elements.AddRange(rubber);

            rubber = CreateGlassRubberOutside(bbox);
            if (rubber != null)
                elements.AddRange(rubber);

            rubber = CreateInternalRubber(bbox);
            if (rubber != null)
                elements.AddRange(rubber);

            ConstructiveElement glassElement = CreateGlass();
            if (glassElement != null)
                elements.Add(glassElement);

            ConstructiveElement sanitaryElment = CreateHandle();
            if (sanitaryElment != null)
                elements.Add(sanitaryElment);

            return elements;
        }

        /// <summary>
        /// Reads only static Welriren materials, which keeps it usable from the base constructor.
        /// </summary>
        protected override void GetBaseMaterials(out Material innerFrame, out Material outerFrame, out Material glass)
        {
            innerFrame = WelrirenMaterials.BW87_InnerFrame;
            outerFrame = WelrirenMaterials.BW87_OuterFrame;
            glass = WelrirenMaterials.Glass;
        }

        /// <summary>
        /// Uses the fixed Welriren glass material, not GlassMaterial, and marks the element
        /// transformable.
        /// </summary>
        protected virtual ConstructiveElement CreateGlass()
        {
            var glassPlane = Plane.Clone();
            glassPlane.Shift(26.235);

            Rectangle2D bbox = Aperture.Shape.GetBounds();
            bbox.Reduce(102.171);

            var glass = new GlassElement(Aperture, null, WelrirenMaterials.Glass, 24.0, 2, 3);
            glass.SetIsTransformable(true);
            return glass;
        }

        /// <summary>
        /// The working plane is a clone of the aperture's base plane.
        /// </summary>
        private Plane CalculateWorkingPlane()
        {
            var plane = Aperture.BasePlane.Clone();

            return plane;
        }

        /// <summary>
        /// Outer frame seal in black plastic, created as non-transformable. The other BW87 seals
        /// are transformable.
        /// </summary>
        protected virtual IEnumerable<ConstructiveElement> CreateFrameRubberOuter(Rectangle2D bbox)
        {
            Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
            const double thickness = 2.471;
            const double shiftY = -14.029;
            const double shiftX = 70.24;

            return CreateRubber(Aperture, Plane, bbox, thickness, shiftY, shiftX, WelrirenProfiles.BW87FrameRubberOuter, material, false);
        }

        /// <summary>
        /// Each seal helper is virtual. A subclass that returns null removes that seal, since
        /// InitializeElements skips null.
        /// </summary>
        protected virtual IEnumerable<ConstructiveElement> CreateWindowRubberMiddle(Rectangle2D bbox)
        {
            Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
            const double thickness = 4.096;
            const double shiftY = 2.521;
            const double shiftX = 56.905;

            return CreateRubber(Aperture, Plane, bbox, thickness, shiftY, shiftX, WelrirenProfiles.BW87WindowRubberMiddle, material, true);
        }

        protected virtual IEnumerable<ConstructiveElement> CreateGlassRubberInside(Plane plane, Rectangle2D bbox)
        {
            Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
            const double thickness = 4.305;
            const double shiftY = 38.275;
            const double shiftX = 105.66;

            return CreateRubber(Aperture, Plane, bbox, thickness, shiftY, shiftX, WelrirenProfiles.BW87GlassRubberInside, material, true);
        }

        protected virtual IEnumerable<ConstructiveElement> CreateGlassRubberOutside(Rectangle2D bbox)
        {
            Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
            const double thickness = 2.229;
            const double shiftY = 12.073;
            const double shiftX = 101.913;

            return CreateRubber(Aperture, Plane, bbox, thickness, shiftY, shiftX, WelrirenProfiles.BW87GlassRubberOutside, material, true);
        }

        /// <summary>
        /// The internal seal uses gray plastic.
        /// </summary>
        protected virtual IEnumerable<ConstructiveElement> CreateInternalRubber(Rectangle2D bbox)
        {
            Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticGray);
            const double thickness = 14.555;
            const double shiftY = 18.862;
            const double shiftX = 105.225;

            return CreateRubber(Aperture, Plane, bbox, thickness, shiftY, shiftX, WelrirenProfiles.BW87InternalRubber, material, true);
        }

        /// <summary>
        /// Not virtual, unlike the other helpers. It passes frame thickness 87, window-frame
        /// thickness 87, edge shift 37.8 and plane shift 24, which give plane offsets of -19.5 and
        /// then 24 in CreateWindowFrame. The halves take the current InnerMaterial and
        /// OuterMaterial.
        /// </summary>
        protected IEnumerable<ConstructiveElement> CreateWindowFrame(Rectangle2D bbox)
        {
            return CreateWindowFrame(Aperture, Plane, bbox, 87, 87, 37.8, 24, WelrirenProfiles.BW87WindowFrame, InnerMaterial, OuterMaterial);
        }

        #endregion

        /// <summary>
        /// Does nothing; elements come only from InitializeElements.
        /// </summary>
        public override void UpdateElements()
        {
        }

        #region Serializable

        /// <summary>
        /// Adds no serialized fields, so both serialization members defer to the base.
        /// </summary>
        protected WelrirenBW87Builder(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
