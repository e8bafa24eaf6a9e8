/*
 * Supplies the BW80 profile family: its default materials, the fixed offsets for five rubber
 * seals, the window frame and the glass pane. InitializeElements reads the bound aperture's bounds
 * and clones its base plane as the working plane. It stores that plane with SetPlane before
 * creating any part, because the seal and glass helpers read Plane. Parts are collected in a fixed
 * order, and null results from the overridable helpers are skipped. A sealed subclass adds
 * connection points.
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
    public abstract partial class WelrirenBW80Builder : ApertureBuilder
    {
        #region Constructor
        protected WelrirenBW80Builder()
            : base()
        { }
        #endregion

        #region IApertureBuilder Members
        /// <summary>
        /// List order: frame, window frame, glass, outer frame rubber, middle window rubber, inside
        /// and outside glass rubbers, internal rubber, then the handle.
        /// </summary>
        public override IEnumerable<ConstructiveElement> InitializeElements()
        {
            List<ConstructiveElement> elements = new List<ConstructiveElement>();


            // Aperture must already be bound via SetAperture.
            Rectangle2D bbox = Aperture.Shape.GetBounds();
            var plane = CalculateWorkingPlane();
            // The plane must be stored before the helpers below run, because they read the
            // property rather than this local.
            SetPlane(plane);

            // Without a working plane no part can be placed, so an empty list is returned; Plane
            // has still been set to null.
            if (plane == null)
                return elements;


            // The frame and the window frame each get their own clone of the bounds, while the
            // rubber helpers receive bbox itself.
            elements.AddRange(CreateFrame(bbox.Clone()));
            elements.AddRange(CreateWindowFrame(bbox.Clone()));
            ConstructiveElement glassElement = CreateGlass();
            if (glassElement != null)
                elements.Add(glassElement);

            IEnumerable<ConstructiveElement> rubber = CreateFrameRubberOuter(bbox);
            if (rubber != null)
                elements.AddRange(rubber);

            rubber = CreateWindowRubberMiddle(bbox);
            if (rubber != null)
                elements.AddRange(rubber);

            // The local plane passed here is the same instance that was just stored in Plane.
            rubber = CreateGlassRubberInside(plane, bbox);
            if (rubber != null)
                elements.AddRange(rubber);

            rubber = CreateGlassRubberOutside(bbox);
            if (rubber != null)
                elements.AddRange(rubber);

            rubber = CreateInternalRubber(bbox);
            if (rubber != null)
                elements.AddRange(rubber);


            ConstructiveElement sanitaryElment = CreateHandle();
            if (sanitaryElment != null)
                elements.Add(sanitaryElment);

            return elements;
        }
        #endregion

        /// <summary>
        /// Reads only static Welriren materials, so it works when called from the base constructor
        /// before this class's constructor body runs.
        /// </summary>
        protected override void GetBaseMaterials(out Material innerFrame, out Material outerFrame, out Material glass)
        {
            innerFrame = WelrirenMaterials.BW80_InnerFrame;
            outerFrame = WelrirenMaterials.BW80_OuterFrame;
            glass = WelrirenMaterials.Glass;
        }

        /// <summary>
        /// Works on a clone of the aperture's base plane, not on the base plane itself.
        /// </summary>
        private Plane CalculateWorkingPlane()
        {
            var plane = Aperture.BasePlane.Clone();

            return plane;
        }

        /// <summary>
        /// Outer frame seal in black plastic. It is the only BW80 seal created as
        /// non-transformable.
        /// </summary>
        protected virtual IEnumerable<ConstructiveElement> CreateFrameRubberOuter(Rectangle2D bbox)
        {
            Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
            const double thickness = 4.301;
            const double shiftY = -19.865;
            const double shiftX = 69.069;

            return CreateRubber(Aperture, Plane, bbox, thickness, shiftY, shiftX, WelrirenProfiles.BW80FrameRubberOuter, material, false);
        }

        /// <summary>
        /// The seal helpers differ only in their profile, material and fixed offsets. Each is
        /// virtual, so a subclass can change a seal or drop it by returning null.
        /// </summary>
        protected virtual IEnumerable<ConstructiveElement> CreateWindowRubberMiddle(Rectangle2D bbox)
        {
            Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
            const double thickness = 4.24;
            const double shiftY = -0.947;
            const double shiftX = 55.595;

            return CreateRubber(Aperture, Plane, bbox, thickness, shiftY, shiftX, WelrirenProfiles.BW80WindowRubberMiddle, material, true);
        }

        protected virtual IEnumerable<ConstructiveElement> CreateGlassRubberInside(Plane plane, Rectangle2D bbox)
        {
            Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
            const double thickness = 4.305;
            const double shiftY = 34.778;
            const double shiftX = 103.82;

            return CreateRubber(Aperture, Plane, bbox, thickness, shiftY, shiftX, WelrirenProfiles.BW80GlassRubberInside, material, true);
        }

        protected virtual IEnumerable<ConstructiveElement> CreateGlassRubberOutside(Rectangle2D bbox)
        {
            Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
            const double thickness = 3.594;
            const double shiftY = 7.239;
            const double shiftX = 105.161;

            return CreateRubber(Aperture, Plane, bbox, thickness, shiftY, shiftX, WelrirenProfiles.BW80GlassRubberOutside, material, true);
        }

        /// <summary>
        /// The internal seal uses gray plastic instead of black.
        /// </summary>
        protected virtual IEnumerable<ConstructiveElement> CreateInternalRubber(Rectangle2D bbox)
        {
            Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticGray);
            const double thickness = 14.808;
            const double shiftY = 15.444;
            const double shiftX = 102.444;

            return CreateRubber(Aperture, Plane, bbox, thickness, shiftY, shiftX, WelrirenProfiles.BW80InternalRubber, material, true);
        }

        /// <summary>
        /// Window frame with frame thickness 80, window-frame thickness 80, edge shift 36 and plane
        /// shift 24. It uses the current InnerMaterial and OuterMaterial, so choices made through
        /// SetBaseMaterials before InitializeElements apply here.
        /// </summary>
        protected virtual IEnumerable<ConstructiveElement> CreateWindowFrame(Rectangle2D bbox)
        {
            return CreateWindowFrame(Aperture, Plane, bbox, 80, 80, 36, 24, WelrirenProfiles.BW80WindowFrame, InnerMaterial, OuterMaterial);
        }

        /// <summary>
        /// Builds the glass element from the fixed Welriren glass material rather than
        /// GlassMaterial, and marks it transformable.
        /// </summary>
        protected virtual ConstructiveElement CreateGlass()
        { 
            var glassPlane = Plane.Clone();
            glassPlane.Shift(22.753);

            Rectangle2D bbox = Aperture.Shape.GetBounds();
            bbox.Reduce(100);

            var glass = new GlassElement(Aperture, null, WelrirenMaterials.Glass, 24.0, 2, 3);
            glass.SetIsTransformable(true);
            return glass;
        }

        /// <summary>
        /// Does nothing; elements are produced only by InitializeElements.
        /// </summary>
        public override void UpdateElements()
        {
        }

        #region Serializable

        /// <summary>
        /// Adds no serialized fields of its own, so both serialization members defer to the base.
        /// </summary>
        protected WelrirenBW80Builder(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
