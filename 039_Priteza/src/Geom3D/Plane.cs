/*
 * Models a plane as a base point plus two normalized basis vectors that are checked for
 * orthogonality. The normal is derived as OrtX × OrtY and negated when Reversed is set. Project
 * turns a 3D point into 2D plane coordinates by dotting its offset with the basis, and
 * TransformTo3D maps those coordinates back, so the plane serves as a local 2D frame. Areas of
 * other surfaces are projected into this frame point by point, and curved surfaces strip by strip.
 * Transform, Shift and Reverse change the plane in place.
 */
using System;
using Priteza.Geom2D;

namespace Priteza.Geom3D {
	[Serializable]
	public class Plane: IProjector {
		/// <summary>
		/// Passes true, so the default plane has Reversed set and its Normal is the negated cross
		/// product of the basis.
		/// </summary>
		public Plane()
			: this( true ) {
		}

		/// <summary>
		/// Создать плоскость, перпендикулярную Z и проходящую через Z = 0
		/// </summary>
		public Plane( Boolean reversed )
			: this( Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, reversed ) {
		}

		/// <summary>
		/// Построить плоскость по точке и нормали
		/// </summary>
		public Plane( Point3D point, Vector3D normal ) {
			// The normal itself is not stored. BuildOrts derives the basis from it, Normal is
			// later rebuilt from that basis, and Reversed stays false.
			BasePoint = point;
			if( !normal.Normalize() )
				throw new ArgumentException( "normal can't be zero" );
			normal.BuildOrts( out m_ortX, out m_ortY );
		}

		public Plane( Point3DF point, Vector3D normal ) {
			BasePoint = new Point3D( point );
			if( !normal.Normalize() )
				throw new ArgumentException( "normal can't be zero" );
			normal.BuildOrts( out m_ortX, out m_ortY );
		}

		/// <summary>
		/// Collinear points give a zero cross product and so raise the point-and-normal
		/// constructor's ArgumentException.
		/// </summary>
		public Plane( Point3D p1, Point3D p2, Point3D p3 )
			: this( p1, ( p2 - p1 ).VectorProduct( p3 - p1 ) ) {
		}

		public Plane( Point3DF p1, Point3DF p2, Point3DF p3 )
			: this( p1, ( p2 - p1 ).VectorProduct( p3 - p1 ) ) {
		}

		/// <summary>
		/// Построить плоскость
		/// </summary>
		/// <param name="basePoint">Точка в начале координат плоскости</param>
		/// <param name="ortX">Базисный вектор оси X</param>
		/// <param name="ortY">Базисный вектор оси Y</param>
		public Plane( Point3D basePoint, Vector3D ortX, Vector3D ortY, Boolean reverse ) {
			BasePoint = basePoint;
			if( !ortX.Normalize() )
				throw new ArgumentException( "ortX must be not zero" );
			if( !ortY.Normalize() )
				throw new ArgumentException( "ortY must be not zero" );

			// This is tested after normalizing, so the value is the cosine of the angle between
			// the vectors. 0.001 passes only angles within about 0.057° of a right angle.
			if( Math.Abs( ortX * ortY ) >= EPS_ORTHOGONAL_PLANES ) {
				throw new ArgumentException( "ortX and OrtY must be ortogonal" );
			}
			OrtX = ortX;
			OrtY = ortY;
			m_reversed = reverse;
		}

		/// <summary>
		/// Построить плоскость
		/// </summary>
		/// <param name="basePoint">Точка в начале координат плоскости</param>
		/// <param name="ortX">Базисный вектор оси X</param>
		/// <param name="ortY">Базисный вектор оси Y</param>
		public Plane( Point3D basePoint, Vector3D ortX, Vector3D ortY)
			: this(basePoint, ortX, ortY, false) {
		}

		public const Double EPS_ORTHOGONAL_PLANES = 0.001;

		private Point3D m_basePoint;
		/// <summary>
		/// Получает или задает точку, соответствующую началу координат плоскости
		/// </summary>
		public Point3D BasePoint {
			get {
				return m_basePoint;
			}
			set {
				m_basePoint = value;
			}
		}
        
