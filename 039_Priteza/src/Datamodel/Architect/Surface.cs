/*
 * Defines the abstract base for a construction's 2D surface, whose subclasses supply the local
 * mapping between 2D surface coordinates and 3D. The base class adds the construction's
 * GlobalMatrix on top of that mapping so points, areas and normals can move between surfaces.
 * Surfaces are connected by projecting each one's area onto the other and storing the overlap as a
 * linked pair of ConnectionRegion objects, one in each MainRegion. They are joined by moving
 * MainRegions into a master region's Slaves list. It also caches the fill tiles' thickness,
 * numbers surfaces from a static counter, and implements custom serialization and deep cloning.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect
{
	[Serializable]
	public abstract class Surface: DeepCloneable, IProjector, ISerializable
	{
		/// <summary>
		/// Computed lazily: a cached value within 1e-5 of zero counts as not yet computed, so a
		/// surface whose real thickness is zero recomputes on every read.
		/// </summary>
		public double FillRegionTilesThickness
		{
			get
			{
				if (Math.Abs(m_fillRegionTilesThickness - 0d) < 0.00001)
					CalculateFillRegionTilesThickness(true);
				return m_fillRegionTilesThickness;
			}
		}

		/// <summary>
		/// Takes the last fill region of the master region, since a slave uses its master's. It
		/// falls back to the biggest tiled region when that fill region is not a TiledRegion. The
		/// result is the main tile's thickness plus the joint connection layer, for example 8 + 3 =
		/// 11, and it stays 0 when no tile is found.
		/// </summary>
		internal void CalculateFillRegionTilesThickness(bool allowManualFind)
		{
			double result = 0.0;
			var fillRegion = MainRegion.IsMaster ? MainRegion.GetLastFillRegion() : MainRegion.MasterRegion.GetLastFillRegion();
			// With allowManualFind set, a fill region whose area is valid but empty is replaced by
			// the biggest region before the tiled-region check.
			if (allowManualFind && fillRegion != null && fillRegion.IsAreaValid && fillRegion.Area != null && fillRegion.Area.IsEmpty())
				fillRegion = MainRegion.GetBiggestRegion();
			var tiledRegion = fillRegion as TiledRegion;
			if (tiledRegion == null)
			{
				var bigTiledRegion = GetBiggestTiledRegion();
				if (bigTiledRegion != null)
					tiledRegion = bigTiledRegion;
			}
			if (tiledRegion != null)
			{
				var tilingScheml = tiledRegion.TilingSchema;
				if (tilingScheml != null)
				{
					var tile = tilingScheml.MainTile;
					if (tile != null)
						result = tile.Thickness + tiledRegion.JointSettings.ConnectionLayerThickness;
				}
			}
			// The field and the change hook are touched only when the value moves by more than
			// 1e-5.
			if (Math.Abs(m_fillRegionTilesThickness - result) > 0.00001)
			{
				m_fillRegionTilesThickness = result;
				OnChangeFillRegionTilesThickness();
			}
		}

		/// <summary>
		/// Scans the whole region hierarchy, skipping FilledRegion instances and regions with a
		/// null or empty area, and keeps the TiledRegion with the largest area. On a tie the first
		/// one found is kept. Returns null when no such region exists.
		/// </summary>
		public TiledRegion GetBiggestTiledRegion()
		{
			TiledRegion bigRegion = null;
			// Starting at double.MinValue lets any non-empty tiled region win, even one whose
			// computed area is zero.
			double areaValue = double.MinValue;
			foreach (var region in MainRegion.RegionsInHiererhy)
				if (!(region is FilledRegion))
					if (region is TiledRegion)
						if (!Area.IsNullOrEmpty(region.Area))
						{
							double tempValue = region.Area.CalculateArea();
							if (tempValue > areaValue)
							{
								areaValue = tempValue;
								bigRegion = region as TiledRegion;
							}
						}
			return bigRegion;
		}

		private void OnChangeFillRegionTilesThickness()
		{
		}

		/// <summary>
		/// Construction and Room are read through the face, so both are null until
		/// SetConstructionFace has been called.
		/// </summary>
		public Construction Construction
		{
			get
			{
				return Face?.Construction;
			}
		}

		internal void SetConstructionFace(ConstructionFace face)
		{
			m_face = face;
		}

		public ConstructionFace Face
		{
			get
			{
				return m_face;
			}
		}

		public Room Room
		{
			get
			{
				return Face?.Room;
			}
		}

		public object Association
		{
			get
			{
				return m_association;
			}
			set
			{
				m_association = value;
			}
		}

		public SurfaceType Type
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

		/// <summary>
		/// Maps each surface type to an orientation. GeometryMural and any type not listed give
		/// Undefined, while LandArea counts as Horizontal.
		/// </summary>
		public SurfaceOrientationType GetOrientationType()
		{
			switch (Type)
			{
				case SurfaceType.Ceil:
				case SurfaceType.Floor:
				case SurfaceType.ApertureHorizontal:
				case SurfaceType.MuralHorizontal:
				case SurfaceType.ConstructionTop:
				case SurfaceType.ConstructionBottom:
					return SurfaceOrientationType.Horizontal;
				case SurfaceType.Wall:
				case SurfaceType.ApertureVertical:
				case SurfaceType.MuralVertical:
				case SurfaceType.RoofSideVertical:
				case SurfaceType.ConstructionSide:
					return SurfaceOrientationType.Vertical;
				case SurfaceType.ApertureDiagonal:
				case SurfaceType.MuralDiagonal:
				case SurfaceType.RoofBevel:
					return SurfaceOrientationType.Diagonal;
				case SurfaceType.GeometryMural:
					return SurfaceOrientationType.Undefined;
				case SurfaceType.LandArea:
					return SurfaceOrientationType.Horizontal;
				default:
					return SurfaceOrientationType.Undefined;
			}
		}

		public MainRegion MainRegion
		{
			get
			{
				return m_mainRegion;
			}
		}

		/// <summary>
		/// Works on a clone of the main area so that the subtraction leaves the region intact, and
		/// returns 0 when there is no main region. When skipRoomObjectConnections is true every
		/// connection area is subtracted; when false, RoomObjectConnectionRegion areas stay in the
		/// result.
		/// </summary>
		public double CalculateAreaWithoutConnectionRegions(bool skipRoomObjectConnections = true)
		{
			if (MainRegion == null)
				return 0d;
			var area = MainRegion.Area.Clone();
			foreach (var region in MainRegion.Connections)
				if (skipRoomObjectConnections || !(region is RoomObjectConnectionRegion))
					area.Subtract(region.Area);
			return area.CalculateArea();
		}

		/// <summary>
		/// Applies the subclass's local mapping first and then the construction's global matrix;
		/// Project below reverses this order using the inverse matrix.
		/// </summary>
		public Point3D TransformTo3D(Point2D p)
		{
			Point3D rs = TransformTo3DLocal(p);
			if (Construction != null)
				rs = Construction.GlobalMatrix.Transform(rs);
			return rs;
		}

		public StreightLine2D Project(StreightLine3D line)
		{
			return new StreightLine2D(Project(line.P1), Project(line.P2));
		}

		public Point2D Project(Point3D p)
		{
			if (Construction != null)
				p = Construction.GlobalMatrix.Inverse.Transform(p);
			return ProjectLocal(p);
		}

		public Vector3D GetNormalAt(Point2D p)
		{
			Vector3D result = GetNormalAtLocal(p);
			if (Construction != null)
				result = Construction.GlobalMatrix.Transform(result);
			return result;
		}

		/// <summary>
		/// Centre of the main area's bounding box mapped into 3D; for a non-convex outline this
		/// point may lie outside the area itself.
		/// </summary>
		public Point3D CenterPoint
		{
			get
			{
				var rect2d = MainRegion.Area.GetBounds();
				return TransformTo3D(new Point2D(rect2d.CenterX, rect2d.CenterY));
			}
		}

		public bool ConnectibleSurface
		{
			get
			{
				return m_connectibleSurface;
			}
			set
			{
				m_connectibleSurface = value;
			}
		}

		public bool Connect(Surface surface, bool autoReshaspe)
		{
			return Connect(surface, autoReshaspe, false);
		}

		/// <summary>
		/// Returns true when a connection was created, updated or removed, and false when nothing
		/// changed. A forced connection bypasses the connectibility, same-construction and plane
		/// checks.
		/// </summary>
		internal bool Connect(Surface surface, bool autoReshaspe, bool forcedConnection)
		{
			// A construction that refuses connections returns false before any existing connection
			// is examined, so that connection is left as it was.
			if (Construction != null)
				if (!Construction.IsConnectable())
					return false;
			if (surface == null)
				return false;
			//скорректируем регион соединения если необходимо
			Area connectionArea1 = null;
			Area connectionArea2 = null;
			// The full areas of an existing connection are kept so the new projection can be
			// compared with them, and so the code knows whether a failed check must remove the
			// connection.
			var oldConnection = GetConnectionForSurface(surface);
			if (oldConnection != null)
			{
				connectionArea1 = oldConnection.FullArea;
				connectionArea2 = oldConnection.Opposite.FullArea;
			}
			// A window sill resting on the face it is attached to is always connected, whatever
			// the other checks would say.
			bool enabledWindowSillConnection = EnabledWindowSillConnection(this, surface);
			if (enabledWindowSillConnection)
				forcedConnection = true;
			if (!forcedConnection)
			{
				// When a check fails, an existing connection is removed and the call reports a
				// change; without one it returns false.
				if (!ConnectibleSurface || !surface.ConnectibleSurface || Construction == surface.Construction || IsSpecialCase(this, surface) || !IsConnectiblePlane(surface))
				{
					if (connectionArea1 != null)
					{
						//удалим соединение
						Disconnect(surface);
						return true;
					}
					return false;
				}
			}

			//ищем проекции с учетом фасок(если есть)
			Area area1 = surface.MainRegion.Area;
			Area area2 = MainRegion.Area;
			if (enabledWindowSillConnection)
			{
				var windowSill = Construction as WindowSillMural;
				bool windowSill1 = windowSill != null;
				if (windowSill == null)
					windowSill = surface.Construction as WindowSillMural;
				var faceBevel = windowSill?.GetSideTopFaceBevel();
				// For a sill with all faces bevelled and a positive cut-in width, strips of bevel
				// width are cut from both ends of the sill's area. For example, bounds from 0 to
				// 1000 with a 20 bevel keep 20 to 980. The strips are cut from this surface's full
				// area or from the other surface's area, depending on which side is the sill.
				if (faceBevel != null && windowSill.AllFacesBeveled && windowSill.CutIntoWidth > 0.0)
				{
					if (windowSill1)
					{
						area2 = MainRegion.FullArea.Clone();
						var bounds = area2.GetBounds();
						area2.Subtract(new Area(new Rectangle2D(bounds.MaxX - faceBevel.Width, bounds.Y, faceBevel.Width, bounds.Height)));
						area2.Subtract(new Area(new Rectangle2D(bounds.MinX, bounds.Y, faceBevel.Width, bounds.Height)));
					}
					else
					{
						area1 = surface.MainRegion.Area.Clone();
						var bounds = area1.GetBounds();
						area1.Subtract(new Area(new Rectangle2D(bounds.MaxX - faceBevel.Width, bounds.Y, faceBevel.Width, bounds.Height)));
						area1.Subtract(new Area(new Rectangle2D(bounds.MinX, bounds.Y, faceBevel.Width, bounds.Height)));
					}
				}
			}
			// The other surface's area expressed in this surface's 2D coordinates. It is kept
			// unclipped because it becomes this side's FullArea, and only its clipped clone is
			// used for the emptiness test.
			var projectedArea21 = Project(area1, surface, true);
			// For a forced connection to a curved surface, the projection is replaced by the
			// curved surface's own area shifted left by its width.
			bool moveArea = forcedConnection && surface is CurvedSurface;
			if (moveArea)
			{
				var oldBounds = surface.MainRegion.Area.GetBounds();
				projectedArea21 = surface.MainRegion.Area.CreateTransformedArea(AffineTransform.GetTranslateInstance(-oldBounds.Width, 0d));
			}
			// Rounds coordinates before the boolean operations so that values differing only by
			// floating-point noise from the 3D round trip compare equal.
			CheckAreaEdgePoints(projectedArea21);
			// Cloned because Intersect changes the area in place.
			var projectedArea2 = projectedArea21.Clone();
			projectedArea2.Intersect(MainRegion.Area);

			var projectedArea11 = surface.Project(area2, this, true);
			CheckAreaEdgePoints(projectedArea11);
			if (moveArea)
			{
				var bounds = MainRegion.Area.GetBounds();
				projectedArea11 = MainRegion.Area.CreateTransformedArea(AffineTransform.GetTranslateInstance(-bounds.X, 0d));
			}
			var projectedArea1 = projectedArea11;
			projectedArea1.Intersect(surface.MainRegion.Area);

			//мы можем проецировать, если области не пустые
			if (projectedArea2.IsEmpty() || projectedArea1.IsEmpty())
			{
				//если проекция пуста, удалим соединение
				if (connectionArea1 != null)
				{
					//удалим соединение
					Disconnect(surface);
					return true;
				}
				return false;
			}

			//проверим не обновилось ли старое соединение
			if (connectionArea1 != null)
			{
				var area12 = connectionArea1.Clone();
				area12.ExclusiveOr(projectedArea21);
				var area11 = connectionArea2.Clone();
				area11.ExclusiveOr(projectedArea11);
				if (area12.CalculateArea() < 0.01 && area11.CalculateArea() < 0.01)
					return false;
			}

			//если соедиения нет, создаем пару областей соединения
			if (connectionArea1 == null)
				ConnectionRegion.CreatePair(this, surface, out ConnectionRegion region1, out ConnectionRegion region2, projectedArea21, projectedArea11);
			else
			{
				oldConnection.FullArea = projectedArea21;
				oldConnection.Opposite.FullArea = projectedArea11;
			}
			return true;
		}

		/// <summary>
		/// Rounds the start and end point of every curve to 12 decimal places, modifying the area
		/// in place.
		/// </summary>
		private void CheckAreaEdgePoints(Area area)
		{
			foreach (var curve in area.curves)
			{
				curve.SetStartPoint(Math.Round(curve.GetX0(), 12), Math.Round(curve.GetY0(), 12));
				curve.SetEndPoint(Math.Round(curve.GetX1(), 12), Math.Round(curve.GetY1(), 12));
			}
		}

		/// <summary>
		/// Only an Inversed result allows a connection. Uncompatible asks the other surface once in
		/// the reverse direction, and a second Uncompatible means no.
		/// </summary>
		public bool IsConnectiblePlane(Surface surface)
		{
			SamePlaneResults results = CheckForSamePlane(surface);
			switch (results)
			{
				case SamePlaneResults.Same:
					return false;
				case SamePlaneResults.Inversed:
					return true;
				case SamePlaneResults.Different:
					return false;
				case SamePlaneResults.Uncompatible:
					results = surface.CheckForSamePlane(this);
					switch (results)
					{
						case SamePlaneResults.Same:
							return false;
						case SamePlaneResults.Inversed:
							return true;
						case SamePlaneResults.Different:
							return false;
						case SamePlaneResults.Uncompatible:
							return false;
					}
					break;
			}
			return false;
		}

		/// <summary>
		/// Both halves are removed, this one from this surface and its opposite from the other
		/// surface. Returns false when the two surfaces were not connected.
		/// </summary>
		public bool Disconnect(Surface surface)
		{
			var connection = GetConnectionForSurface(surface);
			if (connection != null)
			{
				MainRegion.Connections.Remove(connection);
				connection.Opposite.Surface.MainRegion.Connections.Remove(connection.Opposite);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Joints are released through the subclass hook before the connection regions are removed.
		/// The result is always false.
		/// </summary>
		public bool DisconnectAll(bool autoReshaspe)
		{
			DisconnectAllJoints();
			DisconnectAllConnections();
			return false;
		}

		internal void DisconnectAllConnections()
		{
			// Iterates over a copy because the loop removes items from the list it reads.
			foreach (var region in new ArrayList(MainRegion.Connections))
			{
				var connection = region as ConnectionRegion;
				if (connection != null)
				{
					// The opposite half is removed only when its surface is set, while a
					// RoomObjectConnectionRegion has no partner and is removed only here.
					var oppositeRegions = connection.Opposite.Surface?.MainRegion.Connections;
					MainRegion.Connections.Remove(connection);
					oppositeRegions?.Remove(connection.Opposite);
				}
				var roomObjectConnection = region as RoomObjectConnectionRegion;
				if (roomObjectConnection != null)
					MainRegion.Connections.Remove(roomObjectConnection);
			}
		}

		internal void DisconnectAllJoints()
		{
			OnDisconnectAll();
		}

		/// <summary>
		/// Returns the first ConnectionRegion whose opposite half lies on the given surface, or
		/// null if there is none.
		/// </summary>
		public ConnectionRegion GetConnectionForSurface(Surface surface)
		{
			return MainRegion.Connections.OfType<ConnectionRegion>().FirstOrDefault(connectionRegion => connectionRegion.Opposite.Surface == surface);
		}

		public bool CanJoin
		{
			get
			{
				return m_canJoin;
			}
			set
			{
				m_canJoin = value;
			}
		}

		/// <summary>
		/// A slave forwards the call to its master's surface. A master with no slaves has nothing
		/// to break, and otherwise the subclass undoes the join.
		/// </summary>
		public void BrakeJoin()
		{
			if (!MainRegion.IsMaster)
			{
				MainRegion.MasterRegion.GetSurfaceDirrect().BrakeJoin();
				return;
			}
			if (MainRegion.Slaves.Count == 0)
				return;
			BreakeJointInternal();
		}

		/// <summary>
		/// Joining requires both surfaces to allow it. A vertical aperture side may join only a
		/// wall that is not in a PipeShaftHole, or a vertical mural. The mural case is refused for
		/// top or bottom faces and when the aperture's construction's grandparent is that mural.
		/// The same rules are then checked with the roles swapped.
		/// </summary>
		public void Join(Surface surface)
		{
			if (!CanJoin || !surface.CanJoin)
				return;
			if (Type == SurfaceType.ApertureVertical)
			{
				if (surface.Type == SurfaceType.MuralVertical)
				{
					if (Face?.Type == ConstructionFaceType.Top || Face?.Type == ConstructionFaceType.Bottom)
						return;
					if (Construction?.Parent?.Parent == surface.Construction)
						return;
				}
				else if (surface.Type != SurfaceType.Wall)
					return;
				else if (Construction.Parent is PipeShaftHole)
					return;
			}
			if (surface.Type == SurfaceType.ApertureVertical)
			{
				if (Type == SurfaceType.MuralVertical)
				{
					if (surface.Face?.Type == ConstructionFaceType.Top || surface.Face?.Type == ConstructionFaceType.Bottom)
						return;
					if (surface.Construction?.Parent?.Parent == Construction)
						return;
				}
				else if (Type != SurfaceType.Wall)
					return;
				else if (surface.Construction.Parent is PipeShaftHole)
					return;
			}
			// The remaining steps skip surfaces already under one master and surfaces not on the
			// same plane. When materials matter, they also skip surfaces whose finishes differ.
			if (HasAlreadyJoin(this, surface))
				return;
			if (!HasJoinPlane(surface))
				return;
			if (CheckSimilarMaterial(surface) && !HaveSurfaceSimilarMaterial(surface))
				return;
			InnerJoin(surface);
		}

		/// <summary>
		/// Materials are not compared when either construction is a HalfAperture or belongs to a
		/// ShowerDrainGroup. Both surfaces must have a construction at this point.
		/// </summary>
		internal bool CheckSimilarMaterial(Surface surface)
		{
			if (surface.Construction is HalfAperture)
				return false;
			if (Construction is HalfAperture)
				return false;
			if (surface.Construction.Group is ShowerDrainGroup)
				return false;
			if (Construction.Group is ShowerDrainGroup)
				return false;
			return true;
		}

		/// <summary>
		/// Tiled fills match by the main tile's TileID, and wall panel fills match through
		/// EqualsBoard. A fill on only one side is a mismatch, and two surfaces without either fill
		/// count as similar.
		/// </summary>
		internal bool HaveSurfaceSimilarMaterial(Surface surface)
		{
			double constructionHeight1 = Face?.Construction == null ? -1.0 : Face.Construction.Height;
			double constructionHeight2 = surface.Face?.Construction == null ? -1.0 : surface.Face.Construction.Height;
			// Set only when both heights are known and positive and differ by more than 100, for
			// example 2700 and 2500. The flag is passed on to GetTiledRegions.
			bool needCheckHeights = constructionHeight1 > 0.0 && constructionHeight2 > 0.0 && Math.Abs(constructionHeight1 - constructionHeight2) > 100.0;
			(var tiledRegion1, var wallTileRegion1) = GetTiledRegions(this, needCheckHeights);
			(var tiledRegion2, var wallTileRegion2) = GetTiledRegions(surface, needCheckHeights);

			//если в одной из стен есть плитка
			if (tiledRegion1 != null)
			{
				if (tiledRegion2 == null)
					return false;
				if (tiledRegion1.TilingSchema?.MainTile == null || tiledRegion2.TilingSchema?.MainTile == null)
					return false;
				return tiledRegion1.TilingSchema.MainTile.TileID == tiledRegion2.TilingSchema.MainTile.TileID;
			}
			if (tiledRegion2 != null)
				return false;

			//если в одной из стен есть панели
			if (wallTileRegion1 != null)
			{
				if (wallTileRegion2 == null)
					return false;
				return wallTileRegion1.WallTileBoard.EqualsBoard(wallTileRegion2.WallTileBoard);
			}
			if (wallTileRegion2 != null)
				return false;
			return true;
		}

		/// <summary>
		/// Casts the surface's fill region both ways, giving nulls for a missing surface, main
		/// region or fill, or for a fill of another kind.
		/// </summary>
		private (TiledRegion tiledRegion, WallTileBoardRegion wallTileRegion) GetTiledRegions(Surface surface, bool checkTypes)
		{
			var tiledRegion = surface?.MainRegion?.FillRegion as TiledRegion;
			var wallTileRegion = surface?.MainRegion?.FillRegion as WallTileBoardRegion;
			return (tiledRegion, wallTileRegion);
		}

		static bool IsSpecialCase(Surface s1, Surface s2)
		{
			return false;
		}

		/// <summary>
		/// Checks both orders, so either surface may be the sill.
		/// </summary>
		static bool EnabledWindowSillConnection(Surface s1, Surface s2)
		{
			if (IsWindowSillConnection(s1, s2))
				return true;
			if (IsWindowSillConnection(s2, s1))
				return true;
			return false;
		}

		/// <summary>
		/// True when the sill's construction is attached by a SideFaceConnector to the face owning
		/// s2. Both ends of the sill's face must have Y below 0.1, and the construction's DistanceY
		/// must be negative.
		/// </summary>
		static bool IsWindowSillConnection(Surface sillSurface, Surface s2)
		{
			if (!(sillSurface.Construction is WindowSillMural))
				return false;
			var connector = sillSurface.Construction.Connector as Connectors.SideFaceConnector;
			if (connector == null)
				return false;
			if (connector.Face.Surface != s2)
				return false;
			if (sillSurface.Face.StartPoint.Y < 0.1)
				if (sillSurface.Face.EndPoint.Y < 0.1)
					if (sillSurface.Construction.DistanceY < 0.0)
						return true;
			return false;
		}

		/// <summary>
		/// True only for a horizontal mural paired with a horizontal aperture surface, in that
		/// order.
		/// </summary>
		static bool IsSpecialCaseInternal(Surface s1, Surface s2)
		{
			return s1.Type == SurfaceType.MuralHorizontal && s2.Type == SurfaceType.ApertureHorizontal;
		}

		/// <summary>
		/// Handles a floor or ceiling meeting a horizontal aperture side in either order, always
		/// passing the floor first. Vertical aperture sides are left to Join and
		/// TryExtraJoinApertureVerticalSide.
		/// </summary>
		public void ExtraJoinApertureHorizontalSide(Surface surface)
		{
			if (!CanJoin || !surface.CanJoin)
				return;
			if (Type == SurfaceType.ApertureVertical || surface.Type == SurfaceType.ApertureVertical)
				return;
			if (HasAlreadyJoin(this, surface))
				return;
			if (!HasJoinPlane(surface))
				return;
			if (Type == SurfaceType.ApertureHorizontal)
			{
				if (surface.Type == SurfaceType.Floor || surface.Type == SurfaceType.Ceil)
				{
					ExtraJointFloorApertureHorizontalSide(surface, this);
					return;
				}
			}
			if (Type == SurfaceType.Floor || Type == SurfaceType.Ceil)
			{
				if (surface.Type == SurfaceType.ApertureHorizontal)
				{
					ExtraJointFloorApertureHorizontalSide(this, surface);
					return;
				}
			}
		}

		/// <summary>
		/// Counterpart of GetConnectionForSurface seen from the other side: it searches the given
		/// surface's connections for the half whose opposite is owned by this surface.
		/// </summary>
		private ConnectionRegion GetConnectionRegion(Surface surface)
		{
			foreach (var region in surface.MainRegion.Connections)
			{
				var connectionRegion = region as ConnectionRegion;
				if (connectionRegion != null && connectionRegion.Opposite.OwnerSurface == this)
					return connectionRegion;
			}
			return null;
		}

		/// <summary>
		/// Works only between a vertical mural and a wall or another vertical mural that share a
		/// connection, where at least one construction has apertures. The check on the sum of
		/// connection counts rejects 1 + 1, so at least one side must also have some other
		/// connection. Each surface is tried as the mural in turn.
		/// </summary>
		public bool TryExtraJoinApertureVerticalSide(Surface surface)
		{
			if (this == surface || Construction == surface.Construction)
				return false;
			if (Type != SurfaceType.MuralVertical && surface.Type != SurfaceType.MuralVertical)
				return false;
			if (Type != SurfaceType.MuralVertical && Type != SurfaceType.Wall)
				return false;
			if (surface.Type != SurfaceType.MuralVertical && surface.Type != SurfaceType.Wall)
				return false;
			if (Construction.Apertures.Count == 0 && surface.Construction.Apertures.Count == 0)
				return false;
			int cnt1 = MainRegion.Connections.Count;
			int cnt2 = surface.MainRegion.Connections.Count;
			if (cnt1 == 0 || cnt2 == 0)
				return false;
			if (cnt1 + cnt2 < 3)
				return false;
			if (HasAlreadyJoin(this, surface))
				return false;
			var conRegion = GetConnectionRegion(surface);
			if (conRegion == null)
				return false;
			if (JoinApertureVerticalSide(conRegion, this, surface))
				return true;
			if (JoinApertureVerticalSide(conRegion, surface, this))
				return true;
			return false;
		}

		/// <summary>
		/// For each connection of the mural to a vertical aperture surface, projects that surface's
		/// area into surface2's master coordinates. It subtracts the result from both areas of the
		/// half of cRegion that lies on surface2, then invalidates the changed regions. Returns
		/// true if any such connection was found.
		/// </summary>
		private static bool JoinApertureVerticalSide(ConnectionRegion cRegion, Surface surface1, Surface surface2)
		{
			if (surface1.Type != SurfaceType.MuralVertical)
				return false;
			if (surface1.Construction.Apertures.Count == 0)
				return false;
			if (surface1.MainRegion.Connections.Count < 2)
				return false;
			var region2 = surface2.GetMasterSurface().MainRegion;
			bool result = false;
			foreach (var region in surface1.MainRegion.Connections)
			{
				var connectionRegion = region as ConnectionRegion;
				if (connectionRegion != null)
					if (connectionRegion.Opposite.OwnerSurface.Type == SurfaceType.ApertureVertical)
					{
						var region1 = connectionRegion.Opposite.OwnerSurface.MainRegion;
						var area = region2.GetSurfaceDirrect().Project(region1.Area, region1.Surface, true);
						if (cRegion.Surface == surface1)
						{
							cRegion.Opposite.FullArea.Subtract(area);
							cRegion.Opposite.Area.Subtract(area);
							cRegion.Opposite.InvalidateArea();
							surface2.MainRegion.InvalidateArea();
						}
						else
						{
							cRegion.FullArea.Subtract(area);
							cRegion.Area.Subtract(area);
							cRegion.InvalidateArea();
							surface2.MainRegion.InvalidateArea();
						}
						result = true;
					}
			}
			return result;
		}

		/// <summary>
		/// The aperture's construction must be a HalfAperture whose parent is an Aperture, or the
		/// cast throws. A zero depth leaves everything untouched.
		/// </summary>
		private static void ExtraJointFloorApertureHorizontalSide(Surface floor, Surface aperture)
		{
			var region1 = floor.GetMasterSurface().MainRegion;
			var region2 = aperture.GetMasterSurface().MainRegion;
			if (region1 == region2)
				return;
			var apertureDepth = ((Aperture)((HalfAperture)aperture.Construction).Parent).Depth;
			if (Math.Abs(apertureDepth - 0) < 0.00001)
				return;
			// The aperture's master area in floor coordinates is removed from the full area of
			// every floor connection before the regions are merged.
			var area = region1.GetSurfaceDirrect().Project(region2.Area, region2.GetSurfaceDirrect(), true);
			foreach (var region in region1.Connections)
			{
				var connectionRegion = region as ConnectionRegion;
				if (connectionRegion != null)
					connectionRegion.FullArea.Subtract(area);
			}
			region1.InvalidateArea();
			int cnt = region1.Slaves.Count;
			foreach (MainRegion slave in new ArrayList(region2.Slaves))
			{
				region2.Slaves.Remove(slave);
				region1.Slaves.Add(slave);
			}
			// Inserts the aperture region just before its former slaves, as JoinRegionsInternal
			// does.
			region1.Slaves.Insert(cnt, region2);
		}

		internal Surface GetMasterSurface()
		{
			if (!MainRegion.IsMaster)
				return MainRegion.MasterRegion.Surface;
			return this;
		}

		/// <summary>
		/// Two surfaces count as joined when they resolve to the same master surface, which
		/// includes a surface compared with itself.
		/// </summary>
		private static bool HasAlreadyJoin(Surface s1, Surface s2)
		{
			return s1.GetMasterSurface() == s2.GetMasterSurface();
		}

		/// <summary>
		/// The mirror of IsConnectiblePlane: only Same allows a join, with the same single retry in
		/// the reverse direction on Uncompatible.
		/// </summary>
		protected bool HasJoinPlane(Surface surface)
		{
			SamePlaneResults results = CheckForSamePlane(surface);
			switch (results)
			{
				case SamePlaneResults.Same:
					return true;
				case SamePlaneResults.Inversed:
					return false;
				case SamePlaneResults.Different:
					return false;
				case SamePlaneResults.Uncompatible:
					results = surface.CheckForSamePlane(this);
					switch (results)
					{
						case SamePlaneResults.Same:
							return true;
						case SamePlaneResults.Inversed:
							return false;
						case SamePlaneResults.Different:
							return false;
						case SamePlaneResults.Uncompatible:
							return false;
					}
					break;
			}
			return false;
		}

		internal bool JointSettingsInitialised
		{
			get
			{
				return m_jointSettings != null;
			}
		}

		public JointSettings JointSettings
		{
			get
			{
				return m_jointSettings;
			}
			set
			{
				m_jointSettings = value;
			}
		}

		/// <summary>
		/// Rebuilds the path segment by segment, mapping every point from the other surface's 2D
		/// through 3D into this surface's 2D; a null area yields an empty Area. Curve control
		/// points are mapped rather than the curves themselves, so a curved mapping gives an
		/// approximation.
		/// </summary>
		public Area Project(Area area, IProjector surface, bool global)
		{
			GeneralPath path = new GeneralPath();
			if (area == null)
				return new Area(path);
			PathIterator pIt = area.GetPathIterator(null);
			double[] coords = new double[6];
			while (!pIt.IsDone())
			{
				PathIteratorSeg type = pIt.CurrentSegment(coords);
				switch (type)
				{
					case PathIteratorSeg.MoveTo:
						Point2D p0 = new Point2D(coords[0], coords[1]);
						path.MoveTo(Project(p0, surface, global));
						break;
					case PathIteratorSeg.LineTo:
						Point2D p = new Point2D(coords[0], coords[1]);
						path.LineTo(Project(p, surface, global));
						break;
					case PathIteratorSeg.QuadTo:
						Point2D p1 = new Point2D(coords[0], coords[1]);
						Point2D p2 = new Point2D(coords[2], coords[3]);
						path.QuadTo(Project(p1, surface, global), Project(p2, surface, global));
						break;
					case PathIteratorSeg.CubicTo:
						p0 = new Point2D(coords[0], coords[1]);
						p1 = new Point2D(coords[2], coords[3]);
						p2 = new Point2D(coords[4], coords[5]);
						path.CurveTo(Project(p0, surface, global), Project(p1, surface, global), Project(p2, surface, global));
						break;
					case PathIteratorSeg.Close:
						path.Clone();
						break;
				}
				pIt.Next();
			}
			return new Area(path);
		}

		/// <summary>
		/// With global false the point is still lifted through the other surface's global matrix,
		/// but this surface's inverse matrix is skipped.
		/// </summary>
		public Point2D Project(Point2D p2d, IProjector surface, bool global)
		{
			Point3D p = surface.TransformTo3D(p2d);
			if (global)
				return Project(p);
			return ProjectLocal(p);
		}

		public override string ToString()
		{
			return GetType().Name + " " + m_index;
		}

		/// <summary>
		/// Subclass mapping in the construction's local frame, before GlobalMatrix is applied.
		/// </summary>
		public abstract Point3D TransformTo3DLocal(Point2D p);

		public abstract Point2D ProjectLocal(Point3D p);

		public abstract Vector3D GetNormalAtLocal(Point2D p);

		public abstract Area Project(Region region);

		public abstract bool Reversed { get; }

		/// <summary>
		/// Uncompatible tells callers to repeat the question from the other surface.
		/// </summary>
		protected abstract SamePlaneResults CheckForSamePlane(Surface surface);

		protected abstract void OnDisconnectAll();

		protected abstract void BreakeJointInternal();

		protected abstract void InnerJoin(Surface surface);

		public abstract Plane GetPlaneAt(Point2D p);

		public abstract void Cut(LightPlane cutPlane, bool cutPlaneReversed, Directions cutDirection = Directions.Clockwise);

		public abstract double GetThickness(Point2D p, bool getFillRegionByDefault = false);

		public abstract void OnUpdate();

		/// <summary>
		/// Falls back to the identity when there is no construction, matching how TransformTo3D
		/// behaves.
		/// </summary>
		protected ITransform3D GlobalTransform
		{
			get
			{
				if (Construction != null)
					return Construction.GlobalMatrix;
				return IdentityTransform.Instance;
			}
		}

		public void Invalidate()
		{
			foreach (CornerEdge edge in CornerEdges)
				edge.InvalidateLocation();
		}

		protected enum SamePlaneResults
		{
			Same,
			Inversed,
			Different,
			Uncompatible
		}

		/// <summary>
		/// Moves the slave's own slaves to the end of the master's list and inserts the slave just
		/// before them. For example, master [A, B] and slave [C] give [A, B, slave, C].
		/// </summary>
		protected static void JoinRegionsInternal(MainRegion master, MainRegion slave)
		{
			//move all slaves
			int cnt = master.Slaves.Count;
			foreach (MainRegion region in new ArrayList(slave.Slaves))
			{
				slave.Slaves.Remove(region);
				master.Slaves.Add(region);
			}
			master.Slaves.Insert(cnt, slave);
		}

		public CornerEdgeCollection CornerEdges
		{
			get
			{
				return m_cornerEdges;
			}
		}


		/// <summary>
		/// Reading m_globalIndex overwrites the shared static counter, so the last surface
		/// deserialized decides where new numbering continues. m_fillRegionTilesThickness is not
		/// stored and is recomputed on first read, and corner edges default to an empty collection
		/// when absent.
		/// </summary>
		protected Surface(SerializationInfo info, StreamingContext context)
		{
			m_association = info.GetValue("m_association", typeof(object));
			m_canJoin = info.GetBoolean("m_canJoin");
			m_connectibleSurface = info.GetBoolean("m_connectibleSurface");
			m_face = (ConstructionFace)info.GetValue("m_face", typeof(ConstructionFace));
			m_globalIndex = info.GetInt32("m_globalIndex");
			m_index = info.GetInt32("m_index");
			m_jointSettings = (JointSettings)info.GetValue("m_jointSettings", typeof(JointSettings));
			m_mainRegion = (MainRegion)info.GetValue("m_mainRegion", typeof(MainRegion));
			m_type = (SurfaceType)info.GetValue("m_type", typeof(SurfaceType));
			SerializationInfoEx infoEx = new SerializationInfoEx(info);
			m_cornerEdges = infoEx.GetValue<CornerEdgeCollection>("m_cornerEdges", new CornerEdgeCollection());
		}

		/// <summary>
		/// Keys must match those read by the deserialization constructor.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_association", m_association);
			info.AddValue("m_canJoin", m_canJoin);
			info.AddValue("m_connectibleSurface", m_connectibleSurface);
			info.AddValue("m_face", m_face);
			info.AddValue("m_globalIndex", m_globalIndex);
			info.AddValue("m_index", m_index);
			info.AddValue("m_jointSettings", m_jointSettings);
			info.AddValue("m_mainRegion", m_mainRegion);
			info.AddValue("m_type", m_type);
			info.AddValue("m_cornerEdges", m_cornerEdges);
		}

		internal void InvalidateLocation()
		{
			foreach (CornerEdge edge in CornerEdges)
				edge.InvalidateLocation();
		}

		internal void OnSetRoom()
		{
		}

		internal void OnResetRoom()
		{
		}

		public int GetID()
		{
			return m_index;
		}

		/// <summary>
		/// Takes the next value of the shared counter; a counter of 5 gives index 5 and leaves 6.
		/// </summary>
		public void UpdateIDInternal()
		{
			m_index = m_globalIndex++;
		}

		private static int m_globalIndex = 1;
		private int m_index;
		private double m_fillRegionTilesThickness;
		private ConstructionFace m_face;
		private object m_association;
		private SurfaceType m_type;
		/// <summary>
		/// Created by the constructor and owned by this surface for its whole life; the MainRegion
		/// receives this surface as its owner.
		/// </summary>
		private readonly MainRegion m_mainRegion;
		private JointSettings m_jointSettings;
		/// <summary>
		/// New surfaces may connect and join until these flags are cleared.
		/// </summary>
		private bool m_connectibleSurface = true;
		private bool m_canJoin = true;
		CornerEdgeCollection m_cornerEdges = new CornerEdgeCollection();

		protected Surface(SurfaceType type)
		{
			Type = type;
			m_mainRegion = new MainRegion(this);
			m_index = m_globalIndex++;
		}


		/// <summary>
		/// The association is deep-cloned when possible, otherwise cloned through ICloneable, and
		/// otherwise shared. The index is copied, so the clone reports the same ID. The face and
		/// main region go through mapDict so that shared references map to the same copies, corner
		/// edges are copied only when AbstractChild.CopyEdges is set, and the thickness cache is
		/// carried over.
		/// </summary>
		protected Surface(Surface srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(srcObj, mapDict)
		{
			if (srcObj.m_association is DeepCloneable deepCloneable)
				m_association = deepCloneable.DeepClone(mapDict);

			if (m_association == null)
				if (srcObj.m_association is ICloneable)
					m_association = ((ICloneable)srcObj.m_association).Clone();
			if (m_association == null)
				m_association = srcObj.m_association;
			m_canJoin = srcObj.m_canJoin;
			m_connectibleSurface = srcObj.m_connectibleSurface;
			m_face = CopyIfNotNull(srcObj.m_face, mapDict);
			m_index = srcObj.m_index;
			m_jointSettings = srcObj.m_jointSettings?.Clone();
			m_mainRegion = (MainRegion)srcObj.m_mainRegion.DeepClone(mapDict);
			m_type = srcObj.m_type;
			if (AbstractChild.CopyEdges)
			{
				foreach (var edge in new List<CornerEdge>(srcObj.m_cornerEdges))
					m_cornerEdges.Add((CornerEdge)edge.DeepClone(mapDict));
			}
			m_fillRegionTilesThickness = srcObj.m_fillRegionTilesThickness;
		}
	}
}
