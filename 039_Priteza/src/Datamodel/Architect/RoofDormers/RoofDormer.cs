/*
 * Models a roof dormer as a Tube parented to a RoofBevel, with an outer part built between offsets
 * of the dormer's bottom plane and the roof plane. A RoofDormerConstructor supplies the 2D
 * profile; the dormer links itself to the constructor and calls back into it at the end of each
 * Update. Update rebuilds geometry in a fixed order: outer part area, roof-aligned top plane,
 * outer part planes, angle limit and rotation, base update, outer part cut, then the cached ground
 * shape. The Angle setter and Update share m_prevAngle, so an angle change is applied once, as a
 * rotation of the base planes' Y axes. Adding or removing the dormer keeps the level's RoofDormers
 * collection in step.
 */
using System;
using System.Drawing.Design;
using System.Runtime.Serialization;
using MIConvexHull;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Extensions;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Area = Priteza.Geom2D.Shapes.Area;

namespace Priteza.Datamodel.Architect.RoofDormers
{
	[Serializable]
	public class RoofDormer : Tube, IAperturable
	{
		/// <summary>
		/// Angle as set by the user, in degrees, since Update converts it with PI/180. The Angle
		/// getter limits it by m_maxAngle once that is known.
		/// </summary>
		double m_angle;

		/// <summary>
		/// Angle before the latest change, recorded by the first set after an Update. NaN means no
		/// rotation is pending. It is not serialized.
		/// </summary>
		[NonSerialized]	double m_prevAngle = Double.NaN;

		/// <summary>
		/// Upper limit for Angle, computed in Update from the bevel slope. It is NaN until the
		/// first Update, so Angle is unlimited until then.
		/// </summary>
		[NonSerialized]	double m_maxAngle = Double.NaN;

		public RoofDormerConstructor Constructor { get; private set; }

		/// <summary>
		/// Cached projection of the top face onto the level plane. It is not serialized, so
		/// GetShapeOnGround rebuilds it on demand.
		/// </summary>
		[NonSerialized] private Area m_shapeOnGround;

		// ------------------------
		public RoofDormer(RoofDormerConstructor constructor) : base(constructor.GetShape(), 2000)
		{
			Constructor = constructor;
			// The constructor gets the dormer before AddAdvancedSurfaces runs, so overrides can
			// reach it through RoofDormer.
			constructor.SetRoofDormer(this);
            SetSurfacesType();
		    Constructor.AddAdvancedSurfaces();

		    foreach (var face in AdvancedFaces)
		        Construction.SetDefaultMaterialForface(face);
		}

		// ------------------------
		public RoofBevel RoofBevel { get { return Parent as RoofBevel; } }

		// ------------------------
		public Level Level { get { return RoofBevel.Wall.Level; } }

		// ------------------------
		public Room Room
		{
			get
			{
				if (RoofBevel == null)
				{
					return null;
				}
				return RoofBevel.RoomFace.Room;
			}
		}

		// ------------------------
		public override double Angle
		{
			get { return Double.IsNaN(m_maxAngle) ? m_angle : Math.Min(m_angle, m_maxAngle); }
			set
			{
				// Only the first set after an Update records the old angle, so several sets rotate
				// once by the total change. Example: Angle is 30, then set to 40 and 45;
				// m_prevAngle stays 30 and Update rotates by 30 - 45 = -15 degrees.
				if (Double.IsNaN(m_prevAngle))
				{
					m_prevAngle = Angle;
				}
				m_angle = value;
			}
		}

		// ------------------------
		protected override void OnAdd()
		{
			base.OnAdd();
			// Level goes through RoofBevel, so the dormer needs its RoofBevel parent by this
			// point.
			Level.RoofDormers.Add(this);
			foreach (var innerFace in GetAllInnerFaces())
			{
				// Inner faces take the room of the bevel's room face.
				innerFace.SetRoom(Room);
			}

            Enumerator.RegisterNewInstance(this);
		}

		// ------------------------
		protected override void OnRemove()
		{
			base.OnRemove();
			Level.RoofDormers.Remove(this);
		}
	
