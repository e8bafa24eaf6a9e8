/*
 * Models a roof corner mural whose plan is either four-sided or triangular, with faces sloping
 * from the bottom corner up to the full plan edges at the top. Its placement is fixed: the Angle,
 * DistanceX and DistanceY setters discard their arguments and recompute from the connector, and
 * Height moves the connector so the top stays at room height. Update sets the mounting height,
 * rebuilds the plan, runs the base update and then the cap and side surfaces, and last reasserts
 * the fixed placement. Face outlines are built in each face's plane coordinates, and a mural with
 * negative MountingHeight has every face cut at that depth.
 */
namespace Priteza.Datamodel.Architect.Murals
{
    using System;

    using global::Priteza.Geom2D;
    using global::Priteza.Geom2D.Shapes;

    using global::Priteza.Geom3D;

    using PlaneSurface = global::Priteza.Datamodel.Architect.PlaneSurface;
    using Point3D = global::Priteza.Geom3D.Point3D;

    using SerialInfo = System.Runtime.Serialization.SerializationInfo;
    using StreamingContext = System.Runtime.Serialization.StreamingContext;
    using global::Priteza.Datamodel.Architect.Connectors;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using global::Priteza.Datamodel.Util;

    [Serializable()]
    public class RoofCornerMural : Mural
    {
        public RoofCornerMural()
            : this(RoofCornerTypes.Standard)
        {
        }


        /// <summary>
        /// Sides are typed by their index in Sides, and the front, right and diagonal faces are
        /// given the MuralDiagonal surface type.
        /// </summary>
        public RoofCornerMural(RoofCornerTypes roofType)
            : base(GetArea(roofType))
        {
            RoofType = roofType;

            LeftSide.Type = ConstructionFaceType.LeftSide;

            if (FrontSide != null)
            {
                FrontSide.Type = ConstructionFaceType.FrontSide;
                FrontSide.Surface.Type = SurfaceType.MuralDiagonal;
            }

            if (RightSide != null)
            {
                RightSide.Type = ConstructionFaceType.RightSide;
                RightSide.Surface.Type = SurfaceType.MuralDiagonal;
            }

            BackSide.Type = ConstructionFaceType.BackSide;

            if (DiagonalSide != null)
            {
                DiagonalSide.Type = ConstructionFaceType.DiagonalSide;
                DiagonalSide.Surface.Type = SurfaceType.MuralDiagonal;
            }
        }


        /// <summary>
        /// Initial 500 by 500 plan: a rectangle for Standard, a right triangle with legs along Y
        /// and X for Triangular; any other type throws NotImplementedException.
        /// </summary>
        private static Area GetArea(RoofCornerTypes roofType)
        {
            double d = 500;
            double h = 500;

            if (roofType == RoofCornerTypes.Standard)
                return new Area(new Rectangle2D(0, 0, d, h));
            else if (roofType == RoofCornerTypes.Triangular)
            {
                GeneralPath gp = new GeneralPath();
                gp.MoveTo(Point2D.Zero);
                gp.LineTo(new Point2D(0, h));
                gp.LineTo(new Point2D(d, 0));
                gp.ClosePath();

                return new Area(gp);
            }
            else
                throw new NotImplementedException("Unknown roof corner type");
        }


        public RoofCornerTypes RoofType { get; private set; }


        #region help properties
        /// <summary>
        /// Sides are in plan order: Standard has left 0, front 1, right 2, back 3; Triangular has
        /// left 0, diagonal 1, back 2, and the accessors of the other type return null.
        /// </summary>
        private ConstructionFace LeftSide
        {
            get
            {
                return Sides[0];
            }
        }

        private ConstructionFace FrontSide
        {
            get
            {
                return (RoofType == RoofCornerTypes.Standard) ? Sides[1] : null;
            }
        }

        private ConstructionFace RightSide
        {
            get
            {
                return (RoofType == RoofCornerTypes.Standard) ? Sides[2] : null;
            }
        }

