/*
 * Abstract text element holding the text, its bounding rectangle, angle, font, frame colour,
 * alignments and hatch fill. Each new label starts from a clone of a static default font, so later
 * edits to the label's font and to the default stay separate. The Hatch setter keeps the hatch and
 * its properties consistent. Subclasses build a copy with its own bounds and mode, and
 * CopyParameters then hands over every other value. Deserialization supplies defaults for keys
 * that older streams lack.
 */
using Priteza.Datamodel.Common;
using Priteza.Geom2D.Shapes;
using System.Runtime.Serialization;
using System;
using System.Drawing;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Geom2D;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.DraftElements.Labels
{
	/// <summary>
	/// Zeichnungselement vom Label.
	/// </summary>
	[Serializable]
	public abstract class Label : DraftElement
	{
		/// <summary>
		/// All labels share this font, and replacing it only affects labels constructed afterwards.
		/// </summary>
		private static FontData s_defaultFontData = new FontData();
		private string m_text;
		private Rectangle2D m_textBounds;
		private double m_angle;
		private FontData m_fontData;
		private Color m_frameColor = Color.Empty;
		private StringAlignment m_horizontalAlignment;
		private StringAlignment m_verticalAlignment;
		private Hatches m_hatch = Hatches.None;
		private HatchProperties m_hatchProperties = new HatchProperties();


 
		protected Label(AssociatedMode associatedMode, Rectangle2D textBounds)
			: base(associatedMode)
		{
			m_textBounds = textBounds;
			m_fontData = DefaultFontData.Clone();
		}

		public string Text
		{
			get { return m_text; }
			set { m_text = value; }
		}


		public Rectangle2D TextBounds
		{
			get { return m_textBounds; }
			set { m_textBounds = value; }
		}

        public Point2D Location
        {
            get { return TextBounds.Min; }
            // Writes X and Y onto the existing rectangle object rather than replacing it, so
            // anything else holding that TextBounds instance sees the move.
            set { TextBounds.X = value.X; TextBounds.Y = value.Y; }
        }

		public double Angle
		{
			get { return m_angle; }
			set { m_angle = value; }
		}

		public FontData FontData
		{
			get { return m_fontData; }
			set { m_fontData = value; }
		}

		/// <summary>
		/// Standard-Label-Schrift
		/// </summary>
		public static FontData DefaultFontData
		{
			get { return s_defaultFontData; }
			set { s_defaultFontData = value; }
		}

		public Color FrameColor
		{
			get { return m_frameColor; }
			set { m_frameColor = value; }
		}

		public StringAlignment HorizontalAlignment
		{
			get { return m_horizontalAlignment; }
			set { m_horizontalAlignment = value; }
		}

		public StringAlignment VerticalAlignment
		{
			get { return m_verticalAlignment; }
			set { m_verticalAlignment = value; }
		}

		public Hatches Hatch
		{
			get { return m_hatch; }
			set 
			{
				m_hatch = value;
				// The two wall hatches are not allowed on a label and fall back to None, both here
				// and when reading a stream.
				if (m_hatch == Hatches.SingleStudWall || m_hatch == Hatches.DoubleLayeredWall)
				{
					m_hatch = Hatches.None;
				}
				// The properties are rebuilt from the new hatch's defaults and keep only the
				// current colour, so a red hatch switched to another pattern stays red.
				HatchProperties properties = HatchProperties.GetDefaultProperties(m_hatch);
				if (m_hatchProperties != null)
				{
					properties.HatchColor = m_hatchProperties.HatchColor;
				}
				m_hatchProperties = properties;
			}
		}

		public HatchProperties HatchProperties
		{
			get { return m_hatchProperties; }
			set { m_hatchProperties = value; }
		}

        /// <summary>
        /// Hatch is set before HatchProperties because the Hatch setter replaces the properties.
        /// The second assignment then makes the target share this label's HatchProperties object,
        /// while FontData is cloned.
        /// </summary>
        protected void CopyParameters(Label label)
        {
            label.FontData = FontData.Clone();
            label.Text = Text;
            label.Angle = Angle;
            label.FrameColor = FrameColor;
            label.HorizontalAlignment = HorizontalAlignment;
            label.VerticalAlignment = VerticalAlignment;
            label.Hatch = Hatch;
            label.HatchProperties = HatchProperties;
        }

		/// <summary>
		/// Konstruktor fuer die Deserialisierung
		/// </summary>
		protected Label(SerializationInfo info, StreamingContext context)
			:base(info, context)
		{
			m_text = info.GetString("m_text");
			m_textBounds = (Rectangle2D)info.GetValue("m_textBounds", typeof(Rectangle2D));
			m_fontData = (FontData)info.GetValue("m_fontData", typeof(FontData));
			// Keys read through this wrapper fall back to the given default when a stream lacks
			// them, while the three keys above must be present.
			SerializationInfoEx e = new SerializationInfoEx(info);
			m_angle = e.GetValue("m_angle", 0.0);
			m_frameColor = e.GetValue("m_frameColor", Color.Empty);
			m_verticalAlignment = e.GetValue("m_verticalAlignment", StringAlignment.Near);
			m_horizontalAlignment = e.GetValue("m_horizontalAlignment", StringAlignment.Near);
			m_hatch = e.GetValue("m_hatch", Hatches.None);
			if (m_hatch == Hatches.SingleStudWall || m_hatch == Hatches.DoubleLayeredWall)
			{
				m_hatch = Hatches.None;
			}
			// A stream that stores only a hatch colour gets the default properties for its hatch
			// with that colour. GetObjectData never writes m_hatchColor, so a freshly saved label
			// takes the other branch.
			if (e.ContainsEntry("m_hatchColor"))
			{
				m_hatchProperties = HatchProperties.GetDefaultProperties(m_hatch);
				m_hatchProperties.HatchColor = e.GetValue("m_hatchColor", Color.Black);
			}
			else
			{
				m_hatchProperties = e.GetValue("m_hatchProperties", HatchProperties.GetDefaultProperties(m_hatch));
			}
		}

		/// <summary>
		/// Serialisierung
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_text", m_text);
			info.AddValue("m_textBounds", m_textBounds);
			info.AddValue("m_fontData", m_fontData);
			info.AddValue("m_angle", m_angle);
			info.AddValue("m_frameColor", m_frameColor);
			info.AddValue("m_verticalAlignment", m_verticalAlignment);
			info.AddValue("m_horizontalAlignment", m_horizontalAlignment);
			info.AddValue("m_hatch", m_hatch);
			info.AddValue("m_hatchProperties", m_hatchProperties);
		}
	}
}
