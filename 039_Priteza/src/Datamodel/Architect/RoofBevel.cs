/*
 * Models the slanted cut at the top of a wall that sits under a roof slope, set by a mounting
 * height below the level's height and a tilt angle. Once the bevel is available and exactly one
 * side of the wall faces a room, Update rebuilds the tilted top and bottom cap faces, the four
 * vertical side faces and the cached ground projections. Each cap is clipped by light planes from
 * the wall's own face, neighbouring walls' faces or bevel planes, and a horizontal cut at the
 * level. The side faces fill the gap against a collinear neighbour wall whose bevel is smaller or
 * missing. Roof dormers are owned here and are serialized and deep-cloned with the bevel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;


using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect.Apertures;
using System;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Architect
{
	/// <summary>
	/// Summary description for RoofBevel.
	/// </summary>
	[Serializable]
	public class RoofBevel : Construction, IAperturable
	{
		public enum Directions
		{
			Undefined = 0,
			FrontFace = 1,
			BackFace  = 2
		}

		/// <summary>
		/// Owning wall; Level, the room faces and the neighbour bevels are all reached through it.
		/// </summary>
		Wall m_wall;

		/// <summary>
		/// Vertical drop from the level height to the bevel's low edge; MountingHeight is derived
		/// from it, e.g. level height 2800 and 1000 here give a mounting height of 1800.
		/// </summary>
		double m_distanceFromWallTop;
		/// <summary>
		/// Tilt in radians, kept in [0, PI/2) by the Angle setter so that Tan stays finite.
		/// </summary>
		private double m_angle;
		private bool m_isAvailable;

		/// <summary>
		/// таинственная высота, задающая направление края выреза
		/// </summary>
		public const double PROJECTION_LINE_HEIGHT = 2000;

		/// <summary>
		/// The two ground-shape caches are rebuilt lazily by GetShapeOnGround and
		/// ShapeOnGroundLarge and refreshed by Update; the dormer collection is written and read
		/// explicitly by GetObjectData and the serialization constructor.
		/// </summary>
		[NonSerialized]
		private Area m_shapeOnGround;
		[NonSerialized]
		private Area m_shapeOnGroundLarge;
		[NonSerialized]
		private RoofDormerCollection m_roofDormers;

		/// <summary>
		/// Both caps get the RoofBevel surface type, and the four side faces are created empty so
		/// that the fixed indices used by LeftSide through OutsideRightSide exist from the start.
		/// </summary>
		internal RoofBevel(Wall wall) : base(true, true, 
		                		             true)
		{
			m_wall = wall;
			m_roofDormers = new RoofDormerCollection(this);
			
			BottomFace.Surface.Type = SurfaceType.RoofBevel;
			
			TopFace.Surface.Type = SurfaceType.RoofBevel;
			
			AddAdvancedSides();
		}
		
		

		public Wall Wall
		{
			get { return m_wall; }
		}

		public Level Level
		{
			get { return Wall.Level; }
		}
		
		
		/// <summary>
		/// расстояние от низкой точки до пола
		/// </summary>
		public override double MountingHeight 
		{ 
			// Clamped at 0: with level height 2800 and a stored distance of 3000 the raw value is
			// -200 and 0 is returned.
			get
			{
				double wallTopDist = Wall.Level.Height - m_distanceFromWallTop;
				return ( (wallTopDist < 0) ? 0 : wallTopDist ); 
			}
			// Accepts only 0..Level.Height and stores the complement, so the distance is
			// recomputed against the current level height on every read.
			set
			{
				if (value < 0)
					throw new ArgumentException($"{nameof(MountingHeight)} must be >= 0", nameof(MountingHeight));
				if (value > Wall.Level.Height)
					throw new ArgumentException($"{nameof(MountingHeight)} must be <= Wall.Height", nameof(MountingHeight));

				m_distanceFromWallTop = Wall.Level.Height - value;
			}
		}

		/// <summary>
		/// расстояние от высокой точки до середину стены
		/// </summary>
		public double DistanceFromWallTop
		{
			// Read-only here; it changes only through the MountingHeight setter, deserialization
			// or cloning.
			get { return m_distanceFromWallTop; }
		}

		/// <summary>
		/// угол в горизонтальной плоскости
		/// </summary>
		public override double Angle
		{
			get { return m_angle; }
			// Upper bound is exclusive because Depth, Depth2 and the side outlines multiply by
			// Tan(Angle).
			set
			{				
				if (value < 0)
					throw new ArgumentException($"{nameof(Angle)} must be >= 0", nameof(Angle));
				if (value >= Math.PI / 2)
					throw new ArgumentException($"{nameof(Angle)} must be < PI/2", nameof(Angle));

				m_angle = value;
			}
		}


		/// <summary>
		/// Resolves only when exactly one wall side has a room and returns that side; with rooms on
		/// both sides or on neither it is null, as are RoomFace and BackWallFace.
		/// </summary>
		public WallFace FrontWallFace
		{
			get
			{
				if (Wall.FrontFace.Room != null && Wall.BackFace.Room == null)
					return Wall.FrontFace;
				if (Wall.FrontFace.Room == null && Wall.BackFace.Room != null)
					return Wall.BackFace;

				return null;
			}
		}

		/// <summary>
		/// Same test and result as FrontWallFace.
		/// </summary>
		public WallFace RoomFace
		{
			get
			{
				if (Wall.FrontFace.Room != null && Wall.BackFace.Room == null)
					return Wall.FrontFace;
				if (Wall.FrontFace.Room == null && Wall.BackFace.Room != null)
					return Wall.BackFace;

				return null;
			}
		}

		/// <summary>
		/// The side without a room, the counterpart of FrontWallFace.
		/// </summary>
		public WallFace BackWallFace
		{
			get
			{
				if (Wall.FrontFace.Room != null && Wall.BackFace.Room == null)
					return Wall.BackFace;
				if (Wall.FrontFace.Room == null && Wall.BackFace.Room != null)
					return Wall.FrontFace;

				return null;
			}
		}

		/// <summary>
		/// Gate for Depth, Depth2 and both surface updates: the bevel must be switched on, exactly
		/// one side must face a room, and both the drop and the angle must be positive.
		/// </summary>
		internal bool IsInnerAvailable
		{
			get
			{
				return IsAvailable
					&& FrontWallFace != null
					&& m_distanceFromWallTop > 0
					&& Angle > 0;
			}
		}

		public bool IsAvailable
		{
			get { return m_isAvailable; }
			// Acts only on a real change. Turning it on needs a non-null RoomFace, since its room
			// is assigned to the bottom and inside side faces; turning it off detaches them, frees
			// memory and empties all four side outlines.
			set
			{
				if (m_isAvailable != value)
				{
					m_isAvailable = value;

					if (value)
					{
						var commonRoom = RoomFace.Room;
						
						BottomFace.SetRoom(commonRoom);
						LeftSide.SetRoom(commonRoom);
						RightSide.SetRoom(commonRoom);
					}
					else
					{
                        BottomFace.ResetRoom();
						LeftSide.ResetRoom();
						RightSide.ResetRoom();

						FreeExtraMemory();
                        ClearAdvancedSidesData();

					}
				}
			}
		}

		/// <summary>
		/// Horizontal reach of the bevel at the wall top, e.g. a drop of 1000 at PI/4 gives 1000.
		/// The setter derives the angle from the stored drop, so a negative depth gives a negative
		/// angle and the Angle setter throws.
		/// </summary>
		public double Depth
		{
			get
			{
				if (!IsInnerAvailable)
					return 0;

				return m_distanceFromWallTop * System.Math.Tan(Angle);
			}
			set
			{
				Angle = System.Math.Atan(value / m_distanceFromWallTop);
			}
		}

		/// <summary>
		/// Like Depth, but measured at PROJECTION_LINE_HEIGHT above the floor: mounting height 1500
		/// at PI/4 gives h = 500 and a depth of 500. At a mounting height of 2000 or more the
		/// getter returns 0 and the setter does nothing.
		/// </summary>
		public double Depth2
		{
			get
			{
				if (!IsInnerAvailable)
					return 0;

				double h = PROJECTION_LINE_HEIGHT - MountingHeight;
				if (h <= 0)
					return 0;

				return h * System.Math.Tan(Angle);
			}
			set
			{
				double h = PROJECTION_LINE_HEIGHT - MountingHeight;
				if (h <= 0)
					return;

				Angle = System.Math.Atan(value / h);
			}
		}

		/// <summary>
		/// Left empty: the side faces of this construction are the four advanced faces built by
		/// AddAdvancedSides.
		/// </summary>
		protected override void AddSideSurfaces()
		{
		}

		/// <summary>
		/// The reshape flag is not used; when the bevel is not inner-available the side faces keep
		/// their previous data.
		/// </summary>
		public override void UpdateSideSurfaces(bool reshape)
		{
			if (!IsInnerAvailable)
				return;

			UpdateLeftSides();
			UpdateRightSides();
		}

        /// <summary>
        /// Creates vertical faces in a fixed order (0 inside-left, 1 outside-left, 2 inside-right,
        /// 3 outside-right), which the side accessors index directly. It runs from the constructor
        /// and, when the stream held none, after deserialization.
        /// </summary>
        private void AddAdvancedSides()
		{
			for (int i = 0; i < 4; i++)
			{
				var face = new ConstructionFace(new PlaneSurface(SurfaceType.RoofSideVertical));
				face.Surface.MainRegion.FullArea = new Area();
				
				SetDefaultMaterialForface(face);

				AdvancedFaces.Add(face);
			}
			AdvancedFaces[0].Type = ConstructionFaceType.LeftSide;
			AdvancedFaces[1].Type = ConstructionFaceType.LeftSide;
			AdvancedFaces[2].Type = ConstructionFaceType.RightSide;
			AdvancedFaces[3].Type = ConstructionFaceType.RightSide;
		}

		private ConstructionFace LeftSide
		{
			get { return AdvancedFaces[0]; }
		}

		private ConstructionFace OutsideLeftSide
		{
			get { return AdvancedFaces[1]; }
		}

		private ConstructionFace RightSide
		{
			get { return AdvancedFaces[2]; }
		}

		private ConstructionFace OutsideRightSide
		{
			get { return AdvancedFaces[3]; }
		}

		private bool EnabledLeftSide
		{
			get { return EnabledSideFace(LeftNeighborWallFace); }
		}

		private bool EnabledRightSide
		{
			get { return EnabledSideFace(RightNeighborWallFace); }
		}

		/// <summary>
		/// Left means the next face around the room and right the previous one; both need a
		/// non-null RoomFace.
		/// </summary>
		private WallFace LeftNeighborWallFace 
		{
			get 
			{ return RoomFace.NextInRoom; }
		}

		private WallFace RightNeighborWallFace
		{
			get
			{ return RoomFace.PrevInRoom; }
		}

		/// <summary>
		/// A side face is needed only when the neighbour wall is collinear (global angles within
		/// 1e-6) and either has no active bevel or is outreached by this one in height or depth.
		/// For example, a neighbour with height 1000 and depth 500 covers this bevel at height 800
		/// and depth 400, giving false; at height 1200 it returns true.
		/// </summary>
		private bool EnabledSideFace(WallFace neighbourFace)
		{
			if (neighbourFace == null)
				return false;

			// if not collinear
			if (Math.Abs(neighbourFace.Wall.GlobalAngle - Wall.GlobalAngle) > 1e-6)
				return false;

			var neighbourBevel = neighbourFace.Wall.RoofBevel;

			// if neighbourBevel not available
			if (!neighbourBevel.IsAvailable)
				return true;

			var mh1 = Level.Height - neighbourBevel.MountingHeight;
			var d1 = mh1 * Math.Tan(neighbourBevel.Angle);

			var mh2 = Level.Height - this.MountingHeight;
			var d2 = mh2 * Math.Tan(this.Angle);

			if ((mh1 >= mh2) && (d1 >= d2))
				return false;

			return true;
		}

		/// <summary>
		/// The inside plane starts at the room face's start point and the outside plane at the
		/// opposite face's end point, with opposite normals, so together they close both wall
		/// surfaces at the left end.
		/// </summary>
		private void UpdateLeftSides()
		{
			if (EnabledLeftSide)
			{
				WallFace roomWallFace = RoomFace;

				UpdateSide(LeftSide, new StreightLine2D(roomWallFace.StartPoint, -roomWallFace.Normal));
				UpdateSide(OutsideLeftSide, new StreightLine2D(roomWallFace.Opposite.EndPoint, roomWallFace.Normal));
				UpdateSidesArea(LeftNeighborWallFace.Wall.RoofBevel, LeftSide, OutsideLeftSide);
			}
			else
			{
				ClearSideData(LeftSide);
				ClearSideData(OutsideLeftSide);
			}
		}

		/// <summary>
		/// Mirror of UpdateLeftSides for the right end, using the room face's end point and the
		/// opposite face's start point.
		/// </summary>
		private void UpdateRightSides()
		{
			if (EnabledRightSide)
			{
				WallFace roomWallFace = RoomFace;

				UpdateSide(RightSide, new StreightLine2D(roomWallFace.EndPoint, roomWallFace.Normal));
				UpdateSide(OutsideRightSide, new StreightLine2D(roomWallFace.Opposite.StartPoint, -roomWallFace.Normal));
				UpdateSidesArea(RightNeighborWallFace.Wall.RoofBevel, RightSide, OutsideRightSide);
			}
			else
			{
				ClearSideData(RightSide);
				ClearSideData(OutsideRightSide);
			}
		}

        /// <summary>
        /// Очищает выбранные плоскости для аддвансед-объединения
        /// </summary>
        private void ClearAdvancedSidesData()
		{
			foreach (var side in AdvancedFaces)
				ClearSideData(side);
		}

		/// <summary>
		/// Already-empty faces are skipped, so repeated clears do no extra work.
		/// </summary>
		private void ClearSideData(ConstructionFace side)
		{
			if (side.Surface.MainRegion.FullArea.IsEmpty())
				return;

			side.FreeExtraMemory();
			side.Surface.MainRegion.FullArea = new Area();
		}

		/// <summary>
		/// Builds a vertical plane through the line's first point at MountingHeight, spanned by the
		/// line direction and the Z axis, and records the 2D line as the face shape.
		/// </summary>
		private void UpdateSide(ConstructionFace face, StreightLine2D shape)
		{
		    ((PlaneSurface) face.Surface).Plane = new Plane(new Point3D(shape.P1, MountingHeight),
		        new Vector3D(shape.Vector, 0), Vector3D.OrtZ, true);
            face.Shape = new Line2D(shape.P1, shape.P2);
		}

		private void UpdateSidesArea(RoofBevel rBevel, ConstructionFace insideFace, ConstructionFace outsideFace)
		{
			// The sign of the wall direction against the inside face normal chooses which way the
			// outline extends along the plane's x axis.
			var sign = Math.Sign(RoomFace.GlobalDirection * insideFace.Normal);

			// A neighbour with no active bevel counts as zero height and depth, which makes
			// GetAreaVertices return the full triangle of this bevel.
			var h1 = rBevel.IsAvailable ? Level.Height - rBevel.MountingHeight : 0;
			var w1 = rBevel.IsAvailable ? h1 * Math.Tan(rBevel.Angle) : 0;

			List<Point2D> coordinates = GetAreaVertices(w1, h1, sign);
			Point2D vertex5 = coordinates[1];

			// A NaN second vertex means the neighbour's bevel covers this one entirely, so neither
			// side face keeps an outline.
			if (vertex5.IsNaN())
			{
				ClearSideData(insideFace);
				ClearSideData(outsideFace);
                return;
			}

			var shape = new GeneralPath();		
			shape.MoveTo(coordinates[0]);

			// For a negative sign the vertices are visited in reverse (0, 5, 2, 1), so the path
			// has the same winding as the positive case (0, 1, 2, 5); vertex 5 is used only when
			// it is defined.
			if (sign < 0)
			{
				vertex5 = coordinates[3];
				if (!vertex5.IsNaN())
					shape.LineTo(coordinates[3]);
			}
				
			shape.LineTo(sign > 0 ? coordinates[1] : coordinates[2]);
			shape.LineTo(sign > 0 ? coordinates[2] : coordinates[1]);

			if (sign > 0)
			{
                vertex5 = coordinates[3];
				if (!vertex5.IsNaN())
                    shape.LineTo(coordinates[3]);
			}

			shape.ClosePath();

			insideFace.Surface.MainRegion.FullArea = new Area(shape);
			// The outside face receives the same outline mirrored in x, matching its
			// opposite-facing plane.
			shape.Transform(AffineTransform.GetScaleInstance(-1, 1));
			outsideFace.Surface.MainRegion.FullArea = new Area(shape);
		}

        #region GetAreaVertices section

        /// <summary>
        /// Works in side-plane coordinates: x is the signed horizontal offset from the wall face
        /// and y the height above MountingHeight. It returns vertices 0, 1, 2 and 5, where NaN
        /// marks a vertex that is absent. Vertex 6 is the top of this bevel's slope. Example with
        /// this bevel at h2=1000, w2=1000 and the neighbour at h1=500, w1=200: the vertices are
        /// (0,0), (0,500), (200,1000) and (1000,1000), the strip between the two slopes.
        /// </summary>
        private List<Point2D> GetAreaVertices(double w1, double h1, int signX)
		{
			var h2 = Level.Height - MountingHeight;
			var w2 = h2 * Math.Tan(Angle);

			var vertex0 = Point2D.Zero;
			var vertex1 = Point2D.NaN;
			var vertex2 = Point2D.NaN;
			var vertex5 = Point2D.NaN;
			var vertex6 = new Point2D(signX * w2, h2);

			// No neighbour bevel: the result is the plain triangle (0,0), (0,h2), (w2,h2).
			if ((w1 > 0) && (h1 > 0))
			{
				vertex1 = new Point2D(0, h2 - h1);
				vertex2 = new Point2D(signX * w1, h2);

				// This bevel is taller. Depths within 0.001 end at vertex 6. A deeper neighbour
				// cuts this slope, e.g. h2=1000, w2=400, h1=500, w1=1000 gives the crossing at
				// (250,625). A shallower neighbour turns the outline into a quadrilateral through
				// vertex 6.
				if (h2 > h1)
				{
					if (Math.Abs(w2 - w1) < 0.001)
						vertex2 = vertex6;
					else if (w2 < w1)
						vertex2 = (new Line2D(vertex0, vertex6)).CalculateCrossPoint(new Line2D(vertex1, vertex2));
					else
						vertex5 = vertex6;
				}
				else
				{
					// The neighbour is at least as tall. It covers everything unless this bevel is
					// deeper, in which case the outline starts where the slopes cross (or at the
					// origin when the heights match) and runs via the neighbour's top to vertex 6.
					if (w2 > w1)
					{
						if (Math.Abs(h2 - h1) > 0.001)
							vertex0 = (new Line2D(vertex0, vertex6)).CalculateCrossPoint(new Line2D(vertex1, vertex2));

						vertex1 = vertex2;
						vertex2 = vertex6;
					}
					else
						vertex1 = Point2D.NaN;
				}
			}
			else
			{
				vertex1 = new Point2D(0, h2);
				vertex2 = vertex6;
			}

			return new List<Point2D>() { vertex0, vertex1, vertex2, vertex5 };
		}

		#endregion

		/// <summary>
		/// The top plane passes through the back face's start point at MountingHeight and is tilted
		/// from vertical by Angle toward the face normal. Light planes are added in this order: the
		/// back face itself, the start-side neighbour, a horizontal cut at level height plus
		/// ceiling thickness, then the end-side neighbour. CalculateArea clips the top surface with
		/// them.
		/// </summary>
		private void UpdateTopFace()
		{
			WallFace face = BackWallFace;

			var cos = Math.Cos(Angle);
			var sin = Math.Sin(Angle);

			TopPlane = new Plane(new Point3D(face.StartPoint, MountingHeight),
								new Vector3D(face.Direction, 0),
								new Vector3D(sin * face.Normal, cos), true);
			
			WallFace closingFace1 = face.Opposite.PrevClosingWallFace;
			WallFace closingFace2 = face.Opposite.NextClosingWallFace;

			LightPlaneCollection lightPlanes = new LightPlaneCollection();

			lightPlanes.Add(face.LightPlane);

			// A neighbour whose wall normal is zero or parallel to this wall is replaced by a
			// vertical end plane at the shared corner. Otherwise the neighbour's face plane is
			// used when its bevel sits higher or is inactive, and its back bevel plane when its
			// bevel is active. A missing face plane stops the update and leaves the previous area.
			if (closingFace1 != null)
			{
				if (closingFace1.Wall.Normal.Equals(Vector2D.Zero, 0.001) ||
					closingFace1.Wall.Normal.Equals(face.Wall.Normal, 0.001))
				{
					lightPlanes.Add(GetDefaultSideLightPlane(face, closingFace1));
				}
				else
				{
					if (closingFace1.Wall.RoofBevel.MountingHeight > MountingHeight ||
						!closingFace1.Wall.RoofBevel.IsInnerAvailable)
					{
						if (closingFace1.LightPlane == null)
							return;
						lightPlanes.Add(closingFace1.LightPlane);
					}

					if (closingFace1.Wall.RoofBevel.IsInnerAvailable)					
						lightPlanes.Add(closingFace1.Wall.RoofBevel.BackBevelPlane);					
				}
			}
            else
			{
				// Without a closing neighbour the previous face's light plane is used, or the one
				// before it when that is null.
				var p = ((WallFace)face.PrevFace).LightPlane;
				if (p == null)
					p = ((WallFace)face.PrevFace.PrevFace).LightPlane;

				lightPlanes.Add(p);				
			}

			var lp = new LightPlane(new Point3D(0, 0, Wall.Level.Height + Wall.Level.Ceil.Width), Vector3D.OrtZ);
			lightPlanes.Add(lp);

			if (closingFace2 != null)
			{
				if ( closingFace2.Wall.Normal.Equals(Vector2D.Zero, 0.001) ||
					 closingFace2.Wall.Normal.Equals(face.Wall.Normal, 0.001)) 
				{
					lightPlanes.Add(GetDefaultSideLightPlane(face, closingFace2));
				}
				else
				{
					if (closingFace2.Wall.RoofBevel.IsInnerAvailable)					
						lightPlanes.Add(closingFace2.Wall.RoofBevel.BackBevelPlane);					

					if (closingFace2.Wall.RoofBevel.MountingHeight > MountingHeight ||
						!closingFace2.Wall.RoofBevel.IsInnerAvailable)
						lightPlanes.Add(closingFace2.LightPlane);
				}	
			}
			else
			{
				var p = ((WallFace)face.NextFace).LightPlane;
				if (p == null)
					p = ((WallFace)face.NextFace.NextFace).LightPlane;

				lightPlanes.Add(p);
			}

			((PlaneSurface)TopFace.Surface).CalculateArea(lightPlanes);		
		}
		
		/// <summary>
		/// Vertical plane at the base face's start point when the start meets either end of the
		/// neighbour (within 0.001), pointing along the face; otherwise at its end point, pointing
		/// back toward the start.
		/// </summary>
		private LightPlane GetDefaultSideLightPlane(WallFace baseFace, WallFace neighborFace)
		{
			Point2D point = ((baseFace.StartPoint.Equals(neighborFace.StartPoint, 0.001) ||
							 (baseFace.StartPoint.Equals(neighborFace.EndPoint, 0.001))))? 
							baseFace.StartPoint : Point2D.NaN;

			Vector3D direction = new Vector3D(baseFace.Direction, 0);

			if (point.IsNaN())
			{
				point = baseFace.EndPoint;
				direction = new Vector3D(-baseFace.Direction, 0);
			}
			
			return new LightPlane(new Point3D(point, 0), direction); 
		}

		/// <summary>
		/// Mirror of UpdateTopFace for the room-side face: the plane tilts the other way,
		/// neighbours are the opposites of this face's closing faces, their front bevel planes are
		/// used, and the horizontal cut sits at the level height without the ceiling.
		/// </summary>
		private void UpdateBottomFace()
		{
			WallFace face = FrontWallFace;

			var cos = Math.Cos(Angle);
			var sin = Math.Sin(Angle);

			BottomPlane = new Plane(new Point3D(face.StartPoint, MountingHeight),
							       new Vector3D(face.Direction, 0),
                                   new Vector3D(-sin * face.Normal, cos), true);

			WallFace closingFace1 = face.PrevClosingWallFace;
			WallFace prevOppositeFace = (closingFace1 == null)? null : closingFace1.Opposite;

			WallFace closingFace2 = face.NextClosingWallFace;
			WallFace nextOppositeFace = (closingFace2 == null)? null : closingFace2.Opposite;

			LightPlaneCollection lightPlanes = new LightPlaneCollection();

			lightPlanes.Add(face.LightPlane);

			if (prevOppositeFace != null)
			{
				if (prevOppositeFace.Wall.Normal.Equals(Vector2D.Zero, 0.001)||
					prevOppositeFace.Wall.Normal.Equals(face.Wall.Normal, 0.001))
				{
					lightPlanes.Add(GetDefaultSideLightPlane(face, prevOppositeFace));					
				}
				else
				{
					if (prevOppositeFace.Wall.RoofBevel.MountingHeight > MountingHeight ||
						!prevOppositeFace.Wall.RoofBevel.IsInnerAvailable)
					{
						if (prevOppositeFace.LightPlane == null)
							return;
						lightPlanes.Add(prevOppositeFace.LightPlane);
					}

					if (prevOppositeFace.Wall.RoofBevel.IsInnerAvailable)
						lightPlanes.Add(prevOppositeFace.Wall.RoofBevel.FrontBevelPlane);					
				}
			}
			else
			{
				var p = ((WallFace)face.PrevFace).LightPlane;
				if (p == null)
					p = ((WallFace)face.PrevFace.PrevFace).LightPlane;
				lightPlanes.Add(p);
			}

			LightPlane lp1 = new LightPlane(new Point3D(0, 0, Wall.Level.Height), Vector3D.OrtZ);
			lightPlanes.Add(lp1);

			if (nextOppositeFace != null)
			{
				if (nextOppositeFace.Wall.Normal.Equals(Vector2D.Zero, 0.001) ||
					nextOppositeFace.Wall.Normal.Equals(face.Wall.Normal, 0.001))
				{
					lightPlanes.Add(GetDefaultSideLightPlane(face, nextOppositeFace));
				}
				else
				{
					if (nextOppositeFace.Wall.RoofBevel.IsInnerAvailable)					
						lightPlanes.Add(nextOppositeFace.Wall.RoofBevel.FrontBevelPlane);
					
					if (nextOppositeFace.Wall.RoofBevel.MountingHeight > MountingHeight ||
						!nextOppositeFace.Wall.RoofBevel.IsInnerAvailable)
						lightPlanes.Add(nextOppositeFace.LightPlane);
				}
			}
			else
			{
				var p = ((WallFace)face.NextFace).LightPlane;
				if (p == null)
					p = ((WallFace)face.NextFace.NextFace).LightPlane;
				lightPlanes.Add(p);
			}

			((PlaneSurface)BottomFace.Surface).CalculateArea(lightPlanes);		
		}
		
		public override void UpdateCapSurfaces(bool reshape)
		{
			// An inactive bevel or a zero-length wall leaves both caps with empty areas.
			if (!IsInnerAvailable || Wall.Length == 0)
			{
				TopFace.Surface.MainRegion.FullArea = new Area();
				BottomFace.Surface.MainRegion.FullArea = new Area();
				return;
			}

			UpdateTopFace();
			UpdateBottomFace();
		}

		public LightPlane FrontBevelPlane
		{
			get
			{
				// Since cos(Angle - PI/2) = sin(Angle) and -sin(Angle - PI/2) = cos(Angle), the
				// vector is (cos(Angle)·normal, sin(Angle)), perpendicular to the bottom plane's
				// tilt direction, so this plane lies along the bottom cap. At angle 0 it is the
				// vertical front face.
				var delta = Angle - Math.PI / 2;

				var cos = Math.Cos(delta);
				var sin = Math.Sin(delta);

				var face = FrontWallFace;

				LightPlane lightPlane = new LightPlane(new Point3D(face.StartPoint, MountingHeight),
					new Vector3D(-sin*face.Normal, cos));
				return lightPlane;
			}
		}

		public LightPlane BackBevelPlane
		{
			get
			{
				// Gives (-cos(Angle)·normal, sin(Angle)), perpendicular to the top plane's tilt,
				// so this plane lies along the top cap from the back face's start point.
				var delta = Angle - Math.PI / 2;

				var cos = Math.Cos(delta);
				var sin = Math.Sin(delta);

				var face = BackWallFace;

				LightPlane lightPlane = new LightPlane(new Point3D(face.StartPoint, MountingHeight),
					new Vector3D(sin*face.Normal, cos));
				return lightPlane;
			}
		}		

		/// <summary>
		/// Lazily projects the bottom cap onto the wall connector's plane; Update refreshes the
		/// cache.
		/// </summary>
		public override Area GetShapeOnGround()
		{
			if (m_shapeOnGround == null)
				UpdateShapeOnGround();

			return m_shapeOnGround;
		}

		public Area ShapeOnGroundLarge
		{
			get
			{
				if (m_shapeOnGroundLarge == null)
					UpdateShapeOnGroundLarge();

				return m_shapeOnGroundLarge;
			}
		}


		/// <summary>
		/// Each projection reads a cap surface, so it must run after UpdateCapSurfaces, as Update
		/// does.
		/// </summary>
		internal void UpdateShapeOnGround()
		{
			m_shapeOnGround = m_wall.Connector.Plane.Project2(m_wall.RoofBevel.BottomFace.Surface);
		}

		private void UpdateShapeOnGroundLarge()
		{
			m_shapeOnGroundLarge = m_wall.Connector.Plane.Project2(m_wall.RoofBevel.TopFace.Surface);
		}

		/// <summary>
		/// Caps are rebuilt before the ground projections that read them, and the side faces are
		/// rebuilt between them.
		/// </summary>
		public override void Update()
		{
			base.Update();
			UpdateCapSurfaces(true);
			UpdateSideSurfaces(true);
			UpdateShapeOnGround();
			UpdateShapeOnGroundLarge();
		}

		#region IAperturable Members

		/// <summary>
		/// Only the two caps pair up; any other face index gives -1.
		/// </summary>
		public int GetOppositeFace(int faceIndex)
		{
			if (faceIndex == TopFace.Index)
				return BottomFace.Index;
			if (faceIndex == BottomFace.Index)
				return TopFace.Index;

			return -1;
		}

		public virtual void GetApertureFaces(out ConstructionFace frontFace, out ConstructionFace backFace)
		{
			frontFace = TopFace;
			backFace = BottomFace;
		}

		/// <summary>
		/// Measures the offset between the points the bottom and top planes give for local (0,0),
		/// along the base plane normal. This can be zero, which GetApertureThickness handles.
		/// </summary>
		public override double Height
		{
			get
			{
				Point2D zero = Point2D.Zero;

				Point3D bottom = BottomPlane.TransformTo3D(zero);
				Point3D top = TopPlane.TransformTo3D(zero);				

				return BasePlane.Normal * (top - bottom);
			}
		}

		/// <summary>
		/// Needs both room-side properties to be non-null. Because FrontWallFace is the room side
		/// whenever it resolves, this normally returns it.
		/// </summary>
		public WallFace InnerWallFace
		{
			get
			{
				WallFace front = FrontWallFace;
				WallFace back = BackWallFace;

				if (front.Room != null)
					return front;
				if (back.Room != null)
					return back;

				return null;
			}
		}

		public WallFace OuterWallFace
		{
			get
			{
				WallFace front = FrontWallFace;
				WallFace back = BackWallFace;

				if (front.Room == null)
					return front;
				if (back.Room == null)
					return back;

				return null;
			}
		}

		/// <summary>
		/// окна, двери, ворота и т д
		/// </summary>
		public RoofDormerCollection RoofDormers
		{
			get { return m_roofDormers; }
		}

		/// <summary>
		/// видимость стены, в том числе у дочерних объектов ( окон, дверей... )
		/// </summary>
		public override bool Visible
		{
			get { return base.Visible; }
			set
			{
				// Visibility is pushed down to every dormer as well.
				base.Visible = value;
				foreach (RoofDormer rd in RoofDormers)
					rd.Visible = value;
			}
		}

		/// <summary>
		/// Falls back to the wall thickness when the cap offset is below 1e-5.
		/// </summary>
		public double GetApertureThickness(Aperture aperture)
		{
			var t = Height;

			if (Math.Abs(t) < 0.00001)
				t = Wall.Thickness;

			return t;
		}

		public bool EnabledVerticalAperture
		{
			get
			{
				return true;
			}
		}

		public bool IsEnabledVerticalAperture(OpeningType openingType)
		{
			return true;
		}

		#endregion

		/// <summary>
		/// Gathers apertures, all faces and dormers (when present) into one list for
		/// RemoveLostObjects.
		/// </summary>
		protected override void FilterLostObjects()
		{
			var objects = new List<AbstractChild>();
			
			objects.AddRange(Apertures.Cast<AbstractChild>());
            
			objects.AddRange(AllFaces.Cast<AbstractChild>());

			if (RoofDormers != null)
				objects.AddRange(RoofDormers.Cast<AbstractChild>());

			RemoveLostObjects(objects);
		}        

		#region Serialization section

		/// <summary>
		/// устанавливает ссылки на связанные объекты
		/// </summary>
		[OnDeserialized()]
		new internal void OnDeserializedMethod(StreamingContext context)
		{
			// The base restores its links first. Only the top cap's surface type is reset here,
			// and the side faces are recreated when the stream had none.
			base.OnDeserializedMethod(context);
			TopFace.Surface.Type = SurfaceType.RoofBevel;
            if (AdvancedFaces.Count == 0)
			    AddAdvancedSides();
		}

        /// <summary>
        /// Keys must match those written in GetObjectData. The dormer read passes a new empty
        /// collection as its fallback value.
        /// </summary>
        protected RoofBevel(SerializationInfo info, StreamingContext context) 
            : base(info, context)
		{			
			m_angle = info.GetDouble("m_angle");
            m_distanceFromWallTop = info.GetDouble("m_distanceFromWallTop");            
            m_isAvailable = info.GetBoolean("m_isAvailable");

			m_wall = (Wall)info.GetValue("m_wall", typeof(Wall));

			SerializationInfoEx seiex = new SerializationInfoEx(info);
			m_roofDormers = seiex.GetValue("m_roofDormers", new RoofDormerCollection(this));
		}

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_angle", m_angle);
            info.AddValue("m_distanceFromWallTop", m_distanceFromWallTop);
            info.AddValue("m_isAvailable", m_isAvailable);

            info.AddValue("m_wall", m_wall);
            info.AddValue("m_roofDormers", m_roofDormers);
        }
		
		protected override Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
		{
			return new RoofBevel(this, mapDict);
		}

		private RoofBevel(RoofBevel s, IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict) 
			: base(s, mapDict)
		{
			m_angle = s.m_angle;
			m_distanceFromWallTop = s.m_distanceFromWallTop;
			m_isAvailable = s.m_isAvailable;

			// The wall and every dormer are mapped through the same dictionary, so references
			// shared inside the cloned graph stay shared; lost objects are filtered once all
			// children are in place.
			m_wall = CopyIfNotNull(s.m_wall, mapDict);

			m_roofDormers = new RoofDormerCollection(this);
            
			foreach (var d in s.m_roofDormers)
				m_roofDormers.AddSilent((RoofDormer)d.DeepClone(mapDict));           
            
			FilterLostObjects();
		}




		#endregion
	}
}
