/*
 * Frame element described by a profile shape and a single material that it reports under the
 * InnerFrame destination. Its geometry is a material-wrapped face set. Copy, deserialization and
 * deep cloning each restore or copy both fields so that copies do not share them with the source.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Constructive.Elements
{
    [Serializable]
    public sealed class FrameElement : ConstructiveElement
    {
        public FrameElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement)
            : base(parentAperture, parentElement)
        {
        }

        public FrameElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement,
            Shape profile)
            : base(parentAperture, parentElement)
        {
            Profile = profile;
            
        }

        /// <summary>
        /// Sets profile and material together; either may be null.
        /// </summary>
        public void SetParams(Shape profile, Material material)
        {
            Profile = profile;
            Material = material;
        }

        public Shape Profile { get; private set; }

        public Material Material { get; set; }

        public override ConstructiveElementType ElementType
        {
            get { return ConstructiveElementType.ProfileFrame; }
        }

        /// <summary>
        /// When no material is set, a copy of ApertureConstructor.DoorFrameMaterial is stored on
        /// the element before the geometry is built. After the first build, GetMaterials returns
        /// that material instead of null.
        /// </summary>
        protected override Object3D Construct()
        {
            if (Material == null)
            {
                Material = ApertureConstructor.DoorFrameMaterial.Copy();
            }
            return new MaterialObejct3D(Material, CreateFrame());
        }

        /// <summary>
        /// Always has exactly one entry, InnerFrame, whose value is null until a material is set or
        /// Construct runs.
        /// </summary>
        public override Dictionary<MaterialDestination, Material> GetMaterials()
        {
            return new Dictionary<MaterialDestination, Material>
            {
                {MaterialDestination.InnerFrame, Material}
            };
        }

        /// <summary>
        /// Any destination other than InnerFrame is ignored, leaving Material unchanged.
        /// </summary>
        public override void AssignMaterial(MaterialDestination materialDestination, Material material)
        {
            if (materialDestination == MaterialDestination.InnerFrame)
            {
                Material = material;
            }
        }

        private IndexedFaceSet CreateFrame()
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            return new List<ApertureSchematicPresentation>();
        }

        public override IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            return new List<ApertureSchematicPresentation>();
        }

        /// <summary>
        /// The base copy creates the FrameElement through the factory and copies shared state. The
        /// material and profile are then copied so the new element does not share them with the
        /// source.
        /// </summary>
        public override ConstructiveElement Copy(ConstructiveAperture newParentAperture,
            ConstructiveElement newParentElement)
        {
            FrameElement res = (FrameElement) base.Copy(newParentAperture, newParentElement);
            res.Material = Material == null ? null : Material.Copy();
            res.Profile = Profile == null ? null : Profile.Copy();
            return res;
        }

        #region Serialization
        /// <summary>
        /// Reads the keys that GetObjectData writes; both key names must stay in step.
        /// </summary>
        private FrameElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Material = (Material)info.GetValue("Material", typeof(Material));
            Profile = (Shape)info.GetValue("Profile", typeof(Shape));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Material", Material);
            info.AddValue("Profile", Profile);
        }
        #endregion

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new FrameElement(this, mapDict);
        }

        #region Deep copying
        /// <summary>
        /// Material and profile are copied with Copy rather than through mapDict, so the clone gets
        /// its own instances.
        /// </summary>
        private FrameElement(FrameElement s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            Material = s.Material == null ? null : s.Material.Copy();
            Profile = s.Profile == null ? null : s.Profile.Copy();
        }
        #endregion
    }
}
