/*
 * Builds a straight horizontal bar of an aperture by extruding a 2D profile shape. CreateFrame
 * places a profile plane on the aperture's base plane, at the horizontal centre of the aperture
 * bounds and at height TransformY. It pushes that plane back along the base plane normal by
 * TransformZ and extrudes the profile between two planes Length/2 either side of it. Material is
 * reported and assigned under the Profile destination. Length and the two offsets, set by the
 * constructor or SetParams, are carried through Copy, serialization and deep cloning together with
 * copies of material and profile.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Constructive.Elements
{
    [Serializable]
    public sealed class HorizontalProfileElement : ConstructiveElement, IRootElement
    {
        /// <summary>
        /// Leaves Profile and Material null and the numbers zero. They must be filled before
        /// Construct, since the extrusion wraps Profile in an Area.
        /// </summary>
        public HorizontalProfileElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement)
            : base(parentAperture, parentElement)
        {
        }

        /// <summary>
        /// Length, TransformY and TransformZ are measured relative to the parent aperture's base
        /// plane as read at build time.
        /// </summary>
        public HorizontalProfileElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement, Plane basePlane, Shape profile,
            double length, double transformY, double transformZ, Material material)
            : base(parentAperture, parentElement)
        {
            Profile = profile;
            Length = length;
            TransformY = transformY;
            TransformZ = transformZ;
            Material = material;
        }

        public double Length { get; private set; }
        public double TransformY { get; private set; }
        public double TransformZ { get; private set; }

        /// <summary>
        /// Updates geometry parameters only; the new values take effect on the next Construct.
        /// </summary>
        public void SetParams(double length, double transformY, double transformZ)
        {
            Length = length;
            TransformY = transformY;
            TransformZ = transformZ;
        }

        public Shape Profile { get; set; }
        public Material Material { get; set; }

        public override ConstructiveElementType ElementType
        {
            get { return ConstructiveElementType.HorizontalProfile; }
        }

        protected override global::Priteza.Geom3D.Objects3d.Object3D Construct()
        {
            // Wraps the extruded profile in Material. An aperture without a base plane yields an
            // empty face set.
            return new MaterialObejct3D(Material, CreateFrame());
        }

        IndexedFaceSet CreateFrame()
        {
            if (ParentAperture.BasePlane == null)
                return new IndexedFaceSet();
            var apertureBBox = ParentAperture.Shape.GetBounds();
            var glassPlane = ParentAperture.BasePlane.Clone();
            // The plane is rebuilt from the base plane's point with the negated OrtY and the
            // normal, giving the orientation used for the profile cross-section.
            glassPlane = new Plane(glassPlane.BasePoint, -glassPlane.OrtY, glassPlane.Normal);
            if (glassPlane == null)
                return new IndexedFaceSet();
            var profileTransY = TransformY;
            var profileTransZ = TransformZ;
            // The centre X of the aperture bounds is the first 2D coordinate on the base plane, so
            // the bar is centred horizontally on the aperture.
            var profileBaseY = apertureBBox.CenterX;
            // TransformY is the second 2D coordinate, giving the bar's height in base-plane terms.
            var profileBasePoint3D = ParentAperture.BasePlane.TransformTo3D(new Point2D(profileBaseY, profileTransY));
            var profilePlane = glassPlane.Clone();
            profilePlane.BasePoint = profileBasePoint3D;
            // Subtracting the normal times TransformZ moves the profile opposite the base plane
            // normal; for example, TransformZ 50 places it 50 units behind the plane.
            profilePlane.BasePoint -= ParentAperture.BasePlane.Normal * profileTransZ;
            var profileEndWorkPlane = profilePlane.Clone();
            // The end and begin planes sit Length/2 either side of the profile plane, so the bar
            // is centred. For example, Length 1200 spans from -600 to +600 along the shift
            // direction.
            profileEndWorkPlane.Shift(Length / 2.0);
            var profileBeginWorkPlane = profilePlane.Clone();
            profileBeginWorkPlane.Shift(-Length / 2.0);
            return GeometryBuilder.ConstructProfileExtrusion(new Area(Profile), profilePlane, profileEndWorkPlane, profileBeginWorkPlane, Material);
        }

        public override ConstructiveElement Copy(ConstructiveAperture newParentAperture, ConstructiveElement newParentElement)
        {
            var res = (HorizontalProfileElement)base.Copy(newParentAperture, newParentElement);
            res.Length = Length;
            // Material and Profile are copied rather than shared, so the bar's shape and finish
            // can be edited independently of the source.
            res.Material = Material.Copy();
            res.Profile = Profile.Copy();
            res.TransformY = TransformY;
            res.TransformZ = TransformZ;
            return res;
        }

        public override void CopyParameters(ConstructiveElement element)
        {
            base.CopyParameters(element);
            // A target of any other type is ignored silently. Beyond base state, only Material is
            // carried over, so the target's Length, offsets and Profile stay as they were.
            var he = element as HorizontalProfileElement;
            if (he == null) return;
            he.Material = Material.Copy();
        }

        public override System.Collections.Generic.Dictionary<MaterialDestination, Material> GetMaterials()
        {
            var res = new System.Collections.Generic.Dictionary<MaterialDestination, Material>
            {{MaterialDestination.Profile, Material}};
            return res;
        }

        public override void AssignMaterial(MaterialDestination materialDestination, Material material)
        {
            // Only the Profile destination changes the material; every other destination is
            // ignored.
            if (materialDestination == MaterialDestination.Profile)
                Material = material;
        }

        [Obsolete]
        public override IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            return new List<ApertureSchematicPresentation>();
        }

        public override IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            return new List<ApertureSchematicPresentation>();
        }

        public void SetBoundingBox(Rectangle2D bbox)
        {
          
        }

        public void SetBasePlane(Plane plane)
        {
            
        }

        private HorizontalProfileElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Keys mirror GetObjectData, and any missing key throws during deserialization.
            Material = (Material)info.GetValue("Material", typeof(Material));
            Profile = (Shape)info.GetValue("Profile", typeof(Shape));
            Length = info.GetDouble("Length");
            TransformY = info.GetDouble("TransformY");
            TransformZ = info.GetDouble("TransformZ");
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
             SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Material", Material);
            info.AddValue("Profile", Profile);
            info.AddValue("Length", Length);
            info.AddValue("TransformY", TransformY);
            info.AddValue("TransformZ", TransformZ);
        }

        protected override Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
        {
            return new HorizontalProfileElement(this, mapDict);
        }

        /// <summary>
        /// Base state is carried over together with copies of Material and Profile, Length and
        /// transforms.
        /// </summary>
        private HorizontalProfileElement(HorizontalProfileElement s, IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // A null material or profile stays null in the clone instead of being copied.
            Material = s.Material == null ? null : s.Material.Copy();
            Profile = s.Profile == null ? null : s.Profile.Copy();
            Length = s.Length;
            TransformY = s.TransformY;
            TransformZ = s.TransformZ;
        }
    }
}