		// ------------------------
        public override void Update()
		{
			Invalidate();
			SetGlobalProperties(Connector);
			UpdateOuterPartArea();

			// The bevel's bottom plane is taken into world space, then into this dormer's local
			// space, and reversed to become the dormer's top plane.
			var roofPlane = RoofBevel.BottomPlane.Clone();
			roofPlane.Transform(RoofBevel.GlobalMatrix);
			roofPlane.Transform(GlobalMatrix.Inverse);
			roofPlane.Reverse();
			TopPlane = roofPlane;

			var bottomPlane = BottomPlane.Clone();
			// The outer part's top plane is the dormer bottom raised by WallThickness; its bottom
			// plane is the new top plane raised by the roof wall thickness. Both are reversed.
			bottomPlane.BasePoint += new Vector3D(0, 0, WallThickness);
			bottomPlane.Reverse();
			OuterPart.TopPlane = bottomPlane;

			var topPlane = TopPlane.Clone();
			topPlane.BasePoint += new Vector3D(0, 0, RoofBevel.Wall.Thickness);
			topPlane.Reverse();
			OuterPart.BottomPlane = topPlane;

			// If Angle was not set since the last Update, the rotation below is zero.
			if (Double.IsNaN(m_prevAngle))
			{
				m_prevAngle = Angle;
			}

			// The limit is 90 degrees minus the bevel slope, minus 2 (2 * 2 / 2). Example: a slope
			// of PI/6, which is 30 degrees, gives 90 - 30 - 2 = 58.
			m_maxAngle = (90 - RoofBevel.Angle * 180 / Math.PI) - 2 * 2 / 2;

            // Rotates both Y axes about X by the angle change in radians. m_prevAngle is then
            // reset, so the next Update does not rotate again.
            var matrix = Matrix4D.BuildRotationX((m_prevAngle - Angle) * Math.PI / 180);
            BasePlane.OrtY = matrix.Transform(BasePlane.OrtY);
            OuterPart.BasePlane.OrtY = matrix.Transform(OuterPart.BasePlane.OrtY);

            m_prevAngle = Double.NaN;

			base.Update();
			// Runs after base.Update, so the cut and the projection see the rebuilt faces.
			CutEtraOutterPartWithPlane();
			UpdateShapeOnGround();

            foreach (ConstructionFace face in OuterPart.AllFaces)
				face.Visible = Visible;


            // The constructor hook runs last, after all geometry is rebuilt.
            Constructor.UpdateRoofDormer();          
		}

	
		// ------------------------
		private void UpdateOuterPartArea()
		{
			// ctan holds tan of the bevel angle. baseHeight = roof thickness / tan + WallThickness
			// * (1 - 1 / tan). Example: tan = 1, thickness 200 and WallThickness 100 give 200. A
			// strip of that height, starting at the bounds' origin, is removed from the outer
			// shape.
			var outerShape = GetOuterShape();
			var ctan = Math.Tan(RoofBevel.Angle);
		    var baseHeight = RoofBevel.Wall.Thickness / ctan + WallThickness*(1 - 1/ctan);
            var rect = outerShape.GetBounds();
			rect.Height = baseHeight;
		    
            // Exclude base
            outerShape.Subtract(new Area(rect));
            OuterPart.BasePlaneArea = outerShape;

            // Sides are cleared and regenerated from the new base area, and then materials are
            // reset.
            OuterPart.Sides.Clear();
            OuterPart.InvokeAddSideSurfaces();
            OuterPart.SetDefaultMaterial();
		}

	
		// ------------------------
		private void CutEtraOutterPartWithPlane()
		{
            // The cut plane passes through the line where the outer part's bottom and top planes
            // meet, with its normal along the sum of their normals. When Intersect returns null,
            // no cut is made.
            var plane1 = ((PlaneSurface)OuterPart.BottomFace.Surface).GlobalPlane;
            var plane2 = ((PlaneSurface)OuterPart.TopFace.Surface).GlobalPlane;
            var intLine = LightPlane.Intersect(plane1, plane2);
            if (intLine != null)
            {
                var ortY = plane1.Normal + plane2.Normal;
                ortY.Normalize();
                var cuttingPlane = new LightPlane(intLine.P1, ortY);
                OuterPart.Cut(cuttingPlane, true, Directions.Clockwise);
            }
		}

