/*
 * Counts activations and notifies subscribers: each Activate call increments HitCount and then
 * raises Activated. Repeat, Duration, StartTime and ActivationPredicate are only stored here;
 * nothing in this class reads them.
 */
using System;

namespace VeltaZa.Core.Components
{
    // Summary:
    //     A delegate for trigger activation
    //
    // Returns:
    //     Activation flag
    public delegate bool TriggerActivation();
    
    // Summary:
    //     Trigger
    public class Trigger
    {
        #region Public events

        public event EventHandler Activated;

        #endregion

        #region Public properties

        public int HitCount { get; private set; }

        public bool Repeat { get; set; }

        public float Duration { get; set; }

        public float StartTime { get; set; }

        public TriggerActivation ActivationPredicate { get; set; }
        #endregion

        #region Construct and destruct

        public Trigger()
        {
        }

        public Trigger(float duration)
        {
            Duration = duration;
        }

        public Trigger(TriggerActivation activationPredicate)
        {
            ActivationPredicate = activationPredicate;
        }

        #endregion

        #region Methods

        public void Activate()
        {
            // The count is raised before the event, so handlers see a HitCount that includes this
            // activation.
            ++HitCount;
            OnActivated(EventArgs.Empty);
        }

        #endregion

        #region Event dispatching methods

        protected virtual void OnActivated(EventArgs e)
        {
            if (Activated != null) Activated(this, e);
        }

        #endregion
    }
}
