/*
 * Stores an affine 3D transform as a 4×3 array of doubles. Rows 0–2 hold the linear part and row 3
 * the translation, while the indexer supplies a fixed fourth column (0,0,0,1). Points and vectors
 * are row vectors multiplied on the left, so points get the linear part plus row 3 and vectors get
 * the linear part only. Translate, Scale and Rotate build a matrix with a static Build method and
 * fold it in through Transform(Matrix4D), so each new step acts on points before everything
 * already stored.
 */
using System;
using Priteza.Datamodel.Common;

namespace Priteza.Geom3D {

	[Serializable]
	[System.Diagnostics.DebuggerDisplayAttribute("([{m_values[0,0].ToString(\"F2\")},{m_values[0,1].ToString(\"F2\")},{m_values[0,2].ToString(\"F2\")}][{m_values[1,0].ToString(\"F2\")},{m_values[1,1].ToString(\"F2\")},{m_values[1,2].ToString(\"F2\")}][{m_values[2,0].ToString(\"F2\")},{m_values[2,1].ToString(\"F2\")},{m_values[2,2].ToString(\"F2\")}][{m_values[3,0].ToString(\"F2\")},{m_values[3,1].ToString(\"F2\")},{m_values[3,2].ToString(\"F2\")}])")]
	public class Matrix4D: ITransform3D {
		public Matrix4D() {
			this.m_values = new Double[,] {
			                    {1,0,0},
			                    {0,1,0},
			                    {0,0,1},
			                    {0,0,0}};
		}

		public Matrix4D( Double scale ) {
			this.m_values = new Double[,] {
			                    {scale, 0,   0},
			                    {0,     scale, 0},
			                    {0,     0,   scale},
			                    {0,     0,     0}
			                };
		}

		public Matrix4D( Double dx, Double dy, Double dz ) {
			this.m_values = new Double[,] {
			                    {1,0,0},
			                    {0,1,0},
			                    {0,0,1},
			                    {dx,dy,dz}};
		}

		public Matrix4D( Double a11, Double a12, Double a13,
		                 Double a21, Double a22, Double a23,
		                 Double a31, Double a32, Double a33,
		                 Double a41, Double a42, Double a43 ) {
			this.m_values = new Double[,] {
			                    {a11, a12, a13},
			                    {a21, a22, a23},
			                    {a31, a32, a33},
			                    {a41, a42, a43}};
		}

		public Matrix4D( Double a11, Double a12, Double a13,
		                 Double a21, Double a22, Double a23,
		                 Double a31, Double a32, Double a33 ) {
			m_values = new Double[,] {
			               {a11, a12, a13},
			               {a21, a22, a23},
			               {a31, a32, a33},
			               {0, 0, 0}
			           };
		}

		private Double[,] m_values;

		public Double this[int row, int col] {
			get {
				// Column 3 is made up here as the homogeneous column, 1 at [3,3] and 0 elsewhere,
				// so callers can read the matrix as 4×4 although only 4×3 is stored.
				return (col == 3) ? ((row == 3) ? 1 : 0) : m_values[row, col];
			}
			set {
				m_values[row, col] = value;
			}
		}

		internal void Lock() {
		}

		/// <summary>
		/// Component i is p dotted with column i of the linear part, plus row 3. With the
		/// translation constructor (1,2,3), point (1,1,1) becomes (2,3,4).
		/// </summary>
		public Point3D Transform( Point3D p ) {
			Point3D np = new Point3D();
			for( int i = 0; i < 3; i++ ) {
				Double sum = 0;
				for( int j = 0; j < 3; j++ )
					sum += p[j] * this[j, i];
				np[i] = sum + this[3, i];
			}
			return np;
		}

		public Point3DF Transform( Point3DF p ) {
			return new Point3DF( Transform( new Point3D( p ) ) );
		}

		/// <summary>
		/// Same product without row 3, so directions are rotated and scaled but never moved.
		/// </summary>
		public Vector3D Transform( Vector3D v ) {
			Vector3D vres = new Vector3D();
			for( int i = 0; i < 3; i++ ) {
				Double sum = 0;
				for( int j = 0; j < 3; j++ )
					sum += v[j] * this[j, i];
				vres[i] = sum;
			}
			return vres;

		}

