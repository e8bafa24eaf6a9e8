using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalmeRel;
using Priteza.Utils;

namespace ValvaLix.Scene3D
{
    partial class AttributeSet : Dictionary<string, object>, IAttributeSet
    {
        /// <summary>
        /// Retrieves a typed attribute by its name
        /// </summary>
        private T GetAttribute<T>(string name)
        {
            // Throws ArgumentException both when the name is missing and when the stored value has
            // the wrong type.
            if (!ContainsKey(name))
                throw new ArgumentException(string.Format("No {0} attribute.", name));
            if (!(this[name] is T))
                throw new ArgumentException(string.Format(
                    "{0} attribute is not of type {1}, but of type {2}",
                    name, typeof(T).FullName, this[name].GetType().FullName));
            return (T)this[name];
        }

        /// <summary>
        /// Copies all attributes from another set into this one
        /// </summary>
        public void AssignFrom(IAttributeSet from)
        {
            // Serialize the other one into a memory stream and read it from there.
            var stream = new MemoryStream();
            // The BinaryWriter is never flushed, which works only because it writes straight into
            // the MemoryStream.
            var writer = new BinaryWriter(stream);
            from.Write(writer);
            stream.Position = 0;
            var reader = new BinaryReader(stream);
            // Read adds to or overwrites the existing entries without clearing them, so keys found
            // only in this set remain.
            this.Read(reader);
        }

        /// <summary>
        /// Returns whether the attribute set has an attribute with the given name
        /// </summary>
        public bool HasAttribute(string name)
        {
            return ContainsKey(name);
        }

        /// <summary>
        /// Returns whether the attribute set has an attribute with the given name
        /// and that attribute is also of the specified type
        /// </summary>
        bool HasAttribute<T>(string name)
        {
            object val;
            // This needs an exact type match, unlike the `is` test in GetAttribute. A null value
            // throws here.
            return TryGetValue(name, out val) && val.GetType() == typeof(T);
        }

        #region IAttributeSet Members

        /// <summary>
        /// Adds a new string attribute or replaces existing one.
        /// </summary>
        public void SetAttribute(string name, string value)
        {
            this[name] = value;
        }
        /// <summary>
        /// Adds a new boolean attribute or replaces existing one.
        /// </summary>
        public void SetAttribute(string name, bool value)
        {
            this[name] = value;
        }
        /// <summary>
        /// Adds a new integer attribute or replaces existing one.
        /// </summary>
        public void SetAttribute(string name, int value)
        {
            this[name] = value;
        }
        /// <summary>
        /// Adds a new float attribute or replaces existing one.
        /// </summary>
        public void SetAttribute(string name, float value)
        {
            this[name] = value;
        }
        /// <summary>
        ///  Adds a new double attribute or replaces existing one.
        /// </summary>
        public void SetAttribute(string name, double value)
        {
            this[name] = value;
        }
        /// <summary>
        /// Adds a new 3-dimensional float vector attribute or replaces existing one.
        /// </summary>
        public void SetAttribute(string name, Float3 value)
        {
            this[name] = value;
        }
        /// <summary>
        /// Adds a new 4-dimensional float vector attribute or replaces existing one.
        /// </summary>
        public void SetAttribute(string name, Float4 value)
        {
            this[name] = value;
        }

        public string GetStringAttribute(string name) { return GetAttribute<string>(name); }
        public bool GetBooleanAttribute(string name) { return GetAttribute<bool>(name); }
        public int GetIntegerAttribute(string name) { return GetAttribute<int>(name); }
        public float GetFloatAttribute(string name) { return GetAttribute<float>(name); }
        public double GetDoubleAttribute(string name) { return GetAttribute<double>(name); }
        public Float3 GetPoint3DAttribute(string name) { return GetAttribute<Float3>(name); }
        public Float4 GetColorFAttribute(string name) { return GetAttribute<Float4>(name); }

        public bool HasStringAttribute(string name) { return HasAttribute<string>(name); }
        public bool HasBooleanAttribute(string name) { return HasAttribute<bool>(name); }
        public bool HasIntegerAttribute(string name) { return HasAttribute<int>(name); }
        public bool HasFloatAttribute(string name) { return HasAttribute<float>(name); }
        public bool HasDoubleAttribute(string name) { return HasAttribute<double>(name); }
        public bool HasPoint3DAttribute(string name) { return HasAttribute<Float3>(name); }
        public bool HasColorFAttribute(string name) { return HasAttribute<Float4>(name); }

        /// <summary>
        /// Returns the attribute, or the default when it is missing or of another type.
        /// </summary>
        public T GetAttribute<T>(string name, Func<T> defaultValue)
        {
            object val;
            return TryGetValue(name, out val) && val is T ? (T)val : defaultValue();
        }

