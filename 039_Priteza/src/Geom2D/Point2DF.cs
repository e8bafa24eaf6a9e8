using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using Priteza.Geom3D;


namespace Priteza.Geom2D
{
	/// <summary>
	/// 2D point defined by two floats.
	/// </summary>
	[ Serializable ]
	[ DebuggerDisplay ( "({X.ToString(\"F2\")},{Y.ToString(\"F2\")})" ) ]
	public struct Point2DF
	{
		private float m_x;
		private float m_y;


		#region STATICs
		/// <summary>
		/// Test whether the Point2DF is NaN.
		/// </summary>
		/// <param name="p">Point.</param>
		/// <returns></returns>
		public static bool IsNaN ( Point2DF p )
		{
			// Unlike Point2D, infinity does not count as NaN here.
			return float.IsNaN ( p.X ) || float.IsNaN ( p.Y );
		}
		#endregion

		/// <summary>
		/// Test whether the Point2DF is NaN.
		/// </summary>
		/// <returns></returns>
		public bool IsNaN ( ) { return IsNaN ( this ); }


		/// <summary>
		/// Coordinate X.
		/// </summary>
		public float X { get { return m_x; } set { m_x = value; } }


		/// <summary>
		/// Coordinate Y.
		/// </summary>
		public float Y { get { return m_y; } set { m_y = value; } }


		/// <summary>
		/// Indexer.
		/// </summary>
		/// <param name="index">0 = x, 1 = y.</param>
		/// <returns></returns>
		public float this [ int index ]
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
		/// Instantinates Point2DF as a clone of a given Point2DF.
		/// </summary>
		/// <param name="p">Point2DF to copy.</param>
		public Point2DF ( Point2DF p )
		{
			m_x = p.m_x;
			m_y = p.m_y;
		}

		/// <summary>
		/// Instantinates Point2DF as a clone of a given Point2D.
		/// </summary>
		/// <param name="p">Point2D to copy.</param>
		public Point2DF ( Point2D p )
		{
			m_x = (float) p.X;
			m_y = (float) p.Y;
		}

		/// <summary>
		/// Instantinates a new Point2DF with the given coordiates.
		/// </summary>
		/// <param name="x">Coordinate X.</param>
		/// <param name="y">Coordinate Y.</param>
		public Point2DF ( float x, float y )
		{
			m_x = x;
			m_y = y;
		}

		/// <summary>
		/// Zero Point2DF.
		/// </summary>
		public static readonly Point2DF Zero = new Point2DF ( );

		/// <summary>
		/// NaN Point2DF.
		/// </summary>
		public static readonly Point2DF NaN = new Point2DF ( float.NaN, float.NaN );
		#endregion


		#region operators

		#region Point2DF with Vector2D
		/// <summary>
		/// Subtracts two points.
		/// </summary>
		public static Vector2D operator - ( Point2DF p1, Point2DF p2 )
		{
			// The float difference is computed before the value widens to double in the Vector2D.
			return new Vector2D ( p1.X - p2.X, p1.Y - p2.Y );
		}
		#endregion

		#region equals + hash code
		/// <summary>
		/// Compares equality of two points.
		/// </summary>
		public static bool operator == ( Point2DF p1, Point2DF p2 )
		{
			// Exact float comparison. NaN points never compare equal.
			return ( p1.X == p2.X ) && ( p1.Y == p2.Y );
		}

		/// <summary>
		/// Compares equality of two points.
		/// </summary>
		public static bool operator != ( Point2DF p1, Point2DF p2 )
		{
			return !( p1.X == p2.X ) || !( p1.Y == p2.Y );
		}

		/// <summary>
		/// Compares equality of two points within the epsilon.
		/// </summary>
		public bool Equals ( Point2DF p, float epsilon )
		{
			// The float subtraction can lose precision for large coordinates before the epsilon
			// test.
			return Math.Abs ( X - p.X ) <= epsilon &&
				Math.Abs ( Y - p.Y ) <= epsilon;
		}