		public Vector3DF Transform( Vector3DF v ) {
			return new Vector3DF( Transform( new Vector3D( v ) ) );
		}

		/// <summary>
		/// Returns this very instance, so changes made through the result change this matrix.
		/// </summary>
		public Matrix4D BuildMatrix() {
			return this;
		}

		/// <summary>
		/// Homogeneous product m2·m1 under the row-vector rule, so the result applies m2 first and
		/// then m1. Row 3 is m2's translation pushed through m1's linear part, plus m1's own
		/// translation.
		/// </summary>
		public static Matrix4D operator *( Matrix4D m1, Matrix4D m2 ) {
			Matrix4D m = new Matrix4D();
			for( int j = 0; j < 3; j++ )
				for( int i = 0; i < 3; i++ ) {
					Double sum = 0;
					for( int k = 0; k < 3; k++ )
						sum += m1[k, i] * m2[j, k];
					m[j, i] = sum;
				}
			for( int i = 0; i < 3; i++ ) {
				Double sum = 0;
				for( int k = 0; k < 3; k++ )
					sum += m1[k, i] * m2[3, k];
				m[3, i] = sum + m1[3, i];
			}
			return m;
		}

		/// <summary>
		/// Same arithmetic as operator * with this as m1. It writes into a fresh array that
		/// replaces m_values only at the end, so entries still being read stay intact, even when m
		/// is this. Example: after Translate(1,0,0) then Scale(2), point (1,0,0) is first scaled to
		/// (2,0,0) and then moved to (3,0,0).
		/// </summary>
		public void Transform( Matrix4D m ) {
			Double[,] tm1 = m_values;
			Double[,] tm2 = m.m_values;
			Double[,] tm = new Double[4, 3];

			for( int j = 0; j < 3; j++ )
				for( int i = 0; i < 3; i++ ) {
					Double sum = 0;
					for( int k = 0; k < 3; k++ )
						sum += tm1[k, i] * tm2[j, k];
					tm[j, i] = sum;
				}

			for( int i = 0; i < 3; i++ ) {
				Double sum = 0;
				for( int k = 0; k < 3; k++ )
					sum += tm1[k, i] * tm2[3, k];
				tm[3, i] = sum + tm1[3, i];
			}

			m_values = tm;
		}

		public void Translate( Double dx, Double dy, Double dz ) {
			Matrix4D btm = BuildTranslation( dx, dy, dz );
			Transform( btm );
		}

		public static Matrix4D BuildTranslation( Double dx, Double dy, Double dz ) {
			Matrix4D btm = new Matrix4D( dx, dy, dz );
			return btm;
		}

		public void Scale( Double scaleX, Double scaleY, Double scaleZ ) {
			Matrix4D bsc = BuildScale( scaleX, scaleY, scaleZ );
			Transform( bsc );
		}

		public static Matrix4D BuildScale( Double scaleX, Double scaleY, Double scaleZ ) {
			return new Matrix4D() { [0, 0] = scaleX, [1, 1] = scaleY, [2, 2] = scaleZ };
		}

		public void Scale( Double value ) {
			Matrix4D bsc = BuildScale( value );
			Transform( bsc );
		}

		public static Matrix4D BuildScale( Double scale ) {
			Matrix4D m = new Matrix4D( scale );
			return m;
		}

		public void Rotate( Double rotX, Double rotY, Double rotZ, Double rotAngle ) {
			Matrix4D brt = BuildRotation( rotX, rotY, rotZ, rotAngle );
			Transform( brt );
		}

		/// <summary>
		/// Each call pre-applies its rotation, so points turn about Z first, then Y, then X, then
		/// go through the earlier transform.
		/// </summary>
		public void Rotate( Double ortXAngle, Double ortYAngle, Double ortZAngle ) {
			RotateX( ortXAngle );
			RotateY( ortYAngle );
			RotateZ( ortZAngle );
		}

		public void RotateX( Double angle ) {
			Rotate( 1, 0, 0, angle );
		}

