/*
 * Describes a spot light by position, direction, radius and inner and outer cone angles, and
 * validates the direction and both angles when they are set. Clone copies the base light settings
 * as well.
 */
using System;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public class SpotLight : Light
    {
        #region Direction
        /// <summary>
        /// Defaults to the unit +Z axis; any nonzero length is accepted and is not normalized.
        /// </summary>
        private Float3 m_direction = new Float3(0f, 0f, 1f);
        public Float3 Direction
        {
            get
            {
                return m_direction;
            }
            set
            {
                if (value.LengthSquared() == 0.0f)
                {
                    throw new ArgumentOutOfRangeException("value", "direction vector cant be zero length");
                }
                m_direction = value;
            }
        }
        #endregion

        public Float3 Position { get; set; }

        #region InnerConeAngle
        /// <summary>
        /// Both angles start at pi, so a new light accepts any inner angle from 0 to pi.
        /// </summary>
        private float m_innerConeAngle = 3.1415927f;
        public float InnerConeAngle
        {
            get
            {
                return m_innerConeAngle;
            }
            set
            {
                // Checked against the current outer angle, so when raising both angles, set
                // OuterConeAngle first.
                if (value < 0f || value > m_outerConeAngle)
                {
                    throw new ArgumentOutOfRangeException("value", "InnerConeAngle value must be between zero and OuterConeAngle");
                }
                m_innerConeAngle = value;
            }
        }
        #endregion
        #region OuterConeAngle
        private float m_outerConeAngle = 3.1415927f;
        public float OuterConeAngle
        {
            get
            {
                return m_outerConeAngle;
            }
            set
            {
                // Lowering the outer angle is not checked against the current inner angle.
                if (value < 0f || value > 3.1415927f)
                {
                    throw new ArgumentOutOfRangeException("value", "OuterConeAngle value must be between zero and pi");
                }
                m_outerConeAngle = value;
            }
        }
        #endregion
        public float Radius { get; set; }

        public SpotLight()
        {
        }

        /// <summary>
        /// Assigns the inner angle before the outer angle; this passes because the new instance's
        /// outer angle is still pi.
        /// </summary>
        public override Light Clone()
        {
            return new SpotLight
                       {
                           Color = Color,
                           IsEnabled = IsEnabled,
                           IsShadowSource = IsShadowSource,
                           Position = Position,
                           Direction = Direction,
                           Radius = Radius,
                           InnerConeAngle = InnerConeAngle,
                           OuterConeAngle = OuterConeAngle
                       };
        }
    }
}
