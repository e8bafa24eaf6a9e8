using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom3D
{
	/// <summary>
	/// Projection matrix.
	/// Used to transform 3d points via projection on a custom plane with arbitrary orientation.
	/// The plane is defined by base point and two ortogonal base vectors.
	/// </summary>
    public class Matrix34
    {
        private double[,] m_values;

        /// <summary>
        /// Constructs a projection matrix on the base of base point and base vectors.
        /// </summary>
        /// <param name="basePoint">plane base point</param>
        /// <param name="ortX">first plane base orthogonal vector</param>
        /// <param name="ortY">second plane base orthogonal vector</param>
        public Matrix34(Point3D basePoint, Vector3D ortX, Vector3D ortY)
        {
            // Row 0 is ortX, row 1 is ortY and row 2 is the base point. An implicit fourth column
            // of (0,0,1) makes it a 3x4 affine map from plane coordinates to 3D.
            m_values = new double[3,3]{{ortX.X, ortX.Y, ortX.Z}, {ortY.X, ortY.Y, ortY.Z}, {basePoint.X, basePoint.Y, basePoint.Z}};
        }

        private Matrix34()
        {
            m_values = new double[3, 3];
        }

        /// <summary>
        /// Matrix element accessor.
        /// </summary>
        public double this[int row, int col]
        {
            get
            {
                // The fourth column is implicit and cannot be written.
                if( col == 3 )
                {
                    return row == 2 ? 1 : 0;
                }
                return m_values[row, col];
            }
            set
            {
                m_values[row, col] = value;
            }
        }

        /// <summary>
        /// Multiply matrices
        /// </summary>
        /// <param name="m1"></param>
        /// <param name="m2"></param>
        /// <returns></returns>
        public static Matrix34 operator *( Matrix34 m1, Matrix4D m2 )
        {
            Matrix34 result = new Matrix34();

            // The two basis rows transform as directions. The base-point row also adds the
            // translation row, m2[3], of the Matrix4D.
            for( int i = 0; i < 2; ++i )
            {
                for( int j = 0; j < 3; ++j )
                {
                    double val = 0;
                    for( int k = 0; k < 3; ++k )
                    {
                        val += m1[i,k]*m2[k,j];
                    }

                    result[i,j] = val;
                }
            }

            for( int j =0; j < 3; j++ )
            {
                double val = 0;
                for( int k = 0; k < 3; k++ )
                {
                    val += m1[2,k]*m2[k,j];
                }

                result[2, j] = val + m2[3, j];
            }

            return result;
        }

        /// <summary>
        /// Multiply matrices
        /// </summary>
        /// <param name="m1"></param>
        /// <param name="m2"></param>
        /// <returns></returns>
        public static AffineTransform operator *(Matrix34 m1, Matrix43 m2)
        {
            // Chains plane-to-3D with 3D-to-plane into a 2D affine map. Only the first two columns
            // of Matrix43 are used.
            var result = new double[2, 2];

            for (int i = 0; i < 2; ++i)
            {
                for (int j = 0; j < 2; ++j)
                {
                    double val = 0;
                    for (int k = 0; k < 3; ++k)
                    {
                        val += m1[i, k] * m2[k, j];
                    }

                    result[i, j] = val;
                }
            }

            var trans = new double[2];

            for (int j = 0; j < 2; j++)
            {
                double val = 0;
                for (int k = 0; k < 3; k++)
                {
                    val += m1[2, k] * m2[k, j];
                }

                trans[j] = val + m2[3, j];
            }

            return new AffineTransform(result[0, 0], result[1, 0], result[0, 1], result[1, 1], trans[0], trans[1]);
        }

        public Point3D Transform(Point2D p)
        {
            return new Point3D(p.X * m_values[0, 0] + p.Y * m_values[1, 0] + m_values[2, 0],
                               p.X * m_values[0, 1] + p.Y * m_values[1, 1] + m_values[2, 1],
                               p.X * m_values[0, 2] + p.Y * m_values[1, 2] + m_values[2, 2]);
        }
    } 
}
