using System;

namespace Priteza.JALRILIO.Scene
{
    /// <summary>
    /// Represents a trigger that is activated after a time span or when a condition is met.
    /// </summary>
    public class Trigger
    {
        /// <summary>
        /// Event that's fired when the object is activated.
        /// </summary>
        public event EventHandler Activated;


        /// <summary>
        /// Gets the number which determines how many times this instance has been activated.
        /// </summary>
        public int HitCount { get; private set; }

        /// <summary>
        /// Gets or sets a boolean value indicating whether this instance should repetitively
        /// activate and invoke the <see cref="Activated"/> event.
        /// </summary>
        public bool Repeat { get; set; }

        /// <summary>
        /// Gets or sets the value, in seconds, of the amount of time to wait before activating this instance.
        /// </summary>
        public float Duration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the total engine time when 
        /// this instance was started.
        /// </summary>
        public float StartTime { get; set; }

        /// <summary>
        /// Gets or sets a method used to determine whether the activated should be activated.
        /// </summary>
        public TriggerActivation ActivationPredicate { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="Trigger"/> class.
        /// </summary>
        public Trigger()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Trigger"/> class.
        /// </summary>
        /// <param name="duration">The value, in seconds, of the amount of time to wait before activating this instance.</param>
        public Trigger(float duration)
        {
            // Works together with StartTime; Scene only uses the time path when
            // ActivationPredicate is null.
            Duration = duration;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Trigger"/> class.
        /// </summary>
        /// <param name="activationPredicate">
        /// A method used to determine whether the trigger should be activated.
        /// When the method returns <b>true</b> the trigger is activated.
        /// </param>
        public Trigger(TriggerActivation activationPredicate)
        {
            // When set, this takes priority over Duration in Scene's update loop.
            ActivationPredicate = activationPredicate;
        }

        /// <summary>
        /// Call this method to activate this trigger.
        /// When invoked, the HitCount property is incremented by one,
        /// and the OnActivated method si called.
        /// </summary>
        public void Activate()
        {
            // Incremented before handlers run, so a handler sees the count that includes this
            // activation.
            HitCount++;
            OnActivated(EventArgs.Empty);
        }

        /// <summary>
        /// Invokes the <see cref="Activated"/> event and calls <see cref="EventArgs.Empty"/> as the parameter.
        /// Derived classes may override this method to perform additional functionality when this instance
        /// is activated.
        /// </summary>
        protected virtual void OnActivated(EventArgs e)
        {
            if (Activated != null)
                Activated(this, e);
        }
    }
}
