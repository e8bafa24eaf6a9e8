/*
 * Material item that adds no state or logic of its own; SingleItem supplies equality and hashing
 * over vendor, series, item id, name and description.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Immutable;

namespace AS.Datamodel.Item
{
    /// <summary>
    /// Represents a single item.
    /// </summary>
    [Serializable]
    public class MaterialItem : SingleItem<MaterialItem>
    {
        /// <summary>
        /// All five values pass straight through to SingleItem.
        /// </summary>
        public MaterialItem(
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
