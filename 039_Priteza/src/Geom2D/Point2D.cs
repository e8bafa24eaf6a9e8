using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using Priteza.Geom3D;


namespace Priteza.Geom2D
{
	/// <summary>
	/// 2D point.
	/// </summary>
	[ Serializable ]
	[ DebuggerDisplay ( "({X.ToString(\"F2\")}, {Y.ToString(\"F2\")})" ) ]
	public struct Point2D
	{
		private double m_x;
		private double m_y;


		#region STATICs
		/// <summary>
		/// Test whether the Point2D is NaN.
		/// </summary>
		/// <param name="p">Point.</param>
		/// <returns></returns>
		public static bool IsNaN ( Point2D p )
		{
			// Infinity also counts as NaN here, so results from dividing by zero in Intersection
			// are treated as having no point.
			return double.IsNaN ( p.X ) || double.IsNaN ( p.Y ) || double.IsInfinity ( p.X ) || double.IsInfinity ( p.Y );
		}

		/// <summary>
		/// Gets the middle point between two points ( not a norm of the vector ).
		/// </summary>
		/// <param name="p1">Point1.</param>
		/// <param name="p2">Point2.</param>
		/// <returns></returns>
		public static Point2D GetMiddlePoint ( Point2D p1, Point2D p2 )
		{
			return new Point2D ( ( p1.X + p2.X ) / 2, ( p1.Y + p2.Y ) / 2 );
		}
		#endregion

		/// <summary>
		/// Test whether the Point2D is NaN.
		/// </summary>
		/// <returns></returns>
		public bool IsNaN ( ) { return IsNaN ( this ); }


		/// <summary>
		/// Coordinate X.
		/// </summary>
		public double X { get { return m_x; } set { m_x = value; } }


		/// <summary>
		/// Coordinate Y.
		/// </summary>
		public double Y { get { return m_y; } set { m_y = value; } }


		/// <summary>
		/// Indexer.
		/// </summary>
		/// <param name="index">0 = x, 1 = y.</param>
		/// <returns></returns>
		public double this [ int index ]
		{
			get
			{
				switch ( index )
				{
					case 0: return X;
					case 1: return Y;
					default: throw new IndexOutOfRangeException ( "index out of range : " + index );
				}
			}
			set
			{
				switch ( index )
				{
					case 0: X = value; break;
					case 1: Y = value; break;
					default: throw new IndexOutOfRangeException ( "index out of range : " + index );
				}
			}
		}


		#region CTORs
		/// <summary>
		/// Instantinates Point2D as a clone of a given Point2D.
		/// </summary>
		/// <param name="p">Point2D to copy.</param>
		public Point2D ( Point2D p )
		{
			m_x = p.m_x;
			m_y = p.m_y;
		}

		/// <summary>
		/// Instantinates a new Point2D with the given coordiates.
		/// </summary>
		/// <param name="x">Coordinate X.</param>
		/// <param name="y">Coordinate Y.</param>
		public Point2D ( double x, double y )
		{
			m_x = x;
			m_y = y;
		}

		/// <summary>
		/// Creates Point2D on the basis of the given System.Drawing.Point instance.
		/// </summary>
		/// <param name="point">System.Drawing.Point (not PointF).</param>
		public Point2D ( Point point ) : this ( point.X, point.Y )
		{
		}

		/// <summary>
		/// Zero Point2D.
		/// </summary>
		public static readonly Point2D Zero = new Point2D ( );

		/// <summary>
		/// NaN Point2D.
		/// </summary>
		public static readonly Point2D NaN = new Point2D ( double.NaN, double.NaN );
		#endregion


		#region returns DOUBLE
		/// <summary>
		/// Returns the squared distance from the point.
		/// </summary>
		public double DistanceSqr ( Point2D p )
		{
			return ( p - this ).LengthSqr ( );
		}

		/// <summary>
		/// Returns the distance from the point.
		/// </summary>
		public double Distance ( Point2D p )
		{
			return Math.Sqrt ( DistanceSqr ( p ) );
		}
		#endregion


		#region operators

		#region Point2D with Vector2D
		/// <summary>
		/// Adds a vector to a point.
		/// </summary>
		public static Point2D operator + ( Point2D p, Vector2D v )
		{
			return new Point2D ( p.X + v.X, p.Y + v.Y );
		}

		/// <summary>
		/// Adds two points.
		/// </summary>
		public static Point2D operator + ( Point2D p1, Point2D p2 )
		{
			return new Point2D ( p1.X + p2.X, p1.Y + p2.Y );
		}

