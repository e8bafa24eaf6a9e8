/*
 * Stores spot light parameters, each with a validating setter. The setter does nothing when the
 * value is unchanged; otherwise it checks the range, stores the value and reports the change kind
 * with the old and new values through the base Light's NotifyChanges. The inner cone angle is
 * bounded by the outer one, and the three attenuation factors are bound by a rule that at least
 * one stays nonzero.
 */
using System;
using VeltaZa.Scene.UpdateManagment;
using GalmeRel;

namespace VeltaZa.Scene
{
    /// <summary>
    /// Represents a spot light
    /// </summary>
    public class SpotLight:Light
    {

        #region Private Attributes

        /// <summary>
        /// Defaults: pointing along +Z, both cones at π, and purely linear attenuation (0, 1, 0),
        /// which satisfies the nonzero-attenuation rule.
        /// </summary>
        Float3 m_direction = new Float3(0, 0, 1);
        float m_innerConeAngle = (float)Math.PI;
        float m_outerConeAngle = (float)Math.PI;
        float m_constAttenuation = 0;
        float m_linearAttenuation = 1;
        float m_quadraticAttenuation = 0;
        #endregion

        #region Public Properties

        public Float3 Direction
        {
            get { return m_direction; }
            set
            {
                if (m_direction != value)
                {
                    // Any nonzero vector is accepted as given; the setter does not normalize it.
                    if (value.LengthSquared() == 0)
                    { throw new ArgumentOutOfRangeException("value", "direction vector cant be zero length"); }
                    object oldValue = m_direction;
                    m_direction = value;
                    NotifyChanges(ChangeKind.Light_Direction, oldValue,  m_direction);
                }
            }
        }
        /// <summary>
        /// inner cone angle in radians
        /// value must be lessthan or equal to the outer cone size
        /// </summary>
        public float InnerConeAngle
        {
            get { return m_innerConeAngle; }
            set
            {
                if (m_innerConeAngle != value)
                {
                    // Checked against the current outer angle, so to widen both cones set
                    // OuterConeAngle first. With outer at 0.5, setting inner to 0.8 throws.
                    if (value < 0 || value > m_outerConeAngle)
                    { throw new ArgumentOutOfRangeException("value", "InnerConeAngle value must be between zero and OuterConeAngle"); }
                    object oldValue = m_innerConeAngle;
                    m_innerConeAngle = value;
                    NotifyChanges(ChangeKind.Light_InnerConeAngle, oldValue, m_innerConeAngle);
                }
            }
        }
        /// <summary>
        /// outer cone angle in radians
        /// </summary>
        public float OuterConeAngle
        {
            get { return m_outerConeAngle; }
            set
            {
                if (m_outerConeAngle != value)
                {
                    // Only the range 0 to π is checked here, and π is the default.
                    if (value < 0 || value > (float)Math.PI)
                    { throw new ArgumentOutOfRangeException("value", "OuterConeAngle value must be between zero and pi"); }
                    object oldValue = m_outerConeAngle;
                    m_outerConeAngle = value;
                    NotifyChanges(ChangeKind.Light_OuterConeAngle, oldValue,m_outerConeAngle);
                }
            }
        }
        /// <summary>
        /// spot light constant attenuation
        /// </summary>
        public float ConstAttenuation
        {
            get { return m_constAttenuation; }
            set
            {
                if (m_constAttenuation != value)
                {
                    if (value < 0)
                    { throw new ArgumentOutOfRangeException("value", "constant attenuation must be positive or zero"); }
                    // Besides being non-negative, the three factors may not all be zero. Each
                    // setter checks the current values of the other two.
                    if (value == 0 && m_linearAttenuation == 0 && m_quadraticAttenuation == 0)
                    { throw new ArgumentOutOfRangeException("value", "at least one attenuation must be nonzero"); }
                    object oldValue = m_constAttenuation;
                    m_constAttenuation = value;
                    NotifyChanges(ChangeKind.Light_ConstAttenuation, oldValue, m_constAttenuation);
                }
            }
        }


        /// <summary>
        /// spot light linear attenuation
        /// </summary>
        public float LinearAttenuation
        {
            get { return m_linearAttenuation; }
            set
            {
                if (m_linearAttenuation != value)
                {
                    if (value < 0)
                    { throw new ArgumentOutOfRangeException("value", "linear attenuation must be positive or zero"); }
                    // From the defaults (0, 1, 0), setting this to 0 throws because the other two
                    // are zero. Give ConstAttenuation or QuadraticAttenuation a nonzero value
                    // first.
                    if (value == 0 && m_constAttenuation == 0 && m_quadraticAttenuation == 0)
                    { throw new ArgumentOutOfRangeException("value", "at least one attenuation must be nonzero"); }
                    object oldValue = m_linearAttenuation;
                    m_linearAttenuation = value;
                    NotifyChanges(ChangeKind.Light_LinearAttenuation, oldValue, m_linearAttenuation);
                }
            }
        }
        /// <summary>
        /// spot light quadratic attenuation
        /// </summary>
        public float QuadraticAttenuation
        {
            get { return m_quadraticAttenuation; }
            set
            {
                if (m_quadraticAttenuation != value)
                {
                    if (value < 0)
                    { throw new ArgumentOutOfRangeException("value", "quadratic attenuation must be positive or zero"); }
                    if (value == 0 && m_linearAttenuation == 0 && m_constAttenuation == 0)
                    { throw new ArgumentOutOfRangeException("value", "at least one attenuation must be nonzero"); }
                    object oldValue = m_quadraticAttenuation;
                    m_quadraticAttenuation = value;
                    NotifyChanges(ChangeKind.Light_QuadraticAttenuation,oldValue, m_quadraticAttenuation);
                }
            }
        }

        #endregion

    }
}
