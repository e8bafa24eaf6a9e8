/*
 * Wraps a double with a settable read-only flag; the NaN and Empty instances both hold NaN and
 * differ only in that flag.
 */
using System;

namespace Priteza.Framework.Skin.Controls
{
    public struct DoubleEx
    {
        private double _value;
        private bool _readOnly;
        public DoubleEx(double value, bool readOnly)
        {
            _value = value;
            _readOnly = readOnly;
        }
        public DoubleEx(double value):this(value, false)
        {
        }
        public double Value => _value;
        public bool ReadOnly { get => _readOnly; set => _readOnly = value; }
        public bool IsNaN()
        {
            return Double.IsNaN(Value);
        }
        public static DoubleEx NaN => new DoubleEx(Double.NaN, true);
        /// <summary>
        /// Unlike default(DoubleEx), whose value is 0, Empty holds NaN, so IsNaN returns true for
        /// it.
        /// </summary>
        public static DoubleEx Empty => new DoubleEx(Double.NaN,false);
    }
}
