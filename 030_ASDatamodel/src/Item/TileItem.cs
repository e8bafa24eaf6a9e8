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
            // Compares series, description and the shared fields, so this method also works when
            // it is called directly.
            return other is TileItem && base.Equals(other);
        }
    }
}
