/*
 * Straight drawing line from P1 to P2 with a width, a colour, a style and flags for the end and
 * start arrowheads. Length and Direction are worked out from the two points on every read. Copy
 * goes through the copy constructor, which takes over each of these values and the base state.
 */
using Priteza.Datamodel.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System.Runtime.Serialization;
using System;
using System.Drawing;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.DraftElements.Lines
{
	/// <summary>
	/// Zeichnungselement vom OutputLine.
	/// </summary>
	[Serializable]
	public class OutputLine : DraftElement
	{
		private float m_width = 0.5f;
		private Color m_color = Color.Black;
		private bool m_enabledArrowhead = true;
		/// <summary>
		/// Newly built lines start with both arrowheads on, but a stream without the start flag
		/// reads it back as false.
		/// </summary>
		private bool m_enabledStartArrowhead = true;

		public OutputLine(AssociatedMode associatedMode, Point2D p1, Point2D p2)
			: base(associatedMode)
		{
			P1 = p1;
			P2 = p2;
		}

		protected OutputLine(OutputLine line)
			: base(line)
		{
			this.P1 = line.P1;
			this.P2 = line.P2;
			this.EnabledArrowhead = line.EnabledArrowhead;
			this.EnabledStartArrowhead = line.EnabledStartArrowhead;
			this.Width = line.Width;
			this.Color = line.Color;
			this.Style = line.Style;
		}

		public Point2D P1 { get; set; }

		public Point2D P2 { get; set; }

		/// <summary>
		/// Distance between the two points, so (0,0) to (3,4) gives 5.
		/// </summary>
		public double Length { get { return P1.Distance(P2); } }

		public OutputLineStyle Style { get; set; }

		public Vector2D Direction
		{
			get
			{
				// The vector from P1 to P2 is scaled to unit length, so (0,0) to (3,4) yields
				// (0.6, 0.8).
				Vector2D v = new Vector2D(P1, P2);
				v.Normalize();

			    return v;
			}
		}

		public float Width
		{
			get
			{
				return m_width;
			}
			set
			{
				m_width = value;
			}
		}

		public Color Color
		{
			get
			{
				return m_color;
			}
			set
			{
				m_color = value;
			}
		}

		public bool EnabledArrowhead
		{
			get
			{
				return m_enabledArrowhead;
			}
			set
			{
				m_enabledArrowhead = value;
			}
		}

		public bool EnabledStartArrowhead
		{
			get
			{
				return m_enabledStartArrowhead;
			}
			set
			{
				m_enabledStartArrowhead = value;
			}
		}

		public override bool ReadOnly
		{
			get
			{
				return false;
			}
		}

		public override DraftElement Copy()
		{
			return new OutputLine(this);
		}

		protected OutputLine(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// These five keys must be present. The start arrowhead and Style are optional and
			// default to false and Solid, so streams written without them still load.
			P1 = (Point2D)info.GetValue("P1", typeof(Point2D));
			P2 = (Point2D)info.GetValue("P2", typeof(Point2D));
			m_color = (Color)info.GetValue("m_color", typeof(Color));
			m_width = info.GetSingle("m_width");
			m_enabledArrowhead = info.GetBoolean("m_enabledArrowhead");
			SerializationInfoEx e = new SerializationInfoEx(info);
			m_enabledStartArrowhead = e.GetValue("m_enabledStartArrowhead", false);
			Style = e.GetValue("Style", OutputLineStyle.Solid);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes every key the deserialization constructor reads, under the same names.
			base.GetObjectData(info, context);
			info.AddValue("P1", P1);
			info.AddValue("P2", P2);
			info.AddValue("m_color", m_color);
			info.AddValue("m_width", m_width);
			info.AddValue("m_enabledArrowhead", m_enabledArrowhead);
			info.AddValue("m_enabledStartArrowhead", m_enabledStartArrowhead);
			info.AddValue("Style", Style);
		}
	}
}