        private ConstructionFace BackSide
        {
            get
            {
                return Sides[Sides.Count - 1];
            }
        }

        public ConstructionFace DiagonalSide
        {
            get
            {
                return (RoofType == RoofCornerTypes.Triangular) ? Sides[1] : null;
            }
        }
        #endregion



        /// <summary>
        /// Any connector other than a CornerConnector counts as mirrored, which turns Angle to 90
        /// and DistanceX to the connector's Length.
        /// </summary>
        public bool IsMirrored
        {
            get
            {
                return (Connector != null) && !(Connector is CornerConnector);
            }
        }


        #region Can modify
        public override bool CanModifyDistanceX
        {
            get
            {
                return false;
            }
        }


        public override bool CanModifyDistanceY
        {
            get
            {
                return false;
            }
        }


        public override bool CanModifyMountingHeight
        {
            get
            {
                return false;
            }
        }


        public override bool CanModifyAngle
        {
            get
            {
                return false;
            }
        }


        public override bool EnableBevel
        {
            get
            {
                return false;
            }
        }
        #endregion



        #region Properties
        /// <summary>
        /// Plan size is kept here rather than in the base, matching the 500 used by GetArea.
        /// </summary>
        private double m_width = 500;
        private double m_thickness = 500;
        public override double Width
        {
            get { return m_width; }
            set { m_width = value; }
        }


        public override double Thickness
        {
            get { return m_thickness; }
            set { m_thickness = value; }
        }


        public override double Angle
        {
            // Angle, DistanceX and DistanceY read as NaN, and writing any of them snaps the base
            // value to 0, or to 90 and Connector.Length for a mirrored mural.
            get { return double.NaN; }

            set
            {
                base.Angle = IsMirrored ? 90 : 0;
            }
        }


        public override double DistanceX
        {
            get { return double.NaN; }

            set
            {
                base.DistanceX = IsMirrored ? Connector.Length : 0;
            }
        }


        public override double DistanceY
        {
            get { return double.NaN; }

            set
            {
                base.DistanceY = 0;
            }
        }


        public override double Height
        {
            get { return base.Height; }

            set
            {
                // Moves the connector's Z so the top stays at room height: room 2500 and height
                // 400 give Z 2100; without a room Z becomes 0.
                double d = Room?.Height - value ?? 0;
                GlobalConnector.Location += (d - GlobalConnector.Location.Z) * Geom3D.Vector3D.OrtZ;

                base.Height = value;
            }
        }


        public override bool EnabledCoveringlayer
        {
            get
            {
                return false;
            }
        }
        #endregion


        public override void InvalidateLocation()
        {
            if (!IsValidLocation)
                return;

            base.InvalidateLocation();
        }


        protected override void OnSetConnector()
        {
            base.OnSetConnector();
            // A new connector triggers a full Update, since the plan angle and the placement
            // depend on the connector type.
            Update();
        }


        public override void Update()
        {
            // Same rule as the Height setter; MountingHeight is written only when the connector's
            // Z is off by more than PrecisionError, and UpdateSideSurfaces below reads it.
            double mountingHeight = Room?.Height - Height ?? 0;

            if (Connector != null)
            {
                if (Math.Abs(GlobalConnector.Location.Z - mountingHeight) > PrecisionError)
                {
                    MountingHeight = mountingHeight;
                }
            }

            UpdateBaseShape();
            base.Update();

            UpdateCapSurfaces(true);
            UpdateSideSurfaces(true);

            if (Connector != null)
            {
                // The overridden setters ignore these arguments and reapply the fixed placement.
                DistanceX = 0;
                DistanceY = 0;
                Angle = RotationNull;
            }
        }


        public override void UpdateCapSurfaces(bool reshape)
        {
            base.UpdateCapSurfaces(reshape);

            Area fullArea = new Area();

            // After the base pass the bottom face's full area is replaced by an Area built with no
            // shape.
            BottomFace.Surface.MainRegion.FullArea = fullArea;
        }


