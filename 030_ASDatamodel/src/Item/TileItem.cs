using Newtonsoft.Json;
using System;

namespace AS.Datamodel.Item
{
    /// <summary>
    /// Represents a single item.
    /// </summary>
    [Serializable]
    public class TileItem : SingleItem<TileItem>
    {
        public TileItem(
            string vendorId,
            string seriesId,
            string itemId,
            string name,
            string description)
            : base(vendorId, seriesId, itemId, name, description)
        {
        }

        /// <inheritdoc />
        public override bool Equals(AbstractItem<TileItem>? other)
        {
            // Called through Equals(object), this runs after the vendor, id and name check has
            // already passed.
            return true;
        }
    }
}
