/*
 * Models one glass pane of a constructive aperture and turns it into 3D geometry. Construct wraps
 * a double-sided flat rectangle in the pane's material; the rectangle spans the element's bounding
 * box on its work plane, offset by GlassThickness. When Construct first finds Material null, it
 * fills it from the aperture's default glass, and GetMaterials and AssignMaterial expose it under
 * the Glass destination. Thickness, GlassThickness and GlassNumber are plain parameters carried
 * through Copy, CopyParameters, binary serialization and deep cloning, and each of these copies
 * the material rather than sharing it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Constructive.Elements
{
    [Serializable]
    public sealed class GlassElement : ConstructiveElement
    {
        /// <summary>
        /// Default offset of the pane from the element plane when the second constructor is called
        /// without glassThickness.
        /// </summary>
        const double DEFAULT_GLASS_THICKNESS = 3.0;

        /// <summary>
        /// Leaves Material null and all numeric parameters zero. Construct later supplies a default
        /// material, and SetParams or CopyParameters fill the numbers.
        /// </summary>
        public GlassElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement)
            : base(parentAperture, parentElement)
        {
        }

        public GlassElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement,
            Material material, double thickness, byte glassNumber, double glassThickness = DEFAULT_GLASS_THICKNESS)
            : base(parentAperture, parentElement)
        {
            Thickness = thickness;
            GlassThickness = glassThickness;
            GlassNumber = glassNumber;
            Material = material;
        }

        public override ConstructiveElementType ElementType
        {
            get { return ConstructiveElementType.Glass; }
        }

        public double Thickness { get; private set; }
        public double GlassThickness { get; private set; }
        public byte GlassNumber { get; private set; }

        /// <summary>
        /// Sets the three numeric parameters together without touching Material; the geometry picks
        /// them up only the next time Construct runs.
        /// </summary>
        public void SetParams(double thickness, double glassThickness, byte glassNumber)
        {
            Thickness = thickness;
            GlassThickness = glassThickness;
            GlassNumber = glassNumber;
        }

        public Material Material { get; set; }

        protected override global::Priteza.Geom3D.Objects3d.Object3D Construct()
        {
            // Material must be set before CreateWindow, because AddGlassBarToFaceset reads
            // Material.TextureSize. The fallback is a copy, so later edits to this pane's material
            // do not change the shared default, and it is stored so later builds and GetMaterials
            // see it.
            if (Material == null)
                Material = ApertureConstructor.WindowGlassMaterial.Copy();
            var res = new MaterialObejct3D(Material, CreateWindow());
            return res;
        }

        Geometry3D CreateWindow()
        {
            // AllowDoubleSide is set up front because MakeDoubleside is called once the rectangle
            // has been added, so the pane has faces on both sides.
            var faceSet = new IndexedFaceSet { AllowDoubleSide = true };
            var workPlane = GetPlane();
            // The work plane is moved by GlassThickness with Shift, so the pane sits that far from
            // the element plane rather than on it.
            workPlane.Shift(GlassThickness);
            AddGlassBarToFaceset(faceSet, workPlane);
            faceSet.MakeDoubleside();
            return faceSet;
        }

        public override System.Collections.Generic.Dictionary<MaterialDestination, Material> GetMaterials()
        {
            // Returns the current Material even when it is null, which is the case before the
            // first Construct on an element made with the two-argument constructor.
            var res = new System.Collections.Generic.Dictionary<MaterialDestination, Material>
                {{MaterialDestination.Glass, Material}};
            return res;
        }

        public override void AssignMaterial(MaterialDestination materialDestination, Material material)
        {
            // These are two independent checks. The Glass destination always replaces the
            // material, and so does any destination equal to this element's own
            // MaterialDestination unless that is Standalone. Both can match in one call with the
            // same result.
            if (materialDestination == MaterialDestination.Glass)
                Material = material;
            if (MaterialDestination != MaterialDestination.Standalone && MaterialDestination == materialDestination)
                Material = material;
        }

        [Obsolete]
        public override IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            // Offsets the glass bounding box by the aperture bounds origin so the rectangle is in
            // aperture-local coordinates. For example, aperture bounds at X 100, Y 0 and a glass
            // box at X 150, Y 50, 400 by 900 give a rectangle at (50, 50), 400 by 900.
            var apBbox = ParentAperture.Shape.GetBounds();
            var bbox = GetBBox();
            var glassBboxTransformed = new Rectangle2D(bbox.X - apBbox.X, bbox.Y - apBbox.Y, bbox.Width, bbox.Height);
            var presentation = new ApertureSchematicPresentation(global::Priteza.Datamodel.Architect.Apertures.Elements.ElementType.Window, glassBboxTransformed, Material,
                true);
            return new List<ApertureSchematicPresentation>() { presentation };
        }

        [Obsolete]
        public override IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            return new List<ApertureSchematicPresentation>();
        }

        private void AddGlassBarToFaceset(IndexedFaceSet faceSet, Plane workPlane)
        {
            // Corners come from the element bounding box in the plane's 2D coordinates and are
            // lifted into 3D by the shifted plane, so the pane covers exactly that box.
            var bbox = GetBBox();
            // bottom left point
            var p1 = workPlane.TransformTo3D(new Point2D(bbox.MinX, bbox.MinY));
            // bottom right point
            var p2 = workPlane.TransformTo3D(new Point2D(bbox.MaxX, bbox.MinY));
            // top right point
            var p3 = workPlane.TransformTo3D(new Point2D(bbox.MaxX, bbox.MaxY));
            // top left point
            var p4 = workPlane.TransformTo3D(new Point2D(bbox.MinX, bbox.MaxY));
            // Corners are passed as bottom-left, top-left, top-right, bottom-right, which fixes
            // the face winding; MakeDoubleside afterwards adds the opposite side.
            faceSet.AddRectangle(p1, p4, p3, p2, Material.TextureSize);
        }

        public override ConstructiveElement Copy(ConstructiveAperture newParentAperture, ConstructiveElement newParentElement)
        {
            // The base copy supplies the new parents and the shared element state. The pane
            // parameters are then set on the result, with a fresh Material copy so the two panes
            // can be re-materialed independently.
            var res = (GlassElement)base.Copy(newParentAperture, newParentElement);
            res.Material = Material.Copy();
            res.GlassNumber = GlassNumber;
            res.GlassThickness = GlassThickness;
            res.Thickness = Thickness;
            return res;
        }

        public override void CopyParameters(ConstructiveElement element)
        {
            base.CopyParameters(element);
            // The cast requires the target to be a GlassElement, and any other element type throws
            // InvalidCastException. Values flow from this element into the argument, not the
            // reverse.
            var glassElement = (GlassElement)element;
            glassElement.Material = Material.Copy();
            glassElement.GlassNumber = GlassNumber;
            glassElement.GlassThickness = GlassThickness;
            glassElement.Thickness = Thickness;

        }

        private GlassElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Keys must match those written by GetObjectData exactly; a stream missing any of them
            // throws SerializationException.
            Material = (Material)info.GetValue("Material", typeof(Material));
            GlassNumber = info.GetByte("GlassNumber");
            GlassThickness = info.GetDouble("GlassThickness");
            Thickness = info.GetDouble("Thickness");
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
             SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Material", Material);
            info.AddValue("GlassNumber", GlassNumber);
            info.AddValue("GlassThickness", GlassThickness);
            info.AddValue("Thickness", Thickness);
        }

        protected override Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
        {
            return new GlassElement(this, mapDict);
        }

        private GlassElement(GlassElement s, IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // Follows the same copying rule as Copy: the clone receives its own material copy,
            // while the numbers are value types copied directly.
            Material = s.Material.Copy();
            GlassNumber = s.GlassNumber;
            GlassThickness = s.GlassThickness;
            Thickness = s.Thickness;
        }
    }
}
