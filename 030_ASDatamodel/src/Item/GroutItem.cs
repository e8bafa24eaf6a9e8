/*
 * Grout item that adds no state or logic of its own; SingleItem supplies equality and hashing over
 * vendor, series, item id, name and description.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Immutable;

namespace AS.Datamodel.Item
{
    /// <summary>
    /// Represents a single grouting item.
    /// </summary>
    [Serializable]
    public class GroutItem : SingleItem<GroutItem>
    {
        /// <summary>
        /// All five values pass straight through to SingleItem.
        /// </summary>
        public GroutItem(
            string vendorId,
            string seriesId,
            string itemId,
            string name,
            string description)
            : base(vendorId, seriesId, itemId, name, description)
        {
        }
    }
}
