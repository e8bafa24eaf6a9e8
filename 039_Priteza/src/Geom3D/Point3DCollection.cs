/*
 * Writes a list of points as an Int32 count followed by X, Y and Z as Single for each point, so
 * double precision is lost on the round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Priteza.Geom3D {
	public class Point3DCollection : List<Point3D> {
		public void WriteTo( BinaryWriter writer ) {
			writer.Write( Count );
			foreach( Point3D point in this ) {
				writer.Write( ( Single )point.X );
				writer.Write( ( Single )point.Y );
				writer.Write( ( Single )point.Z );
			}
		}

		public void WriteTo( BinaryWriter writer, Boolean half ) {
			// Integer division: with 5 points the half form writes 2.
			this.WriteTo( writer, half ? Count / 2 : Count );
		}

		public void WriteTo( BinaryWriter writer, Int32 count ) {
			writer.Write( count );
			for( Int32 i = 0; i < count; i++ ) {
				Point3D point = this[ i ];
				writer.Write( ( Single )point.X );
				writer.Write( ( Single )point.Y );
				writer.Write( ( Single )point.Z );
			}
		}

		public void ReadFrom( BinaryReader reader ) {
			Int32 count = reader.ReadInt32();
			for( Int32 i = 0; i < count; i++ ) {
				// Arguments are evaluated left to right, so the reads come in X, Y, Z order.
				// Points are appended to any existing contents.
				this. Add( new Point3D( reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle() ) );
			}
		}

		public static Boolean ContainsNaNValues( Point3D[] points ) {
			foreach( Point3D point in points ) {
				if( point.IsNaN() )
					return true;
			}
			return false;
		} 
	}
}