		/// <summary>
		/// Compares equality of two points.
		/// </summary>
		public override bool Equals ( object o )
		{
			bool result = false;
			if ( o is Point2DF )
			{
				result = this == ( Point2DF ) o;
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
			// Same hash scheme as Point2D, using float hash codes.
			return X.GetHashCode ( ) + 2 * Y.GetHashCode ( );
		}
		#endregion

		#region type converters
		/// <summary>
		/// Converts the point to a vector.
		/// </summary>
		public static explicit operator Vector2D ( Point2DF p )
		{
			return new Vector2D ( p.X, p.Y );
		}

		/// <summary>
		/// Converts the point to a Point3D.
		/// </summary>
		public Point3D AddZ ( float z )
		{
			// The float z widens exactly to Point3D's coordinates.
			return new Point3D ( X, Y, z );
		}

		/// <summary>
		/// Converts the point to a PointF.
		/// </summary>
		public static explicit operator PointF ( Point2DF p )
		{
			return new PointF ( p.X, p.Y );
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
		public static implicit operator Point2DF ( PointF p )
		{
			return new Point2DF ( p.X, p.Y );
		}
		#endregion
		#endregion
	}


	/// <summary>
	/// Point2DF collection.
	/// </summary>
	public class Point2DFCollection : List<Point2DF>
	{
		/// <summary>
		/// Adds a point to the collection.
		/// </summary>
		/// <param name="point"></param>
		/// <returns>Index of the added point.</returns>
		public new int Add ( Point2DF point )
		{
			// This hides List.Add so that the index is returned. The method is not virtual, so a
			// call through a List<Point2DF> reference does not return the index.
			base.Add ( point );
			return Count - 1;
		}

		/// <summary>
		/// Converts the collection to an array of PointFs.
		/// </summary>
		public PointF [ ] ToPointFArray ( )
		{
			var result = new PointF [ Count ];
			for ( var i = 0; i < Count; i++ )
				result [ i ] = new PointF ( this [ i ].X, this [ i ].Y );
			return result;
		}

		/// <summary>
		/// Creates a clone of the point2DF collection.
		/// </summary>
		/// <returns></returns>
		public Point2DFCollection Clone ( )
		{
			var result = new Point2DFCollection ( );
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
				// Floats are written without conversion, so the same layout as Point2DCollection
				// round-trips exactly.
				writer.Write ( p.X );
				writer.Write ( p.Y );
			}
		}

		/// <summary>
		/// Writes the collection to the given binaryWriter.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="half">Controls whether to write entire collection or half of the collection.</param>
		public void WriteTo ( System.IO.BinaryWriter writer, bool half )
		{
			// With half set, odd counts round down.
			WriteTo ( writer, half ? ( Count / 2 ) : Count );
		}

		/// <summary>
		/// Writes the collection to the given binaryWriter.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="count">Amount of points to write.</param>
		public void WriteTo ( System.IO.BinaryWriter writer, int count )
		{
			// The count must not exceed Count, or the indexer throws after the header has been
			// written.
			writer.Write ( count );
			for ( var i = 0; i < count; i++ )
			{
				var p = this [ i ];
				writer.Write ( p.X );
				writer.Write ( p.Y );
			}
		}

		/// <summary>
		/// Reads collection from the given reader.
		/// </summary>
		/// <param name="reader"></param>
		public void ReadFrom ( System.IO.BinaryReader reader )
		{
			// Points are appended to the existing contents.
			var count = reader.ReadInt32 ( );
			// Reserves room for every point at once. A negative or corrupt count makes the
			// Capacity setter throw before anything is read.
			Capacity = Count + count;
			for ( var i = 0; i < count; i++ )
			{
				// Arguments are evaluated left to right, so X is read before Y.
				Add ( new Point2DF ( reader.ReadSingle ( ), reader.ReadSingle ( ) ) );
			}
		}
		#endregion
	}
}
