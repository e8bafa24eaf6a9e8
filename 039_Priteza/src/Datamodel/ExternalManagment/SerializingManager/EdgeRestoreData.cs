/*
 * Records an edge together with the corner edges at its start and end, so the link can be rebuilt
 * later by calling Edge.Restore(start, end). All three references are required, and the
 * constructor throws ArgumentNullException for any of them that is null.
 */
using Priteza.Datamodel.Architect.Edges;

namespace Priteza.Datamodel.ExternalManagment.SerializingManager
{
	public class EdgeRestoreData
	{
		#region Variables

		Edge m_edge;
		CornerEdge m_start;
		CornerEdge m_end;

		#endregion Variables

		#region Constructors and Destructor

		public EdgeRestoreData(Edge edge, CornerEdge start, CornerEdge end)
		{
			if(edge == null) {
				throw new System.ArgumentNullException("edge");
			}
			if(start == null) {
				throw new System.ArgumentNullException("start");
			}
			if (end == null) {
				throw new System.ArgumentNullException("end");
			}

			m_edge = edge;
			m_start = start;
			m_end = end;
		}

		#endregion

		#region Public Properties

		public Edge Edge {
			get { return m_edge; }
		}

		public CornerEdge Start {
			get { return m_start; }
		}

		public CornerEdge End {
			get { return m_end; }
		}

		#endregion

		/// <summary>
		/// Start is passed first and End second, matching the constructor's argument order.
		/// </summary>
		public void RestoreEdge()
		{
			Edge.Restore(Start, End);
		}
	}
}