		/// <summary>
		/// Subtracts a vector from a point.
		/// </summary>
		public static Point2D operator - ( Point2D p, Vector2D v )
		{
			return new Point2D ( p.X - v.X, p.Y - v.Y );
		}

		/// <summary>
		/// Multiplies coordinates of a point by a number.
		/// </summary>
		public static Vector2D operator * ( Point2D p, double value )
		{
			return new Vector2D ( p.X * value, p.Y * value );
		}

		/// <summary>
		/// Subtracts two points.
		/// </summary>
		public static Vector2D operator - ( Point2D p1, Point2D p2 )
		{
			return new Vector2D ( p1.X - p2.X, p1.Y - p2.Y );
		}
		#endregion

		#region equals + hash code
		/// <summary>
		/// Compares equality of two points.
		/// </summary>
		public static bool operator == ( Point2D p1, Point2D p2 )
		{
			// Exact comparison with no tolerance. NaN points are never equal, not even to
			// Point2D.NaN, so IsNaN must be used instead.
			return ( p1.X == p2.X ) && ( p1.Y == p2.Y );
		}

		/// <summary>
		/// Compares equality of two points.
		/// </summary>
		public static bool operator != ( Point2D p1, Point2D p2 )
		{
			// Written without a tolerance, so it is always the exact negation of ==.
			return !( p1.X == p2.X ) || !( p1.Y == p2.Y );
		}

		/// <summary>
		/// Compares equality of two points within the epsilon.
		/// </summary>
		public bool Equals ( Point2D p, double epsilon )
		{
			return Math.Abs ( X - p.X ) <= epsilon &&
				Math.Abs ( Y - p.Y ) <= epsilon;
		}

