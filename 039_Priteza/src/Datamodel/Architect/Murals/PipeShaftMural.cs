/*
 * Models a mural that wraps a rectangular pipe shaft: a PipeShaftHole runs through the plan, with
 * a side wall of SideThickness kept around it. The four side thicknesses are not stored but
 * derived from where the hole sits: Distance gives the left wall, MountingHeight the back wall,
 * and the rest of Width and Thickness the right and front walls. The Width, Thickness and
 * SideThickness setters clamp against one another so the hole stays at least Hole.MinSize. When
 * connected, InvalidateLocation may drop a wall at a straight wall's corner, writes the new hole
 * geometry, and only then runs the base layout and Hole.Update.
 */
namespace Priteza.Datamodel.Architect.Murals
{
	using System;

	using Geom2D;
	using System.Collections.Generic;
	using global::Priteza.Geom2D.Shapes;
	using global::Priteza.Datamodel.Architect.Connectors;
	using global::Priteza.Datamodel.Architect.Apertures;

    using Point3D = global::Priteza.Geom3D.Point3D;
    using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
    using StreamingContext = System.Runtime.Serialization.StreamingContext;
    using global::Priteza.Geom3D;
    using global::Priteza.Datamodel.Util;

	[Serializable()]
	public class PipeShaftMural : StandardMural
	{
        /// <summary>
        /// Hole whose position inside the mural carries the side wall thicknesses; it is serialized
        /// and deep-cloned together with the mural.
        /// </summary>
        private PipeShaftHole m_hole;
        /// <summary>
        /// Requested wall thickness; the clamping is applied by the SideThickness setter, not by
        /// this field.
        /// </summary>
        public double m_sideThickness = 100;


        public PipeShaftMural(double width, double thickness, double sideThickness)
        {
            // Leaves room for two side walls plus 100 across and one wall plus 100 in depth, e.g.
            // width 250 with sideThickness 100 becomes 300.
            width = Math.Max(width, 2 * sideThickness + 100);
            thickness = Math.Max(thickness, sideThickness + 100);

            // Hole outline is a rectangle from the origin, (width - 2*sideThickness) by (thickness
            // - sideThickness), e.g. 100 by 300 for width 300, thickness 400, sides 100.
            List<Shape> hole = new List<Shape>();
            hole.Add(new Line2D(new Point2D(0, 0), new Point2D(0, thickness - sideThickness)));
            hole.Add(new Line2D(new Point2D(0, thickness - sideThickness), new Point2D(width - 2 * sideThickness, thickness - sideThickness)));
            hole.Add(new Line2D(new Point2D(width - 2 * sideThickness, thickness - sideThickness), new Point2D(width - 2 * sideThickness, 0)));
            hole.Add(new Line2D(new Point2D(width - 2 * sideThickness, 0), new Point2D(0, 0)));

            m_hole = new PipeShaftHole(hole);

            // Going through the setters applies MinWidth, MinThickness and the SideThickness
            // limits, so the stored values can differ from the arguments.
            Width = width;
            Thickness = thickness;
            SideThickness = sideThickness;
        }


		public double SideThickness
		{
			get { return m_sideThickness; }

			set
			{
				double val = Math.Max(value, 1);

                // Keeping or shrinking the thickness only leaves the hole more room, so it is
                // taken as is.
                if (val <= m_sideThickness)
                {
                    m_sideThickness = val;
                    return;
                }

                // Growing is capped per axis: the walls actually present (above PrecisionError)
                // share whatever is left after Hole.MinSize, and an axis with no walls sets no
                // cap.
                int cnt = 0;

                if (Hole.MountingHeight > PrecisionError)
                    cnt++;

                if (Thickness - (Hole.MountingHeight + Hole.Height) > PrecisionError)
                    cnt++;

                double a1 = (cnt == 0) ? val : (Thickness - Hole.MinSize) / cnt;

                cnt = 0;

                if (Hole.Distance > PrecisionError)
                    cnt++;

                if (Width - (Hole.Distance + Hole.Width) > PrecisionError)
                    cnt++;

                double a2 = (cnt == 0) ? val : (Width - Hole.MinSize) / cnt;

                // Example: Thickness 400, MinSize 100 and both back and front walls give a1 = 150;
                // Width 600 with both side walls gives a2 = 250; a request of 200 stores 150.
                m_sideThickness = Math.Min(val, Math.Min(a1, a2));
			}
		}


        public override bool CanModifyHeight
        {
            get
            {
                return true;
            }
        }


        public override bool CanModifyMountingHeight
        {
            get
            {
                return false;
            }
        }


        public override double Width
        {
            get { return base.Width; }

            set
            {
                // MinWidth reads the current hole offsets and the current Width, so it is
                // evaluated before base.Width changes.
                if (value < MinWidth)
                    value = MinWidth;

                base.Width = value;
            }
        }


