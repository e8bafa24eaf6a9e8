/*
 * Places a sanitary object, looked up by numeric ID, inside its parent aperture as a transformable
 * element. The SaniObject property loads and caches the object on first use, and SetObjectID drops
 * that cache. Construct gathers the object's cached transformable parts into one group and moves
 * it so the object's bounding-box minimum sits at the origin. It then flips the group along Y,
 * rotates it by the direction of the aperture's base plane and moves it to the aperture
 * rectangle's minimum corner, recording BasePoint along the way. The element contributes no
 * materials and no schematic presentations.
 */
namespace Priteza.Datamodel.Architect.Apertures.Sanitary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using global::Priteza.Datamodel.Architect.Apertures.Constructive;
    using global::Priteza.Datamodel.Details.Common;
    using static global::Priteza.Datamodel.ExternalManagment.ExternalManagers;
    using global::Priteza.Datamodel.Materials;
    using global::Priteza.Datamodel.Sani;
    using global::Priteza.Geom2D;
    using global::Priteza.Geom2D.Shapes;
    using global::Priteza.Geom3D;
    using global::Priteza.Geom3D.Objects3d;

    [Serializable]
    public class SaniObjectAnimatedElement : ConstructiveElement
    {
        #region Fields (1) 

        private SaniObject m_saniObject;

        #endregion Fields 

        #region Constructors (3) 

        /// <summary>
        /// Leaves ObjectID at 0 and BasePoint at its default until SetObjectID or Construct sets
        /// them.
        /// </summary>
        public SaniObjectAnimatedElement(SaniAperture parentAperture, ConstructiveElement parentElement)
            : base(parentAperture, parentElement)
        {
            this.SetIsTransformable(true);
        }

        /// <summary>
        /// BasePoint starts as NaN, the same marker Construct uses for a base point not yet
        /// computed.
        /// </summary>
        public SaniObjectAnimatedElement(SaniAperture parentAperture, ConstructiveElement parentElement, UInt32 objectID)
            : base(parentAperture, parentElement)
        {
            this.ObjectID = objectID;
            this.BasePoint = Point3D.NaN;
            this.SetIsTransformable(true);
        }

        #endregion Constructors 

        #region Properties (3) 

        public UInt32 ObjectID { get; private set; }

        public Point3D BasePoint { get; private set; }

        /// <summary>
        /// Loads lazily through a sani database manager fetched by a fixed name. When no manager is
        /// available, null is returned without caching, so each later read tries again; a null
        /// result from GetSaniObject likewise stays uncached.
        /// </summary>
        public SaniObject SaniObject
        {
            get
            {
                if (this.m_saniObject == null)
                {
                    var saniManager = SaniBuilder.GetSaniDatabaseManager("Welriren");

                    if (saniManager == null)
                    {
                        return null;
                    }

                    this.m_saniObject = saniManager.GetSaniObject(this.ObjectID);
                }

                return this.m_saniObject;
            }
        }

        #endregion Properties 

        #region Methods (9) 

        // Public Methods (8) 

        public void SetObjectID(UInt32 objectId, Point3D basePoint)
        {
            // Dropping the cached object forces the next SaniObject read to load the object for
            // the new ID.
            this.ObjectID = objectId;
            this.BasePoint = basePoint;
            this.m_saniObject = null;
        }

        #region Overrides of ConstructiveElement

        protected override Object3D Construct()
        {
            // Reset so the loop below takes BasePoint from the first part only; once set, it is no
            // longer NaN and later parts are skipped. With no cached parts it stays NaN and the
            // group is empty.
            this.BasePoint = Point3D.NaN;
            if (this.SaniObject == null)
            {
                return null;
            }

            // The full geometry is built only for its bounding box, which anchors both the shift
            // to the origin and BasePoint.
            var originalObjectBBox = this.SaniObject.BuildGeometry(false).CalculateBoundingBox();

            var compiledObjectsList = new Object3DGroup();
            foreach (var transformableObject3DPart in this.SaniObject.CachedTransformableParts)
            {
                compiledObjectsList.Children.Add(transformableObject3DPart.Object3D);
                if (this.BasePoint.IsNaN())
                {
                    // BasePoint is the first part's max corner relative to the bounding-box
                    // minimum, in the object's own axes before the flip and placement. For
                    // example, a max of (50, 30, 80) with a minimum of (10, 0, 0) gives (40, 30,
                    // 80).
                    var point = new Vector3D(transformableObject3DPart.MaxX, transformableObject3DPart.MaxY, transformableObject3DPart.MaxZ);
                    point -= new Vector3D(originalObjectBBox.MinX, originalObjectBBox.MinY, originalObjectBBox.MinZ);
                    this.BasePoint = point.GetPoint();
                }
            }

            // The order matters: the shift to the origin and the flip happen before the rotation
            // about Z. The translation to the aperture comes last, so the rotation pivots at the
            // object's corner rather than somewhere in the world.
            compiledObjectsList.CompileTransform(Matrix4D.BuildTranslation(-originalObjectBBox.MinX, -originalObjectBBox.MinY, -originalObjectBBox.MinZ));
            compiledObjectsList.Flip(Vector3D.OrtY);
            Rectangle2D apertureRectangle = this.ParentAperture.Shape.GetBounds();
            Plane base2DPlane = this.ParentAperture.BasePlane.Clone();
            // The plane's X axis is projected onto XY, and the group is rotated about Z by the
            // negative of that projection's angle to the global X axis.
            Vector2D ort = new Vector2D(base2DPlane.OrtX.X, base2DPlane.OrtX.Y);

            compiledObjectsList.CompileTransform(Matrix4D.BuildRotationZ(-ort.GetAngle(Vector2D.OrtX)));

            // The aperture rectangle's minimum corner, mapped into 3D through the base plane, is
            // where the shifted object's bounding-box minimum lands.
            Point3D apertureStartPoint = this.ParentAperture.BasePlane.TransformTo3D(apertureRectangle.Min);
            compiledObjectsList.CompileTransform(Matrix4D.BuildTranslation(apertureStartPoint.X, apertureStartPoint.Y, apertureStartPoint.Z));

            return compiledObjectsList;
        }

        public override ConstructiveElementType ElementType
        {
            get
            {
                return ConstructiveElementType.SanitaryAnimated;
            }
        }

        public override ConstructiveElement Copy(ConstructiveAperture newParentAperture, ConstructiveElement newParentElement)
        {
            var newElement = (SaniObjectAnimatedElement)base.Copy(newParentAperture, newParentElement);
            newElement.ObjectID = this.ObjectID;
            newElement.BasePoint = this.BasePoint;
            // The cached object is cloned rather than shared, so changes to one element's object
            // don't reach the copy. An unloaded cache stays unloaded.
            newElement.m_saniObject = this.m_saniObject != null ? (SaniObject)this.m_saniObject.Clone() : this.m_saniObject;

            return newElement;
        }

        public override void CopyParameters(ConstructiveElement element)
        {
            base.CopyParameters(element);
        }

        /// <summary>
        /// No material slots are reported, and AssignMaterial below ignores whatever it is given.
        /// </summary>
        public override Dictionary<MaterialDestination, Material> GetMaterials()
        {
            return new Dictionary<MaterialDestination, Material>();
        }

        public override void AssignMaterial(MaterialDestination materialDestination, Material material)
        {
        }

        public override IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            return new List<ApertureSchematicPresentation>();
        }

        public override IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            return new List<ApertureSchematicPresentation>();
        }

        #endregion Overrides of ConstructiveElement

        #region Serialization
        private SaniObjectAnimatedElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.ObjectID = info.GetUInt32("ObjectID");
            this.BasePoint = (Point3D)info.GetValue("BasePoint", typeof(Point3D));
            // Restores the cache directly, so a stored object is used without going through the
            // database manager.
            this.m_saniObject = (SaniObject)info.GetValue("SaniObject", typeof(SaniObject));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ObjectID", this.ObjectID);
            info.AddValue("BasePoint", this.BasePoint);
            // Reads through the property, so saving an element whose object isn't loaded yet
            // triggers a lookup; if no manager is available, null is stored.
            info.AddValue("SaniObject", this.SaniObject);
        }

        #endregion

        #region DeepCloneable
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new SaniObjectAnimatedElement(this, mapDict);
        }

        private SaniObjectAnimatedElement(SaniObjectAnimatedElement s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            this.ObjectID = s.ObjectID;
            this.BasePoint = s.BasePoint;
            // Clones the cached object as Copy does, keeping deep clones independent of the
            // source.
            this.m_saniObject = s.m_saniObject != null ? (SaniObject)s.m_saniObject.Clone() : s.m_saniObject;
        }
        #endregion

        #endregion Methods 
    }
}
