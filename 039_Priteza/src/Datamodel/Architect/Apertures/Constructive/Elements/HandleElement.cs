/*
 * Represents a door or window handle whose shape comes from the external sanitary-object database
 * named by HANDLES_DATABASE, selected by HandleID. SaniObject and Thumbnail load and cache the
 * database object and its image on first access, and SetHandleID clears both caches so they reload
 * for the new id. Construct builds the object's geometry and moves its bounding-box corner to the
 * origin. It then places the handle with a pin-to-socket transform at the right edge and vertical
 * middle of the element's box, optionally recoloured with CustomMaterial. The handle exposes no
 * material destinations, and the copy, serialization and deep-clone paths carry the cached object,
 * thumbnail, id and custom material.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom2D.Shapes;
using System.Runtime.Serialization;
using System.Drawing;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.ExternalManagment;
using System.IO;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Sani;
using Pin = Priteza.Datamodel.Drametro.Geo.Pin;
using Socket = Priteza.Datamodel.Drametro.Geo.Socket;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.Architect.Apertures.Constructive.Elements
{
    [Serializable]
    public sealed class HandleElement : ConstructiveElement
    {
        /// <summary>
        /// Name passed to SaniBuilder to find the database from which every handle id is resolved.
        /// </summary>
        public const String HANDLES_DATABASE = "Priteza apertures";

        /// <summary>
        /// Cache behind SaniObject. Null means either not yet loaded or not found, and in both
        /// cases the next read queries the database again.
        /// </summary>
        ISanitary m_saniObject;
        Image m_thumbnail;

        public HandleElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement)
            : base(parentAperture, parentElement)
        { }

        public HandleElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement, uint handleID)
            : base(parentAperture, parentElement)
        {
            HandleID = handleID;
        }

        /// <summary>
        /// Zero unless set by the constructor, by SetHandleID, by a copy, or by a stream that
        /// contains the HandleID entry.
        /// </summary>
        public uint HandleID { get; private set; }

        public void SetHandleID(uint handleId)
        {
            HandleID = handleId;
            m_saniObject = null;
            m_thumbnail = null;
        }

        public Materials.RegionMaterial CustomMaterial { get; set; }

        public override ConstructiveElementType ElementType
        {
            get { return ConstructiveElementType.Handle; }
        }

        public ISanitary SaniObject
        {
            // Because ?? is used, a lookup that returns null is not cached, so every read retries
            // GetHandle until an object is found.
            get { return m_saniObject ?? (m_saniObject = GetHandle(HandleID)); }
        }

        public Image Thumbnail
        {
            get { return m_thumbnail ?? (m_thumbnail = LoadThumbnail()); }
        }

        private Image LoadThumbnail()
        {
            // Reading SaniObject here may itself trigger the database lookup. A missing object, a
            // missing file or any exception from Image.FromFile yields null, which Thumbnail does
            // not cache.
            if (SaniObject == null || !File.Exists(SaniObject.ThumbnailFileName))
                return null;            
            Image image;
            try
            {
                image = Image.FromFile(SaniObject.ThumbnailFileName);
            }
            catch (Exception)
            {
                image = null;
            }
            return image;
        }

        protected override global::Priteza.Geom3D.Objects3d.Object3D Construct()
        {
            // Only SaniObjectData wrappers carry a pin and a source object, so any other
            // ISanitary, or none, produces an empty group instead of failing.
            var sobj = SaniObject as SaniObjectData;
            if (sobj == null)
                return new Object3DGroup();
            var handlePin = sobj.Pin;

            var socket = CalculateSocket();
           
            var obj = sobj.SaniObject.BuildGeometry(false);

            var bbox = obj.CalculateBoundingBox();
            // Translating by the negated bounding-box minimum puts the model's lowest corner at
            // the origin; for example, a box starting at (-20, 5, 0) moves by (20, -5, 0).
            // CompileTransform bakes this in before the next transform is assigned.
            obj.Transform = Matrix4D.BuildTranslation(-bbox.MinX, -bbox.MinY, -bbox.MinZ);
            obj.CompileTransform();

            
            // Without a pin, the handle stays at its origin-anchored position and is not attached
            // to the socket.
            if(handlePin != null)
            {
                // Builds the transform that moves the handle's pin onto the socket computed above,
                // so the handle lands on the element's edge.
                var trans = global::Priteza.Datamodel.Drametro.Geo.Punkt.BuildTransform(handlePin, socket);
                obj.Transform = trans;
                obj.CompileTransform();
            }

            if (CustomMaterial != null)
                ChangeMaterial(obj, CustomMaterial);

            return obj;
        }

        static void ChangeMaterial(Object3D obj, RegionMaterial material)
        {
            // Assign is called on each material object's existing material, so the custom region
            // material is applied in place across all parts of the handle.
            obj.ForeachMaterialObject<object>((mObj, context) =>
            {
                mObj.Material.Assign(material);
            }, null);
        }

        Socket CalculateSocket()
        {
            var plane = GetPlane();
            var elementBboxGlobal = GetBBox();
            var typ = new SocketTyp() { Verknuepfung = new global::Priteza.Datamodel.Drametro.Geo.PinTyp() };
            // The socket sits at the right edge and vertical centre of the element box. For
            // example, a box from (0, 0) to (600, 1200) gives the 2D point (600, 600), oriented by
            // the plane's X axis and normal.
            var pt = plane.TransformTo3D(new Point2D(elementBboxGlobal.MaxX, elementBboxGlobal.CenterY));
            var socket = new Socket(typ, pt, plane.OrtX, plane.Normal);
            return socket;
        }

        private static ISanitary GetHandle(uint id)
        {
            // Returns null when the database or the id is missing. Otherwise the raw object's
            // geometry is built once before the object is wrapped.
            var db = ExternalManagers.SaniBuilder.GetSaniDatabaseManager(HANDLES_DATABASE);
            if (db == null)
                return null;
            var obj = db.GetSaniObject(id);
            if (obj != null)
                obj.BuildGeometry(false);
            if (obj == null)
                return null;
            return new SaniObjectData(obj);
        }

        public override Dictionary<MaterialDestination, Material> GetMaterials()
        {
            // Handles take no part in aperture material assignment, so this is empty and
            // AssignMaterial ignores every destination; recolouring goes through CustomMaterial.
            return new Dictionary<MaterialDestination, Material>();
        }

        public override void AssignMaterial(MaterialDestination materialDestination, Material material)
        {

        }

        public override ConstructiveElement Copy(ConstructiveAperture newParentAperture, ConstructiveElement newParentElement)
        {
            var res = (HandleElement)base.Copy(newParentAperture, newParentElement);
            // Copy shares the same SaniObject instance with the copy, while CopyParameters below
            // gives the target its own clone.
            res.m_saniObject = SaniObject;
            res.m_thumbnail = m_thumbnail;
            res.HandleID = HandleID;
            res.CustomMaterial = CustomMaterial;
            return res;
        }

        public override void CopyParameters(ConstructiveElement element)
        {
            // After the base copy, the target gets a cloned sani object, the id, the thumbnail and
            // the same CustomMaterial reference; reading Thumbnail may load the image. The target
            // must be a HandleElement or the casts throw.
            base.CopyParameters(element);
            ((HandleElement)element).m_saniObject = SaniObject != null ? (ISanitary)SaniObject.Clone() : null;
            ((HandleElement)element).HandleID = HandleID;
            ((HandleElement)element).m_thumbnail = Thumbnail;
            ((HandleElement)element).CustomMaterial = CustomMaterial;
        }

        [Obsolete]
        public override IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            return new List<ApertureSchematicPresentation>();
        }

        [Obsolete]
        public override IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            var presentations = new List<ApertureSchematicPresentation>();
            // Projects the handle geometry onto the plane through the origin spanned by the X and
            // Y axes to get its floor outline.
            var plane = new global::Priteza.Geom3D.Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);
            var geometry = GetSingleGeometry().BuildProjection(plane);
            presentations.Add(new ApertureSchematicPresentation(global::Priteza.Datamodel.Architect.Apertures.Elements.ElementType.DoorHandle, geometry, null, true));
            return presentations;
        }

        private HandleElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_thumbnail = (Image)info.GetValue("m_thumbnail", typeof(Image));
            m_saniObject = (ISanitary)info.GetValue("SaniObject", typeof(ISanitary));
            // The wrapper lets streams without HandleID or CustomMaterial load: HandleID then
            // stays zero and CustomMaterial defaults to null.
            var info1 = new SerializationInfoEx(info);
            if (info1.ContainsEntry("HandleID"))
                HandleID = info.GetUInt32("HandleID");
            CustomMaterial = info1.GetValue<RegionMaterial>("CustomMaterial", default(RegionMaterial));
        }
  
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
             SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_thumbnail", m_thumbnail);
            // Writes through the SaniObject property, so saving may query the database if the
            // object was not yet loaded.
            info.AddValue("SaniObject", SaniObject);
            info.AddValue("HandleID", HandleID);
            info.AddValue("CustomMaterial", CustomMaterial);

        }


        protected override Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
        {
            return new HandleElement(this, mapDict);
        }

        private HandleElement(HandleElement s, IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_thumbnail = s.m_thumbnail;
            // As in Copy, the clone shares the sani object, thumbnail and custom material
            // references with the source.
            m_saniObject = s.SaniObject;
            HandleID = s.HandleID;
            CustomMaterial = s.CustomMaterial;
        }
    }
}
