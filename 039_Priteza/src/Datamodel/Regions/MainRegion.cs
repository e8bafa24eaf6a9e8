/*
 * Holds the top-level region of a surface. It owns connection, technical and cosmetic child
 * regions, extra areas added to the fill, and a master/slave link to other main regions. Child
 * areas are rebuilt lazily: invalidation marks regions, and CalculateChildrenArea reshapes them in
 * order, clipping each against Area, connections, extra areas and cosmetic regions handled before
 * it. A master's Area merges its own full area with its slaves' shapes, while a slave's Area is
 * empty. The area without external joints shrinks the region by a joint width chosen from the
 * surface's construction and, inside a room, cuts a strip along the floor line.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using static Priteza.Datamodel.Document.Updator;
using Priteza.Geom3D;
using System.Linq;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiles.Tiling;

namespace Priteza.Datamodel.Regions
{
	[Serializable]
	public class MainRegion : FilledRegion
	{
		#region Fields
		/// <summary>
		/// Visible connections are removed from the area without external joints and from later
		/// children during reshaping; a connection itself is clipped to Area.
		/// </summary>
		private readonly RegionCollection m_connections;
		private readonly RegionCollection m_technicalRegions;
		private readonly ExtraAreaCollection m_extraAreas;

		private Surface? m_surface = null;
		private Area? m_areaWithoutExternalJoints = null;

		/// <summary>
		/// Null means this region is a master (see IsMaster); it is set through SetMasterRegion
		/// when a MainRegionCollection takes this region.
		/// </summary>
		private MainRegion? m_masterRegion;
		/// <summary>
		/// The insert, remove and clear hooks of this collection keep each slave's master link
		/// pointing back here.
		/// </summary>
		private readonly MainRegionCollection m_slaves;

		private Point2D m_gridOrigin = Point2D.Zero;
		#endregion

		#region Creators
		/// <summary>
		/// The surface-based constructor chains here, so every collection is created with this
		/// region as its owner.
		/// </summary>
		private MainRegion()
		{
			m_connections = new RegionCollection(this);
			m_slaves = new MainRegionCollection(this);
			m_extraAreas = new ExtraAreaCollection(this);
			m_technicalRegions = new RegionCollection(this);
		}

		internal MainRegion(Surface surface) 
			: this()
		{
			m_surface = surface;
		}
		#endregion

		#region Properties

		public RegionCollection Connections
		{
			get { return m_connections ; }
		}
		

		public RegionCollection TechnicalRegions
		{
			get { return m_technicalRegions; }
		}


		public Point2D GridOrigin
		{
			get { return m_gridOrigin; }
			set { m_gridOrigin = value; }
		}


		public ExtraAreaCollection ExtraAreas
		{
			get { return m_extraAreas; }
		}
		#endregion

		#region Overrides

		public override Surface? Surface
		{
			get { return GetSurfaceDirrect(); }
		}

		/// <summary>
		/// Clones Area and subtracts each slave's FullArea, so the parts that slaves added to a
		/// master's merged area are taken out again; returns null when Area is null.
		/// </summary>
		public Area? GetAreaWithoutSlaves()
		{
			if (Area == null)
				return null;
			Area area = Area.Clone();
			foreach (MainRegion slave in Slaves)
			{
				if (slave.FullArea != null)
					area.Subtract(slave.FullArea);
			}
			return area;
		}

		/// <summary>
		/// Stores js on the surface when no joint settings were set yet, or when any of the five
		/// joint widths differs by more than 0.00001; otherwise the stored settings stay. The
		/// result is then recomputed from the surface's settings by the AreaWithoutExternalJoints
		/// getter.
		/// </summary>
		internal Area? GetAreaWithoutExternalJoints(JointSettings js)
		{
			Surface surf = GetSurfaceDirrect();
			if (!surf.JointSettingsInitialised)
			{
				surf.JointSettings = js;
			}
			else
			{
				JointSettings oldSettings = surf.JointSettings;
				// Example: a stored ToWallJoint of 2.0 against a given 2.000005 differs by
				// 0.000005, so with the other widths equal the stored settings are kept.
				if (System.Math.Abs(oldSettings.DefaultExternalJoint - js.DefaultExternalJoint) > 0.00001 ||
					System.Math.Abs(oldSettings.ToFloorJoint - js.ToFloorJoint) > 0.00001 ||
					System.Math.Abs(oldSettings.ToHalfApertureJoint - js.ToHalfApertureJoint) > 0.00001 ||
					System.Math.Abs(oldSettings.ToMuralJoint - js.ToMuralJoint) > 0.00001 ||
					System.Math.Abs(oldSettings.ToWallJoint - js.ToWallJoint) > 0.00001 )
					surf.JointSettings = js;
			}

			return AreaWithoutExternalJoints;
		}

		/// <summary>
		/// Returns 0 when there is no surface; otherwise uses the surface's own joint settings.
		/// </summary>
		public double CalculateOuterJoint()
		{
			if (Surface == null)
				return 0;

			return CalculateOuterJoint(Surface.JointSettings);
		}

		/// <summary>
		/// Takes the tiling schema from the surface's main region fill, either directly from a
		/// TiledRegion or from the bottom section of a WallTileBoardRegion. Returns 0 when that
		/// bottom section is not a TilingSection, when no schema is found, when settings are null
		/// or when the schema has no main tile.
		/// </summary>
		public double CalculateOuterJoint(JointSettings? settings)
		{
			double joint = 0;
			TiledRegion? region = Surface.MainRegion.FillRegion as TiledRegion;
			TilingSchema? shema = null;
			if (region == null)
			{
				WallTileBoardRegion? subRegion = Surface.MainRegion.FillRegion as WallTileBoardRegion;
				if (subRegion != null)
				{
					var section = subRegion.GetBottomSection() as TilingSection;
					if (section != null)
					{
						shema = section.TilingSchema;
					}
					else
					{
						return joint;
					}
				}
			}
			else
			{
				shema = region.TilingSchema;
			}
			if (settings != null && shema != null && shema.MainTile != null)
			{
				joint = settings.CalculateOuterJoint(shema.MainTile);
			}

			return joint;
		}

		/// <summary>
		/// Recomputed on every read through ValidateAreaWithoutExternalJoints; the field only keeps
		/// the last result.
		/// </summary>
		public Area? AreaWithoutExternalJoints
		{
			get
			{
				ValidateAreaWithoutExternalJoints();
				return m_areaWithoutExternalJoints;
			}
		}

		/// <summary>
		/// Picks the joint width by construction type. Walls, floors, murals and half apertures
		/// each use their own setting, roof bevels derive it from the main tile, and anything else
		/// uses DefaultExternalJoint. The tests run in this order, so a type that matches several
		/// of them takes the first.
		/// </summary>
		public double GetOuterJoint(JointSettings settings)
		{
			double joint;
			Construction? construction = GetSurfaceDirrect().Construction;
			if (construction is Wall)
				joint = settings.ToWallJoint;
			else if (construction is RoomFloor)
				joint = settings.ToFloorJoint;
			else if (construction is Mural)
				joint = settings.ToMuralJoint;
			else if (construction is HalfAperture)
				joint = settings.ToHalfApertureJoint;
			else if (construction is RoofBevel)
				joint = CalculateOuterJoint(settings);
			else
				joint = settings.DefaultExternalJoint;
			return joint;
		}

		/// <summary>
		/// Clones Area, removes visible connections, then shrinks the outline by the outer joint
		/// through a negative scale. When the region belongs to a room, it also removes a strip
		/// where the surface meets the floor.
		/// </summary>
		public Area? CalculateAreaWithoutExternalJoints(JointSettings settings)
		{
			Surface surface = GetSurfaceDirrect();
			double joint = GetOuterJoint(settings);
			Area area = Area.Clone();
			foreach (Region conn in Connections)
			{
				if (!conn.IsHidden)
					area.Subtract(conn.FullArea);
			}
			Area? newArea = ShapeScaler.ScaleShapeProtected(area, -joint);
			if (Room != null)
			{
				if (surface is PlaneSurface)
				{
					LightPlane groundPlane = (LightPlane)Room.Floor.Surface.GlobalPlane;
					PlaneSurface planeSurface = (PlaneSurface)surface;
					LightPlane securePlane = (LightPlane)planeSurface.GlobalPlane;
					StreightLine3D? intersection = LightPlane.Intersect(groundPlane, securePlane);
					if (intersection != null)
					{
						if (!(surface.Construction.Group is ShowerDrainGroup))
						{
							// Projects the floor line into surface coordinates and removes a
							// rectangle centred on it, 200000 long and 2 × ToFloorJoint wide. For
							// example, ToFloorJoint 3 removes a band 6 wide. Constructions in a
							// ShowerDrainGroup keep that band.
							Point2D p1 = planeSurface.Project(intersection.P1);
							Point2D p2 = planeSurface.Project(intersection.P2);
							Vector2D dir = p1 - p2;
							dir.Normalize();
							Vector2D norm = dir.Normal();
							dir = dir * 100000;
							norm = norm * settings.ToFloorJoint;
							GeneralPath path = new GeneralPath();
							path.MoveTo(p1 + norm + dir);
							path.LineTo(p1 - norm + dir);
							path.LineTo(p1 - norm - dir);
							path.LineTo(p1 + norm - dir);
							path.ClosePath();
							newArea.Subtract(new Area(path));
						}
					}
				}
				else
				{
					// For a curved surface whose global base plane has the same normal as the
					// floor, the distance along the floor normal puts the floor at y = -distance.
					// A band ToWallJoint high and 200000 long is removed above it; for example,
					// distance 10 and ToWallJoint 2 remove y from -10 to -8.
					CurvedSurface cSurface = (CurvedSurface)surface;
					Plane pln = cSurface.BasePlane.Clone();
					pln.Transform(cSurface.Construction.GlobalMatrix);
					Plane gnp = Room.Floor.Surface.GlobalPlane;
					if (pln.Normal == gnp.Normal)
					{
						double distance = (pln.BasePoint - gnp.BasePoint) * gnp.Normal;
						Point2D center = new Point2D(0, -distance);
						Vector2D longAxis = new Vector2D(100000, 0);
						Vector2D shortAxis = new Vector2D(0, settings.ToWallJoint);
						GeneralPath path = new GeneralPath();
						path.MoveTo(center + longAxis);
						path.LineTo(center + shortAxis + longAxis);
						path.LineTo(center + shortAxis - longAxis);
						path.LineTo(center - longAxis);
						path.ClosePath();
						newArea.Subtract(new Area(path));
					}
				}
			}
			return newArea;
		}

		/// <summary>
		/// Always recalculates from the surface's current joint settings.
		/// </summary>
		private void ValidateAreaWithoutExternalJoints()
		{
			JointSettings js = GetSurfaceDirrect().JointSettings;
			m_areaWithoutExternalJoints = CalculateAreaWithoutExternalJoints(js);
		}

		// Вычисляется geometry area
		public override void CalculateChildrenArea()
		{
			// Order is connections, technical, cosmetic, then fill. While true, regions with a
			// valid area are skipped. The first region that is reshaped clears the flag, and every
			// region after it is reshaped too, because later regions are clipped by earlier ones.
			bool secondPart = true;
			ReshapeRegions(Connections, ref secondPart);
			ReshapeRegions(TechnicalRegions, ref secondPart);

			ReshapeRegions(CosmeticRegions, ref secondPart);
			// страховочный иф в случае вызова из дочки
			if (FillRegion != null)
				ReshapeRegion(FillRegion, ref secondPart);
		}

		protected override void InvalidateChildrenArea()
		{
			foreach (Region region in Connections)
				region.InvalidateArea();

			foreach (Region region in TechnicalRegions)
				region.InvalidateArea();

			base.InvalidateChildrenArea();
		}

		/// <summary>
		/// Invalidates invalidRegion and the children after it, connections first, then technical
		/// regions. If invalidRegion is not among them, the base class is passed the same region;
		/// otherwise all base children are invalidated, since they come later in the reshape order.
		/// </summary>
		protected override void InvalidateChildrenArea(Region invalidRegion)
		{
			// Stays true until invalidRegion is met; while true, earlier regions are skipped.
			bool all = true;
			foreach (Region region in Connections)
			{
				if (region == invalidRegion)
					all = false;
				else if (all)
					continue;
				region.InvalidateArea();
			}

			foreach (Region region in TechnicalRegions)
			{
				if (region == invalidRegion)
					all = false;
				else if (all)
					continue;
				region.InvalidateArea();
			}

			if (all)
				base.InvalidateChildrenArea(invalidRegion);
			else
				base.InvalidateChildrenArea();
		}

		protected override void OnFreeExtraMemory()
		{
			base.OnFreeExtraMemory();
			foreach (Region conn in Connections)
				conn.FreeExtraMemory();
		}

		/// <summary>
		/// On a plane surface, a master's Area is its full area plus extras, joined with each
		/// slave's full area plus extras projected onto this surface with edge points rounded. On
		/// other surfaces it is a clone of FullArea. A slave gets an empty Area, so only the master
		/// carries the merged shape.
		/// </summary>
		protected override void OnValidateArea()
		{
			if (IsMaster)
			{
				if (Surface is PlaneSurface)
				{
					Area masterArea = GetFullAreaPlusExtra();
					foreach (MainRegion subregionale in Slaves)
					{
						Area m_SubregionAreaRemapped = GetSurfaceDirrect().Project((Area)subregionale.GetFullAreaPlusExtra(), subregionale.GetSurfaceDirrect(), true);
						m_SubregionAreaRemapped.RoundEdgePoints();
						masterArea.Add(m_SubregionAreaRemapped);
					}
					SetArea(masterArea);
				}
				else // <- CurvedSurface is handled differently
				{
					SetArea(FullArea.Clone());
				}
			}
			else
				SetArea(new Area());
		}

		/// <summary>
		/// Returns null when FullArea is null; extras are added to a clone, so FullArea itself is
		/// unchanged.
		/// </summary>
		internal Area? GetFullAreaPlusExtra()
		{ 
			Area? area = FullArea?.Clone();
			if (area != null)
			{ 
				foreach (ExtraArea extraArea in ExtraAreas)
					area.Add(extraArea.Area);			
			}

			return area;
		}

		#region Area processing functions
		private void ReshapeRegions(RegionCollection regions, ref bool skipValid)
		{
			foreach (Region region in regions)
				ReshapeRegion(region, ref skipValid);
		}

		// Should be called in order from bottom (FillRegion) to top (SubRegions)
		private void ReshapeRegion(Region regionToProcess, ref bool skipValid)
		{
			// Once any region is reshaped, the shared flag is false and all later regions are
			// reshaped even when valid. Hidden regions get an empty area.
			if (skipValid && regionToProcess.IsAreaValid)
				return;
			skipValid = false;
			if (regionToProcess.IsHidden)
			{
				regionToProcess.SetArea(new Area());
				return;
			}
			Area? regionArea;
			// The fill region starts from this region's Area; every other region starts from its
			// own FullArea.
			if (regionToProcess == FillRegion)
				regionArea = Area?.Clone(); // keep areavariable intact!
			else
				regionArea = regionToProcess.FullArea?.Clone();

			if (regionArea == null)
				return;

			// For technical regions other than electrical ones, connection regions are passed over
			// unless their opposite surface belongs to a half aperture.
			bool isMainTech = !(regionToProcess is TechnicalRegion) || ((TechnicalRegion)regionToProcess).TechnicalType == TechnicalRegionTypes.Electrical;
			bool isConnection = false;
			foreach (Region testedRegion in Connections)
			{
				if (!isMainTech)
					if (testedRegion is ConnectionRegion connRegion)
					{
						if (!(connRegion.Opposite?.Surface?.Construction is HalfAperture))
							continue;
					}
				// A connection is clipped to Area and ends the loop. Visible connections listed
				// before it were already subtracted, so connections do not overlap.
				if (regionToProcess == testedRegion)
				{
					regionArea.Intersect(Area);
					isConnection = true;
					break;
				}
				else if (!testedRegion.IsHidden)
				{
					regionArea.Subtract(testedRegion.FullArea);
				}
			}

			// The fill region receives every extra area. Other non-technical regions receive only
			// the parts of extra areas that overlap their FullArea, and are then clipped to Area.
			if (!isConnection)
			{
				if (regionToProcess == FillRegion)
				{
					foreach (ExtraArea extraArea in ExtraAreas)
						regionArea.Add(extraArea.Area);
				}
				else
				{
					if (!(regionToProcess is TechnicalRegion) && regionToProcess.FullArea != null)
					{
						foreach (ExtraArea extraArea in ExtraAreas)
						{
							if (extraArea.Area != null)
							{
								Area? area = extraArea.Area.Clone();
								area.Intersect(regionToProcess.FullArea);
								// Overlaps of 100 square units or less are dropped; for example, a
								// 5 × 20 piece is not added.
								if (!area.IsEmpty() && area.CalculateArea() > 100.0)
									regionArea.Add(area);
							}
						}
					}
					regionArea.Intersect(Area);
				}

				// Non-technical regions lose visible cosmetic regions listed before them;
				// technical regions keep their shape over cosmetic ones.
				if (!(regionToProcess is TechnicalRegion))
				{
					// use only regions that were aready processed (= are under this region in hierarhy)
					foreach (Region testedRegion in CosmeticRegions)
					{
						if (regionToProcess == testedRegion)
							break;
						if (!testedRegion.IsHidden)
							regionArea.Subtract(testedRegion.FullArea);
					}
				}
			}

			// A shape in a wrong state is replaced by an empty area, and the result is cleaned
			// before it is stored.
			if (regionArea.IsWrongState())
				regionArea = new Area();

			regionToProcess.SetArea(AreaTools.CleanShape(regionArea));
		}
		#endregion

		public Surface? GetSurfaceDirrect()
		{
			return m_surface;
		}

		/// <summary>
		/// Adds connections through AddRegionsInHierarhy. Technical regions are inserted at the
		/// index the fill region had before connections were added, or appended when there is no
		/// fill region.
		/// </summary>
		public override ICollection<Region> RegionsInHiererhy
		{
			get
			{
				List<Region> result = (List<Region>)base.RegionsInHiererhy;
				int fillRegionIndex = FillRegion == null ? -1 : result.IndexOf(FillRegion);
				AddRegionsInHierarhy(Connections, result);
				if (fillRegionIndex >= 0)
					result.InsertRange(fillRegionIndex, TechnicalRegions);
				else
					result.AddRange(TechnicalRegions);
				return result;
			}
		}
		#endregion

		#region Current Region
		public Region? CurrentRegion
		{
			get { return GetLastCurrentRegion(); }
			// Marks the value as current and invalidates CurRegion.
			set
			{
				value.MadeCurrent();
				CurRegion.Invalidate();
			}
		} 
		#endregion

		#region Room
		public Room? Room
		{
			get { return GetSurfaceDirrect().Room; }
		} 
		#endregion

		#region MasterSlaves
		public MainRegion? MasterRegion
		{
			get { return m_masterRegion; }
		}

		/// <summary>
		/// Invalidates both regions so their areas are rebuilt, then disconnects all connections of
		/// this region's surface while it is linked as a slave.
		/// </summary>
		internal void SetMasterRegion(MainRegion master)
		{
			master.InvalidateArea();
			InvalidateArea();
			m_masterRegion = master;
			Surface.DisconnectAllConnections();
		}

		/// <summary>
		/// With no master, only invalidates itself. Otherwise it invalidates both regions, clears
		/// the link, and connects this surface (second argument false) to the opposite surface of
		/// each connection region of the former master.
		/// </summary>
		internal void RemoveMasterRegion()
		{
			if (m_masterRegion == null)
			{
				InvalidateArea();
				return;
			}
			MasterRegion.InvalidateArea();
			InvalidateArea();
			MainRegion tmp = MasterRegion;
			m_masterRegion = null;
			foreach (Region region in tmp.Connections)
			{
				if (region is ConnectionRegion)
				{
					ConnectionRegion cregion = (ConnectionRegion)region;
					GetSurfaceDirrect().Connect(cregion.Opposite.Surface, false);
				}
			}
		}

		public bool IsMaster
		{
			get { return MasterRegion == null; }
		}

		public MainRegionCollection Slaves
		{
			get { return m_slaves; }
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Connections, master, slaves and surface are read directly. Extra areas, grid origin and
		/// technical regions are read through SerializationInfoEx, with new empty collections or
		/// Point2D.Zero supplied as defaults.
		/// </summary>
		protected MainRegion(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_connections = (RegionCollection)info.GetValue("m_connections", typeof(RegionCollection));
			m_masterRegion = (MainRegion)info.GetValue("m_masterRegion", typeof(MainRegion));

			m_slaves = (MainRegionCollection)info.GetValue("m_slaves", typeof(MainRegionCollection));
			m_surface = (Surface)info.GetValue("m_surface", typeof(Surface));

			SerializationInfoEx siex = new SerializationInfoEx(info);
			m_extraAreas = siex.GetValue("m_extraAreas", new ExtraAreaCollection(this));
			m_gridOrigin = siex.GetValue("m_gridOrigin", Point2D.Zero);
			m_technicalRegions = siex.GetValue("m_technicalRegions", new RegionCollection(this));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_connections", m_connections);
			info.AddValue("m_masterRegion", m_masterRegion);
			info.AddValue("m_slaves", m_slaves);
			info.AddValue("m_surface", m_surface);
			info.AddValue("m_extraAreas", m_extraAreas);
			info.AddValue("m_gridOrigin", m_gridOrigin);
			info.AddValue("m_technicalRegions", m_technicalRegions);
		}

		/// <summary>
		/// Gives each slave a copy of the master's tiled or textured fill when the slave has a
		/// construction, CheckSimilarMaterial holds and HaveSurfaceSimilarMaterial does not.
		/// Masters without slaves, without a surface or with another fill type are left unchanged.
		/// </summary>
		[OnDeserialized()]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			if (m_slaves == null || m_slaves.Count == 0 || m_surface == null)
				return;
			var tiledFill = FillRegion as TiledRegion;
			var texturedFill = FillRegion as TexturedRegion;
			if (tiledFill == null && texturedFill == null)
				return;
			// Don't call this code for WallTileBoard.
			// for WallTileBoard.all fillregions of slaves always are null
			// WallTileBoardRegion.m_tilingSchemas has only one item

			foreach (MainRegion slave in m_slaves)
			{
				if (slave.Surface?.Construction != null && m_surface.CheckSimilarMaterial(slave.Surface) && !m_surface.HaveSurfaceSimilarMaterial(slave.Surface))
				{
					if(tiledFill != null)
						slave.FillRegion = new TiledRegion(tiledFill.TilingSchema.Clone(), tiledFill.JointSettings.Clone());
					else if (texturedFill != null)
						slave.FillRegion = texturedFill.Clone();
				}
			}
		}
		#endregion

		#region Helper functions
		/// <summary>
		/// Fails when any connection has a different parent or is itself invalid; technical regions
		/// are not checked here.
		/// </summary>
		public override bool IsValid()
		{
			foreach (Region child in Connections)
			{
				if (child.ParentRegion != this)
					return false;
				if (!child.IsValid())
					return false;
			}
			return base.IsValid();
		}

		/// <summary>
		/// A slave's invalidation spreads to its master, because the master's Area includes the
		/// slave's projected shape.
		/// </summary>
		protected override void OnInvalidateArea()
		{
			base.OnInvalidateArea();

			if (!IsMaster)
				MasterRegion.InvalidateArea();
		}

		public bool IsConnected()
		{
			return Connections.Count > 0;
		}

		/// <summary>
		/// Joins the connections' areas and removes them from Area. The region counts as fully
		/// connected when what is left is under 1 unit wide or high, or covers under 1 square unit;
		/// for example, a 0.5 × 300 sliver still counts.
		/// </summary>
		public bool IsFullConnected()
		{
			Area connectionsArea = new Area();
			foreach (Region connection in Connections)
			{
				connectionsArea.Add(connection.Area);
			}
			Area areaWithoutConnections = new Area(Area);
			areaWithoutConnections.Subtract(connectionsArea);
			var bounds = areaWithoutConnections.GetBounds();
			if (bounds.Width < 1 || bounds.Height < 1)
				return true;

			return areaWithoutConnections.CalculateArea() < 1; //1 mm2
		}

		/// <summary>
		/// Walks the main region's hierarchy, skipping filled regions and empty areas, and returns
		/// the one with the largest area, or null when none qualify.
		/// </summary>
		public Region? GetBiggestRegion()
		{
			double minLeft = double.MinValue;
			Region? result = null;
			foreach (Region subregion in MainRegion.RegionsInHiererhy)
			{
				if (subregion is FilledRegion || Area.IsNullOrEmpty(subregion.Area))
					continue;
				double area = subregion.Area.CalculateArea();
				if (area > minLeft)
				{
					minLeft = area;
					result = subregion;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the first tiled or textured region, in hierarchy order, whose area approximately
		/// contains the point, or null.
		/// </summary>
		public Region? GetRegionAtPoint(Point2D point)
		{
			return RegionsInHiererhy.Where(region => region is TiledRegion || region is TexturedRegion).FirstOrDefault(region => region.Area.ApproximateContains(point));
		}

		public void ClearSelection()
		{
			foreach (var region in RegionsInHiererhy.OfType<VisibleRegion>())
				region.Selected = false;
		}

		public IEnumerable<VisibleRegion> GetSelectedRegions()
		{
			// ToList materializes the result, so later selection changes do not alter the returned
			// sequence.
			return RegionsInHiererhy.OfType<VisibleRegion>().Where(vRegion => vRegion.Selected).ToList();
		}
		#endregion

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new MainRegion(this, mapDict);
		}

		/// <summary>
		/// Collections are rebuilt with this copy as owner, iterating snapshots of the source
		/// lists. Children, master, slaves and surface are cloned through mapDict, so objects
		/// shared in the source map to a single copy.
		/// </summary>
		protected MainRegion(MainRegion srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			m_connections = new RegionCollection(this);
			foreach (Region src in new List<Region>(srcObj.m_connections))
			{
				m_connections.AddSilent((Region)src.DeepClone(mapDict));
			}

			m_technicalRegions = new RegionCollection(this);
			foreach (Region src in new List<Region>(srcObj.m_technicalRegions))
			{
				m_technicalRegions.AddSilent((Region)src.DeepClone(mapDict));
			}

			m_extraAreas = new ExtraAreaCollection(this);
			foreach (ExtraArea src in srcObj.m_extraAreas)
			{
				m_extraAreas.AddSilent((ExtraArea)src.DeepClone(mapDict));
			}

			m_masterRegion = srcObj.m_masterRegion != null ? (MainRegion)srcObj.m_masterRegion.DeepClone(mapDict) : null;
			m_areaWithoutExternalJoints = srcObj.m_areaWithoutExternalJoints != null ? srcObj.m_areaWithoutExternalJoints.Clone() : null;

			m_slaves = new MainRegionCollection(this);
			foreach (MainRegion src in new List<MainRegion>(srcObj.m_slaves))
			{
				m_slaves.AddSilent((MainRegion)src.DeepClone(mapDict));
			}

			m_surface = (Surface?)srcObj.m_surface.DeepClone(mapDict);
		}
	}
}
