/*
 * Models the corner where three plane surfaces of a room meet. It owns one optional profile and
 * one optional overlap, both of which get it as their back-reference when assigned. It also holds
 * a collection of edges. The corner point is computed lazily as the intersection of the three
 * surfaces' global planes and is cleared by Update and Release. Validity needs edges, rooms on all
 * three surfaces, master regions unless the surface is a horizontal aperture, and a corner point
 * lying inside each surface. OnAdd and OnRemove register or unregister the corner with each
 * surface, while Disconnect and Restore detach it from its surfaces and reattach it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Edges
{
    #region CornerEdge
    [Serializable]
    public class CornerEdge : AbstractChild
    {
        #region Fields

        private BaseCornerEdgeProfile m_profile;
        private BaseCornerEdgeOverlap m_overlap;

        private PlaneSurface m_s1;
        private PlaneSurface m_s2;
        private PlaneSurface m_s3;

        /// <summary>
        /// A public field that also backs the Type property, and it starts as Outer.
        /// </summary>
        public EdgeType m_type = EdgeType.Outer;

        /// <summary>
        /// The cached corner point is not serialized. The field initializer sets it to NaN, so it
        /// is recomputed on the first read after load.
        /// </summary>
        [NonSerialized]
        private Point3D m_location = Point3D.NaN;

        /// <summary>
        /// Readonly but replaced in the deserialization constructor. Disconnect and Restore clear
        /// and refill it in place.
        /// </summary>
        private readonly EdgeCollection m_edges = new EdgeCollection();
        /// <summary>
        /// The Plane placement forces this to false in the setter below.
        /// </summary>
        private bool m_canCreateProfile = true;
        #endregion Fields

        #region Constructors

        public CornerEdge(PlaneSurface s1, PlaneSurface s2, PlaneSurface s3)
        {
            m_s1 = s1;
            m_s2 = s2;
            m_s3 = s3;
        }

        #endregion Constructors

        #region Properties

        public EdgeType Type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }

        public BaseCornerEdgeProfile Profile
        {
            get
            {
                return m_profile;
            }
            set
            {
                // The old profile is detached first, which calls its Release. The new profile is
                // then attached through SetCornerEdge, which calls its Update.
                if (m_profile != null)
                {
                    m_profile.ResetCornerEdge();
                }

                m_profile = value;
                if (m_profile != null)
                {
                    m_profile.SetCornerEdge(this);
                }
            }
        }

        public BaseCornerEdgeOverlap Overlap
        {
            get
            {
                return m_overlap;
            }
            set
            {
                // The old overlap is always detached, even when the new value is then refused.
                if (m_overlap != null)
                {
                    m_overlap.ResetCornerEdge();
                }


                // For Plane placement no overlap is kept, and any assigned value is dropped,
                // leaving the field null.
                if (PlacementType == EdgePlacementTypes.Plane)
                {
                    m_overlap = null;
                    return;
                }

                m_overlap = value;
                if (m_overlap != null)
                {
                    m_overlap.SetCornerEdge(this);
                }
            }
        }

        public virtual EdgePlacementTypes PlacementType
        {
            get
            {
                return  EdgePlacementTypes.Corner;
            }
        }

        /// <summary>
        /// Follows the same rules as the Overlap setter, but attaches without triggering the
        /// overlap's Update.
        /// </summary>
        public void SetOverlapSilent(BaseCornerEdgeOverlap overlap)
        {
            if (m_overlap != null)
            {
                m_overlap.ResetCornerEdge();
            }


            if (PlacementType == EdgePlacementTypes.Plane)
            {
                m_overlap = null;
                return;
            }

            m_overlap = overlap;
            if (m_overlap != null)
            {
                m_overlap.SetCornerEdgeSilent(this);
            }
        }
        #endregion Properties

        #region Methods

        public override void Update()
        {
            // The cached location is cleared before the validity check, so it is recomputed from
            // the current surface planes.
            InvalidateLocation();

            // An invalid corner leaves its profile and overlap untouched, so their cached geometry
            // stays until a later valid Update or Release.
            if (!IsValid())
            {
                return;
            }

            if (Profile != null)
            {
                Profile.Update();
            }
            if (Overlap != null)
            {
                Overlap.Update();
            }
        }

        public void Release()
        {
            // Unlike Update, this releases the profile and overlap whether or not the corner is
            // currently valid.
            InvalidateLocation();

            if (Profile != null)
            {
                Profile.Release();
            }
            if (Overlap != null)
            {
                Overlap.Release();
            }
        }

        public virtual Boolean IsValid()
        {
            // The checks run in order from the cheapest to the geometric one, so an edgeless or
            // room-less corner returns before any plane intersection is computed.
            if (Edges.Count == 0)
            {
                return false;
            }

            if (Surface1 == null || Surface1.Room == null)
            {
                return false;
            }
            if (Surface2 == null || Surface2.Room == null)
            {
                return false;
            }
            if (Surface3 == null || Surface3.Room == null)
            {
                return false;
            }

            // A surface whose main region is not master only passes if it is a horizontal
            // aperture.
            if (!Surface1.MainRegion.IsMaster && (Surface1.Type != SurfaceType.ApertureHorizontal))
            {
                return false;
            }

            if (!Surface2.MainRegion.IsMaster && (Surface2.Type != SurfaceType.ApertureHorizontal))
            {
                return false;
            }
            if (!Surface3.MainRegion.IsMaster && (Surface3.Type != SurfaceType.ApertureHorizontal))
            {
                return false;
            }

            // This final check computes the intersection itself rather than reading the cached
            // Location.
            return IsLocationValid();
        }
        
        public virtual List<Surface> GetSurfaces()
        {
            return new List<Surface> {Surface1, Surface2, Surface3};
        }
       
        #endregion Methods

        #region Properties

        /// <summary>
        /// Room
        /// </summary>
        public Room Room
        {
            get
            {
                // A direct cast: a parent that is not a Room throws here, and a null parent gives
                // null.
                return (Room)Parent;
            }
        }

        /// <summary>
        /// Location
        /// </summary>
        public Point3D Location
        {
            get
            {
                if (m_location.IsNaN())
                {
                    m_location = CalculateLocation();
                }
                return m_location;
            }
        }

        /// <summary>
        /// Surface1
        /// </summary>
        public PlaneSurface Surface1
        {
            get
            {
                return m_s1;
            }
        }

        /// <summary>
        /// Surface2
        /// </summary>
        public PlaneSurface Surface2
        {
            get
            {
                return m_s2;
            }
        }

        /// <summary>
        /// Surface3
        /// </summary>
        public PlaneSurface Surface3
        {
            get
            {
                return m_s3;
            }
        }

        public EdgeCollection Edges
        {
            get
            {
                return m_edges;
            }
        }
        public Document.Document Document
        {
            get
            {
                if (Room != null)
                {
                    return Room.Document;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion Properties

        #region Methods

        protected override void OnAdd()
        {
            base.OnAdd();
            // Expects all three surfaces to be non-null, because they are dereferenced without
            // checks.
            Surface1.CornerEdges.Add(this);
            Surface2.CornerEdges.Add(this);
            Surface3.CornerEdges.Add(this);
        }

        protected override void OnRemove()
        {
            base.OnRemove();

            // Null checks let removal go ahead even when some surfaces are missing.
            if (Surface1 != null)
            {
                Surface1.CornerEdges.Remove(this);
            }
            if (Surface2 != null)
            {
                Surface2.CornerEdges.Remove(this);
            }
            if (Surface3 != null)
            {
                Surface3.CornerEdges.Remove(this);
            }
        }

        internal void InvalidateLocation()
        {
            m_location = Point3D.NaN;
        }

        /// <summary>
        /// Gives NaN when the three planes have no single intersection point, which Location would
        /// then cache as NaN and recompute on the next read.
        /// </summary>
        protected virtual Point3D CalculateLocation()
        {
            return LightPlane.Intersect(m_s1.GlobalPlane, m_s2.GlobalPlane, m_s3.GlobalPlane);
        }

        public virtual bool IsLocationValid()
        {
            // The point must exist and also project inside each surface's area. Three planes
            // meeting outside one wall's region make the corner invalid.
            Point3D location = LightPlane.Intersect(Surface1.GlobalPlane, Surface2.GlobalPlane, Surface3.GlobalPlane);
            if (location.IsNaN())
            {
                return false;
            }
            if (!SurfaceContainsPoint(Surface1, location)) return false;
            if (!SurfaceContainsPoint(Surface2, location)) return false;
            if (!SurfaceContainsPoint(Surface3, location)) return false;

            return true;
        }
        private static bool SurfaceContainsPoint(Surface surface, Point3D location)
        {
            var area = surface.MainRegion.Area;
            // A surface with an empty main region is tested against its master region's area
            // instead, when it has a master region.
            if (area.IsEmpty() && surface.MainRegion.MasterRegion != null)
            {
                area = surface.MainRegion.MasterRegion.Area;
            }
            return area.ApproximateContains(surface.Project(location));
        }
        #endregion Methods

        #region Disconnect and Restore

        public void Disconnect()
        {
            if (Overlap != null)
            {
                // Only the overlap is released here. The profile keeps its cached geometry, and
                // neither is detached from this corner.
                Overlap.Release();
            }
            // OnRemove runs before the surfaces are cleared, because it needs them to unregister
            // this corner from each surface's CornerEdges.
            OnRemove();
            m_s1 = null;
            m_s2 = null;
            m_s3 = null;

            this.Edges.Clear();
        }

        public void Restore(PlaneSurface s1, PlaneSurface s2, PlaneSurface s3, EdgeCollection edges)
        {
            m_s1 = s1;
            m_s2 = s2;
            m_s3 = s3;
            // Surfaces and edges are set before OnAdd, which registers the corner with each of the
            // new surfaces.
            this.Edges.AddRange(edges);
            OnAdd();
            // The overlap is rebuilt only if it is still attached to a corner edge.
            if (Overlap != null && Overlap.CornerEdge != null)
            {
                Overlap.Update();
            }

        }

        #endregion Disconnect and Restore

        #region CanCreateProfile Property

        public bool CanCreateProfile
        {
            get
            {
                return m_canCreateProfile;
            }
            set
            {
                // Plane placement forces false no matter what value is assigned.
                if (PlacementType == EdgePlacementTypes.Plane)
                {
                    m_canCreateProfile = false;
                    return;
                }

                m_canCreateProfile = value;
            }
        }
        #endregion CanCreateProfile Property

        #region Serialization
        protected CornerEdge(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_profile = (BaseCornerEdgeProfile)info.GetValue("m_profile", typeof(BaseCornerEdgeProfile));
            m_overlap = (BaseCornerEdgeOverlap)info.GetValue("m_overlap", typeof(BaseCornerEdgeOverlap));
            m_type = (EdgeType)info.GetValue("m_type", typeof(EdgeType));
            m_edges = (EdgeCollection)info.GetValue("m_edges", typeof(EdgeCollection));
            m_s1 = (PlaneSurface)info.GetValue("m_s1", typeof(PlaneSurface));
            m_s2 = (PlaneSurface)info.GetValue("m_s2", typeof(PlaneSurface));
            m_s3 = (PlaneSurface)info.GetValue("m_s3", typeof(PlaneSurface));
            // m_canCreateProfile is read with GetBoolean, which throws when the entry is missing,
            // so the serialized data has to contain it.
            m_canCreateProfile = info.GetBoolean("m_canCreateProfile");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_profile", m_profile);
            info.AddValue("m_overlap", m_overlap);
            info.AddValue("m_type", m_type);
            info.AddValue("m_edges", m_edges);
            info.AddValue("m_s1", m_s1);
            info.AddValue("m_s2", m_s2);
            info.AddValue("m_s3", m_s3);
            info.AddValue("m_canCreateProfile", m_canCreateProfile);
        }
        #endregion Serialization

        #region DeepClone

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new CornerEdge(this, mapDict);
        }

        protected CornerEdge(CornerEdge s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_profile = DeepCloneable.CopyIfNotNull(s.m_profile, mapDict);
            m_overlap = DeepCloneable.CopyIfNotNull(s.m_overlap, mapDict);
            m_type = s.m_type;
            // A fresh collection is filled through AddSilent with edges cloned from a copy of the
            // source list, so the source collection is not iterated directly while the clones are
            // added.
            m_edges = new EdgeCollection();
            if (s.m_edges != null)
            {
                foreach (var edge in new List<Edge>(s.m_edges))
                {
                    m_edges.AddSilent((Edge)edge.DeepClone(mapDict));
                }
            }
            // Surfaces, profile and overlap go through mapDict, so objects already cloned in the
            // same pass are reused rather than duplicated.
            m_s1 = DeepCloneable.CopyIfNotNull(s.m_s1, mapDict);
            m_s2 = DeepCloneable.CopyIfNotNull(s.m_s2, mapDict);
            m_s3 = DeepCloneable.CopyIfNotNull(s.m_s3, mapDict);
            m_canCreateProfile = s.m_canCreateProfile;
        }
        #endregion DeepClone

        #region System.Object overrides
        public override string ToString()
        {
            return
                String.Format("CornerEdge, Type: {1}, Edges num: {0}, S1: {2}, S2: {3}, S3: {4}",
                              Edges.Count, Type, Surface1, Surface2, Surface3);
        }
        #endregion System.Object overrides
    }

    #endregion CornerEdge
}
