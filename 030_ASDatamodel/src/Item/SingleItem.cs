/*
 * Base for items that belong to a series and carry a description. It adds those two values to the
 * vendor, item id and name kept by AbstractItem, and extends both equality and hashing to cover
 * all five.
 */
using Newtonsoft.Json;
using System;

namespace AS.Datamodel.Item
{
    /// <inheritdoc cref="AbstractItem"/>
    public abstract class SingleItem<T> : AbstractItem<T> where T : AbstractItem<T>
    {
        /// <summary>
        /// The base constructor stores vendor, item id and name; series and description are kept
        /// here.
        /// </summary>
        public SingleItem(
            string vendorId,
            string seriesId,
            string itemId,
            string name,
            string description)
            : base(vendorId, itemId, name)
        {
            SeriesId = seriesId;
            Description = description;
        }

        /// <summary>
        /// Repeats the three base fields, so the result is complete when
        /// Equals(AbstractItem&lt;T&gt;) is called directly rather than through Equals(object).
        /// </summary>
        private bool EqualsThis(SingleItem<T> other)
        {
            return
                SeriesId == other.SeriesId &&
                Description == other.Description &&
                VendorId == other.VendorId &&
                ItemId == other.ItemId &&
                Name == other.Name;
        }

        /// <inheritdoc />
        public override bool Equals(AbstractItem<T>? other)
        {
            // When called from Equals(object), the base type check ensures that other has the same
            // runtime type as this item, so the cast holds.
            return EqualsThis((SingleItem<T>)other);
        }

        /// <summary>
        /// Gets the series Id of the item.
        /// </summary>
        public string SeriesId { get; }

        /// <summary>
        /// Gets the description of the item.
        /// </summary>
        public string Description { get; }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes all five compared values, so items that are equal here also get equal hashes.
            return HashCode.Combine(SeriesId, Description, VendorId, ItemId, Name);
        }
    }
}
