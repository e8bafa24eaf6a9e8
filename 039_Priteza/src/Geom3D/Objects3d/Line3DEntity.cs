/*
 * Builds the mesh of a straight rod between two points, either as a smooth extruded circle or,
 * when accurate is false, as a closed eight-vertex prism. Setting a point or Thickness to a new
 * value drops the cached mesh, so the base class rebuilds it on the next Geometry read. The
 * accurate choice is fixed at construction.
 */
using System;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
namespace Priteza.Geom3D.Objects3d
{
	/// <summary>
	/// This class represents a wire stretched between two points. 
	/// </summary>
	public sealed class Line3DEntity : GeometryEntity
	{

		private readonly bool m_accurate;
		private Point3D m_startPoint;
		private Point3D m_endPoint;
		private const double m_defaultThickness = 10.0;
		private double m_thickness = m_defaultThickness;

		/// <summary>
		/// Creates a new instance of <see cref="Line3DEntity">line entity</see> class
		/// </summary>
		/// <param name="startPoint">Start point of line</param>
		/// <param name="endPoint">End point of line</param>
		/// <param name="accurate"><b>True</b> to create exact (smooth) line  , <b>False</b> to create a line built of only few triangles </param>
		public Line3DEntity( Point3D startPoint , Point3D endPoint , bool accurate )
			: this( startPoint , endPoint , m_defaultThickness , accurate )
		{
		}

		public Line3DEntity( Point3D startPoint , Point3D endPoint , double thickness , bool accurate )
		{

			// NaN points or a NaN thickness fail with ArgumentOutOfRangeException; equal points
			// are accepted and give an empty mesh.
			if ( startPoint.IsNaN() )
				throw new ArgumentOutOfRangeException( "startPoint" );

			if ( endPoint.IsNaN() )
				throw new ArgumentOutOfRangeException( "endPoint" );

			if ( Double.IsNaN( thickness ) )
				throw new ArgumentOutOfRangeException( "thickness" );


			this.m_startPoint = startPoint;
			this.m_endPoint = endPoint;
			this.m_thickness = thickness;
			this.m_accurate = accurate;
		}

		public Point3D StartPoint
		{
			get
			{
				return m_startPoint;
			}
			set
			{
				if ( value == m_startPoint )
					return;

				m_startPoint = value;

				InvalidateGeometry();
			}
		}

		public Point3D EndPoint
		{
			get
			{
				return m_endPoint;
			}
			set
			{
				if ( value == m_endPoint )
					return;

				m_endPoint = value;

				InvalidateGeometry();
			}
		}

		public double Thickness
		{
			get
			{
				return m_thickness;
			}
			set
			{
				if ( value == m_thickness )
					return;

				m_thickness = value;

				InvalidateGeometry();
			}
		}

		protected override IndexedFaceSet Build()
		{
			Vector3D vector = StartPoint - EndPoint;
			vector.Normalize();
			// Coinciding points leave a zero or NaN vector after Normalize, so an empty mesh is
			// returned instead of a rod.
			if ( vector.IsZero() || Vector3D.IsNaN( vector ) )
				return new IndexedFaceSet();
			if ( !m_accurate )
				return CreateRectangularLine( vector );
			else
				return CreateAccurateLine( vector );
		}

		private IndexedFaceSet CreateAccurateLine( Vector3D vector )
		{
			Plane start = new Plane( StartPoint , -vector );
			Plane end = new Plane( EndPoint , vector );
			ExtrudeMaker extuder = new ExtrudeMaker( start , start , end );

			// The round rod uses a circle of diameter Thickness as its cross section, extruded
			// between planes through the two points and capped at each end.
			var ellipse = new Ellipse2D( new Point2D( 0.0 , 0.0 ) , Thickness / 2.0 );

			Priteza.Geom2D.Shapes.Area area = new Priteza.Geom2D.Shapes.Area( ellipse );
			IndexedFaceSet result = extuder.Extrude( area );

			CapMaker sm = new CapMaker( start , start );
			result.AddGeometryWithoutTextureCoords( sm.Cap( area , false ) );

			CapMaker em = new CapMaker( end , end );
			result.AddGeometryWithoutTextureCoords( em.Cap( area , false ) );

			return result;
		}

		private IndexedFaceSet CreateRectangularLine( Vector3D vector )
		{

			Vector3D up = vector.Normal();
			Vector3D right = vector.VectorProduct( up );
			right.Normalize();
			// The offset is Thickness times the square root of 2, about 14.14 for the default of
			// 10. Each end gets four points at this distance along +up, -right, +right and -up,
			// which gives a diamond cross section.
			float thickness = ( float )Math.Sqrt( Thickness * Thickness + Thickness * Thickness );
			Point3DF startUP = new Point3DF( StartPoint + up * thickness );
			Point3DF startDown = new Point3DF( StartPoint - right * thickness );
			Point3DF endDown = new Point3DF( EndPoint - right * thickness );
			Point3DF endUp = new Point3DF( EndPoint + up * thickness );
			Point3DF sup = new Point3DF( StartPoint + right * thickness );
			Point3DF sdown = new Point3DF( StartPoint - up * thickness );
			Point3DF edown = new Point3DF( EndPoint - up * thickness );
			Point3DF eup = new Point3DF( EndPoint + right * thickness );

			// This order fixes the indices below: 0..3 are start +up, start -right, end -right and
			// end +up; 4..7 are start +right, start -up, end -up and end +right.
			Point3DFCollection vs = new Point3DFCollection();
			vs.Add( startUP );
			vs.Add( startDown );
			vs.Add( endDown );
			vs.Add( endUp );
			vs.Add( sup );
			vs.Add( sdown );
			vs.Add( edown );
			vs.Add( eup );


			// The twelve triangles pair up to join +up to -right, -right to -up, -up to +right and
			// +right to +up along the rod. Then 3,7,6,2 close the end face and 0,1,5,4 close the
			// start face.
			Int32Collection indices = new Int32Collection() { 0 , 2 , 1 , 0 , 3 , 2 , 1 , 6 , 5 , 1 , 2 , 6 , 6 , 4 , 5 , 6 , 7 , 4 , 3 , 0 , 7 , 7 , 0 , 4 , 3 , 6 , 2 , 3 , 7 , 6 , 0 , 1 , 5 , 0 , 4 , 5 };

			IndexedFaceSet result = new IndexedFaceSet( vs , indices , null , null );
			return result;

		}
	}
}