        public T GetAttribute<T>(string name, T defaultValue)
        {
            return GetAttribute(name, () => defaultValue);
        }

        #endregion

        /// <summary>
        /// The numeric values are written into the stream, so members may only be added at the end,
        /// never reordered.
        /// </summary>
        enum AttributeSetRecordType
        {
            None,
            String,
            Boolean,
            Int32,
            Single,
            Double,
            Float3,
            ColorF
        };

        /// <summary>
        /// Returns the attribute record type matching a given object type
        /// </summary>
        static AttributeSetRecordType GetRecordType(object o)
        {
            // Float4 maps to ColorF. Any other type maps to None, which makes Write throw after
            // the name and type have already been written.
            if (o is string)
                return AttributeSetRecordType.String;
            if (o is bool)
                return AttributeSetRecordType.Boolean;
            if (o is int)
                return AttributeSetRecordType.Int32;
            if (o is float)
                return AttributeSetRecordType.Single;
            if (o is double)
                return AttributeSetRecordType.Double;
            if (o is Float3)
                return AttributeSetRecordType.Float3;
            if (o is Float4)
                return AttributeSetRecordType.ColorF;
            return AttributeSetRecordType.None;
        }

        /// <summary>
        /// Serializes the contents of this attribute set to a byte stream
        /// </summary>
        public void Write(BinaryWriter writer)
        {
            // The layout is the count, then for each entry the name length, the name characters,
            // the type code as Int32 and then the value.
            writer.Write(this.Count);
            foreach (var record in this)
            {
                // Write name of the attribute
                var chars = record.Key.ToCharArray();
                // The length written is the char count, not the byte count. BinaryWriter encodes
                // chars as UTF-8, and ReadChars reads back the same number of chars.
                writer.Write(chars.Length);
                writer.Write(chars);

                // Write the type of the attribute
                var recordType = GetRecordType(record.Value);
                writer.Write((int)recordType);

                // Write the value of the attribute
                switch (recordType)
                {
                    case AttributeSetRecordType.String:
                        chars = ((string)record.Value).ToCharArray();
                        writer.Write(chars.Length);
                        writer.Write(chars);
                        break;
                    case AttributeSetRecordType.Boolean:
                        writer.Write((bool)record.Value);
                        break;
                    case AttributeSetRecordType.Int32:
                        writer.Write((int)record.Value);
                        break;
                    case AttributeSetRecordType.Single:
                        writer.Write((float)record.Value);
                        break;
                    case AttributeSetRecordType.Double:
                        writer.Write((double)record.Value);
                        break;
                    case AttributeSetRecordType.Float3:
                        Priteza.Utils.Utils.Write((Float3)record.Value, writer);
                        break;
                    case AttributeSetRecordType.ColorF:
                        Priteza.Utils.Utils.Write((Float4)record.Value, writer);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Deserializes the contents of this attribute set from a byte stream
        /// </summary>
        public void Read(BinaryReader reader)
        {
            // Each entry is added or overwritten through SetAttribute. An unknown type code throws
            // and leaves the entries read so far in place.
            int attrCount = reader.ReadInt32();
            for (int i = 0; i < attrCount; ++i)
            {
                // Read name of the attribute
                int chrCount = reader.ReadInt32();
                var name = new string(reader.ReadChars(chrCount));

                // Read the type of the attribute
                var type = (AttributeSetRecordType)reader.ReadInt32();

                // Read the value of the attribute
                switch (type)
                {
                    case AttributeSetRecordType.String:
                        int len = reader.ReadInt32();
                        var value = new string(reader.ReadChars(len));
                        SetAttribute(name, value);
                        break;
                    case AttributeSetRecordType.Boolean:
                        bool bval = reader.ReadBoolean();
                        SetAttribute(name, bval);
                        break;
                    case AttributeSetRecordType.Int32:
                        int ival = reader.ReadInt32();
                        SetAttribute(name, ival);
                        break;
                    case AttributeSetRecordType.Single:
                        float fval = reader.ReadSingle();
                        SetAttribute(name, fval);
                        break;
                    case AttributeSetRecordType.Double:
                        double dval = reader.ReadDouble();
                        SetAttribute(name, dval);
                        break;
                    case AttributeSetRecordType.Float3:
                        var f3val = Utils.ReadFloat3(reader);
                        SetAttribute(name, f3val);
                        break;
                    case AttributeSetRecordType.ColorF:
                        var f4val = Utils.ReadFloat4(reader);
                        SetAttribute(name, f4val);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
