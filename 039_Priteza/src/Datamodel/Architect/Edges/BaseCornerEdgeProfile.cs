/*
 * Base for 3D profiles drawn along a corner edge. It builds an Object3D lazily from the subclass's
 * CreateObject3D and caches it until Update or Release clears it. BaseCornerEdgeProperty calls
 * those two methods when the profile is attached to or detached from a CornerEdge, and CornerEdge
 * calls them as well. The material is not stored on the profile. It is looked up per EdgeObject
 * through MaterialManager on every read, and material data from older files is moved into that
 * manager when the profile is loaded.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Document;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.Architect.Edges
{
    #region BaseCornerEdgeProfile

    [Serializable]
    public abstract class BaseCornerEdgeProfile : BaseCornerEdgeProperty
    {
        #region Fields

        /// <summary>
        /// Set once, in each constructor, and never null after the public constructor has run.
        /// </summary>
        private readonly EdgeObject m_edgeObject;

        /// <summary>
        /// Built geometry is not persisted, so after loading it starts null and is rebuilt on first
        /// access.
        /// </summary>
        [NonSerialized]
        private Object3D m_object3D;

        #endregion Fields

        #region Constructor

        protected BaseCornerEdgeProfile(EdgeObject edgeObject)
        {
            if (edgeObject == null) { throw new ArgumentNullException("edgeObject"); }
            m_edgeObject = edgeObject;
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
                // The cache is filled once per invalidation. An empty group is cached too, so a
                // corner edge that later becomes valid needs Update (or Release) before real
                // geometry appears.
                if (m_object3D == null)
                {
                    // With no corner edge attached, or one that fails CornerEdge.IsValid, the
                    // result is an empty group so callers never get null.
                    if ((CornerEdge == null) || (!CornerEdge.IsValid()))
                    {
                        m_object3D = new Object3DGroup();
                        return m_object3D;
                    }

                    // If building the geometry throws, the exception is swallowed and an empty
                    // group is cached in its place.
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
                // The material is read from MaterialManager on each call, so changes made there
                // show up here without invalidating the cache.
                return MaterialManager.GetMaterialForEdge(m_edgeObject);
            }
        }

        public EdgeObject EdgeObject
        {
            get
            {
                return m_edgeObject;
            }
        }

        #endregion Properties

        #region Protected Methods

        protected abstract Object3D CreateObject3D();
    
        /// <summary>
        /// Virtual so subclasses can drop their own derived data along with the mesh; overrides are
        /// expected to keep clearing m_object3D.
        /// </summary>
        protected virtual void InvalidateObject3D()
        {
            m_object3D = null;
        }

        #endregion Protected Methods

        #region Serialization

        protected BaseCornerEdgeProfile(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_edgeObject = (EdgeObject)info.GetValue("m_edgeObject", typeof(EdgeObject));
            
            //to save backward compatibility logic
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            // Data that still has an m_material entry gets its values copied into the material
            // MaterialManager holds for this edge object, instead of being kept on the profile.
            if (infoEx.ContainsEntry("m_material"))
            {
                Material mEdge = MaterialManager.GetMaterialForEdge(m_edgeObject);
                mEdge.Assign(infoEx.GetValue<Material>("m_material"));
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_edgeObject", m_edgeObject);
        }
        #endregion Serialization

        #region DeepClone
        protected BaseCornerEdgeProfile(BaseCornerEdgeProfile s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // The clone reuses an edge object already mapped in mapDict, so profiles that shared
            // an EdgeObject still share it after cloning.
            m_edgeObject = DeepCloneable.CopyIfNotNull(s.m_edgeObject, mapDict);
        }

        #endregion DeepClone
    }

    #endregion BaseCornerEdgeProfile
}
