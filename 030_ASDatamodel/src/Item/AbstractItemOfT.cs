using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace AS.Datamodel.Item
{
    /// <summary>
    ///   Represents a single item, like a tile or just a collection.
    /// </summary>
    [ImmutableObject(true)]
    [DebuggerDisplay("{Name} ({ItemId})")]
    public abstract class AbstractItem<T>
        : AbstractItem, IEquatable<AbstractItem<T>> where T : AbstractItem<T>
    {
        /// <summary>
        /// Constructs an item.
        /// </summary>
        /// <param name="vendorId">The id of the manufacturer of the item.</param>
        /// <param name="itemId">The Id of the item.</param>
        /// <param name="name">The displayed name of the item.</param>
        protected AbstractItem(
            string vendorId,
            string itemId,
            string name
        )
            : base(vendorId, itemId, name)
        {
        }

        /// <inheritdoc />
        public abstract bool Equals(AbstractItem<T>? other);

        /// <summary>
        /// The shared vendor, item id and name check that runs before the subclass Equals.
        /// </summary>
        private bool EqualsThis(AbstractItem<T> other)
        {
            return
                VendorId == other.VendorId &&
                ItemId == other.ItemId &&
                Name == other.Name;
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

            // An exact type check, so two different item classes never compare equal even with the
            // same ids.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // Runs the shared fields first, so a subclass Equals can return true and still require
            // matching vendor, id and name.
            if (!EqualsThis((AbstractItem<T>)obj))
            {
                return false;
            }

            return Equals((AbstractItem<T>?)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes only the shared fields, which every equal pair has in common.
            return HashCode.Combine(VendorId, ItemId, Name);
        }
    }
}
