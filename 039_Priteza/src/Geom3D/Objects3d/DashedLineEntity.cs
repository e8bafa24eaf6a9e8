/*
 * Builds a dashed line between two points as a row of short round rods, each StripeLength long and
 * Thickness across, with SpaceLength gaps between them. Every setter drops the cached mesh through
 * InvalidateGeometry, so the next read of Geometry calls Build again. Build walks from StartPoint
 * toward EndPoint and passes each stripe to CreateLine, which extrudes a circle and caps both
 * ends.
 */
using System;
using Priteza.Geom2D;
namespace Priteza.Geom3D.Objects3d
{
	/// <summary>
	/// This class represents ligne with hops.
	/// </summary>
	public sealed class DashedLineEntity : GeometryEntity
	{

		private Point3D m_startPoint;
		private Point3D m_endPoint;
		private const double m_defaultThickness = 3.0;
		private const double m_defaultStripeLength = 20.0;
		private const double m_defaultSpaceLength = 10.0;
		/// <summary>
		/// Starting from the constants, a new line is 3 thick, with 20-long stripes and 10-long
		/// gaps.
		/// </summary>
		private double m_thickness = m_defaultThickness;
		private double m_stripeLength = m_defaultStripeLength;
		private double m_spaceLength = m_defaultSpaceLength;

		/// <summary>
		/// Creates a new instance of <see cref="DashedLineEntity">line entity</see> class
		/// </summary>
		/// <param name="startPoint">Start point of line</param>
		/// <param name="endPoint">End point of line</param>
		public DashedLineEntity( Point3D startPoint , Point3D endPoint )
		{
			// Only NaN coordinates are rejected; equal start and end points are accepted and give
			// an empty mesh.
			if ( startPoint.IsNaN() )
				throw new ArgumentException( "Starting point cannot contain NaN values" );

			if ( endPoint.IsNaN() )
				throw new ArgumentException( "Ending point cannot contain NaN values" );

			this.m_startPoint = startPoint;
			this.m_endPoint = endPoint;
		}

		/// <summary>
		/// Gets or sets start point of line
		/// </summary>
		public Point3D StartPoint
		{
			get
			{
				return m_startPoint;
			}
			set
			{
				// Assigning the value already held returns early so the cached mesh is kept; every
				// setter below does the same.
				if ( value == m_startPoint )
					return;

				m_startPoint = value;

				InvalidateGeometry();
			}
		}

		/// <summary>
		/// Gets or sets end point of line
		/// </summary>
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

		/// <summary>
		/// Gets or sets thickness of line
		/// </summary>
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

		/// <summary>
		/// Gets or sets length of line
		/// </summary>
		public double StripeLength
		{
			get
			{
				return m_stripeLength;
			}
			set
			{
				if ( value == m_stripeLength )
					return;

				m_stripeLength = value;

				InvalidateGeometry();
			}
		}

		/// <summary>
		/// Gets or sets gap between line ends
		/// </summary>
		public double SpaceLength
		{
			get
			{
				return m_spaceLength;
			}
			set
			{
				if ( value == m_spaceLength )
					return;

				m_spaceLength = value;

				InvalidateGeometry();
			}
		}

		protected override IndexedFaceSet Build()
		{
			IndexedFaceSet result = new IndexedFaceSet( false , false );

			// Coincident points give no direction to normalize, so an empty mesh is returned.
			if ( StartPoint == EndPoint )
				return result;

			Vector3D vector = EndPoint - StartPoint;
			vector.Normalize();
			Point3D actual = StartPoint;
			bool end;
			// At least one stripe is always made, and the loop stops once the product of the
			// vectors from actual to both ends is positive, meaning both ends lie behind actual.
			// For a 50-long line, the stripe runs 0..20 and actual moves to 30, where the end is
			// still ahead, so the loop continues; the next stripe runs 30..50 and actual moves to
			// 60, which stops it. The last stripe is not shortened, so on a 40-long line it still
			// reaches 50.
			do
			{
				IndexedFaceSet lineGeometry = CreateLine( actual , actual + vector * StripeLength );
				result.Add( lineGeometry );
				actual += vector * ( StripeLength + SpaceLength );

				Vector3D oneEnd = StartPoint - actual;
				Vector3D anotherEnd = EndPoint - actual;

				end = ( oneEnd * anotherEnd > 0.0 );

			} while ( !end );

			return result;
		}

		private IndexedFaceSet CreateLine( Point3D start , Point3D end )
		{
			Vector3D normal = start - end;
			normal.Normalize();
			Plane startPlane = new Plane( start , -normal );
			Plane endPlane = new Plane( end , normal );

			ExtrudeMaker extruder = new ExtrudeMaker( startPlane , startPlane , endPlane );

			// A circle of diameter Thickness around the plane's local origin is extruded between
			// the two end planes and capped at both ends to close the rod.
			Priteza.Geom2D.Shapes.Ellipse2D bottom2D = new Priteza.Geom2D.Shapes.Ellipse2D( new Priteza.Geom2D.Point2D( 0 , 0 ) , Thickness / 2.0 );

			Priteza.Geom2D.Shapes.Area bottomShape = new Priteza.Geom2D.Shapes.Area( bottom2D );

			IndexedFaceSet result = extruder.Extrude( bottomShape );

			CapMaker maker = new CapMaker( startPlane , startPlane );

			result.AddGeometryWithoutTextureCoords( maker.Cap( bottomShape , false ) );

			CapMaker endCap = new CapMaker( endPlane , endPlane );

			result.AddGeometryWithoutTextureCoords( endCap.Cap( bottomShape , false ) );

			return result;
		}
	}
}
