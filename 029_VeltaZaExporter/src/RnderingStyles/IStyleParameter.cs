using System;

namespace VeltaZa.Exporter.RnderingStyles
{
    /// <summary>
    /// Settings parameter.
    /// </summary>
    public interface IStyleParameter
    {
        /// <summary>
        /// Occurs on value changed.
        /// </summary>
        event EventHandler ParameterValueChanged;

        /// <summary>
        /// Text of the parameter. Unlike Value, it has no setter.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// The value is untyped, so readers and writers must agree on the runtime type of each
        /// parameter.
        /// </summary>
        object Value { get; set; }

        /// <summary>
        /// Saves value to style.
        /// </summary>
        void Maintain();

        /// <summary>
        /// Retrieves value from style.
        /// </summary>
        void Retrieve();

        /// <summary>
        /// Updates parameter's value from script.
        /// </summary>
        void UpdateFromString(string script);

        /// <summary>
        /// Sets parameter default values.
        /// </summary>
        void SetDefault();

        /// <summary>
        /// Updates control attached parameter value
        /// </summary>
        void UpdateUI();
    }
}
