/*
 * Represents a rubber seal strip of an aperture frame, defined by a profile shape fitted to a
 * given width and thickness when the element is created. Construct builds the frame by passing the
 * element's plane and bounding box, with that profile and Material, to
 * ApertureBuilder.ConstructSingleFrameGeometry. Material is exposed under the Rubber destination.
 * Copy, serialization and deep cloning carry copies of both material and profile.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.Apertures.Constructive.Elements
{
    [Serializable]
    public sealed class RubberSealantElement : ConstructiveElement
    {
        /// <summary>
        /// Leaves Profile and Material null. Profile has a private setter, so only the other
        /// constructor, Copy, deserialization or cloning can supply it.
        /// </summary>
        public RubberSealantElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement)
            : base(parentAperture, parentElement)
        {
        }

        public RubberSealantElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement,
            Material material, Shape profile, double width, double thickness)
            : base(parentAperture, parentElement)
        {
            Material = material;
            // The given profile is fitted to width and thickness once, here. Width and thickness
            // are not stored, so the fitted shape is the only record of them.
            Profile = ApertureBuilder.FitProfileShape(width, thickness, profile);
        }

        public Shape Profile { get; private set; }
        public Material Material { get; set; }

        public override ConstructiveElementType ElementType
        {
            get { return ConstructiveElementType.RubberSealant; }
        }

        protected override global::Priteza.Geom3D.Objects3d.Object3D Construct()
        {
            // Geometry follows the element's current plane and bounding box, so the seal is
            // rebuilt around that box each time Construct runs.
            return ApertureBuilder.ConstructSingleFrameGeometry(ParentAperture, GetPlane(), GetBBox(), Profile, Material);
        }

        public override ConstructiveElement Copy(ConstructiveAperture newParentAperture, ConstructiveElement newParentElement)
        {
            var res = (RubberSealantElement)base.Copy(newParentAperture, newParentElement);
            // Material and profile are copied so the two seals do not share mutable shapes or
            // materials.
            res.Material = Material.Copy();
            res.Profile = Profile.Copy();
            return res;
        }

        public override System.Collections.Generic.Dictionary<MaterialDestination, Material> GetMaterials()
        {
            var res = new System.Collections.Generic.Dictionary<MaterialDestination, Material>
            {{MaterialDestination.Rubber, Material}};
            return res;
        }

        public override void AssignMaterial(MaterialDestination materialDestination, Material material)
        {
            // Any destination other than Rubber is ignored.
            if (materialDestination == MaterialDestination.Rubber)
                Material = material;
        }

        [Obsolete]
        public override IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            return new List<ApertureSchematicPresentation>();
        }

        [Obsolete]
        public override IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            return new List<ApertureSchematicPresentation>();
        }

        private RubberSealantElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Reads the same keys GetObjectData writes, and the fitted profile is restored as
            // stored, without refitting.
            Material = (Material)info.GetValue("Material", typeof(Material));
            Profile = (Shape)info.GetValue("Profile", typeof(Shape));
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
             SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Material", Material);
            info.AddValue("Profile", Profile);
        }

        protected override Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
        {
            return new RubberSealantElement(this, mapDict);
        }

        private RubberSealantElement(RubberSealantElement s, IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // The clone gets its own material and profile copies, matching Copy.
            Material = s.Material.Copy();
            Profile = s.Profile.Copy();
        }
    }
}
