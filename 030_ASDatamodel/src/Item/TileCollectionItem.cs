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
            // Called through Equals(object), this runs after the vendor, id and name check has
            // already passed.
            return true;
        }
    }
}