        public override void UpdateBaseShape()
        {
            // The back edge runs along X from (Width,0) to the origin; the left edge leaves the
            // origin along tVec, turned by the angle between the corner connector's faces, or -π/2
            // without one.
            Vector2D wVec = Vector2D.OrtX * Width;
            Point2D p0 = Point2D.Zero + wVec;

            BackSide.StartPoint = p0;
            BackSide.EndPoint = Point2D.Zero;

            CornerConnector cc = Connector as CornerConnector;

            double angle = (cc == null) ? -Math.PI / 2 : (-cc.Face.Direction).GetAngle(cc.AdditionalFace.Direction);

            Vector2D tVec = Vector2D.OrtX.Rotate(-angle);

            // OrtX·tVec is the cosine of that angle, so at about 180 degrees (angle π gives -1)
            // tVec would fold onto the back edge and OrtY is used instead.
            if (Math.Abs(Vector2D.OrtX * tVec + 1) < 0.001)
                tVec = Vector2D.OrtY;

            Vector2D hVec = tVec * Thickness;

            Point2D p1 = Point2D.Zero + hVec;
            LeftSide.StartPoint = Point2D.Zero;
            LeftSide.EndPoint = p1;

            // Standard builds the parallelogram origin, p1, p1 + wVec, p0; Triangular joins p1
            // straight to (Width,0) by the diagonal side.
            if (RoofType == RoofCornerTypes.Standard)
            {
                Point2D p2 = p1 + wVec;
                FrontSide.StartPoint = p1;
                FrontSide.EndPoint = p2;

                RightSide.StartPoint = p2;
                RightSide.EndPoint = p0;

                GeneralPath gp = new GeneralPath();
                gp.MoveTo(Point2D.Zero);
                gp.LineTo(p1);
                gp.LineTo(p2);
                gp.LineTo(p0);
                gp.ClosePath();

                BasePlaneArea = new Area(gp);
            }
            else if (RoofType == RoofCornerTypes.Triangular)
            {
                Point2D p5 = p1;
                Point2D p8 = new Point2D(Width, 0);
                DiagonalSide.StartPoint = p5;
                DiagonalSide.EndPoint = p8;

                GeneralPath gp = new GeneralPath();
                gp.MoveTo(Point2D.Zero);
                gp.LineTo(p5);
                gp.LineTo(p8);
                gp.ClosePath();

                BasePlaneArea = new Area(gp);
            }
        }