        public override double Thickness
        {
            get { return base.Thickness; }

            set
            {
                if (value < MinThickness)
                    value = MinThickness;

                base.Thickness = value;
            }
        }


        /// <summary>
        /// Counts SideThickness only for a side whose wall is 1 or more, plus Hole.MinSize; with
        /// sides 100, MinSize 100 and the right wall dropped to 0 this gives 200. MinThickness
        /// applies the same rule to the back and front walls.
        /// </summary>
        public double MinWidth
        {
            get
            {
                double a = (LeftSideThickness < 1) ? 0 : SideThickness;
                double b = (RightSideThickness < 1) ? 0 : SideThickness;

                return a + b + Hole.MinSize;
            }
        }


        public double MinThickness
        {
            get
            {
                double a = (BackSideThickness < 1) ? 0 : SideThickness;
                double b = (FrontSideThickness < 1) ? 0 : SideThickness;

                return a + b + Hole.MinSize;
            }
        }


        public double HoleMinSize
        {
            get
            {
                return Hole.MinSize;
            }
        }


        protected PipeShaftHole Hole
        {
            get { return m_hole; }
        }


        public double LeftSideThickness
        {
            get
            {
                return Hole.Distance;
            }
        }


        /// <summary>
        /// What remains of Width after the left wall and the hole; 0 once InvalidateLocation widens
        /// the hole to that edge.
        /// </summary>
        public double RightSideThickness
        {
            get
            {
                return Width - Hole.Distance - Hole.Width;
            }
        }


        public double BackSideThickness
        {
            get
            {
                return Hole.MountingHeight;
            }
        }


        public double FrontSideThickness
        {
            get
            {
                // Hole.Height runs along the thickness axis, so the front wall is the remainder of
                // Thickness after the back wall and the hole.
                return Thickness - Hole.MountingHeight - Hole.Height;
            }
        }


        public override bool IsEnabledVerticalAperture(OpeningType openingType)
        {
            return (openingType == OpeningType.NoOpening || openingType == OpeningType.Hollow);
        }


		/// <summary>
		/// Attaches the hole between the bottom and top faces, flush with the back edge and offset
		/// by SideThickness from the left; a connected InvalidateLocation recomputes both offsets.
		/// </summary>
		public void SetHoleProperties()
		{
            Hole.SetOwner(this, BottomFace.Index, TopFace.Index);

			Hole.MountingHeight = 0;
			Hole.Distance   = SideThickness;
		}

