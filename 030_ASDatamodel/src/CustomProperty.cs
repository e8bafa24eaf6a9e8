using Newtonsoft.Json;
using System;

namespace AS.Datamodel
{
    /// <summary>
    /// Represents an instance of a custom property for use in extending the basic data model.
    /// </summary>
    [Serializable]
    public struct CustomProperty : IEquatable<CustomProperty>
    {
        /// <summary>
        /// The name of the property.
        /// </summary>
        [JsonProperty("Name")]
        public readonly string Name;

        /// <summary>
        /// The value of the property.
        /// </summary>
        [JsonProperty("Value")]
        public readonly object Value;

        /// <summary>
        /// Null name and null value are both accepted and take part in equality and hashing.
        /// </summary>
        public CustomProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <inheritdoc />
        public bool Equals(CustomProperty other)
        {
            // The static object.Equals is used so that two null values count as equal, and boxed
            // values compare through their own Equals.
            return Name == other.Name && Equals(Value, other.Value);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return obj is CustomProperty customProperty && Equals(customProperty);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the same two fields that Equals compares, so equal properties always share a
            // hash code.
            return HashCode.Combine(Name, Value);
        }
    }
}