		/// <summary>
		/// Получает нормаль, построенную на базисных векторах OrtX и OrtY
		/// </summary>
		public Vector3D Normal {
			get {
				return Reversed ? -OrtX.VectorProduct( OrtY ) : OrtX.VectorProduct( OrtY );
			}
		}

		private Vector3D m_ortX;
		/// <summary>
		/// Возвращает или задает первый базисный вектор
		/// </summary>
		public Vector3D OrtX {
			get {
				return m_ortX;
			}
			set {
				m_ortX = value;
			}
		}

		private Vector3D m_ortY;
		/// <summary>
		/// Возвращает или задает второй базисный вектор
		/// </summary>
		public Vector3D OrtY {
			get {
				return m_ortY;
			}
			set {
				m_ortY = value;
			}
		}

		/// <summary>
		/// Example: BasePoint (1,0,0), OrtX (1,0,0), OrtY (0,1,0) and p (3,4,5) give (2,4); the
		/// offset along the normal is dropped.
		/// </summary>
		public Priteza.Geom2D.Point2D Project( Point3D p ) {
			Vector3D v = p - BasePoint;
			return new Priteza.Geom2D.Point2D( v * OrtX, v * OrtY );
		}

		public Priteza.Geom2D.Vector2D Project( Vector3D p ) {
			// A direction vector is not offset by BasePoint, so this is the inverse of the
			// pure rotation that TransformTo3D(Vector2D) performs.
			Vector3D v = p;
			return new Priteza.Geom2D.Vector2D( v * OrtX, v * OrtY );
		}

		public Priteza.Geom2D.Point2D Project( Point3DF p ) {
			Vector3D v = new Point3D( p.X, p.Y, p.Z ) - BasePoint;
			return new Priteza.Geom2D.Point2D( v * OrtX, v * OrtY );
		}

		public Priteza.Geom2D.StreightLine2D Project( StreightLine3D line ) {
			return new Priteza.Geom2D.StreightLine2D( Project( line.P1 ), Project( line.P2 ) );
		}

		public Plane Clone() {
			return ( Plane )this.MemberwiseClone();
		}

		private bool m_reversed;
		public bool Reversed {
			get { return m_reversed; }
			set { m_reversed = value; }
		}

		/// <summary>
		/// Inverse of Project for points on the plane: with the example basis above, (2,4) comes
		/// back as (3,4,0).
		/// </summary>
		public Point3D TransformTo3D( Priteza.Geom2D.Point2D p ) {
			return BasePoint + OrtX * p.X + OrtY * p.Y;
		}

		public Vector3D TransformTo3D( Priteza.Geom2D.Vector2D v ) {
			return OrtX * v.X + OrtY * v.Y;
		}


		/// <summary>
		/// Null and the identity instance leave the plane unchanged. The transformed basis vectors
		/// are renormalized so that unit length survives scaling.
		/// </summary>
		public void Transform( ITransform3D transform ) {
			if( transform == null )
				return;
			if( Objects3d.IdentityTransform.Instance == transform )
				return;
			BasePoint = transform.Transform( BasePoint );
			Vector3D t;
			t = transform.Transform( OrtX );
			t.Normalize();
			OrtX = t;

			t = transform.Transform( OrtY );
			t.Normalize();
			OrtY = t;
		}

		/// <summary>
		/// For the identity instance the plane itself is returned, not a copy. A clone whose base
		/// point is NaN is returned untransformed.
		/// </summary>
		public Plane BuildTransforedPlane( Priteza.Geom3D.ITransform3D transform ) {
			if( transform == Priteza.Geom3D.Objects3d.IdentityTransform.Instance )
				return this;

			Plane p = this.Clone();
			if( p.BasePoint.IsNaN() )
				return p;

			p.Transform( transform );
			return p;
		}

