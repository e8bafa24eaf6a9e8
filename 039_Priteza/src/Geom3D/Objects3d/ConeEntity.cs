using System;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
namespace Priteza.Geom3D.Objects3d
{
	/// <summary>
	/// This class represents obstacle - for example door or window. This type of obstacle is build using a cone. The cone is round widened hat.
	/// </summary>
	/// 
	public sealed class ConeEntity : GeometryEntity
	{

		#region Fields

		/// <summary>
		/// The plane is assigned only by the constructor and the Plane setter, and the setter
		/// refuses null; the constructor passes any value through unchecked.
		/// </summary>
		private Plane m_plane;

		private double m_height = 30.0;

		private double m_radius = 10.0;

		private double m_accuracy = 10.0;

		#endregion
		#region Ctors

		/// <summary>
		/// Ctor
		/// </summary>
		public ConeEntity( Plane plane , double height , double radius )
		{
			// Both checks run before any field is set, so a throwing constructor leaves no
			// half-built cone. Accuracy is not taken here and keeps its default of 10, the
			// coarsest allowed.
			CheckIfHeightCorrect( height );
			CheckIfRadiusCorrect( radius );

			m_plane = plane;
			m_height = height;
			m_radius = radius;
		}

		#endregion
		#region Public Properties
		/// <summary>
		/// Gets or sets base plane for cone obstacle.
		/// </summary>
		public Plane Plane
		{
			get
			{
				return m_plane;
			}
			set
			{

				// Setting the same plane instance again keeps the cached geometry; a different
				// instance always rebuilds it, even when it is equal in value.
				if ( ReferenceEquals( value , m_plane ) )
					return;

				if ( value == null )
					throw new ArgumentNullException( "value" );

				m_plane = value;

				InvalidateGeometry();

			}
		}

		/// <summary>
		/// Gets or sets height of obstacle object
		/// </summary>
		public double Height
		{
			get
			{
				return m_height;
			}
			set
			{
				if ( value == m_height )
					return;

				CheckIfHeightCorrect( value );

				m_height = value;

				InvalidateGeometry();

			}
		}

		/// <summary>
		/// Gets or sets radius of obstacle base
		/// </summary>
		public double Radius
		{
			get
			{
				return m_radius;
			}
			set
			{
				if ( value == m_radius )
					return;

				CheckIfRadiusCorrect( value );

				m_radius = value;

				InvalidateGeometry();

			}
		}

		/// <summary>
		/// Gets or sets accuracy of obstacle. The smaller accuracy, the smoother cone
		/// </summary>
		public double Accuracy
		{
			get
			{
				return m_accuracy;
			}
			set
			{
				if ( value == m_accuracy )
					return;

				CheckIfAccuracyCorrect( value );

				m_accuracy = value;

				InvalidateGeometry();

			}
		}

		#endregion
		#region Private Methods

		/// <summary>
		/// Accepted range is 0.01 to 10 inclusive; the value is passed as the tolerance when the
		/// circle is split into line segments.
		/// </summary>
		private static void CheckIfAccuracyCorrect( double accuracy )
		{
			if ( accuracy < 0.01 || accuracy > 10.0 )
				throw new ArgumentOutOfRangeException( "accuracy" , "Accuracy must be in a range 0.01..10" );
		}

		private static void CheckIfRadiusCorrect( double radius )
		{
			if ( radius < 0.1 || radius > 100.0 )
				throw new ArgumentOutOfRangeException( "radius" , "Radius must be in a range 0.1..100" );
		}

		/// <summary>
		/// The upper limit is 200, although the exception text says 100.
		/// </summary>
		private static void CheckIfHeightCorrect( double height )
		{
			if ( height < 0.1 || height > 200.0 )
				throw new ArgumentOutOfRangeException( "height" , "Height must be in a range 0.1..100" );
		}

		#endregion

		#region Implementations

		/// <summary>
		/// Builds a fan of triangles from the apex to each edge of the base circle, then closes the
		/// bottom with a flat cap on the base plane.
		/// </summary>
		protected override IndexedFaceSet Build()
		{
			Point3D basePoint = Plane.BasePoint;

			//! base point

			Point2D localPoint = Plane.Project( basePoint );
			Vector3D normal = Plane.Normal;
			// The apex sits Height units along the plane normal, for example base (0,0,0), normal
			// (0,0,1) and Height 30 give (0,0,30).
			Point3D topPoint = basePoint + normal * Height;

			Line2DCollection lines = ShapeTools.CreateLinesFromShape( new Ellipse2D( localPoint , Radius ) , null , Accuracy );

			#region Create base
			Point3DFCollection vertices = new Point3DFCollection();
			Int32Collection indexes = new Int32Collection();
			// The apex must be vertex 0 because every triangle below is indexed from 0.
			vertices.Add( topPoint );
			foreach ( Line2D line in lines )
			{
				Point3D p1 = Plane.TransformTo3D( line.GetP1() );
				Point3D p2 = Plane.TransformTo3D( line.GetP2() );
				int v1 , v2;
				// The shared edge points are added again for every segment, so each side triangle
				// has its own three vertices.
				v1 = vertices.Add( p1 );
				v2 = vertices.Add( p2 );
				indexes.AddTriangle( 0 , v1 , v2 , true );
			}

			IndexedFaceSet geometry = new IndexedFaceSet( false , false );
			geometry.SetCoords( vertices );
			geometry.SetIndexes( indexes );
			#endregion


			GeneralPath path = new GeneralPath();

			//if we dont have n-gon , the closed path will be a line

			foreach ( Line2D line in lines )
			{
				// Only the first segment starts the path; every later segment is assumed to begin
				// where the previous one ended.
				if ( path.IsEmpty() )
				{
					path.MoveTo( line.GetP1() );
				}
				path.LineTo( line.GetP2() );
			}
			path.ClosePath();

			CapMaker maker = new CapMaker( Plane , Plane );
			geometry.AddGeometryWithoutTextureCoords( maker.Cap( new Area( path ) , true ) );
			return geometry;
		}

		#endregion
	}
}
