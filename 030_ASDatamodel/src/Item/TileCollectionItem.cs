using Newtonsoft.Json;
using System;

namespace AS.Datamodel.Item
{
    /// <summary>
    /// Represents a tile collection, including information for a tile database entry.
    /// </summary>
    [Serializable]
    public class TileCollectionItem : AbstractItem<TileCollectionItem>
    {
        public TileCollectionItem(
            string vendorId,
            string itemId,
            string name)
            : base(vendorId, itemId, name)
        {
        }

        /// <inheritdoc/>
        public override bool Equals(AbstractItem<TileCollectionItem>? other)
        {
            // Repeats the shared field check, so this method also works when it is called
            // directly.
            return
                other != null &&
                VendorId == other.VendorId &&
                ItemId == other.ItemId &&
                Name == other.Name;
        }
    }
}