		// ------------------------
		public override Area GetShapeOnGround()
		{
			if (m_shapeOnGround == null)
			{
				UpdateShapeOnGround();
			}
			return m_shapeOnGround;
		}

		// ------------------------
		internal void UpdateShapeOnGround()
		{
		    // With no region area on the top face, a full Update runs instead, and Update ends by
		    // calling this method again.
		    if (TopFace.Surface.MainRegion.FullArea == null)
		    {
                this.Update();
                return;
		    }
			// Projects the top face surface onto the level connector's plane.
			m_shapeOnGround = Level.Connector.Plane.Project2(TopFace.Surface);
		}
		
		// ------------------------
		public override double UserMountingHeight
		{
			get { return (Connector as RoofBevelConnector).UserMountingHeight; }
			set
			{
			    var baseConn = Connector as RoofBevelConnector;
				baseConn.UserMountingHeight = value;
                // The height is taken into connector-local axes and rotated about the connector's
                // X axis by PI/2 plus the bevel slope; the slope counts as 0 without a RoofBevel.
                // The dormer then sits at the connector origin, plus DistanceX along X, plus that
                // offset.
                var vHeight = LocalConnectorMatrix.Transform(new Vector3D(0, 0, value));
			    var bAngle = RoofBevel == null ? 0 : RoofBevel.Angle;
			    vHeight = Matrix4D.BuildRotation(baseConn.OrtX, Math.PI / 2 + bAngle).Transform(vHeight);

				GlobalConnector.Location = baseConn.Origin + DistanceX * baseConn.OrtX + vHeight;
			}
		}

		/// <summary>
		/// Height is stored as the Tube's Thickness.
		/// </summary>
		public override double Height
		{
			get { return base.Thickness; }
			set { base.Thickness = value; }
		}

