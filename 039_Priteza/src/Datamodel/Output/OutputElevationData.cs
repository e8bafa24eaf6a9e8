using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Output
{
	/// <summary>
	/// The projection line of an elevation page: the segments the elevation is cut along and the
	/// name shown at its ends.
	/// </summary>
	[Serializable]
	public class OutputElevationData : AbstractChild
	{
		private List<Segment2D> m_segments = new List<Segment2D>();
		private bool m_modified;
		private string m_name;

		public OutputElevationData()
		{
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public List<Segment2D> Segments
		{
			get { return m_segments; }
		}

		public void SetSegments(List<Segment2D> segments)
		{
			m_segments = segments ?? new List<Segment2D>();
		}

		/// <summary>
		/// True once the user changed the segments by hand.
		/// </summary>
		public bool Modified
		{
			get { return m_modified; }
			set { m_modified = value; }
		}

		/// <summary>
		/// Unit vector along the line from the first to the last point, as the marks' end knots take
		/// it (they look towards its normal); zero without segments.
		/// </summary>
		public Vector2D GetDirection()
		{
			if (m_segments.Count == 0)
				return new Vector2D(0, 0);
			Vector2D direction = new Vector2D(m_segments[0].P1, m_segments[m_segments.Count - 1].P2);
			direction.Normalize();
			return direction;
		}

		#region Serialization
		protected OutputElevationData(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_segments = (List<Segment2D>)info.GetValue("m_segments", typeof(List<Segment2D>));
			m_modified = info.GetBoolean("m_modified");
			m_name = info.GetString("m_name");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_segments", m_segments);
			info.AddValue("m_modified", m_modified);
			info.AddValue("m_name", m_name);
		}
		#endregion

		#region Cloning
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new OutputElevationData(this, mapDict);
		}

		private OutputElevationData(OutputElevationData s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			foreach (Segment2D segment in s.m_segments)
				m_segments.Add(segment.Clone());
			m_modified = s.m_modified;
			m_name = s.m_name;
		}
		#endregion
	}
}
