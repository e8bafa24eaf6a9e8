/*
 * A no-op ITransform3D kept as one shared instance: each Transform overload returns its argument
 * unchanged and IsIdentity always reports true. Its matrix comes from the default Matrix4D
 * constructor, is exposed through the static Matrix property, and is returned by BuildMatrix.
 */
using System;
using Priteza.Geom2D;

namespace Priteza.Geom3D.Objects3d
{
	/// <summary>
	/// Identity geometry transformation.
	/// </summary>
	[Serializable]
	public class IdentityTransform : ITransform3D
	{
		private static IdentityTransform m_instance = new IdentityTransform();

		#region default constructors
    private Matrix4D m_matrix = new Matrix4D();

    /// <summary>
    /// The private constructor leaves Instance and Clone as the only ways to obtain an object.
    /// </summary>
    private IdentityTransform()
    {
    }
	  #endregion default constructors

    public static IdentityTransform Instance
    {
	    get { return m_instance; }
    }

    public static Matrix4D Matrix
    {
      get { return Instance.m_matrix; }
    }

    public Point3D Transform(Point3D p)
		{
			return p;
		}

		public Point3DF Transform(Point3DF p)
		{
			return p;
		}

		public Vector3D Transform(Vector3D v)
		{
			return v;
		}

		public Vector3DF Transform(Vector3DF v)
		{
			return v;
		}

    public Matrix4D BuildMatrix()
    {
      Matrix4D matrix = m_matrix;
      return matrix;
    }

    public ITransform3D Clone()
    {
      // MemberwiseClone would share the matrix field, so the copy is given its own m_matrix from
      // Matrix4D.Clone.
      IdentityTransform transform = (IdentityTransform)this.MemberwiseClone();
      transform.m_matrix = this.m_matrix.Clone();
      return transform;
    }

    public bool IsIdentity()
    {
      return true;
    }
  }
}
