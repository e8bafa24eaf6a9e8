using Newtonsoft.Json;
using System.ComponentModel;

namespace AS.Datamodel.Item
{
    /// <summary>
    ///   Represents a single item, like a tile or just a collection.
    /// </summary>
    [ImmutableObject(true)]
    public abstract class AbstractItem
    {
        /// <summary>
        /// Constructs an item.
        /// </summary>
        /// <param name="vendorId">The id of the manufacturer of the tile.</param>
        /// <param name="itemId">The Id of the tile.</param>
        /// <param name="name">The displayed name of the tile.</param>
        protected AbstractItem(string vendorId, string itemId, string name)
        {
            // Values are stored as given with no null or empty checks.
            VendorId = vendorId;
            ItemId = itemId;
            Name = name;
        }

        /// <summary>
        /// The Id of the item.
        /// </summary>
        public string VendorId { get; }

        /// <summary>
        /// The Id of the item.
        /// </summary>
        public string ItemId { get; }

        /// <summary>
        /// The name of the item.
        /// </summary>
        public string Name { get; }
    }
}
