/*
 * Holds everything needed to rebuild one corner edge later: the edge, three plane surfaces and a
 * set of edges. RestoreEdge passes them back to the edge's Restore method. The constructor rejects
 * any null argument with ArgumentNullException. It puts the given edges into a collection of its
 * own instead of keeping the caller's collection object.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;

namespace Priteza.Datamodel.ExternalManagment.SerializingManager
{
	public class CornerEdgeRestoreData
	{
		#region Variables

		CornerEdge m_edge;
		PlaneSurface m_surface1;
		PlaneSurface m_surface2;
		PlaneSurface m_surface3;

		EdgeCollection m_edges;

		#endregion Variables

		#region Constructors and Destructor

		public CornerEdgeRestoreData(CornerEdge edge, PlaneSurface s1, PlaneSurface s2, PlaneSurface s3, EdgeCollection edges)
		{
			if (edge == null) {
				throw new System.ArgumentNullException("edge");
			}
			if (s1 == null) {
				throw new System.ArgumentNullException("s1");
			}
			if (s2 == null) {
				throw new System.ArgumentNullException("s2");
			}
			if (s3 == null) {
				throw new System.ArgumentNullException("s3");
			}
			if (edges == null) {
				throw new System.ArgumentNullException("edges");
			}

			m_edge = edge;
			m_surface1 = s1;
			m_surface2 = s2;
			m_surface3 = s3;
			// A separate collection is filled so that adding to or removing from the caller's
			// collection after construction does not change the set later handed to Restore.
			m_edges = new EdgeCollection();
			m_edges.AddRange(edges);
		}

		#endregion

		#region Public Properties

		public CornerEdge Edge {
			get { return m_edge; }
		}

		public PlaneSurface Surface1 {
			get { return m_surface1; }
		}

		public PlaneSurface Surface2 {
			get { return m_surface2; }
		}

		public PlaneSurface Surface3 {
			get { return m_surface3; }
		}

		public EdgeCollection Edges {
			get  { return m_edges; }
		}

		#endregion

		/// <summary>
		/// Surfaces go to Restore in the same order they were given to the constructor, so swapping
		/// s1, s2 or s3 at the call site changes what Restore receives.
		/// </summary>
		public void RestoreEdge()
		{
			Edge.Restore(Surface1, Surface2, Surface3, Edges);
		}
	}
}
