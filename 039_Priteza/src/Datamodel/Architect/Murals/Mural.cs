/*
 * Models a thick mural inside a room and reshapes its faces to the roof. Update rebuilds the cap
 * and side surfaces, and each rebuild runs RoofCut, which cuts the chosen faces by one overlapping
 * wall roof bevel, by the diagonal planes of triangular roof-corner murals, and by the room
 * ceiling. Room membership is pushed down to the faces when the mural or a face is added or
 * removed. Deep cloning sets RoomElement.DisconnectObjectsBeforeCloning. Each DeepCloneHelper
 * disconnects the source before the copy constructor runs, and the copy constructor then restores
 * the source, so DisconnectMural must come before RestoreMuralConnections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Architect.Murals
{
	/// <summary>
	/// Mural builds internal structure of the room.
	/// </summary>
	/// <remarks>
	/// Mural is created with given floor area/shape.
	/// It is made vertical (5 sides), thick and joint to the floor and ceiling of the room.
	/// Mural can be beveled to meet roof surfaces.
	/// Mural faces (except top and bottom) can be marked as aperturable.
	/// </remarks>
	[Serializable]
	public class Mural : Construction
	{
		#region Fields
		/// <summary>
		/// Tolerance of the size and height checks, in mm.
		/// </summary>
		protected const double PrecisionError = 0.001;

		/// <summary>
		/// Angle of a mural that is not turned.
		/// </summary>
		protected const double RotationNull = 0;


		private bool m_skipTilingPlans;
		private bool m_optimizeHeight;
		private bool m_disable3DTilesForMurals;
		private bool m_forbidAutoTiling;
		/// <summary>
		/// Not serialized, so Hidden reads false again after deserialization, whatever it was
		/// before saving.
		/// </summary>
		[NonSerialized]
		private bool m_hidden;
		/// <summary>
		/// Holds what DisconnectMural returned until RestoreMuralConnections uses it and sets it
		/// back to null; a non-null value means the source is disconnected and waiting to be
		/// restored.
		/// </summary>
		private global::Priteza.Datamodel.ExternalManagment.SerializingManager.MuralRestorationData m_muralRestorationData = null; 

		/// <summary>
		/// Defaults to true both here and when an older stream has no value for it.
		/// </summary>
		private bool m_showDimensionsInOutput = true;
		/// <summary>
		/// DeepClone clears this on the source for the length of the clone, so the copy constructor
		/// does not deep-clone the source's Connector; it is set back to true in a finally block.
		/// </summary>
		internal bool m_cloneConnetor = true;
		#endregion


		#region Constructors  --------------------------------------------------------------------

		public Mural()
		{
            BuildingMaterial = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.ConstructionMaterialManager.GetDefaultMuralBuildingMaterial();
		}

		protected Mural(Area shape)
            : base(1000, shape)
		{
            BuildingMaterial = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.ConstructionMaterialManager.GetDefaultMuralBuildingMaterial();
		}

        /// <summary>
        /// The base construction is built on the horizontal plane through the origin, spanned by
        /// the X and Y axes.
        /// </summary>
        protected Mural(bool createCaps)
            : base(new global::Priteza.Geom3D.Plane(global::Priteza.Geom3D.Point3D.Zero, global::Priteza.Geom3D.Vector3D.OrtX, global::Priteza.Geom3D.Vector3D.OrtY), createCaps)
        {
            BuildingMaterial = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.ConstructionMaterialManager.GetDefaultMuralBuildingMaterial();
        }
        
        protected Mural(List<Shape> facesShapes, bool inverted)
			: base(1000, facesShapes, inverted)
		{
            BuildingMaterial = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.ConstructionMaterialManager.GetDefaultMuralBuildingMaterial();
		}

		protected Mural(IEnumerable<Shape> facesShapes, Area area, bool inverted)
			: base(1000, facesShapes, area, inverted)
		{
            BuildingMaterial = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.ConstructionMaterialManager.GetDefaultMuralBuildingMaterial();
		}

		#endregion
		#region Public Overrides  ----------------------------------------------------------------
        /// <summary>
        /// Adds to the caller's set rather than returning a new one, so duplicates across surfaces
        /// and apertures collapse; it collects from each surface's main region and then from every
        /// aperture.
        /// </summary>
        public override void GetMaterials(HashSet<Material> result)
        {
            foreach (Surface surface in this.AllSurfaces)
            {
                surface.MainRegion.GetMaterials(result);
            }
            foreach (Aperture aperture in this.Apertures)
            {
                foreach (Material material in aperture.GetUsedMaterials())
                {
                    result.Add(material);
                }
            }
        }
		/// <summary>
		/// The cap and side updates run in a different order depending on the type: caps then sides
		/// for most murals, sides then caps for a VerticalFreeMural (or a subclass of it).
		/// </summary>
		public override void Update()
		{
			base.Update();
			
			//Mural should be updated only once!
			bool isVerticalFreeMural = this is VerticalFreeMural;
			if (!isVerticalFreeMural)
			{
				UpdateCapSurfaces(true);
			}
			UpdateSideSurfaces(true);
			if(isVerticalFreeMural)
			{
				UpdateCapSurfaces(true);
			}
		}

		/// <summary>
		/// Builds a new list on each call, with one MuralFaceConnector per side face; faces on a
		/// CurvedSurface get none.
		/// </summary>
		public List<AbstractConnector> GetFaceConnectors()
		{
			List<AbstractConnector> result = new List<AbstractConnector>();
			foreach (ConstructionFace cladFace in Faces)
			{
				if (cladFace.Surface is CurvedSurface)
				{
					continue;
				}
				result.Add(new MuralFaceConnector(cladFace));
			}
			return result;
		}

		/// <summary>
		/// The base rebuild runs without reshaping, then whichever of the top and bottom faces
		/// exist are roof-cut; reshaping, if asked for, comes last so it works on the cut surfaces.
		/// </summary>
		public override void UpdateCapSurfaces(bool reshape)
		{
			base.UpdateCapSurfaces(false);
			FaceCollection faces = new FaceCollection();
			if (TopFace != null)
			{
				faces.Add(TopFace);
			}
			if (BottomFace != null)
			{
				faces.Add(BottomFace);
			}
			RoofCut(faces);
			if (reshape)
			{
				ReshapeCapSurfaces();
			}
		}

		/// <summary>
		/// The reshape argument is not used here: the base always rebuilds with false and the side
		/// faces are always roof-cut.
		/// </summary>
		public override void UpdateSideSurfaces(bool reshape)
		{
			base.UpdateSideSurfaces(false);
			RoofCut(Faces);
		}

		/// <summary>
		/// Does nothing when the mural has no room. A wall bevel counts when it is available, is
		/// not mounted above this mural's top, and overlaps it on the ground. If any such bevel has
		/// a dormer over this mural, wall-bevel cutting is skipped. The corner and ceiling cuts
		/// still follow.
		/// </summary>
		private void RoofCut(FaceCollection faces)
		{
			if (Room == null)
			{
				return;
			}
			bool isUnderRoofDormer = false;

			List<RoofBevel> roofBevels = new List<RoofBevel>();
			List<RoofCornerMural> roofCornerMurals;

			foreach (WallFace face in Room.WallFaces)
			{
				RoofBevel roofBevel = face.Wall.RoofBevel;
				if (roofBevel.IsAvailable)
				{
					// Compares the bevel with this mural's top. For example, mounting height 1500
					// plus Height 2000 gives 3500, so a bevel mounted at 3600 is skipped.
					if(roofBevel.MountingHeight > this.GlobalMountingHeight + Height)
						continue;

					Area intersectionArea = this.GetShapeOnGround();
					intersectionArea.Intersect(roofBevel.GetShapeOnGround());
					if (!intersectionArea.IsEmpty())
					{
						// Once a dormer is found, the flag stays set, so no later bevel is added
						// and the wall cut below is skipped.
						if (IsUnderRoofDormer(roofBevel))
						{
							isUnderRoofDormer = true;
						}
						if (!isUnderRoofDormer)
						{
							roofBevels.Add(roofBevel);
						}						
					}
				}
			}

			
			// cut by wall roof bevel
			if (!isUnderRoofDormer && (roofBevels.Count == 1))
			{
				// The guard above means this runs only when exactly one bevel qualifies, so the
				// loop body runs once; with two or more overlapping wall bevels, none of them cuts
				// the faces.
				for (int i = 0; i < roofBevels.Count; i++)
				{
					RoofBevel roofBevel = roofBevels[i];
					foreach (ConstructionFace face in faces)
					{
						face.Surface.Cut(roofBevel.BottomPlane, roofBevel.BottomPlane.Reversed);
					}
				}
			}

			// cut by corner roof bevel
			roofCornerMurals = new List<RoofCornerMural>();
			foreach (Mural mural in Room.Murals)
			{
				if (this == mural) continue;
				// Corner murals mounted above this mural's top are ignored, in the same way as the
				// wall bevels above.
				if (mural.MountingHeight > this.GlobalMountingHeight + Height) continue;
				RoofCornerMural roofCornerMural = mural as RoofCornerMural;
				if((roofCornerMural != null) && (roofCornerMural.RoofType == RoofCornerTypes.Triangular))
				{
					// VerticalMural and its subclasses are never cut by roof-corner murals.
					if(!(this is VerticalMural))
					{
						Area intersectionArea = this.GetShapeOnGround();
						intersectionArea.Intersect(mural.GetShapeOnGround());
						if (!intersectionArea.IsEmpty())
						{
							roofCornerMurals.Add((RoofCornerMural)mural);
						}
					}
				}
			}
			foreach (RoofCornerMural roofCornerMural in roofCornerMurals)
			{
				foreach (ConstructionFace face in faces)
				{
					foreach (ConstructionFace faceCorner in roofCornerMural.Faces)
					{
						// Only diagonal-typed surfaces of the corner mural give cutting planes,
						// and the cast requires them to be PlaneSurface instances.
						if (faceCorner.Surface.Type == SurfaceType.MuralDiagonal)
						{
							Plane plane = ((PlaneSurface)faceCorner.Surface).GlobalPlane;

							face.Surface.Cut(plane, plane.Reversed);
						}
					}
				} 
			}

			foreach (ConstructionFace face in faces)
			{
				// The ceiling cut always runs on the given faces, whatever the bevel and dormer
				// checks found.
				face.Surface.Cut(Room.Ceil.LightPlane, Room.Ceil.Surface.Reversed);
			}			
		}

		/// <summary>
		/// Returns true at the first dormer of the bevel whose ground shape overlaps this mural's.
		/// It clones the mural's ground shape for each dormer so every test starts from the full
		/// shape; a bevel without dormers gives false.
		/// </summary>
		private bool IsUnderRoofDormer(RoofBevel bevel)
		{
			Area areaBase = this.GetShapeOnGround();

			foreach (RoofDormer rd in bevel.RoofDormers)
			{
				Area area = areaBase.Clone();
				area.Intersect(rd.GetShapeOnGround());
				if(!area.IsEmpty())
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Public members  ------------------------------------------------------------------

		/// <summary>
		/// The getter measures, in degrees, the angle from the X axis to the (Y, Z) part of
		/// TopPlane.OrtY, so OrtY = (0, 1, 0) gives 0 and OrtY = (0, 0, 1) gives 90. The setter
		/// rotates OrtY about the X axis by the difference, so going from 0 to 30 rotates by π/6.
		/// It copies the result to the top face's plane so the two stay equal; the cast requires a
		/// PlaneSurface.
		/// </summary>
		public virtual double TopBevelAngle
		{
			get
			{
				var y = new Vector2D(TopPlane.OrtY.Y, TopPlane.OrtY.Z);
				return Vector2D.OrtX.GetAngle(y) * 180 / Math.PI;
			}
			set
			{
				var delta = value - TopBevelAngle;
				var val = TopPlane.OrtY;
				var mat = new Matrix4D();
				mat.RotateX(delta * Math.PI / 180);

				val = mat.Transform(val);
				TopPlane.OrtY = val;

				if (TopFace != null)
				{
					((PlaneSurface)TopFace.Surface).Plane.OrtY = val;
				}
			}
		}

		/// <summary>
		/// Works like TopBevelAngle, but on BottomPlane and the bottom face.
		/// </summary>
		public virtual double BottomBevelAngle
		{
			get
			{
				var y = new Vector2D(BottomPlane.OrtY.Y, BottomPlane.OrtY.Z);
				return Vector2D.OrtX.GetAngle(y) * 180 / Math.PI;
			}
			set
			{
				var delta = value - BottomBevelAngle;
				var val = BottomPlane.OrtY;
				var mat = new Matrix4D();
				mat.RotateX(delta * Math.PI / 180);

				val = mat.Transform(val);
				BottomPlane.OrtY = val;

				if (BottomFace != null)
				{
					((PlaneSurface)BottomFace.Surface).Plane.OrtY = val;
				}
			}
		}
		
		public bool ShowDimensionsInOutput
		{
			get
			{
				return m_showDimensionsInOutput;
			}
			set
			{
				m_showDimensionsInOutput = value;
			}
		}

		public bool SkipTilingPlans
		{
			get
			{
				return m_skipTilingPlans;
			}
			set
			{
				m_skipTilingPlans = value;
			}
		}
		#endregion
		#region Internal Overrides  --------------------------------------------------------------
		/// <summary>
		/// Does nothing until the mural has a room. In a ShowerDrainGroup only one face joins the
		/// room: the top face of a FreeMural, face 1 in general, or, for a mural narrower than 2
		/// with a cut object, face 2 when the two connectors are within 2 in XY and face 0
		/// otherwise (a distance of 1.5 picks 2, a distance of 3 picks 0). Outside such a group all
		/// faces join. Registration with Enumerator also happens only when there is a room.
		/// </summary>
		protected override void OnAdd()
		{
			if (Room != null)
			{
				ShowerDrainGroup shower = this.Group as ShowerDrainGroup;
				if (shower != null)
				{
					if (this is FreeMural)
					{
						TopFace.SetRoom(Room);
					}
					else
					{
						if ((Width < 2) && (shower.CutObject != null))
						{
							int index = ((GlobalConnector.Location.ToPointXY().Distance((shower.CutObject.GlobalConnector.Location.ToPointXY()))) < 2) ? 2 : 0;
							Faces[index].SetRoom(Room);
						}
						else
						{
							Faces[1].SetRoom(Room);
						}
					}
				}
				else
				{
					foreach (ConstructionFace face in AllFaces)
					{
						face.SetRoom(Room);
					}
				}

                Enumerator.RegisterNewInstance(this);
			}
		}

		/// <summary>
		/// Faces added or removed later follow the same rule: they are tied to or released from the
		/// room only while the mural has one.
		/// </summary>
		internal override void OnAddFace(ConstructionFace face)
		{
			if (Room != null)
			{
				face.SetRoom(Room);
			}
		}

		internal override void OnRemoveFace(ConstructionFace face)
		{
			if (Room != null)
			{
				face.ResetRoom();
			}
		}
		/// <summary>
		/// Marks every side face vertical and the top and bottom faces horizontal; VerticalMural
		/// classifies its faces differently.
		/// </summary>
		protected void SetSurfacesType()
		{
			foreach (ConstructionFace face in this.Faces)
			{
				face.Surface.Type = SurfaceType.MuralVertical;
			}
			if (this.TopFace != null)
			{
				this.TopFace.Surface.Type = SurfaceType.MuralHorizontal;
			}
			if (this.BottomFace != null)
			{
				this.BottomFace.Surface.Type = SurfaceType.MuralHorizontal;
			}
		}

		protected override void OnRemove()
		{
			base.OnRemove();
			// Here the mural still points at a room that no longer lists it, so its apertures are
			// taken off the level's aperture list.
			if (Room != null && !Room.Murals.Contains(this))//Mural doesn't belong to the docuemnt
			{
				foreach (Aperture aperture in this.Apertures)
				{
					if (Room.Level.Apertures.Contains(aperture))
					{
						Room.Level.Apertures.Remove(aperture);
					}
				}
			}
		}

		public override bool EnableBevel
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Whether any surface of the mural may connect to other constructions.
		/// </summary>
		public bool CanConnect
		{
			get
			{
				return AllSurfaces.Any(surface => surface.ConnectibleSurface);
			}
		}

		public bool OptimizeHeight
		{
			get
			{
				return m_optimizeHeight;
			}
			set
			{
				m_optimizeHeight = value;
			}
		}

		public bool Disable3DTilesForMurals
		{
			get
			{
				return m_disable3DTilesForMurals;
			}
			set
			{
				m_disable3DTilesForMurals = value;
			}
		}

		public virtual bool ForbidAutoTiling
		{
			get
			{
				return m_forbidAutoTiling;
			}
			set
			{
				m_forbidAutoTiling = value;
			}
		}

		/// <summary>
		/// Checks the top and bottom faces too; a mural with no faces is valid.
		/// </summary>
		public virtual bool IsValid()
		{
			if (AllFaces.Any(delegate(ConstructionFace face) {return !face.IsValid();}))
			{
				return false;
			}
			return true;
		}

		public IDisposable GetParentRemover()
		{
			return base.GetParentRemoverInternal();
		}
		#endregion

		#region Supporting Serialization ---------------------------------------------------------

		/// <summary>
		/// m_optimizeHeight is read with GetBoolean, which throws if the key is missing; the other
		/// flags fall back to defaults through SerializationInfoEx. m_hidden is never stored.
		/// </summary>
		protected Mural(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_optimizeHeight = info.GetBoolean("m_optimizeHeight");
            
			SerializationInfoEx infoEx = new SerializationInfoEx(info);

			// When m_forbidAutoTiling is missing, it is taken as the inverse of m_placeTileBoards,
			// which itself defaults to true, so a stream with neither key gives false.
			m_forbidAutoTiling = infoEx.GetValue("m_forbidAutoTiling", delegate() { return !infoEx.GetValue("m_placeTileBoards", true); });
			m_showDimensionsInOutput = infoEx.GetValue("m_showDimensionsInOutput", true);
			m_skipTilingPlans = infoEx.GetValue("m_skipTilingPlans", false);
			m_disable3DTilesForMurals = infoEx.GetValue("m_disable3DTilesForMurals", false);
		}

		/// <summary>
		/// These key names must match the ones read in the serialization constructor above.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_optimizeHeight", m_optimizeHeight);
			info.AddValue("m_forbidAutoTiling", m_forbidAutoTiling);
			info.AddValue("m_showDimensionsInOutput", m_showDimensionsInOutput);
			info.AddValue("m_skipTilingPlans", m_skipTilingPlans);
			info.AddValue("m_disable3DTilesForMurals", m_disable3DTilesForMurals);
		}
		#endregion

		#region API overrides  -------------------------------------------------------------------

		/// <summary>
		/// Returns a new collection holding only the side faces whose shape is an Arc2D.
		/// </summary>
		public FaceCollection GetArcFaces()
		{
			FaceCollection faces = new FaceCollection();
			foreach (ConstructionFace face in Faces)
			{
				if (face.Shape is Arc2D)
				{
					faces.Add(face);
				}
			}
			return faces;
		}
		#region IExport Members

		public override bool Hidden
		{
			get
			{
				return m_hidden;
			}
			set
			{
				m_hidden = value;
			}
		}

		/// <summary>
		/// While DisabledAutohide is set, the mural cannot be hidden: setting false stores true.
		/// </summary>
		public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				base.Visible = (DisabledAutohide || value);
			}
		}

		/// <summary>
		/// Writes m_hidden directly on each slave mural, without going through the Hidden property.
		/// </summary>
		private void SetVisibilityToDependantConstructions(bool hidden)
		{
			foreach (Mural mural in GetSlaveConstructions().OfType<Mural>())
			{
				mural.m_hidden = hidden;
			}
		}
		#endregion
        /// <summary>
        /// Collects the construction that owns each slave region of every surface. It also adds a
        /// surface's master construction when that master is a different surface and this surface's
        /// main region area is empty. This mural is then dropped, and Distinct removes repeats
        /// lazily when the result is enumerated.
        /// </summary>
        public IEnumerable<Construction> GetSlaveConstructions()
        {
            List<Construction> result = new List<Construction>();
            foreach (Surface surface in AllSurfaces)
            {
                result.AddRange(surface.MainRegion.Slaves.Select(slaveRegion => slaveRegion.Surface.Construction));

                Surface master = surface.GetMasterSurface();
                if (master != null && master != surface && surface.MainRegion.Area.IsEmpty())
                {
                    result.Add(master.Construction);
                }
            }
            result.RemoveAll(c => c == this);

            return result.Distinct();
        }

		/// <summary>
		/// Looks only at side faces, checking each for a beveled top or bottom edge.
		/// </summary>
		public bool ContainsBevel()
		{
			foreach (ConstructionFace face in Faces)
			{
				if (face.IsTopSideBeveled || face.IsBottomSideBeveled)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Acts only while DisconnectObjectsBeforeCloning is set. It records the room in the static
		/// RoomElement.RoomToReconnect so the restore can find it, and clears m_copyEdges until the
		/// restore.
		/// </summary>
		public void DisconnectMural()
		{
			if (RoomElement.DisconnectObjectsBeforeCloning)
			{
				RoomElement.RoomToReconnect = Room;
				m_muralRestorationData = SerializingManager.DisconnectMural(this, RoomElement.RoomToReconnect);
				m_copyEdges = false;
			}
		}

		/// <summary>
		/// Clears the stored data, so a second call does nothing; this lets several copy
		/// constructors in one chain call it safely.
		/// </summary>
		public void RestoreMuralConnections()
		{
			if(RoomElement.DisconnectObjectsBeforeCloning && m_muralRestorationData != null)
			{
				SerializingManager.RestoreMuralConnections(this, m_muralRestorationData, RoomElement.RoomToReconnect);
				m_muralRestorationData = null;
				m_copyEdges = true;
			}
		}
		/// <summary>
		/// Disconnects before constructing, because the copy constructor restores the source's
		/// connections.
		/// </summary>
		protected  override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			DisconnectMural();
			return new Mural(this, mapDict);
		}

		protected Mural(Mural srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			m_forbidAutoTiling = srcObj.m_forbidAutoTiling;
			m_optimizeHeight = srcObj.m_optimizeHeight;
			m_showDimensionsInOutput = srcObj.ShowDimensionsInOutput;
			m_skipTilingPlans = srcObj.SkipTilingPlans;
			m_disable3DTilesForMurals = srcObj.m_disable3DTilesForMurals;
			// Only an exact Mural restores here. Each subclass copy constructor restores after its
			// own copying, and the restore would do nothing a second time anyway.
			if (GetType() == typeof(Mural))
			{
				srcObj.RestoreMuralConnections();
			}
			if (srcObj.m_cloneConnetor)
			{
				if (srcObj.Connector != null)
				{
					this.SetConnectorSilent((AbstractConnector)srcObj.Connector.DeepClone(mapDict));
				}
			}
		}

		/// <summary>
		/// Sets the flags that make DisconnectMural act, clones, runs Update on each aperture of
		/// the copy and refreshes the source's room connections. The finally block resets both
		/// flags even if cloning throws.
		/// </summary>
		public override DeepCloneable DeepClone()
		{
			m_cloneConnetor = false;
			RoomElement.DisconnectObjectsBeforeCloning = true;
			try
			{
				Mural result = (Mural)base.DeepClone();
				foreach (Aperture aperture in result.Apertures)
				{
					aperture.Update();
				}
				SerializingManager.UpdateRoomConnections(this);
				return result;
			}
			finally
			{
				m_cloneConnetor = true;
				RoomElement.DisconnectObjectsBeforeCloning = false;
			}
		}

		public override string ToString()
		{
			var parentString = Parent == null ? "NULL" : (Parent is Room ? "Room" : Parent.ToString());
			var connectorString = Connector == null ? "NULL" : Connector.ToString();
			// Gives text such as "! StandardMural 5 (12), Parent: Room, Connector: NULL".
			return String.Format("! {0} {1} ({2}), Parent: {3}, Connector: {4}",  this.GetType().Name, this.ID, this.InternalID, parentString, connectorString);
		}
		#endregion
	}



	[Serializable]
	public sealed class MuralCollection : MultiselectCollection<Mural>
	{
		public MuralCollection()
		{
		}

		internal MuralCollection(Room room)
			: base(room)
		{
		}

		/// <summary>
		/// Selection and current-item changes only invalidate the document updater's mural entries.
		/// </summary>
		protected override void OnSelChange()
		{
			global::Priteza.Datamodel.Document.Updator.SelMural.Invalidate();
		}

		protected override void OnCurrentChange()
		{
			global::Priteza.Datamodel.Document.Updator.CurMural.Invalidate();
		}

		#region ItemClasses Members

		public void Add(Mural value)
		{
			base.Add(value);
		}
		#endregion
		private MuralCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	#region Mural classes
	/// <summary>
	/// Starts from a 200 by 1000 rectangle with Height 2000. Sides 0, 1, 2 and 3 are typed left,
	/// front, right and back, and the side and cap surface types are then set.
	/// </summary>
	[Serializable]
	public class StandardMural : Mural, IAperturable
	{
		#region constructors
		public StandardMural()
			:base(new Area(new Rectangle2D(0, 0, 200, 1000)))
		{
			FrontSide.Type = ConstructionFaceType.FrontSide;
			BackSide.Type = ConstructionFaceType.BackSide;
			LeftSide.Type = ConstructionFaceType.LeftSide;
			RightSide.Type = ConstructionFaceType.RightSide;
			
			Height = 2000;
			SetSurfacesType();
		}
		#endregion
		#region IAperturable Members

		public ConstructionFace FrontSide
		{
			get { return Sides[1]; }
		}

		public ConstructionFace BackSide
		{
			get { return Sides[3]; }
		}

		public ConstructionFace LeftSide
		{
			get { return Sides[0]; }
		}

		public ConstructionFace RightSide
		{
			get { return Sides[2]; }
		}

		/// <summary>
		/// Steps two faces on and wraps around the face count: with 4 faces, 1 gives 3 and 3 gives
		/// 5 - 4 = 1.
		/// </summary>
		public int GetOppositeFace(int faceIndex)
		{
			faceIndex += 2;
			int count = Faces.Count;
			if (faceIndex >= count)
			{
				faceIndex -= count;
			}
			return faceIndex;
		}

		public Level Level
		{
			get
			{
				//work only for standard murals
				if (Room != null)
				{
					return Room.Level;
				}
				return null;
			}
		}

		/// <summary>
		/// The front face is used whenever it exists; the back face is looked at only when there is
		/// no front face. Front and back sides give Thickness, left and right sides give Width, and
		/// top and bottom give Height; any other case gives 0.
		/// </summary>
		public double GetApertureThickness(Aperture aperure)
		{
			if (aperure.FrontAperturableFace != null)
			{
				if (aperure.FrontAperturableFace.Type == ConstructionFaceType.FrontSide || aperure.FrontAperturableFace.Type == ConstructionFaceType.BackSide)
				{
					return Thickness;
				}
				else if (aperure.FrontAperturableFace.Type == ConstructionFaceType.LeftSide || aperure.FrontAperturableFace.Type == ConstructionFaceType.RightSide)
				{
					return Width;
				}
				else if (aperure.FrontAperturableFace.Type == ConstructionFaceType.Top || aperure.FrontAperturableFace.Type == ConstructionFaceType.Bottom)
				{
					return Height; 
				}
			}
			else if (aperure.BackAperturableFace != null)
			{
				if (aperure.BackAperturableFace.Type == ConstructionFaceType.FrontSide || aperure.BackAperturableFace.Type == ConstructionFaceType.BackSide)
				{
					return Thickness;
				}
				else if (aperure.BackAperturableFace.Type == ConstructionFaceType.LeftSide || aperure.BackAperturableFace.Type == ConstructionFaceType.RightSide)
				{
					return Width;
				}
				else if (aperure.BackAperturableFace.Type == ConstructionFaceType.Top || aperure.BackAperturableFace.Type == ConstructionFaceType.Bottom)
				{
					return Height;
				}
			}
			return 0;
		}

        public bool EnabledVerticalAperture
        {
            get
            {
                return true;
            }
        }

		public virtual bool IsEnabledVerticalAperture(OpeningType openingType)
		{
			return true;
		}

		/// <summary>
		/// Puts the aperture through the longer pair of opposite faces. When face 0 is longer than
		/// face 1, the pair is 2 and 0; otherwise, including a tie, it is 3 and 1.
		/// </summary>
		public virtual void GetApertureFaces(out ConstructionFace frontFace, out ConstructionFace backFace)
		{
			if (Faces[0].Length > Faces[1].Length)
			{
				frontFace = Faces[2];
				backFace = Faces[0];
			}
			else
			{
				frontFace = Faces[3];
				backFace = Faces[1];
			}
		}
		
		#endregion
		#region Serialization
		protected StandardMural(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion
		#region API Overrides
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			DisconnectMural();
			return new StandardMural(this, mapDict);
		} 

		/// <summary>
		/// Restores the source after the whole base chain has copied its state.
		/// </summary>
		protected StandardMural(StandardMural srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			srcObj.RestoreMuralConnections();
		}
		#endregion
	}
	#endregion
}
