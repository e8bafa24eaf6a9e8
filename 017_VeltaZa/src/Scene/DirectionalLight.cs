/*
 * A light whose direction starts at (0, 0, 1); a new direction is stored only when it differs from
 * the current one, and each stored change is reported with its old and new values.
 */
using GalmeRel;

namespace VeltaZa.Scene {
    public class DirectionalLight : Light {
        public Float3 Direction {
            set {
                // Assigning the current value does nothing and reports no change; a zero-length
                // vector throws before anything is stored.
                if (m_direction != value) {
                    if (value.LengthSquared() == 0.0f) {
                        throw new System.ArgumentOutOfRangeException("value", "direction vector cant be zero length");
                    }
                    object oldValue = m_direction;
                    m_direction = value;
                    NotifyChanges(UpdateManagment.ChangeKind.Light_Direction, oldValue, m_direction);
                }
            }
            get { return m_direction; }
        }

        public override Float3 Position { get; set; }
        #region Private fields

        Float3 m_direction = new Float3(0.0f, 0.0f, 1.0f);
        #endregion
    }
}