        public override void UpdateSideSurfaces(bool reshape)
        {
            base.UpdateSideSurfaces(reshape);

            CornerConnector cc = Connector as CornerConnector;

            // Same tVec as in UpdateBaseShape, so the face outlines match the plan edges.
            double angle = (cc == null) ? -Math.PI / 2 : (-cc.Face.Direction).GetAngle(cc.AdditionalFace.Direction);

            Vector2D tVec = Vector2D.OrtX.Rotate(-angle);

            if (Math.Abs(Vector2D.OrtX * tVec + 1) < 0.001)
                tVec = Vector2D.OrtY;

            Vector2D hVec = tVec * Thickness;

            // For negative MountingHeight, h = -MountingHeight is where each face is cut;
            // otherwise h3 is 0 and p17 stays NaN, which leaves every face uncut below.
            double h = -MountingHeight;
            double h3 = MountingHeight < 0 ? h : 0;

            // p17 lies on the left face's slope from (0,0) to (Thickness,Height): Height 500,
            // Thickness 500 and MountingHeight -100 give (100,100), making the left face a
            // quadrilateral.
            Point2D p17 = (h3 > 0) ? new Point2D(Thickness * h3 / Height, h3) : Point2D.NaN;

            SetFaceFullArea(LeftSide, new Point2D(0, h3), new Point2D(0, Height), new Point2D(Thickness, Height), p17);

            if (RoofType == RoofCornerTypes.Standard)
            {
                Vector3D p1 = Vector3D.OrtZ;

                Matrix4D tm = new Matrix4D();
                // The front plane's up axis is OrtZ tilted about X by atan2(hVec.Y, Height), so it
                // climbs the slope, and a5 is the slant length.
                tm.RotateX(Math.Atan2(hVec.Y, Height));

                p1 = tm.Transform(p1);

                ((PlaneSurface)FrontSide.Surface).Plane.OrtY = p1;
                ((PlaneSurface)FrontSide.Surface).Plane.BasePoint = new Point3D(hVec.X, 0, 0);

                double a5 = Math.Sqrt(Height * Height + hVec.Y * hVec.Y);
                Point2D p0 = new Point2D(-hVec.X, 0);
                Point2D p8 = Point2D.NaN;

                if (!p17.IsNaN())
                {
                    // The cut is rescaled onto the slant: Height 400, hVec.Y 300 give a5 500, and
                    // h 100 puts the cut at 125.
                    h3 = a5 * h / Height;

                    p0 = new Point2D(-hVec.X + h3 * hVec.X / a5, h3);
                    p8 = new Point2D(-hVec.X + h3 * (Width + hVec.X) / a5, h3);
                }

                SetFaceFullArea(FrontSide, p0, new Point2D(0, a5), new Point2D(Width, a5), p8);

                // The right plane's up axis runs from the bottom corner to p2, the foot of the
                // perpendicular from the origin onto the line built from (Width,0) and hVec, and
                // a5 is that 3D slant length; p0 is offset by the distance from the line's second
                // point to p2, signed by the direction of hVec.
                Line2D line = new Line2D(new Point2D(Width, 0), hVec);
                Point2D p2 = line.GetProjection(Point2D.Zero);

                Vector3D v2 = new Vector3D(new Point3D(0, 0, MountingHeight), new Point3D(p2, MountingHeight + Height));
                v2.Normalize();

                ((PlaneSurface)RightSide.Surface).Plane.OrtY = v2;

                Point2D p4 = new Line2D(Point2D.Zero, hVec).GetProjection(Point2D.Zero + hVec + Vector2D.OrtX * Width);
                ((PlaneSurface)RightSide.Surface).Plane.BasePoint = new Point3D(p4, 0);
                Vector2D vd2 = new Vector2D(line.GetP2(), p2);

                a5 = new Point3D(0, 0, MountingHeight).Distance(new Point3D(p2, MountingHeight + Height));

                p0 = new Point2D(-vd2.Length() * Math.Sign(hVec * vd2), 0);

                if (!p17.IsNaN())
                {
                    double p = p0.X;
                    h3 = a5 * h / Height;

                    p0 = new Point2D(p * (a5 - h3) / a5, h3);
                    // The cut edge point lies on the line from the bottom corner to the top right corner.
                    p8 = new Point2D((Thickness - p) * h3 / a5 + p, h3);
                }

                SetFaceFullArea(RightSide, p0, new Point2D(0, a5), new Point2D(Thickness, a5), p8);
            }

            // Back face is the triangle (Width,0), (0,Height), (Width,Height); with a cut, Width
            // 500, Height 500 and h 100 give p18 (400,100) and p22 (500,100).
            h3 = p17.IsNaN() ? 0 : h;
            Point2D p18 = new Point2D(Width, h3);
            Point2D p22 = Point2D.NaN;

            if (!p17.IsNaN())
            {
                p18 = new Point2D(Width - h * Width / Height, h3);
                p22 = new Point2D(Width, h3);
            }

            SetFaceFullArea(BackSide, p18, new Point2D(0, Height), new Point2D(Width, Height), p22);

            if (RoofType == RoofCornerTypes.Triangular)
            {
                Line2D line = new Line2D(new Point2D(Width, 0), Point2D.Zero + hVec);
                Vector2D vd4 = line.GetVector(true);
                // p5 is the foot of the perpendicular from the origin onto the diagonal, d9 its
                // distance and d2 the slant height to it; by Pythagoras with the left and back
                // slant lengths, d15 and d11 split the top edge on each side of p5. Example: all
                // sizes 500 and a square corner give d9 ≈ 353.6, d2 ≈ 612.4 and d15 = d11 ≈ 353.6,
                // a top edge of about 707.1.
                Point2D p5 = line.GetProjection(Point2D.Zero);
                double d9 = p5.Distance(Point2D.Zero);

                double d8 = Height * Height + Thickness * Thickness;
                double d21 = Height * Height + Width * Width;
                double d12 = Height * Height + d9 * d9;
                double d15 = Math.Sqrt(d8 - d12);
                double d11 = Math.Sqrt(d21 - d12);
                double d2 = Math.Sqrt(d12);

                Vector3D v3 = new Vector3D(new Point3D(0, 0, MountingHeight), new Point3D(p5, MountingHeight + Height));
                v3.Normalize();

                ((PlaneSurface)DiagonalSide.Surface).Plane.OrtY = v3;
                ((PlaneSurface)DiagonalSide.Surface).Plane.BasePoint = new Point3D(Point2D.Zero + d15 * vd4, 0);

                p18 = new Point2D(d15, 0);

                if (!p17.IsNaN())
                {
                    // A cut widens the bottom point (d15,0) into an edge at h3 by following both
                    // slanted edges toward the top corners.
                    p18 = new Point2D(d15 - h3 * d15 / d2, h3);
                    p22 = new Point2D(d15 + h3 * d11 / d2, h3);
                }

                SetFaceFullArea(DiagonalSide, p18, new Point2D(0, d2), new Point2D(d15 + d11, d2), p22);
            }
        }


