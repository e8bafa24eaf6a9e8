/*
 * Models a room edge between two CornerEdge endpoints, together with the wall surfaces that meet
 * along it. The constructor and Restore derive the Left/Right and start/end surfaces from the
 * surfaces the two corners share. The Profile and Overlap setters bind those objects to the edge,
 * and the edge forwards Update, validity checks and release to them. When an edge is added to or
 * removed from its room, it registers or unregisters itself with both corners, and registers or
 * drops those corners in the room's EdgeManager. Length is either recomputed from the corner
 * locations or kept as a stored custom value. Serialization and deep cloning copy every field.
 */
#region using

using System;
using System.Collections;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Math=System.Math;

#endregion

namespace Priteza.Datamodel.Architect.Edges
{		
	/// <summary>
	/// Edge is model class that represents a set of two adjacent walls and
	/// colection of edge-objects.
	/// </summary>
	[Serializable()]
	public class Edge : AbstractChild
	{
        #region Constructor & Fields
        /// <summary>
        /// Edge constructor.
        /// </summary>
        public Edge(CornerEdge start, CornerEdge end, BaseEdgeProfile profile, BaseEdgeOverlap overlap)
        {
            // Corners must be assigned before InitSurfaces, because it reads the surfaces of Start
            // and End. Profile and Overlap are bound only after the surfaces exist.
            m_start = start;
            m_end = end;
            InitSurfaces();
            Profile = profile;
            Overlap = overlap;
        }

        /// <summary>
        /// Deserialization ctor.
        /// </summary>
        private Edge()
        {
        } 
        #endregion

        #region Public Properties

        /// <summary>
        /// Defaults to EdgeType.Outer through the field initializer, which also applies to Empty.
        /// </summary>
        public EdgeType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public BaseEdgeProfile Profile
        {
            // Detaches the previous profile with ResetEdge before binding the new one with
            // SetEdge. Assigning null only detaches the old profile.
            set
            {
                if (m_profile != null)
                    m_profile.ResetEdge();
                m_profile = value;
                if(m_profile != null)
                    m_profile.SetEdge(this);
            }
            get { return m_profile; }
        }

        public BaseEdgeOverlap Overlap
        {
            // Uses the same detach-then-bind order as Profile. Restore uses this setter to drop an
            // overlap whose edge lacks surfaces.
            set
            {
                if (m_overlap != null)
                    m_overlap.ResetEdge();
                m_overlap = value;
                if (m_overlap != null)
                    m_overlap.SetEdge(this);
            }
            get {
                return m_overlap;
            }
        }
        
        /// <summary>
        /// Returns early while either surface is missing, for example after Disconnect has cleared
        /// them. Otherwise the profile is refreshed before the overlap.
        /// </summary>
        public override void Update()
        {
            if ((Left == null) || (Right == null)) return;
            if (Profile != null)
                Profile.Update();
            if (Overlap != null)
                Overlap.Update();
        }

        /// <summary>
        /// Release resources safely. This method can be safely called even if 
        /// this object is disposed.
        /// </summary>
        public void Release()
        {
            // Only forwards Release to the profile and overlap. The edge keeps its corners and
            // surfaces, unlike Disconnect.
            if (Profile != null)
                Profile.Release();
            if (Overlap != null)
                Overlap.Release();
        }

        /// <summary>
        /// Checks if this edge is valid. An edge is said to be valid if it fully is inside a wall.
        /// </summary>
        /// <returns>True if this edge is valid; otherwise false.</returns>
        public bool IsValid()
        {
            // Checks run in order and the first failure returns false. Both surfaces must exist
            // and belong to a room. Each surface's main region must be master unless the surface
            // is a horizontal aperture. Finally the profile's and overlap's own checks run when
            // those objects are present.
            if ((Left == null) || (Left.Room == null))
                return false;
            if ((Right == null) || (Right.Room == null))
                return false;
            if (!Left.MainRegion.IsMaster && (Left.Type != SurfaceType.ApertureHorizontal))
                return false;
            if (!Right.MainRegion.IsMaster && (Right.Type != SurfaceType.ApertureHorizontal))
                return false;
            if (Profile != null && !Profile.IsValid())
                return false;
            if (Overlap != null && !Overlap.IsValid())
                return false;
            return true;
        }

