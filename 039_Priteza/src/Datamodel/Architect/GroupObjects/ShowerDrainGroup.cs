/*
 * Models a shower drain as a group of one cut object, one drain object, sloped free murals and
 * standard helper murals, all built by ShowerDrainGroupConstructor.CreateObjects from a
 * ShowerDrainGroupProperties object. Most getters read that properties object live, and
 * UseMetalProfile and UserMountingHeight write back into it. Update runs after the base update and
 * refits the children in order: drain height from the tile thickness, then helper mural placement
 * and Shift, then the drain's wall distance. InvalidateLocation keeps the group's height tied to
 * the construction it is mounted on. Shift and the properties are serialized and deep-copied with
 * the group.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.GroupObjects
{
	[Serializable]
	public class ShowerDrainGroup : GroupObject
	{
		/// <summary>
		/// Shared state read by the getters; GetProperties hands out a copy, so callers cannot
		/// change the group through it.
		/// </summary>
		ShowerDrainGroupProperties m_properties;
		/// <summary>
		/// Offset added to user location points. The constructor sets it to the cut object's XY
		/// location, and UpdateHelperMurals then sets it to how far helper murals were pushed
		/// outward (hx, hy).
		/// </summary>
		Vector2D m_shift = Vector2D.Zero;

		/// <summary>
		/// Throws on null properties; the default mounting height of -Height puts the group's top
		/// at zero height.
		/// </summary>
		public ShowerDrainGroup(ShowerDrainGroupProperties p, bool enabledSideMurals = true)
		{
			if (p == null)
				throw new ArgumentNullException();

			var createObjectsResult = ShowerDrainGroupConstructor.CreateObjects(p, enabledSideMurals);
			m_properties = p;
			SetDefaultMountingHeight(-p.Height);
			AddElement(createObjectsResult.Item1);
			AddElement(createObjectsResult.Item2);
			foreach (var m in createObjectsResult.Item3)
				AddElement(m);
			// This must run after the children are added, because CutObject searches them and
			// would be null before.
			Shift = new Vector2D(CutObject.GlobalConnector.Location.X, CutObject.GlobalConnector.Location.Y);
		}

		/// <summary>
		/// Adds children without clearing existing ones.
		/// </summary>
		public void SetChildren(RoomObject cutObject, RoomObject drain, List<Mural> murals)
		{
			AddElement(cutObject);
			AddElement(drain);
			foreach (var m in murals)
				AddElement(m);
		}

		public ShowerDrainGroupProperties GetProperties()
		{
			return m_properties.Copy();
		}

		public int SlopesCount => m_properties.SlopesCount;

		public bool CenteredX => m_properties.CenteredX;

		public bool CenteredY => m_properties.CenteredY;

		public double DrainDistanceY => m_properties.DistanceY;

		public double DrainDistanceX => m_properties.DistanceX;

		/// <summary>
		/// The setter restyles a face on every helper mural: full-width murals (width within 1 of
		/// the cut object) use their front side. Narrow murals whose connector lies within 2 of the
		/// cut object use their right side; the others use their left side.
		/// </summary>
		public bool UseMetalProfile
		{
			get => m_properties.UseMetalProfile;
			set
			{
				m_properties.UseMetalProfile = value;
				foreach (StandardMural m in GetHelperMurals())
				{
					if (Math.Abs(m.Width - CutObject.Width) < 1.0)
						ShowerDrainGroupConstructor.SetHelperFaceProperties(m.FrontSide, value);
					else
					{
						Point2D murPoint = m.GlobalConnector.Location.ToPointXY();
						if (murPoint.Distance(CutObject.GlobalConnector.Location.ToPointXY()) < 2.0)
							ShowerDrainGroupConstructor.SetHelperFaceProperties(m.RightSide, value);
						else
							ShowerDrainGroupConstructor.SetHelperFaceProperties(m.LeftSide, value);
					}
				}
			}
		}

		public double MainHeight => m_properties.Height;

		public Vector2D Shift
		{
			get => m_shift;
			private set => m_shift = value;
		}

		/// <summary>
		/// Returns the first room object that is not CutObject, or null if there is none.
		/// </summary>
		public RoomObject DrainObject
		{
			get
			{
				foreach (RoomObject r in RoomObjects)
				{
					if (r != CutObject)
						return r;
				}
				return null;
			}
		}

		/// <summary>
		/// The cut object is the first room object with zero original height and no sanitary
		/// object, or one whose ObjectID is "0".
		/// </summary>
		public RoomObject CutObject
		{
			get
			{
				foreach (RoomObject r in RoomObjects)
				{
					if (r.OriginalHeight == 0 && (r.SanitaryObject == null || r.SanitaryObject.ObjectID == "0"))
						return r;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the first free mural whose top bevel angle is within 0.001 of zero, so its top
		/// is flat; null if none.
		/// </summary>
		public Mural DrainMural
		{
			get
			{
				if (Murals.Count == 0)
					return null;
				foreach (Mural m in MainMurals)
				{
					if (Math.Abs(m.TopBevelAngle) < 0.001)
						return m;
				}
				return null;
			}
		}

		public List<Mural> MainMurals => Murals.FindAll(m => m is FreeMural);

		public List<StandardMural> GetHelperMurals()
		{
			List<StandardMural> res = new List<StandardMural>();
			foreach (Mural m in Murals)
			{
				if (m is StandardMural mural)
					res.Add(mural);
			}
			return res;
		}

		/// <summary>
		/// Mounting height is editable only for groups with at most two slopes.
		/// </summary>
		public override bool CanModifyMountingHeight => m_properties.SlopesCount <= 2;
		public override bool CanModifyHeight => false;
		public double UserWidth => CutObject.Width;

		public double UserThickness => CutObject.Thickness;

		/// <summary>
		/// For TopRight and the three bottom location types, the user value is DistanceY plus the
		/// location point projected on the rotated Y axis, X·sin + Y·cos. With angle 0, DistanceY
		/// 100 and upPoint.Y 90, this gives 190. A NaN angle counts as 0. The setter applies the
		/// inverse.
		/// </summary>
		public override double UserDistanceY
		{
			get
			{
				Point2D upPoint = GetUserLocationPoint(UserLocationType);
				switch (UserLocationType)
				{
					case UserLocationTypes.TopRight:
					case UserLocationTypes.BottomLeft:
					case UserLocationTypes.BottomCenter:
					case UserLocationTypes.BottomRight:
						double angle = Angle;
						double sinA = double.IsNaN(angle) ? 0 : Math.Sin(Angle * Math.PI / 180);
						// sin(π/2 − a) equals cos a.
						double cosA = double.IsNaN(angle) ? 1 : Math.Sin(Math.PI / 2 - Angle * Math.PI / 180);
						return DistanceY + upPoint.X * sinA + upPoint.Y * cosA;
					default:
						return DistanceY;
				}
			}
			set
			{
				Point2D upPoint = GetUserLocationPoint(UserLocationType);
				switch (UserLocationType)
				{
					case UserLocationTypes.TopRight:
					case UserLocationTypes.BottomLeft:
					case UserLocationTypes.BottomCenter:
					case UserLocationTypes.BottomRight:
						double angle = Angle;
						double sinA = double.IsNaN(angle) ? 0 : Math.Sin(Angle * Math.PI / 180);
						double cosA = double.IsNaN(angle) ? 1 : Math.Sin(Math.PI / 2 - Angle * Math.PI / 180);
						DistanceY = value - upPoint.X * sinA - upPoint.Y * cosA;
						break;
					default:
						DistanceY = value;
						break;
				}
			}
		}

		/// <summary>
		/// Offsets the base point by m_shift, so user positions account for helper murals moved
		/// outward.
		/// </summary>
		public override Point2D GetUserLocationPoint(UserLocationTypes type)
		{
			return base.GetUserLocationPoint(UserLocationType) + m_shift;
		}

		protected override double GetDefaultMountingHeightInternal()
		{
			return -m_properties.Height;
		}

		/// <summary>
		/// Getter: the cut object's location expressed in its own connector frame, with Z plus
		/// Height. Setter: with Height 50, a value of 0 stores MountingHeight −50 and records 0 as
		/// ShiftZ.
		/// </summary>
		public override double UserMountingHeight
		{
			get => CutObject.LocalConnectorMatrix.Inverse.Transform(CutObject.GlobalConnector.Location).Z + m_properties.Height;
			set
			{
				MountingHeight = value - m_properties.Height;
				m_properties.ShiftZ = value;
			}
		}

		public override bool EnabledToAddObjects => false;

		/// <summary>
		/// Insert(0) returns the top surfaces in reverse order of MainMurals.
		/// </summary>
		public List<Surface> GetSurfaces()
		{
			List<Surface> res = new List<Surface>();
			foreach (Mural m in MainMurals)
				res.Insert(0, m.TopFace.Surface);
			return res;
		}

		/// <summary>
		/// Scans from the last mural for one facing opposite the cut object (angles 180 ± 0.1
		/// apart, e.g. 90 and 270). Next it looks for one whose angle cancels the cut's (30 and
		/// −30). Failing both, it falls back to the first mural's surface.
		/// </summary>
		public Surface GetMainSurface()
		{
			if (MainMurals == null || MainMurals.Count == 0)
				return null;
			double cutAngle = CutObject.GlobalConnector.RotationZ;
			for (int i = MainMurals.Count - 1; i >= 0; i--)
			{
				var mural = MainMurals[i];
				double surfaceAngle = mural.GlobalConnector.RotationZ;
				if (Math.Abs(Math.Abs(cutAngle - surfaceAngle) - 180) < 0.1)
					return mural.TopFace.Surface;
			}
			for (int i = 0; i < MainMurals.Count; i++)
			{
				var mural = MainMurals[i];
				double surfaceAngle = mural.GlobalConnector.RotationZ;
				if (Math.Abs(cutAngle + surfaceAngle) < 0.1)
					return mural.TopFace.Surface;
			}
			if (MainMurals.Count > 0)
				return MainMurals[0].TopFace.Surface;
			return null;
		}

		/// <summary>
		/// On a top-face connector the target height is construction mounting height + construction
		/// height − Height. For example, 0 + 100 − 30 gives 70, so the group's top is flush with
		/// the construction top. Without a top-face connector, if mounting height cannot be
		/// changed, it is fixed at −Height. Moves under 0.1 are ignored.
		/// </summary>
		public override void InvalidateLocation()
		{
			double height = GlobalMountingHeight;
			double newHeight = height;
			if (Connector is TopFaceConnector topFaceConnector)
			{
				Construction construction = topFaceConnector.Face?.Construction;
				if (construction != null)
					newHeight = construction.GlobalMountingHeight + construction.Height - m_properties.Height;
			}
			else if (!CanModifyMountingHeight)
				newHeight = -m_properties.Height;
			double lastShift = newHeight - height;
			if (Math.Abs(lastShift) > 0.1)
				TranslateBy(new Vector3D(0, 0, lastShift));
			base.InvalidateLocation();
			// On a top face, the group and then each child recopy location and angle from their
			// connectors and are invalidated again.
			if (Connector is TopFaceConnector)
			{
				Location = Connector.Location;
				Angle = Connector.RotationZ;
				base.InvalidateLocation();
				foreach (RoomElement child in Children)
				{
					child.Location = child.Connector.Location;
					child.Angle = child.Connector.RotationZ;
					child.InvalidateLocation();
				}
			}
		}

		public override void Update()
		{
			// Base update first, so the later steps read refreshed child positions.
			base.Update();
			UpdateDrainObjectGlobalMountingHeight();
			UpdateHelperMurals();
			if (ShowerDrainGroupProperties.IsWallMountedDrain(DrainObject?.SanitaryObject))
				SetWallMountedDrainDistanceY();
		}

		/// <summary>
		/// Falls back to the flat drain mural's surface; returns null when the fill is not tiled.
		/// </summary>
		TiledRegion GetMainTiledRegion()
		{
			Surface s = GetMainSurface();
			if (s == null)
				s = DrainMural?.TopFace?.Surface;
			return s?.MainRegion?.FillRegion as TiledRegion;
		}

		/// <summary>
		/// Only Z changes: the drain's height comes from the main tile's thickness, or 0 without a
		/// tile.
		/// </summary>
		void UpdateDrainObjectGlobalMountingHeight()
		{
			if (DrainObject != null)
			{
				Point3D location = DrainObject.GlobalConnector.Location;
				TiledRegion region = GetMainTiledRegion();
				double thickness = region?.TilingSchema?.MainTile == null ? 0 : region.TilingSchema.MainTile.Thickness;
				DrainObject.GlobalConnector.Location = new Point3D(location.X, location.Y, GetDrainObjectGlobalMountingHeight(thickness));
			}
		}

		/// <summary>
		/// Full-width helper murals sit along the cut object's width: the one within Thickness + 1
		/// is the near one, the other sits UserThickness − 1 away. Murals narrower than 2 sit at
		/// the start or the end. When the cut object touches the wall (unrotated, gap under 0.15)
		/// and there is no metal profile, a mural is moved outside by its thickness or width. Its
		/// height then excludes the floor tile thickness, and hx and hy record that move.
		/// </summary>
		public void UpdateHelperMurals()
		{
			AbstractConnector cutObjectConnector = CutObject.Connector ?? Connector;
			// Nothing is done when neither the cut object nor the group has a connector.
			if (cutObjectConnector == null)
				return;
			List<StandardMural> murals = GetHelperMurals();
			if (murals.Count > 0)
			{
				Vector3D xOrt = cutObjectConnector.Matrix.Transform(Vector3D.OrtX);
				Vector2D cutWallVector = new Vector2D(xOrt.X, xOrt.Y);

				bool isRotated;
				TiledRegion tiledRegionOnFloor;

				cutWallVector = Vector2D.OrtX.Rotate(GlobalConnector.RotationZ * Math.PI / 180);
				isRotated = Math.Abs(cutObjectConnector.RotationZ) > 0.1;
				tiledRegionOnFloor = GetTiledRegionOnFloor();
				double floorTileThickness = tiledRegionOnFloor != null ? tiledRegionOnFloor.TilingSchema.MainTile.Thickness : 0;
				double cutObjectY = cutObjectConnector.Location.Y;
				double cutObjectX = cutObjectConnector.Location.X;
				double wallLength = cutObjectConnector.Length;
				double wallLengthShift = 0;
				double wallWidthShift = 0;
				// A NaN connector length occurs for top-face connectors; the construction's
				// thickness and half sizes stand in for wall length and offsets.
				if (double.IsNaN(cutObjectConnector.Length))
				{
					if (cutObjectConnector is TopFaceConnector topFaceConnector)
					{
						wallLength = topFaceConnector.Face.Construction.Thickness;
						wallLengthShift = topFaceConnector.Face.Construction.Thickness / 2.0;
						wallWidthShift = topFaceConnector.Face.Construction.Width / 2.0;
					}
				}
				// The gap between the cut object's far end and the end of the wall. With wall 200,
				// X 120 and width 80, it is 0, meaning the cut object touches the far end.
				double locationShiftX = wallLength - wallLengthShift - cutObjectX - CutObject.Width;
				double slopeHeight = m_properties.GetSlopeHeigth();
				double hx = 0;
				double hy = 0;
				// The group's top in global Z; a negative value means it lies below zero height.
				double currentHeight = CutObject.GlobalConnector.Location.Z + m_properties.Height;
				Point2D cutLocation = CutObject.GlobalConnector.Location.ToPointXY();
				foreach (StandardMural helperMural in murals)
				{
					if (Math.Abs(helperMural.Width - UserWidth) < 1.0)
					{
						Point2D middlePoint = helperMural.GlobalConnector.Location.ToPointXY();
						if (cutLocation.Distance(middlePoint) < helperMural.Thickness + 1)
						{
							if (!isRotated && Math.Abs(wallWidthShift + cutObjectY) < 0.15 && !UseMetalProfile)
							{
								if (helperMural.Connector == null)
									helperMural.GlobalConnector.Location = new Point3D(cutLocation.X, cutLocation.Y - helperMural.Thickness, helperMural.GlobalConnector.Location.Z);
								else
								{
									Vector2D perpendicular = cutWallVector.Normal();
									helperMural.GlobalConnector.Location = new Point3D(cutLocation + helperMural.Thickness * perpendicular, helperMural.GlobalConnector.Location.Z);
								}
								// Height covers at least the slope height, or the depth down to
								// zero when the mural sits lower.
								helperMural.Height = Math.Max(slopeHeight, -helperMural.GlobalConnector.Location.Z);
								hy = helperMural.Thickness;
							}
							else
							{
								helperMural.GlobalConnector.Location = new Point3D(cutLocation.X, cutLocation.Y, helperMural.GlobalConnector.Location.Z);
								helperMural.Height = Math.Max(slopeHeight, -helperMural.GlobalConnector.Location.Z) + floorTileThickness;
								hy = 0;
							}
							if (helperMural.Connector != null)
								helperMural.Connector.Location = helperMural.Location;
							// The back side gets the room only if the cut object is flush within
							// 0.1 and a metal profile is used; otherwise SetRoomToFace detaches
							// it.
							Room currentRoom = !isRotated && Math.Abs(wallWidthShift + cutObjectY) < 0.1 && UseMetalProfile ? Room : null;
							SetRoomToFace(currentRoom, helperMural.BackSide);
						}
						else
						{
							Vector2D perpendicular = -cutWallVector.Normal();
							Point2D shift = cutLocation + perpendicular * (UserThickness - 1);
							helperMural.GlobalConnector.Location = new Point3D(shift.X, shift.Y, helperMural.GlobalConnector.Location.Z);
							helperMural.Height = Math.Max(slopeHeight, -helperMural.GlobalConnector.Location.Z) + floorTileThickness;
							if (helperMural.Connector != null)
								helperMural.Connector.Location = helperMural.Location;
							Room currentRoom = UseMetalProfile ? Room : null;
							SetRoomToFace(currentRoom, helperMural.BackSide);
						}
					}
					else if (helperMural.Width < 2)
					{
						double muralHeight = helperMural.GlobalConnector.Location.Z;
						Point2D middlePoint = helperMural.GlobalConnector.Location.ToPointXY();
						if (cutLocation.Distance(middlePoint) < helperMural.Width + 1)
						{
							if (!isRotated && Math.Abs(wallLengthShift + cutObjectX) < 0.15 && !UseMetalProfile)
							{
								if (helperMural.Connector == null)
									helperMural.GlobalConnector.Location = new Point3D(-helperMural.Width, 0, muralHeight);
								else
									helperMural.GlobalConnector.Location = new Point3D(cutLocation - helperMural.Width * cutWallVector, muralHeight);
								helperMural.Height = Math.Max(slopeHeight, -muralHeight);
								hx = helperMural.Width;
							}
							else
							{
								helperMural.GlobalConnector.Location = new Point3D(cutLocation, muralHeight);
								helperMural.Height = Math.Max(slopeHeight, -muralHeight) + floorTileThickness;
							}
							if (helperMural.Connector != null)
								helperMural.Connector.Location = helperMural.Location;
							Room currentRoom = !isRotated && Math.Abs(wallLengthShift + cutObjectX) < 0.1 && UseMetalProfile ? Room : null;
							SetRoomToFace(currentRoom, helperMural.LeftSide);
						}
						else
						{
							// locationShiftX decides whether the end mural is pushed past the cut
							// object's far end.
							if (!isRotated && Math.Abs(locationShiftX) < 0.15 && !UseMetalProfile)
							{
								if (helperMural.Connector == null)
									helperMural.GlobalConnector.Location = new Point3D(cutLocation.X + CutObject.Width, 0, muralHeight);
								else
									helperMural.GlobalConnector.Location = new Point3D(cutLocation + CutObject.Width * cutWallVector, muralHeight);
								helperMural.Height = Math.Max(slopeHeight, -muralHeight);
								hx = 0;
							}
							else
							{
								if (helperMural.Connector == null)
									helperMural.GlobalConnector.Location = new Point3D(cutLocation.X + CutObject.Width - helperMural.Width, cutLocation.Y, muralHeight);
								else
									helperMural.GlobalConnector.Location = new Point3D(cutLocation + (CutObject.Width - helperMural.Width) * cutWallVector, muralHeight);
								helperMural.Height = Math.Max(slopeHeight, -muralHeight) + floorTileThickness;
							}
							if (helperMural.Connector != null)
								helperMural.Connector.Location = helperMural.Location;
							Room currentRoom = !isRotated && Math.Abs(locationShiftX) < 0.1 && UseMetalProfile ? Room : null;
							SetRoomToFace(currentRoom, helperMural.RightSide);
						}
					}
				}
				// When the top is below zero and not exactly four helpers exist, missing
				// full-width murals are created 1 thick. For example, currentHeight −20 with slope
				// height 5 gives height 25, placed with its base at the group top minus the slope
				// height.
				if (currentHeight < 0 && murals.Count != 4)
				{
					bool leftStandardMuralFounded = false;
					bool rightStandardMuralFounded = false;
					foreach (StandardMural helperMural in murals)
					{
						Point2D middlePoint = helperMural.GlobalConnector.Location.ToPointXY();
						if (Math.Abs(helperMural.Width - UserWidth) < 1.0)
						{
							if (cutLocation.Distance(middlePoint) < helperMural.Thickness + 1)
								leftStandardMuralFounded = true;
							else
								rightStandardMuralFounded = true;
						}
					}
					// Creates the far full-width mural and styles face index 3.
					if (!rightStandardMuralFounded)
					{
						Vector2D perpendicular = -cutWallVector.Normal();
						Point2D upMuralLocation = cutLocation + perpendicular * (UserThickness - 1);
						Point3D newUpMuralLocation = new Point3D(upMuralLocation.X, upMuralLocation.Y, CutObject.GlobalMountingHeight + m_properties.Height - slopeHeight);
						CreateHelperMural(-currentHeight + slopeHeight, UserWidth, 1, newUpMuralLocation, cutObjectConnector, 3);
					}
					// Creates the near mural and styles face index 1; hy becomes its thickness, 1.
					if (!leftStandardMuralFounded)
					{
						Vector2D perpendicular = cutWallVector.Normal();
						Point2D downMuralLocation = cutLocation + perpendicular * 1;
						Point3D newDownMuralLocation = new Point3D(downMuralLocation.X, downMuralLocation.Y, CutObject.GlobalMountingHeight + m_properties.Height - slopeHeight);
						CreateHelperMural(-currentHeight + slopeHeight, UserWidth, 1, newDownMuralLocation, cutObjectConnector, 1);
						hy = 1;
					}
				}
				Shift = new Vector2D(hx, hy);
			}
		}

		/// <summary>
		/// Applies chrome to the chosen side and the top; the side may join only without a metal
		/// profile, the top never joins, and auto-tiling is off. With a connector, it copies it and
		/// takes the cut object's angle.
		/// </summary>
		void CreateHelperMural(double height, double width, double thickness, Point3D globalLocation, AbstractConnector connector, int faceIndex)
		{
			StandardMural mural = new StandardMural();
			mural.Width = width;
			mural.Thickness = thickness;
			mural.Height = height;
			mural.GlobalConnector.Location = globalLocation;
			Material chromeMaterial = ExternalManagers.MaterialManager.GetAssociativeMaterial(MaterialAssociation.Chrome);
			ConstructionFace helperFace = mural.Sides[faceIndex];
			helperFace.Surface.MainRegion.FillRegion = new TexturedRegion(new RegionMaterial(chromeMaterial));
			helperFace.Surface.CanJoin = !m_properties.UseMetalProfile;
			mural.TopFace.Surface.CanJoin = false;
			mural.TopFace.Surface.MainRegion.FillRegion = new TexturedRegion(new RegionMaterial(chromeMaterial));
			mural.ForbidAutoTiling = true;
			if (connector != null)
			{
				mural.Connector = connector.Copy();
				mural.Angle = CutObject.Angle;
				mural.Connector.Location = mural.Location;
			}
			AddElement(mural);
		}

		/// <summary>
		/// Samples the floor in the group frame: first the cut object's centre, then 10 before its
		/// start, then 10 past its end, then 10 beyond its thickness. Returns the first tiled
		/// region found, or null when there is no room.
		/// </summary>
		TiledRegion GetTiledRegionOnFloor()
		{
			Point3D up = GlobalConnector.Matrix.Transform(new Point3D(CutObject.Width / 2, CutObject.Thickness / 2, 0));
			TiledRegion tiledRegionOnFloor = Room == null ? null : Room.Floor.Surface.MainRegion.GetRegionAtPoint(up.ToPointXY()) as TiledRegion;
			if (tiledRegionOnFloor != null)
				return tiledRegionOnFloor;
			up = GlobalConnector.Matrix.Transform(new Point3D(-10, CutObject.Thickness / 2, 0));
			tiledRegionOnFloor = Room == null ? null : Room.Floor.Surface.MainRegion.GetRegionAtPoint(up.ToPointXY()) as TiledRegion;
			if (tiledRegionOnFloor != null)
				return tiledRegionOnFloor;
			up = GlobalConnector.Matrix.Transform(new Point3D(CutObject.Width + 10, CutObject.Thickness / 2, 0));
			tiledRegionOnFloor = Room == null ? null : Room.Floor.Surface.MainRegion.GetRegionAtPoint(up.ToPointXY()) as TiledRegion;
			if (tiledRegionOnFloor != null)
				return tiledRegionOnFloor;
			up = GlobalConnector.Matrix.Transform(new Point3D(CutObject.Width / 2, CutObject.Thickness + 10, 0));
			tiledRegionOnFloor = Room == null ? null : Room.Floor.Surface.MainRegion.GetRegionAtPoint(up.ToPointXY()) as TiledRegion;
			return tiledRegionOnFloor;
		}

		/// <summary>
		/// Acts only on a change: it detaches a face that has a room when room is null, or attaches
		/// a room to a face that has none. A face already in a different room is left alone.
		/// </summary>
		void SetRoomToFace(Room room, ConstructionFace face)
		{
			if (room == null && face.Room != null)
			{
				face.Surface.DisconnectAll(false);
				face.ResetRoom();
			}
			else if (room != null && face.Room == null)
				face.SetRoom(room);
		}

		/// <summary>
		/// Applies only to side-face connectors. If the midpoint of the cut object's near edge lies
		/// within 1 of the wall line, the drain's local Y becomes its default wall distance plus
		/// the wall surface thickness at the drain's centre.
		/// </summary>
		void SetWallMountedDrainDistanceY()
		{
			if (Connector == null || CutObject == null) return;
			if (Connector is SideFaceConnector sideFaceConnector && CutObject != null)
			{
				Point2D worldPoint = CutObject.GetMatrix2D().Transform(new Point2D(CutObject.Width / 2, 0));
				Line2D surfaceLine = new Line2D(sideFaceConnector.Face.GlobalStartPoint, sideFaceConnector.Face.GlobalEndPoint);
				if (surfaceLine.GetDistanceFromPoint(worldPoint) < 1)
				{
					worldPoint = DrainObject.GetMatrix2D().Transform(new Point2D(DrainObject.Width / 2, 0));
					Point2D surfacePoint = sideFaceConnector.Face.Surface.Project(new Point3D(worldPoint, DrainObject.GlobalMountingHeight + DrainObject.Height / 2));
					double thickness = sideFaceConnector.Face.Surface.GetThickness(surfacePoint, default);
					var location = DrainObject.Location;
					DrainObject.Location = new Point3D(location.X, DrainObject.GetDefaultWallDistance() + thickness, location.Z);
				}
			}
		}

		/// <summary>
		/// Group height plus the drain offset ShowerDrainGroupConstructor derives from the
		/// properties and tile thickness.
		/// </summary>
		public double GetDrainObjectGlobalMountingHeight(double tileThickness)
		{
			return GlobalMountingHeight + ShowerDrainGroupConstructor.GetDrainMountingHeight(m_properties, tileThickness);
		}

		/// <summary>
		/// The keys must match those written in GetObjectData.
		/// </summary>
		protected ShowerDrainGroup(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_shift = (Vector2D)info.GetValue("m_shift", typeof(Vector2D));
			m_properties = (ShowerDrainGroupProperties)info.GetValue("m_properties", typeof(ShowerDrainGroupProperties));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_shift", m_shift);
			info.AddValue("m_properties", m_properties);
		}

		protected ShowerDrainGroup(ShowerDrainGroup s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_shift = s.m_shift;
			// The properties object is copied from the source, so each group keeps its own
			// settings.
			m_properties = s.m_properties.Copy();
		}

		/// <summary>
		/// Passes mapDict on so shared children are cloned once.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new ShowerDrainGroup(this, mapDict);
		}
	}
}
