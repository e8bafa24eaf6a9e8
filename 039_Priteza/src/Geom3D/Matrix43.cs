using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom3D
{
	/// <summary>
	/// Inverse projection matrix.
	/// </summary>
    public class Matrix43
    {
        private double[,] m_values;

        /// <summary>
        /// Constructs projection matrix on the base of projection plane base point and base vectors.
        /// </summary>
        /// <param name="basePoint"></param>
        /// <param name="ortX"></param>
        /// <param name="ortY"></param>
        public Matrix43(Point3D basePoint, Vector3D ortX, Vector3D ortY)
        {
            // Columns are ortX and ortY, and the last row holds -base·ort. Then (p - base)·ort
            // gives the plane coordinates. This needs orthonormal base vectors to invert Matrix34.
            m_values = new double[4, 2] {{ortX.X, ortY.X}, {ortX.Y, ortY.Y}, {ortX.Z, ortY.Z}, {-basePoint.GetVector()*ortX, -basePoint.GetVector()*ortY}};
        }

        private Matrix43()
        {
            m_values = new double[4,2];
        }

        /// <summary>
        /// Matrix elements accessor.
        /// </summary>
        public double this[int row, int col]
        {
            get
            {
                // The third column is implicit, (0,0,0,1), and cannot be written.
                if( col == 2 )
                {
                    return row == 3 ? 1 : 0;
                }
                return m_values[row, col];
            }
            set
            {
                m_values[row, col] = value;
            }
        }

        /// <summary>
        /// Multiplies matrices.
        /// </summary>
        /// <param name="m1"></param>
        /// <param name="m2"></param>
        /// <returns></returns>
        public static Matrix43 operator *( Matrix4D m1, Matrix43 m2 )
        {
            Matrix43 result = new Matrix43();

            // The rotation rows apply to the first three rows. The translation row of m1 is pushed
            // through and added to m2's offset row.
            for( int i = 0; i < 3; i++ )
            {
                for( int j = 0; j < 2; j++ )
                {
                    double val = 0;
                    for( int k = 0; k < 3; k++ )
                    {
                        val += m1[i, k]*m2[k, j];
                    }

                    result[i,j] = val;
                }
            }

            for( int j = 0; j < 2; j++ )
            {
                double val = 0;
                for( int k = 0; k < 3; k++ )
                {
                    val += m1[3,k]*m2[k,j];
                }

                result[3,j] = val + m2[3,j];
            }

            return result;
        }

        /// <summary>
        /// Transforms a 3d point.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public Point2D Transform(Point3D p)
        {
            return new Point2D( p.X*m_values[0, 0] + p.Y*m_values[1, 0] + p.Z*m_values[2, 0] + m_values[3, 0],
                                p.X*m_values[0, 1] + p.Y*m_values[1, 1] + p.Z*m_values[2, 1] + m_values[3, 1] );
        }
    }
}
