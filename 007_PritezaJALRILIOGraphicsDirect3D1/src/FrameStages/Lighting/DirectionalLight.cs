/*
 * A light whose state is a direction vector that starts as +Z. The setter rejects a zero-length
 * vector, and Clone copies the color, the enabled and shadow flags and the direction into a new
 * instance.
 */
using System;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public class DirectionalLight : Light
    {
        Float3 m_direction = new Float3(0.0f, 0.0f, 1.0f);

        /// <summary>
        /// Gets a direction of the light. Normalized direction pointing to opposite of light travel.
        /// </summary>
        public Float3 Direction
        {
            get
            {
                return m_direction;
            }
            set
            {
                // Assigning the current value again returns at once, so it never throws. The value
                // is stored as given and is not normalized here.
                if (m_direction != value)
                {
                    if (value.LengthSquared() == 0)
                    {
                        throw new ArgumentOutOfRangeException(nameof(value), "direction vector cant be zero length");
                    }
                    m_direction = value;
                }
            }
        }

        public override Light Clone()
        {
            DirectionalLight light = new DirectionalLight();
            light.Color = Color;
            light.IsEnabled = IsEnabled;
            light.IsShadowSource = IsShadowSource;
            // The copy goes through the setter. The source direction can never be zero, so this
            // call cannot throw.
            light.Direction = Direction;
            return light;
        }
    }
}
