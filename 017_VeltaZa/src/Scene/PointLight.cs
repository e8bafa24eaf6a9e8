/*
 * Point light that adds constant, linear and quadratic attenuation factors to Light. Each setter
 * rejects negative values with ArgumentOutOfRangeException and reports a change through
 * NotifyChanges with its own ChangeKind. Linear attenuation starts at 1 and the other two at 0.
 */
using System;

namespace VeltaZa.Scene
{
    public class PointLight : Light
    {
        private float m_constAttenuation;
        /// <summary>
        /// Because this starts at 1, with the defaults QuadraticAttenuation can be set back to 0
        /// without failing the all-zero check.
        /// </summary>
        private float m_linearAttenuation = 1.0f;
        private float m_quadraticAttenuation;

        public float ConstAttenuation
        {
            get { return m_constAttenuation; }
            set
            {
                if (m_constAttenuation != value)
                {
                    // Zero is allowed and only negative values are rejected; when the exception is
                    // thrown the stored value is left unchanged.
                    if (value < 0)
                    {
                        throw new ArgumentOutOfRangeException("value",
                           "constant attenuation must be positive or zero");
                    }

                    object oldValue = m_constAttenuation;
                    m_constAttenuation = value;
                    NotifyChanges(Scene.UpdateManagment.ChangeKind.Light_ConstAttenuation, oldValue, m_constAttenuation);
                }
            }
        }
        public float LinearAttenuation
        {
            get { return m_linearAttenuation; }
            set
            {
                if (m_linearAttenuation != value)
                {
                    if (value < 0)
                    {
                        throw new ArgumentOutOfRangeException("value",
                           "linear attenuation must be positive or zero");
                    }

                    object oldValue = m_linearAttenuation;
                    m_linearAttenuation = value;
                    NotifyChanges(Scene.UpdateManagment.ChangeKind.Light_LinearAttenuation, oldValue, m_linearAttenuation);
                }
            }
        }
        public float QuadraticAttenuation
        {
            get { return m_quadraticAttenuation; }
            set
            {
                // Equality is tested before validation, so reassigning the current value never
                // throws, even when all three factors are zero.
                if (m_quadraticAttenuation != value)
                {
                    if (value < 0)
                        throw new ArgumentOutOfRangeException("value",
                           "quadratic attenuation must be positive or zero");
                    // The all-zero check runs only when the quadratic factor changes. With
                    // constant and linear both 0, setting quadratic from 2 to 0 throws and keeps
                    // 2.
                    if (value == 0 && m_linearAttenuation == 0 && m_constAttenuation == 0)
                        throw new ArgumentOutOfRangeException("value",
                           "at least one attenuation must be nonzero");

                    object oldValue = m_quadraticAttenuation;
                    m_quadraticAttenuation = value;
                    NotifyChanges(Scene.UpdateManagment.ChangeKind.Light_QuadraticAttenuation, oldValue, m_quadraticAttenuation);
                }
            }
        }
    }
}
