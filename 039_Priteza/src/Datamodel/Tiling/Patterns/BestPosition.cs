/*
 * Pairs a numeric weight with a 2D shift as one mutable, serializable value.
 */
using System;
using System.Drawing;

namespace Priteza.Datamodel.Tiling.Patterns
{
	[Serializable]
	public struct BestPosition
	{
		/// <summary>
		/// Pull code keeps the strongest magnet attraction here and replaces it only with a larger
		/// one.
		/// </summary>
		public double m_weight;
		/// <summary>
		/// Offset from the pulled magnet to the attracting magnet for that strongest match.
		/// </summary>
		public PointF m_shift;

		public BestPosition(double waight, PointF shift)
		{
			m_weight = waight;
			m_shift = shift;
		}
	}
}
