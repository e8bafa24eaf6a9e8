/*
 * Models a straight or circular-arc wall as six side faces around a centre line that runs between
 * two WallKnot objects shared with other walls. Walls at the same knot read the same point from
 * it, so moving a knot moves every attached wall end. The knot setters re-run UpdateConnections on
 * the walls at the old and new knots. UpdateConnections picks, for each of the four end faces, the
 * neighbouring wall face reached by the smallest angle. UpdateCornerPoints then mitres the inner
 * and outer corners against those neighbours and rebuilds the ground outline, after which Update
 * computes the cap and side surfaces, clipping them with neighbours' roof bevel planes. Radius is
 * NaN for a straight wall, and its sign decides which side of the chord holds the arc centre.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
	///<summary>
	///Provides typed basic block for model of architecture. Represents wall structural element.
	///</summary>
	[Serializable]
	public sealed class Wall : Construction, ISnap, IAperturable
	{
		#region Fields

		/// <summary>
		/// Knots are shared with other walls; each knot keeps its own wall list, which the
		/// StartKnot and EndKnot setters keep in step with these fields.
		/// </summary>
		WallKnot m_startKnot;
		WallKnot m_endKnot;
		/// <summary>
		/// Offsets of the inner and outer edges from the centre line; Thickness returns their sum
		/// and WallType decides how a new total is split between them.
		/// </summary>
		double m_innerThickness;
		double m_outerThickness;
		/// <summary>
		/// Created once in the constructor, or restored by serialization or cloning. The EndKnot
		/// setter reaches it through UpdateConnections, so it has to exist before the knots are
		/// assigned.
		/// </summary>
		readonly RoofBevel m_roofBevel;
		WallTypes m_wallType = WallTypes.Inner;
		/// <summary>
		/// NaN means a straight wall; otherwise the magnitude is the centre-line radius and the
		/// sign picks the side of the arc centre.
		/// </summary>
		double m_radius = double.NaN;
		bool m_directResizing = true;
		
		#endregion
		
		#region Constructors

		/// <summary>
		/// Order matters: RoofBevel must exist before the second knot is assigned, because that
		/// assignment makes the wall valid and runs UpdateConnections, which sets
		/// RoofBevel.Connector. Thickness is set last, so corners computed during knot assignment
		/// use zero offsets; with the default Inner type the 150 then goes entirely to
		/// InnerThickness.
		/// </summary>
		public Wall()
			: base(2500, new Area())
		{
			m_roofBevel = new RoofBevel(this);
			StartKnot = new WallKnot();
			EndKnot = new WallKnot();
			Thickness = 150;
		}

		#endregion
		
		#region Methods

		public void InvalidateBoundingBoxForced()
		{
			// Goes through the override below, so the base invalidation is still skipped while the
			// roof bevel has an inner part.
			InvalidateBoundingBox();
		}

		protected override void InvalidateBoundingBox() {
			if (!RoofBevel.IsInnerAvailable)
				base.InvalidateBoundingBox();
		}

		///<summary>
		///Adds six wall faces that defines wall area.
		///</summary>
		protected override void AddSideSurfaces() {
			// Placeholder hexagon: start (0,0) and end (100,0) lie on the centre line, the inner
			// corners are at y=+10 and the outer corners at y=-10. Each corner is the shared
			// endpoint of two adjacent faces, which the InnerStartPoint-style setters rely on.
			Point2D BackStart = new Point2D(0 , 0);
			Point2D BackJoint = new Point2D(10 , -10);
			Point2D BackEnd = new Point2D(90 , -10);
			Point2D FrontStart = new Point2D(100 , 0);
			Point2D FrontJoint = new Point2D(90 , 10);
			Point2D FrontEnd = new Point2D(10 , 10);
			// The add order LeftBack, LeftFront, Front, RightFront, RightBack, Back matches the
			// Faces indices 0 to 5 read by the face properties below, so the two must stay in
			// step.
			Sides.Add(new WallFace(BackStart , BackJoint , ConstructionFaceType.LeftBackSide));
			Sides.Add(new WallFace(FrontEnd , BackStart , ConstructionFaceType.LeftFrontSide));
			Sides.Add(new WallFace(FrontJoint , FrontEnd , ConstructionFaceType.FrontSide));
			Sides.Add(new WallFace(FrontStart , FrontJoint , ConstructionFaceType.RightFrontSide));
			Sides.Add(new WallFace(BackEnd , FrontStart , ConstructionFaceType.RightBackSide));
			Sides.Add(new WallFace(BackJoint , BackEnd , ConstructionFaceType.BackSide));
		}

		#endregion
		
		
		#region Properties

		public WallTypes WallType {
			get { return m_wallType; }
			set {
				// Reassigning Thickness to itself redistributes the current total for the new
				// type; for example, an Inner wall with 150/0 switched to Center becomes 75/75.
				m_wallType = value;
				Thickness = Thickness;
			}
		}

		/// <summary>
		/// Faces are read by position; the as cast yields null if a slot holds some other face
		/// type.
		/// </summary>
		public WallFace LeftBackFace {
			get {
				return Faces[0] as WallFace;
			}
		}

		public WallFace LeftFrontFace {
			get {
				return Faces[1] as WallFace;
			}
		}

		public WallFace FrontFace {
			get {
				return Faces[2] as WallFace;
			}
		}

		public WallFace RightFrontFace {
			get {
				return Faces[3] as WallFace;
			}
		}

		public WallFace RightBackFace {
			get {
				return Faces[4] as WallFace;
			}
		}

		public WallFace BackFace {
			get {
				return Faces[5] as WallFace;
			}
		}

		public Point2D StartPoint {
			get {
				return StartKnot.Point;
			}
			set {
				StartKnot.Point = value;
			}
		}

		public Point2D EndPoint {
			get {
				return EndKnot.Point;
			}
			set {
				EndKnot.Point = value;
			}
		}

		#region relative points
		
		/// <summary>
		/// Inner and outer corners are each shared by an end face and the front or back face, so
		/// every setter moves the matching endpoint of both faces together.
		/// </summary>
		public Point2D InnerStartPoint {
			get {
				return LeftFrontFace.StartPoint;
			}
			set {
				FrontFace.EndPoint=value;
				LeftFrontFace.StartPoint=value;
			}
		}
		public Point2D OuterStartPoint {
			get {
				return LeftBackFace.EndPoint;
			}
			set {
				BackFace.StartPoint=value;
				LeftBackFace.EndPoint=value;
			}
		}
		public Point2D InnerEndPoint {
			get {
				return RightFrontFace.EndPoint;
			}
			set {
				FrontFace.StartPoint=value;
				RightFrontFace.EndPoint=value;
			}
		}
		public Point2D OuterEndPoint {
			get {
				return RightBackFace.StartPoint;
			}
			set {
				BackFace.EndPoint=value;
				RightBackFace.StartPoint=value;
			}
		}
		/// <summary>
		/// Unmitred corner position. A straight wall offsets the knot point along Normal for the
		/// inner side or against it for the outer side. An arc places the point on the ray from the
		/// centre through the knot, at |Radius + InnerThickness| or |Radius - OuterThickness|; for
		/// example, Radius 1000 with InnerThickness 150 gives 1150 from the centre.
		/// </summary>
		Point2D BaseInnerStartPoint {
			get {
				Point2D center = GetArcCenterPoint();

				if (center.IsNaN()) {
					return StartPoint + Normal * InnerThickness;
				} else {
					Vector2D v = new Vector2D(center , StartPoint);
					v.Normalize();

					return center + v * Math.Abs(m_radius + InnerThickness);
				}
			}
		}
		Point2D BaseInnerEndPoint {
			get {
				Point2D center = GetArcCenterPoint();

				if (center.IsNaN()) {
					return EndPoint + Normal * InnerThickness;
				} else {
					Vector2D v = new Vector2D(center , EndPoint);
					v.Normalize();

					return center + v * Math.Abs(m_radius + InnerThickness);
				}
			}
		}

		Point2D BaseOuterStartPoint {
			get {
				Point2D center = GetArcCenterPoint();

				if (center.IsNaN()) {
					return StartPoint - Normal * OuterThickness;
				} else {
					Vector2D v = new Vector2D(center , StartPoint);
					v.Normalize();

					return center + v * Math.Abs(m_radius - OuterThickness);
				}
			}
		}

		Point2D BaseOuterEndPoint {
			get {
				Point2D center = GetArcCenterPoint();

				if (center.IsNaN()) {
					return EndPoint - Normal * OuterThickness;
				} else {
					Vector2D v = new Vector2D(center , EndPoint);
					v.Normalize();

					return center + v * Math.Abs(m_radius - OuterThickness);
				}
			}
		}

		/// <summary>
		/// Derives the centre from the chord. With start (0,0), end (1200,0) and Radius 1000, the
		/// chord is 1200 and the height is sqrt(1000000 - 360000) = 800, so the centre lies 800
		/// from the midpoint (600,0) along -Normal unless a flip below applies.
		/// </summary>
		public Point2D GetArcCenterPoint()
		{
			if (double.IsNaN(Radius))
				return Point2D.NaN;

			double chord = StartPoint.Distance(EndPoint);
			// Abs keeps the root real if the knots have moved apart since Radius was clamped to at
			// least half the chord.
			double height = Math.Sqrt(Math.Abs(Radius * Radius - chord * chord / 4));
			Point2D middlePoint = Point2D.GetMiddlePoint(StartPoint , EndPoint);

			Vector2D normal = -Normal;

			Arc2D arc = BackFace.Shape as Arc2D;

			// A back arc sweeping more than 180 degrees puts the centre on the other side of the
			// chord, and a negative radius flips it again; when both apply, the two flips cancel.
			if(arc != null && Math.Abs(arc.Extent) > 180)
				normal *= -1;

			if (Radius < 0)
				normal *= -1;

			return middlePoint + normal * height;
		}
		
		#endregion
		
		
		#region Wall length

		#region Knots

		public WallKnot StartKnot {
			get {
				return m_startKnot;
			}
			set {
				// Leaving a knot: this wall is removed from the knot's list, the remaining visible
				// walls get their right end faces shown, and each of them reconnects. Joining a
				// knot: the wall is added to the list and, once both knots are set, every wall
				// there reconnects and this wall's start faces are re-evaluated for hiding.
				if (m_startKnot != null) {
					m_startKnot.Walls.Remove(this);
					foreach (Wall w in m_startKnot.Walls) {
						if(w.Visible)
							SetRightFacesVisibility(w, true);
					}
				}
				if (m_startKnot != null) {
					foreach (Wall w in m_startKnot.Walls) {
						w.UpdateConnections();
					}
				}
				m_startKnot = value;
				if (m_startKnot != null) {
					m_startKnot.Walls.Add(this);
					
					// IsValid is false while the other knot is still null, as in the constructor,
					// so connection updates wait until both ends exist.
					if (IsValid) {
						foreach (Wall w in m_startKnot.Walls) {
							w.UpdateConnections();
							UpdateLeftFacesVisibility(this);
						}
					}
				}

			}
		}
		public WallKnot EndKnot {
			get {
				return m_endKnot;
			}
			set {
				// Mirrors StartKnot: left faces are restored on leaving the knot, and right faces
				// are re-evaluated on joining one.
				if (m_endKnot != null) {
					m_endKnot.Walls.Remove(this);
					foreach (Wall w in m_endKnot.Walls) {
						if(w.Visible)
							SetLeftFacesVisibility(w, true);
					}
				}
				if (m_endKnot != null) {
					foreach (Wall w in m_endKnot.Walls)
						w.UpdateConnections();
				}
				m_endKnot = value;
				if (m_endKnot != null) {
					m_endKnot.Walls.Add(this);
					if (IsValid) {
						foreach (Wall w in m_endKnot.Walls) {
							w.UpdateConnections();
							UpdateRightFacesVisibility(this);
						}
					}
				}


			}
		}

		#endregion
		
		#region Private properties

		/// <summary>
		/// Centre line reversed, running from end to start.
		/// </summary>
		StreightLine2D InverseLine {
			get {
				return new StreightLine2D(EndPoint , StartPoint);
			}
		}

		#endregion
		
		#region Global angles methods

		/// <summary>
		/// Takes degrees. The start point stays fixed and the end point is placed so the
		/// centre-line length is kept while the direction turns by the given angle.
		/// </summary>
		void RotateAtStart(double angle) {
			Vector2D dir = Direction;
			angle = angle * Math.PI / 180;
			dir = dir.Rotate(angle) * MediumLength;
			EndPoint = StartPoint + dir;
		}
		
		#endregion
		
		#region Inner angles methods

		/// <summary>
		/// Returns -1 for the same wall, and NaN unless the neighbour ends at this wall's start
		/// knot. Results within 1e-5 of 360 are reported as 0.
		/// </summary>
		double GetInnerStartAngle( Wall wall ) {

			if (this == wall)
				return -1;

			if (StartKnot == wall.EndKnot) {
				double angle = 360 - InverseLine.GetAngle(wall.Line);
				if (Math.Abs(angle - 360) < 1e-5)
					angle = 0;
				return angle;
			}
			return double.NaN;
		}
		
		
		void SetInnerStartAngle(Wall wall , double angle) {
			if (this == wall)
				return;

			// Rotates by the difference between the current and the requested angle; for example,
			// current 120 and requested 90 give a rotation of 30.
			RotateAtStart(GetInnerStartAngle(wall) - angle);
		}

		#endregion
		
		public double InnerLength {
			get {
				return InnerStartPoint.Distance(InnerEndPoint);
			}
		}

		public double MediumLength {
			get {
				return StartPoint.Distance(EndPoint);
			}
		}

		public double OuterLength {
			get {
				return OuterStartPoint.Distance(OuterEndPoint);
			}
		}

		public WallKnot FirstKnot {
			get { return StartKnot; }
		}

		public WallKnot SecondKnot {
			get { return EndKnot; }
		}
		

		/// <summary>
		/// Projects p onto the centre line along Normal. If the foot lies on the segment (distance
		/// under 0.05) or the distance is NaN, the foot is returned; otherwise the result is the
		/// nearer endpoint.
		/// </summary>
		public Point2D Transform(Point2D p) {
			Point2D pp;
			StreightLine2D sl = new StreightLine2D(p , Normal);
			Line.AbsoluteCross(sl , out pp);
			Line2D ln = new Line2D(Line.P1 , Line.P2);
			double d = ln.PtSegDist(pp);
			if (d < 0.05 || double.IsNaN(d))
				return pp;

			Vector2D v1 = new Vector2D(ln.GetP1() , pp);
			Vector2D v2 = new Vector2D(ln.GetP2() , pp);

			if (v1.Length() < v2.Length())
				return ln.GetP1();
			else
				return ln.GetP2();
		}

		public override double Thickness {
			get {
				return InnerThickness + OuterThickness;
			}
			set {
				// Center halves the value, Outer puts all of it outside and Inner all of it
				// inside; a type not listed here leaves both offsets unchanged.
				switch (WallType) {
					case WallTypes.Center:
						InnerThickness = value / 2;
						OuterThickness = value / 2;
						break;
					case WallTypes.Outer:
						InnerThickness = 0;
						OuterThickness = value;
						break;
					case WallTypes.Inner:
						InnerThickness = value;
						OuterThickness = 0;
						break;
				}
			}
		}

		public double InnerThickness {
			get { return m_innerThickness; }
			private set {
				m_innerThickness = value;
			}
		}

		public double OuterThickness {
			get { return m_outerThickness; }
			private set {
				m_outerThickness = value;
			}
		}

		public double Length {
			get	{
				return StartPoint.Distance(EndPoint);
			}
			set	{
				// Differences under 1e-5 are ignored; otherwise Lengthen moves only the end knot.
				// For example, setting 3500 on a 3000 wall pushes the end knot 500 further along
				// Direction.
				if (Math.Abs(value - Length) < 1e-5)		  
					return;
				
				Lengthen(value - Length);
			}
		}

		public void Lengthen(double value) {
			if (Math.Abs(value - 0) < 1e-5)
				return;

			// The start stays fixed and a negative value shortens the wall. Because the knot is
			// shared, every wall attached to the second knot moves with it.
			Vector2D v = new Vector2D(FirstKnot.Point , SecondKnot.Point);
			v.Normalize();
			SecondKnot.Point += v * value;
		}

		public override double Angle {
			get	{
				// Prefers the angle to the wall joined at the start; a wall without such a
				// neighbour falls back to its angle against the X axis.
				double angle = InnerStartAngle;

				return double.IsNaN(angle) ? GlobalAngle : angle;
			}
			set	{
				if (!double.IsNaN(InnerStartAngle))
					InnerStartAngle = value;
				else
					GlobalAngle = value;
			}
		}
		public Vector2D Normal {
			get {
				return Direction.Normal();
			}
		}

		public Vector2D Direction {
			get {
				Vector2D vec = new Vector2D(StartPoint , EndPoint);
				vec.Normalize();
				return vec;
			}
		}
		public ICollection Knots {
			get {
				return new ArrayList() { StartKnot , EndKnot };
			}
		}
		public StreightLine2D Line {
			get {
				return new StreightLine2D(StartPoint , EndPoint);
			}
		}
		StreightLine2D InnerLine {
			get {
				return new StreightLine2D(BaseInnerStartPoint , BaseInnerEndPoint);
			}
		}
		StreightLine2D OuterLine {
			get {
				return new StreightLine2D(BaseOuterStartPoint , BaseOuterEndPoint);
			}
		}
		/// <summary>
		/// Gets the knot opposite to the specified one.
		/// </summary>
		/// <param name="knot">Knot to find oppposite.</param>
		/// <returns>Wall's knot opposite to specified.</returns>
		public WallKnot GetOppositeKnot(WallKnot knot) {
			if (knot == StartKnot)
				return EndKnot;
			else if (knot == EndKnot)
				return StartKnot;
			else
				return null;
		}

		public double GlobalAngle {
			get {
				// Missing knots or NaN points yield 0 instead of an undefined angle.
				if (StartKnot == null || EndKnot == null || StartPoint.IsNaN() || EndPoint.IsNaN())
					return 0;

				var ox = new StreightLine2D(Vector2D.OrtX);

				double angle = ox.GetAngle(Line);
				return angle;
			}
			set {
				RotateAtStart(GlobalAngle - value);
			}
		}

		public double InnerStartAngle {
			get {
				// NaN when nothing is joined at the start. The setter dereferences ConnectedTo,
				// and Angle only calls it after this getter returned a number.
				if (LeftFrontFace.ConnectedTo == null)
					return double.NaN;
				return GetInnerStartAngle(LeftFrontFace.ConnectedTo.Wall);
			}
			set {
				SetInnerStartAngle(LeftFrontFace.ConnectedTo.Wall , value);
			}
		}

		public Wall Copy() {
			// The initializer runs in order on a fresh wall that has its own knots, so the copy is
			// not attached to this wall's knots. The explicit thicknesses override the split
			// WallType just made, and Radius comes after the points because its clamp uses the
			// current chord length.
			Wall copy = new Wall() {
				WallType = WallType,
				InnerThickness = InnerThickness,
				OuterThickness = OuterThickness,
				Visible = Visible,
				StartPoint = StartPoint,
				EndPoint = EndPoint,
				Radius = Radius
			};
			BuildingMaterial.CopyParameters(copy.BuildingMaterial, false);

			// Arc walls get new front and back faces on curved surfaces holding copies of this
			// wall's arc shapes. They are inserted at the same indices, so the positional face
			// properties still find them.
			if (!double.IsNaN(copy.Radius)) {
				var shape = BackFace.Shape.Copy();
				int index = copy.Faces.IndexOf(copy.BackFace);
				WallFace face = new WallFace(new CurvedSurface(copy.BackFace.Surface.Type, copy.BasePlane.Clone(), shape, 1), copy.BackFace.Type);
				face.Shape = shape;

				copy.Faces.RemoveAt(index);
				copy.Faces.Insert(index, face);

				shape = FrontFace.Shape.Copy();
				index = copy.Faces.IndexOf(copy.FrontFace);
				face = new WallFace(new CurvedSurface(copy.FrontFace.Surface.Type, copy.BasePlane.Clone(), shape, 1), copy.FrontFace.Type);
				face.Shape = shape;

				copy.Faces.RemoveAt(index);
				copy.Faces.Insert(index, face);
			}

			return copy;
		}

		public Level Level
		{
			get { return Parent as Level; }
		}

		#region Bevels methods

		/// <summary>
		/// When the front side has a room, the previous face is its next closing face; otherwise,
		/// when the back side has a room, it is the back side's previous closing face. The front
		/// room is checked first.
		/// </summary>
		public WallFace GetPrevWallFaceWithBevel()
		{
			if (FrontFace.Room != null)
				return GetWallFaceWithBevel(FrontFace.NextClosingWallFace);

			if (BackFace.Room != null)
				return GetWallFaceWithBevel(BackFace.PrevClosingWallFace);

			return null;
		}

		public WallFace GetNextWallFaceWithBevel()
		{
			if (FrontFace.Room != null)
				return GetWallFaceWithBevel(FrontFace.PrevClosingWallFace);

			if (BackFace.Room != null)
				return GetWallFaceWithBevel(BackFace.NextClosingWallFace);

			return null;
		}

		/// <summary>
		/// Rejects a missing face, a neighbour without an inner roof bevel, and a neighbour at the
		/// same global angle within 1e-6, so only angled, bevelled neighbours clip this wall.
		/// </summary>
		WallFace GetWallFaceWithBevel(WallFace face)
		{
			if(face == null)
				return null;

			if (!face.Wall.RoofBevel.IsInnerAvailable)
				return null;

			if (Math.Abs(face.Wall.GlobalAngle - GlobalAngle) < 1e-6)
				return null;

			return face;
		}

		/// <summary>
		/// Zero-length walls are skipped. The end faces get rectangles, and then the front and back
		/// face areas are cut by a set of bounding planes.
		/// </summary>
		void UpdateBevels() {
			if (Math.Abs(Length - 0) < 1e-5)
				return;

			WallFace prevWallFace = GetPrevWallFaceWithBevel();
			WallFace nextWallFace = GetNextWallFaceWithBevel();

			// Left end faces use the lower of this wall and the next neighbour; right end faces
			// use the lower of this wall and the previous neighbour.
			double height = nextWallFace == null ? Height : Math.Min(Height , nextWallFace.Wall.Height);
			LeftBackFace.Surface.MainRegion.FullArea = new Area(0 , 0 , LeftBackFace.Length , height);
			LeftFrontFace.Surface.MainRegion.FullArea = new Area(0 , 0 , LeftFrontFace.Length , height);

			height = prevWallFace == null ? Height : Math.Min(Height , prevWallFace.Wall.Height);
			RightBackFace.Surface.MainRegion.FullArea = new Area(0 , 0 , RightBackFace.Length , height);
			RightFrontFace.Surface.MainRegion.FullArea = new Area(0 , 0 , RightFrontFace.Length , height);

			// Planes are added in sequence: ground, previous-side boundary, that neighbour's bevel
			// if it is lower, top at Height, the next neighbour's bevel if it is lower, then the
			// next-side boundary.
			var planes = new LightPlaneCollection() { { Point3D.Zero , Vector3D.OrtZ } };

			if (prevWallFace != null) {
				planes.Add(prevWallFace.LightPlane);

				if (prevWallFace.Wall.Height < Height)
					planes.Add(FrontFace.Room == null ? prevWallFace.Wall.RoofBevel.BackBevelPlane : prevWallFace.Wall.RoofBevel.FrontBevelPlane);
			}
			else {
				// Without a previous neighbour, the wall's own right end face bounds the area; the
				// back end face is used when the front one has no plane.
				LightPlane lp = RightFrontFace.LightPlane ?? RightBackFace.LightPlane;
				planes.Add(lp);
			}

			planes.Add(new Point3D(0 , 0 , Height) , Vector3D.OrtZ);

			if (nextWallFace != null)
			{
				if (nextWallFace.Wall.Height < Height)
					planes.Add(FrontFace.Room == null ? nextWallFace.Wall.RoofBevel.BackBevelPlane : nextWallFace.Wall.RoofBevel.FrontBevelPlane); 
				
				planes.Add(nextWallFace.LightPlane);
			}
			else {
				LightPlane lp = LeftFrontFace.LightPlane ?? LeftBackFace.LightPlane;
				planes.Add(lp);
			}

			var plane = FrontFace.Surface as PlaneSurface;

			if (plane != null)
			{
				// A degenerate front edge, with both ends equal, gets a plain rectangle instead of
				// a plane-clipped area.
				if (FrontFace.Line.P1 == FrontFace.Line.P2)
					plane.MainRegion.FullArea = new Area(0 , 0 , FrontFace.Length , Height);
				else
					plane.CalculateArea(planes);
			}
			
			// The back face repeats the process using the neighbours' opposite faces. The back
			// room decides which bevel plane of the lower neighbour is used.
			planes.Clear();
			planes.Add(Point3D.Zero , Vector3D.OrtZ);
			if (prevWallFace != null)
			{
				planes.Add(prevWallFace.Opposite.LightPlane);

				if (prevWallFace.Wall.Height < Height)
					planes.Add(BackFace.Room == null ? prevWallFace.Wall.RoofBevel.BackBevelPlane : prevWallFace.Wall.RoofBevel.FrontBevelPlane);
			}
			else {
				LightPlane lp = RightBackFace.LightPlane ?? RightFrontFace.LightPlane;
				planes.Add(lp);
			}

			planes.Add(new Point3D(0 , 0 , Height) , Vector3D.OrtZ);
			if (nextWallFace != null) {
				if (nextWallFace.Wall.Height < Height)
					planes.Add(BackFace.Room == null ? nextWallFace.Wall.RoofBevel.BackBevelPlane : nextWallFace.Wall.RoofBevel.FrontBevelPlane);

				planes.Add(nextWallFace.Opposite.LightPlane);
			}
			else {
				LightPlane lp = LeftBackFace.LightPlane ?? LeftFrontFace.LightPlane;
				planes.Add(lp);
			}

			plane = BackFace.Surface as PlaneSurface;
			if (plane != null) {
				if (BackFace.Line.P1 == BackFace.Line.P2)
					plane.MainRegion.FullArea = new Area(0 , 0 , BackFace.Length , Height);
				else
					plane.CalculateArea(planes);
			}
		}

		#endregion
		
		public override void UpdateSideSurfaces(bool reshape) {
			// Height comes from the roof bevel's mounting height when there is an inner bevel,
			// otherwise from the level. It is set before the face areas and bevels, which read it.
			Height = RoofBevel.IsInnerAvailable ? RoofBevel.MountingHeight : Level.Height;

			foreach (ConstructionFace face in Faces)
				((WallFace)face).CalculateFaceArea(true);

			UpdateBevels();
		}
		
		public override void UpdateCapSurfaces(bool reshape) {

			// The top face is emptied when an inner roof bevel covers the wall. Otherwise it is
			// cut by the top planes of angled, bevelled neighbours at either end.
			base.UpdateCapSurfaces(false);

			if (TopFace != null)
			{
				if (RoofBevel.IsInnerAvailable)
				{
					TopFace.Surface.MainRegion.FullArea = new Area();
					return;
				}

				WallFace prevFace = GetPrevWallFaceWithBevel();
				if (prevFace != null)
					Cut(prevFace.Wall.RoofBevel.TopPlane, prevFace.Wall.RoofBevel.TopPlane.Reversed, Directions.Counterclockwise);

				WallFace nextFace = GetNextWallFaceWithBevel();
				if (nextFace != null)
					Cut(nextFace.Wall.RoofBevel.TopPlane, nextFace.Wall.RoofBevel.TopPlane.Reversed, Directions.Counterclockwise);
			}
		}

		public override void Update() {
			// Order: knots, arc shapes, then connections and corners (which read the arc shapes),
			// then caps, then sides (which also set Height), and finally the roof bevel.
			base.Update();

			if (StartKnot != null)
				StartKnot.Update();
			
			if (EndKnot != null)
				EndKnot.Update();

			if (!double.IsNaN(m_radius))
			{
				if (BackFace.Shape is Arc2D)
					UpdateArcFacesShapes();
			}

			UpdateConnections();
			UpdateCapSurfaces(true);
			UpdateSideSurfaces(true);
			if (RoofBevel.IsInnerAvailable)
				RoofBevel.Update();
		}

		#region Arc

		/// <summary>
		/// Rebuilds both arc shapes around the current centre, using unit rays through the two
		/// knots; straight walls are left unchanged.
		/// </summary>
		public void UpdateArcFacesShapes()
		{
			if (!(BackFace.Shape is Arc2D))
				return;

			Point2D center = GetArcCenterPoint();
			Vector2D v1 = new Vector2D(center , StartPoint);
			v1.Normalize();
			Vector2D v2 = new Vector2D(center , EndPoint);
			v2.Normalize();

			BackFace.Shape = CreateBackFaceArc(center, v1, v2);
			FrontFace.Shape = CreateFrontFaceArcShape(center , v1 , v2);
		}

		/// <summary>
		/// The back arc radius is |Radius - OuterThickness|. SetAngles spans from the end ray to
		/// the start ray. A positive radius then runs the same arc in the opposite direction (start
		/// moved to the far end, extent negated); a negative radius takes the complementary arc, so
		/// an extent of 90 becomes 270.
		/// </summary>
		Arc2D CreateBackFaceArc(Point2D center , Vector2D v1 , Vector2D v2)
		{
			int sign = Radius < 0 ? -1 : 1;
			double radius = Math.Abs(Radius - OuterThickness);

			// build coordinates of arc (building from center)
			var arc = new Arc2D(center.X - radius ,
				center.Y - radius ,
				radius * 2 ,
				radius * 2 ,
				0 , 0 ,
				Arc2DType.Open);

			arc.SetAngles(center + v2 * radius , center + v1 * radius);

			// decide clockwise orientation
			if (sign > 0) {
				arc.SetAngleStart(arc.Start + arc.Extent);
				arc.SetAngleExtent(-arc.Extent);
			} else {
				arc.SetAngleStart(arc.Start + arc.Extent);
				arc.SetAngleExtent(360 - arc.Extent);
			}

			return arc;
		}

		/// <summary>
		/// The front arc radius is |Radius + InnerThickness|. For a negative radius the extent is
		/// shifted by 360 to the complementary side, so 90 becomes -270.
		/// </summary>
		Arc2D CreateFrontFaceArcShape(Point2D center , Vector2D v1, Vector2D v2) {
			int sign = Radius < 0 ? -1 : 1;

			double radius = Math.Abs(Radius + InnerThickness);

			// build coordinates of arc (building from center)
			var arc = new Arc2D(center.X - radius ,
				center.Y - radius ,
				radius * 2 ,
				radius * 2 ,
				0 , 0 ,
				Arc2DType.Open);

			arc.SetAngles(center + v2 * radius , center + v1 * radius);

			if (sign < 0)
				arc.SetAngleExtent(arc.Extent - 360);

			return arc;
		}

		/// <summary>
		/// The new radius is the distance to the start knot, keeping the old sign. Both arcs are
		/// changed in place with SetArc, so the face shape objects stay the same. With reverse set
		/// and a back arc sweeping more than 250 degrees, the sign flips and the back arc switches
		/// to its complement; the front arc is built afterwards and so uses the new sign.
		/// </summary>
		public void SetArcCenter( Point2D newCenter , bool reverse ) {
			var backArc = (Arc2D)BackFace.Shape;
			double radius = newCenter.Distance(StartPoint);

			int koef = (m_radius < 0) ? -1 : 1;
			m_radius = koef * radius;

			var v1 = new Vector2D(newCenter , StartPoint);
			v1.Normalize();
			var v2 = new Vector2D(newCenter , EndPoint);
			v2.Normalize();

			Arc2D arc = CreateBackFaceArc(newCenter, v1, v2);
			
			backArc.SetArc(arc.X , arc.Y , arc.Width , arc.Height , arc.Start , arc.Extent , arc.GetClosure());

			if (reverse && Math.Abs(arc.Extent) > 250)
			{
				m_radius *= -1;
				koef *= -1;

				if (koef > 0)
				{
					backArc.SetAngleStart(backArc.Start + backArc.Extent);
					backArc.SetAngleExtent(backArc.Extent - 360);
				}
				else
					backArc.SetAngleExtent(360 - Math.Abs(backArc.Extent));
			}

			var frontArc = (Arc2D)FrontFace.Shape;

			arc = CreateFrontFaceArcShape(newCenter , v1, v2);

			frontArc.SetArc(arc.X , arc.Y , arc.Width , arc.Height , arc.Start , arc.Extent , arc.GetClosure());
		}
		/// <summary>
		/// Chooses one of up to two line/arc intersections. A missing point gets MaxValue as its
		/// distance, so the other one wins. Equal points return at once.
		/// </summary>
		Point2D CalculateCornerPoint(StreightLine2D line, Arc2D arc, Point2D nearestPoint, double angle)
		{
			Point2D p11, p12;

			ShapeTools.CalculateIntersectionPointsArcWithLine(line, arc, out p11, out p12);

			if (p11.IsNaN() && p12.IsNaN())
				return Point2D.NaN;

			double d1 = (p11.IsNaN()) ? double.MaxValue : nearestPoint.Distance(p11);
			double d2 = (p12.IsNaN()) ? double.MaxValue : nearestPoint.Distance(p12);
			
			if (p11.Equals(p12))
				return p11;

			// When both distances are within 1 unit of each other, a positive dot product of the
			// vectors from both line ends to p11 means p11 lies outside the segment, and the
			// result depends on that together with whether the joint angle exceeds 180. Otherwise
			// the nearer point wins.
			if (Math.Abs(d1 - d2) < 1)
			{
				Vector2D v10 = new Vector2D(line.P1, p11);
				Vector2D v20 = new Vector2D(line.P2, p11);

				if (v10 * v20 > 0)
					return !(angle > 180) ? p12 : p11;

				return !(angle > 180) ? p11 : p12;
			}

			return !(d1 > d2) ? p11 : p12;
		}

		/// <summary>
		/// Identical circles have no discrete intersection, so nearestPoint is projected radially
		/// onto the circle. Otherwise, in a near tie the intersection on the positive side of
		/// direction from arc1's centre is taken, and failing a tie the nearer one.
		/// </summary>
		Point2D CalculateCornerPoint(Arc2D arc1, Arc2D arc2, Point2D nearestPoint, Vector2D direction)
		{
			Point2D p1, p2;

			if (arc1.Center.Equals(arc2.Center, 1e-6) && Math.Abs(arc1.Radius - arc2.Radius) < 1e-6)
			{
				Vector2D v = new Vector2D(arc1.Center, nearestPoint);
				v.Normalize();

				return arc1.Center + v * arc1.Radius;
			}

			ShapeTools.CalculateIntersectionPointsArc2D(arc1, arc2, out p1, out p2);

			if (p1.IsNaN() && p2.IsNaN())
				return Point2D.NaN;

			double d1 = (p1.IsNaN()) ? double.MaxValue : nearestPoint.Distance(p1);
			double d2 = (p2.IsNaN()) ? double.MaxValue : nearestPoint.Distance(p2);

			if (p1.Equals(p2))
				return p1;

			if (Math.Abs(d1 - d2) < 1)
			{
				double vd1 = new Vector2D(arc1.Center, p1) * direction;
				return vd1 > 0 ? p1 : p2;
			}

			return !(d1 > d2) ? p1 : p2;
		}
		#endregion

		/// <summary>
		/// Each corner starts at its unmitred base point. It is replaced by the crossing with the
		/// neighbour's inner or outer line, chosen by which face of the neighbour is connected;
		/// when the lines do not cross, the base point is kept.
		/// </summary>
		public void UpdateCornerPoints() {
			if (StartKnot == null || EndKnot == null)
				return;

			Point2D p = BaseInnerStartPoint;

			WallFace face = LeftFrontFace.ConnectedTo;
			if (face != null) {
				if (face.Type == ConstructionFaceType.LeftBackSide) {
					if (!InnerLine.AbsoluteCross(face.Wall.OuterLine , out p))
						p = BaseInnerStartPoint;
				}
				else if (face.Type == ConstructionFaceType.RightFrontSide)
				{
					p = CalculateFrontFacesCrossPoint(face, StartPoint);
					
					if(p.IsNaN())
						p = BaseInnerStartPoint;
				}
			}
			InnerStartPoint = p;

			p = BaseOuterStartPoint;
			face = LeftBackFace.ConnectedTo;
			if (face != null) {
				if (face.Type == ConstructionFaceType.RightBackSide) {
					if (!OuterLine.AbsoluteCross(face.Wall.OuterLine , out p))
						p = BaseOuterStartPoint;
				}
				else if (face.Type == ConstructionFaceType.LeftFrontSide)
					if (!OuterLine.AbsoluteCross(face.Wall.InnerLine , out p))
						p = BaseOuterStartPoint;
			}
			OuterStartPoint = p;

			p = BaseInnerEndPoint;
			face = RightFrontFace.ConnectedTo;
			if (face != null) {
				if (face.Type == ConstructionFaceType.LeftFrontSide)
				{
					p = CalculateFrontFacesCrossPoint(face, EndPoint);

					if (p.IsNaN())
						p = BaseInnerEndPoint;
				}
				else if (face.Type == ConstructionFaceType.RightBackSide)
					if (!InnerLine.AbsoluteCross(face.Wall.OuterLine , out p))
						p = BaseInnerEndPoint;
			}
			InnerEndPoint = p;

			p = BaseOuterEndPoint;
			face = RightBackFace.ConnectedTo;
			if (face != null) {
				if (face.Type == ConstructionFaceType.RightFrontSide) {
					if (!OuterLine.AbsoluteCross(face.Wall.InnerLine , out p))
						p = BaseOuterEndPoint;
				}
				else if (face.Type == ConstructionFaceType.LeftBackSide)
					if (!OuterLine.AbsoluteCross(face.Wall.OuterLine , out p))
						p = BaseOuterEndPoint;
			}
			OuterEndPoint = p;

			// Outline order: inner start, start knot, outer start, back edge (the back arc for
			// curved walls), end knot, inner end, front arc if curved. ClosePath then returns to
			// inner start, which draws the straight front edge.
			var shape = new GeneralPath();
			shape.MoveTo(InnerStartPoint);
			shape.LineTo(StartPoint);
			shape.LineTo(OuterStartPoint);
			if (!double.IsNaN(m_radius) && !(BackFace.Shape is Line2D))
                shape.Append(BackFace.Shape, true);
            else
                shape.LineTo(OuterEndPoint);
			shape.LineTo(EndPoint);
			shape.LineTo(InnerEndPoint);
			if (!double.IsNaN(m_radius) && !(FrontFace.Shape is Line2D))
                shape.Append(FrontFace.Shape, true);
            shape.ClosePath();
            BasePlaneArea = new Area(shape);
		}

		/// <summary>
		/// The joint angle is converted to degrees in the range 0 to 360. It is measured from the
		/// neighbour's direction at the end knot and from this wall's direction at the start. The
		/// method then dispatches on whether each front face is a line or an arc; a zero-length
		/// wall or a degenerate neighbour face gives NaN, so callers fall back to the base point.
		/// </summary>
		Point2D CalculateFrontFacesCrossPoint(WallFace face, Point2D nearestPoint)
		{
			var frontLine = FrontFace.Shape as Line2D;
			Point2D intersectPoint;

			double angle = (nearestPoint.Equals(EndPoint, 0.01)) ? -face.Wall.Direction.GetAngle(Direction) : -Direction.GetAngle(face.Wall.Direction);

			angle = angle * 180 / Math.PI;

			if (angle < 0)
				angle += 360;

			if(frontLine != null)
			{
				if (StartPoint.Equals(EndPoint))
					return Point2D.NaN;

				var arc = face.Wall.FrontFace.Shape as Arc2D;
				if (arc != null)
					return CalculateCornerPoint(InnerLine, arc, nearestPoint, angle);

				return InnerLine.AbsoluteCross(face.Wall.InnerLine, out intersectPoint) ? intersectPoint : Point2D.NaN;
			}
			
			var arc2 = FrontFace.Shape as Arc2D;
			if(arc2 != null)
			{
				if (face.Wall.FrontFace.Shape is Line2D)
				{
					if (!face.StartPoint.Equals(face.EndPoint))
						return CalculateCornerPoint(face.Wall.InnerLine, arc2, nearestPoint, angle);

					return Point2D.NaN;
				}

				var arc1 = face.Wall.FrontFace.Shape as Arc2D;

				if (arc1 != null)
					return CalculateCornerPoint(arc2, arc1, nearestPoint, -FrontFace.Normal);
			}

			return InnerLine.AbsoluteCross(face.Wall.InnerLine, out intersectPoint) ? intersectPoint : Point2D.NaN;
		}

		/// <summary>
		/// ConnectedTo must be set on all four end faces before UpdateCornerPoints reads them. The
		/// roof bevel's connector is refreshed last.
		/// </summary>
		public void UpdateConnections() {
			if (StartKnot == null || EndKnot == null)
				return;
			LeftFrontFace.ConnectedTo = GetLeftFrontConnectionFace();
			LeftBackFace.ConnectedTo = GetLeftBackConnectionFace();
			RightFrontFace.ConnectedTo = GetRightFrontConnectionFace();
			RightBackFace.ConnectedTo = GetRightBackConnectionFace();
			UpdateCornerPoints();
			RoofBevel.Connector = Connector;
		}

		/// <summary>
		/// Among the other walls at the start knot, picks the one reached by the smallest angle
		/// from this centre line. A neighbour ending here offers its right front face, one starting
		/// here offers its left back face. Angles of 360 or more are never chosen, and a wall alone
		/// at the knot gets null.
		/// </summary>
		public WallFace GetLeftFrontConnectionFace() {
			if (StartKnot.Walls.Count == 1)
				return null;

			double min = 360;
			WallFace face = null;

			foreach (Wall wall in StartKnot.Walls) {
				if (wall != this) {
					double s = 0;
					WallFace newFace = null;
					if (StartKnot == wall.EndKnot) {
						s = Line.GetAngle(wall.Line);
						newFace = wall.RightFrontFace as WallFace;
					} else if (StartKnot == wall.StartKnot) {
						s = Line.GetAngle(wall.InverseLine);
						newFace = wall.LeftBackFace as WallFace;
					}
					if (s < min) {
						min = s;
						face = newFace;
					}
				}
			}
			return face;
		}

		/// <summary>
		/// Same search for the back side, with angles measured from the reversed line.
		/// </summary>
		public WallFace GetLeftBackConnectionFace() {
			if (StartKnot.Walls.Count == 1)
				return null;

			double min = 360;
			WallFace face = null;

			foreach (Wall wall in StartKnot.Walls) {
				if (wall != this) {
					double s = 0;
					WallFace newFace = null;
					if (StartKnot == wall.EndKnot) {
						s = InverseLine.GetAngle(wall.InverseLine);
						newFace = wall.RightBackFace as WallFace;
					} else if (StartKnot == wall.StartKnot) {
						s = InverseLine.GetAngle(wall.Line);
						newFace = wall.LeftFrontFace as WallFace;
					}
					if (s < min) {
						min = s;
						face = newFace;
					}
				}
			}
			return face;
		}

		/// <summary>
		/// Same search at the end knot. The right front and right back searches use identical angle
		/// formulas, so they pick the same neighbour and differ only in which of its faces they
		/// return.
		/// </summary>
		public WallFace GetRightFrontConnectionFace() {
			if (EndKnot.Walls.Count == 1)
				return null;

			double min = 360;
			WallFace face = null;

			foreach (Wall wall in EndKnot.Walls) {
				if (wall != this) {
					double s = 0;
					WallFace newFace = null;
					if (EndKnot == wall.EndKnot) {
						s = Line.GetAngle(wall.InverseLine);
						newFace = wall.RightBackFace as WallFace;
					} else if (EndKnot == wall.StartKnot) {
						s = Line.GetAngle(wall.Line);
						newFace = wall.LeftFrontFace as WallFace;
					}
					if (s < min) {
						min = s;
						face = newFace;
					}
				}
			}
			return face;
		}

		public WallFace GetRightBackConnectionFace() {
			if (EndKnot.Walls.Count == 1)
				return null;

			double min = 360;
			WallFace face = null;

			foreach (Wall wall in EndKnot.Walls) {
				if (wall != this) {
					double s = 0;
					WallFace newFace = null;
					if (EndKnot == wall.EndKnot) {
						s = Line.GetAngle(wall.InverseLine);
						newFace = wall.RightFrontFace as WallFace;
					} else if (EndKnot == wall.StartKnot) {
						s = Line.GetAngle(wall.Line);
						newFace = wall.LeftBackFace as WallFace;
					}
					if (s < min) {
						min = s;
						face = newFace;
					}
				}
			}
			return face;
		}

		/// <summary>
		/// Shared instance built by the default constructor, so it owns its own knots and has
		/// thickness 150.
		/// </summary>
		public static readonly Wall Empty = new Wall();

		/// <summary>
		/// Maps the front face index to the back and the back to the front; any other face gives
		/// -1.
		/// </summary>
		public int GetOppositeFace( int faceIndex ) {
			if (faceIndex == FrontFace.Index)
				return BackFace.Index;
			else if (faceIndex == BackFace.Index)
				return FrontFace.Index;
			else
				return -1;
		}

		public void GetApertureFaces(out ConstructionFace frontFace , out ConstructionFace backFace)
		{
			frontFace = FrontFace;
			backFace = BackFace;
		}

		/// <summary>
		/// A room lying on both sides is listed once.
		/// </summary>
		public ICollection Rooms {
			get {
				var ret = new ArrayList();
				if (FrontFace.Room != null)
					ret.Add(FrontFace.Room);
				if (BackFace.Room != null && BackFace.Room != FrontFace.Room)
					ret.Add(BackFace.Room);
				return ret;
			}
		}

		public RoofBevel RoofBevel
		{
			get { return m_roofBevel; }
		}

		/// <summary>
		/// Removes every face from its room's lists before clearing the face's room reference.
		/// </summary>
		protected override void OnRemove()
		{
			base.OnRemove();

			foreach (WallFace wf in Faces)
			{
				if (wf.Room != null)
				{
					wf.Room.WallFaces.Remove(wf);
					wf.Room.Faces.Remove(wf);
				}

				wf.ResetRoom();
			}
		}

		public override bool Visible
		{
			get { return base.Visible; }
			set
			{
				// Showing or hiding the wall changes which end faces are drawn at both joints.
				base.Visible = value;

				UpdateLeftRightFacesVisibility(this);
			}
		}

        /// <summary>
        /// Apertures of dormers whose regions depend on this wall follow its visibility as well.
        /// </summary>
        protected override List<Aperture> GetSameVisibleApertures()
        {
            var result = new List<Aperture>();
            result.AddRange(Apertures);
            result.AddRange(GetDependentRoofDormerApertures());

            return result;
        }

        /// <summary>
        /// Collects apertures of dormers on this wall's roof bevel whose front or back main region
        /// is a dependent region with its master on this wall. An aperture that matches on both
        /// sides is added once per side.
        /// </summary>
        public List<Aperture> GetDependentRoofDormerApertures()
		{
			var result = new List<Aperture>();
			if (RoofBevel.IsAvailable)
			{
				foreach (RoofDormer dormer in RoofBevel.RoofDormers)
				{
					foreach (Aperture apt in dormer.Apertures)
					{
                        var frontRegion = apt.FrontAperturableFace?.Surface?.MainRegion;
						if (frontRegion != null && !frontRegion.IsMaster)
						{
							if (frontRegion.MasterRegion?.Surface?.Construction == this)
								result.Add(apt);
						}

                        var backRegion = apt.BackAperturableFace?.Surface?.MainRegion;
						if (backRegion != null && !backRegion.IsMaster)
						{
							if (backRegion.MasterRegion?.Surface?.Construction == this)
								result.Add(apt);
						}
					}
				}
			}
			return result;
		}

		void UpdateLeftRightFacesVisibility(Wall wall)
		{
			if (wall == null)
				return;

			UpdateLeftFacesVisibility(wall);
			UpdateRightFacesVisibility(wall);
		}

		public void UpdateLeftRightFacesVisibility()
		{
			UpdateLeftRightFacesVisibility(this);
		}

        void UpdateLeftFacesVisibility(Wall wall)
        {
            // At a shared knot, the neighbour is the first listed wall other than this one. If
            // that neighbour is hidden nothing changes. If both are visible, the touching end
            // faces of both are hidden; if this wall is hidden, the neighbour's end faces are
            // shown. A wall alone at the knot shows its start faces when visible.
            if (wall.StartKnot.Walls.Count > 1)
            {
                Wall otherWall = (wall.StartKnot.Walls[0] == this) ? wall.StartKnot.Walls[1] : wall.StartKnot.Walls[0];
                if (!otherWall.Visible)
                    return;

                if (wall.Visible)
                {
                    SetLeftFacesVisibility(wall, false);
                    SetRightFacesVisibility(otherWall, false);
                }
                else
                    SetRightFacesVisibility(otherWall, true);
            }
            else if (wall.Visible)
                SetLeftFacesVisibility(wall, true);
        }

        void UpdateRightFacesVisibility(Wall wall)
        {
            // Mirror of the start-knot logic, applied to the end knot.
            if (wall.EndKnot.Walls.Count > 1)
            {
                Wall otherWall = (wall.EndKnot.Walls[0] == this) ? wall.EndKnot.Walls[1] : wall.EndKnot.Walls[0];
                if (!otherWall.Visible)
                    return;

                if (wall.Visible)
                {
                    SetRightFacesVisibility(wall, false);
                    SetLeftFacesVisibility(otherWall, false);
                }
                else
                    SetLeftFacesVisibility(otherWall, true);
            }
            else if (wall.Visible)
                SetRightFacesVisibility(wall, true);
        }

        void SetLeftFacesVisibility(Wall wall, bool visible)
		{
			wall.LeftBackFace.Visible = visible;
			wall.LeftFrontFace.Visible = visible;
		}

		void SetRightFacesVisibility(Wall wall, bool visible)
		{
			wall.RightBackFace.Visible = visible;
			wall.RightFrontFace.Visible = visible;
		}

		public bool IsValid => StartKnot != null && EndKnot != null;

        //IAperturable methods

        public double GetApertureThickness(Aperture aperture)
		{
			// Straight walls use the full thickness. For arcs, the depth shrinks by how far the
			// opening's chord cuts into the circle. With positive radius 1000, thickness 200,
			// width 600 and no frame: sqrt(1200² - 300²) ≈ 1161.9, minus 1000 ≈ 161.9. With
			// negative radius 1000: 1000 - sqrt(1000² - 300²) ≈ 46.1, so 200 - 46.1 ≈ 153.9.
			// Negative results become 0.
			if (double.IsNaN(Radius))
				return Thickness;

			double frameThickness = aperture != null ? aperture.FrameThickness : 0;

			double rad = Radius;
			double apertureWidth = aperture?.Width ?? 0;
			if(rad < 0)
			{
				rad *= -1;
				double diff = rad * rad - apertureWidth * apertureWidth / 4;
				if(diff < 0)
					return 0;

				double heightIn = Thickness - (rad - Math.Sqrt(diff)) - frameThickness;

				return (heightIn < 0) ? 0 : heightIn;
			}

			double outerRad = rad + Thickness;
			double heightOut = outerRad * outerRad - apertureWidth * apertureWidth / 4;
			if (heightOut < 0)
				return 0;

			double heightOutSqrt = Math.Sqrt(heightOut) - rad - frameThickness;
			return (heightOutSqrt < 0) ? 0 : heightOutSqrt;
		}

		/// <summary>
		/// Vertical apertures are reported as allowed for every opening type.
		/// </summary>
		public bool EnabledVerticalAperture {
			get { return true; }
		}

		public bool IsEnabledVerticalAperture(OpeningType openingType)
		{
			return true;
		}

        public override Area GetShapeOnGround()
		{
			return Shape;
		}

		public Document.Document Document
		{
			// Null when the wall's parent is not a Level.
			get { return Level?.Document; }
		}

		public double Radius
		{
			get { return m_radius; }
			set
			{
				// NaN or a magnitude under 1 makes the wall straight. Otherwise the magnitude is
				// raised to at least half the current chord, keeping the sign; for example, a
				// chord of 1200 with value -400 stores -600. Points should therefore be set before
				// the radius.
				if (double.IsNaN(value) || Math.Abs(value) < 1)
				{
					m_radius = double.NaN;
					return;
				}

				double maxValue = StartPoint.Distance(EndPoint) / 2;
				if (Math.Abs(value) < maxValue)
					value = (value < 0) ? -maxValue : maxValue;

				m_radius = value;
			}
		}

		public bool HasNeighborRoundWalls()
		{
			// A knot's wall list includes this wall, so a curved wall also reports true for
			// itself.
			if (StartKnot != null && StartKnot.Walls.Any(wall => !double.IsNaN(wall.Radius)))
				return true;

			if (EndKnot != null && EndKnot.Walls.Any(wall => !double.IsNaN(wall.Radius)))
				return true;

			return false;
		}

		public bool DirectResizing
		{
			// Neither serialized nor copied by the clone constructor, so restored and cloned walls
			// get the initializer's true.
			get { return m_directResizing; }
			set { m_directResizing = value; }
		}

		#region Serialization
		
		Wall(SerializationInfo info , StreamingContext context)
			: base(info , context) {

			// Knots are assigned to the fields directly, bypassing the setters' connection
			// updates. m_radius falls back to NaN when the entry is absent, so such data loads as
			// a straight wall.
			m_endKnot = (WallKnot)info.GetValue("m_endKnot" , typeof(WallKnot));
			m_innerThickness = (double)info.GetDouble("m_innerThickness");
			m_outerThickness = (double)info.GetDouble("m_outerThickness");
			m_roofBevel = (RoofBevel)info.GetValue("m_roofBevel" , typeof(RoofBevel));
			m_startKnot = (WallKnot)info.GetValue("m_startKnot" , typeof(WallKnot));
			m_wallType = (WallTypes)info.GetValue("m_wallType" , typeof(WallTypes));
			
			SerializationInfoEx siex = new SerializationInfoEx( info );
			m_radius = siex.GetValue( "m_radius" , double.NaN );
		}
		
		public override void GetObjectData(SerializationInfo info , StreamingContext context) {
			// Writes the same keys that the serialization constructor reads.
			base.GetObjectData(info , context);

			info.AddValue("m_endKnot" , m_endKnot);
			info.AddValue("m_innerThickness" , m_innerThickness);
			info.AddValue("m_outerThickness" , m_outerThickness);
			info.AddValue("m_roofBevel" , m_roofBevel);
			info.AddValue("m_startKnot" , m_startKnot);
			info.AddValue("m_wallType" , m_wallType);
			info.AddValue("m_radius", m_radius);
		}
		
		#endregion

		#region Clone methods

		protected override Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
		{
			return new Wall(this, mapDict);
		}
		
		Wall(Wall s, IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
			: base(s,mapDict) {
			// Knots and the roof bevel go through DeepClone with the shared mapDict. Fields are
			// assigned directly, so no connection or visibility updates run.
			m_endKnot = (WallKnot)s.m_endKnot?.DeepClone(mapDict);
			m_innerThickness = s.m_innerThickness;
			m_outerThickness = s.m_outerThickness;
			m_roofBevel = (RoofBevel)s.m_roofBevel?.DeepClone(mapDict);
			m_startKnot = (WallKnot)s.m_startKnot?.DeepClone(mapDict);
			m_wallType = s.m_wallType;
			m_radius = s.m_radius;
		}

		#endregion

		#endregion

		#endregion
	}
}
