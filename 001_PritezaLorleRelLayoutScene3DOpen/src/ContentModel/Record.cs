/*
 * Holds one named, typed setting as two strings so XmlSerializer can write it as three attributes,
 * and converts between that text and typed values. Each SetValue method sets the RecordType and
 * formats the value with the invariant culture; vector and matrix components are joined by single
 * spaces. The matching GetValue method first checks that Type agrees, then splits and parses the
 * text, and wraps any parse failure in RecordInvalidException. Validate checks the text against a
 * pattern for its type without converting it. Each typed constructor pairs a name with one of the
 * SetValue methods, so a record built that way already has Type and Value in step.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using GalmeRel;
using System.Globalization;


namespace Priteza.LorleRel.Layout.Scene3DOpenDocument.ContentModel
{
    /// <summary>
    /// Shows all three serialized fields in the debugger, so a record's text can be compared with
    /// its declared type at a glance.
    /// </summary>
    [DebuggerDisplay("Name: {Name}; Value: {Value}; Type: {Type}")]
    public class Record
    {
        /// <summary>
        /// Key of the record; no conversion or validation here reads or checks it.
        /// </summary>
        [XmlAttribute("name")] public string Name;
        /// <summary>
        /// Text form of the value, laid out according to Type; for example, a Float3 of (1, 2.5,
        /// -3) is stored as "1 2.5 -3".
        /// </summary>
        [XmlAttribute("value")] public string Value;
        /// <summary>
        /// Selects which GetValue method will accept the record and which pattern Validate applies;
        /// XmlSerializer writes the enum member name, such as Float4x4.
        /// </summary>
        [XmlAttribute("type")] public RecordType Type;

        // Validation

        const string patternBool = @"^(?i:True|False)$";
        /// <summary>
        /// Allows one to three digits and no sign; the 0–255 range is enforced only by byte.Parse
        /// in GetValueByte.
        /// </summary>
        const string patternByte = @"^\d{1,3}$";
        /// <summary>
        /// Allows an optional minus sign and one to five digits, for example "-32768".
        /// </summary>
        const string patternShort = @"^-?\d{1,5}$";
        /// <summary>
        /// Allows an optional minus sign and one to ten digits, which is enough digits for every
        /// int value.
        /// </summary>
        const string patternInt = @"^-?\d{1,10}$";
        /// <summary>
        /// Allows no sign and one to ten digits, which covers every uint value up to "4294967295".
        /// </summary>
        const string patternUint = @"^\d{1,10}$";
        /// <summary>
        /// A signed number with an optional point and exponent, or NaN or Infinity. It is not
        /// anchored, so it can be combined into the patterns below.
        /// </summary>
        const string patternFloat = @"(-?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?|NaN|-?Infinity)";
        /// <summary>
        /// Requires exactly one whitespace character between components, and the anchors span the
        /// whole string, so leading, trailing or doubled spaces fail.
        /// </summary>
        const string patternFloat2 = "^" + patternFloat + @"\s" + patternFloat + "$";
        /// <summary>
        /// Three float components, used for Float3.
        /// </summary>
        const string patternFloat3 = "^" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + "$";
        /// <summary>
        /// Four float components, used for Float4.
        /// </summary>
        const string patternFloat4 = "^" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + "$";
        /// <summary>
        /// Sixteen float components for a 4x4 matrix, in the order SetValueFloat4x4 writes them.
        /// </summary>
        const string patternFloat4x4 = "^" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + @"\s" + patternFloat + "$";

        // Constructors

        /// <summary> Creates an empty Record used for serialization. </summary>
        public Record() { }

        /// <summary> Constructs a boolean Record. </summary>
        public Record(string name, bool value)
        {
            // The name is taken as given; the SetValue call below fills both Type and Value.
            Name = name;
            SetValueBool(value);
        }

        /// <summary> Constructs an integer Record. </summary>
        public Record(string name, int value)
        {
            Name = name;
            // Stored as RecordType.Int; byte, short and uint records have no constructor and are
            // built with the parameterless constructor plus SetValueByte, SetValueShort or
            // SetValueUInt.
            SetValueInt(value);
        }

        /// <summary> Constructs a float Record. </summary>
        public Record(string name, float value)
        {
            Name = name;
            SetValueFloat(value);
        }

        /// <summary> Constructs a Float2 Record. </summary>
        public Record(string name, Float2 value)
        {
            Name = name;
            SetValueFloat2(value);
        }

        /// <summary> Constructs a Float3 Record. </summary>
        public Record(string name, Float3 value)
        {
            Name = name;
            SetValueFloat3(value);
        }

        /// <summary> Constructs a Float4 Record. </summary>
        public Record(string name, Float4 value)
        {
            Name = name;
            SetValueFloat4(value);
        }

        /// <summary> Constructs a Float4x4 Record. </summary>
        public Record(string name, Float4x4 value)
        {
            Name = name;
            SetValueFloat4x4(value);
        }

        /// <summary> Constructs a String Record. </summary>
        public Record(string name, string value)
        {
            Name = name;
            // Value is stored unchanged and may be null.
            SetValueString(value);
        }

        // Methods

        public void Validate(Record record)
        {
            // Reads only this record's own Type and Value; it returns normally on success and
            // reports failure only by throwing.
            var isMatch = false;
            switch (Type)
            {
                case RecordType.Bool:
                    // patternBool ignores case, so "true" and "FALSE" both pass.
                    isMatch = Regex.IsMatch(Value, patternBool);
                    break;
                case RecordType.Byte:
                    isMatch = Regex.IsMatch(Value, patternByte);
                    break;
                case RecordType.Short:
                    isMatch = Regex.IsMatch(Value, patternShort);
                    break;
                case RecordType.Int:
                    isMatch = Regex.IsMatch(Value, patternInt);
                    break;
                case RecordType.UInt:
                    isMatch = Regex.IsMatch(Value, patternUint);
                    break;
                case RecordType.Float:
                    // patternFloat has no anchors of its own, so they are added here to reject any
                    // text around a single number.
                    isMatch = Regex.IsMatch(Value, "^" + patternFloat + "$");
                    break;
                case RecordType.Float2:
                    isMatch = Regex.IsMatch(Value, patternFloat2);
                    break;
                case RecordType.Float3:
                    isMatch = Regex.IsMatch(Value, patternFloat3);
                    break;
                case RecordType.Float4:
                    isMatch = Regex.IsMatch(Value, patternFloat4);
                    break;
                case RecordType.Float4x4:
                    isMatch = Regex.IsMatch(Value, patternFloat4x4);
                    break;
                case RecordType.String:
                    // Any text counts as a valid string, so this case is the only one that skips
                    // the regular expression, and it also accepts a null Value.
                    isMatch = true;
                    break;
                default:
                    // Reached when Type holds a number outside the enum's defined members, such as
                    // (RecordType)42.
                    throw new ArgumentOutOfRangeException();
            }

            // For every type except String, Regex.IsMatch throws ArgumentNullException on a null
            // Value before this check is reached.
            if (!isMatch)
                throw new RecordInvalidException(this);
        }

        /// <summary> Returns a byte value expressed by the record.
        /// Throws: RecordInvalidException
        /// </summary>
        public byte GetValueByte()
        {
            // The type check sits outside the try, so a mismatch surfaces as
            // UnexpectedRecordTypeException instead of being wrapped as RecordInvalidException.
            if (Type != RecordType.Byte)
                throw new UnexpectedRecordTypeException(this);

            try
            {
                // Text such as "300" matches patternByte, but it overflows here and is reported
                // through the catch below.
                return byte.Parse(Value);
            }
            catch (Exception ex)
            {
                // The original parse exception is kept as the inner exception so the underlying
                // cause stays visible.
                throw new RecordInvalidException(this, ex);
            }
        }

        /// <summary> Creates a byte value record. </summary>
        public void SetValueByte(byte value)
        {
            Type = RecordType.Byte;
            // Invariant formatting keeps the text free of culture-specific digits and separators.
            Value = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Returns a bool value expressed by the record.
        /// Throws: RecordInvalidException
        /// </summary>
        public bool GetValueBool()
        {
            if (Type != RecordType.Bool)
                throw new UnexpectedRecordTypeException(this);

            try
            {
                // bool.Parse accepts "True" or "False" in any case, which matches what
                // SetValueBool writes.
                return bool.Parse(Value);
            }
            catch (Exception ex)
            {
                throw new RecordInvalidException(this, ex);
            }
        }

        /// <summary> Creates a bool value record. </summary>
        public void SetValueBool(bool value)
        {
            Type = RecordType.Bool;
            // Writes "True" or "False".
            Value = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Returns a short value expressed by the record.
        /// Throws: RecordInvalidException
        /// </summary>
        public short GetValueShort()
        {
            if (Type != RecordType.Short)
                throw new UnexpectedRecordTypeException(this);

            try
            {
                // Text such as "40000" fits patternShort, but it overflows short and is reported
                // as RecordInvalidException.
                return short.Parse(Value);
            }
            catch (Exception ex)
            {
                throw new RecordInvalidException(this, ex);
            }
        }

        /// <summary> Creates a short value record. </summary>
        public void SetValueShort(short value)
        {
            Type = RecordType.Short;
            Value = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Returns an integer value expressed by the record.
        /// Throws: RecordInvalidException
        /// </summary>
        public int GetValueInt()
        {
            if (Type != RecordType.Int)
                throw new UnexpectedRecordTypeException(this);

            try
            {
                // Any failure here, whether from empty text, null or overflow, comes out as
                // RecordInvalidException.
                return int.Parse(Value);
            }
            catch (Exception ex)
            {
                throw new RecordInvalidException(this, ex);
            }
        }

        /// <summary> Creates an integer value record. </summary>
        public void SetValueInt(int value)
        {
            Type = RecordType.Int;
            Value = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Returns an unsigned integer value expressed by the record.
        /// Throws: RecordInvalidException
        /// </summary>
        public uint GetValueUInt()
        {
            if (Type != RecordType.UInt)
                throw new UnexpectedRecordTypeException(this);

            try
            {
                // A leading minus sign or a value above 4294967295 makes uint.Parse fail, and the
                // record is then reported as invalid.
                return uint.Parse(Value);
            }
            catch (Exception ex)
            {
                throw new RecordInvalidException(this, ex);
            }
        }

        /// <summary> Creates an unsigned integer value record. </summary>
        public void SetValueUInt(uint value)
        {
            Type = RecordType.UInt;
            Value = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Returns a float value expressed by the record.
        /// Throws: RecordInvalidException
        /// </summary>
        public float GetValueFloat()
        {
            if (Type != RecordType.Float)
                throw new UnexpectedRecordTypeException(this);

            try
            {
                // The invariant culture expects a period as the decimal separator, matching
                // SetValueFloat; "NaN", "Infinity" and "-Infinity" also parse.
                return float.Parse(Value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new RecordInvalidException(this, ex);
            }
        }

        /// <summary> Creates a float value record. </summary>
        public void SetValueFloat(float value)
        {
            Type = RecordType.Float;
            // Special values and large magnitudes are written as "NaN", "Infinity" or an exponent
            // form such as "1E+20", all of which patternFloat accepts.
            Value = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Returns a Float2 value expressed by the record.
        /// Throws: RecordInvalidException
        /// </summary>
        public Float2 GetValueFloat2()
        {
            if (Type != RecordType.Float2)
                throw new UnexpectedRecordTypeException(this);

            // Splitting on a single space turns "1 2" into two parts, while "1  2" gives three
            // parts, one of them empty, and fails the count check below.
            var values = Regex.Split(Value, @" ");
            // The count is checked before parsing, so a wrong number of components is reported
            // without an inner exception.
            if (values.Length != 2)
                throw new RecordInvalidException(this);

            float x, y;
            try
            {
                x = float.Parse(values[0], CultureInfo.InvariantCulture);
                y = float.Parse(values[1], CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new RecordInvalidException(this, ex);
            }

            // The components are used in the order they were written: part 0 becomes X and part 1
            // becomes Y.
            return new Float2(x, y);
        }

        /// <summary> Creates a Float2 value record. </summary>
        public void SetValueFloat2(Float2 value)
        {
            Type = RecordType.Float2;
            // Writes X and Y separated by one space, the layout that GetValueFloat2 splits.
            Value = value.X.ToString(CultureInfo.InvariantCulture) + " " + value.Y.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Returns a Float3 value expressed by the record.
        /// Throws: RecordInvalidException
        /// </summary>
        public Float3 GetValueFloat3()
        {
            if (Type != RecordType.Float3)
                throw new UnexpectedRecordTypeException(this);

            // Uses the same single-space split as GetValueFloat2, so any extra space changes the
            // part count.
            var values = Regex.Split(Value, @" ");
            if (values.Length != 3)
                throw new RecordInvalidException(this);

            float x, y, z;
            try
            {
                x = float.Parse(values[0], CultureInfo.InvariantCulture);
                y = float.Parse(values[1], CultureInfo.InvariantCulture);
                z = float.Parse(values[2], CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new RecordInvalidException(this, ex);
            }

            // Parts 0, 1 and 2 become X, Y and Z.
            return new Float3(x, y, z);
        }

        /// <summary> Creates a Float3 value record. </summary>
        public void SetValueFloat3(Float3 value)
        {
            Type = RecordType.Float3;
            // Writes in X, Y, Z order, matching the indices GetValueFloat3 reads.
            Value = value.X.ToString(CultureInfo.InvariantCulture) + " "
                  + value.Y.ToString(CultureInfo.InvariantCulture) + " "
                  + value.Z.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Returns a Float4 value expressed by the record.
        /// Throws: RecordInvalidException
        /// </summary>
        public Float4 GetValueFloat4()
        {
            if (Type != RecordType.Float4)
                throw new UnexpectedRecordTypeException(this);

            // Requires exactly four parts; for example, "0 0 0 1" yields Float4(0, 0, 0, 1).
            var values = Regex.Split(Value, @" ");
            if (values.Length != 4)
                throw new RecordInvalidException(this);

            float x, y, z, w;
            try
            {
                x = float.Parse(values[0], CultureInfo.InvariantCulture);
                y = float.Parse(values[1], CultureInfo.InvariantCulture);
                z = float.Parse(values[2], CultureInfo.InvariantCulture);
                w = float.Parse(values[3], CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new RecordInvalidException(this, ex);
            }

            return new Float4(x, y, z, w);
        }

        /// <summary> Creates a Float4 value record. </summary>
        public void SetValueFloat4(Float4 value)
        {
            Type = RecordType.Float4;
            // Writes in X, Y, Z, W order, matching the indices GetValueFloat4 reads.
            Value = value.X.ToString(CultureInfo.InvariantCulture) + " "
                  + value.Y.ToString(CultureInfo.InvariantCulture) + " "
                  + value.Z.ToString(CultureInfo.InvariantCulture) + " "
                  + value.W.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Returns a Float4x4 value expressed by the record.
        /// Throws: RecordInvalidException
        /// </summary>
        public Float4x4 GetValueFloat4x4()
        {
            if (Type != RecordType.Float4x4)
                throw new UnexpectedRecordTypeException(this);

            var values = Regex.Split(Value, @" ");
            // Requires exactly sixteen parts; any other count is rejected before any parsing
            // happens.
            if (values.Length != 16)
                throw new RecordInvalidException(this);

            float m11, m12, m13, m14, m21, m22, m23, m24, m31, m32, m33, m34, m41, m42, m43, m44;
            try
            {
                // Fills the matrix row by row: parts 0–3 become M11–M14, parts 4–7 become M21–M24,
                // and so on up to M44.
                m11 = float.Parse(values[0], CultureInfo.InvariantCulture);
                m12 = float.Parse(values[1], CultureInfo.InvariantCulture);
                m13 = float.Parse(values[2], CultureInfo.InvariantCulture);
                m14 = float.Parse(values[3], CultureInfo.InvariantCulture);
                m21 = float.Parse(values[4], CultureInfo.InvariantCulture);
                m22 = float.Parse(values[5], CultureInfo.InvariantCulture);
                m23 = float.Parse(values[6], CultureInfo.InvariantCulture);
                m24 = float.Parse(values[7], CultureInfo.InvariantCulture);
                m31 = float.Parse(values[8], CultureInfo.InvariantCulture);
                m32 = float.Parse(values[9], CultureInfo.InvariantCulture);
                m33 = float.Parse(values[10], CultureInfo.InvariantCulture);
                m34 = float.Parse(values[11], CultureInfo.InvariantCulture);
                m41 = float.Parse(values[12], CultureInfo.InvariantCulture);
                m42 = float.Parse(values[13], CultureInfo.InvariantCulture);
                m43 = float.Parse(values[14], CultureInfo.InvariantCulture);
                m44 = float.Parse(values[15], CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new RecordInvalidException(this, ex);
            }

            return new Float4x4(m11, m12, m13, m14, m21, m22, m23, m24, m31, m32, m33, m34, m41, m42, m43, m44);
        }

        /// <summary> Creates a Float4x4 value record. </summary>
        public void SetValueFloat4x4(Float4x4 value)
        {
            Type = RecordType.Float4x4;
            // Writes row by row from M11 to M44, so GetValueFloat4x4 reads back the same order; an
            // identity matrix becomes "1 0 0 0 0 1 0 0 0 0 1 0 0 0 0 1".
            Value = value.M11.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M12.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M13.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M14.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M21.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M22.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M23.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M24.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M31.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M32.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M33.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M34.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M41.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M42.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M43.ToString(CultureInfo.InvariantCulture) + " "
                  + value.M44.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Returns a string value expressed by the record.
        /// Throws: UnexpectedRecordTypeException
        /// </summary>
        public string GetValueString()
        {
            if (Type != RecordType.String)
                throw new UnexpectedRecordTypeException(this);

            // No parsing is needed, so Value is returned exactly as stored, including null.
            return Value;
        }

        /// <summary> Creates a string value record. </summary>
        public void SetValueString(string value)
        {
            Type = RecordType.String;
            // Not checked against any pattern; any text, including text containing spaces, is
            // accepted.
            Value = value;
        }
    }
}
