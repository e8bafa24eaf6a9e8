/*
 * Advances a float by applying a caller-supplied function on each Update call. If an optional
 * predicate accepts the new value, Finished is raised once. Update keeps applying the function
 * after the interpolator has finished.
 */
using System;

namespace VeltaZa.Core.Components
{
    // Summary:
    //     A delegate for interpolation method
    //
    // Parameters:
    //   currentValue:
    //     Current value
    //
    // Returns:
    //     Modified value
    public delegate float InterpolationFunction(float currentValue);
    
    public class Interpolator
    {
        #region Private variables

        private readonly InterpolationFunction m_function;
        private readonly Predicate<float> m_predicate;
        private bool m_finished;
        #endregion
        
        #region Public events

        public event EventHandler Finished;

        #endregion
        
        #region Public properties
        public float Value { get; set; }

        /// <summary>
        /// Any change to this flag raises Finished, including a change back to false. Assigning the
        /// current value again does nothing, so a predicate that keeps matching raises the event
        /// only once.
        /// </summary>
        public bool IsFinished
        {
            get { return m_finished; }
            set
            {
                if(m_finished == value) return;

                m_finished = value;
                OnFinished(EventArgs.Empty);
            }
        }

        #endregion

        #region Construct and destruct

        /// <summary>
        /// With no start value, Value begins at 0. With no predicate, the interpolator never
        /// finishes by itself.
        /// </summary>
        public Interpolator(InterpolationFunction function)
        {
            m_function = function;
        }

        public Interpolator(InterpolationFunction function, float startValue)
        {
            m_function = function;
            Value = startValue;
        }

        public Interpolator(InterpolationFunction function, float startValue, Predicate<float> predicate)
        {
            m_function = function;
            m_predicate = predicate;
            Value = startValue;
        }

        #endregion

        #region Methods

        public void Update()
        {
            // Value is replaced before the predicate runs, so the predicate sees the new value.
            // For example, with function v => v + 0.5, predicate v >= 1 and start value 0, the
            // first call gives 0.5 and the second gives 1.0, which finishes.
            Value = m_function(Value);

            if(m_predicate != null && m_predicate(Value))
            {
                IsFinished = true;
            }
        }

        #endregion

        #region Event dispatching methods

        protected virtual void OnFinished(EventArgs e)
        {
            if (Finished != null) Finished(this, e);
        }

        #endregion
    }
}
