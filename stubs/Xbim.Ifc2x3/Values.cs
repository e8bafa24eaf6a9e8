// Stand-in for xbim Essentials (Xbim.Ifc2x3): the IFC2x3 entity types, interfaces, enumerations
// and defined types that 027_BimLibrary uses, with their attributes in STEP order (generated
// from a list of those entities; attributes the callers do not use keep their slot unnamed).

using System;
using System.Globalization;
using Xbim.Common;
using Xbim.Ifc2x3.Interfaces;

namespace Xbim.Ifc2x3.UtilityResource
{
    public readonly partial struct IfcGloballyUniqueId : IIfcValue, IEquatable<IfcGloballyUniqueId>
    {
        /// <summary>
        /// Each struct here wraps a single string, double, long or bool, taken as given by its
        /// constructor and handed back boxed through Value. Implicit conversions run both ways, so
        /// callers can pass and receive plain .NET values. Equality compares strings ordinally and
        /// numbers with ==, and Equals(object) and Equals(T) both reuse that operator. ToString
        /// turns a null string into an empty one, formats numbers with the invariant culture, and
        /// writes booleans as lowercase true or false.
        /// </summary>
        private readonly string _value;

        public IfcGloballyUniqueId(string value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcGloballyUniqueId(string value) => new IfcGloballyUniqueId(value);
        public static implicit operator string(IfcGloballyUniqueId value) => value._value;
        public static bool operator ==(IfcGloballyUniqueId a, IfcGloballyUniqueId b) => string.Equals(a._value, b._value, StringComparison.Ordinal);
        public static bool operator !=(IfcGloballyUniqueId a, IfcGloballyUniqueId b) => !(a == b);
        public bool Equals(IfcGloballyUniqueId other) => this == other;
        public override bool Equals(object obj) => obj is IfcGloballyUniqueId other && this == other;
        public override int GetHashCode() => (_value ?? string.Empty).GetHashCode();
        public override string ToString() => _value ?? string.Empty;
    }

}

namespace Xbim.Ifc2x3.MeasureResource
{
    public readonly partial struct IfcLabel : IIfcValue, IEquatable<IfcLabel>
    {
        private readonly string _value;

        public IfcLabel(string value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcLabel(string value) => new IfcLabel(value);
        public static implicit operator string(IfcLabel value) => value._value;
        public static bool operator ==(IfcLabel a, IfcLabel b) => string.Equals(a._value, b._value, StringComparison.Ordinal);
        public static bool operator !=(IfcLabel a, IfcLabel b) => !(a == b);
        public bool Equals(IfcLabel other) => this == other;
        public override bool Equals(object obj) => obj is IfcLabel other && this == other;
        public override int GetHashCode() => (_value ?? string.Empty).GetHashCode();
        public override string ToString() => _value ?? string.Empty;
    }

    public readonly partial struct IfcText : IIfcValue, IEquatable<IfcText>
    {
        private readonly string _value;

        public IfcText(string value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcText(string value) => new IfcText(value);
        public static implicit operator string(IfcText value) => value._value;
        public static bool operator ==(IfcText a, IfcText b) => string.Equals(a._value, b._value, StringComparison.Ordinal);
        public static bool operator !=(IfcText a, IfcText b) => !(a == b);
        public bool Equals(IfcText other) => this == other;
        public override bool Equals(object obj) => obj is IfcText other && this == other;
        public override int GetHashCode() => (_value ?? string.Empty).GetHashCode();
        public override string ToString() => _value ?? string.Empty;
    }

    public readonly partial struct IfcIdentifier : IIfcValue, IEquatable<IfcIdentifier>
    {
        private readonly string _value;

        public IfcIdentifier(string value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcIdentifier(string value) => new IfcIdentifier(value);
        public static implicit operator string(IfcIdentifier value) => value._value;
        public static bool operator ==(IfcIdentifier a, IfcIdentifier b) => string.Equals(a._value, b._value, StringComparison.Ordinal);
        public static bool operator !=(IfcIdentifier a, IfcIdentifier b) => !(a == b);
        public bool Equals(IfcIdentifier other) => this == other;
        public override bool Equals(object obj) => obj is IfcIdentifier other && this == other;
        public override int GetHashCode() => (_value ?? string.Empty).GetHashCode();
        public override string ToString() => _value ?? string.Empty;
    }

    public readonly partial struct IfcReal : IIfcValue, IEquatable<IfcReal>
    {
        private readonly double _value;

        public IfcReal(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcReal(double value) => new IfcReal(value);
        public static implicit operator double(IfcReal value) => value._value;
        public static bool operator ==(IfcReal a, IfcReal b) => a._value == b._value;
        public static bool operator !=(IfcReal a, IfcReal b) => !(a == b);
        public bool Equals(IfcReal other) => this == other;
        public override bool Equals(object obj) => obj is IfcReal other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcInteger : IIfcValue, IEquatable<IfcInteger>
    {
        private readonly long _value;

        public IfcInteger(long value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcInteger(long value) => new IfcInteger(value);
        public static implicit operator long(IfcInteger value) => value._value;
        public static bool operator ==(IfcInteger a, IfcInteger b) => a._value == b._value;
        public static bool operator !=(IfcInteger a, IfcInteger b) => !(a == b);
        public bool Equals(IfcInteger other) => this == other;
        public override bool Equals(object obj) => obj is IfcInteger other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcBoolean : IIfcValue, IEquatable<IfcBoolean>
    {
        private readonly bool _value;

        public IfcBoolean(bool value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcBoolean(bool value) => new IfcBoolean(value);
        public static implicit operator bool(IfcBoolean value) => value._value;
        public static bool operator ==(IfcBoolean a, IfcBoolean b) => a._value == b._value;
        public static bool operator !=(IfcBoolean a, IfcBoolean b) => !(a == b);
        public bool Equals(IfcBoolean other) => this == other;
        public override bool Equals(object obj) => obj is IfcBoolean other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value ? "true" : "false";
    }

    public readonly partial struct IfcLengthMeasure : IIfcValue, IEquatable<IfcLengthMeasure>
    {
        private readonly double _value;

        public IfcLengthMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcLengthMeasure(double value) => new IfcLengthMeasure(value);
        public static implicit operator double(IfcLengthMeasure value) => value._value;
        public static bool operator ==(IfcLengthMeasure a, IfcLengthMeasure b) => a._value == b._value;
        public static bool operator !=(IfcLengthMeasure a, IfcLengthMeasure b) => !(a == b);
        public bool Equals(IfcLengthMeasure other) => this == other;
        public override bool Equals(object obj) => obj is IfcLengthMeasure other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcPositiveLengthMeasure : IIfcValue, IEquatable<IfcPositiveLengthMeasure>
    {
        private readonly double _value;

        public IfcPositiveLengthMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcPositiveLengthMeasure(double value) => new IfcPositiveLengthMeasure(value);
        public static implicit operator double(IfcPositiveLengthMeasure value) => value._value;
        public static bool operator ==(IfcPositiveLengthMeasure a, IfcPositiveLengthMeasure b) => a._value == b._value;
        public static bool operator !=(IfcPositiveLengthMeasure a, IfcPositiveLengthMeasure b) => !(a == b);
        public bool Equals(IfcPositiveLengthMeasure other) => this == other;
        public override bool Equals(object obj) => obj is IfcPositiveLengthMeasure other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcPlaneAngleMeasure : IIfcValue, IEquatable<IfcPlaneAngleMeasure>
    {
        private readonly double _value;

        public IfcPlaneAngleMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcPlaneAngleMeasure(double value) => new IfcPlaneAngleMeasure(value);
        public static implicit operator double(IfcPlaneAngleMeasure value) => value._value;
        public static bool operator ==(IfcPlaneAngleMeasure a, IfcPlaneAngleMeasure b) => a._value == b._value;
        public static bool operator !=(IfcPlaneAngleMeasure a, IfcPlaneAngleMeasure b) => !(a == b);
        public bool Equals(IfcPlaneAngleMeasure other) => this == other;
        public override bool Equals(object obj) => obj is IfcPlaneAngleMeasure other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcTimeMeasure : IIfcValue, IEquatable<IfcTimeMeasure>
    {
        private readonly double _value;

        public IfcTimeMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcTimeMeasure(double value) => new IfcTimeMeasure(value);
        public static implicit operator double(IfcTimeMeasure value) => value._value;
        public static bool operator ==(IfcTimeMeasure a, IfcTimeMeasure b) => a._value == b._value;
        public static bool operator !=(IfcTimeMeasure a, IfcTimeMeasure b) => !(a == b);
        public bool Equals(IfcTimeMeasure other) => this == other;
        public override bool Equals(object obj) => obj is IfcTimeMeasure other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcMassMeasure : IIfcValue, IEquatable<IfcMassMeasure>
    {
        private readonly double _value;

        public IfcMassMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcMassMeasure(double value) => new IfcMassMeasure(value);
        public static implicit operator double(IfcMassMeasure value) => value._value;
        public static bool operator ==(IfcMassMeasure a, IfcMassMeasure b) => a._value == b._value;
        public static bool operator !=(IfcMassMeasure a, IfcMassMeasure b) => !(a == b);
        public bool Equals(IfcMassMeasure other) => this == other;
        public override bool Equals(object obj) => obj is IfcMassMeasure other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcRatioMeasure : IIfcValue, IEquatable<IfcRatioMeasure>
    {
        private readonly double _value;

        public IfcRatioMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcRatioMeasure(double value) => new IfcRatioMeasure(value);
        public static implicit operator double(IfcRatioMeasure value) => value._value;
        public static bool operator ==(IfcRatioMeasure a, IfcRatioMeasure b) => a._value == b._value;
        public static bool operator !=(IfcRatioMeasure a, IfcRatioMeasure b) => !(a == b);
        public bool Equals(IfcRatioMeasure other) => this == other;
        public override bool Equals(object obj) => obj is IfcRatioMeasure other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcNormalisedRatioMeasure : IIfcValue, IEquatable<IfcNormalisedRatioMeasure>
    {
        private readonly double _value;

        public IfcNormalisedRatioMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcNormalisedRatioMeasure(double value) => new IfcNormalisedRatioMeasure(value);
        public static implicit operator double(IfcNormalisedRatioMeasure value) => value._value;
        public static bool operator ==(IfcNormalisedRatioMeasure a, IfcNormalisedRatioMeasure b) => a._value == b._value;
        public static bool operator !=(IfcNormalisedRatioMeasure a, IfcNormalisedRatioMeasure b) => !(a == b);
        public bool Equals(IfcNormalisedRatioMeasure other) => this == other;
        public override bool Equals(object obj) => obj is IfcNormalisedRatioMeasure other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcParameterValue : IIfcValue, IIfcTrimmingSelect, IEquatable<IfcParameterValue>
    {
        private readonly double _value;

        public IfcParameterValue(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcParameterValue(double value) => new IfcParameterValue(value);
        public static implicit operator double(IfcParameterValue value) => value._value;
        public static bool operator ==(IfcParameterValue a, IfcParameterValue b) => a._value == b._value;
        public static bool operator !=(IfcParameterValue a, IfcParameterValue b) => !(a == b);
        public bool Equals(IfcParameterValue other) => this == other;
        public override bool Equals(object obj) => obj is IfcParameterValue other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcCountMeasure : IIfcValue, IEquatable<IfcCountMeasure>
    {
        private readonly double _value;

        public IfcCountMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcCountMeasure(double value) => new IfcCountMeasure(value);
        public static implicit operator double(IfcCountMeasure value) => value._value;
        public static bool operator ==(IfcCountMeasure a, IfcCountMeasure b) => a._value == b._value;
        public static bool operator !=(IfcCountMeasure a, IfcCountMeasure b) => !(a == b);
        public bool Equals(IfcCountMeasure other) => this == other;
        public override bool Equals(object obj) => obj is IfcCountMeasure other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcAreaMeasure : IIfcValue, IEquatable<IfcAreaMeasure>
    {
        private readonly double _value;

        public IfcAreaMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcAreaMeasure(double value) => new IfcAreaMeasure(value);
        public static implicit operator double(IfcAreaMeasure value) => value._value;
        public static bool operator ==(IfcAreaMeasure a, IfcAreaMeasure b) => a._value == b._value;
        public static bool operator !=(IfcAreaMeasure a, IfcAreaMeasure b) => !(a == b);
        public bool Equals(IfcAreaMeasure other) => this == other;
        public override bool Equals(object obj) => obj is IfcAreaMeasure other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcVolumeMeasure : IIfcValue, IEquatable<IfcVolumeMeasure>
    {
        private readonly double _value;

        public IfcVolumeMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcVolumeMeasure(double value) => new IfcVolumeMeasure(value);
        public static implicit operator double(IfcVolumeMeasure value) => value._value;
        public static bool operator ==(IfcVolumeMeasure a, IfcVolumeMeasure b) => a._value == b._value;
        public static bool operator !=(IfcVolumeMeasure a, IfcVolumeMeasure b) => !(a == b);
        public bool Equals(IfcVolumeMeasure other) => this == other;
        public override bool Equals(object obj) => obj is IfcVolumeMeasure other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcDimensionCount : IIfcValue, IEquatable<IfcDimensionCount>
    {
        private readonly long _value;

        public IfcDimensionCount(long value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcDimensionCount(long value) => new IfcDimensionCount(value);
        public static implicit operator long(IfcDimensionCount value) => value._value;
        public static bool operator ==(IfcDimensionCount a, IfcDimensionCount b) => a._value == b._value;
        public static bool operator !=(IfcDimensionCount a, IfcDimensionCount b) => !(a == b);
        public bool Equals(IfcDimensionCount other) => this == other;
        public override bool Equals(object obj) => obj is IfcDimensionCount other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly partial struct IfcTimeStamp : IIfcValue, IEquatable<IfcTimeStamp>
    {
        private readonly long _value;

        public IfcTimeStamp(long value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcTimeStamp(long value) => new IfcTimeStamp(value);
        public static implicit operator long(IfcTimeStamp value) => value._value;
        public static bool operator ==(IfcTimeStamp a, IfcTimeStamp b) => a._value == b._value;
        public static bool operator !=(IfcTimeStamp a, IfcTimeStamp b) => !(a == b);
        public bool Equals(IfcTimeStamp other) => this == other;
        public override bool Equals(object obj) => obj is IfcTimeStamp other && this == other;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

}