		/// <summary>
		/// Compares equality of two points.
		/// </summary>
		public override bool Equals ( object o )
		{
			bool result = false;
			if ( o is Point2D )
			{
				result = this == ( Point2D ) o;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Returns hash code of the point.
		/// </summary>
		public override int GetHashCode ( )
		{
			// This is consistent with == for finite values. Note that 0.0 and -0.0 compare equal,
			// but their double hash codes may differ.
			return X.GetHashCode ( ) + 2 * Y.GetHashCode ( );
		}
		#endregion

		#region type converters
		/// <summary>
		/// Converts the point to a vector.
		/// </summary>
		public static explicit operator Vector2D ( Point2D p )
		{
			return new Vector2D ( p.X, p.Y );
		}

		/// <summary>
		/// Converts the point to a Point3D.
		/// </summary>
		public Point3D AddZ ( double z )
		{
			return new Point3D ( X, Y, z );
		}

		/// <summary>
		/// Converts the point to a PointF.
		/// </summary>
		public static explicit operator PointF ( Point2D p )
		{
			return new PointF ( ( float ) p.X, ( float ) p.Y );
		}

		/// <summary>
		/// Returns string representation of the point.
		/// </summary>
		public override string ToString ( )
		{
			return "(" + X + "; " + Y + ")";
		}

		/// <summary>
		/// Implicit conversion from PointF.
		/// </summary>
		public static implicit operator Point2D ( PointF p )
		{
			return new Point2D ( p.X, p.Y );
		}
		#endregion

		#region turning of points
		/// <summary>
		/// Computes if three points are on the same line.
		/// </summary>
		/// <param name="p1">Point1.</param>
		/// <param name="p2">Point2.</param>
		/// <param name="p3">Point3.</param>
		/// <returns>Returns 0 if the point are on the line, else returns the absolute value of the turn direction.</returns>
		public static double PointsOnOneLineCheck ( Point2D p1, Point2D p2, Point2D p3 )
		{
			return Math.Abs ( ThreePointsTurnDir ( p1, p2, p3 ) );
		}

		/// <summary>
		/// Defines the turning of three points.
		/// </summary>
		/// <param name="p1">Point1.</param>
		/// <param name="p2">Point2.</param>
		/// <param name="p3">Point3.</param>
		/// <returns>
		/// returns > 0 : Pont3 is left of Line(Point1, Point2)
		/// returns = 0 : if collinear
		/// returns < 0 : Pont3 is right of Line(Point1, Point2).</returns>
		public static double ThreePointsTurnDir ( Point2D p1, Point2D p2, Point2D p3 )
		{
			// The cross product of p1->p2 and p2->p3, computed as a dot product with the normal.
			// Its sign gives the turn direction, and its size is twice the triangle area.
			return ( p2 - p1 ) * ( p3 - p2 ).Normal ( );
		}
		#endregion
		#endregion


		#region misc
		/// <summary>
		/// Rounds the coordinates to the given number of digits.
		/// </summary>
		public void Round ( int digits )
		{
			// This mutates the struct in place. Calling it on a copy, such as a list element read
			// through the indexer, has no effect on the stored value.
			X = Math.Round ( X, digits );
			Y = Math.Round ( Y, digits );
		}
		#endregion
	}


	/// <summary>
	/// Point collection.
	/// </summary>
	public class Point2DCollection : List<Point2D>
	{
		/// <summary>
		/// Returns empty (newly created) Point2DCollection.
		/// </summary>
		public static Point2DCollection Empty
		{
			// Each access creates a new instance, so callers can add to it without affecting one
			// another.
			get { return new Point2DCollection ( ); }
		}

		/// <summary>
		/// Adds a point to the collection.
		/// </summary>
		/// <param name="x">X coordinate.</param>
		/// <param name="y">Y coordinate.</param>
		public void Add ( double x, double y )
		{
			Add ( new Point2D ( x, y ) );
		}

		/// <summary>
		/// Converts the collection to an array of PointFs.
		/// </summary>
		public PointF [ ] ToPointFArray ( )
		{
			var result = new PointF [ Count ];
			for ( var i = 0; i < Count; i++ )
				result [ i ] = new PointF ( ( float ) this [ i ].X, ( float ) this [ i ].Y );
			return result;
		}

		/// <summary>
		/// Adds the point to the collection unless a point with squared distance lower than 10 is already present.
		/// </summary>
		/// <param name="point">Point to add.</param>
		public void AddUnique ( Point2D point )
		{
			AddUnique ( point, 10 );
		}

		/// <summary>
		/// Adds the point to the collection unless a point with squared distance lower than eps is already present.
		/// </summary>
		/// <param name="point">Point to add.</param>
		/// <param name="eps">Squared distance for judgement of proximity of points.</param>
		/// <returns>true if the point was added.</returns>
		public bool AddUnique ( Point2D point, double eps )
		{
			// This is a linear scan, so adding n points is O(n^2). The comparison is strict: a
			// point at exactly squared distance eps is added.
			foreach ( var p in this )
			{
				if ( p.DistanceSqr ( point ) < eps )
					return false;
			}
			Add ( point );
			return true;
		}

		/// <summary>
		/// Creates a clone of the point2D collection.
		/// </summary>
		/// <returns></returns>
		public Point2DCollection Clone ( )
		{
			var result = new Point2DCollection ( );
			result.AddRange ( this );
			return result;
		}

		#region store + restore
		/// <summary>
		/// Writes the collection to the given binaryWriter.
		/// </summary>
		/// <param name="writer"></param>
		public void WriteTo ( System.IO.BinaryWriter writer )
		{
			writer.Write ( Count );
			foreach ( var p in this )
			{
				// Coordinates are narrowed to float, so a save and reload round trip loses double
				// precision.
				writer.Write ( ( float ) p.X );
				writer.Write ( ( float ) p.Y );
			}
		}

		/// <summary>
		/// Writes the collection to the given binaryWriter.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="half">Controls whether to write entire collection or half of the collection.</param>
		public void WriteTo ( System.IO.BinaryWriter writer, bool half )
		{
			// With half set, odd counts round down. For example, 7 points writes 3.
			WriteTo ( writer, half ? ( Count / 2 ) : Count );
		}

		/// <summary>
		/// Writes the collection to the given binaryWriter.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="count">Amount of points to write.</param>
		public void WriteTo ( System.IO.BinaryWriter writer, int count )
		{
			// The count must not exceed Count, or the indexer throws part way through, after the
			// header has already been written.
			writer.Write ( count );
			for ( var i = 0; i < count; i++ )
			{
				var p = this [ i ];
				writer.Write ( ( float ) p.X );
				writer.Write ( ( float ) p.Y );
			}
		}

		/// <summary>
		/// Reads collection from the given reader.
		/// </summary>
		/// <param name="reader"></param>
		public void ReadFrom ( System.IO.BinaryReader reader )
		{
			// Points are appended to the existing contents. The collection is not cleared first.
			var count = reader.ReadInt32 ( );
			for ( var i = 0; i < count; i++ )
			{
				// C# evaluates arguments left to right, so X is read before Y, matching the write
				// order.
				Add ( new Point2D ( reader.ReadSingle ( ), reader.ReadSingle ( ) ) );
			}
		}
		#endregion


		#region GetNearestPointTo
		/// <summary>
		/// Returns the nearest point from the collection to the given point.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Point2D GetNearestPointTo ( Point2D point )
		{
			if ( point.IsNaN ( ) )
				throw new ArgumentException ( "point" );

			// An empty collection returns NaN.
			var nearest = Point2D.NaN;
			var distSqr = double.MaxValue;
			foreach ( var p in this )
			{
				var curDistSqr = p.DistanceSqr ( point );
				if ( curDistSqr < distSqr )
				{
					distSqr = curDistSqr;
					nearest = p;
				}
			}

			return nearest;
		}

		/// <summary>
		/// Returns index of the point in the collectoon closest to the given point. (The point its self will be included int the search).
		/// </summary>
		/// <param name="point"></param>
		/// <param name="radius">If the closests point is further from the point, than the radius, returns -1.</param>
		/// <returns>Index of the point, or -1 if the closes point is further away than the radius.</returns>
		public Int32 GetNearestPointTo ( Point2D point, double radius )
		{
			var result = -1;
			var distance = double.MaxValue;
			for ( var i = 0; i < Count; i++ )
			{
				var curDist = this [ i ].Distance ( point );
				// Ties keep the later index, because equal distances do not trigger continue. A
				// NaN distance is never skipped and replaces the current best.
				if ( curDist > radius || curDist > distance )
					continue;
				else
				{
					distance = curDist;
					result = i;
				}
			}
			return result;
		}
		#endregion

		#region GetMostDistantPoints
		/// <summary>
		/// Returns the point pair from the collection, that are most distand. Perform bruteforce.
		/// </summary>
		public Point2DCollection GetMostDistantPoints ( )
		{
			if ( Count < 2 )
				return new Point2DCollection ( );

			// Starting at MinValue means the first pair is always taken, even when all points
			// coincide.
			var maxDist = double.MinValue;
			var result = new Point2DCollection ( );
			for ( var i = 0; i < Count - 1; i++ )
				for ( var j = i + 1; j < Count; j++ )
				{
					var curDist = this [ i ].DistanceSqr ( this [ j ] );

					if ( curDist > maxDist )
					{
						maxDist = curDist;
						result.Clear ( );
						result.Add ( this [ i ] );
						result.Add ( this [ j ] );
					}
				}

			return result;
		}
		#endregion

		/// <summary>
		/// Removes points, that are closer to any other point in the collection than specified parameter eps ( squared distance ). Order of the points renains the same.
		/// </summary>
		/// <param name="eps">Squared distance for judgement of proximity of points.</param>
		public void RemoveDuplicates ( double eps )
		{
			// Earlier points are kept and later near-duplicates are removed. The result can depend
			// on order when points form chains.
			for ( var i = 0; i < Count - 1; i++ )
				for ( var j = i + 1; j < Count; j++ )
				{
					if ( this [ i ].DistanceSqr ( this [ j ] ) < eps )
					{
						RemoveAt ( j );
						// Step back so the element shifted into slot j is compared again.
						j--;
					}
				}
		}

		/// <summary>
		/// Returns minimum x
		/// </summary>
		/// <returns></returns>
		public double GetMinX ( )
		{
			if ( Count == 0 )
				return double.NaN;

			var minX = this [ 0 ].X;
			for ( var i = 1; i < Count; i++ )
			{
				// A NaN coordinate never wins these comparisons, unless it is at index 0, where it
				// stays as the result.
				if ( minX > this [ i ].X )
					minX = this [ i ].X;
			}
			return minX;
		}

		/// <summary>
		/// Returns min y
		/// </summary>
		/// <returns></returns>
		public double GetMinY ( )
		{
			if ( Count == 0 )
				return double.NaN;

			var minY = this [ 0 ].Y;
			for ( var i = 1; i < Count; i++ )
			{
				if ( minY > this [ i ].Y )
					minY = this [ i ].Y;
			}
			return minY;
		}

		/// <summary>
		/// Returns max x
		/// </summary>
		/// <returns></returns>
		public double GetMaxX ( )
		{
			if ( Count == 0 )
				return double.NaN;

			var maxX = this [ 0 ].X;
			for ( var i = 1; i < Count; i++ )
			{
				if ( maxX < this [ i ].X )
					maxX = this [ i ].X;
			}
			return maxX;
		}

		/// <summary>
		/// Returns max y
		/// </summary>
		/// <returns></returns>
		public double GetMaxY ( )
		{
			if ( Count == 0 )
				return double.NaN;

			var maxY = this [ 0 ].Y;
			for ( var i = 1; i < Count; i++ )
			{
				if ( maxY < this [ i ].Y )
					maxY = this [ i ].Y;
			}
			return maxY;
		}
	}
}
