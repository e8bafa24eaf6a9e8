using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect
{
	/// <summary>
	/// Description of the user room floor surface.
	/// </summary>
	[Serializable]
	public class RoomFloor
		: PlaneConstruction, IAperturable
	{
		/// <summary>
		/// Like the ceiling: the aperture goes from the top face to the bottom face.
		/// </summary>
		public void GetApertureFaces(out ConstructionFace frontFace, out ConstructionFace backFace)
		{
			frontFace = TopFace;
			backFace = BottomFace;
		}

		internal RoomFloor(Room room)
		{
			this.SetParent(room);
			this.Surface.Type = SurfaceType.Floor;
		}

		public override void UpdateCapSurfaces(bool reshape)
		{
			// The plane is cloned from the level's floor, so later changes to this surface's plane
			// do not move the level floor.
			Surface.Plane = Room.Level.Floor.PlaneSurface.Plane.Clone();
			TopFace.Surface.MainRegion.FullArea = this.Room.GetShape();
		}

		#region Properties

		public PlaneSurface Surface
		{
			get { return (PlaneSurface)TopFace.Surface; }
		}

		public Area Area
		{
			get { return this.Surface.MainRegion.Area; }
		}

		public Rectangle2D GetInnerBounds()
		{
			// Falls back to the main region's area when no full area has been set; with neither,
			// the bounds are empty.
			var area = this.Surface.MainRegion.FullArea ?? this.Surface.MainRegion.Area;

			if (area != null)
			{
				return area.GetBounds();
			}
			return Rectangle2D.Empty;
		}

		#endregion

		public override void Update()
		{
			base.Update();

			Regions.Region region = this.Surface.MainRegion.FillRegion;

			// Only tiled fill regions are re-laid, and only once the full area is known; the tiles
			// are cut from the full area copied in just before.
			if ((region is FloorTileBoardRegion) && this.Surface.MainRegion.FullArea != null)
			{
				region.FullArea = this.Surface.MainRegion.FullArea;
				((FloorTileBoardRegion)region).DoTileRegion(false);
			}

			
			// Refreshes the bounds after the fill region may have changed.
			InvalidateBoundingBox();
		}

		#region IAperturable Member

		public Level Level
		{
			get { return this.Room?.Level; }
		}

		public bool EnabledVerticalAperture
		{
			get { return false; }
		}

		/// <summary>
		/// Only the top face has an opposite; any other index, or a missing bottom face, gives -1.
		/// </summary>
		public int GetOppositeFace(int faceIndex)
		{
			if (faceIndex == TopFace.Index)
			{
				if (this.BottomFace != null)
					return this.AllFaces.IndexOf(this.BottomFace);
			}
			return -1;
		}

		/// <summary>
		/// Depth of the hole an aperture cuts into this floor. For a room object hole it is how far
		/// the object's connector sits below zero in Z, so a connector at Z = -150 gives 150 and
		/// one at or above zero gives 0; any other aperture type gets a fixed 200.
		/// </summary>
		public double GetApertureThickness(Aperture aperture)
		{
			if (aperture.Type == ApertureTypes.RoomObjectHole)
			{
				return Math.Max(0, -((RoomObjectHole)aperture).RoomObject.GlobalConnector.Location.Z);
			}
			else
				return 200;
		}

		public bool IsEnabledVerticalAperture(OpeningType openingType)
		{
			return false;
		}

		#endregion

		#region Serialization

		/// <summary>
		/// initializes a new instance of the <see cref="RoomFloor"/> with serialized data.
		/// </summary>
		protected RoomFloor(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="context">The destination <see cref="StreamingContext"/> for this serialization <see cref="SerializationFormatter">formatter</see>.</param>
		/// <param name="info">The target <see cref="SerializationInfo"/> to populate with data.</param>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		#endregion

		protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new RoomFloor(this, mapDict);
		}

		private RoomFloor(RoomFloor s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
		}
	}
}