		/// <summary>
		/// The first three terms are the components of the cross product of the two normals, so
		/// they are small for parallel normals pointing either way. The last term is the offset of
		/// plane2's base point along plane1's normal. Example: normals (0,0,1) and (0,0,−1) with
		/// base points (0,0,0) and (5,5,0) compare equal.
		/// </summary>
		public static Boolean ComparePlanes( Plane plane1, Plane plane2, Double normalsEps, Double pointsEps ) {
			Double a1 = plane1.Normal.X, b1 = plane1.Normal.Y, c1 = plane1.Normal.Z;
			Double a2 = plane2.Normal.X, b2 = plane2.Normal.Y, c2 = plane2.Normal.Z;

			Double x1 = plane1.BasePoint.X, y1 = plane1.BasePoint.Y, z1 = plane1.BasePoint.Z;
			Double x2 = plane2.BasePoint.X, y2 = plane2.BasePoint.Y, z2 = plane2.BasePoint.Z;

			return ( Math.Abs( a1 * b2 - a2 * b1 ) <= normalsEps && Math.Abs( b1 * c2 - b2 * c1 ) <= normalsEps
					 && Math.Abs( a1 * c2 - a2 * c1 ) <= normalsEps && Math.Abs( a1 * ( x1 - x2 ) + b1 * ( y1 - y2 ) + c1 * ( z1 - z2 ) ) <= pointsEps );
		}

		public Matrix43 ProjectionMatrix {
			get {
				return new Matrix43( BasePoint, OrtX, OrtY );
			}
		}

		public Matrix34 InversedProjectionMatrix {
			get {
				return new Matrix34( BasePoint, OrtX, OrtY );
			}
		}

		/// <summary>
		/// Negates OrtX only, which flips Normal and mirrors projected X coordinates; the Reversed
		/// flag is left unchanged.
		/// </summary>
		public void Reverse() {
			this.OrtX *= -1;
		}

		public void ReverseOrtY() {
			this.OrtY *= -1;
		}
		#region IProjector Members

		/// <summary>
		/// Only PlaneSurface is handled, and any other surface throws NotImplementedException. The
		/// two plane matrices are combined and applied to the surface's main region area.
		/// </summary>
		public Priteza.Geom2D.Shapes.Area Project( Priteza.Datamodel.Architect.Surface surface ) {
			Priteza.Datamodel.Architect.PlaneSurface s = surface as Priteza.Datamodel.Architect.PlaneSurface;
			if( !( surface is Priteza.Datamodel.Architect.PlaneSurface ) )
				throw new NotImplementedException();
			return (s.Plane.InversedProjectionMatrix * ProjectionMatrix).CreateTransformedArea(surface.MainRegion.Area);
		}

		public Priteza.Geom2D.Point2D Project( Priteza.Geom2D.Point2D p, Priteza.Datamodel.Architect.Surface surface, Boolean global ) {
			return Project( global ? surface.TransformTo3D( p ) : surface.TransformTo3DLocal( p ) );
		}

		public Priteza.Geom2D.Point2D Project( Priteza.Geom2D.Point2D p, IProjector surface ) {
			return Project( surface.TransformTo3D( p ) );
		}

