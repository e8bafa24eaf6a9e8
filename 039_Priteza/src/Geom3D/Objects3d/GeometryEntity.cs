namespace Priteza.Geom3D.Objects3d
{
	/// <summary>
	/// This class represents generic kind of prototypes for roofs, obstacles, lines etc.
	/// </summary>
	public abstract class GeometryEntity
	{

		/// <summary>
		/// Null means the geometry has to be built again on the next read.
		/// </summary>
		private IndexedFaceSet m_geometryCache = null;

		/// <summary>
		/// Build runs on the first read after a change; later reads return the same instance until
		/// a setter invalidates it.
		/// </summary>
		public IndexedFaceSet Geometry
		{
			get
			{
				if ( m_geometryCache != null )
					return m_geometryCache;

				m_geometryCache = Build();

				return m_geometryCache;

			}
		}

		protected void InvalidateGeometry()
		{
			m_geometryCache = null;
		}

		protected GeometryEntity()
		{
		}

		/// <summary>
		/// Creates an geometrical shape from specified settings. 
		/// </summary>
		protected abstract IndexedFaceSet Build();

	}
}
