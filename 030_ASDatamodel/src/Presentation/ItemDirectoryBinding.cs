using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;

namespace AS.Datamodel.Presentation
{
    /// <summary>
    /// Defines the directory binding type.
    /// </summary>
    public enum ItemDirectoryBindingType
    {
        /// <summary>
        /// Marks a binding whose ids name series.
        /// </summary>
        Series,
        /// <summary>
        /// Marks a binding whose ids name single items.
        /// </summary>
        Items
    }

    /// <summary>
    /// Represents a tile collection and the id(s) of some tiles from that collection.
    /// </summary>
    [Serializable]
    [ImmutableObject(true)]
    public struct ItemDirectoryBinding : IEquatable<ItemDirectoryBinding>
    {
        /// <summary>
        /// Constructs a binding for deserialization.
        /// </summary>
        /// <param name="bindingType">The kind of binding.</param>
        /// <param name="vendorId">The Id of the item's vendor.</param>
        /// <param name="objectIds">The Ids of the objects binding to this tileItem collection.</param>
        [JsonConstructor]
        public ItemDirectoryBinding(ItemDirectoryBindingType bindingType, string vendorId, string[] objectIds)
        {
            // Json.NET uses this constructor, so Type is always null after deserialization because
            // it is not serialized.
            VendorId = vendorId;
            // The caller's array is stored without copying.
            _objectIds = objectIds;
            BindingType = bindingType;
            Type = null;
        }

        /// <summary>
        /// Constructs a binding for custom object types.
        /// </summary>
        /// <param name="type">The type of the AbstractItem, implemented by the custom object.</param>
        /// <param name="bindingType">The binding type of the directory binding.</param>
        /// <param name="vendorId">The Id of the item's vendor.</param>
        /// <param name="objectIds">The Ids of the objects binding to this item collection.</param>
        public ItemDirectoryBinding(Type type, ItemDirectoryBindingType bindingType, string vendorId,
            string[] objectIds)
        {
            // Only this constructor can set Type, and Type is lost on a JSON round trip.
            Type = type;
            VendorId = vendorId;
            _objectIds = objectIds;
            BindingType = bindingType;
        }

        /// <inheritdoc />
        public bool Equals(ItemDirectoryBinding other)
        {
            // Vendor, type and binding kind are checked before the ids, the cheaper checks first.
            if (VendorId != other.VendorId)
            {
                return false;
            }

            if (Type != other.Type)
            {
                return false;
            }

            if (BindingType != other.BindingType)
            {
                return false;
            }

            // Ids compare by position with ordinal string equality, so order and case both matter.
            if (_objectIds.Length != other._objectIds.Length)
            {
                return false;
            }

            for (int i = 0; i < _objectIds.Length; i++)
            {
                if (!_objectIds[i].Equals(other._objectIds[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            return obj is ItemDirectoryBinding binding && Equals(binding);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Combines the same fields that Equals compares.
            var hash = new HashCode();
            hash.Add(Type);
            hash.Add(VendorId);
            if (_objectIds != null)
            {
                foreach (string id in _objectIds)
                {
                    hash.Add(id);
                }
            }
            hash.Add(BindingType);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Gets the type of the item the tiles from the collection are implementing.
        /// </summary>
        /// <remarks>This field will be <code>null</code> for tile collections.</remarks>
        [JsonIgnore]
        public readonly Type Type;

        /// <summary>
        /// The Id of the tiles' vendor
        /// </summary>
        [JsonProperty("VendorId")]
        public readonly string VendorId;

        /// <summary>
        /// Only this private array is serialized; ObjectIds builds a new immutable copy on every
        /// read.
        /// </summary>
        [JsonProperty("ObjectIds")]
        private readonly string[] _objectIds;

        /// <summary>
        /// The Ids of the tiles from the collection bound to this object.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<string> ObjectIds => ImmutableList<string>.Empty.AddRange(_objectIds);

        /// <summary>
        /// The binding type of the directory binding.
        /// </summary>
        [JsonProperty("BindingType")]
        public readonly ItemDirectoryBindingType BindingType;
    }
}