		/// <summary>
		/// Rebuilds the path segment by segment, taking each control point from the other surface's
		/// 2D coordinates into 3D and then into this plane's 2D coordinates. The six-entry coords
		/// buffer holds up to the three points of a cubic segment. A null area yields an empty
		/// Area.
		/// </summary>
		private Priteza.Geom2D.Shapes.Area Project2Internal( Priteza.Geom2D.Shapes.Area area, IProjector surface ) {
			Priteza.Geom2D.Shapes.GeneralPath p = new Priteza.Geom2D.Shapes.GeneralPath();
			if( area == null )
				return new Priteza.Geom2D.Shapes.Area( p );
			Priteza.Geom2D.Shapes.PathIterator it = area.GetPathIterator( null );
			Double[] coords = new Double[ 6 ];
			while( !it.IsDone() ) {
				Priteza.Geom2D.Shapes.PathIteratorSeg s = it.CurrentSegment( coords );
				switch( s ) {
					case Priteza.Geom2D.Shapes.PathIteratorSeg.MoveTo:
						Priteza.Geom2D.Point2D m = new Priteza.Geom2D.Point2D( coords[ 0 ], coords[ 1 ] );
						p.MoveTo( this.Project( m, surface ) );
						break;
					case Priteza.Geom2D.Shapes.PathIteratorSeg.LineTo:
						Priteza.Geom2D.Point2D l = new Priteza.Geom2D.Point2D( coords[ 0 ], coords[ 1 ] );
						p.LineTo( this.Project( l, surface ) );
						break;
					case Priteza.Geom2D.Shapes.PathIteratorSeg.QuadTo:
						Priteza.Geom2D.Point2D q1 = new Priteza.Geom2D.Point2D( coords[ 0 ], coords[ 1 ] );
						Priteza.Geom2D.Point2D q2 = new Priteza.Geom2D.Point2D( coords[ 2 ], coords[ 3 ] );
						p.QuadTo( this.Project( q1, surface ), this.Project( q2, surface ) );
						break;
					case Priteza.Geom2D.Shapes.PathIteratorSeg.CubicTo:
						Priteza.Geom2D.Point2D c1 = new Priteza.Geom2D.Point2D( coords[ 0 ], coords[ 1 ] );
						Priteza.Geom2D.Point2D c2 = new Priteza.Geom2D.Point2D( coords[ 2 ], coords[ 3 ] );
						Priteza.Geom2D.Point2D c3 = new Priteza.Geom2D.Point2D( coords[ 4 ], coords[ 5 ] );
						p.CurveTo( this.Project( c1, surface ), this.Project( c2, surface ), this.Project( c3, surface ) );
						break;
					case Priteza.Geom2D.Shapes.PathIteratorSeg.Close:
						p.ClosePath();
						break;
				}
				it.Next();
			}

			return new Priteza.Geom2D.Shapes.Area( p );
		}

		public Priteza.Geom2D.Shapes.Area Project2( Priteza.Datamodel.Architect.Surface surface ) {
			return Project2( surface.MainRegion.FullArea, surface );
		}

		public Priteza.Geom2D.Shapes.Area Project2( Priteza.Geom2D.Shapes.Area regionArea, Priteza.Datamodel.Architect.Surface surface ) {
			// A curved surface is unrolled along X. Each part covers a strip from cur to cur +
			// RealLength at the full height of the region bounds, so parts of length 2 and 3 give
			// strips [0,2] and [2,5]. Each strip is clipped to the region and projected through
			// the part's plane after the construction matrix moves that plane into global
			// coordinates.
			if( surface is Priteza.Datamodel.Architect.CurvedSurface ) {
				Priteza.Geom2D.Shapes.Area a = new Priteza.Geom2D.Shapes.Area();
				Priteza.Datamodel.Architect.CurvedSurface cs = ( Priteza.Datamodel.Architect.CurvedSurface )surface;
				Double cur = 0;
				Priteza.Geom2D.Shapes.Rectangle2D bounds = regionArea.GetBounds();
				foreach( Priteza.Datamodel.Architect.CurvedSurfacePart p in cs.Parts ) {
					Priteza.Geom2D.Shapes.Area parra = new Priteza.Geom2D.Shapes.Area( cur, bounds.Y, p.RealLength, bounds.Height );
					parra.Intersect( regionArea );
					if( parra != null ) {
						Plane pl = p.CalculatePlane( cs, cur );
						pl.Transform( cs.Construction.GlobalMatrix );
						Priteza.Geom2D.Shapes.Area test = Project2Internal( parra, pl );
						a.Add( test );
					}
					cur += p.RealLength;
				}
				return a;
			} else {
				return Project2Internal( regionArea, surface );
			}
		}

		#endregion


		public Plane Shift( Double shift ) {
			// Moves the base point along Normal, so its direction depends on Reversed, and with a
			// unit normal shift is a distance. Mutates this and returns it for chaining.
			this.BasePoint += this.Normal * shift;
			return this;
		}