		public static Matrix4D BuildRotationX( Double angle ) {
			return BuildRotation( 1, 0, 0, angle );
		}

		public void RotateY( Double angle ) {
			Rotate( 0, 1, 0, angle );
		}

		public static Matrix4D BuildRotationY( Double angle ) {
			return BuildRotation( 0, 1, 0, angle );
		}

		public void RotateZ( Double angle ) {
			Rotate( 0, 0, 1, angle );
		}

		public static Matrix4D BuildRotationZ( Double angle ) {
			return BuildRotation( 0, 0, 1, angle );
		}

		/// <summary>
		/// Axis-angle rotation with the angle in radians. The diagonal form x²+(1−x²)cos holds only
		/// for a unit axis, which is why the Vector3D overload normalizes first. Axis (0,0,1) with
		/// angle π/2 gives rows (0,−1,0), (1,0,0), (0,0,1), which send point (1,0,0) to (0,−1,0).
		/// </summary>
		public static Matrix4D BuildRotation( Double rotX, Double rotY, Double rotZ, Double rotAngle ) {
			Double tc = Math.Cos( rotAngle );
			Double ts = Math.Sin( rotAngle );
			return new Matrix4D( rotX * rotX + ( 1 - rotX * rotX ) * tc, rotX * rotY * ( 1 - tc ) - rotZ * ts, rotX * rotZ * ( 1 - tc ) + rotY * ts,
								 rotX * rotY * ( 1 - tc ) + rotZ * ts, rotY * rotY + ( 1 - rotY * rotY ) * tc, rotY * rotZ * ( 1 - tc ) - rotX * ts,
								 rotX * rotZ * ( 1 - tc ) - rotY * ts, rotY * rotZ * ( 1 - tc ) + rotX * ts, rotZ * rotZ + ( 1 - rotZ * rotZ ) * tc );
		}

		public static Matrix4D BuildRotation( Vector3D v, Double rotAngle ) {
			v.Normalize();
			return BuildRotation( v.X, v.Y, v.Z, rotAngle );
		}

		/// <summary>
		/// Returns null when the 3×3 determinant is below 1e-10 in magnitude. Otherwise each entry,
		/// translation row included, is a transposed cofactor divided by det. Because the implied
		/// fourth column is (0,0,0,1), the 4×4 determinant equals the 3×3 one.
		/// </summary>
		public Matrix4D Inverse {
			get {
				Double det = Determinant;
				if( Math.Abs( det ) < 1e-10 )
					return null;

				Double det1 = 1 / det;

				Matrix4D m = new Matrix4D();
				for( int i = 0; i < 4; i++ )
					for( int j = 0; j < 3; j++ )
						m[i, j] = det1 * AlgebrjichneDopovnennia( j, i );
				return m;
			}
		}

		public static Double Det( Double a, Double b, Double c,
									   Double d, Double e, Double f,
									   Double g, Double h, Double j ) {
			return a * ( ( e * j ) - ( h * f ) ) - b * ( ( d * j ) - ( g * f ) ) + c * ( ( d * h ) - ( e * g ) );
		}

		public Double Determinant {
			get {
				return Det( this[0, 0], this[0, 1], this[0, 2], this[1, 0], this[1, 1], this[1, 2], this[2, 0], this[2, 1], this[2, 2] );
			}
		}


