/*
 * Owns one room's corner and edge collections, both bound to that room. Edges register and
 * unregister their corners in Corners as they are added and removed. The GetCornerEdge overloads
 * reuse a matching registered corner or return a new one that is not yet registered. The static
 * helpers read edge objects from profiles. Serialization stores the room and both collections, and
 * deep cloning rebuilds the collections against the cloned room.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>
    ///  EdgeManager is a model class that represents a set of adjacents CornerEdges
    /// </summary>	
    [Serializable]
    public class EdgeManager : DeepCloneable, ISerializable
    {
        #region Constructor & Fields

        /// <summary>
        /// Constructor.
        /// </summary>
        internal EdgeManager(Room room)
        {
            m_room = room;

            m_corners = new CornerEdgeCollection(room);
            m_edges = new EdgeCollection(room);
        }

        private readonly Room m_room;
        private readonly CornerEdgeCollection m_corners;
        private readonly EdgeCollection m_edges;

        #endregion Constructor & Fields

        #region Public Properties

        public Room Room
        {
            get
            {
                return m_room;
            }
        }

        public CornerEdgeCollection Corners
        {
            get
            {
                return m_corners;
            }
        }

        public EdgeCollection Edges
        {
            get
            {
                return m_edges;
            }
        }

        public Edge CurrentEdge
        {
            set
            {
                // Delegates to the edge collection, so setting it goes through that collection's
                // current-change handling.
                Edges.Current = value;
            }
            get
            {
                return Edges.Current;
            }
        }

        /// <summary>
        /// Matches a corner whose three surfaces each equal one of s1, s2 or s3, in any order.
        /// Without a match, a new CornerEdge is returned without being added to Corners. The casts
        /// throw if an argument is not a PlaneSurface.
        /// </summary>
        public CornerEdge GetCornerEdge(Surface s1, Surface s2, Surface s3)
        {
            foreach (CornerEdge corner in Corners)
            {
                if (corner.Surface1 == s1 || corner.Surface1 == s2 || corner.Surface1 == s3)
                    if (corner.Surface2 == s1 || corner.Surface2 == s2 || corner.Surface2 == s3)
                        if (corner.Surface3 == s1 || corner.Surface3 == s2 || corner.Surface3 == s3)
                            return corner;
            }
            return new CornerEdge((PlaneSurface)s1, (PlaneSurface)s2, (PlaneSurface)s3);
        }
        
        /// <summary>
        /// Reuses a plane-placed corner on surface s that is under its MaxEdgesCount, within 0.01
        /// of location, has fewer than 2 edges, and passes HasSameProfiles. Otherwise a new,
        /// unregistered PlaneCornerEdge is returned.
        /// </summary>
        public PlaneCornerEdge GetCornerEdge(PlaneSurface s, Point2D location, EdgeObject edge)
        {
            foreach (CornerEdge corner in Corners)
            {
                if (corner.PlacementType != EdgePlacementTypes.Plane)
                    continue;
                PlaneCornerEdge planeCorner = (PlaneCornerEdge)corner;

                if (! (planeCorner.Edges.Count < planeCorner.MaxEdgesCount && corner.Surface1 == s))
                    continue;
                if (planeCorner.LocationOnSurface.Equals(location, 0.01) && corner.Edges.Count < 2 && HasSameProfiles(planeCorner, edge))
                {
                    return planeCorner; 
                }
            }
            return new PlaneCornerEdge(s, location);
        }

        /// <summary>
        /// Each edge at the corner must carry a profile whose edge object equals the given one. The
        /// corner must also sit at that edge's start with StartDistance within 0.1 of zero, or at
        /// its effective end, start + (StartDistance + Length) × direction. Example: start (0,0),
        /// end (100,0), StartDistance 10 and Length 50 put the effective end at (60,0), so a corner
        /// at (100,0) fails. A corner with no edges passes.
        /// </summary>
        Boolean HasSameProfiles(PlaneCornerEdge corner, EdgeObject edge)
        {
            Point2D location = corner.LocationOnSurface;
            foreach (Edge e in corner.Edges)
            {
                if (e.Profile?.EdgeObject == null)
                {
                    return false;
                }

                if (!(e.Profile.EdgeObject.Equals(edge)))
                {
                    return false;
                }

                Point2D sl = ((PlaneCornerEdge)e.Start).LocationOnSurface;
                Point2D el = ((PlaneCornerEdge)e.End).LocationOnSurface;

                Vector2D n = new Vector2D(sl, el);
                n.Normalize();

                el = sl + ((e.StartDistance + e.Length) * n);

                if (location.Equals(sl, 0.1))
                {
                    if (Math.Abs(e.StartDistance) > 0.1)
                        return false;
                }
                else if (!location.Equals(el, 0.1))
                    return false;
            }
            return true;
        }

        public static EdgeObject GetEdgeObject(Edge edge)
        {
            var profile = edge.Profile;
            // Null when the edge has no profile.
            return profile != null ? profile.EdgeObject : null;
        }

        public static EdgeObject GetCornerEdgeObject(CornerEdge edge)
        {
            // Null unless the corner's profile is a CornerEdgeProfile.
            var profile = edge.Profile as CornerEdgeProfile;
            return profile != null ? profile.EdgeObject : null;
        }
        #endregion Public Properties    

        #region Serialization

        /// <summary>
        /// Deserialization special constructor.
        /// </summary>		
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected EdgeManager(SerializationInfo info, StreamingContext context)
        {
            // Reads back the three values GetObjectData writes, under the same keys.
            m_room = (Room)info.GetValue("m_room", typeof(Room));
            m_edges = (EdgeCollection)info.GetValue("m_edges", typeof(EdgeCollection));
            m_corners = (CornerEdgeCollection)info.GetValue("m_corners", typeof(CornerEdgeCollection));
        }

        /// <summary>
        /// Serialization method.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_room", m_room);
            info.AddValue("m_corners", m_corners);
            info.AddValue("m_edges", m_edges);
        }

        #endregion Serialization

        #region Deep Cloning

        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new EdgeManager(this, mapDict);
        }

        private EdgeManager(EdgeManager s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // The room is cloned first so the new collections can be bound to it. Edges are then
            // cloned before corners, with every call sharing the same mapDict. Items are added
            // with AddSilent rather than Add.
            m_room = (Room)s.m_room.DeepClone(mapDict);
            m_edges = new EdgeCollection(m_room);
            foreach (Edge edge in s.m_edges)
                m_edges.AddSilent((Edge)edge.DeepClone(mapDict));
            m_corners = new CornerEdgeCollection(m_room);
            foreach (CornerEdge corner in s.m_corners)
                m_corners.AddSilent((CornerEdge)corner.DeepClone(mapDict));
        }

        #endregion Deep Cloning
    }
}