		public static implicit operator LightPlane( Plane plane ) {
			// The normal passed here is OrtX × OrtY whatever Reversed is, unlike the Normal
			// property.
			return new LightPlane( plane.BasePoint, plane.OrtX.VectorProduct( plane.OrtY ) );
		}

		public Point3D Intersect( StreightLine3D line ) {
			return Intersect( line.P1, line.Vector );
		}

		/// <summary>
		/// The line starts at p1 and runs in direction p2 − p1.
		/// </summary>
		public Point3D Intersect( Point3D p1, Point3D p2 ) {
			return Intersect( p1, p2 - p1 );
		}

		public Point3D Intersect( Point3D p, Vector3D vector ) {
			return StreightLine3D.Intersect( BasePoint, Normal, p, vector );
		}

		public override string ToString() {
			return "{OX=" + OrtX + ", OY=" + OrtY + ", Normal=" + Normal + "} @ " + BasePoint;
		}

		public Priteza.Geom2D.Shapes.Area CutByPlanes( LightPlaneCollection cutPlanes ) {
			// The cut points are projected into plane coordinates and joined into a closed
			// polygon; with no points the path stays empty and is not closed.
			Point3DCollection p = ( ( LightPlane )this ).CutByPlanes( cutPlanes );
			Priteza.Geom2D.Shapes.GeneralPath gp = new Priteza.Geom2D.Shapes.GeneralPath();
			Boolean first = true;
			foreach( Point3D p3 in p ) {
				Priteza.Geom2D.Point2D p2 = Project( p3 );
				if( first ) {
					first = false;
					gp.MoveTo( p2 );
				} else
					gp.LineTo( p2 );
			}
			if( !gp.IsEmpty() )
				gp.ClosePath();
			return new Priteza.Geom2D.Shapes.Area( gp );
		}

		/// <summary>
		/// v2 is normal to the plane holding both lines, and it is zero, giving null, when line2
		/// starts on line1 or line1 has no length. v3 = v1 × v2 lies in that plane perpendicular to
		/// v1, so v1 and v3 form an orthogonal basis.
		/// </summary>
		public static Plane FromParralelLines( StreightLine3D line1, StreightLine3D line2 ) {
			Point3D p = line1.P1;
			Vector3D v1 = line1.Vector;
			Vector3D v2 = v1.VectorProduct( line2.P1 - line1.P1 );
			if( v2.IsZero() )
				return null;
			Vector3D v3 = v1.VectorProduct( v2 );
			v1.Normalize();
			v3.Normalize();
			return new Plane( p, v1, v3 );
		}


		public Double DistanceSq( Point3D point ) {
			// Projecting and lifting back gives the foot of the perpendicular. For base point
			// (0,0,0) with basis (1,0,0), (0,1,0), point (3,4,5) has foot (3,4,0), giving 25.
			return TransformTo3D( Project( point ) ).DistanceSqr( point );
		}

		public Double Distance( Point3D point ) {
			return Math.Sqrt( DistanceSq( point ) );
		}

		#region Методы, полезные для задачки быстрого нахождения пересечения двух сфер



		/// <summary>
		/// Вычисляет скалярное произведение нормали данной плоскости и данного вектора. 
		/// <remarks>Нормаль должна быть получена методом <code>Plane.Normal</code></remarks>
		/// </summary>
		/// <param name="plane">Плоскость</param>
		/// <param name="vector">Вектор</param>
		/// <returns>Скалярное произведение</returns>
		public static Double DotNormal( Plane plane, Vector3D vector ) {
			return plane.Normal.X * vector.X + plane.Normal.Y * vector.Y + plane.Normal.Z * vector.Z;
		}

		/// <summary>
		/// Вычисляет скалярное произведение данной плоскости и данного вектора
		/// </summary>
		/// <param name="plane">Плоскость</param>
		/// <param name="point">Точка</param>
		/// <returns>Скалярное произведение данной плоскости и данного векоторя</returns>
		public static Double DotPoint( Plane plane, Point3D point ) {
			// Returns the signed offset of the point from the base point along the normal.
			Vector3D p = point - plane.BasePoint;
			return DotNormal( plane, p );
		}
		#endregion
	}
}