		/**
			Вычисляет алгебраическое дополнение элементам с индексами
			row и col.
		*/
		private Double AlgebrjichneDopovnennia( int row, int col ) {
			// r1 and r2 are the two rows left once row is removed, and sgn starts as (−1)^row. Row
			// 3 is rejected, and Inverse only passes rows 0–2.
			int sgn, r1, r2;
			switch( row ) {
				case 0:
					r1 = 1;
					r2 = 2;
					sgn = 1;
					break;
				case 1:
					r1 = 0;
					r2 = 2;
					sgn = -1;
					break;
				case 2:
					r1 = 0;
					r2 = 1;
					sgn = 1;
					break;
				default:
					throw new ArgumentException( "row = " + row );
			}

			// For a linear entry, the homogeneous minor has a single 1 in its last column, so it
			// reduces to the 2×2 minor of rows r1, r2 and the two remaining columns. sgn becomes
			// (−1)^(row+col).
			if( col < 3 ) {
				int c1, c2;
				switch( col ) {
					case 0:
						c1 = 1;
						c2 = 2;
						break;
					case 1:
						c1 = 0;
						c2 = 2;
						sgn *= -1;
						break;
					case 2:
						c1 = 0;
						c2 = 1;
						break;
					default:
						throw new ArgumentException( "col = " + col );
				}
				return sgn * ( m_values[r1, c1] * m_values[r2, c2] - m_values[r1, c2] * m_values[r2, c1] );
			} else {

				// For column 3 the minor is rows r1, r2 and 3 over columns 0–2. It is passed to
				// Det transposed, which leaves its value unchanged, and the sign is (−1)^(row+3).
				sgn *= -1;
				return sgn * Det( this[r1, 0], this[r2, 0], this[3, 0],
								  this[r1, 1], this[r2, 1], this[3, 1],
								  this[r1, 2], this[r2, 2], this[3, 2] );
			}

		}

		#region ITransform3D Members

		ITransform3D ITransform3D.Clone() {
			return this.Clone();
		}

		#endregion

		public bool IsIdentity() {
			Double[,] m2 = Priteza.Geom3D.Objects3d.IdentityTransform.Matrix.m_values;
			for( int i = 0; i < 4; i++ )
				for( int j = 0; j < 3; j++ )
					if( Math.Abs( m_values[i, j] - m2[i, j] ) > 1e-05 )
						return false;
			return true;
		}

		public Matrix4D Clone() {
			Matrix4D m = new Matrix4D();
			m.Transform( this );
			return m;
		}

		/// <summary>
		/// Builds an orthonormal basis whose third row is −direction, so local Z maps to
		/// −direction; direction should be unit length, since d = dir.Z stands for the projection
		/// of Z onto dir. Z minus that projection is the first row, and dir × that row is the
		/// second. Example: direction (1,0,0) gives rows (0,0,1), (0,1,0), (−1,0,0).
		/// </summary>
		public static Matrix4D BuildRotationFromDirection( Vector3D direction ) {
			Vector3D dir = -direction;
			Matrix4D m = new Matrix4D();
			Vector3D vternal = new Vector3D( 0, 0, 1 );
			Vector3D normal;
			Double d = dir.Z;
			// When dir.Z is within 1e-9 of ±1, Z minus its projection is nearly zero and cannot be
			// normalized, so a fixed basis is used instead. For dir = (0,0,1) that basis is the
			// identity.
			if( d > -0.999999999 && d < 0.999999999 ) {
				vternal -= dir * d;
				vternal.Normalize();
				normal = Vector3D.Cross( dir, vternal );
			} else {
				vternal = new Vector3D( dir.Z, 0, -dir.X );
				normal = new Vector3D( 0, 1, 0 );
			}

			m[0, 0] = vternal.X; m[0, 1] = vternal.Y; m[0, 2] = vternal.Z;
			m[1, 0] = normal.X; m[1, 1] = normal.Y; m[1, 2] = normal.Z;
			m[2, 0] = dir.X; m[2, 1] = dir.Y; m[2, 2] = dir.Z;
			m[3, 0] = 0; m[3, 1] = 0; m[3, 2] = 0;
			return m;
		}

		/// <summary>
		/// Проверяет, совпадает ли матрица с данной. Критерий - разница не больше 1.0e-5. 
		/// Также поддерживает <code>null</code>
		/// </summary>
		/// <param name="m">Проверяемая матрица</param>
		/// <returns>true, если совпадают</returns>
		public bool EqualMatrix( Matrix4D m ) {
			if( m == null )
				return false;
			Double[,] m2 = m.m_values;
			for( int i = 0; i < 4; i++ )
				for( int j = 0; j < 3; j++ )
					if( Math.Abs( m_values[i, j] - m2[i, j] ) > 1e-05 )
						return false;
			return true;
		}
	}

}
