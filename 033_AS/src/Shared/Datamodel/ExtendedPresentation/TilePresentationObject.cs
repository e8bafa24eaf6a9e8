/*
 * Wraps a presentation object of the Tile type and exposes its tile item, grout item, tiling angle
 * and grout size as typed fields. The converting constructor takes the items out of Items and
 * reads the two numbers from custom properties by key. The other constructor stores the values and
 * also writes them into Items and CustomProperties, so both paths agree once serialized.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Newtonsoft.Json;

using AS.Datamodel;
using AS.Datamodel.Item;
using AS.Datamodel.Presentation;
using AS.Shared.Extensions;

namespace AS.Shared.Datamodel.ExtendedPresentation
{
    /// <summary>
    /// A <see cref="PresentationObject"/> that contains one <see cref="TileItem"/> and one <see cref="GroutItem"/>.
    /// </summary>
    public class TilePresentationObject : PresentationObject
    {
        /// <summary>
        /// Excluded from JSON because this value also sits in Items or CustomProperties and would
        /// otherwise be written twice.
        /// </summary>
        [JsonIgnore]
        public readonly TileItem Tile;

        [JsonIgnore]
        public readonly GroutItem Grout;

        [JsonIgnore]
        private const string TilingAngleKey = "tilingAngle";

        [JsonIgnore]
        public readonly float TilingAngle;

        [JsonIgnore]
        private const string GroutSizeKey = "groutSize";

        [JsonIgnore]
        public readonly float GroutSize;

        public TilePresentationObject(PresentationObject presentationObject)
            : base(
                presentationObject.Id,
                presentationObject.Type,
                presentationObject.DirectoryBindings,
                presentationObject.Items,
                presentationObject.CustomProperties)
        {
            if (presentationObject.Type != PresentationObjectType.Tile)
                throw new InvalidOperationException("PresentationObject is not of Tile type");

            IEnumerable<AbstractItem> items = presentationObject.Items;
            // Each of these is null when no item of that class is present.
            Tile = items.FirstOrDefault(x => x is TileItem) as TileItem;
            Grout = items.FirstOrDefault(x => x is GroutItem) as GroutItem;

            ImmutableArray<CustomProperty> customProperties = presentationObject.CustomProperties;
            // When no property has this key, FirstOrDefault returns the default value, IsDefault
            // detects it, and TilingAngle stays 0.
            var tilingAngle = customProperties.FirstOrDefault(x => x.Name == TilingAngleKey);
            if (!tilingAngle.IsDefault())
                TilingAngle = (float)tilingAngle.Value;

            var groutSize = customProperties.FirstOrDefault(x => x.Name == GroutSizeKey);
            if (!groutSize.IsDefault())
                GroutSize = (float)groutSize.Value;
        }

        /// <summary>
        /// Writes angle and size under the same keys the converting constructor reads, so an object
        /// rebuilt from this one's data gets equal fields.
        /// </summary>
        public TilePresentationObject(string id, IEnumerable<ItemDirectoryBinding> directoryBindings, TileItem tile, GroutItem grout,
                                      float tilingAngle, float groutSize)
        : base(
            id,
            PresentationObjectType.Tile,
            directoryBindings,
            new AbstractItem[] { tile, grout },
            new CustomProperty[] { new CustomProperty(TilingAngleKey, tilingAngle), new CustomProperty(GroutSizeKey, groutSize) })
        {
            Tile = tile;
            Grout = grout;
            TilingAngle = tilingAngle;
            GroutSize = groutSize;
        }
    }
}
