/*
 * Abstract base for scene lights that stores position, colour, an enable flag and shadow settings.
 * Each setter acts only when the new value differs from the stored one: it stores the value and
 * raises Changed through NotifyChanges with a ChangeKind for that property and the boxed old and
 * new values. Subclasses such as PointLight reuse NotifyChanges for their own properties, and
 * Position is virtual so a subclass can override it.
 */
using GalmeRel;
using VeltaZa.Scene.UpdateManagment;

namespace VeltaZa.Scene
{
    public abstract class Light : IChangeObservable
    {
        /// <summary>
        /// Id парента, используется для шеры.
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Starts at the origin, while the other fields start at their type defaults.
        /// </summary>
        private Float3 m_position = new Float3(0, 0, 0);
        private Float4 m_color;
        private bool m_enabled;
        private float m_shadowSoftness;
        private bool m_shadowSource;

        public event System.EventHandler<ChangedEventArgs> Changed;
        public virtual Float3 Position
        {
            get { return m_position; }
            set
            {
                if (m_position != value)
                {
                    // The old value is captured before the assignment so listeners receive both
                    // states.
                    object oldValue = m_position;
                    m_position = value;
                    NotifyChanges(ChangeKind.Light_Position, oldValue, m_position);
                }
            }
        }

        public Float4 Color
        {
            get { return m_color; }
            set
            {
                // Assigning a colour that compares equal raises nothing.
                if (m_color != value)
                {
                    object oldValue = m_color;
                    m_color = value;
                    NotifyChanges(ChangeKind.Light_Color, oldValue, m_color);
                }
            }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled != value)
                {
                    object oldValue = m_enabled;
                    m_enabled = value;
                    NotifyChanges(ChangeKind.Light_Enabled, oldValue, m_enabled);
                }
            }
        }

        public float ShadowSoftness
        {
            get { return m_shadowSoftness; }
            set
            {
                if (m_shadowSoftness != value)
                {
                    object oldValue = m_shadowSoftness;
                    m_shadowSoftness = value;
                    NotifyChanges(ChangeKind.Light_QuadraticAttenuation, oldValue, m_shadowSoftness);
                }
            }
        }

        public bool ShadowSource
        {
            get { return m_shadowSource; }
            set
            {
                if (m_shadowSource != value)
                {
                    object oldValue = m_shadowSource;
                    m_shadowSource = value;
                    NotifyChanges(ChangeKind.Light_ShadowSource, oldValue, m_shadowSource);
                }
            }
        }
        /// <summary>
        /// Protected and virtual so that derived lights can report their own properties and can
        /// change how notification is done.
        /// </summary>
        protected virtual void NotifyChanges(ChangeKind kind, object oldValue, object newValue)
        {
            // Without subscribers no Change object is built; otherwise exactly one event is raised
            // synchronously for each changed property.
            if (Changed != null)
            {
                Change change = new Change(null, this, kind, oldValue, newValue);
                Changed(this, new ChangedEventArgs(change));
            }
        }
    }
}
