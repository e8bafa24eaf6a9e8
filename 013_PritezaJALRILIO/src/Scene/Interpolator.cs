using System;
using GalmeRel;

namespace Priteza.JALRILIO.Scene
{
    /// <summary>
    /// Class representing a value that is interpolated for each rendering frame.
    /// </summary>
    public class Interpolator
    {
        /// <summary>
        /// Maps the current value to the next one; it is called once per Update.
        /// </summary>
        private readonly InterpolationFunction m_function;
        /// <summary>
        /// Optional; without it the interpolator never finishes by itself.
        /// </summary>
        private readonly Predicate<float> m_predicate;
        private bool m_finished;


        /// <summary>
        /// Event that's fired when this instance is finished interpolating.
        /// </summary>
        public event EventHandler Finished;

        /// <summary>
        /// Gets or sets the value of this interpolator.
        /// </summary>
        public float Value { get; set; }

        /// <summary>
        /// Gets or sets a boolean value indicating whether this instance is finished interpolating.
        /// Updating the value of this property to from <b>false</b> to <b>true</b> will call
        /// the <see cref="OnFinished(EventArgs)"/> method.
        /// </summary>
        public bool IsFinished
        {
            get
            {
                return m_finished;
            }
            set
            {
                // The event is raised only on a real change, so repeated assignments of the same
                // value fire nothing.
                if (m_finished == value)
                    return;

                m_finished = value;
                // Raised on a change in either direction, including setting it back from true to
                // false.
                OnFinished(EventArgs.Empty);
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Interpolator"/> class.
        /// </summary>
        /// <param name="function">An <see cref="InterpolationFunction"/> delegate representing the interpolation method.</param>
        public Interpolator(InterpolationFunction function)
        {
            // Value starts at the default of 0.
            m_function = function;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Interpolator"/> class.
        /// </summary>
        /// <param name="function">An <see cref="InterpolationFunction"/> delegate representing the interpolation method.</param>
        /// <param name="startValue">The value to start the interpolation with.</param>
        public Interpolator(InterpolationFunction function, float startValue)
        {
            m_function = function;
            Value = startValue;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Interpolator"/> class.
        /// </summary>
        /// <param name="function">An <see cref="InterpolationFunction"/> delegate representing the interpolation method.</param>
        /// <param name="startValue">The value to start the interpolation with.</param>
        /// <param name="predicate">
        /// Predicate method invoked for each value calculated in the interpolation.
        /// Passing <b>true</b> will make the <see cref="IsFinished"/> property to be set to <b>true</b>.
        /// </param>
        public Interpolator(InterpolationFunction function, float startValue, Predicate<float> predicate)
        {
            m_function = function;
            m_predicate = predicate;
            Value = startValue;
        }

        /// <summary>
        /// Method called (by the interpolation engine) to calculate the next value of this instance.
        /// </summary>
        public void Update()
        {
            // Each frame feeds the previous output back in, so the result depends on how many
            // frames have run.
            Value = m_function((Value));

            if (m_predicate != null)
            {
                // The predicate sees the value just computed; once it passes, the instance is
                // marked finished and Scene removes it on the following update.
                if (m_predicate(Value))
                    IsFinished = true;
            }
        }

        /// <summary>
        /// Invokes the <see cref="Finished"/> event and calls <see cref="EventArgs.Empty"/> as the parameter.
        /// Derived classes may override this method to perform additional functionality when this instance
        /// is finished with interpolating.
        /// </summary>
        protected virtual void OnFinished(EventArgs e)
        {
            // The handler is invoked from whichever thread calls Update, which for Scene is its
            // frame-update thread.
            if (Finished != null)
                Finished(this, e);
        }
    }
}
