using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.BuildingMaterials
{
    using System;
    using System.Drawing;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a draft for a covering layer, such as a grid
    /// of columns, cross-walls etc.
    /// </summary>
    [Serializable]
    public class CoveringLayerProperties : ISerializable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CoveringLayerProperties"/> class.
        /// </summary>
        public CoveringLayerProperties()
        {
        }

        /// <summary>
        /// Gets or sets the color of the line.
        /// </summary>
        /// <value>The color of the line.</value>
        public Color LineColor { get; set; } = Color.Red;

        /// <summary>
        /// Gets or sets the thickness of the line in mms.
        /// </summary>
        /// <value>The thickness.</value>
        public double Thickness
        {
            get { return m_thickness; }
            set
            {
                // Negative thicknesses are clamped to zero rather than rejected, so the stored
                // value is never below 0; for example, -0.5 is stored as 0.
                if (value < 0)
                {
                    value = 0;
                }
                m_thickness = value;
            }
        }

        /// <summary>
        /// Gets or sets the line style.
        /// </summary>
        /// <value>The line style.</value>
        public OutputLineStyle LineStyle { get; set; } = OutputLineStyle.Dash;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled { get; set; }

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns></returns>
        public CoveringLayerProperties Copy()
        {
            // This is a shallow value copy. Every property is either a value type or a Color
            // struct, so the copy shares no state with the source.
            return new CoveringLayerProperties
            {
                Thickness = Thickness,
                LineColor = LineColor,
                LineStyle = LineStyle,
                Enabled = Enabled,
            };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CoveringLayerProperties"/> class.
        /// </summary>
        /// <param name="info">The info object.</param>
        /// <param name="context">The context object.</param>
        public CoveringLayerProperties(SerializationInfo info, StreamingContext context)
        {
            var info_ex = new SerializationInfoEx(info);

            // These keys must match the names written in GetObjectData. Any key missing from older
            // data falls back to the default given here, not to an exception.
            this.Thickness = info_ex.GetValue<double>("m_thickness", 0);
            this.LineColor = info_ex.GetValue<Color>("m_lineColor", Color.Red);
            this.LineStyle = info_ex.GetValue<OutputLineStyle>("m_lineStyle", OutputLineStyle.Dash);
            // The fallback for Enabled reads m_thickness, so Thickness must be restored before
            // this line. Data without "m_enabled" is treated as enabled only when its thickness is
            // above 0.
            this.Enabled = info_ex.GetValue<bool>("m_enabled", m_thickness > 0);
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These key names are read back by the deserialization constructor. Renaming one makes
            // existing data silently fall back to its default.
            info.AddValue("m_thickness", Thickness);
            info.AddValue("m_lineColor", LineColor);
            info.AddValue("m_lineStyle", LineStyle);
            info.AddValue("m_enabled", Enabled);
        }

        // - VARIABLES -------------------------------
        private double m_thickness;
    }
}