        /// <summary>
        /// Closes the outline p1, p2, p3, p4 while leaving out a NaN p1 or p4, so one helper draws
        /// both uncut triangles and cut quadrilaterals; p2 and p3 are always used.
        /// </summary>
        private void SetFaceFullArea(ConstructionFace face, Point2D p1, Point2D p2, Point2D p3, Point2D p4)
        {
            GeneralPath fullArea = new GeneralPath();

            if (!p1.IsNaN())
            {
                fullArea.MoveTo(p1);
                fullArea.LineTo(p2);
            }
            else
                fullArea.MoveTo(p2);

            fullArea.LineTo(p3);

            if (!p4.IsNaN())
                fullArea.LineTo(p4);

            fullArea.ClosePath();

            ((PlaneSurface)face.Surface).MainRegion.FullArea = new Area(fullArea);
        }


        #region Serialization
		protected RoofCornerMural(SerialInfo info, StreamingContext context) :
            base(info, context)
        {
            m_thickness = info.GetDouble("m_thickness");
            m_width = info.GetDouble("m_width");

            SerializationInfoEx info2 = new SerializationInfoEx(info);
            // RoofType is read through SerializationInfoEx with Standard supplied as the default
            // value.
            RoofType = info2.GetValue<RoofCornerTypes>(nameof(RoofType), RoofCornerTypes.Standard);
        }


		override public void GetObjectData(SerialInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_thickness", m_thickness);
            info.AddValue("m_width", m_width);
            info.AddValue(nameof(RoofType), RoofType);
        }
        #endregion


        #region Cloning
        protected override Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict)
        {
            // The source is disconnected while it is copied; the copying constructor restores its
            // connections at the end.
            DisconnectMural();
            return new RoofCornerMural(this, mapDict);
        }


        protected RoofCornerMural(RoofCornerMural srcObj, IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict) :
			base(srcObj, mapDict)
		{
            m_thickness = srcObj.m_thickness;
            m_width = srcObj.m_width;
            RoofType = srcObj.RoofType;

            srcObj.RestoreMuralConnections();
        }
        #endregion
    }
}
