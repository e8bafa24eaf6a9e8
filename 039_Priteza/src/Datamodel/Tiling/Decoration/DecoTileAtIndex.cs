/*
 * Decoration tile type with no fields of its own, so construction and deserialization pass
 * straight to DecorationTile.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Regions;

namespace Priteza.Datamodel.Tiling.Decoration
{
    [Serializable]
    public class DecoTileAtIndex : DecorationTile, ISerializable
    {
        public DecoTileAtIndex()
            : base()
        {
        }

        /// <summary>
        /// Reads only the base entries written by DecorationTile.GetObjectData.
        /// </summary>
        protected DecoTileAtIndex(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        internal override void Apply(TiledRegion region)
        {
            throw new NotImplementedException("Method not implemented DecoTileAtIndex.Apply()");
        }
    }
}
