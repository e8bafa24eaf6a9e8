/*
 * Collection item identified only by vendor, item id and name, with hashing inherited from
 * AbstractItem<T> over those three fields.
 */
using Newtonsoft.Json;
using System;

namespace AS.Datamodel.Item
{
    /// <summary>
    /// Represents a sanitary collection, including information for a database entry.
    /// </summary>
    [Serializable]
    public class SaniCollectionItem : AbstractItem<SaniCollectionItem>
    {
        public SaniCollectionItem(
            string vendorId,
            string itemId,
            string name)
            : base(vendorId, itemId, name)
        {
        }

        /// <inheritdoc/>
        public override bool Equals(AbstractItem<SaniCollectionItem>? other)
        {
            // Returns false for null. Through Equals(object), these fields have already been
            // compared once by the base class.
            return
                other != null &&
                VendorId == other.VendorId &&
                ItemId == other.ItemId &&
                Name == other.Name;
        }
    }
}
