/*
 * Holds an ordered, immutable set of items and defines value equality over them. The array is
 * copied in when the basket is built and copied out on each read of Items, so no caller holds the
 * stored array. Two baskets are equal when they hold equal items in the same positions, each pair
 * compared through the items' own Equals.
 */
using AS.Datamodel.Item;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;

namespace AS.Datamodel.Basket
{
    /// <summary>
    /// Represents a basket containing items.
    /// </summary>
    [Serializable]
    [ImmutableObject(true)]
    public class Basket : IEquatable<Basket>
    {
        [JsonProperty("Items")]
        private readonly AbstractItem[] _items;

        /// <summary>
        /// Newtonsoft.Json calls this constructor; it starts with an empty array, and the
        /// serializer then sets the field from the "Items" property.
        /// </summary>
        [JsonConstructor]
        private Basket()
        {
            _items = Array.Empty<AbstractItem>();
        }

        public Basket(IEnumerable<AbstractItem> items)
        {
            // ToArray copies the sequence, so later changes to the caller's collection do not
            // reach the basket.
            _items = items.ToArray();
        }

        /// <summary>
        /// Gets the items currently in this basket.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<AbstractItem> Items => ImmutableList<AbstractItem>.Empty.AddRange(_items);

        /// <inheritdoc />
        public bool Equals(Basket? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Checking the lengths first lets the loop index both arrays safely.
            if (_items.Length != other._items.Length)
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

            return Equals((Basket)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Folds item hashes in order from 17, multiplying by 31, and unchecked lets overflow
            // wrap; item hashes 5 then 7 give (17*31+5)*31+7 = 16499, and a null item counts as 0.
            return _items == null ? 0 : _items.Aggregate(17, (hash, item) => unchecked(hash * 31 + (item?.GetHashCode() ?? 0)));
        }
    }
}
