using System;
using System.Collections.Generic;

namespace Priteza.Geom2D
{
	/// <summary>
	/// Straight line whose inner points are stored as distances from P1 along the line.
	/// </summary>
	[Serializable]
	public class ChainStreightLine2D : StreightLine2D, IChainLine
	{
		#region Constructor
		/// <summary>
		/// Create an instance of chain stright line defined by begin and end of it.
		/// </summary>
		/// <param name="start">Begin point of stright line.</param>
		/// <param name="end">End point of stright line.</param>
		public ChainStreightLine2D(Point2D start, Point2D end)
			: base(start, end)
		{
		}
		#endregion

		#region IChainLine implements methods
		/// <summary>
		/// Count of inner points. 
		/// Doesn't include the first and the last point of stright line
		/// </summary>
		public int InnerPointsCount { get { return m_distances.Count; } }
		/// <summary>
		/// Kept sorted ascending by AddPoint, except after inserts for negative distances.
		/// </summary>
		private List<double> m_distances = new List<double>();

		/// <summary>
		/// Return the innere points of stright line
		/// </summary>
		/// <returns>Innere points of chain stright line</returns>
		public List<Point2D> GetInnerPoints()
		{
			List<Point2D> ret = new List<Point2D>();
			Vector2D v = this.Vector;
			// Unit vector, so each stored distance is a length along the line.
			v.Normalize();
			foreach (double d in m_distances)
			{
				ret.Add(this.P1 + d*v);
			}
			return ret;
		}

		/// <summary>
		/// Return all points of stright line.
		/// </summary>
		/// <returns>All points of chain stright line</returns>
		public List<Point2D> GetAllPoints()
		{
			List<Point2D> ret = GetInnerPoints(); 
			ret.Insert(0, P1);
			ret.Add(P2);
			return ret;
		}

		/// <summary>
		/// Add new inside point to chain line.
		/// </summary>
		/// <param name="distance">Distance from P1.</param>
		public void AddPoint(double distance)
		{
			// A negative distance moves P1 back; one past the end moves P2 forward, so the line
			// grows.
			double l = this.SegmentLength();
			Vector2D v = this.GetNormalizedVector();
			if (distance < 0)
			{
				// Example: P1 at 0 and distance -2 moves P1 to -2, storing the old P1 at 2 and
				// adding 2 to the other distances.
				double d = Math.Abs(distance);
				m_distances.Insert(0, d);
				this.P1 += distance * v;
				for (int i = 1; i < m_distances.Count; i++)
				{
					m_distances[i] = m_distances[i] + d;
				}
				return;
			}
			if (distance > l)
			{
				// The old P2 becomes an inner point at the old length l.
				m_distances.Add(l);
				P2 = P1 + distance * v;
			}
			else
			{
				m_distances.Add(distance);
			}
			m_distances.Sort();
		}

		/// <summary>
		/// Remove point from list of inside points.
		/// </summary>
		/// <param name="index">Index of point.</param>
		public void RemovePoint(int index)
		{
			// Negative indexes are left to the list, which throws too.
			if (index >= this.InnerPointsCount)
				throw new ArgumentOutOfRangeException("index of point");
			m_distances.RemoveAt(index);
		}

		/// <summary>
		/// Remove points from list of inside points.
		/// </summary>
		public void RemovePoint(Point2D p)
		{
			for (int i = this.InnerPointsCount - 1; i >= 0; i--)
			{
				// Matches only on distance from P1 within 0.001, so any point at that distance
				// matches; the highest index is removed.
				if (Math.Abs(P1.Distance(p) - this.m_distances[i]) < 0.001)
				{
					this.m_distances.RemoveAt(i);
					return;
				}
			}
		}

		/// <summary>
		/// Remove all points.
		/// </summary>
		public void RemoveInsidePoints()
		{
			m_distances.Clear();
		}
		#endregion
	}
}