		public override void InvalidateLocation()
		{
            GlobalMountingHeight = 0;

            // Without a connector only the base and the hole are relaid out and the current hole
            // offsets stay.
            if (Connector == null)
            {
                base.InvalidateLocation();
                Hole.Update();
                return;
            }

            double precision = 1e-6;

            // finalCorner marks a mural on a straight wall face (Radius NaN) turned by a multiple
            // of 90 degrees, the only case where the left or right wall may be dropped;
            // externalCorner is false only on a curved wall and governs the back wall rule below.
            bool finalCorner = false;
            bool externalCorner = true;


            SideFaceConnector sfc = Connector as SideFaceConnector;

            if (sfc != null && sfc.Face is WallFace)
            {
                if (double.IsNaN(((Wall)sfc.Face.Construction).Radius))
                    finalCorner = true;
                else
                    externalCorner = false;
            }

            if (finalCorner && Math.Abs(Connector.RotationZ % 90) > precision)
                finalCorner = false;


            double cLeft = Connector.Location.X;
            double cRight = Connector.Location.X + Width;

            double cFront = Connector.Location.Y;
            double cBack = Connector.Location.Y + Thickness;


            // Here the opposite corners (0,0) and (Width,Thickness) go through the connector's XY
            // transform and back through the inverse connector matrix; after rotation cRight can
            // fall below cLeft or cBack below cFront, which the tests below use to read the
            // orientation.
            if (finalCorner)
            {
                AffineTransform trans = Connector.CalculateTransformXY();
                Point2D p1 = trans.Transform(Point2D.Zero);
                Point2D p2 = trans.Transform(new Point2D(Width, Thickness));

                Point3D p3 = Connector.Matrix.Inverse.Transform(new Point3D(p1, 0));
                Point3D p4 = Connector.Matrix.Inverse.Transform(new Point3D(p2, 0));

                cLeft = p3.X;
                cFront = p3.Y;

                cRight = p4.X;
                cBack = p4.Y;
            }


            // Left
            double t1 = SideThickness;

            if (finalCorner)
            {
                // The left wall is dropped when the mural's left end meets an end of the face in
                // one of three orientations and the wall's Angle is under 180.
                if ((cLeft < 0.001 && cRight > cLeft) || (cFront < precision && cLeft > cRight) || (Math.Abs(Connector.Length - cLeft) < precision && cRight < cLeft))
                {
                    if (sfc != null && sfc.Face is WallFace)
                    {
                        if (((WallFace)sfc.Face).Wall.Angle < 180)
                            t1 = 0;
                    }
                    else
                        t1 = 0;
                }
            }

            // Only a real change is written to the hole.
            if (Math.Abs(Hole.Distance - t1) > precision)
                Hole.Distance = t1;

            // Width minus both walls, e.g. Width 600 with left wall 0 and right wall 100 gives a
            // hole 500 wide.
            double hWidth = Width - Hole.Distance;




            // Right
            double t2 = SideThickness;

            if (finalCorner)
            {
                if ((Math.Abs(Connector.Length - cRight) < precision && cLeft < cRight) || (cRight < precision && cBack < cFront) || (cBack < precision && cRight > cLeft))
                {
                    if (sfc != null && sfc.Face is WallFace)
                    {
                        Wall endWall = ((WallFace)sfc.Face).Wall;

                        // The right wall is dropped only if the end knot joins more than one wall
                        // and the first wall found starting there has Angle under 180.
                        if (endWall.EndKnot.Walls.Count > 1)
                        {
                            Wall w1 = null;

                            foreach (Wall w2 in endWall.EndKnot.Walls)
                            {
                                if (w2.StartKnot == endWall.EndKnot)
                                {
                                    w1 = w2;
                                    break;
                                }
                            }

                            if (w1 != null && w1.Angle < 180)
                                t2 = 0;
                        }
                    }
                    else
                        t2 = 0;
                }
            }

            hWidth -= t2;


            if (Math.Abs(Hole.Width - hWidth) > precision)
                Hole.Width = hWidth;




            // Mounting height
            double t3 = SideThickness;

            // t3 ends up as the back wall (the hole's MountingHeight); it is dropped for the
            // matching corner orientations, or, off a curved wall, when the mural sits at Y 0 with
            // no rotation.
            if (finalCorner)
            {
                if ((cFront < 0.001 && cLeft < cRight) || (cLeft < 0.001 && cFront > cBack) || (Math.Abs(Connector.Length - cLeft) < precision && cFront < cBack))
                {
                    t3 = 0;
                }
            }
            else if (externalCorner)
            {
                if (Math.Abs(cFront) < precision && Math.Abs(Connector.RotationZ) < precision)
                {
                    t3 = 0;
                }
            }




            // Height
            double hHeight = Thickness - SideThickness - t3;

            if (hHeight <= HoleMinSize)
                Hole.Height = HoleMinSize;
            else if (Math.Abs(Hole.Height + hHeight) > PrecisionError)
                Hole.Height = hHeight;


            // The back offset is derived from the hole actually set, so the front wall stays
            // SideThickness and a MinSize clamp pushes the surplus into the back; if that offset
            // comes out 0 although t3 wanted a wall and the mural is turned about 180 degrees
            // (within 10), t3 is used.
            hHeight = Thickness - Hole.Height - SideThickness;

            if (t3 > precision && Math.Abs(hHeight) < precision && Math.Abs(Math.Abs(Connector.RotationZ) - 180) < 10)
                hHeight = t3;

            if (Math.Abs(Hole.MountingHeight - hHeight) > precision)
                Hole.MountingHeight = hHeight;


			// The base layout runs after the hole geometry is final, and Hole.Update comes last.
			base.InvalidateLocation();

            Hole.Update();
        }


		public override void Update()
		{
			base.Update();
        }


        #region Serialization
        protected PipeShaftMural(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            m_sideThickness = info.GetDouble("m_sideThickness");
            m_hole          = (PipeShaftHole)info.GetValue("m_hole", typeof(PipeShaftHole));
        }



		override public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

            info.AddValue("m_sideThickness",    m_sideThickness);
            info.AddValue("m_hole",             m_hole);
        }
		#endregion



        #region Cloning
		/// <summary>
		/// The source is disconnected while it is copied; the copying constructor restores its
		/// connections once the base and fields are copied.
		/// </summary>
		protected override Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict)
		{
			DisconnectMural();
			return new PipeShaftMural(this, mapDict);
		}


        protected PipeShaftMural(PipeShaftMural srcObj, IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict) :
			base(srcObj, mapDict)
		{
            m_sideThickness = srcObj.m_sideThickness;
            // The copy takes the clone of srcObj.m_hole that the base made with the apertures.
            m_hole          = (PipeShaftHole)srcObj.m_hole.DeepClone(mapDict);

			srcObj.RestoreMuralConnections();
        }
        #endregion

    }
}
