/*
 * Base for 3D profiles extruded along a plain Edge. The Object3D is built lazily from
 * CreateObject3D, cached, and cleared by Update, Release or a new EdgeObject. Materials come from
 * MaterialManager, keyed by the EdgeObject. Subclasses can add a second shape, Shape2, which
 * GetAreaForShape2Data scales to the edge object's visible size. GetLightObject3D then extrudes
 * that shape between two planes with ProcessEdgeExtruding and wraps it either as a geometry light
 * or as plain material geometry. That lit geometry is what HasObjectLight and
 * CreateEdgeProfileLightContainer look for in the built Object3D.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Common;
using Priteza.Geom3D;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D.Objects3d;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using System.Runtime.Serialization;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.Architect.Edges
{
    #region BaseEdgeProfile

    /// <summary>
    /// BaseEdgeProfile
    /// </summary>
    [Serializable]
    public abstract class BaseEdgeProfile : BaseEdgeProperty
    {
        #region Fields

        /// <summary>
        /// EdgeObject
        /// </summary>
        protected EdgeObject m_edgeObject = null;

        /// <summary>
        /// Object 3D
        /// </summary>
        [NonSerialized]
        private Object3D m_object3D = null;

        /// <summary>
        /// Serialized, and copied by reference when the profile is cloned.
        /// </summary>
        protected ObjectLight m_ObjectLight;
        /// <summary>
        /// This field is not written in GetObjectData and not copied in the clone constructor, so
        /// it starts null after loading or cloning until a container is created or assigned.
        /// </summary>
        private EdgeProfileLightContainer m_edgeProfileLight;
        #endregion Fields

        #region Constructor

        protected BaseEdgeProfile()
        {
        }

        #endregion Constructor

        #region Public Methods

        public override void Update()
        {
            InvalidateObject3D();
        }

        public override void Release()
        {
            InvalidateObject3D();
        }

        #endregion Public Methods

        #region Properties

        public Object3D Object3D
        {
            get
            {
                if (m_object3D == null)
                {
                    // Edge is dereferenced without a null check, so a profile has to be attached
                    // through SetEdge before this getter runs. An invalid edge gives an empty,
                    // cached group.
                    if (!Edge.IsValid())
                    {
                        m_object3D = new Object3DGroup();
                        return m_object3D;
                    }

                    // Exceptions from CreateObject3D are swallowed and an empty group is cached in
                    // place of the failed geometry.
                    try
                    {
                        m_object3D = CreateObject3D();
                    }
                    catch (Exception)
                    {
                        m_object3D = new Object3DGroup();
                    }
                }
                return m_object3D;

            }
        }

        public Material Material
        {
            get
            {
                return MaterialManager.GetMaterialForEdge(m_edgeObject);
            }
        }

        public Material Material2
        {
            get
            {
                return MaterialManager.GetMaterial2ForEdge(m_edgeObject);
            }
        }

        /// <summary>
        /// Returns null here, so GetLightObject3D only receives a usable shape when a subclass
        /// overrides this or the caller passes one in.
        /// </summary>
        protected virtual Area Shape2
        {
            get
            {
                return null;
            }
        }

        public EdgeObject EdgeObject
        {
            get
            {
                return m_edgeObject;
            }
            set
            {
                // A null edge object is rejected. After the assignment, OnSetEdgeObject clears the
                // cached geometry so it is rebuilt for the new object.
                if (value == null) { throw new ArgumentNullException("value"); }
                m_edgeObject = value;
                OnSetEdgeObject();
            }
        }

        /// <summary>
        /// Corner is the default; subclasses can override it.
        /// </summary>
        public virtual EdgePlacementTypes PlacementType
        {
            get
            {
                return EdgePlacementTypes.Corner;
            }
        }

        #endregion Properties

        #region Protected Members

        protected virtual void OnSetEdgeObject()
        {
            InvalidateObject3D();
        }

        protected abstract Object3D CreateObject3D();

        protected virtual void InvalidateObject3D()
        {
            m_object3D = null;
        }
        #endregion Protected Members

        #region Lights
        public bool HasLight
        {
            get
            {
                // Throws if m_edgeObject has not been set.
                return m_edgeObject.LightSourceType == EdgeLightSourceType.GeometryLight;
            }
        }

        public bool HasObjectLight()
        {
            // Reading Object3D here may build the geometry as a side effect, and true means the
            // built tree contains at least one LightMaterialObject3D.
            List<LightMaterialObject3D> lightMaterialObject3Ds = Object3D.GetLightMaterialObject3Ds();
            if (lightMaterialObject3Ds == null || lightMaterialObject3Ds.Count == 0)
            {
                return false;
            }
            return true;
        }
        public EdgeProfileLightContainer GetEdgeProfileLightContainer()
        {
            return m_edgeProfileLight;
        }
        public EdgeProfileLightContainer CreateEdgeProfileLightContainer()
        {
            // Returns the existing container if there is one. Otherwise a container is created
            // only when the geometry holds light material objects, and null is returned when it
            // holds none.
            if (m_edgeProfileLight != null)
            {
                return m_edgeProfileLight;
            }
            List<LightMaterialObject3D> lightMaterialObject3Ds = Object3D.GetLightMaterialObject3Ds();
            if (lightMaterialObject3Ds == null || lightMaterialObject3Ds.Count == 0)
            {
                return null;
            }
            var edgeProfileLightContainer = new EdgeProfileLightContainer(this);
            m_edgeProfileLight = edgeProfileLightContainer;
            return edgeProfileLightContainer;
        }
        internal void AssignEdgeObjectLightContainer(EdgeProfileLightContainer edgeProfileLight)
        {
            // The container must already belong to this profile, otherwise an ArgumentException is
            // thrown.
            if (edgeProfileLight.EdgeProfile != this)
            {
                throw new ArgumentException();
            }
            m_edgeProfileLight = edgeProfileLight;
        }
        protected Object3D GetLightObject3D(bool reversed, Plane plane, Plane endPlane, Plane startPlane, Area shape = null)
        {
            IndexedFaceSet indexedFaceSet = null;
            // Produces nothing (null) unless the edge object has Shape2 data. Plain Shape data
            // alone is not enough.
            if (m_edgeObject != null && m_edgeObject.Shape2?.Data != null)
            {
                if (shape == null)
                {
                    // When the caller passes no shape, the virtual Shape2 is used, which is null
                    // unless a subclass overrides it.
                    shape = Shape2;
                }
                indexedFaceSet = ProcessEdgeExtruding(reversed, plane, endPlane, startPlane, shape);
                Material mat = Material2;
                Object3D lightMaterialObject3D = null;
                // Only the GeometryLight source type wraps the mesh with an ObjectLight. Every
                // other type returns plain material geometry that uses Material2.
                if (this.m_edgeObject.LightSourceType == EdgeLightSourceType.GeometryLight)
                {
                    var objectLight = new ObjectLight();
                    objectLight.PrimitiveType = PrimitiveType.Geometry;
                    objectLight.Color = this.m_edgeObject.LightColor;
                    // The light's Square is ten times the distance between the start and end plane
                    // base points. For example, base points 2 apart give a Square of 20.
                    objectLight.Square = endPlane.BasePoint.Distance(startPlane.BasePoint) * 10;

                    objectLight.IntensityLumen = this.m_edgeObject.Brightness;
                    objectLight.IsEnabled = true;
                    objectLight.IsVisibleToRender = true;

                    lightMaterialObject3D = new LightMaterialObject3D(mat, indexedFaceSet, objectLight);
                }
                else
                {
                    lightMaterialObject3D = new MaterialObejct3D(mat, indexedFaceSet);
                }
                return lightMaterialObject3D;
            }
            return null;
        }
        #endregion

        #region size
        protected Area GetAreaForShape2Data()
        {
            // A missing edge object, Shape2 or Shape2 data, or data that fails to parse, gives
            // Area.Empty rather than null.
            if (m_edgeObject == null|| m_edgeObject.Shape2 == null || m_edgeObject.Shape2.Data == null)
            {
                return Area.Empty;
            }
             
            IndexedShape iS = new IndexedShape();
            if (!iS.FromString(m_edgeObject.Shape2.Data))
            {
                return Area.Empty;
            }
            Area res = iS.GetArea();
            double w = m_edgeObject.EVisibleWidth;
            double h = m_edgeObject.EVisibleHeight;


            // Bounds are taken before Normalize, so rtRes keeps Shape2's original position for the
            // offset below.
            Rectangle2D rtRes = res.GetBounds();
            // When the main Shape data is present, Shape2 is scaled by the visible size divided by
            // the main profile's bounds. It is then shifted by the gap between the two minimum
            // corners. For example, Shape2 bounds starting at (5,2) with profile bounds at (0,0)
            // give an offset of (5,2).
            if (m_edgeObject.Shape?.Data != null)
            {
                IndexedShape iS2 = new IndexedShape();
                if (!iS2.FromString(m_edgeObject.Shape.Data))
                {
                    // Main Shape data that fails to parse also gives Area.Empty, even though
                    // Shape2 itself parsed.
                    return Area.Empty;
                }
                Rectangle2D profileRect = iS2.GetArea().GetBounds();

                double offsetX = rtRes.MinX - profileRect.MinX;
                double offsetY = rtRes.MinY - profileRect.MinY;

                // scaleX uses the visible height over the profile width, and scaleY uses the
                // visible width over the profile height.
                double scaleX = h / profileRect.Width;
                double scaleY = w / profileRect.Height;

                res.Normalize();

                AffineTransform at1 = AffineTransform.GetScaleInstance(scaleX, scaleY);
                at1.OffsetX = offsetX;
                at1.OffsetY = offsetY;
                res.Transform(at1);
            }
            else
            {
                // Without a main shape, Shape2 alone is stretched to exactly the visible width and
                // height. For example, bounds 4 wide with an EVisibleWidth of 8 give an X scale of
                // 2.
                res.Normalize();
                res.Transform(AffineTransform.GetScaleInstance(w / rtRes.Width, h / rtRes.Height));
            }
            return res;
        }
        #endregion size

        #region profiles creation functions
        protected IndexedFaceSet ProcessEdgeExtruding(bool reversed, Plane plane, Plane endPlane, Plane startPlane, Area shape)
        {

            // Reversing swaps the start and end planes for both the extrusion and the two caps, so
            // the mesh runs the other way along the edge.
            ExtrudeMaker iExtrudeMaker = (reversed ? new ExtrudeMaker(plane, endPlane, startPlane) : new ExtrudeMaker(plane, startPlane, endPlane));
            IndexedFaceSet indexedFaceSet = iExtrudeMaker.Extrude(shape);
            
            // The first cap, at the start plane (or at the end plane when reversed), is built with
            // true, and the second cap with false. Both are merged into the same face set as the
            // extruded sides.
            CapMaker iCapMaker = new CapMaker(plane, reversed ? endPlane : startPlane);
            indexedFaceSet.Add(iCapMaker.Cap(shape, true));
  
            CapMaker iCapMaker2 = new CapMaker(plane, reversed ? startPlane : endPlane);
            indexedFaceSet.Add(iCapMaker2.Cap(shape, false));
 
            return indexedFaceSet;
        }


        #endregion profiles creation functions

        #region Serialization

        protected BaseEdgeProfile(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_edgeObject = (EdgeObject)info.GetValue("m_edgeObject", typeof(EdgeObject));

            //to save backward compatibility logic
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            if (infoEx.ContainsEntry("m_material"))
            {
                Material mEdge = MaterialManager.GetMaterialForEdge(m_edgeObject);
                mEdge.Assign(infoEx.GetValue<Material>("m_material"));
            }
            // Older data without m_ObjectLight loads with null here instead of failing.
            m_ObjectLight = infoEx.GetValue("m_ObjectLight", (ObjectLight)null);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_edgeObject", m_edgeObject);
            info.AddValue("m_ObjectLight", m_ObjectLight);
        }
        #endregion Serialization

        #region DeepClone
        protected BaseEdgeProfile(BaseEdgeProfile s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // The edge object is deep-cloned through mapDict, while m_ObjectLight is assigned by
            // reference, so the clone and the source share the same ObjectLight instance.
            m_edgeObject = (s.m_edgeObject != null) ? (EdgeObject)s.m_edgeObject.DeepClone(mapDict) : null;
            m_ObjectLight = s.m_ObjectLight;
        }
        #endregion DeepClone

        #region System.Object overrides
        public override string ToString()
        {
            return
                "EdgeObjectID:" + (EdgeObject.EdgeObjectID.ToString() ?? "NULL") + "; " +
                String.Format("ProfileWidth:{0}; ", EdgeObject.EWidth) +
                String.Format("ProfileHeight:{0}", EdgeObject.EHeigth);
        }
        #endregion
    }

    #endregion BaseEdgeProfile
}
