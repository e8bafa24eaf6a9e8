/*
 * Ordered collection of decoration tiles that applies, removes and clones them as a group.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;

namespace Priteza.Datamodel.Tiling.Decoration
{
    [Serializable]
    public sealed class DecorationMap : CollectionBaseEx<DecorationTile>
    {
        public DecorationMap()
        {
        }

        /// <summary>
        /// Applies each decoration in list order to the same tiled region.
        /// </summary>
        public void Apply(TiledRegion region)
        {
            foreach (DecorationTile tile in this)
            {
                tile.Apply(region);
            }
        }

        /// <summary>
        /// Restores each replaced tile before emptying the list, so the region shows its original
        /// tiles again.
        /// </summary>
        public new void Clear()
        {
            foreach (DecorationTile tile in this)
            {
                tile.RemoveDecoration();
            }
            base.Clear();
        }

        /// <summary>
        /// Uses DecorationTile.Clone, a shallow copy per item.
        /// </summary>
        public DecorationMap Clone()
        {
            var dm = new DecorationMap();
            dm.AddRange(this.Select(tile => tile.Clone()));
            return dm;
        }

        private DecorationMap(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