        internal void SetSurfacesType()
        {
            foreach (var face in Faces)
            {
                face.Type |= ConstructionFaceType.ApertureSide;

		        // Faces within 0.001 rad of the X axis (0 or PI) become MuralHorizontal, those
		        // along Y become MuralVertical, and all others MuralDiagonal. The bottom face, top
		        // face and outer bottom face are then set explicitly below.
		        double angleX = Math.Abs(Vector2D.OrtX.GetAngle(face.Direction));
		        double angleY = Math.Abs(Vector2D.OrtY.GetAngle(face.Direction));
		        if ((Math.Abs(angleX) < 0.001) || (Math.Abs(angleX - Math.PI) < 0.001))
		        {
                    //es un paramento horizontal
		            face.Surface.Type = SurfaceType.MuralHorizontal;
		        }
                else
                {
                    if ((Math.Abs(angleY) < 0.001) || (Math.Abs(angleY - Math.PI) < 0.001))
                    {
                        //es un paramento vertical
                        face.Surface.Type = SurfaceType.MuralVertical;
                    }
                    else
                    {
                        //es un paramento diagonal
                        face.Surface.Type = SurfaceType.MuralDiagonal;
                    }
                }		        
            }
            this.BottomFace.Surface.Type = SurfaceType.MuralVertical;
            this.TopFace.Surface.Type = SurfaceType.MuralDiagonal;

            this.OuterPart.BottomFace.Surface.Type = SurfaceType.MuralDiagonal;
        }

        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                // The outer part follows the dormer's visibility.
                OuterPart.Visible = value;
                base.Visible = value;
            }
        }

        protected override System.Collections.Generic.List<Apertures.Aperture> GetSameVisibleApertures()
        {
            // Keeps only apertures that HasOtherAperturableMasterRegions does not report as shared
            // with another construction.
            System.Collections.Generic.List<Apertures.Aperture> list = new System.Collections.Generic.List<global::Priteza.Datamodel.Architect.Apertures.Aperture>();

            foreach (global::Priteza.Datamodel.Architect.Apertures.Aperture ap in Apertures)
            {
                if (!HasOtherAperturableMasterRegions(ap))
                {
                    list.Add(ap);
                }
            }

            return list;
        }

        /// <summary>
        /// Determina si la abertura esta siendo compartida por varios objetos aperturables
        /// </summary>
        /// <param name="aperture"></param>
        /// <returns></returns>
        public bool HasOtherAperturableMasterRegions(Aperture aperture)
        {
            // Checks the front face, then the back face. It returns true as soon as a face's
            // region is not master and its master region's construction is a different object; a
            // null anywhere in the chain counts as not shared.
            Regions.MainRegion region;
            region = aperture.FrontAperturableFace?.Surface?.MainRegion;
            if (region != null)
            {
                if (!region.IsMaster)
                {
                    var construct = region.MasterRegion?.Surface?.Construction;
                    if (construct != null)
                    {
                        if (construct != this)
                        {
                            return true;
                        }
                    }
                }
            }

            region = aperture.BackAperturableFace?.Surface?.MainRegion;
            if (region != null)
            {
                if (!region.IsMaster)
                {
                    var construct = region.MasterRegion?.Surface?.Construction;
                    if (construct != null)
                    {
                        if (construct != this)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        #region IAperturable members
        public void GetApertureFaces(out ConstructionFace frontFace, out ConstructionFace backFace)
		{
			// The dormer reports no aperture faces: both outputs are null.
			frontFace = null;
			backFace = null;
		}

		// ------------------------
		public int GetOppositeFace(int faceIndex)
		{
			// Pairs the dormer's BottomFace with the outer part's TopFace by their indices in
			// AllFaces. Any other index gives -1.
			var faces = AllFaces;

			var bottomFaceIndex = faces.IndexOf(BottomFace);
			var topFaceIndex = faces.IndexOf(OuterPart.TopFace);
			if (faceIndex == bottomFaceIndex)
				return topFaceIndex;
			if (faceIndex == topFaceIndex)
				return bottomFaceIndex;
			return -1;
		}

		// ------------------------
		public double GetApertureThickness(Aperture aperure)
		{
		    // Every aperture gets the dormer's WallThickness.
		    return WallThickness;
		}

		// ------------------------
		public override bool Reversed { get { return true; } } //should be always true

		// ------------------------
		public bool EnabledVerticalAperture { get { return true; } }

		// ------------------------
		public bool IsEnabledVerticalAperture(OpeningType openingType)
		{
			return true;
		}

		// ------------------------
		public override Plane GroundPlane
		{
			get
			{
                // A default Plane transformed by a copy of GlobalMatrix with a -PI/2 rotation
                // about X applied.
                Plane p = new Plane();
                var m = GlobalMatrix.Clone();
                m.RotateX(-Math.PI / 2);
                p.Transform(m);
                return p;
			}
		}

		// ------------------------
		public bool AutoResizeAperture { get { return true; } }

		protected override void FilterLostObjects()
		{			
        }
        #endregion

        #region serialization
        // ------------------------
        protected RoofDormer(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Only m_angle and the constructor are stored. m_prevAngle, m_maxAngle and the ground
			// shape are rebuilt later, and two face surface types are set again below.
			m_angle = info.GetDouble("m_angle");
			Constructor = (RoofDormerConstructor)info.GetValue("m_constructor", typeof(RoofDormerConstructor));

			if (TopFace != null && TopFace.Surface != null)
			{
				TopFace.Surface.Type = SurfaceType.MuralDiagonal;
			}
		    OuterPart.BottomFace.Surface.Type = SurfaceType.MuralDiagonal;
		}

		// ------------------------
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_angle", m_angle);
			info.AddValue("m_constructor", Constructor);
		}
		#endregion

		#region deep cloneable
		// ------------------------
		protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new RoofDormer(this, mapDict);
		}

		// ------------------------
		private RoofDormer(RoofDormer s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_angle = s.m_angle;
			// The constructor is copied through mapDict like the other references of the clone.
			Constructor = CopyIfNotNull(s.Constructor, mapDict);
		}
		#endregion

	}
}