        /// <summary>
        /// A direct cast of Parent, so it is null while the edge has no parent.
        /// </summary>
        public Room Room
        {
            get
            {
                return (Room)Parent;
            }
        }

        public CornerEdge Start
        {
            get
            {
                return m_start;
            }
        }

        /// <summary>
        /// Offset of the edge along its corner line. Length treats any value above 1 as a sign to
        /// keep the stored length, and EdgeManager.HasSameProfiles adds it to Length to place the
        /// effective end point.
        /// </summary>
        public double StartDistance
        {
            get
            {
                return m_startDistance;
            }
            set
            {
                m_startDistance = value;
            }
        }

        public double Length
        {
            get
            {
                // Keeps the stored value when the length is custom, when StartDistance exceeds 1,
                // or when either corner is missing or has a NaN location. Otherwise the corner
                // distance is recomputed and cached. Example: corners at (0,0,0) and (300,0,0)
                // with StartDistance 0 and no custom length give 300, and m_length becomes 300.
                if (HasCustomLength || StartDistance > 1 || m_start == null || m_end == null || m_start.Location.IsNaN() || m_end.Location.IsNaN())
                    return m_length;                
                
                m_length = Start.Location.Distance(End.Location);
                return m_length;
            }
            set
            {
                // The value is custom only if it differs from the corner distance by more than 3.
                // Example: corners 300 apart, setting 298 leaves HasCustomLength false, so the
                // next read returns 300 again; setting 250 marks it custom. Both corners must be
                // set, since their locations are read here.
                m_length = value;

                //Bug in save default params if we have edges longer than surface
                HasCustomLength = Math.Abs(m_length - Start.Location.Distance(End.Location)) > 3;
            }
        }

        /// <summary>
        /// Changed only by the Length setter, deserialization and cloning.
        /// </summary>
        public bool HasCustomLength { get; private set; }

        public CornerEdge End
        {
            get
            {
                return m_end;
            }
        }

        public PlaneSurface Left
        {
            get
            {
                return m_left;
            }
        }

        public PlaneSurface Right
        {
            get
            {
                return m_right;
            }
        }

        /// <summary>
        /// Returns the signed angle at the corner two edges share, or 0 when the wall normals
        /// nearly coincide or the geometry throws. First it finds the shared corner and the far
        /// endpoint of each edge. Then it takes the normals of the surfaces the edges do not share.
        /// If the edges share no corner, or no surface, an ArgumentException is thrown.
        /// </summary>
        public static double GetAngle(Edge edge1, Edge edge2)
        {
            CornerEdge corner;
            Point3D lc, rc;
            Point3D cc;

            if (edge1.Start == edge2.Start)
            {
                corner = edge1.Start;
                lc = edge1.End.Location;
                rc = edge2.End.Location;
            }
            else if (edge1.Start == edge2.End)
            {
                corner = edge1.Start;
                lc = edge1.End.Location;
                rc = edge2.Start.Location;
            }
            else if (edge1.End == edge2.End)
            {
                corner = edge1.End;
                lc = edge1.Start.Location;
                rc = edge2.Start.Location;
            }
            else if (edge1.End == edge2.Start)
            {
                corner = edge1.End;
                lc = edge1.Start.Location;
                rc = edge2.End.Location;
            }
            else
                throw new ArgumentException("Edges are not connected!");

            cc = corner.Location;

            Vector3D ln, rn;
            // Whichever surface the two edges share is skipped, so ln and rn come from the two
            // distinct walls meeting at the corner.
            if (edge1.Left == edge2.Left)
            {
                ln = edge1.Right.GlobalPlane.Normal;
                rn = edge2.Right.GlobalPlane.Normal;
            }
            else if (edge1.Right == edge2.Right)
            {
                ln = edge1.Left.GlobalPlane.Normal;
                rn = edge2.Left.GlobalPlane.Normal;
            }
            else if (edge1.Left == edge2.Right)
            {
                ln = edge1.Right.GlobalPlane.Normal;
                rn = edge2.Left.GlobalPlane.Normal;
            }
            else if (edge1.Right == edge2.Left)
            {
                ln = edge1.Left.GlobalPlane.Normal;
                rn = edge2.Right.GlobalPlane.Normal;
            }
            else
                throw new ArgumentException("Edges are not connected!");

            try
            {
                var lns = new Point3D(ln.X, ln.Y, ln.Z);
                var rns = new Point3D(rn.X, rn.Y, rn.Z);
                // A squared distance below 0.001 between the unit normals means the walls are
                // parallel, so the angle is 0.
                if (lns.DistanceSqr(rns) < 0.001)
                    return 0.0;
                // The plane through the origin spanned by both normals becomes the working 2D
                // frame. OrtY is flipped when that plane's normal has negative Z.
                Plane p1 = new Plane(Point3D.Zero, lns, rns);
                if (p1.Normal.Z < 0)
                    p1.OrtY = -p1.OrtY;

                var lp = p1.Project(lns);
                var rp = p1.Project(rns);

                var lv = new Vector2D(lp.X, lp.Y);
                var rv = new Vector2D(rp.X, rp.Y);

                var cp = p1.Project(cc);

                var clp = p1.Project(lc);
                var crp = p1.Project(rc);

                // cl and cr are unit directions from the corner to each far endpoint in plane
                // coordinates. cv is their bisector, and sv is the bisector of the projected
                // normals.
                var cl = clp - cp;
                var cr = crp - cp;

                cl.Normalize();
                cr.Normalize();

                var cv = cl + cr;
                cv.Normalize();

                var sv = lv + rv;
                sv.Normalize();

                // The sign comes from comparing the two bisectors. Opposite directions give a sum
                // whose squared length is near 0, below 0.5, so z is 1. The same direction gives a
                // squared length near 4, so z is -1. The magnitude is the angle between cl and cr.
                double z = (cv + sv).LengthSqr() < (1.0 / 2.0) ? 1 : -1;
                return Math.Abs(cl.GetAngle(cr)) * z;
            }
            catch (Exception)
            {
                // Any failure in the projection or normalization yields 0 rather than propagating.
                return 0.0;
            }
        }

