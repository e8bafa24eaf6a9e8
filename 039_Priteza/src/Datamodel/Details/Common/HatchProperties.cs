using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;

namespace Priteza.Datamodel.Details.Common
{
    using System;
    using System.Drawing;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes the properties of a hatching pattern
    /// During generation, if the hatch does not fit exactly 
    /// into the area for the free space, then it will be cut 
    /// to the required size.
    /// </summary>
    [Serializable]
    public class HatchProperties : ISerializable
    {
        /// <summary>
        /// These initial values are the defaults for a new instance, and GetDefaultProperties
        /// starts from them.
        /// </summary>
        private double m_angle = 135;
        private double m_lineStep = 1.5;
        private Color m_hatchColor = Color.Black;

        /// <summary>
        /// Initializes a new instance of the <see cref="HatchProperties"/> class.
        /// </summary>
        public HatchProperties()
        {
        }

        /// <summary>
        /// Gets or sets the angle between horizontal line and hatch lines (135 by default).
        /// </summary>
        /// <value>The angle.</value>
        public double Angle
        {
            get
            {
                return m_angle;
            }
            set
            {
                m_angle = value;
            }
        }

        /// <summary>
        /// Gets or sets the step between lines (mms), default = 1.5mms.
        /// </summary>
        /// <value>The step of hatching lines.</value>
        public double LineStep
        {
            get
            {
                return m_lineStep;
            }
            set
            {
                m_lineStep = value;
            }
        }

        /// <summary>
        /// Gets or sets the color of the hatch.
        /// </summary>
        /// <value>The color of the hatch.</value>
        public Color HatchColor
        {
            get
            {
                return m_hatchColor;
            }
            set
            {
                m_hatchColor = value;
            }
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        public HatchProperties Copy()
        {
            return new HatchProperties
            {
                Angle = Angle,
                HatchColor = HatchColor,
                LineStep = LineStep
            };
        }

        /// <summary>
        /// Gets the default hatch properties for <paramref name="hatch"/> defined material.
        /// </summary>
        /// <param name="hatch">The hatch.</param>
        /// <returns></returns>
        public static HatchProperties GetDefaultProperties(Hatches hatch)
        {
            HatchProperties ret = new HatchProperties();
            // Any hatch not listed here keeps the field default angle of 135.
            switch (hatch)
            {
                case Hatches.Sandstone:
                case Hatches.LineSolid:
                case Hatches.LineDashedSolid:
                case Hatches.LineDashed:
                case Hatches.GypsumHatch:
                    ret.Angle = 135;
                    break;
                case Hatches.ConcreteCellular:
                    ret.Angle = 45;
                    break;
                case Hatches.WoodSkeleton:
                    ret.Angle = 120;
                    break;
                default:
                    break;
            }
            // The step is set for every hatch, so all defaults share 1.5 mm whatever the material.
            ret.LineStep = 1.5d;
            return ret;
        }

        #region ISerializable Members
        /// <summary>
        /// Initializes a new instance of the <see cref="HatchProperties"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected HatchProperties(SerializationInfo info, StreamingContext context)
        {
            // Unlike CoveringLayerProperties, these reads have no fallback. A stream missing any
            // of these keys throws during deserialization.
            this.m_angle = info.GetDouble("m_angle");
            this.m_lineStep = info.GetDouble("m_lineStep");
            this.m_hatchColor = (Color)info.GetValue("m_hatchColor", typeof(Color));
        }

        /// <summary>
        /// Gets the object data for serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These key names must stay in step with the protected deserialization constructor
            // above.
            info.AddValue("m_angle", this.m_angle);
            info.AddValue("m_lineStep", this.m_lineStep);
            info.AddValue("m_hatchColor", this.m_hatchColor);
        }
        #endregion
    }
}
