/*
 * Base class for builders that turn a ConstructiveAperture into its constructive parts and frame
 * geometry. A concrete builder picks its default inner, outer and glass materials through
 * GetBaseMaterials while it is being constructed. A caller then binds an aperture with
 * SetAperture. The derived InitializeElements reads that aperture and stores a working plane
 * through SetPlane, and later steps such as GetConnectionPoints read that plane. Static helpers
 * split a frame profile into two halves, fit it to a target size and extrude it into 3D objects,
 * while GetHandle fetches handle objects from the named sanitary database. State survives
 * ISerializable serialization and can be copied between builders with CopyParametersFrom.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
    [Serializable]
    public abstract class ApertureBuilder : ISerializable
    {
        /// <summary>
        /// Database name handed to SaniBuilder.GetSaniDatabaseManager when GetHandle looks up
        /// handle objects.
        /// </summary>
        public const String WELRIREN_DATABASE = "Welriren";
        /// <summary>
        /// Set only through SetAperture or deserialization. Derived builders read its Shape and
        /// BasePlane, so it must be bound before InitializeElements runs.
        /// </summary>
        public ConstructiveAperture Aperture { get; private set; }

        /// <summary>
        /// GetBaseMaterials is abstract and is called from here, so the derived override runs
        /// before the derived constructor body. Overrides must not rely on instance fields of the
        /// derived class.
        /// </summary>
        protected ApertureBuilder()
        {
            InitializeMaterials(); //set stadnard materials
            HandleID = WelrirenProfiles.DEFAULT_HANDLE_ID;
        }

        /// <summary>
        /// Working plane. It stays null until SetPlane is called, which derived InitializeElements
        /// does, so members that clone it need that call first.
        /// </summary>
        protected Plane Plane { get; private set; }

        protected Material InnerMaterial { get; private set; }
        protected Material OuterMaterial { get; private set; }
        protected Material GlassMaterial { get; private set; }
        /// <summary>
        /// Id of the handle object looked up in the Welriren database. It starts at
        /// WelrirenProfiles.DEFAULT_HANDLE_ID and is kept through serialization and
        /// CopyParametersFrom.
        /// </summary>
        public uint HandleID { get; set; }

        public void SetAperture(ConstructiveAperture constructiveAperture)
        {
            Aperture = constructiveAperture;
        }

        /// <summary>
        /// Builds the full element list for the bound aperture. The shown implementations also
        /// store the working plane through SetPlane as a side effect.
        /// </summary>
        public abstract IEnumerable<ConstructiveElement> InitializeElements();

        public abstract void UpdateElements();

        private void InitializeMaterials()
        {
            GetBaseMaterials(out Material innerFrame, out Material outerFrame, out Material glass);

            InnerMaterial = innerFrame;
            OuterMaterial = outerFrame;
            GlassMaterial = glass;
        }

        /// <summary>
        /// Supplies the three default materials. It is called once, from the base constructor.
        /// </summary>
        protected abstract void GetBaseMaterials(out Material innerFrame, out Material outerFrame, out Material glass);

        /// <summary>
        /// Wraps the object found by GetHandle in SaniObjectData, and returns null when no object
        /// is found.
        /// </summary>
        public static ISanitary GetHandleData(uint id)
        {
            var obj = GetHandle(id);
            if(obj == null)
                return null;

            return new SaniObjectData(obj);
        }

        /// <summary>
        /// Returns null when no Welriren database manager is registered. If the id is found, the
        /// object has its geometry built with the false flag before it is returned. A missing id
        /// gives null without building anything.
        /// </summary>
        public static SaniObject GetHandle(uint id)
        {
            var manager = SaniBuilder.GetSaniDatabaseManager(WELRIREN_DATABASE);
            if (manager == null)
                return null;

            var obj = manager.GetSaniObject(id);
            obj?.BuildGeometry(false);

            return obj;
        }

        public abstract Point3DCollection GetConnectionPoints();

        public void SetPlane(Plane plane)
        {
            Plane = plane;
        }

        /// <summary>
        /// Only InnerFrame and OuterFrame are handled. Any other destination, Glass included,
        /// leaves all materials unchanged because the switch has no default branch.
        /// </summary>
        public virtual void SetBaseMaterials(Material material, MaterialDestination destination)
        {
            switch (destination)
            {
                case MaterialDestination.InnerFrame:
                    InnerMaterial = material;
                    break;
                case MaterialDestination.OuterFrame:
                    OuterMaterial = material;
                    break;
            }
        }

        /// <summary>
        /// Creates a new dictionary on every call with exactly three entries: InnerFrame,
        /// OuterFrame and Glass. Callers may edit the dictionary without touching the properties,
        /// but the Material values are the builder's own instances.
        /// </summary>
        public virtual Dictionary<MaterialDestination, Material> GetUsedMaterials()
        {
            return new Dictionary<MaterialDestination, Material>
            {
                { MaterialDestination.InnerFrame, InnerMaterial },
                { MaterialDestination.OuterFrame, OuterMaterial },
                { MaterialDestination.Glass, GlassMaterial },
            };
        }

        /// <summary>
        /// Converts the shape into an IndexedShape and returns that object's string form.
        /// </summary>
        protected string GetIndexedShape(Shape shape)
        {
            var indexedShape = new IndexedShape();
            indexedShape.FromShape(shape);

            return indexedShape.ToString();
        }

        /// <summary>
        /// Splits a profile at the vertical centre line of its bounds and lines both halves up at
        /// the left edge. Example: for bounds x 0..80, y 0..60, the inside cutter covers x -1..40.
        /// innerProfile therefore keeps x 40..80 and is moved left by 40 to x 0..40. The outside
        /// cutter covers x 40..81, so outerProfile keeps x 0..40. The extra unit on each cutter
        /// makes it reach past the outer edge of the profile.
        /// </summary>
        protected static void SeparateProfile(Shape profileShape, out Area innerProfile, out Area outerProfile)
        {
            var cAreaProfileShape = new Area(profileShape);

            Rectangle2D rect = cAreaProfileShape.GetBounds();
            var intersectFromInside = new Area(rect.MinX - 1, rect.MinY, rect.Width / 2 + 1, rect.Height);
            var intersectFromOutside = new Area(rect.CenterX, rect.MinY, rect.Width / 2 + 1, rect.Height);

            // Each half is cut from its own clone, so the source area stays whole for the second
            // subtraction.
            innerProfile = cAreaProfileShape.Clone();
            innerProfile.Subtract(intersectFromInside);
            innerProfile.Transform(AffineTransform.GetTranslateInstance(-(rect.Width / 2), 0));

            outerProfile = cAreaProfileShape.Clone();
            outerProfile.Subtract(intersectFromOutside);
        }

        /// <summary>
        /// Extrusion depth is taken from the height of the profile's bounds. The whole profile
        /// becomes one object with one material.
        /// </summary>
        public static Object3D ConstructSingleFrameGeometry(ConstructiveAperture aperture, Plane plane, RectangularShape bbox, Shape profile, Material material)
        {
            double frameThickness = profile.GetBounds().Height;
            return new MaterialObejct3D(material, GeometryBuilder.ConstructFrameExtrusion(profile, bbox, frameThickness, plane, false, null, true, true));
        }

        /// <summary>
        /// Builds a two-part frame. The profile is fitted to frameWidth by frameThickness, split by
        /// SeparateProfile, and each half is extruded to depth frameWidth in its own material. The
        /// inner half's plane is moved back by half the thickness and the edge half's plane by
        /// another half; for example, thickness 80 puts them at -40 and -80 from the given plane.
        /// bottomFrame is passed through to both extrusions.
        /// </summary>
        public static Object3D ConstructDoubledFrameGeometry(ConstructiveAperture aperture, Plane plane, RectangularShape bbox, double frameWidth, double frameThickness, Shape profile, Material innerMaterial, Material outerMaterial, bool bottomFrame)
        {
            Plane pInner = plane.Clone();
            pInner.Shift(-frameThickness / 2.0);

            // fit original frame profile to wanted size
            var fittedProfile = FitProfileShape(frameWidth, frameThickness, profile);

            Plane pEdge = pInner.Clone();
            pEdge.Shift(-frameThickness / 2.0);

            // Splitting a copy leaves fittedProfile itself untouched, whatever SeparateProfile
            // does with its argument.
            SeparateProfile(fittedProfile.Copy(), out Area internalProfile, out Area edgeProfile);

            Object3D internalObj = new MaterialObejct3D(innerMaterial, GeometryBuilder.ConstructFrameExtrusion(internalProfile, bbox, frameWidth, pInner, false, null, bottomFrame, true));
            Object3D edgeObj = new MaterialObejct3D(outerMaterial, GeometryBuilder.ConstructFrameExtrusion(edgeProfile, bbox, frameWidth, pEdge,false,null,bottomFrame,true));

            // The inner half is the first child and the edge half the second.
            var frame = new Object3DGroup
            {
                Children =
                {
                    internalObj, edgeObj
                }
            };

            return frame;
        }

        /// <summary>
        /// Scales the profile to exactly width by thickness, then rotates it a quarter turn, which
        /// swaps the extents. Example: a 40×20 profile with width 80 and thickness 60 is scaled by
        /// (2, 3) to 80×60 and ends up 60 wide and 80 high. A profile with zero width or height
        /// gives an infinite or NaN scale factor.
        /// </summary>
        internal static GeneralPath FitProfileShape(double width, double thickness, Shape profile)
        {
            var resultProfile = new GeneralPath(profile);
            Rectangle2D profileBBox = resultProfile.GetBounds2D();
            resultProfile.Transform(AffineTransform.GetScaleInstance(width / profileBBox.Width, thickness / profileBBox.Height));
            resultProfile.Normalize();
            resultProfile.Transform(AffineTransform.GetRotateInstance(Math.PI / 2.0));
            resultProfile.Normalize();

            return resultProfile;
        }

        /// <summary>
        /// Returns a one-item list holding a FrameElement built from a clone of the given profile,
        /// with the given material and transformability.
        /// </summary>
        protected static IEnumerable<ConstructiveElement> CreateRubber(ConstructiveAperture aperture, Plane plane, Rectangle2D bbox, double thickness, double shiftY, double shiftX, GeneralPath profile, Material material, bool isTransformable)
        {
            var list = new List<ConstructiveElement>();

            Plane outerPlaneRubber = plane.Clone();
            outerPlaneRubber.Shift(shiftY);  //shiftY

            var profileRubber = profile.Clone();

            bbox.Reduce(shiftX);

            ConstructiveElement rubber = new FrameElement(aperture, null, profileRubber)
            {
                Material = material
            };

            rubber.SetIsTransformable(isTransformable);
            list.Add(rubber);

            return list;
        }

        /// <summary>
        /// Splits the window-frame profile into an edge half in outerMaterial and an internal half
        /// in innerMaterial, and returns them in that order, both marked transformable. The plane
        /// offsets are -frameThickness/2 + windowFrameShift, then +windowFrameThickness/2 on top of
        /// that. With BW80's values of 80, 80 and 24, that gives -16 and then 24.
        /// </summary>
        protected static IEnumerable<ConstructiveElement> CreateWindowFrame(ConstructiveAperture aperture, Plane plane, Rectangle2D bbox, double frameThickness, double windowFrameThickness, double windowFrameEdgeShift, double windowFrameShift, Shape profile, Material innerMaterial, Material outerMaterial)
        {
            SeparateProfile(profile, out var internalProfile, out var edgeProfile);

            bbox.Reduce(windowFrameEdgeShift);

            Plane pEdge = plane.Clone();
            pEdge.Shift(-frameThickness / 2.0 + windowFrameShift);
            ConstructiveElement edgeElem = new FrameElement(aperture, null, edgeProfile)
            {
                Material = outerMaterial
            };
            edgeElem.SetIsTransformable(true);

            Plane pInternal = pEdge.Clone();
            pInternal.Shift(windowFrameThickness / 2.0);

            ConstructiveElement internalElem = new FrameElement(aperture, null, internalProfile)
            {
                Material = innerMaterial
            };
            internalElem.SetIsTransformable(true);

            return new List<ConstructiveElement>()
            {
                edgeElem, internalElem
            };
        }

        /// <summary>
        /// Returns a new ConstructiveBuilder for the given aperture, whatever the concrete type of
        /// this builder. Overrides can return their own type instead.
        /// </summary>
        public virtual ApertureBuilder Copy(ConstructiveAperture aperture)
        {
            ApertureBuilder builder = new ConstructiveBuilder(aperture);
            return builder;
        }

        /// <summary>
        /// Reads the same keys that GetObjectData writes. The keys come from nameof, so renaming
        /// one of these properties changes its key and older streams no longer match.
        /// </summary>
        protected ApertureBuilder(SerializationInfo info, StreamingContext context)
        {
            Aperture = (ConstructiveAperture)info.GetValue(nameof(Aperture), typeof(ConstructiveAperture));
            GlassMaterial = (Material)info.GetValue(nameof(GlassMaterial), typeof(Material));
            InnerMaterial = (Material)info.GetValue(nameof(InnerMaterial), typeof(Material));
            OuterMaterial = (Material)info.GetValue(nameof(OuterMaterial), typeof(Material));
            Plane = (Plane)info.GetValue(nameof(Plane), typeof(Plane));
            HandleID = info.GetUInt32(nameof(HandleID));
        }

        /// <summary>
        /// Derived builders that add state should call this base first, as the Welriren builders
        /// do.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(Aperture), Aperture);
            info.AddValue(nameof(GlassMaterial), GlassMaterial);
            info.AddValue(nameof(InnerMaterial), InnerMaterial);
            info.AddValue(nameof(OuterMaterial), OuterMaterial);
            info.AddValue(nameof(Plane), Plane);
            info.AddValue(nameof(HandleID), HandleID);
        }

        /// <summary>
        /// A null builder is ignored. Materials are copied and the plane cloned, so the two
        /// builders do not share them. Aperture is not copied, and the source's materials and Plane
        /// must already be set.
        /// </summary>
        public void CopyParametersFrom(ApertureBuilder builder)
        {
            if (builder == null)
                return;

            GlassMaterial = builder.GlassMaterial.Copy();
            InnerMaterial = builder.InnerMaterial.Copy();
            OuterMaterial = builder.OuterMaterial.Copy();
            Plane = builder.Plane.Clone();
            HandleID = builder.HandleID;
        }
    }
}