        /// <summary>
        /// A PlaneEdgeProfile's own length takes priority. Next comes Length when positive. The
        /// last fallback is the distance between the corner locations projected onto Left, which
        /// needs Left to be set.
        /// </summary>
        public double GetFullLength()
        {
            if (Profile != null)
            {
                var edgeProfile = Profile as PlaneEdgeProfile;
                if (edgeProfile != null)
                    return edgeProfile.GetEdgeLength();
            }
            
            if (Length > 0)
            {
                return Length;
            }

            var s1 = Left.Project(Start.Location);
            var s2 = Left.Project(End.Location);
            return s1.Distance(s2);
        }
        #endregion

        #region Events

        protected override void OnAdd()
        {
            // Each corner records this edge. A corner whose edge count has just become 1 is new to
            // the room, so it is added to EdgeManager.Corners. Room must resolve here, since its
            // EdgeManager is read.
            base.OnAdd();
            Start.Edges.Add(this);
            End.Edges.Add(this);

            var em = Room.EdgeManager;
            if (Start.Edges.Count == 1)
                em.Corners.Add(Start);
            if (End.Edges.Count == 1)
                em.Corners.Add(End);
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            // Skipped when Disconnect has already cleared the corners. Otherwise a corner is
            // dropped from the manager once no edges reference it.
            if (Start != null && End != null)
            {
                Start.Edges.Remove(this);
                End.Edges.Remove(this);

                var em = Room.EdgeManager;
                if (Start.Edges.Count == 0 && em.Corners.Contains(Start))
                    em.Corners.Remove(Start);
                if (End.Edges.Count == 0 && em.Corners.Contains(End))
                    em.Corners.Remove(End);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// When both corners carry only Surface1, the edge lies on that single surface, which
        /// becomes left, right, start and end surface. Otherwise each call to GetCommonSurface
        /// removes the match from both lists, so the second call finds the next shared surface.
        /// What remains first in each list becomes the start and end surface. Example: start
        /// {A,B,C} and end {A,B,D} give Left A, Right B, start surface C and end surface D.
        /// </summary>
        private void InitSurfaces()
        {
            if (Start.Surface1 != null && Start.Surface2 == null && End.Surface1 != null && End.Surface2 == null)
            {
                m_left = Start.Surface1;
                m_right = Start.Surface1;
                m_startSurface = Start.Surface1;
                m_endSurface = Start.Surface1;
                return;
            }

            var discol1 = new ArrayList(3) {Start.Surface1, Start.Surface2, Start.Surface3};
            var discol2 = new ArrayList(3) {End.Surface1, End.Surface2, End.Surface3};
            m_left = GetCommonSurface(discol1, discol2);
            m_right = GetCommonSurface(discol1, discol2);
            m_startSurface = (PlaneSurface) discol1[0];
            m_endSurface = (PlaneSurface) discol2[0];
        }

        /// <summary>
        /// Looks first for the same instance in both lists. Failing that, it takes the first
        /// non-null pair with equal Normal, OrtX and OrtY and returns the one from col1. Matched
        /// entries are removed from both lists, and null is returned when nothing matches.
        /// </summary>
        private static PlaneSurface GetCommonSurface(ArrayList col1, ArrayList col2)
        {
            var common = col1.Cast<PlaneSurface>().FirstOrDefault(col2.Contains);
            if (common != null)
            {
                col1.Remove(common);
                col2.Remove(common);
            }

            if (common == null)
            {
                foreach (PlaneSurface s1 in col1)
                {
                    foreach (PlaneSurface s2 in col2)
                    {
                        if (s1 != null && s2 != null && s1.Plane.Normal == s2.Plane.Normal
                            && s1.Plane.OrtX == s2.Plane.OrtX
                            && s1.Plane.OrtY == s2.Plane.OrtY)
                            {
                                common = s1;
                                col1.Remove(s1);
                                col2.Remove(s2);
                                return common;
                            }
                    }
                }
            }
            return common;
        }
        #endregion

		/// <summary>
		/// Taken from the Left surface only.
		/// </summary>
		public double AutoLeftDepth
		{
			get
			{
				return Left.FillRegionTilesThickness;
			}
		}

		/// <summary>
		/// Null while the edge is not in a room.
		/// </summary>
		public Document.Document Document
		{
			get
			{
				if ( Room != null )
					return Room.Document;
				return null;
			}
		}

		/// <summary>
		/// When the edge lies on one surface, both entries are the same object.
		/// </summary>
		public System.Collections.Generic.List<Surface> GetAssociatedSurfaces()
		{
			return new System.Collections.Generic.List<Surface>
			{
				Left,
				Right
			};
		}

		/// <summary>
		/// Releases the overlap and clears the corners and surfaces but keeps the profile and
		/// overlap attached. Afterwards Update returns early and OnRemove skips corner cleanup
		/// until Restore is called.
		/// </summary>
		public void Disconnect()
		{
			if ( Overlap != null )
			{
				Overlap.Release();
			}
			m_start = null;
			m_end = null;
			m_left = null;
			m_right = null;
			m_startSurface = null;
			m_endSurface = null;
		}

		/// <summary>
		/// Rebinds the corners and recomputes the surfaces. An overlap whose edge still lacks a
		/// surface is detached through the setter, and any remaining overlap is updated.
		/// </summary>
		public void Restore( CornerEdge start , CornerEdge end )
		{
			m_start = start;
			m_end = end;
			InitSurfaces();
			if ( ( Overlap?.Edge?.Left == null ) || ( Overlap?.Edge?.Right == null ) )
			{
				Overlap = null;
			}
			Overlap?.Update();
		}

		#region Serialization

		/// <summary>
		/// Reads the same keys GetObjectData writes. HasCustomLength is not stored and is set in
		/// OnDeserializedMethod instead.
		/// </summary>
		protected Edge( SerializationInfo info , StreamingContext context )
			: base( info , context )
		{
			m_profile = (BaseEdgeProfile)info.GetValue( "m_profile" , typeof( BaseEdgeProfile ) );
			m_overlap = (BaseEdgeOverlap)info.GetValue( "m_overlap" , typeof( BaseEdgeOverlap ) );
			m_type = (EdgeType)info.GetValue( "m_type" , typeof( EdgeType ) );
			m_end = (CornerEdge)info.GetValue( "m_end" , typeof( CornerEdge ) );
			m_endSurface = (PlaneSurface)info.GetValue( "m_endSurface" , typeof( PlaneSurface ) );
			m_left = (PlaneSurface)info.GetValue( "m_left" , typeof( PlaneSurface ) );
			m_length = info.GetDouble( "m_length" );
			m_right = (PlaneSurface)info.GetValue( "m_right" , typeof( PlaneSurface ) );
			m_start = (CornerEdge)info.GetValue( "m_start" , typeof( CornerEdge ) );
			m_startDistance = info.GetDouble( "m_startDistance" );
			m_startSurface = (PlaneSurface)info.GetValue( "m_startSurface" , typeof( PlaneSurface ) );
		}

		[OnDeserialized]
		private void OnDeserializedMethod( StreamingContext context )
		{
			// The length is assumed custom unless both corners have valid locations and a
			// Surface1. In that case the stored length is capped at the corner distance and the
			// flag is recomputed with the 3-unit tolerance. Example: a stored 320 with corners 300
			// apart becomes 300, and the flag turns false.
			HasCustomLength = true;

			if ( m_start != null && m_end != null && Start.Surface1 != null && End.Surface1 != null && m_start.IsLocationValid() && m_end.IsLocationValid() )
			{
				if ( (Start.Surface1 == null) || (End.Surface1 == null) )
				{
					return;
				}
				double maxlength = Start.Location.Distance( End.Location );

				if ( m_length > maxlength )
				{
					m_length = maxlength;
				}

				//Bug in save default params if we have edges longer than surface
				HasCustomLength = Math.Abs( m_length - maxlength ) > 3;
			}
		}

		/// <summary>
		/// The keys here must match those read by the deserialization constructor.
		/// </summary>
		public override void GetObjectData( SerializationInfo info , StreamingContext context )
		{
			base.GetObjectData( info , context );
			info.AddValue( "m_profile" , m_profile );
			info.AddValue( "m_overlap" , m_overlap );
			info.AddValue( "m_type" , m_type );
			info.AddValue( "m_end" , m_end );
			info.AddValue( "m_endSurface" , m_endSurface );
			info.AddValue( "m_left" , m_left );
			info.AddValue( "m_length" , m_length );
			info.AddValue( "m_right" , m_right );
			info.AddValue( "m_start" , m_start );
			info.AddValue( "m_startDistance" , m_startDistance );
			info.AddValue( "m_startSurface" , m_startSurface );
		}

		#endregion

		#region Deep Cloning

		/// <summary>
		/// References are mapped through CopyIfNotNull with the shared mapDict. Length,
		/// StartDistance, Type and HasCustomLength are copied by value.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper( System.Collections.Generic.IDictionary<DeepCloneable , DeepCloneable> mapDict )
		{
			return new Edge( this , mapDict );
		}

		private Edge( Edge s , System.Collections.Generic.IDictionary<DeepCloneable , DeepCloneable> mapDict )
		  : base( s , mapDict )
		{
			m_profile = CopyIfNotNull( s.m_profile , mapDict );
			m_overlap = CopyIfNotNull( s.m_overlap , mapDict );
			m_type = s.m_type;
			m_end = CopyIfNotNull( s.m_end , mapDict );
			m_endSurface = CopyIfNotNull( s.m_endSurface , mapDict );
			m_left = CopyIfNotNull( s.m_left , mapDict );
			m_length = s.m_length;
			HasCustomLength = s.HasCustomLength;
			m_right = CopyIfNotNull( s.m_right , mapDict );
			m_start = CopyIfNotNull( s.m_start , mapDict );
			m_startDistance = s.m_startDistance;
			m_startSurface = CopyIfNotNull( s.m_startSurface , mapDict );
		}

		#endregion

		/// <summary>
		/// Edge string representation
		/// </summary>
		public override string ToString()
		{
			// Format indices place Type first, then surfaces and corners.
			return string.Format( "Edge, Type: {4}, LeftSurface: {0}, RightSurface:{1}, StartCorner: {2}, EndCorner: {3}" ,
				  Left , Right , Start , End , Type );
		}

		/// <summary>
		/// Built by the private parameterless constructor, so it has no corners, surfaces, profile
		/// or overlap, and its Type is Outer.
		/// </summary>
		public static readonly Edge Empty = new Edge();
		private BaseEdgeProfile m_profile;
		private BaseEdgeOverlap m_overlap;
		private EdgeType m_type = EdgeType.Outer;
		private CornerEdge m_start;
		private double m_startDistance;
		private double m_length;
		private CornerEdge m_end;
		private PlaneSurface m_left;
		private PlaneSurface m_right;
		private PlaneSurface m_startSurface;
		private PlaneSurface m_endSurface;
	}
}
