/*
 * Describes one presented object: an id and a type, plus ordered arrays of items, directory
 * bindings and custom properties. Each array is copied in when the object is built and copied out
 * as an immutable collection on each read. Equality compares id, type and all three arrays
 * position by position. Hashing covers id, type, items and custom properties.
 */
using AS.Datamodel.Item;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;

namespace AS.Datamodel.Presentation
{
    /// <summary>
    /// Defines the presentation object type.
    /// </summary>
    [Serializable]
    public enum PresentationObjectType
    {
        /// <summary>
        /// These members have no explicit numbers, so they are 0, 1 and 2 in declaration order;
        /// Newtonsoft.Json writes enums as these numbers unless a string converter is set, so
        /// reordering them changes serialized data.
        /// </summary>
        Custom,
        Tile,
        Sani
    }

    /// <summary>
    /// Represents a single Presentation.Presentation object, which is linked to a (possibly 3D positioned) presentationParameter.
    /// </summary>
    [Serializable]
    [ImmutableObject(true)]
    public class PresentationObject : IEquatable<PresentationObject>
    {
        [JsonProperty("Items")]
        private readonly AbstractItem[] _items;

        [JsonProperty("DirectoryBindings")]
        private ItemDirectoryBinding[] _directoryBindings;

        [JsonProperty("CustomProperties")]
        private readonly CustomProperty[] _customProperties;

        /// <summary>
        /// ToArray copies each sequence; a null argument makes ToArray throw.
        /// </summary>
        public PresentationObject(
            string id,
            PresentationObjectType type,
            IEnumerable<ItemDirectoryBinding> directoryBindings,
            IEnumerable<AbstractItem> items,
            IEnumerable<CustomProperty> customProperties)
        {
            Id = id;
            Type = type;
            _items = items.ToArray();
            _directoryBindings = directoryBindings.ToArray();
            _customProperties = customProperties.ToArray();
        }

        /// <summary>
        /// Newtonsoft.Json calls this constructor with only id and type; the serializer fills the
        /// three arrays from their JSON properties.
        /// </summary>
        [JsonConstructor]
        private PresentationObject(
            string id,
            PresentationObjectType type
        )
        {
            Id = id;
            Type = type;
        }

        /// <summary>
        /// Gets the tileItem currently active for this socket.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<AbstractItem> Items => ImmutableList<AbstractItem>
            .Empty
            .AddRange(_items);


        /// <summary>
        /// Gets the instructions on where the services should search for linked tileItem sockets further instructions.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<ItemDirectoryBinding> DirectoryBindings => ImmutableList<ItemDirectoryBinding>
            .Empty.AddRange(_directoryBindings);

        /// <summary>
        /// Gets the custom properties for the socket.
        /// </summary>
        [JsonIgnore]
        public ImmutableArray<CustomProperty> CustomProperties
        {
            // Returns an ImmutableArray, a struct, unlike the list-typed getters above; each read
            // builds a new one from the stored array.
            get
            {
                ImmutableArray<CustomProperty> immutableArray = ImmutableArray<CustomProperty>.Empty;
                return immutableArray.AddRange(_customProperties);
            }
        }

        /// <summary>
        /// The Id of the presentable object.
        /// </summary>
        [JsonProperty("Id")]
        public readonly string Id;

        /// <summary>
        /// The type of the presented object.
        /// </summary>
        [JsonProperty("Type")]
        public readonly PresentationObjectType Type;

        /// <inheritdoc />
        public bool Equals(PresentationObject? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The cheap scalar checks run before any array work.
            if (Id != other.Id || Type != other.Type)
            {
                return false;
            }

            // All three lengths are checked before any element loop, so each loop can index the
            // other object's arrays safely.
            if (_items.Length != other._items.Length)
            {
                return false;
            }

            if (_directoryBindings.Length != other._directoryBindings.Length)
            {
                return false;
            }

            if (_customProperties.Length != other._customProperties.Length)
            {
                return false;
            }

            for (int i = 0; i < _items.Length; i++)
            {
                if (!Equals(_items[i], other._items[i]))
                {
                    return false;
                }
            }

            for (int i = 0; i < _directoryBindings.Length; i++)
            {
                // The static Equals boxes both structs and reaches
                // ItemDirectoryBinding.Equals(object), which compares vendor, type, binding type
                // and object ids in order.
                if (!Equals(_directoryBindings[i], other._directoryBindings[i]))
                {
                    return false;
                }
            }

            for (int i = 0; i < _customProperties.Length; i++)
            {
                // CustomProperty equality compares Name with == and Value through object Equals.
                if (!Equals(_customProperties[i], other._customProperties[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((PresentationObject)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Directory bindings are not hashed. Equal objects still hash alike, because every
            // value hashed here is also compared by Equals.
            HashCode hash = new HashCode();
            hash.Add(Id);
            hash.Add(Type);
            foreach (AbstractItem item in _items)
            {
                hash.Add(item);
            }

            foreach (CustomProperty property in _customProperties)
            {
                hash.Add(property);
            }

            return hash.ToHashCode();
        }
    }
}
