using Newtonsoft.Json;
using System;

namespace AS.Datamodel.Item
{
    /// <summary>
    /// Represents a single sanitary item with all necessary information.
    /// </summary>
    [Serializable]
    public class SaniItem : SingleItem<SaniItem>
    {
        public SaniItem(
            string databaseType,
            string vendorId,
            string seriesId,
            string itemId,
            string name,
            string description,
            string orderNumber,
            string variationId)
            : base(vendorId, seriesId, itemId, name, description)
        {
            DatabaseType = databaseType;
            OrderNumber = orderNumber;
            VariationId = variationId;
        }

        /// <summary>
        /// Private helper covering only the three fields this class adds.
        /// </summary>
        private bool Equals(SaniItem other)
        {
            return
                DatabaseType == other.DatabaseType &&
                OrderNumber == other.OrderNumber &&
                VariationId == other.VariationId;
        }

        /// <inheritdoc/>
        public override bool Equals(AbstractItem<SaniItem>? other)
        {
            // The cast assumes the argument is a SaniItem; a null argument reaches the helper,
            // which reads fields from it.
            if (!Equals((SaniItem)other))
            {
                return false;
            }

            // After the sanitary fields match, series, description and the shared fields are
            // compared.
            return base.Equals((SingleItem<SaniItem>)other);
        }

        /// <summary>
        /// The sanitary item's order number.
        /// </summary>
        [JsonProperty]
        public readonly string OrderNumber;

        /// <summary>
        /// The sanitary item's Variation.
        /// </summary>
        [JsonProperty]
        public readonly string VariationId;

        /// <summary>
        /// The sanitary item's table name in the sanitary database.
        /// </summary>
        [JsonProperty]
        public readonly string DatabaseType;
    }
}
