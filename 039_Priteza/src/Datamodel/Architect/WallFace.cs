/*
 * One side of a wall, kept as a typed ConstructionFace linked through ConnectedTo to a face on an
 * adjoining wall. The navigation properties hop from this face to its previous or next face, then
 * across that face's link to the neighbour beyond it, which walks around a room across wall
 * junctions. The closing-face properties keep crossing to the opposite side of the wall until they
 * reach a side that belongs to no room. Setting or resetting a room keeps room.WallFaces in step,
 * and the link is serialized and deep cloned with the face.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;


namespace Priteza.Datamodel.Architect
{
	/// <summary>
	/// Сторона стены.
	/// </summary>
	[Serializable()]
	public class WallFace : ConstructionFace
	{
		#region Public Constructors

		public WallFace( Point2D p1, Point2D p2, ConstructionFaceType type ) : base(new Line2D(p1, p2), new PlaneSurface(SurfaceType.Wall))
		{
			Type = type;
		}

		public WallFace( CurvedSurface surface, ConstructionFaceType type ) : base(surface)
		{
			Type = type;
		}

		/// <summary>
		/// Creates a zero-length planar face at the origin, to be given real points later.
		/// </summary>
		public WallFace( ConstructionFaceType type ) : this(Point2D.Zero, Point2D.Zero, type)
		{
		}

		#endregion //Public Constructors

		#region Public Properties

		public WallFace ConnectedTo
		{
			get
			{
				return m_connectedTo;
			}
			set
			{
				m_connectedTo = value;
			}
		}

		public StreightLine2D Line
		{
			get 
			{
				// Builds a new line from the current end points on every call.
				return new StreightLine2D(StartPoint, EndPoint);
			}
		}

		public Wall Wall
		{
			get
			{
				return this.Parent as Wall;
			}
		}

		/// <summary>
		/// Предыдущая грань из пред полигона
		/// </summary>
		public WallFace PrevWallFaceOnPrevWall
		{
			get
			{
				// Requires PrevFace to be a WallFace. Returns null when the previous face has no
				// link; this is the same walk as PrevInRoom.
				WallFace connectedFace = ( (WallFace)this.PrevFace ).ConnectedTo;
				if(connectedFace == null)
					return null;
				return (WallFace)connectedFace.PrevFace;
			}
		}

		/// <summary>
		/// Следующая грань из след полигона
		/// </summary>
		public WallFace NextWallFaceOnNextWall
		{
			get
			{
				WallFace connectedFace = ( (WallFace)this.NextFace ).ConnectedTo;
				if(connectedFace == null)
					return null;
				return (WallFace)connectedFace.NextFace;
			}
		}

		/// <summary>
		/// Another side of the wall
		/// </summary>
		public WallFace Opposite
		{ 
			get 
			{
				// Any face that is not the front face, including one not on this wall, gets the
				// front face.
				return ( Wall.FrontFace == this ) ? Wall.BackFace : Wall.FrontFace;
			}
		}

		/// <summary>
		/// Следующая сторона в полигоне.
		/// </summary>
		public WallFace NextInRoom
		{
			get
			{
				// Requires NextFace to be a WallFace. Returns null when the next face has no link.
				WallFace connectedFace = ((WallFace)this.NextFace).ConnectedTo;
				if(connectedFace == null)
					return null;
				return (WallFace)connectedFace.NextFace;
			}
		}

		/// <summary>
		/// Предыдущая сторона в полигоне.
		/// </summary>
		public WallFace PrevInRoom
		{
			get
			{
				WallFace connectedFace = ((WallFace)this.PrevFace).ConnectedTo;
				if(connectedFace == null)
					return null;
				return (WallFace)connectedFace.PrevFace;
			}
		}

		/// <summary>
		/// Следующая сторона в полигоне, замыкающая стену, из сторон которой она состоит.
		/// </summary>
		public WallFace NextClosingWallFace
		{
			get
			{
				// Walks forward around rooms. Each time the wall side reached has a room on its
				// far side, it continues from that room, and it stops at the first opposite side
				// with no room.
				WallFace nextFace = NextInRoom;
				if(nextFace == null)
					return null;
				WallFace opposite = nextFace.Opposite;
				// Caps the walk at 1024 steps. When the cap is hit, the last opposite face is
				// returned even though it has a room.
				int i = 1024;
				while(opposite.Room != null)
				{
					nextFace = opposite.NextInRoom;
					if(nextFace == null)
						return null;
					opposite = nextFace.Opposite;
					if(--i == 0)
						break;
				}
				return opposite;
			}
		}

		/// <summary>
		/// Предыдущая сторона в полигоне, замыкающая стену, из сторон которой она состоит. 
		/// </summary>
		public WallFace PrevClosingWallFace
		{
			get
			{
				// Mirror of NextClosingWallFace, walking backward through PrevInRoom.
				WallFace prevFace = PrevInRoom;
				if(prevFace == null)
					return null;
				WallFace opposite = prevFace.Opposite;
				int i = 1024;
				while(opposite.Room != null)
				{
					prevFace = opposite.PrevInRoom;
					if(prevFace == null)
						return null;
					opposite = prevFace.Opposite;
					if(--i == 0)
						break;
				}
				return opposite;
			}
		}

		public LightPlane LightPlane
		{
			get
			{
				// Faces shorter than 0.00001 return null, since their normal has no usable
				// direction.
				if(Length < 0.00001)
					return null;
				// The plane sits at ground level z = 0, through the start point, with the face
				// normal lifted into 3D.
				return new LightPlane(new Point3D(StartPoint, 0), new Vector3D(Normal, 0));
			}
		}
		

		#endregion //Public Properties

		#region Change Room

		protected override void OnSetRoom( Room room )
		{
			base.OnSetRoom(room);
			// The Contains check keeps a repeated set from adding the face twice.
			if(!room.WallFaces.Contains(this))
				room.WallFaces.Add(this);
		}

		protected override void OnResetRoom( Room room )
		{
			base.OnResetRoom (room);
			// Removes the face only if the room still lists it.
			if(room.WallFaces.Contains(this))
				room.WallFaces.Remove(this);
	
		}

		#endregion Change Room

		#region Serialization

		#region BinarySerialization

		protected WallFace( SerializationInfo info, StreamingContext context ) : base(info, context)
		{
			// The link is restored under the same key that GetObjectData writes.
			m_connectedTo = (WallFace)info.GetValue("m_connectedTo", typeof(WallFace));
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData(info, context);
			info.AddValue("m_connectedTo", m_connectedTo);
		}

		#endregion

		#region DeepClone

		protected override DeepCloneable DeepCloneHelper( IDictionary<DeepCloneable, DeepCloneable> mapDict )
		{
			return new WallFace(this, mapDict);
		}

		protected WallFace( WallFace srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict ) : base(srcObj, mapDict)
		{
			// Clones the linked face through the same clone map as the rest of the object graph,
			// and null stays null.
			m_connectedTo = (srcObj.m_connectedTo != null) ? (WallFace)srcObj.m_connectedTo.DeepClone(mapDict) : null;
		}

		#endregion //DeepClone

		#endregion //Serialization

		#region Private fields 

		private WallFace m_connectedTo = null;
		#endregion 
	}
}
